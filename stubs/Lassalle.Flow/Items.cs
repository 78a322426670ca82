// Stands in for the outside library Lassalle AddFlow (Lassalle.Flow.dll): diagram items (nodes, links),
// their look, their default properties and their collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Lassalle.Flow
{
    public partial class Shape
    {
        public ShapeStyle Style;
        public ShapeOrientation Orientation;
        public Shape() { Style = ShapeStyle.Rectangle; }
        public Shape(ShapeStyle style, ShapeOrientation orientation) { Style = style; Orientation = orientation; }
        internal Shape Clone() { return new Shape(Style, Orientation); }
    }

    public partial class Line
    {
        public LineStyle Style;
        public bool RoundedCorner, Jump, OrthogonalDynamic;
        public Line() { }
        public Line(LineStyle style, bool roundedCorner, bool jump, bool orthogonalDynamic)
        { Style = style; RoundedCorner = roundedCorner; Jump = jump; OrthogonalDynamic = orthogonalDynamic; }
        internal Line Clone() { return new Line(Style, RoundedCorner, Jump, OrthogonalDynamic); }
    }

    public partial class Arrow
    {
        public ArrowStyle Style;
        public ArrowSize Size;
        public ArrowAngle Angle;
        public bool Filled;
        public Arrow() { }
        public Arrow(ArrowStyle style, ArrowSize size, ArrowAngle angle, bool filled)
        { Style = style; Size = size; Angle = angle; Filled = filled; }
        internal Arrow Clone() { return new Arrow(Style, Size, Angle, Filled); }
    }

    /// <summary>One user-defined property of an item (Properties["Name"].Value).</summary>
    public partial class Property
    {
        public string Name;
        public object Value;
        public Property(string name) { Name = name; }
    }

    /// <summary>Named properties of an item; reading a name that is not there adds it.</summary>
    public partial class PropertyCollection : IEnumerable
    {
        private readonly List<Property> list = new List<Property>();
        public Property this[string name]
        {
            get
            {
                foreach (Property p in list) if (p.Name == name) return p;
                Property n = new Property(name);
                list.Add(n);
                return n;
            }
        }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>Default look given to each new node.</summary>
    public partial class DefNode
    {
        public Shape Shape = new Shape();
        public Color FillColor = Color.White;
        public Color DrawColor = Color.Black;
        public int DrawWidth = 1;
        public Alignment Alignment = Alignment.CenterMIDDLE;
        public DockStyle Dock = DockStyle.None;
        public bool InLinkable = true, OutLinkable = true, LabelEdit = true, HighlightChildren = true;
        public bool Selectable = true, XMoveable = true, YMoveable = true;
    }

    /// <summary>Default look given to each new link.</summary>
    public partial class DefLink
    {
        public Line Line = new Line();
        public Color DrawColor = Color.Black;
        public int DrawWidth = 1;
        public bool Rigid;
        public Arrow ArrowDst = new Arrow(ArrowStyle.Arrow, ArrowSize.Small, ArrowAngle.deg15, true);
        public Arrow ArrowOrg = new Arrow(ArrowStyle.None, ArrowSize.Small, ArrowAngle.deg15, false);
    }

    /// <summary>Common part of nodes and links.</summary>
    public abstract partial class Item
    {
        private bool selected;
        public object Tag;
        public string Text = "";
        public Color DrawColor = Color.Black;
        public Color TextColor = Color.Black;
        public int DrawWidth = 1;
        public bool Selectable = true;
        public bool Logical = true;
        public readonly PropertyCollection Properties = new PropertyCollection();

        /// <summary>The diagram holding the item, or null before it is added.</summary>
        public AddFlow AddFlow { get; internal set; }

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                selected = value;
                if (AddFlow != null) AddFlow.ItemSelected(this, value);
            }
        }

        internal bool SelectedRaw { get { return selected; } set { selected = value; } }

        /// <summary>Redraws the diagram holding the item.</summary>
        public void Refresh() { if (AddFlow != null) AddFlow.Invalidate(); }

        /// <summary>Takes the item (and, for a node, its links and children) out of its diagram.</summary>
        public void Remove() { if (AddFlow != null) AddFlow.RemoveItem(this); }
    }

    public partial class Node : Item
    {
        private RectangleF rect = new RectangleF(0, 0, 100, 50);
        private Node parent;
        internal readonly List<Node> children = new List<Node>();
        public Shape Shape = new Shape();
        public Color FillColor = Color.White;
        public Alignment Alignment = Alignment.CenterMIDDLE;
        public DockStyle Dock = DockStyle.None;
        public bool InLinkable = true, OutLinkable = true, LabelEdit = true, HighlightChildren = true;
        public bool XMoveable = true, YMoveable = true;
        public readonly LinkCollection InLinks, OutLinks;

        public Node() { InLinks = new LinkCollection(this, true); OutLinks = new LinkCollection(this, false); }
        public Node(DefNode defnode) : this() { Apply(defnode); }
        public Node(RectangleF rectangle) : this() { rect = rectangle; }
        public Node(RectangleF rectangle, DefNode defnode) : this(defnode) { rect = rectangle; }
        public Node(float left, float top, float width, float height) : this(new RectangleF(left, top, width, height)) { }
        public Node(float left, float top, float width, float height, DefNode defnode) : this(new RectangleF(left, top, width, height), defnode) { }
        public Node(float left, float top, float width, float height, string text) : this(left, top, width, height) { Text = text ?? ""; }
        public Node(float left, float top, float width, float height, string text, DefNode defnode) : this(left, top, width, height, defnode) { Text = text ?? ""; }

        private void Apply(DefNode d)
        {
            if (d == null) return;
            Shape = d.Shape.Clone(); FillColor = d.FillColor; DrawColor = d.DrawColor;
            DrawWidth = d.DrawWidth; Alignment = d.Alignment; Dock = d.Dock;
            InLinkable = d.InLinkable; OutLinkable = d.OutLinkable; LabelEdit = d.LabelEdit;
            HighlightChildren = d.HighlightChildren; Selectable = d.Selectable; XMoveable = d.XMoveable; YMoveable = d.YMoveable;
        }

        public RectangleF Rect
        {
            get { return rect; }
            set
            {
                float dx = value.X - rect.X, dy = value.Y - rect.Y;
                rect = value;
                foreach (Node c in children)
                    if (c.Dock == DockStyle.None) c.Rect = new RectangleF(c.rect.X + dx, c.rect.Y + dy, c.rect.Width, c.rect.Height);
                LayoutChildren();
                if (AddFlow != null) AddFlow.UpdateExtent();
                Refresh();
            }
        }
        public PointF Location { get { return rect.Location; } set { Rect = new RectangleF(value, rect.Size); } }
        public SizeF Size { get { return rect.Size; } set { Rect = new RectangleF(rect.Location, value); } }

        /// <summary>All links that end or start here.</summary>
        public List<Link> Links
        {
            get { List<Link> all = new List<Link>(InLinks.Items); all.AddRange(OutLinks.Items); return all; }
        }

        /// <summary>The node this one belongs to; a docked child is laid out inside its parent and moves with it.</summary>
        public Node Parent
        {
            get { return parent; }
            set
            {
                if (parent == value) return;
                if (parent != null) { parent.children.Remove(this); parent.LayoutChildren(); }
                parent = value;
                if (parent != null) { parent.children.Add(this); parent.LayoutChildren(); }
            }
        }
        public List<Node> Children { get { return new List<Node>(children); } }

        /// <summary>Stacks the docked children (Top from the top down, Bottom from the bottom up, Fill in what is left).</summary>
        internal void LayoutChildren()
        {
            float top = rect.Top, bottom = rect.Bottom;
            foreach (Node c in children)
            {
                float h = c.rect.Height;
                if (c.Dock == DockStyle.Top) { c.SetRect(new RectangleF(rect.Left, top, rect.Width, h)); top += h; }
                else if (c.Dock == DockStyle.Bottom) { bottom -= h; c.SetRect(new RectangleF(rect.Left, bottom, rect.Width, h)); }
            }
            foreach (Node c in children)
                if (c.Dock == DockStyle.Fill) c.SetRect(new RectangleF(rect.Left, top, rect.Width, Math.Max(0, bottom - top)));
        }

        private void SetRect(RectangleF r) { rect = r; LayoutChildren(); }

        /// <summary>Outline of the node as a path, after its shape style.</summary>
        internal System.Drawing.Drawing2D.GraphicsPath GetPath()
        {
            return ShapePainter.Path(Shape.Style, rect);
        }
    }

    public partial class Link : Item
    {
        public Line Line = new Line();
        public Arrow ArrowDst = new Arrow(ArrowStyle.Arrow, ArrowSize.Small, ArrowAngle.deg15, true);
        public Arrow ArrowOrg = new Arrow(ArrowStyle.None, ArrowSize.Small, ArrowAngle.deg15, false);
        public bool Rigid;

        public Link() { }
        public Link(DefLink deflink)
        {
            if (deflink == null) return;
            Line = deflink.Line.Clone(); DrawColor = deflink.DrawColor;
            DrawWidth = deflink.DrawWidth; Rigid = deflink.Rigid;
            ArrowDst = deflink.ArrowDst.Clone(); ArrowOrg = deflink.ArrowOrg.Clone();
        }
        public Link(string txt) : this() { Text = txt ?? ""; }
        public Link(string txt, DefLink deflink) : this(deflink) { Text = txt ?? ""; }

        /// <summary>Node the link starts from.</summary>
        public Node Org { get; internal set; }
        /// <summary>Node the link goes to.</summary>
        public Node Dst { get; internal set; }
    }

    /// <summary>Links that come in to (or go out of) one node.</summary>
    public partial class LinkCollection : IEnumerable
    {
        private readonly Node owner;
        private readonly bool incoming;
        internal readonly List<Link> Items = new List<Link>();
        internal LinkCollection(Node owner, bool incoming) { this.owner = owner; this.incoming = incoming; }

        public int Count { get { return Items.Count; } }
        public Link this[int index] { get { return Items[index]; } }
        public IEnumerator GetEnumerator() { return new List<Link>(Items).GetEnumerator(); }

        /// <summary>Adds a link between this collection's node and the given node, drawn with the diagram's default link look.</summary>
        public Link Add(Node node)
        {
            AddFlow flow = owner.AddFlow ?? node.AddFlow;
            Link link = new Link(flow != null ? flow.DefLinkProp : null);
            if (incoming) Connect(link, node, owner, flow); else Connect(link, owner, node, flow);
            return link;
        }

        internal static void Connect(Link link, Node org, Node dst, AddFlow flow)
        {
            link.Org = org; link.Dst = dst;
            org.OutLinks.Items.Add(link);
            dst.InLinks.Items.Add(link);
            if (flow != null) flow.AttachLink(link);
        }
    }

    /// <summary>The nodes of a diagram.</summary>
    public partial class NodeCollection : IEnumerable
    {
        private readonly AddFlow flow;
        internal readonly List<Node> List = new List<Node>();
        internal NodeCollection(AddFlow flow) { this.flow = flow; }

        public int Count { get { return List.Count; } }
        public Node this[int index] { get { return List[index]; } }
        public IEnumerator GetEnumerator() { return new List<Node>(List).GetEnumerator(); }

        /// <summary>Adds a node to the diagram and returns it.</summary>
        public Node Add(Node node)
        {
            if (List.Contains(node)) return node;
            node.AddFlow = flow;
            List.Add(node);
            flow.Items.List.Add(node);
            flow.UpdateExtent();
            flow.Invalidate();
            return node;
        }
        public bool Contains(Node node) { return List.Contains(node); }
        public void Clear() { foreach (Node n in List.ToArray()) flow.RemoveItem(n); }
    }

    /// <summary>All items (nodes and links) of a diagram, in the order they were added.</summary>
    public partial class ItemCollection : IEnumerable
    {
        private readonly AddFlow flow;
        internal readonly List<Item> List = new List<Item>();
        internal ItemCollection(AddFlow flow) { this.flow = flow; }

        public int Count { get { return List.Count; } }
        public Item this[int index] { get { return List[index]; } }
        public IEnumerator GetEnumerator() { return new List<Item>(List).GetEnumerator(); }
        public void Clear() { foreach (Item i in List.ToArray()) flow.RemoveItem(i); }
    }
}
