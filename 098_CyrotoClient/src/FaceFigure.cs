/*
 * Maps a steel-bar standard code, given directly or through a cell, to a surface-type label:
 * "圆盘条", "光圆" or "带肋". These are the labels HeartDiameterBend matches in its second argument. An
 * empty, "/" or unrecognised code gives DBNull.
 */
using System;
using Cyroto.Client;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
	/// <summary>
	/// 钢筋外形引用标准
	/// </summary>
	public class FaceFigure : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "FaceFigure";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 1;
			}
		}
		public override Object Evaluate(Object[] args)
		{
			try
			{
				string strStandard = string.Empty;//钢筋标准
				// The value is first converted directly. If that throws, it is read as a cell
				// reference, and if that also fails, the empty catch leaves the code empty so no
				// branch below matches.
				try
				{
					if (args[0].ToString().Trim() == string.Empty) return System.DBNull.Value;
					strStandard = CalcConvert.ToString(args[0]);
				}
				catch
				{
					try
					{
						CalcReference r1 = (CalcReference)args[0];
						if (r1.GetValue(r1.Row, r1.Column) == null || r1.GetValue(r1.Row, r1.Column) == System.DBNull.Value || r1.GetValue(r1.Row, r1.Column).ToString().Trim() == string.Empty || r1.GetValue(r1.Row, r1.Column).ToString().Trim() == "/")
						{
							return System.DBNull.Value;
						}
						else
						{
							strStandard = Convert.ToString(r1.GetValue(r1.Row, r1.Column).ToString().Trim());
						}
					}
					catch
					{
					}
				}					
				//******************************************************
				strStandard = strStandard.ToUpper();
				string strCirclePan = "GB/T701-1997", strRib = "GB13013-1991", strPlainPan1 = "GB700-1998", strPlainPan2 = "GB1499-1998";
				// Matching ignores case because both sides are upper-cased, and the second and
				// third codes both map to "光圆".
				if(strStandard == strCirclePan.ToUpper())
				{
					return "圆盘条";
				}
				else if(strStandard == strRib.ToUpper() || strStandard == strPlainPan1.ToUpper())
				{
					return "光圆";
				}
				else if(strStandard == strPlainPan2.ToUpper())
				{
					return "带肋";
				}
                //*****************************************************
                return System.DBNull.Value;
			}
			catch
			{
				return System.DBNull.Value;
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
