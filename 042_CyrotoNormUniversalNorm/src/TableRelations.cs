/*
 * Arranges the tables of a form's sheets as a master-detail tree: each table is a node (Name the
 * table name, Text its description), placed under the table that SYS_TBLRELAION (the cached
 * relation table) names as its master. The user drags a node onto another to make it its detail,
 * or onto the empty area to make it a root. The caller reads treeView_RelationTree after OK and
 * writes the relations.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 表间关系
    /// </summary>
    public class TableRelations : NormDialog
    {
        public TreeView treeView_RelationTree;

        public TableRelations()
        {
            this.Text = "表间关系（拖动表设置主子关系）";
            this.ClientSize = new Size(360, 400);
            treeView_RelationTree = new TreeView();
            treeView_RelationTree.Dock = DockStyle.Fill;
            treeView_RelationTree.AllowDrop = true;
            treeView_RelationTree.HideSelection = false;
            treeView_RelationTree.ItemDrag += delegate (object s, ItemDragEventArgs e) { treeView_RelationTree.DoDragDrop(e.Item, DragDropEffects.Move); };
            treeView_RelationTree.DragEnter += delegate (object s, DragEventArgs e) { e.Effect = DragDropEffects.Move; };
            treeView_RelationTree.DragDrop += new DragEventHandler(treeView_RelationTree_DragDrop);
            panel_Body.Controls.Add(treeView_RelationTree);
        }

        /// <summary>
        /// 按已有的主子关系建立各表的树
        /// </summary>
        public void InitRelations(string[] Tables)
        {
            treeView_RelationTree.Nodes.Clear();
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            foreach (string table in Tables)
            {
                if (nodes.ContainsKey(table)) continue;
                TreeNode node = new TreeNode(table);
                node.Name = table;
                DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + table.Replace("'", "''") + "'");
                if (rows.Length > 0) node.Text = rows[0]["DESCRIPTION"].ToString();
                nodes.Add(table, node);
            }
            foreach (TreeNode node in nodes.Values)
            {
                TreeNode master = null;
                foreach (DataRow row in Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[11].Select("SECONDTBL = '" + node.Name.Replace("'", "''") + "'"))
                {
                    if (nodes.TryGetValue(row["FIRSTTBL"].ToString(), out master)) break;
                }
                if (master != null && master != node && !IsUnder(master, node)) master.Nodes.Add(node);
            }
            foreach (TreeNode node in nodes.Values)
            {
                if (node.Parent == null) treeView_RelationTree.Nodes.Add(node);
            }
            treeView_RelationTree.ExpandAll();
        }

        /// <summary>
        /// Node 是否在 Upper 之下（或即是 Upper）
        /// </summary>
        private static bool IsUnder(TreeNode Node, TreeNode Upper)
        {
            for (TreeNode n = Node; n != null; n = n.Parent)
            {
                if (n == Upper) return true;
            }
            return false;
        }

        private void treeView_RelationTree_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            if (node == null) return;
            TreeNode target = treeView_RelationTree.GetNodeAt(treeView_RelationTree.PointToClient(new Point(e.X, e.Y)));
            if (target != null && IsUnder(target, node)) return;
            node.Remove();
            if (target == null) treeView_RelationTree.Nodes.Add(node);
            else target.Nodes.Add(node);
            treeView_RelationTree.ExpandAll();
        }
    }
}
