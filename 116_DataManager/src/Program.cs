using System;
using System.Windows.Forms;

namespace DataManager
{
    /// <summary>
    /// After the start program's licence check and login, runs the test-data manager (试验数据) as the main
    /// form; closing it ends the process.
    /// </summary>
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
            Application.Run(new DataManageBasic());
        }
    }
}
