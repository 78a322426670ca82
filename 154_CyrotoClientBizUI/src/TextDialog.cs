/*
 * A dialog asking for a longer text, such as a cell's function: a multi-line text box with OK and
 * Cancel. ReturnValue is the text shown at first and, after OK, the text typed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 文本输入对话框
    /// </summary>
    public partial class TextDialog : Form
    {
        /// <summary>
        /// 文本输入框
        /// </summary>
        public TextBox textBox = new TextBox();

        public TextDialog()
        {
            Button ok = new Button();
            Button cancel = new Button();
            ok.Text = "确定(&O)";
            cancel.Text = "取消(&C)";
            ok.DialogResult = DialogResult.OK;
            cancel.DialogResult = DialogResult.Cancel;
            textBox.Multiline = true;
            textBox.AcceptsReturn = true;
            textBox.ScrollBars = ScrollBars.Vertical;
            textBox.Bounds = new Rectangle(12, 12, 376, 180);
            ok.Location = new Point(232, 204);
            cancel.Location = new Point(313, 204);
            Controls.AddRange(new Control[] { textBox, ok, cancel });
            CancelButton = cancel;
            ClientSize = new Size(400, 236);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            Text = "输入";
        }

        /// <summary>
        /// 输入的文本
        /// </summary>
        public string ReturnValue
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }
    }
}
