/*
 * Drives a tree-and-grid screen over the BIZ_SAF_DUTY table. A double-click on a category node
 * sets a prefix filter on OFTYPE and rebinds the grid. ShowAdd and UpdateData open a DlgSaveBasic
 * dialog for a new row or for the current row. The double-clicked node is kept in ClickedNode, so
 * ShowAdd needs a node to have been double-clicked first, and it refreshes the grid by replaying
 * that double-click. GetFileData reads the ADDEDFILE value of the current grid row through a
 * service call.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;
using Cyroto.Client;
using Cyroto.Common.BizCommon;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS.Dialogs;
using SafeManager.Common;
using Cyroto.Client.BizUI;

namespace SafeManager.SafeDuty
{
    public class SafeDuty : SafeManager.Common.TreeGridMainForm
    {
        /// <summary>
        /// Sets the type ID, caption and table name; TableName is later handed to both dialogs.
        /// </summary>
        public SafeDuty()
        {
            this.GUID = "B01089B6-C11A-46ea-BF97-73C2882F018B"; //类型ID
            this.Text = "安全责任书";
            this.TableName = "BIZ_SAF_DUTY";
        }
        public override void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            this.ClickedNode = e.Node;
            Selection selectioninfo = this.ClickedNode.Tag as Selection;
            if (selectioninfo != null)
            {
                if (selectioninfo.TypeFlag == "@SAFEMNG")
                {
                    if (!string.IsNullOrEmpty(selectioninfo.Code))
                    {
                        // The trailing % matches every OFTYPE starting with the code, e.g. Code 01
                        // matches 01 and 0102; a quote in the code is doubled to keep the SQL
                        // literal intact.
                        this.Where = "BIZ_SAF_DUTY.OFTYPE like '" + selectioninfo.Code.Replace("'", "''") + "%'";
                        this.BindGrid();
                    }
                }
            }
        }
        /// <summary>
        /// A missing row, a DBNull column or any exception all give a zero-length array.
        /// </summary>
        public override byte[] GetFileData()
        {
            try
            {
                // The record is looked up by the ID of the row currently selected in the grid.
                string sql = "select ADDEDFILE from BIZ_SAF_DUTY where ID = '" + this.GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                DataTable dtFileData = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                if (dtFileData.Rows.Count > 0)
                {
                    if (dtFileData.Rows[0]["ADDEDFILE"] == System.DBNull.Value)
                    {
                        return new byte[0];
                    }
                    return dtFileData.Rows[0]["ADDEDFILE"] as byte[];
                }
                else
                {
                    return new byte[0];
                }
            }
            catch
            {
                return new byte[0];
            }
        }
        public override void ShowAdd()
        {
            // ClickedNode must already be set by a double-click, and adding only proceeds under an
            // @SAFEMNG category node.
            Selection selectioninfo = this.ClickedNode == null ? null : this.ClickedNode.Tag as Selection;
            if (selectioninfo == null || selectioninfo.TypeFlag != "@SAFEMNG")
            {
                return;
            }
            DlgSaveBasic dlg = new DlgSaveBasic();
            dlg.Text = "安全责任书添加";
            dlg.TableName = this.TableName;
            StringCollection ctrCols = new StringCollection();
            ctrCols.AddRange(new string[] { "PRINCIPAL", "ISSUANCEDATE", "ADDEDFILE", "FILES", "MEMO", "OFTYPE" });
            dlg.DisplayColumns = ctrCols;
            var hashEx = new Hashtable();
            // A new GUID string is supplied as the ID value for the row being added.
            hashEx.Add("ID", System.Guid.NewGuid().ToString());
            dlg.NotDispColNameAndValue = hashEx;
            // One row pairs column OFTYPE with the node's Description as display text and its Code
            // as value.
            var ds = new DataTable();
            ds.Columns.Add("ColName", typeof(string));
            ds.Columns.Add("DislayText", typeof(string));
            ds.Columns.Add("Value", typeof(string));
            var row = ds.NewRow();
            row.ItemArray = new string[] { "OFTYPE", selectioninfo.Description, selectioninfo.Code };
            ds.Rows.Add(row);
            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 7;
            dlg.IsRunDialog = true;
            if (dlg.ShowDialogEx(ds) == System.Windows.Forms.DialogResult.OK)
            {
                // Replays the double-click on the same node so the filter is rebuilt and the grid
                // rebound after a save.
                System.Windows.Forms.TreeNodeMouseClickEventArgs e = new System.Windows.Forms.TreeNodeMouseClickEventArgs(this.ClickedNode, System.Windows.Forms.MouseButtons.Left, 1, 0, 0);
                this.treeView1_NodeMouseDoubleClick(this.treeView1, e);
            }
        }
        public override void UpdateData()
        {
            DlgSaveBasic dlg = new DlgSaveBasic();
            dlg.Text = "安全责任书添加";
            dlg.TableName = this.TableName;
            StringCollection ctrCols = new StringCollection();
            ctrCols.AddRange(new string[] { "PRINCIPAL", "ISSUANCEDATE", "ADDEDFILE", "FILES", "MEMO", "OFTYPE" });
            dlg.DisplayColumns = ctrCols;
            StringCollection disabled = new StringCollection();
            // ADDEDFILE is the one displayed column left out of this list.
            disabled.AddRange(new string[] { "PRINCIPAL", "ISSUANCEDATE", "FILES", "MEMO", "OFTYPE" });
            dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 7;
            dlg.IsRunDialog = true;
            // The dialog starts from the current grid row; unlike ShowAdd, nothing follows OK, so
            // the grid is not rebound here.
            if (dlg.ShowDialogEx(this.GetCurrentDataRow(), disabled) == System.Windows.Forms.DialogResult.OK)
            {
            }
        }
    }
}
