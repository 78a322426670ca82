/*
 * Turns the responsible-person selection form into a maintenance screen for rows of
 * BIZ_RWY_JIANSHE_FZR, the table the unit form's delete clears through ParentCode. SetLayout hides
 * the pick buttons and the unit-name column. Adding proposes a code and opens dlgFZR. Editing
 * writes the code and description back by ID before refreshing the tree node or list item. The
 * context menu's opening handler switches the toolbar buttons and menu items between adding and
 * editing according to the type of the selected list item.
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
    /// 维护建设单位负责人
    /// </summary>
    public class frmFZR_Manage : frmFZR_Select
    {
        /// <summary>
        /// All queries here target the person table; frmUnit_Manage deletes from the same table
        /// when it removes a unit.
        /// </summary>
        protected override string tblName
        {
            get
            {
                return "BIZ_RWY_JIANSHE_FZR";
            }
        }
        private System.ComponentModel.IContainer components = null;
        public frmFZR_Manage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Quotes are doubled so names with apostrophes stay inside the SQL literal, e.g. a'b
            // is sent as a''b.
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// 设置控件
        /// </summary>
        protected override void SetLayout()
        {
            try
            {
                // The dropped column is the one the designer titles with the unit name, which
                // leaves name and code.
                ltvMain.Columns.Remove(columnHeader2);
                btnModify.Visible = false;
                btnOK.Visible = false;
                columnHeader1.Text = "负责人名称";
                columnHeader3.Text = "负责人编码";
                // The opening handler below reads the list selection to decide which commands are
                // available, so both views must carry this menu.
                tvMain.ContextMenuStrip = contextMenuStrip1;
                ltvMain.ContextMenuStrip = contextMenuStrip1;
            }
            catch (System.Exception exc)
            {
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
                if (tvMain.SelectedNode == null)
                {
                    MessageEx.InfoMsg("请选择一个节点");
                    return;
                }
                else
                {
                    sel = (Cyroto.Client.Selection)tvMain.SelectedNode.Tag;
                }
                string smyCode = sel.Code;
                // Only a node flagged @MAN lends its code as the prefix; any other node gives an
                // empty prefix, so the next code is taken without one, and dlgFZR also receives an
                // empty parent code.
                if (sel.TypeFlag != "@MAN")
                    smyCode = "";
                bool bErr = false;
                string nextCode = Cyroto.Client.BizCommon.GetCodeColNextCode(tblName, "CODE", smyCode,ref bErr);
                // A true bErr ends the add before the dialog opens.
                if (bErr) return;
                dlgFZR frm = new dlgFZR(tvMain,ltvMain,smyCode);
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
                dlgFZR frm;
                // The focused view picks the row; with neither focused the click does nothing.
                if (tvMain.Focused)
                {
                    if (tvMain.SelectedNode == null)
                        return;
                    sel = (Cyroto.Client.Selection)tvMain.SelectedNode.Tag;
                    frm = new dlgFZR(tvMain,ltvMain);
                    frm.Code = sel.Code;
                    frm.PrjName = sel.Description;
                    frm.ShowDialog();
                    if (frm.DialogResult == DialogResult.OK)
                    {
                        // The row is matched by ID only, so a changed code is stored without
                        // disturbing the key.
                        string sSql = "Update "+tblName+" Set Code='"+SqlText(frm.Code)+"',Description='"+SqlText(frm.PrjName)+"' where ID='"+sel.ID+"' ";
                        // The tag and text change only after a successful write.
                        if (SQL.ExecSql(sSql, SQL.ExecType.Modify, tblName, "ID='" + sel.ID + "' "))
                        {
                            sel.Code = frm.Code;
                            sel.Description = frm.PrjName;
                            tvMain.SelectedNode.Tag = sel;
                            tvMain.SelectedNode.Text = frm.PrjName ;
                        }
                    }
                }
                else if(ltvMain.Focused)
                {
                    if (ltvMain.SelectedItems.Count < 1)
                        return;
                    sel = (Cyroto.Client.Selection)ltvMain.SelectedItems[0].Tag;
                    frm = new dlgFZR(tvMain, ltvMain);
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
                            ltvMain.SelectedItems[0].Text = frm.PrjName ;
                            // The second column holds the code because SetLayout removed
                            // columnHeader2.
                            ltvMain.SelectedItems[0].SubItems[1].Text = frm.Code;
                            if (tvMain.SelectedNode == null)
                                return;
                            // Tree children whose code equals the saved code get the new name, so
                            // the tree and list agree.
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
                #endregion
            }
            catch (System.Exception exc)
            {
                MessageEx.WaringMsg(exc.Message);
                return;
            }
        }
        /// <summary>
        /// Double-clicking runs the edit only while the edit button is enabled, so the menu rules
        /// below also govern it.
        /// </summary>
        protected override void ltvMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tbtnEdit.Enabled)
            {
                tbtnEdit_Click(tbtnEdit, new System.EventArgs());
            }
        }
        /// <summary>
        /// 菜单打开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The rules apply only when the list has focus and a selection; otherwise the
                // buttons keep their previous state.
                if (ltvMain.Focused && ltvMain.SelectedItems.Count > 0)
                {
                    Cyroto.Client.Selection sel = ltvMain.SelectedItems[0].Tag as Cyroto.Client.Selection;

                    // A row flagged @UNIT can only receive new persons, while any other row can be
                    // edited, deleted or renamed but not added to; e.g. selecting a unit enables
                    // Add and disables the other three.
                    bool bEnabled = sel.TypeFlag=="@UNIT";
                    tbtnAdd.Enabled = bEnabled;
                    tbtnEdit.Enabled = !bEnabled;
                    tbtnDelete.Enabled = !bEnabled;
                    tbtnRename.Enabled = !bEnabled;

                    // The menu items mirror the toolbar buttons, so both routes allow the same
                    // commands.
                    cItemAdd.Enabled = bEnabled;
                    cItemEdit.Enabled = !bEnabled;
                    cItemDelete.Enabled = !bEnabled;
                    cItemRename.Enabled = !bEnabled;
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFZR_Manage));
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
            // columnHeader1
            // 
            this.columnHeader1.Text = "负责人名称";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "建设单位名称";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "负责人编码";
            this.columnHeader3.Width = 150;
            // 
            // frmFZR_Manage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(526, 287);
            this.Name = "frmFZR_Manage";
            this.Text = "建设单位负责人-维护";
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
