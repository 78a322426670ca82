/*
 * Returns the second-lowest value of a field among rows whose key field equals a given value,
 * mirroring the second-highest lookup with the sort directions swapped. The inner query is sorted
 * ascending and cut to two rows, and the outer one is sorted descending and keeps one. Splitting
 * FindField and calling GetFieldByRefer happen before the try, so exceptions there propagate to
 * the caller. Errors while building or running the query return an empty string.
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
    /// 根据选取数据表和字段信息,返回字段计算后的次低值
    /// </summary>
    public class Get2MinByField : BaseFormular
    {

        public override string Name
        {
            get { return "Get2MinByField"; }
        }

        public override object Evaluate(object[] args)
        {
            object[] tempArgs = new object[5] { args[0], args[1], args[2], args[3], args[4] };
            return base.Evaluate(tempArgs);
        }

        public override object QueryTbl(object sValue, string KeyField, string FindField, string sTableName, string CalFunc)
        {
            
            object obj = null;
            string parentTable = FindField.Substring(FindField.IndexOf(".") + 1);
            string QueryString = GetFieldByRefer(sTableName, parentTable);
            try
            {
                string sSQL = QueryString;
                // The key value is quoted with embedded single quotes doubled, and CalFunc is used
                // as the ascending sort expression.
                sSQL = Computer.GetData(sSQL, " " + KeyField + "='" + Convert.ToString(sValue).Replace("'", "''") + "' ", " " + CalFunc + " Asc ", "", 0);

                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    sSQL = sSQL.Replace("select", "select Top 2");
                }
                else
                {
                    sSQL = sSQL + " Limit 2";
                }

                sSQL = sSQL.Replace("from", " Field1," + CalFunc + " from ");

                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    // Example: values 2, 4 and 8 give the inner pair 2 and 4; the outer descending
                    // sort keeps 4.
                    sSQL = "Select Top 1 Field1 from (" + sSQL + ") " + sTableName + " Order by " + CalFunc + " Desc ";

                }
                else
                {
                    sSQL = "Select Field1 from (" + sSQL + ") " + sTableName + " Order by " + CalFunc + " Desc Limit 1";
                }

                obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sSQL);
            }
            catch
            {
                return "";
            }

            // The null and empty-table checks run only after the service call completed without
            // throwing.
            if (obj == null)
            {
                return "";
            }
            DataTable dt = obj as DataTable;
            if (dt.Rows.Count < 1)
                return "";
            return Convert.ToString(dt.Rows[0][0]);

        }
    }
}
