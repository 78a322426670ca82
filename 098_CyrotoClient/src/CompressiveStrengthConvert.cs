/*
 * Maps a specimen-size text to its size factor and returns it as a string: 200×200×200 gives
 * "1.05", 150×150×150 gives "1" and 100×100×100 gives "0.95". The argument may be given directly
 * or as a cell reference. Blank or "/" gives DBNull, and any other size text gets a fixed message
 * string instead of a factor.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
namespace Cyroto.Client
{
    public class CompressiveStrengthConvert : DnsFormular
    {
        public override string Name
        {
            get
            {
                return "CompressiveStrengthConvert";
            }
        }
        public override int MinArgs
        {
            get
            {
                return 1;
            }
        }

        public override int MaxArgs
        {
            get
            {
                return 1;
            }
        }
        public override object Evaluate(object[] args)
        {
            try
            {



                string result = string.Empty;



                try
                {
                    // A direct value is tried first. If CalcConvert throws, the catch reads the
                    // argument as a cell.
                    if (args[0].ToString().Trim()==string.Empty)
                       return DBNull.Value;
                    result = CalcConvert.ToString(args[0]);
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
                        // If reading the cell throws, the empty catch leaves result empty. That
                        // matches none of the sizes and falls through to the message.
                        result = calcReference.GetValue(
                            calcReference.Row, calcReference.Column).ToString().Trim();
                    }
                    catch 
                    {

                    }
                }

              


                string returnResult = string.Empty;

                // Comparison is exact on the full text with the × sign, so a size written with a
                // letter x does not match.
                if (result == "200×200×200")
                {
                    return "1.05";
                }
                else if (result == "150×150×150")
                {
                    return "1";
                }
                else if (result == "100×100×100")
                {
                    return "0.95";
                }

                
                // Unknown sizes return this text rather than DBNull, so anything reading the
                // result as a number gets a string.
                return "没有这个尺寸";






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
            return true;
        }
        //处理错误指针
        public override bool AcceptsError(int i)
        {
            return true;
        }



    }
}
