// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Grid.Menu;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;

namespace IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo
{
    /// <summary>What lies under a point of the grid.</summary>
    public partial class GridHitInfo
    {
        public int RowHandle = ColumnView.InvalidRowHandle;
        public GridColumn Column;
        public bool InRow, InRowCell, InColumn, InColumnPanel, InGroupColumn, InGroupPanel, InRowIndicator;
        public bool IsValid { get { return InRow || InColumn || InRowIndicator; } }
    }

    public partial class GridRowIndicatorInfo
    {
        public bool IsRowIndicator { get; internal set; }
    }
}

namespace IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid
{
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
    public delegate void OnMouseEnterHandler(GridHitInfo hitInfo);

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

    public partial class RowIndicatorCustomDrawEventArgs : EventArgs
    {
        public RowIndicatorCustomDrawEventArgs(Graphics g, Rectangle bounds, int rowHandle)
        {
            Graphics = g; Bounds = bounds; RowHandle = rowHandle; Info = new GridRowIndicatorInfo { IsRowIndicator = true };
        }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int RowHandle { get; private set; }
        public GridRowIndicatorInfo Info { get; private set; }
        public bool Handled { get; set; }
    }

    /// <summary>Mouse tracking of a grid view.</summary>
    public partial class GridHandler
    {
        public event OnMouseEnterHandler MouseEntered;
        internal void OnMouseEntered(GridHitInfo hi) { if (MouseEntered != null) MouseEntered(hi); }
    }

    public partial class GridOptionsView
    {
        private readonly GridView view;
        private bool columnAutoWidth = true;
        internal GridOptionsView(GridView view) { this.view = view; ShowGroupPanel = true; }
        public bool ColumnAutoWidth { get { return columnAutoWidth; } set { columnAutoWidth = value; view.ApplyOptions(); } }
        public bool ShowGroupPanel { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowFilterPanel { get; set; }
        public bool ShowDetailButtons { get; set; }
    }

    public partial class GridOptionsSelection
    {
        private readonly GridView view;
        private bool multiSelect;
        internal GridOptionsSelection(GridView view) { this.view = view; }
        public bool MultiSelect { get { return multiSelect; } set { multiSelect = value; view.ApplyOptions(); } }
        public bool InvertSelection { get; set; }
    }

    public partial class GridOptionsCustomization
    {
        private readonly GridView view;
        private bool allowRowSizing;
        internal GridOptionsCustomization(GridView view) { this.view = view; }
        public bool AllowRowSizing { get { return allowRowSizing; } set { allowRowSizing = value; view.ApplyOptions(); } }
    }

    public partial class GridOptionsBehavior
    {
        private readonly GridView view;
        private bool editable = true;
        internal GridOptionsBehavior(GridView view) { this.view = view; }
        public bool Editable { get { return editable; } set { editable = value; view.ApplyOptions(); } }
    }

    /// <summary>The table view of a GridControl.</summary>
    public partial class GridView : ColumnView
    {
        private readonly GridOptionsView optionsView;
        private readonly GridOptionsSelection optionsSelection;
        private readonly GridOptionsCustomization optionsCustomization;
        private readonly GridOptionsBehavior optionsBehavior;
        private readonly GridHandler handler = new GridHandler();
        private int rowHeight = -1;
        private GridHitInfo lastHover;

        public GridView()
        {
            optionsView = new GridOptionsView(this);
            optionsSelection = new GridOptionsSelection(this);
            optionsCustomization = new GridOptionsCustomization(this);
            optionsBehavior = new GridOptionsBehavior(this);
        }

