// Stands in for the outside library System.Workflow.Runtime (Windows Workflow Foundation 3): the runtime
// that holds services, creates workflow instances (from a class or from XOML), runs them, hands them
// queued items such as external events, and unloads/loads them through the persistence service.
// Instances run on the calling thread.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime.Hosting;
using System.Xml;

namespace System.Workflow.Runtime
{
    /// <summary>Base of every service added to a runtime.</summary>
    public abstract partial class WorkflowRuntimeService
    {
        protected WorkflowRuntime Runtime { get; private set; }
        internal void SetRuntime(WorkflowRuntime runtime) { Runtime = runtime; }
        protected internal virtual void Start() { }
        protected internal virtual void Stop() { }
    }

    public partial class WorkflowRuntime : IServiceProvider
    {
        private readonly List<object> services = new List<object>();
        private readonly Dictionary<Guid, WorkflowInstance> loaded = new Dictionary<Guid, WorkflowInstance>();

        public WorkflowRuntime() { Name = "WorkflowRuntime"; }

        public string Name { get; set; }
        public bool IsStarted { get; private set; }

        public void AddService(object service)
        {
            if (service == null) throw new ArgumentNullException("service");
            if (services.Contains(service)) throw new InvalidOperationException("Service already added.");
            services.Add(service);
            WorkflowRuntimeService s = service as WorkflowRuntimeService;
            if (s != null) { s.SetRuntime(this); if (IsStarted) s.Start(); }
        }

        public void RemoveService(object service)
        {
            if (!services.Remove(service)) throw new InvalidOperationException("Service not added.");
            WorkflowRuntimeService s = service as WorkflowRuntimeService;
            if (s != null) { if (IsStarted) s.Stop(); s.SetRuntime(null); }
        }

        public object GetService(Type serviceType)
        {
            foreach (object s in services) if (serviceType.IsInstanceOfType(s)) return s;
            return null;
        }
        public T GetService<T>() { return (T)GetService(typeof(T)); }
        public ReadOnlyCollection<T> GetAllServices<T>()
        {
            List<T> l = new List<T>();
            foreach (object s in services) if (s is T) l.Add((T)s);
            return l.AsReadOnly();
        }

        public void StartRuntime()
        {
            if (IsStarted) return;
            IsStarted = true;
            foreach (WorkflowRuntimeService s in GetAllServices<WorkflowRuntimeService>()) s.Start();
        }

        /// <summary>Unloads every loaded instance (saving it where a persistence service exists) and stops the services.</summary>
        public void StopRuntime()
        {
            if (!IsStarted) return;
            foreach (WorkflowInstance i in new List<WorkflowInstance>(loaded.Values))
                if (Persistence != null) i.Unload(); else loaded.Remove(i.InstanceId);
            foreach (WorkflowRuntimeService s in GetAllServices<WorkflowRuntimeService>()) s.Stop();
            IsStarted = false;
        }

        public WorkflowInstance CreateWorkflow(Type workflowType) { return CreateWorkflow(workflowType, null); }

        /// <summary>Makes an instance of the workflow class, setting its public properties from the named values.</summary>
        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
        {
            if (workflowType == null || !typeof(Activity).IsAssignableFrom(workflowType))
                throw new ArgumentException("Not an activity type.", "workflowType");
            Activity root = (Activity)Activator.CreateInstance(workflowType);
            if (namedArgumentValues != null)
                foreach (KeyValuePair<string, object> kv in namedArgumentValues)
                {
                    PropertyInfo p = workflowType.GetProperty(kv.Key);
                    if (p == null || !p.CanWrite) throw new ArgumentException("No settable property " + kv.Key, "namedArgumentValues");
                    p.SetValue(root, kv.Value, null);
                }
            return Add(root);
        }

        /// <summary>Makes an instance from a XOML definition.</summary>
        public WorkflowInstance CreateWorkflow(XmlReader workflowDefinitionReader)
        {
            Activity root;
            try { root = XomlReader.Read(workflowDefinitionReader); }
            catch (Exception ex) { throw new WorkflowValidationFailedException("Invalid workflow definition: " + ex.Message, ex); }
            return Add(root);
        }

        private WorkflowInstance Add(Activity root)
        {
            if (!IsStarted) StartRuntime();
            Guid id = Guid.NewGuid();
            root.SetValue(Activity.ActivityContextGuidProperty, id);
            WorkflowInstance i = new WorkflowInstance(this, id, root);
            loaded[id] = i;
            return i;
        }

