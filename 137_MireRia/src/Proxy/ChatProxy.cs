/*
 * The client side of the chat service (net.tcp duplex): IChat is what the client calls (join with
 * its identity and get the users online, say to all, whisper to one, leave), IChatCallback is what
 * the service calls back on each client (a message, a whisper, a user coming or going). ChatProxy
 * is the channel to the service, its callbacks run on the thread that made it where that thread has a
 * synchronization context (a window's); NetTcpBindinger the binding both sides use.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace Cyroto.HTMLTextBox.Proxy
{
    /// <summary>
    /// 聊天服务契约
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IChatCallback))]
    public interface IChat
    {
        /// <summary>
        /// 加入聊天，返回在线用户列表；标识已存在时返回null
        /// </summary>
        [OperationContract(IsOneWay = false, IsInitiating = true, IsTerminating = false)]
        string[] Join(string name);

        [OperationContract(AsyncPattern = true, IsOneWay = false, IsInitiating = true, IsTerminating = false)]
        IAsyncResult BeginJoin(string name, AsyncCallback callback, object asyncState);

        string[] EndJoin(IAsyncResult result);

        [OperationContract(IsOneWay = true, IsInitiating = false, IsTerminating = false)]
        void Say(string msg);

        [OperationContract(IsOneWay = true, IsInitiating = false, IsTerminating = false)]
        void Whisper(string to, string msg);

        [OperationContract(IsOneWay = true, IsInitiating = false, IsTerminating = true)]
        void Leave();
    }

    /// <summary>
    /// 聊天服务回调契约
    /// </summary>
    public interface IChatCallback
    {
        [OperationContract(IsOneWay = true)]
        void Receive(string senderName, string message);

        [OperationContract(IsOneWay = true)]
        void ReceiveWhisper(string senderName, string message);

        [OperationContract(IsOneWay = true)]
        void UserEnter(string name);

        [OperationContract(IsOneWay = true)]
        void UserLeave(string name);
    }

    /// <summary>
    /// 聊天代理，用来与聊天服务器进行通信
    /// </summary>
    public class ChatProxy : DuplexClientBase<IChat>, IChat
    {
        /// <summary>
        /// 回调在创建代理的线程（窗口线程）的同步上下文中执行，如 .NET 的双工客户端；Mono 的在通道自己的线程上回调
        /// </summary>
        public ChatProxy(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(ContextCallback.Of(callbackInstance), binding, remoteAddress)
        {
        }

        public string[] Join(string name)
        {
            return Channel.Join(name);
        }

        public IAsyncResult BeginJoin(string name, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginJoin(name, callback, asyncState);
        }

        public string[] EndJoin(IAsyncResult result)
        {
            return Channel.EndJoin(result);
        }

        public void Say(string msg)
        {
            Channel.Say(msg);
        }

        public void Whisper(string to, string msg)
        {
            Channel.Whisper(to, msg);
        }

        public void Leave()
        {
            Channel.Leave();
        }
    }

    /// <summary>
    /// 把每个回调交给创建时线程的同步上下文（按到达的次序）
    /// </summary>
    internal class ContextCallback : IChatCallback
    {
        private readonly IChatCallback callback;
        private readonly SynchronizationContext context;

        private ContextCallback(IChatCallback callback, SynchronizationContext context)
        {
            this.callback = callback;
            this.context = context;
        }

        /// <summary>
        /// 当前线程有同步上下文时，回调经它执行
        /// </summary>
        public static InstanceContext Of(InstanceContext callbackInstance)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            if (context == null) return callbackInstance;
            return new InstanceContext(new ContextCallback((IChatCallback)callbackInstance.GetServiceInstance(), context));
        }

        public void Receive(string senderName, string message)
        {
            context.Post(delegate { callback.Receive(senderName, message); }, null);
        }

        public void ReceiveWhisper(string senderName, string message)
        {
            context.Post(delegate { callback.ReceiveWhisper(senderName, message); }, null);
        }

        public void UserEnter(string name)
        {
            context.Post(delegate { callback.UserEnter(name); }, null);
        }

        public void UserLeave(string name)
        {
            context.Post(delegate { callback.UserLeave(name); }, null);
        }
    }

    /// <summary>
    /// 聊天服务使用的TCP绑定（不加密）
    /// </summary>
    public class NetTcpBindinger : NetTcpBinding
    {
        public NetTcpBindinger()
            : base(SecurityMode.None)
        {
        }

        /// <summary>
        /// 不流动事务（本绑定本不流动）：Mono 的事务流元素在调用后把一个未完成的事务留在调用线程上，
        /// 此后本地数据库的写入加入该事务而不被提交
        /// </summary>
        public override BindingElementCollection CreateBindingElements()
        {
            BindingElementCollection elements = base.CreateBindingElements();
            elements.Remove<TransactionFlowBindingElement>();
            return elements;
        }
    }
}
