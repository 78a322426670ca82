/*
 * The grid view whose column a GridEditor edits, which the data screens set when they give a
 * column the editor; the editor keeps it for the screen that reads it back.
 */
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    public partial class GridEditor
    {
        private GridView _sourceView = null;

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
