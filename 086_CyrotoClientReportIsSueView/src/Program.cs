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
            //先经启动程序的授权检查和登录
            if (!Cyroto.Client.StartAgent.LoginDialog.LoginAlone())
            {
                return;
            }
            Application.Run(new frmReportIsSueView());
        }
    }
}
