using System;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 前台对象的数据基准
    /// </summary>
    public class FrontValue:EventArgs
    {
        /// <summary>
        /// 值
        /// </summary>
        public object Value;
    }
}
