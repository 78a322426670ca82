// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread.DrawingSpace):
// the rectangle shape of a sheet's drawing layer, with the switches for moving, sizing, rotating,
// printing and showing its text, its position and size, its text and its click.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FarPoint.Win.Spread.DrawingSpace
{
    /// <summary>How a shape may be moved.</summary>
    public enum Moving { None, Horizontal, Vertical, Free }

    /// <summary>How a shape may be resized.</summary>
    public enum Sizing { None, Height, Width, HeightAndWidth }

    /// <summary>A rectangle shape that can show a text.</summary>
    public partial class RectangleShape : PSShape
    {
        public bool CanFocus { get; set; }
        public Moving CanMove { get; set; }
        public bool CanPrint { get; set; }
        public bool CanRenderText { get; set; }
        public bool CanRotate { get; set; }
        public Sizing CanSize { get; set; }
        public bool Redraw { get; set; }
        public string Text { get; set; }

        public int Left { get { return Bounds.X; } set { Bounds = new Rectangle(value, Bounds.Y, Bounds.Width, Bounds.Height); } }
        public int Top { get { return Bounds.Y; } set { Bounds = new Rectangle(Bounds.X, value, Bounds.Width, Bounds.Height); } }
        public int Width { get { return Bounds.Width; } set { Bounds = new Rectangle(Bounds.X, Bounds.Y, value, Bounds.Height); } }
        public int Height { get { return Bounds.Height; } set { Bounds = new Rectangle(Bounds.X, Bounds.Y, Bounds.Width, value); } }
        /// <summary>The shape's bounds on the sheet.</summary>
        public Rectangle Rectangle { get { return Bounds; } }
        /// <summary>The spread control that shows the shape's sheet.</summary>
        public Control Parent { get { return Sheet == null ? null : Sheet.Parent; } }

        public event EventHandler Click;
        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null) Click(this, e);
        }

        internal override void Paint(Graphics g, Point origin)
        {
            base.Paint(g, origin);
            Rectangle r = Bounds; r.Offset(origin);
            g.DrawRectangle(Pens.Black, r);
            if (CanRenderText && !string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(g, Text, Control.DefaultFont, r, Color.Black, TextFormatFlags.WordBreak);
        }
    }
}
