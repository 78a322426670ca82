// Stands in for the outside library Lassalle AddFlow (Lassalle.Flow.dll): node outlines and link routes.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lassalle.Flow
{
    internal static partial class ShapePainter
    {
        /// <summary>Outline of a node of the given style inside r (close kin share one outline).</summary>
        public static GraphicsPath Path(ShapeStyle style, RectangleF r)
        {
            GraphicsPath p = new GraphicsPath();
            float l = r.Left, t = r.Top, w = r.Width, h = r.Height, cx = l + w / 2, cy = t + h / 2, rr = r.Right, b = r.Bottom;
            switch (style)
            {
                case ShapeStyle.Ellipse: case ShapeStyle.Connector: case ShapeStyle.Or: case ShapeStyle.SummingJunction:
                case ShapeStyle.OffPageConnection:
                    p.AddEllipse(r); break;
                case ShapeStyle.RoundRect: case ShapeStyle.Termination: case ShapeStyle.AlternateProcess:
                    float d = Math.Min(Math.Min(w, h), 20);
                    if (d <= 0) { p.AddRectangle(r); break; }
                    p.AddArc(l, t, d, d, 180, 90); p.AddArc(rr - d, t, d, d, 270, 90);
                    p.AddArc(rr - d, b - d, d, d, 0, 90); p.AddArc(l, b - d, d, d, 90, 90); p.CloseFigure(); break;
                case ShapeStyle.Decision: case ShapeStyle.Losange: case ShapeStyle.Sort:
                    p.AddPolygon(new[] { new PointF(cx, t), new PointF(rr, cy), new PointF(cx, b), new PointF(l, cy) }); break;
                case ShapeStyle.Data: case ShapeStyle.ManualInput:
                    p.AddPolygon(new[] { new PointF(l + w / 5, t), new PointF(rr, t), new PointF(rr - w / 5, b), new PointF(l, b) }); break;
                case ShapeStyle.Triangle: case ShapeStyle.Extract:
                    p.AddPolygon(new[] { new PointF(cx, t), new PointF(rr, b), new PointF(l, b) }); break;
                case ShapeStyle.Merge:
                    p.AddPolygon(new[] { new PointF(l, t), new PointF(rr, t), new PointF(cx, b) }); break;
                case ShapeStyle.TriangleRectangle:
                    p.AddPolygon(new[] { new PointF(l, t), new PointF(rr, b), new PointF(l, b) }); break;
                case ShapeStyle.Hexagon: case ShapeStyle.Preparation:
                    p.AddPolygon(new[] { new PointF(l + w / 5, t), new PointF(rr - w / 5, t), new PointF(rr, cy), new PointF(rr - w / 5, b), new PointF(l + w / 5, b), new PointF(l, cy) }); break;
                case ShapeStyle.Octogon:
                    float ox = w * 0.29f, oy = h * 0.29f;
                    p.AddPolygon(new[] { new PointF(l + ox, t), new PointF(rr - ox, t), new PointF(rr, t + oy), new PointF(rr, b - oy), new PointF(rr - ox, b), new PointF(l + ox, b), new PointF(l, b - oy), new PointF(l, t + oy) }); break;
                case ShapeStyle.Pentagon:
                    p.AddPolygon(new[] { new PointF(cx, t), new PointF(rr, t + h * 0.38f), new PointF(rr - w * 0.19f, b), new PointF(l + w * 0.19f, b), new PointF(l, t + h * 0.38f) }); break;
                case ShapeStyle.Trapezoid: case ShapeStyle.ManualOperation:
                    p.AddPolygon(new[] { new PointF(l, t), new PointF(rr, t), new PointF(rr - w / 5, b), new PointF(l + w / 5, b) }); break;
                case ShapeStyle.HalfEllipse: case ShapeStyle.Delay:
                    p.AddLine(l, t, rr, t); p.AddArc(l, t - h, w, h * 2, 0, 180); p.CloseFigure(); break;
                case ShapeStyle.Document: case ShapeStyle.MultiDocument:
                    p.AddLine(l, b - h / 8, l, t); p.AddLine(l, t, rr, t); p.AddLine(rr, t, rr, b - h / 8);
                    p.AddBezier(rr, b - h / 8, cx + w / 4, b - h / 3, cx - w / 4, b + h / 8, l, b - h / 8); p.CloseFigure(); break;
                case ShapeStyle.Card: case ShapeStyle.PunchedTape:
                    p.AddPolygon(new[] { new PointF(l + w / 5, t), new PointF(rr, t), new PointF(rr, b), new PointF(l, b), new PointF(l, t + h / 4) }); break;
                case ShapeStyle.Collate: case ShapeStyle.OrGate:
                    p.AddPolygon(new[] { new PointF(l, t), new PointF(rr, t), new PointF(l, b), new PointF(rr, b) }); break;
                default:
                    p.AddRectangle(r); break;
            }
            return p;
        }
    }

    internal static partial class LinkGeometry
    {
        private static PointF Center(RectangleF r) { return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2); }

        public static RectangleF Rect(PointF a, PointF b)
        {
            return new RectangleF(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Abs(a.X - b.X), Math.Abs(a.Y - b.Y));
        }

        /// <summary>Point where the line from the centre of r towards 'to' leaves r.</summary>
        private static PointF Border(RectangleF r, PointF to)
        {
            PointF c = Center(r);
            float dx = to.X - c.X, dy = to.Y - c.Y;
            if (dx == 0 && dy == 0) return c;
            float sx = dx == 0 ? float.MaxValue : (r.Width / 2) / Math.Abs(dx);
            float sy = dy == 0 ? float.MaxValue : (r.Height / 2) / Math.Abs(dy);
            float s = Math.Min(1, Math.Min(sx, sy));
            return new PointF(c.X + dx * s, c.Y + dy * s);
        }

        /// <summary>Route of a link from its origin node to its destination node, after its line style.</summary>
        public static PointF[] Points(Link l)
        {
            RectangleF o = l.Org.Rect, d = l.Dst.Rect;
            PointF oc = Center(o), dc = Center(d);
            bool right = dc.X >= oc.X, down = dc.Y >= oc.Y;
            switch (l.Line.Style)
            {
                case LineStyle.HV:
                    return new[] { new PointF(right ? o.Right : o.Left, oc.Y), new PointF(dc.X, oc.Y), new PointF(dc.X, down ? d.Top : d.Bottom) };
                case LineStyle.VH:
                    return new[] { new PointF(oc.X, down ? o.Bottom : o.Top), new PointF(oc.X, dc.Y), new PointF(right ? d.Left : d.Right, dc.Y) };
                case LineStyle.VHV:
                    {
                        float y1 = down ? o.Bottom : o.Top, y2 = down ? d.Top : d.Bottom, my = (y1 + y2) / 2;
                        return new[] { new PointF(oc.X, y1), new PointF(oc.X, my), new PointF(dc.X, my), new PointF(dc.X, y2) };
                    }
                case LineStyle.HVH:
                    {
                        float x1 = right ? o.Right : o.Left, x2 = right ? d.Left : d.Right, mx = (x1 + x2) / 2;
                        return new[] { new PointF(x1, oc.Y), new PointF(mx, oc.Y), new PointF(mx, dc.Y), new PointF(x2, dc.Y) };
                    }
                case LineStyle.Database:
                    {
                        float x1 = right ? o.Right : o.Left, x2 = right ? d.Left : d.Right, step = right ? 15 : -15;
                        return new[] { new PointF(x1, oc.Y), new PointF(x1 + step, oc.Y), new PointF(x2 - step, dc.Y), new PointF(x2, dc.Y) };
                    }
                default:
                    return new[] { Border(o, dc), Border(d, oc) };
            }
        }

        public static bool Near(PointF a, PointF b) { return Math.Abs(a.X - b.X) <= 5 && Math.Abs(a.Y - b.Y) <= 5; }

        /// <summary>Shortest distance from p to the polyline pts.</summary>
        public static float Distance(PointF[] pts, PointF p)
        {
            float best = float.MaxValue;
            for (int i = 1; i < pts.Length; i++)
            {
                PointF a = pts[i - 1], b = pts[i];
                float vx = b.X - a.X, vy = b.Y - a.Y, len = vx * vx + vy * vy;
                float t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * vx + (p.Y - a.Y) * vy) / len));
                float px = a.X + t * vx - p.X, py = a.Y + t * vy - p.Y;
                best = Math.Min(best, (float)Math.Sqrt(px * px + py * py));
            }
            return best;
        }

        /// <summary>Draws an arrow head at 'tip', pointing along from→tip.</summary>
        public static void DrawArrow(Graphics g, Pen pen, Arrow a, PointF from, PointF tip)
        {
            if (a == null || a.Style == ArrowStyle.None) return;
            float len = 6 + 3 * (int)a.Size;
            double ang = Math.Atan2(tip.Y - from.Y, tip.X - from.X);
            double spread = a.Angle == ArrowAngle.deg45 ? Math.PI / 4 : a.Angle == ArrowAngle.deg30 ? Math.PI / 6 : Math.PI / 10;
            PointF p1 = new PointF(tip.X - len * (float)Math.Cos(ang - spread), tip.Y - len * (float)Math.Sin(ang - spread));
            PointF p2 = new PointF(tip.X - len * (float)Math.Cos(ang + spread), tip.Y - len * (float)Math.Sin(ang + spread));
            PointF[] head = { p1, tip, p2 };
            if (a.Style == ArrowStyle.Line || a.Style == ArrowStyle.Simple || a.Style == ArrowStyle.Angular) g.DrawLines(pen, head);
            else if (a.Filled || a.Style == ArrowStyle.Fill) using (Brush b = new SolidBrush(pen.Color)) g.FillPolygon(b, head);
            else g.DrawPolygon(pen, head);
        }
    }
}
