/*
 * Single screens run as the start page and the main menu open them, on a copy of the template
 * database in local-service mode: 066 filters on its own table; 129's department tree gives the
 * table and code column and lists a department's people, at the last code level too, and its delete of linked people deletes each one chosen; 025's buttons follow the node that Mono
 * selects before MouseDown; the card and flow designers close and open again with a design
 * surface (the flow designer with its toolbox, function tree, right-click menu and a saved flow
 * the start page reads, and a node whose title holds & read back from its XML); 116 opens, counts
 * and pages its rows; 点名运行 docks beside 点名设计; 097's 资料管理 and 125's 建设项目管理 open from the
 * 工程项目 menu with their project trees.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Client;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Shares xUnit's "Server" collection with the other screen tests, so none of them run in
    /// parallel while they change the static Cache and the local database.
    /// </summary>
    [Collection("Server")]
    public class RunScreensTests
    {
        /// <summary>
        /// Key under which UsePages puts the PageLayout in Cache.CustomCache; each test that sets
        /// it removes it again in a finally block, so later tests open their screens without it.
        /// </summary>
        private const string LayoutKey = "63B5B22C-2063-4079-A238-913B5AA35BF1";

        /// <summary>
        /// Stands in for the main window: each screen goes into a window of its own, as a docked page.
        /// </summary>
        public class PageLayout : WinUILayout
        {
            /// <summary>
            /// Keyed by the Key passed to AddControl, and a second page with the same key replaces
            /// the first entry, so a count of two means two different keys were docked.
            /// </summary>
            public Dictionary<string, Form> Pages = new Dictionary<string, Form>();

            /// <summary>
            /// Ignores the description, icon, dock type and reference key: the control fills a new,
            /// shown form, which lets a test reach the page and check whether closing the screen
            /// disposed it.
            /// </summary>
            public void AddControl(string Key, string Description, Icon icon, ControlBase ToAddControl, LayoutDockType DockType, string ReferenceKey)
            {
                Form page = new Form();
                ToAddControl.Dock = DockStyle.Fill;
                page.Controls.Add(ToAddControl);
                page.Show();
                Pages[Key] = page;
            }

            public bool Contains(string Key, LayoutDockType DockType)
            {
                // Reports no page as present for any key and dock type.
                return false;
            }
        }

        /// <summary>
        /// Runs a statement against the local server's database through the login business object;
        /// the tests use it to seed rows before a screen opens.
        /// </summary>
        private static void Sql(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        private static object Field(object o, string name)
        {
            // GetField with Instance does not return private fields declared on a base class, so
            // the loop climbs from the runtime type up to object and takes the first match.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return f.GetValue(o);
            }
            // No field of that name anywhere in the hierarchy; callers cast the result at once, so
            // a wrong name shows up as a NullReferenceException.
            return null;
        }

        private static DataTable Grid(object screen)
        {
            // Reads the DataSource property by reflection, so the grid control's own type is never
            // named; the cast throws if the source is anything but a DataTable.
            return (DataTable)((Control)Field(screen, "gridControl1")).GetType().GetProperty("DataSource").GetValue(Field(screen, "gridControl1"), null);
        }

        private static void DoubleClick(ListMainForm screen, TreeNode node)
        {
            // Calls the screen's handler directly with the left button and two clicks at 0,0, so
            // the node need not be visible or even belong to the tree.
            screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
        }

        private static PageLayout UsePages()
        {
            PageLayout layout = new PageLayout();
            // Screens opened after this dock their pages into the returned layout instead of a
            // main window.
            Cache.CustomCache[LayoutKey] = layout;
            return layout;
        }

        [Fact]
        public void QualityPublishFiltersItsOwnTableBySection()
        {
            UseLocalServer();
            // Three issues under sections 001, 001001 and 002; picking section 001 must keep the
            // first two and drop the third.
            Sql("INSERT INTO BIZ_MAS_INFOISSUE (ID, CODE, TITLE, OFSUBCT) VALUES ('i1', '01', 'A', '001')");
            Sql("INSERT INTO BIZ_MAS_INFOISSUE (ID, CODE, TITLE, OFSUBCT) VALUES ('i2', '02', 'B', '001001')");
            Sql("INSERT INTO BIZ_MAS_INFOISSUE (ID, CODE, TITLE, OFSUBCT) VALUES ('i3', '03', 'C', '002')");
            ListMainForm screen = (ListMainForm)CallBiz("1BEAB268-3FC1-4d5f-9462-0EA6B0798F11");
            screen.Show();
            // The node is made by hand, not taken from the screen's tree; only its Selection tag,
            // with type flag and code, is set.
            Selection sel = new Selection();
            sel.TypeFlag = "@SUBSCTTREE";
            sel.Code = "001";
            TreeNode node = new TreeNode("一标");
            node.Tag = sel;

            DoubleClick(screen, node);

            // Two rows: the issues under 001 and 001001.
            Assert.Equal(2, Grid(screen).Rows.Count);
            screen.Close();
        }

        [Fact]
        public void PersonnelTreeListsADepartmentsPeopleAndOnePerson()
        {
            UseLocalServer();
            // Department 01 with sub-department 0101 and one person in each, so the department's
            // list has both people and the sub-department's only one.
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('d1', '01', '工程部')");
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('d2', '0101', '一队')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('p1', 'P001', '张三', '01')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('p2', 'P002', '李四', '0101')");
            ListMainForm screen = (ListMainForm)CallBiz("84f3ca4f-146a-493d-83d6-8297e0333b52");
            screen.Show();
            // The first node under the tree's top node is the 工程部 department; its tag must name
            // the table and code column the list is drawn from.
            TreeNode dep = screen.treeView1.Nodes[0].Nodes[0];
            Selection sel = (Selection)dep.Tag;
            Assert.Equal("BIZ_DEP_BASEINFO", sel.Value5);
            Assert.Equal("CODE", sel.Value4);

            DoubleClick(screen, dep);
            // 张三 in 01 and 李四 in 0101.
            Assert.Equal(2, Grid(screen).Rows.Count);
            // First child: sub-department 一队, whose only person is 李四.
            DoubleClick(screen, dep.Nodes[0]);
            Assert.Equal(1, Grid(screen).Rows.Count);
            // Second child: expected to show 张三 alone, as its first grid row.
            DoubleClick(screen, dep.Nodes[1]);
            Assert.Equal("张三", Grid(screen).Rows[0]["NAME"]);
            screen.Close();
        }

        [Fact]
        public void PersonnelTreeListsTheStaffOfADepartmentAtTheLastCodeLevel()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('d1', '01', '工程部')");
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('d2', '0101', '一队')");
            // Three code levels, 01, 0101 and 010101; 李四 is filed at the deepest one.
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('d3', '010101', '一班')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('p1', 'P001', '张三', '01')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('p2', 'P002', '李四', '010101')");
            ListMainForm screen = (ListMainForm)CallBiz("84f3ca4f-146a-493d-83d6-8297e0333b52");
            screen.Show();
            // Top node, then 工程部, 一队 and 一班: four levels down to the department at the last code
            // level.
            TreeNode team = screen.treeView1.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("一班", team.Text);
            DoubleClick(screen, team);
            // Assert.Single fails unless exactly one row is listed, so 张三 in 01 must not show up
            // here.
            Assert.Equal("李四", ((DataRow)Assert.Single(Grid(screen).Rows))["NAME"]);
            screen.Close();
        }

        [Fact]
        public void PersonnelDeleteOfLinkedPeopleDeletesEverySelectedPerson()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('d1', '01', '工程部')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('p1', 'P001', '张三', '01')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('p2', 'P002', '李四', '01')");
            // BIZ_PSN_EDUCATION.NAME refers to the person's code; both people have a row there.
            Sql("INSERT INTO SYS_COLREFS (ID, TABLENAME, COLNAME, REFEDCOLEXP) VALUES ('r1', 'BIZ_PSN_EDUCATION', 'NAME', 'BIZ_PSN_BASEINFO.CODE')");
            // Each person has one education row pointing at their code.
            Sql("INSERT INTO BIZ_PSN_EDUCATION (ID, NAME) VALUES ('e1', 'P001')");
            Sql("INSERT INTO BIZ_PSN_EDUCATION (ID, NAME) VALUES ('e2', 'P002')");
            ListMainForm screen = (ListMainForm)CallBiz("84f3ca4f-146a-493d-83d6-8297e0333b52");
            screen.Show();
            // Lists department 01, which holds both people.
            DoubleClick(screen, screen.treeView1.Nodes[0].Nodes[0]);
            Assert.Equal(2, Grid(screen).Rows.Count);
            ((IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView)Field(screen, "gridView1")).SelectAll();

            // 删除 on both rows, answering Yes to both questions.
            List<string> shown = ReportTests.ClosingMessages(screen.DeleteData, null, delegate { return DialogResult.Yes; });
            // Exactly two messages are expected to have been closed during the delete.
            Assert.Equal(2, shown.Count);
            // Both people go, and with them the education rows that referred to their codes
            // through SYS_COLREFS.
            Assert.Empty(Rows("select CODE from BIZ_PSN_BASEINFO").Rows);
            Assert.Empty(Rows("select NAME from BIZ_PSN_EDUCATION").Rows);
            screen.Close();
        }

        [Fact]
        public void ItemListButtonsFollowTheNodeSelectedBeforeMouseDown()
        {
            UseLocalServer();
            // Fills the client-side table cache from the server before the control is created.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            Cyroto.Projects.Clients.ItemList list = new Cyroto.Projects.Clients.ItemList();
            Form host = new Form();
            host.Controls.Add(list);
            host.Show();
            // Lets the shown form handle pending messages, so the tree has laid out its nodes
            // before their Bounds are read.
            Application.DoEvents();
            TreeView tree = (TreeView)Field(list, "TreeVew_ListTree");
            // Mono selects the pressed node first; the MouseDown that follows brings the buttons.
            tree.SelectedNode = tree.Nodes[0];
            // The press lands 2 pixels inside the node's top-left corner, so a hit test at that
            // point finds the node.
            Rectangle b = tree.Nodes[0].Bounds;
            // The handler is private, so it is found and invoked by reflection with the tree as
            // sender.
            typeof(Cyroto.Projects.Clients.ItemList).GetMethod("TreeVew_ListTree_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(list, new object[] { tree, new MouseEventArgs(MouseButtons.Left, 1, b.X + 2, b.Y + 2, 0) });

            ToolStripItem add = null;
            foreach (ToolStripItem item in list.ToolStrip_Main.Items)
                if ("@ADDPRJ".Equals(item.Tag)) add = item;
            // The add-project button must be both shown and usable for the selected node.
            Assert.True(add.Available && add.Enabled);
            host.Close();
        }

        [Fact]
        public void CardDesignerClosesItsPageAndOpensAgainWithASurface()
        {
            UseLocalServer();
            PageLayout layout = UsePages();
            try
            {
                Form designer = (Form)CallBiz("9F9F6F6A-BC86-4f1c-BD2F-601F3C11D797");
                // The page is looked up by the same id the screen was opened with, since
                // AddControl stores it under that key.
                Form page = layout.Pages["9F9F6F6A-BC86-4f1c-BD2F-601F3C11D797"];
                designer.Close();
                // Closing the designer must take its docked page with it.
                Assert.True(page.IsDisposed);

                designer = (Form)CallBiz("9F9F6F6A-BC86-4f1c-BD2F-601F3C11D797");
                // The reopened designer's inner form must sit inside a parent, so it has been
                // placed on a design surface again.
                Assert.NotNull(((Form)Field(designer, "form")).Parent);
                designer.Close();
            }
            finally
            {
                // Leaves no layout behind for tests that open screens without one.
                Cache.CustomCache.Remove(LayoutKey);
            }
        }

        [Fact]
        public void FlowDesignerHasItsToolsTreeAndMenuAndSavesWhereTheStartPageReads()
        {
            UseLocalServer();
            Form designer = CallBiz("65bf8120-1983-4d64-b07e-fd87fa551acd");
            designer.Show();
            Application.DoEvents();
            // Two toolbox entries, and at least one function under the tree's first node.
            Assert.Equal(2, ((ListBox)Field(designer, "lstToolbox")).Items.Count);
            Assert.NotEqual(0, ((TreeView)Field(designer, "MainTree")).Nodes[0].Nodes.Count);
            // A right click on the design form pops up the menu with 保存.
            ContextMenuStrip menu = (ContextMenuStrip)Field(designer, "Menu_Main");
            // A mouse message for the design form's handle, handed straight to the surface's
            // message filter the way a right click on that form would reach it.
            Message up = Message.Create(((Form)Field(designer, "form")).Handle, 0x0205, IntPtr.Zero, IntPtr.Zero);
            ((IMessageFilter)Field(designer, "surface")).PreFilterMessage(ref up);
            Assert.True(menu.Visible);
            // The save item is found by its Tag, not its text.
            Assert.Contains(menu.Items.Cast<ToolStripItem>(), i => "Save".Equals(i.Tag));
            menu.Close();
            designer.Close();

            // Gets an empty table with SYS_SUBFLOW's columns; the rows below fill it by column
            // position.
            DataTable flows = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", "SYS_SUBFLOW");
            // A node and an arrow of flow 001500010001, each with XML naming the kind of shape it
            // is.
            flows.Rows.Add("n1", null, "合同签订", "001500010001", null, "<msg><name>Node</name></msg>");
            flows.Rows.Add("a1", "", "", "001500010001", null, "<msg><name>Arrowhead</name></msg>");
            // SaveFlow is expected to return 1 for the flow saved.
            Assert.Equal(1, Agent.CallService("Cyroto.BO.LoginBO.dll", "SaveFlow", "001500010001", flows));
            DataTable saved = BizCommon.GetFlows("001500010001").Tables[0];
            // The start page's reader must give back both rows, in the order they were added.
            Assert.Equal(new object[] { "n1", "a1" }, saved.Rows.Cast<DataRow>().Select(r => r["ID"]).ToArray());
        }

        [Fact]
        public void FlowNodeWithAnAmpersandInItsTitleComesBackFromItsXml()
        {
            // No server is needed: one node is written to XML and read into a second node.
            Arrowhead.ucNode node = new Arrowhead.ucNode();
            node.nodeTitle = "R&D";
            Arrowhead.ucNode back = new Arrowhead.ucNode();
            // Copying the XML between nodes must show no message; an & left unescaped would make
            // the XML unreadable.
            Assert.Empty(ReportTests.ClosingMessages(delegate { back.XmlDoc = node.XmlDoc; }));
            Assert.Equal("R&D", back.nodeTitle);
        }

        [Fact]
        public void TestDataOpensCountsAndPagesItsRows()
        {
            UseLocalServer();
            // 21 rows, one more than the 20 shown per page, so exactly one row lands on page two.
            for (int i = 0; i < 21; i++)
                Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, CODE, DATANAME) VALUES ('t" + i + "', '" + i + "', 'D" + i + "')");
            Form screen = CallBiz("1347CB9E-315B-4390-B0CB-29F1F1712897");
            screen.Show();
            Application.DoEvents();
            // First page: 20 rows, with the next-page button on.
            Assert.Equal(20, Grid(screen).Rows.Count);
            Assert.True(((ToolStripButton)Field(screen, "btnNextPage")).Enabled);

            // Excute is public and looked up on the screen's runtime type; @NextPage moves one
            // page on.
            screen.GetType().GetMethod("Excute").Invoke(screen, new object[] { "@NextPage" });
            // Page two holds the 21st row alone; next is off and previous is on.
            Assert.Equal(1, Grid(screen).Rows.Count);
            Assert.False(((ToolStripButton)Field(screen, "btnNextPage")).Enabled);
            Assert.True(((ToolStripButton)Field(screen, "btnPrePage")).Enabled);
            screen.Close();
        }

        [Fact]
        public void RollCallRunDocksBesideItsDesigner()
        {
            UseLocalServer();
            PageLayout layout = UsePages();
            try
            {
                Form design = CallBiz("8d07fba8-0538-4110-9607-e8693499342d");
                Form run = CallBiz("7a1d0c2e-0000-4000-8005-000000000003");
                // One page each, under two different keys.
                Assert.Equal(2, layout.Pages.Count);
                Assert.Equal("点名运行", run.Text);
                run.Close();
                design.Close();
            }
            finally
            {
                Cache.CustomCache.Remove(LayoutKey);
            }
        }

        [Fact]
        public void RollCallDesignedInTheDesignerRunsItsOutput()
        {
            UseLocalServer();
            // Two people; the design below maps code, name and start time, and the run is checked
            // against the first person's values.
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, STARTTIME) VALUES ('p1', '01', '张三', '2020-03-01')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, STARTTIME) VALUES ('p2', '02', '李四', '2021-05-01')");
            Form design = CallBiz("8d07fba8-0538-4110-9607-e8693499342d");
            Cyroto.Client.BizUI.CellControl cell = (Cyroto.Client.BizUI.CellControl)Field(design, "Cell");
            // 设计函数 tags the active cell with the text typed; 保存 asks the roll call's name.
            string tag = null;
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                // Row, column and text for each function: code at row 0 column 0, name at row 0
                // column 1, start time at row 1 column 1.
                foreach (string[] t in new[] { new[] { "0", "0", "A:BIZ_PSN_BASEINFO.CODE" }, new[] { "0", "1", "B:BIZ_PSN_BASEINFO.NAME" }, new[] { "1", "1", "C:BIZ_PSN_BASEINFO.STARTTIME" } })
                {
                    cell.CellActiveSheet.SetActiveCell(int.Parse(t[0]), int.Parse(t[1]));
                    tag = t[2];
                    // Design and Save are public and invoked by reflection on the designer's
                    // runtime type.
                    design.GetType().GetMethod("Design").Invoke(design, null);
                }
                tag = "人员点名";
                design.GetType().GetMethod("Save").Invoke(design, null);
            }, delegate (Form f)
            {
                // Only the text and name dialogs are answered; any other form is left alone.
                if (f.GetType().Name != "TextDialog" && f.GetType().Name != "NameDialog") return;
                // The dialog's text box is a private field, read through Field.
                TextBox box = (TextBox)Field(f, "textBox");
                box.Text = tag;
                f.DialogResult = DialogResult.OK;
            });
            design.Close();
            // The only message is the save notice.
            Assert.Equal(new[] { "保存成功！" }, messages);

            Form run = CallBiz("7a1d0c2e-0000-4000-8005-000000000003");
            cell = (Cyroto.Client.BizUI.CellControl)Field(run, "Cell");
            ContextMenuStrip menu = (ContextMenuStrip)Field(run, "context_Main");
            // The menu's first item, 输出, is clicked through the public handler.
            run.GetType().GetMethod("context_Main_ItemClicked").Invoke(run, new object[] { menu, new ToolStripItemClickedEventArgs(menu.Items[0]) });
            Assert.Equal("输出", menu.Items[0].Text);
            // Each tagged cell holds the first person's value: 01 and 张三 on row 0, and the start
            // date as text on row 1.
            Assert.Equal("01", cell.CellActiveSheet.Cells[0, 0].Value);
            Assert.Equal("张三", cell.CellActiveSheet.Cells[0, 1].Value);
            Assert.Equal("2020-03-01", cell.CellActiveSheet.Cells[1, 1].Value);
            run.Close();
        }

        private static ControlBase OpenFromMenu(string content)
        {
            // Reloads the client cache and acts as a user of role type 0 who loads business
            // libraries locally, before the menu entry is resolved.
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // The entry is found by its description; with no match Rows[0] throws, so a misspelt
            // menu name fails here.
            string id = Rows("select ID from SYS_SOLCONTENT where DESCRIPTION = '" + content + "'").Rows[0][0].ToString();
            // The runtime opened for the id must be a control, and it gets a form of its own to
            // fill.
            ControlBase screen = (ControlBase)Agent.OpenRuntime(id);
            Form page = new Form();
            screen.Dock = DockStyle.Fill;
            page.Controls.Add(screen);
            page.Show();
            Application.DoEvents();
            return screen;
        }

        [Fact]
        public void RailwayDataManagerOpensFromTheProjectMenuWithItsProjects()
        {
            UseLocalServer();
            // One project, which must show as the first child of the tree's top node.
            Sql("INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME) VALUES ('j1', '01', '京沪线')");
            ControlBase screen = OpenFromMenu("资料管理");
            Assert.IsType<Cyroto.Projects.RailWay.DataManager>(screen);
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            Assert.Equal("京沪线", tree.Nodes[0].Nodes[0].Text);
            // Closing the host form closes the screen.
            screen.FindForm().Close();

            // With no update server the update check finds nothing to do.
            Cyroto.Projects.RailWay.FormUpModelName check = new Cyroto.Projects.RailWay.FormUpModelName();
            check.UpModelName();
            Assert.False(check.blnModel);
        }

        [Fact]
        public void WelnoZoOpensFromTheProjectMenuAndItsTreeJoinsEachLevelById()
        {
            UseLocalServer();
            // C1 belongs to project P1 through JSXMID; C2 points at P9, which no project row has,
            // so it must stay out of the tree; S1 belongs to C1 through HTID.
            Sql("INSERT INTO BIZ_RWY_PROJECT (ID, CODE, GCMC) VALUES ('P1', '01', '京沪线一标')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C1', '0101', '合同一', 'P1')");
            Sql("INSERT INTO BIZ_RWY_CONTANCT (ID, CODE, DESCRIPTION, JSXMID) VALUES ('C2', '0201', '他项合同', 'P9')");
            Sql("INSERT INTO BIZ_RWY_SPECIAL (ID, CODE, DESCRIPTION, HTID) VALUES ('S1', '010101', '路基', 'C1')");
            ControlBase screen = OpenFromMenu("建设项目管理");
            Assert.IsType<WelnoZo.clsMain>(screen);
            // invEx must be set once the screen is open.
            Assert.NotNull(Field(screen, "invEx"));

            TreeView tree = (TreeView)Field(screen, "MainListTree");
            // The tree is loaded again from the RAILWAYMG tree and its 建设项目列表 entry.
            new Cyroto.Client.BizUIS.BizUIS().LoadTrees(tree, "RAILWAYMG", "建设项目列表");
            TreeNode project = tree.Nodes[0].Nodes[0];
            Assert.Equal("京沪线一标", project.Text);
            // Exactly one contract under the project: C1, not C2.
            TreeNode contract = Assert.Single(project.Nodes.Cast<TreeNode>());
            Assert.Equal("@CONTANCT", ((Selection)contract.Tag).TypeFlag);
            // The special S1 hangs under its contract.
            Assert.Equal("路基", contract.Nodes[0].Text);
            screen.FindForm().Close();
        }
    }
}
