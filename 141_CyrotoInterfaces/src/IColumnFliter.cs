/*
 * What a column picker (formula dialog, condition control) offers: which tables and which column
 * types and display types it lists. The display types are the DISPTYPE codes of SYS_COLUMNS with
 * a CDT_ prefix.
 */
namespace Cyroto.Interfaces
{
    /// <summary>
    /// 列过滤
    /// </summary>
    public interface IColumnFliter
    {
        ColumnDispTypeCanViewEnum ColumnDispTypeCanView { get; set; }
        ColumnTypeCanViewEnum ColumnTypeCanView { get; set; }
        string MainTableName { get; set; }
        bool OnlyOpenedTable { get; set; }
        string[] SpecialTableNames { get; set; }
        TableCanViewEnum TableCanView { get; set; }
    }

    /// <summary>
    /// 可见的列显示类型
    /// </summary>
    public enum ColumnDispTypeCanViewEnum
    {
        CDT_TEXT,
        CDT_COMMENT,
        CDT_BOOL,
        CDT_DATE,
        CDT_DATETIME,
        CDT_TIME,
        CDT_IPDATE,
        CDT_YEAR,
        CDT_YEARMONTH,
        CDT_QUARTER,
        CDT_EMAIL,
        CDT_HTTP,
        CDT_DEP,
        CDT_POSITION,
        CDT_ROLE,
        CDT_USER,
        CDT_IMAGEUSER,
        CDT_PASSUSER,
        CDT_PICTURE,
        CDT_BINARY,
        CDT_BIGBINARY,
        CDT_MULITBIGBINARY,
        CDT_BI,
        CDT_HTML,
        CDT_RTF,
        CDT_DISTANCE,
        CDT_DYNAMIC
    }

    /// <summary>
    /// 可见的列数据类型
    /// </summary>
    public enum ColumnTypeCanViewEnum
    {
        ALLDATATYPE,
        Text,
        DateTime
    }

    /// <summary>
    /// 表的显示方式
    /// </summary>
    public enum TableCanViewEnum
    {
        TreeView
    }
}
