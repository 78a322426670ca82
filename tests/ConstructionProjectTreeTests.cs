/*
 * 125's 建设项目管理 opens on its 建设项目列表 tree, and a template dropped on a node of that tree is filed
 * on the node (ExcuteInvokeEx's drop), and a section dropped on its sibling takes its place in the stored
 * order; 017's 资源管理 opens no menu on the top node of its template tree. A template whose deletion is
 * declined keeps its node; a K value typed with no metres is not filed; 结构上传 of a unit sends the
 * templates filed under it, and of a listed template that template; a unit deleted takes the templates
 * filed on it and their data; a delete is reported done.
 * On a copy of the template database in local-service mode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using WelnoZo.Classes;
using Xunit;
using static Cyroto.Tests.LocalServer;
using static Cyroto.Tests.ProjectWorkbenchTests;

namespace Cyroto.Tests
{
    /// <summary>
    /// Tests of the construction-project tree screen, run against a local server with rows put
    /// straight into the database: each test opens a screen or builds a small tree, acts on it
    /// through event handlers or service calls, and then reads the stored rows back to check the
    /// result. The handlers run in place of real mouse actions, so node positions come from Center
    /// and message boxes are closed or answered by delegates passed to ReportTests.ClosingMessages.
    /// The two upload tests share the Unit and Sent helpers. Unit builds the tree and logs in to
    /// the server at the fixture's address, and Sent reads back what reached that server.
    /// </summary>
    [Collection("Server")]
    public class ConstructionProjectTreeTests : IClassFixture<MessageHost>
    {
        /// <summary>
        /// The one fixture instance xUnit shares across this class's tests; only Unit reads it, for
        /// the address the uploads log in to.
        /// </summary>
        private readonly MessageHost Host;

        /// <summary>
        /// xUnit passes the class fixture here, so every test instance gets the same host.
        /// </summary>
        public ConstructionProjectTreeTests(MessageHost host)
        {
            Host = host;
        }

        /// <summary>
        /// Gives the screen point at the middle of a node's bounds. Drag event coordinates are
        /// screen coordinates, so the tree-relative midpoint is converted through the node's
        /// TreeView. For example, bounds of X=10, Y=20, W=40, H=16 give the client point (30, 28)
        /// before conversion. The node must belong to a TreeView, or node.TreeView is null.
        /// </summary>
        internal static Point Center(TreeNode node)
        {
            Rectangle r = node.Bounds;
            return node.TreeView.PointToScreen(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
        }

        [Fact]
        public void ProjectManagerOpensOnItsProjectTreeAndFilesATemplateDroppedOnANode()
        {
            // Each test puts its own rows in and reads them back without clearing them afterwards.
            UseLocalServer();
            // Section C1 belongs to project P1 through JSXMID, so it shows beneath PrjOne in the
            // tree.
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC) VALUES ('P1', '01', 'PrjOne')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C1', '01', 'Sec1', 'P1')");
            ControlBase screen = OpenFromMenu("建设项目管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            Assert.Equal("建设项目列表", tree.Nodes[0].Text);
            Assert.Equal("PrjOne", tree.Nodes[0].Nodes[0].Text);
            TreeNode section = Find(tree.Nodes, "Sec1");

            // A template node of another tree dropped on the section, named in the name dialog.
            TreeView sheets = new TreeView();
            // The template sits in a separate TreeView, so the drop arrives from outside the
            // project tree.
            TreeNode template = sheets.Nodes.Add("SheetOne");
            // The drop handler reads the Selection tag: its ID is checked below as PRJMODE, and
            // the section's ID as PRJSORT.
            template.Tag = new Selection() { ID = "M1", TypeFlag = "@TEMPLET" };
            Point p = Center(section);
            // Key state 0 means no modifier keys; both the allowed and the current effect are
            // Move.
            DragEventArgs e = new DragEventArgs(new DataObject(template), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move);
            // The form delegate confirms only the name dialog; any other form is left to
            // ClosingMessages.
            var messages = ReportTests.ClosingMessages(delegate { Call(tree, "OnDragDrop", e); }, delegate (Form f)
            {
                // The dialog is matched by its runtime type name and closed by setting
                // DialogResult to OK.
                if (f.GetType().Name == "NameDialog") f.DialogResult = DialogResult.OK;
            });
            Assert.Empty(messages);
            // The filed row carries the dropped node's text as MODE and is typed @CONTANCT for a
            // section. Rows[0] throws if nothing was filed.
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
            // Sec1 (C1, code 01) is dropped at the centre of Sec2 (C2, code 02).
            DragEventArgs e = new DragEventArgs(new DataObject(Find(tree.Nodes, "Sec1")), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move);
            Assert.Empty(ReportTests.ClosingMessages(delegate { Call(tree, "OnDragDrop", e); }));
            // After the move Sec2 is first (DISPINDEX "0") and Sec1 second ("1"); the column comes
            // back as text, so strings are compared.
            Assert.Equal("0", Rows("select DISPINDEX from BIZ_RWY_CONTANCT where ID = 'C2'").Rows[0][0]);
            Assert.Equal("1", Rows("select DISPINDEX from BIZ_RWY_CONTANCT where ID = 'C1'").Rows[0][0]);
            screen.FindForm().Close();
        }

        [Fact]
        public void ResourceManagerOpensNoMenuOnTheTopNodeOfItsTemplateTree()
        {
            UseLocalServer();
            Form manager = CallBiz("e4a7c1d0-0000-4000-8005-000000000002");
            // The form is shown and its messages pumped, so its tree is filled and laid out before
            // node bounds are read.
            manager.Show();
            Application.DoEvents();
            TreeView tree = (TreeView)Field(manager, "RightTree");
            // The real cursor is moved over the top node, because the Opening call below is given
            // no position of its own.
            Cursor.Position = Center(tree.Nodes[0]);
            CancelEventArgs e = new CancelEventArgs();
            // OnOpening is protected and is called by reflection; a handler that refuses the menu
            // sets Cancel.
            Call(tree.ContextMenuStrip, "OnOpening", e);
            Assert.True(e.Cancel);
            manager.Close();
        }

        [Fact]
        public void TemplateWhoseDeletionIsDeclinedKeepsItsNode()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE) VALUES ('M1', '0001', 'SheetOne')");
            TreeView tree = new TreeView();
            // The node is selected so that DelMode, given the tree, acts on this template.
            tree.Nodes.Add("SheetOne").Tag = new Selection() { ID = "M1", TypeFlag = "@TEMPLET" };
            tree.SelectedNode = tree.Nodes[0];
            // 删除模板: yes to deleting it, no when told that its data go too
            int asked = 0;
            // DelMode is called on a fresh instance with two empty trees; only the tree passed to
            // it holds the node. The third delegate answers Yes to the first question and No to
            // every later one, so the deletion is agreed and then declined.
            ReportTests.ClosingMessages(delegate { new ExcuteInvokeEx(new TreeView(), new TreeView()).DelMode(tree); },
                null, delegate { return asked++ == 0 ? DialogResult.Yes : DialogResult.No; });
            // Both the node and the M1 row must survive the declined second question.
            Assert.Equal(1, tree.Nodes.Count);
            Assert.Equal(1, Rows("select ID from BIZ_CDR_PRJMODE where ID = 'M1'").Rows.Count);
        }

        [Fact]
        public void StartStakeTypedWithNoMetresIsNotFiled()
        {
            UseLocalServer();
            // The project already has a start stake of 12.5 and an end stake of 15.2.
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC, KSZH, JSZH) VALUES ('P1', '01', 'PrjOne', '12.5', '15.2')");
            WelnoZo.Controls.ctlProperty_JSXM panel = new WelnoZo.Controls.ctlProperty_JSXM();
            // RelationNode ties the panel to project P1, whose row an edit would change.
            panel.RelationNode = new TreeNode("PrjOne") { Tag = new Selection() { ID = "P1", TypeFlag = "@PRJ" } };
            // Setting Text raises the text-changed handling with "K13+", which has nothing after
            // the plus sign.
            ReportTests.ClosingMessages(delegate { panel.Controls["txtBegin_Show"].Text = "K13+"; });
            // KSZH still holds its first value, so nothing was filed.
            Assert.Equal("12.5", Rows("select KSZH from BIZ_RWY_PROJECT where ID = 'P1'").Rows[0][0]);
        }

        /// <summary>
        /// The project tree down to a unit, with a template filed on a division of the unit
        /// </summary>
        private TreeNode Unit()
        {
            // Builds a chain of rows, each linked to the one above: P1, C1 through JSXMID, S1
            // through HTID, U1 through ZYGCID and D1 through DWGCID.
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC) VALUES ('P1', '01', 'PrjOne')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C1', '01', 'Sec1', 'P1')");
            Sql("INSERT INTO BIZ_RWY_SPECIAL (ID, CODE, DESCRIPTION, HTID) VALUES ('S1', '0101', 'SpecA', 'C1')");
            Sql("INSERT INTO BIZ_RWY_UNITPRJ (ID, CODE, DESCRIPTION, ZYGCID) VALUES ('U1', '010101', 'UnitA', 'S1')");
            Sql("INSERT INTO BIZ_RWY_DEPT (ID, CODE, DESCRIPTION, DWGCID) VALUES ('D1', '01010101', 'DeptA', 'U1')");
            // Template R1 is filed on division D1, one level below the unit, so an upload of the
            // unit must reach it through the database.
            Sql("INSERT INTO BIZ_RWY_PROJECT_USEDREPORT (ID, CODE, MODE, PRJMODE, PRJSORT, TYPEFLAG) VALUES ('R1', '0001', 'SheetOne', 'M1', 'D1', '@DEPT')");
            // Each pass adds a node under the previous one, with the ID as its text, so node ends
            // as the U1 node under P1, C1 and S1. No D1 node is built.
            TreeNode node = null;
            TreeView tree = new TreeView();
            TreeNodeCollection nodes = tree.Nodes;
            foreach (string[] n in new[] { new[] { "P1", "@PRJ" }, new[] { "C1", "@CONTANCT" }, new[] { "S1", "@SPECIAL" }, new[] { "U1", "@UNIT" } })
            {
                node = nodes.Add(n[0]);
                node.Tag = new Selection() { ID = n[0], TypeFlag = n[1] };
                nodes = node.Nodes;
            }
            // The login targets the fixture host, so Sent can query what the upload delivered
            // there.
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Host.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            return node;
        }

        private static string[] Sent(string sql)
        {
            // The query runs on the remote server rather than locally. The cast gives null for any
            // other return type, and sent.Rows then throws.
            DataTable sent = Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
            // ToList copies the matching forms first, because closing them changes
            // Application.OpenForms while it is being read.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is Cyroto.Service.UpDownLoaderUI).ToList())
                f.Close();
            // Only the first column of each row is returned, as strings.
            return sent.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
        }

        [Fact]
        public void StructureUploadOfAUnitSendsTheTemplatesFiledUnderIt()
        {
            UseLocalServer();
            TreeNode unit = Unit();
            Assert.Empty(ReportTests.ClosingMessages(delegate { new UpDownLoaderClassEx().LiftStructUpTable(unit); }));
            // Exactly one row must have arrived for D1, namely R1.
            Assert.Equal(new[] { "R1" }, Sent("select ID from BIZ_RWY_PROJECT_USEDREPORT where PRJSORT = 'D1'"));
        }

        [Fact]
        public void StructureUploadOfAListedTemplateSendsThatTemplate()
        {
            UseLocalServer();
            TreeNode unit = Unit();
            // R2 is filed directly on the unit, beside the template already on its division.
            Sql("INSERT INTO BIZ_RWY_PROJECT_USEDREPORT (ID, CODE, MODE, PRJMODE, PRJSORT, TYPEFLAG) VALUES ('R2', '0002', 'SheetTwo', 'M2', 'U1', '@UNIT')");
            // The list item's Tag holds the local R2 row, which the two-argument upload is given.
            ListViewItem item = new ListViewItem("SheetTwo") { Tag = Rows("select * from BIZ_RWY_PROJECT_USEDREPORT where ID = 'R2'").Rows[0] };
            Assert.Empty(ReportTests.ClosingMessages(delegate { new UpDownLoaderClassEx().LiftStructUpTable(unit, item); }));
            // Only R2 is queried; the assertion does not check whether R1 was sent too.
            Assert.Equal(new[] { "R2" }, Sent("select ID from BIZ_RWY_PROJECT_USEDREPORT where ID = 'R2'"));
        }

        [Fact]
        public void UnitDeletedTakesTheTemplatesFiledOnItAndTheirData()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC) VALUES ('P1', '01', 'PrjOne')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C1', '01', 'Sec1', 'P1')");
            Sql("INSERT INTO BIZ_RWY_SPECIAL (ID, CODE, DESCRIPTION, HTID) VALUES ('S1', '0101', 'SpecA', 'C1')");
            Sql("INSERT INTO BIZ_RWY_UNITPRJ (ID, CODE, DESCRIPTION, ZYGCID) VALUES ('U1', '010101', 'UnitA', 'S1')");
            Sql("INSERT INTO BIZ_RWY_PROJECT_USEDREPORT (ID, CODE, MODE, PRJMODE, PRJSORT, TYPEFLAG) VALUES ('R2', '0002', 'SheetTwo', 'M2', 'U1', '@UNIT')");
            // Data row A1 points at template R2 through SCPT, so it is deleted along with R2.
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, SCPT) VALUES ('A1', 'SheetTwo', 'R2')");
            ControlBase screen = OpenFromMenu("建设项目管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            tree.SelectedNode = Find(tree.Nodes, "UnitA");
            // Every message box is answered OK, including the delete confirmation.
            ReportTests.ClosingMessages(delegate { Call(screen, "DeleteProject"); }, null, delegate { return DialogResult.OK; });
            Assert.Equal(0, Rows("select ID from BIZ_RWY_UNITPRJ where ID = 'U1'").Rows.Count);
            Assert.Equal(0, Rows("select ID from BIZ_RWY_PROJECT_USEDREPORT where ID = 'R2'").Rows.Count);
            Assert.Equal(0, Rows("select ID from BIZ_CDR_PRJDATA where ID = 'A1'").Rows.Count);
            screen.FindForm().Close();
        }

        [Fact]
        public void DeletionIsReportedDoneThoughNoRowIsLeftToStamp()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_RWY_PROJECTTYPE (ID, CODE, DESCRIPTION) VALUES ('T1', '0001', 'RailA')");
            bool done = false;
            // The LIKE pattern matches T1's code 0001. ExecSql's bool result is kept to check
            // below, and no message may appear.
            Assert.Empty(ReportTests.ClosingMessages(delegate { done = WelnoZo.SQL.ExecSql("Delete BIZ_RWY_PROJECTTYPE where Code like '0001%' ", WelnoZo.SQL.ExecType.Delete, "BIZ_RWY_PROJECTTYPE", ""); }));
            Assert.True(done);
            Assert.Equal(0, Rows("select ID from BIZ_RWY_PROJECTTYPE where ID = 'T1'").Rows.Count);
        }
    }
}