        public GridOptionsView OptionsView { get { return optionsView; } }
        public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
        public GridOptionsCustomization OptionsCustomization { get { return optionsCustomization; } }
        public GridOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public GridHandler GridViewHandler { get { return handler; } }
        public string GroupPanelText { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public bool IsShowDetailButtons { get { return optionsView.ShowDetailButtons; } }
        public int RowHeight { get { return rowHeight; } set { rowHeight = value; ApplyOptions(); } }

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event GridMenuEventHandler ShowGridMenu;
        public event DragObjectDropEventHandler DragObjectDrop;

        /// <summary>Visible columns in display order.</summary>
        public List<GridColumn> VisibleColumns
        {
            get
            {
                List<GridColumn> list = new List<GridColumn>();
                if (Grid != null)
                {
                    List<DataGridViewColumn> shown = new List<DataGridViewColumn>();
                    foreach (DataGridViewColumn c in Grid.Columns) if (c.Visible && c.Tag is GridColumn) shown.Add(c);
                    shown.Sort(delegate(DataGridViewColumn x, DataGridViewColumn y) { return x.DisplayIndex.CompareTo(y.DisplayIndex); });
                    foreach (DataGridViewColumn c in shown) list.Add((GridColumn)c.Tag);
                }
                else foreach (GridColumn c in Columns) if (c.Visible) list.Add(c);
                return list;
            }
        }
        public GridColumn GetVisibleColumn(int index)
        {
            List<GridColumn> list = VisibleColumns;
            return index >= 0 && index < list.Count ? list[index] : null;
        }

        public bool CanShowFilterButton(GridColumn column) { return column != null && column.FilterInfo != null && column.FilterInfo.FilterString.Length > 0; }
        public void BestFitColumns() { if (Grid != null) Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells); }
        public void ClearColumnErrors() { if (Grid != null) foreach (DataGridViewRow r in Grid.Rows) r.ErrorText = ""; }

        internal void ApplyOptions()
        {
            DataGridView g = Grid;
            if (g == null) return;
            g.MultiSelect = optionsSelection.MultiSelect;
            g.AutoSizeColumnsMode = optionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            g.AllowUserToResizeRows = optionsCustomization.AllowRowSizing;
            if (rowHeight > 0)
            {
                g.RowTemplate.Height = rowHeight;
                foreach (DataGridViewRow r in g.Rows) r.Height = rowHeight;
            }
            Editable = optionsBehavior.Editable;
        }

        internal override void OnAttached(DataGridView g)
        {
            g.CellPainting += GridCellPainting;
            g.CellMouseEnter += GridCellMouseEnter;
            g.ColumnHeaderMouseClick += GridColumnHeaderMouseClick;
            g.ColumnDisplayIndexChanged += GridColumnDisplayIndexChanged;
            g.DataBindingComplete += GridDataBindingComplete;
            ApplyOptions();
        }

        internal override void OnDetached(DataGridView g)
        {
            g.CellPainting -= GridCellPainting;
            g.CellMouseEnter -= GridCellMouseEnter;
            g.ColumnHeaderMouseClick -= GridColumnHeaderMouseClick;
            g.ColumnDisplayIndexChanged -= GridColumnDisplayIndexChanged;
            g.DataBindingComplete -= GridDataBindingComplete;
        }

        private void GridDataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (rowHeight > 0) foreach (DataGridViewRow r in Grid.Rows) r.Height = rowHeight;
        }

