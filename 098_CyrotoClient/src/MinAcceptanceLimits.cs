/*
 * Computes a minimum acceptance limit by subtracting a banded deduction from an input value and
 * passing the difference to Modifysor.ModifyNum. The input may be a number or a cell. The second
 * argument is the digit argument, and the third is a type code 1, 2 or 5 that selects
 * MultipleOfOne, MultipleTenth or MultipleTen. Blank input, a code argument that is not an
 * integer, an unknown type code or any exception gives DBNull.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
namespace Cyroto.Client
{
    public class MinAcceptanceLimits : DnsFormular
    {
        public override string Name
        {
            get
            {
                // Name by which formulas call this function.
                return "MinAcceptanceLimits";
            }
        }
        public override int MinArgs
        {
            get
            {
                return 3;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 3;
            }
        }
        public override object Evaluate(object[] args)
        {
            try
            {



                double xIndex = 0 ;



                try
                {
                    // Empty direct input gives DBNull. If CalcConvert throws, the catch reads the
                    // argument as a cell.
                    if (args[0].ToString().Trim() == string.Empty)
                        return DBNull.Value;
                    xIndex = CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    try
                    {
                        CalcReference calcReference = (CalcReference)args[0];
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
                        xIndex = Convert.ToDouble(
                            calcReference.GetValue(
                            calcReference.Row, calcReference.Column).ToString().Trim());
                    }
                    catch 
                    {
                        return DBNull.Value;
                    }
                }

                int index = 0;

                try
                {
                    // Both integer arguments are required; a failed conversion ends in DBNull.
                    index = CalcConvert.ToInt(args[1]);
                }
                catch
                {
                    return DBNull.Value;
                }

                int IndexCom = 0;

                try
                {
                    IndexCom = CalcConvert.ToInt(args[2]);
                }
                catch
                {
                    return DBNull.Value;
                }


                string returnResult = string.Empty;

                double Cal = 0;
                // Bands use inclusive upper bounds. Up to 19 deducts 2.4, above 19 up to 40
                // deducts 3.1, and above 40 deducts 3.9, so 19.5 falls in the middle band.
                if (xIndex <= 19)
                {
                    Cal = 2.4;
                }
                else if (xIndex <= 40)
                {
                    Cal = 3.1;
                }
                else
                {
                    Cal = 3.9;
                }

                // Examples before ModifyNum: 30 gives 30 - 3.1 = 26.9, 19 gives 16.6 and 45 gives
                // 41.1.
                Cal = xIndex - Cal;

                if (IndexCom == 1)
                {
                    returnResult = Modifysor.ModifyNum(Cal, index, Modifysor.PrecisionMultiple.MultipleOfOne);
                    return returnResult;
                }
                else if (IndexCom == 2)
                {
                    returnResult = Modifysor.ModifyNum(Cal, index, Modifysor.PrecisionMultiple.MultipleTenth);
                     return returnResult;
                }
                else if (IndexCom == 5)
                {
                    returnResult = Modifysor.ModifyNum(Cal, index, Modifysor.PrecisionMultiple.MultipleTen);
                      return returnResult;
                }

                // Any other type code gives DBNull.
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
            // True for every index, so a cell argument reaches the CalcReference cast.
            return true;
        }
        //处理缺省参数
        public override bool AcceptsMissingArgument(int i)
        {
            // Missing arguments are allowed; the empty check on the first one turns a missing
            // value into DBNull.
            return true;
        }
        //处理错误指针
        public override bool AcceptsError(int i)
        {
            return true;
        }



    }
}
