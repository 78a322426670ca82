/*
 * The message that the platform sends to an opened screen: an ID (the business ID), a type flag
 * such as "@OPEN" or "@SAVE", and the parameters by name (Agent passes "PXML"). A screen that
 * takes messages implements IMessage.
 */
using System.Collections.Generic;

namespace Cyroto.Interfaces
{
    /// <summary>
    /// 接收消息的控件
    /// </summary>
    public interface IMessage
    {
        object InvokeMessage(CyrotoMessage Message);
    }

    /// <summary>
    /// 消息
    /// </summary>
    public class CyrotoMessage
    {
        public string ID;
        public string TypeFlag;
        public Dictionary<string, object> Parameters;
    }
}
