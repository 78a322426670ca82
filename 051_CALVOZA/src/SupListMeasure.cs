/*
 * Records measurements against extra-cost items. The tree selects which BIZ_MSP_SUPLIST rows fill
 * the main grid. Focusing a main row loads its BIZ_MSP_SUPMS measurement rows into the grid of the
 * selected tab. Each measurement added there is stamped with the focused item's contract, item and
 * code and saved cell by cell.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.BizUIS.Forms;

namespace CALVOZA
{
    public class SupListMeasure : M_QDHS_Base
    {
        /// <summary>
        /// 视图ID
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "db991bab-7aa9-41c9-bf73-9fcf4883d2be";
            }
            set
            {
                base.ViewID = value;
            }
        }

        public SupListMeasure()
        {
            this.Text = "额外费用计量";
        }
        public override void GridTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Selection gr = this.GridTree.SelectedNode.Tag as Selection;
            if (gr == null)
                return;
            string condition = "";
            // A contract node filters by contract prefix. An item node adds its own value as an
            // item prefix and takes the contract from its @SUBSCTTREE ancestor. Any other node
            // type leaves the condition empty.
            if (gr.TypeFlag == "@SUBSCTTREE")
            {
                condition = " BIZ_MSP_SUPLIST.CTCTNUM like '" + SqlText(gr.Value) + "%'";
            }
            if (gr.TypeFlag == "@SUPLIST")
            {
                string ct = "";
                this.GetParentValue(this.GridTree.SelectedNode, "@SUBSCTTREE", ref ct);
                condition = " BIZ_MSP_SUPLIST.CTCTNUM like '" + SqlText(ct) + "%' AND BIZ_MSP_SUPLIST.LISTPRJ like '" + SqlText(gr.Value) + "%'";
            }
            this.gridControl.GridData = this.gridControl.SelectValue(condition);
            this.gridControl.BindData(this.gridControl.GridData);
            // Column read-only settings are applied again after each rebind.
            this.SetColumnOlnyRead();
        }
        public override void Grid_View_SelectionChanged(object sender, global::IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            if (this.tabControl1.Controls.Count == 0)
                return;
            int index = this.gridControl.Grid_View.FocusedRowHandle;
            GridControl gc = (GridControl)this.tabControl1.SelectedTab.Controls[0];

            if (gc == null)
                return;

            if (this.gridControl.Grid_View.RowCount > 0)
            {
                DataRow dr = this.gridControl.Grid_View.GetDataRow(index);
                string ct = dr["CTCTNUM"].ToString();
                string prj = dr["LISTPRJ"].ToString();

                // Measurements are matched exactly on the contract and item of the focused main
                // row.
                string condition = " BIZ_MSP_SUPMS.CTCTNUM = '" + SqlText(ct) + "' AND BIZ_MSP_SUPMS.LISTPRJ = '" + SqlText(prj) + "'";
                DataSet ds = Computer.GetData(gc.GetColSelectItems(), condition, "", "");
                gc.BindData(ds);
            }
        }

        public override void gridControlSon_DataBeforeAdd(object sender, DataArgs args)
        {
            
                        
        }

        public override void gridControlSon_DataAdded(object sender, DataArgs args)
        {
            GridControl gc = (GridControl)this.tabControl1.SelectedTab.Controls[0];
            gc.NowEditState = EditState.Editing;
            // The focused main-grid row is the parent item for the added measurement.
            int index = this.gridControl.Grid_View.FocusedRowHandle;
            
            DataRow dr = this.gridControl.Grid_View.GetDataRow(index);
            
            if (dr == null)
            {
                gc.NowEditState = EditState.Saved;
                return;
            }
            // LISTCODE stores the parent item's CODE, while CODE is the next value of
            // BIZ_MSP_SUPMS.CODE.
            args.NowRow["CODE"] = this.GetNextCode("BIZ_MSP_SUPMS","CODE","");
            args.NowRow["CTCTNUM"] = dr["CTCTNUM"];
            args.NowRow["LISTPRJ"] = dr["LISTPRJ"];
            args.NowRow["LISTCODE"] = dr["CODE"];
            // Each column is written by its own update keyed on the new row's ID, all while the
            // child grid is in Editing state.
            gc.SaveCellUpdateBySql("BIZ_MSP_SUPMS.CODE", args.NowRow["CODE"], args.NowRow["ID"].ToString());
            gc.SaveCellUpdateBySql("BIZ_MSP_SUPMS.CTCTNUM", args.NowRow["CTCTNUM"], args.NowRow["ID"].ToString());
            gc.SaveCellUpdateBySql("BIZ_MSP_SUPMS.LISTPRJ", args.NowRow["LISTPRJ"], args.NowRow["ID"].ToString());
            gc.SaveCellUpdateBySql("BIZ_MSP_SUPMS.LISTCODE", args.NowRow["LISTCODE"], args.NowRow["ID"].ToString());
            gc.NowEditState = EditState.Saved;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes, so a'b becomes a''b in the quoted literal; null passes
            // through.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
