using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
namespace Cyroto.Client
{
    public class CorrectionMaterialsOnly : DnsFormular
    {
        public override string Name
        {
            get
            {
                return "CorrectionMaterialsOnly";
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
                // args[0] has to be a reference. Anything else throws on the cast, and the outer
                // catch returns DBNull.
                CalcReference calcReference = (CalcReference)args[0];

                string numberiii = string.Empty;
                // The blank check returns DBNull directly. Any exception while reading the cell is
                // swallowed, and evaluation goes on to the second argument.
                try
                {
                    if ( calcReference.GetValue(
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
                    numberiii = calcReference.GetValue(
                        calcReference.Row, calcReference.Column).ToString().Trim();
                }
                catch 
                {

                }
                double numberi = 0;
               

                try
                {
                    // A direct value is tried first, and an empty string gives DBNull. If
                    // CalcConvert throws, the catch treats the argument as a cell reference.
                    if (!(args[1].ToString().Trim() == string.Empty))
                        numberi = CalcConvert.ToDouble(args[1]);
                    else
                        return DBNull.Value;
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
                        // If this conversion fails, the catch below returns DBNull.
                        numberi = Convert.ToDouble(
                              calcReference.GetValue(
                              calcReference.Row, calcReference.Column).ToString().Trim());
                    }
                    catch 
                    {
                        return DBNull.Value;
                    }
                }

                string numberii = numberi.ToString();//修正水灰比
                // double.ToString turns the number into text, so the engine gets a string, not a
                // number.
                return numberii;
            
               
               
               

            }
            catch
            {
                return DBNull.Value;
            }

        }

        //接收引用格式
        public override bool AcceptsReference(int i)
        {
            // True for every index, so args[0] arrives as a CalcReference and the cast above
            // works.
            return true;
        }
        //处理缺省参数
        public override bool AcceptsMissingArgument(int i)
        {
            // Missing arguments are allowed; the empty-string checks turn them into DBNull.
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
