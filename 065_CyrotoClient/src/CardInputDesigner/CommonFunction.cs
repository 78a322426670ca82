/*
 * Shared helpers for the designer: MessageEx shows message boxes with a fixed caption, and SQL
 * sends statements and queries to the server through Agent.CallService. Both SQL methods report
 * failures by showing a warning box and returning false or null instead of throwing.
 */
using System;
using System.Windows.Forms;

using System.Data;
using Cyroto.Services;
namespace Cyroto.Client.CardInputDesigner
{
    public class MessageEx
    {
        #region 提示操作
        /// <summary>
        /// 信息提示
        /// </summary>
        /// <param name="msg"></param>
        public static void InfoMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        public static void WaringMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        public static DialogResult AskMsg(string msg)
        {
            return MessageBox.Show(msg, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        #endregion
    }
    public class SQL
    {
        public static bool ExecSql(string sSql)
        {
            try
            {
                // Wraps the caller's batch in a T-SQL transaction with TRY/CATCH, so an error
                // rolls back every statement in the batch and is re-raised with its original
                // message, severity and state.
                sSql = @"Begin Tran 
Begin try 
" + sSql + @" 
Commit Tran 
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
                object rslt = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sSql);

                // Only a result of exactly 1 counts as success; a result that is not a boxed int
                // makes the cast throw, which the catch reports.
                if ((int)rslt != 1)
                {
                    MessageEx.WaringMsg("数据操作错误!");

                    return false;
                }
                return true;
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);

                return false;
            }

        }
        public static DataSet GetDataSet(string sSql)
        {
            try
            {
                object rslt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sSql);

                // Yields null when the service returns anything other than a DataSet.
                DataSet ds = rslt as DataSet;

                return ds;
            }
            catch (Exception ee)
            {
                MessageEx.WaringMsg(ee.Message);

                return null;
            }

        }
    }
}
