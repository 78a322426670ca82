/*
 * The base of the tree windows that keep a type tree over one table (TableName): a docked window
 * filled by one tree. When the window loads it calls LoadTreeView, which a screen overrides to
 * fill the tree; the tree's context menu reloads it.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;

namespace Cyroto.Client.ItemManager.TypeTreeSet
{
    /// <summary>
    /// 类型树窗体
    /// </summary>
    public class TreeMainForm : DockBase
    {
        private TreeView treeView1;
        private string _tableName = "";

        public TreeMainForm()
        {
            this.treeView1 = new TreeView();
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.containerControl.Controls.Add(this.treeView1);
        }

        /// <summary>
        /// 树
        /// </summary>
        public TreeView TreeView
        {
            get { return this.treeView1; }
        }

        /// <summary>
        /// 树所维护的数据表
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadTreeView();
        }

        /// <summary>
        /// 加载树
        /// </summary>
        public virtual void LoadTreeView()
        {
            InitTreeView();
            InitContextMenu();
        }

        /// <summary>
        /// 清空树
        /// </summary>
        public void InitTreeView()
        {
            this.treeView1.Nodes.Clear();
        }

        /// <summary>
        /// 树的右键菜单：刷新
        /// </summary>
        public void InitContextMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("刷新", null, delegate { LoadTreeView(); });
            this.treeView1.ContextMenuStrip = menu;
        }
    }
}
