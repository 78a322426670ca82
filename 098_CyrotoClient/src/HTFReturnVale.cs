/*
 * Averages the middle ten of sixteen readings. Evaluate needs all sixteen reference cells filled
 * and returns DBNull as soon as one is blank, DBNull, "/" or "#NAME?", so a partly filled form
 * shows no result. The converted readings are passed to TongThreeAverge.ThreeData, and elements 3
 * through 12 of the array it returns are averaged, leaving out three at each end. Any exception,
 * including a failed cast or conversion, also gives DBNull.
 */
using System;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    /// <summary>
    /// 自定义函数--高密度沉淀池回收率
    /// </summary>
    public class HTFReturnVale : DnsFormular
    {
        public override string Name
        {
            get { return "HTFReturnVale"; }
        }

        /// <summary>
        /// Exactly sixteen arguments, matching the array filled below.
        /// </summary>
        public override int MinArgs
        {
            get { return 16; }
        }

        public override int MaxArgs
        {
            get { return 16; }
        }

        public override Object Evaluate(object[] args)
        {
            try
            {
                double[] values = new double[16];
                CalcReference reference = (CalcReference)args[0];
                if (reference.GetValue(reference.Row, reference.Column) == null
                   || reference.GetValue(reference.Row, reference.Column) == System.DBNull.Value
                    || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == ""
                    || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == "/"
                    || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == "#NAME?")
                {
                    return System.DBNull.Value;
                }
                values[0] = CalcConvert.ToDouble(reference.GetValue(reference.Row, reference.Column).ToString());
               
                
                                
                // The loop starts at 1 because args[0] was read above; one rejected cell stops the
                // whole calculation.
                for (int i = 1; i < 16; i++)
                {
                    reference = (CalcReference)args[i];

                    if (reference.GetValue(reference.Row, reference.Column) == null
                    || reference.GetValue(reference.Row, reference.Column) == System.DBNull.Value
                     || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == ""
                     || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == "/"
                     || reference.GetValue(reference.Row, reference.Column).ToString().Trim() == "#NAME?")
                    {
                        return System.DBNull.Value;
                    }


                    values[i] = CalcConvert.ToDouble(reference.GetValue(reference.Row, reference.Column).ToString());
                }

                TongThreeAverge threeAverge = new TongThreeAverge();
                // If ThreeData returns fewer than thirteen elements, the indexing below throws and
                // the catch returns DBNull.
                values = threeAverge.ThreeData(values);
                // For example, if elements 3 to 12 sum to 125 the result is 12.5; dividing by 10.0
                // keeps the division in floating point.
                double value = (values[3] + values[4] + values[5] + values[6] + values[7] + values[8] + values[9] + values[10] + values[11] + values[12]) / 10.0;

                return value;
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
