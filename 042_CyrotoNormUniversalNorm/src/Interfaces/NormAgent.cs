/*
 * Client-side calls that ask the UniversalNormBO service assembly, through Agent.CallService, to
 * save or delete a table's structure or delete one of its columns. Each call passes the names as
 * the argument array and parses the returned object's text as an int. A null result or non-numeric
 * text throws instead of returning a count.
 */
namespace Cyroto.Norm.UniversalNorm.Interfaces
{
    using Cyroto.Common.Encoder;
    using Cyroto.Interfaces;


    /// <summary>
    /// 通用代码的代理
    /// </summary>
    public class NormAgent
    {
        /// <summary>
        /// 保存表的结构，并更新。
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <returns></returns>
        static public int SaveTableStruct(string TableName)
        {
            #region 通过代理调用服务程序
            string strDLL = "Cyroto.BO.UniversalNormBO.dll";
            string strMethodName = "SaveTableStruct";
            object retObj = Cyroto.Services.Agent.CallService(strDLL, strMethodName, new object[] { TableName });
            // The reply is converted through its text, so for example a returned "1" becomes 1.
            int irw = int.Parse(retObj.ToString());
            #endregion
            return irw;
        }

        /// <summary>
        /// 删除表的结构
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <returns></returns>
        static public int DeleteTableStruct(string TableName)
        {
            #region 通过代理调用服务程序
            string strDLL = "Cyroto.BO.UniversalNormBO.dll";
            string strMethodName = "DeleteTableStruct";
            object retObj = Cyroto.Services.Agent.CallService(strDLL, strMethodName, new object[] { TableName });
            int irw = int.Parse(retObj.ToString());
            #endregion

            return irw;
        }

        /// <summary>
        /// 删除表的列
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColumnName"></param>
        /// <returns></returns>
        static public int DeleteColStruct(string TableName, string ColumnName)
        {
            #region 通过代理调用服务程序
            string strDLL = "Cyroto.BO.UniversalNormBO.dll";
            string strMethodName = "DeleteColStruct";
            // The column name follows the table name in the argument array, matching the order of
            // this method's parameters.
            object retObj = Cyroto.Services.Agent.CallService(strDLL, strMethodName, new object[] { TableName, ColumnName });
            int irw = int.Parse(retObj.ToString());
            #endregion

            return irw;
        }
    }
}
