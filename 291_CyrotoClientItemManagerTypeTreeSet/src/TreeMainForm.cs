/*
 * The base of the tree windows that keep a type tree over one table (TableName): a docked window
 * filled by one tree. When the window loads it calls LoadTreeView, which a screen overrides to
 * fill the tree. The tree's context menu adds a category under the chosen node (the next code of
 * TableName's CODE below the node's code, named in place), renames a category (its DESCRIPTION),
 * deletes a category with the categories under it, and reloads the tree.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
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
            this.treeView1.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { this.treeView1.SelectedNode = e.Node; };
            this.treeView1.AfterLabelEdit += new NodeLabelEditEventHandler(treeView1_AfterLabelEdit);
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
        /// 树的右键菜单：添加、重命名、删除、刷新
        /// </summary>
        public void InitContextMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("添加", null, delegate { AddNode(); });
            menu.Items.Add("重命名", null, delegate { RenameNode(); });
            menu.Items.Add("删除", null, delegate { DeleteNode(); });
            menu.Items.Add("刷新", null, delegate { LoadTreeView(); });
            this.treeView1.ContextMenuStrip = menu;
        }

        /// <summary>
        /// 在选中节点下添加类别：编码取下一个，名称在树上输入
        /// </summary>
        private void AddNode()
        {
            TreeNode node = this.treeView1.SelectedNode;
            Selection sel = node == null ? null : node.Tag as Selection;
            if (sel == null)
                return;
            string code = BizCommon.GetCodeColNextCode(_tableName, "CODE", sel.Code);
            if (code == "")
            {
                MessageBox.Show("该节点下不能再添加类别！", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataTable table = DACClient.GetTableStruct(_tableName);
            DataRow row = table.NewRow();
            row["ID"] = Guid.NewGuid().ToString();
            row["CODE"] = code;
            row["DESCRIPTION"] = "新建类别";
            table.Rows.Add(row);
            DACClient.Update(table);
            BizCommon.RefreshNode(node, row["ID"].ToString());
            RenameNode();
        }

        /// <summary>
        /// 重命名选中的类别
        /// </summary>
        private void RenameNode()
        {
            TreeNode node = this.treeView1.SelectedNode;
            if (node == null || FindRow(node) == null)
                return;
            this.treeView1.LabelEdit = true;
            node.BeginEdit();
        }

        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            this.treeView1.LabelEdit = false;
            DataRow row = FindRow(e.Node);
            if (row == null || e.Label == null || e.Label.Trim() == "")
            {
                e.CancelEdit = true;
                return;
            }
            row["DESCRIPTION"] = e.Label.Trim();
            DACClient.Update(row.Table);
            Selection sel = (Selection)e.Node.Tag;
            sel.Text = sel.Description = e.Label.Trim();
        }

        /// <summary>
        /// 删除选中的类别及其下级类别
        /// </summary>
        private void DeleteNode()
        {
            TreeNode node = this.treeView1.SelectedNode;
            DataRow row = FindRow(node);
            if (row == null || MessageBox.Show("确定删除类别“" + node.Text + "”及其下级类别吗？", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            string code = row["CODE"].ToString();
            foreach (DataRow r in row.Table.Rows)
            {
                if (r["CODE"].ToString().StartsWith(code))
                    r.Delete();
            }
            DACClient.Update(row.Table);
            node.Remove();
        }

        /// <summary>
        /// 节点在 TableName 中的行（按节点的 ID），根节点没有行
        /// </summary>
        private DataRow FindRow(TreeNode node)
        {
            Selection sel = node == null ? null : node.Tag as Selection;
            if (sel == null || string.IsNullOrEmpty(sel.ID))
                return null;
            foreach (DataRow row in DACClient.GetDataTable("select * from " + _tableName).Rows)
            {
                if (row["ID"].ToString() == sel.ID)
                    return row;
            }
            return null;
        }
    }
}
