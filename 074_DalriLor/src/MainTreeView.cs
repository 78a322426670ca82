/*
 * The module tree of the start page: the top modules of GLB_UISYSMAINFLOW (the same default codes as
 * the navigation bar) with their child modules, each node tagged with a Selection of type
 * "@MAINTREE" whose Code names the flow to draw.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;

namespace DalriLor
{
    /// <summary>
    /// 开始页的模块树
    /// </summary>
    public class MainTreeView : UserControl
    {
        public TreeView Tree;
        public ContextMenuStrip contextMenu;

        public MainTreeView()
        {
            Tree = new TreeView();
            Tree.Dock = DockStyle.Fill;
            contextMenu = new ContextMenuStrip();
            ToolStripMenuItem refresh = new ToolStripMenuItem("刷新");
            refresh.Click += delegate { LoadTree(); };
            contextMenu.Items.Add(refresh);
            Controls.Add(Tree);
            Load += delegate { LoadTree(); };
        }

        /// <summary>
        /// 加载模块树
        /// </summary>
        public void LoadTree()
        {
            Tree.Nodes.Clear();
            DataSet ds = (DataSet)Cyroto.Services.Agent.CallService("CYROTO.BO.BOBase.dll", "GetDataSet", "select CODE,NAME from GLB_UISYSMAINFLOW ORDER BY CODE");
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string code = row["CODE"].ToString();
                Selection sel = new Selection();
                sel.Code = code;
                sel.Text = row["NAME"].ToString();
                sel.TypeFlag = "@MAINTREE";
                TreeNode node = new TreeNode(sel.Text);
                node.Tag = sel;
                TreeNode parent = FindParent(Tree.Nodes, code);
                (parent == null ? Tree.Nodes : parent.Nodes).Add(node);
            }
        }

        private static TreeNode FindParent(TreeNodeCollection nodes, string code)
        {
            foreach (TreeNode node in nodes)
            {
                string nodeCode = ((Selection)node.Tag).Code;
                if (code.Length > nodeCode.Length && code.StartsWith(nodeCode))
                {
                    return FindParent(node.Nodes, code) ?? node;
                }
            }
            return null;
        }
    }
}
