// Stands in for the outside library System.Workflow.ComponentModel (Windows Workflow Foundation 3):
// activities, their properties, their execution (composites run their children in order; an activity
// that waits returns Executing and is run again when an item for it arrives) and their saving.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[assembly: InternalsVisibleTo("System.Workflow.Runtime")]
[assembly: InternalsVisibleTo("System.Workflow.Activities")]

namespace System.Workflow.ComponentModel
{
    public enum ActivityExecutionStatus { Initialized, Executing, Canceling, Closing, Compensating, Faulting, Closed }

    [Serializable]
    public sealed partial class DependencyProperty
    {
        private DependencyProperty(string name) { Name = name; }
        public string Name { get; private set; }
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            return new DependencyProperty(name);
        }
    }

    /// <summary>What an activity sees while it runs: the services of the runtime running it.</summary>
    public sealed partial class ActivityExecutionContext : IServiceProvider
    {
        private readonly IServiceProvider services;
        internal ActivityExecutionContext(IServiceProvider services) { this.services = services; }
        public object GetService(Type serviceType) { return services == null ? null : services.GetService(serviceType); }
        /// <summary>Runs a child activity; it is Closed when done, Executing while it waits.</summary>
        public ActivityExecutionStatus ExecuteActivity(Activity child) { return child.Run(services); }
    }

    public partial class Activity
    {
        /// <summary>Holds the workflow instance id on the root activity.</summary>
        public static readonly DependencyProperty ActivityContextGuidProperty =
            DependencyProperty.Register("ActivityContextGuid", typeof(Guid), typeof(Activity));

        private Dictionary<string, object> values = new Dictionary<string, object>();

        public Activity() { Name = GetType().Name; }
        public Activity(string name) { Name = name; }

        public string Name { get; set; }
        public CompositeActivity Parent { get; internal set; }
        public ActivityExecutionStatus ExecutionStatus { get; internal set; }

        public object GetValue(DependencyProperty property)
        {
            object v;
            return values.TryGetValue(property.Name, out v) ? v : null;
        }
        public void SetValue(DependencyProperty property, object value) { values[property.Name] = value; }

        /// <summary>The work of the activity; returning Executing means it waits for an item (see OnItem).</summary>
        protected internal virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return ActivityExecutionStatus.Closed;
        }

        /// <summary>Offers a queued item (such as an external event) to a waiting activity; true when it takes it.</summary>
        internal protected virtual bool OnItem(string queueName, object item) { return false; }

        internal ActivityExecutionStatus Run(IServiceProvider services)
        {
            if (ExecutionStatus == ActivityExecutionStatus.Closed) return ActivityExecutionStatus.Closed;
            ExecutionStatus = ActivityExecutionStatus.Executing;
            ActivityExecutionStatus s = Execute(new ActivityExecutionContext(services));
            if (s == ActivityExecutionStatus.Closed) ExecutionStatus = ActivityExecutionStatus.Closed;
            return s;
        }

        /// <summary>Hands the item to the waiting activity in this tree that takes it.</summary>
        internal bool Deliver(string queueName, object item)
        {
            if (ExecutionStatus != ActivityExecutionStatus.Executing) return false;
            if (OnItem(queueName, item)) return true;
            CompositeActivity c = this as CompositeActivity;
            if (c != null) foreach (Activity a in c.Activities) if (a.Deliver(queueName, item)) return true;
            return false;
        }

        /// <summary>Writes the activity tree with all its state (fields of every class in the hierarchy).</summary>
        public void Save(Stream stream)
        {
            Formatter().Serialize(stream, this);
        }

        /// <summary>Reads back a tree written by Save.</summary>
        public static Activity Load(Stream stream, Activity outerActivity)
        {
            Activity a = (Activity)Formatter().Deserialize(stream);
            if (outerActivity is CompositeActivity) a.Parent = (CompositeActivity)outerActivity;
            return a;
        }

        private static BinaryFormatter Formatter()
        {
            return new BinaryFormatter { SurrogateSelector = new ActivitySurrogateSelector() };
        }
    }

    /// <summary>An activity with children, run one after the other.</summary>
    public partial class CompositeActivity : Activity
    {
        private int next;
        public CompositeActivity() { Activities = new ActivityCollection(this); }
        public CompositeActivity(string name) : this() { Name = name; }
        public ActivityCollection Activities { get; private set; }

        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            for (; next < Activities.Count; next++)
                if (executionContext.ExecuteActivity(Activities[next]) != ActivityExecutionStatus.Closed)
                    return ActivityExecutionStatus.Executing;
            return ActivityExecutionStatus.Closed;
        }
    }

    [Serializable]
    public sealed partial class ActivityCollection : List<Activity>
    {
        private readonly CompositeActivity owner;
        internal ActivityCollection(CompositeActivity owner) { this.owner = owner; }
        public new void Add(Activity activity) { activity.Parent = owner; base.Add(activity); }
    }

    /// <summary>Lets any activity class be saved, marked [Serializable] or not, as the workflow runtime does.</summary>
    internal sealed partial class ActivitySurrogateSelector : ISurrogateSelector
    {
        private ISurrogateSelector nextSelector;
        private readonly ActivitySurrogate surrogate = new ActivitySurrogate();
        public void ChainSelector(ISurrogateSelector selector) { nextSelector = selector; }
        public ISurrogateSelector GetNextSelector() { return nextSelector; }
        public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            selector = this;
            if (typeof(Activity).IsAssignableFrom(type)) return surrogate;
            selector = null;
            return null;
        }

        private sealed class ActivitySurrogate : ISerializationSurrogate
        {
            private static IEnumerable<FieldInfo> Fields(Type t)
            {
                for (; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized) yield return f;
            }
            private static string Key(FieldInfo f) { return f.DeclaringType.FullName + "|" + f.Name; }

            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                foreach (FieldInfo f in Fields(obj.GetType())) info.AddValue(Key(f), f.GetValue(obj), f.FieldType);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                foreach (FieldInfo f in Fields(obj.GetType())) f.SetValue(obj, info.GetValue(Key(f), f.FieldType));
                return obj;
            }
        }
    }
}

namespace System.Workflow.ComponentModel.Compiler
{
    /// <summary>A workflow definition could not be read or is not valid.</summary>
    [Serializable]
    public partial class WorkflowValidationFailedException : Exception
    {
        public WorkflowValidationFailedException() { }
        public WorkflowValidationFailedException(string message) : base(message) { }
        public WorkflowValidationFailedException(string message, Exception inner) : base(message, inner) { }
        protected WorkflowValidationFailedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
