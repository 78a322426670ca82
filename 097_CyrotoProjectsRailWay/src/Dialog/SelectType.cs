namespace Cyroto.Projects.RailWay.Dialog
{
    /// <summary>
    /// 选项类型
    /// </summary>
    public enum SelectType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 总和
        /// </summary>
        Total,
        /// <summary>
        /// 时间段与时间段对比
        /// </summary>
        TimeCompare
    }
}
