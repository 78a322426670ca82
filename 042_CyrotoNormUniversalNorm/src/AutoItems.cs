/*
 * Builds the client's main menu and carries out its system actions. Start first refills the cached
 * File menu and inserts fixed Collaborate and System menus. It then reads the top-level solution
 * folders (codes four characters long) and walks their subfolders recursively, attaching each
 * deepest folder's solution contents as clickable items that carry a Selection. Fixed items route
 * clicks through item_Click with an action key in Tag, which LoadActions registers and
 * InvokeMessage dispatches on. Content items route through Menuitem_Click to OpenModule, which
 * docks the opened control in the main form. The menu strip, File menu and main form are all found
 * in the shared context cache by key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Data;

using Cyroto.Interfaces;
using Cyroto.Bases;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Projects.RailWay.Dialog.FunctionDialog;
using ModiPassword = Cyroto.Projects.RailWay.ModiPassword;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Implements IAutoRun, whose Start builds the menus, and overrides the base class's action
    /// hooks (LoadActions, InvokeMessage, AuthMessage) so the same object also answers the actions
    /// those menus raise.
    /// </summary>
    public class AutoItems : Cyroto.Bases.ControlStandard, IAutoRun
    {
        /// <summary>
        /// Each new instance hooks Load and then runs the two NormUtility setup calls. The static
        /// constructor has already run by this point, so AllRelationTree exists before these calls.
        /// </summary>
        public AutoItems()
        {
            this.Load += new EventHandler(AutoItems_Load);
            NormUtility.SetContextGlobleValue();
            NormUtility.SetStaticGlobleValue();
        }
        /// <summary>
        /// Runs once, before the first instance is created or a static member is used, so the
        /// relation tree is built a single time and shared by every AutoItems.
        /// </summary>
        static AutoItems()
        {
            if (AllRelationTree == null)
            {
                AllRelationTree = new TreeView();
                NormUtility.CreateAllRelationTreeByRelation(AllRelationTree);
            }
        }
        /// <summary>
        /// Clears the inherited IDE flag when the control loads, which happens after construction
        /// has finished.
        /// </summary>
        void AutoItems_Load(object sender, EventArgs e)
        {
            IDE = false;
        }
        /// <summary>
        /// Backing fields for the IAutoRun properties; each getter returns exactly what its setter
        /// stored. _AssemblyPath and _GUID start as empty strings rather than null, while _MarkSet
        /// starts null.
        /// </summary>
        private DataSet _MarkSet;
        private string _AssemblyPath = "";
        private string _GUID = "";
        /// <summary>
        /// Static backing field for AllRelationTree, shared by all instances and filled by the
        /// static constructor.
        /// </summary>
        private static TreeView _AllRelationTree;

        #region IAutoRun 成员

        public string AssemblyPath
        {
            get
            {
                return _AssemblyPath;
            }
            set
            {
                _AssemblyPath = value;
            }
        }

        public string GUID
        {
            get
            {
                return this._GUID;
            }
            set
            {
                this._GUID = value;
            }
        }

        public DataSet MarkSet
        {
            get
            {
                return _MarkSet;
            }
            set
            {
                _MarkSet = value;
            }
        }

        /// <summary>
        /// The order matters. LoadMainMenu inserts Collaborate at index 1 and System at index 2 of
        /// the cached menu strip, and LoadModuleItems then inserts solution menus at index 3, which
        /// needs at least three items already on the strip. LoadNormContext runs in between and is
        /// empty here.
        /// </summary>
        public void Start()
        {
            LoadMainMenu();
            LoadNormContext();
            LoadModuleItems();
        }

        #endregion


        #region  加载菜单
        /// <summary>
        /// Adds one top-level menu per row from GetMainMenuItem and fills each one recursively.
        /// Nothing here catches exceptions, so a missing cached menu strip or a failed query
        /// propagates out of Start.
        /// </summary>
        protected virtual void LoadModuleItems()
        {
            // Looks up the menu strip stored in the context cache under this key; the cast yields
            // null if the entry is missing or of another type, and the later Insert then throws.
            MenuStrip IDEMenuStrip = Cyroto.Common.ContextCache.Cache.CustomCache["IDE主菜单"] as MenuStrip;

            DataTable MenuTable = GetMainMenuItem();
            foreach (DataRow MenuRow in MenuTable.Rows)
            {
                //一级菜单
                string MenuCode = MenuRow["Code"].ToString();
                string MenuName = MenuRow["Name"].ToString();
                string typefalg = MenuRow["typefalg"].ToString();
                string Ofsolution = MenuRow["ofsolution"].ToString();
                // An empty name gets no access key. Otherwise the first character is passed to
                // ConvertSpin, and the upper-cased result is appended in the (&X) form that makes
                // it the Alt mnemonic. For example, if ConvertSpin returned k for the first
                // character of Kit, the text becomes Kit(&K).
                if (!String.IsNullOrEmpty(MenuName))
                {
                    MenuName = MenuName + "(&" + Cyroto.Common.Encoder.StringExplorer.ConvertSpin(MenuName[0]).ToString().ToUpper() + ")";
                }
                // Top-level items get no Tag and no Click handler, so clicking one only opens its
                // drop-down.
                ToolStripMenuItem item = new ToolStripMenuItem(MenuName);
                // Every row is inserted at the same index, pushing earlier ones to the right, so
                // the menus appear in reverse orderIndex order. Rows A, B, C leave the strip as
                // ..., System, C, B, A.
                IDEMenuStrip.Items.Insert(3, item);
                // Passes the row's own solution code so every descendant is looked up within the
                // same solution.
                LoadMenuItem(item, MenuCode, Ofsolution);
            }
        }


        /// <summary>
        /// 获得IDE主菜单
        /// </summary>
        /// <returns>IDE主菜单</returns>
        private DataTable GetMainMenuItem()
        {
            // SQLite gets length() and every other database type gets datalength(). DataBaseType
            // is compared trimmed and lower-cased, so any value other than sqlite picks
            // datalength.
            string strfun = Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite" ? "datalength" : "length";

            StringBuilder sql = new StringBuilder();
            sql.Append("select code,name," + "ofsolution,typefalg from SYS_SOLFORLDR where ");
            // Top-level folders are exactly those whose code is four characters long. The query is
            // not filtered by solution, so top folders from every solution come back together,
            // ordered by orderIndex.
            sql.Append(strfun + "(code)=4");
            sql.Append(" order by orderIndex");

            // Each returned row must carry code, name, ofsolution and typefalg columns, which
            // LoadModuleItems reads by name.
            return Client.DACClient.GetDataTable(sql.ToString());
        }

        /// <summary>
        /// 处理菜单项(递归)
        /// </summary>
        /// <param name="MenuItem">当前菜单项</param>
        /// <param name="MenuCode">编码</param>
        /// <param name="SolutionCode">解决方案代码</param>
        private void LoadMenuItem(ToolStripMenuItem MenuItem, string MenuCode, string SolutionCode)
        {
            //编码长度
            int iLenght = 4 + MenuCode.Length;
            // Children are found by code length: each level adds four characters to its parent's
            // code. For a parent code 0001, iLenght is 8, so the query matches codes such as
            // 00010003 in the same solution that start with 0001 and are exactly eight long. It
            // leaves out deeper codes such as 000100030002.
            string strfun = Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite" ? "datalength" : "length";

            StringBuilder sql = new StringBuilder();
            sql.Append("select id,code,name,typefalg from SYS_SOLFORLDR where OFSOLUTION='");
            // Single quotes are doubled so the solution and folder codes stay inside their SQL
            // string literals.
            sql.Append(SolutionCode.Replace("'", "''"));
            sql.Append("' and Code like '");
            sql.Append(MenuCode.Replace("'", "''"));
            sql.Append("%' and ");
            sql.Append(strfun + "(Code)=" + (iLenght).ToString());
            sql.Append(" order by orderIndex");

            DataTable tabResult = Client.DACClient.GetDataTable(sql.ToString());
            // The walk is depth-first: each child is attached to its parent and fully expanded
            // before the next sibling is handled. The recursion ends because each level asks for
            // codes four characters longer, and it stops at a folder with no subfolders.
            foreach (DataRow tabRow in tabResult.Rows)
            {
                string Code = tabRow["Code"].ToString();
                string Name = tabRow["Name"].ToString();
                string typefalg = tabRow["typefalg"].ToString();


                ToolStripMenuItem newmenuitem = new ToolStripMenuItem(Name);
                // Folder items carry their typefalg string as Tag, so Menuitem_Click's cast to
                // Selection gives null and clicking a folder opens nothing.
                newmenuitem.Tag = typefalg;
                newmenuitem.Click += new EventHandler(Menuitem_Click);

                MenuItem.DropDownItems.Add(newmenuitem);
                LoadMenuItem(newmenuitem, Code, SolutionCode);
            }

            // Contents are loaded only for a folder with no subfolders. A folder that has both
            // subfolders and contents shows only its subfolders.
            if (tabResult.Rows.Count <= 0)
            {
                //到达末级下拉框
                LoadLeafItem(MenuItem, MenuCode, SolutionCode);
            }
        }

        /// <summary>
        /// 加载末级下拉项，当前菜单只有一级，不能再有下级
        /// </summary>
        /// <param name="ParentMenuItem">当前菜单项</param>
        /// <param name="MenuCode">编码</param>
        /// <param name="SolutionCode">解决方案代码</param>
        private void LoadLeafItem(ToolStripMenuItem ParentMenuItem, string MenuCode, string SolutionCode)
        {
            // Reads the contents filed under this folder code within this solution, ordered by
            // orderindex. An empty result leaves the folder item with no drop-down entries.
            StringBuilder sql = new StringBuilder();
            sql.Append("select ID,TYPEFALG,DESCRIPTION,ORDERINDEX from SYS_SOLCONTENT where OFFOLDER='");
            sql.Append(MenuCode.Replace("'", "''"));
            sql.Append("' and OFSOLUTION='");
            sql.Append(SolutionCode.Replace("'", "''"));
            sql.Append("' order by orderindex");

            DataTable tabResult = Client.DACClient.GetDataTable(sql.ToString());
            foreach (DataRow tabRow in tabResult.Rows)
            {
                string Name = tabRow["DESCRIPTION"].ToString();
                string typeFlag = tabRow["TYPEFALG"].ToString();
                string ID = tabRow["ID"].ToString();

                // Menuitem_Click later reads this Selection back from Tag and hands it to
                // OpenModule. ID is the key used to open and dock the module, and Description
                // becomes its caption.
                Cyroto.Client.Selection sele = new Cyroto.Client.Selection();
                sele.ID = ID;
                sele.Description = Name;
                sele.TypeFlag = typeFlag;

                ToolStripMenuItem newmenuitem = new ToolStripMenuItem(Name);
                newmenuitem.Tag = sele;
                newmenuitem.Click += new EventHandler(Menuitem_Click);

                // Content items are added without recursing further, so they never get drop-downs
                // of their own.
                ParentMenuItem.DropDownItems.Add(newmenuitem);
            }
        }
        #endregion

        #region 加载子菜单栏项
        /// <summary>
        /// 加载子菜单栏项
        /// </summary>
        protected virtual void LoadMainMenu()
        {
            // Any exception, such as a missing cached File menu or menu strip, silently ends the
            // build at that point and leaves whatever items were already added.
            try
            {
                // Clearing first means the File menu holds only the items added below.
                ToolStripMenuItem FileMenuItem = Cyroto.Common.ContextCache.Cache.CustomCache["文件菜单_00000001"] as ToolStripMenuItem;
                FileMenuItem.DropDownItems.Clear();

                // Each fixed item carries an action key in Tag and is clicked through item_Click.
                // The same keys are registered in LoadActions and compared in InvokeMessage, so a
                // new item needs a matching key in both places to have a name and to do anything.
                ToolStripMenuItem menuitem = new ToolStripMenuItem();
                menuitem.Text = "新建(&F)";
                menuitem.Tag = "@NEW";
                menuitem.ShortcutKeys = Keys.N | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                FileMenuItem.DropDownItems.Add(menuitem);
                // Setting Enabled after the item is added still takes effect. Of the File items
                // only Exit is left enabled.
                menuitem.Enabled = false;

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "打开(&O)";
                menuitem.Tag = "@OPEN";
                menuitem.ShortcutKeys = Keys.O | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                FileMenuItem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "关闭(&C)";
                menuitem.Tag = "@CLOSE";
                menuitem.ShortcutKeys = Keys.C | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                FileMenuItem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                FileMenuItem.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "保存(&S)";
                menuitem.Tag = "@SAVE";
                menuitem.ShortcutKeys = Keys.S | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                FileMenuItem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "另保存(&A)";
                menuitem.Tag = "@SAVEAS";
                menuitem.ShortcutKeys = Keys.A | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                FileMenuItem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                FileMenuItem.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "属性(&P)";
                menuitem.Tag = "@PROPERTY";
                menuitem.ShortcutKeys = Keys.P | Keys.Control | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                FileMenuItem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                FileMenuItem.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "退出(&X)";
                menuitem.Tag = "@EXIT";
                menuitem.ShortcutKeys = Keys.F4 | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                FileMenuItem.DropDownItems.Add(menuitem);

                // Insert throws when the index is greater than the item count, so the strip must
                // already hold at least one item for index 1 to work.
                MenuStrip IDEMenuStrip = Cyroto.Common.ContextCache.Cache.CustomCache["IDE主菜单"] as MenuStrip;

                ToolStripMenuItem mitem = new ToolStripMenuItem();
                mitem.Text = "协作(&C)";
                mitem.ShortcutKeys = Keys.C | Keys.Alt;
                // Collaborate goes at index 1. It has no Tag or Click handler of its own, and
                // every item under it is disabled.
                IDEMenuStrip.Items.Insert(1, mitem);

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "发布(&S)";
                menuitem.Tag = "@SEND";
                menuitem.ShortcutKeys = Keys.S | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                mitem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "进程(&P)";
                menuitem.Tag = "@PROCESS";
                menuitem.ShortcutKeys = Keys.P | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                mitem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "在线(&L)";
                menuitem.Tag = "@ONLINE";
                menuitem.ShortcutKeys = Keys.L | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                mitem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                mitem.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "即时通信(&M)";
                menuitem.Tag = "@MESSAGE";
                menuitem.ShortcutKeys = Keys.M | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                mitem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "视频会议(&V)";
                menuitem.Tag = "@VIDIO";
                menuitem.ShortcutKeys = Keys.V | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                mitem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;


                menuitem = new ToolStripMenuItem();
                menuitem.Text = "视频会议(&D)";
                menuitem.Tag = "@DISCUSS";
                menuitem.ShortcutKeys = Keys.D | Keys.Shift | Keys.Control;
                menuitem.Click += new EventHandler(item_Click);
                mitem.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                ToolStripMenuItem items = new ToolStripMenuItem();
                items.Text = "系统(&S)";
                items.ShortcutKeys = Keys.S | Keys.Alt;
                // System goes at index 2, right after Collaborate, leaving index 3 as the point
                // where LoadModuleItems adds the solution menus.
                IDEMenuStrip.Items.Insert(2, items);

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "备份(&B)";
                menuitem.Tag = "@BACKUP";
                menuitem.ShortcutKeys = Keys.B | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                // Unlike Collaborate, most System items stay enabled; only Delete and Permissions
                // are disabled.
                items.DropDownItems.Add(menuitem);

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "恢复(&R)";
                menuitem.Tag = "@RESTORE";
                menuitem.ShortcutKeys = Keys.R | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                items.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "删除(&D)";
                menuitem.Tag = "@DELETE";
                menuitem.ShortcutKeys = Keys.D | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "清理(&C)";
                menuitem.Tag = "@CLEAR";
                menuitem.ShortcutKeys = Keys.C | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                items.DropDownItems.Add(new ToolStripSeparator());


                menuitem = new ToolStripMenuItem();
                menuitem.Text = "权限(&A)";
                menuitem.Tag = "@AUTH";
                menuitem.ShortcutKeys = Keys.A | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);
                menuitem.Enabled = false;

                items.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "联机(&U)";
                menuitem.Tag = "@CONNECT";
                menuitem.ShortcutKeys = Keys.I | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "离线(&D)";
                menuitem.Tag = "@SHORT";
                menuitem.ShortcutKeys = Keys.O | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                items.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "上传(&U)";
                menuitem.Tag = "@UP";
                menuitem.ShortcutKeys = Keys.U | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "下载(&D)";
                menuitem.Tag = "@DOWN";
                menuitem.ShortcutKeys = Keys.D | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                items.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "字典(&D)";
                menuitem.Tag = "@DICTIONARY";
                menuitem.ShortcutKeys = Keys.F12;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "全局变量(&D)";
                menuitem.Tag = "@GLOABFIELDS";
                menuitem.ShortcutKeys = Keys.F8;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                items.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "财务期间(&D)";
                menuitem.Tag = "@FINANCEPERIOD";
                menuitem.ShortcutKeys = Keys.F9;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                items.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "选项(&O)";
                menuitem.Tag = "@OPTION";
                menuitem.ShortcutKeys = Keys.F10;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                items.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "更新缓存(&C)";
                menuitem.Tag = "@UPDATECACHE";
                menuitem.ShortcutKeys = Keys.F5 | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);

                items.DropDownItems.Add(new ToolStripSeparator());

                menuitem = new ToolStripMenuItem();
                menuitem.Text = "修改当前用户密码(&O)";
                menuitem.Tag = "@PASSWORD";
                menuitem.ShortcutKeys = Keys.F3 | Keys.Shift | Keys.Alt;
                menuitem.Click += new EventHandler(item_Click);
                items.DropDownItems.Add(menuitem);
            }
            catch
            { }
        }
        private void passItem_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// All fixed menu items route here; the clicked item, with its action key in Tag, is passed
        /// to the base class's ExcuteToolStripItem.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            ExcuteToolStripItem(item);
        }
        /// <summary>
        /// Handles clicks on solution folders and contents. If the cache holds the main form under
        /// its key, the form is repainted first through Update. After that, only items whose Tag is
        /// a Selection (the contents added by LoadLeafItem) are opened.
        /// </summary>
        private void Menuitem_Click(object sender, EventArgs e)
        {
            // The main window caches itself under this key; Update and AddControl are bound at run time.
            dynamic FormIDE = null;
            if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey("63B5B22C-2063-4079-A238-913B5AA35BF1"))
            {
                FormIDE = Cyroto.Common.ContextCache.Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"] as Cyroto.Interfaces.WinUILayout;
                FormIDE.Update();
            }
            ToolStripItem RueItem = sender as ToolStripItem;
            Cyroto.Client.Selection Selection = RueItem.Tag as Cyroto.Client.Selection;

            if (Selection != null)
            {
                OpenModule(Selection);
            }

        }
        #endregion

        #region 加载导航栏
        /// <summary>
        /// Called by Start between the two menu-building steps. It does nothing here, so only an
        /// override adds behaviour.
        /// </summary>
        protected virtual void LoadNormContext()
        {
        }
        #endregion

        #region IDEMessage
        /// <summary>
        /// 系统所有动作类型的集合,当增加新的类型时,需要在此方法中增加动作类型和动作类型名称
        /// </summary>
        protected override void LoadActions()
        {
            // Clearing first lets the method run again without duplicating entries. The fixed
            // actions are added before any database flags, so their names win when a database row
            // uses the same key.
            this.PublicActions.Clear();
            this.PublicActions.Add("@NEW", "新建");
            this.PublicActions.Add("@OPEN", "打开");
            this.PublicActions.Add("@CLOSE", "关闭");
            this.PublicActions.Add("@SAVE", "保存");
            this.PublicActions.Add("@SAVEAS", "另保存");
            this.PublicActions.Add("@PROPERTY", "属性");
            this.PublicActions.Add("@EXIT", "退出");
            this.PublicActions.Add("@SEND", "发布"); //Release
            this.PublicActions.Add("@PROCESS", "进程"); //Process
            this.PublicActions.Add("@ONLINE", "在线"); //Online
            this.PublicActions.Add("@MESSAGE", "即时通信"); //Instant Messenger
            this.PublicActions.Add("@VIDIO", "视频会议"); //Video Conference
            this.PublicActions.Add("@DISCUSS", "视频会议");
            this.PublicActions.Add("@BACKUP", "备份"); //Backup
            this.PublicActions.Add("@RESTORE", "恢复"); //Recovery
            this.PublicActions.Add("@DELETE", "删除"); //Delete
            this.PublicActions.Add("@CLEAR", "清理"); //Cleanup
            this.PublicActions.Add("@AUTH", "权限");
            this.PublicActions.Add("@CONNECT", "联机");
            this.PublicActions.Add("@SHORT", "离线"); //Offline
            this.PublicActions.Add("@UP", "上传");
            this.PublicActions.Add("@DOWN", "下载");
            this.PublicActions.Add("@DICTIONARY", "字典");
            this.PublicActions.Add("@OPTION", "选项");
            this.PublicActions.Add("@UPDATECACHE", "更新缓存");
            this.PublicActions.Add("@PASSWORD", "修改当前用户密码"); //Change Current Users Password


            // Folder type flags are added next, then content flags. Empty flags are skipped, and a
            // flag that is already present keeps its first name. So for a flag used by both a
            // folder and a content row, the folder's name is kept.
            StringBuilder sql = new StringBuilder();
            sql.Append("select name,typefalg from SYS_SOLFORLDR");
            DataTable Table = Cyroto.Client.DACClient.GetDataTable(sql.ToString());
            foreach (DataRow row in Table.Rows)
            {
                string typefalg = row["typefalg"].ToString();
                string Name = row["name"].ToString();

                if (!string.IsNullOrEmpty(typefalg) && !this.PublicActions.ContainsKey(typefalg))
                {
                    this.PublicActions.Add(typefalg, Name);
                }
            }

            StringBuilder sql2 = new StringBuilder();
            sql2.Append("select TYPEFALG,DESCRIPTION from SYS_SOLCONTENT");
            Table = Cyroto.Client.DACClient.GetDataTable(sql2.ToString());
            foreach (DataRow row in Table.Rows)
            {
                string TYPEFALG = row["TYPEFALG"].ToString();
                string DESCRIPTION = row["DESCRIPTION"].ToString();

                if (!string.IsNullOrEmpty(TYPEFALG) && !this.PublicActions.ContainsKey(TYPEFALG))
                {
                    this.PublicActions.Add(TYPEFALG, DESCRIPTION);
                }
            }

        }

        #region Message

        /// <summary>
        /// Dispatches a system action by its TypeFlag. The tests are separate ifs, but a flag can
        /// equal only one of them, so at most one action runs. Unknown flags do nothing, and the
        /// result is always null. Options, upload, download, clearing, cache refresh and password
        /// change run outside any try block, so their exceptions reach the caller; the other
        /// actions swallow theirs.
        /// </summary>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            string typeflag = Message.TypeFlag;

            if (typeflag == "@OPTION")
            {
                // Options is shown modeless, so this call returns at once without waiting for the
                // window to close.
                Options option = new Options();
                option.Show();
            }
            if (typeflag == "@EXIT")
            {
                try
                {
                    AppExit();
                }
                catch { }
            }
            if (typeflag == "@BACKUP")
            {
                try
                {
                    BackUp();
                }
                catch { }
            }
            if (typeflag == "@RESTORE")
            {
                try
                {
                    Renew();
                }
                catch { }
            }
            // Online login switches the client off the local service and logs in again with the
            // stored credentials. The flag is set before the attempt and stays set whatever the
            // outcome.
            if (typeflag == "@CONNECT")
            {
                try
                {
                    ClientLoginInfos.ClientLoginInfo.ISLocalService = false;
                    // SetHttpUrl is given the AppKey, and its returned string is passed to
                    // LoginProcess as the last argument; the offline branch passes an empty string
                    // there instead.
                    string completemsg = ClientConfig.SetHttpUrl(ClientLoginInfos.ClientLoginInfo.AppKey);
                    bool Result = Services.Agent.LoginProcess(ClientLoginInfos.ClientLoginInfo.AppKey, ClientLoginInfos.ClientLoginInfo.UserName, ClientLoginInfos.ClientLoginInfo.Password, false, completemsg);
                    // When the login fails, the user may re-enter credentials. The loop repeats
                    // only while the user answers Yes after each failed retry. break ends it on
                    // success, on a cancelled login form or on a No.
                    if (Result == false)
                    {
                        DialogResult result = MessageBox.Show("当前用户名,密码不对。重新输入用户名密码?", "无法联机", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (result == DialogResult.Yes)
                        {
                            while (true)
                            {
                                UserLoginForm userlogin = new UserLoginForm();
                                result = userlogin.ShowDialog();
                                if (result == DialogResult.OK)
                                {
                                    // Credentials typed into the login form are trimmed before
                                    // they are used.
                                    Result = Services.Agent.LoginProcess(ClientLoginInfos.ClientLoginInfo.AppKey,
                                                userlogin.txtuserName.Text.Trim(), userlogin.txtPwd.Text.Trim(), false, completemsg);
                                    if (Result == false)
                                    {
                                        result = MessageBox.Show("当前用户名,密码不对。重新输入用户名密码?", "无法联机", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                        if (result == DialogResult.Yes)
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // After a successful login every docked panel is
                                            // closed. Reflection reads the main form's Keys list
                                            // and calls its Remove(string, LayoutDockType) with
                                            // MainDock for each string key. Non-string entries are
                                            // skipped, and any failure, such as a null list or a
                                            // missing method, is swallowed.
                                            object ide = Cyroto.Common.ContextCache.Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"];
                                            Type t = ide.GetType();
                                            PropertyInfo dockkeyP = t.GetProperty("Keys");
                                            MethodInfo dockmethod = t.GetMethod("Remove", new Type[] { typeof(string), typeof(LayoutDockType) });
                                            if (dockkeyP != null)
                                            {
                                                object customcache = dockkeyP.GetValue(ide, null);
                                                ArrayList paralist = customcache as ArrayList;
                                                for (int i = 0; i < paralist.Count; i++)
                                                {
                                                    if (!(paralist[i] is String))
                                                    {
                                                        continue;
                                                    }
                                                    string key = paralist[i].ToString();
                                                    dockmethod.Invoke(ide, new object[] { key, LayoutDockType.MainDock });
                                                }

                                            }
                                        }
                                        catch { }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // Same panel-closing step as above, run when the stored credentials
                            // succeed on the first attempt.
                            object ide = Cyroto.Common.ContextCache.Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"];
                            Type t = ide.GetType();
                            PropertyInfo dockkeyP = t.GetProperty("Keys");
                            MethodInfo dockmethod = t.GetMethod("Remove", new Type[] { typeof(string), typeof(LayoutDockType) });
                            if (dockkeyP != null)
                            {
                                object customcache = dockkeyP.GetValue(ide, null);
                                ArrayList paralist = customcache as ArrayList;
                                for (int i = 0; i < paralist.Count; i++)
                                {
                                    if (!(paralist[i] is String))
                                    {
                                        continue;
                                    }
                                    string key = paralist[i].ToString();
                                    dockmethod.Invoke(ide, new object[] { key, LayoutDockType.MainDock });
                                }

                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
            // Offline login follows the same flow as @CONNECT. The differences are that the client
            // is switched to the local service, LoginProcess gets an empty string as its last
            // argument, and the dialogs are titled for going offline.
            if (typeflag == "@SHORT")
            {
                try
                {
                    ClientLoginInfos.ClientLoginInfo.ISLocalService = true;
                    bool Result = Services.Agent.LoginProcess(ClientLoginInfos.ClientLoginInfo.AppKey,
                    ClientLoginInfos.ClientLoginInfo.UserName, ClientLoginInfos.ClientLoginInfo.Password, false, "");
                    if (Result == false)
                    {
                        DialogResult result = MessageBox.Show("当前用户名,密码不对。重新输入用户名密码?", "无法离线", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (result == DialogResult.Yes)
                        {
                            while (true)
                            {
                                UserLoginForm userlogin = new UserLoginForm();
                                result = userlogin.ShowDialog();
                                if (result == DialogResult.OK)
                                {
                                    Result = Services.Agent.LoginProcess(ClientLoginInfos.ClientLoginInfo.AppKey,
                                                userlogin.txtuserName.Text.Trim(), userlogin.txtPwd.Text.Trim(), false, "");
                                    if (Result == false)
                                    {
                                        result = MessageBox.Show("当前用户名,密码不对。重新输入用户名密码?", "无法离线", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                                        if (result == DialogResult.Yes)
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Same panel-closing step as in the online branch, run
                                            // after a successful retry.
                                            object ide = Cyroto.Common.ContextCache.Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"];
                                            Type t = ide.GetType();
                                            PropertyInfo dockkeyP = t.GetProperty("Keys");
                                            MethodInfo dockmethod = t.GetMethod("Remove", new Type[] { typeof(string), typeof(LayoutDockType) });
                                            if (dockkeyP != null)
                                            {
                                                object customcache = dockkeyP.GetValue(ide, null);
                                                ArrayList paralist = customcache as ArrayList;
                                                for (int i = 0; i < paralist.Count; i++)
                                                {
                                                    if (!(paralist[i] is String))
                                                    {
                                                        continue;
                                                    }
                                                    string key = paralist[i].ToString();
                                                    dockmethod.Invoke(ide, new object[] { key, LayoutDockType.MainDock });
                                                }

                                            }
                                        }
                                        catch { }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // Same panel-closing step, run when the stored credentials succeed on
                            // the first attempt.
                            object ide = Cyroto.Common.ContextCache.Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"];
                            Type t = ide.GetType();
                            PropertyInfo dockkeyP = t.GetProperty("Keys");
                            MethodInfo dockmethod = t.GetMethod("Remove", new Type[] { typeof(string), typeof(LayoutDockType) });
                            if (dockkeyP != null)
                            {
                                object customcache = dockkeyP.GetValue(ide, null);
                                ArrayList paralist = customcache as ArrayList;
                                for (int i = 0; i < paralist.Count; i++)
                                {
                                    if (!(paralist[i] is String))
                                    {
                                        continue;
                                    }
                                    string key = paralist[i].ToString();
                                    dockmethod.Invoke(ide, new object[] { key, LayoutDockType.MainDock });
                                }

                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
            if (typeflag == "@DICTIONARY")
            {
                try
                {
                    // The dictionary cache is reloaded from the server only when the dialog closes
                    // with OK; a cancelled dialog leaves the cache as it was.
                    TabPageSetDictionary diction = new TabPageSetDictionary();
                    if (DialogResult.OK == diction.ShowDialog())
                    {
                        Services.Agent.LoadCacheFromServer("SYS_DICTIONARY");
                    }
                }
                catch { }
            }
            if (typeflag == "@GLOABFIELDS")
            {
                try
                {
                    // The global fields dialog is modal, and its result is not checked.
                    GlobalFields glofield = new GlobalFields();
                    glofield.ShowDialog();
                }
                catch { }
            }
            if (typeflag == "@FINANCEPERIOD")
            {
                try
                {
                }
                catch { }
            }
            // Upload and download both open FormDown, in its UpLoad or DownLoad mode, and start the
            // loader's upload or download.
            if (typeflag == "@UP")
            {
                UploadData();
            }
            if (typeflag == "@DOWN")
            {
                DownloadData();
            }
            if (typeflag == "@CLEAR")
            {
                ClearBizData();
            }
            if (typeflag == "@UPDATECACHE")
            {
                UpdateCache();
            }
            if (typeflag == "@PASSWORD")
            {
                ModifyPassword();
            }
            return null;
        }
        /// <summary>
        /// 更新缓存
        /// </summary>
        private void UpdateCache()
        {
            // Reloads the whole cache and then reports completion. If LoadCache throws, no message
            // is shown and the exception reaches InvokeMessage's caller.
            Cyroto.Services.Agent.LoadCache();
            MessageBox.Show("更新缓存完成！");
        }
        /// <summary>
        /// 清理业务数据
        /// </summary>
        private void ClearBizData()
        {
            // Nothing is deleted unless the user answers Yes to the confirmation.
            if (DialogResult.Yes == MessageBox.Show("确定要清除所有业务数据吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information))
            {
                List<string> TableList = new List<string>();
                // Takes table names from the cached table dictionary, not from the database. In a
                // DataTable.Select filter only * and % are wildcards, so the underscores match
                // literally and only names starting with BIZ_NRM_ qualify.
                DataRow[] Rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME like 'BIZ_NRM_%'");

                for (int i = 0; i < Rows.Length; i++)
                {
                    TableList.Add(Rows[i]["TABLENAME"].ToString());
                }
                List<string> SQLList = new List<string>();

                // One unconditional delete is built per table. With tables BIZ_NRM_A and
                // BIZ_NRM_B, the list is Delete From BIZ_NRM_A and Delete From BIZ_NRM_B.
                foreach (string Table in TableList)
                {
                    SQLList.Add("Delete From " + Table);
                }



                // All statements go to the service in a single call as a string array. Success is
                // judged only by whether an int array comes back; the counts inside it are not
                // checked.
                int[] Result = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { SQLList.ToArray() }) as int[];
                if (Result != null)
                {
                    MessageBox.Show("清除业务数据成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("清除业务数据失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }
        private void DownloadData()
        {
            // The flag passed to DownLoadData is false when radioButton_Zengliang is checked and
            // true otherwise. A cancelled form starts nothing.
            FormDown downform = new FormDown("DownLoad");
            if (DialogResult.OK == downform.ShowDialog())
            {
                UpDownLoaderClass upDownLoader = new UpDownLoaderClass();
                upDownLoader.DownLoadData(downform.radioButton_Zengliang.Checked ? false : true);
            }
        }
        private void UploadData()
        {
            // Opens the same form in its UpLoad mode and, on OK, starts the loader's upload with a
            // flag chosen by the same rule as in DownloadData.
            FormDown downform = new FormDown("UpLoad");
            if (DialogResult.OK == downform.ShowDialog())
            {
                UpDownLoaderClass upDownLoader = new UpDownLoaderClass();
                upDownLoader.UpLoadData(downform.radioButton_Zengliang.Checked ? false : true);
            }
        }
        /// <summary>
        /// Exit asks for confirmation. Only a Yes opens AppExitForm; a No returns with nothing
        /// changed.
        /// </summary>
        protected virtual void AppExit()
        {
            DialogResult dialogResult = MessageBox.Show("确定要退出系统?", "退出", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Yes)
            {
                AppExitForm aef = new AppExitForm();
                aef.ShowDialog();
            }
        }
        /// <summary>
        /// Backup and restore each hand the work to a fresh UpDownLoaderClass object.
        /// </summary>
        protected virtual void BackUp()
        {
            UpDownLoaderClass upDownLoader = new UpDownLoaderClass();
            upDownLoader.BackUp();
        }
        protected virtual void Renew()
        {
            UpDownLoaderClass upDownLoader = new UpDownLoaderClass();
            upDownLoader.Renew();
        }
        #endregion

        /// <summary>
        /// 控制菜单动作的可用性,暂不使用
        /// </summary>
        /// <param name="Message">消息</param>
        /// <returns>成功:true;失败:false</returns>
        public override bool AuthMessage(CyrotoMessage Message)
        {
            // Always returns true, so this check never refuses a message.
            return true;
        }
        /// <summary>
        /// The password dialog must close with OK. The confirmation then defaults to No (Button2),
        /// so pressing Enter does not change the password. The new password comes from
        /// textBox_Pass1 and applies to the logged-in user. Only a return of -1 from
        /// SetUserPassword counts as failure; any other value is reported as success.
        /// </summary>
        private void ModifyPassword()
        {
            ModiPassword modifyPassword = new ModiPassword();
            modifyPassword.ShowDialog();
            if (modifyPassword.DialogResult != DialogResult.OK)
                return;
            string strMsg = "您确定要更改密码吗?";
            DialogResult result;
            result = MessageBox.Show(strMsg, "提示", MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Question,
                                          MessageBoxDefaultButton.Button2);
            if (result == DialogResult.Yes)
            {
                int iResult = Cyroto.Services.Agent.SetUserPassword(ClientLoginInfos.ClientLoginInfo.UserName, modifyPassword.textBox_Pass1.Text);
                if (iResult != -1)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowInfoMessage("更改密码成功");
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("更改密码失败");
                }
            }
        }
        #endregion
        #region 打开解决方案文件夹或解决方案中的内容
        /// <summary>
        /// 打开解决方案文件夹或解决方案中的内容
        /// </summary>
        /// <param name="sele"></param>
        protected void OpenModule(Cyroto.Client.Selection sele)
        {
            // Opens a content item and then sends it an @OPEN message carrying the content ID.
            CyrotoMessage Message;
            Message = new CyrotoMessage();
            Message.TypeFlag = "@OPEN";
            Message.ID = sele.ID;

            try
            {
                Cyroto.Bases.ControlBases.ControlBase ctlBase;
                // ISRuntime chooses between running the module and opening it in the designer.
                // Either result must be a ControlBase, or the cast gives null.
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.ISRuntime)
                {
                    ctlBase = Services.Agent.OpenRuntime(sele.ID) as Cyroto.Bases.ControlBases.ControlBase;
                }
                else
                {
                    ctlBase = Services.Agent.OpenDesigner(sele.ID) as Cyroto.Bases.ControlBases.ControlBase;
                }
                dynamic FormIDE = null;
                if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey("63B5B22C-2063-4079-A238-913B5AA35BF1"))
                {
                    FormIDE = Cyroto.Common.ContextCache.Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"] as Cyroto.Interfaces.WinUILayout;
                }
                // The control is docked only when both it and the main form exist; otherwise
                // nothing is shown and no message is sent. Docking comes first, so the @OPEN
                // message reaches a control already docked in the main window under its ID, with the
                // description as caption. Exceptions from opening or docking are swallowed.
                if ((ctlBase != null) && (FormIDE != null))
                {
                    FormIDE.AddControl(sele.ID, sele.Description, null, ctlBase, LayoutDockType.DockFill, null);
                    ctlBase.InvokeIDEMessage(Message);
                }
            }
            catch { }
        }

        /// <summary>
        /// Relation tree built by the static constructor; setting it replaces the tree for every
        /// instance.
        /// </summary>
        public static TreeView AllRelationTree
        {
            get
            {
                return _AllRelationTree;
            }
            set
            {
                _AllRelationTree = value;
            }
        }
        #endregion
    }
}
