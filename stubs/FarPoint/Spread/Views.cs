// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread): views of a sheet
// in a control, hit testing, print preview arguments, the span model and drawing shapes the parts use.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace FarPoint.Win.Spread
{
    /// <summary>A sheet as shown in one spread control.</summary>
    public partial class SpreadView
    {
        private readonly SheetView sheet;
        internal SpreadView(FpSpread owner, SheetView sheet) { Owner = owner; this.sheet = sheet; }
        public FpSpread Owner { get; private set; }
        public SheetView GetSheetView() { return sheet; }
        /// <summary>The cell at a point of the control (client coordinates), or null outside the cells.</summary>
        public Model.CellRange GetCellFromPixel(int x, int y)
        {
            HitTestInformation h = Owner.HitTest(x, y);
            return h.Type == HitTestType.Viewport ? new Model.CellRange(h.ViewportInfo.Row, h.ViewportInfo.Column, 1, 1) : null;
        }
    }

    public enum HitTestType { None, Viewport, Cell = Viewport, ColumnHeader, RowHeader, SheetCorner, TabStrip, HorizontalScrollBar, VerticalScrollBar }

    public partial class ViewportHitTestInformation
    {
        internal ViewportHitTestInformation(int row, int column) { Row = row; Column = column; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public partial class HeaderHitTestInformation
    {
        internal HeaderHitTestInformation(int row, int column) { Row = row; Column = column; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    /// <summary>What lies under a point of the control.</summary>
    public partial class HitTestInformation
    {
        internal HitTestInformation(HitTestType type, int row, int column)
        {
            Type = type;
            ViewportInfo = new ViewportHitTestInformation(type == HitTestType.Viewport ? row : -1, type == HitTestType.Viewport ? column : -1);
            HeaderInfo = new HeaderHitTestInformation(row, column);
        }
        public HitTestType Type { get; private set; }
        public ViewportHitTestInformation ViewportInfo { get; private set; }
        public HeaderHitTestInformation HeaderInfo { get; private set; }
    }

    public partial class PrintPreviewShowingEventArgs : EventArgs
    {
        internal PrintPreviewShowingEventArgs(PrintPreviewDialog dialog) { PreviewDialog = dialog; }
        internal PrintPreviewDialog PreviewDialog { get; private set; }
        public PrintPreviewControl PreviewControl { get { return PreviewDialog.PrintPreviewControl; } }
        public bool Cancel { get; set; }
    }
    public delegate void PrintPreviewShowingEventHandler(object sender, PrintPreviewShowingEventArgs e);

    /// <summary>The cell under edit, for Cell.Editor: StopEditing stores the edit.</summary>
    public partial class CellEditor
    {
        private readonly FpSpread spread;
        internal CellEditor(FpSpread spread) { this.spread = spread; }
        public Control Control { get { return spread.EditingControl; } }
        public bool StopEditing() { spread.StopCellEditing(); return true; }
    }

    /// <summary>The models behind a sheet; only spans are kept apart from the cells.</summary>
    public partial class SheetModels
    {
        internal SheetModels(SheetView sheet) { Span = new SpanModel(sheet); }
        public SpanModel Span { get; private set; }
    }

    public partial class SpanModel
    {
        private readonly SheetView sheet;
        internal SpanModel(SheetView sheet) { this.sheet = sheet; }
        public void Add(int row, int column, int rowCount, int columnCount) { sheet.AddSpanCell(row, column, rowCount, columnCount); }
        /// <summary>The span covering the cell, or null.</summary>
        public Model.CellRange Find(int row, int column) { return sheet.GetSpanCell(row, column); }
    }
}

namespace FarPoint.Win
{
    public enum RenderStyle { Normal, Stretch, Tile, StretchAndScale }

    /// <summary>A drawn element without its own window (shapes on a sheet).</summary>
    public partial class ElementWindowless
    {
        internal FarPoint.Win.Spread.SheetView Sheet;
        public Rectangle Bounds { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        /// <summary>Repaints the element.</summary>
        public void Update() { if (Sheet != null) Sheet.Invalidate(); }
        internal virtual void Paint(Graphics g, Point origin) { }
    }
}

namespace FarPoint.Win.Spread.DrawingSpace
{
    /// <summary>A drawing object of a sheet; the sheet's DrawingContainer holds the others.</summary>
    public partial class PSObject : ElementWindowless
    {
        private readonly ArrayList contained = new ArrayList();
        public ArrayList ContainedObjects { get { return contained; } }
        internal override void Paint(Graphics g, Point origin) { foreach (ElementWindowless e in contained) if (e.Visible) e.Paint(g, origin); }
    }

    /// <summary>A rectangle shape with an optional background picture.</summary>
    public partial class PSShape : PSObject
    {
        public Picture BackgroundImage { get; set; }
        public Color BackColor { get; set; } = Color.Transparent;
        internal override void Paint(Graphics g, Point origin)
        {
            Rectangle r = Bounds; r.Offset(origin);
            if (BackColor.A > 0) using (SolidBrush b = new SolidBrush(BackColor)) g.FillRectangle(b, r);
            if (BackgroundImage != null && BackgroundImage.Image != null)
            {
                if (BackgroundImage.Style == RenderStyle.Normal) g.DrawImage(BackgroundImage.Image, r.Location);
                else g.DrawImage(BackgroundImage.Image, r);
            }
            base.Paint(g, origin);
        }
    }
}
