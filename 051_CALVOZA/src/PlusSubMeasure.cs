/*
 * Same flow as the deduction screen, but for supplementary list items and their measurement
 * records. A tree double-click fills the read-only main grid. Moving the focus there loads the
 * selected tab's child grid by exact contract number and list item. A new child record gets a
 * generated code and the parent's keys, each saved by row ID. This file has no try/catch around
 * the tree handler, so exceptions from the lookup or query reach the caller.
 */
using System.Data;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using GridControl = Cyroto.Client.BizUIS.Controls.GridControl;

namespace CALVOZA
{
	/// <summary>
	/// 增补计量
	/// </summary>
	public class PlusSubMeasure:M_QDHS_Base
	{
		public PlusSubMeasure()
		{
			this.Text = "增补计量";
        }

        //业务ID
        public override string ViewID
        {
            get
            {
                // M_QDHS_Base.Start passes this ID because ViewID is virtual.
                return "8aeeaf2f-82ac-4152-82c5-53fb29241666";
            }
            set
            {
                base.ViewID = value;
            }
        }

        public override void GridTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            // Tag is read with as, so a non-Selection tag yields null.
            Selection SelectItem = GridTree.SelectedNode.Tag as Selection;
            string Where = "";
            // A section node matches contract numbers by prefix. An @SUBLIST node also matches
            // LISTPRJ by prefix and takes the contract number from its nearest @SUBSCTTREE
            // ancestor. For example, section A1 and item B2 give CTCTNUM like 'A1%' AND LISTPRJ
            // like 'B2%'.
            if (SelectItem.TypeFlag == "@SUBSCTTREE")
            {
                Where = " BIZ_MSP_SUBLIST.CTCTNUM like '" + EscapeSql(SelectItem.Value) + "%'";

            }
            if (SelectItem.TypeFlag == "@SUBLIST")
            {
                // Stays empty if no @SUBSCTTREE ancestor exists, because GetParentValue only
                // writes on a match.
                string Value = "";
                //查找父节点
                this.GetParentValue(this.GridTree.SelectedNode, "@SUBSCTTREE", ref Value);

                Where = " BIZ_MSP_SUBLIST.CTCTNUM like '" + EscapeSql(Value) + "%' AND BIZ_MSP_SUBLIST.LISTPRJ like '" + EscapeSql(SelectItem.Value) + "%'";

            }
            // Other node types reach this line with Where still empty.
            gridControl.GridData = gridControl.SelectValue(Where);

            //数据显示控件
            gridControl.BindData(gridControl.GridData);
            // Read-only is reapplied after every rebind of the main grid.
            this.SetColumnOlnyRead();

        }

        public override void Grid_View_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.tabControl1.Controls.Count == 0)
            {
                return;
            }
            int rHandle = gridControl.Grid_View.FocusedRowHandle;
            // The child grid is the first control on the currently selected tab.
            GridControl grid = (GridControl)this.tabControl1.SelectedTab.Controls[0];
            if (grid == null)
                return;
            // Guards GetDataRow against an empty main grid.
            if (this.gridControl.Grid_View.RowCount > 0)
            {
                DataRow Nowrow = this.gridControl.Grid_View.GetDataRow(rHandle);
                string CTCTNUM = Nowrow["CTCTNUM"].ToString();
                string LISTPRJ = Nowrow["LISTPRJ"].ToString();
                // Equality on both keys loads only the focused item's records.
                string Where = " BIZ_MSP_SUBMS.CTCTNUM = '" + EscapeSql(CTCTNUM) + "' AND BIZ_MSP_SUBMS.LISTPRJ = '" + EscapeSql(LISTPRJ) + "'";
                DataSet ds = Computer.GetData(grid.GetColSelectItems(), Where, "", "");
                grid.BindData(ds);
            }

        }

        /// <summary>
        /// Leaves Handled unset, so the child grid accepts adds that the main grid refuses.
        /// </summary>
        public override void gridControlSon_DataBeforeAdd(object sender, DataArgs args)
        {
            return;
        }
        public override void gridControlSon_DataAdded(object sender, DataArgs args)
        {
            GridControl grid = (GridControl)this.tabControl1.SelectedTab.Controls[0];
            // Edit wraps only the writes below and is set back to Browse when they finish.
            grid.NowEditState = EditState.Edit;
            int rHandle = gridControl.Grid_View.FocusedRowHandle;
            // Uses the main grid's focused row as the parent of the new record.
            DataRow Parrow = this.gridControl.Grid_View.GetDataRow(rHandle);
            if (Parrow == null)
            {
                grid.NowEditState = EditState.Browse;
                return;
            }

            args.NowRow["CODE"] = GetNextCode();
            args.NowRow["CTCTNUM"] = Parrow["CTCTNUM"];
            args.NowRow["LISTPRJ"] = Parrow["LISTPRJ"];
            // The parent's CODE is stored as LISTCODE, linking the record to its list item.
            args.NowRow["LISTCODE"] = Parrow["CODE"];
            //保存修改
            grid.SaveCellUpdateBySql("BIZ_MSP_SUBMS.CODE", args.NowRow["CODE"], args.NowRow["ID"].ToString());
            grid.SaveCellUpdateBySql("BIZ_MSP_SUBMS.CTCTNUM", args.NowRow["CTCTNUM"], args.NowRow["ID"].ToString());
            grid.SaveCellUpdateBySql("BIZ_MSP_SUBMS.LISTPRJ", args.NowRow["LISTPRJ"], args.NowRow["ID"].ToString());
            grid.SaveCellUpdateBySql("BIZ_MSP_SUBMS.LISTCODE", args.NowRow["LISTCODE"], args.NowRow["ID"].ToString());
            grid.NowEditState = EditState.Browse;
        }

        /// <summary>
        /// This parameterless overload always asks for the next CODE of BIZ_MSP_SUBMS and discards
        /// the isThisNew flag.
        /// </summary>
        private string GetNextCode()
        {
            bool isThisNew = false;
            return BizCommon.GetCodeColNextCode("BIZ_MSP_SUBMS", "CODE", "", ref isThisNew);
        }
    }
}
