/*
 * The report parts: a report section binds sheet cells to table columns and fills them from the
 * database (027's SheetTag and rptItem), the report library lists the reports filed in a folder
 * (027's frmReportBase), the report runner opens a stored report by message (077), and the
 * business entry of 015 opens the report editor of 006 for the report it is given. The tests run
 * in the Server collection, on a copy of the template database in local-service mode; a message
 * box that a screen shows is closed and its text kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CellCompute;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.Report;
using Cyroto.Client.ReportRun;
using Cyroto.Client.ReportRunWithDB;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using FarPoint.Win.Spread;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class ReportTests
    {
        private static void UseLocalServer()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            File.Copy(Path.Combine(Path.Combine(dir, "Module"), "CyrotoModule.db"), file);
            AppContext ctx = ClientLoginInfos.ClientLoginInfo;
            ctx.ISSCLocal = true;
            ctx.ISLocalService = true;
            ctx.LocalStartPath = dir.TrimEnd('/', '\\');
            ctx.DataAdapterType = "SQLITE";
            ctx.DataBaseType = "SQLITE";
            ctx.DataSource = file;
            ctx.DataISIntegrated = "False";
            ctx.DataISAttach = "False";
            // What the client loads after login: the table, column and tree dictionaries.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
        }

        /// <summary>
        /// Runs the action while a timer closes every message box it shows; returns their texts.
        /// Answer, when given, is handed every other form shown meanwhile.
        /// </summary>
        internal static List<string> ClosingMessages(MethodInvoker action, Action<Form> Answer = null)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(OpenForms()))
                {
                    if (!form.Visible)
                        continue;
                    if (!form.GetType().FullName.Contains("MessageBox"))
                    {
                        if (Answer != null) Answer(form);
                        continue;
                    }
                    // Mono's message box keeps its text in a field of its own form.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    shown.Add(text == null ? form.Text : (string)text.GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
                Application.DoEvents();
            }
            finally
            {
                timer.Stop();
            }
            return shown;
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        /// <summary>
        /// A stored report: one sheet whose first cell says what it is, in SYS_RPT with its workbook.
        /// </summary>
        private static string StoreReport(string Title, string TypeCode)
        {
            string id = Guid.NewGuid().ToString();
            DACClient.ExcuteCommand("insert into SYS_RPT (ID, CODE, RPTCODE, DESCRIPTION, TYPECODE) values ('" + id + "', '09', 'R09', '" + Title + "', '" + TypeCode + "')");
            CellControl cell = new CellControl();
            cell.CellActiveSheet.RowCount = 3;
            cell.CellActiveSheet.ColumnCount = 3;
            cell.CellActiveSheet.Cells[0, 0].Text = Title;
            Assert.Equal(1, DataUtility.SaveBinaryData("SYS_RPT", "ID", id, "EXPRESSION", cell.CellData, 10240));
            return id;
        }

        [Fact]
        public void ReportSectionGroupsByItsPlainCellsAndCountsTheOthers()
        {
            UseLocalServer();
            DACClient.ExcuteCommand("insert into BIZ_PSN_BASEINFO (ID, CODE, NAME) values ('RP1', '9901', '甲')");
            DACClient.ExcuteCommand("insert into BIZ_PSN_BASEINFO (ID, CODE, NAME) values ('RP2', '9902', '甲')");
            FpSpread spread = new FpSpread();
            SheetView sheet = new SheetView();
            spread.Sheets.Add(sheet);
            sheet.RowCount = 4;
            sheet.ColumnCount = 4;
            SheetTag tag = new SheetTag(sheet);
            sheet.Tag = tag;

            List<string> messages = ClosingMessages(delegate
            {
                Assert.True(tag.Normal.ColModify("B2", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.NAME", "姓名", ""));
                Assert.True(tag.Normal.ColModify("C2", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.CODE", "编码", "Count"));
                Assert.True(tag.SetCellValue());
            });

            Assert.Empty(messages);
            Assert.Contains("Group by BIZ_PSN_BASEINFO.NAME", tag.Normal.SQLForDebug());
            Assert.Equal("甲", sheet.Cells["B2"].Text);
            Assert.Equal(2, Convert.ToInt32(sheet.Cells["C2"].Value));
        }

        [Fact]
        public void SavedReportKeepsItsCellBindings()
        {
            UseLocalServer();
            string id = Guid.NewGuid().ToString();
            DACClient.ExcuteCommand("insert into SYS_RPT (ID, CODE, DESCRIPTION, TYPECODE) values ('" + id + "', '08', '名册', '07')");
            frmReportEdit design = new frmReportEdit(id, 0);
            design.ctlCell.CellActiveSheet.RowCount = 4;
            design.ctlCell.CellActiveSheet.ColumnCount = 4;
            design.shtTag = new SheetTag(design.ctlCell.CellActiveSheet);
            CyrotoMessage save = new CyrotoMessage();
            save.TypeFlag = "@SAVE";
            save.ID = id;

            List<string> messages = ClosingMessages(delegate
            {
                Assert.True(design.shtTag.Normal.ColModify("B2", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.NAME", "姓名", ""));
                design.InvokeMessage(save);
            });
            Assert.DoesNotContain("写数据错误", messages);

            frmReportEdit data = new frmReportEdit(id, 2);
            messages = ClosingMessages(delegate { data.Show(); });
            Assert.Empty(messages);
            DataRow bound = data.shtTag.Normal.get("B2");
            Assert.Equal("BIZ_PSN_BASEINFO.NAME", bound["ColName"]);
            Assert.Equal(id, data.shtTag.ID);
            ((Form)data.Parent).Close();
        }

        private class ReportLibrary : frmReportBase
        {
            public ListView List { get { return ltvMain; } }
            public TreeView Tree { get { return tvMain; } }
            public void ShowFolder(TreeNode node) { ShowNodeView(node); }
        }

        [Fact]
        public void ReportLibraryListsTheReportsOfAFolder()
        {
            UseLocalServer();
            StoreReport("月报", "07");
            StoreReport("年报", "0701");
            using (ReportLibrary library = new ReportLibrary())
            {
                Selection folder = new Selection();
                folder.TypeFlag = "@TYPENODE";
                folder.Code = "07";
                TreeNode node = new TreeNode("报表目录");
                node.Tag = folder;
                library.Tree.Nodes.Add(node);
                library.Tree.SelectedNode = node;

                library.ShowFolder(node);

                Assert.Equal(1, library.List.Items.Count);
                ListViewItem item = library.List.Items[0];
                Assert.Equal("月报", item.Text);
                Assert.Equal("R09", item.SubItems[1].Text);
                Assert.Equal("@RPTNAME", ((Selection)item.Tag).TypeFlag);
            }
        }

        [Fact]
        public void ReportRunnerOpensTheStoredReport()
        {
            UseLocalServer();
            string id = StoreReport("季报", "07");
            frmReportEditRun run = new frmReportEditRun();
            CyrotoMessage message = new CyrotoMessage();
            message.TypeFlag = "@OPEN";
            message.ID = id;

            List<string> messages = ClosingMessages(delegate { run.InvokeMessage(message); });

            Assert.Empty(messages);
            Assert.Equal("季报", run.ctlCell.CellActiveSheet.Cells[0, 0].Text);
        }

        [Fact]
        public void CellComputeOpensTheReportEditorAndCloses()
        {
            UseLocalServer();
            string id = StoreReport("结算表", "07");
            CellComputer entry = new CellComputer();
            Form window = null;

            List<string> messages = ClosingMessages(delegate
            {
                entry.Start(new object[] { id });
                foreach (Form form in OpenForms())
                    if (form.Controls.Count > 0 && form.Controls[0] is frmReportEditWithDB)
                        window = form;
            });

            Assert.Empty(messages);
            Assert.True(entry.IsDisposed);
            Assert.NotNull(window);
            frmReportEditWithDB editor = (frmReportEditWithDB)window.Controls[0];
            Assert.Equal("结算表", editor.ctlCell.CellActiveSheet.Cells[0, 0].Text);
            window.Close();
        }
    }
}
