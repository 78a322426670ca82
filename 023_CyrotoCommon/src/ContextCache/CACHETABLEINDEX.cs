/*
 * Indexes of the client cache's tables in Cache.TableDictionary, in the order the server sends
 * them (LoginBO.GetClientCacheData: SYS_TABLES, SYS_COLUMNS, SYS_COLTYPES, SYS_COLREFS, ...).
 */
namespace Cyroto.Common.ContextCache
{
    /// <summary>
    /// 缓存表在 Cache.TableDictionary 中的序号
    /// </summary>
    public enum CACHETABLEINDEX
    {
        /// <summary>
        /// 表（SYS_TABLES）
        /// </summary>
        SYS_TABLES = 0,
        /// <summary>
        /// 表的列（SYS_COLUMNS）
        /// </summary>
        SysTablecols = 1,
        /// <summary>
        /// 列的参照（SYS_COLREFS）
        /// </summary>
        SYS_COLUMNREFERS = 3,
        /// <summary>
        /// 编码列（SYS_CODECOL）
        /// </summary>
        SYS_TABLECOLUMNCODE = 6
    }
}
