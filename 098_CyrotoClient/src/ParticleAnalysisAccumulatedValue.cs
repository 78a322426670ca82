/*
 * Builds a running total for sieve analysis. The second argument is added to the first, and the
 * sum is passed to Modifysor.ModifyNum with a digit argument and a type code 1, 2 or 5 selecting
 * MultipleOfOne, MultipleTenth or MultipleTen. The first two arguments may be numbers or cells,
 * with blank or "/" marked as -9999. A blank second value gives DBNull. A blank first value lets
 * the second stand alone, so the start of a running total needs no earlier value.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
namespace Cyroto.Client
{
    public class ParticleAnalysisAccumulatedValue : DnsFormular
    {
        public override string Name
        {
            get
            {
                // Name by which formulas call this function.
                return "ParticleAnalysisAccumulatedValue";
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
                // Slot 0 is the value added to and slot 1 the value to add; -9999 in either marks
                // a blank input.
                double[] parCal = new double[2];
                double result = 0;
                CalcReference calcReference;
                for (int i = 0; i < 2; i++)
                {


                    try
                    {
                        // Direct conversion comes first. If CalcConvert throws, the catch reads
                        // the argument as a cell reference.
                        if (args[i] == null || args[i] is CalcMissingArgument || args[i].ToString().Trim() == string.Empty)
                            parCal[i] =-9999;
                        else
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
                                parCal[i] = -9999;
                            }
                            else
                            {
                                // An unconvertible cell gives DBNull through the catch
                                // below.
                                parCal[i] = Convert.ToDouble(
                                      calcReference.GetValue(
                                      calcReference.Row, calcReference.Column).ToString().Trim());
                            }
                        }
                        catch
                        {
                            return DBNull.Value;
                        }
                    }

                }

                int index = 0;
                try
                {
                    // The digit argument and type code must convert to integers, otherwise the
                    // result is DBNull.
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

                string returnData = string.Empty;

                // The value being added is required; without it there is nothing to accumulate.
                if (parCal[1] == -9999)
                    return DBNull.Value;
                // With the first value blank, the second is used alone. Otherwise 12.3 and 8.5,
                // for example, give 20.8 before ModifyNum.
                if( parCal[0] == -9999 )
                {
                    result =  parCal[1] ;
                }
                else
                {
                    result =  parCal[ 1 ] + parCal[ 0 ] ;
                 
                }

                

                // Only the precision multiple passed to ModifyNum changes between the type
                // branches.
                if (Type == 1)
                {
                    returnData = Modifysor.ModifyNum(result, index, Modifysor.PrecisionMultiple.MultipleOfOne);
                    return returnData;
                }
                else if (Type == 2)
                {
                    returnData = Modifysor.ModifyNum(result, index, Modifysor.PrecisionMultiple.MultipleTenth);
                    return returnData;
                }
                else if (Type == 5)
                {
                    returnData = Modifysor.ModifyNum(result, index, Modifysor.PrecisionMultiple.MultipleTen);
                    return returnData;
                }

                // Unknown type codes give DBNull.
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
            // True for every index, so cell arguments reach the CalcReference cast.
            return true;
        }
        //处理缺省参数
        public override bool AcceptsMissingArgument(int i)
        {
            // Missing arguments are allowed and become the -9999 blank marker in Evaluate.
            return true;
        }
        //处理错误指针
        public override bool AcceptsError(int i)
        {
            return true;
        }



    }
}
