/*
 * Manages the SQL Server persistence service of a WorkflowRuntime: it can probe a connection
 * string, build and register the service, remove it, and list the instances the service has
 * stored. Registration and removal keep a fixed guard order: a missing engine throws, a running
 * engine gets a refusal string, and a duplicate gets a notice. Listing reads through the service
 * currently in the engine, so a service must already be registered.
 */
using System;
using System.Collections.Generic;
using System.Workflow.Runtime;
using System.Data;
using System.Data.SqlClient;


using System.Workflow.Runtime.Hosting;

namespace Cyroto.Client.WorkFlowRuntime.PersistenceService.SqlServerPersistenceService
{
    public class SqlWorkflowPersistenceServiceManager
    {

        private WorkflowRuntime engine;
        public SqlWorkflowPersistenceServiceManager(WorkflowRuntime engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// Returns null when no SQL persistence service is registered; only a missing engine
        /// throws.
        /// </summary>
        public SqlWorkflowPersistenceService  GetPersistenceService()
        {
            if (this.engine == null)
            {
                throw new Exception("引擎没有实例化");
            }
            return engine.GetService<SqlWorkflowPersistenceService>();
        }

        public bool IsPersistenceServiceInEngine() 
        {
            SqlWorkflowPersistenceService Service = GetPersistenceService();
            if (Service != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public string AddPersistenceServiceToEngine(string constring)
        {
            try
            {
                // Opening and closing a throwaway connection checks the string before the service
                // is built, so a bad database fails here and not when the runtime starts. Any
                // failure, including a malformed string, is replaced by one generic exception.
                SqlConnection conn = new SqlConnection(constring);
                conn.Open();
                conn.Close();
            }
            catch
            {
                throw new Exception("SqlWorkflowPersistenceService数据库无法连接");
            }

            SqlWorkflowPersistenceService Service = new SqlWorkflowPersistenceService(constring);
            return this.AddPersistenceServiceToEngine(Service);

        }

        public string AddPersistenceServiceToEngine(string constring,bool idelAutoUnload)
        {
            try
            {
                SqlConnection conn = new SqlConnection(constring);
                conn.Open();
                conn.Close();
            }
            catch
            {
                throw new Exception("SqlWorkflowPersistenceService数据库无法连接");
            }
            // Idle unloading is chosen by the caller, the service claims ownership of loaded
            // instances for 10 minutes, and it polls the database every 5 minutes for instances
            // due to load.
            TimeSpan t = new TimeSpan(0, 10, 0);
            TimeSpan t2 = new TimeSpan(0, 5, 0);
            SqlWorkflowPersistenceService Service = new SqlWorkflowPersistenceService(constring,idelAutoUnload,t,t2);
            return this.AddPersistenceServiceToEngine(Service);
        }

        public string AddPersistenceServiceToEngine(SqlWorkflowPersistenceService persistence)
        {
            if (this.engine == null)
            {
                throw new Exception("引擎没有实例化");
            }
            // The runtime accepts service changes only while stopped, so a started engine gets a
            // refusal string instead of an exception.
            if (this.engine.IsStarted)
            {
                return "引擎正在运行，无法向引擎添加SqlWorkflowPersistenceService服务";
            }
            if (persistence == null)
            {
                throw new Exception("SqlWorkflowPersistenceService服务没有实例化");
            }
            // At most one SQL persistence service is kept; a second request returns a notice and
            // leaves the first in place.
            if (IsPersistenceServiceInEngine())
            {
                return "引擎中已经存在SqlWorkflowPersistenceService服务";
            }
            else
            {
                engine.AddService(persistence);
                return "SqlWorkflowPersistenceService服务已成功添加到引擎中";
            }
        }

        public string RemovePersistenceServiceFromEngine()
        {
            if (this.engine == null)
            {
                throw new Exception("引擎没有实例化");
            }
            if (this.engine.IsStarted)
            {
                return "引擎正在运行，无法移除SqlWorkflowPersistenceService服务";
            }
            SqlWorkflowPersistenceService Service = GetPersistenceService();
            if (Service == null)
            {
                return "引擎中不存在SqlWorkflowPersistenceService服务";
            }
            else
            {
                engine.RemoveService(Service);
                return "SqlWorkflowPersistenceService服务已移出";
            }
        }




        /// <summary>
        /// Builds a one-table DataSet whose four columns all hold text; for each stored instance,
        /// the id, blocked flag, status and next timer expiration are written as strings.
        /// </summary>
        public DataSet GetAllWorkflows()
        {
            DataSet d = new DataSet();
            d.Tables.Add(new DataTable());
            d.Tables[0].Columns.Add("WorkflowInstanceId");
            d.Tables[0].Columns.Add("IsBlocked");
            d.Tables[0].Columns.Add("Status");
            d.Tables[0].Columns.Add("NextTimerExpiration");
            SqlWorkflowPersistenceService ps = this.GetPersistenceService();
            // Enumerates the instances stored in the database, not only those loaded in memory.
            System.Collections.IEnumerable Innerlist = ps.GetAllWorkflows();
            foreach (SqlPersistenceWorkflowInstanceDescription desc in Innerlist)
            {
                string suspendstr=desc.SuspendOrTerminateDescription;
                Guid id=desc.WorkflowInstanceId;
                bool isblocked =desc.IsBlocked;
                DateTime nexttimerexprtation=desc.NextTimerExpiration.Value;
                WorkflowStatus wstatus = desc.Status;
                d.Tables[0].Rows.Add(new object[]{id.ToString(),isblocked.ToString(),wstatus.ToString(),nexttimerexprtation.ToString()});
            }
            return d;
        }



    }
}
