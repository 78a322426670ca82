/*
 * The user dialog of the organisation tree (AuthStructDesigner). SelectedNode is either a role
 * node (a new user of that role) or a user node (its properties, filled in by the caller). OK
 * writes the SYS_USERS row (a new user gets the role and the password of an empty text) and the
 * person row of the same code in BIZ_PSN_BASEINFO (NAME, NATPLACE for the mail box, RESIDENCE for
 * the mobile phone, PERSONID for the phone); a signature picked by clicking the picture goes to
 * SYS_USERS.SIGNIMG. The tree then shows it: a role node reloads its users, a user node takes the
 * new true name.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Common.Encoder;
using Cyroto.Services;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 用户对话框
    /// </summary>
    public class NewUserDialog : Form
    {
        /// <summary>
        /// 角色节点（新建）或用户节点（属性）
        /// </summary>
        public TreeNode SelectedNode;
        public TextBox textBox_UserName = new TextBox();
        public TextBox textBox_TrueName = new TextBox();
        public TextBox textBox_MailBox = new TextBox();
        public TextBox textBox_MobilePhone = new TextBox();
        public TextBox textBox_Phone = new TextBox();
        public PictureBox pictureBox_Sign = new PictureBox();
        private byte[] m_Sign;

        public NewUserDialog()
        {
            this.Text = "用户";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(300, 290);
            string[] captions = { "用户名：", "真实姓名：", "电子邮箱：", "手机：", "电话：", "签名：" };
            Control[] inputs = { textBox_UserName, textBox_TrueName, textBox_MailBox, textBox_MobilePhone, textBox_Phone, pictureBox_Sign };
            for (int i = 0; i < inputs.Length; i++)
            {
                Label label = new Label();
                label.Text = captions[i];
                label.SetBounds(8, 11 + i * 30, 70, 20);
                inputs[i].SetBounds(80, 8 + i * 30, 205, 20);
                this.Controls.Add(label);
                this.Controls.Add(inputs[i]);
            }
            pictureBox_Sign.Height = 70;
            pictureBox_Sign.BorderStyle = BorderStyle.FixedSingle;
            pictureBox_Sign.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox_Sign.Click += pictureBox_Sign_Click;

            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.SetBounds(130, 255, 75, 25);
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(212, 255, 75, 25);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.Load += delegate { textBox_UserName.ReadOnly = IsUser; };
        }

        private bool IsUser
        {
            get { return ((Selection)SelectedNode.Tag).TypeFlag == "@USER"; }
        }

        private void pictureBox_Sign_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
            if (dlg.ShowDialog() != DialogResult.OK) return;
            m_Sign = File.ReadAllBytes(dlg.FileName);
            pictureBox_Sign.Image = Images.GetImage(m_Sign);
        }

        // the row of Table whose Column is Value, or a new row with a new ID
        private static DataRow GetRow(DataSet ds, string Column, string Value)
        {
            DataTable t = ds.Tables[0];
            if (t.Rows.Count > 0) return t.Rows[0];
            DataRow row = t.NewRow();
            row["ID"] = Guid.NewGuid().ToString();
            row[Column] = Value;
            t.Rows.Add(row);
            return row;
        }

        // only the columns the dialog writes, so a new row takes the table's defaults for the rest
        private static DataSet Select(string Columns, string Table, string Column, string Value)
        {
            return Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "select " + Columns + " from " + Table + " where " + Column + " = @p0", new object[] { Value } }) as DataSet;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string userName = textBox_UserName.Text.Trim();
                if (userName == "")
                {
                    MessageEx.WaringMsg("请输入用户名");
                    return;
                }
                Selection tag = (Selection)SelectedNode.Tag;
                string userColumns = "ID, USERNAME, USERROLE, PASSWORD, TRUENAME";
                DataSet users = IsUser ? Select(userColumns, "SYS_USERS", "ID", tag.ID) : Select(userColumns, "SYS_USERS", "USERNAME", userName);
                if (!IsUser && users.Tables[0].Rows.Count > 0)
                {
                    MessageEx.WaringMsg("用户名已存在");
                    return;
                }
                DataRow user = GetRow(users, "USERNAME", userName);
                if (!IsUser)
                {
                    user["USERROLE"] = tag.Code;
                    user["PASSWORD"] = Encrypt.ComputePassword("");
                }
                user["TRUENAME"] = textBox_TrueName.Text.Trim();

                DataSet persons = Select("ID, CODE, NAME, NATPLACE, RESIDENCE, PERSONID", "BIZ_PSN_BASEINFO", "CODE", userName);
                DataRow person = GetRow(persons, "CODE", userName);
                person["NAME"] = textBox_TrueName.Text.Trim();
                person["NATPLACE"] = textBox_MailBox.Text.Trim();
                person["RESIDENCE"] = textBox_MobilePhone.Text.Trim();
                person["PERSONID"] = textBox_Phone.Text.Trim();

                if (DACClient.Update(users) < 1 || DACClient.Update(persons) < 1)
                {
                    MessageEx.WaringMsg("保存数据错误");
                    return;
                }
                if (m_Sign != null)
                    Agent.CallService("Cyroto.BO.BOBase.dll", "SaveDataToBlobColumn", new object[] { "SYS_USERS", "ID", user["ID"], "SIGNIMG", 0, m_Sign });
                // 用户节点显示新的姓名，角色节点重新载入其用户
                if (IsUser)
                    SelectedNode.Text = textBox_TrueName.Text.Trim();
                else if (Cyroto.Client.BizUI.BizTreeNode.Reload(SelectedNode))
                    SelectedNode.Expand();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}
