/*
 * The two value types ActionArgs carries after a whole action has run: the step of the action path
 * it stopped at, and the sheet views of one report the action writes.
 */
namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 活动路径中的步骤
    /// </summary>
    public class TempPathItem
    {
    }

    /// <summary>
    /// 待写报表的表格动作
    /// </summary>
    public class SheetViewsAction
    {
    }
}
