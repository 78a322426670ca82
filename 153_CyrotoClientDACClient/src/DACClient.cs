/*
 * Client-side data access: every call sends the SQL text or the changed DataSet to the server's
 * BOBase data methods through Agent.CallService (in process in local-service mode).
 * UpdateRows100 writes the changed rows back at most 100 at a time (a read row whose ID the caller
 * changed is inserted as a copy); GetDataSetRemote always asks the remote server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyroto.Services;

namespace Cyroto.Client
{
    /// <summary>
    /// 客户端数据访问
    /// </summary>
    public static partial class DACClient
    {
        private const string BOBase = "Cyroto.BO.BOBase.dll";

        /// <summary>
        /// 执行查询，返回数据集
        /// </summary>
        public static DataSet GetDataSet(string sql)
        {
            return Agent.CallService(BOBase, "GetDataSet", new object[] { sql }) as DataSet;
        }
        /// <summary>
        /// 从远程服务器查询数据集
        /// </summary>
        public static DataSet GetDataSetRemote(string sql)
        {
            return Agent.CallRemoteService(BOBase, "GetDataSet", new object[] { sql }) as DataSet;
        }
        /// <summary>
        /// 执行查询，返回数据表
        /// </summary>
        public static DataTable GetDataTable(string sql)
        {
            return Agent.CallService(BOBase, "GetDataTable", new object[] { sql }) as DataTable;
        }
        /// <summary>
        /// 取表结构（空表）
        /// </summary>
        public static DataTable GetTableStruct(string TableName)
        {
            return Agent.CallService(BOBase, "GetTableStruct", new object[] { TableName }) as DataTable;
        }
        /// <summary>
        /// 执行查询，返回第一行第一列
        /// </summary>
        public static object ExcuteScalar(string sql)
        {
            return Agent.CallService(BOBase, "ExcuteScalar", new object[] { sql });
        }
        /// <summary>
        /// 执行命令，返回影响的行数
        /// </summary>
        public static int ExcuteCommand(string sql)
        {
            return Convert.ToInt32(Agent.CallService(BOBase, "ExcuteCommand", new object[] { sql }));
        }
        /// <summary>
        /// 在一个事务中执行多条命令
        /// </summary>
        public static int[] ExcuteCommands(string[] sqls)
        {
            return Agent.CallService(BOBase, "ExcuteCommands", new object[] { sqls }) as int[];
        }
        /// <summary>
        /// 把数据集中改动的行写回数据库
        /// </summary>
        public static int Update(DataSet ds)
        {
            return Convert.ToInt32(Agent.CallService(BOBase, "Update", new object[] { ds }));
        }
        public static int Update(DataTable dt)
        {
            return Convert.ToInt32(Agent.CallService(BOBase, "Update", new object[] { dt }));
        }
        /// <summary>
        /// 把数据集中改动的行分批（每批最多100行）写回数据库：成功返回 1，出错返回 -1
        /// </summary>
        public static int UpdateRows100(DataSet ds)
        {
            foreach (DataTable table in ds.Tables)
            {
                List<DataRow> rows = new List<DataRow>();
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState != DataRowState.Unchanged)
                        rows.Add(row);
                }
                for (int start = 0; start < rows.Count; start += 100)
                {
                    DataSet part = new DataSet(ds.DataSetName);
                    DataTable partTable = table.Clone();
                    part.Tables.Add(partTable);
                    int end = Math.Min(start + 100, rows.Count);
                    for (int i = start; i < end; i++)
                    {
                        partTable.ImportRow(rows[i]);
                        //换了 ID 的读出行是复制出的新行（粘贴实例、粘贴资料），插入而不改原行
                        DataRow copied = partTable.Rows[partTable.Rows.Count - 1];
                        if (copied.RowState == DataRowState.Modified && partTable.Columns.Contains("ID") && !Equals(copied["ID", DataRowVersion.Original], copied["ID"]))
                        {
                            copied.AcceptChanges();
                            copied.SetAdded();
                        }
                    }
                    int n = Update(part);
                    if (n < 0)
                        return n;
                    for (int i = start; i < end; i++)
                        rows[i].AcceptChanges();
                }
            }
            return 1;
        }
    }
}
