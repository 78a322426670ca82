namespace Cyroto.Services
{
    using static Cyroto.Common.ContextCache.ClientLoginInfos;
    using System;
    using System.Windows.Forms;
    using CyrotoContext = Cyroto.Common.ContextCache;

    /// <summary>
    /// 刷新服务
    /// </summary>
    public class Refresh
    {
        /// <summary>
        /// Drives the local echo. RefreshService disposes it after a failed echo and nothing here
        /// recreates it, so the local refresh of this instance cannot resume.
        /// </summary>
        private System.Timers.Timer HereTimer;
        /// <summary>
        /// Drives the remote echo or re-login. RefreshServiceRemote stops and disposes it on
        /// failure without touching HereTimer.
        /// </summary>
        private System.Timers.Timer HereTimerRemote;

        /// <summary>
        /// 构建实体
        /// </summary>
        public Refresh()
        {
            // Both timers start out stopped with a 60000 ms interval and the default AutoReset.
            // Once Start runs, each Elapsed handler fires every minute on a thread-pool thread
            // until the timer is stopped.
            this.HereTimer = new System.Timers.Timer(60000.0);
            this.HereTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.HereTimer_Elapsed);
            this.HereTimerRemote = new System.Timers.Timer(60000.0);
            this.HereTimerRemote.Elapsed += new System.Timers.ElapsedEventHandler(this.HereTimerRemote_Elapsed);
        }

        /// <summary>
        /// All remote work and error handling are inside RefreshServiceRemote, which catches
        /// everything, so nothing escapes onto the timer thread.
        /// </summary>
        private void HereTimerRemote_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            RefreshServiceRemote();

        }

        /// <summary>
        /// 启动刷新
        /// </summary>
        public void Start()
        {
            //1.开启本地服务的自动刷新
            this.HereTimer.Start();

            //2.开启远程服务的自动刷新
            this.HereTimerRemote.Start();
        }

        /// <summary>
        /// 关闭自动刷新服务
        /// </summary>
        public void Stop()
        {
            // RefreshService relies on this method stopping both timers, so a failed local echo
            // also halts the remote refresh.
            this.HereTimer.Stop();
            this.HereTimerRemote.Stop();
        }

        /// <summary>
        /// 刷新Service
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HereTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {

            // RefreshService catches every exception itself, so this handler never throws.
            RefreshService();

        }
        /// <summary>
        /// 刷新服务端的做为客户端的Service
        /// </summary>
        private void RefreshServiceRemote()
        {
            try
            {

                //1.获取是否为远程服务模式
                if (ClientLoginInfo.NetworkStartPath.IndexOf("http://") != -1)
                {
                    //2.远程(为客户端在用时)
                    try
                    {
                        // A non-empty RemoteUser is treated as an existing session and is only
                        // echoed. An empty one leads to a fresh login, and the echo branch is
                        // taken on a later tick only once RemoteUser is non-empty.
                        if (ClientLoginInfo.RemoteUser != "")
                        {
                            //3.拨回方法
                            object Result = Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetEcho");

                            // Any result that is not a DateTime ends the remote refresh. A null
                            // Result throws at GetType and reaches the catch below, which does the
                            // same, so null and wrong-typed replies are handled alike.
                            try
                            {
                                //4.检查返回值
                                if (Result.GetType() != typeof(DateTime))
                                {
                                    //5.停止定时器
                                    this.HereTimerRemote.Stop();

                                    //6.移除定时器
                                    this.HereTimerRemote.Dispose();
                                }
                            }
                            catch
                            {
                                // Stop and Dispose are guarded again so that a failure while
                                // tearing the timer down cannot escape the Elapsed handler.
                                try
                                {
                                    //5.停止定时器
                                    this.HereTimerRemote.Stop();

                                    //6.移除定时器
                                    this.HereTimerRemote.Dispose();
                                }
                                catch
                                {
                                    ;
                                }
                            }
                        }
                        else
                        {

                            //7.获取客户端配置
                            string RemotePassWord = ClientConfig.GetRemotePassWord(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.AppKey);

                            //8.登录
                            bool Result = Agent.LoginRemoteServer("Downloader", RemotePassWord);

                            // A failed login stops and disposes the remote timer. After a
                            // successful login the timer keeps running and tries again on the next
                            // tick.
                            if (Result == false)
                            {
                                //9.停止定时器
                                this.HereTimerRemote.Stop();

                                //10.移除定时器
                                this.HereTimerRemote.Dispose();
                            }
                        }
                    }
                    catch
                    {
                        // Exceptions from CallRemoteService, GetRemotePassWord or
                        // LoginRemoteServer are swallowed here without touching the timer, so the
                        // whole attempt simply repeats a minute later.
                        ;
                    }
                }
            }
            catch
            {

                // Same teardown as in the inner branches, guarded so that the handler never
                // throws.
                try
                {
                    //9.停止定时器
                    this.HereTimerRemote.Stop();

                    //10.移除定时器
                    this.HereTimerRemote.Dispose();
                }
                catch
                {
                    ;
                }
            }
        }
        /// <summary>
        /// 刷新服务端的做为Service
        /// </summary>
        private void RefreshService()
        {
            // The local path differs from the remote one. A null result, a non-DateTime result or
            // an exception from CallService itself all stop both timers through Stop, but only
            // HereTimer is disposed.
            try
            {

                //1.拨回方法
                object Result = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetEcho");

                //2.检查返回值
                if (Result.GetType() != typeof(DateTime))
                {
                    //3.停止定时器
                    this.Stop();

                    //4.移除定时器
                    this.HereTimer.Dispose();
                }
            }
            catch
            {

                try
                {
                    //3.停止定时器
                    this.Stop();

                    //4.移除定时器
                    this.HereTimer.Dispose();
                }
                catch
                {
                    ;
                }
            }
        }
    }

    /// <summary>
    /// MainMenuHelper
    /// </summary>
    public class MainMenuHelper
    {
        /// <summary>
        ///  将运行时的菜单合并到主菜单
        /// </summary>
        /// <param name="MenuContainer"></param>
        /// <returns></returns>
        public static bool MergeMenus(Cyroto.Interfaces.IMenu MenuContainer)
        {
            // MergeTools runs first and its result is ignored. The toolbar is therefore merged
            // even when the main menu is missing, and the return value reflects only the menu
            // merge.
            try
            {
                //1.合并工具
                MergeTools(MenuContainer);

                //2.检查主菜单保存快
                if (CyrotoContext.Cache.CustomCache.Contains("IDE主菜单") == false)
                {
                    // Without the main MenuStrip in the cache there is nothing to merge into,
                    // although the toolbar may already have been merged above.
                    return false;
                }

                //3.Dim
                System.Windows.Forms.MenuStrip IDEMainMenu = ((System.Windows.Forms.MenuStrip)CyrotoContext.Cache.CustomCache["IDE主菜单"]);
                // A container whose MainMenu is not a MenuStrip, or that does not implement
                // IRuntime, throws InvalidCastException here, and the method returns false.
                System.Windows.Forms.MenuStrip RuntimeMenu = (System.Windows.Forms.MenuStrip)MenuContainer.MainMenu;
                string RuntimeGuid = ((Cyroto.Interfaces.IRuntime)MenuContainer).RuntimeGUID;
                System.Windows.Forms.ToolStripMenuItem[] LocalBuff = null;

                //4.获取IDE快菜单存储区
                System.Collections.Generic.Dictionary<string, System.Windows.Forms.ToolStripMenuItem[]> IDEMenuBolcks = new System.Collections.Generic.Dictionary<string, System.Windows.Forms.ToolStripMenuItem[]>();
                // The per-runtime snapshot dictionary is shared across calls through the cache.
                // When it is absent, a new empty one is used and stored at step 5.
                if (CyrotoContext.Cache.CustomCache.Contains("B647C4FA-4505-4819-A2EE-65E533998826") == true)
                {
                    IDEMenuBolcks = ((System.Collections.Generic.Dictionary<string, System.Windows.Forms.ToolStripMenuItem[]>)CyrotoContext.Cache.CustomCache["B647C4FA-4505-4819-A2EE-65E533998826"]);
                }

                // A runtime seen before reuses its first snapshot instead of reading RuntimeMenu
                // again. Its items moved into the main menu on that first merge, because adding a
                // ToolStripItem to another strip's Items removes it from its previous owner.
                // RuntimeMenu.Items would no longer list them.
                if (IDEMenuBolcks.ContainsKey(RuntimeGuid))
                {
                    LocalBuff = IDEMenuBolcks[RuntimeGuid];

                }
                else
                {
                    // The snapshot holds item references. A runtime with zero top-level menus
                    // stores an empty array, which sends every later call for that runtime into
                    // the no-menu branch. A separator or other non-menu item fails the cast and
                    // makes the method return false.
                    LocalBuff = new System.Windows.Forms.ToolStripMenuItem[RuntimeMenu.Items.Count];

                    for (int i = 0; i < RuntimeMenu.Items.Count; i++)
                    {
                        //拷贝子项
                        LocalBuff[i] = (ToolStripMenuItem)RuntimeMenu.Items[i];
                    }

                    IDEMenuBolcks.Add(RuntimeGuid, LocalBuff);
                }

                //5.存储IDE快菜单存储区
                if (CyrotoContext.Cache.CustomCache.ContainsKey("B647C4FA-4505-4819-A2EE-65E533998826") == false)
                {
                    CyrotoContext.Cache.CustomCache.Add("B647C4FA-4505-4819-A2EE-65E533998826", IDEMenuBolcks);

                }
                else
                {
                    CyrotoContext.Cache.CustomCache["B647C4FA-4505-4819-A2EE-65E533998826"] = IDEMenuBolcks;
                }

                // LocalHouse lists the items this helper has put into the main menu. When it comes
                // from the cache it is the same list object, so it is changed in place, and it is
                // used to take out the previous runtime's items before the current ones go in.
                System.Collections.Generic.List<System.Windows.Forms.ToolStripItem> LocalHouse = new System.Collections.Generic.List<System.Windows.Forms.ToolStripItem>();
                if (CyrotoContext.Cache.CustomCache.Contains("25C9835C-D911-4947-8FF8-060351696848") == true)
                {
                    LocalHouse = (System.Collections.Generic.List<ToolStripItem>)CyrotoContext.Cache.CustomCache["25C9835C-D911-4947-8FF8-060351696848"];
                }

                //6.处理无菜单的情况
                if (LocalBuff == null || LocalBuff.Length == 0)
                {
                    //6.7.清空灵魂
                    for (int i = 0; i < LocalHouse.Count; i++)
                    {
                        //6.1.移除菜单中的原菜单快项
                        if (IDEMainMenu.Items.Contains(LocalHouse[i]))
                        {
                            // The Contains check skips items that were already removed or never
                            // inserted, so an item listed more than once is removed only once.
                            IDEMainMenu.Items.Remove(LocalHouse[i]);
                        }
                    }

                    // A runtime without menus only takes the merged items out and reports false.
                    // LocalHouse itself is left unchanged.
                    return false;
                }

                //7.清除依赖
                for (int i = 0; i < LocalHouse.Count; i++)
                {
                    //7.1.移除菜单中的原菜单快项
                    if (IDEMainMenu.Items.Contains(LocalHouse[i]))
                    {
                        IDEMainMenu.Items.Remove(LocalHouse[i]);
                    }
                }

                //8.加载菜单快
                for (int i = 0; i < LocalBuff.Length; i++)
                {
                    //8.1.存储菜单快项
                    LocalHouse.Add(LocalBuff[i]);

                    //8.3.添加到菜单容器
                    if (IDEMainMenu.Items.Count > 0)
                    {
                        // Each item goes to index 1, just after the main menu's first item, so the
                        // items end up reversed. For example, merging A, B and C into [File, Help]
                        // gives File, A, Help, then File, B, A, Help, then File, C, B, A, Help.
                        IDEMainMenu.Items.Insert(1, LocalBuff[i]);
                    }
                    else
                    {
                        // Only an empty main menu takes index 0. After that first insert the count
                        // is positive, so empty plus A, B, C yields A, then A, B, then A, C, B.
                        IDEMainMenu.Items.Insert(0, LocalBuff[i]);
                    }
                    //8.9.设置颜色
                    LocalBuff[i].ImageTransparentColor = System.Drawing.Color.White;
                }

                //9.存储运行状态
                if (CyrotoContext.Cache.CustomCache.ContainsKey("25C9835C-D911-4947-8FF8-060351696848"))
                {
                    // The list is written back so that the next merge, from any runtime, can
                    // remove these items first.
                    CyrotoContext.Cache.CustomCache["25C9835C-D911-4947-8FF8-060351696848"] = LocalHouse;
                }
                else
                {
                    CyrotoContext.Cache.CustomCache.Add("25C9835C-D911-4947-8FF8-060351696848", LocalHouse);
                }

                // Returns true only after the menu items were inserted. The toolbar outcome is not
                // part of this result.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///  将运行时的工具合并到主菜单的工具栏
        /// </summary>
        /// <param name="MenuContainer"></param>
        /// <returns></returns>
        public static bool MergeTools(Cyroto.Interfaces.IMenu MenuContainer)
        {
            // Follows the same snapshot-and-replace pattern as MergeMenus with its own cache keys,
            // but it replaces the whole toolbar instead of inserting after its first item.
            try
            {
                //1.检查主菜单保存快
                if (CyrotoContext.Cache.CustomCache.Contains("IDE主工具栏") == false)
                {
                    // With no main toolbar cached, nothing changes and the method returns false.
                    return false;
                }

                //2.Dim
                System.Windows.Forms.ToolStrip IDEMainMenu = ((System.Windows.Forms.ToolStrip)CyrotoContext.Cache.CustomCache["IDE主工具栏"]);
                // MainTool is used as a ToolStrip directly, so items of any ToolStripItem kind are
                // accepted, unlike the cast on the menu path.
                System.Windows.Forms.ToolStrip RuntimeMenu = MenuContainer.MainTool;
                string RuntimeGuid = ((Cyroto.Interfaces.IRuntime)MenuContainer).RuntimeGUID;
                System.Windows.Forms.ToolStripItem[] LocalBuff = null;

                //3.获取IDE快菜单存储区
                System.Collections.Generic.Dictionary<string, System.Windows.Forms.ToolStripItem[]> IDEMenuBolcks = new System.Collections.Generic.Dictionary<string, System.Windows.Forms.ToolStripItem[]>();
                if (CyrotoContext.Cache.CustomCache.Contains("8005A36C-F438-40AC-ACEB-A636BF0F75A7") == true)
                {
                    IDEMenuBolcks = ((System.Collections.Generic.Dictionary<string, System.Windows.Forms.ToolStripItem[]>)CyrotoContext.Cache.CustomCache["8005A36C-F438-40AC-ACEB-A636BF0F75A7"]);
                }

                // The first snapshot must be reused for the same reason as in MergeMenus: once
                // added to the main toolbar, the items have left the runtime's ToolStrip.
                if (IDEMenuBolcks.ContainsKey(RuntimeGuid))
                {
                    LocalBuff = IDEMenuBolcks[RuntimeGuid];

                }
                else
                {
                    LocalBuff = new System.Windows.Forms.ToolStripItem[RuntimeMenu.Items.Count];

                    for (int i = 0; i < RuntimeMenu.Items.Count; i++)
                    {
                        //拷贝子项
                        LocalBuff[i] = RuntimeMenu.Items[i];
                    }

                    IDEMenuBolcks.Add(RuntimeGuid, LocalBuff);
                }

                //4.存储IDE快菜单存储区
                if (CyrotoContext.Cache.CustomCache.ContainsKey("8005A36C-F438-40AC-ACEB-A636BF0F75A7") == false)
                {
                    CyrotoContext.Cache.CustomCache.Add("8005A36C-F438-40AC-ACEB-A636BF0F75A7", IDEMenuBolcks);

                }
                else
                {
                    CyrotoContext.Cache.CustomCache["8005A36C-F438-40AC-ACEB-A636BF0F75A7"] = IDEMenuBolcks;
                }

                // The merged toolbar items are tracked in their own list, apart from the menu
                // list, so each merge removes only its own kind.
                System.Collections.Generic.List<System.Windows.Forms.ToolStripItem> LocalHouse = new System.Collections.Generic.List<System.Windows.Forms.ToolStripItem>();
                if (CyrotoContext.Cache.CustomCache.Contains("4F7A12F5-BF28-4EDB-B05D-B49BC2BBE935") == true)
                {
                    LocalHouse = (System.Collections.Generic.List<ToolStripItem>)CyrotoContext.Cache.CustomCache["4F7A12F5-BF28-4EDB-B05D-B49BC2BBE935"];
                }

                //6.处理无菜单的情况
                if (LocalBuff == null || LocalBuff.Length == 0)
                {
                    //6.7.清空灵魂
                    for (int i = 0; i < LocalHouse.Count; i++)
                    {
                        //6.1.移除菜单中的原菜单快项
                        if (IDEMainMenu.Items.Contains(LocalHouse[i]))
                        {
                            IDEMainMenu.Items.Remove(LocalHouse[i]);
                        }
                    }

                    return false;
                }

                //7.清除依赖

                IDEMainMenu.SuspendLayout();
                // The SuspendLayout call above defers layout until ResumeLayout, so the removals
                // and additions below are laid out in one pass.
                for (int i = 0; i < LocalHouse.Count; i++)
                {
                    //7.1.移除菜单中的原菜单快项
                    if (IDEMainMenu.Items.Contains(LocalHouse[i]))
                    {
                        IDEMainMenu.Items.Remove(LocalHouse[i]);
                    }
                }

                // Clear removes every remaining item, including the main toolbar's own buttons.
                // Afterwards the toolbar holds only the current runtime's items.
                IDEMainMenu.Items.Clear();
                //8.加载菜单快
                for (int i = 0; i < LocalBuff.Length; i++)
                {
                    //8.1.存储菜单快项
                    LocalHouse.Add(LocalBuff[i]);

                    //订制工具栏
                    LocalBuff[i].TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                    LocalBuff[i].ImageTransparentColor = System.Drawing.Color.White;
                    // Each merge creates a new 9-point Font object for every item.
                    LocalBuff[i].Font = new System.Drawing.Font("宋体", 9f);

                    // Add appends, so toolbar items keep the runtime's order, unlike the reversed
                    // menu inserts.
                    IDEMainMenu.Items.Add(LocalBuff[i]);
                }

                IDEMainMenu.ResumeLayout();
                //9.存储运行状态
                if (CyrotoContext.Cache.CustomCache.ContainsKey("4F7A12F5-BF28-4EDB-B05D-B49BC2BBE935"))
                {
                    // Writing the list back lets the next MergeTools call remove these buttons
                    // before adding another runtime's.
                    CyrotoContext.Cache.CustomCache["4F7A12F5-BF28-4EDB-B05D-B49BC2BBE935"] = LocalHouse;
                }
                else
                {
                    CyrotoContext.Cache.CustomCache.Add("4F7A12F5-BF28-4EDB-B05D-B49BC2BBE935", LocalHouse);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }

}
