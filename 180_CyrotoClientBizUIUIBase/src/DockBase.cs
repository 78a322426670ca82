/*
 * Base of the CallBiz screens with dockable panes: a menu bar (MyMenuStrip), a toolbar
 * (MyToolStrip) and a status bar (MyStatus) around containerControl, where the subclass's panels
 * sit and DockManager docks them. SaveDockWindow notes which panes are shown; RefreshDockWindow
 * shows those again, or all of them when nothing is saved.
 */
using System.IO;
using System.Windows.Forms;
using IS.VELVETO.WinUI.Docking;

namespace Cyroto.Client.BizUI.UIBase
{
    public partial class DockBase : FormBase
    {
        protected System.Windows.Forms.ContainerControl containerControl;
        public MenuStrip MyMenuStrip;
        public ToolStrip MyToolStrip;
        public StatusStrip MyStatus;
        /// <summary>
        /// 停靠管理
        /// </summary>
        public DockingManager DockManager;

        public DockBase()
        {
            this.containerControl = new System.Windows.Forms.ContainerControl();
            this.MyMenuStrip = new MenuStrip();
            this.MyToolStrip = new ToolStrip();
            this.MyStatus = new StatusStrip();
            this.SuspendLayout();
            this.containerControl.Dock = DockStyle.Fill;
            this.containerControl.Name = "containerControl";
            this.MyMenuStrip.Name = "MyMenuStrip";
            this.MyToolStrip.Name = "MyToolStrip";
            this.MyToolStrip.ItemAdded += new ToolStripItemEventHandler(MyToolStrip_ItemAdded);
            this.MyStatus.Name = "MyStatus";
            this.Controls.Add(this.containerControl);
            this.Controls.Add(this.MyToolStrip);
            this.Controls.Add(this.MyMenuStrip);
            this.Controls.Add(this.MyStatus);
            this.MainMenuStrip = this.MyMenuStrip;
            this.ResumeLayout(false);
            this.DockManager = new DockingManager(this.containerControl, VisualStyle.IDE);
        }

        /// <summary>
        /// 只有图标的工具按钮以其提示文字为文字（图标为空白占位）
        /// </summary>
        private void MyToolStrip_ItemAdded(object sender, ToolStripItemEventArgs e)
        {
            if (e.Item is ToolStripButton && string.IsNullOrEmpty(e.Item.Text))
            {
                e.Item.Text = e.Item.ToolTipText;
            }
        }

        /// <summary>
        /// 布局文件，每种界面一个
        /// </summary>
        private string LayoutFile
        {
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), this.GetType().FullName + ".config"); }
        }

        /// <summary>
        /// 刷新布局：按保存的布局显示窗格，没有保存过就全部显示
        /// </summary>
        public void RefreshDockWindow()
        {
            DockManager.ShowAllContents();
            if (!File.Exists(LayoutFile))
            {
                return;
            }
            string[] shown = File.ReadAllLines(LayoutFile);
            foreach (Content c in DockManager.Contents)
            {
                if (System.Array.IndexOf(shown, c.Title) < 0)
                {
                    DockManager.HideContent(c);
                }
            }
        }

        /// <summary>
        /// 保存布局：记下显示着的窗格
        /// </summary>
        public void SaveDockWindow()
        {
            System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
            foreach (Content c in DockManager.Contents)
            {
                if (c.Visible)
                {
                    shown.Add(c.Title);
                }
            }
            File.WriteAllLines(LayoutFile, shown.ToArray());
        }
    }
}
