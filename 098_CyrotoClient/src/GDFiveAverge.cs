/*
 * Averages the non-empty readings among five cells. Blank, DBNull, "/" or "#NAME?" cells count as
 * 0 and lower the divisor, so the sum is divided only by the number of filled cells. When every
 * cell is empty, or the average comes out exactly 0, the result is DBNull. A non-numeric cell
 * makes Double.Parse throw, which also gives DBNull.
 */
using System;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class GDFiveAverge : DnsFormular
    {
        public override string Name
        {
            get { return "GDFiveAverge"; }
        }

        public override int MinArgs
        {
            get { return 5; }
        }

        public override int MaxArgs
        {
            get { return 5; }
        }

        public override Object Evaluate(object[] args)
        {
            try
            {
                double[] values = new double[5];
                CalcReference reference = (CalcReference)args[0];

                // index counts the filled cells; it starts at 5 and drops by one for each empty
                // cell.
                int index = 5;

                for (int i = 0; i < 5; i++)
                {
                    reference = (CalcReference)args[i];

                    if (reference.GetValue(reference.Row, reference.Column) == null
                    || reference.GetValue(reference.Row, reference.Column) == System.DBNull.Value
                     || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == ""
                     || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == "/"
                     || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == "#NAME?")
                    {
                        // Storing 0 lets the five-term sum below include empty cells without
                        // changing it.
                        values[i] = 0;
                        index--;
                        continue;
                    }


                    values[i] = Double.Parse(reference.GetValue(reference.Row, reference.Column).ToString());
                    
                }
                double value = 0;
                // For example, cells 4, blank, 6, 5, "/" leave index at 3 and give (4+0+6+5+0)/3 =
                // 5; with all cells empty index is 0 and the division is skipped.
                if (index > 0) value = (values[0] + values[1] + values[2] + values[3] + values[4]) / index;
                if ((value != 0) &&(value != 0.0)) return value;
                return System.DBNull.Value;

            }
            catch (Exception)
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
