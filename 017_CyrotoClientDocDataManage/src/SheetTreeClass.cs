/*
 * Builds and lazily fills a Windows Forms tree of form and file resources, and saves drag-and-drop
 * reordering of form templates. GetSheetTree creates the fixed top levels and sends every node
 * selection, through SheetTree_AfterSelect, into SheetTree_NodeMouseClick. That handler empties
 * the node and offers it to each loader in turn; each loader acts only on the TypeFlag of the
 * node's Selection tag and fills the node from a server query. The template loaders also wire the
 * drag handlers when AllowTemplateDrag is set. A drop on a template node moves a clone of the
 * dragged node, renumbers DISPORDER for the siblings and sends the changed DataSet back through
 * the Update service call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.Doc.DataManage
{
    public class SheetTreeClass
    {
        /// <summary>
        /// Counts AfterSelect wirings. GetSheetTree subscribes only while this is 0, so calling
        /// GetSheetTree again to rebuild the tree adds no second handler, and only the first
        /// TreeView passed to this instance gets one.
        /// </summary>
        private int NodeClickedTimes = 0;

        /// <summary>
        /// Rebuilds the tree from scratch. The image indexes used throughout the class are fixed by
        /// the order of the Add calls below. The root and its public and private branches are the
        /// only nodes not loaded from the server.
        /// </summary>
        public void GetSheetTree(TreeView SheetTree)//表单树
        {
            ImageList MyImageList = new ImageList();
            MyImageList.ColorDepth = ColorDepth.Depth32Bit; //颜色深度
            MyImageList.ImageSize = new System.Drawing.Size(16, 16); //图标大小
            MyImageList.Images.Add(Cyroto.Client.Resources.IcoResource.card);//0
            MyImageList.Images.Add(Cyroto.Client.Resources.IcoResource.sys);//1
            MyImageList.Images.Add(Cyroto.Client.Resources.IcoResource.user);//2
            MyImageList.Images.Add(Cyroto.Client.Resources.IcoResource.dll);//3
            MyImageList.Images.Add(Cyroto.Client.Resources.IcoResource.man);//4
            MyImageList.Images.Add(Cyroto.Client.Resources.IcoResource.server);//5
            MyImageList.Images.Add(Cyroto.Client.Resources.IcoResource.cell);//6
            SheetTree.ImageList = MyImageList;
            // Clearing also drops every loaded child, so each branch reloads on its next
            // selection.
            SheetTree.Nodes.Clear(); //清空树结点

            TreeNode rootNode = new TreeNode("表单文件资源", 0, 0);
            Selection selRootNode = new Selection();
            selRootNode.TypeFlag = "@SHEETTOPNODE";
            selRootNode.Value = "-7"; //公共的id 系统预留
            rootNode.Tag = selRootNode;
            SheetTree.Nodes.Add(rootNode);
            if (NodeClickedTimes == 0)
            {
                SheetTree.AfterSelect += new TreeViewEventHandler(SheetTree_AfterSelect);
                NodeClickedTimes++;
            }

            // The negative values here and below mark fixed nodes; the loaders dispatch on
            // TypeFlag, never on these values.
            TreeNode node = new TreeNode("公共资源", 5, 5);
            Selection sel = new Selection();
            sel.TypeFlag = "@SHEETPUBLIC";
            sel.Description = "公共资源";
            sel.Value = "-1";//公共的id 系统预留
            node.Tag = sel;
            rootNode.Nodes.Add(node);


            node = new TreeNode("私有资源", 5, 5);
            sel = new Selection();
            sel.TypeFlag = "@SHEETPRIVATE";
            sel.Description = "私有资源";
            sel.Value = "-2";//公共的id 系统预留
            node.Tag = sel;
            rootNode.Nodes.Add(node);
        }
        /// <summary>
        /// Turns every selection, by mouse or keyboard, into a call to the click handler. The
        /// synthesized args carry Control.MousePosition, which is in screen coordinates, but the
        /// handler reads only e.Node.
        /// </summary>
        private void SheetTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SheetTree_NodeMouseClick(sender, new TreeNodeMouseClickEventArgs(e.Node, MouseButtons.Left, 1, Control.MousePosition.X, Control.MousePosition.Y));
        }

        /// <summary>
        /// Empties the selected node and offers it to every loader; each returns at once unless the
        /// node's TypeFlag is its own, so a selection triggers at most one server query. The Tag
        /// must hold a Selection, as every node built in this class does. Selecting a node again
        /// discards its children and fetches them anew.
        /// </summary>
        public virtual void SheetTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = e.Node;
            Selection sel = node.Tag as Selection;
            // The root is never cleared, because only GetSheetTree builds its public and private
            // children and no loader would restore them.
            if (sel.TypeFlag != "@SHEETTOPNODE")
            {
                node.Nodes.Clear();
            }
            SheetTreeGetType(node);

            // The TypeFlag sets the loaders accept do not overlap, so their call order does not
            // change the result.
            SheetTreeAddMode(node);
            SheetTreeAddFile(node);

            //重新载入新增的私有工程项目工程节点
            SheetTreePrj(node);

            //新增私有工程附件函节点
            SheetTreeAddPct(node);

            //重新载入新增的私有附件函方案节点
            SheetTreeAddPctMode(node);
            //重新载入新增的私有附件函方案节点 文件节点
            SheetTreeAddPctFile(node);


        }

        /// <summary>
        /// 增加表单类型节点及文件类型节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeGetType(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null) return;

            // The public branch gets form (-3) and file (-4) children and the private branch gets
            // form (-5) and file (-6); any other flag adds nothing.
            TreeNode nodeChild;
            Selection selChild;
            if (sel.TypeFlag == "@SHEETPUBLIC")
            {
                nodeChild = new TreeNode("表单", 3, 3);
                selChild = new Selection();
                selChild.TypeFlag = "@SHEETPUBLICMODE";
                selChild.Description = "表单";
                selChild.Value = "-3";//公共的id 系统预留
                nodeChild.Tag = selChild;
                clickNode.Nodes.Add(nodeChild);

                nodeChild = new TreeNode("文件", 3, 3);
                selChild = new Selection();
                selChild.TypeFlag = "@SHEETPUBLICFILE";
                selChild.Description = "文件";
                selChild.Value = "-4";//公共的id 系统预留
                nodeChild.Tag = selChild;
                clickNode.Nodes.Add(nodeChild);
            }
            else if (sel.TypeFlag == "@SHEETPRIVATE")
            {
                nodeChild = new TreeNode("表单", 3, 3);
                selChild = new Selection();
                selChild.TypeFlag = "@SHEETPRIVATEMODE";
                selChild.Description = "表单";
                selChild.Value = "-5";
                nodeChild.Tag = selChild;
                clickNode.Nodes.Add(nodeChild);

                nodeChild = new TreeNode("文件", 3, 3);
                selChild = new Selection();
                selChild.TypeFlag = "@SHEETPRIVATEFILE";
                selChild.Description = "文件";
                selChild.Value = "-6";//公共的id 系统预留
                nodeChild.Tag = selChild;
                clickNode.Nodes.Add(nodeChild);

            }
            else
            { }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal; for example,
        /// a'b becomes a''b. Null stays null, which string concatenation turns into an empty
        /// literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 增加公共节点下面的表单
        /// <summary>
        /// 增加公共节点下面的表单
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeAddMode(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null || sel.TypeFlag != "@SHEETPUBLICMODE") return;

            // This public list filters on SCDF = 1, where the private list in SheetTreeAddPctMode
            // uses SCDF = 2. ORDER BY DISPORDER makes the node order the saved order that the drag
            // handlers rewrite.
            string strSql = " select id,scst,code,prjsort,scdl,disporder,MODE from  BIZ_CDR_PRJSHEET where   SCDF = 1  order by DISPORDER ";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService(
                    "Cyroto.BO.LoginBO.dll", "GetDataTable", strSql);

            // A null result leaves the node empty and also skips the drag wiring below.
            if (dt == null) return;
            foreach (DataRow row in dt.Rows)
            {
                // Lookups such as row["ID"] find the lower-case columns of the select list because
                // DataTable matches column names without regard to case.
                TreeNode node = new TreeNode(row["MODE"].ToString(), 2, 2);
                Selection selNode = new Selection();
                // @PUBLICSHEET is one of the two flags that ItemDrag and DragDrop accept, so these
                // nodes can be dragged and can take drops.
                selNode.TypeFlag = "@PUBLICSHEET";
                selNode.ID = row["ID"].ToString();
                selNode.Value1 = row["SCST"].ToString();
                selNode.Value = row["CODE"].ToString();
                selNode.Code = row["CODE"].ToString();
                selNode.Text = row["PRJSORT"].ToString();
                selNode.Value2 = row["SCDL"].ToString();
                selNode.Value3 = row["DISPORDER"].ToString();//其实此属性没有用到。
                selNode.Value4 = "false";
                selNode.Flag = "4";
                node.ForeColor = System.Drawing.Color.DarkBlue;
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                node.Tag = selNode;
                clickNode.Nodes.Add(node);
            }

            //增加公共表单的拖动功能 Start
            if (AllowTemplateDrag)
            {
                // Removing each handler before adding it keeps exactly one subscription per event.
                // Delegates to the same method on this instance compare equal, so -= undoes an
                // earlier +=. Without it, every reload would add another handler and one drop
                // would save the order several times.
                clickNode.TreeView.AllowDrop = true;
                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter -= new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop -= new DragEventHandler(TreeViewLeft_DragDrop);
                //刷新的时候要不断的增加委托事件。
                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter += new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop += new DragEventHandler(TreeViewLeft_DragDrop);
            }
            //增加公共表单的拖动功能 End
        }
        private void SheetTreeAddFile(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null || sel.TypeFlag != "@SHEETPUBLICFILE") return;

        }
        #region 增加工程、附件函、方案及文件节点
        /// <summary>
        /// 增加工程节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreePrj(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null) return;

            //这里限定死了，只有下面的表单或文件才出工程。
            if (sel.TypeFlag != "@SHEETPRIVATEMODE" && sel.TypeFlag != "@SHEETPRIVATEFILE") return;

            // Lists every project, unfiltered and ordered by CODE, under both the private form and
            // private file nodes. Each project's Code later becomes the OFPRJ filter when the
            // project is opened.
            string strSql = "SELECT * FROM  BIZ_CDR_PRJITEM  ORDER BY CODE ";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService(
                    "Cyroto.BO.LoginBO.dll", "GetDataTable", strSql);

            if (dt == null) return;
            foreach (DataRow row in dt.Rows)
            {
                TreeNode node = new TreeNode(row["PRJNAME"].ToString(), 2, 2);
                Selection selNode = new Selection();
                selNode.TypeFlag = "@SHEETPRIVATPRJ";
                selNode.ID = row["ID"].ToString();
                selNode.Value1 = row["SCST"].ToString();
                selNode.Text = row["PRJNAME"].ToString();
                selNode.Value = row["CODE"].ToString();
                selNode.Code = row["CODE"].ToString();
                selNode.Value2 = row["SCDL"].ToString();
                selNode.Value3 = row["PRJNUM"].ToString();
                node.Tag = selNode;
                node.ForeColor = System.Drawing.Color.DarkBlue;
                // Projects and attachments show icon 0 and switch to icon 1 when selected.
                node.ImageIndex = 0;
                node.SelectedImageIndex = 1;
                clickNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// 增加附件函节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeAddPct(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null) return;

            if (sel.TypeFlag != "@SHEETPRIVATPRJ") return;

            // Lists only the attachments whose OFPRJ equals the clicked project's Code, sorted by
            // CODE and then CTCTENGN, which is also used as the node text.
            string strSql = "SELECT * FROM  BIZ_MSP_SUBSCT WHERE  OFPRJ = '" + SqlText(sel.Code) + "' ORDER BY CODE ,CTCTENGN";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService(
                    "Cyroto.BO.LoginBO.dll", "GetDataTable", strSql);

            if (dt == null) return;
            foreach (DataRow row in dt.Rows)
            {
                TreeNode node = new TreeNode(row["CTCTENGN"].ToString(), 2, 2);
                Selection selNode = new Selection();
                // @SHEETPRIVATPCT hands these nodes to SheetTreeAddPctMode when they are opened.
                selNode.TypeFlag = "@SHEETPRIVATPCT";
                selNode.ID = row["ID"].ToString();
                selNode.Value1 = row["SCST"].ToString();
                selNode.Text = row["CTCTENGN"].ToString();
                selNode.Code = row["CODE"].ToString();
                selNode.Value = row["CODE"].ToString();
                selNode.Value2 = row["SCDL"].ToString();
                selNode.Value3 = row["CTCTNUM"].ToString();
                node.Tag = selNode;
                node.ForeColor = System.Drawing.Color.DarkBlue;
                node.ImageIndex = 0;
                node.SelectedImageIndex = 1;
                clickNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// 增加方案节点
        /// </summary>
        /// <param name="clickNode"></param>
        private void SheetTreeAddPctMode(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null || sel.TypeFlag != "@SHEETPRIVATPCT") return;

            // The attachment's parent is its project, and the project's parent is the private form
            // or private file node. Templates are listed only under the private form node, so
            // attachments under the private file node stay empty.
            TreeNode nodePrj = clickNode.Parent;
            Selection selPrj = nodePrj.Parent.Tag as Selection;
            string strType = selPrj.TypeFlag;

            if (strType != "@SHEETPRIVATEMODE") return;

            // nodePct is the same parent as nodePrj, the project node, so strPrj is the project
            // code. Together with sel.Code, the attachment code, it selects templates by OFPRJ and
            // OFCTNUM.
            TreeNode nodePct = clickNode.Parent;
            Selection selPct = nodePct.Tag as Selection;
            string strPrj = selPct.Code;

            string strSql = " select id,scst,code,prjsort,scdl,disporder,MODE from BIZ_CDR_PRJSHEET where  OFPRJ = '" + SqlText(strPrj) + "' AND OFCTNUM = '" + SqlText(sel.Code) + "' AND SCDF = 2    order by DISPORDER ";
            DataTable dt = (DataTable)Cyroto.Services.Agent.CallService(
                    "Cyroto.BO.LoginBO.dll", "GetDataTable", strSql);
            if (dt == null) return;

            foreach (DataRow row in dt.Rows)
            {
                TreeNode node = new TreeNode(row["MODE"].ToString(), 2, 2);
                Selection selNode = new Selection();
                // @PRIVATESHEET and Flag 5 set these nodes apart from public templates, which use
                // @PUBLICSHEET and Flag 4; the drag handlers accept both flags alike.
                selNode.TypeFlag = "@PRIVATESHEET";
                selNode.ID = row["ID"].ToString();
                selNode.Value1 = row["SCST"].ToString();
                selNode.Value = row["CODE"].ToString();
                selNode.Code = row["CODE"].ToString();
                selNode.Text = row["PRJSORT"].ToString();
                selNode.Value2 = row["SCDL"].ToString();
                selNode.Value3 = row["DISPORDER"].ToString();//其实此属性没有用到。
                selNode.Value4 = "false";
                selNode.Flag = "5";
                node.ForeColor = System.Drawing.Color.DarkBlue;
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                node.Tag = selNode;
                clickNode.Nodes.Add(node);
            }

            //增加私有表单的拖动功能
            if (AllowTemplateDrag)
            {
                // Uses the same once-only wiring as the public loader. Both loaders share these
                // handlers, so whichever runs last still leaves one subscription per event.
                clickNode.TreeView.AllowDrop = true;
                clickNode.TreeView.ItemDrag -= new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter -= new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop -= new DragEventHandler(TreeViewLeft_DragDrop);
                //刷新的时候要不断的增加。
                clickNode.TreeView.ItemDrag += new ItemDragEventHandler(TreeViewLeft_ItemDrag);
                clickNode.TreeView.DragEnter += new DragEventHandler(TreeViewLeft_DragEnter);
                clickNode.TreeView.DragDrop += new DragEventHandler(TreeViewLeft_DragDrop);
            }

        }
        private void SheetTreeAddPctFile(TreeNode clickNode)
        {
            if (clickNode == null) return;
            Selection sel = clickNode.Tag as Selection;
            if (sel == null || sel.TypeFlag != "@PRIVATEFILE") return;


        }

        #endregion 增加工程、附件函、方案及文件节点
        #endregion 增加公共节点下面的表单

        /// <summary>
        /// Read only when a template list is loaded. Turning it off later stops new wiring but
        /// leaves handlers already attached to the TreeView.
        /// </summary>
        private bool _AllowTemplateDrag = true;
        public bool AllowTemplateDrag
        {
            set { _AllowTemplateDrag = value; }
            get { return _AllowTemplateDrag; }
        }

        #region 以下为拖动排序
        private void TreeViewLeft_DragDrop(object sender, DragEventArgs e)
        {

            // The drag data is the node passed to DoDragDrop in ItemDrag, stored under its type's
            // full name. The drop point arrives in screen coordinates and is converted to client
            // coordinates to find the node under the cursor.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode DestinationNode;
                Point p = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));

                TreeNode DestNode = ((TreeView)sender).GetNodeAt(p);
                // Despite its name, DestinationNode is the dragged node and DestNode is the drop
                // target; both must belong to the same TreeView.
                DestinationNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                if (DestNode != null && DestNode.TreeView == DestinationNode.TreeView)
                {
                    TreeNode NewNode = DestNode; ;

                    if (NewNode == null)
                    {
                        return;//新结点都为空，直接退出
                    }
                    object oNewNodeTag = NewNode.Tag;
                    if (oNewNodeTag == null)
                    {
                        return;
                    }

                    // The target's TypeFlag picks the save routine. A @PRJSORT target takes the
                    // dragged node as a new last child, and a template target takes it as a
                    // sibling placed before itself.
                    Selection sel = (Selection)oNewNodeTag;
                    if (sel.TypeFlag == "@PRJSORT")
                    {
                        // Arguments are passed target first and dragged node second, matching the
                        // DestinationNode and NewNode parameters.
                        SetNewNodeIndexInSortNode(DestNode, DestinationNode);
                    }

                    if (sel.TypeFlag == "@PRIVATESHEET" || sel.TypeFlag == "@PUBLICSHEET")
                    {
                        SetNewNodeIndexInModeNode(DestNode, DestinationNode);
                    }
                }
            }
        }

        /// <summary>
        /// 在父节点下新增一个子节点(TypeFlag:@PRJSORT)
        /// </summary>
        /// <param name="DestinationNode"></param>
        /// <param name="NewNode"></param>
        public virtual void SetNewNodeIndexInSortNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            object oDestTag = DestinationNode.Tag;
            if (oDestTag == null)
            {

            }
            else
            {
                // A target with no Tag, or with any flag but @PRJSORT, changes nothing.
                Selection destSel = (Selection)oDestTag;
                if (destSel.TypeFlag != "@PRJSORT")
                {
                    return;
                }
                //移除旧节点，增加一个弃用节点
                TreeNode newNodeTemp = (TreeNode)NewNode.Clone();

                DestinationNode.Nodes.Add(newNodeTemp);
                string oldNodeID = ((Selection)newNodeTemp.Tag).ID;
                NewNode.Remove();

                //目标节点属性
                Selection sel = (Selection)DestinationNode.Tag;
                string code = sel.Code;

                // Fetches the rows of every sheet whose PRJSORT is the target's code, plus the
                // moved sheet's row, so that the moved row can be reassigned.
                DataSet ds = (DataSet)Cyroto.Services.Agent.CallService(
                        "Cyroto.BO.BOBase.dll", "GetDataSet",
                    "SELECT ID ,DISPORDER ,PRJSORT FROM  BIZ_CDR_PRJSHEET WHERE PRJSORT = '" + SqlText(code) + "' OR ID = '" + SqlText(oldNodeID) + "'");

                // Each child's position becomes its DISPORDER and the target code becomes its
                // PRJSORT. For example, children A and B plus a moved C get 0, 1 and 2, and C's
                // row takes the new PRJSORT. Children with no fetched row are skipped.
                for (int i = 0; i < DestinationNode.Nodes.Count; i++)
                {
                    TreeNode tn = DestinationNode.Nodes[i];
                    Selection sel1 = (Selection)tn.Tag;
                    string selNodeID = sel1.ID;
                    DataRow[] dr = ds.Tables[0].Select("ID = '" + selNodeID + "'");
                    if (dr.Length > 0)
                    {
                        dr[0]["DISPORDER"] = i;
                        dr[0]["PRJSORT"] = code;
                    }
                }

                string serverClassName = "Cyroto.BO.BOBase.dll";
                string serverMethod = "Update";
                object[] o = { ds };
                object retValue = Cyroto.Services.Agent.CallService(serverClassName, serverMethod, o);
                // Any result whose string is not "1" shows a warning; the tree keeps its new order
                // either way.
                if (retValue.ToString() != "1")
                {
                    FrameManager.ShowWarning("保存不成功！");
                }

            }
        }

        /// <summary>
        /// Moves the dragged template in front of the one it was dropped on and saves the new order
        /// of all siblings.
        /// </summary>
        public virtual void SetNewNodeIndexInModeNode(TreeNode DestinationNode, TreeNode NewNode)
        {
            object oDestTag = DestinationNode.Tag;
            if (oDestTag == null)
            {

            }
            else
            {
                Selection destSel = (Selection)oDestTag;
                if ((destSel.TypeFlag != "@PRIVATESHEET" && destSel.TypeFlag != "@PUBLICSHEET") || DestinationNode == NewNode)
                {
                    return;
                }


                //移除旧节点，增加一个弃用节点
                int j = 0;

                //因为如果是在docbase及prjsheetmgr画面中进行拖动，因为是通过搜索查询出来的数据，所以得到的index只是查询表的索引，和画面中的索引不一样，所以需要采用此方法
                for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
                {
                    if (DestinationNode.Parent.Nodes[i] == DestinationNode)
                    {
                        j = i;
                        break;
                    }
                }

                TreeNode newNodeTemp = (TreeNode)NewNode.Clone();

                // Inserting at the target's old index puts the clone just before the target. For
                // siblings A, B, C, D with D dropped on B, j = 1 gives A, D', B, C, D, and after D
                // is removed A, D', B, C. A dropped on C gives j = 2 and ends as B, A', C, D.
                DestinationNode.Parent.Nodes.Insert(j, newNodeTemp);
                // Selecting the clone raises AfterSelect where GetSheetTree wired it. The click
                // handler then clears the clone's children, and no loader matches a template flag,
                // so no query runs.
                newNodeTemp.TreeView.SelectedNode = newNodeTemp;

                string oldNodeID = ((Selection)newNodeTemp.Tag).ID;
                NewNode.Remove();

                string ids = "'" + SqlText(oldNodeID) + "'";
                foreach (TreeNode sibling in DestinationNode.Parent.Nodes)
                {
                    ids += ",'" + SqlText(((Selection)sibling.Tag).ID) + "'";
                }

                DataSet ds = (DataSet)Cyroto.Services.Agent.CallService(
                        "Cyroto.BO.BOBase.dll", "GetDataSet",
                    "SELECT ID ,DISPORDER ,PRJSORT FROM  BIZ_CDR_PRJSHEET WHERE ID IN (" + ids + ")");

                // As in the sort version, each sibling's index becomes its DISPORDER; with A, D',
                // B, C that is 0, 1, 2 and 3.
                for (int i = 0; i < DestinationNode.Parent.Nodes.Count; i++)
                {
                    TreeNode tn = DestinationNode.Parent.Nodes[i];
                    Selection sel1 = (Selection)tn.Tag;
                    string selNodeID = sel1.ID;
                    DataRow[] dr = ds.Tables[0].Select("ID = '" + selNodeID + "'");
                    if (dr.Length > 0)
                    {
                        dr[0]["DISPORDER"] = i;
                    }
                }

                string serverClassName = "Cyroto.BO.BOBase.dll";
                string serverMethod = "Update";
                object[] o = { ds };
                object retValue = Cyroto.Services.Agent.CallService(serverClassName, serverMethod, o);
                if (retValue.ToString() != "1")
                {
                    FrameManager.ShowWarning("保存不成功！");
                }
            }
        }

        private void TreeViewLeft_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any drag over the tree as a move; DragDrop decides what a drop actually
            // does.
            e.Effect = DragDropEffects.Move;


        }

        /// <summary>
        /// Starts a drag only for template nodes. DoDragDrop runs until the drop ends, and the
        /// TreeNode passed to it is what DragDrop reads back.
        /// </summary>
        private void TreeViewLeft_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode tn = e.Item as TreeNode;
            object oTreeViewTag = tn.Tag;
            if (oTreeViewTag == null)
            {

            }
            else
            {
                Selection sel = (Selection)oTreeViewTag;
                if (sel.TypeFlag != "@PRIVATESHEET" && sel.TypeFlag != "@PUBLICSHEET")
                {
                    return;
                }

                if (tn.TreeView != null)
                {
                    tn.TreeView.DoDragDrop(e.Item, DragDropEffects.Move);
                }
            }
        }
        #endregion


    }
}
