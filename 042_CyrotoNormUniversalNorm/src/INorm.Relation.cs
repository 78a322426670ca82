/*
 * Holds lookup state for drawing table relations: sheet sets, links between spreadsheet SheetViews
 * and table names, two trees, and error and single-sheet flags.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 关系绘制组织用的
    /// </summary>
    public interface IRelation
    {
        List<SheetSet> SheetSets { get; set; }

        /// <summary>
        /// One SheetView maps to one table name here, while the next member goes the other way, one
        /// table to a list of views.
        /// </summary>
        System.Collections.Generic.Dictionary<FarPoint.Win.Spread.SheetView, string> SheetViewTableRelations { get; set; }
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<FarPoint.Win.Spread.SheetView>> TableSheetViewRelations { get; set; }
        System.Collections.Generic.Dictionary<string, string> Sheets { get; set; }
        TreeView TableRelationTree { get; set; }
        TreeView TableREFTree { get; set; }
        /// <summary>
        /// 是否存在异常
        /// </summary>
        bool ISHaveError { get; set; }
        /// <summary>
        /// 是不是单表
        /// </summary>
        bool ISOnlyOneSheet { get; set; }

        void ClearRelationDictionary();
    }
}
