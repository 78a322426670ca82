/*
 * Builds a where clause for one table from a stack of condition rows and runs it against the
 * server before closing. Each row is a SingleSelect in panel1 tagged with a fresh Guid. A row's
 * OnFocus records it as the one the delete button removes. The check button only validates rows.
 * The OK button validates and appends each row in panel order through check and f, then queries
 * the table and returns OK when a result comes back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Common;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    /// <summary>
    /// 单表公式与条件生成器的例子
    /// </summary>
    public partial class FrmSelectInSingleTable : Form
    {
        private string _tableName;
        private string _columnName;
        /// <summary>
        /// Guid of the row that last raised OnFocus; null until a row is focused, and until then
        /// the delete button removes nothing.
        /// </summary>
        private string FocusedSelectorGuid;
        private string _where;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public FrmSelectInSingleTable()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="colName">列名</param>
        public FrmSelectInSingleTable(string tableName, string colName)
        {
            InitializeComponent();
            // The table name is stored before AddControl because each row is created with it, so
            // the form opens with one row.
            _tableName = tableName;
            _columnName = colName;

            string colDesc = BizCommon.GetColDesc(tableName, colName);
            AddControl();
        }

        #region 属性列表
        /// <summary>
        /// 获取或设置表名
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }
        
        /// <summary>
        /// 获取或设置列名
        /// </summary>
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        /// <summary>
        /// 获取或设置Where表达式字符串
        /// </summary>
        public string Where
        {
            get { return _where; }
            set { _where = value; }
        }
        #endregion

        /// <summary>
        /// 在窗体中添加查询控件
        /// </summary>
        public void AddControl()
        {
            int i = this.panel1.Controls.Count;
            if (i == 8)
            {
                MessageBox.Show("最多添加8个查询条件！");
                return;
            }
            SingleSelect selector = new SingleSelect(_tableName);
            // The panel's control count is the new row's index and caps rows at eight; with rows
            // 24 high, the third row (i = 2) goes to y = (24 + 6) * 2 + 15 = 75.
            selector.Location = new Point(10, (selector.Height + 6) * i + 15);
            // The row is found again only by this string, which s_OnFocus stores.
            selector.Guid = System.Guid.NewGuid().ToString();
            selector.OnFocus += new EventHandler(s_OnFocus);
            this.panel1.Controls.Add(selector);
        }

        private void s_OnFocus(object sender, EventArgs e)
        {
            SingleSelect selector = sender as SingleSelect;
            if (selector != null)
            {
                FocusedSelectorGuid = selector.Guid;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            AddControl();
        }

        private void ReLayout()
        {
            // Stacks the remaining rows from y = 10 with no gap; with rows 24 high they land at
            // 10, 34, 58.
            int i = 0;
            foreach (Control item in panel1.Controls)
            {
                item.Location = new Point(10, i * item.Height + 10);
                i++;
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            SingleSelect selector;
            foreach (Control item in panel1.Controls)
            {
                if (item.GetType() == typeof(SingleSelect))
                {
                    selector = item as SingleSelect;
                    if (selector != null)
                    {
                        // Only the last-focused row matches. The handler is detached, the row
                        // disposed, the rest repositioned, and the loop left at once because the
                        // collection it walks has just changed.
                        if (selector.Guid == FocusedSelectorGuid)
                        {
                            panel1.Controls.Remove(item);
                            selector.OnFocus -= new EventHandler(s_OnFocus);
                            item.Dispose();
                            ReLayout();
                            return;
                        }
                    }
                }
            }
        }

        private bool check(SingleSelect s, int i,int count)
        {
            // Checks run in the order column, filter, value, operator and stop at the first
            // failure, colouring that editor red. The value may stay empty only for the 空 and 非空
            // filters.
            if (s.Column == "")
            {
                s.buttonEdit1.BackColor = Color.Red;
                MessageBox.Show("表达式为空或者条件表达式有错误！");
                return false;
            }
            if (s.Filter == "")
            {
                s.comboBoxEdit1.BackColor = Color.Red;
                MessageBox.Show("表达式为空或者条件表达式有错误！");
                return false;
            }
            if (s.SqlText == "" && s.Filter != "非空" && s.Filter != "空")
            {
                s.bizCommonButtonEditor1.BackColor = Color.Red;
                MessageBox.Show("表达式为空或者条件表达式有错误！");
                return false;
            }
            // Every row but the last must carry 并且 or 或者 to join the next one, and the last must
            // carry none; with count = 3, rows 0 and 1 fail on an empty operator and row 2 on a
            // set one.
            if (s.OpStr == "")
            {
                if (i < count - 1)
                {
                    s.comboBoxEdit2.BackColor = Color.Red;
                    MessageBox.Show("表达式为空或者条件表达式有错误！");
                    return false;
                }
            }
            else
            {
                if (i == count - 1)
                {
                    s.comboBoxEdit2.BackColor = Color.Red;
                    MessageBox.Show("表达式为空或者条件表达式有错误！");
                    return false;
                }
            }
            return true;
        }

        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes so the value stays inside its quoted literal: O'Neil becomes
            // O''Neil; null becomes empty.
            return value == null ? "" : value.Replace("'", "''");
        }

        private void f(SingleSelect s)
        {
            string sqlText = EscapeSqlText(s.SqlText);
            // For column Age, filter 大于, value 30 and operator 并且 the clause grows by " Age >
            // '30'and  ".
            _where = _where + " " + s.Column + " ";
            switch (s.Filter)
            {
                case "大于":
                    _where = _where + "> '" + sqlText + "'"; break;
                case "小于":
                    _where = _where + "< '" + sqlText + "'"; break;
                case "等于":
                    _where = _where + "= '" + sqlText + "'"; break;
                case "大于等于":
                    _where = _where + " >= '" + sqlText + "'"; break;
                case "小于等于":
                    _where = _where + " <= '" + sqlText + "'"; break;
                case "不等于":
                    _where = _where + " != '" + sqlText + "'"; break;
                case "左匹配":
                    _where = _where + "like '%" + sqlText + "'"; break;
                case "右匹配":
                    _where = _where + "like '" + sqlText + "%'"; break;
                case "任意匹配":
                    _where = _where + "like '%" + sqlText + "%'"; break;
                case "空":
                    // Cuts off the " column " just appended (its length plus two spaces) and
                    // writes a null-or-empty test: for column Name on an empty clause,
                    // Substring(0, 6 - 4 - 2) leaves "" and gives " (Name is null or Name='')".
                    _where = _where.Substring(0, _where.Length - s.Column.Length - 2) + " (" + s.Column + " is null or " + s.Column + "='')"; break;
                case "非空":
                    _where = _where + "!=''"; break;
                default: break;
            }
            if (s.OpStr == "并且")
            {
                _where = _where + "and  ";
            }
            else if (s.OpStr == "或者")
            {
                _where = _where + "or  ";
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Validation only; the index counts every panel control, which equals the row index
            // while the panel holds only rows.
            int count = this.panel1.Controls.Count;
            int i = 0;
            SingleSelect selector;
            foreach (Control item in panel1.Controls)
            {
                if (item.GetType() == typeof(SingleSelect))
                {
                    selector = item as SingleSelect;
                    if (!check(selector, i, count))
                    {
                        return;
                    }
                }
                i++;
            }
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            int count = this.panel1.Controls.Count;
            int i = 0;
            SingleSelect selector;
            // Cleared first so each click builds the clause afresh; a failing row leaves it partly
            // built and the form open.
            _where = "";
            foreach (Control item in panel1.Controls)
            {
                if (item.GetType() == typeof(SingleSelect))
                {
                    selector = item as SingleSelect;
                    if (!check(selector, i, count))
                    {
                        return;
                    }
                    f(selector);
                    i++;
                }
            }
            string query = "select * from " + _tableName + " where " + _where;
            // A null result is treated as a bad expression and the form stays open.
            object o = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", query);
            if (o != null)
            {
                // Setting DialogResult closes a modal form, so the caller can then read Where.
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("表达式为空或者条件表达式有错误！");
            }
           
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
