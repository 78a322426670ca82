/*
 * Wraps a WorkflowRuntime so its ExternalDataExchangeService can be added or removed, and so the
 * host objects that service offers to workflows can be registered. Every engine-level call first
 * checks that the engine exists. While the engine is started it returns a refusal string, because
 * the runtime accepts service changes only when stopped. A missing engine or a null service
 * throws, but expected refusals and outcomes come back as text, so callers must read the returned
 * string. Object registration goes through the exchange service found in the engine, so that
 * service has to be added before AddServerObject is called.
 */
using System;
using System.Workflow.Runtime;
using System.Workflow.Activities;

namespace Cyroto.Client.WorkFlowRuntime.ExchangeService
{
    public class ExchangeManager
    {
        private WorkflowRuntime engine;
        public ExchangeManager(WorkflowRuntime engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// Returns null rather than throwing when the engine holds no exchange service; only a
        /// missing engine throws.
        /// </summary>
        public ExternalDataExchangeService GetExchangeService()
        {
            if (this.engine == null)
            {
                throw new Exception("引擎没有实例化");
            }
            return engine.GetService<ExternalDataExchangeService>();
        }

        public bool IsExchangeServiceInEngine()
        {
            ExternalDataExchangeService Service = GetExchangeService();
            if (Service == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public string AddExchangeServiceToEngine()
        {
            ExternalDataExchangeService Service = new ExternalDataExchangeService();
            return AddExchangeServiceToEngine(Service);
        }

        /// <summary>
        /// Checks run in a fixed order: a missing engine throws, a started engine gets a refusal, a
        /// null service throws, and an engine that already holds an exchange service gets a notice
        /// instead of a second one.
        /// </summary>
        public string AddExchangeServiceToEngine(ExternalDataExchangeService exchange)
        {

            if (this.engine == null)
            {
                throw new Exception("引擎没有实例化");
            }
            if (this.engine.IsStarted)
            {
                return "引擎正在运行，无法向引擎添加ExternalDataExchangeService服务";
            }
            if (exchange == null)
            {
                throw new Exception("ExternalDataExchangeService服务没有实例化");
            }
            if (IsExchangeServiceInEngine())
            {
                return "引擎中已经存在ExternalDataExchangeService服务";
            }
            else
            {
                engine.AddService(exchange);
                return "ExternalDataExchangeService服务已添加到引擎中";
            }
        }

        public string RemoveExchangeServiceFromEngine()
        {
            if (this.engine == null)
            {
                throw new Exception("引擎没有实例化");
            }
            if (this.engine.IsStarted)
            {
                return "引擎正在运行，无法移除ExternalDataExchangeService服务";
            }
            ExternalDataExchangeService Service = GetExchangeService();
            if (Service == null)
            {
                return "引擎中不存在ExternalDataExchangeService服务";
            }
            else
            {
                engine.RemoveService(Service);
                return "ExternalDataExchangeService服务已移出";
            }
        }

        /// <summary>
        /// If the engine has no exchange service, IsExistServiceObject returns false and the
        /// AddService call below then fails; that exception, like any other here, is caught and its
        /// message returned, so this method does not throw.
        /// </summary>
        public string AddServerObject(object obj)
        {
            try
            {
                // Existence is decided by runtime type, so a second, different object of an
                // already registered type is reported as present and nothing is added.
                if (IsExistServiceObject(obj))
                {
                    return obj.GetType().ToString() + "对象已存在于ExternalDataExchangeService中";
                }

                this.GetExchangeService().AddService(obj);
                return obj.GetType().ToString() + "已添加到ExternalDataExchangeService中";
            }
            catch (System.Exception ex)
            {

                return ex.Message;
            }
        }

        public string RemoveServerObject(object obj)
        {
            try
            {
                // Removal happens only when an object of the same type is registered, and the
                // object actually passed is the one handed to RemoveService.
                if (IsExistServiceObject(obj))
                {
                    GetExchangeService().RemoveService(obj);
                    return obj.GetType().ToString() + "对象已从ExternalDataExchangeService中移除";
                }

                return "ExternalDataExchangeService中不存在" + obj.GetType().ToString() + ",移除操作没做任何事";
            }
            catch (System.Exception ex)
            {

                return ex.Message;
            }
        }

        public bool IsExistServiceObject(object obj)
        { 
            ExternalDataExchangeService servicemanager = engine.GetService<ExternalDataExchangeService>();

            // With no exchange service in the engine no object can be registered, so false is
            // returned before the type lookup.
            if (servicemanager == null)
            {
                return false;
            }
            // Looks up by the concrete runtime type of obj, so a null obj throws here.
            object services = GetExchangeService().GetService(obj.GetType());
            if (services != null)
            {
                return true;
            }
            return false;
        }


    }
}
