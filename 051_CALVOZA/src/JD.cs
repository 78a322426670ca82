/*
 * Progress-record screen. Double-clicking a contract-section or sub-item node filters BIZ_PRG_PRG
 * by section (OFCT) and sub-item (OFSUBCT) prefixes. New adds a record only under a sub-item node,
 * with keys taken from that node and its section ancestor.
 */
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;


namespace CALVOZA
{
	public class JD : TreeGridBase
	{
        public override string ViewID
        {
            get
            {
                return "716d20d8-3c68-4411-88cc-211b7e6d2056";
            }
            set
            {
                base.ViewID = value;
            }
        }
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //检测节点类型
            if (!CheckTreeNodeSelected(new string[] { "@SUBSCTTREE", "@PRJUNIT" }, "标段合同或者分部分项"))
            {
                return;
            }
            Selection SelectItem = (Selection)this.treeView1.SelectedNode.Tag;
            string Where = "";
            // For example, sub-item B2 under section A1 gives OFCT like 'A1%' AND OFSUBCT like
            // 'B2%'.
            if (SelectItem.TypeFlag == "@SUBSCTTREE")
            {
                Where = " BIZ_PRG_PRG.OFCT like '" + EscapeSql(SelectItem.Value) + "%'";

            }
            if (SelectItem.TypeFlag == "@PRJUNIT")
            {
                string Value = "";
                //查找父节点
                this.GetParentValue(this.treeView1.SelectedNode, "@SUBSCTTREE", ref Value);

                Where = " BIZ_PRG_PRG.OFCT like '" + EscapeSql(Value) + "%' AND BIZ_PRG_PRG.OFSUBCT like '" + EscapeSql(SelectItem.Value) + "%'";

            }

            gridControl.GridData = gridControl.SelectValue(Where);
            gridControl.BindData(gridControl.GridData);
        }
        /// <summary>
        /// Builds and saves the row itself and always returns null. When the selected node is not a
        /// sub-item, the check shows the warning and nothing is added.
        /// </summary>
        public override DataRow New()
        {
            if (this.CheckTreeNodeSelected(new string[] { "@PRJUNIT" }, "分部分项"))
            {
                string Value = "";
                //查找父节点
                this.GetParentValue(this.treeView1.SelectedNode, "@SUBSCTTREE", ref Value);

                Selection SelectItem = (Selection)this.treeView1.SelectedNode.Tag;
                this.gridControl.NowEditState = EditState.New;
                // The row is added straight to the DataTable the grid is bound to, with a new GUID
                // as its ID, and SaveNew runs while the grid is in New state.
                DataTable dt = (DataTable)gridControl.Grid_Control.DataSource;
                DataRow newRow = dt.NewRow();
                newRow["ID"] = System.Guid.NewGuid().ToString();
                newRow["OFCT"] = Value;
                newRow["OFSUBCT"] = SelectItem.Value;
                dt.Rows.Add(newRow);
                SaveNew();
                this.gridControl.NowEditState = EditState.Browse;
            }
            return null;
        }
    }
}
