/*
 * Base of the platform's dialogs and windows. A dialog hands its result to the caller through
 * ReturnValue and raises OKing/OKed and Canceling/Canceled around its OK and Cancel (a handler
 * sets Handled to keep the dialog open); a window kept in the cache takes requests through
 * SendMessage on a channel key. SendAgentMessage hands a help tip (a question and its video) to
 * whichever window has subscribed to AgentMessage.
 */
using System.Windows.Forms;
using Cyroto.Interfaces;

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

        /// <summary>
        /// 确定前触发，Handled为True时拦截确定
        /// </summary>
        public event OK OKing;
        /// <summary>
        /// 确定后触发
        /// </summary>
        public event OK OKed;
        /// <summary>
        /// 取消前触发，Handled为True时拦截取消
        /// </summary>
        public event Cancel Canceling;
        /// <summary>
        /// 取消后触发
        /// </summary>
        public event Cancel Canceled;

        protected virtual void OnOKing(OkCancalArgs args)
        {
            if (OKing != null)
            {
                OKing(args);
            }
        }

        protected virtual void OnOKed(OkCancalArgs args)
        {
            if (OKed != null)
            {
                OKed(args);
            }
        }

        protected virtual void OnCanceling(OkCancalArgs args)
        {
            if (Canceling != null)
            {
                Canceling(args);
            }
        }

        protected virtual void OnCanceled(OkCancalArgs args)
        {
            if (Canceled != null)
            {
                Canceled(args);
            }
        }

        /// <summary>
        /// 助手消息：主窗口订阅后显示帮助提示
        /// </summary>
        public static event AgentMessageHandler AgentMessage;

        /// <summary>
        /// 向助手发送帮助提示（问题、查看方式、路径、提示文字、链接）
        /// </summary>
        public static void SendAgentMessage(string QuestionID, HelpViewType ViewType, string Path, string Message, string Link)
        {
            if (AgentMessage != null)
            {
                AgentMessage(QuestionID, ViewType, Path, Message, Link);
            }
        }
    }

    /// <summary>
    /// 助手消息事件
    /// </summary>
    public delegate void AgentMessageHandler(string QuestionID, HelpViewType ViewType, string Path, string Message, string Link);

    /// <summary>
    /// 帮助的查看方式
    /// </summary>
    public enum HelpViewType
    {
        /// <summary>
        /// 视频链接
        /// </summary>
        VideoLink,
        /// <summary>
        /// 视频演示
        /// </summary>
        VIDEODEMON
    }
}
