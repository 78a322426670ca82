/*
 * Spreadsheet function lizi counts whole days from a start date in the first argument to an end
 * date in the second, then adds an optional whole-number offset from the third. Each argument is
 * converted directly or, if that throws, read as a cell reference and parsed from its text.
 * Failures are swallowed and leave the defaults in place, so Evaluate always returns an int and
 * never DBNull.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
    public class lizi : DnsFormular
    {
        public lizi()
        { }

        public override string Name
        {
            get { return "lizi"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        public override object Evaluate(object[] args)
        {
            object reslut = System.DBNull.Value;

            DateTime time2 = DateTime.Now;

            try
            {
                time2 = FarPoint.CalcEngine.CalcConvert.ToDateTime(args[0]);
            }
            catch
            {
                try
                {
                    FarPoint.CalcEngine.CalcReference refArgs = (FarPoint.CalcEngine.CalcReference)args[0];
                    time2 = DateTime.Parse(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                }
                catch
                {
                    
                }
                
            }

             // Both dates default to DateTime.Now, so when neither can be read the span is under a
             // day and the result is the offset alone.
             DateTime time3 = DateTime.Now;
             try
             {
                 time3 = FarPoint.CalcEngine.CalcConvert.ToDateTime(args[1]);
             }
             catch
             {
                 try
                 {
                     FarPoint.CalcEngine.CalcReference refArgs = (FarPoint.CalcEngine.CalcReference)args[1];
                     time3 = DateTime.Parse(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                 }
                 catch
                 {

                 }
             }
                      

            // The offset stays 0 when the formula passes only two arguments or when the third
            // cannot be read as an integer.
            int num = 0;
            if (args.Length >= 3)
            {
                try
                {
                    num = FarPoint.CalcEngine.CalcConvert.ToInt(args[2]);
                }
                catch
                {
                    try
                    {
                        FarPoint.CalcEngine.CalcReference refArgs = (FarPoint.CalcEngine.CalcReference)args[2];
                        num = int.Parse(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString());
                    }
                    catch
                    {
                    }
                }
            }

            TimeSpan hourSpan = time3 - time2;

            // Days drops the partial day and truncates toward zero. A span of 2 days 20 hours plus
            // an offset of 1 gives 3, and an end 30 hours before the start gives -1 before the
            // offset.
            int hourDay = hourSpan.Days + num;
            reslut = hourDay;


            return reslut;


        }

        //排除 排除列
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
