/*
 * The railway data manager (097) headless: the conversion of mined grid-column data from the
 * BIZ_CDR_OUTVIEWDATA table into each record's OUTVIEWDATA text, and the query dialog's
 * conditions for the data query and the statistics reports, and the dialogs that file a new project,
 * contract section or subordinate unit, which say so and stay open when the database rejects the
 * row or the service cannot be reached, and file no section under the placeholder's code when a section
 * is chosen and then unchosen (on the local service over a copy of the template database).
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Projects.RailWay;
using Cyroto.Projects.RailWay.Dialog;
using Cyroto.Projects.RailwayCell;
using Cyroto.Services;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class RailWayTests
    {
        /// <summary>
        /// Sends one statement through the LoginBO service's ExcuteCommand and ignores its result.
        /// </summary>
        private static void Exec(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        [Fact]
        public void ConvertOutDataMovesMinedRowsIntoTheRecordText()
        {
            UseLocalServer();
            // A fresh GUID as the record ID keeps this record's rows apart from anything already
            // in the template data.
            string dataId = Guid.NewGuid().ToString();
            Exec("INSERT INTO BIZ_CDR_PRJDATA (ID, CODE, DATANAME) VALUES ('" + dataId + "', '0001', '压实度')");
            // Two mined column rows for the record; both must end up in its text.
            Exec("INSERT INTO BIZ_CDR_OUTVIEWDATA (ID, COLNAME, COLVALUE, DATAID) VALUES ('V1', '桩号', 'K1+200', '" + dataId + "')");
            Exec("INSERT INTO BIZ_CDR_OUTVIEWDATA (ID, COLNAME, COLVALUE, DATAID) VALUES ('V2', '结论', '合格', '" + dataId + "')");

            using (ConverOutData dlg = new ConverOutData())
                Assert.Equal(1, dlg.ConvertData());

            // Once converted, the mined rows are gone from BIZ_CDR_OUTVIEWDATA.
            Assert.Equal(0, Convert.ToInt32(Cyroto.Client.DACClient.ExcuteScalar("select count(*) from BIZ_CDR_OUTVIEWDATA where DATAID = '" + dataId + "'")));
            bool have;
            // Reads the columns back from the record's text. have reports whether any were found,
            // and both rows must come back with their values.
            DataSet ds = CellLoaderUtility.GetOutViewSet(dataId, out have);
            Assert.True(have);
            Assert.Equal("K1+200", ds.Tables[0].Select("COLNAME = '桩号'")[0]["COLVALUE"]);
            Assert.Equal(2, ds.Tables[0].Rows.Count);
        }

        /// <summary>
        /// The new-section dialog of unit 01 of project 0001, 新建 pressed and the section named 二标.
        /// </summary>
        private static FormCompact NewSection()
        {
            // Show and DoEvents let the form's load handlers fill it before its private controls
            // are reached by Field and New is clicked.
            FormCompact compact = new FormCompact();
            compact.ProCode = "0001";
            compact.UnitCode = "01";
            compact.Show();
            Application.DoEvents();
            ((Button)Field(compact, "btnNew")).PerformClick();
            ((Control)Field(compact, "txtCTCTENGN")).Text = "二标";
            return compact;
        }

        /// <summary>
        /// The database rejects every new row of the table, as a failed insert does.
        /// </summary>
        private static void Reject(string table)
        {
            // A BEFORE INSERT trigger that raises ABORT makes every insert into the table fail,
            // written in SQLite's trigger syntax. The name is built from the table name, so
            // calling this twice for the same table would fail on the duplicate trigger name.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new string[] {
                "CREATE TRIGGER REJECT_" + table + " BEFORE INSERT ON " + table + " BEGIN SELECT RAISE(ABORT, 'rejected'); END" } });
        }

        [Fact]
        public void NewProjectTheDatabaseRejectsSaysSoAndStaysOpen()
        {
            UseLocalServer();
            // A dictionary entry for the road-rank combo. LoadCache comes after the inserts so
            // that this row is among what it loads.
            Exec("insert into SYS_DICTIONARY (ID, CANANYLEVEL, CODE, CODECLASS, DESCRIPTION, LENGTH, QUICKINPUT) values ('g1', 0, '01', '00000095', '高速公路', '2', '01')");
            Reject("BIZ_CDR_PRJITEM");
            Agent.LoadCache();
            using (FormCreatProJect create = new FormCreatProJect())
            {
                create.Show();
                Application.DoEvents();
                ((Control)Field(create, "txtPRJNAME")).Text = "京沪线";
                ((Control)Field(create, "txtZhuangHao")).Text = "K0+000 ~ K6+999";
                ((ComboBox)Field(create, "txtROADRANK")).SelectedIndex = 1;
                ((Control)Field(create, "txtMILEAGE")).Text = "6";
                ((Control)Field(create, "txtPLANINVEST")).Text = "100";
                // ClosingMessages collects the texts of the message boxes shown while the delegate
                // runs. The private btnSubmit_Click is invoked with a null sender, and exactly one
                // failure message is expected.
                Assert.Equal(new[] { "新建工程失败!" }, ReportTests.ClosingMessages(delegate { Call(create, "btnSubmit_Click", null, EventArgs.Empty); }));
                // The dialog must not end with OK after a failed insert.
                Assert.NotEqual(DialogResult.OK, create.DialogResult);
            }
        }

        [Fact]
        public void NewContractSectionTheDatabaseRejectsSaysSoAndStaysOpen()
        {
            UseLocalServer();
            // Unit 01 under project 0001 gives the section dialog a unit to file under.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertUnit", "0001", "u1", "施工单位", "一公司", "01", "", "");
            Reject("BIZ_MSP_SUBSCT");
            using (FormCompact compact = NewSection())
            {
                Assert.Equal(new[] { "新建合同段失败" }, ReportTests.ClosingMessages(delegate { Call(compact, "btnSubmit_Click", null, EventArgs.Empty); }));
                Assert.True(compact.Visible);
                Assert.NotEqual(DialogResult.OK, compact.DialogResult);
            }
        }

        [Fact]
        public void NewContractSectionTheServiceCannotBeReachedSaysSoAndStaysOpen()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertUnit", "0001", "u1", "施工单位", "一公司", "01", "", "");
            using (FormCompact compact = NewSection())
            {
                // Pointing LocalStartPath at a subfolder that does not exist makes the service
                // unreachable for this one submit. The path is put back before the asserts, so
                // later tests see the original.
                string dir = ClientLoginInfos.ClientLoginInfo.LocalStartPath;
                ClientLoginInfos.ClientLoginInfo.LocalStartPath = Path.Combine(dir, "none");
                var shown = ReportTests.ClosingMessages(delegate { Call(compact, "btnSubmit_Click", null, EventArgs.Empty); });
                ClientLoginInfos.ClientLoginInfo.LocalStartPath = dir;
                Assert.Equal(new[] { "新建合同段失败" }, shown);
                Assert.True(compact.Visible);
            }
        }

        [Fact]
        public void ContractSectionChosenThenUnchosenIsNotFiledUnderThePlaceholderCode()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertUnit", "0001", "u1", "施工单位", "一公司", "01", "", "");
            // An existing section c1 (一标) under unit 01, which gives the section combo an entry at
            // index 1.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertComPact", new string[0], "0001", "01", false, "c1", "一标", "9999", "0001", "K0+000", "K6+999");
            using (FormCompact compact = new FormCompact())
            {
                compact.ProCode = "0001";
                compact.UnitCode = "02";
                compact.Show();
                Application.DoEvents();
                ComboBox sections = (ComboBox)Field(compact, "cbCOMPACT");
                // The section is chosen and then unchosen: index 0 is the placeholder entry.
                sections.SelectedIndex = 1;
                sections.SelectedIndex = 0;
                ReportTests.ClosingMessages(delegate { Call(compact, "btnSubmit_Click", null, EventArgs.Empty); });
                // The check takes '0' as the placeholder's code; no contract-department row may
                // carry it.
                Assert.Equal(0, Convert.ToInt32(Cyroto.Client.DACClient.ExcuteScalar("select count(*) from BIZ_CDR_CTDEP where CTNUM = '0'")));
            }
        }

        [Fact]
        public void SubordinateUnitTheDatabaseRejectsSaysSoAndStaysOpen()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "InsertUnit", "0001", "u1", "施工单位", "一公司", "01", "", "");
            Reject("BIZ_CDR_ORGINFO");
            using (FormSubUnit unit = new FormSubUnit("1"))
            {
                unit.SubProCode = "0001";
                unit.Show();
                Application.DoEvents();
                ((ComboBox)Field(unit, "cbUnit")).SelectedIndex = 1;
                ((Control)Field(unit, "txtDEPNAME")).Text = "一分部";
                Assert.Equal(new[] { "单位添加失败" }, ReportTests.ClosingMessages(delegate { Call(unit, "btnSubmit_Click", null, EventArgs.Empty); }));
                Assert.True(unit.Visible);
                Assert.NotEqual(DialogResult.OK, unit.DialogResult);
            }
        }

        [Fact]
        public void SheetControlKeepsTheTextADataBindingHandlerSets()
        {
            DataTable t = new DataTable();
            t.Columns.Add("ISCORRECT");
            t.Rows.Add("否");
            using (SheetControl ctl = new SheetControl())
            {
                // The handler overwrites column 0 of each bound row as it is bound. The value must
                // survive BindData's own filling.
                ctl.DataBinding += delegate (object sender, BindArgs e) { e.Sheet.Cells[e.RowIndex, 0].Text = "不合格"; };
                ctl.BindData(t);
                // The first data row lands at sheet row 1, so that is where the handler's text is
                // expected.
                Assert.Equal("不合格", ctl.Cell.CellActiveSheet.Cells[1, 0].Text);
            }
        }

        [Fact]
        public void StatisticsQueryReturnsOnlyTheDateRange()
        {
            using (FormSelect fom = new FormSelect())
            {
                // With blnFlge set, the name becomes a LIKE condition in NoTimeWhere, and
                // ReturnValue holds only the date range. That range runs from today 00:00:00 up
                // to, but not including, the next day.
                fom.blnFlge = true;
                fom.txb_Name.Text = "压实度";
                typeof(FormSelect).GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fom, new object[] { null, EventArgs.Empty });
                Assert.Equal("DATANAME like '%压实度%'", fom.NoTimeWhere);
                string today = DateTime.Today.ToString("yyyy-MM-dd");
                Assert.Equal("REPORTDATE >= '" + today + " 00:00:00' AND REPORTDATE < '" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + "'", fom.ReturnValue);
                // strBing starts with today's date in yyyy-MM-dd form.
                Assert.Equal(today, fom.strBing.Split(' ')[0]);
            }
        }
    }
}
