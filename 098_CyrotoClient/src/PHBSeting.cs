/*
 * Two cell functions that look up rows of BIZ_CDR_SETINGINFO through the service agent and return
 * one column of the first matching row. PHBSeting reads three cells (report name, intensity grade
 * and datum name) and strips spaces from the last two. It queries on all three values and uses a
 * fourth numeric argument to choose which column to return. PHBIntension queries on the report
 * code alone and returns INTENSITYGRADE. Both return "/" when an input cell is blank or already
 * "/", and DBNull when the query finds nothing or any step throws, so the sheet can tell missing
 * input from a failed lookup.
 */
using System;
using Cyroto.Common.ContextCache;
using System.Windows.Forms;
using Cyroto.Client.CellFormular;
using System.Data;
using FarPoint.CalcEngine;
using Cyroto.Common.BizCommon;
using Cyroto.Services;

namespace Cyroto.Client
{
    /// <summary>
    /// Takes exactly four arguments: a PHBREPORTCODE cell, an INTENSITYGRADE cell, a DATUMNAME
    /// cell, then 1 or 2 to choose HABITATSPEC or REPORTCODE as the result.
    /// </summary>
    public class PHBSeting : DnsFormular
    {
        #region 公式定义

        public override string Name
        {
            get { return "PHBSeting"; }
        }
        public override int MinArgs
        {
            get { return 4; }
        }
        public override int MaxArgs
        {
            get { return 4; }
        }

        #endregion

        public override object Evaluate(object[] args)
        {
            try
            {
                string reportCode = "/";//报出结果
                string bjName = string.Empty;//DATUMNAME
                string ljReportName = string.Empty;//PHBREPORTCODE
                string intensityGrade = string.Empty;//INTENSITYGRADE
                int reportCodeType = 1;//默认为1 1：报出HABITATSPEC;2:REPORTCODE

                //取得PHBREPORTCODE
                CalcReference calcRef = ((FarPoint.CalcEngine.CalcReference)args[0]);

                // A cell counts as empty when its value is null, DBNull, whitespace or the literal
                // "/". Because "/" is also what this function returns for empty input, a "/" fed
                // in from another formula passes straight through as "/".
                bool isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return "/"; }
                // The report name is trimmed of surrounding spaces, but inner spaces are kept,
                // unlike the other two inputs.
                ljReportName = ((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()).Trim() ;

                isKong = !(ljReportName == string.Empty);
                if (!isKong) return "/";

                //取得INTENSITYGRADE
                calcRef = ((FarPoint.CalcEngine.CalcReference)args[1]);

                isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return "/"; }
                // Spaces are removed here and again by GridInName, so a cell holding "C 30" is
                // queried as "C30".
                intensityGrade = ((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()).Trim().Replace(" ", "");

                intensityGrade = GridInName(intensityGrade.Trim());

                isKong = !(intensityGrade == string.Empty);
                if (!isKong) return "/";



                //取得基准名称

                calcRef = ((FarPoint.CalcEngine.CalcReference)args[2]);

                isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return "/"; }
                bjName = ((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()).Trim().Replace(" ", "");

                bjName = GridInName(bjName.Trim());

                isKong = !(bjName == string.Empty);
                if (!isKong) return "/";

                //1：报出habitatsepc	2报出ReportCode
                reportCodeType = FarPoint.CalcEngine.CalcConvert.ToInt(args[3]);

                isKong = !(reportCodeType == 1 || reportCodeType == 2);
                if (isKong)
                {
                    reportCodeType = 1;
                }
                else
                {
                    reportCodeType = reportCodeType;
                }

                string strSql;
                DataTable dt;

                // Single quotes in each value are doubled so they stay inside the SQL string
                // literal; for example a'b is written as 'a''b'.
                strSql = " SELECT * FROM BIZ_CDR_SETINGINFO where  PHBREPORTCODE = '" + ljReportName.Replace("'", "''") + "'" + " " +
                                        " and INTENSITYGRADE= '" + intensityGrade.Replace("'", "''") + "'" +
                                        " and  DATUMNAME = '" + bjName.Replace("'", "''") + "'";

                // The as-cast yields null when the service returns anything other than a
                // DataTable, and the next check turns that into DBNull.
                dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", strSql) as DataTable;

                isKong = !(dt == null);
                if (!isKong) return System.DBNull.Value;

                isKong = !(dt.Rows.Count == 0);
                if (!isKong) { return System.DBNull.Value; }

                // Only the first row is read, so when several rows match, the order the query
                // returns them in decides the result.
                isKong = !(reportCodeType == 2);
                if (!isKong)
                {
                    reportCode = dt.Rows[0]["REPORTCODE"].ToString().Trim();
                }
                else
                {
                    reportCode = dt.Rows[0]["HABITATSPEC"].ToString().Trim();
                }
                return reportCode;

            }
            catch (Exception)
            {
                return System.DBNull.Value;
            }

        }

