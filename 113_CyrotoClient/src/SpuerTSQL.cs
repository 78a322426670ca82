/*
 * Sheet function STORECOMPUTE calls the GetDataSet service with a name from args[0] and the
 * remaining arguments as parameters. It returns the first cell of the first table as text, or an
 * empty string when the service returns null or the table has no rows.
 */
using System;
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using System.Data;

namespace Cyroto.Client
{
    public class SpuerTSQL : DnsFormular
    {
        public SpuerTSQL()
            : base()
        {
        }
        public override string Name
        {
            get { return "STORECOMPUTE"; }

        }
        public override int MaxArgs
        {
            get
            {
                return 255;
            }
        }

        public override object Evaluate(object[] args)
        {
            string sName = CalcConvert.ToString(args[0]) as string;

            // Parameters keep argument order, and a call with only the name gives an empty
            // parameter array.
            object[] objParams = new object[args.Length - 1];

            for (int i = 1; i < args.Length; i++)
            {
                CalcReference currentref = args[i] as CalcReference;
                // Cell references are replaced by their values and other arguments pass through as
                // given. Example: an empty referenced cell yields null, which becomes DBNull
                // below.
                objParams[i-1] = currentref != null ? currentref.GetValue(currentref.Row, currentref.Column) : args[i];

                if (objParams[i-1] == null)
                {
                    objParams[i-1] = DBNull.Value;
                }
            }
            object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[]{ sName ,objParams});
            // The direct cast throws if the service returns something other than a DataSet, since
            // nothing here catches it.
            DataSet ds = (DataSet)obj;
            object objResult = "";
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    objResult = ds.Tables[0].Rows[0][0].ToString();
                }
            }
            return objResult;
        }
    }
}
