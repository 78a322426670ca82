/*
 * Canvas that holds table nodes and the links between their columns, and controls how both get
 * created. Nodes can only be added inside AddTable, which lays tables out left to right by
 * TableCount; any other node addition is cancelled. Every link the library would add is cancelled
 * too and replaced by a RelationArow carrying the current RelationType and an expression. That
 * expression is typed in a ConsultForm for YinYong links drawn by the user and otherwise built as
 * an equality of the two columns. AddLink adds a saved link by name and clears NewLink around the
 * add.
 */
using System;
using Lassalle.Flow;
using Cyroto.Common.ContextCache;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.TableRelation
{
    public partial class TableFlow : AddFlow
    {
        /// <summary>
        /// A table at slot n starts at x = iLeft + (iWidth + vSpace) * n and y = iTop, e.g. slot 2
        /// gives 33 + 220 * 2 = 473.
        /// </summary>
        private const int iLeft = 33;

        private const int iTop = 20;

        private const int iWidth = 200;

        private const int vSpace = 20;

        /// <summary>
        /// Count of placed tables, used only as the next layout slot; RelationPicture resets it on
        /// Clear and lowers it when a table is removed.
        /// </summary>
        private int _TableCount = 0;
        public int TableCount
        {
            set
            {
                _TableCount = value;
            }
            get
            {
                return _TableCount;
            }
        }

        /// <summary>
        /// True only for YinYong, the one type whose user-drawn links ask for an expression.
        /// </summary>
        public bool bAddRefLink 
        {
            get 
            {
                return RelationType == LinkType.YinYong;
            }
        }

        private LinkType _RelationType;
        public LinkType RelationType
        {
            set
            {
                _RelationType = value;
            }
            get
            {
                return _RelationType;
            }
        }
       
        public bool AddTable(string in_Name)
        {
            try
            {
                // Opens the gate checked in OnBeforeAddNode; the TableNode constructor adds
                // itself, its header and its fields while it is open, and it is closed right
                // after.
                CanAddNode = true;

                // Starts 133 high; the TableNode constructor resizes it to its column count.
                TableNode tb = new TableNode((float)(iLeft + (iWidth + vSpace) * TableCount), iTop, iWidth, 133, this.DefNodeProp, in_Name, this);
                TableCount++;
                CanAddNode = false;
                return true;
            }
            catch (Exception Exc)
            {
                CanAddNode = false;
                MessageEx.WaringMsg(Exc.Message);
                return false;
            }
        }

        public bool AddLink(string OrgTable, string OrgField, string DistTable, string DistField, string Relation)
        {
            try
            {
                Node OrgTableNode = null;
                Node OrgFiledNode = null;
                Node DistTableNode = null;
                Node DistFieldNode = null;
                // Finds nodes whose Type property is Table by name, ignoring case, then their
                // FieldNode children by ColName; if several match, the last one found wins, and
                // both names may point to the same table.
                foreach (Node node in this.Nodes)
                {
                    if (node is TableNode)
                    {
                        if (System.Convert.ToString(node.Properties["Type"].Value) == "Table")
                        {
                            if (System.Convert.ToString(node.Properties["Name"].Value).ToLower() == OrgTable.ToLower())
                            {
                                OrgTableNode = node;
                                foreach (Node fieldnode in node.Children)
                                {
                                    if (fieldnode is FieldNode)
                                    {
                                        if (((FieldNode)fieldnode).ColName.ToLower() == OrgField.ToLower())
                                        {
                                            OrgFiledNode = fieldnode;
                                        }
                                    }
                                }
                            }
                            if (System.Convert.ToString(node.Properties["Name"].Value).ToLower() == DistTable.ToLower())
                            {
                                DistTableNode = node;
                                foreach (Node fieldnode in node.Children)
                                {
                                    if (fieldnode is FieldNode)
                                    {
                                        if (((FieldNode)fieldnode).ColName.ToLower() == DistField.ToLower())
                                        {
                                            DistFieldNode = fieldnode;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // NewLink is false only around this add; OnBeforeAddLink reads it to decide
                // whether to open the ConsultForm.
                NewLink = false;
                RelationArow link = new RelationArow(this.DefLinkProp);
                link.RelationType = RelationType;
                link.RelationStr = Relation;
                base.AddLink(link, OrgFiledNode, DistFieldNode);
                NewLink = true;
                return true;
            }
            catch (Exception Exc)
            {
                NewLink = true;
                MessageEx.WaringMsg(Exc.Message);
                return false;
            }
        }

        /// <summary>
        /// Gate for OnBeforeAddNode: false except inside AddTable.
        /// </summary>
        private bool CanAddNode = false;

        /// <summary>
        /// 对现有节点的操作
        /// </summary>
        private bool NewLink = true;

        public TableFlow()
        {
            try
            {
                Dock = DockStyle.Fill;
                this.BackColor = Color.White;
                AutoScroll = true;
                PageUnit = GraphicsUnit.Pixel;

                // 默认的 Node 属性
                this.DefNodeProp.Shape.Style = ShapeStyle.Rectangle;
                this.DefNodeProp.FillColor = Color.LightYellow;
                this.DefNodeProp.Dock = System.Windows.Forms.DockStyle.Top;
                this.DefNodeProp.InLinkable = false;
                this.DefNodeProp.DrawWidth = 2;
                this.DefNodeProp.Alignment = (Alignment)6;
                this.DefNodeProp.LabelEdit = false;
                this.DefNodeProp.OutLinkable = false;
                this.DefNodeProp.HighlightChildren = false;

                // 默认的 Link 属性
                this.DefLinkProp.Line.Style = LineStyle.HV;
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
            }
        }

        /// <summary>
        /// Cancels every node addition unless AddTable has opened the gate.
        /// </summary>
        protected override void OnBeforeAddNode(BeforeAddNodeEventArgs e)
        {
            if (!CanAddNode)
            {
                e.Cancel.Cancel = true;
            }
            else
                base.OnBeforeAddNode(e);
        }

        /// <summary>
        /// Between table nodes the library's own link is always cancelled; a RelationArow is added in its place only
        /// when both ends are FieldNodes of different tables and, for a YinYong link drawn with
        /// NewLink set, the ConsultForm returns a non-empty CODE.
        /// </summary>
        protected override void OnBeforeAddLink(BeforeAddLinkEventArgs e)
        {
            // Rows of AddTable(Text, ...)/AddField keep the library's own link.
            if (!(e.Org is BaseNode) && !(e.Dst is BaseNode)) { base.OnBeforeAddLink(e); return; }
            e.Cancel.Cancel = true;
            if (e.Dst is FieldNode && e.Org is FieldNode)
            {
                RelationArow link = new RelationArow(this.DefLinkProp);
                link.RelationType = RelationType;

                FieldNode OrgField = (FieldNode)e.Org;
                FieldNode DistField = (FieldNode)e.Dst;
                // Both columns under one TableNode: no link is added.
                if (OrgField.Parent.Equals(DistField.Parent))
                {
                    return;
                }
                if (NewLink && bAddRefLink)
                {
                    Cyroto.Client.Target.ConsultForm form = new Cyroto.Client.Target.ConsultForm();
                    form.ShowDialog();
                    link.RelationStr = form.CODE;
                    form.Dispose();
                    if (String.IsNullOrEmpty(link.RelationStr))
                    {
                        return;
                    }
                }
                else
                {
                    // Default expression, e.g. Orders.CustID = Customers.ID.
                    link.RelationStr = OrgField.TableName + "." + OrgField.ColName
                    + " = " + DistField.TableName + "." + DistField.ColName;
                }
                base.AddLink(link, OrgField, DistField);
            }
        }
    }
}
