/*
 * The cell card over several tables: the same sheet and view as CellInputControl, whose ITEM_ACTION
 * tags may name columns of more than one table; TableNames lists those tables.
 */
namespace Cyroto.Client.BizUIS.Controls
{
    /// <summary>
    /// 多表表格录入控件
    /// </summary>
    public class CellInputTables : CellInputControl
    {
        /// <summary>
        /// 录入的表名，以逗号分隔
        /// </summary>
        public string TableNames { get; set; } = "";
    }
}
