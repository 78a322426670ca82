/*
 * Draws one top-level unit's organisation subtree as linked diagram nodes and writes node layout
 * back to the database. Choosing an entry in the unit list sends an open message, which clears the
 * diagram and loads units and departments, then positions, then roles. Each loader links its new
 * nodes to parents already on the diagram, so that order must hold. Toolbar tags, key presses and
 * node moves all go through InvokeMessage or the removal helpers, which run SQL through a service
 * call. Nearly every diagram event sets the diagram's Changed flag; Save and the open action clear
 * it, and VerifyClosing reports it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Common.Encoder;
using Cyroto.Auths.Runtime;
using Cyroto.Interfaces;

namespace Cyroto.Security.AuthStruct
{
    public class AuthStructControl : ControlStandard
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton tbtnRole;
        private System.Windows.Forms.RadioButton rbtnPosition;
        private System.Windows.Forms.RadioButton rbtnDept;
        private System.Windows.Forms.RadioButton rbtnUnit;
        private System.Windows.Forms.Panel pnlParent;
        private System.Windows.Forms.TextBox txtParentCode;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The diagram surface. All nodes, links and default node and link properties live here,
        /// and its Changed flag is the control's single record of unsaved edits.
        /// </summary>
        private ExAddFlow ExAddFL;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Lists only the top-level units, as found by LoadDepList. Its selected Code is the prefix
        /// that limits every query in LoadStruct.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox_Dep;

        /// <summary>
        /// The shape and colour properties below pass straight through to the diagram. The loaders
        /// and radio handlers copy them into DefNodeProp before creating nodes of each kind, so
        /// setting them later changes only nodes created afterwards.
        /// </summary>
        public Lassalle.Flow.ShapeStyle ShapeStyleUnit
        {
            get { return ExAddFL.ShapeStyleUnit; }
            set { ExAddFL.ShapeStyleUnit = value; }
        }

        public System.Drawing.Color FillColorUnit
        {
            get { return ExAddFL.FillColorUnit; }
            set { ExAddFL.FillColorUnit = value; }
        }

        public Lassalle.Flow.ShapeStyle ShapeStyleDept
        {
            get { return ExAddFL.ShapeStyleDept; }
            set { ExAddFL.ShapeStyleDept = value; }
        }

        public System.Drawing.Color FillColorDept
        {
            get { return ExAddFL.FillColorDept; }
            set { ExAddFL.FillColorDept = value; }
        }

        public Lassalle.Flow.ShapeStyle ShapeStylePosition
        {
            get { return ExAddFL.ShapeStylePosition; }
            set { ExAddFL.ShapeStylePosition = value; }
        }

        public System.Drawing.Color FillColorPosition
        {
            get { return ExAddFL.FillColorPosition; }
            set { ExAddFL.FillColorPosition = value; }
        }

        public Lassalle.Flow.ShapeStyle ShapeStyleRole
        {
            get { return ExAddFL.ShapeStyleRole; }
            set { ExAddFL.ShapeStyleRole = value; }
        }

        public System.Drawing.Color FillColorRole
        {
            get { return ExAddFL.FillColorRole; }
            set { ExAddFL.FillColorRole = value; }
        }

        /// <summary>
        /// Writes to the default link properties, so links already drawn keep their old style and
        /// only links made later use the new one.
        /// </summary>
        public Lassalle.Flow.LineStyle LineStyle
        {
            get { return ExAddFL.DefLinkProp.Line.Style; }
            set { ExAddFL.DefLinkProp.Line.Style = value; }
        }

        public bool Rigid
        {
            get { return ExAddFL.DefLinkProp.Rigid; }
            set { ExAddFL.DefLinkProp.Rigid = value; }
        }

        /// <summary>
        /// Event wiring has to come before rbtnUnit is checked. Checking it raises
        /// rbtnUnit_CheckedChanged, which was bound in InitializeComponent and sets the diagram to
        /// create Unit nodes by default.
        /// </summary>
        public AuthStructControl()
        {
            InitializeComponent();
            comboBox_Dep.SelectedIndexChanged += new EventHandler(comboBox_Dep_SelectedIndexChanged);

            // Most of the handlers bound below only set Changed. Moving, resizing, restyling or
            // adding links or controls therefore all count as unsaved work for VerifyClosing.
            ExAddFL.UserEvent += new ExAddFlow.UserEventHandler(ExAddFL_UserEvent);
            ExAddFL.AfterAddLink += new Lassalle.Flow.AddFlow.AfterAddLinkEventHandler(ExAddFL_AfterAddLink);
            ExAddFL.ClientSizeChanged += new EventHandler(ExAddFL_ClientSizeChanged);
            ExAddFL.ControlAdded += new ControlEventHandler(ExAddFL_ControlAdded);
            ExAddFL.ControlRemoved +=new ControlEventHandler(ExAddFL_ControlRemoved);
            ExAddFL.ExtentChange += new Lassalle.Flow.AddFlow.ExtentChangeEventHandler(ExAddFL_ExtentChange);
            ExAddFL.FontChanged += new EventHandler(ExAddFL_FontChanged);
            ExAddFL.ForeColorChanged +=new EventHandler(ExAddFL_ForeColorChanged);
            ExAddFL.LocationChanged +=new EventHandler(ExAddFL_LocationChanged);
            ExAddFL.MarginChanged += new EventHandler(ExAddFL_MarginChanged);
            ExAddFL.RegionChanged +=new EventHandler(ExAddFL_RegionChanged);
            ExAddFL.Resize +=new EventHandler(ExAddFL_Resize);
            ExAddFL.RightToLeftChanged +=new EventHandler(ExAddFL_RightToLeftChanged);
            ExAddFL.SizeChanged +=new EventHandler(ExAddFL_SizeChanged);
            ExAddFL.StyleChanged +=new EventHandler(ExAddFL_StyleChanged);
            ExAddFL.SystemColorsChanged += new EventHandler(ExAddFL_SystemColorsChanged);
            // Gives the diagram a reference back to this control.
            ExAddFL.ParentAuthControl = this;

            this.rbtnUnit.Checked = true;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string. For example, a'b becomes a''b.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        private void ExAddFL_SystemColorsChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_StyleChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_SizeChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_RightToLeftChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_Resize(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_RegionChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_MarginChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_LocationChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_ForeColorChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_FontChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_ExtentChange(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_ControlRemoved(object sender, ControlEventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_ControlAdded(object sender, ControlEventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_ClientSizeChanged(object sender, EventArgs e)
        {
            ExAddFL.Changed = true;
        }

        private void ExAddFL_AfterAddLink(object sender, Lassalle.Flow.AfterAddLinkEventArgs e)
        {
            ExAddFL.Changed = true;
        }

        /// <summary>
        /// Removes the selected item only when it is a node; a selected link is left alone here,
        /// unlike the Delete key path.
        /// </summary>
        private void ExAddFL_UserEvent(object sender, UserEventArgs e)
        {
            try
            {
                if (ExAddFL.SelectedItem is Lassalle.Flow.Node)
                {
                    RemoveNode((ExNode)ExAddFL.SelectedItem);
                    ExAddFL.Changed = true;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Reloads the diagram whenever the chosen unit changes. This also runs when LoadDepList
        /// sets the first index.
        /// </summary>
        protected virtual void comboBox_Dep_SelectedIndexChanged(object sender, EventArgs e)
        {
            CyrotoMessage msg = new CyrotoMessage();
            msg.TypeFlag = "@OPEN";
            InvokeMessage(msg);
        }

        #region "权限结构操作"
        /// <summary>
        /// Registers the open and save flags that InvokeMessage handles.
        /// </summary>
        public virtual void ConstructItager()
        {
            this.PublicActions.Add("@OPEN", "打開");
            this.PublicActions.Add("@SAVE", "保存");
        }

        /// <summary>
        /// Each button's Tag equals a TypeFlag handled in InvokeMessage, so the three buttons map
        /// to open, save and refresh.
        /// </summary>
        protected override void LoadTool()
        {
            System.Windows.Forms.ToolStripButton tlb = new ToolStripButton();
            tlb.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tlb.Image = Cyroto.Client.Resources.IcoResource.Forlder;
            tlb.Text = "打开";
            tlb.Tag = "@OPEN";
            tlb.ToolTipText = "打开结构设计";
            this.ToolStrip_Main.Items.Add(tlb);

            tlb = new ToolStripButton();
            tlb.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tlb.Image = Cyroto.Client.Resources.IcoResource.save;
            tlb.Text = "保存";
            tlb.Tag = "@SAVE";
            tlb.ToolTipText = "保存结构设计";
            this.ToolStrip_Main.Items.Add(tlb);

            tlb = new ToolStripButton();
            tlb.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tlb.Image = Cyroto.Client.Resources.IcoResource.refresh;
            tlb.Text = "刷新单位列表";
            tlb.Tag = "@REFRESH";
            tlb.ToolTipText = "刷新单位列表";
            this.ToolStrip_Main.Items.Add(tlb);
        }

        protected override void LoadMenu()
        {
            CopyToolItemToMenu();
        }

        protected override void LoadContextMenu()
        {
            CopyToolItemToContextMenu();
        }

        /// <summary>
        /// Picks the rows whose Code has the smallest length in the table, which are the top-level
        /// units. With codes 01, 0101 and 02, the minimum length is 2, so 01 and 02 are listed.
        /// SQLite names the length function Length and the other databases Len.
        /// </summary>
        protected virtual void LoadDepList()
        {
            this.comboBox_Dep.Items.Clear();
            string lenfuncname = string.Empty;
            if (Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
            { lenfuncname = "Len"; }
            else
            { lenfuncname = "Length"; }
            string sql = "Select ID,CODE,NAME from biz_dep_baseInfo where " + lenfuncname + "(Code)=(select min(" + lenfuncname + "(Code)) from biz_dep_baseInfo)";
            // Each entry keeps ID, Name and Code. LoadStruct later uses the Code as a LIKE prefix.
            DataTable tbl = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            foreach (DataRow dr in tbl.Rows)
            {
                Selection sn = new Selection();
                sn.ID = dr["ID"].ToString();
                sn.Text = dr["Name"].ToString();
                sn.Code = dr["Code"].ToString();
                comboBox_Dep.Items.Add(sn);
            }
            if (comboBox_Dep.Items.Count > 0)
            {
                // Moving from no selection to index 0 raises SelectedIndexChanged, which sends
                // @OPEN and loads the first unit's structure.
                comboBox_Dep.SelectedIndex = 0;
            }
        }

        protected virtual void LoadStruct()
        {
            // The diagram is emptied even when nothing gets loaded, so an empty list or no
            // selection leaves a blank surface.
            ClearAll();
            if(comboBox_Dep.Items.Count ==0)
            {
                // On first use the list is empty. Filling it selects index 0, and the change
                // handler calls LoadStruct again with a unit selected, so the early return does
                // not skip the drawing.
                LoadDepList();
                return;
            }
            if (comboBox_Dep.SelectedIndex == -1)
            {
                return;
            }

            string lenfuncname = string.Empty;
            if (Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
            { lenfuncname = "Len"; }
            else
            { lenfuncname = "Length"; }

            // Ordering by code length and then by code puts shorter, higher-level codes first. The
            // loaders depend on this: they start a new layer when the length grows, and they link
            // each row only to parents that are already on the diagram.
            string sql = "select * from BIZ_DEP_BASEINFO order by " + lenfuncname + "(Code),Code ";
            if (this.comboBox_Dep.SelectedItem != null)
            {
                // The LIKE prefix takes the chosen unit and every code that starts with it, that
                // is, its whole subtree.
                sql = "select * from BIZ_DEP_BASEINFO  where Code like '" + EscapeSql(((Selection)comboBox_Dep.SelectedItem).Code) + "%'" + " order by " + lenfuncname + "(Code),Code ";
            }
            DataTable tbl = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            // With no unit or department rows the load stops after a warning, and positions and
            // roles are not read.
            if (tbl.Rows.Count < 1)
            {
                MessageEx.WaringMsg("错误");
                return;
            }
            LoadData_UnitAndDept(tbl);

            sql = "select * from BIZ_DEP_POSITION ";
            if (this.comboBox_Dep.SelectedItem != null)
            {
                // Positions are limited to those whose ToDep names a department inside the
                // subtree.
                sql = sql + "where ToDep in (select Code from BIZ_DEP_BASEINFO  where Code like '" + EscapeSql(((Selection)comboBox_Dep.SelectedItem).Code) + "%') " + "order by " + lenfuncname + "(POSTCode),POSTCODE";
            }
            DataTable tbl2 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            if (tbl2.Rows.Count < 1)
            {
                // When there are no positions the method returns early, so roles are not loaded
                // either.
                return;
            }
            LoadData_Position(tbl2);

            sql = "select * from SYS_ROLES ";
            if (this.comboBox_Dep.SelectedItem != null)
            {
                // Roles are limited to those whose OfPost names a position found by the previous
                // query. This keeps the three loads limited to the same subtree.
                sql = sql + "where OfPost in (Select Postcode from BIZ_DEP_POSITION where ToDep in (select Code  from BIZ_DEP_BASEINFO  where Code like '" + EscapeSql(((Selection)comboBox_Dep.SelectedItem).Code) + "%'))  order by RoleCode";
            }
            DataTable tbl3 = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;
            if (tbl3.Rows.Count < 1)
            {
                return;
            }
            LoadData_Roles(tbl3);
        }

        public virtual void Save()
        {
            try
            {
                string lastSql;
                // Writes one UPDATE per node to the table the node reports. The node's Guid
                // matches the ID column, so each statement should touch exactly one row. Any other
                // count shows a warning, and the loop goes on to the next node.
                foreach (ExNode node in ExAddFL.Nodes)
                {
                    // The colour is stored as a signed ARGB integer, and the loaders turn it back
                    // with Color.FromArgb. Opaque red, for example, is stored as -65536. The shape
                    // is stored as the enum's integer value.
                    lastSql = "Update " + node.TableName + " Set [Lefts]=" + node.Rect.X + ", [Tops]=" + node.Rect.Y + ", Width=" + node.Rect.Width + ", Height=" + node.Rect.Height + ", NodeStyle=" + Convert.ToInt32(node.Shape.Style) + ", NodeColor=" + node.FillColor.ToArgb() + " where ID='" + EscapeSql(node.Guid) + "'";
                    object myObj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new Object[1] { lastSql });
                    if (((int)myObj != 1))
                    { MessageEx.WaringMsg("修改数据错误"); }
                }
                // The flag is cleared only after every node has been written.
                ExAddFL.Changed = false;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        #endregion

        public override object InvokeMessage(CyrotoMessage Message)
        {
            object obj = null;
            try
            {
                string ID = Message.ID;
                // Upper-casing makes the flag match whatever its case. The result is always null,
                // since obj is never assigned.
                string TypeFlag = Message.TypeFlag.ToUpper();
                switch (TypeFlag)
                {
                    case "@REFRESH":
                        LoadDepList();
                        break;
                    case "@OPEN":
                        LoadStruct();
                        // Loading clears and adds nodes, and both set Changed. Resetting it here
                        // means a freshly opened structure does not count as unsaved.
                        ExAddFL.Changed = false;
                        break;
                    case "@SAVE":
                        Save();
                        break;
                    default:
                        break;
                }
                return obj;
            }
            catch (Exception ex)
            {
                // Any failure in a handler is logged under a fixed code rather than shown to the
                // user.
                Cyroto.Exceptions.BizException.LogBizException("0001", ex.Message);
                return obj;
            }
        }

        /// <summary>
        /// Allows every message without checking it.
        /// </summary>
        public override bool AuthMessage(CyrotoMessage Message)
        {
            return true;
        }

        #region Span组件生成代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBox_Dep = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlParent = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtParentCode = new System.Windows.Forms.TextBox();
            this.tbtnRole = new System.Windows.Forms.RadioButton();
            this.rbtnPosition = new System.Windows.Forms.RadioButton();
            this.rbtnDept = new System.Windows.Forms.RadioButton();
            this.rbtnUnit = new System.Windows.Forms.RadioButton();
            this.ExAddFL = new ExAddFlow();
            this.Panel_Main.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlParent.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.ExAddFL);
            this.Panel_Main.Location = new System.Drawing.Point(0, 71);
            this.Panel_Main.Margin = new System.Windows.Forms.Padding(4);
            this.Panel_Main.Size = new System.Drawing.Size(506, 384);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.comboBox_Dep);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.pnlParent);
            this.panel1.Controls.Add(this.tbtnRole);
            this.panel1.Controls.Add(this.rbtnPosition);
            this.panel1.Controls.Add(this.rbtnDept);
            this.panel1.Controls.Add(this.rbtnUnit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 49);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(506, 22);
            this.panel1.TabIndex = 1;
            // 
            // comboBox_Dep
            // 
            this.comboBox_Dep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_Dep.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Dep.FormattingEnabled = true;
            this.comboBox_Dep.Location = new System.Drawing.Point(398, 0);
            this.comboBox_Dep.Margin = new System.Windows.Forms.Padding(2);
            this.comboBox_Dep.Name = "comboBox_Dep";
            this.comboBox_Dep.Size = new System.Drawing.Size(104, 20);
            this.comboBox_Dep.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(305, 3);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "单位或上级部门";
            // 
            // pnlParent
            // 
            this.pnlParent.Controls.Add(this.label1);
            this.pnlParent.Controls.Add(this.txtParentCode);
            this.pnlParent.Location = new System.Drawing.Point(230, 2);
            this.pnlParent.Margin = new System.Windows.Forms.Padding(2);
            this.pnlParent.Name = "pnlParent";
            this.pnlParent.Size = new System.Drawing.Size(191, 20);
            this.pnlParent.TabIndex = 4;
            this.pnlParent.Visible = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "单位或上级部门";
            this.label1.Visible = false;
            // 
            // txtParentCode
            // 
            this.txtParentCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParentCode.BackColor = System.Drawing.SystemColors.Info;
            this.txtParentCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtParentCode.Location = new System.Drawing.Point(100, 4);
            this.txtParentCode.Margin = new System.Windows.Forms.Padding(2);
            this.txtParentCode.Name = "txtParentCode";
            this.txtParentCode.ReadOnly = true;
            this.txtParentCode.Size = new System.Drawing.Size(89, 14);
            this.txtParentCode.TabIndex = 1;
            this.txtParentCode.Visible = false;
            // 
            // tbtnRole
            // 
            this.tbtnRole.AutoSize = true;
            this.tbtnRole.Location = new System.Drawing.Point(179, 4);
            this.tbtnRole.Margin = new System.Windows.Forms.Padding(2);
            this.tbtnRole.Name = "tbtnRole";
            this.tbtnRole.Size = new System.Drawing.Size(47, 16);
            this.tbtnRole.TabIndex = 3;
            this.tbtnRole.Text = "角色";
            this.tbtnRole.UseVisualStyleBackColor = true;
            this.tbtnRole.CheckedChanged += new System.EventHandler(this.tbtnRole_CheckedChanged);
            // 
            // rbtnPosition
            // 
            this.rbtnPosition.AutoSize = true;
            this.rbtnPosition.Location = new System.Drawing.Point(124, 4);
            this.rbtnPosition.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnPosition.Name = "rbtnPosition";
            this.rbtnPosition.Size = new System.Drawing.Size(47, 16);
            this.rbtnPosition.TabIndex = 2;
            this.rbtnPosition.Text = "岗位";
            this.rbtnPosition.UseVisualStyleBackColor = true;
            this.rbtnPosition.CheckedChanged += new System.EventHandler(this.rbtnPosition_CheckedChanged);
            // 
            // rbtnDept
            // 
            this.rbtnDept.AutoSize = true;
            this.rbtnDept.Location = new System.Drawing.Point(66, 4);
            this.rbtnDept.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnDept.Name = "rbtnDept";
            this.rbtnDept.Size = new System.Drawing.Size(47, 16);
            this.rbtnDept.TabIndex = 1;
            this.rbtnDept.Text = "部门";
            this.rbtnDept.UseVisualStyleBackColor = true;
            this.rbtnDept.CheckedChanged += new System.EventHandler(this.rbtnDept_CheckedChanged);
            // 
            // rbtnUnit
            // 
            this.rbtnUnit.AutoSize = true;
            this.rbtnUnit.Location = new System.Drawing.Point(7, 4);
            this.rbtnUnit.Margin = new System.Windows.Forms.Padding(2);
            this.rbtnUnit.Name = "rbtnUnit";
            this.rbtnUnit.Size = new System.Drawing.Size(47, 16);
            this.rbtnUnit.TabIndex = 0;
            this.rbtnUnit.Text = "单位";
            this.rbtnUnit.UseVisualStyleBackColor = true;
            this.rbtnUnit.CheckedChanged += new System.EventHandler(this.rbtnUnit_CheckedChanged);
            // 
            // ExAddFL
            // 
            this.ExAddFL.AutoScroll = true;
            this.ExAddFL.AutoScrollMinSize = new System.Drawing.Size(650, 509);
            this.ExAddFL.CanLabelEdit = false;
            this.ExAddFL.Changed = false;
            this.ExAddFL.DefLinkProp.DrawColor = System.Drawing.SystemColors.Desktop;
            this.ExAddFL.DefLinkProp.Line = new Lassalle.Flow.Line(Lassalle.Flow.LineStyle.VHV, false, false, false);
            this.ExAddFL.DefLinkProp.Rigid = true;
            this.ExAddFL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExAddFL.FillColorDept = System.Drawing.Color.Empty;
            this.ExAddFL.FillColorPosition = System.Drawing.Color.Empty;
            this.ExAddFL.FillColorRole = System.Drawing.Color.Empty;
            this.ExAddFL.FillColorUnit = System.Drawing.Color.Empty;
            this.ExAddFL.Location = new System.Drawing.Point(0, 0);
            this.ExAddFL.Margin = new System.Windows.Forms.Padding(2);
            this.ExAddFL.Name = "ExAddFL";
            this.ExAddFL.NodeType = ExNode.NodeTypeEnum.None;
            this.ExAddFL.ParentNode = null;
            this.ExAddFL.ShapeStyleDept = Lassalle.Flow.ShapeStyle.Rectangle;
            this.ExAddFL.ShapeStylePosition = Lassalle.Flow.ShapeStyle.Rectangle;
            this.ExAddFL.ShapeStyleRole = Lassalle.Flow.ShapeStyle.Rectangle;
            this.ExAddFL.ShapeStyleUnit = Lassalle.Flow.ShapeStyle.Rectangle;
            this.ExAddFL.Size = new System.Drawing.Size(506, 384);
            this.ExAddFL.TabIndex = 0;
            this.ExAddFL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExAddFL_KeyDown);
            this.ExAddFL.AfterMove += new Lassalle.Flow.AddFlow.AfterMoveEventHandler(this.ExAddFL_AfterMove);
            this.ExAddFL.SelectionChange += new Lassalle.Flow.AddFlow.SelectionChangeEventHandler(this.ExAddFL_SelectionChange);
            // 
            // AuthStructControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "AuthStructControl";
            this.Size = new System.Drawing.Size(506, 455);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlParent.ResumeLayout(false);
            this.pnlParent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region "结构图处理"
        /// <summary>
        /// CheckedChanged fires on both the button being cleared and the one being set. Each
        /// handler acts only for the checked button, so only one set of defaults is applied. Each
        /// sets the node kind and the colour and shape the diagram gives to new nodes.
        /// </summary>
        private void rbtnUnit_CheckedChanged(object sender, EventArgs e)
        {
            if ((rbtnUnit.Checked))
            {
                ExAddFL.NodeType = ExNode.NodeTypeEnum.Unit;
                ExAddFL.DefNodeProp.FillColor = this.FillColorUnit;
                ExAddFL.DefNodeProp.Shape.Style = this.ShapeStyleUnit;
                // The parent panel is shown only for units and departments, which are the kinds
                // that take a parent chosen through ExAddFL_SelectionChange.
                pnlParent.Visible = true;
            }
        }
        private void rbtnDept_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnDept.Checked)
            {
                ExAddFL.NodeType = ExNode.NodeTypeEnum.Dept; 
                ExAddFL.DefNodeProp.FillColor = this.FillColorDept; 
                ExAddFL.DefNodeProp.Shape.Style = this.ShapeStyleDept;
                pnlParent.Visible = true;
            }
        }

        private void rbtnPosition_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnPosition.Checked)
            {
                ExAddFL.NodeType = ExNode.NodeTypeEnum.Position;
                ExAddFL.DefNodeProp.FillColor = this.FillColorPosition;
                ExAddFL.DefNodeProp.Shape.Style = this.ShapeStylePosition;
                pnlParent.Visible = false;
            }
        }

        private void tbtnRole_CheckedChanged(object sender, EventArgs e)
        {
            if (tbtnRole.Checked)
            {
                ExAddFL.NodeType = ExNode.NodeTypeEnum.Role;
                ExAddFL.DefNodeProp.FillColor = this.FillColorRole;
                ExAddFL.DefNodeProp.Shape.Style = this.ShapeStyleRole;
                pnlParent.Visible = false;
            }
        }

        private void ExAddFL_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Key value 13 is Enter, which does nothing here. Key value 46 is Delete, which
                // removes the selected node or link after confirmation.
                switch (e.KeyValue)
                {
                    case 13:
                        break;
                    case 46:
                        if (ExAddFL.SelectedItem is Lassalle.Flow.Node)
                        {
                            RemoveNode((ExNode)ExAddFL.SelectedItem);
                            ExAddFL.Changed = true;
                        }
                        // This checks the selection again after a node removal. When the first
                        // branch ran, it acts on whatever the diagram now reports as selected.
                        if (ExAddFL.SelectedItem is Lassalle.Flow.Link)
                        {
                            RemoveLink((ExLink)ExAddFL.SelectedItem);
                            ExAddFL.Changed = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Cuts the database reference that the link stands for and then removes the link. A link
        /// into a department is never removed, because a department's parent comes from its code
        /// prefix and not from a stored column.
        /// </summary>
        private void RemoveLink(ExLink link)
        {
            try
            {
                ExNode node = (ExNode)link.Dst;
                if (node.NodeType == ExNode.NodeTypeEnum.Dept)
                {
                    return;
                }
                else
                {

                    if (MessageEx.AskMsg("确认要删除吗？") == DialogResult.OK)
                    {
                        string sql = "";
                        if (node.NodeType == ExNode.NodeTypeEnum.Position)
                        {
                            // Detaching a position empties its ToDep, and detaching a role empties
                            // its OFPOST; the rows themselves stay.
                            sql = "Update " + node.TableName + " Set ToDep=''  where ID='" + EscapeSql(node.Guid) + "'";
                        }
                        else if (node.NodeType == ExNode.NodeTypeEnum.Role)
                        {
                            sql = "Update " + node.TableName + " Set OFPOST=''  where ID='" + EscapeSql(node.Guid) + "'";
                        }

                        object myObj = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new Object[1] { sql });
                        // The link is removed from the diagram only when exactly one row was
                        // updated. Otherwise the diagram keeps showing the old relation.
                        if ((int)myObj != 1)
                        {
                            MessageEx.WaringMsg("删除数据错误");
                        }
                        else
                        {
                            link.Remove();
                            ExAddFL.Changed = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Deletes a node's records and everything that depends on them, and then removes the node
        /// and its diagram subtree. Permissions tied to the node's code are deleted after the SQL
        /// succeeds.
        /// </summary>
        private void RemoveNode(ExNode node)
        {
            try
            {
                if (MessageEx.AskMsg("确认要删除吗？") == DialogResult.OK)
                {
                    string sql = "";
                    AuthUnitStruct auth =new AuthUnitStruct();
                    auth.AuthActor = node.Code;
                    switch (node.NodeType)
                    {
                        case ExNode.NodeTypeEnum.Unit:
                        case ExNode.NodeTypeEnum.Dept:
                            {
                                // The statements run children first: users of the roles, then the
                                // roles of the positions, then the positions of the departments,
                                // then the people in those departments, and last the departments.
                                // The LIKE prefix reaches every code under the node, so deleting
                                // unit 01 also removes 0101 and all that hangs from it.
                                sql = "Delete from SYS_USERS where UserRole in (Select RoleCode from SYS_ROLES where OfPost in     (Select PostCode from BIZ_DEP_POSITION where ToDep in         (Select Code from BIZ_DEP_BASEINFO where Code like '" + EscapeSql(node.Code) + "%')     ) ) ;";
                                sql = sql + "\r\n Delete from SYS_ROLES where OfPost in     (Select PostCode from BIZ_DEP_POSITION where ToDep in         (Select Code from BIZ_DEP_BASEINFO where Code like '" + EscapeSql(node.Code) + "%')     ) ;";
                                sql = sql + "\r\n Delete from BIZ_DEP_POSITION where ToDep in         (Select Code from BIZ_DEP_BASEINFO where Code like '" + EscapeSql(node.Code) + "%') ;";
                                sql = sql + "\r\n Delete from BIZ_PSN_BASEINFO where OFDEP in         (Select Code from BIZ_DEP_BASEINFO where Code like '" + EscapeSql(node.Code) + "%') ;";
                                sql = sql + "\r\n Delete from BIZ_DEP_BASEINFO where Code like '" + EscapeSql(node.Code) + "%' ;";
                                auth.ActorTypeFlag = "@DEP";
                                break;
                            }
                        case ExNode.NodeTypeEnum.Position:
                            {
                                // Users, roles and positions are all matched by prefix, so
                                // sub-positions that start with the code are deleted together
                                // with their own roles and users.
                                sql = "Delete from SYS_USERS where UserRole in (Select RoleCode from SYS_ROLES where OfPost like '" + EscapeSql(node.Code) + "%') ;";
                                sql = sql + "\r\n Delete from SYS_ROLES where OfPost like '" + EscapeSql(node.Code) + "%' ;";
                                sql = sql + "\r\n Delete from BIZ_DEP_POSITION where PostCode like '" + EscapeSql(node.Code) + "%' ;";
                                auth.ActorTypeFlag = "@POSITION";
                                break;
                            }
                        case ExNode.NodeTypeEnum.Role:
                            {
                                sql = "Delete from SYS_USERS where UserRole = '" + EscapeSql(node.Code) + "' ;";
                                sql = sql + "\r\n Delete from SYS_ROLES where RoleCode = '" + EscapeSql(node.Code) + "' ;";
                                auth.ActorTypeFlag = "@ROLE";
                                break;
                            }
                    }
                    // If the node kind matches no case, sql stays empty. No records or permissions
                    // are touched, and the node is still taken off the diagram.
                    if (!string.IsNullOrEmpty(sql))
                    {
                        // When the batch fails, the node stays on the diagram and its permissions
                        // are kept.
                        if (false == SQL.ExecSql(sql))
                            return;
                        AuthCommonRuntime.DeleteAuth(auth);
                    }
                    DeleteNode(node);
                    ExAddFL.Changed = true;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Removes a node after first removing, depth first, every node its out-links lead to. This
        /// clears the whole visual branch below a deleted unit, department or position. The loop
        /// ends only if removing a child also takes its link out of this node's OutLinks.
        /// </summary>
        private void DeleteNode(ExNode node)
        {
            try
            {
                while (node.OutLinks.Count > 0)
                {
                    Lassalle.Flow.Link link = node.OutLinks[0];
                    ExNode node1 = (ExNode)link.Dst;
                    DeleteNode(node1);
                }
                node.Remove();
                ExAddFL.Changed = true;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Selecting a unit or department makes it the diagram's ParentNode and shows its code.
        /// Selecting a position or role leaves the previous parent in place.
        /// </summary>
        private void ExAddFL_SelectionChange(object sender, Lassalle.Flow.SelectionChangeArgs e)
        {
            try
            {
                if ((e.Item is AuthUnitControl_Dept) || (e.Item is AuthUnitControl_Unit))
                {
                    txtParentCode.Text = ((ExNode)e.Item).Code;
                    ExAddFL.ParentNode = (ExNode)e.Item;
                }
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Lays out units and departments in rows by code length; rows are expected in order of
        /// code length. Each time the length grows, Lefts goes back to 10 and Tops drops by the
        /// default Height plus stepX. With defaults, the first row sits at Tops 10 and the second
        /// at 10 + 83 + 60 = 153. Within a row, Lefts grows by Width + stepY: 10, 113, 216.
        /// </summary>
        public void LoadData_UnitAndDept(DataTable tbl)
        {
            try
            {
                int lastCodeLen = 0;
                int deptLayer = 0;
                int Lefts = 10;
                int Tops = 10;
                // The diagram's default colour and shape are changed for each node kind and put
                // back at the end.
                System.Drawing.Color oldColor = ExAddFL.DefNodeProp.FillColor;
                Lassalle.Flow.ShapeStyle oldsharpStyle = ExAddFL.DefNodeProp.Shape.Style;
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    int Width = 83;
                    int Height = 83;
                    int stepX = 60;
                    int stepY = 20;
                    DataRow row = tbl.Rows[i];

                    if (row["Code"].ToString().Length > lastCodeLen)
                    {
                        if (lastCodeLen != 0)
                        {
                            Lefts = 10;
                            Tops = Tops + Height + stepX;
                        }
                        deptLayer++;
                        lastCodeLen = row["Code"].ToString().Length;
                    }

                    // A stored position or size above zero replaces the computed one. It also
                    // moves the point where the following computed nodes are placed, because Lefts
                    // and Tops carry over to the next row.
                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Lefts"]))) && (Convert.ToInt32(row["Lefts"]) > 0))
                    {
                        Lefts = Convert.ToInt32(row["Lefts"]);
                    }

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Tops"]))) && (Convert.ToInt32(row["Tops"]) > 0))
                    {
                        Tops = Convert.ToInt32(row["Tops"]);
                    }

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Width"]))) && (Convert.ToInt32(row["Width"]) > 0))
                    {
                        Width = Convert.ToInt32(row["Width"]);
                    }

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Height"]))) && (Convert.ToInt32(row["Height"]) > 0))
                    {
                        Height = Convert.ToInt32(row["Height"]);
                    }

                    // Only the first layer, with the shortest codes, becomes Unit nodes. Every
                    // longer code becomes a Dept node.
                    if (deptLayer == 1)
                    {
                        ExAddFL.DefNodeProp.FillColor = this.FillColorUnit;
                        ExAddFL.DefNodeProp.Shape.Style = this.ShapeStyleUnit;
                        AuthUnitControl_Unit node1 = new AuthUnitControl_Unit(Lefts, Tops, Width, Height, ExAddFL.DefNodeProp);
                        node1.Guid = Convert.ToString(row["ID"]);
                        node1.Code = Convert.ToString(row["Code"]);
                        node1.Name = Convert.ToString(row["Name"]);
                        node1.Text = node1.Name;
                        node1.NodeType = ExNode.NodeTypeEnum.Unit;
                        ExAddFL.Nodes.Add(node1);
                        // The stored colour and shape are applied after the node is added, and
                        // they override the defaults it was created with.
                        if (row["NodeColor"] != System.DBNull.Value)
                            node1.FillColor = System.Drawing.Color.FromArgb(Convert.ToInt32(row["NodeColor"]));
                        if (row["NodeStyle"] != System.DBNull.Value)
                            node1.Shape.Style = (Lassalle.Flow.ShapeStyle)row["NodeStyle"];
                    }
                    else
                    {
                        ExAddFL.DefNodeProp.FillColor = this.FillColorDept;
                        ExAddFL.DefNodeProp.Shape.Style = this.ShapeStyleDept;
                        AuthUnitControl_Dept node1 = new AuthUnitControl_Dept(Lefts, Tops, Width, Height, ExAddFL.DefNodeProp);
                        node1.Guid = Convert.ToString(row["ID"]);
                        node1.Code = Convert.ToString(row["Code"]);
                        node1.Name = Convert.ToString(row["Name"]);
                        node1.Text = node1.Name;
                        node1.NodeType = ExNode.NodeTypeEnum.Dept;
                        ExAddFL.Nodes.Add(node1);
                        if (row["NodeColor"] != System.DBNull.Value)
                            node1.FillColor = System.Drawing.Color.FromArgb(Convert.ToInt32(row["NodeColor"]));
                        if (row["NodeStyle"] != System.DBNull.Value)
                            node1.Shape.Style = (Lassalle.Flow.ShapeStyle)row["NodeStyle"];

                        // The parent is the first node on the diagram whose Code equals the code
                        // GetUpCode returns. A parent that is not loaded yet, or is missing,
                        // leaves the department without a link.
                        string upCode = Client.BizCommon.GetUpCode(node1.TableName, "Code", node1.Code);
                        foreach (ExNode node in ExAddFL.Nodes)
                        {
                            if (node.Code == upCode)
                            {
                                ExLink link = new ExLink(ExAddFL.DefLinkProp);
                                ExAddFL.AddLink(link, node, node1);
                                break;
                            }
                        }
                    }
                    Lefts = Lefts + Width + stepY;
                }
                ExAddFL.DefNodeProp.Shape.Style = oldsharpStyle;
                ExAddFL.DefNodeProp.FillColor = oldColor;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Uses the same layered layout as units and departments, keyed on PostCode length. It
        /// starts lower, at Tops 800, with a wider horizontal step of 40. With defaults, the second
        /// layer sits at 800 + 83 + 60 = 943.
        /// </summary>
        public void LoadData_Position(DataTable tbl)
        {
            try
            {
                int lastCodeLen = 0;
                int posLayer = 0;
                int Lefts = 10;
                int Tops = 800;
                System.Drawing.Color oldColor = ExAddFL.DefNodeProp.FillColor;
                Lassalle.Flow.ShapeStyle oldsharpStyle = ExAddFL.DefNodeProp.Shape.Style;
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    AuthUnitControl_Position node1;
                    int Width = 83;
                    int Height = 83;
                    int stepX = 60;
                    int stepY = 40;
                    DataRow row = tbl.Rows[i];

                    if (row["PostCode"].ToString().Length > lastCodeLen)
                    {
                        if (lastCodeLen != 0)
                        {
                            Lefts = 10;
                            Tops = Tops + Height + stepX;
                        }
                        posLayer++;
                        lastCodeLen = row["PostCode"].ToString().Length;
                    }

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Lefts"]))) && (Convert.ToInt32(row["Lefts"]) > 0))
                    {
                        Lefts = Convert.ToInt32(row["Lefts"]);
                    }

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Tops"]))) && (Convert.ToInt32(row["Tops"]) > 0))
                    {
                        Tops = Convert.ToInt32(row["Tops"]);
                    }

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Width"]))) && (Convert.ToInt32(row["Width"]) > 0))
                    {
                        Width = Convert.ToInt32(row["Width"]);
                    }
                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Height"]))) && (Convert.ToInt32(row["Height"]) > 0))
                    {
                        Height = Convert.ToInt32(row["Height"]);
                    }

                    if (posLayer == 1)
                    {
                        ExAddFL.DefNodeProp.FillColor = this.FillColorPosition;
                        ExAddFL.DefNodeProp.Shape.Style = this.ShapeStylePosition;
                        node1 = new AuthUnitControl_Position(Lefts, Tops, Width, Height, ExAddFL.DefNodeProp);
                        node1.Guid = Convert.ToString(row["ID"]);
                        node1.Code = Convert.ToString(row["POSTCODE"]);
                        node1.Name = Convert.ToString(row["Name"]);
                        if (row["IsLeader"] == System.DBNull.Value)
                            node1.ISLeader = false;
                        else
                            node1.ISLeader = Convert.ToBoolean(row["IsLeader"]);
                        node1.Text = node1.Name;
                        node1.NodeType = ExNode.NodeTypeEnum.Position;
                        ExAddFL.Nodes.Add(node1);
                        if (row["NodeColor"] != System.DBNull.Value)
                            node1.FillColor = System.Drawing.Color.FromArgb(Convert.ToInt32(row["NodeColor"]));
                        if (row["NodeStyle"] != System.DBNull.Value)
                            node1.Shape.Style = (Lassalle.Flow.ShapeStyle)row["NodeStyle"];
                        // A first-layer position links to the Dept or Unit node whose Code equals
                        // TODEP.
                        string upCode = Convert.ToString(row["TODEP"]);
                        foreach (ExNode node in ExAddFL.Nodes)
                        {
                            if ((node is AuthUnitControl_Dept) == false && (node is AuthUnitControl_Unit) == false)
                            {
                                continue;
                            }
                            if (node.Code == upCode)
                            {
                                ExLink link = new ExLink(ExAddFL.DefLinkProp);
                                ExAddFL.AddLink(link, node, node1);
                                break;
                            }
                        }
                    }
                    else
                    {
                        ExAddFL.DefNodeProp.FillColor = this.FillColorPosition;
                        ExAddFL.DefNodeProp.Shape.Style = this.ShapeStylePosition;
                        node1 = new AuthUnitControl_Position(Lefts, Tops, Width, Height, ExAddFL.DefNodeProp);
                        node1.Guid = Convert.ToString(row["ID"]);
                        node1.Code = Convert.ToString(row["POSTCODE"]);
                        node1.Name = Convert.ToString(row["Name"]);
                        if (row["IsLeader"] == System.DBNull.Value)
                            node1.ISLeader = false;
                        else
                            node1.ISLeader = Convert.ToBoolean(row["IsLeader"]);
                        node1.Text = node1.Name;
                        node1.NodeType = ExNode.NodeTypeEnum.Position;
                        ExAddFL.Nodes.Add(node1);
                        if (row["NodeColor"] != System.DBNull.Value)
                            node1.FillColor = System.Drawing.Color.FromArgb(Convert.ToInt32(row["NodeColor"]));
                        if (row["NodeStyle"] != System.DBNull.Value)
                            node1.Shape.Style = (Lassalle.Flow.ShapeStyle)row["NodeStyle"];
                        // A deeper position links to the position whose code GetUpCode returns
                        // from POSTCODE. Unit and department nodes are skipped in the search.
                        string upCode = Client.BizCommon.GetUpCode(node1.TableName, "POSTCODE", node1.Code);
                        foreach (ExNode node in ExAddFL.Nodes)
                        {
                            if ((node is AuthUnitControl_Position) == false)
                            {
                                continue;
                            }
                            if (node.Code == upCode)
                            {
                                ExLink link = new ExLink(ExAddFL.DefLinkProp);
                                ExAddFL.AddLink(link, node, node1);
                                break;
                            }
                        }
                    }
                    Lefts = Lefts + Width + stepY;
                }
                ExAddFL.DefNodeProp.Shape.Style = oldsharpStyle;
                ExAddFL.DefNodeProp.FillColor = oldColor;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Places all roles in one row starting at Tops 900, with no layering. Lefts grows by Width
        /// + 20 for each role unless a role has a stored position.
        /// </summary>
        public void LoadData_Roles(DataTable tbl)
        {
            try
            {
                int Lefts = 10;
                int Tops = 900;
                System.Drawing.Color oldColor = ExAddFL.DefNodeProp.FillColor;
                Lassalle.Flow.ShapeStyle oldsharpStyle = ExAddFL.DefNodeProp.Shape.Style;
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    AuthUnitControl_Role node1;
                    int Width = 83;
                    int Height = 83;
                    int stepY = 20;
                    DataRow row = tbl.Rows[i];

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Lefts"]))) && (Convert.ToInt32(row["Lefts"]) > 0))
                    {
                        Lefts = Convert.ToInt32(row["Lefts"]);
                    }

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Tops"]))) && (Convert.ToInt32(row["Tops"]) > 0))
                    {
                        Tops = Convert.ToInt32(row["Tops"]);
                    }

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Width"]))) && (Convert.ToInt32(row["Width"]) > 0))
                    {
                        Width = Convert.ToInt32(row["Width"]);
                    }

                    if ((!string.IsNullOrEmpty(Convert.ToString(row["Height"]))) && (Convert.ToInt32(row["Height"]) > 0))
                    {
                        Height = Convert.ToInt32(row["Height"]);
                    }
                    ExAddFL.DefNodeProp.FillColor = this.FillColorRole;
                    ExAddFL.DefNodeProp.Shape.Style = this.ShapeStyleRole;
                    node1 = new AuthUnitControl_Role(Lefts, Tops, Width, Height, ExAddFL.DefNodeProp);
                    node1.Guid = Convert.ToString(row["ID"]);
                    node1.Code = Convert.ToString(row["ROLECODE"]);
                    node1.Name = Convert.ToString(row["ROLENAME"]);
                    node1.RoleType = Convert.ToString(row["RoleType"]);
                    node1.Text = node1.Name;
                    node1.NodeType = ExNode.NodeTypeEnum.Role;
                    ExAddFL.Nodes.Add(node1);

                    if (row["NodeColor"] != System.DBNull.Value)
                        node1.FillColor = System.Drawing.Color.FromArgb(Convert.ToInt32(row["NodeColor"]));

                    if (row["NodeStyle"] != System.DBNull.Value)
                        node1.Shape.Style = (Lassalle.Flow.ShapeStyle)row["NodeStyle"];

                    // Each role is linked from the position whose Code equals its OFPOST. If no
                    // such position is on the diagram, the role stays unlinked.
                    string upCode = Convert.ToString(row["OFPOST"]);
                    foreach (ExNode node in ExAddFL.Nodes)
                    {
                        if ((node is AuthUnitControl_Position) == false)
                        {
                            continue;
                        }
                        if (node.Code == upCode)
                        {
                            ExLink link = new ExLink(ExAddFL.DefLinkProp);
                            ExAddFL.AddLink(link, node, node1);
                            break;
                        }
                    }
                    Lefts = Lefts + Width + stepY;
                }
                ExAddFL.DefNodeProp.Shape.Style = oldsharpStyle;
                ExAddFL.DefNodeProp.FillColor = oldColor;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        /// <summary>
        /// Both clear methods set Changed, which is why the open action resets the flag after
        /// loading.
        /// </summary>
        public void ClearNodes()
        {
            try
            {
                ExAddFL.Nodes.Clear();
                ExAddFL.Changed = true;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        public void ClearAll()
        {
            try
            {
                // Clears Items as well as Nodes, so ClearAll is the one LoadStruct uses to start
                // from an empty surface.
                ExAddFL.Items.Clear();
                ExAddFL.Nodes.Clear();
                ExAddFL.Changed = true;
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }

        private void ExAddFL_AfterMove(object sender, EventArgs e)
        {
            try
            {
                CyrotoMessage msg = new CyrotoMessage();
                msg.TypeFlag ="@SAVE";
                InvokeMessage(msg);
            }
            catch (Exception ex)
            {
                MessageEx.WaringMsg(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Returns false when Changed is set, which reports that the control has unsaved edits.
        /// </summary>
        public override bool VerifyClosing()
        {
            return !ExAddFL.Changed;
        }
    }
}
