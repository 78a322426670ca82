/*
 * The sheet designers (079 SheetDesign) and the spreadsheet control they share (003 CellControl):
 * the template designer's two trees of templates and sheets, the special cells a designed sheet
 * gets back from its tags, the cross-sheet formulas of a template, the super action a template
 * keeps on its sheet and whose query the data screen (116 TempletSuperAction) builds from the sheet,
 * and the cell formulas a screen runs with the condition it leaves under its control's GUID. The tests that touch the database
 * run in the Server collection, on a copy of the template database in local-service mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using DataManager;
using FarPoint.Win.Spread;
using SheetDesign;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class CellTests
    {
        /// <summary>
        /// Runs one SQL statement through the LoginBO service's ExcuteCommand, which is the route
        /// Agent uses for every service call. Nothing is returned, so each test checks its rows
        /// through the screen under test.
        /// </summary>
        private static void Sql(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sql });
        }

        /// <summary>
        /// Walks the tree depth-first and collects a node's text before the texts of its children,
        /// with siblings kept in collection order. That order is what lets a test assert the order
        /// of the names. A node counts only when its Tag is a Selection with the given TypeFlag.
        /// Nodes with no Tag or another flag are left out, but their children are still searched,
        /// so grouping nodes such as sites and sorts don't hide the items below them.
        /// </summary>
        private static List<string> TextsOf(TreeNodeCollection nodes, string TypeFlag)
        {
            List<string> texts = new List<string>();
            foreach (TreeNode node in nodes)
            {
                Selection sel = node.Tag as Selection;
                if (sel != null && sel.TypeFlag == TypeFlag)
                    texts.Add(node.Text);
                // Recursing on every node, matched or not, is what reaches templates and sheets
                // nested under several levels of site and sort nodes.
                texts.AddRange(TextsOf(node.Nodes, TypeFlag));
            }
            return texts;
        }

        [Fact]
        public void TemplateDesignerListsTemplatesLeftAndSheetsRight()
        {
            UseLocalServer();
            Sql("insert into SYS_USERSITE (ID, SCST, SCSV, SITENAME) values ('u1', 'S01', '0', '本地')");
            // Sort 0101 carries the parent's code 01 followed by two more digits. Both rows name
            // site S01, so they hang under the site inserted just above.
            Sql("insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT, SCST) values ('p1', '01', '路基', 'S01')");
            Sql("insert into BIZ_CDS_PRJSORT (ID, CODE, PRJSORT, SCST) values ('p2', '0101', '压实', 'S01')");
            // The template is filed under sort 0101, so it should appear on the left tree under
            // that sort.
            Sql("insert into BIZ_CDR_PRJMODE (ID, CODE, MODE, PRJSORT, DISPORDER) values ('m1', 'M1', '压实度模板', '0101', '1')");
            // The sheets are inserted with DISPORDER 2 first and 1 second. The assertion below
            // expects the DISPORDER-1 sheet first, so the right tree must be ordered by DISPORDER
            // and not by insertion.
            Sql("insert into BIZ_CDR_PRJSHEET (ID, CODE, MODE, PRJSORT, DISPORDER) values ('s2', 'S2', '含水率记录', '0101', '2')");
            Sql("insert into BIZ_CDR_PRJSHEET (ID, CODE, MODE, PRJSORT, DISPORDER) values ('s1', 'S1', '压实度记录', '0101', '1')");

            MultiTempletBasicForm designer = new MultiTempletBasicForm();
            // The trees are empty until InitializeTreeView reads the tables, so it has to run
            // before any assertion.
            designer.InitializeTreeView();

            // Each tree is checked both ways: the left tree holds the template and no sheet, and
            // the right tree holds the sheets and no template.
            Assert.Equal(new[] { "压实度模板" }, TextsOf(designer.TreeViewLeft.Nodes, "@TEMPLET"));
            Assert.Empty(TextsOf(designer.TreeViewLeft.Nodes, "@SHEET"));
            Assert.Equal(new[] { "压实度记录", "含水率记录" }, TextsOf(designer.TreeViewRight.Nodes, "@SHEET"));
            Assert.Empty(TextsOf(designer.TreeViewRight.Nodes, "@TEMPLET"));
            // The sort 0101 is expected three levels below the right tree's first root node, under
            // the site and sort 01.
            Assert.Equal(new[] { "压实" }, TextsOf(designer.TreeViewRight.Nodes[0].Nodes[0].Nodes[0].Nodes, "@PRJSORT"));
        }

        [Fact]
        public void DesignedSheetGetsItsTimeAndListCellsBackFromTheTags()
        {
            // A bare SheetView with no CellControl is enough here, because SetSpecialCellsStatic
            // reads the tags straight off the sheet.
            SheetView sheet = new SheetView();
            cellUtility.AddSheetTagItem(sheet, 1, 1, "@SPECIALTIMECELL", "LongDate");
            cellUtility.AddSheetTagItem(sheet, 2, 1, "@SPECIALTIMECELL", "LongOnlyTimeSpanWithSecond");
            // The list tag keeps its items as one string split by CR LF, which becomes the two
            // combo items checked below.
            cellUtility.AddSheetTagItem(sheet, 3, 1, "@SPECIALDOWNLISTCELL", "合格\r\n不合格");
            // An empty format string is tagged on purpose, to check that it yields no time cell.
            cellUtility.AddSheetTagItem(sheet, 4, 1, "@SPECIALTIMECELL", "");

            // The cell types must be in place before values are set, because each cell's Text is
            // formatted by its cell type.
            LayoutBase.SetSpecialCellsStatic(sheet);

            sheet.Cells[1, 1].Value = new DateTime(2008, 1, 1);
            Assert.Equal("2008年1月1日", sheet.Cells[1, 1].Text);
            // 61 seconds (as a part of a day): no hours are shown.
            sheet.Cells[2, 1].Value = 61.0 / 86400;
            Assert.Equal("1分1秒", sheet.Cells[2, 1].Text);
            // 3661 seconds is 1 hour, 1 minute and 1 second. Divided by 86400 it is the same part
            // of a day, so all three units appear.
            sheet.Cells[2, 1].Value = 3661.0 / 86400;
            Assert.Equal("1小时1分1秒", sheet.Cells[2, 1].Text);
            Assert.Equal(new[] { "合格", "不合格" }, ((SpecialComboBoxCellType)sheet.Cells[3, 1].CellType).Items);
            Assert.False(sheet.Cells[4, 1].CellType is SpecialTimeCellType);
        }

        [Fact]
        public void CutCellOfASelectionDraggedUpwardTakesAndClearsItsTopCell()
        {
            // LayoutBase is used without a form around it. Its Cell must be set before
            // CellActiveSheet can be read.
            LayoutBase designer = new LayoutBase();
            designer.Cell = new CellControl();
            SheetView sheet = designer.Cell.CellActiveSheet;
            sheet.Cells[0, 0].Value = "上";
            sheet.Cells[1, 0].Value = "下";
            // 自下而上拖出的选择：活动单元格在下
            sheet.SetActiveCell(1, 0);
            // Extend is non-public on FpSpread and is called by reflection. It grows the selection
            // from the active cell at row 1 to row 0, the same range a drag upward leaves.
            typeof(FpSpread).GetMethod("Extend", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(designer.Cell.Cell, new object[] { sheet, 0, 0 });
            // The cut must act on the top cell of the range even though the active cell is the
            // bottom one. The top cell is cleared and the bottom value stays.
            designer.ToolBarCutCellMehtod();
            Assert.Null(sheet.Cells[0, 0].Value);
            Assert.Equal("下", sheet.Cells[1, 0].Value);
        }

        [Fact]
        public void SavingASheetKeepsItsCrossSheetFormulaOnTheOpenSheet()
        {
            UseLocalServer();
            // SaveSheet writes into an existing BIZ_CDR_PRJSHEET row, so the row for s1 is
            // inserted first.
            Sql("insert into BIZ_CDR_PRJSHEET (ID, CODE, MODE) values ('s1', 'S1', '压实度记录')");
            LayoutBase designer = new LayoutBase();
            designer.Cell = new CellControl();
            // Sheet2 is added so that the cross-sheet reference in the formula names a sheet that
            // exists.
            designer.Cell.Cell.Sheets.Add(new SheetView("Sheet2"));
            SheetView sheet = designer.Cell.CellActiveSheet;
            sheet.Cells[0, 1].Formula = "Sheet2!A1";
            // The test expects a count of 1 from saving into the one existing row.
            Assert.Equal(1, designer.SaveSheet("s1"));
            // Saving must leave the formula text on the open sheet as it was.
            Assert.Equal("Sheet2!A1", sheet.Cells[0, 1].Formula);
        }

        [Fact]
        public void TemplateDialogsCancelButtonReturnsCancel()
        {
            UseLocalServer();
            MultiTempletBasicForm designer = new MultiTempletBasicForm();
            designer.Cell = new CellControl();
            designer.SetDialogToolBar();
            // Index 1 of the dialog toolbar is taken to be the cancel button; it exists only after
            // SetDialogToolBar has built the items.
            designer.MyToolStrip.Items[1].PerformClick();
            Assert.Equal(DialogResult.Cancel, designer.DialogResult);
        }

        [Fact]
        public void DoubleClickingASheetDeletedElsewhereAddsNoTab()
        {
            UseLocalServer();
            MultiTempletBasicForm designer = new MultiTempletBasicForm();
            designer.Cell = new CellControl();
            // No BIZ_CDR_PRJSHEET row exists for ID s1, so the node stands for a sheet that is no
            // longer in the database.
            TreeNode node = new TreeNode("压实度记录") { Tag = new Selection { TypeFlag = "@SHEET", ID = "s1" } };
            // The double-click handler is private and is invoked by reflection with a left
            // double-click on the node. The call runs inside LocalServer's AnsweringOK.
            AnsweringOK(() => typeof(MultiTempletBasicForm).GetMethod("TreeViewRight_NodeMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(designer, new object[] { null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) }));
            // The control still has only its starting sheet, so no tab was added.
            Assert.Equal(1, designer.Cell.Cell.Sheets.Count);
        }

        [Fact]
        public void TemplatesPlaceholderTabIsFilledWhenItBecomesActive()
        {
            UseLocalServer();
            foreach (string id in new[] { "s1", "s2" })
            {
                // Each stored sheet puts its own ID in row 0, column 1, so the test can tell
                // afterwards which sheet was loaded into a tab.
                CellControl form = new CellControl();
                form.CellActiveSheet.Cells[0, 1].Value = id;
                cellUtility.AddSheetTagItem(form.CellActiveSheet, 1, 1, "@DataZone", "1");
                Sql("insert into BIZ_CDR_PRJSHEET (ID, CODE, MODE) values ('" + id + "', '" + id + "', '" + id + "')");
                // The sheet's CellData is saved into the row's EXPRESSION blob column, from which
                // the designer loads the sheet.
                Agent.CallService("Cyroto.BO.BOBase.dll", "SaveDataToBlobColumn", "BIZ_CDR_PRJSHEET", "ID", id, "EXPRESSION", 0, form.CellData);
            }
            // SHEETID lists the template's sheets as IDs joined by '|', in tab order s1 then s2.
            Sql("insert into BIZ_CDR_PRJMODE (ID, CODE, MODE, SHEETID) values ('m1', 'M1', '压实度模板', 's1|s2')");
            MultiTempletBasicForm designer = new MultiTempletBasicForm();
            designer.OpenTemplate("m1");
            // Only the first tab is loaded on open; switching to the second tab is what loads that
            // sheet's content.
            designer.Cell.Cell.ActiveSheetIndex = 1;
            Assert.Equal("s2", designer.Cell.Cell.Sheets[1].Cells[0, 1].Value);
        }

        [Fact]
        public void BindingAColumnKeepsTheSheetsOwnBindings()
        {
            SingleSheetBasicForm editor = new SingleSheetBasicForm();
            editor.Cell = new CellControl();
            SheetView sheet = editor.Cell.CellActiveSheet;
            // This binding belongs to the sheet itself and must survive binding another cell.
            cellUtility.AddSheetTagItem(sheet, 0, 0, "@TBLCOL", "T.A");
            sheet.SetActiveCell(1, 1);
            // Value3 is the table and Value is the column, so the new tag on the active cell at
            // row 1, column 1 becomes T.B.
            editor.BindCell(new Selection { Value3 = "T", Value = "B", Value4 = "表", Description = "乙" });
            Assert.Equal("T.A", cellUtility.GetSheetTagItemContent(sheet, 0, 0, "@TBLCOL"));
            Assert.Equal("T.B", cellUtility.GetSheetTagItemContent(sheet, 1, 1, "@TBLCOL"));
        }

        [Fact]
        public void OpeningASheetDeletedElsewhereKeepsTheOpenOne()
        {
            UseLocalServer();
            SingleSheetBasicForm editor = new SingleSheetBasicForm();
            editor.Cell = new CellControl();
            editor.Cell.CellActiveSheet.Cells[0, 0].Value = "上";
            // No sheet row s1 is inserted, so the open fails and the content already on the sheet
            // is kept.
            editor.OpenSheet("s1");
            Assert.Equal("上", editor.Cell.CellActiveSheet.Cells[0, 0].Value);
        }

        [Fact]
        public void CrossFormulasAreKeptPerSheetAndCell()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<CrossFormulars/>");
            // Formulas are kept per sheet name, row and column. S1 gets two formulas and S2 gets
            // one.
            CrossFormular.AppendCFormular(doc, "S1", 2, 5, "S2!A1+1");
            CrossFormular.AppendCFormular(doc, "S1", 3, 5, "S2!A2");
            CrossFormular.AppendCFormular(doc, "S2", 2, 5, "S1!C3");

            // The lookups pass row and column as strings, while AppendCFormular takes them as
            // integers.
            Assert.Equal("S2!A1+1", CrossFormular.GetCFormular(doc, "S1", "2", "5"));
            Assert.Equal("S1!C3", CrossFormular.GetCFormular(doc, "S2", "2", "5"));
            // Only S1's formula at row 2, column 5 is removed. Its formula at row 3, column 5 is
            // kept, which is why S1 still counts 1 below.
            CrossFormular.RemoveCFormular(doc, "S1", "2", "5");
            Assert.Null(CrossFormular.GetCFormular(doc, "S1", "2", "5"));
            // RemoveCFormulars drops every formula of S2 and leaves S1's.
            CrossFormular.RemoveCFormulars(doc, "S2");
            Assert.Equal(0, CrossFormular.GetCFormulars(doc, "S2").Count);
            Assert.Equal(1, CrossFormular.GetCFormulars(doc, "S1").Count);
        }

        /// <summary>
        /// The row the designer edits and keeps on the sheet (LayoutBase, super action item): its
        /// query, first cell and one row, and a parameter per named cell, whose Index is @0, @1...
        /// </summary>
        private static DataRow SuperActionRow(string Sql, string BeginCell, params string[] Cells)
        {
            DataTable dtSuper = new DataTable("t");
            // Every column except Para is left as an untyped string column. EndCol and
            // GroupFieldName stay null.
            foreach (string c in new string[] { "sSql", "BeginCell", "RowCount", "EndCol", "GroupFieldName" })
                dtSuper.Columns.Add(c);
            dtSuper.Columns.Add("Para", typeof(byte[]));
            DataTable para = new DataTable("p");
            para.Columns.Add("Index", typeof(int));
            para.Columns.Add("Type", typeof(int));
            para.Columns.Add("Value");
            for (int i = 0; i < Cells.Length; i++)
                para.Rows.Add(i, 0, Cells[i]);
            DataRow row = dtSuper.NewRow();
            row["sSql"] = Sql;
            row["BeginCell"] = BeginCell;
            row["RowCount"] = "1";
            // The parameter table is kept in serialized form, as bytes in the Para column.
            row["Para"] = Serialize.SerializeToBytes(para);
            return row;
        }

        [Fact]
        public void SuperActionQueryTakesTheSheetValueItNames()
        {
            // @0 is replaced by B2's value and &OtherCondition is a marker to be removed. A3 is
            // the first cell that gets the results.
            DataRow row = SuperActionRow("SELECT CODE FROM BIZ_CDS_PRJSORT WHERE CODE LIKE '@0%' &OtherCondition", "A3", "B2");
            SheetView sheet = new SheetView();
            // The row is stored as the sheet's @SuperAction tag, and it is read back from that tag
            // below.
            cellUtility.AddSheetTagItem(sheet, row, "@SuperAction");
            // Row 1, column 1 is cell B2, the cell parameter @0 names.
            sheet.Cells[1, 1].Value = "01";

            string begin, count;
            string sql = new TempletSuperAction().GetSuperSQL(sheet, cellUtility.GetSheetTagItem(sheet, "@SuperAction"), out begin, out count);
            // @0 becomes 01 and &OtherCondition is removed, leaving the space that stood before
            // it.
            Assert.Equal("SELECT CODE FROM BIZ_CDS_PRJSORT WHERE CODE LIKE '01%' ", sql);
            Assert.Equal("A3", begin);
            // The begin cell and row count come straight from the row's BeginCell and RowCount.
            Assert.Equal("1", count);
        }

        [Fact]
        public void ReportSuperActionPutsEachSheetValueInItsOwnPlaceholder()
        {
            // The report screen (010 SuperActionRuntime) builds the same query.
            DataRow row = SuperActionRow("SELECT CODE FROM BIZ_CDS_PRJSORT WHERE PRJSORT = '@0' AND SCST = '@1'", "A5", "B2", "B3");
            SheetView sheet = new SheetView();
            sheet.Cells[1, 1].Value = "路基";
            // Row 1 is B2 and row 2 is B3, matching parameters @0 and @1.
            sheet.Cells[2, 1].Value = "S01";

            string begin, count;
            // This runtime takes the row itself and not the sheet tag.
            string sql = new Cyroto.Projects.CellUtility.Controls.SuperActionRuntime().GetSuperSQL(sheet, row, out begin, out count);
            Assert.Equal("SELECT CODE FROM BIZ_CDS_PRJSORT WHERE PRJSORT = '路基' AND SCST = 'S01'", sql);
        }

        [Fact]
        public void CellFormulasReadTheConditionTheScreenLeftUnderItsControl()
        {
            UseLocalServer();
            // The flag is saved here and put back in finally, so later tests see the value it had
            // before.
            bool localDll = ClientLoginInfos.ClientLoginInfo.ISLocalDll;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            try
            {
                // This registers RunTimeSQL() as a cell function implemented by
                // Cyroto.Client.GetRunTimeSQL in Cyroto.Client.dll.
                Sql("insert into SYS_CELLMETHOD (ID, ASSEMBLYDLL, CLASSNAME, NAME, ISSYS) values ('m1', 'Cyroto.Client.dll', 'Cyroto.Client.GetRunTimeSQL', 'RunTimeSQL()', 1)");
                using (Form screen = new Form())
                {
                    CellControl cell = new CellControl();
                    screen.Controls.Add(cell);
                    // The control is placed on a shown form before the formula is set.
                    screen.Show();
                    // The condition is stored under the control's GUID. That is the key the
                    // formula reads for the control that evaluates it.
                    Cache.CustomCache[cell.GUID] = "select * from BIZ_CDS_PRJSORT";
                    cell.CellActiveSheet.Cells[0, 0].Formula = "RunTimeSQL()";
                    // The evaluated cell holds the cached condition text.
                    Assert.Equal("select * from BIZ_CDS_PRJSORT", cell.CellActiveSheet.Cells[0, 0].Value);

                    // New sheets from the screen's data get the formulas again.
                    CellControl other = new CellControl();
                    cell.CellData = other.CellData;
                    // Replacing CellData gives the control new sheets, and ReRegeditMthd registers
                    // the cell functions on them again.
                    cell.ReRegeditMthd(cell);
                    cell.CellActiveSheet.Cells[1, 0].Formula = "RunTimeSQL()";
                    Assert.Equal("select * from BIZ_CDS_PRJSORT", cell.CellActiveSheet.Cells[1, 0].Value);
                    // The entry is removed so that no other test sees this condition.
                    Cache.CustomCache.Remove(cell.GUID);
                }
            }
            finally
            {
                ClientLoginInfos.ClientLoginInfo.ISLocalDll = localDll;
            }
        }
    }
}
