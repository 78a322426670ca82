/*
 * Shows change measurements against a contract's change lists in a master-detail layout.
 * Double-clicking a tree node fills the main grid with change-list rows. Moving the focus in that
 * grid fills the grid on the selected tab with the measurement rows for the focused list row.
 * Adding a row in that tab's grid stamps it with a new code and the focused list row's keys. The
 * child handlers read the focused master row, so the main grid must already be loaded and focused.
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
    public class ChangeMeasure : M_QDHS_Base
    {
        public ChangeMeasure()
        {
            Text = "变更计量";
        }
        /// <summary>
        /// The getter always returns this fixed view id; the setter forwards to the base but never
        /// changes what is read here.
        /// </summary>
        public override string ViewID
        {
            set
            {
                base.ViewID = value; 
            }
            get
            {
                return "aa8474b3-1c82-4b2b-8ca6-4e41ba7add74";
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// O'K becomes O''K; null yields an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 对上层节点的处理
        public override void GridTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            #region 新增（未做修改）

            Selection sel = GridTree.SelectedNode.Tag as Selection;
            string where = "";

            // A section node filters on the contract number prefix only. A change-list node adds a
            // list item prefix, with the contract number taken by GetParentValue from the
            // @SUBSCTTREE level above the node. Other node types leave the filter empty.
            if (sel.TypeFlag == "@SUBSCTTREE")
            {
                where = " BIZ_MSP_CHGLIST.CTCTNUM like '" + SqlText(sel.Value) + "%'";
            }
            if (sel.TypeFlag == "@CHGLIST")
            {
                string ctNum = "";
                GetParentValue(GridTree.SelectedNode, "@SUBSCTTREE", ref ctNum);
                where = " BIZ_MSP_CHGLIST.CTCTNUM like '" + SqlText(ctNum) + "%' AND BIZ_MSP_CHGLIST.LISTPRJ like '" + SqlText(sel.Value) + "%'";
            }

            this.gridControl.GridData = this.gridControl.SelectValue(where);
            this.gridControl.BindData(this.gridControl.GridData);
            SetColumnOlnyRead();

            #endregion
        }
        #endregion

        #region 对下层节点的处理
        public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            // With no tabs there is no child grid; otherwise only the grid on the selected tab is
            // refreshed.
            if (this.tabControl1.Controls.Count == 0)
            {
                return;
            }
            int idx = this.gridControl.Grid_View.FocusedRowHandle;

            Cyroto.Client.BizUIS.Controls.GridControl gcSon = (Cyroto.Client.BizUIS.Controls.GridControl)this.tabControl1.SelectedTab.Controls[0];
            if (gcSon == null)
                return;
            if (this.gridControl.Grid_View.RowCount > 0)
            {
                DataRow curRow = this.gridControl.Grid_View.GetDataRow(idx);
                string schapterid = curRow["CTCTNUM"].ToString();
                string stdid = curRow["LISTPRJ"].ToString();

                // Exact equality here, unlike the prefix match of the tree: a list row with
                // CTCTNUM A1 loads measurements of A1 only, not of A10.
                string whereclause = " BIZ_MSP_CHGMS.CTCTNUM = '" + SqlText(schapterid) + "' AND BIZ_MSP_CHGMS.LISTPRJ = '" + SqlText(stdid) + "'";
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
            // The Adding state wraps only the database writes below and is reset to NoEdit
            // afterwards.
            gc.NowEditState = EditState.Adding;
            int idx = this.gridControl.Grid_View.FocusedRowHandle;
            DataRow curRow = this.gridControl.Grid_View.GetDataRow(idx);
            if (curRow == null)
            {
                gc.NowEditState = EditState.NoEdit;
                return;
            }
            args.NowRow["CODE"] = this.GetNextCode("BIZ_MSP_CHGMS", "CODE", "");
            args.NowRow["CTCTNUM"] = curRow["CTCTNUM"];
            args.NowRow["LISTPRJ"] = curRow["LISTPRJ"];
            // The master row's CODE becomes LISTCODE, linking the measurement to its list entry.
            args.NowRow["LISTCODE"] = curRow["CODE"];

            // Each field is saved on its own, keyed by the new row's ID, using the values just
            // placed in NowRow.
            gc.SaveCellUpdateBySql("BIZ_MSP_CHGMS.CODE", args.NowRow["CODE"], args.NowRow["ID"].ToString());
            gc.SaveCellUpdateBySql("BIZ_MSP_CHGMS.CTCTNUM", args.NowRow["CTCTNUM"], args.NowRow["ID"].ToString());
            gc.SaveCellUpdateBySql("BIZ_MSP_CHGMS.LISTPRJ", args.NowRow["LISTPRJ"], args.NowRow["ID"].ToString());
            gc.SaveCellUpdateBySql("BIZ_MSP_CHGMS.LISTCODE", args.NowRow["LISTCODE"], args.NowRow["ID"].ToString());

            gc.NowEditState = EditState.NoEdit;
        }
        #endregion
    }
}
