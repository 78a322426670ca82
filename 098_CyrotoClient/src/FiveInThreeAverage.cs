/*
 * Averages five referenced readings after dropping the highest and the lowest. The cells are
 * parsed into an array and sorted in descending order. The middle three are averaged and passed
 * through Modifysor.ModifyNum, and a non-numeric cell or non-reference argument gives
 * DBNull.Value.
 */
using System;
using System.Data;

using FarPoint.CalcEngine;

using Cyroto.Client.CellFormular;
using Cyroto.Common.BizCommon;
namespace Cyroto.Client
{
    /// <summary>
    /// 给自定义函数“FiveInThreeAverage”加的C#代码，五中取三求平均。
    /// </summary>
    public class FiveInThreeAverage : DnsFormular
    {
        public override string Name
        {
            get { return "FiveInThreeAverage"; }
        }

        public override int MinArgs
        {
            get { return 5; }
        }

        public override int MaxArgs
        {
            get { return 5; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                double[] num = new double[5];
                for (int i = 0; i < 5; i++)
                {
                    CalcReference ones = (CalcReference)args[i];
                    if (ones.GetValue(ones.Row, ones.Column) == null ||
                           ones.GetValue(ones.Row, ones.Column) == DBNull.Value ||
                           ones.GetValue(ones.Row, ones.Column).ToString().Trim() == string.Empty ||
                           ones.GetValue(ones.Row, ones.Column).ToString().Trim() == "/")
                    {
                        // A blank-like cell becomes 0 instead of being left out, so it takes part
                        // in the sort and usually gets dropped as the lowest; 10, 12, 11, blank
                        // and 13 sort to 13, 12, 11, 10, 0 and average 11.
                        num[i] = 0;
                    }
                    else
                        num[i] = double.Parse(ones.GetValue(ones.Row, ones.Column).ToString());
                }
                double temp = 0;
                // An exchange sort that swaps whenever a later entry is larger, leaving num[0] the
                // largest and num[4] the smallest.
                for (int i = 0; i < 4; i++)
                {
                    for (int j = i + 1; j < 5; j++)
                    {
                        if (num[i] < num[j])
                        {
                            temp = num[i];
                            num[i] = num[j];
                            num[j] = temp;
                        }
                    }
                }
                // Example: 5, 3, 9, 1, 7 sort to 9, 7, 5, 3, 1, and the middle three give (7 + 5 +
                // 3) / 3 = 5.
                temp = (num[1] + num[2] + num[3]) / 3;
                string strTemp = Modifysor.ModifyNum(temp, -1, Modifysor.PrecisionMultiple.One);
               
                return strTemp;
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
