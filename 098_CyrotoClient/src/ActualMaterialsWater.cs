/*
 * Works out actual water as the third value minus the first and, when given, the second, and
 * returns the difference as text. Each of the three arguments may be a number or a cell reference,
 * and a blank or "/" input is marked -9999. The first and third are required, and a blank in
 * either gives DBNull. A blank second value is simply left out: 180, 5 and 200 give "15", and 180,
 * a blank and 200 give "20".
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
namespace Cyroto.Client
{
    public class ActualMaterialsWater : DnsFormular
    {
        public override string Name
        {
            get
            {
                return "ActualMaterialsWater";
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
                double[] parCal = new double[3];
                CalcReference calcReference;
                // All three arguments are read the same way: direct conversion first, then a cell
                // lookup if that throws.
                for (int i = 0; i < 3; i++)
                {


                    try
                    {
                        if (args[i].ToString().Trim() == string.Empty)
                            parCal[i] = -9999;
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
                                // If the cell text cannot be converted, the catch below
                                // returns DBNull instead of using a value.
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





                double result = 0;

                // Without the first or third value there is no base for the difference.
                if (parCal[0] == -9999|| parCal[2] == -9999)
                    return DBNull.Value;

                if (parCal[1] == -9999)
                {
                    result = parCal[2] - parCal[0];
                    // Second value blank: only the first is subtracted, e.g. 200 - 180 gives "20".
                    return result.ToString();
                }



                result = parCal[2] - parCal[0] - parCal[1];


                // Default double-to-string formatting, so the result comes back as a string.
                return result.ToString();

            }
            catch
            {
                return DBNull.Value;
            }

        }

        //接收引用格式
        public override bool AcceptsReference(int i)
        {
            // True for every index, so cell references reach the CalcReference cast in the catch.
            return true;
        }
        //处理缺省参数
        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }
        //处理错误指针
        public override bool AcceptsError(int i)
        {
            return true;
        }



    }
}
