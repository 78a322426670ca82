// Stands in for the outside library FarPoint Spread's Excel support (FarPoint.Excel): saving sheets to and
// loading them from .xls/.xlsx files; the file format itself is handled by the NPOI package.
using System;
using System.IO;
using FarPoint.Win.Spread;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace FarPoint.Excel
{
    [Flags]
    public enum ExcelSaveFlags { NoFlagsSet = 0, SaveCustomRowHeaders = 1, SaveCustomColumnHeaders = 2, SaveBothCustomRowAndColumnHeaders = 3, DataOnly = 4, UseOOXMLFormat = 8, SaveAsFiltered = 16 }

    internal static partial class ExcelFile
    {
        private static IWorkbook NewBook(string fileName)
        {
            return fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
        }

        /// <summary>Writes every sheet's values, formulas, spans and column widths.</summary>
        public static void Save(FpSpread spread, string fileName)
        {
            // Only values, formulas, merged spans, column widths and row heights reach the file.
            // Colours, fonts, alignment and cell types are not written, whereas FarPoint's own
            // Excel export also carries cell styles.
            IWorkbook book = NewBook(fileName);
            foreach (SheetView s in spread.Sheets)
            {
                string name = WorkbookUtil.CreateSafeSheetName(string.IsNullOrEmpty(s.SheetName) ? "Sheet" + (book.NumberOfSheets + 1) : s.SheetName);
                if (book.GetSheet(name) != null) name = WorkbookUtil.CreateSafeSheetName(name + "_" + (book.NumberOfSheets + 1));
                ISheet sh = book.CreateSheet(name);
                int rows = s.NonEmptyRowCount, cols = Math.Max(s.NonEmptyColumnCount, 1);
                for (int c = 0; c < cols && c < s.ColumnCount; c++) sh.SetColumnWidth(c, Math.Min(255 * 256, (int)(s.Columns[c].Width / 7.0 * 256)));
                for (int r = 0; r < rows; r++)
                {
                    IRow row = sh.CreateRow(r);
                    row.HeightInPoints = s.Rows[r].Height * 0.75f;
                    for (int c = 0; c < cols; c++)
                    {
                        string f = s.GetFormula(r, c);
                        object v = s.GetValue(r, c);
                        if (f == "" && (v == null || v is DBNull)) continue;
                        ICell cell = row.CreateCell(c);
                        if (f != "") { try { cell.SetCellFormula(f); continue; } catch (Exception) { } }
                        // Dates go through DateTime.ToString and land in the file as text cells,
                        // not as the Excel date values that FarPoint's export writes.
                        if (v is double || v is int || v is decimal || v is float || v is long) cell.SetCellValue(Convert.ToDouble(v));
                        else if (v is bool) cell.SetCellValue((bool)v);
                        else if (v is DateTime) cell.SetCellValue(((DateTime)v).ToString());
                        else cell.SetCellValue(s.GetText(r, c));
                    }
                }
                foreach (FarPoint.Win.Spread.Model.CellRange sp in s.SpanCells)
                    sh.AddMergedRegion(new CellRangeAddress(sp.Row, sp.Row + sp.RowCount - 1, sp.Column, sp.Column + sp.ColumnCount - 1));
            }
            if (book.NumberOfSheets == 0) book.CreateSheet("Sheet1");
            using (FileStream fs = File.Create(fileName)) book.Write(fs);
        }

        /// <summary>Loads the file's sheets (or the one named) into the spread.</summary>
        public static void Open(FpSpread spread, string fileName, string sheetName)
        {
            if (sheetName != null)
            {
                SheetView target = spread.ActiveSheet;
                if (target == null) { target = new SheetView(); spread.Sheets.Add(target); }
                Open(target, fileName, sheetName);
                return;
            }
            IWorkbook book;
            using (FileStream fs = File.OpenRead(fileName)) book = WorkbookFactory.Create(fs);
            spread.Sheets.Clear();
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                SheetView s = new SheetView();
                Load(book.GetSheetAt(i), s);
                spread.Sheets.Add(s);
            }
        }

        public static void Open(SheetView target, string fileName, string sheetName)
        {
            IWorkbook book;
            using (FileStream fs = File.OpenRead(fileName)) book = WorkbookFactory.Create(fs);
            ISheet sh = string.IsNullOrEmpty(sheetName) ? book.GetSheetAt(0) : book.GetSheet(sheetName);
            if (sh == null) throw new ArgumentException("No sheet named " + sheetName + " in " + fileName);
            Load(sh, target);
        }

        private static void Load(ISheet sh, SheetView s)
        {
            // Formatting stored in the file is not read back; only values, formulas, spans and
            // sizes come in, while FarPoint's Excel import also brings cell styles.
            s.Reset();
            s.SheetName = sh.SheetName;
            int lastCol = 0;
            for (int r = sh.FirstRowNum; r <= sh.LastRowNum; r++) { IRow row = sh.GetRow(r); if (row != null) lastCol = Math.Max(lastCol, row.LastCellNum); }
            s.RowCount = Math.Max(s.RowCount, sh.LastRowNum + 1);
            s.ColumnCount = Math.Max(s.ColumnCount, lastCol);
            s.AutoCalculation = false;
            for (int c = 0; c < lastCol; c++) s.Columns[c].Width = (float)(sh.GetColumnWidth(c) / 256.0 * 7);
            for (int r = sh.FirstRowNum; r <= sh.LastRowNum; r++)
            {
                IRow row = sh.GetRow(r);
                if (row == null) continue;
                s.Rows[r].Height = row.HeightInPoints / 0.75f;
                foreach (ICell cell in row)
                {
                    int c = cell.ColumnIndex;
                    switch (cell.CellType)
                    {
                        case NPOI.SS.UserModel.CellType.Formula: s.SetFormula(r, c, cell.CellFormula); break;
                        case NPOI.SS.UserModel.CellType.Numeric:
                            if (DateUtil.IsCellDateFormatted(cell)) s.SetValue(r, c, cell.DateCellValue); else s.SetValue(r, c, cell.NumericCellValue);
                            break;
                        case NPOI.SS.UserModel.CellType.Boolean: s.SetValue(r, c, cell.BooleanCellValue); break;
                        case NPOI.SS.UserModel.CellType.String: s.SetValue(r, c, cell.StringCellValue); break;
                    }
                }
            }
            for (int i = 0; i < sh.NumMergedRegions; i++)
            {
                CellRangeAddress m = sh.GetMergedRegion(i);
                s.AddSpanCell(m.FirstRow, m.FirstColumn, m.LastRow - m.FirstRow + 1, m.LastColumn - m.FirstColumn + 1);
            }
            s.AutoCalculation = true;
            s.Recalculate();
        }
    }
}
