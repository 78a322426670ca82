/*
 * Handles drag-and-drop and template upkeep for the two trees passed in and for the report list.
 * Each change is saved as SQL built here and run through SQL.ExecSql or Agent.CallService.
 * Dropping a tagged node from another tree onto a project node inserts a
 * BIZ_RWY_PROJECT_USEDREPORT row linking the template to that node. Dragging within one tree among
 * siblings rewrites their stored order. Deletion removes recorded data rows first, then attachment
 * rows, then the template. After a save, the selection is cleared and restored so selection events
 * fire again, and every public entry point shows exceptions as a warning instead of passing them
 * on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelnoZo.FormFold;
using WelnoZo.Controls;
using System.Data;
using Cyroto.Bases.ClassBases;
using Cyroto.Services;
using Cyroto.Client;
using Cyroto.Common.ContextCache;

namespace WelnoZo.Classes
{
    public class ExcuteInvokeEx : Cyroto.Projects.RailWay.ExcuteInvoke
    {
        /// <summary>
        /// Project tree. When something is dropped on the report list, its selected node is the
        /// target, not the drop point, and its own nodes may not be dropped onto that list.
        /// </summary>
        private TreeView MainListTree;
        /// <summary>
        /// Second tree whose nodes lv_Report_DragEnter likewise refuses.
        /// </summary>
        private TreeView SheetTree;
        /// <summary>
        /// Copied onto every TempateDesignControlEx made by OpenTemplate and NewTemplate; stays
        /// empty unless a caller sets it.
        /// </summary>
        public string ReportHeader = "";

        public ExcuteInvokeEx(TreeView in_tv, TreeView in_SheetTV)
        {
            MainListTree = in_tv;
            SheetTree = in_SheetTV;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null gives an empty string instead of throwing.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Attaches the dragged node's template to the node currently selected in MainListTree;
        /// where on the list the drop happened plays no part.
        /// </summary>
        public void lv_Report_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
                {
                    if (MainListTree.SelectedNode == null)
                    {
                        MessageEx.InfoMsg("请选择一个工程节点");
                        return;
                    }

                    //目标节点
                    TreeNode SelectTreeNode = MainListTree.SelectedNode;
                    // Untagged and top-level nodes cannot take a template, so the drop ends with
                    // no message.
                    if(SelectTreeNode.Tag == null)
                        return;
                    Selection SelectSel = (Selection)SelectTreeNode.Tag;
                    if (SelectSel.TypeFlag == "@TOPNODE")
                        return;
                    //原始节点
                    TreeNode sourcenode = (TreeNode)(e.Data.GetData("System.Windows.Forms.TreeNode"));
                    //同一棵Tree里面移动，为本软件接口兼容
                    if (SelectTreeNode.TreeView == sourcenode.TreeView)
                        return;
                    else
                    {
                        SaveTemlateBySheet(SelectTreeNode, sourcenode);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Allows Move only for data that is not a TreeNode from MainListTree or SheetTree. For
        /// those nodes Effect keeps its starting value, so Windows Forms does not raise DragDrop on
        /// the list.
        /// </summary>
        public void lv_Report_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
                {
                    TreeNode node = (TreeNode)(e.Data.GetData("System.Windows.Forms.TreeNode"));
                    if (MainListTree == node.TreeView || SheetTree == node.TreeView)
                        return;
                }
                e.Effect = DragDropEffects.Move;
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// 拖拽事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void TreeView_ItemDrags(object sender, ItemDragEventArgs e)
        {
            try
            {
                // Only tagged nodes ever start a drag, which is what the Tag checks in the drop
                // handlers rely on. DoDragDrop does not return until the drop completes or is
                // cancelled.
                TreeNode t = e.Item as TreeNode;
                object obj = t.Tag;
                if (obj == null)
                {
                    return;
                }
                if (t.TreeView != null)
                {
                    t.TreeView.DoDragDrop(e.Item, DragDropEffects.Move);
                }
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        public override void TreeView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Check that there is a TreeNode being dragged
                if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode",false))
                {
                    //目标节点
                    TreeNode AimNode = ((TreeView)sender).GetNodeAt(((TreeView)sender).PointToClient(new System.Drawing.Point(e.X, e.Y)));
                    //原始节点
                    TreeNode sourcenode = (TreeNode)(e.Data.GetData("System.Windows.Forms.TreeNode"));
                    // GetNodeAt takes client coordinates while e.X and e.Y are screen coordinates,
                    // hence PointToClient above. A drop on empty space gives null and is ignored.
                    if (AimNode == null)
                    {
                        return;
                    }
                    // A node taken out of its tree during the drag has no TreeView and is ignored.
                    if (sourcenode.TreeView == null) return;
                    // A node from another tree attaches its template to the node under the cursor;
                    // a node from the same tree means a reorder.
                    if (AimNode.TreeView != sourcenode.TreeView)
                    {
                        object obj = AimNode.Tag;
                        if (obj == null)
                        {
                            return;
                        }
                        // Throws when Tag is not a Selection, and the catch reports it.
                        Selection Sel = (Selection)obj;
                        SaveTemlateBySheet(AimNode, sourcenode);
                    }
                    else
                    {
                        // Reordering happens only among siblings under the same non-null parent,
                        // so root nodes and moves across parents do nothing.
                        if (AimNode.Parent != null && sourcenode.Parent != null && AimNode.Parent == sourcenode.Parent)
                        {
                            // The tree itself is not rearranged: a copy of the sibling order is
                            // edited and written to the database. With A,B,C,D, dragging A onto C
                            // removes index 0 (B,C,D) and inserts at 2 (B,C,A,D), so A lands after
                            // C. Dragging D onto B gives A,D,B,C, so D lands before B.
                            List<TreeNode> nodes = new List<TreeNode>();
                            foreach (TreeNode node in AimNode.Parent.Nodes)
                            {
                                nodes.Add(node);
                            }
                            nodes.RemoveAt(sourcenode.Index);
                            nodes.Insert(AimNode.Index, sourcenode);
                            UpdateNodeIndex(nodes);
                            // Clearing first makes the next assignment a real change, so
                            // AfterSelect fires even if the parent was already selected.
                            AimNode.TreeView.SelectedNode = null;
                            AimNode.TreeView.SelectedNode = AimNode.Parent;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// 把一组树节点的次序更新到数据库
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        private bool UpdateNodeIndex(List<TreeNode> nodes)
        {
            //遍历所有的节点数据，返回更新该节点需要的Sql
            try
            {
                // Statements for all nodes are joined into one batch. The list position becomes
                // the stored order, so the first node gets 0.
                string Sql = "";
                string sTableName = "";
                string sCondition = "";
                for (int i = 0; i < nodes.Count; i++)
                {
                    // Each node that yields SQL overwrites the ref table and condition, so only
                    // the last such node's values go to ExecSql with the whole batch.
                    Sql += UpdateNodeIndex(nodes[i], i, ref sTableName, ref sCondition);
                }
                // When no node produced SQL there is nothing to run, and this counts as success.
                if (string.IsNullOrEmpty(Sql)) return true;
                return SQL.ExecSql(Sql, SQL.ExecType.Modify, sTableName, sCondition);
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// 更新某节点在数据库的次序
        /// </summary>
        /// <param name="node"></param>
        /// <param name="Index"></param>
        private string UpdateNodeIndex(TreeNode node, int Index, ref string sTableName, ref string sCondition)
        {
            try
            {
                // A Tag that is not a Selection throws here. The catch then returns an empty
                // string, so the batch just leaves that node out.
                Selection sel = (Selection)node.Tag;
                string sql = "";
                // The quoted ID goes into both the statement and the condition handed back.
                string sID = SqlText(sel.ID);
                switch (sel.TypeFlag)
                {
                    // @TOPNODE and unknown flags produce no SQL and leave the ref values
                    // untouched.
                    case "@TOPNODE":
                        break;
                    case "@PRJ":
                        sql = "Update BIZ_RWY_PROJECT Set DispIndex=" + Index.ToString() + " where ID='" + sID + "' ";
                        sTableName = "BIZ_RWY_PROJECT"; sCondition = "ID='" + sID + "' ";
                        break;
                    case "@CONTANCT":
                        sql = "Update BIZ_RWY_CONTANCT Set DispIndex=" + Index.ToString() + " where ID='" + sID + "' ";
                        sTableName = "BIZ_RWY_CONTANCT"; sCondition = "ID='" + sID + "' ";
                        break;
                    case "@SPECIAL":
                        sql = "Update BIZ_RWY_SPECIAL Set DispIndex=" + Index.ToString() + " where ID='" + sID + "' ";
                        sTableName = "BIZ_RWY_SPECIAL"; sCondition = "ID='" + sID + "' ";
                        break;
                    case "@UNIT":
                        sql = "Update BIZ_RWY_UNITPRJ Set DispIndex=" + Index.ToString() + " where ID='" + sID + "' ";
                        sTableName = "BIZ_RWY_UNITPRJ"; sCondition = "ID='" + sID + "' ";
                        break;
                    case "@DEPT":
                        sql = "Update BIZ_RWY_DEPT Set DispIndex=" + Index.ToString() + " where ID='" + sID + "' ";
                        sTableName = "BIZ_RWY_DEPT"; sCondition = "ID='" + sID + "' ";
                        break;
                    case "@ITEM":
                        sql = "Update BIZ_RWY_ITEM Set DispIndex=" + Index.ToString() + " where ID='" + sID + "' ";
                        sTableName = "BIZ_RWY_ITEM"; sCondition = "ID='" + sID + "' ";
                        break;
                    // Templates keep their order in the DISPORDER column of BIZ_CDR_PRJMODEUSE
                    // rather than in a DispIndex column.
                    case "@TEMPLET":
                        sql = "Update BIZ_CDR_PRJMODEUSE Set DISPORDER=" + Index.ToString() + " where ID='" + sID + "' ";
                        sTableName = "BIZ_CDR_PRJMODEUSE"; sCondition = "ID='" + sID + "' ";
                        break;
                    default:
                        break;
                }
                return sql;
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Links the template tagged on FromNode to ToNode with one BIZ_RWY_PROJECT_USEDREPORT row.
        /// PRJMODE gets the template ID, PRJSORT the target ID, TYPEFLAG the target's type flag and
        /// Mode the name the user types.
        /// </summary>
        public override void SaveTemlateBySheet(TreeNode ToNode, TreeNode FromNode)
        {
            try
            {            
                // A Tag that is not a Selection throws here and the catch reports it; a null Tag
                // returns quietly.
                Selection FromSel = (Selection)FromNode.Tag;
                Selection AimSel = (Selection)ToNode.Tag;
                if (FromSel == null || AimSel == null)
                {
                    return;
                }
                string FromID = FromSel.ID;
                string ToID = AimSel.ID;

                // The name defaults to the dragged node's text; an empty result or a cancel stops
                // before anything is written.
                string sModeName = dlgRename.GetOneText(FromNode.Text, "保存数据", "模板名称");
                if (string.IsNullOrEmpty(sModeName)) return;

                bool Flg = false;
                // Next value for the CODE column, stored with the new row.
                string CodeCol = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_RWY_PROJECT_USEDREPORT", "CODE", "", ref Flg);
                // A fresh GUID gives the row its ID and gives ExecSql a condition that matches
                // only this row.
                string sNewID =Guid.NewGuid().ToString();
                string SaveSql = "Insert Into BIZ_RWY_PROJECT_USEDREPORT (ID,SCUS,SCST,SCSV,SCTS,CROSHSFML,VIEWDLL,VIEWCLASS,CODE,PRJSORT,SCPT,PRJMODE,TYPEFLAG,Mode) values ('"
                    + sNewID + "','"
                    + SqlText(ClientLoginInfos.ClientLoginInfo.UserName) + "','"
                    + SqlText(Cyroto.Client.BizCommon.GetLocalSite()) + "',0,'"
                    + DateTime.Now.ToString() + "','','Cyroto.Client.Doc.DataManage.dll','Cyroto.Client.Doc.DataManage.TemplateHeiway','" + SqlText(CodeCol) + "','"
                    + SqlText(ToID) + "',1,'" + SqlText(FromID) + "','" + SqlText(AimSel.TypeFlag) + "','" + SqlText(sModeName) + "') ";
                // Nothing is refreshed when the insert does not succeed.
                if (SQL.ExecSql(SaveSql, SQL.ExecType.Add, "BIZ_RWY_PROJECT_USEDREPORT", "ID='" + sNewID + "' ") == false) return;

                //刷新该模板节点下的子节点
                if (AimSel != null)
                {
                    // Reselects whatever node is currently selected, which need not be ToNode.
                    // Clearing first makes the reassignment raise selection events again.
                    TreeNode treenode = ToNode.TreeView.SelectedNode;
                    ToNode.TreeView.SelectedNode = null;
                    ToNode.TreeView.SelectedNode = treenode;
                }
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Deletes one attachment, found by Row's ID in BIZ_RWY_PROJECT_USEDREPORT, together with
        /// every BIZ_CDR_PRJDATA record whose SCPT points at it. Returns true only when both
        /// prompts are accepted and nothing throws.
        /// </summary>
        public bool DelTemlate(DataRow Row)
        {
            try
            {
                if (MessageBoxs.ShowAskMessage("您要删除\"" + Convert.ToString(Row["Mode"]) + "\"吗？") == DialogResult.No)
                {
                    return false;
                }
                string TemplateID = Convert.ToString(Row["ID"]);
                // A second prompt, because the recorded data is deleted too.
                if (MessageBoxs.ShowAskMessage("如果删除\"" + Convert.ToString(Row["Mode"]) + "\"模版，所有与之有关的数据也将删除，确定要删除吗？") == DialogResult.No)
                {
                    return false;
                }

                //删除模板对应数据内容
                DataTable dt = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataTable", new object[]{"select ID from BIZ_CDR_PRJDATA where SCPT = '"
                    + SqlText(TemplateID) + "'"}) as DataTable;

                // Each data row goes through the inherited Delete and then SetDataZero on its
                // CONTENT column; the attachment row is deleted only after this loop.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string ID = dt.Rows[i]["id"].ToString();
                    Delete(ID);

                    //另外删除状态信息表里的数据
                    Agent.CallService("Cyroto.BO.LoginBO.dll", "SetDataZero", new object[]{"BIZ_CDR_PRJDATA",
                        "CONTENT", ID,"txt"});
                }

                //删除模板里面模板
                string sSql = "delete from BIZ_RWY_PROJECT_USEDREPORT where ID='" + SqlText(TemplateID) + "'";
                Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sSql });
                return true;
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Deletes the template design selected in Tree, but only when no
        /// BIZ_RWY_PROJECT_USEDREPORT row refers to it through prjmode.
        /// </summary>
        public override void DelMode(TreeView Tree)
        {
            try
            {
                if (Tree.SelectedNode == null)
                {
                    return;
                }
                if (MessageBoxs.ShowAskMessage("确定要删除\"" + Tree.SelectedNode.Text + "\"吗？") == DialogResult.No)
                {
                    return;
                }

                //模版ID检查检查看是否有被使用，有的话不能删除
                Selection sel = Tree.SelectedNode.Tag as Selection;
                string ModeID = sel.ID;
                string Sql = "select ID from BIZ_RWY_PROJECT_USEDREPORT where prjmode = '" + SqlText(ModeID) + "'";
                object obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", new object[] { Sql });

                // A non-null scalar means at least one attachment row was found, and deletion
                // stops with a warning.
                if (obj != null)
                {
                    MessageBoxs.ShowWarningMessage("\"" + Tree.SelectedNode.Text + "\"正在使用中，不能删除！");
                    return;
                }
                //删除真实的模版信息

                DelTrueTemlate(sel.ID);
                if (bln_Sign)
                    Tree.SelectedNode.Remove();
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Removes everything recorded against a template in dependency order after one more
        /// prompt. First go its BIZ_CDR_PRJDATA records, matched on PRJMODE, then all of its
        /// attachment rows, then its BIZ_CDR_PRJMODE row.
        /// </summary>
        public override void DelTrueTemlate(string TemplateID)
        {
            bln_Sign = false;
            try
            {
                string sTemplateID = TemplateID;
                if (MessageBoxs.ShowAskMessage("如果删该模版吗？所有与之有关的数据也将删除，确定要删除吗？") == DialogResult.No)
                {
                    return;
                }

                //删除模板对应数据内容
                DataTable dt = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataTable", new object[]{"select ID from BIZ_CDR_PRJDATA where PRJMODE = '" 
                    + SqlText(sTemplateID) + "'"}) as DataTable;
                // Cleanup for each row matches DelTemlate: Delete, then SetDataZero on CONTENT.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string ID = dt.Rows[i]["id"].ToString();
                    Delete(ID);

                    //另外删除状态信息表里的数据
                    Agent.CallService("Cyroto.BO.LoginBO.dll", "SetDataZero", new object[]{"BIZ_CDR_PRJDATA",
                        "CONTENT", ID,"txt"});
                }

                string sSql = "";
                sSql = "delete from BIZ_RWY_PROJECT_USEDREPORT where PRJMODE='" + SqlText(TemplateID) + "'";
                // Attachment rows are removed before the template row, both in a single
                // ExcuteCommands call.
                string[] varrSql = new string[] { sSql,"delete from BIZ_CDR_PRJMODE where ID='" + SqlText(TemplateID) + "'" };

                bln_Sign = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { varrSql }) != null;
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// 显示模版
        /// </summary>
        /// <param name="TemplateID"></param>
        public override void OpenTemplate(string TemplateID)
        {
            try
            {
                // The design control is created here so it can carry this object's ReportHeader;
                // the base class opens the template with it.
                TempateDesignControlEx ctl = new TempateDesignControlEx();
                base.OpenTemplate(TemplateID, ctl);
                // The header is assigned after base.OpenTemplate returns, whereas NewTemplate sets
                // it before handing the control over.
                ctl.ReportHeader = this.ReportHeader;                
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        public override void NewTemplate(TreeView Tree)
        {
            try
            {
                // Same control type as OpenTemplate, so designs made here and those opened later
                // share ReportHeader handling.
                TempateDesignControlEx ctl = new TempateDesignControlEx();
                ctl.ReportHeader = this.ReportHeader;
                base.NewTemplate(Tree, ctl);
            }
            catch (System.Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}
