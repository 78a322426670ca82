/*
 * Static helpers that move spreadsheet templates and record data between FarPoint sheets and the
 * database, and mark sheet cells with typed tags. Every sheet is recognized by an "@SheetID" tag
 * stored at cell (0,0), and loading, saving, formula restoring and sign checks all find sheets
 * through that tag. Opening a template loads each sheet's binary layout, rebuilds special cell
 * types from their tags, and only then reapplies the cross-sheet formulas kept as XML on the
 * template row; saving reverses these steps. Record data is stored as XML of tagged cell values
 * plus a serialized set of grid columns, and the audit fields SCCT, SCAP and SCTS are bumped on
 * each update. A last group starts or messages separate editor processes, replacing a running one
 * whose memory has grown too large.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Xml;
using Cyroto.Bases;
using Cyroto.Common.Encoder;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.CellType;
using Cyroto.Common.BizCommon;
using System.Text;
using Cyroto.Common.Split;
using System.Drawing;
using Cyroto.Client.BizUIS;
using System.Collections.Specialized;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Projects.RailWay;
using System.Diagnostics;
using Cyroto.Interfaces;
using System.Collections.Generic;
using System.Threading;


namespace Cyroto.Projects.RailwayCell
{
    /// <summary>
    /// 公共类
    /// </summary>
    public class CellLoaderUtility
    {
        public CellLoaderUtility()
        {
        }
        /// <summary>
        /// Turns the first selection range into a concrete start and size, because a whole-row or
        /// whole-column selection carries -1 for the unbounded index and count. Example: selecting
        /// column C gives Row -1, Column 2, RowCount -1, ColumnCount 1, which becomes StartRow 0,
        /// StartCol 2, RowCount = Sheet.RowCount, ColCount 1. The zone helpers below loop over
        /// exactly this range, so a whole-column selection tags every row of that column.
        /// </summary>
        public static void GetSelection(SheetView Sheet, out int StartRow, out int StartCol, out int RowCount, out int ColCount)
        {
            CellRange range = Sheet.GetSelection(0);
            if (range != null)
            {
                int st = range.Row;
                int sc = range.Column;
                if (st == -1)
                {
                    st = 0;
                }
                if (sc == -1)
                {
                    sc = 0;
                }
                int R = range.RowCount;
                int C = range.ColumnCount;
                if (R == -1) { R = Sheet.RowCount; }
                if (C == -1) { C = Sheet.ColumnCount; }
                StartRow = st; StartCol = sc; RowCount = R; ColCount = C;
            }
            else
            {
                // With no selection range the active cell becomes a 1x1 range, and with no active
                // cell either the result is the single cell (0,0).
                Cell c = Sheet.ActiveCell;
                if (c != null)
                {
                    StartRow = c.Row.Index; StartCol = c.Column.Index; RowCount = 1; ColCount = 1;
                }
                else
                {
                    StartRow = 0; StartCol = 0; RowCount = 1; ColCount = 1;
                }
            }
        }
        /// <summary>
        /// Same normalization, also reporting which axis was unbounded: a -1 row means whole
        /// columns were selected (WholeColSelected), a -1 column means whole rows
        /// (WholeRowSelected). Both flags stay false when the active-cell fallback is used.
        /// </summary>
        public static void GetSelection(SheetView Sheet, out int StartRow, out int StartCol, out int RowCount, out int ColCount, 
            out bool WholeRowSelected, out bool WholeColSelected)
        {
            WholeRowSelected = false;
            WholeColSelected = false;
            CellRange range = Sheet.GetSelection(0);
            if (range != null)
            {
                int st = range.Row;
                int sc = range.Column;
                if (st == -1)
                {
                    WholeColSelected = true;
                    st = 0;
                }
                if (sc == -1)
                {
                    WholeRowSelected = true;
                    sc = 0;
                }
                int R = range.RowCount;
                int C = range.ColumnCount;
                if (R == -1) { R = Sheet.RowCount; }
                if (C == -1) { C = Sheet.ColumnCount; }
                StartRow = st; StartCol = sc; RowCount = R; ColCount = C;
            }
            else
            {
                Cell c = Sheet.ActiveCell;
                if (c != null)
                {
                    StartRow = c.Row.Index; StartCol = c.Column.Index; RowCount = 1; ColCount = 1;
                }
                else
                {
                    StartRow = 0; StartCol = 0; RowCount = 1; ColCount = 1;
                }
            }
        }
        /// <summary>
        /// Adds WholeSheetSelected on top of the two axis flags; it is derived from them after the
        /// range has been normalized.
        /// </summary>
        public static void GetSelection(SheetView Sheet, out int StartRow, out int StartCol, out int RowCount, out int ColCount,
    out bool WholeRowSelected, out bool WholeColSelected,out bool WholeSheetSelected)
        {
            WholeRowSelected = false;
            WholeColSelected = false;
            WholeSheetSelected = false;
            CellRange range = Sheet.GetSelection(0);
            if (range != null)
            {
                int st = range.Row;
                int sc = range.Column;
                if (st == -1)
                {
                    WholeColSelected = true;
                    st = 0;
                }
                if (sc == -1)
                {
                    WholeRowSelected = true;
                    sc = 0;
                }
                int R = range.RowCount;
                int C = range.ColumnCount;
                if (R == -1) { R = Sheet.RowCount; }
                if (C == -1) { C = Sheet.ColumnCount; }
                StartRow = st; StartCol = sc; RowCount = R; ColCount = C;
            }
            else
            {
                Cell c = Sheet.ActiveCell;
                if (c != null)
                {
                    StartRow = c.Row.Index; StartCol = c.Column.Index; RowCount = 1; ColCount = 1;
                }
                else
                {
                    StartRow = 0; StartCol = 0; RowCount = 1; ColCount = 1;
                }
            }

            // Only a range that was unbounded in both directions counts as the whole sheet; a
            // fallback to the active cell never sets it.
            if (WholeRowSelected && WholeColSelected)
            {
                WholeSheetSelected = true;
            }
        }
        /// <summary>
        /// 选择区域
        /// </summary>
        /// <param name="Sheet">操作SheetView</param>
        /// <returns>在SheetView中选中的区域</returns>
        public static CellRange SelectionRange(SheetView Sheet)
        {
            int st, sc, r, c;
            // The range comes from GetSelection's normalized values, so it never carries -1; a
            // whole-column selection comes back as rows 0 to RowCount-1.
            GetSelection(Sheet, out st, out sc, out r, out c);
            return new CellRange(st, sc, r, c);
        }
        /// <summary>
        /// Prefers the active cell and only falls back to the top-left cell of the normalized
        /// selection when there is no active cell.
        /// </summary>
        public static Cell SelectionFirstCell(SheetView Sheet)
        {
            Cell c = Sheet.ActiveCell;
            if (c != null) { return c; }
            int st, sc, r, _c;
            GetSelection(Sheet, out st, out sc, out r, out _c);
            return Sheet.Cells[st, sc];

        }
        /// <summary>
        /// 选择区域的一组单元格
        /// </summary>
        /// <param name="Sheet">操作SheetView</param>
        /// <returns>在SheetView中选中的一组单元格</returns>
        public static Cell SelectionCells(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            // The four indices are inclusive corners: start (2,1) with 3 rows and 2 columns gives
            // Cells[2,1,4,2], so a type or value set on the result reaches the whole block.
            return Sheet.Cells[st, sc, st + r - 1, sc + c - 1];
        }

        /// <summary>
        /// Walks every sheet of the control; an exception ends the walk silently, so later sheets
        /// are then not visited.
        /// </summary>
        public static void DisposeChart(CellControl Cell)
        {
            try
            {
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                DisposeChart(Cell.Cell.Sheets[i]);
            }
            }
            catch { }
        }

        public static void DisposeChart(SheetView sheet)
        {
            try
            {
                int _Row = sheet.ActiveRowIndex;
                int _Column = sheet.ActiveColumnIndex;

                string TagName = "@CHARTWIZARD";
                TagerStruct[] its = cellUtility.GetSheeTagItems(sheet, TagName);
                for (int i = 0; i < its.Length; i++)
                {
                    if (its[i].Content == "") { continue; }
                    int row = its[i].X;
                    int column = its[i].Y;
                    if (sheet.Cells[row, column].CellType is ChartTypeNew)
                    {
                        ChartTypeNew Chart = sheet.Cells[row, column].CellType as ChartTypeNew;
                        if (Chart == null) { continue; }
                        try
                        {
                            // A failure on one chart is caught here so the remaining charts are
                            // still disposed.
                            Chart.chartForm.Dispose();
                            Chart = null;
                        }
                        catch { }
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Applies LockChart to every sheet of the control; an exception stops the walk.
        /// </summary>
        public static void LockChart(CellControl Cell)
        {
            try
            {
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                LockChart(Cell.Cell.Sheets[i]);
            }
            }
            catch { }
        }

        /// <summary>
        /// Sets IsReDraw to false on every tagged chart cell. Charts rebuilt by ReadSpecialCells
        /// also start with IsReDraw false, and UnLockChart is the call that turns it back on.
        /// </summary>
        public static void LockChart(SheetView sheet)
        {
            try
            {
                int _Row = sheet.ActiveRowIndex;
                int _Column = sheet.ActiveColumnIndex;

                string TagName = "@CHARTWIZARD";
                TagerStruct[] its = cellUtility.GetSheeTagItems(sheet, TagName);
                for (int i = 0; i < its.Length; i++)
                {
                    if (its[i].Content == "") { continue; }
                    int row = its[i].X;
                    int column = its[i].Y;
                    if (sheet.Cells[row, column].CellType is ChartTypeNew)
                    {
                        ChartTypeNew Chart = sheet.Cells[row, column].CellType as ChartTypeNew;
                        if (Chart == null) { continue; }
                        Chart.chartForm.IsReDraw = false;
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Applies UnLockChart to every sheet of the control; an exception stops the walk.
        /// </summary>
        public static void UnLockChart(CellControl Cell)
        {
            try
            {
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                UnLockChart(Cell.Cell.Sheets[i]);
            }
            }
            catch { }
        }

        /// <summary>
        /// Sets IsReDraw back to true on every tagged chart cell, reversing LockChart and the state
        /// that ReadSpecialCells leaves charts in.
        /// </summary>
        public static void UnLockChart(SheetView sheet)
        {
            try
            {
                int _Row = sheet.ActiveRowIndex;
                int _Column = sheet.ActiveColumnIndex;

                string TagName = "@CHARTWIZARD";
                TagerStruct[] its = cellUtility.GetSheeTagItems(sheet, TagName);
                for (int i = 0; i < its.Length; i++)
                {
                    if (its[i].Content == "") { continue; }
                    int row = its[i].X;
                    int column = its[i].Y;
                    if (sheet.Cells[row, column].CellType is ChartTypeNew)
                    {
                        ChartTypeNew Chart = sheet.Cells[row, column].CellType as ChartTypeNew;
                        if (Chart == null) { continue; }
                        Chart.chartForm.IsReDraw = true;
                    }
                }
        }
            catch { }

        }

        /// <summary>
        /// Makes each sheet active in turn so RefreshCell(SheetView) runs while that sheet is
        /// displayed, pausing 10 ms before each switch, and then restores the sheet that was active
        /// on entry. An exception ends the loop and leaves the last switched-to sheet active.
        /// </summary>
        public static void RefreshCell(CellControl Cell)
        {
            try
            {
                SheetView tempSheet = Cell.Cell.ActiveSheet;
                for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    Thread.Sleep(10);
                    Cell.Cell.ActiveSheet = Cell.Cell.Sheets[i];
                    RefreshCell(Cell.Cell.Sheets[i]);
                }
                Cell.Cell.ActiveSheet = tempSheet;
            }
            catch { }

        }
        /// <summary>
        /// Moves the active cell onto every tagged chart cell in turn and finally back to the cell
        /// active on entry, so the user's position is kept. Sheet_CellChanged calls this after each
        /// cell change on sheets that hold charts.
        /// </summary>
        public static void RefreshCell(SheetView sheet)
        {
            try
            {
                int _Row = sheet.ActiveRowIndex;
                int _Column = sheet.ActiveColumnIndex;

                string TagName = "@CHARTWIZARD";
                TagerStruct[] its = cellUtility.GetSheeTagItems(sheet, TagName);
                for (int i = 0; i < its.Length; i++)
                {
                    if (its[i].Content == "") { continue; }
                    int row = its[i].X;
                    int column = its[i].Y;
                    sheet.SetActiveCell(row, column);
                }
                sheet.SetActiveCell(_Row, _Column);
            }
            catch { }

        }

        /// <summary>
        /// Marks every sheet of the control as finished initializing through its Site object.
        /// </summary>
        public static void InitFinished(CellControl Cell)
        {
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                SheetView tempView = Cell.Cell.Sheets[i];
                InitFinished(tempView);
            }
        }
        /// <summary>
        /// The flag lives on a Site attached to the sheet; a sheet without one gets a new Site
        /// first. A sheet that already carries a site of another type is left unchanged.
        /// </summary>
        public static void InitFinished(SheetView Sheet)
        {
            if (Sheet.Site != null)
            {
                if (Sheet.Site is Site)
                {
                    Site s = Sheet.Site as Site;
                    s.InitFinshed = true;
                }
            }
            else
            {
                Sheet.Site = new Site();
                if (Sheet.Site is Site)
                {
                    Site s = Sheet.Site as Site;
                    s.InitFinshed = true;
                }
            }
        }

        /// <summary>
        /// Clears the finished-initializing flag on every sheet of the control.
        /// </summary>
        public static void NotInitFinished(CellControl Cell)
        {
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                SheetView tempView = Cell.Cell.Sheets[i];
                NotInitFinished(tempView);
            }
        }

        /// <summary>
        /// Mirror of InitFinished(SheetView) with the flag set to false; GetSheetView(string) calls
        /// it on each freshly loaded sheet.
        /// </summary>
        public static void NotInitFinished(SheetView Sheet)
        {
            if (Sheet.Site != null)
            {
                if (Sheet.Site is Site)
                {
                    Site s = Sheet.Site as Site;
                    s.InitFinshed = false;
                }
            }
            else
            {
                Sheet.Site = new Site();
                if (Sheet.Site is Site)
                {
                    Site s = Sheet.Site as Site;
                    s.InitFinshed = false;
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b; null is passed through unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null) { return null; }
            return value.Replace("'", "''");
        }

        public static SheetView GetSheetView(CellControl Cell, string SheetID, bool LoadSprecialCell)
        {
            DEBUG.Log("读取表单数据111");
            string q = "select ID,MODE from BIZ_CDR_PRJSHEET where ID='" + EscapeSql(SheetID) + "'";
            string dllName = "Cyroto.BO.LoginBO.dll";
            string methodName = "GetDataTable";


            
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService(dllName, methodName, new object[] { q });
            if (dt.Rows.Count == 0)
            {
                return new SheetView();
            }
            string name = dt.Rows[0]["MODE"].ToString();
            byte[] bts = DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", SheetID, "EXPRESSION", 20480);
            DEBUG.Log("读取表单数据完毕112");
            // Assigning CellData replaces the control's workbook with the stored bytes; the
            // following lines rely on CellActiveSheet then being the loaded sheet.
            Cell.CellData = bts;
            DEBUG.Log("初始化表单完毕113");
            if (LoadSprecialCell)
            {
                // Tags are kept in the stored bytes, but custom cell types such as time, list,
                // reference and chart cells are rebuilt from them here.
                ReadSpecialCells(Cell.CellActiveSheet);
                DEBUG.Log("加载特殊单元格完毕115");
            }

            Cell.CellActiveSheet.SheetName = name;
            // This tag at (0,0) is how every other method in this class recognizes the sheet, so
            // it is written even if the stored layout lacks it.
            cellUtility.AddSheetTagItem(Cell.CellActiveSheet, 0, 0, "@SheetID", SheetID);
            return Cell.CellActiveSheet;

        }
        /// <summary>
        /// Same load as the overload above but into a new CellControl, always rebuilding special
        /// cells and marking the sheet as not finished initializing. AddSheetToTemplate and
        /// InsertSheetToTemplate use this form.
        /// </summary>
        public static SheetView GetSheetView(string SheetID)
        {
            string q = "select ID,MODE from BIZ_CDR_PRJSHEET where ID='" + EscapeSql(SheetID) + "'";
            string dllName = "Cyroto.BO.LoginBO.dll";
            string methodName = "GetDataTable";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService(dllName, methodName, new object[] { q });
            if (dt.Rows.Count == 0)
            {
                return new SheetView();
            }
            string name = dt.Rows[0]["MODE"].ToString();
            byte[] bts = DataUtility.GetBinaryData("BIZ_CDR_PRJSHEET", "ID", SheetID, "EXPRESSION", 20480);
            CellControl Cell = new CellControl();
            Cell.CellData = bts;
            ReadSpecialCells(Cell.CellActiveSheet);
            Cell.CellActiveSheet.SheetName = name;
            cellUtility.AddSheetTagItem(Cell.CellActiveSheet, 0, 0, "@SheetID", SheetID);
            NotInitFinished(Cell.CellActiveSheet);
            return Cell.CellActiveSheet;
        }
        /// <summary>
        /// Writes the control's binary CellData back to the sheet's EXPRESSION column. Nothing is
        /// written unless the BIZ_CDR_PRJSHEET row exists, and the row's bookkeeping fields are
        /// updated only after a successful write.
        /// </summary>
        public static void SaveSheetToFile(CellControl Cell, string SheetID)
        {
            try
            {
                string q = "select ID,SCTS,SCCT,SCAP,SCDF from BIZ_CDR_PRJSHEET where ID='" + EscapeSql(SheetID) + "'";
            string dllName = "Cyroto.BO.LoginBO.dll";
            string methodName = "GetDataTable";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService(dllName, methodName, new object[] { q });
                
            if (dt.Rows.Count == 0)
            {
                return;
            }
            // A result of 1 means the binary write succeeded; any other value leads to the warning
            // branch and the row is not updated.
            int su = DataUtility.SaveBinaryData("BIZ_CDR_PRJSHEET", "ID", SheetID, "EXPRESSION", Cell.CellData, 10240);
            if (su == 1)
            {
                // SCCT is set to 2 on every update, while first saves elsewhere write 1. SCAP
                // grows by 0.0001, e.g. 1.0003 becomes 1.0004, and an empty or non-numeric SCAP
                // restarts at 1.
                dt.Rows[0]["SCCT"] = 2;
                double SCAP = 1;
                try
                {
                    double v = double.Parse(dt.Rows[0]["SCAP"].ToString());
                    SCAP = v + 0.0001;
                }
                catch { }
                dt.Rows[0]["SCAP"] = SCAP;
                dt.Rows[0]["SCTS"] = DateTime.Now;
                DACClient.Update(dt);
            }
            else
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存不成功!"); return;
            }
            }
            catch (Exception ex) { Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存不成功，原因是：\n\r" + ex.Message); }
        }

        /// <summary>
        /// Returns the form hosting the control. If FindForm gives null it retries from each parent
        /// upward, and it returns null once the top is reached without finding one.
        /// </summary>
        public static Form GetParentForm(Control c)
        {
            Form f = c.FindForm();
            if (f != null) { return f; }
            if (c.Parent != null)
            { return GetParentForm(c.Parent); }
            else { return null; }
        }

        /// <summary>
        /// Replaces all sheets of the control with a template's sheets. The BIZ_CDR_PRJMODE row
        /// gives a '|'-separated list of sheet IDs and the cross-sheet formula XML. Each listed
        /// sheet is loaded through GetSheetView into its own temporary control and added here, and
        /// formulas are applied in a second pass once every sheet is present. SheetCollection
        /// returns the ID-to-name map of the sheets that were found.
        /// </summary>
        public static void OpenTemplate(CellControl Cell, string TemplateID,out Dictionary<string,string> SheetCollection,bool LoadSprecialCell)
        {
            SheetCollection = new Dictionary<string, string>();
            try
            {
                if (DEBUG.DebugMode) 
                {
                    DEBUG.Log("打开模板开始1");

                }
                ToolTipUtility.ShowTip("正在打开模板样表，请稍候...");
                // The control stays hidden while sheets are swapped in and is shown again after
                // the formulas have been set, or when the opening stops.
                Cell.Visible = false;
                Cell.Cell.Sheets.Clear();
                
                string q="select ID,SHEETID,CROSHSFML from BIZ_CDR_PRJMODE where ID='"+EscapeSql(TemplateID)+"'";
                DataTable dt = DACClient.GetDataTable(q);
                if (dt == null) { Cell.Visible = true; ToolTipUtility.CloseTip(); Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("无法打开模板，请确定数据库连接正常！"); return; }
                if (dt.Rows.Count == 0) { Cell.Visible = true; ToolTipUtility.CloseTip(); Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("无法打开模板，该模板不存在表单！"); return; }

                string sheetids = dt.Rows[0]["SHEETID"].ToString();
                string xmlFormular = dt.Rows[0]["CROSHSFML"].ToString();
                if (DEBUG.DebugMode) 
                {
                    DEBUG.Log("模板数据读取完毕2");

                }
                

                // Turns the list into one OR query, e.g. "a|b" yields ID = 'a' OR ID= 'b'. The
                // ORDER BY does not decide tab order; the loop below follows the order of SHEETID.
                q = "select ID,MODE from BIZ_CDR_PRJSHEET where ID = '" + EscapeSql(sheetids).Replace("|", "' OR ID= '") + "' order by MODE";
                DataTable tableSheetIDandName = DACClient.GetDataTable(q);

                // When none of the template's sheets exist any more, the hosting form is closed
                // before the warning is shown.
                if (tableSheetIDandName == null || tableSheetIDandName.Rows.Count == 0)
                {
                    Cell.Visible = true;
                    ToolTipUtility.CloseTip();
                    Form f = GetParentForm(Cell);
                    if (f != null)
                    {
                        f.Close();
                    }
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("模板中的对应表单已经完全删除，请把此模板也删除掉！");
                    return;
                }
                string[] sheetidArr = sheetids.Split('|');

                // IDs missing from BIZ_CDR_PRJSHEET are dropped, and a repeated ID is kept once
                // with the name of its first match.
                foreach (string s in sheetidArr)
                {
                    DataRow[] rows = tableSheetIDandName.Select("ID='" + s + "'");
                    if (rows.Length > 0)
                    {
                        if (!SheetCollection.ContainsKey(s))
                        {
                            SheetCollection.Add(s, rows[0]["MODE"].ToString());
                        }
                    }
                }
                if (DEBUG.DebugMode) 
                {
                    DEBUG.Log("初始化表单顺序完毕3");

                }
                

                string[] SheetArray = new string[SheetCollection.Count];

                SheetCollection.Keys.CopyTo(SheetArray,0);

                // The shared progress bar is taken from the cache when present; otherwise a
                // detached bar is created so the updates below still have a target.
                ToolStripProgressBar bar = Cache.CustomCache["IDE_MAINPROGRESSBAR"] as ToolStripProgressBar;
                if (bar == null) { bar = new ToolStripProgressBar(); }
                bar.Maximum = SheetArray.Length;
                for (int i = 0; i < SheetArray.Length; i++)
                {
                    int draw = i + 1;
                    ToolTipUtility.ShowTip("正在打开表单" + draw.ToString() +"/"+ SheetArray.Length.ToString()+ "，请稍候...");
                    if (DEBUG.DebugMode) 
                    {
                        DEBUG.Log("开始打开表单4-->"+i.ToString());

                    }
                    
                    try
                    {
                        // Setting Value can throw when it falls outside the bar's range; such
                        // errors are ignored so loading continues.
                        bar.Value = i + 1;
                    }
                    catch { }
                    string sheetid = SheetArray[i];
                    string modename = SheetCollection[sheetid];
                    CellControl cc = new CellControl();
                    // A fresh CellControl is used for each sheet because GetSheetView replaces the
                    // given control's data; the loaded sheet is then added to Cell.
                    SheetView sheet = GetSheetView(cc, sheetid, LoadSprecialCell);
                    cellUtility.AddSheetTagItem(sheet, 0, 0, "@SheetID", sheetid);
                    sheet.SheetName = modename;
                    Cell.Cell.Sheets.Add(sheet);
                    if (DEBUG.DebugMode)
                    {
                        DEBUG.Log("完成打开表单5-->" + i.ToString());

                    }
                }
                bar.Value = 0;

                if (DEBUG.DebugMode) 
                {
                    DEBUG.Log("开始设置公式6");

                }
                ToolTipUtility.ShowTip("正在设置公式，请稍候...");
                // Each sheet picks out only the formula nodes whose SheetID matches its own tag,
                // so one XML string serves the whole template.
                for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    SheetView Sheet = Cell.Cell.Sheets[i];
                    SetFormula(Sheet, xmlFormular);
                }
                if (DEBUG.DebugMode) 
                {
                    DEBUG.Log("完成设置公式7");

                }
                Cell.Visible = true;
                ToolTipUtility.CloseTip();
            }
            catch
            {
                Cell.Visible = true;
                ToolTipUtility.CloseTip();
            }

        }

        public static void AddSheetToTemplate(string SheetID, CellControl Cell)
        {
            for (int i = 0 ; i < Cell.Cell.Sheets.Count; i++)
            {
                SheetView sheet_temp = Cell.Cell.Sheets[i];
                string tagSheetId = cellUtility.GetSheetTagItem(sheet_temp, 0, 0, "@SheetID").Content;
                if (SheetID == tagSheetId)
                {
                    return;
                }
            }
            SheetView sheet = GetSheetView(SheetID);
            if (Cell.Cell.Sheets.Count > 0)
            {
                string tagOlderSheetId = cellUtility.GetSheetTagItem(Cell.Cell.Sheets[0], 0, 0, "@SheetID").Content;
                // An untagged first sheet is replaced by the loaded sheet instead of being kept
                // beside it; a tagged one stays and the new sheet is appended.
                if (string.IsNullOrEmpty(tagOlderSheetId))
                {
                    Cell.Cell.Sheets[0] = sheet;
                }
                else
                {
                    Cell.Cell.Sheets.Add(sheet);
                }
            }
            else
            {
                Cell.Cell.Sheets.Add(sheet);
            }  
        }

        /// <summary>
        /// Same duplicate check as AddSheetToTemplate, then the loaded sheet is inserted at the
        /// given tab index.
        /// </summary>
        public static void InsertSheetToTemplate(string SheetID,int index, CellControl Cell)
        {
            for (int i = 0 ; i < Cell.Cell.Sheets.Count; i++)
            {
                SheetView sheet_temp = Cell.Cell.Sheets[i];
                string tagSheetId = cellUtility.GetSheetTagItem(sheet_temp, 0, 0, "@SheetID").Content;
                if (SheetID == tagSheetId)
                {
                    return;
                }
            }
            SheetView sheet = GetSheetView(SheetID);
            Cell.Cell.Sheets.Insert(index, sheet);
        }

        /// <summary>
        /// 保存模板
        /// </summary>
        /// <param name="Cell">Cell控件</param>
        /// <param name="TemplateID">模板ID</param>
        public static bool SaveTemplate(CellControl Cell, string TemplateID,string prj,string pct,string dep,PublicEnum PublicEnumType)
        {
            try
            {
                // Saves an open template's sheet list and formulas. Sheet IDs come from each
                // sheet's tag, and when the template row does not exist yet FirstSaveTemplate
                // takes over with its dialog. False is returned only for a template without tagged
                // sheets or on an exception; an Update result of -1 shows a warning but still
                // returns true.
                string sheetsIDs = GetSheetsID(Cell);
                if (string.IsNullOrEmpty(sheetsIDs))
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("您尚未添加有效表单，无法保存");
                    return false;
                }
                //获取原先保存的单元格ID 修改SHEETID和公式
                string q = "select ID,SHEETID,CROSHSFML,SCTS,SCCT,SCAP,SCDF from BIZ_CDR_PRJMODE where ID='" + EscapeSql(TemplateID) + "'";
                DataTable dt = DACClient.GetDataTable(q);
                if (dt.Rows.Count == 0)
                {
                    return FirstSaveTemplate(Cell, prj, pct, dep, PublicEnumType);
                }
                // SHEETID keeps the current tab order, so reordering tabs and saving changes the
                // order OpenTemplate restores.
                dt.Rows[0]["SHEETID"] = sheetsIDs;
                //获取跨表公式
                string formulars = GetFormular(Cell.Cell.Sheets);
                // The XML holds every formula found on tagged sheets, and SetFormula later writes
                // each one back only into cells that have no formula after loading.
                dt.Rows[0]["CROSHSFML"] = formulars;
                dt.Rows[0]["SCCT"] = 2;
                double SCAP = 1;
                try
                {
                    
                    double v = double.Parse(dt.Rows[0]["SCAP"].ToString());
                    SCAP = v + 0.0001;
                }
                catch { }
                dt.Rows[0]["SCAP"] = SCAP;
                dt.Rows[0]["SCTS"] = DateTime.Now;
                int su = DACClient.Update(dt);
                if (su == -1)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存不成功，请检查您输入的数据！");
                }
                else
                {
                    // AcceptChanges runs only when Update did not report -1, so a failed update
                    // leaves the row marked as modified.
                    dt.AcceptChanges();
                    MessageBox.Show("保存成功！", "提示");
                }
                return true;
            }
            catch (Exception ex) { Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存不成功，原因是：\n\r" + ex.Message);return false; }
        }

        private static string GetSheetsID(CellControl Cell)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (SheetView sheet in Cell.Cell.Sheets)
                {
                    string sheetID = cellUtility.GetSheetTagItemContent(sheet, 0, 0, "@SheetID");
                    System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(sheetID), "SheeID为空", "SheetName为:" + sheet.SheetName);
                    sb.Append(sheetID);
                    sb.Append("|");

                }
                string s = sb.ToString();
                s = s.TrimEnd("|".ToCharArray());
                return s;
            }
            catch { return ""; }
        }
        /// <summary>
        /// First save of a template: collects the sheet IDs and all formulas as hidden column
        /// values, prefills a generated CODE and a placeholder name, and hands the insert of the
        /// BIZ_CDR_PRJMODE row to DlgSaveBasic. Returns true whenever the dialog returns normally,
        /// whatever the user chose in it.
        /// </summary>
        private static bool FirstSaveTemplate(CellControl Cell, string prj, string pct, string dep, PublicEnum PublicEnumType)
        {
            string sheetsIDs;
            DlgSaveBasic f;
            StringCollection c;
            bool haveAutoValue;
            StringCollection sc;
            Hashtable notdisp;
            DataTable rowValues;
            DataRow rowValue;
            try
            {
                //获取GUID并保存
                sheetsIDs = GetSheetsID(Cell);
                if (string.IsNullOrEmpty(sheetsIDs))
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("您尚未添加有效表单，无法保存");
                    return false;
                }
                f = new DlgSaveBasic();
                f.IsRunDialog = true;
                f.TableName = "BIZ_CDR_PRJMODE";
                c = new StringCollection();
                c.AddRange(
                    new string[] { 
                    "Code",
                    "Mode"
                    });
                f.DisplayColumns = c;
                f.NotNullColumns.Add("Mode", "模板名称");
                f.NotCopyColumns.Add("Mode", "模板名称");

                sc = new StringCollection();
                haveAutoValue = false;

                // GetCodeColNextCode supplies the next CODE value; ColumnValues pairs with
                // DisplayColumns by position, so the code goes to Code and "" to Mode.
                string code = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJMODE", "CODE", "",ref haveAutoValue);

                
                sc.AddRange(new string[] { code, "" });

                f.ColumnValues = sc;
                notdisp = new Hashtable();
                // The row gets a fresh GUID here; the TemplateID that SaveTemplate looked up is
                // not passed to this method.
                notdisp.Add("ID", Guid.NewGuid().ToString());
                notdisp.Add("SCUS", ClientLoginInfos.ClientLoginInfo.UserName);
                notdisp.Add("SCST", Cyroto.Client.BizCommon.GetLocalSite());
                notdisp.Add("SCSV", 0);
                notdisp.Add("SHEETID", sheetsIDs);
                notdisp.Add("CROSHSFML", GetFormular(Cell.Cell.Sheets));
                // A first save starts SCCT and SCAP at 1; later saves through SaveTemplate set
                // SCCT to 2 and add 0.0001 to SCAP.
                notdisp.Add("SCCT", 1);
                notdisp.Add("SCTS", DateTime.Now);
                double SCAP = 1;
                notdisp.Add("SCAP", SCAP);
                // SCDF stores the enum's integer value, so renumbering PublicEnum changes what is
                // written for new templates.
                notdisp.Add("SCDF", (int)PublicEnumType);
                notdisp.Add("OFPRJITEM", prj);
                notdisp.Add("OFDEP", dep);
                notdisp.Add("CTNUM", pct);
                notdisp.Add("VIEWDLL", "Cyroto.Client.Doc.DataManage.dll");
                notdisp.Add("VIEWCLASS", "Cyroto.Client.Doc.DataManage.TemplateHeiway");
                f.NotDispColNameAndValue = notdisp;
                rowValues = new DataTable();
                rowValues.Columns.Add("ColName", typeof(string));
                rowValues.Columns.Add("DislayText", typeof(string));
                rowValues.Columns.Add("Value", typeof(string));
                rowValue = rowValues.NewRow();
                rowValue = rowValues.NewRow();
                rowValue["ColName"] = "DATANAME";

                rowValue["DislayText"] = rowValue["Value"] = "请填写名称";
                rowValues.Rows.Add(rowValue); 

                f.ShowDialogEx(rowValues);
                return true;
            }
            catch
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存失败！"); return false;
            }
        }

        /// <summary>
        /// Saves one sheet's layout through SaveSheetToFile. The sheet is placed as Sheets[0] of a
        /// new control so only this sheet is serialized. Returns 0 for an untagged sheet, 1 after
        /// the save and -1 on an exception.
        /// </summary>
        public static int SaveTemplateOneSheet(SheetView Sheet)
        {
            //检查所有的公式是否含有感叹号 如果是跨表公式 则移除之 避免保存时出现异常
            //保存完成后 再把这些公式重新赋值
            //目的 为了实现公式的复制
            try
            {
                string sheetid = cellUtility.GetSheetTagItem(Sheet, 0, 0, "@SheetID").Content;
                if (string.IsNullOrEmpty(sheetid))
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("本表单为空表单，无需保存！");
                    return 0;
                }
                CellControl Cell = new CellControl();
                Cell.Cell.Sheets[0] = Sheet;

                try
                {

                for (int i = 0; i < Cell.Cell.Sheets[0].Rows.Count; i++)
                {
                    for (int j = 0; j < Cell.Cell.Sheets[0].Columns.Count; j++)
                    {
                        try
                        {
                            // A '!' is how a reference to another sheet is recognized, e.g.
                            // Sheet2!A1; formulas without one stay in their cells and are saved as
                            // they are.
                            string exp = Cell.Cell.Sheets[0].Cells[i, j].Formula;
                            if (exp == "" || exp == null)
                            { }
                            else if (exp.IndexOf("!") != -1)
                            {
                                //添加标记并把公式清空
                                cellUtility.AddSheetTagItem(Sheet, i, j, "@Formular", exp);
                                try
                                {
                                    Cell.Cell.Sheets[0].SetFormula(i, j, null);
                                    Cell.Cell.Sheets[0].SetValue(i, j, DBNull.Value);
                                    Cell.Cell.Sheets[0].SetText(i, j, "");
                                }
                                catch { }


                            }
                        }
                        catch { }
                    }
                }
                }
                catch { }
                SaveSheetToFile(Cell, sheetid);
                // After saving, each parked formula is written back and its @Formular tag removed,
                // so the sheet in memory ends as it started; tags with an empty TypeFlag are
                // skipped.
                TagerStruct[] its = cellUtility.GetSheeTagItems(Sheet, "@Formular");
                foreach (TagerStruct it in its)
                {
                    if (string.IsNullOrEmpty(it.TypeFlag)) { continue; }
                    int r = it.X;
                    int c = it.Y;
                    string form = it.Content;
                    try
                    {
                        Sheet.Cells[r, c].Formula = form;
                        cellUtility.RemoveSheetTagItem(Sheet, r, c, "@Formular");
                    }
                    catch { }
                }
                MessageBox.Show("保存成功！", "提示");

                return 1;
            }
            catch { Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存失败！"); return -1; }


        }

        public static void SetFormula(SheetView sheet, string FormulaXml)
        {
            string sheetID = "";
            try
            {
                sheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                if (string.IsNullOrEmpty(sheetID))
                {
                    return;
                }
            }
            catch { return; }
            XmlDocument doc = new XmlDocument();


            try
            {
                doc.LoadXml(FormulaXml);
            }
            catch
            {
                string s = "<?xml version = \"1.0\" encoding = \"utf-8\" ?>";
                s += "<CrossFormulars></CrossFormulars>";
                doc = new XmlDocument();
                doc.LoadXml(s);
            }
            XmlNodeList nodes = GetFormulars(doc, sheetID);
            try
            {
                foreach (XmlNode node in nodes)
                {
                    //读取公式

                    try
                    {
                        // Child nodes are read by position: index 1 is the row, 2 the column and 3
                        // the formula text. A node with fewer children or a non-numeric row or
                        // column throws, and only that node is skipped.
                        int r = int.Parse(node.ChildNodes[1].InnerText);
                        int c = int.Parse(node.ChildNodes[2].InnerText);
                        // A cell that already has its own formula keeps it; otherwise its value
                        // and text are cleared before the stored formula is set.
                        if (string.IsNullOrEmpty(sheet.Cells[r, c].Formula))
                        {
                            sheet.SetValue(r, c, DBNull.Value);
                            sheet.SetText(r, c, "");
                            sheet.SetFormula(r, c, node.ChildNodes[3].InnerText);
                        }

                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception ex) { Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("加载公式时出错，输入的公式有问题"); }
        }

        /// <summary>
        /// 获取表单的跨表公式
        /// </summary>
        /// <param name="sheetID">表单SheetID</param>
        /// <returns>一组Node</returns>
        public static XmlNodeList GetFormulars(XmlDocument doc, string sheetID)
        {
            // Selects the CrossFormular elements under the root whose SheetID child equals the
            // given ID, e.g. /CrossFormulars/CrossFormular[SheetID='abc']; no match gives an empty
            // list.
            return doc.SelectNodes("/CrossFormulars/CrossFormular[SheetID='" + sheetID + "']");
        }

        /// <summary>
        /// 获取所有的跨表公式
        /// </summary>
        public static string GetFormular(SheetViewCollection Sheets)
        {
            // Builds the XML stored in CROSHSFML: an empty CrossFormulars root filled by
            // dealSheetFormular. Any exception is traced and null is returned.
            try
            {
                string s = "<?xml version = \"1.0\" encoding = \"utf-8\" ?>";
                s += "<CrossFormulars></CrossFormulars>";
                XmlDocument td = new XmlDocument();
                td.LoadXml(s);
                dealSheetFormular(Sheets, ref td);
                return td.InnerXml;
            }
            catch (Exception ex) { Trace.WriteLine(ex); return null; }
        }
        /// <summary>
        /// Scans every cell of each tagged sheet and appends each non-empty formula with the sheet
        /// ID, row and column through CrossFormular.AppendCFormular; untagged sheets are skipped.
        /// The scan covers RowCount times ColumnCount cells, so its cost follows the full sheet
        /// size rather than the used area.
        /// </summary>
        private static void dealSheetFormular(SheetViewCollection Sheets, ref XmlDocument xmlDoc)
        {
            foreach (SheetView sheet in Sheets)
            {
                string sheetname = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                if (string.IsNullOrEmpty(sheetname))
                {
                    continue;
                }

                for (int i = 0; i < sheet.RowCount; i++)
                {
                    for (int j = 0; j < sheet.ColumnCount; j++)
                    {
                        if (!string.IsNullOrEmpty(sheet.Cells[i, j].Formula))
                        {
                            CrossFormular.AppendCFormular(xmlDoc, sheetname, i, j, sheet.Cells[i, j].Formula);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 打开数据到表单
        /// </summary>
        /// <param name="Sheets">包含需要打开数据的Sheets</param>
        /// <param name="DataID">数据ID</param>
        public static void OpenDateToSheet(SheetViewCollection Sheets, string DataID)
        {
            //清空表单的值
            ClearSheetData(Sheets);
            if (DEBUG.DebugMode) 
            {
                DEBUG.Log("开始打开数据009");

            }
            
            // Flattens the stored XML into an in-memory table of sheet ID, row, column, content
            // and type, then writes the values into the matching sheets. The expected layout is
            // DataRoot, then OFSHEET elements whose Value attribute holds the sheet ID, then
            // DATAITEM elements with X, Y, CONTENT and optional CONTENTTYPE attributes, as
            // SaveSheetDataToFile writes it.
            DataTable d = new DataTable();
            d.Columns.Add("SheetID", typeof(string));
            d.Columns.Add("CELLROW", typeof(string));
            d.Columns.Add("CELLCOLUMN", typeof(string));
            d.Columns.Add("CONTENT", typeof(string));

            d.Columns.Add("CELLTYPE", typeof(string));
            d.Columns.Add("id", typeof(int));
            d.Columns["id"].AutoIncrement = true;
            d.Columns["id"].AutoIncrementStep = 1;

            string txt = DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "ID", DataID, "CONTENT", 10240);
            // Nothing stored means an early return, leaving the sheets in the cleared state.
            if (string.IsNullOrEmpty(txt)) { return; }

            txt = txt.Trim();
            // Everything before the first '<' and after the last '>' is cut off before parsing,
            // e.g. "ab<DataRoot/>cd" becomes "<DataRoot/>". Text with no '<' makes IndexOf return
            // -1 and Substring throw, and that exception leaves this method.
            int li1 = txt.IndexOf("<");
            txt = txt.Substring(li1, txt.Length - li1);
            txt = txt.Trim();
            int li2 = txt.LastIndexOf(">");
            txt = txt.Substring(0, li2 + 1);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(txt);
                  try
                  {
                      XmlNodeList nodeSheets = doc.SelectSingleNode("DataRoot").ChildNodes;

                      foreach (XmlNode n in nodeSheets)
                      {
                          XmlElement eSheet = (XmlElement)n;
                          XmlNodeList nodeDatas = eSheet.ChildNodes;
                          foreach (XmlNode n1 in nodeDatas)
                          {
                              XmlElement eData = (XmlElement)n1;
                              string row = eData.GetAttribute("X");
                              string column = eData.GetAttribute("Y");
                              // DATAITEM elements without X or Y are skipped; SaveSheetDataToFile
                              // writes such empty elements for tagged cells whose type it does not
                              // store.
                              if (string.IsNullOrEmpty(row) || string.IsNullOrEmpty(column))
                              {
                                  continue;
                              }
                              DataRow r = d.NewRow();
                              r["SheetID"] = eSheet.GetAttribute("Value");
                              r["CELLROW"] = row;
                              r["CELLCOLUMN"] = column;
                              r["CONTENT"] = eData.GetAttribute("CONTENT");
                              // Items without a CONTENTTYPE attribute, or with an empty one, count
                              // as @DataZone.
                              string type = "@DataZone";
                              try
                              {
                                  if (eData.HasAttribute("CONTENTTYPE"))
                                  {

                                      string CONTENTTYPE = eData.GetAttribute("CONTENTTYPE");
                                      if (!string.IsNullOrEmpty(CONTENTTYPE))
                                      {
                                          type = CONTENTTYPE;
                                      }

                                  }
                              }
                              catch { }
                              r["CELLTYPE"] = type;
                              d.Rows.Add(r);
                          }
                      }
                      d.AcceptChanges();
                  }
                  catch { }
            
            if (DEBUG.DebugMode) 
            {
                DEBUG.Log("生成完成数据集010");

            }
            


            ToolStripProgressBar bar = Cache.CustomCache["IDE_MAINPROGRESSBAR"] as ToolStripProgressBar;
            if (bar == null) { bar = new ToolStripProgressBar(); }
            bar.Maximum = Sheets.Count;
            for (int i = 0; i < Sheets.Count;i++ )
                {
                if (DEBUG.DebugMode) 
                {
                    DEBUG.Log("开始写表单数据011-->" + i.ToString());

                }
                    try
                    {
                        bar.Value = i + 1;
                    }
                    catch { }
                    SheetView sheet = Sheets[i];
                    string sheetid = "";
                    try
                    {
                        sheetid = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                        if (string.IsNullOrEmpty(sheetid))
                        {
                            continue;
                        }
                    }
                    catch { continue; }

                    // Loading stops at the first sheet the user may not modify; that sheet and all
                    // later ones keep the cleared state.
                    if (!CanModifySheet(sheetid, DataID)) {  break; }
                    DataRow[] rows = d.Select("SheetID='" + sheetid + "'");
                    if (rows == null) return;
                    foreach (DataRow r in rows)
                    {
                        int _row = int.Parse(r["CELLROW"].ToString());
                        int _column = int.Parse(r["CELLCOLUMN"].ToString());
                        string _type = r["CELLTYPE"].ToString();
                        // Type names are compared case-insensitively; these five types carry plain
                        // values, while images are handled below and any other type is ignored.
                        if (_type.ToLower() == "@datazone" || _type.ToLower() == "subscript" || _type.ToLower() == "@subscript" || _type.ToUpper() == "@TBLCOL" || _type.ToUpper() == "@TBLCOLDESC" || _type.ToLower() =="@sign")
                        {
                            // An empty stored value on a formula cell is skipped so the formula
                            // keeps computing, while a non-empty stored value replaces the
                            // formula. Example: stored "" on a cell with =A1+B1 keeps the formula,
                            // stored "12" clears it and shows 12.
                            if (sheet.Cells[_row, _column].Formula != null && sheet.Cells[_row, _column].Formula != "" && r["CONTENT"].ToString() == "")
                            {
                                continue;
                            }
                            if (sheet.Cells[_row, _column].Formula != null && sheet.Cells[_row, _column].Formula != "")
                            {
                                sheet.Cells[_row, _column].Formula = "";
                            }
                            
                            sheet.Cells[_row, _column].Value = r["CONTENT"];
                        }
                        else if (_type.ToLower() == "@image")
                        {
                            string content = r["CONTENT"].ToString();
                            // Image content is Base64; the decoded bytes become the cell value,
                            // mirroring the byte[] branch that SaveSheetDataToFile encodes.
                            Byte[] imgBuffer = Convert.FromBase64String(content);
                            sheet.Cells[_row, _column].Value = imgBuffer;
                        }
                    }
                    if (DEBUG.DebugMode) 
                    {
                        DEBUG.Log("完成写表单数据012-->"+i.ToString());

                    }
                    
                    GC.Collect();
                }
            bar.Value = 0;
        }

        /// <summary>
        /// Writes each signatory into its recorded cell on this sheet. CELLROW and CELLCOLUMN are
        /// unboxed with (int), so the query must return them as Int32 or the cast throws.
        /// </summary>
        public static void LoadSignToSheet(SheetView sheet, string DataID)
        {
            string sheetID = "";
            try
            {
                sheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                if (string.IsNullOrEmpty(sheetID))
                {
                    return;
                }
            }
            catch { return; }
            string q = "select OFSHEET,SIGNCLAS,SIGNATORY,CELLROW,CELLCOLUMN from BIZ_CDR_DATASIGN where OFDATA ='" + EscapeSql(DataID) + "'";
            DataTable dt = DACClient.GetDataTable(q);
            DataRow[] rows = dt.Select("OFSHEET='" + sheetID + "'");
            foreach (DataRow row in rows)
            {
                int _row = (int)row["CELLROW"];
                int _column = (int)row["CELLCOLUMN"];
                sheet.Cells[_row, _column].Value = row["SIGNATORY"];
            }
        }
        
        /// <summary>
        /// Resets tagged cells of every tagged sheet before data is loaded. Tags outside the
        /// sheet's bounds are ignored. A cell holding a value is cleared only for the data,
        /// subscript, column, column-description, sign and image types, so cells of other tag types
        /// keep their value; a cell whose value is null is set to DBNull whatever its type. Any
        /// exception ends the whole pass silently.
        /// </summary>
        public static void ClearSheetData(SheetViewCollection Sheets)
        {
            try
            {
                foreach (SheetView sheet in Sheets)
                {
                    string sheetID = "";
                    try
                    {
                        sheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                        if (string.IsNullOrEmpty(sheetID))
                        {
                            continue;
                        }
                    }
                    catch { continue; }
                    TagerStruct[] marks = cellUtility.GetSheeTagItems(sheet);

                    foreach (TagerStruct item in marks)
                    {
                        if (sheet.RowCount <= item.X || sheet.ColumnCount <= item.Y || item.X < 0|| item.Y < 0)
                        { continue; }
                        if (sheet.Cells[item.X, item.Y].Value != null)
                        {
                            if (item.TypeFlag.ToLower() == "@datazone" || item.TypeFlag.ToLower() == "subscript" || item.TypeFlag.ToLower() == "@subscript" || item.TypeFlag.ToUpper() == "@TBLCOL" || item.TypeFlag.ToUpper() == "@TBLCOLDESC" || item.TypeFlag.ToLower() == "@sign")
                            {
                                sheet.Cells[item.X, item.Y].Value = DBNull.Value;
                            }
                            else if (item.TypeFlag.ToLower() == "@image")
                            {
                                sheet.Cells[item.X, item.Y].Value = DBNull.Value;
                            }
                        }
                        else
                        {
                            sheet.Cells[item.X, item.Y].Value = DBNull.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Saves record data as XML built from tagged cells. First the BIZ_CDR_PRJDATA row's SCCT,
        /// SCTS and SCAP are updated through the service, then the XML goes to the CONTENT text
        /// column, and only when that returns 1 are the grid columns saved through SaveOutData.
        /// Returns false when the row is missing or anything in the XML stage throws.
        /// </summary>
        public static bool SaveSheetDataToFile(string TempletID, SheetViewCollection Sheets, string DataID, string UseModeID, DataSet OutViewSet)
        {
            string q = "SELECT ID,SCCT,SCTS, SCAP FROM  BIZ_CDR_PRJDATA WHERE ID ='" + EscapeSql(DataID) + "' ";
            string dllName = "Cyroto.BO.LoginBO.dll";
            string methodName = "GetDataTable";
            DataTable dt = Cyroto.Services.Agent.CallService(dllName, methodName, new object[] { q }) as DataTable;
            if(dt == null) return false;
            if (dt.Rows.Count == 0) { return false; }
            dt.Rows[0]["SCCT"] = 2;
            dt.Rows[0]["SCTS"] = DateTime.Now;
            double SCAP = 1;
            try
            {
                // SCAP is written only when the old value parses; otherwise the column keeps its
                // stored value, while SaveSheetToFile would write 1 in that case.
                double v = double.Parse(dt.Rows[0]["SCAP"].ToString());
                SCAP = v + 0.0001;
                dt.Rows[0]["SCAP"] =  SCAP;
            }
            catch { }
            dllName = "Cyroto.BO.LoginBO.dll";
            methodName = "Update";
            object obj = Cyroto.Services.Agent.CallService(dllName, methodName, new object[] { dt });
            string ID = DataID;
            string colname = "";
            string rowname = "";
            string value = "";
            XmlDocument xmlDoc = new XmlDocument();
            string sd = "<?xml version = \"1.0\" encoding = \"utf-8\" ?>";
            sd += "<DataRoot></DataRoot>";
            xmlDoc.LoadXml(sd);
            XmlElement root = xmlDoc.DocumentElement;
            try
            {
                foreach (SheetView sheet in Sheets)
                {
                    string sheetID = "";
                    try
                    {
                        sheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                        if (string.IsNullOrEmpty(sheetID))
                        {
                            continue;
                        }

                    }
                    catch { continue; }
                    // A sheet the user may not modify ends the loop, so it and all later sheets
                    // keep their previously stored values in the saved XML.
                    if (!CanModifySheet(sheetID, DataID))
                    {
                        KeepStoredSheets(xmlDoc, DataID);
                        break;
                    }


                    // The OFSHEET Value attribute holds the sheet ID, which OpenDateToSheet
                    // matches against each sheet's tag on load.
                    string sheetName = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                    XmlElement idChiled = xmlDoc.CreateElement("OFSHEET");
                    idChiled.SetAttribute("Value", sheetName);
                    root.AppendChild(idChiled);

                    TagerStruct[] marks = cellUtility.GetSheeTagItems(sheet);

                    foreach (TagerStruct item in marks)
                    {
                        if (sheet.RowCount <= item.X || sheet.ColumnCount <= item.Y ||item.X < 0 || item.Y < 0 )
                        { continue; }
                        // A DATAITEM is appended for every in-range tagged cell with a non-null
                        // value before its type is checked, so tags of other types leave empty
                        // DATAITEM elements. DBNull is not null, so a cleared data cell is written
                        // with CONTENT "" because DBNull.ToString() returns an empty string.
                        if (sheet.Cells[item.X, item.Y].Value != null)
                        {
                            XmlElement nameChiled = xmlDoc.CreateElement("DATAITEM");
                            idChiled.AppendChild(nameChiled);

                            rowname = item.X.ToString();
                            colname = item.Y.ToString();
                            // X and Y are the tag's row and column as decimal strings, and
                            // CONTENTTYPE keeps the tag's own casing, which loading compares
                            // case-insensitively.
                            if (item.TypeFlag.ToLower() == "@datazone" || item.TypeFlag.ToLower() == "subscript" || item.TypeFlag.ToLower() == "@subscript" || item.TypeFlag.ToUpper() == "@TBLCOL" || item.TypeFlag.ToUpper() == "@TBLCOLDESC" || item.TypeFlag.ToLower() == "@sign")
                            {
                                value = sheet.Cells[item.X, item.Y].Value.ToString();
                                nameChiled.SetAttribute("X", rowname);
                                nameChiled.SetAttribute("Y", colname);
                                nameChiled.SetAttribute("CONTENTTYPE", item.TypeFlag);
                                nameChiled.SetAttribute("CONTENT", value);

                            }
                            else if (item.TypeFlag.ToLower() == "@image")
                            {
                                Byte[] bytes;
                                // An image cell may hold raw bytes or an Image: bytes are stored
                                // as Base64 directly, while an Image is first encoded as JPEG by
                                // Images.SaveImage and therefore comes back from OpenDateToSheet
                                // as JPEG bytes.
                                if(sheet.Cells[item.X, item.Y].Value is Byte[]) {
                                    bytes = sheet.Cells[item.X, item.Y].Value as byte[];
                                    if (bytes != null)
                                    {
                                        value = Convert.ToBase64String(bytes);
                                        nameChiled.SetAttribute("X", rowname);
                                        nameChiled.SetAttribute("Y", colname);
                                        nameChiled.SetAttribute("CONTENTTYPE", item.TypeFlag);
                                        nameChiled.SetAttribute("CONTENT", value);
                                    }
                                }
                                if(sheet.Cells[item.X, item.Y].Value is System.Drawing.Image) {
                                    Image im = sheet.Cells[item.X, item.Y].Value as Image;
                                    if( im != null) {
                                        bytes = Images.SaveImage(im,System.Drawing.Imaging.ImageFormat.Jpeg);
                                        value = Convert.ToBase64String(bytes);
                                        nameChiled.SetAttribute("X", rowname);
                                        nameChiled.SetAttribute("Y", colname);
                                        nameChiled.SetAttribute("CONTENTTYPE", item.TypeFlag);
                                        nameChiled.SetAttribute("CONTENT", value);
                                    }
                                }

                            }
                            else
                            {
                            }
                        }
                    }
                }
                // The whole XML document is stored as one text value, replacing what CONTENT held
                // before.
                int su = DataUtility.SaveTextData("BIZ_CDR_PRJDATA", "", DataID, "CONTENT", xmlDoc.InnerXml, 10240);
                if (su == 1)
                {
                    SaveOutData(TempletID, DataID, Sheets, UseModeID, OutViewSet);
                    MessageBox.Show("保存成功！", "提示 ");
                    return true;
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存失败！"); return false;
                }
            }
            catch (Exception ex) { return false; }
        }


        /// <summary>
        /// Copies stored OFSHEET elements whose sheet is not yet present in xmlDoc.
        /// </summary>
        private static void KeepStoredSheets(XmlDocument xmlDoc, string DataID)
        {
            string txt = DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "ID", DataID, "CONTENT", 10240);
            if (string.IsNullOrEmpty(txt)) { return; }
            txt = txt.Trim();
            int li1 = txt.IndexOf("<");
            int li2 = txt.LastIndexOf(">");
            if (li1 < 0 || li2 < li1) { return; }
            XmlDocument old = new XmlDocument();
            old.LoadXml(txt.Substring(li1, li2 - li1 + 1));
            foreach (XmlNode n in old.DocumentElement.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null) { continue; }
                bool present = false;
                foreach (XmlNode m in xmlDoc.DocumentElement.ChildNodes)
                {
                    XmlElement em = m as XmlElement;
                    if (em != null && em.GetAttribute("Value") == e.GetAttribute("Value")) { present = true; break; }
                }
                if (!present)
                {
                    xmlDoc.DocumentElement.AppendChild(xmlDoc.ImportNode(e, true));
                }
            }
        }

        /// <summary>
        /// Empty grid-view schema: table MAIN with MODEID and USEMODEID, and table SUB with one row
        /// per grid column holding its type, long and short expressions, description, source sheet
        /// and cell, LEN, INDEX and data type. Callers reach SUB as Tables[1].
        /// </summary>
        public static DataSet GetGridViewSet()
        {
            DataSet ds = new DataSet("CROSSVIEW");
            DataTable dtMain = new DataTable("MAIN");
            dtMain.Columns.Add(new DataColumn("MODEID", typeof(string)));
            dtMain.Columns.Add(new DataColumn("USEMODEID", typeof(string)));
            ds.Tables.Add(dtMain);

            DataTable dtSub = new DataTable("SUB");
            dtSub.Columns.Add(new DataColumn("COLTYPE", typeof(string)));
            dtSub.Columns.Add(new DataColumn("COLLONGEXP", typeof(string)));
            dtSub.Columns.Add(new DataColumn("COLSHORTEXP", typeof(string)));
            dtSub.Columns.Add(new DataColumn("COLDESC", typeof(string)));
            dtSub.Columns.Add(new DataColumn("SHEETID", typeof(string)));
            dtSub.Columns.Add(new DataColumn("X", typeof(int)));
            dtSub.Columns.Add(new DataColumn("Y", typeof(int)));
            dtSub.Columns.Add(new DataColumn("LEN", typeof(int)));
            dtSub.Columns.Add(new DataColumn("INDEX", typeof(int)));
            dtSub.Columns.Add(new DataColumn("DATATYPE", typeof(string)));

            ds.Tables.Add(dtSub);

            return ds;
        }
        public static DataSet GetGridViewSet(string UseModeID)
        {
            DataSet ds = GetGridViewSet();
            string viewstr = "";
            if (!string.IsNullOrEmpty(UseModeID))
            {
                string Flag = "PRJMODE";
                object obj = DACClient.ExcuteScalar(@"select GRIDVIEW from BIZ_CDR_PRJMODEUSE where ID = '" + EscapeSql(UseModeID) + "'");
                if (obj != null)
                {

                    viewstr = obj.ToString();

                }
            }
            if (viewstr == "")
            {
                ds = GetGridViewSet();
                DataRow rowMain = ds.Tables[0].NewRow();
                rowMain["USEMODEID"] = UseModeID;
                ds.Tables[0].Rows.Add(rowMain);
            }
            else
            {

                ds = GetGridViewSet();
                // The deserialized XML must contain the SUB table at position 1 for the appends
                // below; the blank set built on the previous line is discarded.
                ds = DataSetCoder.DeSerializeDataSetFromXml(viewstr);
            }

            // The fixed rows are appended on every call without looking at what the stored view
            // already lists. X and Y are -1 because these columns come from the record row rather
            // than a sheet cell.
            DataRow row = ds.Tables[1].NewRow();
            row["COLTYPE"] = "@TRUECOL";
            row["COLLONGEXP"] = "BIZ_CDR_PRJDATA.DATANAME";
            row["COLSHORTEXP"] = "DATANAME";
            row["COLDESC"] = "资料名称";
            row["SHEETID"] = "";
            row["X"] = -1;
            row["Y"] = -1;
            row["LEN"] = 180;
            row["INDEX"] = 0;
            ds.Tables[1].Rows.Add(row);

            row = ds.Tables[1].NewRow();
            row["COLTYPE"] = "@TRUECOL";
            row["COLLONGEXP"] = "BIZ_CDR_PRJDATA.TRYTYPE";
            row["COLSHORTEXP"] = "TRYTYPE";
            row["COLDESC"] = "试验类别";
            row["SHEETID"] = "";
            row["X"] = -1;
            row["Y"] = -1;
            row["LEN"] = 100;
            row["INDEX"] = 0;
            ds.Tables[1].Rows.Add(row);

            row = ds.Tables[1].NewRow();
            row["COLTYPE"] = "@TRUECOL";
            row["COLLONGEXP"] = "BIZ_CDR_PRJDATA.DELEGATEDATE";
            row["COLSHORTEXP"] = "DELEGATEDATE";
            row["COLDESC"] = "委托日期";
            row["SHEETID"] = "";
            row["X"] = -1;
            row["Y"] = -1;
            row["LEN"] = 120;
            row["INDEX"] = 0;
            ds.Tables[1].Rows.Add(row);

            row = ds.Tables[1].NewRow();
            row["COLTYPE"] = "@TRUECOL";
            row["COLLONGEXP"] = "BIZ_CDR_PRJDATA.NEWDATE";
            row["COLSHORTEXP"] = "NEWDATE";
            row["COLDESC"] = "创建时间";
            row["SHEETID"] = "";
            row["X"] = -1;
            row["Y"] = -1;
            row["LEN"] = 120;
            row["INDEX"] = 0;
            ds.Tables[1].Rows.Add(row);

            row = ds.Tables[1].NewRow();
            row["COLTYPE"] = "@TRUECOL";
            row["COLLONGEXP"] = "BIZ_CDR_PRJDATA.REPORTDATE";
            row["COLSHORTEXP"] = "REPORTDATE";
            row["COLDESC"] = "报告日期";
            row["SHEETID"] = "";
            row["X"] = -1;
            row["Y"] = -1;
            row["LEN"] = 120;
            row["INDEX"] = 0;
            ds.Tables[1].Rows.Add(row);

            row = ds.Tables[1].NewRow();
            row["COLTYPE"] = "@TRUECOL";
            row["COLLONGEXP"] = "BIZ_CDR_PRJDATA.ISCORRECT";
            row["COLSHORTEXP"] = "ISCORRECT";
            row["COLDESC"] = "是否合格";
            row["SHEETID"] = "";
            row["X"] = -1;
            row["Y"] = -1;
            row["LEN"] = 120;
            row["INDEX"] = 0;
            ds.Tables[1].Rows.Add(row);

            
            row = ds.Tables[1].NewRow();
            row["COLTYPE"] = "@TRUECOL";
            row["COLLONGEXP"] = "BIZ_CDR_PRJDATA.PRJMODE";
            row["COLSHORTEXP"] = "PRJMODE";
            row["COLDESC"] = "所属模板";
            row["SHEETID"] = "";
            row["X"] = -1;
            row["Y"] = -1;
            row["LEN"] = 120;
            row["INDEX"] = 0;
            ds.Tables[1].Rows.Add(row);

            row = ds.Tables[1].NewRow();
            row["COLTYPE"] = "@TRUECOL";
            row["COLLONGEXP"] = "BIZ_CDR_PRJDATA.PRJSORT";
            row["COLSHORTEXP"] = "PRJSORT";
            row["COLDESC"] = "工程类别";
            row["SHEETID"] = "";
            row["X"] = -1;
            row["Y"] = -1;
            row["LEN"] = 120;
            row["INDEX"] = 0;
            ds.Tables[1].Rows.Add(row);

            row = ds.Tables[1].NewRow();
            row["COLTYPE"] = "@TRUECOL";
            row["COLLONGEXP"] = "BIZ_CDR_PRJDATA.ID";
            row["COLSHORTEXP"] = "ID";
            row["COLDESC"] = "ID";
            row["SHEETID"] = "";
            row["X"] = -1;
            row["Y"] = -1;
            row["LEN"] = 120;
            row["INDEX"] = 0;
            ds.Tables[1].Rows.Add(row);


            return ds;
        }

        public static void SaveReportOutData(string TempletID, string DataID, CellControl Cells, string UseModeID)
        {
            SheetViewCollection Sheets= Cells.Cell.Sheets;
            //获取网格公式
            string xm = TempletID;
            string _UseModeID = UseModeID;
            DataSet gridds = GetGridViewSet(_UseModeID, xm);
            DataRow[] gridsheetrow = gridds.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");

            string q = @" select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS, SCUS,SCST,SCCT,SCAP from BIZ_CDR_OUTVIEWDATA  WHERE DATAID = '" + EscapeSql(DataID) + "'";
            DataSet ds = DACClient.GetDataSet(q);

            for (int i = 0; i < gridsheetrow.Length; i++)
            {
                string colname = gridsheetrow[i]["COLLONGEXP"].ToString();
                string sheetid = gridsheetrow[i]["SHEETID"].ToString();
                int row = int.Parse(gridsheetrow[i]["X"].ToString());
                int column = int.Parse(gridsheetrow[i]["Y"].ToString());
                // Rows are matched by COLNAME alone, and when several match only the first is
                // edited.
                DataRow[] datarows = ds.Tables[0].Select("COLNAME = '" + colname + "'");
                if (datarows.Length == 0)
                {
                    //新增
                    DataRow row2 = ds.Tables[0].NewRow();
                    row2["ID"] = Guid.NewGuid().ToString();
                    row2["COLNAME"] = colname;
                    row2["COLVALUE"] = DBNull.Value;
                    SheetView sheet = GetSheet(Sheets, sheetid);
                    if (sheet != null)
                    {
                        // When the sheet is not found or the cell value is null, COLVALUE stays
                        // DBNull.
                        object val = sheet.Cells[row, column].Value;
                        if (val != null)
                        {
                            row2["COLVALUE"] = val;
                        }
                    }
                    row2["DATAID"] = DataID;
                    row2["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                    row2["SCST"] = Cyroto.Client.BizCommon.GetLocalSite();
                    row2["SCTS"] = DateTime.Now;
                    row2["OFMODE"] = xm;
                    row2["OFSHEET"] = sheetid;
                    row2["CELLROW"] = row;
                    row2["CELLCOLUMN"] = column;
                    // New rows start with SCCT and SCAP at 1, while edited rows get SCCT 2.
                    row2["SCCT"] = 1; row2["SCAP"] = 1;
                    ds.Tables[0].Rows.Add(row2);
                }
                else
                {
                    //编辑
                    DataRow row1 = datarows[0];
                    row1["COLVALUE"] = DBNull.Value;
                    SheetView sheet = GetSheet(Sheets, sheetid);
                    if (sheet != null)
                    {
                        object val = sheet.Cells[row, column].Value;
                        if (val != null)
                        {
                            row1["COLVALUE"] = val;
                        }
                    }
                    row1["DATAID"] = DataID;
                    row1["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                    row1["SCST"] = Cyroto.Client.BizCommon.GetLocalSite();
                    row1["SCTS"] = DateTime.Now;
                    row1["OFMODE"] = xm;
                    row1["OFSHEET"] = sheetid;
                    row1["CELLROW"] = row;
                    row1["CELLCOLUMN"] = column;
                    row1["SCCT"] = 2;
                    double SCAP = 1;
                    try
                    {
                        double v = double.Parse(row1["SCAP"].ToString());
                        SCAP = v + 0.0001;
                    }
                    catch { }
                    row1["SCAP"] = SCAP;
                }
            }
            object obj;
            obj = DACClient.Update(ds);
        }

        public static void SaveOutData(string TempletID, string DataID, SheetViewCollection Sheets, string UseModeID, DataSet OutViewSet)
        {
            //读取网格模板
            string xm = TempletID;
            string _UseModeID = UseModeID;
            DataSet gridds = GetGridViewSet(_UseModeID, xm);
            //读取数据
            string q = @" select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS, SCUS,SCST,SCCT,SCAP from BIZ_CDR_OUTVIEWDATA  WHERE DATAID = '" + EscapeSql(DataID) + "' AND 1<>1";
            DataSet ds = DACClient.GetDataSet(q);
            DataRow[] gridsheetrow = gridds.Tables[1].Select("COLTYPE = '@XYSHEET'", "INDEX");
            for (int i = 0; i < gridsheetrow.Length; i++)
            {
                string colname = gridsheetrow[i]["COLLONGEXP"].ToString();
                string sheetid = gridsheetrow[i]["SHEETID"].ToString();
                int row = int.Parse(gridsheetrow[i]["X"].ToString());
                int column = int.Parse(gridsheetrow[i]["Y"].ToString());
                // Because the table starts empty, a match happens only when the same COLLONGEXP
                // occurs twice in the grid; the later entry then rewrites the row the earlier one
                // created.
                DataRow[] datarows = ds.Tables[0].Select("COLNAME = '" + colname + "'");
                if (datarows.Length == 0)
                {
                    //新增
                    DataRow row2 = ds.Tables[0].NewRow();
                    row2["ID"] = Guid.NewGuid().ToString();
                    row2["COLNAME"] = colname;
                    row2["COLVALUE"] = DBNull.Value;
                    SheetView sheet = GetSheet(Sheets, sheetid);
                    if (sheet != null)
                    {
                        // The display text is stored rather than the raw Value, so the saved value
                        // matches what the cell shows; a null text is saved as "".
                        object val = sheet.Cells[row, column].Text;
                        if (val != null)
                        {
                            row2["COLVALUE"] = val;
                        }
                        else
                        {
                            row2["COLVALUE"] = "";
                        }
                    }
                    row2["DATAID"] = DataID;
                    row2["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                    row2["SCST"] = Cyroto.Client.BizCommon.GetLocalSite();
                    row2["SCTS"] = DateTime.Now;
                    row2["OFMODE"] = xm;
                    row2["OFSHEET"] = sheetid;
                    row2["CELLROW"] = row;
                    row2["CELLCOLUMN"] = column;
                    row2["SCCT"] = 1; row2["SCAP"] = 1;
                    ds.Tables[0].Rows.Add(row2);
                }
                else
                {
                    //编辑
                    DataRow row1 = datarows[0];
                    row1["COLVALUE"] = DBNull.Value;
                    SheetView sheet = GetSheet(Sheets, sheetid);
                    if (sheet != null)
                    {
                        object val = sheet.Cells[row, column].Text;
                        if (val != null)
                        {
                            row1["COLVALUE"] = val;
                        }
                        else
                        {
                            row1["COLVALUE"] = "";
                        }
                    }
                    row1["DATAID"] = DataID;
                    row1["SCUS"] = ClientLoginInfos.ClientLoginInfo.UserName;
                    row1["SCST"] = Cyroto.Client.BizCommon.GetLocalSite();
                    row1["SCTS"] = DateTime.Now;
                    row1["OFMODE"] = xm;
                    row1["OFSHEET"] = sheetid;
                    row1["CELLROW"] = row;
                    row1["CELLCOLUMN"] = column;
                    row1["SCCT"] = 2;
                    double SCAP = 1;
                    try
                    {
                        double v = double.Parse(gridsheetrow[i]["SCAP"].ToString());
                        SCAP = v + 0.0001;
                    }
                    catch { }
                    row1["SCAP"] = SCAP;
                }
            }
            object obj;
            // The rows reach BIZ_CDR_OUTVIEWDATA only when DEBUG.DebugMode is on; otherwise the
            // serialized text saved below is their only copy.
            if (DEBUG.DebugMode)
            {
                obj = DACClient.Update(ds);
            }
            if (OutViewSet != null)
            {
                ds.Merge(OutViewSet);
            }
            string xml = DataSetCoder.Serialize(ds);
            DataUtility.SaveTextData("BIZ_CDR_PRJDATA", "ID", DataID, "OUTVIEWDATA", xml, 10240);
        }

        public static SheetView GetSheet(SheetViewCollection Sheets, string SheetID)
        {
            SheetView result = null;
            for (int i = 0; i < Sheets.Count; i++)
            {
                try
                {
                    string sheetid = cellUtility.GetSheetTagItem(Sheets[i], 0, 0, "@SheetID").Content;
                    if (sheetid == SheetID)
                    {
                        result = Sheets[i];
                        break;
                    }
                }
                catch { }
            }
            return result;
        }

        /// <summary>
        /// Chooses between first save and update by whether a BIZ_CDR_PRJDATA row with this ID
        /// exists; ExcuteScalar must return a string for the row to count as existing. On update
        /// the stored outer grid columns are carried over through GetOutViewSetWithoutCellData,
        /// since SaveOutData rebuilds the rest from the cells.
        /// </summary>
        public static bool SaveSheetData(string UseInstanceID,
            string TempletID,
            SheetViewCollection Sheets, string DataID, string ProjectCode, string DepartmentCode, string CTCode, string PrjSortCode, string UseInstanceText)
        {
            object obj = DACClient.ExcuteScalar(@"select ID from BIZ_CDR_PRJDATA where ID = '" + EscapeSql(DataID) + "'");
            if (obj == null || !(obj is string)) { return FirstSave(UseInstanceID, TempletID, Sheets, DataID, ProjectCode, DepartmentCode, CTCode, PrjSortCode, UseInstanceText); }
            else
            {

                DataSet OutViewSet = GetOutViewSetWithoutCellData(UseInstanceID, TempletID, DataID);
                return SaveSheetDataToFile(TempletID, Sheets, DataID, UseInstanceID, OutViewSet);
            }
        }

        /// <summary>
        /// First save of a sheet record: shows DlgSaveBasic with hidden values for the new
        /// BIZ_CDR_PRJDATA row, whose ID is the caller's DataID. Only when the dialog returns OK
        /// are the sheet values written, together with the dialog's OutViewSet; any other result
        /// returns true without writing sheet data.
        /// </summary>
        private static bool FirstSave(string UseInstanceID, string TempletID, SheetViewCollection Sheets, string DataID, string ProjectCode, string DepartmentCode, string CTCode, string PrjSortCode, string UseInstanceText)
        {
            try
            {
                DlgSaveBasic f = new DlgSaveBasic();
                // For the eight template IDs listed, HaveOtherEditors is switched off; every other
                // template gets true.
                if (TempletID == "64b3b18b-b7c9-489e-b376-8fc0dfc444de" || TempletID == "72d8b1c3-950b-43bf-9a69-02e44d84e21e" || TempletID == "6c569398-1ae4-4b95-a534-c9a8e5f41144"
                    || TempletID == "3ce24a14-d9ab-4535-94db-3869ff89313e" || TempletID == "ff97e4d6-02f1-4a89-b7c6-698651f0cf9a" || TempletID == "5098b439-ee3b-4ef3-a452-0e039f458353"
                    || TempletID == "28e7f274-0d3d-439c-ba8a-4d33bbc46486" ||TempletID == "5bcfea34-48d6-45b7-ba75-d54313ad66f8")
                {
                    f.HaveOtherEditors = false;
                }
                else
                {
                    f.HaveOtherEditors = true;
                }
                
                f.IsRunDialog = true;
                f.LabelWidth = 95;
                f.ColumnControlCount = 4;
                f.TableName = "BIZ_CDR_PRJDATA";
                f.ModeID = TempletID;

                // The grid view here comes from the use-instance ID, while FirstSaveReport takes
                // it from the template ID.
                DataSet ds = GetGridViewSet(UseInstanceID);
                f.GridViewSet = ds;

                StringCollection c = new StringCollection();

                c.AddRange(
                    new string[] { 
                    "DATANAME"
                    });
                f.DisplayColumns = c;

                bool haveAutoValue = false;

                string code = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJDATA", "CODE", "",ref haveAutoValue);

                Hashtable notdisp = new Hashtable();
                notdisp.Add("ID", DataID);
                notdisp.Add("SCUS", ClientLoginInfos.ClientLoginInfo.UserName);
                notdisp.Add("SCST", Cyroto.Client.BizCommon.GetLocalSite());
                notdisp.Add("SCTS", DateTime.Now);
                notdisp.Add("SCSV", 0);
                // NEWDATE is today's date formatted by ToShortDateString under the current
                // culture, whereas FirstSaveReport stores DateTime.Now.
                notdisp.Add("NEWDATE", System.DateTime.Today.ToShortDateString());
                notdisp.Add("PRJMODE", TempletID);
                notdisp.Add("SCPT", UseInstanceID);
                // USECLASS receives the sign level of the current user's role.
                notdisp.Add("USECLASS", Cyroto.Client.BizCommon.GetRoleSignLevel(ClientLoginInfos.ClientLoginInfo.UserRoleCode));
                notdisp.Add("SCCT", 1);
                double SCAP = 1;
                notdisp.Add("SCAP", SCAP);
                notdisp.Add("SCDF", 0);
                notdisp.Add("OFPRJITEM", ProjectCode);
                notdisp.Add("OFDEP", DepartmentCode);
                notdisp.Add("CTNUM", CTCode);
                notdisp.Add("PRJSORT", PrjSortCode);
                notdisp.Add("CODE", code);
                f.NotDispColNameAndValue = notdisp;
                DataTable rowValues = new DataTable();
                rowValues.Columns.Add("ColName", typeof(string));
                rowValues.Columns.Add("DislayText", typeof(string));
                rowValues.Columns.Add("Value", typeof(string));
                DataRow rowValue = rowValues.NewRow();
                rowValue = rowValues.NewRow();
                rowValue["ColName"] = "DATANAME";
                // The record name field is prefilled with UseInstanceText, or with a placeholder
                // prompt when that text is empty.
                if (!string.IsNullOrEmpty(UseInstanceText))
                {
                    rowValue["DislayText"] = rowValue["Value"] = UseInstanceText;
                }
                else
                {
                    rowValue["DislayText"] = rowValue["Value"] = "请填写名称";
                }
                rowValues.Rows.Add(rowValue); 

                DialogResult Resulut = f.ShowDialogEx(rowValues);
                if (Resulut == DialogResult.OK)
                {
                    DataSet OutViewSet = f.OutViewSet;
                    bool SaveSuccess = SaveSheetDataToFile(TempletID, Sheets, DataID, UseInstanceID, OutViewSet);

                    return SaveSuccess;
                }
                return true;
            }
            catch { Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存失败！"); return false; }
        }

        /// <summary>
        /// Same existence check as SaveSheetData, but the record keeps the whole workbook as binary
        /// data in addition to the tagged-cell XML.
        /// </summary>
        public static bool SaveReportData(string UseInstanceID,                
            string TempletID,
            CellControl Cell, string DataID, string ProjectCode, string DepartmentCode, string CTCode, string PrjSortCode, string UseInstanceText)
        {
            object obj = DACClient.ExcuteScalar(@"select ID from BIZ_CDR_PRJDATA where ID = '" + EscapeSql(DataID) + "'");
            if (obj == null || !(obj is string))
            { return FirstSaveReport(UseInstanceID, TempletID, Cell, DataID, ProjectCode, DepartmentCode, CTCode, PrjSortCode, UseInstanceText); }
            else
            {

                DataSet OutViewSet = GetOutViewSetWithoutCellData(UseInstanceID, TempletID, DataID);

                return SaveReportDataToFile(TempletID, Cell,DataID, UseInstanceID, OutViewSet);
            }
        }

        /// <summary>
        /// Saves a report record: the control's binary CellData goes to CONTENT first, and a
        /// failure there returns false at once. Then the row's bookkeeping fields are updated and
        /// the same tagged-cell XML as in SaveSheetDataToFile is built and written through
        /// SaveTextData to the CONTENT column, followed by SaveOutData.
        /// </summary>
        private static bool SaveReportDataToFile(string TempletID, CellControl Cells, string DataID, string UseInstanceID, DataSet OutViewSet)
        {
            int su = DataUtility.SaveBinaryData("BIZ_CDR_PRJDATA", "", DataID, "CONTENT", Cells.CellData, 10240);
            if (su == 1)
            {
            }
            else { Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存失败！"); return false; }
            SheetViewCollection Sheets = Cells.Cell.Sheets;
            string q = "SELECT ID,SCCT,SCTS, SCAP FROM  BIZ_CDR_PRJDATA WHERE ID ='" + EscapeSql(DataID) + "' ";
            string dllName = "Cyroto.BO.LoginBO.dll";
            string methodName = "GetDataTable";
            DataTable dt = Cyroto.Services.Agent.CallService(dllName, methodName, new object[] { q }) as DataTable;
            if (dt == null) return false;
            if (dt.Rows.Count == 0) { return false; }
            dt.Rows[0]["SCCT"] = 2;
            dt.Rows[0]["SCTS"] = DateTime.Now;
            double SCAP = 1;
            try
            {
                double v = double.Parse(dt.Rows[0]["SCAP"].ToString());
                SCAP = v + 0.0001;
                dt.Rows[0]["SCAP"] = SCAP;
            }
            catch { }
            dllName = "Cyroto.BO.LoginBO.dll";
            methodName = "Update";
            object obj = Cyroto.Services.Agent.CallService(dllName, methodName, new object[] { dt });
            string ID = DataID;
            string colname = "";
            string rowname = "";
            string value = "";
            XmlDocument xmlDoc = new XmlDocument();
            string sd = "<?xml version = \"1.0\" encoding = \"utf-8\" ?>";
            sd += "<DataRoot></DataRoot>";
            xmlDoc.LoadXml(sd);
            XmlElement root = xmlDoc.DocumentElement;
            try
            {
                foreach (SheetView sheet in Sheets)
                {
                    string sheetID = "";
                    try
                    {
                        sheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                        if (string.IsNullOrEmpty(sheetID))
                        {
                            continue;
                        }

                    }
                    catch { continue; }
                    // A sheet the user may not modify ends the loop, so it and all later sheets
                    // keep their previously stored values in the XML.
                    if (!CanModifySheet(sheetID, DataID))
                    {
                        KeepStoredSheets(xmlDoc, DataID);
                        break;
                    }
                    string sheetName = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID").Content;
                    XmlElement idChiled = xmlDoc.CreateElement("OFSHEET");
                    idChiled.SetAttribute("Value", sheetName);
                    root.AppendChild(idChiled);

                    TagerStruct[] marks = cellUtility.GetSheeTagItems(sheet);

                    foreach (TagerStruct item in marks)
                    {
                        if (sheet.RowCount <= item.X || sheet.ColumnCount <= item.Y || item.X < 0|| item.Y < 0)
                        { continue; }
                        // As in SaveSheetDataToFile, every in-range tagged cell with a non-null
                        // value gets a DATAITEM, and only the listed types fill in its attributes.
                        if (sheet.Cells[item.X, item.Y].Value != null)
                        {
                            XmlElement nameChiled = xmlDoc.CreateElement("DATAITEM");
                            idChiled.AppendChild(nameChiled);

                            rowname = item.X.ToString();
                            colname = item.Y.ToString();
                            if (item.TypeFlag.ToLower() == "@datazone" || item.TypeFlag.ToLower() == "subscript" || item.TypeFlag.ToLower() == "@subscript" || item.TypeFlag.ToUpper() == "@TBLCOL" || item.TypeFlag.ToUpper() == "@TBLCOLDESC" || item.TypeFlag.ToLower() == "@sign")
                            {
                                value = sheet.Cells[item.X, item.Y].Value.ToString();
                                nameChiled.SetAttribute("X", rowname);
                                nameChiled.SetAttribute("Y", colname);
                                nameChiled.SetAttribute("CONTENTTYPE", item.TypeFlag);
                                nameChiled.SetAttribute("CONTENT", value);

                            }
                            else if (item.TypeFlag.ToLower() == "@image")
                            {
                                Byte[] bytes;
                                if (sheet.Cells[item.X, item.Y].Value is Byte[])
                                {
                                    bytes = sheet.Cells[item.X, item.Y].Value as byte[];
                                    if (bytes != null)
                                    {
                                        value = Convert.ToBase64String(bytes);
                                        nameChiled.SetAttribute("X", rowname);
                                        nameChiled.SetAttribute("Y", colname);
                                        nameChiled.SetAttribute("CONTENTTYPE", item.TypeFlag);
                                        nameChiled.SetAttribute("CONTENT", value);
                                    }
                                }
                                // An Image value is encoded as JPEG before Base64, so it reloads
                                // as JPEG bytes.
                                if (sheet.Cells[item.X, item.Y].Value is System.Drawing.Image)
                                {
                                    Image im = sheet.Cells[item.X, item.Y].Value as Image;
                                    if (im != null)
                                    {
                                        bytes = Images.SaveImage(im, System.Drawing.Imaging.ImageFormat.Jpeg);
                                        value = Convert.ToBase64String(bytes);
                                        nameChiled.SetAttribute("X", rowname);
                                        nameChiled.SetAttribute("Y", colname);
                                        nameChiled.SetAttribute("CONTENTTYPE", item.TypeFlag);
                                        nameChiled.SetAttribute("CONTENT", value);
                                    }
                                }

                            }
                            else
                            {
                            }
                        }
                    }
                }
                int su1 = DataUtility.SaveTextData("BIZ_CDR_PRJDATA", "", DataID, "CONTENT", xmlDoc.InnerXml, 10240);
                if (su1 == 1)
                {
                    SaveOutData(TempletID, DataID, Cells.Cell.Sheets, UseInstanceID, OutViewSet);
                    MessageBox.Show("保存成功！", "提示 ");
                    return true;
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存失败！"); return false;
                }
            }
            catch (Exception ex) { return false; }
        }

        /// <summary>
        /// First save of a report record. It differs from FirstSave by taking the grid view from
        /// BizCommon.GetGridViewSet(TempletID), by not setting HaveOtherEditors, by storing NEWDATE
        /// as DateTime.Now and by writing OTHER. Any dialog result other than OK returns true
        /// without writing.
        /// </summary>
        private static bool FirstSaveReport(string UseInstanceID, string TempletID, CellControl Cell, string DataID, string ProjectCode, string DepartmentCode, string CTCode, string PrjSortCode, string UseInstanceText)
        {
            try
            {
                DlgSaveBasic f = new DlgSaveBasic();
                f.IsRunDialog = true;
                f.LabelWidth = 95;
                f.ColumnControlCount = 4;
                f.TableName = "BIZ_CDR_PRJDATA";
                f.ModeID = TempletID;

                DataSet ds = BizCommon.GetGridViewSet(TempletID);
                f.GridViewSet = ds;

                StringCollection c = new StringCollection();

                c.AddRange(
                    new string[] { 
                    "DATANAME"
                    });
                f.DisplayColumns = c;

                bool haveAutoValue = false;
                string code = BizCommon.GetCodeColNextCode("BIZ_CDR_PRJDATA", "CODE", "",ref haveAutoValue);

                Hashtable notdisp = new Hashtable();
                notdisp.Add("ID", DataID);
                notdisp.Add("SCUS", ClientLoginInfos.ClientLoginInfo.UserName);
                notdisp.Add("SCST", Cyroto.Client.BizCommon.GetLocalSite());
                notdisp.Add("SCTS", DateTime.Now);
                notdisp.Add("SCSV", 0);
                notdisp.Add("NEWDATE", System.DateTime.Now);
                notdisp.Add("PRJMODE", TempletID);
                notdisp.Add("SCPT", UseInstanceID);
                notdisp.Add("USECLASS", Cyroto.Client.BizCommon.GetRoleSignLevel(ClientLoginInfos.ClientLoginInfo.UserRoleCode));
                notdisp.Add("SCCT", 1);
                double SCAP = 1;
                notdisp.Add("SCAP", SCAP);
                notdisp.Add("SCDF", 0);
                notdisp.Add("OTHER", "1");//生成的是报表
                notdisp.Add("OFPRJITEM", ProjectCode);
                notdisp.Add("OFDEP", DepartmentCode);
                notdisp.Add("CTNUM", CTCode);
                notdisp.Add("PRJSORT", PrjSortCode);
                notdisp.Add("CODE", code);
                f.NotDispColNameAndValue = notdisp;

                DataTable rowValues = new DataTable();
                rowValues.Columns.Add("ColName", typeof(string));
                rowValues.Columns.Add("DislayText", typeof(string));
                rowValues.Columns.Add("Value", typeof(string));
                DataRow rowValue = rowValues.NewRow();
                rowValue = rowValues.NewRow();
                rowValue["ColName"] = "DATANAME";
                if (!string.IsNullOrEmpty(UseInstanceText))
                {
                    rowValue["DislayText"] = rowValue["Value"] = UseInstanceText;
                }
                else
                {
                    rowValue["DislayText"] = rowValue["Value"] = "请填写名称";
                }
                rowValues.Rows.Add(rowValue);
                
                DialogResult Resulut = f.ShowDialogEx(rowValues);
                if (Resulut == DialogResult.OK)
                {
                    DataSet OutViewSet = f.OutViewSet;

                    bool SaveSuccess = SaveReportDataToFile(TempletID, Cell, DataID, UseInstanceID, OutViewSet);

                    return SaveSuccess;
                }
                return true;
            }
            catch { Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存失败！"); return false; }
        }
        /// <summary>
        /// Loads a report's binary CONTENT into the control, replacing all its sheets; null data
        /// leaves the control as it was, and a failure shows a warning.
        /// </summary>
        public static void OpenReprotData(CellControl Cell, string DataID)
        {
            try
            {
                ToolTipUtility.ShowTip("正在读取数据，请稍候...");

                byte[] Data = DataUtility.GetBinaryData("BIZ_CDR_PRJDATA", "ID", DataID, "CONTENT", 10240);
                if (Data == null)
                { ToolTipUtility.CloseTip(); return; }
                ToolTipUtility.ShowTip("正在打开数据，请稍候...");

                Cell.CellData = Data;
                ToolTipUtility.CloseTip();
            }
            catch 
            {
                ToolTipUtility.CloseTip();
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("打开报表失败！"); return; 
            }
        }

        /// <summary>
        /// Decides from the record's sign rows whether the current user may change a sheet. A
        /// record with no sign rows at all is always modifiable; otherwise the highest SIGNCLAS on
        /// this sheet is compared with the user's sign level. Example: levels 1 and 3 on the sheet
        /// with user level 2 gives 3 &gt; 2, so false; a sheet without sign rows yields -1 and
        /// passes for any user level of -1 or more.
        /// </summary>
        public static bool CanModifySheet(string SheetID, string DataID)
        {
            string q = "select OFSHEET,SIGNCLAS,SIGNATORY,CELLROW,CELLCOLUMN from BIZ_CDR_DATASIGN where OFDATA ='" + EscapeSql(DataID) + "'";
            DataTable dt = DACClient.GetDataTable(q);
            if (dt == null || dt.Rows.Count == 0) return true;
            DataRow[] rows = dt.Select("OFSHEET='" + SheetID + "'");
            int maxLevel = MaxSignLevel(rows);
            int UserLevel = Cyroto.Client.BizCommon.GetUserSignLevel(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName);
            if (maxLevel > UserLevel) //保密级别大于用户最大级别
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns -1 for an empty set; SIGNCLAS must parse as an integer, otherwise int.Parse
        /// throws, including for DBNull, which turns into "".
        /// </summary>
        private static int MaxSignLevel(DataRow[] rows)
        {
            int maxLevel = -1;
            foreach (DataRow row in rows)
            {
                int level = int.Parse( row["SIGNCLAS"].ToString());
                if (maxLevel < level) { maxLevel = level; }
            }
            return maxLevel;
        }

        public static void AddRefrenceZone(SheetView Sheet)
        {
            DlgAddExpression f = new DlgAddExpression();
            if (f.ShowDialog() == DialogResult.Cancel) return;
            if (!string.IsNullOrEmpty(f.DictXmL))
            {
                int st, sc, r, c;
                GetSelection(Sheet, out st, out sc, out r, out c);
                for (int i = st; i < st + r; i++)
                {
                    for (int j = sc; j < sc + c; j++)
                    {
                        cellUtility.AddSheetTagItem(Sheet, i, j, "@RefExpression", f.DictXmL);
                        Sheet.Cells[i, j].Note = "已设计参照";
                        RefCellType nrc = new RefCellType();
                        Sheet.Cells[i, j].CellType = nrc;
                    }
                }
            }
        }
        /// <summary>
        /// Removes the tag and the note over the selection but leaves the RefCellType in place;
        /// DeleteSpecialCell is the method that resets cell types.
        /// </summary>
        public static void DeleteRefrenceZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.RemoveSheetTagItem(Sheet, i, j, "@RefExpression");
                    Sheet.Cells[i, j].Note = "";
                }
            }

        }
        public static void DeleteXMLSubScriptZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.RemoveSheetTagItem(Sheet, i, j, "@SubScript");
                }
            }
        }
        /// <summary>
        /// Tags every selected cell with content "1"; e.g. rows 2-4 by columns 1-2 gives six tags,
        /// and a whole-column selection tags every row of that column.
        /// </summary>
        public static void AddXMLSubScriptZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.AddSheetTagItem(Sheet, i, j, "@SubScript", "1");
                }
            }
        }

        public static void AddChartZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.AddSheetTagItem(Sheet, i, j, "@Chart", "1");
                }
            }
        }
        public static void DeleteChartZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.RemoveSheetTagItem(Sheet, i, j, "@Chart");
                }
            }
        }
        /// <summary>
        /// Turns on sheet protection and locks each selected cell, so sign cells cannot be edited
        /// by hand while protection stays on; data loading still writes them through code.
        /// </summary>
        public static void AddSignZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.AddSheetTagItem(Sheet, i, j, "@Sign", "1");
                    Sheet.Protect = true;
                    Sheet.Cells[i, j].Locked = true;
                }
            }
        }
        /// <summary>
        /// Unlocks the cells and removes the tag but leaves sheet protection on, so other locked
        /// cells stay read-only.
        /// </summary>
        public static void DeleteSignZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.RemoveSheetTagItem(Sheet, i, j, "@Sign");
                    Sheet.Cells[i, j].Locked = false;
                }
            }
        }
        public static void AddDataZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.AddSheetTagItem(Sheet, i, j, "@DataZone", "1");
                }
            }
        }
        public static void DeleteDataZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.RemoveSheetTagItem(Sheet, i, j, "@DataZone");
                }
            }
        }
        public static void AddImageZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.AddSheetTagItem(Sheet, i, j, "@Image", "1");
                }
            }
        }
        public static void DeleteImageZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.RemoveSheetTagItem(Sheet, i, j, "@Image");
                }
            }
        }
        /// <summary>
        /// Removes every tag type from every cell of the selection, but leaves notes, lock state
        /// and cell types as they are.
        /// </summary>
        public static void DeleteAllMark(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.RemoveSheetTagItems(Sheet, i, j);
                }
            }
        }
        public static void AddColumnZone(SheetView Sheet,string ColumnName,string ColumnDescription)
        {
            int st = Sheet.ActiveRowIndex;
            int sc = Sheet.ActiveColumnIndex;
            cellUtility.AddSheetTagItem(Sheet, st, sc, "@TBLCOL", ColumnName);
            cellUtility.AddSheetTagItem(Sheet, st, sc, "@TBLCOLDESC", ColumnDescription);
            Sheet.Cells[st, sc].Note = ColumnDescription;
        }
        /// <summary>
        /// Works over the whole selection, removing both column tags and clearing the note on each
        /// cell.
        /// </summary>
        public static void DeleteColumnZone(SheetView Sheet)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.RemoveSheetTagItem(Sheet, i, j, "@TBLCOL");
                    cellUtility.RemoveSheetTagItem(Sheet, i, j, "@TBLCOLDESC");
                    Sheet.Cells[i, j].Note = "";
                }
            }
        }

        public static void AddSuperAction(SheetView Sheet)
        {
            try
            {
                DataTable dt = new DataTable("t");
                dt.Columns.Add("sSql");
                dt.Columns.Add("BeginCell");
                dt.Columns.Add("RowCount");
                dt.Columns.Add("EndCol");
                dt.Columns.Add("GroupFieldName");
                dt.Columns.Add("Para", Type.GetType("System.Byte[]"));
                DataRow dr = cellUtility.GetSheetTagItem(Sheet,"@SuperAction");
                if (dr== null) dr = dt.NewRow();
                Cyroto.Client.BizUI.CellDialogs.ZhanYB.frmSuperAction f = new Cyroto.Client.BizUI.CellDialogs.ZhanYB.frmSuperAction(dr);
                f.ShowDialog();
                if (f.DialogResult == DialogResult.OK)
                {
                    cellUtility.AddSheetTagItem(Sheet,dr,"@SuperAction");
                }
            }
            catch (Exception ex)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(ex.Message);
            }
        }
        public static void DeleteSuperAction(SheetView Sheet)
        {
            try
            {
                cellUtility.RemoveSheetTagItem(Sheet, "@SuperAction");
            }
            catch (Exception ex)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(ex.Message);
            }
        }

        public static void AddSpecialTimeCell(SheetView Sheet)
        {
            // Keys, Values and Samples are parallel arrays of 15 entries: index i in each
            // describes the same format, the Values entry being what is stored in the tag and used
            // as FormatString.
            SpecialTimeCell f = new SpecialTimeCell();
            f.Keys = new string[]{
                    @"[年]-[月]-[日]",
                    @"[年]年[月]月[日]日",
                    @"[年]-[月]-[日] [小时]:[分钟]:[秒]",
                    @"[年]年[月]月[日] [小时]点[分钟]分[秒]秒",
                    @"[年]-[月]-[日]日 [小时]:[分钟]",
                    @"[年]年[月]月[日]日 [小时]点[分钟]分",
                    @"[年].[月].[日]",
                    @"[年].[月].[日] [小时]:[分钟]",
                    @"[小时]:[分钟]:[秒]",
                    @"[小时]点[分钟]分[秒]秒",
                    @"[小时]:[分钟]",
                    @"[小时]点[分钟]分",
                    @"[小时]小时[分钟]分",
                    @"[小时]小时[分钟]分[秒]秒",
                    @"[分钟]分[秒]秒"
                };
            f.Values = new string[]{
                    "ShortDate",
                    "LongDate",
                    "ShortDateTime",
                    "LongDateTime",
                    "ShortDateTimeNoSecond",
                    "LongDateTimeNoSecond",
                    "ShortDateDot",
                    "LongDateTimeDotNoSecond",
                     "OnlyTime",
                     "LongOnlyTime",
                     "OnlyTimeNoSecond",
                     "LongOnlyTimeNoSecond",
                     "LongOnlyTimeSpan",
                     "LongOnlyTimeSpanWithSecond",
                     "LongOnlyTimeSpanNoHour"
                };
            f.Samples = new string[]{
                    @"2008-1-1",
                    @"2008年1月1日",
                    @"2008-1-1 1:1:1",
                    @"2008年1月1日 1点1分1秒",
                    @"2008-1-1 1:1",
                    @"2008年1月1日 1点1分",
                    @"2008.1.1",
                    @"2008.1.1 1:1",
                    @"1:1:1",
                    @"1点1分1秒",
                    @"1:1",
                    @"1点1分",
                    @"1小时1分",
                    @"1小时1分1秒［如果小时为0，则1分1秒］",
                    @"100分1秒［把小数转转为分钟］",
                };

             f.BindData();
             // The active cell's current format, when tagged, is preselected in the dialog.
             string currentFormat = cellUtility.GetSheetTagItemContent(Sheet, Sheet.ActiveRowIndex, Sheet.ActiveColumnIndex, "@SPECIALTIMECELL");
             if (currentFormat != "")
             {
                 f.Value = currentFormat;
             }
            f.ShowDialog();
            if (f.DialogResult != System.Windows.Forms.DialogResult.OK)
            { return; }
            
            // Every selected cell gets its own tag so ReadSpecialCells can rebuild the type per
            // cell, while one cell type object is applied to the whole block here.
            CellRange r = SelectionRange(Sheet);
            for (int i = 0; i < r.RowCount; i++)
            {
                for (int j = 0; j < r.ColumnCount; j++)
                { 
                    cellUtility.AddSheetTagItem(Sheet, r.Row + i, r.Column + j, "@SPECIALTIMECELL", f.Value);
                }
            }

            SpecialTimeCellType tp = new SpecialTimeCellType();
            tp.FormatString = f.Value;

            Cell selectedCells = SelectionCells(Sheet);
            selectedCells.CellType = tp;

        }
        /// <summary>
        /// Edits a drop-down list for the selection. An existing list is read from the active
        /// cell's tag, and after OK the items are joined with "\r\n", stored as a tag on every
        /// selected cell and applied as a SpecialComboBoxCellType.
        /// </summary>
        public static void AddSpecialDownListCell(SheetView Sheet)
        {
            string Marker = "@SPECIALDOWNLISTCELL";

            DownListDialog f = new DownListDialog();
            string existingItems = cellUtility.GetSheetTagItemContent(Sheet, Sheet.ActiveRowIndex, Sheet.ActiveColumnIndex, Marker);
            if (existingItems != "")
            {
                string[] list = Spliter.SplitString(existingItems, "\r\n");
                f.Values = list;
                if (Sheet.ActiveCell.Text != null)
                {
                    f.Value = Sheet.ActiveCell.Text;
                }
            }
            f.ShowDialog();
            if (f.DialogResult != System.Windows.Forms.DialogResult.OK)
            { return; }

            string[] values = f.Values;
            string expre = "";
            for (int i = 0; i < values.Length; i++)
            {
                expre += values[i] + "\r\n";
            }
            // TrimEnd removes any trailing '\r' or '\n' characters, e.g. items A and B give
            // "A\r\nB\r\n", which becomes "A\r\nB"; a trailing empty item is lost the same way.
            expre = expre.TrimEnd("\r\n".ToCharArray());
            

            CellRange r = SelectionRange(Sheet);
            for (int i = 0; i < r.RowCount; i++)
            {
                for (int j = 0; j < r.ColumnCount; j++)
                {
                    cellUtility.AddSheetTagItem(Sheet, r.Row + i, r.Column + j, Marker, expre);
                }
            }

            SpecialComboBoxCellType tp = new SpecialComboBoxCellType();
            tp.Items = values;

            Cell selectedCells = SelectionCells(Sheet);
            selectedCells.CellType = tp;

        }
        /// <summary>
        /// Sums column widths over the cell's ColumnSpan and row heights over its RowSpan, e.g. a
        /// cell spanning two columns of widths 60 and 40 gives width 100. An unmerged cell has
        /// spans of 1 and returns its own size.
        /// </summary>
        public static SizeF GetCellBound(SheetView Sheet,int RowIndex,int ColumnIndex)
        {
            int columnSpan = Sheet.Cells[RowIndex, ColumnIndex].ColumnSpan;
            float width = 0;
            for (int i = 0; i < columnSpan; i++)
            {
                width += Sheet.Columns[ColumnIndex + i].Width;
            }
            int rowSpan = Sheet.Cells[RowIndex, ColumnIndex].RowSpan;
            float height = 0;
            for (int i = 0; i < rowSpan; i++)
            {
                height += Sheet.Rows[RowIndex + i].Height;
            }
            return new SizeF(width, height);
        }

        public static void AddSpecialChartCell(SheetView Sheet)
        {
            try
            {
                Cell c = Sheet.ActiveCell;
                SizeF v = GetCellBound(Sheet, Sheet.ActiveRowIndex, Sheet.ActiveColumnIndex);
                if (c.CellType is ChartTypeNew)
                {

                    ChartTypeNew ch = c.CellType as ChartTypeNew;
                    ch.chartForm.PictureWidth = (int)v.Width;
                    ch.chartForm.PictureHeight = (int)v.Height;
                    DialogResult r = ch.chartForm.ShowDesignForm();
                    if (r != System.Windows.Forms.DialogResult.OK) { return; }
                    // Removing the handler before adding it keeps at most one subscription per
                    // sheet, since the handler is a static method and -= matches the same
                    // delegate.
                    Sheet.CellChanged -= new FarPoint.Win.Spread.SheetViewEventHandler(Sheet_CellChanged);
                    Sheet.CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(Sheet_CellChanged);

                    string seralizeStr = ch.chartForm.GetSerializeXML();
                    cellUtility.AddSheetTagItem(Sheet, c.Row.Index, c.Column.Index, "@CHARTWIZARD", seralizeStr);
                }
                else
                {
                    ChartTypeNew ch = new ChartTypeNew(Sheet);
                    ch.chartForm.PictureWidth = (int)v.Width;
                    ch.chartForm.PictureHeight = (int)v.Height;
                    DialogResult r = ch.chartForm.ShowDesignForm();
                    if (r != System.Windows.Forms.DialogResult.OK) { return; }
                    Sheet.CellChanged -= new FarPoint.Win.Spread.SheetViewEventHandler(Sheet_CellChanged);
                    Sheet.CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(Sheet_CellChanged);

                    // A cancelled designer returns before this point, so the cell's type stays
                    // unchanged.
                    c.CellType = ch; 
                    string seralizeStr = ch.chartForm.GetSerializeXML();
                    cellUtility.AddSheetTagItem(Sheet, c.Row.Index, c.Column.Index, "@CHARTWIZARD", seralizeStr);
                }
            }
            catch (Exception ex)
            {
                Cyroto.Client.BizUI.CellDialogs.ZhanYB.Public.WarningMsg(ex.Message);
            }
        }

        /// <summary>
        /// Re-visits every chart cell of the changed sheet through RefreshCell after any cell
        /// change.
        /// </summary>
        private static void Sheet_CellChanged(object sender, SheetViewEventArgs e)
        {
            SheetView sheet = sender as SheetView;
            if (sheet == null) { return; }
            RefreshCell(sheet);
        }

        /// <summary>
        /// Removes the time, drop-down and chart tags over the selection, leaving other marks, and
        /// resets all those cells to the default type, undoing any special cell kind at once.
        /// </summary>
        public static void DeleteSpecialCell(SheetView Sheet)
        {
            CellRange r = SelectionRange(Sheet);
            for (int i = 0; i < r.RowCount; i++)
            {
                for (int j = 0; j < r.ColumnCount; j++)
                {
                    cellUtility.RemoveSheetTagItem(Sheet, r.Row + i, r.Column + j, "@SPECIALTIMECELL");
                    cellUtility.RemoveSheetTagItem(Sheet, r.Row + i, r.Column + j, "@SPECIALDOWNLISTCELL");
                    cellUtility.RemoveSheetTagItem(Sheet, r.Row + i, r.Column + j, "@CHARTWIZARD");
                }
            }
            Cell selectedCells = SelectionCells(Sheet);
            selectedCells.CellType = null; ;
        }

        /// <summary>
        /// Rebuilds custom cell types from their tags in this fixed order; called right after
        /// stored bytes are loaded.
        /// </summary>
        public static void ReadSpecialCells(SheetView sheet)
        {
            ReadSpecialCells(sheet, "@SPECIALTIMECELL");
            ReadSpecialCells(sheet, "@SPECIALDOWNLISTCELL");
            ReadSpecialCells(sheet, "@RefExpression");
            ReadSpecialCells(sheet, "@CHARTWIZARD");
        }

        /// <summary>
        /// For each tag of the given kind with content, builds the matching cell type at the tagged
        /// cell: a time format, a list split on "\r\n" (e.g. "A\r\nB" gives items A and B), a name
        /// reference, or a chart. Tag names are compared case-insensitively, and a failure on one
        /// cell is ignored so the rest are still built.
        /// </summary>
        public static void ReadSpecialCells(SheetView sheet, string Tager)
        {

            TagerStruct[] its = cellUtility.GetSheeTagItems(sheet, Tager);
            for (int i = 0; i < its.Length; i++)
            {
                if (string.IsNullOrEmpty(its[i].Content)) { continue; }
                int row = its[i].X;
                int column = its[i].Y;
                string content = its[i].Content;

                try
                {
                    if (Tager.ToUpper() == "@SPECIALTIMECELL")
                    {
                        SpecialTimeCellType tp = new SpecialTimeCellType();
                        tp.FormatString = content;
                        sheet.Cells[row, column].CellType = tp;
                    }
                    if (Tager.ToUpper() == "@SPECIALDOWNLISTCELL")
                    {
                        string[] list = Spliter.SplitString(content, "\r\n");

                        SpecialComboBoxCellType tp = new SpecialComboBoxCellType();
                        tp.Items = list;

                        sheet.Cells[row, column].CellType = tp;
                    }
                    if (Tager.ToLower() == "@refexpression")
                    {
                        if (!string.IsNullOrEmpty(content))
                        {
                            RefCellType i1 = new RefCellType();
                            i1.RefExpression = content;
                            sheet.Cells[row, column].CellType = i1;
                        }
                    }

                    if (Tager.ToUpper() == "@CHARTWIZARD")
                    {
                        // An existing chart keeps its object: its sheet link is restored when
                        // missing and its state reloaded without redrawing. A new chart is
                        // created, deserialized, assigned and given the CellChanged handler as in
                        // AddSpecialChartCell. Both paths leave IsReDraw false until UnLockChart.
                        if (sheet.Cells[row, column].CellType != null && sheet.Cells[row, column].CellType is ChartTypeNew)
                        {
                            ChartTypeNew ch = sheet.Cells[row, column].CellType as ChartTypeNew;
                            if (ch.sheet == null)
                            {
                                ch.sheet = sheet;
                            }
                            ch.chartForm.IsReDraw = false;
                            ch.chartForm.DeserializeNotRedraw(content);
                        }
                        else if (!string.IsNullOrEmpty(content))
                        {
                            ChartTypeNew ch = new ChartTypeNew(sheet);
                            ch.chartForm.IsReDraw = false;
                            ch.chartForm.Deserialize(content);
                            sheet.Cells[row, column].CellType = ch;
                            sheet.CellChanged -= new FarPoint.Win.Spread.SheetViewEventHandler(Sheet_CellChanged);
                            sheet.CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(Sheet_CellChanged);
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Single-cell form of ReadSpecialCells, rebuilding whichever of the four special types is
        /// tagged at (x,y).
        /// </summary>
        public static void ReadSpecialCells(SheetView sheet, int x, int y)
        {
            ReadSpecialCells(sheet, "@SPECIALTIMECELL", x, y);
            ReadSpecialCells(sheet, "@SPECIALDOWNLISTCELL", x, y);
            ReadSpecialCells(sheet, "@RefExpression", x, y);
            ReadSpecialCells(sheet, "@CHARTWIZARD", x, y);
        }

        /// <summary>
        /// Looks up only the tag at (x,y); a missing tag or empty content leaves the cell
        /// untouched, and otherwise the same rules as the sheet-wide overload apply.
        /// </summary>
        public static void ReadSpecialCells(SheetView sheet, string Tager, int x, int y)
        {
            TagerStruct it = cellUtility.GetSheetTagItem(sheet, x, y, Tager);

            if (string.IsNullOrEmpty(it.Content)) { return; }
            string content = it.Content;

            try
            {
                if (Tager.ToUpper() == "@SPECIALTIMECELL")
                {
                    SpecialTimeCellType tp = new SpecialTimeCellType();
                    tp.FormatString = content;
                    sheet.Cells[x, y].CellType = tp;
                }
                if (Tager.ToUpper() == "@SPECIALDOWNLISTCELL")
                {
                    string[] list = Spliter.SplitString(content, "\r\n");

                    SpecialComboBoxCellType tp = new SpecialComboBoxCellType();
                    tp.Items = list;

                    sheet.Cells[x, y].CellType = tp;
                }
                if (Tager.ToLower() == "@refexpression")
                {
                    if (!string.IsNullOrEmpty(content))
                    {
                        RefCellType i1 = new RefCellType();
                        i1.RefExpression = content;
                        sheet.Cells[x, y].CellType = i1;
                    }
                }

                if (Tager.ToUpper() == "@CHARTWIZARD")
                {
                    if (sheet.Cells[x, y].CellType != null && sheet.Cells[x, y].CellType is ChartTypeNew)
                    {
                        ChartTypeNew ch = sheet.Cells[x, y].CellType as ChartTypeNew;
                        if (ch.sheet == null)
                        {
                            ch.sheet = sheet;
                        }
                        ch.chartForm.IsReDraw = false;
                        ch.chartForm.DeserializeNotRedraw(content);
                    }
                    else if (!string.IsNullOrEmpty(content))
                    {
                        ChartTypeNew ch = new ChartTypeNew(sheet);
                        ch.chartForm.IsReDraw = false;
                        ch.chartForm.Deserialize(content);
                        sheet.Cells[x, y].CellType = ch;
                        sheet.CellChanged -= new FarPoint.Win.Spread.SheetViewEventHandler(Sheet_CellChanged);
                        sheet.CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(Sheet_CellChanged);
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Tags every cell of the normalized selection with any tag type and content the caller
        /// supplies.
        /// </summary>
        public static void AddSpecialZone(SheetView Sheet, string TypeFlag, string Content)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.AddSheetTagItem(Sheet, i, j, TypeFlag, Content);
                }
            }
        }

        /// <summary>
        /// Tags only the active cell, ignoring the rest of the selection.
        /// </summary>
        public static void AddSpecialZoneInFirstCell(SheetView Sheet, string TypeFlag, string Content)
        {
            cellUtility.AddSheetTagItem(Sheet, Sheet.ActiveRowIndex, Sheet.ActiveColumnIndex, TypeFlag, Content);
        }

        public static TagerStruct[] GetMarkers(SheetView Sheet, string TypeFlag)
        {
            return cellUtility.GetSheeTagItems(Sheet, TypeFlag);
        }

        /// <summary>
        /// Removes the given tag type over the selection, leaving other tags on the same cells.
        /// </summary>
        public static void DeleteSpecialZone(SheetView Sheet, string TypeFlag)
        {
            int st, sc, r, c;
            GetSelection(Sheet, out st, out sc, out r, out c);
            for (int i = st; i < st + r; i++)
            {
                for (int j = sc; j < sc + c; j++)
                {
                    cellUtility.RemoveSheetTagItem(Sheet, i, j, TypeFlag);
                }
            }
        }
        public static void DeleteSpecialZone(SheetView Sheet, string TypeFlag, int x, int y)
        {
            cellUtility.RemoveSheetTagItem(Sheet, x, y, TypeFlag);
        }

        /// <summary>
        /// Reports whether the active cell carries the tag; relies on GetSheetTagItem returning an
        /// item with an empty TypeFlag when the tag is absent.
        /// </summary>
        public static bool HaveMark(SheetView Sheet, string Mark)
        {
            int st = Sheet.ActiveRowIndex;
            int sc = Sheet.ActiveColumnIndex;
            if (!string.IsNullOrEmpty(cellUtility.GetSheetTagItem(Sheet, st, sc, Mark).TypeFlag)) { return true; }
            return false;
        }
        public static bool HaveMark(SheetView Sheet,int x, int y, string Mark)
        {
            if (!string.IsNullOrEmpty(cellUtility.GetSheetTagItem(Sheet, x, y, Mark).TypeFlag)) { return true; }
            return false;
        }

        /// <summary>
        /// Opens one record in the separate data editor executable in the startup folder. A running
        /// copy is reused by messaging it through a cached form; otherwise, or when the running
        /// copy uses too much memory, a new process is started with the request on its command
        /// line. All errors are swallowed after closing the tip.
        /// </summary>
        public static void OpenData(string DataID)
        {
            try
            {
                string xmName = "63B5B22C-2063-4079-A238-913B5AA35BF1";
                // Nothing happens unless the cache holds a form under this key, since messages to
                // a running editor go through that form.
                if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(xmName))
                {
                    return;
                }
                ToolTipUtility.ShowTip("正在检查数据，请稍候...");
                #region 查找进程
                bool findRunning = false; Process compareProcess = null;
                Process[] ps = System.Diagnostics.Process.GetProcesses();
                string pName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "RailwayDataEditor.exe");
                string allname = "";
                // Processes are scanned from last to first; a match needs both the process name
                // and the full executable path under StartupPath, compared case-insensitively, so
                // a copy elsewhere is ignored. Reading a name or MainModule can throw for processes
                // this one may not inspect or that have ended since the list was taken (Mono reads them
                // live), and those are skipped.
                for (int i = ps.Length - 1; i >= 0; i--)
                {
                    try
                    {
                        allname += ps[i].StartInfo.FileName + ps[i].ProcessName + "\r\n";
                        if (ps[i].ProcessName.ToLower() == "railwaydataeditor.exe" || ps[i].ProcessName.ToLower() == "railwaydataeditor")
                        {
                            if (ps[i].MainModule.FileName.ToLower() == pName.ToLower())
                            {
                                findRunning = true; compareProcess = ps[i]; break;
                            }
                        }
                    }
                    catch { }
                }
                if (findRunning && compareProcess != null)
                {
                    // Working set plus private bytes above 250 * 1024 * 1024 = 262,144,000 bytes
                    // kills the running editor so a new one is started; e.g. 150 plus 120 units of
                    // 1024*1024 bytes gives 270 and exceeds the limit.
                    long allmemory = compareProcess.WorkingSet64 + compareProcess.PrivateMemorySize64;
                    if (allmemory > 250 * 1024 * 1024)
                    {
                        ToolTipUtility.ShowTip("正在释放内存，请稍候...");
                        compareProcess.Kill(); compareProcess = null;
                        findRunning = false;
                    }
                }
                #endregion

                RuntimeMessage run = new RuntimeMessage();
                run.MsgStr = DataID;
                run.TypeFlag = "@OPEN";
                run.ClientConfig = ClientLoginInfos.ClientLoginInfo;

                if (!findRunning || compareProcess == null)
                {
                    #region 创建进程
                    ToolTipUtility.ShowTip("正在打开程序界面，请稍候...");
                    // The message is serialized, Base64-encoded and passed as the second quoted
                    // argument after "OPEN"; Base64 has no spaces or quotes, so plain quoting
                    // keeps it one argument.
                    byte[] ser = Serialize.SerializeToBytes(run);
                    string sernew = Convert.ToBase64String(ser);

                    string varalue = "\"OPEN\" \"" + sernew + "\"";

                    System.Diagnostics.ProcessStartInfo bProcInfo = new System.Diagnostics.ProcessStartInfo();
                    bProcInfo.FileName = pName;
                    bProcInfo.Arguments = varalue;
                    bProcInfo.WorkingDirectory = ClientLoginInfos.ClientLoginInfo.LocalStartPath;
                    bProcInfo.UseShellExecute = false;
                    compareProcess = Process.Start(bProcInfo);
                    // After starting the process the method waits six seconds and returns; the
                    // request travels only on the command line, not through SendMessage.
                    System.Threading.Thread.Sleep(6000);
                    ToolTipUtility.CloseTip();
                    return;
                    #endregion
                }
                CyrotoForm form = Cyroto.Common.ContextCache.Cache.CustomCache[xmName] as CyrotoForm;
                // A running editor receives the message through the cached form on this channel
                // string; OpenSuperData and NewRunReport use a different one.
                form.SendMessage("TLRWLUTL-TLLT-4ed7-9326-EAFEFDD17F9D", run);

                ToolTipUtility.CloseTip();
            }
            catch { ToolTipUtility.CloseTip(); }
        }

        public static void OpenData(string[] DataIDS)
        {
            try
            {
                string xmName = "63B5B22C-2063-4079-A238-913B5AA35BF1";
                if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(xmName))
                {
                    return;
                }
                ToolTipUtility.ShowTip("正在检查数据，请稍候...");
                #region 查找进程
                bool findRunning = false; Process compareProcess = null;
                Process[] ps = System.Diagnostics.Process.GetProcesses();
                string pName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "RailwayDataEditor.exe");
                string allname = "";
                for (int i = ps.Length - 1; i >= 0; i--)
                {
                    try
                    {
                        allname += ps[i].StartInfo.FileName + ps[i].ProcessName + "\r\n";
                        if (ps[i].ProcessName.ToLower() == "railwaydataeditor.exe" || ps[i].ProcessName.ToLower() == "railwaydataeditor")
                        {
                            if (ps[i].MainModule.FileName.ToLower() == pName.ToLower())
                            {
                                findRunning = true; compareProcess = ps[i]; break;
                            }
                        }
                    }
                    catch { }
                }
                if (findRunning && compareProcess != null)
                {
                    long allmemory = compareProcess.WorkingSet64 + compareProcess.PrivateMemorySize64;
                    if (allmemory > 250 * 1024 * 1024)
                    {
                        ToolTipUtility.ShowTip("正在释放内存，请稍候...");
                        compareProcess.Kill(); compareProcess = null;
                        findRunning = false;
                    }
                }
                #endregion
                string muti = "";
                for (int i = 0; i < DataIDS.Length; i++)
                {
                    // IDs are joined with a trailing ';', e.g. a and b give "a;b;".
                    muti += DataIDS[i] + ";";
                }

                RuntimeMessage run = new RuntimeMessage();
                run.MsgStr = muti;
                run.TypeFlag = "@OPENS";
                run.ClientConfig = ClientLoginInfos.ClientLoginInfo;
                if (!findRunning || compareProcess == null)
                {
                    #region 创建进程
                    ToolTipUtility.ShowTip("正在打开程序界面，请稍候...");
                    byte[] ser = Serialize.SerializeToBytes(run);
                    string sernew = Convert.ToBase64String(ser);

                    string varalue = "\"OPENS\" \"" + sernew + "\"";

                    System.Diagnostics.ProcessStartInfo bProcInfo = new System.Diagnostics.ProcessStartInfo();
                    bProcInfo.FileName = pName;
                    bProcInfo.Arguments = varalue;
                    bProcInfo.WorkingDirectory = ClientLoginInfos.ClientLoginInfo.LocalStartPath;
                    bProcInfo.UseShellExecute = false;
                    compareProcess = Process.Start(bProcInfo);
                    System.Threading.Thread.Sleep(6000);
                    ToolTipUtility.CloseTip();
                    return;
                    #endregion
                }
                CyrotoForm form = Cyroto.Common.ContextCache.Cache.CustomCache[xmName] as CyrotoForm;
                form.SendMessage("TLRWLUTL-TLLT-4ed7-9326-EAFEFDD17F9D", run);

                ToolTipUtility.CloseTip();
            }
            catch { ToolTipUtility.CloseTip(); }
        }

        public static void NewSheetData(string UseInstanceID, string TempleteID, string DataID, string ProjectCode, string DepartmentCode, string CTCode, string PrjSortCode, string UseInstanceText)
        {
            try
            {
                string xmName = "63B5B22C-2063-4079-A238-913B5AA35BF1";
                if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(xmName))
                {
                    return;
                }
                ToolTipUtility.ShowTip("正在检查数据，请稍候...");
                #region 查找进程
                bool findRunning = false; Process compareProcess = null;
                Process[] ps = System.Diagnostics.Process.GetProcesses();
                string pName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "RailwayDataEditor.exe");
                string allname = "";
                for (int i = ps.Length - 1; i >= 0; i--)
                {
                    try
                    {
                        if (ps[i].ProcessName.ToLower() == "railwaydataeditor.exe" || ps[i].ProcessName.ToLower() == "railwaydataeditor")
                        {
                            if (ps[i].MainModule.FileName.ToLower() == pName.ToLower())
                            {
                                findRunning = true; compareProcess = ps[i]; break;
                            }
                        }
                    }
                    catch { }
                }
                if (findRunning && compareProcess != null)
                {
                    long allmemory = compareProcess.WorkingSet64 + compareProcess.PrivateMemorySize64;
                    if (allmemory > 250 * 1024 * 1024)
                    {
                        ToolTipUtility.ShowTip("正在释放内存，请稍候...");
                        compareProcess.Kill(); compareProcess = null;
                        findRunning = false;
                    }
                }
                #endregion

                RuntimeMessage run = new RuntimeMessage();
                // The eight values are joined with ';' in this fixed order, and an empty value
                // still keeps its separator, e.g. an empty CTCode gives "...;dep;;sort;...".
                run.MsgStr = UseInstanceID + ";" + TempleteID + ";" + DataID + ";" + ProjectCode + ";" + DepartmentCode + ";" + CTCode + ";" + PrjSortCode + ";" + UseInstanceText;
                run.TypeFlag = "@NEW";
                run.ClientConfig = ClientLoginInfos.ClientLoginInfo;
                if (!findRunning || compareProcess == null)
                {
                    #region 创建进程
                    ToolTipUtility.ShowTip("正在打开程序界面，请稍候...");
                    byte[] ser = Serialize.SerializeToBytes(run);
                    string sernew = Convert.ToBase64String(ser);

                    string varalue = "\"NEW\" \"" + sernew + "\"";

                    System.Diagnostics.ProcessStartInfo bProcInfo = new System.Diagnostics.ProcessStartInfo();
                    bProcInfo.FileName = pName;
                    bProcInfo.Arguments = varalue;
                    bProcInfo.WorkingDirectory = ClientLoginInfos.ClientLoginInfo.LocalStartPath;
                    bProcInfo.UseShellExecute = false;
                    compareProcess = Process.Start(bProcInfo);
                    System.Threading.Thread.Sleep(6000);
                    ToolTipUtility.CloseTip();
                    return;
                    #endregion
                }
                CyrotoForm form = Cyroto.Common.ContextCache.Cache.CustomCache[xmName] as CyrotoForm;
                form.SendMessage("TLRWLUTL-TLLT-4ed7-9326-EAFEFDD17F9D", run);

                ToolTipUtility.CloseTip();
            }
            catch { ToolTipUtility.CloseTip(); }
        }
        
        /// <summary>
        /// Opens a record in a second executable in the startup folder, with the same process
        /// reuse, memory limit and start-up rules as OpenData but its own channel string.
        /// </summary>
        public static void OpenSuperData(string DataID)
        {
            try
            {
                string xmName = "63B5B22C-2063-4079-A238-913B5AA35BF1";
                if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(xmName))
                {
                    return;
                }
                ToolTipUtility.ShowTip("正在检查数据，请稍候...");
                #region 查找进程
                bool findRunning = false; Process compareProcess = null;
                Process[] ps = System.Diagnostics.Process.GetProcesses();
                string pName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "SuperActionApp.exe");
                string allname = "";
                for (int i = ps.Length - 1; i >= 0; i--)
                {
                    try
                    {
                        allname += ps[i].StartInfo.FileName + ps[i].ProcessName + "\r\n";
                        if (ps[i].ProcessName.ToLower() == "superactionapp.exe" || ps[i].ProcessName.ToLower() == "superactionapp")
                        {
                            if (ps[i].MainModule.FileName.ToLower() == pName.ToLower())
                            {
                                findRunning = true; compareProcess = ps[i]; break;
                            }
                        }
                    }
                    catch { }
                }
                if (findRunning && compareProcess != null)
                {
                    long allmemory = compareProcess.WorkingSet64 + compareProcess.PrivateMemorySize64;
                    if (allmemory > 250 * 1024 * 1024)
                    {
                        ToolTipUtility.ShowTip("正在释放内存，请稍候...");
                        compareProcess.Kill(); compareProcess = null;
                        findRunning = false;
                    }
                }
                #endregion

                RuntimeMessage run = new RuntimeMessage();
                run.MsgStr = DataID;
                run.TypeFlag = "@OPEN";
                run.ClientConfig = ClientLoginInfos.ClientLoginInfo;

                if (!findRunning || compareProcess == null)
                {
                    #region 创建进程
                    ToolTipUtility.ShowTip("正在打开程序界面，请稍候...");
                    byte[] ser = Serialize.SerializeToBytes(run);
                    string sernew = Convert.ToBase64String(ser);

                    string varalue = "\"OPEN\" \"" + sernew + "\"";

                    System.Diagnostics.ProcessStartInfo bProcInfo = new System.Diagnostics.ProcessStartInfo();
                    bProcInfo.FileName = pName;
                    bProcInfo.Arguments = varalue;
                    bProcInfo.WorkingDirectory = ClientLoginInfos.ClientLoginInfo.LocalStartPath;
                    bProcInfo.UseShellExecute = false;
                    compareProcess = Process.Start(bProcInfo);
                    System.Threading.Thread.Sleep(6000);
                    ToolTipUtility.CloseTip();
                    return;
                    #endregion
                }
                CyrotoForm form = Cyroto.Common.ContextCache.Cache.CustomCache[xmName] as CyrotoForm;
                form.SendMessage("TLRWLUTL-TLLT-BBBB-0001-EAFEFDD17F9D", run);

                ToolTipUtility.CloseTip();
            }
            catch { ToolTipUtility.CloseTip(); }
        }

        /// <summary>
        /// Asks the second executable to run a new report, with the same process rules as
        /// OpenSuperData. Besides the string fields, CheckCondition is serialized separately into
        /// run.message.
        /// </summary>
        public static void NewRunReport(string UseInstanceID, string TempleteID, string DataID, string ProjectCode, string DepartmentCode, string CTCode, string PrjSortCode, string UseInstanceText,
            string Conditon, string NoTimeWhere, string DateTimeB, string DateTimeE, string strTheendTime, List<string> CheckCondition, string FlagStatistic
            )
        {
            try
            {
                string xmName = "63B5B22C-2063-4079-A238-913B5AA35BF1";
                if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(xmName))
                {
                    return;
                }
                ToolTipUtility.ShowTip("正在检查数据，请稍候...");
                #region 查找进程
                bool findRunning = false; Process compareProcess = null;
                Process[] ps = System.Diagnostics.Process.GetProcesses();
                string pName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "SuperActionApp.exe");
                string allname = "";
                for (int i = ps.Length - 1; i >= 0; i--)
                {
                    try
                    {
                        allname += ps[i].StartInfo.FileName + ps[i].ProcessName + "\r\n";
                        if (ps[i].ProcessName.ToLower() == "superactionapp.exe" || ps[i].ProcessName.ToLower() == "superactionapp")
                        {
                            if (ps[i].MainModule.FileName.ToLower() == pName.ToLower())
                            {
                                findRunning = true; compareProcess = ps[i]; break;
                            }
                        }
                    }
                    catch { }
                }
                if (findRunning && compareProcess != null)
                {
                    long allmemory = compareProcess.WorkingSet64 + compareProcess.PrivateMemorySize64;
                    if (allmemory > 250 * 1024 * 1024)
                    {
                        ToolTipUtility.ShowTip("正在释放内存，请稍候...");
                        compareProcess.Kill(); compareProcess = null;
                        findRunning = false;
                    }
                }
                #endregion

                RuntimeMessage run = new RuntimeMessage();
                // Fields are joined with "<,>" in this order; the doubled "<,><,>" leaves an empty
                // 14th field, so FlagStatistic is the 15th, e.g. UseInstanceID first, Conditon
                // ninth and strTheendTime thirteenth.
                string mStr = UseInstanceID + "<,>" + TempleteID + "<,>" + DataID + "<,>" + ProjectCode + "<,>" + DepartmentCode + "<,>" + CTCode + "<,>" + PrjSortCode + "<,>" + UseInstanceText
                    + "<,>" + Conditon
                    + "<,>" + NoTimeWhere
                    + "<,>" + DateTimeB
                    + "<,>" + DateTimeE
                    + "<,>" + strTheendTime
                    + "<,><,>" + FlagStatistic;
                byte[] ser1 = Serialize.SerializeToBytes(CheckCondition);
                run.MsgStr = mStr;
                run.TypeFlag = "@NEW";
                run.ClientConfig = ClientLoginInfos.ClientLoginInfo;
                run.message = ser1;
                if (!findRunning || compareProcess == null)
                {
                    #region 创建进程
                    ToolTipUtility.ShowTip("正在打开程序界面，请稍候...");
                    byte[] ser = Serialize.SerializeToBytes(run);
                    string sernew = Convert.ToBase64String(ser);

                    string varalue = "\"NEW\" \"" + sernew + "\"";

                    System.Diagnostics.ProcessStartInfo bProcInfo = new System.Diagnostics.ProcessStartInfo();
                    bProcInfo.FileName = pName;
                    bProcInfo.Arguments = varalue;
                    bProcInfo.WorkingDirectory = ClientLoginInfos.ClientLoginInfo.LocalStartPath;
                    bProcInfo.UseShellExecute = false;
                    compareProcess = Process.Start(bProcInfo);
                    System.Threading.Thread.Sleep(6000);
                    ToolTipUtility.CloseTip();
                    return;
                    #endregion
                }
                CyrotoForm form = Cyroto.Common.ContextCache.Cache.CustomCache[xmName] as CyrotoForm;
                form.SendMessage("TLRWLUTL-TLLT-BBBB-0001-EAFEFDD17F9D", run);

                ToolTipUtility.CloseTip();
            }
            catch { ToolTipUtility.CloseTip(); }
        }

        public static DataSet GetGridViewSet(string useModeID, string modeID)
        {
            DataSet gridViewSet = GetGridViewSet(useModeID);

            DataSet ds1 = BizCommon.GetGridViewSet(modeID,true);
            DataRow[] rows = ds1.Tables[1].Select("COLTYPE <> '@TRUECOL'");
            for (int i = 0; i < rows.Length; i++)
            {
                string colname = rows[i]["COLLONGEXP"].ToString();
                DataRow[] rows1 = gridViewSet.Tables[1].Select("COLLONGEXP = '" + colname + "'");
                if (rows1.Length == 0)
                {
                    // ImportRow copies the row's values into the SUB table, matching columns by
                    // name.
                    gridViewSet.Tables[1].ImportRow(rows[i]);
                }
            }
            return gridViewSet;
        }
        
        /// <summary>
        /// 获取和DataID相关的外部视图数据
        /// </summary>
        /// <param name="DataID">数据标识</param>
        /// <param name="Have">是否存在</param>
        /// <returns>外部视图数据</returns>
        public static DataSet GetOutViewSet(string DataID,out bool Have)
        {
            // Returns the record's stored grid-column data as a dataset shaped like
            // BIZ_CDR_OUTVIEWDATA; the 1<>1 query gives that shape with no rows. Have is true when
            // OUTVIEWDATA text exists for the record, even if it then fails to deserialize.
            Have = false;
            string x = " select ID,COLNAME,COLVALUE,DATAID,OFMODE,OFSHEET,CELLROW,CELLCOLUMN,SCTS, SCUS,SCST,SCCT,SCAP from BIZ_CDR_OUTVIEWDATA  WHERE 1<>1";
            DataSet ds = DACClient.GetDataSet(x);
            try
            {

                bool have = DataUtility.HaveTxtFile("BIZ_CDR_PRJDATA", "OUTVIEWDATA", DataID);
                if (have)
                {
                    Have = true;
                    string xml = DataUtility.GetTxtDatas("BIZ_CDR_PRJDATA", "ID", DataID, "OUTVIEWDATA", 10240);
                    DataSet ds1 = DataSetCoder.DeSerialize(ds,xml);
                    if (ds1 == null)
                    {
                        ds1 = ds;
                    }
                    else
                    {
                        // Rows carrying another record's DATAID are relabeled with this DataID,
                        // and AcceptChanges then marks them unchanged so the relabeling itself is
                        // not reported as an edit.
                        DataRow[] rows = ds1.Tables[0].Select("DATAID <> '" + DataID + "'");
                        for (int i = 0; i < rows.Length; i++)
                        {
                            rows[i]["DATAID"]=DataID;
                        }
                        ds1.AcceptChanges();
                    }
                    return ds1;
                }
                return ds;
            }
            catch { return ds; }

        }
        
        /// <summary>
        /// 获取Sheet的数据不包括表单数据
        /// </summary>
        /// <param name="useModeID">用户标识</param>
        /// <param name="modeID">系列化标识</param>
        /// <param name="DataID">系列化标识</param>
        /// <returns>外部视图数据</returns>
        public static DataSet GetOutViewSetWithoutCellData(string useModeID,string modeID,string DataID)
        {
            // Keeps only stored rows whose COLNAME matches an @OUTERCOL grid column, in INDEX
            // order, and drops the rest; SaveOutData rebuilds the @XYSHEET rows from the cells and
            // merges these carried-over rows back in. With no stored data the result is an empty
            // table of the same shape.
            DataSet gridSet=GetGridViewSet(useModeID,modeID);
            bool have ;
            DataSet ds=GetOutViewSet(DataID, out have);
            DataSet ret = ds.Clone();
            if (have && ds!=null)
            {
                DataRow[] rows = gridSet.Tables[1].Select("COLTYPE = '@OUTERCOL'", "INDEX");
                for (int i = 0; i < rows.Length; i++)
                {
                    string colname = rows[i]["COLLONGEXP"].ToString();
                    DataRow[] rows1 = ds.Tables[0].Select("COLNAME = '" + colname + "'");
                    for (int j = 0; j < rows1.Length; j++)
			        {
                        ret.Tables[0].ImportRow(rows1[j]);
			        }
                    
                }            
            }
            return ret;
        }
    }
}
