/*
 * Department picker: shows BIZ_DEP_BASEINFO as a tree (a code hangs under the longest code that
 * starts it). Double-click or OK puts the picked code and name into FrmAssetEdit.OfdepCode and
 * OfdepName; closing otherwise leaves them as they were.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ERPAssets
{
    /// <summary>
    /// 所属部门选择
    /// </summary>
    public class Frmofdeptree : Form
    {
        private TreeView treeView1;

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public Frmofdeptree()
        {
            this.treeView1 = new TreeView();
            Button btnOK = new Button();
            this.treeView1.SetBounds(12, 12, 260, 300);
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
            btnOK.SetBounds(197, 320, 75, 23);
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            this.Controls.AddRange(new Control[] { this.treeView1, btnOK });
            this.ClientSize = new System.Drawing.Size(284, 355);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "所属部门";
            this.Load += new EventHandler(Frmofdeptree_Load);
        }

        private void Frmofdeptree_Load(object sender, EventArgs e)
        {
            // Sorting by CODE puts each code after its shorter prefixes, for example "01" before
            // "0101". A parent is therefore in the tree before its children look for it.
            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                "select CODE,NAME from BIZ_DEP_BASEINFO order by CODE") as DataSet;
            if (ds == null)
                return;
            // Each department becomes a node whose Tag holds its code as a string; FindParent and
            // btnOK_Click read the code back from there.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                TreeNode node = new TreeNode(row["NAME"].ToString());
                node.Tag = row["CODE"].ToString();
                // A code with no prefix already in the tree becomes a root node.
                TreeNode parent = FindParent(this.treeView1.Nodes, (string)node.Tag);
                (parent == null ? this.treeView1.Nodes : parent.Nodes).Add(node);
            }
            this.treeView1.ExpandAll();
        }

        /// <summary>
        /// 查找编码最长的上级节点
        /// </summary>
        private TreeNode FindParent(TreeNodeCollection nodes, string code)
        {
            foreach (TreeNode node in nodes)
            {
                string nodeCode = (string)node.Tag;
                // Only a strict prefix qualifies: for "010203", node "01" qualifies but a node
                // "010203" does not. At each level the first qualifying node is taken.
                if (code.Length > nodeCode.Length && code.StartsWith(nodeCode))
                {
                    // Descends to the deepest prefix, so "010203" goes under "0102" rather than
                    // "01". If no child qualifies, the node itself is the parent.
                    TreeNode child = FindParent(node.Nodes, code);
                    return child ?? node;
                }
            }
            return null;
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selecting the clicked node first makes btnOK_Click use it, not an earlier selection.
            this.treeView1.SelectedNode = e.Node;
            btnOK_Click(sender, e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeView1.SelectedNode;
            // Without a selected node, OK does nothing and the dialog stays open.
            if (node == null)
                return;
            // The static fields of FrmAssetEdit carry the choice back; the card reads them after
            // this dialog closes.
            FrmAssetEdit.OfdepCode = (string)node.Tag;
            FrmAssetEdit.OfdepName = node.Text;
            this.Close();
        }
    }
}
