/*
 * A session-bound contract for one operation, offered both synchronously and as a Begin/End
 * asynchronous pair.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Cyroto.Common.ContextCache;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace NorriVia
{
    [ServiceContract(SessionMode = SessionMode.Required, Namespace = "http://www.peltera.com/Async")]
    public interface IMessageService
    {
        [OperationContract]
        CompositeType Excute(CompositeType Data);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginExcute(CompositeType Data, AsyncCallback callBack, object state);
        /// <summary>
        /// Has no OperationContract of its own; it completes the BeginExcute pair.
        /// </summary>
        CompositeType EndExcute(IAsyncResult ar);      
        AppContext SessionContext { get; set; }
    }
}
