/*
 * Describes one band of a spreadsheet report (table header, page header, sum, detail, page footer
 * or table footer) laid over rows of a FarPoint SheetView, and fills that band from the database.
 * Cells are bound to source columns through ColumnCollection. TableCollection and
 * RelationCollection give the tables and joins, and the row, column and cell condition tables plus
 * WholeCondition and RunTimeCondition give the filters. SqlValue turns these into one SELECT,
 * ReturnTable runs it through Agent.CallService, and SetCellValue writes the result into cells,
 * copying the detail block once per record and then running the extra queries kept in
 * SuperActionCollection. Results stay cached in tbl and ValueRow until Refresh or Init clears
 * them, so binding or condition edits take effect on the next fill.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using System.Xml.Serialization;
using System.Xml.Schema;
using System.IO;

using FarPoint.Win.Spread;

using Cyroto.Bases;
using Cyroto.Common.Encoder;

using Cyroto.Common.ContextCache;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// Serializable, together with the XmlIgnore marks on sheet, HitTxt and the dialog, keeps the
    /// sheet and UI links out of a saved layout; what is kept is the band position, size, style and
    /// the definition tables. Row positions exist in two forms: absolute sheet indexes and 1-based
    /// band rows (RRowIndex), converted by GetRRow and GetRow.
    /// </summary>
    [System.Serializable]
    public class rptItem
    {
        #region 定义属性
        /// <summary>
        /// 1-based sheet row where the band starts: ShowItem inserts from index FromRow-1, and
        /// GetRRow and GetRow use FromRow-2 as the offset between 0-based sheet indexes and 1-based
        /// band rows.
        /// </summary>
        int _FromRow;
        public int FromRow
        {
            get
            {
                return _FromRow;
            }
            set
            {
                _FromRow = value;
            }
        }
        /// <summary>
        /// Last 1-based row of the band, or 0 when hidden because GetRowCount is then 0; e.g.
        /// FromRow 5 with 3 rows gives 7, so ShowItem fills indexes 4 to 6.
        /// </summary>
        int ToRow
        {
            get{
                if (Visible)
                    return FromRow + GetRowCount() - 1;
                else
                    return 0;
            }
        }
        /// <summary>
        /// Note text put on every cell of the band so the designer can see which band a cell
        /// belongs to; an unknown style gives an empty note.
        /// </summary>
        [XmlIgnore]
        public string HitTxt
        {
            get
            {
                switch (Style)
                {
                    case ItemStyle.TableHeader:
                        return "表头";
                    case ItemStyle.PageHeader:
                        return "页头";
                    case ItemStyle.Sum:
                        return "统计";
                    case ItemStyle.Detail:
                        return "明细";
                    case ItemStyle.PageFooter:
                        return "页尾";
                    case ItemStyle.TableFooter:
                        return "表尾";
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Back color painted on the band's rows by ShowItem; header and footer pairs share a
        /// color, so only the note text tells them apart.
        /// </summary>
        public Color Color
        {
            get
            {
                switch (Style)
                {
                    case ItemStyle.TableHeader:
                        return Color.LightGoldenrodYellow;
                    case ItemStyle.PageHeader:
                        return Color.Silver;
                    case ItemStyle.Sum:
                        return Color.LightSteelBlue;
                    case ItemStyle.Detail:
                        return Color.White;
                    case ItemStyle.PageFooter:
                        return Color.Silver;
                    case ItemStyle.TableFooter:
                        return Color.LightGoldenrodYellow;
                    default:
                        return Color.White;
                }
            }
        }

        /// <summary>
        /// Rows the band takes when visible: 3 for a new band, 10 for a Sum band, then changed by
        /// AddRow, DeleteRow, IncreamentRow and Refresh.
        /// </summary>
        int _RowCount = 3;
        bool _Visible = false;
        ItemStyle _Style;

        /// <summary>
        /// Sheet every cell operation goes through; SetSuperActionValue reassigns it while filling
        /// sheets supplied by event handlers and sets it back afterwards.
        /// </summary>
        [XmlIgnore]
        public FarPoint.Win.Spread.SheetView sheet
        {
            get
            {
                return _sheet;
            }
            set
            {
                _sheet = value;
            }
        }


        /// <summary>
        /// The condition dialog lives in RunObj.CurObj rather than in a field of this instance, so
        /// every band shares one open dialog; GetCondition creates it on demand and drops it when
        /// the user closes it.
        /// </summary>
        [XmlIgnore]
        private Cyroto.Client.BizUI.TreeListEdit.SelectDialog SelectConditionDlg
        {
            get
            {
                return Cyroto.Client.BizUI.TreeListEdit.RunObj.CurObj;
            }
            set
            {
                Cyroto.Client.BizUI.TreeListEdit.RunObj.CurObj = value;
            }
        }
        #endregion

        /// <summary>
        /// Smallest band row among bound cells, or 0 when nothing is bound; RRowIndex is stored as
        /// text, so each value is converted before comparing.
        /// </summary>
        private int MinRowIndex
        {
            get
            {
                if (ColumnCollection == null) return 0;
                DataRow[] rs=ColumnCollection.Select();
                if (rs.Length < 1) return 0;
                int iMin = Convert.ToInt32(rs[0]["RRowIndex"]);
                foreach (DataRow r in rs)
                    iMin = Math.Min(iMin, Convert.ToInt32(r["RRowIndex"]));
                return iMin;
            }
        }
        private int MaxRowIndex
        {
            get
            {
                if (ColumnCollection == null) return 0;
                DataRow[] rs=ColumnCollection.Select();
                if (rs.Length < 1) return 0;
                int iMax = Convert.ToInt32(rs[0]["RRowIndex"]);
                foreach (DataRow r in rs)
                    iMax = Math.Max(iMax, Convert.ToInt32(r["RRowIndex"]));
                return iMax;
            }
        }
        /// <summary>
        /// Rows one detail record spans, from the highest to the lowest bound band row: bindings in
        /// band rows 2 and 3 give 3 - 2 + 1 = 2, and with no bindings both ends are 0 and the step
        /// is 1.
        /// </summary>
        private int IncreateStep
        {
            get
            {
                return MaxRowIndex - MinRowIndex + 1;
            }
        }

        public int RowCount
        {
            get
            {
                return _RowCount;
            }
            set
            {
                _RowCount = value;
            }
        }
        /// <summary>
        /// Rows the band actually occupies; ToRow, and through it ShowItem, relies on this being 0
        /// while the band is hidden.
        /// </summary>
        public int GetRowCount()
        {
            if (!Visible)
                return 0;
            return RowCount;
        }
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
            }
        }
        public ItemStyle Style
        {
            get
            {
                return _Style;
            }
            set
            {
                _Style = value;
            }
        }

        string _RunTimeCondition;
        /// <summary>
        /// Filter set at run time; SqlValue and SetSuperActionValue AND it into every query of the
        /// band.
        /// </summary>
        public string RunTimeCondition
        {
            get
            {
                return _RunTimeCondition;
            }
            set
            {
                _RunTimeCondition = value;
                // Conversion only happens for visible bands, so a hidden band keeps the text
                // exactly as given.
                if (!Visible) return;
                string s = _RunTimeCondition;
                // Text already holding " in (Select " came out of an earlier ConvertCondition;
                // leaving it alone keeps repeated assignments from wrapping it again.
                if (s.IndexOf(" in (Select ") > -1)
                    return;
                // ConvertCondition turns parts on tables outside TableCollection into subqueries
                // on a related output table; its result replaces the stored text only when every
                // part found a relation and something is left, otherwise the text as given stays.
                bool b = ConvertCondition(ref s);
                if (b & s.Trim() != "")
                {
                    _RunTimeCondition = s;
                }

            }
        }

        /// <summary>
        /// The dataset, not the table, is the public surface of the super actions;
        /// SuperActionCollection always reads its first table.
        /// </summary>
        public System.Data.DataSet SuperActionDataSet
        {
            get
            {
                return _SuperActionDataSet;
            }
            set
            {
                _SuperActionDataSet = value;
            }
        }
        /// <summary>
        /// Adds an empty table when the dataset has none, such as after a layout is loaded without
        /// one, so Tables[0] can always be indexed.
        /// </summary>
        private System.Data.DataTable SuperActionCollection
        {
            get
            {
                if (SuperActionDataSet.Tables.Count < 1)
                {
                    SuperActionDataSet.Tables.Add(new DataTable("SuperActionCollection"));
                }
                return SuperActionDataSet.Tables[0];
            }
        }

        System.Data.DataSet _SuperActionDataSet=new DataSet("SuperActionDS");
        System.Data.DataTable _SuperActionCollection=new DataTable("SuperActionCollection");

        /// <summary>
        /// Source tables of the band, one row per table, with bMaster 1 on the first one added;
        /// SqlValue puts that master first in the FROM clause.
        /// </summary>
        System.Data.DataTable _TableCollection = new DataTable("TableCollection");
        public System.Data.DataTable TableCollection
        {
            get
            {
                return _TableCollection;
            }
            set
            {
                _TableCollection = value;
            }
        }
        System.Data.DataTable _ColumnCollection = new DataTable("ColumnCollection");
        public System.Data.DataTable ColumnCollection
        {
            get
            {
                return _ColumnCollection;
            }
            set
            {
                _ColumnCollection = value;
            }
        }

        /// <summary>
        /// Join pairs FirstTableName.FirstFieldName = SecondTableName.SecondFieldName from which
        /// SqlValue builds the LEFT JOIN chain.
        /// </summary>
        System.Data.DataTable _RelationCollection = new DataTable("RelationCollection");
        public System.Data.DataTable RelationCollection
        {
            get
            {
                return _RelationCollection;
            }
            set
            {
                _RelationCollection = value;
            }
        }

        /// <summary>
        /// Filter per band row, keyed by the 1-based band row, with the dialog XML that rebuilds
        /// it; only Sum bands apply row, column and cell conditions, each to the subqueries of the
        /// cells it matches.
        /// </summary>
        System.Data.DataTable _RowCondition = new DataTable("RowCondition");
        public System.Data.DataTable RowCondition
        {
            get
            {
                return _RowCondition;
            }
            set
            {
                _RowCondition = value;
            }
        }

        /// <summary>
        /// Filter per column, keyed by the sheet column index, since the band does not offset
        /// columns.
        /// </summary>
        System.Data.DataTable _ColCondition = new DataTable("ColCondition");
        public System.Data.DataTable ColCondition
        {
            get
            {
                return _ColCondition;
            }
            set
            {
                _ColCondition = value;
            }
        }

        /// <summary>
        /// Filter per cell, keyed by the band-relative cell name that GetRCell produces.
        /// </summary>
        System.Data.DataTable _CellCondition = new DataTable("CellCondition");
        public System.Data.DataTable CellCondition
        {
            get
            {
                return _CellCondition;
            }
            set
            {
                _CellCondition = value;
            }
        }

        string _OrderByCondition;
        /// <summary>
        /// Appended as ORDER BY to non-Sum queries only.
        /// </summary>
        public string OrderByCondition
        {
            get
            {
                return _OrderByCondition;
            }
            set
            {
                _OrderByCondition = value;
            }
        }

        string _WholeCondition;
        /// <summary>
        /// Filter for the whole band, put first in the WHERE clause; the setter converts it like
        /// RunTimeCondition, but reads the text before the visibility check.
        /// </summary>
        public string WholeCondition
        {
            get
            {
                return _WholeCondition;
            }
            set
            {
                _WholeCondition = value;
                string s = _WholeCondition;
                if (!Visible) return;
                if (s.IndexOf(" in (Select ") > -1)
                    return;
                bool b = ConvertCondition(ref s);
                if (b & s.Trim() != "")
                {
                    _WholeCondition = s;
                }

            }
        }

        /// <summary>
        /// Scratch copies filled by SqlValue; GetFromSql, GetJoin and GetExistTbl delete rows from
        /// them as joins are written, so each relation and each table is used once per query while
        /// the definition tables stay intact.
        /// </summary>
        System.Data.DataTable tmp_TableCollection;
        System.Data.DataTable tmp_RelationCollection;

        /// <summary>
        /// SetCellValue reads this flag on clsReport._TableHeader to choose which
        /// SetSuperActionValue overload runs.
        /// </summary>
        public bool isChapter = false;
        /// <summary>
        /// Wait state of GetCondition: 0 while waiting, 1 after the dialog's OK, -1 after the
        /// dialog closes.
        /// </summary>
        int ClickOK = 0;

        /// <summary>
        /// Wraps the field in the database function dbo.ReferTo when BizCommon.HasRefer reports a
        /// reference for the column, e.g. table Emp, column Dept, field Emp.Dept gives
        /// dbo.ReferTo('Emp','Dept',Emp.Dept); otherwise the field is used bare.
        /// </summary>
        private string GetRefer(string TableName, string ColName, string Field)
        {
            string s = "";
            if (!BizCommon.HasRefer(TableName, ColName))
                s = Field;
            else
            {
                s = " dbo.ReferTo('" + TableName + "','" + ColName + "'," + Field + ")";
            }
            return s;
        }

        /// <summary>
        /// Builds the band's SELECT, or null when nothing is bound. A Sum band gets one scalar
        /// subquery per bound cell, each with its own WHERE; other bands get one flat SELECT over
        /// the joined tables with WHERE, GROUP BY and ORDER BY. Reading it, also through
        /// SQLForDebug, refills the scratch join tables.
        /// </summary>
        private string SqlValue
        {
            get
            {
                if (ColumnCollection == null) return null;
                if (ColumnCollection.Rows.Count < 1) return null;
                if (Style == ItemStyle.Sum)
                {
                    #region
                    string rType="";
                    #region
                    string Sql = "Select ";
                    for (int i = 0; i < ColumnCollection.Rows.Count; i++)
                    {
                        string subFields = "";
                        // Starting from 1=1 lets each filter below be added as " and (...)"
                        // without tracking whether one came before; cell, row and column
                        // conditions are matched by the cell's relative name, band row and band
                        // column.
                        string WhereBaseSql = " where 1=1 ";
                        // ColName holds "Table.Col"; the part after the first dot is the bare
                        // column that GetRefer asks about, and a name without a dot is kept whole
                        // because IndexOf gives -1.
                        rType = ColumnCollection.Rows[i]["ColName"].ToString();
                        rType = rType.Substring(rType.IndexOf(".") + 1);
                        // Cells with no CalType, row-number cells and @TBLCOL cells get no
                        // subquery in a Sum band.
                        if (ColumnCollection.Rows[i]["CalType"] == System.DBNull.Value
                            || ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "")
                            continue;

                        if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "RowNo")
                            continue;
                        if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "@TBLCOL")
                            continue;

                        //单元格条件
                        DataRow[] r = CellCondition.Select("CellName='" + ColumnCollection.Rows[i]["RCellName"].ToString() + "'");
                        if (r.Length > 0)
                            WhereBaseSql = WhereBaseSql + " and (" + r[0]["Condition"].ToString() + ")";
                        //行条件
                        r = RowCondition.Select("RowIndex='" + ColumnCollection.Rows[i]["RRowIndex"].ToString() + "'");
                        if (r.Length > 0)
                            WhereBaseSql = WhereBaseSql + " and (" + r[0]["Condition"].ToString() + ")";
                        //列条件
                        r = ColCondition.Select("ColIndex='" + ColumnCollection.Rows[i]["RColIndex"].ToString() + "'");
                        if (r.Length > 0)
                            WhereBaseSql = WhereBaseSql + " and (" + r[0]["Condition"].ToString() + ")";
                        //整体条件
                        if (!string.IsNullOrEmpty(WholeCondition))
                            WhereBaseSql = WhereBaseSql + " and (" + WholeCondition + ")";

                        //运行时条件
                        if (!string.IsNullOrEmpty(RunTimeCondition))
                            WhereBaseSql = WhereBaseSql + " and (" + RunTimeCondition + ")";

                        // @NOREF and @PKEY select the raw column; any other CalType is written as
                        // an SQL function around the field, e.g. CalType Sum on Emp.Salary gives
                        // (Select Sum(Emp.Salary) from Emp where 1=1 and (...)) as Field0. Each
                        // subquery reads only the binding's own table.
                        if (ColumnCollection.Rows[i]["CalType"].ToString() == "@NOREF"
                        || ColumnCollection.Rows[i]["CalType"].ToString() == "@PKEY")
                        {
                            subFields = " (Select " + ColumnCollection.Rows[i]["ColName"].ToString()
                            + " from " + ColumnCollection.Rows[i]["TableName"].ToString()
                            + WhereBaseSql
                            + ") as " + ColumnCollection.Rows[i]["Alias"].ToString()
                            + ",";
                        }
                        else
                        {
                            subFields = " (Select " + ColumnCollection.Rows[i]["CalType"].ToString() + "("
                                + GetRefer(ColumnCollection.Rows[i]["TableName"].ToString(), rType, ColumnCollection.Rows[i]["ColName"].ToString())
                                + ") from " + ColumnCollection.Rows[i]["TableName"].ToString()
                                + WhereBaseSql
                                + ") as " + ColumnCollection.Rows[i]["Alias"].ToString()
                                + ",";
                        }


                        Sql = Sql + subFields;
                    }
                    // Drops the comma left after the last subquery.
                    Sql = Sql.Substring(0, Sql.Length - 1);
                    return Sql;
                    #endregion
                    #endregion
                }
                else
                {
                    #region
                    // Plain and @NOREF/@PKEY columns are collected into ByFieldName, which becomes
                    // the GROUP BY list only when at least one function column sets bSum.
                    bool bSum = false;
                    string ByFieldName = "";
                    string rType = "";
                    string Sql = "Select ";
                    for (int i = 0; i < ColumnCollection.Rows.Count; i++)
                    {
                        rType = ColumnCollection.Rows[i]["ColName"].ToString();
                        rType = rType.Substring(rType.IndexOf(".") + 1);
                        if (ColumnCollection.Rows[i]["CalType"] == System.DBNull.Value
                            || ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "")
                        {
                            // A column without CalType is selected through GetRefer under its
                            // alias and also joins the grouping list.
                            Sql = Sql + GetRefer(ColumnCollection.Rows[i]["TableName"].ToString(), rType, ColumnCollection.Rows[i]["ColName"].ToString())
                            + " as " + ColumnCollection.Rows[i]["Alias"].ToString()
                            + ",";
                            ByFieldName += ColumnCollection.Rows[i]["ColName"].ToString() + ",";
                            continue;
                        }
                        if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "RowNo")
                            continue;
                        if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "@TBLCOL")
                            continue;

                        if (ColumnCollection.Rows[i]["CalType"].ToString() == "@NOREF"
                            || ColumnCollection.Rows[i]["CalType"].ToString() == "@PKEY")
                        {
                            Sql = Sql + ColumnCollection.Rows[i]["ColName"].ToString()
                            + " as " + ColumnCollection.Rows[i]["Alias"].ToString()
                            + ",";
                            ByFieldName += ColumnCollection.Rows[i]["ColName"].ToString() + ",";
                        }
                        else
                        {
                            Sql = Sql + ColumnCollection.Rows[i]["CalType"].ToString() + "("
                                + GetRefer(ColumnCollection.Rows[i]["TableName"].ToString(), rType, ColumnCollection.Rows[i]["ColName"].ToString())
                                + ") as "
                                + ColumnCollection.Rows[i]["Alias"].ToString()
                                + ",";

                            bSum = true;
                        }
                    }
                    if (!string.IsNullOrEmpty(ByFieldName))
                        ByFieldName = ByFieldName.Substring(0, ByFieldName.Length - 1);
                    // Cuts the trailing comma of the select list and starts the FROM clause.
                    Sql = Sql.Substring(0, Sql.Length - 1) + " from ";

                    #region
                    // Clone copies only the schema, so rows are copied one by one; the join loop
                    // consumes these copies instead of the definition tables.
                    tmp_TableCollection = TableCollection.Clone();
                    tmp_TableCollection.Rows.Clear();
                    for (int i = 0; i < TableCollection.Rows.Count; i++)
                    {
                        DataRow drnew = tmp_TableCollection.NewRow();
                        for (int j = 0; j < TableCollection.Columns.Count; j++)
                        {
                            drnew[j] = TableCollection.Rows[i][j];
                        }
                        tmp_TableCollection.Rows.Add(drnew);
                    }
                    tmp_RelationCollection = RelationCollection.Clone();
                    tmp_RelationCollection.Rows.Clear();
                    for (int i = 0; i < RelationCollection.Rows.Count; i++)
                    {
                        DataRow drnew = tmp_RelationCollection.NewRow();
                        for (int j = 0; j < RelationCollection.Columns.Count; j++)
                        {
                            drnew[j] = RelationCollection.Rows[i][j];
                        }
                        tmp_RelationCollection.Rows.Add(drnew);
                    }
                    //按选定的源表先取出一个主表
                    DataRow[] jRow = TableCollection.Select("", "bMaster Desc");
                    int jCursor = 0;
                    string sReturn = jRow[jCursor]["TableName"].ToString();
                    //去除表名集合里面的主表
                    tmp_TableCollection.Select("TableName='" + sReturn + "'")[0].Delete();
                    // Walks the tables in the same order: GetFromSql finds a partner through an
                    // unused relation, GetJoin writes and deletes that relation, and GetExistTbl
                    // picks whichever of the pair is not yet in FROM. Example: master Emp and
                    // relation Emp.DeptId=Dept.Id give "Emp Left Join Dept On Emp.DeptId=Dept.Id",
                    // after which no relation is left and the loop stops.
                    while (true)
                    {
                        if (jCursor > jRow.Length - 1) break;
                        string tname = jRow[jCursor]["TableName"].ToString();
                        string ftname = GetFromSql(tname);
                        if (ftname == "")
                        {
                            jCursor++;
                            continue;
                        }
                        string strJoinRefer = GetJoin(tname, ftname);
                        sReturn = sReturn + " Left Join " + GetExistTbl(ftname, tname) + strJoinRefer;
                        if (tmp_TableCollection.Select("TableName='" + GetExistTbl(ftname, tname) + "'").Length > 0)
                            tmp_TableCollection.Select("TableName='" + GetExistTbl(ftname, tname) + "'")[0].Delete();
                        // The cursor advances after one join per table; once the scratch relations
                        // run out, nothing more can be joined, so the loop ends early.
                        jCursor++;
                        if (tmp_RelationCollection.Rows.Count < 1) break;
                    }
                    Sql += sReturn;
                    #endregion

                    #region where条件
                    // WholeCondition opens the WHERE clause and RunTimeCondition is added with
                    // AND, or opens it when there is no whole condition.
                    bool b = false;
                    if (WholeCondition != null)
                    {
                        if (WholeCondition != "")
                        {
                            Sql = Sql + " where " + WholeCondition;
                            b = true;
                        }
                    }
                    if (RunTimeCondition != null)
                    {
                        if (RunTimeCondition != "")
                        {
                            if (b)
                            {
                                Sql = Sql + " and " + RunTimeCondition;
                            }
                            else
                            {
                                Sql = Sql + " where " + RunTimeCondition;
                            }
                        }
                    }
                    #endregion

                    #region 分组
                    // GROUP BY lists the ColName values, not the ReferTo expressions written in
                    // the select list.
                    if (bSum)
                        Sql = Sql + " Group by " + ByFieldName;
                    #endregion

                    #region 排序
                    if (!string.IsNullOrEmpty(OrderByCondition))
                        Sql = Sql + " Order by " + OrderByCondition;
                    #endregion
                    return Sql;
                    #endregion
                }
            }
        }
        #region 得到表格数据
        /// <summary>
        /// Runs SqlValue through the service method GetDataTable; null or empty SQL, or a result
        /// that is not a DataTable, gives null, which SetCellValue treats as nothing to show.
        /// </summary>
        private DataTable ReturnTable
        {
            get
            {
                string TransSql = SqlValue;
                if (TransSql == null) return null;
                if (TransSql == "") return null;
                DataTable tblReturn;
                tblReturn = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", TransSql) as DataTable;
                return tblReturn;
            }
        }
        #endregion
        /// <summary>
        /// Raised by SetSuperActionValue for a single grouped super action; handlers get the result
        /// table and sheet lists by reference and may replace or extend them before the cells are
        /// filled.
        /// </summary>
        public event SuperValueEvent BeforeSetSuperValue;

        #region 初始化定义
        /// <summary>
        /// Index in ValueRow of the record shown by bands other than Detail; moved by First, Next,
        /// Prev and Last.
        /// </summary>
        int RowCursor = 0;
        /// <summary>
        /// Adds an XML column to each condition table; a table that already has one throws on the
        /// duplicate name.
        /// </summary>
        public void TempDebug()
        {
            ColCondition.Columns.Add("XML");
            RowCondition.Columns.Add("XML");
            CellCondition.Columns.Add("XML");
        }

        /// <summary>
        /// Sum bands start with 10 rows instead of 3; InitTable then builds the definition schemas.
        /// </summary>
        public rptItem(ItemStyle in_Style)
        {
            Style = in_Style;
            if (Style == ItemStyle.Sum)
                _RowCount = 10;
            InitTable();
        }

        /// <summary>
        /// A parameterless constructor is what XmlSerializer requires; it runs no InitTable, so the
        /// tables have no columns until properties are assigned.
        /// </summary>
        public rptItem()
        {

        }

        /// <summary>
        /// Does nothing if the state is unchanged. When showing, Visible is set before ShowItem
        /// because ToRow counts rows only while visible; when hiding, the rows are removed first,
        /// using RowCount, and then the flag is cleared.
        /// </summary>
        public void SetVisible(bool in_Visible)
        {
            if (Visible == in_Visible) return;
            if (in_Visible)
            {
                Visible = true;
                ShowItem(true);
            }
            else
            {
                ShowItem(false);
                Visible = false;
            }
        }

        /// <summary>
        /// Showing inserts one row at a time from index FromRow-1, paints it with the band color
        /// and puts the band note on every cell; hiding removes RowCount rows from FromRow-1.
        /// FromRow of other bands is not touched here.
        /// </summary>
        public void ShowItem(bool show)
        {
            if (show)
            {
                for (int i = FromRow - 1; i < ToRow; i++)
                {
                    sheet.Rows.Add(i, 1);
                    sheet.Rows[i].BackColor = Color;
                    sheet.Rows[i].NoteIndicatorColor=Color.White;
                    for (int j = 0; j < sheet.ColumnCount; j++)
                    {
                        sheet.Cells[i, j].Note = HitTxt;
                    }
                }
            }
            else
            {
                sheet.RemoveRows(FromRow-1,RowCount);
            }
        }

        FarPoint.Win.Spread.SheetView _sheet;
        /// <summary>
        /// Only the stored count changes; no sheet rows are inserted.
        /// </summary>
        public void AddRow(int count)
        {
            try
            {
                _RowCount += count;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Refuses only when the count is exactly 1; no sheet rows are removed.
        /// </summary>
        public void DeleteRow(int count)
        {
            if (_RowCount == 1) return;
            _RowCount -= count;
        }

        /// <summary>
        /// Each schema is built only when its table has no columns, so tables loaded with columns
        /// keep them. Columns are untyped, so values such as ColIndex and RRowIndex are compared as
        /// quoted text in Select filters; Para is the exception and holds a super action's
        /// serialized parameter table as bytes.
        /// </summary>
        private void InitTable()
        {
            if (TableCollection.Columns.Count < 1)
            {
                TableCollection.Rows.Clear();
                TableCollection.Columns.Clear();
                TableCollection.Columns.Add("TableName");
                TableCollection.Columns.Add("TableDesc");
                TableCollection.Columns.Add("bMaster");
            }
            if (RelationCollection.Columns.Count < 1)
            {
                RelationCollection.Rows.Clear();
                RelationCollection.Columns.Clear();
                RelationCollection.Columns.Add("FirstTableName");
                RelationCollection.Columns.Add("FirstTableDesc");
                RelationCollection.Columns.Add("FirstFieldName");
                RelationCollection.Columns.Add("FirstFieldDesc");
                RelationCollection.Columns.Add("SecondTableName");
                RelationCollection.Columns.Add("SecondTableDesc");
                RelationCollection.Columns.Add("SecondFieldName");
                RelationCollection.Columns.Add("SecondFieldDesc");
            }
            if (ColumnCollection.Columns.Count < 1)
            {
                ColumnCollection.Rows.Clear();
                ColumnCollection.Columns.Clear();
                ColumnCollection.Columns.Add("CellName");
                ColumnCollection.Columns.Add("TableName");
                ColumnCollection.Columns.Add("TableDesc");
                ColumnCollection.Columns.Add("ColName");
                ColumnCollection.Columns.Add("ColDesc");
                ColumnCollection.Columns.Add("Alias");
                ColumnCollection.Columns.Add("ColIndex");
                ColumnCollection.Columns.Add("RowIndex");
                ColumnCollection.Columns.Add("RCellName");
                ColumnCollection.Columns.Add("RRowIndex");
                ColumnCollection.Columns.Add("RColIndex");
                ColumnCollection.Columns.Add("CalType");
            }
            if (RowCondition.Columns.Count < 1)
            {
                RowCondition.Rows.Clear();
                RowCondition.Columns.Clear();
                RowCondition.Columns.Add("RowIndex");
                RowCondition.Columns.Add("Condition");
                RowCondition.Columns.Add("XML");
            }
            if (ColCondition.Columns.Count < 1)
            {
                ColCondition.Rows.Clear();
                ColCondition.Columns.Clear();
                ColCondition.Columns.Add("ColIndex");
                ColCondition.Columns.Add("Condition");
                ColCondition.Columns.Add("XML");
            }
            if (CellCondition.Columns.Count < 1)
            {
                CellCondition.Rows.Clear();
                CellCondition.Columns.Clear();
                CellCondition.Columns.Add("CellName");
                CellCondition.Columns.Add("Condition");
                CellCondition.Columns.Add("XML");
            }
            // A new table is added to the dataset on every call; SuperActionCollection only ever
            // reads the first one.
            SuperActionDataSet.Tables.Add(new DataTable("SuperActionCollection"));
            if (SuperActionCollection.Columns.Count < 1)
            {
                SuperActionCollection.Rows.Clear();
                SuperActionCollection.Columns.Clear();
                SuperActionCollection.Columns.Add("sSql");
                SuperActionCollection.Columns.Add("BeginCell");
                SuperActionCollection.Columns.Add("RowCount");
                SuperActionCollection.Columns.Add("EndCol");
                SuperActionCollection.Columns.Add("Para", Type.GetType("System.Byte[]"));
                SuperActionCollection.Columns.Add("GroupFieldName");
            }
        }
        #endregion

        #region 取列定义
        /// <summary>
        /// Takes "Table.Col", matching the table part and the full name, because ColName is stored
        /// qualified; a name without a dot fails in Substring and gives null.
        /// </summary>
        public DataRow Get(string in_Field)
        {
            try
            {
                string TableName = in_Field.Substring(0, in_Field.IndexOf("."));
                DataRow[] rs = ColumnCollection.Select("TableName='" + TableName + "' and ColName='" + in_Field + "'");
                if (rs.Length > 0) return rs[0];
                return null;
            }
            catch
            {
                return null;
            }
        }

        public DataRow Get(string tName, string fName)
        {
            try
            {
                DataRow[] rs = ColumnCollection.Select("TableName='" + tName + "' and ColName='" + fName + "'");
                if (rs.Length > 0) return rs[0];
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// in_Row is a sheet index and is turned into a band row before matching, e.g. sheet index
        /// 6 in a band at FromRow 5 is band row 3.
        /// </summary>
        public DataRow Get(int in_Col, int in_Row)
        {
            try
            {
                in_Row = GetRRow(in_Row);
                DataRow[] rs = ColumnCollection.Select("ColIndex='" + in_Col.ToString() + "' and RRowIndex='" + in_Row.ToString() + "'");
                if (rs.Length > 0) return rs[0];
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup from a cell name such as "C7"; an unknown name or any other failure gives
        /// null.
        /// </summary>
        public DataRow get(string CellName)
        {
            try
            {
                int iRow = GetRRow(CellName);
                int iCol = sheet.Cells[CellName].Column.Index;
                DataRow[] rs = ColumnCollection.Select("ColIndex='" + iCol.ToString() + "' and RRowIndex='" + iRow.ToString() + "'");
                if (rs.Length > 0) return rs[0];
                return null;
            }
            catch
            {
                return null;
            }
        }

        public DataTable Get()
        {
            try
            {
                return ColumnCollection;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        #region 表及关系
        /// <summary>
        /// Ignores a table already listed; the first table added becomes the master (bMaster 1),
        /// which SqlValue writes first in FROM.
        /// </summary>
        public void AddRow(string TblName, string TblDesc)
        {
            if (TableCollection.Select("TableName='" + TblName + "'").Length > 0) return;
            DataRow r = TableCollection.NewRow();
            r["TableName"] = TblName;
            r["TableDesc"] = TblDesc;
            if (TableCollection.Rows.Count < 1)
                r["bMaster"] = 1;
            else
                r["bMaster"] = 0;
            TableCollection.Rows.Add(r);
        }

        /// <summary>
        /// With fewer than two tables there is nothing to relate. The dialog is handed the live
        /// tables, and OK clears cached results through Refresh so the next fill uses the new
        /// joins.
        /// </summary>
        public void SetRelation()
        {
            if (TableCollection.Rows.Count < 2) return;
            Cyroto.Client.BizUI.CellDialogs.ElriRo.frmRelation frm = new Cyroto.Client.BizUI.CellDialogs.ElriRo.frmRelation(TableCollection, RelationCollection);
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
                Refresh();
        }

        /// <summary>
        /// Splits one "A.x = B.y" equality at the first "=" and each side at its first ".", then
        /// looks up the descriptions; e.g. "Emp.DeptId = Dept.Id" gives Emp, DeptId, Dept and Id.
        /// Text without "=" or "." throws.
        /// </summary>
        private void AnlyString(string value, ref string LeftTbl, ref string LeftTblDesc, ref string LeftCol, ref string LeftColDesc, ref string RightTbl, ref string RightTblDesc, ref string RightCol, ref string RightColDesc)
        {
            string Left = value.Substring(0, value.IndexOf("=")).Trim();
            string Right = value.Substring(value.IndexOf("=") + 1).Trim();
            LeftTbl = Left.Substring(0, Left.IndexOf(".")).Trim();
            LeftCol = Left.Substring(Left.IndexOf(".") + 1).Trim();
            RightTbl = Right.Substring(0, Right.IndexOf(".")).Trim();
            RightCol = Right.Substring(Right.IndexOf(".") + 1).Trim();
            LeftTblDesc = BizCommon.GetTableDesc(LeftTbl);
            LeftColDesc = BizCommon.GetColDesc(LeftTbl, LeftCol);
            RightTblDesc = BizCommon.GetTableDesc(RightTbl);
            RightColDesc = BizCommon.GetColDesc(RightTbl, RightCol);
        }

        /// <summary>
        /// Reads the table and column from the first word of a comparison, looking inside
        /// parentheses: "Emp.Age &gt; 30" gives Emp and Age, and "Sum(Emp.Age)&gt;30" takes the
        /// table between "(" and "." and the column between "." and ")".
        /// </summary>
        private void AnlyString(string value, ref string LeftTbl, ref string LeftCol)
        {
            string Left = "";
            if (value.IndexOf(" ") < 0)
                Left = value;
            else
                Left = value.Substring(0, value.IndexOf(" ")).Trim();
            if (Left.IndexOf("(") > 0)
                LeftTbl = Left.Substring(Left.IndexOf("(") + 1, Left.IndexOf(".") - Left.IndexOf("(") - 1).Trim();
            else
                LeftTbl = Left.Substring(0, Left.IndexOf(".")).Trim();
            if (Left.IndexOf(")") > 0)
                LeftCol = Left.Substring(Left.IndexOf(".") + 1, Left.IndexOf(")") - Left.IndexOf(".") - 1).Trim();
            else
                LeftCol = Left.Substring(Left.IndexOf(".") + 1).Trim();
        }

        private void AddRelation(string LeftTbl, string LeftTblDesc, string LeftCol, string LeftColDesc, string RightTbl, string RightTblDesc, string RightCol, string RightColDesc)
        {
            DataRow[] rs = RelationCollection.Select("FirstTableName='" + LeftTbl
                + "' and FirstFieldName='" + LeftCol
                + "' and SecondTableName='" + RightTbl
                + "' and SecondFieldName='" + RightCol + "'");
            if (rs.Length > 0) return;
            DataRow r = RelationCollection.NewRow();
            r["FirstTableName"] = LeftTbl;
            r["FirstTableDesc"] = LeftTblDesc;
            r["FirstFieldName"] = LeftCol;
            r["FirstFieldDesc"] = LeftColDesc;
            r["SecondTableName"] = RightTbl;
            r["SecondTableDesc"] = RightTblDesc;
            r["SecondFieldName"] = RightCol;
            r["SecondFieldDesc"] = RightColDesc;
            RelationCollection.Rows.Add(r);
        }

        /// <summary>
        /// Makes sure every source table has at least one relation. For each table without one, the
        /// first other table for which BizCommon.GetTableRelation returns text supplies it. If some
        /// table stays unrelated, or anything throws, the relation dialog opens and false is
        /// returned; fewer than two tables need nothing.
        /// </summary>
        public bool CheckRelation()
        {
            try
            {
                if (TableCollection.Rows.Count < 2) return true;
                bool bAll = true;
                for (int i = 0; i < TableCollection.Rows.Count; i++)
                {
                    string TableName = TableCollection.Rows[i]["TableName"].ToString();
                    DataRow[] rs = RelationCollection.Select("FirstTableName='" + TableName + "' or SecondTableName='" + TableName + "'");
                    if (rs.Length > 0) continue;
                    DataRow[] others = TableCollection.Select("TableName<>'" + TableName + "'");
                    bool bFind = false;
                    for (int j = 0; j < others.Length; j++)
                    {
                        string OtherName = others[j]["TableName"].ToString();
                        string sRelation = BizCommon.GetTableRelation(TableName, OtherName);
                        if (string.IsNullOrEmpty(sRelation))
                            continue;
                        string LeftTbl = "", LeftCol = "", RightTbl = "", RightCol = "";
                        string LeftTblDesc = "", LeftColDesc = "", RightTblDesc = "", RightColDesc = "";
                        // A chained relation (parts joined by " and ") adds each part and both of
                        // its tables through AddRow, so linking tables join TableCollection and,
                        // because the loop rereads Rows.Count, are checked in the same pass; a
                        // plain relation adds only the relation.
                        if (sRelation.IndexOf(" and ") > -1)
                        {
                            string sRest = sRelation.Trim();
                            while (sRest != "")
                            {
                                string sItem = "";
                                if (sRest.IndexOf(" and ") > -1)
                                {
                                    sItem = sRest.Substring(0, sRest.IndexOf(" and ")).Trim();
                                    sRest = sRest.Substring(sRest.IndexOf(" and ") + 5).Trim();
                                }
                                else
                                {
                                    sItem = sRest;
                                    sRest = "";
                                }
                                LeftTbl = ""; LeftCol = ""; RightTbl = ""; RightCol = "";
                                LeftTblDesc = ""; LeftColDesc = ""; RightTblDesc = ""; RightColDesc = "";
                                AnlyString(sItem, ref LeftTbl, ref LeftTblDesc, ref LeftCol, ref LeftColDesc, ref RightTbl, ref RightTblDesc, ref RightCol, ref RightColDesc);
                                AddRow(LeftTbl, LeftTblDesc);
                                AddRow(RightTbl, RightTblDesc);
                                AddRelation(LeftTbl, LeftTblDesc, LeftCol, LeftColDesc, RightTbl, RightTblDesc, RightCol, RightColDesc);
                            }
                        }
                        else
                        {
                            AnlyString(sRelation, ref LeftTbl, ref LeftTblDesc, ref LeftCol, ref LeftColDesc, ref RightTbl, ref RightTblDesc, ref RightCol, ref RightColDesc);
                            AddRelation(LeftTbl, LeftTblDesc, LeftCol, LeftColDesc, RightTbl, RightTblDesc, RightCol, RightColDesc);
                        }
                        bFind = true;
                        break;
                    }
                    if (!bFind)
                        bAll = false;
                }
                if (!bAll)
                {
                    MessageBox.Show("关系设置未完整，您需要手动设置", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    SetRelation();
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                SetRelation();
                return false;
            }
            return true;
        }
        #endregion

        #region 条件转换
        /// <summary>
        /// Splits a condition into single comparisons and groups them by table. A new table's row
        /// keeps the connector before its first comparison in ConditionStyle; later comparisons on
        /// the same table are appended with their own connector. Example: "A.x=1 and B.y=2 or
        /// A.z=3" gives A: "A.x=1 or A.z=3" with style "" and B: "B.y=2" with style " and ".
        /// </summary>
        private DataTable GetTableNameFromCondition(string in_Condition)
        {
            DataTable tblReturn = new DataTable();
            tblReturn.Columns.Add("TableName");
            tblReturn.Columns.Add("Condition");
            tblReturn.Columns.Add("ConditionStyle");
            string sLastJoin = "";
            while (in_Condition.Trim() != "")
            {
                int iPos, iLen;
                string sJoin = "";
                // Both branches split at whichever connector comes first; IndexOf gives -1 for a
                // missing one, so each branch still checks presence. Only lowercase " and " and "
                // or " with single spaces around them are seen.
                if (in_Condition.IndexOf(" and ") > in_Condition.IndexOf(" or "))
                {
                    if (in_Condition.IndexOf(" or ") > -1)
                    {
                        iPos = in_Condition.IndexOf(" or ");
                        iLen = " or ".Length;
                        sJoin = " or ";
                    }
                    else if (in_Condition.IndexOf(" and ") > -1)
                    {
                        iPos = in_Condition.IndexOf(" and ");
                        iLen = " and ".Length;
                        sJoin = " and ";
                    }
                    else
                    {
                        iPos = in_Condition.Length;
                        iLen = 0;
                        sJoin = "";
                    }
                }
                else
                {
                    if (in_Condition.IndexOf(" and ") > -1)
                    {
                        iPos = in_Condition.IndexOf(" and ");
                        iLen = " and ".Length;
                        sJoin = " and ";
                    }
                    else if (in_Condition.IndexOf(" or ") > -1)
                    {
                        iPos = in_Condition.IndexOf(" or ");
                        iLen = " or ".Length;
                        sJoin = " or ";
                    }
                    else
                    {
                        iPos = in_Condition.Length;
                        iLen = 0;
                        sJoin = "";
                    }
                }
                string sItem = in_Condition.Substring(0, iPos).Trim();
                // The rest keeps the text after the connector; the loop ends when only spaces
                // remain.
                in_Condition = in_Condition.Substring(iPos + iLen);
                string TableName = "";
                string ColName = "";
                AnlyString(sItem, ref TableName, ref ColName);
                DataRow[] rs = tblReturn.Select("TableName='" + TableName.Trim() + "'");
                if (rs.Length < 1)
                {
                    DataRow r = tblReturn.NewRow();
                    r["TableName"] = TableName.Trim();
                    r["Condition"] = sItem;
                    r["ConditionStyle"] = sLastJoin;
                    tblReturn.Rows.Add(r);
                }
                else
                    rs[0]["Condition"] = rs[0]["Condition"] + sLastJoin + sItem;
                sLastJoin = sJoin;
            }
            return tblReturn;
        }

        /// <summary>
        /// Rewrites a condition so every part refers to an output table. Parts on tables in
        /// TableCollection are kept; a part on another table becomes a subquery through the first
        /// output table BizCommon relates it to. Example: output Emp, part Dept.Name='X', relation
        /// "Emp.DeptId = Dept.Id" gives " Emp.DeptId in (Select Id from Dept where Dept.Name='X')
        /// ". A table without a relation shows a message and makes the result false, but the other
        /// parts are still converted.
        /// </summary>
        private bool ConvertCondition(ref string strCon)
        {
            DataTable tblCon = GetTableNameFromCondition(strCon);
            strCon = "";
            bool bReturn = true;
            for (int i = 0; i < tblCon.Rows.Count; i++)
            {
                string TableName = tblCon.Rows[i]["TableName"].ToString();
                string Condition = tblCon.Rows[i]["Condition"].ToString();
                string ConditionStyle = tblCon.Rows[i]["ConditionStyle"].ToString();
                if (TableCollection.Select("TableName='" + TableName + "'").Length > 0)
                {
                    strCon = strCon + ConditionStyle + " " + Condition + " ";
                    continue;
                }
                bool bFind = false;
                // With no output tables a part is dropped yet counted as found, so the result can
                // be empty; callers keep the original text in that case.
                if (TableCollection.Rows.Count < 1)
                    bFind = true;
                for (int j = 0; j < TableCollection.Rows.Count; j++)
                {
                    string OutTbl = TableCollection.Rows[j]["TableName"].ToString();
                    string sRelation = BizCommon.GetTableRelation(TableName, OutTbl);
                    if (string.IsNullOrEmpty(sRelation))
                        continue;
                    string LeftTbl = "", LeftCol = "", RightTbl = "", RightCol = "";
                    string LeftTblDesc = "", LeftColDesc = "", RightTblDesc = "", RightColDesc = "";
                    string OutCol = "";
                    string InCol = "";
                    // For a chain, the part touching the output table gives the outer and inner
                    // columns and adds the other table to FROM; other parts go into the subquery's
                    // WHERE and add both tables. Example: "Emp.Id = ER.EmpId and ER.RoleId =
                    // Role.Id" for a Role condition gives " Emp.Id in (Select EmpId from ER,Role
                    // where ER.RoleId = Role.Id and <condition>) ".
                    if (sRelation.IndexOf(" and ") > -1)
                    {
                        string sRest = sRelation.Trim();
                        string sWhere = "";
                        string sFrom = "";
                        while (sRest != "")
                        {
                            string sItem = "";
                            if (sRest.IndexOf(" and ") > -1)
                            {
                                sItem = sRest.Substring(0, sRest.IndexOf(" and ")).Trim();
                                sRest = sRest.Substring(sRest.IndexOf(" and ") + 5).Trim();
                            }
                            else
                            {
                                sItem = sRest;
                                sRest = "";
                            }
                            LeftTbl = ""; LeftCol = ""; RightTbl = ""; RightCol = "";
                            LeftTblDesc = ""; LeftColDesc = ""; RightTblDesc = ""; RightColDesc = "";
                            AnlyString(sItem, ref LeftTbl, ref LeftTblDesc, ref LeftCol, ref LeftColDesc, ref RightTbl, ref RightTblDesc, ref RightCol, ref RightColDesc);
                            if (OutTbl == LeftTbl)
                            {
                                OutCol = LeftCol;
                                InCol = RightCol;
                                // sFrom is a comma list whose trailing comma makes the duplicate
                                // check match whole names; the last comma is cut after the loop.
                                if (sFrom.IndexOf(RightTbl + ",") < 0)
                                    sFrom = sFrom + RightTbl + ",";
                            }
                            else if (OutTbl == RightTbl)
                            {
                                OutCol = RightCol;
                                InCol = LeftCol;
                                if (sFrom.IndexOf(LeftTbl + ",") < 0)
                                    sFrom = sFrom + LeftTbl + ",";
                            }
                            else
                            {
                                if (sWhere == "")
                                    sWhere += sItem;
                                else
                                    sWhere = sWhere + " and " + sItem;
                                if (sFrom.IndexOf(LeftTbl + ",") < 0)
                                    sFrom = sFrom + LeftTbl + ",";
                                if (sFrom.IndexOf(RightTbl + ",") < 0)
                                    sFrom = sFrom + RightTbl + ",";
                            }
                        }
                        bFind = true;
                        sFrom = sFrom.Substring(0, sFrom.Length - 1);
                        strCon = strCon + ConditionStyle + " " + OutTbl + "." + OutCol
                            + " in (Select " + InCol + " from " + sFrom
                            + " where " + sWhere + " and " + Condition + ") ";
                        break;
                    }
                    // A single equality gives the two columns directly, and the subquery reads
                    // only the condition's own table.
                    AnlyString(sRelation, ref LeftTbl, ref LeftTblDesc, ref LeftCol, ref LeftColDesc, ref RightTbl, ref RightTblDesc, ref RightCol, ref RightColDesc);
                    if (OutTbl == LeftTbl)
                    {
                        OutCol = LeftCol;
                        InCol = RightCol;
                    }
                    else if (OutTbl == RightTbl)
                    {
                        OutCol = RightCol;
                        InCol = LeftCol;
                    }
                    strCon = strCon + ConditionStyle + " " + OutTbl + "." + OutCol
                        + " in (Select " + InCol + " from " + TableName
                        + " where " + Condition + ") ";
                    bFind = true;
                    break;
                }
                if (!bFind)
                {
                    MessageBox.Show("条件中的表" + TableName + "与输出表没有设置关系,请先设置关系", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    bReturn = false;
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Converts each stored condition in place with the same rules as the condition setters,
        /// skipping those already converted and leaving failed or emptied ones unchanged; false
        /// comes only from an exception, after a message.
        /// </summary>
        private bool CheckConditionRelation(DataTable in_Tbl)
        {
            try
            {
                for (int i = 0; i < in_Tbl.Rows.Count; i++)
                {
                    DataRow r = in_Tbl.Rows[i];
                    string s = r["Condition"].ToString();
                    if (s.IndexOf(" in (Select ") > -1)
                        continue;
                    bool b = ConvertCondition(ref s);
                    if (b & s.Trim() != "")
                    {
                        in_Tbl.Rows[i]["Condition"] = s;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires at least one source table, then converts row, column and cell conditions in
        /// that order, stopping at the first that fails.
        /// </summary>
        public bool CheckConditionRelation()
        {
            try
            {
                if (TableCollection.Rows.Count < 1)
                {
                    MessageBox.Show("您没有定义动作，请检查", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (!CheckConditionRelation(RowCondition)) return false;
                if (!CheckConditionRelation(ColCondition)) return false;
                if (!CheckConditionRelation(CellCondition)) return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        #endregion

        #region 动作维护
        /// <summary>
        /// Removes the binding stored under this CellName. When no other binding uses its table,
        /// the table row and at most one relation on each side of it are removed too; further
        /// relations naming the table remain.
        /// </summary>
        public bool ClearAction(string CellName)
        {
            try
            {
                DataRow[] rs = ColumnCollection.Select("CellName='" + CellName + "'");
                if (rs.Length > 0)
                {
                    string TableName = rs[0]["TableName"].ToString();
                    rs[0].Delete();
                    if (ColumnCollection.Select("TableName='" + TableName + "'").Length < 1)
                    {
                        if (TableCollection.Select("TableName='" + TableName + "'").Length > 0)
                            TableCollection.Select("TableName='" + TableName + "'")[0].Delete();
                        if (RelationCollection.Select("FirstTableName='" + TableName + "'").Length > 0)
                            RelationCollection.Select("FirstTableName='" + TableName + "'")[0].Delete();
                        if (RelationCollection.Select("SecondTableName='" + TableName + "'").Length > 0)
                            RelationCollection.Select("SecondTableName='" + TableName + "'")[0].Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Blanks each bound cell and restores its note, then empties every definition table.
        /// Schemas are kept, so the band can be bound again without InitTable.
        /// </summary>
        public bool ClearAllAction()
        {
            try
            {
                for (int i = 0; i < ColumnCollection.Rows.Count; i++)
                {
                    sheet.Cells[ColumnCollection.Rows[i]["CellName"].ToString()].Text = "";
                    sheet.Cells[ColumnCollection.Rows[i]["CellName"].ToString()].NoteIndicatorColor = Color.White;
                    sheet.Cells[ColumnCollection.Rows[i]["CellName"].ToString()].Note = HitTxt;
                }
                ColumnCollection.Rows.Clear();
                TableCollection.Rows.Clear();
                RelationCollection.Rows.Clear();
                CellCondition.Rows.Clear();
                RowCondition.Rows.Clear();
                ColCondition.Rows.Clear();
                SuperActionCollection.Rows.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        #endregion

        #region 条件设置
        /// <summary>
        /// Shows the shared dialog without blocking, then waits by pumping messages with
        /// Application.DoEvents until sd_AfterOK sets ClickOK to 1 or a close sets it to -1. The
        /// condition text is returned, and ConditionXML updated, only when the dialog's
        /// DialogResult is OK; any other ending returns an empty string, which the Set...Condition
        /// methods read as no change.
        /// </summary>
        private string GetCondition(ref string ConditionXML, bool bSelectionChange)
        {
            try
            {
                if (SelectConditionDlg == null)
                {
                    // A selection change only refreshes a dialog that is already open; it never
                    // opens one.
                    if (bSelectionChange) return "";
                    SelectConditionDlg = new Cyroto.Client.BizUI.TreeListEdit.SelectDialog();
                    SelectConditionDlg.TopMost = true;
                    SelectConditionDlg.AfterOK += new Cyroto.Client.BizUI.TreeListEdit.AfterOKEventHandler(sd_AfterOK);
                    SelectConditionDlg.FormClosed += new FormClosedEventHandler(SelectConditionDlg_FormClosed);
                    SelectConditionDlg.Show();
                }
                // Removing before adding leaves exactly one handler of this band on the shared
                // dialog even when it was wired on an earlier call; handlers of other bands stay
                // attached.
                SelectConditionDlg.AfterOK -= new Cyroto.Client.BizUI.TreeListEdit.AfterOKEventHandler(sd_AfterOK);
                SelectConditionDlg.AfterOK += new Cyroto.Client.BizUI.TreeListEdit.AfterOKEventHandler(sd_AfterOK);
                SelectConditionDlg.FormClosed -= new FormClosedEventHandler(SelectConditionDlg_FormClosed);
                SelectConditionDlg.FormClosed += new FormClosedEventHandler(SelectConditionDlg_FormClosed);
                SelectConditionDlg.ConditionXML = ConditionXML;
                // ClickOK is reset before waiting so a result from an earlier call does not end
                // the wait at once.
                ClickOK = 0;
                while (ClickOK == 0)
                {
                    Application.DoEvents();
                }
                // The dialog reference is shared between bands, so it can be null after the wait.
                if (SelectConditionDlg == null) return "";
                if (SelectConditionDlg.DialogResult == DialogResult.OK)
                {
                    ConditionXML = SelectConditionDlg.ConditionXML;
                    return SelectConditionDlg.ConditonStr;
                }
                // After a close the reference is dropped so the next call creates a fresh dialog.
                if (ClickOK == -1)
                    SelectConditionDlg = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return "";
            }
            return "";
        }

        /// <summary>
        /// Ends the wait in GetCondition as cancelled.
        /// </summary>
        private void SelectConditionDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            ClickOK = -1;
        }

        /// <summary>
        /// Ends the wait in GetCondition; GetCondition then reads the dialog's result.
        /// </summary>
        private void sd_AfterOK(object sender, Cyroto.Client.BizUI.TreeListEdit.AfterOKEventArgs e)
        {
            try
            {
                ClickOK = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Keys the condition by the band-relative cell name, so it stays with the cell when the
        /// band moves. An existing entry's XML preloads the dialog; an empty result leaves things
        /// as they were and still returns true, as does a blank cell name.
        /// </summary>
        public bool SetCellCondition(string CellName, bool bSelectionChange)
        {
            try
            {
                if (CellName.Trim() == "") return true;
                CellName = GetRCell(CellName);
                DataRow[] rs = CellCondition.Select("CellName='" + CellName + "'");
                if (rs.Length > 0)
                {
                    string ConditionXML = rs[0]["XML"].ToString();
                    string Condition = GetCondition(ref ConditionXML, bSelectionChange);
                    if (Condition.Trim() == "") return true;
                    rs[0]["Condition"] = Condition;
                    rs[0]["XML"] = ConditionXML;
                }
                else
                {
                    string ConditionXML = "";
                    string Condition = GetCondition(ref ConditionXML, bSelectionChange);
                    if (Condition.Trim() == "") return true;
                    DataRow r = CellCondition.NewRow();
                    r["CellName"] = CellName;
                    r["Condition"] = Condition;
                    r["XML"] = ConditionXML;
                    CellCondition.Rows.Add(r);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same relative name as SetCellCondition, so the sheet cell name is converted
        /// before matching.
        /// </summary>
        public bool DelCellCondition(string CellName)
        {
            try
            {
                CellName = GetRCell(CellName);
                DataRow[] rs = CellCondition.Select("CellName='" + CellName + "'");
                if (rs.Length > 0)
                    rs[0].Delete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keys the condition by band row, e.g. sheet index 6 in a band at FromRow 5 is stored as
        /// 3; the dialog flow matches SetCellCondition.
        /// </summary>
        public bool SetRowCondition(int RowIndex, bool bSelectionChange)
        {
            try
            {
                RowIndex = GetRRow(RowIndex);
                DataRow[] rs = RowCondition.Select("RowIndex='" + RowIndex.ToString() + "'");
                if (rs.Length > 0)
                {
                    string ConditionXML = rs[0]["XML"].ToString();
                    string Condition = GetCondition(ref ConditionXML, bSelectionChange);
                    if (Condition.Trim() == "") return true;
                    rs[0]["Condition"] = Condition;
                    rs[0]["XML"] = ConditionXML;
                }
                else
                {
                    string ConditionXML = "";
                    string Condition = GetCondition(ref ConditionXML, bSelectionChange);
                    if (Condition.Trim() == "") return true;
                    DataRow r = RowCondition.NewRow();
                    r["RowIndex"] = RowIndex;
                    r["Condition"] = Condition;
                    r["XML"] = ConditionXML;
                    RowCondition.Rows.Add(r);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts the sheet index to a band row, as SetRowCondition stored it, before matching.
        /// </summary>
        public bool DelRowCondition(int RowIndex)
        {
            try
            {
                RowIndex = GetRRow(RowIndex);
                DataRow[] rs = RowCondition.Select("RowIndex='" + RowIndex.ToString() + "'");
                if (rs.Length > 0)
                    rs[0].Delete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Columns are not offset by the band, so the sheet column index is stored as given.
        /// </summary>
        public bool SetColCondition(int ColIndex, bool bSelectionChange)
        {
            try
            {
                DataRow[] rs = ColCondition.Select("ColIndex='" + ColIndex.ToString() + "'");
                if (rs.Length > 0)
                {
                    string ConditionXML = rs[0]["XML"].ToString();
                    string Condition = GetCondition(ref ConditionXML, bSelectionChange);
                    if (Condition.Trim() == "") return true;
                    rs[0]["Condition"] = Condition;
                    rs[0]["XML"] = ConditionXML;
                }
                else
                {
                    string ConditionXML = "";
                    string Condition = GetCondition(ref ConditionXML, bSelectionChange);
                    if (Condition.Trim() == "") return true;
                    DataRow r = ColCondition.NewRow();
                    r["ColIndex"] = ColIndex;
                    r["Condition"] = Condition;
                    r["XML"] = ConditionXML;
                    ColCondition.Rows.Add(r);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        public bool DelColCondition(int ColIndex)
        {
            try
            {
                DataRow[] rs = ColCondition.Select("ColIndex='" + ColIndex.ToString() + "'");
                if (rs.Length > 0)
                    rs[0].Delete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        #endregion

        #region 行列换算
        /// <summary>
        /// 1-based band row of a sheet cell: index + 2 - FromRow, so index 4 with FromRow 5 is band
        /// row 1.
        /// </summary>
        private int GetRRow(string CellName)
        {
            return sheet.Cells[CellName].Row.Index + 2 - FromRow;
        }

        /// <summary>
        /// Same conversion for a 0-based sheet row index.
        /// </summary>
        public int GetRRow(int index)
        {
            return index + 2 - FromRow;
        }

        /// <summary>
        /// Names the cell as if the band began at sheet row 0, joining its column label with the
        /// label of row GetRRow-1. With default A/1 labels, C7 in a band at FromRow 5 (index 6,
        /// band row 3) becomes C3.
        /// </summary>
        private string GetRCell(string CellName)
        {
            int iCol = sheet.Cells[CellName].Column.Index;
            int iRow = GetRRow(CellName) - 1;
            return sheet.Cells[iRow, iCol].Column.Label + sheet.Cells[iRow, iCol].Row.Label;
        }

        /// <summary>
        /// Inverse of GetRRow: band row 1 with FromRow 5 is sheet index 4.
        /// </summary>
        private int GetRow(int RIndex)
        {
            return RIndex + FromRow - 2;
        }

        /// <summary>
        /// Next free alias number: strips the five-character prefix of each FieldN alias set by
        /// ColModify and returns one more than the largest number, e.g. Field0 and Field3 give "4",
        /// and no bindings give "0". An alias with a non-numeric tail throws.
        /// </summary>
        private string GetMaxAliasIndex()
        {
            int iMax = 0;
            for (int i = 0; i < ColumnCollection.Rows.Count; i++)
            {
                string Alias = ColumnCollection.Rows[i]["Alias"].ToString();
                int iIndex = Convert.ToInt32(Alias.Remove(0, 5));
                iMax = Math.Max(iMax, iIndex + 1);
            }
            return iMax.ToString();
        }
        #endregion

        #region 列定义
        /// <summary>
        /// Binds a cell to a source column. An existing binding, found by relative cell name, keeps
        /// its alias and positions and takes the new table, column and CalType; if its old table is
        /// then unused, that table and at most one relation per side are removed. A new binding
        /// gets the next alias and both absolute and band-relative positions. Refresh then drops
        /// cached results.
        /// </summary>
        public bool ColModify(string CellName, string TblName, string TblDesc, string ColName, string ColDesc, string CalType)
        {
            try
            {
                int iCol = sheet.Cells[CellName].Column.Index;
                int iRow = sheet.Cells[CellName].Row.Index;
                int iRRow = GetRRow(CellName);
                string RCellName = GetRCell(CellName);
                DataRow[] rs = ColumnCollection.Select("RCellName='" + RCellName + "'");
                if (rs.Length > 0)
                {
                    string OldTable = rs[0]["TableName"].ToString();
                    rs[0]["TableName"] = TblName;
                    rs[0]["TableDesc"] = TblDesc;
                    rs[0]["ColName"] = ColName;
                    rs[0]["ColDesc"] = ColDesc;
                    rs[0]["CalType"] = CalType;
                    if (ColumnCollection.Select("TableName='" + OldTable + "'").Length < 1)
                    {
                        if (TableCollection.Select("TableName='" + OldTable + "'").Length > 0)
                            TableCollection.Select("TableName='" + OldTable + "'")[0].Delete();
                        if (RelationCollection.Select("FirstTableName='" + OldTable + "'").Length > 0)
                            RelationCollection.Select("FirstTableName='" + OldTable + "'")[0].Delete();
                        if (RelationCollection.Select("SecondTableName='" + OldTable + "'").Length > 0)
                            RelationCollection.Select("SecondTableName='" + OldTable + "'")[0].Delete();
                    }
                }
                else
                {
                    DataRow r = ColumnCollection.NewRow();
                    r["CellName"] = CellName;
                    r["TableName"] = TblName;
                    r["TableDesc"] = TblDesc;
                    r["ColName"] = ColName;
                    r["ColDesc"] = ColDesc;
                    r["Alias"] = "Field" + GetMaxAliasIndex();
                    r["ColIndex"] = iCol;
                    r["RowIndex"] = iRow;
                    r["RCellName"] = RCellName;
                    r["RRowIndex"] = iRRow;
                    r["RColIndex"] = iCol;
                    r["CalType"] = CalType;
                    ColumnCollection.Rows.Add(r);
                }
                // RowNo cells only number the records, so they add no table to the FROM list.
                if (CalType.Trim() != "RowNo")
                    AddRow(TblName, TblDesc);
                Refresh();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        #endregion

        #region 连接
        /// <summary>
        /// Partner of a table through the first unused relation naming it on either side, or empty
        /// when none is left.
        /// </summary>
        private string GetFromSql(string in_TableName)
        {
            DataRow[] rs = tmp_RelationCollection.Select("FirstTableName='" + in_TableName + "'");
            if (rs.Length > 0)
                return rs[0]["SecondTableName"].ToString();
            DataRow[] rs2 = tmp_RelationCollection.Select("SecondTableName='" + in_TableName + "'");
            if (rs2.Length < 1)
                return "";
            return rs2[0]["FirstTableName"].ToString();
        }

        private string GetViewByGroup(string in_TableName)
        {
            DataRow[] rs = ColumnCollection.Select("TableName='" + in_TableName + "'");
            if (rs == null) return in_TableName;
            if (rs.Length < 1) return in_TableName;
            for (int i = 0; i < rs.Length; i++)
            {
                if (rs[i]["CalType"].ToString() == "GetMaxByField")
                {
                    return "(select a.* from (select Name,Max(RecNum) RecNum from BIZ_PSN_EDUCATION group by Name) b left join BIZ_PSN_EDUCATION a on a.Name=b.Name and a.RecNum=b.RecNum ) BIZ_PSN_EDUCATION ";
                }
            }
            return in_TableName;
        }

        /// <summary>
        /// ON clause for the relation between the two tables in either direction, always written
        /// First = Second; the relation is deleted from the scratch table so it is not joined
        /// twice. Empty when no unused relation links them.
        /// </summary>
        private string GetJoin(string t1, string t2)
        {
            string sReturn = "";
            DataRow[] rs = tmp_RelationCollection.Select("FirstTableName='" + t1 + "' and SecondTableName='" + t2 + "'");
            if (rs.Length > 0)
            {
                sReturn = " On " + rs[0]["FirstTableName"].ToString() + "." + rs[0]["FirstFieldName"].ToString()
                    + "=" + rs[0]["SecondTableName"].ToString() + "." + rs[0]["SecondFieldName"].ToString();
                rs[0].Delete();
            }
            else
            {
                DataRow[] rs2 = tmp_RelationCollection.Select("FirstTableName='" + t2 + "' and SecondTableName='" + t1 + "'");
                if (rs2.Length > 0)
                {
                    sReturn = " On " + rs2[0]["FirstTableName"].ToString() + "." + rs2[0]["FirstFieldName"].ToString()
                        + "=" + rs2[0]["SecondTableName"].ToString() + "." + rs2[0]["SecondFieldName"].ToString();
                    rs2[0].Delete();
                }
            }
            return sReturn;
        }

        /// <summary>
        /// Which of the two tables still waits to be joined, preferring t1; empty when both are
        /// already in the FROM clause.
        /// </summary>
        private string GetExistTbl(string t1, string t2)
        {
            if (tmp_TableCollection.Select("TableName='" + t1 + "'").Length > 0)
                return t1;
            if (tmp_TableCollection.Select("TableName='" + t2 + "'").Length > 0)
                return t2;
            return "";
        }
        #endregion

        #region 增加行
        /// <summary>
        /// Makes count copies of the Step-row block starting at sheet row CopyRow: count*Step rows
        /// go in right below the block, and each copy gets the block's cells across all columns,
        /// row heights and back colors. Example: CopyRow 4, Step 2, count 2 inserts 4 rows at 6 and
        /// copies rows 4-5 to 6-7 and 8-9. _RowCount grows by the inserted rows; a failed copy is
        /// ignored and the formatting still applied.
        /// </summary>
        public bool IncreamentRow(int CopyRow, int count, int Step)
        {
            try
            {
                if (count < 1) return true;
                int iCopyRow = CopyRow;
                int iCopyCol = 0;
                int iToCol = 0;
                int iStep = Step;
                int iColCount = sheet.ColumnCount;
                int iAddCount = count * iStep;
                // The sheet is grown first so the insert position after the block exists.
                if (sheet.RowCount < iCopyRow + iStep)
                    sheet.RowCount = iCopyRow + iStep;
                sheet.Rows.Add(iCopyRow + iStep, iAddCount);
                _RowCount += iAddCount;
                for (int i = 0; i < iAddCount; i += iStep)
                {
                    int iToRow = iCopyRow + i + iStep;
                    try
                    {
                        sheet.CopyRange(iCopyRow, iCopyCol, iToRow, iToCol, iStep, iColCount, false);
                    }
                    catch
                    {
                    }
                    for (int k = 0; k < iStep; k++)
                    {
                        sheet.Rows[iToRow + k].Height = sheet.Rows[iCopyRow + k].Height;
                        sheet.Rows[iToRow + k].NoteIndicatorColor = Color.White;
                        sheet.Rows[iToRow + k].BackColor = sheet.Rows[iCopyRow + k].BackColor;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same insertion, but only columns in_BeginCol to in_BeginCol+in_ColCount-1 are copied,
        /// and a failed copy is shown in a message box; SetSuperActionValue makes room for query
        /// rows with it.
        /// </summary>
        public bool IncreamentRow(int CopyRow, int count, int Step, int in_BeginCol, int in_ColCount)
        {
            try
            {
                if (count < 1) return true;
                int iCopyRow = CopyRow;
                int iCopyCol = in_BeginCol;
                int iToCol = in_BeginCol;
                int iStep = Step;
                int iColCount = in_ColCount;
                int iAddCount = count * iStep;
                if (sheet.RowCount < iCopyRow + iStep)
                    sheet.RowCount = iCopyRow + iStep;
                sheet.Rows.Add(iCopyRow + iStep, iAddCount);
                _RowCount += iAddCount;
                for (int i = 0; i < iAddCount; i += iStep)
                {
                    int iToRow = iCopyRow + i + iStep;
                    try
                    {
                        sheet.CopyRange(iCopyRow, iCopyCol, iToRow, iToCol, iStep, iColCount, false);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    for (int k = 0; k < iStep; k++)
                    {
                        sheet.Rows[iToRow + k].Height = sheet.Rows[iCopyRow + k].Height;
                        sheet.Rows[iToRow + k].NoteIndicatorColor = Color.White;
                        sheet.Rows[iToRow + k].BackColor = sheet.Rows[iCopyRow + k].BackColor;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        #endregion

        #region 临时表
        /// <summary>
        /// Cached query result, or data given through SetDataTable; while it is set, SetCellValue
        /// does not query again.
        /// </summary>
        DataTable tbl = null;
        /// <summary>
        /// Records of tbl in display order; Order re-sorts it, and detail fills write one block per
        /// entry.
        /// </summary>
        DataRow[] ValueRow = null;
        /// <summary>
        /// Writes DBNull into every cached value, or 0 where that assignment throws, and calls
        /// SetCellValue so the cells are blanked from the cache without a query or new rows; that
        /// call also reruns the super actions. Then the cache and cursor are reset, while ValueRow
        /// is left for Refresh to clear.
        /// </summary>
        private void Init()
        {
            try
            {
                #region 临时表置空
                if (ValueRow != null)
                {
                    for (int i = 0; i < ValueRow.Length; i++)
                    {
                        for (int j = 0; j < ValueRow[i].ItemArray.Length; j++)
                        {
                            try
                            {
                                ValueRow[i][j] = DBNull.Value;
                            }
                            catch
                            {
                                ValueRow[i][j] = 0;
                            }
                        }
                    }
                    SetCellValue();
                }
                #endregion

                tbl = null;
                RowCursor = 0;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region 翻页

        /// <summary>
        /// Works before any fill too, since SetCellValue then queries.
        /// </summary>
        public void First()
        {
            RowCursor = 0;
            SetCellValue();
        }

        /// <summary>
        /// Stops at the last record; the cursor only matters for bands other than Detail, which
        /// show ValueRow[RowCursor].
        /// </summary>
        public void Next()
        {
            if (ValueRow == null) return;
            if (RowCursor < ValueRow.Length - 1)
            {
                RowCursor++;
                SetCellValue();
            }
        }

        public void Prev()
        {
            if (RowCursor > 0)
            {
                RowCursor--;
                SetCellValue();
            }
        }
        public void Last()
        {
            if (ValueRow == null) return;
            RowCursor = ValueRow.Length - 1;
            SetCellValue();
        }
        #endregion

        #region 赋值
        /// <summary>
        /// Strips a "Table." prefix from the column and treats it as an image when BizCommon
        /// reports display type PICTURE.
        /// </summary>
        private bool IsPicture(string tbl, string col)
        {
            if (col.IndexOf(".") > -1)
            {
                col = col.Substring(col.IndexOf(".") + 1).Trim();
            }
            string sReturn = BizCommon.GetColDispType(tbl.Trim(), col.Trim());
            return sReturn.Trim() == "PICTURE";
        }

        /// <summary>
        /// Alias of the first binding with this qualified column name, or null.
        /// </summary>
        private string GetAliasByColName(string ColName)
        {
            try
            {
                DataRow[] rs = ColumnCollection.Select("ColName='" + ColName + "'");
                if (rs.Length < 1) return null;
                return Convert.ToString(rs[0]["Alias"]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
        }

        /// <summary>
        /// Loads outside data instead of running SqlValue: builds tbl with one column per alias and
        /// copies each row of ds.Tables[0], putting column j under the alias whose binding's
        /// ColName equals that column's Caption. Only the first tbl.Columns.Count source columns
        /// are read, so the source needs at least that many. Returns false when nothing is bound.
        /// </summary>
        public bool SetDataTable(DataSet ds)
        {
            try
            {
                if (ColumnCollection.Rows.Count < 1) return false;
                tbl = new DataTable("tbl");
                tbl.Rows.Clear();
                tbl.Columns.Clear();
                for (int i = 0; i < ColumnCollection.Rows.Count; i++)
                {
                    tbl.Columns.Add(ColumnCollection.Rows[i]["Alias"].ToString());
                }
                //取集合
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow tblrow = tbl.NewRow();
                    for (int j = 0; j < tbl.Columns.Count; j++)
                    {
                        tblrow[GetAliasByColName(ds.Tables[0].Columns[j].Caption)] = ds.Tables[0].Rows[i][j];
                    }
                    tbl.Rows.Add(tblrow);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        public bool SetCellValueForInterFace()
        {
            try
            {
                // Rows are inserted only when ValueRow is built here or the data was just queried,
                // so refilling the same records adds no rows.
                bool bCountCell = ValueRow == null;
                if (tbl == null)
                {
                    tbl = ReturnTable;
                    bCountCell = true;
                }
                if (tbl != null)
                {
                    if (tbl.Rows.Count < 1) return false;
                    if (ValueRow == null)
                        ValueRow = tbl.Select();
                    // Every style but Detail shows one record, ValueRow[RowCursor], each binding
                    // at GetRow(RRowIndex) and RColIndex; row-number cells show 0.
                    if (Style != ItemStyle.Detail)
                    {
                        #region 表头、表尾、打印页尾
                        for (int i = 0; i < ColumnCollection.Rows.Count; i++)
                        {
                            int iRow =GetRow(Convert.ToInt32(ColumnCollection.Rows[i]["RRowIndex"]));
                            int iCol = Convert.ToInt32(ColumnCollection.Rows[i]["RColIndex"]);
                            string ColName = ColumnCollection.Rows[i]["Alias"].ToString();
                            if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "RowNo")
                            {
                                sheet.Cells[iRow, iCol].Value = "0";
                                continue;
                            }

                            // Image bytes are decoded and drawn through SetCellImage; a value that
                            // is not image bytes leaves the cell blank.
                            if (IsPicture(ColumnCollection.Rows[i]["TableName"].ToString().Trim(),
                                ColumnCollection.Rows[i]["ColName"].ToString().Trim()))
                            {
                                try
                                {
                                    byte[] imgBytes = (byte[])(ValueRow[RowCursor][ColName]);
                                    MemoryStream mStream = new MemoryStream(imgBytes);
                                    Image Ima = Image.FromStream(mStream);
                                    SetCellImage(iRow, iCol, Ima);

                                }
                                catch
                                {
                                    sheet.Cells[iRow, iCol].Value = "";
                                }
                            }
                            else
                                sheet.Cells[iRow, iCol].Value = ValueRow[RowCursor][ColName];
                        }
                        #endregion
                    }
                    else
                    {
                        #region 明细
                        // Detail bands repeat the bound block once per record: the template starts
                        // at the row of the first binding and copies sit IncreateStep rows apart.
                        // Example: FromRow 5, a binding in band row 2 and step 2 put record index
                        // 2 at sheet row 5 + 2*2 = 9.
                        int iRow =
                            GetRow(Convert.ToInt32(ColumnCollection.Rows[0]["RRowIndex"]));
                        int IncreamentCountStartRow = iRow;
                        int iCount = ValueRow.Length - 1;

                        if (bCountCell)
                            IncreamentRow(IncreamentCountStartRow, iCount, IncreateStep);
                        for (int i = 0; i < ColumnCollection.Rows.Count; i++)
                        {
                            string ColName = ColumnCollection.Rows[i]["Alias"].ToString();
                            iRow = GetRow(Convert.ToInt32(ColumnCollection.Rows[i]["RRowIndex"]));
                            int iCol = Convert.ToInt32(ColumnCollection.Rows[i]["RColIndex"]);
                            for (int j = 0; j < ValueRow.Length; j++)
                            {
                                if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "RowNo")
                                {
                                    // Row-number cells count records from 1.
                                    sheet.Cells[iRow + j * IncreateStep, iCol].Value = j + 1;
                                    continue;
                                }

                                if (IsPicture(ColumnCollection.Rows[i]["TableName"].ToString().Trim(),
                                    ColumnCollection.Rows[i]["ColName"].ToString().Trim()))
                                {
                                    try
                                    {
                                        byte[] imgBytes = (byte[])(ValueRow[j][ColName]);
                                        using (MemoryStream mStream = new MemoryStream(imgBytes))
                                        using (Image Ima = Image.FromStream(mStream))
                                            SetCellImage(iRow + j * IncreateStep, iCol, Ima);
                                    }
                                    catch
                                    {
                                        sheet.Cells[iRow + j * IncreateStep, iCol].Value = "";
                                    }
                                }
                                else
                                    sheet.Cells[iRow + j * IncreateStep, iCol].Value = ValueRow[j][ColName];

                                // The alias in the cell's Tag lets Order sort by the column of the
                                // active cell.
                                sheet.Cells[iRow + j * IncreateStep, iCol].Tag = ColName;

                            }
                        }
                        #endregion
                    }
                    // Recalculates formulas that may read the filled cells.
                    sheet.RecalculateAll();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the band from the cache, querying through ReturnTable first when nothing is
        /// cached. Detail rows are inserted only after a fresh query, so sorting or blanking the
        /// cache rewrites the existing rows. The super actions run after the cells; false comes
        /// back when the query gives no rows or anything throws.
        /// </summary>
        public bool SetCellValue()
        {
            try
            {
                bool bCountCell = false;
                if (tbl == null)
                {
                    tbl = ReturnTable;
                    bCountCell = true;
                }
                if (tbl != null)
                {
                    if (tbl.Rows.Count < 1) return false;
                    if (ValueRow == null)
                        ValueRow = tbl.Select();
                    if (Style != ItemStyle.Detail)
                    {
                        #region 表头、表尾、打印页尾
                        for (int i = 0; i < ColumnCollection.Rows.Count; i++)
                        {
                            int iRow = GetRow(Convert.ToInt32(ColumnCollection.Rows[i]["RRowIndex"]));
                            int iCol = Convert.ToInt32(ColumnCollection.Rows[i]["RColIndex"]);
                            string ColName = ColumnCollection.Rows[i]["Alias"].ToString();
                            if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "RowNo")
                            {
                                sheet.Cells[iRow, iCol].Value = "0";
                                continue;
                            }
                            // @TBLCOL cells are skipped here and in the detail loop.
                            if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "@TBLCOL")
                            {
                                continue;
                            }
                            if (IsPicture(ColumnCollection.Rows[i]["TableName"].ToString().Trim(),
                                ColumnCollection.Rows[i]["ColName"].ToString().Trim()))
                            {
                                try
                                {
                                    byte[] imgBytes = (byte[])(ValueRow[RowCursor][ColName]);
                                    MemoryStream mStream = new MemoryStream(imgBytes);
                                    Image Ima = Image.FromStream(mStream);
                                    SetCellImage(iRow, iCol, Ima);

                                }
                                catch
                                {
                                    sheet.Cells[iRow, iCol].Value = "";
                                }
                            }
                            else
                                sheet.Cells[iRow, iCol].Value = ValueRow[RowCursor][ColName];
                        }
                        #endregion
                    }
                    else
                    {
                        #region 明细
                        int iRow =
                            GetRow(Convert.ToInt32(ColumnCollection.Rows[0]["RRowIndex"]));
                        int IncreamentCountStartRow = iRow;
                        int iCount = ValueRow.Length - 1;

                        if (bCountCell)
                            IncreamentRow(IncreamentCountStartRow, iCount, IncreateStep);
                        for (int i = 0; i < ColumnCollection.Rows.Count; i++)
                        {
                            string ColName = ColumnCollection.Rows[i]["Alias"].ToString();
                            iRow = GetRow(Convert.ToInt32(ColumnCollection.Rows[i]["RRowIndex"]));
                            int iCol = Convert.ToInt32(ColumnCollection.Rows[i]["RColIndex"]);
                            for (int j = 0; j < ValueRow.Length; j++)
                            {
                                if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "RowNo")
                                {
                                    sheet.Cells[iRow + j * IncreateStep, iCol].Value = j + 1;
                                    continue;
                                }
                                if (ColumnCollection.Rows[i]["CalType"].ToString().Trim() == "@TBLCOL")
                                {
                                    continue;
                                }
                                if (IsPicture(ColumnCollection.Rows[i]["TableName"].ToString().Trim(),
                                    ColumnCollection.Rows[i]["ColName"].ToString().Trim()))
                                {
                                    try
                                    {
                                        byte[] imgBytes = (byte[])(ValueRow[j][ColName]);
                                        using (MemoryStream mStream = new MemoryStream(imgBytes))
                                        using (Image Ima = Image.FromStream(mStream))
                                            SetCellImage(iRow + j * IncreateStep, iCol, Ima);
                                    }
                                    catch
                                    {
                                        sheet.Cells[iRow + j * IncreateStep, iCol].Value = "";
                                    }
                                }
                                else
                                    sheet.Cells[iRow + j * IncreateStep, iCol].Value = ValueRow[j][ColName];

                                sheet.Cells[iRow + j * IncreateStep, iCol].Tag = ColName;

                            }
                        }
                        #endregion
                    }
                }
                // sheet.Tag must hold the owning clsReport; the isChapter flag on its _TableHeader
                // picks the SetSuperActionValue overload.
                if (!((clsReport)sheet.Tag)._TableHeader.isChapter)
                {
                    SetSuperActionValue();
                }
                else
                {
                    SetSuperActionValue("按章输出");
                }
                sheet.RecalculateAll();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// The args go by reference so handlers can replace them.
        /// </summary>
        protected virtual void OnBeforeSetSuperValue(ref AlarmEventArgs e)
        {
            if (BeforeSetSuperValue != null)
            {
                BeforeSetSuperValue(this, ref e);
            }
        }

        /// <summary>
        /// Runs each super action query and writes its rows from the action's begin cell down.
        /// Actions are resolved to sheet positions, sorted by begin row and handled top down. Rows
        /// an action inserts are tagged SuperValue&lt;n&gt; and removed before it fills again, so
        /// repeated fills do not pile up rows. Cancelling the parameter dialog stops the rest and
        /// returns false.
        /// </summary>
        public virtual bool SetSuperActionValue()
        {
            try
            {
                if (SuperActionCollection == null) return false;
                int iValueCursor = 0;
                int iAddFlag = 0;
                // This local table shadows the tbl field; it only holds the resolved positions.
                DataTable tbl = new DataTable("t");

                tbl.Rows.Clear();
                tbl.Columns.Clear();
                tbl.Columns.Add("sSql");
                tbl.Columns.Add("BeginCell");
                tbl.Columns.Add("RowCount");
                tbl.Columns.Add("Para", Type.GetType("System.Byte[]"));
                tbl.Columns.Add("BeginCol");
                tbl.Columns.Add("BeginRow", typeof(int));
                tbl.Columns.Add("ColCount");
                tbl.Columns.Add("GroupFieldName");

                foreach (DataRow dr in SuperActionCollection.Rows)
                {
                    DataRow trow = tbl.NewRow();
                    trow["sSql"] = dr["sSql"];
                    trow["BeginCell"] = dr["BeginCell"];
                    trow["RowCount"] = dr["RowCount"];
                    trow["Para"] = dr["Para"];
                    string s = dr["BeginCell"].ToString();
                    trow["BeginCol"] = sheet.Cells[s].Column.Index;
                    trow["BeginRow"] = sheet.Cells[s].Row.Index;
                    // Column span of the output: to the sheet's last column when EndCol is missing
                    // or empty, otherwise EndCol's column minus the begin column plus 1. The
                    // EndCol letter is joined with the begin row index only to form a valid cell
                    // name; e.g. BeginCell B5 and EndCol F give 5 - 1 + 1 = 5 columns.
                    if (!SuperActionCollection.Columns.Contains("EndCol"))
                        trow["ColCount"] = sheet.ColumnCount - sheet.Cells[s].Column.Index;
                    else
                    {
                        if (dr["EndCol"] == System.DBNull.Value || string.IsNullOrEmpty(Convert.ToString(dr["EndCol"])))
                            trow["ColCount"] = sheet.ColumnCount - sheet.Cells[s].Column.Index;
                        else
                            trow["ColCount"] = sheet.Cells[dr["EndCol"] + sheet.Cells[s].Row.Index.ToString()].Column.Index - sheet.Cells[s].Column.Index + 1;
                    }
                    // Tables saved without GroupFieldName count as ungrouped.
                    if (!SuperActionCollection.Columns.Contains("GroupFieldName"))
                        trow["GroupFieldName"] = System.DBNull.Value;
                    else
                        trow["GroupFieldName"] = dr["GroupFieldName"];
                    tbl.Rows.Add(trow);
                }
                DataRow[] rs = tbl.Select("", "BeginRow Asc");
                foreach (DataRow dr in rs)
                {
                    // Tag that marks this action's inserted rows; it follows the sorted position,
                    // not the stored order.
                    string CellName = "SuperValue" + iValueCursor.ToString();
                    int iCol = Convert.ToInt32(dr["BeginCol"]);
                    // iAddFlag moves this action down by the rows earlier actions inserted above
                    // it.
                    int iRow = Convert.ToInt32(dr["BeginRow"]) + iAddFlag;
                    int iCount = Convert.ToInt32(dr["ColCount"]);
                    string RowHeiht = dr["RowCount"].ToString();
                    string sSql = dr["sSql"].ToString();
                    Byte[] paradt = (Byte[])dr["Para"];
                    // Para holds a serialized DataTable of parameters with Index, Type and Value;
                    // tables saved without EnterType and SavePosition get both columns added
                    // empty.
                    DataTable paraDT = (DataTable)Serialize.DeSerializeFromBytes(paradt);

                    if (!paraDT.Columns.Contains("EnterType"))
                    {
                        paraDT.Columns.Add("EnterType");
                        paraDT.Columns.Add("SavePosition");
                    }
                    // Parameters are replaced from the highest Index down so @12 is handled before
                    // @1, which would otherwise also match the start of @12.
                    DataRow[] paraRows = paraDT.Select("", "Index Desc");
                    DataTable paraFrm = new DataTable("t");

                    paraFrm.Rows.Clear();
                    paraFrm.Columns.Clear();
                    paraFrm.Columns.Add("Position");
                    paraFrm.Columns.Add("Show");
                    paraFrm.Columns.Add("Value");
                    paraFrm.Columns.Add("SavePosition");
                    paraFrm.Columns.Add("EnterType");
                    for (int i = 0; i < paraRows.Length; i++)
                    {
                        string Value = "";
                        // A parameter without value is skipped, so its @n stays in the SQL text.
                        if (paraRows[i]["Value"] == System.DBNull.Value)
                        {
                            continue;
                        }
                        else if (string.IsNullOrEmpty(Convert.ToString(paraRows[i]["Value"])))
                            continue;

                        // Type 0 takes the text of the sheet cell named by Value, 1 a quoted
                        // literal, 2 the value as is, and 3 a placeholder {i} asked for in the
                        // manual dialog, whose row carries the prompt, the cell to save the answer
                        // in and the entry type; any other type replaces @n with an empty string.
                        switch (Convert.ToInt32(paraRows[i]["Type"]))
                        {
                            case 0:
                                Value = sheet.Cells[paraRows[i]["Value"].ToString()].Text;
                                break;
                            case 1:
                                Value = "'" + Convert.ToString(paraRows[i]["Value"]) + "'";
                                break;
                            case 2:
                                Value = Convert.ToString(paraRows[i]["Value"]);
                                break;
                            case 3:
                                Value = "{" + i.ToString() + "}";
                                DataRow drnew = paraFrm.NewRow();
                                drnew["Position"] = Value;
                                drnew["Show"] = Convert.ToString(paraRows[i]["Value"]);
                                drnew["SavePosition"] = Convert.ToString(paraRows[i]["SavePosition"]);
                                drnew["EnterType"] = paraRows[i]["EnterType"];
                                paraFrm.Rows.Add(drnew);
                                break;
                        }
                        sSql= sSql.Replace("@" + Convert.ToString(paraRows[i]["Index"]), Value);
                    }
                    // Manual values are asked for once per action; after OK each placeholder is
                    // replaced and, if a save cell is set, the entered value is written there as
                    // well.
                    if (paraFrm.Rows.Count > 0)
                    {
                        Cyroto.Client.BizUI.CellDialogs.ElriRo.frmSuperActionForManual fs = new Cyroto.Client.BizUI.CellDialogs.ElriRo.frmSuperActionForManual(paraFrm);
                        fs.ShowDialog();
                        if (fs.DialogResult != DialogResult.OK)
                            return false;
                        foreach (DataRow r in paraFrm.Rows)
                        {
                            sSql = sSql.Replace(r["Position"].ToString(), r["Value"].ToString());
                            if (!string.IsNullOrEmpty(Convert.ToString(r["SavePosition"])))
                                sheet.Cells[Convert.ToString(r["SavePosition"])].Value = Convert.ToString(r["Value"]);
                        }
                    }

                    // WholeCondition and RunTimeCondition are ANDed in at the &othercondition
                    // token. The whole statement, quoted values included, is lowercased first, so
                    // the token is found in any case.
                    string sConditionList = "";
                    if (!string.IsNullOrEmpty(WholeCondition))
                        sConditionList = " and (" + WholeCondition + ") ";
                    if (!string.IsNullOrEmpty(RunTimeCondition))
                        sConditionList = sConditionList + " and (" + RunTimeCondition + ") ";
                    sSql = sSql.ToLower().Replace("&othercondition", sConditionList);
                    DataTable reTable = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sSql) as DataTable;
                    AlarmEventArgs e = new AlarmEventArgs();
                    e.Tables = new List<DataTable>();
                    e.Tables.Add(reTable);
                    e.Sheets = new List<SheetView>();
                    e.Sheets.Add(sheet);
                    // Only a sole action that names a group field raises the event; otherwise one
                    // table and this sheet are filled.
                    if(rs.Length == 1 && dr["GroupFieldName"] != System.DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(dr["GroupFieldName"])))
                    {                        
                        e.GroupFieldName = Convert.ToString(dr["GroupFieldName"]);
                        OnBeforeSetSuperValue(ref e);
                    }
                    for (int i = 0; i < e.Sheets.Count; i++)
                    {
                        SheetView sv = e.Sheets[i];
                        DataTable dttmp = e.Tables[i];
                        // Rows tagged by an earlier fill of this action are removed first; the
                        // inner loop keeps removing while the row now at j carries the same tag.
                        for (int j = 0; j < sv.Rows.Count; j++)
                        {
                            string tag = Convert.ToString(sv.Rows[j].Tag);
                            while (tag == CellName)
                            {
                                sv.Rows[j].Remove();
                                tag = Convert.ToString(sv.Rows[j].Tag);
                            }
                        }
                        // No result, or no rows, blanks the template row across the sheet and
                        // leaves it as the only row.
                        if (dttmp == null)
                        {
                            for (int j = 0; j < sv.ColumnCount; j++)
                            {
                                sv.Cells[iRow, j].Value = "";
                            }
                            continue;
                        }
                        if (dttmp.Rows.Count < 1)
                        {
                            for (int j = 0; j < sv.ColumnCount; j++)
                            {
                                sv.Cells[iRow, j].Value = "";
                            }
                            continue;
                        }
                        // IncreamentRow works on the sheet field, so it is pointed at the sheet
                        // being filled; after the loop it is set back to the first sheet of the
                        // list.
                        sheet = sv;//源sheet要赋值的
                        // Inserts copies of the template block for every record but the first,
                        // over the action's columns only, and adds the record count minus 1 to
                        // iAddFlag for the actions below.
                        IncreamentRow(iRow, dttmp.Rows.Count - 1, Convert.ToInt32(RowHeiht), iCol, iCount);
                        iAddFlag += dttmp.Rows.Count - 1;//显示完添加的行数行数

                        for (int j = 0; j < dttmp.Rows.Count; j++)
                        {
                            // k1 skips columns covered by merged cells: a cell spanning 2 columns
                            // pushes every later field one column right, so fields land on visible
                            // cells.
                            for (int k = 0,k1=0; k < dttmp.Columns.Count; k++)
                            {
                                sv.Cells[j * Convert.ToInt32(RowHeiht) + iRow, k + iCol + k1].Value = dttmp.Rows[j][k];
                                if (sv.Cells[j * Convert.ToInt32(RowHeiht) + iRow, k + iCol + k1].ColumnSpan > 1)
                                {
                                    k1 += sv.Cells[j * Convert.ToInt32(RowHeiht) + iRow, k + iCol + k1].ColumnSpan -1;
                                }
                            }
                        }
                        // Tags the inserted rows, from the row after the template to the last row
                        // of the last record, e.g. 3 one-row records at row 10 tag rows 11 and 12;
                        // the template row stays untagged and is reused next time.
                        for (int j = iRow + 1; j < (dttmp.Rows.Count - 1) * Convert.ToInt32(RowHeiht) + iRow + 1; j++)
                        {
                            sv.Rows[j].Tag = CellName;
                        }
                    }
                    sheet = e.Sheets[0];
                    iValueCursor++;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }
        /// <summary>
        /// Same run for chapter output, on the current sheet only and without the grouping event; a
        /// row page break is also set at the first row of every tenth record.
        /// </summary>
        public virtual bool SetSuperActionValue(string str)
        {
            try
            {
                if (SuperActionCollection == null) return false;
                int iValueCursor = 0;
                int iAddFlag = 0;
                DataTable tbl = new DataTable("t");

                tbl.Rows.Clear();
                tbl.Columns.Clear();
                tbl.Columns.Add("sSql");
                tbl.Columns.Add("BeginCell");
                tbl.Columns.Add("RowCount");
                tbl.Columns.Add("Para", Type.GetType("System.Byte[]"));
                tbl.Columns.Add("BeginCol");
                tbl.Columns.Add("BeginRow", typeof(int));
                tbl.Columns.Add("ColCount");

                foreach (DataRow dr in SuperActionCollection.Rows)
                {
                    DataRow trow = tbl.NewRow();
                    trow["sSql"] = dr["sSql"];
                    trow["BeginCell"] = dr["BeginCell"];
                    trow["RowCount"] = dr["RowCount"];
                    trow["Para"] = dr["Para"];
                    string s = dr["BeginCell"].ToString();
                    trow["BeginCol"] = sheet.Cells[s].Column.Index;
                    trow["BeginRow"] = sheet.Cells[s].Row.Index;
                    if (!SuperActionCollection.Columns.Contains("EndCol"))
                        trow["ColCount"] = sheet.ColumnCount - sheet.Cells[s].Column.Index;
                    else
                    {
                        if (dr["EndCol"] == System.DBNull.Value || string.IsNullOrEmpty(Convert.ToString(dr["EndCol"])))
                            trow["ColCount"] = sheet.ColumnCount - sheet.Cells[s].Column.Index;
                        else
                            trow["ColCount"] = sheet.Cells[dr["EndCol"] + sheet.Cells[s].Row.Index.ToString()].Column.Index - sheet.Cells[s].Column.Index + 1;
                    }
                    tbl.Rows.Add(trow);
                }
                DataRow[] rs = tbl.Select("", "BeginRow Asc");
                foreach (DataRow dr in rs)
                {
                    string CellName = "SuperValue" + iValueCursor.ToString();
                    int iCol = Convert.ToInt32(dr["BeginCol"]);
                    int iRow = Convert.ToInt32(dr["BeginRow"]) + iAddFlag;
                    int iCount = Convert.ToInt32(dr["ColCount"]);
                    string RowHeiht = dr["RowCount"].ToString();
                    string sSql = dr["sSql"].ToString();
                    Byte[] paradt = (Byte[])dr["Para"];
                    DataTable paraDT = (DataTable)Serialize.DeSerializeFromBytes(paradt);

                    if (!paraDT.Columns.Contains("EnterType"))
                    {
                        paraDT.Columns.Add("EnterType");
                        paraDT.Columns.Add("SavePosition");
                    }
                    DataRow[] paraRows = paraDT.Select("", "Index Desc");
                    DataTable paraFrm = new DataTable("t");

                    paraFrm.Rows.Clear();
                    paraFrm.Columns.Clear();
                    paraFrm.Columns.Add("Position");
                    paraFrm.Columns.Add("Show");
                    paraFrm.Columns.Add("Value");
                    paraFrm.Columns.Add("SavePosition");
                    paraFrm.Columns.Add("EnterType");
                    for (int i = 0; i < paraRows.Length; i++)
                    {
                        string Value = "";
                        if (paraRows[i]["Value"] == System.DBNull.Value)
                        {
                            continue;
                        }
                        else if (string.IsNullOrEmpty(Convert.ToString(paraRows[i]["Value"])))
                            continue;

                        switch (Convert.ToInt32(paraRows[i]["Type"]))
                        {
                            case 0:
                                Value = sheet.Cells[paraRows[i]["Value"].ToString()].Text;
                                break;
                            case 1:
                                Value = "'" + Convert.ToString(paraRows[i]["Value"]) + "'";
                                break;
                            case 2:
                                Value = Convert.ToString(paraRows[i]["Value"]);
                                break;
                            case 3:
                                Value = "{" + i.ToString() + "}";
                                DataRow drnew = paraFrm.NewRow();
                                drnew["Position"] = Value;
                                drnew["Show"] = Convert.ToString(paraRows[i]["Value"]);
                                drnew["SavePosition"] = Convert.ToString(paraRows[i]["SavePosition"]);
                                drnew["EnterType"] = paraRows[i]["EnterType"];
                                paraFrm.Rows.Add(drnew);
                                break;
                        }
                        sSql = sSql.Replace("@" + Convert.ToString(paraRows[i]["Index"]), Value);
                    }
                    if (paraFrm.Rows.Count > 0)
                    {
                        Cyroto.Client.BizUI.CellDialogs.ElriRo.frmSuperActionForManual fs = new Cyroto.Client.BizUI.CellDialogs.ElriRo.frmSuperActionForManual(paraFrm);
                        fs.ShowDialog();
                        if (fs.DialogResult != DialogResult.OK)
                            return false;
                        foreach (DataRow r in paraFrm.Rows)
                        {
                            sSql = sSql.Replace(r["Position"].ToString(), r["Value"].ToString());
                            if (!string.IsNullOrEmpty(Convert.ToString(r["SavePosition"])))
                                sheet.Cells[Convert.ToString(r["SavePosition"])].Value = Convert.ToString(r["Value"]);
                        }
                    }

                    string sConditionList = "";
                    if (!string.IsNullOrEmpty(WholeCondition))
                        sConditionList = " and (" + WholeCondition + ") ";
                    if (!string.IsNullOrEmpty(RunTimeCondition))
                        sConditionList = sConditionList + " and (" + RunTimeCondition + ") ";
                    sSql = sSql.ToLower().Replace("&othercondition", sConditionList);
                    DataTable reTable = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sSql) as DataTable;
                    for (int i = 0; i < sheet.Rows.Count; i++)
                    {
                        string tag = Convert.ToString(sheet.Rows[i].Tag);
                        while (tag == CellName)
                        {
                            sheet.Rows[i].Remove();
                            tag = Convert.ToString(sheet.Rows[i].Tag);
                        }
                    }
                    if (reTable == null)
                    {
                        for (int i = 0; i < sheet.ColumnCount; i++)
                        {
                            sheet.Cells[iRow, i].Value = "";
                        }
                        continue;
                    }
                    if (reTable.Rows.Count < 1)
                    {
                        for (int i = 0; i < sheet.ColumnCount; i++)
                        {
                            sheet.Cells[iRow, i].Value = "";
                        }
                        continue;
                    }
                    IncreamentRow(iRow, reTable.Rows.Count - 1, Convert.ToInt32(RowHeiht), iCol, iCount);
                    iAddFlag += reTable.Rows.Count - 1;//显示完添加的行数行数

                    for (int i = 0; i < reTable.Rows.Count; i++)
                    {

                        for (int j = 0,j1=0; j < reTable.Columns.Count; j++)
                        {
                            sheet.Cells[i * Convert.ToInt32(RowHeiht) + iRow, j + iCol+j1].Value = reTable.Rows[i][j];
                            if (sheet.Cells[i * Convert.ToInt32(RowHeiht) + iRow, j + iCol + j1].ColumnSpan > 1)
                                j1 += sheet.Cells[i * Convert.ToInt32(RowHeiht) + iRow, j + iCol + j1].ColumnSpan-1;
                        }
                        // Record indexes 9, 19, 29 and so on satisfy (i+1) % 10 == 0.
                        if ((i+1) % 10 == 0)
                        {
                            sheet.SetRowPageBreak(i * Convert.ToInt32(RowHeiht) + iRow, true);
                        }
                    }
                    for (int i = iRow + 1; i < (reTable.Rows.Count - 1) * Convert.ToInt32(RowHeiht) + iRow + 1; i++)
                    {
                        sheet.Rows[i].Tag = CellName;
                    }
                    iValueCursor++;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }
        /// <summary>
        /// Ensures the action table has the columns the editor and the fill code read, adding
        /// EndCol and GroupFieldName to tables saved without them, then opens the editor on the
        /// live table.
        /// </summary>
        public bool SetSuperAction()
        {
            try
            {
                if (SuperActionCollection.Columns.Count < 1)
                {
                    SuperActionCollection.Rows.Clear();
                    SuperActionCollection.Columns.Clear();
                    SuperActionCollection.Columns.Add("sSql");
                    SuperActionCollection.Columns.Add("BeginCell");
                    SuperActionCollection.Columns.Add("RowCount");
                    SuperActionCollection.Columns.Add("EndCol");
                    SuperActionCollection.Columns.Add("GroupFieldName");
                    SuperActionCollection.Columns.Add("Para", Type.GetType("System.Byte[]"));
                }
                if (!SuperActionCollection.Columns.Contains("EndCol"))
                {
                    SuperActionCollection.Columns.Add("EndCol");
                }
                if (!SuperActionCollection.Columns.Contains("GroupFieldName"))
                {
                    SuperActionCollection.Columns.Add("GroupFieldName");
                }
                Cyroto.Client.BizUI.CellDialogs.ElriRo.frmSuperActionMain frmSA = new Cyroto.Client.BizUI.CellDialogs.ElriRo.frmSuperActionMain(SuperActionCollection);
                frmSA.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }


        #region 图片
        /// <summary>
        /// Column width and row height are truncated to whole pixels for the image control.
        /// </summary>
        private Size GetCellSize(int row, int col)
        {
            int w = (int)sheet.Columns[col].Width;
            int h = (int)sheet.Rows[row].Height;
            return new Size(w, h);
        }
        /// <summary>
        /// Shows an image through a BizEditorCellType that draws only the picture at cell size; the
        /// image is kept as JPEG bytes both in the cell type and as the cell value. A cell with no
        /// type gets a new one and one already of that type is updated; a cell of any other type is
        /// left unchanged.
        /// </summary>
        private void SetCellImage(int row, int col, Image Ima)
        {
            FarPoint.Win.Spread.CellType.ICellType tp = sheet.Cells[row, col].CellType;
            if (tp == null)
            {
                #region 实例化BizEditorCellType类
                BizEditorCellType tp9 = new BizEditorCellType();
                tp9.ControlSize = GetCellSize(row, col);
                tp9.OnlyDrawImage = true;
                byte[] bytes = Images.SaveImage(Ima,System.Drawing.Imaging.ImageFormat.Jpeg);
                tp9.Value = bytes;
                sheet.Cells[row, col].Value = bytes;
                sheet.Cells[row, col].CellType = tp9;
                #endregion
            }
            else
            {
                if (tp.GetType() == typeof(BizEditorCellType))
                {
                    #region 实例化BizEditorCellType类
                    BizEditorCellType tp9=(BizEditorCellType)tp;
                    tp9.ControlSize = GetCellSize(row, col);
                    tp9.OnlyDrawImage = true;
                    byte[] bytes = Images.SaveImage(Ima, System.Drawing.Imaging.ImageFormat.Jpeg);
                    tp9.Value = bytes;
                    sheet.Cells[row, col].Value = bytes;
                    sheet.Cells[row, col].CellType = tp9;
                    #endregion
                }
            }
        }

        #endregion

        #region 排序
        /// <summary>
        /// Sorts the cached records by the alias in the active cell's Tag, set by detail fills: -1
        /// descending, 1 ascending, 0 back to table order, and any other value keeps the current
        /// order. SetCellValue then rewrites the existing rows from the cache. Without a Tag the
        /// result is false; without a cache the Select throws and false follows.
        /// </summary>
        public bool Order(int sort)
        {
            try
            {
                if (sheet.ActiveCell.Tag == null) return false;
                string OrderString = Convert.ToString(sheet.ActiveCell.Tag);
                switch (sort)
                {
                    case -1:
                        ValueRow = tbl.Select("", OrderString + " Desc");
                        break;
                    case 0:
                        ValueRow = tbl.Select();
                        break;
                    case 1:
                        ValueRow = tbl.Select("", OrderString + " Asc");
                        break;
                }
                SetCellValue();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }
        #endregion

        #region 刷新
        /// <summary>
        /// Undoes a fill so the next one queries afresh. A detail band loses the rows inserted for
        /// records 2 onward and has its template row and every bound cell blanked; other bands are
        /// blanked through Init. The cache is dropped in every case, including after an error.
        /// </summary>
        public void Refresh()
        {
            try
            {
                if (Style == ItemStyle.Detail && ColumnCollection.Rows.Count > 0)
                {
                    int iRow =
                        Convert.ToInt32(ColumnCollection.Rows[0]["RRowIndex"]) + FromRow - 2;

                    //删除多余的行
                    if (ValueRow != null)
                    {
                        if (ValueRow.Length > 1)
                        {
                            // Removes (records - 1) * step rows starting right after the template
                            // block and takes them off the count, e.g. 5 records with step 2
                            // remove 8 rows.
                            sheet.RemoveRows(iRow + IncreateStep, (ValueRow.Length - 1) * IncreateStep);
                            _RowCount -= (ValueRow.Length - 1) * IncreateStep;
                        }
                    }
                    for (int i = 0; i < sheet.ColumnCount; i++)
                    {
                        sheet.Cells[iRow, i].Text = "";
                    }
                    for (int i = 0; i < ColumnCollection.Rows.Count; i++)
                    {
                        iRow =
                            Convert.ToInt32(ColumnCollection.Rows[i]["RRowIndex"]) + FromRow - 2;
                        int iCol = Convert.ToInt32(ColumnCollection.Rows[i]["RColIndex"]);
                        sheet.Cells[iRow, iCol].Text = "";
                    }
                }
                else
                    Init();
                #region 临时表
                tbl = null;
                ValueRow = null;
                #endregion

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                tbl = null;
                ValueRow = null;
            }

        }

        #endregion

        /// <summary>
        /// Returns the text a fill would run; reading it also refills the scratch join tables.
        /// </summary>
        public string SQLForDebug()
        {
            return SqlValue;
        }

        #region 列维护
        /// <summary>
        /// Keeps definitions aligned after ColCount columns are inserted at FromCol. Bindings at or
        /// right of FromCol move right, and both CellName and RCellName are rebuilt from the new
        /// column label and the band row number. Column conditions shift by the same amount, and
        /// cell conditions are renamed with the new column label and the same row number, e.g. C3
        /// with FromCol 1 and ColCount 2 becomes E3.
        /// </summary>
        public void InsertCol(int FromCol, int ColCount)
        {
            try
            {
                foreach (DataRow r in ColumnCollection.Rows)
                {
                    int iCol = Convert.ToInt32(r["ColIndex"]);
                    if (iCol < FromCol)
                        continue;
                    iCol = iCol + ColCount;
                    r["ColIndex"] = iCol;
                    r["RColIndex"] = iCol;
                    int iRow = Convert.ToInt32(r["RRowIndex"]);
                    string CellName = sheet.Cells[iRow, iCol].Column.Label.Trim() + iRow.ToString();
                    r["CellName"] = CellName;
                    r["RCellName"] = CellName;

                }
                foreach (DataRow r in ColCondition.Rows)
                {
                    if (Convert.ToInt32(r["ColIndex"]) < FromCol)
                        continue;
                    r["ColIndex"] = Convert.ToInt32(r["ColIndex"]) + ColCount;
                }
                foreach (DataRow r in CellCondition.Rows)
                {
                    int iNewCol =
                        sheet.Cells[r["CellName"].ToString()].Column.Index + ColCount;
                    if (sheet.Cells[r["CellName"].ToString()].Column.Index < FromCol)
                        continue;
                    int iNewRow =
                        sheet.Cells[r["CellName"].ToString()].Row.Index + 1;
                    r["CellName"] = sheet.Cells[iNewRow, iNewCol].Column.Label.Trim() + iNewRow.ToString();


                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Mirror of InsertCol after ColCount columns are removed at FromCol: entries at or right
        /// of FromCol move left by ColCount and are renamed the same way.
        /// </summary>
        public void RemoveCol(int FromCol, int ColCount)
        {
            try
            {
                foreach (DataRow r in ColumnCollection.Rows)
                {
                    int iCol = Convert.ToInt32(r["ColIndex"]);
                    if (iCol < FromCol)
                        continue;
                    iCol = iCol - ColCount;
                    r["ColIndex"] = iCol;
                    r["RColIndex"] = iCol;
                    int iRow = Convert.ToInt32(r["RRowIndex"]);
                    string CellName = sheet.Cells[iRow, iCol].Column.Label.Trim() + iRow.ToString();
                    r["CellName"] = CellName;
                    r["RCellName"] = CellName;

                }
                foreach (DataRow r in ColCondition.Rows)
                {
                    if (Convert.ToInt32(r["ColIndex"]) < FromCol)
                        continue;
                    r["ColIndex"] = Convert.ToInt32(r["ColIndex"]) - ColCount;
                }
                foreach (DataRow r in CellCondition.Rows)
                {
                    int iNewCol =
                        sheet.Cells[r["CellName"].ToString()].Column.Index - ColCount;
                    if (sheet.Cells[r["CellName"].ToString()].Column.Index < FromCol)
                        continue;
                    int iNewRow =
                        sheet.Cells[r["CellName"].ToString()].Row.Index + 1;
                    r["CellName"] = sheet.Cells[iNewRow, iNewCol].Column.Label.Trim() + iNewRow.ToString();


                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }
        #endregion

        /// <summary>
        /// Number of records loaded, 0 before a fill or after Refresh.
        /// </summary>
        public int GetRowLength()
        {
            try
            {
                if (ValueRow == null) return 0;
                return ValueRow.Length;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return 0;
            }
        }
    }
}
