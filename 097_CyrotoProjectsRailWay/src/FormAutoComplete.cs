/*
 * The find window of the template, sheet and formula trees. It is opened modeless on a scope node
 * (a template or sheet group) and, where the caller has one, the dictionary of nodes it has loaded
 * so far. Typing lists the nodes under the scope, and those of the dictionary, whose text holds
 * the typed text; picking one selects it in its tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 树节点查找
    /// </summary>
    public class FormAutoComplete : Form
    {
        private readonly TreeNode ScopeNode;
        private readonly Dictionary<string, TreeNode> TreeDic;
        private readonly TextBox txb_Find = new TextBox();
        private readonly ListBox lst_Nodes = new ListBox();

        public FormAutoComplete(TreeNode ScopeNode)
            : this(ScopeNode, null)
        {
        }

        public FormAutoComplete(TreeNode ScopeNode, Dictionary<string, TreeNode> TreeDic)
        {
            this.ScopeNode = ScopeNode;
            this.TreeDic = TreeDic;
            this.Text = "查找";
            this.Width = 320;
            this.Height = 360;
            this.StartPosition = FormStartPosition.CenterScreen;
            txb_Find.Dock = DockStyle.Top;
            lst_Nodes.Dock = DockStyle.Fill;
            lst_Nodes.DisplayMember = "Text";
            this.Controls.Add(lst_Nodes);
            this.Controls.Add(txb_Find);
            txb_Find.TextChanged += delegate { FindNodes(txb_Find.Text.Trim()); };
            lst_Nodes.DoubleClick += delegate { SelectNode(lst_Nodes.SelectedItem as TreeNode); };
        }

        private void FindNodes(string Find)
        {
            lst_Nodes.Items.Clear();
            if (Find == "")
                return;
            List<TreeNode> found = new List<TreeNode>();
            AddFound(ScopeNode.Nodes, Find, found);
            if (TreeDic != null)
            {
                foreach (TreeNode node in TreeDic.Values)
                {
                    if (!found.Contains(node) && node.Text.Contains(Find))
                        found.Add(node);
                }
            }
            foreach (TreeNode node in found)
                lst_Nodes.Items.Add(node);
        }

        private static void AddFound(TreeNodeCollection Nodes, string Find, List<TreeNode> Found)
        {
            foreach (TreeNode node in Nodes)
            {
                if (node.Text.Contains(Find))
                    Found.Add(node);
                AddFound(node.Nodes, Find, Found);
            }
        }

        private static void SelectNode(TreeNode Node)
        {
            if (Node == null || Node.TreeView == null)
                return;
            Node.EnsureVisible();
            Node.TreeView.SelectedNode = Node;
            Node.TreeView.Focus();
        }
    }
}
