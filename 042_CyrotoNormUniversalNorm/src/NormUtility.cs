/*
 * Builds standard-table definitions from two sources and turns screen data into XML text. The
 * first source is @TABLENAME and @NORMCOLUMN tags on worksheets, and the second is rows of
 * SYS_NORM_COLUMNS. Each table's fields are indexed twice, by column name and by description.
 * Factory methods build empty DataSet layouts, and their set, table and column names become the
 * element names when Serialize writes them as schema-less XML. Because no schema travels with the
 * text, DeSerialize needs the matching layout built first, which the DeSerialize* helpers pair for
 * the caller. SerializeUI fills the UI layout from a container's child panels. All state here is
 * static and shared by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Common.Encoder;
using System.IO;
using FarPoint.Win.Spread.CellType;
using System.Xml.Serialization;
using Cyroto.Client.BizUIS;
using IS.VELVETO.WinUI.DataExpress.Common;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 规范管理工作中用到的数据集结构、数据结构及方法
    /// </summary>
    public partial class NormUtility
    {
        #region 变量定义
        //是否有数据字典列
        private static Dictionary<string, bool> _HaveDictionary;
        /// <summary>
        /// Shared by every caller in the process. The static constructor starts it as an empty
        /// dictionary, but the setter accepts any replacement, including null.
        /// </summary>
        public static Dictionary<string, bool> HaveDictionary
        {
            get { return NormUtility._HaveDictionary; }
            set { NormUtility._HaveDictionary = value; }
        }

        //数据字典的列
        private static Dictionary<string, string> _DictionaryCols;
        /// <summary>
        /// Has the same process-wide lifetime as HaveDictionary. It starts empty and the setter can
        /// replace it with anything, including null.
        /// </summary>
        public static Dictionary<string, string> DictionaryCols
        {
            get { return NormUtility._DictionaryCols; }
            set { NormUtility._DictionaryCols = value; }
        }

        //提示框
        private static ToolTipController toolTipController_Tips;
        //快速查询
        private static bool _ReQuickSelectMessage = true;
        private static bool _RefreshTreeSelectMessage = true;
        private static bool _TreeAfterSelectMessage = true;

        private static Dictionary<string, object> _GlobleValues;
        #endregion

        #region 构造函数
        /// <summary>
        /// Runs once, before the first use of any NormUtility member. It creates both shared
        /// dictionaries and one tooltip controller that is styled to draw a beak and rounded
        /// corners.
        /// </summary>
        static NormUtility()
        {
            if (_HaveDictionary == null)
            {
                _HaveDictionary = new Dictionary<string, bool>();
            }

            if (_DictionaryCols == null)
            {
                _DictionaryCols = new Dictionary<string, string>();
            }
            if (NormUtility.toolTipController_Tips == null)
            {
                NormUtility.toolTipController_Tips = new ToolTipController();
                NormUtility.toolTipController_Tips.Style = new ViewStyle("ToolTip style");//样式
                NormUtility.toolTipController_Tips.ShowBeak = true;//有箭头
                NormUtility.toolTipController_Tips.Rounded = true;//圆角
            }
        }
        #endregion
        #region 获取工作簿下定义的规范表结构
        /// <summary>
        /// 获取工作簿下的规范表结构信息，以NormTableStruct为结构存放在字典中，Key为规范表名
        /// </summary>
        public static Dictionary<string, NormTableStruct> GetTableDictionary(CellControl Cell)
        {
            // Reads only the workbook, with no database query. Each sheet contributes at most one
            // table, and the result is keyed by that table name. An empty workbook or one with no
            // tagged sheets gives an empty dictionary rather than null. Each tag's content becomes
            // a NormTager that is reachable through both Fields and FieldDescriptions of its
            // table.
            Dictionary<string, NormTableStruct> _Dictionary = new Dictionary<string, NormTableStruct>();
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                //获取工作簿中的规范表
                TagerStruct[] tables = cellUtility.GetSheeTagItems(Cell.Cell.Sheets[i], "@TABLENAME");
                // Sheets without a @TABLENAME tag are skipped. When a sheet carries several such
                // tags, only the first tag's content names the table.
                if (tables.Length == 0) continue;
                string tablename = tables[0].Content;
                //每个规范表作为一个NormTableStruct结构存入字典中
                NormTableStruct nt = new NormTableStruct();
                // Dictionary.Add throws ArgumentException when two sheets carry the same table
                // name, so the whole call fails instead of merging the sheets.
                _Dictionary.Add(tablename, nt);
                nt.TableName = tablename;
                //获取页面布局中规范表中的规范属性
                TagerStruct[] normColumns = cellUtility.GetSheeTagItems(Cell.Cell.Sheets[i], "@NORMCOLUMN");
                //每个规范字段以NormTager添加到NormTableStruct的字典Fields中;并以NormTableStruct的description作为key添加到NormTableStruct的字典Description中
                for (int j = 0; j < normColumns.Length; j++)
                {
                    // TableName is also assigned before this loop, so a sheet with a table tag but
                    // no @NORMCOLUMN tags still names its entry.
                    nt.TableName = tablename;
                    string content = normColumns[j].Content;
                    NormTager nTager = new NormTager();
                    // NormTager.Deserialize parses the tag text and supplies the COLNAME and
                    // DESCRIPTION that serve as the two keys below.
                    nTager.Deserialize(content);
                    // Unlike the database rows in GetAllTableDictionary, workbook tags go straight
                    // to Add with no ContainsKey check on either key.
                    nt.Fields.Add(nTager.COLNAME, nTager);
                    nt.FieldDescriptions.Add(nTager.DESCRIPTION, nTager);
                }
            }
            return _Dictionary;
        }
        /// <summary>
        /// 获取工作簿下和数据库规范属性表定义的规范表结构
        /// </summary>
        public static Dictionary<string, NormTableStruct> GetAllTableDictionary(CellControl Cell)
        {
            // Starts exactly like the workbook-only overload, then adds database definitions for
            // each table it found. For each table it queries SYS_NORM_COLUMNS and appends only
            // fields the workbook does not already define. The workbook always wins. Database rows
            // never overwrite a tag, they only fill gaps. Tables that exist only in the database
            // and have no tagged sheet are not included.
            Dictionary<string, NormTableStruct> _Dictionary = new Dictionary<string, NormTableStruct>();
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                //获取工作簿中的规范表
                TagerStruct[] tables = cellUtility.GetSheeTagItems(Cell.Cell.Sheets[i], "@TABLENAME");
                if (tables.Length == 0) continue;
                string tablename = tables[0].Content;
                //每个规范表作为一个NormTableStruct结构存入字典中
                NormTableStruct nt = new NormTableStruct();
                _Dictionary.Add(tablename, nt);
                nt.TableName = tablename;
                //获取页面布局中规范表中的规范属性
                TagerStruct[] normColumns = cellUtility.GetSheeTagItems(Cell.Cell.Sheets[i], "@NORMCOLUMN");
                //每个规范字段以NormTager添加到NormTableStruct的字典Fields中;并以NormTableStruct的description作为key添加到NormTableStruct的字典Description中
                for (int j = 0; j < normColumns.Length; j++)
                {
                    nt.TableName = tablename;
                    string content = normColumns[j].Content;
                    NormTager nTager = new NormTager();
                    nTager.Deserialize(content);
                    nt.Fields.Add(nTager.COLNAME, nTager);
                    nt.FieldDescriptions.Add(nTager.DESCRIPTION, nTager);
                }
                //从数据库中获取规范字段属性定义
                string normsql = "select * from SYS_NORM_COLUMNS where TABLENAME = '" + tablename.Replace("'", "''") + "'";
                DataTable dt1 = DACClient.GetDataTable(normsql);
                for (int j = 0; j < dt1.Rows.Count; j++)
                {
                    string fieldname = dt1.Rows[j]["COLNAME"].ToString();
                    string fielddesc = dt1.Rows[j]["DESCRIPTION"].ToString();
                    //工作簿中已经定义的不再添加到Fields中
                    if (nt.Fields.ContainsKey(fieldname))
                        continue;
                    if (nt.FieldDescriptions.ContainsKey(fielddesc))
                        continue;
                    //添加到Fields中
                    NormTager nTager = new NormTager();
                    // Each value is turned into text before parsing. A database NULL becomes an
                    // empty string and, like any non-numeric text, makes int.Parse throw
                    // FormatException, which nothing here catches.
                    nTager.CANBIZEDIT = int.Parse(dt1.Rows[j]["CANBIZEDIT"].ToString());
                    nTager.CANBIZSEE = int.Parse(dt1.Rows[j]["CANBIZSEE"].ToString());
                    nTager.CODE = dt1.Rows[j]["CODE"].ToString();
                    nTager.CODEFML = dt1.Rows[j]["CODEFML"].ToString();
                    nTager.COLLENGHT = int.Parse(dt1.Rows[j]["COLLENGHT"].ToString());
                    nTager.COLNAME = dt1.Rows[j]["COLNAME"].ToString();
                    nTager.COLORDER = int.Parse(dt1.Rows[j]["COLORDER"].ToString());
                    nTager.COLTYPE = dt1.Rows[j]["COLTYPE"].ToString();
                    nTager.COMPUTEFML = dt1.Rows[j]["COMPUTEFML"].ToString();
                    nTager.DECIMALLEN = int.Parse(dt1.Rows[j]["DECIMALLEN"].ToString());
                    nTager.DEMOS = dt1.Rows[j]["DEMOS"].ToString();
                    nTager.DESCRIPTION = dt1.Rows[j]["DESCRIPTION"].ToString();
                    nTager.DISPTYPE = dt1.Rows[j]["DISPTYPE"].ToString();
                    nTager.ID = dt1.Rows[j]["ID"].ToString();
                    nTager.NULLABLE = dt1.Rows[j]["NULLABLE"].ToString();
                    nTager.OPENTYPE = dt1.Rows[j]["OPENTYPE"].ToString();
                    nTager.REFFML = dt1.Rows[j]["REFFML"].ToString();
                    nTager.TABLENAME = dt1.Rows[j]["TABLENAME"].ToString();
                    nTager.VERIFYFML = dt1.Rows[j]["VERIFYFML"].ToString();
                    // Both keys were checked just above, so these Adds cannot meet a key from the
                    // workbook or from an earlier database row.
                    nt.Fields.Add(nTager.COLNAME, nTager);
                    nt.FieldDescriptions.Add(nTager.DESCRIPTION, nTager);
                }

            }
            return _Dictionary;
        }
        /// <summary>
        /// 获取数据库中指定表的规范属性
        /// </summary>
        /// <param name="TableName">规范表名</param>
        public static NormTableStruct GetTableDictionary(string TableName)
        {
            // Database-only variant for one table, with no workbook involved. When no rows match,
            // it returns an empty NormTableStruct rather than null.
            NormTableStruct nt = new NormTableStruct();
            //从数据库中获取规范字段属性定义
            string normsql = "select * from SYS_NORM_COLUMNS where TABLENAME = '" + (TableName ?? "").Replace("'", "''") + "'";
            DataTable dt1 = DACClient.GetDataTable(normsql);
            for (int j = 0; j < dt1.Rows.Count; j++)
            {
                string fieldname = dt1.Rows[j]["COLNAME"].ToString();
                string fielddesc = dt1.Rows[j]["DESCRIPTION"].ToString();
                //已经定义的不再添加到Fields中
                if (nt.Fields.ContainsKey(fieldname))
                    continue;
                if (nt.FieldDescriptions.ContainsKey(fielddesc))
                    continue;
                //添加到Fields中
                NormTager nTager = new NormTager();
                // An integer column holding NULL or non-numeric text throws FormatException out of
                // this method.
                nTager.CANBIZEDIT = int.Parse(dt1.Rows[j]["CANBIZEDIT"].ToString());
                nTager.CANBIZSEE = int.Parse(dt1.Rows[j]["CANBIZSEE"].ToString());
                nTager.CODE = dt1.Rows[j]["CODE"].ToString();
                nTager.CODEFML = dt1.Rows[j]["CODEFML"].ToString();
                nTager.COLLENGHT = int.Parse(dt1.Rows[j]["COLLENGHT"].ToString());
                nTager.COLNAME = dt1.Rows[j]["COLNAME"].ToString();
                nTager.COLORDER = int.Parse(dt1.Rows[j]["COLORDER"].ToString());
                nTager.COLTYPE = dt1.Rows[j]["COLTYPE"].ToString();
                nTager.COMPUTEFML = dt1.Rows[j]["COMPUTEFML"].ToString();
                nTager.DECIMALLEN = int.Parse(dt1.Rows[j]["DECIMALLEN"].ToString());
                nTager.DEMOS = dt1.Rows[j]["DEMOS"].ToString();
                nTager.DESCRIPTION = dt1.Rows[j]["DESCRIPTION"].ToString();
                nTager.DISPTYPE = dt1.Rows[j]["DISPTYPE"].ToString();
                nTager.ID = dt1.Rows[j]["ID"].ToString();
                nTager.NULLABLE = dt1.Rows[j]["NULLABLE"].ToString();
                nTager.OPENTYPE = dt1.Rows[j]["OPENTYPE"].ToString();
                nTager.REFFML = dt1.Rows[j]["REFFML"].ToString();
                nTager.TABLENAME = dt1.Rows[j]["TABLENAME"].ToString();
                nTager.VERIFYFML = dt1.Rows[j]["VERIFYFML"].ToString();
                nt.Fields.Add(nTager.COLNAME, nTager);
                nt.FieldDescriptions.Add(nTager.DESCRIPTION, nTager);
            }
            // The requested name is recorded as nt.TableName.
            nt.TableName = TableName;
            return nt;
        }
        #endregion
        #region 使用DataSet作为数据传输和存储结构
        /// <summary>
        /// 规范属性的DataSet结构定义
        /// </summary>
        public static DataSet GetNormColumnStruct()
        {
            // Each call returns a new, empty set, so callers can fill it independently. Written by
            // Serialize, a filled set looks like
            // <NormTagerSet><NormTagerTable><NAME>…</NAME><VALUE>…</VALUE></NormTagerTable></NormTagerSet>.
            // Text read back must use these exact names.
            DataSet ds = new DataSet("NormTagerSet");

            DataTable table = new DataTable("NormTagerTable");
            table.Columns.Add(new DataColumn("NAME", typeof(string)));
            table.Columns.Add(new DataColumn("VALUE", typeof(string)));
            ds.Tables.Add(table);
            return ds;
        }
        /// <summary>
        /// 关联标签定义的DataSet结构
        /// </summary>
        public static DataSet GetLinkMarkStruct()
        {
            // The set name D1 and the table names T1 and T2 become the XML element names, so
            // DeSerializeLinkMark can load only text written with the same names.
            DataSet ds = new DataSet("D1");
            DataTable t1 = new DataTable("T1");
            ds.Tables.Add(t1);
            t1.Columns.Add(new DataColumn("FROMCOL", typeof(string)));
            t1.Columns.Add(new DataColumn("TOCOL", typeof(string)));
            // ISCORECOL is typed bool. When loading, its element text must parse as a Boolean such
            // as true or false, otherwise ReadXml throws and DeSerialize returns null.
            t1.Columns.Add(new DataColumn("ISCORECOL", typeof(bool)));

            DataTable t2 = new DataTable("T2");
            ds.Tables.Add(t2);
            t2.Columns.Add(new DataColumn("FROMTABLENAME", typeof(string)));
            t2.Columns.Add(new DataColumn("TOTABLENAME", typeof(string)));
            t2.Columns.Add(new DataColumn("FROMTABLEDESC", typeof(string)));
            t2.Columns.Add(new DataColumn("TOTABLEDESC", typeof(string)));

            return ds;
        }
        /// <summary>
        /// 在查询所需设置的查询条件的DataSet结构
        /// </summary>
        public static DataSet GetConditionStruct()
        {
            // CODE and MARK are two independent tables with no DataRelation, so a MARK row carries
            // no link to any CODE row. Every column is a string, so a numeric VALUE is kept as
            // text after a round trip.
            DataSet ds = new DataSet("CONDITIONS");

            DataTable codeTable = new DataTable("CODE");
            ds.Tables.Add(codeTable);
            codeTable.Columns.Add(new DataColumn("CODE", typeof(string)));//编号条件

            DataTable markTable = new DataTable("MARK");
            ds.Tables.Add(markTable);
            markTable.Columns.Add(new DataColumn("COLEXP", typeof(string)));//属性列
            markTable.Columns.Add(new DataColumn("COMPARE", typeof(string)));//比较符
            markTable.Columns.Add(new DataColumn("VALUE", typeof(string)));//值
            markTable.Columns.Add(new DataColumn("ANDOR", typeof(string)));//条件间的关系

            return ds;
        }
        /// <summary>
        /// 自定义界面中设置信息的DataSet结构
        /// </summary>
        public static DataSet GetSetupStruct()
        {
            // FORLDER and CONTENT both store ORDERINDEX as text. Sorting through a DataView
            // therefore compares strings, and "10" sorts before "9".
            DataSet ds = new DataSet("SETUP");

            DataTable setupInfoTable = new DataTable("SETUPINFO");
            ds.Tables.Add(setupInfoTable);
            setupInfoTable.Columns.Add(new DataColumn("NAME", typeof(string)));
            setupInfoTable.Columns.Add(new DataColumn("VALUE", typeof(string)));

            DataTable folderTable = new DataTable("FORLDER");
            ds.Tables.Add(folderTable);
            folderTable.Columns.Add(new DataColumn("ID", typeof(string)));
            folderTable.Columns.Add(new DataColumn("CODE", typeof(string)));
            folderTable.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));
            folderTable.Columns.Add(new DataColumn("ORDERINDEX", typeof(string)));

            DataTable contentTable = new DataTable("CONTENT");
            ds.Tables.Add(contentTable);
            contentTable.Columns.Add(new DataColumn("ID", typeof(string)));
            contentTable.Columns.Add(new DataColumn("CODE", typeof(string)));
            contentTable.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));
            contentTable.Columns.Add(new DataColumn("OFFORLDER", typeof(string)));
            contentTable.Columns.Add(new DataColumn("TYPEFLAG", typeof(string)));
            contentTable.Columns.Add(new DataColumn("SCDL", typeof(string)));
            contentTable.Columns.Add(new DataColumn("ORDERINDEX", typeof(string)));

            return ds;
        }
        /// <summary>
        /// 树模式界面的DataSet结构
        /// </summary>
        public static DataSet GetUIStruct()
        {
            // No DataRelation joins these tables, so nothing checks that an ACTIONS row's COMMNAME
            // or COMMID matches a COMMANDS row. COMMLEVEL, INDEX and ROUND are int columns, so
            // their XML text must parse as integers when loading.
            DataSet ds = new DataSet("UIS");
            //界面集
            DataTable uiTable = new DataTable("UI");
            // UI must stay the first table, because SerializeUI writes its rows through Tables[0].
            ds.Tables.Add(uiTable);
            uiTable.Columns.Add(new DataColumn("ID", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UIDLL", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UITYPE", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UILOCATION", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UISIZE", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UIDOCK", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UIANCHOR", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UIBACKCOLOR", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UIFORECOLOR", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UIFONT", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UISHEETS", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UITEXT", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UIFRONTINDEX", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UIINDEX", typeof(string)));
            uiTable.Columns.Add(new DataColumn("CROSSFML", typeof(string)));
            uiTable.Columns.Add(new DataColumn("TEXTALIGN", typeof(string)));
            uiTable.Columns.Add(new DataColumn("UITREENAME", typeof(string)));
            //布置集
            DataTable commandsTable = new DataTable("COMMANDS");
            ds.Tables.Add(commandsTable);
            commandsTable.Columns.Add(new DataColumn("COMMNAME", typeof(string)));
            commandsTable.Columns.Add(new DataColumn("COMMTYPE", typeof(string)));
            commandsTable.Columns.Add(new DataColumn("COMMLEVEL", typeof(int)));
            commandsTable.Columns.Add(new DataColumn("DEMOS", typeof(string)));
            commandsTable.Columns.Add(new DataColumn("ID", typeof(string)));
            //布置行为集
            DataTable actionsTable = new DataTable("ACTIONS");
            ds.Tables.Add(actionsTable);
            actionsTable.Columns.Add(new DataColumn("COMMNAME", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("INDEX", typeof(int)));
            actionsTable.Columns.Add(new DataColumn("ACTIONTYPE", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("EXPRESSION", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("ROUND", typeof(int)));
            actionsTable.Columns.Add(new DataColumn("DEMOS", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("COMMID", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("ID", typeof(string)));

            return ds;
        }
        /// <summary>
        /// 主子型界面的DataSet结构
        /// </summary>
        public static DataSet GetMainSubUIStruct()
        {
            // Uses the same set name UIS and the same COMMANDS and ACTIONS table names as
            // GetUIStruct, with extra columns. Under IgnoreSchema, loading XML written from one
            // layout into the other keeps only the tables and columns both define, and the extra
            // columns stay null.
            DataSet ds = new DataSet("UIS");
            //主表单界面集
            DataTable table = new DataTable("MAINSHEETS"); ds.Tables.Add(table);
            table.Columns.Add(new DataColumn("ID", typeof(string)));
            table.Columns.Add(new DataColumn("UIDLL", typeof(string)));
            table.Columns.Add(new DataColumn("UITYPE", typeof(string)));
            table.Columns.Add(new DataColumn("UILOCATION", typeof(string)));
            table.Columns.Add(new DataColumn("UISIZE", typeof(string)));
            table.Columns.Add(new DataColumn("UIDOCK", typeof(string)));
            table.Columns.Add(new DataColumn("UIANCHOR", typeof(string)));
            table.Columns.Add(new DataColumn("UIBACKCOLOR", typeof(string)));
            table.Columns.Add(new DataColumn("UIFORECOLOR", typeof(string)));
            table.Columns.Add(new DataColumn("UIFONT", typeof(string)));
            table.Columns.Add(new DataColumn("UISHEETS", typeof(string)));
            table.Columns.Add(new DataColumn("UITEXT", typeof(string)));
            table.Columns.Add(new DataColumn("UIFRONTINDEX", typeof(string)));
            table.Columns.Add(new DataColumn("UIINDEX", typeof(string)));
            table.Columns.Add(new DataColumn("CROSSFML", typeof(string)));
            table.Columns.Add(new DataColumn("TEXTALIGN", typeof(string)));
            table.Columns.Add(new DataColumn("UITREENAME", typeof(string)));
            table.Columns.Add(new DataColumn("QUICKTIPS", typeof(string)));
            table.Columns.Add(new DataColumn("QUICKCONS", typeof(string)));
            //主表单布置集
            DataTable commandsTable = new DataTable("COMMANDS"); ds.Tables.Add(commandsTable);
            commandsTable.Columns.Add(new DataColumn("COMMNAME", typeof(string)));
            commandsTable.Columns.Add(new DataColumn("COMMTYPE", typeof(string)));
            commandsTable.Columns.Add(new DataColumn("COMMLEVEL", typeof(int)));
            commandsTable.Columns.Add(new DataColumn("DEMOS", typeof(string)));
            commandsTable.Columns.Add(new DataColumn("ID", typeof(string)));
            commandsTable.Columns.Add(new DataColumn("TABLENAME", typeof(string)));
            commandsTable.Columns.Add(new DataColumn("PRECON", typeof(string)));
            commandsTable.Columns.Add(new DataColumn("ENDCON", typeof(string)));
            //主表单布置行为集
            DataTable actionsTable = new DataTable("ACTIONS"); ds.Tables.Add(actionsTable);
            actionsTable.Columns.Add(new DataColumn("COMMNAME", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("INDEX", typeof(int)));
            actionsTable.Columns.Add(new DataColumn("ACTIONTYPE", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("EXPRESSION", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("ROUND", typeof(int)));
            actionsTable.Columns.Add(new DataColumn("DEMOS", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("COMMID", typeof(string)));
            actionsTable.Columns.Add(new DataColumn("ID", typeof(string)));

            //从表单界面集
            table = new DataTable("SUBSHEETS"); ds.Tables.Add(table);
            table.Columns.Add(new DataColumn("ID", typeof(string)));
            table.Columns.Add(new DataColumn("UIDLL", typeof(string)));
            table.Columns.Add(new DataColumn("UITYPE", typeof(string)));
            table.Columns.Add(new DataColumn("UILOCATION", typeof(string)));
            table.Columns.Add(new DataColumn("UISIZE", typeof(string)));
            table.Columns.Add(new DataColumn("UIDOCK", typeof(string)));
            table.Columns.Add(new DataColumn("UIANCHOR", typeof(string)));
            table.Columns.Add(new DataColumn("UIBACKCOLOR", typeof(string)));
            table.Columns.Add(new DataColumn("UIFORECOLOR", typeof(string)));
            table.Columns.Add(new DataColumn("UIFONT", typeof(string)));
            table.Columns.Add(new DataColumn("UISHEETS", typeof(string)));
            table.Columns.Add(new DataColumn("UITEXT", typeof(string)));
            table.Columns.Add(new DataColumn("UIFRONTINDEX", typeof(string)));
            table.Columns.Add(new DataColumn("UIINDEX", typeof(string)));
            table.Columns.Add(new DataColumn("CROSSFML", typeof(string)));
            table.Columns.Add(new DataColumn("TEXTALIGN", typeof(string)));
            table.Columns.Add(new DataColumn("UITREENAME", typeof(string)));
            table.Columns.Add(new DataColumn("QUICKTIPS", typeof(string)));
            table.Columns.Add(new DataColumn("QUICKCONS", typeof(string)));
            //树导航界面组
            table = new DataTable("NAVTREE"); ds.Tables.Add(table);
            table.Columns.Add(new DataColumn("ID", typeof(string)));
            table.Columns.Add(new DataColumn("UIDLL", typeof(string)));
            table.Columns.Add(new DataColumn("UITYPE", typeof(string)));
            table.Columns.Add(new DataColumn("UILOCATION", typeof(string)));
            table.Columns.Add(new DataColumn("UISIZE", typeof(string)));
            table.Columns.Add(new DataColumn("UIDOCK", typeof(string)));
            table.Columns.Add(new DataColumn("UIANCHOR", typeof(string)));
            table.Columns.Add(new DataColumn("UIBACKCOLOR", typeof(string)));
            table.Columns.Add(new DataColumn("UIFORECOLOR", typeof(string)));
            table.Columns.Add(new DataColumn("UIFONT", typeof(string)));
            table.Columns.Add(new DataColumn("UISHEETS", typeof(string)));
            table.Columns.Add(new DataColumn("UITEXT", typeof(string)));
            table.Columns.Add(new DataColumn("UIFRONTINDEX", typeof(string)));
            table.Columns.Add(new DataColumn("UIINDEX", typeof(string)));
            table.Columns.Add(new DataColumn("CROSSFML", typeof(string)));
            table.Columns.Add(new DataColumn("TEXTALIGN", typeof(string)));
            table.Columns.Add(new DataColumn("UITREENAME", typeof(string)));
            table.Columns.Add(new DataColumn("QUICKTIPS", typeof(string)));
            table.Columns.Add(new DataColumn("QUICKCONS", typeof(string)));
            table.Columns.Add(new DataColumn("GLOBALVAR", typeof(string)));
            //树导航界面项明细集
            table = new DataTable("DETAILCOLS"); ds.Tables.Add(table);
            // DETAILCOLS and COMPUTECOLS share TABLENAME, COLEP and ISMAIN with QUICKCOLS. ISMAIN
            // is Boolean, so its XML text must read as true or false to load.
            table.Columns.Add(new DataColumn("TABLENAME", typeof(string)));
            table.Columns.Add(new DataColumn("COLEP", typeof(string)));
            table.Columns.Add(new DataColumn("ISMAIN", typeof(bool)));
            //计算完备导航集
            table = new DataTable("COMPUTECOLS"); ds.Tables.Add(table);
            table.Columns.Add(new DataColumn("TABLENAME", typeof(string)));
            table.Columns.Add(new DataColumn("COMPUTETYPE", typeof(string)));
            table.Columns.Add(new DataColumn("COLEP", typeof(string)));
            table.Columns.Add(new DataColumn("ISMAIN", typeof(bool)));
            //布局信息表结构
            table = new DataTable("LayOutInfo"); ds.Tables.Add(table);
            // Both sizes are int columns, unlike the comma-joined text used for UISIZE in the
            // sheet tables.
            table.Columns.Add(new DataColumn("MainTableContainerHeight", typeof(int)));
            table.Columns.Add(new DataColumn("LeftWidth", typeof(int)));
            //接口组
            table = new DataTable("INTERFACES"); ds.Tables.Add(table);
            table.Columns.Add(new DataColumn("ID", typeof(string)));
            table.Columns.Add(new DataColumn("INDEX", typeof(int)));
            table.Columns.Add(new DataColumn("DESCRIPTION", typeof(string)));
            table.Columns.Add(new DataColumn("DLLNAME", typeof(string)));
            table.Columns.Add(new DataColumn("CLASSNAME", typeof(string)));
            table.Columns.Add(new DataColumn("METHODNAME", typeof(string)));
            table.Columns.Add(new DataColumn("EVENTTYPE", typeof(string)));
            table.Columns.Add(new DataColumn("EVENT", typeof(string)));
            table.Columns.Add(new DataColumn("INVOKETIME", typeof(string)));
            table.Columns.Add(new DataColumn("TYPEFLAG", typeof(string)));
            table.Columns.Add(new DataColumn("CONTENTS", typeof(string)));
            // 界面扩展信息
            table = new DataTable("TOTAL"); ds.Tables.Add(table);

            return ds;
        }
        /// <summary>
        /// 快速定位界面中的快速定位项结构
        /// </summary>
        public static DataSet GetQuickUIStruct()
        {
            DataSet ds = new DataSet("QUICK");

            DataTable quickColsTable = new DataTable("QUICKCOLS");
            ds.Tables.Add(quickColsTable);
            quickColsTable.Columns.Add(new DataColumn("TABLENAME", typeof(string)));
            quickColsTable.Columns.Add(new DataColumn("SHEETID", typeof(string)));
            quickColsTable.Columns.Add(new DataColumn("COLEP", typeof(string)));
            quickColsTable.Columns.Add(new DataColumn("ISMAIN", typeof(bool)));

            return ds;
        }
        /// <summary>
        /// 模板间的关联行为存储结构
        /// </summary>
        public static DataSet GetActionStruct()
        {
            // The set is named ACTIONS, but its only table is ACTION. Its rows serialize as ACTION
            // elements under an ACTIONS root, a different shape from the ACTIONS table inside the
            // UI layouts.
            DataSet ds = new DataSet("ACTIONS");
            //界面集
            DataTable actionTable = new DataTable("ACTION");
            ds.Tables.Add(actionTable);
            actionTable.Columns.Add(new DataColumn("FROMTBL", typeof(string)));
            actionTable.Columns.Add(new DataColumn("TOTBL", typeof(string)));
            actionTable.Columns.Add(new DataColumn("FROMCOL", typeof(string)));
            actionTable.Columns.Add(new DataColumn("TOCOL", typeof(string)));
            actionTable.Columns.Add(new DataColumn("MAINTYPE", typeof(string)));
            actionTable.Columns.Add(new DataColumn("SUBTYPE", typeof(string)));
            return ds;
        }
        #endregion

        #region 序列化和反序列化方法的定义
        /// <summary>
        ///将DataSet序列化XML
        /// </summary>
        public static string Serialize(DataSet d)
        {
            // Writes row data without an inline schema, so the text can be read back only into a
            // DataSet whose tables already exist, as the Get…Struct methods provide. Any exception
            // gives an empty string instead of propagating.
            try
            {
                MemoryStream s = new MemoryStream();
                d.WriteXml(s, XmlWriteMode.IgnoreSchema);
                byte[] b = s.ToArray();
                s.Close();
                return Encoding.UTF8.GetString(b);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        ///将XML反序列化到DataSet
        /// </summary>
        public static DataSet DeSerialize(DataSet d, string xml)
        {
            try
            {
                // The DataSet passed in is the one filled and returned, so the caller's object
                // holds the loaded rows too. With IgnoreSchema, elements that match an existing
                // table or column load, and all others are discarded without error. Any exception,
                // such as malformed XML or text that does not fit a typed column, returns null.
                byte[] b = Encoding.UTF8.GetBytes(xml);
                MemoryStream s = new MemoryStream(b);
                XmlReaderSettings settings = new XmlReaderSettings();
                // Prohibiting DTD processing makes text that declares a DTD throw, which turns
                // into a null return. A null resolver means no external resource is fetched while
                // reading.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                XmlReader reader = XmlReader.Create(s, settings);
                d.ReadXml(reader, XmlReadMode.IgnoreSchema);
                reader.Close();
                s.Close();
                return d;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将规范字段的XML转换为DataSet
        /// </summary>
        public static DataSet DeSerializeNormColumn(string xml)
        {
            try
            {
                // DeSerialize already turns any failure into null, so the result is either a
                // filled NormTagerSet layout or null.
                DataSet _ds = GetNormColumnStruct();
                _ds = DeSerialize(_ds, xml);
                return _ds;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将规范表的帮助关联关系XML转换为DataSet
        /// </summary>
        public static DataSet DeSerializeLinkMark(string xml)
        {
            try
            {
                // Returns a D1 layout filled from the text, or null when the text cannot be read
                // into it.
                DataSet _ds = GetLinkMarkStruct();
                _ds = DeSerialize(_ds, xml);
                return _ds;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将界面的布局组成字符串
        /// </summary>
        public static string SerializeUI(ContainerControl Container)
        {
            // Walks the container's direct child controls and writes one UI row per
            // INormContainer, recording its type, geometry, colors, font and linked sheet IDs as
            // text. The set is then turned into XML. A null container returns an empty string, the
            // same value Serialize gives on failure.
            if (Container == null) return "";
            DataSet _ds = NormUtility.GetUIStruct();
            for (int i = 0; i < Container.Controls.Count; i++)
            {
                // Controls that do not implement INormContainer are skipped, but i still counts
                // them. UIINDEX therefore keeps each panel's position in Container.Controls and
                // can have gaps: for [button, panelA, panelB] it is 1 and 2.
                if (!(Container.Controls[i] is INormContainer)) continue;
                INormContainer _Cont = Container.Controls[i] as INormContainer;
                DataRow controw = _ds.Tables[0].NewRow();
                // Path.GetFileName keeps only the last segment of the assembly's CodeBase URI. A
                // URI ending in /Lib.dll yields Lib.dll.
                string dll = Path.GetFileName(typeof(NormUtility).Assembly.CodeBase);
                string sheetlist = ""; ;
                if (_Cont.关联表单 != null)
                {
                    if (_Cont.关联表单.Sheets != null)
                    {
                        for (int j = 0; j < _Cont.关联表单.Sheets.Length; j++)
                        {
                            // Sheets with a null or empty SheetID are left out. IDs S1, empty, S2
                            // build "S1;S2;", and TrimEnd then gives "S1;S2". With no sheets the
                            // value is an empty string.
                            if (string.IsNullOrEmpty(_Cont.关联表单.Sheets[j].SheetID))
                                continue;
                            sheetlist += _Cont.关联表单.Sheets[j].SheetID + ";";
                        }
                    }
                }
                sheetlist = sheetlist.TrimEnd(";".ToCharArray());
                // A new GUID is generated per row on every call, so serializing the same screen
                // twice gives different IDs.
                controw["ID"] = System.Guid.NewGuid().ToString();
                controw["UIDLL"] = dll;
                controw["UITYPE"] = _Cont.GetType().FullName;
                // Location and size are stored as "X,Y" and "Width,Height" text, for example
                // "10,20" and "300,200".
                controw["UILOCATION"] = _Cont.位置.X.ToString() + "," + _Cont.位置.Y.ToString();
                controw["UISIZE"] = _Cont.大小.Width + "," + _Cont.大小.Height;
                controw["UIDOCK"] = ((int)_Cont.停靠方式).ToString();
                controw["UIANCHOR"] = ((int)_Cont.自适应方式).ToString();
                // Only R, G and B are kept, so alpha is not stored. Pure red becomes "255,0,0".
                controw["UIBACKCOLOR"] = _Cont.背景颜色.R + "," + _Cont.背景颜色.G + "," + _Cont.背景颜色.B;
                controw["UIFORECOLOR"] = _Cont.字体颜色.R + "," + _Cont.字体颜色.G + "," + _Cont.字体颜色.B;
                // Name, Size and the numeric value of Style are joined by commas. A bold 9-point
                // Arial font becomes "Arial,9,1".
                controw["UIFONT"] = _Cont.字体.Name + "," + _Cont.字体.Size + "," + ((int)_Cont.字体.Style).ToString();
                controw["UISHEETS"] = sheetlist;
                controw["UITEXT"] = _Cont.描述;
                controw["UIFRONTINDEX"] = _Cont.FrontIndex.ToString();
                // Assigning the int index and the int alignment to string columns stores their
                // text form. UITREENAME is never set, so it stays DBNull and WriteXml leaves it
                // out.
                controw["UIINDEX"] = i;
                controw["CROSSFML"] = _Cont.CrossFormulars;
                controw["TEXTALIGN"] = (int)_Cont.字体对齐方式;
                _ds.Tables[0].Rows.Add(controw);
                //关联标签定义
                if (_Cont.MarkSet != null)
                {
                    // For a container with a MarkSet, every table except UI is removed, so
                    // COMMANDS and ACTIONS disappear. The MarkSet's second and third tables are
                    // appended in their place. A later container with a MarkSet removes the tables
                    // an earlier one added and appends its own.
                    for (int j = _ds.Tables.Count - 1; j >= 0; j--)
                    { if (j != 0) _ds.Tables.RemoveAt(j); }
                    // Copy is required because a DataTable can belong to only one DataSet, and
                    // adding the MarkSet's own table would throw ArgumentException. The MarkSet
                    // must have at least three tables, or the index throws.
                    _ds.Tables.Add(_Cont.MarkSet.Tables[1].Copy());
                    _ds.Tables.Add(_Cont.MarkSet.Tables[2].Copy());
                }

            }
            // Commits the added rows so they are held as unchanged. WriteXml without a diffgram
            // writes the current row values either way.
            _ds.AcceptChanges();
            // A serialization failure comes back as an empty string, the same value returned for a
            // null container.
            return NormUtility.Serialize(_ds);
        }
        #endregion
    }
}
