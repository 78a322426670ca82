/*
 * Shifts a date by a number of days and returns the result as text in year-month-day form. Each
 * argument may be a plain value or a cell reference. It is first converted directly, and if that
 * throws it is read as a CalcReference instead. A blank argument or any other failure yields
 * DBNull.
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
    /// X天前的日期
    /// =DayAddMinus（A4,7）
    /// </summary>
    public class DayAddMinus : DnsFormular
    {
        #region 公式定义

        public override string Name
        {
            get { return "DayAddMinus"; }
        }
        public override int MinArgs
        {
            get { return 2; }
        }
        public override int MaxArgs
        {
            get { return 2; }
        }

        #endregion

        public override object Evaluate(object[] args)
        {
            try
            {
                DateTime initDate = DateTime.Today;
                try
                {
                    bool isKong = args[0].ToString().Trim() == string.Empty;
                    if (isKong) return System.DBNull.Value;
                    initDate = FarPoint.CalcEngine.CalcConvert.ToDateTime(args[0]);
                }
                catch
                {
                    CalcReference calcRef = ((FarPoint.CalcEngine.CalcReference)args[0]);
                    // On this path, a null cell value throws on ToString, and the outer catch
                    // returns DBNull.
                    bool isKong = calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty; ;
                    if (isKong) return System.DBNull.Value;
                    initDate = FarPoint.CalcEngine.CalcConvert.ToDateTime(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()));

                }

                double dx = 0;
                try
                {
                    bool isKong = args[1].ToString().Trim() == string.Empty;
                    if (isKong) return System.DBNull.Value;
                    // The day count may be fractional, because it is read as a double; the same
                    // direct-then-reference order applies as for the date.
                    dx = FarPoint.CalcEngine.CalcConvert.ToDouble(args[1]);
                }
                catch
                {
                    CalcReference calcRef = ((FarPoint.CalcEngine.CalcReference)args[1]);
                    bool isKong = calcRef.GetValue(calcRef.Row, calcRef.Column).ToString().Trim() == string.Empty; ;
                    if (isKong) return System.DBNull.Value;
                    dx = FarPoint.CalcEngine.CalcConvert.ToDouble(((calcRef.GetValue(calcRef.Row, calcRef.Column)).ToString()));

                }

                //求得（days）天前的日期
                initDate = initDate.AddDays(dx);


                // AddDays moves forward for a positive count and back for a negative one, so the
                // sample =DayAddMinus(A4,7) moves seven days forward. A fractional count also
                // shifts the time of day, but only the date parts are written out. Month and day
                // are not zero-padded, so the ninth month prints as 9.
                return initDate.Year + "-" + initDate.Month + "-" + initDate.Day;
            }
            catch
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// Returning true for every index lets either a plain value or a reference arrive; the
        /// fallback paths above handle both.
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
