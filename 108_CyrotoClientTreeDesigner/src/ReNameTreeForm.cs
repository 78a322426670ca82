/*
 * Renames a tree: shows the description (the tab text) of the tree named TreeValue and, on OK,
 * writes the new description to its SYS_TREES row and closes with OK. The tree's name, the key of
 * its items, stays.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.TreeDesigner
{
    /// <summary>
    /// 重命名树
    /// </summary>
    public class ReNameTreeForm : Form
    {
        private TextBox txtTreeName = new TextBox();
        private TextBox txtDescription = new TextBox();
        private DataTable tree;

        public ReNameTreeForm()
        {
            Text = "重命名树";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 110);
            txtTreeName.ReadOnly = true;
            TreeFormLayout.AddRow(this, 0, "树名：", txtTreeName);
            TreeFormLayout.AddRow(this, 1, "描述：", txtDescription);
            TreeFormLayout.AddButtons(this, new EventHandler(btnOK_Click));
        }

        /// <summary>
        /// 树名
        /// </summary>
        public string TreeValue
        {
            get { return txtTreeName.Text; }
            set
            {
                txtTreeName.Text = value;
                tree = TreeFormLayout.SelectTree(value);
                if (tree.Rows.Count > 0)
                    txtDescription.Text = tree.Rows[0]["DESCRIPTION"].ToString();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tree == null || tree.Rows.Count == 0 || txtDescription.Text.Trim() == "")
                return;
            tree.Rows[0]["DESCRIPTION"] = txtDescription.Text.Trim();
            Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", tree);
            DialogResult = DialogResult.OK;
        }
    }
}
