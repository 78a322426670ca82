/*
 * Decides whether the daily average temperatures summed over a date range have reached 600. Two
 * date arguments bound the range, the rows are fetched from BIZ_TRIALTEMP through the login
 * service, and the sum selects 到期 or a slash. Any failure along the way yields DBNull.Value.
 */
namespace Cyroto.Client
{
    using FarPoint.CalcEngine;
    using System;
    using System.Data;
    using Cyroto.Client.CellFormular;

    public class SixHundredCompare : DnsFormular
    {
        public override bool AcceptsError(int i)
        {
            return true;
        }

        public override bool AcceptsMissingArgument(int i)
        {
            return true;
        }

        public override bool AcceptsReference(int i)
        {
            return true;
        }

        public override object Evaluate(object[] args)
        {
            object result;
            try
            {
                // Each bound defaults to today. The argument is first converted directly, then
                // read as a cell reference, and if both attempts throw the default stays.
                DateTime time = DateTime.Today;
                try
                {
                    time = CalcConvert.ToDateTime(args[0]);
                }
                catch
                {
                    try
                    {
                        CalcReference reference = (CalcReference)args[0];
                        time = CalcConvert.ToDateTime(reference.GetValue(reference.Row, reference.Column).ToString());
                    }
                    catch
                    {
                    }
                }
                DateTime time2 = DateTime.Today;
                try
                {
                    time2 = CalcConvert.ToDateTime(args[1]);
                }
                catch
                {
                    try
                    {
                        CalcReference reference2 = (CalcReference)args[1];
                        time2 = CalcConvert.ToDateTime(reference2.GetValue(reference2.Row, reference2.Column).ToString());
                    }
                    catch
                    {
                    }
                }
                // Formatting the date and keeping the text before the first space drops the time
                // of day, so both bounds are reparsed as midnight before they are written into the
                // query.
                string str = time.ToString().Trim();
                char[] separator = new char[] { ' ' };
                time = CalcConvert.ToDateTime(str.Split(separator)[0]);
                string s = time2.ToString().Trim();
                separator = new char[] { ' ' };
                time2 = CalcConvert.ToDateTime(s.Split(separator)[0]);
                // Both bounds are inclusive. DISTINCT on date and temperature together means an
                // identical repeated row for a day counts once, while two different temperatures
                // on the same day both count.
                string command = " SELECT DISTINCT TRIALDATE, AVER_TEMPERATURE FROM BIZ_TRIALTEMP WHERE  TRIALDATE >='" + time + "' AND  TRIALDATE <='" + time2 + "' ORDER BY TRIALDATE ";
                DataTable table = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { command }) as DataTable;
                if (table == null)
                {
                    return DBNull.Value;
                }
                double num = 0.0;
                // Sums column 1, AVER_TEMPERATURE, and an empty result sums to 0. For example, 25
                // rows of 24 give 600, which already counts as reached, while 24 rows of 24 give
                // 576 and a slash.
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    num += Convert.ToDouble(table.Rows[i][1]);
                }
                if (num >= 600.0)
                {
                    result = "到期";
                }
                else
                {
                    result = "/";
                }
            }
            catch (Exception)
            {
                result = DBNull.Value;
            }
            return result;
        }

        public override int MaxArgs
        {
            get
            {
                return 2;
            }
        }

        public override int MinArgs
        {
            get
            {
                return 2;
            }
        }

        public override string Name
        {
            get
            {
                return "SixHundredCompare";
            }
        }
    }
}
