/*
 * Reads and writes asset records in the BIZ_ASS_ASSETS table by sending SQL text or DataTables to
 * Agent.CallService. Callers fill the static fields, then call ASSETSSavaData to add a new row or
 * ASSETSUpData to overwrite the row whose ID equals the static ID. Both paths end in the service's
 * "Update" call. The partial updates (picture, owning department, handling information) each
 * reload the whole row by ID, change a few columns and submit that table back. SqlText.Quote
 * escapes every value placed inside a quoted SQL literal.
 */
using System;
using System.Data;
using Cyroto.Common.Encoder;
using Cyroto.Services;


namespace ERPAssets.BaseData
{
    class ASSETSControl
    {
        #region 属性变量
         /// <summary>
         /// These static fields are shared by every instance and keep their values between calls,
         /// so a save or update writes whatever was last assigned, including values left over from
         /// an earlier record.
         /// </summary>
         public static string  ID = "";
         public static Decimal SERVICEABLELIFE =0;
         public static string  ASSETNAME = "";
         public static Decimal PRICE =0;
         public static string NEWOLDDEGREE ="";
         public static Decimal  AMOUNT =0;
         public static string STANDARD ="";
         public static string  UNIT = "";
         public static string ASSETCODE ="";
         public static Decimal USENUMBEROFYEARS = 0;
        public static Decimal TOTAL = 0;
        public static string NOTE ="";
        /// <summary>
        /// Held as text, where an empty string means no date; the save and update methods turn it
        /// into DBNull.
        /// </summary>
        public static string USEDATE ="";
        public static Decimal USEDNUMBEROFYEARS =0;
         public static string PRODUCTER = "";
         public static string MODELNO = "";
         #endregion

