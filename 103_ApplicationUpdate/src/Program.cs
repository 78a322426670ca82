/*
 * Starts the update window in one of two modes. With any command-line argument, it reads
 * TempUpdateServicePath.txt from the startup folder, splits it at the first "&&&", deletes the
 * file and opens frmMain with prompts enabled. With no arguments, it opens frmMain silently with
 * empty strings.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace ApplicationUpdate
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string ServicePath = string.Empty;
            string xmlData = string.Empty;
            bool bool_ShowUserMessage = false;
            if (args != null)
            {
                if (args.Length > 0)
                {//开启线程
                    string TempPathData = File.ReadAllText(System.Windows.Forms.Application.StartupPath + "\\TempUpdateServicePath.txt", System.Text.UTF8Encoding.UTF8);
                    // Only the first "&&&" splits the text, so "A&&&B&&&C" gives "A" and "B&&&C";
                    // with no separator IndexOf returns -1 and Substring throws.
                    ServicePath = TempPathData.Substring(0, TempPathData.IndexOf("&&&"));
                    xmlData = TempPathData.Substring(TempPathData.IndexOf("&&&") + "&&&".Length);
                    File.Delete(System.Windows.Forms.Application.StartupPath + "\\TempUpdateServicePath.txt");
                    bool_ShowUserMessage = true;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (bool_ShowUserMessage)
            {
                #region 用户手工控制更新
                // The text before "&&&" goes to frmMain's UpdateInfo parameter and the text after
                // it goes to WebSiteServerUrl.
                frmMain frm = new frmMain(true, ServicePath, xmlData);
                Application.Run(frm);

                #endregion
            }
            else
            {
                #region 用户点击更新操作
                frmMain frm = new frmMain(false, ServicePath, xmlData);
                Application.Run(frm);
                #endregion
            }

        }
    }
}
