/*
 * Edits a long text in a multi-line box (textBox1); the caller fills it and reads it after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 多行文本
    /// </summary>
    public class MulitTxtBoxForm : Cyroto.Bases.CyrotoForm
    {
        public TextBox textBox1;
        private Button button_OK;
        private Button button_Cancel;

        public MulitTxtBoxForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each button's DialogResult closes the dialog with that result when it is shown modally.
        /// The height follows the OK button: its Bottom of 245 (222 plus the default height of 23)
        /// plus 12 gives 257.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            textBox1 = new TextBox();
            textBox1.Multiline = true;
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.Location = new Point(12, 12);
            textBox1.Size = new Size(360, 200);
            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.DialogResult = DialogResult.OK;
            button_OK.Location = new Point(216, 222);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(297, 222);
            this.Controls.Add(textBox1);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(384, button_OK.Bottom + 12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "备注";
            this.ResumeLayout(false);
        }
    }
}
