/*
 * Holds the static AppContext slot that ServerLoginInfos reads and writes when the client context
 * has UseWCF set.
 */
using System;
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
                return null;
            }
            set 
            {
            }
        }
    } 
}
