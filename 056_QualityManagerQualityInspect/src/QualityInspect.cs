/*
 * Links a tree of project sections to a grid of inspection records stored in BIZ_MAS_CHECK.
 * Loading fills the tree, and double-clicking a section node limits the grid to records whose
 * section code starts with that node's code. Adding relies on ClickedNode, so a section node must
 * have been double-clicked first; after a successful save, the double-click is replayed to refresh
 * the grid. Editing opens the same dialog on the current grid row. GetFileData reads the ADDDOC
 * bytes for that row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;

namespace QualityManager.QualityInspect
{
    public class QualityInspect : SafeManager.Common.TreeGridMainForm
    {
        public QualityInspect()
        {
            this.GUID = "B2B02D4C-01BE-49f8-B282-0519B3D64A16";
            this.Text = "质量检查";
            // ShowAdd, UpdateData, GetNextCode and the filter built on double-click all use this
            // table name.
            this.TableName = "BIZ_MAS_CHECK";
        }

        public override void LoadLeftTree()
        {
            this.InitiLeftTree();
            Cyroto.Client.BizUIS.BizUIS b = new Cyroto.Client.BizUIS.BizUIS();
            b.LoadTrees(this.treeView1, "SUBSCTTREE", "京承高速公路三期工程");
        }

        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.ClickedNode = e.Node;
            Cyroto.Client.Selection tagSelection = this.ClickedNode.Tag as Cyroto.Client.Selection;
            if (tagSelection != null)
            {
                Clipboard.SetText(tagSelection.TypeFlag);
                // Only section nodes change the filter. Nodes with another flag, or with an empty
                // code, leave the grid as it is.
                if (tagSelection.TypeFlag == "@SUBSCTTREE")
                {
                    if (!string.IsNullOrEmpty(tagSelection.Code))
                    {
                        // This is a prefix match, so code "A01" selects rows whose OFSUBCT is
                        // "A01" or "A0102". Quotes are doubled so that the literal in the SQL
                        // stays closed.
                        this.Where = "BIZ_MAS_CHECK.OFSUBCT like '" + tagSelection.Code.Replace("'", "''") + "%'";
                        this.BindGrid();
                    }
                }
            }
        }

        public override void ShowAdd()
        {
            // Adding is allowed only when the last double-clicked node is a section node.
            // Otherwise the method returns without opening a dialog.
            Cyroto.Client.Selection tagSelection = this.ClickedNode == null ? null : this.ClickedNode.Tag as Cyroto.Client.Selection;
            if (tagSelection == null)
                return;
            if (tagSelection.TypeFlag != "@SUBSCTTREE")
                return;
            Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic dlg = new Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic();
            dlg.Text = "质量检查添加";
            dlg.TableName = this.TableName;
            System.Collections.Specialized.StringCollection colNames = new System.Collections.Specialized.StringCollection();
            colNames.AddRange(new string[] { "CODE", "CHECKITEM", "OFSUBCT", "TITLE", "CHECKNUM", "CHECKDATE",
               "ACTOR", "CCLSN", "MATTER", "STAGE","ADDDOC"});
            dlg.DisplayColumns = colNames;



            System.Collections.Hashtable notDispCol = new System.Collections.Hashtable();
            // The ID column is hidden and gets a new GUID each time the dialog opens, so every
            // added record has a unique key.
            notDispCol.Add("ID", System.Guid.NewGuid().ToString());
            dlg.NotDispColNameAndValue = notDispCol;


            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("ColName", typeof(string));
            dt.Columns.Add("DislayText", typeof(string));
            dt.Columns.Add("Value", typeof(string));
            System.Data.DataRow dr1 = dt.NewRow();
            // Each row follows the ColName, DislayText, Value layout. The section field shows the
            // node's description but keeps its code as the value.
            dr1.ItemArray = new string[] { "OFSUBCT", tagSelection.Description, tagSelection.Code };
            dt.Rows.Add(dr1);

            System.Data.DataRow dr2 = dt.NewRow();
            // The next CODE is computed from the table with an empty seed, and that one result
            // serves as both the display text and the value.
            dr2.ItemArray = new string[] { "CODE", GetNextCode(""), GetNextCode("") };
            dt.Rows.Add(dr2);

            dlg.DefaultVelueModify = false;

            dlg.ColumnControlCount = 6;
            dlg.IsRunDialog = true;
            if (dlg.ShowDialogEx(dt) == DialogResult.OK)
            {
                // A synthetic left single click on the same node runs the double-click handler
                // again, which rebuilds the filter and rebinds the grid so the new record appears.
                System.Windows.Forms.TreeNodeMouseClickEventArgs everte =
                    new TreeNodeMouseClickEventArgs(this.ClickedNode, System.Windows.Forms.MouseButtons.Left, 1, 0, 0);
                this.treeView1_NodeMouseDoubleClick(this.treeView1, everte);
            }
        }

        /// <summary>
        /// Asks the shared helper for the next value of the CODE column of this table. The helper's
        /// IsNull flag is discarded.
        /// </summary>
        string GetNextCode(string Code)
        {
            bool IsNull = false;
            return Cyroto.Client.BizCommon.GetCodeColNextCode(this.TableName, "CODE", Code, ref IsNull);
        }

        public override void UpdateData()
        {
            Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic dlg = new Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic();
            dlg.Text = "质量检查修改";
            dlg.TableName = this.TableName;
            System.Collections.Specialized.StringCollection colNames = new System.Collections.Specialized.StringCollection();
            colNames.AddRange(new string[] { "CODE", "CHECKITEM", "OFSUBCT", "TITLE", "CHECKNUM", "CHECKDATE",
               "ACTOR", "CCLSN", "MATTER", "STAGE" ,"ADDDOC"});
            dlg.DisplayColumns = colNames;

            System.Collections.Specialized.StringCollection notModifyColNames = new System.Collections.Specialized.StringCollection();
            // Of the displayed columns, CODE and OFSUBCT are the two left out of this list that is
            // passed to the dialog.
            notModifyColNames.AddRange(new string[] { "CHECKITEM","TITLE", "CHECKNUM", "CHECKDATE", "ACTOR", 
                "CCLSN", "MATTER", "STAGE", "ADDDOC"});
            dlg.DefaultVelueModify = false;

            dlg.ColumnControlCount = 6;
            dlg.IsRunDialog = true;
            if (dlg.ShowDialogEx(this.GetCurrentDataRow(), notModifyColNames) == DialogResult.OK)
            {

            }
        }

        public override byte[] GetFileData()
        {
            try
            {
                // Fetches only the document column of the current grid row by its ID, doubling
                // quotes in the ID for the SQL literal.
                string strSql = @"select ADDDOC from BIZ_MAS_CHECK where ID = '" + this.GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                System.Data.DataTable dt = (System.Data.DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll",
                 "GetDataTable", new object[] { strSql });
                if (dt.Rows.Count > 0)
                {
                    // A database null becomes an empty array, as does a missing row, so callers
                    // get a byte array in both cases.
                    if (dt.Rows[0]["ADDDOC"] == DBNull.Value)
                    {
                        return new byte[0];
                    }
                    return dt.Rows[0]["ADDDOC"] as byte[];
                }
                return new byte[0];
            }
            catch
            {
                // Any failure, including a missing current row or a failed service call, also
                // yields an empty array.
                return new byte[0];
            }
        }
    }
}
