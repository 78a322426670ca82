/*
 * Lists accident rows from BIZ_SAF_ACCIDENT in a grid, filtered by the project section picked in
 * the left tree. Double-clicking a section node sets ClickedNode and a prefix filter on OFCTCT,
 * then rebinds the grid. Adding depends on that node: the new record's OFCTCT is prefilled from
 * its section, and after a successful save the double-click is replayed to refresh the grid.
 * Editing opens the same dialog on the current row, and the attached file is read by the row's ID.
 */
using Cyroto.Client.BizUIS.Dialogs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;

namespace SafeManager.SafeAccident
{
    public class SafeAccident : Common.TreeGridMainForm
    {
        public SafeAccident()
        {
            this.GUID = "4A137AF5-00DE-4425-BAE3-3AB8069C46DE";
             this.Text = "安全事故";
             this.TableName = "BIZ_SAF_ACCIDENT";
        }
        public override void LoadLeftTree()
        {
            this.InitiLeftTree();
            // The tree is filled from the SUBSCTTREE source under a fixed root name.
            Cyroto.Client.BizUIS.BizUIS bizUIS = new Cyroto.Client.BizUIS.BizUIS();
            bizUIS.LoadTrees(this.treeView1, "SUBSCTTREE", "京承高速公路三期工程");
        }

        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            base.ClickedNode = e.Node;
            Cyroto.Client.Selection selection = base.ClickedNode.Tag as Cyroto.Client.Selection;
            if (selection != null)
            {
                // Only section-tree nodes change the filter; any other node type leaves the grid
                // as it was.
                if (selection.TypeFlag == "@SUBSCTTREE")
                {
                    if (!string.IsNullOrEmpty(selection.Code))
                    {
                        // A prefix match, so code "01" also matches "0102" and the grid includes
                        // child sections. Doubling quotes keeps a code containing an apostrophe
                        // inside the string literal.
                        base.Where = "BIZ_SAF_ACCIDENT.OFCTCT like '" + selection.Code.Replace("'", "''") + "%'";
                        this.BindGrid();
                    }
                }
            }
        }

        public override byte[] GetFileData()
        {
            try
            {
                // The current row's ID is quoted the same way as the tree filter.
                string sql = "select ADDEDFILE from BIZ_SAF_ACCIDENT where ID = '" + this.GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                var dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                if (dt.Rows.Count > 0)
                {
                    // A NULL column, a missing row and any exception all give an empty array, so
                    // callers cannot tell these cases apart.
                    if (dt.Rows[0]["ADDEDFILE"] == DBNull.Value)
                    {
                        return new byte[0];
                    }
                    // The "as" cast yields null rather than throwing if the column is not a byte
                    // array.
                    return dt.Rows[0]["ADDEDFILE"] as byte[];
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
            // ClickedNode must already be set by a double-click, and adding only proceeds when
            // that node is a section.
            Cyroto.Client.Selection selection = base.ClickedNode == null ? null : base.ClickedNode.Tag as Cyroto.Client.Selection;
            if (selection != null && selection.TypeFlag == "@SUBSCTTREE")
            {
                DlgSaveBasic dlg = new DlgSaveBasic();
                dlg.Text = "事故记录添加";
                dlg.TableName = this.TableName;
                StringCollection c1 = new StringCollection();
                c1.AddRange(new string[] { "STEP", "MEMO", "FILES", "OFCTCT", "LOSS", "PSNMESSAGE", "ADDEDFILE", "TYPE", "PROPERTY", "DESCRIPTION", "RESAULT", "ANALYSE", "CASUALTY", "SPACE" });
                dlg.DisplayColumns = c1;
                Hashtable ht = new Hashtable();
                // A fresh GUID is supplied as the hidden ID value of the new record.
                ht.Add("ID", Guid.NewGuid().ToString());
                dlg.NotDispColNameAndValue = ht;
                DataTable dt = new DataTable();
                dt.Columns.Add("ColName");
                dt.Columns.Add("DislayText");
                dt.Columns.Add("Value");
                DataRow dr = dt.NewRow();
                // Prefills OFCTCT with the section code, with the node description as its display
                // text.
                dr.ItemArray = new object[] { "OFCTCT", selection.Description, selection.Code };
                dt.Rows.Add(dr);
                dlg.DefaultVelueModify = false;
                dlg.ColumnControlCount = 7;
                dlg.IsRunDialog = true;
                if (dlg.ShowDialogEx(dt) == DialogResult.OK)
                {
                    // Replays a left double-click on the same node, which reruns the filter and
                    // rebinds the grid so the new record appears.
                    TreeNodeMouseClickEventArgs arg = new TreeNodeMouseClickEventArgs(base.ClickedNode, MouseButtons.Left, 1, 0, 0);
                    this.treeView1_NodeMouseDoubleClick(this.treeView1, arg);
                }
            }
        }

        public override void UpdateData()
        {
            DlgSaveBasic dlg = new DlgSaveBasic();
            dlg.Text = "事故记录修改";
            dlg.TableName = this.TableName;
            StringCollection c1 = new StringCollection();
            c1.AddRange(new string[] { "STEP", "MEMO", "FILES", "OFCTCT", "LOSS", "PSNMESSAGE", "ADDEDFILE" ,
             "TYPE","PROPERTY","DESCRIPTION","RESAULT","ANALYSE","CASUALTY","SPACE" });
            dlg.DisplayColumns = c1;
            // Repeats the displayed columns except OFCTCT, and is passed to the dialog together
            // with the row.
            StringCollection c = new StringCollection();
              c.AddRange(new string[] { "STEP", "MEMO", "FILES", "LOSS", "PSNMESSAGE", "ADDEDFILE" ,
             "TYPE","PROPERTY","DESCRIPTION","RESAULT","ANALYSE","CASUALTY","SPACE" });
              dlg.DefaultVelueModify = false;
            dlg.ColumnControlCount = 7;
            dlg.IsRunDialog = true;
            // Unlike ShowAdd, the dialog result is not used here and the grid is not rebound.
            dlg.ShowDialogEx(this.GetCurrentDataRow(), c);
        }
    }
}
