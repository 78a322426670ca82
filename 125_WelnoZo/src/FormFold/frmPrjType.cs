/*
 * Maintains a hierarchical catalogue table whose rows carry ID, Code, Description and a JYPGM
 * batch value. The table is shown as a tree, with a detail list of the selected node's children
 * beside it. On load the window is sized and the tree filled; selecting a node rebuilds the list,
 * reading each child's batch value from the database. Add, edit, delete and rename each run SQL
 * first and change the views only when the call succeeds. Tree nodes and list rows share the same
 * Selection objects as tags, and SetButtonStatus keeps buttons, menu items and label editing in
 * step with which view has focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Forms;

using Cyroto.Client;

namespace WelnoZo.FormFold
{
    public partial class frmPrjType : WelnoZo.baseForm.frmBase
    {
        /// <summary>
        /// Every statement in the form is built from this name, so a derived form can point the
        /// same window at another table by overriding it.
        /// </summary>
        protected virtual string tblName { get { return "BIZ_RWY_PROJECTTYPE"; } }

        public frmPrjType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in the SQL text, e.g. a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Any exception during setup is shown as a warning and the form stays open.
        /// </summary>
        private void frmPrjType_Load(object sender, EventArgs e)
        {
            try
	        {
                // Replaces the designer widths of 266 and 75 for the name and code columns; the
                // batch column keeps 116.
                this.columnHeader1.Width = 200;
                this.columnHeader3.Width = 150;
                this.Width = 534;
                this.Height = 314;
                this.StartPosition = FormStartPosition.CenterScreen;
                SetLayout();
                LoadTree();
	        }
	        catch (Exception ex)
	        {
		        MessageEx.WaringMsg(ex.Message);
	        }
        
        }

        /// <summary>
        /// Hides the OK and maintenance buttons so only Exit remains in the bottom panel; virtual
        /// so a derived form can show them.
        /// </summary>
        protected virtual void SetLayout()
        {
            try
            {
                btnModify.Visible = false;
                btnOK.Visible = false;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Exceptions here are shown as a warning; a failed load leaves the tree empty
        /// and, because the handler is attached after loading, AfterSelect unsubscribed.
        /// </summary>
        protected virtual void LoadTree()
        {
            try
            {
                Cyroto.Client.BizUIS.BizUIS bizUI = new Cyroto.Client.BizUIS.BizUIS();
                // Every handler later casts node tags to Selection, so the nodes this fills are
                // expected to carry Selection tags.
                bizUI.LoadTrees(this.tvMain, "GCHF", "铁路工程施工质量验收标准");
                // Attached only after the tree is filled, so a selection made during loading does
                // not rebuild the list.
                this.tvMain.AfterSelect += new TreeViewEventHandler(tvMain_AfterSelect);
                // The list uses the tree's image list instead of the designer's imageList1, so the
                // node ImageIndex copied in AfterSelect shows the same icon in both views.
                this.ltvMain.LargeImageList = this.tvMain.ImageList;
                this.ltvMain.SmallImageList = this.tvMain.ImageList;
                this.ltvMain.StateImageList = this.tvMain.ImageList;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }

        }

        protected virtual void tbtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (tvMain.SelectedNode == null)
                {
                    MessageEx.InfoMsg("请选择一个节点");
                    return;
                }

                Cyroto.Client.Selection sel = tvMain.SelectedNode.Tag as Cyroto.Client.Selection;

                bool bl = false;
                // Computes the next code under the parent's code from the CODE column; when the
                // call sets bl to true, the add stops before any dialog opens.
                string code = BizCommon.GetCodeColNextCode(tblName, "CODE", sel.Code, ref bl);

                if (bl)
                    return;

                // The dialog gets both views and the parent code; this handler does nothing after
                // ShowDialog, so saving and showing the new entry rest with the dialog.
                dlgPrjType frmDlg = new dlgPrjType(tvMain, ltvMain, sel.Code);
                frmDlg.Code = code;
                frmDlg.ShowDialog();
               
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        
        }

        protected virtual void tbtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                Cyroto.Client.Selection sel = null;
                string sql;

                // Focus decides which view the delete acts on; if neither view has focus, nothing
                // happens.
                if (tvMain.Focused)
                {
                    if (tvMain.SelectedNode == null)
                        return;

                    if (MessageEx.AskMsg("确认要删除吗？") !=DialogResult.OK)
                        return;

                    sel = tvMain.SelectedNode.Tag as Cyroto.Client.Selection;
                   
                    // The LIKE prefix removes the entry together with every row whose code starts
                    // with it, e.g. code 0102 matches 0102, 010201 and 01020105, so a whole
                    // subtree goes in one statement.
                    sql = "Delete " + tblName + " where Code like '" + SqlText(sel.Code) + "%' ";
                    if (!SQL.ExecSql(sql, SQL.ExecType.Delete, tblName, ""))
                        return;


                    // Removing the tree node also drops its child nodes, matching the rows just
                    // deleted.
                    tvMain.SelectedNode.Remove();
                    
                }
                else if (ltvMain.Focused)
                {
                    if (ltvMain.SelectedItems.Count < 1)
                        return;

                    if (MessageEx.AskMsg("确认要删除吗？") != DialogResult.OK)
                        return;

                    sel = ltvMain.SelectedItems[0].Tag as Cyroto.Client.Selection;

                    sql = "Delete " + tblName + " where Code like '" + SqlText(sel.Code) + "%' ";
                    if (!SQL.ExecSql(sql, SQL.ExecType.Delete, tblName, ""))
                        return;
                   
                    ltvMain.SelectedItems[0].Remove();
                    
                    // A list row is a child of the selected tree node, so its node is looked up
                    // among SelectedNode.Nodes by ID and removed to keep the tree in step.
                    TreeNode nd = null;
                    foreach (TreeNode tNode in tvMain.SelectedNode.Nodes)
                    {
                        Cyroto.Client.Selection sel2 = tNode.Tag as Cyroto.Client.Selection;
                        if (sel2.ID == sel.ID)
                        {
                            nd = tNode;
                            break;
                        }
                    }
                    if (nd != null)
                    {
                        nd.Remove();
                    }
                }
              

            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        
        }

        /// <summary>
        /// Returns JYPGM for the row with this ID, or "" when no row matches; Convert.ToString also
        /// turns a database null into "". On error it warns and returns "", so callers still get a
        /// value.
        /// </summary>
        protected virtual string GetBatchFromSelection(Selection sel)
        {
            try
            {
                string sql = "Select * from " + tblName + " where ID='" + SqlText(sel.ID) + "' ";
                DataSet ds = SQL.GetDataSet(sql);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    return Convert.ToString(ds.Tables[0].Rows[0]["JYPGM"]);
                }

                return "";
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return "";
            }
        }

        protected virtual void tvMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node == null)
                    return;

                // One row is added per direct child, with columns for name, batch and code in the
                // order of the headers; each child costs one query for its batch value.
                this.ltvMain.Items.Clear();
                foreach (TreeNode node in e.Node.Nodes)
                {
                    Cyroto.Client.Selection sel = node.Tag as Cyroto.Client.Selection;
                    ListViewItem item = ltvMain.Items.Add(node.Text,node.ImageIndex);

                    item.SubItems.Add(GetBatchFromSelection(sel));
                    item.SubItems.Add(sel.Code);
                    // The row's tag is the very Selection object held by the node, which edit and
                    // delete rely on when they change one view and look up the other.
                    item.Tag = node.Tag;
                }

                // Buttons are refreshed because which node is selected, such as the root, changes
                // what is allowed.
                SetButtonStatus();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected virtual void tbtnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Cyroto.Client.Selection sel = null;
                dlgPrjType frm;
                string sql;
                if (tvMain.Focused)
                {
                    if (tvMain.SelectedNode == null)
                        return;
                    sel = tvMain.SelectedNode.Tag as Cyroto.Client.Selection;

                    frm = new dlgPrjType(tvMain, ltvMain);
                    frm.Code = sel.Code;
                    frm.PrjName = sel.Description;
                    // The batch is not kept on Selection, so it is read again from the database
                    // before the dialog opens.
                    frm.Batch = GetBatchFromSelection(sel);
                    frm.ShowDialog();
                    if (frm.DialogResult == DialogResult.OK)
                    {
                        sql = "Update " + tblName + " Set Code='" + SqlText(frm.Code) + "',Description='" + SqlText(frm.PrjName) + "',JYPGM='" + SqlText(frm.Batch) + "' where ID='" + SqlText(sel.ID) + "' ";
                        // In the tree branch a commit statement is sent in the same batch as the
                        // update.
                        sql += "\r\n commit ";
                        if (SQL.ExecSql(sql, SQL.ExecType.Modify, tblName, "ID='" + SqlText(sel.ID) + "' "))
                        {
                            // Selection fields change only after the write succeeds; the list
                            // shows this node's children, not the node itself, so only the tree
                            // node's text is updated.
                            sel.Code = frm.Code;
                            sel.Description = frm.PrjName;
                            tvMain.SelectedNode.Tag = sel;
                            tvMain.SelectedNode.Text = frm.PrjName;
                        } 
                    }

                }
                else if (ltvMain.Focused)
                {
                    if (ltvMain.SelectedItems.Count < 1)
                        return;

                    sel = ltvMain.SelectedItems[0].Tag as Cyroto.Client.Selection;
                    
                    frm = new dlgPrjType(tvMain, ltvMain);
                    frm.Code = sel.Code;
                    frm.PrjName = sel.Description;
                    frm.Batch = GetBatchFromSelection(sel);
                    frm.ShowDialog();
                    if (frm.DialogResult == DialogResult.OK)
                    {
                        sql = "Update " + tblName + " Set Code='" + SqlText(frm.Code) + "',Description='" + SqlText(frm.PrjName) + "',JYPGM='" + SqlText(frm.Batch) + "' where ID='" + SqlText(sel.ID) + "' ";
                        if (SQL.ExecSql(sql, SQL.ExecType.Modify, tblName, "ID='" + SqlText(sel.ID) + "' "))
                        {
                            sel.Code = frm.Code;
                            sel.Description = frm.PrjName;
                            ltvMain.SelectedItems[0].Tag = sel;
                            ltvMain.SelectedItems[0].Text = frm.PrjName;
                            // Sub-item 1 holds the batch and sub-item 2 the code, in the order
                            // AfterSelect added them.
                            ltvMain.SelectedItems[0].SubItems[1].Text = frm.Batch;
                            ltvMain.SelectedItems[0].SubItems[2].Text = frm.Code;

                            if (tvMain.SelectedNode == null)
                                return;

                            // The node for this row carries the same Selection object, whose Code
                            // was just set to frm.Code, so the code comparison finds it; e.g.
                            // changing 0103 to 0109 first sets sel.Code to 0109, and the node then
                            // matches 0109.
                            foreach (TreeNode tNode in tvMain.SelectedNode.Nodes)
                            {
                                Cyroto.Client.Selection sel2 = tNode.Tag as Cyroto.Client.Selection;
                                if (sel2.Code == frm.Code)
                                {
                                    sel2.Description = frm.PrjName;
                                    tNode.Text = frm.PrjName;
                                }
                            }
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
        /// A double-click goes through Edit only while Edit is enabled, so it follows the same
        /// rules as the buttons, which exclude the tree's root node.
        /// </summary>
        protected virtual void ltvMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.tbtnEdit.Enabled)
            {
                tbtnEdit_Click(this.tbtnEdit, new EventArgs());
            }
        }

        private void tvMain_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.tbtnEdit.Enabled)
            {
                tbtnEdit_Click(this.tbtnEdit, new EventArgs());
            }
        }

        /// <summary>
        /// BeginEdit works only while the view's LabelEdit is true, which SetButtonStatus sets
        /// together with the Rename button; the database write happens in the AfterLabelEdit
        /// handlers.
        /// </summary>
        private void tbtnRename_Click(object sender, EventArgs e)
        {
            try
            {
                if (tvMain.Focused)
                {
                    if (tvMain.SelectedNode == null)
                        return;
                    tvMain.SelectedNode.BeginEdit();
                }
                else if (ltvMain.Focused)
                {
                    if (ltvMain.SelectedItems.Count < 1)
                        return;
                    ltvMain.SelectedItems[0].BeginEdit();
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void tvMain_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                if (e.Node == null)
                    return;

                // The label is null when the text is left unchanged or the edit is escaped; an
                // empty or null label is cancelled, so Description is never blanked through
                // renaming.
                if (String.IsNullOrEmpty(e.Label))
                {
                    e.CancelEdit = true;
                    return;
                }

                Cyroto.Client.Selection sel = e.Node.Tag as Cyroto.Client.Selection;
                string sql = "Update " + tblName + " Set Description='" + SqlText(e.Label) + "' where ID='" + SqlText(sel.ID) + "' ";
                // Cancelling the edit after a failed write or an exception restores the node's old
                // text.
                if (!SQL.ExecSql(sql, SQL.ExecType.Modify, tblName, "ID='" + SqlText(sel.ID) + "' "))
                    e.CancelEdit = true;
                else
                    sel.Description = e.Label;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                e.CancelEdit = true;
            }
        }

        private void ltvMain_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            try
            {
                // List rows are children of the selected tree node, and the sync step below
                // searches that node's children, so nothing is done without one.
                if (tvMain.SelectedNode == null)
                    return;

                if (String.IsNullOrEmpty(e.Label))
                {
                    e.CancelEdit = true;
                    return;
                }

                // e.Item is the row's index in the list.
                Cyroto.Client.Selection sel = this.ltvMain.Items[e.Item].Tag as Cyroto.Client.Selection;
                string sql = "Update " + tblName + " Set Description='" + SqlText(e.Label) + "' where ID='" + SqlText(sel.ID) + "' ";
                if (!SQL.ExecSql(sql, SQL.ExecType.Modify, tblName, "ID='" + SqlText(sel.ID) + "' "))
                {
                    e.CancelEdit = true;
                    return;
                }

                sel.Description = e.Label;

                // After the write, the tree child with the same ID gets the new text so both views
                // agree.
                TreeNode nd = null;
                foreach(TreeNode tNode in tvMain.SelectedNode.Nodes)
                {
                    Cyroto.Client.Selection sel2 = tNode.Tag as Cyroto.Client.Selection;
                    if (sel2.ID == sel.ID)
                    {
                        nd = tNode;
                        break;
                    }
                }
                if (nd != null)
                {
                    nd.Text = e.Label;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                e.CancelEdit = true;
            }
        }

        protected virtual void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // When the menu opens over the list, every command is enabled without checking for
                // a selected row; the handlers themselves return when nothing is selected.
                if (ltvMain.Focused)
                {
                    this.tbtnEdit.Enabled = true;
                    this.tbtnDelete.Enabled = true;
                    this.tbtnRename.Enabled = true;

                    this.cItemEdit.Enabled = true;
                    this.cItemDelete.Enabled = true;
                    this.cItemRename.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected virtual void SetButtonStatus()
        {
            try
            {
                // Worked cases: tree focused with the root selected gives false, so the root
                // cannot be edited, deleted or renamed; tree focused on a child gives true; list
                // focused with no row gives false; focus on neither view gives false.
                bool bl = (tvMain.SelectedNode != tvMain.Nodes[0] || !tvMain.Focused );

                if (!tvMain.Focused && !ltvMain.Focused)
                    bl = false;

                if (ltvMain.Focused && ltvMain.SelectedItems.Count < 1)
                    bl = false;

                tbtnEdit.Enabled = bl;
                tbtnDelete.Enabled = bl;
                tbtnRename.Enabled = bl;

                tvMain.LabelEdit = bl;

                cItemEdit.Enabled = bl;
                cItemDelete.Enabled = bl;
                cItemRename.Enabled = bl;

                // List renaming follows the Rename button, so the list can only be edited while a
                // row is selected.
                ltvMain.LabelEdit = tbtnRename.Enabled;

            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Checked again on focus entry and on list selection changes, because the enabled state
        /// depends on both.
        /// </summary>
        private void tvMain_Enter(object sender, EventArgs e)
        {
            SetButtonStatus();
        }

        private void ltvMain_Enter(object sender, EventArgs e)
        {
            SetButtonStatus();
        }

        private void ltvMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtonStatus();
        }

        /// <summary>
        /// Returns the Selection of the focused view, or null when neither view has focus; with no
        /// tree node or no list row selected, the indexing throws, and the catch warns and returns
        /// null.
        /// </summary>
        protected virtual Cyroto.Client.Selection GetCurrentSelection()
        {
            try
            {
                Cyroto.Client.Selection sel = null;
                if (this.tvMain.Focused)
                {
                    sel = tvMain.SelectedNode.Tag as Cyroto.Client.Selection;
                }
                else if (this.ltvMain.Focused)
                {
                    sel = ltvMain.SelectedItems[0].Tag as Cyroto.Client.Selection;
                }

                return sel;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The current entry, the table name and a caption built from the window title go to the
        /// upload helper; nothing happens when no entry is found.
        /// </summary>
        protected virtual void tbtnUpLoad_Click(object sender, EventArgs e)
        {
            try
            {
                Cyroto.Client.Selection sel = GetCurrentSelection();
                if (sel != null)
                {
                    WelnoZo.Classes.UpDownLoaderClassEx.UpLoad_BaseInfo(sel,tblName,this.Text+"-数据上传");
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Mirrors upload: the same entry and table name go to the download helper with a download
        /// caption.
        /// </summary>
        protected virtual void tbtnDownLoad_Click(object sender, EventArgs e)
        {
            try
            {
                Cyroto.Client.Selection sel = GetCurrentSelection();
                if (sel != null)
                {
                    WelnoZo.Classes.UpDownLoaderClassEx.DownLoad_BaseInfo(sel, tblName, this.Text + "-数据下载");
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}
