/*
 * Implements CompleteNotify explicitly, so it is reachable only through IExternalMethod, and it
 * always returns an empty string.
 */
using System;
using System.Workflow.Activities;

namespace Cyroto.Client.WorkFlowRuntime.ExchangeService
{
    public class ExternalMethod:IExternalMethod
    {
        public ExternalMethod()
        {

        }

        string IExternalMethod.CompleteNotify(Guid guid, string nextUserName, object dataForm, string nextDataFormName, object message)
        {
            return "";
        }
    }
}
