/*
 * The tab strip of the designers and dialogs: a row of tab headers over the pages (FATabStripItem,
 * each a panel with a Title). Selecting a header shows its page and raises
 * TabStripItemSelectionChanged; with AlwaysShowClose a close button asks TabStripItemClosing
 * before it removes the selected page.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.Controls.Tab
{
    /// <summary>
    /// Keeps a collection of pages in step with a strip of header buttons. Adding or removing
    /// through Items puts the page into or takes it out of the control's Controls and calls
    /// OnItemsChanged, which may move the selection. The SelectedItem setter marks the pages,
    /// brings the chosen one to the front and rebuilds the headers. RefreshHeaders makes one button
    /// per page whose click sets SelectedItem, plus a close button that runs CloseSelected, which
    /// removes the page through Items unless a TabStripItemClosing handler cancels.
    /// </summary>
    public enum FATabStripItemChangeTypes
    {
        Added,
        Removed,
        SelectionChanged
    }

    public partial class TabStripItemChangedEventArgs : System.EventArgs
    {
        public FATabStripItem Item;
        public FATabStripItemChangeTypes ChangeType;
    }

    public partial class TabStripItemClosingEventArgs : System.EventArgs
    {
        public FATabStripItem Item;
        /// <summary>
        /// A closing handler sets this to true to keep the page; it starts false, so with no
        /// handler the page is removed.
        /// </summary>
        public bool Cancel = false;
    }

    public delegate void TabStripItemChangedHandler(TabStripItemChangedEventArgs e);
    public delegate void TabStripItemClosingHandler(TabStripItemClosingEventArgs e);

    /// <summary>
    /// 标签页
    /// </summary>
    public partial class FATabStripItem : Panel
    {
        private string _title = "";
        public string Title
        {
            get { return _title; }
            // Pages get this control as Parent when OnInsertComplete adds them to its Controls, so
            // renaming an added page rebuilds the header buttons at once.
            set { _title = value; if (Parent is SmartTabControl) ((SmartTabControl)Parent).RefreshHeaders(); }
        }
        public bool IsDrawn = false;
        /// <summary>
        /// Written for every page by the SelectedItem setter; OnItemsChanged reads it, so a page
        /// added with this already true takes the selection.
        /// </summary>
        public bool Selected = false;
        public bool CanClose = true;
        public Image Image;

        public FATabStripItem()
        {
            // Every page fills the same area, so only the one brought to the front is seen.
            this.Dock = DockStyle.Fill;
        }
    }

    public partial class FATabStripItemCollection : CollectionBase
    {
        private SmartTabControl owner;

        internal FATabStripItemCollection(SmartTabControl Owner)
        {
            owner = Owner;
        }

        public FATabStripItem this[int index]
        {
            get { return (FATabStripItem)List[index]; }
        }

        public void Add(FATabStripItem item)
        {
            List.Add(item);
        }

        public void AddRange(FATabStripItem[] items)
        {
            foreach (FATabStripItem item in items) Add(item);
        }

        public void Remove(FATabStripItem item)
        {
            List.Remove(item);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            // Runs after the item is in the list, so Items.Count and the indexer already include
            // it when OnItemsChanged picks the selection.
            owner.Controls.Add((FATabStripItem)value);
            owner.OnItemsChanged((FATabStripItem)value, FATabStripItemChangeTypes.Added);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            owner.Controls.Remove((FATabStripItem)value);
            owner.OnItemsChanged((FATabStripItem)value, FATabStripItemChangeTypes.Removed);
        }
    }

    public partial class SmartTabControl : Panel
    {
        private ToolStrip headers = new ToolStrip();
        private FATabStripItem _selectedItem;
        public bool AlwaysShowClose = false;

        public event TabStripItemChangedHandler TabStripItemSelectionChanged;
        public event TabStripItemClosingHandler TabStripItemClosing;

        public FATabStripItemCollection Items { get; private set; }

        public SmartTabControl()
        {
            Items = new FATabStripItemCollection(this);
            headers.Dock = DockStyle.Top;
            headers.GripStyle = ToolStripGripStyle.Hidden;
            Controls.Add(headers);
        }

        /// <summary>
        /// 当前页
        /// </summary>
        public FATabStripItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value) return;
                _selectedItem = value;
                foreach (FATabStripItem item in Items)
                {
                    item.Selected = item == value;
                    if (item.Selected) item.BringToFront();
                }
                RefreshHeaders();
                // Clearing the selection with null still unmarks every page and rebuilds the
                // headers, but raises no event.
                if (TabStripItemSelectionChanged != null && value != null)
                {
                    TabStripItemChangedEventArgs e = new TabStripItemChangedEventArgs();
                    e.Item = value;
                    e.ChangeType = FATabStripItemChangeTypes.SelectionChanged;
                    TabStripItemSelectionChanged(e);
                }
            }
        }

        internal void OnItemsChanged(FATabStripItem item, FATabStripItemChangeTypes type)
        {
            // A new page is selected only when nothing is selected yet or it arrives marked
            // Selected; e.g. adding A, B, C in turn leaves A selected.
            if (type == FATabStripItemChangeTypes.Added && (_selectedItem == null || item.Selected))
            {
                SelectedItem = item;
            }
            else if (type == FATabStripItemChangeTypes.Removed && item == _selectedItem)
            {
                // Removing the selected page moves the selection to the first remaining page, or
                // to null when the strip is empty; removing any other page leaves the selection as
                // it is.
                SelectedItem = Items.Count > 0 ? Items[0] : null;
            }
            RefreshHeaders();
        }

        internal void RefreshHeaders()
        {
            // The buttons are rebuilt from scratch on each call, so their order follows Items.
            headers.Items.Clear();
            foreach (FATabStripItem item in Items)
            {
                // Each header's click handler captures its own page through this copy.
                FATabStripItem page = item;
                ToolStripButton header = new ToolStripButton(item.Title, item.Image);
                header.Checked = item == _selectedItem;
                header.Click += delegate { SelectedItem = page; };
                headers.Items.Add(header);
            }
            // The close button exists only for a selected page that allows closing, and sits at
            // the right end of the strip.
            if (AlwaysShowClose && _selectedItem != null && _selectedItem.CanClose)
            {
                ToolStripButton close = new ToolStripButton("×");
                close.Alignment = ToolStripItemAlignment.Right;
                close.Click += delegate { CloseSelected(); };
                headers.Items.Add(close);
            }
        }

        private void CloseSelected()
        {
            TabStripItemClosingEventArgs e = new TabStripItemClosingEventArgs();
            e.Item = _selectedItem;
            if (TabStripItemClosing != null) TabStripItemClosing(e);
            // Removal goes through Items, so OnRemoveComplete takes the page out of Controls and
            // OnItemsChanged moves the selection.
            if (!e.Cancel) Items.Remove(_selectedItem);
        }
    }
}
