/*
 * Holds the client's login context and cookie container as static members, created once when the
 * type loads and shared by every caller in the process. ServerLoginInfos reads this context's
 * ISSCLocal and UseWCF flags to route server-side lookups, and it may replace the context.
 */
using System;
using System.Net;

namespace Cyroto.Common.ContextCache
{
    public class ClientLoginInfos
    {
        private static AppContext _ClientLoginInfo = new AppContext();
        /// <summary>
        /// 客户端的登录人员数据。
        /// </summary>
        public static AppContext ClientLoginInfo
        {
            get { return _ClientLoginInfo; }
            set { _ClientLoginInfo = value; }
        }

        private static CookieContainer _Cookies = new CookieContainer();
        /// <summary>
        /// 容器用于存储Cookie
        /// </summary>
        public static CookieContainer Cookies
        {
            get { return _Cookies; }
            set { _Cookies = value; }
        }
    }
}
