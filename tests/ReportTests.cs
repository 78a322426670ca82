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
using Cyroto.Client.ReportTools;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using FarPoint.Win.Spread;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one at a time. These tests rewrite the shared login
    /// context and Cache.TableDictionary, so running them at once with the other Server tests would
    /// mix their databases.
    /// </summary>
    [Collection("Server")]
    public class ReportTests
    {
        /// <summary>
        /// Sets up this class's own local service. Each call copies the template database to a new
        /// temporary file, so rows a test inserts stay in that copy and the template is left as it
        /// was. The call then points the login context at the copy and reloads the dictionaries.
        /// The context fields are all set before the cache load, so that load runs with them.
        /// Temporary copies are not deleted here.
        /// </summary>
        private static void UseLocalServer()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The "N" format gives 32 hex digits with no hyphens, so every call gets a fresh file
            // name in the temp folder.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            // The template is read from Module/CyrotoModule.db under the base directory. File.Copy
            // throws if it is missing, and it also throws if the target already exists, which the
            // fresh name avoids.
            File.Copy(Path.Combine(Path.Combine(dir, "Module"), "CyrotoModule.db"), file);
            // The fields are set on the object that ClientLoginInfos.ClientLoginInfo returns. The
            // other tests read and change the same property, for example ISLocalDll and
            // UserRoleType further down.
            AppContext ctx = ClientLoginInfos.ClientLoginInfo;
            ctx.ISSCLocal = true;
            ctx.ISLocalService = true;
            // TrimEnd removes any trailing slashes or backslashes. For example, "/app/bin/"
            // becomes "/app/bin".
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
        /// Answer, when given, is handed every other form shown meanwhile; Reply, when given, answers
        /// each message box by its text instead of closing it.
        /// </summary>
        internal static List<string> ClosingMessages(MethodInvoker action, Action<Form> Answer = null, Func<string, DialogResult> Reply = null)
        {
            // Texts are added in the order the timer finds the boxes. A box that is still open on
            // a later tick would be counted again.
            List<string> shown = new List<string>();
            // This is the Windows Forms timer, because System.Windows.Forms is the only timer
            // namespace imported. It ticks on the UI thread through the message loop. So it fires
            // only while the action runs a loop, such as a modal dialog, a message box or
            // DoEvents, and that is when boxes get closed.
            Timer timer = new Timer();
            timer.Interval = 200;
            // Each tick looks at every open visible form. Message boxes are read and closed or
            // answered, and every other form goes to Answer. A non-message form therefore reaches
            // Answer again on each tick for as long as it stays visible.
            timer.Tick += delegate
            {
                // The handler works on a copy of the list. Closing a form takes it out of
                // Application.OpenForms, and enumerating that collection directly while it changes
                // would throw.
                foreach (Form form in new List<Form>(OpenForms()))
                {
                    if (!form.Visible)
                        continue;
                    // Any form whose type name contains "MessageBox" counts as a message box.
                    if (!form.GetType().FullName.Contains("MessageBox"))
                    {
                        if (Answer != null) Answer(form);
                        continue;
                    }
                    // Mono's message box keeps its text in a field of its own form.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // If the form has no msgbox_text field, its caption is kept instead of the
                    // message.
                    shown.Add(text == null ? form.Text : (string)text.GetValue(form));
                    // shown[shown.Count - 1] is the text just added. Setting DialogResult on a
                    // modal form closes it with that result, so the code that showed the box sees
                    // Reply's answer.
                    if (Reply != null)
                        form.DialogResult = Reply(shown[shown.Count - 1]);
                    else
                        form.Close();
                }
            };
            // The timer starts before the action, because a modal box blocks the action until
            // something closes it.
            timer.Start();
            try
            {
                action();
                // One DoEvents pass handles messages still pending after the action returns,
                // before the timer is stopped.
                Application.DoEvents();
            }
            finally
            {
                // The timer stops in finally, even when an assertion inside the action throws.
                // Without this, a running timer would keep closing forms during the next test.
                timer.Stop();
            }
            // Most tests pass the result to Assert.Empty, so any message box counts as a failure.
            return shown;
        }

        /// <summary>
        /// Application.OpenForms is a non-generic collection. This iterator gives it a Form element
        /// type for the List constructor and for LINQ-free foreach loops. The collection is only
        /// read when the result is enumerated.
        /// </summary>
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
            // The GUID ID is the only thing that tells stored reports apart. Every stored report
            // gets CODE '09' and RPTCODE 'R09'.
            string id = Guid.NewGuid().ToString();
            DACClient.ExcuteCommand("insert into SYS_RPT (ID, CODE, RPTCODE, DESCRIPTION, TYPECODE) values ('" + id + "', '09', 'R09', '" + Title + "', '" + TypeCode + "')");
            // The workbook is a 3×3 sheet with the title in A1. The library and runner tests check
            // for that title.
            CellControl cell = new CellControl();
            cell.CellActiveSheet.RowCount = 3;
            cell.CellActiveSheet.ColumnCount = 3;
            cell.CellActiveSheet.Cells[0, 0].Text = Title;
            // The workbook bytes go into the EXPRESSION column of the SYS_RPT row with this ID.
            // The test expects the call to return 1.
            Assert.Equal(1, DataUtility.SaveBinaryData("SYS_RPT", "ID", id, "EXPRESSION", cell.CellData, 10240));
            return id;
        }

        /// <summary>
        /// There are two people, both named 甲. B2 is bound to NAME with no aggregate, and C2 is
        /// bound to CODE with "Count". The plain column becomes the group, so the query groups by
        /// NAME. RP1 and RP2 fall into one group, giving B2 "甲" and C2 2.
        /// </summary>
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
            // The SheetTag gets the sheet, and the sheet's Tag is set to the SheetTag. Each test
            // here sets up both links.
            SheetTag tag = new SheetTag(sheet);
            sheet.Tag = tag;

            // The binding and fill run inside ClosingMessages. A box they raise is closed instead
            // of blocking the test, and it then fails Assert.Empty.
            List<string> messages = ClosingMessages(delegate
            {
                Assert.True(tag.Normal.ColModify("B2", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.NAME", "姓名", ""));
                Assert.True(tag.Normal.ColModify("C2", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.CODE", "编码", "Count"));
                Assert.True(tag.SetCellValue());
            });

            Assert.Empty(messages);
            // SQLForDebug gives back the query text the Normal section built for the fill.
            Assert.Contains("Group by BIZ_PSN_BASEINFO.NAME", tag.Normal.SQLForDebug());
            Assert.Equal("甲", sheet.Cells["B2"].Text);
            Assert.Equal(2, Convert.ToInt32(sheet.Cells["C2"].Value));
        }

        /// <summary>
        /// The data column is named after the bound column, BIZ_PSN_BASEINFO.NAME, and holds three
        /// rows. One detail row at B1 takes 甲, and two rows are inserted for 乙 and 丙, which puts 丙
        /// in B3. The second fill must add no rows.
        /// </summary>
        [Fact]
        public void DetailFilledTwiceFromItsDataInsertsItsRowsOnce()
        {
            UseLocalServer();
            FpSpread spread = new FpSpread();
            SheetView sheet = new SheetView();
            spread.Sheets.Add(sheet);
            sheet.RowCount = 4;
            sheet.ColumnCount = 4;
            SheetTag tag = new SheetTag(sheet);
            sheet.Tag = tag;
            DataSet data = new DataSet();
            data.Tables.Add().Columns.Add("BIZ_PSN_BASEINFO.NAME");
            foreach (string name in new string[] { "甲", "乙", "丙" })
                data.Tables[0].Rows.Add(name);
            // These locals are written inside the delegate. ClosingMessages runs it before
            // returning, so they are set by the time the asserts run.
            int before = 0, first = 0;

            List<string> messages = ClosingMessages(delegate
            {
                // The detail section is made visible with SetItemVisible before anything is bound
                // to it.
                tag.SetItemVisible(tag.Detail);
                Assert.True(tag.Detail.ColModify("B1", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.NAME", "姓名", ""));
                Assert.True(tag.Detail.SetDataTable(data));
                // RowCount is read before each fill, so the assertions can measure how many rows
                // each fill inserts.
                before = sheet.RowCount;
                Assert.True(tag.Detail.SetCellValueForInterFace());
                first = sheet.RowCount;
                Assert.True(tag.Detail.SetCellValueForInterFace());
            });

            Assert.Empty(messages);
            Assert.Equal("丙", sheet.Cells["B3"].Text);
            Assert.Equal(before + 2, first);
            Assert.Equal(first, sheet.RowCount);
        }

        [Fact]
        public void WholeConditionOnARelatedTableKeepsItsOutputTablePart()
        {
            UseLocalServer();
            DACClient.ExcuteCommand("insert into BIZ_PSN_BASEINFO (ID, CODE, NAME) values ('RP1', '9901', '甲')");
            DACClient.ExcuteCommand("insert into BIZ_PSN_BASEINFO (ID, CODE, NAME) values ('RP2', '9902', '甲')");
            DACClient.ExcuteCommand("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('RD1', '9901', '工程部')");
            DACClient.ExcuteCommand("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('RD2', '9902', '工程部')");
            // The relation joins BIZ_PSN_BASEINFO.CODE to BIZ_DEP_BASEINFO.CODE. This lets the
            // condition on the department table reach the person rows.
            DACClient.ExcuteCommand("insert into SYS_TBLRELAION (ID, FIRSTTBL, FIRSTTBLCOL, SECONDTBL, SECONDTBLCOL) values ('RR1', 'BIZ_PSN_BASEINFO', 'CODE', 'BIZ_DEP_BASEINFO', 'CODE')");
            // The dictionaries are reloaded because UseLocalServer loaded them before the relation
            // row existed.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            FpSpread spread = new FpSpread();
            SheetView sheet = new SheetView();
            spread.Sheets.Add(sheet);
            sheet.RowCount = 4;
            sheet.ColumnCount = 4;
            SheetTag tag = new SheetTag(sheet);
            sheet.Tag = tag;
            // Here the Normal section is made visible by setting Visible directly.
            tag.Normal.Visible = true;

            List<string> messages = ClosingMessages(delegate
            {
                Assert.True(tag.Normal.ColModify("B2", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.NAME", "姓名", ""));
                Assert.True(tag.Normal.ColModify("C2", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.CODE", "编码", "Count"));
                // Only RP1 has CODE 9901, and department RD1 with code 9901 is 工程部. The condition
                // therefore leaves one person, so the count in C2 is 1 instead of 2.
                tag.WholeCondition = "BIZ_DEP_BASEINFO.NAME = '工程部' and BIZ_PSN_BASEINFO.CODE = '9901'";
                Assert.True(tag.SetCellValue());
            });

            Assert.Empty(messages);
            Assert.Equal(1, Convert.ToInt32(sheet.Cells["C2"].Value));
        }

        [Fact]
        public void SavedReportKeepsItsCellBindings()
        {
            UseLocalServer();
            string id = Guid.NewGuid().ToString();
            DACClient.ExcuteCommand("insert into SYS_RPT (ID, CODE, DESCRIPTION, TYPECODE) values ('" + id + "', '08', '名册', '07')");
            // With 0 as the second argument, the editor is built without being shown. Its cell
            // sheet is sized and given a fresh SheetTag by hand.
            frmReportEdit design = new frmReportEdit(id, 0);
            design.ctlCell.CellActiveSheet.RowCount = 4;
            design.ctlCell.CellActiveSheet.ColumnCount = 4;
            design.shtTag = new SheetTag(design.ctlCell.CellActiveSheet);
            // The @SAVE message with the report's ID is what makes the editor write the report.
            CyrotoMessage save = new CyrotoMessage();
            save.TypeFlag = "@SAVE";
            save.ID = id;

            List<string> messages = ClosingMessages(delegate
            {
                Assert.True(design.shtTag.Normal.ColModify("B2", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.NAME", "姓名", ""));
                design.InvokeMessage(save);
            });
            // Only this one error text fails the save step. Other boxes raised while saving are
            // closed without failing the test.
            Assert.DoesNotContain("写数据错误", messages);

            // A second editor on the same ID, built with 2, is shown. This should read the saved
            // workbook back with its bindings.
            frmReportEdit data = new frmReportEdit(id, 2);
            messages = ClosingMessages(delegate { data.Show(); });
            Assert.Empty(messages);
            // The binding row for B2 carries the bound column under ColName. The test expects it
            // to survive the save.
            DataRow bound = data.shtTag.Normal.get("B2");
            Assert.Equal("BIZ_PSN_BASEINFO.NAME", bound["ColName"]);
            Assert.Equal(id, data.shtTag.ID);
            ((Form)data.Parent).Close();
        }

        /// <summary>
        /// This subclass exposes the library's protected list, tree and folder handler, so the test
        /// can drive them without a user.
        /// </summary>
        private class ReportLibrary : frmReportBase
        {
            public ListView List { get { return ltvMain; } }
            public TreeView Tree { get { return tvMain; } }
            public void ShowFolder(TreeNode node) { ShowNodeView(node); }
        }

        [Fact]
        public void ReportLibraryListsTheReportsOfAFolder()
        {
            // Two reports are stored, one with TYPECODE 07 and one with 0701.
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

                // Showing folder 07 lists only 月报. The report typed 0701 is not listed, even
                // though its code starts with 07.
                library.ShowFolder(node);

                Assert.Equal(1, library.List.Items.Count);
                ListViewItem item = library.List.Items[0];
                Assert.Equal("月报", item.Text);
                // The second column of the list item shows the report's RPTCODE.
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
            // The first cell holds the stored title, which shows that the runner loaded the
            // workbook saved by StoreReport.
            Assert.Equal("季报", run.ctlCell.CellActiveSheet.Cells[0, 0].Text);
        }

        /// <summary>
        /// The seeded report 部门人数: the department code (A2) and head count (B2) of the node computed on.
        /// </summary>
        private const string DepCount = "5e1f0a00-0000-4000-8000-000000000001";

        /// <summary>
        /// Department 01 gets two people (张三 and 李四) and department 02 gets one (王五). The compute
        /// tests expect these counts, 2 and 1.
        /// </summary>
        private static void TwoDepartments()
        {
            DACClient.ExcuteCommand("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('RD1', '01', '工程部')");
            DACClient.ExcuteCommand("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('RD2', '02', '财务部')");
            DACClient.ExcuteCommand("insert into BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) values ('RP1', '0001', '张三', '01')");
            DACClient.ExcuteCommand("insert into BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) values ('RP2', '0002', '李四', '01')");
            DACClient.ExcuteCommand("insert into BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) values ('RP3', '0003', '王五', '02')");
        }

        /// <summary>
        /// The search is depth first. A control is checked before its children, and an earlier
        /// sibling's whole subtree is searched before a later sibling. The first match is returned,
        /// or null if there is none.
        /// </summary>
        private static T Find<T>(Control Parent) where T : Control
        {
            foreach (Control c in Parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Only items at the top level of a ToolStrip are matched, by exact text, so items inside
        /// drop-downs are not found. The search recurses through every child control and returns
        /// the first match, or null.
        /// </summary>
        private static ToolStripItem Button(Control Parent, string Text)
        {
            foreach (Control c in Parent.Controls)
            {
                ToolStrip strip = c as ToolStrip;
                if (strip != null)
                    foreach (ToolStripItem item in strip.Items)
                        if (item.Text == Text)
                            return item;
                ToolStripItem found = Button(c, Text);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void TableComputeNodeComputesTheReportOnTheSelectedUnit()
        {
            // This test uses the shared LocalServer setup instead of this class's own
            // UseLocalServer.
            LocalServer.UseLocalServer();
            TwoDepartments();
            frmReportEditWithDB editor = null;

            List<string> messages = ClosingMessages(delegate
            {
                LocalServer.CallBiz("A678DD7D-C831-4786-9037-C680BBC993A5");
                // The editor is taken from the first control of an open form. If more than one
                // form matches, the last one found wins.
                foreach (Form form in OpenForms())
                    if (form.Controls.Count > 0 && form.Controls[0] is frmReportEditWithDB)
                        editor = (frmReportEditWithDB)form.Controls[0];
                TreeView units = Find<TreeView>(editor);
                // The first child under the root is selected. The asserts show it to be department
                // 01, so Compute should write code 01 and the count 2.
                units.SelectedNode = units.Nodes[0].Nodes[0];
                editor.Compute();
            });

            Assert.Empty(messages);
            Assert.Equal("01", editor.ctlCell.CellActiveSheet.Cells["A2"].Text);
            Assert.Equal("2", editor.ctlCell.CellActiveSheet.Cells["B2"].Text);
            editor.FindForm().Close();
        }

        [Fact]
        public void ReportMenuItemRunsTheReportOnAPersonOfTheUnitTree()
        {
            LocalServer.UseLocalServer();
            // ISLocalDll is switched on and the dictionaries are loaded again after that.
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // 以管理员登录时的角色打开菜单项
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            TwoDepartments();
            // OpenRuntime must return a runner for the seeded report. The test fails at once if it
            // returns anything else.
            frmReportEditRun run = Assert.IsType<frmReportEditRun>(Agent.OpenRuntime(DepCount));
            // The runner is a control, so the test gives it a host form. Closing the host at the
            // end closes the runner with it.
            Form host = new Form();
            run.Dock = DockStyle.Fill;
            host.Controls.Add(run);
            CyrotoMessage open = new CyrotoMessage();
            open.TypeFlag = "@OPEN";
            open.ID = DepCount;

            List<string> messages = ClosingMessages(delegate
            {
                host.Show();
                run.InvokeMessage(open);
                TreeView units = Find<TreeView>(run);
                // The second department under the root is 02 (财务部). The department is expanded
                // before its first child is read.
                TreeNode department = units.Nodes[0].Nodes[1];
                department.Expand();
                units.SelectedNode = department.Nodes[0];
                // The output button is found in the runner's toolbars by its text. The person 王五
                // stays selected, and department 02 with one person appears in A2 and B2.
                Button(run, "输出").PerformClick();
            });

            Assert.Empty(messages);
            Assert.Equal("王五", Find<TreeView>(run).SelectedNode.Text);
            Assert.Equal("02", run.ctlCell.CellActiveSheet.Cells["A2"].Text);
            Assert.Equal("1", run.ctlCell.CellActiveSheet.Cells["B2"].Text);
            host.Close();
        }

        /// <summary>
        /// Calling the save-as handler directly skips the menu. The dialog it opens is then
        /// answered by the Answer callback.
        /// </summary>
        private class Designer : frmReportEdit
        {
            public Designer(string ID) : base(ID, 0) { }
            public void SaveAs() { ItemSaveAs_Click(mnuSaveAs, EventArgs.Empty); }
        }

        [Fact]
        public void ReportSaveAsWritesACopyUnderTheNewName()
        {
            UseLocalServer();
            string id = Guid.NewGuid().ToString();
            // TREENAME is set on the original report so the test can check that the copy carries
            // it over.
            DACClient.ExcuteCommand("insert into SYS_RPT (ID, CODE, RPTCODE, DESCRIPTION, TYPECODE, TREENAME) values ('" + id + "', '0002', 'R05', '名册', '01', 'MAN')");
            Designer design = new Designer(id);

            List<string> messages = ClosingMessages(delegate
            {
                design.Show();
                design.SaveAs();
            }, delegate (Form dialog)
            {
                // Answer also receives the editor's own window. Only the save-as dialog is filled
                // in, and setting DialogResult to OK closes it as if confirmed.
                frmSaveAs saveAs = dialog as frmSaveAs;
                if (saveAs == null) return;
                saveAs.Code = "R02";
                saveAs.Result = "名册副本";
                saveAs.TypeCode = "01";
                saveAs.DialogResult = DialogResult.OK;
            });

            Assert.Empty(messages);
            // The copy is found by its new RPTCODE. It must be a single row with the new
            // description and the original TREENAME.
            DataTable copy = LocalServer.Rows("select * from SYS_RPT where RPTCODE = 'R02'");
            Assert.Equal(1, copy.Rows.Count);
            Assert.Equal("名册副本", copy.Rows[0]["DESCRIPTION"]);
            Assert.Equal("MAN", copy.Rows[0]["TREENAME"]);
            design.FindForm().Close();
        }

        [Fact]
        public void NewReportTakesItsFirstRow()
        {
            UseLocalServer();
            string id = Guid.NewGuid().ToString();
            DACClient.ExcuteCommand("insert into SYS_RPT (ID, CODE, DESCRIPTION, TYPECODE) values ('" + id + "', '07', '新表', '01')");
            frmReportEdit design = new frmReportEdit(id, 0);

            List<string> messages = ClosingMessages(delegate
            {
                design.Show();
                // A newly inserted report opens with no rows. This check runs inside the delegate,
                // after Show.
                Assert.Equal(0, design.ctlCell.CellActiveSheet.RowCount);
                // The insert-row button sits in a toolbar inside the cell control.
                Button(design.ctlCell, "插入行").PerformClick();
            });

            Assert.Empty(messages);
            Assert.True(design.ctlCell.CellActiveSheet.RowCount > 0);
            // Inserting the first row leaves the Normal section as the current item.
            Assert.Same(design.shtTag.Normal, design.shtTag.CurrentItem);
            design.FindForm().Close();
        }

        [Fact]
        public void ReportToolNodeShowsTheCellTemplate()
        {
            LocalServer.UseLocalServer();
            Form screen = null;

            // The returned texts are not checked here, so any box is closed without failing this
            // test.
            ClosingMessages(delegate
            {
                screen = LocalServer.CallBiz("B3E1C7A2-5D4F-4a8e-9C61-2F7D0E8A4B15");
                screen.Show();
            });

            // The business call must return the report-tool screen. Its cell control shows the
            // template's first cell.
            Assert.IsType<FrmReports>(screen);
            Assert.Equal("月报模板", Find<CellControl>(screen).CellActiveSheet.Cells[0, 0].Text);
            screen.Close();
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
                // The entry is started with the report ID as its only argument. It should open the
                // editor in a form of its own.
                entry.Start(new object[] { id });
                foreach (Form form in OpenForms())
                    if (form.Controls.Count > 0 && form.Controls[0] is frmReportEditWithDB)
                        window = form;
            });

            Assert.Empty(messages);
            // The entry object is disposed once it has opened the editor.
            Assert.True(entry.IsDisposed);
            Assert.NotNull(window);
            frmReportEditWithDB editor = (frmReportEditWithDB)window.Controls[0];
            Assert.Equal("结算表", editor.ctlCell.CellActiveSheet.Cells[0, 0].Text);
            window.Close();
        }
    }
}