        /// <summary>The loaded instance, else one the persistence service can load.</summary>
        public WorkflowInstance GetWorkflow(Guid instanceId)
        {
            WorkflowInstance i;
            if (loaded.TryGetValue(instanceId, out i)) return i;
            if (Persistence == null) throw new InvalidOperationException("Workflow " + instanceId + " is not loaded.");
            i = new WorkflowInstance(this, instanceId, null);
            i.Load();
            return i;
        }

        public ReadOnlyCollection<WorkflowInstance> GetLoadedWorkflows()
        {
            return new List<WorkflowInstance>(loaded.Values).AsReadOnly();
        }

        internal WorkflowPersistenceService Persistence { get { return GetService<WorkflowPersistenceService>(); } }
        internal void SetLoaded(WorkflowInstance i, bool isLoaded) { if (isLoaded) loaded[i.InstanceId] = i; else loaded.Remove(i.InstanceId); }

        /// <summary>Hands an item (an external event's arguments) to the waiting activity of an instance and runs it on.</summary>
        public void EnqueueItem(Guid instanceId, IComparable queueName, object item)
        {
            GetWorkflow(instanceId).EnqueueItem(queueName, item, null, null);
        }
    }

    public sealed partial class WorkflowInstance
    {
        private readonly WorkflowRuntime runtime;
        private Activity root;
        private bool started, suspended;
        private readonly Queue<KeyValuePair<string, object>> pending = new Queue<KeyValuePair<string, object>>();

        internal WorkflowInstance(WorkflowRuntime runtime, Guid id, Activity root) { this.runtime = runtime; InstanceId = id; this.root = root; started = root == null; }

        public Guid InstanceId { get; private set; }
        public WorkflowRuntime WorkflowRuntime { get { return runtime; } }

        /// <summary>Runs the workflow until it finishes or waits.</summary>
        public void Start()
        {
            if (started) throw new InvalidOperationException("Workflow already started.");
            started = true;
            RunOn();
        }

        public void EnqueueItem(IComparable queueName, object item, object pendingWork, object workItem)
        {
            pending.Enqueue(new KeyValuePair<string, object>(Convert.ToString(queueName), item));
            RunOn();
        }

        private void RunOn()
        {
            if (!started || suspended) return;
            Load();
            if (root.ExecutionStatus == ActivityExecutionStatus.Initialized || pending.Count == 0)
                if (Step()) return;
            while (pending.Count > 0 && !suspended)
            {
                KeyValuePair<string, object> kv = pending.Dequeue();
                if (!root.Deliver(kv.Key, kv.Value)) throw new InvalidOperationException("Workflow " + InstanceId + " is not waiting for " + kv.Key + ".");
                if (Step()) return;
            }
            WorkflowPersistenceService p = runtime.Persistence;
            if (p != null && root != null && p.UnloadOnIdle(root)) Unload();
        }

        /// <summary>Runs the tree; true when it closed (the instance is then saved and dropped).</summary>
        private bool Step()
        {
            if (root.Run(runtime) != ActivityExecutionStatus.Closed) return false;
            WorkflowPersistenceService p = runtime.Persistence;
            if (p != null) p.SaveWorkflowInstanceState(root, true);
            runtime.SetLoaded(this, false);
            return true;
        }

        /// <summary>
        /// This stub ignores the error text and raises no WorkflowSuspended event, unlike the
        /// library; items enqueued meanwhile wait in the queue until Resume.
        /// </summary>
        public void Suspend(string error) { suspended = true; }
        public void Resume() { suspended = false; RunOn(); }

        /// <summary>Drops the in-memory state; the last saved state is used from then on.</summary>
        public void Abort() { root = null; pending.Clear(); runtime.SetLoaded(this, false); }

        /// <summary>
        /// This stub only drops the in-memory instance and raises no WorkflowTerminated event, so
        /// any state the persistence service saved can still be loaded by GetWorkflow; in the
        /// library a terminated instance is finished for good.
        /// </summary>
        public void Terminate(string error) { pending.Clear(); root = null; runtime.SetLoaded(this, false); }

        /// <summary>Brings the instance back from the persistence service when it is not in memory.</summary>
        public void Load()
        {
            if (root != null) { runtime.SetLoaded(this, true); return; }
            WorkflowPersistenceService p = runtime.Persistence;
            if (p == null) throw new InvalidOperationException("No persistence service.");
            root = p.LoadWorkflowInstanceState(InstanceId);
            if (root == null) throw new InvalidOperationException("Workflow " + InstanceId + " not found.");
            runtime.SetLoaded(this, true);
        }