        /// <summary>
        /// Rebuilds the string from its non-space characters one at a time, so " A B " becomes
        /// "AB". Tabs and other whitespace characters are kept.
        /// </summary>
        private string GridInName(string strName)
        {
            string strNewName = "";

            strName = strName.Trim();

            for (int i = 0; i < strName.Length; i++)
            {
                if (strName.Substring(i, 1) != " ")
                {
                    strNewName = strNewName + strName.Substring(i, 1);
                }

            }

            return strNewName;
        }

        /// <summary>
        /// Every argument index returns true here and in the two overrides below, so references,
        /// missing arguments and error values all reach Evaluate. Evaluate relies on this because
        /// it casts its cell arguments to CalcReference and reads the cell itself.
        /// </summary>
        public override bool AcceptsReference(int i)
        {
            return true;
        }

        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }
        public override bool AcceptsError(int i)
        {
            return true;
        }


    }



    /// <summary>
    /// 自定义公式，根据PHBREPORTCODE取得INTENSITYGRADE
    /// </summary>
    public class PHBIntension : DnsFormular
    {
        #region 公式定义

        public override string Name
        {
            get { return "PHBIntension"; }
        }
        public override int MinArgs
        {
            get { return 1; }
        }
        public override int MaxArgs
        {
            get { return 1; }
        }

        #endregion

        /// <summary>
        /// Reads the PHBREPORTCODE cell, queries every settings row for that code and returns the
        /// first row's INTENSITYGRADE, trimmed.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            try
            {
                string reportCode = string.Empty;//PHBREPORTCODE

                //取得PHBREPORTCODE
                CalcReference calcRef = ((FarPoint.CalcEngine.CalcReference)args[0]);

                bool isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "/";
                if (isKong) { return "/"; }

                reportCode = ((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()).Trim();


                // The cell was already found non-blank after trimming, so intensity starts as an
                // empty string here. That empty string is what comes back when the matched row's
                // INTENSITYGRADE is blank.
                string intensity;
                isKong = !(reportCode == string.Empty);
                if (!isKong)
                {
                    intensity = "/";
                }
                else
                {
                    intensity = string.Empty;
                }
                string strSql;

                // The query matches on the report code only, so when one code has several grades,
                // the first row returned decides the result.
                strSql = " SELECT * FROM BIZ_CDR_SETINGINFO where  PHBREPORTCODE = '" + reportCode.Replace("'", "''") + "'";

                DataTable dt;
                dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", strSql) as DataTable;

                isKong = !(dt == null);
                // DBNull, not "/", marks a missing table or no matching row, which keeps lookup
                // failures apart from blank input.
                if (!isKong) return System.DBNull.Value;

                isKong = !(dt.Rows.Count == 0);
                if (!isKong) { return System.DBNull.Value; }

                isKong = !(dt.Rows[0]["INTENSITYGRADE"].ToString().Trim() != string.Empty);
                if (!isKong)
                {
                    intensity = dt.Rows[0]["INTENSITYGRADE"].ToString().Trim();
                }

                return intensity;

            }
            catch (Exception)
            {
                return System.DBNull.Value;
            }

        }



        public override bool AcceptsReference(int i)
        {
            return true;
        }

        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }
        public override bool AcceptsError(int i)
        {
            return true;
        }
    }

}
