/*
 * Lets the user pick input sheets from a category tree with checkboxes and collect them into an
 * ordered list that becomes a SheetSet. InitControls must run first: it loads the tree, indexes
 * every node tagged with a Selection by its ID in TreeNodes, and, when a previous SheetSet is
 * given, checks those nodes and refills the list in the same order. Checkboxes only mark
 * candidates; the Select button copies checked "@INPUT" nodes into the list, Remove and the
 * up/down buttons edit it, and SelectedValue reads it back. With OnlyOneTable set, checking one
 * node unchecks the others and Select replaces the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;
using Cyroto.Client.NewBizUIS;
using Cyroto.Interfaces;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using Cyroto.Client.InputItems;
using Cyroto.Bases;
using Lassalle.Flow;
using Cyroto.Client.DicBrowser;

using System.Xml.Serialization;

using IS.VELVETO.WinUI.DataExpress.Common;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class AddSheets : CyrotoForm
    {
        /// <summary>
        /// 只能选择一个符合要求的对象
        /// 数据复制时有此要求
        /// </summary>
        public bool OnlyOneTable { get; set; } = false;

        /// <summary>
        /// Index from ID to tree node, shared by the check, select and preload logic. Only nodes
        /// whose Tag is a Selection are in it, and for a repeated ID the first node found wins.
        /// </summary>
        Dictionary<string, TreeNode> TreeNodes;
        public AddSheets()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Removing the handler before adding it keeps a single subscription on biz. List items are
        /// built from the given SheetSet, not from the tree, so an ID missing from the tree still
        /// appears in the list with its stored description. Items with an empty ID are skipped.
        /// Checking a matched node raises AfterCheck, which also checks its children.
        /// </summary>
        public virtual void InitControls(SheetSet SelectedSheets)
        {
            BizUIS biz = new BizUIS();
            biz.NoDelete = true;
            biz.LoadTrees(this.treeView_Sheets, "NORMINPUT");

            biz.TreeNodesAddedRemoved -= new BizUIS.TreeNodesAddedRemovedHandler(biz_TreeNodesAddedRemoved);
            biz.TreeNodesAddedRemoved += new BizUIS.TreeNodesAddedRemovedHandler(biz_TreeNodesAddedRemoved);

            TreeNodes = new Dictionary<string, TreeNode>();
            this.LoadDic(this.treeView_Sheets, ref this.TreeNodes);

            // With nothing preselected the tree is ready and the list stays as it is.
            if (SelectedSheets == null || SelectedSheets.Sheets == null || SelectedSheets.Sheets.Length == 0)
            {
                return;
            }
            TreeNodes = new Dictionary<string, TreeNode>();
            this.LoadDic(this.treeView_Sheets, ref this.TreeNodes);
            listView_Sheets.Items.Clear();
            for (int ii = 0; ii < SelectedSheets.Sheets.Length; ii++)
            {
                SheetSetTager sst = SelectedSheets.Sheets[ii];
                if (string.IsNullOrEmpty(sst.SheetID)) continue;
                string id = sst.SheetID;
                string description = sst.SheetDescription;
                if (TreeNodes.ContainsKey(id))
                {
                    TreeNode tn = this.TreeNodes[id];
                    tn.Checked = true;
                }

                // The ID goes into the hidden second column and also becomes the item's Name,
                // which HaveInListView uses as its lookup key.
                ListViewItem lvi = new ListViewItem(new string[] { description, id }, 0);
                lvi.Name = id;
                this.listView_Sheets.Items.Add(lvi);
            }

        }
        /// <summary>
        /// Indexes nodes that BizUIS reports as added, so nodes loaded later are found by
        /// GetChekedNodes; each reported node is walked together with all its children.
        /// </summary>
        private void biz_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
            string[] keys = new string[NodesArgs.Nodes.Count];
            NodesArgs.Nodes.Keys.CopyTo(keys, 0);
            for (int ii = 0; ii < keys.Length; ii++)
            {
                this.LoadDic(NodesArgs.Nodes[keys[ii]], TreeNodes);
            }

        }
        /// <summary>
        /// Creates the dictionary when it is null (hence ref) and walks every root node.
        /// </summary>
        private void LoadDic(TreeView Tree, ref Dictionary<string, TreeNode> TreeNodes)
        {
            if (TreeNodes == null)
            {
                TreeNodes = new Dictionary<string, TreeNode>();
            }
            for (int ii = 0; ii < Tree.Nodes.Count; ii++)
            {
                LoadDic(Tree.Nodes[ii], TreeNodes);
            }

        }
        /// <summary>
        /// Depth-first walk: nodes without a Selection tag are not indexed, but their children
        /// still are.
        /// </summary>
        private void LoadDic(TreeNode Node, Dictionary<string, TreeNode> TreeNodes)
        {
            if (Node.Tag is Selection)
            {
                Selection sel = Node.Tag as Selection;
                string id = sel.ID;
                if (!TreeNodes.ContainsKey(id))
                {
                    TreeNodes.Add(id, Node);
                }
            }
            for (int ii = 0; ii < Node.Nodes.Count; ii++)
            {
                LoadDic(Node.Nodes[ii], TreeNodes);
            }
        }
        private List<TreeNode> GetChekedNodes()
        {
            List<TreeNode> lstNode = new List<TreeNode>();
            string[] keys = new string[TreeNodes.Count];
            TreeNodes.Keys.CopyTo(keys, 0);
            for (int ii = 0; ii < keys.Length; ii++)
            {
                TreeNode tn = TreeNodes[keys[ii]];
                Selection sel = tn.Tag as Selection;
                //其他TYPEFLAG的不会被选
                if (sel.TypeFlag != "@INPUT")
                {
                    continue;
                }

                if (tn.Checked)
                {
                    lstNode.Add(tn);
                }
            }
            return lstNode;
        }
        private bool HaveInListView(string id)
        {
            return this.listView_Sheets.Items.ContainsKey(id);
        }
        /// <summary>
        /// Appends checked nodes that are not yet listed, matched by ID, so pressing the button
        /// twice adds nothing new. With OnlyOneTable the list is cleared first and then refilled
        /// from the check state.
        /// </summary>
        private void button_Select_Click(object sender, EventArgs e)
        {
            if (this.OnlyOneTable)
            {
                this.listView_Sheets.Items.Clear();
            }
            List<TreeNode> lstTn = this.GetChekedNodes();
            for (int iLoop = 0; iLoop < lstTn.Count; iLoop++)
            {
                TreeNode tn = lstTn[iLoop];
                Selection sel = tn.Tag as Selection;
                //其他TYPEFLAG的不会被选
                if (sel.TypeFlag != "@INPUT")
                {
                    continue;
                }
                string id = sel.ID;
                string description = sel.Text;
                if (this.HaveInListView(id))
                {
                    continue;
                }
                ListViewItem lvi = new ListViewItem(new string[] { description, id }, 0);
                lvi.Name = id;
                this.listView_Sheets.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Walks the selection backwards, since each removal shrinks SelectedItems.
        /// </summary>
        private void button_Remove_Click(object sender, EventArgs e)
        {
            for (int ii = this.listView_Sheets.SelectedItems.Count - 1; ii >= 0; ii--)
            {
                this.listView_Sheets.Items.Remove(this.listView_Sheets.SelectedItems[ii]);
            }
        }

        /// <summary>
        /// Moves the first selected item up one place by removing and reinserting it. For example,
        /// with A,B,C and B selected, B is removed and inserted at 0, giving B,A,C. The top item is
        /// reinserted at 0, where it already was. Selected is set again so repeated clicks keep
        /// moving the same item.
        /// </summary>
        private void button_GoUpper_Click(object sender, EventArgs e)
        {
            if (this.listView_Sheets.Items.Count <= 1) return;

            if (this.listView_Sheets.SelectedItems.Count == 0)
            {
                return;
            }
            // 现在只支持单选
            int index = this.listView_Sheets.SelectedItems[0].Index;
            int insertIndex = index - 1;
            if (insertIndex < 0)
            {
                insertIndex = 0;
            }
            ListViewItem lvi = this.listView_Sheets.SelectedItems[0];
            this.listView_Sheets.Items.Remove(lvi);
            this.listView_Sheets.Items.Insert(insertIndex, lvi);
            lvi.Selected = true;
        }

        /// <summary>
        /// Moves the item down the same way. The insert index is computed before removal, and
        /// removal shifts later items up: A,B,C with A selected gives insert index 1 and the order
        /// B,A,C. For the last item the index is clamped to Count-1, which after removal is the end
        /// of the list, so the item stays last.
        /// </summary>
        private void button_GoDown_Click(object sender, EventArgs e)
        {
            if (this.listView_Sheets.Items.Count <= 1) return;

            if (this.listView_Sheets.SelectedItems.Count == 0)
            {
                return;
            }
            // 现在只支持单选
            int index = this.listView_Sheets.SelectedItems[0].Index;
            int insertIndex = index + 1;
            if (insertIndex > this.listView_Sheets.Items.Count - 1)
            {
                insertIndex = this.listView_Sheets.Items.Count - 1;
            }
            ListViewItem lvi = this.listView_Sheets.SelectedItems[0];
            this.listView_Sheets.Items.Remove(lvi);
            this.listView_Sheets.Items.Insert(insertIndex, lvi);
            lvi.Selected = true;
        }
        /// <summary>
        /// Validation comes first; then OnOKing can set Handled to keep the dialog open. OnOKed is
        /// raised after Close, with fresh args.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            string strMess;
            if (!this.Check(out strMess))
            {
                MessageBoxs.ShowWarningMessage(strMess);
                return;
            }
            OkCancalArgs okcancalArgs = new OkCancalArgs();
            okcancalArgs.sender = this;
            this.OnOKing(okcancalArgs);
            if (okcancalArgs.Handled)
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();

            okcancalArgs = new OkCancalArgs();
            okcancalArgs.sender = this;
            this.OnOKed(okcancalArgs);
            if (okcancalArgs.Handled)
            {
                return;
            }
        }
        /// <summary>
        /// Same pattern as OK but without validation: OnCanceling may set Handled to stop the
        /// close, and OnCanceled follows it.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            OkCancalArgs okcancalArgs = new OkCancalArgs();
            okcancalArgs.sender = this;
            this.OnCanceling(okcancalArgs);
            if (okcancalArgs.Handled)
            {
                return;
            }

            this.DialogResult = DialogResult.Cancel;
            this.Close();

            okcancalArgs = new OkCancalArgs();
            okcancalArgs.sender = this;
            this.OnCanceled(okcancalArgs);
            if (okcancalArgs.Handled)
            {
                return;
            }
        }

        private void treeView_Sheets_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // 如果只能选择1个表头的   一个选择了另一个就得取消
            if (this.OnlyOneTable)
            {
                List<TreeNode> lstTn = this.GetChekedNodes();
                if (e.Node.Checked)
                {
                    if (lstTn.Count > 0)
                    {
                        //全取消掉
                        for (int j = 0; j < lstTn.Count; j++)
                        {
                            TreeNode ctn = lstTn[j];
                            if (ctn == e.Node) continue;
                            ctn.Checked = false;
                        }
                    }
                }
            }
            if (e.Node.Checked)
            {
                for (int ii = 0; ii < e.Node.Nodes.Count; ii++)
                {
                    e.Node.Nodes[ii].Checked = true;
                }
            }
            else
            {
                this.UncheckNode(e.Node);
            }
        }
        /// <summary>
        /// Each parent uncheck here also raises AfterCheck, which walks up from that parent again.
        /// </summary>
        private void UncheckNode(System.Windows.Forms.TreeNode treeNode)//如果子节点取消选中，则所有父节点全部不选中
        {
            if (treeNode.Parent != null)
            {
                treeNode.Parent.Checked = false;
                UncheckNode(treeNode.Parent);
            }
        }
        /// <summary>
        /// An empty list is the only failure; the message tells the user to move sheets over with
        /// the Select button.
        /// </summary>
        private bool Check(out string mess)
        {
            mess = "";
            if (this.listView_Sheets.Items.Count == 0)
            {
                mess = "您至少应该选择一个表单到【已选表单】列表框\r\n" + "（提示：通过单击“选择->”按钮添加到右边的框中）";
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds a new SheetSet on every read, in list order, taking the ID from the hidden second
        /// column and the description from the first. An empty list returns a SheetSet with Sheets
        /// left unset.
        /// </summary>
        public SheetSet SelectedValue
        {
            get
            {
                SheetSet sheetSet = new SheetSet();
                if (this.listView_Sheets.Items.Count == 0)
                {
                    return sheetSet;
                }
                sheetSet.Sheets = new SheetSetTager[this.listView_Sheets.Items.Count];
                for (int ii = 0; ii < this.listView_Sheets.Items.Count; ii++)
                {
                    ListViewItem lvi = this.listView_Sheets.Items[ii];
                    string id = lvi.SubItems[1].Text;
                    string description = lvi.SubItems[0].Text;
                    sheetSet.Sheets[ii] = new SheetSetTager();
                    sheetSet.Sheets[ii].SheetID = id;
                    sheetSet.Sheets[ii].SheetDescription = description;
                }
                return sheetSet;
            }
        }
    }
}
