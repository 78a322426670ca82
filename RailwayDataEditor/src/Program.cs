/*
 * The data editor program (RailwayDataEditor.exe) that 010's CellLoaderUtility starts from the start
 * folder for 097's 资料管理: NewSheetData passes "NEW", OpenData "OPEN" (one record) or "OPENS" (the
 * records of 批量打印, joined by ';'), each followed by the Base64 of the binary-serialized
 * RuntimeMessage. Its ClientConfig is the login context of the client that sent it, which this process
 * takes as its own, so the editor reads and files on the same database and services as that user.
 * 010's DataEditor opens in a window of its own; its 确定/取消 or closing the window ends the program.
 */
using System;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Projects.RailWay;
using Cyroto.Projects.RailwayCell;

namespace RailwayDataEditor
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

            DataEditor editor = new DataEditor();
            switch (run.TypeFlag)
            {
                case "@NEW":
                    // UseInstanceID;TempleteID;DataID;ProjectCode;DepartmentCode;CTCode;PrjSortCode;UseInstanceText,
                    // the last being the instance's name, which may hold a ';' itself.
                    string[] v = run.MsgStr.Split(new char[] { ';' }, 8);
                    if (v.Length < 8)
                    {
                        return;
                    }
                    editor.NewSheetData(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]);
                    break;
                case "@OPEN":
                    editor.OpenSheetData(run.MsgStr);
                    break;
                case "@OPENS":
                    //批量打印：打开第一条，其余由批量打印按钮逐条打开打印
                    string[] ids = run.MsgStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (ids.Length == 0)
                    {
                        return;
                    }
                    editor.OpenSheetData(ids[0]);
                    editor.DataIDS = ids;
                    break;
                default:
                    return;
            }
            editor.Text = "数据编辑器";
            editor.ShowDialog();
        }
    }
}
