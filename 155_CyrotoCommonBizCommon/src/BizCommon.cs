/*
 * Static business helpers shared by the screens. Table, column, code-column, reference and
 * tree metadata are read from the client cache (Cache.TableDictionary: SYS_TABLES, SYS_COLUMNS,
 * SYS_COLTYPES, SYS_COLREFS, SYS_CODECOL, SYS_DICTIONARY, SYS_TBLRELAION, SYS_USERS); row data is
 * read through DACClient. Tree helpers work on the Selection tags of the nodes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Services;

namespace Cyroto.Client
{
    /// <summary>
    /// 业务公共方法
    /// </summary>
    public static partial class BizCommon
    {
        /// <summary>
        /// 列的参照类型（同一类型在各处有不同的名字）
        /// </summary>
        public enum RefType
        {
            /// <summary>
            /// 无参照，值原样显示
            /// </summary>
            None = 0,
            /// <summary>
            /// These names share the value 0 with None, so a value of any of them compares equal to
            /// None; turning such a value into text can give any one of the names that share 0.
            /// </summary>
            None_Ref = 0,
            Common = 0,
            Unit = 0,
            RefLocal = 0,
            BEYOND = 0,
            REF_REF = 0,
            图片类型 = 0,
            /// <summary>
            /// 字典参照
            /// </summary>
            DictionaryRef = 1,
            /// <summary>
            /// These names equal DictionaryRef. GetRefType returns DictionaryRef, and that value
            /// matches every one of them.
            /// </summary>
            DicRef = 1,
            dict = 1,
            /// <summary>
            /// 表参照
            /// </summary>
            TableRef = 2,
            /// <summary>
            /// These names equal TableRef. Any value GetRefType returns for a table reference
            /// matches each of them.
            /// </summary>
            Ref = 2,
            RelateTableRef = 2,
            table = 2,
            ByCol = 2
        }

        #region 缓存
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted literal in a
        /// DataTable.Select filter or a SQL string: a'b becomes a''b. A null value becomes an empty
        /// string.
        /// </summary>
        private static string Text(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Returns null when the cache has not been loaded or does not hold the named table.
        /// </summary>
        private static DataTable CacheTable(string TableName)
        {
            return Cache.TableDictionary == null ? null : Cache.TableDictionary.Tables[TableName];
        }
        /// <summary>
        /// Returns an empty array rather than null when the table is missing, so callers only need
        /// to test Length. Filter uses DataTable expression syntax.
        /// </summary>
        private static DataRow[] CacheRows(string TableName, string Filter)
        {
            DataTable dt = CacheTable(TableName);
            return dt == null ? new DataRow[0] : dt.Select(Filter);
        }
        /// <summary>
        /// When several SYS_COLUMNS rows match, only the first is used. Returns null when the
        /// column is not registered.
        /// </summary>
        private static DataRow ColumnRow(string TableName, string ColName)
        {
            DataRow[] rows = CacheRows("SYS_COLUMNS", "TABLENAME = '" + Text(TableName) + "' AND COLNAME = '" + Text(ColName) + "'");
            return rows.Length > 0 ? rows[0] : null;
        }
        /// <summary>
        /// Returns the first SYS_COLREFS row for the column, or null. Every reference helper below
        /// starts from this row.
        /// </summary>
        private static DataRow ColRefRow(string TableName, string ColName)
        {
            DataRow[] rows = CacheRows("SYS_COLREFS", "TABLENAME = '" + Text(TableName) + "' AND COLNAME = '" + Text(ColName) + "'");
            return rows.Length > 0 ? rows[0] : null;
        }
        /// <summary>
        /// Null and DBNull become an empty string. A byte array is decoded as UTF-8, so a field
        /// held as binary still yields its text, such as EXPRESSION or GRIDVIEW.
        /// </summary>
        private static string FieldText(object value)
        {
            if (value == null || value == DBNull.Value)
                return "";
            byte[] bytes = value as byte[];
            return bytes != null ? Encoding.UTF8.GetString(bytes) : value.ToString();
        }
        /// <summary>
        /// 从服务器重新读取客户端缓存
        /// </summary>
        public static void GetCache()
        {
            // Every helper in this class reads Cache.TableDictionary at call time and keeps no
            // copy of its own, so nothing here needs clearing after a reload.
            Agent.LoadCacheFromServer();
        }
        /// <summary>
        /// 缓存表在缓存数据集中的序号，没有为 -1
        /// </summary>
        public static int GetCurTable(string TableName)
        {
            // The name is trimmed and upper-cased before the lookup, so " sys_users " finds
            // SYS_USERS. TableName must not be null.
            return Cache.TableDictionary == null ? -1 : Cache.TableDictionary.Tables.IndexOf(TableName.Trim().ToUpper());
        }
        /// <summary>
        /// 字典表（SYS_DICTIONARY）
        /// </summary>
        public static DataTable GetDataTable()
        {
            return CacheTable("SYS_DICTIONARY");
        }
        public static DataSet GetDataSet(string sql)
        {
            return DACClient.GetDataSet(sql);
        }
        #endregion

        #region 表和列
        /// <summary>
        /// 表的中文描述，没有登记时返回表名
        /// </summary>
        public static string GetTableDesc(string TableName)
        {
            // A table with no row, or an empty DESCRIPTION, falls back to its own name, so the
            // result is never empty for a non-empty name.
            DataRow[] rows = CacheRows("SYS_TABLES", "TABLENAME = '" + Text(TableName) + "'");
            return rows.Length > 0 && rows[0]["DESCRIPTION"].ToString() != "" ? rows[0]["DESCRIPTION"].ToString() : TableName;
        }
        /// <summary>
        /// 列的中文描述，没有登记时返回列名
        /// </summary>
        public static string GetColDesc(string TableName, string ColName)
        {
            // Same fallback as GetTableDesc: an unregistered column, or one with an empty
            // description, yields ColName itself.
            DataRow row = ColumnRow(TableName, ColName);
            return row != null && row["DESCRIPTION"].ToString() != "" ? row["DESCRIPTION"].ToString() : ColName;
        }
        /// <summary>
        /// 列的显示类型（DATE、DATETIME、...），大写
        /// </summary>
        public static string GetColDispType(string TableName, string ColName)
        {
            DataRow row = ColumnRow(TableName, ColName);
            // Returns an empty string both for an unregistered column and for an empty DISPTYPE,
            // so callers can't tell the two apart.
            return row == null ? "" : row["DISPTYPE"].ToString().Trim().ToUpper();
        }
        /// <summary>
        /// 列的数据类型对应的 .NET 类型
        /// </summary>
        public static Type GetSysteType(string TableName, string ColName)
        {
            DataRow row = ColumnRow(TableName, ColName);
            string type = row == null ? "" : row["COLTYPE"].ToString().Trim().ToUpper();
            // The substring test runs first, so DATE, DATETIME, SMALLDATETIME and TIMESTAMP all
            // map to DateTime before the exact matches below are tried.
            if (type.Contains("DATE") || type.Contains("TIME"))
                return typeof(DateTime);
            if (type == "INT" || type == "INTEGER" || type == "SMALLINT" || type == "TINYINT")
                return typeof(int);
            if (type == "BIGINT")
                return typeof(long);
            if (type == "DECIMAL" || type == "NUMERIC" || type == "MONEY" || type == "FLOAT" || type == "REAL")
                return typeof(decimal);
            if (type == "BIT")
                return typeof(bool);
            if (type == "IMAGE" || type == "BINARY" || type == "VARBINARY")
                return typeof(byte[]);
            // Any other type, and an unregistered column, maps to string.
            return typeof(string);
        }
        /// <summary>
        /// 表的各列（SYS_COLUMNS 中的行，按 COLORDER）
        /// </summary>
        public static DataTable GetTableColumns(string TableName)
        {
            // Clone copies only the schema and ImportRow copies each row, so changes to the result
            // do not reach the cache. Unlike CacheRows, this reads SYS_COLUMNS directly, so the
            // cache must already hold it.
            DataTable columns = CacheTable("SYS_COLUMNS");
            DataTable dt = columns.Clone();
            foreach (DataRow row in columns.Select("TABLENAME = '" + Text(TableName) + "'", "COLORDER"))
                dt.ImportRow(row);
            return dt;
        }
        /// <summary>
        /// 当前用户在表上的列权限（SYS_COLAUTH：UNAUCOL 列，NOTDISP 不可见，NOTEDIT 不可编辑）
        /// </summary>
        public static DataTable GetColAuth(string TableName)
        {
            DataTable dt = CacheTable("SYS_COLAUTH");
            // When the cache lacks SYS_COLAUTH, the result is an empty table with no columns, and
            // the loop below adds nothing.
            DataTable ret = dt == null ? new DataTable("SYS_COLAUTH") : dt.Clone();
            // Only rows for the logged-in user's name are kept, so the result differs from user to
            // user on the same table.
            foreach (DataRow row in CacheRows("SYS_COLAUTH", "UNAUTBL = '" + Text(TableName) + "' AND USERNAME = '" + Text(ClientLoginInfos.ClientLoginInfo.UserName) + "'"))
                ret.ImportRow(row);
            return ret;
        }
        /// <summary>
        /// 列类型表（SYS_COLTYPES）
        /// </summary>
        public static DataTable GetColTypes()
        {
            return CacheTable("SYS_COLTYPES");
        }
        /// <summary>
        /// 列可否编辑；ColName 为空时看表中有无可编辑的列
        /// </summary>
        public static bool IsEdit(string TableName, string ColName)
        {
            string filter = "TABLENAME = '" + Text(TableName) + "'";
            if (!string.IsNullOrEmpty(ColName))
                filter += " AND COLNAME = '" + Text(ColName) + "'";
            // With no matching rows the method returns false, so an unregistered column, or a
            // table with no registered columns, counts as not editable.
            foreach (DataRow row in CacheRows("SYS_COLUMNS", filter))
            {
                // A null CANBIZEDIT counts as editable, as does any non-zero value. Only an
                // explicit 0 blocks editing.
                if (row["CANBIZEDIT"] == DBNull.Value || Convert.ToInt32(row["CANBIZEDIT"]) != 0)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 两表之间的关系，形如 "A.X = B.Y and A.Z = B.W"；无关系返回空
        /// </summary>
        public static string GetTableRelation(string FirstTable, string SecondTable)
        {
            string f = Text(FirstTable), s = Text(SecondTable);
            List<string> parts = new List<string>();
            // Relations are matched in either direction. The text keeps each row's own FIRSTTBL
            // order, so the result may name SecondTable first.
            foreach (DataRow row in CacheRows("SYS_TBLRELAION", "(FIRSTTBL = '" + f + "' AND SECONDTBL = '" + s + "') OR (FIRSTTBL = '" + s + "' AND SECONDTBL = '" + f + "')"))
            {
                parts.Add(row["FIRSTTBL"] + "." + row["FIRSTTBLCOL"] + " = " + row["SECONDTBL"] + "." + row["SECONDTBLCOL"]);
            }
            // With no matching rows, joining the empty list gives an empty string.
            return string.Join(" and ", parts.ToArray());
        }
        /// <summary>
        /// 子表中是否还有引用该行的数据
        /// </summary>
        public static bool HaveDependData(string TableName, DataRow Row)
        {
            // Each relation where TableName is the first table costs one count query. The loop
            // stops at the first child table that still has rows.
            foreach (DataRow rel in CacheRows("SYS_TBLRELAION", "FIRSTTBL = '" + Text(TableName) + "'"))
            {
                string col = rel["FIRSTTBLCOL"].ToString();
                // Skips relations whose key column is missing from the row or is null. A row with
                // no usable keys therefore reports no dependants.
                if (!Row.Table.Columns.Contains(col) || Row[col] == DBNull.Value)
                    continue;
                // The key is compared as a quoted string literal in the child table's column.
                string sql = "select count(*) from " + rel["SECONDTBL"] + " where " + rel["SECONDTBLCOL"] + " = '" + Text(Row[col].ToString()) + "'";
                object o = DACClient.ExcuteScalar(sql);
                if (o != null && o != DBNull.Value && Convert.ToInt32(o) > 0)
                    return true;
            }
            return false;
        }
        #endregion

        #region 参照
        /// <summary>
        /// 列的参照表达式（SYS_COLREFS.EXPRESSION），没有为空
        /// </summary>
        public static string GetColRefExpression(string TableName, string ColName)
        {
            DataRow row = ColRefRow(TableName, ColName);
            return row == null ? "" : FieldText(row["EXPRESSION"]);
        }
        /// <summary>
        /// 列所参照的列（SYS_COLREFS.REFEDCOLEXP，"表.列"），没有为空
        /// </summary>
        public static string GetColRefExp(string TableName, string ColName)
        {
            DataRow row = ColRefRow(TableName, ColName);
            return row == null ? "" : row["REFEDCOLEXP"].ToString();
        }
        /// <summary>
        /// 列是否有参照
        /// </summary>
        public static bool HasRefer(string TableName, string ColName)
        {
            // A column counts as referenced when either the XML expression or the
            // referenced-column text is non-blank.
            return GetColRefExpression(TableName, ColName).Trim() != "" || GetColRefExp(TableName, ColName).Trim() != "";
        }
        /// <summary>
        /// 列的参照类型：表达式为 REF_DICTIONARY 的是字典参照，REF_SHEET 或有被参照列的是表参照
        /// </summary>
        public static RefType GetRefType(string TableName, string ColName)
        {
            string exp = GetColRefExpression(TableName, ColName);
            // The expression is XML whose first DOCUMENTTYPE node picks the kind. A blank
            // expression skips parsing entirely.
            string docType = exp.Trim() == "" ? "" : XmlCoder.GetFistNodeInnerText(exp, "DOCUMENTTYPE").Trim().ToUpper();
            if (docType == "REF_DICTIONARY")
                return RefType.DictionaryRef;
            // A dictionary expression wins over REFEDCOLEXP. With an empty expression but
            // REFEDCOLEXP set, such as "T.CODE", the column is still a table reference.
            if (docType == "REF_SHEET" || GetColRefExp(TableName, ColName).Trim() != "")
                return RefType.TableRef;
            return RefType.None;
        }
        /// <summary>
        /// 参照列的值对应的显示文本；无参照或找不到时返回值本身
        /// </summary>
        public static string GetTextFromValue(string TableName, string ColName, object Value)
        {
            string value = FieldText(Value);
            // Keeps only the text after the last dot, so "A.B.COL" becomes "COL". ColName must not
            // be null; TableName is used unchanged.
            if (ColName.IndexOf('.') >= 0)
                ColName = ColName.Substring(ColName.LastIndexOf('.') + 1);
            // An empty or null value returns at once, with no cache lookup and no query.
            if (value == "")
                return value;
            RefType type = GetRefType(TableName, ColName);
            if (type == RefType.DictionaryRef)
            {
                // The CODE node of the expression names the dictionary class. The value is then
                // looked up as a CODE in that class, and its DESCRIPTION is shown.
                string dicCode = XmlCoder.GetFistNodeInnerText(GetColRefExpression(TableName, ColName), "CODE").Trim();
                DataRow[] rows = CacheRows("SYS_DICTIONARY", "CODECLASS = '" + Text(dicCode) + "' AND CODE = '" + Text(value) + "'");
                return rows.Length > 0 ? rows[0]["DESCRIPTION"].ToString() : value;
            }
            if (type == RefType.TableRef)
            {
                string refTable, codeCol, textCol;
                // When the source table or code column can't be worked out, the raw value is
                // shown.
                if (!GetRefColumns(TableName, ColName, out refTable, out codeCol, out textCol))
                    return value;
                // Each call sends one scalar query to the source table. A missing row or a null
                // text falls back to the raw value.
                object o = DACClient.ExcuteScalar("select " + textCol + " from " + refTable + " where " + codeCol + " = '" + Text(value) + "'");
                return o == null || o == DBNull.Value ? value : o.ToString();
            }
            return value;
        }
        /// <summary>
        /// 参照列的值对应的显示文本
        /// </summary>
        public static string GetReferValue(string TableName, string ColName, object Value)
        {
            return GetTextFromValue(TableName, ColName, Value);
        }
        /// <summary>
        /// 表参照的来源表、编码列和显示列：REF_SHEET 表达式的 CONTENT 数据集中，表1首行是来源表，
        /// 表0中 ISCORECOL 为 1 的行是编码列，其余第一行是显示列；否则取被参照列及其表的描述列
        /// </summary>
        private static bool GetRefColumns(string TableName, string ColName, out string RefTable, out string CodeCol, out string TextCol)
        {
            // Out parameters must be set on every return path, so all three start empty.
            RefTable = CodeCol = TextCol = "";
            string exp = GetColRefExpression(TableName, ColName);
            string content = exp.Trim() == "" ? "" : XmlCoder.GetFistNodeInnerText(exp, "CONTENT");
            if (content.Trim() != "")
            {
                // CONTENT holds a serialized DataSet. Table 1 row 0 column 0 names the source
                // table, and table 0 must have ISCORECOL and FROMCOL columns.
                DataSet ds = DataSetCoder.DeSerializeDataSetFromXml(content);
                if (ds == null || ds.Tables.Count < 2 || ds.Tables[1].Rows.Count == 0)
                    return false;
                RefTable = ds.Tables[1].Rows[0][0].ToString();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // ISCORECOL is taken as "1" or "true" in any case. If several rows are marked,
                    // the last one wins; the first unmarked row becomes the text column.
                    if (row["ISCORECOL"].ToString() == "1" || row["ISCORECOL"].ToString().ToUpper() == "TRUE")
                        CodeCol = row["FROMCOL"].ToString();
                    else if (TextCol == "")
                        TextCol = row["FROMCOL"].ToString();
                }
            }
            else
            {
                string refCol = GetColRefExp(TableName, ColName);
                // Splits at the first dot: "T.CODE" gives table "T" and code column "CODE", while
                // "A.B.C" gives table "A" and column "B.C". The text column is then fixed to
                // DESCRIPTION.
                int dot = refCol.IndexOf('.');
                if (dot < 0)
                    return false;
                RefTable = refCol.Substring(0, dot);
                CodeCol = refCol.Substring(dot + 1);
                TextCol = "DESCRIPTION";
            }
            // With no text column, the code column is used, so the lookup returns the code itself.
            if (TextCol == "")
                TextCol = CodeCol;
            // False when either the table or the code column is empty, which makes
            // GetTextFromValue show the raw value.
            return RefTable != "" && CodeCol != "";
        }
        #endregion

        #region 全局变量
        /// <summary>
        /// One scalar query on BIZ_NRM_FIELDSDETAIL. Only Key is quoted, and the column names come
        /// from the three fixed callers below. A missing row or a null yields an empty string.
        /// </summary>
        private static string GlobalField(string KeyCol, string Key, string ValueCol)
        {
            object o = DACClient.ExcuteScalar("select " + ValueCol + " from BIZ_NRM_FIELDSDETAIL where " + KeyCol + " = '" + Text(Key) + "'");
            return o == null || o == DBNull.Value ? "" : o.ToString();
        }
        /// <summary>
        /// 由全局变量编码取变量名
        /// </summary>
        public static string GetGlobalRefNameByCode(string Code)
        {
            // The name returned here is the key the two methods below take.
            return GlobalField("SYSTEM_DEFAULT_NORM_CODE", Code, "COL_NRM_DETAILNAME");
        }
        /// <summary>
        /// 由全局变量名取描述
        /// </summary>
        public static string GetGlobalRefTextByName(string Name)
        {
            return GlobalField("COL_NRM_DETAILNAME", Name, "COL_NRM_COL_NRM_DETAILDESCRIPTION");
        }
        /// <summary>
        /// 由全局变量名取类型（000001、000002、...）
        /// </summary>
        public static string GetGlobalRefTypeByName(string Name)
        {
            return GlobalField("COL_NRM_DETAILNAME", Name, "COL_NRM_FILEDTYPE");
        }
        #endregion

        #region 编码列
        private static CodeStruct GetCodeStruct(string TableName, string ColName)
        {
            // Each call builds a new CodeStruct from the first matching SYS_CODECOL row. Null
            // means not a code column, and every wrapper below turns that into its own default.
            DataRow[] rows = CacheRows("SYS_CODECOL", "TABLENAME = '" + Text(TableName) + "' AND COLNAME = '" + Text(ColName) + "'");
            return rows.Length > 0 ? new CodeStruct(rows[0]) : null;
        }
        /// <summary>
        /// 是否是编码列
        /// </summary>
        public static bool ISCodeCol(string TableName, string ColName)
        {
            return GetCodeStruct(TableName, ColName) != null;
        }
        /// <summary>
        /// 表的编码列名，没有为空
        /// </summary>
        public static string GetCodeColumnName(string TableName)
        {
            DataRow[] rows = CacheRows("SYS_CODECOL", "TABLENAME = '" + Text(TableName) + "'");
            // When a table lists several code columns, only the first row's column is returned.
            return rows.Length > 0 ? rows[0]["COLNAME"].ToString() : "";
        }
        /// <summary>
        /// 第 Level 级编码的总长度
        /// </summary>
        public static int GetCodeLength(string TableName, string ColName, int Level)
        {
            CodeStruct cs = GetCodeStruct(TableName, ColName);
            // Lengths add up across levels: with levels 2,2,3, Level 1 gives 2, Level 2 gives 4
            // and Level 3 gives 7. Out-of-range levels and non-code columns give 0.
            return cs == null ? 0 : cs.GetCodeLength(Level);
        }
        /// <summary>
        /// 编码所在级次（空编码为 0，不合级次为 -1）；IsLastLevel 返回是否已是末级
        /// </summary>
        public static int GetCodeLevel(string TableName, string ColName, string Code, ref bool IsLastLevel)
        {
            CodeStruct cs = GetCodeStruct(TableName, ColName);
            // -1 means either a length that fits no level or a column that isn't a code column.
            int level = cs == null ? -1 : cs.GetCodeLevel(Code);
            // With levels 2,2,3, "0101" is level 2 with IsLastLevel false, while "0101001" is
            // level 3 with IsLastLevel true.
            IsLastLevel = cs != null && level == cs.TotalLevel;
            return level;
        }
        /// <summary>
        /// 编码之下能否再有下级；IsLastLevel 返回是否已是末级
        /// </summary>
        public static bool HaveNextLevel(string TableName, string ColName, string Code, ref bool IsLastLevel)
        {
            CodeStruct cs = GetCodeStruct(TableName, ColName);
            // GetCodeLevel builds its own CodeStruct and sets IsLastLevel. Here cs is only used
            // for TotalLevel.
            int level = GetCodeLevel(TableName, ColName, Code, ref IsLastLevel);
            // An empty code has level 0, so this returns true whenever there is at least one
            // level; first-level codes can always be added.
            return cs != null && level >= 0 && level < cs.TotalLevel;
        }
        /// <summary>
        /// 上级编码
        /// </summary>
        public static string GetUpCode(string TableName, string ColName, string Code)
        {
            CodeStruct cs = GetCodeStruct(TableName, ColName);
            return cs == null ? "" : cs.GetUpCode(Code);
        }
        /// <summary>
        /// ParentCode 下的下一个编码：本级已有的最大编码加一，没有则为本级第一个；
        /// IsLastLevel 返回是否取不到编码（上级已是末级或本级已满），此时返回空
        /// </summary>
        public static string GetCodeColNextCode(string TableName, string ColName, string ParentCode, ref bool IsLastLevel)
        {
            CodeStruct cs = GetCodeStruct(TableName, ColName);
            ParentCode = ParentCode == null ? "" : ParentCode.Trim();
            // Set to true first, so every early return reports that no code could be had.
            IsLastLevel = true;
            if (cs == null)
                return "";
            // A parent whose length fits no level gives -1 + 1 = 0 and is rejected. A parent
            // already at the last level gets length 0 and is rejected too.
            int level = cs.GetCodeLevel(ParentCode) + 1;
            int length = cs.GetCodeLength(level);
            if (level < 1 || length == 0)
                return "";
            // Finds the largest code that starts with the parent and has the next level's full
            // length, using the ODBC length escape. Zero-padded fixed-width parts make text order
            // match numeric order in decimal.
            object max = DACClient.ExcuteScalar("select max(" + ColName + ") from " + TableName + " where " + ColName + " like '" + Text(ParentCode) + "%' and {fn length(" + ColName + ")} = " + length);
            // With levels 2,2,3, parent "01" and existing "0101" and "0107", the max "0107" gives
            // "0108". With no child the result is "0101". After "0199" the next part is 100, too
            // wide, so the result is empty.
            string next = cs.GetNextCode(ParentCode, max == null || max == DBNull.Value ? "" : max.ToString());
            IsLastLevel = next == "";
            return next;
        }
        #endregion

        #region 树节点
        /// <summary>
        /// 从节点向上找第一个类型为 TypeFlag 的节点
        /// </summary>
        public static TreeNode GetNode(TreeNode Node, string TypeFlag)
        {
            // The walk starts at Node itself, so Node can be the result. Nodes whose Tag is not a
            // Selection are passed over, not treated as the end of the walk.
            for (TreeNode n = Node; n != null; n = n.Parent)
            {
                Selection sel = n.Tag as Selection;
                if (sel != null && sel.TypeFlag == TypeFlag)
                    return n;
            }
            return null;
        }
        /// <summary>
        /// 从节点向上找类型为 TypeFlag 的节点的编码
        /// </summary>
        public static string GetNodeCode(TreeNode Node, string TypeFlag)
        {
            TreeNode n = GetNode(Node, TypeFlag);
            // GetNode only returns nodes whose Tag is a Selection, so the cast result is not null
            // here.
            return n == null ? "" : (n.Tag as Selection).Code;
        }
        /// <summary>
        /// 从节点向上找类型为 TypeFlag 的节点的文本
        /// </summary>
        public static string GetNodeText(TreeNode Node, string TypeFlag)
        {
            TreeNode n = GetNode(Node, TypeFlag);
            return n == null ? "" : n.Text;
        }
        /// <summary>
        /// Node 是否是 Nodes 中某个节点本身或其上级
        /// </summary>
        public static bool ISParent(TreeNode Node, TreeNode[] Nodes)
        {
            // Walks each node's chain of parents, including the node itself, so Node counts as its
            // own parent. An empty array gives false.
            foreach (TreeNode child in Nodes)
            {
                for (TreeNode n = child; n != null; n = n.Parent)
                {
                    if (n == Node)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 重新载入节点的下级（树在展开时载入下级），并选中 ID 为 SelectID 的下级
        /// </summary>
        public static void RefreshNode(TreeNode Node, string SelectID)
        {
            if (Node == null)
                return;
            // The child list must be non-empty before Collapse and Expand, so the placeholder
            // stands in until the expand handling loads the real children.
            Node.Nodes.Clear();
            TreeNode placeholder = new TreeNode();
            Node.Nodes.Add(placeholder);
            // 有下级之后再折叠，展开时才会载入（没有下级的节点折叠不了）
            Node.Collapse();
            Node.Expand();
            // If the expand handling already cleared the children, the placeholder is detached and
            // its TreeView is null, so it is not removed twice.
            if (placeholder.TreeView != null)
                placeholder.Remove();
            // Only the first child with a matching Selection ID is selected. If none matches, the
            // tree's selection is left as it was.
            foreach (TreeNode child in Node.Nodes)
            {
                Selection sel = child.Tag as Selection;
                if (sel != null && sel.ID == SelectID)
                {
                    Node.TreeView.SelectedNode = child;
                    break;
                }
            }
        }
        /// <summary>
        /// 重新载入节点的上级的下级，节点本身随之刷新
        /// </summary>
        public static void RefreshNodeSelf(TreeNode Node)
        {
            Selection sel = Node.Tag as Selection;
            // Reloading the parent clears its children, so Node itself is replaced by a new node
            // with the same ID, which is then selected; the caller's reference is left detached. A
            // root node has no parent and is not refreshed.
            if (Node.Parent != null)
                RefreshNode(Node.Parent, sel == null ? "" : sel.ID);
        }
        #endregion

        #region 站点、用户
        /// <summary>
        /// 本地站点（SYS_USERSITE 中 SCSV 为 0 的行）
        /// </summary>
        public static DataTable GetLocalSiteTable()
        {
            // SCSV = 0 marks the local site rows.
            return DACClient.GetDataTable("SELECT * FROM SYS_USERSITE WHERE SCSV = 0");
        }
        /// <summary>
        /// 本地站点编号（SCST），没有为空
        /// </summary>
        public static string GetLocalSite()
        {
            DataTable dt = GetLocalSiteTable();
            // With several local sites, only the first row's SCST is returned.
            return dt == null || dt.Rows.Count == 0 ? "" : dt.Rows[0]["SCST"].ToString();
        }
        /// <summary>
        /// 角色的签名级别（SYS_SIGNLEVER），没有设置为 -1
        /// </summary>
        public static int GetRoleSignLevel(string RoleCode)
        {
            object o = DACClient.ExcuteScalar("select SIGNLEVEL from SYS_SIGNLEVER where ROLECODE = '" + Text(RoleCode) + "'");
            int level;
            // A value that is missing, null or not an integer gives -1.
            return o == null || o == DBNull.Value || !int.TryParse(o.ToString(), out level) ? -1 : level;
        }
        /// <summary>
        /// 用户所属角色的签名级别，没有设置为 -1
        /// </summary>
        public static int GetUserSignLevel(string UserName)
        {
            DataRow[] rows = CacheRows("SYS_USERS", "USERNAME = '" + Text(UserName) + "'");
            // The user is read from the cache and the role level from the database. An unknown
            // user gives -1 with no query.
            return rows.Length == 0 ? -1 : GetRoleSignLevel(rows[0]["USERROLE"].ToString());
        }
        /// <summary>
        /// 应用程序设置值（cfg\AppValue\应用\名称.cfg），没有为空
        /// </summary>
        public static string GetAppValue(string Name)
        {
            // A leading '@' is dropped, so "@Foo" reads the file Foo.cfg in the cfg\AppValue\
            // folder named for AppKey under the start path. Name must not be null.
            string path = ClientLoginInfos.ClientLoginInfo.LocalStartPath + "\\cfg\\AppValue\\" + ClientLoginInfos.ClientLoginInfo.AppKey + "\\" + Name.TrimStart('@') + ".cfg";
            // The file is read as UTF-8 and trimmed. A missing file gives an empty string.
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8).Trim() : "";
        }
        #endregion

        #region 其它
        /// <summary>
        /// 网格视图设置：模式（BIZ_CDR_PRJMODE）的 GRIDVIEW，未存设置时为空的结构；
        /// 其后加资料表（BIZ_CDR_PRJDATA）的各固定列（@TRUECOL），如视图设计器所加
        /// </summary>
        public static DataSet GetGridViewSet(string ModeID)
        {
            object o = DACClient.ExcuteScalar("select GRIDVIEW from BIZ_CDR_PRJMODE where ID = '" + Text(ModeID) + "'");
            string xml = FieldText(o);
            // A stored setting is deserialized as it is. Table 1 must then be the SUB table with
            // the columns filled below.
            DataSet ds = xml.Trim() == "" ? GetGridViewSet() : DataSetCoder.DeSerializeDataSetFromXml(xml);
            // cols and descs are parallel arrays: index i of one matches index i of the other, so
            // both must keep the same length and order.
            string[] cols = { "DATANAME", "TRYTYPE", "DELEGATEDATE", "NEWDATE", "REPORTDATE", "ISCORRECT", "PRJMODE", "PRJSORT", "ID" };
            string[] descs = { "资料名称", "试验类别", "委托日期", "创建时间", "报告日期", "是否合格", "所属模板", "工程类别", "ID" };
            // The fixed columns are appended on every call, after any stored SUB rows, so the
            // result always ends with them.
            for (int i = 0; i < cols.Length; i++)
            {
                DataRow row = ds.Tables[1].NewRow();
                row["COLTYPE"] = "@TRUECOL";
                row["COLLONGEXP"] = "BIZ_CDR_PRJDATA." + cols[i];
                row["COLSHORTEXP"] = cols[i];
                row["COLDESC"] = descs[i];
                row["SHEETID"] = "";
                // X and Y of -1 and INDEX 0 give these columns no sheet position. DATATYPE is left
                // unset.
                row["X"] = -1;
                row["Y"] = -1;
                // The first column is 180 wide, the second 100 and every other one 120.
                row["LEN"] = i == 0 ? 180 : i == 1 ? 100 : 120;
                row["INDEX"] = 0;
                ds.Tables[1].Rows.Add(row);
            }
            return ds;
        }
        /// <summary>
        /// 网格视图设置；NewIfEmpty 为真且模式未存设置时，返回空的结构（MAIN 一行带模式ID，SUB 为各列）
        /// </summary>
        public static DataSet GetGridViewSet(string ModeID, bool NewIfEmpty)
        {
            DataSet ds = GetGridViewSet(ModeID);
            // Nothing is added when NewIfEmpty is false or the MAIN table already has a row.
            if (!NewIfEmpty || ds.Tables[0].Rows.Count > 0)
                return ds;
            // Values are placed by column order, MODEID then USEMODEID, so USEMODEID is left
            // unset.
            ds.Tables[0].Rows.Add(ModeID, null);
            return ds;
        }
        /// <summary>
        /// 空的网格视图结构：MAIN（MODEID、USEMODEID）与 SUB（各列），都无行
        /// </summary>
        public static DataSet GetGridViewSet()
        {
            DataSet ds = new DataSet("CROSSVIEW");
            // MAIN's column order matters, because GetGridViewSet(string, bool) adds its row by
            // position.
            DataTable main = ds.Tables.Add("MAIN");
            main.Columns.Add("MODEID", typeof(string));
            main.Columns.Add("USEMODEID", typeof(string));
            DataTable sub = ds.Tables.Add("SUB");
            foreach (string col in new string[] { "COLTYPE", "COLLONGEXP", "COLSHORTEXP", "COLDESC", "SHEETID" })
                sub.Columns.Add(col, typeof(string));
            foreach (string col in new string[] { "X", "Y", "LEN", "INDEX" })
                sub.Columns.Add(col, typeof(int));
            sub.Columns.Add("DATATYPE", typeof(string));
            return ds;
        }
        /// <summary>
        /// 流程节点的各行（GLB_UISYSFLOW 中属于该节点流程的行，含 XMLDOC、BIZID、PICTURE）
        /// </summary>
        public static DataSet GetFlows(string NodeCode)
        {
            // A node code may match several PROCESSID values; all their flow rows come back
            // together in DISPORDER.
            return DACClient.GetDataSet("select * from GLB_UISYSFLOW where PROCESSID in (select PROCESSID from GLB_UISYSMAINFLOW where CODE = '" + Text(NodeCode) + "') order by DISPORDER");
        }
        /// <summary>
        /// 本周（周一至周日）中指定星期几的日期
        /// </summary>
        public static DateTime GetCurrentWeekDate(DayOfWeek Day)
        {
            DateTime today = DateTime.Today;
            // DayOfWeek counts Sunday as 0, and adding 6 mod 7 renumbers Monday as 0 through
            // Sunday as 6.
            int fromMonday = ((int)today.DayOfWeek + 6) % 7;
            int target = ((int)Day + 6) % 7;
            // On a Wednesday, fromMonday is 2. Sunday gives a target of 6, so AddDays(4) returns
            // this week's Sunday, while Monday gives AddDays(-2). The result is local midnight.
            return today.AddDays(target - fromMonday);
        }
        /// <summary>
        /// 窗体用应用程序的图标
        /// </summary>
        public static void TitleImage(Form form)
        {
            // If the icon can't be extracted, the exception is dropped and the form keeps its
            // current icon.
            try
            {
                form.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 把窗体放到控件下方
        /// </summary>
        public static void SetWinFormPosition(Form form, Control control)
        {
            // Passes true, so the form is centred over the control.
            SetWinFormPosition(form, control, true);
        }
        /// <summary>
        /// 把窗体放到控件处：InCenter 为真时居于控件中间，否则靠在控件左下角
        /// </summary>
        public static void SetWinFormPosition(Form form, Control control, bool InCenter)
        {
            // The control's client area in screen coordinates, so the result holds however deeply
            // the control is nested.
            Rectangle r = control.RectangleToScreen(control.ClientRectangle);
            // A control at (100,200) sized 300×40 with a 200×100 form gives (150,170) when
            // centred, else (100,240).
            Point p = InCenter ? new Point(r.Left + (r.Width - form.Width) / 2, r.Top + (r.Height - form.Height) / 2) : new Point(r.Left, r.Bottom);
            // False here because the point is already the form's top-left corner.
            SetWinFormPosition(form, p, false);
        }
        /// <summary>
        /// 把窗体放到屏幕上的某点（保持在屏幕内）
        /// </summary>
        public static void SetWinFormPosition(Form form, Point location, bool InCenter)
        {
            // With InCenter true, location is taken as the form's centre and shifted by half its
            // size.
            if (InCenter)
                location = new Point(location.X - form.Width / 2, location.Y - form.Height / 2);
            Rectangle screen = Screen.FromPoint(location).WorkingArea;
            // Clamps into the working area of the screen holding the point. A form wider than that
            // area ends up at the left edge, because Max is applied last.
            int x = Math.Max(screen.Left, Math.Min(location.X, screen.Right - form.Width));
            int y = Math.Max(screen.Top, Math.Min(location.Y, screen.Bottom - form.Height));
            // Manual start position is needed so the Location set here is kept when the form is
            // shown.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(x, y);
        }
        #endregion
    }
}
