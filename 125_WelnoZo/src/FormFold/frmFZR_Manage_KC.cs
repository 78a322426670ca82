/*
 * Maintains the survey-and-design responsible-person records in BIZ_RWY_KANCHASHEJI_FZR on top of
 * the selection form frmFZR_Select_KC. Add asks for the next CODE and opens dlgFZR_KC with it.
 * Edit updates Code and Description by ID, then copies the new values into the tree or list that
 * had focus. The context menu and toolbar enable Add only for @UNIT list entries, and Edit, Delete
 * and Rename only for other entries.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Common.ContextCache;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 勘察设计单位项目负责人管理
    /// </summary>
    public class frmFZR_Manage_KC : frmFZR_Select_KC
    {
        /// <summary>
        /// Overrides the base table name; the add and edit handlers here build their SQL against
        /// it.
        /// </summary>
        protected override string tblName
        {
            get
            {
                 return "BIZ_RWY_KANCHASHEJI_FZR";
            }
        }
        /// <summary>
        /// Turns the selection layout into a maintenance one. It drops columnHeader2, hides the
        /// modify and OK buttons, retitles the remaining columns and gives both views the context
        /// menu. Errors are shown as warnings rather than thrown.
        /// </summary>
        protected override void SetLayout()
        {
            try
            {
                ltvMain.Columns.Remove(columnHeader2);
                btnModify.Visible = false;
                btnOK.Visible = false;
                columnHeader1.Text = "负责人名称";
                columnHeader3.Text = "负责人编码";
                tvMain.ContextMenuStrip = contextMenuStrip1;
                ltvMain.ContextMenuStrip = contextMenuStrip1;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        private System.ComponentModel.IContainer components = null;

        public frmFZR_Manage_KC()
        {
            InitializeComponent();
        }
        protected override void tbtnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (tvMain.SelectedNode == null)
                {
                    MessageEx.InfoMsg("请选择一个节点");
                    return;
                }
                Selection method = (Selection)tvMain.SelectedNode.Tag;
                string code = method.Code;
                if (method.TypeFlag != "@MAN") code = "";
                bool blnresult = false;
                String sCode = Cyroto.Client.BizCommon.GetCodeColNextCode(tblName, "CODE", code, ref blnresult);
                if (blnresult) return;
                dlgFZR_KC dialog = new dlgFZR_KC(tvMain, ltvMain,code);
                dialog.Code = sCode;
                dialog.ShowDialog();
                dialog.Dispose();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        /// <summary>
        /// Edits in whichever view has focus; with neither focused nothing happens. Both branches
        /// prefill dlgFZR_KC from the Selection, run an UPDATE keyed on its ID after OK, and copy
        /// the values back only if ExecSql succeeds.
        /// </summary>
        protected override void tbtnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Selection method = null;
                if (tvMain.Focused)
                {
                    if (tvMain.SelectedNode == null) return;
                    method = (Selection)tvMain.SelectedNode.Tag;
                    dlgFZR_KC dialog = new dlgFZR_KC(tvMain, ltvMain);
                    dialog.Code = method.Code;
                    dialog.PrjName = method.Description;
                    dialog.ShowDialog();
                    if (dialog.DialogResult == DialogResult.OK)
                    {
                        // Quotes in the new code and name are doubled for the SQL literals.
                        String strsql = "Update " + tblName + " Set Code='" + (dialog.Code ?? "").Replace("'", "''") +
                                               "',Description='" + (dialog.PrjName ?? "").Replace("'", "''") +
                                               "' where ID='" + method.ID + "' ";
                        if (SQL.ExecSql(strsql, SQL.ExecType.Modify, tblName, "ID='" + method.ID + "' "))
                        {
                            method.Code = dialog.Code;
                            method.Description = dialog.PrjName;
                            tvMain.SelectedNode.Tag = method;
                            tvMain.SelectedNode.Text = dialog.PrjName;
                        }
                    }
                }
                else if (ltvMain.Focused)
                {
                    if (ltvMain.SelectedItems.Count < 1) return;
                    method = (Selection)ltvMain.SelectedItems[0].Tag;
                    dlgFZR_KC dialog = new dlgFZR_KC(tvMain, ltvMain);
                    dialog.Code = method.Code;
                    dialog.PrjName = method.Description;
                    dialog.ShowDialog();
                    if (dialog.DialogResult == DialogResult.OK)
                    {
                        String strsql = "Update " + tblName + " Set Code='" + (dialog.Code ?? "").Replace("'", "''") +
                                               "',Description='" + (dialog.PrjName ?? "").Replace("'", "''") +
                                               "' where ID='" + method.ID + "' ";
                        if (SQL.ExecSql(strsql, SQL.ExecType.Modify, tblName, "ID='" + method.ID + "' "))
                        {
                            method.Code = dialog.Code;
                            method.Description = dialog.PrjName;
                            ltvMain.SelectedItems[0].Tag = method;
                            ltvMain.SelectedItems[0].Text = dialog.PrjName;
                            // SubItems[1] holds the code shown for this list entry.
                            ltvMain.SelectedItems[0].SubItems[1].Text = dialog.Code;
                            if (tvMain.SelectedNode == null) return;
                            // Children of the selected tree node are renamed when their Code
                            // equals the code just saved. Matching uses the new code, so after a
                            // code change only children already holding that code are renamed.
                            foreach (TreeNode tn in tvMain.SelectedNode.Nodes)
                            {
                                Selection tns = (Selection)tn.Tag;
                                if (tns.Code == dialog.Code)
                                {
                                    tns.Description = dialog.PrjName;
                                    tn.Text = dialog.PrjName;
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
        /// A double-click edits only while the edit button is enabled, so it follows the same rules
        /// the context menu opening sets.
        /// </summary>
        protected override void ltvMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tbtnEdit.Enabled)
            {
                tbtnEdit_Click(tbtnEdit, new EventArgs());
            }
        }
        protected override void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (ltvMain.Focused && ltvMain.SelectedItems.Count > 0)
                {
                    Cyroto.Client.Selection select = ltvMain.SelectedItems[0].Tag as Cyroto.Client.Selection;
                    Boolean Sd = select.TypeFlag == "@UNIT";
                    tbtnAdd.Enabled = Sd;
                    tbtnEdit.Enabled = !Sd;
                    tbtnDelete.Enabled = !Sd;
                    tbtnRename.Enabled = !Sd;
                    cItemAdd.Enabled = Sd;
                    cItemEdit.Enabled = !Sd;
                    cItemDelete.Enabled = !Sd;
                    cItemRename.Enabled = !Sd;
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
        #region 窗体设计器生成的代码

        /// <summary>
        /// Loads the three image list entries from the form's resources and resizes the controls
        /// the base form creates.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFZR_Manage_KC));
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ltvMain
            // 
            this.ltvMain.Size = new System.Drawing.Size(405, 248);
            // 
            // tvMain
            // 
            this.tvMain.ImageIndex = 0;
            this.tvMain.SelectedImageIndex = 0;
            this.tvMain.Size = new System.Drawing.Size(161, 248);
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
            this.panel1.Size = new System.Drawing.Size(572, 273);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(0, 273);
            this.panel2.Size = new System.Drawing.Size(572, 38);
            // 
            // frmFZR_Manage_KC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(572, 311);
            this.Name = "frmFZR_Manage_KC";
            this.Text = "勘察设计单位负责人-维护";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
