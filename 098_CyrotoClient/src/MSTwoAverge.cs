/*
 * Spreadsheet function MSTwoAverge averages two minute:second readings and returns the result as
 * text, with 分 after the minutes and 秒 after the seconds. Each argument is parsed as a date-time
 * directly or, failing that, through its cell reference, defaulting silently to today at midnight.
 * The parsed value is then turned back into a string, and its last two colon-separated fields are
 * taken as the two numbers to average.
 */
using System;
using System.Data;
using FarPoint.CalcEngine;
using System.Windows.Forms;

namespace Cyroto.Client
{
    public class MSTwoAverge : DnsFormular
    {
        public override string Name
        {
            get { return "MSTwoAverge"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 2; }
        }

        public override object Evaluate(object[] args)
        {

            try
            {
                //定义变量
                DateTime time1 = DateTime.Today;
                FarPoint.CalcEngine.CalcReference refArgs;
                //引用条件

                try
                {
                    time1 = DateTime.Parse(AsMinuteSecond(args[0].ToString()));
                }
                catch
                {
                    try
                    {
                        refArgs = (FarPoint.CalcEngine.CalcReference)args[0];

                        time1 = FarPoint.CalcEngine.CalcConvert.ToDateTime(AsMinuteSecond(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString()));
                    }
                    catch
                    {

                    }
                }

                DateTime time2 = DateTime.Today;
                try
                {
                    time2 = DateTime.Parse(AsMinuteSecond(args[1].ToString()));
                }
                catch
                {
                    try
                    {
                        refArgs = (FarPoint.CalcEngine.CalcReference)args[1];

                        time2 = FarPoint.CalcEngine.CalcConvert.ToDateTime(AsMinuteSecond(((refArgs.GetValue(refArgs.Row, refArgs.Column))).ToString()));
                    }
                    catch
                    {

                    }
                }

                //定义
                string time1Text = time1.ToString();
                // The split relies on the current culture's default DateTime string. With a
                // pattern ending in hours:minutes:seconds, the two fields taken are the minute and
                // second of the parsed time. A trailing AM/PM makes Int32.Parse throw, which the
                // catch turns into DBNull.
                string time2Text = time2.ToString();

                string[] strArr1 = time1Text.Split(':');
                string[] strArr2 = time2Text.Split(':');

                int MinutesAver = 0;
                int SecondAver = 0;
                if (strArr1.Length >= 2 && strArr2.Length >= 2)
                {
                    int one_h = Int32.Parse(strArr1[strArr1.Length - 2]);
                    int one_s = Int32.Parse(strArr1[strArr1.Length - 1]);
                    int two_h = Int32.Parse(strArr2[strArr2.Length - 2]);
                    int two_s = Int32.Parse(strArr2[strArr2.Length - 1]);

                    // Both readings are converted to seconds, summed and halved with integer
                    // division, which drops an odd half second, then split back. For example, 2
                    // min 30 s and 3 min 15 s total 345 s, which halves to 172, so the result is 2
                    // minutes 52 seconds.
                    MinutesAver = ((one_h + two_h) * 60 + one_s + two_s) / 2 / 60;
                    SecondAver = ((one_h + two_h) * 60 + one_s + two_s) / 2 % 60;


                }
                else
                {
                    // If either string has fewer than two fields, a warning box is shown and
                    // DBNull is returned.
                    System.Windows.Forms.MessageBox.Show("数据无效！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return System.DBNull.Value;
                }





                return MinutesAver.ToString() + "分" + SecondAver.ToString() + "秒";
            }
            catch (Exception e)
            {
                return System.DBNull.Value;
            }

        }

        // A reading with only minute:second gets a zero hour field so it is not read as hour:minute.
        private static string AsMinuteSecond(string s)
        {
            return s.Split(':').Length == 2 ? "0:" + s : s;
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
