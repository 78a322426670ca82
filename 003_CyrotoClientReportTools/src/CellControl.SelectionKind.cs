/*
 * The selection as the report designer reads it: start and size, whether whole rows or whole
 * columns are selected (a range of whole rows has no column, one of whole columns no row), and
 * whether it differs from the selection read the time before.
 */
using FarPoint.Win.Spread.Model;

namespace Cyroto.Client.BizUI
{
    public partial class CellControl
    {
        private string _LastSelection = "";

        /// <summary>
        /// 当前选择区域：IsRow 整行，IsColumn 整列，IsNewRC 与上次取的选择区域不同
        /// </summary>
        public void GetSelection(out int Row, out int Column, out int RowCount, out int ColumnCount, out bool IsRow, out bool IsColumn, out bool IsNewRC)
        {
            CellRange range = SelectionRange;
            GetSelection(out Row, out Column, out RowCount, out ColumnCount);
            IsRow = range.Column < 0;
            IsColumn = range.Row < 0;
            string key = CellActiveSheetIndex + ":" + range;
            IsNewRC = key != _LastSelection;
            _LastSelection = key;
        }
    }
}
