/*
 * Maintains progress plan rows in BIZ_PRG_MPLAN under a contract tree. Double-clicking a
 * @SUBSCTTREE or @PRJUNIT node reloads the grid filtered by OFCT and, for the latter, also by
 * OFSUBCT. New adds and saves one plan row under the selected @PRJUNIT node.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client.BizUIS;

namespace CALVOZA
{
    public class JH : TreeGridBase
    {
        /// <summary>
        /// 视图ID
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "c553a57e-3d15-4d89-8978-eba166e923e3";
            }
            set
            {
                base.ViewID = value;
            }
        }
        /// <summary>
        /// 目录树双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only nodes flagged @SUBSCTTREE or @PRJUNIT continue.
            bool bCheck = this.CheckTreeNodeSelected(new string[] { "@SUBSCTTREE","@PRJUNIT" }, "标段合同或者分部分项");

            if (bCheck == false)
                return;
            Selection gr = (Selection)this.treeView1.SelectedNode.Tag;
            string condition = "";
            if (gr.TypeFlag == "@SUBSCTTREE")
            {
                // This is a prefix match, so contract value A1 also selects plans whose OFCT
                // starts with A1, such as A12.
                condition = " BIZ_PRG_MPLAN.OFCT like '" + SqlText(gr.Value) + "%'";
            }
            if (gr.TypeFlag == "@PRJUNIT")
            {
                string ct = "";
                // For a @PRJUNIT node the contract comes from its @SUBSCTTREE ancestor, and both
                // columns are prefix-filtered.
                this.GetParentValue(this.treeView1.SelectedNode, "@SUBSCTTREE", ref ct);
                condition = " BIZ_PRG_MPLAN.OFCT like '" + SqlText(ct) + "%' AND BIZ_PRG_MPLAN.OFSUBCT like '" + SqlText(gr.Value) + "%'";
            }
            this.gridControl.GridData = this.gridControl.SelectValue(condition);
            this.gridControl.BindData(this.gridControl.GridData);
        }


        /// <summary>
        /// 新增一行
        /// </summary>
        /// <returns></returns>
        public override DataRow New()
        {
            // Plans can be added only under a @PRJUNIT node. Each new row takes its OFSUBCT from
            // that node and its OFCT from the @SUBSCTTREE ancestor.
            bool bCheck = this.CheckTreeNodeSelected(new string[] { "@PRJUNIT" }, "分部分项");

            if (bCheck == false)
                return null;
            string ct = "";
            this.GetParentValue(this.treeView1.SelectedNode, "@SUBSCTTREE", ref ct);
            Selection gr = (Selection)this.treeView1.SelectedNode.Tag;
            this.gridControl.NowEditState = EditState.Watching;
            // The row goes straight into the grid's bound table with a new GUID as ID, then
            // SaveNew stores it; its other columns start empty.
            DataTable dt = (DataTable)this.gridControl.Grid_Control.DataSource;
            DataRow dr = dt.NewRow();
            dr["ID"] = System.Guid.NewGuid().ToString();
            dr["OFCT"] = ct;
            dr["OFSUBCT"] = gr.Value;
            dt.Rows.Add(dr);

            this.SaveNew();
            
            this.gridControl.NowEditState = EditState.Saved;
            // Returns null on every path; the row has already been added and saved.
            return null;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes for the quoted SQL literal; null passes through.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
