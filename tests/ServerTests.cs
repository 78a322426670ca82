/*
 * The local server: the BO assemblies called by name through Agent.CallService in local-service
 * mode, on a copy of the template database Module/CyrotoModule.db, and the SQL Server forms that
 * DataService makes SQLite take; 061's 公式设置 on the pay category tables and the standard category shipped.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Data.DataBase;
using Cyroto.Services;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.Tests
{
    /// <summary>
    /// The server tests share the login context and the native SQLite library: they run alone,
    /// after the parallel tests.
    /// </summary>
    [CollectionDefinition("Server", DisableParallelization = true)]
    public class ServerCollection
    {
    }

    /// <summary>
    /// Every test that goes through UseLocalServer or NewDatabase gets its own fresh copy of the
    /// template database. Rows inserted by one test therefore never show up in another. The
    /// DataService tests build their connection directly and leave the shared login context alone.
    /// </summary>
    [Collection("Server")]
    public class ServerTests
    {
        /// <summary>
        /// Returns the path of a new temp file holding a copy of Module/CyrotoModule.db, taken from
        /// the application base directory.
        /// </summary>
        private static string NewDatabase()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The "N" format gives 32 hex digits with no hyphens. Each call gets a distinct name,
            // so the File.Copy below, which does not overwrite, finds no existing target.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            File.Copy(Path.Combine(Path.Combine(dir, "Module"), "CyrotoModule.db"), file);
            return file;
        }

        /// <summary>
        /// Points the static login context at a new database copy in local-service mode. The
        /// Agent.CallService calls that follow then run the BO assemblies in-process on that copy.
        /// Each test calls this first, replacing whatever the previous test left in the shared
        /// context.
        /// </summary>
        private static void UseLocalServer()
        {
            AppContext ctx = ClientLoginInfos.ClientLoginInfo;
            ctx.ISSCLocal = true;
            ctx.ISLocalService = true;
            // Removes trailing separators, so for example "C:\bin\" becomes "C:\bin".
            ctx.LocalStartPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            ctx.DataAdapterType = "SQLITE";
            ctx.DataBaseType = "SQLITE";
            ctx.DataSource = NewDatabase();
            // These two switches are strings, not booleans.
            ctx.DataISIntegrated = "False";
            ctx.DataISAttach = "False";
        }

        [Fact]
        public void SeededUserLogsInAndDataRoundTrips()
        {
            UseLocalServer();
            // In the template database the seeded admin logs in with an empty password, and a
            // wrong password answers false.
            Assert.True((bool)Agent.CallService("Cyroto.BO.LoginBO.dll", "Login", new object[] { "admin", "" }));
            Assert.False((bool)Agent.CallService("Cyroto.BO.LoginBO.dll", "Login", new object[] { "admin", "wrong" }));

            DataTable users = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { "select * from SYS_USERS where USERNAME = 'admin'" });
            Assert.Equal("01", users.Rows[0]["USERROLE"].ToString());

            DataSet ds = (DataSet)Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select ID,USERNAME,TRUENAME from SYS_USERS where USERNAME = 'admin'" });
            ds.Tables[0].Rows[0]["TRUENAME"] = "张三";
            // A successful write through BOBase.Update answers 1. The read back on the next line
            // proves the changed TRUENAME reached the database.
            Assert.Equal(1, Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds }));
            Assert.Equal("张三", Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { "select TRUENAME from SYS_USERS where USERNAME = 'admin'" }));
        }

        /// <summary>
        /// Sends every call to LoginBO, with the arguments listed inline. A string[] passed as the
        /// only argument would become the whole argument list through array covariance. That is why
        /// InsertComPact and PasteColname always pass it alongside other arguments.
        /// </summary>
        private static object Call(string Method, params object[] Args)
        {
            return Agent.CallService("Cyroto.BO.LoginBO.dll", Method, Args);
        }

        [Fact]
        public void ProjectTreeRowsAreAddedRenamedAndDeleted()
        {
            UseLocalServer();
            Assert.Equal(1, Call("AddRowPrjSort", "s1", "01", "路基", "site", 0, 1, "P1", "D1", "C1"));
            // A second top-level row with the same name 路基 is refused with -2.
            Assert.Equal(-2, Call("AddRowPrjSort", "s2", "02", "路基", "site", 0, 2, "P1", "D1", "C1", "", ""));
            // The last argument "01" places code 0101 under row 01, so the same name check does
            // not stop 土方.
            Assert.Equal(1, Call("AddRowPrjSort", "s3", "0101", "土方", "site", 0, 1, "P1", "D1", "C1", "", "01"));
            // Renaming the child to its parent's name 路基 answers 2, while the plain rename on the
            // next line answers 1.
            Assert.Equal(2, Call("UpdateRowPrjSort", "s3", "路基", 1, "P1", "D1", "C1"));
            Assert.Equal(1, Call("UpdateRowPrjSort", "s3", "石方", 3));
            // The usage row points at PRJSORT 0101, so the delete below must also clear it.
            Call("ExcuteCommand", "insert into BIZ_CDR_PRJMODEUSE (ID, OFPRJITEM, OFDEP, CTNUM, PRJSORT) values ('u1', 'P1', 'D1', 'C1', '0101')");
            Assert.NotNull(Call("PasteTemplate", "u1", "01"));
            // Deleting 01 takes its child 0101 and the linked usage row with it, as both counts of
            // 0 show. SQLite returns count(*) as Int64, hence 0L.
            Assert.Equal(1, Call("DeletePrjSort", "P1", "D1", "C1", "01"));
            Assert.Equal(0L, Call("ExcuteScalar", "select count(*) from BIZ_CDS_PRJSORT"));
            Assert.Equal(0L, Call("ExcuteScalar", "select count(*) from BIZ_CDR_PRJMODEUSE"));

            Assert.Equal(1, Call("InsertComPact", new string[] { "01" }, "P1", "D1", false, "c1", "一标", "100", "C2", "K0", "K9"));
            Assert.Equal(1, Call("DeleteCompacts", "P1", "D1", "C2"));
            // DeleteCompacts removes the BIZ_CDR_CTDEP row that InsertComPact created for contract
            // C2.
            Assert.Equal(0L, Call("ExcuteScalar", "select count(*) from BIZ_CDR_CTDEP"));

            Call("ExcuteCommand", "insert into BIZ_CDR_PRJSHEET (ID, MODE) values ('h1', '表一')");
            Call("ExcuteCommand", "insert into BIZ_CDR_PRJMODE (ID, MODE, SHEETID) values ('m1', '模板', 'h0|h1')");
            // SHEETID holds a pipe-separated list "h0|h1". Because h1 is listed there, DeleteSheet
            // refuses with -2.
            Assert.Equal(-2, Call("DeleteSheet", "h1"));
            // Pasting with the existing name 表一 answers 2. Pasting under the new name 表二 answers
            // 1, and the copy's SCDF carries the 2 passed as second argument.
            Assert.Equal(2, Call("PasteSheet", "h1", 2, "P1", "D1", "C1", "表一"));
            Assert.Equal(1, Call("PasteSheet", "h1", 2, "P1", "D1", "C1", "表二"));
            Assert.Equal("2", Call("ExcuteScalar", "select SCDF from BIZ_CDR_PRJSHEET where MODE = '表二'").ToString());
        }

        /// <summary>
        /// 表的写回答 1（调用方以 1 判成功，如 105 的刷新字典），出错答 -1
        /// </summary>
        [Fact]
        public void TableUpdateAnswersOneAsItsCallersTest()
        {
            UseLocalServer();
            // "where 1<>1" is never true, so the call returns only the column layout to fill.
            DataTable types = (DataTable)Call("GetDataTable", "select * from SYS_TBLTYPE where 1<>1");
            types.Rows.Add("t1", "BIZ_A", null);
            types.Rows.Add("t2", "BIZ_GZ", null);
            Assert.Equal(1, Call("Update", types));
            // A second row with the same first value t1 makes the whole write fail, and the call
            // answers -1 instead of throwing.
            types.Rows.Add("t1", "BIZ_A", null);
            Assert.Equal(-1, Call("Update", types));
        }

        [Fact]
        public void ColumnsAndTablesAreAddedAndPasted()
        {
            UseLocalServer();
            // Registers column NOTE on BIZ_A as nvarchar of length 50.
            Assert.Equal(1, Call("InsertSystem", "k1", "BIZ_A", "NOTE", "备注", "nvarchar", "STRING", 50, 0, "", null));
            // Copies BIZ_A to BIZ_B with the description 复制. The checks below show the NOTE column
            // and its type carried over.
            Assert.Equal(1, Call("PasteTable", "BIZ_A", "A", "复制", "T1", "BIZ_B"));
            DataTable cols = (DataTable)Call("GetBaseColInfo");
            DataRow note = cols.Select("TABLE_NAME = 'BIZ_B' and COLUMN_NAME = 'NOTE'")[0];
            Assert.Equal("nvarchar", note["data_type"]);
            // The length comes back as the string "50", not a number.
            Assert.Equal("50", note["character_maximum_length"]);
            Assert.Equal("复制", Call("ExcuteScalar", "select DESCRIPTION from SYS_TABLES where TABLENAME = 'BIZ_B'"));
            Assert.Equal(1, Call("PasteColname", new string[] { "BIZ_A", "NOTE", "备注" }, "NOTE2", "备注2", "BIZ_B"));
            // like 'NOTE%' matches both NOTE and the pasted NOTE2, giving 2.
            Assert.Equal(2L, Call("ExcuteScalar", "select count(*) from SYS_COLUMNS where TABLENAME = 'BIZ_B' and COLNAME like 'NOTE%'"));
        }

        [Fact]
        public void PayTablesAndQualificationsAreRead()
        {
            UseLocalServer();
            Call("ExcuteCommand", "insert into BIZ_OTH_MODEDATA (ID, CODE) values ('d1', '00000001')");
            Call("ExcuteCommand", "insert into BIZ_OTH_MODECELL (ID, OFDATA, CELLROW, CELLCOLUMN, CONTENT) values ('e1', 'd1', '1', '1', '2000')");
            DataTable dt = (DataTable)Call("GetOthData", "00000001");
            // The cell stored at CELLROW 1, CELLCOLUMN 1 lands at Rows[1][1], so the stored
            // numbers index the grid directly.
            Assert.Equal("2000", dt.Rows[1][1]);
            Call("ExcuteCommand", "insert into BIZ_OTH_QUALIFICATION (ID, QUALCODE, QUALPRICE) values ('q1', 'A', 300), ('q2', 'B', 100)");
            Call("ExcuteCommand", "insert into BIZ_PSN_SPVSQUALINFO (ID, NAME, QUALNAME) values ('n1', '张三', 'A'), ('n2', '张三', 'B')");
            // With the two qualification prices 300 and 100 for 张三, the expected answer is the
            // decimal 350.
            Assert.Equal(350m, Call("GetQualPrice", "张三"));
        }

        [Fact]
        public void PersonsAreQueriedByRowRightsAndDeletedWithTheirLinks()
        {
            UseLocalServer();
            // Row rights in SYS_ROWAUTH are matched against this user name.
            ClientLoginInfos.ClientLoginInfo.UserName = "u1";
            Call("ExcuteCommand", "insert into BIZ_PSN_BASEINFO (ID, CODE, NAME, SEX) values ('p1', '001', '甲', '男'), ('p2', '002', '乙', '女')");
            // The doubled quotes store the expression SEX = '男', so only p1 passes.
            Call("ExcuteCommand", "insert into SYS_ROWAUTH (ID, USERNAME, UNAUTBL, EXPRESSION) values ('r1', 'u1', 'BIZ_PSN_BASEINFO', 'SEX = ''男''')");
            // The lower-case table name still finds the rule registered as BIZ_PSN_BASEINFO. The
            // result keeps 1 of the 2 persons, and the caption keeps the qualified name as
            // written.
            DataTable dt = (DataTable)Call("GetDataWithRowAuth", "biz_psn_baseinfo", "biz_psn_baseinfo.NAME, biz_psn_baseinfo.CODE", "biz_psn_baseinfo.code is not null", "biz_psn_baseinfo.code", "");
            Assert.Equal(1, dt.Rows.Count);
            Assert.Equal("biz_psn_baseinfo.CODE", dt.Columns[1].Caption);

            // Registers BIZ_DEP_BASEINFO.PERSONID as a reference to person CODE. This is what
            // DelePSNiFlag consults.
            Call("ExcuteCommand", "insert into SYS_COLREFS (ID, TABLENAME, COLNAME, REFEDCOLEXP) values ('f1', 'BIZ_DEP_BASEINFO', 'PERSONID', 'BIZ_PSN_BASEINFO.CODE')");
            Call("ExcuteCommand", "insert into BIZ_DEP_BASEINFO (ID, PERSONID) values ('b1', '001')");
            // Person 001 is referenced by b1 and answers true; 002 is not referenced and answers
            // false.
            Assert.True((bool)Call("DelePSNiFlag", "001"));
            Assert.False((bool)Call("DelePSNiFlag", "002"));
            // Deleting person 001 also removes the referencing department row, leaving a count of
            // 0.
            Assert.Equal(1, Call("DeleAllPSNName", "001"));
            Assert.Equal(0L, Call("ExcuteScalar", "select count(*) from BIZ_DEP_BASEINFO"));

            Assert.Equal(1, Call("UpdateCommandsAuth", "@USER", "u1", "@New", "ui", "2"));
            // Repeating the same grant still answers 1 but leaves a single record, so the second
            // call updates rather than inserts.
            Assert.Equal(1, Call("UpdateCommandsAuth", "@USER", "u1", "@New", "ui", "2"));
            Assert.Equal(1, ((DataTable)Call("GetCommandsAuthRecords", "@USER", "u1", "ui")).Rows.Count);
        }

        [Fact]
        public void SqlServerFormsRunOnSqlite()
        {
            // Opens a DataService on a new database copy without the login context.
            DataService ds = new DataService("SQLITE", "SQLITE", false, NewDatabase(), "", "", "", false, "");
            // 字典表只放下面两行（模板库带的字典类别不参与）
            ds.ExcuteCommand("delete from SYS_DICTIONARY");
            // The [dbo]. prefix, NEWID() and the N'' literal are all accepted on SQLite.
            ds.ExcuteCommand("insert into [dbo].SYS_DICTIONARY (ID, CODE, DESCRIPTION) values (NEWID(), '0001', N'甲')");
            ds.ExcuteCommand("insert into SYS_DICTIONARY (ID, CODE, DESCRIPTION) values ('b', '0002  ', NULL)");

            // Trace: TOP (2) by CODE picks both rows, and the outer TOP 1 in descending order then
            // picks '0002  '.
            DataTable top = ds.GetDataTable("select top 1 CODE from SYS_DICTIONARY where ID in (select TOP (2) ID from SYS_DICTIONARY order by CODE) order by CODE desc");
            Assert.Equal("SYS_DICTIONARY", top.TableName);
            // The trailing spaces survive storage and comparison.
            Assert.Equal("0002  ", top.Rows[0]["CODE"]);
            Assert.Equal("none", ds.ExcuteScalar("select ISNULL(DESCRIPTION, 'none') from SYS_DICTIONARY where ID = 'b'"));
            Assert.Equal("甲", ds.ExcuteScalar("select DESCRIPTION from SYS_DICTIONARY where CODE = N'0001'"));
            // For '0002  ', LEN ignores the trailing spaces and gives 4, while DATALENGTH counts
            // all 6 characters. For '0001', DATALENGTH is 4, so only one row matches.
            Assert.Equal(1L, ds.ExcuteScalar("select count(*) from SYS_DICTIONARY where LEN(CODE) = 4 and DATALENGTH(CODE) = 6"));
            // Date functions return Int64.
            Assert.Equal((long)DateTime.Now.Year, ds.ExcuteScalar("select YEAR(GETDATE())"));
            // 067 frmPersonPayStruct：YEAR(列) 遇空值为空，不报错
            ds.ExcuteCommand("insert into BIZ_PSN_ATTENDANCE (ID, NAME) values ('a1', '甲'), ('a2', '甲')");
            // Row a1 keeps a null YEARMONTH, so YEAR and MONTH on it must give null rather than
            // fail, leaving a2 as the only match.
            ds.ExcuteCommand("update BIZ_PSN_ATTENDANCE set YEARMONTH = '2026-12-01' where ID = 'a2'");
            Assert.Equal("a2", ds.ExcuteScalar("select ID from BIZ_PSN_ATTENDANCE where NAME = '甲' and (YEAR(YEARMONTH) = YEAR('2026-12-5') and MONTH(YEARMONTH) = MONTH('2026-12-5'))"));
            // A NEWID() value is a 36-character text with hyphens.
            Assert.Equal(36L, ds.ExcuteScalar("select length(ID) from SYS_DICTIONARY where CODE = '0001'"));

            // 027 frmSaveDataAs：DateTime.Now.ToString() 写进日期列，读得回
            ds.ExcuteCommand("Insert Into BIZ_OTH_MODECELL (ID, SCTS) Values ('m1', '" + DateTime.Now.ToString() + "')");
            // A date written in the current culture's DateTime.ToString format reads back as a
            // DateTime with today's date.
            Assert.Equal(DateTime.Today, ((DateTime)ds.GetDataTable("select * from BIZ_OTH_MODECELL").Rows[0]["SCTS"]).Date);
            // 061 FrmReport 的别名写法 '别名' = (子查询)
            Assert.Equal("甲", ds.GetDataTable("select CODE, '名称' = (select DESCRIPTION from SYS_DICTIONARY d where d.ID = SYS_DICTIONARY.ID) from SYS_DICTIONARY where CODE = '0001'").Rows[0]["名称"]);
            // 104 FileManage 的逾期提示：日期列 + 天数 - getdate()、getdate() - 日期列按天计算
            ds.ExcuteCommand("insert into BIZ_PRJ_WORKMANAG (ID, MNGCODE, FIRSTDATE, PERIOD, ALLFINISH, LATENUM) values ('w1', '01', @p0, '3', '1', '0')", new object[] { DateTime.Today.AddDays(-10).ToString("yyyy-MM-dd") });
            // Trace with FIRSTDATE ten days ago, PERIOD 3, ALLFINISH 1 and LATENUM 0. First,
            // FIRSTDATE plus 3 days minus now gives -7, which is below 0. Second, now minus
            // FIRSTDATE is 10 days; 10/3 is 3 in integer division, and 3-1-0 gives 2, which is
            // above 0. One row counts.
            Assert.Equal(1L, ds.ExcuteScalar("select count(MNGCODE) from BIZ_PRJ_WORKMANAG  where FIRSTDATE + PERIOD * ALLFINISH  - getdate() < 0 and cast((getdate() - FirstDate) as int)/PERIOD -ALLFINISH-LATENUM > 0"));
        }

        [Fact]
        public void ReferToGivesTheTextOfAReferencedValue()
        {
            DataService ds = new DataService("SQLITE", "SQLITE", false, NewDatabase(), "", "", "", false, "");
            // An EXPRESSION of type REF_DICTIONARY with CODE SEX makes ReferTo look up
            // SYS_DICTIONARY rows of CODECLASS SEX.
            ds.ExcuteCommand("insert into SYS_COLREFS (ID, TABLENAME, COLNAME, EXPRESSION) values ('r1', 'BIZ_PSN_BASEINFO', 'SEX', '<R><DOCUMENTTYPE>REF_DICTIONARY</DOCUMENTTYPE><CODE>SEX</CODE></R>')");
            // A REFEDCOLEXP names the referenced table and column. ReferTo answers that row's
            // DESCRIPTION.
            ds.ExcuteCommand("insert into SYS_COLREFS (ID, TABLENAME, COLNAME, REFEDCOLEXP) values ('r2', 'BIZ_PSN_BASEINFO', 'OFDEP', 'SYS_TBLTYPEDIC.CODE')");
            ds.ExcuteCommand("insert into SYS_DICTIONARY (ID, CODECLASS, CODE, DESCRIPTION) values ('d1', 'SEX', '1', '男')");
            ds.ExcuteCommand("insert into SYS_TBLTYPEDIC (ID, CODE, DESCRIPTION) values ('p1', '01', '办公室')");
            ds.ExcuteCommand("insert into BIZ_PSN_BASEINFO (ID, NAME, SEX, OFDEP) values ('a', '张三', '1', '01')");
            ds.ExcuteCommand("insert into BIZ_PSN_BASEINFO (ID, NAME, SEX, OFDEP) values ('b', '李四', '2', '02')");

            // 报表的写法：列名大小写与登记不同，字典参照取描述，找不到时原值返回
            DataTable t = ds.GetDataTable("Select Name ,dbo.ReferTo('BIZ_PSN_BASEINFO','Sex',Sex) Sex, dbo.ReferTo('BIZ_PSN_BASEINFO','OFDEP',OFDEP) D from BIZ_PSN_BASEINFO order by ID");
            Assert.Equal("男", t.Rows[0]["Sex"]);
            Assert.Equal("办公室", t.Rows[0]["D"]);
            // Values with no match, 2 and 02, come back unchanged.
            Assert.Equal("2", t.Rows[1]["Sex"]);
            Assert.Equal("02", t.Rows[1]["D"]);
            // A column with no SYS_COLREFS entry returns its own value.
            Assert.Equal("张三", ds.ExcuteScalar("select dbo.ReferTo('BIZ_PSN_BASEINFO','NAME',NAME) from BIZ_PSN_BASEINFO where ID = 'a'"));
        }

        [Fact]
        public void TranBatchesRunAllOrNothing()
        {
            UseLocalServer();
            // 005 / 065 / 125 的写法：语句之间只有换行，外面包着 Begin Tran、Begin try … Begin catch
            string wrap = "Begin Tran \r\nBegin try \r\n{0} \r\nCommit\r\nEnd try \r\nBegin catch \r\nRollBack \r\nDECLARE @ErrorMessage NVARCHAR(4000);\r\n"
                + "SELECT @ErrorMessage = ERROR_MESSAGE(); \r\nRAISERROR (@ErrorMessage, 16, 1);\r\nEnd catch";
            // Statements are separated only by line breaks. The ';' inside 'a;b' is part of a
            // literal and must not split the batch. + joins strings here, as the expected
            // a;b(insert) shows.
            string ok = "Insert Into SYS_DICTIONARY (ID,CODE,DESCRIPTION) values ('t1','01','a;b') \r\n update SYS_DICTIONARY set DESCRIPTION = DESCRIPTION + '(insert)' where ID in (select ID from SYS_DICTIONARY where CODE = '01')\r\n Delete SYS_DICTIONARY where ID = 'none'";
            // A committed batch answers 1.
            Assert.Equal(1, Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", string.Format(wrap, ok)));
            Assert.Equal("a;b(insert)", Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", "select DESCRIPTION from SYS_DICTIONARY where ID = 't1'"));

            // The second insert reuses ID t1 and fails.
            string bad = "Insert Into SYS_DICTIONARY (ID,CODE) values ('t2','02')\r\nInsert Into SYS_DICTIONARY (ID,CODE) values ('t1','03')";
            Assert.Equal(-1, Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", string.Format(wrap, bad)));
            // Without try/catch, the plain Begin Tran … Commit batch fails with -1 too. In both
            // cases t2 is not left behind, as the count of 0 shows.
            Assert.Equal(-1, Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "Begin Tran \r\n" + bad + "\r\nCommit"));
            Assert.Equal(0L, Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", "select count(*) from SYS_DICTIONARY where ID = 't2'"));
        }

        [Fact]
        public void ReportCopyBatchUpdatesFromTheSourceRow()
        {
            // Runs on a fresh copy without the login context.
            DataService ds = new DataService("SQLITE", "SQLITE", false, NewDatabase(), "", "", "", false, "");
            ds.ExcuteCommand("insert into SYS_RPT (ID, CODE, TREENAME, TREETOPCODE, RPTTOPCODE) values ('a', '0001', '树', '01', '02')");
            ds.ExcuteCommand("insert into SYS_RPT (ID, CODE) values ('b', '0002')");
            // 027 CopyRpt 的写法：UPDATE … FROM 的 SET 列带表名，语句之间只有换行
            ds.ExcuteCommand("Update SYS_RPT set SYS_RPT.TreeName=a.TreeName,SYS_RPT.SCDL=a.SCDL from (Select * from SYS_RPT where ID='a') a where SYS_RPT.ID='b' \r\n "
                + "Update SYS_RPT set RptTopCode=(Select RptTopCode from SYS_RPT where ID='a') where ID='b' \r\n "
                + "Update SYS_RPT set TreeTopCode=(Select TreeTopCode from SYS_RPT where ID='a') where ID='b'");
            // Row b now carries a's TREENAME and both top codes, copied by the three
            // newline-separated updates.
            DataTable t = ds.GetDataTable("select TREENAME, RPTTOPCODE, TREETOPCODE from SYS_RPT where ID = 'b'");
            Assert.Equal("树", t.Rows[0]["TREENAME"]);
            Assert.Equal("02", t.Rows[0]["RPTTOPCODE"]);
            Assert.Equal("01", t.Rows[0]["TREETOPCODE"]);
        }

        [Fact]
        public void PayrollCarryOverCopiesLastMonthThroughATempTable()
        {
            DataService ds = new DataService("SQLITE", "SQLITE", false, NewDatabase(), "", "", "", false, "");
            // Only the November row exists, so the carry-over below produces exactly one December
            // row.
            ds.ExcuteCommand("insert into BIZ_GZ (ID, 年, 月, 姓名, 序号) values ('g1', 2026, 11, '张三', 1)");
            // 061 的月结转：select … into、一条 drop column 删多列、newid() 与 * 并列的 insert … select
            ds.ExcuteCommands(new string[] {
                "select * into gz_temp from biz_gz where 年 = 2026 and 月 = 11 ",
                "alter table gz_temp drop column 年,月,id",
                "insert into biz_gz select newid(),2026,12,* from gz_temp",
                "drop table gz_temp" });
            // 年 and 月 were written as numbers but are compared here as strings.
            DataTable t = ds.GetDataTable("select * from biz_gz where 年 = '2026' and 月 = '12'");
            Assert.Equal(1, t.Rows.Count);
            Assert.Equal("张三", t.Rows[0]["姓名"]);
            // The copy gets a new NEWID() value, not the source's g1.
            Assert.NotEqual("g1", t.Rows[0]["ID"]);
        }

        /// <summary>
        /// 061 公式设置（FrmExpression）开在出厂的标准类别上（公式网格按标题藏起表达式）；增加 给新类别一份标准类别的公式，
        /// 重算 以它算该类别的 BIZ_GZ 行
        /// </summary>
        [Fact]
        public void PayCategoryAddCopiesTheStandardFormulas()
        {
            UseLocalServer();
            // Fills the client cache from the server before the form opens, as each form test here
            // does.
            Cache.TableDictionary = (DataSet)Call("GetClientCacheData");
            using (ERPBOMS.FrmExpression form = new ERPBOMS.FrmExpression())
            {
                form.Show();
                // A FORMULA column width of 0 means the grid hides the expression.
                Assert.Equal(0, ((ERPBOMS.ERPControls.grid)LocalServer.Field(form, "gridExp")).gridView.Columns["FORMULA"].Width);
                LocalServer.Call(form, "tbnAdd_Click", null, EventArgs.Empty);
            }
            // Exactly one formula row sits outside the fixed PAYTYPE id, and that is the copy the
            // add handler made.
            DataRow copy = (DataRow)Assert.Single(((DataTable)Call("GetDataTable", "select FORMULA from BIZ_OTH_PAYFORMULA where PAYTYPE <> '9cc25437-6fc6-4391-a07a-9321f3142f4f'")).Rows);
            // Inserts a BIZ_GZ row with 应发工资 5000 for each category other than that id.
            Call("ExcuteCommand", "insert into BIZ_GZ (ID, 年, 月, PAYTYPE, 应发工资) select 'g1', 2026, 12, ID, 5000 from BIZ_OTH_PAYSORT where ID <> '9cc25437-6fc6-4391-a07a-9321f3142f4f'");
            DataTable pay = (DataTable)Call("GetDataTable", "select * from BIZ_GZ");
            // The MARKER text of the copied formula is evaluated over the pay rows. Calculate
            // answers "1" and fills 实发金额 from 应发工资, giving 5000.
            Assert.Equal("1", new Expression.Expression().Calculate(pay, XmlCoder.GetFistNodeInnerText(copy["FORMULA"].ToString(), "MARKER")));
            Assert.Equal(5000m, pay.Rows[0]["实发金额"]);
        }

        /// <summary>
        /// 061 公式设置：改过的公式（双击公式编辑，只写入网格的行）在 退出 时问是否保存
        /// </summary>
        [Fact]
        public void PayFormulaEditedAsksToBeSavedOnExit()
        {
            UseLocalServer();
            Cache.TableDictionary = (DataSet)Call("GetClientCacheData");
            using (ERPBOMS.FrmExpression form = new ERPBOMS.FrmExpression())
            {
                form.Show();
                ERPBOMS.ERPControls.grid formulas = (ERPBOMS.ERPControls.grid)LocalServer.Field(form, "gridExp");
                // Changes the first formula only in the grid. Nothing is written to the database
                // before exit.
                formulas.gridView.GetDataRow(0)["FORMULA"] = "";
                Assert.Equal(new[] { "数据已经变化，是否保存？" },
                    ReportTests.ClosingMessages(delegate { LocalServer.Call(form, "tbnExit_Click", null, EventArgs.Empty); }));
            }
        }

        /// <summary>
        /// 061 公式设置：有名字（SORTNAME）的类别下勾选的人员，保存后归入该类别
        /// </summary>
        [Fact]
        public void PersonTickedUnderANamedPayCategoryIsFiled()
        {
            UseLocalServer();
            Cache.TableDictionary = (DataSet)Call("GetClientCacheData");
            // Category t1 starts without a SORTNAME.
            Call("ExcuteCommand", "insert into BIZ_OTH_PAYSORT (ID) values ('t1')");
            Call("ExcuteCommand", "insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('D1', '01', '工程部')");
            // OFDEP '01' matches department CODE 01, so 张三 appears under 工程部 in the tree.
            Call("ExcuteCommand", "insert into BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP, ISWAGE) values ('P1', 'E001', '张三', '01', 1)");
            using (ERPBOMS.FrmExpression form = new ERPBOMS.FrmExpression())
            {
                form.Show();
                ERPBOMS.ERPControls.grid sorts = (ERPBOMS.ERPControls.grid)LocalServer.Field(form, "gridSort");
                // Grid row 1 is category t1, as the OFTYPE check at the end confirms. It must be
                // focused before ticking so the person is filed under it.
                sorts.gridView.FocusedRowHandle = 1;
                sorts.gridView.GetDataRow(1)["SORTNAME"] = "甲类";
                TreeNode person = LocalServer.Find(((TreeView)LocalServer.Field(form, "tvwDep")).Nodes, "张三");
                person.Checked = true;
                // Simulates a left click on the ticked node so the form takes the tick into
                // account before saving.
                LocalServer.Call(form, "tvwDep_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(person, System.Windows.Forms.MouseButtons.Left, 1, 0, 0));
                LocalServer.Call(form, "tbnUpdate_Click", null, EventArgs.Empty);
            }
            Assert.Equal("t1", Call("ExcuteScalar", "select OFTYPE from BIZ_PSN_BASEINFO where CODE = 'E001'"));
            // Saving also writes the name 甲类 typed into the grid.
            Assert.Equal("甲类", Call("ExcuteScalar", "select SORTNAME from BIZ_OTH_PAYSORT where ID = 't1'"));
        }
    }
}
