/*
 * The railway workbenches of the 工程项目 menu on a copy of the template database in local-service mode:
 * 125's 建设项目管理 makes a project type in 工程划分维护 and its work breakdown, a construction project in
 * 新建建设项目 (whose 铁路级别 lists the type) and a specialty work from the type's breakdown; 097's 资料管理
 * renames a project node of its tree (the level the defined tree gives the node).
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class ProjectWorkbenchTests
    {
        /// <summary>
        /// Looks up the content row whose DESCRIPTION is the menu text, opens it at runtime and
        /// hosts the returned control full-size on a new shown form. DoEvents lets pending messages
        /// run before the test touches the screen. Rows[0] throws when no content has that text.
        /// </summary>
        internal static ControlBase OpenFromMenu(string content)
        {
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            string id = Rows("select ID from SYS_SOLCONTENT where DESCRIPTION = '" + content + "'").Rows[0][0].ToString();
            ControlBase screen = (ControlBase)Agent.OpenRuntime(id);
            Form page = new Form();
            screen.Dock = DockStyle.Fill;
            page.Controls.Add(screen);
            page.Show();
            Application.DoEvents();
            return screen;
        }

        internal static void Set(Form f, string name, string text)
        {
            ((Control)Field(f, name)).Text = text;
        }

        /// <summary>
        /// 对话框的按钮在计时器处理之后再按：它弹出的窗口（提示、下一级对话框）由计时器照常应答
        /// </summary>
        internal static void Later(Form f, MethodInvoker action)
        {
            // The "later" tag keeps repeated callbacks on the same dialog from posting the action
            // twice. BeginInvoke runs the action after the callback returns, so forms it opens are
            // answered by the same callback.
            if (f.Tag as string == "later") return;
            f.Tag = "later";
            f.BeginInvoke(action);
        }

        [Fact]
        public void WelnoZoMakesAProjectTypeAProjectOfThatTypeAndASpecialtyFromItsBreakdown()
        {
            UseLocalServer();
            ControlBase screen = OpenFromMenu("建设项目管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");

            // 系统 → 工程划分维护: a class under the root, then a specialty under the class.
            string[][] types = { new[] { "铁路工程施工质量验收标准", "I级铁路" }, new[] { "I级铁路", "路基工程" } };
            foreach (string[] t in types)
            {
                ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteToolsTree", "@GCHFWH"); }, delegate (Form f)
                {
                    if (f.GetType().Name == "frmPrjType")
                    {
                        TreeView tv = (TreeView)Field(f, "tvMain");
                        TreeNode parent = Find(tv.Nodes, t[0]);
                        // The list dialog is handled only on its first callback. The tag starts
                        // null, becomes "" here and then "later", so any further callback returns
                        // at this point.
                        if (f.Tag != null) return;
                        f.Tag = "";
                        tv.SelectedNode = parent;
                        Later(f, delegate { Call(f, "tbtnAdd_Click", f, EventArgs.Empty); f.Close(); });
                    }
                    else if (f.GetType().Name == "dlgPrjType")
                    {
                        Set(f, "txtName", t[1]);
                        Later(f, delegate { Call(f, "btnOK_Click", f, EventArgs.Empty); });
                    }
                });
            }
            // Codes grow by four digits per level, giving 0001 for the class and 00010001 for the
            // specialty under it.
            Assert.Equal(new[] { "0001", "00010001" }, Rows("select CODE from BIZ_RWY_PROJECTTYPE order by CODE").Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()));

            // 新建建设项目 on the root, with one contract section.
            tree.SelectedNode = tree.Nodes[0];
            string rail = null;
            ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteLeftMainTree", "@NewPrj"); }, delegate (Form f)
            {
                if (f.GetType().Name != "frmNewPrj") return;
                // The type box is read before anything is set, so it shows the default 铁路级别, which
                // is expected to be the class made above.
                rail = ((ComboBox)Field(f, "cmbType")).Text;
                Set(f, "txtPrjName", "京沪线");
                ((NumericUpDown)Field(f, "numCount")).Value = 1;
                Later(f, delegate { Call(f, "btnOK_Click", f, EventArgs.Empty); });
            });
            Assert.Equal("I级铁路", rail);
            // The tree is read again from the field so the search runs on the tree the field holds
            // after the dialog.
            tree = (TreeView)Field(screen, "MainListTree");
            TreeNode contract = Find(tree.Nodes, "新合同段1");
            Assert.Equal("京沪线", contract.Parent.Text);

            // 新建专业工程 on the section lists the class's breakdown; the specialty ticked is filed under it.
            tree.SelectedNode = contract;
            ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteLeftMainTree", "@NewZYGC"); }, delegate (Form f)
            {
                if (f.GetType().Name != "frmNewSpecial") return;
                TreeView tv = (TreeView)Field(f, "tvMain");
                Find(tv.Nodes, "路基工程").Checked = true;
                Later(f, delegate { Call(f, "btnOK_Click", f, EventArgs.Empty); });
            });
            Assert.Equal("路基工程", Rows("select DESCRIPTION from BIZ_RWY_SPECIAL").Rows[0][0]);
            screen.FindForm().Close();
        }

        [Fact]
        public void RailwayDataManagerRenamesAProjectOfItsTree()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME) VALUES ('p1', '0001', '京沪线')");
            ControlBase screen = OpenFromMenu("资料管理");
            TreeView tree = (TreeView)Field(screen, "MainListTree");
            // The first child of the first root node is the node selected for renaming, where the
            // defined tree places the project.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            ReportTests.ClosingMessages(delegate { Call(screen, "ExcuteLeftMainTree", "@ReName"); }, delegate (Form f)
            {
                if (f.GetType().Name != "FormUpdateColName") return;
                ((TextBox)f.GetType().GetProperty("txb_Name").GetValue(f)).Text = "京沪高铁";
                // Setting DialogResult closes the modal rename dialog as if OK had been pressed.
                f.DialogResult = DialogResult.OK;
            });
            Assert.Equal("京沪高铁", Rows("select PRJNAME from BIZ_CDR_PRJITEM where ID = 'p1'").Rows[0][0]);
            // Both the stored PRJNAME and the node text must show the new name.
            Assert.NotNull(Find(tree.Nodes, "京沪高铁"));
            screen.FindForm().Close();
        }
    }
}
