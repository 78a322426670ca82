/*
 * Registers a four-argument spreadsheet function that averages two readings and returns the mean
 * as a rounded string, or DBNull when it cannot. Each reading is first converted directly; when
 * that throws, it is read from the referenced cell instead. Blank, null, DBNull and "/" readings
 * end evaluation with DBNull. The readings must lie within 0.2 of each other, and the fourth
 * argument picks one of three Modifysor precision modes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FarPoint.CalcEngine;


namespace Cyroto.Client
{
	/// <summary> 
	/// XDMS平均数计算
	/// </summary>
	public class XDMSAverage : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "XDMSAverage";
			}
		}

		/// <summary>
		/// Exactly four arguments are taken: the two readings, the number of decimal places and the
		/// rounding mode code.
		/// </summary>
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

		/// <summary>
		/// 计算过程
		/// </summary>
        public override object Evaluate(object[] args)
		{
			try
			{
				double a = 0;
				try
				{
                    if (args[0].ToString().Trim() == string.Empty)
						return System.DBNull.Value;
					a = FarPoint.CalcEngine.CalcConvert.ToDouble(args[0]);
				}
				catch
				{
					// This runs when the direct conversion throws: the argument is cast to
					// CalcReference and the cell it points to is read. If the cast or the final
					// conversion fails too, the formula returns DBNull.
					try
					{
						CalcReference cellA = (CalcReference)args[0];
						if (cellA.GetValue(cellA.Row , cellA.Column)== null)
							return System.DBNull.Value;
						if (cellA.GetValue(cellA.Row , cellA.Column) == System.DBNull.Value)
							return System.DBNull.Value;
						if (cellA.GetValue(cellA.Row , cellA.Column).ToString().Trim() == string.Empty)
							return System.DBNull.Value;
						if (cellA.GetValue(cellA.Row , cellA.Column).ToString().Trim() == "/")
							return System.DBNull.Value;
						a = Convert.ToDouble(cellA.GetValue(cellA.Row , cellA.Column).ToString().Trim());
					}
					catch
					{
						return System.DBNull.Value;
					}
				}
				
				double b = 0;
				try
				{
					if (args[1].ToString().Trim() == string.Empty)
						return System.DBNull.Value;
					b = FarPoint.CalcEngine.CalcConvert.ToDouble(args[1]);
				}
				catch
				{
					try
					{
						CalcReference cellB = (CalcReference)args[1];
						if (cellB.GetValue(cellB.Row , cellB.Column)== null)
							return System.DBNull.Value;
						if (cellB.GetValue(cellB.Row , cellB.Column) == System.DBNull.Value)
							return System.DBNull.Value;
						if (cellB.GetValue(cellB.Row , cellB.Column).ToString().Trim() == string.Empty)
							return System.DBNull.Value;
						if (cellB.GetValue(cellB.Row , cellB.Column).ToString().Trim() == "/")
							return System.DBNull.Value;

						b = Convert.ToDouble(cellB.GetValue(cellB.Row , cellB.Column).ToString().Trim());
					}
					catch
					{
						return System.DBNull.Value;
					}
				}
				
				int intDecimalLength = 0;
				// A decimal count or mode that cannot be converted to an integer ends evaluation
				// with DBNull.
				try
				{
					intDecimalLength = FarPoint.CalcEngine.CalcConvert.ToInt(args[2]);
				}
				catch
				{
					return System.DBNull.Value;
				}

				int intModifyType = 0;
				try
				{
					intModifyType = FarPoint.CalcEngine.CalcConvert.ToInt(args[3]);
				}
				catch
				{
					return System.DBNull.Value;
				}

				// Readings more than 0.2 apart give no result. For example, 10.3 and 10.4 average
				// to 10.35, while 10.0 and 10.3 differ by 0.3 and return DBNull.
				if(Math.Abs(b - a) > 0.2)
					return System.DBNull.Value;

				string strResult = string.Empty;
				// Codes 1, 2 and 5 select the three PrecisionMultiple members, and any other code
				// returns DBNull.
				if (intModifyType == 1)
				{
					strResult = Modifysor.ModifyNum((a + b) / 2 , intDecimalLength , Modifysor.PrecisionMultiple.益修正);
					return strResult;
				}
				else if (intModifyType == 2)
				{
					strResult = Modifysor.ModifyNum((a + b) / 2 , intDecimalLength , Modifysor.PrecisionMultiple.五修正);
					return strResult;
				}
				else if (intModifyType == 5)
				{
					strResult = Modifysor.ModifyNum((a + b) / 2 , intDecimalLength , Modifysor.PrecisionMultiple.二修正);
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
		/// Returning true for every index lets references, missing arguments and error values reach
		/// Evaluate, where the CalcReference fallback and the catch blocks handle them.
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
