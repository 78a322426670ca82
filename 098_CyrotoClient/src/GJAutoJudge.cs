/*
 * Builds a one-sentence Chinese verdict for a batch of steel bars from 31 cell references. Slot 0
 * names the standard, and the other slots hold per-sample readings that are checked against that
 * standard's limits. Evaluate first copies every cell into a string array, turning blank-like
 * cells into empty strings. It then runs the one block whose standard name matches slot 0. Each
 * block walks four groups of six samples in a fixed order and appends a group label to a shared
 * string at the first failing sample; the summary turns those labels into a fail sentence, or
 * gives a pass sentence when none were added.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Client.CellFormular;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
namespace Cyroto.Client
{
    /// <summary>
    /// Slot layout as Evaluate reads it: 0 is the standard name, 1–6 are judged under 屈服点, 7–12
    /// under 抗拉强度, 13–18 under 伸长率, 19–24 hold bend results as text, and 25–30 are companion values
    /// read only by the GB700-1998 block, which pairs slot 25 with samples 1 and 13, slot 26 with
    /// samples 2 and 14, and so on up to slot 30.
    /// </summary>
    public class GJAutoJudge : DnsFormular
    {
        public override string Name
        {
            get { return "GJAutoJudge"; }
        }

        /// <summary>
        /// MinArgs and MaxArgs are both 31, so a call must supply the whole layout; Evaluate
        /// indexes all 31 slots without checking the array length itself.
        /// </summary>
        public override int MinArgs
        {
            get { return 31; }
        }

        public override int MaxArgs
        {
            get { return 31; }
        }

        /// <summary>
        /// Returns a verdict string, or DBNull.Value when an argument is not a cell reference or
        /// something throws. The standard blocks return only DBNull.Value, when a reading cannot be
        /// parsed; otherwise they only feed failedGroups and failedGroupCount, which the summary at the end turns into the
        /// sentence.
        /// </summary>
        public override object Evaluate(object[] args)
        {
            try
            {
               

                // One normalised string per slot, so every later test compares against
                // string.Empty instead of repeating the null and placeholder checks on the cell.
                string[] value = new string[31];
                for (int i = 0; i < 31; i++)
                {
                    // Each argument must arrive as a CalcReference; a literal or computed argument
                    // fails this cast, which lands in the outer catch and yields DBNull.Value.
                    CalcReference arg = (CalcReference)args[i];
                    // Null, DBNull, blank text, a lone slash and the #NAME? error text all count
                    // as an empty reading, so such samples are skipped by every later check
                    // instead of being parsed.
                    if (arg.GetValue(arg.Row, arg.Column) == null || arg.GetValue(arg.Row, arg.Column) == System.DBNull.Value || arg.GetValue(arg.Row, arg.Column).ToString().Trim() == "" || arg.GetValue(arg.Row, arg.Column).ToString().Trim() == "/" || arg.GetValue(arg.Row, arg.Column).ToString().Trim() == "#NAME?")
                    {
                        value[i] = string.Empty;
                    }
                    else
                    {
                        value[i] = CalcConvert.ToString(arg.GetValue(arg.Row, arg.Column).ToString() );
                    }

                    // This runs inside the copy loop, right after slot 1 is read, so when slot 1
                    // is empty the function returns the conforming sentence at once, without
                    // reading slots 2–30 or checking any standard; this sentence uses slot 0
                    // untrimmed and ends with 标准要求。.
                    if (i == 1)
                    {
                        if (value[1].Trim() == string.Empty)
                        {
                            return "该批钢筋的力学性能和工艺性能均符合" + value[0] + "标准要求。";
                        }
                    }
                }

                            // failedGroups collects failed group labels joined with 、 in the fixed
                            // order yield, tensile, elongation, bend; failedGroupCount counts them so the
                            // summary can choose between the single and the plural wording.
                            string failedGroups = string.Empty;
                            #region GB/T701-1997
                            int failedGroupCount = 0;
                            try
                            {
                                // The standard is matched by exact trimmed text; a name matching
                                // none of the four blocks leaves failedGroups empty, and the summary
                                // then returns the conforming sentence.
                                if (value[0].Trim() == "GB/T701-1997")
                                {
                                    // Samples are checked in slot order and the loop breaks at the
                                    // first failing one, so a group adds its label at most once
                                    // however many samples fail; with 240, 230 and 220 in slots
                                    // 1–3, slot 2 (230 ≤ 235) flags 屈服点 and slot 3 is never read.
                                    for (int i = 1; i < 7; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            // The yield group is always checked first, so its
                                            // label is appended without a 、 separator.
                                            if (Convert.ToDouble(value[i]) <= 235)
                                            {
                                                failedGroups += "屈服点";
                                                failedGroupCount++;
                                                break;
                                            }
                                        }
                                    }
                                    // Tensile samples fail at 410 or below. From here on a label
                                    // gets a leading 、 only when failedGroups already holds an earlier
                                    // label, giving for example 屈服点、抗拉强度.
                                    for (int i = 7; i < 13; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (Convert.ToDouble( value[i]) <= 410 )
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "抗拉强度";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、抗拉强度";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    // Elongation samples fail at 23 or below under this standard.
                                    for (int i = 13; i < 19; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (Convert.ToDouble( value[i]) <= 23)
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "伸长率";
                                                    failedGroupCount ++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、伸长率";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    // Bend slots are compared as text, not parsed: any non-empty
                                    // entry other than exactly 合格 after trimming fails the group,
                                    // so this loop never throws.
                                    for (int i = 19; i < 25; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (value[i].Trim() != "合格")
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "弯曲结果";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、弯曲结果";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                   
                                }
                            }
                            catch
                            {
                                return System.DBNull.Value;
                            }
                            #endregion

                            #region GB13013-1991
                            try
                            {
                                // Same four groups and order as the GB/T701-1997 block; yield
                                // still fails at 235 or below, while the tensile limit is 370 and
                                // the elongation limit 25.
                                if (value[0].Trim() == "GB13013-1991")
                                {
                                    for (int i = 1; i < 7; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (Convert.ToDouble(value[i]) <= 235)
                                            {
                                                failedGroups += "屈服点";
                                                failedGroupCount++;
                                                break;
                                            }
                                        }
                                    }
                                    for (int i = 7; i < 13; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (Convert.ToDouble(value[i]) <= 370)
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "抗拉强度";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、抗拉强度";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    for (int i = 13; i < 19; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (Convert.ToDouble(value[i]) <= 25)
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "伸长率";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、伸长率";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    for (int i = 19; i < 25; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (value[i].Trim() != "合格")
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "弯曲结果";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、弯曲结果";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                   
                                }
                            }
                            catch
                            {
                                return System.DBNull.Value;
                            }
                            #endregion

                            #region GB700-1998
                            try
                            {
                                // Here the yield and elongation limits depend on the companion
                                // values in slots 25–30, and tensile strength must fall inside a
                                // band rather than above a floor.
                                if (value[0].Trim() == "GB700-1998")
                                {
                                    for (int i = 1; i < 7; i++)
                                    {
                                        // A yield sample is judged only when both it and its
                                        // companion slot i + 24 hold values; sample 1 pairs with
                                        // slot 25 and sample 6 with slot 30, and a sample with an
                                        // empty companion is skipped.
                                        if (value[i].Trim() != string.Empty && value[i + 24].Trim() != string.Empty)
                                        {
                                            // A companion of 16 or below uses the 235 limit and
                                            // above 16 uses 225, so a reading of 230 fails with
                                            // companion 16 but passes with companion 20.
                                            if (Convert.ToDouble(value[i + 24].Trim()) <= 16)
                                            {
                                                if (Convert.ToDouble(value[i]) <= 235)
                                                {
                                                    failedGroups += "屈服点";
                                                    failedGroupCount++;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                if (Convert.ToDouble(value[i]) <= 225)
                                                {
                                                    failedGroups += "屈服点";
                                                    failedGroupCount++;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    for (int i = 7; i < 13; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            // Tensile readings fail outside 375–460 at either end,
                                            // so 370 and 470 both flag 抗拉强度 while 375 and 460
                                            // pass.
                                            if (Convert.ToDouble(value[i]) < 375 || Convert.ToDouble(value[i]) > 460)
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "抗拉强度";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、抗拉强度";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    for (int i = 13; i < 19; i++)
                                    {
                                        // Elongation sample i pairs with slot i + 12, which is the
                                        // same 25–30 range the yield samples use; sample 13 and
                                        // sample 1 share slot 25.
                                        if (value[i].Trim() != string.Empty && value[i + 12].Trim() != string.Empty)
                                        {
                                            // The cut here is 16 or below versus above 16, as in
                                            // the yield test, so a companion of exactly 16
                                            // selects the 26 limit here and the 235 limit for
                                            // yield; an elongation of 26 then fails,
                                            // while with companion 20 it would pass against the 25
                                            // limit.
                                            if (Convert.ToDouble(value[i + 12].Trim()) <= 16)
                                            {
                                                if (Convert.ToDouble(value[i]) <= 26)
                                                {
                                                    if (failedGroups == string.Empty)
                                                    {
                                                        failedGroups += "伸长率";
                                                        failedGroupCount++;
                                                    }
                                                    else
                                                    {
                                                        failedGroups += "、伸长率";
                                                        failedGroupCount++;
                                                    }
                                                    break;
                                                }
                                                
                                            }
                                            else
                                            {
                                                if (Convert.ToDouble(value[i]) <= 25)
                                                {
                                                    if (failedGroups == string.Empty)
                                                    {
                                                        failedGroups += "伸长率";
                                                        failedGroupCount++;
                                                    }
                                                    else
                                                    {
                                                        failedGroups += "、伸长率";
                                                        failedGroupCount++;
                                                    }
                                                    break;
                                                }
                                               
                                            }
                                        }
                                    }
                                    // Bend results follow the same text rule as in the other
                                    // standards.
                                    for (int i = 19; i < 25; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (value[i].Trim() != "合格")
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "弯曲结果";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、弯曲结果";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    
                                }
                            }
                            catch
                            {
                                return System.DBNull.Value;
                            }
                            #endregion

                            #region GB1499-1998
                            try
                            {
                                // GB1499-1998 uses fixed limits and no companion values: yield
                                // fails at 335 or below, tensile at 490 or below, elongation at 16
                                // or below, and bend on any text other than 合格.
                                if (value[0].Trim() == "GB1499-1998")
                                {
                                    for (int i = 1; i < 7; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (Convert.ToDouble(value[i]) <= 335)
                                            {
                                                failedGroups += "屈服点";
                                                failedGroupCount++;
                                                break;
                                            }
                                        }
                                    }
                                    for (int i = 7; i < 13; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (Convert.ToDouble(value[i]) <= 490 )
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "抗拉强度";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、抗拉强度";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    for (int i = 13; i < 19; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (Convert.ToDouble(value[i]) <= 16)
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "伸长率";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、伸长率";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    for (int i = 19; i < 25; i++)
                                    {
                                        if (value[i].Trim() != string.Empty)
                                        {
                                            if (value[i].Trim() != "合格")
                                            {
                                                if (failedGroups == string.Empty)
                                                {
                                                    failedGroups += "弯曲结果";
                                                    failedGroupCount++;
                                                }
                                                else
                                                {
                                                    failedGroups += "、弯曲结果";
                                                    failedGroupCount++;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                    
                                }
                            }
                            catch
                            {
                                return System.DBNull.Value;
                            }
            #endregion
           

            #region 结果汇总
                            // Only the labels and their count reach this point; the standard name
                            // is trimmed here, unlike in the early-exit sentence.
                            if (failedGroups != string.Empty)
                            {
                                // With two or more labels the sentence says 均不符合. For GB1499-1998,
                                // readings of 330 in slot 1 and 15 in slot 13 give failedGroups 屈服点、伸长率
                                // and failedGroupCount of 2, so the result is
                                // 该批钢筋所检项目屈服点、伸长率均不符合GB1499-1998要求。
                                if (failedGroupCount > 1)
                                {
                                    failedGroups = "该批钢筋所检项目" + failedGroups + "均不符合" + value[0].Trim() + "要求。";
                                    return failedGroups;
                                }
                                else
                                {
                                    failedGroups = "该批钢筋所检项目" + failedGroups + "不符合" + value[0].Trim() + "要求。";
                                    return failedGroups;
                                }
                            }
                            else
                            {
                                // No label means every checked group passed; this also covers an
                                // unrecognised standard name.
                                return "该批钢筋所检项目均符合" + value[0].Trim() + "要求.";
                            }
                            #endregion
            }
            catch (Exception)
            {
                // Reached for a failed CalcReference cast or an error while copying cells; errors
                // inside the standard blocks are caught there and never get this far.
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// AcceptsReference, AcceptsMissingArgument and AcceptsError return true for every index,
        /// so references, missing arguments and error values are all handed to Evaluate; its
        /// CalcReference casts rely on receiving references rather than resolved values.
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
