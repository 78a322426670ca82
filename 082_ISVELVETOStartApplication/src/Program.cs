/*
 * The entry point of the start shell: its main window asks for the login and then shows the start
 * page of the chosen application.
 */
using System;
using System.Windows.Forms;

namespace IS.VELVETO.StartApplication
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
            Application.Run(new Start());
        }
    }
}
