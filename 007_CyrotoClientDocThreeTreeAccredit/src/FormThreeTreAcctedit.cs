/*
 * A form that edits which nodes of three checkbox trees a user or role may access, stored as rows
 * in SYS_TREEAUTH. On load, the left tree of users and roles is filled, and so are the three
 * right-hand trees. Every node of those three trees is selected once before the tree is collapsed.
 * Picking a user, or switching tabs, reads that object's rows for the visible tab's tree and ticks
 * the nodes whose Value matches a stored LIKEAS. Save deletes all of the object's rows and
 * rewrites them from the ticks in all three trees, in one batch sent to the service.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.Doc.DataManage;
using Cyroto.Client.BizUIS;
using Cyroto.Services;

namespace Cyroto.Client.Doc.ThreeTreeAccredit
{
    public partial class FormThreeTreAcctedit : FormBase
    {
        private string str_TreeName = string.Empty;//授权时树的名称标记

        public FormThreeTreAcctedit()
        {
            TitleImageClass.TitleImage(this);
            InitializeComponent();
            // Docking to Fill lets the form take the whole area of any container it is placed in.
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal or a
        /// DataTable.Select filter; for example O'Neil becomes O''Neil. A null input stays null,
        /// and string concatenation then treats it as empty.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                // Needs a selected node in the user tree; with none selected, this dereference
                // throws and the catch below shows the message.
                Selection mySelection = (Selection)TreeUse.SelectedNode.Tag;
                string sUser = mySelection.Value;
                // Any TypeFlag other than @USER is stored as a role ("1"); only @USER nodes store
                // "0".
                string sIsRole = "1";
                if (mySelection.TypeFlag == "@USER")
                    sIsRole = "0";
                // The delete covers every tree name for this object, so all three trees are
                // rewritten on each save. Trees on tabs not currently shown are written with
                // whatever ticks they hold at that moment, because selecting a user refreshes only
                // the visible tab's tree.
                string Sql = "DELETE SYS_TREEAUTH WHERE AuthOBJ='" + SqlText(sUser) + "' \r\n ";
                object obj;

                // The delete and all inserts go to the service as one batch wrapped between Begin
                // Tran and Commit.
                Sql = "Begin Tran \r\n " + Sql;
                // Nodes[0] throws if a tree is empty; the catch reports it and nothing is sent.
                Sql += GetSql(TreePrjSort.Nodes[0], sUser, sIsRole, "ZLGL");
                Sql += GetSql(TreeSheet.Nodes[0], sUser, sIsRole, "SHEET");
                Sql += GetSql(TreeMode.Nodes[0], sUser, sIsRole, "MODE");
                Sql += "Commit";

                obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", Sql);
                // The service result is cast to int, and only 1 counts as success; a result that
                // is not an int throws, and the catch reports it.
                if ((int)obj != 1)
                {
                    FrameManager.ShowWarning("写数据错误!");
                    return;
                }
                FrameManager.ShowWarning("保存成功!");

            }
            catch (Exception Exp)
            {
                FrameManager.ShowWarning(Exp.Message);
            }
        }

        /// <summary>
        /// Walks in_Node's descendants depth-first, but not in_Node itself, and appends one INSERT
        /// per checked node. Unchecked nodes are still descended into, so a checked child under an
        /// unchecked parent is saved too. LIKEAS takes the node's Selection.Value, TreeTager its
        /// TypeFlag and TreeName the fixed tag passed in. Example: root, then A checked, then B
        /// unchecked under A, then C checked under B gives two rows, A first and then C.
        /// </summary>
        string GetSql(TreeNode in_Node, string sUser, string sIsRole, string Name)
        {
            string sSql = "";
            foreach (TreeNode Tnode in in_Node.Nodes)
            {
                if (Tnode.Checked)
                {
                    // The timestamp is the client's local time in the current culture's format,
                    // taken separately for each row.
                    string strDateTime = DateTime.Now.ToString();
                    string strValue = ((Selection)Tnode.Tag).Value;
                    // Each row gets a fresh GUID as its ID.
                    sSql += "Insert into SYS_TREEAUTH(ID,AuthOBJ,ISROLE,LIKEAS,SCTS,TreeName,TreeTager) Values ('" + Guid.NewGuid().ToString() + "','" + SqlText(sUser) + "','" + sIsRole + "','" + SqlText(strValue) + "','" + strDateTime + "','" + Name + "','" + SqlText(((Selection)Tnode.Tag).TypeFlag) + "') \r\n";
                }
                if (Tnode.Nodes.Count > 0)
                    sSql += GetSql(Tnode, sUser, sIsRole, Name);

            }

            return sSql;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
         
        private void FormThreeTreAcctedit_Load(object sender, EventArgs e)
        {
            BizUIS.BizUIS biz = new BizUIS.BizUIS();
            // The user tree is filled before the three authorisation trees; no user is selected
            // yet, so no ticks are shown until one is picked.
            biz.LoadTrees(this.TreeUse, "USERTREE");
            
            ThreeTreeLoad();
        }

        private void TreeUse_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                Selection mySelection = (Selection)e.Node.Tag;
                // The top node of the user tree stands for no user, so saving is disabled and no
                // rows are read.
                if (mySelection.TypeFlag == "@TOPNODE")
                {
                    btn_Save.Enabled = false;
                    return;
                }
                btn_Save.Enabled = true;

                string sUserName = mySelection.Value;
                string Sql = "";
                DataTable tbl = null;

                // Only the tree on the visible tab is refreshed here; the other two are refreshed
                // when their tab is selected, through tabControl_Selected.
                if ((tabControl.SelectedTab.Name == "tb_PrjSort"))
                {
                    Sql = "SELECT  *  FROM  SYS_TREEAUTH WHERE AuthOBJ='" + SqlText(sUserName) + "'and TREENAME = 'ZLGL'";
                    tbl = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql) as DataTable;
                    TreePrjSort.CollapseAll();
                    ShowRole(TreePrjSort.Nodes[0], tbl);
                }
                if ((tabControl.SelectedTab.Name == "tb_Mode"))
                {
                    Sql = "SELECT  *  FROM  SYS_TREEAUTH WHERE AuthOBJ='" + SqlText(sUserName) + "'and TREENAME = 'MODE'";
                    tbl = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql) as DataTable;
                    TreeMode.CollapseAll();
                    ShowRole(TreeMode.Nodes[0], tbl);
                }
                if ((tabControl.SelectedTab.Name == "tb_Sheet"))
                {
                    Sql = "SELECT  *  FROM  SYS_TREEAUTH WHERE AuthOBJ='" + SqlText(sUserName) + "'and TREENAME = 'SHEET'";
                    tbl = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql) as DataTable;
                    TreeSheet.CollapseAll();
                    ShowRole(TreeSheet.Nodes[0], tbl);
                }
            }
            catch (Exception Exp)
            {
                FrameManager.ShowWarning(Exp.Message);
            }


        }

        /// <summary>
        /// 根据表中值和TreeNode值比较，如果相同就勾选该节点
        /// </summary>
        /// <param name="in_Node"></param>
        /// <param name="tbl">权限表</param>
        void ShowRole(TreeNode in_Node, DataTable tbl)
        {
            try
            {
                // Every descendant is set, ticked or unticked, so ticks left over from the
                // previously chosen user are cleared. Each ticked node is also made the selected
                // node, so the last match in depth-first order ends up selected, and any
                // AfterSelect handler on that tree runs for each match.
                foreach (TreeNode Tnode in in_Node.Nodes)
                {
                    Selection node = (Selection)Tnode.Tag;
                    // A null tbl throws here and the catch reports it. Each recursive call has its
                    // own try, so a failure inside one subtree stops only that level's loop, and
                    // the parent level carries on.
                    if (tbl.Select("LIKEAS ='" + SqlText(node.Value) + "'").Length > 0)
                    {
                        Tnode.Checked = true;
                        Tnode.TreeView.SelectedNode = Tnode;
                    }
                    else
                    {
                        Tnode.Checked = false;
                    }
                    if (Tnode.Nodes.Count > 0)
                    {
                        ShowRole(Tnode, tbl);
                    }
                }
            }
            catch (Exception ex)
            {
                FrameManager.ShowWarning(ex.Message);
            }
        }

        /// <summary>
        /// Selects every node, parent before children, so any AfterSelect handler on the tree runs
        /// once for each node; it does not change any check.
        /// </summary>
        void LoadAllNode(TreeNode in_Node)
        {
            try
            {
                in_Node.TreeView.SelectedNode = in_Node;
                foreach (TreeNode Tnode in in_Node.Nodes)
                {
                    LoadAllNode(Tnode);
                }
            }
            catch (Exception Exp)
            {
                FrameManager.ShowWarning(Exp.Message);
            }
        }

        void ThreeTreeLoad()
        {
            //部位节点
            BizUIS.BizUIS biz = new BizUIS.BizUIS();
            biz.LoadTrees(TreePrjSort, "ZLGL");
            ExcuteInvoke exInvoke = new ExcuteInvoke();
            // The handler is attached before the selection walk below, so it runs for every node
            // of TreePrjSort during that walk; the other two trees get no such handler here.
            this.TreePrjSort.AfterSelect += new TreeViewEventHandler(exInvoke.treeView1_AfterSelect);
            if (TreePrjSort.Nodes.Count > 0)
            {
                LoadAllNode(TreePrjSort.Nodes[0]);
                TreePrjSort.CollapseAll();
                // After collapsing, the first visible node is selected again, which fires the
                // handler once more.
                TreePrjSort.SelectedNode = TreePrjSort.TopNode;
            }

            //模板
            Cyroto.Client.Doc.DataManage.RightTreeClass aRightTree = new RightTreeClass();
            aRightTree.GetRightTree(TreeMode);
            if (TreeMode.Nodes.Count > 0)
            {
                LoadAllNode(TreeMode.Nodes[0]);
            }
            TreeMode.CollapseAll();

            //表单
            Cyroto.Client.Doc.DataManage.SheetTreeClass aSheetTree = new SheetTreeClass();
            aSheetTree.GetSheetTree(TreeSheet);
            if (TreeSheet.Nodes.Count > 0)
            {
                LoadAllNode(TreeSheet.Nodes[0]);
            }
            TreeSheet.CollapseAll();
        }

        private void AUTHOBJ_Click(object sender, EventArgs e)
        {
            TreeView AUTHOBJ = sender as TreeView;
            //鼠标位置转换到TreeView的位置
            Point ClickPoint = AUTHOBJ.PointToClient(Control.MousePosition);   //鼠标位置值赋值Point类型的ClickPoint变量
            TreeNode CurrentNode = AUTHOBJ.GetNodeAt(ClickPoint);              //值传递给TreeNode类型的CurrentNode变量
            if (CurrentNode == null) return;

            CheckNodeAs(CurrentNode);
            //获得父节点
            TreeNode ParentNode = CurrentNode.Parent;

            //只要有一个子节点被勾选，父节点就勾选，否则取消勾选，逐级向上处理。
            while (ParentNode != null)
            {
                bool t_Flag = false; //是否是确认checked
                for (int i = 0; i < ParentNode.Nodes.Count; i++)
                {
                    if (ParentNode.Nodes[i].Checked)
                    {
                        t_Flag = true;
                        break;
                    }
                }
                ParentNode.Checked = t_Flag;
                ParentNode = ParentNode.Parent;
            }
        }

        /// <summary>
        /// Copies node's checked state to every descendant at every depth; the node itself is left
        /// unchanged.
        /// </summary>
        void CheckNodeAs(TreeNode node)
        {
            foreach (TreeNode Tnode in node.Nodes)
            {
                Tnode.Checked = node.Checked;
                CheckNodeAs(Tnode);
            }
        }
        /// <summary>
        /// 根据tab的Name显示不同的TreeNode 并设置用户的权限
        /// </summary>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            try
            {
                // Unlike TreeUse_AfterSelect, this guards against a missing selection or Tag,
                // since the tab can be switched before any user is picked.
                if (TreeUse.SelectedNode == null) return;
                if (TreeUse.SelectedNode.Tag == null) return;
                Selection mySelection = (Selection)TreeUse.SelectedNode.Tag;
                if (mySelection.TypeFlag == "@TOPNODE")
                {
                    btn_Save.Enabled = false;
                    return;
                }
                btn_Save.Enabled = true;
                string sUserName = mySelection.Value;
                string Sql = "";
                DataTable tbl = null;

                // Same per-tab query and refresh as in TreeUse_AfterSelect, keyed on the tab's
                // Name.
                if ((tabControl.SelectedTab.Name == "tb_PrjSort"))
                {
                    Sql = "SELECT  *  FROM  SYS_TREEAUTH WHERE AuthOBJ='" + SqlText(sUserName) + "'and TREENAME = 'ZLGL'";
                    tbl = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql) as DataTable;
                    TreePrjSort.CollapseAll();
                    ShowRole(TreePrjSort.Nodes[0], tbl);
                }
                if ((tabControl.SelectedTab.Name == "tb_Mode"))
                {
                    Sql = "SELECT  *  FROM  SYS_TREEAUTH WHERE AuthOBJ='" + SqlText(sUserName) + "'and TREENAME = 'MODE'";
                    tbl = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql) as DataTable;
                    TreeMode.CollapseAll();
                    ShowRole(TreeMode.Nodes[0], tbl);
                }
                if ((tabControl.SelectedTab.Name == "tb_Sheet"))
                {
                    Sql = "SELECT  *  FROM  SYS_TREEAUTH WHERE AuthOBJ='" + SqlText(sUserName) + "'and TREENAME = 'SHEET'";
                    tbl = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql) as DataTable;
                    TreeSheet.CollapseAll();
                    ShowRole(TreeSheet.Nodes[0], tbl);
                }
            }
            catch (Exception Exp)
            {
                FrameManager.ShowWarning(Exp.Message);
            }
        }

        /// <summary>
        /// Ticks every node below the visible tab's root; the root's own tick is not changed.
        /// </summary>
        private void btn_AllSel_Click(object sender, EventArgs e)
        {
            TreeNode In_Node = new TreeNode();
            if ((tabControl.SelectedTab.Name == "tb_PrjSort"))
            {
                In_Node = TreePrjSort.Nodes[0];
                LoadAllNodes(In_Node);

            }
            if ((tabControl.SelectedTab.Name == "tb_Mode"))
            {
                In_Node = TreeMode.Nodes[0];
                LoadAllNodes(In_Node);
            }
            if ((tabControl.SelectedTab.Name == "tb_Sheet"))
            {
                In_Node = TreeSheet.Nodes[0];
                LoadAllNodes(In_Node);
            }
        }

        /// <summary>
        /// Each child is ticked before the recursion selects it, and its own children are ticked
        /// only after that selection. As a result, children rebuilt by a selection handler are the
        /// ones that end up ticked.
        /// </summary>
        void LoadAllNodes(TreeNode in_Node)
        {
            try
            {
                in_Node.TreeView.SelectedNode = in_Node;
                foreach (TreeNode Tnode in in_Node.Nodes)
                {
                    Tnode.Checked = true;
                    LoadAllNodes(Tnode);
                }
            }
            catch (Exception Exp)
            {
                FrameManager.ShowWarning(Exp.Message);
            }
        }

        private void btn_AllUnSel_Click(object sender, EventArgs e)
        {
            TreeNode In_Node = new TreeNode();
            if ((tabControl.SelectedTab.Name == "tb_PrjSort"))
            {
                In_Node = TreePrjSort.Nodes[0];
                UnLoadAllNode(In_Node);
                
            }
            if ((tabControl.SelectedTab.Name == "tb_Mode"))
            { 
                In_Node = TreeMode.Nodes[0];
                UnLoadAllNode(In_Node);
            }
            if ((tabControl.SelectedTab.Name == "tb_Sheet"))
            { 
                In_Node = TreeSheet.Nodes[0];
                UnLoadAllNode(In_Node);
            }
        }

        /// <summary>
        /// Flips each descendant's tick at every depth: with A ticked and B unticked, A becomes
        /// unticked and B ticked. The root itself is not changed.
        /// </summary>
        void UnLoadAllNode(TreeNode in_Node)
        {
            try
            {
                //不选中节点：树在选中时重新载入下级，下级的勾选会丢失
                foreach (TreeNode Tnode in in_Node.Nodes)
                {
                    if (Tnode.Checked)
                    {
                        Tnode.Checked = false;
                    }
                    else
                    {
                        if (!Tnode.Checked)
                        {
                            Tnode.Checked = true;
                        } 
                    }
                    UnLoadAllNode(Tnode);
                }
            }
            catch (Exception Exp)
            {
                FrameManager.ShowWarning(Exp.Message);
            }
        }
    }
}
