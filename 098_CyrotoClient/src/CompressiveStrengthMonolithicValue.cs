/*
 * Turns a measured value into a single-specimen result. It divides the value by a factor chosen
 * from the specimen-size text, then passes it to Modifysor.ModifyNum with a digit argument and a
 * precision multiple picked by a type code. The size cell must be filled, and the value may be a
 * number or a cell. The last two arguments must convert to integers. Types 1, 2 and 5 map to
 * MultipleOfOne, MultipleTenth and MultipleTen; any other type, or any failure, gives DBNull.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
namespace Cyroto.Client
{
    public class CompressiveStrengthMonolithicValue : DnsFormular
    {
        public override string Name
        {
            get
            {
                // Name by which formulas call this function.
                return "CompressiveStrengthMonolithicValue";
            }
        }
        public override int MinArgs
        {
            get
            {
                return 4;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 4;
            }
        }
        public override object Evaluate(object[] args)
        {
            try
            {



                // args[0] must be a reference to the size cell. A direct value throws on the cast
                // and ends in DBNull.
                CalcReference calcReference = (CalcReference)args[0];
                string xIndex = string.Empty;



                try
                {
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
                    // The size text is trimmed and later compared exactly, so any other spelling
                    // of the size uses the 22.5 divisor.
                    xIndex = calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString().Trim();
                }
                catch
                {

                }

                double numberi = 0;


                try
                {
                    // An empty value gives DBNull. Otherwise the direct conversion is tried, with
                    // a cell lookup in the catch if it throws.
                    if (args[1].ToString().Trim() == string.Empty)
                        return DBNull.Value;
                    numberi = CalcConvert.ToDouble(args[1]);
                }
                catch
                {
                    try
                    {
                        calcReference = (CalcReference)args[1];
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
                        numberi = Convert.ToDouble(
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
                    // index and Type are required integers. If either cannot be converted, the
                    // result is DBNull rather than a default.
                    index = CalcConvert.ToInt(args[2]);
                }
                catch
                {
                    return DBNull.Value;
                }

                int Type = 0;
                try
                {
                    Type = CalcConvert.ToInt(args[3]);
                }
                catch
                {
                    return DBNull.Value;
                }

                string returnResult = string.Empty;

                // The three type branches differ only in the precision multiple; the divisor
                // choice is the same in each.
                if (Type == 1)
                {
                    // An exact match on the 100×100×100 text, with the multiplication sign,
                    // divides by 10: 350 becomes 35 before ModifyNum. 200×200×200 divides by 40,
                    // and any other size by 22.5: 450 becomes 20.
                    if (xIndex == "100×100×100")
                    {
                        returnResult = Modifysor.ModifyNum(numberi / 10, index, Modifysor.PrecisionMultiple.MultipleOfOne);
                        
                    }
                    else if (xIndex == "200×200×200")
                    {
                        returnResult = Modifysor.ModifyNum(numberi / 40, index, Modifysor.PrecisionMultiple.MultipleOfOne);
                    }
                    else
                    {
                        returnResult = Modifysor.ModifyNum(numberi / 22.5, index, Modifysor.PrecisionMultiple.MultipleOfOne);
                    }

                    return returnResult;
                }
                else if (Type == 2)
                {
                    if (xIndex == "100×100×100")
                    {
                        returnResult = Modifysor.ModifyNum(numberi / 10, index, Modifysor.PrecisionMultiple.MultipleTenth);
                    }
                    else if (xIndex == "200×200×200")
                    {
                        returnResult = Modifysor.ModifyNum(numberi / 40, index, Modifysor.PrecisionMultiple.MultipleTenth);
                    }
                    else
                    {
                        returnResult = Modifysor.ModifyNum(numberi / 22.5, index, Modifysor.PrecisionMultiple.MultipleTenth);
                    }

                    return returnResult;
                }
                else if (Type == 5)
                {
                    if (xIndex == "100×100×100")
                    {
                        returnResult = Modifysor.ModifyNum(numberi / 10, index, Modifysor.PrecisionMultiple.MultipleTen);
                    }
                    else if (xIndex == "200×200×200")
                    {
                        returnResult = Modifysor.ModifyNum(numberi / 40, index, Modifysor.PrecisionMultiple.MultipleTen);
                    }
                    else
                    {
                        returnResult = Modifysor.ModifyNum(numberi / 22.5, index, Modifysor.PrecisionMultiple.MultipleTen);
                    }

                    return returnResult;
                }

                // Type codes other than 1, 2 and 5 give DBNull.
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
            // True for every index, so args[0] arrives as the CalcReference the cast needs.
            return true;
        }
        //处理缺省参数
        public override bool AcceptsMissingArgument(int i)
        {
            // Missing arguments are allowed; the blank checks and integer conversions decide the
            // outcome.
            return true;
        }
        //处理错误指针
        public override bool AcceptsError(int i)
        {
            // Error arguments reach Evaluate, where failed conversions end in DBNull.
            return true;
        }



    }
}
