/*
 * Registers a six-argument spreadsheet function that takes four readings, computes (d0 - d1) * d2
 * * d3, and returns the value rounded by Modifysor.ModifyNum, or DBNull. Readings are parsed as in
 * the averaging function: direct conversion first, then the referenced cell. A blank, null, DBNull
 * or "/" reading ends evaluation. Arguments five and six give the decimal places and the mode
 * code.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FarPoint.CalcEngine;


namespace Cyroto.Client
{
	/// <summary> 
	/// 两步和数直接修约
	/// </summary>
	public class TowSubDivNumModify : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "TowSubDivNumModify";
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
				// A blank reading in any of the four positions stops the whole calculation. A
				// reading that cannot be read either way stays 0, which makes the product 0 when
				// it is d[2] or d[3].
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
						catch{}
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
				dResult = (d[0] - d[1])* d[2] * d[3];
 
				
				//根据修约类型，进行修约处理
				string strResult = string.Empty;
				// Only codes 1, 2 and 5 are accepted, and any other code returns DBNull.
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
		/// All argument kinds are accepted, so cell references reach the CalcReference fallback
		/// inside the reading loop.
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
