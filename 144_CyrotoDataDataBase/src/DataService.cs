/*
 * The data layer of the server assemblies. A DataService is built from the nine connection
 * settings of a setup and talks to its SQLite file through Mono.Data.Sqlite: queries into DataSets
 * and DataTables (each table named after the first table of its FROM clause), commands, scalars,
 * readers and the write-back of changed DataSet rows. The SQL handed in is written for SQL Server,
 * so every statement first passes ToSqlite, which rewrites TOP, ISNULL, DELETE without FROM,
 * N'' literals, + beside a string literal, ODBC { fn } escapes, the dbo. prefix, SELECT … INTO, a DROP COLUMN of several
 * columns, a select-list alias '…' = (…), a date minus GETDATE() (and back) in days, a date literal as DateTime.ToString() writes it,
 * and the table prefix of SET columns in UPDATE … FROM (a Begin Tran … Commit batch, also wrapped in Begin try/catch,
 * runs as one SQLite transaction: TranBatch; statements of other batches are parted: Statements), and the other functions the SQL calls
 * (GETDATE, NEWID, LEN, DATALENGTH, YEAR, MONTH, and the reference function ReferTo, see ReferTo.cs)
 * are registered with SQLite once per process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Cyroto.Data.DataBase
{
    public partial class DataService
    {
        /// <summary>
        /// Runs once per AppDomain, before the first DataService is used, so that connections
        /// opened afterwards can call GETDATE(), NEWID(), LEN(), DATALENGTH(), YEAR(), MONTH() and
        /// ReferTo() in the rewritten SQL.
        /// </summary>
        static DataService()
        {
            SqliteFunction.RegisterFunction(typeof(GetDateFunction));
            SqliteFunction.RegisterFunction(typeof(NewIdFunction));
            SqliteFunction.RegisterFunction(typeof(LenFunction));
            SqliteFunction.RegisterFunction(typeof(DataLengthFunction));
            SqliteFunction.RegisterFunction(typeof(YearFunction));
            SqliteFunction.RegisterFunction(typeof(MonthFunction));
            SqliteFunction.RegisterFunction(typeof(ReferToFunction));
        }

        /// <summary>
        /// Built once by the constructor. Every connection made by GetConnection, and so by every
        /// query and command here, uses it.
        /// </summary>
        private string _ConnectionString;
        /// <summary>
        /// The connection from the most recent GetConnection call, including those made internally
        /// by Open and ExcuteCommands. Each call replaces it, so it may point to a connection that
        /// a finished query has already disposed.
        /// </summary>
        private IDbConnection _Connection;

        /// <summary>
        /// DataSource 为数据库文件，可含 %app_path%（取 AppRoot，空时取程序目录）；相对路径按 AppRoot 解析。
        /// </summary>
        public DataService(string DataAdapterType, string DataBaseType, bool ISIntegrated, string DataSource, string Instance, string UserName, string Password, bool ISAttach, string AppRoot)
        {
            // A null or empty AppRoot falls back to the application's base directory. Of the nine
            // settings, the constructor reads only DataSource and AppRoot.
            string root = string.IsNullOrEmpty(AppRoot) ? AppDomain.CurrentDomain.BaseDirectory : AppRoot;
            // Backslashes become the platform separator, so Windows-style settings still resolve
            // on other systems.
            root = root.Replace('\\', Path.DirectorySeparatorChar);
            // A null DataSource counts as empty. For example, "data\db.sqlite" becomes
            // "data/db.sqlite" on a system that separates with '/'.
            string file = (DataSource ?? "").Replace("%app_path%", root).Replace('\\', Path.DirectorySeparatorChar);
            // Path.Combine keeps a rooted second argument unchanged, so an absolute path
            // (including one produced by %app_path%) stays as is. A relative path is resolved
            // under root, for example "/srv/app" + "data/db.sqlite" gives
            // "/srv/app/data/db.sqlite". An empty one yields root itself.
            file = Path.Combine(root, file);
            // BinaryGUID=False makes the provider store Guid values as text rather than as 16-byte
            // blobs.
            _ConnectionString = "Data Source=" + file + ";Version=3;BinaryGUID=False;";
        }

        /// <summary>
        /// 最近一次创建的连接
        /// </summary>
        public IDbConnection Connection
        {
            // Null until GetConnection has been called at least once.
            get { return _Connection; }
        }
        /// <summary>
        /// 创建一个新的（未打开的）连接
        /// </summary>
        public IDbConnection GetConnection()
        {
            // Each call creates a new, unopened connection. The caller owns it and must dispose
            // it.
            _Connection = new SqliteConnection(_ConnectionString);
            _OpenedConnectionString = _ConnectionString;
            return _Connection;
        }
        private SqliteConnection Open()
        {
            // Goes through GetConnection so that _Connection also tracks connections opened for
            // queries. The caller disposes the result.
            SqliteConnection cn = (SqliteConnection)GetConnection();
            cn.Open();
            return cn;
        }
        private static SqliteCommand NewCommand(string sql, IDbConnection cn, Transaction t)
        {
            // Every command text passes through ToSqlite here, so callers, Fill and Update never
            // rewrite SQL themselves. The cast requires the connection to be a SqliteConnection.
            SqliteCommand cmd = new SqliteCommand(ToSqlite(sql), (SqliteConnection)cn);
            if (t != null)
            {
                // Enlists the command in the SQLite transaction held by the wrapper, so it runs
                // inside the caller's unit of work.
                cmd.Transaction = (SqliteTransaction)t.DbTransaction;
            }
            return cmd;
        }

        #region 查询
        /// <summary>
        /// Opens a connection, fills the table and disposes the connection before returning. For
        /// example, "select top 5 * from dbo.Orders" yields a table named "Orders".
        /// </summary>
        public DataTable GetDataTable(string sql)
        {
            using (SqliteConnection cn = Open())
            {
                // The table name comes from the SQL as the caller wrote it, before ToSqlite
                // rewrites it.
                return Fill(sql, cn, null, GetTableName(sql));
            }
        }
        /// <summary>
        /// Neither opens nor closes the connection. Callers pass one that is already open. Only the
        /// adapter is disposed here.
        /// </summary>
        private static DataTable Fill(string sql, IDbConnection cn, Transaction t, string TableName)
        {
            DataTable dt = new DataTable(TableName);
            using (SqliteDataAdapter da = new SqliteDataAdapter(NewCommand(sql, cn, t)))
            {
                da.Fill(dt);
            }
            return dt;
        }
        /// <summary>
        /// 带参数查询，参数名依次为 @p0、@p1 ...
        /// </summary>
        public DataTable GetDataTable(string sql, object[] Param)
        {
            // Parameters are bound after NewCommand because ToSqlite changes only the text.
            // Placeholders such as @p0 sit outside literals and pass through the rewrite
            // unchanged.
            using (SqliteConnection cn = Open())
            using (SqliteCommand cmd = NewCommand(sql, cn, null))
            {
                AddParameters(cmd, Param);
                DataTable dt = new DataTable(GetTableName(sql));
                new SqliteDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }
        public DataSet GetDataSet(string sql)
        {
            // Wraps the single query in a one-element array, so the DataSet holds one table named
            // as GetDataTable would name it.
            return GetDataSet(new string[] { sql });
        }
        /// <summary>
        /// 多条查询，每条一个表，表名取自 FROM 后的第一个表
        /// </summary>
        public DataSet GetDataSet(string[] sqls)
        {
            // All the queries run on one connection, which is disposed after the last table is
            // filled.
            DataSet ds = new DataSet();
            using (SqliteConnection cn = Open())
            {
                for (int i = 0; i < sqls.Length; i++)
                {
                    string name = GetTableName(sqls[i]);
                    // A repeated name gets its query index appended. For example, queries from A,
                    // B and A give tables A, B and A2.
                    if (ds.Tables.Contains(name))
                    {
                        name = name + i;
                    }
                    ds.Tables.Add(Fill(sqls[i], cn, null, name));
                }
            }
            return ds;
        }
        /// <summary>
        /// 带条件查询：Fields[i] Operator[i] Param[i]，以 and 连接，值作为参数传入
        /// </summary>
        public DataSet GetDataSet(string strTables, string[] Fields, string[] Operator, object[] Param)
        {
            // strTables is a whole query prefix. For example, "select * from Item" with Fields
            // {"Qty"} and Operator {">"} becomes "select * from Item where Qty > @p0". Operator
            // needs at least as many entries as Fields, and Param supplies the values by position.
            // An empty Fields array adds no where clause.
            StringBuilder sb = new StringBuilder(strTables);
            for (int i = 0; i < Fields.Length; i++)
            {
                sb.Append(i == 0 ? " where " : " and ").Append(Fields[i]).Append(' ').Append(Operator[i]).Append(" @p").Append(i);
            }
            DataSet ds = new DataSet();
            // The single table is named by GetTableName from the built query.
            ds.Tables.Add(GetDataTable(sb.ToString(), Param));
            return ds;
        }
        /// <summary>
        /// 取表结构（空表）
        /// </summary>
        public DataTable GetTableStruct(string TableName)
        {
            using (SqliteConnection cn = Open())
            {
                // "where 1 = 0" returns no rows, but the adapter still creates the columns from
                // the result schema. The trimmed name names the DataTable, while the name as given
                // goes into the SQL.
                return Fill("select * from " + TableName + " where 1 = 0", cn, null, TableName.Trim());
            }
        }
        public object ExcuteScalar(string sql)
        {
            // Passes a null parameter array, so no parameters are bound.
            return ExcuteScalar(sql, null);
        }
        public object ExcuteScalar(string sql, object[] Param)
        {
            using (SqliteConnection cn = Open())
            using (SqliteCommand cmd = NewCommand(sql, cn, null))
            {
                AddParameters(cmd, Param);
                // ExecuteScalar gives the first column of the first row, or null when the query
                // returns no rows.
                return cmd.ExecuteScalar();
            }
        }
        /// <summary>
        /// 读取器关闭时连接随之关闭
        /// </summary>
        public IDataReader ExcuteReader(string sql)
        {
            // The connection is not disposed here. CommandBehavior.CloseConnection closes it when
            // the reader is closed, so the caller must close or dispose the reader.
            return NewCommand(sql, Open(), null).ExecuteReader(CommandBehavior.CloseConnection);
        }
        #endregion

        #region 执行
        public int ExcuteCommand(string sql)
        {
            // The cast selects the object[] overload. A bare null would be ambiguous with the
            // Transaction overload.
            return ExcuteCommand(sql, (object[])null);
        }
        /// <summary>
        /// 执行带参数的命令，参数名依次为 @p0、@p1 ...
        /// </summary>
        public int ExcuteCommand(string sql, object[] Param)
        {
            // TranBatch returns null for ordinary SQL. For a transaction batch it returns the
            // inner statements, separated by semicolons.
            string batch = TranBatch(sql);
            // 不含语句的事务批（Begin Tran Commit）在 SQL Server 中照常执行，SQLite 不收空命令
            if (batch != null && batch.Trim() == "")
                return 0;
            // Ordinary SQL still passes through Statements, so several statements written one
            // after another, separated only by whitespace, become one semicolon-separated text.
            using (SqliteConnection cn = Open())
            using (SqliteCommand cmd = NewCommand(batch ?? Statements(sql), cn, null))
            {
                // The parameters are bound once and are shared by every statement in the text.
                AddParameters(cmd, Param);
                if (batch == null)
                    return cmd.ExecuteNonQuery();
                // If ExecuteNonQuery throws, the transaction is disposed without a commit, which
                // rolls the whole batch back, and the exception propagates.
                using (SqliteTransaction t = cn.BeginTransaction())
                {
                    cmd.Transaction = t;
                    int n = cmd.ExecuteNonQuery();
                    t.Commit();
                    return n;
                }
            }
        }
        /// <summary>
        /// Runs on the wrapper's connection, which belongs to whoever created the Transaction. This
        /// path applies ToSqlite but neither TranBatch nor Statements.
        /// </summary>
        public int ExcuteCommand(string sql, Transaction t)
        {
            using (SqliteCommand cmd = NewCommand(sql, t.Connection, t))
            {
                return cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 在一个事务中执行多条命令，返回每条影响的行数
        /// </summary>
        public int[] ExcuteCommands(string[] sqls)
        {
            // The Transaction wrapper is built on a fresh connection, which is disposed when all
            // the commands have finished or one has failed.
            using (SqliteConnection cn = (SqliteConnection)GetConnection())
            {
                Transaction t = new Transaction(cn);
                try
                {
                    // Either every command is committed or, on the first exception, all are rolled
                    // back. The bare throw keeps the original exception and its stack.
                    int[] rets = ExcuteCommands(sqls, t);
                    t.Commit();
                    return rets;
                }
                catch
                {
                    t.Rollback();
                    throw;
                }
            }
        }
        public int[] ExcuteCommands(string[] sqls, Transaction t)
        {
            // rets[i] is the number of rows affected by sqls[i]. An empty array yields an empty
            // result.
            int[] rets = new int[sqls.Length];
            for (int i = 0; i < sqls.Length; i++)
            {
                rets[i] = ExcuteCommand(sqls[i], t);
            }
            return rets;
        }
        private static void AddParameters(SqliteCommand cmd, object[] Param)
        {
            // A null Param binds nothing. A null element binds SQL NULL through DBNull. Names
            // follow position: @p0, @p1 and so on.
            for (int i = 0; Param != null && i < Param.Length; i++)
            {
                cmd.Parameters.Add(new SqliteParameter("@p" + i, Param[i] ?? DBNull.Value));
            }
        }
        #endregion

        #region 更新
        public int Update(DataSet ds)
        {
            using (SqliteConnection cn = (SqliteConnection)GetConnection())
            {
                Transaction t = new Transaction(cn);
                try
                {
                    // AcceptChanges runs only after the commit, so a failed write leaves the row
                    // states intact and the same DataSet can be saved again.
                    int n = Update(ds, t);
                    t.Commit();
                    ds.AcceptChanges();
                    return n;
                }
                catch
                {
                    t.Rollback();
                    throw;
                }
            }
        }
        public int Update(DataTable dt)
        {
            // A table that already belongs to a DataSet causes the whole DataSet to be written,
            // including its other tables.
            if (dt.DataSet != null)
            {
                return Update(dt.DataSet);
            }
            DataSet ds = new DataSet();
            // The table is lent to a temporary DataSet. The finally block releases it even when
            // the write throws, so dt can later join another DataSet.
            ds.Tables.Add(dt);
            try
            {
                return Update(ds);
            }
            finally
            {
                ds.Tables.Remove(dt);
            }
        }
        /// <summary>
        /// 把各表新增、修改、删除的行写回同名的库表；只写库表中有的列，按库表主键（无则 ID）定位；
        /// 新行中为空而库表有默认值的列取其默认值
        /// </summary>
        public int Update(DataSet ds, Transaction t)
        {
            // Running total of affected rows across all tables.
            int n = 0;
            foreach (DataTable dt in ds.Tables)
            {
                List<string> cols = new List<string>();
                List<string> keys = new List<string>();
                List<string> defaults = new List<string>();
                using (IDataReader rd = NewCommand("PRAGMA table_info([" + dt.TableName + "])", t.Connection, t).ExecuteReader())
                {
                    while (rd.Read())
                    {
                        string name = rd["name"].ToString();
                        if (!dt.Columns.Contains(name))
                            continue;
                        cols.Add(name);
                        // pk is the column's position in the primary key, and 0 when the column is
                        // not part of it.
                        if (Convert.ToInt32(rd["pk"]) > 0)
                            keys.Add(name);
                        if (!(rd["dflt_value"] is DBNull))
                            defaults.Add(name);
                    }
                }
                // A table without a declared primary key is located by ID. If dt has no ID column,
                // reading row[k] below throws.
                if (keys.Count == 0)
                {
                    keys.Add("ID");
                }
                foreach (DataRow row in dt.Rows)
                {
                    // Only Added, Modified and Deleted rows produce SQL.
                    if (row.RowState == DataRowState.Unchanged || row.RowState == DataRowState.Detached)
                        continue;
                    // The text stays empty until all values are bound, so AddValue numbers each
                    // row's parameters from @v0.
                    SqliteCommand cmd = NewCommand("", t.Connection, t);
                    List<string> parts = new List<string>();
                    if (row.RowState == DataRowState.Added)
                    {
                        List<string> named = new List<string>();
                        foreach (string c in cols)
                        {
                            // A null value in a column that has a default is left out of the
                            // insert, so SQLite fills in the default. For example, a null
                            // CreateTime is omitted when the table declares a default for it.
                            if (row[c] is DBNull && defaults.Contains(c))
                                continue;
                            named.Add(c);
                            parts.Add(AddValue(cmd, row[c]));
                        }
                        // For example: insert into [Item] ([ID],[Name]) values (@v0,@v1).
                        cmd.CommandText = "insert into [" + dt.TableName + "] ([" + string.Join("],[", named.ToArray()) + "]) values (" + string.Join(",", parts.ToArray()) + ")";
                    }
                    else
                    {
                        // Deleted rows skip this block because their current values cannot be
                        // read. Modified rows write every shared column, including unchanged ones
                        // and the keys.
                        if (row.RowState == DataRowState.Modified)
                        {
                            foreach (string c in cols)
                            {
                                parts.Add("[" + c + "] = " + AddValue(cmd, row[c]));
                            }
                        }
                        List<string> where = new List<string>();
                        foreach (string k in keys)
                        {
                            where.Add("[" + k + "] = " + AddValue(cmd, row[k, DataRowVersion.Original]));
                        }
                        // For example: update [Item] set [ID] = @v0,[Name] = @v1 where [ID] = @v2.
                        // The key values are the original version, so an edited key still finds
                        // the stored row, and a deleted row, which has only its original version,
                        // can be located.
                        cmd.CommandText = (row.RowState == DataRowState.Deleted ? "delete from [" + dt.TableName + "]" : "update [" + dt.TableName + "] set " + string.Join(",", parts.ToArray()))
                            + " where " + string.Join(" and ", where.ToArray());
                    }
                    // A row that matches nothing adds 0 and raises no error.
                    n += cmd.ExecuteNonQuery();
                }
            }
            return n;
        }
        private static string AddValue(SqliteCommand cmd, object value)
        {
            // Naming by the current parameter count gives @v0, @v1 and so on, each unique within
            // this command. DBNull values are bound as they are.
            string name = "@v" + cmd.Parameters.Count;
            cmd.Parameters.Add(new SqliteParameter(name, value));
            return name;
        }
        #endregion

        #region SQL Server 语法转换
        /// <summary>
        /// Skips an optional dbo. prefix and brackets. Group 2 is the bare table name.
        /// </summary>
        private static readonly Regex FromTable = new Regex(@"\bfrom\s+(\[?dbo\]?\.)?\[?([\w]+)\]?", RegexOptions.IgnoreCase);
        /// <summary>
        /// \G anchors the match at the index passed to Match. Group 1 is an optional distinct, and
        /// group 2 is the row count, with or without parentheses, as in "top (10) ".
        /// </summary>
        private static readonly Regex TopClause = new Regex(@"\Gselect\s+(distinct\s+)?top\s+\(?\s*(\d+)\s*\)?\s", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches a quoted string with '' escapes. The closing quote is optional, so an
        /// unterminated literal runs to the end of the text.
        /// </summary>
        private static readonly Regex Literal = new Regex(@"'([^']|'')*'?");
        private static readonly Regex DboPrefix = new Regex(@"(\[dbo\]|\bdbo)\.", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches an N at the very end of a code part, which is therefore just before a literal,
        /// and not one that ends an identifier or follows ]. For example, "Name = N" followed by
        /// 'abc' becomes "Name = " followed by 'abc'.
        /// </summary>
        private static readonly Regex NPrefix = new Regex(@"(?<![\w\]])N$");
        private static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches delete followed by a table name or bracket rather than by from.
        /// </summary>
        private static readonly Regex DeleteWithoutFrom = new Regex(@"\bdelete\s+(?!from\b)(?=[\[\w])", RegexOptions.IgnoreCase);
        /// <summary>
        /// For example, { fn ucase(x) } becomes ucase(x).
        /// </summary>
        private static readonly Regex OdbcFunction = new Regex(@"\{\s*fn\s+([^}]*)\}", RegexOptions.IgnoreCase);
        /// <summary>
        /// For example, "EndDate + 3 - getdate()" becomes "julianday(EndDate) + 3 -
        /// julianday(getdate())". Group 2 keeps an added term such as "+ 3 ".
        /// </summary>
        private static readonly Regex DateMinusNow = new Regex(@"\b(\w+)(\s*\+[\w\s*]*?)?-\s*getdate\(\s*\)", RegexOptions.IgnoreCase);
        /// <summary>
        /// For example, "getdate() - StartDate" becomes "(julianday(getdate()) -
        /// julianday(StartDate))".
        /// </summary>
        private static readonly Regex NowMinusDate = new Regex(@"\bgetdate\(\s*\)\s*-\s*(\w+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// 字面量之外的部分：去掉 dbo. 前缀和 ODBC 的 { fn ... } 括号，ISNULL( 改为 IFNULL(（SQLite 中 ISNULL 是关键字），
        /// 不带 from 的 delete 补上 from；日期与 getdate() 相减（日期列 [+ 天数] - getdate()、getdate() - 日期列）改用 julianday 按天计算
        /// </summary>
        private static string Code(string part)
        {
            // Code receives only the text between literals, so words inside strings are never
            // rewritten.
            part = NowMinusDate.Replace(DateMinusNow.Replace(part, "julianday($1)$2- julianday(getdate())"), "(julianday(getdate()) - julianday($1))");
            // The dbo. prefixes and fn braces are removed before ISNULL and DELETE are rewritten.
            return DeleteWithoutFrom.Replace(IsNull.Replace(OdbcFunction.Replace(DboPrefix.Replace(part, ""), "$1"), "IFNULL("), "delete from ");
        }
        /// <summary>
        /// Matches select or a comma, then a quoted alias and =, with a lookahead for the opening
        /// parenthesis of the subquery.
        /// </summary>
        private static readonly Regex SelectAlias = new Regex(@"(\bselect\s|,)\s*('[^']*')\s*=\s*(?=\()", RegexOptions.IgnoreCase);

        /// <summary>
        /// select 列表中 SQL Server 的别名写法 '别名' = (子查询) 改为 (子查询) as '别名'
        /// </summary>
        private static string Alias(string sql)
        {
            // Each pass matches again from just past the last match, on the text as changed so
            // far.
            for (Match m = SelectAlias.Match(sql); m.Success; m = SelectAlias.Match(sql, m.Index + 1))
            {
                // Recomputed on every pass because the previous pass changed sql.
                string masked = Literal.Replace(sql, delegate (Match l) { return new string(' ', l.Length); });
                // A select or comma that lies inside a literal shows as a space in masked and is
                // skipped.
                if (masked[m.Index] == ' ')
                    continue;
                // Starts at the "(" found by the lookahead and walks to its matching ")".
                // Parentheses inside literals are masked out and do not count.
                int start = m.Index + m.Length, end = start, depth = 0;
                do
                {
                    depth += masked[end] == '(' ? 1 : masked[end] == ')' ? -1 : 0;
                    end++;
                } while (depth > 0);
                // For example, "select 'Total' = (select count(*) from A) from B" becomes "select
                // (select count(*) from A) as 'Total' from B".
                sql = sql.Substring(0, m.Index + m.Groups[1].Length) + " " + sql.Substring(start, end - start) + " as " + m.Groups[2].Value + sql.Substring(end);
            }
            return sql;
        }
        /// <summary>
        /// Group 2 succeeds when the batch opens with "begin try" right after "begin tran".
        /// </summary>
        private static readonly Regex BeginTran = new Regex(@"^\s*begin\s+tran(saction)?\b(\s*begin\s+try\b)?", RegexOptions.IgnoreCase);
        /// <summary>
        /// RightToLeft finds the last end try, so everything from it onward, including the catch
        /// block, is dropped.
        /// </summary>
        private static readonly Regex EndTry = new Regex(@"\bend\s+try\b", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
        private static readonly Regex TrailingCommit = new Regex(@"\bcommit(\s+tran(saction)?)?\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex StatementStart = new Regex(@"\G(insert|update|delete)\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// SQL Server 的事务批："Begin Tran 语句… Commit"，或其中再包一层 Begin try … End try / Begin catch
        /// RollBack … RAISERROR … End catch。返回其中的语句，以分号隔开（Statements），由调用方在一个事务中执行，
        /// 出错时整批回滚、异常照常抛出；不是事务批时返回 null
        /// </summary>
        public static string TranBatch(string sql)
        {
            // A null sql matches nothing, so the result is null.
            Match begin = BeginTran.Match(sql ?? "");
            if (!begin.Success)
                return null;
            string body = sql.Substring(begin.Length);
            // For example, "Begin Tran Begin try insert … Commit End try Begin catch RollBack End
            // catch" leaves " insert … Commit ", and TrailingCommit then strips the Commit.
            if (begin.Groups[2].Success)
            {
                Match end = EndTry.Match(body);
                if (end.Success)
                    body = body.Substring(0, end.Index);
            }
            // "Begin Tran Commit" leaves an empty body and returns "", which ExcuteCommand treats
            // as a no-op returning 0.
            return Statements(TrailingCommit.Replace(body, ""));
        }
        /// <summary>
        /// SQL Server 批中语句只以空白隔开：在括号、方括号和字面量之外的 insert、update、delete 前补上分号
        /// </summary>
        public static string Statements(string body)
        {
            // Keywords inside literals are hidden. depth keeps statements nested in parentheses
            // from being split.
            string masked = Literal.Replace(body, delegate (Match m) { return new string(' ', m.Length); });
            StringBuilder sb = new StringBuilder();
            int depth = 0;
            for (int i = 0; i < body.Length; i++)
            {
                char c = masked[i];
                if (c == '(')
                    depth++;
                else if (c == ')')
                    depth--;
                else if (depth == 0 && (i == 0 || !char.IsLetterOrDigit(masked[i - 1]) && masked[i - 1] != '_' && masked[i - 1] != '[') && StatementStart.IsMatch(masked, i))
                    sb.Append(";");
                sb.Append(body[i]);
            }
            // Removes the semicolon added at index 0 when the body starts directly with a
            // statement keyword.
            return sb.ToString().TrimStart(';');
        }
        /// <summary>
        /// DateTime.ToString() 写进 SQL 的日期（本机的常规日期时间格式）改为 SQLite 读得回的 'yyyy-MM-dd HH:mm:ss'
        /// </summary>
        private static string DateLiteral(string literal)
        {
            DateTime d;
            // The literal must be longer than its two quotes and end with a quote. Its content
            // must match one of the current culture's general ('G') date-time patterns exactly.
            // Any other literal, such as 'abc', is returned unchanged.
            if (literal.Length > 2 && literal.EndsWith("'") && DateTime.TryParseExact(literal.Substring(1, literal.Length - 2),
                CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns('G'), CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                return "'" + d.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            return literal;
        }
        /// <summary>
        /// 紧挨字符串字面量的 + 是字符串连接，改为 ||
        /// </summary>
        private static string Concat(string part, bool AfterLiteral, bool BeforeLiteral)
        {
            // For example, 'a' + Name + 'b' has the code part " + Name + " between two literals,
            // which becomes "|| Name ||". A + between two non-literals is left as addition.
            if (AfterLiteral)
                part = Regex.Replace(part, @"^\s*\+", "||");
            if (BeforeLiteral)
                part = Regex.Replace(part, @"\+\s*$", "||");
            return part;
        }
        /// <summary>
        /// 结果表名：FROM 后的第一个表，没有时为 Table
        /// </summary>
        public static string GetTableName(string sql)
        {
            // Literals are emptied first, so a "from" inside a string is not taken as the clause.
            // For example, "select count(*) from dbo.[Orders] o" gives "Orders".
            Match m = FromTable.Match(Literal.Replace(sql, "''"));
            return m.Success ? m.Groups[2].Value : "Table";
        }

        /// <summary>
        /// 把 SQL Server 写法改成 SQLite 能执行的写法：select [distinct] top N 改为所在查询末尾的 LIMIT N，
        /// 去掉 N'' 字面量前缀和 dbo. 架构前缀；字符串字面量原样保留
        /// </summary>
        public static string ToSqlite(string sql)
        {
            // 先把字面量之外的部分做前缀替换
            StringBuilder sb = new StringBuilder();
            // The end of the previous literal, or 0 before the first one.
            int last = 0;
            foreach (Match m in Literal.Matches(sql))
            {
                // Each code part goes through Code, then NPrefix, since a literal follows it, then
                // Concat. last > 0 shows that a literal precedes it. The literal itself goes only
                // through DateLiteral.
                sb.Append(Concat(NPrefix.Replace(Code(sql.Substring(last, m.Index - last)), ""), last > 0, true)).Append(DateLiteral(m.Value));
                last = m.Index + m.Length;
            }
            // The tail has no literal after it, so neither NPrefix nor the trailing || rewrite
            // applies.
            sb.Append(Concat(Code(sql.Substring(last)), last > 0, false));
            // Alias runs on the already rewritten text, so it sees IFNULL and the other
            // replacements.
            sql = Alias(sb.ToString());
            // A quick check for into, drop or update before the per-statement pass. Words inside
            // literals may trigger it, but Statement works on masked text.
            if (SqlServerStatement.IsMatch(sql))
            {
                // 按字面量之外的分号逐条改写
                string masked0 = Literal.Replace(sql, delegate (Match m) { return new string(' ', m.Length); });
                StringBuilder stmts = new StringBuilder();
                int from = 0;
                // i runs up to sql.Length inclusive, so the last statement, or the whole text when
                // there is no semicolon, is handled too. Semicolons inside literals are ignored
                // through masked0.
                for (int i = 0; i <= sql.Length; i++)
                {
                    if (i < sql.Length && masked0[i] != ';')
                        continue;
                    // The raw and masked slices share offsets, so positions found in one hold for
                    // the other.
                    stmts.Append(Statement(sql.Substring(from, i - from), masked0.Substring(from, i - from)));
                    if (i < sql.Length)
                        stmts.Append(';');
                    from = i + 1;
                }
                sql = stmts.ToString();
            }
            // SQL with no "top" anywhere skips the scan.
            if (sql.IndexOf("top", StringComparison.OrdinalIgnoreCase) < 0)
                return sql;

            // 字面量内容换成空格后按括号层次找 TOP
            string masked = Literal.Replace(sql, delegate (Match m) { return new string(' ', m.Length); });
            StringBuilder ret = new StringBuilder();
            // Holds the depth and row count of each TOP seen. Its LIMIT is written when the query
            // at that depth ends.
            Stack<KeyValuePair<int, string>> limits = new Stack<KeyValuePair<int, string>>();
            int depth = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = masked[i];
                if (c == '(')
                    depth++;
                else if (c == ')')
                {
                    // For example, "select * from (select top 3 * from A) t" becomes "select *
                    // from (select * from A LIMIT 3) t": the LIMIT goes just before the closing
                    // parenthesis.
                    while (limits.Count > 0 && limits.Peek().Key == depth)
                        ret.Append(" LIMIT ").Append(limits.Pop().Value);
                    depth--;
                }
                else if ((c == 's' || c == 'S') && (i == 0 || !char.IsLetterOrDigit(masked[i - 1])))
                {
                    Match m = TopClause.Match(masked, i);
                    if (m.Success)
                    {
                        // Keeps "select " and any distinct but drops the count. i then skips the
                        // rest of the clause, including its trailing whitespace.
                        ret.Append("select ").Append(m.Groups[1].Value);
                        limits.Push(new KeyValuePair<int, string>(depth, m.Groups[2].Value));
                        i += m.Length - 1;
                        continue;
                    }
                }
                ret.Append(sql[i]);
            }
            // Counts from outermost queries go at the very end. For example, "select top 10 * from
            // A order by ID" becomes "select * from A order by ID LIMIT 10".
            while (limits.Count > 0)
                ret.Append(" LIMIT ").Append(limits.Pop().Value);
            return ret.ToString();
        }
        private static readonly Regex SqlServerStatement = new Regex(@"\b(into|drop|update)\b", RegexOptions.IgnoreCase);
        /// <summary>
        /// Group 1 is the select list up to into, and group 2 is the target table, which must be
        /// followed by from.
        /// </summary>
        private static readonly Regex SelectInto = new Regex(@"^(\s*select\b.*?)\binto\s+(\[?\w+\]?)\s+(?=from\b)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        /// <summary>
        /// Group 2 is the column list after drop column.
        /// </summary>
        private static readonly Regex DropColumns = new Regex(@"^(\s*alter\s+table\s+\S+\s+drop\s+column\s+)(.*?)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        /// <summary>
        /// Group 1 is the updated table, possibly bracketed.
        /// </summary>
        private static readonly Regex UpdateSet = new Regex(@"^\s*update\s+(\[?\w+\]?)\s+set\s", RegexOptions.IgnoreCase);
        private static readonly Regex FromOrWhere = new Regex(@"\G(from|where)\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// 一条语句中 SQLite 没有的写法：select … into 表 from … 改为 create table 表 as select … from …；
        /// alter table 表 drop column a, b 改为每列一条 drop column；update 表 set 表.列 = … from … 去掉 SET 列的表名
        /// （SQLite 的 UPDATE … FROM 只认不带表名的 SET 列）。masked 为字面量换成空格后的语句
        /// </summary>
        private static string Statement(string sql, string masked)
        {
            // Matching runs on the masked text so keywords inside literals do not count. Pieces
            // are cut from sql so literals survive.
            Match m = SelectInto.Match(masked);
            if (m.Success)
                return "create table " + m.Groups[2].Value + " as " + sql.Substring(0, m.Groups[1].Length) + sql.Substring(m.Length);
            m = DropColumns.Match(masked);
            // A single column stays as written. For example, "alter table A drop column x, y"
            // becomes "alter table A drop column x;alter table A drop column y".
            if (m.Success && m.Groups[2].Value.IndexOf(',') >= 0)
            {
                List<string> drops = new List<string>();
                foreach (string col in sql.Substring(m.Groups[2].Index, m.Groups[2].Length).Split(','))
                    drops.Add(m.Groups[1].Value + col.Trim());
                return string.Join(";", drops.ToArray());
            }
            m = UpdateSet.Match(masked);
            // Only an UPDATE needs the SET rewrite. Anything else returns unchanged.
            if (!m.Success)
                return sql;
            // SET 列表止于括号外的 from 或 where
            int depth = 0, end = m.Length;
            // Scans from just after "set " to the first from or where outside parentheses that is
            // not the tail of a longer word. With neither present, end is the statement length.
            for (; end < masked.Length; end++)
            {
                if (masked[end] == '(')
                    depth++;
                else if (masked[end] == ')')
                    depth--;
                else if (depth == 0 && !char.IsLetterOrDigit(masked[end - 1]) && FromOrWhere.IsMatch(masked, end))
                    break;
            }
            // Matches the table name and dot only right after set or a comma and before "column
            // =". Regex.Escape covers the brackets. For example, "update A set A.Qty = B.Qty from
            // B where A.ID = B.ID" becomes "update A set Qty = B.Qty from B where A.ID = B.ID".
            Regex prefix = new Regex(@"(?<=(\bset|,)\s*)" + Regex.Escape(m.Groups[1].Value) + @"\.(?=\[?\w+\]?\s*=)", RegexOptions.IgnoreCase);
            // Only the SET list changes, so a prefix in WHERE, as in A.ID, is kept.
            return sql.Substring(0, m.Index) + prefix.Replace(sql.Substring(m.Index, end - m.Index), "") + sql.Substring(end);
        }
        #endregion

        #region SQL Server 函数
        [SqliteFunction(Name = "GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
        private class GetDateFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // Returns local time as 'yyyy-MM-dd HH:mm:ss' text, the same form DateLiteral
                // writes, so comparisons and julianday work on both.
                return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
        [SqliteFunction(Name = "NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
        private class NewIdFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // Returns the Guid as 36 characters of hex digits and hyphens.
                return Guid.NewGuid().ToString();
            }
        }
        [SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class LenFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                // A NULL argument gives NULL, as in YEAR, MONTH and DATALENGTH.
                if (args[0] == null || args[0] is DBNull)
                    return DBNull.Value;
                // Trailing spaces are not counted, so 'ab  ' gives 2. Numbers are converted to
                // text first.
                return Convert.ToString(args[0]).TrimEnd(' ').Length;
            }
        }
        [SqliteFunction(Name = "DATALENGTH", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class DataLengthFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull)
                    return DBNull.Value;
                byte[] b = args[0] as byte[];
                // A blob gives its byte count. Anything else gives the byte count of its text in
                // Encoding.Default, which depends on the runtime and platform.
                return b != null ? b.Length : Encoding.Default.GetByteCount(Convert.ToString(args[0]));
            }
        }
        [SqliteFunction(Name = "YEAR", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class YearFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull)
                    return DBNull.Value;
                // Text is parsed with the current culture. A value that is not a date throws a
                // FormatException.
                return Convert.ToDateTime(args[0]).Year;
            }
        }
        [SqliteFunction(Name = "MONTH", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class MonthFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull)
                    return DBNull.Value;
                // Returns the month as 1 to 12, and converts its argument the same way YEAR does.
                return Convert.ToDateTime(args[0]).Month;
            }
        }
        #endregion
    }
}
