namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 历程控制
    /// </summary>
    public enum HISACTIONTYPE
    {
        /// <summary>
        /// 不显示(默认方式)
        /// </summary>
        NONE = 0,
        /// <summary>
        /// 只显示历程栏
        /// </summary>
        HIS = 1,
        /// <summary>
        /// 追加历程栏和删除按钮
        /// </summary>
        HISANDDEL = 2,
        /// <summary>
        /// 追加历程栏和新建按钮
        /// </summary>
        HISANDNEW = 4,
        /// <summary>
        /// 显示转页按钮
        /// </summary>
        GOTO = 8,
        /// <summary>
        /// 显示自定义按钮
        /// </summary>
        CMMAND = 16
    }
}
