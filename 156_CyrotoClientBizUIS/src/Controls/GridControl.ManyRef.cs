/*
 * The settings of a list grid that serves as the picker of a reference reaching several tables
 * (the interim measurement certificate's list of measured items): the flag, and the table the
 * reference currently reaches, which the certificate sets as its list tabs change. Neither changes
 * the grid's own TableName.
 */
namespace Cyroto.Client.BizUIS.Controls
{
    public partial class GridControl
    {
        /// <summary>
        /// 是否为多表参照
        /// </summary>
        public bool isManyRef { get; set; }

        /// <summary>
        /// 参照的表名
        /// </summary>
        public string tableName { get; set; } = "";
    }
}
