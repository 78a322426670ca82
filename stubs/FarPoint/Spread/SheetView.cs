// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread.SheetView): the
// sheet model (cells, rows, columns, headers, spans, selection, formulas) that the Cyroto parts use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using FarPoint.CalcEngine;
using FarPoint.CalcEngine.Parsing;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    /// <summary>Everything stored for one cell.</summary>
    internal partial class CellData
    {
        public object Value;
        public string Formula;
        public object Tag;
        public string Note;
        public BaseCellType CellType;
        public bool? Locked;
        public Color BackColor = Color.Empty;
        public Color ForeColor = Color.Empty;
        public Font Font;
        public CellHorizontalAlignment? HAlign;
        public CellVerticalAlignment? VAlign;
        public ComplexBorder Border;
        public int RowSpan = 1, ColumnSpan = 1;
        public Color NoteColor = Color.Empty;

        public CellData Clone() { return (CellData)MemberwiseClone(); }
    }

    /// <summary>Everything stored for one row or column.</summary>
    internal partial class LineData
    {
        public int Size;
        public bool Visible = true;
        public object Tag;
        public string Label;
        public Color BackColor = Color.Empty;
        public Color ForeColor = Color.Empty;
        public Font Font;
        public bool? Locked;
        public BaseCellType CellType;
        public CellHorizontalAlignment? HAlign;
        public CellVerticalAlignment? VAlign;
        public string DataField;
        public bool PageBreak;
        public Color NoteColor = Color.Empty;
        /// <summary>The data row shown in this row of a bound sheet.</summary>
        public System.Data.DataRow DataRow;
        public LineData Clone() { return (LineData)MemberwiseClone(); }
    }

    /// <summary>One sheet: a grid of cells with row and column settings, headers, spans, selection and formulas.</summary>
    public partial class SheetView : Component, ISupportInitialize
    {
        internal readonly Dictionary<long, CellData> cells = new Dictionary<long, CellData>();
        internal readonly List<LineData> rows = new List<LineData>();
        internal readonly List<LineData> cols = new List<LineData>();
        internal readonly List<CellRange> selections = new List<CellRange>();
        internal readonly Dictionary<string, FunctionInfo> functions = new Dictionary<string, FunctionInfo>(StringComparer.OrdinalIgnoreCase);
        internal readonly bool isHeader;
        private SheetView headerOwner;
        private ColumnHeader columnHeader;
        private RowHeader rowHeader;
        private int activeRow, activeCol;
        private bool recalculating, dirty;

        public SheetView() : this(false) { }
        public SheetView(string name) : this(false) { SheetName = name; }
        internal SheetView(bool header)
        {
            isHeader = header;
            Reset();
        }

        /// <summary>Sets the sheet back to an empty 500 x 500 grid.</summary>
        public void Reset()
        {
            cells.Clear(); rows.Clear(); cols.Clear(); selections.Clear();
            if (!isHeader)
            {
                SetCount(rows, 500, 20);
                SetCount(cols, 26, 60);
                columnHeader = new ColumnHeader(this);
                rowHeader = new RowHeader(this);
            }
            activeRow = activeCol = 0;
            SheetName = SheetName ?? "Sheet1";
            DefaultStyle = new StyleInfo();
            PrintInfo = new PrintInfo();
            ReferenceStyle = ReferenceStyle.A1;
            AutoCalculation = true;
            Protect = true;
            StartingRowNumber = 1;
            GridLineColor = Color.FromArgb(208, 215, 229);
        }

        /// <summary>
        /// BeginInit and EndInit have empty bodies in this stub, so nothing is held back or applied
        /// between the two calls, and every property set during designer initialization takes
        /// effect at once; the real SheetView implements ISupportInitialize to bracket that
        /// initialization.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }

        #region events
        public event SheetViewEventHandler CellChanged;
        internal event EventHandler Invalidated;
        internal void Invalidate() { if (headerOwner != null) headerOwner.Invalidate(); else if (Invalidated != null) Invalidated(this, EventArgs.Empty); }
        internal void OnCellChanged(int row, int col)
        {
            if (CellChanged != null) CellChanged(this, new SheetViewEventArgs(this, row, col));
        }
        #endregion

        #region plain properties
        public string SheetName { get; set; }
        public object Tag { get; set; }
        public StyleInfo DefaultStyle { get; set; }
        public PrintInfo PrintInfo { get; set; }
        public ReferenceStyle ReferenceStyle { get; set; }
        public bool AutoCalculation { get; set; }
        public int StartingRowNumber { get; set; }
        public int FrozenColumnCount { get; set; }
        public bool Protect { get; set; }
        public bool Visible { get; set; } = true;
        internal Color GridLineColor;
        internal Color SelectionBackColor = Color.FromArgb(80, 51, 153, 255);
        private object dataSource;
        public object DataSource { get { return dataSource; } set { dataSource = value; Bind(value); } }
        /// <summary>The control that shows this sheet, if any.</summary>
        internal FpSpread Parent { get; set; }
        public Cells Cells { get { return new Cells(this); } }
        public Rows Rows { get { return new Rows(this); } }
        public Columns Columns { get { return new Columns(this); } }
        public ColumnHeader ColumnHeader { get { return columnHeader; } }
        public RowHeader RowHeader { get { return rowHeader; } }
        public bool RowHeaderVisible { get { return rowHeader.Visible; } set { rowHeader.Visible = value; } }

        public int RowCount { get { return rows.Count; } set { if (value != rows.Count) { if (value < rows.Count) RemoveRows(value, rows.Count - value); else SetCount(rows, value, 20); Invalidate(); } } }
        public int ColumnCount
        {
            get { return cols.Count; }
            set
            {
                if (value == cols.Count) return;
                if (value < cols.Count) RemoveColumns(value, cols.Count - value); else SetCount(cols, value, 60);
                if (columnHeader != null) columnHeader.Sheet.ColumnCount = value;
                Invalidate();
            }
        }
        internal static void SetCount(List<LineData> list, int count, int size)
        {
            while (list.Count < count) list.Add(new LineData { Size = size });
            if (list.Count > count) list.RemoveRange(count, list.Count - count);
        }

        /// <summary>Index after the last row that holds a value or formula.</summary>
        public int NonEmptyRowCount
        {
            get { int n = 0; foreach (KeyValuePair<long, CellData> p in cells) if (!IsEmpty(p.Value)) n = Math.Max(n, (int)(p.Key >> 20) + 1); return n; }
        }
        internal int NonEmptyColumnCount
        {
            get { int n = 0; foreach (KeyValuePair<long, CellData> p in cells) if (!IsEmpty(p.Value)) n = Math.Max(n, (int)(p.Key & 0xFFFFF) + 1); return n; }
        }
        private static bool IsEmpty(CellData d) { return (d.Value == null || d.Value is DBNull || "".Equals(d.Value)) && string.IsNullOrEmpty(d.Formula); }
        #endregion

        #region cell storage
        internal static long Key(int row, int col) { return ((long)row << 20) | (uint)col; }
        internal CellData Peek(int row, int col) { CellData d; cells.TryGetValue(Key(row, col), out d); return d; }
        internal CellData Data(int row, int col)
        {
            CellData d;
            if (row < 0 || col < 0) throw new ArgumentOutOfRangeException();
            if (!cells.TryGetValue(Key(row, col), out d)) { d = new CellData(); cells[Key(row, col)] = d; }
            return d;
        }
        internal LineData RowData(int i) { if (i >= rows.Count) RowCount = i + 1; return rows[i]; }
        internal LineData ColData(int i) { if (i >= cols.Count) ColumnCount = i + 1; return cols[i]; }

        /// <summary>Cell type used for a cell: its own, else its column's, row's or the sheet's.</summary>
        internal BaseCellType EffectiveCellType(int row, int col)
        {
            CellData d = Peek(row, col);
            if (d != null && d.CellType != null) return d.CellType;
            if (col < cols.Count && cols[col].CellType != null) return cols[col].CellType;
            if (row < rows.Count && rows[row].CellType != null) return rows[row].CellType;
            return DefaultStyle.CellType;
        }
        internal bool EffectiveLocked(int row, int col)
        {
            CellData d = Peek(row, col);
            if (d != null && d.Locked.HasValue) return d.Locked.Value;
            if (col < cols.Count && cols[col].Locked.HasValue) return cols[col].Locked.Value;
            if (row < rows.Count && rows[row].Locked.HasValue) return rows[row].Locked.Value;
            return DefaultStyle.Locked;
        }

        internal object GetValueCore(int row, int col)
        {
            CellData d = Peek(row, col);
            if (d == null) return null;
            if (d.Formula != null) EnsureCalculated();
            return d.Value;
        }

        internal void SetValueCore(int row, int col, object value, bool keepFormula)
        {
            CellData d = Data(row, col);
            bool changed = !Equals(d.Value, value) || (!keepFormula && d.Formula != null);
            if (changed) value = ToRow(row, col, value);
            d.Value = value;
            if (!keepFormula) d.Formula = null;
            if (changed) { Changed(row, col); OnCellChanged(row, col); }
        }

        /// <summary>On a bound sheet the value goes to the row's field of the column; the cell then holds what the row took.</summary>
        private object ToRow(int row, int col, object value)
        {
            System.Data.DataRow dr = row < rows.Count ? rows[row].DataRow : null;
            string field = col < cols.Count ? cols[col].DataField : null;
            if (dr == null || dr.RowState == System.Data.DataRowState.Deleted || field == null || !dr.Table.Columns.Contains(field)) return value;
            try { dr[field] = value ?? DBNull.Value; } catch (ArgumentException) { }
            return Shown(dr[field]);
        }
        private static object Shown(object v)
        {
            if (v is DBNull) return null;
            return v is int || v is decimal || v is float || v is long || v is short ? Convert.ToDouble(v) : v;
        }

        internal string GetTextCore(int row, int col)
        {
            object v = GetValueCore(row, col);
            BaseCellType t = EffectiveCellType(row, col);
            if (t != null) return t.Format(v);
            if (v == null || v is DBNull) return "";
            if (v is double) return ((double)v).ToString("G15");
            return v.ToString();
        }

        internal void SetTextCore(int row, int col, string text)
        {
            if (text != null && text.StartsWith("=") && text.Length > 1) { SetFormula(row, col, text.Substring(1)); return; }
            BaseCellType t = EffectiveCellType(row, col);
            SetValueCore(row, col, t != null ? t.Parse(text) : (string.IsNullOrEmpty(text) ? null : text), false);
        }

        internal object GetValue(int row, int column) { return GetValueCore(row, column); }
        public void SetValue(int row, int column, object value) { SetValueCore(row, column, value, false); }
        internal void SetValue(int row, int column, object value, bool ignoreFormula) { SetValueCore(row, column, value, ignoreFormula); }
        internal string GetText(int row, int column) { return GetTextCore(row, column); }
        public void SetText(int row, int column, string value) { SetTextCore(row, column, value); }
        internal string GetFormula(int row, int column) { CellData d = Peek(row, column); return d == null || d.Formula == null ? "" : d.Formula; }
        public void SetFormula(int row, int column, string value)
        {
            CellData d = Data(row, column);
            if (value != null && value.StartsWith("=")) value = value.Substring(1);
            d.Formula = string.IsNullOrEmpty(value) ? null : value;
            if (d.Formula == null) d.Value = null;
            Changed(row, column);
            OnCellChanged(row, column);
        }
        internal string GetNote(int row, int column) { CellData d = Peek(row, column); return d == null ? null : d.Note; }
        public void SetNote(int row, int column, string value) { Data(row, column).Note = value; Invalidate(); }

        public void ClearRange(int row, int column, int rowCount, int columnCount, bool dataOnly)
        {
            Normalize(ref row, ref column, ref rowCount, ref columnCount);
            for (int r = row; r < row + rowCount; r++)
                for (int c = column; c < column + columnCount; c++)
                {
                    CellData d = Peek(r, c);
                    if (d == null) continue;
                    if (dataOnly) { d.Value = null; d.Formula = null; } else cells.Remove(Key(r, c));
                }
            Changed(-1, -1);
        }

        /// <summary>Copies a block of cells (data only, or with styles and types).</summary>
        public void CopyRange(int fromRow, int fromColumn, int toRow, int toColumn, int rowCount, int columnCount, bool dataOnly)
        {
            Normalize(ref fromRow, ref fromColumn, ref rowCount, ref columnCount);
            List<KeyValuePair<long, CellData>> copy = new List<KeyValuePair<long, CellData>>();
            for (int r = 0; r < rowCount; r++)
                for (int c = 0; c < columnCount; c++)
                {
                    CellData d = Peek(fromRow + r, fromColumn + c);
                    copy.Add(new KeyValuePair<long, CellData>(Key(toRow + r, toColumn + c), d == null ? null : d.Clone()));
                }
            foreach (KeyValuePair<long, CellData> p in copy)
            {
                int r = (int)(p.Key >> 20), c = (int)(p.Key & 0xFFFFF);
                if (p.Value == null) { if (dataOnly) { CellData t = Peek(r, c); if (t != null) { t.Value = null; t.Formula = null; } } else cells.Remove(p.Key); continue; }
                if (p.Value.Formula != null && ReferenceStyle != ReferenceStyle.R1C1)
                    p.Value.Formula = RefShifter.Offset(p.Value.Formula, toRow - fromRow, toColumn - fromColumn);
                if (dataOnly) { CellData t = Data(r, c); t.Value = p.Value.Value; t.Formula = p.Value.Formula; }
                else cells[p.Key] = p.Value;
            }
            Changed(-1, -1);
        }

        internal void Normalize(ref int row, ref int col, ref int rowCount, ref int colCount)
        {
            if (row < 0) { row = 0; rowCount = rows.Count; }
            if (col < 0) { col = 0; colCount = cols.Count; }
        }
        #endregion

        #region rows and columns
        public void AddRows(int row, int count) { ShiftRows(row, count); }
        public void RemoveRows(int row, int count) { ShiftRows(row, -count); }
        public void AddColumns(int column, int count) { ShiftCols(column, count); }
        public void RemoveColumns(int column, int count) { ShiftCols(column, -count); }

        private void ShiftRows(int at, int n)
        {
            if (n == 0) return;
            if (n > 0) for (int i = 0; i < n; i++) rows.Insert(Math.Min(at, rows.Count), new LineData { Size = 20 });
            else rows.RemoveRange(at, Math.Min(-n, rows.Count - at));
            Rekey(true, at, n);
            ShiftFormulas(true, at, n);
            if (activeRow >= rows.Count) activeRow = Math.Max(0, rows.Count - 1);
            Changed(-1, -1);
        }
        private void ShiftCols(int at, int n)
        {
            if (n == 0) return;
            if (n > 0) for (int i = 0; i < n; i++) cols.Insert(Math.Min(at, cols.Count), new LineData { Size = 60 });
            else cols.RemoveRange(at, Math.Min(-n, cols.Count - at));
            Rekey(false, at, n);
            ShiftFormulas(false, at, n);
            if (columnHeader != null)
            {
                if (n > 0) columnHeader.Sheet.AddColumns(at, n); else columnHeader.Sheet.RemoveColumns(at, -n);
            }
            if (activeCol >= cols.Count) activeCol = Math.Max(0, cols.Count - 1);
            Changed(-1, -1);
        }
        private void ShiftFormulas(bool isRow, int at, int n)
        {
            if (ReferenceStyle == ReferenceStyle.R1C1) return;
            foreach (CellData d in cells.Values)
                if (d.Formula != null) d.Formula = RefShifter.Shift(d.Formula, isRow, at, n);
        }

        private void Rekey(bool isRow, int at, int n)
        {
            List<KeyValuePair<long, CellData>> all = new List<KeyValuePair<long, CellData>>(cells);
            cells.Clear();
            foreach (KeyValuePair<long, CellData> p in all)
            {
                int r = (int)(p.Key >> 20), c = (int)(p.Key & 0xFFFFF);
                int i = isRow ? r : c;
                if (i >= at) { if (n < 0 && i < at - n) continue; i += n; }
                if (isRow) r = i; else c = i;
                cells[Key(r, c)] = p.Value;
            }
        }
        #endregion

        #region spans
        public void AddSpanCell(int row, int column, int rowCount, int columnCount)
        {
            CellData d = Data(row, column);
            d.RowSpan = Math.Max(1, rowCount); d.ColumnSpan = Math.Max(1, columnCount);
            Invalidate();
        }
        /// <summary>The span that covers the cell, or null.</summary>
        internal CellRange GetSpanCell(int row, int column)
        {
            foreach (KeyValuePair<long, CellData> p in cells)
            {
                CellData d = p.Value;
                if (d.RowSpan <= 1 && d.ColumnSpan <= 1) continue;
                int r = (int)(p.Key >> 20), c = (int)(p.Key & 0xFFFFF);
                if (row >= r && row < r + d.RowSpan && column >= c && column < c + d.ColumnSpan)
                    return new CellRange(r, c, d.RowSpan, d.ColumnSpan);
            }
            return null;
        }
        internal CellRange[] SpanCells
        {
            get
            {
                List<CellRange> list = new List<CellRange>();
                foreach (KeyValuePair<long, CellData> p in cells)
                    if (p.Value.RowSpan > 1 || p.Value.ColumnSpan > 1)
                        list.Add(new CellRange((int)(p.Key >> 20), (int)(p.Key & 0xFFFFF), p.Value.RowSpan, p.Value.ColumnSpan));
                return list.ToArray();
            }
        }
        #endregion

        #region active cell and selection
        public int ActiveRowIndex { get { return activeRow; } set { SetActiveCell(value, activeCol); } }
        public int ActiveColumnIndex { get { return activeCol; } set { SetActiveCell(activeRow, value); } }
        public Cell ActiveCell { get { return rows.Count == 0 || cols.Count == 0 ? null : Cells[activeRow, activeCol]; } }
        public Row ActiveRow { get { return rows.Count == 0 ? null : Rows[activeRow]; } }
        public Column ActiveColumn { get { return cols.Count == 0 ? null : Columns[activeCol]; } }

        public void SetActiveCell(int row, int column) { SetActiveCell(row, column, true); }
        public void SetActiveCell(int row, int column, bool clearSelection)
        {
            activeRow = Math.Max(0, Math.Min(row, Math.Max(0, rows.Count - 1)));
            activeCol = Math.Max(0, Math.Min(column, Math.Max(0, cols.Count - 1)));
            if (clearSelection) selections.Clear();
            Invalidate();
        }

        public CellRange GetSelection(int index) { return index >= 0 && index < selections.Count ? selections[index] : null; }
        internal bool IsSelected(int row, int column)
        {
            foreach (CellRange r in selections) if (r.Contains(row, column)) return true;
            return false;
        }
        #endregion

        #region formulas
        public void AddCustomFunction(FunctionInfo function) { functions[function.Name] = function; }
        internal FunctionInfo GetCustomFunction(string name) { FunctionInfo f; functions.TryGetValue(name, out f); return f; }

        /// <summary>A change marks the formulas stale; they are evaluated again when a formula value is read or painted.</summary>
        private void Changed(int row, int col)
        {
            if (AutoCalculation)
            {
                dirty = true;
                if (Parent != null) foreach (SheetView s in Parent.Sheets) s.dirty = true;
            }
            Invalidate();
        }
        internal void EnsureCalculated() { if (dirty && !recalculating) Recalculate(); }

        /// <summary>Evaluates every formula of the sheet again.</summary>
        public void RecalculateAll() { Recalculate(); Invalidate(); }
        internal void Recalculate()
        {
            if (recalculating) return;
            dirty = false;
            recalculating = true;
            try
            {
                List<long> keys = new List<long>();
                foreach (KeyValuePair<long, CellData> p in cells) if (p.Value.Formula != null) keys.Add(p.Key);
                if (keys.Count == 0) return;
                Evaluator ev = new Evaluator();
                foreach (long k in keys) ev.Cell(this, (int)(k >> 20), (int)(k & 0xFFFFF));
            }
            finally { recalculating = false; }
        }
        #endregion

        /// <summary>Returns the sheet of the same control with that name, for Sheet!A1 references.</summary>
        internal SheetView FindSheet(string name)
        {
            if (Parent == null) return string.Equals(name, SheetName, StringComparison.OrdinalIgnoreCase) ? this : null;
            foreach (SheetView s in Parent.Sheets) if (string.Equals(s.SheetName, name, StringComparison.OrdinalIgnoreCase)) return s;
            return null;
        }

        internal void SetHeaderOwner(SheetView owner) { headerOwner = owner; }

        public override string ToString() { return SheetName; }

        /// <summary>The views that show this sheet (one per control holding it).</summary>
        public SpreadView[] ContainingViews { get { return Parent == null ? new SpreadView[0] : new[] { new SpreadView(Parent, this) }; } }
        public SheetModels Models { get { return new SheetModels(this); } }
        public void SetRowPageBreak(int row, bool value) { Rows[row].PageBreak = value; }

        private DrawingSpace.PSObject drawing;
        /// <summary>Holds the shapes drawn over the sheet.</summary>
        public DrawingSpace.PSObject DrawingContainer { get { if (drawing == null) drawing = new DrawingSpace.PSObject { Sheet = this }; return drawing; } }
        internal bool HasDrawing { get { return drawing != null && drawing.ContainedObjects.Count > 0; } }

        /// <summary>Loads the named sheet of an Excel file into this sheet.</summary>
        public bool OpenExcel(string fileName, string sheetName) { FarPoint.Excel.ExcelFile.Open(this, fileName, sheetName); return true; }

        /// <summary>Fills the sheet from a DataTable, DataView or DataSet (first table): one column per field.</summary>
        internal void Bind(object source)
        {
            System.Data.DataView view = source as System.Data.DataView;
            if (view == null && source is System.Data.DataTable) view = ((System.Data.DataTable)source).DefaultView;
            if (view == null && source is System.Data.DataSet && ((System.Data.DataSet)source).Tables.Count > 0) view = ((System.Data.DataSet)source).Tables[0].DefaultView;
            if (view == null) return;
            bool auto = AutoCalculation;
            AutoCalculation = false;
            cells.Clear();
            System.Data.DataColumnCollection columns = view.Table.Columns;
            RowCount = view.Count;
            ColumnCount = columns.Count;
            for (int c = 0; c < columns.Count; c++)
            {
                cols[c].DataField = columns[c].ColumnName;
                columnHeader.Sheet.Data(columnHeader.RowCount - 1, c).Value = string.IsNullOrEmpty(columns[c].Caption) ? columns[c].ColumnName : columns[c].Caption;
            }
            for (int r = 0; r < view.Count; r++)
            {
                rows[r].DataRow = view[r].Row;
                for (int c = 0; c < columns.Count; c++)
                    if (!(view[r][c] is DBNull)) Data(r, c).Value = Shown(view[r][c]);
            }
            AutoCalculation = auto;
            Invalidate();
        }
    }
}
