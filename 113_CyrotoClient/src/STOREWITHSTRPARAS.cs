/*
 * Sends a query and a parameter list to the GetDataSet service and puts the first value of the
 * result into the cell. The second argument is a comma-separated string split by
 * Spliter.SplitString. The query text is passed unchanged, with the split values sent as a
 * separate list.
 */
using FarPoint.CalcEngine;
using Cyroto.Common.ContextCache;
using System.Data;
using Cyroto.Common.Encoder;
using System.Windows.Forms;
using Cyroto.Common.Split;
using Cyroto.Services;
using Cyroto.Common.BizCommon;

namespace Cyroto.Client
{
    public class STOREWITHSTRPARAS : DnsFormular
    {
        public STOREWITHSTRPARAS()
        {

        }

        public override string Name
        {
            get { return "STOREWITHSTRPARAS"; }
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
            string sql = CalcConvert.ToString(args[0]);
            //得到传入进来的参数列表
            string strParams = CalcConvert.ToString(args[1]);
            //分割出来
            object[] parmlist = Spliter.SplitString(strParams, ",");
            //得到sql的数据
            object ret = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", sql,parmlist );
            DataSet ds = (DataSet)ret;

            object cellValue = "";
            if (ds != null)
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // A null DataSet or an empty first table leaves the result as an empty string.
                    // Otherwise the first field of the first row is returned as text.
                    cellValue = ds.Tables[0].Rows[0][0].ToString();
                }
            return cellValue;
        }
    }
}
