/*
 * A grid sheet of the tree grid. Each row carries a hierarchical code: the code policy gives the
 * number of characters of each level (level 1 = the first segment), so "000001000002" with six
 * characters a level is the second-level child of "000001". Rows are kept in code order: a bound
 * table is laid out sorted by its code column, and AddItemNode puts a new row in its place in that
 * order, which is after its parent's branch so far.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FarPoint.Win.Spread;

namespace Lesson3
{
    /// <summary>
    /// 行列可调整
    /// </summary>
    public enum AllowResizingEnum
    {
        None,
        Rows,
        Columns,
        Both
    }

    /// <summary>
    /// 按键动作
    /// </summary>
    public enum KeyActionEnum
    {
        None,
        NextCell,
        NextRow,
        MoveToNextRow,
        DataEntry,
        SkipProtectedCells
    }

    /// <summary>
    /// 树列设置
    /// </summary>
    public class TreeColumn
    {
        /// <summary>
        /// 显示树的列，-1表示不显示
        /// </summary>
        public int Column = -1;
    }

    /// <summary>
    /// 树表格的表单
    /// </summary>
    public class Sheet : SheetView
    {
        private readonly List<string> codes = new List<string>();

        public Sheet(TreeGrid grid)
        {
            Grid = grid;
            Tree = new TreeColumn();
        }

        /// <summary>
        /// 所属树表格
        /// </summary>
        public TreeGrid Grid { get; private set; }

        /// <summary>
        /// 树列
        /// </summary>
        public TreeColumn Tree { get; private set; }

        public AllowResizingEnum AllowResizing { get; set; }
        public KeyActionEnum KeyActionTab { get; set; }
        public KeyActionEnum KeyActionEnter { get; set; }

        /// <summary>
        /// 可编辑
        /// </summary>
        public bool AllowEditing
        {
            get { return !Protect; }
            set { Protect = !value; }
        }

        /// <summary>
        /// 编码规则：级别 -> 该级编码长度
        /// </summary>
        public Dictionary<int, int> CodePolicy { get; private set; }

        /// <summary>
        /// 未列出级别的编码长度
        /// </summary>
        public int DefaultCodeLength { get; private set; }

        /// <summary>
        /// 设置编码规则
        /// </summary>
        public void SetCodeSchame(Dictionary<int, int> policy, int defaultLength)
        {
            CodePolicy = policy;
            DefaultCodeLength = defaultLength;
        }

        /// <summary>
        /// 绑定数据：按编码列排序后逐行填入，值按列序对应
        /// </summary>
        public void BindNodeDataSource(Dictionary<int, int> policy, int defaultLength, string codeColumn, string textColumn, DataTable table)
        {
            SetCodeSchame(policy, defaultLength);
            DataRow[] rows = table.Select("", codeColumn + " ASC");
            codes.Clear();
            RowCount = 0;
            RowCount = rows.Length;
            if (ColumnCount < table.Columns.Count) ColumnCount = table.Columns.Count;
            for (int i = 0; i < rows.Length; i++)
            {
                SetRow(i, rows[i].ItemArray);
                codes.Add(Convert.ToString(rows[i][codeColumn]));
            }
        }

        /// <summary>
        /// 按编码插入一行，返回行号
        /// </summary>
        public int AddItemNode(object[] values, string code)
        {
            // Codes of fixed-length levels sort in tree order, so the row goes before the first
            // coded row whose code sorts after it: behind its parent and its parent's earlier
            // children. Rows past the coded ones (blank rows of the sheet) stay below the tree.
            int index = 0;
            while (index < codes.Count && string.CompareOrdinal(codes[index], code) <= 0) index++;
            AddRows(index, 1);
            codes.Insert(index, code);
            if (ColumnCount < values.Length) ColumnCount = values.Length;
            SetRow(index, values);
            return index;
        }

        private void SetRow(int row, object[] values)
        {
            for (int j = 0; j < values.Length && j < ColumnCount; j++)
            {
                SetValue(row, j, values[j] == DBNull.Value ? null : values[j]);
            }
        }
    }
}
