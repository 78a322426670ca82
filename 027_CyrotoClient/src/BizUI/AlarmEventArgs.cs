using System;
using System.Collections.Generic;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 报警事件参数
    /// </summary>
    [Serializable]
    public class AlarmEventArgs:EventArgs
    {
        /// <summary>
        /// 输出数据集
        /// </summary>
        public System.Collections.Generic.List<System.Data.DataTable> Tables;

        /// <summary>
        /// 输出表格模板
        /// </summary>
        public System.Collections.Generic.List<FarPoint.Win.Spread.SheetView> Sheets;

        /// <summary>
        /// 输出分组
        /// </summary>
        public string GroupFieldName;
    }

}
