/*
 * Adds a tree of the given tree type: the user types the tree's name (the key that SYS_TREEITEMS
 * and the tree loaders use) and its description (the tab text); OK writes a SYS_TREES row and
 * closes with OK. A name already in SYS_TREES is refused.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.TreeDesigner
{
    /// <summary>
    /// 新建树
    /// </summary>
    public class NewTreeForm : Form
    {
        private TextBox txtTreeName = new TextBox();
        private TextBox txtDescription = new TextBox();
        /// <summary>
        /// Starts empty, so a caller that never sets TreeType writes an empty TREETYPE.
        /// </summary>
        private string _TreeType = "";

        public NewTreeForm()
        {
            Text = "新建树";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 110);
            // Row 0 puts the label at y 15 and the box at y 12; row 1 puts them at y 45 and y 42.
            TreeFormLayout.AddRow(this, 0, "树名：", txtTreeName);
            TreeFormLayout.AddRow(this, 1, "描述：", txtDescription);
            TreeFormLayout.AddButtons(this, new EventHandler(btnOK_Click));
        }

        /// <summary>
        /// 树类型编码
        /// </summary>
        public string TreeType
        {
            get { return _TreeType; }
            set { _TreeType = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The trimmed name is used for the check, the lookup and the saved row alike.
            string name = txtTreeName.Text.Trim();
            if (name == "")
            {
                MessageBox.Show("请输入树名");
                return;
            }
            // The same query both checks for a duplicate name and supplies a table with the
            // SYS_TREES columns for the new row.
            DataTable dt = TreeFormLayout.SelectTree(name);
            if (dt.Rows.Count > 0)
            {
                MessageBox.Show("树名已存在");
                return;
            }
            // The table is empty at this point, so Update receives one added row.
            DataRow row = dt.NewRow();
            row["ID"] = Guid.NewGuid().ToString();
            row["TREETYPE"] = _TreeType;
            row["TREENAME"] = name;
            // A blank description falls back to the name: name "Area" with no description saves
            // DESCRIPTION "Area".
            row["DESCRIPTION"] = txtDescription.Text.Trim() == "" ? name : txtDescription.Text.Trim();
            dt.Rows.Add(row);
            Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
            // Set only after the Update call returns, so the form closes with OK after the row is
            // written.
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// 树对话框的共用布局与查询
    /// </summary>
    internal static class TreeFormLayout
    {
        public static void AddRow(Form form, int row, string label, TextBox box)
        {
            Label lbl = new Label();
            lbl.SetBounds(12, 15 + row * 30, 60, 20);
            lbl.Text = label;
            box.SetBounds(78, 12 + row * 30, 210, 21);
            form.Controls.Add(lbl);
            form.Controls.Add(box);
        }

        /// <summary>
        /// The OK button has no DialogResult, so the form stays open until the handler sets one;
        /// Enter runs that handler and Esc cancels.
        /// </summary>
        public static void AddButtons(Form form, EventHandler ok)
        {
            Button btnOK = new Button();
            btnOK.SetBounds(132, 76, 75, 23);
            btnOK.Text = "确定";
            btnOK.Click += ok;
            Button btnCancel = new Button();
            btnCancel.SetBounds(213, 76, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            form.AcceptButton = btnOK;
            form.CancelButton = btnCancel;
            form.Controls.Add(btnOK);
            form.Controls.Add(btnCancel);
        }

        /// <summary>
        /// SYS_TREES 中该树名的行
        /// </summary>
        public static DataTable SelectTree(string TreeName)
        {
            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                "select * from SYS_TREES where TREENAME = @p0", new object[] { TreeName }) as DataSet;
            // The rows in Tables[0] match the name; callers use Rows.Count to tell whether the
            // tree exists.
            return ds.Tables[0];
        }
    }
}
