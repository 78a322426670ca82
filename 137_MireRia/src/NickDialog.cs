/*
 * The log-on dialog of the chat control: the user types a nickname and picks who logs on from the
 * users of the tree, listed as "name(@USER_code)"; the chat control takes the identity between the
 * brackets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MireRia
{
    /// <summary>
    /// 登录聊天的昵称与身份选择
    /// </summary>
    public class NickDialog : Form
    {
        public TextBox txtNick = new TextBox();
        public ComboBox cBoxJobs = new ComboBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public NickDialog(Dictionary<string, TreeNode> users)
        {
            Text = "登录";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(280, 110);
            Label lblNick = new Label();
            lblNick.SetBounds(12, 15, 50, 20);
            lblNick.Text = "昵称：";
            txtNick.SetBounds(70, 12, 198, 21);
            Label lblJob = new Label();
            lblJob.SetBounds(12, 45, 50, 20);
            lblJob.Text = "身份：";
            cBoxJobs.SetBounds(70, 42, 198, 20);
            cBoxJobs.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (KeyValuePair<string, TreeNode> user in users)
            {
                if (user.Key.StartsWith("@USER_"))
                    cBoxJobs.Items.Add(user.Value.Text + "(" + user.Key + ")");
            }
            if (cBoxJobs.Items.Count > 0) cBoxJobs.SelectedIndex = 0;
            btnOK.SetBounds(112, 76, 75, 23);
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(193, 76, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblNick, txtNick, lblJob, cBoxJobs, btnOK, btnCancel });
        }
    }
}
