/*
 * A window that the DockManager docks: shown into one of its ContentWindows (a tab of the document
 * area or of a side area) or on its own when floating. Closing a HideOnClose window only hides it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cyroto.ClientUI
{
    /// <summary>
    /// 停靠窗体
    /// </summary>
    public class Content : Form
    {
        private ContentWindow _ContentWindow;
        private DockManager _DockManager;
        private DockState _FloatState = DockState.Unknown;

        /// <summary>
        /// 允许的停靠状态
        /// </summary>
        public ContentStates AllowedStates { get; set; }

        /// <summary>
        /// Show(DockManager)时的停靠状态
        /// </summary>
        public DockState ShowHint { get; set; }

        /// <summary>
        /// 关闭时只隐藏
        /// </summary>
        public bool HideOnClose { get; set; }

        public Content()
        {
            AllowedStates = ContentStates.Float | ContentStates.DockLeft | ContentStates.DockRight
                | ContentStates.DockTop | ContentStates.DockBottom | ContentStates.Document;
            ShowHint = DockState.Document;
        }

        /// <summary>
        /// 所属的停靠管理器
        /// </summary>
        public DockManager DockManager
        {
            get { return _DockManager; }
        }

        /// <summary>
        /// 当前的停靠状态
        /// </summary>
        public DockState DockState
        {
            get { return _ContentWindow != null ? _ContentWindow.DockState : _FloatState; }
        }

        /// <summary>
        /// 所在的停靠窗口；设为null时从中移出并隐藏
        /// </summary>
        public ContentWindow ContentWindow
        {
            get { return _ContentWindow; }
            set
            {
                if (_ContentWindow == value)
                {
                    return;
                }
                if (_ContentWindow != null)
                {
                    _ContentWindow.RemoveContent(this);
                }
                _ContentWindow = value;
                _FloatState = value == null ? DockState.Hidden : DockState.Unknown;
                if (value != null)
                {
                    _DockManager = value.DockManager;
                    value.AddContent(this);
                }
            }
        }

        /// <summary>
        /// 按ShowHint显示在停靠管理器中
        /// </summary>
        public void Show(DockManager dockManager)
        {
            if (_DockManager == dockManager && (_ContentWindow != null || _FloatState == DockState.Float))
            {
                Activate();
                return;
            }
            Show(dockManager, ShowHint);
        }

        /// <summary>
        /// 以指定的停靠状态显示在停靠管理器中
        /// </summary>
        public void Show(DockManager dockManager, DockState dockState)
        {
            _DockManager = dockManager;
            if (dockState == DockState.Float)
            {
                ContentWindow = null;
                _FloatState = DockState.Float;
                TopLevel = true;
                FormBorderStyle = FormBorderStyle.SizableToolWindow;
                Show();
                return;
            }
            if (dockState == DockState.Hidden || dockState == DockState.Unknown)
            {
                ContentWindow = null;
                return;
            }
            ContentWindow = dockManager.GetContentWindow(dockState);
            Activate();
        }

        /// <summary>
        /// 激活窗体
        /// </summary>
        public new void Activate()
        {
            if (_ContentWindow != null)
            {
                _ContentWindow.ActivateContent(this);
            }
            else if (Visible)
            {
                base.Activate();
            }
        }

        /// <summary>
        /// 保存布局时记录的字符串
        /// </summary>
        protected internal virtual string GetPersistString()
        {
            return GetType().ToString();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!e.Cancel && HideOnClose)
            {
                e.Cancel = true;
                ContentWindow = null;
                if (TopLevel)
                {
                    Hide();
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            ContentWindow = null;
            base.OnClosed(e);
        }
    }
}
