/*
 * Event data carrying one spreadsheet Cell in CurCell.
 */
using System;
using FarPoint.Win.Spread;

namespace Cyroto.Norm.UniversalNorm
{
    public class ActiveCellArgs : EventArgs
    {
        /// <summary>
        /// 当前单元格
        /// </summary>
        public Cell CurCell;
    }
}
