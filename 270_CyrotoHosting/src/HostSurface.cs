/*
 * The design surface that the designers share: a blank form as root component, a menu command
 * service whose context menu is the host's Menu_Main, and the few calls the hosts make on it
 * (add a control of a type, remove all controls, the selected components).
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Cyroto.Hosting
{
    /// <summary>
    /// Design surface with a Form as root that also filters every message the application loop
    /// dispatches, so it can act on clicks before the designer gets them.
    /// </summary>
    internal class HostSurface : DesignSurface, IMessageFilter
    {
        public IDesignerHost Host;
        public MenuCommandService MenuService;
        public Form Root;

        public HostSurface(ContextMenuStrip Menu)
        {
            // The menu service is registered before BeginLoad so it is already in the service
            // container when the root designer is created during the load.
            this.MenuService = new HostMenuService(this, Menu);
            base.ServiceContainer.AddService(typeof(IMenuCommandService), this.MenuService);
            BeginLoad(typeof(Form));
            this.Host = (IDesignerHost)GetService(typeof(IDesignerHost));
            this.Root = (Form)this.Host.RootComponent;
            // From here until Dispose removes it, PreFilterMessage sees messages for every window
            // of the application, not only those on the surface.
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// 设计面上按下鼠标时选中所点的控件，右键弹起时弹出宿主的菜单（Mono 的设计器截下右键，不再转为上下文菜单消息）
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            const int WM_LBUTTONDOWN = 0x0201;
            const int WM_RBUTTONDOWN = 0x0204;
            const int WM_RBUTTONUP = 0x0205;
            // 点中设计窗体上控件内部的子控件（如卡片项的标题和输入框）时选中该控件（Mono 的设计器不截子控件的鼠标）
            if ((m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN) && this.MenuService != null)
            {
                // Walk up from the clicked window to the ancestor whose parent is the root form,
                // the top-level control on the form; a click on the form itself or outside it ends
                // the walk at null and selects nothing.
                Control control = Control.FromHandle(m.HWnd);
                while (control != null && control.Parent != this.Root)
                {
                    control = control.Parent;
                }
                // Controls put on the form without going through the designer host have no site
                // and are not selected.
                if (control != null && control.Site != null)
                {
                    this.SelectionService.SetSelectedComponents(new object[] { control });
                }
            }
            if (m.Msg == WM_RBUTTONUP && this.MenuService != null)
            {
                Control control = Control.FromHandle(m.HWnd);
                // The menu opens only when the button is released over the root form or a control
                // inside it; MousePosition is in screen coordinates, as ContextMenuStrip.Show
                // expects.
                if (control != null && (control == this.Root || this.Root.Contains(control)))
                {
                    this.MenuService.ShowContextMenu(System.Windows.Forms.Design.MenuCommands.SelectionMenu, Control.MousePosition.X, Control.MousePosition.Y);
                }
            }
            // Returning false lets every message go on to its window, so the designer still gets
            // the clicks acted on here.
            return false;
        }

        /// <summary>
        /// 设计服务容器
        /// </summary>
        public new ServiceContainer ServiceContainer
        {
            get { return base.ServiceContainer; }
        }

        /// <summary>
        /// 选择服务
        /// </summary>
        public ISelectionService SelectionService
        {
            get { return (ISelectionService)GetService(typeof(ISelectionService)); }
        }

        /// <summary>
        /// 在设计窗体上新建指定类型的控件
        /// </summary>
        public Control AddControl(Type ControlType)
        {
            Control control = (Control)this.Host.CreateComponent(ControlType);
            // CreateComponent sites the control in the host's container; setting Parent is what
            // puts it on the design form.
            control.Parent = this.Root;
            return control;
        }

        /// <summary>
        /// 删除设计窗体上的全部控件
        /// </summary>
        public void ClearControl()
        {
            // Destroying a control disposes it and takes it out of Root.Controls, so the controls
            // are copied to an array first instead of enumerating the live collection; with no
            // controls nothing happens.
            Control[] controls = new Control[this.Root.Controls.Count];
            this.Root.Controls.CopyTo(controls, 0);
            foreach (Control control in controls)
            {
                this.Host.DestroyComponent(control);
            }
        }

        /// <summary>
        /// 在右键菜单中加入剪切、复制、粘贴、删除（Tag为对应的标准命令）
        /// </summary>
        public static void AddStandardItems(ContextMenuStrip Menu)
        {
            // Each item carries its CommandID in Tag, which frmMain's ItemClicked handler passes
            // to GlobalInvoke.
            AddStandardItem(Menu, "剪切(&T)", StandardCommands.Cut);
            AddStandardItem(Menu, "复制(&C)", StandardCommands.Copy);
            AddStandardItem(Menu, "粘贴(&P)", StandardCommands.Paste);
            AddStandardItem(Menu, "删除(&D)", StandardCommands.Delete);
        }

        private static void AddStandardItem(ContextMenuStrip Menu, string Text, CommandID Command)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Text);
            item.Tag = Command;
            Menu.Items.Add(item);
        }

        /// <summary>
        /// 释放：菜单命令服务释放时要向设计面取选择服务，故在设计面释放之前先释放并移出服务容器
        /// （服务容器释放时会再次释放设计面，此时已无菜单命令服务）
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.MenuService != null)
            {
                MenuCommandService menu = this.MenuService;
                this.MenuService = null;
                // Removing the filter stops the application loop from calling PreFilterMessage on
                // a disposed surface.
                Application.RemoveMessageFilter(this);
                base.ServiceContainer.RemoveService(typeof(IMenuCommandService));
                menu.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 当前选中的组件
        /// </summary>
        public object[] Selection
        {
            get
            {
                // The array is sized from SelectionCount, so with nothing selected an empty array
                // is returned.
                ISelectionService s = this.SelectionService;
                object[] selection = new object[s.SelectionCount];
                s.GetSelectedComponents().CopyTo(selection, 0);
                return selection;
            }
        }
    }

    /// <summary>
    /// 设计面右键时弹出宿主的菜单
    /// </summary>
    internal class HostMenuService : MenuCommandService
    {
        private ContextMenuStrip Menu;

        public HostMenuService(IServiceProvider Provider, ContextMenuStrip Menu)
            : base(Provider)
        {
            this.Menu = Menu;
        }

        /// <summary>
        /// menuID is ignored: whatever menu the designer asks for, the host's single
        /// ContextMenuStrip is shown at the given screen point.
        /// </summary>
        public override void ShowContextMenu(CommandID menuID, int x, int y)
        {
            this.Menu.Show(x, y);
        }
    }
}
