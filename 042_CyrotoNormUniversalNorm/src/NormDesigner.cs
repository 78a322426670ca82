/*
 * Builds an indicator designer with a palette of field types on the left, a tree of indicator
 * types and tables in the middle and a property panel at the bottom. Every tree node carries a
 * Selection in its Tag, and the node's TypeFlag (@TOPNODE, @NORMTYPE, @NORMTABLE or @NORMCOLUMN)
 * decides which actions are allowed. Toolbar buttons and menu items are tagged @ADDNORMTYPE or
 * @ADDNORMTABLE, the same flags that SetToolEnable toggles and InvokeMessage sends to AddNormType
 * or AddNormTable. Dropping a palette item on a table or column node passes its DISPTYPE to
 * AddNormColumn, which opens the column dialog. New types and tables are inserted through a
 * zero-row DataSet and UpdateRows100, and then the selected node is refreshed with the new ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress.NavBar;
using IS.VELVETO.WinUI.DataExpress.Common;

using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Interfaces;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 综合指标设计界面
    /// </summary>
    public class NormDesigner : Cyroto.Bases.ControlStandard
    {
        protected System.Windows.Forms.Panel Panel_RighProperty;
        protected System.Windows.Forms.Panel Panel_MiddleDesigner;
        protected System.Windows.Forms.TreeView TreeView_Norm;
        protected System.Windows.Forms.Panel Panel_LeftNormType;
        /// <summary>
        /// Created in LoadUI rather than InitializeComponent; the drop handler reads the dragged
        /// item from its DragingLink, so it must exist before any drag.
        /// </summary>
        protected NavBarControl NavBar_MainNorm;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public NormDesigner()
        {
        }
        #endregion

        #region 绘制界面


        /// <summary>
        /// 绘制界面
        /// </summary>
        protected override void LoadUI()
        {
            // Must run first, because the panels and the tree used below are null until
            // InitializeComponent creates them.
            this.InitializeComponent();
            this.AddDockControl(this.Panel_LeftNormType, "指标类型", DockStyle.Left, Cyroto.Client.Resources.IcoResource.Tools);
            this.AddDockControl(this.Panel_RighProperty, "指标属性", DockStyle.Bottom, Cyroto.Client.Resources.IcoResource.Tools);
            this.AddDockControl(this.Panel_MiddleDesigner, "", DockStyle.Fill);
            // WinForms docks controls in reverse z-order, so bringing the Fill panel to the front
            // lays it out last and it takes the space the left and bottom panels leave.
            this.Panel_MiddleDesigner.BringToFront();

            this.NavBar_MainNorm = new IS.VELVETO.WinUI.DataExpress.NavBar.NavBarControl();
            this.NavBar_MainNorm.Dock = System.Windows.Forms.DockStyle.Fill;

            this.Panel_LeftNormType.Controls.Add(this.NavBar_MainNorm);

            // Needs NavBar_MainNorm created and added above, since it adds groups and styles
            // straight to that control.
            this.LoadNormModel();

            //拖拉功能
            this.TreeView_Norm.AllowDrop = true;
            // DragDrop fires only if DragEnter sets an effect other than None, so both handlers
            // are needed for palette drops to reach the tree.
            this.TreeView_Norm.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeView_Norm_DragEnter);
            this.TreeView_Norm.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_Norm_DragDrop);

            //加载指标树
            BizUIS NormUI = new BizUIS();
            // The tree name NORMTREE is also the key ModifyNode uses to rename the top node in
            // SYS_TREES.
            NormUI.LoadTrees(this.TreeView_Norm, "NORMTREE");
            // Keeps the selected node highlighted while focus is on the toolbar or menu, so the
            // user can see which node an add applies to.
            this.TreeView_Norm.HideSelection = false;

            // In-place renaming; the finished edit goes through AfterLabelEdit to ModifyNode,
            // which saves it.
            this.TreeView_Norm.LabelEdit = true;

            this.TreeView_Norm.AfterSelect += new TreeViewEventHandler(TreeView_Norm_AfterSelect);
            this.TreeView_Norm.AfterLabelEdit += new NodeLabelEditEventHandler(TreeView_Norm_AfterLabelEdit);
            this.TreeView_Norm.BeforeLabelEdit += new NodeLabelEditEventHandler(TreeView_Norm_BeforeLabelEdit);
        }

        void TreeView_Norm_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
        }

        void TreeView_Norm_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Nothing here sets e.CancelEdit, so the typed label stays on the node whatever the
            // database save returns. A null label means the text was left unchanged.
            if (e.Label == null) return;
            this.ModifyNode(e);
        }

        void TreeView_Norm_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Re-evaluates the add actions for the newly selected node.
            this.SetToolEnable(e.Node);
        }

        /// <summary>
        /// 设置按钮的禁用启用状态
        /// </summary>
        /// <param name="Node"></param>
        protected virtual void SetToolEnable(TreeNode Node)
        {
            // An empty or untagged node leaves the enable state as it was.
            if (Node == null || Node.Tag == null) return;

            Selection Select = Node.Tag as Selection;

            // A top node allows only new types, a type node allows both nested types and tables,
            // and a table node allows neither; @NORMCOLUMN or any other flag leaves the state
            // unchanged.
            if (Select.TypeFlag == "@TOPNODE")
            {
                this.SetToolItemEnable("@ADDNORMTYPE", true, true);
                this.SetToolItemEnable("@ADDNORMTABLE", false, false);
            }
            if (Select.TypeFlag == "@NORMTYPE")
            {
                this.SetToolItemEnable("@ADDNORMTYPE", true, true);
                this.SetToolItemEnable("@ADDNORMTABLE", true, true);
            }
            if (Select.TypeFlag == "@NORMTABLE")
            {
                this.SetToolItemEnable("@ADDNORMTYPE", false, false);
                this.SetToolItemEnable("@ADDNORMTABLE", false, false);
            }
        }

        /// <summary>
        /// 加载工具栏
        /// </summary>
        protected override void LoadTool()
        {
            ToolStripButton Button = new ToolStripButton();
            Button.Text = "添加指标类型(&A)";
            Button.ToolTipText = "添加指标类型";
            // This Tag string is the flag that SetToolEnable and InvokeMessage match on, so it
            // must stay equal to the menu item's Tag.
            Button.Tag = "@ADDNORMTYPE";
            this.ToolStrip_Main.Items.Add(Button);

            Button = new ToolStripButton();
            Button.Text = "添加指标集(&A)";
            Button.ToolTipText = "添加指标集";
            Button.Tag = "@ADDNORMTABLE";
            this.ToolStrip_Main.Items.Add(Button);
        }

        /// <summary>
        /// 加载上下文菜单
        /// </summary>
        protected override void LoadContextMenu()
        {
            this.CopyToolItemToContextMenu();
            // Attaching the shared context menu to the tree makes it appear when a node is
            // right-clicked.
            this.TreeView_Norm.ContextMenuStrip = this.ContextMenuStrip_Main;
        }

        /// <summary>
        /// 绘制菜单
        /// </summary>
        protected override void LoadMenu()
        {
            ToolStripMenuItem Menu = new ToolStripMenuItem();
            Menu.Text = "编辑(&E)";
            Menu.ToolTipText = "编辑指标";
            Menu.ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Alt;
            this.MenuStrip_Main.Items.Add(Menu);

            ToolStripMenuItem SubMenu = new ToolStripMenuItem();
            SubMenu.Text = "添加指标类型(&A)";
            SubMenu.ToolTipText = "添加指标类型";
            // Ctrl+T adds a type and Ctrl+N adds a table, each item tagged with the same flag as
            // its toolbar button.
            SubMenu.ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control;
            SubMenu.Tag = "@ADDNORMTYPE";
            Menu.DropDownItems.Add(SubMenu);

            SubMenu = new ToolStripMenuItem();
            SubMenu.Text = "添加指标集(&A)";
            SubMenu.ToolTipText = "添加指标集";
            SubMenu.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
            SubMenu.Tag = "@ADDNORMTABLE";
            Menu.DropDownItems.Add(SubMenu);
        }

        #region 拖拉事件


        /// <summary>
        /// 指标树的拖动操作
        /// </summary>
        /// <param name="sender">事件的来源</param>
        /// <param name="e">事件的参数</param>
        private void TreeView_Norm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            //转换为当前treeView 的坐标
            System.Drawing.Point IntelligencePoint = this.TreeView_Norm.PointToClient(new System.Drawing.Point(e.X, e.Y));
            //得到当前鼠标所在的节点
            TreeNode CurrentTreeNode = this.TreeView_Norm.GetNodeAt(IntelligencePoint);

            //所在节点为空
            if (CurrentTreeNode == null)
            {
                // A drop on empty tree space does nothing.
                return;
            }
            Selection BelongSelection = CurrentTreeNode.Tag as Selection;//所在的节点

            //被拖进来的节点
            Selection DragedSelection = ((NavBarItem)this.NavBar_MainNorm.DragingLink.Item).Tag as Selection;

            // Only table and column nodes accept field types; drops on the top node or on type
            // nodes are ignored.
            if (BelongSelection.TypeFlag == "@NORMTABLE" || BelongSelection.TypeFlag == "@NORMCOLUMN")
            {
                // For example, dropping an item whose row has DISPTYPE X onto a table node calls
                // AddNormColumn with that node and X.
                this.AddNormColumn(CurrentTreeNode, DragedSelection.Value1);
            }
        }

        /// <summary>
        /// 指标树的拖动操作
        /// </summary>
        /// <param name="sender">事件的来源</param>
        /// <param name="e">事件的参数</param>
        private void TreeView_Norm_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Any incoming data gets the Copy effect without checking its format, so DragDrop
            // always fires and does the filtering itself.
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        #endregion

        /// <summary>
        /// 加载综合指标模型
        /// </summary>
        private void LoadNormModel()
        {
            //加载数据
            string SQL = "select * from SYS_COLTYPES ORDER BY DISPORDER";
            // Sorting by DISPORDER means each group appears at the position of the first row of
            // its abstract type.
            DataTable Table = DACClient.GetDataTable(SQL);
            // Holds the ABSTRACTTYPE values that already have a group, so each abstract type
            // becomes exactly one group.
            List<String> YetLoadTypes = new List<String>();

            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow Row = Table.Rows[i];
                string TypeID = Row["ID"].ToString();
                string Value = Row["COLTYPE"].ToString();
                string Value1 = Row["DISPTYPE"].ToString();
                string Text = Row["DESCRIPTION"].ToString();
                string Value2 = Row["ABSTRACTTYPE"].ToString();
                string Value3 = Row["ABSDESC"].ToString();
                string Value4 = Row["DEMOS"].ToString();

                // For example, rows with ABSTRACTTYPE A, A, B create group A on the first row
                // (listing both A rows as items), skip the second row, and create group B on the
                // third.
                if (YetLoadTypes.Contains(Value2)) continue;
                YetLoadTypes.Add(Value2);

                // The group's Selection copies the first row of its abstract type, and the caption
                // comes from ABSDESC.
                Selection TypeSelection = new Selection();
                TypeSelection.ID = TypeID;
                TypeSelection.Text = Text;
                TypeSelection.Description = Text;
                TypeSelection.Value = Value;
                TypeSelection.Value1 = Value1;
                TypeSelection.Value2 = Value2;
                TypeSelection.Value3 = Value3;
                TypeSelection.Value4 = Value4;


                NavBarGroup Group = new NavBarGroup();
                Group.Tag = TypeSelection;
                Group.Name = TypeID;
                Group.Caption = Value3;
                Group.GroupStyle = NavBarGroupStyle.LargeIconsText;

                // The same palette colours are set on every pass, so the result equals setting
                // them once.
                NavBar_MainNorm.ViewStylesInfo.Background.BackColor = System.Drawing.Color.FromArgb(0, 0, 64);
                NavBar_MainNorm.ViewStylesInfo.Background.BackColor2 = System.Drawing.Color.FromArgb(128, 128, 255);

                NavBar_MainNorm.ViewStylesInfo.GroupBackground.BackColor = System.Drawing.Color.LightBlue;
                NavBar_MainNorm.ViewStylesInfo.GroupBackground.BackColor2 = System.Drawing.Color.White;

                NavBar_MainNorm.Groups.Add(Group);
                // Takes every row of this abstract type, including the one that created the group,
                // so the group lists all of its field types.
                DataRow[] NormColumns = Table.Select("ABSTRACTTYPE = '" + Value2 + "'");
                for (int j = 0; j < NormColumns.Length; j++)
                {
                    // Reuses the outer locals; Value2 gets back the same value, because the filter
                    // matched on it.
                    Row = NormColumns[j];

                    TypeID = Row["ID"].ToString();
                    Value = Row["COLTYPE"].ToString();
                    Value1 = Row["DISPTYPE"].ToString();
                    Text = Row["DESCRIPTION"].ToString();
                    Value2 = Row["ABSTRACTTYPE"].ToString();
                    Value3 = Row["ABSDESC"].ToString();
                    Value4 = Row["DEMOS"].ToString();

                    Selection ColSelection = new Selection();
                    ColSelection.ID = TypeID;
                    ColSelection.Text = Text;
                    ColSelection.Description = Text;
                    ColSelection.Value = Value;
                    ColSelection.Value1 = Value1;
                    ColSelection.Value2 = Value2;
                    ColSelection.Value3 = Value3;
                    ColSelection.Value4 = Value4;


                    NavBarItem Item = new NavBarItem();
                    Item.Caption = Text;
                    Item.Name = TypeID;
                    Item.Tag = ColSelection;
                    // The hint shows the row's DEMOS text, and CanDrag lets the item be dropped
                    // onto the tree, where its Tag is read.
                    Item.Hint = Value4;
                    Item.CanDrag = true;
                    Group.ItemLinks.Add(Item);
                }
            }

        }
        #endregion

        #region

        /// <summary>
        /// Creates the three panels and the tree and places them in Panel_Main from the base class;
        /// the palette control is not created here.
        /// </summary>
        private void InitializeComponent()
        {
            this.Panel_LeftNormType = new System.Windows.Forms.Panel();
            this.Panel_RighProperty = new System.Windows.Forms.Panel();
            this.Panel_MiddleDesigner = new System.Windows.Forms.Panel();
            this.TreeView_Norm = new System.Windows.Forms.TreeView();
            this.Panel_Main.SuspendLayout();
            this.Panel_MiddleDesigner.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.Panel_MiddleDesigner);
            this.Panel_Main.Controls.Add(this.Panel_RighProperty);
            this.Panel_Main.Controls.Add(this.Panel_LeftNormType);
            // 
            // Panel_LeftNormType
            // 
            this.Panel_LeftNormType.Location = new System.Drawing.Point(3, 28);
            this.Panel_LeftNormType.Name = "Panel_LeftNormType";
            this.Panel_LeftNormType.Size = new System.Drawing.Size(153, 305);
            this.Panel_LeftNormType.TabIndex = 4;
            // 
            // Panel_RighProperty
            // 
            this.Panel_RighProperty.Location = new System.Drawing.Point(434, 28);
            this.Panel_RighProperty.Name = "Panel_RighProperty";
            this.Panel_RighProperty.Size = new System.Drawing.Size(141, 305);
            this.Panel_RighProperty.TabIndex = 5;
            // 
            // Panel_MiddleDesigner
            // 
            this.Panel_MiddleDesigner.Controls.Add(this.TreeView_Norm);
            this.Panel_MiddleDesigner.Location = new System.Drawing.Point(162, 28);
            this.Panel_MiddleDesigner.Name = "Panel_MiddleDesigner";
            this.Panel_MiddleDesigner.Size = new System.Drawing.Size(266, 305);
            this.Panel_MiddleDesigner.TabIndex = 6;
            // 
            // TreeView_Norm
            // 
            this.TreeView_Norm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeView_Norm.Location = new System.Drawing.Point(0, 0);
            this.TreeView_Norm.Name = "TreeView_Norm";
            this.TreeView_Norm.Size = new System.Drawing.Size(266, 305);
            this.TreeView_Norm.TabIndex = 0;
            // 
            // NormDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "NormDesigner";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.Panel_MiddleDesigner.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        # region 响应消息相应函数

        /// <summary>
        /// 响应消息响应函数
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            // Flags match the Tag strings of the toolbar and menu items; unknown flags are ignored
            // and null is always returned.
            if (Message.TypeFlag == "@ADDNORMTYPE")
            {
                this.AddNormType();
                return null;
            }
            if (Message.TypeFlag == "@ADDNORMTABLE")
            {
                this.AddNormTable();
                return null;
            }
            return null;
        }
        #endregion

        #region OpApi

        /// <summary>
        /// 添加类型代码
        /// </summary>
        private void AddNormType()
        {
            // Adding a type needs a selected node to serve as its parent.
            if (this.TreeView_Norm.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (this.TreeView_Norm.SelectedNode.Tag == null)
            {
                return;
            }

            Selection Select = (this.TreeView_Norm.SelectedNode.Tag as Selection);

            bool IsLastLevel = false;
            string NextCode = "";

            // Under the top node, an empty parent code asks GetCodeColNextCode for a top-level
            // CODE in SYS_NORM_TYPE; under a type node, that type's Code is passed so the new code
            // is one of its children.
            if (Select.TypeFlag == "@TOPNODE")
            {
                NextCode = BizCommon.GetCodeColNextCode("SYS_NORM_TYPE", "CODE", "", ref IsLastLevel);
            }
            else if (Select.TypeFlag == "@NORMTYPE")
            {
                NextCode = BizCommon.GetCodeColNextCode("SYS_NORM_TYPE", "CODE", Select.Code, ref IsLastLevel);
            }
            else
            {
                // Table and column nodes cannot hold types, so nothing is inserted.
                return;
            }


            #region 加入主表数据
            string Description = "新建指标集类型";
            // WHERE 1<>1 returns the table's columns with no rows, which gives an empty schema to
            // add the new row to.
            DataSet DataSet = DACClient.GetDataSet("select ID,CODE,DESCRIPTION FROM SYS_NORM_TYPE WHERE 1<>1");
            DataRow Row = DataSet.Tables[0].NewRow();

            // The GUID is both the primary key and the ID passed to RefreshNode, so the new node
            // can be found after the insert.
            string DemoID = System.Guid.NewGuid().ToString();//新增加的编码的ID
            Row["ID"] = DemoID;
            Row["CODE"] = NextCode;
            Row["DESCRIPTION"] = Description;
            DataSet.Tables[0].Rows.Add(Row);

            int UpdateRows = DACClient.UpdateRows100(DataSet);
            #endregion


            // Exactly one affected row counts as success; any other count shows a warning and the
            // tree is not refreshed.
            if (UpdateRows == 1)
            {
                BizCommon.RefreshNode(this.TreeView_Norm.SelectedNode, DemoID);
            }
            else
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }

        /// <summary>
        /// 添加表
        /// </summary>
        private void AddNormTable()
        {
            if (this.TreeView_Norm.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (this.TreeView_Norm.SelectedNode.Tag == null)
            {
                return;
            }

            //获取类型节点
            TreeNode NormTypeNode = Cyroto.Client.BizCommon.GetNode(this.TreeView_Norm.SelectedNode, "@NORMTYPE");
            // The value GetNode returns for @NORMTYPE supplies the type ID stored in OFTYPE, which
            // files the new table under that type.
            Selection NormTypeSel = NormTypeNode.Tag as Selection;
            string TableType = NormTypeSel.ID;


            // Each pass generates a name and shows one dialog; the loop goes on after a name
            // collision and while the user asks to add more.
            while (true)
            {
                #region 生成表名
                string Guid = System.Guid.NewGuid().ToString();
                // For example, a GUID beginning 3f2a9c1e- becomes 3F2A9C1E after upper-casing,
                // removing dashes and keeping 8 characters, which gives BIZ_NRM_3F2A9C1E.
                Guid = Guid.ToUpper().Replace("-", "").Replace("_", "").Substring(0, 8);
                string GUID = Guid;
                string TableName = "BIZ_NRM_" + GUID;
                //判断表名是否存在
                string SQLEX = "select ID FROM SYS_NORM_TABLES where TABLENAME = '" + TableName + "'";
                object ExResult = DACClient.ExcuteScalar(SQLEX);
                // A non-null scalar means SYS_NORM_TABLES already has this name, so a new suffix
                // is generated.
                if (ExResult != null)
                {
                    continue;
                }
                #endregion

                TableDialog tabl = new TableDialog();
                // The fixed prefix is read-only in the dialog, and the generated suffix is filled
                // in as the second part.
                tabl.tableControl1.textBox_TableName.FirstValue = "BIZ_NRM_";
                tabl.tableControl1.textBox_DESCRIPTION.Text = "新建指标集";
                tabl.tableControl1.textBox_TableName.FirstReadOnly = true;
                tabl.tableControl1.textBox_TableName.SecondValue = GUID;

                // Cancelling leaves the whole loop with nothing saved for this pass.
                if (tabl.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                #region 加入主表数据
                string Description = "新建指标集";
                DataSet DataSet = DACClient.GetDataSet("select ID,DESCRIPTION,TABLENAME,TABLETYPE,OFTYPE,CANBIZSEE,DEMOS FROM SYS_NORM_TABLES WHERE 1<>1");
                DataRow Row = DataSet.Tables[0].NewRow();

                string DemoID = System.Guid.NewGuid().ToString();//新增加的编码的ID
                Row["ID"] = DemoID;
                Row["DESCRIPTION"] = tabl.tableControl1.textBox_DESCRIPTION.Text;
                // The stored table name, description and notes are whatever the dialog's boxes
                // hold on OK; TABLETYPE is fixed to BIZ and CANBIZSEE to 1.
                Row["TABLENAME"] = tabl.tableControl1.textBox_TableName.Text;
                Row["TABLETYPE"] = "BIZ";
                Row["OFTYPE"] = TableType;
                Row["CANBIZSEE"] = 1;
                Row["DEMOS"] = tabl.tableControl1.textBox_DEMOS.Text;

                DataSet.Tables[0].Rows.Add(Row);
                #endregion
                int UpdateRows = DACClient.UpdateRows100(DataSet);
                if (UpdateRows == 1)
                {
                    // Yes starts another pass with a fresh name and no refresh; only the final No
                    // refreshes the selected node and ends the loop.
                    if (Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeYesNoAskMessage("增加成功，继续增加新的指标类型吗？") != DialogResult.Yes)
                    {
                        BizCommon.RefreshNode(this.TreeView_Norm.SelectedNode, DemoID);
                        break;
                    }
                }
                else
                {
                    // A failed insert ends the loop without refreshing, even if earlier passes
                    // succeeded.
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("添加不成功！");
                    break;
                }
            }
        }

        /// <summary>
        /// 修改节点名称
        /// </summary>
        /// <param name="e"></param>
        private void ModifyNode(NodeLabelEditEventArgs e)
        {
            TreeNode Node = e.Node;
            if (Node == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (Node.Tag == null)
            {
                return;
            }


            Selection SelectedValue = Node.Tag as Selection;
            string ID = SelectedValue.ID;

            // The top node stands for the NORMTREE row in SYS_TREES, the same tree name LoadTrees
            // loads; only the first matching row is renamed.
            if (SelectedValue.TypeFlag == "@TOPNODE")
            {
                DataSet ds = DACClient.GetDataSet("select ID,DESCRIPTION FROM SYS_TREES WHERE TREENAME  = 'NORMTREE'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ds.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    return;
                }
                // The changed DESCRIPTION is written back, and anything other than one updated row
                // is reported as a failure.
                int UpdateRows = DACClient.UpdateRows100(ds);
                if (UpdateRows != 1)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改不成功！");
                }
            }
            // A type node is found by its ID, with single quotes doubled so the ID stays inside
            // the SQL literal and a null ID becomes empty; table and column renames are not
            // written to the database.
            if (SelectedValue.TypeFlag == "@NORMTYPE")
            {
                DataSet ds = DACClient.GetDataSet("select ID,DESCRIPTION FROM SYS_NORM_TYPE WHERE ID = '" + (ID ?? "").Replace("'", "''") + "'");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ds.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    return;
                }
                int UpdateRows = DACClient.UpdateRows100(ds);
                if (UpdateRows != 1)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("修改不成功！");
                }
            }
        }

        private void Delete(string NormType, string NormTable, string NormColumn)
        {
        }
        #endregion

        #region 指标项
        /// <summary>
        /// 为NormTable增加NormColumn
        /// </summary>
        private void AddNormColumn(TreeNode Node, string DispType)
        {
            if (Node == null) return;
            if (Node.Tag == null)
            {
                return;
            }

            Selection Selection = Node.Tag as Selection;

            bool IsLastLevel = false;
            string NextCode = "";

            // On a table node the next CODE is top-level in SYS_NORM_COLUMNS; on a column node it
            // is a child of that column's Code; any other flag leaves it empty.
            if (Selection.TypeFlag == "@NORMTABLE")
            {
                NextCode = BizCommon.GetCodeColNextCode("SYS_NORM_COLUMNS", "CODE", "", ref IsLastLevel);
            }
            else if (Selection.TypeFlag == "@NORMCOLUMN")
            {
                NextCode = BizCommon.GetCodeColNextCode("SYS_NORM_COLUMNS", "CODE", Selection.Code, ref IsLastLevel);
            }

            // The value GetNodeCode returns for @NORMTABLE becomes the row's TABLENAME.
            string NormTable = BizCommon.GetNodeCode(Node, "@NORMTABLE");

            string Description = "新建指标项";

            string Guid;
            // Repeats until SYS_NORM_COLUMNS has no row with the generated COL_NRM_ name, using
            // the same 8-character GUID suffix as table names.
            while (true)
            {
                string GUID = System.Guid.NewGuid().ToString();
                GUID = GUID.ToUpper().Replace("-", "").Replace("_", "").Substring(0, 8);
                Guid = GUID;

                string COLNAME = "COL_NRM_" + Guid;
                //判断列名是否存在
                string SQLEX = "select ID FROM SYS_NORM_COLUMNS where COLNAME = '" + COLNAME + "'";
                object ExResult = DACClient.ExcuteScalar(SQLEX);
                if (ExResult == null)
                {
                    break;
                }
            }
            ColumnDialog Dialog = new ColumnDialog();
            Dialog.columnControl1.textBox_COLNAME.FirstValue = "COL_NRM_";
            Dialog.columnControl1.textBox_COLNAME.FirstReadOnly = true;
            Dialog.columnControl1.textBox_COLNAME.SecondValue = Guid;
            Dialog.columnControl1.textBox_DESCRIPTION.Text = Description;

            // The display types must be loaded before the dragged DISPTYPE is chosen, or the combo
            // box has no entry to match; clearing the index first lets the dragged DISPTYPE alone
            // decide the preselected entry (the items are Selections, whose Value is the DISPTYPE).
            Dialog.columnControl1.LoadColTypes();
            Dialog.columnControl1.comboBox_DISPTYPE.SelectedIndex = -1;
            Dialog.columnControl1.SelectType(DispType);
            Dialog.ShowDialog();

            // ShowDialog also stores its result in Dialog.DialogResult, so checking it here is the
            // same as checking the return value; anything but OK discards the column.
            if (Dialog.DialogResult != DialogResult.OK)
            {
                return;
            }

            #region 加入主表数据
            // A zero-row query again, used only to get an empty row with these columns.
            DataSet DataSet = DACClient.GetDataSet("select COLLENGHT, COLNAME, COLTYPE, DECIMALLEN, DESCRIPTION, DISPTYPE, ID, NULLABLE, OPENTYPE, TABLENAME, COLORDER, DEMOS, CANBIZSEE, CANBIZEDIT, CODEFML, COMPUTEFML, VERIFYFML, REFFML, CODE FROM SYS_NORM_COLUMNS WHERE 1<>1");
            DataRow Row = DataSet.Tables[0].NewRow();

            // The chosen type item (a row of SYS_NORM_NORMTYPES, as ColumnControl loads it) carries
            // the DISPTYPE in Value and its COLTYPE in Code.
            Selection DispItem = Dialog.columnControl1.comboBox_DISPTYPE.SelectedItem as Selection;
            string DispTypeStr = DispItem.Value;
            string DemoID = System.Guid.NewGuid().ToString();//新增加的编码的ID
            string ColTypeStr = DispItem.Code;//如果是None则为空

            // All three flags default to 1 and become 0 only when their check box is cleared, so
            // they are stored as integers rather than booleans.
            int CANBIZSEE = 1, CANBIZEDIT = 1, NULLABLE = 1;

            if (!Dialog.columnControl1.checkBox_CANBIZSEE.Checked)
            {
                CANBIZSEE = 0;
            }
            if (!Dialog.columnControl1.checkBox_CANBIZEDIT.Checked)
            {
                CANBIZEDIT = 0;
            }
            if (!Dialog.columnControl1.checkBox_NULLABLE.Checked)
            {
                NULLABLE = 0;
            }

            Row["ID"] = DemoID;
            Row["COLLENGHT"] = Dialog.columnControl1.numericUpDown_COLLENGHT.Value;
            Row["COLNAME"] = Dialog.columnControl1.textBox_COLNAME.Text;
            Row["COLTYPE"] = ColTypeStr;
            Row["DECIMALLEN"] = Dialog.columnControl1.numericUpDown_DECIMALLEN.Value;
            Row["DESCRIPTION"] = Dialog.columnControl1.textBox_DESCRIPTION.Text;
            Row["DISPTYPE"] = DispTypeStr;
            // OPENTYPE takes the text of the currency box as it is.
            Row["OPENTYPE"] = Dialog.columnControl1.textBox_CurrencySy.Text;
            Row["TABLENAME"] = NormTable;
            Row["DEMOS"] = Dialog.columnControl1.textBox_DEMOS.Text;
            Row["CANBIZSEE"] = CANBIZSEE;
            Row["CANBIZEDIT"] = CANBIZEDIT;
            Row["NULLABLE"] = NULLABLE;
            Row["CODE"] = NextCode;

            DataSet.Tables[0].Rows.Add(Row);
            #endregion
            int UpdateRows = DACClient.UpdateRows100(DataSet);
            // The dropped-on node reloads its children from NORMTREE, where the new row shows
            // as an @NORMCOLUMN node, and that node is selected.
            if (UpdateRows == 1)
            {
                BizCommon.RefreshNode(Node, DemoID);
            }
            else
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }

        private void AddTblOK(OkCancalArgs e)
        {
        }

        void AddTblItemChanged(object sender, EditorArgs e)
        {
        }

        #endregion
    }
}
