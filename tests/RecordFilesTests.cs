/*
 * The record dialogs (182's DlgSaveBasic) of the safety screens and of 逾期未报文件, run as a user runs them:
 * a document picked in 安全会议's (013) file field is kept as the shipped dictionary says (a file, not a
 * picture) and 打开文件 opens it again; 更新选中行 shows the edit in the list at once, and the cell editor the
 * user's click left open keeps it; in 034's 逾期未报 a save refused for a wrong value stays open, and the
 * corrected save files its row once.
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
using SafeManager.Common;
using WinWordBase;
using Xunit;
using static Cyroto.Tests.LocalServer;
using GridControl = IS.VELVETO.WinUI.DataExpress.Grid.GridControl;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class RecordFilesTests
    {
        /// <summary>
        /// The ID passed to CallBiz in OpenMeetings. The form it returns is cast to
        /// TreeGridMainForm, so the cast fails if it opens any other form type.
        /// </summary>
        private const string SafeMeeting = "40FABF60-7D4A-4a6e-BE17-6522842E662C";

        /// <summary>
        /// Walks the control tree depth first and yields each control before its children, so a
        /// search finds controls nested at any depth, such as the editor's button or the file
        /// dialog's combo box. Parent itself is not yielded.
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
        /// 安全会议 on the category 例会, double-clicked as the user does
        /// </summary>
        private static TreeGridMainForm OpenMeetings()
        {
            // Seeded before the screen is created, so the tree that OpenMeetings then searches
            // holds 例会.
            Sql("INSERT INTO BIZ_SAF_INDEX (ID, CODE, DESCRIPTION) VALUES ('a6b60000-0000-4000-8000-000000000001', '01', '例会')");
            TreeGridMainForm screen = (TreeGridMainForm)CallBiz(SafeMeeting);
            screen.Show();
            Application.DoEvents();
            // Looks only at the second level of the tree, the children of each root node. Single
            // throws if 例会 is missing there or appears more than once.
            TreeNode node = screen.treeView1.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "例会");
            // The click comes before the double-click, with click counts 1 and 2, the order a
            // mouse delivers them in. The handlers are called directly, not through mouse input.
            screen.treeView1_NodeMouseClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
            screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
            return screen;
        }

        [Fact]
        public void MeetingDocumentIsKeptAsAFileAndOpensAgain()
        {
            UseLocalServer();
            // Mono's file dialog opens on the desktop folder and refuses any file while that folder is missing
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // A unique name in the temp folder, so repeated runs never reuse a file. The finally
            // block deletes it.
            string rtf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rtf");
            // The text "Minutes Alpha" is the marker that the word form must show after the file
            // is opened again.
            File.WriteAllText(rtf, @"{\rtf1\ansi Minutes Alpha\par}");
            TreeGridMainForm screen = OpenMeetings();
            // Add returns false for an object already recorded. This limits each branch below to
            // one action per form; the last branch instead records the dialog's first child.
            HashSet<object> answered = new HashSet<object>();
            try
            {
                // Empty means ClosingMessages returned no message for the whole add flow,
                // including picking the file and saving.
                Assert.Empty(ReportTests.ClosingMessages(delegate { screen.ShowAdd(); }, delegate (Form f)
                {
                    if (f is DlgSaveBasic && answered.Add(f))
                    {
                        // First sight of the add dialog: set the place, then press the file
                        // editor's only button.
                        f.Controls.Find("editorPLACE", true)[0].Text = "一号楼";
                        BizCommonButtonEditor file = (BizCommonButtonEditor)f.Controls.Find("editorADDEDFILE", true)[0];
                        // Queued with BeginInvoke, so the press runs after this callback returns
                        // rather than inside it. Single throws unless the editor holds exactly one
                        // button.
                        f.BeginInvoke(new MethodInvoker(All(file).OfType<Button>().Single().PerformClick));
                    }
                    else if (f.GetType().DeclaringType == typeof(CommonDialog) && answered.Add(f))
                    {
                        // the user types the file's path in the file dialog and presses Open
                        All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = rtf;
                        // The Open button is found by its text and, like the other presses, queued
                        // to run after the callback.
                        f.BeginInvoke(new MethodInvoker(All(f).OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick));
                    }
                    else if (f is DlgSaveBasic && f.Controls.Find("editorADDEDFILE", true)[0].Text != "" && answered.Add(f.Controls[0]))
                    {
                        // The add dialog is back with the file field filled. The dialog itself is
                        // already in answered, so its first child is recorded instead, and the
                        // dialog is saved exactly once.
                        f.BeginInvoke((MethodInvoker)delegate { ((DlgSaveBasic)f).btnOk_Click(null, EventArgs.Empty); });
                    }
                }));

                // ShowFile must open exactly one WordBaseForm, and showing it must raise no
                // message.
                Assert.Empty(ReportTests.ClosingMessages(screen.ShowFile));
                WordBaseForm word = Application.OpenForms.OfType<WordBaseForm>().Single();
                // The marker from the temp file shows that the stored bytes came back as the same
                // document.
                Assert.Contains("Minutes Alpha", All(word).OfType<RichTextBox>().Single().Text);
                word.Close();
            }
            finally
            {
                screen.Dispose();
                File.Delete(rtf);
            }
        }

        [Fact]
        public void MeetingEditShowsInTheListAtOnce()
        {
            UseLocalServer();
            // OFTYPE '01' matches the CODE of the category seeded in OpenMeetings, so this row is
            // listed under 例会.
            Sql("INSERT INTO BIZ_SAF_MEETING (ID, PLACE, MOTIF, OFTYPE) VALUES ('a6b60000-0000-4000-8000-000000000002', '一号楼', '消防', '01')");
            TreeGridMainForm screen = OpenMeetings();
            try
            {
                // the user's click on the row opens its cell's editor, and the editor is still open after the dialog
                GridControl grid = (GridControl)Field(screen, "gridControl1");
                DataGridView cells = (DataGridView)Field(grid, "Grid");
                // Leaves the first row's PLACE cell in edit mode before UpdateData opens its
                // dialog, as a user's click would.
                cells.CurrentCell = cells.Rows[0].Cells["PLACE"];
                cells.BeginEdit(true);
                Assert.Empty(ReportTests.ClosingMessages(screen.UpdateData, delegate (Form f)
                {
                    DlgSaveBasic dialog = f as DlgSaveBasic;
                    // Tag marks the dialog as handled, so other forms and a second sight of the
                    // same dialog are skipped.
                    if (dialog == null || dialog.Tag != null) return;
                    dialog.Tag = 1;
                    dialog.Controls.Find("editorPLACE", true)[0].Text = "二号楼";
                    dialog.btnOk_Click(null, EventArgs.Empty);
                }));

                // The bound table holds the new place as soon as the dialog returns.
                Assert.Equal("二号楼", ((DataTable)grid.DataSource).Rows[0]["PLACE"]);
                // Moving to MOTIF ends the edit that was still open, and DoEvents lets the grid
                // process it. The place must still read 二号楼, so the open editor did not write its
                // old text back.
                cells.CurrentCell = cells.Rows[0].Cells["MOTIF"];
                Application.DoEvents();
                Assert.Equal("二号楼", ((DataTable)grid.DataSource).Rows[0]["PLACE"]);
                // The database row changed too, not only the grid.
                Assert.Equal("二号楼", Rows("select PLACE from BIZ_SAF_MEETING").Rows[0][0]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void OverdueSaveRefusedForAWrongValueFilesTheCorrectedRowOnce()
        {
            UseLocalServer();
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // MNGCODE '0101' is the value the filed row's WORKLIST must carry. LATENUM starts at 0
            // and must read 1 after one row is filed.
            Sql("INSERT INTO BIZ_PRJ_WORKMANAG (ID, MNGCODE, LISTCODE, LISTNAME, LISTNUM, OFPROJECT, FIRSTDATE, PERIOD, ALLFINISH, LATENUM, FILESCORE) VALUES ('a6b60000-0000-4000-8000-000000000003', '0101', '01', '监理规划', 'L-1', '01', '2020-01-01', 30, 0, 0, '10')");
            // Finds the screen's ID through its folder and description. Rows[0] throws if no such
            // row exists.
            DataTable item = Rows("select SYS_SOLCONTENT.ID from SYS_SOLCONTENT join SYS_SOLFORLDR on SYS_SOLFORLDR.CODE = SYS_SOLCONTENT.OFFOLDER where SYS_SOLFORLDR.NAME = '工程项目' and SYS_SOLCONTENT.DESCRIPTION = '逾期未报文件'");
            Form screen = Assert.IsAssignableFrom<Form>(Agent.OpenRuntime(item.Rows[0][0].ToString()));
            try
            {
                ListView list = (ListView)Field(screen, "listView");
                // btnAudit_Click acts on the selected item, so the first one is selected first.
                list.Items[0].Selected = true;
                List<string> refused = new List<string>();
                List<string> messages = ReportTests.ClosingMessages(delegate { Call(screen, "btnAudit_Click", screen, EventArgs.Empty); }, delegate (Form f)
                {
                    DlgSaveBasic dialog = f as DlgSaveBasic;
                    if (dialog == null) return;
                    Control access = dialog.Controls.Find("editorISACCESS", true)[0];
                    // First sight: "yes" is typed for a number, and the save throws
                    // ArgumentException, which is caught here. The next sight still reads "yes"
                    // and is corrected to 1 and saved. Any later sight matches neither branch and
                    // is left alone.
                    if (refused.Count == 0)
                    {
                        // the user types text for a number: the save throws, the program shows the error
                        access.Text = "yes";
                        try { dialog.btnOk_Click(null, EventArgs.Empty); }
                        catch (ArgumentException e) { refused.Add(e.Message); }
                    }
                    else if (access.Text == "yes")
                    {
                        access.Text = "1";
                        dialog.btnOk_Click(null, EventArgs.Empty);
                    }
                });

                // Exactly one refusal, no message left for ClosingMessages, and exactly one filed
                // row. So the refused save wrote nothing and the corrected save filed once.
                Assert.Single(refused);
                Assert.Empty(messages);
                DataTable filed = Rows("select WORKLIST, ISACCESS from BIZ_PRJ_EXAMINE");
                Assert.Equal(1, filed.Rows.Count);
                Assert.Equal("0101", filed.Rows[0]["WORKLIST"]);
                Assert.Equal(1, Convert.ToInt32(filed.Rows[0]["ISACCESS"]));
                // LATENUM went from 0 to 1 for the single filed row.
                Assert.Equal(1, Convert.ToInt32(Rows("select LATENUM from BIZ_PRJ_WORKMANAG").Rows[0][0]));
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
