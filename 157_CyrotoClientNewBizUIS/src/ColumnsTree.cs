/*
 * Loads the column tree (COLUMNS: tables with their columns below) into a TreeView for a column
 * picker. The filter is copied in by the caller before LoadTrees; when SpecialTableNames is given,
 * only those tables (and so only their columns) are loaded.
 */
using System;
using System.Windows.Forms;
using Cyroto.Interfaces;

namespace Cyroto.Client.NewBizUIS
{
    /// <summary>
    /// 列树
    /// </summary>
    public partial class ColumnsTree : IColumnFliter
    {
        public ColumnDispTypeCanViewEnum ColumnDispTypeCanView { get; set; }
        public ColumnTypeCanViewEnum ColumnTypeCanView { get; set; }
        public string MainTableName { get; set; }
        public bool OnlyOpenedTable { get; set; }
        public string[] SpecialTableNames { get; set; }
        public TableCanViewEnum TableCanView { get; set; }

        /// <summary>
        /// 载入列树
        /// </summary>
        public void LoadTrees(TreeView tree)
        {
            Cyroto.Client.BizUIS.BizUIS biz = new Cyroto.Client.BizUIS.BizUIS();
            if (SpecialTableNames != null && SpecialTableNames.Length > 0)
            {
                biz.IsFilterNode = true;
                biz.BeforeNodesFresh += delegate (object sender, Cyroto.Client.BizUIS.NodeRefresh args)
                {
                    Selection sel = args.Node.Tag as Selection;
                    args.Handled = sel != null && sel.TypeFlag == "@TABLE"
                        && Array.FindIndex(SpecialTableNames, t => string.Equals(t, sel.Value, StringComparison.OrdinalIgnoreCase)) < 0;
                };
            }
            biz.LoadTrees(tree, "COLUMNS");
        }
    }
}
