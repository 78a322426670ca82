/*
 * RailwayDataEditor.exe, the data editor that 097's 新建资料 starts through 010's CellLoaderUtility: its
 * Main, given the arguments NewSheetData passes ("NEW" and the Base64 of the RuntimeMessage carrying the
 * client's login), opens the template instance's sheets in 010's DataEditor, and 保存数据 files the
 * record under the instance with the data-zone cells it was given. SuperActionApp.exe, which NewRunReport
 * starts for a 统计报表 template (VIEWTYPE 1), opens it in SuperActionRuntime and files the report with its
 * workbook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Projects.RailWay;
using Cyroto.Projects.RailwayCell;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class DataEditorProgramsTests
    {
        /// <summary>
        /// 表单 rh1 with a data zone at C2, its template rm1 and the instance rmu1 under project 0001
        /// </summary>
        private static void Instance()
        {
            CellControl design = new CellControl();
            design.CellActiveSheet.RowCount = 4;
            design.CellActiveSheet.ColumnCount = 4;
            cellUtility.AddSheetTagItem(design.CellActiveSheet, 1, 2, "@datazone", "1");
            Sql("INSERT INTO BIZ_CDR_PRJSHEET (ID, CODE, MODE, SCDF) VALUES ('rh1', '0001', '压实度', '1')");
            Assert.Equal(1, DataUtility.SaveBinaryData("BIZ_CDR_PRJSHEET", "ID", "rh1", "EXPRESSION", design.CellData, 10240));
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, SCDF, SHEETID) VALUES ('rm1', '0001', '压实度模板', '1', 'rh1')");
            Sql("INSERT INTO BIZ_CDR_PRJMODEUSE (ID, CODE, MODE, PRJSORT, OFPRJITEM, OFDEP, CTNUM, PRJMODE, SCSV, DISPORDER) VALUES ('rmu1', '0001', '压实度检验', '01', '0001', '01', '0001', 'rm1', '0', '0')");
        }

        /// <summary>
        /// Runs a program's Main with the arguments CellLoaderUtility passes; Fill acts on the sheet screen's
        /// window, the record dialog of a first save is confirmed. Returns the messages shown.
        /// </summary>
        private static List<string> Run(string Program, string Flag, string MsgStr, byte[] Message, Action<SheetDesignControl> Fill)
        {
            RuntimeMessage run = new RuntimeMessage();
            run.MsgStr = MsgStr;
            run.TypeFlag = "@" + Flag;
            run.ClientConfig = ClientLoginInfos.ClientLoginInfo;
            run.message = Message;
            string[] args = new string[] { Flag, Convert.ToBase64String(Serialize.SerializeToBytes(run)) };
            // a quit that Application.Exit posted on another test's thread may wait in this thread's queue: taken out
            // first, or the program's Application.Run would end at once
            MethodInfo main = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Program)).EntryPoint;
            HashSet<Form> answered = new HashSet<Form>();
            return ReportTests.ClosingMessages(delegate { Application.DoEvents(); main.Invoke(null, new object[] { args }); }, delegate (Form f)
            {
                if (!answered.Add(f)) return;
                SheetDesignControl screen = f.Tag as SheetDesignControl;
                if (screen != null)
                {
                    f.BeginInvoke((MethodInvoker)delegate
                    {
                        Fill(screen);
                        f.Close();
                    });
                }
                else if (f is Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic)
                {
                    f.BeginInvoke((MethodInvoker)delegate { ((Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic)f).btnOk_Click(null, EventArgs.Empty); });
                }
            });
        }

        [Fact]
        public void DataEditorProgramFilesTheNewRecordOfATemplateInstance()
        {
            UseLocalServer();
            Instance();

            // 新建资料 hands these on the command line (CellLoaderUtility.NewSheetData); the user fills the data
            // zone, saves (naming the record in the dialog) and closes
            string dataId = Guid.NewGuid().ToString();
            List<string> messages = Run("RailwayDataEditor.exe", "NEW", "rmu1;rm1;" + dataId + ";0001;01;0001;01;压实度检验", null, delegate (SheetDesignControl editor)
            {
                editor.Cell.CellActiveSheet.Cells[1, 2].Value = "96.5";
                editor.Save();
            });

            Assert.Equal(new[] { "保存成功！" }, messages);
            System.Data.DataTable row = Rows("select DATANAME, SCPT, PRJMODE, OFPRJITEM, OFDEP, CTNUM, PRJSORT from BIZ_CDR_PRJDATA where ID = '" + dataId + "'");
            Assert.Equal(1, row.Rows.Count);
            Assert.Equal("压实度检验/rmu1/rm1/0001/01/0001/01", string.Join("/", new object[] { row.Rows[0]["DATANAME"], row.Rows[0]["SCPT"], row.Rows[0]["PRJMODE"], row.Rows[0]["OFPRJITEM"], row.Rows[0]["OFDEP"], row.Rows[0]["CTNUM"], row.Rows[0]["PRJSORT"] }));
            Assert.Contains("CONTENT=\"96.5\"", DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "ID", dataId, "CONTENT", 10240));
        }

        [Fact]
        public void DataEditorKeepsTheOpenRecordWhenTheNextOneLostItsInstance()
        {
            UseLocalServer();
            Instance();
            // rd1 under the instance rmu1, rd2 under an instance that was deleted since
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, PRJMODE, SCPT, OFPRJITEM, OFDEP, CTNUM, PRJSORT) VALUES ('rd1', '压实度1', 'rm1', 'rmu1', '0001', '01', '0001', '01')");
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, PRJMODE, SCPT, OFPRJITEM, OFDEP, CTNUM, PRJSORT) VALUES ('rd2', '压实度2', 'rm1', 'rmu9', '0001', '01', '0001', '01')");

            // with rd1 open, rd2 fails to open: the editor keeps rd1's keys, so a save files rd1's sheets as rd1
            string id = null;
            List<string> messages = Run("RailwayDataEditor.exe", "OPEN", "rd1", null, delegate (SheetDesignControl editor)
            {
                ((DataEditor)editor).OpenSheetData("rd2");
                id = ((DataEditor)editor).DataID;
            });

            Assert.Equal(new[] { "相关数据已经以外删除,无法打开!" }, messages);
            Assert.Equal("rd1", id);
        }

        [Fact]
        public void ReportProgramFilesTheNewReportWithItsWorkbook()
        {
            UseLocalServer();
            Instance();
            // a 统计报表 template on the same sheet, with its grid view, and its instance
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, SCDF, SHEETID, VIEWTYPE) VALUES ('rm2', '0002', '月报模板', '1', 'rh1', '1')");
            System.Data.DataTable mode = Rows("select ID, GRIDVIEW from BIZ_CDR_PRJMODE where ID = 'rm2'");
            mode.Rows[0]["GRIDVIEW"] = DataSetCoder.Serialize(BizCommon.GetGridViewSet("rm2", true));
            Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", mode);
            Sql("INSERT INTO BIZ_CDR_PRJMODEUSE (ID, CODE, MODE, PRJSORT, OFPRJITEM, OFDEP, CTNUM, PRJMODE, SCSV, DISPORDER) VALUES ('rmu2', '0002', '压实度月报', '01', '0001', '01', '0001', 'rm2', '0', '1')");

            // CellLoaderUtility.NewRunReport's fifteen values, the check conditions serialized beside them
            string dataId = Guid.NewGuid().ToString();
            string values = string.Join("<,>", new string[] { "rmu2", "rm2", dataId, "0001", "01", "0001", "01", "压实度月报", "", "", "2026-12-01", "2026-12-31", "", "", "" });
            List<string> messages = Run("SuperActionApp.exe", "NEW", values, Serialize.SerializeToBytes(new List<string>()), delegate (SheetDesignControl report)
            {
                report.Cell.CellActiveSheet.Cells[1, 2].Value = "97";
                report.Save();
            });

            Assert.Equal(new[] { "保存成功！" }, messages);
            System.Data.DataTable row = Rows("select DATANAME, SCPT, PRJMODE, OTHER from BIZ_CDR_PRJDATA where ID = '" + dataId + "'");
            Assert.Equal(1, row.Rows.Count);
            Assert.Equal("压实度月报/rmu2/rm2/1", string.Join("/", row.Rows[0].ItemArray));
            Assert.NotNull(DataUtility.GetBinaryData("BIZ_CDR_PRJDATA", "ID", dataId, "CONTENT", 10240));
        }
    }
}
