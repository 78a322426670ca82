/*
 * Builds and lazily fills a WinForms tree of template resources, and lets users reorder templates
 * by dragging them. GetRightTree sets up the icons, a fixed root with public and private branches,
 * and the click handlers. Each later click clears the clicked node's children (except on the root)
 * and passes the node to every loader. The Selection stored in the node's Tag decides which loader
 * queries the service agent and adds children. Template nodes can be dragged; a drop reorders the
 * target's children or siblings in the tree, then writes the new DISPORDER values back through the
 * service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyroto.Client.BizUI;
using System.Windows.Forms;
using System.Drawing;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client.Doc.DataManage
{
    /// <summary> 
    /// 创建节点，添加事件响应
    /// </summary>
    public class RightTreeClass
    {
        /// <summary>
        /// Counts handler registrations so that repeated GetRightTree calls on the same instance
        /// attach AfterSelect and NodeMouseClick only once. Without it, each rebuild would add
        /// another pair, and every click would load the children again.
        /// </summary>
        private int NodeClickedTimes = 0;  //保证添加节点时间处理事件只会定义一次
        /// <summary>
        /// Backing field for AllowTemplateDrag. It is true by default and is read only when
        /// template nodes are loaded, so a change affects later loads only.
        /// </summary>
        private bool _AllowTemplateDrag = true;
       
        /// <summary>
        /// 创建节点
        /// </summary>
        /// <param name="RightTree">Tree对象</param>
        public void GetRightTree(TreeView RightTree)
        {
            // The order of the Add calls below sets the image indexes 0 to 6 that every node here
            // refers to: the branches use 5, the type nodes 3, template and project nodes 2 or
            // 0/1.
            ImageList imgListRight = new ImageList();
            imgListRight.ColorDepth = ColorDepth.Depth32Bit;
            imgListRight.ImageSize = new Size(16, 16);
            //章
            imgListRight.Images.Add(Cyroto.Client.Resources.IcoResource.card);
            //系统文件夹
            imgListRight.Images.Add(Cyroto.Client.Resources.IcoResource.sys);
            //用户文件夹
            imgListRight.Images.Add(Cyroto.Client.Resources.IcoResource.user);
            //模板
            imgListRight.Images.Add(Cyroto.Client.Resources.IcoResource.dll);
            //用户
            imgListRight.Images.Add(Cyroto.Client.Resources.IcoResource.man);
            //角色
            imgListRight.Images.Add(Cyroto.Client.Resources.IcoResource.server);
            //功能
            imgListRight.Images.Add(Cyroto.Client.Resources.IcoResource.cell);
            //加载图标
            RightTree.ImageList = imgListRight;
            // Clearing makes the method a full rebuild: calling it again drops every loaded child
            // and leaves only the root and its two branches.
            RightTree.Nodes.Clear();  //先清除所有节点

            //添加查询资源根节点
            TreeNode rootNode = new TreeNode("模板文件资源", 0, 0);
            // Each node's Tag carries a Selection whose TypeFlag names the node kind; the click
            // dispatcher and the drop handlers branch only on that flag. Value holds a fixed
            // negative code for each built-in node (-1 to -7), and TreeAuthRuntime compares it
            // against stored LIKEAS entries.
            Selection conditions = new Selection();
            conditions.TypeFlag = "@TOPNODE";
            conditions.Value = "-7";
            rootNode.Tag = conditions;
            RightTree.Nodes.Add(rootNode);

            if (NodeClickedTimes == 0)
            {
                RightTree.AfterSelect += new TreeViewEventHandler(RightTree_AfterSelect);
                RightTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(RightTree_NodeMouseClick);
                NodeClickedTimes ++;
            }
            
            
            //添加公共模板文件资源节点
            TreeNode PublicNode = new TreeNode("公共资源", 5, 5);
            Selection PublicConditions = new Selection();
            PublicConditions.TypeFlag = "@PUBLIC";
            PublicConditions.Description = "公共资源";
            PublicConditions.Value = "-1";
            PublicNode.Tag = PublicConditions;
            rootNode.Nodes.Add(PublicNode);
            

            //添加私有模板文件资源节点
            TreeNode PrivateNode = new TreeNode("私有资源", 5, 5);
            Selection PrivateConditions = new Selection();
            PrivateConditions.TypeFlag = "@PRIVATE";
            PrivateConditions.Description = "私有资源";
            PrivateConditions.Value = "-2";
            PrivateNode.Tag = PrivateConditions;
            rootNode.Nodes.Add(PrivateNode);
        }
        /// <summary>
        /// Routes keyboard or programmatic selection into the same loader as a mouse click by
        /// faking a single left click at the current cursor position; the shown click handler reads
        /// only e.Node.
        /// </summary>
        private void RightTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RightTree_NodeMouseClick(sender, new TreeNodeMouseClickEventArgs(e.Node, System.Windows.Forms.MouseButtons.Left, 1,
                System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y));

        }

        /// <summary>
        ///  消息响应函数，点击节点时调用。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        public virtual void RightTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Every loader below receives the same node and returns unless its TypeFlag matches,
            // so the clicked node's kind decides what fills it. @PUBLIC and @PRIVATE get their
            // template and file type nodes, @PUBLICMODE gets public templates, @PRIVATEMODE and
            // @PRIVATEFILE get projects, a project gets its contracts, and a contract gets its
            // templates.
            TreeNode node = e.Node;
            
            //非顶级节点点击后，先清除子节点再重新加载。
            Selection conditions = node.Tag as Selection;
            // Assumes every node's Tag holds a Selection. The root is not cleared, so clicking it
            // keeps its two fixed branches; any other node is emptied first, which makes each
            // click a reload instead of appending duplicates.
            if (conditions.TypeFlag != "@TOPNODE")
            {
                node.Nodes.Clear();  //先清除所有节点
            }
            
            
            RightTreeGetType(node);

            RightTreeAddMode(node);
            RightTreeAddFile(node);

            RightTreePrj(node);

            RightTreeAddPct(node);
            RightTreeAddPctMode(node);
            RightTreeAddPctFile(node);
            
        }

        /// <summary>
        /// 添加各评估资源的类别
        /// </summary>
        /// <param name="clickNode"></param>
        private void  RightTreeGetType(TreeNode clickNode)
        {
            //若为空有错
            if (clickNode == null) return;
            // Only the public and private branch nodes get children here. Each receives a template
            // node and a file node whose TypeFlag and Value differ by branch (-3/-4 public, -5/-6
            // private), so the later loaders can tell them apart.
            Selection selection = clickNode.Tag as Selection;
            if (selection == null) return;

            //若点击的节点不具备已添加的模式，则添加各评估资源的类别。
            TreeNode TypeNode;
            Selection TypeConditions;

            if (selection.TypeFlag == "@PUBLIC")
            {
                TypeNode = new TreeNode("模板", 3, 3);
                TypeConditions = new Selection();
                TypeConditions.TypeFlag = "@PUBLICMODE";
                TypeConditions.Description = "模板";
                TypeConditions.Value = "-3";
                TypeNode.Tag = TypeConditions;
                clickNode.Nodes.Add(TypeNode);

                TypeNode = new TreeNode("文件", 3, 3);
                TypeConditions = new Selection();
                TypeConditions.TypeFlag = "@PUBLICFILE";
                TypeConditions.Description = "文件";
                TypeConditions.Value = "-4";
                TypeNode.Tag = TypeConditions;
                clickNode.Nodes.Add(TypeNode);
            }
            else if (selection.TypeFlag == "@PRIVATE")
            {
                TypeNode = new TreeNode("模板", 3, 3);
                TypeConditions = new Selection();
                TypeConditions.TypeFlag = "@PRIVATEMODE";
                TypeConditions.Description = "模板";
                TypeConditions.Value = "-5";
                TypeNode.Tag = TypeConditions;
                clickNode.Nodes.Add(TypeNode);

                TypeNode = new TreeNode("文件", 3, 3);
                TypeConditions = new Selection();
                TypeConditions.TypeFlag = "@PRIVATEFILE";
                TypeConditions.Description = "文件";
                TypeConditions.Value = "-6";
                TypeNode.Tag = TypeConditions;
                clickNode.Nodes.Add(TypeNode);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// 加载公共评估资源的模式
        /// </summary>
        /// <param name="clickNode"></param>
        private void RightTreeAddMode(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection selection = clickNode.Tag as Selection;
            if (selection == null || selection.TypeFlag != "@PUBLICMODE") return;
             
            // SCDF = 1 selects the templates listed under the public branch; contract templates
            // are read with SCDF = 2 in RightTreeAddPctMode. Ordering by DISPORDER and then CODE
            // shows the order saved by drag-and-drop.
            string strSql = " select * from BIZ_CDR_PRJMODE where   SCDF = 1  order by DISPORDER,CODE";
            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", strSql) as DataTable;
            // Only a null table triggers the warning; an empty table just leaves the node with no
            // children.
            if (dt == null)
            {
                FrameManager.ShowWarning("您点击的模板节点没有下级节点，清查看模板表.");
                return;
            }
            //整理数据到节点。
            TreeNode node;
            Selection conditions;
            foreach (DataRow row in dt.Rows)
            {
                //整理数据到节点。
                node = new TreeNode(row["MODE"].ToString(), 2, 2);
                conditions = new Selection();
                conditions.TypeFlag = "@TEMPLET";
                conditions.ID = row["ID"].ToString();
                conditions.Value1 = row["SCST"].ToString();
                conditions.Value = row["CODE"].ToString();
                conditions.Code = row["CODE"].ToString();
                conditions.Text = row["PRJSORT"].ToString();
                conditions.Value2 = row["SCDL"].ToString();
                conditions.Value3 = row["DISPORDER"].ToString();
                conditions.Value4 = "false";
                conditions.Value5 = Convert.ToString(row["ViewType"]);
                conditions.Flag = "4";
                node.ForeColor = System.Drawing.Color.DarkBlue;
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                node.Tag = conditions;
                clickNode.Nodes.Add(node);
            }

            //加载拖放功能
            if (AllowTemplateDrag)
            {
                // Removing each handler before adding it keeps one subscription per event however
                // many times templates load. Removal with a delegate to the same method and
                // instance matches the earlier subscription, and does nothing when none exists.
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
            if (clickNode == null) return;
            Selection selection = clickNode.Tag as Selection;
            if (selection == null || selection.TypeFlag != "@PUBLICFILE") return;
        }


        /// <summary>
        /// 添加加各项目
        /// </summary>
        /// <param name="clickNode"></param>
        private void RightTreePrj(TreeNode clickNode)
        {
            // Runs for both the private template node and the private file node and lists every
            // project from BIZ_CDR_PRJITEM; the query has no filter, so both nodes show the same
            // project list.
            if (clickNode == null) return;
            Selection selection = clickNode.Tag as Selection;
            if (selection == null) return;
            if (selection.TypeFlag != "@PRIVATEMODE" && selection.TypeFlag != "@PRIVATEFILE") return;

            //取当前评估资源类别的下一级节点资源清单，并加以整理成节点。
            string strSql = "SELECT * FROM  BIZ_CDR_PRJITEM  ORDER BY CODE ";
            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", strSql) as DataTable;
            if (dt == null)
            {
                FrameManager.ShowWarning("该节点没有下级节点.");
                return;
            }
            //整理数据到节点。
            TreeNode node;
            Selection conditions;
            foreach (DataRow sort_row in dt.Rows)
            {
                //整理数据到节点。
                node = new TreeNode(sort_row["PRJNAME"].ToString(), 2, 2);
                conditions = new Selection();

                // Project nodes keep the project CODE in Code, which RightTreeAddPct uses as the
                // OFPRJ filter when the project is clicked. ImageIndex 0 and SelectedImageIndex 1
                // switch the icon when the node is selected.
                conditions.TypeFlag = "@PRIVATPRJ";
                conditions.ID = sort_row["ID"].ToString();
                conditions.Value1 = sort_row["SCST"].ToString();
                conditions.Text = sort_row["PRJNAME"].ToString();
                conditions.Value = sort_row["CODE"].ToString();
                conditions.Code = sort_row["CODE"].ToString();
                conditions.Value2 = sort_row["SCDL"].ToString();
                conditions.Value3 = sort_row["PRJNUM"].ToString();
                node.Tag = conditions;
                node.ForeColor = System.Drawing.Color.DarkBlue;

                node.ImageIndex = 0;
                node.SelectedImageIndex = 1;
                clickNode.Nodes.Add(node);
            }

        }

        private void RightTreeAddPct(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection selection = clickNode.Tag as Selection;
            if (selection == null) return;
            // Loads the contract rows of a clicked project. The project's Code is quote-escaped
            // into the OFPRJ filter, and rows come back sorted by CODE and then by the CTCTENGN
            // text used as the node label.
            if (selection.TypeFlag != "@PRIVATPRJ") return;

            //取当前评估资源类别的下一级节点资源清单，并加以整理成节点。
            string strSql = "SELECT * FROM  BIZ_MSP_SUBSCT WHERE OFPRJ = '" + EscapeSql(selection.Code) + "' ORDER BY CODE ,CTCTENGN";
            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", strSql) as DataTable;
            if (dt == null)
            {
                FrameManager.ShowWarning("该节点没有下级节点.");
                return;
            }

            //整理数据到节点。
            TreeNode node;
            Selection conditions;
            foreach (DataRow sort_row in dt.Rows)
            {
                //整理数据到节点。
                node = new TreeNode(sort_row["CTCTENGN"].ToString(), 2, 2);
                conditions = new Selection();

                // Contract nodes keep their own CODE in Code; RightTreeAddPctMode matches it
                // against CTNUM to find the contract's templates.
                conditions.TypeFlag = "@PRIVATPCT";
                conditions.ID = sort_row["ID"].ToString();
                conditions.Value1 = sort_row["SCST"].ToString();
                conditions.Text = sort_row["CTCTENGN"].ToString();
                conditions.Code = sort_row["CODE"].ToString();
                conditions.Value = sort_row["CODE"].ToString();
                conditions.Value2 = sort_row["SCDL"].ToString();
                conditions.Value3 = sort_row["CTCTNUM"].ToString();
                node.Tag = conditions;
                node.ForeColor = System.Drawing.Color.DarkBlue;
                node.ImageIndex = 0;
                node.SelectedImageIndex = 1;
                clickNode.Nodes.Add(node);
            }
        }

        private void RightTreeAddPctMode(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection selection = clickNode.Tag as Selection;
            if (selection == null || selection.TypeFlag != "@PRIVATPCT") return;

            // Assumes the contract node has a parent; templates load only when that parent is a
            // project node.
            TreeNode fatherNode = clickNode.Parent;
            Selection prjConditions = fatherNode.Tag as Selection;
            if (prjConditions == null || prjConditions.TypeFlag != "@PRIVATPRJ") return;

            //取当前合同节点的下一级节点资源清单，并加以整理成节点。
            string strSql = " select * from BIZ_CDR_PRJMODE where   SCDF = 2  and   CTNUM = '" + EscapeSql(selection.Code.ToString()) + "' order by DISPORDER , OFDEP , CODE";
            DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", strSql) as DataTable;
            if (dt == null)
            {
                FrameManager.ShowWarning("您点击的合同节点没有下级模板，清查看模板表.");
                return;
            }
            //整理数据到节点。
            TreeNode node;
            Selection conditions;
            foreach (DataRow row in dt.Rows)
            {
                //整理数据到节点。
                node = new TreeNode(row["MODE"].ToString(), 2, 2);
                conditions = new Selection();
                conditions.TypeFlag = "@TEMPLET";
                conditions.ID = row["ID"].ToString();
                conditions.Value1 = row["SCST"].ToString();
                conditions.Value = row["CODE"].ToString();
                conditions.Code = row["CODE"].ToString();
                conditions.Text = row["PRJSORT"].ToString();
                conditions.Value2 = row["SCDL"].ToString();
                conditions.Value3 = row["DISPORDER"].ToString();
                conditions.Value4 = "false";
                conditions.Value5 = Convert.ToString(row["ViewType"]);
                // Same node layout as the public templates, so both kinds share the drag and
                // reorder handlers; only Flag differs (5 here).
                conditions.Flag = "5";
                node.ForeColor = System.Drawing.Color.DarkBlue;
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                node.Tag = conditions;
                clickNode.Nodes.Add(node);
            }

            //加载拖放功能
            if (AllowTemplateDrag)
            {
                clickNode.TreeView.AllowDrop = true;

                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter -= new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop -= new DragEventHandler(TreeViewLeft_DragDrop);

                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter += new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop += new DragEventHandler(TreeViewLeft_DragDrop);
            }
        }

        private void RightTreeAddPctFile(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection selection = clickNode.Tag as Selection;
            if (selection == null || selection.TypeFlag != "@PRIVATPCT") return;

            TreeNode fatherNode = clickNode.Parent;
            Selection prjConditions = fatherNode.Tag as Selection;
            if (prjConditions == null || prjConditions.TypeFlag != "@PRIVATEFILE") return;

        }

        /// <summary>
        /// 设置附件是否允许拖放，默认允许
        /// </summary>
        public bool AllowTemplateDrag
        {
            get
            {
                return _AllowTemplateDrag;
            }
            // Checked only when template nodes are loaded; turning it off later leaves the drag
            // handlers already attached in place.
            set
            {
                _AllowTemplateDrag = value;
            }
        }

        private void TreeViewLeft_DragDrop(object sender, DragEventArgs e)
        {    
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                System.Drawing.Point pt;
                TreeNode DestinationNode;
                TreeNode NewNode;

                pt = ((TreeView)sender).PointToClient(new System.Drawing.Point(e.X, e.Y));
                DestinationNode = ((TreeView)sender).GetNodeAt(pt);
                NewNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (DestinationNode == null)
                {
                    return ;
                }
                if (DestinationNode.TreeView==NewNode.TreeView )
                {
                    object oTag = DestinationNode.Tag;
                    if (oTag == null)
                    {
                        return;
                    }
                    // Direct cast: a Tag that is not a Selection throws InvalidCastException here.
                    Selection conditions = (Selection)oTag;
                    if (conditions.TypeFlag == "@PRJSORT")
                    {
                        SetNewNodeIndexInSortNode(DestinationNode, NewNode);
                    }
                    if (conditions.TypeFlag == "@TEMPLET")
                    {
                        SetNewNodeIndexInModeNode(DestinationNode, NewNode);
                    }
                }
            }
        }

        /// <summary>
        /// Moves NewNode to the end of DestinationNode's children and saves the new order. The
        /// original is removed after cloning, so the tree holds one copy. Each child's row then
        /// gets a DISPORDER equal to its position and a PRJSORT equal to the target's Code.
        /// Example: a target with children A and B plus dragged X gives A=0, B=1, X=2, and X's
        /// PRJSORT becomes the target's code.
        /// </summary>
        public virtual void SetNewNodeIndexInSortNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            object oTag = DestinationNode.Tag;
            if (oTag == null)
            {
                return;
            }

            Selection conditions = (Selection)oTag;
            if (conditions.TypeFlag != "@PRJSORT")
            {
                return;
            }
            TreeNode CloneNode = (TreeNode)NewNode.Clone();
            DestinationNode.Nodes.Add(CloneNode);
            string IDCloned = ((Selection)CloneNode.Tag).ID;
            NewNode.Remove();

            Selection conditionsFather = (Selection)DestinationNode.Tag;
            string codeFather = conditionsFather.Code;

            // The moved row is also selected by ID, because its stored PRJSORT still holds the old
            // sort and would not match the first condition.
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { 
                "SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJMODE WHERE PRJSORT = '" + EscapeSql(codeFather) + "' OR ID = '" + EscapeSql(IDCloned) + "'" }) as DataSet;

            int i;
            for (i = 0; i < DestinationNode.Nodes.Count; i++)
            {
                TreeNode node = DestinationNode.Nodes[i];
                Selection selection = (Selection)node.Tag;
                string id = selection.ID;
                // Children without a fetched row are skipped. DataTable.Select takes a filter
                // expression evaluated in memory, not SQL sent to the server.
                DataRow[] rows = ds.Tables[0].Select("ID = '" + id + "'");
                if (rows.Length > 0)
                {
                    rows[0]["DISPORDER"] = i;
                    rows[0]["PRJSORT"] = codeFather;
                }
            }

            // Any result other than "1" shows a warning, but the tree keeps the moved node either
            // way.
            object oResult = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (oResult.ToString() != "1")
            {
                FrameManager.ShowWarning("保存不成功！");
            }

           
        }

        /// <summary>
        /// Reorders templates: the dragged node is cloned, inserted just before the drop target
        /// within the target's parent, and selected, and then the original is removed. Dropping a
        /// node on itself is ignored.
        /// </summary>
        public virtual void SetNewNodeIndexInModeNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            object oTag = DestinationNode.Tag;
            if (oTag == null)
            {
                return ;
            }

            Selection conditionsTop = (Selection)oTag;
            if (conditionsTop.TypeFlag != "@TEMPLET" || DestinationNode == NewNode)
            {
                return;
            }
            int indexDestination = 0;
            int i;
            // Linear search for the target's index among its siblings; assumes the target has a
            // parent.
            for (i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    indexDestination = i;
                    break;
                }
            }
            // Example: siblings A, B, C with C dropped on A gives index 0. Inserting the clone
            // gives C', A, B, C; removing C leaves C', A, B, which is saved as DISPORDER 0, 1, 2.
            TreeNode CloneNode = (TreeNode)NewNode.Clone();
            DestinationNode.Parent.Nodes.Insert(indexDestination, CloneNode);
            CloneNode.TreeView.SelectedNode = CloneNode;
            string IDCloned = ((Selection)CloneNode.Tag).ID;
            NewNode.Remove();

            // The IN list holds the clone's ID and then every sibling's ID, so the clone's ID
            // appears twice, which the IN match tolerates. Only DISPORDER is written afterwards;
            // PRJSORT stays as stored, unlike a drop on a sort node.
            string ids = "'" + EscapeSql(IDCloned) + "'";
            foreach (TreeNode sibling in DestinationNode.Parent.Nodes)
            {
                ids += ",'" + EscapeSql(((Selection)sibling.Tag).ID) + "'";
            }

            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { 
                "SELECT ID ,DISPORDER ,PRJSORT FROM BIZ_CDR_PRJMODE WHERE ID IN (" + ids + ")" }) as DataSet;

            for (i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode node = DestinationNode.Parent.Nodes[i];
                Selection selection = (Selection)node.Tag;
                string id = selection.ID;
                DataRow[] rows = ds.Tables[0].Select("ID = '" + id + "'");
                if (rows.Length > 0)
                {
                    rows[0]["DISPORDER"] = i;
                }
            }

            object oResult = Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
            if (oResult.ToString() != "1")
            {
                FrameManager.ShowWarning("保存不成功！");
            }

           
        }

        /// <summary>
        /// Any drag over the tree is accepted as a move; the filtering happens on drop.
        /// </summary>
        private void TreeViewLeft_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }
        private void TreeViewLeft_ItemDrag(System.Object sender, ItemDragEventArgs e)
        {
            //进行拖放的是一个树节点
            TreeNode node = e.Item as TreeNode;
            object oTag = node.Tag;
            if (oTag == null)
            {
                return ;
            }

            Selection conditions = (Selection)oTag;
            if (conditions.TypeFlag != "@TEMPLET")
            {
                return;
            }

            if (node.TreeView != null)
            {
               
                    //将引发目标控件的DragEnter和DragDrop事件    
                    node.TreeView.DoDragDrop(e.Item,
                    DragDropEffects.Move );
                string strDoc = conditions.Value3;
            }

        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal. A null value comes
        /// back as null, which string concatenation turns into an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
       
    }
}
