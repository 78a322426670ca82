/*
 * Links the forms of a tree's items to assignment variables, reusing the base form's load, link,
 * check and serialize logic. It overrides only how the two tables are built, and the base Load
 * calls those overrides. TreeName must therefore be set before the form is shown; if it is empty,
 * the source table is never drawn and its map stays empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms; 
using System.Data;
using System.Data.OleDb;
using Lassalle.Flow;
using Cyroto.Common.Encoder;
using Cyroto.Client.TableRelation;
using Cyroto.Common.BizCommon;
using Cyroto.Bases;       
    
namespace Cyroto.Norm.UniversalNorm
{
    public class TreeGlobalForm : ContextGlobalForm
    {
        private string _TreeName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TreeGlobalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 355);
            this.Name = "TreeGlobalForm";
            this.Text = "TreeGlobalForm";
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components = null;

        public string TreeName
        {
            get { return _TreeName; }
            set { _TreeName = value; }
        }



        public TreeGlobalForm()
            : base()
        {
            this.Text = "树全局变量配置";
        }

        /// <summary>
        /// Matches the base version except for the table title and the variable type '000002'.
        /// </summary>
        public override void InitToAddedTable()
        {
            ToAddedTableDic.Clear();
            string TableName = "操作赋值变量";
            DataTable dt = Cyroto.Client.DACClient.GetDataTable("select * FROM BIZ_NRM_FIELDSDETAIL WHERE COL_NRM_FILEDTYPE='000002'");
            if (dt.Rows.Count > 0)
            {
                this.ToAddedTable = this.FlowControl.AddTable(TableName, 20f, 20f, 200f, dt.Rows.Count * (this.FlowControl.FieldHeight + 8));
                foreach (DataRow dr in dt.Rows)
                {
                    String key = dr["COL_NRM_DETAILNAME"].ToString();
                    String value = dr["COL_NRM_COL_NRM_DETAILDESCRIPTION"].ToString();
                    Color ForeColor = Color.Transparent;
                    Node key_Node = this.FlowControl.AddField(this.ToAddedTable, value, true, false, ForeColor);
                    key_Node.Tag = key;
                    ToAddedTableDic.Add(key, key_Node);
                }
            }
        }


        public override void InitFromAddedTable()
        {
            FromAddedTableDic.Clear();
            if (!string.IsNullOrEmpty(this.TreeName))
            {
                // Doubling single quotes keeps a name that contains an apostrophe valid, both in
                // the DataTable.Select filter and in the SQL literal below.
                string treeName = this.TreeName.Replace("'", "''");
                DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[17].Select("TREENAME ='" + treeName + "'");
                string TableName = "树项表单";
                // Uses the default title when the cached table has no row for this tree.
                if (rows.Length > 0)
                {
                    TableName = rows[0]["DESCRIPTION"].ToString();
                }
                // Items are read in ODER order, which sets the order of the rows in the diagram.
                DataTable dt = Cyroto.Client.DACClient.GetDataTable("select * FROM SYS_TREEITEMS WHERE TREENAME='" + treeName + "' order by ODER");
                if (dt.Rows.Count > 0)
                {
                    this.FromAddedTable = this.FlowControl.AddTable(TableName, 300f, 20f, 200f, (dt.Rows.Count + 1) * (this.FlowControl.FieldHeight + 8));
                    foreach (DataRow dr in dt.Rows)
                    {
                        string bizName = dr["CODECOL"].ToString();
                        // Keeps the text before the first dot, so "ORDERS.ID" gives "ORDERS". Each
                        // CODECOL must contain a dot, because IndexOf would return -1 and
                        // Substring would throw.
                        bizName = bizName.Substring(0, bizName.IndexOf('.'));
                        string desc = Cyroto.Client.BizCommon.GetTableDesc(bizName);
                        Color ForeColor = Color.Transparent;
                        Node from_Node = this.FlowControl.AddField(this.FromAddedTable, desc, false, true, ForeColor);
                        // The prefix is both the node tag and the map key, so GetLinksMark stores
                        // it as FROMKey. Two items with the same prefix would make Add throw.
                        from_Node.Tag = bizName;
                        FromAddedTableDic.Add(bizName, from_Node);
                    }
                }
            }
        }

        
    }
}
