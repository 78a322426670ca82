/*
 * The window the screens open Word attachments in: the caller shows it, then loads the temporary
 * file. The document is shown read-only in a rich-text box, which reads documents kept as RTF.
 */
using System.Windows.Forms;

namespace WinWordBase
{
    /// <summary>
    /// Word文档查看窗体
    /// </summary>
    public class WordBaseForm : Form
    {
        private RichTextBox richTextBox1;

        public WordBaseForm()
        {
            this.richTextBox1 = new RichTextBox();
            this.richTextBox1.Dock = DockStyle.Fill;
            this.richTextBox1.ReadOnly = true;
            this.Controls.Add(this.richTextBox1);
            this.Size = new System.Drawing.Size(800, 600);
            this.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// 打开文档
        /// </summary>
        public void LoadDocument(string fileName)
        {
            this.richTextBox1.LoadFile(fileName, RichTextBoxStreamType.RichText);
        }
    }
}
