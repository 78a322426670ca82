/*
 * Plugs FileOperate into the workflow runtime as its persistence service, with every saved or
 * loaded state keyed by a GUID. Root state is keyed by the activity's ActivityContextGuidProperty
 * value and completed context activities by their scope id, and both are stored in the same
 * folder. The constructor flag alone decides whether idle instances are unloaded, and it applies
 * to every instance.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Hosting;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime.Tracking;
using System.Diagnostics;

namespace Cyroto.Client.WorkFlowRuntime.PersistenceService.FilePersistenceService
{
    public class FilePersistenceService:WorkflowPersistenceService
    {
        /// <summary>
        /// Returned unchanged by UnloadOnIdle; StartWFEngine passes true, so there idle instances
        /// are persisted and unloaded.
        /// </summary>
        private bool unloadOnIdleValue = false;
        public FilePersistenceService(bool unloadOnIdle)
        {
            unloadOnIdleValue = unloadOnIdle;
        }
        protected override void SaveCompletedContextActivity(Activity activity)
        {
            
        }
        protected override Activity LoadCompletedContextActivity(Guid scopeId, Activity outerActivity)
        {
            ArrayList logs = new ArrayList();
            logs.Add("实例:" + scopeId.ToString());
            return FileOperate.Load(scopeId, outerActivity) as Activity;
        }

        protected override Activity LoadWorkflowInstanceState(Guid instanceId)
        {
            ArrayList logs = new ArrayList();
            logs.Add("实例:" + instanceId.ToString());
            // A null outer activity tells Activity.Load that this is a root instance with no
            // enclosing scope.
            return FileOperate.Load(instanceId, null) as Activity;
        }

        protected override void SaveWorkflowInstanceState(Activity rootActivity, bool unlock)
        {
            // The id read here becomes the file name, and LoadWorkflowInstanceState later finds
            // the file by the instance id it is given.
            Guid id = (Guid)rootActivity.GetValue(Activity.ActivityContextGuidProperty);

            ArrayList logs = new ArrayList();
            logs.Add("实例:"+id.ToString());
            logs.Add("unlock:" + unlock.ToString());
            FileOperate.Save(rootActivity, id, unlock);
        }

        protected override void UnlockWorkflowInstanceState(Activity rootActivity)
        {
            Guid id = (Guid)rootActivity.GetValue(Activity.ActivityContextGuidProperty);
            ArrayList logs = new ArrayList();
            logs.Add("被解锁的实例:"+id.ToString());
            FileOperate.Unlock(id);
        }

        protected override bool UnloadOnIdle(Activity rootActivity)
        {
            Guid id = (Guid)rootActivity.GetValue(Activity.ActivityContextGuidProperty);
            ArrayList logs = new ArrayList();
            logs.Add("模式值:" + unloadOnIdleValue.ToString());
            logs.Add("实例:"+id.ToString());
            return unloadOnIdleValue;
        }
    }


}