        /// <summary>
        /// The parameter hides the static ID field, so this deletes the row with the ID passed in,
        /// not the one held in ASSETSControl.ID.
        /// </summary>
        public void DeleteData(string ID)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "delete BIZ_ASS_ASSETS where ID='" + SqlText.Quote(ID) + "'");
        }


        /// <summary>
        /// Returns every asset, newest first by SCTS. This list includes ASSETSID, while the
        /// single-record overload below adds the department and handling columns instead.
        /// </summary>
        public DataTable GetASSETSData()
        {
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", "select ID,ASSETSID,ASSETCODE,ASSETNAME,PRODUCTER,MODELNO,STANDARD,AMOUNT,UNIT,PRICE,TOTAL,NEWOLDDEGREE,SERVICEABLELIFE,USEDNUMBEROFYEARS,USENUMBEROFYEARS,USEDATE,NOTE  from BIZ_ASS_ASSETS order by SCTS desc") as DataSet;
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns null when the service gives back no DataSet; otherwise it returns the first
        /// table, which holds zero or one row for a unique ID.
        /// </summary>
        public DataTable GetASSETSData(string ID)
        {
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", "select ID,ASSETCODE,ASSETNAME,PRODUCTER,MODELNO,STANDARD,AMOUNT,UNIT,PRICE,TOTAL,NEWOLDDEGREE,SERVICEABLELIFE,USEDNUMBEROFYEARS,USENUMBEROFYEARS,USEDATE,NOTE,OFDEP,OFDEPNAME,ASSETCODE,PURCHASEDEP,HANDLES,CHECKED,FINANCE  from BIZ_ASS_ASSETS where ID='" + SqlText.Quote(ID) + "'") as DataSet;
            if (ds != null)
            {
                return ds.Tables[0];
            }
            else
                return null;
        }

        /// <summary>
        /// Asks the service for the table's structure, giving an empty table with the right columns
        /// that ASSETSSavaData uses as a template for a new row.
        /// </summary>
        public DataTable GetASSETSTable
        {
            get
            {
                return Agent.CallService("Cyroto.BO.LoginBO.dll", "GetTableStruct", "BIZ_ASS_ASSETS") as DataTable;
            }
        }

        /// <summary>
        /// A write-only property: assigning a table to it sends that table straight to the
        /// service's "Update" call.
        /// </summary>
        public DataTable InsertASSETSTable
        {
            set
            {
                InsertAndUpDataASSETS(value);
            }
        }


        private void InsertAndUpDataASSETS(DataTable dt)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);

        }

        /// <summary>
        /// Builds one row from the static fields in the empty structure table. Because the row is
        /// added with NewRow and Rows.Add, it carries RowState Added when the table goes to
        /// "Update". Columns not set here, such as the department and handler columns, stay null in
        /// the new row.
        /// </summary>
        public void ASSETSSavaData()
        {
            DataTable dt = GetASSETSTable;
            DataRow dr = dt.NewRow();
            dr["ID"] = ASSETSControl.ID;
            dr["SERVICEABLELIFE"] = ASSETSControl.SERVICEABLELIFE;
            dr["NEWOLDDEGREE"] = ASSETSControl.NEWOLDDEGREE;
            dr["ASSETNAME"] = ASSETSControl.ASSETNAME;
            dr["PRICE"] = ASSETSControl.PRICE;
            dr["NEWOLDDEGREE"] = ASSETSControl.NEWOLDDEGREE;
            dr["AMOUNT"] = ASSETSControl.AMOUNT;
            dr["STANDARD"] = ASSETSControl.STANDARD;
            dr["UNIT"] = ASSETSControl.UNIT;
            dr["ASSETCODE"] = ASSETSControl.ASSETCODE;
            dr["USENUMBEROFYEARS"] = ASSETSControl.USENUMBEROFYEARS;
            dr["TOTAL"] = ASSETSControl.TOTAL;
            dr["NOTE"] = ASSETSControl.NOTE;
            // An empty USEDATE is stored as DBNull rather than as an empty string, so the date
            // column gets no value instead of unparseable text.
            if (ASSETSControl.USEDATE != "")
            {
                dr["USEDATE"] = ASSETSControl.USEDATE;
            }
            else
            {
                dr["USEDATE"] = System.DBNull.Value;
            }
            dr["USEDNUMBEROFYEARS"] = ASSETSControl.USEDNUMBEROFYEARS;
            dr["PRODUCTER"] = ASSETSControl.PRODUCTER;
            dr["MODELNO"] = ASSETSControl.MODELNO;
            dt.Rows.Add(dr);
            InsertASSETSTable = dt;

        }

        /// <summary>
        /// Loads the row for the static ID and overwrites it from the static fields. The ID column
        /// itself and the department and handler columns keep their loaded values.
        /// </summary>
        public void ASSETSUpData()
        {
            DataTable dt = GetASSETSData(ASSETSControl.ID);
            // Changes are written only when exactly one row matches. With zero matching rows the
            // method does nothing and reports nothing.
            if (dt.Rows.Count == 1)
            {
                dt.Rows[0]["SERVICEABLELIFE"] = ASSETSControl.SERVICEABLELIFE;
                dt.Rows[0]["NEWOLDDEGREE"] = ASSETSControl.NEWOLDDEGREE;
                dt.Rows[0]["ASSETNAME"] = ASSETSControl.ASSETNAME;
                dt.Rows[0]["PRICE"] = ASSETSControl.PRICE;
                dt.Rows[0]["NEWOLDDEGREE"] = ASSETSControl.NEWOLDDEGREE;
                dt.Rows[0]["AMOUNT"] = ASSETSControl.AMOUNT;
                dt.Rows[0]["STANDARD"] = ASSETSControl.STANDARD;
                dt.Rows[0]["UNIT"] = ASSETSControl.UNIT;
                dt.Rows[0]["ASSETCODE"] = ASSETSControl.ASSETCODE;
                dt.Rows[0]["USENUMBEROFYEARS"] = ASSETSControl.USENUMBEROFYEARS;
                dt.Rows[0]["TOTAL"] = ASSETSControl.TOTAL;
                dt.Rows[0]["NOTE"] = ASSETSControl.NOTE;
                if (ASSETSControl.USEDATE != "")
                {
                    dt.Rows[0]["USEDATE"] = ASSETSControl.USEDATE;
                }
                else
                {
                    dt.Rows[0]["USEDATE"] = System.DBNull.Value;
                }
                dt.Rows[0]["USEDNUMBEROFYEARS"] = ASSETSControl.USEDNUMBEROFYEARS;
                dt.Rows[0]["PRODUCTER"] = ASSETSControl.PRODUCTER;
                dt.Rows[0]["MODELNO"] = ASSETSControl.MODELNO;
                Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);


            }
        }


        /// <summary>
        /// Sets PICTURE to the image encoded as JPEG by Images.SaveImage. A null Img clears PICTURE
        /// to DBNull instead, and if no row has this ID nothing is written.
        /// </summary>
        public void UpdataImage(string ID, System.Drawing.Image Img)
        {
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", "select * from BIZ_ASS_ASSETS where  ID  = '" +
               SqlText.Quote(ID) + "'") as DataSet;
            try
            {
                if (ds != null && ds.Tables[0].Rows.Count > 0 && Img != null)
                {
                    DataTable dt = ds.Tables[0];
                    dt.Rows[0]["PICTURE"] = Images.SaveImage(Img, System.Drawing.Imaging.ImageFormat.Jpeg);
                    Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);

                }
                else if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    dt.Rows[0]["PICTURE"] = System.DBNull.Value;
                    Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
                }
            }
            catch (Exception err)
            {
            }
        }

        /// <summary>
        /// Writes the owning department code and name. The service's "Update" result, converted to
        /// int, must be 1. For example, a result of 0 raises the "写所属部门错误" exception, and the catch
        /// rethrows it with its stack intact.
        /// </summary>
        public void UpdataOPDEP(string ID, string ofdepcode, string ofdepname)
        {
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", "select * from BIZ_ASS_ASSETS where  ID  = '" +
               SqlText.Quote(ID) + "'") as DataSet;
            try
            {
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    dt.Rows[0]["ofdep"] = ofdepcode;
                    dt.Rows[0]["ofdepname"] = ofdepname;
                    if (Convert.ToInt32(Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt)) != 1)
                        throw new Exception("写所属部门错误");

                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the asset code, purchasing department and the handler, checker and finance
        /// fields. As in UpdataOPDEP, any "Update" result other than 1 is raised as an exception
        /// and rethrown. The parameter ASSETCODE hides the static field of the same name.
        /// </summary>
        public void UpdataManagerDep(string ID, string ASSETCODE, string PURCHASEDEP, string HANDLES, string CHECKED, string FINANCE)
        {
            DataSet ds = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", "select * from BIZ_ASS_ASSETS where  ID  = '" +
               SqlText.Quote(ID) + "'") as DataSet;
            try
            {
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    dt.Rows[0]["ASSETCODE"] = ASSETCODE;
                    dt.Rows[0]["PURCHASEDEP"] = PURCHASEDEP;
                    dt.Rows[0]["HANDLES"] = HANDLES;
                    dt.Rows[0]["CHECKED"] = CHECKED;
                    dt.Rows[0]["FINANCE"] = FINANCE;
                    if (Convert.ToInt32(Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt)) != 1)
                        throw new Exception("写经办信息错误");

                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

    }

    /// <summary>
    /// Doubles each single quote so a value stays inside the quoted literal it is placed in; for
    /// example, a'b becomes a''b. A null value becomes an empty string.
    /// </summary>
    internal static class SqlText
    {
        public static string Quote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }


}
