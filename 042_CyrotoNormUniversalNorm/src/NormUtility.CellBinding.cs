/*
 * Static helpers that connect the tags placed on spreadsheet cells to data columns, code
 * dictionaries and links between tables. Norm column tags are grouped and ordered by their column
 * index Y; the ordered names become a comma-separated column list that always ends with ID,
 * SYSTEM_DEFAULT_NORM_CODE and SCPT. The LoadCellType family reads a sheet's tags and puts a
 * NormCellType bound to "TABLE.COLUMN" on each target cell: one cell per tag in cell view, or the
 * tag's whole column (or one row of it) in grid view. After that,
 * CellLoaderUtility.ReadSpecialCells is called on the sheet or the cell. LoadDictionary builds a
 * tree from cached code rows. SetSheetRelation takes the table tree the user arranges in a dialog
 * and rewrites the SYS_TBLRELAION rows, in the database and in the cache, so that each parent's ID
 * joins its child's SCPT.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using FarPoint.Win.Spread;
using FarPoint.Win;

using Cyroto.Client.NewBizUIS;

using Cyroto.Common.Encoder;

using System.ComponentModel;
using System.Runtime.InteropServices;
using Cyroto.Common.ContextCache;

using Cyroto.Client.BizUI;
using Cyroto.Client.Resources;
using Cyroto.Client;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Projects.RailwayCell;
using System.Data.SqlClient;
using Cyroto.Client.BizUIS;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class NormUtility
    {
        /// <summary>
        ///按Y轴位置确认列的顺序
        /// </summary>
        /// <param name="Columns"></param>
        /// <returns></returns>
        public static List<INormTager> GetTagerYIndex(List<INormTager> Columns)
        {
            // Tags are grouped by Y, which is used as the column index in Sheet.Cells[X, Y]. The
            // groups are then emitted in ascending Y, and within one group the tags keep their
            // input order. For example, tags with Y = 3, 1, 3, 2 come back as Y = 1, 2, 3, 3, and
            // the two Y = 3 tags stay in their original order. An empty list returns an empty
            // list.
            List<INormTager> returnVal = new List<INormTager>();
            Dictionary<int, List<INormTager>> Tagers = new Dictionary<int, List<INormTager>>();
            for (int i = 0; i < Columns.Count; i++)
            {
                INormTager CurrentTager = Columns[i];
                int y = CurrentTager.Y;
                List<INormTager> subItems;

                if (Tagers.ContainsKey(y))
                {
                    subItems = Tagers[y];
                    // A tag already in its Y group is not added again, so a repeated entry in the
                    // input appears only once in the result.
                    if (!subItems.Contains(CurrentTager))
                    {
                        subItems.Add(CurrentTager);
                    }
                    Tagers[y] = subItems;
                }
                else
                {
                    subItems = new List<INormTager>();
                    subItems.Add(CurrentTager);
                    Tagers.Add(y, subItems);
                }
            }

            int[] Indexs = new int[Tagers.Keys.Count];
            Tagers.Keys.CopyTo(Indexs, 0);

            // The distinct Y keys go into a one-column int table so that DataTable.Select can sort
            // them. Because the column is typed int, the sort is numeric: keys {5, 2, 9} become 2,
            // 5, 9, not a text order.
            DataTable tbl = new DataTable();
            tbl.Columns.Add(new DataColumn("V", typeof(int)));
            for (int i = 0; i < Indexs.Length; i++)
            {
                int index = Indexs[i];
                DataRow newRow = tbl.NewRow();
                newRow[0] = index;
                tbl.Rows.Add(newRow);
            }

            // Every row has a value, so the IS NOT NULL filter keeps all keys, and "V ASC" returns
            // them from the smallest column index to the largest.
            DataRow[] Rows = tbl.Select("V IS NOT NULL", "V ASC");
            for (int i = 0; i < Rows.Length; i++)
            {
                int yIndex = int.Parse(Rows[i][0].ToString());
                List<INormTager> subItems = Tagers[yIndex];
                for (int j = 0; j < subItems.Count; j++)
                {
                    returnVal.Add(subItems[j]);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// 获取默认列
        /// </summary>
        /// <param name="Columns"></param>
        /// <returns></returns>
        public static string GetCols(List<INormTager> Columns)
        {
            // The default column list is built from the tags ordered by column, so the names
            // appear in the order they sit left to right on the sheet.
            Columns = GetTagerYIndex(Columns);
            List<string> TempVal = new List<string>();
            for (int i = 0; i < Columns.Count; i++)
            {
                // Names are trimmed and upper-cased before the duplicate check, so "name " and
                // "NAME" count as one entry. Each tag must have a non-null COLNAME for Trim to
                // run.
                string colName = Columns[i].COLNAME.Trim().ToUpper();
                if (TempVal.Contains(colName))
                {
                    continue;
                }
                TempVal.Add(colName);
            }
            // ID, SYSTEM_DEFAULT_NORM_CODE and SCPT are appended when missing, so the list always
            // carries the row key and the SCPT column. SetSheetRelation joins a parent's ID to a
            // child's SCPT, which is why both are needed.
            if (!TempVal.Contains("ID"))
            {
                TempVal.Add("ID");
            }
            if (!TempVal.Contains("SYSTEM_DEFAULT_NORM_CODE"))
            {
                TempVal.Add("SYSTEM_DEFAULT_NORM_CODE");
            }
            if (!TempVal.Contains("SCPT"))
            {
                TempVal.Add("SCPT");
            }
            string[] arrColumns = TempVal.ToArray();

            // Names are joined with a trailing comma, and the last comma is then trimmed. Tags
            // "Code", "name" give "CODE,NAME,ID,SYSTEM_DEFAULT_NORM_CODE,SCPT". An empty tag list
            // gives "ID,SYSTEM_DEFAULT_NORM_CODE,SCPT".
            string returnVal = "";
            for (int i = 0; i < arrColumns.Length; i++)
            {
                returnVal += arrColumns[i] + ",";
            }
            returnVal = returnVal.TrimEnd(",".ToCharArray());
            return returnVal;
        }

        /// <summary>
        /// 获取列数据
        /// </summary>
        /// <param name="Sheet"></param>
        /// <param name="RowIndex"></param>
        /// <param name="ColName"></param>
        /// <returns></returns>
        public static object GetCellDataByColName(SheetView Sheet, int RowIndex, string ColName)
        {
            // Every "@NORMCOLUMN" tag item on the sheet is deserialized in order, and the first
            // whose COLNAME equals ColName supplies the cell position. Tags with empty content or
            // an empty COLNAME are skipped.
            TagerStruct[] Columns = cellUtility.GetSheeTagItems(Sheet, "@NORMCOLUMN");
            NormTager CurrentTager = null;

            int X = -1;
            int Y = -1;

            for (int i = 0; i < Columns.Length; i++)
            {
                if (string.IsNullOrEmpty(Columns[i].Content))
                {
                    continue;
                }

                string colxml = Columns[i].Content;
                NormTager tager = new NormTager();
                tager.Deserialize(colxml);
                string colname = tager.COLNAME;
                if (string.IsNullOrEmpty(colname))
                {
                    continue;
                }
                // The match is exact and case-sensitive, unlike GetCols, which upper-cases names.
                // A caller must pass the name exactly as stored in the tag.
                if (colname == ColName)
                {
                    CurrentTager = tager;
                    X = Columns[i].X;
                    Y = Columns[i].Y;
                    break;
                }
            }
            if (CurrentTager == null)
            {
                // When no tag binds ColName, the result is DBNull.Value rather than null, so it
                // can be written straight into a DataRow field.
                return System.DBNull.Value;
            }
            // A tag with row -1 is not tied to one row, so the caller's RowIndex picks the row. A
            // tag with a fixed row ignores RowIndex.
            if (X == -1)
            {
                X = RowIndex;
            }

            object returnVal = Sheet.Cells[X, Y].Value;
            return returnVal;
        }

        /// <summary>
        /// 获取列数据
        /// </summary>
        /// <param name="Sheet"></param>
        /// <param name="RowIndex"></param>
        /// <param name="ColName"></param>
        /// <returns></returns>
        public static Cell GetCellByColName(SheetView Sheet, int RowIndex, string ColName)
        {
            // The tag lookup is the same as in GetCellDataByColName, but this method returns the
            // Cell itself so callers can change its value or style. It returns null when no tag
            // matches.
            TagerStruct[] Columns = cellUtility.GetSheeTagItems(Sheet, "@NORMCOLUMN");
            NormTager CurrentTager = null;

            int X = -1;
            int Y = -1;

            for (int i = 0; i < Columns.Length; i++)
            {
                if (string.IsNullOrEmpty(Columns[i].Content))
                {
                    continue;
                }

                string colxml = Columns[i].Content;
                NormTager tager = new NormTager();
                tager.Deserialize(colxml);
                string colname = tager.COLNAME;
                if (string.IsNullOrEmpty(colname))
                {
                    continue;
                }
                if (colname == ColName)
                {
                    CurrentTager = tager;
                    X = Columns[i].X;
                    Y = Columns[i].Y;
                    break;
                }
            }
            if (CurrentTager == null)
            {
                return null;
            }
            if (X == -1)
            {
                X = RowIndex;
            }

            Cell returnVal = Sheet.Cells[X, Y];
            return returnVal;
        }

        /// <summary>
        /// 获取一个ToolStrip里面的组件索引
        /// </summary>
        /// <param name="Tools"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static int GetToolStripIndex(ToolStrip Tools, ToolStripItem Value)
        {
            // ToolStripItemCollection.IndexOf gives the item's position, or -1 when the item is
            // not in this ToolStrip.
            int returnVal = Tools.Items.IndexOf(Value);
            return returnVal;
        }

        /// <summary>
        /// 加载一个字典
        /// </summary>
        /// <param name="Tree"></param>
        /// <param name="CodeClass"></param>
        public static void LoadDictionary(TreeView Tree, string CodeClass)
        {
            // Image 0 marks the top node and image 1 marks code nodes. The list is assigned only
            // when the tree has none, so an existing ImageList is kept and indices 0 and 1 then
            // refer to its images.
            if (Tree.ImageList == null)
            {
                ImageList iml = new ImageList();
                iml.Images.Add(IcoResource.server);
                iml.Images.Add(IcoResource.Col);
                Tree.ImageList = iml;
            }

            // The tree is cleared first, so when the class has no rows, or no top row, the tree is
            // left empty.
            Tree.Nodes.Clear();
            string baseClassType = CodeClass;

            // All dictionary lookups here and in LoadSubDicNode read the same cached table at
            // index 10 of Cache.TableDictionary.
            DataTable tblDictionary = Cache.TableDictionary.Tables[10];
            string criteria;
            DataRow[] rows;
            DataRow[] baseRows = tblDictionary.Select("CODECLASS = '" + baseClassType + "'", "DESCRIPTION ASC");
            if (baseRows.Length > 0)
            {
                // The top row of a class is the row with both PARENTCODE and CODE empty or null.
                // Only the first such row is used, and without one the method stops.
                DataRow[] topRows = tblDictionary.Select("CODECLASS = '" + baseClassType + "' AND (PARENTCODE = '' OR PARENTCODE IS NULL) AND (CODE IS NULL OR CODE = '')");
                if (topRows.Length == 0)
                {
                    return;
                }

                String description = topRows[0]["description"].ToString();
                Selection selection = new Selection();
                // The top node's Selection is tagged "@TOPNODE", and the node nested under it are
                // tagged "@DICTIONARY", so handlers can tell the class header from selectable
                // codes.
                selection.TypeFlag = "@TOPNODE";
                selection.ID = topRows[0]["ID"].ToString();
                selection.Text = description;
                selection.Description = selection.Text;
                selection.Code = topRows[0]["CODE"].ToString();
                selection.Flag = baseClassType;
                TreeNode tNode = new TreeNode(description, 0, 0);
                tNode.Tag = selection;
                Tree.Nodes.Add(tNode);

                // The direct children of the top node are the rows that have a CODE but no
                // PARENTCODE, sorted by DESCRIPTION.
                criteria = "CODECLASS = '" + baseClassType + "' AND CODE <> '' AND CODE IS NOT NULL AND (PARENTCODE = '' OR PARENTCODE IS NULL)";
                rows = tblDictionary.Select(criteria, "DESCRIPTION ASC");
                for (int i = 0; i < rows.Length; i++)
                {
                    TreeNode subNode = new TreeNode(rows[i]["description"].ToString(), 1, 1);
                    tNode.Nodes.Add(subNode);
                    Selection subSelection = new Selection();
                    subSelection.Code = rows[i]["CODE"].ToString();
                    subSelection.Description = rows[i]["DESCRIPTION"].ToString();
                    // LENGTH is parsed with int.Parse, so a row with an empty or non-numeric
                    // LENGTH throws a FormatException and stops the load part way.
                    subSelection.Length = int.Parse(rows[i]["LENGTH"].ToString());
                    subSelection.Flag = baseClassType;
                    subSelection.Value = rows[i]["QUICKINPUT"].ToString();
                    subSelection.Value1 = rows[i]["CANANYLEVEL"].ToString();
                    subSelection.Value2 = "";
                    subSelection.ID = rows[i]["ID"].ToString();
                    subSelection.TypeFlag = "@DICTIONARY";
                    subNode.Tag = subSelection;
                    subSelection.Text = subSelection.Description;
                    // Each first-level code is expanded depth-first by LoadSubDicNode before the
                    // next sibling is added.
                    LoadSubDicNode(subSelection.Flag, subSelection.Code, subNode);
                }
            }
        }

        private static void LoadSubDicNode(string CodeClass, string Code, TreeNode tNode)
        {
            DataTable tblDictionary = Cache.TableDictionary.Tables[10];
            string criteria;
            DataRow[] rows;
            // Children of a node are the rows of the same class whose PARENTCODE equals the node's
            // CODE, sorted by DESCRIPTION. A code with no such rows ends the recursion.
            criteria = "CODECLASS = '" + CodeClass + "' AND PARENTCODE = '" + Code + "'";
            rows = tblDictionary.Select(criteria, "DESCRIPTION ASC");
            if (rows.Length == 0)
            {
                return;
            }
            for (int i = 0; i < rows.Length; i++)
            {
                String description = rows[i]["description"].ToString();
                TreeNode subNode = new TreeNode(description, 1, 1);
                tNode.Nodes.Add(subNode);
                Selection selection = new Selection();
                selection.Code = rows[i]["CODE"].ToString();
                selection.Description = rows[i]["DESCRIPTION"].ToString();
                selection.Length = int.Parse(rows[i]["LENGTH"].ToString());
                selection.Flag = CodeClass;
                selection.Value = rows[i]["QUICKINPUT"].ToString();
                selection.Value1 = rows[i]["CANANYLEVEL"].ToString();
                // Unlike first-level nodes, whose Value2 is empty, nested nodes keep their
                // PARENTCODE in Value2.
                selection.Value2 = rows[i]["PARENTCODE"].ToString();
                selection.ID = rows[i]["ID"].ToString();
                selection.TypeFlag = "@DICTIONARY";
                selection.Text = selection.Description;
                subNode.Tag = selection;
                // The recursion stops only at codes without children, so the data must not contain
                // a code that is its own ancestor, or the call never ends.
                LoadSubDicNode(selection.Flag, selection.Code, subNode);
            }
        }

        /// <summary>
        /// 加载列的类型
        /// </summary>
        /// <param name="Sheet"></param>
        public static void LoadCellType(SheetView Sheet)
        {
            //加载默认列的cellType
            List<INormTager> Columns = GetNormColumns(Sheet);
            // Only CELL and GRID views are handled. For any other view type, no cell type is set
            // and ReadSpecialCells is not called.
            ViewType vType = GetViewType(Sheet);
            if (vType == ViewType.CELL)
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    INormTager currentColumn = Columns[i];
                    string tbl = currentColumn.TABLENAME;
                    string col = currentColumn.COLNAME;
                    // The binding is "TABLE.COLUMN". For example, TABLENAME "BIZ_NRM_A" and
                    // COLNAME "NAME" give "BIZ_NRM_A.NAME".
                    string bindTableColumn = tbl + "." + col;

                    int X = currentColumn.X;
                    int Y = currentColumn.Y;
                    // A new NormCellType is created for every cell, so no two cells share one
                    // instance or its settings.
                    NormCellType cellType = new NormCellType(null, Sheet);
                    cellType.HAVEHEADER = currentColumn.HAVEHEADER;
                    cellType.HAVEDATAZONE = currentColumn.HAVEDATAZONE;
                    cellType.BindColumns = bindTableColumn;
                    cellType.WordWrap = true;
                    cellType.Multiline = true;
                    cellType.WordWrap = true;
                    cellType.Multiline = true;
                    Sheet.Cells[X, Y].CellType = null;
                    Sheet.Cells[X, Y].CellType = cellType;
                }
                // ReadSpecialCells runs once, after every tag's cell has its type, so it sees the
                // whole sheet already set up.
                CellLoaderUtility.ReadSpecialCells(Sheet);
            }

            //表格单元格类型加载
            if (vType == ViewType.GRID)
            {
                // In grid view each tag covers its column Y on every sheet row, and the tag's own
                // X is not used. With 4 tags and 50 rows, 200 cell types are created.
                for (int i = 0; i < Columns.Count; i++)
                {
                    for (int j = 0; j < Sheet.Rows.Count; j++)
                    {
                        INormTager currentColumn = Columns[i];
                        string tbl = currentColumn.TABLENAME;
                        string col = currentColumn.COLNAME;
                        string bindTableColumn = tbl + "." + col;

                        int Y = currentColumn.Y;
                        NormCellType cellType = new NormCellType(null, Sheet);
                        cellType.HAVEHEADER = currentColumn.HAVEHEADER;
                        cellType.HAVEDATAZONE = currentColumn.HAVEDATAZONE;
                        cellType.BindColumns = bindTableColumn;
                        cellType.WordWrap = true;
                        cellType.Multiline = true;
                        cellType.WordWrap = true;
                        cellType.Multiline = true;
                        Sheet.Cells[j, Y].CellType = null;
                        Sheet.Cells[j, Y].CellType = cellType;
                    }
                }
                CellLoaderUtility.ReadSpecialCells(Sheet);
            }
        }

        public static void LoadGridCellType(SheetView Sheet, int RowNum)
        {
            //加载默认列的cellType
            List<INormTager> Columns = GetNormColumns(Sheet);
            // The grid setup is applied to the single row RowNum in each tagged column, whatever
            // the sheet's view type. ReadSpecialCells still runs on the whole sheet afterwards.
            for (int i = 0; i < Columns.Count; i++)
            {
                int XIndex = RowNum;
                INormTager currentColumn = Columns[i];
                string tbl = currentColumn.TABLENAME;
                string col = currentColumn.COLNAME;
                string bindTableColumn = tbl + "." + col;

                int Y = currentColumn.Y;
                NormCellType cellType = new NormCellType(null, Sheet);
                cellType.HAVEHEADER = currentColumn.HAVEHEADER;
                cellType.HAVEDATAZONE = currentColumn.HAVEDATAZONE;
                cellType.BindColumns = bindTableColumn;
                cellType.WordWrap = true;
                cellType.Multiline = true;
                cellType.WordWrap = true;
                cellType.Multiline = true;
                Sheet.Cells[XIndex, Y].CellType = null;
                Sheet.Cells[XIndex, Y].CellType = cellType;
            }
            CellLoaderUtility.ReadSpecialCells(Sheet);
        }

        public static void LoadCellType(SheetView Sheet, int x, int y)
        {
            try
            {
                // When the cell already has a NormCellType, word wrap is switched on if it is off.
                // If that type already has a binding, the method returns and keeps it, so repeated
                // calls do not rebuild bound cells.
                if (Sheet.Cells[x, y].CellType is NormCellType)
                {
                    NormCellType _StxCellType = Sheet.Cells[x, y].CellType as NormCellType;

                    if (!_StxCellType.WordWrap)
                    {
                        _StxCellType.WordWrap = true;
                        _StxCellType.Multiline = true;
                        _StxCellType.WordWrap = true;
                        _StxCellType.Multiline = true;
                    }
                    if (!string.IsNullOrEmpty(_StxCellType.BindColumns))
                    {
                        return;
                    }
                }

                int X = x;
                int Y = y;
                ViewType vType = GetViewType(Sheet);
                // In grid view the row passed to GetTager becomes -1 while the column stays y. The
                // new cell type is still placed at the real x, y.
                if (vType == ViewType.GRID)
                {
                    X = -1;
                }
                INormTager currentColumn = GetTager(Sheet, X, Y);
                // A cell with no tag at that position keeps its current cell type.
                if (currentColumn == null)
                {
                    return;
                }

                string tbl = currentColumn.TABLENAME;
                string col = currentColumn.COLNAME;
                string bindTableColumn = tbl + "." + col;

                NormCellType cellType = new NormCellType(null, Sheet);
                cellType.HAVEHEADER = currentColumn.HAVEHEADER;
                cellType.HAVEDATAZONE = currentColumn.HAVEDATAZONE;
                cellType.BindColumns = bindTableColumn;
                cellType.WordWrap = true;
                cellType.Multiline = true;
                cellType.WordWrap = true;
                cellType.Multiline = true;
                Sheet.Cells[x, y].CellType = null;
                Sheet.Cells[x, y].CellType = cellType;
                // Only the one cell is passed to ReadSpecialCells, not the whole sheet. Any
                // exception in this method is caught and ignored, so callers never see a failure
                // from it.
                CellLoaderUtility.ReadSpecialCells(Sheet, x, y);
            }
            catch
            { }
        }

        /// <summary>
        /// 加载列的类型
        /// </summary>
        /// <param name="Sheet"></param>
        public static void LoadCellType(SheetView Sheet, NormButtonClickHandler NormButtonClicking, NormButtonClickHandler NormButtonClicked)
        {
            //加载默认列的cellType
            List<INormTager> Columns = GetNormColumns(Sheet);
            // This overload follows the same CELL and GRID logic as LoadCellType(Sheet), and also
            // attaches the given button handlers to every cell type it creates.
            ViewType vType = GetViewType(Sheet);
            if (vType == ViewType.CELL)
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    INormTager currentColumn = Columns[i];
                    string tbl = currentColumn.TABLENAME;
                    string col = currentColumn.COLNAME;
                    string bindTableColumn = tbl + "." + col;

                    int X = currentColumn.X;
                    int Y = currentColumn.Y;
                    NormCellType cellType = new NormCellType(null, Sheet);
                    // Removing a handler before adding it keeps each handler attached exactly once
                    // to this cell type. A null handler is skipped.
                    if (NormButtonClicking != null)
                    {
                        cellType.ButtonClicking -= NormButtonClicking;
                        cellType.ButtonClicking += NormButtonClicking;
                    }
                    if (NormButtonClicked != null)
                    {
                        cellType.ButtonClicked -= NormButtonClicked;
                        cellType.ButtonClicked += NormButtonClicked;
                    }
                    cellType.HAVEHEADER = currentColumn.HAVEHEADER;
                    cellType.HAVEDATAZONE = currentColumn.HAVEDATAZONE;
                    cellType.BindColumns = bindTableColumn;
                    cellType.WordWrap = true;
                    cellType.Multiline = true;
                    cellType.WordWrap = true;
                    cellType.Multiline = true;
                    Sheet.Cells[X, Y].CellType = null;
                    Sheet.Cells[X, Y].CellType = cellType;
                }
                CellLoaderUtility.ReadSpecialCells(Sheet);
            }

            //表格单元格类型加载
            if (vType == ViewType.GRID)
            {
                // Every cell in grid view gets its own cell type with its own copy of the handler
                // subscriptions.
                for (int i = 0; i < Columns.Count; i++)
                {
                    for (int j = 0; j < Sheet.Rows.Count; j++)
                    {
                        INormTager currentColumn = Columns[i];
                        string tbl = currentColumn.TABLENAME;
                        string col = currentColumn.COLNAME;
                        string bindTableColumn = tbl + "." + col;

                        int Y = currentColumn.Y;
                        NormCellType cellType = new NormCellType(null, Sheet);
                        if (NormButtonClicking != null)
                        {
                            cellType.ButtonClicking -= NormButtonClicking;
                            cellType.ButtonClicking += NormButtonClicking;
                        }
                        if (NormButtonClicked != null)
                        {
                            cellType.ButtonClicked -= NormButtonClicked;
                            cellType.ButtonClicked += NormButtonClicked;
                        }
                        cellType.HAVEHEADER = currentColumn.HAVEHEADER;
                        cellType.HAVEDATAZONE = currentColumn.HAVEDATAZONE;
                        cellType.BindColumns = bindTableColumn;
                        cellType.WordWrap = true;
                        cellType.Multiline = true;
                        cellType.WordWrap = true;
                        cellType.Multiline = true;
                        Sheet.Cells[j, Y].CellType = null;
                        Sheet.Cells[j, Y].CellType = cellType;
                    }
                }
                CellLoaderUtility.ReadSpecialCells(Sheet);
            }
        }

        public static void LoadGridCellType(SheetView Sheet, int RowNum, NormButtonClickHandler NormButtonClicking, NormButtonClickHandler NormButtonClicked)
        {
            //加载默认列的cellType
            List<INormTager> Columns = GetNormColumns(Sheet);
            // This is the single-row version of the handler overload. Row RowNum in each tagged
            // column gets a bound type with the handlers attached.
            for (int i = 0; i < Columns.Count; i++)
            {
                int XIndex = RowNum;
                INormTager currentColumn = Columns[i];
                string tbl = currentColumn.TABLENAME;
                string col = currentColumn.COLNAME;
                string bindTableColumn = tbl + "." + col;

                int Y = currentColumn.Y;
                NormCellType cellType = new NormCellType(null, Sheet);
                if (NormButtonClicking != null)
                {
                    cellType.ButtonClicking -= NormButtonClicking;
                    cellType.ButtonClicking += NormButtonClicking;
                }
                if (NormButtonClicked != null)
                {
                    cellType.ButtonClicked -= NormButtonClicked;
                    cellType.ButtonClicked += NormButtonClicked;
                }
                cellType.HAVEHEADER = currentColumn.HAVEHEADER;
                cellType.HAVEDATAZONE = currentColumn.HAVEDATAZONE;
                cellType.BindColumns = bindTableColumn;
                cellType.WordWrap = true;
                cellType.Multiline = true;
                cellType.WordWrap = true;
                cellType.Multiline = true;
                Sheet.Cells[XIndex, Y].CellType = null;
                Sheet.Cells[XIndex, Y].CellType = cellType;
            }
            CellLoaderUtility.ReadSpecialCells(Sheet);
        }

        public static void LoadCellType(SheetView Sheet, int x, int y, NormButtonClickHandler NormButtonClicking, NormButtonClickHandler NormButtonClicked)
        {
            try
            {
                // This overload has the same early return for bound cells, the same grid row rule
                // and the same swallowed exceptions as LoadCellType(Sheet, x, y). It differs only
                // in attaching the handlers to the new type.
                if (Sheet.Cells[x, y].CellType is NormCellType)
                {
                    NormCellType _StxCellType = Sheet.Cells[x, y].CellType as NormCellType;

                    if (!_StxCellType.WordWrap)
                    {
                        _StxCellType.WordWrap = true;
                        _StxCellType.Multiline = true;
                        _StxCellType.WordWrap = true;
                        _StxCellType.Multiline = true;
                    }
                    if (!string.IsNullOrEmpty(_StxCellType.BindColumns))
                    {
                        return;
                    }
                }

                int X = x;
                int Y = y;
                ViewType vType = GetViewType(Sheet);
                if (vType == ViewType.GRID)
                {
                    X = -1;
                }
                INormTager currentColumn = GetTager(Sheet, X, Y);
                if (currentColumn == null)
                {
                    return;
                }

                string tbl = currentColumn.TABLENAME;
                string col = currentColumn.COLNAME;
                string bindTableColumn = tbl + "." + col;

                NormCellType cellType = new NormCellType(null, Sheet);
                if (NormButtonClicking != null)
                {
                    cellType.ButtonClicking -= NormButtonClicking;
                    cellType.ButtonClicking += NormButtonClicking;
                }
                if (NormButtonClicked != null)
                {
                    cellType.ButtonClicked -= NormButtonClicked;
                    cellType.ButtonClicked += NormButtonClicked;
                }
                cellType.HAVEHEADER = currentColumn.HAVEHEADER;
                cellType.HAVEDATAZONE = currentColumn.HAVEDATAZONE;
                cellType.BindColumns = bindTableColumn;
                cellType.WordWrap = true;
                cellType.Multiline = true;
                cellType.WordWrap = true;
                cellType.Multiline = true;
                Sheet.Cells[x, y].CellType = null;
                Sheet.Cells[x, y].CellType = cellType;
                CellLoaderUtility.ReadSpecialCells(Sheet, x, y);
            }
            catch
            { }
        }

        /// <summary>
        /// 加载打印模板列的类型
        /// </summary>
        /// <param name="Sheet"></param>
        public static void LoadRPTCellType(SheetView Sheet, Dictionary<String, List<IRPTTager>> _TableColumns)
        {
            // Tag lists are grouped by table name. A null dictionary leaves the sheet unchanged.
            if (_TableColumns == null)
            {
                return;
            }
            string[] TableNames = new string[_TableColumns.Keys.Count];
            _TableColumns.Keys.CopyTo(TableNames, 0);

            // Report cell and list views place a type at each tag's own X, Y. Other report view
            // types are left as they are.
            RPTTYPE vType = GetRPTViewType(Sheet);
            if (vType == RPTTYPE.CELL || vType == RPTTYPE.LIST)
            {
                for (int i = 0; i < TableNames.Length; i++)
                {
                    List<IRPTTager> Columns = _TableColumns[TableNames[i]];
                    for (int ix = 0; ix < Columns.Count; ix++)
                    {
                        IRPTTager currentColumn = Columns[ix];
                        string col = currentColumn.Content;
                        int X = currentColumn.X;
                        int Y = currentColumn.Y;

                        // Tags with a negative row or column have no place on the sheet and are
                        // skipped.
                        if (X < 0 || Y < 0)
                        {
                            continue;
                        }
                        // The bound name is taken from the text after the last "(" and before the
                        // first ")" that follows. "SUM(BIZ_A.QTY)" becomes "BIZ_A.QTY)" and then
                        // "BIZ_A.QTY". Content with no parentheses is used whole. Content must not
                        // be null.
                        int lastIndexOf = col.LastIndexOf("(");
                        if (lastIndexOf != -1)
                        {
                            col = col.Substring(lastIndexOf + 1, col.Length - lastIndexOf - 1);
                        }
                        lastIndexOf = col.IndexOf(")");
                        if (lastIndexOf != -1)
                        {
                            col = col.Substring(0, lastIndexOf);
                        }

                        // Report cells get only a binding. Header and data-zone flags and word
                        // wrap are not set here.
                        NormCellType cellType = new NormCellType(null, Sheet);
                        cellType.BindColumns = col;
                        Sheet.Cells[X, Y].CellType = cellType;

                    }
                }
                CellLoaderUtility.ReadSpecialCells(Sheet);
            }
        }

        public static void LoadRPTCellType(SheetView Sheet, Dictionary<String, List<IRPTTager>> _TableColumns, int rowIndex)
        {
            if (_TableColumns == null)
            {
                return;
            }
            string[] TableNames = new string[_TableColumns.Keys.Count];
            _TableColumns.Keys.CopyTo(TableNames, 0);

            RPTTYPE vType = GetRPTViewType(Sheet);
            // This row overload acts only in LIST view. It puts each tag's type on rowIndex in the
            // tag's column, and a negative rowIndex skips every tag.
            if (vType == RPTTYPE.LIST)
            {
                for (int i = 0; i < TableNames.Length; i++)
                {
                    List<IRPTTager> Columns = _TableColumns[TableNames[i]];
                    for (int ix = 0; ix < Columns.Count; ix++)
                    {
                        IRPTTager currentColumn = Columns[ix];
                        string col = currentColumn.Content;
                        int X = rowIndex;
                        int Y = currentColumn.Y;

                        if (X < 0 || Y < 0)
                        {
                            continue;
                        }

                        NormCellType cellType = new NormCellType(null, Sheet);
                        // Here Content is bound as stored, without the parenthesis stripping done
                        // by the other overload, and ReadSpecialCells is not called.
                        cellType.BindColumns = col;
                        Sheet.Cells[X, Y].CellType = cellType;
                    }
                }
            }
        }

        /// <summary>
        /// 设置当前表单中的关联表
        /// 先读模板表数据
        /// </summary>
        public static void SetAllSheetRelation()
        {
            List<String> Columns = new List<String>();
            // In a DataTable filter, % is the LIKE wildcard, so this selects every table whose
            // name begins with BIZ_NRM_ in the cached table list at index 0.
            DataRow[] rows = Cache.TableDictionary.Tables[0].Select("TABLENAME LIKE 'BIZ_NRM_%'");
            for (int i = 0; i < rows.Length; i++)
            {
                string tableName = rows[i]["TABLENAME"].ToString();
                Columns.Add(tableName);
            }
            NormUtility.SetSheetRelation(Columns);
        }

        /// <summary>
        /// 设置表关联,传入1张表也可以进行设置
        /// </summary>
        /// <param name="tbls"></param>
        public static void SetSheetRelation(List<String> tbls)
        {
            // The dialog is shown modally with the given table names. Closing it with anything but
            // OK changes no relation in the database or the cache.
            string[] arr = tbls.ToArray();
            TableRelations tblRelation = new TableRelations();
            tblRelation.InitRelations(arr);
            tblRelation.ShowDialog();
            if (tblRelation.DialogResult != DialogResult.OK)
            {
                tblRelation.Dispose();
                return;
            }

            TreeView Tree = tblRelation.treeView_RelationTree;
            List<TreeNode> myNodes;
            // Pass one clears every existing link among all nodes of the tree the user arranged,
            // so links the user removed do not survive.
            myNodes = GetAllNodes(Tree);

            //清除关系表
            for (int i = 0; i < myNodes.Count; i++)
            {
                // Each unordered pair of nodes is visited once, and both directions are deleted.
                // Five nodes give 10 pairs, so 10 delete commands are sent.
                for (int j = i + 1; j < myNodes.Count; j++)
                {
                    // Single quotes in table names are doubled, because the names are placed
                    // inside quoted literals in both the SQL text and the DataTable filter.
                    string parentName = myNodes[i].Name.Replace("'", "''");
                    string childName = myNodes[j].Name.Replace("'", "''");
                    string criteria = "(FIRSTTBL = '" + parentName + "' AND SECONDTBL = '" + childName + "') OR (FIRSTTBL = '" + childName + "' AND SECONDTBL = '" + parentName + "')";
                    string commandText = "delete from SYS_TBLRELAION where " + criteria;
                    DACClient.ExcuteCommand(commandText);

                    DataRow[] relaRows = Cache.TableDictionary.Tables[11].Select(criteria);
                    for (int x = 0; x < relaRows.Length; x++)
                    {
                        relaRows[x].Delete();
                    }
                }
            }
            // The Delete calls only mark cached rows. AcceptChanges removes them from the cached
            // relation table at index 11.
            Cache.TableDictionary.Tables[11].AcceptChanges();

            //建立关联表
            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                // Pass two walks each root, taking the root plus the nodes GetSubNodes returns.
                // Every direct child of those nodes gives one parent-child relation. Root A with
                // children B and C gives A.ID=B.SCPT and A.ID=C.SCPT.
                TreeNode parentNode = Tree.Nodes[i];
                myNodes = GetSubNodes(parentNode);
                myNodes.Insert(0, parentNode);
                for (int j = 0; j < myNodes.Count; j++)
                {
                    TreeNode CurrentNode = myNodes[j];
                    for (int k = 0; k < CurrentNode.Nodes.Count; k++)
                    {
                        TreeNode subNode = CurrentNode.Nodes[k];

                        string parentName = CurrentNode.Name;
                        string childName = subNode.Name;
                        // Any row for this pair, in either direction, is deleted before the
                        // insert, so exactly one relation per pair remains.
                        string criteria = "(FIRSTTBL = '" + parentName.Replace("'", "''") + "' AND SECONDTBL = '" + childName.Replace("'", "''") + "') OR (FIRSTTBL = '" + childName.Replace("'", "''") + "' AND SECONDTBL = '" + parentName.Replace("'", "''") + "')";
                        string commandText = "delete from SYS_TBLRELAION where " + criteria;
                        DACClient.ExcuteCommand(commandText);
                        DataRow[] relaRows = Cache.TableDictionary.Tables[11].Select(criteria);
                        for (int x = 0; x < relaRows.Length; x++)
                        {
                            relaRows[x].Delete();
                        }
                        Cache.TableDictionary.Tables[11].AcceptChanges();

                        // The 1<>1 condition returns no rows but gives the SYS_TBLRELAION schema,
                        // so the new row gets the right columns before it is saved.
                        DataSet ds = DACClient.GetDataSet("select * from SYS_TBLRELAION where 1<>1 ");
                        DataRow newRow = ds.Tables[0].NewRow();
                        // Each link joins the parent's ID column to the child's SCPT column. The
                        // relation name and expression are built from the two table names, for
                        // example "A.B" and "A.ID=B.SCPT".
                        newRow["ID"] = Guid.NewGuid().ToString();
                        newRow["FIRSTTBL"] = parentName;
                        newRow["SECONDTBL"] = childName;
                        newRow["FIRSTTBLCOL"] = "ID";
                        newRow["SECONDTBLCOL"] = "SCPT";
                        newRow["RELATIONNAME"] = parentName + "." + childName;
                        newRow["RELATIONTYPE"] = "NORM";
                        newRow["EXPRESSION"] = parentName + ".ID=" + childName + ".SCPT";
                        ds.Tables[0].Rows.Add(newRow);
                        // Each relation is saved with its own call as soon as it is built, one row
                        // per DataSet.
                        DACClient.UpdateRows100(ds);

                        // ImportRow copies the saved row into the cached relation table, so the
                        // cache matches the database without reloading.
                        Cache.TableDictionary.Tables[11].ImportRow(newRow);
                    }
                }
            }

            // The shared relation tree is replaced with a copy of the dialog's tree, built by
            // ColneTree.
            AutoItems.AllRelationTree = ColneTree(Tree);
            tblRelation.Dispose();
        }


        /// <summary>
        ///按Y轴位置确认小类的顺序
        /// </summary>
        /// <param name="Tagers"></param>
        /// <param name="YIndexs"></param>
        /// <returns></returns>
        public static Dictionary<int, List<TagerStruct>> GetTagerYIndex(TagerStruct[] Tagers, out int[] YIndexs)
        {
            // Like the INormTager version, this groups tags by column index Y. Instead of a flat
            // list, it returns the groups and, through YIndexs, the distinct Y keys in ascending
            // order, so callers read _Tagers[YIndexs[i]] from left to right.
            YIndexs = null;

            Dictionary<int, List<TagerStruct>> _Tagers = new Dictionary<int, List<TagerStruct>>();
            for (int i = 0; i < Tagers.Length; i++)
            {
                TagerStruct CurrentTager = Tagers[i];
                int y = CurrentTager.Y;
                List<TagerStruct> subItems;

                if (_Tagers.ContainsKey(y))
                {
                    subItems = _Tagers[y];
                    // An entry already in its Y group is not added again, so repeated tags appear
                    // once in their group.
                    if (!subItems.Contains(CurrentTager))
                    {
                        subItems.Add(CurrentTager);
                        _Tagers[y] = subItems;
                    }
                }
                else
                {
                    subItems = new List<TagerStruct>();
                    subItems.Add(CurrentTager);
                    _Tagers.Add(y, subItems);
                }
            }
            int[] Indexs = new int[_Tagers.Keys.Count];
            _Tagers.Keys.CopyTo(Indexs, 0);
            DataTable tbl = new DataTable();
            tbl.Columns.Add(new DataColumn("V", typeof(int)));
            for (int i = 0; i < Indexs.Length; i++)
            {
                int index = Indexs[i];
                DataRow newRow = tbl.NewRow();
                newRow[0] = index;
                tbl.Rows.Add(newRow);
            }
            // Sorting through the int-typed table gives numeric order. Keys {7, 0, 3} give YIndexs
            // = {0, 3, 7}. An empty input gives an empty dictionary and an empty array.
            DataRow[] Rows = tbl.Select("V IS NOT NULL", "V ASC");
            YIndexs = new int[Rows.Length];
            for (int i = 0; i < Rows.Length; i++)
            {
                YIndexs[i] = int.Parse(Rows[i][0].ToString());
            }

            return _Tagers;
        }

    }
}
