/*
 * The entry point of the client start: opens the login window, which does the licence check, the
 * login and then shows the main window.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Client.StartAgent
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
            Application.Run(new LoginDialog());
        }
    }
}
