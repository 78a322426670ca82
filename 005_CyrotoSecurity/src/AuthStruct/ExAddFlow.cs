/*
 * Turns the AddFlow diagram control into an editor for a unit, department, position and role
 * hierarchy, where clicks and drawn shapes open edit dialogs instead of only drawing. Adding a
 * node always cancels the control's own insertion. Instead it builds a typed node from the shared
 * NodeType, ParentNode and DefNodeProp settings and shows that type's dialog. On OK it adds the
 * node and offers to continue with a sibling or a child by calling OnBeforeAddNode again. Links go
 * through CheckLink for allowed type pairs, then SetDataOnLink writes the parent code to the
 * database; only after both succeed is the link kept and ParentAuthControl.Save called. The
 * context-menu handlers set NodeType, ParentNode and the default style before each add, so these
 * fields carry state from one step to the next.
 */
using System;
using Lassalle.Flow;
using Cyroto.Bases;
using System.Drawing;
using Cyroto.Services;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Cyroto.Security.AuthStruct
{
    #region AddFlow
    /// <summary>
    /// Knows the tree only through node links (InLinks, Links) and each node's Code and Guid. The
    /// database rows are changed only through the update statements in SetDataOnLink.
    /// </summary>
    public class ExAddFlow : AddFlow
    {
        /// <summary>
        /// 保存默认节点类型
        /// </summary>
        private ExNode.NodeTypeEnum _NodeType = ExNode.NodeTypeEnum.Unit;

        /// <summary>
        /// 默认节点类型
        /// </summary>
        public ExNode.NodeTypeEnum NodeType
        {
            get { return _NodeType; }
            set { _NodeType = value; }
        }

        /// <summary>
        /// 默认上级节点
        /// </summary>
        private ExNode _ParentNode;

        /// <summary>
        /// 默认上级节点
        /// </summary>
        public ExNode ParentNode
        {
            get { return _ParentNode; }
            set { _ParentNode = value; }
        }

        /// <summary>
        /// 用户定义委托
        /// </summary>
        public delegate void UserEventHandler(object sender, UserEventArgs e);

        /// <summary>
        /// 用户事件处理
        /// </summary>
        private UserEventHandler UserEventDel;

        /// <summary>
        /// 用户定义事件
        /// </summary>
        public event UserEventHandler UserEvent
        {
            add { UserEventDel += value; }
            remove { UserEventDel -= value; }
        }

        /// <summary>
        /// Holds whatever was selected when Copy was chosen, until Paste consumes it. While it is
        /// null, the Paste menu item is disabled.
        /// </summary>
        object CopyNode = null;

        /// <summary>
        /// The menu shown on the last right click, disposed when the next one is built.
        /// </summary>
        ContextMenuStrip LastMenu = null;

        /// <summary>
        /// 鼠标单击事件处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            try
            {
                // Only right clicks build a menu. A new menu is made on each click, so its items
                // always match the type of the node selected at that moment.
                if (e.Button == MouseButtons.Right)
                {
                    if (LastMenu != null)
                    {
                        LastMenu.Dispose();
                        LastMenu = null;
                    }
                    if (SelectedItem is ExNode)
                    {
                        ContextMenuStrip = new ContextMenuStrip();
                        // iIndex is the position the next item will take, so each Click handler is
                        // attached to the item just added through Items[iIndex++].
                        int iIndex = 0;

                        ContextMenuStrip.Items.Add("属性");
                        // Properties opens the style dialog through ExAddFlow_Click.
                        ContextMenuStrip.Items[iIndex++].Click += new EventHandler(ExAddFlow_Click);

                        ContextMenuStrip.Items.Add("删除");
                        // Delete removes nothing here; it raises UserEvent with "Delete" and
                        // leaves the removal to whoever subscribes.
                        ContextMenuStrip.Items[iIndex++].Click += new EventHandler(ItemDelete_Click);

                        ContextMenuStrip.Items.Add("复制");
                        ContextMenuStrip.Items[iIndex++].Click += new EventHandler(ItemCopy_Click);

                        ContextMenuStrip.Items.Add("-");
                        // The separator occupies an index too, so iIndex has to move past it
                        // before the type-specific items are added, or the handlers would attach
                        // to the wrong items.
                        int iAdd = iIndex++;

                        ExNode node = (ExNode)SelectedItem;
                        // The add items follow the hierarchy unit, department, position, role. A
                        // role offers only user assignment.
                        switch (node.NodeType)
                        {
                            case ExNode.NodeTypeEnum.Unit:
                                ContextMenuStrip.Items.Add("添加单位");
                                ContextMenuStrip.Items[iIndex++].Click += new EventHandler(On_AddUnit);
                                ContextMenuStrip.Items.Add("添加部门");
                                ContextMenuStrip.Items[iIndex++].Click += new EventHandler(On_AddDept);
                                break;
                            case ExNode.NodeTypeEnum.Dept:
                                ContextMenuStrip.Items.Add("添加同级部门");
                                ContextMenuStrip.Items[iIndex++].Click += new EventHandler(On_AddDept);
                                ContextMenuStrip.Items.Add("添加下级部门");
                                ContextMenuStrip.Items[iIndex++].Click += new EventHandler(On_AddChildDept);
                                ContextMenuStrip.Items.Add("添加岗位");
                                ContextMenuStrip.Items[iIndex++].Click += new EventHandler(On_AddPostion);
                                break;
                            case ExNode.NodeTypeEnum.Position:
                                ContextMenuStrip.Items.Add("添加同级岗位");
                                ContextMenuStrip.Items[iIndex++].Click += new EventHandler(On_AddPostion);
                                ContextMenuStrip.Items.Add("添加下级岗位");
                                ContextMenuStrip.Items[iIndex++].Click += new EventHandler(On_AddChildPostion);
                                ContextMenuStrip.Items.Add("添加角色");
                                ContextMenuStrip.Items[iIndex++].Click += new EventHandler(On_AddRole);
                                break;
                            case ExNode.NodeTypeEnum.Role:
                                ContextMenuStrip.Items.Add("添加用户");
                                ContextMenuStrip.Items[iIndex++].Click += new EventHandler(ExAddFlow_1_Click);
                                break;
                        }
                        ContextMenuStrip.Show(this, new Point(e.X, e.Y));
                        // The property is cleared right after showing, so the property holds no
                        // menu between clicks and the next right click builds a fresh one.
                        LastMenu = ContextMenuStrip;
                        ContextMenuStrip = null;
                    }
                    else if (SelectedItem is ExLink)
                    { }
                    else if (SelectedItem == null)
                    {
                        // A right click on empty space offers only Paste.
                        ContextMenuStrip = new ContextMenuStrip();
                        ContextMenuStrip.Items.Add("粘贴");
                        ContextMenuStrip.Items[0].Click += new EventHandler(ItemPaste_Click);
                        // Paste is enabled only while a copied item is pending.
                        if (CopyNode == null)
                            ContextMenuStrip.Items[0].Enabled = false;
                        else
                            ContextMenuStrip.Items[0].Enabled = true;

                        ContextMenuStrip.Show(this, new Point(e.X, e.Y));
                        LastMenu = ContextMenuStrip;
                        ContextMenuStrip = null;
                    }
                }

                // The base handler still runs after the menu, so AddFlow's normal click handling
                // is kept.
                base.OnMouseClick(e);
            }
            catch (Exception ex)
            {
                // Errors are shown as warnings rather than passed up; every handler in this class
                // follows the same pattern.
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// 触发事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnUserEvent(UserEventArgs e)
        {
            // Without this check, raising the event with no subscribers would throw a
            // NullReferenceException.
            if (UserEventDel != null)
            {
                UserEventDel(this, e);
            }
        }

        #region 继续父类方法
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            try
            {
                // PointedItem is the item under the cursor. The casts assume every node here is an
                // ExNode whose NodeType matches its class; otherwise the cast exception is caught
                // and shown.
                if (PointedItem is Node)
                {
                    ExNode node = (ExNode)PointedItem;
                    switch (node.NodeType)
                    {
                        case ExNode.NodeTypeEnum.Unit:
                            frmUnit frm = new frmUnit((AuthUnitControl_Unit)node);
                            frm.ShowDialog();
                            // Returning here skips base.OnMouseDoubleClick, so the control's
                            // default double-click behaviour runs only when no node is pointed at.
                            return;
                        case ExNode.NodeTypeEnum.Dept:
                            frmDept frm1 = new frmDept((AuthUnitControl_Dept)node, "");
                            frm1.ShowDialog();
                            return;
                        case ExNode.NodeTypeEnum.Position:
                            frmPosition frm2 = new frmPosition((AuthUnitControl_Position)node, "");
                            frm2.ShowDialog();
                            return;
                        case ExNode.NodeTypeEnum.Role:
                             frmRole frm3 = new frmRole((AuthUnitControl_Role)node);
                            frm3.ShowDialog();
                            return;

                    }
                }

                base.OnMouseDoubleClick(e);

            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// 添加节点之前触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeAddNode(BeforeAddNodeEventArgs e)
        {
            // The control's own insertion is always cancelled. The node is built here and added
            // only when its dialog returns OK.
            e.Cancel.Cancel = true;
            switch (NodeType)
            {
                case ExNode.NodeTypeEnum.Unit:
                    // The new node takes the drawn rectangle and the current DefNodeProp, which
                    // the menu handlers set to this type's colour and shape beforehand.
                    AuthUnitControl_Unit node = new AuthUnitControl_Unit(e.Rect.Left, e.Rect.Top,
                        e.Rect.Width, e.Rect.Height, DefNodeProp);
                    node.NodeType = this.NodeType;

                    frmUnit frm = new frmUnit(node);
                    frm.ShowDialog();
                    if (frm.DialogResult == DialogResult.OK)
                    {
                        Nodes.Add(node);
                        // FirstButton adds a sibling 20 to the right: a rect at (100,50) sized
                        // 80x40 gives the next one at (200,50). SectondButton switches to a
                        // department under this unit, placed 20 below at (100,110). Either way the
                        // nested call finishes before Save runs.
                        switch (frmQuery.Query("继续新建单位还是在单位下建部门?", "新建单位", "新建部门"))
                        {
                            case QueryResult.FirstButton:
                                {
                                    OnBeforeAddNode(new BeforeAddNodeEventArgs(
                                    new RectangleF(e.Rect.Left + e.Rect.Width + 20, e.Rect.Top, e.Rect.Width, e.Rect.Height)));
                                    break;
                                }

                            case QueryResult.SectondButton:
                                {
                                    // NodeType, ParentNode and DefNodeProp stay changed after the
                                    // nested call returns, so later adds default to a department
                                    // under this unit.
                                    this.NodeType = ExNode.NodeTypeEnum.Dept;
                                    this.ParentNode = node;
                                    this.DefNodeProp.FillColor = this.FillColorDept;
                                    this.DefNodeProp.Shape.Style = this.ShapeStyleDept;
                                    OnBeforeAddNode(new BeforeAddNodeEventArgs(
                                    new RectangleF(e.Rect.Left, e.Rect.Top + e.Rect.Height + 20, e.Rect.Width, e.Rect.Height)));
                                    break;       
                                }

                            case QueryResult.ThirdButton:
                                {
                                    break;
                                }
                        }
                        // Save runs once for every level of this recursion, after any nested adds
                        // have finished.
                        ParentAuthControl.Save();
                    }
                    break;
                case ExNode.NodeTypeEnum.Dept:
                    AuthUnitControl_Dept dpt = new AuthUnitControl_Dept(e.Rect.Left, e.Rect.Top,
                        e.Rect.Width, e.Rect.Height, DefNodeProp);
                    dpt.NodeType = this.NodeType;

                    // A department needs a parent that has a Code, since that code is handed to
                    // frmDept. Without one, only a warning is shown and nothing is added.
                    if (ParentNode == null || string.IsNullOrEmpty(ParentNode.Code))
                    {
                        MessageEx.WaringMsg("请选择一个单位或上级部门");
                    }
                    else
                    {
                        frmDept frm1 = new frmDept(dpt, ParentNode.Code);
                        frm1.ShowDialog();
                        if (frm1.DialogResult == DialogResult.OK)
                        {
                            Nodes.Add(dpt);
                            ExLink link = new ExLink();
                            // The link to the parent goes through base.AddLink directly. Unlike
                            // the position branch, which uses AddLinkEx, the checks in AddLinkEx
                            // are not applied here.
                            base.AddLink(link, ParentNode, dpt);
                            switch (frmQuery.Query("继续新建部门还是在部门下建岗位?", "新建部门", "新建岗位"))
                            {
                                case QueryResult.FirstButton:
                                    {
                                        OnBeforeAddNode(new BeforeAddNodeEventArgs(
                                        new RectangleF(e.Rect.Left + e.Rect.Width + 20, e.Rect.Top, e.Rect.Width, e.Rect.Height)));
                                        break;
                                    }

                                case QueryResult.SectondButton:
                                    {
                                        this.NodeType = ExNode.NodeTypeEnum.Position;
                                        this.ParentNode = dpt;
                                        this.DefNodeProp.FillColor = this.FillColorPosition;
                                        this.DefNodeProp.Shape.Style = this.ShapeStylePosition;
                                        OnBeforeAddNode(new BeforeAddNodeEventArgs(
                                        new RectangleF(e.Rect.Left, e.Rect.Top + e.Rect.Height + 20, e.Rect.Width, e.Rect.Height)));
                                        break;
                                    }

                                case QueryResult.ThirdButton:
                                    {
                                        break;
                                    }
                            }
                            ParentAuthControl.Save();
                        }
                    }
                    break;
                case ExNode.NodeTypeEnum.Position:
                    AuthUnitControl_Position pos = new AuthUnitControl_Position(e.Rect.Left, e.Rect.Top,
                       e.Rect.Width, e.Rect.Height, DefNodeProp);
                    pos.NodeType = this.NodeType;
                    // Like a department, a position needs a parent with a Code before its dialog
                    // is shown.
                    if (ParentNode == null || string.IsNullOrEmpty(ParentNode.Code))
                    {
                        MessageEx.WaringMsg("请选择一个部门或上级岗位");
                    }
                    else
                    {
                        frmPosition frm2;
                        // Only a position parent's code is passed to frmPosition. Under a
                        // department the dialog gets an empty string, and the department code is
                        // written afterwards by SetDataOnLink through AddLinkEx.
                        if (ParentNode.NodeType == ExNode.NodeTypeEnum.Position)
                        {
                            frm2 = new frmPosition(pos, ParentNode.Code);
                        }
                        else
                        {
                            frm2 = new frmPosition(pos, "");
                        }             
                        frm2.ShowDialog();
                        if (frm2.DialogResult == DialogResult.OK)
                        {
                            Nodes.Add(pos);
                            ExLink link = new ExLink();
                            // AddLinkEx returns quietly when the check or the database update
                            // fails. The position then stays on the canvas without a link, and the
                            // prompt below still appears.
                            this.AddLinkEx(link, ParentNode, pos);
                            switch (frmQuery.Query("继续新建岗位还是在岗位下建角色?", "新建岗位", "新建角色"))
                            {
                                case QueryResult.FirstButton:
                                    {
                                        OnBeforeAddNode(new BeforeAddNodeEventArgs(
                                        new RectangleF(e.Rect.Left + e.Rect.Width + 20, e.Rect.Top, e.Rect.Width, e.Rect.Height)));
                                        break;
                                    }

                                case QueryResult.SectondButton:
                                    {
                                        this.NodeType = ExNode.NodeTypeEnum.Role;
                                        this.ParentNode = pos;
                                        this.DefNodeProp.FillColor = this.FillColorRole;
                                        this.DefNodeProp.Shape.Style = this.ShapeStyleRole;
                                        OnBeforeAddNode(new BeforeAddNodeEventArgs(
                                        new RectangleF(e.Rect.Left, e.Rect.Top + e.Rect.Height + 20, e.Rect.Width, e.Rect.Height)));
                                        break;
                                    }

                                case QueryResult.ThirdButton:
                                    {
                                        break;
                                    }
                            }

                            ParentAuthControl.Save();
                        }
                    }
                    break;
                case ExNode.NodeTypeEnum.Role:
                    AuthUnitControl_Role role = new AuthUnitControl_Role(e.Rect.Left, e.Rect.Top,
                        e.Rect.Width, e.Rect.Height, DefNodeProp);
                    role.NodeType = this.NodeType;
                    frmRole frm3 = new frmRole(role);
                    frm3.ShowDialog();
                    if (frm3.DialogResult == DialogResult.OK)
                    {
                        Nodes.Add(role);
                        // ParentNode can be null for a role. When it is set, the link goes through
                        // OnBeforeAddLink, so it is checked, written to the database, drawn and
                        // saved just like a link the user draws.
                        if (ParentNode != null)
                        {
                            OnBeforeAddLink(new BeforeAddLinkEventArgs(ParentNode, role));
                        }
                        switch (frmQuery.Query("继续新建角色还是在单位下建用户?", "新建角色", "新建用户"))
                        {
                            case QueryResult.FirstButton:
                                {
                                    OnBeforeAddNode(new BeforeAddNodeEventArgs(
                                    new RectangleF(e.Rect.Left + e.Rect.Width + 20, e.Rect.Top, e.Rect.Width, e.Rect.Height)));
                                    break;
                                }

                            case QueryResult.SectondButton:
                                {
                                    // The second choice opens user assignment for the new role's
                                    // code instead of adding another node.
                                    frmUser fu = new frmUser(role.Code);
                                    fu.ShowDialog();
                                    break;
                                }

                            case QueryResult.ThirdButton:
                                {
                                    break;
                                }
                        }
                        ParentAuthControl.Save();
                    }
                    break;
            }

        }

        /// <summary>
        /// 添加连接线之前触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeAddLink(BeforeAddLinkEventArgs e)
        {
            // e.Cancel.Cancel is set in every branch. A refused link is dropped, and an accepted
            // one is also cancelled because it is added again below as an ExLink carrying
            // DefLinkProp.
            ExNode dst = (ExNode)e.Dst;
            ExNode org = (ExNode)e.Org;

            // CheckLink runs before SetDataOnLink, so the database is never touched for a type
            // pair that is not allowed.
            if (!CheckLink(dst, org, null))
            {
                e.Cancel.Cancel = true;
            }
            else if (!SetDataOnLink(dst, org))
            {
                e.Cancel.Cancel = true;
            }
            else
            {
                e.Cancel.Cancel = true;
                ExLink link = new ExLink(DefLinkProp);
                base.AddLink(link, org, dst);

                ParentAuthControl.Save();
            }
        }

        /// <summary>
        /// 连接线的目标节点改变之前触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeChangeDst(BeforeChangeDstEventArgs e)
        {
            // When a link's end is dragged to another node, the same check-then-write order
            // applies. Only on success does the base handler run and the structure get saved.
            ExNode dst = (ExNode)e.Dst;
            ExNode org = (ExNode)e.Link.Org;

            if (!CheckLink(dst, org, (ExLink)e.Link))
            {
                e.Cancel.Cancel = true;
            }
            else if (!SetDataOnLink(dst, org))
            {
                e.Cancel.Cancel = true;
            }
            else
            {
                base.OnBeforeChangeDst(e);
                ParentAuthControl.Save();
            }
        }

        /// <summary>
        /// 连接线的始发节点改变之前触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeforeChangeOrg(BeforeChangeOrgEventArgs e)
        {
            // Same as OnBeforeChangeDst, but for moving the origin end: the link keeps its
            // destination and gets a new origin.
            ExNode dst = (ExNode)e.Link.Dst;
            ExNode org = (ExNode)e.Org;

            if (!CheckLink(dst, org, (ExLink)e.Link))
            {
                e.Cancel.Cancel = true;
            }
            else if (!SetDataOnLink(dst, org))
            {
                e.Cancel.Cancel = true;
            }
            else
            {
                base.OnBeforeChangeOrg(e);
                ParentAuthControl.Save();
            }
        }
        #endregion 继续父类方法

        /// <summary>
        /// 判断是否允许添加连接线
        /// </summary>
        /// <param name="DstNode">连接线的目标节点</param>
        /// <param name="OrgNode">连接线的始发节点</param>
        /// <param name="link">连接线</param>
        /// <returns>true表示允许链接，false表示不允许链接</returns>
        private bool CheckLink(ExNode DstNode, ExNode OrgNode, ExLink link)
        {
            if ((DstNode.NodeType == ExNode.NodeTypeEnum.Position || DstNode.NodeType == ExNode.NodeTypeEnum.Role) && DstNode.InLinks.Count > 0 &&
                !DstNode.InLinks[0].Equals(link))
            {
                return false;
            }
            //单位<财务> 可以连接到单位或部门<会计> 也可以连接到岗位<出纳> 但岗位不能连<单位>
            if (OrgNode.NodeType == ExNode.NodeTypeEnum.Unit && DstNode.NodeType == ExNode.NodeTypeEnum.Unit)
            {
                // Allowed pairs, origin to destination: unit to unit, unit to department, unit to
                // position, department to position, position to position, and position to role.
                // Passing this check does not guarantee the link is kept, since SetDataOnLink
                // refuses some of these pairs.
                return true;
            }
            else  if (OrgNode.NodeType == ExNode.NodeTypeEnum.Unit && DstNode.NodeType == ExNode.NodeTypeEnum.Dept)
            {
                return true;
            }
            else if (OrgNode.NodeType == ExNode.NodeTypeEnum.Unit && DstNode.NodeType == ExNode.NodeTypeEnum.Position)
            {
                return true;
            }
            //部门<会计> 只能连接到岗位<会计主管>
            else if (OrgNode.NodeType == ExNode.NodeTypeEnum.Dept && DstNode.NodeType == ExNode.NodeTypeEnum.Position)
            {
                return true;
            }
            //岗位<会计主管> 只能连接到岗位<会计主管>也可以连接到岗位<会计员>
            else if (OrgNode.NodeType == ExNode.NodeTypeEnum.Position && DstNode.NodeType == ExNode.NodeTypeEnum.Position)
            {
                return true;
            }
            //岗位<会计员> 可以连接到岗位<会计员>也可以连接到角色<会计员>
            else if (OrgNode.NodeType == ExNode.NodeTypeEnum.Position && DstNode.NodeType == ExNode.NodeTypeEnum.Role)
            {
                return true;
            }
            else if (DstNode.NodeType == ExNode.NodeTypeEnum.Position && DstNode.InLinks.Count > 0 &&
                !DstNode.InLinks[0].Equals(link))
            {
                return false;
            }
            else if (DstNode.NodeType == ExNode.NodeTypeEnum.Role && DstNode.InLinks.Count > 0 &&
                !DstNode.InLinks[0].Equals(link))
            {
                return false;
            }

            // Every other pair returns false, for example department to department, unit to role,
            // or anything starting at a role.
            return false;
        }

        private static string SqlValue(string value)
        {
            // Doubles single quotes so the value can sit inside the quoted literals of the update
            // statements, e.g. a'b becomes a''b. Null stays null, which concatenates as an empty
            // string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 添加完成后设置数据
        /// </summary>
        /// <param name="DstNode">连接线的目标节点</param>
        /// <param name="OrgNode">连接线的始发节点</param>
        private bool SetDataOnLink(ExNode DstNode, ExNode OrgNode)
        {
             try
            {
                // Returns true when the link may be drawn. An origin without a Code fails at once,
                // because that code is what gets written as the parent.
                if (string.IsNullOrEmpty(OrgNode.Code))
                    return false;

                // Links into a unit are always refused here, so a unit-to-unit link that CheckLink
                // allows still fails at this step.
                if (DstNode is AuthUnitControl_Unit)
                {
                    return false;
                }
                else if (DstNode is AuthUnitControl_Position)
                {
                    //岗位要属于部门
                    if (OrgNode is AuthUnitControl_Dept)
                    {
                        if (string.IsNullOrEmpty(OrgNode.Code))
                            return false;
                        
                        // Sets ToDep on the position row whose ID is the position's Guid, using
                        // the department's code.
                        string sql = "Update " + DstNode.TableName + " Set ToDep='" + SqlValue(OrgNode.Code) + "'  where ID='" + SqlValue(DstNode.Guid) + "' ";
                        object objRet = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
                        // Only a result of exactly 1 is accepted; any other value is reported and
                        // refuses the link. A result that is not an int fails the cast and ends in
                        // the catch below.
                        if (((int)objRet) != 1)
                        {
                            MessageEx.WaringMsg("提交修改数据错误");
                            return false;
                        }

                        return true;
                    }
                    else if (OrgNode is AuthUnitControl_Position)
                    {
                        // For a position under a position, the loop follows the origin of each
                        // node's first entry in InLinks until it reaches a department, then writes
                        // that department's code. For a chain D, P1, P2, the new position P2 gets
                        // D's code.
                        ExNode curNode = OrgNode;
                        //必须跟在部门节点之后，此处应该找到最初的节点
                        while (curNode.NodeType != ExNode.NodeTypeEnum.Dept)
                        {
                            //向上搜寻
                            curNode = curNode.InLinks[0].Org as ExNode;
                        }

                        if (string.IsNullOrEmpty(curNode.Code))
                            return false;

                        string sql = "Update " + DstNode.TableName + " Set ToDep='" + SqlValue(curNode.Code) + "'  where ID='" + SqlValue(DstNode.Guid) + "' ";
                        object objRet = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
                        if (((int)objRet) != 1)
                        {
                            MessageEx.WaringMsg("提交修改数据错误");
                            return false;
                        }
                        return true;
                    }
                    else
                    {
                        // A unit-to-position link that CheckLink allows is refused here, because a
                        // position's ToDep must be a department.
                        return false;
                    }

                }
                else if (DstNode is AuthUnitControl_Role)
                {
                    //角色必须是属于某个岗位
                    if (OrgNode is AuthUnitControl_Position)
                    {

                        if (string.IsNullOrEmpty(OrgNode.Code))
                            return false;

                        // A role row stores its position's code in OFPOST.
                        string sql = "Update " + DstNode.TableName + " Set OFPOST='" + SqlValue(OrgNode.Code) + "'  where ID='" + SqlValue(DstNode.Guid) + "' ";
                        object objRet = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
                        if (((int)objRet) != 1)
                        {
                            MessageEx.WaringMsg("提交修改数据错误");
                            return false;
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // Destination types not handled above, such as a department, are accepted without
                // any database write, so a unit-to-department link passes.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast of the service result, refuses the link
                // after the warning.
                MessageEx.WaringMsg(ex.Message);
                return false;
            }
        }

        private void ItemDelete_Click(Object sender, EventArgs e)
        {
            try
            {
                OnUserEvent(new UserEventArgs("Delete"));
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        private void ItemCopy_Click(Object sender, EventArgs e)
        {
            try
            {
                // Whatever is selected is kept, including a link. Paste acts only on the four node
                // classes and ignores anything else.
                CopyNode = this.SelectedItem;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void ItemPaste_Click(Object sender, EventArgs e)
        {
            try
            {
                if (CopyNode == null) return;

                // Each node class performs its own Copy, and placement of the new node is decided
                // there. A department is passed the origin of its first incoming link as parent,
                // or null when it has none.
                if (CopyNode is AuthUnitControl_Unit)
                {
                    AuthUnitControl_Unit unit = (AuthUnitControl_Unit)CopyNode;
                    unit.Copy();
                }
                else if (CopyNode is AuthUnitControl_Dept)
                {
                    AuthUnitControl_Dept dept = (AuthUnitControl_Dept)CopyNode;
                    ExNode parent = null;
                    if (dept.InLinks.Count > 0)
                    {
                        parent = (ExNode)dept.InLinks[0].Org;
                    }
                    dept.Copy(parent);
                }
                else if (CopyNode is AuthUnitControl_Position)
                {
                    AuthUnitControl_Position pos = (AuthUnitControl_Position)CopyNode;
                    pos.Copy();
                }
                else if (CopyNode is AuthUnitControl_Role)
                {
                    AuthUnitControl_Role role = (AuthUnitControl_Role)CopyNode;
                    role.Copy();
                }
                // Cleared after the copy call returns, so each Copy can be pasted only once; an
                // exception thrown before this line leaves it set.
                CopyNode = null;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void ExAddFlow_1_Click(Object sender, EventArgs e)
        {
            try
            {
                // Assigning users needs the chain role, position, department. The role must have
                // an incoming link whose origin is a position, and that position must itself have
                // an incoming link; if the origin is not a position, the cast error is caught and
                // shown.
                AuthUnitControl_Role Role = (AuthUnitControl_Role)SelectedItem;
                if (Role.InLinks.Count < 1)
                {
                    MessageEx.WaringMsg("该角色不属于任何岗位，请先设置其岗位");
                    return;
                }
                AuthUnitControl_Position pos = (AuthUnitControl_Position)Role.InLinks[0].Org;
                if (pos.InLinks.Count < 1)
                {
                    MessageEx.WaringMsg("该角色的岗位不属于任何部门，请先设置其部门");
                    return;
                }

                frmUser frm = new frmUser(Role.Code);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }

        }

        /// <summary>
        /// Adds a unit 20 to the right of the selected node. ParentNode is left unchanged, since
        /// the Unit branch of OnBeforeAddNode does not read it.
        /// </summary>
        private void On_AddUnit(Object sender, System.EventArgs e)
        {
            try
            {
                if (SelectedItem is ExNode)
                {
                    this.NodeType = ExNode.NodeTypeEnum.Unit;
                    this.DefNodeProp.FillColor = this.FillColorUnit;
                    this.DefNodeProp.Shape.Style = this.ShapeStyleUnit;
                    RectangleF rect = ((ExNode)SelectedItem).Rect;
                    OnBeforeAddNode(new BeforeAddNodeEventArgs(new RectangleF(rect.Left + rect.Width + 20, rect.Top, rect.Width, rect.Height)));
                    ParentAuthControl.Save();
                }

            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void On_AddDept(Object sender, System.EventArgs e)
        {
            try
            {
                // From a unit, the new department goes 20 below as its child. From a department,
                // it becomes a sibling 20 to the right under the parent taken from that
                // department's first incoming link. A department with no incoming link raises an
                // error that the catch shows.
                if (SelectedItem is AuthUnitControl_Unit)
                {
                    this.NodeType = ExNode.NodeTypeEnum.Dept;
                    this.ParentNode = (ExNode)SelectedItem;
                    this.DefNodeProp.FillColor = this.FillColorDept;
                    this.DefNodeProp.Shape.Style = this.ShapeStyleDept;

                    RectangleF rect = ((ExNode)SelectedItem).Rect;
                    OnBeforeAddNode(new BeforeAddNodeEventArgs(new RectangleF(rect.Left, rect.Top + rect.Height + 20, rect.Width, rect.Height)));
                }
                else if (SelectedItem is AuthUnitControl_Dept)
                {
                    this.NodeType = ExNode.NodeTypeEnum.Dept;
                    this.ParentNode = (ExNode)((ExNode)SelectedItem).InLinks[0].Org;
                    this.DefNodeProp.FillColor = this.FillColorDept;
                    this.DefNodeProp.Shape.Style = this.ShapeStyleDept;

                    RectangleF rect = ((ExNode)SelectedItem).Rect;
                    OnBeforeAddNode(new BeforeAddNodeEventArgs(new RectangleF(rect.Left + rect.Width + 20, rect.Top, rect.Width, rect.Height)));
                }
                ParentAuthControl.Save();
                
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Adds a department 20 below the selected department, with that department as ParentNode.
        /// </summary>
        private void On_AddChildDept(Object sender, System.EventArgs e)
        {
            try
            {
                if (SelectedItem is AuthUnitControl_Dept)
                {
                    this.NodeType = ExNode.NodeTypeEnum.Dept;
                    this.ParentNode = (ExNode)SelectedItem;
                    this.DefNodeProp.FillColor = this.FillColorDept;
                    this.DefNodeProp.Shape.Style = this.ShapeStyleDept;

                    RectangleF rect = ((ExNode)SelectedItem).Rect;
                    OnBeforeAddNode(new BeforeAddNodeEventArgs(new RectangleF(rect.Left, rect.Top + rect.Height + 20, rect.Width, rect.Height)));
                    ParentAuthControl.Save();
                }

            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// From a department, the new position goes below it as a child. From a position, it
        /// becomes a sibling to the right under the origin of that position's first incoming link,
        /// which must exist.
        /// </summary>
        private void On_AddPostion(Object sender, System.EventArgs e)
        {
            try
            {
                if (SelectedItem is AuthUnitControl_Dept)
                {
                    this.NodeType = ExNode.NodeTypeEnum.Position;
                    this.ParentNode = (ExNode)SelectedItem;
                    this.DefNodeProp.FillColor = this.FillColorPosition;
                    this.DefNodeProp.Shape.Style = this.ShapeStylePosition;

                    RectangleF rect = ((ExNode)SelectedItem).Rect;
                    OnBeforeAddNode(new BeforeAddNodeEventArgs(new RectangleF(rect.Left, rect.Top + rect.Height + 20, rect.Width, rect.Height)));
                }
                else if (SelectedItem is AuthUnitControl_Position)
                {
                    this.NodeType = ExNode.NodeTypeEnum.Position;
                    this.ParentNode = (ExNode)((ExNode)SelectedItem).InLinks[0].Org;
                    this.DefNodeProp.FillColor = this.FillColorPosition;
                    this.DefNodeProp.Shape.Style = this.ShapeStylePosition;

                    RectangleF rect = ((ExNode)SelectedItem).Rect;
                    OnBeforeAddNode(new BeforeAddNodeEventArgs(new RectangleF(rect.Left + rect.Width + 20, rect.Top, rect.Width, rect.Height)));
                }
                ParentAuthControl.Save();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Adds a position 20 below the selected position, with that position as ParentNode.
        /// SetDataOnLink then walks up from it to find the department.
        /// </summary>
        private void On_AddChildPostion(Object sender, System.EventArgs e)
        {
            try
            {
                if (SelectedItem is AuthUnitControl_Position)
                {
                    this.NodeType = ExNode.NodeTypeEnum.Position;
                    this.ParentNode = (ExNode)SelectedItem;
                    this.DefNodeProp.FillColor = this.FillColorPosition;
                    this.DefNodeProp.Shape.Style = this.ShapeStylePosition;

                    RectangleF rect = ((ExNode)SelectedItem).Rect;
                    OnBeforeAddNode(new BeforeAddNodeEventArgs(new RectangleF(rect.Left, rect.Top + rect.Height + 20, rect.Width, rect.Height)));
                    ParentAuthControl.Save();
                }

            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Adds a role 20 below the selected position. OnBeforeAddNode links it to that position,
        /// which writes OFPOST.
        /// </summary>
        private void On_AddRole(Object sender, System.EventArgs e)
        {
            try
            {
                if (SelectedItem is AuthUnitControl_Position)
                {
                    this.NodeType = ExNode.NodeTypeEnum.Role;
                    this.ParentNode = (ExNode)SelectedItem;
                    this.DefNodeProp.FillColor = this.FillColorRole;
                    this.DefNodeProp.Shape.Style = this.ShapeStyleRole;

                    RectangleF rect = ((ExNode)SelectedItem).Rect;
                    OnBeforeAddNode(new BeforeAddNodeEventArgs(new RectangleF(rect.Left, rect.Top + rect.Height + 20, rect.Width, rect.Height)));
                    ParentAuthControl.Save();
                }
                ParentAuthControl.Save();
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Properties opens the style dialog for a node; links get no dialog here.
        /// </summary>
        private void ExAddFlow_Click(Object sender, System.EventArgs e)
        {
            try
            {
                if (SelectedItem is ExNode)
                {
                    dlgNodeStyle dlg = new dlgNodeStyle((ExNode)SelectedItem);
                    dlg.ShowDialog();
                }
                else if (SelectedItem is ExLink)
                {
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Public way to add a link with the same type check and database write as a drawn link,
        /// but without calling Save. Failures return quietly, apart from any warning SetDataOnLink
        /// shows.
        /// </summary>
        public void AddLinkEx(ExLink lk, ExNode org, ExNode dst)
        {
            try
            {
                if (!CheckLink(dst, org, null))
                {
                    return;
                }
                else if (!SetDataOnLink(dst, org))
                {
                    return;
                }
                else
                {
                    base.AddLink(lk, org, dst);
                }
            }
            catch (Exception e)
            {
                MessageEx.WaringMsg(e.Message);
            }
        }

        /// <summary>
        /// These colour and shape pairs are copied into DefNodeProp by the add handlers just before
        /// each new node is built, so changing them affects only nodes added later.
        /// </summary>
        public Lassalle.Flow.ShapeStyle ShapeStyleUnit
        {
            get { return _ShapeStyleUnit; }
            set { _ShapeStyleUnit = value; }
        }

        public Color FillColorUnit
        {
            get { return _FillColorUnit; }
            set { _FillColorUnit = value; }
        }

        public Lassalle.Flow.ShapeStyle ShapeStyleDept
        {
            get { return _ShapeStyleDept; }
            set { _ShapeStyleDept = value; }
        }

        public Color FillColorDept
        {
            get { return _FillColorDept; }
            set { _FillColorDept = value; }
        }

        public Lassalle.Flow.ShapeStyle ShapeStylePosition
        {
            get { return _ShapeStylePosition; }
            set { _ShapeStylePosition = value; }
        }

        public Color FillColorPosition
        {
            get { return _FillColorPosition; }
            set { _FillColorPosition = value; }
        }

        public Lassalle.Flow.ShapeStyle ShapeStyleRole
        {
            get { return _ShapeStyleRole; }
            set { _ShapeStyleRole = value; }
        }

        public Color FillColorRole
        {
            get { return _FillColorRole; }
            set { _FillColorRole = value; }
        }

        /// <summary>
        /// Default appearance per type: units are cyan ellipses, departments pale yellow
        /// trapezoids, positions blue rectangles, and roles pink half ellipses.
        /// </summary>
        private Lassalle.Flow.ShapeStyle _ShapeStyleUnit = Lassalle.Flow.ShapeStyle.Ellipse;
        private Color _FillColorUnit = Color.Cyan;
        private Lassalle.Flow.ShapeStyle _ShapeStyleDept = Lassalle.Flow.ShapeStyle.Trapezoid;
        private Color _FillColorDept = Color.FromArgb(255, 255, 192);
        private Lassalle.Flow.ShapeStyle _ShapeStylePosition = Lassalle.Flow.ShapeStyle.Rect;
        private Color _FillColorPosition = Color.FromArgb(128, 128, 255);
        private Lassalle.Flow.ShapeStyle _ShapeStyleRole = Lassalle.Flow.ShapeStyle.HalfEllipse;
        private Color _FillColorRole = Color.FromArgb(255, 128, 255);

        private bool _Changed = false;
        public bool Changed
        {
            set { _Changed = value; }

            get { return _Changed; }

        }
        /// <summary>
        /// Owner that stores the structure. Every successful add, link and relink calls its Save,
        /// so it must be assigned before anything is added or linked on the canvas.
        /// </summary>
        public AuthStructControl ParentAuthControl = null;
    }
    #endregion 
}
