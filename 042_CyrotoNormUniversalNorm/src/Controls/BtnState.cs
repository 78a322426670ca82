/*
 * Button visual states Inactive, Normal, MouseOver and Pushed, numbered 0 to 3 in that order by
 * default int numbering.
 */
namespace Cyroto.Norm.UniversalNorm.Controls
{
    public enum BtnState : int
    {
        /// <summary>
        /// 控件失效
        /// </summary>
        Inactive,
        /// <summary>
        /// 控件的默认状态
        /// </summary>
        Normal,
        /// <summary>
        /// 鼠标在控件上
        /// </summary>
        MouseOver,
        /// <summary>
        /// 控件被鼠标按下
        /// </summary>
        Pushed
    }
}
