/*
 * Asks for a user name (txtuserName) and password (txtPwd); the caller logs in with them after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 用户登录
    /// </summary>
    public class UserLoginForm : Cyroto.Bases.CyrotoForm
    {
        public TextBox txtuserName;
        public TextBox txtPwd;
        private Button button_OK;
        private Button button_Cancel;

        public UserLoginForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both buttons set DialogResult directly, so nothing is checked before closing; Enter
        /// presses OK. Height: 76 + 23 + 12 = 111.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label label1 = new Label();
            label1.Text = "用户名";
            label1.Location = new Point(12, 15);
            label1.Size = new Size(60, 20);
            txtuserName = new TextBox();
            txtuserName.Location = new Point(75, 12);
            txtuserName.Width = 200;
            Label label2 = new Label();
            label2.Text = "密码";
            label2.Location = new Point(12, 43);
            label2.Size = new Size(60, 20);
            txtPwd = new TextBox();
            txtPwd.PasswordChar = '*';
            txtPwd.Location = new Point(75, 40);
            txtPwd.Width = 200;
            button_OK = new Button();
            button_OK.Text = "确定";
            button_OK.DialogResult = DialogResult.OK;
            button_OK.Location = new Point(119, 76);
            button_Cancel = new Button();
            button_Cancel.Text = "取消";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(200, 76);
            this.Controls.Add(label1);
            this.Controls.Add(txtuserName);
            this.Controls.Add(label2);
            this.Controls.Add(txtPwd);
            this.Controls.Add(button_OK);
            this.Controls.Add(button_Cancel);

            this.AcceptButton = button_OK;
            this.CancelButton = button_Cancel;
            this.ClientSize = new Size(287, button_OK.Bottom + 12);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "登录";
            this.ResumeLayout(false);
        }
    }
}
