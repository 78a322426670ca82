/*
 * Builds and runs the queries of the field formulas (GetField, Compute, the Max/Min variants) and of
 * the list screens that fill a grid from its column list. The tables are the ones named as
 * TABLE.COLUMN in the fields, the condition and the order; when there are several, their relations
 * (SYS_TBLRELAION, through BizCommon.GetTableRelation) are added to the condition. The text has the
 * form "select <fields> from <tables> where ... group by ... order by ..." in lower case, which the
 * callers rely on when they add "Top n" or a column before "from".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Cyroto.Services;

namespace Cyroto.Client
{
    /// <summary>
    /// 按字段、条件组织SQL并取数
    /// </summary>
    public static class Computer
    {
        /// <summary>
        /// 取数据
        /// </summary>
        /// <param name="Fields">字段，形如 表.字段,表.字段</param>
        /// <param name="Where">条件</param>
        /// <param name="Sort">排序</param>
        /// <param name="Group">分组</param>
        public static DataSet GetData(string Fields, string Where, string Sort, string Group)
        {
            string sql = GetData(Fields, Where, Sort, Group, 0);
            return (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sql);
        }

        /// <summary>
        /// 只组织SQL文本，不取数（调用处传 0）
        /// </summary>
        public static string GetData(string Fields, string Where, string Sort, string Group, int Flag)
        {
            List<string> tables = new List<string>();
            FindTables(Fields, tables);
            FindTables(Where, tables);
            FindTables(Sort, tables);
            FindTables(Group, tables);

            List<string> conditions = new List<string>();
            if (!string.IsNullOrEmpty(Where) && Where.Trim() != "")
                conditions.Add("(" + Where + ")");
            for (int i = 0; i < tables.Count; i++)
            {
                for (int j = i + 1; j < tables.Count; j++)
                {
                    string relation = BizCommon.GetTableRelation(tables[i], tables[j]);
                    if (relation != "")
                        conditions.Add(relation);
                }
            }

            string sql = "select " + Fields + " from " + string.Join(",", tables.ToArray());
            if (conditions.Count > 0)
                sql += " where " + string.Join(" and ", conditions.ToArray());
            if (!string.IsNullOrEmpty(Group) && Group.Trim() != "")
                sql += " group by " + Group;
            if (!string.IsNullOrEmpty(Sort) && Sort.Trim() != "")
                sql += " order by " + Sort;
            return sql;
        }

        /// <summary>
        /// 计算表达式（如 sum(表.字段)）在条件下的值，无数据返回空串
        /// </summary>
        public static object Compute(string Expression, string Where)
        {
            DataSet ds = GetData(Expression, Where, "", "");
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return "";
            object value = ds.Tables[0].Rows[0][0];
            return value == DBNull.Value ? "" : value;
        }

        /// <summary>
        /// 找出文本中以 表.字段 出现的表名（引号中的文字、dbo 除外）
        /// </summary>
        private static void FindTables(string Text, List<string> Tables)
        {
            if (string.IsNullOrEmpty(Text))
                return;
            string plain = Regex.Replace(Text, "'[^']*'", "''");
            foreach (Match m in Regex.Matches(plain, @"\b([A-Za-z_]\w*)\s*\.\s*[A-Za-z_]\w*"))
            {
                string table = m.Groups[1].Value.ToUpper();
                if (table != "DBO" && !Tables.Contains(table))
                    Tables.Add(table);
            }
        }
    }
}
