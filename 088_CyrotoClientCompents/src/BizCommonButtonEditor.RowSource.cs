/*
 * Settings the designers of the record dialogs write on every button editor: whether a reference
 * column is filled automatically, the ID of the row being edited and the grid view the row comes
 * from. The editor keeps them for the screen that reads them back.
 */
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    public partial class BizCommonButtonEditor
    {
        private bool _autoREF = false;
        private string _rowID = null;
        private GridView _sourceView = null;

        /// <summary>
        /// 是否自动参照
        /// </summary>
        public bool AutoREF
        {
            get { return this._autoREF; }
            set { this._autoREF = value; }
        }

        /// <summary>
        /// 所编辑行的ID
        /// </summary>
        public string RowID
        {
            get { return this._rowID; }
            set { this._rowID = value; }
        }

        /// <summary>
        /// 数据来源的表格视图
        /// </summary>
        public GridView SourceView
        {
            get { return this._sourceView; }
            set { this._sourceView = value; }
        }
    }
}
