// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;

namespace IS.VELVETO.WinUI.DataExpress.Grid.Views.Base
{
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);

    public partial class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics g, Rectangle bounds, int rowHandle, GridColumn column, object cellValue, string displayText, ViewStyle style)
        {
            Graphics = g; Bounds = bounds; RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; Style = style;
        }
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
        public ViewStyle Style { get; set; }
        public bool Handled { get; set; }
    }

    public partial class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle;
        }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public partial class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public partial class DragObjectDropEventArgs : EventArgs
    {
        public DragObjectDropEventArgs(object dragObject) { DragObject = dragObject; }
        public object DragObject { get; private set; }
    }

    /// <summary>A way of showing a GridControl's data.</summary>
    public partial class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        public string Name { get; set; }
        public string ViewCaption { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public string PaintStyleName { get; set; }
        public GridControl GridControl { get { return gridControl; } }
        internal virtual void Attach(GridControl control) { gridControl = control; }
        internal virtual void Detach() { gridControl = null; }
        internal virtual void SetDataSource(object source) { }
        public void BeginInit() { }
        public void EndInit() { }
        public event EventHandler DataSourceChanged;
        protected void OnDataSourceChanged() { if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty); }
    }

    /// <summary>A view made of columns and rows; row handles are row positions as shown.</summary>
    public partial class ColumnView : BaseView
    {
        internal const int InvalidRowHandle = int.MinValue;
        private readonly GridColumnCollection columns;
        private readonly BindingSource binding = new BindingSource();
        private DataView dataView;
        private object dataSource;
        private int lastFocused = InvalidRowHandle;
        private bool rebuilding;

        public ColumnView() { columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get { return columns; } }
        public object UserColumnFilter { get; set; }
        protected DataGridView Grid { get { return GridControl == null ? null : GridControl.Grid; } }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event InitNewRowEventHandler InitNewRow;
        public event EventHandler Click, DoubleClick;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove;
        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;

        /// <summary>The data the view shows: the source itself, or the table of a data set.</summary>
        public object DataSource { get { return dataSource; } }

        internal override void Attach(GridControl control)
        {
            base.Attach(control);
            DataGridView g = control.Grid;
            g.SelectionChanged += GridSelectionChanged;
            g.CurrentCellChanged += GridCurrentCellChanged;
            g.CellValueChanged += GridCellValueChanged;
            g.CurrentCellDirtyStateChanged += GridDirtyStateChanged;
            g.Click += ForwardClick;
            g.DoubleClick += ForwardDoubleClick;
            g.MouseDown += ForwardMouseDown;
            g.MouseUp += ForwardMouseUp;
            g.MouseMove += ForwardMouseMove;
            g.KeyDown += ForwardKeyDown;
            g.KeyPress += ForwardKeyPress;
            OnAttached(g);
        }

        internal override void Detach()
        {
            DataGridView g = Grid;
            if (g != null)
            {
                g.SelectionChanged -= GridSelectionChanged;
                g.CurrentCellChanged -= GridCurrentCellChanged;
                g.CellValueChanged -= GridCellValueChanged;
                g.CurrentCellDirtyStateChanged -= GridDirtyStateChanged;
                g.Click -= ForwardClick;
                g.DoubleClick -= ForwardDoubleClick;
                g.MouseDown -= ForwardMouseDown;
                g.MouseUp -= ForwardMouseUp;
                g.MouseMove -= ForwardMouseMove;
                g.KeyDown -= ForwardKeyDown;
                g.KeyPress -= ForwardKeyPress;
                OnDetached(g);
                g.DataSource = null;
                g.Columns.Clear();
            }
            base.Detach();
        }

        internal virtual void OnAttached(DataGridView g) { }
        internal virtual void OnDetached(DataGridView g) { }

        private void ForwardClick(object s, EventArgs e) { if (Click != null) Click(this, e); }
        private void ForwardDoubleClick(object s, EventArgs e) { if (DoubleClick != null) DoubleClick(this, e); }
        private void ForwardMouseDown(object s, MouseEventArgs e) { if (MouseDown != null) MouseDown(this, e); }
        private void ForwardMouseUp(object s, MouseEventArgs e) { if (MouseUp != null) MouseUp(this, e); }
        private void ForwardMouseMove(object s, MouseEventArgs e) { if (MouseMove != null) MouseMove(this, e); }
        private void ForwardKeyDown(object s, KeyEventArgs e) { if (KeyDown != null) KeyDown(this, e); }
        private void ForwardKeyPress(object s, KeyPressEventArgs e) { if (KeyPress != null) KeyPress(this, e); }

        internal override void SetDataSource(object source)
        {
            // A new source ends the open cell editor first, as the library's grid does: Mono's grid left editing a
            // row the new source may not have, and failed (ArgumentOutOfRangeException) as it took the rows.
            CloseEditor();
            DataSet ds = source as DataSet;
            if (ds != null) source = ds.Tables.Count > 0 ? (object)ds.Tables[0] : null;
            dataSource = source;
            DataTable table = source as DataTable;
            dataView = table != null ? new DataView(table) : source as DataView;
            PopulateColumns();
            binding.DataSource = (object)dataView ?? source;
            if (Grid != null)
            {
                RebuildColumns();
                Grid.DataSource = source == null ? null : binding;
                ApplySortAndFilter();
            }
            lastFocused = FocusedRowHandle;
            lastSelected = Grid != null && Grid.SelectedRows.Count == 1 ? GetDataRow(FocusedRowHandle) : null;
            OnDataSourceChanged();
        }

        /// <summary>Makes the columns follow the fields of the data source: one column per field that has
        /// none yet (fields added to the source since it was last bound too), none for a field the source
        /// no longer has; the columns kept keep their settings.</summary>
        internal void PopulateColumns()
        {
            PropertyDescriptorCollection props = null;
            if (dataView != null) props = ((ITypedList)dataView).GetItemProperties(null);
            else if (dataSource != null) props = ListBindingHelper.GetListItemProperties(dataSource);
            if (props == null) return;
            columns.RemoveWhere(delegate(GridColumn c) { return props.Find(c.FieldName, true) == null; });
            int i = 0;
            foreach (GridColumn c in columns) i = Math.Max(i, c.VisibleIndex + 1);
            foreach (PropertyDescriptor p in props)
            {
                if (columns.ColumnByFieldName(p.Name) != null) continue;
                GridColumn c = new GridColumn();
                c.Name = "col" + p.Name;
                c.FieldName = p.Name;
                c.VisibleIndex = i++;
                columns.AddSilently(c);
            }
            RebuildColumns();
        }

        internal Type FieldType(string fieldName)
        {
            if (dataView != null && dataView.Table.Columns.Contains(fieldName)) return dataView.Table.Columns[fieldName].DataType;
            return typeof(object);
        }

        /// <summary>Recreates the DataGridView columns from the GridColumns.</summary>
        internal void RebuildColumns()
        {
            DataGridView g = Grid;
            if (g == null || rebuilding) return;
            // The open cell editor ends first: Mono's grid kept it open as its columns went, floating over a grid with none.
            CloseEditor();
            rebuilding = true;
            try
            {
                // Mono's grid keeps its scroll position as the columns go, and paints from a column past those left (Index out
                // of range): the current cell goes back to the first column first, which scrolls the grid back.
                int first = FirstVisibleColumn();
                if (g.CurrentCell != null && first >= 0) g.CurrentCell = g.Rows[g.CurrentCell.RowIndex].Cells[first];
                g.Columns.Clear();
                List<GridColumn> ordered = new List<GridColumn>();
                foreach (GridColumn c in columns) ordered.Add(c);
                ordered.Sort(delegate(GridColumn a, GridColumn b)
                {
                    int ka = a.VisibleIndex < 0 ? int.MaxValue : a.VisibleIndex, kb = b.VisibleIndex < 0 ? int.MaxValue : b.VisibleIndex;
                    return ka != kb ? ka.CompareTo(kb) : columns.IndexOf(a).CompareTo(columns.IndexOf(b));
                });
                foreach (GridColumn c in ordered)
                {
                    DataGridViewColumn dc;
                    RepositoryItemCheckEdit check = c.ColumnEdit as RepositoryItemCheckEdit;
                    if (check != null)
                    {
                        DataGridViewCheckBoxColumn cc = new DataGridViewCheckBoxColumn();
                        cc.TrueValue = check.ValueChecked;
                        cc.FalseValue = check.ValueUnchecked;
                        cc.ThreeState = check.AllowGrayed;
                        dc = cc;
                    }
                    else if (c.ColumnEdit is RepositoryItemButtonEdit) dc = new ButtonEditColumn((RepositoryItemButtonEdit)c.ColumnEdit);
                    else dc = new DataGridViewTextBoxColumn();
                    dc.DataPropertyName = c.FieldName;
                    dc.Name = c.FieldName;
                    dc.HeaderText = c.Caption;
                    dc.Tag = c;
                    dc.SortMode = DataGridViewColumnSortMode.Automatic;
                    c.Bound = dc;
                    g.Columns.Add(dc);
                    ApplyColumn(c);
                }
            }
            finally { rebuilding = false; }
        }

        /// <summary>Pushes a column's width, options and visibility to its DataGridView column.</summary>
        internal void ApplyColumn(GridColumn c)
        {
            DataGridViewColumn dc = c.Bound;
            if (dc == null || dc.DataGridView == null) return;
            dc.Visible = c.VisibleIndex >= 0 && c.Width >= 2;
            if (c.Width >= 2) { dc.MinimumWidth = Math.Max(2, Math.Min(c.MinWidth, c.Width)); dc.Width = c.Width; }
            dc.ReadOnly = !c.IsEditable || !Editable;
            dc.Frozen = (c.Fixed == FixedStyle.Left || (c.Options & ColumnOptions.Fixed) != 0) && dc.Visible;
            dc.SortMode = (c.Options & (ColumnOptions.CanSort | ColumnOptions.CanSorted)) != 0 ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            dc.Resizable = (c.Options & ColumnOptions.CanResizing) != 0 ? DataGridViewTriState.True : DataGridViewTriState.False;
            dc.HeaderText = c.Caption;
        }

        /// <summary>Applies column sort orders and filters to the shown rows.</summary>
        internal void ApplySortAndFilter()
        {
            if (dataView == null) return;
            StringBuilder sort = new StringBuilder(), filter = new StringBuilder();
            foreach (GridColumn c in columns)
            {
                if (c.SortOrder != ColumnSortOrder.None && c.FieldName.Length > 0)
                {
                    if (sort.Length > 0) sort.Append(",");
                    sort.Append("[").Append(c.FieldName).Append("]").Append(c.SortOrder == ColumnSortOrder.Descending ? " DESC" : " ASC");
                }
                if (c.FilterInfo != null && c.FilterInfo.FilterString.Trim().Length > 0)
                {
                    if (filter.Length > 0) filter.Append(" AND ");
                    filter.Append("(").Append(c.FilterInfo.FilterString).Append(")");
                }
            }
            if (sort.Length > 0) dataView.Sort = sort.ToString();
            dataView.RowFilter = filter.ToString();
        }

        private bool editable = true;
        internal bool Editable { get { return editable; } set { editable = value; foreach (GridColumn c in columns) ApplyColumn(c); } }

        // ---- rows ----
        public int RowCount { get { return Grid == null ? (dataView != null ? dataView.Count : 0) : Grid.Rows.Count - (Grid.AllowUserToAddRows ? 1 : 0); } }
        internal bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }

        public int FocusedRowHandle
        {
            get { return Grid != null && Grid.CurrentCell != null ? Grid.CurrentCell.RowIndex : InvalidRowHandle; }
            set
            {
                DataGridView g = Grid;
                if (g == null || !IsValidRowHandle(value)) return;
                int col = g.CurrentCell != null ? g.CurrentCell.ColumnIndex : FirstVisibleColumn();
                if (col < 0 || !g.Columns[col].Visible) col = FirstVisibleColumn();
                if (col < 0) return;
                g.CurrentCell = g.Rows[value].Cells[col];
                if (!g.MultiSelect || Control.ModifierKeys == Keys.None) { g.ClearSelection(); g.Rows[value].Selected = true; }
            }
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn c in Grid.Columns) if (c.Visible) return c.Index;
            return -1;
        }

        public GridColumn FocusedColumn
        {
            get { return Grid != null && Grid.CurrentCell != null ? Grid.Columns[Grid.CurrentCell.ColumnIndex].Tag as GridColumn : null; }
            set
            {
                if (Grid == null || value == null || value.Bound == null || Grid.CurrentCell == null || !value.Bound.Visible) return;
                Grid.CurrentCell = Grid.Rows[Grid.CurrentCell.RowIndex].Cells[value.Bound.Index];
            }
        }
        public object FocusedValue { get { return Grid != null && Grid.CurrentCell != null ? Grid.CurrentCell.Value : null; } }

        public DataRow GetDataRow(int rowHandle)
        {
            DataRowView v = GetRow(rowHandle) as DataRowView;
            return v == null ? null : v.Row;
        }
        public int GetDataSourceRowIndex(int rowHandle)
        {
            DataRow row = GetDataRow(rowHandle);
            return row == null ? -1 : row.Table.Rows.IndexOf(row);
        }
        public object GetRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return null;
            if (Grid == null) return dataView != null ? dataView[rowHandle] : null;
            return Grid.Rows[rowHandle].DataBoundItem;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) { return column == null ? null : GetRowCellValue(rowHandle, column.FieldName); }
        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            if (row == null) return null;
            DataRowView v = row as DataRowView;
            if (v != null) return v.Row.Table.Columns.Contains(fieldName) ? v[fieldName] : null;
            PropertyDescriptor p = TypeDescriptor.GetProperties(row)[fieldName];
            return p == null ? null : p.GetValue(row);
        }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column != null && column.Bound != null && Grid != null && IsValidRowHandle(rowHandle))
                return Convert.ToString(Grid.Rows[rowHandle].Cells[column.Bound.Index].FormattedValue);
            return Convert.ToString(GetRowCellValue(rowHandle, column));
        }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value) { if (column != null) SetRowCellValue(rowHandle, column.FieldName, value); }
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            object row = GetRow(rowHandle);
            DataRowView v = row as DataRowView;
            if (v != null) { v[fieldName] = value ?? DBNull.Value; }
            else if (row != null)
            {
                PropertyDescriptor p = TypeDescriptor.GetProperties(row)[fieldName];
                if (p != null) p.SetValue(row, value);
            }
            binding.EndEdit();
            if (Grid != null) Grid.InvalidateRow(rowHandle);
            // The cell being edited shows the value set, which its editor then keeps.
            if (Grid != null && Grid.IsCurrentCellInEditMode && Grid.CurrentCell.RowIndex == rowHandle && Grid.CurrentCell.OwningColumn.DataPropertyName == fieldName) Grid.RefreshEdit();
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(rowHandle, columns.ColumnByFieldName(fieldName), value));
        }

        /// <summary>Deletes a row; an open cell editor is closed first (a row taken away under it would leave
        /// the grid's current cell on a row that is gone).</summary>
        public void DeleteRow(int rowHandle)
        {
            CloseEditor();
            DataRowView v = GetRow(rowHandle) as DataRowView;
            if (v != null) v.Delete();
            else if (IsValidRowHandle(rowHandle)) binding.RemoveAt(rowHandle);
            RaiseSelectionChanged(rowHandle, false, true);
        }
        internal void DeleteSelectedRows()
        {
            int[] rows = GetSelectedRows();
            Array.Sort(rows);
            for (int i = rows.Length - 1; i >= 0; i--) DeleteRow(rows[i]);
        }

        /// <summary>Adds an empty row, focuses it and raises InitNewRow. A table's row goes straight into
        /// the table (Mono's DataView.AddNew reports the pending row twice, and the grid would show it twice).</summary>
        internal void AddNewRow()
        {
            if (dataSource == null) return;
            int handle = -1;
            if (dataView != null)
            {
                DataRow row = dataView.Table.NewRow();
                dataView.Table.Rows.Add(row);
                for (int i = 0; i < dataView.Count && handle < 0; i++) if (dataView[i].Row == row) handle = i;
            }
            else
            {
                binding.AddNew();
                binding.EndEdit();
                handle = RowCount - 1;
            }
            FocusedRowHandle = handle;
            if (InitNewRow != null) InitNewRow(this, new InitNewRowEventArgs(handle));
            binding.EndEdit();
        }

        public void CloseEditor() { if (Grid != null && Grid.IsCurrentCellInEditMode) Grid.EndEdit(); }
        public bool UpdateCurrentRow() { CloseEditor(); binding.EndEdit(); return true; }
        internal void CancelUpdateCurrentRow() { if (Grid != null) Grid.CancelEdit(); binding.CancelEdit(); }
        public void RefreshData() { if (Grid != null) Grid.Refresh(); }

        internal void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = RowCount - 1; }
        public void MoveNext() { FocusedRowHandle = FocusedRowHandle + 1; }
        public void MovePrev() { FocusedRowHandle = FocusedRowHandle - 1; }

        // ---- selection ----
        public int[] GetSelectedRows()
        {
            List<int> rows = new List<int>();
            if (Grid != null)
                foreach (DataGridViewRow r in Grid.SelectedRows) if (!r.IsNewRow) rows.Add(r.Index);
            if (rows.Count == 0 && IsValidRowHandle(FocusedRowHandle)) rows.Add(FocusedRowHandle);
            rows.Sort();
            return rows.ToArray();
        }
        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
        public void SelectRow(int rowHandle) { if (Grid != null && IsValidRowHandle(rowHandle)) Grid.Rows[rowHandle].Selected = true; }
        public void SelectAll() { if (Grid != null) Grid.SelectAll(); }

        private void RaiseSelectionChanged(int rowHandle, bool all, bool deleted)
        {
            if (SelectionChanged != null) SelectionChanged(this, new SelectionChangedEventArgs(rowHandle, all, deleted));
        }

        private DataRow lastSelected;
        /// <summary>Raises SelectionChanged when another row is selected. Mono's grid clears and selects the
        /// current row again when its rows are reset (a table's AcceptChanges): the selection stays, and
        /// none is raised; nor when no row is left selected (a list emptied by a query that found nothing).</summary>
        private void GridSelectionChanged(object sender, EventArgs e)
        {
            if (rebuilding) return;
            if (Grid.SelectedRows.Count == 0) return;
            DataRow row = Grid.SelectedRows.Count == 1 ? GetDataRow(FocusedRowHandle) : null;
            if (row != null && row == lastSelected) return;
            lastSelected = row;
            RaiseSelectionChanged(FocusedRowHandle, Grid.SelectedRows.Count > 1 && Grid.SelectedRows.Count == RowCount, false);
        }

        private void GridCurrentCellChanged(object sender, EventArgs e)
        {
            int now = FocusedRowHandle;
            if (now == lastFocused || rebuilding) return;
            int prev = lastFocused;
            lastFocused = now;
            if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, now));
        }

        private void GridDirtyStateChanged(object sender, EventArgs e)
        {
            // Check boxes write their value at once, as the user clicks them.
            if (Grid.IsCurrentCellDirty && Grid.CurrentCell is DataGridViewCheckBoxCell) Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private bool raisingValueChanged;
        /// <summary>Raises CellValueChanged for an edit; an edit the grid ends again while a handler runs (a handler that saves and reloads the rows) raises none.</summary>
        private void GridCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || rebuilding || raisingValueChanged) return;
            GridColumn c = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            object value = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            binding.EndEdit();
            // A handler may save or rebind the data: it runs once the grid has finished the move
            // (Tab, Enter, a click) that committed the cell.
            // A save that resets the data sends the grid back to its first cell: the cell the user
            // moved to stays current.
            CellValueChangedEventArgs args = new CellValueChangedEventArgs(e.RowIndex, c, value);
            DataGridView g = Grid;
            MethodInvoker raise = delegate
            {
                Point cell = g.CurrentCellAddress;
                raisingValueChanged = true;
                try { if (CellValueChanged != null) CellValueChanged(this, args); }
                finally { raisingValueChanged = false; }
                if (!g.IsDisposed && cell.Y >= 0 && cell.Y < g.Rows.Count && cell.X >= 0 && cell.X < g.Columns.Count &&
                    g.Columns[cell.X].Visible && g.CurrentCellAddress != cell)
                    g.CurrentCell = g.Rows[cell.Y].Cells[cell.X];
            };
            if (g.IsHandleCreated) g.BeginInvoke(raise); else raise();
        }
    }
}
