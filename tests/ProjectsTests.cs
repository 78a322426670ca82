/*
 * The projects area: the data exchange (Cyroto.Service) that the railway workbench and the
 * progress screen hand their table lists to, run on the local server's template database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Cyroto.Common.ContextCache;
using Cyroto.Service;
using Cyroto.Services;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Collection "Server" puts this class in one xUnit collection with the other server classes,
    /// so their tests run one after another rather than in parallel while they share the local
    /// server.
    /// </summary>
    [Collection("Server")]
    public class ProjectsTests
    {
        /// <summary>
        /// Routes one SQL statement through the BOBase service. Method picks the service call:
        /// "ExcuteCommand" for the writes, "ExcuteScalar" for the single value the asserts compare.
        /// The service's result is returned as it comes back.
        /// </summary>
        private static object Sql(string Method, string sql)
        {
            return Agent.CallService("Cyroto.BO.BOBase.dll", Method, new object[] { sql });
        }

        [Fact]
        public void RestoreKeepsNewerRowsUnlessRedo()
        {
            UseLocalServer();
            // The exported state of the row: description '旧' and SCAP 1.
            Sql("ExcuteCommand", "insert into BIZ_PRG_PLANMAIN (ID, OFPRJ, DESCRIPTION, SCAP) values ('pm1', 'P1', '旧', 1)");
            Dictionary<string, TableProperty> tables = new Dictionary<string, TableProperty>();
            // The condition limits the export to project P1's rows; the long-data column list is
            // given but empty.
            tables.Add("BIZ_PRG_PLANMAIN", new TableProperty { Condition = "OFPRJ = 'P1'", LongDataColumns = new List<string>() });
            // A fresh GUID file name in the temp folder keeps runs from sharing or overwriting an
            // export file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".YBK");
            List<string> done = new List<string>();
            UpDownLoader loader = new UpDownLoader();
            // Each transfer is logged as "action:table", so the last assert checks both the order
            // and the number of transfers.
            loader.TransferAfterExcute += delegate(object sender, TransferArgs e) { done.Add(e.Action + ":" + e.TableName); };
            string rule = "";
            loader.ExportDataToFile(tables, file, false, false, ref rule);

            // The row now differs from the file. Imports without redo must leave this newer '新'
            // alone.
            Sql("ExcuteCommand", "update BIZ_PRG_PLANMAIN set DESCRIPTION = '新', SCAP = 2 where ID = 'pm1'");
            Sql("ExcuteCommand", "delete from BIZ_PRG_PLANMAIN where ID <> 'pm1'");
            loader.ImportDataFromFile(file, false);
            Assert.Equal("新", Sql("ExcuteScalar", "select DESCRIPTION from BIZ_PRG_PLANMAIN where ID = 'pm1'"));

            // With the row gone, the import has nothing newer to keep and restores '旧' from the
            // file.
            Sql("ExcuteCommand", "delete from BIZ_PRG_PLANMAIN");
            loader.ImportDataFromFile(file, false);
            Assert.Equal("旧", Sql("ExcuteScalar", "select DESCRIPTION from BIZ_PRG_PLANMAIN where ID = 'pm1'"));

            Sql("ExcuteCommand", "update BIZ_PRG_PLANMAIN set DESCRIPTION = '新', SCAP = 2 where ID = 'pm1'");
            // With redo true, the file's row replaces the changed row, even though the row already
            // exists.
            loader.ImportDataFromFile(file, true);
            Assert.Equal("旧", Sql("ExcuteScalar", "select DESCRIPTION from BIZ_PRG_PLANMAIN where ID = 'pm1'"));
            // One export event, then one import event for each of the three ImportDataFromFile
            // calls.
            Assert.Equal(new[] { "导出:BIZ_PRG_PLANMAIN", "导入:BIZ_PRG_PLANMAIN", "导入:BIZ_PRG_PLANMAIN", "导入:BIZ_PRG_PLANMAIN" }, done);
        }

        [Fact]
        public void DownloadWithoutRemoteServerReportsTheTableFailed()
        {
            UseLocalServer();
            Dictionary<string, TableProperty> tables = new Dictionary<string, TableProperty>();
            // "1=1" selects every row of the table.
            tables.Add("BIZ_PRG_PLANMAIN", new TableProperty { Condition = "1=1" });
            List<string> failed = new List<string>();
            bool finished = false;
            UpDownLoader loader = new UpDownLoader();
            loader.TransferError += delegate(object sender, TransferArgs e) { failed.Add(e.TableName); };
            loader.TransferFinished += delegate(object sender, TransferArgs e) { finished = true; };
            // The asserts follow directly, so both events are expected to have been raised before
            // DownLoad returns. The error names the table, and the finished event still comes
            // after the failure.
            loader.DownLoad(tables, false);
            Assert.Equal(new[] { "BIZ_PRG_PLANMAIN" }, failed);
            Assert.True(finished);
        }
    }
}
