/*
 * Loads the trees defined in SYS_TREES / SYS_TREEITEMS (BizTrees does the loading) and tells
 * subscribers about it: TreeNodesAddedRemoved after each level of nodes is added, with the nodes
 * keyed by their Selection.ID, and BeforeNodesFresh before a node is added when IsFilterNode is
 * set, so that a subscriber can keep a node out (Handled).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 节点加入、移除的参数
    /// </summary>
    public partial class NodeLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// 节点，以节点的 ID 为键
        /// </summary>
        public Dictionary<string, TreeNode> Nodes;
        public BizUIS.TreeNodesAddedRemovedType NodesAddedRemovedType;
        public TreeView Tree;
    }

    /// <summary>
    /// 节点载入前的参数：Handled 为真时该节点不载入
    /// </summary>
    public partial class NodeRefresh : EventArgs
    {
        public TreeNode Node;
        public bool Handled;
    }
    public delegate void NodesFreshHandler(object sender, NodeRefresh e);

    /// <summary>
    /// 定义的树的载入
    /// </summary>
    public partial class BizUIS : BizTrees
    {
        public delegate void TreeNodesAddedRemovedHandler(NodeLoadedEventArgs NodesArgs);

        /// <summary>
        /// 节点变动的类型（同一类型在各处有不同的名字）
        /// </summary>
        public enum TreeNodesAddedRemovedType
        {
            NodesAdded = 0,
            Loaded = 0,
            OnlyAddCheckedNode = 1,
            OnlyAddNotCheckedNode = 2,
            NodesRemoved = 3,
            NodeRemoved = 3,
            Remove = 3,
            Removed = 3,
            REMOVEING = 3
        }

        /// <summary>
        /// 一级节点加入之后
        /// </summary>
        public event TreeNodesAddedRemovedHandler TreeNodesAddedRemoved;
        /// <summary>
        /// 节点载入之前（IsFilterNode 为真时）
        /// </summary>
        public event NodesFreshHandler BeforeNodesFresh;

        /// <summary>
        /// 根节点文本，空时取树的描述
        /// </summary>
        public string TopNodeText = "";
        /// <summary>
        /// 载入时保留树中已有的节点
        /// </summary>
        public bool NoDelete = false;
        /// <summary>
        /// 从第几项树项开始载入
        /// </summary>
        public int TreeLoadIndex = 0;
        /// <summary>
        /// 是否用 BeforeNodesFresh 过滤节点
        /// </summary>
        public bool IsFilterNode = false;

        public BizUIS()
        {
        }

        public new void LoadTrees(TreeView tree, string TreeName)
        {
            LoadDefinedTree(tree, TreeName, TopNodeText == "" ? null : TopNodeText, "", TreeLoadIndex, NoDelete);
        }
        public new void LoadTrees(TreeView tree, string TreeName, string TopText)
        {
            LoadDefinedTree(tree, TreeName, TopText, "", TreeLoadIndex, NoDelete);
        }
        public new void LoadTreesByTopCode(TreeView tree, string TreeName, string TopCode)
        {
            LoadDefinedTree(tree, TreeName, TopNodeText == "" ? null : TopNodeText, TopCode, TreeLoadIndex, NoDelete);
        }
        /// <summary>
        /// 树节点选中后：只有占位下级的节点载入下级
        /// </summary>
        public void SetTrees_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null && e.Node.Nodes[0].Text == "")
                BizTreeNode.Reload(e.Node);
        }
        /// <summary>
        /// 按定义载入树，ExpandAll 时展开全部节点
        /// </summary>
        public void LoadTreeFromCache(TreeView tree, string TreeName, string TopText, bool ExpandAll)
        {
            LoadTrees(tree, TreeName, TopText);
            if (ExpandAll)
                tree.ExpandAll();
        }

        protected override bool AcceptNode(TreeNode Node)
        {
            if (!IsFilterNode || BeforeNodesFresh == null)
                return true;
            NodeRefresh e = new NodeRefresh();
            e.Node = Node;
            BeforeNodesFresh(this, e);
            return !e.Handled;
        }
        protected override void NodesLoaded(TreeNode Parent, List<TreeNode> Nodes)
        {
            if (TreeNodesAddedRemoved == null)
                return;
            NodeLoadedEventArgs args = new NodeLoadedEventArgs();
            args.Nodes = new Dictionary<string, TreeNode>();
            foreach (TreeNode node in Nodes)
            {
                Selection sel = node.Tag as Selection;
                string key = sel != null && !string.IsNullOrEmpty(sel.ID) ? sel.ID : node.FullPath;
                args.Nodes[key] = node;
            }
            args.NodesAddedRemovedType = TreeNodesAddedRemovedType.NodesAdded;
            args.Tree = Parent.TreeView;
            TreeNodesAddedRemoved(args);
        }
    }
}
