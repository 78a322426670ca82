/*
 * Returns the lowest value of a field among rows whose key field equals a given value. Evaluate
 * passes the first five arguments to the base formula, which calls QueryTbl. QueryTbl builds an
 * ascending query through Computer.GetData and keeps one row, using Limit on SQLite and Top
 * elsewhere. A null result or an empty table returns an empty string.
 */
using System;
using System.Linq;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using System.Data;

namespace Cyroto.Client
{
    /// <summary>
    /// 根据选取数据表和字段信息,返回字段计算后的最小值,按具体数据类型判断 
    /// </summary>
    public class GetMinByField : BaseFormular
    {

        public override string Name
        {
            get { return "GetMinByField"; }
        }

        public override object Evaluate(object[] args)
        {
            object[] tempArgs = new object[5] { args[0], args[1], args[2], args[3], args[4] };
            return base.Evaluate(tempArgs);
        }

        /// <summary>
        /// 根据选取数据表和字段信息,返回字段计算后的最小值,按具体数据类型判断 
        /// </summary>
        public override object QueryTbl(object sValue, string KeyField, string FindField, string sTableName, string CalFunc)
        {
            
            object obj = null;
            string parentTable = FindField.Substring(FindField.IndexOf(".") + 1);
            // Field and table parsing run outside the try, so exceptions there reach the caller.
            string QueryString = GetFieldByRefer(sTableName, parentTable);
            try
            {
                string sSQL = QueryString;
                sSQL = Computer.GetData(sSQL, " " + KeyField + "='" + Convert.ToString(sValue).Replace("'", "''") + "' ", " " + CalFunc + " Asc ", "", 0);

                // This test checks for SQLite directly, unlike the other variants, but gives the
                // same two outcomes.
                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() == "sqlite")
                {
                    sSQL += " Limit 1";
                }
                else
                {
                    sSQL = sSQL.Replace("select", "Select Top 1 ");
                }

                obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sSQL);
            }
            catch
            {
                // obj is null whenever the try fails, so this returns an empty string.
                return Convert.ToString(obj);
            }

            if (obj == null)
            {
                return "";
            }
            DataTable dt = obj as DataTable;
            if (dt.Rows.Count < 1)
                return "";
            // Only the first column of the first row is returned, as text.
            return Convert.ToString(dt.Rows[0][0]);

        }
    }
}
