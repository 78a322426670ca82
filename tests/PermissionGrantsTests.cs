/*
 * The permission flow as a user walks it: 授权向导's 完成 keeps the client cache with the grants just
 * saved; 指令授权 lists the commands of a screen picked from its business tree for a role user granted
 * that screen. Run on a copy of the template database in local-service mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Auths.AuthDesigner;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Security.AuthStruct;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class PermissionGrantsTests
    {
        /// <summary>
        /// Tree keys of two screens, used as LIKEAS in SYS_TREEAUTH grant rows.
        /// </summary>
        private const string TreeDesigner = "a41d7c30-0000-4000-8000-00000000002a";
        private const string OrgChart = "a41d7c30-0000-4000-8000-00000000002d";

        /// <summary>
        /// 角色 R1（管理用户）与其用户 u1
        /// </summary>
        private static void NewRoleAndUser()
        {
            UseLocalServer();
            // Switches the client to local-DLL mode before any role or user rows are written.
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            Sql("insert into SYS_ROLES (ID, ROLECODE, ROLENAME, ROLETYPE) values ('r1', 'R1', 'R1', 1)");
            // USERROLE holds the role code R1, not the row ID r1.
            Sql("insert into SYS_USERS (ID, USERNAME, TRUENAME, USERROLE, PASSWORD) values ('u1', 'u1', 'u1', 'R1', '2jmj7l5rSw0yVb/vlWAYkK/YBwk=')");
            // Reloads the client cache so that the new role and user appear in it.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
        }

        private static void LogIn(string UserName)
        {
            // Calls the private SetUserContext step of login through reflection with an empty
            // second argument, then reloads the cache for that user.
            typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { UserName, "" });
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
        }

        /// <summary>
        /// Depth-first search that expands each node before searching its children, and returns the
        /// first node whose text matches, or null.
        /// </summary>
        private static TreeNode Find(TreeNodeCollection Nodes, string Text)
        {
            foreach (TreeNode n in Nodes)
            {
                if (n.Text == Text) return n;
                n.Expand();
                TreeNode found = Find(n.Nodes, Text);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void WizardFinishKeepsTheCacheWithTheGrants()
        {
            NewRoleAndUser();
            AuthWizard wizard = new AuthWizard();
            wizard.InitBizData();
            // Ticks the wizard cell of the tree-designer screen.
            wizard.SetCellTag(wizard.GetSpreadCell(wizard.BizSpread_Sheet1, "@Item", TreeDesigner, "@Tag"), true);
            // Saves the ticked grants for role code R1.
            new BizCatlogAuthManager(wizard).SaveAuthInfo("@ROLE", "R1");
            // Runs the inner wizard's OnFinish through reflection, as the 完成 button would.
            Call(Field(wizard, "MyWizard"), "OnFinish");

            Assert.NotNull(Cache.TableDictionary);
            // Exactly one grant row for R1 and that screen must remain in the cache after the
            // wizard finishes.
            Assert.Single(Cache.TableDictionary.Tables["SYS_TREEAUTH"].Select("AUTHOBJ = 'R1' and LIKEAS = '" + TreeDesigner + "'"));
        }

        [Fact]
        public void CommandsOfAScreenPickedFromTheBusinessTreeAreListed()
        {
            NewRoleAndUser();
            // Grants the org-chart screen to R1 directly in SQL, without going through the wizard.
            Sql("insert into SYS_TREEAUTH (ID, AUTHOBJ, ISROLE, LIKEAS, TREENAME) values ('t1', 'R1', 1, '" + OrgChart + "', 'A852F436-6CBB-44B8-AF8D-EEB97400BEC9')");
            try
            {
                // Logs in as u1 so that the business tree is built with u1's role grants.
                LogIn("u1");
                TreeView business = new TreeView();
                new Cyroto.Client.BizUIS.BizUIS().LoadTrees(business, "NEWSOLUTION", "业务");
                TreeNode picked = Find(business.Nodes, "组织结构图");
                using (CommandsAuth auth = new CommandsAuth())
                {
                    // The picked node's Selection Value is used as the screen id whose commands
                    // are listed.
                    auth.BizID = ((Selection)picked.Tag).Value;
                    auth.TreeDesciption = picked.Text;
                    auth.CreateActionTree();
                    // The command tree's root node is named after the picked screen.
                    Assert.Equal("组织结构图", ((TreeView)Field(auth, "BizTree")).Nodes[0].Text);
                }
            }
            finally
            {
                // Logs back in as admin so that later tests in the collection do not run as u1.
                LogIn("admin");
            }
        }
    }
}
