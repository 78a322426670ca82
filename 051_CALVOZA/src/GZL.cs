/*
 * Filters and extends a grid of work quantities from the left tree. A double-click on a contract
 * section or sub-project node builds a SQL prefix-match condition on BIZ_PRG_SUBWORKNUM, with
 * quoted values escaped, and reloads the grid with it. New adds one row under the selected
 * sub-project, tagged with its ancestor section, and saves it at once.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
namespace CALVOZA 
{
    public class GZL : TreeGridBase
    {
        #region GUID

        /// <summary>
        /// The getter always returns the fixed ID, so a value given to the setter reaches only the
        /// base property.
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "9b858489-b305-4cf4-8164-95ec8bbffb07";
            }
            set
            {
                base.ViewID = value;
            }
        }
        #endregion
        
        /// <summary>
        /// 树节点选择后，调用表格控件的查找函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!CheckTreeNodeSelected(new string[] {"@SUBSCTTREE","@PRJUNIT"},"标段合同或者分部分项"))
                return;
            Cyroto.Client.Selection selection = (Cyroto.Client.Selection)treeView1.SelectedNode.Tag;
            string condition = "";
            if (selection.TypeFlag == "@SUBSCTTREE")
            {
                // Prefix match: a node value of A01 gives OFCT like 'A01%', so longer codes that
                // start with A01 also match.
                condition = " BIZ_PRG_SUBWORKNUM.OFCT like '" + EscapeSqlLiteral(selection.Value) + "%'";
            }
            if (selection.TypeFlag == "@PRJUNIT")
            {
                string contracttreeguid="";
                GetParentValue(treeView1.SelectedNode, "@SUBSCTTREE", ref contracttreeguid);
                // A sub-project filters on both its ancestor section's value and its own value.
                condition = " BIZ_PRG_SUBWORKNUM.OFCT like '" + EscapeSqlLiteral(contracttreeguid) + "%' AND BIZ_PRG_SUBWORKNUM.OFSUBCT like '" + EscapeSqlLiteral(selection.Value) + "%'";
            }
            gridControl.GridData = gridControl.SelectValue(condition);
            gridControl.BindData(gridControl.GridData);

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(object value)
        {
            // Doubling each quote keeps the value inside the SQL literal: O'Neil becomes O''Neil.
            string text = Convert.ToString(value);
            return text.Replace("'", "''");
        }

        /// <summary>
        /// 新增数据行
        /// </summary>
        /// <returns></returns>
        public override DataRow New()
        {
            if (!CheckTreeNodeSelected(new string[] {"@PRJUNIT"},"分部分项"))
                return null;
            string STD_GLB_CHGTREE_str="";
            GetParentValue(treeView1.SelectedNode, "@SUBSCTTREE", ref STD_GLB_CHGTREE_str);
            Selection selection = (Selection)treeView1.SelectedNode.Tag;
            // SaveNew runs while the grid is in the New state, and the state goes back to View
            // afterwards.
            gridControl.NowEditState = EditState.New;
            DataTable table = (DataTable)this.gridControl.Grid_Control.DataSource;
            DataRow newrow = table.NewRow();
            newrow["ID"] = Guid.NewGuid().ToString();
            newrow["OFCT"] = STD_GLB_CHGTREE_str;
            newrow["OFSUBCT"] = selection.Value;
            table.Rows.Add(newrow);
            SaveNew();
            gridControl.NowEditState = EditState.View;
            // By this point the row has been added and saved, and null is returned in every case.
            return null;
        }
    }
}
