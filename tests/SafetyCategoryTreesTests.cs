/*
 * 管理目录 (117, on 291's TreeMainForm) keeps the safety categories of BIZ_SAF_INDEX from its tree's
 * menu: 添加 files the next code under the chosen node and names it in place, 重命名 renames, 删除
 * deletes a category with those under it. 安全预案 (014) and 质量发布 (066) list a record added under
 * a node at once. Each screen is opened as the start page opens it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Client.ItemManager.TypeTreeSet;
using Cyroto.Services;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Same Server collection as the other screen tests, so these never run alongside them.
    /// </summary>
    [Collection("Server")]
    public class SafetyCategoryTreesTests
    {
        private static void Sql(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        /// <summary>
        /// 右键点节点，按菜单项；Name 非空时在树上输入名称
        /// </summary>
        private static void Menu(TreeMainForm Screen, TreeNode Node, string Item, string Name)
        {
            // Selecting first makes the menu items act on this node.
            Screen.TreeView.SelectedNode = Node;
            foreach (ToolStripItem item in Screen.TreeView.ContextMenuStrip.Items)
                if (item.Text == Item) item.PerformClick();
            if (Name == null) return;
            // The in-place name editor is the visible TextBox among the tree's child controls.
            foreach (Control c in Screen.TreeView.Controls)
                if (c is TextBox && c.Visible) c.Text = Name;
            // false commits the typed text instead of cancelling; it applies to whichever node is
            // selected after the click.
            Screen.TreeView.SelectedNode.EndEdit(false);
        }

        private static List<string> Categories()
        {
            List<string> rows = new List<string>();
            foreach (DataRow row in Rows("select CODE, DESCRIPTION from BIZ_SAF_INDEX order by CODE").Rows)
                rows.Add(row["CODE"] + " " + row["DESCRIPTION"]);
            return rows;
        }

        [Fact]
        public void ManageDirectoryAddsRenamesAndDeletesSafetyCategories()
        {
            UseLocalServer();
            TreeMainForm screen = (TreeMainForm)CallBiz("BCC8221C-9ED0-426e-9C67-4B9D2299CB24");
            screen.Show();
            Application.DoEvents();
            try
            {
                TreeNode top = screen.TreeView.Nodes[0];
                // Each add takes the next code under its parent: 会议 gets 01, 例会 under it 0101, and
                // 预案 02, which is then renamed 法规 and keeps its code.
                Menu(screen, top, "添加", "会议");
                Menu(screen, Find(top.Nodes, "会议"), "添加", "例会");
                Menu(screen, top, "添加", "预案");
                Menu(screen, Find(top.Nodes, "预案"), "重命名", "法规");
                Assert.Equal(new[] { "01 会议", "0101 例会", "02 法规" }, Categories().ToArray());

                // The delete asks for confirmation in a modal box that blocks Menu; this Windows
                // Forms timer still ticks inside that box's message loop and clicks every Yes
                // button on any open form.
                Timer yes = new Timer();
                yes.Interval = 200;
                yes.Tick += delegate
                {
                    List<Button> buttons = new List<Button>();
                    foreach (Form f in Application.OpenForms)
                        foreach (Control c in f.Controls)
                            if (c is Button && c.Text == "Yes") buttons.Add((Button)c);
                    buttons.ForEach(b => b.PerformClick());
                };
                yes.Start();
                // Deleting 会议 must take 例会 (0101) with it, leaving only 02.
                Menu(screen, Find(top.Nodes, "会议"), "删除", null);
                yes.Stop();
                Assert.Equal(new[] { "02 法规" }, Categories().ToArray());
                Assert.Null(Find(top.Nodes, "例会"));
            }
            finally
            {
                // Disposed in finally so a failed assertion does not leave the screen open.
                screen.Dispose();
            }
        }

        /// <summary>
        /// Each case gives the screen's id, a row for its tree node, that node's text, and the name
        /// of the dialog editor to fill.
        /// </summary>
        [Theory]
        [InlineData("95976341-BF51-4205-992F-04200A0B6C16", "INSERT INTO BIZ_SAF_INDEX (ID, CODE, DESCRIPTION) VALUES ('I1', '01', '防汛')", "防汛", "editorNAME")]
        [InlineData("1BEAB268-3FC1-4d5f-9462-0EA6B0798F11", "INSERT INTO BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) VALUES ('S1', '0001', '一标')", "一标", "editorTITLE")]
        public void ScreenListsTheRecordsAddedUnderANode(string BizID, string Node, string NodeText, string Editor)
        {
            UseLocalServer();
            Sql(Node);
            ListMainForm screen = (ListMainForm)CallBiz(BizID);
            screen.Show();
            Application.DoEvents();
            try
            {
                TreeNode node = Find(screen.treeView1.Nodes, NodeText);
                // The node is picked first, so the records added below are filed under it.
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                // One value per add, taken in order.
                Queue<string> values = new Queue<string>(new[] { "甲", "乙" });
                Assert.Empty(ReportTests.ClosingMessages(delegate { screen.ShowAdd(); screen.ShowAdd(); }, delegate (Form f)
                {
                    DlgSaveBasic dialog = f as DlgSaveBasic;
                    // Tag marks a dialog already filled, so the handler fills and confirms each
                    // add dialog only once.
                    if (dialog == null || dialog.Tag != null) return;
                    dialog.Tag = 1;
                    dialog.Controls.Find(Editor, true)[0].Text = values.Dequeue();
                    dialog.btnOk_Click(null, EventArgs.Empty);
                }));

                GridView view = (GridView)typeof(ListMainForm).GetField("gridView1", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(screen);
                // Both records show in the grid right after adding, without reopening the node.
                Assert.Equal(2, view.RowCount);
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
