/*
 * Lists, adds and edits safety meeting rows of BIZ_SAF_MEETING by category, and returns the file
 * stored with a meeting. Double-clicking a tree node tagged "@SAFEMNG" sets an OFTYPE prefix
 * filter and rebinds the grid. ShowAdd depends on ClickedNode having been set by that
 * double-click. It opens a save dialog with the category filled in from the node. UpdateData opens
 * the same dialog on the current grid row, and GetFileData reads ADDEDFILE for that row's ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using SafeManager.Common;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS.Dialogs;
using System.Collections.Specialized;
namespace SafeManager.SafeMeeting
{
    public class SafeMeeting : TreeGridMainForm
    {
        public SafeMeeting()
        {

            base.GUID = "40FABF60-7D4A-4a6e-BE17-6522842E662C";
            //窗体TEXT
            this.Text = "安全会议";
            // The add and edit dialogs both take their table name from this value.
            base.TableName = "BIZ_SAF_MEETING";
        }

        #region 树点击事件
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            base.ClickedNode = e.Node;
            Cyroto.Client.Selection temp = base.ClickedNode.Tag as Cyroto.Client.Selection;
            if (temp != null)
            {
                if (temp.TypeFlag == "@SAFEMNG")
                {
                    if (!string.IsNullOrEmpty(temp.Code))
                    {
                        // Single quotes are doubled so a code holding ' stays inside the literal.
                        // The trailing % matches the category and every code that starts with it:
                        // code "01" matches "01" and "0103". An empty code leaves the earlier
                        // filter and grid as they were.
                        base.Where = "BIZ_SAF_MEETING.OFTYPE like '" + temp.Code.Replace("'", "''") + "%'";
                        this.BindGrid();
                    }
                }
            }
        }
        #endregion

        #region 附件下载
        public override byte[] GetFileData()
        {
            try
            {
                // The current row's ID is quoted the same way as the tree filter.
                string sql = "select ADDEDFILE from BIZ_SAF_MEETING where ID = '" + base.GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                DataTable temp = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                if (temp.Rows.Count > 0)
                {
                    // A null column and a missing row both give an empty array, so callers get
                    // bytes and not a DBNull cast.
                    if (temp.Rows[0]["ADDEDFILE"] == System.DBNull.Value)
                    {
                        return new byte[] { };
                    }
                    // The as cast gives null, not an exception, if the column holds something
                    // other than a byte array.
                    return temp.Rows[0]["ADDEDFILE"] as byte[];
                }
                else
                {
                    return new byte[] { };
                }
            }
            catch
            {
                // Any exception from the lookup or the service call also gives an empty array.
                return new byte[] { };
            }
        }
        #endregion

        #region Add
        public override void ShowAdd()
        {
            // Adding is allowed only under a node whose tag is a Selection flagged "@SAFEMNG". Any
            // other node returns without showing a dialog.
            Cyroto.Client.Selection temp = base.ClickedNode == null ? null : base.ClickedNode.Tag as Cyroto.Client.Selection;
            if (temp != null)
            {
                if (temp.TypeFlag != "@SAFEMNG")
                {
                    return;
                }
            }
            else
            {
                return;
            }

            DlgSaveBasic dlgSaveBasic = new DlgSaveBasic();
            dlgSaveBasic.Text = "安全会议添加";
            dlgSaveBasic.TableName = base.TableName;
            StringCollection saveCols = new StringCollection();
            saveCols.AddRange(new string[] { "ADDEDFILE", "CONTENT", "FILES", "PLACE", "EMCEE", "MOTIF", "UNITPSN", "DATETIME", "OFTYPE" });
            dlgSaveBasic.DisplayColumns = saveCols;
            Hashtable hash=new Hashtable();
            
            // Each new meeting gets a fresh GUID string as its ID, passed as a hidden column and
            // value.
            hash.Add("ID",System.Guid.NewGuid().ToString());
            dlgSaveBasic.NotDispColNameAndValue = hash;

            DataTable defaultTable = new DataTable();
            defaultTable.Columns.Add("ColName", typeof(string));
            defaultTable.Columns.Add("DislayText", typeof(string));
            defaultTable.Columns.Add("Value", typeof(string));
            DataRow firstRow = defaultTable.NewRow();
            // The OFTYPE default row shows the node's description but stores its code, so the new
            // meeting matches that node's prefix filter.
            firstRow.ItemArray = new string[] { "OFTYPE", temp.Description, temp.Code };
            defaultTable.Rows.Add(firstRow);
            dlgSaveBasic.DefaultVelueModify = false;
            dlgSaveBasic.ColumnControlCount = 7;
            dlgSaveBasic.IsRunDialog = true;
            if (dlgSaveBasic.ShowDialogEx(defaultTable) == System.Windows.Forms.DialogResult.OK)
            {
                // Builds a single left click on the same node and passes it to this screen's
                // double-click handler, which lists the node's meetings by OFTYPE.
                TreeNodeMouseClickEventArgs e1 = new TreeNodeMouseClickEventArgs(this.ClickedNode, MouseButtons.Left, 1, 0, 0);
                this.treeView1_NodeMouseDoubleClick(treeView1, e1);
            }
        }
        #endregion

        #region Update
        public override void UpdateData()
        {
            DlgSaveBasic dlgSaveBasic = new DlgSaveBasic();
            dlgSaveBasic.Text = "安全会议修改";
            dlgSaveBasic.TableName = base.TableName;
            //保存的列 （也是显示的列）
            StringCollection saveCols = new StringCollection();
            saveCols.AddRange(new string[] { "ADDEDFILE", "CONTENT", "FILES", "PLACE", "EMCEE", "MOTIF", "UNITPSN", "DATETIME", "OFTYPE" });
            dlgSaveBasic.DisplayColumns = saveCols;

            //显示的列(全部的列)
            StringCollection displayColumns = new StringCollection();
            // These are the saved columns without OFTYPE, and they are passed along with the
            // current row.
            displayColumns.AddRange(new string[] { "ADDEDFILE", "CONTENT", "FILES", "PLACE", "EMCEE", "MOTIF", "UNITPSN", "DATETIME" });
            dlgSaveBasic.DefaultVelueModify = false;
            dlgSaveBasic.ColumnControlCount = 7;
            dlgSaveBasic.IsRunDialog = true;
            if (dlgSaveBasic.ShowDialogEx(base.GetCurrentDataRow(), displayColumns) == System.Windows.Forms.DialogResult.OK)
            {
            }
        }
        #endregion
    }
}
