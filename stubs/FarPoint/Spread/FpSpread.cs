// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread.FpSpread): the
// spreadsheet control. It paints the active sheet (headers, cells, spans, selection, sheet tabs), takes
// mouse and keyboard input, edits cells through their cell types and raises the events the parts handle.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread : Control, ISupportInitialize
    {
        private readonly SheetViewCollection sheets;
        private readonly HScrollBar hbar = new HScrollBar();
        private readonly VScrollBar vbar = new VScrollBar();
        private readonly ToolTip tip = new ToolTip();
        private int activeSheetIndex;
        private SheetView shownSheet;
        private int topRow, leftCol;
        private Control editor;
        private TextBoxBase editorText;
        private BaseCellType editType;
        private SheetView editSheet;
        private int editRow = -1, editCol = -1;
        private Point anchor = new Point(-1, -1);
        private bool dragging;
        private readonly BaseCellType general = new BaseCellType();

        public FpSpread()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            sheets = new SheetViewCollection(this);
            BackColor = SystemColors.ControlDark;
            hbar.Scroll += (s, e) => { leftCol = hbar.Value; EndEdit(true); Invalidate(); };
            vbar.Scroll += (s, e) => { topRow = vbar.Value; EndEdit(true); Invalidate(); };
            Controls.Add(hbar);
            Controls.Add(vbar);
            TextTipAppearance = new TipAppearance();
        }

        #region events
        public event CellClickEventHandler CellClick;
        public event CellClickEventHandler CellDoubleClick;
        public event ChangeEventHandler Change;
        public event EditorNotifyEventHandler EditChange;
        public event EditorNotifyEventHandler ButtonClicked;
        public event SelectionChangedEventHandler SelectionChanged;
        public event SheetTabClickEventHandler SheetTabClick;
        public event EventHandler ActiveSheetChanged;
        public event ActiveSheetChangingEventHandler ActiveSheetChanging;
        public event PrintPreviewShowingEventHandler PrintPreviewShowing;
        #endregion

        #region properties
        public string About { get; set; } = "";
        public TipAppearance TextTipAppearance { get; set; }
        public ScrollBarPolicy HorizontalScrollBarPolicy { get; set; }
        public ScrollBarPolicy VerticalScrollBarPolicy { get; set; }
        public ScrollBarPolicy TabStripPolicy { get; set; }
        public SheetViewCollection Sheets { get { return sheets; } }
        internal bool EditMode { get { return editor != null; } set { if (value) BeginEdit(null); else EndEdit(true); } }

        public int ActiveSheetIndex
        {
            get { return sheets.Count == 0 ? -1 : Math.Min(activeSheetIndex, sheets.Count - 1); }
            set
            {
                if (value < 0 || value >= sheets.Count || value == activeSheetIndex) return;
                ActiveSheetChangingEventArgs ce = new ActiveSheetChangingEventArgs(value);
                if (ActiveSheetChanging != null) ActiveSheetChanging(this, ce);
                if (ce.Cancel) return;
                EndEdit(true);
                activeSheetIndex = value;
                SheetsChanged();
            }
        }
        public SheetView ActiveSheet
        {
            get { int i = ActiveSheetIndex; return i < 0 ? null : sheets[i]; }
            set { int i = sheets.IndexOf(value); if (i < 0) { sheets.Add(value); i = sheets.Count - 1; } ActiveSheetIndex = i; }
        }
        /// <summary>Binds the active sheet to a DataTable, DataView or DataSet.</summary>
        public object DataSource
        {
            get { SheetView s = ActiveSheet; return s == null ? null : s.DataSource; }
            set { if (ActiveSheet == null) sheets.Add(new SheetView()); ActiveSheet.DataSource = value; }
        }
        /// <summary>Selected ranges of the active sheet.</summary>
        public List<CellRange> Selections
        {
            get { SheetView s = ActiveSheet; return s == null ? new List<CellRange>() : new List<CellRange>(s.selections); }
        }
        #endregion

        private SpreadView View(SheetView s) { return new SpreadView(this, s); }
        /// <summary>The view of the active sheet.</summary>
        public SpreadView GetRootWorkbook() { return View(ActiveSheet); }
        internal SheetView EditSheet { get { return editSheet; } }
        internal int EditRow { get { return editRow; } }
        internal int EditColumn { get { return editCol; } }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }
        public void Reset() { sheets.Clear(); sheets.Add(new SheetView()); }

        internal void SheetInvalidated(object sender, EventArgs e) { if (sender == ActiveSheet) Invalidate(); }
        internal void SheetsChanged()
        {
            if (activeSheetIndex >= sheets.Count) activeSheetIndex = Math.Max(0, sheets.Count - 1);
            if (ActiveSheet != shownSheet)
            {
                EndEdit(true);
                shownSheet = ActiveSheet;
                topRow = leftCol = 0;
                if (ActiveSheetChanged != null) ActiveSheetChanged(this, EventArgs.Empty);
            }
            Invalidate();
        }

        #region layout
        private int RowHeaderWidth(SheetView s)
        {
            if (!s.RowHeader.Visible) return 0;
            int w = 0; foreach (LineData d in s.RowHeader.Sheet.cols) if (d.Visible) w += d.Size; return w;
        }
        private int ColHeaderHeight(SheetView s)
        {
            if (!s.ColumnHeader.Visible) return 0;
            int h = 0; foreach (LineData d in s.ColumnHeader.Sheet.rows) if (d.Visible) h += d.Size; return h;
        }
        private bool TabsShown { get { return TabStripPolicy == ScrollBarPolicy.Always || (TabStripPolicy == ScrollBarPolicy.AsNeeded && sheets.Count > 1); } }
        private Rectangle CellArea
        {
            get
            {
                SheetView s = ActiveSheet;
                int x = RowHeaderWidth(s), y = ColHeaderHeight(s);
                return new Rectangle(x, y, Math.Max(0, ClientSize.Width - x - (vbar.Visible ? vbar.Width : 0)),
                    Math.Max(0, ClientSize.Height - y - (hbar.Visible || TabsShown ? hbar.Height : 0)));
            }
        }
        /// <summary>Left edge of column c (may lie left of the view).</summary>
        private int ColX(SheetView s, int c)
        {
            int x = CellArea.X;
            int frozen = Frozen(s), first = FirstCol(s);
            if (c < frozen) { for (int i = 0; i < c; i++) if (s.cols[i].Visible) x += s.cols[i].Size; return x; }
            for (int i = 0; i < frozen; i++) if (s.cols[i].Visible) x += s.cols[i].Size;
            if (c >= first) { for (int i = first; i < c && i < s.cols.Count; i++) if (s.cols[i].Visible) x += s.cols[i].Size; }
            else for (int i = c; i < first; i++) if (s.cols[i].Visible) x -= s.cols[i].Size;
            return x;
        }
        /// <summary>Frozen columns stay at the left; scrolling starts after them.</summary>
        private static int Frozen(SheetView s) { return Math.Max(0, Math.Min(s.FrozenColumnCount, s.ColumnCount)); }
        private int FirstCol(SheetView s) { return Math.Max(leftCol, Frozen(s)); }
        /// <summary>The columns shown, left to right: the frozen ones, then those from the scroll position.</summary>
        private IEnumerable<int> ShownColumns(SheetView s)
        {
            for (int c = 0; c < Frozen(s); c++) yield return c;
            for (int c = FirstCol(s); c < s.ColumnCount; c++) yield return c;
        }

        private int RowY(SheetView s, int r)
        {
            int y = CellArea.Y;
            if (r >= topRow) { for (int i = topRow; i < r && i < s.rows.Count; i++) if (s.rows[i].Visible) y += s.rows[i].Size; }
            else for (int i = r; i < topRow; i++) if (s.rows[i].Visible) y -= s.rows[i].Size;
            return y;
        }
        private Rectangle CellRect(SheetView s, int r, int c, int rs, int cs)
        {
            int x = ColX(s, c), y = RowY(s, r), w = 0, h = 0;
            int frozen = Frozen(s), first = FirstCol(s);
            for (int i = c; i < c + cs && i < s.cols.Count; i++)
                if (s.cols[i].Visible && (c >= frozen || i < frozen || i >= first)) w += s.cols[i].Size;
            for (int i = r; i < r + rs && i < s.rows.Count; i++) if (s.rows[i].Visible) h += s.rows[i].Size;
            return new Rectangle(x, y, w, h);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            SheetView s = ActiveSheet;
            bool tabs = TabsShown;
            vbar.Visible = s != null && VerticalScrollBarPolicy != ScrollBarPolicy.Never;
            hbar.Visible = s != null && HorizontalScrollBarPolicy != ScrollBarPolicy.Never;
            int tabW = tabs ? Math.Min(ClientSize.Width / 2, 80 * sheets.Count) : 0;
            vbar.SetBounds(ClientSize.Width - vbar.Width, 0, vbar.Width, ClientSize.Height - hbar.Height);
            hbar.SetBounds(tabW, ClientSize.Height - hbar.Height, Math.Max(0, ClientSize.Width - tabW - vbar.Width), hbar.Height);
            UpdateBars(s);
        }

        private void UpdateBars(SheetView s)
        {
            if (s == null) return;
            if (vbar.Maximum != Math.Max(0, s.RowCount - 1)) { vbar.Maximum = Math.Max(0, s.RowCount - 1); vbar.LargeChange = 10; }
            if (hbar.Maximum != Math.Max(0, s.ColumnCount - 1)) { hbar.Maximum = Math.Max(0, s.ColumnCount - 1); hbar.LargeChange = 3; }
            if (topRow >= s.RowCount) topRow = Math.Max(0, s.RowCount - 1);
            if (leftCol >= s.ColumnCount) leftCol = Math.Max(0, s.ColumnCount - 1);
        }
        #endregion

        #region painting
        internal BaseCellType.Appearance AppearanceOf(SheetView s, int r, int c)
        {
            CellData d = s.Peek(r, c);
            LineData row = r < s.rows.Count ? s.rows[r] : null, col = c < s.cols.Count ? s.cols[c] : null;
            BaseCellType.Appearance a = new BaseCellType.Appearance();
            a.BackColor = d != null && !d.BackColor.IsEmpty ? d.BackColor : row != null && !row.BackColor.IsEmpty ? row.BackColor
                : col != null && !col.BackColor.IsEmpty ? col.BackColor : s.DefaultStyle.BackColor.IsEmpty ? Color.White : s.DefaultStyle.BackColor;
            a.ForeColor = d != null && !d.ForeColor.IsEmpty ? d.ForeColor : row != null && !row.ForeColor.IsEmpty ? row.ForeColor
                : col != null && !col.ForeColor.IsEmpty ? col.ForeColor : s.DefaultStyle.ForeColor.IsEmpty ? Color.Black : s.DefaultStyle.ForeColor;
            a.Font = (d != null ? d.Font : null) ?? (row != null ? row.Font : null) ?? (col != null ? col.Font : null) ?? s.DefaultStyle.Font ?? Font;
            a.HorizontalAlignment = d != null && d.HAlign.HasValue ? d.HAlign.Value : col != null && col.HAlign.HasValue ? col.HAlign.Value : row != null && row.HAlign.HasValue ? row.HAlign.Value : s.DefaultStyle.HorizontalAlignment;
            a.VerticalAlignment = d != null && d.VAlign.HasValue ? d.VAlign.Value : col != null && col.VAlign.HasValue ? col.VAlign.Value : row != null && row.VAlign.HasValue ? row.VAlign.Value : s.DefaultStyle.VerticalAlignment;
            return a;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            SheetView s = ActiveSheet;
            if (s == null) return;
            s.EnsureCalculated();
            UpdateBars(s);
            Rectangle area = CellArea;
            PaintCells(g, s, area, true);
            if (s.HasDrawing) { g.SetClip(area); s.DrawingContainer.Paint(g, new Point(ColX(s, 0), RowY(s, 0))); g.ResetClip(); }
            PaintHeaders(g, s, area);
            if (TabsShown) PaintTabs(g);
        }

        /// <summary>Paints the visible cells of a sheet into area, starting at the scroll position.</summary>
        private void PaintCells(Graphics g, SheetView s, Rectangle area, bool live)
        {
            g.SetClip(area);
            CellRange[] spans = s.SpanCells;
            HashSet<long> covered = new HashSet<long>();
            foreach (CellRange sp in spans)
                for (int r = sp.Row; r < sp.Row + sp.RowCount; r++)
                    for (int c = sp.Column; c < sp.Column + sp.ColumnCount; c++) covered.Add(SheetView.Key(r, c));
            int y = area.Y;
            for (int r = topRow; r < s.RowCount && y < area.Bottom; r++)
            {
                if (!s.rows[r].Visible) continue;
                int h = s.rows[r].Size, x = area.X;
                foreach (int c in ShownColumns(s))
                {
                    if (x >= area.Right) break;
                    if (!s.cols[c].Visible) continue;
                    int w = s.cols[c].Size;
                    if (!covered.Contains(SheetView.Key(r, c))) PaintCell(g, s, r, c, new Rectangle(x, y, w, h), live);
                    x += w;
                }
                y += h;
            }
            foreach (CellRange sp in spans)
            {
                Rectangle rc = CellRect(s, sp.Row, sp.Column, sp.RowCount, sp.ColumnCount);
                if (rc.IntersectsWith(area)) PaintCell(g, s, sp.Row, sp.Column, rc, live);
            }
            if (live && s.RowCount > 0 && s.ColumnCount > 0)
            {
                CellRange sp = s.GetSpanCell(s.ActiveRowIndex, s.ActiveColumnIndex);
                Rectangle a = sp == null ? CellRect(s, s.ActiveRowIndex, s.ActiveColumnIndex, 1, 1) : CellRect(s, sp.Row, sp.Column, sp.RowCount, sp.ColumnCount);
                using (Pen p = new Pen(Color.Black, 2)) g.DrawRectangle(p, a.X + 1, a.Y + 1, a.Width - 2, a.Height - 2);
            }
            g.ResetClip();
        }

        private void PaintCell(Graphics g, SheetView s, int r, int c, Rectangle rc, bool live)
        {
            BaseCellType.Appearance a = AppearanceOf(s, r, c);
            BaseCellType t = s.EffectiveCellType(r, c) ?? general;
            CellData d = s.Peek(r, c);
            object v = d == null ? null : d.Value;
            bool sel = live && s.IsSelected(r, c);
            try { t.PaintCell(g, rc, a, v, sel, s.EffectiveLocked(r, c), 1f); }
            catch { TextRenderer.DrawText(g, Convert.ToString(v), Font, rc, Color.Black); }
            if (sel) using (SolidBrush b = new SolidBrush(s.SelectionBackColor)) g.FillRectangle(b, rc);
            using (Pen p = new Pen(s.GridLineColor))
            {
                g.DrawLine(p, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
                g.DrawLine(p, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
            }
            if (d != null && d.Border != null) d.Border.Draw(g, rc);
            if (d != null && !string.IsNullOrEmpty(d.Note))
                using (SolidBrush nb = new SolidBrush(!d.NoteColor.IsEmpty ? d.NoteColor : r < s.rows.Count && !s.rows[r].NoteColor.IsEmpty ? s.rows[r].NoteColor : Color.Red))
                    g.FillPolygon(nb, new[] { new Point(rc.Right - 6, rc.Top), new Point(rc.Right - 1, rc.Top), new Point(rc.Right - 1, rc.Top + 5) });
        }

        private void PaintHeaders(Graphics g, SheetView s, Rectangle area)
        {
            int rhw = area.X, chh = area.Y;
            using (Pen grid = new Pen(SystemColors.ControlDark))
            {
                if (chh > 0)
                {
                    SheetView h = s.ColumnHeader.Sheet;
                    g.SetClip(new Rectangle(rhw, 0, area.Width, chh));
                    int y = 0;
                    for (int hr = 0; hr < h.RowCount; hr++)
                    {
                        if (!h.rows[hr].Visible) continue;
                        int x = rhw;
                        foreach (int c in ShownColumns(s))
                        {
                            if (x >= area.Right) break;
                            if (!s.cols[c].Visible) continue;
                            int w = s.cols[c].Size;
                            string text = h.GetTextCore(hr, c);
                            if (text == "" && hr == h.RowCount - 1) text = s.cols[c].Label ?? Columns.Letter(c);
                            HeaderBox(g, new Rectangle(x, y, w, h.rows[hr].Size), text, s.ActiveColumnIndex == c);
                            x += w;
                        }
                        y += h.rows[hr].Size;
                    }
                    foreach (CellRange sp in h.SpanCells)
                    {
                        int x = ColX(s, sp.Column), w = 0, y0 = 0, hh = 0;
                        for (int c = sp.Column; c < sp.Column + sp.ColumnCount && c < s.ColumnCount; c++) if (s.cols[c].Visible) w += s.cols[c].Size;
                        for (int i = 0; i < sp.Row; i++) y0 += h.rows[i].Size;
                        for (int i = sp.Row; i < sp.Row + sp.RowCount && i < h.RowCount; i++) hh += h.rows[i].Size;
                        HeaderBox(g, new Rectangle(x, y0, w, hh), h.GetTextCore(sp.Row, sp.Column), false);
                    }
                    g.ResetClip();
                }
                if (rhw > 0)
                {
                    g.SetClip(new Rectangle(0, chh, rhw, area.Height));
                    int y = chh;
                    SheetView h = s.RowHeader.Sheet;
                    for (int r = topRow; r < s.RowCount && y < area.Bottom; r++)
                    {
                        if (!s.rows[r].Visible) continue;
                        string text = r < h.RowCount ? h.GetTextCore(r, 0) : "";
                        if (text == "") text = s.rows[r].Label ?? (r + s.StartingRowNumber).ToString();
                        HeaderBox(g, new Rectangle(0, y, rhw, s.rows[r].Size), text, s.ActiveRowIndex == r);
                        y += s.rows[r].Size;
                    }
                    g.ResetClip();
                }
                if (rhw > 0 && chh > 0) HeaderBox(g, new Rectangle(0, 0, rhw, chh), "", false);
            }
        }

        private void HeaderBox(Graphics g, Rectangle r, string text, bool active)
        {
            using (SolidBrush b = new SolidBrush(active ? Color.FromArgb(255, 213, 141) : SystemColors.Control)) g.FillRectangle(b, r);
            g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
            TextRenderer.DrawText(g, text, Font, r, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }

        private Rectangle TabRect(int i)
        {
            int w = Math.Min(ClientSize.Width / 2, 80 * sheets.Count) / Math.Max(1, sheets.Count);
            return new Rectangle(i * w, ClientSize.Height - hbar.Height, w, hbar.Height);
        }
        private void PaintTabs(Graphics g)
        {
            for (int i = 0; i < sheets.Count; i++)
            {
                Rectangle r = TabRect(i);
                g.FillRectangle(i == ActiveSheetIndex ? Brushes.White : SystemBrushes.Control, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                TextRenderer.DrawText(g, sheets[i].SheetName, Font, r, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
        }
        #endregion

        #region hit testing and mouse
        /// <summary>0 none, 1 cell, 2 column header, 3 row header, 4 corner, 5 sheet tab (row = tab index).</summary>
        private int HitTest(Point pt, out int row, out int col)
        {
            row = col = -1;
            SheetView s = ActiveSheet;
            if (s == null) return 0;
            if (TabsShown) for (int i = 0; i < sheets.Count; i++) if (TabRect(i).Contains(pt)) { row = i; return 5; }
            Rectangle area = CellArea;
            if (pt.X < area.X && pt.Y < area.Y) return 4;
            if (pt.X >= area.Right || pt.Y >= area.Bottom) return 0;
            int x = area.X;
            if (pt.X >= area.X)
                foreach (int c in ShownColumns(s)) { if (!s.cols[c].Visible) continue; x += s.cols[c].Size; if (pt.X < x) { col = c; break; } }
            int y = area.Y;
            if (pt.Y >= area.Y)
                for (int r = topRow; r < s.RowCount; r++) { if (!s.rows[r].Visible) continue; y += s.rows[r].Size; if (pt.Y < y) { row = r; break; } }
            if (pt.Y < area.Y) return col < 0 ? 0 : 2;
            if (pt.X < area.X) return row < 0 ? 0 : 3;
            if (row < 0 || col < 0) return 0;
            CellRange sp = s.GetSpanCell(row, col);
            if (sp != null) { row = sp.Row; col = sp.Column; }
            return 1;
        }

        public HitTestInformation HitTest(int x, int y)
        {
            int r, c;
            int hit = HitTest(new Point(x, y), out r, out c);
            HitTestType[] types = { HitTestType.None, HitTestType.Viewport, HitTestType.ColumnHeader, HitTestType.RowHeader, HitTestType.SheetCorner, HitTestType.TabStrip };
            return new HitTestInformation(types[hit], r, c);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int r, c;
            int hit = HitTest(e.Location, out r, out c);
            SheetView s = ActiveSheet;
            if (hit == 5)
            {
                SheetTabClickEventArgs a = new SheetTabClickEventArgs(r);
                if (SheetTabClick != null) SheetTabClick(this, a);
                if (!a.Cancel && r < sheets.Count) ActiveSheetIndex = r;
                return;
            }
            if (hit == 0 || hit == 4) return;
            EndEdit(true);
            CellClickEventArgs ce = new CellClickEventArgs(View(s), r, c, e.X, e.Y, e.Button, hit == 2, hit == 3);
            if (CellClick != null) CellClick(this, ce);
            if (ce.Cancel) return;
            if (hit == 2) { s.SetActiveCell(s.ActiveRowIndex, c); s.selections.Add(new CellRange(-1, c, -1, 1)); RaiseSelection(s); }
            else if (hit == 3) { s.SetActiveCell(r, s.ActiveColumnIndex); s.selections.Add(new CellRange(r, -1, 1, -1)); RaiseSelection(s); }
            else
            {
                if ((ModifierKeys & Keys.Shift) != 0) { Extend(s, r, c); return; }
                MoveTo(s, r, c);
                anchor = new Point(c, r);
                dragging = e.Button == MouseButtons.Left;
                if (e.Button == MouseButtons.Left && s.EffectiveCellType(r, c) is ButtonCellType && ButtonClicked != null)
                    ButtonClicked(this, new EditorNotifyEventArgs(View(s), null, r, c));
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int r, c;
            int hit = HitTest(e.Location, out r, out c);
            SheetView s = ActiveSheet;
            if (dragging && hit == 1 && (r != anchor.Y || c != anchor.X)) Extend(s, r, c);
            if (hit == 1 && e.Button == MouseButtons.None)
            {
                string note = s.GetNote(r, c);
                if (tip.GetToolTip(this) != (note ?? "")) tip.SetToolTip(this, note ?? "");
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); dragging = false; }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int r, c;
            int hit = HitTest(e.Location, out r, out c);
            if (hit < 1 || hit > 3) return;
            CellClickEventArgs ce = new CellClickEventArgs(View(ActiveSheet), r, c, e.X, e.Y, e.Button, hit == 2, hit == 3);
            if (CellDoubleClick != null) CellDoubleClick(this, ce);
            if (!ce.Cancel && hit == 1) BeginEdit(null);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SheetView s = ActiveSheet;
            if (s == null) return;
            EndEdit(true);
            topRow = Math.Max(0, Math.Min(s.RowCount - 1, topRow - Math.Sign(e.Delta) * 3));
            vbar.Value = Math.Min(vbar.Maximum, topRow);
            Invalidate();
        }

        private void Extend(SheetView s, int r, int c)
        {
            if (anchor.X < 0) anchor = new Point(s.ActiveColumnIndex, s.ActiveRowIndex);
            s.selections.Clear();
            s.selections.Add(new CellRange(Math.Min(r, anchor.Y), Math.Min(c, anchor.X), Math.Abs(r - anchor.Y) + 1, Math.Abs(c - anchor.X) + 1));
            RaiseSelection(s);
            Invalidate();
        }
        private void RaiseSelection(SheetView s)
        {
            if (SelectionChanged != null && s.selections.Count > 0) SelectionChanged(this, new SelectionChangedEventArgs(View(s), s.selections[s.selections.Count - 1]));
        }

        /// <summary>Makes (r, c) the active cell, raising LeaveCell and SelectionChanged.</summary>
        private void MoveTo(SheetView s, int r, int c)
        {
            r = Math.Max(0, Math.Min(r, s.RowCount - 1));
            c = Math.Max(0, Math.Min(c, s.ColumnCount - 1));
            s.SetActiveCell(r, c);
            s.selections.Add(new CellRange(r, c, 1, 1));
            anchor = new Point(c, r);
            ShowActiveCell(VerticalPosition.Center, HorizontalPosition.Center);
            RaiseSelection(s);
        }
        #endregion

        #region keyboard
        protected override bool IsInputKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            return k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right || k == Keys.Tab || k == Keys.Enter || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            SheetView s = ActiveSheet;
            if (e.Handled || s == null) return;
            int r = s.ActiveRowIndex, c = s.ActiveColumnIndex;
            switch (e.KeyCode)
            {
                case Keys.Up: MoveTo(s, r - 1, c); break;
                case Keys.Down: case Keys.Enter: MoveTo(s, r + 1, c); break;
                case Keys.Left: MoveTo(s, r, c - 1); break;
                case Keys.Right: MoveTo(s, r, c + 1); break;
                case Keys.Tab: MoveTo(s, r, e.Shift ? c - 1 : c + 1); break;
                case Keys.PageDown: MoveTo(s, r + 20, c); break;
                case Keys.PageUp: MoveTo(s, r - 20, c); break;
                case Keys.Home: MoveTo(s, e.Control ? 0 : r, 0); break;
                case Keys.F2: BeginEdit(null); break;
                case Keys.Delete:
                    foreach (CellRange sel in Targets(s))
                        for (int i = sel.Row; i < sel.Row + sel.RowCount; i++)
                            for (int j = sel.Column; j < sel.Column + sel.ColumnCount; j++)
                                if (!(s.Protect && s.EffectiveLocked(i, j))) { s.SetValue(i, j, null); RaiseChange(s, i, j); }
                    break;
                case Keys.C: if (e.Control) ClipboardCopy(); break;
                case Keys.X: if (e.Control) ClipboardCut(); break;
                case Keys.V: if (e.Control) ClipboardPaste(); break;
                default: return;
            }
            e.Handled = true;
            Invalidate();
        }

        /// <summary>Typed characters are the cells' own, not mnemonics of the window's menus.</summary>
        protected override bool IsInputChar(char charCode) { return true; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar) && editor == null) { BeginEdit(e.KeyChar.ToString()); e.Handled = true; }
        }

        private List<CellRange> Targets(SheetView s)
        {
            List<CellRange> list = new List<CellRange>();
            foreach (CellRange r in s.selections)
            {
                int row = r.Row, col = r.Column, rc = r.RowCount, cc = r.ColumnCount;
                s.Normalize(ref row, ref col, ref rc, ref cc);
                list.Add(new CellRange(row, col, rc, cc));
            }
            if (list.Count == 0) list.Add(new CellRange(s.ActiveRowIndex, s.ActiveColumnIndex, 1, 1));
            return list;
        }
        #endregion

        #region editing
        /// <summary>Puts the cell type's editor over the active cell; text, when given, replaces the value.</summary>
        private void BeginEdit(string text)
        {
            SheetView s = ActiveSheet;
            if (s == null || editor != null) return;
            int r = s.ActiveRowIndex, c = s.ActiveColumnIndex;
            if (s.Protect && s.EffectiveLocked(r, c)) return;
            BaseCellType t = s.EffectiveCellType(r, c) ?? general;
            Control ed = t.GetEditorControl(AppearanceOf(s, r, c), 1f);
            if (ed == null) return;
            editType = t; editor = ed; editRow = r; editCol = c; editSheet = s;
            CellRange sp = s.GetSpanCell(r, c);
            ed.Bounds = Rectangle.Inflate(sp == null ? CellRect(s, r, c, 1, 1) : CellRect(s, sp.Row, sp.Column, sp.RowCount, sp.ColumnCount), -1, -1);
            string f = s.GetFormula(r, c);
            if (f != "" && text == null) t.SetEditorValue("=" + f); else t.SetEditorValue(text != null ? (object)text : s.GetValue(r, c));
            ed.TextChanged += EditorTextChanged;
            ed.KeyDown += EditorKeyDown;
            ed.Leave += EditorLeave;
            Controls.Add(ed);
            ed.Visible = true;
            ed.Focus();
            // An editor made of several controls (a text box with buttons) has its focused text box
            // take the typed text and hand Enter, Tab and Escape back as the editor's own keys.
            TextBoxBase tb = ed as TextBoxBase ?? FocusedTextBox(ed);
            if (tb != null) { if (text != null) tb.SelectionStart = tb.Text.Length; else tb.SelectAll(); }
            if (tb != null && tb != ed) { editorText = tb; tb.KeyDown += EditorKeyDown; }
        }

        private static TextBoxBase FocusedTextBox(Control c)
        {
            foreach (Control child in c.Controls)
            {
                TextBoxBase tb = child.Focused ? child as TextBoxBase : FocusedTextBox(child);
                if (tb != null) return tb;
            }
            return null;
        }

        private void EditorTextChanged(object sender, EventArgs e)
        {
            if (EditChange != null) EditChange(this, new EditorNotifyEventArgs(View(editSheet), editor, editRow, editCol));
        }

        private void EditorLeave(object sender, EventArgs e) { EndEdit(true); }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { EndEdit(false); e.Handled = true; Focus(); }
            else if (e.KeyCode == Keys.Enter && !(editor is TextBox && ((TextBox)editor).Multiline && e.Shift) || e.KeyCode == Keys.Tab)
            {
                EndEdit(true); e.Handled = true; Focus();
                OnKeyDown(new KeyEventArgs(e.KeyData));
            }
        }

        /// <summary>Leaves edit mode, storing the editor's value when commit is true, and raises Change.</summary>
        private void EndEdit(bool commit)
        {
            if (editor == null) return;
            Control ed = editor;
            SheetView s = editSheet;
            editor = null;
            ed.TextChanged -= EditorTextChanged;
            ed.KeyDown -= EditorKeyDown;
            ed.Leave -= EditorLeave;
            if (editorText != null) { editorText.KeyDown -= EditorKeyDown; editorText = null; }
            if (commit && s != null && editType.StopEditing())
            {
                object v = editType.GetEditorValue();
                string text = v as string;
                object old = s.GetValue(editRow, editCol);
                string oldFormula = s.GetFormula(editRow, editCol);
                if (text != null && text.StartsWith("=") && text.Length > 1) s.SetFormula(editRow, editCol, text.Substring(1));
                else s.SetValue(editRow, editCol, v);
                if (!Equals(old, s.GetValue(editRow, editCol)) || oldFormula != s.GetFormula(editRow, editCol)) RaiseChange(s, editRow, editCol);
            }
            else editType.CancelEditing();
            Controls.Remove(ed);
            Invalidate();
        }

        private void RaiseChange(SheetView s, int r, int c) { if (Change != null) Change(this, new ChangeEventArgs(View(s), r, c)); }

        internal void StopCellEditing() { EndEdit(true); }
        internal Control EditingControl { get { return editor; } }
        #endregion

        #region clipboard
        private void ClipboardCopy()
        {
            SheetView s = ActiveSheet;
            CellRange r = Targets(s)[0];
            StringBuilder b = new StringBuilder();
            for (int i = r.Row; i < r.Row + r.RowCount; i++)
            {
                for (int j = r.Column; j < r.Column + r.ColumnCount; j++) { if (j > r.Column) b.Append('\t'); b.Append(s.GetText(i, j)); }
                b.Append("\r\n");
            }
            Clipboard.SetText(b.ToString());
        }
        private void ClipboardCut()
        {
            ClipboardCopy();
            SheetView s = ActiveSheet;
            CellRange r = Targets(s)[0];
            s.ClearRange(r.Row, r.Column, r.RowCount, r.ColumnCount, true);
        }
        private void ClipboardPaste()
        {
            if (!Clipboard.ContainsText()) return;
            SheetView s = ActiveSheet;
            string[] lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string[] parts = lines[i].Split('\t');
                for (int j = 0; j < parts.Length; j++)
                {
                    int r = s.ActiveRowIndex + i, c = s.ActiveColumnIndex + j;
                    if (r >= s.RowCount || c >= s.ColumnCount || (s.Protect && s.EffectiveLocked(r, c))) continue;
                    s.SetText(r, c, parts[j]);
                    RaiseChange(s, r, c);
                }
            }
        }
        #endregion

        #region viewport
        /// <summary>
        /// This stub ignores both viewport indexes and scrolls its single view. FarPoint Spread
        /// scrolls the row and column viewports named by them.
        /// </summary>
        public void ShowCell(int viewportRowIndex, int viewportColumnIndex, int row, int column, VerticalPosition vertical, HorizontalPosition horizontal)
        {
            SheetView s = ActiveSheet;
            if (s == null) return;
            Rectangle area = CellArea;
            Rectangle rc = CellRect(s, row, column, 1, 1);
            if (rc.Top < area.Top || rc.Bottom > area.Bottom) topRow = Math.Max(0, vertical == VerticalPosition.Top ? row : row - Math.Max(0, area.Height / 2 / 20));
            if (rc.Left < area.Left || rc.Right > area.Right) leftCol = Math.Max(0, horizontal == HorizontalPosition.Left ? column : column - 1);
            SyncBars();
            Invalidate();
        }
        private void ShowActiveCell(VerticalPosition vertical, HorizontalPosition horizontal)
        {
            SheetView s = ActiveSheet;
            if (s != null) ShowCell(0, 0, s.ActiveRowIndex, s.ActiveColumnIndex, vertical, horizontal);
        }
        /// <summary>
        /// This stub ignores viewportIndex and moves the single view's left column. FarPoint Spread
        /// scrolls only the column viewport given by that index.
        /// </summary>
        public void SetViewportLeftColumn(int viewportIndex, int column) { leftCol = Math.Max(0, column); SyncBars(); Invalidate(); }
        public void SetViewportLeftColumn(int rowViewportIndex, int columnViewportIndex, int column) { SetViewportLeftColumn(columnViewportIndex, column); }
        /// <summary>Where a cell of the active sheet lies in the control, in client coordinates.</summary>
        public Rectangle GetCellRectangle(int rowViewportIndex, int columnViewportIndex, int row, int column)
        {
            // The two viewport indexes are ignored here: the rectangle is always measured in the
            // single view. FarPoint Spread measures it in the viewports named by them.
            SheetView s = ActiveSheet;
            return s == null ? Rectangle.Empty : CellRect(s, row, column, 1, 1);
        }
        /// <summary>
        /// This stub always gives 0 here and in the column overload below, since it keeps a single
        /// viewport. FarPoint Spread returns the index of the viewport that holds the active cell
        /// when the sheet is split into several viewports.
        /// </summary>
        public int GetActiveRowViewportIndex() { return 0; }
        public int GetActiveColumnViewportIndex() { return 0; }
        private void SyncBars()
        {
            if (vbar.Maximum >= topRow) vbar.Value = topRow;
            if (hbar.Maximum >= leftCol) hbar.Value = leftCol;
        }
        #endregion

        #region printing and files
        /// <summary>Prints a sheet (index -1 prints the active one), with a preview when PrintInfo.Preview is set.</summary>
        public void PrintSheet(int sheetIndex) { PrintSheet(sheetIndex < 0 ? ActiveSheet : sheets[sheetIndex]); }
        public void PrintSheet(SheetView sheet)
        {
            if (sheet == null) return;
            sheet.EnsureCalculated();
            PrintInfo pi = sheet.PrintInfo;
            int nextRow = 0, page = 0;
            int lastRow = Math.Max(1, sheet.NonEmptyRowCount), lastCol = Math.Max(1, sheet.NonEmptyColumnCount);
            foreach (CellRange sp in sheet.SpanCells)
            {
                lastRow = Math.Max(lastRow, Math.Min(sheet.RowCount, sp.Row + sp.RowCount));
                lastCol = Math.Max(lastCol, Math.Min(sheet.ColumnCount, sp.Column + sp.ColumnCount));
            }
            using (PrintDocument doc = new PrintDocument())
            {
                doc.DocumentName = sheet.SheetName;
                doc.BeginPrint += (s, e) => { nextRow = 0; page = 0; };
                doc.PrintPage += (s, e) =>
                {
                    Rectangle m = e.MarginBounds;
                    page++;
                    // rows of this page: the repeated rows, then body rows until the page is full or a page break
                    List<int> rows = new List<int>();
                    int h = pi.ShowColumnHeaders && sheet.ColumnHeader.Visible ? 20 : 0;
                    if (page > 1 && pi.RepeatRowStart >= 0)
                        for (int r = pi.RepeatRowStart; r <= Math.Max(pi.RepeatRowStart, pi.RepeatRowEnd) && r < sheet.RowCount; r++)
                            if (sheet.rows[r].Visible) { rows.Add(r); h += sheet.rows[r].Size; }
                    int row = nextRow;
                    for (; row < lastRow; row++)
                    {
                        if (!sheet.rows[row].Visible) continue;
                        if (row > nextRow && (sheet.rows[row].PageBreak || h + sheet.rows[row].Size > m.Height - 20)) break;
                        rows.Add(row); h += sheet.rows[row].Size;
                    }
                    nextRow = row;
                    int w = pi.ShowRowHeaders && sheet.RowHeader.Visible ? 40 : 0;
                    for (int c = 0; c < lastCol; c++) if (sheet.cols[c].Visible) w += sheet.cols[c].Size;
                    int left = m.Left, top = m.Top;
                    if (pi.Centering == Centering.Horizontal || pi.Centering == Centering.Both) left += Math.Max(0, (m.Width - w) / 2);
                    if (pi.Centering == Centering.Vertical || pi.Centering == Centering.Both) top += Math.Max(0, (m.Height - 20 - h) / 2);
                    PrintRows(e.Graphics, sheet, rows, lastCol, left, top);
                    if (!string.IsNullOrEmpty(pi.Footer))
                        TextRenderer.DrawText(e.Graphics, pi.Footer.Replace("/p", page.ToString()), Font,
                            new Rectangle(m.Left, m.Bottom - 18, m.Width, 18), Color.Black, TextFormatFlags.HorizontalCenter);
                    e.HasMorePages = nextRow < lastRow;
                };
                if (pi.Preview)
                    using (PrintPreviewDialog d = new PrintPreviewDialog { Document = doc })
                    {
                        PrintPreviewShowingEventArgs pe = new PrintPreviewShowingEventArgs(d);
                        if (PrintPreviewShowing != null) PrintPreviewShowing(this, pe);
                        if (!pe.Cancel) d.ShowDialog(FindForm());
                    }
                else if (!pi.ShowPrintDialog) doc.Print();
                else using (PrintDialog d = new PrintDialog { Document = doc }) { if (d.ShowDialog(FindForm()) == DialogResult.OK) doc.Print(); }
            }
        }

        /// <summary>Paints the given rows (and columns up to lastCol) of a sheet at left, top, with headers as PrintInfo asks.</summary>
        private void PrintRows(Graphics g, SheetView s, List<int> rows, int lastCol, int left, int top)
        {
            PrintInfo pi = s.PrintInfo;
            lastCol = Math.Min(lastCol, s.ColumnCount);
            int rhw = pi.ShowRowHeaders && s.RowHeader.Visible ? 40 : 0;
            int chh = pi.ShowColumnHeaders && s.ColumnHeader.Visible ? 20 : 0;
            Dictionary<int, int> xs = new Dictionary<int, int>(), ys = new Dictionary<int, int>();
            int x = left + rhw;
            for (int c = 0; c < lastCol; c++) { xs[c] = x; if (s.cols[c].Visible) x += s.cols[c].Size; }
            int y = top + chh;
            foreach (int r in rows) { ys[r] = y; y += s.rows[r].Size; }
            if (chh > 0)
                for (int c = 0; c < lastCol; c++)
                    if (s.cols[c].Visible) HeaderBox(g, new Rectangle(xs[c], top, s.cols[c].Size, chh), new Column(s, c, c).Label, false);
            if (rhw > 0)
                foreach (int r in rows) HeaderBox(g, new Rectangle(left, ys[r], rhw, s.rows[r].Size), new Row(s, r, r).Label, false);
            HashSet<long> covered = new HashSet<long>();
            foreach (CellRange sp in s.SpanCells)
            {
                for (int r = sp.Row; r < sp.Row + sp.RowCount; r++)
                    for (int c = sp.Column; c < sp.Column + sp.ColumnCount; c++) covered.Add(SheetView.Key(r, c));
                if (!ys.ContainsKey(sp.Row) || !xs.ContainsKey(sp.Column)) continue;
                int w = 0, h = 0;
                for (int c = sp.Column; c < sp.Column + sp.ColumnCount && c < lastCol; c++) if (s.cols[c].Visible) w += s.cols[c].Size;
                for (int r = sp.Row; r < sp.Row + sp.RowCount; r++) if (rows.Contains(r)) h += s.rows[r].Size;
                PaintCell(g, s, sp.Row, sp.Column, new Rectangle(xs[sp.Column], ys[sp.Row], w, h), false);
            }
            foreach (int r in rows)
                for (int c = 0; c < lastCol; c++)
                    if (s.cols[c].Visible && !covered.Contains(SheetView.Key(r, c)))
                        PaintCell(g, s, r, c, new Rectangle(xs[c], ys[r], s.cols[c].Size, s.rows[r].Size), false);
        }

        /// <summary>Writes every sheet to an Excel file (through NPOI).</summary>
        public bool SaveExcel(string fileName, FarPoint.Excel.ExcelSaveFlags flags) { FarPoint.Excel.ExcelFile.Save(this, fileName); return true; }
        /// <summary>
        /// This overload passes NoFlagsSet, but the flags overload above ignores its flags in this
        /// stub and always reports true. FarPoint Spread applies the ExcelSaveFlags it is given
        /// when writing the file.
        /// </summary>
        public bool SaveExcel(string fileName) { return SaveExcel(fileName, FarPoint.Excel.ExcelSaveFlags.NoFlagsSet); }
        /// <summary>Replaces the sheets with those of an Excel file.</summary>
        public bool OpenExcel(string fileName) { FarPoint.Excel.ExcelFile.Open(this, fileName, null); return true; }
        /// <summary>Loads one named sheet of an Excel file into the active sheet.</summary>
        public bool OpenExcel(string fileName, string sheetName) { FarPoint.Excel.ExcelFile.Open(this, fileName, sheetName); return true; }

        /// <summary>Writes the spread (all sheets) as XML to a stream.</summary>
        public void Save(Stream stream, bool dataOnly) { SpreadSerializer.SaveXml(this, stream); }
        /// <summary>
        /// This stub ignores dataOnly, so the same XML is written whether it is true or false.
        /// FarPoint Spread saves only the cell data when it is true.
        /// </summary>
        public void Save(string fileName, bool dataOnly) { using (FileStream f = File.Create(fileName)) Save(f, dataOnly); }
        /// <summary>Reads back what Save wrote.</summary>
        public void Open(Stream stream) { SpreadSerializer.OpenXml(this, stream); }
        public void Open(string fileName) { using (FileStream f = File.OpenRead(fileName)) Open(f); }
        #endregion
    }
}
