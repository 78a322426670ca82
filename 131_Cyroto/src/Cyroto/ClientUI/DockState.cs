/*
 * The places a docked window can take in the main window (DockState), the set of places a window
 * allows (ContentStates) and the callback that turns a saved layout entry back into its window.
 */
using System;

namespace Cyroto.ClientUI
{
    /// <summary>
    /// 停靠状态
    /// </summary>
    public enum DockState
    {
        Unknown,
        Float,
        DockTopAutoHide,
        DockLeftAutoHide,
        DockBottomAutoHide,
        DockRightAutoHide,
        Document,
        DockTop,
        DockLeft,
        DockBottom,
        DockRight,
        Hidden
    }

    /// <summary>
    /// 允许的停靠状态
    /// </summary>
    [Flags]
    public enum ContentStates
    {
        None = 0,
        Float = 1,
        DockLeft = 2,
        DockRight = 4,
        DockTop = 8,
        DockBottom = 16,
        Document = 32
    }

    /// <summary>
    /// 按保存的布局字符串取得对应的窗体
    /// </summary>
    public delegate Content GetContentCallback(string persistString);
}
