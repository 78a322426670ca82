/*
 * Starts the Windows Forms application and runs frmReportRunWithDB as the main window until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Client.ReportRunWithDB
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmReportRunWithDB run = new frmReportRunWithDB();
            Application.Run(run);
        }
    }
}
