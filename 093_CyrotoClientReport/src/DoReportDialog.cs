/*
 * Wraps a report-edit form behind IReportDialog: LoadView must run first to build the form for a
 * view, and each Show method then sets a report type and its data sets and opens the form modally.
 * Type 0 takes one card data set, type 1 a list data set and type 2 separate header, detail and
 * footer data sets. Every error, including a Show call made before LoadView, appears as a warning
 * box and is not thrown.
 */
using System;
using Cyroto.Client.BizUIS;
using System.Windows.Forms;
using System.Data;

namespace Cyroto.Client.Report
{
    public class DoReportDialog : IReportDialog
    {
        /// <summary>
        /// Null until LoadView succeeds, and then reused by every later Show call.
        /// </summary>
        private frmReportEdit  dlg=null;
        public DoReportDialog()
        {
        }
        #region IReportDialog 成员
        public void ShowCell(DataSet TitleData, DataSet DetailData, DataSet EndData)
        {
            try
            {
                dlg.ReportType = 2;
                dlg.TitleDataSet = TitleData;
                dlg.FluxDetailDataSet = DetailData;
                dlg.EndDataset = EndData;
               dlg.ShowDialog();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void ShowCellCard(DataSet ValueData)
        {
            try
            {
                dlg.ReportType = 0;
                dlg.CardDataSet = ValueData ;
                 dlg.ShowDialog();

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        public void ShowCellList(DataSet ValueData)
        {
            try
            {
                dlg.ReportType = 1;
                dlg.DetailDataSet = ValueData;
                dlg.ShowDialog();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }


        public void LoadView(string ViewID)
        {
            try
            {
                // If construction fails, dlg keeps its earlier value, so a failed first load
                // leaves it null.
                frmReportEdit next = new frmReportEdit( ViewID ,3);
                if (dlg != null) dlg.Dispose();
                dlg = next;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion
    }
}
