/*
 * Shows the access-rights hierarchy as a tree and turns toolbar clicks, right-click menu picks and
 * double-clicks into create, edit and delete operations on the selected node. Each node's Tag
 * holds a Selection whose TypeFlag (@TOPNODE, @DEP, @POSITION, @ROLE, @USER) decides which
 * commands apply. Translator.Create turns a node into an AuthObject (Unit, Department, Position or
 * Role) that does the persisting. Toolbar buttons and the context menu both end in
 * TreeContextMenu_ItemClicked, which dispatches on the item's text. One AuthUnitForm instance is
 * shared by all create and edit paths. The tree is filled by LoadAuthStruct when the control loads
 * and again on an @refresh message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Client;
using IS.VELVETO.WinUI.DataExpress;
using IS.VELVETO.WinUI.DataExpress.Grid;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// A ControlStandard screen. Its toolbar is built by the LoadTool override, and hosts outside
    /// the class drive it through InvokeMessage.
    /// </summary>
    public class AuthStructDesigner : ControlStandard
    {
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// The node images the menus take by ImageIndex (blank placeholders: the art is missing).
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// One dialog is reused for units, departments, positions and roles. Each caller sets its
        /// title and clears or fills its fields before showing it, because values from the previous
        /// use would otherwise remain.
        /// </summary>
        private AuthUnitForm m_AuthUnitForm;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Rebuilt from scratch on every right-click in treeView1_MouseUp, so its items always
        /// match the selected node's type.
        /// </summary>
        private ContextMenuStrip TreeContextMenu = new ContextMenuStrip();

        /// <summary>
        /// Disposes the designer container, which owns contextMenuStrip1 and toolTip1, then lets
        /// the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// HideSelection is false so the selected node stays highlighted while focus is on the
        /// toolbar, because every toolbar command acts on that node. Double-click and AfterSelect
        /// are wired here; MouseUp is wired in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.Panel_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.treeView1);
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(588, 348);
            this.treeView1.TabIndex = 4;
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // AuthStructDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "AuthStructDesigner";
            this.Load += new System.EventHandler(this.AuthStructDesigner_Load);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// These handlers are attached after InitializeComponent because treeView1 only exists once
        /// it has run. Subscribing earlier would throw a NullReferenceException.
        /// </summary>
        public AuthStructDesigner()
        {
            InitializeComponent();
            treeView1.MouseUp += new MouseEventHandler(treeView1_MouseUp);
            TreeContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(TreeContextMenu_ItemClicked);
        }



        public override object InvokeMessage(Cyroto.Interfaces.CyrotoMessage Message)
        {
            try
            {
                switch (Message.TypeFlag.ToLower())
                {
                    case "@new":
                        NewAuthObject();
                        break;
                    case "@edit":
                        EditAuthObject();
                        break;
                    case "@refresh":
                        RefreshTree();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("操作失败！\r\n失败原因：" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return base.InvokeMessage(Message);
        }

        /// <summary>
        /// Each button's Text (add unit, add department, add position, add role, add user,
        /// properties, delete) is also its dispatch key. TreeContextMenu_ItemClicked and
        /// SetToolItemEnable in treeView1_AfterSelect match these exact strings, so renaming a
        /// button means changing those places as well.
        /// </summary>
        protected override void LoadTool()
        {
            ToolStripButton tbitem = new ToolStripButton();
            tbitem.Click += item_Click;
            tbitem.Text = "添加单位";
            tbitem.Tag = "添加单位";
            this.ToolStrip_Main.Items.Add(tbitem);

            tbitem = new ToolStripButton();
            tbitem.Click += item_Click;
            tbitem.Text = "添加部门";
            tbitem.Tag = "添加部门";
            this.ToolStrip_Main.Items.Add(tbitem);

            tbitem = new ToolStripButton();
            tbitem.Click += item_Click;
            tbitem.Text = "添加岗位";
            tbitem.Tag = "添加岗位";
            this.ToolStrip_Main.Items.Add(tbitem);

            tbitem = new ToolStripButton();
            tbitem.Click += item_Click;
            tbitem.Text = "添加角色";
            tbitem.Tag = "添加角色";
            this.ToolStrip_Main.Items.Add(tbitem);

            tbitem = new ToolStripButton();
            tbitem.Click += item_Click;
            tbitem.Text = "添加用户";
            tbitem.Tag = "添加用户";
            this.ToolStrip_Main.Items.Add(tbitem);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tbitem = new ToolStripButton();
            tbitem.Click += item_Click;
            tbitem.Text = "属性";
            tbitem.Tag = "属性";
            this.ToolStrip_Main.Items.Add(tbitem);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tbitem = new ToolStripButton();
            tbitem.Click += item_Click;
            tbitem.Text = "删除";
            tbitem.Tag = "删除";
            this.ToolStrip_Main.Items.Add(tbitem);
        }
        /// <summary>
        /// Wraps the clicked button in ToolStripItemClickedEventArgs, so a toolbar click goes
        /// through the same text-based dispatch as a context-menu pick. The sender passed on is
        /// ToolStrip_Main.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            ToolStripButton tbitem = sender as ToolStripButton;
            ToolStripItemClickedEventArgs Args = new ToolStripItemClickedEventArgs(tbitem);
            TreeContextMenu_ItemClicked(this.ToolStrip_Main,Args);
        }

        private void TreeContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            TreeContextMenu.Close();
            if (treeView1.SelectedNode != null)
            {
                Selection Tag = treeView1.SelectedNode.Tag as Selection;
                switch (Tag.TypeFlag.ToUpper())
                {
                    // The root node only accepts adding a unit.
                    case "@TOPNODE":
                        switch (e.ClickedItem.Text)
                        {
                            case "添加单位":
                                NewUnit();
                                break;
                            default:
                                break;
                        }
                        break;
                    case "@DEP":
                        // A department whose parent is a root node of the tree counts as first level
                        // here. It may add a unit or a department but not a position, while deeper
                        // departments may add departments and positions.
                        if (treeView1.SelectedNode.Parent != null && treeView1.SelectedNode.Parent.Parent == null)
                        {
                            switch (e.ClickedItem.Text.Replace(" ", ""))
                            {
                                case "删除":
                                    DeleteAuthObject();
                                    break;
                                case "添加单位":
                                    NewUnit();
                                    break;
                                case "添加部门":
                                    NewDepartment(false);
                                    break;
                                case "属性":
                                    // "Properties" reuses the double-click handler with
                                    // synthesized arguments (left button, two clicks, screen mouse
                                    // position). That handler ignores its arguments and calls
                                    // EditAuthObject.
                                    treeView1_NodeMouseDoubleClick(treeView1, new System.Windows.Forms.TreeNodeMouseClickEventArgs(treeView1.SelectedNode, System.Windows.Forms.MouseButtons.Left, 2, MousePosition.X, MousePosition.Y));
                                    break;
                            }
                        }
                        else
                        {
                            switch (e.ClickedItem.Text.Replace(" ", ""))
                            {
                                case "删除":
                                    DeleteAuthObject();
                                    break;
                                case "添加部门":
                                    NewDepartment(false);
                                    break;
                                case "添加岗位":
                                    NewPosition(false);
                                    break;
                                case "属性":
                                    treeView1_NodeMouseDoubleClick(treeView1, new System.Windows.Forms.TreeNodeMouseClickEventArgs(treeView1.SelectedNode, System.Windows.Forms.MouseButtons.Left, 2, MousePosition.X, MousePosition.Y));
                                    break;
                            }
                        }
                        break;
                    case "@POSITION":
                        switch (e.ClickedItem.Text.Replace(" ", ""))
                        {
                            case "删除":
                                DeleteAuthObject();
                                break;
                            case "添加岗位":
                                NewPosition(false);
                                break;
                            case "添加角色":
                                NewRole();
                                break;
                            case "属性":
                                treeView1_NodeMouseDoubleClick(treeView1, new System.Windows.Forms.TreeNodeMouseClickEventArgs(treeView1.SelectedNode, System.Windows.Forms.MouseButtons.Left, 2, MousePosition.X, MousePosition.Y));
                                break;
                        }
                        break;
                    case "@ROLE":
                        switch (e.ClickedItem.Text.Replace(" ", ""))
                        {
                            case "删除":
                                DeleteAuthObject();
                                break;
                            case "添加用户":
                                NewUsers();
                                break;
                            case "属性":
                                treeView1_NodeMouseDoubleClick(treeView1, new System.Windows.Forms.TreeNodeMouseClickEventArgs(treeView1.SelectedNode, System.Windows.Forms.MouseButtons.Left, 2, MousePosition.X, MousePosition.Y));
                                break;
                        }
                        break;
                    case "@USER":
                        switch (e.ClickedItem.Text.Replace(" ", ""))
                        {
                            case "删除":
                                // Users are removed through DeleteUser, which also deletes the
                                // SYS_USERS row, rather than through DeleteAuthObject.
                                DeleteUser();
                                break;
                            case "属性":
                                treeView1_NodeMouseDoubleClick(treeView1, new System.Windows.Forms.TreeNodeMouseClickEventArgs(treeView1.SelectedNode, System.Windows.Forms.MouseButtons.Left, 2, MousePosition.X, MousePosition.Y));
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void DeleteUser()
        {
            if (treeView1.SelectedNode == null)
            {
                return;
            }
            else
            {
                if (MessageEx.AskMsg("确认要删除" + treeView1.SelectedNode.Text + "吗？") != DialogResult.OK)
                    return;
                Selection Tag = treeView1.SelectedNode.Tag as Selection;
                // The statement is built up front but only executed after the auth entries have
                // been removed. A null Code becomes an empty user name.
                string cmd = "Delete from SYS_USERS where USERNAME = '" + (Tag.Code ?? "").Replace("'", "''") + "' ;";
                bool Success = Cyroto.Auths.Runtime.AuthCommonRuntime.DeleteAuth(new Cyroto.Interfaces.AuthUnitStruct()
                {
                    AuthActor = Tag.Code,
                    ActorTypeFlag = "@USER"
                });
                if (Success)
                {
                    int i = DACClient.ExcuteCommand(cmd);
                    // ExcuteCommand returning -1 is treated as failure. In that case the node
                    // stays in the tree even though its auth entries are already deleted.
                    if (i == -1)
                        MessageBox.Show("删除数据错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    else
                    {
                        treeView1.SelectedNode.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// The selected node is translated into its AuthObject, and a null result means the node
        /// could not be mapped. The node is removed only after ao.Delete returns. If Delete throws,
        /// the tree is left as it was and the exception message is shown.
        /// </summary>
        private void DeleteAuthObject()
        {
            if (treeView1.SelectedNode != null)
            {
                AuthObject ao = Translator.Create(treeView1.SelectedNode);
                if (ao == null)
                {
                    MessageBox.Show("没有得到权限对象！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    try
                    {
                        ao.Delete();
                        this.treeView1.SelectedNode.Remove();
                        MessageBox.Show("删除 “" + ao.Text + "” 成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("删除 “" + ao.Text + "” 失败！\r\n失败原因：" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        private void EditAuthObject()
        {
            if (treeView1.SelectedNode == null)
                return;
            Selection Tag = treeView1.SelectedNode.Tag as Selection;
            if (treeView1.SelectedNode != null)
            {
                NewUserDialog Form = new NewUserDialog();
                Form.SelectedNode = this.treeView1.SelectedNode;
                // This comparison is case-sensitive, unlike the upper-cased dispatch in
                // TreeContextMenu_ItemClicked.
                if (Tag.TypeFlag == "@USER")
                {
                    string UserName = Tag.Code;
                    Form.textBox_UserName.Text = UserName;
                    string strsql = "select ID,CODE,NAME,OFDEP,NATPLACE,RESIDENCE,PERSONID,SCTS,SCUS,SCAP from BIZ_PSN_BASEINFO where code = '"
                        + (UserName ?? "").Replace("'", "''") + "'";
                    DataSet ds = DACClient.GetDataSet(strsql);
                    // When no BIZ_PSN_BASEINFO row matches the user's code, the dialog opens with
                    // only the user name filled in.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        // Columns feed the text boxes in exactly this pairing: NAME to true name,
                        // NATPLACE to mail box, RESIDENCE to mobile phone and PERSONID to phone.
                        Form.textBox_TrueName.Text = dr["NAME"].ToString();
                        Form.textBox_MailBox.Text = dr["NATPLACE"].ToString();
                        Form.textBox_MobilePhone.Text = dr["RESIDENCE"].ToString();
                        Form.textBox_Phone.Text = dr["PERSONID"].ToString();

                        string UserID = Tag.ID;
                        {
                            // The signature is read from the SIGNIMG column of the SYS_USERS row
                            // whose ID equals the node's Tag.ID.
                            byte[] ImageData = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_USERS", "ID", UserID, "SIGNIMG", 1024 * 20);
                            // If the bytes cannot be turned into an image, the dialog still opens,
                            // just without a signature picture.
                            try
                            {
                                Image bitmap = Cyroto.Common.Encoder.Images.GetImage(ImageData);
                                    Form.pictureBox_Sign.Image = bitmap;
                            }
                            catch { }
                        }
                    }
                    Form.ShowDialog();


                }
                else
                {
                    AuthObject ao = Translator.Create(treeView1.SelectedNode);
                    if (ao == null) return;
                    // A closed form may already be disposed, so it is recreated in that case as
                    // well as when it is null.
                    if (this.m_AuthUnitForm == null || m_AuthUnitForm.IsDisposed) this.m_AuthUnitForm = new AuthUnitForm();
                    switch (ao.TypeFlag.ToLower())
                    {
                        case "@unit":
                            m_AuthUnitForm.Text = "编辑单位";
                            break;
                        case "@dep":
                            m_AuthUnitForm.Text = "编辑部门";
                            break;
                        case "@position":
                            m_AuthUnitForm.Text = "编辑岗位";
                            break;
                        case "@role":
                            m_AuthUnitForm.Text = "编辑角色";
                            break;
                    }
                    // InitAuthUnit loads the existing object's values into the form before Show,
                    // so the user edits current data. Show returns OK only when the user confirms.
                    m_AuthUnitForm.InitAuthUnit(ao.TypeFlag, ao);
                    if (DialogResult.OK == m_AuthUnitForm.Show(ao.TypeFlag))
                    {
                        switch (ao.TypeFlag.ToLower())
                        {
                            case "@unit":
                                // A fresh object is built from the edited name plus the node's ID
                                // and Code, so Modify updates the existing record. The node text
                                // changes only after Modify succeeds.
                                Unit unit = new Unit(m_AuthUnitForm.textBox_UnitName.Text, Tag.ID, Tag.Code);
                                try
                                {
                                    unit.Modify();
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("修改单位 “" + unit.Text + "” 失败! 失败原因：" + ex.Message, "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                                treeView1.SelectedNode.Text = m_AuthUnitForm.textBox_UnitName.Text;
                                break;
                            case "@dep":
                                Department dep = new Department(m_AuthUnitForm.textBox_UnitName.Text, Tag.ID, Tag.Code);
                                try
                                {
                                    dep.Modify();
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("修改部门 “" + dep.Text + "” 失败! 失败原因：" + ex.Message, "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                                treeView1.SelectedNode.Text = m_AuthUnitForm.textBox_UnitName.Text;
                                break;
                            case "@position":
                                // Positions read textBox_PositonName, units and departments share
                                // textBox_UnitName, and roles use textBox_RoleName. Each branch
                                // must read the box that Show displays for its type.
                                Position pos = new Position(m_AuthUnitForm.textBox_PositonName.Text, Tag.ID, Tag.Code);
                                try
                                {
                                    pos.Modify();
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("修改岗位 “" + pos.Text + "” 失败! 失败原因：" + ex.Message, "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                                treeView1.SelectedNode.Text = m_AuthUnitForm.textBox_PositonName.Text;
                                break;
                            case "@role":
                                Role role = new Role(m_AuthUnitForm.textBox_RoleName.Text, Tag.ID, Tag.Code);

                                // A role type is required. A missing selection, or a selected item
                                // that is not a RoleType, aborts with a warning before Modify
                                // runs, and the node is left unchanged.
                                if (m_AuthUnitForm.RoleTypeComboBox.SelectedItem == null)
                                {
                                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("角色类型必须选择！");
                                    return;
                                }
                                else
                                {
                                    if (m_AuthUnitForm.RoleTypeComboBox.SelectedItem is RoleType)
                                    {
                                        RoleType _rt = m_AuthUnitForm.RoleTypeComboBox.SelectedItem as RoleType;
                                        role.RoleType = _rt;
                                    }
                                    else
                                    {
                                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("角色类型必须选择！");
                                        return;
                                    }
                                }
                                try
                                {
                                    role.Modify();
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show("修改角色 “" + role.Text + "” 失败! 失败原因：" + ex.Message, "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                                treeView1.SelectedNode.Text = m_AuthUnitForm.textBox_RoleName.Text;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the new-user dialog only when the selected node translates to a Role. The dialog
        /// receives that node as the place for the user.
        /// </summary>
        private void NewUsers()
        {
            Role role = Translator.Create(treeView1.SelectedNode) as Role;
            if (role != null)
            {
                NewUserDialog Form = new NewUserDialog();
                Form.SelectedNode = this.treeView1.SelectedNode;
                Form.ShowDialog();
            }
        }

        /// <summary>
        /// Creates a role under the selected node. After OK, the selected node's AuthObject code is
        /// passed to role.New as the parent. RefreshTree then reselects that node.
        /// </summary>
        private void NewRole()
        {
            if (this.m_AuthUnitForm == null || m_AuthUnitForm.IsDisposed) this.m_AuthUnitForm = new AuthUnitForm();
            m_AuthUnitForm.Text = "新建角色";
            m_AuthUnitForm.textBox_RoleName.Text = "";

            if (DialogResult.OK ==
            m_AuthUnitForm.Show("@Role"))
            {
                AuthObject ao = Translator.Create(this.treeView1.SelectedNode);
                Role role = new Role(m_AuthUnitForm.textBox_RoleName.Text);
                // This reads comboBox1, whereas editing a role reads RoleTypeComboBox. A
                // non-RoleType selection yields a null RoleType here.
                role.RoleType = m_AuthUnitForm.comboBox1.SelectedItem as RoleType;
                try
                {
                    role.New(ao.ObjectCode);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("新建角色 “" + role.Text + "” 失败! 失败原因：" + ex.Message, "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                RefreshTree(treeView1.SelectedNode);
            }
        }

        /// <summary>
        /// Creates a position. When IsSibling is true the new position goes under the parent of the
        /// selected node, otherwise under the selected node. The department code comes from walking
        /// up the tree from the selected node. A parent position code is passed only when the
        /// target node is itself a Position.
        /// </summary>
        private void NewPosition(bool IsSibling)
        {
            if (this.m_AuthUnitForm == null || m_AuthUnitForm.IsDisposed) this.m_AuthUnitForm = new AuthUnitForm();
            m_AuthUnitForm.Text = "新建岗位";
            m_AuthUnitForm.textBox_PositonName.Text = "";

            if (DialogResult.OK ==
            m_AuthUnitForm.Show("@Position"))
            {
                TreeNode Node = null;
                if (IsSibling)
                {
                    Node = this.treeView1.SelectedNode.Parent;
                }
                else
                {
                    Node = this.treeView1.SelectedNode;
                }
                AuthObject ao = Translator.Create(Node);
                Position position = new Position(m_AuthUnitForm.textBox_PositonName.Text);
                position.IsLeader = this.m_AuthUnitForm.radioButton_Leader.Checked;
                // The walk starts at the selected node itself, whatever IsSibling says. All
                // callers in this class pass false, so the start node and Node are the same.
                TreeNode ParentNode = this.treeView1.SelectedNode;
                string TypeFlag = "";
                string DepCode = "";
                // The tag is read before the loop test, so the start node itself can be the
                // department. Example: a position P under department D reads P (@POSITION), moves
                // up, reads D (@DEP) and stops with DepCode = D's code. When a department is
                // selected, the loop ends after one pass.
                while (TypeFlag.ToLower() != "@dep")
                {
                    Selection Tag = ParentNode.Tag as Selection;
                    TypeFlag = Tag.TypeFlag;
                    DepCode = Tag.Code;
                    ParentNode = ParentNode.Parent;
                }

                // An empty parent position code places the position directly under the department.
                // A Position target nests the new position under it.
                string ParentPosCode = "";
                if (ao is Position)
                {
                    ParentPosCode = ao.ObjectCode;
                }

                try
                {
                    position.New(ParentPosCode, DepCode);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("新建岗位 “" + position.Text + "” 失败! 失败原因：" + ex.Message, "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Reselects the target node so the selection handlers run again for it.
                RefreshTree(Node);
            }
        }
        /// <summary>
        /// Creates a department under the selected node, or under its parent when IsSibling is
        /// true. The parent's ObjectCode is passed as the owner and an empty string as the second
        /// argument.
        /// </summary>
        private void NewDepartment(bool IsSibling)
        {
            if (this.m_AuthUnitForm == null || m_AuthUnitForm.IsDisposed) this.m_AuthUnitForm = new AuthUnitForm();
            m_AuthUnitForm.Text = "新建部门";
            m_AuthUnitForm.textBox_UnitName.Text = "";

            if (DialogResult.OK ==
            m_AuthUnitForm.Show("@Dep"))
            {
                TreeNode Node = null;
                if (IsSibling)
                {
                    Node = this.treeView1.SelectedNode.Parent;
                }
                else
                {
                    Node = this.treeView1.SelectedNode;
                }
                AuthObject ao = Translator.Create(Node);
                Department Dep = new Department(m_AuthUnitForm.textBox_UnitName.Text);
                try
                {
                    Dep.New(ao.ObjectCode, "");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("新建部门 “" + Dep.Text + "” 失败! 失败原因：" + ex.Message, "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                RefreshTree(Node);
            }
        }

        /// <summary>
        /// Creates a top-level unit, which is why New receives an empty parent code. This path only
        /// recreates the form when it is null.
        /// </summary>
        private void NewUnit()
        {
            if (this.m_AuthUnitForm == null) this.m_AuthUnitForm = new AuthUnitForm();
            m_AuthUnitForm.Text = "新建单位";
            m_AuthUnitForm.textBox_UnitName.Text = "";

            if (DialogResult.OK ==
            m_AuthUnitForm.Show("@Unit"))
            {
                Unit Unit = new Unit(m_AuthUnitForm.textBox_UnitName.Text);
                try
                {
                    Unit.New("");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("新建单位 “" + Unit.Text + "” 失败! 失败原因：" + ex.Message, "失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // If a unit was selected, its parent is refreshed so the new unit shows up among
                // its siblings. Otherwise the selected node, the root, is refreshed.
                AuthObject ao = Translator.Create(treeView1.SelectedNode);
                if (ao is Unit)
                {
                    TreeNode ParentNode = this.treeView1.SelectedNode.Parent;
                    RefreshTree(ParentNode);
                }
                else
                {
                    RefreshTree(treeView1.SelectedNode);
                }
            }
        }

        /// <summary>
        /// Starts the create action that matches the selected node's type. With nothing selected, a
        /// balloon tip is shown just below the TopNode's bounds asking for a selection. Users, and
        /// nodes that do not translate into one of the four types, trigger nothing.
        /// </summary>
        private void NewAuthObject()
        {
            if (treeView1.SelectedNode == null)
            {
                toolTip1.ToolTipTitle = "提示";
                toolTip1.IsBalloon = true;
                toolTip1.UseAnimation = true;
                toolTip1.UseFading = true;
                toolTip1.ToolTipIcon = ToolTipIcon.Info;
                toolTip1.Show("请选中一个权限对象。", treeView1, this.treeView1.TopNode.Bounds.X, this.treeView1.TopNode.Bounds.Y + this.treeView1.TopNode.Bounds.Height);
            }
            else
            {
                AuthObject ao = Translator.Create(treeView1.SelectedNode);
                if (ao is Unit)
                {
                    NewUnit();
                }
                else if (ao is Department)
                {
                    NewDepartment(false);
                }
                else if (ao is Position)
                {
                    NewPosition(false);
                }
                else if (ao is Role)
                {
                    NewRole();
                }
            }
        }

        /// <summary>
        /// Reloads Node's children from the tree definition, so an object just added under it
        /// shows. Clearing the selection first makes the reassignment a real change. That way the
        /// TreeView raises its selection events for Node even when it was already selected, and
        /// treeView1_AfterSelect runs for it again.
        /// </summary>
        protected void RefreshTree(TreeNode Node)
        {
            // 重新载入节点的下级
            if (Cyroto.Client.BizUI.BizTreeNode.Reload(Node))
                Node.Expand();
            treeView1.SelectedNode = null;
            this.treeView1.SelectedNode = Node;
        }
        private void RefreshTree()
        {
            LoadAuthStruct();
        }

        /// <summary>
        /// The menu is built for treeView1.SelectedNode, not for the node under the pointer, and is
        /// shown at the click point. A "-" entry becomes a separator. Only the first item gets an
        /// icon, taken from the selected node's first child. An unknown flag still shows an empty
        /// menu.
        /// </summary>
        private void treeView1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (this.treeView1.SelectedNode != null)
                {
                    Selection Tag = treeView1.SelectedNode.Tag as Selection;
                    TreeContextMenu.Items.Clear();
                    Point Point = new Point(e.X, e.Y);
                    switch (Tag.TypeFlag.ToUpper())
                    {
                        case "@TOPNODE":
                            TreeContextMenu.Items.Add("添加单位", GetNextLevelTreeNodeImage());
                            break;
                        case "@DEP":
                            // Uses the same first-level test as TreeContextMenu_ItemClicked, so
                            // the menu offered and the actions handled stay in step.
                            if (treeView1.SelectedNode.Parent != null && treeView1.SelectedNode.Parent.Parent == null)
                            {
                                TreeContextMenu.Items.Add("添加部门", GetNextLevelTreeNodeImage());
                                TreeContextMenu.Items.Add("-");
                                TreeContextMenu.Items.Add("删除");
                                TreeContextMenu.Items.Add("-");
                                TreeContextMenu.Items.Add("属性");
                            }
                            else
                            {
                                TreeContextMenu.Items.Add("添加部门", GetNextLevelTreeNodeImage());
                                TreeContextMenu.Items.Add("添加岗位");
                                TreeContextMenu.Items.Add("-");
                                TreeContextMenu.Items.Add("删除");
                                TreeContextMenu.Items.Add("-");
                                TreeContextMenu.Items.Add("属性");
                            }
                            break;
                        case "@POSITION":
                            TreeContextMenu.Items.Add("添加岗位", GetNextLevelTreeNodeImage());
                            TreeContextMenu.Items.Add("添加角色");
                            TreeContextMenu.Items.Add("-");
                            TreeContextMenu.Items.Add("删除");
                            TreeContextMenu.Items.Add("-");
                            TreeContextMenu.Items.Add("属性");
                            break;
                        case "@ROLE":
                            TreeContextMenu.Items.Add("添加用户", GetNextLevelTreeNodeImage());
                            TreeContextMenu.Items.Add("-");
                            TreeContextMenu.Items.Add("删除");
                            TreeContextMenu.Items.Add("-");
                            TreeContextMenu.Items.Add("属性");
                            break;
                        case "@USER":
                            TreeContextMenu.Items.Add("删除");
                            TreeContextMenu.Items.Add("-");
                            TreeContextMenu.Items.Add("属性");
                            break;
                        default:
                            break;
                    }

                    TreeContextMenu.Show(treeView1, Point);
                }
            }
        }

        /// <summary>
        /// Returns the image at the selected node's ImageIndex from treeView1.ImageList, or null
        /// with no selection.
        /// </summary>
        private Image GetCurrentTreeNodeImage()
        {
            if (treeView1.SelectedNode != null)
            {
                return treeView1.ImageList.Images[treeView1.SelectedNode.ImageIndex];
            }
            return null;
        }
        /// <summary>
        /// Returns the icon of the selected node's first child, as a hint of what the first menu
        /// item creates. It is null when nothing is selected or the node has no children, and the
        /// menu item then appears without an icon.
        /// </summary>
        private Image GetNextLevelTreeNodeImage()
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Nodes.Count > 0)
            {
                return treeView1.ImageList.Images[treeView1.SelectedNode.Nodes[0].ImageIndex];
            }
            return null;
        }

        /// <summary>
        /// The DesignMode check keeps the designer surface from logging in and loading data.
        /// </summary>
        private void AuthStructDesigner_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                LoadAuthStruct();
            }
        }

        private void LoadAuthStruct()
        {
            Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.LocalStartPath = System.Windows.Forms.Application.StartupPath;
            Cyroto.Services.Agent.LoginProcess("GCZL", "developer", "DEVELOPER_PASSWORD", false, "");

            {
                Cyroto.Client.BizUIS.BizUIS u = new Client.BizUIS.BizUIS();
                u.LoadTrees(treeView1, "authobj", "权限结构");
                treeView1.TopNode.Expand();
            }
        }

        /// <summary>
        /// The event arguments are ignored; editing always targets the current selection.
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            EditAuthObject();
        }

        /// <summary>
        /// Enables the toolbar buttons to match the selected node's type, mirroring the context
        /// menu. Flags are compared exactly. A node without a Selection tag, or with an unknown
        /// flag, leaves the button states as they were.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Selection Tag = e.Node.Tag as Selection;
            if (Tag == null)
                return;

            if (Tag.TypeFlag == "@TOPNODE")
            {
                SetToolItemEnable("添加单位", true, true);
                SetToolItemEnable("添加部门", false, true);
                SetToolItemEnable("添加岗位", false, true);
                SetToolItemEnable("添加角色", false, true);
                SetToolItemEnable("添加用户", false, true);
                SetToolItemEnable("删除", false, true);
                SetToolItemEnable("属性", false, true);
            }
            if (Tag.TypeFlag == "@DEP")
            {
                // A first-level department enables adding departments but not positions, matching
                // its context menu.
                if (treeView1.SelectedNode.Parent != null && treeView1.SelectedNode.Parent.Parent == null)
                {
                    SetToolItemEnable("添加单位", false, true);
                    SetToolItemEnable("添加部门", true, true);
                    SetToolItemEnable("添加岗位", false, true);
                    SetToolItemEnable("添加角色", false, true);
                    SetToolItemEnable("添加用户", false, true);
                    SetToolItemEnable("删除", true, true);
                    SetToolItemEnable("属性", true, true);
                }
                else
                {
                    SetToolItemEnable("添加单位", false, true);
                    SetToolItemEnable("添加部门", true, true);
                    SetToolItemEnable("添加岗位", true, true);
                    SetToolItemEnable("添加角色", false, true);
                    SetToolItemEnable("添加用户", false, true);
                    SetToolItemEnable("删除", true, true);
                    SetToolItemEnable("属性", true, true);
                }
            }
            if (Tag.TypeFlag == "@POSITION")
            {
                SetToolItemEnable("添加单位", false, true);
                SetToolItemEnable("添加部门", false, true);
                SetToolItemEnable("添加岗位", true, true);
                SetToolItemEnable("添加角色", true, true);
                SetToolItemEnable("添加用户", false, true);
                SetToolItemEnable("删除", true, true);
                SetToolItemEnable("属性", true, true);
            }
            if (Tag.TypeFlag == "@ROLE")
            {
                SetToolItemEnable("添加单位", false, true);
                SetToolItemEnable("添加部门", false, true);
                SetToolItemEnable("添加岗位", false, true);
                SetToolItemEnable("添加角色", false, true);
                SetToolItemEnable("添加用户", true, true);
                SetToolItemEnable("删除", true, true);
                SetToolItemEnable("属性", true, true);
            }
            if (Tag.TypeFlag == "@USER")
            {
                SetToolItemEnable("添加单位", false, true);
                SetToolItemEnable("添加部门", false, true);
                SetToolItemEnable("添加岗位", false, true);
                SetToolItemEnable("添加角色", false, true);
                SetToolItemEnable("添加用户", false, true);
                SetToolItemEnable("删除", true, true);
                SetToolItemEnable("属性", true, true);
            }

        }

        /// <summary>
        /// Returns true for every message.
        /// </summary>
        public override bool AuthMessage(Cyroto.Interfaces.CyrotoMessage Message)
        {
            return true;
        }
    }
}
