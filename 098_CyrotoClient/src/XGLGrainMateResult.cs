/*
 * Checks a fine-aggregate sieve grading. The 24 cells arrive as twelve pairs, each a required
 * range followed by the measured percentage it governs, and every measured value is tested against
 * its range. The result is "合格", or the text of every range that was missed followed by "对应数据不合格".
 * Any exception outside the per-sieve check, such as an argument that is not a cell reference,
 * makes the formula return DBNull.
 */
using System;
using Cyroto.Client;
using FarPoint.CalcEngine;
//XGLGrainMateResult
namespace Cyroto.Client
{
    /// <summary>
    /// 自动生成建材-细骨料颗粒级配分析试验记录结果
    /// </summary>
    public class XGLGrainMateResult : DnsFormular
    {

        public override string Name
        {
            get
            {
                return "XGLGrainMateResult";
            }
        }

        /// <summary>
        /// Fixed at 24 because Evaluate reads exactly twelve requirement/value pairs, requirement
        /// first.
        /// </summary>
        public override int MinArgs
        {
            get
            {
                return 24;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 24;
            }
        }
        public override Object Evaluate(Object[] args)
        {
            try
            {
                String[] strRequire = new String[12];
                Double[] dblValue = new Double[12];
                //********************************************************

                #region 取得单元格数据
                CalcReference r;
                // cur and k index the requirement and value arrays separately, while i counts
                // requirement cells that are null, blank or "/".
                int cur = 0, k = 0, i = 0;
                for (int n = 0; n < 24; n++)
                {
                    r = (CalcReference)args[n];
                    // Even positions hold requirement text and odd positions the value it governs,
                    // so args[2j] and args[2j+1] end up in strRequire[j] and dblValue[j].
                    if (n % 2 == 0)//如果是要求
                    {
                        if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == "" || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")
                        {
                            strRequire[cur] = "";
                            i++;
                        }
                        else
                            strRequire[cur] = CalcConvert.ToString(r.GetValue(r.Row, r.Column).ToString());
                        cur++;
                    }
                    else//如果是对应的百分值：筛余
                    {
                        if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == "" || r.GetValue(r.Row, r.Column).ToString().Trim() == "/")              
                        {
                            // 1000.00 marks a missing value, so the range check below skips this
                            // pair instead of judging it.
                            dblValue[k] = 1000.00;
                        }
                        else
                        {
                            dblValue[k] = CalcConvert.ToDouble(r.GetValue(r.Row, r.Column).ToString());
                        }
                        k++;
                    }
                }
                // When all twelve requirements are empty, nothing is checked and the result is a
                // pass, whatever values were entered.
                if (i == 12)

                    return "合格";
                #endregion
                //**************************************************************
                string UnFit = "";//保存不合格的范围  
                for (int j = 0; j < 12; j++)
                {
                    try
                    {
                        // The requirement is split on the full-width '～', so "10～25" gives bounds
                        // 10 and 25. A blank requirement, or one without that separator, throws
                        // when parsed or indexed, and the empty catch then skips only that pair.
                        string[] strFitNum = strRequire[j].Trim().Split('～');												
						if (strFitNum.Length > 0&&dblValue[j]!=1000.00)
						{
							// Both bounds are inclusive. With "10～25" a value of 25 passes, while
							// 30 fails and adds "10～25" to UnFit, joined to earlier misses by "、".
							if(Convert.ToDouble(strFitNum[0].Trim())>dblValue[j]||Convert.ToDouble(strFitNum[1].Trim())<dblValue[j])
							{
                                if (UnFit == "")
                                {
									UnFit = strRequire[j];
								}
								else
                                {
                                    UnFit = UnFit+"、"+ strRequire[j];
								}
							}
						}
                    }
                    catch
                    { }
                }

                if(UnFit=="")
				{
                    return "合格";
				}
				else
				{
                    return UnFit + "对应数据不合格";
				}
				
            }
            catch (System.Exception)
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// All three Accepts overrides return true for every position, so cell references, missing
        /// arguments and error values all reach Evaluate, which then reads each argument through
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
