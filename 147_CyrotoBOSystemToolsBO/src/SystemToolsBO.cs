/*
 * The service behind the tree-list editing screens: it saves the changed rows of a table, adds
 * new rows, runs a delete and lists the rows of a table that meet a condition. Each change is
 * logged with the description the screen passes; 1 means success, -1 failure.
 */
using System;
using System.Data;
using Cyroto.Data.DataBase;

namespace Cyroto.BO
{
    public class SystemToolsBO : BOBase
    {
        public SystemToolsBO()
            : base()
        {
        }

        /// <summary>
        /// 保存表中改动的行
        /// </summary>
        public int UpdateData(DataTable Data, string Description)
        {
            return Update(Data, Description);
        }
        /// <summary>
        /// 保存表中新增的行
        /// </summary>
        public int InsertData(DataTable Data, string Description)
        {
            return Update(Data, Description);
        }
        /// <summary>
        /// 执行删除语句
        /// </summary>
        public int DeleteData(string sql, string Description)
        {
            if (ExcuteCommand(sql) < 0)
            {
                return -1;
            }
            Log.LogEvents(Description);
            return 1;
        }
        /// <summary>
        /// 取表中满足条件的行
        /// </summary>
        public DataSet GetList(string Condition, string TableName)
        {
            return GetDataSet("select * from " + TableName + " where " + Condition);
        }
    }
}
