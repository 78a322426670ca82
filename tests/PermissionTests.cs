/*
 * The permission screens and the document manager, opened through the registry rows that file them:
 * 档案管理's 资源管理 (017's frmMain) and 工程项目 (018) nodes; the organisation that 权限结构设计 (005)
 * builds shows in the AUTHOBJ tree level by level, its unit in 组织结构图's list and its person in the
 * user picker's view, and the new user logs in with the new role; a role the authorisation wizard
 * grants one screen opens that screen from the menu and is refused another.
 * Run on a copy of the template database in local-service mode.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Common.ContextCache;
using Cyroto.Security.AuthStruct;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class PermissionTests
    {
        private const string TreeDesigner = "a41d7c30-0000-4000-8000-00000000002a";
        private const string AuthStructDesigner = "a41d7c30-0000-4000-8000-00000000002c";

        /// <summary>
        /// 组织结构图 with its unit list in reach.
        /// </summary>
        private class OrgChart : AuthStructControl
        {
            public ComboBox Units()
            {
                LoadDepList();
                return (ComboBox)typeof(AuthStructControl).GetField("comboBox_Dep", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
            }
        }

        /// <summary>
        /// A unit, a department, a position and a role (type 1) as 权限结构设计 adds them, and the
        /// role's user wang through its user dialog; returns the role.
        /// </summary>
        private static Role NewOrganisation()
        {
            UseLocalServer();
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            Unit unit = new Unit("总部");
            unit.New("");
            Department dep = new Department("工程部");
            dep.New(unit.ObjectCode, "");
            Position post = new Position("技术员");
            post.New("", dep.ObjectCode);
            Role role = new Role("技术组");
            role.RoleType = new RoleType() { TypeID = "1" };
            role.New(post.ObjectCode);
            using (NewUserDialog dlg = new NewUserDialog())
            {
                dlg.SelectedNode = new TreeNode(role.Text) { Tag = new Selection() { TypeFlag = "@ROLE", Code = role.ObjectCode } };
                dlg.textBox_UserName.Text = "wang";
                dlg.textBox_TrueName.Text = "王工";
                dlg.Show();
                dlg.AcceptButton.PerformClick();
            }
            return role;
        }

        /// <summary>
        /// 以用户身份登录（登录时设置用户上下文的那一步）
        /// </summary>
        private static void LogIn(string UserName)
        {
            typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { UserName, "" });
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
        }

        [Fact]
        public void ArchiveNodesOpenTheDocumentManagerAndTheProjectItems()
        {
            UseLocalServer();
            Form manager = CallBiz("e4a7c1d0-0000-4000-8005-000000000002");
            Assert.IsType<Cyroto.Client.Doc.DataManage.frmMain>(manager);
            manager.Close();
            Form items = CallBiz("e4a7c1d0-0000-4000-8005-000000000001");
            Assert.IsType<Cyroto.Client.DOC.ProjectItem.FormProjectItem>(items);
            items.Close();
        }

        [Fact]
        public void OrganisationShowsLevelByLevelAndItsUserLogsIn()
        {
            Role role = NewOrganisation();
            using (TreeView tree = new TreeView())
            {
                new Cyroto.Client.BizUIS.BizUIS().LoadTrees(tree, "AUTHOBJ", "权限结构");
                TreeNode node = tree.Nodes[0];
                foreach (string level in new[] { "@DEP", "@DEP", "@POSITION", "@ROLE", "@USER" })
                {
                    node = node.Nodes[0];
                    Assert.Equal(level, ((Selection)node.Tag).TypeFlag);
                }
                Assert.Equal("王工", node.Text);
                Assert.IsType<Department>(Translator.Create(node.Parent.Parent.Parent));
            }
            using (OrgChart chart = new OrgChart())
            {
                ComboBox units = chart.Units();
                Assert.Equal("总部", units.GetItemText(units.Items[0]));
            }
            GridControl picker = new GridControl();
            picker.LoadView("80c6eb91-ba67-4880-b79d-aec80e11f871");
            DataRow person = picker.SelectValue("BIZ_PSN_BASEINFO.CODE = 'wang'").Tables[0].Rows[0];
            Assert.Equal("王工", person["Name"]);

            LogIn("wang");
            Assert.Equal(role.ObjectCode, ClientLoginInfos.ClientLoginInfo.UserRoleCode);
            Assert.Equal(1, ClientLoginInfos.ClientLoginInfo.UserRoleType);
        }

        [Fact]
        public void RoleIsRefusedTheScreensTheWizardDidNotGrant()
        {
            Role role = NewOrganisation();
            using (AuthWizard wizard = new AuthWizard())
            {
                wizard.InitBizData();
                wizard.SetCellTag(wizard.GetSpreadCell(wizard.BizSpread_Sheet1, "@Item", TreeDesigner, "@Tag"), true);
                new BizCatlogAuthManager(wizard).SaveAuthInfo("@ROLE", role.ObjectCode);
            }
            LogIn("wang");
            Assert.NotNull(Agent.OpenRuntime(TreeDesigner, false));
            Assert.Null(Agent.OpenRuntime(AuthStructDesigner, false));
        }
    }
}
