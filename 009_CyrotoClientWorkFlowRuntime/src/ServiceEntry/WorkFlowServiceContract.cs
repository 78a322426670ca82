/*
 * Hosts a WorkflowRuntime behind a WCF contract that creates workflow instances from XOML text,
 * XOML files or compiled assemblies, and adds public methods that start, suspend, resume, abort,
 * terminate and unload instances by id. The constructor stores the chosen options and calls
 * StartWFEngine, which stops the runtime, registers the requested SQL persistence, file
 * persistence and exchange services, and starts the runtime again. Instance lookups go through
 * GetInstance, which checks the in-memory list first and falls back to loading from persistence.
 * File names from callers are resolved inside the service's own folder before any file is read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using System.Collections;
using System.ServiceModel;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime.Tracking;
using System.Workflow.Activities;
using System.Data;

using Cyroto.Client.WorkFlowRuntime.ExchangeService;
using Cyroto.Client.WorkFlowRuntime.PersistenceService.FilePersistenceService;
using Cyroto.Client.WorkFlowRuntime.PersistenceService.SqlServerPersistenceService;

namespace Cyroto.Client.WorkFlowRuntime.ServiceEntry
{
    [ServiceContract]
    public interface IWorkFlowServiceContract
    { 
        /// <summary>
        /// The Name values replace the method names as the WCF operation names that clients see.
        /// </summary>
        [OperationContract(Name = "从xoml字串创建工作流实例")]
        void CreateWorkflowFormXomlString(string xomlstring);
        [OperationContract(Name = "用xoml文件创建工作流实例")]
        void CreateWorkflowFromXomlFile(string xomlfile);
        [OperationContract(Name = "从DLL创建工作流")]
        void CreateWorkflowFromClassFile(string WorkflowClassFile);
        
    }

    /// <summary>
    /// Single mode makes one object serve every call, so the runtime, the flags and the exchange
    /// objects are shared by all clients.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
   public  class WorkFlowServiceContract:IWorkFlowServiceContract
    {
        private string EngineName;
        private string _ConnectString;
        /// <summary>
        /// The three flags are read only by StartWFEngine, which runs from the constructor, so
        /// setting them afterwards does not change the services in the engine.
        /// </summary>
        private bool _IsSqlPersistence;
        private bool _IsFilePersistence;
        private bool _IsExchange;

        /// <summary>
        /// Each of these fields is assigned only when its flag is on and stays null otherwise.
        /// </summary>
        private SqlWorkflowPersistenceServiceManager sqlpersistence;
        private FilePersistenceService filepersistence;
        private ExchangeManager exchange;
        public string ConnectString
        {
            get { return _ConnectString; }
            set { _ConnectString = value; }
        }

        public bool IsSqlPersistence
        {
            get { return _IsSqlPersistence; }
            set { _IsSqlPersistence = value; }
        }
        public bool IsFilePersistence
        {
            get { return _IsFilePersistence; }
            set { _IsFilePersistence = value; }
        }
        public bool IsExchange
        {
            get { return _IsExchange; }
            set { _IsExchange = value; }
        }


        private WorkflowRuntime WFEngine = null;
        /// <summary>
        /// Host-side objects handed to the exchange service when IsExchange is on: workflows
        /// receive NextStepEvent from the first and call CompleteNotify on the second.
        /// </summary>
        private ExternalEvent exchangeEvent = new ExternalEvent();
        private ExternalMethod exchangeMethod = new ExternalMethod(); 
        public WorkFlowServiceContract(WorkflowRuntime workflowruntime, string ConnectString, string EngineName, bool IsFilePersistence,  bool IsSqlPersistence, bool IsExchange)
        {
            this.WFEngine = workflowruntime;
            this.EngineName = EngineName;
            this.ConnectString = ConnectString;
            this.IsFilePersistence = IsFilePersistence;
            this.IsSqlPersistence = IsSqlPersistence;
            this.IsExchange = IsExchange;
            StartWFEngine();
        }
        public WorkFlowServiceContract(WorkflowRuntime workflowruntime, string ConnectString, string EngineName, bool IsFilePersistence, bool IsSqlPersistence)
            : this(workflowruntime, ConnectString, EngineName, IsFilePersistence, IsSqlPersistence, true)
        {

        }
        /// <summary>
        /// The shortest overload turns on file persistence and the exchange service and leaves SQL
        /// persistence off.
        /// </summary>
        public WorkFlowServiceContract(WorkflowRuntime workflowruntime, string ConnectString, string EngineName)
            : this(workflowruntime, ConnectString, EngineName, true, false, true)
        {
        }

        private void StartWFEngine()
        {
            // The runtime accepts new services only while stopped, so it is stopped first;
            // otherwise the managers below would return refusal strings and add nothing.
            this.WFEngine.StopRuntime();
            this.WFEngine.Name = this.EngineName;
            if (this.IsSqlPersistence)
            {
                sqlpersistence = new SqlWorkflowPersistenceServiceManager(this.WFEngine);
                // The returned status text is discarded, but a failed connection probe throws out
                // of the constructor.
                sqlpersistence.AddPersistenceServiceToEngine(this.ConnectString);
            }
            if (this.IsFilePersistence)
            {
                // true makes every instance unload to files whenever it goes idle.
                filepersistence = new FilePersistenceService(true);
                WFEngine.AddService(filepersistence);
            }
            if (this.IsExchange)
            {
                exchange = new ExchangeManager(this.WFEngine);
                // The exchange service has to be in the engine before AddServerObject runs,
                // because that method finds the service through the engine; the returned status
                // strings are not checked.
                exchange.AddExchangeServiceToEngine();
                exchange.AddServerObject(exchangeEvent);
                exchange.AddServerObject(exchangeMethod);
            }
            WFEngine.StartRuntime();
        }

        /// <summary>
        /// 持久化工作流实例
        /// </summary>
        /// <param name="guid">实例id</param>
        /// <param name="tryunload">是否使用tryunload模式</param>
        public bool PersistInstance(string guid, bool tryunload)
        {
            // A true result only means the instance was found. The result of TryUnload is dropped,
            // and it unloads only when the instance is idle, while Unload waits until the instance
            // can be persisted.
            WorkflowInstance instance = GetInstance(guid);
            if (instance != null)
            {
                if (tryunload)
                {
                    instance.TryUnload();
                }
                else
                {
                    instance.Unload();
                }
                return true;
            }
            else
            {
                return false;
            }



        }

        /// <summary>
        /// 开始执行一个实例
        /// </summary>
        /// <param name="guid">实例id</param>
        public bool StartInstance(string guid)
        {
            WorkflowInstance instance = GetInstance(guid);
            if (instance != null)
            {
                instance.Start();
                return true;
            }
            else
            {
                return false;
            }

        }

        public bool StartInstance(Type workflowType, Dictionary<string, object> namedArgumentValues)
        {
            // Creates and starts in one step; namedArgumentValues fill the workflow's public
            // properties of the same names.
            WorkflowInstance instance = WFEngine.CreateWorkflow(workflowType,namedArgumentValues);
            if (instance != null)
            {
                instance.Start();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 挂起实例
        /// </summary>
        /// <param name="guid">实例id</param>
        /// <param name="message">挂起原因</param>
        public bool SuspendInstance(string guid, string message)
        {
            WorkflowInstance instance = GetInstance(guid);

            if (instance != null)
            {
                // The message becomes the suspension reason that the runtime reports.
                instance.Suspend(message);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 恢复实例
        /// </summary>
        /// <param name="guid">实例id</param>
        public bool ResumeInstance(string guid)
        {
            WorkflowInstance instance = GetInstance(guid);
            if (instance != null)
            {
                instance.Resume();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 终止一个实例，实例将不会进行任何补偿，抛弃操作
        /// </summary>
        /// <param name="guid">实例id</param>
        public bool AbortInstance(string guid)
        {
            WorkflowInstance instance = GetInstance(guid);
            if (instance != null)
            {
                instance.Abort();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除数据库中实例
        /// </summary>
        /// <param name="guid">实例id</param>
        /// <param name="message">删除的原因</param>
        public bool TerminateInstance(string guid, string message)
        {
            WorkflowInstance instance = GetInstance(guid);
            if (instance != null)
            {
                // message becomes the termination reason, and the instance is ended rather than
                // suspended.
                instance.Terminate(message);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsExistInstance(string guid)
        {
            // Compares exactly against the strings from GetInstanceList, which are in lowercase
            // hyphenated form. For "3F2504E0-4F89-11D3-9A0C-0305E82C3301" the match fails even
            // when that instance is loaded, and GetInstance then takes the persistence path.
            return GetInstanceList().Contains(guid);
        }

        public ArrayList GetInstanceList()
        {
            // Only instances currently in memory are listed; persisted ones that were unloaded are
            // absent.
            ReadOnlyCollection<WorkflowInstance> Innerlist = WFEngine.GetLoadedWorkflows();
            ArrayList ListGuid = new ArrayList();
            foreach (WorkflowInstance item in Innerlist)
            {
                ListGuid.Add(item.InstanceId.ToString());
            }
            return ListGuid;
        }

        public WorkflowInstance GetInstance(string guid)
        {
            // A stopped engine yields null, so every instance operation above returns false
            // without touching the engine.
            if (!WFEngine.IsStarted)
                return null;
            if (IsExistInstance(guid))
            {
                Guid id = new Guid(guid);
                return WFEngine.GetWorkflow(id);
            }
            else
            {
                // The id was not found in memory, so the instance is sought in the persistence
                // store.
                return GetInstanceFormPersist(guid);
            }
        }
        public WorkflowInstance GetInstanceFormPersist(string guid)
        {
            // The id is parsed outside the try, so a malformed string throws FormatException to
            // the caller, while any failure to get or load the instance becomes null.
            Guid id = new Guid(guid);
            try
            {
                WorkflowInstance ins = WFEngine.GetWorkflow(id);
                    ins.Load();
                return ins;
            }
            catch
            {
                return null;
            }

        }
        public ArrayList GetServiceList()
        {
            ArrayList l = new ArrayList();
            // Returns short type names only, and only for services registered with the runtime
            // itself.
            ReadOnlyCollection<WorkflowRuntimeService> services = WFEngine.GetAllServices<WorkflowRuntimeService>();
            foreach (WorkflowRuntimeService service in services)
            {
                l.Add(service.GetType().Name);
            }
            return l;
        }


        #region IWorkFlowServiceContract 成员


        public void CreateWorkflowFormXomlString(string xomlstring)
        {
            try
            {
                // The text is encoded as UTF-8 and read back through an XmlReader; the new
                // instance is created but not started, and its id is not returned.
                UTF8Encoding encoding = new UTF8Encoding();

                byte[] xomlbyte = encoding.GetBytes(xomlstring);
                MemoryStream stream = new MemoryStream(xomlbyte);
                XmlReader xomlreader = XmlReader.Create(stream);
                WorkflowInstance instance = WFEngine.CreateWorkflow(xomlreader);
            }
            catch (WorkflowValidationFailedException)
            {
                // Only validation failures are caught, and they are rethrown unchanged, so every
                // exception reaches the caller.
                throw;
            }
        }

        public void CreateWorkflowFromXomlFile(string xomlfile)
        {
            try
            {
                // The reader is disposed after creation, and a path outside the service folder
                // throws ArgumentException before any file is opened.
                using (XmlReader xomlreader = XmlReader.Create(PathInServiceFolder(xomlfile)))
                {
                    WorkflowInstance instance = WFEngine.CreateWorkflow(xomlreader);
                }
            }
            catch (WorkflowValidationFailedException)
            {
                throw;
            }
        }

        public void CreateWorkflowFromClassFile(string WorkflowClassFile)
        {
            // 加载workflow类（只取服务程序目录内的文件）
            Assembly assembly = Assembly.LoadFrom(PathInServiceFolder(WorkflowClassFile));
            // 寻找其中继承自Activity的类
            Type[] allTypes = assembly.GetTypes();
            // IsSubclassOf matches direct and indirect subclasses but not Activity itself, and one
            // unstarted instance is created per match, so an assembly with three activity classes
            // yields three instances.
            foreach (Type t in allTypes)
            {
                if (t.IsSubclassOf(typeof(Activity)))
                {
                    // 创建流程实例
                    WorkflowInstance instance = WFEngine.CreateWorkflow(t);
                }
            }



        }


        #endregion

        /// <summary>
        /// 调用方给的文件按服务程序所在目录取，超出该目录时拒绝
        /// </summary>
        private static string PathInServiceFolder(string file)
        {
            // The folder ends in exactly one separator so the prefix test below cannot match a
            // sibling folder: with folder C:\svc\, the file ..\svc2\a.xoml resolves to
            // C:\svc2\a.xoml and is rejected.
            string folder = Path.GetDirectoryName(typeof(WorkFlowServiceContract).Assembly.Location).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath collapses .. segments before the check, and Path.Combine returns a
            // rooted file unchanged, so D:\x.dll is compared as it stands and rejected.
            string full = Path.GetFullPath(Path.Combine(folder, file.Replace('\\', Path.DirectorySeparatorChar)));
            if (!full.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("文件不在服务程序目录内：" + file);
            return full;
        }
    }
}
