/*
 * 042's designed inputs and reports at run time: the menu 指标平台's item 录入视图运行 (its SYS_SOLCONTENT and
 * SYS_SOLFORDERTYPE rows) docks DataInputRuntime, which lists the designed views; the deployment wizard
 * (SetupWizard) files a design dragged from its resource tree (SYS_NORM_SETUP) with the run-time flag of its view
 * type, writes the .yso and packs Setup\ (with the tables of SYS_NORM_SETUPTBLS) into a .bak; 149's
 * SaveTableStruct gives an indicator table the system columns and code scheme the runtimes number new rows by.
 * Runs in the Server collection, on a copy of the template database in local-service mode.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Interfaces;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class NormRuntimeTests
    {
        private static TreeNode FindNode(TreeNodeCollection Nodes, Predicate<Selection> Match)
        {
            foreach (TreeNode node in Nodes)
            {
                Selection sel = node.Tag as Selection;
                if (sel != null && Match(sel)) return node;
                TreeNode found = FindNode(node.Nodes, Match);
                if (found != null) return found;
            }
            return null;
        }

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
            Sql("insert into SYS_NORM_INPUTRUNTYPE (ID, CODE, DESCRIPTION) values ('" + type + "', '91', 'NrType')");
            Sql("insert into SYS_NORM_INPUTRUN (ID, CODE, DESCRIPTION, OFTYPE, VIEWTYPE) values ('" + id + "', '91', '" + Description + "', '" + type + "', '" + ViewType + "')");
            return id;
        }

        [Fact]
        public void TheMenuItemOfTheInputRuntimeDocksItListingTheDesignedViews()
        {
            UseLocalServer();
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            StoreView("NrGoods", "MULPAGE");
            bool localDll = ClientLoginInfos.ClientLoginInfo.ISLocalDll;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            MenuStrip strip = new MenuStrip();
            strip.Items.Add(new ToolStripMenuItem("文件(&F)"));
            MainMenuTests.LayoutRecorder layout = new MainMenuTests.LayoutRecorder();
            Cache.CustomCache["IDE主菜单"] = strip;
            Cache.CustomCache["文件菜单_00000001"] = strip.Items[0];
            Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"] = layout;
            try
            {
                string[] line = Spliter.SplitString(Cyroto.ClientConfig.GetAutoRuns()[0], ";");
                IAutoRun autoRun = Agent.GetCellMthdInstance(line[0].Trim(), line[1].Trim()) as IAutoRun;
                autoRun.Start();
                FindItem(strip.Items, "录入视图运行").PerformClick();

                object[] added = Assert.Single(layout.Added);
                DataInputRuntime runtime = Assert.IsType<DataInputRuntime>(added[2]);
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
            string view = StoreView("NrBill", "MAINSUBFM");
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string yso = Path.Combine(dir, "Nr.yso");

            SetupWizard wizard = new SetupWizard();
            wizard.Show();
            try
            {
                Application.DoEvents();
                ComboBox trees = (ComboBox)Field(wizard, "comboBox_ClientTrees");
                Assert.Equal("NORMINPUTRUN", trees.SelectedValue);
                TreeView resources = (TreeView)Field(wizard, "treeView_Resources");
                TreeNode design = FindNode(resources.Nodes, sel => sel.ID == view);
                Assert.NotNull(design);

                TreeView nav = (TreeView)Field(wizard, "treeView_NavTree");
                nav.SelectedNode = nav.Nodes[0];
                Call(wizard, "AddInputType");
                nav.ExpandAll();
                Application.DoEvents();
                Rectangle folder = nav.Nodes[0].Nodes[0].Bounds;
                Point at = nav.PointToScreen(new Point(folder.X + 5, folder.Y + folder.Height / 2));
                DragEventArgs drop = new DragEventArgs(new DataObject("System.Windows.Forms.TreeNode", design), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy);
                Call(wizard, "treeView_NavTree_DragDrop", nav, drop);

                ((Control)Field(wizard, "buttonEdit_FileName")).Text = yso;
                ((ComboBox)Field(wizard, "comboBox_DataBase")).SelectedValue = "SQLLITE";
                MethodInfo excute = typeof(SetupWizard).GetMethod("Excute", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(bool) }, null);
                Assert.Contains("备份完成", ReportTests.ClosingMessages(() => excute.Invoke(wizard, new object[] { yso, false })));
            }
            finally
            {
                wizard.Close();
            }

            DataSet solution = DataSetCoder.DeSerializeDataSetFromXml(FileIO.ReadFileToString(yso, "utf-8"));
            DataRow content = Assert.Single(solution.Tables[2].Select("ID = '" + view + "'"));
            Assert.Equal("@MAINSUBINPUTRUN", content["TYPEFLAG"]);
            // The type's SCDL, by which 授权向导 lists the installed content among the modules whose data it grants.
            Assert.Equal("2", content["SCDL"]);
            Assert.Equal("NrBill", content["DESCRIPTION"]);
            Assert.Single(solution.Tables[1].Select("CODE = '" + content["OFFORLDER"] + "'"));

            string unpacked = Path.Combine(dir, "unpacked");
            Assert.True(new DnsFile().UnPackage(Path.Combine(dir, "Nr.bak"), unpacked) > 0);
            string table = File.ReadAllText(Path.Combine(Path.Combine(Path.Combine(unpacked, "system"), "NORMTABLES"), "SYS_NORM_INPUTRUN.tbl"));
            Assert.Contains(view, table);
        }

        [Fact]
        public void ASyncedIndicatorTableNumbersItsRowsAndKeepsTheirParent()
        {
            UseLocalServer();
            Sql("insert into SYS_NORM_TABLES (ID, TABLENAME, DESCRIPTION) values ('" + Guid.NewGuid() + "', 'BIZ_NRM_NR000001', 'NrTable')");
            Sql("insert into SYS_NORM_COLUMNS (ID, TABLENAME, COLNAME, COLTYPE, COLLENGHT, DESCRIPTION) values ('" + Guid.NewGuid() + "', 'BIZ_NRM_NR000001', 'COL_NRM_NR000001', 'NVARCHAR', '50', 'NrName')");
            Assert.Equal(1, Cyroto.Norm.UniversalNorm.Interfaces.NormAgent.SaveTableStruct("BIZ_NRM_NR000001"));
            Agent.LoadCache();

            bool last = false;
            Assert.Equal("0001", BizCommon.GetCodeColNextCode("BIZ_NRM_NR000001", "SYSTEM_DEFAULT_NORM_CODE", "", ref last));
            Sql("insert into BIZ_NRM_NR000001 (ID, COL_NRM_NR000001, SYSTEM_DEFAULT_NORM_CODE, SCPT) values ('a', 'x', '0001', '')");
            Assert.Equal("0002", BizCommon.GetCodeColNextCode("BIZ_NRM_NR000001", "SYSTEM_DEFAULT_NORM_CODE", "", ref last));
            Assert.Equal("00010001", BizCommon.GetCodeColNextCode("BIZ_NRM_NR000001", "SYSTEM_DEFAULT_NORM_CODE", "0001", ref last));
        }
    }
}
