/*
 * Reads and writes an asset's change records (BIZ_ASS_CHANGES) through LoginBO, like
 * MAINTAINControl does for maintenance records. Values go to the server as parameters; deletes
 * read the rows, mark them deleted and send the table back through Update.
 */
using System.Data;

namespace ERPAssets.BaseData
{
    class CHANGESControl
    {
        /// <summary>
        /// 按条件查询变动信息
        /// </summary>
        static private DataTable Select(string where, object value)
        {
            DataSet ds = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataSet",
                "select * from BIZ_ASS_CHANGES where " + where + " order by ID", new object[] { value }) as DataSet;
            return ds == null ? null : ds.Tables[0];
        }

        /// <summary>
        /// 删除表中所有行并保存
        /// </summary>
        static private void DeleteRows(DataTable dt)
        {
            if (dt == null)
                return;
            foreach (DataRow row in dt.Rows)
                row.Delete();
            Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
        }

        /// <summary>
        /// 清除指定资产编号下的变动信息
        /// </summary>
        /// <param name="ASSETSID">资产编号</param>
        static public void DeleteData(string ASSETSID)
        {
            DeleteRows(Select("ASSETSID=@p0", ASSETSID));
        }

        /// <summary>
        /// 清除指定ID的变动信息
        /// </summary>
        /// <param name="ID">ID</param>
        public void DeleteDataBYID(string ID)
        {
            DeleteRows(Select("ID=@p0", ID));
        }

        /// <summary>
        /// 根据指定的资产编号来获取变动信息清单
        /// </summary>
        /// <param name="ID">资产编号</param>
        /// <returns>返回对应的变动信息清单表</returns>
        public DataTable GetCHANGESData(string ID)
        {
            return Select("ASSETSID=@p0", ID);
        }

        /// <summary>
        /// 获取变动信息数据结构
        /// </summary>
        public DataTable GetCHANGESTable
        {
            get { return Select("ID=@p0", "-1"); }
        }

        /// <summary>
        /// 把变动信息的DataTable保存到数据库
        /// </summary>
        /// <param name="dt">变动信息DataTable</param>
        public void CHANGESSavaData(DataTable dt)
        {
            Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", dt);
        }
    }
}
