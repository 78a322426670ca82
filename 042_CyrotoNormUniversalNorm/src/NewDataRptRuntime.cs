/*
 * Opens a stored report template in the spreadsheet and fills it with database rows picked from a
 * navigation tree or a dynamic tree. CELL templates put one record into tagged cells and insert
 * child rows below it; LIST templates copy the band between the CONTENT and PAGEEND marker rows
 * once per record. InvokeMessage runs toolbar and menu commands between OnBeforeExcute and
 * OnAfterExcute. GetRelationDic and its refresh variants rebuild shared per-table dictionaries
 * (cell tags, select lists, condition cells, system tags) that every query builder and binder
 * reads. Inserting rows moves tags, so those dictionaries are rebuilt after each insertion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Drawing.Printing;


using Cyroto.Bases;
using Cyroto.Client.InputItems;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Client.Controls.Tab;
using Cyroto.Client;
using Cyroto.Interfaces;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Classes;

using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Chart;




using Cyroto.Services;
using Cyroto.Client.DicBrowser;

namespace Cyroto.Norm.UniversalNorm
{
    public class NewDataRptRuntime : NewDataRptDesigner
    {
        #region 帮助属性

        /// <summary>
        /// Created only by InitializeComponent and released in Dispose. It stays null when
        /// InitializeComponent is not run, and Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Page record count that FindTooBar writes into every sub toolbar navigator; 20 unless a
        /// derived screen changes it.
        /// </summary>
        protected int MaxLinePerPage = 20;
        /// <summary>
        /// Row index of the first row tagged CONTENT in a LIST template, or -1 while not yet
        /// located. RefreshListRelationDic rescans the sheet whenever this or pageEnd is -1. Only
        /// rows strictly between the two markers form the band that is repeated per record. Some
        /// methods declare a local variable with the same name that hides this field.
        /// </summary>
        protected int content = -1;
        /// <summary>
        /// Row index of the last row tagged PAGEEND, found by scanning upward. BindListRows adds
        /// contentCount to it after each band copy it inserts, because the new rows push the marker
        /// down. A stale value would file band tags as header tags. -1 means unknown and forces a
        /// rescan.
        /// </summary>
        protected int pageEnd = -1;
        /// <summary>
        /// Number of rows in one band, computed as pageEnd - content - 1. Example: CONTENT on row 3
        /// and PAGEEND on row 6 give 2, so rows 4 and 5 are copied for each extra record.
        /// </summary>
        protected int contentCount = -1;
        /// <summary>
        /// Set by BindListRows once a list has been written into the sheet. While it is true, the
        /// next LIST bind resets content and pageEnd so the markers are found again in the grown
        /// sheet. ReLoadSheet clears it because the fresh template has its original rows.
        /// </summary>
        protected bool HaveOutData = false;

        /// <summary>
        /// 电子表格与所有涉及的表的关系，一个转抄规范可能对应多个表
        /// </summary>
        private Dictionary<FarPoint.Win.Spread.SheetView, string> _SheetViewTableRelations = new Dictionary<FarPoint.Win.Spread.SheetView, string>();
        /// <summary>
        /// 所有涉及的表及与这些表有关系的电子表格
        /// </summary>
        private Dictionary<string, List<FarPoint.Win.Spread.SheetView>> _TableSheetViewRelations = new Dictionary<string, List<FarPoint.Win.Spread.SheetView>>();
        /// <summary>
        /// 存取表与表之间的拉链关系
        /// </summary>
        private Dictionary<string, string> _Sheets = new Dictionary<string, string>();
        /// <summary>
        /// 存取表与表之间的关系
        /// </summary>
        private TreeView _TableREFTree = new TreeView();

        private Dictionary<string, string> CustomUpperTables = new Dictionary<string, string>();
        private bool ShowSelectUpperAgain = true;
        /// <summary>
        /// 输入界面与页的对应关系
        /// </summary>
        private Dictionary<FarPoint.Win.Spread.SheetView, InputFlag> _SheetInputFlag = new Dictionary<FarPoint.Win.Spread.SheetView, InputFlag>();
        private EditStatus _DataEditStatus = EditStatus.None;
        #endregion
        /// <summary>
        /// Registers the Load handler and creates the working collections up front.
        /// ClearRelationDictionary and the binders can then use them before any template is opened.
        /// </summary>
        public NewDataRptRuntime()
        {
            this.Load += new EventHandler(NewDataRptRuntime_Load);
            initDic();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDataInputDesigner));
            this.PerformLayout();
        }
        #region 帮助方法
        /// <summary>
        /// 当前正在处理的电子表格
        /// </summary>
        public FarPoint.Win.Spread.SheetView ActiveSheet
        {
            // Every query builder and binder reads the sheet through this property. ReLoadSheet
            // points it at a freshly loaded copy of the template, so a SheetView reference taken
            // before a reload refers to the sheet that was removed from the control.
            get
            {
                return _ActiveSheet;
            }
            set
            {
                _ActiveSheet = value;
            }
        }
        /// <summary>
        /// 当前正在处理的电子表格对应的FormSpread控件
        /// </summary>
        public FarPoint.Win.Spread.FpSpread ActiveCell
        {
            get
            {
                // When no control has been recorded yet, the first read falls back to the main
                // spreadsheet, then to the sub one, and keeps that choice; Cell_GotFocus
                // overwrites it later. With neither control present it returns null, and most
                // commands in this class then return without doing anything.
                if (_ActiveCell == null)
                {
                    if (MainCell != null)
                    {
                        _ActiveCell = MainCell.Cell;
                    }
                    else if (SubCell != null)
                    {
                        _ActiveCell = SubCell.Cell;
                    }
                }
                return _ActiveCell; ;
            }
            set
            {
                _ActiveCell = value;
            }
        }
        private FarPoint.Win.Spread.SheetView _ActiveSheet;
        private FarPoint.Win.Spread.FpSpread _ActiveCell;
        /// <summary>
        /// Non-empty table names referenced anywhere on the template, collected by GetRelationDic.
        /// </summary>
        private List<string> _AllTables;
        /// <summary>
        /// Relation tree over the tables that carry data tags. The Name of its first root is the
        /// top table that the tree-click handlers query. The child nodes of a table are the child
        /// tables bound beneath each of its records. More than one root means some tagged tables
        /// are unrelated.
        /// </summary>
        private TreeView _TableRelationTree;
        /// <summary>
        /// Relation tree over every table the template names, tagged or not; rebuilt on each
        /// GetRelationDic.
        /// </summary>
        private TreeView _AllTableRelationTree;
        /// <summary>
        /// Maps a table name to the data tags bound to it. After GetRelationDic, tags whose cells
        /// carry a condition have been moved out and ID, SYSTEM_DEFAULT_NORM_CODE and SCPT tags
        /// appended. In a LIST template only tags inside the band are kept here.
        /// </summary>
        private Dictionary<string, List<IRPTTager>> _TableColumns;  //报表上所有涉及的字段
        /// <summary>
        /// LIST templates only: tags outside the band (headers and footers). They are filled once
        /// from the header data, not once per record.
        /// </summary>
        private Dictionary<string, List<IRPTTager>> _TitleTableColumns;  //报表上所有涉及的字段
        /// <summary>
        /// Maps a table name to the comma-joined select list used in every query against that
        /// table, for example
        /// "ORDERS.AMOUNT,ORDERS.ID,ORDERS.SYSTEM_DEFAULT_NORM_CODE,ORDERS.SCPT".
        /// </summary>
        private Dictionary<string, string> _TableSelectItems;
        /// <summary>
        /// Select lists for the header tables of a LIST template; GetListNodeOutCondition issues
        /// one query per key.
        /// </summary>
        private Dictionary<string, string> _TitleTableSelectItems;
        /// <summary>
        /// Tags whose cells have a report condition. NormUtility.BindConditionCell fills them from
        /// the selected tree node instead of from a column value.
        /// </summary>
        private Dictionary<string, List<IRPTTager>> _TableConditonColumns;  //通过条件查询到数据的字段
        private Dictionary<string, List<IRPTTager>> _TitleConditonTableColumns;         //报表上所有通过条件查询到数据的字段


        //在list的数据行中存储数据
        private List<IRPTTager> _SystemColumns;     //系统变量列
        /// <summary>
        /// Keyed by child table. When an entry exists, the sub-row binders deserialize it and
        /// append its first value to the child query as an extra AND clause.
        /// </summary>
        private Dictionary<string, string> _DefaultConditions;
        /// <summary>
        /// 当数据改变时是否重新加载数据
        /// </summary>
        public override bool ISRuntimeMode
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 一张TreeView对象用与存取表与表之间的关系
        /// </summary>
        /// 
        public virtual TreeView TableRelationTree
        {
            get
            {
                return this._TableRelationTree;
            }
            set
            {
                this._TableRelationTree = value;
            }
        }
        /// <summary>
        /// 字典，Key表示表单上使用的表的名称
        /// 通过F2录入数据的界面控制器。
        /// </summary>
        /// 
        public virtual Dictionary<SheetView, string> SheetViewTableRelations
        {
            get
            {
                return _SheetViewTableRelations;
            }
            set
            {
                _SheetViewTableRelations = value;
            }
        }
        /// <summary>
        /// key:表示一张表对应的数据库表的名称，
        /// value:是一个List，表示这张表（名字由key指定）的数据显示在哪些表单中。
        /// </summary>
        public virtual Dictionary<string, List<FarPoint.Win.Spread.SheetView>> TableSheetViewRelations
        {
            get
            {
                return this._TableSheetViewRelations;
            }
            set
            {
                this._TableSheetViewRelations = value;
            }
        }
        /// <summary>
        /// 根据表名得到SHEET
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public FarPoint.Win.Spread.SheetView GetSheetByTablenName(string TableName)
        {
            // Returns the first sheet registered for the table. Returns null when the name is not
            // a key or its list is empty. The key match is exact and case-sensitive.
            if (!this.TableSheetViewRelations.ContainsKey(TableName))
            {
                return null;
            }
            List<SheetView> sheets = TableSheetViewRelations[TableName];
            if (sheets.Count > 0)
            {
                return sheets[0];
            }
            else
                return null;
        }
        /// <summary>
        /// 字段，Key表示绑定表单的名称，Value表示使用的表名称。
        /// 通过F5录入数据的界面控制器。
        /// </summary>
        /// 
        public virtual Dictionary<string, string> Sheets
        {
            get
            {
                return _Sheets;
            }
            set
            {
                _Sheets = value;
            }
        }
        /// <summary>
        /// treeview控件的一个对象，用于保存表之间的参照关系
        /// </summary>
        public virtual TreeView TableREFTree
        {
            get
            {
                return this._TableREFTree;
            }
            set
            {
                this._TableREFTree = value;
            }
        }

        /// <summary>
        /// 电子表格与输入界面数据的对照关系
        /// </summary>
        public virtual Dictionary<FarPoint.Win.Spread.SheetView, InputFlag> SheetInputFlag
        {
            // The command handlers index this dictionary directly with the sheet, so a sheet that
            // was never registered makes them throw KeyNotFoundException.
            get
            {
                return this._SheetInputFlag;
            }
            set
            {
                this._SheetInputFlag = value;
            }
        }
        public EditStatus DataEditStatus
        {
            get
            {
                return _DataEditStatus;
            }
            set
            {
                _DataEditStatus = value;
            }
        }

        private void initDic()
        {
            // Must create every collection that ClearRelationDictionary clears, because that
            // method calls Clear on each one without null checks.
            _AllTables = new List<string>();
            _AllTableRelationTree = new TreeView();
            _TableRelationTree = new TreeView();
            _TableColumns = new Dictionary<string, List<IRPTTager>>();
            _TableSelectItems = new Dictionary<string, string>();
            _SystemColumns = new List<IRPTTager>();
            _DefaultConditions = new Dictionary<string, string>();

            this._TitleTableColumns = new Dictionary<string, List<IRPTTager>>();
            this._TitleTableSelectItems = new Dictionary<string, string>();
            this._TableConditonColumns = new Dictionary<string, List<IRPTTager>>();
            this._TitleConditonTableColumns = new Dictionary<string, List<IRPTTager>>();
        }
        #endregion

        /// <summary>
        /// 报表运行模块
        /// </summary>
        #region 加载方法
        private void NewDataRptRuntime_Load(object sender, EventArgs e)
        {
            // Nothing is wired in the designer, so the tree handlers and login lookups below run
            // only at runtime.
            if (this.DesignMode)
            {
                return;
            }
            // Workflow commands are switched off unless the login's HAVEFLOW value is exactly "1".
            // LoadTool uses the same test before adding their buttons.
            if (ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1")
            {
                SetToolItemEnable("@CREATE", false, true);
                SetToolItemEnable("@PASS", false, true); 
                SetToolItemEnable("@SENDBOSS", false, true);
                SetToolItemEnable("@CANCELSEND", false, true);
                SetToolItemEnable("@FINISH", false, true);
            }


            // Each handler is removed before it is added, so a second Load cannot attach it twice;
            // a doubled handler would run twice per click.
            this.NavigateTree.NodeMouseClick -= new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
            this.DynamicTree.NodeMouseClick -= new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
            this.NavigateTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
            this.DynamicTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
            // Keeps the selected node highlighted after focus moves to the spreadsheet. The
            // binders later read SelectedNode as the condition node, so the user can see which
            // node drives the report.
            NavigateTree.HideSelection = false;
            DynamicTree.HideSelection = false;
            NormUtility.PublicToolTipController.SetToolTip(NavigateTree,  "点击右键菜单【打开数据】可以加载表格中要显示的数据");
            NormUtility.PublicToolTipController.SetToolTip(DynamicTree, "点击右键菜单【打开数据】可以加载表格中要显示的数据");
            this.NavigateTree.AfterSelect -= new TreeViewEventHandler(Tree_AfterSelect);
            this.DynamicTree.AfterSelect -= new TreeViewEventHandler(Tree_AfterSelect);
            this.NavigateTree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);
            this.DynamicTree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);
            // Double-clicking a navigation node is the path that loads data, through
            // OpenRelationData.
            this.NavigateTree.NodeMouseDoubleClick -= new TreeNodeMouseClickEventHandler(this.NavigateTree_NodeMouseDoubleClick);
            this.DynamicTree.NodeMouseDoubleClick -= new TreeNodeMouseClickEventHandler(this.DynamicTree_NodeMouseDoubleClick);
            this.NavigateTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.NavigateTree_NodeMouseDoubleClick);
            this.DynamicTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.DynamicTree_NodeMouseDoubleClick);
        }

        /// <summary>
        /// Each button's Tag is the TypeFlag that InvokeMessage matches by exact string comparison,
        /// so a Tag renamed here must also be renamed in the dispatcher. The order of the Items.Add
        /// calls is the order on the toolbar; separators group the query, print, report, export and
        /// layout buttons.
        /// </summary>
        protected override void LoadTool()
        {

            ToolStripButton btn = new ToolStripButton();
            btn.Text = "动态树";
            btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;  //设定顯示方式為圖示加文字
            btn.Tag = "@ADDTREE";
            btn.Image = Cyroto.Client.Resources.IcoResource.dll;
            btn.ToolTipText = "根据参照信息产生一个树，双击树节点可以查询到您想要的数据";
            this.ToolStrip_Main.Items.Add(btn);

            btn = new ToolStripButton();
            btn.Text = "快速查询";
            btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;  //设定顯示方式為圖示加文字
            btn.Tag = "@MAINQUICKSELECT";
            btn.Image = Cyroto.Client.Resources.IcoResource.selectall;
            btn.ToolTipText = "在工具栏上把当前选中的数据项生成一个查询条件录入框，可以快速查询数据";
            this.ToolStrip_Main.Items.Add(btn);

            btn = new ToolStripButton();
            btn.Text = "自定义查询";
            btn.Tag = "@SEARCH";
            btn.Image = Cyroto.Client.Resources.IcoResource.GoodSelect;
            btn.ToolTipText = "弹出对话框自定义条件进行查询";
            this.ToolStrip_Main.Items.Add(btn);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            btn = new ToolStripButton();
            this.ToolStrip_Main.Items.Add(btn);
            btn.Text = "打印";
            btn.Tag = "@PRINT";
            btn.Image = Cyroto.Client.Resources.IcoResource.Print;
            btn.ToolTipText = "将表单输出到打印机";

            btn = new ToolStripButton();
            this.ToolStrip_Main.Items.Add(btn);
            btn.Text = "打印预览";
            btn.Tag = "@PRINTPREVIEW";
            btn.Image = Cyroto.Client.Resources.IcoResource.select;
            btn.ToolTipText = "将表单输出到打印预览窗口";

            btn = new ToolStripButton();
            this.ToolStrip_Main.Items.Add(btn);
            btn.Text = "页面设置";
            btn.Tag = "@PRINTSET";
            btn.Image = Cyroto.Client.Resources.IcoResource.dll;
            btn.ToolTipText = "页面设置";

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
            btn = new ToolStripButton();
            this.ToolStrip_Main.Items.Add(btn);
            btn.Text = "数据报告";
            btn.Tag = "@DATARPT";
            btn.Image = Cyroto.Client.Resources.IcoResource.Table;
            btn.ToolTipText = "将表单内容显示在一个文本文件中";

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
            btn = new ToolStripButton();
            this.ToolStrip_Main.Items.Add(btn);
            btn.Text = "导出到EXCEL";
            btn.Tag = "@SAVEEXCEL";
            btn.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
            btn.ToolTipText = "将表单导出到一个EXCEL文件";

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
            btn = new ToolStripButton();
            this.ToolStrip_Main.Items.Add(btn);
            btn.Text = "布局保存";
            btn.Tag = "@LAYOUTSAVE";
            btn.Image = Cyroto.Client.Resources.IcoResource.dll;
            btn.ToolTipText = "布局保存";
            // The five workflow buttons are added only when HAVEFLOW is "1"; otherwise the Load
            // handler switches their commands off.
            if (ClientLoginInfos.ClientLoginInfo.HAVEFLOW == "1")
            {
                this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
                btn = new ToolStripButton();
                btn.Text = "发起";
                btn.ToolTipText = "发起";
                btn.Image = Cyroto.Client.Resources.IcoResource.OneUser;
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@CREATE";
                this.ToolStrip_Main.Items.Add(btn);

                btn = new ToolStripButton();
                btn.Text = "审批";
                btn.ToolTipText = "审批";
                btn.Image = Cyroto.Client.Resources.IcoResource.card;
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@PASS";
                this.ToolStrip_Main.Items.Add(btn);

                btn = new ToolStripButton();
                btn.Text = "报送";
                btn.ToolTipText = "向上级报送";
                btn.Image = Cyroto.Client.Resources.IcoResource.NewMore;
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@SENDBOSS";
                this.ToolStrip_Main.Items.Add(btn);

                btn = new ToolStripButton();
                btn.Text = "撤回";
                btn.ToolTipText = "撤销报送";
                btn.Image = Cyroto.Client.Resources.IcoResource.Undo;
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@CANCELSEND";
                this.ToolStrip_Main.Items.Add(btn);

                btn = new ToolStripButton();
                btn.Text = "结束";
                btn.ToolTipText = "结束审核";
                btn.Image = Cyroto.Client.Resources.IcoResource.Lock;
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@FINISH";
                this.ToolStrip_Main.Items.Add(btn);
            }

        }

        protected override void SetContextMenu()
        {
            //基础工具

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Opening += new CancelEventHandler(this.menu_Opening);
            menu.ItemClicked += new ToolStripItemClickedEventHandler(this.menu_ItemClicked);

            ToolStripMenuItem it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "动态树";
            it.Tag = "@ADDTREE";
            it.Image = Cyroto.Client.Resources.IcoResource.dll;

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "快速查询";
            it.Tag = "@MAINQUICKSELECT";
            it.Image = Cyroto.Client.Resources.IcoResource.selectall;

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "自定义查询";
            it.Tag = "@SEARCH";
            it.Image = Cyroto.Client.Resources.IcoResource.GoodSelect;
            menu.Items.Add(new ToolStripSeparator());

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "打印";
            it.Tag = "@PRINT";
            it.Image = Cyroto.Client.Resources.IcoResource.Print;
            it.ToolTipText = "将表单输出到打印机";

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "打印预览";
            it.Tag = "@PRINTPREVIEW";
            it.Image = Cyroto.Client.Resources.IcoResource.select;
            it.ToolTipText = "将表单输出到打印预览窗口";

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "页面设置";
            it.Tag = "@PRINTSET";
            it.Image = Cyroto.Client.Resources.IcoResource.dll;
            it.ToolTipText = "页面设置";

            menu.Items.Add(new ToolStripSeparator());
            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "数据报告";
            it.Tag = "@DATARPT";
            it.Image = Cyroto.Client.Resources.IcoResource.Table;
            it.ToolTipText = "将表单内容显示在一个文本文件中";

            menu.Items.Add(new ToolStripSeparator());
            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "导出到EXCEL";
            it.Tag = "@SAVEEXCEL";
            it.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
            it.ToolTipText = "将表单导出到一个EXCEL文件";
            this.MainTableContainer.ContextMenuStrip = menu;

            menu = new ContextMenuStrip();
            menu.Opening += new CancelEventHandler(this.menu_Opening);
            menu.ItemClicked += new ToolStripItemClickedEventHandler(this.menu_ItemClicked);

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "动态树";
            it.Tag = "@ADDTREE";
            it.Image = Cyroto.Client.Resources.IcoResource.dll;

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "快速查询";
            it.Tag = "@SUBQUICKSELECT";
            it.Image = Cyroto.Client.Resources.IcoResource.selectall;

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "自定义查询";
            it.Tag = "@SEARCH";
            it.Image = Cyroto.Client.Resources.IcoResource.GoodSelect;
            menu.Items.Add(new ToolStripSeparator());

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "打印";
            it.Tag = "@PRINT";
            it.Image = Cyroto.Client.Resources.IcoResource.Print;
            it.ToolTipText = "将表单输出到打印机";

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "打印预览";
            it.Tag = "@PRINTPREVIEW";
            it.Image = Cyroto.Client.Resources.IcoResource.select;
            it.ToolTipText = "将表单输出到打印预览窗口";

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "页面设置";
            it.Tag = "@PRINTSET";
            it.Image = Cyroto.Client.Resources.IcoResource.dll;
            it.ToolTipText = "页面设置";

            menu.Items.Add(new ToolStripSeparator());
            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "数据报告";
            it.Tag = "@DATARPT";
            it.Image = Cyroto.Client.Resources.IcoResource.Table;
            it.ToolTipText = "将表单内容显示在一个文本文件中";

            menu.Items.Add(new ToolStripSeparator());
            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "导出到EXCEL";
            it.Tag = "@SAVEEXCEL";
            it.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
            it.ToolTipText = "将表单导出到一个EXCEL文件";
            this.SubTableContainer.ContextMenuStrip = menu;
            // The input list tree menu carries only the "@PROPERTY" item and has no Opening
            // handler.
            menu = new ContextMenuStrip();
            menu.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);

            it = new ToolStripMenuItem();
            it.Text = "属性(&P)";
            it.ToolTipText = "显示属性";
            it.Tag = "@PROPERTY";
            menu.Items.Add(it);
            this.InputListTreeView.ContextMenuStrip = menu;

            // The navigation tree menu offers Open Data and Refresh Tree, whose Tags match the
            // "@OPENNVDATE" and "@REFRESHTREE" branches of InvokeMessage.
            menu = new ContextMenuStrip();
            menu.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "打开数据";
            it.Tag = "@OPENNVDATE";
            it.ImageTransparentColor = Color.White;
            it.Image = Cyroto.Client.Resources.IcoResource.Forlder;

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "刷新树";
            it.Tag = "@REFRESHTREE";
            it.ImageTransparentColor = Color.White;
            it.Image = Cyroto.Client.Resources.IcoResource.refresh;

            NavigateTree.ContextMenuStrip = menu;

            // The dynamic tree menu has only Open Data. Its "@OPENDYDATE" branch requires
            // DynamicTree.Tag to hold a SheetView.
            menu = new ContextMenuStrip();
            menu.ItemClicked += new ToolStripItemClickedEventHandler(menu_ItemClicked);

            it = new ToolStripMenuItem();
            menu.Items.Add(it);
            it.Text = "打开数据";
            it.Tag = "@OPENDYDATE";
            it.ImageTransparentColor = Color.White;
            it.Image = Cyroto.Client.Resources.IcoResource.Forlder;

            DynamicTree.ContextMenuStrip = menu;
        }
        #endregion
        #region 公共方法

        public override object InvokeMessage(CyrotoMessage Message)
        {
            Cyroto.Interfaces.Interfaces.ExcuteActionArgs args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
            args.CurrentGuid = this.GUID;
            args.Sender = this;
            args.TypeFalg = Message.TypeFlag;
            this.OnBeforeExcute(this, args);
            if (args.Handled)
            {
                return null;
            }



            if (Message.TypeFlag == "@OPEN")
            {
                #region 根据流程参数调整工具
                // Workflow launch. PASSBUTTONVISIBLE equal to "1" sets IsCheck and is passed as
                // the third argument for @CREATE and @PASS. FINISH equal to "1" is passed as the
                // enable state of send, cancel-send, finish and pass. Example: FINISH "0" with
                // PASSBUTTONVISIBLE "1" gives @PASS the arguments false and true. @CREATE always
                // receives false as its enable state here.
                if (Message.Parameters != null && Message.Parameters.ContainsKey("PXML"))
                {
                    string xml = Message.Parameters["PXML"].ToString();
                    string passvis = XmlCoder.GetFistNodeInnerText(xml, "PASSBUTTONVISIBLE");

                    string instanceid = XmlCoder.GetFistNodeInnerText(xml, "INSTANCEID");


                    string flowName = XmlCoder.GetFistNodeInnerText(xml, "NAME");
                    string finish = XmlCoder.GetFistNodeInnerText(xml, "FINISH");
                    bool flag = finish == "1";
                    bool ipassvis = passvis == "1";
                    this.IsCheck = ipassvis;
                    SetToolItemEnable("@CREATE", false, ipassvis);
                    SetToolItemEnable("@SENDBOSS", flag);
                    SetToolItemEnable("@CANCELSEND", flag);
                    SetToolItemEnable("@FINISH", flag);

                    SetToolItemEnable("@PASS", flag, ipassvis);
                    InstanceID = instanceid;
                    this.ResetWorkflowInfo(false, flowName);
                }
                else
                {
                    // Without workflow parameters every workflow command is enabled, @PASS
                    // receives false as its third argument, the instance ID is cleared and the
                    // workflow info is reset with true.
                    SetToolItemEnable("@CREATE", true);
                    SetToolItemEnable("@SENDBOSS", true);
                    SetToolItemEnable("@CANCELSEND", true);
                    SetToolItemEnable("@FINISH", true);
                    SetToolItemEnable("@PASS", true, false);
                    InstanceID = string.Empty;
                    this.ResetWorkflowInfo(true, string.Empty);
                }
                #endregion
                OpenBiz(Message);
            }

            if (Message.TypeFlag == "@ADDTREE")
            {
                // Needs a spreadsheet. The dynamic tree is built from the references defined at
                // the active cell of ActiveSheet.
                if (ActiveCell == null)
                {
                    return null;
                }
                this.AddNormREFTree(this.ActiveSheet);
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@REFRESHTREE")
            {
                // Assigning null and then the saved set makes the 关联表单 setter run again with the
                // tree's existing configuration, without changing it.
                SheetSet temp = NavigateTree.关联表单;
                NavigateTree.关联表单 = null;
                NavigateTree.关联表单 = temp;

                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@OPENDYDATE")
            {
                try
                {
                    // Proceeds only when DynamicTree.Tag holds a SheetView, which AddNormREFTree
                    // sets. Any exception is swallowed and the command returns null.
                    object value = DynamicTree.Tag;
                    if (!(value is SheetView))
                    {
                        return null;
                    }
                    SheetView sheet = (value as SheetView);
                    args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                    args.CurrentGuid = this.GUID;
                    args.Sender = this;
                    args.TypeFalg = Message.TypeFlag;
                    this.OnAfterExcute(this, args);

                }
                catch { }
                return null;
            }
            if (Message.TypeFlag == "@LAYOUTSAVE")
            {
                try
                {
                    // Layout files live at <startup>\cfg\Docks\<UserName>_<ViewID>.dc as UTF-8
                    // text, e.g. ADMIN_R01.dc for user ADMIN and view R01. SetLayoutInfo builds
                    // the same path to read them back, so both places must change together.
                    // A failed write shows the error message.
                    string path = Application.StartupPath + "\\cfg\\Docks\\";
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    string filename = path + ClientLoginInfos.ClientLoginInfo.UserName + "_" + this.ViewID + ".dc";
                    // This local string hides the content row field; it holds only the serialized
                    // layout.
                    string content = NormUtility.SerializeMainSubInputUI(this);
                    byte[] bvalue = Encoding.UTF8.GetBytes(content);
                    FileIO.WriteFile(bvalue, filename);
                    MessageBox.Show("你的布局已经保存成功", "成功");
                    args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                    args.CurrentGuid = this.GUID;
                    args.Sender = this;
                    args.TypeFalg = Message.TypeFlag;
                    this.OnAfterExcute(this, args);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "错误");
                }
                return null;
            }


            if (Message.TypeFlag == "@OPENNVDATE")
            {
                try
                {
                    TreeView tree = this.NavigateTree;
                    args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                    args.CurrentGuid = this.GUID;
                    args.Sender = this;
                    args.TypeFalg = Message.TypeFlag;
                    this.OnAfterExcute(this, args);

                }
                catch { }
                return null;
            }
            // These flags do nothing here beyond raising OnAfterExcute and returning, which keeps
            // them from reaching base.InvokeMessage.
            if (Message.TypeFlag == "@NEW")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@NEWSUB")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@REFRESH")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@DEL")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@ADDFILTER")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@HIS")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@HISANDDEL")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@HISANDNEW")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@VIEWHIS")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@GOTO")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@PASS")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@SENDBOSS")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@CANCELSEND")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@CREATE")
            {

                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@FINISH")
            {

                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            // Print, preview and page setup act on the CellControl that wraps the focused
            // spreadsheet. They do nothing when no wrapper matches.
            if (Message.TypeFlag == "@PRINT")
            {
                Print();
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@PRINTPREVIEW")
            {
                PrintPreview();
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@PRINTSET")
            {
                PrintSet();
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@SAVEEXCEL")
            {
                SaveToExcel();
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@DATARPT")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag == "@SEARCH")
            {
                Search();
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            // Unlike the other flags, the formula flags are compared after ToUpper, so any casing
            // such as "@Formula" also matches.
            if (Message.TypeFlag.ToUpper() == "@FORMULA")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            if (Message.TypeFlag.ToUpper() == "@NOFORMULA")
            {
                args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
                args.CurrentGuid = this.GUID;
                args.Sender = this;
                args.TypeFalg = Message.TypeFlag;
                this.OnAfterExcute(this, args);
                return null;
            }
            
            // Flags not matched above are handed to the base implementation, and so is "@OPEN"
            // after its own work.
            base.InvokeMessage(Message);

            args = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
            args.CurrentGuid = this.GUID;
            args.Sender = this;
            args.TypeFalg = Message.TypeFlag;
            this.OnAfterExcute(this, args);
            return null;
        }

        private void menu_Opening(object sender, CancelEventArgs e)
        {
            if (ActiveCell == null)
            {
                return;
            }
            if (NormUtility.GetViewType(this.ActiveSheet) == ViewType.GRID && ActiveSheet.ActiveCell != null)
            {
                bool formulaing = false;
                for (int i = 0; i < ActiveSheet.Columns.Count; i++)
                {
                    if (ActiveSheet.Cells[ActiveSheet.ActiveCell.Row.Index, i].Formula != string.Empty)
                    {
                        formulaing = true;
                    }
                }
                ToolStripItem[] mitems = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                if (mitems != null && mitems.Length > 0)
                {
                    mitems[0].Visible = !formulaing;
                }
                mitems = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                if (mitems != null && mitems.Length > 0)
                {
                    mitems[0].Visible = !formulaing;
                }
                mitems = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                if (mitems != null && mitems.Length > 0)
                {
                    mitems[0].Visible = formulaing;
                }
                mitems = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                if (mitems != null && mitems.Length > 0)
                {
                    mitems[0].Visible = formulaing;
                }
            }
            else
            {
                ToolStripItem[] mitems = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                if (mitems != null && mitems.Length > 0)
                {
                    mitems[0].Visible = false;
                }
                mitems = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                if (mitems != null && mitems.Length > 0)
                {
                    mitems[0].Visible = false;
                }
                mitems = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                if (mitems != null && mitems.Length > 0)
                {
                    mitems[0].Visible = false;
                }
                mitems = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                if (mitems != null && mitems.Length > 0)
                {
                    mitems[0].Visible = false;
                }
            }
        }
        /// <summary>
        /// 从流程接口加载一个环节上对应的信息
        /// </summary>
        /// <param name="Message"></param>
        private void OpenBiz(CyrotoMessage Message)
        {

            // Loads the template for a command. Without parameters, Message.ID is tried first as
            // an ID in SYS_NORM_INPUTRUN. If it is absent there, it is tried as an ID in
            // SYS_SOLCONTENT, and that row's NAME is loaded instead. The right panel is hidden
            // after a successful load. With parameters, only PXML is used: its BIZVIEWID is loaded
            // and panel_LayoutRight is hidden whatever the load result.
            this.panel_LayoutRight.Visible = true;
            if (Message.Parameters == null || Message.Parameters.Count == 0)
            {
                //报表对应编码
                string SheetID = Message.ID;
                //查询条件
                string sql = "select ID from SYS_NORM_INPUTRUN where id = '" + EscapeSqlValue(SheetID) + "'";
                // A null from ExcuteScalar means no matching row. The ID is placed inside a quoted
                // literal after passing through EscapeSqlValue.
                object sheetID = DACClient.ExcuteScalar(sql);

                if (sheetID != null)
                {
                    bool ret = LoadInputView(SheetID);
                    if (ret)
                    {
                        this.SetRightVisible(false);
                    }
                }
                else
                {
                    // Fallback: the same ID is looked up in SYS_SOLCONTENT, and its NAME, when
                    // non-empty, is passed to LoadInputView.
                    sql = "select NAME from SYS_SOLCONTENT where id = '" + EscapeSqlValue(SheetID) + "'";
                    sheetID = DACClient.ExcuteScalar(sql);

                    if (sheetID != null)
                    {
                        string name = sheetID.ToString();
                        if (!string.IsNullOrEmpty(name))
                        {
                            bool ret = LoadInputView(name);
                            if (ret)
                            {
                                this.SetRightVisible(false);
                            }
                        }
                    }
                }
            }
            else
            {
                // Parameters without PXML leave the screen as it was, apart from the right panel
                // made visible above.
                if (!Message.Parameters.ContainsKey("PXML"))
                {
                    return;
                }
                string pxml = Message.Parameters["PXML"].ToString();
                string bizViewID = XmlCoder.GetFistNodeInnerText(pxml, "BIZVIEWID");
                string BizdataId = XmlCoder.GetFistNodeInnerText(pxml, "BIZDATAID");
                this.LoadInputView(bizViewID);


                //在流程工作区中不显示右边的录入框
                this.panel_LayoutRight.Visible = false;
            }

        }

        protected override void MainSheetToolBarButtonClick(SubToolBarArgs e)
        {
            if (e.TypeFlag == "Append")
            {
            }
            FarPoint.Win.Spread.SheetView sheet = e.BindSheet;
            string tf = e.TypeFlag;
            SubToolBar SourceToolBar = e.ContainerToolBar;
            InputFlag flag = this.SheetInputFlag[sheet];
            #region 判断当前绑定的Sheet是否处于修改状态,若处于修改状态，退出修改状态
            if (sheet.ActiveCell != null)
            {
                if (sheet.ActiveCell.Editor != null)
                {
                    sheet.ActiveCell.Editor.StopEditing();
                }
            }
            #endregion
            int RowIndex = -1;
            int content = SourceToolBar.CurrentPageIndex;
            if(e.TypeFlag == "@EXPORT")
            {
                this.SaveToExcel();
            }
            if (e.TypeFlag == "Next")
            {
            }
            if (e.TypeFlag == "Prev")
            {
            }
            if (e.TypeFlag == "Append")
            {
            }
            if (e.TypeFlag == "NextPage")
            {
            }
            if (e.TypeFlag == "PrevPage")
            {
            }
            if (e.TypeFlag == "Last")
            {
            }
            if (e.TypeFlag == "First")
            {
            }


            if (tf == "@ADD")
            {
            }
            if (tf == "@ADDSUB")
            {
            }
            if (tf == "@SAVE")
            {
            }
            if (tf == "@DEL")
            {
            }

            if (tf == "@REFRESH")
            {
            }
        }
        /// <summary>
        /// Performs the same lookups, so an unregistered sheet throws here too, then hands the
        /// event to MainSheetToolBarButtonClick.
        /// </summary>
        protected override void SubSheetToolBarButtonClick(SubToolBarArgs e)
        {
            if (e.TypeFlag == "Append")
            {
            }
            FarPoint.Win.Spread.SheetView sheet = e.BindSheet;
            string tf = e.TypeFlag;
            SubToolBar SourceToolBar = e.ContainerToolBar;
            InputFlag flag = this.SheetInputFlag[sheet];
            int RowIndex = -1;
            int content = SourceToolBar.CurrentPageIndex;
            MainSheetToolBarButtonClick(e);
        }
        /// <summary>
        /// 选中某一列
        /// </summary>
        protected override void FilterColButtonClick(ButtonArgs e)
        {
            if (e.TypeFlag == "@CANCEL")
            {
                return;
            }
            string sql = e.Container.SQL;
            SheetView sheet = e.BindSheet;
            TreeView tree = null;
            // The dynamic tree counts only when its tab is selected; otherwise the navigation tree
            // is the one in use.
            if (this.TabControl_Trees.SelectedTab == tabPage_ActiveTreePage)
            {
                tree = this.DynamicTree;
            }
            else
            {
                tree = this.NavigateTree;
            }
            if (NormUtility.ReQuickSelectMessage)
            {
                int nodecount = 0;
                string msg = "";
                if (this.NavigateTree.SelectedNode != null)
                {
                    msg = "因为您选中了导航树【" + this.NavigateTree.SelectedNode.Text + "】节点";
                    nodecount++;
                }
                if (tree == DynamicTree)
                {
                    if (this.DynamicTree.SelectedNode != null)
                    {
                        if (this.DynamicTree.Tag is SheetView)
                        {
                            SheetView inputsheet = this.DynamicTree.Tag as SheetView;
                            if (inputsheet == sheet)
                            {
                                if (msg == "")
                                {
                                    msg = "因为您选中了动态树【" + this.DynamicTree.SelectedNode.Text + "】节点";
                                }
                                else
                                {
                                    msg = msg + "和动态树【" + this.DynamicTree.SelectedNode.Text + "】节点";
                                }
                                nodecount++;
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(msg))
                {
                    // The measure word is plural by default and singular when exactly one node was
                    // named. Example: a selection in both trees gives nodecount 2 and the plural
                    // form.
                    string gewei = "些";
                    if (nodecount == 1)
                    {
                        gewei = "个";
                    }
                    msg = msg + "，所以本次操作将在这" + gewei + "节点下筛选数据。下次快捷查询时还显示这个提示吗？";
                    // Only No and Cancel change anything: No turns the prompt off for later quick
                    // selects, and Cancel abandons this one.
                    DialogResult result = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoCancelAskMessage(msg);
                    if (result == DialogResult.No)
                    {
                        NormUtility.ReQuickSelectMessage = false;
                    }
                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Shows NewFilterForm modally for the table named in the active sheet's InputFlag. Any
        /// result other than OK leaves the screen unchanged. The sheet lookup throws
        /// KeyNotFoundException when the sheet is not registered.
        /// </summary>
        private void Search()
        {
            if (ActiveCell == null)
            {
                return;
            }
            SheetView sheet = ActiveSheet;
            InputFlag flag = this.SheetInputFlag[sheet];
            NewFilterForm filter = new NewFilterForm();
            filter.TableName = flag.TableName;
            filter.StartPosition = FormStartPosition.CenterScreen;
            filter.ISDialog = true;
            DialogResult result = filter.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }
            string sql = filter.SQL;
        }
        /// <summary>
        /// Exports the active sheet through a temporary CellControl that holds only a copy, so the
        /// sheet on screen is not altered. On the copy, each norm-tagged cell gets
        /// NormCellType.ValueDisplayText in place of its value. Exceptions are swallowed after the
        /// progress tip is closed.
        /// </summary>
        private void SaveToExcel()
        {
            try
            {
                if (ActiveCell == null)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                SheetView sheet = ActiveSheet;
                InputFlag flag = this.SheetInputFlag[sheet];
                ViewType viewtype = flag.InputType;
                CellControl cellControl = GetActiveCellControl();
                // This return needs no CloseTip because no tip has been shown yet.
                if (cellControl == null)
                {
                    return;
                }
                ToolTipUtility.ShowTip("正在组合数据，请稍后...");   
                SheetView fpSheet = cellControl.CopySheet(cellControl.CellActiveSheet);
                List<INormTager> initPara = NormUtility.GetNormColumns(sheet);
                for (int i = 0; i < initPara.Count; i++)
                {
                    INormTager tager = initPara[i];
                    string title = tager.DESCRIPTION;
                    int X = tager.X;
                    int Y = tager.Y;
                    // A GRID sheet uses the copy's active row instead of the tag's row, so only
                    // the active record's cells are converted. Example: a tag at X 0, Y 2 with
                    // active row 5 converts cell [5, 2].
                    if (flag.InputType == ViewType.GRID)
                    {
                        X = fpSheet.ActiveRowIndex;
                    }
                    // Cells whose type is not NormCellType keep the copied value. After the is
                    // test, the as cast cannot yield null.
                    if (!(sheet.Cells[X, Y].CellType is NormCellType))
                    {
                        continue;
                    }
                    NormCellType nt = sheet.Cells[X, Y].CellType as NormCellType;
                    if (nt == null)
                    {
                        continue;
                    }
                    fpSheet.Cells[X, Y].Text = nt.ValueDisplayText;
                }
                ToolTipUtility.ShowTip("正在导出，请稍后...");   
                // The copy goes into a fresh control whose sheets are cleared, so SaveExcel writes
                // only this one sheet.
                CellControl wCell = new CellControl();
                wCell.Cell.Sheets.Clear();
                wCell.Cell.Sheets.Add(fpSheet);
                wCell.SaveExcel();
                ToolTipUtility.CloseTip();
            }
            catch
            {
                ToolTipUtility.CloseTip();
            }
        }

        /// <summary>
        /// Maps the focused FpSpread back to the CellControl that wraps it, checking the main
        /// control before the sub one. Returns null when nothing is focused or neither control
        /// wraps it.
        /// </summary>
        private CellControl GetActiveCellControl()
        {
            if (ActiveCell == null)
            {
                return null;
            }
            if (MainCell.Cell == ActiveCell)
            {
                return MainCell;
            }
            if (SubCell.Cell == ActiveCell)
            {
                return SubCell;
            }
            return null;
        }

        protected virtual void PrintSet()
        {
            // The local ActiveCell hides the property of the same name and holds the wrapper, not
            // the FpSpread.
            CellControl ActiveCell = GetActiveCellControl();
            if (ActiveCell == null)
            {
                return;
            }
            ActiveCell.PrintSetting();
        }
        protected virtual void Print()
        {
            CellControl ActiveCell = GetActiveCellControl();
            if (ActiveCell == null)
            {
                return;
            }
            ActiveCell.Print();
        }
        protected virtual void PrintPreview()
        {
            CellControl ActiveCell = GetActiveCellControl();
            if (ActiveCell == null)
            {
                return;
            }
            ActiveCell.PrintPreview();
        }


        /// <summary>
        /// Shows progress tips around base.LoadInputView and runs SetOtherActions only when that
        /// load succeeds. Dirty is cleared after either result, so the freshly opened view does not
        /// count as edited. An exception closes the tip and returns false.
        /// </summary>
        protected override bool LoadInputView(string id)
        {
            try
            {
                ToolTipUtility.ShowTip("正在打开样式，请稍后...");
                bool ret = base.LoadInputView(id);
                ToolTipUtility.ShowTip("正在初始化数据，请稍后...");
                if (ret)
                {
                    // 取得焦点的表格即当前处理的表格（导航树双击时向其加载数据）
                    foreach (CellControl cell in new CellControl[] { MainCell, SubCell })
                    {
                        if (cell != null && cell.Cell != null)
                        {
                            cell.Cell.GotFocus -= Cell_GotFocus;
                            cell.Cell.GotFocus += Cell_GotFocus;
                        }
                    }
                    SetOtherActions();
                }
                ToolTipUtility.CloseTip();
                this.Dirty = false;
                return ret;
            }
            catch
            {

                ToolTipUtility.CloseTip();
                return false;
            }
            
        }
        protected override bool SetLayoutInfo()
        {
            try
            {
                if (string.IsNullOrEmpty(ViewID))
                {
                    return false;
                }
                string path = Application.StartupPath + "\\cfg\\Docks\\";
                string filename = path + ClientLoginInfos.ClientLoginInfo.UserName + "_" + this.ViewID + ".dc";
                if (!System.IO.File.Exists(filename))
                {
                    return false;
                }
                byte[] content = FileIO.ReadFileToBytes(filename);
                if (content == null || content.Length == 0)
                {
                    return false;
                }
                string c = Encoding.UTF8.GetString(content);
                System.Data.DataSet layoutDS = null;
                NormUtility.SetMainSubInputUILayout(this, c, out layoutDS);
                return true;
            }
            catch
            {

                return false;
            }
        }

        /// <summary>
        /// Called by LoadInputView only after a successful base load. It is empty here, so derived
        /// screens can add steps.
        /// </summary>
        protected virtual void SetOtherActions()
        {
        }


        /// <summary>
        /// Restores the blank template before data is bound. Reads SYS_NORM_RPT.FILECONTENT for the
        /// sheet's ID, loads it into a temporary CellControl and swaps its active sheet into the
        /// same index of ActiveCell.Sheets. Tab order stays, and every earlier inserted row
        /// disappears. Then resets the LIST markers and HaveOutData, rebuilds the dictionaries with
        /// GetRelationDic and, for CELL templates, reloads the cell types. Any failure returns
        /// false, with a warning for a missing ID, file or sheet.
        /// </summary>
        protected virtual bool ReLoadSheet(FarPoint.Win.Spread.SheetView sheet)
        {
            try
            {
                if (ActiveCell == null)
                {
                    return false;
                }
                if (sheet == null)
                {
                    return false;
                }
                string sheetid = NormUtility.GetSheetID(sheet);
                if (string.IsNullOrEmpty(sheetid))
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("无法打开报表");
                    return false;
                }
                bool haveFiles = Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("SYS_NORM_RPT", "FILECONTENT", sheetid);
                if (haveFiles)
                {
                    byte[] Contents = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_NORM_RPT", "ID", sheetid, "FILECONTENT", 10240);
                    CellControl celltemp = new CellControl();
                    celltemp.CellData = Contents;
                   

                    bool flag = false;
                    // Sheets are compared by reference. If the passed sheet is not in this
                    // control, nothing is replaced and a warning is shown.
                    for (int i = 0; i < ActiveCell.Sheets.Count; i++)
                    {
                        if (ActiveCell.Sheets[i] == sheet)
                        {
                            ActiveCell.Sheets.RemoveAt(i);
                            ActiveCell.Sheets.Insert(i, celltemp.Cell.ActiveSheet);
                            flag = true;
                            // ActiveSheet now points to the loaded sheet, which GetRelationDic and
                            // the binders read below.
                            ActiveSheet = celltemp.Cell.ActiveSheet;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("无法加载报表");
                        return false;
                    }
                }
                else
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("无法打开报表");
                    return false;
                }
                // The -1 markers force RefreshListRelationDic to find CONTENT and PAGEEND again in
                // the fresh template.
                this.HaveOutData = false;
                pageEnd = -1; content = -1; contentCount = -1;
                GetRelationDic(ActiveSheet);
                RPTTYPE ViewType = NormUtility.GetRPTViewType(ActiveSheet);
                if (ViewType == RPTTYPE.CELL)
                {
                    NormUtility.LoadRPTCellType(ActiveSheet, this._TableColumns);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 添加动态输树
        /// </summary>
        private void GetDynamicTree()
        {
            // Restores a dynamic tree definition saved by AddNormREFTree under this ViewID in
            // SYS_NORM_DYNAMICTREE.TREESTRUCT and applies it to DynamicTree with the same steps.
            // It then binds the tree to ActiveSheet and selects the navigation tab. Missing or
            // empty content leaves the tree unchanged, and every exception is swallowed.
            try
            {
                bool haveFiles = Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("SYS_NORM_DYNAMICTREE", "TREESTRUCT", this.ViewID);
                if (haveFiles)
                {
                    byte[] Contents = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_NORM_DYNAMICTREE", "ID", ViewID, "TREESTRUCT", 10240);
                    string txtContent = System.Text.Encoding.UTF8.GetString(Contents);
                    if (string.IsNullOrEmpty(txtContent))
                    {
                        return;
                    }

                    string doctype = XmlCoder.GetFistNodeInnerText(txtContent,"DOCUMENTTYPE");
                    // REF_SHEET: the CONTENT element is a serialized link mark. Its first table
                    // lists the column links, and row 0 of its second table names the linked
                    // tables.
                    if (doctype == "REF_SHEET")
                    {
                        string para = XmlCoder.GetFistNodeInnerText(txtContent, "CONTENT");
                        System.Data.DataSet ds = NormUtility.DeSerializeLinkMark(para);
                        string targetDescCol = "";
                        // The last link row whose ISCORECOL reads "true", ignoring case and
                        // surrounding spaces, supplies the description column; if there is none,
                        // it stays empty.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string fromCol = ds.Tables[0].Rows[i]["FROMCOL"].ToString();
                            string toCol = ds.Tables[0].Rows[i]["TOCOL"].ToString();
                            string isCore = ds.Tables[0].Rows[i]["ISCORECOL"].ToString();
                            if (isCore.ToLower().Trim() == "true")
                            {
                                targetDescCol = fromCol;
                            }
                        }
                        string sourceTable = ds.Tables[1].Rows[0]["FROMTABLENAME"].ToString();
                        string targetTable = ds.Tables[1].Rows[0]["TOTABLENAME"].ToString();
                        // The tree name derives from the source table, e.g. CUST gives
                        // BIZ_NRM_TREE_CUST. The table description replaces the name as display
                        // text when one exists.
                        string treeName = "BIZ_NRM_TREE_" + sourceTable;
                        string treeDesc = treeName;

                        string sourceDesc = Cyroto.Client.BizCommon.GetTableDesc(sourceTable);
                        if (!string.IsNullOrEmpty(sourceDesc))
                        {
                            treeDesc = sourceDesc;
                        }


                        // Definition and node rows are added to the cached dictionary tables only
                        // when no row for this tree name exists, so repeated loads add nothing
                        // twice. The rows are added only in memory.
                        System.Data.DataTable treeInfo = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[17];
                        DataRow[] tirs = treeInfo.Select("TREENAME = '" + treeName + "'");
                        if (tirs.Length == 0)
                        {
                            DataRow tirow = treeInfo.NewRow();
                            tirow["ID"] = Guid.NewGuid().ToString();
                            tirow["TREETYPE"] = "0000";
                            tirow["TREENAME"] = treeName;
                            tirow["DESCRIPTION"] = treeDesc;
                            treeInfo.Rows.Add(tirow);
                        }
                        DataTable treeNodeInfo = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[18];
                        DataRow[] nrs = treeNodeInfo.Select("TREENAME = '" + treeName + "'");
                        if (nrs.Length == 0)
                        {
                            DataRow newnode = treeNodeInfo.NewRow();
                            newnode["ID"] = Guid.NewGuid().ToString();
                            newnode["SIGN"] = "@" + sourceTable;
                            newnode["TREENAME"] = treeName;
                            // Example for source CUST and core column NAME: SIGN "@CUST", CODECOL
                            // "CUST.SYSTEM_DEFAULT_NORM_CODE", DESCCOL "CUST.NAME", and ORDERCOL
                            // equal to the code column.
                            newnode["CODECOL"] = sourceTable + ".SYSTEM_DEFAULT_NORM_CODE";
                            newnode["DESCCOL"] = sourceTable + "." + targetDescCol;
                            newnode["ODER"] = 0;
                            newnode["IMAGEINDEX"] = 0;
                            newnode["ORDERCOL"] = newnode["CODECOL"];
                            treeNodeInfo.Rows.Add(newnode);
                        }
                        if (!string.IsNullOrEmpty(treeName))
                        {
                            SheetSet set = new SheetSet();
                            set.Sheets = new SheetSetTager[1];
                            set.Sheets[0].TreeName = treeName;
                            this.DynamicTree.关联表单 = set;
                        }
                    }
                    // REF_DICTIONARY: the tree is built from the dictionary class in CODE; an
                    // empty code leaves the tree as it was.
                    if (doctype == "REF_DICTIONARY")
                    {
                        string code = XmlCoder.GetFistNodeInnerText(txtContent, "CODE");
                        if (!string.IsNullOrEmpty(code))
                        {
                            SheetSet set = new SheetSet();
                            set.Sheets = new SheetSetTager[1];
                            set.Sheets[0].DicTree = true;
                            set.Sheets[0].DICCLASS = code;
                            this.DynamicTree.关联表单 = set;
                        }
                    }
                    // The tag records which sheet the dynamic tree filters; "@OPENDYDATE" and
                    // FilterColButtonClick read it.
                    DynamicTree.Tag = ActiveSheet;
                    NormUtility.PublicToolTipController.SetToolTip(DynamicTree, "该动态树筛选对象是：" + ActiveSheet.SheetName + "，点击右键菜单【打开数据】可以筛选数据");
                    TabControl_Trees.SelectedIndex = 0;
                    TabControl_Trees.SelectedTab = tabPage_NaveTreePage;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Clears every working collection before a rebuild. It must stay in step with initDic,
        /// which creates them.
        /// </summary>
        public override void ClearRelationDictionary()
        {

            _AllTables.Clear();
            _AllTableRelationTree.Nodes.Clear();
            _TableRelationTree.Nodes.Clear();
            _TableColumns.Clear();
            _TableSelectItems.Clear();
            _SystemColumns.Clear();
            _DefaultConditions.Clear();
            _TableConditonColumns.Clear();
            _TitleConditonTableColumns.Clear();

            _TitleTableColumns.Clear();
            _TitleTableSelectItems.Clear();
        }
        /// <summary>
        /// Rebuilds all working dictionaries from the template's tags. Table names go into
        /// _AllTables and the full relation tree, and each data tag is filed under its table. A
        /// relation tree of the tagged tables is built, with a warning if it has several roots.
        /// Condition tags are split off, and ID, SYSTEM_DEFAULT_NORM_CODE and SCPT are appended
        /// before a select list is joined per table. System tags are loaded, and LIST templates
        /// then redo the per-table work through RefreshListRelationDic.
        /// </summary>
        protected virtual void GetRelationDic(FarPoint.Win.Spread.SheetView sheet)
        {
            //从界面获取所需要的信息
            this.ClearRelationDictionary();
            string[] tables = NormUtility.GetRPTTables(sheet);
            for (int i = 0; i < tables.Length; i++)
            {
                if (string.IsNullOrEmpty(tables[i]))
                {
                    continue;
                }
                _AllTables.Add(tables[i]);
            }
            //数据涉及的表之间的关系
            NormUtility.CreateRelationTreeByRelation(_AllTableRelationTree, tables);

            //需要转入数据库的数据列
            List<IRPTTager> cols = NormUtility.GetRPTColTagers(sheet);
            for (int i = 0; i < cols.Count; i++)
            {
                IRPTTager tager = cols[i] as IRPTTager;
                string content = tager.Content;
                // Tag content has the form TABLE.COLUMN. A tag without a dot makes temps[1] throw,
                // which inside ReLoadSheet becomes a false result.
                string[] temps = Spliter.SplitString(content, ".");
                string tablename = temps[0];
                string columnname = temps[1];

                // A function wrapper is stripped from the table part, e.g. "SUM(ORDERS.AMOUNT)"
                // yields table ORDERS. The column part keeps its ")" here; the binders remove it.
                int index = tablename.IndexOf("(");
                if (index != -1)
                {
                    tablename = tablename.Substring(index + 1, tablename.Length - index - 1);
                }

                if (_TableColumns.ContainsKey(tablename))
                {
                    List<IRPTTager> columns = _TableColumns[tablename];
                    // The same tag object is never added twice to one table's list.
                    if (!columns.Contains(tager))
                    {
                        columns.Add(tager);
                    }
                    _TableColumns[tablename] = columns;
                }
                else
                {
                    List<IRPTTager> columns = new List<IRPTTager>();
                    columns.Add(tager);
                    _TableColumns.Add(tablename, columns);
                }
            }

            string[] alltables1 = new string[_TableColumns.Keys.Count];
            _TableColumns.Keys.CopyTo(alltables1, 0);
            NormUtility.CreateRelationTreeByRelation(_TableRelationTree, alltables1);

            // Several roots mean some tagged tables are unrelated. Only the first root becomes the
            // top table when data is loaded, so tags of the other tables get no data. The user may
            // open a copy of the tree to inspect it.
            if (_TableRelationTree.Nodes.Count > 1)
            {
                //不应该出现，但是还是提示用户
                string msg = "报表中存在没有直接关系的表单，不能正确地输出报表。现在您要查看表单关系吗？";
                DialogResult result = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage(msg);
                if (result == DialogResult.Yes)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowControl(NormUtility.ColneTree(_TableRelationTree));
                }
            }

            for (int i = 0; i < alltables1.Length; i++)
            {
                string tbl = alltables1[i];
                List<IRPTTager> tags = _TableColumns[tbl];
                List<IRPTTager> tags1 = new List<IRPTTager>();
                // Walks backward so removing the current tag does not skip the next one. Example:
                // tags A, B and C, with a condition only on B, leave A and C here and move B to
                // the condition list.
                for (int j = tags.Count - 1; j >= 0; j--)
                {
                    IRPTTager t = tags[j];
                    string cond = NormUtility.GetRPTConditon(sheet, t.X, t.Y);
                    if (!string.IsNullOrEmpty(cond))
                    {
                        tags1.Add(t);
                        tags.Remove(t);
                    }
                }
                _TableColumns[tbl] = tags;
                if (_TableConditonColumns.ContainsKey(tbl))
                {
                    _TableConditonColumns[tbl] = tags1;
                }
                else
                {
                    _TableConditonColumns.Add(tbl, tags1);
                }

                //添加固定字段
                IRPTTager tager1 = new RPTTager();
                // Every table's query then returns ID, SYSTEM_DEFAULT_NORM_CODE and SCPT. ID is
                // used to fetch large fields and to find child rows. SYSTEM_DEFAULT_NORM_CODE is
                // used for ordering and code-prefix matching. SCPT is the column that child rows
                // use to hold their parent's ID.
                tager1.TypeFlag = "@COLUMN";
                tager1.Content = tbl + ".ID";
                tags.Add(tager1);
                tager1 = new RPTTager();
                tager1.TypeFlag = "@COLUMN";
                tager1.Content = tbl + ".SYSTEM_DEFAULT_NORM_CODE";
                tags.Add(tager1);
                tager1 = new RPTTager();
                tager1.TypeFlag = "@COLUMN";
                tager1.Content = tbl + ".SCPT";
                tags.Add(tager1);
                // Tag contents are deduplicated because one column can be tagged in several cells.
                // The content goes in unchanged, so a wrapped tag such as "SUM(ORDERS.AMOUNT)" is
                // selected as that expression.
                List<string> items = new List<string>();
                for (int j = 0; j < tags.Count; j++)
                {
                    string colname = tags[j].Content;
                    if (!items.Contains(colname))
                    {
                        items.Add(colname);
                    }
                }
                string selectitems = "";
                for (int j = 0; j < items.Count; j++)
                {
                    selectitems += items[j] + ",";

                }
                // Drops the trailing comma left by the loop.
                selectitems = selectitems.Trim().TrimEnd(",".ToCharArray());
                if (_TableSelectItems.ContainsKey(tbl))
                {
                    _TableSelectItems[tbl] = selectitems;
                }
                else
                {
                    _TableSelectItems.Add(tbl, selectitems);
                }
            }
            this._SystemColumns = NormUtility.GetRPTSysTagers(sheet);
            RPTTYPE vType = NormUtility.GetRPTViewType(sheet);
            // For LIST templates the per-table dictionaries are cleared and rebuilt with the band
            // and header split.
            if (vType == RPTTYPE.LIST)
            {
                this.RefreshListRelationDic(sheet);
            }
        }

        /// <summary>
        /// Returns true as soon as one tag's Content contains "(", the form GetRelationDic treats
        /// as a function around TABLE.COLUMN. An empty list gives false.
        /// </summary>
        private bool HaveMethd(List<IRPTTager> seleCols)
        {
            for (int i = 0; i < seleCols.Count; i++)
            {
                if (seleCols[i].Content.Contains("("))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lighter rebuild used after rows move. It refiles every data tag of ActiveSheet by table
        /// using current positions and reloads the system tags. It does not split off condition
        /// tags or append the fixed columns, and it leaves _TableSelectItems and the relation trees
        /// as they were.
        /// </summary>
        protected virtual void RefreshRelationDic()
        {
            this._TableColumns.Clear();
            this._SystemColumns.Clear();
            FarPoint.Win.Spread.SheetView sheet = this.ActiveSheet;
            List<IRPTTager> cols = NormUtility.GetRPTColTagers(sheet);
            for (int i = 0; i < cols.Count; i++)
            {
                IRPTTager tager = cols[i] as IRPTTager;
                string content = tager.Content;
                string[] temps = Spliter.SplitString(content, ".");
                string tablename = temps[0];
                string columnname = temps[1];
                int index = tablename.IndexOf("(");
                if (index != -1)
                {
                    tablename = tablename.Substring(index + 1, tablename.Length - index - 1);
                }
                if (_TableColumns.ContainsKey(tablename))
                {
                    List<IRPTTager> columns = _TableColumns[tablename];
                    if (!columns.Contains(tager))
                    {
                        columns.Add(tager);
                    }
                    _TableColumns[tablename] = columns;
                }
                else
                {
                    List<IRPTTager> columns = new List<IRPTTager>();
                    columns.Add(tager);
                    _TableColumns.Add(tablename, columns);
                }
            }
            this._SystemColumns = NormUtility.GetRPTSysTagers(sheet);
        }

        /// <summary>
        /// Splits a LIST template's tags. Rows strictly between the CONTENT and PAGEEND markers
        /// form the band repeated per record and go to _TableColumns; all other rows are header or
        /// footer and go to _TitleTableColumns. Example: CONTENT on row 3 and PAGEEND on row 6 put
        /// tags on rows 4 and 5 in the band and a tag on row 1 in the header. Each group then gets
        /// the same condition split, fixed columns and select list that GetRelationDic builds.
        /// </summary>
        protected virtual void RefreshListRelationDic(FarPoint.Win.Spread.SheetView sheet)
        {
            this._TableColumns.Clear();
            _TableSelectItems.Clear();
            _TitleTableColumns.Clear();
            _TitleTableSelectItems.Clear();
            _TableConditonColumns.Clear();
            _TitleConditonTableColumns.Clear();
            _TableRelationTree.Nodes.Clear();
            string contentTag = "CONTENT";
            string pageEndTag = "PAGEEND";
            // The markers are searched only when unknown. During binding, BindListRows keeps
            // pageEnd current itself, so calls made mid-bind reuse it instead of searching for the
            // moved marker.
            if (content == -1 || pageEnd == -1)
            {
                content = -1;
                pageEnd = -1;
                // The first CONTENT row from the top and the last PAGEEND row from the bottom are
                // used. A missing PAGEEND leaves -1 and puts every tag in the header group.
                for (int i = 0; i < sheet.Rows.Count; i++)
                {
                    if (sheet.Rows[i].Tag == null)
                    {
                        continue;
                    }
                    if (sheet.Rows[i].Tag.ToString() == contentTag)
                    {
                        content = i;
                        break;
                    }
                }
                for (int i = sheet.Rows.Count - 1; i >= 0; i--)
                {
                    if (sheet.Rows[i].Tag == null)
                    {
                        continue;
                    }
                    if (sheet.Rows[i].Tag.ToString() == pageEndTag)
                    {
                        pageEnd = i;
                        break;
                    }
                }
                contentCount = pageEnd - content - 1;
            }

            //需要转入数据库的数据列
            List<IRPTTager> cols = NormUtility.GetRPTColTagers(sheet);
            for (int i = 0; i < cols.Count; i++)
            {
                IRPTTager tager = cols[i] as IRPTTager;
                string colContent = tager.Content;
                string[] temps = Spliter.SplitString(colContent, ".");
                string tablename = temps[0];
                string columnname = temps[1];
                int index = tablename.IndexOf("(");
                if (index != -1)
                {
                    tablename = tablename.Substring(index + 1, tablename.Length - index - 1);
                }
                // The strict bounds keep tags on the marker rows themselves in the header group.
                if (tager.X > content && tager.X < pageEnd)
                {
                    if (_TableColumns.ContainsKey(tablename))
                    {
                        List<IRPTTager> columns = _TableColumns[tablename];
                        if (!columns.Contains(tager))
                        {
                            columns.Add(tager);
                        }
                        _TableColumns[tablename] = columns;
                    }
                    else
                    {
                        List<IRPTTager> columns = new List<IRPTTager>();
                        columns.Add(tager);
                        _TableColumns.Add(tablename, columns);
                    }
                }
                else
                {
                    if (_TitleTableColumns.ContainsKey(tablename))
                    {
                        List<IRPTTager> columns = _TitleTableColumns[tablename];
                        if (!columns.Contains(tager))
                        {
                            columns.Add(tager);
                        }
                        _TitleTableColumns[tablename] = columns;
                    }
                    else
                    {
                        List<IRPTTager> columns = new List<IRPTTager>();
                        columns.Add(tager);
                        _TitleTableColumns.Add(tablename, columns);
                    }
                }
            }

            string[] alltables1 = new string[_TableColumns.Keys.Count];
            _TableColumns.Keys.CopyTo(alltables1, 0);
            NormUtility.CreateRelationTreeByRelation(_TableRelationTree, alltables1);

            // Only the first root drives the band query, so a second root means some band tables
            // would get no data. The user may view the tree.
            if (_TableRelationTree.Nodes.Count > 1)
            {
                //不应该出现，但是还是提示用户
                string msg = "报表【内容】区中存在没有直接关系的表单，不能正确地输出报表，所以不允许保存。【内容】区是是输出数据内容的区域，不允许出现没有关系的多个表。现在您要查看【内容】区的表单关系吗？";
                DialogResult result = Cyroto.Bases.ClassBases.MessageBoxs.ShowAskMessage(msg);
                if (result == DialogResult.Yes)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowControl(NormUtility.ColneTree(_TableRelationTree));
                }
            }

            for (int i = 0; i < alltables1.Length; i++)
            {
                string tbl = alltables1[i];
                List<IRPTTager> tags = _TableColumns[tbl];
                List<IRPTTager> tags1 = new List<IRPTTager>();
                for (int j = tags.Count - 1; j >= 0; j--)
                {
                    IRPTTager t = tags[j];
                    string cond = NormUtility.GetRPTConditon(sheet, t.X, t.Y);
                    if (!string.IsNullOrEmpty(cond))
                    {
                        tags1.Add(t);
                        tags.Remove(t);
                    }
                }
                _TableColumns[tbl] = tags;
                if (_TableConditonColumns.ContainsKey(tbl))
                {
                    _TableConditonColumns[tbl] = tags1;
                }
                else
                {
                    _TableConditonColumns.Add(tbl, tags1);
                }

                //添加固定字段
                IRPTTager tager1 = new RPTTager();
                tager1.TypeFlag = "@COLUMN";
                tager1.Content = tbl + ".ID";
                tags.Add(tager1);
                tager1 = new RPTTager();
                tager1.TypeFlag = "@COLUMN";
                tager1.Content = tbl + ".SYSTEM_DEFAULT_NORM_CODE";
                tags.Add(tager1);
                tager1 = new RPTTager();
                tager1.TypeFlag = "@COLUMN";
                tager1.Content = tbl + ".SCPT";
                tags.Add(tager1);
                List<string> items = new List<string>();
                for (int j = 0; j < tags.Count; j++)
                {
                    string colname = tags[j].Content;
                    if (!items.Contains(colname))
                    {
                        items.Add(colname);
                    }
                }
                string selectitems = "";
                for (int j = 0; j < items.Count; j++)
                {
                    selectitems += items[j] + ",";

                }
                selectitems = selectitems.Trim().TrimEnd(",".ToCharArray());
                if (_TableSelectItems.ContainsKey(tbl))
                {
                    _TableSelectItems[tbl] = selectitems;
                }
                else
                {
                    _TableSelectItems.Add(tbl, selectitems);
                }
            }
            string[] tableHeadtables = new string[_TitleTableColumns.Keys.Count];
            _TitleTableColumns.Keys.CopyTo(tableHeadtables, 0);
            // Header tables go through the same condition split and fixed columns. Their select
            // lists land in _TitleTableSelectItems, whose keys GetListNodeOutCondition queries.
            for (int i = 0; i < tableHeadtables.Length; i++)
            {
                string tbl = tableHeadtables[i];
                List<IRPTTager> tags = _TitleTableColumns[tbl];
                List<IRPTTager> tags1 = new List<IRPTTager>();
                for (int j = tags.Count - 1; j >= 0; j--)
                {
                    IRPTTager t = tags[j];
                    string cond = NormUtility.GetRPTConditon(sheet, t.X, t.Y);
                    if (!string.IsNullOrEmpty(cond))
                    {
                        tags1.Add(t);
                        tags.Remove(t);
                    }
                }
                _TitleTableColumns[tbl] = tags;
                if (_TitleConditonTableColumns.ContainsKey(tbl))
                {
                    _TitleConditonTableColumns[tbl] = tags1;
                }
                else
                {
                    _TitleConditonTableColumns.Add(tbl, tags1);
                }

                //添加固定字段
                IRPTTager tager1 = new RPTTager();
                tager1.TypeFlag = "@COLUMN";
                tager1.Content = tbl + ".ID";
                tags.Add(tager1);
                tager1 = new RPTTager();
                tager1.TypeFlag = "@COLUMN";
                tager1.Content = tbl + ".SYSTEM_DEFAULT_NORM_CODE";
                tags.Add(tager1);
                tager1 = new RPTTager();
                tager1.TypeFlag = "@COLUMN";
                tager1.Content = tbl + ".SCPT";
                tags.Add(tager1);
                List<string> items = new List<string>();
                for (int j = 0; j < tags.Count; j++)
                {
                    string colname = tags[j].Content;
                    if (!items.Contains(colname))
                    {
                        items.Add(colname);
                    }
                }
                string selectitems = "";
                for (int j = 0; j < items.Count; j++)
                {
                    selectitems += items[j] + ",";

                }
                selectitems = selectitems.Trim().TrimEnd(",".ToCharArray());
                if (_TitleTableSelectItems.ContainsKey(tbl))
                {
                    _TitleTableSelectItems[tbl] = selectitems;
                }
                else
                {
                    _TitleTableSelectItems.Add(tbl, selectitems);
                }
            }
            this._SystemColumns = NormUtility.GetRPTSysTagers(sheet);
        }

        protected override void AddNormREFTree(SheetView sheet)
        {

            // Builds the dynamic tree from the references at the active cell of a sheet. This
            // lookup throws KeyNotFoundException for an unregistered sheet. The reference XML from
            // NormUtility.GetRefXml is saved under ViewID in SYS_NORM_DYNAMICTREE.TREESTRUCT, and
            // save failures are ignored. A REF_SHEET document yields a tree definition named after
            // its source table; a REF_DICTIONARY document yields a dictionary tree. An empty XML
            // returns before anything is saved or changed.
            InputFlag flag = this.SheetInputFlag[sheet];
            TagerStruct[] list = flag.REFS;
            int row = sheet.ActiveRowIndex;
            int col = sheet.ActiveColumnIndex;
            if (flag.InputType == ViewType.GRID)
            {
                row = -1;  //为什么设置这么个值，因为表格上每个点击列都是有意义的。
            }
            string XmlContent = NormUtility.GetRefXml(list, row, col, flag.InputType);
            if (string.IsNullOrEmpty(XmlContent))
            {
                return;
            }
            try
            {
                byte[] contentbyte = System.Text.Encoding.UTF8.GetBytes(XmlContent);
                int ret = Cyroto.Client.BizUIS.Classes.DataUtility.SaveBinaryData("SYS_NORM_DYNAMICTREE", "ID", ViewID, "TREESTRUCT", contentbyte, 10240);
            }
            catch
            {

            }
            string doctype = XmlCoder.GetFistNodeInnerText(XmlContent, "DOCUMENTTYPE");
            if (doctype == "REF_SHEET")
            {
                string para = XmlCoder.GetFistNodeInnerText(XmlContent, "CONTENT");
                System.Data.DataSet ds = NormUtility.DeSerializeLinkMark(para);
                string targetDescCol = "";
                // The last link row whose ISCORECOL is "true" (case and spaces ignored) gives the
                // description column. Example: rows CODE/false and NAME/true give NAME. With no
                // core row, DESCCOL becomes the table name and a dot with nothing after it.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string fromCol = ds.Tables[0].Rows[i]["FROMCOL"].ToString();
                    string toCol = ds.Tables[0].Rows[i]["TOCOL"].ToString();
                    string isCore = ds.Tables[0].Rows[i]["ISCORECOL"].ToString();
                    if (isCore.ToLower().Trim() == "true")
                    {
                        targetDescCol = fromCol;
                    }
                }
                // Row 0 of the second table names the source table. The tree name adds the fixed
                // prefix, e.g. CUST becomes BIZ_NRM_TREE_CUST, and the table's description
                // replaces the name as display text when one exists.
                string sourceTable = ds.Tables[1].Rows[0]["FROMTABLENAME"].ToString();
                string targetTable = ds.Tables[1].Rows[0]["TOTABLENAME"].ToString();
                string treeName = "BIZ_NRM_TREE_" + sourceTable;

                string treeDesc = treeName;

                string sourceDesc = Cyroto.Client.BizCommon.GetTableDesc(sourceTable);
                if (!string.IsNullOrEmpty(sourceDesc))
                {
                    treeDesc = sourceDesc;
                }


                // Adds one definition row and one node row to the cached dictionary tables only
                // when none exists for this tree name, so building the tree again reuses them. The
                // rows are added only in memory.
                System.Data.DataTable treeInfo = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[17];
                DataRow[] tirs = treeInfo.Select("TREENAME = '" + treeName + "'");
                if (tirs.Length == 0)
                {
                    DataRow tirow = treeInfo.NewRow();
                    tirow["ID"] = Guid.NewGuid().ToString();
                    tirow["TREETYPE"] = "0000";
                    tirow["TREENAME"] = treeName;
                    tirow["DESCRIPTION"] = treeDesc;
                    treeInfo.Rows.Add(tirow);
                }
                DataTable treeNodeInfo = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[18];
                DataRow[] nrs = treeNodeInfo.Select("TREENAME = '" + treeName + "'");
                if (nrs.Length == 0)
                {
                    DataRow newnode = treeNodeInfo.NewRow();
                    newnode["ID"] = Guid.NewGuid().ToString();
                    newnode["SIGN"] = "@" + sourceTable;
                    newnode["TREENAME"] = treeName;
                    newnode["CODECOL"] = sourceTable + ".SYSTEM_DEFAULT_NORM_CODE";
                    // Example with source CUST and core column NAME: CODECOL
                    // "CUST.SYSTEM_DEFAULT_NORM_CODE" and DESCCOL "CUST.NAME". ORDERCOL is copied
                    // from CODECOL, so nodes sort by code.
                    newnode["DESCCOL"] = sourceTable + "." + targetDescCol;
                    newnode["ODER"] = 0;
                    newnode["IMAGEINDEX"] = 0;
                    newnode["ORDERCOL"] = newnode["CODECOL"];
                    treeNodeInfo.Rows.Add(newnode);
                }
                if (!string.IsNullOrEmpty(treeName))
                {
                    // Assigning the one-entry SheetSet to 关联表单 replaces whatever tree DynamicTree
                    // showed before.
                    SheetSet set = new SheetSet();
                    set.Sheets = new SheetSetTager[1];
                    set.Sheets[0].TreeName = treeName;
                    this.DynamicTree.关联表单 = set;
                }
            }
            if (doctype == "REF_DICTIONARY")
            {
                // The dictionary class in CODE drives the tree. An empty code leaves the previous
                // tree in place, but it is still retagged below.
                string code = XmlCoder.GetFistNodeInnerText(XmlContent, "CODE");
                if (!string.IsNullOrEmpty(code))
                {
                    SheetSet set = new SheetSet();
                    set.Sheets = new SheetSetTager[1];
                    set.Sheets[0].DicTree = true;
                    set.Sheets[0].DICCLASS = code;
                    this.DynamicTree.关联表单 = set;
                }
            }
            // Records which sheet this tree filters, for "@OPENDYDATE" and FilterColButtonClick,
            // and tells the user in a tooltip.
            DynamicTree.Tag = sheet;
            NormUtility.PublicToolTipController.SetToolTip(DynamicTree, "该动态树筛选对象是：" + sheet.SheetName + "，点击右键菜单【打开数据】可以筛选数据");
        }


        private void DynamicTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        private void NavigateTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // OpenRelationData chooses the CELL or LIST loading path by the sheet's template.
            this.OpenRelationData(e);
        }
        private void CommandItem_Click(object sender, EventArgs e)
        {
        }
        private void DetailDataGridView_CustomDrawCell(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventArgs e)
        {
        }
        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }
        private void sheet_CellChanged(object sender, SheetViewEventArgs e)
        {

        }

        private void Cell_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
        {
        }

        private void Cell_ActiveSheetChanged(object sender, EventArgs e)
        {
        }

        private void Cell_GotFocus(object sender, EventArgs e)
        {
            // Records the spreadsheet that took focus so that commands act on it; a sender that is
            // not an FpSpread sets null.
            ActiveCell = sender as FpSpread;
        }
        private void Cell_LostFocus(object sender, EventArgs e)
        {
        }


        private void DetailDataGridControl_Click(object sender, EventArgs e)
        {
        }

        private void DetailDataGridView_FocusedRowChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }
        #endregion
        #region 简化处理――报表无行号维护功能
        #region 和转录相关的代码
        private void RefreshData()
        {
        }


        private void OpenRelationData(TreeNodeMouseClickEventArgs e)
        {
            // Chooses the loading path by the template type of the sheet in focus. For LIST, the
            // blank template is reloaded first, as the CELL path does, so HaveOutData is false and
            // RefreshListRelationDic finds the markers again before GetListNodeCondition runs.
            FarPoint.Win.Spread.SheetView sheet = this.ActiveCell.ActiveSheet;
            RPTTYPE ViewType = NormUtility.GetRPTViewType(sheet);
            if (ViewType == RPTTYPE.CELL)
            {
                GetCellNodeCondition(e);
            }
            if (ViewType == RPTTYPE.LIST)
            {
                if (!this.ReLoadSheet(sheet))
                {
                    return;
                }
                if (this.HaveOutData)
                {
                    byte[] Contents = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_NORM_RPT", "ID", ViewID, "FILECONTENT", 10240);
                    content = -1; pageEnd = -1;
                }
                RefreshListRelationDic(sheet);
                GetListNodeCondition(e);
            }
        }


        private void GetCellNodeCondition(TreeNodeMouseClickEventArgs e)
        {
            // Loads data for a clicked node of a CELL template. The template is reloaded first,
            // before the top-node check, so clicking the top node leaves a blank template. The
            // node's Selection chooses the query against the top table (the first root of
            // _TableRelationTree), and the first row is bound. A node whose Tag is not a Selection
            // makes selection null, and the TypeFlag read throws.
            Cyroto.Client.Selection selection = e.Node.Tag as Cyroto.Client.Selection;
            bool r = this.ReLoadSheet(this.ActiveCell.ActiveSheet);
            if (!r)
            {
                return;
            }
            SheetView sheet = this.ActiveSheet;
            if (selection.TypeFlag == "@TOPNODE")
            {
                return;
            }
            // A TypeFlag such as "@ORDERS" names the clicked record's table, ORDERS, and ID is
            // that record's ID.
            string TableName = selection.TypeFlag.Replace("@", "");
            string subId = selection.ID;

            // Without any tagged table there is no top table, so loading stops with a warning.
            if (_TableRelationTree.Nodes.Count == 0)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("报表上未绑定任何定义，无法输出");
                return;
            }
            TreeNode topNode = _TableRelationTree.Nodes[0];
            string topTable = topNode.Name;
            System.Data.DataSet MainSet = null;
            // Query choice: when the clicked table is a parent of the top table, all top rows
            // under the clicked record's code subtree; when it is the top table, that one record.
            // Otherwise an upper-relation condition is built from the node's Code, with a
            // reference lookup as the fallback. Dictionary nodes filter by class (Flag) and item
            // text.
            if (selection.TypeFlag != "@DICTIONARY")
            {
                bool isparenttbl = NormUtility.ISParentTbl(topTable, TableName);
                if (isparenttbl)
                {
                    MainSet = GetMainSubData(TableName, subId, topTable, false);
                }
                else if (topTable == TableName)
                {
                    MainSet = GetSameTblData(topTable, subId, false);
                }
                else
                {
                    string code = selection.Code;
                    bool ret;
                    // ret reports whether AllRelationTree yielded a usable condition; false falls
                    // back to GetREFTblData.
                    string where = NormUtility.GetUpperRelationWhere(AutoItems.AllRelationTree, topTable, TableName, code, out ret);
                    if (ret)
                    {
                        MainSet = GetDataSet(topTable, where);
                    }
                    else
                    {
                        MainSet = GetREFTblData(TableName, topTable, subId, false);
                    }
                }

            }
            else
            {
                MainSet = GetDICTblData(topTable, selection.Flag, selection.Text, false);
            }
            if (MainSet != null)
            {
                // Renames the result table to the top table, because the binders look up tags by
                // the DataTable's TableName, upper-cased.
                MainSet.Tables[0].TableName = topTable;
                this.BindMainTblData(MainSet, null, false);
            }
        }

        private void GetListNodeCondition(TreeNodeMouseClickEventArgs e)
        {
            // LIST version of GetCellNodeCondition. It refreshes the band and header split, picks
            // the band query the same way, and passes header data from GetListNodeOutCondition to
            // BindMainTblData. Unlike the CELL path, it does not reload the template, and the same
            // null Selection case throws.
            FarPoint.Win.Spread.SheetView sheet = this.ActiveSheet;
            this.RefreshListRelationDic(sheet);
            Cyroto.Client.Selection selection = e.Node.Tag as Cyroto.Client.Selection;
            if (selection.TypeFlag == "@TOPNODE")
            {
                return;
            }
            string TableName = selection.TypeFlag.Replace("@", "");
            string subId = selection.ID;

            if (_TableRelationTree.Nodes.Count == 0)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("报表上未绑定任何定义，无法输出");
                return;
            }
            TreeNode topNode = _TableRelationTree.Nodes[0];
            string topTable = topNode.Name;
            System.Data.DataSet MainSet = null;
            if (selection.TypeFlag != "@DICTIONARY")
            {
                bool isparenttbl = NormUtility.ISParentTbl(topTable, TableName);
                if (isparenttbl)
                {
                    MainSet = GetMainSubData(TableName, subId, topTable, false);
                }
                else if (topTable == TableName)
                {
                    MainSet = GetSameTblData(topTable, subId, false);
                }
                else
                {
                    string code = selection.Code;
                    bool ret;
                    string where = NormUtility.GetUpperRelationWhere(AutoItems.AllRelationTree, topTable, TableName, code, out ret);
                    if (ret)
                    {
                        MainSet = GetDataSet(topTable, where);
                    }
                    else
                    {
                        MainSet = GetREFTblData(TableName, topTable, subId, false);
                    }
                }

            }
            else
            {
                MainSet = GetDICTblData(topTable, selection.Flag, selection.Text, false);
            }
            if (MainSet != null)
            {
                MainSet.Tables[0].TableName = topTable;
                System.Data.DataSet OutSet = GetListNodeOutCondition(e);
                this.BindMainTblData(MainSet, OutSet, false);
            }
        }

        private System.Data.DataSet GetListNodeOutCondition(TreeNodeMouseClickEventArgs e)
        {
            // Builds header data for a LIST template. For every header table it runs the matching
            // Out query, limited to one row, and copies the first result table into the returned
            // DataSet under the header table's name. Returns null only for the top node. Returns
            // an empty DataSet when there are no header tables or no query returns data. There is
            // no upper-relation branch; unrelated tables use the reference lookup.
            Cyroto.Client.Selection selection = e.Node.Tag as Cyroto.Client.Selection;

            SheetView sheet = this.ActiveSheet;
            if (selection.TypeFlag == "@TOPNODE")
            {
                return null;
            }
            string TableName = selection.TypeFlag.Replace("@", "");
            string subId = selection.ID;

            System.Data.DataSet AllSet = new System.Data.DataSet();
            string[] TableHeadtables = new string[_TitleTableSelectItems.Keys.Count];
            _TitleTableSelectItems.Keys.CopyTo(TableHeadtables, 0);
            for (int i = 0; i < TableHeadtables.Length; i++)
            {
                string topTable = TableHeadtables[i];
                System.Data.DataSet MainSet = null;
                if (selection.TypeFlag != "@DICTIONARY")
                {
                    bool isparenttbl = NormUtility.ISParentTbl(topTable, TableName);
                    if (isparenttbl)
                    {
                        MainSet = OutGetMainSubData(TableName, subId, topTable, true);
                    }
                    else if (topTable == TableName)
                    {
                        MainSet = OutGetSameTblData(topTable, subId, true);
                    }
                    else
                    {

                        MainSet = OutGetREFTblData(TableName, topTable, subId, true);

                    }
                }
                else
                {
                    MainSet = OutGetDICTblData(topTable, selection.Flag, selection.Text, true);
                }
                if (MainSet != null)
                {
                    MainSet.Tables[0].TableName = topTable;
                    // Copy is needed because a DataTable that already belongs to one DataSet
                    // cannot be added to another.
                    AllSet.Tables.Add(MainSet.Tables[0].Copy());
                }
            }
            return AllSet;
        }

        private System.Data.DataSet OutGetMainSubData(string ParentTbl, string ParentID, string TableName, bool TopOne)
        {
            // Header query for a parent node. Reads the clicked record's code, lists every parent
            // row whose code starts with it, and queries the header table in batches of 50 parent
            // IDs. The results are merged into an empty table shaped by the header select list. A
            // missing or empty code, a missing select list or a failed query returns null.
            string sql = "select SYSTEM_DEFAULT_NORM_CODE from " + ParentTbl + " where id = '" + EscapeSqlValue(ParentID) + "'";
            object codeObj = DACClient.ExcuteScalar(sql);
            if (codeObj == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(codeObj.ToString()))
            {
                return null;
            }
            // The prefix match selects the record and its descendants, e.g. code "01" matches
            // "01", "0101" and "0102". A quote in the code is doubled by EscapeSqlValue.
            sql = "select ID from " + ParentTbl + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + EscapeSqlValue(codeObj.ToString()) + "%'";
            sql += " ORDER BY SYSTEM_DEFAULT_NORM_CODE";
            System.Data.DataSet set = DACClient.GetDataSet(sql);
            if (set == null)
            {
                return null;
            }
            string items = "";
            if (!_TitleTableSelectItems.ContainsKey(TableName))
            {
                return null;
            }
            items = _TitleTableSelectItems[TableName];

            // 1<>1 is never true, so this returns the columns of the select list with no rows,
            // giving Merge a target of the right shape.
            sql = "select " + items + " from " + TableName + " where 1<>1 ";
            System.Data.DataSet SetData = DACClient.GetDataSet(sql);
            if (SetData == null)
            {
                return null;
            }
            int count = 50;
            // The number of passes is rows / 50 + 1. Example: 120 IDs give 3 passes of 50, 50 and
            // 20. Exactly 100 IDs give a third pass with an empty list, which is skipped only if
            // GetParentWhere returns an empty string for it.
            int loop = set.Tables[0].Rows.Count / count + 1;
            for (int i = 0; i < loop; i++)
            {
                List<string> ParentIDS = new List<string>();
                for (int j = 0; j < count; j++)
                {
                    int t = i * count + j;
                    if (t >= set.Tables[0].Rows.Count)
                    {
                        break;
                    }
                    else
                    {
                        string ptid = set.Tables[0].Rows[t]["ID"].ToString();
                        if (!ParentIDS.Contains(ptid))
                        {
                            ParentIDS.Add(ptid);
                        }
                    }
                }
                string where = NormUtility.GetParentWhere(TableName, ParentIDS);
                if (string.IsNullOrEmpty(where))
                {
                    continue;
                }

                string selectItems = items;
                string limit = "";
                // One-row limit: every database type other than "sqlite" (trimmed and compared
                // case-insensitively) gets TOP 1 in the select list. SQLite gets LIMIT 1 after the
                // ORDER BY.
                if (TopOne)
                {
                    if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                    {
                        selectItems = " top 1 " + items;
                        limit = "";
                    }
                    else
                    {
                        limit = " limit 1";
                    }
                }
                sql = "select " + selectItems + " from " + TableName + " where " + where;
                sql += " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + limit;
                System.Data.DataSet curData = DACClient.GetDataSet(sql);
                if (curData == null)
                {
                    return null;
                }
                // When TopOne is true each batch adds at most one row, so the merged result can
                // hold one row per batch.
                SetData.Merge(curData);
            }
            return SetData;
        }

        private System.Data.DataSet OutGetSameTblData(string TableName, string id, bool TopOne)
        {
            // Header query for the clicked record itself, matched by ID. Returns null when the
            // table has no header select list.
            if (!_TitleTableSelectItems.ContainsKey(TableName))
            {
                return null;
            }
            string where = TableName + ".ID = '" + EscapeSqlValue(id) + "'";
            string items = _TitleTableSelectItems[TableName];
            string limit = "";
            if (TopOne)
            {
                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    items = " top 1 " + items;
                    limit = "";
                }
                else
                {
                    limit = " limit 1";
                }
            }
            string sql = "select " + items + " from " + TableName + " where " + where;
            sql += " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + limit;
            return DACClient.GetDataSet(sql);
        }

        private System.Data.DataSet OutGetREFTblData(string ParentTbl, string TableName, string id, bool TopOne)
        {
            // Header query through a reference: ParentTbl is the clicked record's table and
            // TableName is the header table. NormUtility.HaveRef must report a reference, the
            // clicked row must exist, and the where clause built from that row must be non-empty;
            // otherwise the result is null.
            if (!_TitleTableSelectItems.ContainsKey(TableName))
            {
                return null;
            }
            bool ret = NormUtility.HaveRef(TableName, ParentTbl);
            if (ret)
            {
                System.Data.DataRow row = NormUtility.GetDataRow(ParentTbl, id);
                if (row == null)
                {
                    return null;
                }
                string where = NormUtility.GetREFParentWhere(TableName, ParentTbl, row);
                if (string.IsNullOrEmpty(where))
                {
                    return null;
                }
                string items = _TitleTableSelectItems[TableName];
                string limit = "";
                if (TopOne)
                {
                    if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                    {
                        items = " top 1 " + items;
                        limit = "";
                    }
                    else
                    {
                        limit = " limit 1";
                    }
                }
                string sql = "select " + items + " from " + TableName + " where " + where;
                sql += " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + limit;
                return DACClient.GetDataSet(sql);
            }
            else
            {
                return null;
            }
        }

        private System.Data.DataSet OutGetDICTblData(string TableName, string dicCodeClass, string dicItemText, bool TopOne)
        {
            // Header query for a dictionary node. The where clause is built from the header tags
            // that match the dictionary class and item text. Returns null when the table has no
            // header tags or select list, or when the clause is empty.
            if (!_TitleTableSelectItems.ContainsKey(TableName))
            {
                return null;
            }
            if (!_TitleTableColumns.ContainsKey(TableName))
            {
                return null;
            }
            string where = NormUtility.GetDicWhere(_TitleTableColumns[TableName], dicCodeClass, dicItemText);
            if (string.IsNullOrEmpty(where))
            {
                return null;
            }
            string items = _TitleTableSelectItems[TableName];
            string limit = "";
            if (TopOne)
            {
                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    items = " top 1 " + items;
                    limit = "";
                }
                else
                {
                    limit = " limit 1";
                }
            }
            string sql = "select " + items + " from " + TableName + " where " + where;
            sql += " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + limit;
            return DACClient.GetDataSet(sql);
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so a value stays inside a '...' literal, e.g. A'B becomes
            // A''B. Null passes through, and concatenating null yields an empty literal. Only
            // quoted literal values go through it; table names, select lists and where fragments
            // are concatenated as they are.
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        private System.Data.DataSet GetDataSet(string TableName, string where)
        {
            // Runs the band select list against a where clause given as is, with no ORDER BY. A
            // table without a select list throws KeyNotFoundException.
            string items = _TableSelectItems[TableName];
            string sql = "select " + items + " from " + TableName + " where " + where;
            return DACClient.GetDataSet(sql);
        }

        private System.Data.DataSet GetMainSubData(string ParentTbl, string ParentID, string TableName, bool TopOne)
        {

            // Returns rows of TableName whose SCPT is the ID of the clicked parent record or of
            // any parent whose code starts with that record's code. previewNrmCode starts empty,
            // so the lookup always runs. When the parent is not found the code stays empty, and
            // LIKE '%' matches every parent row. Callers in this class pass TopOne false; a table
            // without a select list throws KeyNotFoundException.
            string previewNrmCode = "";
            if (string.IsNullOrEmpty(previewNrmCode))
            {
                string sql = "select SYSTEM_DEFAULT_NORM_CODE from " + ParentTbl + " where ID = '" + EscapeSqlValue(ParentID) + "'";
                object codeObj = DACClient.ExcuteScalar(sql);
                if (codeObj != null)
                {
                    previewNrmCode = codeObj.ToString();
                }
            }
            string sql1 = "select ID from " + ParentTbl + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + EscapeSqlValue(previewNrmCode) + "%'";
            // Example: DEPT code "01" matches DEPT rows 01, 0101 and 0102, so EMP rows whose SCPT
            // holds any of their IDs are returned.
            string where = TableName + ".SCPT IN (" + sql1 + ")";
            string items = _TableSelectItems[TableName];
            if (TopOne)
            {
                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    items = " top 1 " + items;
                }
                else
                {
                    items = " limit 1 " + items;
                }
            }
            string sql2 = "select " + items + " from " + TableName + " where " + where;
            return DACClient.GetDataSet(sql2);
        }

        private System.Data.DataSet GetSameTblData(string TableName, string id, bool TopOne)
        {
            // Band query for one record by ID. Returns null when the table has no select list.
            if (!_TableSelectItems.ContainsKey(TableName))
            {
                return null;
            }
            string where = TableName + ".ID = '" + EscapeSqlValue(id) + "'";
            string items = _TableSelectItems[TableName];
            string limit = "";
            if (TopOne)
            {
                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    items = " top 1 " + items;
                    limit = "";
                }
                else
                {
                    limit = " limit 1";
                }
            }
            string sql = "select " + items + " from " + TableName + " where " + where;
            sql += " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + limit;
            return DACClient.GetDataSet(sql);
        }

        private System.Data.DataSet GetREFTblData(string ParentTbl, string TableName, string id, bool TopOne)
        {
            // Band query through a reference. Same rules as OutGetREFTblData, but it uses the band
            // select list.
            if (!_TableSelectItems.ContainsKey(TableName))
            {
                return null;
            }
            bool ret = NormUtility.HaveRef(TableName, ParentTbl);
            if (ret)
            {
                System.Data.DataRow row = NormUtility.GetDataRow(ParentTbl, id);
                if (row == null)
                {
                    return null;
                }
                string where = NormUtility.GetREFParentWhere(TableName, ParentTbl, row);
                if (string.IsNullOrEmpty(where))
                {
                    return null;
                }
                string items = _TableSelectItems[TableName];
                string limit = "";
                if (TopOne)
                {
                    if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                    {
                        items = " top 1 " + items;
                        limit = "";
                    }
                    else
                    {
                        limit = " limit 1";
                    }
                }
                string sql = "select " + items + " from " + TableName + " where " + where;
                sql += " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + limit;
                return DACClient.GetDataSet(sql);
            }
            else
            {
                return null;
            }
        }

        private System.Data.DataSet GetDICTblData(string TableName, string dicCodeClass, string dicItemText, bool TopOne)
        {
            // Band query for a dictionary node. Same rules as OutGetDICTblData, but it uses band
            // tags and select lists.
            if (!_TableSelectItems.ContainsKey(TableName))
            {
                return null;
            }
            if (!_TableColumns.ContainsKey(TableName))
            {
                return null;
            }
            string where = NormUtility.GetDicWhere(_TableColumns[TableName], dicCodeClass, dicItemText);
            if (string.IsNullOrEmpty(where))
            {
                return null;
            }
            string items = _TableSelectItems[TableName];
            string limit = "";
            if (TopOne)
            {
                if (ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    items = " top 1 " + items;
                    limit = "";
                }
                else
                {
                    limit = " limit 1";
                }
            }
            string sql = "select " + items + " from " + TableName + " where " + where;
            sql += " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + limit;
            return DACClient.GetDataSet(sql);
        }

        #endregion

        /// <summary>
        /// 根据得到的主表、从表数据来绑定数据到GRID上。
        /// </summary>
        /// <param name="MainSet">主表数据</param>
        public void BindMainTblData(System.Data.DataSet MainSet, System.Data.DataSet OutViewData, bool ReOpenSheet)
        {

            bool r;
            // Writes query results into the active sheet. With ReOpenSheet the blank template is
            // restored first, and a failed reload stops here. Charts are locked while cells change
            // and redrawn once at the end. CELL templates bind the first row with its children.
            // LIST templates bind one band per row, set system tags except @NO, then fill header
            // tags from the first row of each OutViewData table.
            if (ReOpenSheet)
            {
                r = this.ReLoadSheet(this.ActiveCell.ActiveSheet);
                if (!r)
                {
                    return;
                }
            }
            FarPoint.Win.Spread.SheetView sheet = this.ActiveSheet;
            RPTTYPE ViewType = NormUtility.GetRPTViewType(sheet);
            if (ViewType == RPTTYPE.CELL)
            {
                SheetView cs= this.ActiveSheet;
                NormUtility.LockChart(cs);
                BindCellDataRows(MainSet, true);
                NormUtility.ReDrawChart(cs);
            }
            if (ViewType == RPTTYPE.LIST)
            {
                SheetView cs = this.ActiveSheet;
                NormUtility.LockChart(cs);
                BindListDataRows(MainSet);
                // @NO is skipped because BindListRows numbers each band with its record index. The
                // other system tags receive index -1, which they do not use.
                for (int k = 0; k < _SystemColumns.Count; k++)
                {
                    IRPTTager t = _SystemColumns[k];
                    if (t.TypeFlag != "@NO")
                    {
                        this.SetSysTagerData(this.ActiveSheet, t, -1);
                    }
                }

                if (OutViewData == null)
                {
                    NormUtility.ReDrawChart(cs);
                }
                else
                {
                    for (int i = 0; i < OutViewData.Tables.Count; i++)
                    {
                        // Header tables without rows are skipped, leaving their cells as the
                        // template had them.
                        if (OutViewData.Tables[i].Rows.Count > 0)
                        {
                            System.Data.DataRow r1 = OutViewData.Tables[i].Rows[0];
                            BindListOutRow(r1);
                        }
                    }
                    NormUtility.ReDrawChart(cs);
                }
            }
        }

        private void GridView_Cell_FocusedRowChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }

        protected virtual void ComputeStatics()
        {
            // Refills every condition cell from the node selected in the visible tree tab, always
            // with index 0. The navigation tree is used when its tab is selected; otherwise the
            // dynamic tree is used.
            string[] tbls = new string[this._TableConditonColumns.Count];
            this._TableConditonColumns.Keys.CopyTo(tbls, 0);
            FarPoint.Win.Spread.SheetView Sheet = this.ActiveSheet;
            for (int i = 0; i < tbls.Length; i++)
            {
                string TableName = tbls[i];
                if (this._TableConditonColumns.ContainsKey(TableName))
                {
                    List<IRPTTager> col = this._TableConditonColumns[TableName];
                    TreeView tree = null;
                    if (this.TabControl_Trees.SelectedTab == this.tabPage_NaveTreePage)
                    {
                        tree = this.NavigateTree;
                    }
                    else
                    {
                        tree = this.DynamicTree;
                    }
                    TreeNode node = null;
                    if (tree != null)
                    {
                        node = tree.SelectedNode;
                    }
                    NormUtility.BindConditionCell(Sheet, TableName, node, col, 0);
                }
            }
        }

        private void BindCellDataRows(System.Data.DataSet MainSet, bool LoadSubCell)
        {
            // Binds only the first row of a CELL result, with its children, after rebuilding the
            // tag positions. A null or empty result leaves the reloaded template untouched.
            // Condition cells of the result's table are then filled from the selected tree node.
            if (MainSet == null)
            {
                return;
            }
            if (MainSet.Tables[0].Rows.Count == 0)
            {
                return;
            }
            //绑定到当前行
            this.BindCellDataRow(MainSet.Tables[0].Rows[0], LoadSubCell, true);
            // Upper-cased before the lookup, so dictionary keys must be upper-case to match.
            string SourceTableName = MainSet.Tables[0].TableName.ToUpper();
            FarPoint.Win.Spread.SheetView Sheet = this.ActiveSheet;
            if (this._TableConditonColumns.ContainsKey(SourceTableName))
            {
                List<IRPTTager> col = this._TableConditonColumns[SourceTableName];
                TreeView tree = null;
                if (this.TabControl_Trees.SelectedTab == this.tabPage_NaveTreePage)
                {
                    tree = this.NavigateTree;
                }
                else
                {
                    tree = this.DynamicTree;
                }
                TreeNode node = null;
                if (tree != null)
                {
                    node = tree.SelectedNode;
                }
                NormUtility.BindConditionCell(Sheet, SourceTableName, node, col, 0);
            }
            if (MainSet.Tables[0].Rows.Count > 1)
            {
            }
        }

        protected virtual void BindCellDataRow(System.Data.DataRow r, bool AddSub, bool ReLoadCell)
        {
            // Writes one DataRow into the cells tagged for its table. With ReLoadCell, the tag
            // dictionary and cell types are rebuilt first. Only CELL templates get values written.
            // Children (when AddSub is set) and system tags other than @NO are processed for any
            // template type. The row's table is found by its DataTable name, upper-cased.
            if (r == null)
            {
                return;
            }
            if (ReLoadCell)
            {
                RefreshRelationDic();
                NormUtility.LoadRPTCellType(ActiveSheet, this._TableColumns);
            }
            string TableName = r.Table.TableName.ToUpper();
            FarPoint.Win.Spread.SheetView Sheet = this.ActiveSheet;
            RPTTYPE ViewType = NormUtility.GetRPTViewType(Sheet);
            if (ViewType == RPTTYPE.CELL)
            {
                if (!this._TableColumns.ContainsKey(TableName))
                {
                    return;
                }
                List<IRPTTager> columns = this._TableColumns[TableName];
                for (int k = 0; k < columns.Count; k++)
                {
                    // Example: tag "SUM(ORDERS.AMOUNT)" splits into "SUM(ORDERS" and "AMOUNT)".
                    // Dropping the text up to "(" and from ")" leaves table ORDERS and column
                    // AMOUNT.
                    string columnName = columns[k].Content;
                    string[] temps = Spliter.SplitString(columnName, ".");
                    string tablename = temps[0];
                    string cname = temps[1];
                    int index = tablename.IndexOf("(");
                    if (index != -1)
                    {
                        tablename = tablename.Substring(index + 1, tablename.Length - index - 1);
                    }
                    index = cname.IndexOf(")");
                    if (index != -1)
                    {
                        cname = cname.Substring(0, index);
                    }
                    string sourceTableName = tablename;
                    string sourceColumnType = Cyroto.Client.BizCommon.GetColDispType(tablename, cname);
                    string sourceColumnName = cname;

                    int x = columns[k].X;
                    int y = columns[k].Y;
                    if (r.Table.Columns.Contains("ID"))
                    {
                        string id = r["ID"].ToString();
                        // Tags with a negative position are skipped, but only for rows that carry
                        // an ID column.
                        if (x < 0 || y < 0)
                        {
                            continue;
                        }
                        // Large binary columns (IMAGEUSER, BIGBINARY, PICTURE) that come back
                        // null, DBNull or zero-length are fetched separately by ID. The fetched
                        // value is written into the DataRow, so the caller's row changes; a null
                        // fetch stores DBNull.
                        if (sourceColumnType == "IMAGEUSER" || sourceColumnType == "BIGBINARY" || sourceColumnType == "PICTURE")
                        {
                            bool valueisnull = false;
                            if (r[sourceColumnName] == null || r[sourceColumnName] == System.DBNull.Value)
                            {
                                valueisnull = true;
                            }
                            if (r[sourceColumnName] is byte[])
                            {
                                byte[] content = r[sourceColumnName] as byte[];
                                if (content.Length == 0)
                                {
                                    valueisnull = true;
                                }
                            }
                            if (valueisnull)
                            {
                                byte[] Contents = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData(sourceTableName, "ID", id, sourceColumnName, 10240);
                                object value = Contents;
                                if (value == null)
                                {
                                    value = System.DBNull.Value;
                                }
                                r[sourceColumnName] = value;
                            }
                        }
                        // BIGTEXT columns follow the same rule and are refetched when null, DBNull
                        // or an empty string.
                        if (sourceColumnType == "BIGTEXT")
                        {
                            bool valueisnull = false;
                            if (r[sourceColumnName] == null || r[sourceColumnName] == System.DBNull.Value)
                            {
                                valueisnull = true;
                            }
                            if (r[sourceColumnName] is string)
                            {
                                string content = r[sourceColumnName].ToString();
                                if (string.IsNullOrEmpty(content))
                                {
                                    valueisnull = true;
                                }
                            }
                            if (valueisnull)
                            {
                                string content = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas(sourceTableName, "ID", id, sourceColumnName, 10240);
                                object value = content;
                                if (value == null)
                                {
                                    value = System.DBNull.Value;
                                }
                                r[sourceColumnName] = value;
                            }
                        }
                    }
                    // A tagged column absent from the result sets the cell to DBNull instead of
                    // keeping the template's text.
                    if (r.Table.Columns.Contains(sourceColumnName))
                    {
                        Sheet.Cells[x, y].Value = r[sourceColumnName];
                    }
                    else
                    {
                        Sheet.Cells[x, y].Value = System.DBNull.Value;
                    }
                }
            }
            //加载从表
            if (AddSub)
            {
                BindCellSubDataRow(r);
            }
            // @NO is left to the child binders, which know the row index.
            for (int k = 0; k < _SystemColumns.Count; k++)
            {
                IRPTTager t = _SystemColumns[k];
                if (t.TypeFlag != "@NO")
                {
                    this.SetSysTagerData(Sheet, t, -1);
                }
            }
        }

        protected virtual void BindCellSubDataRow(System.Data.DataRow r)
        {
            // Binds the child tables of a CELL record. For each child of the record's table in
            // _TableRelationTree, it selects child rows whose SCPT is the ID of the record or of
            // any row whose code starts with the record's code. The first child row fills the
            // template's existing child row; each further row inserts a copy below it. A child
            // without a select list or tags ends the whole loop, not just that child. Each child
            // row is then processed recursively for grandchildren.
            if (r == null)
            {
                return;
            }
            if (!r.Table.Columns.Contains("ID"))
            {
                return;
            }
            FarPoint.Win.Spread.SheetView Sheet = this.ActiveSheet;
            string TableName = r.Table.TableName.ToUpper();
            string id = r["ID"].ToString();

            TreeNode node = NormUtility.GetNode(_TableRelationTree, TableName);
            if (node == null)
            {
                return;
            }
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                string sbtbl = node.Nodes[i].Name;
                if (!_TableSelectItems.ContainsKey(sbtbl))
                {
                    return;
                }
                if (!_TableColumns.ContainsKey(sbtbl))
                {
                    return;
                }
                string nrmcode = "";
                if (string.IsNullOrEmpty(nrmcode))
                {
                    // The record's code is always read from the database here. A missing record
                    // leaves it empty, so LIKE '%' matches every row of the table.
                    string sql = "select SYSTEM_DEFAULT_NORM_CODE from " + TableName + " where ID = '" + EscapeSqlValue(id) + "'";
                    object codeObj = DACClient.ExcuteScalar(sql);
                    if (codeObj != null)
                    {
                        nrmcode = codeObj.ToString();
                    }
                }
                string sql1 = "select ID from " + TableName + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + EscapeSqlValue(nrmcode) + "%'";
                string where = sbtbl + ".SCPT IN (" + sql1 + ")";

                #region 先注释，因为为了避免错误
                try
                {
                    // A stored default condition for the child table is deserialized, and its
                    // first value is appended in parentheses. Any error here is ignored, and the
                    // query runs without it.
                    if (_DefaultConditions.ContainsKey(sbtbl))
                    {
                        System.Data.DataSet set = NormUtility.GetConditionStruct();
                        NormUtility.DeSerialize(set, _DefaultConditions[sbtbl]);
                        if (set != null)
                        {
                            if (set.Tables.Count > 0)
                            {
                                string tw = set.Tables[0].Rows[0][0].ToString();
                                if (!string.IsNullOrEmpty(tw))
                                {
                                    where += " AND (" + tw + ")";
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                #endregion
                string items = this._TableSelectItems[sbtbl];
                string sql2 = "select " + items + " from " + sbtbl + " where " + where;
                // ORDER BY is added only when the select list contains ".ID,", which the appended
                // ID, SYSTEM_DEFAULT_NORM_CODE and SCPT sequence normally provides.
                if (sql2.IndexOf(".ID,") != -1)
                {
                    sql2 += " ORDER BY SYSTEM_DEFAULT_NORM_CODE";
                }

                System.Data.DataSet sql2Set = DACClient.GetDataSet(sql2);
                // A failed query is replaced by a one-row table with a single DBNull VALUE column,
                // and an empty result gets one blank row, so the loop below always runs at least
                // once.
                if (sql2Set == null)
                {
                    sql2Set = new System.Data.DataSet();
                    System.Data.DataTable table = new System.Data.DataTable();
                    table.Columns.Add(new System.Data.DataColumn("VALUE", typeof(decimal)));
                    System.Data.DataRow row1 = table.NewRow();
                    row1[0] = System.DBNull.Value;
                    table.Rows.Add(row1);
                    table.AcceptChanges();
                    sql2Set.Tables.Add(table);
                }
                if (sql2Set.Tables[0].Rows.Count == 0)
                {
                    System.Data.DataRow row = sql2Set.Tables[0].NewRow();
                    sql2Set.Tables[0].Rows.Add(row);
                }
                for (int k = 0; k < sql2Set.Tables[0].Rows.Count; k++)
                {
                    //下一个需要绑定到的点
                    System.Data.DataRow r1 = sql2Set.Tables[0].Rows[k];
                    List<IRPTTager> cols = this._TableColumns[sbtbl];  //表格列的数量可以达到2或者2个以上
                    if (cols.Count == 0)
                    {
                        return;
                    }
                    // startRow is the row of the first child tag. Inserted rows copy only that
                    // row, so child tags on other rows are not repeated.
                    int startRow = cols[0].X;
                    if (startRow < 0)
                    {
                        return;
                    }
                    // The first child row binds into the template's own child row without
                    // inserting anything.
                    if (k == 0)
                    {
                        this.BindCellDataRow(r1, false, false);
                        string sbtn = sql2Set.Tables[0].TableName.ToUpper();
                        if (this._TableConditonColumns.ContainsKey(sbtn))
                        {
                            List<IRPTTager> col = this._TableConditonColumns[sbtn];
                            TreeView tree = null;
                            if (this.TabControl_Trees.SelectedTab == this.tabPage_NaveTreePage)
                            {
                                tree = this.NavigateTree;
                            }
                            else
                            {
                                tree = this.DynamicTree;
                            }
                            TreeNode node1 = null;
                            if (tree != null)
                            {
                                node1 = tree.SelectedNode;
                            }
                            NormUtility.BindConditionCell(Sheet, sbtn, node1, col, 0);
                        }
                        for (int i1 = 0; i1 < this._SystemColumns.Count; i1++)
                        {
                            IRPTTager t = this._SystemColumns[i1];
                            if (t.X == startRow)
                            {
                                this.SetSysTagerData(Sheet, t, k);
                            }
                        }
                    }
                    else
                    {
                        // Each further record inserts one row under startRow, copies startRow into
                        // it across all columns and clears the copy's values. RefreshAfterAddRow
                        // and RefreshRelationDic then move the tags, and the record binds at their
                        // new positions. Example: the third child row has k 2, so an @NO tag on
                        // the inserted row shows 3.
                        int InsertRow = startRow + 1;
                        Sheet.AddRows(InsertRow, 1);
                        Sheet.CopyRange(InsertRow - 1, 0, InsertRow, 0, 1, Sheet.ColumnCount, false);
                        for (int m = 0; m < Sheet.ColumnCount; m++)
                        {
                            Sheet.Cells[InsertRow, m].Value = System.DBNull.Value;
                        }
                        NormUtility.RefreshAfterAddRow(startRow, -1, Sheet);
                        this.RefreshRelationDic();
                        this.BindCellDataRow(r1, false, false);
                        string sbtn = sql2Set.Tables[0].TableName.ToUpper();
                        if (this._TableConditonColumns.ContainsKey(sbtn))
                        {
                            List<IRPTTager> col = this._TableConditonColumns[sbtn];
                            TreeView tree = null;
                            if (this.TabControl_Trees.SelectedTab == this.tabPage_NaveTreePage)
                            {
                                tree = this.NavigateTree;
                            }
                            else
                            {
                                tree = this.DynamicTree;
                            }
                            TreeNode node1 = null;
                            if (tree != null)
                            {
                                node1 = tree.SelectedNode;
                            }
                            NormUtility.BindConditionCell(Sheet, sbtn, node1, col, k);
                        }
                        for (int i1 = 0; i1 < this._SystemColumns.Count; i1++)
                        {
                            IRPTTager t = this._SystemColumns[i1];
                            if (t.X == InsertRow)
                            {
                                this.SetSysTagerData(Sheet, t, k);
                            }
                        }
                    }
                    // Recursion binds the grandchildren of each child row. It ends when a table
                    // has no child nodes in the relation tree.
                    this.BindCellSubDataRow(r1);
                }
            }
        }

        private void SetSysTagerData(FarPoint.Win.Spread.SheetView sheet, IRPTTager sysTager, int j)
        {
            // Fills one system tag cell. @NO shows j + 1, so index 0 gives "1" and -1 gives "0".
            // @YEAR, @MONTH, @TODAY, @NOW and @WEEK use the local clock, and @WEEK shows the
            // English DayOfWeek name. @USER and @ROLE come from the login. Unknown flags leave the
            // cell alone.
            string flag = sysTager.TypeFlag;
            if (flag == "@NO")  //序号
            {
                int ci = j + 1;
                sheet.Cells[sysTager.X, sysTager.Y].Text = ci.ToString();
            }
            else if (flag == "@YEAR")  //年
            {
                sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Today.Year.ToString();
            }
            else if (flag == "@MONTH")  //月
            {
                sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Today.Month.ToString();
            }
            else if (flag == "@TODAY")  //今天
            {
                sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Today.ToShortDateString().ToString();
            }
            else if (flag == "@NOW")  //当前时间
            {
                sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Now.ToString();
            }
            else if (flag == "@WEEK")  //星期
            {
                sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Today.DayOfWeek.ToString();
            }
            else if (flag == "@USER")  //当前用户
            {
                sheet.Cells[sysTager.X, sysTager.Y].Text = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;
            }
            else if (flag == "@ROLE")  //当前用户
            {
                sheet.Cells[sysTager.X, sysTager.Y].Text = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleName;
            }
            else if (flag == "@POSITION")  //当前用户的岗位
            {
                // The user's first position code is looked up as POSTCODE in a cached dictionary
                // table and its NAME is shown, falling back to the code itself. A null result
                // shows the default-system text; an empty array leaves the cell unchanged.
                string tname = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;

                Cyroto.Interfaces.AuthUnitStruct[] s = Cyroto.Auths.Runtime.AuthCommonRuntime.GetPosition(tname);
                if (s == null)
                {
                    sheet.Cells[sysTager.X, sysTager.Y].Text = "系统默认";
                }
                else
                {
                    if (s.Length > 0)
                    {
                        string stname = s[0].AuthActor;
                        string turestname = stname;
                        System.Data.DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[33].Select("POSTCODE = '" + stname + "'");
                        if (rows.Length > 0)
                        {
                            turestname = rows[0]["NAME"].ToString();
                        }
                        sheet.Cells[sysTager.X, sysTager.Y].Text = turestname;
                    }
                }
            }
            else if (flag == "@DEP")  //当前用户的部门
            {
                // Same rules for the department, matched on CODE instead of POSTCODE.
                string tname = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;
                Cyroto.Interfaces.AuthUnitStruct[] s = Cyroto.Auths.Runtime.AuthCommonRuntime.GetDepartment(tname);
                if (s == null)
                {
                    sheet.Cells[sysTager.X, sysTager.Y].Text = "系统默认";
                }
                else
                {
                    if (s.Length > 0)
                    {
                        string stname = s[0].AuthActor;
                        string tureststname = stname;
                        System.Data.DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[32].Select("CODE = '" + stname + "'");
                        if (rows.Length > 0)
                        {
                            tureststname = rows[0]["NAME"].ToString();
                        }
                        sheet.Cells[sysTager.X, sysTager.Y].Text = tureststname;
                    }
                }
            }
        }

        /// <summary>
        /// 绑定LIST格式的数据
        /// </summary>
        /// <param name="MainSet"></param>
        private void BindListDataRows(System.Data.DataSet MainSet)
        {
            // Prepares a LIST template before rows are bound. After an earlier bind, the markers
            // are cleared and the split rebuilt because inserted bands moved them. Cell types are
            // then loaded for header and band tags. Marker rows are hidden in two scans: down to
            // the CONTENT row and up to the PAGEEND row, each of which is hidden too. On the way,
            // the downward scan hides SHEETTITLE and PAGETITLE rows, and the upward scan hides
            // SHEETEND rows.
            if (this.HaveOutData)
            {
                content = -1; pageEnd = -1;
                this.RefreshListRelationDic(this.ActiveSheet);
            }
            NormUtility.LoadRPTCellType(this.ActiveSheet, this._TitleTableColumns);
            NormUtility.LoadRPTCellType(this.ActiveSheet, this._TableColumns);
            FarPoint.Win.Spread.SheetView sheet = this.ActiveSheet;
            #region 单元格风格处理
            for (int i = 0; i < sheet.Rows.Count; i++)
            {
                if (sheet.Rows[i].Tag == null)
                {
                    continue;
                }
                if (sheet.Rows[i].Tag.ToString() == "SHEETTITLE")
                {
                    sheet.Rows[i].Visible = false;
                }
                if (sheet.Rows[i].Tag.ToString() == "PAGETITLE")
                {
                    sheet.Rows[i].Visible = false;
                }
                if (sheet.Rows[i].Tag.ToString() == "CONTENT")
                {
                    sheet.Rows[i].Visible = false;
                    break;
                }
            }
            for (int i = sheet.Rows.Count - 1; i >= 0; i--)
            {
                if (sheet.Rows[i].Tag == null)
                {
                    continue;
                }
                if (sheet.Rows[i].Tag.ToString() == "SHEETEND")
                {
                    sheet.Rows[i].Visible = false;
                }
                if (sheet.Rows[i].Tag.ToString() == "PAGEEND")
                {
                    sheet.Rows[i].Visible = false;
                    break;
                }
            }
            #endregion
            BindListRows(MainSet);
        }

        /// <summary>
        /// 绑定子报表数据
        /// </summary>
        /// <param name="AllSet"></param>
        protected virtual void BindListRows(System.Data.DataSet AllSet)
        {
            // Set first, so the next bind knows the sheet has grown and rescans the markers.
            this.HaveOutData = true;
            // A null set becomes one DBNull row and an empty table gets one blank row, so the band
            // is still processed once.
            if (AllSet == null)
            {
                AllSet = new System.Data.DataSet();
                System.Data.DataTable table = new System.Data.DataTable();
                table.Columns.Add(new System.Data.DataColumn("VALUE", typeof(decimal)));
                System.Data.DataRow row1 = table.NewRow();
                row1[0] = System.DBNull.Value;
                table.Rows.Add(row1);
                table.AcceptChanges();
                AllSet.Tables.Add(table);
            }
            string TableName = AllSet.Tables[0].TableName.ToUpper();

            // Each record after the first inserts contentCount rows at content + 1 + i ×
            // contentCount and copies the previous band into them. Example with CONTENT on row 3
            // and a two-row band: record 0 uses rows 4-5, and record 1 inserts at 6, copying 4-5.
            // Record 2 inserts at 8, copying 6-7, and pageEnd moves from 6 to 8 to 10.
            FarPoint.Win.Spread.SheetView Sheet = this.ActiveSheet;
            if (AllSet.Tables[0].Rows.Count == 0)
            {
                System.Data.DataRow row = AllSet.Tables[0].NewRow();
                AllSet.Tables[0].Rows.Add(row);
            }

            //绑定列表数据
            for (int i = 0; i < AllSet.Tables[0].Rows.Count; i++)
            {
                //下一个需要绑定
                System.Data.DataRow r = AllSet.Tables[0].Rows[i];
                // A result whose table name has no band tags binds nothing, and a table with an
                // empty tag list stops the loop.
                if (!_TableColumns.ContainsKey(TableName))
                {
                    continue;
                }
                List<IRPTTager> cols = this._TableColumns[TableName];
                if (cols.Count == 0)
                {
                    return;
                }
                // The first record binds into the template's band without inserting rows.
                if (i == 0)
                {
                    this.BindListDataRow(r, true);
                    string DataTableName = AllSet.Tables[0].TableName.ToUpper();
                    if (this._TableConditonColumns.ContainsKey(DataTableName))
                    {
                        List<IRPTTager> col = this._TableConditonColumns[DataTableName];
                        TreeView tree = null;
                        if (this.TabControl_Trees.SelectedTab == this.tabPage_NaveTreePage)
                        {
                            tree = this.NavigateTree;
                        }
                        else
                        {
                            tree = this.DynamicTree;
                        }
                        TreeNode t = null;
                        if (tree != null)
                        {
                            t = tree.SelectedNode;
                        }
                        NormUtility.BindConditionCell(Sheet, DataTableName, t, col, 0);
                    }
                    // System tags between the markers receive the record index, so an @NO tag set
                    // for record i shows i + 1.
                    for (int j = 0; j < _SystemColumns.Count; j++)
                    {
                        IRPTTager tag = _SystemColumns[j];
                        if (tag.X > content && tag.X < pageEnd)
                        {
                            SetSysTagerData(Sheet, tag, i);
                        }
                    }
                }
                else
                {
                    int len = contentCount;
                    int insertID = content + 1 + i * len;
                    Sheet.AddRows(insertID, len);
                    Sheet.CopyRange(insertID - len, 0, insertID, 0, len, Sheet.ColumnCount, false);
                    for (int k = 0; k < len; k++)
                    {
                        int t = insertID + k;
                        int from = t - len;
                        // Row heights are copied explicitly, so the new band matches the rows it
                        // was copied from.
                        Sheet.Rows[t].Height = Sheet.Rows[from].Height;
                    }

                    for (int k = 0; k < len; k++)
                    {
                        int ssi = insertID + k;
                        for (int j = 0; j < Sheet.ColumnCount; j++)
                        {
                            Sheet.Cells[ssi, j].Value = System.DBNull.Value;
                        }
                    }
                    // Tags are shifted and pageEnd grows by one band. The split is then rebuilt
                    // without rescanning because both markers are known, and the record binds at
                    // the shifted positions.
                    NormUtility.RefreshAfterAddRows(insertID - len, len, Sheet);
                    pageEnd = pageEnd + len;
                    this.RefreshListRelationDic(Sheet);
                    this.BindListDataRow(r, true);
                    string DataTableName = AllSet.Tables[0].TableName.ToUpper();
                    if (this._TableConditonColumns.ContainsKey(DataTableName))
                    {
                        List<IRPTTager> col = this._TableConditonColumns[DataTableName];
                        TreeView tree = null;
                        if (this.TabControl_Trees.SelectedTab == this.tabPage_NaveTreePage)
                        {
                            tree = this.NavigateTree;
                        }
                        else
                        {
                            tree = this.DynamicTree;
                        }
                        TreeNode t = null;
                        if (tree != null)
                        {
                            t = tree.SelectedNode;
                        }
                        NormUtility.BindConditionCell(Sheet, DataTableName, t, col, 0);
                    }
                    for (int j = 0; j < _SystemColumns.Count; j++)
                    {
                        IRPTTager tag = _SystemColumns[j];
                        if (tag.X > content && tag.X < pageEnd)
                        {
                            SetSysTagerData(Sheet, tag, i);
                        }
                    }
                }
            }
        }

        protected virtual void BindListDataRow(System.Data.DataRow r, bool AddSub)
        {
            // LIST counterpart of BindCellDataRow, without the dictionary reload. Its value lookup
            // tries the bare column, then TABLE.COLUMN upper-cased, then the raw tag content.
            // Example: tag "SUM(ORDERS.AMOUNT)" tries AMOUNT, ORDERS.AMOUNT and
            // SUM(ORDERS.AMOUNT); if none is found, DBNull is stored.
            if (r == null)
            {
                return;
            }
            string TableName = r.Table.TableName.ToUpper();
            FarPoint.Win.Spread.SheetView Sheet = this.ActiveSheet;
            RPTTYPE ViewType = NormUtility.GetRPTViewType(Sheet);

            if (ViewType == RPTTYPE.LIST)
            {
                if (!this._TableColumns.ContainsKey(TableName))
                {
                    return;
                }
                List<IRPTTager> columns = this._TableColumns[TableName];
                for (int k = 0; k < columns.Count; k++)
                {
                    string columnName = columns[k].Content;
                    string[] temps = Spliter.SplitString(columnName, ".");
                    string tablename = temps[0];
                    string cname = temps[1];
                    int index = tablename.IndexOf("(");
                    if (index != -1)
                    {
                        tablename = tablename.Substring(index + 1, tablename.Length - index - 1);
                    }
                    index = cname.IndexOf(")");
                    if (index != -1)
                    {
                        cname = cname.Substring(0, index);
                    }
                    string sourceTableName = tablename;
                    string sourceColumnType = Cyroto.Client.BizCommon.GetColDispType(tablename, cname);
                    string sourceColumnName = cname;

                    int x = columns[k].X;
                    int y = columns[k].Y;
                    if (r.Table.Columns.Contains("ID"))
                    {
                        string id = r["ID"].ToString();
                        if (x < 0 || y < 0)
                        {
                            continue;
                        }
                        if (sourceColumnType == "IMAGEUSER" || sourceColumnType == "BIGBINARY" || sourceColumnType == "PICTURE")
                        {
                            bool valueisnull = false;
                            if (r[sourceColumnName] == null || r[sourceColumnName] == System.DBNull.Value)
                            {
                                valueisnull = true;
                            }
                            if (r[sourceColumnName] is byte[])
                            {
                                byte[] content = r[sourceColumnName] as byte[];
                                if (content.Length == 0)
                                {
                                    valueisnull = true;
                                }
                            }
                            if (valueisnull)
                            {
                                byte[] Contents = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData(sourceTableName, "ID", id, sourceColumnName, 10240);
                                object value = Contents;
                                if (value == null)
                                {
                                    value = System.DBNull.Value;
                                }
                                r[sourceColumnName] = value;
                            }
                        }
                        if (sourceColumnType == "BIGTEXT")
                        {
                            bool valueisnull = false;
                            if (r[sourceColumnName] == null || r[sourceColumnName] == System.DBNull.Value)
                            {
                                valueisnull = true;
                            }
                            if (r[sourceColumnName] is string)
                            {
                                string content = r[sourceColumnName].ToString();
                                if (string.IsNullOrEmpty(content))
                                {
                                    valueisnull = true;
                                }
                            }
                            if (valueisnull)
                            {
                                string content = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas(sourceTableName, "ID", id, sourceColumnName, 10240);
                                object value = content;
                                if (value == null)
                                {
                                    value = System.DBNull.Value;
                                }
                                r[sourceColumnName] = value;
                            }
                        }
                    }
                    if (r.Table.Columns.Contains(sourceColumnName))
                    {
                        Sheet.Cells[x, y].Value = r[sourceColumnName];
                    }
                    else if (r.Table.Columns.Contains(sourceTableName.ToUpper() + "." + sourceColumnName))
                    {
                        Sheet.Cells[x, y].Value = r[sourceTableName.ToUpper() + "." + sourceColumnName];
                    }
                    else if (r.Table.Columns.Contains(columnName))
                    {
                        Sheet.Cells[x, y].Value = r[columnName];
                    }
                    else
                    {
                        Sheet.Cells[x, y].Value = System.DBNull.Value;
                    }
                }
            }
            //加载从表
            if (AddSub)
            {
                BindListSubDataRow(r);
            }
        }

        protected virtual void BindListSubDataRow(System.Data.DataRow r)
        {
            // Binds the child tables of a LIST record, but only the first child row of each; no
            // rows are inserted. The record's code comes from its own SYSTEM_DEFAULT_NORM_CODE
            // when selected, otherwise from the database. As in the CELL version, a child lacking
            // a select list or tags ends the loop, and a missing code makes LIKE '%' match all
            // rows.
            if (r == null)
            {
                return;
            }
            if (!r.Table.Columns.Contains("ID"))
            {
                return;
            }
            FarPoint.Win.Spread.SheetView Sheet = this.ActiveSheet;
            string TableName = r.Table.TableName.ToUpper();
            string id = r["ID"].ToString();
            string nrmcode = "";
            if (r.Table.Columns.Contains("SYSTEM_DEFAULT_NORM_CODE"))
            {
                nrmcode = r["SYSTEM_DEFAULT_NORM_CODE"].ToString();
            }


            TreeNode node = NormUtility.GetNode(_TableRelationTree, TableName);
            if (node == null)
            {
                return;
            }
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                string sbtbl = node.Nodes[i].Name;
                if (!_TableSelectItems.ContainsKey(sbtbl))
                {
                    return;
                }
                if (!_TableColumns.ContainsKey(sbtbl))
                {
                    return;
                }
                if (string.IsNullOrEmpty(nrmcode))
                {
                    string sql = "select SYSTEM_DEFAULT_NORM_CODE from " + TableName + " where ID = '" + EscapeSqlValue(id) + "'";
                    object codeObj = DACClient.ExcuteScalar(sql);
                    if (codeObj != null)
                    {
                        nrmcode = codeObj.ToString();
                    }
                }
                string sql1 = "select ID from " + TableName + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + EscapeSqlValue(nrmcode) + "%'";
                string where = sbtbl + ".SCPT IN (" + sql1 + ")";

                #region 先注释，因为为了避免错误
                try
                {
                    if (_DefaultConditions.ContainsKey(sbtbl))
                    {
                        System.Data.DataSet set = NormUtility.GetConditionStruct();
                        NormUtility.DeSerialize(set, _DefaultConditions[sbtbl]);
                        if (set != null)
                        {
                            if (set.Tables.Count > 0)
                            {
                                string tw = set.Tables[0].Rows[0][0].ToString();
                                if (!string.IsNullOrEmpty(tw))
                                {
                                    where += " AND (" + tw + ")";
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                #endregion
                string items = this._TableSelectItems[sbtbl];
                string sql2 = "select " + items + " from " + sbtbl + " where " + where;
                if (sql2.IndexOf(".ID,") != -1)
                {
                    sql2 += " ORDER BY SYSTEM_DEFAULT_NORM_CODE";
                }



                System.Data.DataSet sql2Set = DACClient.GetDataSet(sql2);
                if (sql2Set == null)
                {
                    sql2Set = new System.Data.DataSet();
                    System.Data.DataTable table = new System.Data.DataTable();
                    table.Columns.Add(new System.Data.DataColumn("VALUE", typeof(decimal)));
                    System.Data.DataRow row1 = table.NewRow();
                    row1[0] = System.DBNull.Value;
                    table.Rows.Add(row1);
                    table.AcceptChanges();
                    sql2Set.Tables.Add(table);
                }
                if (sql2Set.Tables[0].Rows.Count == 0)
                {
                    System.Data.DataRow row = sql2Set.Tables[0].NewRow();
                    sql2Set.Tables[0].Rows.Add(row);
                }
                //根据返回的数据设置相应的单元格的值
                if (sql2Set.Tables[0].Rows.Count > 0)
                {
                    System.Data.DataRow r1 = sql2Set.Tables[0].Rows[0];
                    List<IRPTTager> cols = this._TableColumns[sbtbl];  //表格列的数量可以达到2或者2个以上
                    if (cols.Count == 0)
                    {
                        return;
                    }
                    int startRow = cols[0].X;
                    if (startRow < 0)
                    {
                        return;
                    }
                    this.BindListDataRow(r1, false);
                    string sbtn = sql2Set.Tables[0].TableName.ToUpper();
                    if (this._TableConditonColumns.ContainsKey(sbtn))
                    {
                        List<IRPTTager> col = this._TableConditonColumns[sbtn];
                        TreeView tree = null;
                        if (this.TabControl_Trees.SelectedTab == this.tabPage_NaveTreePage)
                        {
                            tree = this.NavigateTree;
                        }
                        else
                        {
                            tree = this.DynamicTree;
                        }
                        TreeNode node1 = null;
                        if (tree != null)
                        {
                            node1 = tree.SelectedNode;
                        }
                        NormUtility.BindConditionCell(Sheet, sbtn, node1, col, 0);
                    }
                    // Recursion descends one level per child table, using only the first child
                    // row.
                    this.BindListSubDataRow(r1);
                }
            }
        }

        protected virtual void BindListOutRow(System.Data.DataRow r)
        {
            // Fills the header tags of a LIST template from one header row, with the same name
            // stripping and large-field refetch as the band binder. When the tagged column is
            // missing, the row's first column is used instead of DBNull, e.g. a header row holding
            // a single computed column still fills its cell.
            if (r == null)
            {
                return;
            }
            string TableName = r.Table.TableName.ToUpper();
            FarPoint.Win.Spread.SheetView Sheet = this.ActiveSheet;
            RPTTYPE ViewType = NormUtility.GetRPTViewType(Sheet);

            if (ViewType == RPTTYPE.LIST)
            {
                if (!this._TitleTableColumns.ContainsKey(TableName))
                {
                    return;
                }
                List<IRPTTager> columns = this._TitleTableColumns[TableName];
                for (int k = 0; k < columns.Count; k++)
                {
                    string columnName = columns[k].Content;
                    string[] temps = Spliter.SplitString(columnName, ".");
                    string tablename = temps[0];
                    string cname = temps[1];
                    int index = tablename.IndexOf("(");
                    if (index != -1)
                    {
                        tablename = tablename.Substring(index + 1, tablename.Length - index - 1);
                    }
                    index = cname.IndexOf(")");
                    if (index != -1)
                    {
                        cname = cname.Substring(0, index);
                    }
                    string sourceTableName = tablename;
                    string sourceColumnType = Cyroto.Client.BizCommon.GetColDispType(tablename, cname);
                    string sourceColumnName = cname;

                    int x = columns[k].X;
                    int y = columns[k].Y;
                    if (r.Table.Columns.Contains("ID"))
                    {
                        string id = r["ID"].ToString();
                        if (x < 0 || y < 0)
                        {
                            continue;
                        }
                        if (sourceColumnType == "IMAGEUSER" || sourceColumnType == "BIGBINARY" || sourceColumnType == "PICTURE")
                        {
                            bool valueisnull = false;
                            if (r[sourceColumnName] == null || r[sourceColumnName] == System.DBNull.Value)
                            {
                                valueisnull = true;
                            }
                            if (r[sourceColumnName] is byte[])
                            {
                                byte[] content = r[sourceColumnName] as byte[];
                                if (content.Length == 0)
                                {
                                    valueisnull = true;
                                }
                            }
                            if (valueisnull)
                            {
                                byte[] Contents = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData(sourceTableName, "ID", id, sourceColumnName, 10240);
                                object value = Contents;
                                if (value == null)
                                {
                                    value = System.DBNull.Value;
                                }
                                r[sourceColumnName] = value;
                            }
                        }
                        if (sourceColumnType == "BIGTEXT")
                        {
                            bool valueisnull = false;
                            if (r[sourceColumnName] == null || r[sourceColumnName] == System.DBNull.Value)
                            {
                                valueisnull = true;
                            }
                            if (r[sourceColumnName] is string)
                            {
                                string content = r[sourceColumnName].ToString();
                                if (string.IsNullOrEmpty(content))
                                {
                                    valueisnull = true;
                                }
                            }
                            if (valueisnull)
                            {
                                string content = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas(sourceTableName, "ID", id, sourceColumnName, 10240);
                                object value = content;
                                if (value == null)
                                {
                                    value = System.DBNull.Value;
                                }
                                r[sourceColumnName] = value;
                            }
                        }
                    }
                    if (r.Table.Columns.Contains(sourceColumnName))
                    {
                        Sheet.Cells[x, y].Value = r[sourceColumnName];
                    }
                    else
                    {
                        if (r.Table.Columns.Count > 0)
                        {
                            Sheet.Cells[x, y].Value = r[0];
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 寻找激活的toobar
        /// </summary>
        protected virtual void FindTooBar(FarPoint.Win.Spread.SheetView sheet)
        {
            // Resets every sub toolbar page whose first control is a SubToolBar. The navigator
            // loses its data source and its page size becomes MaxLinePerPage, and the current page
            // and detail names are cleared. Pages without controls, or with another first control,
            // are skipped.
            for (int i = 0; i < this.SubToolBarControl.Items.Count; i++)
            {
                Cyroto.Client.Controls.Tab.FATabStripItem page = this.SubToolBarControl.Items[i];
                if (page.Controls.Count == 0)
                {
                    continue;
                }
                if (!(page.Controls[0] is SubToolBar))
                {
                    continue;
                }
                SubToolBar subTool = page.Controls[0] as SubToolBar;
                subTool.Navigater.DataSource = null;
                subTool.Navigater.Buttons.PageRecordCount = MaxLinePerPage;
                subTool.CurrentPage = "";
                subTool.CurrentDetailName = "";
            }
            for (int i = 0; i < this.SubToolBarControl.Items.Count; i++)
            {
                Cyroto.Client.Controls.Tab.FATabStripItem page = this.SubToolBarControl.Items[i];
                if (page.Controls.Count == 0)
                {
                    continue;
                }
                if (!(page.Controls[0] is SubToolBar))
                {
                    continue;
                }
                SubToolBar subTool = page.Controls[0] as SubToolBar;

                subTool.Navigater.DataSource = null;
                subTool.Navigater.Buttons.PageRecordCount = MaxLinePerPage;
                subTool.CurrentPage = "";
                subTool.CurrentDetailName = "";
            }
        }
        #endregion
        protected virtual void CellButtonClicking(System.Windows.Forms.Button b, ButtonArgs e)
        {
        }

        protected virtual void CellButtonClicked(System.Windows.Forms.Button b, ButtonArgs e)
        {
        }

    }
}
