/*
 * RailwayDataEditor.exe, the data editor that 097's 新建资料 starts through 010's CellLoaderUtility: its
 * Main, given the arguments NewSheetData passes ("NEW" and the Base64 of the RuntimeMessage carrying the
 * client's login), opens the template instance's sheets in 010's DataEditor, and 保存数据 files the
 * record under the instance with the data-zone cells it was given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Projects.RailWay;
using Cyroto.Projects.RailwayCell;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class RdeTests
    {
        [Fact]
        public void DataEditorProgramFilesTheNewRecordOfATemplateInstance()
        {
            UseLocalServer();
            // 表单 h1 with a data zone at C2, its template m1 and the instance mu1 under project 0001
            CellControl design = new CellControl();
            design.CellActiveSheet.RowCount = 4;
            design.CellActiveSheet.ColumnCount = 4;
            cellUtility.AddSheetTagItem(design.CellActiveSheet, 1, 2, "@datazone", "1");
            Sql("INSERT INTO BIZ_CDR_PRJSHEET (ID, CODE, MODE, SCDF) VALUES ('h1', '0001', '压实度', '1')");
            Assert.Equal(1, DataUtility.SaveBinaryData("BIZ_CDR_PRJSHEET", "ID", "h1", "EXPRESSION", design.CellData, 10240));
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, SCDF, SHEETID) VALUES ('m1', '0001', '压实度模板', '1', 'h1')");
            Sql("INSERT INTO BIZ_CDR_PRJMODEUSE (ID, CODE, MODE, PRJSORT, OFPRJITEM, OFDEP, CTNUM, PRJMODE, SCSV, DISPORDER) VALUES ('mu1', '0001', '压实度检验', '01', '0001', '01', '0001', 'm1', '0', '0')");

            // 新建资料 hands these on the command line (CellLoaderUtility.NewSheetData)
            string dataId = Guid.NewGuid().ToString();
            RuntimeMessage run = new RuntimeMessage();
            run.MsgStr = "mu1;m1;" + dataId + ";0001;01;0001;01;压实度检验";
            run.TypeFlag = "@NEW";
            run.ClientConfig = ClientLoginInfos.ClientLoginInfo;
            string[] args = new string[] { "NEW", Convert.ToBase64String(Serialize.SerializeToBytes(run)) };

            MethodInfo main = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RailwayDataEditor.exe")).EntryPoint;
            HashSet<Form> answered = new HashSet<Form>();
            List<string> messages = ReportTests.ClosingMessages(delegate { main.Invoke(null, new object[] { args }); }, delegate (Form f)
            {
                if (!answered.Add(f)) return;
                DataEditor editor = f.Tag as DataEditor;
                if (editor != null)
                {
                    // the user fills the data zone, saves (naming the record in the dialog) and closes
                    f.BeginInvoke((MethodInvoker)delegate
                    {
                        editor.Cell.CellActiveSheet.Cells[1, 2].Value = "96.5";
                        editor.Save();
                        f.Close();
                    });
                }
                else if (f is Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic)
                {
                    f.BeginInvoke((MethodInvoker)delegate { ((Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic)f).btnOk_Click(null, EventArgs.Empty); });
                }
            });

            Assert.Equal(new[] { "保存成功！" }, messages);
            System.Data.DataTable row = Rows("select DATANAME, SCPT, PRJMODE, OFPRJITEM, OFDEP, CTNUM, PRJSORT from BIZ_CDR_PRJDATA where ID = '" + dataId + "'");
            Assert.Equal(1, row.Rows.Count);
            Assert.Equal("压实度检验/mu1/m1/0001/01/0001/01", string.Join("/", new object[] { row.Rows[0]["DATANAME"], row.Rows[0]["SCPT"], row.Rows[0]["PRJMODE"], row.Rows[0]["OFPRJITEM"], row.Rows[0]["OFDEP"], row.Rows[0]["CTNUM"], row.Rows[0]["PRJSORT"] }));
            Assert.Contains("CONTENT=\"96.5\"", DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "ID", dataId, "CONTENT", 10240));
        }
    }
}
