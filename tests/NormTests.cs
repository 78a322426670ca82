/*
 * 133 Cyroto.Norm.ExcuteDataBase: the SQL Server connection strings its unpack step builds (catalog
 * or attached file, login or integrated security) and the null returns that end a detach quietly.
 * 042 Cyroto.Norm.UniversalNorm: the table list of the automatic backup, the context-variable links of the
 * data-entry designer, the actions its command wizard writes back and the table names its Excel import takes.
 */
using System.Data;
using Cyroto.Norm.ExcuteDataBase;
using Xunit;
using System;
using System.Collections.Generic;
using System.IO;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Service;
using Cyroto.Services;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Tests for the static helpers of ExcuteDataBase; they use no server and no shared static
    /// state, so this class carries no collection attribute.
    /// </summary>
    public class NormTests
    {
        [Fact]
        public void ConnString_NamesCatalogOrAttachedFile()
        {
            // With the last argument false, the second argument is taken as a catalog name;
            // StartsWith fixes only this prefix, so the builder may append further keys after the
            // password.
            Assert.StartsWith("Data Source=srv;Initial Catalog=master;User ID=u;Password=p;",
                ExcuteDataBase.GetConnString("srv", "master", "u", "p", false));
            // With the last argument true, the same second argument becomes an AttachDbFilename
            // path, while the server and login keys keep their places.
            Assert.StartsWith("Data Source=srv;AttachDbFilename=C:\\db.mdf;User ID=u;Password=p;",
                ExcuteDataBase.GetConnString("srv", "C:\\db.mdf", "u", "p", true));
        }

        [Fact]
        public void IntegratedConnString_HasNoLogin()
        {
            // The integrated variant takes no user or password, and false again means the second
            // argument is a catalog.
            string s = ExcuteDataBase.GetIntegratedConnString("srv", "GCZL", false);
            Assert.Contains("Initial Catalog=GCZL;Integrated Security=True;", s);
            // No login key may appear once integrated security is used.
            Assert.DoesNotContain("User ID", s);
        }

        [Fact]
        public void MalformedConnString_GivesNoConnection()
        {
            // A string with no '=' has no key/value pairs to read, and the expected result is null
            // rather than an exception.
            Assert.Null(ExcuteDataBase.GetConntion("no equals sign here"));
        }

        [Fact]
        public void CommandOnOtherConnection_GivesNull()
        {
            // An ODBC connection is not the SQL Server connection the helpers build, and the test
            // expects GetDbCommand to return null for it.
            IDbConnection other = new System.Data.Odbc.OdbcConnection();
            Assert.Null(ExcuteDataBase.GetDbCommand("select 1", other));
        }
    }

    /// <summary>
    /// The Server collection keeps these tests from running alongside the other server tests, which
    /// share the local server and static caches such as Cache.TableDictionary.
    /// </summary>
    [Collection("Server")]
    public class UniversalNormTests
    {
        [Fact]
        public void Backup_WithoutSetupFile_TakesTheFixedList()
        {
            // A new directory with a random name holds no backup setup file, so the backup has to
            // fall back to its fixed table list.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // LocalStartPath is static login state; it is set here and not restored afterwards.
            ClientLoginInfos.ClientLoginInfo.LocalStartPath = dir;
            Dictionary<string, TableProperty> tables = new Dictionary<string, TableProperty>();
            // The dictionary starts empty and the method fills it through the ref argument.
            new UpDownLoaderClass().BackUp_SetTables(ref tables);
            Assert.True(tables.ContainsKey("SYS_ASSEMBLYAUTH"));
            // Every table in the fixed list carries the same row condition, ID<>''.
            Assert.All(tables.Values, tp => Assert.Equal("ID<>''", tp.Condition));
        }

        [Fact]
        public void Backup_PlatformList_TakesNormTablesWithTheirOwnLongColumns()
        {
            // Cache.TableDictionary is process-wide, so it is saved here and restored in the
            // finally block for later tests.
            DataSet saved = Cache.TableDictionary;
            DataSet dic = new DataSet();
            // T0 lists table names; the lower-case sys_norm_b is later found under the upper-case
            // key SYS_NORM_B.
            DataTable t0 = dic.Tables.Add("T0");
            t0.Columns.Add("TABLENAME");
            t0.Rows.Add("BIZ_NRM_A");
            t0.Rows.Add("sys_norm_b");
            // A BIZ_PSN table has neither NRM nor NORM in its name and is expected to be left out.
            t0.Rows.Add("BIZ_PSN_C");
            DataTable t1 = dic.Tables.Add("T1");
            t1.Columns.Add("TABLENAME");
            t1.Columns.Add("COLNAME");
            t1.Columns.Add("DISPTYPE");
            // T1 lists columns: PIC has display type PICTURE and becomes a long-data column of
            // BIZ_NRM_A, while NOTE (STRING) does not, so the list for SYS_NORM_B stays empty.
            t1.Rows.Add("BIZ_NRM_A", "PIC", "PICTURE");
            t1.Rows.Add("SYS_NORM_B", "NOTE", "STRING");
            try
            {
                Cache.TableDictionary = dic;
                // Passed as null, so the method has to create the dictionary itself.
                Dictionary<string, TableProperty> tables = null;
                new UpDownLoaderClass().BackUp_Platform_SetTables(ref tables);
                Assert.False(tables.ContainsKey("BIZ_PSN_C"));
                Assert.Equal(new[] { "PIC" }, tables["BIZ_NRM_A"].LongDataColumns);
                Assert.Empty(tables["SYS_NORM_B"].LongDataColumns);
            }
            finally
            {
                Cache.TableDictionary = saved;
            }
        }

        /// <summary>
        /// Builds a serialized link mark from alternating source/target names. FromTo must have an
        /// even length: for an odd length, FromTo[i + 1] runs past the end of the array.
        /// </summary>
        private static string Links(params string[] FromTo)
        {
            DataSet mark = NormUtility.GetGlobleFieldStruct();
            // Each pair fills the first two columns of the mark's first table, which are read back
            // below as FROMKey and TOKey.
            for (int i = 0; i < FromTo.Length; i += 2) mark.Tables[0].Rows.Add(FromTo[i], FromTo[i + 1]);
            return DataSetCoder.Serialize(mark);
        }

        [Fact]
        public void ContextVariables_LinksRoundTripAndOneSourceEach()
        {
            // Two context variables, V1 and V2, both of type 000003, are stored through the
            // LoginBO ExcuteCommand service so that the form can list them as link targets.
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into BIZ_NRM_FIELDSDETAIL (ID, COL_NRM_DETAILNAME, COL_NRM_COL_NRM_DETAILDESCRIPTION, COL_NRM_FILEDTYPE) values ('f1', 'V1', '变量一', '000003')" });
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { "insert into BIZ_NRM_FIELDSDETAIL (ID, COL_NRM_DETAILNAME, COL_NRM_COL_NRM_DETAILDESCRIPTION, COL_NRM_FILEDTYPE) values ('f2', 'V2', '变量二', '000003')" });
            using (ContextGlobalForm form = new ContextGlobalForm())
            {
                // The two context parameters the form offers as link sources.
                form.ContextParamter = new Dictionary<string, string> { { "@USER", "当前用户" }, { "@DATE", "当前日期" } };
                // The starting link @USER→V1 is handed over in serialized form and read in when
                // the form loads.
                form.ReturnContext = Links("@USER", "V1");
                // The Load handler is called directly, without showing the form.
                form.ContextGlobalForm_Load(form, EventArgs.Empty);
                string message;
                Assert.True(form.Check(out message));
                DataSet mark = DataSetCoder.DeSerialize(NormUtility.GetGlobleFieldStruct(), form.GetLinksMark());
                // The mark read back from the form holds exactly the one link it was given.
                Assert.Single(mark.Tables[0].Rows);
                Assert.Equal("@USER", mark.Tables[0].Rows[0]["FROMKey"]);
                Assert.Equal("V1", mark.Tables[0].Rows[0]["TOKey"]);

                // After @DATE→V1 is set as well, V1 is expected to have a second source, and Check
                // refuses with a message that contains 多个菜单.
                form.SetLinksByMark(Links("@DATE", "V1"));
                Assert.False(form.Check(out message));
                Assert.Contains("多个菜单", message);
            }
        }

        [Fact]
        public void ImportDialog_TakesItsDefaultTableNamesAndRefusesOtherCharactersAfterTheFirst()
        {
            using (ImportExcelDialog dialog = new ImportExcelDialog())
            {
                FarPoint.Win.Spread.FpSpread spread = new FarPoint.Win.Spread.FpSpread();
                spread.Sheets.Add(new FarPoint.Win.Spread.SheetView());
                // The dialog takes its default table name from the sheet name, and that name
                // passes Check.
                spread.Sheets[0].SheetName = "工资";
                dialog.BindSheets(spread.Sheets);
                // The dialog is shown so that its controls exist before Check runs.
                dialog.Show();
                // A single slot for Check's message argument, passed through Call.
                object[] message = { null };
                Assert.True((bool)Call(dialog, "Check", message));
                // A hyphen after the first character makes the table name invalid.
                dialog.Sheets.Rows[0]["TABLENAME"] = "BIZ_NRM_WAGE-2";
                Assert.False((bool)Call(dialog, "Check", message));
            }
        }

        [Fact]
        public void CommandWizard_FinishingOneCommandKeepsTheActionsOfTheOthers()
        {
            // GetUIStruct returns the empty UI tables; here table 1 holds commands and table 2
            // holds their actions.
            DataSet set = NormUtility.GetUIStruct();
            // Two commands, A and B, whose last column holds their ids, a and b.
            set.Tables[1].Rows.Add("A", "CUSTOM", 0, "", "a");
            set.Tables[1].Rows.Add("B", "CUSTOM", 0, "", "b");
            // One action for each command, linked through COMMID a or b and with the IDs a1 and b1
            // in the last column.
            set.Tables[2].Rows.Add("A", 0, "MESSAGEINFO", "x", 1, "", "a", "a1");
            set.Tables[2].Rows.Add("B", 0, "MESSAGEINFO", "y", 1, "", "b", "b1");
            // The wizard is opened on command A, the first command row.
            using (CommandWizard wizard = new CommandWizard(set, new List<string>(), set.Tables[1].Rows[0]))
            {
                wizard.Show();
                // Finishing writes A's actions back; B's single action must still be there
                // afterwards, with its ID unchanged.
                Call(wizard, "MyWizard_FinishButtonClick", wizard, EventArgs.Empty);
            }
            DataRow kept = Assert.Single(set.Tables[2].Select("COMMID = 'b'"));
            Assert.Equal("b1", kept["ID"]);
        }
    }
}
