/*
 * Averages six referenced readings in which an empty cell counts as zero. The values are sorted
 * descending with TongThreeAverge.ThreeData, and the distances of the largest and smallest from
 * the mean are compared with a limit of 20% of that mean. When both extremes are inside the limit
 * the mean is returned. When both are outside, the two extremes are dropped and the middle four
 * are averaged. Unparsable text ends in DBNull.Value through the catch.
 */
using System;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
		public class SJSixAverge : DnsFormular
		{
				public override string Name
				{
						get { return "SJSixAverge"; }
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
								// A null, DBNull or blank cell becomes 0.0 rather than stopping
								// the calculation, so it pulls the mean down and, when the other
								// readings are positive, sorts to the smallest position.
								dblArr[0] = (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") ? 0.0 :
                                            double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
								arg1 = (CalcReference)args[1];
                                dblArr[1] = (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") ? 0.0 :
                                            double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
								arg1 = (CalcReference)args[2];
                                dblArr[2] = (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") ? 0.0 :
                                            double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
								arg1 = (CalcReference)args[3];
                                dblArr[3] = (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") ? 0.0 :
                                            double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
								arg1 = (CalcReference)args[4];
                                dblArr[4] = (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") ? 0.0 :
                                            double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
								arg1 = (CalcReference)args[5];
                                dblArr[5] = (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "") ? 0.0 :
                                            double.Parse(arg1.GetValue(arg1.Row, arg1.Column).ToString());
								TongThreeAverge ta = new TongThreeAverge();
								double[] xArr = ta.ThreeData(dblArr);
								double dblResult = 0.0;
								double dblX = (xArr[0] + xArr[1] + xArr[2] + xArr[3] + xArr[4]+xArr[5]) / 6;
								double dblA = Math.Abs(xArr[0] - dblX);
								double dblB = Math.Abs(xArr[5] - dblX);
								// Example: 8, 10, 10, 10, 10, 12 give mean 10 and limit 2. Both
								// extremes deviate exactly 2, and because the test uses <=, the
								// mean 10 is returned.
								if (dblA <= dblX * 0.2 && dblB <= dblX * 0.2) dblResult = dblX;
								// Example: 5, 10, 10, 10, 10, 15 give mean 10 and limit 2. Both
								// extremes deviate 5, so 15 and 5 are dropped and the four tens
								// average to 10. For a positive limit this test and the one above
								// cannot both hold.
								if (dblA > dblX * 0.2 && dblB > dblX * 0.2)
								{
										dblResult = (xArr[1] + xArr[2] + xArr[3] + xArr[4]) / 4;
								}
								if (dblA > dblX * 0.2 && dblB <= dblX * 0.2) dblResult = (xArr[1] + xArr[2] + xArr[3] + xArr[4] + xArr[5]) / 5;
								if (dblA <= dblX * 0.2 && dblB > dblX * 0.2) dblResult = (xArr[0] + xArr[1] + xArr[2] + xArr[3] + xArr[4]) / 5;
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
