/*
 * Manages two kinds of child record tied to an asset by ASSETSID: attachment rows in
 * BIZ_ASS_ATTACHMENT and amortization rows in BIZ_ASS_AMORTIZES. Both classes work the same way.
 * They read an asset's rows ordered by ID, get an empty template table by querying id '-1', delete
 * rows by asset or by row ID, and save a table the caller has edited through the service's
 * "Update" call. Values are escaped with SqlText.Quote from the assets file.
 */
using System.Data;
using System.Windows.Forms;
using Cyroto.Services;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using System.Drawing.Imaging;
using Cyroto.Common.Encoder;


namespace ERPAssets.BaseData
{
    internal class ATTACHMENTControl
    {
        #region 附属信息方法
        /// <summary>
        /// A static method, callable without an instance, that removes every attachment row for the
        /// given asset.
        /// </summary>
        public static void DeleteData(string ASSETSID)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "delete BIZ_ASS_ATTACHMENT where ASSETSID='" + SqlText.Quote(ASSETSID) + "'");
        }

        public void DeleteDataBYID(string ID)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "delete BIZ_ASS_ATTACHMENT where ID='" + SqlText.Quote(ID) + "'");
        }

        public DataTable GetATTACHMENTData(string ID)
        {
            // The parameter is an asset ID matched against ASSETSID, not an attachment ID. It
            // returns null when the service gives back no DataSet.
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", "select * from BIZ_ASS_ATTACHMENT where ASSETSID='" + SqlText.Quote(ID) + "' order by ID") as DataSet;
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
                return null;
        }

        public DataTable GetATTACHMENTTable
        {
            get
            {
                // Querying id '-1' returns the table's columns plus any rows with that id. When
                // there are none, the result is an empty template that callers fill with new rows.
                DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", "select * from BIZ_ASS_ATTACHMENT where id='-1'") as DataSet;
                return ds.Tables[0];
            }
        }

        private DataTable InsertATTACHMENTTable
        {
            set
            {
                InsertAndUpDataATTACHMENT(value);
            }
        }


        private void InsertAndUpDataATTACHMENT(DataTable dt)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);

        }

        /// <summary>
        /// The caller's table, with its added, changed or deleted rows, goes through the private
        /// setter to the "Update" call.
        /// </summary>
        public void ATTACHMENTSavaData(DataTable dt)
        {
            InsertATTACHMENTTable = dt;
        }
        #endregion

        #region 属性变量
        public static string ASSETSID = "";
        public static string UNITPRICE = "";
        public static string QUANTITY = "";
        public static string TOTALPRICE = "";
        public static string UNIT = "";
        public static string NAME = "";
        public static string NOTE = "";
        #endregion
    } 

    internal class AmortizesCalculation
    {
        #region 属性变量
        public static string ASSETSID = "";
        public static string StarTime = "";
        public static string EndTime = "";
        public static string AmortizesType = "";
        public static string Newdegree = "";
        public static decimal AmortizesAmount =0;
        #endregion

        /// <summary>
        /// Removes every amortization row for the given asset. Being static, it needs no instance.
        /// </summary>
        public static void DeleteData(string ASSETSID)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "delete BIZ_ASS_AMORTIZES where ASSETSID='" + SqlText.Quote(ASSETSID) + "'");
        }

        public void DeleteDataBYID(string ID)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "delete BIZ_ASS_AMORTIZES where ID='" + SqlText.Quote(ID) + "'");
        }

        public DataTable GetAMORTIZESTable
        {
            get
            {
                DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", "select * from BIZ_ASS_AMORTIZES where id='-1'") as DataSet;
                return ds.Tables[0];
            }
        }

        public DataTable GetAMORTIZESData(string ID)
        {
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", "select * from BIZ_ASS_AMORTIZES where ASSETSID='" + SqlText.Quote(ID) + "' order by ID") as DataSet;
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
                return null;
        }

        /// <summary>
        /// Sends the caller's edited amortization table to the service's "Update" call, which works
        /// from the rows' states.
        /// </summary>
        public void UpDataAmortizes(DataTable dt)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
        }
    }

}
