/*
 * Lists the regulation rows of BIZ_SAF_CODE for the tree category the user double-clicks, serves
 * the stored file bytes of the selected row, and opens add and edit dialogs. The double-click
 * handler records the node in ClickedNode and rebinds the grid with a prefix filter on OFTYPE.
 * ShowAdd reads that same ClickedNode, so a category node must be recorded before adding. After a
 * confirmed add, the handler is replayed to refresh the grid. GetFileData and UpdateData both work
 * on the grid's current row.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Dialogs;
using SafeManager.Common;
using Cyroto.Client;
using Cyroto.Common.BizCommon;
using System.Collections.Specialized;

/// <summary>
/// 安全法规
/// </summary>
namespace SafeManager.SafeCode
{
    /// <summary>
    /// 安全法规
    /// </summary>
    public class SafeCode : TreeGridMainForm
    {
        public SafeCode()
        {
            // TableName is also handed to each save dialog below, so the form and its dialogs
            // always target the same table.
            this.GUID = "B8CD8369-1796-4d05-9F28-45A239B6476A";
            this.Text = "安全法规";
            this.TableName = "BIZ_SAF_CODE";
        }

        public override void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            this.ClickedNode = e.Node;
            Cyroto.Client.Selection sel = this.ClickedNode.Tag as Cyroto.Client.Selection;
            if (sel != null)
            {
                if (sel.TypeFlag == "@SAFEMNG")
                {
                    if (!String.IsNullOrEmpty(sel.Code))
                    {
                        // The trailing % makes a prefix match, so the code "01" also picks up rows
                        // typed "0101". Single quotes are doubled, so the code A'B becomes 'A''B%'
                        // inside the literal.
                        this.Where = "BIZ_SAF_CODE.OFTYPE like '" + sel.Code.Replace("'", "''") + "%'";
                        // Where and OrderByColumn are assigned before BindGrid so they are in
                        // place when it runs, with rows sorted by title.
                        this.OrderByColumn = "BIZ_SAF_CODE.FILETITLE";

                        this.BindGrid();
                    }
                }
            }
        }
        /// <summary>
        /// 重写取得文件数据，此类型文件数据存储于"BIZ_SAF_CODE"表的"DISPATCHCONTENT"列
        /// </summary>
        /// <returns></returns>
        public override byte[] GetFileData()
        {
            // Every failure path returns a zero-length array instead of null: no matching row, a
            // NULL column, or any exception such as having no current row.
            try
            {
                string filesql = "select DISPATCHCONTENT from BIZ_SAF_CODE where ID = '" + this.GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                // The query runs through the service agent's GetDataTable call rather than through
                // a local connection.
                DataTable fileTable = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { filesql });
                if (fileTable.Rows.Count > 0)
                {
                    if (fileTable.Rows[0]["DISPATCHCONTENT"] == DBNull.Value)
                    {
                        return new byte[0];
                    }
                    else
                    {
                        return fileTable.Rows[0]["DISPATCHCONTENT"] as byte[];
                    }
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
            // This relies on ClickedNode having been set, normally by the double-click handler; a
            // new entry is allowed only under a node with the flag.
            Cyroto.Client.Selection sel = this.ClickedNode == null ? null : this.ClickedNode.Tag as Cyroto.Client.Selection;
            if (sel != null)
            {
                if (sel.TypeFlag == "@SAFEMNG")
                {
                    DlgSaveBasic dSave = new DlgSaveBasic();
                    dSave.Text = "安全法规添加";
                    dSave.TableName = this.TableName;

                    StringCollection dispColuName = new StringCollection();
                    dispColuName.AddRange(new string[] { "FILETITLE",
													       "DISPATCHCONTENT", "DISPATCHDATE", 
                                                           "OFTYPE",
                                                           "DISPATCHUNIT",
                                                           "CODETYPE"});
                    dSave.DisplayColumns = dispColuName;

                    Hashtable notDispColuName = new Hashtable();
                    // A new GUID is generated before the dialog opens and is passed as a hidden
                    // column value, so each added row gets its own ID.
                    notDispColuName.Add("ID", Guid.NewGuid().ToString());
                    dSave.NotDispColNameAndValue = notDispColuName;

                    DataTable defauleValueTable = new DataTable();
                    defauleValueTable.Columns.Add("ColName", typeof(string));
                    defauleValueTable.Columns.Add("DislayText", typeof(string));
                    defauleValueTable.Columns.Add("Value", typeof(string));
                    DataRow dr = defauleValueTable.NewRow();
                    // This single default row binds OFTYPE to the chosen node, showing its
                    // Description and storing its Code, so the new entry falls within the current
                    // filter.
                    dr.ItemArray = (new string[] { "OFTYPE", sel.Description, sel.Code });
                    defauleValueTable.Rows.Add(dr);
                    dSave.DefaultVelueModify = false;
                    dSave.ColumnControlCount = 7;
                    dSave.IsRunDialog = true;

                    if (dSave.ShowDialogEx(defauleValueTable) == DialogResult.OK)
                    {
                        // A left single-click event is built for the same node to rerun the filter
                        // and rebind the grid, so the newly added row appears.
                        this.treeView1_NodeMouseDoubleClick(this.treeView1, new System.Windows.Forms.TreeNodeMouseClickEventArgs(this.ClickedNode, System.Windows.Forms.MouseButtons.Left, 1, 0, 0));
                    }
                }
            }
        }
        public override void UpdateData()
        {
            // Editing needs no tree selection; it works only from the grid's current row.
            DlgSaveBasic dSave = new DlgSaveBasic();
            dSave.Text = "安全法规修改";
            dSave.TableName = this.TableName;

            StringCollection dispColuName = new StringCollection();
            dispColuName.AddRange(new string[] { "FILETITLE", 
													       "DISPATCHCONTENT", 
                                                           "DISPATCHDATE", 
                                                           "OFTYPE",
                                                           "DISPATCHUNIT",
                                                           "CODETYPE"});
            dSave.DisplayColumns = dispColuName;

            StringCollection controlColuName = new StringCollection();
            // This second list matches the display list without OFTYPE and is passed to the dialog
            // together with the current row.
            controlColuName.AddRange(new string[] { "FILETITLE", 
													       "DISPATCHCONTENT", 
                                                           "DISPATCHDATE", 
                                                           "DISPATCHUNIT",
                                                           "CODETYPE"});


            dSave.DefaultVelueModify = false;
            dSave.ColumnControlCount = 7;
            dSave.IsRunDialog = true;

            if (dSave.ShowDialogEx(this.GetCurrentDataRow(), controlColuName) == DialogResult.OK)
            {
            }
        }
    }
}
