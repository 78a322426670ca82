/*
 * Combines three readings using an absolute tolerance, passed as the fourth argument, on each
 * extreme's distance from the median. Empty cells count as 0.0, and the values are sorted
 * descending by TongThreeAverge.ThreeData. The result is the mean when both extremes are close
 * enough, the median when only one is, and an empty string when neither is. Unparsable text ends
 * in DBNull.Value.
 */
using System;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
        public class NJThreeAverge : DnsFormular
        {
                public override string Name
                {
                        get { return "NJThreeAverge"; }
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
                                // A null, DBNull or empty cell is read as 0.0 instead of ending
                                // the calculation, so it takes part in the median and the
                                // distances as a real zero reading.
                                double A1 = (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") ? 0.0 :
                                            double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
                                arg1 = (CalcReference)args[1];
                                double A2 = (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") ? 0.0 :
                                            double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
                                arg1 = (CalcReference)args[2];
                                double A3 = (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") ? 0.0 :
                                            double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());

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

                                double dblAv = (A1 + A2 + A3) / 3;
                                // Index 0 holds the largest value, 1 the median and 2 the
                                // smallest, so these are the distances of the upper and lower
                                // extremes from the median; the names refer to those positions.
                                double dblMax = Math.Abs(dblArrT[0] - dblArrT[1]);
                                double dblMin = Math.Abs(dblArrT[2] - dblArrT[1]);

                                // The tolerance is an amount in the readings' own units, not a
                                // fraction. Example with tolerance 0.5: 10, 10.3, 10.6 give
                                // distances 0.3 and 0.3, so the mean 10.3 is returned.
                                if (Math.Max(dblMax, dblMin) <= dblValue)
                                {
                                        strResult = dblAv;
                                        return strResult;
                                }
                                // Example with tolerance 0.5: 10, 10.3, 11 give distances 0.7 and
                                // 0.3. One is within and one is outside, so the median 10.3 is
                                // returned.
                                if (Math.Min(dblMax, dblMin) <= dblValue && Math.Max(dblMax, dblMin)>dblValue)
                                {
                                        
                                        strResult = dblArrT[1];
                                        return strResult;
                                }

                                // Both distances exceed the tolerance here, and the cell receives
                                // an empty string rather than a number or DBNull.Value.
                                return "";
                        }
                        catch (Exception ex)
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
