/*
 * Raises NextStepEvent for the workflow instance whose id arrives as text, packing the caller's
 * result, form data and message into StepEventArgs, whose instance id tells the exchange service
 * which instance gets the event. Any exception from parsing the id or raising the event comes back
 * as its message instead of being thrown.
 */
using System;
using System.Workflow.Activities;

namespace Cyroto.Client.WorkFlowRuntime.ExchangeService
{
    public class ExternalEvent:IExternalEvent
    {

        public event EventHandler<StepEventArgs> NextStepEvent;
        public string NextStep(string gid,object userResult,object dataForm,object message)
        {
            try
            {
                Guid guid = new Guid(gid);
                StepEventArgs e = new StepEventArgs(guid);
                e.DataForm = dataForm;
                e.Message = message;
                e.UserResult = userResult;
                NextStepEvent(null, e);
                return "完成";
            }catch(Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
