/*
 * The report program (SuperActionApp.exe) that 010's CellLoaderUtility starts from the start folder
 * for 097's 资料管理 where a template's VIEWTYPE is "1" (统计报表) or a record keeps its workbook:
 * NewRunReport passes "NEW", OpenSuperData "OPEN", each followed by the Base64 of the binary-serialized
 * RuntimeMessage. Its ClientConfig is the login context of the client that sent it, which this process
 * takes as its own. The report opens in 010's SuperActionRuntime (as 125 opens such a record in its own
 * process) in a window of its own; its 确定/取消 or closing the window ends the program.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Projects.CellUtility.Controls;
using Cyroto.Projects.RailwayCell;

namespace SuperActionApp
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
            RuntimeMessage run = Serialize.DeSerializeFromBytes(Convert.FromBase64String(args[1])) as RuntimeMessage;
            if (run == null || run.ClientConfig == null)
            {
                return;
            }
            //登录信息取自启动它的客户端
            ClientLoginInfos.ClientLoginInfo = run.ClientConfig;

            SuperActionRuntime report = new SuperActionRuntime();
            switch (run.TypeFlag)
            {
                case "@NEW":
                    // Fifteen values joined by "<,>"; the fourteenth is empty, as the check conditions
                    // travel serialized in run.message.
                    string[] v = run.MsgStr.Split(new string[] { "<,>" }, StringSplitOptions.None);
                    if (v.Length < 15)
                    {
                        return;
                    }
                    List<string> check = new List<string>();
                    if (run.message != null)
                    {
                        check = Serialize.DeSerializeFromBytes(run.message) as List<string>;
                    }
                    report.NewRunReport(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11], v[12], check, v[14]);
                    break;
                case "@OPEN":
                    report.OpenReportData(run.MsgStr);
                    break;
                default:
                    return;
            }
            report.Text = "报表输出器";
            report.ShowDialog();
        }
    }
}
