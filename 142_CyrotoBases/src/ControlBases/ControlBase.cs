/*
 * Base of every panel that the main window docks: it takes CyrotoMessage commands (IMessage;
 * InvokeIDEMessage lets AuthMessage refuse a command first), answers the main window's close
 * check (IClose), lists its actions (PublicActions, UIActions by group, filled by LoadActions),
 * raises BeforeExcute/AfterExcute around a command so that a host can take it over, and shows
 * the platform's message boxes.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;
using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;

namespace Cyroto.Bases.ControlBases
{
    public class ControlBase : UserControl, IMessage, IClose
    {
        private string _GUID = "";
        /// <summary>
        /// 控件唯一标识
        /// </summary>
        public string GUID
        {
            get { return _GUID; }
            set { _GUID = value; }
        }

        private Dictionary<string, string> _PublicActions = new Dictionary<string, string>();
        /// <summary>
        /// 动作类型和名称
        /// </summary>
        public Dictionary<string, string> PublicActions
        {
            get { return _PublicActions; }
            set { _PublicActions = value; }
        }

        private Dictionary<string, Dictionary<string, string>> _UIActions = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// 按分组的动作类型和名称
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> UIActions
        {
            get { return _UIActions; }
            set { _UIActions = value; }
        }

        /// <summary>
        /// 加载动作（PublicActions、UIActions）
        /// </summary>
        public void LoadAction()
        {
            LoadActions();
        }

        protected virtual void LoadActions()
        {
        }

        public event ExcuteAction BeforeExcute;
        public event ExcuteAction AfterExcute;

        protected virtual void OnBeforeExcute(object sender, ExcuteActionArgs e)
        {
            if (BeforeExcute != null)
            {
                BeforeExcute(sender, e);
            }
        }

        protected virtual void OnAfterExcute(object sender, ExcuteActionArgs e)
        {
            if (AfterExcute != null)
            {
                AfterExcute(sender, e);
            }
        }

        /// <summary>
        /// 处理消息，未处理的消息返回null
        /// </summary>
        public virtual object InvokeMessage(CyrotoMessage Message)
        {
            return null;
        }

        /// <summary>
        /// 权限消息：返回false的消息不执行
        /// </summary>
        public virtual bool AuthMessage(CyrotoMessage Message)
        {
            return true;
        }

        /// <summary>
        /// 执行来自IDE（菜单、工具栏、主程序）的消息：先经AuthMessage，通过后交InvokeMessage
        /// </summary>
        public object InvokeIDEMessage(CyrotoMessage Message)
        {
            if (!AuthMessage(Message))
            {
                return null;
            }
            return InvokeMessage(Message);
        }

        /// <summary>
        /// 关闭前校验，返回false表示有未保存的数据
        /// </summary>
        public virtual bool VerifyClosing()
        {
            return true;
        }

        protected void ShowWarningMessage(string Message)
        {
            MessageBoxs.ShowWarningMessage(Message);
        }

        protected void ShowInfoMessage(string Message)
        {
            MessageBoxs.ShowInfoMessage(Message);
        }

        protected DialogResult ShowAskMessage(string Message)
        {
            return MessageBoxs.ShowAskMessage(Message);
        }

        protected DialogResult ShowCancelAskMessage(string Message)
        {
            return MessageBoxs.ShowYesNoCancelAskMessage(Message);
        }

        protected void ShowDataDialog(DataSet Data)
        {
            MessageBoxs.ShowDataDialog(Data);
        }
    }
}
