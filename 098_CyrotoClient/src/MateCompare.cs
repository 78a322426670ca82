/*
 * Builds a mix-proportion ratio text from seven cell references. The first cell is the base
 * amount. Each of the other six, when filled, is divided by that base and passed through
 * Modifysor.ModifyNum. Blank or "/" cells become 0 and are left out, and the kept ratios are
 * joined with colons. For example, a base of 350 with cells 700 and 1225 gives ratios of 2 and 3.5
 * before ModifyNum. A blank base, all-zero ratios or any exception gives DBNull instead of text.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
namespace Cyroto.Client
{
    public class MateCompare : DnsFormular
    {
        public override string Name
        {
            get
            {
                // Name by which formulas call this function.
                return "MateCompare";
            }
        }
        public override int MinArgs
        {
            get
            {
                // MinArgs and MaxArgs are both 7, so exactly seven arguments arrive, and Evaluate
                // reads args[0] through args[6] without checking the length.
                return 7;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 7;
            }
        }
        public override object Evaluate(object[] args)
        {
            try
            {
                // Slot 0 holds the base amount. Slots 1 to 6 hold ratios to it, with 0 meaning no
                // value.
                double[] parCal = new double[7];
                string result = "";
                // Every argument is cast to CalcReference, so a direct number passed instead of a
                // cell makes the cast throw, and the outer catch returns DBNull.
                CalcReference calcReference = (CalcReference)args[0];

                // An empty, whitespace or "/" base cell leaves nothing to divide by, so the whole
                // result is DBNull rather than a ratio list.
                if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null ||
                    calcReference.GetValue(calcReference.Row, calcReference.Column) == DBNull.Value ||
                    calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "" ||
                    calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                    )


                {
                    return DBNull.Value;
                }
                // The base is kept unrounded, and every later ratio divides by this exact value.
                parCal[0] = CalcConvert.ToDouble(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());

                calcReference = (CalcReference)args[1];

                if (calcReference.GetValue(
                 calcReference.Row, calcReference.Column) == null ||
                 calcReference.GetValue(
                 calcReference.Row, calcReference.Column) == DBNull.Value ||
                 calcReference.GetValue(
                 calcReference.Row, calcReference.Column).ToString().Trim() == "" ||
                 calcReference.GetValue(
                 calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                 )
                {
                    // A missing component is stored as 0, which the join loop skips, so it leaves
                    // no empty slot between colons.
                    parCal[1] = 0;
                }
                else
                {
                    parCal[1] = CalcConvert.ToDouble(
                        calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString());
                    // The ModifyNum string is converted back to double so the zero test and the
                    // join below work on numbers; e.g. 700 / 350 = 2 before ModifyNum.
                    parCal[1] = CalcConvert.ToDouble(Modifysor.ModifyNum(parCal[1] / parCal[0], -3, Modifysor.PrecisionMultiple.None));
                }


                calcReference = (CalcReference)args[2];


                if (calcReference.GetValue(
                calcReference.Row, calcReference.Column) == null ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column) == DBNull.Value ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column).ToString().Trim() == "" ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                )
                {
                    parCal[2] = 0;
                }
                else
                {
                    parCal[2] = CalcConvert.ToDouble(
                        calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString());

                    parCal[2] = CalcConvert.ToDouble(Modifysor.ModifyNum(parCal[2] / parCal[0], -3, Modifysor.PrecisionMultiple.None));
                }


                calcReference = (CalcReference)args[3];


                if (calcReference.GetValue(
                calcReference.Row, calcReference.Column) == null ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column) == DBNull.Value ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column).ToString().Trim() == "" ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                )
                {
                    parCal[3] = 0;
                }
                else
                {
                    parCal[3] = CalcConvert.ToDouble(
                        calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString());
                    parCal[3] = CalcConvert.ToDouble(Modifysor.ModifyNum(parCal[3] / parCal[0], -3, Modifysor.PrecisionMultiple.None));
                }

                calcReference = (CalcReference)args[4];

                if (calcReference.GetValue(
                calcReference.Row, calcReference.Column) == null ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column) == DBNull.Value ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column).ToString().Trim() == "" ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                )
                {
                    parCal[4] = 0;
                }
                else
                {
                    parCal[4] = CalcConvert.ToDouble(
                               calcReference.GetValue(
                               calcReference.Row, calcReference.Column).ToString());
                    parCal[4] = CalcConvert.ToDouble(Modifysor.ModifyNum(parCal[4] / parCal[0], -3, Modifysor.PrecisionMultiple.None));
                }

                calcReference = (CalcReference)args[5];


                if (calcReference.GetValue(
                calcReference.Row, calcReference.Column) == null ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column) == DBNull.Value ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column).ToString().Trim() == "" ||
                calcReference.GetValue(
                calcReference.Row, calcReference.Column).ToString().Trim() == "/"
                )
                {
                    parCal[5] = 0;
                }
                else
                {
                    parCal[5] = CalcConvert.ToDouble(
                        calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString());

                    parCal[5] = CalcConvert.ToDouble(
                        Modifysor.ModifyNum(parCal[5] / parCal[0], -3, Modifysor.PrecisionMultiple.None));
                }





                calcReference = (CalcReference)args[6];
                if (calcReference.GetValue(
                        calcReference.Row, calcReference.Column) == null ||
                    calcReference.GetValue(
                        calcReference.Row, calcReference.Column) == DBNull.Value ||
                    calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString().Trim() == "" ||
                    calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString().Trim() == "/")
                {
                    parCal[6] = 0;
                }
                else
                {
                    parCal[6] = CalcConvert.ToDouble(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());
                    // This last component uses the precision argument -4, where the five before it
                    // use -3.
                    parCal[6] = CalcConvert.ToDouble(Modifysor.ModifyNum(parCal[6] / parCal[0], -4, Modifysor.PrecisionMultiple.None));
                }



                // When every ratio is 0 there is nothing to join. Substring below would then get a
                // length of -1 and throw, so DBNull is returned first.
                if (parCal[1] == 0 && parCal[2] == 0 && parCal[3] == 0 && parCal[4] == 0 && parCal[5] == 0 && parCal[6]==0)
                    return DBNull.Value;

                // Starting at 1 skips the base. Only non-zero ratios are appended, each followed
                // by a colon, in the default double-to-string format.
                for (int i = 1; i < 7; i++)
                {
                    if (parCal[i] != 0)
                        result += parCal[i] + ":";
                }
                // Drops the trailing colon, e.g. "1:2:3.5:" becomes "1:2:3.5".
                return result.Substring(0, result.Length - 1);



            }
            catch (System.Exception)
            {
                // Any failure, such as a non-reference argument or an unconvertible base, gives
                // DBNull instead of an error value.
                return DBNull.Value;
            }

        }

        //接收引用格式
        public override bool AcceptsReference(int i)
        {
            // True for every index, so Evaluate receives CalcReference objects, which the casts
            // above depend on.
            return true;
        }
        //处理缺省参数
        public override bool AcceptsMissingArgument(int i)
        {
            // Every position may be missing; the blank checks in Evaluate decide what a missing
            // value means.
            return true;
        }
        //处理错误指针
        public override bool AcceptsError(int i)
        {
            // Error values are passed on to Evaluate, where a failed read or conversion is caught
            // and ends in DBNull.
            return true;
        }



    }
}
