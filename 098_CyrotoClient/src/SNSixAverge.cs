/*
 * Averages six referenced readings, discarding one outlier when needed. TongThreeAverge.ThreeData
 * sorts the values so the largest is at index 0 and the smallest at index 5. The mean of all six
 * is kept when both extremes lie within 10% of it. Otherwise the extreme further from the mean is
 * dropped, and the remaining five are tested the same way. A blank cell returns DBNull.Value, and
 * a failed second test shows a warning box and also returns DBNull.Value.
 */
using System;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
		public class SNSixAverge : DnsFormular
		{
				public override string Name
				{
						get { return "SNSixAverge"; }
				}

				public override int MinArgs
				{
						get { return 6; }
				}

				public override int MaxArgs
				{
						get { return 6; }
				}

				public override object Evaluate(object[] args)
				{
						try
						{
								double[] dblArr = new double[6];
								CalcReference arg1 = (CalcReference)args[0];
								// The first cell is checked only for null, DBNull and blank text;
								// other text that does not parse makes Double.Parse throw, and the
								// catch at the end turns that into DBNull.Value.
								if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") { return DBNull.Value; }
								dblArr[0] = Double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
								for (int i = 1; i < 6; i++)
								{
										arg1 = (CalcReference)args[i];
										if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "" || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "/") { return DBNull.Value; }
										dblArr[i] = Double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
								}
								TongThreeAverge ta = new TongThreeAverge();
								// ThreeData reorders dblArr itself and returns that same array, so
								// xArr and dblArr are one sorted array.
								double[] xArr = ta.ThreeData(dblArr);
								double dblResult = 0.0;
								double dblX = (xArr[0] + xArr[1] + xArr[2] + xArr[3] + xArr[4] + xArr[5]) / 6;
								double dblA = Math.Abs(xArr[0] - dblX);
								double dblB = Math.Abs(xArr[5] - dblX);
								// Example: 10, 10, 10, 10, 10, 13 give mean 10.5 and limit 1.05.
								// The largest deviates 2.5, which is over the limit and more than
								// the smallest's 0.5, so 13 is dropped and the five tens average
								// to 10.
								if (Math.Max(dblA, dblB) <= dblX * 0.1)
										dblResult = dblX;
								else if (dblA > dblB)
								{
										dblX = (xArr[1] + xArr[2] + xArr[3] + xArr[4] + xArr[5]) / 5;
										dblA = Math.Abs(xArr[1] - dblX);
										dblB = Math.Abs(xArr[5] - dblX);
										if (Math.Max(dblA, dblB) <= dblX * 0.1)
												dblResult = dblX;
										else
										{
												MessageBox.Show("数据无效!", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
												return DBNull.Value;
										}
								}
								else
								{
										dblX = (xArr[0] + xArr[1] + xArr[2] + xArr[3] + xArr[4]) / 5;
										dblA = Math.Abs(xArr[0] - dblX);
										dblB = Math.Abs(xArr[4] - dblX);
										if (Math.Max(dblA, dblB) <= dblX * 0.1)
												dblResult = dblX;
										else
										{
												MessageBox.Show("数据无效!", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
												return DBNull.Value;
										}
								}
								return dblResult;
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
