/*
 * The permission and structure download program (AuthorizationDownload.exe) that 097's workbench starts
 * from the start folder, with the client's start folder as its working folder. Its two arguments say
 * what to download: the first the permissions (权限下载 passes "true false"), the second the project
 * structure (结构下载 passes "false true"). It takes the shipped setup of its start folder, logs in to the
 * application server as 数据统计报告 does (Downloader), and downloads into the local database: the
 * permissions as 权限上传 sends them (the tables of AuthorityUpload, all rows, again), the structure as
 * 结构上传 sends it from the top node (its seven tables, all rows, the newer rows), each in the transfer
 * window (UpDownLoaderUI), whose closing ends the program. Both ("true true", the toolbar's 权限及结构安全下载)
 * go first to a temporary file, as that item's tip says, and update the local database, all rows again,
 * only once every table has come down; a message tells each table's outcome.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cyroto;
using Cyroto.Common.ContextCache;
using Cyroto.Service;
using Cyroto.Services;

namespace AuthorizationDownload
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
            bool blnAuthority = bool.Parse(args[0]);
            bool blnStruct = bool.Parse(args[1]);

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

            string[] AuthTables = { "SYS_ASSEMBLYAUTH", "SYS_TREEAUTH", "SYS_ACTIONAUTH", "SYS_BIZCONFLICT", "SYS_ROWAUTH",
                "BIZ_DEP_BASEINFO", "BIZ_DEP_POSITION", "SYS_ROLES", "SYS_USERS", "SYS_ROLETYPE", "BIZ_PSN_BASEINFO", "SYS_SIGNLEVER" };
            string[] StructTables = { "BIZ_CDR_PRJITEM", "BIZ_CDR_ORGINFO", "BIZ_CDR_CTDEP", "BIZ_MSP_SUBSCT",
                "BIZ_CDS_PRJSORT", "BIZ_CDR_CTITEM", "BIZ_CDR_PRJMODEUSE" };
            if (blnAuthority && blnStruct)
            {
                List<string> all = new List<string>(AuthTables);
                all.AddRange(StructTables);
                SafeDownload(GetTables(all.ToArray()));
                return;
            }
            if (blnAuthority)
            {
                UpDownLoaderUI ud = new UpDownLoaderUI();
                ud.DownLoad(GetTables(AuthTables), true);
                ud.Text = "权限下载";
                ud.ShowDialog();
            }
            if (blnStruct)
            {
                UpDownLoaderUI upDown = new UpDownLoaderUI();
                upDown.DownLoad(GetTables(StructTables), false);
                upDown.Text = "结构下载";
                upDown.ShowDialog();
            }
        }

        /// <summary>
        /// 先下载到临时文件，下载成功后再更新，这样可以防止下载失败影响系统
        /// </summary>
        private static void SafeDownload(Dictionary<string, TableProperty> Tables)
        {
            DataSet all = new DataSet("UpDownLoader");
            foreach (KeyValuePair<string, TableProperty> kv in Tables)
            {
                DataSet ds = null;
                try
                {
                    ds = Agent.CallRemoteService("Cyroto.BO.BOBase.dll", "GetDataSet", "select * from " + kv.Key + " where " + kv.Value.Condition) as DataSet;
                }
                catch
                {
                }
                if (ds == null || ds.Tables.Count == 0)
                {
                    MessageBox.Show(kv.Key + "下载失败，本地数据未更新！", "权限及结构安全下载", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DataTable dt = ds.Tables[0].Copy();
                dt.TableName = kv.Key;
                all.Tables.Add(dt);
            }
            string file = Path.GetTempFileName();
            all.WriteXml(file, XmlWriteMode.WriteSchema);
            string strMessage = "";
            UpDownLoader loader = new UpDownLoader();
            loader.TransferAfterExcute += delegate(object sender, TransferArgs e) { strMessage += e.TableName + "：更新完成，" + e.Data.Tables[0].Rows.Count + " 行\r\n"; };
            loader.TransferError += delegate(object sender, TransferArgs e) { strMessage += e.TableName + "：更新失败\r\n"; };
            loader.ImportDataFromFile(file, true);
            File.Delete(file);
            MessageBox.Show(strMessage, "权限及结构安全下载", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 各表全部行
        /// </summary>
        private static Dictionary<string, TableProperty> GetTables(params string[] TableNames)
        {
            Dictionary<string, TableProperty> Tables = new Dictionary<string, TableProperty>();
            foreach (string TableName in TableNames)
            {
                TableProperty tp = new TableProperty();
                tp.Condition = "ID<>''";
                tp.LongDataColumns = new List<string>();
                Tables.Add(TableName, tp);
            }
            return Tables;
        }
    }
}
