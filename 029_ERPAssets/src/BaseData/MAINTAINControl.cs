/*
 * Reads, deletes and saves asset maintenance records in BIZ_ASS_MAINTAIN by passing SQL text or a
 * DataTable to Cyroto.Services.Agent.CallService on Cyroto.BO.LoginBO.dll. Caller values are
 * spliced into the SQL after Quote doubles their single quotes. Saving goes through a write-only
 * property that hands the table to the service's Update call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using System.IO;															// 处理文件流
using System.Drawing;													// Image类
using System.Runtime.InteropServices;							// DllImport类

namespace ERPAssets.BaseData
{
    class MAINTAINControl
    {
        /// <summary>
        /// These static fields hold one maintenance entry's values and are shared by every caller
        /// in the process.
        /// </summary>
        static public string REASON="";
        static public decimal MONEY=0;
        static public string DATE="";
        static public string CHECK="";
        static public string HANDLE="";
        static public string ASSETSID = "";

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        static private string Quote(string value)
        {
            // A null input becomes an empty string, and a value like O'Brien becomes O''Brien, so
            // the quote cannot end the SQL literal early.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 清除指定资产编号下的维护信息
        /// </summary>
        /// <param name="ASSETSID">资产编号</param>
        static public void DeleteData(string ASSETSID)
        {
            Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", 
                "delete BIZ_ASS_MAINTAIN where ASSETSID='" + Quote(ASSETSID) + "'");
        }

        /// <summary>
        /// 清除指定ID的维护信息
        /// </summary>
        /// <param name="ID">ID</param>
        public void DeleteDataBYID(string ID)
        {
            Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand",
               "delete BIZ_ASS_MAINTAIN where ID='" + Quote(ID) + "'");
        }

        /// <summary>
        /// 根据指定的资产编号来获取维护信息清单
        /// </summary>
        /// <param name="ID">资产编号</param>
        /// <returns>返回对应的维护信息清单表</returns>
        public DataTable GetMAINTAINData(string ID)
        {
            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                "select * from BIZ_ASS_MAINTAIN where ASSETSID='" + Quote(ID) + "' order by ID") as DataSet;
            // A null result, or one that is not a DataSet, gives null, so callers must check
            // before use; otherwise the first table is returned.
            if (ds != null)
                return ds.Tables[0];
            else
                return null;
        }

        /// <summary>
        /// 获取维护信息数据结构
        /// </summary>
        public DataTable GetMAINTAINTable
        {
            get
            {
                // Filtering on id '-1' still returns the table's full column layout, with rows
                // only if a record has that id.
                DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                   "select * from BIZ_ASS_MAINTAIN where id='-1'") as DataSet;
                if (ds != null)
                    return ds.Tables[0];
                else
                    return null;
            }

        }

        /// <summary>
        /// 写入表中多行维护信息
        /// </summary>
        private DataTable InsertMAINTAINTable
        {
            set
            {
                InsertAndUpDataMAINTAIN(value);
            }
        }


        private void InsertAndUpDataMAINTAIN(DataTable dt)
        {
            // The result of Update is discarded, so nothing here reports how many rows changed.
            object o = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
        }

        /// <summary>
        /// 把维护信息的DataTable保存到数据库
        /// </summary>
        /// <param name="dt">维护信息DataTable</param>
        public void MAINTAINSavaData(DataTable dt)
        {
            // Assigning to the write-only property runs its setter, which forwards dt to
            // InsertAndUpDataMAINTAIN.
            InsertMAINTAINTable = dt;
        }
    }
}
