/*
 * One area of the DockManager (the document area or a side) holding its windows as tabs; the close
 * button at the right of the tab strip closes the active window as its own Close does.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyroto.ClientUI
{
    /// <summary>
    /// 停靠窗口
    /// </summary>
    public class ContentWindow : Panel
    {
        private TabControl tabControl;
        private Button closeButton;
        private List<Content> _Contents = new List<Content>();

        internal ContentWindow(DockManager dockManager, DockState dockState)
        {
            DockManager = dockManager;
            DockState = dockState;
            tabControl = new TabControl();
            tabControl.Dock = DockStyle.Fill;
            tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);
            Controls.Add(tabControl);
            closeButton = new Button();
            closeButton.Text = "X";
            closeButton.Padding = new Padding(0);
            closeButton.Font = new System.Drawing.Font(Font.FontFamily, 6f);
            closeButton.Size = new System.Drawing.Size(20, 18);
            closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeButton.Location = new System.Drawing.Point(Width - closeButton.Width - 2, 1);
            closeButton.Click += new EventHandler(closeButton_Click);
            Controls.Add(closeButton);
            closeButton.BringToFront();
        }

        /// <summary>
        /// 所属的停靠管理器
        /// </summary>
        public DockManager DockManager { get; private set; }

        /// <summary>
        /// 停靠状态
        /// </summary>
        public DockState DockState { get; private set; }

        /// <summary>
        /// 其中的窗体
        /// </summary>
        public List<Content> Contents
        {
            get { return _Contents; }
        }

        /// <summary>
        /// 当前选中的窗体
        /// </summary>
        public Content ActiveContent
        {
            get
            {
                TabPage page = tabControl.SelectedTab;
                return page == null ? null : page.Tag as Content;
            }
        }

        internal void AddContent(Content content)
        {
            content.TopLevel = false;
            content.FormBorderStyle = FormBorderStyle.None;
            content.Dock = DockStyle.Fill;
            TabPage page = new TabPage(content.Text);
            page.Tag = content;
            page.Controls.Add(content);
            content.TextChanged += new EventHandler(content_TextChanged);
            _Contents.Add(content);
            tabControl.TabPages.Add(page);
            content.Show();
            DockManager.RefreshContentWindow(this);
        }

        internal void RemoveContent(Content content)
        {
            content.TextChanged -= new EventHandler(content_TextChanged);
            _Contents.Remove(content);
            TabPage page = FindPage(content);
            if (page != null)
            {
                page.Controls.Remove(content);
                tabControl.TabPages.Remove(page);
            }
            DockManager.RefreshContentWindow(this);
        }

        internal void ActivateContent(Content content)
        {
            TabPage page = FindPage(content);
            if (page != null)
            {
                tabControl.SelectedTab = page;
            }
            DockManager.OnContentActivated(this);
        }

        private TabPage FindPage(Content content)
        {
            foreach (TabPage page in tabControl.TabPages)
            {
                if (page.Tag == content)
                {
                    return page;
                }
            }
            return null;
        }

        private void content_TextChanged(object sender, EventArgs e)
        {
            TabPage page = FindPage(sender as Content);
            if (page != null)
            {
                page.Text = ((Content)sender).Text;
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Content content = ActiveContent;
            if (content != null)
            {
                content.Close();
            }
        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            DockManager.OnContentActivated(this);
        }
    }
}
