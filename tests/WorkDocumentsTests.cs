/*
 * 工作管理 (104) as a user works it: 文件编制 files a document of the user's own in RELATEFILE through the
 * record dialog's file editor, and 文件审核's 打开文件 opens it in 290's WordBaseForm; on a row with no
 * file, 打开文件 says so; 维护 edits the row chosen after an earlier 维护. 034's 逾期未报文件 opens from its
 * item in the 工程项目 menu, and lists a work list whose project is not registered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using WinWordBase;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class WorkDocumentsTests
    {
        /// <summary>
        /// This GUID is the business ID that CallBiz opens as the 工作管理 screen.
        /// </summary>
        private const string WorkManage = "87B5F373-F354-4c86-ABF8-8069EF5667FB";

        /// <summary>
        /// 工作管理 with the work list 监理规划 of 示例工程 chosen in its tree, as 清单管理 files it.
        /// </summary>
        private static ListMainForm OpenOnWorkList()
        {
            // MNGCODE 0101 is the work-list code that the document rows inserted by later tests
            // carry in WORKLIST.
            Sql("INSERT INTO BIZ_PRJ_WORKMANAG (ID, MNGCODE, LISTCODE, LISTNAME, OFPROJECT) VALUES ('w1', '0101', '01', '监理规划', '01')");
            ListMainForm screen = (ListMainForm)CallBiz(WorkManage);
            screen.Show();
            Application.DoEvents();
            // The work list sits on the tree's third level; Single throws unless exactly one node
            // there is named 监理规划.
            TreeNode list = screen.treeView1.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                .SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "监理规划");
            // Double-clicking the node makes it the screen's chosen work list, and the tree then
            // takes the focus as it would after a real click.
            screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(list, MouseButtons.Left, 2, 0, 0));
            screen.treeView1.Focus();
            Application.DoEvents();
            return screen;
        }

        /// <summary>
        /// All walks the control tree depth-first, yielding each control before its descendants, so
        /// it reaches controls nested at any depth.
        /// </summary>
        private static IEnumerable<Control> All(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Answered holds the forms and controls already handled, so an action runs only the first
        /// time a handler sees them; it is static, so it is shared by every test in the class.
        /// </summary>
        private static readonly HashSet<object> Answered = new HashSet<object>();

        /// <summary>
        /// 104's record dialog (FileManage.DlgSave, with 打开文件 and 依据标准)
        /// </summary>
        private static bool IsDlgSave(Form f)
        {
            return f.GetType().FullName == "FileManage.DlgSave";
        }

        /// <summary>
        /// 打开文件 of the 文件审核 dialog, then 取消
        /// </summary>
        private static void OpenTheFile(Form f)
        {
            // HashSet.Add returns false for a form already in the set, so 打开文件 is pressed only
            // once for each dialog.
            if (!IsDlgSave(f) || !Answered.Add(f)) return;
            // Deferring with BeginInvoke lets the dialog finish opening and start its message loop
            // before OpenFile runs and 取消 closes it.
            f.BeginInvoke((MethodInvoker)delegate
            {
                Call(f, "OpenFile");
                ((Button)f.CancelButton).PerformClick();
            });
        }

        [Fact]
        public void DraftedDocumentOpensInTheWordWindow()
        {
            UseLocalServer();
            // Mono's file dialog opens on the desktop folder and refuses any file while that folder is missing
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // The temporary file gets a unique name, and its text Plan Alpha is what the Word
            // window must later show.
            string rtf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rtf");
            File.WriteAllText(rtf, @"{\rtf1\ansi Plan Alpha\par}");
            ListMainForm screen = OpenOnWorkList();
            try
            {
                // The handler works in three stages: it fills the file name and clicks the file
                // editor's button on the first sighting of the record dialog, it types the path
                // and presses Open in the file dialog, and it presses OK once the dialog's
                // RELATEFILE holds a value.
                Action<Form> draft = delegate (Form f)
                {
                    if (IsDlgSave(f) && Answered.Add(f))
                    {
                        f.Controls.Find("editorFILENAME", true)[0].Text = "Plan Alpha";
                        BizCommonButtonEditor file = (BizCommonButtonEditor)f.Controls.Find("editorRELATEFILE", true)[0];
                        // Single requires the RELATEFILE editor to contain exactly one button, the
                        // one that opens the file dialog.
                        f.BeginInvoke(new MethodInvoker(All(file).OfType<Button>().Single().PerformClick));
                    }
                    else if (f.GetType().DeclaringType == typeof(CommonDialog) && Answered.Add(f))
                    {
                        // the user types the file's path in the file dialog and presses Open
                        All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = rtf;
                        // Open is clicked after the path is typed, through BeginInvoke, so the
                        // file dialog is not closed from inside the handler.
                        f.BeginInvoke(new MethodInvoker(All(f).OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick));
                    }
                    else if (IsDlgSave(f) && f.Controls.Find("editorRELATEFILE", true)[0].Text != "" && Answered.Add(f.Controls[0]))
                    {
                        // The dialog itself is already in Answered from the first stage, so its
                        // first child control serves as the key that makes the OK step run only
                        // once.
                        f.BeginInvoke((MethodInvoker)delegate { ((DlgSaveBasic)f).btnOk_Click(null, EventArgs.Empty); });
                    }
                };
                // No message may appear while drafting, and exactly one row titled Plan Alpha must
                // have a RELATEFILE value stored.
                Assert.Empty(ReportTests.ClosingMessages(delegate { screen.ShowAdd(); }, draft));
                Assert.Equal(1, Convert.ToInt32(Rows("select count(*) from BIZ_PRJ_FILES where FILENAME = 'Plan Alpha' and RELATEFILE is not null").Rows[0][0]));

                // auditClick opens the 文件审核 dialog, and OpenTheFile then presses 打开文件 in it; no
                // message is expected, because the row has a file.
                Assert.Empty(ReportTests.ClosingMessages(delegate { Call(screen, "auditClick"); }, OpenTheFile));
                // Exactly one Word window may be open, and its single rich text box must contain
                // the text of the file that was drafted.
                WordBaseForm word = Application.OpenForms.OfType<WordBaseForm>().Single();
                Assert.Contains("Plan Alpha", All(word).OfType<RichTextBox>().Single().Text);
                word.Close();
            }
            finally
            {
                screen.Dispose();
                // The temporary file is deleted even if an assertion failed.
                File.Delete(rtf);
            }
        }

        [Fact]
        public void OpenFileOnARowWithNoFileSaysSo()
        {
            UseLocalServer();
            // The document row has no RELATEFILE value, so there is no file for 打开文件 to open.
            Sql("INSERT INTO BIZ_PRJ_FILES (ID, WORKLIST, FILECODE, FILENAME, STATENOW) VALUES ('f1', '0101', '0001', 'Gamma', '待审核')");
            ListMainForm screen = OpenOnWorkList();
            try
            {
                List<string> shown = ReportTests.ClosingMessages(delegate { Call(screen, "auditClick"); }, OpenTheFile);
                // The expected text must match exactly, including its two leading spaces.
                Assert.Equal(new[] { "  当前记录并没有添加“文件”！" }, shown.ToArray());
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 维护 on the first document, then the second chosen by keyboard and 维护 again (each edit form closed unsaved)
        /// </summary>
        [Fact]
        public void UpdateEditsTheDocumentChosenNext()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_PRJ_FILES (ID, WORKLIST, FILECODE, FILENAME) VALUES ('f1', '0101', '0001', 'Gamma')");
            Sql("INSERT INTO BIZ_PRJ_FILES (ID, WORKLIST, FILECODE, FILENAME) VALUES ('f2', '0101', '0002', 'Delta')");
            ListMainForm screen = OpenOnWorkList();
            try
            {
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView view = (IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView)Field(screen, "gridView1");
                // The row-editing helper of the tree list tests is reused here; each step focuses
                // a row and then calls UpdateData.
                string[] edited = TreeListScreensTests.EditedRows(
                    delegate { view.FocusedRowHandle = 0; screen.UpdateData(); },
                    delegate { view.FocusedRowHandle = 1; screen.UpdateData(); });

                // Each edit dialog's UpdateBy must equal the ID of the row that was focused for
                // it, so the second 维护 did not reuse the first row.
                Assert.Equal(new[] { Convert.ToString(view.GetDataRow(0)["ID"]), Convert.ToString(view.GetDataRow(1)["ID"]) }, edited);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void OverdueFilesOpenFromTheProjectMenu()
        {
            UseLocalServer();
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            // The cache, role type and local-DLL flag are set before OpenRuntime, which opens the
            // screen under this login state.
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // The menu item is found by joining each menu entry to its folder by code and keeping
            // the entry 逾期未报文件 in the folder 工程项目; Rows[0] throws if no such item exists.
            DataTable item = Rows("select SYS_SOLCONTENT.ID from SYS_SOLCONTENT join SYS_SOLFORLDR on SYS_SOLFORLDR.CODE = SYS_SOLCONTENT.OFFOLDER where SYS_SOLFORLDR.NAME = '工程项目' and SYS_SOLCONTENT.DESCRIPTION = '逾期未报文件'");
            Form screen = Assert.IsAssignableFrom<Form>(Agent.OpenRuntime(item.Rows[0][0].ToString()));
            try
            {
                // The runtime must have opened the overdue-files form itself, and that form must
                // be showing.
                Assert.Equal("FileExaming.FrmOutDate", screen.GetType().FullName);
                Assert.True(screen.Visible);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void OverdueFilesListAWorkListOfAnUnregisteredProject()
        {
            UseLocalServer();
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // OFPROJECT 09 gives the work list the unregistered project this test relies on;
            // ALLFINISH 0 leaves the list unfinished, and its list number L-9 identifies its row.
            Sql("INSERT INTO BIZ_PRJ_WORKMANAG (ID, MNGCODE, LISTCODE, LISTNAME, LISTNUM, OFPROJECT, FIRSTDATE, PERIOD, ALLFINISH, LATENUM) VALUES ('w9', '0901', '01', '监理规划', 'L-9', '09', '2020-01-01', 30, 0, 0)");
            DataTable item = Rows("select SYS_SOLCONTENT.ID from SYS_SOLCONTENT join SYS_SOLFORLDR on SYS_SOLFORLDR.CODE = SYS_SOLCONTENT.OFFOLDER where SYS_SOLFORLDR.NAME = '工程项目' and SYS_SOLCONTENT.DESCRIPTION = '逾期未报文件'");
            Form screen = Assert.IsAssignableFrom<Form>(Agent.OpenRuntime(item.Rows[0][0].ToString()));
            try
            {
                ListView list = (ListView)screen.Controls.Find("listView", true)[0];
                // Exactly one row must appear: its first column, for the project, is empty, and
                // its second column holds the list number L-9.
                ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                Assert.Equal("", row.Text);
                Assert.Equal("L-9", row.SubItems[1].Text);
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
