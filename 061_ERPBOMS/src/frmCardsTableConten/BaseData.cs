/*
 * Reads and saves rows through a remote service: SelectDAta builds a query on a caller-given
 * table's name column and asks the service for a DataSet, and Save passes a DataTable to the
 * service's Update method.
 */
using System;
using System.Data;

namespace ERPBOMS.frmCardsTableConten
{
    class BaseData
    {
        private string ID = "";
        public  BaseData() { }
        #region 
        /// <summary>
        /// 读取基础信息字段
        /// </summary>
        public virtual DataSet SelectDAta(String TableName, string NameCode)
        {
            ID = NameCode;
            // TableName is inserted as-is; only the name value has its single quotes doubled, and
            // a null name becomes an empty one.
            string sqlGetCDB = "select * from  " + TableName + " where name='" + (NameCode ?? "").Replace("'", "''") + "'";
            //类库
            string strClsName = "Cyroto.BO.LoginBO.dll";
            //方法
            string strMethodName = "GetDataSet";
            //参数
            return Cyroto.Services.Agent.CallService(strClsName, strMethodName, new object[] { sqlGetCDB }) as System.Data.DataSet;
        } 
        #endregion
        private void UpDataTable(DataTable dt)
        {

            //类库
            string strClsName = "Cyroto.BO.LoginBO.dll";
            //方法
            string strMethodName = "Update";
            //参数
            object sbret;
            sbret = Cyroto.Services.Agent.CallService(strClsName, strMethodName, new object[] { dt });
            // Only a reply whose text is exactly 1 counts as success; a null or any other reply
            // throws.
            if (sbret != null && sbret.ToString() == "1")
            {

            }
            else
            {
                throw new InvalidOperationException("Update failed.");
            }
        } 

        #region 保存
        public  virtual void Save(DataTable dt) 
        {
            UpDataTable(dt);
        }
        #endregion
    }
}
