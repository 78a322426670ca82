/*
 * Declares three sheet-set event delegates and the string-keyed dictionaries a norm object
 * exposes: sheet tables of the current domain, their table structures, relation colours and the
 * structures of all tables.
 */
using System.Collections.Generic;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// The three delegates share one signature, so a single handler method can serve any of them.
    /// </summary>
    public delegate void SheetSetted(object sender, SheetSetArgs e);
    public delegate void BeforePropertyChangingHandler(object sender, SheetSetArgs e);
    public delegate void AfterPropertyChangedHandler(object sender, SheetSetArgs e);
    public interface INorm
    {
        /// <summary>
        /// 当前域
        /// </summary>
        Dictionary<string, string> SheetTables { get; set; }
        /// <summary>
        /// 当前域所使用的表结构
        /// </summary>
        Dictionary<string, NormTableStruct> NormTables { get; set; }
        /// <summary>
        /// 表关系颜色组
        /// </summary>
        Dictionary<string, System.Drawing.Color> TypeClors { get; set; }
        /// <summary>
        /// 全域表结构
        /// </summary>
        Dictionary<string, NormTableStruct> AllNormTables {get;set;}
    }
}
