/*
 * The data download program (DataDownload.exe) that 097's 数据下载 (UpDownLoaderClass.ManyLiftDownTable)
 * starts from the start folder, with the client's start folder as its working folder. Its two arguments
 * are the Base64 of the UTF-8 where clauses the caller builds from the chosen tree node: the records'
 * (BIZ_CDR_PRJDATA) and the DATAID one of their cell values (BIZ_CDR_OUTVIEWDATA), the pair that 097's
 * 数据导出 moves. It takes the shipped setup of its start folder, logs in to the application server as
 * 数据统计报告 does (Downloader), and downloads both tables into the local database in the transfer
 * window (UpDownLoaderUI), whose list tells each table's outcome; closing the window ends the program.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Cyroto;
using Cyroto.Common.ContextCache;
using Cyroto.Service;
using Cyroto.Services;

namespace DataDownload
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length < 2)
            {
                return;
            }
            string strWhere = Encoding.UTF8.GetString(Convert.FromBase64String(args[0]));
            string strDataWhere = Encoding.UTF8.GetString(Convert.FromBase64String(args[1]));

            //本地配置取自启动目录
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = Application.StartupPath;
            string AppKey = ClientConfig.GetFirstAppKey();
            Agent.SetLocalDefaultContext(AppKey);
            // 登录远程web服务
            if (!Agent.LoginRemoteServer("Downloader", ClientConfig.GetRemotePassWord(AppKey)))
            {
                MessageBox.Show("无法登录到远程服务器,无法远程操作！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            TableProperty tp = new TableProperty();
            List<string> _longdatacolumns = new List<string>();
            _longdatacolumns.Add("CONTENT");
            tp.Condition = strWhere;
            tp.LongDataColumns = _longdatacolumns;
            Tables.Add("BIZ_CDR_PRJDATA", tp);

            tp = new TableProperty();
            tp.Condition = strDataWhere;
            tp.LongDataColumns = new List<string>();
            Tables.Add("BIZ_CDR_OUTVIEWDATA", tp);

            UpDownLoaderUI upDown = new UpDownLoaderUI();
            upDown.DownLoad(Tables, false);
            upDown.Text = "数据下载";
            upDown.ShowDialog();
        }
    }
}
