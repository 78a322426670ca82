using System.Data;

namespace ERPBOMS.frmCardsTableConten
{
    /// <summary>
    /// 生产模块数据服务
    /// </summary>
    class PRODUCTION_Control : BaseData
    {
        #region 继承基类自动生成的代码
        /// <summary>
            /// 根据表名及查询条件返回DataSet
            /// </summary>
            /// <param name="TableName">表名</param>
            /// <param name="NameCode">NAME => SYSTEMNAME 系统名;CODE => SYSTEMID 系统编号;ALL=> 所有</param>
            /// <returns>满足查询条件的结果集</returns>
        public override DataSet SelectDAta(string TableName, string NameCode)
        {
            // Forwards unchanged, so this returns the same query as BaseData.
            return base.SelectDAta(TableName, NameCode);
        }

        /// <summary>
        /// 存储表中的数据
        /// </summary>
        /// <param name="dt">数据表</param>
        public override void Save(DataTable dt)
        {
            // Forwards to BaseData, which sends the table to the LoginBO Update service.
            base.Save(dt);
        }
        #endregion
    }
}
