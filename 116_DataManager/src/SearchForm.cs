/*
 * Builds a SQL condition from a modal search dialog whose nine button editors are bound to columns
 * of BIZ_CDR_PRJDATA. The constructor creates the controls, binds each editor to its table and
 * column, and sets its tooltip. It also wires the search button, whose click handler stores the
 * condition before the dialog closes with OK. GetSQL walks the form's controls and turns each
 * filled editor into a test: a lower or upper NewDate bound for the two date editors, an equality
 * test for the rest. The tests are joined with "and", and callers read SQLSelect once the dialog
 * returns.
 */
#region 引用命名空间
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;

using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
#endregion


namespace DataManager
{
    /// <summary>
    /// SearchForm 的摘要说明
    /// </summary>
    public partial class SearchForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owns the editors created with this container, so disposing the form disposes them too.
        /// </summary>
        private IContainer components = null;
        public SearchForm()
        {
            // Must run before initialzeControl, which configures the editors created here.
            InitializeComponent();
            initialzeControl();
            this.AcceptButton = this.btnSearch;
            this.CancelButton = this.btnCancel;

            // With these results set, Enter or clicking Search ends ShowDialog with OK, and Escape
            // or Cancel ends it with Cancel.
            this.btnSearch.DialogResult = DialogResult.OK;
            this.btnCancel.DialogResult = DialogResult.Cancel;

            this.btnSearch.Click += new EventHandler(btnSearch_Click);

        }
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Runs before the dialog closes, so SQLSelect is already set when ShowDialog returns
            // OK.
            sqlSelect = GetSQL();
        }

        private string sqlSelect;
        public string SQLSelect
        {
            // Null until Search is clicked, and empty when no editor has text; otherwise a
            // condition without a leading "where".
            get { return sqlSelect; }
        }

        private string GetSQL()
        {
            bool existCondition = false;
            StringBuilder sql = new StringBuilder();
            // Only the form's direct children are scanned, so an editor moved into groupBox1 would
            // be skipped. The order of the conditions follows the Controls collection.
            foreach (Control c in Controls)
            {
                Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor editor = c as Cyroto.Client.BizUI.TreeListEdit.BizCommonButtonEditor;
                if (editor != null)
                {
                    existCondition = true;

                    if (!string.IsNullOrEmpty(editor.Text))
                    {
                        // 创建时间单列处理
                        if (editor.Name == "editorNewDateStart")
                            sql.Append("NewDate >=" + "'" + EscapeSqlValue(editor.Text) + "'" + " and ");
                        else if (editor.Name == "editorNewStateEnd")
                            sql.Append("NewDate <=" + "'" + EscapeSqlValue(editor.Text) + "'" + " and ");
                        else
                        {
                            // Drops the six-character "editor" prefix, so "editorPrjSort" with
                            // Value A becomes PrjSort='A'. The test uses Value here, while the
                            // date bounds use Text.
                            string colName=editor.Name.Remove(0,6);
                            sql.Append(colName+"=" +"'"+ EscapeSqlValue(editor.Value) + "'" + " and ");
                        }
                    }
                }
            }

            // With no filled editor, the caller gets an empty string rather than a dangling "and".
            if (sql.Length == 0)
                return string.Empty;

            // Removes the trailing " and " (five characters) left after the last condition.
            if(existCondition)
                return sql.ToString().Remove(sql.Length - 5, 5);
            return sql.ToString().Remove(sql.Length - 7, 7);

        }

        private static string EscapeSqlValue(object value)
        {
            // Convert.ToString turns null into an empty string, and doubling each quote keeps a
            // value such as O'Neil inside its quoted literal.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Each editor's "table|column" binding is set here, and each tooltip is built from the
        /// label next to it.
        /// </summary>
        private void initialzeControl()
        {
            // 表名和列名
            editorDataName.TableNameAndColName = "BIZ_CDR_PRJDATA|DATANAME";
            editorPrjSort.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJSORT";
            editorPrjNum.TableNameAndColName = "BIZ_CDR_PRJDATA|PRJNUM";
            editorOfDep.TableNameAndColName = "BIZ_CDR_PRJDATA|OFDEP";
            editorSCUS.TableNameAndColName = "BIZ_CDR_PRJDATA|SCUS";
            editorNewDateStart.TableNameAndColName = "BIZ_CDR_PRJDATA|NEWDATE";
            // 此列只作参照，不需要数据，所以text清空
            editorNewDateStart.Text = "";

            // Both date editors point at the same NEWDATE column, which serves as the lower and
            // upper bound in GetSQL.
            editorNewStateEnd.TableNameAndColName = "BIZ_CDR_PRJDATA|NEWDATE";
            // 此列只作参照，不需要数据，所以text清空
            editorNewStateEnd.Text = "";


            editorOfPrjItem.TableNameAndColName = "BIZ_CDR_PRJDATA|OFPRJITEM";
            editorUseClass.TableNameAndColName = "BIZ_CDR_PRJDATA|USECLASS";

            // Tool Tips
            editorDataName.ToolTip = "请在此处填写" + labelDataName.Text + "内容";
            editorPrjSort.ToolTip = "请在此处填写" + labelPrjSort.Text + "内容";
            editorPrjNum.ToolTip = "请在此处填写" + labelPrjNum.Text + "内容";
            editorOfDep.ToolTip = "请在此处填写" + labelOfDep.Text + "内容";
            editorSCUS.ToolTip = "请在此处填写" + labelSCUS.Text + "内容";
            editorNewDateStart.ToolTip = "请在此处填写创建起始时间";
            editorNewStateEnd.ToolTip = "请在此处填写创建终止时间";
            editorOfPrjItem.ToolTip = "请在此处填写" + labelOfPrjItem.Text + "内容";
            editorUseClass.ToolTip = "请在此处填写" + labelUseClass.Text + "内容";
        }
    }
}
