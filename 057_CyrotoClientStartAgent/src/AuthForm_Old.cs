/*
 * The activation dialog of the first licence scheme (cfg\auth\auth.cfg): it shows the machine code
 * and takes the activation code the user was given for it; the caller compares the code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.StartAgent
{
    /// <summary>
    /// 激活窗口(旧)
    /// </summary>
    public class AuthForm_Old : Form
    {
        public TextBox textBox_MachineCode;
        public TextBox textBox_Active;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button button_OK;
        private Button button_Cancel;

        public AuthForm_Old()
        {
            Text = "软件激活";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 170);
            label1 = new Label();
            label1.Text = "试用期已过，请将机器码提供给软件供应商，获取激活码后激活。";
            label1.Location = new Point(12, 12);
            label1.Size = new Size(396, 30);
            label2 = new Label();
            label2.Text = "机器码：";
            label2.Location = new Point(12, 52);
            label2.AutoSize = true;
            textBox_MachineCode = new TextBox();
            textBox_MachineCode.ReadOnly = true;
            textBox_MachineCode.Location = new Point(80, 49);
            textBox_MachineCode.Size = new Size(328, 21);
            label3 = new Label();
            label3.Text = "激活码：";
            label3.Location = new Point(12, 86);
            label3.AutoSize = true;
            textBox_Active = new TextBox();
            textBox_Active.Location = new Point(80, 83);
            textBox_Active.Size = new Size(328, 21);
            button_OK = new Button();
            button_OK.Text = "激活";
            button_OK.DialogResult = DialogResult.OK;
            button_OK.Location = new Point(252, 128);
            button_Cancel = new Button();
            button_Cancel.Text = "退出";
            button_Cancel.DialogResult = DialogResult.Cancel;
            button_Cancel.Location = new Point(333, 128);
            Controls.AddRange(new Control[] { label1, label2, textBox_MachineCode, label3, textBox_Active, button_OK, button_Cancel });
            AcceptButton = button_OK;
            CancelButton = button_Cancel;
        }
    }
}
