namespace Cyroto.Norm.UniversalNorm.Controls
{
    /// <summary>
    /// 显示类型枚举
    /// </summary>
    public enum Displaystyle : byte
    { 
        /// <summary>
        /// 标题
        /// </summary>
        Header, 
        /// <summary>
        /// 金额框
        /// </summary>
        Digital, 
        /// <summary>
        /// 标题和金额框
        /// </summary>
        All 
    }
}
