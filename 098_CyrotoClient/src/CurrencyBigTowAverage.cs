/*
 * Averages two test results when they agree within a tolerance and otherwise returns a
 * caller-supplied text. The first three arguments (two results and the tolerance) are required
 * numbers, each given directly or from a cell. The fourth is the fallback text, read the same way
 * but allowed to be blank. The fifth is the digit argument for Modifysor.ModifyNum, and the sixth
 * is a type code 1, 2 or 5 selecting MultipleOfOne, MultipleTenth or MultipleTen. Blank required
 * values, a failed integer conversion or an unknown type code give DBNull.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
namespace Cyroto.Client
{
    public class CurrencyBigTowAverage : DnsFormular
    {
        public override string Name
        {
            get
            {
                // Name by which formulas call this function.
                return "CurrencyBigTowAverage";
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
        public override object Evaluate(object[] args)
        {
            try
            {
                // Slots hold the two results and the largest difference allowed between them.
                double[] parCal = new double[3];
                double mean = 0;
                CalcReference calcReference;
                for (int i = 0; i < 3; i++)
                {


                    try
                    {
                        // Any blank among the first three arguments stops with DBNull. A value
                        // that CalcConvert cannot take is read as a cell in the catch.
                        if (args[i].ToString().Trim() == string.Empty)
                            return DBNull.Value;
                        parCal[i] = CalcConvert.ToDouble(args[i]);
                    }
                    catch
                    {
                        try
                        {
                            calcReference = (CalcReference)args[i];
                            if (calcReference.GetValue(
                            calcReference.Row, calcReference.Column) == null ||
                            calcReference.GetValue(
                            calcReference.Row, calcReference.Column) == DBNull.Value ||
                            calcReference.GetValue(
                            calcReference.Row, calcReference.Column).ToString().Trim() == string.Empty ||
                            calcReference.GetValue(
                            calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                            )
                            {
                                return DBNull.Value;
                            }
                            // If the cell text cannot be converted, the catch returns DBNull.
                            parCal[i] = Convert.ToDouble(
                                  calcReference.GetValue(
                                  calcReference.Row, calcReference.Column).ToString().Trim());
                        }
                        catch
                        {
                            return DBNull.Value;
                        }
                    }

                }



                string returnData = string.Empty;

                try
                {


                    // Blank or "/" fallback text becomes an empty string. A result outside
                    // tolerance then returns empty text rather than DBNull.
                    if (args[3].ToString().Trim() == string.Empty)
                        returnData = string.Empty;
                    else
                        returnData = CalcConvert.ToString(args[3]);
                }
                catch
                {
                    try
                    {
                        calcReference = (CalcReference)args[3];
                        if (calcReference.GetValue(
                        calcReference.Row, calcReference.Column) == null ||
                        calcReference.GetValue(
                        calcReference.Row, calcReference.Column) == DBNull.Value ||
                        calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString().Trim() == string.Empty ||
                        calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                        )
                        {
                            returnData = string.Empty;
                        }
                        else
                        {
                            // Cell text is trimmed here, while the direct path uses the
                            // CalcConvert string as it is.
                            returnData = calcReference.GetValue(
                            calcReference.Row, calcReference.Column).ToString().Trim();
                        }
                    }
                    catch
                    {

                    }
                }

                int index = 0;
                try
                {
                    index = CalcConvert.ToInt(args[4]);
                }
                catch
                {
                    return DBNull.Value;
                }

                int Type = 0;
                try
                {
                    Type = CalcConvert.ToInt(args[5]);
                }
                catch
                {
                    return DBNull.Value;
                }

                string result = string.Empty;

                // The mean is computed from the unrounded inputs, and only the mean goes through
                // ModifyNum.
                mean = (parCal[1] + parCal[0]) / 2;
                double num = Math.Abs(parCal[0] - parCal[1]);
                if (Type == 1)
                {
                    // A difference equal to the tolerance still counts as agreeing. 32.1 and 33.0
                    // with tolerance 1 differ by 0.9 and give 32.55 before ModifyNum, while 30 and
                    // 33 differ by 3 and return the fallback text.
                    if (num > parCal[2])
                    {
                        result = returnData;
                    }
                    else
                    {
                        result = Modifysor.ModifyNum(mean, index, Modifysor.PrecisionMultiple.MultipleOfOne);
                    }
                    return result;
                }
                else if (Type == 2)
                {
                    if (num > parCal[2])
                    {
                        result = returnData;
                    }
                    else
                    {
                        result = Modifysor.ModifyNum(mean, index, Modifysor.PrecisionMultiple.MultipleTenth);
                    }
                    return result;
                }
                else if (Type == 5)
                {
                    if (num > parCal[2])
                    {
                        result = returnData;
                    }
                    else
                    {
                        result = Modifysor.ModifyNum(mean, index, Modifysor.PrecisionMultiple.MultipleTen);
                    }
                    return result;
                }

                // Any other type code gives DBNull, even when the results agree.
                return DBNull.Value;
            }
            catch
            {
                return DBNull.Value;
            }

        }

        //接收引用格式
        public override bool AcceptsReference(int i)
        {
            // True for every index, so cell arguments reach the CalcReference casts.
            return true;
        }
        //处理缺省参数
        public override bool AcceptsMissingArgument(int i)
        {
            // Missing arguments are allowed; the blank checks decide between DBNull and an empty
            // fallback.
            return true;
        }
        //处理错误指针
        public override bool AcceptsError(int i)
        {
            // Error arguments reach Evaluate, where failed conversions end in DBNull or empty text.
            return true;
        }



    }
}
