// Stands in for the outside library CG.Animation: a control that plays the shell's file-operation
// animations (a sheet of paper flying from one folder to another). Drawn with GDI+ on a timer.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CG.Animation
{
    /// <summary>Which file-operation animation to show.</summary>
    public enum CGAVIFileType { Copy, Move, Delete, Search }

    public partial class CGAnimation : Control
    {
        private readonly Timer timer = new Timer { Interval = 60 };
        private int frame;
        private CGAVIFileType type;

        public CGAnimation()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            timer.Tick += delegate { frame = (frame + 1) % 20; Invalidate(); };
            AutoPlay = true;
        }

        /// <summary>Starts playing as soon as the control is shown.</summary>
        public bool AutoPlay { get; set; }
        public bool IsPlaying { get { return timer.Enabled; } }

        public CGAVIFileType AVIFileType
        {
            get { return type; }
            set { type = value; frame = 0; Invalidate(); }
        }

        public void Play() { timer.Start(); }
        public void Stop() { timer.Stop(); frame = 0; Invalidate(); }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && AutoPlay && !DesignMode) Play(); else if (!Visible) timer.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }

        private static void Folder(Graphics g, Rectangle r)
        {
            g.FillRectangle(Brushes.Goldenrod, r.X, r.Y, r.Width / 2, r.Height / 4);
            g.FillRectangle(Brushes.Gold, r.X, r.Y + r.Height / 5, r.Width, r.Height * 4 / 5);
            g.DrawRectangle(Pens.DarkGoldenrod, r.X, r.Y + r.Height / 5, r.Width, r.Height * 4 / 5);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            int h = Math.Max(8, ClientSize.Height - 4), w = h * 5 / 4;
            Rectangle from = new Rectangle(2, 2, w, h), to = new Rectangle(ClientSize.Width - w - 3, 2, w, h);
            Folder(g, from);
            if (type != CGAVIFileType.Delete) Folder(g, to);
            if (!IsPlaying) return;
            // The sheet travels on an arc from the left folder to the right one (to nowhere when deleting).
            float t = frame / 19f;
            float x = from.Right + (to.Left - from.Right - h * 0.6f) * t;
            float y = 2 + (float)(Math.Sin(Math.PI * t) * -h * 0.3) + h * 0.3f;
            RectangleF sheet = new RectangleF(x, y, h * 0.6f, h * 0.7f);
            g.FillRectangle(Brushes.White, sheet);
            g.DrawRectangle(Pens.Gray, sheet.X, sheet.Y, sheet.Width, sheet.Height);
            for (int i = 1; i < 4; i++) g.DrawLine(Pens.LightGray, sheet.X + 2, sheet.Y + i * sheet.Height / 4, sheet.Right - 2, sheet.Y + i * sheet.Height / 4);
            if (type == CGAVIFileType.Copy) { g.FillRectangle(Brushes.White, from.X + w / 4, from.Y, h * 0.5f, h * 0.5f); g.DrawRectangle(Pens.Gray, from.X + w / 4, from.Y, h * 0.5f, h * 0.5f); }
        }
    }
}
