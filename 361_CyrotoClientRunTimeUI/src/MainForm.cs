/*
 * The run-time main window that the login opens: 131's main window with what it leaves to a
 * subclass. The two module lists (the drawer and the tree) dock at the left and show the start
 * page's modules; a module chosen in them draws its flow on the start page, as the start page's
 * own list does. 消息客户端 opens the chat window. The active screen follows the screen document
 * activated in the main window, so that the layout items of 窗口 act on it.
 */
using System;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Interfaces;
using DalriLor;
using FennoNex;
using IS.VELVETO.WinUI.DataExpress.NavBar;
using MireRia;

namespace Cyroto.Client.RunTimeUI
{
    /// <summary>
    /// 运行版主窗口
    /// </summary>
    public class MainForm : FennoNex.MainForm
    {
        /// <summary>
        /// 抽屉式模块列表的停靠键
        /// </summary>
        private const string NavBarExplorerKey = "抽屉式模块列表";

        /// <summary>
        /// 树型模块列表的停靠键
        /// </summary>
        private const string SolutionExplorerKey = "树型模块列表";

        /// <summary>
        /// 消息客户端窗口
        /// </summary>
        private BizChatForm ChatForm;

        /// <summary>
        /// 抽屉式模块列表：首页面的模块组，点击模块在首页面显示其流程
        /// </summary>
        public override void menuItemNavBarExplorer_Click(object sender, EventArgs e)
        {
            NewStartPonit start = GetStartPoint();
            if (start == null)
            {
                return;
            }
            ControlBase list = GetControl(NavBarExplorerKey, LayoutDockType.UnDockable);
            if (list == null)
            {
                //按首页面的模块组加载，模块的单击由首页面处理
                string[] codes = new string[start.BizMainFlow.Groups.Count];
                for (int i = 0; i < codes.Length; i++)
                {
                    codes[i] = start.BizMainFlow.Groups[i].Name;
                }
                NavBarControl bar = new NavBarControl();
                start.LoadSysMainFlow(bar, codes);
                bar.LinkClicked += delegate { menuItemPage_Click(this, EventArgs.Empty); };
                list = HostControl(bar);
            }
            AddControl(NavBarExplorerKey, "模块列表", null, list, LayoutDockType.DockLeft, "");
        }

        /// <summary>
        /// 树型模块列表：模块树，单击模块在首页面显示其流程
        /// </summary>
        public override void menuItemSolutionExplorer_Click(object sender, EventArgs e)
        {
            NewStartPonit start = GetStartPoint();
            if (start == null)
            {
                return;
            }
            ControlBase list = GetControl(SolutionExplorerKey, LayoutDockType.UnDockable);
            if (list == null)
            {
                MainTreeView tree = new MainTreeView();
                tree.Tree.NodeMouseClick += delegate(object s, TreeNodeMouseClickEventArgs a)
                {
                    Selection sel = a.Node.Tag as Selection;
                    if (sel == null || sel.TypeFlag != "@MAINTREE")
                    {
                        return;
                    }
                    menuItemPage_Click(this, EventArgs.Empty);
                    start.LoadFlows(sel.Code, start.Controls["PN_Right"] as Panel);
                };
                list = HostControl(tree);
            }
            AddControl(SolutionExplorerKey, "模块树", null, list, LayoutDockType.DockLeft, "");
        }

        /// <summary>
        /// 消息客户端
        /// </summary>
        public override void menuItemMsgClient_Click(object sender, EventArgs e)
        {
            if (ChatForm == null || ChatForm.IsDisposed)
            {
                ChatForm = new BizChatForm();
            }
            ChatForm.Show();
            ChatForm.Activate();
        }

        /// <summary>
        /// 激活的业务窗口成为当前窗口
        /// </summary>
        public override void MainForm_ActivateDocument(object sender, ActivateControlBaseEventArgs e)
        {
            CurrentControl = e.ControlBase;
        }

        /// <summary>
        /// 当前窗口关闭后不再是当前窗口
        /// </summary>
        public override void MainForm_DocumentClosed(object sender, FormClosedEventArgs e)
        {
            BaseDocument doc = sender as BaseDocument;
            if (doc != null && doc.EmbedControlBase == CurrentControl)
            {
                CurrentControl = null;
            }
        }

        /// <summary>
        /// 首页面的开始页（首页面还没打开时先打开）
        /// </summary>
        private NewStartPonit GetStartPoint()
        {
            Cyroto.ClientUI.Content page = GetContentFromPersistString(typeof(ClientWebPage).ToString());
            if (page.DockManager == null)
            {
                menuItemPage_Click(this, EventArgs.Empty);
            }
            foreach (Control c in page.Controls)
            {
                if (c is NewStartPonit)
                {
                    return (NewStartPonit)c;
                }
            }
            return null;
        }

        /// <summary>
        /// 把控件放进可停靠的业务控件
        /// </summary>
        private static ControlBase HostControl(Control ctl)
        {
            ControlBase host = new ControlBase();
            ctl.Dock = DockStyle.Fill;
            host.Controls.Add(ctl);
            return host;
        }
    }
}
