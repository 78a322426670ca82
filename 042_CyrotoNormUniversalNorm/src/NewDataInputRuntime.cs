/*
 * Turns the sheet designer into a data-entry screen that runs in live mode. The constructor hooks
 * the Load event and the detail grid events and points the two cell-button delegates at their
 * handlers. When the control loads, it disables the workflow tool items if workflow is off and
 * wires both trees so node clicks and selection changes reach the same handlers. It then calls
 * LoadAction. LoadTool fills the toolbar, and each button carries an "@" command string in its
 * Tag. Several dictionaries and trees link sheets to table names and input flags; other members
 * fill and read them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Cyroto.Bases;
using Cyroto.Client.BizUI;
using Cyroto.Controls;
using Cyroto.Common.BizCommon;
using FarPoint.Win.Spread.CellType;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class NewDataInputRuntime : NewDataInputDesigner
    {
        /// <summary>
        /// Backing field for ActiveCell; while it is null, the getter fills it from MainCell or
        /// SubCell.
        /// </summary>
        private FarPoint.Win.Spread.FpSpread _ActiveCell;
        private TreeView _AllTableRelationTree;
        private FarPoint.Win.Spread.SheetView TempSheet;
        /// <summary>
        /// Rows printed on each page, 20 by default; it is protected so a subclass can change the
        /// page size.
        /// </summary>
        protected int MaxLinePerPage = 20; //每页打印行数

        #region 界面运行时更改标志，运行时用

        /// <summary>
        /// Starts true, so refreshing is on until something turns it off.
        /// </summary>
        private bool _RefrehsData = true;
        protected bool RefrehsData
        {
            get
            {
                return _RefrehsData;
            }
            set
            {
                _RefrehsData = value;
            }
        }
        /// <summary>
        /// Maps each sheet to a string. TableSheetViewRelations holds the same link in the other
        /// direction, keyed by table name to a list of sheets. Nothing in this class keeps the two
        /// maps in step, so whoever fills one should update the other.
        /// </summary>
        private Dictionary<FarPoint.Win.Spread.SheetView, string> _SheetViewTableRelations =
            new Dictionary<FarPoint.Win.Spread.SheetView, string>();
        public virtual Dictionary<FarPoint.Win.Spread.SheetView, string> SheetViewTableRelations
        {
            get
            {
                return this._SheetViewTableRelations;
            }
            set
            {
                this._SheetViewTableRelations = value;
            }
        }
        /// <summary>
        /// One table name can own several sheets; GetSheetByTablenName only ever uses the first
        /// sheet in each list.
        /// </summary>
        private Dictionary<string, List<FarPoint.Win.Spread.SheetView>> _TableSheetViewRelations =
            new Dictionary<string, List<FarPoint.Win.Spread.SheetView>>();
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
        /// Returns the first sheet registered for TableName, or null if the name is not a key or
        /// its list is empty. For example, a key that maps to [sheetA, sheetB] gives sheetA, and a
        /// key that maps to an empty list gives null. A null TableName makes ContainsKey throw
        /// ArgumentNullException. With the default comparer created above, names must match
        /// exactly, including case.
        /// </summary>
        public FarPoint.Win.Spread.SheetView GetSheetByTablenName(string TableName)
        {

            if (!TableSheetViewRelations.ContainsKey(TableName))
                return null;
            List<FarPoint.Win.Spread.SheetView> sheets = TableSheetViewRelations[TableName];
            // An empty list is possible, so the count is checked before indexing to avoid an
            // ArgumentOutOfRangeException.
            if (sheets.Count > 0)
                return sheets[0];
            return null;
        }

        /// <summary>
        /// Plain string-to-string map that starts empty; the setter can replace the whole instance.
        /// </summary>
        private Dictionary<string, string> _Sheets = new Dictionary<string, string>();
        public virtual Dictionary<string, string> Sheets
        {
            get
            {
                return this._Sheets;
            }
            set
            {
                this._Sheets = value;
            }
        }
        /// <summary>
        /// 数据父子关系树形关系图,运行时标志关系
        /// </summary>
        private System.Windows.Forms.TreeView _TableRelationTree = new System.Windows.Forms.TreeView();
        /// <summary>
        /// Each tree property starts with its own empty TreeView, so callers can read Nodes without
        /// a null check until the setter replaces it.
        /// </summary>
        public virtual System.Windows.Forms.TreeView TableRelationTree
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
        /// 数据参照关系树形关系图,运行时标志关系 
        /// </summary>
        private System.Windows.Forms.TreeView _TableREFTree = new System.Windows.Forms.TreeView();
        public virtual System.Windows.Forms.TreeView TableREFTree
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
        /// Unlike the trees above, this one has no default instance and stays null until it is
        /// assigned.
        /// </summary>
        public TreeView AllTableRelationTree
        {
            get { return _AllTableRelationTree; }
            set { _AllTableRelationTree = value; }
        }



        /// <summary>
        /// Key:SheetView Value：输入标志
        /// </summary>
        private Dictionary<FarPoint.Win.Spread.SheetView, InputFlag> _SheetInputFlag = new Dictionary<FarPoint.Win.Spread.SheetView, InputFlag>();
        /// <summary>
        /// Keyed by sheet instance, so a sheet that is not in the map has no input flag. Use
        /// ContainsKey or TryGetValue before indexing to avoid a KeyNotFoundException.
        /// </summary>
        public virtual Dictionary<FarPoint.Win.Spread.SheetView, InputFlag> SheetInputFlag
        {
            get
            {
                return this._SheetInputFlag;
            }
            set
            {
                this._SheetInputFlag = value;
            }
        }

        /// <summary>
        /// Runs once the control is loaded, not in the constructor, so the runtime toolbar and tree
        /// wiring exist before they are changed here.
        /// </summary>
        private void NewDataInputRuntime_Load(object sender, EventArgs e)
        {
            // Skips all runtime wiring while the control is hosted in the Visual Studio designer.
            if (DesignMode)
                return;
           
            // When the login's HAVEFLOW is not "1", the items tagged with the workflow command
            // strings are disabled; these are the same tags LoadTool uses for its approval
            // buttons.
            if (ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1")
            {
                this.SetToolItemEnable("@CREATE", false, true);
                this.SetToolItemEnable("@PASS", false, true);
                this.SetToolItemEnable("@SENDBOSS", false, true);
                this.SetToolItemEnable("@CANCELSEND", false, true);
                this.SetToolItemEnable("@FINISH", false, true);
            }

            // Each handler is removed before it is added, so a second run of Load still leaves
            // exactly one subscription per tree. Without this, one click would load data twice.
            NavigateTree.NodeMouseClick -= new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
            DynamicTree.NodeMouseClick -= new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);

            NavigateTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
            DynamicTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(Tree_NodeMouseClick);
            // Keeps the selected node highlighted after the tree loses focus, so the user can
            // still see which node the loaded data came from.
            NavigateTree.HideSelection = false;
            DynamicTree.HideSelection = false;
            NormUtility.PublicToolTipController.SetToolTip(NavigateTree, "点击右键菜单【打开数据】可以加载表格中要显示的数据");
            NormUtility.PublicToolTipController.SetToolTip(DynamicTree, "点击右键菜单【打开数据】可以加载表格中要显示的数据");

            // Selection changes use the same remove-then-add pattern, so both trees send
            // AfterSelect to one handler exactly once.
            NavigateTree.AfterSelect -= new TreeViewEventHandler(Tree_AfterSelect);
            DynamicTree.AfterSelect -= new TreeViewEventHandler(Tree_AfterSelect);

            NavigateTree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);
            DynamicTree.AfterSelect += new TreeViewEventHandler(Tree_AfterSelect);

            // Called last, after the trees are wired, so anything LoadAction selects already
            // reaches the handlers.
            LoadAction();
        }

        #endregion

        #region 运行时变量

        /// <summary>
        /// Starts as None until an edit operation sets another status.
        /// </summary>
        private EditStatus _DataEditStatus = EditStatus.None;
        /// <summary>
        /// 当前单据的编辑状态
        /// </summary>
        public EditStatus DataEditStatus
        {
            get { return _DataEditStatus; }
            set { _DataEditStatus = value; }
        }

        /// <summary>
        /// Public delegate fields that the constructor sets to CellButtonClicking and
        /// CellButtonClicked; a caller can reassign them to replace the before- and after-click
        /// handling of cell buttons.
        /// </summary>
        public NormButtonClickHandler NormButtonClicking;
        public NormButtonClickHandler NormButtonClicked;
        /// <summary>
        /// 上级菜单选择后，再次显示该提示窗口
        /// </summary>
        private bool ShowSelectUpperAgain = true;
        #endregion

        #region 运行时代码

        /// <summary>
        /// Adds the runtime buttons to ToolStrip_Main in the order they appear, with separators
        /// between groups. Each Tag holds an "@" command string that names the action; the Load
        /// handler finds workflow items by these same strings. Changing a Tag value means changing
        /// every place that matches it.
        /// </summary>
        protected override void LoadTool()
        {

            ToolStripButton btn = new ToolStripButton();
            btn.Text = "保存历史记录";
            btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn.Tag = "@HIS";
            btn.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
            btn.ToolTipText = "将数据保存为历史记录，这样当当前数据变化时，您可以了解更改之前的数据";
            ToolStrip_Main.Items.Add(btn);

            btn = new ToolStripButton();
            btn.Text = "查看历史记录";

            btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn.Tag = "@VIEWHIS";
            btn.Image = Cyroto.Client.Resources.IcoResource.Statics;
            btn.ToolTipText = "如果当前数据存在历史版本，您可以查看到以前的数据";

            ToolStrip_Main.Items.Add(btn);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            btn = new ToolStripButton();
            btn.Text = "调动";
            btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn.Tag = "@GOTO";

            btn.Image = Cyroto.Client.Resources.IcoResource.SafeUser;
            btn.ToolTipText = "将数据转换到其他数据之下，比如将张三从A部门转移（调动）到B部门";

            ToolStrip_Main.Items.Add(btn);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            btn = new ToolStripButton();
            btn.Text = "动态树";
            btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn.Tag = "@ADDTREE";

            btn.Image = Cyroto.Client.Resources.IcoResource.dll;
            btn.ToolTipText = "根据参照信息产生一个树，双击树节点可以查询到您想要的数据";

            ToolStrip_Main.Items.Add(btn);
            btn = new ToolStripButton();
            btn.Text = "快捷提示";
            btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn.Tag = "@MAINQUICKTIP";

            btn.Image = Cyroto.Client.Resources.IcoResource.RedCell;
            btn.ToolTipText = "每当记录切换时，显示该记录的某个数据项到工具栏，比如每切换产品记录时，在工具栏显示该产品的名称";

            ToolStrip_Main.Items.Add(btn);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());


            btn = new ToolStripButton();
            btn.Text = "快速查询";

            btn.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            btn.Tag = "@MAINQUICKSELECT";

            btn.Image = Cyroto.Client.Resources.IcoResource.selectall;
            btn.ToolTipText = "在工具栏上把当前选中的数据项生成一个查询条件录入框，可以快速查询数据";

            ToolStrip_Main.Items.Add(btn);

            btn = new ToolStripButton();
            btn.Text = "自定义查询";

            btn.Tag = "@SEARCH";

            btn.Image = Cyroto.Client.Resources.IcoResource.GoodSelect;
            btn.ToolTipText = "弹出对话框自定义条件进行查询";

            ToolStrip_Main.Items.Add(btn);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());


            // This button is added to the strip before its properties are set. That still works
            // because the strip holds a reference to the same ToolStripButton.
            btn = new ToolStripButton();


            ToolStrip_Main.Items.Add(btn);
            btn.Text = "打印";

            btn.Tag = "@PRINT";

            btn.Image = Cyroto.Client.Resources.IcoResource.Print;
            btn.ToolTipText = "将表单输出到打印机";


            btn = new ToolStripButton();

            ToolStrip_Main.Items.Add(btn);
            btn.Text = "打印预览";

            btn.Tag = "@PRINTPREVIEW";

            btn.Image = Cyroto.Client.Resources.IcoResource.select;
            btn.ToolTipText = "将表单输出到打印预览窗口";


            btn = new ToolStripButton();

            ToolStrip_Main.Items.Add(btn);
            btn.Text = "页面设置";

            btn.Tag = "@PRINTSET";

            btn.Image = Cyroto.Client.Resources.IcoResource.dll;
            btn.ToolTipText = "页面设置";

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            btn = new ToolStripButton();

            ToolStrip_Main.Items.Add(btn);
            btn.Text = "数据报告";

            btn.Tag = "@DATARPT";

            btn.Image = Cyroto.Client.Resources.IcoResource.Table;
            btn.ToolTipText = "将表单内容显示在一个文本文件中";

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            btn = new ToolStripButton();

            ToolStrip_Main.Items.Add(btn);
            btn.Text = "导出到EXCEL";

            btn.Tag = "@SAVEEXCEL";

            btn.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
            btn.ToolTipText = "将表单导出到一个EXCEL文件";

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            btn = new ToolStripButton();

            ToolStrip_Main.Items.Add(btn);
            btn.Text = "布局保存";

            btn.Tag = "@LAYOUTSAVE";

            btn.Image = Cyroto.Client.Resources.IcoResource.dll;
            btn.ToolTipText = "布局保存";

            // The approval buttons are only created when workflow is enabled for the login, so
            // without workflow none of those tags exist on the strip.
            if (ClientLoginInfos.ClientLoginInfo.HAVEFLOW == "1")
            {
                ToolStrip_Main.Items.Add(new ToolStripSeparator());
                btn = new ToolStripButton();

                btn.Text = "发起";
                btn.ToolTipText = "发起";
                btn.Image = Cyroto.Client.Resources.IcoResource.OneUser;
                // Makes white pixels in the icon transparent so it blends with the toolbar
                // background.
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@CREATE";
                ToolStrip_Main.Items.Add(btn);
                btn = new ToolStripButton();

                btn.Text = "审批";
                btn.ToolTipText = "审批";
                btn.Image = Cyroto.Client.Resources.IcoResource.card;
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@PASS";
                ToolStrip_Main.Items.Add(btn);
                btn = new ToolStripButton();

                btn.Text = "报送";
                btn.ToolTipText = "向上级报送";
                btn.Image = Cyroto.Client.Resources.IcoResource.NewMore;
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@SENDBOSS";
                ToolStrip_Main.Items.Add(btn);
                btn = new ToolStripButton();
                btn.Text = "撤回";
                btn.ToolTipText = "撤销报送";
                btn.Image = Cyroto.Client.Resources.IcoResource.Undo;
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@CANCELSEND";
                ToolStrip_Main.Items.Add(btn);
                btn = new ToolStripButton();

                btn.Text = "结束";
                btn.ToolTipText = "结束审核";
                btn.Image = Cyroto.Client.Resources.IcoResource.Lock;
                btn.ImageTransparentColor = Color.White;
                btn.Tag = "@FINISH";
                ToolStrip_Main.Items.Add(btn);

            }
        }

        /// <summary>
        /// 动态过滤表的关联条件 
        /// </summary>
        private Dictionary<string, string> CustomUpperTables = new Dictionary<string, string>();

        private object BeforeShowDialogObj = new object();
        private object AfterShowDialogObj = new object();

        /// <summary>
        /// Gets the spread control in use. When nothing has been assigned, it uses MainCell's Cell
        /// first and SubCell's Cell second, then keeps the result. If both are null it returns null
        /// and tries again on the next get. Setting the property to null brings the fallback back.
        /// </summary>
        public FpSpread ActiveCell
        {
            get
            {
                if (_ActiveCell == null)
                {
                    if (MainCell != null)
                        _ActiveCell = MainCell.Cell;
                    else if (SubCell != null)
                        _ActiveCell = SubCell.Cell;

                }
                return _ActiveCell;
            }
            set { _ActiveCell = value; }
        }
        #endregion

        /// <summary>
        /// Always true here, which tells shared code in the designer base class that it is running
        /// live and not at design time.
        /// </summary>
        public override bool ISRuntimeMode
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Subscribes to Load here and leaves the tree wiring to the Load handler, which runs once
        /// the control is loaded.
        /// </summary>
        public NewDataInputRuntime()
        {
            this.Load += new EventHandler(NewDataInputRuntime_Load);

            // The remove-then-add pairs keep the detail grid handlers from being attached twice if
            // the designer base already attached them.
            DetailDataGridView.FocusedRowChanged -= new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.FocusedRowChangedEventHandler(DetailDataGridView_FocusedRowChanged);
            DetailDataGridView.FocusedRowChanged += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.FocusedRowChangedEventHandler(DetailDataGridView_FocusedRowChanged);

            DetailDataGridControl.Click -= new EventHandler(DetailDataGridControl_Click);
            DetailDataGridControl.Click += new EventHandler(DetailDataGridControl_Click);

            DetailDataGridView.CustomDrawCell += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventHandler(DetailDataGridView_CustomDrawCell);

            // Sets the public button delegates to this class's handlers, so the default behavior
            // is in place before any caller replaces them.
            this.NormButtonClicking = new NormButtonClickHandler(CellButtonClicking);
            this.NormButtonClicked = new NormButtonClickHandler(CellButtonClicked);
            
        }
    }
}
