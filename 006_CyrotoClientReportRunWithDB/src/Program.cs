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
            //先经启动程序的授权检查和登录
            if (!Cyroto.Client.StartAgent.LoginDialog.LoginAlone())
            {
                return;
            }
            frmReportRunWithDB run = new frmReportRunWithDB();
            Application.Run(run);
        }
    }
}
