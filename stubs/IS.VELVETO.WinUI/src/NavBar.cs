// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Common;

namespace IS.VELVETO.WinUI.DataExpress.NavBar.ViewInfo
{
    /// <summary>Names the navigation-pane painting style.</summary>
    public partial class NavigationPaneViewInfoRegistrator { }
}

namespace IS.VELVETO.WinUI.DataExpress.NavBar
{
    public enum NavBarGroupStyle { Default, SmallIconsText, LargeIconsText, SmallIconsList, LargeIconsList, ControlContainer }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public delegate void NavBarCalcGroupClientHeightEventHandler(object sender, NavBarCalcGroupClientHeightEventArgs e);

    public partial class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }

    public partial class NavBarCalcGroupClientHeightEventArgs : EventArgs
    {
        public NavBarCalcGroupClientHeightEventArgs(NavBarGroup group, int height) { Group = group; Height = height; }
        public NavBarGroup Group { get; private set; }
        public int Height { get; set; }
    }

    /// <summary>A clickable entry; shown in groups through its links.</summary>
    public partial class NavBarItem : Component
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public bool Enabled { get; set; }
        /// <summary>Whether the user can drag the item's links (to drop them on other controls).</summary>
        public bool CanDrag { get; set; }
        public NavBarItem() { Enabled = true; Caption = ""; }
        public NavBarItem(string caption) : this() { Caption = caption; }
        public event NavBarLinkEventHandler LinkClicked;
        internal void OnLinkClicked(NavBarItemLink link) { if (LinkClicked != null) LinkClicked(this, new NavBarLinkEventArgs(link)); }
    }

    public partial class NavBarItemLink
    {
        internal NavBarItemLink(NavBarItem item, NavBarGroup group) { Item = item; Group = group; }
        public NavBarItem Item { get; private set; }
        public NavBarGroup Group { get; private set; }
        public string Caption { get { return Item.Caption; } }
    }

    public partial class NavBarItemLinkCollection : IEnumerable
    {
        private readonly List<NavBarItemLink> list = new List<NavBarItemLink>();
        private readonly NavBarGroup group;
        internal NavBarItemLinkCollection(NavBarGroup group) { this.group = group; }
        public int Count { get { return list.Count; } }
        public NavBarItemLink this[int index] { get { return list[index]; } }
        public NavBarItemLink Add(NavBarItem item)
        {
            NavBarItemLink link = new NavBarItemLink(item, group);
            list.Add(link);
            group.OnChanged();
            return link;
        }
        public void Clear() { list.Clear(); group.OnChanged(); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>A titled group of item links.</summary>
    public partial class NavBarGroup : Component
    {
        private readonly NavBarItemLinkCollection itemLinks;
        private string caption = "";
        internal NavBarControl Owner;
        public NavBarGroup() { itemLinks = new NavBarItemLinkCollection(this); }
        public NavBarGroup(string caption) : this() { this.caption = caption; }
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public string Name { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public bool Expanded { get; set; }
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavBarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public NavBarItemLink SelectedLink { get; set; }
        public event NavBarCalcGroupClientHeightEventHandler CalcGroupClientHeight;
        internal int RaiseCalcHeight(int height)
        {
            NavBarCalcGroupClientHeightEventArgs e = new NavBarCalcGroupClientHeightEventArgs(this, height);
            if (CalcGroupClientHeight != null) CalcGroupClientHeight(this, e);
            return e.Height;
        }
        internal void OnChanged() { if (Owner != null) Owner.Rebuild(); }
    }

    public partial class NavBarGroupCollection : IEnumerable
    {
        private readonly List<NavBarGroup> list = new List<NavBarGroup>();
        private readonly NavBarControl owner;
        internal NavBarGroupCollection(NavBarControl owner) { this.owner = owner; }
        public int Count { get { return list.Count; } }
        public NavBarGroup this[int index] { get { return list[index]; } }
        /// <summary>The group with this Name (or Caption).</summary>
        public NavBarGroup this[string name]
        {
            get
            {
                foreach (NavBarGroup g in list) if (g.Name == name) return g;
                foreach (NavBarGroup g in list) if (g.Caption == name) return g;
                return null;
            }
        }
        public NavBarGroup Add(NavBarGroup group) { group.Owner = owner; list.Add(group); owner.Rebuild(); return group; }
        public void AddRange(NavBarGroup[] groups) { foreach (NavBarGroup g in groups) { g.Owner = owner; list.Add(g); } owner.Rebuild(); }
        public void Remove(NavBarGroup group) { list.Remove(group); group.Owner = null; owner.Rebuild(); }
        public void Clear() { foreach (NavBarGroup g in list) g.Owner = null; list.Clear(); owner.ActiveGroup = null; owner.Rebuild(); }
        public int IndexOf(NavBarGroup group) { return list.IndexOf(group); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>Colours and fonts of the bar's parts.</summary>
    public partial class NavBarViewStyles
    {
        public readonly ViewStyle Background = new ViewStyle("Background"), NavigationPaneHeader = new ViewStyle("NavigationPaneHeader"),
            GroupHeader = new ViewStyle("GroupHeader"), GroupHeaderActive = new ViewStyle("GroupHeaderActive"),
            GroupBackground = new ViewStyle("GroupBackground"), Item = new ViewStyle("Item");
    }

    /// <summary>Navigation bar: group headers, and under the active group its item links.</summary>
    public partial class NavBarControl : Panel, ISupportInitialize
    {
        private readonly NavBarGroupCollection groups;
        private readonly NavBarViewStyles styles = new NavBarViewStyles();
        private readonly FlowLayoutPanel flow = new FlowLayoutPanel();
        private NavBarGroup activeGroup;
        private bool initializing;

        public NavBarControl()
        {
            groups = new NavBarGroupCollection(this);
            flow.Dock = DockStyle.Fill;
            flow.FlowDirection = FlowDirection.TopDown;
            flow.WrapContents = false;
            flow.AutoScroll = true;
            flow.Resize += delegate { FitWidths(); };
            Controls.Add(flow);
            NavigationPaneMaxVisibleGroups = -1;
        }

        public NavBarGroupCollection Groups { get { return groups; } }
        public NavBarViewStyles ViewStylesInfo { get { return styles; } }
        public object View { get; set; }
        public string GUID { get; set; }
        public string UIDescription { get; set; }
        public int NavigationPaneMaxVisibleGroups { get; set; }
        public event NavBarLinkEventHandler LinkClicked;
        /// <summary>The link being dragged, while a drag is under way.</summary>
        public NavBarItemLink DragingLink { get; private set; }
        private Point dragStart;

        public NavBarGroup ActiveGroup
        {
            get { return activeGroup; }
            set
            {
                if (activeGroup == value) return;
                activeGroup = value;
                if (value != null) value.RaiseCalcHeight(0);
                Rebuild();
            }
        }

        public void BeginInit() { initializing = true; }
        public void EndInit() { initializing = false; Rebuild(); }

        internal void Rebuild()
        {
            if (initializing) return;
            if (activeGroup == null && groups.Count > 0) activeGroup = groups[0];
            flow.SuspendLayout();
            foreach (Control c in flow.Controls) c.Dispose();
            flow.Controls.Clear();
            flow.BackColor = styles.Background.BackColor.IsEmpty ? SystemColors.Window : styles.Background.BackColor;
            foreach (NavBarGroup g in groups)
            {
                NavBarGroup group = g;
                Button header = new Button();
                header.Text = g.Caption;
                header.TextAlign = ContentAlignment.MiddleLeft;
                header.Height = 26;
                header.Margin = new Padding(0, 0, 0, 1);
                header.FlatStyle = FlatStyle.Flat;
                ViewStyle hs = g == activeGroup ? styles.GroupHeaderActive : styles.GroupHeader;
                if (!hs.ForeColor.IsEmpty) header.ForeColor = hs.ForeColor;
                header.BackColor = SystemColors.Control;
                header.Font = new Font(Font, g == activeGroup ? FontStyle.Bold : FontStyle.Regular);
                header.Click += delegate { ActiveGroup = group; };
                flow.Controls.Add(header);
                if (g != activeGroup) continue;
                foreach (NavBarItemLink link in g.ItemLinks)
                {
                    NavBarItemLink l = link;
                    Button b = new Button();
                    b.FlatStyle = FlatStyle.Flat;
                    b.FlatAppearance.BorderSize = 0;
                    b.Text = link.Item.Caption;
                    bool large = g.GroupStyle == NavBarGroupStyle.LargeIconsText || g.GroupStyle == NavBarGroupStyle.LargeIconsList;
                    Image img = large ? link.Item.LargeImage : link.Item.SmallImage;
                    if (img != null)
                    {
                        int side = large ? 32 : 16;
                        b.Image = new Bitmap(img, new Size(side, side));
                    }
                    b.TextImageRelation = large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                    b.TextAlign = large ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
                    b.ImageAlign = large ? ContentAlignment.TopCenter : ContentAlignment.MiddleLeft;
                    b.Height = large ? 60 : 24;
                    b.Enabled = link.Item.Enabled;
                    if (!styles.GroupBackground.BackColor.IsEmpty) b.BackColor = styles.GroupBackground.BackColor;
                    b.Click += delegate { group.SelectedLink = l; l.Item.OnLinkClicked(l); if (LinkClicked != null) LinkClicked(this, new NavBarLinkEventArgs(l)); };
                    if (link.Item.CanDrag)
                    {
                        b.MouseDown += delegate(object s, MouseEventArgs e) { dragStart = e.Location; };
                        b.MouseMove += delegate(object s, MouseEventArgs e)
                        {
                            if (e.Button != MouseButtons.Left) return;
                            if (Math.Abs(e.X - dragStart.X) < SystemInformation.DragSize.Width && Math.Abs(e.Y - dragStart.Y) < SystemInformation.DragSize.Height) return;
                            DragingLink = l;
                            try { DoDragDrop(l.Item, DragDropEffects.Move | DragDropEffects.Copy); }
                            finally { DragingLink = null; }
                        };
                    }
                    flow.Controls.Add(b);
                }
            }
            flow.ResumeLayout();
            FitWidths();
        }

        private void FitWidths()
        {
            int w = flow.ClientSize.Width - 2;
            foreach (Control c in flow.Controls) c.Width = Math.Max(20, w);
        }
    }
}
