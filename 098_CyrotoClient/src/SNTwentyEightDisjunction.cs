/*
 * Returns a numeric limit for a cement type and strength grade held in two referenced cells, as
 * the spreadsheet formula SNTwentyEightDisjunction. Evaluate returns DBNull if either cell is
 * blank, "/" or "#NAME?". It then looks the pair up in two type groups, where a grade and its R
 * variant share one value. A pair outside the tables leaves the value at 0, which is returned as
 * DBNull.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;


namespace Cyroto.Client
{
    /// <summary>
    /// 熟料28天强度检验函数
    /// </summary>
    public class SNTwentyEightDisjunction : DnsFormular
    {
        public override string Name
        {
            get { return "SNTwentyEightDisjunction"; }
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
                // A literal argument makes this cast throw, and the catch turns that into DBNull.
                CalcReference calcReference = (CalcReference)args[0];

                string ManuaProcess = "";
                if (calcReference.GetValue(calcReference.Row, calcReference.Column) != null && calcReference.GetValue(calcReference.Row, calcReference.Column) != System.DBNull.Value
                    && calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() != ""
                    && calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() != "/"
                    && calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() != "#NAME?")
                {
                    ManuaProcess = CalcConvert.ToString(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());
                }
                else
                {
                    return System.DBNull.Value;
                }

                // The same reference variable is reused for the grade cell; the type text has
                // already been copied out.
                calcReference = (CalcReference)args[1];

                string CementSpecies = "";
                if (calcReference.GetValue(calcReference.Row, calcReference.Column) != null && calcReference.GetValue(calcReference.Row, calcReference.Column) != System.DBNull.Value
                    && calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() != ""
                    && calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() != "/"
                    && calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() != "#NAME?")
                {
                    CementSpecies = CalcConvert.ToString(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());
                }
                else
                {
                    return System.DBNull.Value;
                }
                double returnValue = 0;

                //ⅠⅡ型
                if (ManuaProcess.Trim() == "P.Ⅰ" || ManuaProcess.Trim() == "P.Ⅱ")
                {
                    // Type literals use the Roman numeral characters Ⅰ and Ⅱ, and comparisons are
                    // exact after trimming. For example, P.Ⅰ with 62.5R gives 8, while P.Ⅰ with
                    // 32.5 matches nothing and ends as DBNull.
                    if (CementSpecies.Trim() == "42.5" || CementSpecies.Trim() == "42.5R")
                        returnValue = 6.5;
                    if (CementSpecies.Trim() == "52.5" || CementSpecies.Trim() == "52.5R")
                        returnValue = 7;
                    if (CementSpecies.Trim() == "62.5" || CementSpecies.Trim() == "62.5R")
                        returnValue = 8;
                }
                //PO，PC，PS，PP，PF
                if (ManuaProcess.Trim() == "P.O" || ManuaProcess.Trim() == "P.C"
                    || ManuaProcess.Trim() == "P.S" || ManuaProcess.Trim() == "P.P"
                    || ManuaProcess.Trim() == "P.F")
                {
                    // All five types share one table here, so P.F with 42.5R gives 6.5 just as P.O
                    // does. The 62.5 grades are absent from this group.
                    if (CementSpecies.Trim() == "32.5" || CementSpecies.Trim() == "32.5R")
                        returnValue = 5.5;
                    if (CementSpecies.Trim() == "42.5" || CementSpecies.Trim() == "42.5R")
                        returnValue = 6.5;
                    if (CementSpecies.Trim() == "52.5" || CementSpecies.Trim() == "52.5R")
                        returnValue = 7;
                }

                // Zero is never a table value, so it marks an unmatched pair.
                if (returnValue == 0)
                    return System.DBNull.Value;
                else
                    return returnValue;
            }
            catch (Exception)
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// True for every index, so both arguments arrive as references rather than values, as the
        /// casts above require.
        /// </summary>
        public override bool AcceptsReference(int i)
        {
            return true;
        }

        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }

        /// <summary>
        /// Letting error arguments through means Evaluate is still called when an argument is an
        /// error, and any resulting exception ends in DBNull.
        /// </summary>
        public override bool AcceptsError(int i)
        {
            return true;
        }
    }
}
