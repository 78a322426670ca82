/*
 * Provides a base Windows Forms screen for norm records, with overridable open, save, table-name
 * and check hooks, and an approval workflow stored per record and per flow instance. A record is
 * keyed by BizID, BIZVIEWID and BIZDATAID, and a flow by InstanceID. Create starts a flow at step
 * 1. SendBoss builds a department, position, role and user tree, preselects a recipient from the
 * table's authorisation list and saves the next step. Pass records an approval, CancelSend undoes
 * a submission, and Finish ends the flow and notifies earlier participants. All of them share
 * m_WorkInfo and m_UsersForm, which are built in the Load handler, and they treat an empty
 * WorkflowName as meaning no flow has been started. Notifications go through SendMessage, which
 * uses the messenger cached for the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Cyroto.Bases;
using Cyroto.Bases.ControlBases;
using Cyroto.Bases.ClassBases;

using Cyroto.Common.ContextCache;

using Cyroto.Interfaces;


using Cyroto.Client;

//报送相关
using Cyroto.Auths.Runtime;
using Cyroto.Interfaces.Interfaces;

using static Cyroto.Common.ContextCache.ClientLoginInfos;

using System.Threading;

using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Derived screens override Open, Save, CurrentTableName and IsCheck, and call the protected
    /// workflow methods Create, SendBoss, Pass and Finish from their own controls.
    /// </summary>
    public class NormRuntimeBase : ControlStandard
    {
        public NormRuntimeBase()
        {
            InitializeComponent();
        }

        #region 规范相关
        /// <summary>
        /// 当前的视图，如果该形为空则自动获取当前第一个出现的视图..
        /// </summary>
        public virtual string ViewID
        {
            get
            {
                return _ViewID;
            }
            set
            {
                _ViewID = value;
            }
        }

        /// <summary>
        /// Starts empty, and the getter returns the stored value unchanged; nothing in this class
        /// assigns it.
        /// </summary>
        private string _ViewID = "";
        
        //释放窗口方式，如果表示资料还未存储，则返回False
        public bool Dirty
        {
            get
            {
                return _Dirty;
            }
            set
            {
                _Dirty = value;
            }
        }

        /// <summary>
        /// Protected so that derived screens can mark unsaved data directly; VerifyClosing reads it
        /// through Dirty.
        /// </summary>
        protected bool _Dirty = false;

        /// <summary>
        /// Backs IsCheck. While it is false, SendBoss skips the "not yet approved" prompt and
        /// CancelSend ignores whether the current user has already approved.
        /// </summary>
        private bool m_Check = false;

        public override object InvokeMessage(CyrotoMessage Message)
        {
            if (Message.TypeFlag == "@OPEN")
            {
                string solutionNodeID = Message.ID;
                OpenBySolutionID(solutionNodeID);
            }
            return null;
        }

        /// <summary>
        /// Closing is allowed only while Dirty is false, so a screen that sets Dirty must clear it
        /// after saving or the window cannot close.
        /// </summary>
        public override bool VerifyClosing()
        {
            return !Dirty;
        }

        /// <summary>
        /// Adds a step between the message and Open, so a subclass can map the solution node id to
        /// something else before opening.
        /// </summary>
        protected virtual void OpenBySolutionID(string SolutionNodeID)
        {
            Open(SolutionNodeID);
        }

        /// <summary>
        /// The base version only shows a notice; each concrete screen must override it to load its
        /// record.
        /// </summary>
        public override void Open(string ID)
        {
            MessageBoxs.ShowInfoMessage("尚未实现自动打开函数耶...");
        }

        public virtual void Save()
        {
            MessageBoxs.ShowInfoMessage("尚未实现自动保存函数耶...");
        }

        /// <summary>
        /// The base value is always the empty string and the setter discards its input.
        /// GetAuthUnits uses this value as a LIKE prefix, so with the base value the pattern
        /// becomes ".%".
        /// </summary>
        public virtual string CurrentTableName
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// Overridable switch that decides whether the approval state is enforced in SendBoss and
        /// CancelSend.
        /// </summary>
        protected virtual bool IsCheck
        {
            get
            {
                return m_Check;
            }
            set
            {
                m_Check = value;
            }
        }

        #endregion



        #region 报送相关

        // 审批流
        private WorkInfo m_WorkInfo;


        // 通知用户
        private UsersForm m_UsersForm;

        // 是否已经审批
        bool IsAssessor = false;

        /// <summary>
        /// An empty WorkflowName blocks SendBoss, CancelSend, Pass and Finish. Create sets it and
        /// ResetWorkflowInfo clears it, and Description is carried along into every saved step.
        /// </summary>
        string WorkflowName = "";
        string Description = "";

        // 初始化
        private void NormRuntimeBase_Load(object sender, EventArgs e)
        {
            // Both objects exist only after Load has fired, and every workflow method dereferences
            // m_WorkInfo, so they must not run earlier. The same UsersForm is reused on each
            // submission, and LoadUsersTree clears its tree every time.
            m_WorkInfo = new WorkInfo();
            m_UsersForm = new UsersForm();
        }

        // 报送操作
        protected void SendBoss()
        {
            // Returns silently, with no message, when any part of the record key is missing.
            if (string.IsNullOrEmpty(this.BizID) || string.IsNullOrEmpty(this.BIZVIEWID) || string.IsNullOrEmpty(this.BIZDATAID)) return;

            if (string.IsNullOrEmpty(WorkflowName))
            {
                MessageBoxs.ShowInfoMessage("请先发起一个审批流程！");
                return;
            }

            // The IsAssessor field is assigned only by Pass, so this prompt reflects approvals
            // made through this control in the current session, and it appears only when IsCheck
            // is true.
            if (!IsAssessor && IsCheck)
            {
                if (DialogResult.No == MessageBox.Show("您还没有审批，是否继续报送？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                     return;
                }
            }

            // Refreshes m_WorkInfo from the store for this instance and user, so the Step
            // increment further down continues from the stored step.
            m_WorkInfo.LoadWorkInfo(this.InstanceID, this.BizID, this.BIZVIEWID, this.BIZDATAID, ClientLoginInfo.UserName);

            TreeNode toNode = null;


            List<AuthUnitStruct> authList = new List<AuthUnitStruct>();


            string username = ClientLoginInfo.UserName;
            string userrole = ClientLoginInfo.UserRoleCode;

            //--------加载部门-职位-角色-用户的树

            LoadUsersTree(m_UsersForm.treeView1, username, userrole);

            //--------获取所有目前的操作者的授权列表

            authList = GetAuthUnits(CurrentTableName);
          

            //--------加载当前用户自动的授权流程给予默认的选择

            TreeNode currentUserNode = GetCurrentUserNode(m_UsersForm.treeView1, username, userrole);

            // Default recipient search. It starts at the current user's grandparent (the position
            // above their role), collects the users in that node's sibling branches, and takes the
            // first one matching an authorised user. If there is none, it climbs one level and
            // tries again. Example: for top>D1>D2>P1>P2>R>U it checks P2's siblings under P1, then
            // P1's siblings under D2 (leader positions), then D2's, and stops when it reaches the
            // "@TOPNODE" root.
            if (currentUserNode != null)
            {
                // The user node sits under its role node, which sits under the deepest position
                // node, so two Parent steps reach that position.
                TreeNode czTreeNode = currentUserNode.Parent.Parent;
                Selection s = czTreeNode.Tag as Selection;
                while (toNode == null && s.TypeFlag.ToUpper() != "@TOPNODE")
                {
                    List<TreeNode> nodeList = new List<TreeNode>();
                    GetUserListInAuthOBJ(czTreeNode, ref nodeList);

                    // No users in any sibling branch at this level, so the search moves up without
                    // consulting the authorisation list.
                    if (nodeList.Count == 0)
                    {
                        czTreeNode = czTreeNode.Parent;
                        s = czTreeNode.Tag as Selection;
                    }
                    else
                    {
                        // The outer loop runs over authList, so the order of GetAuthUnits decides
                        // priority, and the first authorised user found anywhere at this level
                        // wins over tree order.
                        foreach (AuthUnitStruct au in authList)
                        {
                            foreach (TreeNode chtn in nodeList)
                            {
                                Selection childSelection = chtn.Tag as Selection;
                                if (childSelection.TypeFlag == au.ActorTypeFlag && childSelection.Value == au.AuthActor)
                                {
                                    toNode = chtn;
                                    break;
                                }
                            }

                            if (toNode != null) break;
                        }

                        // There are users at this level but none is authorised, so the search
                        // climbs.
                        if (toNode == null)
                        {
                            czTreeNode = czTreeNode.Parent;
                            s = czTreeNode.Tag as Selection;
                        }
                    }
                }
            }

            // When no match was found, toNode is null and the dialog opens with nothing selected.
            TreeNode sUserNode = toNode;
            m_UsersForm.treeView1.SelectedNode = toNode;
            
            //--------显示窗体，让用户自己选择报送对象

            if (DialogResult.OK == m_UsersForm.ShowDialog())
            {
                // The dialog's choice replaces the default only on OK; any other result leaves
                // without saving anything.
                sUserNode = m_UsersForm.SelectedNode;
            }
            else
            {
                return;
            }

            // The recipient's Selection.Value is the user name set in LoadUsersTree, and it
            // becomes the assessor value of the new step.
            Selection selectedUser = sUserNode.Tag as Selection;

            //--------报送流程

            m_WorkInfo.BizID = this.BizID;
            m_WorkInfo.ViewID = this.BIZVIEWID;
            m_WorkInfo.DataID = this.BIZDATAID;

            m_WorkInfo.Name = WorkflowName;
            m_WorkInfo.Description = Description;

            m_WorkInfo.InstanceID = this.InstanceID;

            m_WorkInfo.IsRead = false;

            // Each submission adds one step to the loaded record. The step's assessor is the
            // chosen recipient and its status is "待完成", which the approval in Pass later
            // overwrites with "已完成".
            m_WorkInfo.Step = m_WorkInfo.Step + 1;
            m_WorkInfo.Assessor_TypeFlag = "@USER";
            m_WorkInfo.Assessor_Value = selectedUser.Value;
            m_WorkInfo.ExamineDate = DateTime.Now;
            m_WorkInfo.BizStatus = "待完成";

            if (m_WorkInfo.SaveWorkInfo())
            {
                //发送带审批的文件通知

                try
                {
                    // The recipient gets an "@报送" message and the participant chosen by GetLower
                    // gets an "@通知" message. A failure in either shows one notice, but the success
                    // notice still follows because the save has already succeeded.
                    AuthUnitStruct authObj = new AuthUnitStruct();
                    authObj.ActorTypeFlag = "@USER";
                    authObj.AuthActor = selectedUser.Value;

                    string m = "‘" + selectedUser.Value + "’收到一个待审批的文件(" + m_WorkInfo.Name + ")！";

                    SendMessage(authObj, m , "@报送");

                    m = "文件(" + m_WorkInfo.Name + ")已经报送给 ‘" + m_WorkInfo.Assessor_Value + "’！";

                    SendMessageToLower(m, "@通知");
                }
                catch
                {
                    MessageBoxs.ShowInfoMessage("发送通知消息失败！");
                }
                MessageBoxs.ShowInfoMessage("文件报送成功！");
            }
        }

        //撤销报送
        public void CancelSend()
        {
            // Uses the same silent key guard and flow guard as SendBoss.
            if (string.IsNullOrEmpty(this.BizID) || string.IsNullOrEmpty(this.BIZVIEWID) || string.IsNullOrEmpty(this.BIZDATAID)) return;

            if (string.IsNullOrEmpty(WorkflowName))
            {
                MessageBoxs.ShowInfoMessage("请先发起一个审批流程！");
                return;
            }


            // With IsCheck on, a submission cannot be withdrawn once the current user is recorded
            // as an assessor of this instance. IsFinish then blocks flows that have already ended.
            if (m_WorkInfo.IsAssessor(this.InstanceID, this.BizID, this.BIZVIEWID, this.BIZDATAID, ClientLoginInfo.UserName)&&IsCheck)
            {
                MessageBoxs.ShowInfoMessage("审批完成，不能撤销！");
                return;
            }

            if (m_WorkInfo.IsFinish(this.InstanceID, this.BizID, this.BIZVIEWID, this.BIZDATAID))
            {
                MessageBoxs.ShowInfoMessage("审批结束，不能撤销！");
                return;
            }


            if (DialogResult.Yes == MessageBox.Show("你确实要撤销吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                // CancelWorkInfo works on whatever state m_WorkInfo last held, since nothing is
                // reloaded here. When that state is still the step-1 "个人发起" record written by
                // Create, the flow name is cleared, so a new Create is needed.
                if (m_WorkInfo.CancelWorkInfo())
                {
                    if (m_WorkInfo.BizStatus == "个人发起" && m_WorkInfo.Step == 1)
                    {
                        ResetWorkflowInfo(true, "");
                    }

                    try
                    {
                        // The text names the current user as the one who cancelled, and it is
                        // sent to the participant GetLower picks.
                        string m = "‘" + ClientLoginInfo.UserName + "’撤销了报送的文件！";
                        SendMessageToLower(m, "@撤销");
                    }
                    catch
                    {
                        MessageBoxs.ShowInfoMessage("发送通知消息失败！");
                    }
                    
                
                    MessageBoxs.ShowInfoMessage("撤销报送成功！");
                }
                else MessageBoxs.ShowInfoMessage("撤销报送失败！");
            }
        }


        /// <summary>
        /// Collects users from every subtree under Node's parent except Node's own, appending to
        /// NodeList. Node must have a parent; SendBoss never passes the root because its loop stops
        /// there.
        /// </summary>
        void GetUserListInAuthOBJ(TreeNode Node, ref List<TreeNode> NodeList)
        {
            TreeNode czTreeNode = Node.Parent;

            foreach (TreeNode ctn in czTreeNode.Nodes)
            {
                if (ctn != Node)
                {
                    GetUserListInBoss(ctn, ref NodeList);
                }
            }
        }

        void GetUserListInBoss(TreeNode Node, ref List<TreeNode> NodeList)
        {
            Selection s = Node.Tag as Selection;


            if (s.TypeFlag.ToUpper() == "@USER")
            {
                NodeList.Add(Node);
            }
            else
            {
                foreach (TreeNode ctn in Node.Nodes)
                {
                    GetUserListInBoss(ctn, ref NodeList);
                }
            }
        }


        /// <summary>
        /// 获取当前登入用户在用户授权列表中的节点
        /// </summary>
        /// <param name="UsersTree">用户选择授权列表</param>
        /// <param name="UserName">用户名称</param>
        /// <param name="RoleCode">用户角色编码</param>
        /// <returns>用户授权列表</returns>
        TreeNode GetCurrentUserNode(TreeView UsersTree, string UserName, string RoleCode)
        {
            // Searches the roots in order and stops at the first match; later roots are skipped
            // once toNode is set.
            TreeNode toNode = null; ;

            foreach (TreeNode tn in UsersTree.Nodes)
            {
                if (toNode == null)
                {
                    toNode = GetCurrentUserNode(tn, UserName, RoleCode);
                }
            }

            return toNode;
        }

        TreeNode GetCurrentUserNode(TreeNode Node, string UserName,string RoleCode)
        {
            //查询当前用户是否存在

            TreeNode toNode = null;

            Selection s = Node.Tag as Selection;
            if (s.TypeFlag.ToUpper() == "@USER" && s.Value == UserName&& s.Value1 == RoleCode)
            {
               
                    toNode = Node;
                    return toNode;
             
            }
            else
            {
                foreach (TreeNode ctn in Node.Nodes)
                {
                    if (toNode == null)
                    {
                        toNode = GetCurrentUserNode(ctn, UserName, RoleCode);
                    }
                }

                return toNode;
            }
        }


        //审批操作
        protected void Pass()
        {
            if (string.IsNullOrEmpty(this.BizID) || string.IsNullOrEmpty(this.BIZVIEWID) || string.IsNullOrEmpty(this.BIZDATAID)) return;

            if (string.IsNullOrEmpty(WorkflowName))
            {
                MessageBoxs.ShowInfoMessage("请先发起一个审批流程！");
                return;
            }

            // Becomes true only when a user who has already approved confirms a fresh approval.
            bool isReset = false;

            //判断是否已经审批过了
            IsAssessor = m_WorkInfo.IsAssessor(this.InstanceID, this.BizID, this.BIZVIEWID, this.BIZDATAID, ClientLoginInfo.UserName);

            // IsAssessor is refreshed from the store here, and it is the only place that re-reads
            // it.
            if (IsAssessor)
            {
                if (DialogResult.Yes == MessageBox.Show("文件已经审批过，是否重新审批？", "提示", MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk))
                {
                    isReset = true;
                }
                else
                {
                    isReset = false;
                }
            }

             
            if (IsAssessor && !isReset) return;

            // Loads the current stored step so the increment below continues from it.
            m_WorkInfo.LoadWorkInfo(this.InstanceID, this.BizID, this.BIZVIEWID, this.BIZDATAID, ClientLoginInfo.UserName);

            try
            {
                //判断当前流程是否存在
                if (m_WorkInfo.ExistWorkFlow(this.InstanceID, this.BizID, this.BIZVIEWID, this.BIZDATAID))
                {
                    m_WorkInfo.BizID = this.BizID;
                    m_WorkInfo.ViewID = this.BIZVIEWID;
                    m_WorkInfo.DataID = this.BIZDATAID;
                    m_WorkInfo.InstanceID = this.InstanceID;

                    m_WorkInfo.Name = WorkflowName;
                    m_WorkInfo.Description = Description;

                    m_WorkInfo.IsRead = false;

                    m_WorkInfo.Assessor_TypeFlag = "@USER";
                    // The approver is the current user, and the step advances by one with status
                    // "已完成". For example, a record loaded at step 2 is saved as step 3.
                    m_WorkInfo.Assessor_Value = ClientLoginInfo.UserName;
                    m_WorkInfo.ExamineDate = DateTime.Now;
                
                    m_WorkInfo.Step = m_WorkInfo.Step + 1;
                    m_WorkInfo.BizStatus = "已完成";
                }

                if (m_WorkInfo.SaveWorkInfo())
                {
                    //发送审批消息
                    string m = "用户‘" + m_WorkInfo.Assessor_Value + "’完成审批（" + m_WorkInfo.Name + "）！";
                    // Tells the participant chosen by GetLower that this user has approved.
                    try
                    {
                        SendMessageToLower(m, "@审批");
                    }
                    catch
                    {
                        MessageBoxs.ShowInfoMessage("发送通知消息失败！");
                    }

                    MessageBoxs.ShowInfoMessage("文件审批完成！");
                    IsAssessor = true;
                    return;
                }
                else
                {
                    // Sends a false save result into the same catch as an exception, so both end
                    // with the failure notice and IsAssessor reset to false.
                    throw new Exception();
                }
            }
            catch
            {
                MessageBoxs.ShowInfoMessage("文件审批失败！");
                IsAssessor = false;
            }
        }



        //创建审批流
        protected void Create()
        {
            // Cancelling the dialog returns before anything changes, so the previous flow name and
            // instance stay in effect.
            Workflow wf = new Workflow();

            if (DialogResult.OK == wf.ShowDialog())
            {
                WorkflowName = wf.textBox1.Text;
                Description = wf.textBox2.Text;
                // Each new flow gets a fresh GUID instance id, so its steps are stored apart from
                // every earlier flow on the same record.
                this.InstanceID = Guid.NewGuid().ToString();//创建新的实例
            }
            else
            {
                return;
            }

            m_WorkInfo.BizID = this.BizID;
            m_WorkInfo.ViewID = this.BIZVIEWID;
            m_WorkInfo.DataID = this.BIZDATAID;

            m_WorkInfo.Name = WorkflowName;
            m_WorkInfo.Description = Description;

            m_WorkInfo.InstanceID = this.InstanceID;

            m_WorkInfo.IsRead = false;

            m_WorkInfo.IsEnd = false;

            // Step 1 with status "个人发起", and the initiator as assessor. CancelSend looks for
            // exactly this pair to decide whether cancelling should clear the flow name.
            m_WorkInfo.Step = 1;
            m_WorkInfo.Assessor_TypeFlag = "@USER";
            m_WorkInfo.Assessor_Value = ClientLoginInfo.UserName;
            m_WorkInfo.ExamineDate = DateTime.Now;
            m_WorkInfo.BizStatus = "个人发起";

            if (m_WorkInfo.SaveWorkInfo())
            {
                MessageBoxs.ShowInfoMessage("文件审批发起成功！");
            }
            else
            {
                ResetWorkflowInfo(true, "");
                MessageBoxs.ShowInfoMessage("文件审批发起失败！");
            }
            
        }

        //结束审批流
        protected void Finish()
        {
            if (string.IsNullOrEmpty(this.BizID) || string.IsNullOrEmpty(this.BIZVIEWID) || string.IsNullOrEmpty(this.BIZDATAID)) return;

            if (string.IsNullOrEmpty(WorkflowName))
            {
                MessageBoxs.ShowInfoMessage("请先发起一个审批流程！");
                return;
            }

            // Nothing is written unless the user confirms.
            if (DialogResult.Yes == MessageBox.Show("是否结束审批？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                m_WorkInfo.LoadWorkInfo(this.InstanceID, this.BizID, this.BIZVIEWID, this.BIZDATAID, ClientLoginInfo.UserName);

                m_WorkInfo.BizID = this.BizID;
                m_WorkInfo.ViewID = this.BIZVIEWID;
                m_WorkInfo.DataID = this.BIZDATAID;

                m_WorkInfo.Name = WorkflowName;
                m_WorkInfo.Description = Description;

                m_WorkInfo.InstanceID = this.InstanceID;

                m_WorkInfo.IsRead = false;
                // Besides the step increment and "已完成" status, IsEnd marks the flow as closed,
                // which the IsFinish check in CancelSend reads.
                m_WorkInfo.IsEnd = true;
                m_WorkInfo.Step = m_WorkInfo.Step + 1;
                m_WorkInfo.ExamineDate = DateTime.Now;
                m_WorkInfo.BizStatus = "已完成";
                m_WorkInfo.Assessor_TypeFlag = "@USER";
                m_WorkInfo.Assessor_Value = ClientLoginInfo.UserName;

                if (m_WorkInfo.SaveWorkInfo())
                {
                    // Clears the flow name, so every workflow action afterwards asks for a new
                    // Create.
                    ResetWorkflowInfo(true, "");


                    //发送报送消息

                    try
                    {
                        // Each user who acted before this user's latest step receives a separate
                        // "@结束" message.
                        List<AuthUnitStruct> alist = GetAllUsers();

                        string m = "用户 ‘" + m_WorkInfo.Assessor_Value + "’结束了审批流 ‘" + m_WorkInfo.Name + "’！";

                        SendMessage(alist, m, "@结束");
                    }
                    catch
                    {
                        MessageBoxs.ShowInfoMessage("发送通知消息失败！");
                    }

                    MessageBoxs.ShowInfoMessage("审批流结束成功！");
                }
            }
        }

        /// <summary>
        /// 重新设置审批流
        /// </summary>
        /// <param name="Init">是否默认值</param>
        /// <param name="Name">如果是设置属性则Name表示流程名称</param>
        public void ResetWorkflowInfo(bool Init, string Name)
        {
            // Init true clears the flow name; otherwise the name is set to Name. Description is
            // left unchanged in both cases.
            if (Init)
            {
                WorkflowName = "";
            }
            else
            {
                WorkflowName = Name;
            }
        }





        //加载用户表
        void LoadUsersTree(TreeView UsersTree,string UserName,string RoleCode)
        {
            // Rebuilds the tree from scratch on every call. The five images are indexed 0 to 4 for
            // root, department, position, role and user, in the order they are added.
            UsersTree.Nodes.Clear();
            //加载图标集

            ImageList imgs = new ImageList();
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.server);
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.sys);
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.card);
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.user);
            imgs.Images.Add(Cyroto.Client.Resources.IcoResource.OneUser);

            ImageList oldImgs = UsersTree.ImageList;
            UsersTree.ImageList = imgs;
            if (oldImgs != null) oldImgs.Dispose();

            // The "@TOPNODE" flag marks the root, where the upward search in SendBoss stops.
            TreeNode topTreeNode = new TreeNode("报送用户表");
            Selection tn = new Selection();
            tn.TypeFlag = "@TOPNODE";
            topTreeNode.Tag = tn;
            topTreeNode.ImageIndex = 0;
            topTreeNode.SelectedImageIndex = 0;

            UsersTree.Nodes.Add(topTreeNode);

            List<TreeNode> tnList = new List<TreeNode>();


            //查询当前用户的所属部门
            StringBuilder sb = new StringBuilder();

            // Joins users to roles, roles to posts, and posts to departments, filtered to the
            // given user name and role. This yields the user's department code (ToDep) and post
            // code (OFPOST). When nothing matches, the tree keeps only its root.
            sb.Append("select e.TrueName,e.UserName,e.UserRole,e.RoleName,e.OFPOST,e.Name,e.ToDep,f.Name from (");
sb.Append("      Select c.TrueName,c.UserName,c.UserRole,c.RoleName,c.OFPOST,d.Name,d.ToDep from  ");
sb.Append("      (select a.TrueName,a.UserName,a.UserRole,b.RoleName,b.OFPOST from SYS_USERS as a ");
sb.Append("      inner join  SYS_ROLES as b On a.UserRole = b.RoleCODE  ");
sb.Append("      )  ");
sb.Append("      as c inner join BIZ_DEP_POSITION as d On d.POSTCODE = c.OFPOST ");
sb.Append(" ) ");
sb.Append("as e inner join BIZ_DEP_BASEINFO as f On e.ToDep = f.Code and e.UserName = '"+EscapeSql(UserName) +"' and e.UserRole = '"+EscapeSql(RoleCode) +"' ");
            
            
            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sb.ToString()) as DataTable;

            if (dt != null && dt.Rows.Count > 0)
            {
                //获取部门编码
                DataRow dr = dt.Rows[0];

                // Only the first joined row is used, even if the user maps to several.
                string deptcode = dr["ToDep"].ToString();

                //加载部门

                Boolean reverse = false;

                //获得代码级数
                int level = BizCommon.GetCodeLevel("BIZ_DEP_BASEINFO", "Code", deptcode, ref reverse);

                TreeNode currenTreeNode = null;
                TreeNode lastTreeNode = null;

                Selection st;

                for (int code = 1; code <= level; code++)
                {
                    //逐级分离编码
                    int codeLenght = BizCommon.GetCodeLength("BIZ_DEP_BASEINFO", "Code", code);

                    //分离当前部门代码
                    string codestr = deptcode.Substring(0, codeLenght);

                    StringBuilder sb1 = new StringBuilder();

                    sb1.Append("Select Name,CODE From BIZ_DEP_BASEINFO Where Code ='");
                    sb1.Append(EscapeSql(codestr));
                    sb1.Append("'");

                    currenTreeNode = new TreeNode();
                    st = new Selection();

                    currenTreeNode.Tag = st;
                    currenTreeNode.ImageIndex = 1;
                    currenTreeNode.SelectedImageIndex = 1;

                    DataTable cldt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sb1.ToString()) as DataTable;

                    // The node is added even when the lookup finds no row, so the depth of the
                    // chain always equals the number of levels.
                    if (cldt != null && cldt.Rows.Count > 0)
                    {
                        st.TypeFlag = "@DEP";
                        st.Value = cldt.Rows[0]["CODE"].ToString();
                        currenTreeNode.Text = cldt.Rows[0]["Name"].ToString();
                    }

                    if (lastTreeNode != null)
                    {
                        lastTreeNode.Nodes.Add(currenTreeNode);
                    }
                    else
                    {
                        topTreeNode.Nodes.Add(currenTreeNode);
                    }

                    lastTreeNode = currenTreeNode;
                    tnList.Add(currenTreeNode);
                }

                //加载当前部门的所在主管

                List<TreeNode> tmpTnList = new List<TreeNode>();
                // The nodes are iterated over a copy because the loop adds new nodes to tnList,
                // and changing a List while it is enumerated throws.
                foreach (TreeNode tn1 in tnList.ToArray())
                {
                    tmpTnList.Add(tn1);
                }

                foreach (TreeNode tn1 in tmpTnList)
                {
                    TreeNode tn2 = tn1;
                    st = tn2.Tag as Selection;
                    // Each department in the chain gets its leader posts (IsLeader=1), leaving out
                    // the user's own post. These nodes are also added to tnList, so the role pass
                    // below fills them.
                    if (st.TypeFlag.ToUpper() == "@DEP")
                    {
                        StringBuilder secb = new StringBuilder();
                        secb.Append("Select Name,PostCode From BIZ_DEP_POSITION Where ToDep='");
                        secb.Append(EscapeSql(st.Value));
                        secb.Append("' and IsLeader=1 and PostCode!='");
                        secb.Append(EscapeSql(dr["OFPOST"].ToString()));
                        secb.Append("'");

                        DataTable secbdt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", secb.ToString()) as DataTable;
                        if (secbdt != null)
                        {
                            foreach (DataRow drint in secbdt.Rows)
                            {
                                currenTreeNode = new TreeNode();
                                st = new Selection();
                                st.TypeFlag = "@POSITION";
                                st.Value = drint["PostCode"].ToString();

                                currenTreeNode.Text = drint["Name"].ToString();
                                currenTreeNode.Tag = st;
                                currenTreeNode.ImageIndex = 2;
                                currenTreeNode.SelectedImageIndex = 2;

                                tn2.Nodes.Add(currenTreeNode);
                                tnList.Add(currenTreeNode);
                            }
                        }
                    }
                }

                //加载职位

                string postCode = dr["OFPOST"].ToString();

                reverse = false;
                level = BizCommon.GetCodeLevel("BIZ_DEP_POSITION", "PostCode", postCode, ref reverse);

                for (int code = 1; code <= level; code++)
                {
                    //逐级分离编码
                    int codeLenght = BizCommon.GetCodeLength("BIZ_DEP_POSITION", "PostCode", code);

                    //分离当前职位代码
                    string codestr = postCode.Substring(0, codeLenght);

                    StringBuilder sb1 = new StringBuilder();

                    sb1.Append("Select Name,POSTCODE From BIZ_DEP_POSITION Where PostCode ='");
                    sb1.Append(EscapeSql(codestr));
                    sb1.Append("'");

                    currenTreeNode = new TreeNode();
                    st = new Selection();

                    currenTreeNode.Tag = st;
                    currenTreeNode.ImageIndex = 2;
                    currenTreeNode.SelectedImageIndex = 2;

                    DataTable cldt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sb1.ToString()) as DataTable;

                    if (cldt != null && cldt.Rows.Count > 0)
                    {
                        st.TypeFlag = "@POSITION";
                        st.Value = cldt.Rows[0]["POSTCODE"].ToString();
                        currenTreeNode.Text = cldt.Rows[0]["Name"].ToString();
                    }

                    if (lastTreeNode != null)
                    {
                        lastTreeNode.Nodes.Add(currenTreeNode);
                    }

                    lastTreeNode = currenTreeNode;
                    tnList.Add(currenTreeNode);
                }

                tmpTnList = new List<TreeNode>();
                foreach (TreeNode tn1 in tnList.ToArray())
                {
                    tmpTnList.Add(tn1);
                }

                foreach (TreeNode tn1 in tmpTnList)
                {
                    TreeNode tn2 = tn1;
                    st = tn2.Tag as Selection;
                    // Each post node, both chain posts and leader posts, gets the roles attached
                    // to it, except the user's own role, which is added separately below.
                    if (st.TypeFlag.ToUpper() == "@POSITION")
                    {
                        StringBuilder secb = new StringBuilder();
                        secb.Append("Select RoleName,RoleCode From SYS_ROLES Where OfPost='");
                        secb.Append(EscapeSql(st.Value));
                        secb.Append("' and RoleCode!='");
                        secb.Append(EscapeSql(dt.Rows[0]["UserRole"].ToString()));
                        secb.Append("'");


                        DataTable secbdt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", secb.ToString()) as DataTable;
                        if (secbdt != null)
                        {
                            foreach (DataRow drint in secbdt.Rows)
                            {
                                currenTreeNode = new TreeNode();
                                st = new Selection();
                                st.TypeFlag = "@ROLE";
                                st.Value = drint["RoleCode"].ToString();

                                currenTreeNode.Text = drint["RoleName"].ToString();
                                currenTreeNode.Tag = st;
                                currenTreeNode.ImageIndex = 3;
                                currenTreeNode.SelectedImageIndex = 3;

                                tn2.Nodes.Add(currenTreeNode);
                                tnList.Add(currenTreeNode);
                            }
                        }
                    }
                }

                //加载用户角色

                currenTreeNode = null;

                // Looks up the user's own role and appends it under the deepest post node, so the
                // user's path reads root, departments, posts, role, user.
                StringBuilder secb1 = new StringBuilder();
                secb1.Append("Select RoleName,RoleCode From SYS_ROLES Where OfPost='");
                secb1.Append(EscapeSql(dt.Rows[0]["OfPost"].ToString()));
                secb1.Append("' and RoleCode='");
                secb1.Append(EscapeSql(dt.Rows[0]["UserRole"].ToString()));
                secb1.Append("'");

                DataTable dtrole = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", secb1.ToString()) as DataTable;

                if (dtrole != null && dtrole.Rows.Count > 0)
                {
                    DataRow drrole = dtrole.Rows[0];

                    currenTreeNode = new TreeNode();
                    st = new Selection();
                    st.TypeFlag = "@ROLE";
                    st.Value = drrole["RoleCode"].ToString();

                    currenTreeNode.Text = drrole["RoleName"].ToString();
                    currenTreeNode.Tag = st;
                    currenTreeNode.ImageIndex = 3;
                    currenTreeNode.SelectedImageIndex = 3;
                }

                if (lastTreeNode != null)
                {
                    lastTreeNode.Nodes.Add(currenTreeNode);
                }

                lastTreeNode = currenTreeNode;
                tnList.Add(currenTreeNode);

                //加载角色下的用户

                TreeNode finalTreeNode = null;

                tmpTnList = new List<TreeNode>();
                foreach (TreeNode tn1 in tnList.ToArray())
                {
                    tmpTnList.Add(tn1);
                }

                foreach (TreeNode tn1 in tmpTnList)
                {
                    TreeNode tn2 = tn1;
                    st = tn2.Tag as Selection;
                    // Every role node, including the user's own, gets its users except the current
                    // user. Value holds the user name and Value1 the role, which is what SendBoss
                    // matching and GetCurrentUserNode compare.
                    if (st.TypeFlag.ToUpper() == "@ROLE")
                    {
                        StringBuilder secb = new StringBuilder();
                        secb.Append("Select TrueName,UserName,UserRole From Sys_Users Where UserRole='");
                        secb.Append(EscapeSql(st.Value));
                        secb.Append("' and UserName !='");
                        secb.Append(EscapeSql(dt.Rows[0]["UserName"].ToString()));
                        secb.Append("'");

                        DataTable secbdt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", secb.ToString()) as DataTable;
                        if (secbdt != null)
                        {
                            foreach (DataRow drint in secbdt.Rows)
                            {
                                finalTreeNode = new TreeNode();
                                st = new Selection();
                                st.TypeFlag = "@USER";
                                st.Value = drint["UserName"].ToString();
                                st.Value1 = drint["UserRole"].ToString();

                                finalTreeNode.Text = drint["TrueName"].ToString();
                                finalTreeNode.Tag = st;
                                finalTreeNode.ImageIndex = 4;
                                finalTreeNode.SelectedImageIndex = 4;

                                tn2.Nodes.Add(finalTreeNode);
                                tnList.Add(finalTreeNode);
                            }
                        }
                    }
                }

                // The current user is appended last under their own role, with Value and Value1
                // taken from the row matched on the given name and role. This is the node
                // GetCurrentUserNode returns.
                finalTreeNode = new TreeNode(UserName);
                st = new Selection();
                st.TypeFlag = "@USER";
                st.Value = dt.Rows[0]["UserName"].ToString();
                st.Value1 = dt.Rows[0]["UserRole"].ToString();

                finalTreeNode.Text = dt.Rows[0]["TrueName"].ToString();
                finalTreeNode.Tag = st;
                finalTreeNode.ImageIndex = 4;
                finalTreeNode.SelectedImageIndex = 4;

                
                if (lastTreeNode != null)
                {
                    lastTreeNode.Nodes.Add(finalTreeNode);
                }

                lastTreeNode = finalTreeNode;
                tnList.Add(finalTreeNode);
            }
        }//创建User树结束

        #region 报送总结
        //获取授权列表
        List<AuthUnitStruct> GetAuthUnits(string TableName)
        {
            // Reads the distinct column-level grants whose LikeAs starts with "TableName.", then
            // expands each through GetAllSubAuthUnit and keeps only "@USER" units, in first-seen
            // order without repeats. The self check compares the stored grant itself, before it is
            // expanded.
            List<AuthUnitStruct> authList = new List<AuthUnitStruct>();

            StringBuilder sb = new StringBuilder();
            sb.Append("Select Distinct AuthObj,AuthTypeFlag from Sys_TreeAuth Where TreeTager = '@COLUMNS' and LikeAs like '");
            sb.Append(EscapeSql(TableName));
            sb.Append(".%'");

            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sb.ToString()) as DataTable;

            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    //如果就是自己则跳过....
                    if (dr["AuthObj"].ToString().ToUpper() == ClientLoginInfo.UserName.ToUpper())
                    {
                        continue;
                    }

                    AuthUnitStruct au = new AuthUnitStruct();
                    au.ActorTypeFlag = dr["AuthTypeFlag"].ToString();
                    au.AuthActor = dr["AuthObj"].ToString();
                    
                    foreach (AuthUnitStruct oau in AuthCommonRuntime.GetAllSubAuthUnit(au))
                    {
                        if (oau.ActorTypeFlag.ToUpper() == "@USER" && !authList.Contains(oau))
                        {
                            authList.Add(oau);
                        }
                    }
                }
            }

            return authList;
        }


        /// <summary>
        /// Returns the other participant from the earliest step before the current user's earliest
        /// step. Example: steps 1 A, 2 B, 3 C, 4 B, 5 C with C logged in. The rows come in
        /// descending order and the last assignment wins, so step becomes 3 and the result is A. If
        /// C has no step, the result stays empty and SendMessage skips it.
        /// </summary>
        AuthUnitStruct GetLower()
        {
            AuthUnitStruct aus=new AuthUnitStruct();

            StringBuilder sb = new StringBuilder();

            sb.Append("select Distinct ASSESSOR_TYPEFLAG,ASSESSOR_VALUE,EXAMINEDATE,Step from BIZ_REPORT_PASS where BizID='");
            sb.Append(EscapeSql(this.BizID));
            sb.Append("' and ViewID='");
            sb.Append(EscapeSql(this.BIZVIEWID));
            sb.Append("' and DataID='");
            sb.Append(EscapeSql(this.BIZDATAID));
            sb.Append("' and InstanceID='");
            sb.Append(EscapeSql(this.InstanceID));
            sb.Append("' Order by Step desc");

            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sb.ToString()) as DataTable;

            int step = 0;

            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["ASSESSOR_VALUE"].ToString().Trim().ToUpper() == ClientLoginInfo.UserName.ToUpper())
                    {
                        step = Convert.ToInt32(dr["Step"]);
                    }
                }

                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["ASSESSOR_VALUE"].ToString().Trim().ToUpper() != ClientLoginInfo.UserName.ToUpper())
                    {
                        if (Convert.ToInt32(dr["Step"]) < step)
                        {
                            aus.ActorTypeFlag = "@USER";
                            aus.AuthActor = dr["ASSESSOR_VALUE"].ToString().Trim();
                        }
                    }
                }
            }

            return aus;
        }

        //获取是审核过的所有用户
        List<AuthUnitStruct> GetAllUsers()
        {
            // Finds the current user's highest step, then returns every other user recorded at a
            // lower step, each listed once as a "@USER" unit.
            List<AuthUnitStruct> auList = new List<AuthUnitStruct>();

            StringBuilder sb = new StringBuilder();

            sb.Append("select Max(Step) as Step from BIZ_REPORT_PASS where BizID='");
            sb.Append(EscapeSql(this.BizID));
            sb.Append("' and ViewID='");
            sb.Append(EscapeSql(this.BIZVIEWID));
            sb.Append("' and DataID='");
            sb.Append(EscapeSql(this.BIZDATAID));
            sb.Append("' and InstanceID='");
            sb.Append(EscapeSql(this.InstanceID));
            sb.Append("' and ASSESSOR_TYPEFLAG='");
            sb.Append("@USER");
            sb.Append("' and ASSESSOR_VALUE='");
            sb.Append(EscapeSql(ClientLoginInfo.UserName));
            sb.Append("'");

            DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sb.ToString()) as DataTable;

            int step = Convert.ToInt32(dt.Rows[0]["Step"]);


            sb = new StringBuilder();

            sb.Append("select Distinct ASSESSOR_TYPEFLAG,ASSESSOR_VALUE from BIZ_REPORT_PASS where BizID='");
            sb.Append(EscapeSql(this.BizID));
            sb.Append("' and ViewID='");
            sb.Append(EscapeSql(this.BIZVIEWID));
            sb.Append("' and DataID='");
            sb.Append(EscapeSql(this.BIZDATAID));
            sb.Append("' and InstanceID='");
            sb.Append(EscapeSql(this.InstanceID));
            
            sb.Append("' and Step <");
            sb.Append(step);
            sb.Append(" and ASSESSOR_TYPEFLAG='");
            sb.Append("@USER");
            sb.Append("' and ASSESSOR_VALUE!='");
            sb.Append(EscapeSql(ClientLoginInfo.UserName));
            sb.Append("'");

            dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sb.ToString()) as DataTable;

            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    AuthUnitStruct au = new AuthUnitStruct();

                    au.ActorTypeFlag = "@USER";
                    au.AuthActor = dr["ASSESSOR_VALUE"].ToString().Trim();

                    auList.Add(au);
                }
            }

            return auList;
        }


        /// 发送消息
        private void SendMessage(AuthUnitStruct AuthObj, string Message, string ActionType)
        {
            // An empty target is skipped without a notice, which is what happens with an empty
            // GetLower result.
            if (string.IsNullOrEmpty(AuthObj.ActorTypeFlag) || string.IsNullOrEmpty(AuthObj.AuthActor)) return;

            IMessager msg = null;

            // The messenger is cached under a key that includes the managed thread id, so only a
            // messenger registered on the calling thread is found.
            if (Cache.CustomCache.ContainsKey("消息客户端_" + Thread.CurrentThread.ManagedThreadId.ToString()))
            {
                msg = Cache.CustomCache["消息客户端_" + Thread.CurrentThread.ManagedThreadId.ToString()] as IMessager;
            }

            // When the messaging client is not logged in, a notice is shown for each recipient and
            // nothing is sent.
            if (!IsOpen())
            {
                MessageBoxs.ShowInfoMessage("你没有登录消息客户端，得不到即时的通知！");
            }
            else
            {
                //发送消息
                AuthUnitStruct toAuthObj = new AuthUnitStruct();
                // toAuthObj holds the current user and is passed before the recipient AuthObj when
                // the message XML is built.
                toAuthObj.ActorTypeFlag = "@USER";
                toAuthObj.AuthActor = ClientLoginInfo.UserName;

                List<ContentStruct> contentList = new List<ContentStruct>();

                ContentStruct content = new ContentStruct();
                content.ViewStyle = ContentStyle.Normal;
                content.DisplayText = Message;
                // The visible text goes in DisplayText and the action tag, such as "@报送", travels
                // in HidenText.
                content.HidenText = ActionType;
                contentList.Add(content);

                string toAuthObjXML = msg.GenerateUserXML(AuthObj);

                string cmd = msg.GenerateMessageXML(MessageType.SendMail, toAuthObj, AuthObj, contentList.ToArray());

                msg.SendMessage(toAuthObjXML, cmd);
            }
        }

        /// 发送消息
        private void SendMessage(List<AuthUnitStruct> AuthObjList, string Message, string ActionType)
        {
            // Sends one message per entry, so each entry goes through its own empty check and
            // login check.
            foreach (AuthUnitStruct aoj in AuthObjList)
            {
                SendMessage(aoj, Message, ActionType);
            }
        }

        /// 发送消息到下一级
        private void SendMessageToLower(string Message, string ActionType)
        {
            // The recipient is the participant GetLower picks, so this sends nothing when that
            // lookup is empty.
            AuthUnitStruct au = GetLower();

            SendMessage(au, Message, ActionType);
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted SQL literal, for example
        /// a'b becomes a''b; null is returned as null.
        /// </summary>
        private static string EscapeSql(string Value)
        {
            return Value == null ? null : Value.Replace("'", "''");
        }

        #endregion

        #region 消息相关
        /// <summary>
        /// Reports the login flag of the messaging client from the client login info.
        /// </summary>
        private bool IsOpen()
        {
            return ClientLoginInfo.IsLoginMessageClient;
        }
        #endregion

        #endregion

        /// <summary>
        /// Designer setup that wires Load to NormRuntimeBase_Load and puts Panel_Main at child
        /// index 0, the front of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "NormRuntimeBase";
            this.Load += new System.EventHandler(this.NormRuntimeBase_Load);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
