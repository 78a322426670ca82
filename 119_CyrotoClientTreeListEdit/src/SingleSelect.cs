/*
 * A single condition row: a column picker, a comparison list, a value editor and a
 * joining-operator list. Their current choices are mirrored into four string fields that the
 * owning form reads through Column, Filter, SqlText and OpStr. Focus on a child editor is
 * re-raised as this row's OnFocus event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    /// <summary>
    /// 单个查询条件控件
    /// </summary>
    public partial class SingleSelect : UserControl
    {
        private string _tableName;
        private string guid;
        private EventHandler _onFocused;
        /// <summary>
        /// All four start as "" so an untouched row reads empty, which is what the form's
        /// validation tests for.
        /// </summary>
        private string column = "";
        private string filter = "";
        private string text = "";
        private string op = "";

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public SingleSelect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tableName">表名</param>
        public SingleSelect(string tableName)
        {
            InitializeComponent();
            _tableName = tableName;
            // Only this constructor hooks the children's GotFocus, so rows built with the default
            // constructor never raise OnFocus.
            foreach (Control item in this.Controls)
            {
                item.GotFocus += new EventHandler(OnChildControlFocused);
            }
        }

        /// <summary>
        /// 子控件获得焦点时触发
        /// </summary>
        public event EventHandler OnFocus
        {
            add { _onFocused += value; }
            remove { _onFocused -= value; }
        }

        public virtual void OnFocused(object senger, EventArgs e)
        {
            if (_onFocused != null)
            {
                _onFocused(senger, e);
            }
        }

        #region 属性列表
        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public string Column
        {
            get { return column; }
            set { column = value; }
        }

        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        public string SqlText
        {
            get { return text; }
            set { text = value; }
        }

        public string OpStr
        {
            get { return op; }
            set { op = value; }
        }
        #endregion

        private void OnChildControlFocused(object sender, EventArgs e)
        {
            // Passes the row itself, not the child, as sender so listeners can read its Guid.
            OnFocused(this, e);
        }

        private void buttonEdit1_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button == buttonEdit1.Properties.Buttons[0])
            {
                // Opens the column picker just below the editor's left edge in screen coordinates.
                // On OK the editor shows the description and keeps the column name, and the value
                // editor gets "table|column". The picker is disposed here because ShowDialog
                // leaves it undisposed.
                Point location = buttonEdit1.PointToScreen(new Point(0, buttonEdit1.Height));
                ColumnSelector selector = new ColumnSelector(_tableName);
                selector.StartPosition = FormStartPosition.Manual;
                selector.Location = location;
                selector.ShowDialog();
                if (selector.DialogResult == DialogResult.OK)
                {
                    buttonEdit1.SetValue(selector.ColumnDes, selector.ColumnName);
                    bizCommonButtonEditor1.TableNameAndColName = _tableName + "|" + selector.ColumnName;
                }
                selector.Dispose();
            }
        }

        private void buttonEdit1_TextChanged(object sender, EventArgs e)
        {
            column = Convert.ToString(buttonEdit1.Getvalue());
        }

        private void comboBoxEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The strings follow the editors only through these change events and keep their last
            // value until the next one fires.
            filter = comboBoxEdit1.SelectedText;
        }

        private void bizCommonButtonEditor1_TextChanged(object sender, EventArgs e)
        {
            text = Convert.ToString(bizCommonButtonEditor1.Getvalue());
        }

        private void comboBoxEdit2_SelectedIndexChanged(object sender, EventArgs e)
        {
            op = comboBoxEdit2.SelectedText;
        }
    }
}
