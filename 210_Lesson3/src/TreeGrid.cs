/*
 * The tree grid: a spreadsheet control whose grid sheets (Sheet) hold records ordered by a
 * hierarchical code. A double click on the grid is passed on as AfterDoubleClick with the sheet and
 * the mouse position, which the data-entry runtimes use to open a record editor for the row.
 */
using System;
using FarPoint.Win.Spread;

namespace Lesson3
{
    /// <summary>
    /// 树表格双击事件
    /// </summary>
    public delegate void ClickedHandler(object sender, DrawTreeAregs e);

    /// <summary>
    /// 树表格事件参数
    /// </summary>
    public class DrawTreeAregs : EventArgs
    {
        public DrawTreeAregs(SheetView sheet, int x, int y)
        {
            Sheet = sheet;
            X = x;
            Y = y;
        }

        /// <summary>
        /// 所在的表单
        /// </summary>
        public SheetView Sheet { get; private set; }

        /// <summary>
        /// 鼠标位置
        /// </summary>
        public int X { get; private set; }
        public int Y { get; private set; }
    }

    /// <summary>
    /// 树表格
    /// </summary>
    public class TreeGrid : FpSpread
    {
        /// <summary>
        /// 双击单元格之后
        /// </summary>
        public event ClickedHandler AfterDoubleClick;

        public TreeGrid()
        {
            CellDoubleClick += new CellClickEventHandler(TreeGrid_CellDoubleClick);
        }

        private void TreeGrid_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            if (AfterDoubleClick != null)
            {
                AfterDoubleClick(this, new DrawTreeAregs(ActiveSheet, e.X, e.Y));
            }
        }
    }
}
