/*
 * Builds and lazily fills a WinForms tree of form resources. GetSheetTree creates the fixed root,
 * public and private nodes and hooks AfterSelect once. Each later selection clears the node's
 * children unless NoDelete is set, then runs every loader in turn. Each loader acts only when the
 * node's Selection.TypeFlag matches its level: it queries a table through Agent.CallService, adds
 * nodes keyed by row ID, raises TreeNodesAddedRemoved with the new nodes and prunes stale children
 * of its own type. Template nodes can be dragged within the tree; a drop re-inserts a clone and
 * writes DISPORDER, PRJSORT and the group columns back through Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Cyroto.Common;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using static Cyroto.Client.BizUIS.BizUIS;
using Cyroto.Client.Resources;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// The class keeps no TreeView field; the tree comes in through GetSheetTree and is reached
    /// later through node.TreeView or the event sender.
    /// </summary>
    public class SheetTreeClass
    {  

        /// <summary>
        /// Raised after each batch of nodes is built, with the tree, a dictionary from key to the
        /// nodes just added, and a type telling subscribers how to treat those nodes.
        /// </summary>
        public event TreeNodesAddedRemovedHandler TreeNodesAddedRemoved;
       
        public void OnTreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
            // The null check lets the class raise the event when nothing is subscribed without
            // throwing.
            if (TreeNodesAddedRemoved != null)
            { 
                // 事件处理委托
                TreeNodesAddedRemoved(NodesArgs);
            }
        }

  
        /// <summary>
        /// Only the step from 0 to 1 matters: it makes a rebuild through GetSheetTree skip
        /// re-subscribing AfterSelect, so each selection loads once. The counter belongs to the
        /// instance, not to a tree.
        /// </summary>
        private int NodeClickedTimes = 0;

        /// <summary>
        /// When true, selecting a node keeps its children; the loaders then add only rows whose ID
        /// is not already a child key, and prune only children of their own TypeFlag.
        /// </summary>
        private bool _NoDelete = false;
        /// <summary>
        /// 生成新表格时 禁止删除节点
        /// </summary>
        public bool NoDelete
        {
            get { return _NoDelete; }
            set { _NoDelete = value; }
        }

        /// <summary>
        /// 加载资源树
        /// </summary>
        /// <param name="SheetTree"></param>
        public void GetSheetTree(TreeView SheetTree)
        {
            //创建图标列表
            ImageList Img = new ImageList();
            // 32-bit depth keeps the icons' alpha channel at 16x16.
            Img.ColorDepth = ColorDepth.Depth32Bit;
            Img.ImageSize = new Size(16, 16);
            // The order of these Add calls fixes the image indexes used below: 0 is the root and a
            // closed project, 1 a selected project, 2 a template, 3 a form or file group node, and
            // 5 the public and private nodes.
            Img.Images.Add(IcoResource.card);
            Img.Images.Add(IcoResource.sys);
            Img.Images.Add(IcoResource.user);
            Img.Images.Add(IcoResource.dll);
            Img.Images.Add(IcoResource.man);
            Img.Images.Add(IcoResource.server);
            Img.Images.Add(IcoResource.cell);
            SheetTree.ImageList = Img;

            // Clearing first lets a second call rebuild the tree instead of adding a second root.
            SheetTree.Nodes.Clear();   
            //创建节点集合
            Dictionary<string, TreeNode> Dic = new Dictionary<string, TreeNode>();

            List<string> listRight = new List<string>();

            // The root is flagged @TOPNODE, and SheetTree_NodeMouseClick never clears a @TOPNODE's
            // children, so selecting the root keeps the public and private nodes built here.
            TreeNode node = new TreeNode("表单文件资源", 0, 0);
            Selection sel = new Selection();
            sel.TypeFlag = "@TOPNODE";
            sel.Value = "-7";
            sel.Value = "A46C771A-3A1C-4289-A8ED-D29F3EB5BCE0";
            node.Tag = sel;
            SheetTree.Nodes.Add(node);   
         
            // The fixed nodes use the string keys "-1" to "-7", each once, so Dic.Add on this
            // fresh dictionary never meets a duplicate.
            Dic.Add("-7", node);
            // Subscribing only on the first call stops repeated rebuilds from stacking handlers
            // that would load each selection several times.
            if (NodeClickedTimes == 0)
            {
                SheetTree.AfterSelect += new TreeViewEventHandler(SheetTree_AfterSelect);
                NodeClickedTimes++;
            }


            //公共资源节点
            node = new TreeNode("公共资源", 5, 5);
            sel = new Selection();
            sel.TypeFlag = "@SHEETPUBLIC";
            sel.Description = "公共资源";
            sel.Value = "-1";
            sel.ID = "16A842E2-6201-4eab-BE82-26A0BC465B3B";
            node.Tag = sel;
            node.Name = "@SHEETPUBLIC";
            // Nodes[0] is the root added above, since the collection was cleared first.
            SheetTree.Nodes[0].Nodes.Add(node);
            Dic.Add("-1", node);

            //私有资源节点
            node = new TreeNode("私有资源", 5, 5);
            sel = new Selection();
            sel.TypeFlag = "@SHEETPRIVATE";
            sel.Description = "私有资源";
            sel.Value = "-2";
            sel.ID = "62A200D2-58D2-4cde-99DE-3509DACB391D";
            node.Tag = sel;
            node.Name = "@SHEETPRIVATE";
            SheetTree.Nodes[0].Nodes.Add(node);
            Dic.Add("-2", node);

            //发布节点生成完成事件
            NodeLoadedEventArgs nodesArgs = new NodeLoadedEventArgs();
            // node is now the private node; its TreeView is SheetTree only because the node was
            // added to the tree before this line.
            nodesArgs.Tree = node.TreeView;
            // The fixed nodes are reported as OnlyAddCheckedNode, while the nodes loaded from
            // queries use OnlyAddNotCheckedNode; what each means is up to the subscriber.
            nodesArgs.NodesAddedRemovedType = TreeNodesAddedRemovedType.OnlyAddCheckedNode;
            nodesArgs.Nodes = Dic;
            this.OnTreeNodesAddedRemoved(nodesArgs);
        }

        /// <summary>
        /// Because AfterSelect is the event subscribed, loading runs on any selection, by mouse or
        /// keyboard. It is forwarded as a one-click left-button event at the current screen mouse
        /// position.
        /// </summary>
        private void SheetTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SheetTree_NodeMouseClick(sender, new TreeNodeMouseClickEventArgs(e.Node,
                System.Windows.Forms.MouseButtons.Left
                , 1, Control.MousePosition.X, Control.MousePosition.Y));
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal or a
        /// DataTable.Select filter; for example a'b becomes a''b. Null passes through, and string
        /// concatenation then adds nothing for it.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 节点点击显示的内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        #region 节点事件
        public virtual void SheetTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            Selection sel = node.Tag as Selection;
            // Root children are never cleared. Any other node loses its children, so the loaders
            // below rebuild them from fresh query results.
            if (sel.TypeFlag != "@TOPNODE")
            {
                if (!NoDelete)
                {
                    node.Nodes.Clear();
                }
            }

            #region 添加各类节点

            // Every loader runs, but each returns unless the node's TypeFlag is the one it
            // handles, and no two handle the same flag. So at most one of them acts on a given
            // node.
            SheetTreeGetType(node);

            SheetTreeAddMode(node);//添加表格节点

            SheetTreeAddFile(node);//添加文件节点

            SheetTreePrj(node); //添加工程节点

            SheetTreeAddPct(node);//添加子工程节点

            SheetTreeAddPctMode(node);//添加子工程下的表格节点

            SheetTreeAddPctFile(node);//添加子工程下的文件节点

            #endregion
        }

        
        /// <summary>
        /// 展开时添加第一级目录   公共资源 私有资源等
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeGetType(TreeNode clickNode)
        {
      
            if (clickNode == null)
                return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null)
                return;

            // A public or private node gets two fixed group children, one for forms and one for
            // files. Their TypeFlag decides which loader fills them later.
            if (sel.TypeFlag == "@SHEETPUBLIC")
            {
                Dictionary<string, TreeNode> Dic = new Dictionary<string, TreeNode>();
                List<string> lt = new List<string>();
                TreeNode node = new TreeNode("表单", 3, 3);
                Selection selnew = new Selection();
                selnew.TypeFlag = "@SHEETPUBLICMODE";
                selnew.Description = "表单";
                selnew.Value = "-3";
                selnew.ID = "8C046284-3450-4b44-A910-BB90F83F3E46";
                node.Tag = selnew;
                node.Name = "-3";
                // ContainsKey looks at child Name, so a group kept by NoDelete is not added twice.
                // Only groups actually added go into Dic and the event.
                if (!clickNode.Nodes.ContainsKey("-3"))
                {
                    clickNode.Nodes.Add(node);
                    Dic.Add("-3", node);
                }
                
                node = new TreeNode("文件", 3, 3);
                selnew = new Selection();
                selnew.TypeFlag = "@SHEETPUBLICFILE";
                selnew.Description = "文件";
                selnew.Value = "-4";
                selnew.ID = "8022A1E6-CB32-4ea2-94B3-B91C080FED76";
                node.Tag = selnew;
                node.Name = "-4";
                if (!clickNode.Nodes.ContainsKey("-4"))
                {
                    clickNode.Nodes.Add(node);
                    Dic.Add("-4", node);
                }
                //发布节点生成完成事件
                NodeLoadedEventArgs nodesArgs = new NodeLoadedEventArgs();
                // Uses the last node built; its TreeView is set only if that node is attached to
                // the tree.
                nodesArgs.Tree = node.TreeView;
                nodesArgs.NodesAddedRemovedType = TreeNodesAddedRemovedType.OnlyAddCheckedNode;
                nodesArgs.Nodes = Dic;
                this.OnTreeNodesAddedRemoved(nodesArgs);
            }
            else if (sel.TypeFlag == "@SHEETPRIVATE")
            {
                Dictionary<string, TreeNode> Dic = new Dictionary<string, TreeNode>();
                List<string> lt = new List<string>();
                TreeNode node = new TreeNode("表单", 3, 3);
                Selection selnew = new Selection();
                selnew.TypeFlag = "@SHEETPRIVATEMODE";
                selnew.Description = "表单";
                selnew.Value = "-5";
                selnew.ID = "467EB900-192B-4d86-8236-23A43B722119";
                node.Tag = selnew;
                node.Name = "-5";
                // Same duplicate guard as the public branch, keyed by the private group's Name.
                if (!clickNode.Nodes.ContainsKey("-5"))
                {
                    clickNode.Nodes.Add(node);
                    Dic.Add("-5", node);
                }
                node = new TreeNode("文件", 3, 3);
                selnew = new Selection();
                selnew.TypeFlag = "@SHEETPRIVATEFILE";
                selnew.Description = "文件";
                selnew.Value = "-6";
                selnew.ID = "2CEE1674-B9AC-4ee3-B296-3AF095D738BA";
                node.Tag = selnew;
                node.Name = "-6";
                if (!clickNode.Nodes.ContainsKey("-6"))
                {
                    clickNode.Nodes.Add(node);
                    Dic.Add("-6", node);
                }
                //发布节点生成完成事件
                NodeLoadedEventArgs nodesArgs = new NodeLoadedEventArgs();
                nodesArgs.Tree = node.TreeView;
                nodesArgs.NodesAddedRemovedType = TreeNodesAddedRemovedType.OnlyAddCheckedNode;
                nodesArgs.Nodes = Dic;
                this.OnTreeNodesAddedRemoved(nodesArgs);
            }
            else
            {
            }
        }

        /// <summary>
        /// 添加表格模板节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeAddMode(TreeNode clickNode)
        {
            if (clickNode == null)
                return;
            Selection sel = clickNode.Tag as Selection;
            // Only the public form group loads templates here; private templates are loaded per
            // sub-project by SheetTreeAddPctMode.
            if (sel == null || sel.TypeFlag != "@SHEETPUBLICMODE")
                return;

            // SCDF = 1 selects the public template rows, against SCDF = 2 for the private ones,
            // and DISPORDER gives the order in which nodes are appended.
            string sql = " select id,scst,code,prjsort,scdl,disporder,MODE from "
                        + " BIZ_CDR_PRJSHEET where "
                        + "  SCDF = 1 "
                        + " order by DISPORDER ";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);
            if (dt == null)
                return;
            Dictionary<string, TreeNode> Dic = new Dictionary<string, TreeNode>();
            List<string> lt = new List<string>();
            string typename = "@PUBLICSHEET";

            foreach (DataRow dr in dt.Rows)
            {
                // The node is built before the existence check so its Name can be tested; when a
                // child with that ID already exists the new node is dropped.
                TreeNode node = new TreeNode(dr["MODE"].ToString(), 2, 2);
                string nodeid = dr["ID"].ToString();
                node.Name = nodeid;
                // Every returned ID goes into lt, including ones already present, so the prune
                // step below keeps existing children that the query still returns.
                lt.Add(nodeid);
                if (clickNode.Nodes.ContainsKey(nodeid))
                    continue;
                
                Selection selnew = new Selection();
                selnew.TypeFlag = "@PUBLICSHEET";
                // typename records the TypeFlag this loader creates; the prune step removes only
                // children with that flag, so nodes of other types are never removed.
                typename = selnew.TypeFlag;
                selnew.ID = dr["ID"].ToString();
                // Column mapping used later: ID identifies the row during drag-drop saving, Text
                // holds PRJSORT, Value3 holds DISPORDER, and Value and Code both hold CODE.
                selnew.Value1 = dr["SCST"].ToString();
                selnew.Value = dr["CODE"].ToString();
                selnew.Code = dr["CODE"].ToString();
                selnew.Text = dr["PRJSORT"].ToString();
                selnew.Value2 = dr["SCDL"].ToString();
                selnew.Value3 = dr["DISPORDER"].ToString();
                selnew.Value4 = "false";
                // Public templates get Flag "4" and private templates "5"; the value is only
                // stored here.
                selnew.Flag = "4";
                node.ForeColor = Color.DarkBlue;
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                node.Tag = selnew;
                clickNode.Nodes.Add(node);
                Dic.Add(nodeid, node);
            }

            //发布节点生成完成事件
            NodeLoadedEventArgs nodesArgs = new NodeLoadedEventArgs();
            nodesArgs.Tree = clickNode.TreeView;
            // The event fires before pruning and carries only newly added nodes, so subscribers
            // never hear about removals.
            nodesArgs.NodesAddedRemovedType = TreeNodesAddedRemovedType.OnlyAddNotCheckedNode;
            nodesArgs.Nodes = Dic;
            this.OnTreeNodesAddedRemoved(nodesArgs);
            //删除多余的节点
            for (int i=clickNode.Nodes.Count -1;i>=0;i--)
            {
                // The loop runs from the last index down because Remove shifts later siblings
                // left. With children A, B, C and B stale, removing index 1 at i = 1 leaves index
                // 0 (A) unchanged for the next step.
                string nodeid = clickNode.Nodes[i].Name;
                if (!lt.Contains(nodeid))
                {
                    Selection selnew = clickNode.Nodes[i].Tag as Selection;
                    if (selnew == null || selnew.TypeFlag!=typename)
                        continue;
                    clickNode.Nodes[i].Remove();
                }
            }
            // Drag support is wired each time templates load. AllowTemplateDrag is read only here,
            // so setting it to false later does not detach handlers already added.
            if (this.AllowTemplateDrag)
            {
                clickNode.TreeView.AllowDrop = true;
                // Removing each handler before adding it keeps exactly one subscription however
                // many times this runs; removing a handler that was never added does nothing.
                // Duplicates would run every drop twice.
                clickNode.TreeView.ItemDrag -= TreeViewLeft_ItemDrag;
                clickNode.TreeView.DragEnter -= TreeViewLeft_DragEnter;
                clickNode.TreeView.DragDrop -= TreeViewLeft_DragDrop;
                clickNode.TreeView.ItemDrag += TreeViewLeft_ItemDrag;   //拖动事件
                clickNode.TreeView.DragEnter += TreeViewLeft_DragEnter; //进入事件
                clickNode.TreeView.DragDrop += TreeViewLeft_DragDrop;   //放开按钮事件
            }
        }

        /// <summary>
        /// 添加表格文件节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeAddFile(TreeNode clickNode)
        {
            if (clickNode == null)
                return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null || sel.TypeFlag != "@SHEETPUBLICFILE")
                return;
        }

        /// <summary>
        /// 添加工程节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreePrj(TreeNode clickNode)
        {
            if (clickNode == null)
                return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null)
                return;
            // Both private groups, forms and files, load the same project list, so each lists
            // every project.
            if (sel.TypeFlag != "@SHEETPRIVATEMODE" && sel.TypeFlag != "@SHEETPRIVATEFILE")
                return;

            // Projects are not filtered by parent; the whole BIZ_CDR_PRJITEM table is listed in
            // CODE order.
            string sql = "SELECT * FROM  BIZ_CDR_PRJITEM  ORDER BY CODE ";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);

            if (dt == null)
                return;
            Dictionary<string, TreeNode> Dic = new Dictionary<string, TreeNode>();
            List<string> lt = new List<string>();
            string typename = "@SHEETPRIVATPRJ";
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode node = new TreeNode(dr["PRJNAME"].ToString(), 2, 2);
                string nodeid = dr["ID"].ToString();
                node.Name = nodeid;
                lt.Add(nodeid);
                if (clickNode.Nodes.ContainsKey(nodeid))
                    continue;

                Selection selnew = new Selection();
                // This exact flag string is what SheetTreeAddPct checks for, so the two must
                // match.
                selnew.TypeFlag = "@SHEETPRIVATPRJ";
                typename = selnew.TypeFlag;
                selnew.ID = dr["ID"].ToString();
                selnew.Value1 = dr["SCST"].ToString();
                selnew.Text = dr["PRJNAME"].ToString();
                selnew.Value = dr["CODE"].ToString();
                selnew.Code = dr["CODE"].ToString();
                selnew.Value2 = dr["SCDL"].ToString();
                selnew.Value3 = dr["PRJNUM"].ToString();
                node.Tag = selnew;
                node.ForeColor = Color.DarkBlue;
                // Image 0 shows when the project is not selected and image 1 when it is.
                node.ImageIndex = 0;
                node.SelectedImageIndex = 1;
                clickNode.Nodes.Add(node);
                Dic.Add(nodeid, node);
            }

            //发布节点生成完成事件
            NodeLoadedEventArgs nodesArgs = new NodeLoadedEventArgs();
            nodesArgs.Tree = clickNode.TreeView;
            nodesArgs.NodesAddedRemovedType = TreeNodesAddedRemovedType.OnlyAddNotCheckedNode;
            nodesArgs.Nodes = Dic;
            this.OnTreeNodesAddedRemoved(nodesArgs);

            //删除多余的节点
            for (int i = clickNode.Nodes.Count - 1; i >= 0; i--)
            {
                string nodeid = clickNode.Nodes[i].Name;
                if (!lt.Contains(nodeid))
                {
                    Selection selnew = clickNode.Nodes[i].Tag as Selection;
                    if (selnew == null || selnew.TypeFlag != typename)
                        continue;
                    clickNode.Nodes[i].Remove();
                }
            }
        }

        /// <summary>
        /// 添加工程节点下的子工程节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeAddPct(TreeNode clickNode)
        {
            if (clickNode == null)
                return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null)
                return;
            // Sub-projects load only under project nodes, filtered by the project's Code.
            if (sel.TypeFlag != "@SHEETPRIVATPRJ")
                return;
            // The project Code is escaped before it goes into the OFPRJ literal; rows come back
            // ordered by CODE, then by name.
            string sql = "SELECT * FROM  BIZ_MSP_SUBSCT" 
                + " WHERE " + " OFPRJ = '" + EscapeSqlValue(sel.Code) + "' ORDER BY CODE ,CTCTENGN";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);

            if (dt == null)
                return;
            Dictionary<string, TreeNode> Dic = new Dictionary<string, TreeNode>();
            List<string> lt = new List<string>();
            string typename = "@SHEETPRIVATPCT";
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode node = new TreeNode(dr["CTCTENGN"].ToString(), 2, 2);
                string nodeid = dr["ID"].ToString();
                node.Name = nodeid;
                lt.Add(nodeid);
                if (clickNode.Nodes.ContainsKey(nodeid))
                    continue;

                Selection selnew = new Selection();
                // This flag is what SheetTreeAddPctMode requires, and that method also reads this
                // node's Code as OFCTNUM.
                selnew.TypeFlag = "@SHEETPRIVATPCT";
                typename = selnew.TypeFlag;
                selnew.ID = dr["ID"].ToString();
                selnew.Value1 = dr["SCST"].ToString();
                selnew.Text = dr["CTCTENGN"].ToString();
                selnew.Code = dr["CODE"].ToString();
                selnew.Value = dr["CODE"].ToString();
                selnew.Value2 = dr["SCDL"].ToString();
                selnew.Value3 = dr["CTCTNUM"].ToString();
                node.Tag = selnew;
                node.ForeColor = Color.DarkBlue;
                node.ImageIndex = 0;
                node.SelectedImageIndex = 1;
                clickNode.Nodes.Add(node);
                Dic.Add(nodeid, node);
            }

            //发布节点生成完成事件
            NodeLoadedEventArgs nodesArgs = new NodeLoadedEventArgs();
            nodesArgs.Tree = clickNode.TreeView;
            nodesArgs.NodesAddedRemovedType = TreeNodesAddedRemovedType.OnlyAddNotCheckedNode;
            nodesArgs.Nodes = Dic;
            this.OnTreeNodesAddedRemoved(nodesArgs);

            //删除多余的节点
            for (int i = clickNode.Nodes.Count - 1; i >= 0; i--)
            {
                string nodeid = clickNode.Nodes[i].Name;
                if (!lt.Contains(nodeid))
                {
                    Selection selnew = clickNode.Nodes[i].Tag as Selection;
                    if (selnew == null || selnew.TypeFlag != typename)
                        continue;
                    clickNode.Nodes[i].Remove();
                }
            }
        }

        /// <summary>
        /// 添加工程节点下的子工程下的表格节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeAddPctMode(TreeNode clickNode)
        {
            if (clickNode == null)
                return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null)
                return;
            if (sel.TypeFlag != "@SHEETPRIVATPCT")
                return;
            
            // The depth is assumed to be sub-project, then project, then group. Templates load
            // only when the grandparent is the private form group, so sub-projects under the file
            // group get none.
            TreeNode pnode = clickNode.Parent;
            Selection psel = pnode.Parent.Tag as Selection;
            string ptype = psel.TypeFlag;
            if (ptype != "@SHEETPRIVATEMODE")
                return;
            // pnode2 is the same project node as pnode; its Code becomes the OFPRJ filter.
            TreeNode pnode2 = clickNode.Parent;
            Selection psel2 = pnode2.Tag as Selection;
            string pscode = psel2.Code;
            // Private templates need both the project code (OFPRJ) and the sub-project code
            // (OFCTNUM), plus SCDF = 2.
            string sql =" select id,scst,code,prjsort,scdl,disporder,MODE from"
                + " BIZ_CDR_PRJSHEET where "
                + " OFPRJ = '" + EscapeSqlValue(pscode) + "' AND OFCTNUM = '" + EscapeSqlValue(sel.Code) + "' "
                + "AND SCDF = 2   "
                + " order by DISPORDER ";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql);

            if (dt == null)
                return;
            Dictionary<string, TreeNode> Dic = new Dictionary<string, TreeNode>();
            List<string> lt = new List<string>();
            string typename = "@PRIVATESHEET";

            foreach (DataRow dr in dt.Rows)
            {
                TreeNode node = new TreeNode(dr["MODE"].ToString(), 2, 2);
                string nodeid = dr["ID"].ToString();
                node.Name = nodeid;
                lt.Add(nodeid);
                if (clickNode.Nodes.ContainsKey(nodeid))
                    continue;

                Selection selnew = new Selection();
                // This flag, like @PUBLICSHEET, marks a node as a template; ItemDrag and the drop
                // handlers accept only these two.
                selnew.TypeFlag = "@PRIVATESHEET";
                typename = selnew.TypeFlag;
                selnew.ID = dr["ID"].ToString();
                selnew.Value1 = dr["SCST"].ToString();
                selnew.Value = dr["CODE"].ToString();
                selnew.Code = dr["CODE"].ToString();
                selnew.Text = dr["PRJSORT"].ToString();
                selnew.Value2 = dr["SCDL"].ToString();
                selnew.Value3 = dr["DISPORDER"].ToString();
                selnew.Value4 = "false";
                selnew.Flag = "5";
                node.ForeColor = Color.DarkBlue;
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                node.Tag = selnew;
                clickNode.Nodes.Add(node);
                Dic.Add(nodeid, node);
            }

            //发布节点生成完成事件
            NodeLoadedEventArgs nodesArgs = new NodeLoadedEventArgs();
            nodesArgs.Tree = clickNode.TreeView;
            nodesArgs.NodesAddedRemovedType = TreeNodesAddedRemovedType.OnlyAddNotCheckedNode;
            nodesArgs.Nodes = Dic;
            this.OnTreeNodesAddedRemoved(nodesArgs);

            //删除多余的节点
            for (int i = clickNode.Nodes.Count - 1; i >= 0; i--)
            {
                string nodeid = clickNode.Nodes[i].Name;
                if (!lt.Contains(nodeid))
                {
                    Selection selnew = clickNode.Nodes[i].Tag as Selection;
                    if (selnew == null || selnew.TypeFlag != typename)
                        continue;
                    clickNode.Nodes[i].Remove();
                }
            }
            // The same single-subscription wiring as for public templates, since either loader may
            // run first.
            if (this.AllowTemplateDrag)
            {
                clickNode.TreeView.AllowDrop = true;
                clickNode.TreeView.ItemDrag -= TreeViewLeft_ItemDrag;
                clickNode.TreeView.DragEnter -= TreeViewLeft_DragEnter;
                clickNode.TreeView.DragDrop -= TreeViewLeft_DragDrop;
                clickNode.TreeView.ItemDrag += TreeViewLeft_ItemDrag;   //拖动事件
                clickNode.TreeView.DragEnter += TreeViewLeft_DragEnter; //进入事件
                clickNode.TreeView.DragDrop += TreeViewLeft_DragDrop;   //放开按钮事件
            }
        }

        /// <summary>
        /// 添加工程节点下的子工程下的文件节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeAddPctFile(TreeNode clickNode)
        {
            if (clickNode == null)
                return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null)
                return;
            if (sel.TypeFlag != "@PRIVATEFILE")
                return;
        }

        #endregion

        /// <summary>
        /// Defaults to true, so templates are draggable unless a caller turns this off before they
        /// load.
        /// </summary>
        private bool _AllowTemplateDrag = true;
        /// <summary>
        /// 模板能否拖拽
        /// </summary>
        public bool AllowTemplateDrag
        {
            get { return _AllowTemplateDrag; }
            set { _AllowTemplateDrag = value; }
        }

        private void TreeViewLeft_DragDrop(object sender, DragEventArgs e)
        {
            // The format name is the full type name, which is what DoDragDrop stores for a
            // TreeNode item; autoConvert is false, so only that exact format counts.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                // e.X and e.Y are screen coordinates, so they are converted to the tree's client
                // area before GetNodeAt.
                Point ClientPoint = (sender as TreeView).PointToClient(new Point(e.X, e.Y));
                TreeNode DestinationNode = (sender as TreeView).GetNodeAt(ClientPoint);

                TreeNode NewNode;
                NewNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
                // Drops on empty space, or drops of a node from another tree, are ignored.
                if (DestinationNode != null && DestinationNode.TreeView == NewNode.TreeView)
                {
                    if (DestinationNode == null) return;
                    object objDestinationNodeTag = DestinationNode.Tag;
                    if (objDestinationNodeTag == null) return;
                    Selection TagNew = (Selection)objDestinationNodeTag;
                    // @PRJSORT and template flags are separate cases, so at most one of the two
                    // moves runs.
                    if (TagNew.TypeFlag == "@PRJSORT")
                    {
                        SetNewNodeIndexInSortNode(DestinationNode, NewNode);
                    }
                    if (TagNew.TypeFlag == "@PRIVATESHEET" || TagNew.TypeFlag == "@PUBLICSHEET")
                    {
                        SetNewNodeIndexInModeNode(DestinationNode, NewNode);
                    }
                }
            }
        }
        /// <summary>
        /// 把拖动的节点放入正确的位置
        /// 含模板移动
        /// 含拖动顺序号改变操作
        /// </summary>
        /// <param name="NewNode">*需要移动的节点</param>
        /// <param name="DestinationNode">*目标节点</param>
        public virtual void SetNewNodeIndexInSortNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            // The target must be a @PRJSORT node. The dragged template becomes its last child, and
            // the DISPORDER of all its children is renumbered from 0.
            object objDestinationNodeTag = DestinationNode.Tag;
            if (objDestinationNodeTag == null) return;
            Selection tagDes = (Selection)objDestinationNodeTag;
            if (tagDes.TypeFlag != "@PRJSORT")
            {
                return;
            }

            //======================================================数据层
            TreeNode NewNodeClone;
            // The clone, which copies the node with its Tag, is added before the original is
            // removed, and the row ID is read from the clone's Tag.
            NewNodeClone = (TreeNode)NewNode.Clone();
            DestinationNode.Nodes.Add(NewNodeClone);
            string SortID = ((Selection)NewNodeClone.Tag).ID;
            NewNode.Remove();
            Selection TagDes = (Selection)DestinationNode.Tag;
            string PrjSortCode = TagDes.Code;
            // Loads every row already in the target's PRJSORT plus the dragged row by ID, so that
            // row is included even if it belonged to another group.
            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet",
                   "SELECT ID ,DISPORDER ,PRJSORT FROM  BIZ_CDR_PRJSHEET WHERE PRJSORT = '" +
                   EscapeSqlValue(PrjSortCode) + "' OR ID = '" + EscapeSqlValue(SortID) + "'") as DataSet;
            // DISPORDER becomes the child's position. If the target held A and B and C is dropped,
            // A gets 0, B 1 and C 2, all with the target's PRJSORT; children with no matching row
            // are skipped.
            for (int i = 0; i < DestinationNode.Nodes.Count; i++)
            {
                TreeNode Node = DestinationNode.Nodes[i];
                Selection TagNode = (Selection)Node.Tag;
                string strIndex = TagNode.ID;

                DataRow[] Rows = ds.Tables[0].Select("ID = '" + EscapeSqlValue(strIndex) + "'");
                if (Rows.Length > 0)
                {
                    Rows[0]["DISPORDER"] = i;
                    Rows[0]["PRJSORT"] = PrjSortCode;
                }
            }
            // Update receives the edited DataSet; any result other than "1" shows a warning, and
            // the tree keeps its new order either way.
            object updateResult = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", ds);
            if (updateResult.ToString() != "1")
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
            }
        }
        /// <summary>
        /// 把拖动的节点放入正确的位置
        /// 含模板移动
        /// 含拖动顺序号改变操作
        /// </summary>
        /// <param name="NewNode">*需要移动的节点</param>
        /// <param name="DestinationNode">*目标节点</param>
        public virtual void SetNewNodeIndexInModeNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            // The target must itself be a template; the dragged one is placed before it among the
            // target's siblings.
            object objDestinationNodeTag = DestinationNode.Tag;
            if (objDestinationNodeTag == null) return;
            Selection TagDes = (Selection)objDestinationNodeTag;
            if (TagDes.TypeFlag != "@PRIVATESHEET" && TagDes.TypeFlag != "@PUBLICSHEET")
            {
                return;
            }
            if (DestinationNode == NewNode)
            {
                return;
            }
            int DesIndex = 0;
            //在TreeView中 绑定到当前节点,而非Idex顺序
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                // The index is found by reference among the parent's children, so the position
                // reflects the tree as it is now.
                if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                {
                    DesIndex = i;
                    break;
                }
            }
            //======================================================显示层
            TreeNode NewNodeClone;
            NewNodeClone = (TreeNode)NewNode.Clone();
            // Inserting at the target's index puts the clone just before it. Siblings A, B, C, D
            // with D dropped on B give A, D', B, C, D; after D is removed, A, D', B, C is saved as
            // 0 to 3.
            DestinationNode.Parent.Nodes.Insert(DesIndex, NewNodeClone);
            // Selecting the clone raises AfterSelect and so SheetTree_NodeMouseClick; no loader
            // handles a template flag, so at most its children are cleared.
            NewNodeClone.TreeView.SelectedNode = NewNodeClone;//保持拖动后选中状态;
            string SortID = ((Selection)NewNodeClone.Tag).ID;
            NewNode.Remove();
            //======================================================数据层
            Selection tagParent = (Selection)DestinationNode.Parent.Tag;
            // The PRJSORT written to every row is the parent's Selection.Code, taken from the
            // sub-project. The public form group has no Code: its rows are the public ones
            // (SCDF = 1, as SheetTreeAddMode reads them) and keep their own PRJSORT. A
            // sub-project's rows are the ones SheetTreeAddPctMode reads: OFPRJ the project's Code,
            // OFCTNUM the sub-project's and SCDF = 2. The dragged row is read by ID as well, since
            // it may come from another group.
            string PrjSortCode = tagParent.Code;
            string PrjCode = string.IsNullOrEmpty(PrjSortCode) ? null : ((Selection)DestinationNode.Parent.Parent.Tag).Code;
            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet",
                   "SELECT ID ,DISPORDER ,PRJSORT ,SCDF ,OFPRJ ,OFCTNUM FROM  BIZ_CDR_PRJSHEET WHERE " + (string.IsNullOrEmpty(PrjSortCode) ? "SCDF = 1" : "OFPRJ = '" +
                   EscapeSqlValue(PrjCode) + "' AND OFCTNUM = '" + EscapeSqlValue(PrjSortCode) + "' AND SCDF = 2") + " OR ID = '" + EscapeSqlValue(SortID) + "'") as DataSet;
            for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
            {
                TreeNode Node = DestinationNode.Parent.Nodes[i];
                Selection TagNode = (Selection)Node.Tag;
                string strIndex = TagNode.ID;

                // The filter uses the same quote doubling as the SQL, because DataTable.Select
                // also quotes strings with single quotes.
                DataRow[] Rows = ds.Tables[0].Select("ID = '" + EscapeSqlValue(strIndex) + "'");
                if (Rows.Length > 0)
                {
                    // Every sibling with a matching row gets its position as DISPORDER, so the
                    // whole group is renumbered without gaps, and the group columns the loaders
                    // read, so a template dropped from another group stays in this one.
                    Rows[0]["DISPORDER"] = i;
                    Rows[0]["SCDF"] = string.IsNullOrEmpty(PrjSortCode) ? "1" : "2";
                    if (!string.IsNullOrEmpty(PrjSortCode)) { Rows[0]["PRJSORT"] = PrjSortCode; Rows[0]["OFPRJ"] = PrjCode; Rows[0]["OFCTNUM"] = PrjSortCode; }
                }
            }
            object updateResult = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll", "Update", ds);
            // The tree was changed before saving, so a failed save leaves the display out of step
            // with the stored order until the group is reloaded.
            if (updateResult.ToString() != "1")
            {
                MessageBoxs.ShowWarningMessage("保存不成功！");
            }
        }

        //拖动进入事件
        private void TreeViewLeft_DragEnter(object sender, DragEventArgs e)
        {
            // Always allows Move; checking what was dropped is left to DragDrop.
            e.Effect = DragDropEffects.Move;
        }
        //开始拖动事件
        private void TreeViewLeft_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode nodeTemp = e.Item as TreeNode;
            object objNodeTag = nodeTemp.Tag;
            if (objNodeTag == null) return;
            Selection TagDes = (Selection)objNodeTag;
            // Only template nodes start a drag, so groups, projects and sub-projects cannot be
            // moved.
            if (TagDes.TypeFlag != "@PRIVATESHEET" && TagDes.TypeFlag != "@PUBLICSHEET")
            {
                return;
            }
            // DoDragDrop returns only when the drag ends, after DragDrop has run on the tree.
            if (nodeTemp.TreeView != null)
            {
                (nodeTemp.TreeView).DoDragDrop(e.Item,
                DragDropEffects.Move);
            }
        }
    }
}
