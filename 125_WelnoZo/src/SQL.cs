/*
 * Sends SQL to a remote service through Cyroto.Services.Agent.CallService and stamps version columns
 * on rows it writes. ExecSql wraps the caller's batch in a transaction and runs it. It then reads
 * the affected row using the caller's condition and writes SCCT and SCAP according to ExecType.
 * GetDataSet serves that read and any other query. Quote escapes text before callers splice it
 * into those statements.
 */
using System;
using System.Data;

namespace WelnoZo
{
    public class SQL
    {
        /// <summary>
        /// 执行Sql语句
        /// </summary>
        /// <param name="sSql">需要执行的Sql语句</param>
        /// <param name="eType">执行的类型</param>
        /// <param name="TableName">需要修改版本的表名</param>
        /// <param name="Condition">需要修改版本的记录Where 条件</param>
        /// <returns>执行是否成功</returns>
        public static bool ExecSql(String sSql, ExecType eType, String TableName, String Condition)
        {
            try
            {
                // The TRY/CATCH wrapper makes a batch of several statements all-or-nothing: any
                // error rolls the batch back and is raised again with its message, severity and
                // state, so the service call reports failure.
                sSql = @"Begin Tran 
Begin try 
" + sSql + @" 
 Commit 
 End try 
Begin catch 
RollBack 
DECLARE @ErrorMessage NVARCHAR(4000);
DECLARE @ErrorSeverity INT;
DECLARE @ErrorState INT;
SELECT 
    @ErrorMessage = ERROR_MESSAGE(),
    @ErrorSeverity = ERROR_SEVERITY(),
    @ErrorState = ERROR_STATE(); 
RAISERROR (@ErrorMessage, 
           @ErrorSeverity, 
           @ErrorState 
           );
End catch";

                Object RetObj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sSql);

                // Any result other than an int 1 counts as failure; a result that is not an int
                // throws on the cast and ends up in the catch below.
                if (RetObj == null || (int)RetObj != 1)
                {
                    MessageEx.WaringMsg("数据操作错误!");
                    return false;
                }

                //增加或者修改数据要变更版本号
                sSql = "Select * from " + TableName + " where " + Condition;
                DataSet tDs = GetDataSet(sSql);
                if (tDs == null && eType != ExecType.Delete)
                {
                    MessageEx.WaringMsg("版本维护错误!");
                    return false;
                }

                // Cleared so that no version update runs when no row is found or the type is
                // Delete.
                sSql = "";
                if (tDs != null && tDs.Tables.Count > 0 && tDs.Tables[0].Rows.Count > 0)
                {
                    DataRow tRow = tDs.Tables[0].Rows[0];
                    switch (eType)
                    {
                        case ExecType.Add:
                            sSql = "Update " + TableName + " Set SCCT=1,SCAP='1.0000' where " + Condition;
                            break;
                        case ExecType.Modify:
                            double tVer = 1;
                            if (tRow["SCAP"] != System.DBNull.Value && !String.IsNullOrEmpty(Convert.ToString(tRow["SCAP"])))
                            {
                                // Example: SCAP 1.0000 gives 1.0001; SCAP 1.9999 gives 2, which
                                // prints as "2", becomes "2." and is padded to "2.0000".
                                tVer = Math.Round(Convert.ToDouble(tRow["SCAP"]), 4) + 0.0001;
                            }
                            String Ver = Convert.ToString(Math.Round(tVer, 4));
                            if (Ver.IndexOf(".") < 0) Ver = Ver + ".";
                            while (Ver.Length < 6)
                            {
                                Ver = Ver + "0";
                            }
                            sSql = "Update " + TableName + " Set SCCT=2,SCAP='" + Ver + "' where " + Condition;
                            break;
                    }
                }

                if (!String.IsNullOrEmpty(sSql))
                {
                    // The version stamp goes out as a second command, after the first batch has
                    // already committed.
                    RetObj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sSql);

                    if (RetObj == null || (int)RetObj != 1)
                    {
                        MessageEx.WaringMsg("版本维护错误!");
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 执行Sql语句
        /// </summary>
        /// <param name="sSql">需要执行的Sql语句</param>
        /// <returns>返回的数据集</returns>
        public static DataSet GetDataSet(String sSql)
        {
            try
            {
                Object RetObj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sSql);
                return RetObj as DataSet;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
                return null;
            }

        }

        /// <summary>
        /// 转义Sql字符串中的单引号
        /// </summary>
        public static String Quote(String value)
        {
            // Doubles each single quote so a value can sit inside a '...' SQL literal; null stays
            // null.
            return value == null ? null : value.Replace("'", "''");
        }

        public enum ExecType
        {
            Add = 1,
            Modify = 2,
            Delete = 3
        }
    }
}
