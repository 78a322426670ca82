/*
 * The entry point of the client start: opens the login window, which does the licence check, the
 * login and then shows the main window.
 * The message loop has no main form, and it ends when no window is left. Under Mono the hidden login
 * window cannot be the loop's main form: Application.Exit closes it before the main window may refuse,
 * and the exit that 042's exit dialog asks for from inside its own dialog loop closes every window
 * without reaching the main loop, which would then never end.
 * An error that a screen leaves unhandled is shown and the program goes on, as on Windows; Mono
 * (which does not count as interactive) would call Application.Exit instead.
 */
using System;
using System.Threading;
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
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            Application.Idle += new EventHandler(Application_Idle);
            new LoginDialog().Show();
            // Mono lets an error of a shortcut key's handler (a menu item's F2, ...) leave the loop
            // instead of raising ThreadException: it is shown the same way and the loop goes on.
            for (bool ended = false; !ended; )
            {
                try
                {
                    Application.Run();
                    ended = true;
                }
                catch (Exception e)
                {
                    Application_ThreadException(null, new ThreadExceptionEventArgs(e));
                }
            }
        }

        /// <summary>
        /// 界面中未处理的异常：提示后继续运行
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Console.WriteLine(e.Exception.ToString());
            MessageBox.Show(e.Exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 窗口都已关闭时结束程序
        /// </summary>
        private static void Application_Idle(object sender, EventArgs e)
        {
            if (Application.OpenForms.Count == 0)
            {
                Application.ExitThread();
            }
        }
    }
}
