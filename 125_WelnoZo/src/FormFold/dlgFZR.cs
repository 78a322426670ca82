/*
 * Adds a responsible person under a unit, reusing dlgUnit's form with a different table. Save
 * works like dlgUnit's but also writes a ParentCode found by GetParentID, which walks up from the
 * selected tree node to the nearest node whose Selection has TypeFlag "@UNIT". New tree nodes use
 * image 2 instead of 1, while list items keep image 1.
 */
using System;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace WelnoZo.FormFold
{
    public partial class dlgFZR : dlgUnit
    {
        /// <summary>
        /// 对应表名
        /// </summary>
        protected override string tblName
        {
            get { return "BIZ_RWY_JIANSHE_FZR"; }
        }



        public dlgFZR()
        {
            InitializeComponent();
        }

        public dlgFZR(TreeView in_tv, ListView in_ltv)
            : base(in_tv, in_ltv)
        {
            InitializeComponent();
        }
        public dlgFZR(TreeView in_tv, ListView in_ltv, string in_Code)
            : base(in_tv, in_ltv, in_Code)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Recurses through node.Parent. Example: a person node under a unit node fails the
        /// TypeFlag test, then its parent passes and that unit's ID is returned.
        /// </summary>
        protected virtual string GetParentID(TreeNode node)
        {
            try
            {
                // Past the root node is null and this throws. Each level has its own catch, so
                // only the innermost shows a warning and returns "".
                Cyroto.Client.Selection sel = (Cyroto.Client.Selection)node.Tag;

                if (sel.TypeFlag == "@UNIT") return sel.ID;
                else return GetParentID(node.Parent);
            }
            catch (Exception er)
            { 
                MessageEx.WaringMsg(er.Message);
                // Returning "" rather than null lets the caller test the result and skip the insert.
                return "";
            }
        }

        protected override bool Save()
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtCode.Text.Trim()))
                {
                    MessageEx.InfoMsg("人员编号不能为空");
                    this.txtCode.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txtName.Text.Trim()))
                {
                    MessageEx.InfoMsg("人员名称不能为空");
                    this.txtName.Focus();
                    return false;
                }

                this.Code = this.txtCode.Text;
                this.PrjName = this.txtName.Text;

                this.Batch = this.txtJYP.Text;
                switch (opt)
                {
                    case OperatorType.Add:
                        {
                            string id = Guid.NewGuid().ToString();
                            // GetParentID runs before this string is built, so its warning, if any,
                            // appears before the insert is sent, and an empty result stops the save.
                            string parentId = GetParentID(this.tvMain.SelectedNode);
                            if (string.IsNullOrEmpty(parentId)) return false;
                            string sql = "Insert into " + tblName
                                + " (ID,Code,ParentCode,Description) Values ('"
                                + id + "','" + this.Code.Replace("'", "''")
                                + "','" + parentId.Replace("'", "''")
                                + "','" + this.PrjName.Replace("'", "''") + "') ";
                            if (!SQL.ExecSql(sql, SQL.ExecType.Add, tblName, "ID='" + id + "' ")) return false;

                            //树节点..
                            Cyroto.Client.Selection sel = new Cyroto.Client.Selection();
                            sel.Code = this.Code;
                            sel.Description = this.PrjName;
                            sel.ID = id;
                            // Image index 2 for both states marks person nodes apart from unit
                            // nodes, which use 1.
                            TreeNode newNode = new TreeNode(this.PrjName, 2, 2);
                            newNode.Tag = sel;
                            this.tvMain.SelectedNode.Nodes.Add(newNode);
                            ListViewItem newItem = this.ltvMain.Items.Add(this.PrjName, 1);
                            newItem.SubItems.Add(this.Code);
                            newItem.Tag = sel;
                            break;
                        }
                    case OperatorType.Modify:
                        break;

                }

                return true;
            }
            catch (Exception err)
            {
                MessageEx.WaringMsg(err.Message);
                return false;
            }
        }
    }
}
