/*
 * Provides a three-reading average that tolerates one outlier, plus the sort helper ThreeData,
 * which the other averaging functions use by creating an instance of this class. Evaluate reads
 * three referenced cells and stops with DBNull.Value on a blank or "/" cell. It then sorts copies
 * of the values and compares the largest and smallest with limits of 115% and 85% of the median.
 * All inside gives the mean, exactly one outside gives the median, and both outside shows a
 * warning box and gives DBNull.Value.
 */
using System;
using System.Data;

using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class TongThreeAverge : DnsFormular
    {
        public override string Name
        {
            get
            {
                return "TongThreeAverge";
            }
        }

        public override int MinArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                CalcReference arg1 = (CalcReference)args[0];
                double dblA1 = 0.0;
                if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "" || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "/") { return DBNull.Value; }
                else dblA1 = FarPoint.CalcEngine.CalcConvert.ToDouble((arg1.GetValue(arg1.Row, arg1.Column)).ToString());
                arg1 = (CalcReference)args[1];
                double dblA2 = 0.0;
                if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "" || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "/") { return DBNull.Value; }
                else dblA2 = FarPoint.CalcEngine.CalcConvert.ToDouble((arg1.GetValue(arg1.Row, arg1.Column)).ToString());
                arg1 = (CalcReference)args[2];
                double dblA3 = 0.0;
                if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "" || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "/") { return DBNull.Value; }
                else dblA3 = FarPoint.CalcEngine.CalcConvert.ToDouble((arg1.GetValue(arg1.Row, arg1.Column)).ToString());
                double[] dblArr = new double[3];
                dblArr[0] = dblA1;
                dblArr[1] = dblA2;
                dblArr[2] = dblA3;
                double[] dblArrT = ThreeData(dblArr);//将数组排大小,大的在0,小的在2
                double dblResult = 0.0;
                // Example: 100, 110, 130 give median 110, upper limit 126.5 and lower limit 93.5.
                // 130 is above while 100 is inside, so the second branch returns 110. With 100,
                // 105, 110 both extremes are inside, and the mean 105 is returned.
                if (dblArrT[0] <= dblArrT[1] * 1.15 && dblArrT[2] >= dblArrT[1] * 0.85)
                {
                    dblResult = (dblA1 + dblA2 + dblA3) / 3;
                    return dblResult;
                }
                else if (dblArrT[0] <= dblArrT[1] * 1.15 && dblArrT[2] < dblArrT[1] * 0.85
                        || dblArrT[0] > dblArrT[1] * 1.15 && dblArrT[2] >= dblArrT[1] * 0.85)
                {
                    dblResult = dblArrT[1];
                    return dblResult;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("三值平均无效！", "错误提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return DBNull.Value;
                }
            }
            catch (Exception e)
            {
                return DBNull.Value;
            }

        }

        /// <summary>
        /// Sorts the given array in place in descending order and returns that same array, so the
        /// caller's array is reordered too. It works for any length, which is how the six-value
        /// functions use it, and a one-element array comes back unchanged.
        /// </summary>
        public double[] ThreeData(double[] a)
        {
            //排序
            double t = 0;
            for (int i = 0; i < a.Length - 1; i++)
            {
                for (int j = i + 1; j < a.Length; j++)
                {
                    // Swapping whenever a later element is larger leaves the largest remaining
                    // value at position i after each outer pass. Example: {3, 7, 5} becomes {7, 3,
                    // 5} and then {7, 5, 3}.
                    if (a[i] < a[j])
                    {
                        t = a[i];
                        a[i] = a[j];
                        a[j] = t;
                    }
                }
            }
            return a;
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
