using System;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    /// <summary>
    /// Input handling matches SingleNumModify line for line; only the band check and the
    /// subtraction from 500 differ.
    /// </summary>
    public class KLFXSanshi : DnsFormular
    {

        public override string Name
        {
            get { return "KLFXSanshi"; }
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
                double Num1 = 0; //输入值

                try
                {

                    if (args[0].ToString().Trim() == string.Empty) return System.DBNull.Value;

                    Num1 = CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    try
                    {
                        // If this path throws for any reason, the exception is swallowed and Num1
                        // stays 0. Then 500 - 0 lies outside the allowed band, so the result
                        // becomes 数据出错 rather than DBNull.
                        CalcReference calcReference = (CalcReference)args[0];

                        if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null
                            || calcReference.GetValue(calcReference.Row, calcReference.Column) == System.DBNull.Value
                            || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == string.Empty
                            || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/")
                        {
                            return System.DBNull.Value;
                        }

                        Num1 = Convert.ToDouble(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim());
                    }
                    catch
                    {
                    }
                }
                //取修约格式，精度
                int modifyPrecision = 0;
                try
                {
                    modifyPrecision = CalcConvert.ToInt(args[1]);
                }
                catch (Exception ep)
                {
                    return System.DBNull.Value;
                }
                //取修约倍数

                int modifyMultiple = 0;
                try
                {
                    modifyMultiple = CalcConvert.ToInt(args[2]);
                }
                catch (Exception ep)
                {
                    return System.DBNull.Value;
                }

                string ReturnStr = string.Empty;

                // Codes 1, 2 and 5 select One, Five and Double, and each branch repeats the same
                // band check.
                if (modifyMultiple == 1)
                {
                    // The band is inclusive on both sides, and the rounded difference keeps its
                    // sign. For example, 497.3 gives 2.7 and 503 gives -3, both rounded, while 506
                    // differs by 6 and gives 数据出错.
                    if (Math.Abs(500 - Num1) <= 5)
                    {
                        ReturnStr = Modifysor.ModifyNum(500 - Num1, modifyPrecision, Modifysor.PrecisionMultiple.One);
                    }
                    else
                    {
                        ReturnStr = "数据出错";
                    }
                    return ReturnStr;
                }
                else if (modifyMultiple == 2)
                {

                    if (Math.Abs(500 - Num1) <= 5)
                    {
                        ReturnStr = Modifysor.ModifyNum(500 - Num1, modifyPrecision, Modifysor.PrecisionMultiple.Five);
                    }
                    else
                    {
                        ReturnStr = "数据出错";
                    }
                    return ReturnStr;
                }
                else if (modifyMultiple == 5)
                {
                    if (Math.Abs(500 - Num1) <= 5)
                    {
                        ReturnStr = Modifysor.ModifyNum(500 - Num1, modifyPrecision, Modifysor.PrecisionMultiple.Double);
                    }
                    else
                    {
                        ReturnStr = "数据出错";
                    }
                    return ReturnStr;
                }
                else
                {
                    // An unknown code returns DBNull without any band check, so an out-of-band
                    // value with code 3 shows as empty, not as an error.
                    return System.DBNull.Value;
                }
            }
            catch (Exception ep)
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// True for every index, which lets the first argument arrive as a reference for the
        /// fallback path.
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
