/*
 * The progress window shown while large cell values are saved piece by piece; the caller sets and
 * steps progressBar.
 */
using System.Windows.Forms;

namespace Cyroto.Client.BizUI.TreeListEdit.Dialogs
{
    public class ProgressDialog : Form
    {
        public ProgressBar progressBar;

        public ProgressDialog()
        {
            this.progressBar = new ProgressBar();
            this.progressBar.Dock = DockStyle.Fill;
            this.Controls.Add(this.progressBar);
            this.ClientSize = new System.Drawing.Size(320, 28);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "正在保存...";
        }
    }
}
