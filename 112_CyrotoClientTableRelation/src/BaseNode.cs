/*
 * Node and link types that make up a table drawing on a TableFlow. A TableNode builds itself from
 * the database: it adds itself to the canvas, takes the table's description from Sys_Tables for a
 * TableHeader child, then reads Sys_Columns and adds one FieldNode child per column, sizing itself
 * to fit. FieldNodes are the ends of links and read their table name from the parent TableNode.
 * RelationArow joins two FieldNodes and exposes their table and column names with a relation type
 * and expression, which RelationPicture.Save writes out. Each node stores Type and Name in its
 * Properties, which TableFlow.AddLink uses to find tables.
 */
using System;
using Lassalle.Flow;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.TableRelation
{
    /// <summary>
    /// Passes each constructor straight to Node; it adds no state and is the common base of the
    /// table, header and field nodes.
    /// </summary>
    public class BaseNode : Node
    {
        public BaseNode()
        {
        }

        public BaseNode(DefNode defnode)
            : base(defnode)
        {
        }

        public BaseNode(RectangleF rectangle)
            : base(rectangle)
        {
        }

        public BaseNode(RectangleF rectangle, DefNode defnode)
            : base(rectangle, defnode)
        {
        }

        public BaseNode(float left, float top, float width, float height)
            : base(left, top, width, height)
        {
        }

        public BaseNode(float left, float top, float width, float height, DefNode defnode)
            : base(left, top, width, height, defnode)
        {
        }

        public BaseNode(float left, float top, float width, float height, string text)
            : base(left, top, width, height, text)
        {
        }

        public BaseNode(float left, float top, float width, float height, string text, DefNode defnode)
            : base(left, top, width, height, text, defnode)
        {
        }
    }

    public class TableNode : BaseNode
    {
        private const int RowHeight = 30; // Each row height

        public TableNode()
        {
        }

        public TableNode(DefNode defnode)
            : base(defnode)
        {
        }

        public TableNode(RectangleF rectangle)
            : base(rectangle)
        {
        }

        public TableNode(RectangleF rectangle, DefNode defnode)
            : base(rectangle, defnode)
        {
        }

        public TableNode(float left, float top, float width, float height)
            : base(left, top, width, height)
        {
        }

        public TableNode(float left, float top, float width, float height, DefNode defnode)
            : base(left, top, width, height, defnode)
        {
        }

        public TableNode(float left, float top, float width, float height, string text)
            : base(left, top, width, height, text)
        {
        }

        public TableNode(float left, float top, float width, float height, string text, DefNode defnode)
            : base(left, top, width, height, text, defnode)
        {
        }

        /// <summary>
        /// Set only after at least one column row is loaded; a table with no Sys_Tables row or no
        /// remaining columns keeps it null.
        /// </summary>
        public string TableName;

        /// <summary>
        /// Same quote doubling as in RelationPicture: O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the whole table drawing. The node is added to tf first, so it stays on the canvas
        /// even when a later query fails or returns nothing; any exception is shown as a warning
        /// and leaves the node partly built. tf must have its node gate open, as AddTable does, or
        /// each add is cancelled.
        /// </summary>
        public TableNode(float left, float top, float width, float height, DefNode defnode, string in_TableName, TableFlow tf)
            : base(left, top, width, height, defnode)
        {
            try
            {
                tf.Nodes.Add(this);
                // TableFlow.AddLink finds tables by these two properties, so Type must stay Table
                // and Name the name passed in, not the description.
                this.Properties["Type"].Value = "Table";
                this.Properties["Name"].Value = in_TableName;
                this.InLinkable = true;
                // Header and columns are only built when Sys_Tables has a row for this name;
                // otherwise the node stays an empty box of its initial size.
                string SQLStr = "Select * from Sys_Tables where TableName='" + SqlText(in_TableName) + "' ";
                System.Data.DataSet TableDataSet = SQL.GetDataSet(SQLStr);
                if (TableDataSet != null && TableDataSet.Tables.Count >= 1 && TableDataSet.Tables[0].Rows.Count >= 1)
                {
                    // The header shows the Description of the first matching row.
                    TableHeader header = new TableHeader(0, 0, 20, 20,
                        TableDataSet.Tables[0].Rows[0]["Description"].ToString(),
                        defnode);
                    tf.Nodes.Add(header);
                    header.Parent = this;

                    string Len = "";
                    string SubStringFile = "";
                    // SQL function names differ by database: SQLite takes Length and SubStr,
                    // others Len and SubString; the configured type is trimmed and lowercased, so
                    // SQLite in any case matches.
                    if (Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                    {
                        Len = "Len";
                        SubStringFile = "SubString";
                    }
                    else
                    {
                        Len = "Length";
                        SubStringFile = "SubStr";
                    }

                    // Excludes columns whose ColName is exactly four characters long and starts
                    // with SC, e.g. SC01; all other columns become fields.
                    SQLStr = "Select * from Sys_Columns where TableName='"
                        + SqlText(in_TableName) + "' and ID not in (Select ID from Sys_Columns where TableName='"
                        + SqlText(in_TableName) + "' and " + Len + "(ColName)=4 and " + SubStringFile + "(ColName,1,2)='SC') ";

                    TableDataSet = SQL.GetDataSet(SQLStr);
                    if (TableDataSet != null && TableDataSet.Tables.Count >= 1 && TableDataSet.Tables[0].Rows.Count >= 1)
                    {
                        // Height is 30 per column row, e.g. 5 columns give 150; the width passed
                        // in is kept.
                        float SumRowHeight = TableDataSet.Tables[0].Rows.Count * RowHeight;
                        this.Size = new SizeF(width, SumRowHeight);
                        foreach (System.Data.DataRow row in TableDataSet.Tables[0].Rows)
                        {
                            // Each field shows the column's Description and keeps ColName for
                            // matching and saving; it is added to the canvas before this node
                            // becomes its parent.
                            FieldNode field = new FieldNode(0, 0, 20, 20, row["Description"].ToString(), defnode);
                            tf.Nodes.Add(field);
                            field.ColName = row["ColName"].ToString();
                            field.Parent = this;
                        }
                        this.TableName = in_TableName;
                    }
                }
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
            }
        }
    }

    /// <summary>
    /// Title row of a table: it cannot be selected and carries Type Header, so AddLink never treats
    /// it as a table or field.
    /// </summary>
    public class TableHeader : BaseNode
    {
        public TableHeader()
        {
        }

        public TableHeader(DefNode defnode)
            : base(defnode)
        {
        }

        public TableHeader(RectangleF rectangle)
            : base(rectangle)
        {
        }

        public TableHeader(RectangleF rectangle, DefNode defnode)
            : base(rectangle, defnode)
        {
        }

        public TableHeader(float left, float top, float width, float height)
            : base(left, top, width, height)
        {
        }

        public TableHeader(float left, float top, float width, float height, DefNode defnode)
            : base(left, top, width, height, defnode)
        {
        }

        public TableHeader(float left, float top, float width, float height, string text)
            : base(left, top, width, height, text)
        {
        }

        public TableHeader(float left, float top, float width, float height, string text, DefNode defnode)
            : base(left, top, width, height, text, defnode)
        {
            try
            {
                this.FillColor = Color.LightGreen;
                this.DrawColor = Color.Transparent;
                this.Selectable = false;
                this.Logical = false;
                this.LabelEdit = false;
                this.Properties["Type"].Value = "Header";
                this.Properties["Name"].Value = text;
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
            }
        }
    }

    /// <summary>
    /// One column of a table; InLinkable and OutLinkable are set so links can start and end on it.
    /// </summary>
    public class FieldNode : BaseNode
    {
        private string _ColName;
        public string ColName
        {
            set
            {
                _ColName = value;
            }
            get
            {
                return _ColName;
            }
        }

        /// <summary>
        /// Casts Parent to TableNode, so it throws when the field has a parent of another type or
        /// none at all.
        /// </summary>
        public string TableName
        {
            get
            {
                return ((TableNode)this.Parent).TableName;
            }
        }

        public FieldNode()
        {
        }

        public FieldNode(DefNode defnode)
            : base(defnode)
        {
        }

        public FieldNode(RectangleF rectangle)
            : base(rectangle)
        {
        }

        public FieldNode(RectangleF rectangle, DefNode defnode)
            : base(rectangle, defnode)
        {
        }

        public FieldNode(float left, float top, float width, float height)
            : base(left, top, width, height)
        {
        }

        public FieldNode(float left, float top, float width, float height, DefNode defnode)
            : base(left, top, width, height, defnode)
        {
        }

        public FieldNode(float left, float top, float width, float height, string text)
            : base(left, top, width, height, text)
        {
        }

        public FieldNode(float left, float top, float width, float height, string text, DefNode defnode)
            : base(left, top, width, height, text, defnode)
        {
            try
            {
                this.DrawColor = Color.Transparent;
                this.Alignment = (Alignment)7;
                this.Logical = false;
                this.InLinkable = true;
                this.OutLinkable = true;
                this.LabelEdit = false;
                // Name holds the column description; AddLink matches fields by ColName, not by
                // this Name.
                this.Properties["Type"].Value = "Field";
                this.Properties["Name"].Value = text;
            }
            catch (Exception Exc)
            {
                MessageEx.WaringMsg(Exc.Message);
            }
        }
    }

    /// <summary>
    /// Link between two FieldNodes that carries a relation type and expression; the four name
    /// properties cast Org and Dst to FieldNode, so they throw if either end is another kind of
    /// node.
    /// </summary>
    public class RelationArow : Link
    {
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
        /// <summary>
        /// The ConsultForm CODE for a user-drawn YinYong link, the column equality for other drawn
        /// links, or the Relation string passed to AddLink.
        /// </summary>
        private string _RelationStr;
        public string RelationStr
        {
            set
            {
                _RelationStr = value;
            }
            get
            {
                return _RelationStr;
            }
        }

        public string OrgTable
        {
            get
            {
                return ((FieldNode)base.Org).TableName;
            }
        }

        public string OrgField
        {
            get
            {
                return ((FieldNode)base.Org).ColName;
            }
        }

        public string DstTable
        {
            get
            {
                return ((FieldNode)base.Dst).TableName;
            }
        }

        public string DstField
        {
            get
            {
                return ((FieldNode)base.Dst).ColName;
            }
        }

        public RelationArow()
        {
        }

        public RelationArow(DefLink deflink)
            : base(deflink)
        {
        }

        public RelationArow(string txt)
            : base(txt)
        {
        }

        public RelationArow(string txt, DefLink deflink)
            : base(txt, deflink)
        {
        }
    }
}
