/*
 * Tab shapes for YaTabControl.TabDrawer: XlTabDrawer draws a trapezoid that narrows away from
 * the pages, OvalTabDrawer a rounded tab.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Cyroto.UI.Controls
{
    public abstract partial class YaTabDrawerBase : Component
    {
        /// <summary>
        /// Outline receives the rectangle after DrawTab has already shrunk it by one pixel in width
        /// and height, plus the side the strip is docked on. It returns a new path, and DrawTab
        /// disposes of it.
        /// </summary>
        protected abstract GraphicsPath Outline(Rectangle r, DockStyle tabDock);

        /// <summary>
        /// The rectangle is a struct passed by value, so shrinking it leaves the caller's copy
        /// unchanged. After the shrink, Right and Bottom fall on the tab's last pixel instead of
        /// the first pixel past it. This keeps the one-pixel border stroke inside the tab's own
        /// area.
        /// </summary>
        public void DrawTab(Graphics g, Rectangle r, Color back, Color border, DockStyle tabDock)
        {
            r.Width -= 1;
            r.Height -= 1;
            using (GraphicsPath path = Outline(r, tabDock))
            using (Brush b = new SolidBrush(back))
            using (Pen pen = new Pen(border))
            {
                g.FillPath(b, path);
                g.DrawPath(pen, path);
            }
        }
    }

    public partial class XlTabDrawer : YaTabDrawerBase
    {
        protected override GraphicsPath Outline(Rectangle r, DockStyle tabDock)
        {
            // s is the slant in pixels: each end of the narrow edge is inset by 4. For Top dock
            // with r = (0,0,60,20), the points are (0,20), (4,0), (56,0), (60,20): full width
            // along the edge at y = 20 and 52 wide at y = 0.
            int s = 4;
            Point[] p;
            switch (tabDock)
            {
                case DockStyle.Left: p = new Point[] { new Point(r.Right, r.Top), new Point(r.Left, r.Top + s), new Point(r.Left, r.Bottom - s), new Point(r.Right, r.Bottom) }; break;
                case DockStyle.Right: p = new Point[] { new Point(r.Left, r.Top), new Point(r.Right, r.Top + s), new Point(r.Right, r.Bottom - s), new Point(r.Left, r.Bottom) }; break;
                case DockStyle.Bottom: p = new Point[] { new Point(r.Left, r.Top), new Point(r.Left + s, r.Bottom), new Point(r.Right - s, r.Bottom), new Point(r.Right, r.Top) }; break;
                // The default branch serves Top, and also None and Fill.
                default: p = new Point[] { new Point(r.Left, r.Bottom), new Point(r.Left + s, r.Top), new Point(r.Right - s, r.Top), new Point(r.Right, r.Bottom) }; break;
            }
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(p);
            return path;
        }
    }

    public partial class OvalTabDrawer : YaTabDrawerBase
    {
        protected override GraphicsPath Outline(Rectangle r, DockStyle tabDock)
        {
            GraphicsPath path = new GraphicsPath();
            // The ellipse fills the whole shrunk rectangle on every dock side, because tabDock is
            // ignored.
            path.AddEllipse(r);
            return path;
        }
    }
}
