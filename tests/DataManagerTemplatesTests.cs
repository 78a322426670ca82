/*
 * 097's 资料管理 (opened from the 工程项目 menu) on a copy of the template database in local-service
 * mode: a template dropped on a division that is not the one chosen shows under the division it was
 * dropped on; 粘贴实例 copies an instance with its data and leaves the one copied; 模板上传 sends the
 * template with its sheet to the application server (the host of MessageServerTests); 更改试验类别
 * gives an instance's records the trial types 01, 02 and 03 in turn. In its sheet tree and its
 * template tree (010's SheetTreeClass and TemplateTreeClass) a sheet or template dropped on one of
 * another sub-project or contract stays there when the tree is read again.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Drives the data-management screen and the two resource trees against rows the tests insert
    /// with Sql and the LoginBO service, then checks the trees or tables afterwards. Each test
    /// starts with UseLocalServer and seeds either Project or SubProjects. It then either opens the
    /// screen through OpenDataManager or builds a bare TreeView that the tree class fills. Nodes
    /// are found by their text through Child and Division, and Answer confirms the dialogs an
    /// action opens. The MessageHost fixture is used only by the upload test, which logs in to it.
    /// </summary>
    [Collection("Server")]
    public class DataManagerTemplatesTests : IClassFixture<MessageHost>
    {
        /// <summary>
        /// Shared fixture instance; its Address becomes the remote server path in the upload test.
        /// </summary>
        private readonly MessageHost Host;

        public DataManagerTemplatesTests(MessageHost host)
        {
            Host = host;
        }

        /// <summary>
        /// A project, unit and section with two divisions, a sheet, its template and an instance of it
        /// (with one record) under the first division.
        /// </summary>
        private static void Project()
        {
            Sql("INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME) VALUES ('p1', '0001', '京沪线')");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertUnit", "0001", "u1", "施工单位", "一公司", "01", "", "");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertComPact", new string[0], "0001", "01", false, "c1", "一标", "9999", "0001", "K0+000", "K6+999");
            // The two divisions s1 and s2 get codes 01 and 02, and the tests below tell them apart
            // by these codes in PRJSORT.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort", "s1", "01", "路基", "", 0, 1, "0001", "01", "0001", "0001", "");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort", "s2", "02", "桥涵", "", 0, 2, "0001", "01", "0001", "0001", "");
            Sql("INSERT INTO BIZ_CDR_PRJSHEET (ID, CODE, MODE, SCDF) VALUES ('h1', '0001', '压实度', '1')");
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, SCDF, SHEETID, VIEWDLL, VIEWCLASS) VALUES ('m1', '0001', '压实度模板', '1', 'h1', 'Cyroto.Client.Doc.DataManage.dll', 'Cyroto.Client.Doc.DataManage.TemplateHeiway')");
            // The instance mu1 is filed with PRJSORT 01 and template m1, so it shows under 路基; m1
            // in turn points at sheet h1.
            Sql("INSERT INTO BIZ_CDR_PRJMODEUSE (ID, CODE, MODE, PRJSORT, OFPRJITEM, OFDEP, CTNUM, PRJMODE, SCSV, DISPORDER) VALUES ('mu1', '0001', '压实度检验', '01', '0001', '01', '0001', 'm1', '0', '0')");
            // Record d1 belongs to mu1 through SCPT; the trial-type test adds four more records on
            // the same SCPT.
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, SCPT, PRJMODE, PRJSORT, OFPRJITEM, OFDEP, CTNUM) VALUES ('d1', '第一组', 'mu1', 'm1', '01', '0001', '01', '0001')");
        }

        private static ControlBase OpenDataManager()
        {
            // Loads the client cache, then sets role type 0 and local-DLL mode before the menu
            // entry is opened.
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // Finds the menu entry by its description; Rows[0] throws if no row matches, so the
            // database must carry a 资料管理 entry.
            string id = Rows("select ID from SYS_SOLCONTENT where DESCRIPTION = '资料管理'").Rows[0][0].ToString();
            ControlBase screen = (ControlBase)Agent.OpenRuntime(id);
            Form page = new Form();
            screen.Dock = DockStyle.Fill;
            page.Controls.Add(screen);
            page.Show();
            // DoEvents lets the shown form process its pending messages before the tests touch the
            // screen's trees.
            Application.DoEvents();
            return screen;
        }

        private static TreeNode Child(TreeNode parent, string text)
        {
            // First throws InvalidOperationException when no child has that text, which fails the
            // test at the lookup; with duplicate texts the earliest child wins.
            return parent.Nodes.Cast<TreeNode>().First(n => n.Text == text);
        }

        private static TreeNode Division(TreeView tree, string text)
        {
            // The path from the root is project 京沪线, unit 一公司, contract 一标, then the division;
            // tests call this again after an action to see the tree as it is then.
            return Child(Child(Child(Child(tree.Nodes[0], "京沪线"), "一公司"), "一标"), text);
        }

        private static void Answer(Form f)
        {
            // Tag marks a form as already answered, so a form passed in more than once gets at
            // most one simulated click.
            if (f.Tag != null) return;
            f.Tag = 1;
            // BeginInvoke queues the OK click on the dialog's thread, to run once the dialog is
            // pumping messages rather than inside this callback; forms of any other type are left
            // alone.
            if (f is Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic)
                f.BeginInvoke((MethodInvoker)delegate { ((Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic)f).btnOk_Click(null, EventArgs.Empty); });
            else if (f is Cyroto.Projects.RailWay.Dialog.FunctionDialog.FormDown)
                f.BeginInvoke((MethodInvoker)delegate { ((Button)Field(f, "btn_Ok")).PerformClick(); });
        }

        /// <summary>
        /// A project with the sub-projects (contracts) 一标 and 二标
        /// </summary>
        private static void SubProjects()
        {
            // Two contracts, 一标 and 二标, with codes C1 and C2, both under project 0001; the tree
            // tests file one sheet or template in each.
            Sql("INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME) VALUES ('p1', '0001', '京沪线')");
            Sql("INSERT INTO BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN, OFPRJ) VALUES ('c1', 'C1', '一标', '0001')");
            Sql("INSERT INTO BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN, OFPRJ) VALUES ('c2', 'C2', '二标', '0001')");
        }

        [Fact]
        public void SheetDroppedOnASheetOfAnotherSubProjectStaysThere()
        {
            UseLocalServer();
            SubProjects();
            // h1 belongs to contract C1 and h2 to C2, so each contract node starts with exactly
            // one sheet.
            Sql("INSERT INTO BIZ_CDR_PRJSHEET (ID, CODE, MODE, OFPRJ, OFCTNUM, SCDF) VALUES ('h1', '0001', '压实度', '0001', 'C1', '2')");
            Sql("INSERT INTO BIZ_CDR_PRJSHEET (ID, CODE, MODE, OFPRJ, OFCTNUM, SCDF) VALUES ('h2', '0002', '弯沉', '0001', 'C2', '2')");
            TreeView tree = new TreeView();
            Cyroto.Projects.RailWay.SheetTreeClass sheets = new Cyroto.Projects.RailWay.SheetTreeClass();
            // open simulates a left click on a node, which the tree class handles, then returns
            // the named child, or the node itself when text is null; the assertions click the
            // contract nodes again so their lists are read afresh.
            Func<TreeNode, string, TreeNode> open = (node, text) => { sheets.SheetTree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0)); return text == null ? node : Child(node, text); };
            sheets.GetSheetTree(tree);
            // Walks 私有资源, 表单 and the project, clicking each level so the next one is filled.
            TreeNode project = open(open(open(open(tree.Nodes[0], "私有资源"), "表单"), "京沪线"), null);
            TreeNode first = Child(project, "一标"), second = Child(project, "二标");
            // After the drop and a fresh click, 一标 lists nothing and 二标 lists 压实度 ahead of 弯沉, so
            // the sheet moved to the other contract. ClosingMessages must return an empty result
            // for the call.
            Assert.Empty(ReportTests.ClosingMessages(delegate { sheets.SetNewNodeIndexInModeNode(open(second, "弯沉"), open(first, "压实度")); }));
            Assert.Empty(open(first, null).Nodes);
            Assert.Equal(new[] { "压实度", "弯沉" }, open(second, null).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
        }

        [Fact]
        public void TemplateDroppedOnATemplateOfAnotherContractStaysThere()
        {
            UseLocalServer();
            SubProjects();
            // Templates are filed by CTNUM here: m1 under C1 and m2 under C2.
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, CTNUM, SCDF) VALUES ('m1', '0001', '压实度模板', 'C1', '2')");
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, CTNUM, SCDF) VALUES ('m2', '0002', '弯沉模板', 'C2', '2')");
            TreeView tree = new TreeView();
            Cyroto.Projects.RailWay.TemplateTreeClass templates = new Cyroto.Projects.RailWay.TemplateTreeClass();
            Func<TreeNode, string, TreeNode> open = (node, text) => { templates.RightTree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0)); return text == null ? node : Child(node, text); };
            templates.GetRightTree(tree);
            TreeNode project = open(open(open(open(tree.Nodes[0], "私有资源"), "模板"), "京沪线"), null);
            TreeNode first = Child(project, "一标"), second = Child(project, "二标");
            // Same check as for sheets: 压实度模板 leaves 一标 and is listed before 弯沉模板 under 二标.
            Assert.Empty(ReportTests.ClosingMessages(delegate { templates.SetNewNodeIndexInModeNode(open(second, "弯沉模板"), open(first, "压实度模板")); }));
            Assert.Empty(open(first, null).Nodes);
            Assert.Equal(new[] { "压实度模板", "弯沉模板" }, open(second, null).Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
        }

        [Fact]
        public void TemplateDroppedOnADivisionNotChosenShowsUnderIt()
        {
            UseLocalServer();
            Project();
            ControlBase screen = OpenDataManager();
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            // 路基 is the chosen division while the drop goes to 桥涵, so the check shows the template
            // lands under the drop target, not under the selection.
            tree.SelectedNode = Division(tree, "路基");
            TreeNode bridge = Division(tree, "桥涵");
            // A hand-built node carries a Selection tagged @TEMPLET with the template id m1.
            TreeNode template = new TreeNode("压实度模板") { Tag = new Selection() { TypeFlag = "@TEMPLET", ID = "m1" } };
            // The save is reached through the screen's private inv field, and Answer confirms the
            // dialogs it opens.
            Assert.Empty(ReportTests.ClosingMessages(delegate { ((Cyroto.Projects.RailWay.ExcuteInvoke)Field(screen, "inv")).SaveTemlateBySheet(bridge, template); }, Answer));
            // Division is looked up again so the check sees the 桥涵 node after the save; it must
            // hold exactly one child, 压实度模板.
            Assert.Equal(new[] { "压实度模板" }, Division(tree, "桥涵").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            screen.FindForm().Close();
        }

        [Fact]
        public void PastedInstanceIsACopyAndTheInstanceCopiedStays()
        {
            UseLocalServer();
            Project();
            ControlBase screen = OpenDataManager();
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            tree.SelectedNode = Division(tree, "路基");
            // The division is selected before its instance 压实度检验 is looked up under it and
            // selected.
            tree.SelectedNode = Child(Division(tree, "路基"), "压实度检验");
            // @COPYUSECASE with the instance selected, then @PASTEUSECASE with 桥涵 selected, drives
            // copy and paste through the screen's tree command method.
            Call(screen, "ExcuteLeftMainTree", "@COPYUSECASE");
            tree.SelectedNode = Division(tree, "桥涵");
            Assert.Empty(ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteLeftMainTree", "@PASTEUSECASE"); }));
            // Worked result: before the paste, one instance and one record exist under division
            // 01. Afterwards each table holds one row under 01 and one under 02, so the original
            // stayed and a copy was made.
            Assert.Equal("01,02", string.Join(",", Rows("select PRJSORT from BIZ_CDR_PRJMODEUSE order by PRJSORT").Rows.Cast<DataRow>().Select(r => r[0].ToString())));
            Assert.Equal("01,02", string.Join(",", Rows("select PRJSORT from BIZ_CDR_PRJDATA order by PRJSORT").Rows.Cast<DataRow>().Select(r => r[0].ToString())));
            // d1 must still point at mu1, so the pasted record is a new row and not d1 moved.
            Assert.Equal("mu1", Rows("select SCPT from BIZ_CDR_PRJDATA where ID = 'd1'").Rows[0][0]);
            screen.FindForm().Close();
        }

        [Fact]
        public void TrialTypesOfAnInstancesRecordsTakeTurnsOneTwoThree()
        {
            UseLocalServer();
            Project();
            // Four more records for mu1 make five in all, d1 to d5.
            foreach (string id in new[] { "d2", "d3", "d4", "d5" })
                Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, SCPT) VALUES ('" + id + "', '第一组', 'mu1')");
            ControlBase screen = OpenDataManager();
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            tree.SelectedNode = Division(tree, "路基");
            tree.SelectedNode = Child(Division(tree, "路基"), "压实度检验");
            // Every modal form shown is closed at once; what ClosingMessages returns is not
            // checked here.
            ReportTests.ClosingMessages(delegate { Call(screen, "Trytypes"); }, delegate(Form f) { if (f.Modal) f.Close(); });
            // Ordered by ID the records are d1 to d5, and the types cycle 01, 02, 03 and start
            // over, so d4 gets 01 and d5 gets 02.
            Assert.Equal("01,02,03,01,02", string.Join(",", Rows("select TRYTYPE from BIZ_CDR_PRJDATA where SCPT = 'mu1' order by ID").Rows.Cast<DataRow>().Select(r => r[0].ToString())));
            screen.FindForm().Close();
        }

        [Fact]
        public void TemplateUploadSendsTheTemplateWithItsSheet()
        {
            UseLocalServer();
            Project();
            // Points the client at the fixture's server and logs in as admin with an empty
            // password before the upload.
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Host.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            ControlBase screen = OpenDataManager();
            TreeView tree = (TreeView)Field(screen, "TemplateTree");
            TreeNode node = tree.Nodes[0];
            // Each node is selected before its child is looked up, walking 公共资源, 模板 and then the
            // template.
            foreach (string text in new[] { "公共资源", "模板", "压实度模板" })
            {
                tree.SelectedNode = node;
                node = Child(node, text);
            }
            tree.SelectedNode = node;
            Assert.Empty(ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteTemplateTree", "@UpdateRightMode"); }, Answer));
            // Reads the server's template and sheet tables; exactly two rows, template first and
            // then sheet, show that both were sent.
            DataTable sent = Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select MODE from BIZ_CDR_PRJMODE union all select MODE from BIZ_CDR_PRJSHEET" }) as DataTable;
            Assert.Equal(new[] { "压实度模板", "压实度" }, sent.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            // ToList copies the matching forms first, since closing a form changes
            // Application.OpenForms while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is Cyroto.Service.UpDownLoaderUI).ToList())
                f.Close();
            screen.FindForm().Close();
        }
    }
}
