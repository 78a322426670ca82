/*
 * The indicator (column) designer's service. A column of a business table is registered in
 * SYS_COLUMNS (TABLENAME, COLNAME, DESCRIPTION, COLTYPE, DISPTYPE, COLLENGHT, DECIMALLEN), its
 * lookup expression in SYS_COLREFS and its code scheme in SYS_CODECOL; a table in SYS_TABLES
 * (TABLENAME, DESCRIPTION, TABLETYPE). Adding or pasting a column adds it to the table itself;
 * pasting a table creates the new table with the source's columns and copies its registrations.
 * GetBaseColInfo lists every column of the database in the shape of INFORMATION_SCHEMA.COLUMNS.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using Cyroto.Data.DataBase;

namespace Cyroto.BO
{
    public partial class LoginBO
    {
        /// <summary>
        /// 添加指标列：表中加列，登记列、参照表达式和编码方案（Design 中改动的行）
        /// </summary>
        public int InsertSystem(string ID, string TableName, string ColName, string Description, string DBType, string DispType, int Length, int Digit, string Expression, DataTable Design)
        {
            try
            {
                DataService ds = DataServer;
                // The column is added to the table before anything is registered. If the alter
                // fails, no registration rows are written and -1 is returned.
                ds.ExcuteCommand("alter table [" + TableName + "] add [" + ColName + "] " + ColumnType(DBType, Length, Digit));
                // Stores DBType as passed, with Length and Digit in their own columns, not the
                // text ColumnType builds.
                ds.ExcuteCommand("insert into SYS_COLUMNS (ID, TABLENAME, COLNAME, DESCRIPTION, COLTYPE, DISPTYPE, COLLENGHT, DECIMALLEN) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                    new object[] { ID, TableName, ColName, Description, DBType, DispType, Length, Digit });
                SaveColumnRefs(ds, TableName, ColName, Expression, Design);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "InsertSystem:" + TableName + "." + ColName, ex);
                return -1;
            }
        }
        /// <summary>
        /// 修改指标列的登记；ISCode 为假时去掉列的编码方案
        /// </summary>
        public int UpdateSystem(string ID, string TableName, string ColName, string Description, string DBType, string DispType, int Length, int Digit, string Expression, DataTable Design, bool ISCode)
        {
            try
            {
                DataService ds = DataServer;
                // Changes only the SYS_COLUMNS row with this ID. The column in the table itself is
                // not altered here, and TableName and ColName are used only for the code and
                // reference tables.
                ds.ExcuteCommand("update SYS_COLUMNS set DESCRIPTION = @p1, COLTYPE = @p2, DISPTYPE = @p3, COLLENGHT = @p4, DECIMALLEN = @p5 where ID = @p0",
                    new object[] { ID, Description, DBType, DispType, Length, Digit });
                if (!ISCode)
                {
                    ds.ExcuteCommand("delete from SYS_CODECOL where TABLENAME = @p0 and COLNAME = @p1", new object[] { TableName, ColName });
                }
                // When ISCode is false, Design is not written, so the code scheme just deleted is
                // not written back.
                SaveColumnRefs(ds, TableName, ColName, Expression, ISCode ? Design : null);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "UpdateSystem:" + TableName + "." + ColName, ex);
                return -1;
            }
        }
        /// <summary>
        /// 粘贴列：Source 为"源表/源列/描述"，以原名复制到表 TableName
        /// </summary>
        public int PasteColname(string[] Source, string TableName)
        {
            // Source must have at least three elements; the pasted column keeps the source's name
            // and description.
            return PasteColname(Source, Source[1], Source[2], TableName);
        }
        /// <summary>
        /// 粘贴列：把源列以新名称、描述复制到表 TableName，连同其参照和编码方案
        /// </summary>
        public int PasteColname(string[] Source, string ColName, string Description, string TableName)
        {
            try
            {
                DataService ds = DataServer;
                object[] p = new object[] { Source[0], Source[1] };
                // The same p array serves as the key of the source column in all three lookups.
                DataTable cols = ds.GetDataTable("select * from SYS_COLUMNS where TABLENAME = @p0 and COLNAME = @p1", p);
                if (cols.Rows.Count == 0)
                {
                    // Returns -1 with nothing changed if the source column has no SYS_COLUMNS row.
                    return -1;
                }
                DataRow col = cols.Rows[0];
                // The type, length and decimals come from the source's registration, not from the
                // source table's real definition.
                ds.ExcuteCommand("alter table [" + TableName + "] add [" + ColName + "] " + ColumnType(col["COLTYPE"].ToString(), ToInt(col["COLLENGHT"]), ToInt(col["DECIMALLEN"])));
                // Adds the copy to the fetched table, so the Update below writes only that new row
                // and leaves the source row unchanged.
                AddCopy(cols, col, new object[] { "TABLENAME", TableName, "COLNAME", ColName, "DESCRIPTION", Description });
                ds.Update(cols);
                CopyRows(ds, "SYS_CODECOL", "TABLENAME = @p0 and COLNAME = @p1", p, "TABLENAME", TableName, "COLNAME", ColName);
                CopyRows(ds, "SYS_COLREFS", "TABLENAME = @p0 and COLNAME = @p1", p, "TABLENAME", TableName, "COLNAME", ColName);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "PasteColname:" + TableName + "." + ColName, ex);
                return -1;
            }
        }
        /// <summary>
        /// 粘贴表：按源表的结构建新表 NewName，登记为类型 TableType、描述 Description，并复制各列的登记
        /// </summary>
        public int PasteTable(string Source, string SourceDescription, string Description, string TableType, string NewName)
        {
            try
            {
                DataService ds = DataServer;
                // If the source table is missing and the scalar is null, ToString throws, and -1
                // is returned before anything is created.
                string sql = ds.ExcuteScalar("select sql from sqlite_master where type = 'table' and name = @p0", new object[] { Source }).ToString();
                // Example: "CREATE TABLE [T1] (ID text, A int)" becomes "CREATE TABLE [T2] (ID
                // text, A int)". Only the table definition is copied; indexes are separate
                // sqlite_master rows.
                ds.ExcuteCommand("CREATE TABLE [" + NewName + "] " + sql.Substring(sql.IndexOf('(')));
                ds.ExcuteCommand("insert into SYS_TABLES (ID, TABLENAME, DESCRIPTION, TABLETYPE) values (@p0, @p1, @p2, @p3)", new object[] { Guid.NewGuid().ToString(), NewName, Description, TableType });
                foreach (string table in new string[] { "SYS_COLUMNS", "SYS_CODECOL", "SYS_COLREFS" })
                {
                    // Copies the registrations of every source column with a new ID and only
                    // TABLENAME changed.
                    CopyRows(ds, table, "TABLENAME = @p0", new object[] { Source }, "TABLENAME", NewName);
                }
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "PasteTable:" + NewName, ex);
                return -1;
            }
        }
        /// <summary>
        /// 数据库中所有表的列：表名、列名、数据类型、字符长度（MAX 为 -1）、数值精度和小数位、可否为空
        /// </summary>
        public DataTable GetBaseColInfo()
        {
            try
            {
                DataService ds = DataServer;
                DataTable info = new DataTable("COLUMNS");
                foreach (string c in new string[] { "TABLE_NAME", "COLUMN_NAME", "DATA_TYPE", "CHARACTER_MAXIMUM_LENGTH", "NUMERIC_PRECISION", "NUMERIC_SCALE", "IS_NULLABLE" })
                {
                    // Every column is added with no type, so all values are stored as strings, and
                    // a null added later becomes DBNull.
                    info.Columns.Add(c);
                }
                // The list comes from sqlite_master, so SQLite's own tables such as
                // sqlite_sequence appear when they exist.
                foreach (DataRow t in ds.GetDataTable("select name from sqlite_master where type = 'table' order by name").Rows)
                {
                    foreach (DataRow c in ds.GetDataTable("PRAGMA table_info([" + t[0] + "])").Rows)
                    {
                        // Group 1 is the type word, group 2 the first size argument and group 3
                        // the scale. Example: "decimal(18,2)" gives decimal, 18 and 2; "int"
                        // leaves both size groups empty.
                        Match m = Regex.Match(c["type"].ToString(), @"^\s*(\w*)\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?");
                        string type = m.Groups[1].Value.ToLower();
                        // Example: "nvarchar(max)" yields -1, while "nvarchar(50)" yields 50.
                        string size = m.Groups[2].Value.ToUpper() == "MAX" ? "-1" : m.Groups[2].Value;
                        bool numeric = type == "decimal" || type == "numeric";
                        // Decimal and numeric types fill precision and scale, as empty strings
                        // when no size is given. Other types fill the character length only when a
                        // size exists. Primary key columns are reported as not nullable even
                        // without NOT NULL.
                        info.Rows.Add(t[0], c["name"], type, numeric || size == "" ? null : size, numeric ? size : null, numeric ? m.Groups[3].Value : null,
                            Convert.ToInt32(c["notnull"]) != 0 || Convert.ToInt32(c["pk"]) != 0 ? "NO" : "YES");
                    }
                }
                return info;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "GetBaseColInfo", ex);
                return null;
            }
        }

        /// <summary>
        /// 列的类型：DBType 不带长度时按长度、小数位补上，如 decimal(18,2)、nvarchar(50)
        /// </summary>
        private static string ColumnType(string DBType, int Length, int Digit)
        {
            // Example: ("nvarchar(max)", 50, 0) and ("int", 0, 0) are returned as they are.
            if (DBType.IndexOf('(') >= 0 || Length <= 0)
            {
                return DBType;
            }
            // Example: ("decimal", 18, 2) gives "decimal(18,2)" and ("nvarchar", 50, 0) gives
            // "nvarchar(50)".
            return DBType + "(" + Length + (Digit > 0 ? "," + Digit : "") + ")";
        }
        private static int ToInt(object Value)
        {
            int i;
            // DBNull and non-numeric text both give 0, so ColumnType then adds no size.
            return int.TryParse(Value.ToString(), out i) ? i : 0;
        }
        /// <summary>
        /// 重写列的参照表达式（为空时不登记），并写回编码方案表 Design 中改动的行
        /// </summary>
        private static void SaveColumnRefs(DataService ds, string TableName, string ColName, string Expression, DataTable Design)
        {
            // Deleting before inserting leaves at most one reference row per column from this
            // method; an empty Expression leaves none.
            ds.ExcuteCommand("delete from SYS_COLREFS where TABLENAME = @p0 and COLNAME = @p1", new object[] { TableName, ColName });
            if (!string.IsNullOrEmpty(Expression))
            {
                ds.ExcuteCommand("insert into SYS_COLREFS (ID, TABLENAME, COLNAME, EXPRESSION) values (@p0, @p1, @p2, @p3)", new object[] { Guid.NewGuid().ToString(), TableName, ColName, Expression });
            }
            if (Design != null)
            {
                // Only the changed rows of Design are written, so its unchanged rows cost nothing.
                ds.Update(Design);
            }
        }
        /// <summary>
        /// 复制表中满足条件的行（新 ID），Values 依次为要改的列名和值
        /// </summary>
        private static int CopyRows(DataService ds, string TableName, string Where, object[] Param, params object[] Values)
        {
            DataTable dt = ds.GetDataTable("select * from " + TableName + " where " + Where, Param);
            // Select() returns a fixed array of the fetched rows. The copies added inside the loop
            // are therefore not visited, and the row collection is not changed while it is being
            // enumerated.
            foreach (DataRow row in dt.Select())
            {
                AddCopy(dt, row, Values);
            }
            // The fetched rows are unchanged, so the update inserts only the new copies.
            return ds.Update(dt);
        }
        /// <summary>
        /// 在表中添加行 Source 的副本（新 ID），Values 依次为要改的列名和值
        /// </summary>
        private static DataRow AddCopy(DataTable dt, DataRow Source, object[] Values)
        {
            DataRow row = dt.NewRow();
            // Starts from every value of Source; the ID and the named columns are then
            // overwritten. The table must have an ID column.
            row.ItemArray = Source.ItemArray;
            row["ID"] = Guid.NewGuid().ToString();
            for (int i = 0; i < Values.Length; i += 2)
            {
                // Values holds name and value pairs; for example {"TABLENAME", "T2", "COLNAME",
                // "C9"} sets two columns. A null value is stored as DBNull.
                row[(string)Values[i]] = Values[i + 1] ?? DBNull.Value;
            }
            // The row is added with state Added, so DataService.Update inserts it instead of
            // updating the source.
            dt.Rows.Add(row);
            return row;
        }
    }
}
