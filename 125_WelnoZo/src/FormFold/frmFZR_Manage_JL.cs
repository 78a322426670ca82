/*
 * Maintenance screen for supervising engineers, built by reusing the engineer selection form and
 * switching it from picking to editing. The tree and list hold organisations and people. Adding
 * asks for the next code under the selected node and hands it to the entry dialog. Editing writes
 * Code and Description back to the table and, only on success, updates the in-memory Selection and
 * the visible node or row. The context menu's Opening handler decides which commands are enabled,
 * and double-click editing depends on that state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Client;

using Cyroto.Services;
using System.Drawing;
namespace WelnoZo.FormFold
{
    public class frmFZR_Manage_JL : frmFZR_Select_JL
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        public frmFZR_Manage_JL()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFZR_Manage_JL));
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ltvMain
            // 
            this.ltvMain.Size = new System.Drawing.Size(365, 210);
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
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(532, 235);
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(532, 38);
            // 
            // frmFZR_Manage_JL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 273);
            this.Name = "frmFZR_Manage_JL";
            this.Text = "监理工程师-维护";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }



        /// <summary>
        /// This is the same table that dlgFZR_JL uses, so this screen and its entry dialog work on
        /// the same rows.
        /// </summary>
        protected override string tblName
        {
            get { return "BIZ_RWY_JIANLIREN"; }
        }

        /// <summary>
        /// Doubles single quotes so values can sit inside SQL string literals: a'b becomes a''b,
        /// and null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        protected override void SetLayout()
        {
            try
            {
                // Removing columnHeader2 leaves the name at index 0 and the code at index 1, which
                // tbtnEdit_Click relies on when it writes SubItems[1].
                this.ltvMain.Columns.Remove(this.columnHeader2);
                // Modify and OK serve picking; hiding them turns the inherited selection form into
                // a maintenance form.
                this.btnModify.Visible = false;
                this.btnOK.Visible = false;
                this.columnHeader1.Text = "负责人名称";
                this.columnHeader3.Text = "负责人编码";

                // Both views share one menu, so its Opening handler has to check which view has
                // focus.
                this.tvMain.ContextMenuStrip = contextMenuStrip1;
                this.ltvMain.ContextMenuStrip = contextMenuStrip1;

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
                // A new code is built from the selected node's code, so nothing can be added
                // without a selected node.
                if (this.tvMain.SelectedNode == null)
                {
                    MessageEx.InfoMsg("请选择一个节点");
                    return;
                }
                Selection se = (this.tvMain.SelectedNode.Tag as Selection);
                string prefixcode = se.Code;
           
                //获取一个编码
                bool cancel = false;
                // Gets the next CODE value for this prefix. If the user cancels that step, no
                // dialog is shown.
                string nextCode = BizCommon.GetCodeColNextCode(tblName, "CODE", prefixcode, ref cancel);
                if (cancel) return;

                // The three-argument constructor gives the dialog both views and the parent code;
                // this method does nothing with the dialog's result.
                dlgFZR_JL dlg = new dlgFZR_JL(this.tvMain, this.ltvMain, prefixcode);
                dlg.Code = nextCode;
                dlg.ShowDialog();
                dlg.Dispose();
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
                Selection se = null;
                // Focus decides what is edited: the selected node when the tree has focus, the
                // first selected row when the list has focus, and nothing otherwise.
                if (this.tvMain.Focused)
                {
                    if (this.tvMain.SelectedNode == null) return;
                    se = (Selection)this.tvMain.SelectedNode.Tag;
                    dlgFZR_JL dlg = new dlgFZR_JL(this.tvMain, this.ltvMain);
                    dlg.Code = se.Code;
                    dlg.PrjName = se.Description;
                    dlg.ShowDialog();
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        // The row is located by ID, so the code itself can be changed by this
                        // update.
                        string sql = "Update " + tblName + " Set Code='" + SqlText(dlg.Code) + "',Description='" + SqlText(dlg.PrjName) + 
                            "' where ID='" + SqlText(se.ID) + "' ";
                        // The Selection and the node text change only when ExecSql reports
                        // success, which keeps the screen in step with the table.
                        if (SQL.ExecSql(sql, SQL.ExecType.Modify, tblName, "ID='" + SqlText(se.ID) + "' "))
                        {
                            se.Code = dlg.Code;
                            se.Description = dlg.PrjName;
                            this.tvMain.SelectedNode.Tag = se;
                            this.tvMain.SelectedNode.Text = dlg.PrjName;
                        }
                    }

                }
                else if (this.ltvMain.Focused)
                {
                    if (this.ltvMain.SelectedItems.Count < 1) return;
                    se = (Selection)this.ltvMain.SelectedItems[0].Tag;
                    dlgFZR_JL dlg = new dlgFZR_JL(this.tvMain, this.ltvMain);
                    dlg.Code = se.Code;
                    dlg.PrjName = se.Description;
                    dlg.ShowDialog();
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        string sql = "Update " + tblName + " Set Code='" + SqlText(dlg.Code) + "',Description='" + SqlText(dlg.PrjName) +
                            "' where ID='" + SqlText(se.ID) + "' ";
                        if (SQL.ExecSql(sql, SQL.ExecType.Modify, tblName, "ID='" + SqlText(se.ID) + "' "))
                        {
                            se.Code = dlg.Code;
                            se.Description = dlg.PrjName;
                            this.ltvMain.SelectedItems[0].Tag = se;
                            this.ltvMain.SelectedItems[0].Text = dlg.PrjName;
                            // The code sits in column 1 because SetLayout removed columnHeader2.
                            this.ltvMain.SelectedItems[0].SubItems[1].Text = dlg.Code;

                            if (this.tvMain.SelectedNode == null) return;
                            // Children of the selected tree node are matched on dlg.Code, the code
                            // after editing, and matching nodes get the new name.
                            foreach (TreeNode tn in this.tvMain.SelectedNode.Nodes)
                            {
                                Selection childSelection = (Selection)tn.Tag;
                                if (childSelection.Code == dlg.Code)
                                {
                                    childSelection.Description = dlg.PrjName;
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
            // Double-click edits only while the Edit button is enabled. The menu's Opening handler
            // sets that state from the selected row's type.
            if (this.tbtnEdit.Enabled)
            {
                tbtnEdit_Click(this.tbtnEdit, new EventArgs());
            }
        }

        /// <summary>
        /// 组织右键菜单是否可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // This runs only when the list has focus and a row is selected; otherwise the
                // enabled states set earlier remain.
                if (this.ltvMain.Focused && ltvMain.SelectedItems.Count > 0)
                {
                    Selection s = ltvMain.SelectedItems[0].Tag as Selection;
                    // Organisation rows (@UNIT) allow only adding under them. Other rows allow
                    // edit, delete and rename but not add. The toolbar buttons and menu items are
                    // kept identical.
                    bool IsUnit = (s.TypeFlag == "@UNIT");
                    tbtnAdd.Enabled = IsUnit;
                    tbtnEdit.Enabled = !IsUnit;
                    tbtnDelete.Enabled = !IsUnit;
                    tbtnRename.Enabled = !IsUnit;
                    cItemAdd.Enabled = IsUnit;
                    cItemEdit.Enabled = !IsUnit;
                    cItemDelete.Enabled = !IsUnit;
                    cItemRename.Enabled = !IsUnit;

                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }


       

    }
}
