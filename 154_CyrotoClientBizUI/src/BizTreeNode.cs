/*
 * A tree node that knows how to fill its own children. BizTrees builds its trees from these, so a
 * node can be reloaded later: BizTrees.Refresh reloads the roots, and a node whose only child is an
 * empty placeholder (as BizCommon.RefreshNode leaves it) is reloaded when it expands.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 能重新载入下级的树节点
    /// </summary>
    public partial class BizTreeNode : TreeNode
    {
        private readonly Action<BizTreeNode> _Loader;

        public BizTreeNode(string Text, Selection Tag, Action<BizTreeNode> Loader)
            : base(Text)
        {
            this.Tag = Tag;
            _Loader = Loader;
        }

        /// <summary>
        /// 重新载入下级
        /// </summary>
        public void Reload()
        {
            Nodes.Clear();
            if (_Loader != null)
                _Loader(this);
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
            BizTreeNode node = e.Node as BizTreeNode;
            if (node != null && node.Nodes.Count == 1 && node.Nodes[0].Tag == null && node.Nodes[0].Text == "")
                node.Reload();
        }
    }
}
