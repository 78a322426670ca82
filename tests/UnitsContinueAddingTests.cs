/*
 * 单位部门信息 (031) as the start page opens it, on a copy of the template database in local-service mode: the
 * record dialog's 继续添加 files the second unit under the next code of the column's scheme (DISPTYPE CODE).
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Sharing the "Server" collection makes xUnit run this class one test at a time with every
    /// other class in that collection, never in parallel with them.
    /// </summary>
    [Collection("Server")]
    public class UnitsContinueAddingTests
    {
        /// <summary>
        /// Each button directly on the dialog whose caption starts with Text gets a click queued
        /// with BeginInvoke, so the click runs only after the current handler has returned; nested
        /// buttons are not searched, and several matching buttons would all be clicked.
        /// </summary>
        private static void Press(Form Dialog, string Text)
        {
            foreach (Control c in Dialog.Controls)
                if (c is Button && c.Text.StartsWith(Text))
                    Dialog.BeginInvoke(new MethodInvoker(((Button)c).PerformClick));
        }

        /// <summary>
        /// The handler below uses this check to leave the record dialog alone while a message box
        /// is over it.
        /// </summary>
        private static bool MessageShown()
        {
            foreach (Form f in Application.OpenForms)
                if (f.GetType().FullName.Contains("MessageBox")) return true;
            return false;
        }

        [Fact]
        public void UnitsContinueAddingGivesTheNextCode()
        {
            UseLocalServer();
            // The parent unit 工程部 has code 01, so units added under it are expected to get 0101
            // and then 0102.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_ORGINFO (ID, CODE, DEPNAME) VALUES ('O1', '01', '工程部')");
            ListMainForm screen = (ListMainForm)CallBiz("FA70B939-BCF3-4cc5-B69E-4ED33DE25881");
            try
            {
                screen.Show();
                Application.DoEvents();
                TreeNode node = Find(screen.treeView1.Nodes, "工程部");
                // The click handler and then the double-click handler are called directly, as a
                // user's clicks on the node would call them.
                screen.treeView1_NodeMouseClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                // step counts the record dialog's usable appearances: at 1 it types 一号 and presses
                // 添加, at 2 it types 二号 and presses 继续添加, and at 3 it presses 取消, so the run ends
                // after exactly two saves, each giving one 添加成功!.
                int step = 0;
                Assert.Equal(new[] { "添加成功!", "添加成功!" }, ReportTests.ClosingMessages(screen.ShowAdd, delegate (Form f)
                {
                    // Other forms are ignored, and nothing is counted while a message is shown, so
                    // a step only acts once the dialog is ready for input again.
                    if (!(f is FrmInsertOrUpdate) || MessageShown()) return;
                    step++;
                    if (step == 3)
                    {
                        Press(f, "取消");
                        return;
                    }
                    // The name box is searched for recursively because it may sit inside a nested
                    // container.
                    f.Controls.Find("ed_DEPNAME", true)[0].Text = step == 1 ? "一号" : "二号";
                    Press(f, step == 1 ? "添加" : "继续添加");
                }));
            }
            finally
            {
                screen.Dispose();
            }
            // The seeded parent is excluded, so only the two added units remain; codes 0101 and
            // 0102 show that 继续添加 took the code after the first one under parent 01.
            DataTable rows = Rows("select CODE, DEPNAME from BIZ_CDR_ORGINFO where ID <> 'O1' order by DEPNAME");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(new object[] { "0101", "一号" }, rows.Rows[0].ItemArray);
            Assert.Equal(new object[] { "0102", "二号" }, rows.Rows[1].ItemArray);
        }
    }
}
