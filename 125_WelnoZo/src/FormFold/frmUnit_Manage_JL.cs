/*
 * Maintains the supervising units (BIZ_RWY_JIANLI) on the picker's tree and list: add opens
 * dlgUnit_JL with the next code under the selected node, edit writes code and name back by ID,
 * delete removes the unit with every unit under its code and their engineers
 * (BIZ_RWY_JIANLIREN rows whose ParentCode is one of those units).
 */
using System;
using System.Windows.Forms;
using Cyroto.Client;

namespace WelnoZo.FormFold
{
    /// <summary>
    /// 维护监理单位
    /// </summary>
    public class frmUnit_Manage_JL : frmUnit_Select_JL
    {
        /// <summary>
        /// The constructor only sets the title. The tree, table and loading come from
        /// frmUnit_Select_JL.
        /// </summary>
        public frmUnit_Manage_JL()
        {
            this.Text = "监理单位-维护";
        }

        protected override void SetLayout()
        {
            try
            {
                // The picker's modify and OK buttons are hidden. Removing columnHeader2 leaves the
                // name and code columns.
                this.btnModify.Visible = false;
                this.btnOK.Visible = false;
                this.ltvMain.Columns.Remove(this.columnHeader2);
                this.columnHeader1.Text = "监理单位名称";
                this.columnHeader3.Text = "监理单位编码";
                // The same context menu serves both the tree and the list.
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
                // The new code is derived from the selected node's code, so a node is required.
                if (this.tvMain.SelectedNode == null)
                {
                    MessageEx.InfoMsg("请选择一个节点");
                    return;
                }
                Selection pSEL = (Selection)this.tvMain.SelectedNode.Tag;
                bool bChange = false;
                // If GetCodeColNextCode sets bChange, the method returns without opening the
                // dialog.
                string sCode = BizCommon.GetCodeColNextCode(this.tblName, "CODE", pSEL.Code, ref bChange);
                if (bChange) return;
                // The three-argument constructor puts the dialog in Add mode. Its Save inserts the
                // row and appends a node under the selected node and a list item.
                dlgUnit_JL dlg = new dlgUnit_JL(this.tvMain, this.ltvMain, pSEL.Code);
                dlg.Code = sCode;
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
                ListViewItem item = null;
                TreeNode node = null;
                // Focus picks the target: the tree's selected node if the tree is focused, else
                // the first selected list item if the list is focused, otherwise nothing.
                if (this.tvMain.Focused && this.tvMain.SelectedNode != null)
                    node = this.tvMain.SelectedNode;
                else if (this.ltvMain.Focused && this.ltvMain.SelectedItems.Count > 0)
                    item = this.ltvMain.SelectedItems[0];
                else
                    return;

                Selection pSEL = (Selection)(node != null ? node.Tag : item.Tag);
                // The two-argument constructor means Modify mode, so the dialog only validates and
                // this method writes the update.
                using (dlgUnit_JL dlg = new dlgUnit_JL(this.tvMain, this.ltvMain))
                {
                    dlg.Code = pSEL.Code;
                    dlg.PrjName = pSEL.Description;
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return;
                    string sSQL = "Update " + this.tblName + " Set Code='" + SQL.Quote(dlg.Code) + "',Description='" + SQL.Quote(dlg.PrjName) + "' where ID='" + SQL.Quote(pSEL.ID) + "' ";
                    // On a failed update the method returns before the Selection or the display
                    // changes.
                    if (!SQL.ExecSql(sSQL, SQL.ExecType.Modify, this.tblName, "ID='" + SQL.Quote(pSEL.ID) + "' "))
                        return;
                    // The node and item share this Selection, so both now carry the new code and
                    // name.
                    pSEL.Code = dlg.Code;
                    pSEL.Description = dlg.PrjName;
                    if (node != null)
                    {
                        node.Text = dlg.PrjName;
                        return;
                    }
                    item.Text = dlg.PrjName;
                    item.SubItems[1].Text = dlg.Code;
                    // 列表项对应的树节点与它共用同一个Selection
                    if (this.tvMain.SelectedNode == null) return;
                    // List items are the children of the selected node. The matching node is found
                    // by reference to the same Selection.
                    foreach (TreeNode tn in this.tvMain.SelectedNode.Nodes)
                    {
                        if (tn.Tag == pSEL)
                            tn.Text = dlg.PrjName;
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
            // A double-click edits only while the edit button is enabled.
            if (this.tbtnEdit.Enabled)
                this.tbtnEdit_Click(this.tbtnEdit, new EventArgs());
        }

        protected override void tbtnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                ListViewItem item = null;
                TreeNode node = null;
                if (this.tvMain.Focused && this.tvMain.SelectedNode != null)
                    node = this.tvMain.SelectedNode;
                else if (this.ltvMain.Focused && this.ltvMain.SelectedItems.Count > 0)
                    item = this.ltvMain.SelectedItems[0];
                else
                    return;
                // Only an OK answer goes on to delete.
                if (MessageEx.AskMsg("确认要删除吗？") != DialogResult.OK)
                    return;

                Selection pSEL = (Selection)(node != null ? node.Tag : item.Tag);
                // The prefix match takes the unit and every unit under it. For example, code 01
                // matches 01, 0101 and 010203.
                string units = "Select ID from " + this.tblName + " where Code like '" + SQL.Quote(pSEL.Code) + "%'";
                //删除监理单位--->同时删除对应监理工程师
                string sSQL = "Delete BIZ_RWY_JIANLIREN where ParentCode in (" + units + ") \r\n "
                    + "Delete " + this.tblName + " where Code like '" + SQL.Quote(pSEL.Code) + "%' ";
                // Both statements go in one batch, engineers first and then units.
                if (!SQL.ExecSql(sSQL, SQL.ExecType.Delete, this.tblName, ""))
                    return;
                if (node != null)
                {
                    // Removing the node also removes its child nodes, matching the deleted units
                    // under its code.
                    node.Remove();
                    return;
                }
                // After the list item is removed, the child node sharing its Selection is removed
                // too, and the loop stops at the first match.
                item.Remove();
                if (this.tvMain.SelectedNode == null) return;
                foreach (TreeNode tn in this.tvMain.SelectedNode.Nodes)
                {
                    if (tn.Tag == pSEL)
                    {
                        tn.Remove();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
    }
}
