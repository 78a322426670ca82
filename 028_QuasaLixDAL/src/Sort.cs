/*
 * Looks up a sort record in GWB_TITLE by its code and maps ID, Description and Code into a
 * SortInfo. The catalog reader calls it once for each catalog row to get the sort code for that
 * row's default link.
 */
using System;
using System.Text;
using QuasaLix.Model;
using QuasaLix.DBUtility;
using System.Data.SqlClient;
namespace QuasaLix.DAL
{
    /// <summary>
    /// Sort 的摘要说明
    /// </summary>
    public class Sort
    {
        /// <summary>
        /// 获取类别数据
        /// </summary>
        /// <param name="code">字符串</param>
        public SortInfo GetSort(string code)
        {
            // Matches on the code column, not the ID; the code has its quotes doubled by EscapeSql
            // first.
            string sql = "select ID,Description,Code from GWB_TITLE where code='" + EscapeSql(code) + "'";

            DataService ds = new DataService();
            using (SqlDataReader reader = (SqlDataReader)ds.DataServer.ExcuteReader(sql))
            {
                if (reader.Read())
                {
                    // Only the first match is used; the reader and connection are closed, with
                    // cleanup errors ignored, on both the found and the not-found path.
                    SortInfo entity = new SortInfo(reader.GetString(0), reader.GetString(1), reader.GetString(2));
                    try
                    {
                        reader.Close();
                        reader.Dispose();
                        if (ds.DataServer.Connection != null)
                            if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                                ds.DataServer.Connection.Close();
                    }
                    catch
                    { };
                    return entity;
                }
                try
                {
                    reader.Close();
                    reader.Dispose();
                    if (ds.DataServer.Connection != null)
                        if (ds.DataServer.Connection.State != System.Data.ConnectionState.Closed)
                            ds.DataServer.Connection.Close();
                }
                catch
                { };
                // An unknown code gives an empty SortInfo rather than null, so callers can read
                // its Code without a null check.
                return new SortInfo();
            }
        }

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
