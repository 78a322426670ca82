/*
 * Joins every non-empty value of a field, for rows whose key field matches a given value, into one
 * separator-delimited string. Evaluate stores the separator from args[5] in a field and passes the
 * first five arguments to the base formula, which calls QueryTbl. QueryTbl therefore depends on
 * Evaluate having run just before it. Rows come from Computer.GetData as a DataSet sorted
 * ascending by CalFunc, and each value is translated by BizCommon.GetReferValue before joining.
 */
using System;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using Cyroto.Services;
using Cyroto.Common.ContextCache;
using System.Data;
using Cyroto.Common.Encoder;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client
{
    /// <summary>
    /// 上级菜单字段,一次性返回所有下级子菜单字段组合成的字符串
    /// </summary>
    public class GetCombinChildField : BaseFormular
    {
        /// <summary>
        /// Separator carried from Evaluate to the following QueryTbl call; when it is empty, values
        /// are joined with nothing between them.
        /// </summary>
        private string CombinChar = "";

        public override string Name
        {
            get { return "GetCombinChildField"; }
        }

        public override object Evaluate(object[] args)
        {
            CombinChar = Convert.ToString(args[5]);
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
                string fieldName = FindField;
                string tiaojian = " " + KeyField + "='" + Convert.ToString(sValue).Replace("'", "''") + "' ";
                string sqlPaixu = " " + CalFunc + " Asc ";
                obj = Computer.GetData(fieldName, tiaojian, sqlPaixu, "");
            }
            catch
            {
                return "";
            }
            if (obj == null)
            {
                return "";
            }
            DataSet ds = (obj as DataSet);
            DataTable dt = ds.Tables[0];
            string sResult = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // DBNull values are skipped here, and empty strings are skipped just below.
                if (dt.Rows[i][0] == DBNull.Value)
                {
                    ;
                }
                else
                {
                    if (dt.Rows[i][0].ToString() == "")
                        continue;
                    sResult += BizCommon.GetReferValue(sTableName, parentTable, dt.Rows[i][0].ToString()) + CombinChar;
                }
            }
            // Strips the trailing separator. Example: values A and B with "," build "A,B,", and
            // cutting 1 character from length 4 gives "A,B".
            if (sResult.Length - CombinChar.Length > 0)
                sResult = sResult.Substring(0, sResult.Length - CombinChar.Length);
            return sResult;
        }
    }
}
