/*
 * The report editor as a window of its own: the report library, the report dialog plug-in and
 * the runners call Show on an editor that no screen holds, and wait for FormClosed. Such an
 * editor is put in a window of its size and shown there; closing the window clears the editor's
 * cache entries and raises FormClosed. The editor's own 关闭 hides it, and the window goes with it. An editor that a screen already holds is shown in place.
 */
using System.Windows.Forms;

namespace Cyroto.Client.Report
{
    public partial class frmReportEdit
    {
        private Form _Window;

        /// <summary>
        /// 报表窗口关闭后
        /// </summary>
        public event FormClosedEventHandler FormClosed;

        /// <summary>
        /// 显示报表：没有所在窗体时放进自己的窗口显示
        /// </summary>
        public new void Show()
        {
            if (_Window == null && Parent != null)
            {
                base.Show();
                return;
            }
            if (_Window == null)
            {
                _Window = new Form();
                _Window.Text = Text;
                _Window.ClientSize = Size;
                _Window.StartPosition = FormStartPosition.CenterScreen;
                Dock = DockStyle.Fill;
                _Window.Controls.Add(this);
                _Window.FormClosed += new FormClosedEventHandler(frmReportEdit_FormClosed);
                _Window.FormClosed += new FormClosedEventHandler(Window_FormClosed);
            }
            base.Show();
            _Window.Show();
            _Window.Activate();
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (_Window != null && _Window.Visible && !Visible)
                _Window.Close();
        }

        private void Window_FormClosed(object sender, FormClosedEventArgs e)
        {
            _Window = null;
            if (FormClosed != null)
                FormClosed(this, e);
        }
    }
}
