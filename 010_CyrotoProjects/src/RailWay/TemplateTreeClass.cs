/*
 * Builds and maintains a TreeView of report templates that loads its children lazily. GetRightTree
 * creates the fixed root, public and private nodes and hooks AfterSelect. Every later selection
 * runs RightTree_NodeMouseClick, which passes the node through a chain of loaders; each loader
 * acts only on one TypeFlag of the node's Selection tag. The loaders query the database through
 * Services.Agent, add child nodes keyed by row ID, prune stale children, and report the nodes they
 * created through TreeNodesAddedRemoved. Template loaders also wire drag-and-drop, and the drop
 * handlers move a template node and write the siblings' new DISPORDER and PRJSORT back to
 * BIZ_CDR_PRJMODE.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Services;
using Cyroto.Common.Encoder;
using System.Data;

using Cyroto.Client;


using System.Drawing;
using Cyroto.Common.ContextCache;

using Cyroto.Client.Resources;
using Cyroto.Client.NewBizUIS;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 右边树的具体操作
    /// 模板树列树 记得加Yqun_Interfaces.dll、Cyroto.Client.dll、
    /// Cyroto.Client.BizUIS.dll、IS.DNS.WinUI.DataExpress.Editors.dll、Cyroto.Client.DicBrowser.dll
    /// </summary>
    public class TemplateTreeClass
    {
        /// <summary>
        /// Raised with a dictionary of the nodes a loading pass created, keyed by their Value or
        /// row ID, so a listener can index or decorate them; the root build reports its three fixed
        /// nodes with the key strings -7, -1 and -2.
        /// </summary>
        public event BizUIS.TreeNodesAddedRemovedHandler TreeNodesAddedRemoved;

        /// <summary>
        /// The null check lets every loader raise the event even when nobody has subscribed.
        /// </summary>
        public void OnTreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
            if (TreeNodesAddedRemoved != null)
            {
                TreeNodesAddedRemoved(NodesArgs);
            }
        }


        /// <summary>
        /// Set to 1 after the first GetRightTree call, so rebuilding the tree on the same instance
        /// does not attach a second AfterSelect handler that would run every load twice.
        /// </summary>
        private int NodeClickedTimes = 0;

        /// <summary>
        /// When true, selecting a node keeps its existing children, and the loaders only add
        /// missing nodes and prune stale ones. When false, which is the default, each selection
        /// clears the children and rebuilds them.
        /// </summary>
        public bool NoDelete
        {
            set
            {
                _NoDelete = value;
            }
            get
            {
                return _NoDelete;
            }
        }
        bool _NoDelete = false;

        //  1)	最原始生成右边树函数GetRightTree(System.Windows.Forms.TreeView RightTree)  方向     
        //  2)	最原始选中节点执行函数RightTree_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)   方向     
        //  3)	获取业务类型RightTreeGetType(System.Windows.Forms.TreeNode clickNode)     方向     

        /// <summary>
        /// 抓取模板树 根据标记调用合同树函数 
        /// </summary>
        /// <param name="RightTree"></param>
        /// <returns></returns>
        public void GetRightTree(TreeView RightTree)
        {
            // Later code picks icons by position: 0 for the root and for unselected project and
            // contract nodes, 1 for a selected project or contract, 2 for templates, 3 for the
            // template and file folders, and 5 for the public and private nodes.
            ImageList ImageList1 = new ImageList();
            ImageList1.ColorDepth = ColorDepth.Depth32Bit;
            ImageList1.ImageSize = new Size(16, 16);
            ImageList1.Images.Add(IcoResource.card);
            ImageList1.Images.Add(IcoResource.sys);
            ImageList1.Images.Add(IcoResource.user);
            ImageList1.Images.Add(IcoResource.dll);
            ImageList1.Images.Add(IcoResource.man);
            ImageList1.Images.Add(IcoResource.server);
            ImageList1.Images.Add(IcoResource.cell);

            RightTree.ImageList = ImageList1;
            // Clearing first makes GetRightTree a full rebuild, so every child loaded by earlier
            // selections is discarded.
            RightTree.Nodes.Clear();

            // 记录所有树节点 
            Dictionary<String, TreeNode> Nodes = new Dictionary<String, TreeNode>();

            // 再添加模板的树节点信息
            TreeNode newtreeNode = new TreeNode("模板文件资源", 0, 0);
            Selection sel = new Selection();
            sel.TypeFlag = "@TOPNODE";
            sel.Value = "-7";
            newtreeNode.Tag = sel;
            RightTree.Nodes.Add(newtreeNode);
            Nodes.Add("-7", newtreeNode);

            // The AfterSelect subscription is the only entry point for lazy loading; nothing below
            // runs until a node is selected.
            if (NodeClickedTimes == 0)
            {
                RightTree.AfterSelect += new TreeViewEventHandler(RightTree_AfterSelect);
                NodeClickedTimes++;
            }

            TreeNode newtreeNode_Pub;
            // 添加公共树节点信息
            newtreeNode_Pub = new TreeNode("公共资源", 5, 5);
            Selection sel_Pub = new Selection();
            sel_Pub.TypeFlag = "@PUBLIC";
            sel_Pub.Description = "公共资源";
            sel_Pub.Value = "-1";
            newtreeNode_Pub.Tag = sel_Pub;
            // The Name doubles as the key for TreeNodeCollection.ContainsKey and Find lookups.
            newtreeNode_Pub.Name = "@PUBLIC";
            newtreeNode.Nodes.Add(newtreeNode_Pub);
            Nodes.Add("-1", newtreeNode_Pub);

            // 添加私用树节点信息
            newtreeNode_Pub = new TreeNode("私有资源", 5, 5);
            sel_Pub = new Selection();
            sel_Pub.TypeFlag = "@PRIVATE";
            sel_Pub.Description = "私有资源";
            sel_Pub.Value = "-2";
            newtreeNode_Pub.Tag = sel_Pub;
            newtreeNode_Pub.Name = "@PRIVATE";
            newtreeNode.Nodes.Add(newtreeNode_Pub);
            Nodes.Add("-2", newtreeNode_Pub);

            // 触发节点创建事件
            NodeLoadedEventArgs NodesArgs = new NodeLoadedEventArgs();
            // At this point newtreeNode_Pub refers to the private node, which is already attached
            // under the root in RightTree, so the event reports RightTree.
            NodesArgs.Tree = newtreeNode_Pub.TreeView;
            NodesArgs.NodesAddedRemovedType = BizUIS.TreeNodesAddedRemovedType.NodesAdded;
            NodesArgs.Nodes = Nodes;
            OnTreeNodesAddedRemoved(NodesArgs);
        }

        private void RightTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Every selection change, whether by mouse or keyboard, is turned into a single left
            // click at the current screen cursor position so that the same load chain runs. The
            // base chain reads only e.Node, so the coordinates do not affect it.
            RightTree_NodeMouseClick(sender, new TreeNodeMouseClickEventArgs(e.Node, MouseButtons.Left, 1, Control.MousePosition.X, Control.MousePosition.Y));
        }

        /// <summary>
        /// Clears the node's children where allowed, then calls every loader in a fixed order. The
        /// TypeFlag checks inside the loaders split the work, so for a given node only its own
        /// loader goes past the early return. Being virtual, an override can replace or extend this
        /// chain.
        /// </summary>
        public virtual void RightTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode clickNode = e.Node;
            Selection selected = clickNode.Tag as Selection;
            // 判断是否顶级结点
            if (selected.TypeFlag != "@TOPNODE")
            {
                // Without NoDelete, every selection reloads the children from scratch. The root is
                // never cleared, so selecting it keeps the public and private nodes.
                if (!NoDelete)
                    clickNode.Nodes.Clear();
            }

            //处理公共和私有资源
            RightTreeGetType(clickNode);

            //处理模板
            RightTreeAddMode(clickNode);

            //处理文件模板
            RightTreeAddFile(clickNode);

            // 处理项目
            RightTreePrj(clickNode);

            // 处理合同
            RightTreeAddPct(clickNode);

            //添加合同中的模板
            RightTreeAddPctMode(clickNode);

            //添加合同中文件模板
            RightTreeAddPctFile(clickNode);
        }

        /// <summary>
        /// Creates the two fixed folders under the public node (-3 templates, -4 files) or under
        /// the private node (-5 templates, -6 files). Each folder's Name equals its Value, so
        /// ContainsKey finds a folder that NoDelete kept and it is not added twice. Only folders
        /// actually added go into the event dictionary.
        /// </summary>
        private void RightTreeGetType(TreeNode clickNode)
        {
            if (clickNode == null)
                return;

            Selection selected = clickNode.Tag as Selection;
            if (selected == null)
                return;
            if (selected.TypeFlag == "@PUBLIC")
            {
                Dictionary<String, TreeNode> Nodes = new Dictionary<String, TreeNode>();

                TreeNode newtreeNode;
                // 添加模板
                newtreeNode = new TreeNode("模板", 3, 3);
                Selection sel = new Selection();
                // @PUBLICMODE is the flag that RightTreeAddMode answers to.
                sel.TypeFlag = "@PUBLICMODE";
                sel.Description = "模板";
                sel.ID = "341D2DB1-63D3-4e9a-85A9-AD69DCF9A34C";
                sel.Value = "-3";
                newtreeNode.Tag = sel;
                newtreeNode.Name = "-3";
                if (!clickNode.Nodes.ContainsKey("-3"))
                {
                    clickNode.Nodes.Add(newtreeNode);
                    Nodes.Add("-3", newtreeNode);
                }

                // 添加文件
                newtreeNode = new TreeNode("文件", 3, 3);
                sel = new Selection();
                sel.TypeFlag = "@PUBLICFILE";
                sel.Description = "文件";
                sel.Value = "-4";
                sel.ID = "AE9406BF-7C58-4fcd-927E-8E8209FC3863";
                newtreeNode.Tag = sel;
                newtreeNode.Name = "-4";
                if (!clickNode.Nodes.ContainsKey("-4"))
                {
                    clickNode.Nodes.Add(newtreeNode);
                    Nodes.Add("-4", newtreeNode);
                }

                // 触发节点创建事件
                NodeLoadedEventArgs NodesArgs = new NodeLoadedEventArgs();
                NodesArgs.Tree = clickNode.TreeView;
                NodesArgs.NodesAddedRemovedType = BizUIS.TreeNodesAddedRemovedType.NodesAdded;
                NodesArgs.Nodes = Nodes;
                OnTreeNodesAddedRemoved(NodesArgs);
            }
            else if (selected.TypeFlag == "@PRIVATE")
            {
                // 记录所有树节点 
                Dictionary<String, TreeNode> Nodes = new Dictionary<String, TreeNode>();

                TreeNode newtreeNode;
                // 添加模板
                newtreeNode = new TreeNode("模板", 3, 3);
                Selection sel = new Selection();
                // @PRIVATEMODE and @PRIVATEFILE are both answered by RightTreePrj, so each private
                // folder lists projects rather than templates.
                sel.TypeFlag = "@PRIVATEMODE";
                sel.Description = "模板";
                sel.Value = "-5";
                sel.ID = "CCCDCA73-7424-405b-8DB7-7607C53ECB26";
                newtreeNode.Tag = sel;
                newtreeNode.Name = "-5";
                if (!clickNode.Nodes.ContainsKey("-5"))
                {
                    clickNode.Nodes.Add(newtreeNode);
                    Nodes.Add("-5", newtreeNode);
                }

                // 添加文件
                newtreeNode = new TreeNode("文件", 3, 3);
                sel = new Selection();
                sel.TypeFlag = "@PRIVATEFILE";
                sel.Description = "文件";
                sel.Value = "-6";
                sel.ID = "13621CE7-0CB3-465a-893B-CD048D0387FA";
                newtreeNode.Tag = sel;
                newtreeNode.Name = "-6";
                if (!clickNode.Nodes.ContainsKey("-6"))
                {
                    clickNode.Nodes.Add(newtreeNode);
                    Nodes.Add("-6", newtreeNode);
                }

                // 触发节点创建事件
                NodeLoadedEventArgs NodesArgs = new NodeLoadedEventArgs();
                NodesArgs.Tree = clickNode.TreeView;
                NodesArgs.NodesAddedRemovedType = BizUIS.TreeNodesAddedRemovedType.NodesAdded;
                NodesArgs.Nodes = Nodes;
                OnTreeNodesAddedRemoved(NodesArgs);
            }
        }

        private void RightTreeAddMode(TreeNode clickNode)
        {
            if (clickNode == null)
                return;
            Selection selected = clickNode.Tag as Selection;
            if (selected == null)
                return;
            if (selected.TypeFlag != "@PUBLICMODE")
                return;

            string sql = " select * from BIZ_CDR_PRJMODE where   SCDF = 1  order by DISPORDER,CODE";
            // CallService returns an object; anything that is not a DataTable becomes null through
            // the as cast and reaches the warning below.
            DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            // Only a null result stops here. An empty table passes through and adds nothing.
            if (dt == null)
            {
                MessageBoxs.ShowWarningMessage("您点击的模板节点没有下级节点，清查看模板表.");
                return;
            }
            Dictionary<String, TreeNode> Nodes = new Dictionary<String, TreeNode>();
            List<String> NewNodes = new List<string>();
            String modetypeflag = "@TEMPLET";
            // Each row becomes a node whose Name is the row ID. Every ID goes into NewNodes even
            // when its node already exists, because NewNodes is the set of IDs the pruning loop
            // keeps.
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode newtreeNode = new TreeNode(dr["MODE"].ToString(), 2, 2);
                string CODE = dr["ID"].ToString();
                newtreeNode.Name = CODE;
                NewNodes.Add(CODE);
                // An existing node is left as it is, so its Selection keeps the values read when
                // it was first created.
                if (clickNode.Nodes.ContainsKey(CODE))
                    continue;
                Selection sel = new Selection();
                sel.TypeFlag = "@TEMPLET";
                // modetypeflag already holds the template flag, so the pruning loop below also
                // works when every row was already present.
                modetypeflag = sel.TypeFlag;
                sel.ID = dr["ID"].ToString();
                // Value1 holds SHEETID, Text holds PRJSORT, Value2 holds SCDL and Value3 holds the
                // DISPORDER read at load time; a later drag saves a new order to the database but
                // does not update Value3.
                sel.Value1 = dr["SHEETID"].ToString();
                sel.Value = dr["CODE"].ToString();
                sel.Code = dr["CODE"].ToString();
                sel.Text = dr["PRJSORT"].ToString();
                sel.Value2 = dr["SCDL"].ToString();
                sel.Value3 = dr["DISPORDER"].ToString();
                sel.Value4 = "false";//是否入库
                sel.Value5 = Convert.ToString(dr["ViewType"]);//视图类型
                sel.Flag = "4"; //4公共，5私有
                newtreeNode.ForeColor = Color.DarkBlue;
                newtreeNode.ImageIndex = 2;
                newtreeNode.SelectedImageIndex = 2;
                newtreeNode.Tag = sel;
                clickNode.Nodes.Add(newtreeNode);
                Nodes.Add(CODE, newtreeNode);
            }
            // 触发节点创建事件
            NodeLoadedEventArgs NodesArgs = new NodeLoadedEventArgs();
            // The dictionary holds only the nodes created in this pass, keyed by row ID.
            NodesArgs.Tree = clickNode.TreeView;
            NodesArgs.NodesAddedRemovedType = BizUIS.TreeNodesAddedRemovedType.NodesAdded;
            NodesArgs.Nodes = Nodes;
            OnTreeNodesAddedRemoved(NodesArgs);

            // Walks backwards so that removing a child does not shift the indices still to be
            // visited. A child is removed only if its ID was not returned and it carries the
            // template flag; other kinds of children are left alone. Example: children A, B and C
            // with a query returning A and C removes only B.
            for (int i = clickNode.Nodes.Count - 1; i >= 0; i--)
            {
                string CODE = clickNode.Nodes[i].Name;

                if (NewNodes.Contains(CODE))
                    continue;
                Selection sel = clickNode.Nodes[i].Tag as Selection;
                if (sel == null)
                    continue;
                if (sel.TypeFlag != modetypeflag)
                {
                    continue;
                }
                clickNode.Nodes[i].Remove();
            }
            // Each handler is removed before it is added. Removing a delegate that is not attached
            // does nothing, so the tree ends up with exactly one copy of each handler however
            // often template nodes are loaded, and one drop is processed once.
            if (AllowTemplateDrag)
            {
                //拖拽排序功能
                clickNode.TreeView.AllowDrop = true;
                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter -= new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop -= new DragEventHandler(TreeViewLeft_DragDrop);
                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter += new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop += new DragEventHandler(TreeViewLeft_DragDrop);
            }

        }

        private void RightTreeAddFile(TreeNode clickNode)
        {
            if (clickNode == null)
                return;
            Selection selected = clickNode.Tag as Selection;
            if (selected == null)
                return;
            if (selected.TypeFlag != "@PUBLICFILE")
                return;
        }

        /// <summary>
        /// Both private folders list the same full set of projects from BIZ_CDR_PRJITEM ordered by
        /// CODE. The add, notify and prune steps are the same as in the template loader.
        /// </summary>
        private void RightTreePrj(TreeNode clickNode)
        {
            if (clickNode == null)
                return;

            Selection selected = clickNode.Tag as Selection;
            if (selected == null)
                return;
            if (selected.TypeFlag != "@PRIVATEMODE" && selected.TypeFlag != "@PRIVATEFILE")
                return;
            string sql = "SELECT * FROM  BIZ_CDR_PRJITEM  ORDER BY CODE ";
            DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            if (dt == null)
            {
                MessageBoxs.ShowWarningMessage("该节点没有下级节点.");
                return;
            }
            // 记录所有树节点 
            Dictionary<String, TreeNode> Nodes = new Dictionary<String, TreeNode>();
            List<String> NewNodes = new List<string>();

            // 判断所有子节点是否需要新加树
            String prjtypeflag = "@PRIVATPRJ";
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode newtreeNode = new TreeNode(dr["PRJNAME"].ToString(), 2, 2);
                string CODE = dr["ID"].ToString();
                newtreeNode.Name = CODE;
                NewNodes.Add(CODE);
                if (clickNode.Nodes.ContainsKey(CODE))
                    continue;

                Selection sel = new Selection();
                // @PRIVATPRJ is the flag that RightTreeAddPct answers to and that
                // RightTreeAddPctMode expects on a contract's parent.
                sel.TypeFlag = "@PRIVATPRJ";
                prjtypeflag = sel.TypeFlag;
                sel.ID = dr["ID"].ToString();
                sel.Value1 = dr["SCST"].ToString();
                sel.Text = dr["PRJNAME"].ToString();
                sel.Value = dr["CODE"].ToString(); // 主键【不能等于code，后续add子节点的时候必需赋值value为项目code，作为查询合同条件】
                sel.Code = dr["CODE"].ToString();
                sel.Value2 = dr["SCDL"].ToString();
                sel.Value3 = dr["PRJNUM"].ToString();
                newtreeNode.Tag = sel;
                newtreeNode.ForeColor = Color.DarkBlue; ;
                // Project and contract nodes show image 0 and switch to image 1 while selected.
                newtreeNode.ImageIndex = 0;
                newtreeNode.SelectedImageIndex = 1;
                clickNode.Nodes.Add(newtreeNode);
                Nodes.Add(CODE, newtreeNode);
            }
            // 触发节点创建事件
            NodeLoadedEventArgs NodesArgs = new NodeLoadedEventArgs();
            NodesArgs.Tree = clickNode.TreeView;
            NodesArgs.NodesAddedRemovedType = BizUIS.TreeNodesAddedRemovedType.NodesAdded;
            NodesArgs.Nodes = Nodes;
            OnTreeNodesAddedRemoved(NodesArgs);
            // 判断是否已经存在的子节点中哪些项目结点是已经删除了的(目前项目树和合同树只能查看到本人名下所有项目树和合同树，因此本人在这边刷新后如果其他人刚刚建立新的项目树或合同树，无法
            // 第一时间看到)
            for (int i = clickNode.Nodes.Count - 1; i >= 0; i--)
            {
                string CODE = clickNode.Nodes[i].Name;

                if (NewNodes.Contains(CODE))
                    continue;
                Selection sel = clickNode.Nodes[i].Tag as Selection;
                if (sel == null)
                    continue;
                if (sel.TypeFlag != prjtypeflag)
                {
                    continue;
                }
                clickNode.Nodes[i].Remove();
            }

        }

        /// <summary>
        /// Lists the contracts of the selected project, using the project's Code as the OFPRJ
        /// filter. Doubling single quotes keeps the code inside the SQL string literal, and a null
        /// Code is turned into an empty string before the Replace call.
        /// </summary>
        private void RightTreeAddPct(TreeNode clickNode)
        {
            if (clickNode == null)
                return;

            Selection selected = clickNode.Tag as Selection;
            if (selected == null)
                return;

            if (selected.TypeFlag != "@PRIVATPRJ")
                return;

            // 获取合同数据
            string sql = "SELECT * FROM  BIZ_MSP_SUBSCT WHERE OFPRJ = '" + (selected.Code ?? "").Replace("'", "''") + "' ORDER BY CODE ,CTCTENGN";
            DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;


            if (dt == null)
            {
                MessageBoxs.ShowWarningMessage("该节点没有下级节点.");
                return;
            }

            // 记录所有树节点 
            Dictionary<String, TreeNode> Nodes = new Dictionary<String, TreeNode>();
            List<String> NewNodes = new List<string>();
            String prjtypeflag = "@PRIVATPCT";

            // 判断所有子节点是否需要新加树
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode newtreeNode = new TreeNode(dr["CTCTENGN"].ToString(), 2, 2);
                string CODE = dr["ID"].ToString();
                newtreeNode.Name = CODE;
                NewNodes.Add(CODE);
                if (clickNode.Nodes.ContainsKey(CODE))
                    continue;

                Selection sel = new Selection();
                // @PRIVATPCT marks the contract nodes that RightTreeAddPctMode fills with
                // templates.
                sel.TypeFlag = "@PRIVATPCT";
                prjtypeflag = sel.TypeFlag;
                sel.ID = dr["ID"].ToString();
                sel.Value1 = dr["SCST"].ToString();
                sel.Text = dr["CTCTENGN"].ToString();
                //合同code
                sel.Code = dr["CODE"].ToString();
                // Code and Value both hold the contract CODE, and the template query in
                // RightTreeAddPctMode filters on Code.
                sel.Value = dr["CODE"].ToString(); // 主键
                sel.Value2 = dr["SCDL"].ToString();
                sel.Value3 = dr["CTCTNUM"].ToString();
                newtreeNode.Tag = sel;
                newtreeNode.ForeColor = Color.DarkBlue; ;
                newtreeNode.ImageIndex = 0;
                newtreeNode.SelectedImageIndex = 1;
                clickNode.Nodes.Add(newtreeNode);
                Nodes.Add(CODE, newtreeNode);
            }
            // 触发节点创建事件
            NodeLoadedEventArgs NodesArgs = new NodeLoadedEventArgs();
            NodesArgs.Tree = clickNode.TreeView;
            NodesArgs.NodesAddedRemovedType = BizUIS.TreeNodesAddedRemovedType.NodesAdded;
            NodesArgs.Nodes = Nodes;
            OnTreeNodesAddedRemoved(NodesArgs);
            // 判断是否已经存在的子节点中哪些合同结点是已经删除了的(目前项目树和合同树只能查看到本人名下所有项目树和合同树，因此本人在这边刷新后如果其他人刚刚建立新的项目树或合同树，无法
            // 第一时间看到)
            for (int i = clickNode.Nodes.Count - 1; i >= 0; i--)
            {
                string CODE = clickNode.Nodes[i].Name;

                if (NewNodes.Contains(CODE))
                    continue;
                Selection sel = clickNode.Nodes[i].Tag as Selection;
                if (sel == null)
                    continue;
                if (sel.TypeFlag != prjtypeflag)
                {
                    continue;
                }
                clickNode.Nodes[i].Remove();
            }
        }



        //添加合同中的模板

        private void RightTreeAddPctMode(TreeNode clickNode)
        {
            // Runs only for a contract node whose parent is a project node. It loads that
            // contract's private templates and otherwise follows RightTreeAddMode step by step,
            // including the pruning and the drag wiring.
            if (clickNode == null)
                return;
            Selection selected = clickNode.Tag as Selection;
            if (selected == null)
                return;
            if (selected.TypeFlag != "@PRIVATPCT")
                return;

            // Contract nodes are created only under project nodes, so Parent is the owning project
            // here.
            TreeNode clicknode = clickNode.Parent;

            Selection selected1 = clicknode.Tag as Selection;

            if (selected1 == null)
                return;
            if (selected1.TypeFlag != "@PRIVATPRJ")
                return;


            // Rows with SCDF = 2 and CTNUM equal to the contract Code are the contract's
            // templates. They are ordered by DISPORDER first so that the drag-saved order shows,
            // then by OFDEP and CODE. Quotes in the code are doubled to stay inside the literal.
            string sql = " select * from BIZ_CDR_PRJMODE where   SCDF = 2  and   CTNUM = '" + selected.Code.ToString().Replace("'", "''") + "' order by DISPORDER , OFDEP , CODE";
            DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            if (dt == null)
            {
                MessageBoxs.ShowWarningMessage("您点击的合同节点没有下级模板，清查看模板表.");
                return;
            }
            Dictionary<String, TreeNode> Nodes = new Dictionary<String, TreeNode>();
            List<String> NewNodes = new List<string>();

            String modetypeflag = "@TEMPLET";
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode newtreeNode = new TreeNode(dr["MODE"].ToString(), 2, 2);
                string CODE = dr["ID"].ToString();
                newtreeNode.Name = CODE;
                NewNodes.Add(CODE);
                if (clickNode.Nodes.ContainsKey(CODE))
                    continue;
                Selection sel = new Selection();
                sel.TypeFlag = "@TEMPLET";
                modetypeflag = sel.TypeFlag;
                sel.ID = dr["ID"].ToString();
                sel.Value1 = dr["SHEETID"].ToString();
                sel.Value = dr["CODE"].ToString();
                sel.Code = dr["CODE"].ToString();
                sel.Text = dr["PRJSORT"].ToString();
                sel.Value2 = dr["SCDL"].ToString();
                sel.Value3 = dr["DISPORDER"].ToString();
                sel.Value4 = "false";//是否入库
                sel.Value5 = Convert.ToString(dr["ViewType"]);//视图类型
                // Flag is stored in the Selection tag, and nothing in the drag code reads it.
                sel.Flag = "5"; //4公共，5私有
                newtreeNode.ForeColor = Color.DarkBlue;
                newtreeNode.ImageIndex = 2;
                newtreeNode.SelectedImageIndex = 2;
                newtreeNode.Tag = sel;
                clickNode.Nodes.Add(newtreeNode);
                Nodes.Add(CODE, newtreeNode);
            }
            // 触发节点创建事件
            NodeLoadedEventArgs NodesArgs = new NodeLoadedEventArgs();
            NodesArgs.Tree = clickNode.TreeView;
            NodesArgs.NodesAddedRemovedType = BizUIS.TreeNodesAddedRemovedType.NodesAdded;
            NodesArgs.Nodes = Nodes;
            OnTreeNodesAddedRemoved(NodesArgs);

            for (int i = clickNode.Nodes.Count - 1; i >= 0; i--)
            {
                string CODE = clickNode.Nodes[i].Name;

                if (NewNodes.Contains(CODE))
                    continue;
                Selection sel = clickNode.Nodes[i].Tag as Selection;
                if (sel == null)
                    continue;
                if (sel.TypeFlag != modetypeflag)
                {
                    continue;
                }
                clickNode.Nodes[i].Remove();
            }

            if (AllowTemplateDrag)
            {
                //拖拽排序功能
                clickNode.TreeView.AllowDrop = true;
                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter -= new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop -= new DragEventHandler(TreeViewLeft_DragDrop);
                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter += new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop += new DragEventHandler(TreeViewLeft_DragDrop);
            }

        }



        //添加模板中的文件

        private void RightTreeAddPctFile(TreeNode clickNode)
        {
            if (clickNode == null)
                return;
            Selection selected = clickNode.Tag as Selection;
            if (selected == null)
                return;
            if (selected.TypeFlag != "@PRIVATPCT")
                return;
            TreeNode clicknode = clickNode.Parent;

            Selection selected1 = clicknode.Tag as Selection;

            if (selected1 == null)
                return;
            if (selected1.TypeFlag != "@PRIVATEFILE")
                return;
        }
        #region 拖拽排序

        /// <summary>
        /// 拖拽排序
        /// </summary>
        public bool AllowTemplateDrag
        {
            set
            {
                _AllowTemplateDrag = value;
            }
            get
            {
                return _AllowTemplateDrag;
            }
        }
        /// <summary>
        /// Defaults to true and is read each time a template folder or contract is loaded. Setting
        /// it to false stops new wiring but does not detach handlers that are already attached.
        /// </summary>
        bool _AllowTemplateDrag = true;
        /// <summary>
        /// Only a dragged TreeNode is accepted. DoDragDrop in TreeViewLeft_ItemDrag wraps the node
        /// in a data object under its full type name, which is the format tested here.
        /// </summary>
        private void TreeViewLeft_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode oTreeNode;
                // DragEventArgs X and Y are screen coordinates, so they are converted to client
                // coordinates before GetNodeAt; a drop on empty space finds no node and does
                // nothing.
                Point p = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode TargetNode = ((TreeView)sender).GetNodeAt(p);
                oTreeNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (TargetNode == null)
                {
                    return;
                }
                // Only moves inside the same tree are handled; a node dragged from another
                // TreeView is ignored.
                if (TargetNode.TreeView == oTreeNode.TreeView)
                {
                    object TargetTag;
                    TargetTag = TargetNode.Tag;
                    if (TargetTag == null)
                    {
                        return;
                    }
                    Selection selected = (Selection)TargetTag;
                    // Dropping on a @PRJSORT node moves the template into that node as its last
                    // child, and dropping on a template places it just before that template. Any
                    // other target leaves the tree unchanged.
                    if (selected.TypeFlag == "@PRJSORT")
                    {
                        SetNewNodeIndexInSortNode(TargetNode, oTreeNode);
                    }

                    if (selected.TypeFlag == "@TEMPLET")
                    {
                        SetNewNodeIndexInModeNode(TargetNode, oTreeNode);
                    }
                }
            }
        }

        /// <summary>
        /// 工序拖动时需要修改PRJSORT值为其父节点Code
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewNodeIndexInSortNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            // Moves the dragged template under DestinationNode and renumbers all of that node's
            // children. The clone is added before the original is removed, so the node is never
            // missing from the tree.
            object objtag = DestinationNode.Tag;
            if (objtag == null)
            {
                return;
            }
            Selection TargetSel = (Selection)objtag;
            if (TargetSel.TypeFlag != "@PRJSORT")
            {
                return;
            }
            // Clone also copies the child nodes of the dragged node, and the clone is the node
            // that stays in the tree.
            TreeNode NewTreeNode = (TreeNode)NewNode.Clone();
            DestinationNode.Nodes.Add(NewTreeNode);
            string ID = ((Selection)NewTreeNode.Tag).ID;
            NewNode.Remove();

            Selection DestinationSel = (Selection)DestinationNode.Tag;
            string PRJSORT = DestinationSel.Code;
            // Reads every row whose PRJSORT equals the destination Code, plus the dragged row by
            // ID, because that row may still carry its old PRJSORT and would otherwise be missing
            // from the update.
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJMODE WHERE PRJSORT = '" + (PRJSORT ?? "").Replace("'", "''") + "' OR ID = '" + (ID ?? "").Replace("'", "''") + "'" }) as DataSet;
            // DISPORDER becomes the child's position in the tree, and PRJSORT becomes the
            // destination Code. Example: destination children A and B plus the dropped C give A =
            // 0, B = 1 and C = 2, and C's PRJSORT changes to the destination Code. A child without
            // a matching row is skipped.
            for (int i = 0; i < DestinationNode.Nodes.Count; i++)
            {
                TreeNode tmpNode = DestinationNode.Nodes[i];
                Selection tmpSel = (Selection)tmpNode.Tag;
                string tmpID = tmpSel.ID;
                DataRow[] drs = ds.Tables[0].Select("ID = '" + tmpID + "'");
                if (drs.Length > 0)
                {
                    drs[0]["DISPORDER"] = i;
                    drs[0]["PRJSORT"] = PRJSORT;
                }
            }
            // Update returning 1 counts as success. Any other answer only shows the warning, and
            // the node is not moved back in the tree.
            object obj = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (obj.ToString() != "1")
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
                return;
            }
        }

        /// <summary>
        /// 模板拖动时需要修改PRJSORT值为Node的父节点父节点Code
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewNodeIndexInModeNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            // Moves the dragged template in front of DestinationNode among its siblings, renumbers
            // every sibling, and writes the Code of their common parent, where it has one, into
            // PRJSORT.
            object objtag = DestinationNode.Tag;
            if (objtag == null)
            {
                return;
            }
            Selection TargetSel = (Selection)objtag;
            if (TargetSel.TypeFlag != "@TEMPLET")
            {
                return;
            }
            if (DestinationNode == NewNode)
            {
                return;
            }

            // nIndex is the target's position before the insert. Inserting at that index pushes
            // the target one place down, so the dragged node lands directly above it.
            int nIndex = 0;
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    nIndex = i;
                    break;
                }
            }

            // Example: with siblings A, B, C, D and D dropped on B, nIndex is 1 and the clone goes
            // to index 1, giving A, D', B, C, D; removing the original leaves A, D', B, C.
            // Dragging A onto C gives nIndex 2 and, after the removal, B, A', C, D.
            TreeNode NewTreeNode = (TreeNode)NewNode.Clone();
            DestinationNode.Parent.Nodes.Insert(nIndex, NewTreeNode);

            //设置选定拖拽到的结点
            NewTreeNode.TreeView.SelectedNode = NewTreeNode;

            // Setting SelectedNode above raises AfterSelect, so RightTree_NodeMouseClick runs for
            // the moved node before the database is updated. No loader handles @TEMPLET, but
            // without NoDelete the node's children are cleared.
            string ID = ((Selection)NewTreeNode.Tag).ID;
            NewNode.Remove();

            // PRJSORT is taken from the parent of the target template, which is the contract node
            // that holds the reordered siblings. The public template folder has no Code: its rows
            // are the public ones (SCDF = 1, as RightTreeAddMode reads them) and keep their PRJSORT.
            // A contract's rows are the ones RightTreeAddPctMode reads (SCDF = 2 and CTNUM the
            // contract's Code); the dragged row is read by ID as well, since it may come from
            // another folder.
            Selection DestinationSel = (Selection)DestinationNode.Parent.Tag;
            string PRJSORT = DestinationSel.Code;
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "SELECT ID ,DISPORDER ,PRJSORT ,SCDF ,CTNUM FROM BIZ_CDR_PRJMODE WHERE " + (string.IsNullOrEmpty(PRJSORT) ? "SCDF = 1" : "SCDF = 2 AND CTNUM = '" + PRJSORT.Replace("'", "''") + "'") + " OR ID = '" + (ID ?? "").Replace("'", "''") + "'" }) as DataSet;
            // Numbers the siblings by their new positions; for A, D, B, C the rows get DISPORDER
            // 0, 1, 2 and 3 and, under a contract, all get the parent's Code as PRJSORT and CTNUM.
            // SCDF is set too, so a template dropped from another folder stays in this one.
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode tmpNode = DestinationNode.Parent.Nodes[i];
                Selection tmpSel = (Selection)tmpNode.Tag;
                string tmpID = tmpSel.ID;
                DataRow[] drs = ds.Tables[0].Select("ID = '" + tmpID + "'");
                if (drs.Length > 0)
                {
                    drs[0]["DISPORDER"] = i;
                    drs[0]["SCDF"] = string.IsNullOrEmpty(PRJSORT) ? "1" : "2";
                    if (!string.IsNullOrEmpty(PRJSORT)) { drs[0]["PRJSORT"] = PRJSORT; drs[0]["CTNUM"] = PRJSORT; }
                }
            }
            // As in the sort-node move, a result other than 1 only shows the warning, and the
            // reordered tree stays as it is.
            object obj = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (obj.ToString() != "1")
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
                return;
            }
        }
        /// <summary>
        /// 拖拽进入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeViewLeft_DragEnter(object sender, DragEventArgs e)
        {
            // If no effect is set, the drop is refused and DragDrop never fires. Every drag
            // entering the tree is offered as a move, and DragDrop filters what it accepts.
            e.Effect = DragDropEffects.Move;
        }
        /// <summary>
        /// 拖拽开始执行的方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeViewLeft_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only template nodes can start a drag, so DragDrop always receives a template.
            // DoDragDrop blocks until the drop ends, so the move and the save finish before this
            // handler returns.
            TreeNode tn = e.Item as TreeNode;
            object tag = tn.Tag;
            if (tag == null)
            {
                return;
            }
            Selection sel = (Selection)tag;
            if (sel.TypeFlag != "@TEMPLET")
            {
                return;
            }

            if (tn.TreeView != null)
            {
                tn.TreeView.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }
        #endregion

    }
}
