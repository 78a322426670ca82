/*
 * Builds a pass/fail sentence for a cement test row from 17 referenced cells, as the spreadsheet
 * formula SNAutoJudge. Evaluate first packs the numeric arguments into Checknum, so that each test
 * item is an even-indexed value followed by its odd-indexed limit, and reads three text arguments
 * into strSN. Each item with a nonzero limit is compared in a fixed order; every failure appends
 * its label to ErrCollect and increments WarnNum. The result is a sentence naming the failed items
 * and the standard text from the last argument. It is an empty string when all checked items pass,
 * and DBNull when nothing was filled in or any step throws.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    /// <summary>
    /// 熟料化验自动判定的计算
    /// </summary>
    public class SNAutoJudge : DnsFormular
    {
        public override string Name
        {
            get { return "SNAutoJudge"; }
        }

        public override int MinArgs
        {
            get { return 17; }
        }

        public override int MaxArgs
        {
            get { return 17; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                string ErrCollect = "";
                // strSN holds the text arguments 6, 7 and 16, in that order.
                string[] strSN = new string[3];
                // Checknum holds arguments 0 to 5 at the same indices, and arguments 8 to 15
                // shifted down by two to indices 6 to 13, so arguments 6 and 7 leave no gap. The
                // pairs are (0,1), (2,3), (4,5), (6,7), (8,9), (10,11) and (12,13).
                double[] Checknum = new double[14];

                CalcReference calcReference;

                // A blank, "/" or "#NAME?" cell becomes 0, which disables the later comparison
                // when it sits at an odd index.
                for (int i = 0; i < 6; i++)
                {
                    calcReference = (CalcReference)args[i];

                    if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null
                        || calcReference.GetValue(calcReference.Row, calcReference.Column) == System.DBNull.Value
                        || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == ""
                        || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                        || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "#NAME?")
                    {
                        Checknum[i] = 0;
                    }
                    else
                    {
                        Checknum[i] = CalcConvert.ToDouble(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());
                    }
                }
                // Index i - 2 closes the gap left by the two text arguments at positions 6 and 7,
                // so argument 8 lands in Checknum[6].
                for (int i = 8; i < 16; i++)
                {
                    calcReference = (CalcReference)args[i];

                    if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null
                        || calcReference.GetValue(calcReference.Row, calcReference.Column) == System.DBNull.Value
                        || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == ""
                        || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                        || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "#NAME?")
                    {
                        Checknum[i - 2] = 0;
                    }
                    else
                    {
                        Checknum[i - 2] = CalcConvert.ToDouble(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());
                    }
                }
                calcReference = (CalcReference)args[6];

                if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null
                    || calcReference.GetValue(calcReference.Row, calcReference.Column) == System.DBNull.Value
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == ""
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "#NAME?")
                {
                    strSN[0] = "";
                }
                else
                {
                    strSN[0] = CalcConvert.ToString(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());
                }

                calcReference = (CalcReference)args[7];

                // Unlike argument 6, this cell also counts "0" as empty, so a 0 here skips the 安定性
                // check.
                if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null
                    || calcReference.GetValue(calcReference.Row, calcReference.Column) == System.DBNull.Value
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == ""
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "0"
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "#NAME?")
                {
                    strSN[1] = "";
                }
                else
                {
                    strSN[1] = CalcConvert.ToString(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());
                }

                // The last argument supplies the standard name spliced into the failure sentence.
                // "0" counts as empty here too, which leaves that part of the sentence blank.
                calcReference = (CalcReference)args[16];

                if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null
                    || calcReference.GetValue(calcReference.Row, calcReference.Column) == System.DBNull.Value
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == ""
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "0"
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "#NAME?")
                {
                    strSN[2] = "";
                }
                else
                {
                    strSN[2] = CalcConvert.ToString(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());
                }


                // DBNull is returned only when every odd-indexed value is 0 and argument 7 is
                // empty, meaning the row has nothing to judge; the even-indexed values are not
                // consulted.
                if (Checknum[1] == 0 && Checknum[3] == 0 && Checknum[5] == 0 &&
                    Checknum[7] == 0 && Checknum[9] == 0 && Checknum[11] == 0
                     && Checknum[13] == 0 && strSN[1] == "")
                    return System.DBNull.Value;


                int WarnNum = 0;
                // Checknum values are doubles, whose ToString is never empty or "/", so the test
                // that decides is the one against "0": a limit of exactly 0 skips the item. For
                // example, Checknum[0] = 2.0 with Checknum[1] = 5.0 fails because 2.0 < 5.0.
                if (Checknum[1].ToString().Trim() != "" && Checknum[1].ToString().Trim() != "/" && Checknum[1].ToString().Trim() != "0")
                {
                    if (Checknum[0] < Checknum[1])
                    {
                        ErrCollect += "细度";
                        WarnNum++;
                    }
                }

                // Items at indices 0 and 4 fail when the value is below its limit, while this item
                // and the remaining numeric items fail when the value is above it.
                if (Checknum[3].ToString().Trim() != "" && Checknum[3].ToString().Trim() != "/" && Checknum[3].ToString().Trim() != "0")
                {
                    if (Checknum[2] > Checknum[3])
                    {
                        if (ErrCollect == "")
                        {
                            ErrCollect += "初凝时间";
                            WarnNum++;
                        }
                        else
                        {
                            // The first failure is added bare and later ones get a separator. Here
                            // the separator is "、", while elsewhere it is " 、" with a leading
                            // space, so the exact spacing depends on which items fail.
                            ErrCollect += "、初凝时间";
                            WarnNum++;
                        }
                    }
                }

                if (Checknum[5].ToString().Trim() != "" && Checknum[5].ToString().Trim() != "/" && Checknum[5].ToString().Trim() != "0")
                {
                    if (Checknum[4] < Checknum[5])
                    {
                        if (ErrCollect == "")
                        {
                            ErrCollect += "终凝时间";
                            WarnNum++;
                        }
                        else
                        {
                            ErrCollect += " 、终凝时间";
                            WarnNum++;
                        }
                    }
                }

                // Any nonempty text other than 合格 counts as a failure. strSN[1] is never "/" or
                // "0" at this point, because the read above already mapped those to empty.
                if (strSN[1].ToString().Trim() != "" && strSN[1].ToString().Trim() != "/" && strSN[1].ToString().Trim() != "0")
                {
                    if (strSN[1].Trim() != "合格")
                    {
                        if (ErrCollect == "")
                        {
                            ErrCollect += "安定性";
                            WarnNum++;
                        }
                        else
                        {
                            ErrCollect += " 、安定性";
                            WarnNum++;
                        }
                    }


                }


                // The strength items are checked in the order 3d抗折 (6,7), 3d抗压 (10,11), 28d抗折
                // (8,9), 28d抗压 (12,13), which sets their order in the sentence.
                if (Checknum[7].ToString().Trim() != "" && Checknum[7].ToString().Trim() != "/" && Checknum[7].ToString().Trim() != "0")
                {
                    if (Checknum[6] > Checknum[7])
                    {
                        if (ErrCollect == "")
                        {
                            ErrCollect += "3d抗折";
                            WarnNum++;
                        }
                        else
                        {
                            ErrCollect += " 、3d抗折";
                            WarnNum++;
                        }
                    }
                }

                if (Checknum[11].ToString().Trim() != "" && Checknum[11].ToString().Trim() != "/" && Checknum[11].ToString().Trim() != "0")
                {
                    if (Checknum[10] > Checknum[11])
                    {
                        if (ErrCollect == "")
                        {
                            ErrCollect += "3d抗压";
                            WarnNum++;
                        }
                        else
                        {
                            ErrCollect += "、3d抗压";
                            WarnNum++;
                        }
                    }
                }

                if (Checknum[9].ToString().Trim() != "" && Checknum[9].ToString().Trim() != "/" && Checknum[9].ToString().Trim() != "0")
                {
                    if (Checknum[8] > Checknum[9])
                    {
                        if (ErrCollect == "")
                        {
                            ErrCollect += "28d抗折";
                            WarnNum++;
                        }
                        else
                        {
                            ErrCollect += " 、28d抗折";
                            WarnNum++;
                        }
                    }
                }


                if (Checknum[13].ToString().Trim() != "" && Checknum[13].ToString().Trim() != "/" && Checknum[13].ToString().Trim() != "0")
                {
                    if (Checknum[12] > Checknum[13])
                    {
                        if (ErrCollect == "")
                        {
                            ErrCollect += "28d抗压";
                            WarnNum++;
                        }
                        else
                        {
                            ErrCollect += "、28d抗压";
                            WarnNum++;
                        }
                    }
                }

                // WarnNum selects 均不符合 for two or more failures and 不符合 for one. For example,
                // failures 细度 and 安定性 with standard text S give 该批水泥所检项目细度 、安定性均不符合S标准要求。
                if (ErrCollect != "")
                {
                    if (WarnNum > 1)
                        ErrCollect = "该批水泥所检项目" + ErrCollect + "均不符合" + strSN[2].ToString() + "标准要求。";
                    else
                        ErrCollect = "该批水泥所检项目" + ErrCollect + "不符合" + strSN[2].ToString() + "标准要求。";
                    return ErrCollect;
                }
                else
                {
                    // ErrCollect is still empty here, so a row whose checked items all pass shows
                    // an empty string rather than DBNull.
                    return ErrCollect;
                }
            }
            catch (Exception)
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// True for every index, so all 17 arguments reach Evaluate as references, as the casts
        /// require.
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
