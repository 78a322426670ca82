/*
 * Shows quality standard records from BIZ_MAS_STANDARD in a grid that is filtered by a tree of
 * project sections and units. Double-clicking a tree node stores it as ClickedNode and rebinds the
 * grid with a prefix filter on that node's code. ShowAdd relies on that stored node: it only runs
 * for a unit node, and it prefills the dialog's unit, section and next code from the node.
 * UpdateData opens the same dialog over the current grid row, with the key columns locked.
 * GetFileData reads the QUALITY blob for the current row straight from the database.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Services;
using System.Data;
using Cyroto.Client;
using SafeManager.Common;
using Cyroto.Common.BizCommon;

namespace QualityManager.QualityStandard
{
    public class QualityStandard : TreeGridMainForm
    {
        public QualityStandard()
        {
            // TableName is reused by the add and edit dialogs, by the code generator and by the
            // blob query, so all of them work on the same table.
            this.GUID = "693A3C87-2C12-4540-B032-E064D2130B5F";
            this.Text = "质量标准";
            this.TableName = "BIZ_MAS_STANDARD";
        }

        public override void LoadLeftTree()
        {
            this.InitiLeftTree();

            BizUIS uic = new BizUIS();
            // Fills treeView1 from the PRJCTUNIT tree source; each node's Tag is expected to carry
            // a Selection whose TypeFlag marks it as a section or a unit.
            uic.LoadTrees(treeView1, "PRJCTUNIT", "示范项目");
        }

        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Every double-click is recorded here, even on a node without a Selection, because
            // ShowAdd and its refresh read ClickedNode later.
            this.ClickedNode = e.Node;
            Selection selection = this.ClickedNode.Tag as Selection;

            if (selection != null)
            {
                if (selection.TypeFlag == "@SUBSCTTREE")
                {
                    if (!string.IsNullOrEmpty(selection.Code))
                    {
                        // Matching is by prefix, so code 01 also pulls records under 0101 or 0102.
                        // Single quotes are doubled, so A'1 becomes 'A''1%'.
                        this.Where = "BIZ_MAS_STANDARD.OFSUBCT like '" + selection.Code.Replace("'", "''") + "%'";
                        this.BindGrid();
                    }
                }
                if (selection.TypeFlag == "@PRJUNIT")
                {
                    if (!string.IsNullOrEmpty(selection.Code))
                    {
                        this.Where = "BIZ_MAS_STANDARD.OFPRJUNIT like '" + selection.Code.Replace("'", "''") + "%'";
                        this.BindGrid();
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty array, not null, when no row matches, when the column is DBNull, or
        /// when the lookup throws for any reason.
        /// </summary>
        public override byte[] GetFileData()
        {
            try
            {
                // Looks up the row by the ID of the current grid row rather than using the grid
                // data, so the blob is read only when it is asked for.
                string sql = "select QUALITY from BIZ_MAS_STANDARD where ID = '" + this.GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                DataTable dt = (DataTable)Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["QUALITY"] == DBNull.Value)
                    {
                        return new byte[0];
                    }

                    return dt.Rows[0]["QUALITY"] as byte[];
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
            Selection selection = this.ClickedNode == null ? null : this.ClickedNode.Tag as Selection;

            if (selection == null) return;
            // Records can only be added under a unit node; section nodes and nodes without a
            // Selection do nothing.
            if (selection.TypeFlag != "@PRJUNIT") return;

            DlgSaveBasic addDlg = new DlgSaveBasic();
            addDlg.Text = "质量标准添加";
            addDlg.TableName = this.TableName;
            //需要显示的列。
            System.Collections.Specialized.StringCollection displayCols = new System.Collections.Specialized.StringCollection();
            displayCols.AddRange(new string[] { "CODE", "TITLE", "STDDNUM", "OFSUBCT", "OFPRJUNIT", "EDITOR", "APPROVED", "PUTDATE", "USEDATE", "MAIN", "FULLS", "TECHWORD", "COMMON", "SCORE", "IFJDJS", "LOOKING", "BASIC", "QUALITY" });
            addDlg.DisplayColumns = displayCols;

            System.Collections.Hashtable notDisplayCols = new System.Collections.Hashtable();
            // The new record gets a fresh GUID as its ID, which is kept hidden from the user.
            notDisplayCols.Add("ID", System.Guid.NewGuid().ToString());
            addDlg.NotDispColNameAndValue = notDisplayCols;

            DataTable controlValues = new DataTable();
            controlValues.Columns.Add("ColName", typeof(string));
            controlValues.Columns.Add("DislayText", typeof(string));//Combox键值对中的Value值。
            controlValues.Columns.Add("Value", typeof(string));//给Combox设置默认值。
            DataRow dr1 = controlValues.NewRow();
            dr1.ItemArray = new string[] { "OFPRJUNIT", selection.Description, selection.Code };//列名,控件上要显示的值，对应的编号
            controlValues.Rows.Add(dr1);

            DataRow dr2 = controlValues.NewRow();
            // OFSUBCT is filled from the Selection that GetOFPRJUNIT returns when it climbs from
            // the clicked unit node.
            dr2.ItemArray = new string[] { "OFSUBCT", this.GetOFPRJUNIT(this.ClickedNode).Description, this.GetOFPRJUNIT(this.ClickedNode).Code, };//列名,Combox上的Value值
            controlValues.Rows.Add(dr2);

            DataRow dr3 = controlValues.NewRow();
            // The generated code is used both as the display text and as the value of CODE.
            dr3.ItemArray = new string[] { "CODE", GetNextCode(""), GetNextCode("") };
            controlValues.Rows.Add(dr3);

            addDlg.DefaultVelueModify = false;
            addDlg.ColumnControlCount = 9; //一行里占几列，有多少列按多少行来计算
            addDlg.IsRunDialog = true;//添加对话框是不是在控件init时就弹出来。
            if (addDlg.ShowDialogEx(controlValues) == DialogResult.OK)
            {
                // After a save, the double-click handler is replayed on the same node, so the grid
                // rebinds with the same filter and shows the new record.
                TreeNodeMouseClickEventArgs newevent = new TreeNodeMouseClickEventArgs(this.ClickedNode, MouseButtons.Left, 1, 0, 0);
                this.treeView1_NodeMouseDoubleClick(this.treeView1, newevent);
            }
        }

        private Selection GetOFPRJUNIT(TreeNode node)
        {
            Selection selection = node.Tag as Selection;
            while (selection.TypeFlag == "@PRJUNIT")
            {
                node = node.Parent;
                selection = node.Tag as Selection;
            }

            return node.Tag as Selection;
        }

        private string GetNextCode(string Code)
        {
            bool hasParentData = false;
            // Asks BizCommon for the next CODE value in this table, passing Code through; the
            // hasParentData flag that it fills is not used.
            return BizCommon.GetCodeColNextCode(this.TableName, "CODE", Code, ref hasParentData);
        }

        public override void UpdateData()
        {
            DlgSaveBasic modDlg = new DlgSaveBasic();
            modDlg.Text = "质量标准修改";
            modDlg.TableName = this.TableName;
            //需要显示的列。
            System.Collections.Specialized.StringCollection displayCols = new System.Collections.Specialized.StringCollection();
            displayCols.AddRange(new string[] { "CODE", "TITLE", "STDDNUM", "OFSUBCT", "OFPRJUNIT", "EDITOR", "APPROVED", "PUTDATE", "USEDATE", "MAIN", "FULLS", "TECHWORD", "COMMON", "SCORE", "IFJDJS", "LOOKING", "BASIC", "QUALITY" });
            modDlg.DisplayColumns = displayCols;

            System.Collections.Specialized.StringCollection enableCols = new System.Collections.Specialized.StringCollection();//可用列名
            // CODE, OFSUBCT and OFPRJUNIT are shown but left out of this list, so an edit cannot
            // move a record or change its code.
            enableCols.AddRange(new string[] { "TITLE", "STDDNUM", "EDITOR", "APPROVED", "PUTDATE", "USEDATE", "MAIN", "FULLS", "TECHWORD", "COMMON", "SCORE", "IFJDJS", "LOOKING", "BASIC", "QUALITY" });//可编辑的列

            modDlg.DefaultVelueModify = false;
            modDlg.ColumnControlCount = 9; //一行里占几列，有多少列按多少行来计算
            modDlg.IsRunDialog = true;//添加对话框是不是在控件init时就显示出来。
            // The dialog is filled from the current grid row, and only the listed columns can be
            // edited.
            if (modDlg.ShowDialogEx(this.GetCurrentDataRow(), enableCols) == DialogResult.OK)
            {

            }
        }
    }
}
