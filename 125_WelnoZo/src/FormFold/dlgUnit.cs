/*
 * Adds one record from the dialog's code and name boxes. On Add, Save checks both boxes, inserts a
 * row keyed by a new GUID into the table named by tblName, and only if that succeeds appends a
 * matching node under the tree's selected node and a matching item to the list. The tree, list,
 * operation type and the Code, PrjName and Batch fields come from dlgPrjType. Subclasses override
 * tblName and Save to reuse this flow for other tables.
 */
using System;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace WelnoZo.FormFold
{
    public partial class dlgUnit : dlgPrjType
    {
        
        /// <summary>
        /// 对应表名
        /// </summary>
        protected override string tblName
        {
            // Save reads tblName both for the insert and for the ID filter passed to SQL.ExecSql,
            // so an override redirects both together.
            get { return "BIZ_RWY_JIANSHE"; }
        }



        public dlgUnit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the tree and list that Save later adds the new entry to.
        /// </summary>
        public dlgUnit(TreeView in_tv, ListView in_ltv)
            : base(in_tv, in_ltv)
        {
            InitializeComponent();
        }
        public dlgUnit(TreeView in_tv, ListView in_ltv, string in_Code)
            : base(in_tv, in_ltv, in_Code)
        {
            InitializeComponent();
        }

        protected override bool Save()
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtCode.Text.Trim()))
                {
                    MessageEx.InfoMsg("建设单位编号不能为空");
                    this.txtCode.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(this.txtName.Text.Trim()))
                {
                    MessageEx.InfoMsg("建设单位名称不能为空");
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

                            // The same GUID string is the row's ID and the Selection's ID, which
                            // ties the tree node and list item to the inserted row.
                            string id = Guid.NewGuid().ToString();
                            // Doubling single quotes keeps a name such as O'Neil inside the SQL
                            // literal as O''Neil.
                            string sql = "Insert into " + tblName 
                                + " (ID,Code,Description) Values ('" 
                                + id + "','" + this.Code.Replace("'", "''")
                                + "','" + this.PrjName.Replace("'", "''") + "') ";
                            // Returning here, before any UI change, means the tree and list only
                            // gain entries whose insert reported success.
                            if (!SQL.ExecSql(sql, SQL.ExecType.Add, tblName, "ID='" + id + "' ")) return false;

                            //树节点..
                            Cyroto.Client.Selection sel = new Cyroto.Client.Selection();
                            sel.Code = this.Code;
                            sel.Description = this.PrjName;
                            sel.ID = id;
                            TreeNode newNode = new TreeNode(this.PrjName, 1, 1);
                            newNode.Tag = sel;
                            // With no selected node this throws after the insert has run; the
                            // catch below turns it into a warning and a false result.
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
                // Any exception, including from the database call, is shown as a warning and
                // reported as a failed save.
                MessageEx.WaringMsg(err.Message);
                return false;
            }
        }
    }
}
