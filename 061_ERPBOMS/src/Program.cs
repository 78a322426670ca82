/*
 * Turns on visual styles, requires a successful login through the start agent, then starts a
 * frmDepGrid and runs it as the main window; a failed login exits at once.
 */
using System;
using System.Windows.Forms;

namespace ERPBOMS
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
            //先经启动程序的授权检查和登录
            if (!Cyroto.Client.StartAgent.LoginDialog.LoginAlone())
            {
                return;
            }
            frmDepGrid frm = new frmDepGrid();
            frm.Start();
            Application.Run(frm);
        }
    }
}
