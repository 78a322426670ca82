/*
 * Records day-work measurements against a contract's day-work lists. A double-click on the
 * contract tree loads day-work list rows into the main grid, and focusing one of them loads its
 * measurement rows into the grid on the selected tab. A row added in that tab's grid receives a
 * new code plus the focused list row's contract, list item and code, each saved straight to the
 * database. The child handlers always read the focused master row, so the main grid has to be
 * filled first.
 */
using System;
using System.Data;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS;
using Cyroto.Common.Encoder;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using System.Resources;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.JScript;
using FarPoint.Win.Spread.Model;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Design;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;

namespace CALVOZA
{
    public class DayListMeasure : M_QDHS_Base
    {
        public DayListMeasure()
        {
            Text = "计日工计量";
        }
        /// <summary>
        /// Reads always yield this fixed view id; a set only reaches the base.
        /// </summary>
        public override string ViewID
        {
            set
            {
                base.ViewID = value; 
            }
            get
            {
                return "eadeded7-0d7e-43f9-931b-caf896b6949b";
            }
        }

        /// <summary>
        /// Prepares a value for a quoted SQL literal by doubling single quotes, for example O'K to
        /// O''K; null maps to an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 对上层节点的处理
        public override void GridTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            #region 新增（未修改）
            Selection sel = GridTree.SelectedNode.Tag as Selection;
            string where = "";

            // Section nodes filter by contract-number prefix. Day-work list nodes add a list item
            // prefix and take the contract number from the @SUBSCTTREE level via GetParentValue.
            // Other node types leave the filter empty.
            if (sel.TypeFlag == "@SUBSCTTREE")
            {
                where = " BIZ_MSP_DAYLIST.CTCTNUM like '" + SqlText(sel.Value) + "%'";
            }
            if (sel.TypeFlag == "@DAYLIST")
            {
                string ctNum = "";
                GetParentValue(GridTree.SelectedNode, "@SUBSCTTREE", ref ctNum);
                where = " BIZ_MSP_DAYLIST.CTCTNUM like '" + SqlText(ctNum) + "%' AND BIZ_MSP_DAYLIST.LISTPRJ like '" + SqlText(sel.Value) + "%'";

            }

            this.gridControl.GridData = this.gridControl.SelectValue(where);
            this.gridControl.BindData(this.gridControl.GridData);
            #endregion
            SetColumnOlnyRead();
        }
        #endregion

        #region 对下层节点的处理
        public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            // No tabs means no child grid; only the first control of the selected tab is
            // refreshed.
            if (this.tabControl1.Controls.Count == 0)
            {
                return;
            }
            int idx = this.gridControl.Grid_View.FocusedRowHandle;

            Cyroto.Client.BizUIS.Controls.GridControl gcSon = (Cyroto.Client.BizUIS.Controls.GridControl)this.tabControl1.SelectedTab.Controls[0];
            if (gcSon == null)
            {
                return;
            }
            if (this.gridControl.Grid_View.RowCount > 0)
            {
                DataRow curRow = this.gridControl.Grid_View.GetDataRow(idx);
                string schapterid = curRow["CTCTNUM"].ToString();
                string stdid = curRow["LISTPRJ"].ToString();

                // The measurement query uses exact equality on both keys, so a row with LISTPRJ
                // 101 never pulls in rows for 1011.
                string whereclause = " BIZ_MSP_DAYLISTMS.CTCTNUM = '" + SqlText(schapterid) + "' AND BIZ_MSP_DAYLISTMS.LISTPRJ = '" + SqlText(stdid) + "'";
                DataSet ds = Cyroto.Client.Computer.GetData(gcSon.GetColSelectItems(), whereclause, "", "");
                gcSon.BindData(ds);
            }
        }
        #endregion

        #region 子控件数据新增前
        public override void gridControlSon_DataBeforeAdd(object sender, DataArgs args)
        {
        }
        #endregion

        #region 子控件数据新增后
        public override void gridControlSon_DataAdded(object sender, DataArgs args)
        {
            Cyroto.Client.BizUIS.Controls.GridControl gc = (Cyroto.Client.BizUIS.Controls.GridControl)this.tabControl1.SelectedTab.Controls[0];
            // The Adding state covers only the field writes below and is cleared to NoEdit at the
            // end.
            gc.NowEditState = EditState.Adding;
            int idx = this.gridControl.Grid_View.FocusedRowHandle;
            DataRow curRow = this.gridControl.Grid_View.GetDataRow(idx);
            if (curRow == null)
            {
                gc.NowEditState = EditState.NoEdit;
                return;
            }
            // The code comes from the measurement table itself; the master row's CODE is kept as
            // LISTCODE.
            args.NowRow["CODE"] = this.GetNextCode("BIZ_MSP_DAYLISTMS", "CODE", "");
            args.NowRow["CTCTNUM"] = curRow["CTCTNUM"];
            args.NowRow["LISTPRJ"] = curRow["LISTPRJ"];
            args.NowRow["LISTCODE"] = curRow["CODE"];


            // Every field is persisted separately by the new row's ID, reading the values just set
            // on NowRow.
            gc.SaveCellUpdateBySql("BIZ_MSP_DAYLISTMS.CODE", args.NowRow["CODE"], args.NowRow["ID"].ToString());
            gc.SaveCellUpdateBySql("BIZ_MSP_DAYLISTMS.CTCTNUM", args.NowRow["CTCTNUM"], args.NowRow["ID"].ToString());
            gc.SaveCellUpdateBySql("BIZ_MSP_DAYLISTMS.LISTPRJ", args.NowRow["LISTPRJ"], args.NowRow["ID"].ToString());
            gc.SaveCellUpdateBySql("BIZ_MSP_DAYLISTMS.LISTCODE", args.NowRow["LISTCODE"], args.NowRow["ID"].ToString());

            gc.NowEditState = EditState.NoEdit;
        }
        #endregion
    }
}
