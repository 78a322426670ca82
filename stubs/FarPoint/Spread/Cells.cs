// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread): the Cell, Row
// and Column views and their collections, and the sheet headers that the Cyroto parts use.
using System;
using System.Collections.Generic;
using System.Drawing;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    /// <summary>A cell or block of cells of a sheet; reading gives the top-left cell, writing sets every cell.</summary>
    public partial class Cell
    {
        private readonly SheetView sheet;
        private readonly int row, col, row2, col2;

        internal Cell(SheetView sheet, int row, int column, int row2, int column2)
        {
            this.sheet = sheet; this.row = row; col = column; this.row2 = row2; col2 = column2;
        }

        private void Each(Action<int, int> set)
        {
            for (int r = row; r <= row2; r++) for (int c = col; c <= col2; c++) set(r, c);
            sheet.Invalidate();
        }
        private CellData D { get { return sheet.Peek(row, col); } }

        public SheetView Sheet { get { return sheet; } }
        /// <summary>The row and column of the (top-left) cell.</summary>
        public Row Row { get { return new Row(sheet, row, row); } }
        public Column Column { get { return new Column(sheet, col, col); } }

        public object Value
        {
            get { return sheet.GetValueCore(row, col); }
            set { Each((r, c) => sheet.SetValueCore(r, c, value, false)); }
        }
        public string Text
        {
            get { return sheet.GetTextCore(row, col); }
            set { Each((r, c) => sheet.SetTextCore(r, c, value)); }
        }
        public string Formula
        {
            get { return sheet.GetFormula(row, col); }
            set { Each((r, c) => sheet.SetFormula(r, c, value)); }
        }
        public object Tag { get { CellData d = D; return d == null ? null : d.Tag; } set { Each((r, c) => sheet.Data(r, c).Tag = value); } }
        public string Note { get { CellData d = D; return d == null ? null : d.Note; } set { Each((r, c) => sheet.Data(r, c).Note = value); } }
        public Color NoteIndicatorColor
        {
            get { CellData d = D; return d == null || d.NoteColor.IsEmpty ? Color.Red : d.NoteColor; }
            set { Each((r, c) => sheet.Data(r, c).NoteColor = value); }
        }
        public BaseCellType CellType
        {
            get { CellData d = D; return d == null ? null : d.CellType; }
            set { Each((r, c) => sheet.Data(r, c).CellType = value); }
        }
        public bool Locked { get { return sheet.EffectiveLocked(row, col); } set { Each((r, c) => sheet.Data(r, c).Locked = value); } }
        public Color BackColor { get { CellData d = D; return d == null ? Color.Empty : d.BackColor; } set { Each((r, c) => sheet.Data(r, c).BackColor = value); } }
        public Color ForeColor { get { CellData d = D; return d == null ? Color.Empty : d.ForeColor; } set { Each((r, c) => sheet.Data(r, c).ForeColor = value); } }
        public Font Font { get { CellData d = D; return d == null ? null : d.Font; } set { Each((r, c) => sheet.Data(r, c).Font = value); } }
        public CellHorizontalAlignment HorizontalAlignment
        {
            get { CellData d = D; return d != null && d.HAlign.HasValue ? d.HAlign.Value : CellHorizontalAlignment.General; }
            set { Each((r, c) => sheet.Data(r, c).HAlign = value); }
        }
        public CellVerticalAlignment VerticalAlignment
        {
            get { CellData d = D; return d != null && d.VAlign.HasValue ? d.VAlign.Value : CellVerticalAlignment.General; }
            set { Each((r, c) => sheet.Data(r, c).VAlign = value); }
        }
        public ComplexBorder Border { get { CellData d = D; return d == null ? null : d.Border; } set { Each((r, c) => sheet.Data(r, c).Border = value); } }
        /// <summary>
        /// VisualStyles, CanFocus and ParseFormatString live only on this Cell object, and
        /// Cells.Get makes a new Cell for each lookup. A value set through sheet.Cells[r, c] is
        /// therefore gone on the next lookup, whereas FarPoint keeps these settings with the cell.
        /// </summary>
        public VisualStyles VisualStyles { get; set; }
        public int RowSpan
        {
            get { CellData d = D; return d == null ? 1 : d.RowSpan; }
            set { CellData d = sheet.Data(row, col); d.RowSpan = Math.Max(1, value); sheet.Invalidate(); }
        }
        public int ColumnSpan
        {
            get { CellData d = D; return d == null ? 1 : d.ColumnSpan; }
            set { CellData d = sheet.Data(row, col); d.ColumnSpan = Math.Max(1, value); sheet.Invalidate(); }
        }
        public bool CanFocus { get; set; } = true;
        /// <summary>Format used when typed text is parsed (kept with the cell).</summary>
        public string ParseFormatString { get; set; }
        /// <summary>The editor when this cell is being edited in a control, else null.</summary>
        public CellEditor Editor
        {
            get
            {
                FpSpread f = sheet.Parent;
                return f != null && f.EditMode && f.EditSheet == sheet && f.EditRow == row && f.EditColumn == col ? new CellEditor(f) : null;
            }
        }

        public void ResetText() { Each((r, c) => sheet.SetValueCore(r, c, null, false)); }
        public override string ToString() { return Text; }
    }

    /// <summary>The cells of a sheet, by index.</summary>
    public partial class Cells
    {
        private readonly SheetView sheet;
        internal Cells(SheetView sheet) { this.sheet = sheet; }
        public Cell this[int row, int column] { get { return Get(row, column); } }
        public Cell this[int row, int column, int row2, int column2] { get { return Get(row, column, row2, column2); } }
        /// <summary>A cell by its A1 name, e.g. "B3".</summary>
        public Cell this[string name]
        {
            get
            {
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(name.Trim().ToUpperInvariant(), @"^\$?([A-Z]{1,3})\$?(\d+)$");
                if (!m.Success) throw new ArgumentException("Not a cell name: " + name);
                int c = 0;
                foreach (char ch in m.Groups[1].Value) c = c * 26 + (ch - 'A' + 1);
                return Get(int.Parse(m.Groups[2].Value) - 1, c - 1);
            }
        }
        public Cell Get(int row, int column)
        {
            if (row < 0 || column < 0) throw new ArgumentOutOfRangeException();
            if (row >= sheet.RowCount) sheet.RowCount = row + 1;
            if (column >= sheet.ColumnCount) sheet.ColumnCount = column + 1;
            return new Cell(sheet, row, column, row, column);
        }
        public Cell Get(int row, int column, int row2, int column2)
        {
            if (row2 >= sheet.RowCount) sheet.RowCount = row2 + 1;
            if (column2 >= sheet.ColumnCount) sheet.ColumnCount = column2 + 1;
            return new Cell(sheet, Math.Min(row, row2), Math.Min(column, column2), Math.Max(row, row2), Math.Max(column, column2));
        }
    }

    /// <summary>A row or a column of a sheet, or a block of them.</summary>
    public abstract partial class Line
    {
        internal readonly SheetView sheet;
        internal readonly int index, index2;
        internal Line(SheetView sheet, int index, int index2) { this.sheet = sheet; this.index = index; this.index2 = index2; }
        internal abstract LineData Data(int i);
        internal void Each(Action<LineData> set) { for (int i = index; i <= index2; i++) set(Data(i)); sheet.Invalidate(); }
        internal LineData D { get { return Data(index); } }

        public int Index { get { return index; } }
        public bool Visible { get { return D.Visible; } set { Each(d => d.Visible = value); } }
        public object Tag { get { return D.Tag; } set { Each(d => d.Tag = value); } }
        public Color BackColor { get { return D.BackColor; } set { Each(d => d.BackColor = value); } }
        public Color ForeColor { get { return D.ForeColor; } set { Each(d => d.ForeColor = value); } }
        public Font Font { get { return D.Font; } set { Each(d => d.Font = value); } }
        public bool Locked { get { return D.Locked ?? false; } set { Each(d => d.Locked = value); } }
        public BaseCellType CellType { get { return D.CellType; } set { Each(d => d.CellType = value); } }
        public CellHorizontalAlignment HorizontalAlignment { get { return D.HAlign ?? CellHorizontalAlignment.General; } set { Each(d => d.HAlign = value); } }
        public CellVerticalAlignment VerticalAlignment { get { return D.VAlign ?? CellVerticalAlignment.General; } set { Each(d => d.VAlign = value); } }
        /// <summary>
        /// This value is kept only on this Row or Column object, and every indexer access makes a
        /// new one. Setting sheet.Columns[i].Resizable is therefore lost on the next access, unlike
        /// FarPoint, which stores it per row or column.
        /// </summary>
        public bool Resizable { get; set; } = true;
    }

    public partial class Row : Line
    {
        internal Row(SheetView sheet, int index, int index2) : base(sheet, index, index2) { }
        internal override LineData Data(int i) { return sheet.RowData(i); }
        public float Height { get { return D.Size; } set { Each(d => d.Size = (int)value); } }
        public string Label { get { return D.Label ?? (index + sheet.StartingRowNumber).ToString(); } set { Each(d => d.Label = value); } }
        public void Remove() { sheet.RemoveRows(index, index2 - index + 1); }
        public Color NoteIndicatorColor { get { return D.NoteColor.IsEmpty ? Color.Red : D.NoteColor; } set { Each(d => d.NoteColor = value); } }
        internal bool PageBreak { get { return D.PageBreak; } set { Each(d => d.PageBreak = value); } }
    }

    public partial class Column : Line
    {
        internal Column(SheetView sheet, int index, int index2) : base(sheet, index, index2) { }
        internal override LineData Data(int i) { return sheet.ColData(i); }
        public float Width { get { return D.Size; } set { Each(d => d.Size = (int)value); } }
        public string DataField { get { return D.DataField; } set { Each(d => d.DataField = value); } }
        /// <summary>The text in the last column-header row, or the column letter.</summary>
        public string Label
        {
            get
            {
                if (sheet.ColumnHeader == null) return D.Label ?? Columns.Letter(index);
                string t = sheet.ColumnHeader.Cells[sheet.ColumnHeader.RowCount - 1, index].Text;
                return t == "" ? (D.Label ?? Columns.Letter(index)) : t;
            }
            set
            {
                for (int i = index; i <= index2; i++)
                    if (sheet.ColumnHeader != null) sheet.ColumnHeader.Cells[sheet.ColumnHeader.RowCount - 1, i].Value = value; else Data(i).Label = value;
                sheet.Invalidate();
            }
        }
        public void Remove() { sheet.RemoveColumns(index, index2 - index + 1); }
    }

    public partial class Rows : IEnumerable<Row>
    {
        public IEnumerator<Row> GetEnumerator() { for (int i = 0; i < sheet.RowCount; i++) yield return new Row(sheet, i, i); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
        private readonly SheetView sheet;
        internal Rows(SheetView sheet) { this.sheet = sheet; }
        public int Count { get { return sheet.RowCount; } set { sheet.RowCount = value; } }
        public Row this[int index] { get { return Get(index); } }
        public Row this[int index, int index2] { get { sheet.RowData(index2); return new Row(sheet, index, index2); } }
        public Row Get(int index) { sheet.RowData(index); return new Row(sheet, index, index); }
        public void Add(int index, int count) { sheet.AddRows(index, count); }
        public void Remove(int index, int count) { sheet.RemoveRows(index, count); }
        /// <summary>
        /// The default row only spans the rows that exist now, so a setting made here does not
        /// reach rows added later. In FarPoint, by contrast, the default row also applies to new
        /// rows.
        /// </summary>
        public Row Default { get { return new Row(sheet, 0, sheet.RowCount - 1); } }
        public int DefaultSize { get; set; } = 20;
    }

    public partial class Columns : IEnumerable<Column>
    {
        public IEnumerator<Column> GetEnumerator() { for (int i = 0; i < sheet.ColumnCount; i++) yield return new Column(sheet, i, i); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
        private readonly SheetView sheet;
        internal Columns(SheetView sheet) { this.sheet = sheet; }
        public int Count { get { return sheet.ColumnCount; } set { sheet.ColumnCount = value; } }
        public Column this[int index] { get { return Get(index); } }
        public Column this[int index, int index2] { get { sheet.ColData(index2); return new Column(sheet, index, index2); } }
        public Column Get(int index) { sheet.ColData(index); return new Column(sheet, index, index); }
        public void Add(int index, int count) { sheet.AddColumns(index, count); }
        public void Remove(int index, int count) { sheet.RemoveColumns(index, count); }
        /// <summary>
        /// The default column only spans the columns that exist now, so a setting made here does
        /// not reach columns added later. In FarPoint, by contrast, the default column also applies
        /// to new columns.
        /// </summary>
        public Column Default { get { return new Column(sheet, 0, sheet.ColumnCount - 1); } }
        public int DefaultSize { get; set; } = 60;

        internal static string Letter(int index)
        {
            string s = "";
            for (int i = index + 1; i > 0; i = (i - 1) / 26) s = (char)('A' + (i - 1) % 26) + s;
            return s;
        }
    }

    /// <summary>The header rows above the columns; they hold their own cells.</summary>
    public partial class ColumnHeader
    {
        internal readonly SheetView Sheet = new SheetView(true);
        internal ColumnHeader(SheetView owner)
        {
            Sheet.SetHeaderOwner(owner);
            Sheet.RowCount = 1;
            Sheet.ColumnCount = owner.ColumnCount;
        }
        public bool Visible { get; set; } = true;
        public int RowCount { get { return Sheet.RowCount; } set { Sheet.RowCount = Math.Max(1, value); } }
        public Cells Cells { get { return Sheet.Cells; } }
        public Rows Rows { get { return Sheet.Rows; } }
        public Columns Columns { get { return Sheet.Columns; } }
        public void AddSpanCell(int row, int column, int rowCount, int columnCount) { Sheet.AddSpanCell(row, column, rowCount, columnCount); }
    }

    /// <summary>The header columns left of the rows.</summary>
    public partial class RowHeader
    {
        internal readonly SheetView Sheet = new SheetView(true);
        internal RowHeader(SheetView owner)
        {
            Sheet.SetHeaderOwner(owner);
            Sheet.ColumnCount = 1;
            Sheet.RowCount = 0;
            Sheet.cols[0].Size = 40;
        }
        public bool Visible { get; set; } = true;
        public int ColumnCount { get { return Sheet.ColumnCount; } set { Sheet.ColumnCount = Math.Max(1, value); } }
        public Cells Cells { get { return Sheet.Cells; } }
        public Rows Rows { get { return Sheet.Rows; } }
        public Columns Columns { get { return Sheet.Columns; } }
    }
}
