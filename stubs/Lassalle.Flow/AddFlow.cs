// Stands in for the outside library Lassalle AddFlow (Lassalle.Flow.dll): the diagram control. It draws
// nodes and links, selects them, moves nodes by dragging, draws a new node by dragging on empty space,
// draws a new link by dragging from the inner part of a node to another node, and moves a selected
// link's end onto another node, raising the Before*/After* events its callers hook.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Lassalle.Flow
{
    /// <summary>Set Cancel to true in a Before* handler to stop the action.</summary>
    public partial class CancelFlag { public bool Cancel; }

    public partial class BeforeAddNodeEventArgs : EventArgs
    {
        public BeforeAddNodeEventArgs(RectangleF rect) { Rect = rect; }
        public RectangleF Rect { get; private set; }
        public readonly CancelFlag Cancel = new CancelFlag();
    }

    public partial class BeforeAddLinkEventArgs : EventArgs
    {
        public BeforeAddLinkEventArgs(Node org, Node dst) { Org = org; Dst = dst; }
        public Node Org { get; private set; }
        public Node Dst { get; private set; }
        public readonly CancelFlag Cancel = new CancelFlag();
    }

    public partial class BeforeChangeDstEventArgs : EventArgs
    {
        public BeforeChangeDstEventArgs(Link link, Node dst) { Link = link; Dst = dst; }
        public Link Link { get; private set; }
        public Node Dst { get; private set; }
        public readonly CancelFlag Cancel = new CancelFlag();
    }

    public partial class BeforeChangeOrgEventArgs : EventArgs
    {
        public BeforeChangeOrgEventArgs(Link link, Node org) { Link = link; Org = org; }
        public Link Link { get; private set; }
        public Node Org { get; private set; }
        public readonly CancelFlag Cancel = new CancelFlag();
    }

    public partial class AfterAddLinkEventArgs : EventArgs
    {
        public AfterAddLinkEventArgs(Link link) { Link = link; }
        public Link Link { get; private set; }
    }

    public partial class SelectionChangeArgs : EventArgs
    {
        public SelectionChangeArgs(Item item) { Item = item; }
        /// <summary>The item whose selection changed (null when the selection was cleared).</summary>
        public Item Item { get; private set; }
    }

    public partial class AddFlow : UserControl
    {
        public delegate void SelectionChangeEventHandler(object sender, SelectionChangeArgs e);
        public delegate void AfterAddLinkEventHandler(object sender, AfterAddLinkEventArgs e);
        public delegate void ExtentChangeEventHandler(object sender, EventArgs e);
        public delegate void AfterMoveEventHandler(object sender, EventArgs e);

        public event SelectionChangeEventHandler SelectionChange;
        public event AfterAddLinkEventHandler AfterAddLink;
        public event ExtentChangeEventHandler ExtentChange;
        public event AfterMoveEventHandler AfterMove;

        private readonly NodeCollection nodes;
        private readonly ItemCollection items;
        private Item selectedItem;
        private Item pointedItem;

        // Mouse gesture in progress.
        private enum Drag { None, Move, NewLink, NewNode, LinkOrg, LinkDst }
        private Drag drag;
        private Point downPt, curPt;
        private Node dragNode;
        private PointF dragStart;

        public AddFlow()
        {
            nodes = new NodeCollection(this);
            items = new ItemCollection(this);
            DefNodeProp = new DefNode();
            DefLinkProp = new DefLink();
            CanLabelEdit = true;
            PageUnit = GraphicsUnit.Pixel;
            BackColor = Color.White;
            AutoScroll = true;
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, true);
        }

        public DefNode DefNodeProp { get; set; }
        public DefLink DefLinkProp { get; set; }
        public GraphicsUnit PageUnit { get; set; }
        public bool CanLabelEdit { get; set; }
        public NodeCollection Nodes { get { return nodes; } }
        public ItemCollection Items { get { return items; } }
        /// <summary>The item under the mouse pointer.</summary>
        public Item PointedItem { get { return pointedItem; } }

        /// <summary>The selected item, or null.</summary>
        public Item SelectedItem
        {
            get { return selectedItem; }
            set { Select(value); }
        }

        private void Select(Item item)
        {
            if (item == selectedItem) return;
            if (selectedItem != null) selectedItem.SelectedRaw = false;
            selectedItem = item;
            if (item != null) item.SelectedRaw = true;
            Invalidate();
            OnSelectionChange(new SelectionChangeArgs(item));
        }

        internal void ItemSelected(Item item, bool value)
        {
            if (value) Select(item);
            else if (item == selectedItem) Select(null);
        }

        /// <summary>Joins org to dst with the given link and adds it to the diagram.</summary>
        public Link AddLink(Link link, Node org, Node dst)
        {
            if (link == null || org == null || dst == null) return link;
            if (!nodes.Contains(org)) nodes.Add(org);
            if (!nodes.Contains(dst)) nodes.Add(dst);
            LinkCollection.Connect(link, org, dst, this);
            return link;
        }

        internal void AttachLink(Link link)
        {
            link.AddFlow = this;
            if (!items.List.Contains(link)) items.List.Add(link);
            Invalidate();
        }

        /// <summary>Deletes the selected item (a node takes its links and children with it).</summary>
        public void DeleteSel()
        {
            if (selectedItem != null) RemoveItem(selectedItem);
        }

        internal void RemoveItem(Item item)
        {
            Node node = item as Node;
            if (node != null)
            {
                foreach (Link l in node.Links) RemoveItem(l);
                foreach (Node c in node.Children) RemoveItem(c);
                node.Parent = null;
                nodes.List.Remove(node);
            }
            Link link = item as Link;
            if (link != null)
            {
                if (link.Org != null) link.Org.OutLinks.Items.Remove(link);
                if (link.Dst != null) link.Dst.InLinks.Items.Remove(link);
            }
            items.List.Remove(item);
            if (item == pointedItem) pointedItem = null;
            if (item == selectedItem) Select(null);
            item.AddFlow = null;
            UpdateExtent();
            Invalidate();
        }

        #region events raised to subclasses and handlers
        protected virtual void OnSelectionChange(SelectionChangeArgs e) { if (SelectionChange != null) SelectionChange(this, e); }
        protected virtual void OnAfterAddLink(AfterAddLinkEventArgs e) { if (AfterAddLink != null) AfterAddLink(this, e); }
        protected virtual void OnExtentChange(EventArgs e) { if (ExtentChange != null) ExtentChange(this, e); }
        protected virtual void OnAfterMove(EventArgs e) { if (AfterMove != null) AfterMove(this, e); }
        protected virtual void OnBeforeAddNode(BeforeAddNodeEventArgs e) { }
        protected virtual void OnBeforeAddLink(BeforeAddLinkEventArgs e) { }
        protected virtual void OnBeforeChangeDst(BeforeChangeDstEventArgs e) { }
        protected virtual void OnBeforeChangeOrg(BeforeChangeOrgEventArgs e) { }
        #endregion

        #region geometry
        private PointF ToDiagram(Point p) { return new PointF(p.X - AutoScrollPosition.X, p.Y - AutoScrollPosition.Y); }

        /// <summary>Topmost item at a point in diagram coordinates (children and later items lie on top).</summary>
        private Item HitTest(PointF p)
        {
            for (int i = items.List.Count - 1; i >= 0; i--)
            {
                Link l = items.List[i] as Link;
                if (l != null && LinkGeometry.Distance(LinkGeometry.Points(l), p) <= 4) return l;
            }
            for (int i = nodes.List.Count - 1; i >= 0; i--)
                if (nodes.List[i].Rect.Contains(p)) return nodes.List[i];
            return null;
        }

        private Node NodeAt(PointF p)
        {
            for (int i = nodes.List.Count - 1; i >= 0; i--)
                if (nodes.List[i].Rect.Contains(p)) return nodes.List[i];
            return null;
        }

        /// <summary>The node a drag moves: a docked child drags its parent.</summary>
        private static Node MoveTarget(Node n)
        {
            while (n != null && n.Parent != null && n.Dock != DockStyle.None) n = n.Parent;
            return n;
        }

        internal void UpdateExtent()
        {
            float w = 0, h = 0;
            foreach (Node n in nodes.List) { w = Math.Max(w, n.Rect.Right); h = Math.Max(h, n.Rect.Bottom); }
            Size s = new Size((int)w + 20, (int)h + 20);
            if (s != AutoScrollMinSize) { AutoScrollMinSize = s; OnExtentChange(EventArgs.Empty); }
        }
        #endregion

        #region mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            downPt = curPt = e.Location;
            PointF p = ToDiagram(e.Location);
            drag = Drag.None;
            Item hit = HitTest(p);
            Link selLink = selectedItem as Link;
            if (selLink != null && e.Button == MouseButtons.Left)
            {
                PointF[] pts = LinkGeometry.Points(selLink);
                if (LinkGeometry.Near(pts[pts.Length - 1], p)) { drag = Drag.LinkDst; return; }
                if (LinkGeometry.Near(pts[0], p)) { drag = Drag.LinkOrg; return; }
            }
            if (hit != null && !hit.Selectable && hit is Node && ((Node)hit).Parent != null) hit = ((Node)hit).Parent;
            if (hit == null || hit.Selectable) Select(hit);
            if (e.Button != MouseButtons.Left) { base.OnMouseDown(e); return; }
            Node node = hit as Node;
            if (node != null)
            {
                RectangleF r = node.Rect;
                RectangleF inner = RectangleF.Inflate(r, -Math.Min(8, r.Width / 4), -Math.Min(8, r.Height / 4));
                dragNode = node;
                if (node.OutLinkable && inner.Contains(p)) drag = Drag.NewLink;
                else
                {
                    dragNode = MoveTarget(node);
                    dragStart = dragNode.Rect.Location;
                    if (dragNode.XMoveable || dragNode.YMoveable) drag = Drag.Move;
                }
            }
            else if (hit == null) drag = Drag.NewNode;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            PointF p = ToDiagram(e.Location);
            pointedItem = HitTest(p);
            if (drag == Drag.Move && dragNode != null)
            {
                float dx = dragNode.XMoveable ? e.X - downPt.X : 0, dy = dragNode.YMoveable ? e.Y - downPt.Y : 0;
                dragNode.Rect = new RectangleF(Math.Max(0, dragStart.X + dx), Math.Max(0, dragStart.Y + dy), dragNode.Rect.Width, dragNode.Rect.Height);
            }
            if (drag != Drag.None) { curPt = e.Location; Invalidate(); }
            else
            {
                Node n = pointedItem as Node;
                Cursor = n == null ? Cursors.Default
                    : (n.OutLinkable && RectangleF.Inflate(n.Rect, -Math.Min(8, n.Rect.Width / 4), -Math.Min(8, n.Rect.Height / 4)).Contains(p)) ? Cursors.Cross : Cursors.SizeAll;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Drag d = drag;
            drag = Drag.None;
            PointF p = ToDiagram(e.Location);
            bool moved = Math.Abs(e.X - downPt.X) > 3 || Math.Abs(e.Y - downPt.Y) > 3;
            if (moved && e.Button == MouseButtons.Left)
            {
                Node target = NodeAt(p);
                Link selLink = selectedItem as Link;
                switch (d)
                {
                    case Drag.Move:
                        UpdateExtent();
                        OnAfterMove(EventArgs.Empty);
                        break;
                    case Drag.NewLink:
                        if (target != null && target != dragNode && target.InLinkable)
                        {
                            BeforeAddLinkEventArgs be = new BeforeAddLinkEventArgs(dragNode, target);
                            OnBeforeAddLink(be);
                            if (!be.Cancel.Cancel)
                            {
                                Link link = AddLink(new Link(DefLinkProp), dragNode, target);
                                OnAfterAddLink(new AfterAddLinkEventArgs(link));
                            }
                        }
                        break;
                    case Drag.NewNode:
                        RectangleF r = LinkGeometry.Rect(ToDiagram(downPt), p);
                        if (r.Width > 8 && r.Height > 8)
                        {
                            BeforeAddNodeEventArgs ne = new BeforeAddNodeEventArgs(r);
                            OnBeforeAddNode(ne);
                            if (!ne.Cancel.Cancel) { nodes.Add(new Node(r, DefNodeProp)); UpdateExtent(); }
                        }
                        break;
                    case Drag.LinkDst:
                        if (selLink != null && target != null && target != selLink.Dst && target.InLinkable)
                        {
                            BeforeChangeDstEventArgs ce = new BeforeChangeDstEventArgs(selLink, target);
                            OnBeforeChangeDst(ce);
                            if (!ce.Cancel.Cancel && selLink.AddFlow == this)
                            { selLink.Dst.InLinks.Items.Remove(selLink); selLink.Dst = target; target.InLinks.Items.Add(selLink); }
                        }
                        break;
                    case Drag.LinkOrg:
                        if (selLink != null && target != null && target != selLink.Org && target.OutLinkable)
                        {
                            BeforeChangeOrgEventArgs ce = new BeforeChangeOrgEventArgs(selLink, target);
                            OnBeforeChangeOrg(ce);
                            if (!ce.Cancel.Cancel && selLink.AddFlow == this)
                            { selLink.Org.OutLinks.Items.Remove(selLink); selLink.Org = target; target.OutLinks.Items.Add(selLink); }
                        }
                        break;
                }
            }
            dragNode = null;
            Invalidate();
            base.OnMouseUp(e);
        }
        #endregion

        #region painting
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            Font font = Font;
            foreach (Node n in nodes.List) PaintNode(g, n, font);
            foreach (Item i in items.List) { Link l = i as Link; if (l != null) PaintLink(g, l, font); }

            PointF p0 = ToDiagram(downPt), p1 = ToDiagram(curPt);
            using (Pen pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
            {
                if (drag == Drag.NewNode) { RectangleF r = LinkGeometry.Rect(p0, p1); g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height); }
                else if (drag == Drag.NewLink || drag == Drag.LinkDst || drag == Drag.LinkOrg) g.DrawLine(pen, p0, p1);
            }
        }

        private static void PaintNode(Graphics g, Node n, Font font)
        {
            using (GraphicsPath path = n.GetPath())
            {
                if (n.FillColor.A > 0) using (Brush b = new SolidBrush(n.FillColor)) g.FillPath(b, path);
                if (n.DrawColor.A > 0) using (Pen pen = new Pen(n.DrawColor, n.DrawWidth)) g.DrawPath(pen, path);
            }
            if (!string.IsNullOrEmpty(n.Text))
            {
                StringFormat sf = new StringFormat();
                string a = n.Alignment.ToString();
                sf.Alignment = a.StartsWith("Left") ? StringAlignment.Near : a.StartsWith("Right") ? StringAlignment.Far : StringAlignment.Center;
                sf.LineAlignment = a.EndsWith("TOP") ? StringAlignment.Near : a.EndsWith("BOTTOM") ? StringAlignment.Far : StringAlignment.Center;
                RectangleF r = RectangleF.Inflate(n.Rect, -3, -2);
                using (Brush b = new SolidBrush(n.TextColor)) g.DrawString(n.Text, font, b, r, sf);
            }
            if (n.Selected)
                foreach (PointF c in new[] { n.Rect.Location, new PointF(n.Rect.Right, n.Rect.Top), new PointF(n.Rect.Left, n.Rect.Bottom), new PointF(n.Rect.Right, n.Rect.Bottom) })
                    g.FillRectangle(Brushes.Black, c.X - 3, c.Y - 3, 6, 6);
        }

        private static void PaintLink(Graphics g, Link l, Font font)
        {
            if (l.Org == null || l.Dst == null) return;
            PointF[] pts = LinkGeometry.Points(l);
            Color color = l.DrawColor.A > 0 ? l.DrawColor : Color.Black;
            using (Pen pen = new Pen(color, l.Selected ? l.DrawWidth + 1 : l.DrawWidth))
            {
                if (l.Line.Style == LineStyle.StyleDash) pen.DashStyle = DashStyle.Dash;
                g.DrawLines(pen, pts);
                LinkGeometry.DrawArrow(g, pen, l.ArrowDst, pts[pts.Length - 2], pts[pts.Length - 1]);
                LinkGeometry.DrawArrow(g, pen, l.ArrowOrg, pts[1], pts[0]);
            }
            if (!string.IsNullOrEmpty(l.Text))
            {
                int m = pts.Length / 2;
                PointF mid = new PointF((pts[m - 1].X + pts[m].X) / 2, (pts[m - 1].Y + pts[m].Y) / 2);
                using (Brush b = new SolidBrush(l.TextColor)) g.DrawString(l.Text, font, b, mid);
            }
            if (l.Selected)
            {
                g.FillRectangle(Brushes.Black, pts[0].X - 3, pts[0].Y - 3, 6, 6);
                g.FillRectangle(Brushes.Black, pts[pts.Length - 1].X - 3, pts[pts.Length - 1].Y - 3, 6, 6);
            }
        }
        #endregion
    }
}
