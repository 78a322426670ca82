/*
 * Carries a service call to where it runs. CallLocalService loads the named server assembly
 * (Cyroto.BO.LoginBO.dll, ...) from the start folder, finds the public class and method that take
 * the given arguments, creates the class and invokes the method. CallRemoteService sends the same
 * call to the application server's message service at NetworkStartPath; LoginRemoteServer logs in
 * there; both go over net.tcp (MessageBinding, the binding the server's host opens), and a server
 * that does not answer gives null, as a failed call on the server does. ClientReadData and
 * GetRemoteUrl read a web page as text or bytes.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using Cyroto.Interfaces;
using Cyroto.Common.ContextCache;

namespace Cyroto.Services
{
    public class Transfer
    {
        /// <summary>
        /// 消息服务通道，一个客户端一个会话
        /// </summary>
        private static IMessageService Channel;
        /// <summary>
        /// 通道所连的服务地址
        /// </summary>
        private static string ChannelAddress;

        /// <summary>
        /// 本地调用程序服务方法
        /// </summary>
        /// <param name="AssemblyName">要被调程序集</param>
        /// <param name="MethodName">要被调方法名称</param>
        /// <param name="Parameters">参数</param>
        public static object CallLocalService(string AssemblyName, string MethodName, object[] Parameters)
        {
            if (Parameters == null)
            {
                Parameters = new object[0];
            }
            Assembly ab = Assembly.LoadFrom(Path.Combine(ClientLoginInfos.ClientLoginInfo.LocalStartPath, AssemblyName));
            foreach (Type t in ab.GetExportedTypes())
            {
                if (!t.IsClass)
                {
                    continue;
                }
                foreach (MethodInfo m in t.GetMethods())
                {
                    if (m.Name != MethodName || (!m.IsStatic && t.IsAbstract) || !SameParameters(m.GetParameters(), Parameters))
                    {
                        continue;
                    }
                    object instance = m.IsStatic ? null : Activator.CreateInstance(t);
                    try
                    {
                        return m.Invoke(instance, Parameters);
                    }
                    catch (TargetInvocationException ex)
                    {
                        throw ex.InnerException;
                    }
                }
            }
            throw new MissingMethodException(AssemblyName, MethodName);
        }

        /// <summary>
        /// 参数个数相等，且每个参数可以传给对应的形参
        /// </summary>
        private static bool SameParameters(ParameterInfo[] Params, object[] Args)
        {
            if (Params.Length != Args.Length)
            {
                return false;
            }
            for (int i = 0; i < Params.Length; i++)
            {
                Type type = Params[i].ParameterType;
                if (Args[i] == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(Args[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 远程调用程序服务方法：服务器不应答时返回空
        /// </summary>
        public static object CallRemoteService(string AssemblyName, string MethodName, object[] Parameters)
        {
            string Address = ClientLoginInfos.ClientLoginInfo.NetworkStartPath.TrimEnd('/') + "/MessageService.svc";
            CompositeType Data = new CompositeType();
            Data.AssemblyName = AssemblyName;
            Data.MethodName = MethodName;
            Data.Parameters = Parameters;
            try
            {
                if (Channel == null || ChannelAddress != Address)
                {
                    //Mono 在建立通道时即连接服务器
                    Channel = new ChannelFactory<IMessageService>(MessageBinding(), new EndpointAddress(Address)).CreateChannel();
                    ChannelAddress = Address;
                }
                return Channel.Excute(Data).ReturnValue;
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException || ex is SocketException)
            {
                //服务器不应答：丢弃通道，下次调用重新连接
                if (Channel != null)
                {
                    ((ICommunicationObject)Channel).Abort();
                }
                Channel = null;
                return null;
            }
        }

        /// <summary>
        /// 消息服务的绑定（TCP，带会话，不加密，文本编码），服务端与客户端相同
        /// </summary>
        public static Binding MessageBinding()
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            //不流动事务（本绑定本不流动）：Mono 的事务流元素在调用后把一个未完成的事务留在调用线程上，
            //此后本地数据库的写入加入该事务而不被提交
            BindingElementCollection elements = binding.CreateBindingElements();
            elements.Remove<TransactionFlowBindingElement>();
            //文本编码：Mono 的服务端各连接共用一个二进制编码器，读写时把本连接的会话字典挂在其上；
            //服务刚启动时几个会话同时首次调用，会用上别的连接的字典，调用失败（再调用则可）
            TextMessageEncodingBindingElement text = new TextMessageEncodingBindingElement();
            binding.ReaderQuotas.CopyTo(text.ReaderQuotas);
            elements[elements.IndexOf(elements.Find<BinaryMessageEncodingBindingElement>())] = text;
            return new CustomBinding(elements);
        }

        /// <summary>
        /// 登录远程服务器（消息服务的登录方法）
        /// </summary>
        public static object LoginRemoteServer(string UserName, string Password)
        {
            return CallRemoteService("", "8eb9584c-714f-44f2-b312-d09e54afdc7d", new object[] { UserName, Password });
        }

        /// <summary>
        /// 读取Web里面的数据：Data不为空时以POST发送
        /// </summary>
        public static string ClientReadData(string httpUrl, string Data)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                if (string.IsNullOrEmpty(Data))
                {
                    return client.DownloadString(httpUrl);
                }
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return client.UploadString(httpUrl, Data);
            }
        }

        /// <summary>
        /// 读取网址的内容
        /// </summary>
        public static byte[] GetRemoteUrl(string Url)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadData(Url);
            }
        }
    }
}
