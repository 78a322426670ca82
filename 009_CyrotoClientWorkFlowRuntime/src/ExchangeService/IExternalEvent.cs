/*
 * Marked for external data exchange, so workflows can wait on NextStepEvent.
 */
using System;
using System.Workflow.Activities;
namespace Cyroto.Client.WorkFlowRuntime.ExchangeService
{
    [ExternalDataExchange]
    public interface IExternalEvent
    {
        event EventHandler<StepEventArgs> NextStepEvent;  
    }
}
