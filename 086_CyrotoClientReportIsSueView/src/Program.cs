/*
 * Starts the application: it turns on visual styles and default text rendering, then runs the
 * report browser as the main window.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Client.ReportIsSueView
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
            Application.Run(new frmReportIsSueView());
        }
    }
}
