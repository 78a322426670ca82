// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;

namespace IS.VELVETO.WinUI.DataExpress.Grid.Columns
{
    /// <summary>What a column allows. A column is editable only with CanEdit or CanShowEditor and none of
    /// ReadOnly, Disabled, TextEditorDisabled.</summary>
    [Flags]
    public enum ColumnOptions
    {
        None = 0, CanFocused = 1, CanEdit = 2, CanShowEditor = 4, CanSort = 8, CanGrouped = 16, CanResizing = 32,
        CanMoved = 64, CanSorted = 128, CanShowLinkButtonForEditor = 256, CanShowDateTimeMaskEditor = 512,
        ReadOnly = 1024, Disabled = 2048, TextEditorDisabled = 4096, IndicatorColumn = 8192, EnableGridSelector = 16384,
        CanSelected = 32768, CanCopy = 65536, DefaultBoolean = 131072, CanFiltered = 262144, Fixed = 524288,
        ShowReadOnly = 1048576, CanSelect = CanSelected, Readonly = ReadOnly, Movable = CanMoved, Sortable = CanSorted
    }

    public enum ColumnFilterType { None, Value, Custom }

    public enum FixedStyle { None, Left, Right }

    /// <summary>A row filter on a column, written as a DataView filter expression.</summary>
    public partial class ColumnFilterInfo
    {
        public ColumnFilterInfo() : this(ColumnFilterType.None, null, "", "") { }
        public ColumnFilterInfo(string filterString, string displayText) : this(ColumnFilterType.Custom, null, filterString, displayText) { }
        public ColumnFilterInfo(ColumnFilterType type, object value, string filterString, string displayText)
        {
            Type = type; Value = value; FilterString = filterString ?? ""; DisplayText = displayText ?? "";
        }
        public ColumnFilterType Type { get; private set; }
        public object Value { get; private set; }
        public string FilterString { get; private set; }
        public string DisplayText { get; private set; }
    }

    /// <summary>A grid column bound to a field of the data source.</summary>
    public partial class GridColumn
    {
        internal ColumnView View;
        internal DataGridViewColumn Bound;
        private string caption, fieldName = "";
        private int visibleIndex = -1, width = 75, minWidth = 10;
        private ColumnOptions options = ColumnOptions.CanFocused | ColumnOptions.CanEdit | ColumnOptions.CanShowEditor |
            ColumnOptions.CanSort | ColumnOptions.CanGrouped | ColumnOptions.CanResizing | ColumnOptions.CanMoved | ColumnOptions.CanSorted;
        private RepositoryItem columnEdit;
        private ColumnSortOrder sortOrder;
        private ColumnFilterInfo filterInfo = new ColumnFilterInfo();
        private FixedStyle fixedStyle;

        public GridColumn() { }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(true); } }
        public string Caption { get { return caption ?? fieldName; } set { caption = value; if (Bound != null) Bound.HeaderText = Caption; } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; Changed(true); } }
        public bool Visible { get { return visibleIndex >= 0; } set { VisibleIndex = value ? Math.Max(0, visibleIndex) : -1; } }
        public int Width { get { return width; } set { width = value; Changed(false); } }
        public int MinWidth { get { return minWidth; } set { minWidth = value; Changed(false); } }
        public ColumnOptions Options { get { return options; } set { options = value; Changed(false); } }
        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set
            {
                if (columnEdit != null) columnEdit.Changed -= EditorChanged;
                columnEdit = value;
                if (value != null) value.Changed += EditorChanged;
                Changed(true);
            }
        }
        private void EditorChanged(object sender, EventArgs e) { Changed(false); }
        public FixedStyle Fixed { get { return fixedStyle; } set { fixedStyle = value; Changed(false); } }
        public int SortIndex { get; set; }
        public ColumnSortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; if (View != null) View.ApplySortAndFilter(); } }
        public ColumnFilterInfo FilterInfo
        {
            get { return filterInfo; }
            set { filterInfo = value ?? new ColumnFilterInfo(); if (View != null) View.ApplySortAndFilter(); }
        }
        /// <summary>Position in the view's column collection.</summary>
        public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.IndexOf(this); } }
        /// <summary>Data type of the bound field.</summary>
        public Type ColumnType { get { return View == null ? typeof(object) : View.FieldType(fieldName); } }

        public bool IsEditable
        {
            get
            {
                return (options & (ColumnOptions.CanEdit | ColumnOptions.CanShowEditor)) != 0 &&
                       (options & (ColumnOptions.ReadOnly | ColumnOptions.Disabled | ColumnOptions.TextEditorDisabled)) == 0 &&
                       (columnEdit == null || columnEdit.Enabled);
            }
        }

        public void BestFit() { if (Bound != null && Bound.DataGridView != null) Bound.DataGridView.AutoResizeColumn(Bound.Index); }

        private void Changed(bool structural)
        {
            if (View == null) return;
            if (structural) View.RebuildColumns(); else View.ApplyColumn(this);
        }
    }

    public partial class GridColumnCollection : IEnumerable
    {
        private readonly List<GridColumn> list = new List<GridColumn>();
        private readonly ColumnView view;
        internal GridColumnCollection(ColumnView view) { this.view = view; }

        public int Count { get { return list.Count; } }
        public GridColumn this[int index] { get { return list[index]; } }
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn c in list) if (string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }
        public void Clear() { foreach (GridColumn c in list) c.View = null; list.Clear(); view.RebuildColumns(); }
        public int IndexOf(GridColumn column) { return list.IndexOf(column); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        internal void AddSilently(GridColumn c) { c.View = view; list.Add(c); }
        internal void RemoveWhere(Predicate<GridColumn> match)
        {
            foreach (GridColumn c in list) if (match(c)) c.View = null;
            list.RemoveAll(match);
        }
    }
}
