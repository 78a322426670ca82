/*
 * Reads the ERP tables for the ERP screens: GetData runs "select" followed by the column list and
 * FROM clause the caller passes.
 */
using System.Data;

namespace Cyroto.BO
{
    public class DLLForERP : BOBase
    {
        public DLLForERP()
            : base()
        {
        }

        /// <summary>
        /// 查询 ERP 数据，参数为 select 之后的部分
        /// </summary>
        public DataSet GetData(string sql)
        {
            return GetDataSet("select " + sql);
        }
    }
}
