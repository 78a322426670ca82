// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win): borders, pictures and
// the object serializer that the Cyroto parts use. Written from the parts' own calls.
using System;
using System.Drawing;
using System.IO;
using System.Xml;

namespace FarPoint.Win
{
    public enum ComplexBorderSideStyle { None, Flat, ThinLine, MediumLine, ThickLine, Dotted, Dashed }

    public enum VisualStyles { Auto, On, Off }

    /// <summary>One side of a cell border: a line style and a colour.</summary>
    [Serializable]
    public partial class ComplexBorderSide
    {
        public ComplexBorderSide(ComplexBorderSideStyle style) : this(style, Color.Black) { }
        public ComplexBorderSide(ComplexBorderSideStyle style, Color color) { Style = style; Color = color; }
        public ComplexBorderSide(Color color, int width) { Style = ComplexBorderSideStyle.Flat; Color = color; Width = width; }
        public ComplexBorderSideStyle Style { get; set; }
        public Color Color { get; set; }
        public int Width { get; set; } = 1;

        internal void Draw(Graphics g, int x1, int y1, int x2, int y2)
        {
            if (Style == ComplexBorderSideStyle.None) return;
            using (Pen p = new Pen(Color, Style == ComplexBorderSideStyle.ThickLine ? 3 : Style == ComplexBorderSideStyle.MediumLine ? 2 : Math.Max(1, Width)))
            {
                if (Style == ComplexBorderSideStyle.Dotted) p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                if (Style == ComplexBorderSideStyle.Dashed) p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawLine(p, x1, y1, x2, y2);
            }
        }
    }

    /// <summary>A cell border of four sides (left, top, right, bottom).</summary>
    [Serializable]
    public partial class ComplexBorder
    {
        public ComplexBorder(ComplexBorderSide side) : this(side, side, side, side) { }
        public ComplexBorder(ComplexBorderSide left, ComplexBorderSide top, ComplexBorderSide right, ComplexBorderSide bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }
        public ComplexBorderSide Left { get; set; }
        public ComplexBorderSide Top { get; set; }
        public ComplexBorderSide Right { get; set; }
        public ComplexBorderSide Bottom { get; set; }

        internal void Draw(Graphics g, Rectangle r)
        {
            if (Left != null) Left.Draw(g, r.Left, r.Top, r.Left, r.Bottom - 1);
            if (Top != null) Top.Draw(g, r.Left, r.Top, r.Right - 1, r.Top);
            if (Right != null) Right.Draw(g, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            if (Bottom != null) Bottom.Draw(g, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
        }
    }

    /// <summary>An image used as a background of a shape or cell.</summary>
    public partial class Picture
    {
        public Picture(Image image) { Image = image; }
        public Image Image { get; set; }
        public RenderStyle Style { get; set; }
    }

    /// <summary>Writes an object (a SheetView) to XML and reads it back.</summary>
    public static partial class Serializer
    {
        public static string GetObjectXml(object obj, string name)
        {
            StringWriter sw = new StringWriter();
            using (XmlWriter w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement(name);
                if (obj is FarPoint.Win.Spread.SheetView)
                    FarPoint.Win.Spread.Model.SpreadSerializer.WriteSheet(w, (FarPoint.Win.Spread.SheetView)obj);
                w.WriteEndElement();
            }
            return sw.ToString();
        }

        public static object LoadObjectXml(Type type, string xml, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != name) return null;
            // In this stub only SheetView types are rebuilt, and any other type gives null;
            // FarPoint's Serializer also loads its other serializable objects from XML.
            // GetObjectXml likewise writes only an empty element for anything but a SheetView.
            if (typeof(FarPoint.Win.Spread.SheetView).IsAssignableFrom(type))
            {
                FarPoint.Win.Spread.SheetView sheet = (FarPoint.Win.Spread.SheetView)Activator.CreateInstance(type);
                XmlElement s = root["Sheet"];
                if (s != null) FarPoint.Win.Spread.Model.SpreadSerializer.ReadSheet(s, sheet);
                return sheet;
            }
            return null;
        }
    }
}

namespace FarPoint.Win.SuperEdit
{
    public enum AcceptsArrowKeys { None, All, AllArrows, LeftRight, UpDown }
}
