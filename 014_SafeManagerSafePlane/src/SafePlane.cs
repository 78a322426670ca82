/*
 * Lists, adds and edits safety contingency plan rows in BIZ_SAF_COUNTERPLANE, driven by a category
 * tree. Double-clicking a node tagged "@SAFEMNG" filters the grid to plans whose OFTYPE starts
 * with that node's code and rebinds it. ShowAdd depends on that click having set ClickedNode: it
 * takes the category from the node and hands the node back to the base double-click handler after
 * a save. GetFileData and UpdateData both work on the grid's current row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyroto.Client.BizUI.TreeListEdit;
using System.Collections;
using System.Data;
using System.Collections.Specialized;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Dialogs;
using SafeManager.Common;
namespace SafeManager.SafePlane
{
    public class SafePlane : TreeGridMainForm
    {
        public SafePlane()
        {
           
            this.GUID = "95976341-BF51-4205-992F-04200A0B6C16";
            this.Text = "安全预案";
            this.TableName = "BIZ_SAF_COUNTERPLANE";
        }
        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.ClickedNode = e.Node;

            Cyroto.Client.Selection sel = ClickedNode.Tag as Cyroto.Client.Selection;
            if (sel != null)
            {
                
                if (sel.TypeFlag == "@SAFEMNG")
                {

                    if (!string.IsNullOrEmpty(sel.Code))
                    {
                        // This is a prefix match, so code "01" also lists plans under "0101" and
                        // "0102". Quotes are doubled so that a code containing ' stays inside the
                        // SQL literal.
                        Where = "BIZ_SAF_COUNTERPLANE.OFTYPE like '" + sel.Code.Replace("'", "''") + "%'";

                        BindGrid();
                    }
                }
            }
        }


        public override byte[] GetFileData()
        {
            try
            {
                // The ID comes from the selected grid row, with quotes doubled as in the tree
                // filter.
                string Sql = "select ADDEDFILE from BIZ_SAF_COUNTERPLANE where ID = '" + GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql);
                if (dt.Rows.Count > 0)
                {
                    // A NULL attachment gives an empty array rather than null. Any exception in
                    // the lookup or the service call is also reduced to an empty array by the
                    // catch below.
                    if (dt.Rows[0]["ADDEDFILE"] == System.DBNull.Value)
                    {
                        return new byte[0];
                    } 
                    return dt.Rows[0]["ADDEDFILE"] as byte[];
                }
                return new byte[0];
            }
            catch
            { return new byte[0]; }


        }
        public override void ShowAdd()
        {
            // Adding is allowed only under a category node. Any other node type, or a node without
            // a Selection tag, returns without opening the dialog.
            Cyroto.Client.Selection sel = ClickedNode == null ? null : ClickedNode.Tag as Cyroto.Client.Selection;

            if (sel != null)
            {
                if (sel.TypeFlag != "@SAFEMNG")
                {
                    return;
                }
            }
            else
            {
                return;
            }

            DlgSaveBasic frm = new DlgSaveBasic();
            frm.Text = "预案添加";
            frm.TableName = this.TableName;

            StringCollection s = new StringCollection();

            s.AddRange(new string[] { "NAME", "TIME", "ADDEDFILE", "OFCTCT", "OFTYPE","FILES","CONTENT","CODE" });
            frm.DisplayColumns = s;
            Hashtable ht = new Hashtable();
            // Each new plan gets a fresh GUID as a hidden ID value that the dialog does not
            // display.
            ht.Add("ID", Guid.NewGuid().ToString());
            frm.NotDispColNameAndValue = ht;

            // Default rows have the form (column, shown text, stored value). OFTYPE shows the
            // category description but stores its code, and CODE is pre-filled with the next
            // generated code.
            DataTable dt = new DataTable();

            dt.Columns.Add("ColName", typeof(string));
            dt.Columns.Add("DislayText", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            DataRow newRow1 = dt.NewRow();
            newRow1.ItemArray = new string[] { "OFTYPE", sel.Description, sel.Code };
            dt.Rows.Add(newRow1);
            DataRow newRow2 = dt.NewRow();
            newRow2.ItemArray = new string[] { "CODE", GetNextCode(""), GetNextCode("") };
            dt.Rows.Add(newRow2);
            frm.DefaultVelueModify = false;
            frm.ColumnControlCount = 7;
            frm.IsRunDialog = true;
            if (frm.ShowDialogEx(dt) == DialogResult.OK)
            {
                // After an OK save, the same node is passed to this screen's double-click
                // handler as a simulated single left click, which lists the node's plans by OFTYPE.
                TreeNodeMouseClickEventArgs leftClick = new TreeNodeMouseClickEventArgs(ClickedNode, MouseButtons.Left, 1, 0, 0);
                this.treeView1_NodeMouseDoubleClick(this.treeView1, leftClick);
            }
        }
        public override void UpdateData()
        {
            DlgSaveBasic frm = new DlgSaveBasic();
            frm.Text = "预案修改";
            frm.TableName = this.TableName;

            StringCollection strc = new StringCollection();

            strc.AddRange(new string[] { "NAME", "TIME", "ADDEDFILE", "OFCTCT", "OFTYPE","FILES","CONTENT","CODE" });

            frm.DisplayColumns = strc;

            // Unlike DisplayColumns, this list leaves out OFTYPE and CODE, and it is passed with
            // the current row when the dialog opens.
            StringCollection strc2 = new StringCollection();

            strc2.AddRange(new string[] { "NAME", "TIME", "ADDEDFILE", "OFCTCT", "FILES", "CONTENT" });
          
            frm.DefaultVelueModify = false;
            frm.ColumnControlCount = 7;
            frm.IsRunDialog = true;
            if (frm.ShowDialogEx(this.GetCurrentDataRow(), strc2) == DialogResult.OK)
            {

            }
        }



        private string GetNextCode(string Code)
        {
            // The level flag from the helper is received but not used; only the code string is
            // returned.
            bool haveLevel = false;
            return Cyroto.Client.BizCommon.GetCodeColNextCode(this.TableName, "CODE", Code, ref haveLevel);
        }
    }
}
