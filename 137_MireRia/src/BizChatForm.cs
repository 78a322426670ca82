/*
 * The chat window: it holds one ChatControl filling the form, no smaller than the control allows,
 * and puts the control in the cache as the messaging client of the thread that opened it (the key
 * "消息客户端_<thread id>", where the norm runtime looks for an IMessager to send its notices).
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace MireRia
{
    /// <summary>
    /// 即时消息窗口
    /// </summary>
    public class BizChatForm : Form
    {
        private ChatControl chatControl;
        private string cacheKey = "消息客户端_" + Thread.CurrentThread.ManagedThreadId.ToString();

        public BizChatForm()
        {
            chatControl = new ChatControl(this);
            chatControl.Dock = DockStyle.Fill;
            ClientSize = new Size(chatControl.ControlMinWidth, chatControl.ControlMinHeight);
            MinimumSize = Size;
            Text = "消息客户端";
            Controls.Add(chatControl);
            Cache.CustomCache[cacheKey] = chatControl;
            FormClosed += delegate { Cache.CustomCache.Remove(cacheKey); };
        }
    }
}
