/*
 * Base of the platform's dialogs and windows. A dialog hands its result to the caller through
 * ReturnValue; a window kept in the cache takes requests through SendMessage on a channel key.
 */
using System.Windows.Forms;

namespace Cyroto.Bases
{
    public class CyrotoForm : Form
    {
        /// <summary>
        /// 返回值
        /// </summary>
        public virtual object ReturnValue
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// 向窗体发送消息。A window that serves a channel overrides it; others ignore the message.
        /// </summary>
        public virtual void SendMessage(string Key, object Value)
        {
        }
    }
}
