/*
 * Reads and writes reviewer rows of the BIZ_REPORT_PASS table through Services.Agent.CallService,
 * building each SQL statement as text with every string value passed through SqlText. A WorkInfo
 * holds one row: LoadWorkInfo fills its fields from a user's highest-step row, and SaveWorkInfo
 * and CancelWorkInfo use those fields, set by a load or by the property setters, as the key for
 * their delete and insert. ExistWorkFlow, IsAssessor and IsFinish take their keys as arguments and
 * read no fields, so they work on a fresh instance. Every query matches rows on BizID, ViewID,
 * DataID and InstanceID together.
 */
using System;
using System.Data;
using System.Text;
using Cyroto.Client.NewBizUIS;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;

namespace Cyroto.Norm.UniversalNorm
{
    public class WorkInfo
    {
        private string m_ASSESSOR_TYPEFLAG = null;
        private string m_ASSESSOR_VALUE = null;
        /// <summary>
        /// Stays at DateTime.MinValue until a row is loaded or the property is set, and
        /// SaveWorkInfo writes whatever value is here.
        /// </summary>
        private DateTime m_EXAMINEDATE;
        private bool m_ISEND = false;
        private bool m_ISREAD = false;
        private string m_BIZSTATUS = null;
        private string m_BizID = null;
        private string m_ViewID = null;
        private string m_DataID = null;
        private string m_Name = null;
        private string m_Description = null;
        private string m_InstanceID = null;
        /// <summary>
        /// Starts at 1, so an instance saved without a load and without setting Step is written as
        /// step 1.
        /// </summary>
        private int m_Step = 1;

        public WorkInfo()
        {
            
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null returns null, and StringBuilder appends nothing for null, so the
        /// query then compares against an empty literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 由业务实例化标识、数据实例化标识限制来获取工作流对象
        /// </summary>
        /// <param name="InstanceID"></param>
        /// <param name="BizID"></param>
        /// <param name="ViewID"></param>
        /// <param name="DataID"></param>
        /// <param name="UserName"></param>
        public void LoadWorkInfo(string InstanceID,string BizID,string ViewID,string DataID,string UserName)
        {
           
                // Sorting by Step descending and reading only the first row picks the user's
                // latest step; e.g. rows at steps 1, 2 and 3 load step 3.
                StringBuilder sb = new StringBuilder();
                sb.Append("Select ASSESSOR_TYPEFLAG,ASSESSOR_VALUE,NAME,STEP,DESCRIPTION,EXAMINEDATE,ISEND,ISREAD,BIZSTATUS From BIZ_REPORT_PASS ");
                // '@USER' sits inside quotes, so it is matched as literal text in
                // ASSESSOR_TYPEFLAG, not as a SQL parameter; only entries for one named user
                // qualify.
                sb.Append("Where BizID='"+SqlText(BizID)+"' and ViewID='"+SqlText(ViewID)+"' and DataID='"+SqlText(DataID)+"' and InstanceID='"+SqlText(InstanceID)+"' and ASSESSOR_TYPEFLAG='@USER' and ASSESSOR_VALUE='"+SqlText(UserName)+"' ");
                sb.Append("order by Step desc");
                // The as cast yields null for any result that is not a DataTable, and the check
                // below then leaves the object unchanged.
                DataTable m_Table = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sb.ToString()) as DataTable;
                // With no matching row nothing is assigned, not even the key fields, so a later
                // save or cancel uses whatever values the object already held.
                if (m_Table != null && m_Table.Rows.Count > 0)
                {
                    DataRow m_Row = m_Table.Rows[0];
                    m_ASSESSOR_TYPEFLAG = m_Row["ASSESSOR_TYPEFLAG"].ToString();
                    m_ASSESSOR_VALUE = m_Row["ASSESSOR_VALUE"].ToString();
                    m_EXAMINEDATE = Convert.ToDateTime(m_Row["EXAMINEDATE"]);
                    // Only the text "1" reads as true; 0, empty or anything else gives false,
                    // matching the 1/0 that SaveWorkInfo writes.
                    m_ISEND = (m_Row["ISEND"].ToString() == "1") ? true : false;
                    m_ISREAD = (m_Row["ISREAD"].ToString() == "1") ? true : false;
                    m_BIZSTATUS = m_Row["BIZSTATUS"].ToString();
                    m_BizID = BizID;
                    m_ViewID = ViewID;
                    m_DataID = DataID;
                    m_InstanceID = InstanceID;
                    m_Name = m_Row["Name"].ToString();
                    m_Description = m_Row["DESCRIPTION"].ToString();
                    m_Step = Convert.ToInt32(m_Row["Step"]);
                }

        }



