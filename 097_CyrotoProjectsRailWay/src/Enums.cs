/*
 * Declares the option sets for themed menus and tool strips: renderer theme, drop-down direction,
 * the four tool strip states, grip styles, and menu highlight modes and shadow effects. None of
 * the members has an explicit value, so each one's number is its position counted from zero, and
 * inserting a member shifts every member after it.
 */
namespace Cyroto.Projects.RailWay
{
    #region 枚举
    /// <summary>
    /// 主题风格，用于优先设置菜单的渲染器
    /// </summary>
    public enum Renderer
    {
        ColorDarkness,//试验
        ColorHalloween,//秋色
        ColorIce,//蓝色
        CustomPicture,//图片
        Blood,//浅红
        Professional,//通用
        System,//默认
        /// <summary>
        /// ColorBlood is last, with value 7, so members appended after it keep the earlier numbers
        /// unchanged.
        /// </summary>
        ColorBlood//深红
    }

    /// <summary>
    /// 下拉菜单的方向
    /// </summary>
    public enum MenuDropDownDirection
    {
        top,//向上弹出菜单
        bottom, //向下弹出菜单
        left, //向左边弹出菜单
        right  //向右边弹出菜单
    }
    #region ToolStrip相关枚举

    /// <summary>
    /// 设置规定了ToolStrip的4个可能的状态，在选择恰当的资源时会使用。
    /// </summary>
    public enum ToolStripState
    {
        hot,  //鼠标光标位于ToolStrip之中
        pressed,   //鼠标按下
        disabled,   //本控件不可用
        normal //以上条件都不满足，则为该状态。
    }
    /// <summary>
    /// 应用程序的ToolStrip处理器的显示类型
    /// </summary>
    public enum ToolStripGripHandleType
    {
        dotted,  //显示速度快的，由点组成的处理器
        line,   //显示速度快的，由直线组成的处理器
        doubleline  //显示速度较慢的，使用源自Office 2003的双线处理器
    }
    #endregion
    #region 菜单项高亮相关的枚举
    /// <summary>
    /// 菜单项高亮镜像选项
    /// </summary>
    public enum MenuHighlightImageEffect
    {
        none,  //不使用镜像
        shadowupleft,  //顶部左边处的阴影
        shadowupright,  //顶部右边处的阴影
        shadowdownright,  //底部右边处的阴影
        shadowdownleft  //底部左边处的阴影
    }
    /// <summary>
    /// 菜单项高亮模式选项
    /// </summary>
    public enum MenuHighlightType
    {
        WithColumn,  //如果菜单项紧靠左边的图标栏，则高亮的左边线坐标与图标栏右边线并不一致，所以为每个菜单项划分一个掩码叠加层，选择该类型需要连带使用类型MenuHighlightImageEffect。
        NoColumn  //根据下方被渲染的菜单项的边界高亮，而不是按掩码叠加层提供高亮
    }
    #endregion
    #endregion
}
