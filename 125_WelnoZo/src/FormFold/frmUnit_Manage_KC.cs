/*
 * Reuses the inherited tree-and-list form as a maintenance window: the toolbar, context menu and
 * double-click add, rename and delete rows of BIZ_RWY_KANCHASHEJI. Edit and delete act on
 * whichever of the tree or list has focus, and do nothing if neither does. Each change goes
 * through SQL.ExecSql, and the nodes on screen are touched only after it returns true, so a failed
 * write leaves the display as it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.FormFold
{
    public class frmUnit_Manage_KC : frmUnit_Select_KC
    {
        public frmUnit_Manage_KC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the modify and OK buttons and drops the middle list column, which moves the code
        /// to SubItems[1]. Both controls get the context menu.
        /// </summary>
        protected override void SetLayout()
        {
            try
            {
                this.btnModify.Visible = false;
                this.btnOK.Visible = false;

                ltvMain.Columns.Remove(this.columnHeader2);
                this.columnHeader1.Text = "勘察设计单位名称";
                this.columnHeader3.Text = "勘察设计单位编码";
                tvMain.ContextMenuStrip = contextMenuStrip1;
                ltvMain.ContextMenuStrip = contextMenuStrip1;

            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected override void tbtnAdd_Click(object sender, EventArgs e)
        {
            Selection Node;
            Boolean bErr = false;
            try
            {
                if (tvMain.SelectedNode == null)
                {
                    MessageEx.InfoMsg("请选择一个节点");
                    return;
                }

                Node = (Selection)tvMain.SelectedNode.Tag;

                // The new code is derived from the selected node's Code; when bErr comes back set,
                // the dialog is not opened.
                string code = Cyroto.Client.BizCommon.GetCodeColNextCode(tblName, "CODE", Node.Code, ref bErr);
                if (bErr) return;

                // The dialog is handed the tree, the list and the parent code; this method writes
                // nothing to the database itself.
                using (dlgUnit_KC d = new dlgUnit_KC(this.tvMain, this.ltvMain, Node.Code))
                {
                    d.Code = code;
                    d.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        protected override void tbtnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Selection Node = null;
                if (tvMain.Focused)
                {
                    if (tvMain.SelectedNode == null) return;
                    Node = (Selection)tvMain.SelectedNode.Tag;
                    using (dlgUnit_KC d = new dlgUnit_KC(this.tvMain, this.ltvMain))
                    {
                        d.Code = Node.Code;
                        d.PrjName = Node.Description;
                        d.ShowDialog();

                        // Modify makes ExecSql set SCCT to 2 and step SCAP by 0.0001 on the row
                        // matched by ID.
                        if (d.DialogResult == DialogResult.OK)
                        {
                            String strSql = "Update " + tblName + " Set Code='" + SQL.Quote(d.Code) + "',Description='" + SQL.Quote(d.PrjName) + "' where ID='" + SQL.Quote(Node.ID) + "' ";

                            if (SQL.ExecSql(strSql, SQL.ExecType.Modify, tblName, "ID='" + SQL.Quote(Node.ID) + "' "))
                            {
                                Node.Code = d.Code;
                                Node.Description = d.PrjName;
                                tvMain.SelectedNode.Tag = Node;
                                tvMain.SelectedNode.Text = d.PrjName;
                            }
                        }
                    }

                }
                else if (ltvMain.Focused)
                {
                    if (ltvMain.SelectedItems.Count < 1) return;
                    Node = (Selection)ltvMain.SelectedItems[0].Tag;
                    using (dlgUnit_KC d = new dlgUnit_KC(this.tvMain, this.ltvMain))
                    {
                        d.Code = Node.Code;
                        d.PrjName = Node.Description;
                        d.ShowDialog();

                        if (d.DialogResult == DialogResult.OK)
                        {
                            String strSql = "Update " + tblName + " Set Code='" + SQL.Quote(d.Code) + "',Description='" + SQL.Quote(d.PrjName) + "' where ID='" + SQL.Quote(Node.ID) + "' ";

                            if (SQL.ExecSql(strSql, SQL.ExecType.Modify, tblName, "ID='" + SQL.Quote(Node.ID) + "' "))
                            {
                                Node.Code = d.Code;
                                Node.Description = d.PrjName;
                                ltvMain.SelectedItems[0].Tag = Node;
                                ltvMain.SelectedItems[0].Text = d.PrjName;
                                // SubItems[1] is the code column because SetLayout removed the middle
                                // column.
                                ltvMain.SelectedItems[0].SubItems[1].Text = d.Code;

                                if (tvMain.SelectedNode == null) return;
                                // Tree children of the selected node whose Code equals the saved code
                                // get the new name, so the tree shows the same text as the list.
                                foreach (TreeNode nd in tvMain.SelectedNode.Nodes)
                                {
                                    Selection chNode = (Selection)nd.Tag;
                                    if (chNode.Code == d.Code)
                                    {
                                        chNode.Description = d.PrjName;
                                        nd.Text = d.PrjName;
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
            // Reuses the edit handler, so the same focus check decides whether the tree node or
            // the list entry is edited; a disabled edit button blocks it.
            if (tbtnEdit.Enabled)
            {
                this.tbtnEdit_Click(this.tbtnEdit, new EventArgs());
            }
        }


        protected override void tbtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                Selection Node = null;
                String strSql;
                if (tvMain.Focused)
                {
                    if (tvMain.SelectedNode == null) return;
                    if (MessageEx.AskMsg("确认要删除吗？") != DialogResult.OK) return;

                    Node = (Selection)tvMain.SelectedNode.Tag;

                    // The LIKE prefix also removes every record whose code starts with this one:
                    // deleting code 0001 removes 0001, 00010002 and so on.
                    strSql = "Delete " + tblName + " where Code like '" + SQL.Quote(Node.Code) + "%' ";
                    // The BIZ_RWY_JIANSHE_FZR delete is placed first because its subquery needs
                    // the unit rows to still exist. Both deletes run in ExecSql's single
                    // transaction, so either both happen or neither does.
                    strSql = "Delete BIZ_RWY_JIANSHE_FZR where ParentCode in (Select ID from " + tblName + " where Code like '" + SQL.Quote(Node.Code) + "%') \r\n " + strSql;
                    if (!SQL.ExecSql(strSql, SQL.ExecType.Delete, tblName, ""))
                        return;

                    // The node and its subtree leave the tree only after the database delete
                    // succeeds.
                    tvMain.SelectedNode.Remove();
                }
                else if (ltvMain.Focused)
                {
                    if (ltvMain.SelectedItems.Count < 1) return;
                    if (MessageEx.AskMsg("确认要删除吗？") != DialogResult.OK) return;

                    Node = (Selection)ltvMain.SelectedItems[0].Tag;
                    strSql = "Delete " + tblName + " where Code like '" + SQL.Quote(Node.Code) + "%' ";
                    strSql = "Delete BIZ_RWY_JIANSHE_FZR where ParentCode in (Select ID from " + tblName + " where Code like '" + SQL.Quote(Node.Code) + "%') \r\n " + strSql;
                    if (!SQL.ExecSql(strSql, SQL.ExecType.Delete, tblName, ""))
                        return;

                    ltvMain.SelectedItems[0].Remove();

                    if (tvMain.SelectedNode == null) return;
                    TreeNode TvNode = null;

                    // The same record may also appear as a child of the selected tree node; it is
                    // found by ID and removed so the two views agree.
                    foreach (TreeNode nd in tvMain.SelectedNode.Nodes)
                    {
                        Selection chNode = (Selection)nd.Tag;
                        if (chNode.ID == Node.ID)
                        {
                            TvNode = nd;
                            break;
                        }
                    }

                    if (TvNode != null)
                        TvNode.Remove();
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: adds eight top-level nodes whose tags come from the form's resources,
        /// then sets up the image list and the column captions and widths.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("勘察设计单位", 0, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUnit_Manage_KC));
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("勘察设计单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("勘察设计单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("勘察设计单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("勘察设计单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("勘察设计单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("勘察设计单位", 0, 0);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("建设单位", 0, 0);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.ltvMain.Size = new System.Drawing.Size(321, 210);
            this.tvMain.ImageIndex = 0;
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "TOPNODE";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Tag = resources.GetObject("treeNode1.Tag");
            treeNode1.Text = "勘察设计单位";
            treeNode2.ImageIndex = 0;
            treeNode2.Name = "TOPNODE";
            treeNode2.SelectedImageIndex = 0;
            treeNode2.Tag = resources.GetObject("treeNode2.Tag");
            treeNode2.Text = "勘察设计单位";
            treeNode3.ImageIndex = 0;
            treeNode3.Name = "TOPNODE";
            treeNode3.SelectedImageIndex = 0;
            treeNode3.Tag = resources.GetObject("treeNode3.Tag");
            treeNode3.Text = "勘察设计单位";
            treeNode4.ImageIndex = 0;
            treeNode4.Name = "TOPNODE";
            treeNode4.SelectedImageIndex = 0;
            treeNode4.Tag = resources.GetObject("treeNode4.Tag");
            treeNode4.Text = "勘察设计单位";
            treeNode5.ImageIndex = 0;
            treeNode5.Name = "TOPNODE";
            treeNode5.SelectedImageIndex = 0;
            treeNode5.Tag = resources.GetObject("treeNode5.Tag");
            treeNode5.Text = "勘察设计单位";
            treeNode6.ImageIndex = 0;
            treeNode6.Name = "TOPNODE";
            treeNode6.SelectedImageIndex = 0;
            treeNode6.Tag = resources.GetObject("treeNode6.Tag");
            treeNode6.Text = "勘察设计单位";
            treeNode7.ImageIndex = 0;
            treeNode7.Name = "TOPNODE";
            treeNode7.SelectedImageIndex = 0;
            treeNode7.Tag = resources.GetObject("treeNode7.Tag");
            treeNode7.Text = "勘察设计单位";
            treeNode8.ImageIndex = 0;
            treeNode8.Name = "TOPNODE";
            treeNode8.SelectedImageIndex = 0;
            treeNode8.Tag = resources.GetObject("treeNode8.Tag");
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
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "OpenFile.ico");
            this.imageList1.Images.SetKeyName(1, "CLOSED.BMP");
            this.imageList1.Images.SetKeyName(2, "delete.bmp");
            this.columnHeader1.Text = "勘察设计单位名称";
            this.columnHeader1.Width = 200;
            this.columnHeader2.Width = 150;
            this.columnHeader3.Text = "勘察设计单位编码";
            this.columnHeader3.Width = 150;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(488, 273);
            this.Name = "frmUnit_Manage_KC";
            this.Text = "勘察设计单位-维护";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// This table is named in every statement this form builds and in the version lookup that
        /// ExecSql does on edit.
        /// </summary>
        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_KANCHASHEJI";
            }
        }
    }
}
