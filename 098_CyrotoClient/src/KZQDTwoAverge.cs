/*
 * Averages two referenced readings only when they differ by less than 15% of the smaller one. A
 * blank or "/" cell returns DBNull.Value without a message. A difference that is too large shows a
 * warning box and returns DBNull.Value, and any conversion failure is absorbed by the catch, which
 * also returns DBNull.Value.
 */
using System;
using System.Data;

using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class KZQDTwoAverge : DnsFormular
    {
        public override string Name
        {
            get
            {
                return "KZQDTwoAverge";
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
                CalcReference arg1 = (CalcReference)args[0];
                double dblA1 = 0.0;
                if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "" || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "/") { return DBNull.Value; }
                else dblA1 = FarPoint.CalcEngine.CalcConvert.ToDouble((arg1.GetValue(arg1.Row, arg1.Column)).ToString());
                arg1 = (CalcReference)args[1];
                double dblA2 = 0.0;
                if (arg1.GetValue(arg1.Row, arg1.Column) == null || arg1.GetValue(arg1.Row, arg1.Column) == DBNull.Value || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "" || (arg1.GetValue(arg1.Row, arg1.Column)).ToString().Trim() == "/") { return DBNull.Value; }
                else dblA2 = FarPoint.CalcEngine.CalcConvert.ToDouble((arg1.GetValue(arg1.Row, arg1.Column)).ToString());
                double dblResult = 0.0;
                double x1 = Math.Abs(dblA1 - dblA2);
                // The limit is based on the smaller reading, so the test is stricter than one
                // based on the larger reading or on the mean.
                double y1 = Math.Min(dblA1, dblA2) * 0.15;
                // The comparison is strict. Example: 100 and 114 differ by 14, under the limit of
                // 15, giving 107; 100 and 115 differ by exactly 15 and are rejected.
                if (x1 < y1)
                {
                    dblResult = (dblA1 + dblA2) / 2;
                    return dblResult;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("两值平均无效！", "错误提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return DBNull.Value;
                }
            }
            catch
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
