/*
 * Asks for the new password (textBox_Pass1); the caller confirms and stores it after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 修改密码
    /// </summary>
    public class ModiPassword : Cyroto.Bases.CyrotoForm
    {
        public TextBox textBox_Pass1;
        private Button button_OK;
        private Button button_Cancel;

        public ModiPassword()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label label1 = new Label();
            label1.Text = "新密码";
            label1.Location = new Point(12, 15);
            label1.Size = new Size(60, 20);
            textBox_Pass1 = new TextBox();
            textBox_Pass1.PasswordChar = '*';
            textBox_Pass1.Location = new Point(75, 12);
            textBox_Pass1.Width = 200;
            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.DialogResult = DialogResult.OK;
            button_OK.Location = new Point(119, 48);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(200, 48);
            this.Controls.Add(label1);
            this.Controls.Add(textBox_Pass1);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.AcceptButton = button_OK;
            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(287, button_OK.Bottom + 12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "修改密码";
            this.ResumeLayout(false);
        }
    }
}
