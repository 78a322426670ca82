/*
 * Maintains the BIZ_RWY_SHIGONGREN records on top of the person picker's tree and list. SetLayout
 * turns the picker into an editor with a context menu. Add works out the next code under a node
 * and hands it to dlgFZR_SG, and edit writes code and name back by ID. The menu's Opening handler
 * enables commands based on the TypeFlag of the selected list item. Because double-click goes
 * through the edit button's enabled state, those menu rules also decide whether double-click
 * edits.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUIS;

namespace WelnoZo.FormFold
{
    public class frmFZR_Manage_SG : frmFZR_Select_SG
    {
        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_SHIGONGREN";
            }
        }

        /// <summary>
        /// Overrides the layout without calling the base, hiding OK and modify and dropping the
        /// middle column so the list shows name and code.
        /// </summary>
        protected override void SetLayout()
        {
            try
            {
                this.ltvMain.Columns.Remove(this.columnHeader2);
                this.btnModify.Visible = false;
                this.btnOK.Visible = false;
                this.columnHeader1.Text = "负责人名称";
                this.columnHeader3.Text = "负责人编码";
                this.tvMain.ContextMenuStrip = this.contextMenuStrip1;
                this.ltvMain.ContextMenuStrip = this.contextMenuStrip1;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        private System.ComponentModel.IContainer components = null;
        public frmFZR_Manage_SG()
        {
            InitializeComponent();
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
                Selection pSEL = (Selection)this.tvMain.SelectedNode.Tag;
                string sTopCode = pSEL.Code;
                // Only a node whose TypeFlag is @MAN supplies its code as prefix; for any other
                // node the prefix becomes the empty string. Example: a @MAN node with code 0101
                // asks for the next code under 0101, while any other node passes an empty prefix
                // to both the code lookup and the dialog.
                if (pSEL.TypeFlag != "@MAN")
                    sTopCode = "";
                bool bChange = false;
                string sCode = BizCommon.GetCodeColNextCode(this.tblName, "CODE", sTopCode, ref bChange);
                // A true bChange ends the add before the dialog opens; the dialog gets both views,
                // and this method issues no SQL itself.
                if (bChange) return;
                dlgFZR_SG dlg = new dlgFZR_SG(this.tvMain, this.ltvMain, sTopCode);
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
        /// Doubles single quotes so values stay inside the quoted literals of the UPDATE; null
        /// comes back as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        protected override void tbtnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Selection pSEL = null;
                // The focused view picks the record; with neither focused nothing happens.
                if (this.tvMain.Focused)
                {
                    if (this.tvMain.SelectedNode == null)
                        return;
                    pSEL = (Selection)this.tvMain.SelectedNode.Tag;
                    dlgFZR_SG dlg = new dlgFZR_SG(this.tvMain, this.ltvMain);
                    dlg.Code = pSEL.Code;
                    dlg.PrjName = pSEL.Description;
                    dlg.ShowDialog();
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        // The row is matched by ID, so changing the code keeps the same row.
                        string sSQL = "Update " + this.tblName + " Set Code='" + SqlText(dlg.Code) + "',Description='" + SqlText(dlg.PrjName) + "' where ID='" + pSEL.ID + "' ";
                        // The Selection and the node text change only after ExecSql returns true;
                        // a failed update leaves the display untouched.
                        if (SQL.ExecSql(sSQL, SQL.ExecType.Modify, this.tblName, "ID='" + pSEL.ID + "' "))
                        {
                            pSEL.Code = dlg.Code;
                            pSEL.Description = dlg.PrjName;
                            this.tvMain.SelectedNode.Tag = pSEL;
                            this.tvMain.SelectedNode.Text = dlg.PrjName;
                        }
                    }
                }
                else if (this.ltvMain.Focused)
                {
                    if (this.ltvMain.SelectedItems.Count < 1)
                        return;
                    pSEL = (Selection)this.ltvMain.SelectedItems[0].Tag;
                    dlgFZR_SG dlg = new dlgFZR_SG(this.tvMain, this.ltvMain);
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
                            // Child nodes of the selected tree node whose code equals the new one
                            // take the new name, keeping tree labels in step with the list.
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
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        protected override void ltvMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click edits only while tbtnEdit is enabled, and contextMenuStrip1_Opening
            // sets that from the selected list item.
            if (this.tbtnEdit.Enabled)
            {
                this.tbtnEdit_Click(this.tbtnEdit, new EventArgs());
            }
        }

        protected override void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Enabled states change only when the list has focus and an item is selected;
                // otherwise they keep whatever they were last set to, including when the tree has
                // focus.
                if (this.ltvMain.Focused && this.ltvMain.SelectedItems.Count > 0)
                {
                    Selection pSEL = this.ltvMain.SelectedItems[0].Tag as Selection;
                    //负责人是施工单位时，则只能新建，不能删除和修改
                    bool bIsSGDW = pSEL.TypeFlag == "@UNIT";
                    // Toolbar buttons and menu items are switched as pairs, so the toolbar, the
                    // menu and double-click all follow the same rule for the selected item.
                    this.tbtnAdd.Enabled = bIsSGDW; ;
                    this.tbtnEdit.Enabled = !bIsSGDW;
                    this.tbtnDelete.Enabled = !bIsSGDW;
                    this.tbtnRename.Enabled = !bIsSGDW;
                    this.cItemAdd.Enabled = bIsSGDW; ;
                    this.cItemEdit.Enabled = !bIsSGDW;
                    this.cItemDelete.Enabled = !bIsSGDW;
                    this.cItemRename.Enabled = !bIsSGDW;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFZR_Manage_SG));
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvMain
            // 
            this.tvMain.ImageIndex = 0;
            this.tvMain.SelectedImageIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "OpenFile.ico");
            this.imageList1.Images.SetKeyName(1, "CLOSED.BMP");
            this.imageList1.Images.SetKeyName(2, "delete.bmp");
            // 
            // frmFZR_Manage_SG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(526, 287);
            this.Name = "frmFZR_Manage_SG";
            this.Text = "施工单位负责人-维护";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
