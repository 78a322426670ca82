// The sign-in dialog for the remote server: the template download (083), the user-site upload (095) and
// the data backup (124) show it when ClientLoginInfo.RemoteUser is empty, read com_User and text_Pass
// after OK, and pass them to Agent.LoginRemoteServer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.DOC.TemplateDownload
{
    /// <summary>
    /// 远程服务器登录对话框
    /// </summary>
    public class LoginDialog : Form
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public TextBox com_User;
        /// <summary>
        /// 密码
        /// </summary>
        public TextBox text_Pass;
        private Label label_User;
        private Label label_Pass;
        private Button button_OK;
        private Button button_Cancel;

        /// <summary>
        /// Both boxes start empty on each new dialog; the caller reads them only after OK, and
        /// nothing is checked here.
        /// </summary>
        public LoginDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tab order runs user, password, OK, Cancel; Enter and Esc act as OK and Cancel, and each
        /// button's DialogResult closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_User = new Label();
            this.label_Pass = new Label();
            this.com_User = new TextBox();
            this.text_Pass = new TextBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            // 
            // label_User
            // 
            this.label_User.AutoSize = true;
            this.label_User.Location = new Point(20, 23);
            this.label_User.Name = "label_User";
            this.label_User.Text = "用户名：";
            // 
            // label_Pass
            // 
            this.label_Pass.AutoSize = true;
            this.label_Pass.Location = new Point(20, 56);
            this.label_Pass.Name = "label_Pass";
            this.label_Pass.Text = "密  码：";
            // 
            // com_User
            // 
            this.com_User.Location = new Point(90, 20);
            this.com_User.Name = "com_User";
            this.com_User.Size = new Size(170, 21);
            this.com_User.TabIndex = 0;
            // 
            // text_Pass
            // 
            this.text_Pass.Location = new Point(90, 53);
            this.text_Pass.Name = "text_Pass";
            this.text_Pass.PasswordChar = '*';
            this.text_Pass.Size = new Size(170, 21);
            this.text_Pass.TabIndex = 1;
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = DialogResult.OK;
            this.button_OK.Location = new Point(104, 92);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new Size(75, 23);
            this.button_OK.TabIndex = 2;
            this.button_OK.Text = "确定";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(185, 92);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 23);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "取消";
            // 
            // LoginDialog
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(284, 131);
            this.Controls.Add(this.label_User);
            this.Controls.Add(this.label_Pass);
            this.Controls.Add(this.com_User);
            this.Controls.Add(this.text_Pass);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "登录远程服务器";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
