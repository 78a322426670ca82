/*
 * Averages two readings from referenced cells and rounds the mean, as the spreadsheet formula
 * FaceDensityAverage. Evaluate reads the two cells and takes a precision and a multiple code from
 * the third and fourth arguments. It rejects the pair as 数据无效 when the readings differ by more
 * than 20. The mean is rounded by Modifysor.ModifyNum and returned as a string. A blank or "/"
 * input cell, an unknown multiple code, or any exception gives DBNull.
 */
using System;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    /// <summary>
    /// 混凝土坍落度的平均值
    /// </summary>
    public class FaceDensityAverage : DnsFormular
    {
        public override string Name
        {
            get { return "FaceDensityAverage"; }
        }

        public override int MinArgs
        {
            get { return 4; }
        }

        public override int MaxArgs
        {
            get { return 4; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                double Num1 = 0; //输入值
                double Num2 = 0; //输入值
                int modifyPrecision; 
                int modifyMultiple;
                double A;      //差值
                string ReturnStr;//返回值
                //取输入值1
                CalcReference calcReference = (CalcReference)args[0];
                if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null
                    || calcReference.GetValue(calcReference.Row, calcReference.Column) == System.DBNull.Value
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == string.Empty
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/")
                {
                    return System.DBNull.Value;
                }
                Num1 = Convert.ToDouble(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim());
                //取输入值2
                calcReference = (CalcReference)args[1];
                if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null
                    || calcReference.GetValue(calcReference.Row, calcReference.Column) == System.DBNull.Value
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == string.Empty
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/")
                {
                    return System.DBNull.Value;
                }
                Num2 = Convert.ToDouble(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim());
                //取修约格式，精度
                try
                {
                    // The precision and multiple arguments are not cast to CalcReference but
                    // handed straight to CalcConvert.ToInt, and if that throws the formula gives
                    // DBNull.
                    modifyPrecision = CalcConvert.ToInt(args[2]);
                }
                catch (Exception ep)
                {
                    return System.DBNull.Value;
                }
                //取修约倍数
                try
                {
                    modifyMultiple = CalcConvert.ToInt(args[3]);
                }
                catch (Exception ep)
                {
                    return System.DBNull.Value;
                }
                // The spread check uses the raw readings before any rounding. For example, 180 and
                // 195 differ by 15, so the mean 187.5 goes to ModifyNum, while 180 and 205 differ
                // by 25 and give 数据无效. A difference of exactly 20 still passes.
                A = Math.Abs(Num1 - Num2);
                ReturnStr = string.Empty;
                // Codes map to rounding modes as 1 to One, 2 to Five and 5 to Double; any other
                // code, including 0, returns DBNull.
                if (modifyMultiple == 1)
                {
                    if (A <= 20)
                    {
                        ReturnStr = Modifysor.ModifyNum((Num1 + Num2) / 2, modifyPrecision, Modifysor.PrecisionMultiple.One);
                    }
                    else
                    {
                        ReturnStr = "数据无效"; ;
                    }
                    // Both outcomes in this branch are strings, so the cell receives text even for
                    // a valid mean.
                    return ReturnStr;
                }
                else if (modifyMultiple == 2)
                {
                    if (A <= 20)
                    {
                        ReturnStr = Modifysor.ModifyNum((Num1 + Num2) / 2, modifyPrecision, Modifysor.PrecisionMultiple.Five);
                    }
                    else
                    {
                        ReturnStr = "数据无效"; ;
                    }
                    return ReturnStr;
                }
                else if (modifyMultiple == 5)
                {
                    if (A <= 20)
                    {
                        ReturnStr = Modifysor.ModifyNum((Num1 + Num2) / 2, modifyPrecision, Modifysor.PrecisionMultiple.Double);
                    }
                    else
                    {
                        ReturnStr = "数据无效"; ;
                    }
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
        /// True for every index, so the two readings arrive as references for the casts above.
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
