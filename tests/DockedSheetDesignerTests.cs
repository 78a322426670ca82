/*
 * 010's sheet designer as 097's 资料管理 opens it in the main window: 新建表单 on 公共资源 → 表单 docks it as a
 * tab, and its own 关闭 (@CLOSE) closes that tab as the tab strip's X does.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.ClientUI;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Projects.RailWay;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    public class DockedSheetDesignerTests
    {
        private static TreeNode Find(TreeNodeCollection nodes, string flag)
        {
            foreach (TreeNode n in nodes)
            {
                n.TreeView.SelectedNode = n;
                Selection s = n.Tag as Selection;
                if (s != null && s.TypeFlag == flag) return n;
                TreeNode found = Find(n.Nodes, flag);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void DockedSheetDesignersCloseCommandClosesItsTab()
        {
            UseLocalServer();
            Agent.LoadCache();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            Client.RunTimeUI.MainForm main = new Client.RunTimeUI.MainForm();
            try
            {
                main.Show();
                Application.DoEvents();
                DockManager dock = (DockManager)typeof(FennoNex.MainForm).GetField("dockManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                // 工程项目 → 资料管理, docked as 042's menu item docks it
                string id = Rows("select ID from SYS_SOLCONTENT where DESCRIPTION = '资料管理'").Rows[0][0].ToString();
                ControlBase screen = (ControlBase)Agent.OpenRuntime(id);
                main.AddControl(id, "资料管理", null, screen, Cyroto.Interfaces.LayoutDockType.DockFill, null);
                Application.DoEvents();
                // 表单列表 → 公共资源 → 表单
                TreeView tree = (TreeView)Field(screen, "SheetTree");
                ((TabControl)tree.Parent.Parent).SelectedTab = (TabPage)tree.Parent;
                Application.DoEvents();
                tree.SelectedNode = Find(tree.Nodes, "@SHEETPUBLICMODE");
                int docs = dock.Documents.Length;
                Call(screen, "ExcuteSheetTree", "@SheetNewMode");
                Application.DoEvents();
                Content doc = dock.ActiveDocument;
                SheetDesignControl designer = Assert.IsType<SheetDesignControl>(doc.Controls[0]);
                Assert.Equal(docs + 1, dock.Documents.Length);

                // its toolbar's 关闭
                designer.ToolStrip_Main.Items.Cast<ToolStripItem>().First(i => "@CLOSE".Equals(i.Tag)).PerformClick();
                Application.DoEvents();
                Assert.True(doc.IsDisposed);
                Assert.Equal(docs, dock.Documents.Length);
            }
            finally
            {
                Cache.CustomCache.Remove("63B5B22C-2063-4079-A238-913B5AA35BF1");
                main.Dispose();
            }
        }
    }
}
