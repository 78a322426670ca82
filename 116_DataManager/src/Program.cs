using System;
using System.Windows.Forms;

namespace DataManager
{
    /// <summary>
    /// Starts a message loop with no main form, so nothing shows and the loop runs until
    /// Application.Exit is called.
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
            Application.Run();
        }
    }
}
