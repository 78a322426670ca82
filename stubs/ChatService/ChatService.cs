// Stands in for the chat server that the chat control (137) joins at
// net.tcp://localhost:22222/chatservice: it keeps the callback channel of every identity that has
// joined, tells the others when one comes or goes, passes a whisper to its one receiver and a
// message said to all to everyone else. Run it with "mono ChatService.exe"; it serves until stopped.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using Cyroto.HTMLTextBox.Proxy;

namespace ChatService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ChatService : IChat
    {
        private static readonly Dictionary<string, IChatCallback> Online = new Dictionary<string, IChatCallback>();
        private string identity;

        public string[] Join(string name)
        {
            lock (Online)
            {
                if (Online.ContainsKey(name))
                    return null;
                identity = name;
                Send(delegate(IChatCallback c) { c.UserEnter(name); });
                Online[name] = OperationContext.Current.GetCallbackChannel<IChatCallback>();
                return new List<string>(Online.Keys).ToArray();
            }
        }

        // The service answers Join itself; the client's BeginJoin/EndJoin reach it as a Join call.
        public IAsyncResult BeginJoin(string name, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public string[] EndJoin(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public void Say(string msg)
        {
            lock (Online)
                Send(delegate(IChatCallback c) { c.Receive(identity, msg); });
        }

        public void Whisper(string to, string msg)
        {
            lock (Online)
            {
                IChatCallback receiver;
                if (Online.TryGetValue(to, out receiver))
                    receiver.ReceiveWhisper(identity, msg);
            }
        }

        public void Leave()
        {
            lock (Online)
            {
                if (identity == null || !Online.Remove(identity))
                    return;
                Send(delegate(IChatCallback c) { c.UserLeave(identity); });
            }
        }

        /// <summary>Calls every joined client except this session's own.</summary>
        private void Send(Action<IChatCallback> call)
        {
            foreach (KeyValuePair<string, IChatCallback> user in new List<KeyValuePair<string, IChatCallback>>(Online))
            {
                if (user.Key == identity)
                    continue;
                try
                {
                    call(user.Value);
                }
                catch (CommunicationException)
                {
                    Online.Remove(user.Key);
                }
            }
        }

        public static void Main()
        {
            ServiceHost host = new ServiceHost(typeof(ChatService));
            host.AddServiceEndpoint(typeof(IChat), new NetTcpBindinger(), "net.tcp://localhost:22222/chatservice");
            host.Open();
            Console.WriteLine("chat service at net.tcp://localhost:22222/chatservice");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
