/*
 * Averages two readings from referenced cells and rounds the mean, as the spreadsheet formula
 * HNLAverage, and refuses pairs whose readings differ by more than 0.5. Evaluate reads both cells
 * and takes a precision and a multiple code from the third and fourth arguments. It returns either
 * 数据出错 or the mean rounded by Modifysor.ModifyNum, both as strings. A blank or "/" input cell, an
 * unknown multiple code or any exception yields DBNull.
 */
using System;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    /// <summary>
    /// 混凝土含水量-油洗法的平均值
    /// </summary>
    public class HNLAverage : DnsFormular
    {
        public override string Name
        {
            get { return "HNLAverage"; }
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
                    // If CalcConvert.ToInt throws on the precision or the multiple argument, the
                    // formula returns DBNull at once.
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
                // The check uses the unrounded readings and is inclusive at 0.5. For example, 4.2
                // and 4.6 differ by about 0.4, so the mean 4.4 goes to ModifyNum, while 4.2 and
                // 4.8 differ by about 0.6 and give 数据出错.
                A = Math.Abs(Num1 - Num2);
                ReturnStr = string.Empty;
                // Multiple code 1 selects One, 2 selects Five and 5 selects Double; the three
                // branches differ only in that mode.
                if (modifyMultiple == 1)
                {
                    if (A > 0.5)
                    {
                        ReturnStr = "数据出错";
                    }
                    else
                    {
                        ReturnStr = Modifysor.ModifyNum((Num1 + Num2) / 2, modifyPrecision, Modifysor.PrecisionMultiple.One);
                    }
                    // Each branch returns directly, so the empty starting value of ReturnStr never
                    // reaches the cell.
                    return ReturnStr;
                }
                else if (modifyMultiple == 2)
                {
                    if (A > 0.5)
                    {
                        ReturnStr = "数据出错";
                    }
                    else
                    {
                        ReturnStr = Modifysor.ModifyNum((Num1 + Num2) / 2, modifyPrecision, Modifysor.PrecisionMultiple.Five);
                    }
                    return ReturnStr;
                }
                else if (modifyMultiple == 5)
                {
                    if (A > 0.5)
                    {
                        ReturnStr = "数据出错";
                    }
                    else
                    {
                        ReturnStr = Modifysor.ModifyNum((Num1 + Num2) / 2, modifyPrecision, Modifysor.PrecisionMultiple.Double);
                    }
                    return ReturnStr;
                }
                else
                {
                    // Any other code, 0 included, gives DBNull even when the readings agree.
                    return System.DBNull.Value;
                }
            }
            catch (Exception ep)
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// True for every index, so the readings reach Evaluate as the references that the casts
        /// above need.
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
