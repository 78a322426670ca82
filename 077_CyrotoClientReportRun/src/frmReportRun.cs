/*
 * The report runner window: the report browser of frmReportBase (tree of report types, list, dock
 * pane), plus the ID of a report to open at once. Runners such as frmReportRunWithDB check startID
 * in LoadControl; when it is empty they show the tree.
 */
using Cyroto.Client.Report;

namespace Cyroto.Client.ReportRun
{
    /// <summary>
    /// 报表运行窗体
    /// </summary>
    public class frmReportRun : frmReportBase
    {
        /// <summary>
        /// 启动时直接打开的报表编号，为空时显示报表树
        /// </summary>
        protected string startID = "";
    }
}
