/*
 * Implements an administrative designer control. A user opens a saved data-entry layout from a
 * category tree, edits its main and detail sheet sets, navigation tree, quick filters, commands,
 * plug-ins and toolbar icons, and writes the result back as UTF-8 XML. Toolbar buttons and context
 * menus carry command strings such as "@SAVE" in their Tag. Menu clicks are handed to
 * ExcuteToolStripItem, and host messages reach Excute through InvokeMessage; Excute raises a
 * before-event, dispatches on the string, then raises an after-event. LoadInputView clears all
 * state, deserializes the stored XML into the containers and CommandsSet, then reapplies stored
 * toolbar icon edits. Sheet-set events on the containers rebuild MainCell, SubCell and their
 * toolbars and set Dirty, which blocks closing and triggers a save prompt before another layout is
 * opened.
 */
using FarPoint.Win.Spread;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.Controls;
using Cyroto.Client.Controls.Tab;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;
using Ys = Cyroto.Client.Selection; 

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 万能录入解决方案-超级问卷设计器
    /// </summary>
    public class NewDataInputDesigner : ContainerWithDetailControls
    {
        #region 变量定义
        /// <summary>
        /// 命令结构看
        /// </summary>
        public DataSet CommandsSet
        {
            // Builds the command/action/interface structure from NormUtility on first read and
            // keeps it in _CommandsSet. LoadInputView later replaces that field through
            // DeSerializeMainSubInputUI's out parameter, and ClearAll resets it to a fresh
            // structure. Readers such as SetCommands and RegInterfaces therefore get the structure
            // belonging to the layout that is open now.
            get
            {
                if (_CommandsSet == null)
                {
                    _CommandsSet = NormUtility.GetMainSubUIStruct();
                }
                return _CommandsSet;
            }
            // The setter stores the given set as it is; if null is stored, the getter builds a new
            // structure on the next read.
            set { _CommandsSet = value; }
        }
        #region 公式解析定义的公式参数
        /// <summary>
        /// 单元格公式解析时提供的参数,键值对：<值key,值desc>
        /// </summary>
        protected Dictionary<string, string> Parameters = new Dictionary<string, string>();
        #endregion

        #region 页面设计定义变量
        /// <summary>
        /// 是否脏数据
        /// </summary>
        protected bool Dirty = false;

        /// <summary>
        /// 视图ID
        /// </summary>
        protected string ViewID = "";

        /// <summary>
        /// //视图结构
        /// </summary>
        protected DataSet _CommandsSet = null;

        /// <summary>
        /// 主单元格
        /// </summary>
        protected CellControl MainCell;

        /// <summary>
        /// 子单元格
        /// </summary>
        protected CellControl SubCell;

        /// <summary>
        /// 当前明细表中选中的列
        /// </summary>
        GridColumn CurrentDetailColumn = null;

        /// <summary>
        /// 当前激活的过滤条件控件
        /// </summary>
        Control CurrentActiveConditionControl;

        /// <summary>
        /// 明细表统计提示
        /// </summary>
        ToolTip tip;

        /// <summary>
        /// 统计提示已显示的次数
        /// </summary>
        int tipShowTimes = -1;

        /// <summary>
        /// 主表工具条中可编辑图标的按钮
        /// </summary>
        List<ToolStripButton> MainIconEditList;

        /// <summary>
        /// 子表工具条中可编辑图标的按钮
        /// </summary>
        List<ToolStripButton> SubIconEditList;

        /// <summary>
        /// 各子表页对应的可编辑图标的按钮
        /// </summary>
        Dictionary<FATabStripItem, List<ToolStripButton>> SubIconEditDic;
        #endregion

        #region 运行模式定义
        /// <summary>
        /// 该派生采用运行模式时标识主表是否为空
        /// </summary>
        bool _HaveMainTable = true;
        #endregion

        /// <summary>
        /// Designer component container. InitializeComponent creates it and Dispose releases it
        /// when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region 构造函数
        /// <summary>
        /// Wires the Load handler, where all runtime setup happens, and seeds Parameters with the
        /// context tokens used for formula parsing and by the context-variable dialog.
        /// SetContextGlobalVar builds a SQL IN list from these keys, so the dictionary must hold at
        /// least one entry.
        /// </summary>
        public NewDataInputDesigner()
            : base()
        {
            this.Load += new EventHandler(NewDataInputDesigner_Load);
            Parameters.Clear();
            // Each key is the token text as it appears in formulas and in the stored
            // base-parameter rows; each value is the caption shown for that token in the context
            // dialog.
            Parameters.Add("@USER", "当前用户");
            Parameters.Add("@ROLE", "当前角色");
            Parameters.Add("@POSITION", "当前岗位");
            Parameters.Add("@DEP", "当前部门");
            Parameters.Add("@NOW", "现在");
            Parameters.Add("@TODAY", "今天");
            Parameters.Add("@THISMONTH", "本月");
            Parameters.Add("@THISYEAR", "今年");
        }


        #endregion

        #region 属性定义

        /// <summary>
        /// 该属性在该派生运行状态下设置时想该派生注明是否有主表,
        /// </summary>
        public bool HaveMainTable
        {
            // In runtime mode LoadInputView sets this from whether MainTableContainer received any
            // controls; in design mode it keeps its initial true.
            get { return _HaveMainTable; }
            set { _HaveMainTable = value; }
        }
        #endregion

        #region 虚函数、抽象函数

        #region 虚函数、抽象函数
        /// <summary>
        /// 加载界面
        /// </summary>
        protected override void LoadUI()
        {

        }

        /// <summary>
        /// 加载工具条
        /// </summary>
        protected override void LoadTool()
        {
            // Each button's Tag is the command string that Excute compares against; Text and Image
            // are only what the user sees. Renaming a tag here means the matching branch in Excute
            // must be renamed too, or the click does nothing.
            ToolStripButton tool = new ToolStripButton();
            tool.Text = "新建类型";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @ADDTYPE runs AddInputType, which adds a category row under the selected root or
            // category node.
            tool.Tag = "@ADDTYPE";
            tool.Image = Cyroto.Client.Resources.IcoResource.Add;
            ToolStrip_Main.Items.Add(tool);

            tool = new ToolStripButton();
            tool.Text = "新建录入";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @ADDTABLE runs AddNormTable, which inserts a layout row of view type MAINSUBFM under
            // the selected node's category and opens it at once.
            tool.Tag = "@ADDTABLE";
            tool.Image = Cyroto.Client.Resources.IcoResource.NewAdd;
            ToolStrip_Main.Items.Add(tool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tool = new ToolStripButton();
            tool.Text = "删除";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @DEL is handled by DeleteInputList on the layout tree. It is a different string from
            // the @DELETE that Excute only treats as a dirty marker.
            tool.Tag = "@DEL";
            tool.Image = Cyroto.Client.Resources.IcoResource.NewDel;
            ToolStrip_Main.Items.Add(tool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tool = new ToolStripButton();
            tool.Text = "保存";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @SAVE writes the current layout under ViewID through Save.
            tool.Tag = "@SAVE";
            tool.Image = Cyroto.Client.Resources.IcoResource.save;
            ToolStrip_Main.Items.Add(tool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tool = new ToolStripButton();
            tool.Text = "表关系";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @ALLRELATIONSET goes to AllSetSheetRelation, which hands the work to
            // NormUtility.SetAllSheetRelation without passing any designer state.
            tool.Tag = "@ALLRELATIONSET";
            tool.Image = Cyroto.Client.Resources.IcoResource.server;
            ToolStrip_Main.Items.Add(tool);

            tool = new ToolStripButton();
            tool.Text = "用户菜单";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @SETCOMMANDS opens the command editor on a copy of CommandsSet; only OK writes its
            // result back.
            tool.Tag = "@SETCOMMANDS";
            tool.Image = Cyroto.Client.Resources.IcoResource.dll; 
            ToolStrip_Main.Items.Add(tool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tool = new ToolStripButton();
            tool.Text = "主表表单";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @MAINSHEET opens the sheet picker limited to one table for the main container.
            tool.Tag = "@MAINSHEET";
            tool.Image = Cyroto.Client.Resources.IcoResource.Cells;
            ToolStrip_Main.Items.Add(tool);

            tool = new ToolStripButton();
            tool.Text = "快速查询";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @MAINQUICKSELECT adds a filter item bound to the field under the main sheet's active
            // cell.
            tool.Tag = "@MAINQUICKSELECT";
            tool.Image = Cyroto.Client.Resources.IcoResource.select;
            ToolStrip_Main.Items.Add(tool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tool = new ToolStripButton();
            tool.Text = "子表表单";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @SUBSHEET opens the sheet picker for the sub container without the one-table limit,
            // so several detail sheets can be chosen.
            tool.Tag = "@SUBSHEET";
            tool.Image = Cyroto.Client.Resources.IcoResource.selectall;
            ToolStrip_Main.Items.Add(tool);

            tool = new ToolStripButton();
            tool.Text = "子表公式";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @SUBSHEETFML opens the formula dialog on the sub cell and stores its formulas as
            // CrossFormulars.
            tool.Tag = "@SUBSHEETFML";
            tool.Image = Cyroto.Client.Resources.IcoResource.cell;
            ToolStrip_Main.Items.Add(tool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());


            tool = new ToolStripButton();
            tool.Text = "导航树";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @SETNAVTREE lets the user pick a stored tree and makes it the navigation tree's
            // single sheet entry.
            tool.Tag = "@SETNAVTREE";
            tool.Image = Cyroto.Client.Resources.IcoResource.GoodSelect;
            ToolStrip_Main.Items.Add(tool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tool = new ToolStripButton();
            tool.Text = "注册插件";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            tool.Tag = "@INTERFACES";
            // ImageTransparentColor is set to magenta on the three buttons that follow, so magenta
            // pixels in their bitmaps are drawn as transparent.
            tool.ImageTransparentColor = System.Drawing.Color.Magenta;
            tool.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_alignment;
            ToolStrip_Main.Items.Add(tool);

            tool = new ToolStripButton();
            tool.Text = "设置上下文变量";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @CONTEXTGLOBALVAR edits which base parameter each context token in Parameters is
            // mapped to.
            tool.Tag = "@CONTEXTGLOBALVAR";
            tool.ImageTransparentColor = System.Drawing.Color.Magenta;
            tool.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_BindingNavigator;
            ToolStrip_Main.Items.Add(tool);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            tool = new ToolStripButton();
            tool.Text = "更改界面图标与文本";
            tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // @MODIFYICON collects the main and sub toolbar buttons for the icon dialog and
            // reapplies the stored edits after OK.
            tool.Tag = "@MODIFYICON";
            tool.ImageTransparentColor = System.Drawing.Color.Magenta;
            tool.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_Edit;
            ToolStrip_Main.Items.Add(tool);
        }

        /// <summary>
        /// 加载菜单
        /// </summary>
        protected override void LoadMenu()
        {
            // Menu items come from CopyToolItemToMenu; whatever tags they carry reach Excute the
            // same way toolbar tags do.
            CopyToolItemToMenu();
        }
        /// <summary>
        /// 菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void menu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Shared by every context menu built in SetContextMenu. The clicked item's Tag carries
            // the command string that ExcuteToolStripItem receives.
            ToolStripItem item = e.ClickedItem;
            ExcuteToolStripItem(item);
        }
        #endregion

        #endregion

        #region 窗体事件

        //窗体加载
        void NewDataInputDesigner_Load(object sender, EventArgs e)
        {
            // Returns in the forms designer so that none of the database loads or handler wiring
            // below run at design time.
            if (DesignMode)
                return;
            // The left panel starts 1 pixel wide and disabled, and the middle panel starts
            // disabled. LoadInputView widens the left panel to 200 and enables both once a layout
            // opens.
            this.panel_LayoutLeft.Width = 1;
            this.panel_LayoutLeft.Enabled = false;
            this.panel_LayoutMiddle.Enabled = false;
            // Context menus are attached first. LoadInputListTree then binds the layout tree's
            // edit, double-click and drag handlers and fills it from the NORMINPUTRUN tree.
            // LoadComputeType completes the start-up sequence.
            SetContextMenu();
            this.LoadInputListTree();
            this.LoadComputeType();

            //解绑、绑定各类事件
            this.MainTableContainer.SheetsSetted -= new SheetSetted(Sheet_SheetsSetted);
            // Each handler is removed before it is added, so if Load runs again there is still
            // exactly one subscription per event and no handler fires twice.
            this.SubTableContainer.SheetsSetted -= new SheetSetted(Sheet_SheetsSetted);
            this.NavigateTree.SheetsSetted -= new SheetSetted(cyrotoTreeView_Navigater_SheetsSetted);
            this.DetailDataGridControl.Click -= new EventHandler(DetailDataGridControl_Click);

            // Both table containers share Sheet_SheetsSetted, which tells them apart through
            // e.Control. The navigation tree and the dynamic tree each have their own loader.
            this.MainTableContainer.SheetsSetted += new SheetSetted(Sheet_SheetsSetted);
            this.SubTableContainer.SheetsSetted += new SheetSetted(Sheet_SheetsSetted);
            this.NavigateTree.SheetsSetted += new SheetSetted(cyrotoTreeView_Navigater_SheetsSetted);
            this.DetailDataGridControl.Click += new EventHandler(DetailDataGridControl_Click);

            this.SubToolBarControl.TabStripItemSelectionChanged -= new TabStripItemChangedHandler(SubToolBarControl_TabStripItemSelectionChanged);
            // Keeps the sub cell's active sheet in step with the tab the user selects in
            // SubToolBarControl.
            this.SubToolBarControl.TabStripItemSelectionChanged += new TabStripItemChangedHandler(SubToolBarControl_TabStripItemSelectionChanged);

            this.DynamicTree.SheetsSetted -= new SheetSetted(DynamicTree_SheetsSetted);
            this.DynamicTree.SheetsSetted += new SheetSetted(DynamicTree_SheetsSetted);

            this.AddDetailColButton.Click -= new EventHandler(AddDetailColButton_Click);
            this.DelDetailColButton.Click -= new EventHandler(DelDetailColButton_Click);
            this.AddDetailColButton.Click += new EventHandler(AddDetailColButton_Click);
            // The add and delete buttons work on the detail grid's column set; DelDetailCol relies
            // on the column recorded by DetailDataGridControl_Click.
            this.DelDetailColButton.Click += new EventHandler(DelDetailColButton_Click);

            this.MainSheetToolBar.ButtonClicked -= new ButtonClickHandler(MainSheetToolBar_ButtonClicked);
            this.MainSheetToolBar.ButtonClicked += new ButtonClickHandler(MainSheetToolBar_ButtonClicked);

            // The right tool panel is made visible only in design mode; a runtime subclass leaves
            // its visibility as the layout defines it.
            if (!this.ISRuntimeMode)
            {
                this.panel_LayoutRight.Visible = true;
            }


            // The footer row is enabled on the detail grid because that is where the statistics
            // hint in GridViewHandler_MouseEntered points the user.
            this.DetailDataGridView.OptionsView.ShowFooter = true;

            // The combo-data tab page is removed from TabControl_Datas, so this designer does not
            // offer it.
            this.TabControl_Datas.Controls.Remove(TabPage_ComboData);
            // The grid handler's MouseEntered event drives the statistics balloon and the help
            // prompt; it is unsubscribed first for the same reason as the other handlers.
            this.DetailDataGridView.GridViewHandler.MouseEntered -= new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.OnMouseEnterHandler(GridViewHandler_MouseEntered);
            this.DetailDataGridView.GridViewHandler.MouseEntered += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.OnMouseEnterHandler(GridViewHandler_MouseEntered);
        }

        /// <summary>
        /// Shows a balloon hint near the bottom of the detail grid. When a help question keyed to
        /// statistics exists, it also sends a help-agent message that points at that question's
        /// video. The ToolTip is created once, and its Popup handler starts the timer that hides
        /// it. The surrounding catch swallows every exception, so a missing help entry or a
        /// disposed control does not break mouse handling.
        /// </summary>
        void GridViewHandler_MouseEntered(GridHitInfo hi)
        {
            try
            {
                if (tip == null)
                {
                    tip = new ToolTip();
                    tip.IsBalloon = true;
                    tip.Popup -= new PopupEventHandler(tip_Popup);
                    tip.Popup += new PopupEventHandler(tip_Popup);
                }
                // tipShowTimes starts at -1 and rises by one per show, so the balloon appears
                // while the count is -1, 0, 1, 2 and 3. That is five times in all; at 4 the empty
                // branch skips it.
                if (tipShowTimes > 3) { }
                else
                {
                    // The balloon is placed 20 pixels from the grid's left edge and 48 pixels
                    // above its bottom edge, close to the footer that Load switched on.
                    tip.Show("在此处底部点击右键可以进行统计", this.DetailDataGridControl, 20, this.DetailDataGridControl.Height - 48);
                    tipShowTimes++;
                }

                // The help lookup runs on every mouse entry, whatever the five-show limit on the
                // balloon has reached.
                if (QuestionManager.FindQuestionByKey("统计查询"))
                {
                    QuestionInfo info = QuestionManager.GetQuestionByKey("统计查询");
                    // The video path is the client's local start folder joined to the question's
                    // relative VideoPath with a backslash.
                    string path = ClientLoginInfos.ClientLoginInfo.LocalStartPath + "\\" + info.VideoPath;
                    CyrotoForm.SendAgentMessage(info.QuestionID, HelpViewType.VIDEODEMON, path, "您知道如何快速地统计数据吗？点击此处立即查看相关视频", path);
                }
            }
            catch { }
        }

        void tip_Popup(object sender, PopupEventArgs e)
        {
            // Records when the balloon appeared, so that timer_Tick can measure its age against
            // this moment.
            TipStart = DateTime.Now;
            if (timer == null)
            {
                timer = new Timer();
                // Enabled = true already starts a new timer. The Start call below restarts it on
                // later popups, after timer_Tick has stopped it.
                timer.Enabled = true;
                timer.Interval = 1000;
                timer.Tick -= new EventHandler(timer_Tick);
                timer.Tick += new EventHandler(timer_Tick);

            }
            timer.Start();
        }

        /// <summary>
        /// Time of the most recent balloon popup, compared with DateTime.Now on each tick.
        /// </summary>
        private DateTime TipStart;

        /// <summary>
        /// With System.Windows.Forms imported, this is the WinForms timer, so Tick runs on the UI
        /// thread and may touch the grid and tooltip directly.
        /// </summary>
        private Timer timer;

        private void timer_Tick(object sender, EventArgs e)
        {
            // Runs once per second. While less than two seconds have passed it does nothing; after
            // that it stops the timer and hides the balloon unless the grid is gone. Example: a
            // popup at time t leaves ticks at t+1 s doing nothing and hides the balloon at t+2 s.
            DateTime tipend = DateTime.Now;
            TimeSpan ts = tipend - TipStart;
            if (ts.Seconds < 2)
            {

            }
            else
            {
                timer.Stop();
                if (tip != null)
                {
                    if (this.DetailDataGridControl != null && !this.DetailDataGridControl.IsDisposed)
                        tip.Hide(this.DetailDataGridControl);
                }
            }
        }
        void DynamicTree_SheetsSetted(object sender, SheetSetArgs e)
        {
            // e.Control must be the dynamic tree view. A null or empty sheet set clears the tree
            // and stops.
            CyrotoTreeView tree = e.Control as CyrotoTreeView;
            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                tree.Nodes.Clear();
                return;
            }

            // Only Sheets[0] is read, so additional entries in the set are ignored. DicTree
            // chooses between loading the named stored tree through BizUIS and loading the
            // dictionary class named by DICCLASS through NormUtility.
            string treeName = e.Value.Sheets[0].TreeName;
            bool flag = e.Value.Sheets[0].DicTree;
            if (!flag)
            {
                tree.Nodes.Clear();
                BizUIS biz = new BizUIS();
                biz.LoadTrees(tree, treeName);
            }
            else
            {
                string DICCLASS = e.Value.Sheets[0].DICCLASS;
                NormUtility.LoadDictionary(tree, DICCLASS);
            }
            // After either load, the active-tree tab is selected so the user sees the refreshed
            // tree.
            this.TabControl_Trees.SelectedTab = this.tabPage_ActiveTreePage;

        }

        /// <summary>
        /// 添加数据字典关联树
        /// </summary>
        protected virtual void AddNormREFTree(SheetView sheet)
        {

        }
        /// <summary>
        /// 主表单工具按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void MainSheetToolBar_ButtonClicked(object sender, SubToolBarArgs e)
        {
            // Forwards to the overridable MainSheetToolBarButtonClick hook, where a subclass
            // supplies the behaviour of main-sheet toolbar buttons.
            MainSheetToolBarButtonClick(e);
        }
        /// <summary>
        /// 子表单工具条按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void SubSheetToolBar_ButtonClicked(object sender, SubToolBarArgs e)
        {
            // SetSubTabControl attaches this handler to every sub tab's toolbar. It forwards to
            // the SubSheetToolBarButtonClick hook, which subclasses override.
            SubSheetToolBarButtonClick(e);
        }

        /// <summary>
        /// 子单元格切换事件-切换界面中的绑定单元格
        /// </summary>
        /// <param name="e"></param>
        void SubToolBarControl_TabStripItemSelectionChanged(TabStripItemChangedEventArgs e)
        {
            // Each tab's Tag holds the SheetView it was built for in SetSubTabControl. The guards
            // ignore events before a sub cell exists, changes other than a selection, items
            // without a sheet tag, and sheets no longer in the sub cell, such as tabs left from a
            // replaced sheet set.
            if (this.SubCell == null)
                return;
            //只有选中的子表切换后，才切换ACTIVE表单
            if (e.ChangeType != FATabStripItemChangeTypes.SelectionChanged)
                return;
            if (e.Item == null)
                return;
            SheetView sheet = e.Item.Tag as SheetView;
            if (sheet == null)
                return;
            if (!this.SubCell.Cell.Sheets.Contains(sheet))
                return;
            this.SubCell.Cell.ActiveSheet = sheet;
        }

        /// <summary>
        /// 激活子过滤列容器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_GotFocus(object sender, EventArgs e)
        {
            // Records the focused filter item; an "as" cast of a sender that is not a NormCardItem
            // stores null.
            this.CurrentActiveConditionControl = sender as NormCardItem;
        }
        /// <summary>
        /// 激活子过滤列容器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void buttonEdit_Editor_GotFocus(object sender, EventArgs e)
        {
            // Editors inside a filter item take focus themselves, so the owning NormCardItem is
            // found by walking up the parent chain. Focus on a control outside any item leaves
            // CurrentActiveConditionControl unchanged.
            Control item = sender as Control;
            NormCardItem citem = GetParent(item);
            if (citem != null)
            {
                this.CurrentActiveConditionControl = citem;
            }
        }

        private void GetParent(Control c, List<NormCardItem> ctrls)
        {
            // Walks from c up through its Parent links, c itself included, adds the first
            // NormCardItem it meets and stops, so the list ends with at most one element. Example:
            // a text box inside a panel inside an item yields that item; a control with no such
            // ancestor leaves the list empty.
            if (c is NormCardItem)
            {
                NormCardItem citem = c as NormCardItem;
                ctrls.Add(citem);
                return;
            }
            if (c.Parent != null)
            {
                GetParent(c.Parent, ctrls);
            }
        }

        private NormCardItem GetParent(Control c)
        {
            // Wraps the recursive search and returns its single hit, or null when no ancestor is a
            // filter item.
            List<NormCardItem> ctrls = new List<NormCardItem>();
            GetParent(c, ctrls);
            if (ctrls.Count > 0)
            {
                return ctrls[0];
            }
            return null;

        }
        #endregion
        #region upenly
        #region 计算及统计信息定义
        /// <summary>
        /// 加载计算方式
        /// </summary>
        void LoadComputeType()
        {
        }
        /// <summary>
        /// 生成统计信息
        /// </summary>
        void ReLoadComputeCols()
        {
        }

        /// <summary>
        /// 计算方式切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComputeColumnTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReLoadComputeCols();
        }
        #endregion
        #endregion

        #region UI部分

        #region UI事件处理

        /// <summary>
        /// 当前明细表中列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DetailDataGridControl_Click(object sender, EventArgs e)
        {
            // Converts the current mouse position to grid client coordinates and hit-tests it.
            // Only a hit inside a column stores that column in CurrentDetailColumn for
            // DelDetailCol; clicks elsewhere keep the previous choice.
            GridHitInfo hi = DetailDataGridView.CalcHitInfo(this.DetailDataGridControl.PointToClient(Control.MousePosition)); if (!hi.InColumn)
                return; CurrentDetailColumn = hi.Column;
        }
        void cyrotoTreeView_Navigater_SheetsSetted(object sender, SheetSetArgs e)
        {
            // Forwards the navigation tree's sheet-set change to LoadNavigateTree, which marks the
            // layout dirty and reloads the tree.
            LoadNavigateTree(e);
        }
        /// <summary>
        /// 添加明细表中的列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AddDetailColButton_Click(object sender, EventArgs e)
        {
            // Adds the column chosen in DetailColumnsComboBox. The combo's Tag carries the table
            // name that LoadCols stored.
            AddDetailCol();
        }

        /// <summary>
        /// 删除明细表中的列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DelDetailColButton_Click(object sender, EventArgs e)
        {
            // Removes the column last clicked in the detail grid, or warns when none has been
            // clicked.
            DelDetailCol();
        }

        /// <summary>
        /// 纵表结构发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void Sheet_SheetsSetted(object sender, SheetSetArgs e)
        {
            // Every sheet-set change marks the layout dirty, including a change to an empty set.
            // An empty set removes all controls from the container and returns without refreshing
            // MainCell or SubCell or their toolbars.
            Dirty = true;
            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                e.Control.Controls.Clear();
                return;
            }
            // NormUtility.ReSetSheets rebuilds the container's spreadsheet from e; the flag passed
            // is true in design mode and false in runtime mode.
            if (ISRuntimeMode)
            {
                NormUtility.ReSetSheets(e, false);
            }
            else
            {
                NormUtility.ReSetSheets(e, true);
            }


            // After the rebuild, the container's first child is read back as the cell. The main
            // branch reloads the editable column list, empties the quick-filter strip and rebinds
            // the main toolbar. The sub branch rebuilds one tab, with its own toolbar, per sheet.
            if (e.Control == this.MainTableContainer)
            {
                this.MainCell = GetMainCell();
                SetColumns();
                this.ClearQuickSelect();
                this.SetMainToolBar(MainCell, this.MainSheetToolBar);
            }

            if (e.Control == this.SubTableContainer)
            {
                this.SubCell = GetSubCell();
                SetSubTabControl(SubCell, this.SubToolBarControl);
            }

        }

        /// <summary>
        /// 设置工具条中按钮状态
        /// </summary>
        /// <param name="cellControl">要绑定的单元格</param>
        /// <param name="subToolBar">要绑定的工具条</param>
        protected virtual void SetMainToolBar(CellControl cellControl, SubToolBar subToolBar)
        {
            // Does nothing for a null cell or a cell without sheets. Otherwise it binds the
            // toolbar to the cell's active sheet and sets the add-child (@ADDSUB) button from
            // NormUtility.CanLevel for that sheet.
            if (cellControl == null || cellControl.Cell.Sheets.Count == 0)
                return;
            SheetView sheet = cellControl.CellActiveSheet;
            subToolBar.BindSheet = sheet;
            bool CanLevel = NormUtility.CanLevel(sheet);
            if (!CanLevel)
            {
                // The two SetToolItemEnable calls differ only in their last argument, which
                // follows CanLevel. A sheet that cannot hold levels therefore gets its @ADDSUB
                // item set with false.
                MainSheetToolBar.SetToolItemEnable("@ADDSUB", true, false);
            }
            else
            {
                MainSheetToolBar.SetToolItemEnable("@ADDSUB", true, true);
            }

            ViewType viewType = NormUtility.GetViewType(sheet);
        }

        /// <summary>
        /// 设置子表管理容器控件
        /// </summary>
        /// <param name="cellControl"></param>
        /// <param name="smartTabControl"></param>
        protected virtual void SetSubTabControl(CellControl cellControl, SmartTabControl smartTabControl)
        {
            // Rebuilds the tab strip from scratch: one tab per sheet in the cell's order, titled
            // with the sheet name, with a SubToolBar docked at the top. The SheetView is stored in
            // the tab's Tag, the toolbar's Tag and its BindSheet. The selection handler, the sub
            // quick-select and quick-tip commands and the icon routines all find the sheet through
            // these tags. Example: three sheets give tabs 0 to 2, and tab 0 ends up selected.
            if (cellControl == null)
                return;
            smartTabControl.Items.Clear();
            for (int i = 0; i < cellControl.Cell.Sheets.Count; i++)
            {
                SheetView sheet = cellControl.Cell.Sheets[i];
                string sheetName = sheet.SheetName;

                FATabStripItem item = new FATabStripItem();
                item.Title = sheetName;
                item.Tag = sheet;

                SubToolBar toolBar = new SubToolBar();
                // Each tab gets a new toolbar, so the handler is attached once per toolbar; the
                // removal beforehand is paired with the addition as elsewhere.
                toolBar.ButtonClicked -= new ButtonClickHandler(SubSheetToolBar_ButtonClicked);
                toolBar.ButtonClicked += new ButtonClickHandler(SubSheetToolBar_ButtonClicked);
                toolBar.Dock = DockStyle.Top;
                toolBar.Tag = sheet;
                toolBar.BindSheet = sheet;
                item.Controls.Add(toolBar);

                // The same CanLevel rule as the main toolbar, applied to this sheet's own toolbar.
                bool CanLevel = NormUtility.CanLevel(sheet);
                if (!CanLevel)
                {
                    toolBar.SetToolItemEnable("@ADDSUB", true, false);
                }
                else
                {
                    toolBar.SetToolItemEnable("@ADDSUB", true, true);
                }

                ViewType viewType = NormUtility.GetViewType(sheet);
                smartTabControl.Items.Add(item);
            }
            // A TabStripRatio of 0 gives the spreadsheet's own sheet-tab strip no width, so sub
            // sheets are switched through this tab control. GetCellFormular raises the ratio to
            // 0.6 while its dialog is open.
            SubCell.Cell.TabStripRatio = 0;
            // Selecting the first tab goes through the selection-change handler, which makes that
            // tab's sheet the sub cell's active sheet.
            if (SubToolBarControl.Items.Count > 0)
            {
                SubToolBarControl.SelectedItem = this.SubToolBarControl.Items[0];
            }
        }

        /// <summary>
        /// 左侧表单列表双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void TreeView_InputList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only nodes whose tag has TypeFlag "@INPUT" open a layout; category nodes are
            // ignored.
            if (!(e.Node.Tag is Ys) || (e.Node.Tag as Ys).TypeFlag != "@INPUT")
            {
                return;
            }
            Ys sele = e.Node.Tag as Ys;
            //如果当前在编辑
            if (Dirty)
            {
                // With unsaved changes the user chooses. Yes saves the current layout and then
                // loads the clicked one, No discards the changes and loads, and Cancel keeps the
                // current layout open.
                DialogResult d = MessageBoxs.ShowYesNoCancelAskMessage("数据已经变化，保存吗？");
                if (d == DialogResult.Yes)
                {
                    // Save writes under the current ViewID, so it must run before LoadInputView
                    // replaces ViewID with the clicked one.
                    Save();
                    if (Dirty)
                    {
                        return;
                    }
                    string idd = sele.ID;
                    LoadInputView(idd);
                    // Dirty is cleared after loading because filling the containers can fire the
                    // sheet-set handlers, and each of them sets Dirty.
                    Dirty = false;
                }
                if (d == DialogResult.Cancel)
                {
                    return;
                }
                if (d == DialogResult.No)
                {
                    string idd = sele.ID;
                    LoadInputView(idd);
                    Dirty = false;
                }
            }
            else
            {
                string idd = sele.ID;
                // Without pending changes, double-clicking the layout that is already open does
                // nothing.
                if (ViewID == idd)
                {
                    return;
                }
                LoadInputView(idd);
                Dirty = false;
            }
        }

        /// <summary>
        /// 左侧表单树-编辑节点完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Used for the navigation tree. A null or empty label, which is what a cancelled edit
            // yields, cancels the edit; any other text goes to ModifyDesignTreeNode to be stored.
            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
            }
            else
                ModifyDesignTreeNode(e);
        }

        /// <summary>
        /// 左侧表单树-编辑节点完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void TreeView_InputList_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The same guard for the layout tree; ModifyNode stores the new text as the
            // DESCRIPTION of the row the node stands for.
            if (string.IsNullOrEmpty(e.Label))
            {
                e.CancelEdit = true;
            }
            else
                ModifyNode(e);
        }

        #endregion

        #region 加载左侧树
        /// <summary>
        /// 设置左侧树的菜单
        /// </summary>
        protected virtual void SetContextMenu()
        {
            #region 主单元格快捷菜单
            // Builds four context menus whose item Tags are Excute command strings: the main
            // container (sheet, quick filter, quick tip), the sub container (sheet, formula, quick
            // filter, quick tip), the navigation tree (tree, global-variable link) and the layout
            // tree (add category, add layout, delete, properties). All of them route clicks
            // through menu_ItemClicked.
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            ToolStripMenuItem item = new ToolStripMenuItem();

            menu.Items.Add(item);
            item.Text = "设置表单";
            item.Tag = "@MAINSHEET";

            item = new ToolStripMenuItem();

            menu.Items.Add(item);
            item.Text = "快速查询";
            item.Tag = "@MAINQUICKSELECT";

            item = new ToolStripMenuItem();
            menu.Items.Add(item);
            item.Text = "快捷提示";
            item.Tag = "@MAINQUICKTIP";

            this.MainTableContainer.ContextMenuStrip = menu;

            #endregion

            #region 子单元格快捷菜单
            menu = new ContextMenuStrip();
            menu.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            item = new ToolStripMenuItem();

            menu.Items.Add(item);
            item.Text = "设置表单";
            item.Tag = "@SUBSHEET";



            item = new ToolStripMenuItem();
            menu.Items.Add(item);
            item.Text = "设置公式";
            item.Tag = "@SUBSHEETFML";

            item = new ToolStripMenuItem();

            menu.Items.Add(item);
            item.Text = "快速查询";
            item.Tag = "@SUBQUICKSELECT";

            item = new ToolStripMenuItem();
            menu.Items.Add(item);
            item.Text = "快捷提示";
            item.Tag = "@SUBQUICKTIP";
            this.SubTableContainer.ContextMenuStrip = menu;
            #endregion

            #region 导航树快捷菜单
            menu = new ContextMenuStrip();
            menu.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);
            item = new ToolStripMenuItem();

            menu.Items.Add(item);
            item.Text = "设置导航树";
            item.Tag = "@SETNAVTREE";

            item = new ToolStripMenuItem();
            menu.Items.Add(item);
            item.Text = "设置与全局变量的关系";
            item.Tag = "@SETGLOBALVAR";
            this.NavigateTree.ContextMenuStrip = menu;

            #endregion

            #region 左侧树的快捷菜单

            // Only the layout-tree menu has an Opening handler, which enables its items according
            // to the selected node each time the menu opens.
            menu = new ContextMenuStrip();
            menu.Opening += new System.ComponentModel.CancelEventHandler(menu_Opening);
            menu.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);

            item = new ToolStripMenuItem();
            item.Text = "添加类型(&A)";
            item.ToolTipText = "添加类型";
            item.Tag = "@ADDTYPE";
            menu.Items.Add(item);

            item = new ToolStripMenuItem();
            item.Text = "添加录入界面(&A)";
            item.ToolTipText = "添加录入界面";
            item.Tag = "@ADDTABLE";
            menu.Items.Add(item);


            menu.Items.Add(new ToolStripSeparator());


            item = new ToolStripMenuItem();
            item.Text = "删除(&D)";
            item.ToolTipText = "删除";
            item.Tag = "@DEL";
            menu.Items.Add(item);

            menu.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem();
            item.Text = "属性(&P)";
            item.ToolTipText = "显示属性";
            item.Tag = "@PROPERTY";
            menu.Items.Add(item);

            this.InputListTreeView.ContextMenuStrip = menu;
            #endregion

        }

        void menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // When the selected node is not the tree's TopNode, the first fully visible node,
            // every menu item is enabled. When it is that node, only the item whose tag is
            // @addtype, compared in lower case, stays enabled. Separators are skipped because they
            // are not ToolStripMenuItem instances.
            if (this.InputListTreeView.SelectedNode != this.InputListTreeView.TopNode)
            {
                for (int i = 0; i < this.InputListTreeView.ContextMenuStrip.Items.Count; i++)
                {
                    ToolStripItem item = this.InputListTreeView.ContextMenuStrip.Items[i];
                    if (item is ToolStripMenuItem)
                    {
                        item.Enabled = true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.InputListTreeView.ContextMenuStrip.Items.Count; i++)
                {
                    ToolStripItem item = this.InputListTreeView.ContextMenuStrip.Items[i];
                    if (item is ToolStripMenuItem)
                    {
                        // Tags are lower-cased before comparing, so "@ADDTYPE" matches. Every
                        // ToolStripMenuItem in this menu needs a non-null Tag, or ToString throws.
                        item.Enabled = item.Tag.ToString().ToLower() == "@addtype";
                    }
                }
            }

        }
        /// <summary>
        /// 加载左侧表单树
        /// </summary>
        protected virtual void LoadInputListTree()
        {
            // Makes the layout tree keep its selection visible, allow label editing and accept
            // drops. It then binds the tree's handlers and fills it from the stored tree named
            // NORMINPUTRUN.
            this.InputListTreeView.HideSelection = false;
            this.InputListTreeView.LabelEdit = true;
            this.InputListTreeView.AllowDrop = true;
            #region 绑定左侧树的一些事件
            this.InputListTreeView.AfterLabelEdit -= new NodeLabelEditEventHandler(TreeView_InputList_AfterLabelEdit);
            this.InputListTreeView.NodeMouseDoubleClick -= new TreeNodeMouseClickEventHandler(TreeView_InputList_NodeMouseDoubleClick);
            this.InputListTreeView.ItemDrag -= new ItemDragEventHandler(InputListTreeView_ItemDrag);
            this.InputListTreeView.DragDrop -= new DragEventHandler(InputListTreeView_DragDrop);
            this.InputListTreeView.DragEnter -= new DragEventHandler(InputListTreeView_DragEnter);
            this.InputListTreeView.AfterLabelEdit += new NodeLabelEditEventHandler(TreeView_InputList_AfterLabelEdit);
            this.InputListTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeView_InputList_NodeMouseDoubleClick);
            this.InputListTreeView.ItemDrag += new ItemDragEventHandler(InputListTreeView_ItemDrag);
            this.InputListTreeView.DragDrop += new DragEventHandler(InputListTreeView_DragDrop);
            this.InputListTreeView.DragEnter += new DragEventHandler(InputListTreeView_DragEnter);
            #endregion
            BizUIS biz = new BizUIS();
            biz.LoadTrees(this.InputListTreeView, "NORMINPUTRUN");
            // NoDelete and the added/removed event are set on this BizUIS instance after
            // LoadTrees. biz_TreeNodesAddedRemoved then drops report-type layouts from the nodes
            // that the instance reports as added.
            biz.NoDelete = false;
            biz.TreeNodesAddedRemoved += new BizUIS.TreeNodesAddedRemovedHandler(biz_TreeNodesAddedRemoved);
        }

        void InputListTreeView_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag entering the tree is offered Move, whatever it carries; DragDrop checks
            // that the payload is a TreeNode.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Reorders and re-parents nodes dropped onto other nodes. The database row is changed
        /// before the tree node moves, and any exception is caught and ignored without a message.
        /// </summary>
        void InputListTreeView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                // Drop coordinates arrive in screen space and are converted to the tree's client
                // space before GetNodeAt.
                Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode destinationNode = ((TreeView)sender).GetNodeAt(pt); // 目标节点 
                TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));// 拖拽节点  
                if (draggedNode == null || destinationNode == null) return;
                if (draggedNode == destinationNode) return;
                Ys destSelect = destinationNode.Tag as Ys;
                Ys dragSelect = draggedNode.Tag as Ys;
                string id = destSelect.ID;

                try
                {
                    #region 根据条件更改数据库的父节点
                    // Category onto category: the dragged category's DISPORDER is set from the
                    // target's index and the node is placed directly after the target under the
                    // same parent.
                    if (destSelect.TypeFlag == "@INPUTTYPE")
                    {
                        if (dragSelect.TypeFlag == "@INPUTTYPE")
                        {
                            string cmdText = "select * FROM  SYS_NORM_INPUTRUNTYPE WHERE ID = '" + SqlText(dragSelect.ID) + "'";
                            DataSet set = DACClient.GetDataSet(cmdText);
                            if (set.Tables[0].Rows.Count > 0)
                            {
                                // DISPORDER is the target's zero-based index plus one. Dropping on
                                // the category at index 2 stores 3.
                                set.Tables[0].Rows[0]["DISPORDER"] = destinationNode.Index + 1;
                            }
                            DACClient.UpdateRows100(set);
                            draggedNode.Remove();
                            // destinationNode.Index is read after draggedNode.Remove(), so it
                            // already reflects the removal. With the dragged node at 0 and the
                            // target at 2, removal shifts the target to 1 and the node is inserted
                            // at 2, directly after it.
                            destinationNode.Parent.Nodes.Insert(destinationNode.Index + 1, draggedNode);
                        }
                        else if (dragSelect.TypeFlag == "@INPUT")
                        {
                            // Layout onto category: dropping onto the category that already holds
                            // the layout changes nothing; otherwise OFTYPE is set to the category
                            // ID and the node is appended to it.
                            if (draggedNode.Parent == destinationNode) return;
                            string cmdText = "select * FROM  SYS_NORM_INPUTRUN WHERE ID = '" + SqlText(dragSelect.ID) + "'";
                            DataSet set = DACClient.GetDataSet(cmdText);
                            if (set.Tables[0].Rows.Count > 0)
                            {
                                set.Tables[0].Rows[0]["OFTYPE"] = destSelect.ID;
                            }
                            DACClient.UpdateRows100(set);
                            draggedNode.Remove();
                            destinationNode.Nodes.Add(draggedNode);
                        }
                    }
                    else if (destSelect.TypeFlag == "@INPUT")
                    {
                        if (dragSelect.TypeFlag == "@INPUTTYPE")
                        {
                            // Category onto layout is treated as a drop after the layout's parent
                            // category. Dropping a category onto one of its own layouts is
                            // ignored.
                            if (destinationNode.Parent == draggedNode) return;
                            TreeNode n = destinationNode.Parent;
                            Ys select = n.Tag as Ys;
                            string cmdText = "select * FROM  SYS_NORM_INPUTRUNTYPE WHERE ID = '" + SqlText(dragSelect.ID) + "'";
                            DataSet set = DACClient.GetDataSet(cmdText);
                            if (set.Tables[0].Rows.Count > 0)
                            {
                                set.Tables[0].Rows[0]["DISPORDER"] = n.Index + 1;
                            }
                            DACClient.UpdateRows100(set);
                            draggedNode.Remove();
                            n.Parent.Nodes.Insert(n.Index + 1, draggedNode);
                        }
                        else if (dragSelect.TypeFlag == "@INPUT")
                        {
                            // Layout onto layout with the same parent reorders within that
                            // category by DISPORDER. With different parents, OFTYPE is rewritten
                            // to the target's category and the node is appended there.
                            if (draggedNode.Parent == destinationNode.Parent)
                            {
                                string cmdText = "select * FROM  SYS_NORM_INPUTRUN WHERE ID = '" + SqlText(dragSelect.ID) + "'";
                                DataSet set = DACClient.GetDataSet(cmdText);
                                if (set.Tables[0].Rows.Count > 0)
                                {
                                    set.Tables[0].Rows[0]["DISPORDER"] = destinationNode.Index + 1;
                                }
                                DACClient.UpdateRows100(set);
                                draggedNode.Remove();
                                destinationNode.Parent.Nodes.Insert(destinationNode.Index + 1, draggedNode);
                            }
                            else
                            {
                                TreeNode n = destinationNode.Parent;
                                Ys select = n.Tag as Ys;
                                string cmdText = "select * FROM  SYS_NORM_INPUTRUN WHERE ID = '" + SqlText(dragSelect.ID) + "'";
                                DataSet set = DACClient.GetDataSet(cmdText);
                                if (set.Tables[0].Rows.Count > 0)
                                {
                                    set.Tables[0].Rows[0]["OFTYPE"] = select.ID;
                                }
                                DACClient.UpdateRows100(set);
                                draggedNode.Remove();
                                n.Nodes.Add(draggedNode);
                            }
                        }
                    }
                    #endregion
                }
                catch
                {
                    MessageBoxs.ShowWarningMessage("移动节点失败！");
                }
            }

        }

        void InputListTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Starts a move drag with the TreeNode itself as the payload, which is the type
            // DragDrop looks for.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// 后台修改左侧树节点
        /// </summary>
        /// <param name="NodesArgs"></param>
        protected virtual void biz_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
            // Removal notifications are skipped. For each added node that is a layout (TypeFlag
            // "@INPUT"), its VIEWTYPE is read, and nodes of type MAINSUBRPTFM, compared after
            // upper-casing, are removed so they are not listed here. This costs one query per
            // added layout node.
            if (NodesArgs.Nodes != null && NodesArgs.NodesAddedRemovedType != BizUIS.TreeNodesAddedRemovedType.REMOVEING)
            {
                foreach (TreeNode node in NodesArgs.Nodes.Values)
                {
                    // Each reported node's Tag is expected to expose TypeFlag and ID; a null tag
                    // would fail at the TypeFlag read.
                    Ys sele = node.Tag as Ys;
                    if (sele.TypeFlag != "@INPUT")
                    {
                        continue;
                    }
                    string cmdText = "select VIEWTYPE FROM SYS_NORM_INPUTRUN where Id='" + SqlText(sele.ID) + "'";
                    DataTable t = DACClient.GetDataTable(cmdText);
                    if (t != null && t.Rows.Count > 0)
                    {
                        string viewType = t.Rows[0]["VIEWTYPE"].ToString().ToUpper();
                        if (viewType.Equals("MAINSUBRPTFM"))
                        {
                            node.Remove();
                        }
                    }

                }
            }

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles every single quote so that a value can sit inside a '...' SQL literal: a'b
            // becomes a''b. Null stays null, which string concatenation turns into an empty
            // literal.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region 处理主界面消息、系统菜单消息、系统按钮消息
        public override object InvokeMessage(CyrotoMessage Message)
        {
            // Host messages are reduced to their TypeFlag and run through Excute; the return value
            // is always null.
            this.Excute(Message.TypeFlag);
            return null;
        }

        public virtual void Excute(string tager)
        {
            // A before-event goes out first, and a subscriber that sets Handled stops the command
            // before any action runs.
            ExcuteActionArgs args1 = new ExcuteActionArgs();
            args1.CurrentGuid = this.GUID;
            args1.Sender = this;
            args1.TypeFalg = tager;
            this.OnBeforeExcute(this, args1);
            if (args1.Handled)
            {
                return;
            }

            #region 根据标识执行方法
            // The checks below are separate ifs, not else-ifs, so every block whose string matches
            // runs in source order.
            if (tager == "@INTERFACES")
            {
                RegInterfaces();
            }
            if (tager == "@CONTEXTGLOBALVAR")
            {
                SetContextGlobalVar();
            }
            if (tager == "@MODIFYICON")
            {
                SetModifyIcon();
            }
            if (tager == "@MAINQUICKSELECT")
            {
                // The main quick filter goes into the control's ActiveConditionContainer; the sub
                // version uses the selected tab's own toolbar container instead.
                SetQuickSelect(this.MainCell, this.ActiveConditionContainer);
            }
            if (tager == "@MAINQUICKTIP")
            {

                // The main quick tip writes to the main toolbar's description label, based on the
                // main sheet's active cell.
                SetQuickTip(this.MainCell, this.MainSheetToolBar.CurrentDescriptionCtrl);
            }
            if (tager == "@SUBQUICKTIP")
            {
                // Sub commands need a sub cell with an active sheet. The selected tab must belong
                // to that sheet and hold a SubToolBar as its first control. Any failed check
                // returns at once, which also skips OnAfterExcute.
                if (this.SubCell == null || this.SubCell.Cell.Sheets.Count == 0 || this.SubCell.Cell.ActiveSheet == null)
                {
                    return;
                }
                SheetView sheet = this.SubCell.Cell.ActiveSheet;
                //只有选中的子表切换后，才切换ACTIVE表单
                if (this.SubToolBarControl.SelectedItem.Tag != sheet)
                    return;
                if (this.SubToolBarControl.SelectedItem.Controls.Count == 0 || !(this.SubToolBarControl.SelectedItem.Controls[0] is SubToolBar))
                    return;
                SubToolBar currentInputToolBar = this.SubToolBarControl.SelectedItem.Controls[0] as SubToolBar;

                SetQuickTip(this.SubCell, currentInputToolBar.CurrentDescriptionCtrl);
            }
            if (tager == "@SUBQUICKSELECT")
            {
                if (this.SubCell == null || this.SubCell.Cell.Sheets.Count == 0 || this.SubCell.Cell.ActiveSheet == null)
                {
                    return;
                }
                SheetView sheet = this.SubCell.Cell.ActiveSheet;
                //只有选中的子表切换后，才切换ACTIVE表单
                if (this.SubToolBarControl.SelectedItem.Tag != sheet)
                    return;
                if (this.SubToolBarControl.SelectedItem.Controls.Count == 0 || !(this.SubToolBarControl.SelectedItem.Controls[0] is SubToolBar))
                    return;
                SubToolBar currentInputToolBar = this.SubToolBarControl.SelectedItem.Controls[0] as SubToolBar;
                SetQuickSelect(this.SubCell, currentInputToolBar.ActiveConditionContainer);
            }
            // @DELETE only marks the layout dirty in this method.
            if (tager == "@DELETE")
            {
                Dirty = true;
            }


            if (tager == "@MAINSHEET")
            {
                SetMainSheets();
            }
            if (tager == "@SUBSHEET")
            {
                SetSubSheets();
            }

            if (tager == "@RELATIONSET")
            {
                SetSheetRelation();
            }
            if (tager == "@SETNAVTREE")
            {
                TreeSet();
            }
            if (tager == "@SETGLOBALVAR")
            {
                SetGlobalVar();
            }
            if (tager == "@SUBSHEETFML")
            {
                GetCellFormular();
            }
            if (tager == "@ADDTYPE")
            {
                AddInputType();
            }
            if (tager == "@RELATIONSET")
            {
                SetSheetRelation();
            }
            if (tager == "@ALLRELATIONSET")
            {
                AllSetSheetRelation();
            }
            if (tager == "@ADDTABLE")
            {
                AddNormTable();
            }
            if (tager == "@DEL")
            {
                DeleteInputList();
            }
            if (tager == "@PROPERTY")
            {
                Property();
            }
            if (tager == "@SAVE")
            {
                Save();
            }
            if (tager == "@SETCOMMANDS")
            {
                SetCommands();

            }
            #endregion

            // The after-event carries the same GUID, sender and string as the before-event, in a
            // new args object, and is raised only when no branch returned early.
            ExcuteActionArgs args2 = new ExcuteActionArgs();
            args2.CurrentGuid = this.GUID;
            args2.Sender = this;
            args2.TypeFalg = tager;
            this.OnAfterExcute(this, args2);
        }
        /// <summary>
        /// 修改图标
        /// </summary>
        void SetModifyIcon()
        {
            // Gathers every ToolStripButton of the main sheet toolbar, when a main cell exists.
            // For each sub tab whose first control is a SubToolBar tagged with a sheet, it also
            // gathers that toolbar's buttons, keyed by tab. Both collections go to the icon dialog
            // together with ViewID.
            MainIconEditList = new List<ToolStripButton>();
            if (MainCell != null && MainCell.Cell != null)
            {
                SubToolBar currentInputToolBar = MainSheetToolBar;
                foreach (ToolStripItem item in currentInputToolBar.toolStrip_Tools.Items)
                {
                    if (item is ToolStripButton)
                    {
                        ToolStripButton btn = item as ToolStripButton;
                        MainIconEditList.Add(btn);
                    }
                }
            }
            SubIconEditDic = new Dictionary<FATabStripItem, List<ToolStripButton>>();
            if (SubCell != null)
            {
                for (int i = 0; i < this.SubToolBarControl.Items.Count; i++)
                {
                    // A new list is created per tab, so each dictionary entry holds only that
                    // tab's buttons.
                    SubIconEditList = new List<ToolStripButton>();

                    FATabStripItem traItem = this.SubToolBarControl.Items[i];
                    if (traItem.Controls.Count == 0 || !(traItem.Controls[0] is SubToolBar))
                        continue;
                    SubToolBar currentInputToolBar = traItem.Controls[0] as SubToolBar;
                    if (!(currentInputToolBar.Tag is SheetView))
                        continue;
                    foreach (ToolStripItem item in currentInputToolBar.toolStrip_Tools.Items)
                    {
                        if (item is ToolStripButton)
                        {
                            ToolStripButton btn = item as ToolStripButton;
                            SubIconEditList.Add(btn);
                        }
                    }
                    if (!SubIconEditDic.ContainsKey(traItem))
                    {
                        SubIconEditDic.Add(traItem, SubIconEditList);
                    }
                }
            }
            IconEditSetDialog dlg = new IconEditSetDialog(MainIconEditList, SubIconEditDic, ViewID);
            DialogResult d = dlg.ShowDialog();
            // On OK the stored icon edits are applied at once through SetToolIconEdit(true), which
            // reads ICONEDITINFO for ViewID.
            if (d == DialogResult.OK)
            {
                MessageBox.Show("界面图标文本更改成功。", "更改成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
                SetToolIconEdit(true);
            }
        }

        /// <summary>
        /// 录入界面上下文参数设置
        /// </summary>
        protected void SetContextGlobalVar()
        {
            // Maps each context token to the base-parameter row bound to it. The query finds base
            // parameters whose COL_NRM_CURRENTDATA is one of the token keys. Each becomes a
            // FROMKey (token) / TOKey (parameter name) row in the global-field structure, which is
            // serialized for the dialog.
            ContextGlobalForm dlg = new ContextGlobalForm();
            dlg.ContextParamter = Parameters;

            dlg.StartPosition = FormStartPosition.CenterScreen;
            dlg.ShowInTaskbar = false;

            #region 查出系统的上下文变量--基本参数中维护的参数
            StringBuilder cmd = new StringBuilder();

            cmd.Append("select COL_NRM_DETAILNAME,COL_NRM_COL_NRM_DETAILDESCRIPTION,COL_NRM_CURRENTDATA from BIZ_NRM_FIELDSDETAIL where COL_NRM_FILEDTYPE ='");
            cmd.Append("000003");//基本参数的类型
            cmd.Append("' and COL_NRM_CURRENTDATA in (");
            // Builds the IN list. With keys @USER and @ROLE the text ends in ('@USER','@ROLE', and
            // the Remove below drops the trailing comma before ")" is appended.
            foreach (string key in Parameters.Keys)
            {
                cmd.Append("'");
                cmd.Append(key);
                cmd.Append("'");
                cmd.Append(",");
            }
            // Removes the last character, the trailing comma. If Parameters were empty, the
            // removed character would be the opening parenthesis instead.
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append(")");
            DataTable t = DACClient.GetDataTable(cmd.ToString());
            #endregion
            #region 组合对话框需要的XML格式
            DataSet ExampleSet = NormUtility.GetGlobleFieldStruct();
            #endregion
            #region 给XML设置数据
            foreach (DataRow r in t.Rows)
            {
                DataRow nr = ExampleSet.Tables[0].NewRow();
                nr["FROMKey"] = r["COL_NRM_CURRENTDATA"].ToString();
                nr["TOKey"] = r["COL_NRM_DETAILNAME"].ToString();
                ExampleSet.Tables[0].Rows.Add(nr);
            }
            // AcceptChanges marks the seeded rows as unchanged before they are serialized for the
            // dialog.
            ExampleSet.AcceptChanges();
            #endregion

            #region 序列化后设置对话框数据源
            string ontext = DataSetCoder.Serialize(ExampleSet);
            dlg.ReturnContext = ontext;
            #endregion

            #region 对话框返回处理
            if (DialogResult.OK == dlg.ShowDialog())
            {
                DataSet Rset = NormUtility.GetGlobleFieldStruct();
                // The dialog's returned text is deserialized into a fresh global-field structure,
                // so rows come back as FROMKey/TOKey pairs.
                Rset = DataSetCoder.DeSerialize(Rset, dlg.ReturnContext);
                // All parameter rows are loaded so that any name chosen in the dialog can be
                // updated, not only the rows shown at the start.
                DataSet set = Cyroto.Client.DACClient.GetDataSet("select ID,COL_NRM_DETAILNAME,COL_NRM_CURRENTDATA from BIZ_NRM_FIELDSDETAIL");
                if (Rset != null && Rset.Tables.Count > 0 && set != null)
                {
                    DataTable T = set.Tables[0];

                    foreach (DataRow r in Rset.Tables[0].Rows)
                    {
                        string key = r["ToKey"].ToString();
                        // For each returned pair, only the first row with that parameter name gets
                        // the token as its COL_NRM_CURRENTDATA; names without a row are skipped.
                        DataRow[] rows = T.Select("COL_NRM_DETAILNAME = '" + key + "'");
                        if (rows.Length > 0)
                        {
                            rows[0]["COL_NRM_CURRENTDATA"] = r["FROMKey"].ToString();
                        }
                    }
                }
                // Changes are written back once, after all pairs are applied.
                Cyroto.Client.DACClient.UpdateRows100(set);
            }
            #endregion
        }

        /// <summary>
        /// 设置树变量之间
        /// </summary>
        protected void SetGlobalVar()
        {
            // Requires a navigation tree to be chosen first, and reads its tree name from the
            // first sheet entry.
            if (NavigateTree.关联表单 == null || NavigateTree.关联表单.Sheets == null || NavigateTree.关联表单.Sheets.Length == 0)
            {
                MessageBox.Show("请先设置导航树，再设置全局变量。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string treeName = NavigateTree.关联表单.Sheets[0].TreeName;

            TreeGlobalForm dlg = new TreeGlobalForm();
            dlg.TreeName = treeName;
            dlg.StartPosition = FormStartPosition.CenterScreen;
            dlg.ShowInTaskbar = false;
            // The dialog starts from the navigation tree's current relation XML; on OK the edited
            // XML replaces GlobleRelationXML, and Cancel leaves it unchanged.
            dlg.ReturnContext = NavigateTree.GlobleRelationXML;
            if (DialogResult.OK == dlg.ShowDialog())
            {
                NavigateTree.GlobleRelationXML = dlg.ReturnContext;
            }
        }

        /// <summary>
        /// 删除左侧树中的节点
        /// </summary>
        protected virtual void DeleteInputList()
        {
            if (this.InputListTreeView.SelectedNode == null)
            {
                return;
            }
            if (MessageBoxs.ShowYesNoAskMessage("您确定要删除节点“" + this.InputListTreeView.SelectedNode.Text + "”") != DialogResult.Yes)
            {
                return;
            }
            Ys sele = this.InputListTreeView.SelectedNode.Tag as Ys;
            //是类别，要下沾该类别下的视图是否有清。
            if (sele.TypeFlag == "@INPUTTYPE")
            {
                string id = sele.ID;
                //删除类型，录入项和关联录入项
                string[] cmds = new string[]{
                    "delete from SYS_NORM_INPUTRUNTYPE where id = '"+SqlText(id)+"'",
                    "delete from SYS_NORM_INPUTRUN where OFTYPE = '"+SqlText(id)+"'"
                };
                int[] flags = Cyroto.Client.DACClient.ExcuteCommands(cmds);
                if (flags[0] == 1)
                {
                    TreeNode removedNode = this.InputListTreeView.SelectedNode;
                    removedNode.Remove();
                    MessageBoxs.ShowInfoMessage("删除成功！");

                    // A removed node keeps its children, so they can still be searched.
                    // ContainsKey matches child node names against ViewID and looks at direct
                    // children only. When the open layout was among them, the designer is reset
                    // with Dirty cleared, so there is no save prompt for a deleted record.
                    if (removedNode.Nodes.ContainsKey(ViewID))
                    {
                        Dirty = false;
                        NewView();
                    }
                }
                else
                {
                    MessageBoxs.ShowInfoMessage("删除失败！");
                }
            }

            //是录入界面
            if (sele.TypeFlag == "@INPUT")
            {
                string id = sele.ID;
                //删除类型，录入项和关联录入项
                string[] cmds = new string[]{
                    "delete from SYS_NORM_INPUTRUN where id = '"+SqlText(id)+"'"
                };
                int[] flags = Cyroto.Client.DACClient.ExcuteCommands(cmds);
                if (flags[0] == 1)
                {
                    this.InputListTreeView.SelectedNode.Remove();
                    MessageBoxs.ShowInfoMessage("删除成功！");
                    // Deleting the layout that is open resets the designer the same way.
                    if (id == ViewID)
                    {
                        Dirty = false;
                        NewView();
                    }
                }
                else
                {
                    MessageBoxs.ShowInfoMessage("删除失败！");
                }
            }
        }

        /// <summary>
        /// 显示属性
        /// </summary>
        protected virtual void Property()
        {
            if (this.InputListTreeView.SelectedNode == null)
            {
                return;
            }
            Ys sele = this.InputListTreeView.SelectedNode.Tag as Ys;
            string id = sele.ID;
            // Shows the ID, DESCRIPTION and OFTYPE of the SYS_NORM_INPUTRUN row with the selected
            // node's ID as a text dialog; nothing appears when no such row exists.
            DataTable t = DACClient.GetDataTable("select * from SYS_NORM_INPUTRUN where id = '" + SqlText(id) + "'");
            if (t.Rows.Count == 0)
            {
                return;
            }
            string DESCRIPTION = t.Rows[0]["DESCRIPTION"].ToString();
            string oftype = t.Rows[0]["OFTYPE"].ToString();
            string p = "";
            p = p + "唯一标示：" + id + "\r\n";
            p = p + "描述：" + DESCRIPTION + "\r\n";
            p = p + "所在文件夹：" + oftype + "\r\n";
            MessageBoxs.ShowStringDialog(p);
        }

        /// <summary>
        /// 添加纵表
        /// </summary>
        protected virtual void AddNormTable()
        {
            if (InputListTreeView.SelectedNode == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (InputListTreeView.SelectedNode.Tag == null)
            {
                return;
            }
            if (!SavedBeforeAdd())
            {
                return;
            }

            // BizCommon.GetNode supplies the @INPUTTYPE node for the selection, and its ID becomes
            // the new layout's OFTYPE.
            TreeNode node = BizCommon.GetNode(InputListTreeView.SelectedNode, "@INPUTTYPE");
            if (node == null)
            {
                return;
            }
            Ys o = node.Tag as Ys;
            string id = o.ID;
            // WHERE 1<>1 returns no rows, only the table's schema, so NewRow gets the right
            // columns for the insert.
            DataSet set = DACClient.GetDataSet("select ID,CODE,DESCRIPTION,OFTYPE,VIEWTYPE FROM SYS_NORM_INPUTRUN WHERE 1<>1");
            bool autoNum = false;
            string code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUN", "CODE", "", ref autoNum);
            string desc = "新建数据录入";
            DataRow r = set.Tables[0].NewRow();
            string nid = System.Guid.NewGuid().ToString();
            r["ID"] = nid;
            r["CODE"] = code;
            r["DESCRIPTION"] = desc;
            r["OFTYPE"] = id;
            // MAINSUBFM is the only view type that LoadInputView opens, so the new layout can be
            // opened straight away.
            r["VIEWTYPE"] = "MAINSUBFM";
            set.Tables[0].Rows.Add(r);
            // UpdateRows100 returning 1 counts as success, and the tree node is refreshed and the
            // layout opened. Any other result shows a warning and opens nothing.
            int flag = DACClient.UpdateRows100(set);
            if (flag == 1)
            {
                BizCommon.RefreshNode(InputListTreeView.SelectedNode, nid);
                LoadInputView(nid);
                Dirty = false;
            }
            else
            {
                MessageBoxs.ShowWarningMessage("添加不成功！");
            }

        }

        /// <summary>
        /// 添加录入类型
        /// </summary>
        protected virtual void AddInputType()
        {
            if (this.InputListTreeView.SelectedNode == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再添加下级节点。");
                return;
            }
            if (InputListTreeView.SelectedNode.Tag == null)
            {
                return;
            }

            Ys o = InputListTreeView.SelectedNode.Tag as Ys;
            string code = "";
            // At the root (@TOPNODE) the next code is requested with an empty third argument.
            // Under a category it is requested with that category's Code. Any other node type
            // returns without adding anything.
            if (o.TypeFlag == "@TOPNODE")
            {
                bool autoCode = false;
                code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUNTYPE", "CODE", "", ref autoCode);
            }
            else if (o.TypeFlag == "@INPUTTYPE")
            {
                bool autoCode = false;
                code = BizCommon.GetCodeColNextCode("SYS_NORM_INPUTRUNTYPE", "CODE", o.Code, ref autoCode);
            }
            else
            {
                return;
            }

            string desc = "新建表单类型";
            DataSet set = DACClient.GetDataSet("select ID,CODE,DESCRIPTION FROM SYS_NORM_INPUTRUNTYPE WHERE 1<>1");
            DataRow r = set.Tables[0].NewRow();
            string s = System.Guid.NewGuid().ToString();
            r["ID"] = s;
            r["CODE"] = code;
            r["DESCRIPTION"] = desc;
            set.Tables[0].Rows.Add(r);
            // The new category row gets a GUID ID and the default description; on success the
            // selected node is refreshed to show it.
            int flag = DACClient.UpdateRows100(set);
            if (flag == 1)
            {
                BizCommon.RefreshNode(InputListTreeView.SelectedNode, s);
            }
            else
            {
                MessageBoxs.ShowWarningMessage("添加不成功！");
            }
        }


        /// <summary>
        /// 修改节点
        /// </summary>
        /// <param name="e"></param>
        protected virtual void ModifyNode(NodeLabelEditEventArgs e)
        {
            TreeNode node = e.Node;
            if (node == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再修改节点。");
                return;
            }
            if (node.Tag == null)
            {
                return;
            }

            // The node's TypeFlag selects the row whose DESCRIPTION takes the new label. The root
            // maps to the SYS_TREES row of tree NORMINPUTRUN, @INPUTTYPE to the category row and
            // @INPUT to the layout row. A missing row warns and returns. A failed update warns,
            // but the new label stays in the tree.
            Ys o = node.Tag as Ys;
            string id = o.ID;
            //修改描述
            if (o.TypeFlag == "@TOPNODE")
            {
                DataSet set = DACClient.GetDataSet("select ID,DESCRIPTION FROM SYS_TREES WHERE TREENAME  = 'NORMINPUTRUN'");
                if (set.Tables[0].Rows.Count > 0)
                {
                    set.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    return;
                }
                int flag = DACClient.UpdateRows100(set);
                if (flag != 1)
                {
                    MessageBoxs.ShowWarningMessage("修改不成功！");
                }
            }
            if (o.TypeFlag == "@INPUTTYPE")
            {
                DataSet set = DACClient.GetDataSet("select ID,DESCRIPTION FROM SYS_NORM_INPUTRUNTYPE WHERE ID = '" + SqlText(id) + "'");
                if (set.Tables[0].Rows.Count > 0)
                {
                    set.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    return;
                }
                int flag = DACClient.UpdateRows100(set);
                if (flag != 1)
                {
                    MessageBoxs.ShowWarningMessage("修改不成功！");
                }
            }
            if (o.TypeFlag == "@INPUT")
            {
                DataSet set = DACClient.GetDataSet("select ID,DESCRIPTION,TABLENAME FROM SYS_NORM_INPUTRUN WHERE ID = '" + SqlText(id) + "'");
                if (set.Tables[0].Rows.Count > 0)
                {
                    set.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    return;
                }
                int flag = DACClient.UpdateRows100(set);
                if (flag != 1)
                {
                    MessageBoxs.ShowWarningMessage("修改不成功！");
                }
            }
        }

        /// <summary>
        /// 修改设计左侧树的节点
        /// </summary>
        /// <param name="e"></param>
        protected virtual void ModifyDesignTreeNode(NodeLabelEditEventArgs e)
        {
            TreeNode node = e.Node;
            if (node == null)
            {
                MessageBoxs.ShowTimeWarningMessage("请选中特定节点后再修改节点。");
                return;
            }
            if (node.Tag == null)
            {
                return;
            }

            // For the navigation tree, only the top node can be renamed; its SYS_TREES row is
            // found through the TreeView's Name.
            Ys o = node.Tag as Ys;
            string id = o.ID;
            //修改描述
            if (o.TypeFlag == "@TOPNODE")
            {
                string cmdText = "select ID,DESCRIPTION FROM SYS_TREES WHERE TREENAME  ='" + SqlText(node.TreeView.Name) + "'";
                DataSet set = DACClient.GetDataSet(cmdText);
                if (set.Tables[0].Rows.Count > 0)
                {
                    set.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("内容不存在，无法修改！");
                    return;
                }
                int flag = DACClient.UpdateRows100(set);
                if (flag != 1)
                {
                    MessageBoxs.ShowWarningMessage("修改不成功！");
                }
                // The cached SYS_TREES table is reloaded from the server after the update, whether
                // or not the update succeeded.
                Cyroto.Services.Agent.LoadCacheFromServer("SYS_TREES");
            }
            else
            {
                // Renaming any other navigation node is refused with a warning and the edit is
                // cancelled, so the old label returns.
                MessageBoxs.ShowWarningMessage("只有顶级节点允许修改，此处节点必须在对应的表单才能修改！");
                e.CancelEdit = true;
            }
        }
        #endregion

        #region 工具条菜单快捷处理
        /// <summary>
        /// 设置导航树
        /// </summary>
        protected virtual void TreeSet()
        {
            // The picker dialog chooses a stored tree. Its node Name becomes the TreeName of a
            // single-entry sheet set, which is assigned to the navigation tree.
            TreeSetDialog dlg = new TreeSetDialog();
            dlg.ShowDialog();
            if (dlg.DialogResult != DialogResult.OK)
            {
                return;
            }
            // The code assumes the dialog returns OK only when a node is selected.
            string n = dlg.treeView_RelationTree.SelectedNode.Name;
            SheetSetTager tager = new SheetSetTager();
            tager.TreeName = n;
            SheetSet ss = new SheetSet();
            ss.Sheets = new SheetSetTager[] { tager };
            this.NavigateTree.关联表单 = ss;
            LoadInputListTree();
        }
        void LoadNavigateTree(SheetSetArgs e)
        {
            // Marks the layout dirty, then clears and reloads the navigation tree by the first
            // entry's TreeName with label editing turned on. An empty set just clears the tree.
            Dirty = true;
            CyrotoTreeView tree = e.Control as CyrotoTreeView;
            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                tree.Nodes.Clear();
                return;
            }
            tree.HideSelection = false;
            tree.LabelEdit = true;
            tree.AfterLabelEdit -= new NodeLabelEditEventHandler(tree_AfterLabelEdit);
            tree.AfterLabelEdit += new NodeLabelEditEventHandler(tree_AfterLabelEdit);
            string treeName = e.Value.Sheets[0].TreeName;
            tree.Nodes.Clear();
            BizUIS biz = new BizUIS();
            biz.LoadTrees(tree, treeName);
        }


        /// <summary>
        /// 设置表间关系 -- 纵绩表关系
        /// </summary>
        private void SetSheetRelation()
        {

        }

        /// <summary>
        /// 设置所有表关系 -- 纵绩表关系
        /// </summary>
        private void AllSetSheetRelation()
        {
            // Sheet relations for all sheets are handled entirely inside NormUtility.
            NormUtility.SetAllSheetRelation();
        }

        /// <summary>
        /// 添加过滤条件
        /// </summary>
        /// <param name="TableName"></param>
        public virtual NormCardItem AddFilterCol(SheetView sheet, CyrotoPanel ActCtlContainer, string TableName, string ColName)
        {
            // The table name is tracked on this.ActiveConditionContainer. A request for a
            // different table clears the target panel before the new item is added.
            if (this.ActiveConditionContainer.TableName != TableName)
            {
                NormUtility.ClearAndDisposeCards(ActCtlContainer);
                this.ActiveConditionContainer.TableName = TableName;
            }
            bool IsNum = false;
            // ContainsKey matches by control Name, which is TableName.ColName for the first item
            // of a column. A repeat is allowed only for numeric or date display types, so a field
            // can get a second range condition; any other repeat returns null.
            if (ActCtlContainer.Controls.ContainsKey(TableName + "." + ColName))
            {
                string dtype = BizCommon.GetColDispType(TableName, ColName);
                if (dtype != "LONG" &&
                    dtype != "INT" &&
                    dtype != "SHORT" &&
                    dtype != "DECIMAL" &&
                    dtype != "CURRENCY" &&
                    dtype != "DATE" &&
                    dtype != "DATETIME")
                    return null;
                IsNum = true;
            }
            NormCardItem item = new NormCardItem();
            item.Sheet = sheet;
            // When the panel sits inside a sub tab's toolbar, the item stores that toolbar as its
            // ContainerToolBar.
            if (ActCtlContainer.Parent != null && ActCtlContainer.Parent is SubToolBar)
            {
                SubToolBar currentInputToolBar = ActCtlContainer.Parent as SubToolBar;
                item.ContainerToolBar = currentInputToolBar;
            }
            item.ButtonClicked += new NormButtonClickHandler(item_ButtonClicked);
            item.OtherPanel.Visible = true;
            item.ShowOKButton = true;
            item.ShowDelButton = true;
            NormUtility.PublicToolTipController.SetToolTip(item.TextEditor, "字典类型查询时:点击任何非控制键,均可使用好搭档输入法");
            NormUtility.PublicToolTipController.SetToolTip(item.OKButton, "点击此处开始查询");
            NormUtility.PublicToolTipController.SetToolTip(item.DelButton, "点击此处移除此查询项");
            if (!IsNum)
            {
                item.Name = TableName + "." + ColName;
            }
            else
            {
                // Repeat items get a GUID suffix so that control names within the panel stay
                // unique.
                item.Name = TableName + "." + ColName + "_" + System.Guid.NewGuid().ToString();
            }
            item.HideLabel = false;
            item.BindColumns = TableName + "." + ColName;
            // Numeric and date types show the comparison combo; other types hide it and disable
            // the comparison control.
            if (item.DispType == "CURRENCY" ||
                item.DispType == "INT" ||
                item.DispType == "SHORT" ||
                item.DispType == "LONG" ||
                item.DispType == "DECIMAL" ||
                item.DispType == "DATE" ||
                item.DispType == "DATETIME")
            {
                item.ShowComboBox = true;
            }
            else
            {
                item.ShowComboBox = false;
                item.comboBoxCompare.Enabled = false;
            }
            // Date types are 240 pixels wide and all others 200; ReLayoutTrls places items by
            // their actual right edges.
            if (item.DispType == "DATE" || item.DispType == "DATETIME")
            {
                item.Width = 240;
            }
            else
            {
                item.Width = 200;
            }
            // Focus on the item or on either of its editors records it as
            // CurrentActiveConditionControl.
            item.GotFocus += new EventHandler(item_GotFocus);
            item.TextEditor.GotFocus += new EventHandler(buttonEdit_Editor_GotFocus);
            item.ComboEditor.GotFocus += new EventHandler(buttonEdit_Editor_GotFocus);
            ActCtlContainer.Controls.Add(item);
            ReLayoutTrls(ActCtlContainer);
            return item;
        }

        /// <summary>
        /// 绑定条件项按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_ButtonClicked(System.Windows.Forms.Button b, ButtonArgs e)
        {
            // @CANCEL removes the item from its panel and lays out the rest again. The parent is
            // captured before removal, because Parent is null afterwards. Every button event then
            // goes to the FilterColButtonClick hook.
            if (e.TypeFlag == "@CANCEL")
            {
                Control p = e.Ctl.Parent;
                e.Ctl.Parent.Controls.Remove(e.Ctl);
                this.ReLayoutTrls(p);
            }
            FilterColButtonClick(e);
        }
        void ReLayoutTrls(Control c)
        {
            // Places children left to right on one row at y = 7 with a 2-pixel gap. Example:
            // widths 200, 240 and 200 give x = 2, 204 and 446.
            int x = 0;
            for (int i = 0; i < c.Controls.Count; i++)
            {
                int lx = x + 2;
                int ly = 7;
                c.Controls[i].Location = new Point(lx, ly);
                x = c.Controls[i].Right;
            }
        }

        /// <summary>
        /// 添加编辑列
        /// </summary>
        protected virtual void AddDetailCol()
        {
            // Returns when nothing is selected or when the combo has no column table bound. The
            // table name comes from the combo's Tag in upper case and the column from
            // SelectedValue.
            if (DetailColumnsComboBox.SelectedValue == null)
            {
                return;
            }
            DataTable t = this.DetailColumnsComboBox.DataSource as DataTable;
            if (t == null)
            {
                CurrentDetailColumn = null;
                return;
            }
            string Tbl = this.DetailColumnsComboBox.Tag.ToString().ToUpper();
            string Col = this.DetailColumnsComboBox.SelectedValue.ToString();
            AddDetailCol(Tbl, Col);
        }
        /// <summary>
        /// 添加编辑列
        /// </summary>
        public virtual void AddDetailCol(string Tbl, string Col)
        {
            // Works on the detail grid's DataTable, or on a new table named after Tbl when none is
            // bound. A column already present is refused with a warning.
            DataTable t = this.DetailDataGridControl.DataSource as DataTable;
            if (t == null)
            {
                t = new DataTable(Tbl);
            }
            string ColName = Col;
            if (t.Columns.Contains(ColName))
            {
                MessageBoxs.ShowWarningMessage("该指标项已经存在于列表中，无需添加！");
                return;
            }
            // New DataColumn(name) creates a string column. Rebinding through null and clearing
            // the grid's columns makes the grid generate its columns again from the table.
            t.Columns.Add(new DataColumn(ColName));
            DetailDataGridControl.DataSource = null;
            DetailDataGridView.Columns.Clear();
            DetailDataGridControl.DataSource = t;
            for (int i = 0; i < DetailDataGridView.Columns.Count; i++)
            {
                GridColumn col = DetailDataGridView.Columns[i];
                string fieldName = col.FieldName;
                // Captions are looked up one by one through BizCommon.GetColDesc for Tbl.
                string desc = BizCommon.GetColDesc(Tbl, fieldName);
                col.Caption = desc;
            }
            try
            {
                // A column named ID is kept in the table but shrunk to zero width; any error here
                // is ignored.
                GridColumn cc = this.DetailDataGridView.Columns.ColumnByFieldName("ID");
                if (cc != null)
                {
                    cc.MinWidth = 0;
                    cc.Width = 0;
                }
            }
            catch { }
        }

        /// <summary>
        /// 删除编辑列
        /// </summary>
        protected virtual void DelDetailCol()
        {
            // Needs a column picked by clicking the grid first, and needs both the combo's column
            // table and the grid's DataTable to be bound.
            if (CurrentDetailColumn == null)
            {
                MessageBoxs.ShowWarningMessage("请在下面表格上单击您要删除的列，然后再点击此处按钮。");
                return;
            }
            DataTable t = this.DetailColumnsComboBox.DataSource as DataTable;
            if (t == null)
            {
                CurrentDetailColumn = null;
                return;
            }
            DataTable p = this.DetailDataGridControl.DataSource as DataTable;
            if (p == null)
            {
                CurrentDetailColumn = null;
                return;
            }
            // The column is removed from the DataTable by field name, the selection is cleared and
            // the grid is rebound.
            p.Columns.Remove(CurrentDetailColumn.FieldName);
            CurrentDetailColumn = null;
            DetailDataGridControl.DataSource = null;
            DetailDataGridView.Columns.Clear();
            DetailDataGridControl.DataSource = p;
            for (int i = 0; i < DetailDataGridView.Columns.Count; i++)
            {
                GridColumn col = DetailDataGridView.Columns[i];
                string fieldName = col.FieldName;
                // Captions here come from the combo's column table by COLNAME. Columns with no
                // match keep the grid's own caption.
                DataRow[] rows = t.Select("COLNAME = '" + fieldName + "'");
                if (rows.Length > 0)
                {
                    string desc = rows[0]["DESCRIPTION"].ToString();
                    col.Caption = desc;
                }
            }

            try
            {
                GridColumn cc = this.DetailDataGridView.Columns.ColumnByFieldName("ID");
                if (cc != null)
                {
                    cc.MinWidth = 0;
                    cc.Width = 0;
                }
            }
            catch { }
        }


        /// <summary>
        /// 清空当前单元格的表单关系
        /// </summary>
        public virtual void ClearRelationDictionary()
        {


        }

        /// <summary>
        /// 设置子表单视图
        /// </summary>
        protected virtual void SetSubSheets()
        {
            // The picker starts from the current sub sheet set. Only OK assigns the chosen set,
            // which then reaches Sheet_SheetsSetted through the container.
            AddSheets dlg = new AddSheets();
            dlg.InitControls(this.SubTableContainer.关联表单);
            dlg.ShowDialog();
            if (dlg.DialogResult != DialogResult.OK)
            {

            }
            else
                this.SubTableContainer.关联表单 = dlg.SelectedValue;
            dlg.Dispose();
        }

        /// <summary>
        /// 设置主表单视图
        /// </summary>
        protected virtual void SetMainSheets()
        {


            AddSheets dlg = new AddSheets();
            // OnlyOneTable limits the main container to a single table's sheets, since the main
            // toolbar, filters and column list work on one table.
            dlg.OnlyOneTable = true;
            dlg.InitControls(this.MainTableContainer.关联表单);
            dlg.ShowDialog();
            if (dlg.DialogResult != DialogResult.OK)
            {

            }
            else
                this.MainTableContainer.关联表单 = dlg.SelectedValue;
            dlg.Dispose();
        }



        #endregion

        #region 工具条重新回复成空白
        /// <summary>
        /// 清空快速查询 -- 主表单工具条的动态查询
        /// </summary>
        protected virtual void ClearQuickSelect()
        {
            // Runs when the main sheets change, because existing filter items refer to columns of
            // the previous sheet.
            NormUtility.ClearAndDisposeCards(this.ActiveConditionContainer);
        }

        /// <summary>
        /// 全部清空
        /// </summary>
        protected virtual void ClearAll()
        {
            // Resets everything a loaded layout owns: the cell references, main filter strip and
            // detail name, detail grid and column combo, both containers, the three sheet sets,
            // the sub tabs and the command structure. ViewID and Dirty are left to the callers.
            this.MainCell = null;
            this.SubCell = null;
            NormUtility.ClearAndDisposeCards(this.MainSheetToolBar.ActiveConditionContainer);
            this.MainSheetToolBar.CurrentDetailName = "";
            DetailDataGridControl.DataSource = null;
            DetailDataGridView.Columns.Clear();
            DetailColumnsComboBox.DataSource = null;
            MainTableContainer.Controls.Clear();
            SubTableContainer.Controls.Clear();
            // Setting the sheet sets to null can raise SheetsSetted, whose handlers set Dirty;
            // callers such as the tree double-click clear Dirty afterwards.
            NavigateTree.关联表单 = null;
            MainTableContainer.关联表单 = null;
            SubTableContainer.关联表单 = null;
            this.SubToolBarControl.Items.Clear();
            _CommandsSet = NormUtility.GetMainSubUIStruct();
        }
        #endregion

        #region 工具条动态处理
        /// <summary>
        /// 设置动态查询
        /// </summary>
        /// <param name="Cell"></param>
        /// <param name="ActiveContainer"></param>
        private void SetQuickSelect(CellControl Cell, CyrotoPanel ActiveContainer)
        {
            // With no cell, the panel is emptied. Otherwise the tag of the active sheet's active
            // cell is read, and a cell without a table binding adds nothing.
            if (Cell == null)
            {
                NormUtility.ClearAndDisposeCards(ActiveContainer);
                return;
            }
            SheetView sheet = Cell.CellActiveSheet;
            INormTager taged = NormUtility.GetTager(sheet, sheet.ActiveRowIndex, sheet.ActiveColumnIndex);
            if (taged == null || String.IsNullOrEmpty(taged.TABLENAME))
            {
                return;
            }
            AddFilterCol(sheet, ActiveContainer, taged.TABLENAME, taged.COLNAME);
        }
        public virtual void SetQuickTip(CellControl Cell, System.Windows.Forms.Label TipLabel)
        {
            // With no cell, the label shows the unset text. A bound active cell puts its tag
            // object into the label's Tag and its DESCRIPTION into the text and tooltip.
            if (Cell == null)
            {
                TipLabel.Text = "未设置";
                return;
            }
            SheetView sheet = Cell.CellActiveSheet;
            INormTager taged = NormUtility.GetTager(sheet, sheet.ActiveRowIndex, sheet.ActiveColumnIndex);
            if (taged == null || String.IsNullOrEmpty(taged.TABLENAME))
            {
                return;
            }
            TipLabel.Tag = taged;
            TipLabel.Text = taged.DESCRIPTION;
            NormUtility.PublicToolTipController.SetToolTip(TipLabel, TipLabel.Text);
        }

        public virtual void SetQuickTip(System.Windows.Forms.Label TipLabel, string ColExp)
        {
            // Takes a Table.Column expression; text without a dot gets the unset caption.
            if (!ColExp.Contains("."))
            {
                TipLabel.Text = "未设置";
                return;
            }
            // The expression is split at the dot and only the first two parts are used. Example:
            // ORDERS.QTY gives table ORDERS and column QTY. The column's description becomes the
            // label text and tooltip, and a NormTager holding all three values goes into the
            // label's Tag.
            string[] arrTxt = Spliter.SplitString(ColExp, ".");
            string TableName = arrTxt[0];
            string ColName = arrTxt[1];
            string ColDesc = BizCommon.GetColDesc(TableName, ColName);
            NormTager tag = new NormTager();
            tag.TABLENAME = TableName;
            tag.COLNAME = ColName;
            tag.DESCRIPTION = ColDesc;
            TipLabel.Tag = tag;
            TipLabel.Text = ColDesc;
            NormUtility.PublicToolTipController.SetToolTip(TipLabel, TipLabel.Text);
        }
        /// <summary>
        /// 设置可维护的列
        /// </summary>
        protected virtual void SetColumns()
        {
            // Clears the detail grid and reloads the column combo with every column of the main
            // active sheet's table, with no display-type filter.
            if (MainCell == null)
            {
                return;
            }
            string TableName = NormUtility.GetTableName(this.MainCell.CellActiveSheet);
            //清空明细表
            DetailDataGridControl.DataSource = null;
            DetailDataGridView.Columns.Clear();
            //载入指标项
            LoadCols(TableName, this.DetailColumnsComboBox, null);
        }

        /// <summary>
        /// 下拉列表控件
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="Ctl"></param>
        /// <param name="DispTypes"></param>
        void LoadCols(string TableName, ComboBox Ctl, List<string> DispTypes)
        {
            // Every error is swallowed, so a failure leaves the combo empty instead of
            // interrupting the caller.
            try
            {
                try
                {
                    Ctl.DataSource = null;
                    // Items.Clear throws while a DataSource is set, so DataSource is set to null
                    // first and the reset gets its own try.
                    Ctl.Items.Clear();
                    Ctl.Text = "";
                }
                catch { }
                #region 加载左侧下拉
                // Rows come from the second table of the cached table dictionary. They are copied
                // into a clone of that table so the combo is not bound to the cache. DispTypes
                // null keeps all rows; otherwise only the listed display types are kept.
                DataRow[] rs = Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + TableName + "'");
                DataTable dtSource = Common.ContextCache.Cache.TableDictionary.Tables[1].Clone();
                for (int i = 0; i < rs.Length; i++)
                {
                    string disptype = rs[i]["DISPTYPE"].ToString();
                    if (DispTypes != null && !DispTypes.Contains(disptype))
                        continue;
                    dtSource.ImportRow(rs[i]);
                }

                // Tag keeps the table name for AddDetailCol. DESCRIPTION is shown, and COLNAME is
                // the selected value.
                Ctl.Tag = TableName;
                Ctl.DataSource = dtSource;
                Ctl.DisplayMember = "DESCRIPTION";
                Ctl.ValueMember = "COLNAME";
                #endregion
            }
            catch { }
        }
        /// <summary>
        /// 获取主单元格 -- 放在内容区最上方 -- 一定要放在调用点类
        /// 如果主单元格为空，返回NULL
        /// </summary>
        protected virtual CellControl GetMainCell()
        {
            // Returns the container's first child when it is a CellControl, and null otherwise,
            // including when the container is empty.
            if (this.MainTableContainer.Controls.Count > 0)
            {
                if (this.MainTableContainer.Controls[0] is CellControl)
                {
                    return this.MainTableContainer.Controls[0] as CellControl;
                }
            }
            else
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// 获取子单元格 -- 放在内容最下方，tab中的一个子界面 -- 一定要放在调用点类
        /// 如果子单元格为空，返回NULL
        /// </summary>
        protected virtual CellControl GetSubCell()
        {
            // The same rule for the sub container: only the first child counts.
            if (this.SubTableContainer.Controls.Count > 0)
            {
                if (this.SubTableContainer.Controls[0] is CellControl)
                {
                    return this.SubTableContainer.Controls[0] as CellControl;
                }
            }
            else
            {
                return null;
            }

            return null;

        }

        /// <summary>
        /// 子单元格公式设置
        /// </summary>
        private void GetCellFormular()
        {
            if (this.SubCell == null)
            {
                return;
            }

            // Opens the formula dialog on the sub cell; the sheet-tab strip is widened to 0.6
            // while the dialog is open.
            CellControl ss = this.SubCell as CellControl;
            ShowCellDialog dia = new ShowCellDialog();
            dia.FormClosed += new FormClosedEventHandler(dia_FormClosed);
            dia.InitControl(ss);
            ss.Cell.TabStripRatio = 0.6;
            dia.ShowDialog();
            if (dia.DialogResult != DialogResult.OK)
            {
                ss.Cell.TabStripRatio = 0;
                return;
            }
            // On OK the dialog's formulas become the sub container's CrossFormulars and the tab
            // strip returns to 0.
            string Formulars = dia.Formulars;
            INormContainer crr = this.SubTableContainer as INormContainer;
            crr.CrossFormulars = Formulars;
            ss.Cell.TabStripRatio = 0;
        }

        void dia_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, OK or not, before ShowDialog returns in GetCellFormular. It
            // adds the dialog's HereCell back to the sub container and hides its formula bar.
            ShowCellDialog t = sender as ShowCellDialog;
            if (t.HereCell != null)
            {
                SubTableContainer.Controls.Add(t.HereCell);
                t.HereCell.ShowFormularBar = false;

            }
        }




        /// <summary>
        /// Unsaved changes are offered for saving before a new layout is added, as before another
        /// layout is opened: Cancel or a failed save gives false, and nothing is added.
        /// </summary>
        protected bool SavedBeforeAdd()
        {
            if (!Dirty)
            {
                return true;
            }
            DialogResult d = MessageBoxs.ShowYesNoCancelAskMessage("数据已经变化，保存吗？");
            if (d == DialogResult.Yes)
            {
                Save();
            }
            return d == DialogResult.No || (d == DialogResult.Yes && !Dirty);
        }

        /// <summary>
        /// 保存修改
        /// </summary>
        protected virtual void Save()
        {
            // When a sub cell exists, the formulas now in its sheets are collected into
            // CrossFormulars first, so they become part of the serialized layout.
            if (this.SubCell != null)
            {
                SubTableContainer.CrossFormulars = Cyroto.Projects.RailwayCell.CellLoaderUtility.GetFormular(this.SubCell.Cell.Sheets);

            }

            // The whole designer is serialized to XML, encoded as UTF-8 and stored in FILECONTENT
            // of the row with ID ViewID. 1024 * 10 = 10240 is passed as the final size argument,
            // the same value LoadInputView passes when reading.
            string Xml = NormUtility.SerializeMainSubInputUI(this);
            byte[] buffer;
            buffer = System.Text.Encoding.UTF8.GetBytes(Xml);
            int flag = DataUtility.SaveBinaryData("SYS_NORM_INPUTRUN", "ID", ViewID, "FILECONTENT", buffer, 1024 * 10);
            // Success clears Dirty. Failure keeps Dirty, so VerifyClosing still blocks closing.
            if (flag == 1)
            {
                MessageBoxs.ShowInfoMessage("保存成功!");
                Dirty = false;
            }
            else
            {
                MessageBoxs.ShowWarningMessage("保存失败!");
            }
        }
        /// <summary>
        /// 加载录入界面
        /// </summary>
        /// <param name="id"></param>
        protected virtual bool LoadInputView(string id)
        {
            // The layout already open is not reloaded; the method returns false.
            if (id == ViewID)
                return false;
            // ClearAll and the new ViewID take effect before the row check. A missing row, or a
            // VIEWTYPE other than MAINSUBFM, returns false with the designer left empty and
            // ViewID cleared, so a later Save does not write over that row.
            this.ClearAll();
            ViewID = id;
            DataSet set = DACClient.GetDataSet("select ID,VIEWTYPE FROM SYS_NORM_INPUTRUN WHERE ID = '" + SqlText(id) + "'");
            if (set.Tables[0].Rows.Count == 0)
            {
                ViewID = "";
                return false;
            }
            string viewtype = set.Tables[0].Rows[0]["VIEWTYPE"].ToString();
            if (viewtype != "MAINSUBFM")
            {
                MessageBoxs.ShowWarningMessage("视图不符合，不能打开！");
                ViewID = "";
                return false;
            }
            try
            {
                // A layout with no stored FILECONTENT opens empty. Otherwise the XML is decoded
                // and deserialized into this control and _CommandsSet, SetLayoutInfo runs, and
                // charts in the main and sub cells are redrawn.
                bool haveFile = DataUtility.HaveBinaryFile("SYS_NORM_INPUTRUN", "FILECONTENT", id);
                //本地文件
                if (haveFile)
                {
                    byte[] xmlBuffer = DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", id, "FILECONTENT", 1024 * 10);
                    string xml = System.Text.Encoding.UTF8.GetString(xmlBuffer);
                    NormUtility.DeSerializeMainSubInputUI(this, xml, out _CommandsSet);
                    bool flag = SetLayoutInfo();
                    if (this.MainCell != null && this.MainCell.Cell != null)
                    {
                        NormUtility.ReDrawChart(this.MainCell);
                    }
                    if (this.SubCell != null && this.SubCell.Cell != null)
                    {
                        NormUtility.ReDrawChart(this.SubCell);
                    }
                }


                // The top panel height is set to 38. In runtime mode the layout then adapts to
                // what was loaded. With no main cell, the main area and top panel hide and
                // HaveMainTable becomes false. With no sub cell, the sub area hides and the main
                // container fills the space. The splitter shows only when both exist.
                this.panel_LayoutTop.Height = 38;
                //如果是运行模式
                if (ISRuntimeMode)
                {
                    if (this.MainTableContainer.Controls.Count == 0)
                    {
                        this.MainTableContainer.Visible = false;
                        this.panel_LayoutTop.Visible = false;
                        this.HaveMainTable = false;
                    }
                    else
                    {
                        this.MainTableContainer.Visible = true;
                        this.panel_LayoutTop.Visible = true;
                        this.HaveMainTable = true;
                    }
                    if (this.SubTableContainer.Controls.Count == 0)
                    {
                        this.SubTableContainer.Visible = false;
                        this.SubTabControl.Visible = false;
                        this.MainTableContainer.Location = new Point(0, 0);
                        this.MainTableContainer.Dock = DockStyle.Fill;
                        this.Spliter_MiddleMiddle.Visible = false;
                    }
                    else
                    {
                        if (this.MainTableContainer.Controls.Count == 0)
                        {
                            this.Spliter_MiddleMiddle.Visible = false;
                        }
                        else
                        {
                            this.Spliter_MiddleMiddle.Visible = true;
                        }
                        this.SubTableContainer.Visible = true;
                        this.SubTabControl.Visible = true;
                        this.MainTableContainer.Dock = DockStyle.Top;
                    }
                    // In runtime mode the main container's text becomes its active sheet name, the
                    // sub text stays blank, and sub sheets always show their own tab strip.
                    if (this.MainCell != null && this.MainCell.Cell != null && this.MainCell.Cell.Sheets.Count > 0)
                    {
                        this.MainTableContainer.Text = this.MainCell.Cell.ActiveSheet.SheetName;
                    }
                    else
                    {
                        this.MainTableContainer.Text = "";
                    }
                    if (this.SubCell != null && this.SubCell.Cell != null && this.SubCell.Cell.Sheets.Count > 0)
                    {
                        this.SubTableContainer.Text = "";
                        this.SubCell.Cell.TabStripPolicy = TabStripPolicy.Always;
                    }
                    else
                    {
                        this.SubTableContainer.Text = "";
                    }
                    RightToolBoxGoIn();
                }
                // Opening a layout widens the left panel to 200 and enables the panels that Load
                // disabled.
                this.panel_LayoutLeft.Width = 200;
                this.panel_LayoutLeft.Enabled = true;
                this.panel_LayoutMiddle.Enabled = true;
                #region 设置图标编辑
                // Icon edits are applied from ICONEDITINFO when it exists; otherwise default texts
                // are restored. An exception anywhere in the load clears ViewID and returns false.
                haveFile = DataUtility.HaveBinaryFile("SYS_NORM_INPUTRUN", "ICONEDITINFO", id);
                SetToolIconEdit(haveFile);
                #endregion
            }
            catch
            {
                ViewID = "";
                return false;
            }
            return true;
        }
        protected virtual void SetToolIconEdit(bool IsHave)
        {
            // Chooses between restoring the default button captions and applying the stored icon
            // edits.
            if (!IsHave)
            {
                SetToolIconEditNoFile();
            }
            else
            {
                SetToolIconEditHaveFile();
            }
        }
        protected virtual void SetToolIconEditNoFile()
        {

            #region 主表设置图标
            // Restores the default captions of the @ADD, @ADDSUB and @DEL buttons on the main
            // toolbar and on every sub tab toolbar bound to a sheet; images are left as they are.
            // The outer loop runs once per main sheet but always rewrites the same
            // MainSheetToolBar.
            if (MainCell != null && MainCell.Cell != null)
            {
                for (int i = 0; i < MainCell.Cell.Sheets.Count; i++)
                {

                    SubToolBar currentInputToolBar = MainSheetToolBar;
                    foreach (ToolStripItem item in currentInputToolBar.toolStrip_Tools.Items)
                    {
                        if (item is ToolStripButton)
                        {

                            // Every ToolStripButton on these toolbars needs a non-null Tag, or
                            // ToString throws.
                            if (item.Tag.ToString() == "@ADD")
                            {
                                ToolStripButton btn = item as ToolStripButton;
                                btn.Text = "添加";
                                btn.ToolTipText = "添加";
                            }
                            if (item.Tag.ToString() == "@ADDSUB")
                            {
                                ToolStripButton btn = item as ToolStripButton;
                                btn.Text = "添加下级";
                                btn.ToolTipText = "添加下级";
                            }
                            if (item.Tag.ToString() == "@DEL")
                            {
                                ToolStripButton btn = item as ToolStripButton;
                                btn.Text = "删除";
                                btn.ToolTipText = "删除";
                            }
                        }
                    }

                }
            }
            #endregion

            #region 子表设置图标
            if (SubCell != null)
            {
                for (int i = 0; i < this.SubToolBarControl.Items.Count; i++)
                {


                    FATabStripItem traItem = this.SubToolBarControl.Items[i];
                    if (traItem.Controls.Count == 0 || !(traItem.Controls[0] is SubToolBar))
                        continue;
                    SubToolBar currentInputToolBar = traItem.Controls[0] as SubToolBar;
                    if (!(currentInputToolBar.Tag is SheetView))
                        continue;
                    foreach (ToolStripItem item in currentInputToolBar.toolStrip_Tools.Items)
                    {
                        if (item is ToolStripButton)
                        {

                            if (item.Tag.ToString() == "@ADD")
                            {
                                ToolStripButton btn = item as ToolStripButton;
                                btn.Text = "添加";
                                btn.ToolTipText = "添加";
                            }
                            if (item.Tag.ToString() == "@ADDSUB")
                            {

                                ToolStripButton btn = item as ToolStripButton;
                                btn.Text = "添加下级";
                                btn.ToolTipText = "添加下级";

                            }
                            if (item.Tag.ToString() == "@DEL")
                            {
                                ToolStripButton btn = item as ToolStripButton;
                                btn.Text = "删除";
                                btn.ToolTipText = "删除";
                            }
                        }
                    }
                }
            }
            #endregion
        }
        protected virtual void SetToolIconEditHaveFile()
        {
            // Reads the ICONEDITINFO XML for ViewID into the icon-edit structure. Table MAIN holds
            // one row per button string (VALUE) with DESCRIPTION and base64 IMAGECONTENT. Table
            // SUB holds the same per SHEETID.
            byte[] iconEditInfoXml = DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", ViewID, "ICONEDITINFO", 1024 * 10);
            string str = System.Text.Encoding.UTF8.GetString(iconEditInfoXml);
            DataSet editSet = NormUtility.GetIconEditStruct();
            NormUtility.DeSerialize(editSet, str);
            #region 主表设置图标
            if (editSet.Tables["MAIN"] != null && editSet.Tables["MAIN"].Rows.Count > 0)
            {
                if (MainCell != null && MainCell.Cell != null)
                {
                    for (int i = 0; i < MainCell.Cell.Sheets.Count; i++)
                    {

                        SubToolBar currentInputToolBar = MainSheetToolBar;
                        foreach (ToolStripItem item in currentInputToolBar.toolStrip_Tools.Items)
                        {
                            if (item is ToolStripButton)
                            {
                                if (item.Tag.ToString() == "@ADD" || item.Tag.ToString() == "@ADDSUB" || item.Tag.ToString() == "@DEL")
                                {
                                    // The first MAIN row for the tag supplies both the text and
                                    // the image. Each of the three tags needs a row, since [0] on
                                    // an empty result throws.
                                    string des = editSet.Tables["MAIN"].Select("VALUE='" + item.Tag.ToString() + "'")[0]["DESCRIPTION"].ToString();
                                    string ima = editSet.Tables["MAIN"].Select("VALUE='" + item.Tag.ToString() + "'")[0]["IMAGECONTENT"].ToString();
                                    byte[] data = Convert.FromBase64String(ima);
                                    // Base64 text is decoded to bytes and rendered at 32×32, with
                                    // black passed as the colour argument.
                                    Image im = Common.Encoder.Images.GetImage(data, Color.Black, new Size(32, 32));
                                    ToolStripButton btn = item as ToolStripButton;
                                    btn.Image = im;
                                    btn.Text = des;
                                    btn.ToolTipText = des;
                                }
                            }
                        }

                    }
                }

            }
            #endregion

            #region 子表设置图标
            if (editSet.Tables["SUB"] != null && editSet.Tables["SUB"].Rows.Count > 0)
            {
                if (SubCell != null)
                {
                    for (int i = 0; i < this.SubToolBarControl.Items.Count; i++)
                    {


                        FATabStripItem traItem = this.SubToolBarControl.Items[i];
                        if (traItem.Controls.Count == 0 || !(traItem.Controls[0] is SubToolBar))
                            continue;
                        SubToolBar currentInputToolBar = traItem.Controls[0] as SubToolBar;
                        if (!(currentInputToolBar.Tag is SheetView))
                            continue;

                        // For each tab, SUB rows for that tab's sheet ID are gathered into a map
                        // from tag to {description, image}. The first row wins for a duplicate
                        // VALUE.
                        Dictionary<string, string[]> dic = new Dictionary<string, string[]>();
                        SheetView sht = traItem.Tag as SheetView;
                        string sheetId = NormUtility.GetSheetID(sht);
                        DataRow[] rs = editSet.Tables["SUB"].Select("SHEETID='" + sheetId + "'");
                        foreach (DataRow r in rs)
                        {
                            if (!dic.ContainsKey(r["VALUE"].ToString()))
                            {
                                string[] descriptionAndImage = new string[] { r["DESCRIPTION"].ToString(), r["IMAGECONTENT"].ToString() };
                                dic.Add(r["VALUE"].ToString(), descriptionAndImage);
                            }
                        }

                        foreach (ToolStripItem item in currentInputToolBar.toolStrip_Tools.Items)
                        {
                            if (item is ToolStripButton)
                            {
                                if (item.Tag.ToString() == "@ADD" || item.Tag.ToString() == "@ADDSUB" || item.Tag.ToString() == "@DEL")
                                {
                                    string[] descriptionAndImage;
                                    // Every bound tab needs SUB rows for all three tags:
                                    // TryGetValue leaves descriptionAndImage null for a tag with no row.
                                    dic.TryGetValue(item.Tag.ToString(), out descriptionAndImage);
                                    string ima = descriptionAndImage[1];
                                    byte[] data = Convert.FromBase64String(ima);
                                    Image im = Common.Encoder.Images.GetImage(data, Color.Black, new Size(32, 32));
                                    ToolStripButton btn = item as ToolStripButton;
                                    btn.Text = descriptionAndImage[0];
                                    btn.ToolTipText = descriptionAndImage[0];
                                    btn.Image = im;

                                }
                            }
                        }

                    }
                }

            }
            #endregion
        }

        /// <summary>
        /// 初始化主子集
        /// </summary>
        protected virtual bool SetLayoutInfo()
        {
            // Hook that LoadInputView calls right after deserializing; here it returns true.
            return true;
        }

        /// <summary>
        /// 新建
        /// </summary>
        protected virtual void NewView()
        {
            // Starting a new view clears all layout state through ClearAll.
            this.ClearAll();
        }

        /// <summary>
        /// 设置主子集合中，背景列表中有引用到的为空的话，清空该界面记录
        /// </summary>
        private void SetContainerMarkSetWhenNull()
        {

        }

        /// <summary>
        /// 设置事件列表
        /// </summary>
        protected virtual void SetCommands()
        {
            // The editor gets a copy of CommandsSet together with the table names of both cells,
            // so cancelling leaves the stored commands untouched.
            if (CommandsSet == null)
            {
                CommandsSet = NormUtility.GetMainSubUIStruct();
            }
            DataSet cloneds = CommandsSet;
            NewEventForm form = new NewEventForm(cloneds.Copy(),GetTbls());
            // If the editor disposed itself while being constructed, the method returns before
            // trying to show it.
            if (form.IsDisposed)
                return;
            form.ShowDialog();
            if (form.DialogResult != DialogResult.OK)
            {
                return;
            }
            // On OK the editor's MarkSet replaces the commands and actions.
            SetCommMarkSet(form.MarkSet);
            Dirty = true;
        }
        /// <summary>
        /// 将commdialog的结果给相应的三个DataTable，并更新CommandsSet
        /// </summary>
        protected virtual void SetCommMarkSet(DataSet SourceSet)
        {
            // Only COMMANDS and ACTIONS are replaced; INTERFACES is left as it is. The tables are
            // emptied and accepted first.
            CommandsSet.Tables["COMMANDS"].Clear();
            CommandsSet.Tables["ACTIONS"].Clear();
            CommandsSet.AcceptChanges();
            //添加命令
            foreach (DataRow r in SourceSet.Tables["COMMANDS"].Rows)
            {
                // ImportRow copies each row's values into the existing table. The final
                // AcceptChanges leaves every imported row in the unchanged state.
                CommandsSet.Tables["COMMANDS"].ImportRow(r);
            }
            //添加动作
            foreach (DataRow r in SourceSet.Tables["ACTIONS"].Rows)
            {
                CommandsSet.Tables["ACTIONS"].ImportRow(r);
            }
            CommandsSet.AcceptChanges();
        }

        //获取要取数据的表
        private List<string> GetTbls()
        {
            // Tables of the sub cell come first, then tables of the main cell that are not already
            // listed. Example: sub [A, B] and main [B, C] give [A, B, C].
            List<string> l = new List<string>();
            if (this.SubCell != null)
            {
                 l = NormUtility.GetTableNames(this.SubCell.Cell.Sheets);
            }
            if (this.MainCell != null)
            {
                List<string> tbls = NormUtility.GetTableNames(this.MainCell.Cell.Sheets);
                for (int i = 0; i < tbls.Count; i++)
                {
                    string str = tbls[i];
                    if (!l.Contains(str))
                    {
                        l.Add(str);
                    }
                }
            }
            return l;
        }

        #endregion

        #endregion

        #region 单元格内容区域消息
        /// <summary>
        /// 主表表单工具条-按钮点击事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void MainSheetToolBarButtonClick(SubToolBarArgs e)
        {

        }

        /// <summary>
        /// 子表表单工具条-按钮点击事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void SubSheetToolBarButtonClick(SubToolBarArgs e)
        {

        }

        /// <summary>
        /// 过滤列项-按钮点击事件
        /// </summary>
        /// <param name="e">
        /// 当点击的是删除按钮时，指向绑定该列的控件</param>
        protected virtual void FilterColButtonClick(ButtonArgs e)
        {
        }
        #endregion

        #region 权限检查

        /// <summary>
        /// 权限检查
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public override bool AuthMessage(CyrotoMessage Message)
        {
            // Every message is permitted.
            return true;
        }
        #endregion

        #region 运行模式
        /// <summary>
        /// 是否是运行模式
        /// </summary>
        public virtual bool ISRuntimeMode
        {
            get
            {
                // The designer reports design mode. A subclass returning true switches Load,
                // Sheet_SheetsSetted and LoadInputView to their runtime branches.
                return false;
            }
        }
        #endregion

        #region 关闭验证
        /// <summary>
        /// 窗口关闭验证
        /// </summary>
        /// <returns></returns>
        public override bool VerifyClosing()
        {
            // Closing is allowed only when there are no unsaved changes.
            return !Dirty;
        }
        #endregion

        #region 注册dll
        /// <summary>
        /// 注册dll
        /// </summary>
        public virtual void RegInterfaces()
        {
            if (CommandsSet == null)
            {
                return;
            }
            // The plug-in dialog works on copies of the INTERFACES and COMMANDS tables, so Cancel
            // leaves CommandsSet unchanged.
            RegDlls dlg = new RegDlls();
            dlg.RegDllTable = CommandsSet.Tables["INTERFACES"].Copy();
            dlg.CommandsTable = CommandsSet.Tables["COMMANDS"].Copy();
            dlg.ShowDialog();
            if (dlg.DialogResult != DialogResult.OK)
            {
                return;
            }
            // On OK only the INTERFACES rows are replaced by the dialog's rows and accepted; the
            // commands copy is read-only context for the dialog.
            CommandsSet.Tables["INTERFACES"].Clear();
            foreach (DataRow r in dlg.RegDllTable.Rows)
            {
                CommandsSet.Tables["INTERFACES"].ImportRow(r);
            }
            CommandsSet.AcceptChanges();
            Dirty = true;
        }
        #endregion
        protected override void TabControl_Trees_TabChanged(object sender, EventArgs e)
        {
            // After the base handling, switching to the tab whose trimmed text is the dynamic-tree
            // caption sends the help-agent video prompt, if such a help question exists.
            base.TabControl_Trees_TabChanged(sender, e);
            Cyroto.UI.Controls.YaTabControl tab = sender as Cyroto.UI.Controls.YaTabControl;
            if (tab.SelectedTab.Text.Trim() == "动态树")
            {
                if (QuestionManager.FindQuestionByKey("动态树"))
                {
                    QuestionInfo info = QuestionManager.GetQuestionByKey("动态树");
                    string path = ClientLoginInfos.ClientLoginInfo.LocalStartPath + "\\" + info.VideoPath;
                    CyrotoForm.SendAgentMessage(info.QuestionID, HelpViewType.VIDEODEMON, path, "您知道如何生成动态树吗？点击此处立即查看相关视频", path);
                }
            }
        }

        #region 组件设计器生成的代码
        protected override void Dispose(bool disposing)
        {
            // Releases the component container when disposing, then lets the base class dispose
            // the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the component container that Dispose releases, and a resource manager for this
        /// type.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDataInputDesigner));
            this.PerformLayout();
        }
        #endregion
    }
}
