/*
 * Carries a target instance id, which is handed to the base class, plus three untyped payloads
 * that travel from host to workflow with NextStepEvent. It is marked serializable because the
 * workflow runtime requires external event arguments to be serializable.
 */
using System;
using System.Workflow.Activities;

namespace Cyroto.Client.WorkFlowRuntime.ExchangeService
{
    [global::System.Serializable]
    public class StepEventArgs : ExternalDataEventArgs
    {
        private object message;
        private object dataForm; 
        private object userResult;
        public object Message
        {
            get { return message; }
            set { message = value; }
        }
        public object DataForm
        {
            get { return dataForm; }
            set { dataForm = value; }
        }
        public object UserResult
        {
            get { return userResult; }
            set { userResult = value; }
        }
        public StepEventArgs(Guid instanceId) : base(instanceId) { }
    }
}
