/*
 * The docking host of the main window: keeps one ContentWindow per place (the document area fills
 * the middle, the sides dock around it with splitters), tells which document is active, and saves
 * and restores which windows were open where (DockManager.config).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Cyroto.ClientUI
{
    /// <summary>
    /// 停靠管理器
    /// </summary>
    public class DockManager : Panel
    {
        private List<ContentWindow> _ContentWindows = new List<ContentWindow>();
        private Content _ActiveDocument;

        /// <summary>
        /// 活动文档改变
        /// </summary>
        public event EventHandler ActiveDocumentChanged;

        /// <summary>
        /// 当前自动隐藏的窗体
        /// </summary>
        public Content ActiveAutoHideContent { get; set; }

        /// <summary>
        /// 所有停靠窗口
        /// </summary>
        public List<ContentWindow> ContentWindows
        {
            get { return _ContentWindows; }
        }

        /// <summary>
        /// 文档区的所有窗体
        /// </summary>
        public Content[] Documents
        {
            get
            {
                List<Content> docs = new List<Content>();
                foreach (ContentWindow cw in _ContentWindows)
                {
                    if (cw.DockState == DockState.Document)
                    {
                        docs.AddRange(cw.Contents);
                    }
                }
                return docs.ToArray();
            }
        }

        /// <summary>
        /// 活动文档
        /// </summary>
        public Content ActiveDocument
        {
            get { return _ActiveDocument; }
        }

        /// <summary>
        /// 取得（没有时建立）指定停靠状态的停靠窗口；自动隐藏与停靠在同侧同用一处。
        /// </summary>
        internal ContentWindow GetContentWindow(DockState dockState)
        {
            foreach (ContentWindow cw in _ContentWindows)
            {
                if (cw.DockState == dockState)
                {
                    return cw;
                }
            }
            ContentWindow window = new ContentWindow(this, dockState);
            DockStyle side = GetSide(dockState);
            window.Dock = side;
            if (side == DockStyle.Left || side == DockStyle.Right)
            {
                window.Width = 220;
            }
            else if (side != DockStyle.Fill)
            {
                window.Height = 160;
            }
            _ContentWindows.Add(window);
            Controls.Add(window);
            if (side != DockStyle.Fill)
            {
                Splitter splitter = new Splitter();
                splitter.Dock = side;
                Controls.Add(splitter);
                Controls.SetChildIndex(splitter, 0);
                window.Tag = splitter;
            }
            // The document area is laid out last so that it fills what the sides leave.
            foreach (ContentWindow cw in _ContentWindows)
            {
                if (cw.DockState == DockState.Document)
                {
                    cw.BringToFront();
                }
            }
            return window;
        }

        private static DockStyle GetSide(DockState dockState)
        {
            switch (dockState)
            {
                case DockState.DockLeft:
                case DockState.DockLeftAutoHide:
                    return DockStyle.Left;
                case DockState.DockRight:
                case DockState.DockRightAutoHide:
                    return DockStyle.Right;
                case DockState.DockTop:
                case DockState.DockTopAutoHide:
                    return DockStyle.Top;
                case DockState.DockBottom:
                case DockState.DockBottomAutoHide:
                    return DockStyle.Bottom;
                default:
                    return DockStyle.Fill;
            }
        }

        internal void RefreshContentWindow(ContentWindow window)
        {
            window.Visible = window.Contents.Count > 0;
            Splitter splitter = window.Tag as Splitter;
            if (splitter != null)
            {
                splitter.Visible = window.Visible;
            }
            if (window.DockState == DockState.Document)
            {
                OnContentActivated(window);
            }
        }

        internal void OnContentActivated(ContentWindow window)
        {
            if (window.DockState != DockState.Document)
            {
                return;
            }
            Content active = window.ActiveContent;
            if (active != _ActiveDocument)
            {
                _ActiveDocument = active;
                if (ActiveDocumentChanged != null)
                {
                    ActiveDocumentChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 保存布局：每个打开的窗体一行（类型、停靠状态）
        /// </summary>
        public void SaveAsXml(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("DockManager");
            doc.AppendChild(root);
            foreach (ContentWindow cw in _ContentWindows)
            {
                foreach (Content content in cw.Contents)
                {
                    XmlElement item = doc.CreateElement("Content");
                    item.SetAttribute("PersistString", content.GetPersistString());
                    item.SetAttribute("DockState", cw.DockState.ToString());
                    root.AppendChild(item);
                }
            }
            doc.Save(fileName);
        }

        /// <summary>
        /// 恢复布局：由回调取得每个保存的窗体，再放回原来的位置
        /// </summary>
        public void LoadFromXml(string fileName, GetContentCallback getContent)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            foreach (XmlElement item in doc.DocumentElement.SelectNodes("Content"))
            {
                Content content = getContent(item.GetAttribute("PersistString"));
                if (content == null)
                {
                    continue;
                }
                DockState state = (DockState)Enum.Parse(typeof(DockState), item.GetAttribute("DockState"));
                content.Show(this, state);
            }
        }
    }
}
