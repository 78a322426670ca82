/*
 * Bundles what an input operation needs into one struct: target sheet, cell, control, data sets,
 * row index, table and sheet ids, level settings, column tags, reference items, a toolbar and a
 * change map.
 */
using System.Collections.Generic;
using System.Text;
using FarPoint.Win.Spread;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// As a struct it is copied on assignment and when passed by value: changing GridRowIndex,
    /// InputType or ISLevel on a copy leaves the original alone, while changes inside Data, Columns
    /// or DataChanges are seen through both.
    /// </summary>
    public struct InputFlag
    {
        /// <summary>
        /// 数据ID
        /// </summary>
        public string DataID;
        /// <summary>
        /// 输入方式
        /// </summary>
        public ViewType InputType;
        /// <summary>
        /// 目标表格
        /// </summary>
        public SheetView Sheet;
        /// <summary>
        /// 目标单元格
        /// </summary>
        public Cyroto.Client.BizUI.CellControl Cell;
        /// <summary>
        /// 数据控件
        /// </summary>
        public INormContainer Control;
        /// <summary>
        /// 数据集
        /// </summary>
        public System.Data.DataSet Data;
        /// <summary>
        /// ID数据集
        /// </summary>
        public System.Data.DataSet IDData;
        /// <summary>
        /// 目标行
        /// </summary>
        public int GridRowIndex;
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName;
        /// <summary>
        /// 表格ID
        /// </summary>
        public string SheetID;
        /// <summary>
        /// 层级
        /// </summary>
        public bool ISLevel;
        /// <summary>
        /// 对应的参照字段
        /// </summary>
        public string LevelDisplayColumns;
        /// <summary>
        /// 表头集合
        /// </summary>
        public List<INormTager> Columns;
        /// <summary>
        /// 下拉数据集合
        /// </summary>
        public Cyroto.Common.Encoder.TagerStruct[] REFS;

        public SubToolBar Tool;
        /// <summary>
        /// 数据跟踪
        /// </summary>
        public Dictionary<string, object> DataChanges;
    }
}
