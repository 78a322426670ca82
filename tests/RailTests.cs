/*
 * The railway sheet engine (010) and workbench (097) headless: cross-sheet formulas kept as XML,
 * the special cells a sheet rebuilds from its tags after a load, the signature rule that keeps a
 * signed sheet of a record from being changed, a record deleted with everything stored under it,
 * and the Monday-to-Sunday weeks of the weekly reports (on the local service over a copy of the
 * template database).
 */
using System;
using System.IO;
using System.Xml;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Common.ContextCache;
using Cyroto.Projects.RailWay;
using Cyroto.Projects.RailWay.Classes;
using Cyroto.Projects.RailwayCell;
using Cyroto.Services;
using FarPoint.Win.Spread;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Shares the "Server" collection, so these tests never run in parallel with the other classes
    /// on the local server.
    /// </summary>
    [Collection("Server")]
    public class RailTests
    {
        [Fact]
        public void CrossFormulasAreKeptPerSheetAndCell()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<CrossFormulars/>");
            // Both sheets use the same row and column, so the asserts show that the sheet name is
            // part of the key. Append takes the row and column as ints and the getters take them
            // as strings, and the two must match.
            CrossFormular.AppendCFormular(doc, "S1", 2, 3, "=S2!A1+1");
            CrossFormular.AppendCFormular(doc, "S2", 2, 3, "=S1!B1");
            Assert.Equal("=S2!A1+1", CrossFormular.GetCFormular(doc, "S1", "2", "3"));
            Assert.Equal(1, CrossFormular.GetCFormulars(doc, "S2").Count);
            // Removing S1's formula must leave S2's formula at the same cell untouched.
            CrossFormular.RemoveCFormular(doc, "S1", "2", "3");
            Assert.Null(CrossFormular.GetCFormular(doc, "S1", "2", "3"));
            Assert.Equal("=S1!B1", CrossFormular.GetCFormular(doc, "S2", "2", "3"));
        }

        [Fact]
        public void SpecialCellsAreRebuiltFromTheirTags()
        {
            // A bare 10 by 10 SheetView with no workbook is enough, because ReadSpecialCells works
            // from the tags alone.
            SheetView sheet = new SheetView();
            sheet.RowCount = 10;
            sheet.ColumnCount = 10;
            // Each tag pairs a marker with its payload. ReadSpecialCells turns the payload into
            // that cell's CellType, and the chart's DataArea text is expected to come through
            // unchanged.
            cellUtility.AddSheetTagItem(sheet, 1, 1, "@SPECIALTIMECELL", "LongDate");
            cellUtility.AddSheetTagItem(sheet, 2, 2, "@RefExpression", "<REF/>");
            cellUtility.AddSheetTagItem(sheet, 3, 3, "@CHARTWIZARD", "<Chart Kind=\"Line\" Title=\"T\" DataArea=\"0:1:5:2\" Width=\"100\" Height=\"50\" />");
            CellLoaderUtility.ReadSpecialCells(sheet);
            Assert.Equal("LongDate", ((SpecialTimeCellType)sheet.Cells[1, 1].CellType).FormatString);
            Assert.Equal("<REF/>", ((RefCellType)sheet.Cells[2, 2].CellType).RefExpression);
            ChartTypeNew chart = (ChartTypeNew)sheet.Cells[3, 3].CellType;
            Assert.Equal("0:1:5:2", chart.chartForm.DataArea);
            // A chart rebuilt from its tag is not marked for redraw.
            Assert.False(chart.chartForm.IsReDraw);
            // A cell without a tag keeps a null CellType.
            Assert.Null(sheet.Cells[4, 4].CellType);
        }

        [Fact]
        public void SignedSheetCannotBeModifiedAboveTheUsersLevel()
        {
            UseLocalServer();
            // A single signature, sign class '2' by admin, on sheet S1 of record D1.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_DATASIGN (ID, OFDATA, OFSHEET, SIGNCLAS, SIGNATORY, CELLROW, CELLCOLUMN) VALUES ('G1', 'D1', 'S1', '2', 'admin', 1, 1)");
            // Only the exact sheet and record pair is locked. Another sheet of the same record and
            // the same sheet of another record stay editable.
            Assert.False(CellLoaderUtility.CanModifySheet("S1", "D1"));
            Assert.True(CellLoaderUtility.CanModifySheet("S2", "D1"));
            Assert.True(CellLoaderUtility.CanModifySheet("S1", "D2"));
        }
    
        [Fact]
        public void DeletingARecordDeletesItsCellsSignaturesAndViewRows()
        {
            UseLocalServer();
            // The string array is wrapped in an object[], so it reaches ExcuteCommands as one
            // argument. Passed bare, it would convert to object[] and be spread over the params
            // array.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new string[] {
                "INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME) VALUES ('D1', 'a')",
                "INSERT INTO BIZ_CDR_PRJDATA (ID, DATANAME) VALUES ('D2', 'b')",
                "INSERT INTO BIZ_SYS_SHEETCELL (ID, OFDATA) VALUES ('C1', 'D1')",
                "INSERT INTO BIZ_CDR_DATASIGN (ID, OFDATA) VALUES ('G1', 'D1')",
                "INSERT INTO BIZ_CDR_OUTVIEWDATA (ID, DATAID) VALUES ('V1', 'D1')",
                "INSERT INTO BIZ_CDR_OUTVIEWDATA (ID, DATAID) VALUES ('V2', 'D2')" } });
            new ExcuteInvoke().Delete("D1");
            // A count of 1 means D2 survives while D1 is gone.
            Assert.Equal("1", Agent.CallService("Cyroto.BO.BOBase.dll", "ExcuteScalar", "SELECT COUNT(*) FROM BIZ_CDR_PRJDATA WHERE ID IN ('D1', 'D2')").ToString());
            Assert.Equal("0", Agent.CallService("Cyroto.BO.BOBase.dll", "ExcuteScalar", "SELECT COUNT(*) FROM BIZ_SYS_SHEETCELL WHERE OFDATA = 'D1'").ToString());
            Assert.Equal("0", Agent.CallService("Cyroto.BO.BOBase.dll", "ExcuteScalar", "SELECT COUNT(*) FROM BIZ_CDR_DATASIGN WHERE OFDATA = 'D1'").ToString());
            // D2's view row is expected to be what remains in the view table.
            Assert.Equal("V2", Agent.CallService("Cyroto.BO.BOBase.dll", "ExcuteScalar", "SELECT ID FROM BIZ_CDR_OUTVIEWDATA").ToString());
        }

        [Fact]
        public void WeeklyReportWeeksRunFromMondayToSunday()
        {
            // The given Sunday counts as the last day of its week, so the first day is the Monday
            // six days earlier. Starting from that Monday, the last day comes back to the same
            // Sunday.
            DateTime sunday = new DateTime(2026, 12, 20);
            Assert.Equal(new DateTime(2026, 12, 14), UpDownLoaderClass.GetFirstDayOfWeek(sunday));
            Assert.Equal(sunday, UpDownLoaderClass.GetLastDayOfWeek(sunday));
            Assert.Equal(sunday, UpDownLoaderClass.GetLastDayOfWeek(new DateTime(2026, 12, 14)));
        }
    }
}
