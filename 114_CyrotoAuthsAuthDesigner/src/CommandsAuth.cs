/*
 * Lets an operator grant or revoke a screen's commands for one authorization object. The left tree
 * (AUTHOBJ) holds authorization objects loaded through BizUIS. The right tree (BizTree) is rebuilt
 * for the chosen screen as one root node plus one child per public action read from the opened
 * screen. Clicking a left node calls GetCommandsAuthRecords and fills two parallel sets of maps
 * over the same BizTree nodes, one for design time (D_) and one for runtime (R_); the mode combo
 * picks which set is shown, edited and saved. Check clicks update those maps, and the @SAVE
 * message sends DeleteCommandsAuth for unchecked changes and UpdateCommandsAuth for checked ones,
 * then resets the maps to the saved state. BizID must be set before LoadTree, and LoadTree must
 * finish before grants are loaded, because grant rows are matched against the cached BizTree
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Cyroto.Bases;
using Cyroto.Bases.ControlBases;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using Cyroto.Services;
using System.Runtime.InteropServices;

using Cyroto.Client;
using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Exceptions;
using Cyroto.Client.BizUIS;

namespace Cyroto.Auths.AuthDesigner
{
    /// <summary>
    /// 授权对象的指令授权
    /// 2010.03.26 :
    ///		授权动作的描述需要唯一
    /// </summary>
    public partial class CommandsAuth : ControlStandard, IActionAuthDesigner
    {
        private bool _LoadedRightTree = false;

        //运行时
        private Dictionary<string, bool> R_NewAuthNodesFlag = new Dictionary<string, bool>();
        /// <summary>
        /// Runtime set: BizTree nodes tracked for the selected authorization object, keyed by
        /// TreeNode.Name. A node is tracked if it had a runtime grant when loaded or was checked
        /// since then. R_NewAuthNodesFlag is true for a key when the node was toggled off from its
        /// loaded state or newly checked. Between calls, R_NewAuthNodes and R_NewAuthNodesFlag hold
        /// the same keys, and all three R_ maps are cleared together.
        /// </summary>
        private Dictionary<string, TreeNode> R_NewAuthNodes = new Dictionary<string, TreeNode>();
        /// <summary>
        /// Keys of nodes that held a runtime grant at load or at the last save. Every value is
        /// false, so only the presence of a key matters; a new flag that differs from this false
        /// marks the node as changed.
        /// </summary>
        private Dictionary<string, bool> R_CurrentAuthNodesFlag = new Dictionary<string, bool>();

        //设计时
        private Dictionary<string, bool> D_NewAuthNodesFlag = new Dictionary<string, bool>();
        /// <summary>
        /// Design-time counterpart of R_NewAuthNodes, kept by the same rules. A node whose record
        /// has UITYPE 3 is tracked in both sets as the same TreeNode object.
        /// </summary>
        private Dictionary<string, TreeNode> D_NewAuthNodes = new Dictionary<string, TreeNode>();
        /// <summary>
        /// Design-time counterpart of R_CurrentAuthNodesFlag.
        /// </summary>
        private Dictionary<string, bool> D_CurrentAuthNodesFlag = new Dictionary<string, bool>();

        /// <summary>
        /// key是节点的名称
        /// </summary>
        protected Dictionary<string, TreeNode> EntireAuthNodes = new Dictionary<string, TreeNode>();

        /// <summary>
        /// 需要授权界面的ID
        /// </summary>
        private string _BizID = "";
        /// <summary>
        /// Private keys for the TreeLoaded and TreeLoading entries in the component's Events list.
        /// Each instance has its own pair, so handlers never mix between controls.
        /// </summary>
        private object TreeLoadedObj = new object();
        private object TreeLoadingObj = new object();

        public CommandsAuth()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handlers are stored in Component.Events under TreeLoadedObj rather than in a delegate
        /// field. OnTreeLoaded reads them back from the same key.
        /// </summary>
        public event TreeLoadedHanler TreeLoaded
        {
            add
            {
                Events.AddHandler(TreeLoadedObj, value);
            }
            remove
            {
                Events.RemoveHandler(TreeLoadedObj, value);
            }
        }

        /// <summary>
        /// Same storage as TreeLoaded. LoadTree raises this before anything is rebuilt, and a
        /// handler that sets Handled stops the load.
        /// </summary>
        public event TreeLoadingHanler TreeLoading
        {
            add
            {
                Events.AddHandler(TreeLoadingObj, value);
            }
            remove
            {
                Events.RemoveHandler(TreeLoadingObj, value);
            }
        }

        /// <summary>
        /// 选中的模式（true为运行时，false为设计时）
        /// </summary>
        private bool IsRuntime
        {
            get
            {
                // Only the exact item "1-设计时" means design time; any other selected item,
                // including "2-运行时", means runtime. With no item selected, SelectedItem is null
                // and ToString throws, so this must not be read before Load fills the combo.
                if (string.Compare(cBoxMode.SelectedItem.ToString(), "1-设计时") == 0)
                    return false;
                else
                    return true;
            }
        }

        private bool LoadedRightTree
        {
            get { return _LoadedRightTree; }
            set { _LoadedRightTree = value; }
        }

        #region 事件激活
        public void OnTreeLoaded(object sender, TreeArgs e)
        {
            // Looks up the combined delegate stored under TreeLoadedObj. With no subscribers it is
            // null and nothing runs.
            TreeLoadedHanler handler =
              (TreeLoadedHanler)Events[TreeLoadedObj];
            if (handler != null)
                handler(sender, e);
        }
        public void OnTreeLoading(object sender, TreeArgs e)
        {
            TreeLoadingHanler handler =
              (TreeLoadingHanler)Events[TreeLoadingObj];
            if (handler != null)
                handler(sender, e);
        }
        #endregion

        #region 对外的接口
        public void LoadTree()
        {
            // Order matters. LoadRightTree rebuilds BizTree with new node names, and InitTreeNodes
            // recaches those nodes in EntireAuthNodes. Only after both can InitAuthorContext match
            // grant records to nodes for the selected left node.
            TreeArgs e = new TreeArgs();
            e.CurrentTree = BizTree;
            e.SelectedNode = BizTree.SelectedNode;

            // Raised with the old tree and its old selection, before any rebuild. If a handler
            // sets Handled, the method returns at once and leaves BizTree and all maps untouched.
            this.OnTreeLoading(this.BizTree, e);
            if (e.Handled)
            {
                return;
            }

            LoadRightTree();

            InitTreeNodes();

            InitAuthorContext(AUTHOBJ.SelectedNode);

            // A fresh TreeArgs carries the rebuilt tree and its current selection to TreeLoaded
            // handlers.
            e = new TreeArgs();
            e.CurrentTree = this.BizTree;
            e.SelectedNode = this.BizTree.SelectedNode;
            this.OnTreeLoaded(this.BizTree, e);
            if (e.Handled)
            {
                return;
            }
        }

        /// <summary>
        /// 业务树名称
        /// </summary>
        public string TreeName
        {
            get
            {
                // Returns null when the editor's value is not a string.
                return BtnEditTreeList.Getvalue() as string;
            }
            set
            {
                // Blank or whitespace-only values are ignored and the previous value stays. A null
                // value throws at Trim.
                if (value.Trim().Length > 0)
                    this.BtnEditTreeList.Value = value;
            }
        }
        /// <summary>
        /// 业务树描述
        /// </summary>
        public string TreeDesciption
        {
            get
            {
                // CreateActionTree uses this text as the caption of BizTree's root node.
                return this.BtnEditTreeList.DisplayText;
            }
            set
            {
                this.BtnEditTreeList.DisplayText = value;
            }
        }
        /// <summary>
        /// 返回当前的模式
        /// </summary>
        private string ModeFlag
        {
            get
            {
                // Index 0 gives "1" and index 1 gives "2". These are the same codes as UITYPE 1
                // (design time) and 2 (runtime) in the grant records. The string is sent as the
                // mode to both the update and delete services.
                if (this.cBoxMode.SelectedIndex != -1)
                {
                    return Convert.ToString(this.cBoxMode.SelectedIndex + 1);
                }
                else
                {
                    // Read inside SaveAuth's service loops, so this exception ends up in
                    // InvokeMessage's catch.
                    throw new System.Exception("当前的模式选择不正确！");
                }
            }
        }
        /// <summary>
        /// 设置顶部文本框可用性
        /// </summary>
        public bool ButtonEnabled
        {
            get
            {
                // Indexes the single editor button added by InitializeComponent; it is the button
                // that opens the screen-picking dialog.
                return this.BtnEditTreeList.Properties.Buttons[0].Enabled;
            }
            set
            {
                this.BtnEditTreeList.Properties.Buttons[0].Enabled = value;
            }
        }
        #endregion

        #region IActionAuthDesigner 成员

        /// <summary>
        /// 实现接收服务器消息处理方法
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            object returnValue = null;
            try
            {
                string sActionID = Message.ID;
                // TypeFlag is upper-cased first, so "@save" matches as well. Any other flag
                // returns null so the host can handle it.
                switch (Message.TypeFlag.ToUpper())
                {
                    case "@SAVE":

                        //保存
                        SaveAuth(AUTHOBJ.SelectedNode);

                        //重建基础数据
                        if (cBoxMode.SelectedItem.ToString() == "1-设计时")
                        {
                            //操作成功后，可能后台会修改授权数据(current中的是权保存前的关，new是保存后的权限)
                            this.D_CurrentAuthNodesFlag.Clear();
                            // Rebuilds the baseline from what is now checked. Example: A was
                            // loaded and is still checked (flag false), B was loaded and is now
                            // unchecked (flag true), and C is newly checked (flag true).
                            // Afterwards D_CurrentAuthNodesFlag is {A, C} and B is dropped from
                            // D_NewAuthNodes. The flag loop below then leaves {A:false, C:false},
                            // so no node reads as changed.
                            foreach (string k in D_NewAuthNodesFlag.Keys)
                            {
                                // Clears the blue "changed" colour before the node is kept or
                                // dropped.
                                D_NewAuthNodes[k].ForeColor = Color.Black;

                                if (D_NewAuthNodes[k].Checked != false)
                                {
                                    D_CurrentAuthNodesFlag.Add(k, false);
                                }
                                else
                                {
                                    //2009.07.06 删除控制功能的节点（从树上确实删除指令，但new中还存，重建基础数据时必须删除）
                                    D_NewAuthNodes.Remove(k);
                                }
                            }

                            //new集合中设置一个初始值
                            this.D_NewAuthNodesFlag.Clear();
                            // Iterating the new baseline keys leaves D_NewAuthNodesFlag with
                            // exactly the kept nodes, each marked unchanged.
                            foreach (string key in this.D_CurrentAuthNodesFlag.Keys)
                            {
                                this.D_NewAuthNodesFlag[key] = false;
                            }
                        }
                        else
                        {
                            // Same rebuild for the runtime set; the design-time maps are left as
                            // they were.
                            this.R_CurrentAuthNodesFlag.Clear();
                            foreach (string k in R_NewAuthNodesFlag.Keys)
                            {
                                R_NewAuthNodes[k].ForeColor = Color.Black;

                                if (R_NewAuthNodes[k].Checked != false)
                                {
                                    R_CurrentAuthNodesFlag.Add(k, false);
                                }
                                else
                                {
                                    //2009.07.06 删除控制功能的节点（从树上确实删除指令，但new中还存，重建基础数据时必须删除）
                                    R_NewAuthNodes.Remove(k);
                                }
                            }

                            //new集合中设置一个初始值
                            this.R_NewAuthNodesFlag.Clear();
                            foreach (string key in this.R_CurrentAuthNodesFlag.Keys)
                            {
                                this.R_NewAuthNodesFlag[key] = false;
                            }
                        }

                        break;
                    default:
                        //当前控件未处理，需要交给外壳继续处理
                        return null;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, including one thrown by SaveAuth or ModeFlag, is shown and logged
                // here. The method still returns null; the flag maps are rebuilt only after SaveAuth
                // returns, so a save that throws leaves them as they were.
                MessageBox.Show("保存失败！\r\n\r\n失败原因:" + ex.Message);
                Cyroto.Exceptions.BizException.LogBizException("0001", ex.Message);
            }
            return returnValue;
        }

        /// <summary>
        /// 需要特殊定制可以在子类实现此方法
        /// </summary>
        protected override void LoadTool()
        {
            // Its Tag "@SAVE" is the same TypeFlag that InvokeMessage handles.
            ToolStripButton btnSave = new ToolStripButton();
            btnSave.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btnSave.Image = global::Cyroto.Client.Resources.IcoResource.Forlder;
            btnSave.Text = "保存权限";
            btnSave.Tag = "@SAVE";
            btnSave.ToolTipText = "保存权限";
            this.ToolStrip_Main.Items.Add(btnSave);
        }

        protected virtual void CommandsAuthDesigner_Load(object sender, EventArgs e)
        {
            // DesignMode skips tree loading and service calls while the control is hosted in the
            // forms designer.
            if (!this.DesignMode)
            {
                LoadLeftTree();

                // Clearing first keeps the items from doubling if Load runs again. Setting
                // SelectedIndex to 0 makes design time the default and raises
                // SelectedIndexChanged; its ShowAuth call returns at once when no left node is
                // selected.
                this.cBoxMode.Items.Clear();
                this.cBoxMode.Items.Add("1-设计时");
                this.cBoxMode.Items.Add("2-运行时");
                this.cBoxMode.SelectedIndex = 0;
            }
        }

        private void CommandsAuthDesigner_Resize(object sender, EventArgs e)
        {
            // Layout is proportional to Panel_Main. For a panel width of 608, the label is 204
            // wide (608 × 0.3368, truncated) and the button editor sits at x 247 with width 254.
            // The combo sits at x 501 with width 75, and BizTree spans the editor and combo at 329
            // wide. Both trees get 74.44% of the panel height.
            TreeNodeName.Location = new Point(9, 10);
            TreeNodeName.Size = new Size((int)(Panel_Main.Width * 0.3368), TreeNodeName.Size.Height);
            BtnEditTreeList.Location = new Point(TreeNodeName.Left + TreeNodeName.Width + 34, TreeNodeName.Top);
            BtnEditTreeList.Size = new Size((int)(Panel_Main.Width * 0.4194), TreeNodeName.Size.Height);
            cBoxMode.Location = new Point(BtnEditTreeList.Left + BtnEditTreeList.Width, TreeNodeName.Top);
            cBoxMode.Size = new Size((int)(Panel_Main.Width * 0.1234), TreeNodeName.Size.Height);

            AUTHOBJ.Location = new Point(TreeNodeName.Left, TreeNodeName.Top + TreeNodeName.Height + 11);
            AUTHOBJ.Size = new Size(TreeNodeName.Size.Width, (int)(Panel_Main.Height * 0.7444));

            BizTree.Location = new Point(BtnEditTreeList.Left, AUTHOBJ.Top);
            BizTree.Size = new Size(BtnEditTreeList.Size.Width + cBoxMode.Size.Width, AUTHOBJ.Size.Height);
        }

        protected override Size DefaultMinimumSize
        {
            get
            {
                // Lower size limit for the whole control.
                return new Size(250, 125);
            }
        }



        #region 左侧树节点选择
        private void AUTHOBJ_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Each click reloads grants from the service for the clicked node. This discards any
            // unsaved check changes in both modes.
            TreeNodeName.Text = e.Node.Text;

            InitAuthorContext(e.Node);
        }
        #endregion

        #region btnEditAuth 业务树相关方法
        private void BtnEditTreeList_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // The dialog lists screens from tree "NEWSOLUTION" with type "@SOLCONTENT", the same
            // type flag CreateActionTree gives the root node.
            Cyroto.Client.NewBizUIS.TreeDialog dialog = new Cyroto.Client.NewBizUIS.TreeDialog();
            dialog.TreeName = "NEWSOLUTION";
            dialog.TypeFlag = "@SOLCONTENT";
            dialog.TypeFlagDesc = "业务";
            Cyroto.Client.BizCommon.SetWinFormPosition(dialog, BtnEditTreeList, false);
            if (DialogResult.OK == dialog.ShowDialog())
            {
                // Repaints the control before the slower tree rebuild.
                this.Update();

                BtnEditTreeList.SetValue(dialog.ReturnNode.Text, dialog.ReturnSelection.Value);
                // BizID must be set before LoadTree, since both CreateActionTree and
                // LoadAhthorInfo read it.
                BizID = dialog.ReturnSelection.Value;

                LoadTree();
            }
        }
        private void cBoxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Redraws only from the in-memory maps, with no service call. Unsaved changes in each
            // mode are therefore kept while switching between modes.
            ShowAuth(this.AUTHOBJ.SelectedNode);
        }
        #endregion

        /// <summary>
        /// 根据当前的模式显示权限
        /// *注：d和r不能交叉调用它
        /// </summary>
        /// <param name="AuthNode"></param>
        private void ShowAuth(TreeNode AuthNode)
        {
            if (AuthNode == null)
                return;

            if (AuthNode.Tag == null)
                return;

            // Before one mode is shown, the other mode's nodes are unchecked and turned black. A
            // node with UITYPE 3 is the same TreeNode in both sets and would otherwise keep the
            // other mode's check state.
            if (AuthNode.Tag is Selection)
            {
                /*设计时*/
                if (!IsRuntime)
                {
                    //清除时，不会触发事件
                    foreach (var item in this.R_NewAuthNodes.Values)
                    {
                        item.Checked = false;
                        item.ForeColor = Color.Black;
                    }
                    ShowCurrentDesignAuth();
                }
                /*运行时*/
                else
                {
                    foreach (var item in this.D_NewAuthNodes.Values)
                    {
                        item.Checked = false;
                        item.ForeColor = Color.Black;
                    }
                    ShowCurrentRuntimeAuth();
                }
            }
            else
            {
                // A Tag of any type other than Selection gets this message; a null Tag returns
                // silently above.
                MessageBox.Show("没有授权对象 '" + AuthNode.Text + "' 的附加信息！");
            }
        }

        /// <summary>
        /// 显示当前授权对象的运行时模式的权限情况
        /// </summary>
        private void ShowCurrentRuntimeAuth()
        {
            // Both colour and check state come from the flags. A loaded node (in the baseline)
            // with flag false shows checked and black. When it is toggled off, its flag is true
            // and it shows unchecked and blue. A newly checked node (not in the baseline) has flag
            // true and shows checked and blue.
            foreach (string key in R_NewAuthNodes.Keys)
            {
                // IsModifyAuthNode reads the maps chosen by IsRuntime. They match here because
                // ShowAuth calls this method only in runtime mode.
                if (IsModifyAuthNode(R_NewAuthNodes[key]))
                {
                    R_NewAuthNodes[key].ForeColor = Color.Blue;
                }
                else
                {
                    R_NewAuthNodes[key].ForeColor = Color.Black;
                }
                //已有权限的节点对勾的状态与标志标记反一下，新加的节点与标志相同
                R_NewAuthNodes[key].Checked = this.R_CurrentAuthNodesFlag.ContainsKey(key) ? !this.R_NewAuthNodesFlag[key] : this.R_NewAuthNodesFlag[key];
            }
        }
        /// <summary>
        /// 显示当前授权对象的设计时模式的权限情况
        /// </summary>
        private void ShowCurrentDesignAuth()
        {
            // Design-time version of ShowCurrentRuntimeAuth. ShowAuth calls it only in design
            // mode, so IsModifyAuthNode reads the D_ maps.
            foreach (string key in D_NewAuthNodes.Keys)
            {
                if (IsModifyAuthNode(D_NewAuthNodes[key]))
                {
                    D_NewAuthNodes[key].ForeColor = Color.Blue;
                }
                else
                {
                    D_NewAuthNodes[key].ForeColor = Color.Black;
                }
                //已有权限的节点对勾的状态与标志标记反一下，新加的节点与标志相同
                D_NewAuthNodes[key].Checked = this.D_CurrentAuthNodesFlag.ContainsKey(key) ? !this.D_NewAuthNodesFlag[key] : this.D_NewAuthNodesFlag[key];
            }
        }

        /// <summary>
        /// 打开树节点所代表的运行界面
        /// </summary>
        /// <param name="AuthNode"></param>
        private void InitAuthorContext(TreeNode AuthNode)
        {
            // Clearing first also wipes old marks when LoadAhthorInfo returns early (no node, no
            // screen ID or no Tag). The tree therefore never shows a previous object's grants.
            ClearLastAuthNode();
            LoadAhthorInfo(AuthNode, BizID);
            ShowAuth(AuthNode);
        }

        /// <summary>
        /// 为AuthNode加载右侧业务界面的信息
        /// </summary>
        /// <param name="AuthNode"></param>
        /// <param name="UIID"></param>
        private void LoadAhthorInfo(System.Windows.Forms.TreeNode AuthNode, string UIID)
        {
            if (AuthNode == null)
                return;
            // BizID starts empty, so nothing loads until a screen has been picked.
            if (string.IsNullOrEmpty(UIID))
                return;
            if (AuthNode.Tag == null)
                return;

            if (AuthNode.Tag is Selection)
            {
                Selection Target = AuthNode.Tag as Selection;

                // Asks the service for this object's command grant records on screen UIID; each
                // row carries a UITYPE and an ACTIONTYPEFLAG. Any result other than a DataTable is
                // treated as a failure below.
                object rtn = Cyroto.Services.Agent.CallService
                    (
                            "Cyroto.BO.LoginBO.dll",
                            "GetCommandsAuthRecords",
                            new object[]{
                                    Target.TypeFlag,
                                    Target.Value,
                                    UIID
                                }
                    );

                DataTable dt = rtn as DataTable;
                if (dt != null)
                {
                    // Clears again right before the maps are filled from the rows.
                    ClearLastAuthNode();

                    TreeNode[] nodes;
                    string sUIType;
                    string sActionTypeFlag;
                    string sKey = string.Empty;//保存节点的键
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        sUIType = dt.Rows[i]["UITYPE"].ToString();//1设计时 2运行时 3都可以
                        sActionTypeFlag = dt.Rows[i]["ACTIONTYPEFLAG"].ToString();

                        // One action flag can match several BizTree nodes, and all of them are
                        // tracked. A flag that matches no node on the rebuilt tree yields an empty
                        // array, and the row is ignored.
                        nodes = GetAuthTreeNode(sActionTypeFlag);

                        sKey = string.Empty;
                        // UITYPE 2 and 3 go to the runtime maps. Every value other than 2,
                        // including 3, goes to the design-time maps. A UITYPE that is not numeric
                        // makes int.Parse throw.
                        if (int.Parse(sUIType) == 2 || int.Parse(sUIType) == 3)
                        {
                            //运行时（设计时的权限不处理）
                            for (int k = 0; k < nodes.Length; k++)
                            {
                                sKey = nodes[k].Name;//提取节点的key
                                // Duplicate rows for the same node are skipped. A loaded node
                                // enters with both flags false, meaning granted and unchanged.
                                if (!R_NewAuthNodes.Keys.Contains(sKey))
                                {
                                    R_NewAuthNodes.Add(sKey, nodes[k]);
                                    R_NewAuthNodesFlag.Add(sKey, false);
                                    R_CurrentAuthNodesFlag.Add(sKey, false);
                                }
                            }
                        }
                        if (int.Parse(sUIType) != 2)
                        {
                            //设计时
                            for (int k = 0; k < nodes.Length; k++)
                            {
                                sKey = nodes[k].Name;//提取节点的key
                                if (!D_NewAuthNodes.Keys.Contains(sKey))
                                {
                                    D_NewAuthNodes.Add(sKey, nodes[k]);
                                    D_NewAuthNodesFlag.Add(sKey, false);
                                    D_CurrentAuthNodesFlag.Add(sKey, false);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // On failure the maps are cleared, so no stale grants stay on screen.
                    MessageBox.Show("初始化用户 ‘" + AuthNode.Text + "’的 ‘" + TreeName + "’ 权限失败！");
                    ClearLastAuthNode();
                }

            }
        }

        /// <summary>
        /// 清除加载的授权记录
        /// </summary>
        private void ClearLastAuthNode()
        {
            // Design-time and runtime records are always cleared together.
            ClearDesignModeAuthNode();
            ClearRuntimeModeAuthNode();
        }

        /// <summary>
        /// 清除加载的授权记录
        /// </summary>
        private void ClearDesignModeAuthNode()
        {
            //清除时，不会触发事件
            foreach (TreeNode item in this.D_NewAuthNodes.Values)
            {
                // Resets each tracked node's check and colour before the maps forget it, since
                // BizTree keeps the TreeNode objects.
                item.Checked = false;
                item.ForeColor = Color.Black;
            }

            D_NewAuthNodes.Clear();
            D_NewAuthNodesFlag.Clear();
            D_CurrentAuthNodesFlag.Clear();
        }
        /// <summary>
        /// 清除加载的授权记录
        /// </summary>
        private void ClearRuntimeModeAuthNode()
        {
            //清除时，不会触发事件
            foreach (TreeNode item in this.R_NewAuthNodes.Values)
            {
                item.Checked = false;
                item.ForeColor = Color.Black;
            }

            R_NewAuthNodes.Clear();
            R_NewAuthNodesFlag.Clear();
            R_CurrentAuthNodesFlag.Clear();
        }

        /// <summary>
        /// 判断是否已经修改了节点授权标志
        /// </summary>
        /// <param name="AuthNode"></param>
        /// <returns></returns>
        private bool IsModifyAuthNode(TreeNode AuthNode)
        {
            // A node counts as changed when it is not in the baseline (newly checked) or when its
            // new flag differs from the baseline's false. Example: with baseline {A} and flags
            // {A:true, C:true}, both A (toggled off) and C (new) are changed; with A:false, A is
            // not.
            if (IsRuntime)
            {
                if (!R_CurrentAuthNodesFlag.Keys.Contains(AuthNode.Name))
                {
                    return true;
                }
                else
                {
                    // The new-flag lookup relies on the new and baseline maps sharing keys for
                    // baseline nodes, which the loading and click code maintain.
                    return R_NewAuthNodesFlag[AuthNode.Name] == R_CurrentAuthNodesFlag[AuthNode.Name] ? false : true;
                }
            }
            else
            {
                if (!D_CurrentAuthNodesFlag.Keys.Contains(AuthNode.Name))
                {
                    return true;
                }
                else
                {
                    return D_NewAuthNodesFlag[AuthNode.Name] == D_CurrentAuthNodesFlag[AuthNode.Name] ? false : true;
                }
            }
        }

        /// <summary>
        /// 将EntireAuthNodes中typeflag与TypeFlag相同的节点都取出来
        /// </summary>
        /// <param name="TypeFlag"></param>
        /// <returns></returns>
        private TreeNode[] GetAuthTreeNode(string TypeFlag)
        {
            // Scans every cached node linearly and returns an empty array when nothing matches.
            List<TreeNode> nodes = new List<TreeNode>();

            Selection Target;
            foreach (TreeNode node in EntireAuthNodes.Values)
            {
                if (node == null)
                {
                    continue;
                }

                if (node.Tag == null)
                    continue;

                if (node.Tag is Selection)
                {
                    Target = node.Tag as Selection;

                    // Nodes are matched by exact, case-sensitive comparison of the action
                    // TypeFlag. The root node (the screen) carries @SOLCONTENT.
                    if (string.Compare(Target.TypeFlag, TypeFlag) == 0)
                    {
                        nodes.Add(node);
                    }
                }
            }

            return nodes.ToArray();
        }
        #endregion

        #region 授权信息
        /// <summary>
        /// 保存选中的授权对象授权
        /// </summary>
        /// <param name="AuthorNode">授权对象</param>
        public void SaveAuth(TreeNode AuthorNode)
        {
            // Unchecked changes are deleted first, then checked changes are granted. Both lists
            // come from the maps of the mode selected at this moment.
            DeleteCancelAuth(AuthorNode, CancelAuthNodes);

            SaveAuth(AuthorNode, this.GetSelectedNodes());
        }

        /// <summary>
        /// 保存选中的授权对象授权
        /// </summary>
        /// <param name="AuthorNode">授权对象</param>
        /// <param name="AuthNodes">授权的指令节点</param>
        public virtual void SaveAuth(TreeNode AuthorNode, TreeNode[] AuthNodes)
        {
            // The argument checks run first: a null list or a null AuthorNode throws
            // ArgumentNullException. A Tag that is null or not a Selection only shows a message
            // and returns normally.
            if (AuthNodes == null)
            {
                throw new ArgumentNullException("TreeAuthDesigner.SaveAuth.AuthNodes参数无效！");
            }

            if (AuthorNode == null)
                throw new ArgumentNullException("TreeAuthDesigner.SaveAuth.AuthorNode参数无效！");

            if (AuthorNode.Tag == null)
                MessageBox.Show("Tag中没有附加的权限对象的信息！");

            else if (AuthorNode.Tag is Selection)
            {
                Selection AuthorSelection = AuthorNode.Tag as Selection;
                string sSeceed = string.Empty;
                int i = 0, counter = 0;
                Selection AuthSelection;
                foreach (TreeNode item in AuthNodes)
                {
                    // Nodes built by CreateActionTree all carry a Selection Tag. Each node is read
                    // by counter, which advances in step with the foreach.
                    AuthSelection = AuthNodes[counter].Tag as Selection;
                    // Unchanged nodes are skipped, so a node that stays granted sends nothing.
                    if (IsModifyAuthNode(AuthNodes[counter]))
                    {
                        // Sends the author's type flag and value, the action's type flag, the
                        // screen ID and the mode code from ModeFlag.
                        object rst = Agent.CallService(
                                        "Cyroto.BO.LoginBO.dll",
                                        "UpdateCommandsAuth",
                                        new object[]{
                                                        AuthorSelection.TypeFlag,
                                                        AuthorSelection.Value,
                                                        AuthSelection.TypeFlag,
                                                        BizID,
                                                        this.ModeFlag
                                                       }
                                        );

                        // A result of 0 counts as a failure: i counts failures and sSeceed
                        // collects their FullPath values. A null result throws at ToString and a
                        // non-numeric one at int.Parse; either way the exception reaches
                        // InvokeMessage's catch.
                        if (int.Parse(rst.ToString()) == 0)
                        {
                            i++;
                            sSeceed += AuthNodes[counter].FullPath + ",";
                        }
                    }
                    counter++;
                }
                // i is 0 when every call succeeded or no call was needed, so the success message
                // also appears when no node changed.
                if (i == 0)
                {
                    MessageBox.Show("对 '" + AuthorNode.Text + "' 的授权成功！");
                }
                else
                {
                    MessageBox.Show("对 '" + AuthorNode.Text + "' 授权失败！！\r\n\r\n失败报告如下：\r\n" + sSeceed.TrimEnd(','));
                }
            }
            else
            {
                MessageBox.Show("保存失败！\r\n\r\n失败原因:没有授权对象");
            }
        }

        /// <summary>
        /// 删除被取消授权
        /// </summary>
        /// <param name="AuthorNode"></param>
        /// <param name="CancleAuthNodes"></param>
        protected void DeleteCancelAuth(TreeNode AuthorNode, TreeNode[] CancleAuthNodes)
        {
            // Same argument checks and loop shape as the update overload of SaveAuth.
            if (CancleAuthNodes == null)
            {
                throw new ArgumentNullException("TreeAuthDesigner.SaveAuth.AuthNodes参数无效！");
            }

            if (AuthorNode == null)
                throw new ArgumentNullException("TreeAuthDesigner.SaveAuth.AuthorNode参数无效！");

            if (AuthorNode.Tag == null)
                MessageBox.Show("Tag中没有附加的权限对象的信息！");

            else if (AuthorNode.Tag is Selection)
            {
                Selection AuthorSelection = AuthorNode.Tag as Selection;
                string sSeceed = string.Empty;
                int i = 0, counter = 0;
                Selection AuthSelection;
                foreach (TreeNode item in CancleAuthNodes)
                {
                    AuthSelection = CancleAuthNodes[counter].Tag as Selection;
                    // In the active map, an unchecked node is normally a loaded node that was
                    // toggled off, because the click handler drops new nodes once they are
                    // unchecked. Such nodes count as changed and are sent for deletion.
                    if (IsModifyAuthNode(CancleAuthNodes[counter]))
                    {
                        object rst = Agent.CallService(
                                        "Cyroto.BO.LoginBO.dll",
                                        "DeleteCommandsAuth",
                                        new object[]{
                                                        AuthorSelection.TypeFlag,
                                                        AuthorSelection.Value,
                                                        AuthSelection.TypeFlag,
                                                        BizID,
                                                        this.ModeFlag
                                                       }
                                        );

                        if (int.Parse(rst.ToString()) == 0)
                        {
                            i++;
                            sSeceed += CancleAuthNodes[counter].FullPath + ",";
                        }
                    }
                    counter++;
                }
                // Only failures are reported here. A clean delete pass stays silent, and the
                // update pass that follows reports the outcome.
                if (i != 0)
                {

                    MessageBox.Show("授权对象:" + AuthorNode.Text + "\r\n\r\n删除失败报告如下：\r\n" + sSeceed.TrimEnd(','));
                }
            }
            else
            {
                MessageBox.Show("保存失败！\r\n\r\n失败原因:没有授权对象");
            }
        }
        #endregion

        #region 权限公共方法
        private TreeNode[] CancelAuthNodes
        {
            get
            {
                List<TreeNode> Nodes = new List<TreeNode>();
                // Check states are read straight from the nodes, so they reflect what ShowAuth
                // last drew for the active mode.
                if (IsRuntime)
                {
                    foreach (var item in this.R_NewAuthNodes.Values)
                    {
                        if (!item.Checked)
                        {
                            Nodes.Add(item);
                        }
                    }
                }
                else
                {
                    foreach (var item in this.D_NewAuthNodes.Values)
                    {
                        if (!item.Checked)
                        {
                            Nodes.Add(item);
                        }
                    }
                }
                return Nodes.ToArray();
            }
        }
        private TreeNode[] GivedAuthNodes
        {
            get
            {
                List<TreeNode> Nodes = new List<TreeNode>();
                if (IsRuntime)
                {
                    foreach (var item in this.R_NewAuthNodes.Values)
                    {
                        if (item.Checked)
                        {
                            Nodes.Add(item);
                        }
                    }
                }
                else
                {
                    foreach (var item in this.D_NewAuthNodes.Values)
                    {
                        if (item.Checked)
                        {
                            Nodes.Add(item);
                        }
                    }
                }
                return Nodes.ToArray();
            }
        }
        private void BizTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Keys are node Names, the GUID strings CreateActionTree assigns.
            string Key = e.Node.Name;
            if (e.Node.Checked)
            {
                if (IsRuntime)
                {
                    // A newly checked node enters with flag true and no baseline entry. It
                    // therefore counts as changed and is drawn blue.
                    if (!this.R_NewAuthNodes.Keys.Contains(Key))
                    {
                        this.R_NewAuthNodes.Add(Key, e.Node);
                        this.R_NewAuthNodesFlag.Add(Key, true);
                        this.R_NewAuthNodes[Key].ForeColor = System.Drawing.Color.Blue;
                    }
                }
                else
                {
                    if (!this.D_NewAuthNodes.Keys.Contains(Key))
                    {
                        this.D_NewAuthNodes.Add(Key, e.Node);
                        this.D_NewAuthNodesFlag.Add(Key, true);
                        this.D_NewAuthNodes[Key].ForeColor = System.Drawing.Color.Blue;
                    }
                }
            }
            else//掉节点上的对勾后
            {
                if (IsRuntime)
                {
                    // Unchecking a baseline node keeps it tracked with flag true, which marks it
                    // for revoking. Unchecking a node that was only newly checked forgets it, so
                    // it returns to untouched.
                    if (this.R_NewAuthNodesFlag.Keys.Contains(Key))
                    {
                        if (this.R_CurrentAuthNodesFlag.Keys.Contains(Key))
                        {
                            this.R_NewAuthNodesFlag[Key] = true;
                            this.R_NewAuthNodes[Key].ForeColor = System.Drawing.Color.Blue;
                        }
                        else
                        {
                            this.R_NewAuthNodesFlag.Remove(Key);
                            this.R_NewAuthNodes[Key].ForeColor = System.Drawing.Color.Black;
                            this.R_NewAuthNodes.Remove(Key);
                        }
                    }
                }
                else
                {
                    if (this.D_NewAuthNodesFlag.Keys.Contains(Key))
                    {
                        if (this.D_CurrentAuthNodesFlag.Keys.Contains(Key))
                        {
                            this.D_NewAuthNodesFlag[Key] = true;
                            this.D_NewAuthNodes[Key].ForeColor = System.Drawing.Color.Blue;
                        }
                        else
                        {
                            this.D_NewAuthNodesFlag.Remove(Key);
                            this.D_NewAuthNodes[Key].ForeColor = System.Drawing.Color.Black;
                            this.D_NewAuthNodes.Remove(Key);
                        }
                    }
                }
            }
        }
        #endregion

        #region 树节点的相关方法
        /// <summary>
        /// 私有
        /// 树中节点缓存到List中
        /// </summary>
        private void InitTreeNodes()
        {
            // Must run after CreateActionTree, which creates new TreeNode objects with new names.
            // The old cache would otherwise point at detached nodes.
            EntireAuthNodes.Clear();
            AddNodesToList(BizTree.TopNode);
        }
        /// <summary>
        /// 缓存EntireAuthNodes的字典集合
        /// </summary>
        /// <param name="node"></param>
        private void AddNodesToList(TreeNode node)
        {
            // Recurses from the single root through all its descendants. Names are unique GUID
            // strings, so Add never meets a duplicate key for trees built by CreateActionTree.
            EntireAuthNodes.Add(node.Name, node);
            foreach (TreeNode item in node.Nodes)
            {
                AddNodesToList(item);
            }
        }
        /// <summary>
        /// 收集本次授权对象操作
        /// </summary>
        /// <returns></returns>
        public virtual TreeNode[] GetSelectedNodes()
        {
            // Subclasses can override this to change which nodes the update pass considers.
            return GivedAuthNodes;
        }
        #endregion

        #region 树的加载方法
        public void LoadLeftTree()
        {
            Cyroto.Client.BizUIS.BizUIS uis = new Cyroto.Client.BizUIS.BizUIS();
            // BizUIS fills AUTHOBJ from tree "AUTHOBJ". The top node is then expanded, and its
            // caption goes into the label above the tree.
            uis.LoadTrees(this.AUTHOBJ, "AUTHOBJ", "权限对象");
            AUTHOBJ.TopNode.Expand();
            TreeNodeName.Text = AUTHOBJ.TopNode.Text;
        }
        /// <summary>
        /// 加载右侧树
        /// </summary>
        private void LoadRightTree()
        {
            CreateActionTree();

            BizTree.TopNode.Expand();
        }

        /// <summary>
        /// 左侧树节点切换是触发的事件
        /// </summary>
        public void SetRightTree(string BizID, string TreeDescription)
        {
            // Does not rebuild BizTree; LoadTree must be called afterwards for the new screen to
            // take effect. The editor receives the description with an empty value.
            this.BizID = BizID;
            BtnEditTreeList.SetValue(TreeDescription, "");
        }

        /// <summary>
        /// 2006.07.27 新加
        /// 判断三方之间关系的模式是否交叉了
        ///  模式1:用户-角色-授权
        ///  模式2:用户-授权
        ///  模式3:角色-授权
        /// </summary>
        /// <returns></returns>
        private bool DuplicateMode()
        {
            // Queries DuplicateDLL with the screen ID. Convert.ToBoolean turns a null result into
            // false.
            object returnValue = Agent.CallService(
                                            "Cyroto.BO.LoginBO.dll",
                                            "DuplicateDLL",
                                            new object[]{
										                        this.BizID  //界面的ID
                                                           }
                                             );
            return Convert.ToBoolean(returnValue);
        }
        #endregion

        #region 右侧业务树的动作
        /// <summary>
        /// 需要授权的界面ID
        /// </summary>
        public string BizID
        {
            get { return _BizID; }
            set { _BizID = value; }
        }
        public virtual void CreateActionTree()
        {
            // A screen that is not a ControlBase (a plain form) has no commands: the tree is the
            // screen node alone.
            string[] actions = GetActions();
            // Each build drops every previous node. Maps filled before the build point at detached
            // nodes until LoadTree recaches the tree and reloads the grants.
            BizTree.Nodes.Clear();
            TreeNode GeneralNode = new TreeNode(TreeDesciption);
            // Names are GUIDs with the hyphens removed, unique per node, and they serve as the
            // keys of every map.
            GeneralNode.Name = System.Guid.NewGuid().ToString().Replace("-", "");
            // 总节点即所选的界面，与业务树中的界面节点一样带其 Selection，勾选后与指令一样保存
            Selection BizInfo = new Selection();
            BizInfo.TypeFlag = "@SOLCONTENT";
            BizInfo.Value = BizID;
            GeneralNode.Tag = BizInfo;
            BizTree.Nodes.Add(GeneralNode);//加载总节点

            //加载子节点
            for (int i = 0; i < actions.Length; i++)
            {
                // Each action string has the form "TypeFlag_Text". An entry with no underscore is
                // skipped, and any text after a second underscore is dropped. Example:
                // "@PRINT_Print" gives a child captioned "Print" with TypeFlag "@PRINT" and no
                // Value.
                string[] actionInfo = actions[i].Split('_');
                if (actionInfo.Length >= 2)
                {
                    GeneralNode = new TreeNode(actionInfo[1]);
                    GeneralNode.Name = System.Guid.NewGuid().ToString().Replace("-", "");
                    Selection ActionInfo = new Selection();
                    ActionInfo.TypeFlag = actionInfo[0];

                    GeneralNode.Tag = ActionInfo;

                    // Children go under the single root, which is the node InitTreeNodes walks.
                    BizTree.Nodes[0].Nodes.Add(GeneralNode);
                }
            }
        }

        /// <summary>
        /// 获取Forms的所有指令
        /// </summary>
        /// <returns></returns>
        public string[] GetActions()
        {
            object actionAuthDesigner = null;
            // UIType always returns 1 here, so only Agent.OpenDesigner is ever reached. The screen
            // is only read for its commands, so it is not shown.
            switch (UIType)
            {
                case 1:
                    actionAuthDesigner = Agent.OpenDesigner(BizID, false);
                    break;
                case 2:
                    actionAuthDesigner = Agent.OpenRuntime(BizID, false);
                    break;
                case 3:
                    actionAuthDesigner = Agent.OpenDesigner(BizID, false);
                    break;
                default:
                    break;
            }

            //2006.12.05 增加的支持/动态启动应用也支持
            if (actionAuthDesigner is ControlBase)
            {
                ControlBase bizObj = actionAuthDesigner as ControlBase;

                // LoadAction is called before PublicActions is read.
                bizObj.LoadAction();

                List<string> actions = new List<string>();
                foreach (string action in bizObj.PublicActions.Keys)
                {
                    // Joins each action key to its value with "_", the form that CreateActionTree
                    // splits apart. A null result from Agent also falls to the empty-array branch.
                    actions.Add(action + "_" + bizObj.PublicActions[action]);
                }

                return actions.ToArray();
            }
            else
                return new string[0];
        }
        #endregion

        #region IActionAuthDesigner 成员

        public int UIType
        {
            get
            {
                // The setter discards its value, so this getter stays 1.
                return 1;
            }
            set
            {
            }
        }
        #endregion
    }
}
