/*
 * The arguments of a grid's data events (before/after add, change and delete): the row concerned,
 * the selected row handles of a delete, and for a change the row's ID, the changed column
 * ("TABLE.COLUMN") and its new value. A handler sets Handled to stop the grid going on.
 */
using System;
using System.Data;

namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 数据事件参数
    /// </summary>
    public partial class DataArgs : EventArgs
    {
        /// <summary>
        /// 当前行
        /// </summary>
        public DataRow NowRow;
        /// <summary>
        /// 选中的行（删除时）
        /// </summary>
        public int[] SelectedRows;
        /// <summary>
        /// 当前行的ID
        /// </summary>
        public string ID;
        /// <summary>
        /// 变动的列（表.列）
        /// </summary>
        public string ColExp;
        /// <summary>
        /// 变动后的值
        /// </summary>
        public object NowValue;
        /// <summary>
        /// 为真时不再继续
        /// </summary>
        public bool Handled;
    }
}
