/*
 * Starts the asset manager. It enables visual styles, runs the standalone login dialog, and opens
 * the main window only if login succeeds; otherwise the program exits.
 */
using System;
using System.Windows.Forms;

namespace ERPAssets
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
            Application.Run(new FrmAssetManager());
        }
    }
}
