/*
 * The work-list picker and 修改 of 清单管理 (120) and the data collect screen (135): each test runs a job
 * through the screen the start page opens, on a copy of the template database in local-service mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SheetDesign;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS.Dialogs;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class WorkListAndDataCollectTests
    {
        /// <summary>
        /// Returns the most recently listed open form whose full type name is
        /// WorkListManage.SelectForm, so a picker opened later wins over one still open, and
        /// returns null when no picker is open.
        /// </summary>
        private static Form Picker()
        {
            Form last = null;
            foreach (Form f in Application.OpenForms)
                if (f.GetType().FullName == "WorkListManage.SelectForm") last = f;
            return last;
        }

        [Fact]
        public void WorkListPickerFilesATickedItemOnceAndTicksItOnReopening()
        {
            UseLocalServer();
            // Adds a second item next to 监理规划 so the picker has one item that stays unticked; its
            // LISTCODE 0101 is the same code the filed row's MNGCODE is checked against below.
            Sql("INSERT INTO BIZ_PRJ_WORKSTRUST (ID, LISTCODE, LISTNAME) VALUES ('s2', '0101', '监理细则')");
            ListMainForm screen = (ListMainForm)CallBiz("9C3C607D-5764-4419-85F6-AC9B4D31B51B");
            try
            {
                screen.Show();
                Application.DoEvents();
                TreeNode project = Find(screen.treeView1.Nodes, "示例工程");
                // Calls the node click handler directly with a left click so the project is the
                // current node before ShowAdd opens the picker.
                screen.treeView1_NodeMouseClick(screen.treeView1, new TreeNodeMouseClickEventArgs(project, MouseButtons.Left, 1, 0, 0));
                screen.ShowAdd();
                Form picker = Picker();
                // The tree is read from the picker's TreeView field each time rather than held in
                // a local variable.
                Find(((TreeView)Field(picker, "TreeView")).Nodes, "监理规划").Checked = true;
                Find(((TreeView)Field(picker, "TreeView")).Nodes, "监理细则").Checked = false;
                // 完成 twice: the second finds the row filed by the first
                for (int i = 0; i < 2; i++)
                    Assert.Equal(new[] { "保存成功!" }, ReportTests.ClosingMessages(delegate { Call(picker, "toolStripOk_Click", null, EventArgs.Empty); }));
                // Two presses of 完成 must still leave exactly one filed row for 0101 under list 01,
                // so a second save must not insert a duplicate.
                Assert.Equal(1, Rows("select * from BIZ_PRJ_WORKMANAG where MNGCODE = '0101' and LISTCODE = '01'").Rows.Count);
                picker.Close();
                // The picker is reopened to check that the ticks are rebuilt from the filed rows,
                // not carried over in the closed form.
                screen.ShowAdd();
                picker = Picker();
                Assert.True(Find(((TreeView)Field(picker, "TreeView")).Nodes, "监理规划").Checked);
                Assert.False(Find(((TreeView)Field(picker, "TreeView")).Nodes, "监理细则").Checked);
                picker.Close();
            }
            finally
            {
                // Closing in finally keeps a failed assertion from leaving the screen open for the
                // next test in the Server collection.
                screen.Close();
            }
        }

        /// <summary>
        /// 清单管理: 修改 on the first row, then the second row chosen by keyboard and 修改 again (each edit form closed unsaved)
        /// </summary>
        [Fact]
        public void WorkListUpdateEditsTheRowChosenNext()
        {
            UseLocalServer();
            // Two rows with distinct IDs, so the expected order of edited IDs can only match if
            // each 修改 acts on its own row.
            Sql("INSERT INTO BIZ_PRJ_WORKMANAG (ID, MNGCODE, LISTCODE, LISTNAME, OFPROJECT) VALUES ('w1', '0101', '01', '监理规划', '01')");
            Sql("INSERT INTO BIZ_PRJ_WORKMANAG (ID, MNGCODE, LISTCODE, LISTNAME, OFPROJECT) VALUES ('w2', '0102', '02', '监理细则', '01')");
            ListMainForm screen = (ListMainForm)CallBiz("9C3C607D-5764-4419-85F6-AC9B4D31B51B");
            try
            {
                screen.Show();
                // LoadAll fills the grid so that row handles 0 and 1 exist before they are
                // focused.
                screen.LoadAll();
                Application.DoEvents();
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView view = (IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView)Field(screen, "gridView1");
                // Each delegate moves the focus before calling UpdateData, which checks that the
                // second edit follows the newly focused row instead of the row from the first
                // edit.
                string[] edited = TreeListScreensTests.EditedRows(
                    delegate { view.FocusedRowHandle = 0; screen.UpdateData(); },
                    delegate { view.FocusedRowHandle = 1; screen.UpdateData(); });

                // The expected IDs are read back from the grid, so the check holds whatever order
                // LoadAll sorts the rows in.
                Assert.Equal(new[] { Convert.ToString(view.GetDataRow(0)["ID"]), Convert.ToString(view.GetDataRow(1)["ID"]) }, edited);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void DataCollectFilesANewSummaryUnderTheNameGiven()
        {
            UseLocalServer();
            Form screen = CallBiz("55C3C4D4-BBBC-4812-BC24-4ECE797001FA");
            try
            {
                screen.Show();
                Application.DoEvents();
                // Assert.Empty means saving shows no message at all; the second delegate fills in
                // the save dialog rather than letting it wait.
                Assert.Empty(ReportTests.ClosingMessages(delegate { Call(screen, "ToolBarSaveMethod"); }, delegate (Form f)
                {
                    DlgSaveBasic dialog = f as DlgSaveBasic;
                    // Tag marks a dialog that has already been handled, so a dialog is filled and
                    // confirmed only once, and forms that are not save dialogs are skipped.
                    if (dialog == null || dialog.Tag != null) return;
                    dialog.Tag = 1;
                    dialog.Controls.Find("editorNAME", true)[0].Text = "月汇总";
                    dialog.btnOk_Click(null, EventArgs.Empty);
                }));
                // Only the first row is read, and the freshly copied database is expected to hold
                // just the summary saved here.
                Assert.Equal("月汇总", Rows("select NAME from BIZ_CDR_DATARPT").Rows[0]["NAME"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// Runs action while each message box it shows is answered with Button and each save dialog is cancelled.
        /// </summary>
        private static void Answering(string Button, MethodInvoker action)
        {
            // With System.Windows.Forms imported, this timer ticks on the UI thread, so it can
            // click buttons while a modal box opened by action is pumping messages.
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                // Both the open forms and their buttons are copied into lists first, because a
                // click can close a form and change Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    foreach (Button b in f.Controls.OfType<Button>().Where(b => b.Text == (f is DlgSaveBasic ? "取消(&C)" : Button)).ToList()) b.PerformClick();
            };
            answer.Start();
            try { action(); }
            finally { answer.Stop(); }
        }

        [Fact]
        public void DataCollectKeepsADesignWhoseSaveIsCancelledAndStartsANewOneWithoutItsCalculations()
        {
            UseLocalServer();
            LayoutBase screen = (LayoutBase)CallBiz("55C3C4D4-BBBC-4812-BC24-4ECE797001FA");
            try
            {
                screen.Show();
                Application.DoEvents();
                // 删除统计 on a cell with no calculation does nothing
                Call(screen, "RemoveComputeMenuItem_Click", null, EventArgs.Empty);
                // The event args type is looked up by name in the screen's own assembly and built
                // with the arguments ("SUM", 1, 1).
                Type args = screen.GetType().Assembly.GetType("DataCollect.SelectCellEventArgs");
                Call(screen, "frmSheet_SelectCell", null, Activator.CreateInstance(args, "SUM", 1, 1));
                // With Yes the screen offers to save, the save dialog is cancelled, and the design
                // with its calculation has to stay, as the next assertion shows.
                Answering("Yes", delegate { Call(screen, "ToolBarNewMethod"); });
                Assert.Equal("SUM(1:1)", screen.Cell.Cell.ActiveSheet.ActiveCell.Note);
                // With No the current design is dropped without saving and a new one starts.
                Answering("No", delegate { Call(screen, "ToolBarNewMethod"); });
                Call(screen, "frmSheet_SelectCell", null, Activator.CreateInstance(args, "MAX", 2, 2));
                // Exactly one <Comput> entry in the sheet's Tag means only the MAX added after the
                // new design is present, so the SUM from the earlier design did not carry over.
                Assert.Equal(1, Regex.Matches((string)screen.Cell.Cell.ActiveSheet.Tag, "<Comput>").Count);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void DataCollectListsAModesFormsOnceWhenTheModeIsSelectedAgain()
        {
            UseLocalServer();
            // The mode row points at the sheet through SHEETID DS1, which gives the mode one form
            // to list.
            Sql("insert into BIZ_CDR_PRJSHEET (ID, CODE, MODE) values ('DS1', '0001', '月报表')");
            Sql("insert into BIZ_CDR_PRJMODE (ID, CODE, MODE, SHEETID) values ('DM1', '0001', '月报模板', 'DS1')");
            LayoutBase screen = (LayoutBase)CallBiz("55C3C4D4-BBBC-4812-BC24-4ECE797001FA");
            try
            {
                screen.Show();
                Application.DoEvents();
                TreeNode mode = Find(screen.TreeViewRight.Nodes, "月报模板");
                // 用户点选两次（代码选中会重载节点）
                for (int i = 0; i < 2; i++)
                    Call(screen, "TreeViewRight_AfterSelect", screen.TreeViewRight, new TreeViewEventArgs(mode, TreeViewAction.ByMouse));
                // After two selections the mode still has one child, so selecting it again must
                // not add its forms a second time.
                Assert.Equal(1, mode.Nodes.Count);
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
