namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 取值类型
    /// </summary>
    public enum ColREFType
    {
        /// <summary>
        /// 不参照
        /// </summary>
        None,
        /// <summary>
        /// 参照全局字典属性
        /// </summary>
        REF_GLOBLEFIELD,
        /// <summary>
        /// 参照全局字典
        /// </summary>
        REF_DICTIONARY,
        /// <summary>
        /// 参照表单
        /// </summary>
        REF_SHEET
    }
}
