using System.Windows.Forms;
using Cyroto.Interfaces;
using FarPoint.Win.Spread;
using Cyroto.Norm.UniversalNorm.Controls;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 归一化表相关结构接口
    /// </summary>
    public struct SheetSetTager
    {
        /// <summary>
        /// 表格描述
        /// </summary>
        public string SheetDescription;
        /// <summary>
        /// 表格ID
        /// </summary>
        public string SheetID;
        /// <summary>
        /// 显示列
        /// </summary>
        public string[] DisplayColumns;
        /// <summary>
        /// 特殊树描述
        /// </summary>
        public string TreeName;
        /// <summary>
        /// 是否打开树字典
        /// </summary>
        public bool DicTree;
        /// <summary>
        /// 字典类别
        /// </summary>
        public string DICCLASS;
    }
}
