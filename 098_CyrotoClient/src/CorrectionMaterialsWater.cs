/*
 * Returns the negated sum of two water amounts, each given as a number or as a cell reference.
 * Each blank or "/" input gets its own marker (-9999 for the first, -8888 for the second), so a
 * blank can be told apart from a real 0. If one input is blank, the result is just the other value
 * negated. If both are blank, the result is DBNull. For example, 5 and 3 give -8, and 5 with a
 * blank gives -5.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
namespace Cyroto.Client
{
    public class CorrectionMaterialsWater : DnsFormular
    {
        public override string Name
        {
            get
            {
                // Name by which formulas call this function.
                return "CorrectionMaterialsWater";
            }
        }
        public override int MinArgs
        {
            get
            {
                return 2;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 2;
            }
        }
        public override object Evaluate(object[] args)
        {
            try
            {
                // args[0] may be a CalcReference or a plain value; for a plain value this is null
                // and the direct conversion below is used.
                CalcReference calcReference = args[0] as CalcReference;

                double numberii = 0;


                try
                {
                    // The direct conversion is tried first. If CalcConvert throws, the catch reads
                    // the argument as a cell instead.
                    if (args[0].ToString().Trim() == string.Empty)
                        numberii = -9999;
                    else
                        numberii = CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    try
                    {
                        calcReference = (CalcReference)args[0];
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
                            numberii = -9999;
                        }
                        else
                        {
                            numberii = Convert.ToDouble(
                            calcReference.GetValue(
                            calcReference.Row, calcReference.Column).ToString().Trim());
                        }
                    }
                    catch
                    {
                        return DBNull.Value;
                    }
                }
                double numberi = 0;


                try
                {
                    // Read the same way as the first argument, but with -8888 as the blank marker,
                    // so the checks below can tell which side was blank.
                    if (args[1].ToString().Trim() == string.Empty)
                        numberi = -8888;
                    else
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
                            numberi = -8888;
                        }
                        else
                        {
                            numberi = Convert.ToDouble(
                              calcReference.GetValue(
                              calcReference.Row, calcReference.Column).ToString().Trim());
                        }
                    }
                    catch 
                    {
                        return DBNull.Value;
                    }
                }



                // Both blank: no water correction can be formed.
                if (numberii == -9999 && numberi == -8888)
                {
                    return DBNull.Value;
                }
                else if(numberi == -8888)
                {
                    // Only the first value present: e.g. 5 gives -5.
                    return -numberii;
                }
                else if (numberii == -9999)
                {
                    // Only the second value present: e.g. 3 gives -3.
                    return -numberi;
                }

                // Both present: the sum is negated, e.g. 5 and 3 give -8. The result is returned
                // as a double, not as text.
                return -(numberii + numberi);
            }
            catch
            {
                return DBNull.Value;
            }

        }

        //接收引用格式
        public override bool AcceptsReference(int i)
        {
            // True for every index, so args[0] can be cast to CalcReference.
            return true;
        }
        //处理缺省参数
        public override bool AcceptsMissingArgument(int i)
        {
            // Missing arguments are allowed and become the blank markers above.
            return true;
        }
        //处理错误指针
        public override bool AcceptsError(int i)
        {
            // Error arguments reach Evaluate and end in DBNull through the catch blocks.
            return true;
        }



    }
}
