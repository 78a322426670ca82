/*
 * A tab control whose pages are its child controls (YaTabPage). The tab strip sits on the
 * TabDock side, drawn by TabDrawer (or as plain boxes); the selected page fills the rest.
 * TabChanging runs before a switch away from the current page and may cancel it; TabChanged runs
 * after. ScrollButtonStyle and TabStyle are kept for the designer code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.UI.Controls
{
    public enum YaScrollButtonStyle { Always, OffOnMouseOver, TabEdit }

    public enum TabStyle { Normal, Office, Rounded }

    public partial class TabChangingEventArgs : CancelEventArgs
    {
        public TabChangingEventArgs(int currentIndex, int newIndex)
        {
            CurrentIndex = currentIndex;
            NewIndex = newIndex;
        }
        /// <summary>
        /// 将离开的页
        /// </summary>
        public int CurrentIndex { get; private set; }
        /// <summary>
        /// NewIndex is the page that becomes selected if no TabChanging handler sets Cancel.
        /// </summary>
        public int NewIndex { get; private set; }
    }

    public delegate void TabChangingEventHandler(object sender, TabChangingEventArgs tcea);

    public partial class YaTabPage : Panel
    {
        public int ImageIndex = -1;
    }

    public partial class YaTabControl : Control
    {
        /// <summary>
        /// -1 means no page is selected. OnControlAdded sets this field directly to 0 when the
        /// first child arrives, so that first selection raises neither event.
        /// </summary>
        private int selectedIndex = -1;
        private DockStyle tabDock = DockStyle.Top;
        private Font tabFont = Control.DefaultFont;

        public Color ActiveColor = SystemColors.Control;
        public Color InactiveColor = SystemColors.Window;
        public Color BorderColor = SystemColors.ControlDark;
        public ImageList ImageList;
        public int ImageIndex = -1;
        public YaScrollButtonStyle ScrollButtonStyle;
        public TabStyle TabStyle;
        public YaTabDrawerBase TabDrawer;

        public event EventHandler TabChanged;
        public event TabChangingEventHandler TabChanging;

        public YaTabControl()
        {
            // With UserPaint and AllPaintingInWmPaint, OnPaint draws the whole strip, and it does
            // so into a back buffer. ResizeRedraw is needed because the Right and Bottom strips
            // are placed from Width and Height.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public DockStyle TabDock
        {
            get { return tabDock; }
            // PerformLayout recomputes Padding for the new side, which moves the reserved strip.
            // Invalidate redraws the tabs.
            set { tabDock = value; PerformLayout(); Invalidate(); }
        }

        public Font TabFont
        {
            get { return tabFont; }
            // The font sets both the strip thickness and every tab's length, so a new font needs
            // both a layout and a repaint.
            set { tabFont = value; PerformLayout(); Invalidate(); }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // A repeated index, a negative index, or one past the last child is ignored
                // silently, and no event is raised.
                if (value == selectedIndex || value < 0 || value >= Controls.Count) return;
                // TabChanging is skipped while nothing is selected. A cancel leaves the index and
                // page visibility untouched and raises no TabChanged.
                if (selectedIndex >= 0 && TabChanging != null)
                {
                    TabChangingEventArgs e = new TabChangingEventArgs(selectedIndex, value);
                    TabChanging(this, e);
                    if (e.Cancel) return;
                }
                selectedIndex = value;
                // Only the chosen child stays visible; every other child is hidden.
                for (int i = 0; i < Controls.Count; i++) Controls[i].Visible = i == value;
                Invalidate();
                if (TabChanged != null) TabChanged(this, EventArgs.Empty);
            }
        }

        public YaTabPage SelectedTab
        {
            // Yields null when nothing is selected, or when the child at that index is not a
            // YaTabPage.
            get { return selectedIndex < 0 ? null : Controls[selectedIndex] as YaTabPage; }
            // IndexOf gives -1 for a page that is not a child, and the SelectedIndex range check
            // then ignores it.
            set { SelectedIndex = Controls.IndexOf(value); }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (selectedIndex < 0) selectedIndex = 0;
            // Adding three pages in a row leaves page 0 visible and pages 1 and 2 hidden.
            e.Control.Visible = Controls.IndexOf(e.Control) == selectedIndex;
            // A page's Text sets its tab length (and, for a vertical strip, the strip width), so a
            // rename triggers a new layout and a repaint.
            e.Control.TextChanged += delegate { PerformLayout(); Invalidate(); };
            PerformLayout();
            Invalidate();
        }

        private bool Vertical { get { return tabDock == DockStyle.Left || tabDock == DockStyle.Right; } }

        private int TabLength(int index)
        {
            // The length along the strip is the measured text width plus 16 pixels of margin.
            return TextRenderer.MeasureText(Controls[index].Text, tabFont).Width + 16;
        }

        /// <summary>
        /// 标签条的厚度：横排是字高，竖排是最宽的标签
        /// </summary>
        private int StripThickness
        {
            get
            {
                // A horizontal strip is the font height plus 8, for example 13 + 8 = 21. A
                // vertical strip is as wide as the longest tab text, so every vertical tab gets
                // that width; with no pages the width is 0.
                if (!Vertical) return tabFont.Height + 8;
                int w = 0;
                for (int i = 0; i < Controls.Count; i++) w = Math.Max(w, TabLength(i));
                return w;
            }
        }

        private Rectangle TabBounds(int index)
        {
            int thick = StripThickness;
            int pos = 0;
            // Tabs are laid end to end from 0. Each vertical tab is font height + 8 tall;
            // horizontal tabs use their own lengths. Example: with lengths 50 and 70, tab 2 starts
            // at x = 120.
            for (int i = 0; i < index; i++) pos += Vertical ? tabFont.Height + 8 : TabLength(i);
            switch (tabDock)
            {
                case DockStyle.Left: return new Rectangle(0, pos, thick, tabFont.Height + 8);
                case DockStyle.Right: return new Rectangle(Width - thick, pos, thick, tabFont.Height + 8);
                case DockStyle.Bottom: return new Rectangle(pos, Height - thick, TabLength(index), thick);
                default: return new Rectangle(pos, 0, TabLength(index), thick);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int thick = StripThickness;
            // Padding reserves the strip on its docked side. None and Fill reserve it at the top,
            // matching the default branches of TabBounds and the drawers.
            Padding p = new Padding(tabDock == DockStyle.Left ? thick : 0, tabDock == DockStyle.Top || tabDock == DockStyle.None || tabDock == DockStyle.Fill ? thick : 0,
                tabDock == DockStyle.Right ? thick : 0, tabDock == DockStyle.Bottom ? thick : 0);
            // The new Padding is compared with the current one first, so an unchanged value is not
            // reassigned inside a layout pass.
            if (Padding != p) Padding = p;
            base.OnLayout(levent);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            for (int i = 0; i < Controls.Count; i++)
            {
                // The first tab whose bounds contain the point is chosen. A click on the strip
                // outside every tab does nothing, and TabChanging can still refuse the switch.
                if (TabBounds(i).Contains(e.Location))
                {
                    SelectedIndex = i;
                    return;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < Controls.Count; i++)
            {
                Rectangle r = TabBounds(i);
                bool active = i == selectedIndex;
                Color back = active ? ActiveColor : InactiveColor;
                // Without a TabDrawer, each tab is a plain box. Its border is inset one pixel on
                // the right and bottom, the same inset that DrawTab applies.
                if (TabDrawer != null)
                {
                    TabDrawer.DrawTab(e.Graphics, r, back, BorderColor, tabDock);
                }
                else
                {
                    using (Brush b = new SolidBrush(back)) e.Graphics.FillRectangle(b, r);
                    using (Pen pen = new Pen(BorderColor)) e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
                }
                // The text is centred in the full tab rectangle, in ForeColor, and drawn over
                // either shape.
                TextRenderer.DrawText(e.Graphics, Controls[i].Text, tabFont, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
