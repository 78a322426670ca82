/*
 * The standard screen panel that Agent.OpenDesigner/OpenRuntime create: a menu bar, a toolbar,
 * a context menu and the main panel. A screen fills them in LoadUI, LoadTool, LoadMenu and
 * LoadContextMenu (run once, when the panel first loads or EnsureLoaded is called); Show docks a panel
 * that stands in no container into the main window, or else a window of its own; each item carries its command flag in
 * Tag, and a click sends it as a CyrotoMessage through InvokeIDEMessage (ExcuteToolStripItem);
 * LoadEvents wires the items of a strip made elsewhere (a control's own context menu) the same way.
 * AddDockControl puts a panel in the main panel: filling it, or in a titled pane docked at a side;
 * SaveDockWindow/LoadDockWindow keep the panes' sizes and visibility in cfg\Docks\<BizID>.xml.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IS.VELVETO.WinUI.Docking;
using Cyroto.Bases.ControlBases;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;

namespace Cyroto.Bases
{
    /// <summary>
    /// Builds the standard screen layout once, in the constructor. The controls are added as main
    /// panel, toolbar, menu bar. Docking works from the last-added control first, so the menu bar
    /// takes the very top, the toolbar sits under it, and Panel_Main fills what is left.
    /// </summary>
    public class ControlStandard : ControlBase
    {
        public MenuStrip MenuStrip_Main;
        public ToolStrip ToolStrip_Main;
        public ContextMenuStrip ContextMenuStrip_Main;
        public Panel Panel_Main;
        /// <summary>
        /// Set to true the first time EnsureLoaded runs. Nothing in this class sets it back, so the
        /// Load* methods run at most once per instance.
        /// </summary>
        private bool Loaded = false;
        /// <summary>
        /// Created in the constructor over Panel_Main. AddDockControl creates it again if it has
        /// been set to null. The Save/Load/Refresh dock methods do nothing while it is null.
        /// </summary>
        public DockingManager DockManager;

        public ControlStandard()
        {
            this.Panel_Main = new Panel();
            this.Panel_Main.Dock = DockStyle.Fill;
            //子类直接在主面板上停靠窗格（DockManager.Contents.Add ...）
            this.DockManager = new DockingManager(this.Panel_Main);
            this.ToolStrip_Main = new ToolStrip();
            this.ToolStrip_Main.Dock = DockStyle.Top;
            // Every item added to the three strips gets Item_Click through Item_Added. Items a
            // screen adds in LoadTool, LoadMenu or LoadContextMenu therefore send their Tag
            // without further wiring.
            this.ToolStrip_Main.ItemAdded += new ToolStripItemEventHandler(this.Item_Added);
            this.MenuStrip_Main = new MenuStrip();
            this.MenuStrip_Main.Dock = DockStyle.Top;
            this.MenuStrip_Main.ItemAdded += new ToolStripItemEventHandler(this.Item_Added);
            this.ContextMenuStrip_Main = new ContextMenuStrip();
            this.ContextMenuStrip_Main.ItemAdded += new ToolStripItemEventHandler(this.Item_Added);
            this.Controls.Add(this.Panel_Main);
            this.Controls.Add(this.ToolStrip_Main);
            this.Controls.Add(this.MenuStrip_Main);
        }

        private string _BizID = "";
        /// <summary>
        /// 业务ID
        /// </summary>
        public string BizID
        {
            get { return _BizID; }
            set { _BizID = value; }
        }

        private bool _IDE = false;
        /// <summary>
        /// 是否为设计器(IDE)模式
        /// </summary>
        public bool IDE
        {
            get { return _IDE; }
            set { _IDE = value; }
        }

        /// <summary>
        /// 当前视图ID
        /// </summary>
        public virtual string BIZVIEWID { get; set; }

        /// <summary>
        /// 当前数据ID
        /// </summary>
        public virtual string BIZDATAID { get; set; }

        /// <summary>
        /// 流程实例ID
        /// </summary>
        public string InstanceID { get; set; }

        /// <summary>
        /// 返回值
        /// </summary>
        public virtual object ReturnValue
        {
            get { return null; }
            set { }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Loading runs before base.OnLoad, so handlers of the Load event already see the
            // strips and panel filled.
            EnsureLoaded();
            base.OnLoad(e);
        }

        /// <summary>
        /// 首次使用时装载界面、工具栏、菜单和右键菜单（只一次）；显示之前就要用界面的屏幕先调用它
        /// </summary>
        protected void EnsureLoaded()
        {
            if (!Loaded)
            {
                // The flag is set before the loaders run. A loader that reaches EnsureLoaded
                // again, for example through Show, returns at once instead of filling the strips
                // twice.
                Loaded = true;
                // LoadActions runs before the UI and strip loaders. The four virtual loaders then
                // always run in the order UI, toolbar, menu, context menu.
                LoadActions();
                LoadUI();
                LoadTool();
                LoadMenu();
                LoadContextMenu();
            }
        }

        protected virtual void LoadUI()
        {
        }

        protected virtual void LoadTool()
        {
        }

        protected virtual void LoadMenu()
        {
        }

        protected virtual void LoadContextMenu()
        {
        }

        /// <summary>
        /// 执行配置的程序：动作发给InvokeMessage，业务由Agent.CallBiz打开
        /// </summary>
        protected virtual void ExcuteInvoke(Invokes invoke)
        {
            // Only the two invoke types below are acted on; an invoke of any other type is
            // ignored. An action becomes a message whose ID is this screen's BizID and whose
            // TypeFlag is the invoke's value.
            if (invoke.InvokeType == InvokeType.INVOKE_ACTION)
            {
                CyrotoMessage message = new CyrotoMessage();
                message.ID = this.BizID;
                message.TypeFlag = invoke.InvokeValue;
                InvokeMessage(message);
            }
            else if (invoke.InvokeType == InvokeType.INVOKE_BIZ)
            {
                Agent.CallBiz(invoke.InvokeValue);
            }
        }

        /// <summary>
        /// 打开指定ID的数据
        /// </summary>
        public virtual void Open(string ID)
        {
        }

        /// <summary>
        /// 保存指定ID的数据
        /// </summary>
        public virtual void Save(string ID, Dictionary<string, object> Parameters)
        {
        }

        /// <summary>
        /// 显示：已放在别的容器中时照常显示；否则停靠到主程序（缓存中的 WinUILayout），没有主程序时放进
        /// 自己的窗口，窗口标题随 Text
        /// </summary>
        public new virtual void Show()
        {
            // A panel already placed in a container, such as a form or another panel, is only made
            // visible. It is neither loaded nor re-docked here.
            if (this.Parent != null)
            {
                base.Show();
                return;
            }
            // The screen is loaded before it is handed to the main window or a form, so its strips
            // are filled when it first appears.
            EnsureLoaded();
            this.Dock = DockStyle.Fill;
            WinUILayout layout = Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"] as WinUILayout;
            if (layout != null)
            {
                // AddControl is called by reflection with six arguments. The first is the panel's
                // GUID, or a fresh GUID when GUID is empty; then come the caption, null, the panel
                // itself, fill docking and an empty string.
                layout.GetType().GetMethod("AddControl").Invoke(layout,
                    new object[] { this.GUID == "" ? Guid.NewGuid().ToString() : this.GUID, this.Text, null, this, LayoutDockType.DockFill, "" });
                return;
            }
            Form form = new Form();
            form.Text = this.Text;
            form.Size = new Size(1000, 700);
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Controls.Add(this);
            // The form's caption follows later changes of Text. For example, setting Text to
            // "Order 12" after Show also retitles the window.
            this.TextChanged += delegate { form.Text = this.Text; };
            form.Show();
        }

        /// <summary>
        /// 把控件停靠到主面板：Fill时填满，其他方向放入带标题的停靠窗格并返回其内容
        /// </summary>
        public Content AddDockControl(Control ToDockControl, string Title, DockStyle Dock)
        {
            return AddDockControl(ToDockControl, Title, Dock, null);
        }

        public Content AddDockControl(Control ToDockControl, string Title, DockStyle Dock, Image Icon)
        {
            // A fill control goes straight into Panel_Main, not into a pane, so the method returns
            // null. BringToFront puts it first in the z-order, so it docks last and fills whatever
            // space the docked panes leave.
            if (Dock == DockStyle.Fill)
            {
                ToDockControl.Dock = DockStyle.Fill;
                this.Panel_Main.Controls.Add(ToDockControl);
                ToDockControl.BringToFront();
                return null;
            }
            if (DockManager == null)
            {
                DockManager = new DockingManager(this.Panel_Main);
            }
            ImageList images = null;
            // A non-null icon goes into a one-image list and is referenced as index 0. Without an
            // icon, -1 is passed as the image index.
            if (Icon != null)
            {
                images = new ImageList();
                images.Images.Add(Icon);
            }
            Content content = DockManager.Contents.Add(ToDockControl, Title, images, images == null ? -1 : 0);
            // Right, Top and Bottom map to the matching dock state. Left, None and any other style
            // fall back to DockLeft.
            State state = Dock == DockStyle.Right ? State.DockRight : Dock == DockStyle.Top ? State.DockTop
                : Dock == DockStyle.Bottom ? State.DockBottom : State.DockLeft;
            DockManager.AddContentWithState(content, state);
            return content;
        }

        /// <summary>
        /// 保存停靠窗格的状态（大小、是否显示）
        /// </summary>
        public void SaveDockWindow()
        {
            if (DockManager == null)
            {
                return;
            }
            DataTable table = new DataTable("DOCK");
            table.Columns.Add("TITLE");
            table.Columns.Add("WIDTH", typeof(int));
            table.Columns.Add("HEIGHT", typeof(int));
            table.Columns.Add("VISIBLE", typeof(bool));
            foreach (Content content in DockManager.Contents)
            {
                // A pane whose control is hosted is measured by its host's size. An unhosted pane
                // uses its stored DisplaySize.
                Size size = content.Control.Parent == null ? content.DisplaySize : content.Control.Parent.Size;
                table.Rows.Add(content.Title, size.Width, size.Height, content.Visible);
            }
            // Creates cfg\Docks under the start path if it does not exist yet; an existing folder
            // is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(DockFile));
            // The schema is written with the rows, so LoadDockWindow reads WIDTH and HEIGHT back
            // as int and VISIBLE as bool. That is what makes its direct casts work.
            table.WriteXml(DockFile, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// 恢复保存的停靠窗格状态
        /// </summary>
        public void LoadDockWindow()
        {
            if (DockManager == null || !File.Exists(DockFile))
            {
                return;
            }
            DataTable table = new DataTable();
            table.ReadXml(DockFile);
            foreach (DataRow row in table.Rows)
            {
                // Rows are matched to panes by title. A saved title with no current pane is
                // skipped. If two rows share a title, the later row's size and visibility win.
                Content content = DockManager.Contents[row["TITLE"].ToString()];
                if (content == null)
                {
                    continue;
                }
                content.DisplaySize = new Size((int)row["WIDTH"], (int)row["HEIGHT"]);
                if ((bool)row["VISIBLE"])
                {
                    DockManager.ShowContent(content);
                }
                else
                {
                    DockManager.HideContent(content);
                }
            }
        }

        /// <summary>
        /// 删除停靠状态记录文件
        /// </summary>
        public void DeleteDocklogFile()
        {
            // After the file is deleted, RefreshDockWindow shows every pane instead of restoring
            // saved states.
            if (File.Exists(DockFile))
            {
                File.Delete(DockFile);
            }
        }

        /// <summary>
        /// 刷新停靠窗格：有记录时按记录恢复，没有记录时全部显示
        /// </summary>
        public void RefreshDockWindow()
        {
            if (DockManager == null)
            {
                return;
            }
            // A saved layout takes priority. Only when no file exists is every pane shown.
            if (File.Exists(DockFile))
            {
                LoadDockWindow();
                return;
            }
            foreach (Content content in DockManager.Contents)
            {
                DockManager.ShowContent(content);
            }
        }

        private string DockFile
        {
            // The file is named after BizID. A BizID of "B01" gives
            // <LocalStartPath>\cfg\Docks\B01.xml, so screens with the same BizID share one layout
            // file.
            get { return Path.Combine(Path.Combine(Path.Combine(ClientLoginInfos.ClientLoginInfo.LocalStartPath, "cfg"), "Docks"), this.BizID + ".xml"); }
        }

        /// <summary>
        /// 工具栏、菜单、右键菜单（及其下拉）加入的每一项都把单击发给Item_Click
        /// </summary>
        private void Item_Added(object sender, ToolStripItemEventArgs e)
        {
            // A drop-down item's own sub-items do not raise the strip's ItemAdded. The handler
            // therefore also listens on the item's drop-down and walks the sub-items already
            // present, to any depth. For example, a "功能" menu filled before it joins the menu bar
            // still gets all its entries wired.
            e.Item.Click += new EventHandler(this.Item_Click);
            ToolStripDropDownItem dropDown = e.Item as ToolStripDropDownItem;
            if (dropDown != null)
            {
                dropDown.DropDown.ItemAdded += new ToolStripItemEventHandler(this.Item_Added);
                foreach (ToolStripItem item in dropDown.DropDownItems)
                {
                    Item_Added(sender, new ToolStripItemEventArgs(item));
                }
            }
        }

        private void Item_Click(object sender, EventArgs e)
        {
            ExcuteToolStripItem((ToolStripItem)sender);
        }

        /// <summary>
        /// 执行工具项：把Tag作为消息发给InvokeIDEMessage
        /// </summary>
        protected virtual void ExcuteToolStripItem(ToolStripItem item)
        {
            // Items without a Tag send nothing, so a menu header that only opens a drop-down stays
            // silent. The Tag goes through InvokeIDEMessage, not the InvokeMessage used by
            // ExcuteInvoke.
            if (item.Tag == null)
            {
                return;
            }
            CyrotoMessage message = new CyrotoMessage();
            message.ID = this.BizID;
            message.TypeFlag = item.Tag.ToString();
            InvokeIDEMessage(message);
        }

        /// <summary>
        /// 加载工具栏、菜单和右键菜单各项的单击事件
        /// </summary>
        protected void LoadEvents()
        {
            LoadEvents(this.ToolStrip_Main.Items);
            LoadEvents(this.MenuStrip_Main.Items);
            LoadEvents(this.ContextMenuStrip_Main.Items);
        }

        /// <summary>
        /// 加载控件右键菜单各项的单击事件
        /// </summary>
        protected void LoadEvents(Control Ctl)
        {
            if (Ctl.ContextMenuStrip != null)
            {
                LoadEvents(Ctl.ContextMenuStrip.Items);
            }
        }

        private void LoadEvents(ToolStripItemCollection Items)
        {
            foreach (ToolStripItem item in Items)
            {
                // Removing the handler before adding it leaves each item with Item_Click attached
                // once. This holds even for items already wired by Item_Added or by an earlier
                // LoadEvents call.
                item.Click -= new EventHandler(this.Item_Click);
                item.Click += new EventHandler(this.Item_Click);
                if (item is ToolStripDropDownItem)
                {
                    LoadEvents(((ToolStripDropDownItem)item).DropDownItems);
                }
            }
        }

        /// <summary>
        /// 按Tag查找工具项
        /// </summary>
        protected ToolStripItem GetToolItem(ToolStrip Strip, string Tag)
        {
            // Searches only the strip's top-level items, not drop-downs, and returns the first
            // item whose Tag text equals Tag. It returns null when there is none.
            foreach (ToolStripItem item in Strip.Items)
            {
                if (item.Tag != null && item.Tag.ToString() == Tag)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 设置工具栏、菜单和右键菜单中Tag或文字为Key的项是否可用
        /// </summary>
        public void SetToolItemEnable(string Key, bool Enable)
        {
            SetItems(this.ToolStrip_Main.Items, Key, Enable, null);
            SetItems(this.MenuStrip_Main.Items, Key, Enable, null);
            SetItems(this.ContextMenuStrip_Main.Items, Key, Enable, null);
        }

        /// <summary>
        /// 设置工具栏、菜单和右键菜单中Tag或文字为Key的项是否可用、是否可见
        /// </summary>
        public void SetToolItemEnable(string Key, bool Enable, bool Visible)
        {
            SetItems(this.ToolStrip_Main.Items, Key, Enable, Visible);
            SetItems(this.MenuStrip_Main.Items, Key, Enable, Visible);
            SetItems(this.ContextMenuStrip_Main.Items, Key, Enable, Visible);
        }

        private void SetItems(ToolStripItemCollection Items, string Key, bool Enable, bool? Visible)
        {
            foreach (ToolStripItem item in Items)
            {
                // An item matches when its Tag text or its visible text equals Key. Sub-items are
                // searched whether or not the parent matched, so every match on every level
                // changes. A null Visible leaves visibility as it is.
                if ((item.Tag != null && item.Tag.ToString() == Key) || item.Text == Key)
                {
                    item.Enabled = Enable;
                    if (Visible.HasValue)
                    {
                        item.Visible = Visible.Value;
                    }
                }
                if (item is ToolStripDropDownItem)
                {
                    SetItems(((ToolStripDropDownItem)item).DropDownItems, Key, Enable, Visible);
                }
            }
        }

        /// <summary>
        /// 将工具栏的项复制到菜单“功能”下
        /// </summary>
        protected void CopyToolItemToMenu()
        {
            // The menu is filled before it is added to the menu bar. Item_Added then walks its
            // entries and wires their clicks.
            ToolStripMenuItem menu = new ToolStripMenuItem("功能");
            CopyToolItems(menu.DropDownItems);
            this.MenuStrip_Main.Items.Add(menu);
        }

        /// <summary>
        /// 将工具栏的项复制到右键菜单
        /// </summary>
        protected void CopyToolItemToContextMenu()
        {
            CopyToolItems(this.ContextMenuStrip_Main.Items);
        }

        private void CopyToolItems(ToolStripItemCollection Items)
        {
            foreach (ToolStripItem item in this.ToolStrip_Main.Items)
            {
                // Separators are copied as new separators. Items without a Tag are skipped, since
                // a click on them would send nothing. Each copy keeps the Text, Image, Tag and
                // Enabled state the tool item has at this moment; later changes made through
                // SetToolItemEnable reach the copies through their shared Tag.
                if (item is ToolStripSeparator)
                {
                    Items.Add(new ToolStripSeparator());
                }
                else if (item.Tag != null)
                {
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text, item.Image);
                    menuItem.Tag = item.Tag;
                    menuItem.Enabled = item.Enabled;
                    Items.Add(menuItem);
                }
            }
        }
    }
}
