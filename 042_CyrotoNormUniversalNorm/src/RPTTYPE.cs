namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 报表类型
    /// </summary>
    public enum RPTTYPE
    {
        /// <summary>
        /// 非报表不可选
        /// </summary>
        NONE,
        /// <summary>
        /// 列表
        /// </summary>
        LIST,
        /// <summary>
        /// 一览
        /// </summary>
        CELL,
        /// <summary>
        /// 统计表
        /// </summary>
        STATICS
    }
}
