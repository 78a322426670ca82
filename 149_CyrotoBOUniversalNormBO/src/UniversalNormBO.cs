/*
 * Turns the indicator designer's table definitions into real tables. SaveTableStruct creates the
 * table named in SYS_NORM_TABLES (or adds the columns it lacks) from its SYS_NORM_COLUMNS rows, with the
 * system columns 042's designers and runtimes read and write on every indicator table (ID, the row's
 * code SYSTEM_DEFAULT_NORM_CODE, numbered by a SYS_CODECOL scheme of four characters a level, and the
 * parent row's ID SCPT), and copies both definitions into SYS_TABLES and SYS_COLUMNS, which the client
 * cache reads; the two
 * delete methods drop a table or a column and its registration. Each returns 1, or -1 after
 * logging an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyroto.Data.DataBase;

namespace Cyroto.BO
{
    public class UniversalNormBO : BOBase
    {
        public UniversalNormBO()
            : base()
        {
        }

        /// <summary>
        /// 保存表的结构，并更新。
        /// </summary>
        public int SaveTableStruct(string TableName)
        {
            try
            {
                DataService ds = DataServer;
                object[] p = new object[] { TableName };
                DataTable cols = ds.GetDataTable("select * from SYS_NORM_COLUMNS where TABLENAME = @p0 order by COLORDER", p);
                List<string> have = new List<string>();
                foreach (DataRow r in ds.GetDataTable("PRAGMA table_info([" + TableName + "])").Rows)
                {
                    have.Add(r["name"].ToString().ToUpper());
                }
                List<string> sqls = new List<string>();
                List<string> defs = new List<string>();
                foreach (string sys in new string[] { "SYSTEM_DEFAULT_NORM_CODE", "SCPT" })
                {
                    if (have.Contains(sys)) continue;
                    defs.Add(sys + " nvarchar(255)");
                    if (have.Count > 0)
                        sqls.Add("alter table [" + TableName + "] add " + sys + " nvarchar(255)");
                }
                foreach (DataRow r in cols.Rows)
                {
                    string name = r["COLNAME"].ToString();
                    string type = r["COLTYPE"].ToString().Trim().ToLower();
                    if (type.Length == 0 || name.ToUpper() == "ID" || have.Contains(name.ToUpper()))
                        continue;
                    if (type.EndsWith("char"))
                        type += "(" + r["COLLENGHT"] + ")";
                    else if (type == "decimal" || type == "numeric")
                        type += "(" + r["COLLENGHT"] + "," + r["DECIMALLEN"] + ")";
                    defs.Add("[" + name + "] " + type);
                    if (have.Count > 0)
                        sqls.Add("alter table [" + TableName + "] add [" + name + "] " + type);
                }
                if (have.Count == 0)
                {
                    defs.Insert(0, "ID varchar(50) primary key");
                    sqls.Add("create table [" + TableName + "] (" + string.Join(", ", defs.ToArray()) + ")");
                }
                sqls.Add("delete from SYS_TABLES where TABLENAME = '" + TableName.Replace("'", "''") + "'");
                sqls.Add("delete from SYS_COLUMNS where TABLENAME = '" + TableName.Replace("'", "''") + "'");
                sqls.Add("delete from SYS_CODECOL where TABLENAME = '" + TableName.Replace("'", "''") + "' and COLNAME = 'SYSTEM_DEFAULT_NORM_CODE'");
                ds.ExcuteCommands(sqls.ToArray());
                ds.ExcuteCommand("insert into SYS_CODECOL (ID, TABLENAME, COLNAME, CODELENGTH, CODELEVEL, TOTALLEVEL, ISEQUAL, ISTEN) values (@p0, @p1, 'SYSTEM_DEFAULT_NORM_CODE', '4', '', '8', 1, 1)",
                    new object[] { Guid.NewGuid().ToString(), TableName });

                DataSet set = new DataSet();
                set.Tables.Add(Copy(ds.GetDataTable("select * from SYS_NORM_TABLES where TABLENAME = @p0", p), ds.GetTableStruct("SYS_TABLES")));
                set.Tables.Add(Copy(cols, ds.GetTableStruct("SYS_COLUMNS")));
                ds.Update(set);
                Log.LogEvents("同步指标表" + TableName);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "SaveTableStruct", ex);
                return -1;
            }
        }
        /// <summary>
        /// 把 From 的行按同名列加入 To
        /// </summary>
        private static DataTable Copy(DataTable From, DataTable To)
        {
            foreach (DataRow r in From.Rows)
            {
                DataRow n = To.NewRow();
                foreach (DataColumn c in To.Columns)
                {
                    if (From.Columns.Contains(c.ColumnName))
                        n[c.ColumnName] = r[c.ColumnName];
                }
                To.Rows.Add(n);
            }
            return To;
        }
        /// <summary>
        /// 删除表的结构
        /// </summary>
        public int DeleteTableStruct(string TableName)
        {
            string name = TableName.Replace("'", "''");
            int[] rets = ExcuteCommands(new string[] { "drop table if exists [" + TableName + "]",
                "delete from SYS_TABLES where TABLENAME = '" + name + "'", "delete from SYS_COLUMNS where TABLENAME = '" + name + "'" });
            return rets == null ? -1 : 1;
        }
        /// <summary>
        /// 删除表的列
        /// </summary>
        public int DeleteColStruct(string TableName, string ColumnName)
        {
            int[] rets = ExcuteCommands(new string[] { "alter table [" + TableName + "] drop column [" + ColumnName + "]",
                "delete from SYS_COLUMNS where TABLENAME = '" + TableName.Replace("'", "''") + "' and COLNAME = '" + ColumnName.Replace("'", "''") + "'" });
            return rets == null ? -1 : 1;
        }
    }
}
