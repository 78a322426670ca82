/*
 * Spreadsheet function CommonTimeFormat measures the span from the time in the first referenced
 * cell to the time in the second. It returns the span in the unit named by the third argument, D,
 * H, M or S, compared after upper-casing and trimming. The fourth argument chooses between the
 * whole span in fractional units (0) and a single component of it (1). An empty cell, an
 * unparseable time, an unknown unit or mode, or a result of exactly 0 all come back as DBNull.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class CommonTimeFormat : DnsFormular
    {
        public override string Name
        {
            get { return "CommonTimeFormat"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 4; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                DateTime time1 = DateTime.Today;
                FarPoint.CalcEngine.CalcReference refArgs = (FarPoint.CalcEngine.CalcReference)args[0];
                if (refArgs.GetValue(refArgs.Row, refArgs.Column) == null
                    || refArgs.GetValue(refArgs.Row, refArgs.Column) == DBNull.Value
                    || refArgs.GetValue(refArgs.Row, refArgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    time1 = DateTime.Parse(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                }

                DateTime time2 = DateTime.Today;
                refArgs = (FarPoint.CalcEngine.CalcReference)args[1];
                if (refArgs.GetValue(refArgs.Row, refArgs.Column) == null
                    || refArgs.GetValue(refArgs.Row, refArgs.Column) == DBNull.Value
                    || refArgs.GetValue(refArgs.Row, refArgs.Column).ToString().Trim() == "")
                {
                    return System.DBNull.Value;
                }
                else
                {
                    time2 = DateTime.Parse(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                }

                string bitType = FarPoint.CalcEngine.CalcConvert.ToString(args[2]).ToString().ToUpper().Trim();

                int bitWeek = FarPoint.CalcEngine.CalcConvert.ToInt(args[3]);

                double result = 0;

                // ts is negative when the second time is earlier than the first.
                TimeSpan ts = time2 - time1;

                // Mode 0 returns totals: a span of 2 days 5 hours 30 minutes gives 53.5 for H. For
                // H, M and S a negative total has one day's worth of units added, so 22:00 to
                // 02:00 on the same date gives -20 + 24 = 4 hours. D is returned unadjusted.
                if (bitWeek == 0)
                {
                    if (bitType == "D") result = ts.TotalDays;
                    if (bitType == "H")
                    {
                        result = ts.TotalHours;
                        if (result < 0)
                        {
                            result = result + 24;
                        }
                    }
                    if (bitType == "M")
                    {
                        result = ts.TotalMinutes;
                        if (result < 0)
                        {
                            result = result + 24*60;
                        }
                    }
                    if (bitType == "S")
                    {
                        result = ts.TotalSeconds;
                        if (result < 0)
                        {
                            result = result + 24*60*60;
                        }
                    }
                }
                // Mode 1 returns only the named component of the span, so the same 2 days 5 hours
                // 30 minutes gives 2 for D, 5 for H and 30 for M. A negative component gets 24
                // added for H and 60 added for M and S.
                if (bitWeek == 1)//处理天数超过30天
                {
                    if (bitType == "D") result = ts.Days;
                    if (bitType == "H")
                    {
                        result = ts.Hours;
                        if (result < 0)
                        {
                            result = result + 24;
                        }
                    }
                    if (bitType == "M")
                    {
                        result = ts.Minutes;
                        if (result < 0)
                        {
                            result = result + 60;
                        }
                    }
                    if (bitType == "S")
                    {
                        result = ts.Seconds;
                        if (result < 0)
                        {
                            result = result + 60;
                        }
                    }
                }

                // Zero doubles as the no-result marker. Equal times, an unrecognised unit and a
                // mode other than 0 or 1 all leave result at 0 and return DBNull.
                if (result == 0)
                {
                    return System.DBNull.Value;
                }
                return result;
            }
            catch (Exception e)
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
