/*
 * Holds the static AppContext slot that ServerLoginInfos reads and writes when the client context
 * has UseWCF set: the context of the current WCF session, kept by the session's service instance
 * (its SessionContext property, as the message service's contract names it).
 */
using System;
using System.Reflection;
using System.ServiceModel;
using Cyroto.Common.Split;
using Cyroto.Common.Encoder;
namespace Cyroto.Common.ContextCache
{
    public class SessionContext
    {
        public static AppContext CurrentContext 
        {
            get 
            {
                PropertyInfo Property = GetSessionProperty();
                return Property == null ? null : Property.GetValue(OperationContext.Current.InstanceContext.GetServiceInstance(), null) as AppContext;
            }
            set 
            {
                PropertyInfo Property = GetSessionProperty();
                if (Property != null)
                {
                    Property.SetValue(OperationContext.Current.InstanceContext.GetServiceInstance(), value, null);
                }
            }
        }

        /// <summary>
        /// 当前会话的服务实例上的 SessionContext 属性；不在服务调用中时为空
        /// </summary>
        private static PropertyInfo GetSessionProperty()
        {
            if (OperationContext.Current == null || OperationContext.Current.InstanceContext == null)
            {
                return null;
            }
            object Service = OperationContext.Current.InstanceContext.GetServiceInstance();
            return Service == null ? null : Service.GetType().GetProperty("SessionContext", typeof(AppContext));
        }
    } 
}
