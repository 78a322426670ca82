/*
 * Event data of the two pickers of the statistics designer: FrmSheet reports the source cell and
 * operator the user chose, FrmSelectData the data records to sum over ("|"-separated IDs).
 */
using System;

namespace DataCollect
{
    /// <summary>
    /// 选中源单元格的事件参数
    /// </summary>
    public class SelectCellEventArgs : EventArgs
    {
        public SelectCellEventArgs(string Op, int X, int Y)
        {
            this.Op = Op;
            this.X = X;
            this.Y = Y;
        }

        /// <summary>统计运算（表格公式函数名）</summary>
        public string Op { get; private set; }
        /// <summary>源单元格行</summary>
        public int X { get; private set; }
        /// <summary>源单元格列</summary>
        public int Y { get; private set; }
    }

    /// <summary>
    /// 选中数据记录的事件参数
    /// </summary>
    public class SelectedDataEventArgs : EventArgs
    {
        public SelectedDataEventArgs(string SelectDataID)
        {
            this.SelectDataID = SelectDataID;
        }

        /// <summary>选中记录的ID，以“|”分隔</summary>
        public string SelectDataID { get; private set; }
    }
}
