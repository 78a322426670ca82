/*
 * The base of the server's business objects. Each call builds a DataService from the database
 * settings of the server-side login context (in local-service mode that is the client's own
 * context) and runs the query, command or update on it. Public methods are the ones the client
 * calls by name through Agent.CallService("Cyroto.BO.BOBase.dll", ...); on an exception they log
 * it and return null, or -1 where the caller expects a number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyroto.Common.ContextCache;
using Cyroto.Data.DataBase;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.BO
{
    /// <summary>
    /// Base class for the server's business objects. Each public query or command method except
    /// Update(DataTable, string) catches its own exceptions, logs them under the concrete subclass
    /// type, and returns null or -1, so callers test the return value instead of catching. That
    /// overload relies on Update(DataTable) to do the catching.
    /// </summary>
    public class BOBase
    {
        /// <summary>
        /// Needs no setup, because all database settings are read from ServerLoginInfos on every
        /// call.
        /// </summary>
        public BOBase()
        {
        }

        /// <summary>
        /// 按当前服务端上下文的数据库设置创建数据服务
        /// </summary>
        protected DataService DataServer
        {
            // Builds a new DataService on every read, so a changed login context takes effect at
            // the next call. Methods that run several statements keep one instance in a local so
            // they all use the same settings.
            get
            {
                AppContext ctx = ServerLoginInfos.ServerLoginInfo;
                // DataISIntegrated and DataISAttach are strings. Only "true", in any letter case,
                // gives true; null or any other text gives false.
                return new DataService(ctx.DataAdapterType, ctx.DataBaseType, "true".Equals(ctx.DataISIntegrated, StringComparison.OrdinalIgnoreCase), ctx.DataSource, ctx.DataInstance, ctx.DataUserName, ctx.DataPassword, "true".Equals(ctx.DataISAttach, StringComparison.OrdinalIgnoreCase), ctx.DataAppRoot);
            }
        }
        protected IDbConnection GetConntion()
        {
            // The DataService is not kept, so only the connection it returns reaches the caller.
            return DataServer.GetConnection();
        }

        public DataSet GetDataSet(string sql)
        {
            try
            {
                return DataServer.GetDataSet(sql);
            }
            catch (Exception ex)
            {
                // this.GetType() names the subclass, not BOBase, so the log shows which business
                // object failed.
                Log.LogException(this.GetType(), "GetDataSet:" + sql, ex);
                return null;
            }
        }
        /// <summary>
        /// 多条查询，每条一个表
        /// </summary>
        public DataSet GetDataSet(string[] sqls)
        {
            try
            {
                return DataServer.GetDataSet(sqls);
            }
            catch (Exception ex)
            {
                // The statements are joined with ";" only for the log text; they are still run as
                // separate queries.
                Log.LogException(this.GetType(), "GetDataSet:" + string.Join(";", sqls), ex);
                return null;
            }
        }
        /// <summary>
        /// 带参数查询，参数名依次为 @p0、@p1 ...
        /// </summary>
        public DataSet GetDataSet(string sql, object[] Param)
        {
            try
            {
                DataSet ds = new DataSet();
                // Wraps the single parameterised result in a new DataSet so the client gets the
                // same shape as the other GetDataSet overloads. Param values bind to @p0, @p1, …
                // by position.
                ds.Tables.Add(DataServer.GetDataTable(sql, Param));
                return ds;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "GetDataSet:" + sql, ex);
                return null;
            }
        }
        public DataTable GetDataTable(string sql)
        {
            try
            {
                return DataServer.GetDataTable(sql);
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "GetDataTable:" + sql, ex);
                return null;
            }
        }
        /// <summary>
        /// 按行权限取数：Sql 加上条件 Where（可空）和当前用户在 SYS_ROWAUTH 中对该表的各条权限表达式
        /// </summary>
        public DataTable GetDataTableWithRowAuth(string TableName, string Sql, string Where)
        {
            try
            {
                DataService ds = DataServer;
                List<string> where = new List<string>();
                if (!string.IsNullOrEmpty(Where))
                {
                    where.Add("(" + Where + ")");
                }
                // Adds one condition for each SYS_ROWAUTH row of the current user. The table name
                // is matched without regard to case, while USERNAME is compared with plain =.
                foreach (DataRow row in ds.GetDataTable("select EXPRESSION from SYS_ROWAUTH where USERNAME = @p0 and upper(UNAUTBL) = upper(@p1)",
                    new object[] { ServerLoginInfos.ServerLoginInfo.UserName, TableName }).Rows)
                {
                    where.Add("(" + row[0] + ")");
                }
                // Example: Where "A=1" and auth rows "B>2" and "C<3" give Sql + " where (A=1) and
                // (B>2) and (C<3)". With no Where and no auth rows, Sql runs unchanged. The
                // parentheses keep an OR inside one condition from spreading to the others.
                return ds.GetDataTable(where.Count == 0 ? Sql : Sql + " where " + string.Join(" and ", where.ToArray()));
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "GetDataTableWithRowAuth:" + Sql, ex);
                return null;
            }
        }
        /// <summary>
        /// 取表结构（不含行的空表）
        /// </summary>
        public DataTable GetTableStruct(string TableName)
        {
            try
            {
                return DataServer.GetTableStruct(TableName);
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "GetTableStruct:" + TableName, ex);
                return null;
            }
        }
        public object ExcuteScalar(string sql)
        {
            try
            {
                return DataServer.ExcuteScalar(sql);
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "ExcuteScalar:" + sql, ex);
                return null;
            }
        }
        /// <summary>
        /// 执行命令（或一个事务批）：成功返回 1，出错返回 -1，调用方以 1 判断成功
        /// </summary>
        public int ExcuteCommand(string sql)
        {
            try
            {
                // DataService's result is discarded, so 1 only means that no exception occurred,
                // not that any row changed.
                DataServer.ExcuteCommand(sql);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "ExcuteCommand:" + sql, ex);
                return -1;
            }
        }
        /// <summary>
        /// 在一个事务中执行多条命令
        /// </summary>
        public int[] ExcuteCommands(string[] sqls)
        {
            try
            {
                // Passes DataService's result array back unchanged. The caller can tell an error
                // only by the null from the catch.
                return DataServer.ExcuteCommands(sqls);
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "ExcuteCommands:" + string.Join(";", sqls), ex);
                return null;
            }
        }
        /// <summary>
        /// Has no catch, so an exception reaches the caller. The caller holds Transaction t and can
        /// call Rollback. The statements run under t instead of a transaction of their own.
        /// </summary>
        protected int[] ExcuteCommands(string[] sqls, Transaction t)
        {
            return DataServer.ExcuteCommands(sqls, t);
        }
        /// <summary>
        /// 把数据集中改动的行写回数据库：成功返回 1，出错返回 -1，调用方以 1 判断成功
        /// </summary>
        public int Update(DataSet ds)
        {
            try
            {
                DataServer.Update(ds);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "Update", ex);
                return -1;
            }
        }
        /// <summary>
        /// 把表中改动的行写回数据库：成功返回 1，出错返回 -1，调用方以 1 判断成功
        /// </summary>
        public int Update(DataTable dt)
        {
            try
            {
                // Returns 1 without saying how many rows were written; -1 means the exception was
                // logged.
                DataServer.Update(dt);
                return 1;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "Update", ex);
                return -1;
            }
        }
        /// <summary>
        /// 保存表中改动的行并记录说明，成功返回 1，失败返回 -1
        /// </summary>
        public int Update(DataTable dt, string Description)
        {
            // Update(dt) has already logged any exception, so this overload only checks the sign
            // of its result.
            if (Update(dt) < 0)
            {
                return -1;
            }
            // The description goes to the daily events log only after a successful save; a failed
            // save writes no event.
            Log.LogEvents(Description);
            return 1;
        }
        /// <summary>
        /// 分块写大数据列：从 StartIndex 起用 Data 覆盖该行该列的内容，返回写入后的长度
        /// </summary>
        public int SaveDataToBlobColumn(string TableName, string IDColumnName, object IDValue, string ColumnName, int StartIndex, byte[] Data)
        {
            try
            {
                DataService ds = DataServer;
                // At StartIndex 0 the old value is not read. A missing row or a non-byte value
                // becomes null through "as", and then the first StartIndex bytes of the new buffer
                // stay zero.
                byte[] old = StartIndex == 0 ? null : ds.ExcuteScalar("select " + ColumnName + " from " + TableName + " where " + IDColumnName + " = @p0", new object[] { IDValue }) as byte[];
                // The new value is always exactly StartIndex + Data.Length long, so anything in
                // the old value past that point is dropped.
                byte[] all = new byte[StartIndex + Data.Length];
                if (old != null)
                {
                    // Example: old length 10, StartIndex 4, Data length 3. Old bytes 0–3 are kept,
                    // Data fills bytes 4–6, and 7 is returned. If the old value is only 2 bytes,
                    // bytes 2–3 stay zero.
                    Array.Copy(old, all, Math.Min(old.Length, StartIndex));
                }
                Array.Copy(Data, 0, all, StartIndex, Data.Length);
                // Each chunk rewrites the whole column value. @p0 is the row key and @p1 the
                // combined buffer.
                ds.ExcuteCommand("update " + TableName + " set " + ColumnName + " = @p1 where " + IDColumnName + " = @p0", new object[] { IDValue, all });
                // Returns the total length written so far; the next chunk's StartIndex can take
                // this value to append.
                return all.Length;
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), "SaveDataToBlobColumn", ex);
                return -1;
            }
        }
    }
}
