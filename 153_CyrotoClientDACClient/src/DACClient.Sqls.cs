/*
 * Client-side data access for several queries at once: the server's BOBase answers them in one
 * DataSet, one table a query.
 */
using System.Data;
using Cyroto.Services;

namespace Cyroto.Client
{
    public static partial class DACClient
    {
        /// <summary>
        /// 多条查询，每条一个表
        /// </summary>
        public static DataSet GetDataSet(string[] sqls)
        {
            return Agent.CallService(BOBase, "GetDataSet", new object[] { sqls }) as DataSet;
        }
    }
}
