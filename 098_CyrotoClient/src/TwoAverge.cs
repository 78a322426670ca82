/*
 * Averages two readings when their difference is within a tolerance chosen by their size. The
 * first two arguments may be plain values or cell references. The third argument is the tolerance
 * used when both readings are 5.0 or less, and the fourth is used otherwise. A difference within
 * tolerance returns the midpoint; a larger one shows a warning box and returns DBNull.Value.
 */
using System;
using System.Data;

using FarPoint.CalcEngine;

namespace Cyroto.Client
{
    public class TwoAverge : DnsFormular
    {
        public override string Name
        {
            get
            {
                return "TwoAverge";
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
                double binput = 0.0;
                try
                {
                    // The argument is first converted as a plain value; if that throws, it is read
                    // as a CalcReference cell and parsed. If both attempts fail, the reading stays
                    // 0.0 without any message.
                    binput = FarPoint.CalcEngine.CalcConvert.ToDouble(args[0]);
                }
                catch
                {
                    try
                    {
                        CalcReference a = (CalcReference)args[0];
                        binput = double.Parse(a.GetValue(a.Row, a.Column).ToString());
                    }
                    catch
                    { }

                }
                double blimit = 0.0;
                try
                {
                    blimit = FarPoint.CalcEngine.CalcConvert.ToDouble(args[1]);
                }
                catch
                {
                    try
                    {
                        CalcReference a = (CalcReference)args[1];
                        blimit = double.Parse(a.GetValue(a.Row, a.Column).ToString());
                    }
                    catch
                    { }

                }

                // The two tolerances are converted directly; a failure here is not caught locally
                // and reaches the outer catch, which returns DBNull.Value.
                double AON1 = FarPoint.CalcEngine.CalcConvert.ToDouble(args[2]);
                double BON2 = FarPoint.CalcEngine.CalcConvert.ToDouble(args[3]);

                double xresult = 0.0;

                // Example with tolerances 0.2 and 0.5: readings 4.8 and 5.1 are not both at or
                // below 5.0, so 0.5 applies; their difference of 0.3 passes and the result is
                // 4.95. Readings 4.8 and 4.9 use 0.2 and give 4.85.
                if (binput <= 5.0 && blimit <= 5.0)
                {
                    if (Math.Abs(binput - blimit) <= AON1)
                    {
                        xresult = (binput + blimit) / 2.0;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("数据无效！", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return DBNull.Value;

                    }
                }
                else
                {
                    if (Math.Abs(binput - blimit) <= BON2)
                    {
                        xresult = (binput + blimit) / 2.0;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("数据无效！", "警告", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return DBNull.Value;
                    }
                }

                return xresult;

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
