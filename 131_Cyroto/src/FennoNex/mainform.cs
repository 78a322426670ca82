/*
 * Hosts a docking main window that holds business controls as documents or docked panes. It builds
 * menus, a toolbar and a status strip, and shows or hides menu items according to ClientLoginInfo
 * flags. It publishes these UI pieces in Cache.CustomCache for other modules to use. The
 * WinUILayout members add, find, move and remove BaseDocument panes through dockManager, and
 * record each key they open in Keys. The closing handlers walk Keys to save each control's dock
 * layout and check for unsaved data. The Help menu posts encoded registration data to configured
 * URLs, and it can start an upgrade in a separate process.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Common.Encoder;
using Cyroto.Bases;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using static Cyroto.Common.ContextCache.ClientLoginInfos;

namespace FennoNex
{
    /// <summary>
    /// 主窗口类
    /// </summary>
    public class MainForm : Cyroto.Bases.CyrotoForm, Cyroto.Interfaces.WinUILayout
    {
        /// <summary>
        /// Docking host that fills the client area; every document and pane lookup below walks its
        /// ContentWindows. It also loads and saves the layout file DockManager.config.
        /// </summary>
        private Cyroto.ClientUI.DockManager dockManager;

        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStrip ClientTool;
        private System.Windows.Forms.StatusStrip ClientStatus;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemWindows;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExplorer;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemNavBarExplorer;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemProperty;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemToolBox;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOutput;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTaskList;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelpSubject;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAbout;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPage;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCommonTasks;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem 每日一贴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_检查升级;

        private System.Windows.Forms.ToolStripMenuItem OpenLayout;
        private System.Windows.Forms.ToolStripMenuItem SaveLayout;
        private System.Windows.Forms.ToolStripMenuItem DelLayout;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemComeback;

        #region private controls
        /// <summary>
        /// Single instances of the tool panes, reused each time the layout file is read or a menu
        /// item shows one. GetContentFromPersistString returns these same objects, so a restored
        /// layout and later menu clicks act on one instance per pane.
        /// </summary>
        private AllTasks m_allTasks = new AllTasks();
        private CommonTasks m_commonTasks = new CommonTasks();
        private Toolbox m_toolbox = new Toolbox();
        private OutputWindow m_outputWindow = new OutputWindow();
        private TaskList m_taskList = new TaskList();
        private PropertyWindow m_propertywindow = new PropertyWindow();
        /// <summary>
        /// Start page. MainForm_Load opens it only if a restored layout has not already docked it,
        /// which is judged by its DockManager being null.
        /// </summary>
        private ClientWebPage dummyWebPage = new ClientWebPage();
        private System.Windows.Forms.ToolStripMenuItem messageClientItem;
        /// <summary>
        /// Read by the layout menu commands (open, save, restore), which act only when it holds a
        /// ControlStandard.
        /// </summary>
        protected Cyroto.Bases.ControlBases.ControlBase CurrentControl; //当前具有活动状态的窗体
        /// <summary>
        /// Keys passed to ActiveControl and AddControl when they create a new document. FormClosing
        /// and ToolStripMenuItemComeback_Click loop over it, skip entries that are not strings, and
        /// skip keys whose document is gone. Remove does not take keys out of this list.
        /// </summary>
        private System.Collections.ArrayList _Keys = new System.Collections.ArrayList();
        protected bool NotCheclClosing = false;
        /// <summary>
        /// Set by the two restore-layout commands so that closing does not write the layouts just
        /// cleared back to disk. Nothing in this form resets it, so it stays set for the rest of
        /// the session.
        /// </summary>
        protected bool NotSaveDocs = false;//不保存当前打开的窗体的停靠状态
        #endregion

        #region WinUILayout 成员
        /// <summary>
        /// 获取集合
        /// </summary>
        public System.Collections.ArrayList Keys
        {
            get { return _Keys; }
            set { _Keys = value; }
        }
        #endregion
        /// <summary>
        /// 系统内部指针
        /// </summary>
        private Dictionary<string, string> SysDic;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MainForm()
        {
            //   
            // Windows 窗体设计器支持所必需的
            //

            this.InitializeComponent();
            // Publishes the main menu under a fixed cache key and overwrites any earlier entry.
            // This means a second MainForm instance replaces the reference held by the first.
            if (!Cache.CustomCache.Contains("IDE主菜单"))
            {
                Cache.CustomCache.Add("IDE主菜单", this.MainMenuStrip);
            }
            else
            {
                Cache.CustomCache["IDE主菜单"] = this.MainMenuStrip;
            }
            // Publishes the toolbar the same way, so other modules can add buttons to ClientTool
            // without a reference to this form.
            if (!Cache.CustomCache.Contains("IDE主工具栏"))
            {
                Cache.CustomCache.Add("IDE主工具栏", GetToolStrip());
            }
            else
            {
                Cache.CustomCache["IDE主工具栏"] = GetToolStrip();
            }
            // Subscribes the virtual handlers to the private document events, so subclasses that
            // override MainForm_DocumentClosing or MainForm_DocumentClosed are called whenever
            // OnDocumentClosing or OnDocumentClosed fires.
            DocumentClosingEvent += new FormClosingEventHandler(MainForm_DocumentClosing);
            DocumentClosedEvent += new FormClosedEventHandler(MainForm_DocumentClosed);
            // Sends changes of the active pane to dockManager_ActiveDocumentChanged, which passes
            // them on to the MainForm_ActivateDocument hook only for document-area panes.
            dockManager.ActiveDocumentChanged += new EventHandler(dockManager_ActiveDocumentChanged);
            // Clears the title and icon that InitializeComponent set, so the window starts with a
            // blank caption and no icon.
            this.Text = "";
            this.Icon = null;
            // Two close paths are wired: the legacy Closing event, bound in InitializeComponent to
            // MainForm_Closing, and FormClosing bound here. MainForm_Closing calls
            // MainForm_FormClosing itself and then unsubscribes it.
            this.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
        }

        /// <summary>
        /// After the main form closes, ends this thread's message loop and the application. Any
        /// exception from either call is swallowed so that shutdown goes on.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                Application.ExitThread();
                Application.Exit();
            }
            catch
            { }
        }

        void MainForm_Activated(object sender, EventArgs e)
        {
            try
            {
                this.NotCheclClosing = true;
                for (int i = 0; i < Keys.Count; i++)
                {
                    if (!(Keys[i] is string))
                    {
                        continue;
                    }
                    else
                    {
                        string _Key = Keys[i].ToString();
                        Cyroto.Bases.ControlBases.ControlBase cControl = GetControl(_Key, Cyroto.Interfaces.LayoutDockType.DockFill);
                        if (cControl == null)
                        {
                            continue;
                        }
                        if (cControl is ControlStandard)
                        {
                            try
                            {
                                if (!NotSaveDocs)
                                {
                                    ((ControlStandard)cControl).LoadDockWindow();
                                }
                            }
                            catch
                            { }
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Runs the save-and-verify pass over every open document-area control. It returns at once
        /// if an earlier handler has already cancelled.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }
            try
            {
                this.NotCheclClosing = true;
                // Only entries of Keys that are strings and still resolve to a control in Document
                // state take part. Side-docked panes are not checked, because GetControl is asked
                // for DockFill only.
                for (int i = 0; i < Keys.Count; i++)
                {
                    if (!(Keys[i] is string))
                    {
                        continue;
                    }
                    else
                    {
                        string _Key = Keys[i].ToString();
                        Cyroto.Bases.ControlBases.ControlBase cControl = GetControl(_Key, Cyroto.Interfaces.LayoutDockType.DockFill);
                        if (cControl == null)
                        {
                            continue;
                        }
                        if (cControl is ControlStandard)
                        {
                            try
                            {
                                // Each ControlStandard saves its own dock layout first, unless a
                                // restore-layout command set NotSaveDocs. A failed save is ignored
                                // so that it cannot block closing.
                                if (!NotSaveDocs)
                                {
                                    ((ControlStandard)cControl).SaveDockWindow();
                                }
                            }
                            catch
                            { }
                        }
                        //校验
                        Cyroto.Interfaces.IClose cIClose = cControl;
                        if (!cIClose.VerifyClosing())
                        {
                            // The prompt appears once for each control with unsaved changes. The
                            // first Cancel sets e.Cancel and stops the loop, so the controls after
                            // it are neither saved nor checked.
                            if (MessageBox.Show("数据已经变化，关闭窗口将丢失您已经更改的信息。点击\"确定\"关闭窗口，点击\"取消\"继续编辑。", "提示",
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, which owns imageList. It then lets the base form
            // dispose the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Besides the fixed layout, several items get their visibility from ClientLoginInfo string
        /// flags, which are compared to "1", "2" and "3". The message client item needs HAVEMSG
        /// "1". Daily work needs HAVEFLOW "1". Check-upgrade needs both AUTODOWN and HAVEREG "1".
        /// Version conversion and purchase are hidden when NEEDREG is "1". The services item is
        /// hidden when HAVEREG is "1" and VERTYPE is "2" or "3". Extra Help items carry '@' tags
        /// that item_Click dispatches on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.ClientTool = new System.Windows.Forms.ToolStrip();
            this.ClientStatus = new System.Windows.Forms.StatusStrip();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPage = new System.Windows.Forms.ToolStripMenuItem();
            this.messageClientItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCommonTasks = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemNavBarExplorer = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.DelLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemComeback = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelpSubject = new System.Windows.Forms.ToolStripMenuItem();
            this.每日一贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_检查升级 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemProperty = new System.Windows.Forms.ToolStripMenuItem();

            this.ToolStripMenuItemToolBox = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTaskList = new System.Windows.Forms.ToolStripMenuItem();
            this.dockManager = new Cyroto.ClientUI.DockManager();

            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();

            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            // 
            // ClientTool
            // 
            this.ClientTool.Location = new System.Drawing.Point(0, 24);
            this.ClientTool.Name = "ClientTool";
            this.ClientTool.Size = new System.Drawing.Size(1027, 34);
            this.ClientTool.TabIndex = 3;
            this.ClientTool.Text = "工具栏";
            this.ClientTool.AutoSize = false;
            this.ClientTool.ItemClicked += new ToolStripItemClickedEventHandler(ClientTool_ItemClicked);
            // 
            // ClientStatus
            // 
            this.ClientStatus.Location = new System.Drawing.Point(0, 702);
            this.ClientStatus.Name = "ClientStatus";
            this.ClientStatus.Size = new System.Drawing.Size(1027, 22);
            this.ClientStatus.TabIndex = 4;
            this.ClientStatus.AutoSize = false;
            this.ClientStatus.Text = "statusStrip1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFile,
            this.ToolStripMenuItemWindows,
            this.ToolStripMenuItemHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1027, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ToolStripMenuItemFile
            // 
            this.ToolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemExit});
            this.ToolStripMenuItemFile.Name = "ToolStripMenuItemFile";
            this.ToolStripMenuItemFile.Size = new System.Drawing.Size(41, 20);
            this.ToolStripMenuItemFile.Text = "文件";
            // 
            // ToolStripMenuItemExit
            // 
            this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
            this.ToolStripMenuItemExit.Size = new System.Drawing.Size(154, 22);
            this.ToolStripMenuItemExit.Text = "退出    Alt+F4";
            this.ToolStripMenuItemExit.Click += new EventHandler(ToolStripMenu_Click);
            // 
            // ToolStripMenuItemWindows
            // 
            this.ToolStripMenuItemWindows.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemPage,
            this.messageClientItem,
            this.ToolStripMenuItemCommonTasks,
            this.ToolStripMenuItemExplorer,
            this.ToolStripMenuItemNavBarExplorer,
            this.SaveLayout,
            this.OpenLayout,
            this.DelLayout,
            this.ToolStripMenuItemComeback});
            this.ToolStripMenuItemWindows.Name = "ToolStripMenuItemWindows";
            this.ToolStripMenuItemWindows.Size = new System.Drawing.Size(41, 20);
            this.ToolStripMenuItemWindows.Text = "窗口";
            // 
            // ToolStripMenuItemPage
            // 
            this.ToolStripMenuItemPage.Name = "ToolStripMenuItemPage";
            this.ToolStripMenuItemPage.Size = new System.Drawing.Size(208, 22);
            this.ToolStripMenuItemPage.Text = "首页面(&F)";
            this.ToolStripMenuItemPage.Click += new EventHandler(ToolStripMenu_Click);
            //
            //messageClientItem
            //
            this.messageClientItem.Name = "messageClientItem";
            this.messageClientItem.Size = new System.Drawing.Size(208, 22);
            this.messageClientItem.Text = "消息客户端";
            this.messageClientItem.Click += new EventHandler(menuItemMsgClient_Click);
            if (ClientLoginInfo.HAVEMSG != "1")
            {
                this.messageClientItem.Visible = false;
            }
            // 
            // ToolStripMenuItemCommonTasks
            // 
            this.ToolStripMenuItemCommonTasks.Name = "ToolStripMenuItemCommonTasks";
            this.ToolStripMenuItemCommonTasks.Size = new System.Drawing.Size(208, 22);
            this.ToolStripMenuItemCommonTasks.Text = "日常工作(&T)";
            this.ToolStripMenuItemCommonTasks.Click += new EventHandler(ToolStripMenu_Click);
            if (ClientLoginInfo.HAVEFLOW != "1")
            {
                this.ToolStripMenuItemCommonTasks.Visible = false;
            }
            // 
            // ToolStripMenuItemExplorer
            // 
            this.ToolStripMenuItemExplorer.Name = "ToolStripMenuItemExplorer";
            this.ToolStripMenuItemExplorer.Size = new System.Drawing.Size(208, 22);
            this.ToolStripMenuItemExplorer.Text = "树型模块列表(&L)";
            this.ToolStripMenuItemExplorer.Click += new EventHandler(ToolStripMenu_Click);
            // 
            // ToolStripMenuItemNavBarExplorer
            // 
            this.ToolStripMenuItemNavBarExplorer.Name = "ToolStripMenuItemNavBarExplorer";
            this.ToolStripMenuItemNavBarExplorer.Size = new System.Drawing.Size(208, 22);
            this.ToolStripMenuItemNavBarExplorer.Text = "抽屉式模块列表(&L)";
            this.ToolStripMenuItemNavBarExplorer.Click += new EventHandler(ToolStripMenu_Click);
            // 
            // SaveLayout
            // 
            this.SaveLayout.Name = "SaveLayout";
            this.SaveLayout.Size = new System.Drawing.Size(208, 22);
            this.SaveLayout.Text = "保存布局(&S)";
            this.SaveLayout.Click += new EventHandler(SaveLayout_Click);
            // 
            // OpenLayout
            // 
            this.OpenLayout.Name = "OpenLayout";
            this.OpenLayout.Size = new System.Drawing.Size(208, 22);
            this.OpenLayout.Text = "打开布局(&O)";
            this.OpenLayout.Click += new EventHandler(OpenLayout_Click);
            // 
            // DelLayout
            // 
            this.DelLayout.Name = "DelLayout";
            this.DelLayout.Size = new System.Drawing.Size(208, 22);
            this.DelLayout.Text = "恢复当前窗口原始状态(&R)";
            this.DelLayout.Click += new EventHandler(DelLayout_Click);
            // 
            // ToolStripMenuItemComeback
            // 
            this.ToolStripMenuItemComeback.Name = "ToolStripMenuItemComeback";
            this.ToolStripMenuItemComeback.Size = new System.Drawing.Size(208, 22);
            this.ToolStripMenuItemComeback.Text = "恢复所有窗口原始状态(&A)";
            this.ToolStripMenuItemComeback.Click += new EventHandler(ToolStripMenuItemComeback_Click);
            // 
            // ToolStripMenuItemHelp
            // 
            this.ToolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { 
            this.ToolStripMenuItemHelpSubject,
            this.每日一贴ToolStripMenuItem,
            this.ToolStripMenuItem_检查升级});
            this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
            this.ToolStripMenuItemHelp.Size = new System.Drawing.Size(41, 20);
            this.ToolStripMenuItemHelp.Text = "帮助";
            // 
            // ToolStripMenuItemHelpSubject
            // 
            this.ToolStripMenuItemHelpSubject.Name = "ToolStripMenuItemHelpSubject";
            this.ToolStripMenuItemHelpSubject.Size = new System.Drawing.Size(136, 22);
            this.ToolStripMenuItemHelpSubject.Text = "帮助主题(&H)";
            this.ToolStripMenuItemHelpSubject.Click += new EventHandler(ToolStripMenu_Click);
            // 
            // 每日一贴ToolStripMenuItem
            //  
            this.每日一贴ToolStripMenuItem.Name = "每日一贴ToolStripMenuItem";
            this.每日一贴ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.每日一贴ToolStripMenuItem.Text = "每日一贴(&E)";
            this.每日一贴ToolStripMenuItem.Click += new EventHandler(ToolStripMenu_Click);
            //
            // ToolStripMenuItem_检查升级
            //
            this.ToolStripMenuItem_检查升级.Name = "ToolStripMenuItem_检查升级";
            this.ToolStripMenuItem_检查升级.Size = new System.Drawing.Size(136, 22);
            this.ToolStripMenuItem_检查升级.Text = "检查升级(C)";
            this.ToolStripMenuItem_检查升级.Click += new EventHandler(ToolStripMenuItem_检查升级_Click);
            this.ToolStripMenuItem_检查升级.Visible = false;
            if (ClientLoginInfo.AUTODOWN == "1" && ClientLoginInfo.HAVEREG == "1")
            {
                this.ToolStripMenuItem_检查升级.Visible = true;
            }
            ToolStripMenuItem TSMTH = new ToolStripMenuItem();
            //转换版本
            TSMTH = new ToolStripMenuItem();
            TSMTH.Text = "转换版本";
            TSMTH.Tag = "@CONVERTVER";
            TSMTH.Click += new EventHandler(item_Click);
            if (ClientLoginInfo.NEEDREG == "1")
            {
                TSMTH.Visible = false;
            }
            this.ToolStripMenuItemHelp.DropDownItems.Add(TSMTH);
            //购买
            TSMTH = new ToolStripMenuItem();
            TSMTH.Text = "购买产品";
            TSMTH.Tag = "@BUY";
            TSMTH.Click += new EventHandler(item_Click);
            if (ClientLoginInfo.NEEDREG == "1")
            {
                TSMTH.Visible = false;
            }
            this.ToolStripMenuItemHelp.DropDownItems.Add(TSMTH);
            //技术论坛
            TSMTH = new ToolStripMenuItem();
            TSMTH.Text = "技术论坛";
            TSMTH.Tag = "@GOFM";
            TSMTH.Click += new EventHandler(item_Click);
            this.ToolStripMenuItemHelp.DropDownItems.Add(TSMTH);
            //官方网站
            TSMTH = new ToolStripMenuItem();
            TSMTH.Text = "官方网站";
            TSMTH.Tag = "@MAINPAGE";
            TSMTH.Click += new EventHandler(item_Click);
            this.ToolStripMenuItemHelp.DropDownItems.Add(TSMTH);
            //网上帮助文档
            TSMTH = new ToolStripMenuItem();
            TSMTH.Text = "网上帮助文档";
            TSMTH.Tag = "@NETHELP";
            TSMTH.Click += new EventHandler(item_Click);
            this.ToolStripMenuItemHelp.DropDownItems.Add(TSMTH);
            //版本更新记录
            TSMTH = new ToolStripMenuItem();
            TSMTH.Text = "版本更新记录";
            TSMTH.Tag = "@VERSIONUPDATE";
            TSMTH.Click += new EventHandler(item_Click);
            this.ToolStripMenuItemHelp.DropDownItems.Add(TSMTH);
            //服务与说明
            TSMTH = new ToolStripMenuItem();
            TSMTH.Text = "服务与说明";
            TSMTH.Tag = "@GUANGGAO";
            TSMTH.Click += new EventHandler(item_Click);
            this.ToolStripMenuItemHelp.DropDownItems.Add(TSMTH);
            if ((ClientLoginInfo.HAVEREG == "1" && ClientLoginInfo.VERTYPE == "2")
                || (ClientLoginInfo.HAVEREG == "1" && ClientLoginInfo.VERTYPE == "3"))
            {
                TSMTH.Visible = false;
            }
            // 
            // ToolStripMenuItemAbout
            // 
            this.ToolStripMenuItemAbout.Name = "ToolStripMenuItemAbout";
            this.ToolStripMenuItemAbout.Size = new System.Drawing.Size(136, 22);
            this.ToolStripMenuItemAbout.Text = "关于(A)";
            this.ToolStripMenuItemAbout.Click += new EventHandler(ToolStripMenu_Click);
            this.ToolStripMenuItemHelp.DropDownItems.Add(ToolStripMenuItemAbout);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(149, 6);
            // 
            // ToolStripMenuItemProperty
            // 
            this.ToolStripMenuItemProperty.Name = "ToolStripMenuItemProperty";
            this.ToolStripMenuItemProperty.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemProperty.Text = "属性窗口";
            this.ToolStripMenuItemProperty.Visible = false;
            this.ToolStripMenuItemProperty.Click += new EventHandler(ToolStripMenu_Click);
            // 
            // ToolStripMenuItemToolBox
            // 
            this.ToolStripMenuItemToolBox.Name = "ToolStripMenuItemToolBox";
            this.ToolStripMenuItemToolBox.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemToolBox.Text = "工具箱";
            this.ToolStripMenuItemToolBox.Visible = false;
            this.ToolStripMenuItemToolBox.Click += new EventHandler(ToolStripMenu_Click);
            // 
            // ToolStripMenuItemOutput
            // 
            this.ToolStripMenuItemOutput.Name = "ToolStripMenuItemOutput";
            this.ToolStripMenuItemOutput.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemOutput.Text = "输出窗口";
            this.ToolStripMenuItemOutput.Visible = false;
            this.ToolStripMenuItemOutput.Click += new EventHandler(ToolStripMenu_Click);
            // 
            // ToolStripMenuItemTaskList
            // 
            this.ToolStripMenuItemTaskList.Name = "ToolStripMenuItemTaskList";
            this.ToolStripMenuItemTaskList.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemTaskList.Text = "任务栏";
            this.ToolStripMenuItemTaskList.Visible = false;
            this.ToolStripMenuItemTaskList.Click += new EventHandler(ToolStripMenu_Click);
            // 
            // dockManager
            // 
            this.dockManager.ActiveAutoHideContent = null;
            this.dockManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockManager.Location = new System.Drawing.Point(0, 49);
            this.dockManager.Name = "dockManager";
            this.dockManager.Size = new System.Drawing.Size(1027, 653);
            this.dockManager.TabIndex = 1;

            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);

            this.ClientSize = new System.Drawing.Size(1027, 724);
            this.Controls.Add(this.dockManager);
            this.Controls.Add(this.ClientTool);
            this.Controls.Add(this.ClientStatus);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "客户端";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);

            this.Closing += new CancelEventHandler(MainForm_Closing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// get the systemp parameter
        /// </summary>
        /// <returns></returns>
        private String GetParameter()
        {
            // Fills the config DataSet from GetConfigStruct with sixteen values from
            // ClientLoginInfo: contact details, product, version, machine code and version type.
            // Every item_Click branch and the upgrade request send this string.
            DataSet ds = Cyroto.ClientConfig.GetConfigStruct();
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGMAN", "VALUE", ClientLoginInfo.REGMAN);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGDEP", "VALUE", ClientLoginInfo.REGDEP);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGADD", "VALUE", ClientLoginInfo.REGADD);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGPOST", "VALUE", ClientLoginInfo.REGPOST);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGMPHONE", "VALUE", ClientLoginInfo.REGMPHONE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGPHONE", "VALUE", ClientLoginInfo.REGPHONE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGDADD", "VALUE", ClientLoginInfo.REGDADD);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGDEMAIL", "VALUE", ClientLoginInfo.REGDEMAIL);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGQQ", "VALUE", ClientLoginInfo.REGQQ);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGMSN", "VALUE", ClientLoginInfo.REGMSN);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "REGMPAGE", "VALUE", ClientLoginInfo.REGMPAGE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "PRODUCT", "VALUE", ClientLoginInfo.PRODUCT);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "VERSION", "VALUE", ClientLoginInfo.VERSION);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "APPFLAG", "VALUE", ClientLoginInfo.APPFLAG);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "MASHINECODE", "VALUE", ClientLoginInfo.MASHINECODE);
            DataSetCoder.SetProperty(ref ds, 0, "NAME", "VERTYPE", "VALUE", ClientLoginInfo.VERTYPE);
            // Turns the DataSet into a single form field. The serialized text is UTF-8 encoded,
            // then Base64 encoded, and every '+' is replaced by "<**>". For example, Base64
            // "ab+c/d=" becomes "MYPARA=ab<**>c/d=". The '+' replacement keeps form or query
            // decoding on the server from reading it as a space. The '/' and '=' characters are
            // left as they are.
            string str = Cyroto.Common.Encoder.DataSetCoder.Serialize(ds);
            byte[] bt = System.Text.Encoding.UTF8.GetBytes(str);
            string enstr = System.Convert.ToBase64String(bt);
            enstr = enstr.Replace("+", "<**>");
            str = "MYPARA=" + enstr;
            return str;
        }
        /// <summary>
        /// 帮助菜单中附加菜单项的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_Click(object sender, EventArgs e)
        {
            // Every dynamically added Help item shares this handler. An item without a Tag does
            // nothing.
            object _tagvalue = ((ToolStripMenuItem)sender).Tag;
            if (_tagvalue == null)
            {
                return;
            }
            string _tag = _tagvalue.ToString();
            // The parameter string is built before the tag is known, so it is computed even for
            // the local-program branch that never uses it.
            string ToUrl = GetParameter();
            // Starts a helper executable from the startup folder. The process is started directly,
            // with no try/catch, so a missing file raises out of the click handler.
            if (_tag == "@GUANGGAO")
            {
                System.Diagnostics.Process.Start(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "advertising.exe"));
            }
            if (_tag == "@VERSIONUPDATE")
            {
                string str = ClientLoginInfo.VERSIONUPDATE.Trim();
                if (str.StartsWith("http://"))
                {
                    str = str + "?" + ToUrl;
                    System.Diagnostics.Process.Start(str);
                }
            }
            if (_tag == "@CONVERTVER")
            {
                String strURL = ClientLoginInfo.OURACTIVEADD.Trim();
                if (strURL.StartsWith("http://"))
                {
                    // Builds the conversion endpoint next to the configured activation page by
                    // replacing everything after the last '/'. So ".../svc/Active.aspx" becomes
                    // ".../svc/ChangeVer.aspx".
                    strURL = strURL.Substring(0, strURL.LastIndexOf("/") + 1) + "ChangeVer.aspx";
                    HttpWebRequest wbrqV = null;
                    try
                    {
                        wbrqV = (HttpWebRequest)WebRequest.Create(strURL);
                        wbrqV.ContentType = "application/x-www-form-urlencoded";
                        wbrqV.AllowAutoRedirect = false;
                        wbrqV.UserAgent = "Mozilla/4.0 (compatible; MSIE 5.01; Windows NT 5.0)";
                        wbrqV.Timeout = 60000;
                        wbrqV.KeepAlive = true;
                        // The body is the MYPARA string converted with the system default code
                        // page. Its length must be set before GetRequestStream, or the POST would
                        // fail.
                        byte[] requestBuffer = System.Text.Encoding.Default.GetBytes(ToUrl);
                        wbrqV.ContentLength = requestBuffer.Length;
                        wbrqV.Method = "POST";
                        Stream postDataStream = wbrqV.GetRequestStream();
                        postDataStream.Write(requestBuffer, 0, requestBuffer.Length);
                        postDataStream.Close();
                    }
                    catch
                    {
                        // Both stages are guarded: a failure while sending and a failure while
                        // reading show the same network message. A send failure returns before any
                        // response is read.
                        MessageBox.Show("请检查你的网络配置情况,确保可以正常上网\r\n若配置正常,请与软件发布商联系", "测试网络");
                        return;
                    }
                    try
                    {
                        HttpWebResponse wbrp = (HttpWebResponse)wbrqV.GetResponse();
                        Stream _stream = wbrp.GetResponseStream();
                        // Only text responses of at most 4096*1024 = 4,194,304 bytes are read.
                        // Anything else ends silently. A response with no length header reports -1
                        // and passes this check.
                        if (!(wbrp.ContentType.ToLower().StartsWith("text/") && wbrp.ContentLength <= 4096 * 1024))
                        {
                            wbrp.Close();
                            return;
                        }
                        Encoding _encoding = System.Text.Encoding.Default;
                        // Pulls the charset from the Content-Type header. "charset".Length + 1
                        // equals the 8 characters of "charset=". For "text/plain; charset=utf-8",
                        // _pos is 12 and the substring from 20 is "utf-8". A trailing parameter or
                        // an unknown name makes GetEncoding throw, and the code falls back to the
                        // default code page.
                        int _pos = wbrp.ContentType.ToLower().IndexOf("charset=");
                        if (_pos != -1)
                        {
                            try
                            {
                                _encoding = System.Text.Encoding.GetEncoding(wbrp.ContentType.Substring(_pos + "charset".Length + 1));
                            }
                            catch
                            {
                                _encoding = System.Text.Encoding.Default;
                            }
                        }
                        string _document = new StreamReader(_stream, _encoding).ReadToEnd();
                        wbrp.Close();
                        // A body containing the server's error-page redirect path means the
                        // endpoint itself failed. The user is then shown the URL to check.
                        if (!_document.Contains("/service/ErrorMsg.aspx?aspxerrorpath=/service/ChangeVer.aspx"))
                        {
                            // A body containing "对不起" (sorry) or an empty body is treated as a
                            // refusal and shown to the user as it is. Any other text is taken as
                            // the new version type.
                            if (!(_document.Contains("对不起") || string.IsNullOrEmpty(_document)))
                            {
                                // The whole response text is stored as VERTYPE. If it also parses
                                // as an integer of 2 or more, AUTODOWN is set to "1". For example,
                                // "3" sets both values, while "1" sets only VERTYPE. The user is
                                // told to log in again, since ClientLoginInfo in memory is not
                                // updated here.
                                Cyroto.ClientConfig.SetSysConfigValue("GCZL", "VERTYPE", _document);
                                Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("版本已经转换成功!恭喜你!请你重新登陆系统");
                                int iValue;
                                if (int.TryParse(_document, out iValue))
                                {
                                    if (iValue >= 2)
                                    {
                                        Cyroto.ClientConfig.SetSysConfigValue("GCZL", "AUTODOWN", "1");
                                    }
                                }
                            }
                            else
                            {
                                Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage(_document);
                            }
                        }
                        else
                        {
                            MessageBox.Show("请先检查" + strURL + "此链接地址");
                        }
                    }
                    catch
                    {
                        MessageBox.Show("请检查你的网络配置情况,确保可以正常上网\r\n若配置正常,请与软件发布商联系", "测试网络");
                    }
                }
            }
            if (_tag == "@BUY")
            {
                String strURL = ClientLoginInfo.BUYADD.Trim();
                if (strURL.StartsWith("http://"))
                {
                    strURL = strURL + "?" + ToUrl;
                    System.Diagnostics.Process.Start(strURL);
                }
            }
            if (_tag == "@GOFM")
            {
                String strURL = ClientLoginInfo.OURFM.Trim();
                if (strURL.StartsWith("http://"))
                {
                    strURL = strURL + "?" + ToUrl;
                    System.Diagnostics.Process.Start(strURL);
                }
            }
            if (_tag == "@MAINPAGE")
            {
                String strURL = ClientLoginInfo.OURMAINPAGE.Trim();
                if (strURL.StartsWith("http://"))
                {
                    strURL = strURL + "?" + ToUrl;
                    System.Diagnostics.Process.Start(strURL);
                }
            }
            if (_tag == "@NETHELP")
            {
                String strURL = ClientLoginInfo.OURHELPPAGE.Trim();
                if (strURL.StartsWith("http://"))
                {
                    strURL = strURL + "?" + ToUrl;
                    System.Diagnostics.Process.Start(strURL);
                }
            }
        }

        /// <summary>
        /// 更新服务器
        /// 启动进程
        /// </summary>
        private void UpdateApplication()
        {
            // Runs the upgrade check on a new thread so the menu click returns at once. The thread
            // is not marked as background, so a slow request can keep the process alive after the
            // form closes.
            System.Threading.Thread _Thread = new System.Threading.Thread(Upgrade);
            _Thread.Start();
        }
        /// <summary>
        /// 接受服务器的升级补丁
        /// </summary>
        private void Upgrade()
        {
            // Same POST protocol as version conversion: the MYPARA body, a 60-second timeout, no
            // redirects, and responses limited to text. The target is the configured update
            // address itself.
            String strURL = ClientLoginInfo.OURUPDATEADD.Trim();
            String ToUrl = GetParameter();
            if (strURL.StartsWith("http://"))
            {
                HttpWebRequest wbrq = null;
                try
                {
                    wbrq = (HttpWebRequest)WebRequest.Create(strURL);
                    wbrq.ContentType = "application/x-www-form-urlencoded";
                    wbrq.AllowAutoRedirect = false;
                    wbrq.UserAgent = "Mozilla/4.0 (compatible; MSIE 5.01; Windows NT 5.0)";
                    wbrq.Timeout = 60000;
                    wbrq.KeepAlive = true;
                    byte[] requestBuffer = System.Text.Encoding.Default.GetBytes(ToUrl);
                    wbrq.ContentLength = requestBuffer.Length;
                    wbrq.Method = "POST";
                    Stream postDataStream = wbrq.GetRequestStream();
                    postDataStream.Write(requestBuffer, 0, requestBuffer.Length);
                    postDataStream.Close();
                }
                catch
                {
                    MessageBox.Show("请检查你的网络配置情况,确保可以正常上网\r\n若配置正常,请与软件发布商联系", "测试网络");
                    return;
                }
                try
                {
                    HttpWebResponse wbrp = (HttpWebResponse)wbrq.GetResponse();
                    Stream _stream = wbrp.GetResponseStream();
                    // The size and content-type check and the charset parsing match item_Click:
                    // the 4,194,304-byte limit and the 8-character "charset=" offset.
                    if (!(wbrp.ContentType.ToLower().StartsWith("text/") && wbrp.ContentLength <= 4096 * 1024))
                    {
                        wbrp.Close();
                        return;
                    }
                    Encoding _encoding = System.Text.Encoding.Default;
                    int _pos = wbrp.ContentType.ToLower().IndexOf("charset=");
                    if (_pos != -1)
                    {
                        try
                        {
                            _encoding = System.Text.Encoding.GetEncoding(wbrp.ContentType.Substring(_pos + "charset".Length + 1));
                        }
                        catch
                        {
                            _encoding = System.Text.Encoding.Default;
                        }
                    }
                    string _document = new StreamReader(_stream, _encoding).ReadToEnd();
                    wbrp.Close();

                    try
                    {
                        // The error-page path checked here lacks the "/service" prefix that the
                        // conversion branch uses, so only this update page's error redirect is
                        // recognised.
                        if (!_document.Contains("/ErrorMsg.aspx?aspxerrorpath=/Update.aspx"))
                        {
                            if (!(_document.Contains("对不起") || string.IsNullOrEmpty(_document)))
                            {
                                // An AUTODOWN of "0" only tells the user that a paid update
                                // exists. Any other value, including an empty one, launches the
                                // updater.
                                string AutoDown = ClientLoginInfo.AUTODOWN.Trim();
                                if (AutoDown == "0")
                                {
                                    MessageBox.Show("程序已有最新版本,请你付费后即可自动更新,谢谢！", "自动升级提示！", MessageBoxButtons.OK);
                                }
                                else
                                {
                                    Process process = new Process();
                                    ProcessStartInfo si = new ProcessStartInfo();
                                    si.FileName = "ApplicationUpdate.exe";
                                    si.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
                                    si.WindowStyle = ProcessWindowStyle.Normal;
                                    // Passes data to the updater through a file in the startup
                                    // folder. The file holds the server response and the update
                                    // URL joined by "&&&", for example "<response>&&&<url>" on one
                                    // line. The file is closed by the using block before the
                                    // updater starts.
                                    using (StreamWriter sw = File.CreateText(System.Windows.Forms.Application.StartupPath + "\\TempUpdateServicePath.txt"))
                                    {
                                        sw.WriteLine(_document + "&&&" + strURL);
                                    }
                                    // The updater receives the path of that file as its only
                                    // argument. It runs with the startup folder as its working
                                    // directory, so the relative name "ApplicationUpdate.exe" is
                                    // looked for there.
                                    si.Arguments = System.Windows.Forms.Application.StartupPath + "\\TempUpdateServicePath.txt";
                                    process.StartInfo = si;
                                    process.Start();
                                }
                            }
                            else
                            {
                                MessageBox.Show(_document);
                            }
                        }
                        else
                        {
                            MessageBox.Show("请先检查" + strURL + "此链接地址");
                        }
                    }
                    catch
                    { }

                }
                catch
                {
                    MessageBox.Show("请检查你的网络配置情况,确保可以正常上网\r\n若配置正常,请与软件发布商联系", "测试网络");
                }
            }
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void MainForm_Load(object sender, System.EventArgs e)
        {
            //加载缓存并登记为业务窗体的停靠管理器
            Cyroto.Services.Agent.LoadCache();
            // Registers this form under a fixed GUID cache key, so business forms elsewhere can
            // reach it as their docking host.
            Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"] = this;
            #region "菜单加载"
            // Menu captions get '&' mnemonics and Alt shortcuts here, after InitializeComponent,
            // so the designer captions without mnemonics are replaced at load time.
            this.ToolStripMenuItemFile.Text = "文件(&F)";
            this.ToolStripMenuItemFile.ShortcutKeys = (System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Alt);//快捷菜单
            this.ToolStripMenuItemWindows.Text = "窗口(&W)";
            this.ToolStripMenuItemWindows.ShortcutKeys = (System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Alt);//快捷菜单
            this.ToolStripMenuItemHelp.Text = "帮助(&H)";
            this.ToolStripMenuItemHelp.ShortcutKeys = (System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Alt);//快捷菜单
            #endregion
            #region 窗口快捷菜单
            // F5–F9 map to the layout and explorer commands. F1 and F2 open help and the daily
            // tip. The About and check-upgrade shortcuts need Ctrl+Shift+Alt held together.
            this.SaveLayout.ShortcutKeys = (System.Windows.Forms.Keys.F5);//快捷菜单
            this.OpenLayout.ShortcutKeys = (System.Windows.Forms.Keys.F6);//快捷菜单
            this.DelLayout.ShortcutKeys = (System.Windows.Forms.Keys.F7);//快捷菜单
            this.ToolStripMenuItemExplorer.ShortcutKeys = (System.Windows.Forms.Keys.F8);//快捷菜单
            this.ToolStripMenuItemNavBarExplorer.ShortcutKeys = (System.Windows.Forms.Keys.F9);//快捷菜单
            #endregion
            #region 帮助快捷菜单
            this.ToolStripMenuItemHelpSubject.ShortcutKeys = (System.Windows.Forms.Keys.F1);//快捷菜单
            this.每日一贴ToolStripMenuItem.ShortcutKeys = (System.Windows.Forms.Keys.F2);
            this.ToolStripMenuItemAbout.ShortcutKeys = (System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.A);//快捷菜单
            this.ToolStripMenuItem_检查升级.ShortcutKeys = (System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.C);//快捷菜单
            #endregion
            #region 加入映射表
            // Publishes the three top-level menus under fixed keys. Add is used only when the key
            // is missing, because Add on a key that already exists would fail.
            if (Cache.CustomCache.ContainsKey("文件菜单_00000001"))
            {
                Cache.CustomCache["文件菜单_00000001"] = ToolStripMenuItemFile;
            }
            else
            {
                Cache.CustomCache.Add("文件菜单_00000001", ToolStripMenuItemFile);
            }
            if (Cache.CustomCache.ContainsKey("窗口菜单_00000001"))
            {
                Cache.CustomCache["窗口菜单_00000001"] = ToolStripMenuItemWindows;
            }
            else
            {
                Cache.CustomCache.Add("窗口菜单_00000001", ToolStripMenuItemWindows);
            }

            if (Cache.CustomCache.ContainsKey("帮助菜单_00000001"))
            {
                Cache.CustomCache["帮助菜单_00000001"] = ToolStripMenuItemHelp;
            }
            else
            {
                Cache.CustomCache.Add("帮助菜单_00000001", ToolStripMenuItemHelp);
            }
            #endregion
            // Restores the saved docking layout, if one exists. Each persisted pane is turned back
            // into an object through GetContentFromPersistString. MainForm_Closing writes the file
            // on every close attempt.
            string _Path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "DockManager.config");
            if (System.IO.File.Exists(_Path))
                dockManager.LoadFromXml(_Path, new Cyroto.ClientUI.GetContentCallback(GetContentFromPersistString));
            // Built only after the cache is loaded, because the labels read user and role names
            // from ClientLoginInfo.
            AddStatusStrip();

            // Starts the configured auto-run components and hides the top-level menu whose caption
            // is "协作(&C)" (collaboration), if another module has added it.
            LoadAutoRun(new string[] { "协作(&C)" });
            try
            {
                // The navigation explorer hook is empty here. Subclasses override it, and any
                // exception they throw at startup is ignored so that loading goes on.
                this.menuItemNavBarExplorer_Click(sender, e);
            }
            catch
            { }
            //首页面（开始页）
            if (dummyWebPage.DockManager == null)
            {
                // Shows the start page only if the restored layout did not already dock it. This
                // avoids showing the same instance twice.
                menuItemPage_Click(sender, e);
            }
        }
        /// <summary>
        /// 根据属性值隐藏相应的菜单
        /// </summary>
        /// <param name="MenuCaption">菜单标题</param>
        private void HideMenuItem(String MenuCaption)
        {
            // Looks only at top-level menu items, and compares their Text exactly, including any
            // '&' mnemonic, to the trimmed caption. Every matching item is hidden, and a caption
            // with no match does nothing.
            MenuStrip ms = GetMainMenu();
            foreach (ToolStripItem toolMenuItem in ms.Items)
            {
                if (toolMenuItem.Text == MenuCaption.Trim())
                {
                    toolMenuItem.Visible = false;
                }
            }
        }
        /// <summary>
        /// 加载自动运行组件
        /// </summary>
        private void LoadAutoRun(String[] HidedMenuItem)
        {
            // Each auto-run entry has the form "className;classPath". Entries with fewer than two
            // parts are skipped, and parts after the second are ignored. So "Ns.Runner ;
            // lib\\r.dll" yields class "Ns.Runner" and path "lib\\r.dll" after trimming.
            String[] AutoRunConfigs = Cyroto.ClientConfig.GetAutoRuns();
            for (int i = 0; i < AutoRunConfigs.Length; i++)
            {
                String[] strArr = Spliter.SplitString(AutoRunConfigs[i], ";");
                if (strArr.Length < 2)
                {
                    continue;
                }
                String className = strArr[0].Trim();
                String classPath = strArr[1].Trim();

                Object autoRunObj = Cyroto.Services.Agent.GetCellMthdInstance(className, classPath);
                // Objects that do not implement IAutoRun, or null, are created but never started.
                if (autoRunObj is Cyroto.Interfaces.IAutoRun)
                {
                    Cyroto.Interfaces.IAutoRun _autoRun = autoRunObj as Cyroto.Interfaces.IAutoRun;
                    _autoRun.Start();
                }
            }
            if (HidedMenuItem != null)
            {
                for (int i = 0; i < HidedMenuItem.Length; i++)
                {
                    HideMenuItem(HidedMenuItem[i]);
                }
            }
        }
        /// <summary>
        /// 关闭程序 提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void MainForm_Closing(object sender, CancelEventArgs e)
        {
            // The docking layout is saved before the exit question, so it is written even when the
            // user then chooses No.
            string _Path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "DockManager.config");
            dockManager.SaveAsXml(_Path);
            if (MessageBox.Show("确定要退出系统?", "退出", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Runs the FormClosing save-and-verify pass now, with fresh arguments, so an
                // unsaved-data refusal can still cancel the close before the exit dialog appears.
                FormClosingEventArgs fe = new FormClosingEventArgs(CloseReason.UserClosing, false);
                MainForm_FormClosing(this, fe);
                if (fe.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                // Unsubscribing stops WinForms from running the same pass a second time when it
                // raises FormClosing after this handler. Without it, the layouts would be saved
                // twice and the prompts could repeat.
                this.FormClosing -= new FormClosingEventHandler(MainForm_FormClosing);
                // Shown modally, so the helper processes are ended only after this dialog closes.
                AppExitForm f = new AppExitForm();
                f.ShowDialog();
                System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcesses();
                // The five helper executables in the startup folder that this client may have
                // launched. Only processes whose main module has exactly one of these full paths
                // are ended.
                string[] AntiKillerFileName = new string[] {System.Windows.Forms.Application.StartupPath+"\\advertising.exe",
                System.Windows.Forms.Application.StartupPath+"\\SuperActionApp.exe",System.Windows.Forms.Application.StartupPath+"\\RailwayDataEditor.exe",
            System.Windows.Forms.Application.StartupPath+"\\EverydayPaste.exe",System.Windows.Forms.Application.StartupPath+"\\CyrotoAgent.exe"};
                // The process name is compared both with and without its extension, because
                // ProcessName normally has no ".exe". The full path is then checked to confirm it
                // is this install's copy. Reading MainModule can throw for processes the app
                // cannot inspect, and such processes are skipped.
                for (int i = procs.Length - 1; i >= 0; i--)
                {
                    for (int j = 0; j < AntiKillerFileName.Length; j++)
                    {
                        String nm = System.IO.Path.GetFileName(AntiKillerFileName[j]).ToLower();
                        String nmWithOutEx = System.IO.Path.GetFileNameWithoutExtension(AntiKillerFileName[j]).ToLower();
                        try
                        {
                            if (procs[i].ProcessName.ToLower() == nm || procs[i].ProcessName.ToLower() == nmWithOutEx)
                            {
                                if (procs[i].MainModule.FileName.ToLower() == AntiKillerFileName[j].ToLower())
                                {
                                    try
                                    {
                                        procs[i].Kill();//终止
                                        procs[i].Close();
                                    }
                                    catch
                                    { }
                                }
                            }
                        }
                        catch
                        { }
                    }
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Callback for LoadFromXml. It maps each persisted type name to the matching pane instance
        /// field, and returns null for any other name, such as BaseDocument windows. The start page
        /// title is reset because the saved layout does not keep it.
        /// </summary>
        public virtual Cyroto.ClientUI.Content GetContentFromPersistString(string persistString)
        {
            if (persistString == typeof(AllTasks).ToString())
                return m_allTasks;
            else if (persistString == typeof(CommonTasks).ToString())
                return m_commonTasks;
            else if (persistString == typeof(Toolbox).ToString())
                return m_toolbox;
            else if (persistString == typeof(OutputWindow).ToString())
                return m_outputWindow;
            else if (persistString == typeof(TaskList).ToString())
                return m_taskList;
            else if (persistString == typeof(PropertyWindow).ToString())
                return m_propertywindow;
            else if (persistString == typeof(ClientWebPage).ToString())
            {
                dummyWebPage.Text = "首页面";
                return dummyWebPage;
            }
            else
                return null;
        }
        /// <summary>
        /// 恢复布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DelLayout_Click(object sender, System.EventArgs e)
        {
            // Deletes the active control's saved dock layout and reloads its default arrangement.
            // It then sets NotSaveDocs so closing does not write the old layout back.
            if (CurrentControl != null)
            {
                if (CurrentControl is ControlStandard)
                {
                    ControlStandard c = CurrentControl as ControlStandard;
                    c.DeleteDocklogFile();
                    c.RefreshDockWindow();
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeInfoMessage("删除当前窗口停靠状态记录文件成功。");
                    this.NotSaveDocs = true;
                }
            }
        }
        /// <summary>
        /// 打开布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenLayout_Click(object sender, System.EventArgs e)
        {
            // Reloads the active control's panes from its saved dock layout. It does nothing when
            // no ControlStandard is active.
            if (CurrentControl != null)
            {
                if (CurrentControl is ControlStandard)
                {
                    ControlStandard c = CurrentControl as ControlStandard;
                    c.RefreshDockWindow();
                }
            }
        }
        /// <summary>
        /// 保存布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveLayout_Click(object sender, System.EventArgs e)
        {
            // Writes the active control's current dock layout and shows a timed confirmation. This
            // is the same call that closing makes for each open control.
            if (CurrentControl != null)
            {
                if (CurrentControl is ControlStandard)
                {
                    ControlStandard c = CurrentControl as ControlStandard;
                    c.SaveDockWindow();
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeInfoMessage("保存当前窗口停靠状态记录文件成功。");
                }
            }
        }
        /// <summary>
        /// 检查升级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_检查升级_Click(object sender, EventArgs e)
        {
            UpdateApplication();
        }

        private void ClientTool_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        /// <summary>
        /// 各种菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenu_Click(object sender, EventArgs e)
        {
            // One handler serves most fixed menu items. It dispatches by comparing the sender with
            // each field, so an item that matches no field does nothing.
            ToolStripMenuItem cms = sender as ToolStripMenuItem;
            if (cms.Equals(ToolStripMenuItemExit))
            {
                menuItemExit_Click(sender, e);
            }
            else if (cms.Equals(ToolStripMenuItemExplorer))
            {
                menuItemSolutionExplorer_Click(sender, e);
            }
            else if (cms.Equals(ToolStripMenuItemNavBarExplorer))
            {
                menuItemNavBarExplorer_Click(sender, e);
            }
            else if (cms.Equals(ToolStripMenuItemOutput))
            {
                menuItemOutputWindow_Click(sender, e);
            }
            else if (cms.Equals(ToolStripMenuItemProperty))
            {
                menuItemPropertyWindow_Click(sender, e);
            }
            else if (cms.Equals(ToolStripMenuItemTaskList))
            {
                menuItemTaskList_Click(sender, e);
            }
            else if (cms.Equals(ToolStripMenuItemToolBox))
            {
                menuItemToolbox_Click(sender, e);
            }
            else if (cms.Equals(ToolStripMenuItemPage))
            {
                menuItemPage_Click(sender, e);
            }
            else if (cms.Equals(ToolStripMenuItemCommonTasks))
            {
                menuItemCommonTasks_Click(sender, e);
            }
            else if (cms.Equals(ToolStripMenuItemHelpSubject))
            {
                try
                {
                    // Opens the compiled help file from the "help" folder. A missing file or
                    // viewer is silently ignored.
                    System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\help\\HddHelp.chm");
                }
                catch
                { }
            }
            else if (cms.Equals(ToolStripMenuItemAbout))
            {
                menuItemAbout_Click(sender, e);
            }
            else if (cms.Equals(每日一贴ToolStripMenuItem))
            {
                // Unlike the help branch, this launch has no try/catch, so a missing executable
                // throws out of the click handler.
                System.Diagnostics.Process.Start(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "EverydayPaste.exe"));
            }
            else if (cms.Equals(ToolStripMenuItemComeback))
            {
                ToolStripMenuItemComeback_Click(sender, e);
            }
        }
        /// <summary>
        /// 清除所有窗口的停靠状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemComeback_Click(object sender, EventArgs e)
        {
            // Deletes and recreates the whole cfg\Docks folder, removing every control's saved
            // dock layout at once. A failure here skips the success message but still goes on to
            // refresh the open controls.
            string _Path = System.Windows.Forms.Application.StartupPath + @"\cfg\Docks";
            try
            {
                if (System.IO.Directory.Exists(_Path))
                {
                    System.IO.Directory.Delete(_Path, true);
                }
                System.IO.Directory.CreateDirectory(_Path);
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeInfoMessage("已清除当前所有已经打开的窗体的停靠状态！");
            }
            catch
            { }
            try
            {
                // Refreshes each open document-area control so it shows its default arrangement.
                // Each refresh failure is ignored, so one control cannot stop the others.
                for (int i = 0; i < Keys.Count; i++)
                {
                    if (!(Keys[i] is string))
                    {
                        continue;
                    }
                    else
                    {
                        string _Key = Keys[i].ToString();
                        Cyroto.Bases.ControlBases.ControlBase cControl = GetControl(_Key, Cyroto.Interfaces.LayoutDockType.DockFill);
                        if (cControl == null)
                        {
                            continue;
                        }
                        if (cControl is ControlStandard)
                        {
                            try
                            {
                                ((ControlStandard)cControl).RefreshDockWindow();
                            }
                            catch
                            { }
                        }
                    }
                }
            }
            catch
            { }
            this.NotSaveDocs = true;
        }
        /// <summary>
        /// 打开文件 如果不是接收打开的，则放到当前窗口控制内开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemOpen_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = System.Windows.Forms.Application.ExecutablePath;
            openFileDialog.Filter = "rtf files (*.rtf)|*.rtf|txt files (*.txt)|*.txt|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string file = openFileDialog.FileName;
                string fileName = System.IO.Path.GetFileName(file);

                // Duplicate check by file name only, against document titles. So two files with
                // the same name in different folders cannot both be opened.
                if (FindContent(fileName) != null)
                {
                    System.Windows.Forms.MessageBox.Show("文档: " + fileName + " 已经打开！");
                    return;
                }

                // Creates an empty document titled with the file name and docks it. Only the title
                // comes from the chosen file here.
                BaseDocument doc = new BaseDocument();
                doc.Text = fileName;
                doc.Show(dockManager);
            }
        }

        /// <summary>
        /// 新建文件
        /// </summary>
        public virtual void menuItemNew_Click(object sender, System.EventArgs e)
        {
            BaseDocument doc = new BaseDocument();

            // Picks the first free title "DocumentN" by counting up from 1. If Document1 and
            // Document2 are open, the loop ends with Document3. Gaps are reused, so after
            // Document1 is closed the next new document is again Document1.
            int i = 1;
            string text = "Document" + i.ToString();
            while (FindContent(text) != null)
            {
                i++;
                text = "Document" + i.ToString();
            }
            doc.Text = text;
            doc.Show(dockManager);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemNavBarExplorer_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemSolutionExplorer_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemPropertyWindow_Click(object sender, System.EventArgs e)
        {
            // These handlers dock the single shared pane instance each time. Their menu items are
            // hidden in InitializeComponent, so they run only when a subclass shows or calls them.
            m_propertywindow.Show(dockManager);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemToolbox_Click(object sender, System.EventArgs e)
        {
            m_toolbox.Show(dockManager);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemOutputWindow_Click(object sender, System.EventArgs e)
        {
            m_outputWindow.Show(dockManager);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemTaskList_Click(object sender, System.EventArgs e)
        {
            m_taskList.Show(dockManager);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemCommonTasks_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemExit_Click(object sender, System.EventArgs e)
        {
            // Close raises Closing, so the exit confirmation, the save pass and the helper cleanup
            // all run through MainForm_Closing.
            Close();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemHelpSubject_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemAbout_Click(object sender, System.EventArgs e)
        {
            AppHelp help = new AppHelp();
            help.ShowDialog();
        }

        /// <summary>
        /// Resets the title before docking, because a restored layout can leave the start page with
        /// another caption.
        /// </summary>
        public virtual void menuItemPage_Click(object sender, System.EventArgs e)
        {
            dummyWebPage.Text = "首页面";
            dummyWebPage.Show(dockManager);
        }

        /// <summary>
        ///
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void menuItemMsgClient_Click(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public virtual Cyroto.ClientUI.Content FindContent(string text)
        {
            // Searches only documents in the document area, and returns the first whose Text
            // matches exactly. Docked side panes are not searched.
            Cyroto.ClientUI.Content[] contents = dockManager.Documents;

            foreach (Cyroto.ClientUI.Content c in contents)
            {
                if (c.Text == text)
                    return c;
            }
            return null;
        }
        #region WinUILayout 成员
        /// <summary>
        /// Activates the pane already registered under Key in the requested state. Otherwise it
        /// creates an empty BaseDocument with that key and records the key in Keys.
        /// </summary>
        public void ActiveControl(string Key, Cyroto.Interfaces.LayoutDockType DockType)
        {
            BaseDocument _doc = SelectBaseDocument(Key, DockType);
            if (_doc != null)
            {
                _doc.Activate();
                return;
            }

            // The title gets a numeric suffix when other panes have a Description equal to Key.
            // For example, with two such panes the new title is "Key(2)". The count looks at
            // Description, not Key.
            int count = GetCountOfContentWindows(Key);
            string C_Text = Key;
            if (count != 0)
                C_Text = Key + "(" + count.ToString() + ")";

            //根据状态添加窗体
            _doc = new BaseDocument();
            _doc.Text = C_Text;
            _doc.Key = Key;
            // A DockFill pane may only be a document. Any other type may float or dock on any
            // side, and GetDockState picks the side it starts on.
            if (DockType == Cyroto.Interfaces.LayoutDockType.DockFill)
            {
                _doc.AllowedStates = Cyroto.ClientUI.ContentStates.Document;
            }
            else
            {
                _doc.AllowedStates = Cyroto.ClientUI.ContentStates.Float
                        | Cyroto.ClientUI.ContentStates.DockBottom | Cyroto.ClientUI.ContentStates.DockLeft
                        | Cyroto.ClientUI.ContentStates.DockRight | Cyroto.ClientUI.ContentStates.DockTop;
            }
            _doc.Show(dockManager, GetDockState(DockType));
            Keys.Add(Key);
        }
        /// <summary>
        /// 把控件添加到窗体上
        /// </summary>
        /// <param name="Key">控件的唯一标识</param>
        /// <param name="ToAddControl">添加的控件</param>
        /// <param name="DockType">要添加的停靠位置</param>
        public void AddControl(string Key, string Description, System.Drawing.Icon icon, Cyroto.Bases.ControlBases.ControlBase ToAddControl, Cyroto.Interfaces.LayoutDockType DockType, string ReferenceKey)
        {
            // Embeds ToAddControl in a pane under Key. If a pane with that key exists, it is
            // activated when it already sits in the requested place, or moved into a window there.
            // Float does nothing, and UnDockable is rejected here.
            if (DockType == Cyroto.Interfaces.LayoutDockType.UnDockable)
                throw new ArgumentException("参数DockType的停靠状态无效.");
            // Same title rule as ActiveControl, but counted on Description. With no existing pane
            // described "Orders", the title stays "Orders". With one, it becomes "Orders(1)".
            int count = GetCountOfContentWindows(Description);
            string C_Text = Description;
            if (count != 0)
                C_Text = Description + "(" + count.ToString() + ")";
            BaseDocument doc = null;
            switch (DockType)
            {
                case Cyroto.Interfaces.LayoutDockType.DockRight:
                case Cyroto.Interfaces.LayoutDockType.DockTop:
                case Cyroto.Interfaces.LayoutDockType.DockLeft:
                case Cyroto.Interfaces.LayoutDockType.DockBottom:
                    // UnDockable makes SelectBaseDocument search all eight side and auto-hide
                    // states, so a pane on any side is found before deciding whether to move it.
                    doc = SelectBaseDocument(Key, Cyroto.Interfaces.LayoutDockType.UnDockable);
                    if (doc != null)
                    {
                        // GetLayoutDockType folds auto-hide into its side, so a pane in
                        // DockLeftAutoHide counts as already on the left when DockLeft is
                        // requested.
                        if (GetLayoutDockType(doc.DockState) == DockType)
                        {
                            doc.Activate();
                        }
                        else
                        {
                            doc.EmbedControlBase = ToAddControl;

                            // Moving prefers the window that holds the pane named by ReferenceKey,
                            // so the two end up tabbed together. Otherwise the first window found
                            // in the target state is used.
                            Cyroto.ClientUI.ContentWindow[] contentWindows = SelectContentWindow(GetDockState(DockType));
                            Cyroto.ClientUI.ContentWindow ContentWindow = GetContentWindow(ReferenceKey, contentWindows);
                            if (contentWindows != null)
                            {
                                if (ContentWindow != null)
                                {
                                    doc.ContentWindow = ContentWindow;
                                }
                                else
                                {
                                    doc.ContentWindow = contentWindows[0];
                                }
                                if (icon != null) doc.Icon = icon;
                            }
                            else
                            {
                                // No window exists yet in the target state, so the pane is
                                // detached and a new one is shown there. That new pane is not
                                // added to Keys.
                                doc.ContentWindow = null;
                                doc = new BaseDocument();
                                doc.EmbedControlBase = ToAddControl;
                                doc.Text = C_Text;
                                doc.Key = Key;
                                doc.AllowedStates = Cyroto.ClientUI.ContentStates.Float
                                    | Cyroto.ClientUI.ContentStates.DockBottom
                                    | Cyroto.ClientUI.ContentStates.DockLeft
                                    | Cyroto.ClientUI.ContentStates.DockRight
                                    | Cyroto.ClientUI.ContentStates.DockTop;
                                if (icon != null) doc.Icon = icon;
                                doc.Show(dockManager, GetDockState(DockType));
                            }
                        }
                    }
                    else
                    {
                        doc = new BaseDocument();
                        doc.EmbedControlBase = ToAddControl;
                        doc.Text = C_Text;
                        doc.Key = Key;
                        doc.AllowedStates = Cyroto.ClientUI.ContentStates.Float
                            | Cyroto.ClientUI.ContentStates.DockBottom
                            | Cyroto.ClientUI.ContentStates.DockLeft
                            | Cyroto.ClientUI.ContentStates.DockRight
                            | Cyroto.ClientUI.ContentStates.DockTop;
                        if (icon != null) doc.Icon = icon;
                        doc.Show(dockManager, GetDockState(DockType));
                        Keys.Add(Key);
                    }
                    break;
                case Cyroto.Interfaces.LayoutDockType.DockFill:
                    // For DockFill only panes already in Document state are looked up. Side-docked
                    // panes with the same key are not found here, so a second pane is created.
                    doc = SelectBaseDocument(Key, Cyroto.Interfaces.LayoutDockType.DockFill);
                    if (doc != null)
                    {
                        // GetLayoutDockType maps Document and every non-side state, such as Float
                        // or Hidden, to DockFill, so a found pane is always activated. The move
                        // code below is reached only through that mapping.
                        if (GetLayoutDockType(doc.DockState) == DockType)
                        {
                            doc.Activate();
                            break;
                        }

                        doc.EmbedControlBase = ToAddControl;

                        Cyroto.ClientUI.ContentWindow[] contentWindows = SelectContentWindow(GetDockState(DockType));
                        if (contentWindows != null)
                        {
                            doc.ContentWindow = contentWindows[0];
                            if (icon != null) doc.Icon = icon;
                        }
                        else
                        {
                            doc.ContentWindow = null;
                            doc = new BaseDocument();
                            doc.EmbedControlBase = ToAddControl;
                            doc.Text = C_Text;
                            doc.Key = Key;
                            doc.AllowedStates = Cyroto.ClientUI.ContentStates.Document;
                            if (icon != null) doc.Icon = icon;
                            doc.Show(dockManager, GetDockState(DockType));
                        }
                    }
                    else
                    {
                        doc = new BaseDocument();
                        doc.EmbedControlBase = ToAddControl;
                        doc.Text = C_Text;
                        doc.Key = Key;
                        doc.AllowedStates = Cyroto.ClientUI.ContentStates.Document;
                        if (icon != null) doc.Icon = icon;
                        doc.Show(dockManager, GetDockState(DockType));
                        Keys.Add(Key);
                    }
                    break;
                case Cyroto.Interfaces.LayoutDockType.Float:
                    break;
            }
        }

        /// <summary>
        /// True only when a pane with this key exists in the states SelectBaseDocument searches for
        /// DockType. Float always returns false.
        /// </summary>
        public bool Contains(string Key, Cyroto.Interfaces.LayoutDockType DockType)
        {
            BaseDocument doc = SelectBaseDocument(Key, DockType);
            return doc != null;
        }

        public Cyroto.Bases.ControlBases.ControlBase GetControl(string Key, Cyroto.Interfaces.LayoutDockType DockType)
        {
            BaseDocument doc = SelectBaseDocument(Key, DockType);
            // Returns null both when no pane exists and when the pane's embedded control is not a
            // ControlBase.
            return doc != null ? doc.EmbedControlBase as Cyroto.Bases.ControlBases.ControlBase : null;
        }

        public void Hide(string Key, Cyroto.Interfaces.LayoutDockType DockType)
        {
            BaseDocument doc = SelectBaseDocument(Key, DockType);
            if (doc != null)
            {
                // Clearing ContentWindow detaches the pane from its window. This differs from
                // Remove, which closes it.
                doc.ContentWindow = null;
            }
        }

        /// <summary>
        /// Despite its name, returns the Key of the first pane whose Description matches, or null.
        /// Auto-hide windows are searched before pinned ones, and Float always gives null.
        /// </summary>
        public string IndexOf(string Description, Cyroto.Interfaces.LayoutDockType DockType)
        {
            // The empty-string start value is never returned: each branch returns or breaks to the
            // final null.
            string index = string.Empty;
            switch (DockType)
            {
                case Cyroto.Interfaces.LayoutDockType.DockTop:
                    index = GetBaseDocument(Description, Cyroto.ClientUI.DockState.DockTopAutoHide);
                    if (index != null) return index;
                    return GetBaseDocument(Description, Cyroto.ClientUI.DockState.DockTop);
                case Cyroto.Interfaces.LayoutDockType.DockBottom:
                    index = GetBaseDocument(Description, Cyroto.ClientUI.DockState.DockBottomAutoHide);
                    if (index != null) return index;
                    return GetBaseDocument(Description, Cyroto.ClientUI.DockState.DockBottom);
                case Cyroto.Interfaces.LayoutDockType.DockLeft:
                    index = GetBaseDocument(Description, Cyroto.ClientUI.DockState.DockLeftAutoHide);
                    if (index != null) return index;
                    return GetBaseDocument(Description, Cyroto.ClientUI.DockState.DockLeft);
                case Cyroto.Interfaces.LayoutDockType.DockRight:
                    index = GetBaseDocument(Description, Cyroto.ClientUI.DockState.DockRightAutoHide);
                    if (index != null) return index;
                    return GetBaseDocument(Description, Cyroto.ClientUI.DockState.DockRight);
                case Cyroto.Interfaces.LayoutDockType.DockFill:
                    return GetBaseDocument(Description, Cyroto.ClientUI.DockState.Document);
                case Cyroto.Interfaces.LayoutDockType.Float:
                    break;
            }
            return null;
        }

        public void Remove(string Key, Cyroto.Interfaces.LayoutDockType DockType)
        {
            switch (DockType)
            {
                case Cyroto.Interfaces.LayoutDockType.DockTop:
                    // For side types, only the auto-hide copy is closed when both exist, because
                    // the pinned search runs only when the auto-hide one finds nothing.
                    if (!RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.DockTopAutoHide))
                        RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.DockTop);
                    break;
                case Cyroto.Interfaces.LayoutDockType.DockBottom:
                    if (!RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.DockBottomAutoHide))
                        RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.DockBottom);
                    break;
                case Cyroto.Interfaces.LayoutDockType.DockLeft:
                    if (!RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.DockLeftAutoHide))
                        RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.DockLeft);
                    break;
                case Cyroto.Interfaces.LayoutDockType.DockRight:
                    if (!RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.DockRightAutoHide))
                        RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.DockRight);
                    break;
                case Cyroto.Interfaces.LayoutDockType.DockFill:
                    RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.Document);
                    break;
                case Cyroto.Interfaces.LayoutDockType.Float:
                    break;
            }

            //另一种
            RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.Float);
            RemoveBaseDocument(Key, Cyroto.ClientUI.DockState.Hidden);
        }

        public object InvokeControlMessage(Cyroto.Interfaces.CyrotoMessage Message, Cyroto.Bases.ControlBases.ControlBase ToInvokeControl)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public object InvokeControlMessage(Cyroto.Interfaces.CyrotoMessage Message, string Key)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
        /// <summary>
        /// 获取窗体
        /// </summary>
        /// <param name="Key">关键值</param>
        /// <param name="DockType">窗体状态</param>
        /// <returns></returns>
        private BaseDocument SelectBaseDocument(string Key, Cyroto.Interfaces.LayoutDockType DockType)
        {
            // Finds a pane by Key only in the states that DockType covers. Pinned windows are
            // searched before auto-hide windows on each side. UnDockable covers all sides in the
            // order left, right, top, bottom.
            BaseDocument doc;
            switch (DockType)
            {
                case Cyroto.Interfaces.LayoutDockType.DockTop:
                    Cyroto.ClientUI.ContentWindow[] DockTopContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockTop);
                    doc = GetBaseDocument(Key, DockTopContentWindows);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockTopAtoHideContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockTopAutoHide);
                    return GetBaseDocument(Key, DockTopAtoHideContentWindows);
                case Cyroto.Interfaces.LayoutDockType.DockBottom:
                    Cyroto.ClientUI.ContentWindow[] DockBottomContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockBottom);
                    doc = GetBaseDocument(Key, DockBottomContentWindows);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockBottomAtoHideContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockBottomAutoHide);
                    return GetBaseDocument(Key, DockBottomAtoHideContentWindows);
                case Cyroto.Interfaces.LayoutDockType.DockLeft:
                    Cyroto.ClientUI.ContentWindow[] DockLeftContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockLeft);
                    doc = GetBaseDocument(Key, DockLeftContentWindows);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockLeftAtoHideContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockLeftAutoHide);
                    return GetBaseDocument(Key, DockLeftAtoHideContentWindows);
                case Cyroto.Interfaces.LayoutDockType.DockRight:
                    Cyroto.ClientUI.ContentWindow[] DockRightContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockRight);
                    doc = GetBaseDocument(Key, DockRightContentWindows);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockRightAtoHideContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockRightAutoHide);
                    return GetBaseDocument(Key, DockRightAtoHideContentWindows);
                case Cyroto.Interfaces.LayoutDockType.DockFill:
                    Cyroto.ClientUI.ContentWindow[] DocumentContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.Document);
                    return GetBaseDocument(Key, DocumentContentWindows);
                case Cyroto.Interfaces.LayoutDockType.UnDockable:
                    Cyroto.ClientUI.ContentWindow[] DockLeftC = SelectContentWindow(Cyroto.ClientUI.DockState.DockLeft);
                    doc = GetBaseDocument(Key, DockLeftC);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockLeftAC = SelectContentWindow(Cyroto.ClientUI.DockState.DockLeftAutoHide);
                    doc = GetBaseDocument(Key, DockLeftAC);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockRightC = SelectContentWindow(Cyroto.ClientUI.DockState.DockRight);
                    doc = GetBaseDocument(Key, DockRightC);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockRightAC = SelectContentWindow(Cyroto.ClientUI.DockState.DockRightAutoHide);
                    doc = GetBaseDocument(Key, DockRightAC);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockTopC = SelectContentWindow(Cyroto.ClientUI.DockState.DockTop);
                    doc = GetBaseDocument(Key, DockTopC);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockTopAC = SelectContentWindow(Cyroto.ClientUI.DockState.DockTopAutoHide);
                    doc = GetBaseDocument(Key, DockTopAC);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockBottomC = SelectContentWindow(Cyroto.ClientUI.DockState.DockBottom);
                    doc = GetBaseDocument(Key, DockBottomC);
                    if (doc != null) return doc;
                    Cyroto.ClientUI.ContentWindow[] DockBottomAC = SelectContentWindow(Cyroto.ClientUI.DockState.DockBottomAutoHide);
                    return GetBaseDocument(Key, DockBottomAC);
                case Cyroto.Interfaces.LayoutDockType.Float:
                    break;
            }
            return null;
        }
        /// <summary>
        /// 获取具体窗口内的基本doc
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="WhereContentWindow"></param>
        /// <returns></returns>
        private BaseDocument GetBaseDocument(string Key, Cyroto.ClientUI.ContentWindow[] WhereContentWindow)
        {
            // Returns the first BaseDocument whose Key matches, using string.Compare, which is
            // case-sensitive and culture-aware. A null array or null elements are skipped.
            if (WhereContentWindow != null)
            {
                for (int i = 0; i < WhereContentWindow.Length; i++)
                {
                    Cyroto.ClientUI.ContentWindow cw = WhereContentWindow[i];
                    if (cw == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < cw.Contents.Count; j++)
                    {
                        BaseDocument doc1 = cw.Contents[j] as BaseDocument;
                        if (doc1 != null && string.Compare(doc1.Key, Key) == 0)
                        {
                            return doc1;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 选择窗口的集合
        /// </summary>
        /// <param name="dockstate"></param>
        /// <returns></returns>
        private Cyroto.ClientUI.ContentWindow[] SelectContentWindow(Cyroto.ClientUI.DockState dockstate)
        {
            // Two passes over the same collection: the first counts the windows in the state, the
            // second fills an array of exactly that size. With no match it returns null, not an
            // empty array, and callers test for null.
            int cw = 0;
            for (int i = 0; i < dockManager.ContentWindows.Count; i++)
            {
                Cyroto.ClientUI.ContentWindow ContentWindow = dockManager.ContentWindows[i];
                if (ContentWindow.DockState == dockstate)
                    cw++;
            }
            if (cw == 0)
                return null;
            else
            {
                Cyroto.ClientUI.ContentWindow[] ws = new Cyroto.ClientUI.ContentWindow[cw];
                int index = 0;
                for (int i = 0; i < dockManager.ContentWindows.Count; i++)
                {
                    Cyroto.ClientUI.ContentWindow ContentWindow = dockManager.ContentWindows[i];
                    if (ContentWindow.DockState == dockstate)
                        ws[index++] = ContentWindow;
                }
                return ws;
            }
        }
        /// <summary>
        /// 停靠状态到布局控件类型的转换
        /// </summary>
        /// <param name="dockstate"></param>
        /// <returns></returns>
        private Cyroto.Interfaces.LayoutDockType GetLayoutDockType(Cyroto.ClientUI.DockState dockstate)
        {
            // Folds auto-hide states into their side. Every other state, including Document, Float
            // and Hidden, maps to DockFill.
            switch (dockstate)
            {
                case Cyroto.ClientUI.DockState.DockLeftAutoHide:
                case Cyroto.ClientUI.DockState.DockLeft:
                    return Cyroto.Interfaces.LayoutDockType.DockLeft;
                case Cyroto.ClientUI.DockState.DockRightAutoHide:
                case Cyroto.ClientUI.DockState.DockRight:
                    return Cyroto.Interfaces.LayoutDockType.DockRight;
                case Cyroto.ClientUI.DockState.DockTopAutoHide:
                case Cyroto.ClientUI.DockState.DockTop:
                    return Cyroto.Interfaces.LayoutDockType.DockTop;
                case Cyroto.ClientUI.DockState.DockBottomAutoHide:
                case Cyroto.ClientUI.DockState.DockBottom:
                    return Cyroto.Interfaces.LayoutDockType.DockBottom;
                default:
                    return Cyroto.Interfaces.LayoutDockType.DockFill;
            }
        }
        /// <summary>
        /// 被控件布局的类型到窗口状态的转换
        /// </summary>
        /// <param name="DockType"></param>
        /// <returns></returns>
        private Cyroto.ClientUI.DockState GetDockState(Cyroto.Interfaces.LayoutDockType DockType)
        {
            // For a side, auto-hide is chosen if that side already has an auto-hide window, so new
            // panes join the collapsed strip. Otherwise the pinned state is chosen. Float and
            // UnDockable both give Float.
            switch (DockType)
            {
                case Cyroto.Interfaces.LayoutDockType.DockTop:
                    Cyroto.ClientUI.ContentWindow[] DockTopContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockTopAutoHide);
                    if (DockTopContentWindows != null)
                    {
                        return Cyroto.ClientUI.DockState.DockTopAutoHide;
                    }
                    return Cyroto.ClientUI.DockState.DockTop;
                case Cyroto.Interfaces.LayoutDockType.DockBottom:
                    Cyroto.ClientUI.ContentWindow[] DockBottomContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockBottomAutoHide);
                    if (DockBottomContentWindows != null)
                    {
                        return Cyroto.ClientUI.DockState.DockBottomAutoHide;
                    }
                    return Cyroto.ClientUI.DockState.DockBottom;
                case Cyroto.Interfaces.LayoutDockType.DockLeft:
                    Cyroto.ClientUI.ContentWindow[] DockLeftContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockLeftAutoHide);
                    if (DockLeftContentWindows != null)
                    {
                        return Cyroto.ClientUI.DockState.DockLeftAutoHide;
                    }
                    return Cyroto.ClientUI.DockState.DockLeft;
                case Cyroto.Interfaces.LayoutDockType.DockRight:
                    Cyroto.ClientUI.ContentWindow[] DockRightContentWindows = SelectContentWindow(Cyroto.ClientUI.DockState.DockRightAutoHide);
                    if (DockRightContentWindows != null)
                    {
                        return Cyroto.ClientUI.DockState.DockRightAutoHide;
                    }
                    return Cyroto.ClientUI.DockState.DockRight;
                case Cyroto.Interfaces.LayoutDockType.DockFill:
                    return Cyroto.ClientUI.DockState.Document;
                case Cyroto.Interfaces.LayoutDockType.Float:
                    break;
            }
            return Cyroto.ClientUI.DockState.Float;
        }
        /// <summary>
        /// 取到词条窗口
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="WhereContentWindow"></param>
        /// <returns></returns>
        private Cyroto.ClientUI.ContentWindow GetContentWindow(string Key, Cyroto.ClientUI.ContentWindow[] WhereContentWindow)
        {
            // Returns the window holding the pane with this key, or null. A null Key matches a
            // pane whose Key is also null, because string.Compare treats two nulls as equal.
            if (WhereContentWindow == null)
            {
                return null;
            }
            for (int i = 0; i < WhereContentWindow.Length; i++)
            {
                Cyroto.ClientUI.ContentWindow cw = WhereContentWindow[i];
                for (int j = 0; j < cw.Contents.Count; j++)
                {
                    BaseDocument doc1 = cw.Contents[j] as BaseDocument;
                    if (doc1 != null && string.Compare(doc1.Key, Key) == 0)
                    {
                        return cw;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获取内容窗口
        /// </summary>
        /// <param name="Description"></param>
        /// <returns></returns>
        private int GetCountOfContentWindows(string Description)
        {
            // Counts the panes whose Description matches, across all windows in every state, for
            // the "(n)" title suffix. For example, three "Orders" panes give 3, so the next title
            // is "Orders(3)".
            int c = 0;
            for (int i = 0; i < dockManager.ContentWindows.Count; i++)
            {
                Cyroto.ClientUI.ContentWindow cw = dockManager.ContentWindows[i];
                for (int j = 0; j < cw.Contents.Count; j++)
                {
                    BaseDocument doc1 = cw.Contents[j] as BaseDocument;
                    if (doc1 != null && string.Compare(doc1.Description, Description) == 0)
                        c++;
                }
            }
            return c;
        }
        /// <summary>
        /// 获取基本文件
        /// </summary>
        /// <param name="Description"></param>
        /// <param name="dockState"></param>
        /// <returns></returns>
        private string GetBaseDocument(string Description, Cyroto.ClientUI.DockState dockState)
        {
            // Searches only windows in the given state, and returns the Key of the first pane with
            // a matching Description. IndexOf calls it with auto-hide states first.
            for (int i = 0; i < dockManager.ContentWindows.Count; i++)
            {
                Cyroto.ClientUI.ContentWindow cw = dockManager.ContentWindows[i];
                if (cw.DockState == dockState)
                {
                    for (int j = 0; j < cw.Contents.Count; j++)
                    {
                        BaseDocument doc1 = cw.Contents[j] as BaseDocument;
                        if (doc1 != null && string.Compare(doc1.Description, Description) == 0)
                            return doc1.Key;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 移除基本文件
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="dockState"></param>
        /// <returns></returns>
        private bool RemoveBaseDocument(string Key, Cyroto.ClientUI.DockState dockState)
        {
            for (int i = 0; i < dockManager.ContentWindows.Count; i++)
            {
                Cyroto.ClientUI.ContentWindow cw = dockManager.ContentWindows[i];
                if (cw.DockState == dockState)
                {
                    for (int j = 0; j < cw.Contents.Count; j++)
                    {
                        BaseDocument doc1 = cw.Contents[j] as BaseDocument;
                        if (doc1 != null && string.Compare(doc1.Key, Key) == 0)
                        {
                            // Turns off HideOnClose so that Close really closes the pane rather
                            // than hiding it. The flag is then put back on the closed object. Only
                            // the first match is closed, and the method reports true for it.
                            bool b = doc1.HideOnClose;
                            doc1.HideOnClose = false;
                            doc1.Close();
                            doc1.HideOnClose = b;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #region 关闭子窗体
        /// <summary>
        /// Private backing delegate for the custom event below. The explicit add and remove
        /// accessors let OnDocumentClosing test for null and invoke it.
        /// </summary>
        private FormClosingEventHandler DocumentClosingEvent;
        public event FormClosingEventHandler DocumentClosingEventHandler
        {
            add { DocumentClosingEvent += value; }
            remove { DocumentClosingEvent -= value; }
        }
        public virtual void MainForm_DocumentClosing(object sender, FormClosingEventArgs e)
        {
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void OnDocumentClosing(Object sender, FormClosingEventArgs e)
        {
            // Raises the event for other code and, through the constructor subscription, for the
            // virtual MainForm_DocumentClosing. Nothing in this form calls it; other code must.
            if (DocumentClosingEvent != null)
                DocumentClosingEvent(sender, e);
        }
        /// <summary>
        /// 
        /// </summary>
        private FormClosedEventHandler DocumentClosedEvent;
        /// <summary>
        /// 
        /// </summary>
        public event FormClosedEventHandler DocumentClosedEventHandler
        {
            add { DocumentClosedEvent += value; }
            remove { DocumentClosedEvent -= value; }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void MainForm_DocumentClosed(object sender, FormClosedEventArgs e)
        {
        }
        internal void OnDocumentClosed(object sender, FormClosedEventArgs e)
        {
            // Same pattern for the closed notification. Handlers, including
            // MainForm_DocumentClosed, run in the order they were subscribed.
            if (DocumentClosedEvent != null) DocumentClosedEvent(sender, e);
        }

        /// <summary>
        /// 获取主菜单
        /// </summary>
        /// <returns></returns>
        protected MenuStrip GetMainMenu()
        {
            return this.menuStrip1;
        }
        /// <summary>
        /// 获取工具栏
        /// </summary>
        /// <returns></returns>
        protected ToolStrip GetToolStrip()
        {
            return this.ClientTool;
        }
        /// <summary>
        /// 获取状态栏
        /// </summary>
        /// <returns></returns>
        protected StatusStrip GetStatusBar()
        {
            return this.ClientStatus;
        }
        /// <summary>
        /// 获取左下角窗口对应的任务栏
        /// </summary>
        /// <returns>返回左下角窗口对应的任务栏</returns>
        protected CommonTasks GetCommonTasks()
        {
            return m_commonTasks;
        }
        #endregion
        /// <summary>
        /// 活动文件改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void MainForm_ActivateDocument(Object sender, ActivateControlBaseEventArgs e)
        {
        }
        /// <summary>
        /// 当前选中窗口改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dockManager_ActiveDocumentChanged(object sender, System.EventArgs e)
        {
            // Passes on only panes in document-like states (see GetLayoutDockType). Side panes and
            // non-BaseDocument contents do not call the hook. The embedded control may be null if
            // it is not a ControlBase.
            BaseDocument cSelectedBase = dockManager.ActiveDocument as BaseDocument;
            if (cSelectedBase != null && GetLayoutDockType(cSelectedBase.DockState) == Cyroto.Interfaces.LayoutDockType.DockFill)
            {
                ActivateControlBaseEventArgs e1 = new ActivateControlBaseEventArgs(cSelectedBase.EmbedControlBase as Cyroto.Bases.ControlBases.ControlBase);
                this.MainForm_ActivateDocument(this, e1);
            }
        }
        private void AddStatusStrip()
        {
            ToolStripStatusLabel State_NowState = new ToolStripStatusLabel();
            ToolStripStatusLabel State_BizSetDesc = new ToolStripStatusLabel();
            ToolStripStatusLabel State_UserName = new ToolStripStatusLabel();
            ToolStripStatusLabel State_UserTrueName = new ToolStripStatusLabel();
            ToolStripStatusLabel State_RoleDesc = new ToolStripStatusLabel();
            ToolStripStatusLabel State_NowDate = new ToolStripStatusLabel();
            ToolStripProgressBar MainProgressBar_Cpaction = new ToolStripProgressBar();
            ToolStripProgressBar SubProgressBar_Cpaction = new ToolStripProgressBar();
            Cyroto.Controls.ScrollingTextControl.ScrollingText scrollingText = new Cyroto.Controls.ScrollingTextControl.ScrollingText();
            ToolStripControlHost ssHost;
            // Publishes the two progress bars so long-running operations elsewhere can report
            // progress. Keys that already exist are overwritten to point at this form's bars.
            if (!Cache.CustomCache.ContainsKey("IDE_MAINPROGRESSBAR"))
            {
                Cache.CustomCache.Add("IDE_MAINPROGRESSBAR", MainProgressBar_Cpaction);
            }
            else
            {
                Cache.CustomCache["IDE_MAINPROGRESSBAR"] = MainProgressBar_Cpaction;
            }
            if (!Cache.CustomCache.ContainsKey("IDE_SUBPROGRESSBAR"))
            {
                Cache.CustomCache.Add("IDE_SUBPROGRESSBAR", SubProgressBar_Cpaction);
            }
            else
            {
                Cache.CustomCache["IDE_SUBPROGRESSBAR"] = SubProgressBar_Cpaction;
            }
            // Layout is suspended while the nine items are configured. The labels and bars dock
            // left in the order added, and the scrolling text host fills the remaining width.
            ClientStatus.SuspendLayout();
            State_NowState.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            State_NowState.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            State_NowState.Name = "State_NowState";
            State_NowState.Size = new System.Drawing.Size(4, 17);
            State_NowState.Dock = DockStyle.Left;
            State_BizSetDesc.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            State_BizSetDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            State_BizSetDesc.Name = "State_BizSetDesc";
            State_BizSetDesc.Size = new System.Drawing.Size(4, 17);
            State_BizSetDesc.Dock = DockStyle.Left;
            State_UserName.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            State_UserName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            State_UserName.Name = "State_UserName";
            State_UserName.Size = new System.Drawing.Size(4, 17);
            State_UserName.Dock = DockStyle.Left;
            State_UserTrueName.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            State_UserTrueName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            State_UserTrueName.Name = "State_UserTrueName";
            State_UserTrueName.Size = new System.Drawing.Size(4, 17);
            State_UserTrueName.Dock = DockStyle.Left;
            State_RoleDesc.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            State_RoleDesc.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            State_RoleDesc.Name = "State_RoleDesc";
            State_RoleDesc.Size = new System.Drawing.Size(4, 17);
            State_RoleDesc.Dock = DockStyle.Left;
            State_NowDate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            State_NowDate.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            State_NowDate.Name = "State_NowDate";
            State_NowDate.Size = new System.Drawing.Size(4, 17);
            State_NowDate.Dock = DockStyle.Left;
            MainProgressBar_Cpaction.Dock = DockStyle.Left;
            MainProgressBar_Cpaction.Style = ProgressBarStyle.Continuous;
            SubProgressBar_Cpaction.Dock = DockStyle.Left;
            SubProgressBar_Cpaction.Style = ProgressBarStyle.Continuous;
            scrollingText.BackgroundBrush = new System.Drawing.Drawing2D.LinearGradientBrush(scrollingText.ClientRectangle, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlLight, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
            scrollingText.TextScrollRate = 120;
            scrollingText.ScrollDirection = Cyroto.Controls.ScrollingTextControl.ScrollDirection.RightToLeft;
            scrollingText.VerticleTextPosition = Cyroto.Controls.ScrollingTextControl.VerticleTextPosition.Center;
            scrollingText.UrlColor = System.Drawing.Color.Blue;
            ssHost = new ToolStripControlHost(scrollingText);
            ssHost.Dock = DockStyle.Fill;
            ClientStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                State_NowState, State_BizSetDesc, State_UserName, State_UserTrueName, State_RoleDesc, State_NowDate, MainProgressBar_Cpaction, SubProgressBar_Cpaction, ssHost});
            // Label text comes from the logged-in user and today's long-format date. It is set
            // once here and not refreshed later.
            State_NowState.Text = "就绪";
            State_BizSetDesc.Text = "默认";
            State_UserName.Text = ClientLoginInfo.UserName;
            State_UserTrueName.Text = ClientLoginInfo.UserTrueName;
            State_RoleDesc.Text = ClientLoginInfo.UserRoleName;
            State_NowDate.Text = DateTime.Now.ToLongDateString();
            ClientStatus.ResumeLayout(true);

            #region 切换消息
            // The scrolling banner is filled from NewsList.xml in the local start folder, one
            // caption and link per entry. A missing or unreadable file falls back to a single
            // fixed entry, and an empty list adds nothing.
            string newsListPath = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath + @"\NewsList.xml";
            if (File.Exists(newsListPath))
            {
                try
                {
                    List<NewsInfo> newsList = NewsList.LoadFromXml(newsListPath);
                    foreach (NewsInfo ni in newsList)
                    {
                        scrollingText.AddScrollText(ni.Caption, ni.NetworkAddress);
                    }
                }
                catch
                {
                    scrollingText.AddScrollText("示例工程咨询有限公司 000-00000000", "http://www.vendor.example");
                }
            }
            else
            {
                scrollingText.AddScrollText("示例工程咨询有限公司 000-00000000", "http://www.vendor.example");
            }
            #endregion
            // Scrolling starts only after every entry is added, at a rate of 120 and moving right
            // to left.
            scrollingText.StartScrolling(true);
        }
    }
}
