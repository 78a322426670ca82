/*
 * This part's message and SQL helpers: warnings and yes/no questions in a message box, and queries
 * and commands sent through Agent.CallService to LoginBO. Callers catch what they throw.
 */
using System.Data;
using System.Windows.Forms;
using Cyroto.Services;

namespace Cyroto.Client.TableRelation
{
    /// <summary>
    /// 提示信息
    /// </summary>
    public class MessageEx
    {
        /// <summary>
        /// 警告提示
        /// </summary>
        public static void WaringMsg(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 询问提示
        /// </summary>
        public static DialogResult AskMsg(string msg)
        {
            return MessageBox.Show(msg, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }

    /// <summary>
    /// 数据操作
    /// </summary>
    public class SQL
    {
        /// <summary>
        /// 执行Sql语句
        /// </summary>
        public static bool ExecSql(string sSql)
        {
            return Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sSql) != null;
        }

        /// <summary>
        /// 查询数据集
        /// </summary>
        public static DataSet GetDataSet(string sSql)
        {
            return Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sSql) as DataSet;
        }
    }
}
