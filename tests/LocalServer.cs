/*
 * What the tests on the local server share: UseLocalServer points the login context at the local
 * services (ISLocalService) over a fresh copy of the template database Module/CyrotoModule.db;
 * CallBiz opens a screen as the start page does (Screen returns it by its class, Click presses a button of its
 * toolbar, Find finds a tree node by its text); Rows reads a query's rows through the service and Sql runs
 * a command; Field and Call reach a screen's own members (those of its base classes too).
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.Tests
{
    internal static class LocalServer
    {
        internal static void UseLocalServer()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            File.Copy(Path.Combine(Path.Combine(dir, "Module"), "CyrotoModule.db"), file);
            AppContext ctx = ClientLoginInfos.ClientLoginInfo;
            ctx.ISSCLocal = true;
            ctx.ISLocalService = true;
            ctx.LocalStartPath = dir.TrimEnd('/', '\\');
            ctx.DataAdapterType = "SQLITE";
            ctx.DataBaseType = "SQLITE";
            ctx.DataSource = file;
            ctx.DataISIntegrated = "False";
            ctx.DataISAttach = "False";
        }

        /// <summary>
        /// 本地服务上按启动页的方式打开业务：程序集从启动目录载入，客户端缓存如登录后那样载入
        /// </summary>
        internal static Form CallBiz(string BizID)
        {
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            return Assert.IsAssignableFrom<Form>(Agent.CallBiz(BizID));
        }

        /// <summary>
        /// 按启动页的方式打开业务，返回打开的 T 类窗体
        /// </summary>
        internal static T Screen<T>(string BizID) where T : Form
        {
            CallBiz(BizID);
            T screen = null;
            foreach (Form form in Application.OpenForms)
                if (form is T) screen = (T)form;
            Application.DoEvents();
            return screen;
        }

        /// <summary>
        /// 按下界面工具栏上文字为 button 的按钮
        /// </summary>
        internal static void Click(Cyroto.Client.BizUI.UIBase.DockBase screen, string button)
        {
            foreach (ToolStripItem item in screen.MyToolStrip.Items)
                if (item.Text == button) item.PerformClick();
        }

        /// <summary>
        /// 树中（各级子节点在内）第一个文字为 Text 的节点
        /// </summary>
        internal static TreeNode Find(TreeNodeCollection Nodes, string Text)
        {
            foreach (TreeNode n in Nodes)
            {
                if (n.Text == Text) return n;
                TreeNode found = Find(n.Nodes, Text);
                if (found != null) return found;
            }
            return null;
        }

        internal static DataTable Rows(string sql)
        {
            return Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
        }

        internal static void Sql(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        internal static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }

        internal static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, args);
            }
            throw new MissingMethodException(name);
        }

        /// <summary>
        /// Runs Act while the OK of each message box it shows is pressed.
        /// </summary>
        internal static void AnsweringOK(Action Act)
        {
            Timer ok = new Timer();
            ok.Interval = 200;
            ok.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    foreach (Button b in f.Controls.OfType<Button>().Where(b => b.Text == "OK").ToList()) b.PerformClick();
            };
            ok.Start();
            try { Act(); }
            finally { ok.Stop(); }
        }
    }
}
