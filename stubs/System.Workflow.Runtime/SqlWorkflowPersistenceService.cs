// Stands in for the outside library System.Workflow.Runtime (Windows Workflow Foundation 3): the SQL Server
// persistence service, keeping each instance's saved state in the InstanceState table of the given database.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Workflow.ComponentModel;

namespace System.Workflow.Runtime.Hosting
{
    public partial class SqlWorkflowPersistenceService : WorkflowPersistenceService
    {
        private readonly string connectionString;
        private readonly bool unloadOnIdle;

        public SqlWorkflowPersistenceService(string connectionString) : this(connectionString, false, TimeSpan.MaxValue, TimeSpan.Zero) { }
        /// <summary>
        /// instanceOwnershipDuration and loadingInterval are ignored in this stub; in the library
        /// they set how long an instance stays locked to this host and how often instances with
        /// expired timers are polled for loading.
        /// </summary>
        public SqlWorkflowPersistenceService(string connectionString, bool unloadOnIdle, TimeSpan instanceOwnershipDuration, TimeSpan loadingInterval)
        {
            this.connectionString = connectionString;
            this.unloadOnIdle = unloadOnIdle;
        }

        private static Guid Id(Activity a) { return (Guid)a.GetValue(Activity.ActivityContextGuidProperty); }

        private object Exec(string sql, Guid id, byte[] state, bool scalar)
        {
            // This stub creates the InstanceState table on first use, while the library's service
            // needs its schema scripts run on the database beforehand.
            using (SqlConnection cn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(
                "IF OBJECT_ID('InstanceState') IS NULL CREATE TABLE InstanceState(uidInstanceID uniqueidentifier PRIMARY KEY, state image, status int, blocked bit, info nvarchar(max), modified datetime); " + sql, cn))
            {
                cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier).Value = id;
                cmd.Parameters.Add("@state", SqlDbType.Image).Value = (object)state ?? DBNull.Value;
                cn.Open();
                return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
            }
        }

        protected internal override void SaveWorkflowInstanceState(Activity rootActivity, bool unlock)
        {
            Guid id = Id(rootActivity);
            if (rootActivity.ExecutionStatus == ActivityExecutionStatus.Closed)
            {
                Exec("DELETE FROM InstanceState WHERE uidInstanceID=@id", id, null, false);
                return;
            }
            MemoryStream ms = new MemoryStream();
            rootActivity.Save(ms);
            Exec("DELETE FROM InstanceState WHERE uidInstanceID=@id; INSERT INTO InstanceState VALUES(@id, @state, 0, 1, NULL, GETDATE())", id, ms.ToArray(), false);
        }

        protected internal override Activity LoadWorkflowInstanceState(Guid instanceId)
        {
            byte[] state = Exec("SELECT state FROM InstanceState WHERE uidInstanceID=@id", instanceId, null, true) as byte[];
            if (state == null) throw new InvalidOperationException("Workflow " + instanceId + " not found.");
            return Activity.Load(new MemoryStream(state), null);
        }

        /// <summary>Every instance saved in the database.</summary>
        public System.Collections.Generic.IEnumerable<SqlPersistenceWorkflowInstanceDescription> GetAllWorkflows()
        {
            var list = new System.Collections.Generic.List<SqlPersistenceWorkflowInstanceDescription>();
            using (SqlConnection cn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand("IF OBJECT_ID('InstanceState') IS NOT NULL SELECT uidInstanceID, status, blocked, info, modified FROM InstanceState", cn))
            {
                cn.Open();
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        list.Add(new SqlPersistenceWorkflowInstanceDescription(r.GetGuid(0), (WorkflowStatus)r.GetInt32(1), r.GetBoolean(2),
                            r.IsDBNull(3) ? "" : r.GetString(3), new System.Data.SqlTypes.SqlDateTime(r.GetDateTime(4))));
            }
            return list;
        }

        /// <summary>
        /// Empty in this stub; the library's service releases this host's lock on the instance
        /// here.
        /// </summary>
        protected internal override void UnlockWorkflowInstanceState(Activity rootActivity) { }
        protected internal override void SaveCompletedContextActivity(Activity activity) { }
        protected internal override Activity LoadCompletedContextActivity(Guid scopeId, Activity outerActivity) { return LoadWorkflowInstanceState(scopeId); }
        protected internal override bool UnloadOnIdle(Activity activity) { return unloadOnIdle; }
    }
}

namespace System.Workflow.Runtime
{
    public enum WorkflowStatus { Running, Completed, Suspended, Terminated, Created }
}

namespace System.Workflow.Runtime.Hosting
{
    /// <summary>One saved instance as listed by SqlWorkflowPersistenceService.GetAllWorkflows.</summary>
    public partial class SqlPersistenceWorkflowInstanceDescription
    {
        internal SqlPersistenceWorkflowInstanceDescription(Guid id, WorkflowStatus status, bool blocked, string info, System.Data.SqlTypes.SqlDateTime next)
        { WorkflowInstanceId = id; Status = status; IsBlocked = blocked; SuspendOrTerminateDescription = info; NextTimerExpiration = next; }
        public Guid WorkflowInstanceId { get; private set; }
        public WorkflowStatus Status { get; private set; }
        public bool IsBlocked { get; private set; }
        public string SuspendOrTerminateDescription { get; private set; }
        public System.Data.SqlTypes.SqlDateTime NextTimerExpiration { get; private set; }
    }
}
