/*
 * Holds one message call's state: channel, type flag, action, value, composite type, message and
 * parameters.
 */
using System.Collections.Generic;

namespace Cyroto.Services
{
    using System;

    public class CallState
    {
        public Cyroto.Interfaces.IMessageService Channel;  //消息服务对象
        public string TypeFlag;
        public string Action;
        public object Value;
        public Cyroto.Interfaces.CompositeType InnerCompositeType;
        public Cyroto.Interfaces.CyrotoMessage Message;  //消息
        /// <summary>
        /// Starts empty in each instance, so callers can add parameters without a null check.
        /// </summary>
        public Dictionary<string, object> Parametes = new Dictionary<string, object>();  //参数
    }
}
