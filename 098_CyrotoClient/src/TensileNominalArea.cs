/*
 * Six steel-bar formulas share one argument pattern: each input is first converted directly, and
 * if that throws it is read through its CalcReference, where a null, empty or "/" cell gives
 * DBNull. TensileNominalArea turns a nominal diameter into a cross-section area, and
 * TensileDistance turns it into a gauge length. TensileYieldPoint and TensileStrength divide a
 * force by an area, TensileElongation works from two gauge lengths, and HeartDiameterBend picks a
 * mandrel diameter from a diameter and a FaceFigure label. The force and elongation formulas also
 * take a rounding setting and a category of 1, 2 or 5 that selects the Modifysor precision.
 * Numeric results come back as strings.
 */
using System;
using Cyroto.Client;
using FarPoint.CalcEngine;
//TensileNominalArea
namespace Cyroto.Client
{
	/// <summary>
	/// 钢筋拉伸--公称横截面积
	/// </summary>
	public class TensileNominalArea : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "TensileNominalArea";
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
				Double dblNominal = 0.0;//公称直径   
				try
				{
					// If the direct conversion throws, the cell is read through the reference. If
					// that read fails too, the formula returns DBNull.
					if (args[0].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblNominal = CalcConvert.ToDouble(args[0]);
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
							dblNominal = Convert.ToDouble(r1.GetValue(r1.Row, r1.Column).ToString().Trim());
						}
					}
					catch
					{
						return System.DBNull.Value;
					}
				}					
				//******************************************************		
				Double dblResult = dblNominal * dblNominal * 3.1415926 / 4;
				//******************************************************
				string StrResult = string.Empty;
				// The area is d²·π/4 with π taken as 3.1415926. A diameter of 10 gives 78.539815,
				// rounded with setting -2, while 12 gives about 113.0973, rounded with setting -1,
				// so the rounding setting changes above a diameter of 10.
				if (dblNominal <= 10.00)
				{
					StrResult = Modifysor.ModifyNum(dblResult, -2, Modifysor.PrecisionMultiple.PrecisionOne);
					return StrResult;
				}
				if (dblNominal > 10.00)
				{
					StrResult = Modifysor.ModifyNum(dblResult, -1, Modifysor.PrecisionMultiple.PrecisionOne);
					return StrResult;
				}
				// Only a NaN diameter fails both comparisons above and reaches this line.
				return System.DBNull.Value;
			}
			catch
			{
				return System.DBNull.Value;
			}
		}

		/// <summary>
		/// Returning true lets each argument arrive as a cell reference, which the fallback read in
		/// Evaluate depends on.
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

	/// <summary>
	/// 拉伸试验--最大力总延伸(百分比)--------距离
	/// </summary>
	public class TensileDistance : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "TensileDistance";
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
				Double dblNominal = 0.0;//公称直径   
				try
				{
					if (args[0].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblNominal = CalcConvert.ToDouble(args[0]);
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
							dblNominal = Convert.ToDouble(r1.GetValue(r1.Row, r1.Column).ToString().Trim());
						}
					}
					catch
					{
						return System.DBNull.Value;
					}
				}					
				//******************************************************

				string strResult = string.Empty;
				// The gauge length is 10 × d up to a diameter of 10 and 5 × d above 12, so 8 gives
				// "80" and 16 also gives "80". A diameter above 10 and up to 12 matches neither
				// branch and returns DBNull.
				if (dblNominal <= 10.00)
				{
					Double dblAdd = dblNominal * 10;
					strResult = dblAdd.ToString();
					return strResult;
				}
				else if (dblNominal > 12.00)
				{
					Double dblMultiple = dblNominal * 5;
					strResult = dblMultiple.ToString();
					return strResult;
				}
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

	/// <summary>
	/// 钢筋拉伸--屈服点
	/// </summary>
	public class TensileYieldPoint : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "TensileYieldPoint";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 4;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 4;
			}
		}
		public override Object Evaluate(Object[] args)
		{
			try
			{                
				// args[0] is taken as a CalcReference before anything else; a first argument that
				// is not a reference leaves r null and is read only by the direct conversion.
				CalcReference r= args[0] as CalcReference;
				Double dblNominal = 0.0;//没有修约处理的公称横截面积
				try
				{
					if (args[0].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblNominal = CalcConvert.ToDouble(args[0]);
				}
				catch
				{
					if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
					{
						return System.DBNull.Value;
					}
					else
					{
						dblNominal = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
					}
				}
				double dblForceToYield = 0;
				r = args[1] as CalcReference;
				try
				{
					if (args[1].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblForceToYield = CalcConvert.ToDouble(args[1]);
				}
				catch
				{
					r = (CalcReference)args[1];
					if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
					{
						return System.DBNull.Value;
					}
					else
					{
						dblForceToYield = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
					}
				}
				int iModify=0;//保存下屈服的修约数位
				// The rounding setting and the category have no reference fallback: a value
				// CalcConvert.ToInt cannot convert ends the formula with DBNull.
				try
				{
					iModify = CalcConvert.ToInt(args[2]);
				}
				catch
				{
					return System.DBNull.Value;
				}
				int iStand = 0;//保存钢筋的标准类别
				try
				{
					iStand = CalcConvert.ToInt(args[3]);
				}
				catch
				{
					return System.DBNull.Value;
				}
				string strResult = string.Empty;
				Double strInterResult = 0;
				// iStand picks the precision passed to ModifyNum: 1 uses PrecisionOne, 2 uses
				// PrecisionFive and 5 uses PrecisionTwo. Any other category returns DBNull at the
				// end.
				if (iStand == 1)
				{
					// The quotient is formed at one tenth of its final size, as 100 × force ÷
					// area, rounded there with iModify and then multiplied by 10. Whatever step
					// the rounding applies therefore appears ten times larger in the result: force
					// 50 over area 78.54 gives about 63.66 before rounding, and ten times the
					// rounded value is returned.
					strInterResult = System.Convert.ToDouble(Modifysor.ModifyNum(100 * dblForceToYield / dblNominal, iModify, Modifysor.PrecisionMultiple.PrecisionOne));
					strInterResult *= 10;
					strResult = strInterResult.ToString();
					return strResult;
				}
				else if (iStand == 2)
				{
					strInterResult = System.Convert.ToDouble(Modifysor.ModifyNum(100 * dblForceToYield / dblNominal, iModify, Modifysor.PrecisionMultiple.PrecisionFive));
					strInterResult *= 10;
					strResult = strInterResult.ToString();
					return strResult;
				}
				else if (iStand == 5)
				{
					strInterResult = System.Convert.ToDouble(Modifysor.ModifyNum(100 * dblForceToYield / dblNominal, iModify, Modifysor.PrecisionMultiple.PrecisionTwo));
					strInterResult *= 10;
					strResult = strInterResult.ToString();
					return strResult;
				}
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

	/// <summary>
	/// 钢筋力学--钢筋拉伸--抗拉强度
	/// </summary>
	public class TensileStrength : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "TensileStrength";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 4;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 4;
			}
		}
		public override Object Evaluate(Object[] args)
		{
			try
			{
				// The same up-front reference read as in TensileYieldPoint applies, so a first
				// argument that is not a reference is read only by the direct conversion.
				CalcReference r= args[0] as CalcReference;
				Double dblNominal = 0.0;//保存公称横截面积
				try
				{
					if (args[0].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblNominal = CalcConvert.ToDouble(args[0]);
				}
				catch
				{
					if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
					{
						return System.DBNull.Value;
					}
					else
					{
						dblNominal = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
					}
				}
				double dblStandardForce = 0;
				r = args[1] as CalcReference;
				try
				{
					if (args[1].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblStandardForce = CalcConvert.ToDouble(args[1]);
				}
				catch
				{
					r = (CalcReference)args[1];
					if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
					{
						return System.DBNull.Value;
					}
					else
					{
						dblStandardForce = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
					}
				}
				int iModify=0;//保存标准力的修约
				try
				{
					iModify = CalcConvert.ToInt(args[2]);
				}
				catch
				{
					return System.DBNull.Value;
				}
				int iStand = 0;//保存钢筋的标准类别
				try
				{
					iStand = CalcConvert.ToInt(args[3]);
				}
				catch
				{
					return System.DBNull.Value;
				}
				string strResult = string.Empty;
				Double strInterResult = 0;
				if (iStand == 1)
				{
					// This uses the same one-tenth scaling as TensileYieldPoint, but after
					// multiplying by 10 the value is rounded again with setting 0 and
					// PrecisionOne. Strength therefore goes through two rounding steps, while
					// yield goes through one.
					strInterResult = System.Convert.ToDouble(Modifysor.ModifyNum(100 * dblStandardForce / dblNominal, iModify, Modifysor.PrecisionMultiple.PrecisionOne));
					strInterResult*=10;
					strInterResult = System.Convert.ToDouble(Modifysor.ModifyNum(strInterResult, 0, Modifysor.PrecisionMultiple.PrecisionOne));
					strResult = strInterResult.ToString();
					return strResult;
				}
				else if (iStand == 2)
				{
					strInterResult = System.Convert.ToDouble(Modifysor.ModifyNum(100 * dblStandardForce / dblNominal, iModify, Modifysor.PrecisionMultiple.PrecisionFive));
					strInterResult*=10;
					strInterResult = System.Convert.ToDouble(Modifysor.ModifyNum(strInterResult, 0, Modifysor.PrecisionMultiple.PrecisionOne));
					strResult = strInterResult.ToString();
					return strResult;
				}
				else if (iStand == 5)
				{
					strInterResult = System.Convert.ToDouble(Modifysor.ModifyNum(100 * dblStandardForce / dblNominal, iModify, Modifysor.PrecisionMultiple.PrecisionTwo));
					strInterResult *= 10;
					strInterResult = System.Convert.ToDouble(Modifysor.ModifyNum(strInterResult, 0, Modifysor.PrecisionMultiple.PrecisionOne));
					strResult = strInterResult.ToString();
					return strResult;
				}                
				// A category other than 1, 2 or 5 gets no precision and returns DBNull.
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

	/// <summary>
	/// 钢筋力学检测--拉伸--断裂总延伸百分率(Percentage)
	/// 新版公式
	/// </summary>
	public class TensileElongation : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "TensileElongation";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 5;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 5;
			}
		}
		public override Object Evaluate(Object[] args)
		{
			try
			{
				CalcReference r= args[0] as CalcReference;
				// dblExtension only chooses between the two branches below, split at 12, and both
				// branches compute the same elongation. It still has to convert, or the formula
				// returns DBNull.
				Double dblExtension = 0.0;//断裂总延伸率
				try
				{
					if (args[0].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblExtension = CalcConvert.ToDouble(args[0]);
				}
				catch
				{
					if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")					{
						return System.DBNull.Value;
					}
					else
					{
						dblExtension = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
					}
				}
				double dblOriginal = 0;//原始标距
				r = args[1] as CalcReference;
				try
				{
                    if (args[1].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblOriginal = CalcConvert.ToDouble(args[1]);
				}
				catch
				{
					r = (CalcReference)args[1];
					if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
					{
						return System.DBNull.Value;
					}
					else
					{
						dblOriginal = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
					}
				}
				double dblAfterFracture = 0;//断后标距
				r = args[2] as CalcReference;
				try
				{
					if (args[2].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblAfterFracture = CalcConvert.ToDouble(args[2]);
				}
				catch
				{
					r = (CalcReference)args[2];
					if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
					{
						return System.DBNull.Value;
					}
					else
					{
						dblAfterFracture = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
					}
				}
				int iModifyElongation=0;//保存上的伸长率的修约数位
				try
				{
					iModifyElongation = CalcConvert.ToInt(args[3]);
				}
				catch
				{
					return System.DBNull.Value;
				}
				int iStand = 0;//保存钢筋的标准类别
				try
				{
					iStand = CalcConvert.ToInt(args[4]);
				}
				catch
				{
					return System.DBNull.Value;
				}
				string strResult = string.Empty;
				Double strInterResult = 0;
				if(dblExtension<12)
				{
					if(iStand == 1)						
					{						
						// Elongation is (after-fracture gauge − original gauge) ÷ original gauge ×
						// 100, so 50 and 62 give 24 before rounding with iModifyElongation.
						strResult = Modifysor.ModifyNum((dblAfterFracture-dblOriginal)/dblOriginal*100,iModifyElongation,Modifysor.PrecisionMultiple.PrecisionOne);
						return strResult;
					}					
					else if(iStand == 2)
					{					
						strResult = Modifysor.ModifyNum((dblAfterFracture-dblOriginal)/dblOriginal*100,iModifyElongation,Modifysor.PrecisionMultiple.PrecisionFive);
						return strResult;
					}
					else if(iStand == 5)
					{
						strResult = Modifysor.ModifyNum((dblAfterFracture - dblOriginal) / dblOriginal * 100, iModifyElongation, Modifysor.PrecisionMultiple.PrecisionTwo);
						return strResult;
					}
					// In either branch, a category other than 1, 2 or 5 returns DBNull.
					return System.DBNull.Value;
				}
				else
				{
					if(iStand == 1)
					{						
						strResult = Modifysor.ModifyNum((dblAfterFracture - dblOriginal) / dblOriginal * 100, iModifyElongation, Modifysor.PrecisionMultiple.PrecisionOne);
						return strResult;
					}
					else if(iStand == 2)
					{					
						strResult = Modifysor.ModifyNum((dblAfterFracture - dblOriginal) / dblOriginal * 100, iModifyElongation, Modifysor.PrecisionMultiple.PrecisionFive);
						return strResult;
					}
					else if(iStand == 5)
					{						
						strResult = Modifysor.ModifyNum((dblAfterFracture - dblOriginal) / dblOriginal * 100, iModifyElongation, Modifysor.PrecisionMultiple.PrecisionTwo);
						return strResult;
					}
                    return System.DBNull.Value;
				}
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

	/// <summary>
	/// 钢筋--弯曲--弯芯直径
	/// </summary>
	public class HeartDiameterBend : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "HeartDiameterBend";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 2;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 2;
			}
		}
		public override Object Evaluate(Object[] args)
		{
			try
			{
                // As in TensileYieldPoint, the first argument is taken as a CalcReference up front,
                // so a plain value leaves r null and is read only by the direct conversion.
                CalcReference r = args[0] as CalcReference;
				Double dblDiameter = 0.0;//钢筋直径
				try
				{
					if (args[0].ToString().Trim() == string.Empty) return System.DBNull.Value;
					dblDiameter = CalcConvert.ToDouble(args[0]);
				}
				catch
				{
					if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
					{
						return System.DBNull.Value;
					}
					else
					{
						dblDiameter = Convert.ToDouble(r.GetValue(r.Row, r.Column).ToString().Trim());
					}
				}
				string strStandard = string.Empty;//钢筋类别
				r = args[1] as CalcReference;
				try
				{
					if (args[1].ToString().Trim() == string.Empty) return System.DBNull.Value;
					// The label is matched exactly against the three strings FaceFigure returns.
					// Only the reference path trims it, and neither path folds case.
					strStandard = CalcConvert.ToString(args[1]);
				}
				catch
				{
                    r = (CalcReference)args[1];
					if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == string.Empty || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
					{
						return System.DBNull.Value;
					}
					else
					{
						strStandard = Convert.ToString(r.GetValue(r.Row, r.Column).ToString().Trim());
					}
				}
				//*********************************************
				double dblPinXin = 0;
				if (strStandard == "圆盘条")
				{
					// For "圆盘条" the mandrel is half the diameter, so 8 gives "4".
					dblPinXin = 0.5 * dblDiameter;
					return dblPinXin.ToString();
				}
				else if (strStandard == "带肋")
				{
					// Ribbed bars use 3 × d below 26 and 4 × d from 26 up, so 25 gives "75" and 28
					// gives "112".
					if (dblDiameter < 26)
					{
						dblPinXin = 3 * dblDiameter;
						return dblPinXin.ToString();
					}
					dblPinXin = 4 * dblDiameter;
					return dblPinXin.ToString();
				}
				else if (strStandard == "光圆")
				{
					// Plain bars use d below 21 and 2 × d from 21 up, so 20 gives "20" and 22
					// gives "44".
					if (dblDiameter < 21)
					{
						dblPinXin = dblDiameter;
						return dblPinXin.ToString();
					}
					dblPinXin = dblDiameter * 2;
					return dblPinXin.ToString();
				}
				// A label that matches none of the three returns the text "数据出错" rather than
				// DBNull.
				return "数据出错";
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
