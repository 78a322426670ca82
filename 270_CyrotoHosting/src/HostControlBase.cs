/*
 * A designer in a panel: the tool list and the column tree (treeCol) on the left, and on the right
 * the designed item's own menu bar and toolbar (MenuStrip_Main, ToolStrip_Main) above the design
 * surface. Double-clicking a tool puts a control of its type on the surface. A right click on the
 * surface opens Menu_Main (cut, copy, paste, delete, then the host's MenuItems); HostMenuOpening is
 * raised first, and a click goes to ContextMenuCliked, or runs the item's standard command. When
 * the selection changes, the selected components go to DesignPropertyGrid when one is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Interfaces;

namespace Cyroto.Hosting
{
    /// <summary>
    /// 设计器右键菜单弹出事件，sender为按文字索引的菜单项
    /// </summary>
    public delegate void HostMenuOpeningHandler(Dictionary<string, ToolStripMenuItem> sender, CancelEventArgs e);

    /// <summary>
    /// 工具箱项
    /// </summary>
    public class ToolBoxItem
    {
        /// <summary>
        /// 控件类型
        /// </summary>
        public Type ControlType { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public Image ControlIcon { get; set; }

        /// <summary>
        /// The tool list box shows each item through ToString, so the tool's caption is its
        /// Description.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>
    /// 设计器宿主控件
    /// </summary>
    public class HostControlBase : UserControl
    {
        /// <summary>
        /// The surface supplies the designer services, the root form and the selection used below.
        /// It is disposed with this control.
        /// </summary>
        private HostSurface surface;
        /// <summary>
        /// 设计服务容器
        /// </summary>
        public ServiceContainer serviceContainer;
        /// <summary>
        /// 菜单命令服务
        /// </summary>
        public IMenuCommandService menuService;
        /// <summary>
        /// 选中的组件
        /// </summary>
        protected object selection = new object[0];
        /// <summary>
        /// 选中的控件
        /// </summary>
        public Control SelectedControl;
        /// <summary>
        /// 属性窗口
        /// </summary>
        public PropertyGrid DesignPropertyGrid;
        /// <summary>
        /// 属性窗口只显示标有PropertyView的属性
        /// </summary>
        public bool OnlyCyrotoAtrribute;
        /// <summary>
        /// 右键菜单单击
        /// </summary>
        public ToolStripItemClickedEventHandler ContextMenuCliked;
        public event HostMenuOpeningHandler HostMenuOpening;

        public ContextMenuStrip Menu_Main;
        public MenuStrip MenuStrip_Main;
        public ToolStrip ToolStrip_Main;
        public TreeView treeCol;
        private ListBox listTool;

        public HostControlBase()
        {
            this.Menu_Main = new ContextMenuStrip();
            // The menu gets the standard items before it is handed to the surface.
            // Menu_Main_Opening adds them again if the menu is emptied.
            HostSurface.AddStandardItems(this.Menu_Main);
            this.Menu_Main.Opening += new CancelEventHandler(this.Menu_Main_Opening);
            this.Menu_Main.ItemClicked += new ToolStripItemClickedEventHandler(this.Menu_Main_ItemClicked);
            this.surface = new HostSurface(this.Menu_Main);
            this.serviceContainer = this.surface.ServiceContainer;
            this.menuService = this.surface.MenuService;
            // Every selection change on the surface goes through OnSelectionChanged.
            this.surface.SelectionService.SelectionChanged += new EventHandler(this.OnSelectionChanged);

            Control view = (Control)this.surface.View;
            view.Dock = DockStyle.Fill;
            this.MenuStrip_Main = new MenuStrip();
            this.ToolStrip_Main = new ToolStrip();
            Panel panelDesign = new Panel();
            panelDesign.Dock = DockStyle.Fill;
            // In WinForms, the last docked control added takes its edge first. The menu bar
            // therefore sits at the very top, the toolbar sits below it, and the view fills the
            // rest.
            panelDesign.Controls.Add(view);
            panelDesign.Controls.Add(this.ToolStrip_Main);
            panelDesign.Controls.Add(this.MenuStrip_Main);

            this.listTool = new ListBox();
            this.listTool.Dock = DockStyle.Top;
            this.listTool.DoubleClick += new EventHandler(this.listTool_DoubleClick);
            this.treeCol = new TreeView();
            this.treeCol.Dock = DockStyle.Fill;
            Panel panelLeft = new Panel();
            panelLeft.Dock = DockStyle.Left;
            panelLeft.Width = 180;
            panelLeft.Controls.Add(this.treeCol);
            // The tool list is added last, so it docks at the top of the left panel and the column
            // tree fills the space below it.
            panelLeft.Controls.Add(this.listTool);

            Splitter splitter = new Splitter();
            splitter.Dock = DockStyle.Left;
            this.Controls.Add(panelDesign);
            this.Controls.Add(splitter);
            // The left panel docks first, the splitter docks against its right edge, and the
            // design panel fills what remains.
            this.Controls.Add(panelLeft);
        }

        /// <summary>
        /// 工具箱项
        /// </summary>
        public ToolBoxItem[] ToolBoxItems
        {
            get
            {
                ToolBoxItem[] items = new ToolBoxItem[this.listTool.Items.Count];
                this.listTool.Items.CopyTo(items, 0);
                return items;
            }
            set
            {
                this.listTool.Items.Clear();
                // The old list is replaced entirely by the new items.
                this.listTool.Items.AddRange(value);
            }
        }

        /// <summary>
        /// 加在标准命令之后的右键菜单项
        /// </summary>
        public ToolStripItem[] MenuItems
        {
            // The items are appended to the live menu, after everything already on it. They are
            // also remembered, so Menu_Main_Opening can add them again once the menu has been
            // emptied.
            set { this.menuItems = value; this.Menu_Main.Items.AddRange(value); }
        }
        private ToolStripItem[] menuItems = new ToolStripItem[0];

        /// <summary>
        /// 设计中的窗体
        /// </summary>
        public Form ContainerForm
        {
            // ContainerForm and DesignContainer return the same root object.
            get { return this.surface.Root; }
        }

        /// <summary>
        /// 放置控件的容器（设计中的窗体）
        /// </summary>
        public Control DesignContainer
        {
            get { return this.surface.Root; }
        }

        /// <summary>
        /// 当前选中的组件
        /// </summary>
        public object[] Selection
        {
            get { return this.surface.Selection; }
        }

        /// <summary>
        /// 主选中的控件
        /// </summary>
        public Control PrimarySelectedControl
        {
            get { return this.surface.SelectionService.PrimarySelection as Control; }
        }

        /// <summary>
        /// 新建指定类型的控件
        /// </summary>
        public Control AddControl(Type ControlType)
        {
            return this.surface.AddControl(ControlType);
        }

        /// <summary>
        /// 在指定位置新建指定类型的控件
        /// </summary>
        public Control AddControl(Type ControlType, int X, int Y)
        {
            Control control = this.surface.AddControl(ControlType);
            // The surface creates and places the control first; it is then moved to X, Y in its
            // parent's coordinates.
            control.Location = new Point(X, Y);
            return control;
        }

        /// <summary>
        /// 删除全部控件
        /// </summary>
        public void ClearControl()
        {
            this.surface.ClearControl();
        }

        /// <summary>
        /// 选择改变：记下选中的组件和控件，并显示到属性窗口
        /// </summary>
        protected virtual void OnSelectionChanged(object sender, EventArgs e)
        {
            // The field holds the surface's array, which the cast below relies on being an
            // object[].
            this.selection = this.surface.Selection;
            this.SelectedControl = this.PrimarySelectedControl;
            if (this.DesignPropertyGrid != null)
            {
                this.DesignPropertyGrid.SelectedObjects = (object[])this.selection;
                if (this.OnlyCyrotoAtrribute)
                {
                    // The grid lists only the properties marked PropertyView. The filter is set
                    // here only while the flag is on.
                    this.DesignPropertyGrid.BrowsableAttributes = new AttributeCollection(new PropertyView());
                }
            }
        }

        private void listTool_DoubleClick(object sender, EventArgs e)
        {
            ToolBoxItem item = this.listTool.SelectedItem as ToolBoxItem;
            // A double click where no item is selected adds nothing.
            if (item != null)
            {
                AddControl(item.ControlType);
            }
        }

        private void Menu_Main_Opening(object sender, CancelEventArgs e)
        {
            // 设计器清空了右键菜单（新建、打开时），弹出时重新放入标准命令和宿主的菜单项
            if (this.Menu_Main.Items.Count == 0)
            {
                HostSurface.AddStandardItems(this.Menu_Main);
                // Refilled in the same order the constructor and MenuItems used: standard items
                // first, then the host's items.
                this.Menu_Main.Items.AddRange(this.menuItems);
            }
            if (HostMenuOpening == null)
            {
                return;
            }
            Dictionary<string, ToolStripMenuItem> items = new Dictionary<string, ToolStripMenuItem>();
            foreach (ToolStripItem item in this.Menu_Main.Items)
            {
                // Separators and other items that are not menu items are left out. Two items with
                // the same text keep only the later one.
                if (item is ToolStripMenuItem)
                {
                    items[item.Text] = (ToolStripMenuItem)item;
                }
            }
            // A handler may set e.Cancel to keep the menu closed, or change items through the
            // dictionary before the menu shows.
            HostMenuOpening(items, e);
        }

        private void Menu_Main_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // When ContextMenuCliked is set, it takes every click, including cut, copy, paste and
            // delete, and no command is invoked here.
            if (ContextMenuCliked != null)
            {
                ContextMenuCliked(sender, e);
            }
            else if (e.ClickedItem.Tag is CommandID)
            {
                // Only items whose Tag is a CommandID run a command, through the surface's menu
                // service. Any other item does nothing here.
                this.menuService.GlobalInvoke((CommandID)e.ClickedItem.Tag);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the surface releases its designer services along with this control.
                this.surface.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
