/*
 * 125's 建设项目管理 opens on its 建设项目列表 tree, and a template dropped on a node of that tree is filed
 * on the node (ExcuteInvokeEx's drop), and a section dropped on its sibling takes its place in the stored
 * order; 017's 资源管理 opens no menu on the top node of its template tree.
 * On a copy of the template database in local-service mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Client;
using Xunit;
using static Cyroto.Tests.LocalServer;
using static Cyroto.Tests.R5Tests;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class Wz2Tests
    {
        internal static Point Center(TreeNode node)
        {
            Rectangle r = node.Bounds;
            return node.TreeView.PointToScreen(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        [Fact]
        public void ProjectManagerOpensOnItsProjectTreeAndFilesATemplateDroppedOnANode()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC) VALUES ('P1', '01', 'PrjOne')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C1', '01', 'Sec1', 'P1')");
            ControlBase screen = OpenFromMenu("建设项目管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            Assert.Equal("建设项目列表", tree.Nodes[0].Text);
            Assert.Equal("PrjOne", tree.Nodes[0].Nodes[0].Text);
            TreeNode section = Find(tree.Nodes, "Sec1");

            // A template node of another tree dropped on the section, named in the name dialog.
            TreeView sheets = new TreeView();
            TreeNode template = sheets.Nodes.Add("SheetOne");
            template.Tag = new Selection() { ID = "M1", TypeFlag = "@TEMPLET" };
            Point p = Center(section);
            DragEventArgs e = new DragEventArgs(new DataObject(template), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move);
            var messages = ReportTests.ClosingMessages(delegate { Call(tree, "OnDragDrop", e); }, delegate (Form f)
            {
                if (f.GetType().Name == "NameDialog") f.DialogResult = DialogResult.OK;
            });
            Assert.Empty(messages);
            Assert.Equal("SheetOne", Rows("select MODE from BIZ_RWY_PROJECT_USEDREPORT where PRJSORT = 'C1' and PRJMODE = 'M1' and TYPEFLAG = '@CONTANCT'").Rows[0][0]);
            screen.FindForm().Close();
        }

        [Fact]
        public void SectionDraggedOntoItsSiblingTakesItsPlaceInTheStoredOrder()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC) VALUES ('P1', '01', 'PrjOne')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C1', '01', 'Sec1', 'P1')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C2', '02', 'Sec2', 'P1')");
            ControlBase screen = OpenFromMenu("建设项目管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");

            // the tree's ItemDrag hands its own node to DoDragDrop, which wraps it as here
            Point p = Center(Find(tree.Nodes, "Sec2"));
            DragEventArgs e = new DragEventArgs(new DataObject(Find(tree.Nodes, "Sec1")), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move);
            Assert.Empty(ReportTests.ClosingMessages(delegate { Call(tree, "OnDragDrop", e); }));
            Assert.Equal("0", Rows("select DISPINDEX from BIZ_RWY_CONTANCT where ID = 'C2'").Rows[0][0]);
            Assert.Equal("1", Rows("select DISPINDEX from BIZ_RWY_CONTANCT where ID = 'C1'").Rows[0][0]);
            screen.FindForm().Close();
        }

        [Fact]
        public void ResourceManagerOpensNoMenuOnTheTopNodeOfItsTemplateTree()
        {
            UseLocalServer();
            Form manager = CallBiz("e4a7c1d0-0000-4000-8005-000000000002");
            manager.Show();
            Application.DoEvents();
            TreeView tree = (TreeView)Field(manager, "RightTree");
            Cursor.Position = Center(tree.Nodes[0]);
            CancelEventArgs e = new CancelEventArgs();
            Call(tree.ContextMenuStrip, "OnOpening", e);
            Assert.True(e.Cancel);
            manager.Close();
        }
    }
}
