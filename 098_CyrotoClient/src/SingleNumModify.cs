/*
 * Rounds a single value with Modifysor.ModifyNum, as the spreadsheet formula SingleNumModify. The
 * first argument may be a plain value or a cell reference: Evaluate tries a direct conversion
 * first and falls back to reading the referenced cell. The second and third arguments give the
 * precision and a multiple code, and the rounded value comes back as a string.
 */
using System;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    /// <summary>
    /// 通用的数据修约公式
    /// </summary>
    public class SingleNumModify : DnsFormular
    {
        public override string Name
        {
            get { return "SingleNumModify"; }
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
                        // A blank or "/" cell returns DBNull. Any exception on this path,
                        // including a failed cast or unparseable text, also returns DBNull.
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
                        return System.DBNull.Value;
                    }
                }               
                //取修约格式，精度
                int modifyPrecision = 0;
                try
                {
                    // Unlike the first argument, the precision and multiple have no fallback: a
                    // conversion failure returns DBNull.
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

                // Code 1 uses One, 2 uses Five and 5 uses Double; any other code returns DBNull
                // without rounding.
                if (modifyMultiple == 1)
                {
                    ReturnStr = Modifysor.ModifyNum(Num1, modifyPrecision, Modifysor.PrecisionMultiple.One);
                    return ReturnStr;
                }
                else if (modifyMultiple == 2)
                {

                    ReturnStr = Modifysor.ModifyNum(Num1, modifyPrecision, Modifysor.PrecisionMultiple.Five);
                    return ReturnStr;
                }
                else if (modifyMultiple == 5)
                {                  
                    ReturnStr = Modifysor.ModifyNum(Num1, modifyPrecision, Modifysor.PrecisionMultiple.Double);
                    return ReturnStr;
                }
                else
                {
                    return System.DBNull.Value;
                }
            }
            catch (Exception ep)
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// True for every index, so the first argument can arrive as a CalcReference for the
        /// fallback cast.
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
