using System;
using System.Windows.Forms;

namespace DataManager
{
    /// <summary>
    /// Runs the test-data manager (试验数据) as the main form; closing it ends the process.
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
            Application.Run(new DataManageBasic());
        }
    }
}
