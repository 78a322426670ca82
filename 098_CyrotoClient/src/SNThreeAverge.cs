/*
 * Averages three referenced readings, with a tolerance given in the fourth argument as a fraction
 * of their mean. TongThreeAverge.ThreeData sorts the three values in descending order. When both
 * the largest and the smallest deviate from the mean by no more than mean × fraction, the mean is
 * returned. Otherwise the extreme that deviates more is discarded and the other two are averaged.
 * A blank cell or any parse failure gives DBNull.Value, and no message is shown.
 */
using System;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
        public class SNThreeAverge : DnsFormular
        {
                public override string Name
                {
                        get { return "SNThreeAverge"; }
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
                                CalcReference arg1 = (CalcReference)args[0];
                                double A1 = 0.0;
                                if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") { return DBNull.Value; }
                                else A1 = double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
                                arg1 = (CalcReference)args[1];
                                double A2 = 0.0;
                                if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") { return DBNull.Value; }
                                else A2 = double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
                                arg1 = (CalcReference)args[2];
                                double A3 = 0.0;
                                if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") { return DBNull.Value; }
                                else A3 = double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());

                                // The fraction is read from the fourth argument's cell when it is
                                // a reference; text that does not parse throws and ends in
                                // DBNull.Value.
                                arg1 = args[3] as CalcReference;
                                object tol = arg1 != null ? arg1.GetValue(arg1.Row, arg1.Column) : args[3];
                                double dblValue= double.Parse(tol.ToString());
                                double[] dblArr = new double[3];
                                dblArr[0] = A1;
                                dblArr[1] = A2;
                                dblArr[2] = A3;
                                TongThreeAverge t = new TongThreeAverge();
                                double[] dblArrT = t.ThreeData(dblArr);
                                double strResult = 0.0;

                                // The mean uses A1..A3 directly; dblArr holds copies of these
                                // doubles, so sorting it does not change them.
                                double dblAv = (A1 + A2 + A3) / 3;
                                // dblMax is the deviation of the largest value (index 0) and
                                // dblMin that of the smallest (index 2); the names refer to
                                // positions, not to which deviation is bigger.
                                double dblMax = Math.Abs(dblArrT[0] - dblAv);
                                double dblMin = Math.Abs(dblArrT[2] - dblAv);

                                if (Math.Max(dblMax, dblMin) <= dblAv * dblValue)
                                {
                                        strResult = dblAv;
                                }
                                else
                                {
                                        // Example with fraction 0.1: readings 10, 11, 15 give mean
                                        // 12 and limit 1.2. The largest deviates 3 and the
                                        // smallest 2, so 15 is dropped and (11 + 10) / 2 = 10.5 is
                                        // returned.
                                        if (dblMax > dblMin)
                                        {
                                                strResult = (dblArrT[1] + dblArrT[2]) / 2;
                                        }
                                        else
                                        {
                                                strResult = (dblArrT[1] + dblArrT[0]) / 2;
                                        }
                                }
                                return strResult;
                        }
                        catch (Exception ex)
                        {
                                return DBNull.Value;
                        }
                }

                /// <summary>
                /// Returning true makes the engine hand cell references to Evaluate as
                /// CalcReference objects, which the casts above rely on; the two methods below
                /// likewise let missing arguments and error values reach Evaluate.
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
