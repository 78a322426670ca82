/*
 * Returns the number of whole days between two dates, given as text or as referenced cells,
 * whichever comes first. Each argument is parsed from its own string form first and, failing that,
 * from the referenced cell's value. If both attempts fail, today's date is used for that argument.
 * A result of zero days gives DBNull.Value instead of 0.
 */
using System;
using System.Data;

using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class Term : DnsFormular
    {
        public override string Name
        {
            get
            {
                return "Term";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 2;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 2;
            }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                DateTime dblA1 = DateTime.Today;
                try
                {
                    dblA1 = DateTime.Parse(args[0].ToString());
                }
                catch
                {
                    try
                    {
                        CalcReference arg1 = (CalcReference)args[0];
                        dblA1 = DateTime.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
                    }
                    catch
                    { }
                }
                
                DateTime dblA2 = DateTime.Today;
                try
                {
                    dblA2 = DateTime.Parse(args[1].ToString());
                }
                catch
                {
                    try
                    {
                        CalcReference arg1 = (CalcReference)args[1];
                        dblA2 = DateTime.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
                    }
                    catch
                    { }
                }
                
                // TimeSpan.Days counts whole days and drops any remaining part, so two moments
                // three and a half days apart give 3, and Math.Abs makes the order of the
                // arguments irrelevant.
                TimeSpan Num = dblA2 - dblA1;
                int Days = 0;
                Days = Math.Abs(Num.Days);
                // Zero covers equal dates and differences shorter than a day, both of which leave
                // the cell empty.
                if (Days != 0)
                    return Days;
                else
                    return DBNull.Value;
            }
            catch (Exception e)
            {
                return DBNull.Value;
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
