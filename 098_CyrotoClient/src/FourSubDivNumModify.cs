/*
 * Registers a six-argument spreadsheet function that takes four readings, computes (d0 - d1) / d2
 * * d3, and returns the value rounded by Modifysor.ModifyNum, or DBNull. Readings are converted
 * directly or, when that throws, read from the referenced cell. A blank, null, DBNull or "/"
 * reading ends evaluation. Arguments five and six give the decimal places and the mode code.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FarPoint.CalcEngine;


namespace Cyroto.Client
{
	/// <summary> 
	/// 四步和数修约（参数：值1，值2，值3， 值4，小数点位数，修约类型）
	/// </summary>
	public class FourSubDivNumModify : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "FourSubDivNumModify";
			}
        }

		public override int MinArgs
		{
			get
			{
				return 6;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 6;
			}
		}

		/// <summary>
		/// 计算过程
		/// </summary>
        public override object Evaluate(object[] args)
		{
			try
			{
				double[] d = new double[4];
				double dResult = 0;
				// A blank reading in any of the four positions returns DBNull at once. A reading
				// that fails both conversions returns DBNull.
				for(int i = 0 ; i < 4 ; i ++)
				{
					try
					{
                        if (args[i].ToString().Trim() == string.Empty)
							return System.DBNull.Value;
						d[i] = FarPoint.CalcEngine.CalcConvert.ToDouble(args[i]);
					}
					catch
					{
						try
						{
							CalcReference cellA = (CalcReference)args[i];
							if (cellA.GetValue(cellA.Row , cellA.Column)== null)
								return System.DBNull.Value;
							if (cellA.GetValue(cellA.Row , cellA.Column) == System.DBNull.Value)
								return System.DBNull.Value;
							if (cellA.GetValue(cellA.Row , cellA.Column).ToString().Trim() == string.Empty)
								return System.DBNull.Value;
							if (cellA.GetValue(cellA.Row , cellA.Column).ToString().Trim() == "/")
								return System.DBNull.Value;
							d[i] = Convert.ToDouble(cellA.GetValue(cellA.Row , cellA.Column).ToString().Trim());
						}
						catch
						{
							return System.DBNull.Value;
						}
					}
				}

				int intDecimalLength;
				try
				{
					intDecimalLength = FarPoint.CalcEngine.CalcConvert.ToInt(args[4]);
				}
				catch
				{
					return System.DBNull.Value;
				}

				int intModifyType;
				try
				{
					intModifyType = FarPoint.CalcEngine.CalcConvert.ToInt(args[5]);
				}
				catch
				{
					return System.DBNull.Value;
				}

				//根据参数计算结果
				dResult = (d[0] - d[1])/ d[2] * d[3];
 
				
				//根据修约类型，进行修约处理
				string strResult = string.Empty;
				// Codes 1, 2 and 5 select the three PrecisionMultiple members, and any other code
				// returns DBNull.
				if (intModifyType == 1)
				{
					strResult = Modifysor.ModifyNum(dResult , intDecimalLength , Modifysor.PrecisionMultiple.益修正);
					return strResult;
				}
				else if (intModifyType == 2)
				{
					strResult = Modifysor.ModifyNum(dResult , intDecimalLength , Modifysor.PrecisionMultiple.五修正);
					return strResult;
				}
				else if (intModifyType == 5)
				{
					strResult = Modifysor.ModifyNum(dResult , intDecimalLength , Modifysor.PrecisionMultiple.二修正);
					return strResult;
				}
				else
					return System.DBNull.Value;
			}
			catch
			{
				return System.DBNull.Value;
			}
		}

		/// <summary>
		/// Returning true for every index passes references, missing arguments and error values
		/// into Evaluate for its own handling.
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
