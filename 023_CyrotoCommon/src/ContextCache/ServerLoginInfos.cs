/*
 * Decides which AppContext counts as the server-side login data for the current call. The getter
 * and setter check flags on the static client context in a fixed order. The local flag routes to
 * the client context itself, the WCF flag routes to SessionContext, and otherwise the context
 * lives in the ASP.NET session of the current request.
 */
using System;
using System.Web;
using Cyroto.Common.ContextCache;
namespace Cyroto.Common.ContextCache
{
    public class ServerLoginInfos
    {
        private static AppContext _ServerLoginInfo = new AppContext();
        public static AppContext ServerLoginInfo
        {
            get
            {
                // ISSCLocal is tested before UseWCF, so when both are true the client context wins
                // and SessionContext is never consulted.
                if (ClientLoginInfos.ClientLoginInfo.ISSCLocal)
                    return ClientLoginInfos.ClientLoginInfo;
                else if (ClientLoginInfos.ClientLoginInfo.UseWCF)
                    return SessionContext.CurrentContext;
                else
                {
                    object node = HttpContext.Current.Session["ServerLoginInfo"];
                    if (node != null)
                        return node as AppContext;
                    // The first read in a session creates and stores an empty context, so later
                    // reads in that session get the same instance and see its changes.
                    AppContext item = new AppContext();
                    HttpContext.Current.Session["ServerLoginInfo"] = item;
                    return item;
                }
            }
            set
            {
                if (ClientLoginInfos.ClientLoginInfo.ISSCLocal)
                    ClientLoginInfos.ClientLoginInfo = value;
                else if (ClientLoginInfos.ClientLoginInfo.UseWCF)
                    SessionContext.CurrentContext = value;
                else
                    HttpContext.Current.Session["ServerLoginInfo"] = value;
            }
        }
    }
}
