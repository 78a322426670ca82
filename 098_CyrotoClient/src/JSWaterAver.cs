/*
 * Checks two water-content readings against an allowed difference and returns their average as
 * text. The three referenced cells hold the soil type and the two readings. The soil type and the
 * size of the readings choose the tolerance; a difference within it yields the average through
 * Modifysor.ModifyNum, and every other case returns 出错. A blank-like cell or an unparsable reading
 * gives DBNull.Value.
 */
using System;
using System.Data;

using FarPoint.CalcEngine;

using Cyroto.Client.CellFormular;
using Cyroto.Common.BizCommon;
namespace Cyroto.Client
{
    /// <summary>
    /// 给自定义函数“JSWaterAver”加的C#代码，按土类校验两次含水率测定的差值并求平均。
    /// </summary>
    public class JSWaterAver : DnsFormular
    {
        public override string Name
        {
            get { return "JSWaterAver"; }
        }

        public override int MinArgs
        {
            get { return 3; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                string strAver = string.Empty;
                string type = string.Empty;
                float oneNum = 0f;
                float twoNum = 0f;
                CalcReference ones = (CalcReference)args[0];
                // A null, DBNull, blank or slash cell in any of the three slots stops evaluation
                // with DBNull.Value before the later slots are read.
                if (ones.GetValue(ones.Row, ones.Column) == null ||
                       ones.GetValue(ones.Row, ones.Column) == DBNull.Value ||
                       ones.GetValue(ones.Row, ones.Column).ToString().Trim() == string.Empty ||
                       ones.GetValue(ones.Row, ones.Column).ToString().Trim() == "/")
                {
                    return DBNull.Value;
                }
                else
                    type = ones.GetValue(ones.Row, ones.Column).ToString();

                ones = (CalcReference)args[1];
                if (ones.GetValue(ones.Row, ones.Column) == null ||
                       ones.GetValue(ones.Row, ones.Column) == DBNull.Value ||
                       ones.GetValue(ones.Row, ones.Column).ToString().Trim() == string.Empty ||
                       ones.GetValue(ones.Row, ones.Column).ToString().Trim() == "/")
                {
                    return DBNull.Value;
                }
                else
                    oneNum = float.Parse(ones.GetValue(ones.Row, ones.Column).ToString());

                ones = (CalcReference)args[2];
                if (ones.GetValue(ones.Row, ones.Column) == null ||
                       ones.GetValue(ones.Row, ones.Column) == DBNull.Value ||
                       ones.GetValue(ones.Row, ones.Column).ToString().Trim() == string.Empty ||
                       ones.GetValue(ones.Row, ones.Column).ToString().Trim() == "/")
                {
                    return DBNull.Value;
                }
                else
                    twoNum = float.Parse(ones.GetValue(ones.Row, ones.Column).ToString());
                // For 细粒土 and 粗粒土 the tolerance is 0.5 when either reading is 10 or less, 1.0 when
                // both exceed 10 and at least one is 40 or less, and 2.0 when both exceed 40, so
                // the smaller reading picks the band. For example, 9.8 and 10.4 land in the 0.5
                // band and differ by 0.6, giving 出错, while 12.3 and 12.9 land in the 1.0 band and
                // pass with an average of 12.6.
                if (type.Trim() == "细粒土" || type.Trim() == "粗粒土")
                {
                    if (oneNum <= 10 || twoNum <= 10)
                    {
                        if (Math.Abs(oneNum - twoNum) <= 0.5)
                        {
                            // The float average is passed with -1 and PrecisionMultiple.One to
                            // Modifysor.ModifyNum, and the string it returns becomes the result.
                            strAver = Modifysor.ModifyNum((oneNum + twoNum) / 2, -1, Modifysor.PrecisionMultiple.One);
                        }
                        else return "出错";
                    }
                    else if (oneNum > 10 && twoNum > 10 && (oneNum <= 40 || twoNum <= 40))
                    {
                        if (Math.Abs(oneNum - twoNum) <= 1.0)
                        {
                            strAver = Modifysor.ModifyNum((oneNum + twoNum) / 2, -1, Modifysor.PrecisionMultiple.One);
                        }
                        else return "出错";
                    }
                    else if (oneNum > 40 && twoNum > 40)
                    {
                        // Readings that reach this branch fail both earlier bands, so both exceed
                        // 40 here; the 出错 after it is reached only by values such as NaN that fail
                        // every comparison.
                        if (Math.Abs(oneNum - twoNum) <= 2.0)
                        {
                            strAver = Modifysor.ModifyNum((oneNum + twoNum) / 2, -1, Modifysor.PrecisionMultiple.One);
                        }
                        else return "出错";
                    }
                    else return "出错";
                }
                else if (type.Trim() == "碎石类土")
                {
                    // For 碎石类土 the tolerance is 1.0 when either reading is 10 or less and 2.0 when
                    // both exceed 10 and one is at most 40; readings both above 40 have no band
                    // and return 出错, as does any soil type other than the three named.
                    if (oneNum <= 10 || twoNum <= 10)
                    {
                        if (Math.Abs(oneNum - twoNum) <= 1.0)
                        {
                            strAver = Modifysor.ModifyNum((oneNum + twoNum) / 2, -1, Modifysor.PrecisionMultiple.One);
                        }
                        else return "出错";
                    }
                    else if (oneNum > 10 && twoNum > 10 && (oneNum <= 40 || twoNum <= 40))
                    {
                        if (Math.Abs(oneNum - twoNum) <= 2.0)
                        {
                            strAver = Modifysor.ModifyNum((oneNum + twoNum) / 2, -1, Modifysor.PrecisionMultiple.One);
                        }
                        else return "出错";
                    }
                    else return "出错";
                }
                else return "出错";


                // Reached only with an average; every rejected pair or unknown soil type has
                // already returned 出错.
                return strAver;
            }
            catch (Exception)
            {
                return DBNull.Value;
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
