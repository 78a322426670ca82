/*
 * Computes the time between two cells, taking the second minus the first, and reports it in the
 * unit named by the third argument: "D", "H", "M" or "S", in any case. The fourth argument chooses
 * between the whole span in that unit (0, using the Total properties) and only that unit's
 * component of the span (1, using Days, Hours, Minutes or Seconds). A negative hour result, or a
 * negative total minute or second result, has one day's worth of that unit added once; a negative
 * minute or second component has 60 added. A result of exactly zero comes back
 * as DBNull, and so does an unknown unit or mode.
 */
using System;
using Cyroto.Common.ContextCache;
using System.Windows.Forms;
using Cyroto.Client.CellFormular;
using System.Data;
using FarPoint.CalcEngine;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client
{
    /// <summary>
    /// 时间格式转化（计算两个时间差）
    /// =CommonTimeFormatS(D6,C6,"H",1)
    /// </summary>
    public class CommonTimeFormatS : DnsFormular
    {
        #region 公式定义

        public override string Name
        {
            get { return "CommonTimeFormatS"; }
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

                DateTime dtStar = DateTime.Today;
                CalcReference calcRef = ((FarPoint.CalcEngine.CalcReference)args[0]);

                // Unlike the other formulas, this check does not treat "/" as empty. A "/" reaches
                // DateTime.Parse, which throws, and the outer catch returns DBNull.
                bool isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "";
                if (isKong) { return System.DBNull.Value; }

                // DateTime.Parse uses the current culture and gives a time-only string today's
                // date, so two bare times are compared as if on the same day.
                dtStar = DateTime.Parse(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()));

                DateTime dtEnd = DateTime.Today;
                calcRef = ((FarPoint.CalcEngine.CalcReference)args[1]);

                isKong = calcRef.GetValue(calcRef.Row, calcRef.Column) == null || calcRef.GetValue(calcRef.Row, calcRef.Column) == System.DBNull.Value || calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == "";
                if (isKong) { return System.DBNull.Value; }

                dtEnd = DateTime.Parse(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()));
                string DHMS = FarPoint.CalcEngine.CalcConvert.ToString(args[2]).ToString().ToUpper().Trim();

                int zdysql = FarPoint.CalcEngine.CalcConvert.ToInt(args[3]);

                double dIs = 0;
                // The span is args[1] minus args[0]; in the sample formula
                // =CommonTimeFormatS(D6,C6,"H",1) that means C6 minus D6.
                TimeSpan ts1 = dtEnd - dtStar;
                isKong = !(zdysql == 0);
                if (!isKong)
                {
                    isKong = !(DHMS == "D");
                    if (!isKong)
                    {
                        dIs = ts1.TotalDays;
                    }
                    isKong = !(DHMS == "H");
                    if (!isKong)
                    {
                        // Wraps past midnight once. For example, a start of 22:00 and an end of
                        // 02:00, both bare times, give -20 hours, which becomes 4. A span more
                        // negative than -24 hours is still negative after the single addition.
                        dIs = ts1.TotalHours; if (dIs < 0) { dIs = dIs + 24; }
                    }
                    isKong = !(DHMS == "M");
                    if (!isKong)
                    {
                        dIs = ts1.TotalMinutes; if (dIs < 0) { dIs = dIs + 1440; }
                    }
                    isKong = !(DHMS == "S");
                    if (!isKong)
                    {
                        dIs = ts1.TotalSeconds; if (dIs < 0) { dIs = dIs + 24 * 60 * 60; }
                    }
                }

                // Component mode takes only that unit's part of the span: for a 26-hour span,
                // ts1.Hours is 2, not 26. A negative hour component has 24 added, and a negative
                // minute or second component has 60 added.
                isKong = !(zdysql == 1);
                if (!isKong)
                {
                    isKong = !(DHMS == "D");
                    if (!isKong)
                    {
                        dIs = ts1.Days;
                    }
                    isKong = !(DHMS == "H");
                    if (!isKong)
                    {
                        dIs = ts1.Hours; if (dIs < 0) { dIs = dIs + 24; }
                    }
                    isKong = !(DHMS == "M");
                    if (!isKong)
                    {
                        dIs = ts1.Minutes; if (dIs < 0) { dIs = dIs + 60; }
                    }
                    isKong = !(DHMS == "S");
                    if (!isKong)
                    {
                        dIs = ts1.Seconds; if (dIs < 0) { dIs = dIs + 60; }
                    }
                }


                // Zero is turned into DBNull, so identical times, an unrecognised unit letter, or
                // a mode other than 0 or 1 all yield DBNull.
                isKong = !(dIs == 0);
                if (!isKong)
                {
                    return System.DBNull.Value;
                }
                return dIs;
            }
            catch (Exception)
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// Returning true for every index makes the engine pass the raw references, which Evaluate
        /// casts to CalcReference.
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
}
