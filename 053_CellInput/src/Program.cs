using System;
using System.Windows.Forms;

namespace CellInput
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
            // The cell input designer is the main form; closing it ends the process.
            Application.Run(new CellDesigner());
        }
    }
}
