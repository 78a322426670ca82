/*
 * A folder box: the chosen path in a read-only text box and a "..." button. The button raises
 * SaveFileDiag; the host opens its own folder dialog and writes the choice back to UserBackPath
 * (AppExitForm's backup folder).
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm.Controls
{
    /// <summary>
    /// 保存路径选择框
    /// </summary>
    public class SaveFileDialogue : UserControl
    {
        private TextBox textBox_Path;
        private Button button_Browse;

        /// <summary>
        /// 点击浏览按钮
        /// </summary>
        public event SaveFileDiaHander SaveFileDiag;

        public SaveFileDialogue()
        {
            this.textBox_Path = new TextBox();
            this.button_Browse = new Button();
            this.SuspendLayout();
            this.textBox_Path.Dock = DockStyle.Fill;
            this.textBox_Path.ReadOnly = true;
            this.button_Browse.Dock = DockStyle.Right;
            this.button_Browse.Width = 28;
            this.button_Browse.Text = "...";
            this.button_Browse.Click += new EventHandler(this.button_Browse_Click);
            this.Controls.Add(this.textBox_Path);
            this.Controls.Add(this.button_Browse);
            this.Height = 23;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 备份路径
        /// </summary>
        public string UserBackPath
        {
            get { return textBox_Path.Text; }
            set { textBox_Path.Text = value; }
        }

        private void button_Browse_Click(object sender, EventArgs e)
        {
            if (SaveFileDiag != null) SaveFileDiag(this, e);
        }
    }
}