        /// <summary>Saves the instance through the persistence service and takes it out of memory.</summary>
        public void Unload()
        {
            WorkflowPersistenceService p = runtime.Persistence;
            if (p == null) throw new InvalidOperationException("No persistence service.");
            if (root == null) return;
            p.SaveWorkflowInstanceState(root, true);
            root = null;
            runtime.SetLoaded(this, false);
        }

        /// <summary>
        /// This stub unloads whenever a persistence service exists and the instance is in memory,
        /// while the library's TryUnload unloads only an idle or suspended instance and otherwise
        /// returns false.
        /// </summary>
        public bool TryUnload()
        {
            if (runtime.Persistence == null || root == null) return false;
            Unload();
            return true;
        }
    }

    /// <summary>Reads a XOML workflow: each element is an activity (its type from the element's XML namespace),
    /// attributes set its properties (x:Name its name), child elements become its children.</summary>
    internal static partial class XomlReader
    {
        private const string WorkflowNs = "http://schemas.microsoft.com/winfx/2006/xaml/workflow";
        private const string XamlNs = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static Activity Read(XmlReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);
            return Build(doc.DocumentElement);
        }

        private static Activity Build(XmlElement e)
        {
            Type t = Resolve(e);
            if (t == null || !typeof(Activity).IsAssignableFrom(t)) throw new WorkflowValidationFailedException("Unknown activity " + e.Name);
            Activity a = (Activity)Activator.CreateInstance(t);
            foreach (XmlAttribute at in e.Attributes)
            {
                if (at.Prefix == "xmlns" || at.Name == "xmlns") continue;
                if (at.NamespaceURI == XamlNs) { if (at.LocalName == "Name") a.Name = at.Value; continue; }
                PropertyInfo p = t.GetProperty(at.LocalName);
                if (p == null || !p.CanWrite) throw new WorkflowValidationFailedException("Unknown property " + at.LocalName + " on " + t.Name);
                p.SetValue(a, p.PropertyType == typeof(Type) ? Type.GetType(at.Value, true)
                    : p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, at.Value)
                    : Convert.ChangeType(at.Value, p.PropertyType), null);
            }
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement c = n as XmlElement;
                if (c == null) continue;
                CompositeActivity ca = a as CompositeActivity;
                if (ca == null) throw new WorkflowValidationFailedException(t.Name + " cannot hold " + c.Name);
                ca.Activities.Add(Build(c));
            }
            return a;
        }

        private static Type Resolve(XmlElement e)
        {
            string ns = e.NamespaceURI;
            if (ns == WorkflowNs) return Type.GetType("System.Workflow.Activities." + e.LocalName + ", System.Workflow.Activities")
                                  ?? Type.GetType("System.Workflow.ComponentModel." + e.LocalName + ", System.Workflow.ComponentModel");
            if (ns.StartsWith("clr-namespace:"))
            {
                string[] parts = ns.Substring("clr-namespace:".Length).Split(';');
                string name = parts[0] + "." + e.LocalName;
                foreach (string p in parts)
                    if (p.StartsWith("Assembly=")) return Assembly.Load(p.Substring(9)).GetType(name);
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) { Type t = asm.GetType(name); if (t != null) return t; }
            }
            return null;
        }
    }
}

namespace System.Workflow.Runtime.Hosting
{
    /// <summary>Saves and loads workflow instances; the runtime calls it when an instance unloads, goes idle or closes.</summary>
    public abstract partial class WorkflowPersistenceService : WorkflowRuntimeService
    {
        protected internal abstract void SaveWorkflowInstanceState(Activity rootActivity, bool unlock);
        protected internal abstract Activity LoadWorkflowInstanceState(Guid instanceId);
        protected internal abstract void UnlockWorkflowInstanceState(Activity rootActivity);
        protected internal abstract void SaveCompletedContextActivity(Activity activity);
        protected internal abstract Activity LoadCompletedContextActivity(Guid scopeId, Activity outerActivity);
        protected internal abstract bool UnloadOnIdle(Activity activity);
    }
}

namespace System.Workflow.Runtime.Tracking
{
    /// <summary>Base of tracking services (none is built in here).</summary>
    public abstract partial class TrackingService : WorkflowRuntimeService { }
}
