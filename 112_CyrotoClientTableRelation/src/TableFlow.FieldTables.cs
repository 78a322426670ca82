/*
 * Free-standing field tables, as the norm designers (042) draw them: a table is a plain node with a
 * caption row at a given place and size, its fields are rows docked under the caption, and links
 * between such rows are the library's own (OnBeforeAddLink lets them pass). The designers reach the
 * canvas itself through addFlow_Tables.
 */
using System;
using Lassalle.Flow;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.TableRelation
{
    public partial class TableFlow
    {
        private int _FieldHeight = 20;

        /// <summary>
        /// 字段行高
        /// </summary>
        public int FieldHeight
        {
            get { return _FieldHeight; }
            set { _FieldHeight = value; }
        }

        /// <summary>
        /// 画布本身
        /// </summary>
        public AddFlow addFlow_Tables
        {
            get { return this; }
        }

        /// <summary>
        /// 在指定位置加入一张表,标题行显示 Text
        /// </summary>
        public Node AddTable(string Text, float Left, float Top, float Width, float Height)
        {
            Node table = new Node(Left, Top, Width, Height, this.DefNodeProp);
            table.Dock = DockStyle.None;
            this.Nodes.Add(table);
            Node header = new Node(0, 0, Width, FieldHeight, Text, this.DefNodeProp);
            header.FillColor = Color.LightGreen;
            header.Selectable = false;
            header.Logical = false;
            this.Nodes.Add(header);
            header.Parent = table;
            return table;
        }

        /// <summary>
        /// 在表中加入一个字段行;InLinkable/OutLinkable 决定它能否作连线的终点/起点
        /// </summary>
        public Node AddField(Node Table, string Text, bool InLinkable, bool OutLinkable, Color DrawColor)
        {
            Node field = new Node(0, 0, Table.Size.Width, FieldHeight, Text, this.DefNodeProp);
            field.InLinkable = InLinkable;
            field.OutLinkable = OutLinkable;
            field.DrawColor = DrawColor;
            this.Nodes.Add(field);
            field.Parent = Table;
            return field;
        }

        /// <summary>
        /// 从 FromNode 连到 ToNode
        /// </summary>
        public Link AddLink(Node ToNode, Node FromNode, ArrowStyle Style, bool Filled)
        {
            Link link = new Link(this.DefLinkProp);
            link.ArrowDst = new Arrow(Style, ArrowSize.Small, ArrowAngle.deg15, Filled);
            return base.AddLink(link, FromNode, ToNode);
        }

        /// <summary>
        /// 清空画布
        /// </summary>
        public void Clear()
        {
            this.Nodes.Clear();
            TableCount = 0;
        }
    }
}
