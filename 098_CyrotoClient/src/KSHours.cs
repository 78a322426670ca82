/*
 * Spreadsheet function KSHours returns a date-time: the first argument moved by the number of
 * hours given in the second. Each argument is first converted directly; if that throws, it is read
 * as a cell reference and converted from the cell's text. A value that fails both ways falls back
 * silently, the date to today at midnight and the hours to 0.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class KSHours : DnsFormular
    {
        public override string Name
        {
            get { return "KSHours"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                DateTime time3 = DateTime.Today;
                FarPoint.CalcEngine.CalcReference refArgs;
                            
                try
                {
                    time3 = FarPoint.CalcEngine.CalcConvert.ToDateTime(args[0]);
                }
                catch
                {
                    try
                    {
                        refArgs = (FarPoint.CalcEngine.CalcReference)args[0];

                        time3 = FarPoint.CalcEngine.CalcConvert.ToDateTime(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                    }
                    catch
                    {

                    }
                }

                double hours = 0;
                try
                {
                    hours = FarPoint.CalcEngine.CalcConvert.ToDouble(args[1]);
                }
                catch
                {
                    try
                    {
                        refArgs = (FarPoint.CalcEngine.CalcReference)args[1];

                        hours = FarPoint.CalcEngine.CalcConvert.ToDouble(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                    }
                    catch
                    {

                    }
                }

                // Fractional and negative hours both work: 1.5 adds ninety minutes and -2 moves
                // two hours back. A result outside the DateTime range throws, and the outer catch
                // returns DBNull.
                time3 = time3.AddHours(hours);

                return time3;

            }
            catch (Exception e)
            {
                return System.DBNull.Value;
            }

        }

        //排除 排除列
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
