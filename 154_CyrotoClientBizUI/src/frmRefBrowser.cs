/*
 * Lists the rows a reference expression points at and returns the one picked: for a dictionary
 * reference (DOCUMENTTYPE REF_DICTIONARY) the SYS_DICTIONARY items of its CODE class, for a table
 * reference the code and text columns of the source table named in its CONTENT data set (table 1's
 * first row is the table, table 0's ISCORECOL row the code column, its first other row the text
 * column). refCol / SelectCode is the code picked, refDisp its text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.Encoder;
using Cyroto.Services;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 参照浏览对话框
    /// </summary>
    public partial class frmRefBrowser : Form
    {
        /// <summary>
        /// 选中的编码
        /// </summary>
        public string refCol = "";
        /// <summary>
        /// 选中的显示文本
        /// </summary>
        public string refDisp = "";

        private readonly DataGridView _Grid = new DataGridView();

        public frmRefBrowser(string Expression)
        {
            Button ok = new Button();
            Button cancel = new Button();
            Panel buttons = new Panel();
            ok.Text = "确定(&O)";
            cancel.Text = "取消(&C)";
            cancel.DialogResult = DialogResult.Cancel;
            ok.Click += delegate { Confirm(); };
            ok.Anchor = cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            ok.Location = new Point(buttons.Width - 170, 6);
            cancel.Location = new Point(buttons.Width - 85, 6);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            _Grid.Dock = DockStyle.Fill;
            _Grid.ReadOnly = true;
            _Grid.AllowUserToAddRows = false;
            _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _Grid.MultiSelect = false;
            _Grid.CellDoubleClick += delegate { Confirm(); };
            Controls.Add(_Grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(360, 400);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            Text = "参照";
            _Grid.DataSource = LoadRows(Expression == null ? "" : Expression);
        }

        public frmRefBrowser(string Expression, Point Location) : this(Expression)
        {
            BizCommon.SetWinFormPosition(this, Location, false);
        }

        /// <summary>
        /// 选中的编码
        /// </summary>
        public string SelectCode
        {
            get { return refCol; }
        }

        // the rows to pick from: column 0 the code, column 1 the text
        private static DataTable LoadRows(string Expression)
        {
            string sql = null;
            object[] param = new object[0];
            if (Expression.Trim().StartsWith("<"))
            {
                if (XmlCoder.GetFistNodeInnerText(Expression, "DOCUMENTTYPE").Trim().ToUpper() == "REF_DICTIONARY")
                {
                    sql = "SELECT CODE, DESCRIPTION FROM SYS_DICTIONARY WHERE CODECLASS = @p0 ORDER BY CODE";
                    param = new object[] { XmlCoder.GetFistNodeInnerText(Expression, "CODE").Trim() };
                }
                else
                {
                    string content = XmlCoder.GetFistNodeInnerText(Expression, "CONTENT");
                    DataSet ds = content.Trim() == "" ? null : DataSetCoder.DeSerializeDataSetFromXml(content);
                    if (ds != null && ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                    {
                        string codeCol = "", textCol = "";
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            if (row["ISCORECOL"].ToString() == "1" || row["ISCORECOL"].ToString().ToUpper() == "TRUE")
                                codeCol = row["FROMCOL"].ToString();
                            else if (textCol == "")
                                textCol = row["FROMCOL"].ToString();
                        }
                        if (codeCol != "")
                            sql = "SELECT " + codeCol + ", " + (textCol == "" ? codeCol : textCol) + " FROM " + ds.Tables[1].Rows[0][0];
                    }
                }
            }
            if (sql == null)
                return new DataTable();
            DataSet result = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { sql, param }) as DataSet;
            return result == null || result.Tables.Count == 0 ? new DataTable() : result.Tables[0];
        }

        /// <summary>
        /// 取选中行的编码和文本后确定
        /// </summary>
        private void Confirm()
        {
            if (_Grid.CurrentRow == null)
                return;
            DataRowView row = _Grid.CurrentRow.DataBoundItem as DataRowView;
            if (row == null)
                return;
            refCol = row[0].ToString();
            refDisp = row[row.Row.Table.Columns.Count > 1 ? 1 : 0].ToString();
            DialogResult = DialogResult.OK;
        }
    }
}
