// Stands in for the outside library System.Workflow.Activities (Windows Workflow Foundation 3): the external
// data exchange (service objects whose [ExternalDataExchange] interfaces raise events into workflow
// instances) and the basic activities a workflow is made of.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

namespace System.Workflow.Activities
{
    /// <summary>Marks an interface whose events are delivered to workflows.</summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed partial class ExternalDataExchangeAttribute : Attribute { }

    /// <summary>Arguments of an event raised into a workflow; InstanceId names the instance.</summary>
    [Serializable]
    public partial class ExternalDataEventArgs : EventArgs
    {
        public ExternalDataEventArgs(Guid instanceId) { InstanceId = instanceId; }
        public Guid InstanceId { get; set; }
    }

    /// <summary>Holds service objects; each event of their [ExternalDataExchange] interfaces is passed to the
    /// workflow instance named by the event's InstanceId (to its HandleExternalEventActivity for that event).</summary>
    public partial class ExternalDataExchangeService : WorkflowRuntimeService
    {
        private readonly List<object> objects = new List<object>();
        private readonly List<KeyValuePair<object, KeyValuePair<EventInfo, Delegate>>> hooks = new List<KeyValuePair<object, KeyValuePair<EventInfo, Delegate>>>();

        public virtual void AddService(object service)
        {
            if (service == null) throw new ArgumentNullException("service");
            if (objects.Contains(service)) throw new InvalidOperationException("Service already added.");
            objects.Add(service);
            foreach (Type itf in service.GetType().GetInterfaces())
            {
                if (itf.GetCustomAttributes(typeof(ExternalDataExchangeAttribute), false).Length == 0) continue;
                foreach (EventInfo ev in itf.GetEvents())
                {
                    Delegate d = Delegate.CreateDelegate(ev.EventHandlerType, new Sink(this, HandleExternalEventActivity.QueueName(itf, ev.Name)), typeof(Sink).GetMethod("Handle"));
                    ev.AddEventHandler(service, d);
                    hooks.Add(new KeyValuePair<object, KeyValuePair<EventInfo, Delegate>>(service, new KeyValuePair<EventInfo, Delegate>(ev, d)));
                }
            }
        }

        public virtual void RemoveService(object service)
        {
            if (!objects.Remove(service)) throw new InvalidOperationException("Service not added.");
            foreach (KeyValuePair<object, KeyValuePair<EventInfo, Delegate>> h in hooks.ToArray())
                if (h.Key == service) { h.Value.Key.RemoveEventHandler(service, h.Value.Value); hooks.Remove(h); }
        }

        /// <summary>The added object of (or implementing) the given type, or null.</summary>
        public virtual object GetService(Type serviceType)
        {
            foreach (object o in objects) if (serviceType.IsInstanceOfType(o)) return o;
            return null;
        }

        private void Raise(string queueName, ExternalDataEventArgs e)
        {
            if (Runtime == null) throw new InvalidOperationException("The service is not in a workflow runtime.");
            Runtime.EnqueueItem(e.InstanceId, queueName, e);
        }

        private sealed class Sink
        {
            private readonly ExternalDataExchangeService owner;
            private readonly string queueName;
            public Sink(ExternalDataExchangeService owner, string queueName) { this.owner = owner; this.queueName = queueName; }
            public void Handle(object sender, ExternalDataEventArgs e) { owner.Raise(queueName, e); }
        }
    }

    /// <summary>Root of a workflow whose activities run one after the other.</summary>
    public partial class SequentialWorkflowActivity : CompositeActivity
    {
        public SequentialWorkflowActivity() { }
        public SequentialWorkflowActivity(string name) : base(name) { }
    }

    public partial class SequenceActivity : CompositeActivity
    {
        public SequenceActivity() { }
        public SequenceActivity(string name) : base(name) { }
    }

    /// <summary>Runs its ExecuteCode handlers.</summary>
    public partial class CodeActivity : Activity
    {
        public CodeActivity() { }
        public CodeActivity(string name) : base(name) { }
        public event EventHandler ExecuteCode;
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (ExecuteCode != null) ExecuteCode(this, EventArgs.Empty);
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>Waits for one event (EventName of InterfaceType) to be raised for its instance, then raises Invoked.</summary>
    public partial class HandleExternalEventActivity : Activity
    {
        private ExternalDataEventArgs received;
        public HandleExternalEventActivity() { }
        public HandleExternalEventActivity(string name) : base(name) { }

        public Type InterfaceType { get; set; }
        public string EventName { get; set; }
        public event EventHandler<ExternalDataEventArgs> Invoked;

        internal static string QueueName(Type itf, string eventName) { return itf.FullName + "." + eventName; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            if (received == null) return ActivityExecutionStatus.Executing;
            if (Invoked != null) Invoked(this, received);
            return ActivityExecutionStatus.Closed;
        }

        protected internal override bool OnItem(string queueName, object item)
        {
            if (received != null || InterfaceType == null || queueName != QueueName(InterfaceType, EventName)) return false;
            received = item as ExternalDataEventArgs;
            return received != null;
        }
    }
}
