/*
 * The chat and the application server: two users of 137's chat window exchange messages through
 * the chat server and one leaves; 025 工程数据清单's 全部上传 and 全部下载 move their rows to and from the server
 * and, with no server, list the tables that failed; 103 takes the file server URL from a file whose
 * line ends in LF alone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// 聊天服务器（ChatService.exe，固定地址 net.tcp://localhost:22222/chatservice），测试结束时停止
    /// </summary>
    public class ChatHost : IDisposable
    {
        /// <summary>
        /// The process is kept so Dispose can stop it.
        /// </summary>
        private readonly Process Host;

        public ChatHost()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // The path is quoted so that a bin directory with spaces still reaches mono as one
            // argument. Redirecting output requires UseShellExecute to be false.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "ChatService.exe") + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Host = Process.Start(start);
            // ReadLine blocks until the service writes its first line. This holds the fixture, and
            // so every test, until the service has started and announced itself.
            Assert.StartsWith("chat service at", Host.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            Host.Kill();
            // Waiting after Kill makes sure the process has ended before the fixture finishes.
            Host.WaitForExit();
        }
    }

    /// <summary>
    /// xUnit creates one MessageHost and one ChatHost for this class, shares them across its tests
    /// and disposes them at the end.
    /// </summary>
    [Collection("Server")]
    public class ChatAndAppServerTests : IClassFixture<MessageHost>, IClassFixture<ChatHost>
    {
        private readonly MessageHost Server;

        public ChatAndAppServerTests(MessageHost server, ChatHost chat)
        {
            // The chat host is not stored; asking for it in the constructor is what makes xUnit
            // start it.
            Server = server;
        }

        private static object Field(object o, string name)
        {
            // The field is read by reflection. If no non-public instance field has that name,
            // GetField returns null and the call throws.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void Pump(Func<bool> done)
        {
            // The loop runs at most 600 rounds of 50 ms, about 30 seconds, and stops as soon as
            // done is true. It never fails by itself, so callers assert afterwards.
            for (int i = 0; i < 600 && !done(); i++)
            {
                // DoEvents lets queued callbacks reach the window while the test thread waits.
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// 聊天框（发送框、内容框）中显示文字的文本框
        /// </summary>
        private static TextBox Box(Control html)
        {
            foreach (Control c in html.Controls)
                if (c is TextBox) return (TextBox)c;
            return null;
        }

        /// <summary>
        /// 在发送框中输入后按“发送”
        /// </summary>
        private static void Say(MireRia.ChatControl chat, string text)
        {
            Box(chat.SendTextBox).Text = text;
            ((Button)Field(chat, "btnSend")).PerformClick();
        }

        /// <summary>
        /// 文本框中有一行正是这句话
        /// </summary>
        private static bool Shows(TextBox shown, string text)
        {
            // Each line is trimmed before comparing, and a line has to equal the whole text, not
            // just contain it.
            return Array.Exists(shown.Lines, delegate(string line) { return line.Trim() == text; });
        }

        /// <summary>
        /// 按聊天窗口的“登录”菜单加入聊天：昵称对话框中选择身份
        /// </summary>
        private static void Join(MireRia.ChatControl chat, string identity)
        {
            ToolStripItem logon = (ToolStripItem)Field(chat, "menuLogon");
            // The first delegate clicks the logon menu through its private handler. The second
            // delegate answers each form that opens.
            ReportTests.ClosingMessages(delegate
            {
                chat.GetType().GetMethod("ChatMenus_ItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(chat, new object[] { null, new ToolStripItemClickedEventArgs(logon) });
            }, delegate(Form form)
            {
                MireRia.NickDialog nick = form as MireRia.NickDialog;
                // Any form other than the nickname dialog is left to ClosingMessages.
                if (nick == null) return;
                nick.txtNick.Text = identity;
                foreach (object item in nick.cBoxJobs.Items)
                    if (item.ToString().EndsWith("(" + identity + ")")) nick.cBoxJobs.SelectedItem = item;
                nick.DialogResult = DialogResult.OK;
            });
        }

        [Fact]
        public void TwoUsersExchangeAMessageThroughTheChatServer()
        {
            // 如客户端启动时登录：聊天窗口载入时按同一设置（GCZL）重新登录，读其数据库
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            // The client logs in as admin with an empty password, at the URL configured for GCZL.
            Assert.True(Agent.LoginProcess("GCZL", "admin", "", false, Cyroto.ClientConfig.SetHttpUrl("GCZL")));
            // The client cache is loaded from the same service after login.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // 权限结构：部门、其下的岗位，系统管理员角色挂在岗位下（其用户 admin 与 DownLoader）
            DACClient.ExcuteCommand("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('r4d1', 'R4', '工程部')");
            DACClient.ExcuteCommand("insert into BIZ_DEP_POSITION (ID, POSTCODE, NAME, TODEP) values ('r4p1', 'R401', '经理', 'R4')");
            // Role 01 is attached to the new post so that its users appear under the department.
            // The finally block clears this.
            DACClient.ExcuteCommand("update SYS_ROLES set OFPOST = 'R401' where ROLECODE = '01'");
            MireRia.BizChatForm formA = new MireRia.BizChatForm();
            MireRia.BizChatForm formB = new MireRia.BizChatForm();
            // The forms are closed and the rows removed even when an assertion fails.
            try
            {
                formA.Show();
                formB.Show();
                // DoEvents lets both windows run their load handlers before their controls are
                // read.
                Application.DoEvents();
                MireRia.ChatControl a = (MireRia.ChatControl)Field(formA, "chatControl");
                MireRia.ChatControl b = (MireRia.ChatControl)Field(formB, "chatControl");
                // the send box and its button lie inside the window
                Rectangle window = formB.RectangleToScreen(formB.ClientRectangle);
                // The send box and send button are checked to lie inside the window's client area
                // on screen.
                Assert.True(window.Contains(b.SendTextBox.RectangleToScreen(b.SendTextBox.ClientRectangle)));
                Button send = (Button)Field(b, "btnSend");
                Assert.True(window.Contains(send.RectangleToScreen(send.ClientRectangle)));

                // 两人各自在窗口线程上登录，如各自程序中的聊天窗口；服务器的回调只在窗口线程上改动聊天框
                Join(a, "@USER_admin");
                Join(b, "@USER_DownLoader");
                // The send button is enabled only once B has joined.
                Assert.True(send.Enabled);
                TextBox shownA = Box((Control)Field(a, "ContentViewTextBox")), shownB = Box((Control)Field(b, "ContentViewTextBox"));
                // Every TextChanged records its thread, so the test can check later that server
                // callbacks changed the boxes only on the test's own thread.
                List<int> threads = new List<int>();
                shownA.TextChanged += delegate { threads.Add(Thread.CurrentThread.ManagedThreadId); };
                shownB.TextChanged += delegate { threads.Add(Thread.CurrentThread.ManagedThreadId); };

                // B 勾选 admin 私聊，A 对大家说，各在发送框中输入后发送两句
                ((Dictionary<string, TreeNode>)Field(b, "UserNodes"))["@USER_admin"].Checked = true;
                ((CheckBox)Field(a, "cBoxWhisper")).Checked = false;
                // B and A take turns, twice, so messages from both directions interleave.
                for (int i = 1; i <= 2; i++)
                {
                    Say(b, "hello <admin> " + i);
                    Say(a, "hi " + i);
                }
                // The test waits only for each side's last message. The loop below then checks
                // that every message arrived on a line of its own.
                Pump(delegate { return Shows(shownA, "hello <admin> 2") && Shows(shownB, "hi 2"); });
                // 每句在对方窗口中各占一行
                for (int i = 1; i <= 2; i++)
                {
                    Assert.True(Shows(shownA, "hello <admin> " + i), shownA.Text);
                    Assert.True(Shows(shownB, "hi " + i), shownB.Text);
                }
                // The HTML content holds B's angle brackets escaped, while the TextBox shows them
                // as typed.
                Assert.Contains("hello &lt;admin&gt; 1", ((SelnoVex.Windows.Forms.HTMLTextBox)Field(a, "ContentViewTextBox")).Content);
                // The send box is cleared after sending.
                Assert.Equal("", Box(b.SendTextBox).Text);
                // the chat's calls leave no transaction on the thread for later local writes to join
                Assert.Null(System.Transactions.Transaction.Current);

                // B 下线，A 的窗口显示其离开
                ReportTests.ClosingMessages(delegate
                {
                    // Logging out goes through the same private menu handler, with the logout
                    // item.
                    b.GetType().GetMethod("ChatMenus_ItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(b, new object[] { null, new ToolStripItemClickedEventArgs((ToolStripItem)Field(b, "menuLogout")) });
                });
                // The test waits until A's window shows that B went offline.
                Pump(delegate { return shownA.Text.Contains("下线"); });
                Assert.Contains("下线", shownA.Text);
                // Every recorded change ran on the test thread.
                Assert.All(threads, delegate(int thread) { Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread); });
            }
            finally
            {
                // Clean-up undoes the role, post and department changes in the reverse order they
                // were made.
                formB.Close();
                formA.Close();
                DACClient.ExcuteCommand("update SYS_ROLES set OFPOST = null where ROLECODE = '01'");
                DACClient.ExcuteCommand("delete from BIZ_DEP_POSITION where ID = 'r4p1'");
                DACClient.ExcuteCommand("delete from BIZ_DEP_BASEINFO where ID = 'r4d1'");
            }
        }

        [Fact]
        public void LogOnCancelledStaysOffAndAWhisperReachesATickedDepartment()
        {
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            Assert.True(Agent.LoginProcess("GCZL", "admin", "", false, Cyroto.ClientConfig.SetHttpUrl("GCZL")));
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // 部门、岗位、其下的角色与两个用户
            DACClient.ExcuteCommand("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('r4d2', 'R5', '质检部')");
            DACClient.ExcuteCommand("insert into BIZ_DEP_POSITION (ID, POSTCODE, NAME, TODEP) values ('r4p2', 'R501', '质检员', 'R5')");
            // A new role is placed under the new post. The two users below take that role and so
            // belong to the department.
            DACClient.ExcuteCommand("insert into SYS_ROLES (ID, ROLECODE, ROLENAME, OFPOST) values ('r4r2', 'R5R', '质检', 'R501')");
            DACClient.ExcuteCommand("insert into SYS_USERS (ID, USERNAME, TRUENAME, USERROLE) values ('r4u1', 'R5A', 'R5A', 'R5R')");
            DACClient.ExcuteCommand("insert into SYS_USERS (ID, USERNAME, TRUENAME, USERROLE) values ('r4u2', 'R5B', 'R5B', 'R5R')");
            MireRia.BizChatForm formA = new MireRia.BizChatForm();
            MireRia.BizChatForm formB = new MireRia.BizChatForm();
            // The handler is looked up once and reused for logon, logout and clean-up.
            MethodInfo clicked = typeof(MireRia.ChatControl).GetMethod("ChatMenus_ItemClicked", BindingFlags.NonPublic | BindingFlags.Instance);
            // Both start as null so the finally block can skip a control that was never read.
            MireRia.ChatControl a = null, b = null;
            try
            {
                formA.Show();
                formB.Show();
                Application.DoEvents();
                a = (MireRia.ChatControl)Field(formA, "chatControl");
                b = (MireRia.ChatControl)Field(formB, "chatControl");

                // 登录对话框中按“取消”：不连接
                ToolStripItem logon = (ToolStripItem)Field(b, "menuLogon");
                ReportTests.ClosingMessages(delegate
                {
                    clicked.Invoke(b, new object[] { null, new ToolStripItemClickedEventArgs(logon) });
                }, delegate(Form form)
                {
                    // Cancel is chosen on the nickname dialog, and any other form is closed.
                    if (form is MireRia.NickDialog) form.DialogResult = DialogResult.Cancel;
                    else form.Close();
                });
                // A null proxy means no connection was made to the chat server.
                Assert.Null(Field(b, "proxy"));
                // The logon menu stays enabled, so the user can try again.
                Assert.True(logon.Enabled);

                // B 勾选部门私聊（唯一的部门：单击时根节点随之勾上），部门中的 A 收到
                Join(a, "@USER_R5A");
                Join(b, "@USER_R5B");
                // The department is taken to be the first child of the first root in B's AUTHOBJ
                // tree.
                TreeNode dep = ((TreeView)Field(b, "AUTHOBJ")).Nodes[0].Nodes[0];
                // Both the department node and its root are ticked, the state a click on the only
                // department leaves.
                dep.Checked = dep.Parent.Checked = true;
                ReportTests.ClosingMessages(delegate { Say(b, "to the department"); });
                TextBox shownA = Box((Control)Field(a, "ContentViewTextBox"));
                Pump(delegate { return Shows(shownA, "to the department"); });
                Assert.True(Shows(shownA, "to the department"), shownA.Text);
            }
            finally
            {
                // B is logged out before A, and only controls that were read and still hold a
                // proxy are logged out.
                foreach (MireRia.ChatControl chat in new MireRia.ChatControl[] { b, a })
                    if (chat != null && Field(chat, "proxy") != null)
                        ReportTests.ClosingMessages(delegate
                        {
                            clicked.Invoke(chat, new object[] { null, new ToolStripItemClickedEventArgs((ToolStripItem)Field(chat, "menuLogout")) });
                        });
                formB.Close();
                formA.Close();
                DACClient.ExcuteCommand("delete from SYS_USERS where ID in ('r4u1', 'r4u2')");
                DACClient.ExcuteCommand("delete from SYS_ROLES where ID = 'r4r2'");
                DACClient.ExcuteCommand("delete from BIZ_DEP_POSITION where ID = 'r4p2'");
                DACClient.ExcuteCommand("delete from BIZ_DEP_BASEINFO where ID = 'r4d2'");
            }
        }

        /// <summary>
        /// 打开工程数据清单（系统设计菜单的 SYS_SOLCONTENT 项），发出菜单命令，返回传输窗口列出的结果
        /// </summary>
        private static List<string> ItemListCommand(string flag)
        {
            // Local DLL mode is switched on before the screen is opened.
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // The screen is opened by its runtime ID and has to be placed on a shown form to take
            // messages.
            Cyroto.Projects.Clients.ItemList list = (Cyroto.Projects.Clients.ItemList)Agent.OpenRuntime("a41d7c30-0000-4000-8000-00000000002e", false);
            Form host = new Form();
            host.Controls.Add(list);
            host.Show();
            Application.DoEvents();
            CyrotoMessage message = new CyrotoMessage();
            // The TypeFlag selects which list command the screen runs.
            message.TypeFlag = flag;
            list.InvokeMessage(message);
            Form ui = null;
            Pump(delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f is Cyroto.Service.UpDownLoaderUI) ui = f;
                // The test waits for the transfer window to appear and to list at least five
                // result lines. The lines after the loop read that window.
                return ui != null && ((ListBox)Field(ui, "lstResult")).Items.Count >= 5;
            });
            List<string> lines = new List<string>();
            foreach (object item in ((ListBox)Field(ui, "lstResult")).Items)
                lines.Add(item.ToString());
            ui.Close();
            host.Close();
            return lines;
        }

        [Fact]
        public void ItemListUploadsAndDownloadsAllItsTablesThroughTheServer()
        {
            UseLocalServer();
            // UserRoleType is set to 0 before the remote login.
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            // NetworkStartPath points at the message host, which the remote calls and the
            // transfers use.
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Server.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            // These rows are written only to the local database, with SCAP 1.
            DACClient.ExcuteCommand("insert into BIZ_CDR_PRJITEM (ID, PRJNAME, SCAP) values ('i1', '一号工程', 1)");
            DACClient.ExcuteCommand("insert into BIZ_MSP_SUBSCT (ID, SCAP) values ('s1', 1)");
            // This row is written only to the server, so downloading it is the only way it can
            // reach the local database.
            Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into BIZ_PRG_PARTLIST (ID, SCAP) values ('r1', 1)" });

            List<string> up = ItemListCommand("@ALLLSTUP");
            Assert.Contains("BIZ_CDR_PRJITEM：上传完成，1 行", up);
            // The uploaded row is read back from the server with a remote call.
            DataTable items = (DataTable)Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select PRJNAME from BIZ_CDR_PRJITEM where ID = 'i1'" });
            Assert.Equal("一号工程", items.Rows[0][0]);

            List<string> down = ItemListCommand("@ALLLSTDOWN");
            Assert.Contains("BIZ_PRG_PARTLIST：下载完成，1 行", down);
            // Rows queries the local database, where the downloaded row must now be.
            Assert.Single(Rows("select * from BIZ_PRG_PARTLIST where ID = 'r1'").Rows);

            // 服务器不应答：各表列为失败，程序照常
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = "net.tcp://localhost:1";
            // Nothing answers on port 1, so each table is listed as failed and the command still
            // returns its list.
            Assert.Contains("BIZ_CDR_PRJITEM：上传失败", ItemListCommand("@ALLLSTUP"));
        }

        [Fact]
        public void UpdaterTakesTheFileServerUrlFromALineEndingInLF()
        {
            HttpListener http = new HttpListener();
            // Binding to port 0 lets the system pick a free port. The listener is stopped so
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            http.Prefixes.Add("http://localhost:" + port + "/");
            http.Start();
            // The server thread answers exactly one request, with four ASCII bytes sent as plain
            // text.
            Thread serve = new Thread(delegate()
            {
                HttpListenerContext ctx = http.GetContext();
                byte[] data = Encoding.ASCII.GetBytes("ABCD");
                ctx.Response.ContentType = "text/plain";
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            });
            serve.Start();
            try
            {
                // TempUpdateServicePath.txt 的第二段（WriteLine 在 Mono 下只以 LF 结尾）
                using (ApplicationUpdate.frmMain updater = new ApplicationUpdate.frmMain(false, "", "http://localhost:" + port + "/Update.aspx\n"))
                {
                    // The download must reach the listener despite the LF and return its four
                    // bytes.
                    byte[] got = updater.RemoteGetBinaryData(4, "a.dll", 1024, new ProgressBar());
                    Assert.Equal("ABCD", Encoding.ASCII.GetString(got));
                }
            }
            finally
            {
                // The join waits at most 5 seconds, so a request that never came cannot hang the
                // test.
                serve.Join(5000);
                http.Stop();
            }
        }
        [Fact]
        public void NetworkLoginThroughTheServerSetupShowsTheServersStartPage()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            string config = Path.Combine(bin, "cfg/MainConfig/GCZL/MainConfig.cfg");
            // The wizard rewrites this config file, so its bytes are kept here and written back in
            // finally.
            byte[] shipped = File.ReadAllBytes(config);
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = bin;
            try
            {
                // 登录窗口的网络配置向导：填服务地址，不用本地服务
                using (Cyroto.Client.StartAgent.NetWorkSetWizard wizard = new Cyroto.Client.StartAgent.NetWorkSetWizard())
                {
                    wizard.AppKey = "GCZL";
                    // The private fields are reached only after the wizard is shown. OK saves the
                    // server address with the local service off.
                    wizard.Show();
                    ((TextBox)Field(wizard, "textBox_HttpRoot")).Text = Server.Address;
                    ((CheckBox)Field(wizard, "checkBox_LocalService")).Checked = false;
                    ((Button)Field(wizard, "button_OK")).PerformClick();
                }
                // SetHttpUrl now reads back the address the wizard wrote.
                string url = Cyroto.ClientConfig.SetHttpUrl("GCZL");
                Assert.Equal(Server.Address, url);
                // A wrong password is refused and the empty password is accepted, both through the
                // server.
                Assert.False(Agent.LoginProcess("GCZL", "admin", "wrong", false, url));
                Assert.True(Agent.LoginProcess("GCZL", "admin", "", false, url));
                // After the login, ISLocalService is false.
                Assert.False(ClientLoginInfos.ClientLoginInfo.ISLocalService);

                // 首页面的模块取自服务器的库
                Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "update GLB_UISYSMAINFLOW set NAME = '人事管理(服务器)' where CODE = '00150001'");
                using (Form host = new Form())
                {
                    // The start page builds its navigation groups from the server's
                    // GLB_UISYSMAINFLOW, so the renamed module must appear there.
                    DalriLor.NewStartPonit start = new DalriLor.NewStartPonit();
                    host.Controls.Add(start);
                    host.Show();
                    Application.DoEvents();
                    List<string> groups = new List<string>();
                    foreach (IS.VELVETO.WinUI.DataExpress.NavBar.NavBarGroup g in start.BizMainFlow.Groups)
                        groups.Add(g.Caption);
                    Assert.Contains("人事管理(服务器)", groups);
                }
            }
            finally
            {
                // The config file and the module name are put back, and the local server is used
                // again.
                File.WriteAllBytes(config, shipped);
                Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "update GLB_UISYSMAINFLOW set NAME = '人事管理' where CODE = '00150001'" });
                UseLocalServer();
            }
        }
        [Fact]
        public void TryReportCountsTheServersTrialsAndSaysSoWhenNoServerAnswers()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Server.Address;
            // The test logs in to the server first so that the remote inserts below can run.
            Agent.LoginRemoteServer("admin", "");
            Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into BIZ_CDR_PRJMODE (ID, MODE) values ('m1', '水泥试验')" });
            Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into BIZ_CDR_PRJDATA (ID, PRJMODE, TRYTYPE, REPORTDATE, NEWDATE) values ('t1', 'm1', '1', '2026-12-01', '2026-12-01')" });
            using (Cyroto.Projects.RailWay.Dialog.TryReport report = new Cyroto.Projects.RailWay.Dialog.TryReport("1=1", Cyroto.Projects.RailWay.Dialog.SelectType.Total))
            {
                report.Show();
                ((CheckBox)Field(report, "checkBox_ISServer")).Checked = true;
                Button ok = (Button)Field(report, "button_OK");
                // The report has to finish without any message box, and its text names the
                // template inserted on the server.
                Assert.Empty(ReportTests.ClosingMessages(ok.PerformClick));
                Assert.Contains("水泥试验", ((RichTextBox)Field(report, "richTextBox_Report")).Text);

                ClientLoginInfos.ClientLoginInfo.NetworkStartPath = "net.tcp://localhost:1";
                // With no server answering, the report shows this one message.
                Assert.Equal(new[] { "无法登录到远程服务器,无法远程操作！" }, ReportTests.ClosingMessages(ok.PerformClick));
            }
        }
        [Fact]
        public void RemoteMaintenanceTreeShowsTheServersUploadedSiteAndGoesOnWithoutIt()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Server.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            // A site and a sort under it are written only to the server.
            Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into SYS_USERSITE (ID, SCST, SCSV, SITENAME) values ('S9', 'S9', '1', '九号站')" });
            Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into BIZ_CDS_PRJSORT (ID, SCST, SCSV, CODE, PRJSORT) values ('ps9', 'S9', 1, '01', '桥梁工程')" });
            // 网络方式：各调用经服务器
            ClientLoginInfos.ClientLoginInfo.ISLocalService = false;
            try
            {
                // CallBiz opens the screen by its ID, and DoEvents lets it build its tree.
                Form screen = CallBiz("7FF870F0-6C8B-4d72-99BB-6077170D65A9");
                screen.Show();
                Application.DoEvents();
                TreeView tree = (TreeView)Field(screen, "MainTree");
                // The uploaded-sites node is taken to be the second child of the first root.
                TreeNode uploaded = tree.Nodes[0].Nodes[1];
                // 点击节点如屏幕的树所挂的处理
                Cyroto.Client.DOC.DistanceTree.DistanceTreeClass dt = new Cyroto.Client.DOC.DistanceTree.DistanceTreeClass();
                // Clicking the uploaded node loads the server's site under it. Clicking the site
                // then loads its sort.
                dt.tree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(uploaded, MouseButtons.Left, 1, 0, 0));
                Assert.Equal("九号站", uploaded.Nodes[0].Text);
                TreeNode site = uploaded.Nodes[0];
                dt.tree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(site, MouseButtons.Left, 1, 0, 0));
                Assert.Equal("桥梁工程", site.Nodes[0].Text);

                // 服务器不应答：代码自己的提示，树照常
                ClientLoginInfos.ClientLoginInfo.NetworkStartPath = "net.tcp://localhost:1";
                // The site's children are cleared so the failed reload can be seen to leave the
                // site empty.
                site.Nodes.Clear();
                // The only message shown is the screen's own.
                Assert.Equal(new[] { "向工程类别中添加Sheet时获取表为null" }, ReportTests.ClosingMessages(delegate
                {
                    dt.tree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(site, MouseButtons.Left, 1, 0, 0));
                }));
                Assert.Empty(site.Nodes);
                screen.Close();
            }
            finally
            {
                // The local server is used again even if an assertion fails.
                UseLocalServer();
            }
        }
    }
}
