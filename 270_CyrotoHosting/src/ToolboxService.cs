/*
 * The designer window's toolbox: a list of toolbox items that is also the surface's toolbox
 * service. Dragging an item onto the surface puts it there; a selected item is placed by the next
 * click on the surface (the cross cursor over designPanel shows that one is waiting).
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Cyroto.Hosting
{
    /// <summary>
    /// 工具箱
    /// </summary>
    public class ToolboxService : ListBox, IToolboxService
    {
        /// <summary>
        /// 设计面所在的面板
        /// </summary>
        public Control designPanel;

        public ToolboxService()
        {
            this.MouseDown += new MouseEventHandler(this.ToolboxService_MouseDown);
        }

        /// <summary>
        /// A single press on an item starts a drag at once; the item travels wrapped in a
        /// DataObject, which the surface hands back through IsSupported and DeserializeToolboxItem
        /// when it is dropped.
        /// </summary>
        private void ToolboxService_MouseDown(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives -1 when the press is below the last item, and Clicks is 2 on
            // the second press of a double click, so neither starts a drag.
            int index = IndexFromPoint(e.Location);
            if (e.Clicks == 1 && index >= 0)
            {
                DoDragDrop(SerializeToolboxItem((ToolboxItem)this.Items[index]), DragDropEffects.Copy);
            }
        }

        public CategoryNameCollection CategoryNames
        {
            // No categories are kept: the list is empty and the category arguments of the
            // overloads below are ignored.
            get { return new CategoryNameCollection(new string[0]); }
        }

        public string SelectedCategory
        {
            get { return ""; }
            set { }
        }

        /// <summary>
        /// Creators for custom data formats are not recorded, so a drop is accepted only when its
        /// data holds a ToolboxItem.
        /// </summary>
        public void AddCreator(ToolboxItemCreatorCallback creator, string format)
        {
        }

        public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host)
        {
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host)
        {
            AddToolboxItem(toolboxItem);
        }

        public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host)
        {
            AddToolboxItem(toolboxItem);
        }

        /// <summary>
        /// 加入工具项
        /// </summary>
        public void AddToolboxItem(ToolboxItem toolboxItem)
        {
            this.Items.Add(toolboxItem);
        }

        public void AddToolboxItem(ToolboxItem toolboxItem, string category)
        {
            AddToolboxItem(toolboxItem);
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject)
        {
            IDataObject data = serializedObject as IDataObject;
            // Anything that is not an IDataObject, or holds no data under the ToolboxItem type,
            // gives null, which IsToolboxItem reads as not a toolbox item.
            return data == null ? null : (ToolboxItem)data.GetData(typeof(ToolboxItem));
        }

        public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host)
        {
            return DeserializeToolboxItem(serializedObject);
        }

        public ToolboxItem GetSelectedToolboxItem()
        {
            return this.SelectedItem as ToolboxItem;
        }

        public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
        {
            return GetSelectedToolboxItem();
        }

        public ToolboxItemCollection GetToolboxItems()
        {
            // Copying into a ToolboxItem array needs every list entry to be a ToolboxItem;
            // AddToolboxItem only adds such items.
            ToolboxItem[] items = new ToolboxItem[this.Items.Count];
            this.Items.CopyTo(items, 0);
            return new ToolboxItemCollection(items);
        }

        public ToolboxItemCollection GetToolboxItems(IDesignerHost host)
        {
            return GetToolboxItems();
        }

        public ToolboxItemCollection GetToolboxItems(string category)
        {
            return GetToolboxItems();
        }

        public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host)
        {
            return GetToolboxItems();
        }

        public bool IsSupported(object serializedObject, IDesignerHost host)
        {
            return IsToolboxItem(serializedObject);
        }

        public bool IsSupported(object serializedObject, ICollection filterAttributes)
        {
            return IsToolboxItem(serializedObject);
        }

        public bool IsToolboxItem(object serializedObject)
        {
            return DeserializeToolboxItem(serializedObject) != null;
        }

        public bool IsToolboxItem(object serializedObject, IDesignerHost host)
        {
            return IsToolboxItem(serializedObject);
        }

        public void RemoveCreator(string format)
        {
        }

        public void RemoveCreator(string format, IDesignerHost host)
        {
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem)
        {
            this.Items.Remove(toolboxItem);
        }

        public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
        {
            RemoveToolboxItem(toolboxItem);
        }

        /// <summary>
        /// 选中的工具项已放到设计面上：取消选中
        /// </summary>
        public void SelectedToolboxItemUsed()
        {
            // Clearing the selection ends the waiting placement: SetCursor then returns false and
            // GetSelectedToolboxItem returns null.
            this.SelectedItem = null;
        }

        public object SerializeToolboxItem(ToolboxItem toolboxItem)
        {
            return new DataObject(toolboxItem);
        }

        /// <summary>
        /// 有选中的工具项时设计面显示十字光标
        /// </summary>
        public bool SetCursor()
        {
            // Returning false leaves the cursor to the designer; true tells it the cursor was set
            // here. designPanel must be assigned before an item is selected, since it is used
            // without a check.
            if (this.SelectedItem == null)
            {
                return false;
            }
            this.designPanel.Cursor = Cursors.Cross;
            return true;
        }

        public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
        {
            // Selecting the item in the list is what GetSelectedToolboxItem later reads back and
            // what makes SetCursor show the cross.
            this.SelectedItem = toolboxItem;
        }
    }
}
