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
            // Run starts the message loop with no main form, so closing a window does not end the
            // process.
            Application.Run();
        }
    }
}
