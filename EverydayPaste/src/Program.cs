/*
 * The tip-of-the-day program (EverydayPaste.exe, 每日一贴) that 057's login starts from the start folder
 * unless its switch EverydayPaste\startupfrom\startupfile.txt says false, and that 131's Help menu
 * (每日一贴, F2) starts; the main window ends it when the client exits. It shows 097's
 * FormEverydayPaste, the window 097's workbench opens for the same menu item: the tips of
 * EverydayPaste\everyday.txt and the 启动时显示 box that writes the switch. Closing it ends the program.
 */
using System;
using System.Windows.Forms;
using Cyroto.Projects.RailWay;

namespace EverydayPaste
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
            Application.Run(new FormEverydayPaste());
        }
    }
}
