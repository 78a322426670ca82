/*
 * Declares, under the external data exchange attribute, the CompleteNotify method that workflows
 * can call on the host.
 */
using System;
using System.Workflow.Activities;

namespace Cyroto.Client.WorkFlowRuntime.ExchangeService
{
    [ExternalDataExchange]
    public interface IExternalMethod
    {
        string CompleteNotify(Guid guid, string nextUserName, object dataForm, string nextDataFormName, object message);
    }
}
