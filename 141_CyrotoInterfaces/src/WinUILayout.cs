/*
 * Where a screen docks in the main window, the main window's layout contract and the close check
 * that the main window asks of each screen before it closes.
 */
namespace Cyroto.Interfaces
{
    /// <summary>
    /// 布局类型
    /// </summary>
    public enum LayoutDockType
    {
        IDE,
        MainDock,
        DockFill,
        DockTop,
        DockBottom,
        DockLeft,
        DockRight,
        Float,
        UnDockable
    }

    /// <summary>
    /// 主程序布局。Agent reaches AddControl, Contains and GetControl by reflection on the object
    /// cached under the layout key, so the contract itself names no members.
    /// </summary>
    public interface WinUILayout
    {
    }

    /// <summary>
    /// 关闭前校验
    /// </summary>
    public interface IClose
    {
        bool VerifyClosing();
    }
}
