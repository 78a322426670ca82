/*
 * Lets staff add, edit and delete construction units stored in BIZ_RWY_JIANSHE, turning the
 * inherited selection form's tree and list into a maintenance screen. SetLayout hides the pick
 * buttons, drops the middle list column and attaches the context menu to both views. Edit and
 * delete act on whichever of the tree or list has focus. They write to the database first and
 * change the on-screen Selection tags and text only after SQL.ExecSql reports success. Adding
 * computes a proposed code under the selected tree node and hands it, with both views, to dlgUnit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using Cyroto.Client;
using Cyroto.Bases;
using Cyroto.Services;
using Cyroto.Common.ContextCache;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 维护建设单位
    /// </summary>
    public class frmUnit_Manage : frmUnit_Select
    {
        /// <summary>
        /// Table name used by every statement on this form; the delete also reaches the person
        /// table BIZ_RWY_JIANSHE_FZR through this table's ID column.
        /// </summary>
        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_JIANSHE";
            }
        }
        /// <summary>
        /// Designer container; Dispose releases it when the form is disposed with disposing true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public frmUnit_Manage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubling each quote keeps a value inside its quoted SQL literal, e.g. a'b is sent as
            // a''b; null stays null, which C# string concatenation then renders as an empty
            // string.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 设置控件
        /// </summary>
        protected override void SetLayout()
        {
            try
            {
                // This form edits in place, so the selection form's modify and OK buttons are
                // hidden.
                btnModify.Visible = false;
                btnOK.Visible = false;
                // Removing columnHeader2 leaves name then code, which is why the edit handler
                // writes the code into SubItems[1].
                ltvMain.Columns.Remove(columnHeader2);
                columnHeader1.Text = "建设单位名称";
                columnHeader3.Text = "建设单位编码";
                // The designer sets both ContextMenuStrip properties to null, so the shared menu
                // is attached here.
                tvMain.ContextMenuStrip = contextMenuStrip1;
                ltvMain.ContextMenuStrip = contextMenuStrip1;
            }
            catch (System.Exception exc)
            {
                // A layout failure is shown as a warning instead of propagating.
                MessageEx.WaringMsg(exc.Message);
                return;
            }
        }
        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void tbtnAdd_Click(object sender, EventArgs e)
        {
            Cyroto.Client.Selection sel;
            try
            {
                #region 业务逻辑
                // A new unit is coded under a tree node, so nothing happens without one.
                if (tvMain.SelectedNode == null)
                {
                    MessageEx.InfoMsg("请选择一个节点");
                    return;
                }
                else
                {
                    sel = (Cyroto.Client.Selection)tvMain.SelectedNode.Tag;
                } 
                bool bErr=false;
                // The selected node's code is the prefix for the next CODE in the table; a true
                // bErr abandons the add before any dialog opens.
                string nextCode = Cyroto.Client.BizCommon.GetCodeColNextCode(tblName, "CODE", sel.Code, ref bErr);
                if (bErr) return;
                // dlgUnit receives both views and the parent code; this handler itself writes
                // nothing to the database.
                dlgUnit frm = new dlgUnit(tvMain, ltvMain, sel.Code);
                frm.Code = nextCode;
                frm.ShowDialog();
                frm.Dispose();
                #endregion
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return;
            }
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void tbtnEdit_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region 业务逻辑
                Cyroto.Client.Selection sel = null;
                dlgUnit frm;
                // Focus decides the target: the tree node when the tree has it, the first selected
                // list item when the list has it, and nothing when neither does.
                if (tvMain.Focused)
                {
                    if (tvMain.SelectedNode == null)
                        return;
                    sel = (Cyroto.Client.Selection)tvMain.SelectedNode.Tag;
                    using (frm = new dlgUnit(tvMain,ltvMain))
                    {
                        frm.Code = sel.Code;
                        frm.PrjName = sel.Description;
                        frm.ShowDialog();
                        if (frm.DialogResult == DialogResult.OK)
                        {
                            // The row is matched by ID, so the code and description can both change
                            // without losing the key.
                            string sSql = "Update " + tblName + " Set Code='" + SqlText(frm.Code) + "',Description='" + SqlText(frm.PrjName) + "' where ID='" + sel.ID + "' ";
                        
                            // The tag and text are refreshed only after the update succeeds, so a
                            // failed write leaves the screen showing the stored values.
                            if (SQL.ExecSql(sSql, SQL.ExecType.Modify, tblName, "ID='" + sel.ID + "' "))
                            {
                                sel.Code = frm.Code;
                                sel.Description = frm.PrjName;
                                tvMain.SelectedNode.Tag = sel;
                                tvMain.SelectedNode.Text = frm.PrjName;
                            }
                        }
                    }
                }
                else if (ltvMain.Focused)
                {
                    if (ltvMain.SelectedItems.Count < 1)
                        return;
                    // Only the first selected item is edited, even when several are selected.
                    sel = (Cyroto.Client.Selection)ltvMain.SelectedItems[0].Tag;
                    using (frm = new dlgUnit(tvMain, ltvMain))
                    {
                        frm.Code = sel.Code;
                        frm.PrjName = sel.Description;
                        frm.ShowDialog();
                        if (frm.DialogResult == DialogResult.OK)
                        {
                            string sSql = "Update " + tblName + " Set Code='" + SqlText(frm.Code) + "',Description='" + SqlText(frm.PrjName) + "' where ID='" + sel.ID + "' ";
                            if (SQL.ExecSql(sSql, SQL.ExecType.Modify, tblName, "ID='" + sel.ID + "' "))
                            {
                                sel.Code = frm.Code;
                                sel.Description = frm.PrjName;

                                ltvMain.SelectedItems[0].Tag = sel;
                                ltvMain.SelectedItems[0].Text = frm.PrjName;
                                ltvMain.SelectedItems[0].SubItems[1].Text = frm.Code;
                                if (tvMain.SelectedNode == null)
                                    return;
                                // Children of the selected tree node whose code equals the saved code
                                // get the new description, which keeps the tree in step with the list.
                                foreach (System.Windows.Forms.TreeNode nd in tvMain.SelectedNode.Nodes)
                                {
                                    Cyroto.Client.Selection st = (Cyroto.Client.Selection)nd.Tag;
                                    if (st.Code == frm.Code)
                                    {
                                        st.Description = frm.PrjName;
                                        nd.Text = frm.PrjName;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return;
            }
        }
        /// <summary>
        /// Double-clicking runs the edit only while the edit button is enabled, so it follows the
        /// same availability rule as the toolbar.
        /// </summary>
        protected override void ltvMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tbtnEdit.Enabled)
            {
                tbtnEdit_Click(tbtnEdit, new System.EventArgs());
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void tbtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                Cyroto.Client.Selection sel = null;
                #region 业务逻辑
                string sSql;
                // As in edit, the target comes from the focused view, and the user must confirm
                // before any SQL runs.
                if (tvMain.Focused)
                {
                    if (tvMain.SelectedNode == null)
                        return;
                    if (MessageEx.AskMsg("确认要删除吗？") != DialogResult.OK)
                        return;
                    sel = (Cyroto.Client.Selection)tvMain.SelectedNode.Tag;
                    // The LIKE pattern deletes the unit and every unit whose code starts with it,
                    // e.g. code 0101 matches 0101 and 010102 but not 0102.
                    sSql = "Delete " + tblName + " where Code like '" + SqlText(sel.Code) + "%' ";
                    // Persons come first in the same batch because their subquery reads unit IDs
                    // from the unit table; run after the unit delete, it would find none and leave
                    // those persons in place.
                    sSql = "Delete BIZ_RWY_JIANSHE_FZR where ParentCode in (Select ID from "+tblName+" where Code like '" + SqlText(sel.Code) + "%') \r\n " + sSql; 

                    if (!SQL.ExecSql(sSql, SQL.ExecType.Delete, tblName, ""))
                        return;
                    // TreeNode.Remove also drops the node's children, which matches the prefix
                    // delete.
                    tvMain.SelectedNode.Remove();
                }
                else if (ltvMain.Focused)
                {
                    if (ltvMain.SelectedItems.Count < 1)
                        return;
                    if (MessageEx.AskMsg("确认要删除吗？") != DialogResult.OK)
                        return;
                    sel = (Cyroto.Client.Selection)ltvMain.SelectedItems[0].Tag;

                    sSql = "Delete " + tblName + " where Code like '" + SqlText(sel.Code) + "%' ";
                    sSql = "Delete BIZ_RWY_JIANSHE_FZR where ParentCode in (Select ID from " + tblName + " where Code like '" + SqlText(sel.Code) + "%') \r\n " + sSql; 

                    if (!SQL.ExecSql(sSql, SQL.ExecType.Delete, tblName, ""))
                        return;
                    // The list item is removed first; the matching child of the selected tree node
                    // is then found by ID, not code, and removed as well.
                    ltvMain.SelectedItems[0].Remove();
                    if (tvMain.SelectedNode == null)
                        return;
                    //在树上删除
                    System.Windows.Forms.TreeNode tn = null;
                    foreach (System.Windows.Forms.TreeNode nd in tvMain.SelectedNode.Nodes)
                    {
                        Cyroto.Client.Selection st = (Cyroto.Client.Selection)nd.Tag;
                        if (st.ID == sel.ID)
                        {
                            tn = nd;
                            break;
                        }
                    }
                    if (tn != null)
                    {
                        tn.Remove();
                    }
                }
                #endregion
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return;
            }
        }

        #region Windows 窗体设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is non-null only once InitializeComponent has created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUnit_Manage));
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ltvMain
            // 
            this.ltvMain.ContextMenuStrip = null;
            this.ltvMain.LabelEdit = false;
            this.ltvMain.Size = new System.Drawing.Size(321, 210);
            // 
            // tvMain
            // 
            this.tvMain.ContextMenuStrip = null;
            this.tvMain.ImageIndex = 0;
            this.tvMain.LabelEdit = false;
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "TOPNODE";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Tag = ((object)(resources.GetObject("treeNode1.Tag")));
            treeNode1.Text = "建设单位";
            treeNode2.ImageIndex = 0;
            treeNode2.Name = "TOPNODE";
            treeNode2.SelectedImageIndex = 0;
            treeNode2.Tag = ((object)(resources.GetObject("treeNode2.Tag")));
            treeNode2.Text = "建设单位";
            treeNode3.ImageIndex = 0;
            treeNode3.Name = "TOPNODE";
            treeNode3.SelectedImageIndex = 0;
            treeNode3.Tag = ((object)(resources.GetObject("treeNode3.Tag")));
            treeNode3.Text = "建设单位";
            treeNode4.ImageIndex = 0;
            treeNode4.Name = "TOPNODE";
            treeNode4.SelectedImageIndex = 0;
            treeNode4.Tag = ((object)(resources.GetObject("treeNode4.Tag")));
            treeNode4.Text = "建设单位";
            treeNode5.ImageIndex = 0;
            treeNode5.Name = "TOPNODE";
            treeNode5.SelectedImageIndex = 0;
            treeNode5.Tag = ((object)(resources.GetObject("treeNode5.Tag")));
            treeNode5.Text = "建设单位";
            treeNode6.ImageIndex = 0;
            treeNode6.Name = "TOPNODE";
            treeNode6.SelectedImageIndex = 0;
            treeNode6.Tag = ((object)(resources.GetObject("treeNode6.Tag")));
            treeNode6.Text = "建设单位";
            treeNode7.ImageIndex = 0;
            treeNode7.Name = "TOPNODE";
            treeNode7.SelectedImageIndex = 0;
            treeNode7.Tag = ((object)(resources.GetObject("treeNode7.Tag")));
            treeNode7.Text = "建设单位";
            treeNode8.ImageIndex = 0;
            treeNode8.Name = "TOPNODE";
            treeNode8.SelectedImageIndex = 0;
            treeNode8.Tag = ((object)(resources.GetObject("treeNode8.Tag")));
            treeNode8.Text = "建设单位";
            this.tvMain.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8});
            this.tvMain.SelectedImageIndex = 0;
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
            this.columnHeader1.Text = "建设单位名称";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 75;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "建设单位编码";
            this.columnHeader3.Width = 150;
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(488, 235);
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(488, 38);
            // 
            // frmUnit_Manage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 273);
            this.Name = "frmUnit_Manage";
            this.Text = "建设单位-维护";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
