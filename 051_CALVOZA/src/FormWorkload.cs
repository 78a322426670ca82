/*
 * Plans work per contract section in a master-detail layout. Double-clicking a contract-tree node
 * fills the main grid with subsection work quantities. Focusing a row there fills the grid on the
 * selected tab with plan rows for the same contract and subsection. Adding a row in that tab's
 * grid copies those two keys into it and saves them. Both child handlers depend on the focused
 * master row, so the main grid must be loaded first.
 */
using System;
using Cyroto.Client.BizUI.UIBase;
using System.Data;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using IS.VELVETO.WinUI.DataExpress.Grid;
using System.Data.OleDb;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.JScript;
using FarPoint.Win.Spread.Model;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using System.Resources;
using Cyroto.Common.ContextCache;



using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using FarPoint.Win.Spread.CellType;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
namespace CALVOZA
{
    public class FormWorkload : ManyGridSBase
    {
        public FormWorkload()
        {
            Text = "计划设计";
        }

        /// <summary>
        /// The getter ignores the setter and always returns this fixed view id.
        /// </summary>
        public override string ViewID
        {
            set
            {
                base.ViewID = value;
            }
            get
            {
                return "555fe752-e492-4427-b935-cbaf23bae67c";
            }
        }

        /// <summary>
        /// Escapes single quotes by doubling them for use inside quoted SQL literals, so O'K
        /// becomes O''K; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 树节点选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        #region 对上层节点的处理



        public override void GridTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            #region 新增（未进行修改）
            Selection sel = GridTree.SelectedNode.Tag as Selection;

            string where = "";

            // A section node matches on the OFCT prefix alone. A project-unit node also matches
            // OFSUBCT on its own value, with OFCT taken by GetParentValue from the @SUBSCTTREE
            // level above. Any other node passes an empty filter.
            if (sel.TypeFlag == "@SUBSCTTREE")
            {
                where = " BIZ_PRG_SUBWORKNUM.OFCT like '" + SqlText(sel.Value) + "%'";
            }
            if (sel.TypeFlag == "@PRJUNIT")
            {
                string ctNum = "";
                GetParentValue(GridTree.SelectedNode, "@SUBSCTTREE", ref ctNum);
                where = " BIZ_PRG_SUBWORKNUM.OFCT like '" + SqlText(ctNum) + "%' AND BIZ_PRG_SUBWORKNUM.OFSUBCT like '" + SqlText(sel.Value) + "%'";

            }
            this.gridControl.GridData = this.gridControl.SelectValue(where);
            this.gridControl.BindData(this.gridControl.GridData);

            #endregion
        }
        #endregion

        #region 对下层节点的处理
        public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            // Without tabs there is no child grid; only the selected tab's grid is reloaded.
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
                string ofct = curRow["OFCT"].ToString();
                string ofsubct = curRow["OFSUBCT"].ToString();
                // Plans match the focused row exactly on both keys, not by prefix as in the tree
                // filter.
                string whereclause = " BIZ_PRG_MPLAN.OFCT = '" + SqlText(ofct) + "' AND BIZ_PRG_MPLAN.OFSUBCT = '" + SqlText(ofsubct) + "'";
                DataSet ds = Cyroto.Client.Computer.GetData(gcSon.GetColSelectItems(), whereclause, "", "");
                gcSon.BindData(ds);
            }
        }

        #endregion

        /// <summary>
        /// 创建子表后的新增的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        #region 子控件数据新增后
        public override void gridControlSon_DataAdded(object sender, DataArgs args)
        {
            // Returns before touching the new row when there are no tabs; when the main grid has
            // no rows, the new row is left without OFCT and OFSUBCT.
            if (this.tabControl1.Controls.Count == 0)
            {
                return;
            }
            int idx = this.gridControl.Grid_View.FocusedRowHandle;
            Cyroto.Client.BizUIS.Controls.GridControl gcSon = (Cyroto.Client.BizUIS.Controls.GridControl)this.tabControl1.SelectedTab.Controls[0];
            if (gcSon == null)
                return;
            gcSon.NowEditState = EditState.NoEdit;
            if (this.gridControl.Grid_View.RowCount > 0)
            {
                DataRow curRow = this.gridControl.Grid_View.GetDataRow(idx);
                string ofct = curRow["OFCT"].ToString();
                string ofsubct = curRow["OFSUBCT"].ToString();
                // Adding is set only around the two database writes, which are keyed by the new
                // row's ID, and NoEdit is restored after them.
                gcSon.NowEditState = EditState.Adding;
                args.NowRow["OFCT"] = ofct;
                args.NowRow["OFSUBCT"] = ofsubct;
                gcSon.SaveCellUpdateBySql("BIZ_PRG_MPLAN.OFCT", ofct, args.NowRow["ID"].ToString());
                gcSon.SaveCellUpdateBySql("BIZ_PRG_MPLAN.OFSUBCT", ofsubct, args.NowRow["ID"].ToString());
                gcSon.NowEditState = EditState.NoEdit;
            }
        }
        #endregion

    }
}
