using System.Data;
using Cyroto.Services;

namespace ERPBOMS.frmCardsTableConten
{
    /// <summary>
    /// Data service for the grid cards. Subclasses override its members and forward to them.
    /// </summary>
    class BaseData :IDBConten
    {
        #region IDBConten 成员
        /// <summary>
        /// 根据表名及查询条件返回DataSet
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="NameCode">NAME => NAME 名称; CODE => CODE 代号; ALL => 所有</param>
        /// <returns>表里所有的记录集</returns>
        public virtual DataSet SelectDAta(string TableName, string NameCode)
        {
            // The text starts at the column list. The OPERA subquery returns the operation name
            // under the alias OPERID.
            DataSet  ds = (DataSet )Agent.CallService("Cyroto.BO.DLLForERP.dll", "GetData"," distinct GXCH,DEGR,INVN1,INVNAME,"+
                    "(select OPERA.OPERNAME  from OPERA where GXCH.OPERID=OPERA.OPERID) OPERID,GXCH.INVID "+
                    " from GXCH ");
            return ds;
        }


        

        /// <summary>
        /// 存储表中的数据
        /// </summary>
        /// <param name="dt">数据表</param>
        public virtual void Save(DataTable dt)
        {
            // The service result is cast to int, so a non-int result throws InvalidCastException.
            int iret = (int)Agent.CallService("Cyroto.BO.BOBase.dll", "Update", dt);
        }
        #endregion
    }




}
