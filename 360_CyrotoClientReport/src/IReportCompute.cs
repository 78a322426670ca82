/*
 * The plug-in contract of the report and data-entry templates: the document managers (017, 052, 116)
 * create a template class by name, hand it the tree node it was opened from and let it compute or open
 * its data. Templates raise the Before/After events around computing and saving with a ReportArgs.
 */
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using FarPoint.Win.Spread;

namespace Cyroto.Client.BizUIS
{
    public delegate void ReportBeforeCompute(CellControl Cell, SheetView Sheet, ReportArgs args);

    public delegate void ReportAfterCompute(CellControl Cell, SheetView Sheet, ReportArgs args);

    public delegate void ReportBeforeSave(CellControl Cell, SheetView Sheet, ReportArgs args);

    public delegate void ReportAfterSave(CellControl Cell, SheetView Sheet, ReportArgs args);

    /// <summary>
    /// 报表模板
    /// </summary>
    public interface IReportCompute
    {
        CellControl Cell { get; }

        TreeNode FromNode { get; set; }

        string SortCode { get; set; }

        string SortName { get; set; }

        string UseInstanceID { get; set; }

        void Compute(string TempletID);

        void OpenData(string DataID);
    }

    /// <summary>
    /// 数据管理窗体
    /// </summary>
    public interface IDataManage
    {
    }
}
