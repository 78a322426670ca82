/*
 * Opens entry templates in a spreadsheet control and reads the tags stored on sheets. Each sheet
 * is fetched by id and classified by its @VIEWTYPE tag. At run time a GRID sheet is rebuilt as a
 * one-row sheet with one column per @NORMCOLUMN tager; every sheet then gets an @SheetID tag at
 * cell (0,0). Formulas are applied between NotInitFinished and InitFinished. The tag readers look
 * up sheet-level tags at (-1,-1) or cell tags at given coordinates, returning empty, false, NONE
 * or null when a tag is absent. ReSetSheets turns a container's SheetSet into parallel id and
 * description arrays and hands them to LoadSheets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Common.Encoder;
using Lesson3;
using FarPoint.Win.Spread;
using System.Data;
using System.Xml.Serialization;
using Cyroto.Projects.RailwayCell;
using Cyroto.Client.BizUI;
using Cyroto.Common.Split;
using Cyroto.Client.BizUIS;


namespace Cyroto.Norm.UniversalNorm
{
    public partial class NormUtility
    {

        /// <summary>
        /// Clears the control and refills it with one sheet per id, with names[i] naming the sheet
        /// for sheets[i], so names must be at least as long as sheets. GRID sheets are replaced by
        /// a generated one-row sheet, while other sheets are added as fetched. Any exception ends
        /// the whole load silently, so sheets after a failing one are not added; the control is
        /// still shown again.
        /// </summary>
        public static void OpenTemplate(CellControl Cell, string[] sheets, string[] names,string FormulaXml)
        {
            try
            {
                // The control stays hidden while sheets are rebuilt and is shown again after the
                // formula pass at the end of the try block, or in the catch when the load fails.
                Cell.Visible = false;
                Cell.Cell.Sheets.Clear();
                TreeGrid tree = Cell.Cell as TreeGrid;
                for (int i = 0; i < sheets.Length; i++)
                {
                    string sheetid = sheets[i];
                    string name = names[i];
                    SheetView view = GetSheetView(sheetid);
                    ViewType viewType = GetViewType(view);
                    // A GRID template becomes a single entry row; for example, a GRID sheet with
                    // three @NORMCOLUMN tagers yields a 1×3 sheet whose column labels are the
                    // three tagers' DESCRIPTION values.
                    if (viewType == ViewType.GRID)
                    {
                        // The generated sheet is given the same Tag object the fetched sheet
                        // holds.
                        object tag = view.Tag;
                        List<INormTager> tagers = GetNormColumns(view);
                        // The column count comes from GetNormColumns, which for GRID sheets has
                        // already passed the list through GetTagerYIndex.
                        int colCount=tagers.Count;
                        TreeGrid grid = Cell.Cell as TreeGrid;
                        SheetView view1 = new Sheet(grid);
                        view1.ColumnCount = colCount;
                        view1.RowCount = 1;
                        view1.Tag = tag;
                        for (int j = 0; j < tagers.Count; j++)
                        {
                            // The per-column try lets a failing label or formula copy skip only
                            // that column, while the remaining columns are still filled.
                            try
                            {
                                if (view1.ColumnCount <= j)
                                {
                                    continue;
                                }
                                view1.Columns[j].Label = tagers[j].DESCRIPTION;
                                // Column j of the new sheet receives the formula from cell (0, j)
                                // of the fetched sheet, so tagers are paired with source columns
                                // by list position, not by their X or Y.
                                view1.Cells[0, j].Formula = view.Cells[0, j].Formula;
                            }
                            catch { }
                        }
                        // @SheetID is written at cell (0,0), and GetSheetID reads it from the same
                        // cell, so both sides must keep using (0,0).
                        cellUtility.AddSheetTagItem(view1, 0, 0, "@SheetID", sheetid);
                        view1.SheetName = name;
                        Cell.Cell.Sheets.Add(view1);
                    }
                    else
                    {
                        cellUtility.AddSheetTagItem(view, 0, 0, "@SheetID", sheetid);
                        view.SheetName = name;
                        Cell.Cell.Sheets.Add(view);
                    }

                   
                }
                // FormulaXml is applied only after every sheet, generated ones included, is in the
                // control, and the whole pass sits inside the NotInitFinished/InitFinished pair.
                CellLoaderUtility.NotInitFinished(Cell);
                   for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    SheetView sheet = Cell.Cell.Sheets[i];
                    CellLoaderUtility.SetFormula(sheet, FormulaXml);
                }
                CellLoaderUtility.InitFinished(Cell);
                Cell.Visible = true;
            }
            catch
            {
                Cell.Visible = true;
            }
        }

        /// <summary>
        /// Same load as the four-argument OpenTemplate, except that each sheet is fetched through
        /// the GetSheetView overload that also takes RptTableName.
        /// </summary>
        public static void OpenTemplate(CellControl Cell, string[] sheets, string[] names, string FormulaXml,string RptTableName) 
        {
            try
            {
                Cell.Visible = false;
                Cell.Cell.Sheets.Clear();
                TreeGrid tree = Cell.Cell as TreeGrid;
                for (int i = 0; i < sheets.Length; i++)
                {
                    string sheetid = sheets[i];
                    string name = names[i];
                    // RptTableName is the only difference from the other overload; the GRID
                    // conversion, tagging and formula pass that follow are identical.
                    SheetView view = GetSheetView(sheetid, RptTableName);
                    ViewType viewType = GetViewType(view);
                    if (viewType == ViewType.GRID)
                    {
                        object tag = view.Tag;
                        List<INormTager> tagers = GetNormColumns(view);
                        int colCount = tagers.Count;
                        TreeGrid grid = Cell.Cell as TreeGrid;
                        SheetView view1 = new Sheet(grid);
                        view1.ColumnCount = colCount;
                        view1.RowCount = 1;
                        view1.Tag = tag;
                        for (int j = 0; j < tagers.Count; j++)
                        {
                            try
                            {
                                if (view1.ColumnCount <= j)
                                {
                                    continue;
                                }
                                view1.Columns[j].Label = tagers[j].DESCRIPTION;
                                view1.Cells[0, j].Formula = view.Cells[0, j].Formula;
                            }
                            catch { }
                        }
                        cellUtility.AddSheetTagItem(view1, 0, 0, "@SheetID", sheetid);
                        view1.SheetName = name;
                        Cell.Cell.Sheets.Add(view1);
                    }
                    else
                    {
                        cellUtility.AddSheetTagItem(view, 0, 0, "@SheetID", sheetid);
                        view.SheetName = name;
                        Cell.Cell.Sheets.Add(view);
                    }


                }
                CellLoaderUtility.NotInitFinished(Cell);
                for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    SheetView sheet = Cell.Cell.Sheets[i];
                    CellLoaderUtility.SetFormula(sheet, FormulaXml);
                }
                CellLoaderUtility.InitFinished(Cell);
                Cell.Visible = true;
            }
            catch
            {
                Cell.Visible = true;
            }
        }


        /// <summary>
        /// Design-time load: every sheet, GRID or not, is added exactly as fetched, so the stored
        /// template layout is shown rather than the one-row entry sheet.
        /// </summary>
        public static void OpenTemplate_DesignerTime(CellControl Cell, string[] sheets, string[] names, string FormulaXml)
        {
            try
            {
                Cell.Visible = false;
                Cell.Cell.Sheets.Clear();
                TreeGrid tree = Cell.Cell as TreeGrid;
                for (int i = 0; i < sheets.Length; i++)
                {
                    string sheetid = sheets[i];
                    string name = names[i];
                    SheetView view = GetSheetView(sheetid);
                    cellUtility.AddSheetTagItem(view, 0, 0, "@SheetID", sheetid);
                    view.SheetName = name;
                    Cell.Cell.Sheets.Add(view);
                }
                CellLoaderUtility.NotInitFinished(Cell);
                for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    SheetView sheet = Cell.Cell.Sheets[i];
                    CellLoaderUtility.SetFormula(sheet, FormulaXml);
                }
                CellLoaderUtility.InitFinished(Cell);
                Cell.Visible = true;
            }
            catch
            {
                Cell.Visible = true;
            }
        }

        /// <summary>
        /// Design-time counterpart that fetches sheets with RptTableName; like the other
        /// design-time overload it performs no GRID conversion.
        /// </summary>
        public static void OpenTemplate_DesignerTime(CellControl Cell, string[] sheets, string[] names, string FormulaXml, string RptTableName)
        {
            try
            {
                Cell.Visible = false;
                Cell.Cell.Sheets.Clear();
                TreeGrid tree = Cell.Cell as TreeGrid;
                for (int i = 0; i < sheets.Length; i++)
                {
                    string sheetid = sheets[i];
                    string name = names[i];
                    SheetView view = GetSheetView(sheetid, RptTableName);
                    cellUtility.AddSheetTagItem(view, 0, 0, "@SheetID", sheetid);
                    view.SheetName = name;
                    Cell.Cell.Sheets.Add(view);
                }
                CellLoaderUtility.NotInitFinished(Cell);
                for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                {
                    SheetView sheet = Cell.Cell.Sheets[i];
                    CellLoaderUtility.SetFormula(sheet, FormulaXml);
                }
                CellLoaderUtility.InitFinished(Cell);
                Cell.Visible = true;
            }
            catch
            {
                Cell.Visible = true;
            }
        }

        /// <summary>
        /// Opens a single sheet by id and names it after the DESCRIPTION column of its
        /// SYS_NORM_INPUT row. Unlike OpenTemplate, it copies no formulas into a generated GRID
        /// sheet and runs no SetFormula pass.
        /// </summary>
        public static void OpenSheet(CellControl Cell, string SheetID)
        {
            try
            {
                Cell.Visible = false;
                Cell.Cell.Sheets.Clear();
                TreeGrid tree = Cell.Cell as TreeGrid;

                // Single quotes in the id are doubled so it fits inside the SQL string literal,
                // e.g. O'K is sent as 'O''K'; a null id is sent as an empty literal.
                object tmpName=Cyroto.Client.DACClient.ExcuteScalar("select DESCRIPTION from SYS_NORM_INPUT where id = '" + (SheetID ?? "").Replace("'", "''") + "'");
                string sheetid = SheetID;
                string name = sheetid;
                // When no row matches, the scalar is null and the sheet keeps its id as its name.
                if (tmpName != null)
                {
                    name = tmpName.ToString();
                }
                SheetView view = GetSheetView(sheetid);
                ViewType viewType = GetViewType(view);
                if (viewType == ViewType.GRID)
                {
                    object tag = view.Tag;
                    List<INormTager> tagers = GetNormColumns(view);
                    int colCount = tagers.Count;
                    TreeGrid grid = Cell.Cell as TreeGrid;
                    // The fetched GRID sheet is replaced by a new one-row sheet holding only
                    // column labels; ColumnCount equals the tager count, so every index j in the
                    // loop exists.
                    view = new Sheet(grid);
                    view.ColumnCount = colCount;
                    view.RowCount = 1;
                    view.Tag = tag;
                    for (int j = 0; j < tagers.Count; j++)
                    {
                        view.Columns[j].Label = tagers[j].DESCRIPTION;
                    }
                }
                cellUtility.AddSheetTagItem(view, 0, 0, "@SheetID", sheetid);
                view.SheetName = name;
                Cell.Cell.Sheets.Add(view);
                Cell.Visible = true;
            }
            catch
            {
                // On failure the control is made visible again, possibly empty because of the
                // earlier Clear.
                Cell.Visible = true;
            }
        }

        /// <summary>
        /// Turns a SheetSet into parallel arrays: ids are returned and descriptions come out
        /// through Descriptions, with index i of each belonging to the same entry. Entries with a
        /// null or empty SheetID are dropped from both, so entries (A,"a"), ("","x"), (B,"b") give
        /// ids [A,B] and descriptions ["a","b"]. A null setting or one with no entries gives two
        /// empty arrays.
        /// </summary>
        public static string[] GetSheetIDSByTager(SheetSet SheetSetting, out string[] Descriptions)
        {
            if (SheetSetting == null || SheetSetting.Sheets.Length==0)
            {
                Descriptions = new string[0];
                return new string[] { };
            }
            else
            {
                Descriptions = new string[0];
                List<string> descriptions = new List<string>();
                List<string> ids = new List<string>();
                for (int i = 0; i < SheetSetting.Sheets.Length; i++)
                {
                    SheetSetTager tager=SheetSetting.Sheets[i];
                    if (string.IsNullOrEmpty(tager.SheetID))
                    {
                        continue;
                    }
                    string item = tager.SheetID;
                    string item1 = tager.SheetDescription;
                    ids.Add(item);
                    descriptions.Add(item1);
                }
                string[] idArray=ids.ToArray();
                string[] descriptionsArray = descriptions.ToArray();
                Descriptions = descriptionsArray;
                return idArray;
            }
        }

        /// <summary>
        /// Builds one OR condition over TABLENAME for all non-blank names and queries
        /// SYS_NORM_INPUT once. It returns a map from table name to a SheetSetTager carrying ID,
        /// DESCRIPTION and the table name as TreeName. When several rows share a table name, only
        /// the first row returned is kept.
        /// </summary>
        public static Dictionary<string, SheetSetTager> GetSheetsByTableNames(List<string> TableNames)
        {
            string OrSql = "";
            for (int i = 0; i < TableNames.Count;i++ )
            {
                if (string.IsNullOrEmpty(TableNames[i]))
                {
                    continue;
                }
                // Quotes in a table name are doubled inside the literal, and each term ends with "
                // OR " for the trim below to remove.
                OrSql += "TABLENAME = '" + TableNames[i].Replace("'", "''") + "' OR ";
            }
            // Trim drops the final space, and TrimEnd strips trailing O and R characters until the
            // closing quote stops it, so "TABLENAME = 'A' OR TABLENAME = 'B' OR " becomes
            // "TABLENAME = 'A' OR TABLENAME = 'B' ".
            OrSql = OrSql.Trim().TrimEnd("OR".ToCharArray());

            Dictionary<string, Cyroto.Norm.UniversalNorm.SheetSetTager> dict = new Dictionary<string, Cyroto.Norm.UniversalNorm.SheetSetTager>();
            // An empty or all-blank list leaves OrSql empty, so no query runs and an empty map is
            // returned.
            if (string.IsNullOrEmpty(OrSql))
            {
                return dict;
            }

            string sql = "select ID,TABLENAME,DESCRIPTION from SYS_NORM_INPUT where " + OrSql;
            DataTable tbl = Cyroto.Client.DACClient.GetDataTable(sql);
            for (int i = 0; i < tbl.Rows.Count;i++ )
            {
                string ID = tbl.Rows[i]["ID"].ToString();
                string TABLENAME = tbl.Rows[i]["TABLENAME"].ToString();
                string DESCRIPTION = tbl.Rows[i]["DESCRIPTION"].ToString();
                if (!dict.ContainsKey(TABLENAME))
                {
                    SheetSetTager tager = default(SheetSetTager);
                    tager.SheetID = ID;
                    tager.SheetDescription = DESCRIPTION;
                    tager.TreeName = TABLENAME;
                    dict.Add(TABLENAME, tager);
                }
            }
            return dict;
        }

        /// <summary>
        /// Resolves table names to template sheets and opens them with an empty formula XML. Sheet
        /// order follows the order of the map's keys, and tables without a SYS_NORM_INPUT row are
        /// left out.
        /// </summary>
        public static void LoadSheetByTableNames(CellControl Cell, List<string> TableNames)
        {
            Dictionary<string, SheetSetTager> dict=GetSheetsByTableNames(TableNames);
            string[] tableArray = new string[dict.Keys.Count];
            dict.Keys.CopyTo(tableArray,0);
            string[] idArray=new string[tableArray.Length];
            string[] descriptionArray = new string[tableArray.Length];
            for (int i = 0; i < tableArray.Length;i++ )
            {
                string tableName=tableArray[i];
                SheetSetTager tager=dict[tableName];
                idArray[i] = tager.SheetID;
                descriptionArray[i] = tager.SheetDescription;
            }
            OpenTemplate(Cell, idArray, descriptionArray, "");
        }

        public static string GetTableName(SheetView sheet)
        {
            string tableName = "";
            TagerStruct tager = cellUtility.GetSheetTagItem(sheet, -1, -1, "@TABLENAME");
            if (!string.IsNullOrEmpty(tager.Content))
            {
                tableName = tager.Content;
            }
            return tableName;
        }

        /// <summary>
        /// Collects distinct non-empty table names across all sheets of all spreads in first-seen
        /// order, skipping null spreads.
        /// </summary>
        public static List<string> GetTableNames(List<FpSpread> cells)
        {
            List<string> tables = new List<string>();
            for (int j = 0; j < cells.Count; j++)
            {
                FpSpread spread = cells[j];
                // Casting to object makes this a reference null test that bypasses any == overload
                // on FpSpread.
                if ((object)spread == null)
                {
                    continue;
                }
                for (int i = 0; i < spread.Sheets.Count; i++)
                {
                    SheetView view = spread.Sheets[i];
                    string tableName = GetTableName(view);
                    if (!string.IsNullOrEmpty(tableName))
                    {
                        if (!tables.Contains(tableName))
                        {
                            tables.Add(tableName);
                        }
                    }
                }
            }
            return tables;
        }

        public static ViewType GetViewType(SheetView sheet)
        {
            string viewType = "";
            TagerStruct tager = cellUtility.GetSheetTagItem(sheet, -1, -1, "@VIEWTYPE");
            if (!string.IsNullOrEmpty(tager.Content))
            {
                viewType = tager.Content;
            }
            ViewType type = ViewType.NONE;
            try
            {
                type = (ViewType)System.Enum.Parse(typeof(ViewType), viewType);
            }
            catch
            { }
            return type;
        }

        public static RPTTYPE GetRPTViewType(SheetView sheet)
        {
            string viewType = "";
            TagerStruct tager = cellUtility.GetSheetTagItem(sheet, -1, -1, "@VIEWTYPE");
            if (!string.IsNullOrEmpty(tager.Content))
            {
                viewType = tager.Content;
            }
            RPTTYPE type = RPTTYPE.NONE;
            try
            {
                type = (RPTTYPE)System.Enum.Parse(typeof(RPTTYPE), viewType);
            }
            catch
            { }
            return type;
        }
        /// <summary>
        /// Returns the Content of the sheet-level RPTSAVEMODE tag as read, without substituting ""
        /// the way the other readers do.
        /// </summary>
        public static string GetRPTSaveType(SheetView sheet)
        {
            return cellUtility.GetSheetTagItem(sheet, -1, -1, "RPTSAVEMODE").Content;
        }

        public static string GetSheetID(SheetView sheet)
        {
            string SheetID = "";
            TagerStruct tager = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID");
            if (!string.IsNullOrEmpty(tager.Content))
            {
                SheetID = tager.Content;
            }
            return SheetID;
        }



        public static bool CanLevel(SheetView sheet)
        {
            if (string.IsNullOrEmpty(cellUtility.GetSheetTagItem(sheet, -1, -1, "@CANLEVEL").Content))
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        public static bool GetSheetCanLevel(SheetView sheet)
        {
            string canLevel = "";
            TagerStruct tager = cellUtility.GetSheetTagItem(sheet, -1, -1, "@CANLEVEL");
            if (!string.IsNullOrEmpty(tager.Content))
            {
                canLevel = tager.Content;
            }
            bool can = false;
            if (!string.IsNullOrEmpty(canLevel))
            {
                can = true;
            }
            return can;
        }

        public static bool HaveNormColumn(SheetView sheet, int x, int y)
        {
            string tagerString = cellUtility.GetSheetTagItem(sheet, x, y, "@NORMCOLUMN").Content;

            if (string.IsNullOrEmpty(tagerString))
            {
                return false;
            }

            return true;
        }

        public static List<INormTager> GetNormColumns(SheetView sheet)
        {
            TagerStruct[] tagerStrs =cellUtility.GetSheeTagItems(sheet, "@NORMCOLUMN");

            List<INormTager> tagers = new List<INormTager>();

            for (int i = 0; i < tagerStrs.Length; i++)
            {
                if (string.IsNullOrEmpty(tagerStrs[i].Content))
                {
                    continue;
                }

                string tagerString=tagerStrs[i].Content;
                NormTager tager = new NormTager();
                tager.Deserialize(tagerString);
                // X and Y are set after Deserialize, so the tager's position always reflects the
                // cell where its tag sits.
                tager.X = tagerStrs[i].X;
                tager.Y = tagerStrs[i].Y;
                if (!tagers.Contains(tager))
                {
                    tagers.Add(tager);
                }
               
            }
            
            ViewType viewType=GetViewType(sheet);
            if (viewType == ViewType.GRID)
            {
                tagers = NormUtility.GetTagerYIndex(tagers);
            }
            return tagers;
        }

        public static TagerStruct[] GetNormColumnStructs(SheetView sheet)
        {
            TagerStruct[] tagerStrs = cellUtility.GetSheeTagItems(sheet, "@NORMCOLUMN");
            return tagerStrs;
        }

        /// <summary>
        /// For GRID sheets x is forced to -1, so only tagers whose X is -1 after GetNormColumns can
        /// match, by y alone; for other sheets both coordinates must match.
        /// </summary>
        public static INormTager GetTager(SheetView sheet, int x, int y)
        {
            ViewType type = GetViewType(sheet);
            if (type == ViewType.GRID)
            {
                x = -1;
            }
            List<INormTager> tagers = GetNormColumns(sheet);
            INormTager tager = GetTager(tagers, x, y);
            return tager;
        }

        /// <summary>
        /// Returns the first tager whose COLNAME equals ColName exactly, case-sensitive, or null
        /// when none does.
        /// </summary>
        public static INormTager GetTager(SheetView sheet, string ColName)
        {
            List<INormTager> tagers = GetNormColumns(sheet);
            INormTager tager = GetTager(tagers,ColName);
            return tager;
        }

        /// <summary>
        /// Linear search returning the first tager at (x, y), or null when none matches.
        /// </summary>
        public static INormTager GetTager(List<INormTager> tagers, int x, int y)
        {
            for (int i = 0; i < tagers.Count; i++)
            {
                INormTager tag = tagers[i];
                if (tag.X == x && tag.Y == y)
                {
                    return tag;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search by COLNAME with ordinal string equality; the first match wins when names
        /// repeat.
        /// </summary>
        public static INormTager GetTager(List<INormTager> tagers, string ColName)
        {
            for (int i = 0; i < tagers.Count; i++)
            {
                INormTager tag = tagers[i];
                if (tag.COLNAME == ColName)
                {
                    return tag;
                }
            }
            return null;
        }


        public static string[] GetRPTTables(SheetView sheet)
        {
            TagerStruct[] tableNameTagers = cellUtility.GetSheeTagItems(sheet, "@TABLENAME");
            if (tableNameTagers.Length == 0)
            {
                return new string[] { };
            }
            string tables = tableNameTagers[0].Content;
            if (string.IsNullOrEmpty(tables))
            {
                return new string[] { };
            }
            string[] tableNames = Spliter.SplitString(tables, ";");
            return tableNames;
        }

        /// <summary>
        /// Reads the sheet-level TREENAME tag, returning "" when absent.
        /// </summary>
        public static string GetRPTTreeName(SheetView sheet)
        {
            TagerStruct tager = cellUtility.GetSheetTagItem(sheet, -1, -1, "TREENAME");
            string treeName = "";
            if (!string.IsNullOrEmpty(tager.Content))
            {
                treeName = tager.Content;
            }
            return treeName;
        }

        public static bool HaveRPTNormColumn(SheetView sheet, int x, int y)
        {
            string tagerString = cellUtility.GetSheetTagItem(sheet, x, y, "@NORMCOLUMN").Content;

            if (string.IsNullOrEmpty(tagerString))
            {
                return false;
            }

            return true;
        }

        public static bool HaveRPTSaveNormColumn(SheetView sheet, int x, int y)
        {
            string tagerString = cellUtility.GetSheetTagItem(sheet, x, y, "@SAVERPTCOL").Content;
            if (string.IsNullOrEmpty(tagerString))
            {
                return false;
            }
            return true;
        }

        public static bool HaveRPTSaveRelation(SheetView sheet, int x, int y)
        {
            string tagerString = cellUtility.GetSheetTagItem(sheet, x, y, "@RPTRELATION").Content;
            if (string.IsNullOrEmpty(tagerString))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like GetNormColumns but builds RPTTager objects and never reindexes, whatever the
        /// view type.
        /// </summary>
        public static List<IRPTTager> GetRPTNormColumns(SheetView sheet)
        {
            TagerStruct[] tagerStrs = cellUtility.GetSheeTagItems(sheet, "@NORMCOLUMN");

            List<IRPTTager> tagers = new List<IRPTTager>();

            for (int i = 0; i < tagerStrs.Length; i++)
            {
                if (string.IsNullOrEmpty(tagerStrs[i].Content))
                {
                    continue;
                }

                string tagerString = tagerStrs[i].Content;
                IRPTTager tager = new RPTTager();
                tager.Deserialize(tagerString);
                tager.X = tagerStrs[i].X;
                tager.Y = tagerStrs[i].Y;
                if (!tagers.Contains(tager))
                {
                    tagers.Add(tager);
                }

            }
            return tagers;

        }
        public static List<IRPTTager> GetRPTSaveNormColumns(SheetView sheet)
        {
            TagerStruct[] tagerStrs = cellUtility.GetSheeTagItems(sheet, "@SAVERPTCOL");
            List<IRPTTager> tagers = new List<IRPTTager>();
            for (int i = 0; i < tagerStrs.Length; i++)
            {
                if (string.IsNullOrEmpty(tagerStrs[i].Content))
                {
                    continue;
                }
                string tagerString = tagerStrs[i].Content;
                IRPTTager tager = new RPTTager();
                tager.Deserialize(tagerString);
                tager.X = tagerStrs[i].X;
                tager.Y = tagerStrs[i].Y;
                if (!tagers.Contains(tager))
                {
                    tagers.Add(tager);
                } 
            }
            return tagers;
        }

        public static TagerStruct[] GetRPTSaveStructs(SheetView sheet)
        {
            TagerStruct[] tagerStrs = cellUtility.GetSheeTagItems(sheet, "@SAVERPTCOL");
            return tagerStrs;
        }

        public static Dictionary<IRPTTager, IRPTTager> GetRPTSaveRelations(SheetView sheet)
        {
            TagerStruct[] tagerStrs = cellUtility.GetSheeTagItems(sheet, "@RPTRELATION");
            Dictionary<IRPTTager, IRPTTager> relations = new Dictionary<IRPTTager, IRPTTager>();
            for (int i = 0; i < tagerStrs.Length; i++)
            {
                if (string.IsNullOrEmpty(tagerStrs[i].Content))
                {
                    continue;
                }
                int x = tagerStrs[i].X;
                int y = tagerStrs[i].Y;
                IRPTTager saveTager = GetRPTSaveTager(sheet, x, y);
                IRPTTager tager = GetRPTTager(sheet, x, y);
                if (!relations.ContainsKey(saveTager))
                {
                    relations.Add(saveTager, tager);
                }
            }
            return relations;
        }

        public static List<IRPTTager> GetRPTColTagers(SheetView sheet)
        { 
            List<IRPTTager> tagers=new List<IRPTTager>(); 
            List<IRPTTager> allTagers=GetRPTNormColumns(sheet);
            for (int i = 0; i < allTagers.Count; i++)
            {
                if (allTagers[i].TypeFlag == "@COLUMN")
                {
                    tagers.Add(allTagers[i]);
                }
            }
            return tagers;
        }

        public static List<IRPTTager> GetRPTGlobalFieldTagers(SheetView sheet)
        {
            List<IRPTTager> tagers = new List<IRPTTager>();
            List<IRPTTager> allTagers = GetRPTNormColumns(sheet);
            for (int i = 0; i < allTagers.Count; i++)
            {
                if (allTagers[i].TypeFlag == "@GLOBLEFIELD")
                {
                    tagers.Add(allTagers[i]);
                }
            }
            return tagers;
        }

        public static List<IRPTTager> GetRPTSysTagers(SheetView sheet)
        {
            List<IRPTTager> tagers = new List<IRPTTager>();
            List<IRPTTager> allTagers = GetRPTNormColumns(sheet);
            for (int i = 0; i < allTagers.Count; i++)
            {
                if (allTagers[i].TypeFlag != "@COLUMN")
                {
                    tagers.Add(allTagers[i]);
                }
            }
            return tagers;
        }

        public static TagerStruct[] GetRPTNormColumnStructs(SheetView sheet)
        {
            TagerStruct[] tagerStrs = cellUtility.GetSheeTagItems(sheet, "@NORMCOLUMN");
            return tagerStrs;
        }

        public static TagerStruct[] GetRPTRelationStructs(SheetView sheet)
        {
            TagerStruct[] tagerStrs = cellUtility.GetSheeTagItems(sheet, "@RPTRELATION");
            return tagerStrs;
        }

        public static IRPTTager GetRPTTager(SheetView sheet, int x, int y)
        {
            TagerStruct tager= cellUtility.GetSheetTagItem(sheet, x, y, "@NORMCOLUMN");
            if (string.IsNullOrEmpty(tager.Content))
            { 
                return null;
            }
            IRPTTager rptTager = new RPTTager();
            rptTager.Deserialize(tager.Content);
            return rptTager;
        }

        public static IRPTTager GetRPTSaveTager(SheetView sheet, int x, int y)
        {
            TagerStruct tager = cellUtility.GetSheetTagItem(sheet, x, y, "@SAVERPTCOL");
            if (string.IsNullOrEmpty(tager.Content))
            {
                return null;
            }
            IRPTTager rptTager = new RPTTager();
            rptTager.Deserialize(tager.Content);
            return rptTager;
        }

        public static IRPTTager GetRPTColumnTager(SheetView sheet, int x, int y)
        {
            TagerStruct tager = cellUtility.GetSheetTagItem(sheet, x, y, "@NORMCOLUMN");
            if (string.IsNullOrEmpty(tager.Content))
            {
                return null;
            }
            IRPTTager rptTager = new RPTTager();
            rptTager.Deserialize(tager.Content);
            if (rptTager.TypeFlag == "@COLUMN")
            {
                return rptTager;
            }
            return null;
        }

        public static List<IRPTTager> GetRPTTager(SheetView sheet,string ColExp)
        {
            List<IRPTTager> rptTagers = new List<IRPTTager>();
            List<IRPTTager> tagers = GetRPTNormColumns(sheet);
            for(int i=0;i<tagers.Count;i++)
            {
                if (tagers[i].TypeFlag == "@COLUMN")
                {
                    if (tagers[i].Content.Trim().ToUpper() == ColExp.Trim().ToUpper())
                    { 
                        rptTagers.Add(tagers[i]);
                    }
                }
            }
            return rptTagers;
        }
        public static List<IRPTTager> GetRPTSaveTager(SheetView sheet, string ColExp)
        {
            List<IRPTTager> rptTagers = new List<IRPTTager>();
            List<IRPTTager> tagers = GetRPTSaveNormColumns(sheet);
            for (int i = 0; i < tagers.Count; i++)
            {
                if (tagers[i].TypeFlag == "@COLUMN")
                {
                    if (tagers[i].Content.Trim().ToUpper() == ColExp.Trim().ToUpper())
                    {
                        rptTagers.Add(tagers[i]);
                    }
                }
            }
            return rptTagers;
        }

        /// <summary>
        /// Returns tagers whose TypeFlag equals the given flag exactly, for any flag.
        /// </summary>
        public static List<IRPTTager> GetRPTTagerByTypeFlag(SheetView sheet, string TypeFlag)
        {
            List<IRPTTager> rptTagers = new List<IRPTTager>();
            List<IRPTTager> tagers = GetRPTNormColumns(sheet);
            for (int i = 0; i < tagers.Count; i++)
            {
                if (tagers[i].TypeFlag == TypeFlag )
                {
                     rptTagers.Add(tagers[i]); 
                }
            }
            return rptTagers;
        }

        public static List<string> GetRPTUsedTables(SheetView sheet)
        { 
            List<IRPTTager> tagers=GetRPTColTagers(sheet);
            List<string> rptTables = new List<string>();
            for (int i = 0; i < tagers.Count; i++)
            {
                IRPTTager tager = tagers[i];
                string content = tager.Content;
                string[] contents = Spliter.SplitString(content, ".");
                string table = contents[0];
                string col = contents[1];
                if (!rptTables.Contains(table))
                {
                    rptTables.Add(table);
                }
            }
            return rptTables;
        }

        public static bool IsOntToOne(SheetView sheet)
        {
            bool isOneToOne = false;
            TagerStruct tager = cellUtility.GetSheetTagItem(sheet, -1, -1, "@ONETOONE");
            if (!string.IsNullOrEmpty(tager.Content))
            {
                isOneToOne = bool.Parse(tager.Content);
            }
            return isOneToOne; 
        }

       


        /// <summary>
        /// Returns the Owner of the last entry in ContainingViews. A sheet in no view (index -1) or
        /// a null sheet ends in the catch and returns null.
        /// </summary>
        public static FpSpread GetFPSpread(SheetView sheet)
        {
            try
            {
                int index = sheet.ContainingViews.Length;
                FpSpread sheet1 = sheet.ContainingViews[index - 1].Owner;
                return sheet1;
            }
            catch { return null; }
        }

        /// <summary>
        /// Reacts to a SheetSet property change, ignoring it unless the control is an
        /// INormContainer and the value is a SheetSet with entries. If every entry has an empty
        /// SheetID, the control's child controls are cleared; otherwise ids, descriptions and the
        /// container's CrossFormulars go to LoadSheets.
        /// </summary>
        public static void ReSetSheets(SheetSetArgs e,bool DesignerTime)
        {
            if (e.Control == null)
            {
                return;
            }

            if(!(e.Control is INormContainer))
            {
                return;
            }

            if (!(e.PropertyValue is SheetSet))
            {
                return;
            }

            SheetSet setting=e.PropertyValue as SheetSet;

            // An empty Sheets array returns here, before the clear below, so the control keeps its
            // current content, unlike a non-empty array holding only blank ids.
            if (e.PropertyValue == null || setting.Sheets == null || setting.Sheets.Length==0)
            {
                return;
            }

            string[] descriptions;

            string[] sheetIDS=GetSheetIDSByTager(setting,out descriptions);

            if (sheetIDS.Length == 0)
            {
                // Reached only when entries exist but all have blank ids, and it removes every
                // child control of the container.
                e.Control.Controls.Clear();
                return;
            }
            
            INormContainer container = e.Control as INormContainer;
            LoadSheets(e.Control, sheetIDS, descriptions, container.CrossFormulars, DesignerTime);

   
        }


        /// <summary>
        /// Follows the same checks and flow as the other overload, passing RptTableName on to
        /// LoadSheets.
        /// </summary>
        public static void ReSetSheets(SheetSetArgs e, bool DesignerTime, string RptTableName)
        {
            if (e.Control == null)
            {
                return;
            }

            if (!(e.Control is INormContainer))
            {
                return;
            }

            if (!(e.PropertyValue is SheetSet))
            {
                return;
            }

            SheetSet setting = e.PropertyValue as SheetSet;

            if (e.PropertyValue == null || setting.Sheets == null || setting.Sheets.Length == 0)
            {
                return;
            }

            string[] descriptions;

            string[] sheetIDS = GetSheetIDSByTager(setting, out descriptions);

            if (sheetIDS.Length == 0)
            {
                e.Control.Controls.Clear();
                return;
            }

            INormContainer container = e.Control as INormContainer;
            LoadSheets(e.Control, sheetIDS, descriptions, container.CrossFormulars, DesignerTime,RptTableName); 
        }
    }
}
