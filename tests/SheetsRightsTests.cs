/*
 * Sheets and rights as a user reaches them: the cell formulas of SYS_CELLMETHOD on a sheet that 表单编辑's
 * 新建 makes and on one it reopens; 表格运行 on its cell view and tree, listing a person under the department he was
 * added to; 指令授权 filing a ticked screen for a role whose user then holds it and may open it, and showing a plain
 * form as its screen node alone, and saying a save with no role chosen failed; 权限包上传 putting a role made as 权限结构设计 makes it, and 分部分项上传/表单模板上传
 * new categories and sheets, on the application server
 * (its own host on a free port); 功能授权 saving a role's functions beside its 指令授权 grant; 分部分项下载 after an
 * upload; 资源管理's 新建表单 opening a designer page of its own each time beside 表单编辑's. Run on a copy of
 * the template database in local-service mode.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Auths.AuthDesigner;
using Cyroto.Auths.Runtime;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.DOC.DataBackup;
using Cyroto.Client.FunctionAccredit;
using Cyroto.ClientUI;
using Cyroto.Clinet.DOC.DesignSheetEx;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Security.AuthStruct;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class SheetsRightsTests : IClassFixture<MessageHost>
    {
        private readonly MessageHost Host;

        public SheetsRightsTests(MessageHost host)
        {
            Host = host;
        }

        private static double TwoAverge(SheetDesign.SingleSheetBasicForm Editor)
        {
            FarPoint.Win.Spread.SheetView sheet = Editor.Cell.CellActiveSheet;
            sheet.Cells[0, 0].Value = 4.8;
            sheet.Cells[0, 1].Value = 5.1;
            sheet.Cells[0, 2].Formula = "TwoAverge(A1,B1,0.2,0.5)";
            Editor.IsSave = true;
            return Convert.ToDouble(sheet.Cells[0, 2].Value);
        }

        [Fact]
        public void FormulasComputeOnANewAndOnAReopenedSheet()
        {
            UseLocalServer();
            SheetDesign.SingleSheetBasicForm editor = (SheetDesign.SingleSheetBasicForm)CallBiz("8D2E6F99-A68F-4df1-8359-60AAD24E9105");
            try
            {
                editor.Show();
                Application.DoEvents();
                Sql("insert into BIZ_CDR_PRJSHEET (ID, CODE, MODE) values ('S1', 'S1', '压实度')");
                Agent.CallService("Cyroto.BO.BOBase.dll", "SaveDataToBlobColumn", "BIZ_CDR_PRJSHEET", "ID", "S1", "EXPRESSION", 0, editor.Cell.CellData);

                editor.ToolBarNewMethod();
                Assert.Equal(4.95, TwoAverge(editor), 10);
                editor.OpenSheet("S1");
                Assert.Equal(4.95, TwoAverge(editor), 10);
                // 模板设置 loads a sheet into a control of its own first and moves it in, its formulas already computed
                Cyroto.Client.BizUI.CellControl loaded = new Cyroto.Client.BizUI.CellControl();
                loaded.CellData = editor.Cell.CellData;
                Assert.Equal("#NAME?", loaded.CellActiveSheet.Cells[0, 2].Value.ToString());
                editor.Cell.Cell.Sheets[0] = loaded.Cell.Sheets[0];
                Assert.Equal(4.95, Convert.ToDouble(editor.Cell.Cell.Sheets[0].Cells[0, 2].Value), 10);
            }
            finally
            {
                editor.Dispose();
            }
        }

        [Fact]
        public void NewSheetInTheResourceManagerOpensADesignerPageEachTime()
        {
            UseLocalServer();
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            Client.RunTimeUI.MainForm main = new Client.RunTimeUI.MainForm();
            try
            {
                main.Show();
                Application.DoEvents();
                DockManager dock = (DockManager)typeof(FennoNex.MainForm).GetField("dockManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                // 表单编辑 open, then 资源管理 → 表单列表 → 公共资源 → 表单, 新建表单 twice; 表单编辑 started again activates its one page and shows no new form
                CallBiz("8D2E6F99-A68F-4df1-8359-60AAD24E9105");
                Form manager = CallBiz("e4a7c1d0-0000-4000-8005-000000000002");
                TreeView tree = (TreeView)Field(manager, "SheetTree");
                ((TabControl)tree.Parent.Parent).SelectedTab = (TabPage)tree.Parent;
                Application.DoEvents();
                tree.SelectedNode = Find(tree.Nodes, "公共资源");
                tree.SelectedNode = Find(tree.SelectedNode.Nodes, "表单");
                int docs = dock.Documents.Length;
                Call(manager, "Excute", "@SheetNewMode");
                Call(manager, "Excute", "@SheetNewMode");
                Assert.False(CallBiz("8D2E6F99-A68F-4df1-8359-60AAD24E9105").Visible);
                Assert.Equal(docs + 2, dock.Documents.Length);
                Assert.NotNull(((FormDesignSheet)dock.Documents[docs + 1].Controls[0].Controls[0]).Cell);
            }
            finally
            {
                Cache.CustomCache.Remove("63B5B22C-2063-4079-A238-913B5AA35BF1");
                main.Dispose();
            }
        }

        /// <summary>
        /// 权限结构设计中的部门 01、岗位 0101、其下的角色 R1（资料员）及其用户 u1，如登录后载入缓存
        /// </summary>
        private static void RoleR1WithUserU1()
        {
            Sql("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('d1', '01', '工程部')");
            Sql("insert into BIZ_DEP_POSITION (ID, POSTCODE, NAME, TODEP) values ('p1', '0101', '科员', '01')");
            Sql("insert into SYS_ROLES (ID, ROLECODE, ROLENAME, ROLETYPE, OFPOST) values ('r1', 'R1', '资料员', 1, '0101')");
            Sql("insert into SYS_USERS (ID, USERNAME, TRUENAME, USERROLE, PASSWORD) values ('u1', 'u1', 'u1', 'R1', '2jmj7l5rSw0yVb/vlWAYkK/YBwk=')");
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
        }

        [Fact]
        public void CellRuntimeOpensOnItsCellViewAndTree()
        {
            UseLocalServer();
            Sql("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('d1', '01', '工程部')");
            Form screen = CallBiz("6DC5F06E-C910-473f-BEE9-022DF11616C0");
            try
            {
                Application.DoEvents();
                CellInputControl card = (CellInputControl)Field(screen, "cellInputControl1");
                Assert.Equal("人员卡片", card.Cell.CellActiveSheet.SheetName);
                Assert.Equal("BIZ_PSN_BASEINFO", card.TableName);
                TreeView tree = (TreeView)Field(screen, "treeView1");
                Assert.Equal("工程部", tree.Nodes[0].Nodes[0].Text);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void CellRuntimeListsAPersonUnderTheDepartmentHeWasAddedTo()
        {
            UseLocalServer();
            Sql("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('d1', '01', '工程部')");
            Form screen = CallBiz("6DC5F06E-C910-473f-BEE9-022DF11616C0");
            try
            {
                Application.DoEvents();
                CellInputControl card = (CellInputControl)Field(screen, "cellInputControl1");
                TreeView tree = (TreeView)Field(screen, "treeView1");
                TreeNode dep = tree.Nodes[0].Nodes[0];
                tree.SelectedNode = dep;
                Click((Cyroto.Client.BizUI.UIBase.DockBase)screen, "添加");
                card.SetItemValue("BIZ_PSN_BASEINFO.CODE", "0101", "");
                card.SetItemValue("BIZ_PSN_BASEINFO.NAME", "张三", "");
                Click((Cyroto.Client.BizUI.UIBase.DockBase)screen, "保存");
                Call(screen, "treeView1_NodeMouseDoubleClick", tree, new TreeNodeMouseClickEventArgs(dep, MouseButtons.Left, 2, 0, 0));
                Assert.Equal("张三", ((DataRow)Assert.Single(card.CellData.Tables[0].Rows))["NAME"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        private const string OrgChart = "a41d7c30-0000-4000-8000-00000000002d";

        /// <summary>
        /// 指令授权 shown on the given form, role R1 chosen and the screen 组织结构图 ticked
        /// </summary>
        private static CommandsAuth OrgChartTickedForR1(Form f)
        {
            CommandsAuth auth = new CommandsAuth();
            f.Controls.Add(auth);
            f.Show();
            TreeView roles = (TreeView)Field(auth, "AUTHOBJ");
            roles.SelectedNode = roles.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
            auth.BizID = OrgChart;
            auth.TreeDesciption = "组织结构图";
            auth.LoadTree();
            TreeView screens = (TreeView)Field(auth, "BizTree");
            screens.Nodes[0].Checked = true;
            Call(auth, "BizTree_NodeMouseClick", screens, new TreeNodeMouseClickEventArgs(screens.Nodes[0], MouseButtons.Left, 1, 0, 0));
            return auth;
        }

        [Fact]
        public void CommandsAuthFilesTheTickedScreenForTheRoleItsUserHolds()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            RoleR1WithUserU1();
            using (Form f = new Form())
            {
                CommandsAuth auth = OrgChartTickedForR1(f);
                Assert.Equal(new[] { "对 '资料员' 的授权成功！" }, ReportTests.ClosingMessages(delegate
                {
                    auth.InvokeMessage(new CyrotoMessage() { TypeFlag = "@SAVE" });
                }));
            }
            Assert.Equal(1, Rows("select * from SYS_ACTIONAUTH where AUTHTYPEFLAG = '@ROLE' and AUTHOR = 'R1' and UIID = '" + OrgChart + "'").Rows.Count);
            typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "u1", "" });
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            try
            {
                Assert.True(AuthCommonRuntime.GetActionAuth(OrgChart, "@SOLCONTENT", UIType.BizUI));
            }
            finally
            {
                typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "admin", "" });
            }
        }

        [Fact]
        public void RightsUploadPutsANewRoleOnTheServer()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Host.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            Role role = new Role("资料员");
            role.RoleType = new RoleType() { TypeID = "1" };
            role.New("", "0101");

            using (FormUpdateDownloadData form = new FormUpdateDownloadData())
            {
                Assert.Empty(ReportTests.ClosingMessages(form.GetActionUpdate));
            }
            DataTable remote = (DataTable)Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select ROLENAME from SYS_ROLES where ID = '" + role.ObjectID + "'" });
            Assert.Equal("资料员", remote.Rows[0]["ROLENAME"]);
            Assert.Equal("32", Rows("select SCCT from SYS_ROLES where ID = '" + role.ObjectID + "'").Rows[0][0].ToString());
        }

        [Fact]
        public void AScreenGrantedInCommandsAuthOpensForTheRolesUser()
        {
            UseLocalServer();
            RoleR1WithUserU1();
            const string Progress = "a41d7c30-0000-4000-8000-00000000002f";
            // 指令授权的保存权限：角色 R1 在进度管理上勾选的总节点
            Agent.CallService("Cyroto.BO.LoginBO.dll", "UpdateCommandsAuth", "@ROLE", "R1", "@SOLCONTENT", Progress, "1");
            typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "u1", "" });
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            try
            {
                Assert.True(AuthCommonRuntime.GetBizAuth(Progress));
                Assert.False(AuthCommonRuntime.GetBizAuth("e4a7c1d0-0000-4000-8000-000000000044"));
            }
            finally
            {
                typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "admin", "" });
            }
        }

        /// <summary>
        /// 指令授权：a node ticked anew keeps its tick when the mode is switched away and back, and is saved
        /// </summary>
        [Fact]
        public void CommandsAuthKeepsANewTickAcrossAModeSwitch()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            RoleR1WithUserU1();
            using (Form f = new Form())
            {
                CommandsAuth auth = OrgChartTickedForR1(f);
                ComboBox mode = (ComboBox)Field(auth, "cBoxMode");
                mode.SelectedIndex = 1;
                mode.SelectedIndex = 0;
                ReportTests.ClosingMessages(delegate { auth.InvokeMessage(new CyrotoMessage() { TypeFlag = "@SAVE" }); });
            }
            Assert.Equal(1, Rows("select * from SYS_ACTIONAUTH where AUTHTYPEFLAG = '@ROLE' and AUTHOR = 'R1' and UIID = '" + OrgChart + "'").Rows.Count);
        }

        [Fact]
        public void CommandsAuthOnAPlainFormShowsTheScreenNodeAloneAndTicksItAgain()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            RoleR1WithUserU1();
            using (Form f = new Form())
            {
                CommandsAuth auth = new CommandsAuth();
                f.Controls.Add(auth);
                f.Show();
                TreeView roles = (TreeView)Field(auth, "AUTHOBJ");
                TreeNode role = roles.SelectedNode = roles.Nodes[0].Nodes[0].Nodes[0].Nodes[0];
                auth.BizID = "e4a7c1d0-0000-4000-8000-000000000044";
                auth.TreeDesciption = "工程类别";
                auth.LoadTree();
                TreeView screens = (TreeView)Field(auth, "BizTree");
                Assert.Equal("工程类别", screens.Nodes[0].Text);
                Assert.Empty(screens.Nodes[0].Nodes);
                foreach (Form open in Application.OpenForms)
                    Assert.IsNotType<Cyroto.Client.DOC.ProjectType.FormProjectType>(open);
                screens.Nodes[0].Checked = true;
                Call(auth, "BizTree_NodeMouseClick", screens, new TreeNodeMouseClickEventArgs(screens.Nodes[0], MouseButtons.Left, 1, 0, 0));
                ReportTests.ClosingMessages(delegate { auth.InvokeMessage(new CyrotoMessage() { TypeFlag = "@SAVE" }); });
                screens.Nodes[0].Checked = false;
                Call(auth, "AUTHOBJ_NodeMouseClick", roles, new TreeNodeMouseClickEventArgs(role, MouseButtons.Left, 1, 0, 0));
                Assert.True(screens.Nodes[0].Checked);
            }
        }

        /// <summary>
        /// 指令授权：保存权限 with 组织结构图 ticked and no 权限对象 chosen says the save failed
        /// </summary>
        [Fact]
        public void CommandsAuthSaveWithNoPrincipalChosenSaysItFailed()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            RoleR1WithUserU1();
            using (Form f = new Form())
            {
                CommandsAuth auth = new CommandsAuth();
                f.Controls.Add(auth);
                f.Show();
                auth.BizID = OrgChart;
                auth.LoadTree();
                TreeView screens = (TreeView)Field(auth, "BizTree");
                screens.Nodes[0].Checked = true;
                Call(auth, "BizTree_NodeMouseClick", screens, new TreeNodeMouseClickEventArgs(screens.Nodes[0], MouseButtons.Left, 1, 0, 0));
                Assert.StartsWith("保存失败！", Assert.Single(ReportTests.ClosingMessages(delegate { auth.InvokeMessage(new CyrotoMessage() { TypeFlag = "@SAVE" }); })));
            }
        }

        [Fact]
        public void ResourceUploadPutsNewCategoriesAndSheetsOnTheServer()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Host.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            // 工程类别的添加，与表单编辑第一次保存的记录对话框（按表结构建行）
            Agent.CallService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort", "c33", "01", "路基", "S1", 1, 1);
            DataTable sheets = Cyroto.Client.DACClient.GetTableStruct("BIZ_CDR_PRJSHEET");
            DataRow sheet = sheets.NewRow();
            sheet["ID"] = "s33";
            sheet["CODE"] = "压实度";
            sheets.Rows.Add(sheet);
            Cyroto.Client.DACClient.Update(sheets);

            using (FormUpdateDownloadData form = new FormUpdateDownloadData())
            {
                Assert.Empty(ReportTests.ClosingMessages(delegate
                {
                    form.PrjsortUpdate();
                    form.GetModeUpdate();
                }));
            }
            Assert.Equal(1, ((DataTable)Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from BIZ_CDS_PRJSORT where ID = 'c33'" })).Rows.Count);
            Assert.Equal(1, ((DataTable)Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from BIZ_CDR_PRJSHEET where ID = 's33'" })).Rows.Count);
        }

        [Fact]
        public void SheetUploadAnsweredYesOverAnUnreadableLocalTableEndsQuietly()
        {
            UseLocalServer();
            Cyroto.Client.DACClient.ExcuteCommand("drop table BIZ_CDR_PRJMODE");
            using (FormUpdateDownloadData form = new FormUpdateDownloadData())
            {
                Assert.Equal(new[] { "表单、模板上传相关表为空，是否继续？" }, ReportTests.ClosingMessages(form.GetModeUpdate, null, delegate { return DialogResult.Yes; }).ToArray());
            }
        }

        [Fact]
        public void FunctionAccreditLeavesTheRolesCommandsAuthGrant()
        {
            UseLocalServer();
            RoleR1WithUserU1();
            const string ProjectType = "e4a7c1d0-0000-4000-8000-000000000044";
            Agent.CallService("Cyroto.BO.LoginBO.dll", "UpdateCommandsAuth", "@ROLE", "R1", "@SOLCONTENT", ProjectType, "1");
            using (FormFunctionAccredit form = new FormFunctionAccredit())
            {
                form.Show();
                TreeView users = (TreeView)Field(form, "tvUser");
                TreeNode role = users.SelectedNode = Find(users.Nodes, "资料员");
                DataGridView grid = (DataGridView)Field(form, "dg_GridSm");
                grid.Rows[0].Cells[2].Value = true;
                Assert.Equal(new[] { "数据保存成功！" }, ReportTests.ClosingMessages(delegate { Call(form, "btn_Save_Click", null, EventArgs.Empty); }).ToArray());
                users.SelectedNode = Find(users.Nodes, "u1");
                users.SelectedNode = role;
                Assert.Equal(true, grid.Rows[0].Cells[2].Value);
            }
            typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "u1", "" });
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            try
            {
                Assert.True(AuthCommonRuntime.GetBizAuth(ProjectType));
            }
            finally
            {
                typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "admin", "" });
            }
        }

        [Fact]
        public void CategoriesDownloadAfterTheirUploadAndTheServersOwnIsFiled()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Host.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            Agent.CallService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort", "c37a", "01", "路基", "S1", 1, 1);
            Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort", "c37s", "02", "桥梁", "S2", 1, 2);
            using (FormUpdateDownloadData form = new FormUpdateDownloadData())
            {
                Assert.Empty(ReportTests.ClosingMessages(delegate
                {
                    form.PrjsortUpdate();
                    form.PrjsortDownload();
                }));
            }
            Assert.Equal(1, Rows("select * from BIZ_CDS_PRJSORT where ID = 'c37s'").Rows.Count);
        }
    }
}
