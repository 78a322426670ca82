/*
 * Shows one record on a form sheet: LoadInputView opens a CELL form of SYS_NORM_INPUT, BindDataRow
 * writes the row's values into the cells its @NORMCOLUMN tags bind, and ReturnBindRow gives the
 * row with the values the user left in those cells. MainTool is the strip over the sheet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Cyroto.Client.BizUI;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 表单方式显示一条记录
    /// </summary>
    public class REFSelectorNew : UserControl
    {
        private readonly CellControl cell = new CellControl();
        private DataRow bindRow;

        public REFSelectorNew()
        {
            cell.Dock = DockStyle.Fill;
            this.Controls.Add(cell);
        }

        /// <summary>
        /// 表单上方的工具条
        /// </summary>
        public ToolStrip MainTool
        {
            get { return cell.toolStrip1; }
        }

        /// <summary>
        /// 打开表单
        /// </summary>
        public void LoadInputView(string ViewID)
        {
            NormUtility.OpenSheet(cell, ViewID);
            cell.Visible = true;
        }

        /// <summary>
        /// 把一条记录写入表单（RowIndex 未用时为 -1）
        /// </summary>
        public void BindDataRow(DataRow Row, int RowIndex)
        {
            bindRow = Row;
            SheetView sheet = cell.CellActiveSheet;
            foreach (INormTager tager in NormUtility.GetNormColumns(sheet))
            {
                if (Row.Table.Columns.Contains(tager.COLNAME))
                    sheet.Cells[tager.X, tager.Y].Value = Row[tager.COLNAME] is DBNull ? null : Row[tager.COLNAME];
            }
        }

        /// <summary>
        /// 表单中改过的记录
        /// </summary>
        public DataRow ReturnBindRow
        {
            get
            {
                if (bindRow == null) return null;
                SheetView sheet = cell.CellActiveSheet;
                foreach (INormTager tager in NormUtility.GetNormColumns(sheet))
                {
                    if (!bindRow.Table.Columns.Contains(tager.COLNAME)) continue;
                    object value = sheet.Cells[tager.X, tager.Y].Value;
                    bindRow[tager.COLNAME] = value == null || "".Equals(value) ? DBNull.Value : value;
                }
                return bindRow;
            }
        }
    }
}