        /// <summary>
        /// Replaces the entry the current fields describe: it first deletes any row with the same
        /// keys, status, step and assessor, then inserts a fresh row with a new GUID as ID. The
        /// delete's result is ignored, and because of it saving twice leaves one row rather than
        /// two. Returns true only when the insert call returns a value that converts to 1.
        /// </summary>
        public bool SaveWorkInfo()
        {
            StringBuilder Sql = new StringBuilder();
            Sql.Append("Delete From BIZ_REPORT_PASS Where BizID='");
            Sql.Append(SqlText(this.BizID));
            Sql.Append("' and ViewID='");
            Sql.Append(SqlText(this.ViewID));
            Sql.Append("' and DataID='");
            Sql.Append(SqlText(this.DataID));
            Sql.Append("' and BizStatus='");
            Sql.Append(SqlText(this.BizStatus));
            Sql.Append("' and InstanceID='");
            Sql.Append(SqlText(this.InstanceID));
            Sql.Append("' and STEP=");
            Sql.Append(this.Step.ToString());
            Sql.Append(" and ASSESSOR_TYPEFLAG='");
            Sql.Append(SqlText(this.Assessor_TypeFlag));
            Sql.Append("' and ASSESSOR_VALUE='");
            Sql.Append(SqlText(this.Assessor_Value));
            Sql.Append("'");
            Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", Sql.ToString());


            Sql = new StringBuilder();
            Sql.Append("Insert into BIZ_REPORT_PASS(ID,INSTANCEID,ASSESSOR_TYPEFLAG,ASSESSOR_VALUE,EXAMINEDATE,BIZID,VIEWID,DATAID,BIZSTATUS,NAME,ISEND,ISREAD,STEP,DESCRIPTION) ");
            Sql.Append("Values('");
            Sql.Append(Guid.NewGuid().ToString());
            Sql.Append("','");
            Sql.Append(SqlText(this.InstanceID));
            Sql.Append("','");
            Sql.Append(SqlText(this.Assessor_TypeFlag));
            Sql.Append("','");
            Sql.Append(SqlText(this.Assessor_Value));
            Sql.Append("','");
            // DateTime.ToString() with no format uses the current culture's date pattern, so the
            // stored text follows the machine's regional settings.
            Sql.Append(this.ExamineDate.ToString());
            Sql.Append("','");
            Sql.Append(SqlText(this.BizID));
            Sql.Append("','");
            Sql.Append(SqlText(this.ViewID));
            Sql.Append("','");
            Sql.Append(SqlText(this.DataID));
            Sql.Append("','");
            Sql.Append(SqlText(this.BizStatus));
            Sql.Append("','");
            Sql.Append(SqlText(this.Name));
            Sql.Append("',");
            // Booleans go in unquoted as 1 or 0, the values LoadWorkInfo and IsFinish compare
            // against.
            Sql.Append((this.IsEnd?1:0).ToString()) ;
            Sql.Append(",");
            Sql.Append((this.IsRead ? 1 : 0).ToString());
            Sql.Append(",");
            Sql.Append(this.Step);
            Sql.Append(",'");
            Sql.Append(SqlText(this.Description));
            Sql.Append("')");

            bool result = false;

            Object obj = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", Sql.ToString());
            if (obj != null)
            {
                // Only exactly 1 counts as success; 0 or 2 both give false. Convert.ToInt32 throws
                // if the returned object cannot be converted.
                if (Convert.ToInt32(obj) == 1)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 删除已经添加的评审人
        /// </summary>
        /// <returns></returns>
        public bool CancelWorkInfo()
        {
            // Unlike the delete in SaveWorkInfo, this one has no BizStatus filter, so it removes
            // the user's entry at this step whatever its status. The fields must already hold the
            // keys, from LoadWorkInfo or the setters.
            StringBuilder Sql = new StringBuilder();
            Sql.Append("Delete From BIZ_REPORT_PASS Where BizID='");
            Sql.Append(SqlText(this.BizID));
            Sql.Append("' and ViewID='");
            Sql.Append(SqlText(this.ViewID));
            Sql.Append("' and DataID='");
            Sql.Append(SqlText(this.DataID));
            Sql.Append("' and InstanceID='");
            Sql.Append(SqlText(this.InstanceID));
            Sql.Append("' and STEP=");
            Sql.Append(this.Step.ToString());
            Sql.Append(" and ASSESSOR_TYPEFLAG='");
            Sql.Append(SqlText(this.Assessor_TypeFlag));
            Sql.Append("' and ASSESSOR_VALUE='");
            Sql.Append(SqlText(this.Assessor_Value));
            Sql.Append("'");
            bool result = false;

            // Success needs a result that converts to exactly 1; a result of 0 or 2 gives false
            // even though the delete was sent.
            Object obj = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", Sql.ToString());
            if (obj != null)
            {
                if (Convert.ToInt32(obj) == 1)
                {
                    result = true;
                }
            }
            return result;
        }


        /// <summary>
        /// 检查是否已经生成工作流
        /// </summary>
        /// <returns></returns>
        public bool ExistWorkFlow(string InstanceID, string BizID, string ViewID, string DataID)
        {
            // True when at least one row for the four keys carries the fixed start status in the
            // query; rows with other statuses are ignored, and a null service result gives false.
            bool result = false;
            StringBuilder Sql = new StringBuilder();
            Sql.Append("select BizID,ViewID,DataID from BIZ_REPORT_PASS where BizID='");
            Sql.Append(SqlText(BizID));
            Sql.Append("' and ViewID='");
            Sql.Append(SqlText(ViewID));
            Sql.Append("' and DataID='");
            Sql.Append(SqlText(DataID));
            Sql.Append("' and InstanceID='");
            Sql.Append(SqlText(InstanceID));
            Sql.Append("' and BIZSTATUS='个人发起'");

            DataTable table = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql.ToString()) as DataTable;
            if (table != null && table.Rows.Count > 0)
            {
                result = true;
            }
            return result;

        }

        /// <summary>
        /// 确定某个用户是否为评审人
        /// </summary>
        /// <param name="InstanceID"></param>
        /// <param name="BizID"></param>
        /// <param name="ViewID"></param>
        /// <param name="DataID"></param>
        /// <param name="UserName"></param>
        /// <returns></returns>
        public bool IsAssessor(string InstanceID, string BizID, string ViewID, string DataID, string UserName)
        {
            // Needs a row for this user, flagged '@USER', whose BIZSTATUS is the fixed completed
            // status in the query; a listed user whose row has any other status yields false.
            bool result = false;
            StringBuilder Sql = new StringBuilder();
            Sql.Append("select BizID,ViewID,DataID from BIZ_REPORT_PASS where BizID='");
            Sql.Append(SqlText(BizID));
            Sql.Append("' and ViewID='");
            Sql.Append(SqlText(ViewID));
            Sql.Append("' and DataID='");
            Sql.Append(SqlText(DataID));
            Sql.Append("' and InstanceID='");
            Sql.Append(SqlText(InstanceID));
            Sql.Append("' and ASSESSOR_TYPEFLAG='@USER'");
            Sql.Append(" and ASSESSOR_VALUE='");
            Sql.Append(SqlText(UserName));
            Sql.Append("' and BIZSTATUS='已完成'");

            DataTable table = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql.ToString()) as DataTable;
            if (table != null && table.Rows.Count > 0)
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// 流程是否结束
        /// </summary>
        /// <param name="InstanceID">业务实例字符串</param>
        /// <param name="BizID">业务标识</param>
        /// <param name="ViewID">视图标识</param>
        /// <param name="DataID">数据标识</param>
        /// <returns></returns>
        public bool IsFinish(string InstanceID, string BizID, string ViewID, string DataID)
        {
            // Reads IsEnd from the first row returned; with no ORDER BY and possibly one row per
            // step, which row that is rests with the database. No rows gives false.
            bool result = false;
            StringBuilder Sql = new StringBuilder();
            Sql.Append("select IsEnd from BIZ_REPORT_PASS where BizID='");
            Sql.Append(SqlText(BizID));
            Sql.Append("' and ViewID='");
            Sql.Append(SqlText(ViewID));
            Sql.Append("' and DataID='");
            Sql.Append(SqlText(DataID));
            Sql.Append("' and InstanceID='");
            Sql.Append(SqlText(InstanceID));
            Sql.Append("'");

            DataTable table = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", Sql.ToString()) as DataTable;
            if (table != null && table.Rows.Count > 0)
            {
                // As in LoadWorkInfo, only the text "1" counts as finished.
                result = (table.Rows[0]["IsEnd"].ToString() == "1" ? true : false);
            }
            return result;
        }

        public string Assessor_TypeFlag
        {
            get { return m_ASSESSOR_TYPEFLAG; }
            set { m_ASSESSOR_TYPEFLAG = value; }
        }

        public string Assessor_Value
        {
            get { return m_ASSESSOR_VALUE; }
            set { m_ASSESSOR_VALUE = value; }
        }

        public DateTime ExamineDate
        {
            get { return m_EXAMINEDATE; }
            set { m_EXAMINEDATE = value; }
        }

        public string BizID
        {
            get { return m_BizID; }
            set { m_BizID = value; }
        }

        public string ViewID
        {
            get { return m_ViewID; }
            set { m_ViewID = value; }
        }

        public string DataID
        {
            get { return m_DataID; }
            set { m_DataID = value; }
        }

        public string BizStatus
        {
            get { return m_BIZSTATUS; }
            set { m_BIZSTATUS = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int Step
        {
            get { return m_Step; }
            set { m_Step = value; }
        }

        public bool IsEnd
        {
            get { return m_ISEND; }
            set { m_ISEND = value; }
        }

        public bool IsRead
        {
            get { return m_ISREAD; }
            set { m_ISREAD = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// InstanceID joins BizID, ViewID and DataID as the key that every query filters on.
        /// </summary>
        public string InstanceID
        {
            get { return m_InstanceID; }
            set { m_InstanceID = value; }
        }
    }

}
