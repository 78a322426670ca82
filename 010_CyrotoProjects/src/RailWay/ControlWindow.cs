/*
 * Shows a sheet screen (a ControlStandard panel) in a window of its own and waits for it
 * (ShowDialog), returning how it closed; the window takes the screen's Text as its title. The
 * screens' @OK/@CLOSE and @CANCEL commands (OK_Click, Cancel_Click) close the form that holds the
 * screen with OK or Cancel: that window, the main window's tab it docks in, or the window of its own
 * that Show gives it; a screen placed inside another control is left as it is.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Projects.RailWay
{
    internal static class ControlWindow
    {
        /// <summary>
        /// 在模式窗口中显示，窗口关闭后控件留给调用者读取
        /// </summary>
        public static DialogResult ShowDialog(Control Ctl)
        {
            Form form = new Form();
            form.Tag = Ctl;
            form.Text = Ctl.Text;
            form.Size = new Size(1000, 700);
            form.StartPosition = FormStartPosition.CenterScreen;
            Ctl.Dock = DockStyle.Fill;
            form.Controls.Add(Ctl);
            DialogResult result = form.ShowDialog();
            form.Controls.Remove(Ctl);
            form.Dispose();
            return result;
        }

        /// <summary>
        /// 以指定结果关闭控件所在的窗口（自己的窗口或停靠的标签页）
        /// </summary>
        public static void Close(Control Ctl, DialogResult Result)
        {
            Form form = Ctl.Parent as Form;
            if (form == null)
            {
                return;
            }
            form.DialogResult = Result;
            form.Close();
        }
    }

    public partial class SheetDesignControl
    {
        public DialogResult ShowDialog()
        {
            return ControlWindow.ShowDialog(this);
        }

        protected virtual void OK_Click()
        {
            ControlWindow.Close(this, DialogResult.OK);
        }

        protected virtual void Cancel_Click()
        {
            ControlWindow.Close(this, DialogResult.Cancel);
        }
    }

    public partial class SheetControl
    {
        protected virtual void OK_Click()
        {
            ControlWindow.Close(this, DialogResult.OK);
        }

        protected virtual void Cancel_Click()
        {
            ControlWindow.Close(this, DialogResult.Cancel);
        }
    }
}
