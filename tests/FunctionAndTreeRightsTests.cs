/*
 * 资源管理's 系统 menu (017), on a copy of the template database in local-service mode: 功能授权's
 * 保存 right for a user lets the design sheet (102) save for that user, also when ticked in a sorted
 * list; 树功能授权 saved with nothing ticked takes the role's rights away and says so, and its 反选
 * reverses the ticks at every level.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.Doc.ThreeTreeAccredit;
using Cyroto.Client.FunctionAccredit;
using Cyroto.Clinet.DOC.DesignSheetEx;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// It shares the Server collection, so it never runs alongside other tests that touch the same
    /// database and caches.
    /// </summary>
    [Collection("Server")]
    public class FunctionAndTreeRightsTests
    {
        /// <summary>
        /// Depth-first search for the first node whose Tag is a Selection with that TypeFlag and
        /// whose Code or Value matches; null when none does.
        /// </summary>
        private static TreeNode Node(TreeNodeCollection Nodes, string TypeFlag, string Value)
        {
            foreach (TreeNode n in Nodes)
            {
                Selection s = n.Tag as Selection;
                if (s != null && s.TypeFlag == TypeFlag && (s.Code == Value || s.Value == Value))
                    return n;
                TreeNode found = Node(n.Nodes, TypeFlag, Value);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static void Start()
        {
            UseLocalServer();
            // The right screens read the table dictionary, so it is loaded from the server first.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
        }

        /// <summary>
        /// 功能授权 shown for admin, chosen in its user tree.
        /// </summary>
        private static FormFunctionAccredit AdminAccredit()
        {
            Start();
            ClientLoginInfos.ClientLoginInfo.UserName = "admin";
            FormFunctionAccredit form = new FormFunctionAccredit();
            form.Show();
            TreeView users = (TreeView)Field(form, "tvUser");
            // Selecting admin's @USER node is expected to fill dg_GridSm with admin's rights,
            // which the callers tick.
            users.SelectedNode = Node(users.Nodes, "@USER", "admin");
            return form;
        }

        [Fact]
        public void SaveRightOfFunctionAccreditLetsTheDesignSheetSave()
        {
            using (FormFunctionAccredit form = AdminAccredit())
            {
                DataGridView grid = (DataGridView)Field(form, "dg_GridSm");
                // Column 0 holds the action name and column 2 the tick; every row named 保存 is
                // ticked.
                foreach (DataGridViewRow row in grid.Rows)
                    if ("保存".Equals(row.Cells[0].Value))
                        row.Cells[2].Value = true;
                // The private save handler is run directly and must show exactly one success
                // message.
                Assert.Equal(new[] { "数据保存成功！" }, ReportTests.ClosingMessages(delegate { Call(form, "btn_Save_Click", null, EventArgs.Empty); }).ToArray());
            }
            // 设计表单的保存按钮所查的权限
            FormDesignSheet sheet = (FormDesignSheet)FormatterServices.GetUninitializedObject(typeof(FormDesignSheet));
            Assert.True(sheet.HaveActionAuth("@SaveSM"));
        }

        /// <summary>
        /// 功能授权 for admin: the form/template list sorted by its name column's header, then 保存 ticked
        /// </summary>
        [Fact]
        public void RightTickedInASortedListIsTheOneSaved()
        {
            using (FormFunctionAccredit form = AdminAccredit())
            {
                DataGridView grid = (DataGridView)Field(form, "dg_GridSm");
                // The sort comes before the ticking, so the saved right must follow the row ticked
                // in sorted order, not the row's old position.
                grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                foreach (DataGridViewRow row in grid.Rows)
                    if ("保存".Equals(row.Cells[0].Value))
                        row.Cells[2].Value = true;
                Assert.Equal(new[] { "数据保存成功！" }, ReportTests.ClosingMessages(delegate { Call(form, "btn_Save_Click", null, EventArgs.Empty); }).ToArray());
            }
            Assert.Equal("@SaveSM", Rows("select ACTIONTYPEFLAG from SYS_ACTIONAUTH where AUTHTYPEFLAG = '@USER' and AUTHOR = 'admin'").Rows[0][0]);
        }

        [Fact]
        public void SaveRightOfFunctionAccreditForTheRoleLetsTheDesignSheetSave()
        {
            Start();
            ClientLoginInfos.ClientLoginInfo.UserName = "admin";
            // The user has role 01, and the right is granted only to that role, so the check must
            // fall back to the role's rows.
            ClientLoginInfos.ClientLoginInfo.UserRoleCode = "01";
            // 功能授权为角色 01 保存的保存权限行
            Sql("insert into SYS_ACTIONAUTH (ID, UIID, AUTHTYPEFLAG, AUTHOR, ACTIONTYPEFLAG) values ('r1', '1347CB9E-315B-4390-B0CB-29F1F1712897', '@ROLE', '01', '@SaveSM')");
            FormDesignSheet sheet = (FormDesignSheet)FormatterServices.GetUninitializedObject(typeof(FormDesignSheet));
            Assert.True(sheet.HaveActionAuth("@SaveSM"));
        }

        [Fact]
        public void TreeRightsSavedWithNothingTickedAreTakenAway()
        {
            Start();
            Sql("insert into SYS_TREEAUTH (ID, AUTHOBJ, ISROLE, LIKEAS, TREENAME, TREETAGER) values ('t1', '01', 1, '0001', 'ZLGL', '@PRJ')");
            using (FormThreeTreAcctedit form = new FormThreeTreAcctedit())
            {
                form.Show();
                TreeView users = (TreeView)Field(form, "TreeUse");
                users.SelectedNode = Node(users.Nodes, "@ROLE", "01");
                // Saved with no node ticked, the form must still report success.
                Assert.Equal(new[] { "保存成功!" }, ReportTests.ClosingMessages(delegate { Call(form, "btn_Save_Click", null, EventArgs.Empty); }).ToArray());
            }
            Assert.Equal(0, Rows("select * from SYS_TREEAUTH where AUTHOBJ = '01'").Rows.Count);
        }

        [Fact]
        public void TreeRightsReverseSelectionReversesEveryLevel()
        {
            Start();
            using (FormThreeTreAcctedit form = new FormThreeTreAcctedit())
            {
                form.Show();
                ((TabControl)Field(form, "tabControl")).SelectedTab = (TabPage)Field(form, "tb_Mode");
                TreeView tree = (TreeView)Field(form, "TreeMode");
                // 公共资源及其下的模板勾选，文件未勾选
                TreeNode publicNode = tree.Nodes[0].Nodes[0];
                tree.SelectedNode = publicNode;
                publicNode.Checked = true;
                publicNode.Nodes[0].Checked = true;
                // Reverse selection unticks the checked node and its checked child and ticks the
                // unchecked child, at every level.
                Call(form, "btn_AllUnSel_Click", null, EventArgs.Empty);
                Assert.False(publicNode.Checked);
                Assert.False(publicNode.Nodes[0].Checked);
                Assert.True(publicNode.Nodes[1].Checked);
            }
        }
    }
}
