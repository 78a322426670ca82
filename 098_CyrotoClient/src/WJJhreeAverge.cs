/*
 * Combines three referenced readings by comparing the largest and smallest with the median. The
 * fourth argument gives the tolerance as a fraction of the median. Both extremes within tolerance
 * returns the mean, both outside returns the flag value -9999, and exactly one outside returns the
 * median itself. Blank cells and parse failures give DBNull.Value.
 */
using System;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
		public class WJJhreeAverge : DnsFormular
		{
				public override string Name
				{
						get { return "WJJhreeAverge"; }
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

								// dblArrT is sorted descending, so index 1 is the median. Example
								// with fraction 0.1: readings 9, 10, 10.5 give median 10 and limit
								// 1. Deviations of 1 and 0.5 are both within, so the mean 9.833…
								// is returned.
								if (Math.Abs(dblArrT[0] - dblArrT[1]) <= dblArrT[1] * dblValue && Math.Abs(dblArrT[2] - dblArrT[1]) <= dblArrT[1] * dblValue)
								{
										strResult = dblAv;
								}
								else if (Math.Abs(dblArrT[0] - dblArrT[1]) > dblArrT[1] * dblValue && Math.Abs(dblArrT[2] - dblArrT[1]) > dblArrT[1] * dblValue)
								{
										strResult = -9999;//两者之差与中值之比均大于给定比例因子，明显系统性差异(说明可靠性还有提高空间，就可以加大抽检率)
								}
								else if (Math.Abs(dblArrT[0] - dblArrT[1]) > dblArrT[1] * dblValue || Math.Abs(dblArrT[2] - dblArrT[1]) > dblArrT[1] * dblValue)
								{
										strResult = dblArrT[1];
								}
								return strResult;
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
