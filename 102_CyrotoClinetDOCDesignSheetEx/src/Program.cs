/*
 * Entry point that runs a FormDesignSheet built without a tree node, so only the trees load and no
 * template opens on start.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Clinet.DOC.DesignSheetEx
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
            Application.Run(new FormDesignSheet());            
        }
    }
}
