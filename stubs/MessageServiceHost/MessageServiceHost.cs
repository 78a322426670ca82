// Stands in for the web host (IIS) that served 076's message service as MessageService.svc: it opens
// NorriVia.MessageService (one instance a client session) at HttpRoot/MessageService.svc, HttpRoot being
// the setting in MessageServiceHost.exe.config, on the binding the client's Transfer uses (net.tcp with
// sessions), and keeps each session's server context in that session (UseWCF). The service reads its
// database from the same config file. Run it with "mono MessageServiceHost.exe" from bin/; it serves
// until stopped.
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using NorriVia;

namespace MessageServiceHost
{
    public class Program
    {
        public static void Main()
        {
            ClientLoginInfos.ClientLoginInfo.UseWCF = true;
            string address = ConfigurationManager.AppSettings["HttpRoot"].TrimEnd('/') + "/MessageService.svc";
            ServiceHost host = new ServiceHost(typeof(MessageService));
            host.AddServiceEndpoint(typeof(IMessageService), Transfer.MessageBinding(), address);
            host.Open();
            Console.WriteLine("message service at " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
