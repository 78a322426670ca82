/*
 * Runs SQL through the "Cyroto.BO.LoginBO.dll" service and reports problems to the user as
 * warnings instead of throwing. ExecSql sends a write command, wraps it in a transaction on any
 * database other than SQLite, and returns true only when the service answers 1. GetDataSet fetches
 * a result set. QuoteValue escapes values before callers concatenate them into such statements.
 */
using System;
using System.Data;

using static Cyroto.Common.ContextCache.ServerLoginInfos;
using Cyroto.Services;
using System.Windows.Forms;

namespace Cyroto.Security.AuthStruct
{
    public class SQL
    {
        public static bool ExecSql(string sSql)//执行Sql语句
        {
            try
            {
                // On a non-SQLite database the statement goes inside a T-SQL TRY/CATCH
                // transaction, so a batch of several statements commits or rolls back as a whole.
                // The caught error is re-raised with RAISERROR and reaches the catch below as an
                // exception. The type name is trimmed and lower-cased, so " SQLite" also skips the
                // wrapping.
                if (ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    sSql = "Begin Tran \r\n" +
                    "Begin try \r\n" +
                    sSql+" \r\n"+
                    "Commit\r\n"+
                    "End try \r\n"+
                    "Begin catch \r\n"+
                    "RollBack \r\n"+
                    "DECLARE @ErrorMessage NVARCHAR(4000);\r\n"+
                    "DECLARE @ErrorSeverity INT;\r\n"+
                    "DECLARE @ErrorState INT;\r\n"+
                    "SELECT \r\n"+
                    "    @ErrorMessage = ERROR_MESSAGE(),\r\n"+
                    "    @ErrorSeverity = ERROR_SEVERITY(),\r\n"+
                    "    @ErrorState = ERROR_STATE(); \r\n"+
                    "RAISERROR (@ErrorMessage, \r\n"+
                    "           @ErrorSeverity, \r\n"+
                    "           @ErrorState \r\n"+
                    "           );\r\n"+
                    "End catch";
                }

                int iRtn ;
                iRtn = (int)Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sSql });
                // Any result other than 1 is shown as a warning and reported as false. The caller
                // gets no exception in either failure path.
                if (iRtn != 1)
                {
                    MessageEx.WaringMsg("数据操作错误!");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
        }
        public static DataSet GetDataSet(string sSql)//执行Sql语句
        {
            try
            {
                DataSet dataSet;
                object o;
                o = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sSql });
                // The result is null both when the call throws and when the service returns
                // something other than a DataSet.
                dataSet = o as DataSet;
                return dataSet;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return null;
            }
        }
        public static string QuoteValue(string sValue)//转义Sql字符串中的单引号
        {
            if (sValue == null)
                return null;
            // Each single quote is doubled so the value stays inside a '...' literal, e.g. it's
            // becomes it''s. A null value passes through as null.
            return sValue.Replace("'", "''");
        }
    }
}
