using System;
using System.Collections.Generic;
using Lassalle.Flow;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 执行整体活动后的绑定参数
    /// </summary>
    public class ActionArgs:EventArgs
    {
        /// <summary>
        /// 步骤
        /// </summary>
        public TempPathItem Path;

        /// <summary>
        /// 待写报表的数据集合
        /// </summary>
        public Dictionary<string, Dictionary<string, Dictionary<int, SheetViewsAction>>> ReportSheetViewSets;
    }
}
