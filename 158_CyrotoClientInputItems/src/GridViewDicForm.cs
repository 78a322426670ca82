/*
 * Lists the items of one dictionary (SYS_DICTIONARY rows whose CODECLASS is the CODE of a
 * REF_DICTIONARY expression) in a grid; picking one raises HDDInPutWay with its code and closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.Encoder;
using Cyroto.Services;

namespace Cyroto.Client.InputItems
{
    /// <summary>
    /// 字典表格选择窗体
    /// </summary>
    public partial class GridViewDicForm : Form
    {
        /// <summary>
        /// 选中字典项后，e.SelectedCode 为其编码
        /// </summary>
        public event InPutWayHandler HDDInPutWay;

        /// <summary>
        /// The grid's columns come from the bound table, so column 0 is CODE, as the query selects
        /// it first.
        /// </summary>
        private readonly DataGridView _Grid = new DataGridView();

        public GridViewDicForm(string DictionaryExpression)
        {
            _Grid.Dock = DockStyle.Fill;
            _Grid.ReadOnly = true;
            _Grid.AllowUserToAddRows = false;
            _Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _Grid.MultiSelect = false;
            // A double-click on any cell acts on the current row, not on the cell that was
            // clicked.
            _Grid.CellDoubleClick += delegate { Pick(); };
            // The Enter key picks the current row, just as a double-click does.
            _Grid.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) Pick(); };
            Controls.Add(_Grid);
            ClientSize = new Size(320, 360);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            // The window title is the DESCRIPTION node of the dictionary expression.
            Text = XmlCoder.GetFistNodeInnerText(DictionaryExpression, "DESCRIPTION");
            // The CODE from the expression is trimmed and passed as parameter @p0. If the service
            // returns anything other than a DataSet, or a DataSet with no tables, the grid stays
            // empty.
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] {
                "SELECT CODE, DESCRIPTION FROM SYS_DICTIONARY WHERE CODECLASS = @p0 ORDER BY CODE",
                new object[] { XmlCoder.GetFistNodeInnerText(DictionaryExpression, "CODE").Trim() } }) as DataSet;
            if (ds != null && ds.Tables.Count > 0)
                _Grid.DataSource = ds.Tables[0];
        }

        /// <summary>
        /// 选中当前行
        /// </summary>
        private void Pick()
        {
            // With no current row, for example when the grid is empty, nothing is raised and the
            // form stays open.
            if (_Grid.CurrentRow == null)
                return;
            InputEventArgs e = new InputEventArgs();
            e.SelectedCode = _Grid.CurrentRow.Cells[0].Value.ToString();
            if (HDDInPutWay != null)
                HDDInPutWay(this, e);
            // Subscribers receive the code before DialogResult is set; setting it ends the form
            // when it was opened with ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
