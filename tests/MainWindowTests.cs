/*
 * The run-time main window that the start opens (361 on 131) and the programs started beside it:
 * the module lists show the start page's modules and draw a chosen module's flow on the start page;
 * the layout items of 窗口 save and restore the panes of the activated screen; 消息客户端 opens the
 * chat window; closing the main window asks about a screen's unsaved data before the exit dialog;
 * the About box, the advertising window and the updater work from the shipped settings;
 * 061's department list and 薪资基础数据 open on the shipped database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Bases.ControlBases;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using DalriLor;
using IS.VELVETO.WinUI.DataExpress.NavBar;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Key of the Cache.CustomCache entry that holds the layout screens dock into;
        /// MainMenuTests puts its LayoutRecorder under the same key, and WithMainWindow removes the
        /// entry after every test.
        /// </summary>
        private const string LayoutKey = "63B5B22C-2063-4079-A238-913B5AA35BF1";

        /// <summary>
        /// 在本地服务上打开主窗口，测试后关掉它并撤销其在缓存中的登记
        /// </summary>
        private static void WithMainWindow(Action<Client.RunTimeUI.MainForm> test)
        {
            UseLocalServer();
            // Set before the MainForm is constructed, so the whole life of the window, from
            // construction through Show to Dispose, runs with local DLLs.
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // 以管理员（角色类型0，如种子中的admin）使用，不受前面测试留下的用户影响
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            // Built outside the try: if the constructor throws there is no window to dispose, and
            // the finally is not reached.
            Client.RunTimeUI.MainForm main = new Client.RunTimeUI.MainForm();
            try
            {
                // Show followed by DoEvents lets the Load handlers and any queued messages run, so
                // the docked panes and the start page exist before the test looks for them.
                main.Show();
                Application.DoEvents();
                test(main);
            }
            finally
            {
                // Runs even when the test throws, so a later test never finds this disposed
                // window's layout in the cache.
                Cache.CustomCache.Remove(LayoutKey);
                main.Dispose();
            }
        }

        /// <summary>
        /// Matches the top-level text exactly, including the &amp;-mnemonic (for example
        /// "窗口(&amp;W)"), then looks only at that menu's direct drop-down items. When nothing
        /// matches it throws with "menu/item" in the message, so a renamed item fails with its path
        /// rather than a null reference.
        /// </summary>
        private static ToolStripItem MenuItem(Form main, string menu, string item)
        {
            foreach (ToolStripMenuItem top in main.MainMenuStrip.Items)
            {
                if (top.Text != menu) continue;
                foreach (ToolStripItem sub in top.DropDownItems)
                    if (sub.Text == item) return sub;
            }
            throw new ArgumentException(menu + "/" + item);
        }

        /// <summary>
        /// Depth-first search in Controls order: a control is tested before its children, and the
        /// first match wins. It returns null when no control of type T satisfies the predicate.
        /// </summary>
        private static T Find<T>(Control parent, Predicate<T> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T t = c as T;
                if (t != null && match(t)) return t;
                // Recurses into c even when c is a T that did not match, so a match nested inside
                // a non-matching T is still found.
                T inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }

        private static NewStartPonit StartPage(Client.RunTimeUI.MainForm main)
        {
            // Looks up the content the main window holds under the persist string of the
            // ClientWebPage type, then takes the first NewStartPonit anywhere inside it.
            return Find<NewStartPonit>(main.GetContentFromPersistString(typeof(FennoNex.ClientWebPage).ToString()), delegate { return true; });
        }

        [Fact]
        public void ModuleListsShowTheStartPagesModulesAndDrawTheirFlows()
        {
            WithMainWindow(delegate(Client.RunTimeUI.MainForm main)
            {
                NewStartPonit start = StartPage(main);
                // Flows are drawn into PN_Right. The panel is cleared before each click, so
                // Assert.NotEmpty proves the click drew something.
                Panel flows = (Panel)start.Controls["PN_Right"];

                // 抽屉式模块列表在窗口打开时停靠，其模块组即首页面的模块组
                ControlBase drawer = main.GetControl("抽屉式模块列表", LayoutDockType.DockLeft);
                // The first NavBarControl inside the drawer pane that the window docked on the
                // left when it opened.
                NavBarControl bar = Find<NavBarControl>(drawer, delegate { return true; });
                // The group count must match, and the loop below checks that the names match in
                // the same order.
                Assert.Equal(start.BizMainFlow.Groups.Count, bar.Groups.Count);
                for (int i = 0; i < bar.Groups.Count; i++)
                    Assert.Equal(start.BizMainFlow.Groups[i].Name, bar.Groups[i].Name);
                flows.Controls.Clear();
                NavBarItem item = bar.Groups[0].ItemLinks[0].Item;
                // The item is clicked through the Button inside the bar whose text equals the
                // item's caption, as a user would click it.
                Find<Button>(bar, delegate(Button b) { return b.Text == item.Caption; }).PerformClick();
                Assert.NotEmpty(flows.Controls);

                // 树型模块列表：单击模块在首页面显示其流程
                ((ToolStripMenuItem)MenuItem(main, "窗口(&W)", "树型模块列表(&L)")).PerformClick();
                // Found only after the menu click above, because that click is what docks the tree
                // list on the left.
                TreeView tree = Find<TreeView>(main.GetControl("树型模块列表", LayoutDockType.DockLeft), delegate { return true; });
                tree.ExpandAll();
                // After ExpandAll, this is the first module under the first root node.
                TreeNode module = tree.Nodes[0].Nodes[0];
                flows.Controls.Clear();
                // OnNodeMouseClick is protected, so it is called by reflection with a single left
                // click at (0,0). This raises NodeMouseClick as a real click would, without the
                // node having to be on screen.
                tree.GetType().GetMethod("OnNodeMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(module, MouseButtons.Left, 1, 0, 0) });
                Assert.NotEmpty(flows.Controls);
            });
        }

        [Fact]
        public void LayoutItemsSaveAndRestoreTheActivatedScreensPanes()
        {
            WithMainWindow(delegate(Client.RunTimeUI.MainForm main)
            {
                // 系统设计/指标平台菜单打开的指标设计（停靠窗格：指标类型、指标属性）
                string bizId = "a41d7c30-0000-4000-8000-000000000021";
                // The false argument is passed as given; the result is cast to ControlStandard to
                // reach its DockManager.
                ControlStandard screen = (ControlStandard)Agent.OpenRuntime(bizId, false);
                screen.Show();
                Application.DoEvents();
                // The saved layout lives at LocalStartPath\cfg\Docks\<bizId>.xml.
                string file = Path.Combine(Path.Combine(Path.Combine(ClientLoginInfos.ClientLoginInfo.LocalStartPath, "cfg"), "Docks"), bizId + ".xml");
                // Deleted first, so the File.Exists check below proves that the save itself wrote
                // the file.
                File.Delete(file);
                IS.VELVETO.WinUI.Docking.Content pane = screen.DockManager.Contents["指标类型"];
                try
                {
                    // The save may show a modal message; closing every modal form lets
                    // PerformClick return.
                    ReportTests.ClosingMessages(delegate
                    {
                        MenuItem(main, "窗口(&W)", "保存布局(&S)").PerformClick();
                    }, delegate(Form f) { if (f.Modal) f.Close(); });
                    Assert.True(File.Exists(file));
                    // Shrinks the pane to 17×17. A width other than 17 after 打开布局 proves the saved
                    // size was applied again.
                    pane.DisplaySize = new System.Drawing.Size(17, 17);
                    MenuItem(main, "窗口(&W)", "打开布局(&O)").PerformClick();
                    Assert.NotEqual(17, pane.DisplaySize.Width);

                    ReportTests.ClosingMessages(delegate
                    {
                        MenuItem(main, "窗口(&W)", "恢复当前窗口原始状态(&R)").PerformClick();
                    }, delegate(Form f) { if (f.Modal) f.Close(); });
                    // Restoring the original state must also delete the saved layout file.
                    Assert.False(File.Exists(file));
                }
                finally
                {
                    // Runs even when an assert fails, so no saved layout is left for later runs.
                    File.Delete(file);
                }
            });
        }

        [Fact]
        public void MessageClientOpensTheChatWindow()
        {
            WithMainWindow(delegate(Client.RunTimeUI.MainForm main)
            {
                MenuItem(main, "窗口(&W)", "消息客户端").PerformClick();
                Form chat = null;
                // Scans every open form; if several chat windows are open, the last one listed is
                // taken.
                foreach (Form f in Application.OpenForms)
                    if (f is MireRia.BizChatForm) chat = f;
                Assert.NotNull(chat);
                try
                {
                    Assert.True(chat.Visible);
                    // The chat window is registered per thread, under "消息客户端_" followed by the
                    // managed thread id.
                    Assert.NotNull(Cache.CustomCache["消息客户端_" + Thread.CurrentThread.ManagedThreadId]);
                }
                finally
                {
                    // Closed in finally, so a failed assertion does not leave a chat window open
                    // for the next test.
                    chat.Close();
                }
            });
        }

        [Fact]
        public void ScreenThatShowsItselfDocksInTheMainWindow()
        {
            WithMainWindow(delegate(Client.RunTimeUI.MainForm main)
            {
                // 启动页的薪资基础数据（061 frmPayBase，073 frmTreeCell 的 Start 自己调用 Show）
                CallBiz("E85F1B02-3445-4286-87EA-5C1343DEE9A8").Dispose();
                Application.DoEvents();
                Form screen = null;
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().FullName == "ERPBOMS.frmPayBase") screen = f;
                Assert.NotNull(screen);
                // TopLevel false means the form was turned into a child control rather than left
                // as a window of its own.
                Assert.False(screen.TopLevel);
                Control docked = screen;
                while (docked != null && docked != main) docked = docked.Parent;
                Assert.Same(main, docked);
                // 多表录入控件在基类录入控件的位置，界面（菜单）已载入
                Control cell = Find<Cyroto.Client.BizUIS.Controls.CellInputTables>(screen, delegate { return true; });
                Assert.NotNull(cell);
                // The multi-table input control must sit where the base input control was, in
                // panGrid.
                Assert.Equal("panGrid", cell.Parent.Name);
                // A non-empty MyMenuStrip shows that the screen's interface, with its menu, was
                // loaded.
                Assert.NotEmpty(((Cyroto.Client.BizUI.UIBase.DockBase)screen).MyMenuStrip.Items);
                screen.Dispose();
            });
        }

        /// <summary>
        /// 关闭主窗口：确认退出后在未保存数据的提示上取消，主窗口留着，退出对话框不出现，提示只问一次
        /// </summary>
        [Fact]
        public void ExitCancelledAtUnsavedDataKeepsTheWindowWithoutTheExitDialog()
        {
            WithMainWindow(delegate(Client.RunTimeUI.MainForm main)
            {
                // 指标平台菜单打开的录入表设计，有未保存的修改
                ControlStandard screen = (ControlStandard)Agent.OpenRuntime("a41d7c30-0000-4000-8000-000000000022", false);
                screen.Show();
                Application.DoEvents();
                // Dirty is a non-public instance field of InputDesigner. Setting it by reflection
                // gives the screen an unsaved change without editing anything; SetValue requires
                // the opened screen to be an InputDesigner.
                System.Reflection.FieldInfo dirty = typeof(Cyroto.Norm.UniversalNorm.InputDesigner).GetField("Dirty", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                dirty.SetValue(screen, true);
                List<string> others = new List<string>();
                // main.Close runs inside ClosingMessages. Modal forms go to the first callback,
                // and message boxes go to the second, which answers Yes only to the exit question
                // and Cancel to everything else, so the unsaved-data prompt is cancelled.
                List<string> shown = ReportTests.ClosingMessages(main.Close, delegate(Form f)
                {
                    // 别的模态窗口（退出对话框）记下类名后关掉
                    if (f.Modal)
                    {
                        // Only modal forms that are not message boxes arrive here. Their class
                        // names are recorded, and the list must stay empty, meaning the exit
                        // dialog never opened.
                        others.Add(f.GetType().Name);
                        f.Close();
                    }
                }, delegate(string text)
                {
                    return text.StartsWith("确定要退出系统") ? DialogResult.Yes : DialogResult.Cancel;
                });
                // Cleared before the asserts, so the screen has no unsaved change left when
                // WithMainWindow disposes the main window, whether or not the asserts pass.
                dirty.SetValue(screen, false);
                Assert.Empty(others);
                // Exactly two messages, in this order: the exit question, then the unsaved-data
                // prompt. This shows the prompt was asked only once.
                Assert.Equal(2, shown.Count);
                Assert.StartsWith("确定要退出系统", shown[0]);
                Assert.StartsWith("数据已经变化", shown[1]);
                // The close was cancelled, so the window must still be visible.
                Assert.True(main.Visible);
            });
        }

        [Fact]
        public void AboutShowsProductAndVersionOfTheShippedSettings()
        {
            // The test program's directory, with any trailing separator removed, becomes the start
            // path, so the shipped cfg folder beside the tests is read.
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            // The About box is built only after this login succeeds; the URL comes from
            // ClientConfig for the same configuration name.
            Assert.True(Agent.LoginProcess("GCZL", "admin", "", false, ClientConfig.SetHttpUrl("GCZL")));
            using (FennoNex.AppHelp about = new FennoNex.AppHelp())
            {
                // The product and version lines are read from the text of the About box's first
                // control.
                string text = about.Controls[0].Text;
                Assert.Contains("产品：Cyroto", text);
                Assert.Contains("版本：1.0", text);
            }
        }

        /// <summary>
        /// 广告窗口从启动目录（测试时为测试程序的目录）读设置：测试时把出厂设置放到那里，之后删去
        /// </summary>
        [Fact]
        public void AdvertisingShowsItsWindowFromTheShippedSettings()
        {
            string cfg = Path.Combine(Application.StartupPath, "cfg");
            // The two settings files the advertising window reads, relative to cfg.
            string[] files = { Path.Combine("AppKey", "AppKey.cfg"), Path.Combine(Path.Combine("SYSConfig", "GCZL"), "MainConfig.cfg") };
            List<string> copied = new List<string>();
            try
            {
                foreach (string f in files)
                {
                    string to = Path.Combine(cfg, f);
                    // A file that already exists is neither overwritten nor recorded, so cleanup
                    // deletes only what this test created.
                    if (File.Exists(to)) continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    // Copied from the shipped cfg under BaseDirectory into StartupPath\cfg,
                    // because under a test runner the two folders can differ.
                    File.Copy(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cfg"), f), to);
                    copied.Add(to);
                }
                using (advertising.advert ad = new advertising.advert())
                {
                    ad.Show();
                    Application.DoEvents();
                    Assert.True(ad.Visible);
                    // The window reads its settings from StartupPath, and label_NowVer must show
                    // 尚未激活.
                    Assert.Equal("尚未激活", ((Label)Find<Label>(ad, delegate(Label l) { return l.Name == "label_NowVer"; })).Text);
                }
            }
            finally
            {
                foreach (string f in copied)
                {
                    File.Delete(f);
                    // After each copied file is deleted, empty folders are removed upward,
                    // stopping at the first non-empty one or once above cfg. For example,
                    // MainConfig.cfg copied into an empty tree leaves cfg\SYSConfig\GCZL, which is
                    // removed along with SYSConfig and cfg while each is empty.
                    for (string dir = Path.GetDirectoryName(f); dir.Length >= cfg.Length && Directory.GetFileSystemEntries(dir).Length == 0; dir = Path.GetDirectoryName(dir))
                        Directory.Delete(dir);
                }
            }
        }

        /// <summary>
        /// 升级信息：文件服务器的地址，一个文件 upd\new.txt 及其长度，没有自动运行项
        /// </summary>
        private static DataSet UpdateInfo(string server, int length)
        {
            // Tables are added in the order SERVER, FILES, AUTORUN, because the code below reaches
            // the first and third by index.
            DataSet info = new DataSet("UPDATE");
            info.Tables.Add("SERVER").Columns.Add("VALUE");
            // SERVER holds one row whose VALUE is the given server folder.
            info.Tables[0].Rows.Add(server);
            DataTable list = info.Tables.Add("FILES");
            foreach (string c in new[] { "ID", "FILENAME", "VERSION", "LENGTH", "SOLUTION", "CREATEDATE", "LASTWRITEDATE", "LASTACCESSDATE" })
                list.Columns.Add(c);
            // The same current local time fills all three date columns.
            string now = DateTime.Now.ToString();
            // One file, with ID f1, path upd\new.txt, and its length written as a string.
            list.Rows.Add("f1", "upd\\new.txt", "1.0.0.0", length.ToString(), "", now, now, now);
            // AUTORUN gets its columns but no rows, so there is nothing to run after the update.
            info.Tables.Add("AUTORUN").Columns.Add("DLLNAME");
            info.Tables[2].Columns.Add("CLASSNAME");
            return info;
        }

        /// <summary>
        /// 升级窗口从给定的文件服务器下载升级信息里的文件 f1：比较后列出的下载项（VesionControl 所建），再下载
        /// </summary>
        private static string DownLoad(string servers, DataSet info)
        {
            // The servers string is passed straight to the constructor; callers end each address
            // with "\r\n".
            using (ApplicationUpdate.frmMain update = new ApplicationUpdate.frmMain(true, "", servers))
            {
                Control files = update.Controls["panel_Files"];
                // The update info goes on panel_Files' Tag. A FileItem named f1, matching the ID
                // in FILES, is the one download entry the private DownLoad finds.
                files.Tag = info;
                ApplicationUpdate.FileItem item = new ApplicationUpdate.FileItem();
                item.Name = "f1";
                files.Controls.Add(item);
                // The private DownLoad is invoked by reflection and runs synchronously, so the
                // status label already holds its final text when it returns.
                typeof(ApplicationUpdate.frmMain).GetMethod("DownLoad", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(update, null);
                return update.Controls["StatusLabel"].Text;
            }
        }

        /// <summary>
        /// 升级程序的下载：按升级信息从文件服务器（此处本机一个端口上的文件夹）分块取文件，写到程序目录的 DllCache
        /// </summary>
        [Fact]
        public void UpdaterWritesTheFilesItDownloads()
        {
            // A unique temp folder plays the file server's disk, and a sibling "_app" folder plays
            // the program directory.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string app = folder + "_app";
            Directory.CreateDirectory(Path.Combine(folder, "upd"));
            Directory.CreateDirectory(app);
            // The content is 12000 'x' plus "end", 12003 bytes in all. The tail marker makes a
            // lost, truncated or misordered chunk fail the byte comparison below.
            byte[] content = Encoding.UTF8.GetBytes(new string('x', 12000) + "end");
            File.WriteAllBytes(Path.Combine(Path.Combine(folder, "upd"), "new.txt"), content);

            // The server folder is the fake disk, so the paths the updater requests lie inside it.
            DataSet info = UpdateInfo(folder, content.Length);

            HttpListener listener = new HttpListener();
            // A random port between 20000 and 39999 on localhost.
            string url = "http://localhost:" + (20000 + new Random().Next(20000)) + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            Thread serve = new Thread(delegate()
            {
                // The loop has no normal exit. It ends when GetContext throws an
                // HttpListenerException after listener.Close below, and that exception is
                // swallowed.
                try
                {
                    while (true)
                    {
                        // 请求体为 "磁盘路径&起点&长度"，回答这段字节
                        HttpListenerContext ctx = listener.GetContext();
                        // The request body is split on '&' into path, start and length. For
                        // example, a body ending "&0&100" is answered with the first 100 bytes of
                        // that file.
                        string[] req = new StreamReader(ctx.Request.InputStream, Encoding.Default).ReadToEnd().Split('&');
                        // Backslashes in the requested path are turned into this platform's
                        // separator before the file is read.
                        byte[] all = File.ReadAllBytes(req[0].Replace('\\', Path.DirectorySeparatorChar));
                        int start = int.Parse(req[1]), len = int.Parse(req[2]);
                        ctx.Response.ContentType = "text/plain";
                        // The length is declared before the slice is written, and Close then ends
                        // the response.
                        ctx.Response.ContentLength64 = len;
                        ctx.Response.OutputStream.Write(all, start, len);
                        ctx.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
            });
            // Background, so a loop that is still blocked cannot keep the test process alive.
            serve.IsBackground = true;
            serve.Start();
            try
            {
                // The updater writes under LocalStartPath, so the downloaded file lands in
                // app\DllCache.
                ClientLoginInfos.ClientLoginInfo.LocalStartPath = app;
                DownLoad(url + "\r\n", info);
                // The downloaded file must match byte for byte, and the updater must also leave
                // its update_finished.txt marker in DllCache.
                Assert.Equal(content, File.ReadAllBytes(Path.Combine(Path.Combine(Path.Combine(app, "DllCache"), "upd"), "new.txt")));
                Assert.True(File.Exists(Path.Combine(Path.Combine(app, "DllCache"), "update_finished.txt")));
            }
            finally
            {
                // Closing the listener ends the serving thread's loop before the folders are
                // deleted.
                listener.Close();
                Directory.Delete(folder, true);
                Directory.Delete(app, true);
            }
        }

        /// <summary>
        /// 文件服务器取不到文件时，已装的文件留在原处
        /// </summary>
        [Fact]
        public void UpdaterKeepsTheInstalledFileWhenTheDownloadFails()
        {
            string app = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string installed = Path.Combine(Path.Combine(app, "upd"), "new.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(installed));
            File.WriteAllText(installed, "old");
            // The server folder here is the app folder itself, with a claimed length of 100.
            DataSet info = UpdateInfo(app, 100);
            try
            {
                ClientLoginInfos.ClientLoginInfo.LocalStartPath = app;
                // 没有服务在听的端口：每一块都取不到
                DownLoad("http://localhost:1/\r\n", info);
                // The failed download must leave the installed file's "old" content in place.
                Assert.Equal("old", File.ReadAllText(installed));
            }
            finally
            {
                Directory.Delete(app, true);
            }
        }

        /// <summary>
        /// 文件服务器不应答时，升级窗口不说下载完成
        /// </summary>
        [Fact]
        public void UpdaterSaysSoWhenAFileCannotBeDownloaded()
        {
            string app = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(app);
            try
            {
                ClientLoginInfos.ClientLoginInfo.LocalStartPath = app;
                // The status label must report a partial failure rather than completion.
                Assert.Equal("部分文件更新失败", DownLoad("http://localhost:1/\r\n", UpdateInfo(app, 100)));
            }
            finally
            {
                Directory.Delete(app, true);
            }
        }

        [Fact]
        public void DepartmentListAddsUnderTheChosenDepartment()
        {
            UseLocalServer();
            // The client cache tables are loaded before the screen is built.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // Seeds one department, with code 01.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('d1', '01', '办公室')");
            using (ERPBOMS.frmDepGrid list = new ERPBOMS.frmDepGrid())
            {
                list.Start();
                Application.DoEvents();
                TreeView tree = Find<TreeView>(list, delegate { return true; });
                tree.ExpandAll();
                // After ExpandAll, 办公室 is the first child of the root node.
                TreeNode office = tree.Nodes[0].Nodes[0];
                Assert.Equal("办公室", office.Text);
                tree.SelectedNode = office;
                // Clicks every tool item titled 添加; the row count below checks that exactly one
                // department was added.
                foreach (ToolStripItem tool in list.MyToolStrip.Items)
                    if (tool.Text == "添加") tool.PerformClick();
                Application.DoEvents();
                DataTable rows = Rows("select CODE from BIZ_DEP_BASEINFO order by CODE");
                Assert.Equal(2, rows.Rows.Count);
                // The new department's code, 0101, is the chosen department's code 01 followed by
                // 01.
                Assert.Equal("0101", rows.Rows[1]["CODE"]);
            }
        }
    }
}
