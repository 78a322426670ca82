/*
 * Sets up supplementary bill items. The main grid lists BIZ_MSP_LISTMNG rows, and the grid in the
 * selected tab shows the BIZ_MSP_SUBLIST rows for the focused row's contract and item. Editing
 * NTADDCUT or CHGCUT in the main grid copies the value into the matching sub-list row. If no such
 * row exists, one is created, and the change is saved at once.
 */
using System;
using System.Data;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.BizUIS;

namespace CALVOZA
{
    public class FormPlusSub : M_QDHS_Base
    {
        /// <summary>
        /// c：下一次编辑后事件跳过；b：主表已编辑
        /// </summary>
        private bool c = false;
        private bool b = false;
        /// <summary>
        /// 视图ID
        /// </summary>
        public override string ViewID
        {
            get
            {
                return "4c35da24-f5f0-439d-88e1-200f18e74b4d";
            }
            set
            {
                base.ViewID = value;
            }
        }

        public FormPlusSub()
        {
            this.Text = "增补清单设置";
        }
        public override void Grid_View_SelectionChanged(object sender, global::IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
        {
            // Nothing happens until a tab page exists; the child grid is taken as the first
            // control of the selected tab.
            if (this.tabControl1.Controls.Count == 0)
                return;
            int index = this.gridControl.Grid_View.FocusedRowHandle;
            GridControl  gc =(GridControl )this.tabControl1.SelectedTab.Controls[0];

            if (gc == null)
                return;

            if (this.gridControl.Grid_View.RowCount > 0)
            {
                DataRow dr = this.gridControl.Grid_View.GetDataRow(index);
                string ct = dr["CTCTNUM"].ToString();
                string prj = dr["LISTPRJ"].ToString();

                // Unlike the tree filters, this is an exact match on both contract and item.
                string condition = " BIZ_MSP_SUBLIST.CTCTNUM = '" + SqlText(ct) + "' AND BIZ_MSP_SUBLIST.LISTPRJ = '" + SqlText(prj) + "'";
                DataSet ds = Computer.GetData(gc.GetColSelectItems(),condition , "", "");
                gc.BindData(ds);
                // The two cut columns are read-only in the child grid; their values arrive through
                // the main-grid edits handled below.
                gc.SetColReadOnly("BIZ_MSP_SUBLIST.CHGCUT");
                gc.SetColReadOnly("BIZ_MSP_SUBLIST.NTADDCUT");
            }
        }
        /// <summary>
        /// 编辑后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public override void gridControl_DataAfterChanged(object sender, Cyroto.Client.BizUIS.DataArgs args)
        {
            if (c == true)
            {
                c = false;
                return;
            }
            b = true;
            string ID = args.ID;
            object value = args.NowValue;
            string col = args.ColExp;
            // Only these two columns are copied; edits to any other column change nothing in the
            // child grid.
            if ( col == "BIZ_MSP_LISTMNG.NTADDCUT" || col=="BIZ_MSP_LISTMNG.CHGCUT")
            {
                int index = this.gridControl.Grid_View.FocusedRowHandle;
                DataRow dr = this.gridControl.Grid_View.GetDataRow(index);
                string ct = dr["CTCTNUM"].ToString();
                string prj = dr["LISTPRJ"].ToString();
                GridControl gc = (GridControl)this.tabControl1.SelectedTab.Controls[0];
                gc.NowEditState = EditState.Editing;

                System.Data.DataTable dt = (System.Data.DataTable)gc.Grid_Control.DataSource;
                // The child grid's bound table is searched for the same contract and item, and the
                // first match gets the edited column. For example, a new NTADDCUT of 50 replaces
                // that row's NTADDCUT and leaves its CHGCUT as it was.
                DataRow[] drs = dt.Select("CTCTNUM = '" + SqlText(ct) + "' AND  LISTPRJ = '" + SqlText(prj) + "'");
                if (drs.Length > 0)
                {
                    if (col == "BIZ_MSP_LISTMNG.NTADDCUT")
                    {
                        drs[0]["NTADDCUT"] = value;
                    }
                    else
                    {
                        drs[0]["CHGCUT"] = value;
                    }
                }
                else
                {
                    // A new row takes the edited value and copies the other cut column from the
                    // main row, so both columns are filled from the start.
                    DataRow newdr = dt.NewRow();
                    newdr["ID"] = System.Guid.NewGuid().ToString();
                    newdr["CODE"] = this.GetNextCode();
                    newdr["CTCTNUM"] = ct;
                    newdr["LISTPRJ"] = prj;
                    if (col == "BIZ_MSP_LISTMNG.NTADDCUT")
                    {
                        newdr["NTADDCUT"] = value;
                        newdr["CHGCUT"] =dr["CHGCUT"] ;
                    }
                    else
                    {
                        newdr["NTADDCUT"] = dr["NTADDCUT"];
                        newdr["CHGCUT"] =value ;
                    }
                    dt.Rows.Add(newdr);                    
                }
                // SaveUpdate runs while the child grid is in Editing state, then the state is set
                // to Saved.
                gc.SaveUpdate();
                gc.NowEditState = EditState.Saved;
            }    
        }

        private string GetNextCode()
        {
            bool bAdd = false;
            // Returns the next value of BIZ_MSP_SUBLIST.CODE for rows created above.
            return Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_MSP_SUBLIST", "CODE", "", ref bAdd);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles single quotes for use inside a quoted SQL literal; null is returned as is.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
