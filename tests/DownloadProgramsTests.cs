/*
 * The two download programs 097's workbench starts: DataDownload.exe (数据下载), given the Base64 where
 * clauses ManyLiftDownTable builds for a project node, and AuthorizationDownload.exe, given the flags of
 * 结构下载 and of 权限及结构安全下载 (both, through a temporary file). Each runs on the setup of the start
 * folder, whose server address is pointed at the test's host, and fills that setup's local database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class DownloadProgramsTests : IClassFixture<MessageHost>
    {
        private readonly MessageHost Host;

        public DownloadProgramsTests(MessageHost host)
        {
            Host = host;
        }

        /// <summary>
        /// Files the rows on the server, runs the program with the setup's server at the host and returns
        /// the titles and lists of the transfer windows it showed; the rows are taken out of the local
        /// database again.
        /// </summary>
        private List<string> Run(string Program, string[] Args, string[] ServerSql)
        {
            ClientLoginInfos.ClientLoginInfo.NetworkStartPath = Host.Address;
            Assert.True(Agent.LoginRemoteServer("admin", ""));
            foreach (string sql in ServerSql)
                Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sql });
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            string config = Path.Combine(bin, "cfg/MainConfig/GCZL/MainConfig.cfg");
            byte[] shipped = File.ReadAllBytes(config);
            List<string> shown = new List<string>();
            try
            {
                DataSet setup = DataSetCoder.DecryAndDecompreeDataSetFromFile(config);
                DataSetCoder.SetProperty(ref setup, 0, "name", "HttpRoot", "value", Host.Address);
                DataSetCoder.SaveEncryAndCompressDataSetToFile(config, setup);
                // a quit that Application.Exit posted on another test's thread may wait in this thread's queue: taken out
                // first, or the program's Application.Run would end at once
                MethodInfo main = Assembly.LoadFrom(Path.Combine(bin, Program)).EntryPoint;
                shown.AddRange(ReportTests.ClosingMessages(delegate { Application.DoEvents(); main.Invoke(null, new object[] { Args }); }, delegate (Form f)
                {
                    if (!(f is Cyroto.Service.UpDownLoaderUI)) return;
                    shown.Add(f.Text);
                    foreach (object item in ((ListBox)f.Controls[0]).Items)
                        shown.Add(item.ToString());
                    f.Close();
                }));
            }
            finally
            {
                File.WriteAllBytes(config, shipped);
            }
            return shown;
        }

        private static string Base64(string Where)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(Where));
        }

        [Fact]
        public void DataDownloadFillsTheRecordsOfTheChosenProjectFromTheServer()
        {
            string[] args = { Base64("OFPRJITEM = 'dl01'"), Base64(" DATAID in ( select id from BIZ_CDR_PRJDATA where OFPRJITEM = 'dl01')") };
            List<string> shown = Run("DataDownload.exe", args, new[] {
                "INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, OFPRJITEM, SCAP) VALUES ('dld1', '压实度记录', 'dl01', 1)",
                "INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME, OFPRJITEM, SCAP) VALUES ('dld2', '他项记录', 'dl02', 1)",
                "INSERT INTO BIZ_CDR_OUTVIEWDATA (ID, DATAID, COLNAME, COLVALUE) VALUES ('dlv1', 'dld1', '标段', 'TJ1')",
                "INSERT INTO BIZ_CDR_OUTVIEWDATA (ID, DATAID, COLNAME, COLVALUE) VALUES ('dlv2', 'dld2', '标段', 'TJ2')" });
            try
            {
                Assert.Equal(new[] { "数据下载", "BIZ_CDR_PRJDATA：下载完成，1 行", "BIZ_CDR_OUTVIEWDATA：下载完成，1 行", "下载结束" }, shown);
                Assert.Equal("压实度记录", Rows("select DATANAME from BIZ_CDR_PRJDATA where ID like 'dld%'").Rows[0][0]);
                Assert.Equal("TJ1", Rows("select COLVALUE from BIZ_CDR_OUTVIEWDATA where ID like 'dlv%'").Rows[0][0]);
            }
            finally
            {
                Sql("delete from BIZ_CDR_PRJDATA where ID like 'dld%'");
                Sql("delete from BIZ_CDR_OUTVIEWDATA where ID like 'dlv%'");
                UseLocalServer();
            }
        }

        [Fact]
        public void StructureDownloadFillsTheUnitsFromTheServer()
        {
            List<string> shown = Run("AuthorizationDownload.exe", new[] { "false", "true" }, new[] {
                "INSERT INTO BIZ_CDR_CTDEP (ID, OFPRJ, ATDEP, CTNUM) VALUES ('dlc1', 'dl01', 'dl9', 'TJ9')" });
            try
            {
                Assert.Equal("结构下载", shown[0]);
                Assert.Contains("BIZ_CDR_CTDEP：下载完成，1 行", shown);
                Assert.Equal("TJ9", Rows("select CTNUM from BIZ_CDR_CTDEP where ID = 'dlc1'").Rows[0][0]);
            }
            finally
            {
                Sql("delete from BIZ_CDR_CTDEP where ID = 'dlc1'");
                UseLocalServer();
            }
        }

        [Fact]
        public void SafeDownloadOfBothUpdatesTheRolesAndUnitsAfterAllCameDown()
        {
            List<string> shown = Run("AuthorizationDownload.exe", new[] { "true", "true" }, new[] {
                "INSERT INTO SYS_ROLES (ID, ROLECODE, ROLENAME, ROLETYPE) VALUES ('dlr1', '91', '下载角色', 1)",
                "INSERT INTO BIZ_CDR_CTDEP (ID, OFPRJ, ATDEP, CTNUM) VALUES ('dlc2', 'dl01', 'dl8', 'TJ8')" });
            try
            {
                Assert.Single(shown);
                Assert.Contains("BIZ_CDR_CTDEP：更新完成", shown[0]);
                Assert.DoesNotContain("失败", shown[0]);
                Assert.Equal("下载角色", Rows("select ROLENAME from SYS_ROLES where ID = 'dlr1'").Rows[0][0]);
                Assert.Equal("TJ8", Rows("select CTNUM from BIZ_CDR_CTDEP where ID = 'dlc2'").Rows[0][0]);
            }
            finally
            {
                Sql("delete from SYS_ROLES where ID = 'dlr1'");
                Sql("delete from BIZ_CDR_CTDEP where ID like 'dlc%'");
                // the server keeps the class's rows from one case to the next: the structure download counts them
                Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "delete from BIZ_CDR_CTDEP where ID like 'dlc%'" });
                UseLocalServer();
            }
        }
    }
}
