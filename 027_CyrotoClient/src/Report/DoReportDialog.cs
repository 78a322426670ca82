/*
 * Implements IReportDialog by wrapping one frmReportEdit that LoadView creates for a view ID. The
 * three Show methods then set the report type and the matching data sets on that form and show it.
 * LoadView must run first: until then the form field is null, and a Show call ends in the caught
 * exception's message box. Each call to LoadView replaces the form, and every failure is reported
 * as a warning message box rather than thrown.
 */
using System;
using Cyroto.Interfaces;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;

namespace Cyroto.Client.Report
{
    public class DoReportDialog : IReportDialog
    {
        frmReportEdit dlg = null;

        public DoReportDialog()
        {
        }

        public void ShowCell(DataSet TitleData, DataSet DetailData, DataSet EndData)
        {
            try
            {
                // Type 2 takes title, detail and end data sets; the card view uses 0 and the list
                // view uses 1.
                dlg.ReportType = 2;

                dlg.TitleDataSet = TitleData;
                dlg.FluxDetailDataSet = DetailData;
                dlg.EndDataset = EndData;

                dlg.Show();
            }
            catch (System.Exception ee)
            {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void ShowCellCard(DataSet ValueData)
        {
            try
            {
                dlg.ReportType = 0;
                dlg.CardDataSet = ValueData;
                dlg.Show();
            }
            catch (System.Exception ee)
            {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        
        public void ShowCellList(DataSet ValueData)
        {
            try
            {
                dlg.ReportType = 1;

                dlg.DetailDataSet = ValueData;
                dlg.Show();
            }
            catch (System.Exception ee)
            {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void LoadView(string ViewID)
        {
            try
            {
                dlg = new frmReportEdit(ViewID, 3);
            }
            catch (System.Exception ee)
            {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        
    }
}
