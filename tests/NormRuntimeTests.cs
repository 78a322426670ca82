/*
 * 042's designed inputs and reports at run time: the menu 指标平台's item 录入视图运行 (its SYS_SOLCONTENT and
 * SYS_SOLFORDERTYPE rows) docks DataInputRuntime, which lists the designed views; the deployment wizard
 * (SetupWizard) files a design dragged from its resource tree (SYS_NORM_SETUP) with the run-time flag of its view
 * type, writes the .yso and packs Setup\ (with the tables of SYS_NORM_SETUPTBLS) into a .bak, on its default database
 * type (SQL2005) too, moves a folder with its design keeping the design's ID and the folder's order, and reads
 * back the icon its settings hold;
 * 指标设计 files a field type dropped on an indicator set as a column under it and keeps a type's name when a rename is
 * left unchanged; 149's
 * SaveTableStruct gives an indicator table the system columns and code scheme the runtimes number new rows by.
 * The main/sub runtimes opened from their menu items on designs their designers saved over two related tables
 * (orders and their lines): 主从录入 files an order and its line that come back on reopening, and on a form without a
 * sub sheet counts the order it loads by ID; 单据运行 shows an order and
 * its line and its 增加单据记录 files a new order; 主从报表运行, its navigation tree chosen in 主从报表设计, fills the report
 * sheet that has the focus, a 列表 of the order's lines begun from the shipped 列表 template, the order's customer
 * below them; a 列表's header field of its band table leaves the band its own field. A command's add action
 * and the auto number of the row it adds are filed; a condition row of the filter goes by its own delete button.
 * A bill that 主从录入表设计 or 主从报表设计 refuses to open keeps its stored layout when 保存 follows.
 * Runs in the Server collection, on a copy of the template database in local-service mode.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Interfaces;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Services;
using FarPoint.Win.Spread;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Sharing the Server collection makes xUnit run these tests one after another rather than in
    /// parallel with the collection's other members. That matters because each test points the
    /// process-wide client at the local server and changes static login, cache and relation-tree
    /// state.
    /// </summary>
    [Collection("Server")]
    public class NormRuntimeTests
    {
        /// <summary>
        /// Searches depth first and pre-order, so a parent is tested before its children and
        /// earlier siblings before later ones. It returns the first node whose Tag is a Selection
        /// accepted by Match, or null when none is. A node whose Tag is not a Selection is skipped,
        /// but its children are still searched.
        /// </summary>
        private static TreeNode FindNode(TreeNodeCollection Nodes, Predicate<Selection> Match)
        {
            foreach (TreeNode node in Nodes)
            {
                Selection sel = node.Tag as Selection;
                // Testing the node before recursing makes an outer match win over one nested below
                // it.
                if (sel != null && Match(sel)) return node;
                TreeNode found = FindNode(node.Nodes, Match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Returns the first menu item whose Text equals Text exactly, searching each item's
        /// drop-down before its next sibling, or null when there is no such item. Separators and
        /// other non-menu items are skipped, and their children are not searched.
        /// </summary>
        private static ToolStripMenuItem FindItem(ToolStripItemCollection Items, string Text)
        {
            foreach (ToolStripItem item in Items)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu == null) continue;
                if (menu.Text == Text) return menu;
                ToolStripMenuItem found = FindItem(menu.DropDownItems, Text);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// A view of 录入视图设计 (SYS_NORM_INPUTRUN) of the given view type under a new type; returns its ID.
        /// </summary>
        private static string StoreView(string Description, string ViewType)
        {
            string type = Guid.NewGuid().ToString();
            string id = Guid.NewGuid().ToString();
            // Each call files its own type under a fresh GUID, so the view never shares a type
            // with another test's view. Both rows reuse code 91, so only the IDs tell them apart.
            Sql("insert into SYS_NORM_INPUTRUNTYPE (ID, CODE, DESCRIPTION) values ('" + type + "', '91', 'NrType')");
            Sql("insert into SYS_NORM_INPUTRUN (ID, CODE, DESCRIPTION, OFTYPE, VIEWTYPE) values ('" + id + "', '91', '" + Description + "', '" + type + "', '" + ViewType + "')");
            return id;
        }

        [Fact]
        public void TheMenuItemOfTheInputRuntimeDocksItListingTheDesignedViews()
        {
            // Points the client at the template copy and then loads the cache from it. Any rows
            // inserted before LoadCache are seen by the cached lookups, and rows inserted after it
            // may not be.
            UseLocalServer();
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            StoreView("NrGoods", "MULPAGE");
            // The flag is static, so its old value is kept here and restored in the finally block
            // for the tests that follow.
            bool localDll = ClientLoginInfos.ClientLoginInfo.ISLocalDll;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // A bare strip with a 文件 menu, registered under the cache keys the auto-run reads,
            // gives the plug-in somewhere to add its 指标平台 items.
            MenuStrip strip = new MenuStrip();
            strip.Items.Add(new ToolStripMenuItem("文件(&F)"));
            MainMenuTests.LayoutRecorder layout = new MainMenuTests.LayoutRecorder();
            Cache.CustomCache["IDE主菜单"] = strip;
            Cache.CustomCache["文件菜单_00000001"] = strip.Items[0];
            // The recorder is put under the key where the plug-in puts its docked screens, so the
            // test can read back what the click docked.
            Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"] = layout;
            try
            {
                // The auto-run entry is a ';'-separated line: its first part goes to
                // GetCellMthdInstance as the assembly and its second as the type. The test takes
                // the first configured entry.
                string[] line = Spliter.SplitString(Cyroto.ClientConfig.GetAutoRuns()[0], ";");
                IAutoRun autoRun = Agent.GetCellMthdInstance(line[0].Trim(), line[1].Trim()) as IAutoRun;
                // Start builds the menu items. Without it FindItem returns null and PerformClick
                // throws.
                autoRun.Start();
                FindItem(strip.Items, "录入视图运行").PerformClick();

                // Exactly one docking call is expected. Its third argument is the docked control.
                object[] added = Assert.Single(layout.Added);
                DataInputRuntime runtime = Assert.IsType<DataInputRuntime>(added[2]);
                // IDE false means the screen was opened as the run-time view, not as the designer.
                Assert.False(runtime.IDE);
                // The main window shows the docked screen, which lays itself out on loading.
                Call(runtime, "EnsureLoaded");
                TreeView tree = (TreeView)Field(runtime, "TreeView_Input");
                Assert.NotNull(FindNode(tree.Nodes, sel => sel.Text == "NrGoods"));
            }
            finally
            {
                ClientLoginInfos.ClientLoginInfo.ISLocalDll = localDll;
                Cache.CustomCache.Remove("IDE主菜单");
                Cache.CustomCache.Remove("文件菜单_00000001");
                Cache.CustomCache.Remove("63B5B22C-2063-4079-A238-913B5AA35BF1");
            }
        }

        [Fact]
        public void TheWizardFilesADraggedDesignWithItsRunTimeFlagAndPacksTheSolution()
        {
            UseLocalServer();
            Agent.LoadCache();
            // MAINSUBFM is the view type whose run-time flag the wizard must write as
            // @MAINSUBINPUTRUN.
            string view = StoreView("NrBill", "MAINSUBFM");
            // A fresh folder per run keeps the .yso, the .bak and the unpacked files of different
            // runs apart.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string yso = Path.Combine(dir, "Nr.yso");

            SetupWizard wizard = new SetupWizard();
            wizard.Show();
            try
            {
                // Lets the wizard's load handlers fill its combo boxes and trees before they are
                // read.
                Application.DoEvents();
                ComboBox trees = (ComboBox)Field(wizard, "comboBox_ClientTrees");
                Assert.Equal("NORMINPUTRUN", trees.SelectedValue);
                TreeView resources = (TreeView)Field(wizard, "treeView_Resources");
                // The design just stored must appear in the resource tree, found by its ID, before
                // it can be dragged.
                TreeNode design = FindNode(resources.Nodes, sel => sel.ID == view);
                Assert.NotNull(design);

                TreeView nav = (TreeView)Field(wizard, "treeView_NavTree");
                // AddInputType adds a folder under the selected node, so the root is selected
                // first and the new folder becomes its first child.
                nav.SelectedNode = nav.Nodes[0];
                Call(wizard, "AddInputType");
                // Expanding and pumping messages lays the nodes out, so the folder's Bounds are
                // real and not empty.
                nav.ExpandAll();
                Application.DoEvents();
                Rectangle folder = nav.Nodes[0].Nodes[0].Bounds;
                // DragEventArgs carries screen coordinates. The drop point is 5 pixels into the
                // folder's label, halfway down, converted with PointToScreen, so the handler can
                // find the folder under it.
                Point at = nav.PointToScreen(new Point(folder.X + 5, folder.Y + folder.Height / 2));
                // The payload uses the TreeNode type name as its format, which is the format the
                // drop handler reads the dragged node from.
                DragEventArgs drop = new DragEventArgs(new DataObject("System.Windows.Forms.TreeNode", design), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy);
                // The handler is called directly, with no real drag.
                Call(wizard, "treeView_NavTree_DragDrop", nav, drop);

                ((Control)Field(wizard, "buttonEdit_FileName")).Text = yso;
                ((ComboBox)Field(wizard, "comboBox_DataBase")).SelectedValue = "SQLLITE";
                // The (string, bool) signature picks one private Excute overload by reflection.
                MethodInfo excute = typeof(SetupWizard).GetMethod("Excute", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(bool) }, null);
                // Any message boxes raised during packing are closed so the test does not block,
                // and their texts are collected. The completion message is expected among them.
                Assert.Contains("备份完成", ReportTests.ClosingMessages(() => excute.Invoke(wizard, new object[] { yso, false })));
            }
            finally
            {
                wizard.Close();
            }

            // The .yso is UTF-8 XML of a DataSet. Its table at index 2 holds the content rows and
            // its table at index 1 the folders.
            DataSet solution = DataSetCoder.DeSerializeDataSetFromXml(FileIO.ReadFileToString(yso, "utf-8"));
            // Exactly one content row carries the dragged design's ID.
            DataRow content = Assert.Single(solution.Tables[2].Select("ID = '" + view + "'"));
            Assert.Equal("@MAINSUBINPUTRUN", content["TYPEFLAG"]);
            // The type's SCDL, by which 授权向导 lists the installed content among the modules whose data it grants.
            Assert.Equal("2", content["SCDL"]);
            Assert.Equal("NrBill", content["DESCRIPTION"]);
            // OFFORLDER holds a folder's CODE, not its ID, so the content must resolve to exactly
            // one folder row.
            Assert.Single(solution.Tables[1].Select("CODE = '" + content["OFFORLDER"] + "'"));

            string unpacked = Path.Combine(dir, "unpacked");
            // UnPackage returns a positive count on success. A .bak that failed to unpack leaves
            // the count at zero or below and fails here.
            Assert.True(new DnsFile().UnPackage(Path.Combine(dir, "Nr.bak"), unpacked) > 0);
            // Each packed table becomes a .tbl file under system\NORMTABLES. The view row's ID
            // must be in the file for SYS_NORM_INPUTRUN.
            string table = File.ReadAllText(Path.Combine(Path.Combine(Path.Combine(unpacked, "system"), "NORMTABLES"), "SYS_NORM_INPUTRUN.tbl"));
            Assert.Contains(view, table);
        }

        [Fact]
        public void TheWizardPacksTheSolutionOnItsDefaultDatabaseType()
        {
            UseLocalServer();
            Agent.LoadCache();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string yso = Path.Combine(dir, "Nr.yso");

            SetupWizard wizard = new SetupWizard();
            wizard.Show();
            try
            {
                Application.DoEvents();
                // No database type is chosen, so the value checked is what the wizard selects on
                // loading.
                Assert.Equal("SQL2005", ((ComboBox)Field(wizard, "comboBox_DataBase")).SelectedValue);
                ((Control)Field(wizard, "buttonEdit_FileName")).Text = yso;
                MethodInfo excute = typeof(SetupWizard).GetMethod("Excute", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(bool) }, null);
                Assert.Contains("备份完成", ReportTests.ClosingMessages(() => excute.Invoke(wizard, new object[] { yso, false })));
            }
            finally
            {
                wizard.Close();
            }

            string unpacked = Path.Combine(dir, "unpacked");
            Assert.True(new DnsFile().UnPackage(Path.Combine(dir, "Nr.bak"), unpacked) > 0);
            // MainConfig.cfg is read back with the matching decrypt-and-decompress call.
            DataSet config = DataSetCoder.DecryAndDecompreeDataSetFromFile(Path.Combine(Path.Combine(Path.Combine(unpacked, "system"), "MainConfig"), "MainConfig.cfg"));
            // The combo's SQL2005 selection is written into the config as the name mssqlserver2k5
            // under DataBaseType.
            Assert.Equal("mssqlserver2k5", DataSetCoder.GetProperty(config, 0, "name", "DataBaseType", "value"));
        }

        [Fact]
        public void TheWizardReadsBackTheIconItsSettingsHold()
        {
            UseLocalServer();
            Agent.LoadCache();
            SetupWizard wizard = new SetupWizard();
            wizard.Show();
            try
            {
                Application.DoEvents();
                FieldInfo icon = typeof(SetupWizard).GetField("AssIcon", BindingFlags.NonPublic | BindingFlags.Instance);
                // A 16×16 icon is put into the private field directly, so that only the settings'
                // round trip can change it.
                icon.SetValue(wizard, Icon.FromHandle(new Bitmap(16, 16).GetHicon()));
                // Reading Mark writes the settings out, and assigning it loads them back. The icon
                // checked afterwards is therefore the one read back from the settings.
                wizard.Mark = wizard.Mark;
                Assert.Equal(16, ((Icon)icon.GetValue(wizard)).Width);
            }
            finally
            {
                wizard.Close();
            }
        }

        /// <summary>
        /// Drops Dragged onto Target as a user would. The point is taken 5 pixels into Target's
        /// label, halfway down, in screen coordinates, after expanding the tree so the Bounds are
        /// laid out.
        /// </summary>
        private static void DropOn(SetupWizard Wizard, TreeView Nav, TreeNode Dragged, TreeNode Target)
        {
            Nav.ExpandAll();
            Application.DoEvents();
            Point at = Nav.PointToScreen(new Point(Target.Bounds.X + 5, Target.Bounds.Y + Target.Bounds.Height / 2));
            Call(Wizard, "treeView_NavTree_DragDrop", Nav, new DragEventArgs(new DataObject("System.Windows.Forms.TreeNode", Dragged), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        [Fact]
        public void TheWizardMovesAFolderWithItsDesignAndKeepsTheirPlaces()
        {
            UseLocalServer();
            Agent.LoadCache();
            string view = StoreView("NrBill", "MAINSUBFM");
            SetupWizard wizard = new SetupWizard();
            wizard.Show();
            try
            {
                Application.DoEvents();
                TreeView nav = (TreeView)Field(wizard, "treeView_NavTree");
                nav.SelectedNode = nav.Nodes[0];
                // Two calls with the root selected make two folders, at root index 0 and index 1.
                Call(wizard, "AddInputType");
                Call(wizard, "AddInputType");
                TreeNode folder = nav.Nodes[0].Nodes[0];
                DropOn(wizard, nav, FindNode(((TreeView)Field(wizard, "treeView_Resources")).Nodes, sel => sel.ID == view), folder);
                // The folder onto itself, then into the second folder, then its design onto the moved folder.
                DropOn(wizard, nav, folder, folder);
                // After this move the second folder becomes the root's first child, and the moved
                // folder, with its design, becomes the second folder's first child.
                DropOn(wizard, nav, folder, nav.Nodes[0].Nodes[1]);
                TreeNode moved = nav.Nodes[0].Nodes[0].Nodes[0];
                // The design is dropped onto the folder that already holds it, which must keep its
                // folder and not file it twice.
                DropOn(wizard, nav, moved.Nodes[0], moved);

                // Mark gives the solution as XML, with the same table layout as the .yso.
                DataSet solution = DataSetCoder.DeSerializeDataSetFromXml(wizard.Mark);
                DataRow content = Assert.Single(solution.Tables[2].Select("ID = '" + view + "'"));
                DataRow parent = Assert.Single(solution.Tables[1].Select("CODE = '" + content["OFFORLDER"] + "'"));
                // The design must still point at the moved folder by that folder's own code, not
                // at a copy with a new code.
                Assert.Equal(((Selection)moved.Tag).Code, parent["CODE"]);
                // After the three drops the moved folder's ORDERINDEX is expected to be "1".
                Assert.Equal("1", parent["ORDERINDEX"]);
            }
            finally
            {
                wizard.Close();
            }
        }

        [Fact]
        public void AFieldTypeDroppedOnASetFilesTheDialogsColumnUnderIt()
        {
            UseLocalServer();
            Agent.LoadCache();
            // One type and one indicator set under it. The set's table BIZ_NRM_NRSET is what the
            // new column row must name.
            Sql("insert into SYS_NORM_TYPE (ID, CODE, DESCRIPTION) values ('NrType', '01', 'NrType')");
            Sql("insert into SYS_NORM_TABLES (ID, TABLENAME, DESCRIPTION, OFTYPE) values ('NrSet', 'BIZ_NRM_NRSET', 'NrSet', 'NrType')");
            NormDesigner screen = new NormDesigner();
            Call(screen, "EnsureLoaded");
            TreeView tree = (TreeView)Field(screen, "TreeView_Norm");
            tree.ExpandAll();
            // The set node must be found after ExpandAll, because it sits under its type's node.
            TreeNode set = FindNode(tree.Nodes, sel => sel.ID == "NrSet");

            // 新建指标项 on the palette's 文本 dropped (its type preselected): a name, length 20, 可编辑 cleared, 确定.
            string dropped = (string)Rows("select DISPTYPE from SYS_COLTYPES where DESCRIPTION = '文本'").Rows[0][0];
            string preselected = null;
            // Every form opened during AddNormColumn is passed to the callback before it is
            // closed, so the dialog can be filled and confirmed there.
            ReportTests.ClosingMessages(() => Call(screen, "AddNormColumn", set, dropped), form =>
            {
                ColumnDialog dialog = form as ColumnDialog;
                // Other forms, and the dialog once it has been confirmed, are left alone, so the
                // dialog is filled only once.
                if (dialog == null || dialog.DialogResult == DialogResult.OK) return;
                preselected = dialog.columnControl1.comboBox_DISPTYPE.Text;
                // A dialog opened with the wrong type is closed unfilled, so the test ends and the
                // assertion on preselected reports the cause.
                if (preselected != "文本")
                {
                    dialog.Close();
                    return;
                }
                dialog.columnControl1.textBox_DESCRIPTION.Text = "NrName";
                dialog.columnControl1.numericUpDown_COLLENGHT.Value = 20;
                // 可编辑 cleared must reach the row as CANBIZEDIT 0, as checked below.
                dialog.columnControl1.checkBox_CANBIZEDIT.Checked = false;
                ((Button)Field(dialog, "button_OK")).PerformClick();
            });

            Assert.Equal("文本", preselected);
            // Exactly one column row for the set's table means the drop filed one column and no
            // extra ones.
            DataRow row = Assert.Single(Rows("select * from SYS_NORM_COLUMNS where TABLENAME = 'BIZ_NRM_NRSET'").Select());
            Assert.Equal("NrName", row["DESCRIPTION"]);
            // The length comes back as the string "20". The column stores it as text.
            Assert.Equal("20", row["COLLENGHT"]);
            // The set's first column gets code "0001".
            Assert.Equal("0001", row["CODE"]);
            // The visible and editable flags come back as integers and NULLABLE as a string, so
            // the expected values mix 1, 0 and "1".
            Assert.Equal(new object[] { 1, 0, "1" }, new object[] { row["CANBIZSEE"], row["CANBIZEDIT"], row["NULLABLE"] });
            // The new tree node is keyed by the column's ID under the set node, so Nodes[id] finds
            // it only if it was added there.
            Assert.Equal("@NORMCOLUMN", ((Selection)set.Nodes[(string)row["ID"]].Tag).TypeFlag);
            screen.Dispose();
        }

        [Fact]
        public void ATypeNodeRenameLeftUnchangedKeepsItsName()
        {
            UseLocalServer();
            Agent.LoadCache();
            Sql("insert into SYS_NORM_TYPE (ID, CODE, DESCRIPTION) values ('NrType', '01', 'NrType')");
            NormDesigner screen = new NormDesigner();
            Call(screen, "EnsureLoaded");
            TreeView tree = (TreeView)Field(screen, "TreeView_Norm");
            tree.ExpandAll();

            // Escape, or Enter on the unchanged text, ends the edit with a null label.
            Call(screen, "TreeView_Norm_AfterLabelEdit", tree, new NodeLabelEditEventArgs(FindNode(tree.Nodes, sel => sel.ID == "NrType")));

            // The stored description must stay NrType and not become null or empty.
            Assert.Equal("NrType", Rows("select DESCRIPTION from SYS_NORM_TYPE where ID = 'NrType'").Rows[0][0]);
            screen.Dispose();
        }

        [Fact]
        public void ASyncedIndicatorTableNumbersItsRowsAndKeepsTheirParent()
        {
            UseLocalServer();
            // The table row has no OFTYPE. Its one business column follows in SYS_NORM_COLUMNS.
            Sql("insert into SYS_NORM_TABLES (ID, TABLENAME, DESCRIPTION) values ('" + Guid.NewGuid() + "', 'BIZ_NRM_NR000001', 'NrTable')");
            Sql("insert into SYS_NORM_COLUMNS (ID, TABLENAME, COLNAME, COLTYPE, COLLENGHT, DESCRIPTION) values ('" + Guid.NewGuid() + "', 'BIZ_NRM_NR000001', 'COL_NRM_NR000001', 'NVARCHAR', '50', 'NrName')");
            // SaveTableStruct is expected to return 1 after building the physical table from those
            // rows.
            Assert.Equal(1, Cyroto.Norm.UniversalNorm.Interfaces.NormAgent.SaveTableStruct("BIZ_NRM_NR000001"));
            // The cache is loaded after the sync so it sees the columns SaveTableStruct added.
            Agent.LoadCache();

            bool last = false;
            // With an empty parent code and no rows yet, the first code is "0001".
            Assert.Equal("0001", BizCommon.GetCodeColNextCode("BIZ_NRM_NR000001", "SYSTEM_DEFAULT_NORM_CODE", "", ref last));
            Sql("insert into BIZ_NRM_NR000001 (ID, COL_NRM_NR000001, SYSTEM_DEFAULT_NORM_CODE, SCPT) values ('a', 'x', '0001', '')");
            // After a row coded 0001 exists, the next top-level code is "0002".
            Assert.Equal("0002", BizCommon.GetCodeColNextCode("BIZ_NRM_NR000001", "SYSTEM_DEFAULT_NORM_CODE", "", ref last));
            // Under parent 0001 the child code is the parent's code followed by a new four-digit
            // segment: "0001" + "0001" = "00010001".
            Assert.Equal("00010001", BizCommon.GetCodeColNextCode("BIZ_NRM_NR000001", "SYSTEM_DEFAULT_NORM_CODE", "0001", ref last));
        }

        [Fact]
        public void ARowAddedByACommandGetsTheNextAutoNumber()
        {
            UseLocalServer();
            // One INT column whose DISPTYPE AUTONUM makes it the auto-number column.
            Table("BIZ_NRM_NRSERIAL", "COL_NRM_NO", "INT", "AUTONUM");
            Agent.LoadCache();
            Sql("insert into BIZ_NRM_NRSERIAL (ID, COL_NRM_NO) values ('a', 4)");
            // Row b starts with no number. Row a already holds 4.
            Sql("insert into BIZ_NRM_NRSERIAL (ID) values ('b')");
            NormUtility.SetAutoNextValueWithoutIDRow("BIZ_NRM_NRSERIAL", "b");
            // b receives one more than the largest existing number: 4 + 1 = 5.
            Assert.Equal(5, Convert.ToInt32(Rows("select COL_NRM_NO from BIZ_NRM_NRSERIAL where ID = 'b'").Rows[0][0]));
        }

        /// <summary>
        /// Both tables are built again by each test that uses them, on the fresh database that
        /// UseLocalServer gives.
        /// </summary>
        private const string Orders = "BIZ_NRM_NRORDERS", Lines = "BIZ_NRM_NRLINES";

        /// <summary>
        /// Orders and their lines as 录入表设计 files and syncs them, the lines under the orders (表关系: ID = SCPT).
        /// </summary>
        private static void OrdersAndLines()
        {
            // Columns go in triples of name, SQL type and DISPTYPE, as the Table helper reads
            // them.
            Table(Orders, "COL_NRM_CUSTOMER", "NVARCHAR", "STRING", "COL_NRM_AMOUNT", "DECIMAL", "DECIMAL");
            Table(Lines, "COL_NRM_ITEM", "NVARCHAR", "STRING", "COL_NRM_QTY", "DECIMAL", "DECIMAL");
            // The relation row ties Orders.ID to Lines.SCPT. This is how a filed line later
            // carries its order's ID in SCPT.
            Sql("insert into SYS_TBLRELAION (ID, FIRSTTBL, SECONDTBL, FIRSTTBLCOL, SECONDTBLCOL, RELATIONNAME, RELATIONTYPE, EXPRESSION) values ('" + Guid.NewGuid() + "', '" + Orders + "', '" + Lines + "', 'ID', 'SCPT', '', 'NORM', '" + Orders + ".ID=" + Lines + ".SCPT')");
            Agent.LoadCache();
            // The relations of all tables, as the menu plug-in builds them at the program's start.
            AutoItems.AllRelationTree = new TreeView();
            NormUtility.CreateAllRelationTreeByRelation(AutoItems.AllRelationTree);
        }

        [Fact]
        public void ALineReferringToTheEmptyAmountOfItsOrderIsLookedUpWithoutError()
        {
            UseLocalServer();
            // Only the amount column is needed, so these tables are built without the customer and
            // item columns.
            Table(Orders, "COL_NRM_AMOUNT", "DECIMAL", "DECIMAL");
            Table(Lines, "COL_NRM_QTY", "DECIMAL", "DECIMAL");
            // The lines' quantity refers to the orders' amount. That reference is what
            // GetREFParentWhere builds its clause from.
            Sql("insert into SYS_COLREFS (ID, TABLENAME, COLNAME, REFEDCOLEXP) values ('" + Guid.NewGuid() + "', '" + Lines + "', 'COL_NRM_QTY', '" + Orders + ".COL_NRM_AMOUNT')");
            // The order is filed without an amount, so the referred value is null.
            Sql("insert into " + Orders + " (ID, SYSTEM_DEFAULT_NORM_CODE, SCPT) values ('o1', '0001', '')");
            Agent.LoadCache();
            DataRow order = Rows("select * from " + Orders).Rows[0];
            // The where clause is built from the order row, including its null amount.
            string where = NormUtility.GetREFParentWhere(Lines, Orders, order);
            // The clause must be valid SQL, with no error on the null value, and match no lines.
            DataTable lines = Rows("select ID from " + Lines + " where " + where);
            Assert.NotNull(lines);
            Assert.Empty(lines.Rows);
        }

        /// <summary>
        /// Columns holds triples of name, SQL type and DISPTYPE. A length that is not a multiple of
        /// three throws on the missing entries. Every column gets length 18 and 2 decimals, and its
        /// name as its description.
        /// </summary>
        private static void Table(string Table, params string[] Columns)
        {
            Sql("insert into SYS_NORM_TABLES (ID, TABLENAME, DESCRIPTION) values ('" + Guid.NewGuid() + "', '" + Table + "', '" + Table + "')");
            for (int i = 0; i < Columns.Length; i += 3)
                Sql("insert into SYS_NORM_COLUMNS (ID, TABLENAME, COLNAME, COLTYPE, COLLENGHT, DECIMALLEN, DISPTYPE, DESCRIPTION, COLORDER) values ('" + Guid.NewGuid() + "', '" + Table + "', '" + Columns[i] + "', '" + Columns[i + 1] + "', '18', '2', '" + Columns[i + 2] + "', '" + Columns[i] + "', " + i + ")");
            // The physical table is built right away, so inserts into it can follow.
            Assert.Equal(1, Cyroto.Norm.UniversalNorm.Interfaces.NormAgent.SaveTableStruct(Table));
        }

        /// <summary>
        /// A sheet as 录入表设计 (SYS_NORM_INPUT) or 报表设计 (SYS_NORM_RPT) stores it: its table, view type and ID, and a tag a
        /// field; a 列表 report begins from the template 报表设计 starts it with.
        /// </summary>
        private static string StoreSheet(string Store, string Table, string ViewType, params IRPTTager[] Fields)
        {
            string id = Guid.NewGuid().ToString();
            CellControl cell = new CellControl();
            // A LIST sheet starts from the shipped template's content. Other view types start from
            // an empty cell control.
            if (ViewType == "LIST")
            {
                // The template must exist in the database copy. Otherwise the LIST sheet would
                // silently start empty.
                Assert.True(DataUtility.HaveBinaryFile("BIZ_CDR_PRJSHEET", "EXPRESSION", "ff9e2bf5-d5e9-43ac-8475-7218893190f0"));
                cell.CellData = DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", "ff9e2bf5-d5e9-43ac-8475-7218893190f0", "EXPRESSION", 10240);
            }
            SheetView sheet = cell.Cell.ActiveSheet;
            // Tags at -1, -1 belong to the sheet as a whole. The sheet ID is tagged at cell 0, 0.
            cellUtility.AddSheetTagItem(sheet, -1, -1, "@TABLENAME", Table);
            cellUtility.AddSheetTagItem(sheet, -1, -1, "@VIEWTYPE", ViewType);
            cellUtility.AddSheetTagItem(sheet, 0, 0, "@SheetID", id);
            foreach (IRPTTager field in Fields)
                cellUtility.AddSheetTagItem(sheet, field.X, field.Y, "@NORMCOLUMN", field.Serialize());
            // The row is filed before the binary content, because SaveBinaryData writes into the
            // row that has this ID. The save must report one row.
            Sql("insert into " + Store + " (ID, CODE, DESCRIPTION, VIEWTYPE) values ('" + id + "', '91', '" + Table + "', '" + ViewType + "')");
            Assert.Equal(1, DataUtility.SaveBinaryData(Store, "ID", id, "FILECONTENT", cell.CellData, 10240));
            return id;
        }

        /// <summary>
        /// Builds an input field for a sheet, described by its own column name. In the tests, X
        /// picks the row and Y the column of Cells[row, column]. For example, (1, 1) is where the
        /// customer is typed. The grid's fields use X = -1 and are typed in row 0.
        /// </summary>
        private static IRPTTager InputField(string Table, string Column, string DispType, int X, int Y)
        {
            NormTager field = new NormTager();
            field.TABLENAME = Table;
            field.COLNAME = Column;
            field.DISPTYPE = DispType;
            field.DESCRIPTION = Column;
            field.X = X;
            field.Y = Y;
            return field;
        }

        private static IRPTTager ReportField(string Table, string Column, int X, int Y)
        {
            RPTTager field = new RPTTager();
            field.TypeFlag = "@COLUMN";
            field.Content = Table + "." + Column;
            field.X = X;
            field.Y = Y;
            return field;
        }

        /// <summary>
        /// Wraps one sheet ID as a sheet set. Given null, the set holds a single sheet with no ID.
        /// </summary>
        private static SheetSet Sheets(string Id)
        {
            SheetSetTager sheet = new SheetSetTager();
            sheet.SheetID = Id;
            SheetSet set = new SheetSet();
            set.Sheets = new SheetSetTager[] { sheet };
            return set;
        }

        /// <summary>
        /// A main/sub design saved by its designer with the given main and sub sheets; Designing runs before 保存.
        /// </summary>
        private static string StoreDesign(NewDataInputDesigner Designer, string ViewType, string Main, string Sub, Action Designing = null)
        {
            string id = Guid.NewGuid().ToString();
            Sql("insert into SYS_NORM_INPUTRUN (ID, CODE, DESCRIPTION, VIEWTYPE) values ('" + id + "', '91', 'NrDesign', '" + ViewType + "')");
            // The designer is hosted in a form shown inside ClosingMessages, so its save message
            // is collected rather than left waiting for a click.
            Form form = new Form();
            Designer.Dock = DockStyle.Fill;
            form.Controls.Add(Designer);
            Assert.Contains("保存成功!", ReportTests.ClosingMessages(delegate
            {
                form.Show();
                Application.DoEvents();
                // The main and sub sheets are linked after the form is shown, so loading the
                // designer cannot replace them.
                Designer.MainTableContainer.关联表单 = Sheets(Main);
                Designer.SubTableContainer.关联表单 = Sheets(Sub);
                if (Designing != null) Designing();
                // The private ViewID is pointed at the row filed above, so @SAVE writes into that
                // row instead of needing a selected node.
                typeof(NewDataInputDesigner).GetField("ViewID", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Designer, id);
                Designer.Excute("@SAVE");
            }));
            form.Close();
            return id;
        }

        /// <summary>
        /// The run-time screen of a 指标平台 menu item, docked as the main window docks it, with the design opened.
        /// </summary>
        private static T OpenRuntime<T>(string Content, string View) where T : NewDataInputDesigner
        {
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            T runtime = Assert.IsType<T>(Agent.OpenRuntime(Content));
            Form form = new Form();
            form.Size = new Size(1200, 800);
            runtime.Dock = DockStyle.Fill;
            form.Controls.Add(runtime);
            form.Show();
            CyrotoMessage open = new CyrotoMessage();
            open.TypeFlag = "@OPEN";
            open.ID = Content;
            runtime.InvokeIDEMessage(open);
            // LoadInputView returns false when the screen refuses the design, so a refused view
            // fails here rather than later on an empty sheet.
            Assert.True((bool)Call(runtime, "LoadInputView", View));
            Application.DoEvents();
            return runtime;
        }

        /// <summary>
        /// Raises a toolbar button as the bar would. The arguments carry the bar and its bound
        /// sheet. The handler is chosen by comparing the bar with the runtime's main toolbar
        /// reference, so any other bar goes to the sub-sheet handler.
        /// </summary>
        private static void Click(NewDataInputDesigner Runtime, SubToolBar Bar, string Flag)
        {
            SubToolBarArgs e = new SubToolBarArgs();
            e.TypeFlag = Flag;
            e.BindSheet = Bar.BindSheet;
            e.ContainerToolBar = Bar;
            Call(Runtime, Bar == Runtime.MainSheetToolBar ? "MainSheetToolBarButtonClick" : "SubSheetToolBarButtonClick", e);
            Application.DoEvents();
        }

        private static SubToolBar SubBar(NewDataInputDesigner Runtime)
        {
            // The sub toolbar is the first control of the first item of SubToolBarControl.
            return (SubToolBar)Runtime.SubToolBarControl.Items[0].Controls[0];
        }

        private static SheetView MainSheet(NewDataInputDesigner Runtime) { return ((CellControl)Field(Runtime, "MainCell")).Cell.ActiveSheet; }

        private static SheetView SubSheet(NewDataInputDesigner Runtime) { return ((CellControl)Field(Runtime, "SubCell")).Cell.ActiveSheet; }

        [Fact]
        public void MainSubInputFromTheMenuFilesAnOrderAndItsLineThatComeBackOnReopening()
        {
            UseLocalServer();
            OrdersAndLines();
            // The CELL order sheet holds the customer at row 1, column 1 and the amount at row 2,
            // column 1.
            string order = StoreSheet("SYS_NORM_INPUT", Orders, "CELL", InputField(Orders, "COL_NRM_CUSTOMER", "STRING", 1, 1), InputField(Orders, "COL_NRM_AMOUNT", "DECIMAL", 2, 1));
            string line = StoreSheet("SYS_NORM_INPUT", Lines, "GRID", InputField(Lines, "COL_NRM_ITEM", "STRING", -1, 0), InputField(Lines, "COL_NRM_QTY", "DECIMAL", -1, 1));
            string view = StoreDesign(new NewDataInputDesigner(), "MAINSUBFM", order, line);

            // 主从录入: 添加 an order and type its cells, 添加 a line under it and type its cells; each cell is saved when set.
            NewDataInputRuntime runtime = OpenRuntime<NewDataInputRuntime>("d3a30000-0000-4000-8000-000000000022", view);
            // Messages raised while adding and typing are closed and collected, so the edits can
            // run without a user.
            ReportTests.ClosingMessages(delegate
            {
                Click(runtime, runtime.MainSheetToolBar, "@ADD");
                MainSheet(runtime).Cells[1, 1].Value = "Acme";
                MainSheet(runtime).Cells[2, 1].Value = 125;
                // The sub bar's 添加 adds a line under the current order. That is how its SCPT gets
                // the order's ID.
                Click(runtime, SubBar(runtime), "@ADD");
                SubSheet(runtime).Cells[0, 0].Value = "Bolt";
                SubSheet(runtime).Cells[0, 1].Value = 7;
            });
            // Closing the form ends the session. The rows are then read straight from the
            // database.
            runtime.FindForm().Close();
            DataRow filed = Assert.Single(Rows("select * from " + Orders).Rows.Cast<DataRow>());
            Assert.Equal("Acme", filed["COL_NRM_CUSTOMER"]);
            Assert.Equal(125m, Convert.ToDecimal(filed["COL_NRM_AMOUNT"]));
            DataRow filedLine = Assert.Single(Rows("select * from " + Lines).Rows.Cast<DataRow>());
            // The line's SCPT equals its order's ID, by the ID = SCPT relation filed in
            // OrdersAndLines.
            Assert.Equal(filed["ID"], filedLine["SCPT"]);
            Assert.Equal("Bolt", filedLine["COL_NRM_ITEM"]);

            // Reopened, 刷新 brings the order back with its line.
            runtime = OpenRuntime<NewDataInputRuntime>("d3a30000-0000-4000-8000-000000000022", view);
            ReportTests.ClosingMessages(delegate { Click(runtime, runtime.MainSheetToolBar, "@REFRESH"); });
            Assert.Equal("Acme", MainSheet(runtime).Cells[1, 1].Text);
            Assert.Equal("Bolt", SubSheet(runtime).Cells[0, 0].Text);
            runtime.FindForm().Close();
        }

        [Fact]
        public void ARecordChosenByIDOnAFormWithoutASubSheetShowsItsPlaceInTheCounter()
        {
            UseLocalServer();
            OrdersAndLines();
            AcmeOrder();
            Sql("insert into " + Orders + " (ID, SYSTEM_DEFAULT_NORM_CODE, SCPT, COL_NRM_CUSTOMER) values ('o2', '0002', '', 'Bolts Ltd')");
            string order = StoreSheet("SYS_NORM_INPUT", Orders, "CELL", InputField(Orders, "COL_NRM_CUSTOMER", "STRING", 1, 1));
            // The form has no sub sheet, so the designer saves it with an empty sub sheet ID.
            NewDataInputRuntime runtime = OpenRuntime<NewDataInputRuntime>("d3a30000-0000-4000-8000-000000000022", StoreDesign(new NewDataInputDesigner(), "MAINSUBFM", order, null));
            ReportTests.ClosingMessages(delegate { Click(runtime, runtime.MainSheetToolBar, "@REFRESH"); });
            // The detail list's second row loads that order by its ID, as the second of two.
            runtime.BindData(MainSheet(runtime), runtime.MainSheetToolBar.IDData, "o2", 1);
            Assert.Equal("Bolts Ltd", MainSheet(runtime).Cells[1, 1].Text);
            Assert.Equal("2/2", runtime.MainSheetToolBar.CurrentPage);
            runtime.FindForm().Close();
        }

        [Fact]
        public void AnAddActionOnARowWithoutAValueStoresTheAddedValue()
        {
            UseLocalServer();
            OrdersAndLines();
            Sql("insert into " + Orders + " (ID, SYSTEM_DEFAULT_NORM_CODE, SCPT, COL_NRM_CUSTOMER) values ('o1', '0001', '', 'Acme')");
            // An empty result of the lines table gives a row with the lines' columns. The added
            // row is never written to the database.
            DataTable line = Rows("select * from " + Lines);
            DataRow current = line.Rows.Add();
            current["COL_NRM_QTY"] = 7;
            // The target is order o1, whose amount is still null.
            DataSet target = DACClient.GetDataSet("select * from " + Orders + " where ID = 'o1'");
            // ExcuteAdd is private and is picked by its full parameter list: target set, source
            // row, source column, target column and action structure.
            MethodInfo add = typeof(DataInputRuntime).GetMethod("ExcuteAdd", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(DataSet), typeof(DataRow), typeof(string), typeof(string), typeof(DataSet) }, null);
            add.Invoke(new DataInputRuntime(), new object[] { target, current, "COL_NRM_QTY", "COL_NRM_AMOUNT", NormUtility.GetActionStruct() });
            // Adding 7 to a null amount must store 7, so a null counts as zero here instead of
            // making the sum null.
            Assert.Equal(7m, Convert.ToDecimal(Rows("select COL_NRM_AMOUNT from " + Orders).Rows[0][0]));
        }

        [Fact]
        public void TheDeleteButtonOfAConditionRowRemovesThatRow()
        {
            UseLocalServer();
            OrdersAndLines();
            using (FilterForm filter = new FilterForm())
            {
                // Each Add puts one condition row into the filter's container panel.
                NormCardItem customer = filter.Add(Orders, "COL_NRM_CUSTOMER");
                NormCardItem amount = filter.Add(Orders, "COL_NRM_AMOUNT");
                // The amount row's own button click handler is raised with its delete button as
                // the sender.
                Call(amount, "Button_Click", amount.DelButton, EventArgs.Empty);
                // Only the customer's row must be left, and it must be the same instance that was
                // added first.
                Assert.Same(customer, Assert.Single(((Control)Field(filter, "panel_Container")).Controls.Cast<Control>()));
            }
        }

        /// <summary>
        /// An order (Acme, 125) with its lines (Bolt 7, Nut 3) as 主从录入 files them.
        /// </summary>
        private static void AcmeOrder()
        {
            Sql("insert into " + Orders + " (ID, SYSTEM_DEFAULT_NORM_CODE, SCPT, COL_NRM_CUSTOMER, COL_NRM_AMOUNT) values ('o1', '0001', '', 'Acme', 125)");
            // Both lines carry SCPT o1, so they load as the sub rows of that order, in code order
            // 0001 then 0002.
            Sql("insert into " + Lines + " (ID, SYSTEM_DEFAULT_NORM_CODE, SCPT, COL_NRM_ITEM, COL_NRM_QTY) values ('l1', '0001', 'o1', 'Bolt', 7)");
            Sql("insert into " + Lines + " (ID, SYSTEM_DEFAULT_NORM_CODE, SCPT, COL_NRM_ITEM, COL_NRM_QTY) values ('l2', '0002', 'o1', 'Nut', 3)");
        }

        [Fact]
        public void ABillFromTheMenuShowsTheOrderAndFilesANewOne()
        {
            UseLocalServer();
            OrdersAndLines();
            AcmeOrder();
            string order = StoreSheet("SYS_NORM_RPT", Orders, "CELL", ReportField(Orders, "COL_NRM_CUSTOMER", 1, 1), ReportField(Orders, "COL_NRM_AMOUNT", 2, 1));
            // The line sheet puts the item at row 1, column 0 and the quantity at row 1, column 1.
            string line = StoreSheet("SYS_NORM_RPT", Lines, "CELL", ReportField(Lines, "COL_NRM_ITEM", 1, 0), ReportField(Lines, "COL_NRM_QTY", 1, 1));
            // The bill designer saves under view type MAINSUBBILLFM, which the bill runtime opens.
            string bill = StoreDesign(new NewBillDesigner(), "MAINSUBBILLFM", order, line);

            NewBillRuntime runtime = OpenRuntime<NewBillRuntime>("d3a30000-0000-4000-8000-000000000025", bill);
            ReportTests.ClosingMessages(delegate { Click(runtime, runtime.MainSheetToolBar, "@REFRESH"); });
            Assert.Equal("Acme", MainSheet(runtime).Cells[1, 1].Text);
            Assert.Equal(125m, Convert.ToDecimal(MainSheet(runtime).Cells[2, 1].Value));
            // The first line shows in row 1 of the sub sheet, where its item field is tagged.
            Assert.Equal("Bolt", SubSheet(runtime).Cells[1, 0].Text);

            // 增加单据记录 files a new order.
            ReportTests.ClosingMessages(delegate { Click(runtime, runtime.MainSheetToolBar, "@ADDBILL"); });
            // One order was filed by AcmeOrder, so a second row proves 增加单据记录 added one.
            Assert.Equal(2, Rows("select ID from " + Orders).Rows.Count);
            runtime.FindForm().Close();
        }

        [Fact]
        public void AddingAReportOnTheTopNodeOfTheReportDesignerFilesNothing()
        {
            UseLocalServer();
            Agent.LoadCache();
            NewDataRptDesigner designer = new NewDataRptDesigner();
            Form form = new Form();
            designer.Dock = DockStyle.Fill;
            form.Controls.Add(designer);
            form.Show();
            Application.DoEvents();
            // The top node is not a view, so adding a report there must create no row.
            designer.InputListTreeView.SelectedNode = FindNode(designer.InputListTreeView.Nodes, sel => sel.TypeFlag == "@TOPNODE");
            Assert.NotNull(designer.InputListTreeView.SelectedNode);
            // The count is taken before the command so the comparison ignores views filed earlier.
            int views = Rows("select ID from SYS_NORM_INPUTRUN").Rows.Count;
            designer.Excute("@ADDRPTTABLE");
            Assert.Equal(views, Rows("select ID from SYS_NORM_INPUTRUN").Rows.Count);
            form.Close();
        }

        [Fact]
        public void AddingAFormOnTheTopNodeOfTheInputAndBillDesignersFilesNothing()
        {
            UseLocalServer();
            Agent.LoadCache();
            foreach (NewDataInputDesigner designer in new NewDataInputDesigner[] { new NewDataInputDesigner(), new NewBillDesigner() })
            {
                Form form = new Form();
                form.Controls.Add(designer);
                form.Show();
                Application.DoEvents();
                designer.InputListTreeView.SelectedNode = FindNode(designer.InputListTreeView.Nodes, sel => sel.TypeFlag == "@TOPNODE");
                int views = Rows("select ID from SYS_NORM_INPUTRUN").Rows.Count;
                // The bill designer adds through @ADDBILL and the input designer through
                // @ADDTABLE. Both are run on the top node.
                designer.Excute(designer is NewBillDesigner ? "@ADDBILL" : "@ADDTABLE");
                Assert.Equal(views, Rows("select ID from SYS_NORM_INPUTRUN").Rows.Count);
                form.Close();
            }
        }

        [Fact]
        public void SavingAfterTheMainSubOrReportDesignerRefusedABillKeepsTheBillsLayout()
        {
            UseLocalServer();
            Agent.LoadCache();
            // An arbitrary layout. Only its bytes are compared after the save.
            byte[] layout = System.Text.Encoding.UTF8.GetBytes("<bill/>");
            foreach (NewDataInputDesigner designer in new NewDataInputDesigner[] { new NewDataInputDesigner(), new NewDataRptDesigner() })
            {
                // A new bill is filed for each designer, so the second designer's run does not
                // depend on what the first saved.
                string bill = StoreView("NrBill", "MAINSUBBILLFM");
                DataUtility.SaveBinaryData("SYS_NORM_INPUTRUN", "ID", bill, "FILECONTENT", layout, 10240);
                Form form = new Form();
                form.Controls.Add(designer);
                ReportTests.ClosingMessages(delegate
                {
                    form.Show();
                    // Loading a MAINSUBBILLFM view is expected to be refused by both designers.
                    // The save that follows must then leave the stored layout alone.
                    Assert.False((bool)Call(designer, "LoadInputView", bill));
                    designer.Excute("@SAVE");
                });
                form.Close();
                // The stored bytes must be byte-for-byte the layout written before loading.
                Assert.Equal(layout, DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", bill, "FILECONTENT", 10240));
            }
        }

        [Fact]
        public void AListReportsHeaderFieldOfItsBandTableLeavesTheBandItsOwnField()
        {
            UseLocalServer();
            OrdersAndLines();
            SheetView sheet = new CellControl().Cell.ActiveSheet;
            // Four rows: row 1 is tagged as the CONTENT band and row 3 as the page end.
            sheet.RowCount = 4;
            sheet.Rows[1].Tag = "CONTENT";
            sheet.Rows[3].Tag = "PAGEEND";
            // The quantity field sits in row 0, above the band. The item field sits in row 2,
            // between the band and the page end.
            cellUtility.AddSheetTagItem(sheet, 0, 0, "@NORMCOLUMN", ReportField(Lines, "COL_NRM_QTY", 0, 0).Serialize());
            cellUtility.AddSheetTagItem(sheet, 2, 0, "@NORMCOLUMN", ReportField(Lines, "COL_NRM_ITEM", 2, 0).Serialize());
            NewDataRptRuntime runtime = new NewDataRptRuntime();
            // RefreshListRelationDic fills _TableColumns, which maps each table to the fields the
            // band reads from it.
            Call(runtime, "RefreshListRelationDic", sheet);
            var band = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<IRPTTager>>)Field(runtime, "_TableColumns");
            // The lines' list keeps the item field and leaves out the quantity field, although
            // both fields belong to the lines table.
            Assert.Contains(band[Lines], t => t.Content == Lines + ".COL_NRM_ITEM");
            Assert.DoesNotContain(band[Lines], t => t.Content == Lines + ".COL_NRM_QTY");
        }

        [Fact]
        public void AMainSubReportFromTheMenuFillsTheSheetInFocusFromItsNavigationTree()
        {
            UseLocalServer();
            OrdersAndLines();
            AcmeOrder();
            // The navigation tree as 树设计 files it: the orders, coded and named.
            Sql("insert into SYS_TREES (ID, TREENAME, DESCRIPTION) values ('" + Guid.NewGuid() + "', 'NRORDERTREE', 'NrOrders')");
            // The tree's level 0 codes and orders its nodes by the orders' code and names them by
            // the customer. SIGN ties the level to the orders table.
            Sql("insert into SYS_TREEITEMS (ID, TREENAME, ODER, CODECOL, DESCCOL, ORDERCOL, SIGN) values ('" + Guid.NewGuid() + "', 'NRORDERTREE', '0', '" + Orders + ".SYSTEM_DEFAULT_NORM_CODE', '" + Orders + ".COL_NRM_CUSTOMER', '" + Orders + ".SYSTEM_DEFAULT_NORM_CODE', '@" + Orders + "')");
            // Loaded after the tree rows, so the runtime's tree lookup finds NRORDERTREE.
            Agent.LoadCache();
            string order = StoreSheet("SYS_NORM_RPT", Orders, "CELL", ReportField(Orders, "COL_NRM_CUSTOMER", 1, 1), ReportField(Orders, "COL_NRM_AMOUNT", 2, 1));
            // The LIST sheet puts the order's customer at row 3, column 0, outside the rows of
            // lines.
            string lines = StoreSheet("SYS_NORM_RPT", Lines, "LIST", ReportField(Lines, "COL_NRM_ITEM", 1, 0), ReportField(Lines, "COL_NRM_QTY", 1, 1), ReportField(Orders, "COL_NRM_CUSTOMER", 3, 0));
            NewDataRptDesigner designer = new NewDataRptDesigner();
            // 主从报表设计's 导航树: the tree chosen in 选择关联树.
            string report = StoreDesign(designer, "MAINSUBRPTFM", order, lines, delegate
            {
                // @SETNAVTREE opens the tree dialog. Each form it shows is passed to the callback
                // and then closed.
                ReportTests.ClosingMessages(delegate { designer.Excute("@SETNAVTREE"); }, form =>
                {
                    TreeSetDialog dialog = form as TreeSetDialog;
                    if (dialog == null) return;
                    // The relation tree's nodes are keyed by tree name, so the node filed above is
                    // found by NRORDERTREE.
                    dialog.treeView_RelationTree.SelectedNode = dialog.treeView_RelationTree.Nodes["NRORDERTREE"];
                    ((Button)Field(dialog, "button_OK")).PerformClick();
                });
            });

            NewDataRptRuntime runtime = OpenRuntime<NewDataRptRuntime>("d3a30000-0000-4000-8000-000000000024", report);
            // The order's node is named by its customer, from the tree's DESCCOL.
            TreeNode acme = FindNode(runtime.NavigateTree.Nodes, sel => sel.Text == "Acme");
            Assert.NotNull(acme);
            // Each sheet in turn takes the focus and is then filled by the same double click, so
            // each fill goes only to the sheet that has the focus.
            foreach (string cell in new string[] { "MainCell", "SubCell" })
            {
                // The sheet clicked takes the focus; a double click on the order fills it.
                typeof(Control).GetMethod("OnGotFocus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(((CellControl)Field(runtime, cell)).Cell, new object[] { EventArgs.Empty });
                // A double click is two clicks with the left button on the order's node.
                Call(runtime, "NavigateTree_NodeMouseDoubleClick", runtime.NavigateTree, new TreeNodeMouseClickEventArgs(acme, MouseButtons.Left, 2, 0, 0));
            }
            Assert.Equal("Acme", MainSheet(runtime).Cells[1, 1].Text);
            SheetView sub = SubSheet(runtime);
            // The two lines fill the rows below the template's row 0, in code order: Bolt in row 1
            // and Nut in row 2.
            Assert.Equal(new string[] { "Bolt", "Nut" }, new string[] { sub.Cells[1, 0].Text, sub.Cells[2, 0].Text });
            // Nut's quantity shows as "3" in column 1.
            Assert.Equal("3", sub.Cells[2, 1].Text);
            // The 列表's field of the order below its band shows the order's customer.
            Assert.Equal("Acme", sub.Cells[4, 0].Text);
            runtime.FindForm().Close();
        }
    }
}
