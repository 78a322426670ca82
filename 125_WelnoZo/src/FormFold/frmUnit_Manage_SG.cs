/*
 * Maintains the BIZ_RWY_SHIGONG records by reusing the selection form's tree and list as an
 * editor, driven from the context menu. Add works out the next code under the selected node and
 * hands it to dlgUnit_SG. Edit writes a changed code and name back by ID. Delete removes a record
 * and every record whose code starts with its code, together with the BIZ_RWY_SHIGONGREN rows
 * attached to them. Each operation acts on whichever of tree or list has focus, and the views
 * change only after SQL.ExecSql reports success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.FormFold
{
    public class frmUnit_Manage_SG : frmUnit_Select_SG
    {

        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_SHIGONG";
            }
        }
        private System.ComponentModel.IContainer components = null;
        public frmUnit_Manage_SG()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Replaces the base layout without calling it, so the OK and modify handlers that
        /// frmUnit_Select_SG.SetLayout adds are never attached here; both buttons are hidden and
        /// the context menu goes to both views.
        /// </summary>
        protected override void SetLayout()
        {
            try
            {
                this.btnModify.Visible = false;
                this.btnOK.Visible = false;
                this.ltvMain.Columns.Remove(this.columnHeader2);
                this.columnHeader1.Text = "施工单位名称";
                this.columnHeader3.Text = "施工单位编码";
                this.tvMain.ContextMenuStrip = this.contextMenuStrip1;
                this.ltvMain.ContextMenuStrip = this.contextMenuStrip1;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        protected override void tbtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tvMain.SelectedNode == null)
                {
                    MessageEx.InfoMsg("请选择一个节点");
                    return;
                }
                // The selected node's Code is the prefix for the new child code; a Tag that is not
                // a Selection makes the cast throw, and the message is shown.
                Selection pSEL = (Selection)this.tvMain.SelectedNode.Tag;
                bool bChange = false;
                string sCode = BizCommon.GetCodeColNextCode(this.tblName, "CODE", pSEL.Code, ref bChange);
                // A true bChange ends the add before any dialog opens.
                if (bChange) return;
                // This method writes nothing to the database; the dialog receives both views and
                // the parent code, along with the proposed code.
                dlgUnit_SG dlg = new dlgUnit_SG(this.tvMain, this.ltvMain, pSEL.Code);
                dlg.Code = sCode;
                dlg.ShowDialog();
                dlg.Dispose();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal; for example
        /// it's becomes it''s. Null passes through as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds text for a LIKE pattern: quotes are doubled first, then [, % and _ are each
        /// wrapped in brackets so they match literally. The [ replacement must run first, or the
        /// brackets added for % and _ would be escaped again. Example: A_1 becomes A[_]1, so A[_]1%
        /// matches codes starting with A_1 but not AB1.
        /// </summary>
        private static string SqlLikeText(string value)
        {
            return value == null ? null : SqlText(value).Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        protected override void tbtnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Selection pSEL = null;
                // Focus picks the target: the selected node when the tree has focus, the first
                // selected item when the list has focus, and nothing at all when neither does.
                if (this.tvMain.Focused)
                {
                    if (this.tvMain.SelectedNode == null)
                        return;
                    pSEL = (Selection)this.tvMain.SelectedNode.Tag;
                    using (dlgUnit_SG dlg = new dlgUnit_SG(this.tvMain, this.ltvMain))
                    {
                        dlg.Code = pSEL.Code;
                        dlg.PrjName = pSEL.Description;
                        dlg.ShowDialog();
                        if (dlg.DialogResult == DialogResult.OK)
                        {
                            // The row is found by ID, so a changed code still updates the same row.
                            string sSQL = "Update " + this.tblName + " Set Code='" + SqlText(dlg.Code) + "',Description='" + SqlText(dlg.PrjName) + "' where ID='" + pSEL.ID + "' ";
                            // The Selection and the node text change only when ExecSql returns true,
                            // so a failed update leaves the display as it was.
                            if (SQL.ExecSql(sSQL, SQL.ExecType.Modify, this.tblName, "ID='" + pSEL.ID + "' "))
                            {
                                pSEL.Code = dlg.Code;
                                pSEL.Description = dlg.PrjName;
                                this.tvMain.SelectedNode.Tag = pSEL;
                                this.tvMain.SelectedNode.Text = dlg.PrjName;
                            }
                        }
                    }
                }
                else if (this.ltvMain.Focused)
                {
                    if (this.ltvMain.SelectedItems.Count < 1)
                        return;
                    pSEL = (Selection)this.ltvMain.SelectedItems[0].Tag;
                    using (dlgUnit_SG dlg = new dlgUnit_SG(this.tvMain, this.ltvMain))
                    {
                        dlg.Code = pSEL.Code;
                        dlg.PrjName = pSEL.Description;
                        dlg.ShowDialog();
                        if (dlg.DialogResult == DialogResult.OK)
                        {
                            string sSQL = "Update " + this.tblName + " Set Code='" + SqlText(dlg.Code) + "',Description='" + SqlText(dlg.PrjName) + "' where ID='" + pSEL.ID + "' ";
                            if (SQL.ExecSql(sSQL, SQL.ExecType.Modify, this.tblName, "ID='" + pSEL.ID + "' "))
                            {
                                pSEL.Code = dlg.Code;
                                pSEL.Description = dlg.PrjName;
                                this.ltvMain.SelectedItems[0].Tag = pSEL;
                                this.ltvMain.SelectedItems[0].Text = dlg.PrjName;
                                this.ltvMain.SelectedItems[0].SubItems[1].Text = dlg.Code;
                                if (this.tvMain.SelectedNode == null)
                                    return;
                                // Children of the selected tree node whose Code equals the new code
                                // take the new name, so tree labels follow an edit made in the list.
                                foreach (TreeNode tn in this.tvMain.SelectedNode.Nodes)
                                {
                                    Selection sel = (Selection)tn.Tag;
                                    if (sel.Code == dlg.Code)
                                    {
                                        sel.Description = dlg.PrjName;
                                        tn.Text = dlg.PrjName;
                                    }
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

        protected override void ltvMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click edits only while the edit button is enabled, so whatever enables or
            // disables that button also governs double-click.
            if (this.tbtnEdit.Enabled)
            {
                this.tbtnEdit_Click(this.tbtnEdit, new EventArgs());
            }
        }

        protected override void tbtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                Selection pSEL = null;
                if (this.tvMain.Focused)
                {
                    if (this.tvMain.SelectedNode == null)
                        return;
                    // Nothing is deleted unless the confirmation returns OK.
                    if (MessageEx.AskMsg("确认要删除吗？") != DialogResult.OK)
                        return; ;
                    pSEL = (Selection)this.tvMain.SelectedNode.Tag;
                    // Used as a prefix, the code also matches descendants: for code 01 the pattern
                    // 01% matches 01, 0101, 0102 and so on.
                    string sSQL = "Delete " + this.tblName + " where Code like '" + SqlLikeText(pSEL.Code) + "%' ";
                    //删除施工单位--->同时删除对应负责人
                    sSQL = "Delete BIZ_RWY_SHIGONGREN where ParentCode in (Select ID from " + this.tblName +
                           " where Code like '" + SqlLikeText(pSEL.Code) + "%') \r\n " + sSQL;
                    // The person delete comes first in the batch because its subquery looks up IDs
                    // in this table; once the unit rows were gone it would match nothing. Both
                    // statements go to ExecSql in one call, separated by a line break.
                    if (!SQL.ExecSql(sSQL, SQL.ExecType.Delete, this.tblName, ""))
                        return;
                    // Removing the node also removes its child nodes from the tree.
                    this.tvMain.SelectedNode.Remove();
                }
                else if (this.ltvMain.Focused)
                {
                    if (this.ltvMain.SelectedItems.Count < 1)
                        return;
                    if (MessageEx.AskMsg("确认要删除吗？") != DialogResult.OK)
                        return; ;
                    pSEL = (Selection)this.ltvMain.SelectedItems[0].Tag;
                    string sSQL = "Delete " + this.tblName + " where Code like '" + SqlLikeText(pSEL.Code) + "%' ";
                    //删除施工单位--->同时删除对应负责人
                    sSQL = "Delete BIZ_RWY_SHIGONGREN where ParentCode in (Select ID from " + this.tblName +
                                               " where Code like '" + SqlLikeText(pSEL.Code) + "%') \r\n " + sSQL;
                    if (!SQL.ExecSql(sSQL, SQL.ExecType.Delete, this.tblName, ""))
                        return;
                    // After the list item is removed, the child of the selected tree node with the
                    // same ID is found and removed, so both views drop the record; the loop stops
                    // at the first match.
                    this.ltvMain.SelectedItems[0].Remove();
                    if (this.tvMain.SelectedNode == null)
                        return;
                    TreeNode del = null;
                    foreach (TreeNode tn in this.tvMain.SelectedNode.Nodes)
                    {
                        Selection sel = (Selection)tn.Tag;
                        if (sel.ID == pSEL.ID)
                        {
                            del = tn; break;
                        }
                    }
                    if (del != null)
                    {
                        del.Remove();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("施工单位", 0, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUnit_Manage_SG));
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ltvMain
            // 
            this.ltvMain.Size = new System.Drawing.Size(362, 243);
            // 
            // tvMain
            // 
            this.tvMain.ImageIndex = 0;
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "TOPNODE";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Tag = resources.GetObject("treeNode1.Tag");
            treeNode1.Text = "施工单位";
            this.tvMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvMain.SelectedImageIndex = 0;
            this.tvMain.Size = new System.Drawing.Size(161, 243);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "OpenFile.ico");
            this.imageList1.Images.SetKeyName(1, "CLOSED.BMP");
            this.imageList1.Images.SetKeyName(2, "delete.bmp");
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "施工单位名称";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "施工单位编码";
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(529, 268);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 268);
            // 
            // frmUnit_Manage_SG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 306);
            this.Name = "frmUnit_Manage_SG";
            this.Text = "施工单位-维护";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
