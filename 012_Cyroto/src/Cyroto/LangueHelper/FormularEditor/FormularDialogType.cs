/*
 * The kinds of parameter dialog a formula method item opens: one over grid columns, one over
 * spreadsheet cells, or a customer dialog created from a plug-in DLL.
 */
namespace Cyroto.LangueHelper.FormularEditor
{
    /// <summary>
    /// 公式参数对话框类型
    /// </summary>
    public enum FormularDialogType
    {
        /// <summary>
        /// 列参数
        /// </summary>
        COLUMNS,
        /// <summary>
        /// 单元格参数
        /// </summary>
        CELL,
        /// <summary>
        /// 自定义对话框
        /// </summary>
        CUSTOMERDIALOG
    }
}
