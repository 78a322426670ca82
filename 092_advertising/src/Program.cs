/*
 * Enables visual styles and runs an advert form as the main window, handing it the command-line
 * arguments through Parameters when they are non-null.
 */
using System;
using System.Windows.Forms;

namespace advertising
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] paras)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            advert frm = new advert();
            if (paras != null)
            {
                frm.Parameters = paras;
            }
            Application.Run(frm);
        }
    }
}
