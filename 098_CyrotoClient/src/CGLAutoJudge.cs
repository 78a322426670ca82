/*
 * Judges a batch of coarse aggregate from 27 cells. Each filled result cell is compared
 * numerically with its partner cell, and two cells are compared with the text "合格". The names of
 * failing items are collected into one sentence that quotes the standard text held in cell 25.
 * When nothing fails, a three-tier comparison near the end may add a concrete strength-grade note
 * to the pass sentence. Blank, "/" and "#NAME?" cells all count as empty, and any exception
 * outside the per-item try blocks returns DBNull.
 */
using System;
using Cyroto.Client;
using FarPoint.CalcEngine;
namespace Cyroto.Client
{
    /// <summary>
    /// 自动生成建材-粗骨料技术性能自动判定公式
    /// </summary>
    public class CGLAutoJudge : DnsFormular
    {
        public override string Name
        {
            get
            {
                return "CGLAutoJudge";
            }
        }

        public override int MinArgs
        {
            get
            {
                // Exactly 27 cells, addressed only by position in Evaluate; cell 25 is used only
                // as text inside the result sentences.
                return 27;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 27;
            }
        }
        public override Object Evaluate(Object[] args)
        {
            try
            {
                string[] StrArgs = new String[27];           
                #region 取得单元格数据
                CalcReference r;
                for (int n = 0; n < 27; n++)
                {
                    r = (CalcReference)args[n];
                    // "#NAME?" is folded into empty, so such a cell takes part in the all-empty
                    // test below and is skipped by the item checks, just as a blank cell is.
                    if (r.GetValue(r.Row, r.Column) == null || r.GetValue(r.Row, r.Column) == System.DBNull.Value || r.GetValue(r.Row, r.Column).ToString().Trim() == "" || r.GetValue(r.Row, r.Column).ToString().Trim() == "/" || r.GetValue(r.Row, r.Column).ToString().Trim() == "#NAME?")             
                    {
                        StrArgs[n] = string.Empty;
                    }
                    else
                        StrArgs[n] = CalcConvert.ToString(r.GetValue(r.Row, r.Column).ToString());
                }

                #endregion
				//如果所有检测的指标结果都为空,则返回均符合要求
				if(StrArgs[1]== string.Empty && StrArgs[3] == string.Empty && StrArgs[7] == string.Empty && StrArgs[9] == string.Empty && StrArgs[13] == string.Empty && StrArgs[14]== string.Empty && StrArgs[15] == string.Empty && StrArgs[17] == string.Empty && StrArgs[18]== string.Empty && StrArgs[19] == string.Empty && StrArgs[22] == string.Empty && StrArgs[24] == string.Empty && StrArgs[26] == string.Empty)					
				{
					// This early pass needs cells 1, 3, 7, 9, 13, 14, 15, 17, 18, 19, 22, 24 and
					// 26 all empty; a value in any of them stops this return.
					return "该批粗骨料所检项目均符合" + StrArgs[25].Trim() +"要求.";
				}
				// A value in any of cells 14, 15 or 19 ends the formula with an empty string
				// before any item is judged.
				if(StrArgs[14] != string.Empty || StrArgs[15] != string.Empty || StrArgs[19] != string.Empty)
					return "";
				//**************************************************************
				string UnFit = string.Empty;//保存不合格的范围 
                // strAppendjudge reaches the output only on the final pass path, and iCount
                // chooses between "不符合" and "均不符合".
                string strAppendjudge = string.Empty;//保存适用的混凝土强度等级说明
				int iCount = 0;

                // Each numeric check runs only when its second cell is filled. Its try/catch means
                // a non-numeric cell skips the item instead of failing it.
                if (StrArgs[1] != string.Empty)
                {
                    try
                    {
                        // The item fails when cell 0 is at or above cell 1: 1500 against 1400
                        // fails, while 1500 against 1600 passes.
                        if (Convert.ToDouble(StrArgs[0]) >= Convert.ToDouble(StrArgs[1]))
                        {
                            if (UnFit == string.Empty)
                            {
                                UnFit = "堆积密度";
                                iCount++;
                            }
                            else
                            {
                                UnFit = UnFit + "、" + "堆积密度";
                                iCount++;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                if (StrArgs[3] != string.Empty)
                {
                    try
                    {
                        // The direction is reversed from the check above: the item fails when cell
                        // 2 is at or below cell 3, so equality fails in both checks.
                        if (Convert.ToDouble(StrArgs[2]) <= Convert.ToDouble(StrArgs[3]))
                        {
                            if (UnFit == string.Empty)
                            {
                                UnFit = "紧密空隙率";
                                iCount++;
                            }
                            else
                            {
                                UnFit = UnFit + "、" + "紧密空隙率";
                                iCount++;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                if (StrArgs[7] != string.Empty)
                {
                    try
                    {
                        // The comparison is strict, so cell 7 equal to cell 4 passes. Cell 4 is
                        // also the value used for the lowest tier of the grade note below.
                        if (Convert.ToDouble(StrArgs[4]) < Convert.ToDouble(StrArgs[7]))
                        {
                            if (UnFit == string.Empty)
                            {
                                UnFit = "含泥量";
                                iCount++;
                            }
                            else
                            {
                                UnFit = UnFit + "、" + "含泥量";
                                iCount++;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                if (StrArgs[9] != string.Empty)
                {
                    try
                    {
                        if (Convert.ToDouble(StrArgs[8]) < Convert.ToDouble(StrArgs[9]))
                        {
                            if (UnFit == string.Empty)
                            {
                                UnFit = "泥块含量";
                                iCount++;
                            }
                            else
                            {
                                UnFit = UnFit + "、" + "泥块含量";
                                iCount++;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
               
				if(StrArgs[13] != string.Empty)
				{
					try
					{
						if(Convert.ToDouble(StrArgs[10])<Convert.ToDouble(StrArgs[13]))
						{
							if(UnFit==string.Empty)
							{
								UnFit = "针、片颗粒含量";
                                iCount++;
							}
							else
							{
								UnFit = UnFit+"、"+"针、片颗粒含量";
                                iCount++;
							}
						}
					}
					catch
					{
						
					}
				}
				if(StrArgs[17] != string.Empty)
				{
					try
					{
						if(Convert.ToDouble(StrArgs[16])<Convert.ToDouble(StrArgs[17]))
						{
							if(UnFit==string.Empty)
							{
								UnFit = "三氧化硫含量";
                                iCount++;
							}
							else
							{
								UnFit = UnFit+"、"+"三氧化硫含量";
                                iCount++;
							}
						}
					}
					catch
					{
						
					}
				}
				if(StrArgs[18] != string.Empty)
				{
					// Organic content is judged by text: anything other than exactly "合格" fails,
					// and this cell is compared untrimmed, unlike cell 26 below.
					if(StrArgs[18] != "合格")
					{
						if(UnFit==string.Empty)
						{
							UnFit = "有机物含量";
                            iCount++;
						}
						else
						{
							UnFit = UnFit+"、"+"有机物含量";
                            iCount++;
						}
					}
				}
                // Cell 24 is part of the early all-empty pass, so a value here alone is still
                // judged below.
                if (StrArgs[24] != string.Empty)
                {
                    try
                    {
                        if (Convert.ToDouble(StrArgs[23]) < Convert.ToDouble(StrArgs[24]))
                        {
                            if (UnFit == string.Empty)
                            {
                                UnFit = "CL-含量";
                                iCount++;
                            }
                            else
                            {
                                UnFit = UnFit + "、" + "CL-含量";
                                iCount++;
                            }
                        }
                    }
                    catch
                    {

                    }
	                }
                if (StrArgs[26] != string.Empty)
                {
                    if (StrArgs[26].Trim() != "合格")
                    {
                        if (UnFit == string.Empty)
                        {
                            UnFit = "检验结果";
                            iCount++;
                        }
                        else
                        {
                            UnFit = UnFit + "、" + "检验结果";
                            iCount++;
                        }
                    }
                }
	            try
                {                   
                        if (Convert.ToDouble(StrArgs[6])>= Convert.ToDouble(StrArgs[7]) && Convert.ToDouble(StrArgs[12]) >= Convert.ToDouble(StrArgs[13]) && Convert.ToDouble(StrArgs[21]) >= Convert.ToDouble(StrArgs[22]))
                        {
                             strAppendjudge = ",规定C50及C50以上用粗骨料";
                        }
                        else if (Convert.ToDouble(StrArgs[5]) >= Convert.ToDouble(StrArgs[7]) && Convert.ToDouble(StrArgs[11]) >= Convert.ToDouble(StrArgs[13]) && Convert.ToDouble(StrArgs[21]) >= Convert.ToDouble(StrArgs[22]))
                        {
                            strAppendjudge = ",规定C45及C45以下用粗骨料";
                        }
                        else if (Convert.ToDouble(StrArgs[4]) >= Convert.ToDouble(StrArgs[7]) && Convert.ToDouble(StrArgs[10]) >= Convert.ToDouble(StrArgs[13]) && Convert.ToDouble(StrArgs[20]) >= Convert.ToDouble(StrArgs[22]))
                        {
                            strAppendjudge = ",规定C30及C30以下用粗骨料";
                        }
                    
                }
                catch
                {
                   
                }
                if (UnFit != string.Empty)
                {
                    // If 含泥量 and 泥块含量 both fail, iCount is 2 and the result is
                    // "该批粗骨料所检项目含泥量、泥块含量均不符合" + standard + "要求。"; a single failure drops "均".
                    if (iCount > 1)
                    {
                        UnFit = "该批粗骨料所检项目" + UnFit + "均不符合" + StrArgs[25].Trim() + "要求。";
                        return UnFit;
                    }
                    else
                    {
                        UnFit = "该批粗骨料所检项目" + UnFit + "不符合" + StrArgs[25].Trim() + "要求。";
                        return UnFit;
                    }
                }
				else
				{
                    // This is reached only when no item failed; the grade note, if any, sits
                    // between the standard text and "要求".
                    return "该批粗骨料所检项目均符合" + StrArgs[25].Trim() + strAppendjudge +"要求.";
				}
            }
            catch (System.Exception)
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
