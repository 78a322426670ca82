/*
 * Accepts a referenced reading only when it lies within the inclusive range bounded by the second
 * and third arguments, which may come in either order. A reading inside the range is returned as
 * is. Outside it, a message box names the bounds and DBNull.Value is returned. A blank or "/" cell
 * returns DBNull.Value without a message.
 */
using System;
using System.Data;

using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class TowConfine : DnsFormular
    {
        public override string Name
        {
            get
            {
                return "TowConfine";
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
                CalcReference arg1 = (CalcReference)args[0];
                double dblA1 = 0.0;
                if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "" || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "/") { return DBNull.Value; }
                else dblA1 = double.Parse((arg1.GetValue(arg1.Row, arg1.Column)).ToString());
                double A2 = FarPoint.CalcEngine.CalcConvert.ToDouble(args[1]);
                double A3 = FarPoint.CalcEngine.CalcConvert.ToDouble(args[2]);
                double dblResult = 0.0;
                // Taking Max and Min lets the bounds come in either order. Example: bounds 5 and 3
                // with reading 4.2 return 4.2, and readings 3 and 5 are kept because both ends are
                // inclusive, while 5.5 is rejected.
                double dblMax = Math.Max(A2, A3);
                double dblMin = Math.Min(A2, A3);
                if (dblA1 >= dblMin && dblA1 <= dblMax)
                {
                    dblResult = dblA1;
                    return dblResult;
                }
                else
                {
                    // The message shows A2 and A3 in the order they were given, not sorted.
                    System.Windows.Forms.MessageBox.Show("数据应该在" + A2 + "-" + A3 + "之间,超范围无效!");
                    return DBNull.Value;
                }
            }
            catch (Exception e)
            {
                return DBNull.Value;
            }
        }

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
