/*
 * Looks up a density for the TC value in one referenced cell. The cell is parsed as a float, and
 * the BIZ_CDR_TC row with a matching TC is fetched through the login service. Its DENSITY is
 * returned as a double, or DBNull.Value when the cell is blank-like or the lookup fails.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Client.CellFormular;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
namespace Cyroto.Client
{
    /// <summary>
    /// 给自定义函数“TCVisDensity”加的C#代码，按TC值查询对应的密度。
    /// </summary>
    public class TCVisDensity : DnsFormular
    {
        public override string Name
        {
            get { return "TCVisDensity"; }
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
                float TC = 0;
                double dDepth = 0;
              
                CalcReference TCValue = (CalcReference)args[0];
                if (TCValue.GetValue(TCValue.Row, TCValue.Column) == null ||
                    TCValue.GetValue(TCValue.Row, TCValue.Column) == DBNull.Value ||
                    TCValue.GetValue(TCValue.Row, TCValue.Column).ToString().Trim() == "" ||
                    TCValue.GetValue(TCValue.Row, TCValue.Column).ToString().Trim() == "/")
                {
                    return DBNull.Value;
                }
                else
                    TC = float.Parse(TCValue.GetValue(TCValue.Row, TCValue.Column).ToString());


                // The float is written back with its own ToString, so the query text can differ
                // from the cell text: a cell holding 1.50 is queried as 1.5.
                string strsql = "SELECT TC, CISCODE, DENSITY  from   BIZ_CDR_TC  WHERE TC = '" + TC.ToString() + "'";

                System.Data.DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strsql }) as System.Data.DataTable;
                if (dt == null) return DBNull.Value;
                // Only the first row is read. When the query returns no rows this throws, and the
                // catch returns DBNull.Value, as it also does for an unparsable cell or a DENSITY
                // that is not a number.
                dDepth = Convert.ToDouble(dt.Rows[0]["DENSITY"].ToString()); ;
                return dDepth;
         
            }
            catch (Exception)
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
