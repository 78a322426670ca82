/*
 * The application server: the host program (MessageServiceHost.exe) started on a free port that its
 * config's HttpRoot names, over its own copy of the template database, and reached through the
 * client's Transfer as the network jobs reach it: the login, a BO call, 124's resource upload and
 * download against the local database; a server that does not answer; the rows 095 uploads.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Cyroto.Client;
using Cyroto.Client.DOC.DataBackup;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// 在空闲端口上启动的服务端宿主，测试结束时停止
    /// </summary>
    public class MessageHost : IDisposable
    {
        /// <summary>
        /// The net.tcp address on a free loopback port. Tests copy it into NetworkStartPath before
        /// logging in.
        /// </summary>
        public readonly string Address;
        private readonly Process Host;
        /// <summary>
        /// A per-instance temporary directory that holds the host executable, its config and its
        /// database copy. Dispose deletes it.
        /// </summary>
        private readonly string Folder;

        public MessageHost()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // GUID format "N" gives 32 hex digits without hyphens, so concurrent fixtures never
            // share a directory.
            string dir = Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(bin, "MessageServiceHost.exe"), Path.Combine(dir, "MessageServiceHost.exe"));
            // The template database is copied under the name Cyroto.db. The rewritten config
            // points the host at this copy, so server writes never touch the template.
            File.Copy(Path.Combine(Path.Combine(bin, "Module"), "CyrotoModule.db"), Path.Combine(dir, "Cyroto.db"));
            Address = "net.tcp://localhost:" + FreePort();
            // 宿主的设置：地址与服务端数据库（其余设置同 bin 中的 MessageServiceHost.exe.config）
            string config = File.ReadAllText(Path.Combine(bin, "MessageServiceHost.exe.config"))
                .Replace("net.tcp://localhost:22280", Address)
                .Replace("Server\\Cyroto.db", Path.Combine(dir, "Cyroto.db"));
            // The config is written beside the copied executable because a .NET program reads the
            // file named after itself with a .config suffix.
            File.WriteAllText(Path.Combine(dir, "MessageServiceHost.exe.config"), config);
            // 宿主在自己的目录里运行，服务的程序集从 bin 载入
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "MessageServiceHost.exe") + "\"");
            // Redirecting standard output requires UseShellExecute to be false.
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            // MONO_PATH adds bin to Mono's assembly search path. That is how the host, run from
            // the temp directory, finds the service assemblies.
            start.EnvironmentVariables["MONO_PATH"] = bin;
            Host = Process.Start(start);
            // Reading the first output line blocks the constructor until the host reports its
            // address, so no test calls the server before it is listening. A different line, or a
            // closed stream returning null, fails the assertion.
            Assert.StartsWith("message service at " + Address, Host.StandardOutput.ReadLine());
        }

        private static int FreePort()
        {
            // Binding to port 0 makes the operating system choose an unused port. The listener is
            // stopped at once to release that port for the host.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // The host is killed and awaited before the directory is deleted, so its executable
            // and database are no longer held open when the recursive delete runs.
            Host.Kill();
            Host.WaitForExit();
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// The class fixture gives every test in this class the same MessageHost, disposed after the
    /// last test. The Server collection keeps these tests from running in parallel with the other
    /// database test classes.
    /// </summary>
    [Collection("Server")]
    public class MessageServerTests : IClassFixture<MessageHost>
    {
        private readonly MessageHost Host;

        public MessageServerTests(MessageHost host)
        {
            Host = host;
        }

        private DataTable Remote(string sql)
        {
            // Runs a query on the server through the login business object. The as cast yields
            // null if the call returns anything other than a DataTable.
            return Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql }) as DataTable;
        }

        [Fact]
        public void ClientLogsInThroughTheHostAndCallsABusinessObject()
        {
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Host.Address;
            // A wrong password returns false rather than throwing; the empty password on the next
            // line is accepted.
            Assert.False(Agent.LoginRemoteServer("admin", "wrong"));
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            Assert.Equal("admin", ClientLoginInfos.ClientLoginInfo.RemoteUser);
            // the service account 057 and 097 log in with, named in either case
            Assert.True(Agent.LoginRemoteServer("Downloader", ""));

            DataTable users = Remote("select TRUENAME from SYS_USERS where USERNAME = 'admin'");
            Assert.Equal("系统管理员", users.Rows[0]["TRUENAME"]);
            // the call leaves no transaction on the thread for later local writes to join
            Assert.Null(System.Transactions.Transaction.Current);
        }

        [Fact]
        public void ResourceUploadAndDownloadCarryDataRowsBothWays()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Host.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            // Two local rows, with SCCT 1 and 2, are waiting to go up. The server gets one row of
            // its own, down1, waiting to come down.
            DACClient.ExcuteCommand("insert into BIZ_CDR_PRJDATA (ID, DATANAME, SCCT, SCAP) values ('up1', '本地一', '1', 1)");
            DACClient.ExcuteCommand("insert into BIZ_CDR_PRJDATA (ID, DATANAME, SCCT, SCAP) values ('up2', '本地二', '2', 1)");
            Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into BIZ_CDR_PRJDATA (ID, DATANAME, SCCT, SCAP) values ('down1', '服务器', '1', 1)" });

            using (FormUpdateDownloadData form = new FormUpdateDownloadData())
            {
                Assert.Empty(ReportTests.ClosingMessages(form.GetDataUpdate));
                // The server holds three rows after the upload: its own down1 plus up1 and up2.
                Assert.Equal(3, Remote("select * from BIZ_CDR_PRJDATA").Rows.Count);
                // After the upload, the local up2 row's SCCT reads "32" instead of the "2" it was
                // inserted with.
                Assert.Equal("32", Rows("select SCCT from BIZ_CDR_PRJDATA where ID = 'up2'").Rows[0][0].ToString());

                // The download runs on the same form after the upload. It must bring down1 into
                // the local database without raising any message.
                Assert.Empty(ReportTests.ClosingMessages(form.DataDownload));
                Assert.Equal("服务器", Rows("select DATANAME from BIZ_CDR_PRJDATA where ID = 'down1'").Rows[0][0]);
            }
        }

        [Fact]
        public void TemplateDownloadOfANodeBringsTheServersNewTemplate()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Host.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            // m2 exists on both sides, while m9 exists only on the server. Only m9 is checked
            // locally afterwards.
            DACClient.ExcuteCommand("insert into BIZ_CDR_PRJMODE (ID, CODE, SCDF, SCAP) values ('m2', '专用', '2', 1)");
            Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into BIZ_CDR_PRJMODE (ID, CODE, SCDF, SCAP) values ('m2', '专用', '2', 1)" });
            Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into BIZ_CDR_PRJMODE (ID, CODE, SCDF, SCAP) values ('m9', '服务器', '1', 1)" });

            using (FormUpdateDownloadData form = new FormUpdateDownloadData())
            {
                // The node passed in belongs to no tree. Only its Tag, a Selection with TypeFlag
                // @PUBLICMODE, is given to DownloadModes.
                Assert.Empty(ReportTests.ClosingMessages(delegate { form.DownloadModes(new System.Windows.Forms.TreeNode() { Tag = new Selection() { TypeFlag = "@PUBLICMODE" } }); }));
            }
            Assert.Equal("服务器", Rows("select CODE from BIZ_CDR_PRJMODE where ID = 'm9'").Rows[0][0]);
        }

        [Fact]
        public void ServerThatDoesNotAnswerGivesFalseAndNull()
        {
            // Port 1 on localhost has nothing answering. Login returns false and a remote call
            // returns null, neither of them throwing.
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = "net.tcp://localhost:1";
            Assert.False(Agent.LoginRemoteServer("admin", ""));
            Assert.Null(Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetEcho", new object[0]));
        }

        [Fact]
        public void UploadedSiteIsTheServersForeignSiteAndCanBeUploadedAgain()
        {
            UseLocalServer();
            // The always-false condition returns an empty table with SYS_USERSITE's columns, so
            // the new row has exactly the schema the upload expects.
            DataTable site = Rows("select * from SYS_USERSITE where 1<>1");
            site.Rows.Add(site.NewRow());
            site.Rows[0]["ID"] = "S1";
            site.Rows[0]["SCST"] = "S1";
            // The row is sent with SCSV "0", yet the final check finds SCSV 1. The delete
            // statement removes rows with SCSV 1.
            site.Rows[0]["SCSV"] = "0";
            site.Rows[0]["SITENAME"] = "一号站";
            // Each of the two uploads reports one row. The second call's delete removes the row
            // the first call stored, so exactly one row for S1 remains.
            for (int i = 0; i < 2; i++)
            {
                // as 095 uploads: the rows sent before under this site are removed first
                Assert.Equal(1, Agent.CallService("Cyroto.BO.LoginBO.dll", "ServiceDataUpdate",
                    "DELETE FROM SYS_USERSITE WHERE  SCST = 'S1' AND SCSV = 1", "SELECT * FROM SYS_USERSITE WHERE 1<>1", site, "SITE"));
            }
            DataTable sites = Rows("select SCSV from SYS_USERSITE where SCST = 'S1'");
            Assert.Single(sites.Rows);
            Assert.Equal("1", sites.Rows[0]["SCSV"].ToString());
        }
    }
}
