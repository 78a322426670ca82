// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress.LookAndFeel;

namespace IS.VELVETO.WinUI.DataExpress.Grid
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public partial class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(int rowHandle, bool allSelectionChanged, bool deleted)
        {
            RowHandle = rowHandle; AllSelectionChanged = allSelectionChanged; Deleted = deleted;
        }
        public int RowHandle { get; private set; }
        public bool AllSelectionChanged { get; private set; }
        public bool Deleted { get; private set; }
    }

    public partial class ViewCollection : IEnumerable
    {
        private readonly List<BaseView> list = new List<BaseView>();
        public int Count { get { return list.Count; } }
        public BaseView this[int index] { get { return list[index]; } }
        public void Add(BaseView view) { if (!list.Contains(view)) list.Add(view); }
        public void AddRange(BaseView[] views) { foreach (BaseView v in views) Add(v); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    /// <summary>Data grid: a DataGridView shown through its main view, with an optional navigator strip.</summary>
    public partial class GridControl : Panel, ISupportInitialize
    {
        internal readonly DataGridView Grid = new EditingGrid();
        private readonly ControlNavigator navigator = new ControlNavigator();
        private readonly ViewCollection views = new ViewCollection();
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        private BaseView mainView;
        private object dataSource;

        public GridControl()
        {
            Grid.Dock = DockStyle.Fill;
            Grid.AutoGenerateColumns = false;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.MultiSelect = false;
            Grid.BackgroundColor = SystemColors.Window;
            Grid.RowHeadersWidth = 24;
            // Mono's DataGridView throws painting a grid with no columns that is narrower than its
            // row headers (and scroll bar), as in a panel still folded to a pixel: it keeps that width.
            Grid.MinimumSize = new Size(Grid.RowHeadersWidth + SystemInformation.VerticalScrollBarWidth + 1, 0);
            Grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            Grid.BindingContext = new BindingContext();
            Grid.DataError += delegate(object s, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            Grid.Click += delegate { OnClick(EventArgs.Empty); };
            Grid.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
            Grid.MouseClick += delegate(object s, MouseEventArgs e) { OnMouseClick(e); };
            Grid.MouseDoubleClick += delegate(object s, MouseEventArgs e) { OnMouseDoubleClick(e); };
            Grid.MouseDown += delegate(object s, MouseEventArgs e) { OnMouseDown(e); };
            Grid.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(e); };
            Grid.MouseMove += delegate(object s, MouseEventArgs e) { OnMouseMove(e); };
            Grid.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            Grid.KeyUp += delegate(object s, KeyEventArgs e) { OnKeyUp(e); };
            Grid.KeyPress += delegate(object s, KeyPressEventArgs e) { OnKeyPress(e); };
            navigator.Dock = DockStyle.Bottom;
            navigator.Visible = false;
            navigator.DefaultAction += NavigatorDefaultAction;
            Controls.Add(Grid);
            Controls.Add(navigator);
            Size = new Size(400, 200);
        }

        /// <summary>The view that shows the data; a GridView is made on first use.</summary>
        public BaseView MainView
        {
            get
            {
                if (mainView == null && !DesignMode) MainView = new GridView();
                return mainView;
            }
            set
            {
                if (mainView == value) return;
                if (mainView != null) mainView.Detach();
                mainView = value;
                if (value != null)
                {
                    views.Add(value);
                    value.Attach(this);
                    value.SetDataSource(dataSource);
                }
            }
        }
        public ViewCollection Views { get { return views; } }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                if (MainView != null) MainView.SetDataSource(value);
                OnDataSourceChanged(EventArgs.Empty);
            }
        }
        public event EventHandler DataSourceChanged;
        protected virtual void OnDataSourceChanged(EventArgs e) { if (DataSourceChanged != null) DataSourceChanged(this, e); }

        public ControlNavigator EmbeddedNavigator { get { return navigator; } }
        public bool UseEmbeddedNavigator { get { return navigator.Visible; } set { navigator.Visible = value; } }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public ToolTipController ToolTipController { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        private void NavigatorDefaultAction(object sender, NavigatorButtonClickEventArgs e)
        {
            ColumnView v = MainView as ColumnView;
            if (v == null) return;
            switch (e.Button.ButtonType)
            {
                case NavigatorButtonType.First: v.MoveFirst(); break;
                case NavigatorButtonType.Prev: v.MovePrev(); break;
                case NavigatorButtonType.Next: v.MoveNext(); break;
                case NavigatorButtonType.Last: v.MoveLast(); break;
                case NavigatorButtonType.Append: v.AddNewRow(); break;
                case NavigatorButtonType.Remove: v.DeleteSelectedRows(); break;
                case NavigatorButtonType.EndEdit: v.UpdateCurrentRow(); break;
                case NavigatorButtonType.CancelEdit: v.CancelUpdateCurrentRow(); break;
            }
        }
    }

    /// <summary>The grid under GridControl: Enter ends the edit of a cell and keeps it focused, as the library's grid does
    /// (DataGridView moves to the next row first, so a handler of the change read the row below).</summary>
    internal sealed class EditingGrid : DataGridView
    {
        // Mono's grid scrolls by whole columns and finds the first one shown by widths that count the hidden columns, so
        // at the right end of its scroll bar the last columns stayed out of view: the first column shown is the first
        // visible one that starts at or past the bar's value, or else the one from which the rest fit (inside the border);
        // going left, the one whose span holds the bar's value (the bar's events that end a move repeat its value). Its left
        // arrow stepped back by the width of the first column shown: it steps back to the start of the column before it.
        private static readonly System.Reflection.FieldInfo FirstColumn = typeof(DataGridView).GetField("first_col_index",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        private int scrolledTo, shownLeft;
        private bool scrollingLeft;

        public EditingGrid() { if (FirstColumn != null) HorizontalScrollBar.Scroll += HorizontalScrolled; }

        private void HorizontalScrolled(object sender, ScrollEventArgs e)
        {
            int left = 0, total = 0, back = 0, room = ClientSize.Width - 2 - (RowHeadersVisible ? RowHeadersWidth : 0) - (VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0);
            foreach (DataGridViewColumn c in Columns) if (c.Visible) { if (total < shownLeft) back = total; total += c.Width; }
            if (e.Type == ScrollEventType.SmallDecrement && scrolledTo == HorizontalScrollBar.Value) e.NewValue = back;
            if (e.NewValue != scrolledTo) { scrollingLeft = e.NewValue < scrolledTo; scrolledTo = e.NewValue; }
            foreach (DataGridViewColumn c in Columns)
            {
                if (!c.Visible) continue;
                if ((scrollingLeft ? left + c.Width > e.NewValue : left >= e.NewValue) || total - left <= room) { FirstColumn.SetValue(this, c.DisplayIndex); shownLeft = left; Invalidate(); return; }
                left += c.Width;
            }
        }

        /// <summary>A click on a row header makes that row current, as .NET's grid does (Mono's selected it and left the current
        /// cell on the row it was on).</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTestInfo hit = HitTest(e.X, e.Y);
            int column = CurrentCell != null && CurrentCell.OwningColumn.Visible ? CurrentCell.ColumnIndex : -1;
            foreach (DataGridViewColumn c in Columns) if (column < 0 && c.Visible) column = c.Index;
            if (hit.Type == DataGridViewHitTestType.RowHeader && column >= 0) SetCurrentCellAddressCore(column, hit.RowIndex, false, true, true);
            base.OnMouseDown(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter && IsCurrentCellInEditMode)
            {
                EndEdit();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
