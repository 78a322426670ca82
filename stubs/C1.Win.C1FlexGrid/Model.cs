// Stands in for the outside library ComponentOne FlexGrid (C1.Win.C1FlexGrid.dll): rows, columns, outline
// nodes, styles and the selection of the grid.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    [Flags]
    public enum TreeStyleFlags { None = 0, Lines = 1, Symbols = 2, ButtonBar = 4, Leaf = 8, LeftLines = 16,
        Simple = Lines | Symbols, Complete = Lines | Symbols | ButtonBar, SimpleLeaf = Simple | Leaf, CompleteLeaf = Complete | Leaf }

    public enum AllowMergingEnum { None, Free, RestrictRows, RestrictCols, RestrictAll, FixedOnly, Spill, Nodes }

    /// <summary>Look of a row (a new style made for it by StyleNew).</summary>
    public partial class CellStyle
    {
        /// <summary>
        /// Only the back and fore colors exist in this stub and only they are painted; the
        /// library's CellStyle also carries font, alignment, format, borders and more.
        /// </summary>
        public Color BackColor = Color.Empty;
        public Color ForeColor = Color.Empty;
    }

    /// <summary>Outline node of a row (Row.IsNode): its level sets its indent; a collapsed node hides the deeper rows below it.</summary>
    public partial class Node
    {
        private readonly Row row;
        internal Node(Row row) { this.row = row; }
        public int Level { get { return row.level; } set { row.level = Math.Max(0, value); row.Grid.Relayout(); } }
        public bool Collapsed { get { return row.collapsed; } set { row.collapsed = value; row.Grid.Relayout(); } }
    }

    public partial class Row
    {
        internal readonly C1FlexGrid Grid;
        internal readonly List<object> cells = new List<object>();
        internal int level;
        internal bool collapsed, hiddenByTree;
        private CellStyle style;
        private bool isNode;

        internal Row(C1FlexGrid grid) { Grid = grid; Visible = true; AllowEditing = true; Height = -1; }

        public object UserData { get; set; }
        public bool AllowEditing { get; set; }
        public bool Visible { get; set; }
        /// <summary>Height in pixels; -1 takes Rows.DefaultSize.</summary>
        public int Height { get; set; }
        public CellStyle Style { get { return style; } set { style = value; Grid.Invalidate(); } }
        public CellStyle StyleNew { get { if (style == null) style = new CellStyle(); Grid.Invalidate(); return style; } }

        public bool IsNode { get { return isNode; } set { isNode = value; Grid.Relayout(); } }
        public Node Node { get { return isNode ? new Node(this) : null; } }

        /// <summary>Value of the cell in the given column.</summary>
        public object this[int col]
        {
            get { return col >= 0 && col < cells.Count ? cells[col] : null; }
            set { while (cells.Count <= col) cells.Add(null); cells[col] = value; Grid.Invalidate(); }
        }

        internal int ActualHeight { get { return Height >= 0 ? Height : Grid.Rows.DefaultSize; } }
        internal bool Shown { get { return Visible && !hiddenByTree; } }
    }

    public partial class Column
    {
        private readonly C1FlexGrid grid;
        internal Column(C1FlexGrid grid) { this.grid = grid; Visible = true; AllowEditing = true; Width = -1; }
        /// <summary>Width in pixels; -1 takes Cols.DefaultSize.</summary>
        public int Width { get; set; }
        public bool Visible { get; set; }
        public bool AllowEditing { get; set; }
        public bool AllowMerging { get; set; }
        internal int ActualWidth { get { return Width >= 0 ? Width : grid.Cols.DefaultSize; } }
    }

    public partial class RowCollection
    {
        private readonly C1FlexGrid grid;
        internal readonly List<Row> list = new List<Row>();
        private int defaultSize = 18;
        internal RowCollection(C1FlexGrid grid) { this.grid = grid; Fixed = 1; }

        public Row this[int index] { get { return list[index]; } }
        /// <summary>Number of rows, fixed ones included; setting it adds or drops rows at the end.</summary>
        public int Count
        {
            get { return list.Count; }
            set
            {
                while (list.Count < value) list.Add(new Row(grid));
                if (list.Count > value) list.RemoveRange(value, list.Count - value);
                grid.Relayout();
            }
        }
        public int Fixed { get; set; }
        public int DefaultSize { get { return defaultSize; } set { defaultSize = value; grid.Relayout(); } }
        internal Row Add() { Count = Count + 1; return list[list.Count - 1]; }
    }

    public partial class ColumnCollection
    {
        private readonly C1FlexGrid grid;
        internal readonly List<Column> list = new List<Column>();
        private int defaultSize = 80;
        internal ColumnCollection(C1FlexGrid grid) { this.grid = grid; Fixed = 1; }

        public Column this[int index] { get { return list[index]; } }
        public int Count
        {
            get { return list.Count; }
            set
            {
                while (list.Count < value) list.Add(new Column(grid));
                if (list.Count > value) list.RemoveRange(value, list.Count - value);
                grid.Relayout();
            }
        }
        public int Fixed { get; set; }
        /// <summary>
        /// Frozen is only stored in this stub and nothing reads it, whereas the library keeps that
        /// many columns from scrolling.
        /// </summary>
        public int Frozen { get; set; }
        public int DefaultSize { get { return defaultSize; } set { defaultSize = value; grid.Relayout(); } }
    }

    /// <summary>Where and how the outline tree is drawn.</summary>
    public partial class GridTree
    {
        private readonly C1FlexGrid grid;
        private int column = -1;
        internal GridTree(C1FlexGrid grid) { this.grid = grid; LineColor = Color.Gray; Style = TreeStyleFlags.Complete; Indent = 14; }
        /// <summary>Column that shows the tree (-1: none).</summary>
        public int Column { get { return column; } set { column = value; grid.Invalidate(); } }
        public TreeStyleFlags Style { get; set; }
        public Color LineColor { get; set; }
        public int Indent { get; set; }
    }

    /// <summary>A block of cells from (r1, c1) to (r2, c2).</summary>
    public struct CellRange
    {
        public int r1, c1, r2, c2;
        public bool IsValid { get { return r1 >= 0 && c1 >= 0; } }
    }
}
