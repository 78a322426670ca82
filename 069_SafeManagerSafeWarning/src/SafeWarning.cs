/*
 * Lists, adds and edits BIZ_SAF_WARNING rows for a project section picked in the left tree.
 * Double-clicking a section node stores it as ClickedNode, sets the base Where filter to a prefix
 * match on its code and rebinds the grid. After a successful save, ShowAdd calls that same handler
 * again so the list refreshes. ShowAdd needs a section node that was clicked earlier, because that
 * node supplies the section written into OFCTCT. Editing and attachment download both work from
 * the current grid row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using SafeManager.Common;
using Cyroto.Common.BizCommon;
using Cyroto.Services;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
namespace SafeManager.SafeWarning
{
    public class SafeWarning : TreeGridMainForm
    {
        /// <summary>
        /// Sets the form key, the caption and the table name that the grid and both dialogs use.
        /// </summary>
        public SafeWarning()
        {
            this.GUID = "5DA7FD18-AA05-405e-B068-19D8297D522D";
            this.Text = "安全警示";
            TableName = "BIZ_SAF_WARNING";
        }
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Storing the node first lets ShowAdd read this same section later.
            base.ClickedNode = e.Node;
            Selection selection = this.ClickedNode.Tag as Selection;
            if (selection != null)
            {
                if (selection.TypeFlag == "@SUBSCTTREE")
                {
                    if (!string.IsNullOrEmpty(selection.Code))
                    {
                        // The trailing % makes this a prefix match, so code 01 also lists rows
                        // under codes such as 0101 and 0102. Doubling quotes keeps a code such as
                        // O'K inside the SQL literal.
                        base.Where = "BIZ_SAF_WARNING.OFCTCT like '" + selection.Code.Replace("'", "''") + "%'";
                        BindGrid();
                    }
                }
            }
        }
        /// <summary>
        /// Builds the tree from the SUBSCTTREE type, whose nodes carry the Selection tags that the
        /// handlers above read.
        /// </summary>
        public override void LoadLeftTree()
        {
            base.InitiLeftTree();
            BizUIS bizUIS1 = new BizUIS();
            bizUIS1.LoadTrees(this.treeView1, "SUBSCTTREE", "示例工程项目");
        }
        public override byte[] GetFileData()
        {
            try
            {
                // Reads only the attachment column of the current row, found by its ID, and
                // doubles quotes the same way as the filter.
                string sql = "select ADDEDFILE from BIZ_SAF_WARNING where ID = '" + this.GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                // A missing row, a DBNull column and any exception in the lookup all return an
                // empty array.
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["ADDEDFILE"] == System.DBNull.Value)
                    { return new byte[0] { }; }
                    else
                    { return dt.Rows[0]["ADDEDFILE"] as byte[]; }
                }
                else
                {
                    return new byte[0] { };
                }
            }
            catch
            {
                return new byte[0] { };
            }
        }
        public override void ShowAdd()
        {
            // Adding does nothing unless the last clicked node is a section.
            Selection selection = this.ClickedNode == null ? null : this.ClickedNode.Tag as Selection;
            if (selection != null && selection.TypeFlag == "@SUBSCTTREE")
            {
                DlgSaveBasic dlg = new DlgSaveBasic();
                dlg.Text = "预案添加";
                dlg.TableName = this.TableName;
                StringCollection sParams = new StringCollection();
                sParams.AddRange(new string[] { "STEP", "STATE", "WARNINGTIME", "FILES", "NAME", "OFCTCT", "MEMO", "SUMMARY", "ADDEDFILE", "TYPE" });
                dlg.DisplayColumns = sParams;
                Hashtable copyTable1 = new Hashtable();
                // A new GUID is passed as a hidden column value, so the new row gets its key
                // without showing it to the user.
                copyTable1.Add("ID", Guid.NewGuid().ToString());
                dlg.NotDispColNameAndValue = copyTable1;

                DataTable dataSource1 = new DataTable();
                dataSource1.Columns.Add("ColName", typeof(string));
                dataSource1.Columns.Add("DislayText", typeof(string));
                dataSource1.Columns.Add("Value", typeof(string));

                DataRow dr1 = dataSource1.NewRow();
                // Prefills OFCTCT from the clicked section: Description is the display text and
                // Code is the value, which ties the new warning to the filter above.
                dr1.ItemArray = new object[] { "OFCTCT", selection.Description, selection.Code };
                dataSource1.Rows.Add(dr1);

                dlg.DefaultVelueModify = false;
                dlg.ColumnControlCount = 7;
                dlg.IsRunDialog = true;
                if (dlg.ShowDialogEx(dataSource1) == DialogResult.OK)
                {
                    // Replays a left double-click on the same node to rerun the filter and rebind
                    // the grid, so the new row appears.
                    TreeNodeMouseClickEventArgs e = new TreeNodeMouseClickEventArgs(this.ClickedNode, MouseButtons.Left, 1, 0, 0);
                    treeView1_NodeMouseDoubleClick(treeView1, e);
                }
            }
        }
        public override void UpdateData()
        {
            // Nothing opens when no grid row is current.
            DataRow dr1 = this.GetCurrentDataRow();
            if (dr1 != null)
            {
                DlgSaveBasic dlg = new DlgSaveBasic();
                dlg.Text = "预案修改";
                dlg.TableName = this.TableName;
                StringCollection sParams = new StringCollection();
                sParams.AddRange(new string[] { "STEP", "STATE", "WARNINGTIME", "FILES", "NAME", "OFCTCT", "MEMO", "SUMMARY", "ADDEDFILE", "TYPE" });
                dlg.DisplayColumns = sParams;
                StringCollection sParams1 = new StringCollection();
                sParams1.AddRange(new string[] { "STEP", "STATE", "WARNINGTIME", "FILES", "NAME", "OFCTCT", "MEMO", "SUMMARY", "ADDEDFILE", "TYPE" });

                dlg.DefaultVelueModify = false;
                dlg.ColumnControlCount = 7;
                dlg.IsRunDialog = true;
                // Opens the dialog on the existing row with the column list built above.
                dlg.ShowDialogEx(dr1, sParams1);
            }
        }
    }
}
