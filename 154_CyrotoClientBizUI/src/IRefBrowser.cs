/*
 * The contract of a reference browser: a picker form that hands back the code picked (refCol)
 * and the text shown for it (refDisp).
 */
namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 参照浏览
    /// </summary>
    public interface IRefBrowser
    {
        /// <summary>
        /// 参照列的值
        /// </summary>
        string refCol { get; set; }
        /// <summary>
        /// 显示的值
        /// </summary>
        string refDisp { get; set; }
    }
}
