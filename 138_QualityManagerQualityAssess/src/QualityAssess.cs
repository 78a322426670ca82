/*
 * Implements a quality-assessment screen on top of a tree-plus-grid base form, bound to the
 * BIZ_MAS_ASSESS table. Double-clicking a subsection or project-unit node sets the base Where
 * filter and rebinds the grid. Adding and editing go through DlgSaveBasic dialogs. Adding needs a
 * project-unit node to be the last clicked node, and after a successful save it replays the
 * double-click to refresh the list. GetFileData reads the attachment of the current grid row
 * directly by its ID.
 */
namespace QualityManager.QualityAssess
{
    using Microsoft.Win32;
    using SafeManager.Common;
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Cyroto.Client;
    using Cyroto.Client.BizUI;
    using Cyroto.Client.BizUI.TreeListEdit;
    using Cyroto.Client.BizUIS;
    using Cyroto.Client.BizUIS.Dialogs;

    public class QualityAssess : TreeGridMainForm
    {
        public QualityAssess()
        {
            base.GUID = "8BF28C3B-48B1-4ac4-93F1-4B757FB80FF2";
            base.Text = "质量评定";
            // The base form and GetNextCode both use this table name, so it must match the table
            // that the queries below name explicitly.
            base.TableName = "BIZ_MAS_ASSESS";
        }

        public override void LoadLeftTree()
        {
            this.InitiLeftTree();
            new BizUIS().LoadTrees(this.treeView1, "PRJCTUNIT", "京承高速公路三期工程");
        }

        public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            base.ClickedNode = e.Node;
            Selection tag = base.ClickedNode.Tag as Selection;
            if (tag != null)
            {
                // The two TypeFlag checks exclude each other, and a node of any other type leaves
                // the current filter and grid unchanged.
                if (tag.TypeFlag == "@SUBSCTTREE")
                {
                    if (!string.IsNullOrEmpty(tag.Code))
                    {
                        // LIKE with a trailing % matches every record whose code starts with the
                        // node code, so code 01 also lists 0101. Single quotes are doubled so the
                        // code stays inside the SQL literal.
                        base.Where = "BIZ_MAS_ASSESS.OFSUBCT like '" + tag.Code.Replace("'", "''") + "%'";
                        this.BindGrid();
                    }
                }

                if (tag.TypeFlag == "@PRJUNIT")
                {
                    if (!string.IsNullOrEmpty(tag.Code))
                    {
                        base.Where = "BIZ_MAS_ASSESS.OFPRJUNIT like '" + tag.Code.Replace("'", "''") + "%'";
                        this.BindGrid();
                    }
                }
            }
        }

