using System;
using FarPoint.Win.Spread;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 右键菜单传入参数
    /// </summary>
    public class ContextMenuArgs:EventArgs
    {
        /// <summary>
        /// 表格指针
        /// </summary>
        public SheetView CurSheet;
        /// <summary>
        /// 事件触发对象
        /// </summary>
        public Object Owner;
        /// <summary>
        /// 单元格
        /// </summary>
        public Cell CurCell;
        /// <summary>
        /// 为 true 时不再加载默认菜单
        /// </summary>
        public bool Handled;
    }
    /// <summary>
    /// 菜单加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ToolItemsLoadHandler(object sender, ContextMenuArgs e);
}
