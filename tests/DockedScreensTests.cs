/*
 * The main window's docked screens as the start page opens them: the tab strip's close button
 * closes the active screen through its closing events, a screen that closes itself takes its tab
 * with it, a screen with no title docks under its business's name, and 052 / 116 (one base class)
 * dock as two screens. 资源管理's 用户设计 adds a user over Tab, who logs in with the empty password.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.ClientUI;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    public class DockedScreensTests
    {
        private const string LayoutKey = "63B5B22C-2063-4079-A238-913B5AA35BF1";

        private static void WithMainWindow(Action<Client.RunTimeUI.MainForm, DockManager> test)
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            Client.RunTimeUI.MainForm main = new Client.RunTimeUI.MainForm();
            try
            {
                main.Show();
                Application.DoEvents();
                test(main, (DockManager)typeof(FennoNex.MainForm).GetField("dockManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main));
            }
            finally
            {
                Cache.CustomCache.Remove(LayoutKey);
                main.Dispose();
            }
        }

        private static FennoNex.BaseDocument Document(DockManager dock, string key)
        {
            foreach (Content c in dock.Documents)
            {
                FennoNex.BaseDocument doc = c as FennoNex.BaseDocument;
                if (doc != null && doc.Key == key) return doc;
            }
            return null;
        }

        private static Button CloseButton(DockManager dock)
        {
            foreach (ContentWindow cw in dock.ContentWindows)
                if (cw.DockState == DockState.Document)
                    foreach (Control c in cw.Controls)
                        if (c is Button) return (Button)c;
            return null;
        }

        [Fact]
        public void TheTabsCloseButtonClosesTheScreenThroughItsClosingEvents()
        {
            WithMainWindow(delegate(Client.RunTimeUI.MainForm main, DockManager dock)
            {
                int closing = 0, closed = 0;
                main.DocumentClosingEventHandler += delegate { closing++; };
                main.DocumentClosedEventHandler += delegate { closed++; };
                // 表字典 (105)：窗体没有标题，停靠页取业务的名称
                CallBiz("74F4D612-6DC2-45b3-890E-A04B825E1B08");
                FennoNex.BaseDocument doc = Document(dock, "74F4D612-6DC2-45b3-890E-A04B825E1B08");
                Assert.Equal("表字典", doc.Text);
                Assert.Same(doc, dock.ActiveDocument);

                CloseButton(dock).PerformClick();
                Application.DoEvents();
                Assert.Equal(1, closing);
                Assert.Equal(1, closed);
                Assert.True(doc.IsDisposed);
                Assert.Null(Document(dock, "74F4D612-6DC2-45b3-890E-A04B825E1B08"));
            });
        }

        [Fact]
        public void AScreenThatClosesItselfTakesItsTab()
        {
            WithMainWindow(delegate(Client.RunTimeUI.MainForm main, DockManager dock)
            {
                int docs = dock.Documents.Length;
                // 点名设计 (049)，停靠在承载它的 ControlBase 里；释放它自己
                Form screen = CallBiz("8d07fba8-0538-4110-9607-e8693499342d");
                Assert.Equal("点名设计", Document(dock, "8d07fba8-0538-4110-9607-e8693499342d").Text);
                screen.Dispose();
                Application.DoEvents();
                Assert.Equal(docs, dock.Documents.Length);

                // 直接停靠的业务控件（如104的工作管理）“关闭”时释放自己
                ControlBase control = new ControlBase();
                main.AddControl("T3", "工作管理", null, control, LayoutDockType.DockFill, "");
                Assert.Equal(docs + 1, dock.Documents.Length);
                control.Dispose();
                Application.DoEvents();
                Assert.Equal(docs, dock.Documents.Length);
            });
        }

        [Fact]
        public void MixedDataAndTestDataDockAsTwoScreens()
        {
            WithMainWindow(delegate(Client.RunTimeUI.MainForm main, DockManager dock)
            {
                Form test = CallBiz("1347CB9E-315B-4390-B0CB-29F1F1712897");
                Form mix = CallBiz("7a1d0c2e-0000-4000-8005-000000000001");
                Assert.IsType<DataManagerMix.ManagerMix>(mix);
                Assert.NotEqual(((Cyroto.Client.BizUI.UIBase.FormBase)test).GUID, ((Cyroto.Client.BizUI.UIBase.FormBase)mix).GUID);
                Assert.Same(mix, ((Control)dock.ActiveDocument.Controls[0]).Controls[0]);
                Assert.Equal(3, dock.Documents.Length);
            });
        }

        private static void Tab(DataGridView grid)
        {
            typeof(DataGridView).GetMethod("ProcessDataGridViewKey", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new KeyEventArgs(Keys.Tab) });
            Application.DoEvents();
        }

        [Fact]
        public void UserDesignAddsAUserOverTabWhoLogsInWithTheEmptyPassword()
        {
            UseLocalServer();
            Cyroto.Client.UserDesign.UserDesignForm form = new Cyroto.Client.UserDesign.UserDesignForm();
            form.Show();
            Application.DoEvents();
            DataGridView grid = (DataGridView)typeof(Cyroto.Projects.RailWay.TableSetForm).GetField("grid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.False(grid.Columns["PASSWORD"].Visible);
            grid.Focus();
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["USERNAME"];
            Application.DoEvents();
            Assert.Equal(3, ((DataTable)grid.DataSource).Rows.Count);
            Assert.Equal(grid.NewRowIndex - 1, grid.CurrentCell.RowIndex);
            grid.BeginEdit(true);
            grid.EditingControl.Text = "t3user";
            Application.DoEvents();
            // Tab 到下一列：姓名，再到角色
            Tab(grid);
            Assert.Equal("TRUENAME", grid.CurrentCell.OwningColumn.Name);
            Tab(grid);
            grid.BeginEdit(true);
            grid.EditingControl.Text = "01";
            Tab(grid);
            Assert.Equal("ROLENAME", grid.CurrentCell.OwningColumn.Name);
            // 进入新行又离开、未填写的行不保存
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["USERNAME"];
            Application.DoEvents();

            Assert.Equal(new[] { "保存成功" }, ReportTests.ClosingMessages(delegate
            {
                typeof(Cyroto.Projects.RailWay.TableSetForm).GetMethod("btnSave_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { null, EventArgs.Empty });
            }));
            form.Close();
            Assert.Equal(3, Rows("select ID from SYS_USERS").Rows.Count);
            DataTable users = Rows("select ID, PASSWORD from SYS_USERS where USERNAME = 't3user'");
            Assert.Equal(1, users.Rows.Count);
            Assert.NotEqual("", users.Rows[0]["ID"].ToString());
            Assert.True(Agent.CheckUser("t3user", ""));
            // 登录时读出用户的有效期
            string user = ClientLoginInfos.ClientLoginInfo.UserName;
            typeof(Agent).GetMethod("SetUserContext", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "t3user", "" });
            Assert.True(ClientLoginInfos.ClientLoginInfo.UserInvalidDate > DateTime.Now);
            ClientLoginInfos.ClientLoginInfo.UserName = user;
        }
    }
}
