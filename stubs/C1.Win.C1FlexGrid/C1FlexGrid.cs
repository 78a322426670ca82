// Stands in for the outside library ComponentOne FlexGrid (C1.Win.C1FlexGrid.dll): the grid control. It
// draws fixed (header) and scrollable rows/columns, an outline tree in Tree.Column with +/- symbols that
// collapse and expand node rows, merges equal adjacent cells of merging columns, selects a cell with the
// mouse or the arrow keys, and edits cells in place in a text box.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGrid : ScrollableControl, ISupportInitialize
    {
        private CellRange selection;
        private TextBox editor;
        private int editRow = -1, editCol = -1;

        public C1FlexGrid()
        {
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            Tree = new GridTree(this);
            AllowEditing = true;
            Rows.Count = 50;
            Cols.Count = 10;
            // A new grid here starts with no cell selected (all -1), where the library selects the
            // first scrollable cell.
            selection = new CellRange { r1 = -1, c1 = -1, r2 = -1, c2 = -1 };
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            AutoScroll = true;
        }

        public RowCollection Rows { get; private set; }
        public ColumnCollection Cols { get; private set; }
        public GridTree Tree { get; private set; }
        public bool AllowEditing { get; set; }
        public AllowMergingEnum AllowMerging { get; set; }

        /// <summary>The selected cell(s).</summary>
        public CellRange Selection { get { return selection; } }

        public event EventHandler SelChange;
        /// <summary>Raised while the text in the cell editor changes.</summary>
        public event EventHandler ChangeEdit;

        /// <summary>Column layout as "count,fixed,,,,defaultWidth,Columns:".</summary>
        public string ColumnInfo
        {
            get { return Cols.Count + "," + Cols.Fixed + ",0,0,0," + Cols.DefaultSize + ",Columns:"; }
            // Only the first, second and sixth comma fields (count, fixed count, default width)
            // are read in this stub; any per-column settings after "Columns:" are ignored, which
            // the library would apply.
            set
            {
                string[] p = (value ?? "").Split(',');
                int n;
                if (p.Length > 0 && int.TryParse(p[0], out n)) Cols.Count = n;
                if (p.Length > 1 && int.TryParse(p[1], out n)) Cols.Fixed = n;
                if (p.Length > 5 && int.TryParse(p[5], out n)) Cols.DefaultSize = n;
            }
        }

        public void BeginInit() { }
        public void EndInit() { Relayout(); }

        public object GetData(int row, int col) { return Rows[row][col]; }

        /// <summary>Adds a row holding the items from column 0 on.</summary>
        public Row AddItem(object[] items)
        {
            Row r = Rows.Add();
            for (int i = 0; i < items.Length; i++) r[i] = items[i] is DBNull ? null : items[i];
            return r;
        }

        public void Select(int row, int col)
        {
            FinishEditing();
            // Selection here is always a single cell; the library also selects ranges by dragging
            // or with Shift, which this stub never does.
            selection = new CellRange { r1 = row, c1 = col, r2 = row, c2 = col };
            EnsureVisible(row, col);
            Invalidate();
            if (SelChange != null) SelChange(this, EventArgs.Empty);
        }

        #region layout
        /// <summary>Hides the rows under collapsed nodes and sizes the scroll area.</summary>
        internal void Relayout()
        {
            if (Rows == null || Cols == null) return;
            int hideBelow = int.MaxValue;
            for (int i = 0; i < Rows.Count; i++)
            {
                Row r = Rows[i];
                if (i < Rows.Fixed) { r.hiddenByTree = false; continue; }
                int level = r.IsNode ? r.level : int.MaxValue;
                if (level <= hideBelow) hideBelow = int.MaxValue;
                r.hiddenByTree = hideBelow != int.MaxValue;
                if (!r.hiddenByTree && r.IsNode && r.collapsed) hideBelow = r.level;
            }
            int w = 0, h = 0;
            foreach (Column c in Cols.list) if (c.Visible) w += c.ActualWidth;
            foreach (Row r in Rows.list) if (r.Shown) h += r.ActualHeight;
            AutoScrollMinSize = new Size(w, h);
            Invalidate();
        }

        private int FixedWidth() { int w = 0; for (int c = 0; c < Cols.Fixed && c < Cols.Count; c++) if (Cols[c].Visible) w += Cols[c].ActualWidth; return w; }
        private int FixedHeight() { int h = 0; for (int r = 0; r < Rows.Fixed && r < Rows.Count; r++) if (Rows[r].Shown) h += Rows[r].ActualHeight; return h; }

        /// <summary>Cell bounds in client coordinates (fixed rows/columns stay put; the rest scroll).</summary>
        private Rectangle CellRect(int row, int col)
        {
            int x = col < Cols.Fixed ? 0 : FixedWidth() + AutoScrollPosition.X, y = row < Rows.Fixed ? 0 : FixedHeight() + AutoScrollPosition.Y;
            for (int c = col < Cols.Fixed ? 0 : Cols.Fixed; c < col; c++) if (Cols[c].Visible) x += Cols[c].ActualWidth;
            for (int r = row < Rows.Fixed ? 0 : Rows.Fixed; r < row; r++) if (Rows[r].Shown) y += Rows[r].ActualHeight;
            return new Rectangle(x, y, Cols[col].ActualWidth, Rows[row].ActualHeight);
        }

        private bool HitTest(Point p, out int row, out int col)
        {
            row = col = -1;
            for (int r = 0; r < Rows.Count && row < 0; r++)
                if (Rows[r].Shown) { Rectangle b = CellRect(r, 0); if (p.Y >= b.Top && p.Y < b.Bottom && (r < Rows.Fixed || p.Y >= FixedHeight())) row = r; }
            for (int c = 0; c < Cols.Count && col < 0; c++)
                if (Cols[c].Visible) { Rectangle b = CellRect(0, c); if (p.X >= b.Left && p.X < b.Right && (c < Cols.Fixed || p.X >= FixedWidth())) col = c; }
            return row >= 0 && col >= 0;
        }

        private void EnsureVisible(int row, int col)
        {
            if (row < Rows.Fixed || col < Cols.Fixed || row >= Rows.Count || col >= Cols.Count) return;
            Rectangle b = CellRect(row, col);
            int sx = -AutoScrollPosition.X, sy = -AutoScrollPosition.Y;
            if (b.Top < FixedHeight()) sy -= FixedHeight() - b.Top; else if (b.Bottom > ClientSize.Height) sy += b.Bottom - ClientSize.Height;
            if (b.Left < FixedWidth()) sx -= FixedWidth() - b.Left; else if (b.Right > ClientSize.Width) sx += b.Right - ClientSize.Width;
            AutoScrollPosition = new Point(Math.Max(0, sx), Math.Max(0, sy));
        }
        #endregion

        #region painting
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            // Scrollable cells first, then the fixed bands over them.
            for (int pass = 0; pass < 4; pass++)
                for (int r = 0; r < Rows.Count; r++)
                {
                    if (!Rows[r].Shown || ((r < Rows.Fixed) != (pass >= 2))) continue;
                    for (int c = 0; c < Cols.Count; c++)
                        if (Cols[c].Visible && ((c < Cols.Fixed) == (pass % 2 == 1))) PaintCell(g, r, c);
                }
        }

        private bool MergedWithAbove(int r, int c)
        {
            // Every mode other than None merges alike here, and only down a column whose
            // AllowMerging is set, never in fixed rows; the library treats the modes differently
            // (FixedOnly, for one, merges fixed cells only) and also merges along a row whose
            // AllowMerging is set.
            if (AllowMerging == AllowMergingEnum.None || !Cols[c].AllowMerging || r <= Rows.Fixed) return false;
            int p = r - 1;
            while (p >= Rows.Fixed && !Rows[p].Shown) p--;
            return p >= Rows.Fixed && Rows[r][c] != null && Equals(Convert.ToString(Rows[r][c]), Convert.ToString(Rows[p][c]));
        }

        private void PaintCell(Graphics g, int r, int c)
        {
            Rectangle b = CellRect(r, c);
            if (b.Bottom < 0 || b.Right < 0 || b.Top > ClientSize.Height || b.Left > ClientSize.Width) return;
            bool isFixed = r < Rows.Fixed || c < Cols.Fixed;
            bool selected = r == selection.r1 && c == selection.c1;
            CellStyle st = Rows[r].Style;
            Color back = isFixed ? SystemColors.Control : selected ? SystemColors.Highlight : st != null && !st.BackColor.IsEmpty ? st.BackColor : BackColor;
            Color fore = selected && !isFixed ? SystemColors.HighlightText : st != null && !st.ForeColor.IsEmpty ? st.ForeColor : ForeColor;
            using (Brush bb = new SolidBrush(back)) g.FillRectangle(bb, b);
            bool merged = MergedWithAbove(r, c);
            using (Pen grid = new Pen(isFixed ? SystemColors.ControlDark : Color.LightGray))
            {
                g.DrawLine(grid, b.Right - 1, b.Top, b.Right - 1, b.Bottom - 1);
                g.DrawLine(grid, b.Left, b.Bottom - 1, b.Right - 1, b.Bottom - 1);
                if (merged) using (Pen p = new Pen(back)) g.DrawLine(p, b.Left, b.Top - 1, b.Right - 2, b.Top - 1);
            }
            Rectangle text = Rectangle.Inflate(b, -2, 0);
            // Of the tree style flags only Symbols is drawn in this stub, as a +/- box; Lines and
            // the other flags draw nothing here, while the library draws outline lines for them.
            if (c == Tree.Column && !isFixed && Tree.Style != TreeStyleFlags.None)
            {
                Row row = Rows[r];
                int indent = Tree.Indent * (row.IsNode ? row.level : (LastNodeLevel(r) + 1));
                text.X += indent + Tree.Indent; text.Width -= indent + Tree.Indent;
                if (row.IsNode && (Tree.Style & TreeStyleFlags.Symbols) != 0 && HasChildren(r))
                {
                    Rectangle s = new Rectangle(b.Left + indent + 2, b.Top + (b.Height - 9) / 2, 8, 8);
                    using (Pen p = new Pen(Tree.LineColor))
                    {
                        g.DrawRectangle(p, s);
                        g.DrawLine(p, s.Left + 2, s.Top + 4, s.Right - 2, s.Top + 4);
                        if (row.collapsed) g.DrawLine(p, s.Left + 4, s.Top + 2, s.Left + 4, s.Bottom - 2);
                    }
                }
            }
            if (merged) return;
            object v = Rows[r][c];
            if (v != null)
                TextRenderer.DrawText(g, Convert.ToString(v), Font, text, fore,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | (v is string || isFixed ? TextFormatFlags.Left : TextFormatFlags.Right));
        }

        private int LastNodeLevel(int r)
        {
            for (int i = r - 1; i >= Rows.Fixed; i--) if (Rows[i].IsNode) return Rows[i].level;
            return -1;
        }

        private bool HasChildren(int r)
        {
            if (r + 1 >= Rows.Count) return false;
            Row next = Rows[r + 1];
            return !next.IsNode || next.level > Rows[r].level;
        }
        #endregion

        #region mouse, keys and editing
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int r, c;
            if (e.Button != MouseButtons.Left || !HitTest(e.Location, out r, out c)) return;
            if (c == Tree.Column && r >= Rows.Fixed && Rows[r].IsNode && HasChildren(r))
            {
                Rectangle b = CellRect(r, c);
                int sx = b.Left + Tree.Indent * Rows[r].level;
                if (e.X >= sx && e.X < sx + Tree.Indent) { Rows[r].collapsed = !Rows[r].collapsed; Relayout(); return; }
            }
            if (r >= Rows.Fixed && c >= Cols.Fixed) Select(r, c);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int r, c;
            if (HitTest(e.Location, out r, out c) && r == selection.r1 && c == selection.c1) StartEditing(r, c);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            return k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || selection.r1 < 0) return;
            int r = selection.r1, c = selection.c1;
            // Only the arrow keys, F2 and Enter act here; Page Up/Down, Home, End and Tab leave
            // the selection where it is, unlike the library, which moves it.
            switch (e.KeyCode)
            {
                case Keys.Up: do r--; while (r >= Rows.Fixed && !Rows[r].Shown); break;
                case Keys.Down: do r++; while (r < Rows.Count && !Rows[r].Shown); break;
                case Keys.Left: do c--; while (c >= Cols.Fixed && !Cols[c].Visible); break;
                case Keys.Right: do c++; while (c < Cols.Count && !Cols[c].Visible); break;
                case Keys.F2: case Keys.Enter: StartEditing(r, c); return;
                default: return;
            }
            if (r >= Rows.Fixed && r < Rows.Count && c >= Cols.Fixed && c < Cols.Count) Select(r, c);
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || selection.r1 < 0) return;
            if (StartEditing(selection.r1, selection.c1)) { editor.Text = e.KeyChar.ToString(); editor.SelectionStart = 1; e.Handled = true; }
        }

        /// <summary>Opens the cell editor when grid, row and column all allow editing.</summary>
        public bool StartEditing(int row, int col)
        {
            if (row < Rows.Fixed || col < Cols.Fixed || row >= Rows.Count || col >= Cols.Count) return false;
            if (!AllowEditing || !Rows[row].AllowEditing || !Cols[col].AllowEditing) return false;
            FinishEditing();
            editRow = row; editCol = col;
            editor = new TextBox { BorderStyle = BorderStyle.None, Bounds = CellRect(row, col), Text = Convert.ToString(Rows[row][col]), Font = Font };
            editor.TextChanged += delegate { if (ChangeEdit != null) ChangeEdit(this, EventArgs.Empty); };
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { FinishEditing(); Focus(); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { CloseEditor(false); Focus(); e.Handled = true; }
            };
            editor.LostFocus += delegate { FinishEditing(); };
            Controls.Add(editor);
            editor.Focus();
            editor.SelectAll();
            return true;
        }

        /// <summary>Ends editing, putting the editor's text in the cell.</summary>
        public void FinishEditing() { CloseEditor(true); }

        private void CloseEditor(bool keep)
        {
            if (editor == null) return;
            TextBox t = editor;
            editor = null;
            // The editor's text goes into the cell as a plain string; the library converts it to
            // the column's data type and raises its edit events, neither of which this stub does.
            if (keep && editRow < Rows.Count && editCol < Cols.Count) Rows[editRow][editCol] = t.Text;
            Controls.Remove(t);
            t.Dispose();
            Invalidate();
        }

        protected override void OnScroll(ScrollEventArgs se) { base.OnScroll(se); FinishEditing(); Invalidate(); }
        protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); Invalidate(); }
        protected override void OnResize(EventArgs e) { base.OnResize(e); Invalidate(); }
        #endregion
    }
}
