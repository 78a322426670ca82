/*
 * The dialog shown while the chat control joins the chat service: it says to wait, and when the
 * join fails it shows the error and lets the user close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MireRia
{
    /// <summary>
    /// 等待Dialog
    /// </summary>
    public class PleaseWaitDialog : Form
    {
        private Label lblMessage = new Label();
        private Button btnClose = new Button();

        public PleaseWaitDialog()
        {
            Text = "连接";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ClientSize = new Size(260, 90);
            lblMessage.SetBounds(12, 12, 236, 36);
            lblMessage.Text = "正在连接服务器，请稍候...";
            btnClose.SetBounds(173, 56, 75, 23);
            btnClose.Text = "关闭";
            btnClose.Visible = false;
            btnClose.Click += delegate { Close(); };
            Controls.Add(lblMessage);
            Controls.Add(btnClose);
        }

        /// <summary>
        /// 显示错误信息，并允许关闭
        /// </summary>
        public void ShowError(string message)
        {
            lblMessage.Text = message;
            lblMessage.ForeColor = Color.Red;
            btnClose.Visible = true;
        }
    }
}
