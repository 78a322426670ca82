/*
 * Builds a pass or fail sentence for a batch of fine aggregate from 21 cell references. Each
 * argument is read into a string array, and empty, "/" and "#NAME?" cells are stored as empty
 * strings. Most items arrive as a limit followed by a measured value, and an item fails when the
 * limit is below the measurement. Failing item labels are joined into one sentence that quotes the
 * standard in index 18; otherwise a passing sentence is returned.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FarPoint.CalcEngine;


namespace Cyroto.Client
{
	/// <summary> 
	/// 细骨料检测结果自动判定
	/// </summary>
	public class XGLAutoJudge : DnsFormular
	{
		public override string Name
		{
			get
			{
				return "XGLAutoJudge";
			}
		}

		public override int MinArgs
		{
			get
			{
				return 21;
			}
		}

		public override int MaxArgs
		{
			get
			{
				return 21;
			}
		}

		/// <summary>
		/// 计算过程
		/// </summary>
        public override object Evaluate(object[] args)
		{
			try
			{
				// Index layout: index 0 is checked alone. The pairs (1,2), (3,4), (5,6), (7,8),
				// (9,10), (12,13), (14,15) and (16,17) hold a limit then a measured value. Index
				// 11 is text, 18 the standard name, 19 the grading zone and 20 a percentage.
				string[] valueArray = new string[21];
					
				for(int i = 0 ; i < 21 ; i ++)
				{
					// The cast throws unless every argument is a cell reference, and the outer
					// catch then returns DBNull.
					CalcReference cellA = (CalcReference)args[i];
					if (cellA.GetValue(cellA.Row , cellA.Column) != null && cellA.GetValue(cellA.Row , cellA.Column) != System.DBNull.Value && cellA.GetValue(cellA.Row , cellA.Column).ToString().Trim() != "" &&  cellA.GetValue(cellA.Row , cellA.Column).ToString().Trim() != "/" &&  cellA.GetValue(cellA.Row , cellA.Column).ToString().Trim() != "#NAME?" )
						valueArray[i] = CalcConvert.ToString(cellA.GetValue(cellA.Row , cellA.Column).ToString());
					else
						valueArray[i] = string.Empty;
				} 

				// When no measured item holds a value, the plain passing sentence is returned at
				// once, without the class phrase that index 0 would add.
				if (valueArray[0] == string.Empty && valueArray[2] == string.Empty && valueArray[4] == string.Empty && valueArray[6] == string.Empty && valueArray[8] == string.Empty && valueArray[10] == string.Empty && valueArray[11] == string.Empty && valueArray[13] == string.Empty && valueArray[15] == string.Empty && valueArray[17] == string.Empty && (valueArray[19] == string.Empty || valueArray[19] == "/") && (valueArray[20] == string.Empty || valueArray[20] == "/"))
					return "该批细骨料所检项目均符合" + valueArray[18].Trim() + "要求.";

                double[] maxRange = new double[3];
				maxRange[0] = 3.0;
				maxRange[1] = 2.5;
				maxRange[2] = 2.0;

				string strResult = string.Empty;
				string strResult2 = string.Empty;
				// iNoConformRange only chooses the final wording: a value above 1 selects the form
				// for several failing items.
				int iNoConformRange = 0;
				// Index 0 is converted outside any inner try, so non-numeric text there throws to
				// the outer catch and gives DBNull. A value above 3.0 fails. Otherwise the value
				// picks a class phrase for the passing sentence: 1.8 gives the first, 2.3 the
				// second and 2.8 the third.
				if (valueArray[0] != string.Empty)
				{
					if (3.0 < Convert.ToDouble(valueArray[0]))
					{
						strResult = strResult + "含泥量";
						iNoConformRange = iNoConformRange + 1;
					}
					
					if (2.0 >= Convert.ToDouble(valueArray[0]))
					{
						strResult2 = strResult2 + "规定C50及C50以上混凝土细骨料";
					}
						
					if (2.5 >= Convert.ToDouble(valueArray[0]) && Convert.ToDouble(valueArray[0]) > 2.0)
					{
						strResult2 = strResult2 + "规定C30及C30以上且C50以下混凝土细骨料";
					}

					if (3.0 >= Convert.ToDouble(valueArray[0]) && Convert.ToDouble(valueArray[0]) > 2.5)
					{
						strResult2 = strResult2 + "规定C30以下混凝土细骨料";
					}
				}
	
				if (valueArray[2] != string.Empty)
				{
					try
					{
						if (Convert.ToDouble(valueArray[1]) < Convert.ToDouble(valueArray[2]))
						{
							// The first label is added bare and later ones follow a list
							// separator, so the labels read as one list.
							if (strResult == string.Empty)
							{
								strResult = strResult + "泥块含量";
								iNoConformRange = iNoConformRange + 1;
							}
							else
							{
								strResult = strResult + "、泥块含量";
								iNoConformRange = iNoConformRange + 1;
							}
						}
					}
					catch
					{
					}
				}

				if (valueArray[4] != string.Empty)
				{
					try
					{
						if (Convert.ToDouble(valueArray[3]) < Convert.ToDouble(valueArray[4]))
						{
							if (strResult == string.Empty)
							{
								strResult = strResult + "云母含量";
								iNoConformRange = iNoConformRange + 1;
							}
							else
							{
								strResult = strResult + "、云母含量";
								iNoConformRange = iNoConformRange + 1;
							}
						}
					}
					catch
					{
					}
				}
				
				if (valueArray[6] != string.Empty)
				{
					try
					{
						if (Convert.ToDouble(valueArray[5]) < Convert.ToDouble(valueArray[6]))
						{
							if (strResult == string.Empty)
							{
								strResult = strResult + "坚固性";
								iNoConformRange = iNoConformRange + 1;
							}
							else
							{
								strResult = strResult + "、坚固性";
								iNoConformRange = iNoConformRange + 1;
							}
						}
					}
					catch
					{
					}
				}
				
				if (valueArray[8] != string.Empty)
				{
					try
					{
						if (Convert.ToDouble(valueArray[7]) < Convert.ToDouble(valueArray[8]))
						{
							if (strResult == string.Empty)
							{
								strResult = strResult + "吸水率";
								iNoConformRange = iNoConformRange + 1;
							}
							else
							{
								strResult = strResult + "、吸水率";
								iNoConformRange = iNoConformRange + 1;
							}
						}
					}
					catch
					{
					}
				}

				if (valueArray[10] != string.Empty)
				{
					try
					{
						if (Convert.ToDouble(valueArray[9]) < Convert.ToDouble(valueArray[10]))
						{
							if (strResult == string.Empty)
							{
								strResult = strResult + "CI含量";
								iNoConformRange = iNoConformRange + 1;
							}
							else
							{
								strResult = strResult + "、CI含量";
								iNoConformRange = iNoConformRange + 1;
							}
						}
					}
					catch
					{
					}
				}
				
				if (valueArray[11] != string.Empty)
				{
					// Any non-empty text other than 合格 fails this item; no number is parsed.
					if (valueArray[11].Trim() != "合格")
					{
						if (strResult == string.Empty)
						{
							strResult = strResult + "有机物含量";
							iNoConformRange = iNoConformRange + 1;
						}
						else
						{
							strResult = strResult + "、有机物含量";
							iNoConformRange = iNoConformRange + 1;
						}
					}
				}
				
				if (valueArray[13] != string.Empty)
				{
					try
					{
						if (Convert.ToDouble(valueArray[12]) < Convert.ToDouble(valueArray[13]))
						{
							if (strResult == string.Empty)
							{
								strResult = strResult + "硫化物含量";
								iNoConformRange = iNoConformRange + 1;
							}
							else
							{
								strResult = strResult + "、硫化物含量";
								iNoConformRange = iNoConformRange + 1;
							}
						}
					}
					catch
					{
					}
				}
				
				if (valueArray[15] != string.Empty)
				{
					try
					{
						if (Convert.ToDouble(valueArray[14]) < Convert.ToDouble(valueArray[15]))
						{
							if (strResult == string.Empty)
							{
								strResult = strResult + "轻物质含量";
								iNoConformRange = iNoConformRange + 1;
							}
							else
							{
								strResult = strResult + "、轻物质含量";
								iNoConformRange = iNoConformRange + 1;
							}
						}
					}
					catch
					{
					}
				}
				
				if (valueArray[17] != string.Empty)
				{
					try
					{
						if (Convert.ToDouble(valueArray[16]) < Convert.ToDouble(valueArray[17]))
						{
							if (strResult == string.Empty)
							{
								strResult = strResult + "碱骨料反应";
								iNoConformRange = iNoConformRange + 1;
							}
							else
							{
								strResult = strResult + "、碱骨料反应";
								iNoConformRange = iNoConformRange + 1;
							}
						}
					}
					catch
					{
					}
				}
				
				if (valueArray[19] != string.Empty && valueArray[19] != "/" && valueArray[19] != "#NAME?")
				{
					try
					{
						// The zone text must match one of the three zone labels exactly, without
						// trimming; anything else fails the grading item.
						if (valueArray[19] != "Ⅲ区" && valueArray[19] != "Ⅱ区" && valueArray[19] != "Ⅰ区")
						{
							if (strResult == string.Empty)
							{
								strResult = strResult + "级配区属";
								iNoConformRange = iNoConformRange + 1;
							}
							else
							{
								strResult = strResult + "、级配区属";
								iNoConformRange = iNoConformRange + 1;
							}
						}
					}
					catch
					{
					}
				}

				string strCountent = string.Empty;
				// A percentage above 5.0 builds a note that quotes the value; for example, 6.2
				// gives a note ending in 6.2%. Non-numeric text is skipped by the empty catch.
				if (valueArray[20] != string.Empty && valueArray[20] != "/" && valueArray[20] != "#NAME?"  )
				{
					try
					{
						if ((Convert.ToDouble(valueArray[20].Trim()))> 5.0 )
						{
							if (strCountent.Trim() == string.Empty)
							{
								strCountent = "颗粒含量为" + valueArray[20].ToString().Trim() + "%";
							}
						}
					}
					catch
					{
					}
				}
				

				// The note is used only in failing verdicts. When nothing failed, the passing
				// sentence ignores it and appends strResult2.
				if (strResult != string.Empty)
				{
					// With a note present, the sentence opens with the note. It then joins the
					// failing labels with a comma in the several-items form, or with a conjunction
					// in the single-item form.
					if (iNoConformRange > 1)
					{
						if (strCountent == string.Empty)
						{
							strResult = "该批细骨料所检项目" + strResult + "均不符合" + valueArray[18].Trim() + "要求。";
						}
						else
						{
							strResult = "该批细骨料所检项目中" + strCountent + "," + strResult + "均不符合" + valueArray[18].Trim() + "要求。";
						}

						return strResult;
					}
					else
					{
						if (strCountent == string.Empty)
						{
							strResult = "该批细骨料所检项目" + strResult + "不符合" + valueArray[18].Trim() + "要求。";
						}
						else
						{
							strResult = "该批细骨料所检项目中" + strCountent + "且" + strResult + "不符合" + valueArray[18].Trim() + "要求。";
						}

						return strResult;
					}
				}
				else
				{
					return "该批细骨料所检项目均符合" + valueArray[18].Trim() + "中" + strResult2 + "要求.";
				}
			}
			catch(Exception)
			{
				return System.DBNull.Value;
			}
		}

		/// <summary>
		/// Accepting references is required, because Evaluate casts every argument to
		/// CalcReference.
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
