/*
 * Sheets and rights as a user reaches them: the cell formulas of SYS_CELLMETHOD on a sheet that 表单编辑's
 * 新建 makes and on one it reopens; 表格运行 on its cell view and tree, listing a person under the department he was
 * added to; 指令授权 filing a ticked screen for a role
 * whose user then holds it; 权限包上传 putting a role made as 权限结构设计 makes it on the application server
 * (its own host on a free port). Run on a copy of the template database in local-service mode.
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

        [Fact]
        public void CommandsAuthFilesTheTickedScreenForTheRoleItsUserHolds()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            Sql("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('d1', '01', '工程部')");
            Sql("insert into BIZ_DEP_POSITION (ID, POSTCODE, NAME, TODEP) values ('p1', '0101', '科员', '01')");
            Sql("insert into SYS_ROLES (ID, ROLECODE, ROLENAME, ROLETYPE, OFPOST) values ('r1', 'R1', '资料员', 1, '0101')");
            Sql("insert into SYS_USERS (ID, USERNAME, TRUENAME, USERROLE, PASSWORD) values ('u1', 'u1', 'u1', 'R1', '2jmj7l5rSw0yVb/vlWAYkK/YBwk=')");
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            const string OrgChart = "a41d7c30-0000-4000-8000-00000000002d";
            using (Form f = new Form())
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
    }
}
