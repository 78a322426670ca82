/*
 * The report dialog plug-in: a caller loads a report view by its ID, then shows it filled with a
 * card data set, a list data set, or the header, detail and footer data sets of a flow report.
 */
using System.Data;

namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 报表对话框
    /// </summary>
    public interface IReportDialog
    {
        void LoadView(string ViewID);

        void ShowCell(DataSet TitleData, DataSet DetailData, DataSet EndData);

        void ShowCellCard(DataSet ValueData);

        void ShowCellList(DataSet ValueData);
    }
}
