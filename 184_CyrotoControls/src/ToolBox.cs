/*
 * A toolbox of tabs, each holding a list of items. The headers of the tabs stack at the top and
 * bottom; the selected tab's items fill the space between them. Choosing an item raises
 * ItemSelectionChanged with that item. The look settings are kept for the designer code; the
 * items draw as a standard list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Controls
{
    /// <summary>
    /// Holds tabs, each with its own list view of items, and shows only the selected tab's list.
    /// AddTab wires a header button whose click sets SelectedTabIndex, and a list handler that
    /// turns a ListView selection into ItemSelectionChanged with the ToolBoxItem found through the
    /// entry's Tag. Each change of the selected tab runs Relayout, which clears the panel and docks
    /// the headers up to the selected one at the top, the rest at the bottom, and that tab's list
    /// in between.
    /// </summary>
    public delegate void ItemSelectionChangedHandler(ToolBoxItem sender, EventArgs e);

    public partial class ToolBoxItem
    {
        /// <summary>
        /// Set only by AddItem; tabs leave it null, so their Selected reads false and ignores
        /// writes.
        /// </summary>
        internal ListViewItem ListItem;
        public string Caption;
        /// <summary>
        /// 调用者挂在项上的对象
        /// </summary>
        public object Object;
        public bool Deletable = true;
        public bool Renamable = true;
        public bool Movable = true;

        public bool Selected
        {
            get { return ListItem != null && ListItem.Selected; }
            set { if (ListItem != null) ListItem.Selected = value; }
        }
    }

    public partial class ToolBoxTab : ToolBoxItem
    {
        internal readonly ListView List = new ListView();
        internal readonly Button Header = new Button();
        private readonly List<ToolBoxItem> items = new List<ToolBoxItem>();

        internal ToolBoxTab(string caption)
        {
            Caption = caption;
            Header.Text = caption;
            List.View = View.List;
            List.MultiSelect = false;
            List.HideSelection = false;
            List.Dock = DockStyle.Fill;
        }

        public ToolBoxItem this[string caption]
        {
            // Returns the first item with that caption, or null when none matches.
            get { return items.Find(delegate(ToolBoxItem i) { return i.Caption == caption; }); }
        }

        public ToolBoxItem SelectedItem
        {
            // Found by asking each item's list entry, so it reflects the user's click in the list;
            // null when nothing is selected.
            get { return items.Find(delegate(ToolBoxItem i) { return i.Selected; }); }
        }

        public void AddItem(string caption, int smallImageIndex, int largeImageIndex, bool allowDrag, object obj)
        {
            ToolBoxItem item = new ToolBoxItem();
            item.Caption = caption;
            item.Object = obj;
            item.ListItem = new ListViewItem(caption, smallImageIndex);
            // The back-reference that lets the ListView handler in AddTab recover this
            // ToolBoxItem.
            item.ListItem.Tag = item;
            items.Add(item);
            List.Items.Add(item.ListItem);
        }
    }

    public partial class ToolBox : Panel
    {
        private readonly List<ToolBoxTab> tabs = new List<ToolBoxTab>();
        private int selectedTabIndex = -1;
        private ImageList smallImageList;

        public event ItemSelectionChangedHandler ItemSelectionChanged;

        public bool AllowSwappingByDragDrop;
        public int InitialScrollDelay;
        public Color ItemBackgroundColor;
        public Color ItemBorderColor;
        public int ItemHeight;
        public Color ItemHoverColor;
        public Color ItemHoverTextColor;
        public Color ItemNormalColor;
        public Color ItemNormalTextColor;
        public Color ItemSelectedColor;
        public Color ItemSelectedTextColor;
        public int ItemSpacing;
        public Size LargeItemSize;
        public int LayoutDelay;
        public int ScrollDelay;
        public bool SelectAllTextWhileRenaming;
        public bool ShowOnlyOneItemPerRow;
        public Size SmallItemSize;
        public int TabHeight = 18;
        public Color TabHoverTextColor;
        public Color TabNormalTextColor;
        public Color TabSelectedTextColor;
        public int TabSpacing;
        public bool UseItemColorInRename;

        public ImageList SmallImageList
        {
            get { return smallImageList; }
            set
            {
                smallImageList = value;
                // Tabs added later copy the list in AddTab, so the setter only needs to update the
                // existing ones.
                foreach (ToolBoxTab tab in tabs) tab.List.SmallImageList = value;
            }
        }

        public ToolBoxTab this[string caption]
        {
            get { return tabs.Find(delegate(ToolBoxTab t) { return t.Caption == caption; }); }
        }

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            // An index at or past the tab count becomes -1, which puts every header at the bottom,
            // shows no list and makes SelectedTab null; e.g. with 3 tabs, setting 5 gives -1.
            set { selectedTabIndex = value < tabs.Count ? value : -1; Relayout(); }
        }

        public ToolBoxTab SelectedTab
        {
            get { return selectedTabIndex < 0 ? null : tabs[selectedTabIndex]; }
        }

        public void AddTab(string caption)
        {
            ToolBoxTab tab = new ToolBoxTab(caption);
            tab.List.SmallImageList = smallImageList;
            tab.Header.Height = TabHeight + 4;
            // The index is looked up at click time, so the handler follows the tab's position in
            // the list.
            tab.Header.Click += delegate { SelectedTabIndex = tabs.IndexOf(tab); };
            tab.List.ItemSelectionChanged += delegate(object s, ListViewItemSelectionChangedEventArgs e)
            {
                // The ListView raises this for deselection too; only newly selected items are
                // passed on.
                if (e.IsSelected && ItemSelectionChanged != null) ItemSelectionChanged((ToolBoxItem)e.Item.Tag, EventArgs.Empty);
            };
            tabs.Add(tab);
            // The first tab added becomes selected; later ones leave the selection as it is.
            if (selectedTabIndex < 0) selectedTabIndex = 0;
            Relayout();
        }

        /// <summary>
        /// 选中页及其前面的页头靠上，后面的靠下，选中页的项填满中间
        /// </summary>
        private void Relayout()
        {
            // Docking is laid out from the last control in Controls to the first, so the list,
            // added first, fills what the headers leave; e.g. with tabs 0, 1 and 2 and tab 1
            // selected, headers 0 and 1 stack at the top in that order and header 2 sits at the
            // bottom.
            SuspendLayout();
            Controls.Clear();
            if (selectedTabIndex >= 0) Controls.Add(tabs[selectedTabIndex].List);
            for (int i = selectedTabIndex; i >= 0; i--)
            {
                tabs[i].Header.Dock = DockStyle.Top;
                Controls.Add(tabs[i].Header);
            }
            for (int i = selectedTabIndex + 1; i < tabs.Count; i++)
            {
                tabs[i].Header.Dock = DockStyle.Bottom;
                Controls.Add(tabs[i].Header);
            }
            ResumeLayout();
        }
    }
}
