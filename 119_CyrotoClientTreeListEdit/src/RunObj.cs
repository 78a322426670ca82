/*
 * What the running client shares across screens: the one condition dialog that is open (the report
 * sections of every sheet use the same dialog, and clear it when it closes).
 */
namespace Cyroto.Client.BizUI.TreeListEdit
{
    /// <summary>
    /// 运行时共用对象
    /// </summary>
    public static class RunObj
    {
        /// <summary>
        /// 当前打开的条件对话框，没有时为 null
        /// </summary>
        public static SelectDialog CurObj;
    }
}
