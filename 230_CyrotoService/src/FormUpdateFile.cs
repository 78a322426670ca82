/*
 * Shows the report of a transfer (the rows moved and failed per template) in a read-only text box.
 */
using System.Windows.Forms;

namespace Cyroto.Service
{
    /// <summary>
    /// 传输结果
    /// </summary>
    public class FormUpdateFile : Form
    {
        public FormUpdateFile(string Message)
        {
            this.Text = "传输结果";
            this.Width = 480;
            this.Height = 360;
            this.StartPosition = FormStartPosition.CenterScreen;
            TextBox txtMessage = new TextBox();
            txtMessage.Multiline = true;
            txtMessage.ReadOnly = true;
            txtMessage.ScrollBars = ScrollBars.Both;
            txtMessage.Dock = DockStyle.Fill;
            txtMessage.Text = Message;
            this.Controls.Add(txtMessage);
        }
    }
}
