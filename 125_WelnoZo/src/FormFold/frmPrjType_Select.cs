/*
 * Lets the user check work breakdown items in a tree loaded under TopCode from the "GCHF"
 * category. A node may be checked only if its Selection code is at least CanCheck_CodeLen
 * characters long. BeforeCheck cancels changes on shorter-coded nodes, and DoCanCheck colours them
 * grey. AfterCheck passes each change down to every descendant and up through the ancestors,
 * guarded by updateTreeNode, while ListNode collects the nodes checked along the way. OK stores
 * the tree control itself in Result_TV and hides the form, so the caller reads the check states
 * from the tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelnoZo.baseForm;

namespace WelnoZo.FormFold
{
    public partial class frmPrjType_Select : frmBase
    {
        /// <summary>
        /// 勾选项
        /// <param name="All">所有项</param>
        /// <param name="Top">顶层项</param>
        /// <param name="TLJB">铁路类别</param>
        /// <param name="Special">专业项</param>
        /// <param name="Unit">分部可勾选</param>
        /// <param name="Dept">种类可勾选</param>
        /// <param name="Item">项目可勾选</param>
        /// </summary>
        protected enum Begin_CodeLen : int
        {
            /// <summary>
            /// Each value is a code length, rising by 4 per level. All, at -1, is below every
            /// length, so with it every tagged node passes CanCheck.
            /// </summary>
            All = -1,
            Top = 0,
            TLJB = 4,
            Special = 8,
            Unit = 12,
            Dept = 16,
            Item = 20
        }

        protected System.Windows.Forms.Button btnCancel;
        protected System.Windows.Forms.Button btnOK;
        protected System.Windows.Forms.Button btnModify;
        protected System.Windows.Forms.TreeView tvMain;

        /// <summary>
        /// Assigned only in btnOK_Click, so it stays null until OK is pressed.
        /// </summary>
        private System.Windows.Forms.TreeView _Result_TV;
        //构建列表
        protected System.Collections.Generic.List<System.Windows.Forms.TreeNode> ListNode = new System.Collections.Generic.List<System.Windows.Forms.TreeNode>(); 
        /// <summary>
        /// Stays true while AfterCheck passes a change along the tree, so the Checked assignments
        /// made during that pass do not start another one.
        /// </summary>
        private bool updateTreeNode = false;
        public System.Windows.Forms.TreeView Result_TV
        {
            get { return _Result_TV; }
            set { _Result_TV = value; }
        }

        //约束
        protected virtual Begin_CodeLen CanCheck_CodeLen
        {
            // With the default of 4, nodes with codes shorter than 4 characters, such as a top
            // level with length 0, are grey and fixed, and longer codes can be checked.
            get { return Begin_CodeLen.TLJB; }
        }
        /// <summary>
        /// Only the constructor that takes a code sets this.
        /// </summary>
        protected string TopCode;

        /// <summary>
        /// 构造选择专业
        /// </summary>
        public frmPrjType_Select()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 构造选择专业
        /// </summary>
        public frmPrjType_Select(string in_Code)
        {
            InitializeComponent();
            TopCode = in_Code;
        }
        
        /// <summary>
        /// forms加载
        /// </summary>
        private void frmPrjType_Select_Load(object sender, EventArgs e)
        {
            try
            {
                // With no top code, the Load handler loads no tree.
                if (String.IsNullOrEmpty(TopCode))
                    return;
                Cyroto.Client.BizUIS.BizUIS dsyUIs = new Cyroto.Client.BizUIS.BizUIS();
                // Only the branch under TopCode is loaded.
                dsyUIs.LoadTreesByTopCode(tvMain, "GCHF", TopCode);
                // Colouring starts at the first root. If no nodes are loaded, the index throws, a
                // warning is shown and AfterSelect is never attached.
                DoCanCheck(tvMain.Nodes[0]);                
                tvMain.AfterSelect+=new TreeViewEventHandler(tvMain_AfterSelect);
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// 维护工程划分
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            try
            {
                FormFold.frmPrjType dlg = new frmPrjType();
                dlg.ShowDialog();
                Cyroto.Client.BizUIS.BizUIS dsyUIs = new Cyroto.Client.BizUIS.BizUIS();
                // The tree is cleared before reloading so that the entries changed in the
                // maintenance dialog replace the old ones rather than being added to them.
                tvMain.Nodes.Clear();
                dsyUIs.LoadTreesByTopCode(tvMain, "GCHF", TopCode);
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// 设置子节点选中状态
        /// </summary>
        /// <param name="nd">要设置的节点</param>
        /// <param name="check">选中状态</param>
        private void SetChildNodeCheck(TreeNode nd, bool check)
        {
            try
            {
                // Each assignment raises BeforeCheck and AfterCheck, then the same state is pushed
                // depth-first to every descendant.
                nd.Checked = check;
                foreach (TreeNode one in nd.Nodes)
                {
                    SetChildNodeCheck(one, check);
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
 
        }

        /// <summary>
        /// 设置父节点选中状态
        /// </summary>
        /// <param name="nd">被选中的节点</param>
        /// <param name="Checked">选中状态</param>
        private void SetParentNodeCheck(TreeNode nd, bool Checked)
        {
            try
            {
                nd.Checked = Checked;
                // The flag stays true only if every sibling, including nd, is checked. For
                // example, with two of three siblings checked the parent is unchecked, and that
                // result is passed on up the tree.
                bool check = true;
                if (nd.Parent == null)
                    return;
                foreach (TreeNode one in nd.Parent.Nodes)
                {
                    if (!one.Checked)
                    {
                        check = false;
                        break;
                    }
                }
                SetParentNodeCheck(nd.Parent, check);
                // Runs after the upward pass, so a checked category ends as the only checked
                // branch among its siblings.
                SetRailwayTypeCheck(nd);
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
 
        }

        /// <summary>
        /// 设置铁路类别的单选决勾选效果
        /// </summary>
        /// <param name="nd"></param>
        private void SetRailwayTypeCheck(TreeNode nd)
        {
            try
            {
                if (nd.Parent == null)
                    return;
                // Only nodes whose parent is a root, that is, the railway category level, get the
                // single-choice behaviour.
                if (nd.Parent.Parent != null)
                    return;
                if (!nd.Checked)        //如果节点未选中，则不进行单选处理
                    return;

                Cyroto.Client.Selection nd_select = (Cyroto.Client.Selection)nd.Tag;
                Cyroto.Client.Selection temp_select;
                foreach (TreeNode one in nd.Parent.Nodes)
                {
                    temp_select = (Cyroto.Client.Selection)one.Tag;
                    // Siblings are matched by Selection ID rather than by node reference.
                    if (temp_select.ID == nd_select.ID)
                    {
                        continue;
                    }
                    else
                    {
                        // Every other category is unchecked together with its whole subtree.
                        one.Checked = false;
                        foreach (TreeNode one2 in one.Nodes)
                        {
                            SetChildNodeCheck(one2, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        ///  判断是否为最小工程划分节点
        /// </summary>
        protected virtual bool NodeTagCodeLength(TreeNode node)
        {
            if (node != null)
            {                
                Cyroto.Client.Selection select = (Cyroto.Client.Selection)node.Tag;
                // This needs an exact match, unlike the >= test in CanCheck, so with All (-1) no
                // node matches.
                if (select.Code.Length == (int)CanCheck_CodeLen)
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

 
        /// <summary>
        /// 处理两节点属性的关系
        /// </summary>
        private void tvMain_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (updateTreeNode)
                return;
            // The flag goes up before any Checked assignment, because each assignment raises
            // AfterCheck again.
            updateTreeNode = true;//设置标识位
            if (e.Node != null)
            {
                if (!CanCheck(e.Node))
                {
                    return;
                }
                try
                {
                    //处理子节点
                    TreeNodeChild(e.Node, e.Node.Checked);
                    TreeNodeParent(e.Node, e.Node.Checked);
                }
                finally
                {
                    updateTreeNode = false;
                }
            }
        }

        /// <summary>
        /// 处理父节点
        /// </summary>
        protected void TreeNodeParent(TreeNode ATreeNode, bool AChecked)
        {
            // A root's Parent is null, which ends the upward recursion.
            if (ATreeNode == null) return;
            //先设置本节点   
            ATreeNode.Checked = AChecked;
            //如果是选中，则处理父节点
            if (AChecked)
            {
                // Each ancestor passed on the way up is added at most once here.
                if (!ListNode.Contains(ATreeNode))
                {
                    ListNode.Add(ATreeNode);
                }
                // Programmatic assignments still raise BeforeCheck, so an ancestor that fails
                // CanCheck keeps its state while the walk goes on above it.
                TreeNodeParent(ATreeNode.Parent, AChecked);
            }
            else//不是选中
            {//检查兄弟节点是否有选中，如果有则不处理，如果没有则取消父节点
                // Unchecking moves up only while the parent is checked and no sibling is still
                // checked. For example, with children A and B of a checked P, unchecking A while B
                // is checked leaves P checked. Unchecking B next removes B from ListNode and
                // unchecks P.
                if (ATreeNode.Parent != null && ATreeNode.Parent.Checked)//父节点一定要是选中的
                {
                    //检查兄弟节点中是否有选中的
                    foreach (TreeNode One in ATreeNode.Parent.Nodes)
                        if (One.Checked) //有兄弟节点则直接退出
                            return;
                    //释放父节点
                    if (ListNode.Contains(ATreeNode))
                    {
                        ListNode.Remove(ATreeNode);
                    }
                    TreeNodeParent(ATreeNode.Parent, AChecked);
                }
            }
        }
        /// <summary>
        /// 处理子节点
        /// </summary>
        /// <param name="ATreeNode"></param>
        protected void TreeNodeChild(TreeNode ATreeNode, bool AChecked)
        {
            if (ATreeNode == null) return;
            // The new state is applied to this node and then, depth-first, to all of its
            // descendants.
            ATreeNode.Checked = AChecked;
            if (AChecked)
            {
                ListNode.Add(ATreeNode);
            }
            else
            {
                ListNode.Remove(ATreeNode);
            }
            foreach (TreeNode nd in ATreeNode.Nodes)
            {
                TreeNodeChild(nd, AChecked);

                if (AChecked)
                {
                    ListNode.Add(nd);
                }
                else
                {
                    ListNode.Remove(nd);
                }
            }
        }
        /// <summary>
         /// 确定按钮执行操作
         /// </summary>
         private void btnOK_Click(object sender, EventArgs e)
         {
             try
             {
                 // This stores a reference to the live control, not a copy, so later changes to
                 // the tree show through Result_TV.
                 Result_TV = tvMain;
                 // DialogResult ends the dialog (under Mono, hiding a dialog opened from another
                 // dialog leaves that one disabled); the caller reads the checks through Result_TV.
                 this.DialogResult = DialogResult.OK;
             }
             catch (Exception ex)
             {
                 MessageEx.WaringMsg(ex.Message);
             }
         }

        /// <summary>
        /// 做是否可选标志
        /// </summary>
        /// <param name="node"></param>
        protected virtual void DoCanCheck(TreeNode node)
        {
            try
            {
                // Colours are applied only when the tree shows checkboxes.
                if (!node.TreeView.CheckBoxes) return;
                // A checkable node turns black and descending stops there, so the colours in its
                // subtree stay as they were.
                if (CanCheck(node))
                {
                    node.ForeColor = Color.Black;
                    return;
                }
                else
                {
                    node.ForeColor = Color.Gray;
                }
                // Only grey nodes pass the walk on to their children.
                foreach (TreeNode one in node.Nodes)
                {
                    DoCanCheck(one);
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }

        }
        /// <summary>
        /// 获得节点是否可选
        /// </summary>
        /// <param name="node"></param>
        protected virtual bool CanCheck(TreeNode node)
        {
            bool Result = false;
            try
            {
                if (node.Tag == null) return false;
                Cyroto.Client.Selection itemTag = (Cyroto.Client.Selection)node.Tag;
                // For example, with CanCheck_CodeLen at 8, a code of 8 or 12 characters passes and
                // one of 4 does not.
                Result = (itemTag.Code.Length >= Convert.ToInt32((Int32)CanCheck_CodeLen));

                return Result;
            }
            catch (Exception ex)
            {

                MessageEx.WaringMsg(ex.Message);
                return Result;
            }
        }
        /// <summary>
        /// 是否处理这个节点进行选中与取消
        /// </summary>
 
        protected virtual void tvMain_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (!CanCheck(e.Node))
                {
                    // Cancelling blocks both user clicks and programmatic Checked assignments on
                    // nodes that fail CanCheck.
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
 
        }
        /// <summary>
        /// 处理节点激活的变色处理
        /// </summary>
        protected virtual void tvMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The selected node and its grey descendants are coloured again. This handler is
                // attached only after the tree loads in the Load handler.
                DoCanCheck(e.Node);
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}
