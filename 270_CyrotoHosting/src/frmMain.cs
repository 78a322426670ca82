/*
 * A designer window: the design surface fills pnlViewHost, and two panes dock beside it, the tool
 * pane (Panel_Tool) on the left and the property pane (Panel_Property) on the right, which the
 * designers fill. A right click on the surface opens Menu_Main (cut, copy, paste, delete, run as
 * standard commands unless a designer replaces the items). On load the panes take their saved
 * layout.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;
using IS.VELVETO.WinUI.Docking;

namespace Cyroto.Hosting
{
    /// <summary>
    /// 设计器主窗口
    /// </summary>
    public class frmMain : DockBase
    {
        private HostSurface surface;
        /// <summary>
        /// 设计服务容器
        /// </summary>
        protected ServiceContainer serviceContainer;
        /// <summary>
        /// 菜单命令服务
        /// </summary>
        protected IMenuCommandService menuService;
        /// <summary>
        /// 设计中的窗体
        /// </summary>
        protected Form form;
        /// <summary>
        /// 选中的控件
        /// </summary>
        protected Control SelectedControl;

        protected ContextMenuStrip Menu_Main;
        protected Panel pnlViewHost;
        protected Panel Panel_Tool;
        protected Panel Panel_Property;

        public frmMain()
        {
            this.Menu_Main = new ContextMenuStrip();
            HostSurface.AddStandardItems(this.Menu_Main);
            this.Menu_Main.ItemClicked += new ToolStripItemClickedEventHandler(this.Menu_Main_ItemClicked);
            this.surface = new HostSurface(this.Menu_Main);
            this.serviceContainer = this.surface.ServiceContainer;
            this.menuService = this.surface.MenuService;
            this.form = this.surface.Root;
            this.surface.SelectionService.SelectionChanged += new EventHandler(this.OnSelectionChanged);

            Control view = (Control)this.surface.View;
            view.Dock = DockStyle.Fill;
            this.pnlViewHost = new Panel();
            this.pnlViewHost.Name = "pnlViewHost";
            this.pnlViewHost.Dock = DockStyle.Fill;
            this.pnlViewHost.Controls.Add(view);
            this.containerControl.Controls.Add(this.pnlViewHost);

            this.Panel_Tool = new Panel();
            this.Panel_Tool.Name = "Panel_Tool";
            this.Panel_Property = new Panel();
            this.Panel_Property.Name = "Panel_Property";
            this.DockManager.AddContentWithState(this.DockManager.Contents.Add(this.Panel_Tool, "工具箱"), State.DockLeft);
            this.DockManager.AddContentWithState(this.DockManager.Contents.Add(this.Panel_Property, "属性"), State.DockRight);
            this.Load += new EventHandler(this.frmMain_Load);
        }

        /// <summary>
        /// 当前选中的组件
        /// </summary>
        protected object[] Selection
        {
            get { return this.surface.Selection; }
        }

        /// <summary>
        /// 新建指定类型的控件
        /// </summary>
        protected Control AddControl(Type ControlType)
        {
            return this.surface.AddControl(ControlType);
        }

        /// <summary>
        /// 删除全部控件
        /// </summary>
        protected void ClearControl()
        {
            this.surface.ClearControl();
        }

        /// <summary>
        /// 删除选中的控件
        /// </summary>
        protected void DeleteControl()
        {
            foreach (object component in this.Selection)
            {
                if (component != this.form)
                {
                    this.surface.Host.DestroyComponent((IComponent)component);
                }
            }
        }

        /// <summary>
        /// 加载：窗格按保存的布局显示
        /// </summary>
        protected virtual void frmMain_Load(object sender, EventArgs e)
        {
            RefreshDockWindow();
        }

        /// <summary>
        /// 选择改变：记下主选中的控件
        /// </summary>
        protected virtual void OnSelectionChanged(object sender, EventArgs e)
        {
            this.SelectedControl = this.surface.SelectionService.PrimarySelection as Control;
        }

        private void Menu_Main_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is CommandID)
            {
                this.menuService.GlobalInvoke((CommandID)e.ClickedItem.Tag);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.surface.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
