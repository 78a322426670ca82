/*
 * Shows the list items for the double-clicked contract-section or list-item tree node in the
 * read-only main grid. It also shows the measurement records of the focused item in the child grid
 * on the selected tab. The tree handler builds a prefix filter and reloads the main grid. Moving
 * the focus in that grid reloads the child grid with exact keys from the focused row. A newly
 * added child record gets a generated code and the focused row's keys, and each value is written
 * back by row ID.
 */
using System;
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
	/// 扣缓支计量
	/// </summary>
	public class DdctListMeasure:M_QDHS_Base
	{
		public DdctListMeasure()
		{
			this.Text = "扣缓支计量";
        }

        //业务ID
        public override string ViewID
        {
            get
            {
                // M_QDHS_Base.Start passes this value to the base, because ViewID is virtual.
                return "96246f1f-76e8-41ff-8f75-97e779f89760";
            }
            set
            {
                base.ViewID = value;
            }
        }

        public override void GridTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Any exception raised up to the read-only step is caught and its message is shown.
            try
            {
                // The tag is read with as, so a node without a Selection tag gives null here.
                Selection SelectItem = GridTree.SelectedNode.Tag as Selection;
                string Where = "";
                // A section node filters on contract number alone. A list-item node adds its own
                // value and takes the contract number from its nearest @SUBSCTTREE ancestor. For
                // example, item B2 under section A1 gives CTCTNUM like 'A1%' AND LISTPRJ like
                // 'B2%'.
                if (SelectItem.TypeFlag == "@SUBSCTTREE")
                {
                    Where = " BIZ_MSP_DDCTLIST.CTCTNUM like '" + EscapeSql(SelectItem.Value) + "%'";

                }
                if (SelectItem.TypeFlag == "@DDCTLIST")
                {
                    // Starts empty because GetParentValue leaves it unchanged when no ancestor
                    // matches.
                    string Value = "";
                    //查找父节点
                    this.GetParentValue(this.GridTree.SelectedNode, "@SUBSCTTREE", ref Value);

                    Where = " BIZ_MSP_DDCTLIST.CTCTNUM like '" + EscapeSql(Value) + "%' AND BIZ_MSP_DDCTLIST.LISTPRJ like '" + EscapeSql(SelectItem.Value) + "%'";

                }

                // For any other node type, Where is still empty when it is passed here.
                gridControl.GridData = gridControl.SelectValue(Where);

                //数据显示控件
                gridControl.BindData(gridControl.GridData);
                this.SetColumnOlnyRead();

            }
            catch (Exception rr) { MessageBox.Show(rr.Message); }
            if (this.tabControl1.Controls.Count == 0)
            {
                return;
            }

        }
        public override void Grid_View_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.tabControl1.Controls.Count == 0)
            {
                return;
            }
            // The child grid is the first control on the selected tab. The RowCount check keeps
            // GetDataRow from running on an empty main grid.
            int rHandle = gridControl.Grid_View.FocusedRowHandle;
            GridControl grid = (GridControl)this.tabControl1.SelectedTab.Controls[0];
            if (grid == null)
                return;
            if (this.gridControl.Grid_View.RowCount > 0)
            {
                DataRow Nowrow = this.gridControl.Grid_View.GetDataRow(rHandle);
                string CTCTNUM = Nowrow["CTCTNUM"].ToString();
                string LISTPRJ = Nowrow["LISTPRJ"].ToString();
                // This uses exact equality on both keys, not the prefix match of the tree filter,
                // so only records of this one list item are loaded.
                string Where = " BIZ_MSP_DDCTMS.CTCTNUM = '" + EscapeSql(CTCTNUM) + "' AND BIZ_MSP_DDCTMS.LISTPRJ = '" + EscapeSql(LISTPRJ) + "'";
                DataSet ds = Computer.GetData(grid.GetColSelectItems(), Where, "", "");
                grid.BindData(ds);
            }

        }

        /// <summary>
        /// Leaves args.Handled unset, so adding is allowed on the child grid even though
        /// M_QDHS_Base blocks it on the main grid.
        /// </summary>
        public override void gridControlSon_DataBeforeAdd(object sender, DataArgs args)
        {
            return;
        }
        public override void gridControlSon_DataAdded(object sender, DataArgs args)
        {
            GridControl grid = (GridControl)this.tabControl1.SelectedTab.Controls[0];
            // Edit is set only while the values below are written, and Browse is restored at the
            // end.
            grid.NowEditState = EditState.Edit;
            int rHandle = gridControl.Grid_View.FocusedRowHandle;
            // The parent is the main grid's focused row when the add completes, so the new record
            // belongs to whichever item is focused then.
            DataRow Parrow = this.gridControl.Grid_View.GetDataRow(rHandle);
            if (Parrow == null)
            {
                grid.NowEditState = EditState.Browse;
                return;
            }

            // CTCTNUM and LISTPRJ are copied as they are, and the parent's CODE goes into
            // LISTCODE.
            args.NowRow["CODE"] = GetNextCode("BIZ_MSP_DDCTMS", "CODE", "");
            args.NowRow["CTCTNUM"] = Parrow["CTCTNUM"];
            args.NowRow["LISTPRJ"] = Parrow["LISTPRJ"];
            args.NowRow["LISTCODE"] = Parrow["CODE"];
            //保存修改
            grid.SaveCellUpdateBySql("BIZ_MSP_DDCTMS.CODE", args.NowRow["CODE"], args.NowRow["ID"].ToString());
            grid.SaveCellUpdateBySql("BIZ_MSP_DDCTMS.CTCTNUM", args.NowRow["CTCTNUM"], args.NowRow["ID"].ToString());
            grid.SaveCellUpdateBySql("BIZ_MSP_DDCTMS.LISTPRJ", args.NowRow["LISTPRJ"], args.NowRow["ID"].ToString());
            grid.SaveCellUpdateBySql("BIZ_MSP_DDCTMS.LISTCODE", args.NowRow["LISTCODE"], args.NowRow["ID"].ToString());
            grid.NowEditState = EditState.Browse;
        }
    }
}
