/*
 * Maps a cement type and a strength grade, each read from a referenced cell, to one numeric limit
 * for the spreadsheet formula SNThreeDisjunction. Evaluate reads the type from the first reference
 * and the grade from the second. It returns DBNull as soon as either cell is blank, "/" or
 * "#NAME?". It then looks the pair up in three type groups of exact grade matches, and returns
 * DBNull when no pair matched, so unknown input leaves the cell empty rather than showing 0.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;


namespace Cyroto.Client
{
    /// <summary>
    /// 熟料3天强度检验函数
    /// </summary>
    public class SNThreeDisjunction : DnsFormular
    {
        public override string Name
        {
            get { return "SNThreeDisjunction"; }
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
                // The cast throws if a literal rather than a cell reference is passed, and the
                // catch below turns that into DBNull.
                CalcReference calcReference = (CalcReference)args[0];

                string ManuaProcess = "";
                // Blank, "/" and "#NAME?" cells count as missing, and a missing type ends the
                // evaluation with an empty result.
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
                    // Matching is exact and case-sensitive after trimming, and the type literals
                    // use the Roman numeral characters Ⅰ and Ⅱ, so "P.I" typed with a Latin
                    // letter, or "42.5r", matches nothing. For example, P.Ⅱ with 52.5R gives 5.
                    if (CementSpecies.Trim() == "42.5")
                        returnValue = 3.5;
                    if (CementSpecies.Trim() == "42.5R" || CementSpecies.Trim() == "52.5")
                        returnValue = 4;
                    if (CementSpecies.Trim() == "52.5R" || CementSpecies.Trim() == "62.5")
                        returnValue = 5;
                    if (CementSpecies.Trim() == "62.5R")
                        returnValue = 5.5;

                }
                //PO，PC
                if (ManuaProcess.Trim() == "P.O" || ManuaProcess.Trim() == "P.C")
                {
                    // The ifs are not chained with else, but each grade appears in only one test
                    // per group and the groups are disjoint, so at most one assignment runs; P.C
                    // with 32.5R gives 3.5.
                    if (CementSpecies.Trim() == "32.5")
                        returnValue = 2.5;
                    if (CementSpecies.Trim() == "32.5R" || CementSpecies.Trim() == "42.5")
                        returnValue = 3.5;
                    if (CementSpecies.Trim() == "42.5R" || CementSpecies.Trim() == "52.5")
                        returnValue = 4;
                    if (CementSpecies.Trim() == "52.5R")
                        returnValue = 5;

                }
                //PS，PF，PP
                if (ManuaProcess.Trim() == "P.S" || ManuaProcess.Trim() == "P.P" || ManuaProcess.Trim() == "P.F")
                {
                    if (CementSpecies.Trim() == "32.5")
                        returnValue = 2.5;
                    if (CementSpecies.Trim() == "32.5R" || CementSpecies.Trim() == "42.5")
                        returnValue = 3.5;
                    if (CementSpecies.Trim() == "42.5R" || CementSpecies.Trim() == "52.5")
                        returnValue = 4;
                    // This group differs from the P.O/P.C group only at 52.5R, which gives 4.5
                    // instead of 5.
                    if (CementSpecies.Trim() == "52.5R")
                        returnValue = 4.5;
                }

                // Every table value is positive, so 0 here means the type or grade was outside the
                // tables, such as P.O with 62.5.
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
        /// Returning true for every index makes the engine pass each argument as a CalcReference,
        /// which the casts in Evaluate depend on.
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
