/*
 * Tree nodes that know how to fill their own children. BizTrees builds its trees from these, so a
 * node can be reloaded later: BizTrees.Refresh reloads the roots, and a node whose only child is an
 * empty placeholder (as BizCommon.RefreshNode leaves it) is reloaded when it expands.
 * The nodes are plain TreeNodes, their loaders kept beside them: the screens' drag handlers take the
 * dragged node by the TreeNode format, which a node of a derived type is not stored under.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 能重新载入下级的树节点
    /// </summary>
    public static class BizTreeNode
    {
        private static readonly ConditionalWeakTable<TreeNode, Action<TreeNode>> Loaders = new ConditionalWeakTable<TreeNode, Action<TreeNode>>();

        internal static TreeNode New(string Text, Selection Tag, Action<TreeNode> Loader)
        {
            TreeNode node = new TreeNode(Text);
            node.Tag = Tag;
            Loaders.Add(node, Loader);
            return node;
        }

        /// <summary>
        /// 重新载入下级；不是由 New 建立的节点不动，返回 false
        /// </summary>
        public static bool Reload(TreeNode Node)
        {
            Action<TreeNode> loader;
            if (Node == null || !Loaders.TryGetValue(Node, out loader))
                return false;
            Node.Nodes.Clear();
            if (loader != null)
                loader(Node);
            return true;
        }

        /// <summary>
        /// 树展开时，只有占位下级的节点重新载入
        /// </summary>
        internal static void Hook(TreeView tree)
        {
            tree.BeforeExpand -= Tree_BeforeExpand;
            tree.BeforeExpand += Tree_BeforeExpand;
        }
        private static void Tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null && e.Node.Nodes[0].Text == "")
                Reload(e.Node);
        }
    }
}
