/*
 * A small "please wait" window that the screens show over a long step (ShowTip) and take away
 * when it ends (CloseTip). One window at a time: a new tip replaces the text of the open one.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Interfaces
{
    public class ToolTipUtility
    {
        private static Form TipForm;
        private static Label TipLabel;

        /// <summary>
        /// 显示提示
        /// </summary>
        public static void ShowTip(string Text)
        {
            if (TipForm == null || TipForm.IsDisposed)
            {
                TipForm = new Form();
                TipForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                TipForm.ControlBox = false;
                TipForm.ShowInTaskbar = false;
                TipForm.TopMost = true;
                TipForm.StartPosition = FormStartPosition.CenterScreen;
                TipForm.Size = new Size(320, 80);
                TipLabel = new Label();
                TipLabel.Dock = DockStyle.Fill;
                TipLabel.TextAlign = ContentAlignment.MiddleCenter;
                TipForm.Controls.Add(TipLabel);
            }
            TipLabel.Text = Text;
            TipForm.Show();
            TipForm.Refresh();
        }

        /// <summary>
        /// 关闭提示
        /// </summary>
        public static void CloseTip()
        {
            if (TipForm != null)
            {
                TipForm.Close();
                TipForm = null;
            }
        }
    }
}