        /// <summary>Tells what lies under a point given in the grid control's client coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            GridHitInfo hi = new GridHitInfo();
            if (Grid == null) return hi;
            DataGridView.HitTestInfo t = Grid.HitTest(pt.X, pt.Y);
            if (t.ColumnIndex >= 0) hi.Column = Grid.Columns[t.ColumnIndex].Tag as GridColumn;
            switch (t.Type)
            {
                case DataGridViewHitTestType.Cell:
                    hi.InRow = true; hi.InRowCell = true; hi.RowHandle = t.RowIndex; break;
                case DataGridViewHitTestType.RowHeader:
                    hi.InRow = true; hi.InRowIndicator = true; hi.RowHandle = t.RowIndex; break;
                case DataGridViewHitTestType.ColumnHeader:
                    hi.InColumn = true; hi.InColumnPanel = true; break;
                case DataGridViewHitTestType.TopLeftHeader:
                    hi.InColumnPanel = true; break;
            }
            return hi;
        }
        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        private void GridCellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            Point p = Grid.PointToClient(Control.MousePosition);
            GridHitInfo hi = CalcHitInfo(p);
            if (lastHover != null && lastHover.RowHandle == hi.RowHandle && lastHover.Column == hi.Column) return;
            lastHover = hi;
            handler.OnMouseEntered(hi);
        }

        private void GridColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.ColumnIndex < 0) return;
            GridColumnMenu menu = new GridColumnMenu(Grid.Columns[e.ColumnIndex].Tag as GridColumn);
            if (ShowGridMenu != null) ShowGridMenu(this, new GridMenuEventArgs(menu));
            if (menu.Items.Count == 0) { menu.Dispose(); return; }
            menu.Closed += delegate { Grid.BeginInvoke(new MethodInvoker(menu.Dispose)); };
            menu.Show(Grid, Grid.PointToClient(Control.MousePosition));
        }

        private void GridColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (DragObjectDrop != null && e.Column.Tag is GridColumn)
                DragObjectDrop(this, new DragObjectDropEventArgs(e.Column.Tag));
        }

        private void GridCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex < 0)
            {
                if (CustomDrawRowIndicator == null) return;
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                CustomDrawRowIndicator(this, new RowIndicatorCustomDrawEventArgs(e.Graphics, e.CellBounds, e.RowIndex));
                e.Handled = true;
                return;
            }
            if (CustomDrawCell == null) return;
            GridColumn column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            Color back = selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor;
            Color fore = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            ViewStyle style = new ViewStyle("CellStyle");
            style.BackColor = back; style.ForeColor = fore; style.Font = e.CellStyle.Font;
            string text = Convert.ToString(e.FormattedValue);
            RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, e.RowIndex, column, e.Value, text, style);
            CustomDrawCell(this, args);
            if (args.Handled) { e.Handled = true; return; }
            bool isCheck = column != null && column.ColumnEdit is RepositoryItemCheckEdit;
            if (isCheck || (args.DisplayText == text && style.BackColor == back && style.ForeColor == fore && style.Font == e.CellStyle.Font)) return;
            using (SolidBrush b = new SolidBrush(style.BackColor)) e.Graphics.FillRectangle(b, e.CellBounds);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.Focus);
            Rectangle r = e.CellBounds;
            r.Inflate(-2, 0);
            TextRenderer.DrawText(e.Graphics, args.DisplayText ?? "", style.Font ?? e.CellStyle.Font, r, style.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            e.Handled = true;
        }
    }
}

namespace IS.VELVETO.WinUI.DataExpress.Grid.Menu
{
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    public partial class GridMenuEventArgs : EventArgs
    {
        public GridMenuEventArgs(GridViewMenu menu) { Menu = menu; }
        public GridViewMenu Menu { get; private set; }
    }

    /// <summary>A context menu a grid view shows.</summary>
    public partial class GridViewMenu : ContextMenuStrip
    {
        private readonly GridMenuItemCollection menuItems;
        public GridViewMenu() { menuItems = new GridMenuItemCollection(this); }
        public GridMenuItemCollection MenuItems { get { return menuItems; } }
    }

    /// <summary>The menu of a column header.</summary>
    public partial class GridColumnMenu : GridViewMenu
    {
        public GridColumnMenu(GridColumn column) { Column = column; }
        public GridColumn Column { get; private set; }
    }

    public partial class GridMenuItem : ToolStripMenuItem
    {
        public GridMenuItem(string caption, EventHandler click, Image image) : base(caption, image, click) { }
        public GridMenuItem(string caption, EventHandler click) : base(caption, null, click) { }
        /// <summary>The menu the item sits on.</summary>
        public new GridViewMenu Parent { get { return Owner as GridViewMenu; } }
    }

    public partial class GridMenuItemCollection : IEnumerable
    {
        private readonly ToolStrip owner;
        internal GridMenuItemCollection(ToolStrip owner) { this.owner = owner; }
        public int Count { get { return owner.Items.Count; } }
        public GridMenuItem this[string name] { get { return owner.Items[name] as GridMenuItem; } }
        public GridMenuItem this[int index] { get { return owner.Items[index] as GridMenuItem; } }
        public bool ContainsKey(string name) { return owner.Items.ContainsKey(name); }
        public void Add(GridMenuItem item) { owner.Items.Add(item); }
        public void Remove(GridMenuItem item) { owner.Items.Remove(item); }
        public IEnumerator GetEnumerator() { return owner.Items.GetEnumerator(); }
    }
}
