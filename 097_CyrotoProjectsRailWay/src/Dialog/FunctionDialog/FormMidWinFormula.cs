/*
 * Builds two context-menu trees beside a grid and routes right-click "auto lookup" commands to a
 * FormAutoComplete window. On load, each tree is filled by its helper class, gets its menu strip
 * and one menu item, and the template menu's items get click handlers. The other strip's handlers
 * are wired when its tab is selected. Each strip's Opening handler selects the node under the
 * mouse, cancels the menu when no usable node is hit, and decides from the node's
 * Selection.TypeFlag whether the item is enabled. A click carries the item's Tag string through
 * ExcuteToolStripItem into Excute, which picks the node to hand to FormAutoComplete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Interfaces;
using Cyroto.Services;

namespace Cyroto.Projects.RailWay.Dialog.FunctionDialog
{
    public partial class FormMidWinFormula : CyrotoForm
    {
        public FormMidWinFormula()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wires click handlers only for the strip of the tab just selected. This is how the sheet
        /// menu gets its handlers, since Load wires only the template menu.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabControl.SelectedTab.Name.Trim() == "tabPageMode")
            {
                LoadEvents(this.contextMenuStripMode);
            }
            if (this.tabControl.SelectedTab.Name.Trim() == "tabPageSheet")
            {
                LoadEvents(this.contextMenuStripSheet);
            }
        }
        
        /// <summary>
        /// Order matters: each Set...ContextMenu call adds the menu item, and LoadEvents must run
        /// after that or the item would have no Click handler.
        /// </summary>
        private void FormMidWinFormula_Load(object sender, EventArgs e)
        {
            SheetTreeClass sheetTree = new SheetTreeClass();
            sheetTree.GetSheetTree(this.treeViewSheet);
            SetSheetTreeContextMenu(this.treeViewSheet);
            TemplateTreeClass templateTree = new TemplateTreeClass();
            templateTree.GetRightTree(this.treeViewMode);
            SetModeTreeContextMenu(this.treeViewMode);
            LoadEvents(this.contextMenuStripMode);
        }

        #region 加载事件


        #region 获取选中表单
        /// <summary>
        /// 获取选中表单
        /// </summary>
        /// <param name="TreeSheet"></param>
        private void SetSheetTreeContextMenu(TreeView TreeSheet)
        {
            // Any exception while building the menu is swallowed, so the form still loads with a
            // tree that may lack this menu.
            try
            {
                if (TreeSheet == null)
                {
                    return;
                }

                TreeSheet.ContextMenuStrip = this.contextMenuStripSheet;
                // Name and Tag hold the same key: Name lets the Opening handler find the item
                // through Items["@SheetAutoComplete"], and Tag is the string Excute switches on.
                ToolStripMenuItem SheetAutoComplete = new ToolStripMenuItem("表单自动查找");
                SheetAutoComplete.Name = "@SheetAutoComplete";
                SheetAutoComplete.Tag = "@SheetAutoComplete";
                this.contextMenuStripSheet.Items.Add(SheetAutoComplete);
                this.contextMenuStripSheet.Opening += new CancelEventHandler(contextMenuStripSheet_Opening);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 获取选中表单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void contextMenuStripSheet_Opening(object sender, CancelEventArgs e)
        {
            // The node is found from the current mouse position and made the selected node. Later
            // code, including Excute, can then rely on SelectedNode being the node that was
            // right-clicked.
            Point curMouse = Control.MousePosition;
            Point mouse = treeViewSheet.PointToClient(curMouse);
            TreeNode node = treeViewSheet.GetNodeAt(mouse);
            treeViewSheet.SelectedNode = node;
            // The menu is cancelled when the click hit no node or hit the first root node.
            if (treeViewSheet.SelectedNode == null || treeViewSheet.SelectedNode == treeViewSheet.Nodes[0])//未选择节点或选中根节点
            {
                e.Cancel = true;
            }
            else  //选择了节点
            {
                // Nodes whose Tag is not a Selection get no menu at all.
                Selection sender1 = treeViewSheet.SelectedNode.Tag as Selection;
                if (sender1 == null)
                {
                    e.Cancel = true;
                    return;
                }
                TreeNode p = node.Parent;
                Selection sender2 = (Selection)p.Tag;
                string sender1type = sender1.TypeFlag;

                // The item starts disabled on every opening and is re-enabled only for the type
                // flags listed below. A node with any other flag shows the menu with the item
                // greyed out.
                treeViewSheet.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = false;                             
                switch (sender1type)
                {
                    case "@TOPNODE":
                        // For this flag the whole strip is disabled, not only the lookup item.
                        treeViewSheet.ContextMenuStrip.Enabled = false;
                        break;
                    case "@SHEETPUBLICMODE":
                        // Four sheet flags enable the item. Excute only opens a window when the
                        // node or its parent is flagged @SHEETPUBLICMODE or @SHEETPRIVATPCT, so
                        // the other two flags need such a parent for a click to do anything.
                        treeViewSheet.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = true;
                        break;
                    case "@PUBLICSHEET":
                        treeViewSheet.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = true;
                        break;
                    case "@SHEETPRIVATPCT":
                        treeViewSheet.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = true;
                        break;
                    case "@PRIVATEMODE":
                        treeViewSheet.ContextMenuStrip.Items["@SheetAutoComplete"].Enabled = true;
                        break;
                    default:
                        break;

                }
            }
        }
        #endregion

        #region 右击模版节点
        /// <summary>
        /// 右击模版节点
        /// </summary>
        /// <param name="TreeMode"></param>
        private void SetModeTreeContextMenu(TreeView TreeMode)
        {            
            try
            {
                if (TreeMode == null)
                {
                    return;
                }
                // Same setup as the sheet tree, with the key "@AutoComplete" used as both the
                // item's Name and its Tag.
                TreeMode.ContextMenuStrip = this.contextMenuStripMode;
                ToolStripMenuItem AutoComplete = new ToolStripMenuItem("模板自动查找");
                AutoComplete.Name = "@AutoComplete";
                AutoComplete.Tag = "@AutoComplete";
                this.contextMenuStripMode.Items.Add(AutoComplete);
                this.contextMenuStripMode.Opening += new CancelEventHandler(contextMenuStripMode_Opening);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 右击模版节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void contextMenuStripMode_Opening(object sender, CancelEventArgs e)
        {
            // Selects the node under the mouse so the menu acts on the right-clicked node rather
            // than on an earlier selection.
            Point curMouse = Control.MousePosition;
            Point mouse = treeViewMode.PointToClient(curMouse);
            TreeNode node = treeViewMode.GetNodeAt(mouse);
            treeViewMode.SelectedNode = node;
            if (treeViewMode.SelectedNode == null || treeViewMode.SelectedNode == treeViewMode.Nodes[0])//未选择节点或选中根节点
            {
                e.Cancel = true;
            }
            else  //选择了节点
            {
                Selection sender1 = treeViewMode.SelectedNode.Tag as Selection;
                if (sender1 == null)
                {
                    e.Cancel = true;
                    return;
                }
                TreeNode p = node.Parent;
                Selection sender2 = (Selection)p.Tag;
                string sender1type = sender1.TypeFlag;
                
                // Reset to disabled on each opening; only the three flags below enable the item.
                treeViewMode.ContextMenuStrip.Items["@AutoComplete"].Enabled = false;                 
                switch (sender1type)
                {
                    case "@TOPNODE":
                        treeViewMode.ContextMenuStrip.Enabled = false;
                        break;
                    case "@PUBLICMODE":
                        treeViewMode.ContextMenuStrip.Items["@AutoComplete"].Enabled = true;
                        break;                    
                    case "@PRIVATPCT":
                        treeViewMode.ContextMenuStrip.Items["@AutoComplete"].Enabled = true;
                        break;
                    // A @TEMPLET node enables the item, but Excute only acts on it when its parent
                    // is @PUBLICMODE or @PRIVATPCT, and then it passes the parent.
                    case "@TEMPLET":
                        treeViewMode.ContextMenuStrip.Items["@AutoComplete"].Enabled = true;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion        

        #region 共亨方法执行
        /// <summary> 
        /// Public主体
        /// </summary>
        /// <param name="Tager"></param>
        private void Excute(string Tager)
        {
            // Tager is the clicked item's Tag string, so the only values handled are the two keys
            // set when the menus were built.
            switch (Tager)
            {
                case "@SheetAutoComplete":
                    Selection sender1 = treeViewSheet.SelectedNode.Tag as Selection;
                    TreeNode senderNode = null;
                    // Flags are compared after upper-casing and trimming. A node flagged
                    // @SHEETPUBLICMODE or @SHEETPRIVATPCT becomes the candidate for the lookup
                    // window.
                    if (sender1.TypeFlag.ToUpper().Trim() == "@SHEETPUBLICMODE" || sender1.TypeFlag.ToUpper().Trim() == "@SHEETPRIVATPCT")
                    {
                        senderNode = treeViewSheet.SelectedNode;
                    }
                    // If the parent also carries one of those flags, the parent wins. A child
                    // under a @SHEETPUBLICMODE node therefore opens the lookup for the parent,
                    // even when the child itself matched above.
                    Selection p = treeViewSheet.SelectedNode.Parent.Tag as Selection;
                    if (p.TypeFlag.ToUpper().Trim() == "@SHEETPUBLICMODE" || p.TypeFlag.ToUpper().Trim() == "@SHEETPRIVATPCT")
                    {
                        senderNode = treeViewSheet.SelectedNode.Parent;
                    }
                    // Neither the node nor its parent qualified, so no window is opened.
                    if (senderNode == null)
                    {
                        break;
                    }
                    // Shown modeless, so several lookup windows can be open at once alongside this
                    // form.
                    FormAutoComplete FAC1 = new FormAutoComplete(senderNode);
                    FAC1.Show();
                    break;
                case "@AutoComplete":
                    Selection sender = treeViewMode.SelectedNode.Tag as Selection;
                    TreeNode sendernode = null;
                    // The selected node is a candidate when its flag is @PUBLICMODE or @PRIVATPCT.
                    if (sender.TypeFlag.ToUpper().Trim() == "@PUBLICMODE")
                    {
                        sendernode = treeViewMode.SelectedNode;
                    }
                    if (sender.TypeFlag.ToUpper().Trim() == "@PRIVATPCT")
                    {
                        sendernode = treeViewMode.SelectedNode;
                    }
                    // As in the sheet branch, a qualifying parent replaces the selected node.
                    // Example: a @TEMPLET node under a @PRIVATPCT node sends the @PRIVATPCT node.
                    Selection s = treeViewMode.SelectedNode.Parent.Tag as Selection;                        

                    if (s.TypeFlag.ToUpper().Trim() == "@PUBLICMODE")
                    {
                        sendernode = treeViewMode.SelectedNode.Parent;
                    }
                    if (s.TypeFlag.ToUpper().Trim() == "@PRIVATPCT")
                    {
                        sendernode = treeViewMode.SelectedNode.Parent;
                    }
                    if (sendernode == null)
                    {
                        break;
                    }
                    FormAutoComplete FAC = new FormAutoComplete(sendernode);
                    FAC.Show();
                    break;
                default:
                    break;
            }         
        }
        #endregion

        #region 共享方法
        /// <summary>
        /// 共亨方法
        /// </summary>
        /// <param name="toolStripTop"></param>

        private void SetToolStripTopMenu(ToolStrip toolStripTop)
        {

        }

        /// <summary>
        /// 加载各项菜单事件
        /// </summary>
        private void LoadEvents(ContextMenuStrip c)
        {
            // Only top-level entries that are ToolStripMenuItem are wired; separators and other
            // item kinds are skipped.
            int count = c.Items.Count;
            for (int i = 0; i < count; i++)
            {
                ToolStripMenuItem Item = c.Items[i] as ToolStripMenuItem;
                if (Item == null)
                {
                    continue;
                }
                LoadMenuItemEvent(Item);
            }
        }

        /// <summary>
        /// 加载每一项菜单事件
        /// </summary>
        /// <param name="Item"></param>
        protected virtual void LoadMenuItemEvent(ToolStripMenuItem Item)
        {
            // Removing before adding keeps exactly one handler per item, even though LoadEvents
            // runs again on every tab switch.
            Item.Click -= new EventHandler(ControlBaseMenuItem_Click);
            Item.Click += new EventHandler(ControlBaseMenuItem_Click);
            // Recurses into submenus so nested items are wired too.
            int dropCount = Item.DropDownItems.Count;
            for (int i = 0; i < dropCount; i++)
            {
                ToolStripMenuItem DItem = Item.DropDownItems[i] as ToolStripMenuItem;
                if (DItem == null)
                {
                    continue;
                }
                LoadMenuItemEvent(DItem);
            }
        }


        /// <summary>
        /// 菜单点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ControlBaseMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripItem ClickedItem = sender as ToolStripItem;
            ExcuteToolStripItem(ClickedItem);

        }

        /// <summary>
        /// Items whose Tag is an Invokes are ignored here; any other non-null Tag is turned into a
        /// string and passed to Excute.
        /// </summary>
        protected virtual void ExcuteToolStripItem(ToolStripItem ClickedItem)
        {
            if (ClickedItem.Tag == null)
            {
                return;
            }
            object tag = ClickedItem.Tag;
            if (tag == null)
            {
                return;
            }
            string TagString = tag.ToString();
            if (tag is Invokes)
            {
                return;
            }
            Excute(TagString);
        }
        #endregion
        #endregion
    }
}
