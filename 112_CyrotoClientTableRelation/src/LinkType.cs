/*
 * The kind of relation drawn between two tables: master-detail and extension rows go to
 * SYS_TBLRELAION (RelationType '01' and '02'), references go to SYS_COLREFS.
 */
namespace Cyroto.Client.TableRelation
{
    /// <summary>
    /// 表关系类型
    /// </summary>
    public enum LinkType
    {
        /// <summary>
        /// 主子关系
        /// </summary>
        ZhuZi,
        /// <summary>
        /// 扩展关系
        /// </summary>
        KuoZhan,
        /// <summary>
        /// 引用关系
        /// </summary>
        YinYong
    }
}
