/*
 * Runs a dialog where the user builds commands for a set of input tables, each command holding
 * ordered actions, and hands the result back as a dataset through MarkSet. Commands and actions
 * are nodes of treeView_Commands, and each node carries a Selection in its Tag. The right-hand
 * tabs edit whichever node is selected; SetCommandView and SetParameterView swap the command pages
 * and the action pages in and out. Leaving a tab or a node runs Check on the visible page and then
 * EndEdit, which writes that page back into the node's Selection, while selecting a node runs
 * EndSelect to fill the pages from it. Data-changing actions are drawn on FlowControl, whose Tag
 * holds an ActionTager with the source and target table boxes, and they are serialized into the
 * action's Value5; GetCommandSet finally walks the tree to build the COMMANDS and ACTIONS rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using Cyroto.UI.Controls;
using Cyroto.Client;
using Cyroto.Client.Controls;
using Cyroto.Common.ContextCache;
using Cyroto.Bases;
using Cyroto.Client.Resources;
using Cyroto.Services;
using Cyroto.Client.TableRelation;
using Cyroto.Client.NewBizUIS;
using Cyroto.Bases.ClassBases;
using Lassalle.Flow;
using IS.VELVETO.WinUI.DataExpress.Editors;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class NewEventForm : CyrotoForm
    {
        #region 事件动作窗体
        /// <summary>
        /// Base constructor. The data constructor chains to it so the designer controls exist
        /// before any field or table list is stored.
        /// </summary>
        public NewEventForm()
        {
            InitializeComponent();

            // Replaces the images the designer loaded from the form resources with the shared icon
            // set. This has to run after InitializeComponent, or the designer would overwrite
            // these images.
            toolStripButton_AddCommand.Image = IcoResource.New;
            toolStripButton_AddPara.Image = IcoResource.Add;
            toolStripButton_Del.Image = IcoResource.del;
            toolStripButton_AddPreCondition.Image = IcoResource.dll;
            toolStripButton_AddEndEvent.Image = IcoResource.Safe;
        }
        /// <summary>
        /// Reading and writing are not symmetric: reading builds a new dataset from the current
        /// tree, while writing only stores the value that NewEventForm_Load later feeds to
        /// LoadCommands.
        /// </summary>
        public DataSet MarkSet
        {
            get
            {
                // Each read calls GetCommandSet again, which makes new Guid IDs, so two reads give
                // rows with different ID and COMMID values for the same tree.
                return GetCommandSet();
            }
            set
            {
                // Setting this after the form has loaded has no effect on the tree; only
                // LoadCommands, called from the Load handler, turns _MarkSet into nodes.
                this._MarkSet = value;
            }
        }
        //录入表单集合
        List<string> _Tables = null;
        /// <summary>
        /// Names of the input tables this dialog works on. They fill the resource tree on load and
        /// the table picker that Add shows for a new command.
        /// </summary>
        public List<string> Tables
        {
            get
            {
                return _Tables;
            }
            set
            {
                _Tables = value;
            }
        }
        //将要编辑的新建前默认数据集
        DataSet _MarkSet;
        //构造函数
        public NewEventForm(DataSet MarkSet, List<string> Tbls)
            : this()
        {
            // Both values are stored before the checks below, so the fields hold whatever was
            // passed in, even when the dialog then warns and closes.
            this._MarkSet = MarkSet;
            this.Tables = Tbls;

            // Both branches show the same warning: one fires for a null or empty table list, the
            // other for a null dataset or a dataset with no tables. The table list is checked
            // first, so with both missing only one warning appears.
            if (Tables == null || Tables.Count == 0)
            {//至少加载了一个表单
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("您还没加载任何表单，不能设计命令！");
                Close();
            }
            else if (this._MarkSet == null || this._MarkSet.Tables.Count == 0)
            {//没有来源数据集
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("您还没加载任何表单，不能设计命令！");
                Close();
            }
        }

        /// <summary>
        /// Context-menu items of the flow canvas. They are created in LoadFlowControl and enabled
        /// or disabled by addFlow_Tables_SelectionChange as items on the canvas are selected.
        /// </summary>
        ToolStripMenuItem DelItem;
        ToolStripMenuItem ProItem;

        #endregion

        #region 装载Form
        //装载窗体时发生
        private void NewEventForm_Load(object sender, EventArgs e)
        {
            //装载操作
            if (_MarkSet != null)
            {
                // Load order: the command tree and the resource tree are filled first, then all
                // property tabs are hidden until a node is selected, then the two combo boxes get
                // their type lists, and last the flow canvas gets its menu and event handlers.
                LoadCommands(_MarkSet, treeView_Commands);
            }
            //装载资源
            if (Tables != null)
            {
                // The resource tree shows each table with its columns beneath it, built the same
                // way as the column picker in AddPreCondition and AddEndEvent.
                LoadColumns(Tables.ToArray(), treeView_Resources);
            }
            //隐藏参数TbalPage
            this.HideTabPage();
            //装载命令类型ComboBox
            this.LoadCommandTypes();
            //装载动作类型ComboBox
            this.LoadActionTypes_Acion();
            //装载流程控件
            this.LoadFlowControl();
        }
        //加载FlowControl相关设置
        private void LoadFlowControl()
        {
            // One menu serves the whole canvas. The Tag of each item ("@DEL" or "@SET") is what
            // item_Click passes to excute, so the tags and the strings compared there must stay in
            // step.
            ContextMenuStrip strip = new ContextMenuStrip();
            DelItem = new ToolStripMenuItem();
            DelItem.Text = "删除";
            DelItem.Tag = "@DEL";
            DelItem.Click += new EventHandler(item_Click);
            strip.Items.Add(DelItem);
            ProItem = new ToolStripMenuItem();
            ProItem.Text = "设置";
            ProItem.Tag = "@SET";
            ProItem.Click += new EventHandler(item_Click);
            strip.Items.Add(ProItem);
            this.FlowControl.addFlow_Tables.ContextMenuStrip = strip;

            // These handlers are attached only here, so FlowControl must not be replaced after
            // load or the delete key, the context menu, link styling and double-click editing stop
            // working.
            FlowControl.addFlow_Tables.SelectionChange += new AddFlow.SelectionChangeEventHandler(addFlow_Tables_SelectionChange);
            FlowControl.addFlow_Tables.KeyDown += new KeyEventHandler(addFlow_Tables_KeyDown);
            FlowControl.addFlow_Tables.AfterAddLink += new AddFlow.AfterAddLinkEventHandler(addFlow_Tables_AfterAddLink);
            FlowControl.addFlow_Tables.DoubleClick += new EventHandler(addFlow_Tables_DoubleClick);
        }
        //装载ActionTypes的ComboBox
        private void LoadActionTypes_Acion()
        {
            // Builds the action-type list in code. VALUE is what gets stored as the action's Flag
            // and written to ACTIONTYPE, and Check, EndSelect and
            // comboBox_ActionType_SelectedIndexChanged compare against these exact strings; HELP
            // is the tip text that TipActionType shows.
            DataTable tbl = new DataTable();
            tbl.Columns.Add(new DataColumn("NAME", typeof(string)));
            tbl.Columns.Add(new DataColumn("VALUE", typeof(string)));
            tbl.Columns.Add(new DataColumn("HELP", typeof(string)));
            DataRow row;

            row = tbl.NewRow();
            row["NAME"] = "数据新增";
            // DATAADD is also the default Flag that AddParameter gives a new action, so it must
            // stay a valid VALUE in this table.
            row["VALUE"] = "DATAADD";
            row["HELP"] = "向特定数据表增加数据，即使已经存在也增加新的记录，如果您的需求是无则添有则改，请使用“数据修改”动作";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "数据修改";
            row["VALUE"] = "DATAMODI";
            row["HELP"] = "修改或者删除特定数据表的数据，典型的无则添、有则改动作";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "数据删除";
            row["VALUE"] = "DATADELL";
            row["HELP"] = "修改或者删除特定数据表的数据，删除现有的记录";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "保存历史记录";
            row["VALUE"] = "SAVECRTHISTORY";
            row["HELP"] = "保存特定目标表单的数据为历史记录";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "询问消息";
            row["VALUE"] = "MESSAGEASK";
            row["HELP"] = "弹出对话框询问用户，只有用户同意后继续进行";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "警告消息";
            row["VALUE"] = "MESSAGEWARNING";
            row["HELP"] = "弹出对话框警告用户注意";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "提示消息";
            row["VALUE"] = "MESSAGEINFO";
            row["HELP"] = "弹出对话框提示用户发生了某事件";
            tbl.Rows.Add(row);

            // AcceptChanges leaves every row Unchanged. The table is only a binding source for the
            // combo box.
            tbl.AcceptChanges();
            comboBox_ActionType.DataSource = tbl;
            comboBox_ActionType.DisplayMember = "NAME";
            comboBox_ActionType.ValueMember = "VALUE";

            // Index 0 makes the data-add row the starting choice.
            comboBox_ActionType.SelectedIndex = 0;

            // Calls the handler directly so the tip and the choice between the message panel and
            // the flow panel are set right away. The handler ignores its sender, so passing
            // comboBox_Type changes nothing; with no node selected yet, it returns before it
            // touches the canvas.
            comboBox_ActionType_SelectedIndexChanged(comboBox_Type, new EventArgs());
        }
        //装载命令类型相关的ComboBox
        private void LoadCommandTypes()
        {
            // Command types for comboBox_Type. VALUE becomes the command's Flag and the COMMTYPE
            // column, and LoadCommands sorts by that column, so commands come back grouped by
            // these codes.
            DataTable tbl = new DataTable();
            tbl.Columns.Add(new DataColumn("NAME", typeof(string)));
            tbl.Columns.Add(new DataColumn("VALUE", typeof(string)));
            tbl.Columns.Add(new DataColumn("HELP", typeof(string)));
            DataRow row;

            row = tbl.NewRow();
            row["NAME"] = "用户命令";
            // CUSTOM is also the Flag that Add gives a new command, so it must stay a valid VALUE
            // here.
            row["VALUE"] = "CUSTOM";
            row["HELP"] = "通过用户点击菜单或者工具栏按钮执行";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "新增前";
            row["VALUE"] = "BEFORENEW";
            row["HELP"] = "用户新增数据前执行";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "新增后";
            row["VALUE"] = "AFTERNEW";
            row["HELP"] = "用户新增数据后执行";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "删除前";
            row["VALUE"] = "BEFOREDEL";
            row["HELP"] = "删除数据前执行";
            tbl.Rows.Add(row);

            row = tbl.NewRow();
            row["NAME"] = "删除后";
            row["VALUE"] = "AFTERDELETE";
            row["HELP"] = "删除数据后执行";
            tbl.Rows.Add(row);

            tbl.AcceptChanges();
            // Binding to the table is what lets EndSelect and CommPropertyEndEdit set and read
            // SelectedValue as the code string rather than the display name.
            this.comboBox_Type.DataSource = tbl;
            comboBox_Type.DisplayMember = "NAME";
            comboBox_Type.ValueMember = "VALUE";

            comboBox_Type.SelectedIndex = 0;

            // Called directly, as for the action types, so the tip label shows the help text of
            // the first type at once.
            comboBox_Type_SelectedIndexChanged(comboBox_Type, new EventArgs());
        }
        #endregion

        #region 装载命令与资源
        //隐藏参数TabPages
        private void HideTabPage()
        {
            // All five property pages are removed from the tab control, not made invisible.
            // SetCommandView or SetParameterView adds back the pages that belong to the selected
            // node's kind, so no page shows while nothing is selected.
            this.TabControl_CommProperties.Controls.Remove(TabPage_CommPreCondition);
            this.TabControl_CommProperties.Controls.Remove(TabPage_CommProperty);
            this.TabControl_CommProperties.Controls.Remove(TabPage_CommEndEvent);
            this.TabControl_CommProperties.Controls.Remove(TabPage_CommEventProperty);
            this.TabControl_CommProperties.Controls.Remove(TabPage_CommEventParameters);
        }
        //选择表单树
        public virtual void LoadTables(string[] tbls, TreeView Tree)
        {
            // Image indexes used below: 0 is the folder icon, 1 the table icon and 2 the column
            // icon. Table nodes use index 1.
            ImageList imgs = new ImageList();
            imgs.Images.Add(IcoResource.Forlder);
            imgs.Images.Add(IcoResource.Table);
            imgs.Images.Add(IcoResource.Col);
            Tree.ImageList = imgs;

            Tree.Nodes.Clear();

            for (int i = 0; i < tbls.Length; i++)
            {
                string tbl = tbls[i];
                // Null or empty names in the list are skipped rather than giving a node with no
                // name.
                if (string.IsNullOrEmpty(tbl))
                {
                    continue;
                }
                // The shown text comes from the cached table dictionary, matched by TABLENAME.
                // When no row matches, the raw table name is shown instead. For example, a table
                // missing from the dictionary appears under its own name.
                DataRow[] arows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + tbl + "'");
                string tblChn = tbl;
                if (arows.Length > 0)
                {
                    tblChn = arows[0]["DESCRIPTION"].ToString();
                }
                TreeNode tblTreeNode = new TreeNode(tblChn, 1, 1);
                // Value keeps the real table name and Text the shown one. Add reads Value from the
                // returned selection as the command's table.
                Selection tblSelection = new Selection();
                tblSelection.TypeFlag = "@TABLE";
                tblSelection.Value = tbl;
                tblSelection.Text = tblChn;
                tblSelection.Description = tblSelection.Text;
                tblTreeNode.Tag = tblSelection;
                Tree.Nodes.Add(tblTreeNode);
            }
        }
        //选择字段树
        public virtual void LoadColumns(string[] tbls, TreeView Tree)
        {
            // Same table nodes as LoadTables, each with its columns as children. Callers rely on
            // this two-level shape: the column pickers read the table name from the parent node of
            // the chosen column.
            ImageList imgs = new ImageList();
            imgs.Images.Add(IcoResource.Forlder);
            imgs.Images.Add(IcoResource.Table);
            imgs.Images.Add(IcoResource.Col);
            Tree.ImageList = imgs;

            Tree.Nodes.Clear();

            for (int i = 0; i < tbls.Length; i++)
            {
                string tbl = tbls[i];
                if (string.IsNullOrEmpty(tbl))
                {
                    continue;
                }

                DataRow[] arows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + tbl + "'");
                string tblChn = tbl;
                if (arows.Length > 0)
                {
                    tblChn = arows[0]["DESCRIPTION"].ToString();
                }

                TreeNode tblTreeNode = new TreeNode(tblChn, 1, 1);
                Selection tblSelection = new Selection();
                tblSelection.TypeFlag = "@TABLE";
                tblSelection.Value = tbl;
                tblSelection.Text = tblChn;
                tblSelection.Description = tblSelection.Text;
                tblTreeNode.Tag = tblSelection;
                Tree.Nodes.Add(tblTreeNode);

                // Columns of the table come from the second dictionary table and are sorted by
                // their DESCRIPTION, so the tree lists them by shown name rather than by column
                // name.
                DataRow[] cols = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + tbl + "'", "DESCRIPTION");
                for (int j = 0; j < cols.Length; j++)
                {
                    string col = cols[j]["COLNAME"].ToString();
                    string colchn = cols[j]["DESCRIPTION"].ToString();

                    TreeNode colTreeNode = new TreeNode(colchn, 2, 2);
                    // Value holds COLNAME, which becomes the column name passed to
                    // NormUtility.AddFilterCol.
                    Selection colSelection = new Selection();
                    colSelection.TypeFlag = "@COLUMN";
                    colSelection.Value = col;
                    colSelection.Text = colchn;
                    colSelection.Description = colSelection.Text;
                    colTreeNode.Tag = colSelection;
                    tblTreeNode.Nodes.Add(colTreeNode);
                }
            }
        }
        //加载命令与相关动作
        public virtual void LoadCommands(DataSet MarkSet, TreeView Tree)
        {
            // Image 0 is for command nodes and image 1 for action nodes, matching the image
            // indexes that Add and AddParameter use.
            ImageList imgs = new ImageList();
            imgs.ImageSize = new System.Drawing.Size(16, 16);
            imgs.TransparentColor = Color.White;
            imgs.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            imgs.Images.Add(IcoResource.card);
            imgs.Images.Add(IcoResource.dll);
            Tree.ImageList = imgs;

            // Stores the dataset again, so a dataset passed straight to this method replaces the
            // one given to the constructor.
            this._MarkSet = MarkSet;
            DataTable tblCommands = MarkSet.Tables["COMMANDS"];

            // Rows with a null or empty COMMNAME are left out. The rest are ordered first by
            // COMMTYPE, then by COMMLEVEL, and that order becomes the node order, which
            // GetCommandSet later turns back into COMMLEVEL.
            DataRow[] rows = tblCommands.Select("COMMNAME IS NOT NULL AND COMMNAME <> ''", "COMMTYPE,COMMLEVEL");

            Tree.Nodes.Clear();

            for (int i = 0; i < rows.Length; i++)
            {
                string id = rows[i]["ID"].ToString();
                string commname = rows[i]["COMMNAME"].ToString();
                string commtype = rows[i]["COMMTYPE"].ToString();
                string commlevel = rows[i]["COMMLEVEL"].ToString();
                string demos = rows[i]["DEMOS"].ToString();
                string tblname = rows[i]["TABLENAME"].ToString();
                string pre = rows[i]["PRECON"].ToString();
                string end = rows[i]["ENDCON"].ToString();

                TreeNode commnode = new TreeNode(commname, 0, 0);
                // Maps a COMMANDS row to the Selection of a command node: ID to ID, COMMNAME to
                // Text, COMMTYPE to Flag, COMMLEVEL to Offset, TABLENAME to Code, PRECON to
                // Value3, ENDCON to Value4 and DEMOS to ToolTip. GetCommandSet writes these same
                // fields back to the same columns.
                Selection sele = new Selection();
                sele.ID = id;
                sele.Text = commname;
                sele.TypeFlag = "@COMMAND";
                sele.Flag = commtype;
                sele.Offset = 0;
                sele.Code = tblname;
                sele.Value3 = pre;
                sele.Value4 = end;
                // A COMMLEVEL that is not an integer, for example an empty string from DBNull,
                // leaves Offset at 0 instead of stopping the load.
                try { sele.Offset = int.Parse(commlevel); }
                catch { }
                sele.ToolTip = demos;
                commnode.Tag = sele;
                Tree.Nodes.Add(commnode);

                // Gets the actions of this command by matching COMMID to the command's ID. The
                // Select call has no sort, so actions appear in table order and not by INDEX.
                DataRow[] Actions = MarkSet.Tables["ACTIONS"].Select("COMMID = '" + id + "'");
                for (int j = 0; j < Actions.Length; j++)
                {
                    string actionID = Actions[j]["ID"].ToString();
                    string actionindex = Actions[j]["INDEX"].ToString();
                    string actionType = Actions[j]["ACTIONTYPE"].ToString();
                    string ActionExpress = Actions[j]["EXPRESSION"].ToString();
                    string actionround = Actions[j]["ROUND"].ToString();
                    string actionDemos = Actions[j]["DEMOS"].ToString();

                    TreeNode actionnode = new System.Windows.Forms.TreeNode(actionDemos, 1, 1);
                    Selection actionsele = new Selection();
                    actionsele.ID = actionID;
                    actionsele.Text = actionDemos;
                    actionsele.Offset = 0;
                    // INDEX and ROUND that are not integers fall back to 0. Offset is only kept on
                    // the node: GetCommandSet writes each action's position in the tree as INDEX,
                    // not this value.
                    try { actionsele.Offset = int.Parse(actionindex); }
                    catch { }
                    actionsele.Length = 0;
                    try { actionsele.Length = int.Parse(actionround); }
                    catch { }
                    actionsele.TypeFlag = "@ACTION";
                    actionsele.Flag = actionType;
                    // Value1 and Value2 keep the owning command's ID and name, and Code its table.
                    // Value5 keeps the serialized expression, or the message text for message
                    // actions, which EndSelect later turns back into canvas content or text box
                    // content.
                    actionsele.Value1 = id;
                    actionsele.Value2 = commname;
                    actionsele.Code = tblname;
                    actionsele.Value5 = ActionExpress;
                    actionnode.Tag = actionsele;
                    commnode.Nodes.Add(actionnode);
                }
            }
        }
        //设置参照页面
        private void SetCommandView()
        {
            // Shows the three command pages (precondition, properties, end event) and removes the
            // two action pages. Each Contains check stops a page from being added twice when the
            // user moves between two commands.
            if (!this.TabControl_CommProperties.Controls.Contains(TabPage_CommPreCondition))
            {//先决条件
                this.TabControl_CommProperties.Controls.Add(TabPage_CommPreCondition);
            }
            if (!this.TabControl_CommProperties.Controls.Contains(TabPage_CommProperty))
            {//命令属性
                this.TabControl_CommProperties.Controls.Add(TabPage_CommProperty);
            }
            if (!this.TabControl_CommProperties.Controls.Contains(TabPage_CommEndEvent))
            {//结束后事件
                this.TabControl_CommProperties.Controls.Add(TabPage_CommEndEvent);
            }

            if (this.TabControl_CommProperties.Controls.Contains(TabPage_CommEventProperty))
            {//事件属性
                this.TabControl_CommProperties.Controls.Remove(TabPage_CommEventProperty);
            }
            if (this.TabControl_CommProperties.Controls.Contains(TabPage_CommEventParameters))
            {//事件参数
                this.TabControl_CommProperties.Controls.Remove(TabPage_CommEventParameters);
            }
        }
        //设置标识页面
        private void SetParameterView()
        {
            // Opposite of SetCommandView: shows the action property and action parameter pages and
            // removes the command pages. Check and EndEdit then see only the action pages while an
            // action node is selected.
            if (this.TabControl_CommProperties.Controls.Contains(TabPage_CommPreCondition))
            {//先决条件
                this.TabControl_CommProperties.Controls.Remove(TabPage_CommPreCondition);
            }
            if (this.TabControl_CommProperties.Controls.Contains(TabPage_CommProperty))
            {//命令属性
                this.TabControl_CommProperties.Controls.Remove(TabPage_CommProperty);
            }
            if (this.TabControl_CommProperties.Controls.Contains(TabPage_CommEndEvent))
            {//结束后事件
                this.TabControl_CommProperties.Controls.Remove(TabPage_CommEndEvent);
            }

            if (!this.TabControl_CommProperties.Controls.Contains(TabPage_CommEventProperty))
            {//事件属性
                this.TabControl_CommProperties.Controls.Add(TabPage_CommEventProperty);
            }
            if (!this.TabControl_CommProperties.Controls.Contains(TabPage_CommEventParameters))
            {//事件参数
                this.TabControl_CommProperties.Controls.Add(TabPage_CommEventParameters);
            }
        }
        #endregion

        #region 命令列表控件事件
        //在选中节点后产生
        private void treeView_Commands_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // By now BeforeSelect has checked and saved the pages of the previous node, so filling
            // the pages from the new node cannot lose unsaved edits.
            this.EndSelect(e.Node);
        }
        #endregion

        #region 事件动作控件事件
        //当某个键按下时产生
        void addFlow_Tables_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys pressed with nothing selected on the canvas are ignored. Only the Delete key
            // starts a deletion.
            if (FlowControl.addFlow_Tables.SelectedItem == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Delete)
            {
                DelFlow();
            }
        }
        //删除节点
        private void DelFlow()
        {
            //删除选中的关系
            if (this.FlowControl.addFlow_Tables.SelectedItem != null)
            {
                // A selected link is deleted without asking. After DeleteSel the selection is
                // looked up again below, so the same key press does not also treat a node as
                // selected.
                if (FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Link))
                {
                    FlowControl.addFlow_Tables.DeleteSel();
                }
            }

            //删除选中的目标表节点，源表节点不能删除
            if (this.FlowControl.addFlow_Tables.SelectedItem != null)
            {
                // Only nodes tagged "@TOTABLE" are deleted, and nodes tagged "@FROMTABLE" give a
                // warning instead. Nodes with any other tag, or with none, are left as they are.
                if (FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Node))
                {
                    //处理目标表的情况
                    if (FlowControl.addFlow_Tables.SelectedItem.Tag != null && FlowControl.addFlow_Tables.SelectedItem.Tag.ToString() == "@TOTABLE")
                    {
                        FlowControl.addFlow_Tables.DeleteSel();
                    }
                    else if (FlowControl.addFlow_Tables.SelectedItem.Tag != null && FlowControl.addFlow_Tables.SelectedItem.Tag.ToString() == "@FROMTABLE")
                    {
                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("源表单不能删除！");
                    }
                }
            }
        }
        #endregion

        #region 右键菜单
        //item点击时产生
        void item_Click(object sender, EventArgs e)
        {
            // Clicks with nothing selected on the canvas are ignored, so both menu commands always
            // have an item to work on.
            if (FlowControl.addFlow_Tables.SelectedItem == null)
            {
                return;
            }

            ToolStripItem item = sender as ToolStripItem;
            if (item.Tag == null)
            {
                return;
            }
            string tag = item.Tag.ToString();

            // The menu item's Tag, "@DEL" or "@SET", picks the command in excute.
            excute(tag);
        }
        //执行各种动作
        private void excute(string tager)
        {
            // Two separate checks rather than else-if; because the tags differ, at most one of
            // them runs.
            if (tager == "@DEL")
            {
                DelFlow();
            }
            if (tager == "@SET")
            {
                SetLinkType();
            }
        }
        //执行型数据设置
        private void SetLinkType()
        {
            // Reached only from "@SET" or from a double-click, and both paths require a link whose
            // Tag is not null and not "@RELATION". That is why the Tag is read here without a null
            // check.
            if (FlowControl.addFlow_Tables.SelectedItem == null)
            {
                return;
            }
            else
            {
                // The current tag is the action code from an earlier ActionType dialog. Setting it
                // as SelectedValue opens the dialog with that code already chosen.
                string oldtag = FlowControl.addFlow_Tables.SelectedItem.Tag.ToString();
                Link link = FlowControl.addFlow_Tables.SelectedItem as Link;
                ActionType type = new ActionType();
                // The dialog's combo box is set before ShowDialog so the user starts from the
                // link's current value. If the dialog is cancelled, the link keeps its old tag.
                type.comboBox_Type.SelectedValue = oldtag;
                type.ShowDialog();
                if (type.DialogResult != DialogResult.OK)
                {
                    return;
                }
                //设置关系属性
                link.Tag = type.ReturnValue;
            }
        }
        //选择内容变化时产生(设置右键菜单的是否可用属性)
        void addFlow_Tables_SelectionChange(object sender, SelectionChangeArgs e)
        {
            // Delete is offered for any link or node. Set is offered only for action links,
            // meaning links with a non-null tag other than "@RELATION". For example, selecting a
            // red relation link enables Delete and disables Set.
            if (e.Item == null)
            {
                DelItem.Enabled = false;
            }
            else
            {
                if (e.Item.GetType() == typeof(Link) || e.Item.GetType() == typeof(Node))
                {
                    DelItem.Enabled = true;
                }
                else
                {
                    DelItem.Enabled = false;
                }

                // Relation links have no properties to edit, so a link tagged "@RELATION" keeps
                // Set disabled.
                if (e.Item.GetType() == typeof(Link) && e.Item.Tag != null)
                {
                    if (e.Item.Tag.ToString() != "@RELATION")
                    {
                        ProItem.Enabled = true;
                    }
                    else
                    {
                        ProItem.Enabled = false;
                    }
                }
                else
                {
                    ProItem.Enabled = false;
                }
            }
        }
        //双击控件时发生(设置型数据（只有双击关系时发生，并且关系的tag不能为空）)
        void addFlow_Tables_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking an action link opens the same editor as the Set menu item.
            // Double-clicking a relation link only shows the mapping, and double-clicking a node
            // does nothing.
            if (FlowControl.addFlow_Tables.SelectedItem == null)
            {
                return;
            }
            else if (FlowControl.addFlow_Tables.SelectedItem.GetType() == typeof(Link))
            {
                if (FlowControl.addFlow_Tables.SelectedItem.Tag == null)
                {
                    return;
                }
                if (FlowControl.addFlow_Tables.SelectedItem.Tag.ToString() != "@RELATION")
                {
                    SetLinkType();
                }
                else
                {
                    Link link = FlowControl.addFlow_Tables.SelectedItem as Link;
                    // Builds text such as "A【x】 = B【y】" from each end's Text and Tag, showing
                    // which source field is matched to which target field. Neither end node's Tag
                    // is checked for null here.
                    string fromcolLable = link.Org.Text + "【" + link.Org.Tag.ToString() + "】";
                    string tocolLable = link.Dst.Text + "【" + link.Dst.Tag.ToString() + "】";
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowString(fromcolLable + " = " + tocolLable);
                }
            }
        }
        //目标表单添加型数据之后发生
        void addFlow_Tables_AfterAddLink(object sender, AfterAddLinkEventArgs e)
        {
            // Called after the user draws a link, so the new link gets its tag and look before it
            // can be selected or saved.
            SetLink(e);
        }

        #endregion

        #region 添加型数据操作
        //添加型数据，必须依据单选按钮选定的模式进行
        private void SetLink(AfterAddLinkEventArgs e)
        {
            // Only links without a tag are handled, and the checked radio button decides the kind.
            // In action mode the user picks an action code; cancelling the dialog leaves the link
            // without a tag and with its default look.
            if (e.Link.Tag == null && radioButton_Action.Checked)
            {
                ActionType type = new ActionType();
                type.ShowDialog();
                if (type.DialogResult != DialogResult.OK)
                {
                    return;
                }
                // Action links are drawn blue and dashed with a large closed arrow at the target
                // end; this look is how the user tells them apart from relation links.
                e.Link.Tag = type.ReturnValue;
                e.Link.Line.Style = LineStyle.StyleDash;
                e.Link.DrawColor = Color.Blue;
                e.Link.ArrowDst = new Arrow(ArrowStyle.Closed, ArrowSize.Big, ArrowAngle._0, true);
                e.Link.Refresh();
            }
            else if (e.Link.Tag == null && radioButton_Relation.Checked)
            {
                // Relation links get the fixed tag "@RELATION" and are drawn red with small open
                // arrows at both ends. SetLinkType, the context menu and double-click all test for
                // this exact tag.
                e.Link.Tag = "@RELATION";
                e.Link.Line.Style = LineStyle.StyleCuspate;
                e.Link.DrawColor = Color.Red;
                e.Link.ArrowDst = new Arrow(ArrowStyle.Simple, ArrowSize.Small, ArrowAngle._0, false);
                e.Link.ArrowOrg = new Arrow(ArrowStyle.Simple, ArrowSize.Small, ArrowAngle._0, false);
                e.Link.Refresh();
            }
        }
        #endregion
        #region 事件动作菜单控件事件
        //目标表单按钮按钮点击时发生
        private void buttonEdit_Ref_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
        {
            // Lets the user pick an input form from the "NORMINPUT" tree. The form's ID is then
            // looked up in SYS_NORM_INPUT to get the table that is drawn as the target box.
            TreeDialog dialog = new TreeDialog();
            dialog.TreeName = "NORMINPUT";
            dialog.TypeFlag = "@INPUT";
            dialog.TypeFlagDesc = "录入表单";
            BizCommon.SetWinFormPosition(dialog, buttonEdit_Ref, false);
            dialog.ShowDialog();
            if (dialog.DialogResult != DialogResult.OK)
            {
                return;
            }

            // The selected node's Tag is used directly as a Selection; its ID is the key for the
            // lookup below.
            Selection sele = dialog.ReturnNode.Tag as Selection;
            string tableID = sele.ID;

            // Single quotes in the ID are doubled, and a null ID becomes an empty string, before
            // the ID is put into the SQL text.
            string cmdString = "select TABLENAME,DESCRIPTION FROM SYS_NORM_INPUT WHERE ID = '" + (tableID ?? "").Replace("'", "''") + "'";
            DataSet ds = DACClient.GetDataSet(cmdString);

            DataTable tbl = ds.Tables[0];

            if (tbl.Rows.Count == 0)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("内容为空，不能参照引用。");
                return;
            }

            string tableName = tbl.Rows[0]["TABLENAME"].ToString();
            string tableChn = tbl.Rows[0]["DESCRIPTION"].ToString();

            //在流程控件上创建一个盒子
            ActionTager tage;
            // Creates a fresh ActionTager if the canvas has none yet, so the target table can be
            // added even before a source table has been set up.
            if (this.FlowControl.Tag == null || !(FlowControl.Tag is ActionTager))
            {
                tage = new ActionTager();
                tage.ToTop = 20;
                tage.FromTbls = new Dictionary<string, List<Node>>();
                tage.ToTbls = new Dictionary<string, List<Node>>();
                FlowControl.Tag = tage;
            }
            else
            {
                tage = (ActionTager)FlowControl.Tag;
            }
            // The returned dictionary replaces ToTbls rather than being merged into it. Check
            // counts the source and target boxes on the canvas, so a second target box is refused
            // when the page is validated.
            tage.ToTbls = NormUtility.InitToTable(tableName, FlowControl, tage.ToTop);

            FlowControl.Tag = tage;
        }

        //动作类型选中项发生变化
        private void comboBox_ActionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tip label is updated even when no command node is selected, so the help text
            // follows the combo box at all times.
            TipActionType();
            if (comboBox_ActionType.SelectedValue != null)
            {
                // The three message types switch the parameter page to the message text box, and
                // every other type switches it to the flow canvas. This visibility is what Check
                // and EventParamtersEndEdit later test to tell the two modes apart.
                if (comboBox_ActionType.SelectedValue.ToString() == "MESSAGEASK" || comboBox_ActionType.SelectedValue.ToString() == "MESSAGEWARNING" || comboBox_ActionType.SelectedValue.ToString() == "MESSAGEINFO")
                {
                    panel_MessageContainer.Visible = true;
                    panel_FlowCantainer.Visible = false;
                }
                else
                {
                    panel_MessageContainer.Visible = false;
                    panel_FlowCantainer.Visible = true;
                }
            }

            // With no node selected there is no source table to draw, so the canvas is left as it
            // is.
            if (treeView_Commands.SelectedNode == null)
            {
                return;
            }

            //清空主界面
            FlowControl.Clear();

            // Changing the action type throws away the boxes and links already drawn and starts
            // again with only the source table. EndSelect sets SelectedValue before it draws the
            // saved expression, so a saved mapping survives this reset.
            ActionTager tage = new ActionTager();
            tage.ToTop = 20;
            tage.FromTbls = new Dictionary<string, List<Node>>();
            tage.ToTbls = new Dictionary<string, List<Node>>();
            this.FlowControl.Tag = tage;

            // The selected node's Code becomes the only source table. Loaded actions and new
            // actions from AddParameter carry their command's table in Code.
            Selection sele = treeView_Commands.SelectedNode.Tag as Selection;
            if (sele != null)
            {
                List<string> fromtables = new List<string>();
                fromtables.Add(sele.Code);
                tage.FromTbls = NormUtility.InitFromTable(fromtables, FlowControl);
            }
        }
        //如果选中的是某种动作，则会在TIP控件中给出相应的提示
        private void TipActionType()
        {
            // Finds the HELP text for the current code by filtering the bound table on VALUE. If
            // no row matches, the label keeps its old text.
            DataTable tb = comboBox_ActionType.DataSource as DataTable;
            if (tb == null)
            {
                return;
            }
            if (comboBox_ActionType.SelectedValue == null)
            {
                return;
            }
            string value = comboBox_ActionType.SelectedValue.ToString();

            DataRow[] rows = tb.Select("VALUE = '" + value + "'");
            if (rows.Length > 0)
            {
                string content = rows[0]["HELP"].ToString();
                label_ActionTypeTip.Text = content;
            }
        }

        //取消点击时发生
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        //确定点击时发生
        private void button_OK_Click(object sender, EventArgs e)
        {
            // OK does nothing until a node is selected and a tab is active, so there is always a
            // page and a node for Check and EndEdit.
            if (treeView_Commands.SelectedNode == null)
            {
                return;
            }
            if (TabControl_CommProperties.SelectedIndex < 0)
            {
                return;
            }
            // The active tab is taken from the control collection by SelectedIndex. This works
            // because HideTabPage and the view switches keep only visible pages in that
            // collection.
            YaTabPage page = this.TabControl_CommProperties.Controls[TabControl_CommProperties.SelectedIndex] as YaTabPage;
            if (page == null)
            {
                return;
            }

            string mess;
            // Only the visible page is checked and saved here; the other pages were already saved
            // when the user left them through TabChanging or BeforeSelect.
            bool b = Check(page, treeView_Commands.SelectedNode, out mess);
            if (!b)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(mess);
            }
            else
            {
                // Saves the last edits into the node's Selection before closing, so the caller's
                // next read of MarkSet includes them.
                EndEdit(page, treeView_Commands.SelectedNode);
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion
        #region 命令与参数列表控件事件
        //选中之前产生
        private void treeView_Commands_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Before the selection moves, the page on screen is checked against the node being
            // left. If the check fails, the move is cancelled and the user stays on the faulty
            // node; otherwise the page is saved into that node.
            TreeNode oldNode = this.treeView_Commands.SelectedNode;
            TreeNode NewNode = e.Node;
            if (TabControl_CommProperties.SelectedIndex < 0)
            {
                return;
            }
            YaTabPage page = this.TabControl_CommProperties.Controls[TabControl_CommProperties.SelectedIndex] as YaTabPage;
            if (page == null)
            {
                return;
            }

            string mess;
            // On the first selection SelectedNode is null; Check then returns true and EndEdit
            // returns at once, so selecting the first node is never blocked.
            bool b = Check(page, treeView_Commands.SelectedNode, out mess);
            if (!b)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(mess);
                e.Cancel = true;
            }
            else
            {
                // oldNode was taken before the event did anything, so the page is saved into the
                // node being left and not into the one being selected.
                EndEdit(page, oldNode);
            }
        }
        #endregion

        #region 命令与参数标签控件事件
        //标签变化时发生
        private void TabControl_CommProperties_TabChanging(object sender, TabChangingEventArgs tcea)
        {
            // Does the same for tab switches as BeforeSelect does for node switches: the page
            // being left is checked and, if valid, saved into the selected node.
            if (treeView_Commands.SelectedNode == null)
            {
                return;
            }
            // CurrentIndex is the page being left, taken from the same control collection that the
            // view switches change.
            YaTabPage page = this.TabControl_CommProperties.Controls[tcea.CurrentIndex] as YaTabPage;
            if (page == null)
            {
                return;
            }

            string mess;
            bool b = Check(page, treeView_Commands.SelectedNode, out mess);
            if (!b)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(mess);
                tcea.Cancel = true;
            }
            else
            {
                EndEdit(page, treeView_Commands.SelectedNode);
            }
        }
        #endregion

        #region 命令与参数类型
        //命令类型选中项发生变化
        private void comboBox_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared choice has no help text to show, so it is ignored.
            if (comboBox_Type.SelectedIndex == -1)
            {
                return;
            }
            TipUserCommandType();

        }
        //如果选中的是某种命令，则会在TIP控件中给出相应的提示
        private void TipUserCommandType()
        {
            // Same lookup as TipActionType, but for the command-type list and its tip label.
            DataTable tb = comboBox_Type.DataSource as DataTable;
            if (tb == null)
            {
                return;
            }
            if (comboBox_Type.SelectedValue == null)
            {
                return;
            }
            string value = comboBox_Type.SelectedValue.ToString();

            DataRow[] rows = tb.Select("VALUE = '" + value + "'");
            if (rows.Length > 0)
            {
                string content = rows[0]["HELP"].ToString();
                label_CommTypeTip.Text = content;
            }
        }
        #endregion

        #region 工具栏控件事件
        //工具按钮点击时产生
        private void toolStrip_Tools_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Each toolbar button's Tag, set in the designer, names the operation. Separators and
            // items without a Tag are ignored.
            object tg = e.ClickedItem.Tag;
            if (tg == null)
            {
                return;
            }
            string tager = tg.ToString();

            Excute(tager);
        }
        //根据tager类型，执行不同的操作
        private void Excute(string tager)
        {
            // The cases match the button Tags "@ADDCOMM", "@ADDPARA", "@ADDPRECONDITION",
            // "@ADDENDEVENT" and "@DELNODE"; any other tag does nothing.
            switch (tager)
            {
                case "@ADDCOMM":
                    Add();
                    break;
                case "@ADDPARA":
                    AddParameter();
                    break;
                case "@ADDPRECONDITION":
                    AddPreCondition();
                    break;
                case "@ADDENDEVENT":
                    AddEndEvent();
                    break;
                case "@DELNODE":
                    if (treeView_Commands.SelectedNode != null)
                    {
                        // Removing a command node also removes its action children. The positions
                        // of the remaining nodes are not renumbered here, because GetCommandSet
                        // writes positions from the tree itself.
                        treeView_Commands.SelectedNode.Remove();
                    }
                    break;
            }
        }
        //添加新的结束后事件
        private void AddEndEvent()
        {
            // Needs a selected node with a Selection. Its Code is the table whose columns are
            // offered, so for an action node the command's table is used.
            if (treeView_Commands.SelectedNode == null)
            {
                return;
            }
            Selection com = treeView_Commands.SelectedNode.Tag as Selection;
            if (com == null)
            {
                return;
            }
            TreeDialog dialog = new TreeDialog();
            dialog.TypeFlag = "@COLUMN";
            dialog.TypeFlagDesc = "指标项";
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.NotLoadTree = true;
            // The picker is filled only with the columns of that one table. NotLoadTree stops the
            // dialog from loading its own tree, so this content is kept.
            LoadColumns(new string[] { com.Code }, dialog.Tree);
            dialog.Tree.ExpandAll();
            dialog.ShowDialog();
            if (dialog.DialogResult != DialogResult.OK)
            {
                return;
            }

            Selection sele = dialog.ReturnSelection;
            string SecondColName = sele.Value;
            // The table name is read from the parent of the chosen column node, which relies on
            // the table-over-column shape that LoadColumns builds.
            Selection parent = dialog.ReturnNode.Parent.Tag as Selection;
            string BaseTableName = parent.Value;

            // Adds a filter field to the end-event panel. Its text reaches the command's Value4
            // only when EndEventEndEdit runs, that is, when the end-event page is left or OK is
            // pressed.
            NormUtility.AddFilterCol(null, panel_EndEventContainer, BaseTableName, SecondColName, true, false);
            if (this.TabControl_CommProperties.Contains(TabPage_CommEndEvent))
            {
                this.TabControl_CommProperties.SelectedTab = TabPage_CommEndEvent;
            }
        }
        //添加新的先决条件
        private void AddPreCondition()
        {
            // Same flow as AddEndEvent, but the field goes to the precondition panel.
            if (treeView_Commands.SelectedNode == null)
            {
                return;
            }
            Selection com = treeView_Commands.SelectedNode.Tag as Selection;
            if (com == null)
            {
                return;
            }
            TreeDialog dialog = new TreeDialog();
            dialog.TypeFlag = "@COLUMN";
            dialog.TypeFlagDesc = "指标项";
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.NotLoadTree = true;
            LoadColumns(new string[] { com.Code }, dialog.Tree);
            dialog.Tree.ExpandAll();
            dialog.ShowDialog();
            if (dialog.DialogResult != DialogResult.OK)
            {
                return;
            }

            Selection sele = dialog.ReturnSelection;
            string SecondColName = sele.Value;
            Selection parent = dialog.ReturnNode.Parent.Tag as Selection;
            string BaseTableName = parent.Value;

            // The last argument is true here and false for end events. EndSelect passes the same
            // true or false to SetSQLMark for the matching panels.
            NormUtility.AddFilterCol(null, panel_PreConContainer, BaseTableName, SecondColName, true, true);
            if (this.TabControl_CommProperties.Contains(TabPage_CommPreCondition))
            {
                this.TabControl_CommProperties.SelectedTab = TabPage_CommPreCondition;
            }
        }
        //添加新节点
        private void Add()
        {
            //选择命令类型
            TreeDialog dialog = new TreeDialog();
            // A new command first needs its table; the picker lists only the tables given to this
            // dialog, and cancelling adds nothing.
            dialog.Text = "请选择命令对应的指标集";
            dialog.TypeFlag = "@TABLE";
            dialog.TypeFlagDesc = "指标集";
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.NotLoadTree = true;
            // Tables is used without a null check; the data constructor warns when it is null or
            // empty.
            LoadTables(Tables.ToArray(), dialog.Tree);
            dialog.Tree.ExpandAll();
            dialog.ShowDialog();
            if (dialog.DialogResult != DialogResult.OK)
            {
                return;
            }

            Selection sele = dialog.ReturnSelection;

            string tableName = sele.Value;
            string commname = "命令名称";
            // A fresh Guid stands in until save; GetCommandSet gives every command a new ID
            // anyway.
            string id = Guid.NewGuid().ToString();

            TreeNode commnode = new TreeNode(commname, 0, 0);
            Selection newsele = new Selection();
            newsele.ID = id;
            newsele.Text = commname;
            newsele.TypeFlag = "@COMMAND";
            newsele.Flag = "CUSTOM";
            // The starting Offset is the number of top-level nodes so far, for example 2 when two
            // commands exist, which puts the new command last.
            newsele.Offset = treeView_Commands.Nodes.Count;
            newsele.ToolTip = commname;
            newsele.Code = tableName;
            commnode.Tag = newsele;
            this.treeView_Commands.Nodes.Add(commnode);
            // Selecting the node runs BeforeSelect, which saves the previous node's page, and
            // AfterSelect, which fills the pages from this node. When BeforeSelect cancels the
            // move, nothing more is done; otherwise the lines below reset the panels and fields
            // to empty defaults.
            this.treeView_Commands.SelectedNode = commnode;
            if (this.treeView_Commands.SelectedNode != commnode)
            {
                return;
            }

            //清空主界面
            panel_PreConContainer.Controls.Clear();
            // The precondition and end-event panels are emptied so the fields of the previous
            // command do not appear under the new one.
            panel_EndEventContainer.Controls.Clear();

            textBox_Name.Text = commname;
            textBox_ToolTip.Text = "";
            // Resets the type to the first entry, which fires the tip update through
            // comboBox_Type_SelectedIndexChanged.
            if (comboBox_Type.Items.Count > 0)
            {
                comboBox_Type.SelectedIndex = 0;
            }

            //转换Tab页
            this.SetCommandView();
        }
        //添加新结点
        private void AddParameter()
        {
            // A new action always belongs to a command. If an action is selected, the action is
            // added to that action's parent command.
            if (this.treeView_Commands.SelectedNode == null)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请选中命令节点");
                return;
            }
            Selection sele = this.treeView_Commands.SelectedNode.Tag as Selection;
            TreeNode commnode = null;
            // Nodes whose TypeFlag is neither "@COMMAND" nor "@ACTION" are ignored.
            if (sele.TypeFlag == "@COMMAND")
            {
                commnode = this.treeView_Commands.SelectedNode;
            }
            else if (sele.TypeFlag == "@ACTION")
            {
                commnode = this.treeView_Commands.SelectedNode.Parent;
            }
            else
            {
                return;
            }
            sele = commnode.Tag as Selection;

            string actionName = "动作名称";
            string actionID = Guid.NewGuid().ToString();

            TreeNode actionnode = new TreeNode(actionName, 1, 1);
            Selection actionsele = new Selection();
            actionsele.ID = actionID;
            actionsele.Text = actionName;
            // The starting Offset is the number of existing actions, so the new one comes last;
            // Length 1 is the run count shown in numericUpDown_ExcuteTimes.
            actionsele.Offset = commnode.Nodes.Count;
            actionsele.Length = 1;
            actionsele.TypeFlag = "@ACTION";
            actionsele.Flag = "DATAADD";
            actionsele.Value5 = "";

            // Links the action to its command through ID and name, and copies the command's table
            // into Code so the source box and the column pickers know which table to use.
            actionsele.Value1 = sele.ID;
            actionsele.Value2 = sele.Text;
            actionsele.Code = sele.Code;
            actionnode.Tag = actionsele;
            commnode.Nodes.Add(actionnode);
            // Selecting the new node runs the BeforeSelect and AfterSelect handlers; unless
            // BeforeSelect cancels the move, the lines after it reset the action fields to their
            // defaults.
            this.treeView_Commands.SelectedNode = actionnode;
            if (this.treeView_Commands.SelectedNode != actionnode)
            {
                return;
            }

            this.textBox_ActionName.Text = actionName;
            label_ActionTypeTip.Text = "";
            this.numericUpDown_ExcuteTimes.Value = 1;
            if (comboBox_ActionType.Items.Count > 0)
            {
                comboBox_ActionType.SelectedIndex = 0;
            }

            this.SetParameterView();

            //清空主界面
            FlowControl.Clear();

            // Starts a blank mapping with the command's table as the only source box and no target
            // yet; the target is added later through buttonEdit_Ref.
            ActionTager tage = new ActionTager();
            tage.ToTop = 20;
            tage.FromTbls = new Dictionary<string, List<Node>>();
            tage.ToTbls = new Dictionary<string, List<Node>>();

            this.FlowControl.Tag = tage;


            //在流程控件上创建一个盒子
            List<string> fromtables = new List<string>();
            fromtables.Add(actionsele.Code);
            tage.FromTbls = NormUtility.InitFromTable(fromtables, FlowControl);
        }
        //检查页面只被选定时，相关内容是否正确
        private bool Check(YaTabPage page, TreeNode Node, out string mess)
        {
            // Returns true when the page or node is missing, so callers can always go on. Each
            // failed rule adds a numbered line to mess; for example, an empty name and no type on
            // the property page give "1. …" and "2. …" lines.
            mess = "";
            if (page == null || Node == null)
            {
                return true;
            }
            bool rs = true;
            int i = 0;
            Selection sele = Node.Tag as Selection;

            // Precondition and end-event pages have no required input and always pass.
            if (page == this.TabPage_CommPreCondition)
            {
                return true;
            }
            else if (page == this.TabPage_CommProperty)
            {
                // Command properties need a non-empty name and a selected type.
                if (string.IsNullOrEmpty(this.textBox_Name.Text))
                {
                    i++;
                    mess = mess + i.ToString() + ". 命令名称不得为空！\r\n";
                    rs = false;
                }
                if (this.comboBox_Type.SelectedValue == null)
                {
                    i++;
                    mess = mess + i.ToString() + ". 命令类型不得为空！\r\n";
                    rs = false;
                }
            }
            else if (page == this.TabPage_CommEndEvent)
            {
                return true;
            }
            else if (page == this.TabPage_CommEventProperty)
            {
                if (string.IsNullOrEmpty(this.textBox_ActionName.Text))
                {
                    i++;
                    mess = mess + i.ToString() + ". 动作名称不得为空！\r\n";
                    rs = false;
                }
                if (this.comboBox_ActionType.SelectedValue == null)
                {
                    i++;
                    mess = mess + i.ToString() + ". 动作类型不得为空！\r\n";
                    rs = false;
                }
                // The run count must be at least 1; a value of 0 fails here even though the
                // control itself allows it.
                if (this.numericUpDown_ExcuteTimes.Value < 1)
                {
                    i++;
                    mess = mess + i.ToString() + ". 执行次数不得小于1！\r\n";
                    rs = false;
                }
            }
            else if (page == this.TabPage_CommEventParameters)
            {
                if (this.comboBox_ActionType.SelectedValue == null)
                {
                    i++;
                    mess = mess + i.ToString() + ". 动作类型不得为空！\r\n";
                    rs = false;
                }
                if (this.comboBox_ActionType.SelectedValue != null)
                {
                    // For the four data actions, the canvas may hold at most two table boxes, one
                    // source and one target; for example, a source plus two targets gives a count
                    // of 3 and fails.
                    if (comboBox_ActionType.SelectedValue.ToString() == "DATAADD" || comboBox_ActionType.SelectedValue.ToString() == "DATAMODI" || comboBox_ActionType.SelectedValue.ToString() == "DATADELL" || comboBox_ActionType.SelectedValue.ToString() == "SAVECRTHISTORY")
                    {
                        int count = 0;
                        for (int z = 0; z < FlowControl.addFlow_Tables.Nodes.Count; z++)
                        {
                            if (FlowControl.addFlow_Tables.Nodes[z].Tag != null && (FlowControl.addFlow_Tables.Nodes[z].Tag.ToString() == "@FROMTABLE" || FlowControl.addFlow_Tables.Nodes[z].Tag.ToString() == "@TOTABLE"))
                            {
                                count++;
                            }
                        }
                        if (count > 2)
                        {
                            i++;
                            mess = mess + i.ToString() + ". 目标表单不得超过1个！\r\n";
                            rs = false;
                        }
                    }

                    // Message actions need text in the content box; the check uses the panel's
                    // visibility, which the action type set.
                    if (panel_MessageContainer.Visible && string.IsNullOrEmpty(this.textBox_Content.Text))
                    {
                        i++;
                        mess = mess + i.ToString() + ". 消息内容不得为空！\r\n";
                        rs = false;
                    }

                    // Data add and data modify need both kinds of link. Going by the messages, a
                    // false second flag means no relation link and a false first flag means no
                    // field-to-field operation arrow.
                    if (comboBox_ActionType.SelectedValue.ToString() == "DATAADD" || comboBox_ActionType.SelectedValue.ToString() == "DATAMODI")
                    {
                        ActionTager tage = (ActionTager)FlowControl.Tag;
                        if (tage.ToTbls != null)
                        {
                            bool aorow1;
                            bool aorow2;
                            NormUtility.CheckAction(tage.ToTbls, out aorow1, out aorow2);
                            if (!aorow2)
                            {
                                i++;
                                mess = mess + i.ToString() + ". 数据增加或者修改的动作不能没有关系！\r\n";
                                rs = false;
                            }
                            if (!aorow1)
                            {
                                i++;
                                mess = mess + i.ToString() + ". 数据增加或者修改的动作不能没有操作，也就是字段A到字段B的箭头指向！\r\n";
                                rs = false;
                            }
                        }
                    }
                    // Delete and history actions need only a relation link; a missing operation
                    // arrow is not reported for them.
                    if (comboBox_ActionType.SelectedValue.ToString() == "DATADELL" || comboBox_ActionType.SelectedValue.ToString() == "SAVECRTHISTORY")
                    {
                        ActionTager tage = (ActionTager)FlowControl.Tag;
                        if (tage.ToTbls != null)
                        {
                            bool aorow1;
                            bool aorow2;
                            NormUtility.CheckAction(tage.ToTbls, out aorow1, out aorow2);
                            if (!aorow2)
                            {
                                i++;
                                mess = mess + i.ToString() + ". 数据删除或者历史记录的动作不能没有关系！！\r\n";
                                rs = false;
                            }
                        }
                    }
                }
            }
            return rs;
        }
        //某页面不再被选定时，相关内容需保存
        private void EndEdit(YaTabPage page, TreeNode Node)
        {
            // Writes the page that is being left into the node's Selection. The page decides which
            // fields are written.
            if (page == null || Node == null)
            {
                return;
            }

            Selection selectN = Node.Tag as Selection;

            // Each page writes only into a node of its own kind, so command pages never change an
            // action's Selection and action pages never change a command's.
            if (page == this.TabPage_CommPreCondition)
            {
                if (selectN.TypeFlag == "@COMMAND")
                {
                    PreconditionEndEdit(Node, selectN);
                }
            }
            else if (page == this.TabPage_CommProperty)
            {
                if (selectN.TypeFlag == "@COMMAND")
                {
                    CommPropertyEndEdit(Node, selectN);
                }
            }
            else if (page == this.TabPage_CommEndEvent)
            {
                if (selectN.TypeFlag == "@COMMAND")
                {
                    EndEventEndEdit(Node, selectN);
                }
            }
            else if (page == this.TabPage_CommEventProperty)
            {
                if (selectN.TypeFlag == "@ACTION")
                {
                    EventPropertyEndEdit(Node, selectN);
                }
            }
            else if (page == this.TabPage_CommEventParameters)
            {
                if (selectN.TypeFlag == "@ACTION")
                {
                    EventParamtersEndEdit(Node, selectN);
                }
            }
        }

        //事件参数页面修改之后的操作
        private void EventParamtersEndEdit(TreeNode Node, Selection sele)
        {
            // Without an ActionTager on the canvas, or without a chosen type, Value5 keeps its old
            // content.
            if (FlowControl.Tag == null || !(FlowControl.Tag is ActionTager))
            {
                return;
            }
            if (comboBox_ActionType.SelectedValue == null)
            {
                return;
            }

            // Value5 holds the message text for message actions and the serialized canvas for data
            // actions; EndSelect reads it back the same way, based on the action type.
            if (panel_MessageContainer.Visible)
            {
                sele.Value5 = this.textBox_Content.Text;
            }
            else
            {
                ActionTager tage = (ActionTager)this.FlowControl.Tag;

                // The expression is built from the target boxes only, together with the action
                // code; SerializeAction and DeSerializeAction in EndSelect must agree on its
                // format.
                string ActionExpress = NormUtility.SerializeAction(tage.ToTbls, comboBox_ActionType.SelectedValue.ToString());

                sele.Value5 = ActionExpress;

            }
            Node.Tag = sele;
        }
        //事件属性页面修改之后的操作
        private void EventPropertyEndEdit(TreeNode Node, Selection sele)
        {
            // The name is copied to the node's text as well, so the tree shows the new name at
            // once.
            sele.Text = this.textBox_ActionName.Text;
            Node.Text = sele.Text;
            if (this.comboBox_ActionType.SelectedValue != null)
            {
                sele.Flag = this.comboBox_ActionType.SelectedValue.ToString();
            }
            // The run count is stored in Length and is written as ROUND by GetCommandSet.
            sele.Length = (int)this.numericUpDown_ExcuteTimes.Value;
            Node.Tag = sele;
        }
        //命令属性页面修改之后的操作
        private void CommPropertyEndEdit(TreeNode Node, Selection sele)
        {
            // Also renames the tree node; a cleared type choice keeps the old Flag.
            sele.Text = this.textBox_Name.Text;
            Node.Text = sele.Text;
            if (comboBox_Type.SelectedValue != null)
            {
                sele.Flag = comboBox_Type.SelectedValue.ToString();
            }
            sele.ToolTip = this.textBox_ToolTip.Text;
            Node.Tag = sele;
        }
        //结束后事件页面修改之后的操作
        private void EndEventEndEdit(TreeNode Node, Selection sele)
        {
            // The end-event panel is turned into text and kept in Value4, which becomes ENDCON on
            // save.
            string command = NormUtility.GetSQLMark(panel_EndEventContainer, false);

            sele.Value4 = command;
            Node.Tag = sele;
        }
        //应用条件页面修改之后的操作
        private void PreconditionEndEdit(TreeNode Node, Selection sele)
        {
            // The precondition panel is turned into text and kept in Value3, which becomes PRECON
            // on save.
            string Command = NormUtility.GetSQLMark(panel_PreConContainer, false);

            sele.Value3 = Command;
            Node.Tag = sele;
        }
        //选中某个结点后相关参数的设置方法
        private void EndSelect(TreeNode Node)
        {
            // Fills the pages from the selected node. A command fills its filter panels and
            // properties; an action fills its properties and then either the message text or the
            // canvas.
            Selection sele = Node.Tag as Selection;
            if (sele.TypeFlag == "@COMMAND")
            {
                SetCommandView();
                string pre = sele.Value3;
                // Rebuilds each panel from the text saved in Value3 or Value4, using the same true
                // or false per panel as AddFilterCol in AddPreCondition and AddEndEvent.
                NormUtility.SetSQLMark(panel_PreConContainer, pre, true);

                string end = sele.Value4;
                NormUtility.SetSQLMark(panel_EndEventContainer, end, false);


                this.textBox_Name.Text = sele.Text;
                if (!string.IsNullOrEmpty(sele.Flag))
                {
                    // An empty Flag leaves the combo box on its current choice rather than
                    // clearing it.
                    this.comboBox_Type.SelectedValue = sele.Flag;
                }
                this.textBox_ToolTip.Text = sele.ToolTip;
            }

            if (sele.TypeFlag == "@ACTION")
            {
                SetParameterView();

                this.textBox_ActionName.Text = sele.Text;
                if (!string.IsNullOrEmpty(sele.Flag))
                {
                    // Setting the type can fire comboBox_ActionType_SelectedIndexChanged, which
                    // resets the canvas and sets the panel visibility; that is why the canvas is
                    // cleared and drawn again below, after this line.
                    this.comboBox_ActionType.SelectedValue = sele.Flag;
                }
                this.numericUpDown_ExcuteTimes.Value = sele.Length;

                string express = sele.Value5;
                // A fresh ActionTager is made for each selection, so boxes from the previously
                // selected action never carry over.
                FlowControl.Clear();
                ActionTager tage = new ActionTager();
                tage.FromTbls = new Dictionary<string, List<Node>>();
                tage.ToTbls = new Dictionary<string, List<Node>>();
                tage.ToTop = 20;
                FlowControl.Tag = tage;
                if (comboBox_ActionType.SelectedValue != null)
                {
                    if (comboBox_ActionType.SelectedValue.ToString() == "MESSAGEASK" || comboBox_ActionType.SelectedValue.ToString() == "MESSAGEWARNING" || comboBox_ActionType.SelectedValue.ToString() == "MESSAGEINFO")
                    {
                        this.textBox_Content.Text = express;
                    }
                    else
                    {
                        // Redraws the saved boxes and links from Value5 and fills the tager's
                        // source and target dictionaries through the out parameters. The tager is
                        // then stored on the canvas again.
                        NormUtility.DeSerializeAction(express, FlowControl, tage.ToTop, out tage.FromTbls, out tage.ToTbls);
                    }
                }
                FlowControl.Tag = tage;
            }

        }
        #endregion

        #region 得到表达式
        //得到命令字符串
        private DataSet GetCommandSet()
        {
            // Gets an empty dataset with the COMMANDS and ACTIONS tables and fills it only from
            // the tree, so the loaded MarkSet rows are not reused. Each top-level node becomes a
            // command and each child node one of its actions.
            DataSet tagset = NormUtility.GetMainSubUIStruct();

            for (int i = 0; i < treeView_Commands.Nodes.Count; i++)
            {
                TreeNode commNode = treeView_Commands.Nodes[i];
                Selection commsele = commNode.Tag as Selection;

                // Every command gets a new ID here, and its actions point to that new ID through
                // COMMID, so the rows stay linked even though the IDs differ from the loaded ones.
                string ID = Guid.NewGuid().ToString();

                DataRow commrow = tagset.Tables["COMMANDS"].NewRow();
                commrow["ID"] = ID;
                commrow["COMMNAME"] = commsele.Text;
                commrow["COMMTYPE"] = commsele.Flag;
                // COMMLEVEL is the command's position in the tree; for example, the second command
                // gets 1, whatever Offset held.
                commrow["COMMLEVEL"] = i;
                commrow["DEMOS"] = commsele.ToolTip;
                commrow["TABLENAME"] = commsele.Code;
                commrow["PRECON"] = commsele.Value3;
                commrow["ENDCON"] = commsele.Value4;
                tagset.Tables["COMMANDS"].Rows.Add(commrow);

                for (int j = 0; j < commNode.Nodes.Count; j++)
                {
                    TreeNode actionnode = commNode.Nodes[j];
                    Selection actionsele = actionnode.Tag as Selection;

                    DataRow actionrow = tagset.Tables["ACTIONS"].NewRow();
                    actionrow["ID"] = Guid.NewGuid().ToString();
                    actionrow["COMMNAME"] = commrow["COMMNAME"];
                    // INDEX is the action's position under its command, so a command with three
                    // actions gives 0, 1 and 2; ROUND takes the run count kept in Length.
                    actionrow["INDEX"] = j;
                    actionrow["ACTIONTYPE"] = actionsele.Flag;
                    actionrow["EXPRESSION"] = actionsele.Value5;
                    actionrow["ROUND"] = actionsele.Length;
                    actionrow["DEMOS"] = actionsele.Text;
                    actionrow["COMMID"] = ID;
                    tagset.Tables["ACTIONS"].Rows.Add(actionrow);
                }
            }

            return tagset;
        }
        #endregion
    }
}
