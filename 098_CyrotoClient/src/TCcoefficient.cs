/*
 * Turns an integer read from one referenced cell into a fixed coefficient from a step table, as
 * the spreadsheet formula TCcoefficient. A blank or "/" cell gives DBNull. So does text that
 * int.Parse rejects, through the catch.
 */
using System;
using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    /// <summary>
    /// 混凝土米堆法的C系数计算公式
    /// </summary>
    public class TCcoefficient : DnsFormular
    {
        public override string Name
        {
            get { return "TCcoefficient"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }

        public override object Evaluate(object[] args)
        {
            try
            {
                int intNum = 0; //输入值
                double returnValue = 0;

                CalcReference calcReference = (CalcReference)args[0];
                if (calcReference.GetValue(calcReference.Row, calcReference.Column) == null
                    || calcReference.GetValue(calcReference.Row, calcReference.Column) == System.DBNull.Value
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == ""
                    || calcReference.GetValue(calcReference.Row, calcReference.Column).ToString().Trim() == "/")
                {
                    return System.DBNull.Value;
                }

                // int.Parse accepts only whole-number text, so a value whose text carries a
                // fractional part, such as "18.5", goes to the catch and yields DBNull.
                intNum = int.Parse(calcReference.GetValue(calcReference.Row, calcReference.Column).ToString());

                // The table covers 15 to 25 in steps that mostly span two integers; for example,
                // 19 gives 0.004 and 24 gives 0.007.
                if (intNum == 15)
                    returnValue = 0.002;
                
                if (intNum == 16 || intNum == 17)
                    returnValue = 0.003;

                if (intNum == 18 || intNum == 19)
                    returnValue = 0.004;

                if (intNum == 20 || intNum == 21)
                    returnValue = 0.005;

                if (intNum == 22 || intNum == 23)
                    returnValue = 0.006;

                if (intNum == 24)
                    returnValue = 0.007;

                if (intNum == 25)
                    returnValue = 0.008;

                // Numbers outside 15 to 25 reach this line with returnValue still 0, so they show
                // 0 rather than DBNull.
                return returnValue;
            }
            catch (Exception ep)
            {
                return System.DBNull.Value;
            }
        }

        /// <summary>
        /// True for the single argument, so it arrives as a CalcReference for the cast above.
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
