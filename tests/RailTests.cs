/*
 * The railway sheet engine (010) headless: cross-sheet formulas kept as XML, the special cells a
 * sheet rebuilds from its tags after a load, and the signature rule that keeps a signed sheet of a
 * record from being changed (on the local service over a copy of the template database).
 */
using System;
using System.IO;
using System.Xml;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Common.ContextCache;
using Cyroto.Projects.RailwayCell;
using Cyroto.Services;
using FarPoint.Win.Spread;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class RailTests
    {
        /// <summary>
        /// 在模板库的副本上走本地服务
        /// </summary>
        private static void UseLocalServer()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            File.Copy(Path.Combine(Path.Combine(dir, "Module"), "CyrotoModule.db"), file);
            AppContext ctx = ClientLoginInfos.ClientLoginInfo;
            ctx.ISSCLocal = true;
            ctx.ISLocalService = true;
            ctx.LocalStartPath = dir.TrimEnd('/', '\\');
            ctx.DataAdapterType = "SQLITE";
            ctx.DataBaseType = "SQLITE";
            ctx.DataSource = file;
            ctx.DataISIntegrated = "False";
            ctx.DataISAttach = "False";
        }

        [Fact]
        public void CrossFormulasAreKeptPerSheetAndCell()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<CrossFormulars/>");
            CrossFormular.AppendCFormular(doc, "S1", 2, 3, "=S2!A1+1");
            CrossFormular.AppendCFormular(doc, "S2", 2, 3, "=S1!B1");
            Assert.Equal("=S2!A1+1", CrossFormular.GetCFormular(doc, "S1", "2", "3"));
            Assert.Equal(1, CrossFormular.GetCFormulars(doc, "S2").Count);
            CrossFormular.RemoveCFormular(doc, "S1", "2", "3");
            Assert.Null(CrossFormular.GetCFormular(doc, "S1", "2", "3"));
            Assert.Equal("=S1!B1", CrossFormular.GetCFormular(doc, "S2", "2", "3"));
        }

        [Fact]
        public void SpecialCellsAreRebuiltFromTheirTags()
        {
            SheetView sheet = new SheetView();
            sheet.RowCount = 10;
            sheet.ColumnCount = 10;
            cellUtility.AddSheetTagItem(sheet, 1, 1, "@SPECIALTIMECELL", "LongDate");
            cellUtility.AddSheetTagItem(sheet, 2, 2, "@RefExpression", "<REF/>");
            cellUtility.AddSheetTagItem(sheet, 3, 3, "@CHARTWIZARD", "<Chart Kind=\"Line\" Title=\"T\" DataArea=\"0:1:5:2\" Width=\"100\" Height=\"50\" />");
            CellLoaderUtility.ReadSpecialCells(sheet);
            Assert.Equal("LongDate", ((SpecialTimeCellType)sheet.Cells[1, 1].CellType).FormatString);
            Assert.Equal("<REF/>", ((RefCellType)sheet.Cells[2, 2].CellType).RefExpression);
            ChartTypeNew chart = (ChartTypeNew)sheet.Cells[3, 3].CellType;
            Assert.Equal("0:1:5:2", chart.chartForm.DataArea);
            Assert.False(chart.chartForm.IsReDraw);
            Assert.Null(sheet.Cells[4, 4].CellType);
        }

        [Fact]
        public void SignedSheetCannotBeModifiedAboveTheUsersLevel()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_DATASIGN (ID, OFDATA, OFSHEET, SIGNCLAS, SIGNATORY, CELLROW, CELLCOLUMN) VALUES ('G1', 'D1', 'S1', '2', 'admin', 1, 1)");
            Assert.False(CellLoaderUtility.CanModifySheet("S1", "D1"));
            Assert.True(CellLoaderUtility.CanModifySheet("S2", "D1"));
            Assert.True(CellLoaderUtility.CanModifySheet("S1", "D2"));
        }
    }
}