        public override byte[] GetFileData()
        {
            try
            {
                // The ID comes from the grid row currently selected, so a row must be selected
                // before the attachment is fetched.
                string cmdText = "select ADDDOC from BIZ_MAS_ASSESS where ID = '" + base.GetCurrentDataRow()["ID"].ToString().Replace("'", "''") + "'";
                DataTable table = (DataTable) Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { cmdText });
                // No matching row, a NULL ADDDOC and any exception all give an empty array, so
                // callers only need to check the length.
                if (table.Rows.Count > 0)
                {
                    if (table.Rows[0]["ADDDOC"] == DBNull.Value)
                    {
                        return new byte[0];
                    }
                    return table.Rows[0]["ADDDOC"] as byte[];
                }
                return new byte[0];
            }
            catch
            {
                return new byte[0];
            }
        }

        public override void ShowAdd()
        {
            Selection tag = base.ClickedNode == null ? null : base.ClickedNode.Tag as Selection;
            // Adding only works from a project-unit node. Other nodes, or a node without a
            // Selection tag, make this call do nothing.
            if ((tag != null) && (tag.TypeFlag == "@PRJUNIT"))
            {
                DlgSaveBasic basic = new DlgSaveBasic();
                basic.Text = "质量评定添加";
                basic.TableName = base.TableName;
                StringCollection k = new StringCollection();
                k.AddRange(new string[] { "CODE", "OFSUBCT", "OFPRJUNIT", "FILLIN", "FILLDATE", "LOOKINGCUT", "BASICCUT", "DOCCUT", "PARTSCORE", "ADDDOC" });
                basic.DisplayColumns = k;
                Hashtable table2 = new Hashtable();
                // The new record gets a fresh GUID as a hidden ID column, which GetFileData later
                // uses to find it.
                table2.Add("ID", Guid.NewGuid().ToString());
                basic.NotDispColNameAndValue = table2;
                DataTable o = new DataTable();
                o.Columns.Add("ColName", typeof(string));
                o.Columns.Add("DislayText", typeof(string));
                o.Columns.Add("Value", typeof(string));
                DataRow row = o.NewRow();
                // Each prefill row holds the column name, the text to show and the stored value.
                // The unit shows its description but stores its code.
                row.ItemArray = new object[] { "OFPRJUNIT", tag.Description, tag.Code };
                o.Rows.Add(row);
                row = o.NewRow();
                row.ItemArray = new object[] { "OFSUBCT", GetOFPRJUNIT(base.ClickedNode).Description, GetOFPRJUNIT(base.ClickedNode).Code };
                o.Rows.Add(row);
                row = o.NewRow();
                // GetNextCode is called twice here, once for the display text and once for the
                // stored value of CODE.
                row.ItemArray = new object[] { "CODE", this.GetNextCode(""), this.GetNextCode("") };
                o.Rows.Add(row);
                basic.DefaultVelueModify = false;
                basic.ColumnControlCount = 5;
                basic.IsRunDialog = true;
                if (basic.ShowDialogEx(o) == DialogResult.OK)
                {
                    // A synthetic left double-click on the same node rebuilds the unit filter and
                    // rebinds the grid so the new record appears.
                    TreeNodeMouseClickEventArgs e = new TreeNodeMouseClickEventArgs(base.ClickedNode, MouseButtons.Left, 1, 0, 0);
                    this.treeView1_NodeMouseDoubleClick(this.treeView1, e);
                }
            }
        }

        private Selection GetOFPRJUNIT(TreeNode node)
        {
            // Each pass moves node up one level and then reads that node's tag. The loop stops
            // once that tag is not @PRJUNIT and returns the tag of the node it reached.
            for (Selection tag = node.Tag as Selection; tag.TypeFlag == "@PRJUNIT"; tag = node.Tag as Selection)
            {
                node = node.Parent;
            }
            return (node.Tag as Selection);
        }

        private string GetNextCode(string Code)
        {
            bool flag = false;
            return BizCommon.GetCodeColNextCode(base.TableName, "CODE", Code, ref flag);
        }

        public override void UpdateData()
        {
            DlgSaveBasic basic = new DlgSaveBasic();
            basic.Text = "质量标准修改";
            basic.TableName = base.TableName;
            StringCollection c = new StringCollection();
            c.AddRange(new string[] { "CODE", "OFSUBCT", "OFPRJUNIT", "FILLIN", "FILLDATE", "LOOKINGCUT", "BASICCUT", "DOCCUT", "PARTSCORE", "ADDDOC" });
            basic.DisplayColumns = c;
            StringCollection columnsEditable = new StringCollection();
            // CODE, OFSUBCT and OFPRJUNIT are shown but left out of this list, so they stay
            // read-only while editing.
            columnsEditable.AddRange(new string[] { "FILLIN", "FILLDATE", "LOOKINGCUT", "BASICCUT", "DOCCUT", "PARTSCORE", "ADDDOC" });
            basic.DefaultVelueModify = false;
            basic.ColumnControlCount = 5;
            basic.IsRunDialog = true;
            // The OK branch is empty, so this method does not reload the grid after a save.
            if (basic.ShowDialogEx(base.GetCurrentDataRow(), columnsEditable) == DialogResult.OK)
            {
            }
        }
    }
}
