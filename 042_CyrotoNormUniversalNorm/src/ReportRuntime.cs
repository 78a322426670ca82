using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Drawing;
using System.Globalization;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using Cyroto.Common.Encoder;
using Cyroto.Common.Split;

using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Bases;
using Cyroto.Bases.ControlBases;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.ContextCache;
using Cyroto.Client;
using Cyroto.Client.Controls;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.DicBrowser;
using Cyroto.Client.NewBizUIS;
using Cyroto.Projects.RailwayCell;

using Cyroto.Norm.UniversalNorm;

using ClassBases = Cyroto.Bases.ClassBases;
using ContextCache = Cyroto.Common.ContextCache;


namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 通用的输出报表工具
    /// </summary>
    public class ReportRuntime : NormRuntimeBase
    {
        /// <summary>
        /// Layout controls built by InitializeComponent; panel_List holds the report-list tree and
        /// panel_Input holds the navigation trees and the report sheet, and LoadUI docks both
        /// panels.
        /// </summary>
        private Panel panel_Input;
        private Cyroto.Client.Controls.Tab.SmartTabControl TabControl_List;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_InputViews;
        protected TreeView TreeView_Input;
        private Panel panel_List;

        /// <summary>
        /// Identifier of the saved snapshot of the computed sheet in SYS_RPT. It stays empty until
        /// the BIZDATAID getter first runs after a computation, or until OpenBiz restores it from a
        /// workflow message.
        /// </summary>
        private string _BIZDATAID = "";
        /// <summary>
        /// 数据ID
        /// </summary>
        public override string BIZDATAID
        {
            get
            {
                // The snapshot is written lazily and only once: the first read after HaveCompute
                // becomes true creates a GUID and stores the sheet, and later reads return the
                // same GUID without saving again. Before any output has been computed the getter
                // returns an empty string.
                if (string.IsNullOrEmpty(_BIZDATAID))
                {
                    if (HaveCompute)
                    {
                        //把表单报表数据保存到内存中
                        _BIZDATAID = Guid.NewGuid().ToString();
                        // Stores the whole Cell.CellData byte image in the EXPRESSION column of
                        // SYS_RPT, in a row keyed by the new GUID in the ID column, so that
                        // OpenBiz can later reload exactly this sheet.
                        DataUtility.SaveBinaryData("SYS_RPT", "ID", _BIZDATAID, "EXPRESSION", Cell.CellData, 10240);
                    }
                }
                return _BIZDATAID;
            }
            // Assignments are ignored; the value only changes through the backing field, which the
            // getter and OpenBiz set.
            set
            {
            }
        }

        /// <summary>
        /// 表单ID
        /// </summary>
        public override string BIZVIEWID
        {
            // The view ID is the SYS_NORM_RPT ID of the open template, set by LoadInputView or
            // OpenBiz; assigning through this property has no effect.
            get
            {
                return ViewID;
            }
            set
            {
            }
        }


        private ContainerControl panel_InputContainer;
        private Panel panel1;
        private CyrotoGroupBox cyrotoGroupBox_DataInput;
        private CyrotoSplitter cyrotoSplitter1;
        private GroupBox groupBox1;
        private Cyroto.Client.Controls.Tab.SmartTabControl smartTabControl1;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_DesignertimeTree;
        private CyrotoTreeView cyrotoTreeView_DesignertimeTree;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_RuntimeTree;
        private CyrotoTreeView cyrotoTreeView_RimtimeTree;
        /// <summary>
        /// The report sheet control. LoadUI creates it and places it inside
        /// cyrotoGroupBox_DataInput; every binding and save method reads and writes
        /// Cell.CellActiveSheet.
        /// </summary>
        Cyroto.Client.BizUI.CellControl Cell;

        /// <summary>
        /// Docked content wrapping panel_List. OpenBiz hides it once a report has been opened from
        /// a message.
        /// </summary>
        private IS.VELVETO.WinUI.Docking.Content RPTList;

        private Dictionary<SheetView, string> _SheetViewTableRelations;
        /// <summary>
        /// One filter form that AddFilter reuses across calls so that the columns added to it
        /// accumulate; its OKing event runs CurrentFilter_OKing.
        /// </summary>
        private FilterForm CurrentFilter;
        /// <summary>
        /// Floating row picker that BindCellDataRows shows when a CELL query returns more than one
        /// main row; it is closed and disposed before a new one is created.
        /// </summary>
        private MainOrREFTblDataSelect CellRowsDialog;

        /// <summary>
        /// Every non-empty table name the template references, in the order
        /// NormUtility.GetRPTTables returns them.
        /// </summary>
        private List<string> _AllTables;
        /// <summary>
        /// Relation tree of the tables that have bound columns. Nodes[0] is taken as the main table
        /// everywhere, and child nodes are the tables the sub-row binders query through SCPT. More
        /// than one root means tables without a direct relation.
        /// </summary>
        private TreeView _TableRelationTree;
        /// <summary>
        /// Relation tree built from all referenced tables, including those without bound columns.
        /// </summary>
        private TreeView _AllTableRelationTree;
        /// <summary>
        /// Bound column tags per table name, with condition cells removed and three system columns
        /// (.ID, .SYSTEM_DEFAULT_NORM_CODE, .SCPT) appended by GetRelationDic. For LIST reports
        /// only tags strictly between the CONTENT and PAGEEND rows land here.
        /// </summary>
        private Dictionary<string, List<IRPTTager>> _TableColumns;
        /// <summary>
        /// LIST reports only: column tags per table outside the content rows, filled by
        /// RefreshListRelationDic and read by the title-area queries and BindListOutRow.
        /// </summary>
        private Dictionary<string, List<IRPTTager>> _TitleTableColumns;
        /// <summary>
        /// Comma-joined select list per table, built from the deduplicated contents of
        /// _TableColumns; queries for the content area use it verbatim after "select".
        /// </summary>
        private Dictionary<string, string> _TableSelectItems;
        /// <summary>
        /// Title-area counterpart of _TableSelectItems, read by the Out* query methods.
        /// </summary>
        private Dictionary<string, string> _TitleTableSelectItems;
        /// <summary>
        /// Tags per table whose cell carries a condition, as reported by
        /// NormUtility.GetRPTConditon; they are filled by NormUtility.BindConditionCell instead of
        /// being selected from a row.
        /// </summary>
        private Dictionary<string, List<IRPTTager>> _TableConditonColumns;
        private Dictionary<string, List<IRPTTager>> _TitleConditonTableColumns;
        private List<IRPTTager> _SystemColumns;
        /// <summary>
        /// Serialized default filter per table. GetRelationDic seeds it from the cached filter
        /// table and AddSubFilter overwrites it; the sub-row binders deserialize it and append its
        /// first value to their WHERE clause.
        /// </summary>
        private Dictionary<string, string> _DefaultConditions;
        /// <summary>
        /// Global field tags; ShowGlobalFields copies values from NormUtility.GlobleValues into
        /// their cells.
        /// </summary>
        private List<IRPTTager> _GlobalFields;

        protected ToolStripLabel Tool_SheetNameLabel;
        protected Cyroto.Client.BizUI.ToolDataViewNavigater CurrentDataNavigater;

        /// <summary>
        /// Layout kind of the open template (CELL or LIST) taken from the sheet; NONE means no
        /// template has been loaded successfully, and LoadInputView stops on it.
        /// </summary>
        private RPTTYPE _HereViewType = RPTTYPE.NONE;
        /// <summary>
        /// True once some output has been bound into the sheet. SaveRPT refuses to run while it is
        /// false, and the BIZDATAID getter only snapshots when it is true.
        /// </summary>
        protected bool HaveCompute = false;
        /// <summary>
        /// LIST layout: row index of the first row tagged CONTENT, or -1 when it has not been
        /// located yet. Setting it back to -1 makes RefreshListRelationDic rescan the sheet.
        /// </summary>
        protected int content = -1;
        /// <summary>
        /// LIST layout: row index of the last row tagged PAGEEND. Each block of rows inserted for
        /// another record moves it down by contentCount.
        /// </summary>
        protected int pageEnd = -1;
        /// <summary>
        /// LIST layout: number of template rows between CONTENT and PAGEEND, which is the height of
        /// one repeated record block (pageEnd - content - 1).
        /// </summary>
        protected int contentCount = -1;
        /// <summary>
        /// Set by BindListRows once a LIST has been drawn; the next output reloads the clean
        /// template first because the previous run inserted rows and filled cells.
        /// </summary>
        protected bool HaveOutData = false;

        /// <summary>
        /// 报表类型
        /// </summary>
        public RPTTYPE HereViewType
        {
            get
            {
                return _HereViewType;
            }
            set
            {
                _HereViewType = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReportRuntime()
        {
            // The collections are created here, before LoadUI runs, so that
            // ClearRelationDictionary and the binders never meet a null collection.
            InitDic();
        }

        private void InitDic()
        {
            _AllTables = new List<string>();
            _AllTableRelationTree = new TreeView();
            _TableRelationTree = new TreeView();
            _TableColumns = new Dictionary<string, List<IRPTTager>>();
            _TableSelectItems = new Dictionary<string, string>();
            _SystemColumns = new List<IRPTTager>();
            _DefaultConditions = new Dictionary<string, string>();
            _TitleTableColumns = new Dictionary<string, List<IRPTTager>>();
            _TitleTableSelectItems = new Dictionary<string, string>();
            _TableConditonColumns = new Dictionary<string, List<IRPTTager>>();
            _TitleConditonTableColumns = new Dictionary<string, List<IRPTTager>>();
            _GlobalFields = new List<IRPTTager>();
        }

        /// <summary>
        /// Designer-style layout of the list panel, the input panel, the two navigation trees and
        /// the group box that later hosts the report sheet; the sheet control itself is added in
        /// LoadUI, not here.
        /// </summary>
        private void InitializeComponent()
        {
            SheetSet sheetSet1 = new SheetSet();
            SheetSet sheetSet2 = new SheetSet();
            SheetSet sheetSet3 = new SheetSet();
            SheetSet sheetSet4 = new SheetSet();
            this.panel_List = new System.Windows.Forms.Panel();
            this.TabControl_List = new Cyroto.Client.Controls.Tab.SmartTabControl();
            this.TabPage_InputViews = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.TreeView_Input = new System.Windows.Forms.TreeView();
            this.panel_Input = new System.Windows.Forms.Panel();
            this.panel_InputContainer = new System.Windows.Forms.ContainerControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cyrotoGroupBox_DataInput = new CyrotoGroupBox();
            this.cyrotoSplitter1 = new CyrotoSplitter();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.smartTabControl1 = new Cyroto.Client.Controls.Tab.SmartTabControl();
            this.TabPage_DesignertimeTree = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.cyrotoTreeView_DesignertimeTree = new CyrotoTreeView();
            this.TabPage_RuntimeTree = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.cyrotoTreeView_RimtimeTree = new CyrotoTreeView();
            this.Panel_Main.SuspendLayout();
            this.panel_List.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl_List)).BeginInit();
            this.TabControl_List.SuspendLayout();
            this.TabPage_InputViews.SuspendLayout();
            this.panel_Input.SuspendLayout();
            this.panel_InputContainer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).BeginInit();
            this.smartTabControl1.SuspendLayout();
            this.TabPage_DesignertimeTree.SuspendLayout();
            this.TabPage_RuntimeTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.panel_Input);
            this.Panel_Main.Controls.Add(this.panel_List);
            // 
            // panel_List
            // 
            this.panel_List.Controls.Add(this.TabControl_List);
            this.panel_List.Location = new System.Drawing.Point(385, 13);
            this.panel_List.Name = "panel_List";
            this.panel_List.Size = new System.Drawing.Size(200, 322);
            this.panel_List.TabIndex = 4;
            // 
            // TabControl_List
            // 
            this.TabControl_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl_List.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.TabControl_List.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
            this.TabPage_InputViews});
            this.TabControl_List.Location = new System.Drawing.Point(0, 0);
            this.TabControl_List.Name = "TabControl_List";
            this.TabControl_List.SelectedItem = this.TabPage_InputViews;
            this.TabControl_List.Size = new System.Drawing.Size(200, 322);
            this.TabControl_List.TabIndex = 0;
            // 
            // TabPage_InputViews
            // 
            this.TabPage_InputViews.Controls.Add(this.TreeView_Input);
            this.TabPage_InputViews.IsDrawn = true;
            this.TabPage_InputViews.Name = "TabPage_InputViews";
            this.TabPage_InputViews.Selected = true;
            this.TabPage_InputViews.TabIndex = 1;
            this.TabPage_InputViews.Title = "视图";
            // 
            // TreeView_Input
            // 
            this.TreeView_Input.AllowDrop = true;
            this.TreeView_Input.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeView_Input.Location = new System.Drawing.Point(0, 0);
            this.TreeView_Input.Name = "TreeView_Input";
            this.TreeView_Input.Size = new System.Drawing.Size(198, 301);
            this.TreeView_Input.TabIndex = 2;
            this.TreeView_Input.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.TreeView_Input_GiveFeedback);
            this.TreeView_Input.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeView_Input_DragEnter);
            this.TreeView_Input.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_Input_ItemDrag);

            // 
            // panel_Input
            // 
            this.panel_Input.Controls.Add(this.panel_InputContainer);
            this.panel_Input.Location = new System.Drawing.Point(15, 13);
            this.panel_Input.Name = "panel_Input";
            this.panel_Input.Size = new System.Drawing.Size(364, 322);
            this.panel_Input.TabIndex = 5;
            // 
            // panel_InputContainer
            // 
            this.panel_InputContainer.Controls.Add(this.panel1);
            this.panel_InputContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_InputContainer.Location = new System.Drawing.Point(0, 0);
            this.panel_InputContainer.Name = "panel_InputContainer";
            this.panel_InputContainer.Size = new System.Drawing.Size(364, 322);
            this.panel_InputContainer.TabIndex = 1;
            this.panel_InputContainer.Text = "containerControl1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cyrotoGroupBox_DataInput);
            this.panel1.Controls.Add(this.cyrotoSplitter1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(364, 322);
            this.panel1.TabIndex = 0;
            // 
            // cyrotoGroupBox_DataInput
            // 
            this.cyrotoGroupBox_DataInput.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_DataInput.CrossFormulars = "";
            this.cyrotoGroupBox_DataInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoGroupBox_DataInput.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_DataInput.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_DataInput.FrontIndex = -1;
            this.cyrotoGroupBox_DataInput.GlobleRelationXML = "";
            this.cyrotoGroupBox_DataInput.Location = new System.Drawing.Point(188, 0);
            this.cyrotoGroupBox_DataInput.MarkSet = null;
            this.cyrotoGroupBox_DataInput.Name = "cyrotoGroupBox_DataInput";
            this.cyrotoGroupBox_DataInput.Size = new System.Drawing.Size(176, 322);
            this.cyrotoGroupBox_DataInput.TabIndex = 2;
            this.cyrotoGroupBox_DataInput.TabStop = false;
            this.cyrotoGroupBox_DataInput.位置 = new System.Drawing.Point(188, 0);
            this.cyrotoGroupBox_DataInput.停靠方式 = System.Windows.Forms.DockStyle.Fill;

            sheetSet1.Sheets = new SheetSetTager[0];
            this.cyrotoGroupBox_DataInput.关联表单 = sheetSet1;
            this.cyrotoGroupBox_DataInput.大小 = new System.Drawing.Size(176, 322);
            this.cyrotoGroupBox_DataInput.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_DataInput.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoGroupBox_DataInput.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_DataInput.描述 = "";
            this.cyrotoGroupBox_DataInput.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_DataInput.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // cyrotoSplitter1
            // 
            this.cyrotoSplitter1.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoSplitter1.CrossFormulars = "";
            this.cyrotoSplitter1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoSplitter1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoSplitter1.FrontIndex = -1;
            this.cyrotoSplitter1.GlobleRelationXML = "";
            this.cyrotoSplitter1.Location = new System.Drawing.Point(185, 0);
            this.cyrotoSplitter1.MarkSet = null;
            this.cyrotoSplitter1.Name = "cyrotoSplitter1";
            this.cyrotoSplitter1.Size = new System.Drawing.Size(3, 322);
            this.cyrotoSplitter1.TabIndex = 3;
            this.cyrotoSplitter1.TabStop = false;
            this.cyrotoSplitter1.位置 = new System.Drawing.Point(185, 0);
            this.cyrotoSplitter1.停靠方式 = System.Windows.Forms.DockStyle.Left;

            sheetSet2.Sheets = new SheetSetTager[0];
            this.cyrotoSplitter1.关联表单 = sheetSet2;
            this.cyrotoSplitter1.大小 = new System.Drawing.Size(3, 322);
            this.cyrotoSplitter1.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoSplitter1.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoSplitter1.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoSplitter1.描述 = "";
            this.cyrotoSplitter1.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoSplitter1.自适应方式 = System.Windows.Forms.AnchorStyles.None;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.smartTabControl1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(185, 322);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // smartTabControl1
            // 
            this.smartTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.smartTabControl1.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
                this.TabPage_DesignertimeTree,
                this.TabPage_RuntimeTree});
            this.smartTabControl1.Location = new System.Drawing.Point(3, 17);
            this.smartTabControl1.Name = "smartTabControl1";
            this.smartTabControl1.SelectedItem = this.TabPage_DesignertimeTree;
            this.smartTabControl1.Size = new System.Drawing.Size(179, 302);
            this.smartTabControl1.TabIndex = 0;
            // 
            // TabPage_DesignertimeTree
            // 
            this.TabPage_DesignertimeTree.Controls.Add(this.cyrotoTreeView_DesignertimeTree);
            this.TabPage_DesignertimeTree.IsDrawn = true;
            this.TabPage_DesignertimeTree.Name = "TabPage_DesignertimeTree";
            this.TabPage_DesignertimeTree.Selected = true;
            this.TabPage_DesignertimeTree.TabIndex = 0;
            this.TabPage_DesignertimeTree.Title = "导航树";
            // 
            // cyrotoTreeView_DesignertimeTree
            // 
            this.cyrotoTreeView_DesignertimeTree.BackColor = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_DesignertimeTree.CrossFormulars = "";
            this.cyrotoTreeView_DesignertimeTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoTreeView_DesignertimeTree.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cyrotoTreeView_DesignertimeTree.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_DesignertimeTree.FrontIndex = -1;
            this.cyrotoTreeView_DesignertimeTree.GlobleRelationXML = "";
            this.cyrotoTreeView_DesignertimeTree.Location = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_DesignertimeTree.MarkSet = null;
            this.cyrotoTreeView_DesignertimeTree.Name = "cyrotoTreeView_DesignertimeTree";
            this.cyrotoTreeView_DesignertimeTree.Size = new System.Drawing.Size(177, 281);
            this.cyrotoTreeView_DesignertimeTree.TabIndex = 2;
            this.cyrotoTreeView_DesignertimeTree.位置 = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_DesignertimeTree.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet3.Sheets = new SheetSetTager[0];
            this.cyrotoTreeView_DesignertimeTree.关联表单 = sheetSet3;
            this.cyrotoTreeView_DesignertimeTree.大小 = new System.Drawing.Size(177, 281);
            this.cyrotoTreeView_DesignertimeTree.字体 = new System.Drawing.Font("Tahoma", 8.25F);
            this.cyrotoTreeView_DesignertimeTree.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoTreeView_DesignertimeTree.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_DesignertimeTree.描述 = "";
            this.cyrotoTreeView_DesignertimeTree.背景颜色 = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_DesignertimeTree.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // TabPage_RuntimeTree
            // 
            this.TabPage_RuntimeTree.Controls.Add(this.cyrotoTreeView_RimtimeTree);
            this.TabPage_RuntimeTree.IsDrawn = true;
            this.TabPage_RuntimeTree.Name = "TabPage_RuntimeTree";
            this.TabPage_RuntimeTree.TabIndex = 1;
            this.TabPage_RuntimeTree.Title = "动态树";
            // 
            // cyrotoTreeView_RimtimeTree
            // 
            this.cyrotoTreeView_RimtimeTree.BackColor = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_RimtimeTree.CrossFormulars = "";
            this.cyrotoTreeView_RimtimeTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoTreeView_RimtimeTree.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cyrotoTreeView_RimtimeTree.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_RimtimeTree.FrontIndex = -1;
            this.cyrotoTreeView_RimtimeTree.GlobleRelationXML = "";
            this.cyrotoTreeView_RimtimeTree.Location = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_RimtimeTree.MarkSet = null;
            this.cyrotoTreeView_RimtimeTree.Name = "cyrotoTreeView_RimtimeTree";
            this.cyrotoTreeView_RimtimeTree.Size = new System.Drawing.Size(177, 281);
            this.cyrotoTreeView_RimtimeTree.TabIndex = 3;
            this.cyrotoTreeView_RimtimeTree.位置 = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_RimtimeTree.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet4.Sheets = new SheetSetTager[0];
            this.cyrotoTreeView_RimtimeTree.关联表单 = sheetSet4;
            this.cyrotoTreeView_RimtimeTree.大小 = new System.Drawing.Size(177, 281);
            this.cyrotoTreeView_RimtimeTree.字体 = new System.Drawing.Font("Tahoma", 8.25F);
            this.cyrotoTreeView_RimtimeTree.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoTreeView_RimtimeTree.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_RimtimeTree.描述 = "";
            this.cyrotoTreeView_RimtimeTree.背景颜色 = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_RimtimeTree.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // ReportRuntime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "ReportRuntime";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.panel_List.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl_List)).EndInit();
            this.TabControl_List.ResumeLayout(false);
            this.TabPage_InputViews.ResumeLayout(false);
            this.panel_Input.ResumeLayout(false);
            this.panel_InputContainer.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).EndInit();
            this.smartTabControl1.ResumeLayout(false);
            this.TabPage_DesignertimeTree.ResumeLayout(false);
            this.TabPage_RuntimeTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Builds the screen: the layout, the report sheet inside the group box, the two docked
        /// panels and the tree event handlers. The Load handler is attached last because
        /// SetContextMenu needs Cell.Cell to exist.
        /// </summary>
        protected override void LoadUI()
        {
            InitializeComponent();
            // Cell is created and docked here rather than in InitializeComponent; every later
            // method depends on this assignment.
            cyrotoGroupBox_DataInput.Controls.Add(Cell = new Cyroto.Client.BizUI.CellControl() { Dock = DockStyle.Fill });
            // The report list docks on the right and the returned content is kept so that OpenBiz
            // can hide it later.
            RPTList = AddDockControl(panel_List, "视图", DockStyle.Right, Cyroto.Client.Resources.IcoResource.Tools);
            AddDockControl(panel_Input, "", DockStyle.Fill);

            //加载导航
            Cyroto.Client.BizUIS.BizUIS BizUIS = new Cyroto.Client.BizUIS.BizUIS();
            // Fills the report list from the tree named NORMRPT; nodes whose Selection flag is
            // @RPT open a report on double-click.
            BizUIS.LoadTrees(this.TreeView_Input, "NORMRPT");

            TreeView_Input.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeView_Input_NodeMouseDoubleClick);

            // The designer tree and the runtime tree share the same SheetsSetted and double-click
            // handlers, so both load through LoadNavigateTree and both output through
            // OpenRelationData.
            cyrotoTreeView_DesignertimeTree.SheetsSetted += new SheetSetted(cyrotoTreeView_DesignertimeTree_SheetsSetted);
            cyrotoTreeView_RimtimeTree.SheetsSetted += new SheetSetted(cyrotoTreeView_DesignertimeTree_SheetsSetted);

            cyrotoTreeView_DesignertimeTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick);
            cyrotoTreeView_RimtimeTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick);

            cyrotoTreeView_DesignertimeTree.HideSelection = false;
            // Only the designer tree allows label editing, and
            // cyrotoTreeView_DesignertimeTree_AfterLabelEdit accepts the edit only on its top
            // node.
            cyrotoTreeView_DesignertimeTree.LabelEdit = true;
            cyrotoTreeView_DesignertimeTree.AfterLabelEdit += new NodeLabelEditEventHandler(cyrotoTreeView_DesignertimeTree_AfterLabelEdit);

            // The context menu is attached on Load because it has to be set on the spread control
            // inside Cell.
            this.Load += new EventHandler(this.ReportRuntime_Load);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlValue(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal; for
            // example O'Neil becomes O''Neil. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 取得数值型条件值的SQL文本
        /// </summary>
        private static string SqlNumber(object value)
        {
            // Booleans are written as their .NET text, True or False, without quotes.
            if (value is bool)
            {
                return value.ToString();
            }

            decimal number;
            // Numbers are parsed in the current culture (thousands separators allowed) and
            // re-emitted in the invariant culture; for example, with a culture using "," for
            // thousands, "1,234.5" becomes 1234.5.
            if (decimal.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }

            // Anything that does not parse as a number falls back to a quoted, quote-doubled
            // string, so "abc" becomes 'abc'.
            return "'" + SqlValue(Convert.ToString(value, CultureInfo.CurrentCulture)) + "'";
        }

        /// <summary>
        /// 加载导航树或字典树
        /// </summary>
        private void LoadNavigateTree(SheetSetArgs e)
        {
            // Reloading a navigation tree marks the form as changed.
            Dirty = true;

            // The event source is cast to CyrotoTreeView; both navigation trees raise this event.
            CyrotoTreeView Tree = e.Control as CyrotoTreeView;

            // An empty sheet set only clears the tree.
            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                Tree.Nodes.Clear();
            }
            else
            {
                // Only the first sheet tag is used; its DicTree flag chooses between a named
                // navigation tree and a dictionary tree built from its DICCLASS.
                string TreeName = e.Value.Sheets[0].TreeName;
                bool DicTree = e.Value.Sheets[0].DicTree;

                if (!DicTree)
                {
                    Tree.Nodes.Clear();

                    Cyroto.Client.BizUIS.BizUIS TreeLoader = new Cyroto.Client.BizUIS.BizUIS();
                    TreeLoader.LoadTrees(Tree, TreeName);
                }
                else
                {
                    // Dictionary trees are loaded by NormUtility.LoadDictionary from the tag's
                    // DICCLASS code instead of by tree name.
                    string DicClass = e.Value.Sheets[0].DICCLASS;
                    NormUtility.LoadDictionary(Tree, DicClass);
                }
            }
        }

        /// <summary>
        /// 输出当前报表
        /// </summary>
        private void RefreshData()
        {
            // Output starts from the main table, the first root of TableRelationTree; an empty
            // tree means no bound columns and only a warning is shown.
            if (TableRelationTree.Nodes.Count > 0)
            {
                string TableName = TableRelationTree.Nodes[0].Name;

                // A main table that has no plain columns but where some table has condition
                // columns is a pure statistics report, so only the condition cells are computed.
                if (!_TableColumns.ContainsKey(TableName) && _TableConditonColumns.Count > 0)
                {
                    ComputeStatics();
                    return;
                }

                // GetRelationDic appends exactly three system columns to each table, so a count of
                // 3 means the main table has no user columns left after removing condition cells;
                // this report is also computed by ComputeStatics alone.
                if (_TableColumns.ContainsKey(TableName) && _TableColumns[TableName].Count == 3)
                {
                    ComputeStatics();
                    return;
                }
            }
            else
            {
                ClassBases.MessageBoxs.ShowWarningMessage("没有定义报表输出内容！");
                return;
            }

            // Hint text shown when no tree selection is available to drive the output.
            string Tips = "您可以使用以下办法输出报表：\r\n";
            Tips += "1. 请在表单上点击右键生成动态树输出数据\r\n";
            Tips += "2 . 请在表单上点击右键生成查询条件输出数据。";

            // The selected tab decides which tree's selected node is used; without a selected node
            // the user is only told to double-click a node.
            if (this.smartTabControl1.SelectedItem == TabPage_DesignertimeTree)
            {
                if (cyrotoTreeView_DesignertimeTree.SelectedNode != null)
                {
                    // Output is run as if the selected node had been double-clicked with the left
                    // button at the current mouse position.
                    OpenRelationData(new TreeNodeMouseClickEventArgs(cyrotoTreeView_DesignertimeTree.SelectedNode, MouseButtons.Left, 2, Control.MousePosition.X, Control.MousePosition.Y));
                }
                else
                {
                    ClassBases.MessageBoxs.ShowInfoMessage("请双击导航树节点输出报表。");
                }
            }
            else if (this.smartTabControl1.SelectedItem == TabPage_RuntimeTree)
            {
                if (cyrotoTreeView_RimtimeTree.SelectedNode != null)
                {
                    OpenRelationData(new TreeNodeMouseClickEventArgs(cyrotoTreeView_RimtimeTree.SelectedNode, MouseButtons.Left, 2, Control.MousePosition.X, Control.MousePosition.Y));
                }
                else if (cyrotoTreeView_RimtimeTree.Nodes.Count > 0)
                {
                    ClassBases.MessageBoxs.ShowInfoMessage("请双击动态树节点输出报表。");
                }
                else
                {
                    ClassBases.MessageBoxs.ShowInfoMessage(Tips);
                }
            }
            else
            {
                ClassBases.MessageBoxs.ShowInfoMessage(Tips);
            }
        }

        private void cyrotoTreeView_DesignertimeTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Only nodes that carry a Selection tag can be renamed.
            Selection Selection = e.Node.Tag as Selection;

            if (Selection == null)
            {
                return;
            }

            string TreeName = e.Node.TreeView.Name;

            // Renaming the top node stores the new text as the tree's DESCRIPTION; any other node
            // rejects the edit in the else branch.
            if (Selection.TypeFlag == "@TOPNODE")
            {
                // A null label means the edit finished without a change, so nothing is saved.
                if (e.Label == null)
                {
                    return;
                }
                try
                {
                    // The SYS_TREES row is looked up by the TreeView control's Name, so the tree
                    // control's name has to equal the stored TREENAME.
                    string Sql = "select ID,TREENAME,DESCRIPTION FROM SYS_TREES WHERE TREENAME = '" + SqlValue(TreeName) + "'";

                    System.Data.DataSet DataSet = DACClient.GetDataSet(Sql);

                    if (DataSet.Tables[0].Rows.Count > 0)
                    {
                        // Only the first matching row is updated and written back through
                        // DACClient.Update.
                        DataSet.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;
                        DACClient.Update(DataSet);

                        //保存到缓存中去
                        DataTable SysTrees = ContextCache.Cache.TableDictionary.Tables[17];
                        // The cached table at index 17 of the TableDictionary is updated too, so
                        // the new description shows without reloading the cache; TreeName is put
                        // into this filter without quote doubling.
                        DataRow[] SysTreeRows = SysTrees.Select("TREENAME = '" + TreeName + "'");

                        if (SysTreeRows.Length > 0)
                        {
                            SysTreeRows[0]["DESCRIPTION"] = e.Label;
                        }
                    }
                }
                catch
                {
                    ClassBases.MessageBoxs.ShowWarningMessage("保存更改不成功！");
                }
            }
            else
            {
                // Any node other than the top node keeps its old text.
                e.CancelEdit = true;
            }
        }

        private void ReportRuntime_Load(object sender, EventArgs e)
        {
            // Attaches the report context menu to the spread inside Cell; this needs Cell, which
            // LoadUI creates.
            this.SetContextMenu(Cell.Cell);
        }


        protected override void LoadContextMenu()
        {
            // The context menu starts as a copy of the toolbar items; SetContextMenu adds the
            // report-specific items later.
            this.CopyToolItemToContextMenu();
        }

        protected override void LoadTool()
        {
            // Each button's Tag is one of the @ flags that InvokeMessage handles and LoadActions
            // registers.
            ToolStripButton ToolItem = null;

            ToolItem = new ToolStripButton();
            ToolItem.Text = "输出";
            ToolItem.ToolTipText = "输出当前报表";
            ToolItem.Image = Cyroto.Client.Resources.IcoResource.refresh;
            // "@REFRESH" runs RefreshData, which outputs the report.
            ToolItem.Tag = "@REFRESH";
            ToolStrip_Main.Items.Add(ToolItem);


            ToolItem = new ToolStripButton();
            ToolItem.Text = "保存";
            ToolItem.ToolTipText = "保存报表数据";
            ToolItem.Image = Cyroto.Client.Resources.IcoResource.save;
            ToolItem.Tag = "@SAVE";
            ToolStrip_Main.Items.Add(ToolItem);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            ToolItem = new ToolStripButton();
            ToolItem.Text = "发起";
            ToolItem.ToolTipText = "发起";
            ToolItem.Image = Cyroto.Client.Resources.IcoResource.Add;

            ToolItem.ImageTransparentColor = System.Drawing.Color.White;
            ToolItem.Tag = "@CREATE";

            ToolStrip_Main.Items.Add(ToolItem);
            // The five workflow buttons are added in every case but hidden unless the login info's
            // HAVEFLOW flag is "1".
            if (ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1")
            {
                ToolItem.Visible = false;
            }

            ToolItem = new ToolStripButton();
            ToolItem.Text = "审批";
            ToolItem.ToolTipText = "审批";
            ToolItem.Image = Cyroto.Client.Resources.IcoResource.card;


            ToolItem.ImageTransparentColor = System.Drawing.Color.White;
            ToolItem.Tag = "@PASS";
            ToolStrip_Main.Items.Add(ToolItem);
            if (ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1")
            {
                ToolItem.Visible = false;
            }

            ToolItem = new ToolStripButton();
            ToolItem.Text = "报送";
            ToolItem.ToolTipText = "向上级报送";
            ToolItem.Image = Cyroto.Client.Resources.IcoResource.man;


            ToolItem.ImageTransparentColor = System.Drawing.Color.White;
            ToolItem.Tag = "@SENDBOSS";
            ToolStrip_Main.Items.Add(ToolItem);
            if (ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1")
            {
                ToolItem.Visible = false;
            }

            ToolItem = new ToolStripButton();
            ToolItem.Text = "撤回";
            ToolItem.ToolTipText = "撤销报送";
            ToolItem.Image = Cyroto.Client.Resources.IcoResource.Undo;


            ToolItem.ImageTransparentColor = System.Drawing.Color.White;
            ToolItem.Tag = "@CANCELSEND";
            ToolStrip_Main.Items.Add(ToolItem);
            if (ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1")
            {
                ToolItem.Visible = false;
            }

            ToolItem = new ToolStripButton();
            ToolItem.Text = "结束";
            ToolItem.ToolTipText = "结束审核";
            ToolItem.Image = Cyroto.Client.Resources.IcoResource.exit;


            ToolItem.ImageTransparentColor = System.Drawing.Color.White;
            ToolItem.Tag = "@FINISH";
            ToolStrip_Main.Items.Add(ToolItem);
            if (ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1")
            {
                ToolItem.Visible = false;
            }
        }



        /// <summary>
        /// Double-clicking a node in either navigation tree outputs the report for that node.
        /// </summary>
        private void cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            OpenRelationData(e);
        }

        /// <summary>
        /// Both trees reload their nodes through LoadNavigateTree when their sheet set is assigned.
        /// </summary>
        private void cyrotoTreeView_DesignertimeTree_SheetsSetted(object sender, SheetSetArgs e)
        {
            LoadNavigateTree(e);
        }


        private void TreeView_Input_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Selection Selection = e.Node.Tag as Selection;
            // Only nodes flagged @RPT open a report, using the node's Selection.ID as the
            // SYS_NORM_RPT ID.
            if (Selection.TypeFlag == "@RPT")
            {
                string ID = Selection.ID;
                this.Open(ID);
            }
        }

        /// <summary>
        /// 执行消息
        /// </summary>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            // The before-event gives other code a chance to handle the message; setting Handled
            // skips all actions and also the after-event.
            ExcuteActionArgs Args = new ExcuteActionArgs();
            Args.CurrentGuid = base.GUID;
            Args.Sender = this;
            Args.TypeFalg = Message.TypeFlag;
            this.OnBeforeExcute(this, Args);

            if (Args.Handled)
            {
                return null;
            }

            // "@OPEN" first sets the workflow toolbar from the optional PXML parameter and then
            // loads the report or saved data through OpenBiz.
            if (Message.TypeFlag == "@OPEN")
            {
                if (Message.Parameters != null && Message.Parameters.ContainsKey("PXML"))
                {
                    string PXML = Message.Parameters["PXML"].ToString();
                    // PXML is an XML string; only the first element with each of these names is
                    // read.
                    string PassButtonVisible = XmlCoder.GetFistNodeInnerText(PXML, "PASSBUTTONVISIBLE");
                    string InstanceId = XmlCoder.GetFistNodeInnerText(PXML, "INSTANCEID");
                    string WorkflowName = XmlCoder.GetFistNodeInnerText(PXML, "NAME");
                    string FinishFlag = XmlCoder.GetFistNodeInnerText(PXML, "FINISH");

                    // FINISH "1" and PASSBUTTONVISIBLE "1" are the only values treated as true;
                    // anything else, including a missing element, counts as false.
                    bool Finished = FinishFlag == "1";
                    bool PassVisible = PassButtonVisible == "1";

                    // IsCheck follows the pass-button flag from the message.
                    IsCheck = PassVisible;

                    // The Finished value is passed to SetToolItemEnable for each workflow button,
                    // and for @PASS the pass-button flag is passed as the extra argument.
                    this.SetToolItemEnable("@CREATE", Finished);
                    this.SetToolItemEnable("@SENDBOSS", Finished);
                    this.SetToolItemEnable("@CANCELSEND", Finished);
                    this.SetToolItemEnable("@FINISH", Finished);
                    this.SetToolItemEnable("@PASS", Finished, PassVisible);

                    // The workflow instance from the message becomes the current instance before
                    // ResetWorkflowInfo is called.
                    base.InstanceID = InstanceId;
                    ResetWorkflowInfo(false, WorkflowName);
                }
                else
                {
                    // Without PXML the form is not tied to a workflow instance, so the instance ID
                    // is cleared and the workflow info reset.
                    this.SetToolItemEnable("@CREATE", true);
                    this.SetToolItemEnable("@SENDBOSS", true);
                    this.SetToolItemEnable("@CANCELSEND", true);
                    this.SetToolItemEnable("@FINISH", true);
                    this.SetToolItemEnable("@PASS", true, false);

                    base.InstanceID = string.Empty;
                    ResetWorkflowInfo(true, string.Empty);
                }

                // Runs after the workflow state is set, for both branches.
                OpenBiz(Message);
            }

            // Each flag is tested on its own, but a message carries one TypeFlag, so at most one
            // action below runs.
            if (Message.TypeFlag == "@REFRESH")
            {
                RefreshData();
            }

            if (Message.TypeFlag == "@ADDTREE")
            {
                AddNormREFTree();
            }

            if (Message.TypeFlag == "@ADDFILTER")
            {
                AddFilter();
            }

            if (Message.TypeFlag == "@ADDSUBFILTER")
            {
                AddSubFilter();
            }

            if (Message.TypeFlag == "@ADDCHART")
            {
                AddChart();
            }

            if (Message.TypeFlag == "@DELCHART")
            {
                DelChart();
            }

            if (Message.TypeFlag == "@SAVE")
            {
                SaveRPT();
            }

            if (Message.TypeFlag == "@PASS")
            {
                Pass();
            }

            if (Message.TypeFlag == "@SENDBOSS")
            {
                SendBoss();
            }

            if (Message.TypeFlag == "@CANCELSEND")
            {
                CancelSend();
            }

            if (Message.TypeFlag == "@CREATE")
            {
                Create();
            }

            if (Message.TypeFlag == "@FINISH")
            {
                Finish();
            }

            // A fresh args object is sent to the after-event even when no branch matched the flag.
            Args = new ExcuteActionArgs();
            Args.CurrentGuid = base.GUID;
            Args.Sender = this;
            Args.TypeFalg = Message.TypeFlag;
            this.OnAfterExcute(this, Args);

            return null;
        }

        protected override void LoadActions()
        {
            // Registers the @ flags this form accepts and their display names; they are the same
            // flags InvokeMessage dispatches.
            this.PublicActions.Clear();

            // 打开数据
            this.PublicActions.Add("@OPEN", "打开");

            // 刷新当前数据
            this.PublicActions.Add("@REFRESH", "刷新");

            this.PublicActions.Add("@ADDTREE", "添加动态树");
            this.PublicActions.Add("@ADDFILTER", "添加筛选框");
            this.PublicActions.Add("@ADDSUBFILTER", "添加子表筛选条件");
            this.PublicActions.Add("@ADDCHART", "添加图表");
            this.PublicActions.Add("@DELCHART", "删除图表");

            this.PublicActions.Add("@SAVE", "保存");

            this.PublicActions.Add("@PASS", "审核");
            this.PublicActions.Add("@SENDBOSS", "发送");
            this.PublicActions.Add("@CANCELSEND", "撤回");
            this.PublicActions.Add("@CREATE", "发起流程");
            this.PublicActions.Add("@FINISH", "结束流程");
        }

        /// <summary>
        /// 打开报表
        /// </summary>
        public override void Open(string ID)
        {
            // Opens only when the report row exists and its FILECONTENT binary is present;
            // otherwise the call returns silently.
            string Sql = "select ID from SYS_NORM_RPT where id = '" + SqlValue(ID) + "'";
            object o = DACClient.ExcuteScalar(Sql);
            if (o == null)
            {
                return;
            }

            // The binary file check guards LoadInputView, which would otherwise warn that the
            // report does not exist.
            if (!Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("SYS_NORM_RPT", "FILECONTENT", ID))
            {
                return;
            }

            // Dirty is cleared before and after loading because loading the trees raises events
            // that set Dirty to true.
            Dirty = false;

            LoadInputView(ID);
            Dirty = false;
        }

        public override void Save()
        {
        }

        /// <summary>
        /// The form can always close, with no unsaved-data prompt.
        /// </summary>
        public override bool VerifyClosing()
        {
            return true;
        }

        /// <summary>
        /// Every message is accepted without an authority check.
        /// </summary>
        public override bool AuthMessage(CyrotoMessage Message)
        {
            return true;
        }

        private void TreeView_Input_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only a left-button drag starts a Move drag of the tree node.
            if (e.Button == MouseButtons.Left)
            {
                this.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void TreeView_Input_DragEnter(object sender, DragEventArgs e)
        {
            // Any drop target entered is offered a Move effect and the hand cursor.
            e.Effect = DragDropEffects.Move;
            Cursor.Current = Cursors.Hand;
        }

        private void TreeView_Input_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            Cursor.Current = Cursors.Hand;
        }

        private void OpenBiz(CyrotoMessage Message)
        {
            // Without parameters the message ID is a report ID or a solution-content ID; with a
            // PXML parameter it names previously saved output instead.
            if (Message.Parameters == null || Message.Parameters.Count == 0)
            {
                // The ID is first tried directly as a SYS_NORM_RPT ID.
                string ID = Message.ID;

                string Sql = "select ID from SYS_NORM_RPT where id = '" + SqlValue(ID) + "'";
                object o = DACClient.ExcuteScalar(Sql);
                if (o != null)
                {
                    this.Open(ID);
                    DockManager.HideContent(RPTList);
                }
                else
                {
                    // Otherwise the ID is looked up in SYS_SOLCONTENT and that row's NAME is used
                    // as the report ID.
                    Sql = "select NAME from SYS_SOLCONTENT where id = '" + SqlValue(ID) + "'";
                    o = DACClient.ExcuteScalar(Sql);

                    if (o != null)
                    {
                        string vName = o.ToString();

                        if (!string.IsNullOrEmpty(vName))
                        {
                            // The NAME must itself be an existing SYS_NORM_RPT ID before the
                            // report is opened.
                            Sql = "select ID from SYS_NORM_RPT where id = '" + SqlValue(vName) + "'";
                            o = DACClient.ExcuteScalar(Sql);
                            if (o != null)
                            {
                                this.Open(vName);

                                DockManager.HideContent(RPTList);
                            }
                        }
                    }
                }

            }
            else
            {
                // Parameters without PXML are ignored.
                if (!Message.Parameters.ContainsKey("PXML"))
                {
                    return;
                }

                // The report list is hidden before the saved output is loaded.
                DockManager.HideContent(RPTList);

                //1。打开业务数据
                string PXML = Message.Parameters["PXML"].ToString();

                // BIZVIEWID names the template and BIZDATAID the snapshot that the BIZDATAID
                // getter stored in SYS_RPT.
                string BizViewId = XmlCoder.GetFistNodeInnerText(PXML, "BIZVIEWID");
                string BizDataId = XmlCoder.GetFistNodeInnerText(PXML, "BIZDATAID");

                ViewID = BizViewId;
                _BIZDATAID = BizDataId;

                if (!string.IsNullOrEmpty(_BIZDATAID))
                {
                    // The snapshot bytes replace the sheet directly; LoadInputView is not called,
                    // so the relation dictionaries are not rebuilt here.
                    byte[] Bytes = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_RPT", "ID", _BIZDATAID, "EXPRESSION", 10240);
                    Cell.CellData = Bytes;

                    // Marks the restored sheet as computed so that SaveRPT will accept it.
                    HaveCompute = true;
                }
            }
        }

        protected void LoadInputView(string ID)
        {
            // Asking for the report already open does nothing, so its current output is kept.
            if (ID == ViewID)
            {
                return;
            }

            bool bResult = Cyroto.Client.BizUIS.Classes.DataUtility.HaveBinaryFile("SYS_NORM_RPT", "FILECONTENT", ID);

            if (bResult)
            {
                // Loads the template image and records its ID as ViewID; the binders reload these
                // same bytes later whenever they need a clean template.
                byte[] Bytes = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_NORM_RPT", "ID", ID, "FILECONTENT", 10240);
                Cell.CellData = Bytes;
                ViewID = ID;

                // A template that references no tables is rejected; ViewID has already been set at
                // this point.
                string[] Tables = NormUtility.GetRPTTables(this.Cell.CellActiveSheet);
                if (Tables.Length == 0)
                {
                    ClassBases.MessageBoxs.ShowWarningMessage("表单有错误，无法设置");

                    return;
                }

                // The layout type decides which binding path runs; NONE is rejected.
                HereViewType = NormUtility.GetRPTViewType(this.Cell.CellActiveSheet);

                if (HereViewType == RPTTYPE.NONE)
                {
                    ClassBases.MessageBoxs.ShowWarningMessage("表单有错误，无法设置");

                    return;
                }


                //设置动态树
                SetOtherActions();


                //导航树条件
                string TreeName = NormUtility.GetRPTTreeName(this.Cell.CellActiveSheet);
                // A template that names a navigation tree shows the designer-tree tab and loads
                // that tree; otherwise only the runtime tab remains.
                if (!string.IsNullOrEmpty(TreeName))
                {
                    try
                    {
                        // When the designer tab was removed for an earlier report, only one tab is
                        // left, so the designer tab is put back at the front and selected.
                        if (this.smartTabControl1.Items.Count == 1)
                        {
                            this.smartTabControl1.Items.Insert(0, TabPage_DesignertimeTree);

                            this.smartTabControl1.SelectedItem = TabPage_DesignertimeTree;
                        }
                    }
                    catch
                    {
                    }


                    // Assigning a one-entry sheet set with the tree name hands loading over to the
                    // tree's SheetsSetted handling.
                    SheetSetTager Tager = new SheetSetTager();
                    Tager.TreeName = TreeName;

                    SheetSet SheetSet = new SheetSet()
                    {
                        Sheets = new SheetSetTager[] { Tager }
                    };

                    // The designer tree receives the sheet set that holds only the template's tree
                    // name.
                    cyrotoTreeView_DesignertimeTree.关联表单 = SheetSet;
                }
                else
                {
                    try
                    {
                        // Without a tree name the designer tab is removed and the runtime tab
                        // selected; errors while changing the tabs are ignored.
                        if (this.smartTabControl1.Items.Contains(TabPage_DesignertimeTree))
                        {
                            this.smartTabControl1.Items.Remove(TabPage_DesignertimeTree);
                        }
                        this.smartTabControl1.SelectedItem = TabPage_RuntimeTree;
                    }
                    catch
                    {
                    }

                    // Old designer-tree nodes are cleared so that they cannot drive output for
                    // this template.
                    cyrotoTreeView_DesignertimeTree.Nodes.Clear();
                }

                // A freshly loaded template has no output yet, so saving stays blocked until a
                // bind runs.
                HaveCompute = false;
            }
            else
            {
                ClassBases.MessageBoxs.ShowWarningMessage("报表不存在，无法打开。");
            }
        }

        /// <summary>
        /// 重置输出状态并取得关系
        /// </summary>
        protected virtual void SetOtherActions()
        {
            // Resets the LIST markers to -1 so that RefreshListRelationDic rescans the new
            // template.
            HaveOutData = false;
            pageEnd = -1;
            content = -1;
            contentCount = -1;

            // Rebuilds every relation dictionary from the active sheet.
            GetRelationDic();

            if (HereViewType == RPTTYPE.CELL)
            {
                // CELL templates get their cell types set from the bound columns right away; LIST
                // templates get them in BindListDataRows.
                NormUtility.LoadRPTCellType(this.Cell.CellActiveSheet, _TableColumns);
            }
        }

        /// <summary>
        /// 清空关系字典
        /// </summary>
        public virtual void ClearRelationDictionary()
        {
            // Empties every relation collection and also both navigation trees, so a rebuild
            // starts with no tree nodes.
            _AllTables.Clear();
            _AllTableRelationTree.Nodes.Clear();
            _TableRelationTree.Nodes.Clear();
            _TableColumns.Clear();
            _TableSelectItems.Clear();
            _SystemColumns.Clear();
            _DefaultConditions.Clear();
            // Clearing the tree controls here means that a later tree load must refill them.
            cyrotoTreeView_DesignertimeTree.Nodes.Clear();
            cyrotoTreeView_RimtimeTree.Nodes.Clear();
            _TableConditonColumns.Clear();
            _TitleConditonTableColumns.Clear();
            _TitleTableColumns.Clear();
            _TitleTableSelectItems.Clear();
            _GlobalFields.Clear();
        }

        /// <summary>
        /// 取得报表中表单、字段和条件的关系
        /// </summary>
        protected virtual void GetRelationDic()
        {
            // Builds all relation state for the active sheet. Order matters: the column dictionary
            // feeds the relation tree, which defines the main table, and then the condition split
            // and select lists are built per table.
            ClearRelationDictionary();

            SheetView Sheet = this.Cell.Cell.ActiveSheet;

            // Empty names are dropped from _AllTables but still passed on to
            // CreateRelationTreeByRelation.
            string[] Tables = NormUtility.GetRPTTables(Sheet);
            for (int i = 0; i < Tables.Length; i++)
            {
                if (!string.IsNullOrEmpty(Tables[i]))
                {
                    _AllTables.Add(Tables[i]);
                }
            }

            // Relation tree over every referenced table, bound columns or not.
            NormUtility.CreateRelationTreeByRelation(_AllTableRelationTree, Tables);

            // Every column tag is grouped by its table part.
            List<IRPTTager> ColTagers = NormUtility.GetRPTColTagers(Sheet);
            for (int i = 0; i < ColTagers.Count; i++)
            {
                IRPTTager Tager = ColTagers[i];
                // Content is expected to have the form Table.Column, possibly wrapped in a
                // function; Items[1] must exist or the indexer throws.
                string[] Items = Cyroto.Common.Split.Spliter.SplitString(Tager.Content, ".");
                string TableName = Items[0];
                string Name = Items[1];

                // A function wrapper such as SUM(T.AMOUNT) leaves "SUM(T" in the table part;
                // everything after the opening bracket is kept, which gives "T".
                int indexOfBracketLeft = TableName.IndexOf("(");
                if (indexOfBracketLeft != -1)
                {
                    TableName = TableName.Substring(indexOfBracketLeft + 1, TableName.Length - indexOfBracketLeft - 1);
                }

                // A tag already listed for the table is not added twice.
                if (_TableColumns.ContainsKey(TableName))
                {
                    List<IRPTTager> Tagers = _TableColumns[TableName];
                    if (!Tagers.Contains(Tager))
                    {
                        Tagers.Add(Tager);
                    }
                }
                else
                {
                    _TableColumns.Add(TableName, new List<IRPTTager>() { Tager });
                }
            }

            // The relation tree is built only from tables that have bound columns.
            string[] TableNames = new string[_TableColumns.Keys.Count];
            _TableColumns.Keys.CopyTo(TableNames, 0);

            // The first root of this tree is used as the main table by output, filters and the
            // context menu.
            NormUtility.CreateRelationTreeByRelation(_TableRelationTree, TableNames);

            // Several roots mean some bound tables have no relation path; the user may view the
            // forest, but loading goes on.
            if (_TableRelationTree.Nodes.Count > 1)
            {
                DialogResult Result = ClassBases.MessageBoxs.ShowAskMessage("报表中存在没有直接关系的表单，不能正确地输出报表。现在您要查看表单关系吗？");
                if (Result == DialogResult.Yes)
                {
                    ClassBases.MessageBoxs.ShowControl(NormUtility.ColneTree(_TableRelationTree));
                }
            }

            for (int i = 0; i < TableNames.Length; i++)
            {
                string TableName = TableNames[i];
                List<IRPTTager> Tagers = _TableColumns[TableName];
                List<IRPTTager> ConditonTagers = new List<IRPTTager>();

                // Walks backwards so that removing a tag does not skip the tag that follows it.
                for (int k = Tagers.Count - 1; k >= 0; k--)
                {
                    IRPTTager Tager = Tagers[k];
                    string Conditon = NormUtility.GetRPTConditon(Sheet, Tager.X, Tager.Y);
                    if (!string.IsNullOrEmpty(Conditon))
                    {
                        ConditonTagers.Add(Tager);
                        Tagers.Remove(Tager);
                    }
                }

                // Condition tags leave the plain column list and are filled later by
                // NormUtility.BindConditionCell.
                _TableColumns[TableName] = Tagers;
                _TableConditonColumns[TableName] = ConditonTagers;

                // These three system columns are always selected so that each row has the ID and
                // code that the sub-row binders use to find child rows.
                foreach (string SysColumn in new string[] { ".ID", ".SYSTEM_DEFAULT_NORM_CODE", ".SCPT" })
                {
                    IRPTTager SysTager = new RPTTager();
                    SysTager.TypeFlag = "@COLUMN";
                    SysTager.Content = TableName + SysColumn;
                    Tagers.Add(SysTager);
                }

                // Duplicate contents are dropped, keeping first-seen order, before the select list
                // is built.
                List<string> Contents = new List<string>();
                for (int k = 0; k < Tagers.Count; k++)
                {
                    if (!Contents.Contains(Tagers[k].Content))
                    {
                        Contents.Add(Tagers[k].Content);
                    }
                }

                string SelectItems = "";
                for (int k = 0; k < Contents.Count; k++)
                {
                    SelectItems = SelectItems + Contents[k] + ",";
                }
                // Joins with commas and trims the trailing one; for table T with a NAME column
                // this gives "T.NAME,T.ID,T.SYSTEM_DEFAULT_NORM_CODE,T.SCPT".
                SelectItems = SelectItems.Trim().TrimEnd(",".ToCharArray());

                _TableSelectItems[TableName] = SelectItems;
            }

            // System tags are read again from the sheet and replace the previous list.
            _SystemColumns = NormUtility.GetRPTSysTagers(Sheet);

            //默认的过滤设置
            for (int i = 0; i < TableNames.Length; i++)
            {
                string TableName = TableNames[i];
                // Candidate default filters are the rows of the cached table at index 14 whose
                // TBLNAME matches and whose SCSV is 1; TableName is placed in the filter
                // expression as is.
                DataRow[] Rows = ContextCache.Cache.TableDictionary.Tables[14].Select("TBLNAME = '" + TableName + "' AND SCSV = 1 ");

                for (int k = 0; k < Rows.Length; k++)
                {
                    string ID = Rows[k]["ID"].ToString();

                    // Once a table has a default condition, later rows for it are skipped, so the
                    // first usable row wins.
                    if (_DefaultConditions.ContainsKey(TableName))
                    {
                        continue;
                    }

                    // Rows without a stored EXPRESSION text file are skipped.
                    if (!DataUtility.HaveTxtFile(TableName, "EXPRESSION", ID))
                    {
                        continue;
                    }

                    string Expression = DataUtility.GetTxtDatas(TableName, "ID", ID, "EXPRESSION", 10240);
                    if (!string.IsNullOrEmpty(Expression))
                    {
                        _DefaultConditions.Add(TableName, Expression);
                    }
                }
            }

            // Global field tags are read again from the sheet.
            _GlobalFields = NormUtility.GetRPTGlobalFieldTagers(Sheet);

            // LIST templates then rebuild the column dictionaries with the content/title split,
            // replacing much of what was built above.
            if (HereViewType == RPTTYPE.LIST)
            {
                RefreshListRelationDic();
            }
        }

        private bool HaveMethd(List<IRPTTager> seleCols)
        {
            // Returns true as soon as any tag content contains "(", the marker of a
            // function-wrapped column.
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
        /// 重新取得表单字段
        /// </summary>
        protected virtual void RefreshRelationDic()
        {
            // Lighter rebuild used after CELL rows are inserted: it only re-reads column
            // positions, so condition cells stay in _TableColumns and no system columns are
            // appended here.
            _TableColumns.Clear();
            _SystemColumns.Clear();

            SheetView Sheet = this.Cell.CellActiveSheet;

            // Tag positions are read again because an inserted row moves every tag below it.
            List<IRPTTager> ColTagers = NormUtility.GetRPTColTagers(Sheet);
            for (int i = 0; i < ColTagers.Count; i++)
            {
                IRPTTager Tager = ColTagers[i];
                string[] Items = Cyroto.Common.Split.Spliter.SplitString(Tager.Content, ".");
                string TableName = Items[0];
                string Name = Items[1];

                int indexOfBracketLeft = TableName.IndexOf("(");
                if (indexOfBracketLeft != -1)
                {
                    TableName = TableName.Substring(indexOfBracketLeft + 1, TableName.Length - indexOfBracketLeft - 1);
                }

                if (_TableColumns.ContainsKey(TableName))
                {
                    List<IRPTTager> Tagers = _TableColumns[TableName];
                    if (!Tagers.Contains(Tager))
                    {
                        Tagers.Add(Tager);
                    }
                }
                else
                {
                    _TableColumns.Add(TableName, new List<IRPTTager>() { Tager });
                }
            }

            // System and global tags are read again for the same reason.
            _SystemColumns = NormUtility.GetRPTSysTagers(Sheet);
            _GlobalFields = NormUtility.GetRPTGlobalFieldTagers(Sheet);
        }

        /// <summary>
        /// 重新取得列表报表的内容区和标题区字段
        /// </summary>
        protected virtual void RefreshListRelationDic()
        {
            // Rebuilds every dictionary that depends on tag positions, splitting each table's tags
            // into the content area (between CONTENT and PAGEEND) and the title area (everywhere
            // else).
            _TableColumns.Clear();
            _TableSelectItems.Clear();
            _TitleTableColumns.Clear();
            _TitleTableSelectItems.Clear();
            _TableConditonColumns.Clear();
            _TitleConditonTableColumns.Clear();
            _TableRelationTree.Nodes.Clear();

            SheetView Sheet = this.Cell.CellActiveSheet;

            string ContentFlag = "CONTENT";
            string PageEndFlag = "PAGEEND";

            // The markers are scanned only while one of them is -1; during one output run the
            // binders keep them current by adding contentCount or 1 after each insert, so the scan
            // is skipped.
            if (content == -1 || pageEnd == -1)
            {
                content = -1;
                pageEnd = -1;

                // content is the first row tagged CONTENT, scanning from the top.
                for (int i = 0; i < Sheet.Rows.Count; i++)
                {
                    if (Sheet.Rows[i].Tag != null && Sheet.Rows[i].Tag.ToString() == ContentFlag)
                    {
                        content = i;
                        break;
                    }
                }

                // pageEnd is the last row tagged PAGEEND, scanning from the bottom.
                for (int i = Sheet.Rows.Count - 1; i >= 0; i--)
                {
                    if (Sheet.Rows[i].Tag != null && Sheet.Rows[i].Tag.ToString() == PageEndFlag)
                    {
                        pageEnd = i;
                        break;
                    }
                }

                // For CONTENT at row 5 and PAGEEND at row 9, contentCount is 9 - 5 - 1 = 3,
                // meaning rows 6 to 8 form one record block. When either tag is missing its marker
                // stays -1 and the result has no block meaning.
                contentCount = pageEnd - content - 1;
            }

            List<IRPTTager> ColTagers = NormUtility.GetRPTColTagers(Sheet);
            for (int i = 0; i < ColTagers.Count; i++)
            {
                IRPTTager Tager = ColTagers[i];
                string[] Items = Cyroto.Common.Split.Spliter.SplitString(Tager.Content, ".");
                string TableName = Items[0];
                string Name = Items[1];

                int indexOfBracketLeft = TableName.IndexOf("(");
                if (indexOfBracketLeft != -1)
                {
                    TableName = TableName.Substring(indexOfBracketLeft + 1, TableName.Length - indexOfBracketLeft - 1);
                }

                // The test is strict, so tags on the CONTENT or PAGEEND marker rows go to the
                // title dictionaries.
                Dictionary<string, List<IRPTTager>> Columns = (Tager.X > content && Tager.X < pageEnd) ? _TableColumns : _TitleTableColumns;

                if (Columns.ContainsKey(TableName))
                {
                    List<IRPTTager> Tagers = Columns[TableName];
                    if (!Tagers.Contains(Tager))
                    {
                        Tagers.Add(Tager);
                    }
                }
                else
                {
                    Columns.Add(TableName, new List<IRPTTager>() { Tager });
                }
            }

            string[] TableNames = new string[_TableColumns.Keys.Count];
            _TableColumns.Keys.CopyTo(TableNames, 0);

            // Only content-area tables form the relation tree, so the main table and the child
            // tables come from the content rows alone.
            NormUtility.CreateRelationTreeByRelation(_TableRelationTree, TableNames);

            // A LIST whose content rows use tables without a relation path only triggers a
            // question dialog here.
            if (_TableRelationTree.Nodes.Count > 1)
            {
                DialogResult Result = ClassBases.MessageBoxs.ShowAskMessage("报表【内容】区中存在没有直接关系的表单，不能正确地输出报表，所以不允许保存。【内容】区是是输出数据内容的区域，不允许出现没有关系的多个表。现在您要查看【内容】区的表单关系吗？");
                if (Result == DialogResult.Yes)
                {
                    ClassBases.MessageBoxs.ShowControl(NormUtility.ColneTree(_TableRelationTree));
                }
            }

            //内容区
            for (int i = 0; i < TableNames.Length; i++)
            {
                string TableName = TableNames[i];
                List<IRPTTager> Tagers = _TableColumns[TableName];
                List<IRPTTager> ConditonTagers = new List<IRPTTager>();

                // Same backward split as in GetRelationDic: condition tags move out of the plain
                // list.
                for (int k = Tagers.Count - 1; k >= 0; k--)
                {
                    IRPTTager Tager = Tagers[k];
                    string Conditon = NormUtility.GetRPTConditon(Sheet, Tager.X, Tager.Y);
                    if (!string.IsNullOrEmpty(Conditon))
                    {
                        ConditonTagers.Add(Tager);
                        Tagers.Remove(Tager);
                    }
                }

                _TableColumns[TableName] = Tagers;
                _TableConditonColumns[TableName] = ConditonTagers;

                // The three system columns keep the ID and code available to BindListSubDataRow.
                foreach (string SysColumn in new string[] { ".ID", ".SYSTEM_DEFAULT_NORM_CODE", ".SCPT" })
                {
                    IRPTTager SysTager = new RPTTager();
                    SysTager.TypeFlag = "@COLUMN";
                    SysTager.Content = TableName + SysColumn;
                    Tagers.Add(SysTager);
                }

                List<string> Contents = new List<string>();
                for (int k = 0; k < Tagers.Count; k++)
                {
                    if (!Contents.Contains(Tagers[k].Content))
                    {
                        Contents.Add(Tagers[k].Content);
                    }
                }

                string SelectItems = "";
                for (int k = 0; k < Contents.Count; k++)
                {
                    SelectItems = SelectItems + Contents[k] + ",";
                }
                SelectItems = SelectItems.Trim().TrimEnd(",".ToCharArray());

                _TableSelectItems[TableName] = SelectItems;
            }

            //标题区
            TableNames = new string[_TitleTableColumns.Keys.Count];
            // The title area gets the same condition split and system columns; its select list
            // goes to _TitleTableSelectItems for the Out* queries.
            _TitleTableColumns.Keys.CopyTo(TableNames, 0);

            for (int i = 0; i < TableNames.Length; i++)
            {
                string TableName = TableNames[i];
                List<IRPTTager> Tagers = _TitleTableColumns[TableName];
                List<IRPTTager> ConditonTagers = new List<IRPTTager>();

                for (int k = Tagers.Count - 1; k >= 0; k--)
                {
                    IRPTTager Tager = Tagers[k];
                    string Conditon = NormUtility.GetRPTConditon(Sheet, Tager.X, Tager.Y);
                    if (!string.IsNullOrEmpty(Conditon))
                    {
                        ConditonTagers.Add(Tager);
                        Tagers.Remove(Tager);
                    }
                }

                _TableColumns[TableName] = Tagers;
                _TableConditonColumns[TableName] = ConditonTagers;

                foreach (string SysColumn in new string[] { ".ID", ".SYSTEM_DEFAULT_NORM_CODE", ".SCPT" })
                {
                    IRPTTager SysTager = new RPTTager();
                    SysTager.TypeFlag = "@COLUMN";
                    SysTager.Content = TableName + SysColumn;
                    Tagers.Add(SysTager);
                }

                List<string> Contents = new List<string>();
                for (int k = 0; k < Tagers.Count; k++)
                {
                    if (!Contents.Contains(Tagers[k].Content))
                    {
                        Contents.Add(Tagers[k].Content);
                    }
                }

                string SelectItems = "";
                for (int k = 0; k < Contents.Count; k++)
                {
                    SelectItems = SelectItems + Contents[k] + ",";
                }
                SelectItems = SelectItems.Trim().TrimEnd(",".ToCharArray());

                // Title-area select list, read by the Out* query methods.
                _TitleTableSelectItems[TableName] = SelectItems;
            }

            _SystemColumns = NormUtility.GetRPTSysTagers(Sheet);
            _GlobalFields = NormUtility.GetRPTGlobalFieldTagers(Sheet);
        }


        private void OpenRelationData(TreeNodeMouseClickEventArgs e)
        {
            // Node-driven output: the tree's values become global values, the user is asked for
            // any global fields of type "000001", and then the layout-specific binder runs.
            NormUtility.SetTreeGlobleValue(e.Node.TreeView);

            List<string> Globlefileds = new List<string>();
            foreach (IRPTTager Tager in _GlobalFields)
            {
                // Only global fields whose reference type is "000001" are collected and asked for
                // through NormUtility.SetAskGlobleValue.
                if (Cyroto.Client.BizCommon.GetGlobalRefTypeByName(Tager.Content) == "000001")
                {
                    Globlefileds.Add(Tager.Content);
                }
            }

            if (Globlefileds.Count > 0)
            {
                NormUtility.SetAskGlobleValue(Globlefileds);
            }

            // CELL layouts fill fixed positions from the main table row.
            if (HereViewType == RPTTYPE.CELL)
            {
                GetCellNodeCondition(e);
            }

            if (HereViewType == RPTTYPE.LIST)
            {
                // A LIST already drawn has inserted rows, so the template is reloaded from
                // SYS_NORM_RPT before the next run.
                if (HaveOutData)
                {
                    //清空上次输出的内容
                    byte[] Bytes = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_NORM_RPT", "ID", ViewID, "FILECONTENT", 10240);
                    Cell.CellData = Bytes;

                    // Clearing both markers makes RefreshListRelationDic find them again in the
                    // reloaded template.
                    content = -1;
                    pageEnd = -1;
                }



                // Rebuilds the content/title split for the clean template before querying.
                RefreshListRelationDic();


                // GetListNodeCondition runs RefreshListRelationDic once more before querying.
                GetListNodeCondition(e);
            }
        }



        private void GetCellNodeCondition(TreeNodeMouseClickEventArgs e)
        {
            // Turns the clicked node into a query on the main table. The node's Selection type
            // flag names the table the node stands for, or "@DICTIONARY" for dictionary nodes.
            Selection Selection = e.Node.Tag as Selection;

            SheetView Sheet = this.Cell.CellActiveSheet;

            // The top node outputs nothing.
            if (Selection.TypeFlag == "@TOPNODE")
            {
            }
            else
            {
                // Removing the @ turns a flag such as "@T" into the table name "T".
                string RelationTableName = Selection.TypeFlag.Replace("@", "");
                string RelationId = Selection.ID;

                // Without bound columns there is no main table to query.
                if (_TableRelationTree.Nodes.Count == 0)
                {
                    ClassBases.MessageBoxs.ShowWarningMessage("报表上未绑定任何定义，无法输出");

                    return;
                }

                // The main table is always the first root of the relation tree.
                TreeNode TableNode = _TableRelationTree.Nodes[0];
                string TableName = TableNode.Name;
                DataSet ResultSet = null;
                if (Selection.TypeFlag != "@DICTIONARY")
                {
                    // When the node's table is a parent of the main table, every main row under
                    // the node's code subtree is fetched.
                    bool ISPARENTTBL = NormUtility.ISParentTbl(TableName, RelationTableName);

                    if (ISPARENTTBL)
                    {
                        ResultSet = GetMainSubData(RelationTableName, RelationId, TableName, false);
                    }
                    else
                    {
                        // A node on the main table itself fetches that single row by ID.
                        if (TableName == RelationTableName)
                        {
                            ResultSet = GetSameTblData(TableName, RelationId, false);
                        }
                        else
                        {
                            string RelationFieldCode = Selection.Code;

                            bool HAVEREFCONDITION;
                            // Other tables first try a where clause derived from the upper
                            // relations in AutoItems.AllRelationTree through the node's field
                            // code; without one the reference lookup in GetREFTblData is used.
                            string REFWHERE = NormUtility.GetUpperRelationWhere(AutoItems.AllRelationTree, TableName, RelationTableName, RelationFieldCode, out HAVEREFCONDITION);
                            if (HAVEREFCONDITION)
                            {
                                ResultSet = GetDataSet(TableName, REFWHERE);
                            }
                            else
                            {
                                // Reference path: the main table is filtered by what
                                // NormUtility.GetREFParentWhere builds from the node's row.
                                ResultSet = GetREFTblData(RelationTableName, TableName, RelationId, false);
                            }
                        }
                    }
                }
                else
                {
                    // Dictionary nodes filter the main table by the node's dictionary class (Flag)
                    // and item text.
                    ResultSet = GetDICTblData(TableName, Selection.Flag, Selection.Text, false);
                }

                if (ResultSet != null)
                {
                    // The result table is renamed to the main table so that the binders can find
                    // its columns by table name.
                    ResultSet.Tables[0].TableName = TableName;
                    BindMainTblData(ResultSet, null);
                }
            }
        }



        private void GetListNodeCondition(TreeNodeMouseClickEventArgs e)
        {
            // The LIST counterpart of GetCellNodeCondition; it follows the same dispatch and also
            // gathers title-area rows through GetListNodeOutCondition.
            RefreshListRelationDic();

            Selection Selection = e.Node.Tag as Selection;

            SheetView Sheet = this.Cell.CellActiveSheet;

            if (Selection.TypeFlag == "@TOPNODE")
            {
            }
            else
            {
                string RelationTableName = Selection.TypeFlag.Replace("@", "");
                string RelationId = Selection.ID;

                if (_TableRelationTree.Nodes.Count == 0)
                {
                    ClassBases.MessageBoxs.ShowWarningMessage("报表上未绑定任何定义，无法输出");

                    return;
                }

                TreeNode TableNode = _TableRelationTree.Nodes[0];
                string TableName = TableNode.Name;
                DataSet ResultSet = null;
                if (Selection.TypeFlag != "@DICTIONARY")
                {
                    bool ISPARENTTBL = NormUtility.ISParentTbl(TableName, RelationTableName);

                    if (ISPARENTTBL)
                    {
                        ResultSet = GetMainSubData(RelationTableName, RelationId, TableName, false);
                    }
                    else
                    {
                        if (TableName == RelationTableName)
                        {
                            ResultSet = GetSameTblData(TableName, RelationId, false);
                        }
                        else
                        {
                            string RelationFieldCode = Selection.Code;

                            bool HAVEREFCONDITION;
                            string REFWHERE = NormUtility.GetUpperRelationWhere(AutoItems.AllRelationTree, TableName, RelationTableName, RelationFieldCode, out HAVEREFCONDITION);
                            if (HAVEREFCONDITION)
                            {
                                ResultSet = GetDataSet(TableName, REFWHERE);
                            }
                            else
                            {
                                ResultSet = GetREFTblData(RelationTableName, TableName, RelationId, false);
                            }
                        }
                    }
                }
                else
                {
                    ResultSet = GetDICTblData(TableName, Selection.Flag, Selection.Text, false);
                }

                if (ResultSet != null)
                {
                    ResultSet.Tables[0].TableName = TableName;

                    // Title-area data is fetched for the same node and bound after the content
                    // rows.
                    DataSet OutViewData=GetListNodeOutCondition(e);
                    BindMainTblData(ResultSet, OutViewData);

                }
            }
        }




        private DataSet GetListNodeOutCondition(TreeNodeMouseClickEventArgs e)
        {
            // Collects one row per title-area table for the clicked node; the top node yields
            // null, and BindMainTblData then skips the title binding.
            Selection Selection = e.Node.Tag as Selection;

            SheetView Sheet = this.Cell.CellActiveSheet;

            if (Selection.TypeFlag == "@TOPNODE")
            {
                return null;
            }
            else
            {
                string RelationTableName = Selection.TypeFlag.Replace("@", "");
                string RelationId = Selection.ID;

                DataSet AllSet = new DataSet();

                // One query runs for each title table in _TitleTableSelectItems.
                string[] TableNames = new string[_TitleTableSelectItems.Keys.Count];

                _TitleTableSelectItems.Keys.CopyTo(TableNames, 0);

                for (int i = 0; i < TableNames.Length; i++)
                {
                    //开始加载数据
                    string TableName = TableNames[i];

                    DataSet ResultSet = null;
                    // The dispatch matches the content path but has no upper-relation step, and
                    // every query asks for a single row (TopOne true).
                    if (Selection.TypeFlag != "@DICTIONARY")
                    {
                        bool ISPARENTTBL = NormUtility.ISParentTbl(TableName, RelationTableName);

                        if (ISPARENTTBL)
                        {
                            // Parent tables give the first matching row across the code subtree.
                            ResultSet = OutGetMainSubData(RelationTableName, RelationId, TableName, true);
                        }
                        else
                        {
                            if (TableName == RelationTableName)
                            {
                                ResultSet = OutGetSameTblData(TableName, RelationId, true);
                            }
                            else
                            {
                                ResultSet = OutGetREFTblData(RelationTableName, TableName, RelationId, true);
                            }
                        }
                    }
                    else
                    {
                        ResultSet = OutGetDICTblData(TableName, Selection.Flag, Selection.Text, true);
                    }

                    if (ResultSet != null)
                    {
                        ResultSet.Tables[0].TableName = TableName;
                        // Each result is copied into AllSet under its table name; a null result
                        // simply leaves that table out.
                        AllSet.Tables.Add(ResultSet.Tables[0].Copy());
                    }
                    //结束加载数据

                }

                return AllSet;
            }
        }


        /// <summary>
        /// 以表单的方式输出主子表格式
        /// </summary>
        /// <param name="ParentTbl"></param>
        /// <param name="ParentID"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        private DataSet OutGetMainSubData(string ParentTbl, string ParentID, string TableName, bool TopOne)
        {
            // Reads the parent's hierarchical code; a missing row or an empty code returns null.
            string Sql = "select SYSTEM_DEFAULT_NORM_CODE from " + ParentTbl + " where id = '" + SqlValue(ParentID) + "'";
            object o = DACClient.ExcuteScalar(Sql);

            if (o == null)
            {
                return null;
            }

            if (string.IsNullOrEmpty(o.ToString()))
            {
                return null;
            }

            // Every parent row whose code starts with the node's code belongs to its subtree, the
            // node itself included; for code 01 this matches 01, 0101, 0102 and so on.
            Sql = "select ID from " + ParentTbl + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + SqlValue(o.ToString()) + "%'";
            Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE";

            DataSet ResultSet = DACClient.GetDataSet(Sql);

            if (ResultSet == null)
            {
                return null;
            }


            // Tables without a title select list return null.
            if (!_TitleTableSelectItems.ContainsKey(TableName))
            {
                return null;
            }


            string SelectItems = _TitleTableSelectItems[TableName];

            // "1<>1" returns no rows, only the column schema, so AllSet starts as an empty table
            // of the right shape for Merge.
            Sql = "select " + SelectItems + " from " + TableName + " where 1<>1 ";

            DataSet AllSet = DACClient.GetDataSet(Sql);

            if (AllSet == null)
            {
                return null;
            }

            // Parent IDs are sent in batches of 50 so that each parent where clause stays bounded.
            int PageCount = 50;

            // Integer division plus one: 120 parent rows give 120 / 50 + 1 = 3 batches (rows 0-49,
            // 50-99, 100-119).
            int Pages = ResultSet.Tables[0].Rows.Count / PageCount + 1;
            for (int i = 0; i < Pages; i++)
            {
                //50个一页
                List<string> Ids = new List<string>();

                for (int j = 0; j < PageCount; j++)
                {
                    // The index runs across batches; with i = 2 and j = 19 it reaches 2 * 50 + 19
                    // = 119, the last of 120 rows, and the next j stops the batch.
                    int nowindex = i * PageCount + j;

                    if (nowindex < ResultSet.Tables[0].Rows.Count)
                    {
                        string ID = ResultSet.Tables[0].Rows[nowindex]["ID"].ToString();
                        if (!Ids.Contains(ID))
                        {
                            Ids.Add(ID);
                        }
                    }
                    else
                    {
                        break;
                    }
                }


                // NormUtility.GetParentWhere turns the batch of IDs into the filter on the child
                // table; an empty result skips the batch.
                string ParentWhere = NormUtility.GetParentWhere(TableName, Ids);

                if (!string.IsNullOrEmpty(ParentWhere))
                {
                    string TopItems = "";
                    string PageSelectItems = SelectItems;

                    // One row is kept per batch: other databases get "top 1" in front of the
                    // select list, SQLite gets "limit 1" after ORDER BY.
                    if (TopOne)
                    {
                        if (ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                        {
                            PageSelectItems = " top 1 " + SelectItems;

                            TopItems = "";
                        }
                        else
                        {
                            TopItems = " limit 1";
                        }

                    }

                    // For SQL Server-style databases this gives "select top 1 <items> from T where
                    // <parent where> ORDER BY SYSTEM_DEFAULT_NORM_CODE"; on SQLite the same query
                    // ends in " limit 1".
                    Sql = "select " + PageSelectItems + " from " + TableName + " where " + ParentWhere + "";
                    Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + TopItems;

                    DataSet TempSet = DACClient.GetDataSet(Sql);

                    if (TempSet == null)
                    {
                        return null;
                    }

                    // Each batch's rows are merged into AllSet; a null batch result ends the whole
                    // method with null.
                    AllSet.Merge(TempSet);

                }
            }

            return AllSet;
        }

        /// <summary>
        /// 以表单的方式输出相同表单的数据
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private DataSet OutGetSameTblData(string TableName, string id, bool TopOne)
        {
            // Only title tables with a select list can be queried.
            if (!_TitleTableSelectItems.ContainsKey(TableName))
            {
                return null;
            }


            // The row is selected by its own ID with the quote-doubled node ID.
            string Where = TableName + ".ID = '" + SqlValue(id) + "'";
            string SelectItems = _TitleTableSelectItems[TableName];
            string TopItems = "";

            // Same single-row rule: "top 1" prefix, or "limit 1" suffix on SQLite.
            if (TopOne)
            {
                if (ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    SelectItems = " top 1 " + SelectItems;

                    TopItems = "";
                }
                else
                {
                    TopItems = " limit 1";
                }

            }

            string Sql = "select " + SelectItems + " from " + TableName + " where " + Where;
            Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + TopItems;

            return DACClient.GetDataSet(Sql);
        }

        /// <summary>
        /// 以表单的方式输出带有参照关系文件
        /// </summary>
        /// <param name="ParentTbl"></param>
        /// <param name="TableName"></param>
        /// <param name="id"></param>
        /// <param name="TopOne"></param>
        /// <returns></returns>
        private DataSet OutGetREFTblData(string ParentTbl, string TableName, string id, bool TopOne)
        {
            // Reference output for a title table: the node's row is read and
            // NormUtility.GetREFParentWhere turns it into a filter on TableName.
            if (!_TitleTableSelectItems.ContainsKey(TableName))
            {
                return null;
            }

            // Without a reference from TableName to the node's table the method returns null.
            bool HAVEREF = NormUtility.HaveRef(TableName, ParentTbl);

            if (HAVEREF)
            {
                // A missing node row, or an empty filter, also gives null.
                DataRow REFDataRow = NormUtility.GetDataRow(ParentTbl, id);

                if (REFDataRow == null)
                {
                    return null;
                }

                // The filter comes from the reference fields of the node's row.
                string ParentWhere = NormUtility.GetREFParentWhere(TableName, ParentTbl, REFDataRow);

                if (string.IsNullOrEmpty(ParentWhere))
                {
                    return null;
                }

                string SelectItems = _TitleTableSelectItems[TableName];
                string TopItems = "";

                if (TopOne)
                {
                    if (ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                    {
                        SelectItems = " top 1 " + SelectItems;

                        TopItems = "";
                    }
                    else
                    {
                        TopItems = " limit 1";
                    }

                }

                string Sql = "select " + SelectItems + " from " + TableName + " where " + ParentWhere;
                Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + TopItems;

                return DACClient.GetDataSet(Sql);
            }

            return null;
        }

        /// <summary>
        /// 以表单的方式输出带有字典文件
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="dicCodeClass"></param>
        /// <returns></returns>
        private DataSet OutGetDICTblData(string TableName, string dicCodeClass, string dicItemText, bool TopOne)
        {
            // Dictionary nodes need both the title select list and the title column tags, because
            // the filter is built from those tags.
            if (!_TitleTableSelectItems.ContainsKey(TableName))
            {
                return null;
            }

            if (!_TitleTableColumns.ContainsKey(TableName))
            {
                return null;
            }

            // NormUtility.GetDicWhere matches the tags against the dictionary class and item text;
            // an empty result means no column uses that dictionary, and null is returned.
            string Where = NormUtility.GetDicWhere(_TitleTableColumns[TableName], dicCodeClass, dicItemText);

            if (string.IsNullOrEmpty(Where))
            {
                return null;
            }

            string SelectItems = _TitleTableSelectItems[TableName];

            string TopItems = "";

            if (TopOne)
            {
                if (ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    SelectItems = " top 1 " + SelectItems;

                    TopItems = "";
                }
                else
                {
                    TopItems = " limit 1";
                }

            }

            string Sql = "select " + SelectItems + " from " + TableName + " where " + Where;
            Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + TopItems;

            return DACClient.GetDataSet(Sql);
        }

        private DataSet GetDataSet(string TableName, string where)
        {

            // The table must have a select list; a missing key makes the indexer throw
            // KeyNotFoundException.
            string SelectItems = _TableSelectItems[TableName];

            string Sql = "select " + SelectItems + " from " + TableName + " where " + where;
            DataSet DataSet = DACClient.GetDataSet(Sql);

            return DataSet;
        }


        private DataSet GetMainSubData(string ParentTbl, string ParentID, string TableName, bool TopOne)
        {
            // Reads the parent node's hierarchical code; with no matching row it stays empty and
            // the LIKE pattern below becomes '%'.
            string value = "";
            if (string.IsNullOrEmpty(value))
            {
                string sql = "select SYSTEM_DEFAULT_NORM_CODE from " + ParentTbl + " where ID = '" + SqlValue(ParentID) + "'";
                object o = DACClient.ExcuteScalar(sql);
                if (o != null)
                {
                    value = o.ToString();
                }
            }

            // Subquery of every parent row in the node's code subtree.
            string Sql = "select ID from " + ParentTbl + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + SqlValue(value) + "%'";


            // Main rows whose SCPT is one of those parent IDs are selected; for node code 01 this
            // covers children of 01, 0101 and every deeper code under 01.
            string REFWHERE = TableName + ".SCPT IN (" + Sql + ")";


            // Unlike the other query helpers there is no key check, so a table without a select
            // list throws here.
            string SelectItems = _TableSelectItems[TableName];

            if (TopOne)
            {
                if (Cyroto.Common.ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    SelectItems = " top 1 " + SelectItems;

                }
                else
                {
                    SelectItems = " limit 1 " + SelectItems;
                }
            }

            string selectSql = "select " + SelectItems + " from " + TableName + " where " + REFWHERE + "";

            DataSet DataSet = DACClient.GetDataSet(selectSql);

            return DataSet;
        }


        private DataSet GetSameTblData(string TableName, string id, bool TopOne)
        {
            // Content-area version of OutGetSameTblData: one row by ID, with _TableSelectItems as
            // the column list.
            if (!_TableSelectItems.ContainsKey(TableName))
            {
                return null;
            }


            string Where = TableName + ".ID = '" + SqlValue(id) + "'";
            string SelectItems = _TableSelectItems[TableName];

            string TopItems = "";

            if (TopOne)
            {
                if (ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    SelectItems = " top 1 " + SelectItems;

                    TopItems = "";
                }
                else
                {
                    TopItems = " limit 1";
                }

            }

            string Sql = "select " + SelectItems + " from " + TableName + " where " + Where;
            Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + TopItems;

            return DACClient.GetDataSet(Sql);
        }

        /// <summary>
        /// 输出带有参照关系文件
        /// </summary>
        /// <param name="ParentTbl"></param>
        /// <param name="TableName"></param>
        /// <param name="id"></param>
        /// <param name="TopOne"></param>
        /// <returns></returns>
        private DataSet GetREFTblData(string ParentTbl, string TableName, string id, bool TopOne)
        {
            // Content-area version of OutGetREFTblData, using _TableSelectItems; it returns null
            // when there is no reference, no node row or no filter.
            if (!_TableSelectItems.ContainsKey(TableName))
            {
                return null;
            }

            bool HAVEREF = NormUtility.HaveRef(TableName, ParentTbl);

            if (HAVEREF)
            {
                DataRow REFDataRow = NormUtility.GetDataRow(ParentTbl, id);

                if (REFDataRow == null)
                {
                    return null;
                }

                string ParentWhere = NormUtility.GetREFParentWhere(TableName, ParentTbl, REFDataRow);

                if (string.IsNullOrEmpty(ParentWhere))
                {
                    return null;
                }

                string SelectItems = _TableSelectItems[TableName];

                string TopItems = "";

                if (TopOne)
                {
                    if (ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                    {
                        SelectItems = " top 1 " + SelectItems;

                        TopItems = "";
                    }
                    else
                    {
                        TopItems = " limit 1";
                    }

                }

                string Sql = "select " + SelectItems + " from " + TableName + " where " + ParentWhere;
                Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + TopItems;

                return DACClient.GetDataSet(Sql);
            }

            return null;
        }

        /// <summary>
        /// 输出带有字典文件
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="dicCodeClass"></param>
        /// <returns></returns>
        private DataSet GetDICTblData(string TableName, string dicCodeClass, string dicItemText, bool TopOne)
        {
            // Content-area version of OutGetDICTblData, building the dictionary filter from
            // _TableColumns.
            if (!_TableSelectItems.ContainsKey(TableName))
            {
                return null;
            }

            if (!_TableColumns.ContainsKey(TableName))
            {
                return null;
            }

            string Where = NormUtility.GetDicWhere(_TableColumns[TableName], dicCodeClass, dicItemText);

            if (string.IsNullOrEmpty(Where))
            {
                return null;
            }

            string SelectItems = _TableSelectItems[TableName];

            string TopItems = "";

            if (TopOne)
            {
                if (ContextCache.ServerLoginInfos.ServerLoginInfo.DataBaseType.Trim().ToLower() != "sqlite")
                {
                    SelectItems = " top 1 " + SelectItems;

                    TopItems = "";
                }
                else
                {
                    TopItems = " limit 1";
                }

            }

            string Sql = "select " + SelectItems + " from " + TableName + " where " + Where;
            Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE" + TopItems;

            return DACClient.GetDataSet(Sql);
        }


        public void BindMainTblData(DataSet MainSet, DataSet OutViewData)
        {
            // Binds a query result into the layout chosen by HereViewType; the whole bind runs
            // between LockChart and ReDrawChart so charts redraw once.
            if (HereViewType == RPTTYPE.CELL)
            {
                SheetView Sheet = this.Cell.CellActiveSheet;

                // Charts are locked while rows are inserted and cells filled.
                NormUtility.LockChart(Sheet);

                BindCellDataRows(MainSet, true);

                NormUtility.ReDrawChart(Sheet);
            }

            if (HereViewType == RPTTYPE.LIST)
            {
                SheetView Sheet = this.Cell.CellActiveSheet;

                NormUtility.LockChart(Sheet);

                // Draws the LIST content rows, inserting a block of rows for each record after the
                // first.
                BindListDataRows(MainSet);

                //系统单元格
                for (int i = 0; i < _SystemColumns.Count; i++)
                {
                    IRPTTager Tager = _SystemColumns[i];

                    // @NO tags are skipped here because they need a record index; BindListRows
                    // fills those inside the content rows.
                    if (Tager.TypeFlag != "@NO")
                    {
                        SetSysTagerData(Cell.CellActiveSheet, Tager, -1);
                    }
                }

                // Without title data the charts are redrawn right away.
                if (OutViewData == null)
                {
                    NormUtility.ReDrawChart(Sheet);
                }
                else
                {
                    // Only the first row of each title table is bound; empty tables are skipped.
                    for (int i = 0; i < OutViewData.Tables.Count; i++)
                    {
                        if (OutViewData.Tables[i].Rows.Count > 0)
                        {
                            DataRow Row = OutViewData.Tables[i].Rows[0];

                            BindListOutRow(Row);
                        }
                    }

                    NormUtility.ReDrawChart(Sheet);
                }
            }
        }

        void GridView_Cell_FocusedRowChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // The focused grid row comes back as a DataRow; rows without data give null and
            // nothing is rebound.
            DataRow r = (CellRowsDialog.REFSelectorCtl.GridView_Cell as IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.ColumnView).GetDataRow(e.FocusedRowHandle);

            if (r == null)
            {
                return;
            }

            // Choosing another row reloads the template (ReLoadCell true) and binds that row with
            // its child rows, replacing the previous output.
            BindCellDataRow(r, true, true);
        }


        protected virtual void ComputeStatics()
        {
            // Fills only the condition cells, table by table, with no row data; RefreshData uses
            // it for statistics-only reports.
            string[] TableNames = new string[_TableConditonColumns.Count];

            _TableConditonColumns.Keys.CopyTo(TableNames, 0);

            SheetView Sheet = this.Cell.CellActiveSheet;

            for (int i = 0; i < TableNames.Length; i++)
            {
                string TableName = TableNames[i];

                if (_TableConditonColumns.ContainsKey(TableName))
                {
                    List<IRPTTager> Tagers = _TableConditonColumns[TableName];

                    TreeView RelationTree = null;
                    // Condition cells are computed for the node selected in the visible tree tab;
                    // with no selection SeleNode stays null.
                    if (this.smartTabControl1.SelectedItem == TabPage_DesignertimeTree)
                    {
                        RelationTree = this.cyrotoTreeView_DesignertimeTree;
                    }
                    else
                    {
                        RelationTree = this.cyrotoTreeView_RimtimeTree;
                    }

                    TreeNode SeleNode = null;
                    if (RelationTree != null)
                    {
                        SeleNode = RelationTree.SelectedNode;
                    }

                    // The last argument 0 is the record index passed to
                    // NormUtility.BindConditionCell.
                    NormUtility.BindConditionCell(Sheet, TableName, SeleNode, Tagers, 0);
                }
            }

            //把全局变量现实出来
            ShowGlobalFields(Sheet); 
        }



        private void ShowGlobalFields(SheetView sheet)
        {
             // Fields without a value in NormUtility.GlobleValues keep their current cell text.
             foreach (IRPTTager Tager in _GlobalFields)
            {

                if (NormUtility.GlobleValues.ContainsKey(Tager.Content))
                {
                    sheet.Cells[Tager.X, Tager.Y].Text = NormUtility.GlobleValues[Tager.Content].ToString();
                }
            }
        }



        /// <summary>
        /// 绑定枝干单元格数据
        /// </summary>
        /// <param name="MainSet"></param>
        private void BindCellDataRows(DataSet MainSet, bool LoadSubCell)
        {
            // A null result or an empty table leaves the sheet unchanged and HaveCompute as it
            // was.
            if (MainSet == null)
            {
                return;
            }

            if (MainSet.Tables[0].Rows.Count == 0)
            {
                return;
            }

            // The first row is bound after reloading the template, and its child tables are bound
            // too.
            BindCellDataRow(MainSet.Tables[0].Rows[0], LoadSubCell, true);


            // The uppercase result table name selects the condition columns.
            string TableName = MainSet.Tables[0].TableName.ToUpper();

            SheetView Sheet = this.Cell.CellActiveSheet;

            // Condition cells of the main table are computed for the node selected in the visible
            // tree tab.
            if (_TableConditonColumns.ContainsKey(TableName))
            {
                List<IRPTTager> Tagers = _TableConditonColumns[TableName];

                TreeView RelationTree = null;
                if (this.smartTabControl1.SelectedItem == TabPage_DesignertimeTree)
                {
                    RelationTree = this.cyrotoTreeView_DesignertimeTree;
                }
                else
                {
                    RelationTree = this.cyrotoTreeView_RimtimeTree;
                }

                TreeNode SeleNode = null;
                if (RelationTree != null)
                {
                    SeleNode = RelationTree.SelectedNode;
                }

                NormUtility.BindConditionCell(Sheet, TableName, SeleNode, Tagers, 0);
            }

            ShowGlobalFields(Sheet);

            // From here the sheet counts as computed, so SaveRPT and the BIZDATAID snapshot are
            // allowed.
            HaveCompute = true;
                       


            // With several main rows the first one is already shown, and the picker lets the user
            // switch to another.
            if (MainSet.Tables[0].Rows.Count > 1)
            {
                //显示多条数据的选择窗口
                if (CellRowsDialog != null && !CellRowsDialog.IsDisposed)
                {
                    // Any previous picker is closed and disposed first, so at most one is open.
                    CellRowsDialog.Close();
                    CellRowsDialog.Dispose();
                }
                CellRowsDialog = new MainOrREFTblDataSelect();

                CellRowsDialog.StartPosition = FormStartPosition.Manual;

                // The picker is placed with its bottom edge at the bottom-left of groupBox1,
                // computed in screen coordinates.
                Point locationXY = groupBox1.PointToScreen(new Point(groupBox1.Left, groupBox1.Bottom));

                // Moving it up by its own height puts it just above that point.
                CellRowsDialog.Location = new Point(locationXY.X, locationXY.Y - CellRowsDialog.Height);

                CellRowsDialog.Width = this.groupBox1.Width;

                groupBox1.Height = 240;

                // The picker lists all rows of the main result.
                CellRowsDialog.REFSelectorCtl.BindData(MainSet);

                (CellRowsDialog.REFSelectorCtl.GridView_Cell as IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.ColumnView).FocusedRowChanged -= GridView_Cell_FocusedRowChanged;
                (CellRowsDialog.REFSelectorCtl.GridView_Cell as IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.ColumnView).FocusedRowChanged += GridView_Cell_FocusedRowChanged;

                // The picker stays on top and non-modal, with no OK/Cancel buttons; choosing a row
                // rebinds through GridView_Cell_FocusedRowChanged.
                CellRowsDialog.TopMost = true;

                CellRowsDialog.WindowState = FormWindowState.Normal;

                CellRowsDialog.button_OK.Visible = false;

                CellRowsDialog.button_Cancel.Visible = false;

                CellRowsDialog.panel_Container.Dock = DockStyle.Fill;

                CellRowsDialog.REFSelectorCtl.ToolStrip_Main.Visible = false;

                // Show, not ShowDialog, so the sheet stays usable while the picker is open.
                CellRowsDialog.Show();
            }
        }



        /// <summary>
        /// 绑定枝干单元格数据
        /// </summary>
        /// <param name="r"></param>
        protected virtual void BindCellDataRow(DataRow r, bool AddSub, bool ReLoadCell)
        {
            // Writes one row into the tagged CELL positions. ReLoadCell first restores the clean
            // template; AddSub then binds the child tables below it; system cells are refreshed
            // last.
            if (r == null)
            {
                return;
            }

            // Reloading drops earlier output and inserted rows, after which the tag positions and
            // cell types are read again from the fresh template.
            if (ReLoadCell)
            {
                byte[] Bytes = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_NORM_RPT", "ID", ViewID, "FILECONTENT", 10240);
                Cell.CellData = Bytes;

                RefreshRelationDic();

                NormUtility.LoadRPTCellType(this.Cell.CellActiveSheet, _TableColumns);
            }


            // Column tags are looked up by the uppercase table name of the row.
            string TableName = r.Table.TableName.ToUpper();

            SheetView Sheet = this.Cell.CellActiveSheet;

            if (HereViewType == RPTTYPE.CELL)
            {
                // Rows of a table without bound columns only get the sub-row and system-cell
                // steps.
                if (!_TableColumns.ContainsKey(TableName))
                {
                    return;
                }

                List<IRPTTager> Tagers = _TableColumns[TableName];
                for (int i = 0; i < Tagers.Count; i++)
                {
                    string Content = Tagers[i].Content;
                    // Splits Table.Column on the dot; function-wrapped content is unwrapped just
                    // below.
                    string[] Items = Cyroto.Common.Split.Spliter.SplitString(Content, ".");
                    string FlagTable = Items[0];
                    string Name = Items[1];

                    #region 新加代码
                    // "SUM(T.AMOUNT)" splits into "SUM(T" and "AMOUNT)"; the table keeps the text
                    // after "(" (T) and the column the text before ")" (AMOUNT).
                    int indexOfBracketLeft = FlagTable.IndexOf("(");
                    if (indexOfBracketLeft != -1)
                    {
                        FlagTable = FlagTable.Substring(indexOfBracketLeft + 1, FlagTable.Length - indexOfBracketLeft - 1);
                    }
                    int indexOfBracketRight = Name.IndexOf(")");
                    if (indexOfBracketRight != -1)
                    {
                        Name = Name.Substring(0, indexOfBracketRight);
                    }
                    #endregion




                    string TableName1 = FlagTable;
                    // The column's display type decides whether large data must be fetched
                    // separately.
                    string strDispType = Cyroto.Client.BizCommon.GetColDispType(FlagTable, Name);
                    string ColumnName = Name;

                    int X = Tagers[i].X;
                    int Y = Tagers[i].Y;

                    // The large-value refetch needs the row ID; rows without an ID column skip it.
                    if (r.Table.Columns.Contains("ID") == true)
                    {
                        string mainId = r["ID"].ToString();

                        if ((X < 0) || (Y < 0))
                        {
                            continue;
                        }

                        // Image and large binary columns are often returned empty by the main
                        // query, so a null, DBNull or zero-length value is fetched again from the
                        // table by ID.
                        if ((strDispType == "IMAGEUSER") ||
                            (strDispType == "BIGBINARY") ||
                            (strDispType == "PICTURE")
                            )
                        {
                            //不是二进制数据。这是要重新取一下
                            //表名，ID，字段名
                            bool refresh = false;

                            // DBNull.Value is a singleton, so the reference comparison detects it.
                            if ((r[ColumnName] == null) || (r[ColumnName] == DBNull.Value))
                            {
                                refresh = true;
                            }

                            if (r[ColumnName] is byte[])
                            {
                                byte[] imageTemp = r[ColumnName] as byte[];
                                if (imageTemp.Length == 0)
                                {
                                    refresh = true;
                                }
                            }

                            if (refresh)
                            {
                                // The fetched bytes are written back into the row; a null fetch is
                                // stored as DBNull.
                                byte[] imageValue = DataUtility.GetBinaryData(TableName1, "ID", mainId, ColumnName, 10240);

                                object Value = imageValue;
                                if (Value == null)
                                {
                                    Value = DBNull.Value;
                                }

                                r[ColumnName] = Value;
                            }
                        }

                        // Large text columns get the same refetch when their value is null or an
                        // empty string.
                        if (strDispType == "BIGTEXT")
                        {
                            bool refresh = false;
                            if ((r[ColumnName] == null) || (r[ColumnName] == DBNull.Value))
                            {
                                refresh = true;
                            }

                            if (r[ColumnName] is string)
                            {
                                string bigText = r[ColumnName].ToString();
                                if (string.IsNullOrEmpty(bigText))
                                {
                                    refresh = true;
                                }
                            }

                            if (refresh)
                            {
                                string bigText = DataUtility.GetTxtDatas(TableName1, "ID", mainId, ColumnName, 10240);

                                object Value = bigText;
                                if (Value == null)
                                {
                                    Value = DBNull.Value;
                                }

                                r[ColumnName] = Value;
                            }
                        }
                    }


                    // Row columns are matched by the bare column name; a missing column clears the
                    // cell to DBNull.
                    if (r.Table.Columns.Contains(ColumnName))
                    {
                        Sheet.Cells[X, Y].Value = r[ColumnName];
                    }
                    else
                    {
                        Sheet.Cells[X, Y].Value = DBNull.Value;
                    }
                }
            }



            #region 子表载入 返回一个DataSet
            // Child tables are bound only when the caller asks for them; the recursive child binds
            // pass false and handle deeper levels themselves.
            if (AddSub)
            {
                BindCellSubDataRow(r);
            }
            #endregion
            //系统单元格
            for (int i = 0; i < _SystemColumns.Count; i++)
            {
                IRPTTager Tager = _SystemColumns[i];

                // @NO tags are skipped because they need a record index; the other system tags are
                // filled with j = -1.
                if (Tager.TypeFlag != "@NO")
                {
                    SetSysTagerData(Sheet, Tager, -1);
                }
            }
        }

        /// <summary>
        /// 绑定子表单元格
        /// </summary>
        /// <param name="r"></param>
        protected virtual void BindCellSubDataRow(DataRow r)
        {
            // Binds every child table of the row's table under its tagged rows. The first child
            // row uses the template row and each later one gets a new row inserted below it, and
            // each child row recurses for its own children.
            if (r == null)
            {
                return;
            }

            if (r.Table.Columns.Contains("ID") == false)
            {
                return;
            }

            SheetView Sheet = this.Cell.CellActiveSheet;

            // Children are found by the row's table name in the relation tree.
            string ParentTableName = r.Table.TableName.ToUpper();
            string ParentID = r["ID"].ToString();

            // A table with no node in the relation tree has no children to bind.
            TreeNode TableNode = NormUtility.GetNode(_TableRelationTree, ParentTableName);
            if (TableNode == null)
            {
                return;
            }

            // Each child node names a child table.
            for (int i = 0; i < TableNode.Nodes.Count; i++)
            {
                string TableName = TableNode.Nodes[i].Name;

                // A child table missing from either dictionary ends the whole method, so sibling
                // tables after it are not bound.
                if (!_TableSelectItems.ContainsKey(TableName))
                {
                    return;
                }

                if (!_TableColumns.ContainsKey(TableName))
                {
                    return;
                }

                string ParentWhere = "";
                if (string.IsNullOrEmpty(ParentWhere))
                {
                    // Reads the parent's hierarchical code; with no match it stays empty and the
                    // LIKE below matches every code.
                    string sql = "select SYSTEM_DEFAULT_NORM_CODE from " + ParentTableName + " where ID = '" + SqlValue(ParentID) + "'";
                    object o = DACClient.ExcuteScalar(sql);
                    if (o != null)
                    {
                        ParentWhere = o.ToString();
                    }
                }
                // Parent IDs of the whole code subtree, as in GetMainSubData.
                string Sql = "select ID from " + ParentTableName + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + SqlValue(ParentWhere) + "%'";


                // Child rows whose SCPT lies in that subtree are selected.
                string REFWHERE = TableName + ".SCPT IN (" + Sql + ")";



                // A default filter that cannot be deserialized or read is ignored and the child
                // query runs without it.
                try
                {
                    //开始加装默认的过滤设置

                    if (_DefaultConditions.ContainsKey(TableName))
                    {
                        // The stored text is deserialized into the condition structure, and the
                        // first value of its first table is used as SQL.
                        DataSet Conditions = NormUtility.GetConditionStruct();
                        NormUtility.DeSerialize(Conditions, _DefaultConditions[TableName]);


                        if (Conditions != null && Conditions.Tables.Count > 0)
                        {
                            // A table with no rows here throws and is caught just below.
                            string DfCondition = Conditions.Tables[0].Rows[0][0].ToString();

                            if (!string.IsNullOrEmpty(DfCondition))
                            {
                                // The default filter is ANDed in parentheses, so for example an OR
                                // inside it stays grouped.
                                REFWHERE = REFWHERE + " AND (" + DfCondition + ")";

                            }
                        }
                    }

                }
                catch
                {
                }




                string SelectItems = _TableSelectItems[TableName];

                Sql = "select " + SelectItems + " from " + TableName + " where " + REFWHERE;

                // ORDER BY is added only when ".ID," appears in the SQL, which the system columns
                // the dictionary builders append normally produce.
                if (Sql.IndexOf(".ID,") != -1)
                {
                    Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE";
                }

                DataSet DataSet = DACClient.GetDataSet(Sql);

                // A failed query is replaced by a one-row table of a single VALUE column holding
                // DBNull.
                if (DataSet == null)
                {
                    DataSet = new DataSet();

                    DataTable Table = new DataTable();
                    Table.Columns.Add(new DataColumn("VALUE", typeof(Decimal)));
                    DataRow RowX = Table.NewRow();
                    RowX[0] = DBNull.Value;

                    Table.Rows.Add(RowX);
                    Table.AcceptChanges();

                    DataSet.Tables.Add(Table);
                }

                // An empty result gets one blank row, so the template rows are still bound once
                // and their cells cleared.
                if (DataSet.Tables[0].Rows.Count == 0)
                {
                    DataRow Row = DataSet.Tables[0].NewRow();
                    DataSet.Tables[0].Rows.Add(Row);
                }

                for (int j = 0; j < DataSet.Tables[0].Rows.Count; j++)
                {
                    DataRow ChildRow = DataSet.Tables[0].Rows[j];


                    // Tags are read again on every pass because RefreshRelationDic replaces the
                    // lists after each insert.
                    List<IRPTTager> Tagers = _TableColumns[TableName];

                    if (Tagers.Count == 0)
                    {
                        return;
                    }

                    // The first tag's row is the anchor row of this child table; a table with no
                    // tags, or a negative anchor, ends the method.
                    int OffsetY = Tagers[0].X;

                    if (OffsetY < 0)
                    {
                        return;
                    }


                    // The first child row fills the existing template row.
                    if (j == 0)
                    {
                        #region 内部方法



                        // ReLoadCell false: the template must not be reloaded in the middle of a
                        // bind, and AddSub false because recursion happens below.
                        BindCellDataRow(ChildRow, false, false);



                        string ResultTableName = DataSet.Tables[0].TableName.ToUpper();

                        if (_TableConditonColumns.ContainsKey(ResultTableName))
                        {
                            List<IRPTTager> ConditonColumns = _TableConditonColumns[ResultTableName];

                            TreeView RelationTree = null;
                            if (this.smartTabControl1.SelectedItem == TabPage_DesignertimeTree)
                            {
                                RelationTree = this.cyrotoTreeView_DesignertimeTree;
                            }
                            else
                            {
                                RelationTree = this.cyrotoTreeView_RimtimeTree;
                            }

                            TreeNode SeleNode = null;
                            if (RelationTree != null)
                            {
                                SeleNode = RelationTree.SelectedNode;
                            }

                            NormUtility.BindConditionCell(Sheet, ResultTableName, SeleNode, ConditonColumns, 0);
                        }

                        ShowGlobalFields(Sheet);

                        //系统单元格
                        for (int jj = 0; jj < _SystemColumns.Count; jj++)
                        {
                            IRPTTager Tager = _SystemColumns[jj];

                            // Only system tags on the anchor row are filled, with record index j.
                            if (Tager.X == OffsetY)
                            {
                                SetSysTagerData(Sheet, Tager, j);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        //增加N行数据
                        #region 内部方法

                        int OffsetTableX = OffsetY + 1;

                        // Each further child row inserts one row directly under the anchor row.
                        Sheet.AddRows(OffsetTableX, 1);
                        // The anchor row is copied across the full width into the new row so it
                        // gets the same formats and cell types.
                        Sheet.CopyRange(OffsetTableX - 1, 0, OffsetTableX, 0, 1, Sheet.ColumnCount, false);

                        // The copied values are cleared so that no value from the previous record
                        // remains.
                        for (int k = 0; k < Sheet.ColumnCount; k++)
                        {
                            Sheet.Cells[OffsetTableX, k].Value = DBNull.Value;
                        }

                        // NormUtility.RefreshAfterAddRow updates the sheet after the insert at
                        // OffsetY.
                        NormUtility.RefreshAfterAddRow(OffsetY, -1, Sheet);

                        // Tags are read again so that the bind below uses the positions on the
                        // changed sheet.
                        RefreshRelationDic();



                        #endregion



                        BindCellDataRow(ChildRow, false, false);


                        string ResultTableName = DataSet.Tables[0].TableName.ToUpper();

                        if (_TableConditonColumns.ContainsKey(ResultTableName))
                        {
                            List<IRPTTager> ConditonColumns = _TableConditonColumns[ResultTableName];

                            TreeView RelationTree = null;
                            if (this.smartTabControl1.SelectedItem == TabPage_DesignertimeTree)
                            {
                                RelationTree = this.cyrotoTreeView_DesignertimeTree;
                            }
                            else
                            {
                                RelationTree = this.cyrotoTreeView_RimtimeTree;
                            }

                            TreeNode SeleNode = null;
                            if (RelationTree != null)
                            {
                                SeleNode = RelationTree.SelectedNode;
                            }

                            NormUtility.BindConditionCell(Sheet, ResultTableName, SeleNode, ConditonColumns, j);
                        }


                        ShowGlobalFields(Sheet);

                        //系统单元格
                        for (int jj = 0; jj < _SystemColumns.Count; jj++)
                        {
                            IRPTTager Tager = _SystemColumns[jj];

                            // System tags on the new row receive the record index, so @NO shows j
                            // + 1.
                            if (Tager.X == OffsetTableX)
                            {
                                SetSysTagerData(Sheet, Tager, j);
                            }
                        }
                    }

                    // Recurses into the child row's own children, so the whole subtree is bound.
                    BindCellSubDataRow(ChildRow);
                }
            }
        }

        /// <summary>
        /// 设置系统标志
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="sysTager"></param>
        /// <param name="j"></param>
        private void SetSysTagerData(SheetView sheet, IRPTTager sysTager, int j)
        {
            // Writes one system value into the tagged cell; j is the zero-based record index used
            // only by @NO.
            string Flag = sysTager.TypeFlag;
            if (Flag == "@NO")
            {
                // @NO shows a one-based number: j = 2 gives "3", and j = -1 would give "0".
                int OneNo = j + 1;
                sheet.Cells[sysTager.X, sysTager.Y].Text = OneNo.ToString();
            }
            else
            {
                if (Flag == "@YEAR")
                {
                    // Date values come from the local clock at the time of binding.
                    sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Today.Year.ToString();
                }
                else if (Flag == "@MONTH")
                {
                    sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Today.Month.ToString();
                }
                else if (Flag == "@TODAY")
                {
                    sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Today.ToShortDateString().ToString();
                }
                else if (Flag == "@NOW")
                {
                    sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Now.ToString();
                }
                else if (Flag == "@WEEK")
                {
                    sheet.Cells[sysTager.X, sysTager.Y].Text = System.DateTime.Today.DayOfWeek.ToString();
                }
                else if (Flag == "@USER")
                {
                    sheet.Cells[sysTager.X, sysTager.Y].Text = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;
                }
                else if (Flag == "@ROLE")
                {
                    sheet.Cells[sysTager.X, sysTager.Y].Text = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleName;
                }
                else if (Flag == "@POSITION")
                {
                    //岗位标志
                    string name = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;
                    // Position and department are looked up for the logged-in user's true name.
                    AuthUnitStruct[] pos = Cyroto.Auths.Runtime.AuthCommonRuntime.GetPosition(name);

                    // A null lookup shows the default text; an empty array leaves the cell
                    // unchanged.
                    if (pos == null)
                    {
                        sheet.Cells[sysTager.X, sysTager.Y].Text = "系统默认";
                    }
                    else if (pos.Length > 0)
                    {
                        string code = pos[0].AuthActor;
                        string value = code;

                        // The first position's code is turned into a name through the cached table
                        // filtered by POSTCODE; an unknown code is shown as is.
                        DataRow[] rowsPos = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[33].Select("POSTCODE = '" + code + "'");

                        if (rowsPos.Length > 0)
                        {
                            value = rowsPos[0]["NAME"].ToString();
                        }
                        sheet.Cells[sysTager.X, sysTager.Y].Text = value;
                    }
                }
                else if (Flag == "@DEP")
                {
                    //部门标志
                    string name = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserTrueName;
                    // Same lookup for the department, through the cached table filtered by CODE.
                    AuthUnitStruct[] Dep = Cyroto.Auths.Runtime.AuthCommonRuntime.GetDepartment(name);

                    if (Dep == null)
                    {
                        sheet.Cells[sysTager.X, sysTager.Y].Text = "系统默认";
                    }
                    else if (Dep.Length > 0)
                    {
                        string code = Dep[0].AuthActor;
                        string value = code;

                        DataRow[] DepRows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[32].Select("CODE = '" + code + "'");

                        if (DepRows.Length > 0)
                        {
                            value = DepRows[0]["NAME"].ToString();
                        }
                        sheet.Cells[sysTager.X, sysTager.Y].Text = value;
                    }
                }

            }
        }

        private void BindListDataRows(DataSet MainSet)
        {
            // A LIST drawn before has inserted rows, so the clean template is reloaded and the
            // markers rescanned before drawing again.
            if (HaveOutData)
            {
                //清空上次输出的内容
                byte[] Bytes = Cyroto.Client.BizUIS.Classes.DataUtility.GetBinaryData("SYS_NORM_RPT", "ID", ViewID, "FILECONTENT", 10240);
                Cell.CellData = Bytes;

                content = -1;
                pageEnd = -1;

                RefreshListRelationDic();
            }

            // Cell types are applied to both the title and the content columns of the template.
            NormUtility.LoadRPTCellType(this.Cell.CellActiveSheet, _TitleTableColumns);

            NormUtility.LoadRPTCellType(this.Cell.CellActiveSheet, _TableColumns);

            SheetView ActiveSheet = this.Cell.CellActiveSheet;

            //先把标题区的可以隐藏的部分隐藏起来
            for (int i = 0; i < ActiveSheet.Rows.Count; i++)
            {
                // Rows without a tag are neither hidden nor a stopping point.
                if (ActiveSheet.Rows[i].Tag == null)
                {
                    continue;
                }

                if (ActiveSheet.Rows[i].Tag.ToString() == "SHEETTITLE")
                {
                    ActiveSheet.Rows[i].Visible = false;
                }

                if (ActiveSheet.Rows[i].Tag.ToString() == "PAGETITLE")
                {
                    ActiveSheet.Rows[i].Visible = false;
                }

                // The top scan hides title marker rows and stops after hiding the first CONTENT
                // row, so rows below it are not touched.
                if (ActiveSheet.Rows[i].Tag.ToString() == "CONTENT")
                {
                    ActiveSheet.Rows[i].Visible = false;

                    break;
                }

            }


            // The bottom scan hides end marker rows and stops at the last PAGEEND row, which it
            // also hides.
            for (int i = ActiveSheet.Rows.Count - 1; i >= 0; i--)
            {
                if (ActiveSheet.Rows[i].Tag == null)
                {
                    continue;
                }

                if (ActiveSheet.Rows[i].Tag.ToString() == "SHEETEND")
                {
                    ActiveSheet.Rows[i].Visible = false;
                }

                // PAGEEND ends the bottom scan.
                if (ActiveSheet.Rows[i].Tag.ToString() == "PAGEEND")
                {
                    ActiveSheet.Rows[i].Visible = false;
                    break;
                }

            }




            //开始画table
            BindListRows(MainSet);

            // Marks the sheet as computed once the rows are drawn.
            HaveCompute = true;
        }




        /// <summary>
        /// 重题LIST
        /// </summary>
        /// <param name="AllSet"></param>
        protected virtual void BindListRows(DataSet AllSet)
        {
            // Set first, so that the next output reloads the template even if drawing stops early.
            HaveOutData = true;
            // A null result becomes a one-row table with a single DBNull VALUE column.
            if (AllSet == null)
            {
                AllSet = new DataSet();

                DataTable Table = new DataTable();
                Table.Columns.Add(new DataColumn("VALUE", typeof(Decimal)));
                DataRow RowX = Table.NewRow();
                RowX[0] = DBNull.Value;

                Table.Rows.Add(RowX);
                Table.AcceptChanges();

                AllSet.Tables.Add(Table);
            }



            // The uppercase table name selects the content columns.
            string TableName = AllSet.Tables[0].TableName.ToUpper();

            SheetView Sheet = this.Cell.CellActiveSheet;

            // An empty result still draws one blank block.
            if (AllSet.Tables[0].Rows.Count == 0)
            {
                DataRow Row = AllSet.Tables[0].NewRow();
                AllSet.Tables[0].Rows.Add(Row);
            }


            for (int j = 0; j < AllSet.Tables[0].Rows.Count; j++)
            {
                DataRow ChildRow = AllSet.Tables[0].Rows[j];


                // A table without content columns draws nothing for any row.
                if (!_TableColumns.ContainsKey(TableName))
                {
                    continue;
                }

                List<IRPTTager> Tagers = _TableColumns[TableName];

                // A table with an empty tag list stops drawing.
                if (Tagers.Count == 0)
                {
                    return;
                }



                // The first record fills the template block between CONTENT and PAGEEND.
                if (j == 0)
                {
                    #region 内部方法



                    BindListDataRow(ChildRow, true);

                    string ResultTableName = AllSet.Tables[0].TableName.ToUpper();

                    if (_TableConditonColumns.ContainsKey(ResultTableName))
                    {
                        List<IRPTTager> ConditonColumns = _TableConditonColumns[ResultTableName];

                        TreeView RelationTree = null;
                        if (this.smartTabControl1.SelectedItem == TabPage_DesignertimeTree)
                        {
                            RelationTree = this.cyrotoTreeView_DesignertimeTree;
                        }
                        else
                        {
                            RelationTree = this.cyrotoTreeView_RimtimeTree;
                        }

                        TreeNode SeleNode = null;
                        if (RelationTree != null)
                        {
                            SeleNode = RelationTree.SelectedNode;
                        }

                        NormUtility.BindConditionCell(Sheet, ResultTableName, SeleNode, ConditonColumns, 0);
                    }

                    ShowGlobalFields(Sheet);

                    //系统单元格
                    for (int jj = 0; jj < _SystemColumns.Count; jj++)
                    {
                        IRPTTager Tager = _SystemColumns[jj];
                        // Only system tags inside the content rows are filled per record.
                        if ((Tager.X > content) && (Tager.X < pageEnd))
                        {
                            SetSysTagerData(Sheet, Tager, j);
                        }
                    }
                    #endregion
                }
                else
                {
                    //增加N行数据
                    #region 内部方法

                    if (Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(Sheet, -1, -1, "@ContainDetail").Content != "1")
                    {
                        // Without the @ContainDetail sheet tag, block j starts at content + 1 + j
                        // * contentCount; with content 5 and contentCount 3, block 1 starts at row
                        // 9 and block 2 at row 12.
                        int offsetRow = content + 1 + j * contentCount;



                        // Inserts one block of empty rows at the offset.
                        Sheet.AddRows(offsetRow, contentCount);
                        // The block just above is copied into the new rows, so formats and cell
                        // types repeat.
                        Sheet.CopyRange(offsetRow - contentCount, 0, offsetRow, 0, contentCount, Sheet.ColumnCount, false);


                        for (int k = 0; k < contentCount; k++)
                        {
                            int z = offsetRow + k;
                            int y = z - contentCount;

                            // Row heights are copied one by one, and the values are cleared after
                            // the copy.
                            Sheet.Rows[z].Height = Sheet.Rows[y].Height;

                            for (int j1 = 0; j1 < Sheet.ColumnCount; j1++)
                            {
                                Sheet.Cells[z, j1].Value = DBNull.Value;
                            }
                        }

                        // The page end moves down by one block; with pageEnd 9 and contentCount 3
                        // it becomes 12.
                        pageEnd = pageEnd + contentCount;

                        // NormUtility.RefreshAfterAddRows updates the sheet for the inserted
                        // block.
                        NormUtility.RefreshAfterAddRows(offsetRow - contentCount, contentCount, Sheet);


                    }
                    else
                    {
                        // With @ContainDetail set to "1" the new block is inserted at pageEnd
                        // instead, and nothing is copied into it; only row heights are taken from
                        // the rows above.
                        int offsetTop = pageEnd;
                        Sheet.AddRows(offsetTop, contentCount);


                        for (int k = 0; k < contentCount; k++)
                        {
                            int z = offsetTop + k;
                            int y = z - contentCount;

                            Sheet.Rows[z].Height = Sheet.Rows[y].Height;

                            for (int j1 = 0; j1 < Sheet.ColumnCount; j1++)
                            {
                                Sheet.Cells[z, j1].Value = DBNull.Value;
                            }
                        }

                        pageEnd = pageEnd + contentCount;

                        // NormUtility.RefreshAfterAddRows is called for the block above the
                        // insert.
                        NormUtility.RefreshAfterAddRows(offsetTop - contentCount, contentCount, Sheet);


                    }

                    #endregion
                    // The dictionaries are rebuilt so that the next bind uses the new positions;
                    // content and pageEnd are not rescanned because they are not -1.
                    RefreshListRelationDic();

                    BindListDataRow(ChildRow, true);

                    string ResultTableName = AllSet.Tables[0].TableName.ToUpper();

                    if (_TableConditonColumns.ContainsKey(ResultTableName))
                    {
                        List<IRPTTager> ConditonColumns = _TableConditonColumns[ResultTableName];

                        TreeView RelationTree = null;
                        if (this.smartTabControl1.SelectedItem == TabPage_DesignertimeTree)
                        {
                            RelationTree = this.cyrotoTreeView_DesignertimeTree;
                        }
                        else
                        {
                            RelationTree = this.cyrotoTreeView_RimtimeTree;
                        }

                        TreeNode SeleNode = null;
                        if (RelationTree != null)
                        {
                            SeleNode = RelationTree.SelectedNode;
                        }

                        // Condition cells are computed with record index 0 for this block as well.
                        NormUtility.BindConditionCell(Sheet, ResultTableName, SeleNode, ConditonColumns, 0);
                    }

                    ShowGlobalFields(Sheet);

                    //系统单元格
                    for (int jj = 0; jj < _SystemColumns.Count; jj++)
                    {
                        IRPTTager Tager = _SystemColumns[jj];
                        if ((Tager.X > content) && (Tager.X < pageEnd))
                        {
                            SetSysTagerData(Sheet, Tager, j);
                        }
                    }
                }
            }
        }



        /// <summary>
        /// 绑定列表行数据
        /// </summary>
        /// <param name="r"></param>
        /// <param name="AddSub"></param>
        protected virtual void BindListDataRow(DataRow r, bool AddSub)
        {
            // Writes one row into the content tags. When AddSub is true, child tables are bound
            // into the same sheet after this row.
            if (r == null)
            {
                return;
            }


            string TableName = r.Table.TableName.ToUpper();

            SheetView Sheet = this.Cell.CellActiveSheet;

            // Only LIST layouts write columns here.
            if (HereViewType == RPTTYPE.LIST)
            {
                if (!_TableColumns.ContainsKey(TableName))
                {
                    return;
                }

                List<IRPTTager> Tagers = _TableColumns[TableName];
                for (int i = 0; i < Tagers.Count; i++)
                {
                    string Content = Tagers[i].Content;
                    string[] Items = Cyroto.Common.Split.Spliter.SplitString(Content, ".");
                    string FlagTable = Items[0];
                    string Name = Items[1];

                    #region 新加代码
                    int indexOfBracketLeft = FlagTable.IndexOf("(");
                    if (indexOfBracketLeft != -1)
                    {
                        FlagTable = FlagTable.Substring(indexOfBracketLeft + 1, FlagTable.Length - indexOfBracketLeft - 1);
                    }
                    int indexOfBracketRight = Name.IndexOf(")");
                    if (indexOfBracketRight != -1)
                    {
                        Name = Name.Substring(0, indexOfBracketRight);
                    }
                    #endregion




                    string TableName1 = FlagTable;
                    string strDispType = Cyroto.Client.BizCommon.GetColDispType(FlagTable, Name);
                    string ColumnName = Name;

                    int X = Tagers[i].X;
                    int Y = Tagers[i].Y;



                    if (r.Table.Columns.Contains("ID") == true)
                    {
                        string mainId = r["ID"].ToString();

                        if ((X < 0) || (Y < 0))
                        {
                            continue;
                        }

                        if ((strDispType == "IMAGEUSER") ||
                            (strDispType == "BIGBINARY") ||
                            (strDispType == "PICTURE")
                            )
                        {
                            //不是二进制数据。这是要重新取一下
                            //表名，ID，字段名
                            bool refresh = false;

                            if ((r[ColumnName] == null) || (r[ColumnName] == DBNull.Value))
                            {
                                refresh = true;
                            }

                            if (r[ColumnName] is byte[])
                            {
                                byte[] imageTemp = r[ColumnName] as byte[];
                                if (imageTemp.Length == 0)
                                {
                                    refresh = true;
                                }
                            }

                            if (refresh)
                            {
                                byte[] imageValue = DataUtility.GetBinaryData(TableName1, "ID", mainId, ColumnName, 10240);

                                object Value = imageValue;
                                if (Value == null)
                                {
                                    Value = DBNull.Value;
                                }

                                r[ColumnName] = Value;
                            }
                        }

                        if (strDispType == "BIGTEXT")
                        {
                            bool refresh = false;
                            if ((r[ColumnName] == null) || (r[ColumnName] == DBNull.Value))
                            {
                                refresh = true;
                            }

                            if (r[ColumnName] is string)
                            {
                                string bigText = r[ColumnName].ToString();
                                if (string.IsNullOrEmpty(bigText))
                                {
                                    refresh = true;
                                }
                            }

                            if (refresh)
                            {
                                string bigText = DataUtility.GetTxtDatas(TableName1, "ID", mainId, ColumnName, 10240);

                                object Value = bigText;
                                if (Value == null)
                                {
                                    Value = DBNull.Value;
                                }

                                r[ColumnName] = Value;
                            }
                        }
                    }


                    // Result columns are matched by bare name, then by TABLE.NAME, then by the
                    // full tag content, so qualified or function-named result columns are found as
                    // well; no match clears the cell.
                    if (r.Table.Columns.Contains(ColumnName))
                    {
                        Sheet.Cells[X, Y].Value = r[ColumnName];
                    }
                    else if (r.Table.Columns.Contains(TableName1.ToUpper() + "." + ColumnName))
                    {
                        Sheet.Cells[X, Y].Value = r[TableName1.ToUpper() + "." + ColumnName];
                    }
                    else if (r.Table.Columns.Contains(Content))
                    {
                        Sheet.Cells[X, Y].Value = r[Content];
                    }
                    else
                    {
                        Sheet.Cells[X, Y].Value = DBNull.Value;
                    }
                }
            }


            #region 子表载入 返回一个DataSet

            // Child rows are bound only when asked, as with BindCellDataRow.
            if (AddSub)
            {
                BindListSubDataRow(r);
            }

            #endregion
        }

        /// <summary>
        /// 绑定列表子表数据
        /// </summary>
        /// <param name="r"></param>
        protected virtual void BindListSubDataRow(DataRow r)
        {
            // Binds the child tables of a LIST row. With the sheet tag @ContainDetail set to "1"
            // every child row gets its own row before pageEnd; otherwise only the first child row
            // is shown in place.
            if (r == null)
            {
                return;
            }

            if (r.Table.Columns.Contains("ID") == false)
            {
                return;
            }

            SheetView Sheet = this.Cell.CellActiveSheet;

            string ParentTableName = r.Table.TableName.ToUpper();


            string ParentID = r["ID"].ToString();
            // The parent code is taken from the row when the query selected it, which saves a
            // lookup.
            string SCPT = "";

            if (r.Table.Columns.Contains("SYSTEM_DEFAULT_NORM_CODE"))
            {
                SCPT = r["SYSTEM_DEFAULT_NORM_CODE"].ToString();
            }


            // Child tables come from the content relation tree.
            TreeNode TableNode = NormUtility.GetNode(_TableRelationTree, ParentTableName);
            if (TableNode == null)
            {
                return;
            }

            for (int i = 0; i < TableNode.Nodes.Count; i++)
            {
                string TableName = TableNode.Nodes[i].Name;

                // A child table missing from either dictionary ends the whole method, leaving
                // later siblings unbound.
                if (!_TableSelectItems.ContainsKey(TableName))
                {
                    return;
                }

                if (!_TableColumns.ContainsKey(TableName))
                {
                    return;
                }

                // The code is looked up only while SCPT is empty.
                if (string.IsNullOrEmpty(SCPT))
                {
                    string sql = "select SYSTEM_DEFAULT_NORM_CODE from " + ParentTableName + " where ID = '" + SqlValue(ParentID) + "'";
                    object o = DACClient.ExcuteScalar(sql);
                    if (o != null)
                    {
                        SCPT = o.ToString();
                    }
                }


                // Children of the whole code subtree are selected through their SCPT, as in
                // BindCellSubDataRow.
                string Sql = "select ID from " + ParentTableName + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + SqlValue(SCPT) + "%'";

                string REFWHERE = TableName + ".SCPT IN (" + Sql + ")";



                try
                {
                    //开始加装默认的过滤设置
                    if (_DefaultConditions.ContainsKey(TableName))
                    {
                        // A default filter that cannot be read is skipped by the empty catch
                        // below.
                        DataSet Conditions = NormUtility.GetConditionStruct();
                        NormUtility.DeSerialize(Conditions, _DefaultConditions[TableName]);


                        if (Conditions != null && Conditions.Tables.Count > 0)
                        {
                            string DfCondition = Conditions.Tables[0].Rows[0][0].ToString();

                            if (!string.IsNullOrEmpty(DfCondition))
                            {
                                REFWHERE = REFWHERE + " AND (" + DfCondition + ")";
                            }
                        }
                    }

                }
                catch
                {
                }




                string SelectItems = _TableSelectItems[TableName];


                Sql = "select " + SelectItems + " from " + TableName + " where " + REFWHERE;

                // ORDER BY is added only when ".ID," appears in the SQL.
                if (Sql.IndexOf(".ID,") != -1)
                {
                    Sql = Sql + " ORDER BY SYSTEM_DEFAULT_NORM_CODE";
                }

                DataSet ResultSet = DACClient.GetDataSet(Sql);

                // A failed query becomes a one-row DBNull VALUE table.
                if (ResultSet == null)
                {
                    ResultSet = new DataSet();

                    DataTable Table = new DataTable();
                    Table.Columns.Add(new DataColumn("VALUE", typeof(Decimal)));
                    DataRow RowX = Table.NewRow();
                    RowX[0] = DBNull.Value;

                    Table.Rows.Add(RowX);
                    Table.AcceptChanges();

                    ResultSet.Tables.Add(Table);
                }

                // An empty result gets one blank row, so the tagged cells are cleared.
                if (ResultSet.Tables[0].Rows.Count == 0)
                {
                    DataRow Row = ResultSet.Tables[0].NewRow();
                    ResultSet.Tables[0].Rows.Add(Row);
                }


                if (ResultSet.Tables[0].Rows.Count > 0)
                {
                    // The sheet-level @ContainDetail tag chooses between listing every child row
                    // ("1") and showing only the first one.
                    Cyroto.Common.Encoder.TagerStruct SubTag = Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(Sheet, -1, -1, "@ContainDetail");
                    if (SubTag.Content == "1")
                    {
                        for (int j = 0; j < ResultSet.Tables[0].Rows.Count; j++)
                        {
                            List<IRPTTager> Tagers = _TableColumns[TableName];
                            if (Tagers.Count == 0)
                            {
                                return;
                            }

                            // A table with no tags, or a negative first row, ends the method.
                            int ListRow = Tagers[0].X;

                            if (ListRow < 0)
                            {
                                return;
                            }

                            // Detail rows go just above the page end row.
                            int ListRowIndex = pageEnd - 1;

                            if (j > 0)
                            {
                                // For j > 0 one row is inserted at pageEnd - 1; with pageEnd 12 it
                                // goes in at row 11.
                                Sheet.AddRows(ListRowIndex, 1);



                                for (int k = 0; k < Sheet.ColumnCount; k++)
                                {

                                    // Only the cell text of the row above is copied, not its
                                    // formats.
                                    Sheet.Cells[ListRowIndex, k].Text = Sheet.Cells[ListRowIndex - 1, k].Text;
                                }

                                // NormUtility.RefreshAfterAddRows is told that one row was added
                                // below the copied row.
                                NormUtility.RefreshAfterAddRows(ListRowIndex - 1, 1, Sheet);

                                // The page end moves down one row, so the next detail row is
                                // inserted below this one.
                                pageEnd++;

                                // Positions are read again so the bind below writes to the new
                                // row.
                                RefreshListRelationDic();
                            }

                            DataRow ChildRow = ResultSet.Tables[0].Rows[j];

                            BindListDataRow(ChildRow, false);

                            string ResultTableName = ResultSet.Tables[0].TableName.ToUpper();

                            if (_TableConditonColumns.ContainsKey(ResultTableName))
                            {
                                List<IRPTTager> ConditonColumns = _TableConditonColumns[ResultTableName];

                                TreeView RelationTree = null;
                                if (this.smartTabControl1.SelectedItem == TabPage_DesignertimeTree)
                                {
                                    RelationTree = this.cyrotoTreeView_DesignertimeTree;
                                }
                                else
                                {
                                    RelationTree = this.cyrotoTreeView_RimtimeTree;
                                }

                                TreeNode SeleNode = null;
                                if (RelationTree != null)
                                {
                                    SeleNode = RelationTree.SelectedNode;
                                }

                                NormUtility.BindConditionCell(Sheet, ResultTableName, SeleNode, ConditonColumns, 0);
                            }

                            ShowGlobalFields(Sheet);

                            // Recurses into the child row's children.
                            BindListSubDataRow(ChildRow);

                        }
                    }
                    else
                    {
                        // Without detail mode only the first child row is bound.
                        DataRow ChildRow = ResultSet.Tables[0].Rows[0];

                        List<IRPTTager> Tagers = _TableColumns[TableName];

                        if (Tagers.Count == 0)
                        {
                            return;
                        }

                        int ListRow = Tagers[0].X;

                        if (ListRow < 0)
                        {
                            return;
                        }

                        BindListDataRow(ChildRow, false);



                        string ResultTableName = ResultSet.Tables[0].TableName.ToUpper();

                        if (_TableConditonColumns.ContainsKey(ResultTableName))
                        {
                            List<IRPTTager> ConditonColumns = _TableConditonColumns[ResultTableName];

                            TreeView RelationTree = null;
                            if (this.smartTabControl1.SelectedItem == TabPage_DesignertimeTree)
                            {
                                RelationTree = this.cyrotoTreeView_DesignertimeTree;
                            }
                            else
                            {
                                RelationTree = this.cyrotoTreeView_RimtimeTree;
                            }

                            TreeNode SeleNode = null;
                            if (RelationTree != null)
                            {
                                SeleNode = RelationTree.SelectedNode;
                            }

                            NormUtility.BindConditionCell(Sheet, ResultTableName, SeleNode, ConditonColumns, 0);
                        }
                        ShowGlobalFields(Sheet);


                        // Grandchildren are bound for that first row as well.
                        BindListSubDataRow(ChildRow);
                    }
                }
            }
        }

        protected virtual void BindListOutRow(DataRow r)
        {
            // Binds one title-area row, used for the first row of each table that
            // GetListNodeOutCondition returned.
            if (r == null)
            {
                return;
            }

            string TableName = r.Table.TableName.ToUpper();

            SheetView Sheet = this.Cell.CellActiveSheet;

            if (HereViewType == RPTTYPE.LIST)
            {
                // Only title tables are bound here.
                if (!_TitleTableColumns.ContainsKey(TableName))
                {
                    return;
                }

                List<IRPTTager> Tagers = _TitleTableColumns[TableName];
                for (int i = 0; i < Tagers.Count; i++)
                {
                    string Content = Tagers[i].Content;
                    string[] Items = Cyroto.Common.Split.Spliter.SplitString(Content, ".");
                    string FlagTable = Items[0];
                    string Name = Items[1];

                    #region 新加代码
                    int indexOfBracketLeft = FlagTable.IndexOf("(");
                    if (indexOfBracketLeft != -1)
                    {
                        FlagTable = FlagTable.Substring(indexOfBracketLeft + 1, FlagTable.Length - indexOfBracketLeft - 1);
                    }
                    int indexOfBracketRight = Name.IndexOf(")");
                    if (indexOfBracketRight != -1)
                    {
                        Name = Name.Substring(0, indexOfBracketRight);
                    }
                    #endregion




                    string TableName1 = FlagTable;
                    string strDispType = Cyroto.Client.BizCommon.GetColDispType(FlagTable, Name);
                    string ColumnName = Name;

                    int X = Tagers[i].X;
                    int Y = Tagers[i].Y;

                    if (r.Table.Columns.Contains("ID") == true)
                    {
                        string mainId = r["ID"].ToString();

                        if ((X < 0) || (Y < 0))
                        {
                            continue;
                        }

                        if ((strDispType == "IMAGEUSER") ||
                            (strDispType == "BIGBINARY") ||
                            (strDispType == "PICTURE")
                            )
                        {
                            //不是二进制数据。这是要重新取一下
                            //表名，ID，字段名
                            bool refresh = false;

                            if ((r[ColumnName] == null) || (r[ColumnName] == DBNull.Value))
                            {
                                refresh = true;
                            }

                            if (r[ColumnName] is byte[])
                            {
                                byte[] imageTemp = r[ColumnName] as byte[];
                                if (imageTemp.Length == 0)
                                {
                                    refresh = true;
                                }
                            }

                            if (refresh)
                            {
                                byte[] imageValue = DataUtility.GetBinaryData(TableName1, "ID", mainId, ColumnName, 10240);

                                object Value = imageValue;
                                if (Value == null)
                                {
                                    Value = DBNull.Value;
                                }

                                r[ColumnName] = Value;
                            }
                        }

                        if (strDispType == "BIGTEXT")
                        {
                            bool refresh = false;
                            if ((r[ColumnName] == null) || (r[ColumnName] == DBNull.Value))
                            {
                                refresh = true;
                            }

                            if (r[ColumnName] is string)
                            {
                                string bigText = r[ColumnName].ToString();
                                if (string.IsNullOrEmpty(bigText))
                                {
                                    refresh = true;
                                }
                            }

                            if (refresh)
                            {
                                string bigText = DataUtility.GetTxtDatas(TableName1, "ID", mainId, ColumnName, 10240);

                                object Value = bigText;
                                if (Value == null)
                                {
                                    Value = DBNull.Value;
                                }

                                r[ColumnName] = Value;
                            }
                        }
                    }


                    if (r.Table.Columns.Contains(ColumnName))
                    {
                        Sheet.Cells[X, Y].Value = r[ColumnName];
                    }
                    else if (r.Table.Columns.Count > 0)
                    {
                        // When the named column is missing, the row's first column is used, so
                        // one-column results such as the DBNull VALUE table still fill the cell.
                        Sheet.Cells[X, Y].Value = r[0];
                    }
                }
            }
        }


        #region 保存
        #region 属性

        /// <summary>
        /// 当前表
        /// </summary>
        public virtual System.Windows.Forms.TreeView TableRelationTree
        {
            // Exposes the content relation tree; its first root is the main table for RefreshData.
            // A replaced tree is read by every method through _TableRelationTree.
            get
            {
                return _TableRelationTree;
            }
            set
            {
                _TableRelationTree = value;
            }
        }


        #endregion

        //保存
        private void SaveRPT()
        {
            // A sheet without output cannot be saved.
            if (!HaveCompute)
            {
                ClassBases.MessageBoxs.ShowWarningMessage("尚未输出报表，不能保存！");
                return;
            }

            SheetView Sheet = this.Cell.CellActiveSheet;

            // The save type tells SaveCellRPT and SaveListRPT whether to always add (@ADD) or to
            // update the row matched by the relation columns.
            string RPTSAVETYPE = NormUtility.GetRPTSaveType(Sheet);

            RPTTYPE RPTTYPE = NormUtility.GetRPTViewType(Sheet);

            // Save columns map sheet cells to target columns, and relation columns map target key
            // columns to the cells that hold their values.
            List<IRPTTager> RPTSaveCols = NormUtility.GetRPTSaveNormColumns(Sheet);
            Dictionary<IRPTTager, IRPTTager> RPTRelationCols = NormUtility.GetRPTSaveRelations(Sheet);

            // Without a relation the target row cannot be found or keyed.
            if (RPTRelationCols.Count == 0)
            {

                ClassBases.MessageBoxs.ShowWarningMessage("没有定义报表与保存目标表单之间的关系，不能保存!");
                return;
            }

            // The layout type is read again from the sheet rather than taken from HereViewType.
            if (RPTTYPE == RPTTYPE.LIST)
            {
                SaveListRPT(Sheet, RPTSAVETYPE, RPTSaveCols, RPTRelationCols);
            }

            if (RPTTYPE == RPTTYPE.CELL)
            {
                SaveCellRPT(Sheet, RPTSAVETYPE, RPTSaveCols, RPTRelationCols);
            }
        }


        private void SaveCellRPT(SheetView sheet, string saveMode, List<IRPTTager> RPTSaveCols, Dictionary<IRPTTager, IRPTTager> RPTRelationCols)
        {
            string SaveToTableName = "";
            // Builds the key filter from the relation cells; SaveToTableName comes from the table
            // part of the relation keys.
            string Where = GetCondition(RPTRelationCols, out SaveToTableName);


            // An empty filter, for example when every relation cell is null, stops the save.
            if (string.IsNullOrEmpty(Where) || (string.IsNullOrEmpty(SaveToTableName)))
            {
                System.Windows.Forms.MessageBox.Show("关系定义不正确，不能保存！");
                return;
            }

            //拼接SQl查询。 SELECT A.ID FROM COM_GK_BASE WHERE TJNY = '2012-01-01 00:00:;00'
            string Sql = "SELECT ";
            // The columns fetched are the save columns NormUtility.GetRPTSaveCols reports for the
            // sheet.
            Sql += NormUtility.GetRPTSaveCols(sheet);
            Sql += " FROM " + SaveToTableName;

            // @ADD selects no rows, so a new row is always created; any other mode edits the row
            // the filter matches.
            if (saveMode == "@ADD")
            {
                Sql += " WHERE 1<>1 ";
            }
            else
            {
                Sql += " WHERE " + Where;
            }

            // The result is expected to hold at least one table; no null check is made.
            DataSet DataSet = DACClient.GetDataSet(Sql);

            DataRow NewRow = null;
            bool useDefaultCode = false;
            // A new row gets a GUID, the next code from GetCodeColNextCode and an empty SCPT.
            if (DataSet.Tables[0].Rows.Count == 0)
            {
                NewRow = DataSet.Tables[0].NewRow();
                NewRow["ID"] = Guid.NewGuid().ToString();
                // GetCodeColNextCode sets useDefaultCode through ref; the value is not used
                // afterwards.
                NewRow["SYSTEM_DEFAULT_NORM_CODE"] = Cyroto.Client.BizCommon.GetCodeColNextCode(SaveToTableName, "SYSTEM_DEFAULT_NORM_CODE","", ref useDefaultCode);
                NewRow["SCPT"] = "";
                DataSet.Tables[0].Rows.Add(NewRow);
            }
            else
            {
                NewRow = DataSet.Tables[0].Rows[0];
            }


            // Copies the tagged cell values into the row.
            BindData(NewRow, RPTSaveCols);



            // Only changed rows are sent; no change gives null and a warning.
            DataSet Chanded = DataSet.GetChanges();
            if (Chanded == null)
            {
                ClassBases.MessageBoxs.ShowWarningMessage("没有数据，无法保存！");

                return;
            }

            // UpdateRows100 returns -1 on failure; any other value is reported as success.
            int r=DACClient.UpdateRows100(Chanded);

            if (r != -1)
            {

                ClassBases.MessageBoxs.ShowInfoMessage("保存成功！");
            }
            else
            {
                ClassBases.MessageBoxs.ShowWarningMessage("保存失败！");
            }
        }


        private void SaveListRPT(SheetView sheet, string saveMode, List<IRPTTager> RPTSaveCols, Dictionary<IRPTTager, IRPTTager> RPTRelationCols)
        {
            // Number of record blocks: for content 5, contentCount 3 and pageEnd 15 this is (15 -
            // 5) / 3 = 3 by integer division. A contentCount of zero makes this division throw.
            int RowCount = (pageEnd - content) / (contentCount);

            // The loop runs RowCount - 1 times; with RowCount 3 it runs for i = 0 and 1.
            int AddRowCount = RowCount - 1;

            DataSet AllData = null;

            // Each pass builds and fills one target row from one record block.
            for (int i = 0; i < AddRowCount; i++)
            {
                //拼接SQl查询。 SELECT A.ID FROM COM_GK_BASE WHERE TJNY = '2012-01-01 00:00:;00'

                int offsetStart = pageEnd - (AddRowCount - i) * contentCount;

                // offsetAddCount is the row shift for block i (0, 3, 6 for contentCount 3), and
                // offsetStart is pageEnd minus the remaining blocks, 15 - 2 * 3 = 9 then 12 in the
                // same example.
                int offsetAddCount = i * contentCount;

                string SaveToTableName = "";
                // The relation cells for this block are read with the shift offsetAddCount.
                string Where = GetCondition(RPTRelationCols, offsetAddCount, offsetStart, out SaveToTableName);


                if (string.IsNullOrEmpty(Where) || (string.IsNullOrEmpty(SaveToTableName)))
                {
                    System.Windows.Forms.MessageBox.Show("关系定义不正确，不能保存！");
                    return;
                }


                string Sql = "SELECT ";
                Sql += NormUtility.GetRPTSaveCols(sheet);
                Sql += " FROM " + SaveToTableName;

                // @ADD again selects no rows, so every block becomes a new row.
                if (saveMode == "@ADD")
                {
                    Sql += " WHERE 1<>1 ";
                }
                else
                {
                    Sql += " WHERE " + Where;
                }

                DataSet DataSet = DACClient.GetDataSet(Sql);

                DataRow NewRow = null;
                bool useDefaultCode =false;
                if (DataSet.Tables[0].Rows.Count == 0)
                {
                    NewRow = DataSet.Tables[0].NewRow();
                    NewRow["ID"] = Guid.NewGuid().ToString();
                    NewRow["SYSTEM_DEFAULT_NORM_CODE"] = Cyroto.Client.BizCommon.GetCodeColNextCode(SaveToTableName, "SYSTEM_DEFAULT_NORM_CODE","", ref useDefaultCode);
                    NewRow["SCPT"] = "";
                    DataSet.Tables[0].Rows.Add(NewRow);
                }
                else
                {
                    NewRow = DataSet.Tables[0].Rows[0];
                }


                // The save cells are read at Tager.X - offsetStart + offsetAddCount.
                BindData(NewRow, RPTSaveCols, offsetAddCount, offsetStart);

                // AllData starts as an empty copy of the first block's schema, and every block is
                // merged into it.
                if (AllData == null)
                {
                    AllData = DataSet.Clone();
                }

                // The merge keeps the row states, so new rows stay added and edited rows stay
                // modified.
                AllData.Merge(DataSet);
            }



            // With no pass of the loop (RowCount of 1 or less) AllData stays null and the warning
            // is shown.
            DataSet Chanded = AllData;
            if (Chanded == null)
            {
                ClassBases.MessageBoxs.ShowWarningMessage("没有数据，无法保存！");

                return;
            }

            // All blocks are sent in one UpdateRows100 call; -1 means failure.
            int r = DACClient.UpdateRows100(Chanded);

            if (r != -1)
            {

                ClassBases.MessageBoxs.ShowInfoMessage("保存成功！");
            }
            else
            {
                ClassBases.MessageBoxs.ShowWarningMessage("保存失败！");
            }
        }

        private void BindData(DataRow r, List<IRPTTager> RPTSaveCols)
        {
            // Copies each save cell into the row column named after the dot in the tag content.
            SheetView Sheet = this.Cell.CellActiveSheet;

            for (int i = 0; i < RPTSaveCols.Count; i++)
            {
                IRPTTager Tager = RPTSaveCols[i];

                int x = Tager.X;
                int y = Tager.Y;

                // Reads the cell's Value, not its display text.
                object cellValue = Sheet.Cells[x, y].Value;

                // Empty cells are stored as DBNull.
                if (cellValue == null)
                {
                    cellValue = DBNull.Value;
                }

                string Col = Tager.Content;

                string[] Items = Cyroto.Common.Split.Spliter.SplitString(Col, ".");

                // Contents without a Table.Column form are skipped.
                if (Items.Length < 2)
                {
                    continue;
                }

                string TableName = Items[0];
                string Name = Items[1];

                try
                {

                    // Assignment throws when the value cannot be converted or the column is
                    // missing; the catch below handles both.
                    r[Name] = cellValue;
                }
                catch
                {
                    try
                    {
                        // Numeric columns that rejected the value get 0 and binary columns get
                        // DBNull; other types keep their previous value, and a missing column is
                        // skipped silently.
                        Type DataType = r.Table.Columns[Name].DataType;

                        if ((DataType == typeof(int)) ||
                            (DataType == typeof(long)) ||
                            (DataType == typeof(short)) ||
                            (DataType == typeof(decimal))
                            )
                        {
                            r[Name] = 0;
                        }

                        if (DataType == typeof(byte[]))
                        {
                            r[Name] = DBNull.Value;
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        private void BindData(DataRow r, List<IRPTTager> RPTSaveCols, int NowAddRowCount, int TotalAddRowCount)
        {
            // Block version of BindData for list saves: the row read is moved by the two offsets.
            SheetView Sheet = this.Cell.CellActiveSheet;

            for (int i = 0; i < RPTSaveCols.Count; i++)
            {
                IRPTTager Tager = RPTSaveCols[i];

                // With Tager.X 20, TotalAddRowCount 9 and NowAddRowCount 3, the cell read is row
                // 20 - 9 + 3 = 14.
                int x = Tager.X - TotalAddRowCount;
                int y = Tager.Y;

                // The record block offset is added after the base offset is subtracted.
                x = x + NowAddRowCount;

                object cellValue = Sheet.Cells[x, y].Value;

                if (cellValue == null)
                {
                    cellValue = DBNull.Value;
                }

                string Col = Tager.Content;

                string[] Items = Cyroto.Common.Split.Spliter.SplitString(Col, ".");

                if (Items.Length < 2)
                {
                    continue;
                }

                string TableName = Items[0];
                string Name = Items[1];

                try
                {

                    r[Name] = cellValue;
                }
                catch
                {
                    try
                    {
                        Type DataType = r.Table.Columns[Name].DataType;

                        if ((DataType == typeof(int)) ||
                            (DataType == typeof(long)) ||
                            (DataType == typeof(short)) ||
                            (DataType == typeof(decimal))
                            )
                        {
                            r[Name] = 0;
                        }

                        if (DataType == typeof(byte[]))
                        {
                            r[Name] = DBNull.Value;
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }


        private string GetCondition(Dictionary<IRPTTager, IRPTTager> RPTRelationCols, out string SaveToTableName)
        {
            // Builds "col = value AND ..." from each relation pair: the key tag names the target
            // column and the value tag's cell supplies the value. SaveToTableName ends as the
            // table of the last usable key.
            SaveToTableName = "";
            string Where = "";

            SheetView Sheet = this.Cell.CellActiveSheet;

            // Keys are copied into an array so they can be indexed.
            IRPTTager[] Tagers = new IRPTTager[RPTRelationCols.Keys.Count];
            RPTRelationCols.Keys.CopyTo(Tagers, 0);


            for (int i = 0; i < Tagers.Length; i++)
            {
                IRPTTager KeyTager = Tagers[i];
                IRPTTager ValueTaqger = RPTRelationCols[KeyTager];

                // The value comes from the cell at the value tag's position.
                int x = ValueTaqger.X;
                int y = ValueTaqger.Y;

                object cellValue = Sheet.Cells[x, y].Value;

                // Null cells add no clause.
                if (cellValue == null)
                {
                    continue;
                }

                string Col = KeyTager.Content;

                string[] Items = Cyroto.Common.Split.Spliter.SplitString(Col, ".");

                if (Items.Length < 2)
                {
                    continue;
                }

                string TableName = Items[0];
                string Name = Items[1];

                // Each usable key overwrites the target table name.
                SaveToTableName = TableName;

                // The column's display type chooses numeric or quoted SQL.
                string strDispType = Cyroto.Client.BizCommon.GetColDispType(TableName, Name);

                if ((strDispType == "BOOL") ||
                    (strDispType == "CURRENCY") ||
                    (strDispType == "INT") ||
                    (strDispType == "DECIMAL") ||
                    (strDispType == "SHORT") ||
                    (strDispType == "LONG"))
                {
                    // Numeric and boolean columns are written through SqlNumber; for example T.QTY
                    // = 12 AND.
                    Where = Where + Col + " = " + SqlNumber(cellValue) + " AND ";

                }
                else if ((strDispType == "IMAGEUSER") ||
                    (strDispType == "BIGBINARY") ||
                    (strDispType == "PICTURE"))
                {
                    // Image and binary columns add no clause.
                    continue;
                }
                else
                {
                    // Other types are compared as quoted text with doubled quotes; for example
                    // T.CODE = 'A''1' AND.
                    Where = Where + Col + " = '" + SqlValue(cellValue.ToString()) + "' AND ";
                }
            }

            // Trims whitespace and then every trailing A, N or D character; "T.CODE = 'X' AND "
            // becomes "T.CODE = 'X' ".
            Where = Where.Trim().TrimEnd("AND".ToCharArray());


            return Where;

        }

        private string GetCondition(Dictionary<IRPTTager, IRPTTager> RPTRelationCols, int NowAddRowCount, int TotalAddRowCount, out string SaveToTableName)
        {
            // Block version of GetCondition for list saves; only NowAddRowCount shifts the cell
            // read.
            SaveToTableName = "";
            string Where = "";

            SheetView Sheet = this.Cell.CellActiveSheet;

            IRPTTager[] Tagers = new IRPTTager[RPTRelationCols.Keys.Count];
            RPTRelationCols.Keys.CopyTo(Tagers, 0);


            for (int i = 0; i < Tagers.Length; i++)
            {
                IRPTTager KeyTager = Tagers[i];
                IRPTTager ValueTaqger = RPTRelationCols[KeyTager];

                int x = ValueTaqger.X;
                int y = ValueTaqger.Y;

                // The value cell is read NowAddRowCount rows below the tag's position;
                // TotalAddRowCount is not used in this method.
                x = x + NowAddRowCount;

                object cellValue = Sheet.Cells[x, y].Value;

                if (cellValue == null)
                {
                    continue;
                }

                string Col = KeyTager.Content;

                string[] Items = Cyroto.Common.Split.Spliter.SplitString(Col, ".");

                if (Items.Length < 2)
                {
                    continue;
                }

                string TableName = Items[0];
                string Name = Items[1];

                SaveToTableName = TableName;

                string strDispType = Cyroto.Client.BizCommon.GetColDispType(TableName, Name);

                if ((strDispType == "BOOL") ||
                    (strDispType == "CURRENCY") ||
                    (strDispType == "INT") ||
                    (strDispType == "DECIMAL") ||
                    (strDispType == "SHORT") ||
                    (strDispType == "LONG"))
                {
                    Where = Where + Col + " = " + SqlNumber(cellValue) + " AND ";

                }
                else if ((strDispType == "IMAGEUSER") ||
                    (strDispType == "BIGBINARY") ||
                    (strDispType == "PICTURE"))
                {
                    continue;
                }
                else
                {
                    Where = Where + Col + " = '" + SqlValue(cellValue.ToString()) + "' AND ";
                }
            }

            // Removes the final " AND" in the same way as the overload above.
            Where = Where.Trim().TrimEnd("AND".ToCharArray());

            return Where;

        }
        #endregion





        #region 右键菜单

        /// <summary>
        /// 右键菜单打开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void context_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sets which report items of the context menu are enabled for the active cell before
            // the menu opens.
            if (Cell.Cell == null)
            {
                e.Cancel = true;
            }
            // @ADDSUBFILTER is disabled first and enabled again below only for columns on a
            // non-main table.
            this.SetToolItemEnable("@ADDSUBFILTER", false, true);

            FarPoint.Win.Spread.SheetView sheet = Cell.Cell.ActiveSheet;
            if (sheet == null)
            {
                e.Cancel = true;
            }

            int row = sheet.ActiveRowIndex;
            int col = sheet.ActiveColumnIndex;


            // Finds the column tag under the active cell; a cell without a tag disables the filter
            // and tree items.
            IRPTTager Tager = NormUtility.GetRPTColumnTager(sheet, row, col);

            if (Tager == null)
            {
                this.SetToolItemEnable("@ADDFILTER", false, true);
                this.SetToolItemEnable("@ADDTREE", false, true);
                return;
            }

            string Content = Tager.Content;
            string[] Items = Cyroto.Common.Split.Spliter.SplitString(Content, ".");
            string FlagTable = Items[0];
            string Name = Items[1];


            // Only cells with a normal column tag can be filtered or used for a tree; large text
            // and binary types cannot be filtered.
            if (NormUtility.HaveNormColumn(sheet, row, col))
            {
                //有参照或字典， 并且是可编辑的工作区域

                string strDispType = Cyroto.Client.BizCommon.GetColDispType(FlagTable, Name);

                if ((strDispType == "BIGTEXT") ||
                    (strDispType == "IMAGEUSER") ||
                    (strDispType == "BIGBINARY") ||
                    (strDispType == "PICTURE")
                    )
                {
                    this.SetToolItemEnable("@ADDFILTER", false, true);
                }
                else
                {
                    this.SetToolItemEnable("@ADDFILTER", true, true);
                }

            }
            else
            {
                this.SetToolItemEnable("@ADDFILTER", false, true);

                this.SetToolItemEnable("@ADDTREE", false, true);
                return;
            }





            // Without a relation tree there is no main table, so both items are disabled.
            if (_TableRelationTree.Nodes.Count == 0)
            {
                this.SetToolItemEnable("@ADDFILTER", false, true);

                this.SetToolItemEnable("@ADDTREE", false, true);
            }
            else
            {
                // The main table is the first root of the relation tree.
                string TableName = _TableRelationTree.Nodes[0].Name;

                // Columns on other tables can only get a sub-table filter.
                if (FlagTable != TableName)
                {
                    this.SetToolItemEnable("@ADDFILTER", false, true);

                    this.SetToolItemEnable("@ADDTREE", false, true);

                    this.SetToolItemEnable("@ADDSUBFILTER", true, true);
                }
                else
                {
                    this.SetToolItemEnable("@ADDSUBFILTER", false, true);

                    // Main-table columns allow @ADDTREE only when their reference XML has a
                    // DOCUMENTTYPE of REF_SHEET or REF_DICTIONARY.
                    string XMLStr = NormUtility.GetRefXml(FlagTable, Name);

                    if (string.IsNullOrEmpty(XMLStr))
                    {
                        this.SetToolItemEnable("@ADDTREE", false, true);
                    }
                    else
                    {
                        // Only the first DOCUMENTTYPE element of the XML is read.
                        string DocumentType = XmlCoder.GetFistNodeInnerText(XMLStr, "DOCUMENTTYPE");

                        if ((DocumentType != "REF_SHEET") &&
                            (DocumentType != "REF_DICTIONARY"))
                        {
                            this.SetToolItemEnable("@ADDTREE", false, true);
                        }
                        else
                        {
                            this.SetToolItemEnable("@ADDTREE", true, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void context_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag, such as separators, do nothing.
            if (e.ClickedItem.Tag == null)
            {
                return;
            }

            // The menu is hidden before the action runs, since actions may open dialogs.
            ContextMenuStrip_Main.Visible = false;

            CyrotoMessage Message = new CyrotoMessage()
            {
                TypeFlag = e.ClickedItem.Tag.ToString()
            };
            // The item's Tag becomes the message flag, so menu items reach InvokeMessage exactly
            // as toolbar flags do.
            InvokeMessage(Message);
        }

        /// <summary>
        /// 设置右键菜单里面增加
        /// </summary>
        private void SetContextMenu(FarPoint.Win.Spread.FpSpread fpSpread)
        {
            #region 设置spread的右键菜单
            // Adds the report items to the shared context menu and attaches it to the spread.
            ContextMenuStrip context = this.ContextMenuStrip_Main;

            ToolStripMenuItem item;

            // Items are checked by Name, so repeated calls do not add them twice.
            if (!context.Items.ContainsKey("@ADDTREE"))
            {


                item = new ToolStripMenuItem();

                item.Text = "添加到动态树(&T)";
                item.ToolTipText = "添加到动态树";
                item.Tag = "@ADDTREE";
                item.Name = "@ADDTREE";
                item.Image = Cyroto.Client.Resources.IcoResource.RedCell;
                context.Items.Add(item);



                context.Items.Add(new ToolStripSeparator());

            }


            if (!context.Items.ContainsKey("@ADDFILTER"))
            {

                item = new ToolStripMenuItem();

                item.Text = "添加筛选条件(&C)";
                item.ToolTipText = "添加筛选条件";
                item.Tag = "@ADDFILTER";
                item.Name = "@ADDFILTER";
                item.Image = Cyroto.Client.Resources.IcoResource.Add;
                context.Items.Add(item);
            }



            // Separators outside the checks are added on every call.
            context.Items.Add(new ToolStripSeparator());

            if (!context.Items.ContainsKey("@ADDSUBFILTER"))
            {

                item = new ToolStripMenuItem();

                item.Text = "添加子表条件(&C)";
                item.ToolTipText = "添加子表条件";
                item.Tag = "@ADDSUBFILTER";
                item.Name = "@ADDSUBFILTER";
                item.Image = Cyroto.Client.Resources.IcoResource.Add;
                context.Items.Add(item);

            }


            context.Items.Add(new ToolStripSeparator());




            if (!context.Items.ContainsKey("@ADDCHART"))
            {

                item = new ToolStripMenuItem();

                item.Text = "设置图表(&P)";
                item.ToolTipText = "设置图表";
                item.Tag = "@ADDCHART";
                item.Name = "@ADDCHART";
                item.Image = Cyroto.Client.Resources.IcoResource.Chart;
                context.Items.Add(item);
            }




            if (!context.Items.ContainsKey("@DELCHART"))
            {

                item = new ToolStripMenuItem();

                item.Text = "删除图表(&P)";
                item.ToolTipText = "删除图表";
                item.Tag = "@DELCHART";
                item.Name = "@DELCHART";
                item.Image = Cyroto.Client.Resources.IcoResource.del;
                context.Items.Add(item);
            }


            // The spread now shows this menu on right-click.
            fpSpread.ContextMenuStrip = context;




            // Removing the handlers before adding them keeps a single subscription when this
            // method runs again.
            context.ItemClicked -= new ToolStripItemClickedEventHandler(context_ItemClicked);
            context.ItemClicked += new ToolStripItemClickedEventHandler(context_ItemClicked);
            context.Opening -= new System.ComponentModel.CancelEventHandler(context_Opening);
            context.Opening += new System.ComponentModel.CancelEventHandler(context_Opening);

            #endregion
        }

        /// <summary>
        /// 增加动态树
        /// </summary>
        private void AddNormREFTree()
        {
            //1。根据上级表和上级的字段。来取得XML文件

            SheetView Sheet = this.Cell.Cell.ActiveSheet;

            // The active cell of the sheet decides which column the tree is built from.
            int row = Sheet.ActiveRowIndex;
            int col = Sheet.ActiveColumnIndex;


            // A cell without a column tag only disables @ADDTREE.
            IRPTTager Tager = NormUtility.GetRPTColumnTager(Sheet, row, col);

            if (Tager == null)
            {
                this.SetToolItemEnable("@ADDTREE", false, true);
                return;
            }


            string Content = Tager.Content;

            string[] Items = Cyroto.Common.Split.Spliter.SplitString(Content, ".");
            string FlagTable = Items[0];
            string Name = Items[1];

            // The reference XML of Table.Column describes what the column refers to; no XML means
            // nothing to add.
            string XMLStr = NormUtility.GetRefXml(FlagTable, Name);
            if (string.IsNullOrEmpty(XMLStr))
            {
                return;
            }


            // The document type chooses between a sheet reference tree and a dictionary tree.
            string DocumentType = XmlCoder.GetFistNodeInnerText(XMLStr, "DOCUMENTTYPE");

            // For a sheet reference, NormUtility.AddREFTreeToCache registers the tree and returns
            // its name; an empty name leaves the runtime tree unchanged.
            if (DocumentType == "REF_SHEET")
            {
                // The returned name is the tree the new runtime tree loads.
                string TreeName = NormUtility.AddREFTreeToCache(XMLStr);

                if (!string.IsNullOrEmpty(TreeName))
                {
                    //保存到当前导航树上去

                    //先清空当前的动态树
                    this.TabPage_RuntimeTree.Controls.Clear();
                    // The old runtime tree is disposed and replaced by a new control, so nodes and
                    // handlers from an earlier tree do not remain.
                    cyrotoTreeView_RimtimeTree.Dispose();

                    //new一个YqunTreeView对象.

                    cyrotoTreeView_RimtimeTree = new CyrotoTreeView() { Dock = DockStyle.Fill };
                    // The new control is docked inside the runtime tab.
                    this.TabPage_RuntimeTree.Controls.Add(cyrotoTreeView_RimtimeTree);



                    // The new control gets the same double-click and SheetsSetted handlers, so it
                    // outputs and loads like the old one; label editing is not enabled for it.
                    cyrotoTreeView_RimtimeTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick);
                    cyrotoTreeView_RimtimeTree.SheetsSetted += new SheetSetted(cyrotoTreeView_DesignertimeTree_SheetsSetted);

                    cyrotoTreeView_RimtimeTree.HideSelection = false;


                    // Reuses the control's existing sheet set when there is one.
                    SheetSet SheetSet = cyrotoTreeView_RimtimeTree.关联表单;
                    if (SheetSet == null)
                    {
                        SheetSet = new SheetSet();
                    }

                    // A single tag holding the tree name is set.
                    SheetSet.Sheets = new SheetSetTager[] { new SheetSetTager() { TreeName = TreeName } };


                    // The handlers are attached before this assignment, so a SheetsSetted event
                    // raised by it reaches LoadNavigateTree.
                    cyrotoTreeView_RimtimeTree.关联表单 = SheetSet;
                }

            }
            else if (DocumentType == "REF_DICTIONARY")
            {
                //清空当前导航树
                this.TabPage_RuntimeTree.Controls.Clear();
                // Dictionary references replace the runtime tree control the same way.
                cyrotoTreeView_RimtimeTree.Dispose();

                //new一个YqunTreeView对象.

                cyrotoTreeView_RimtimeTree = new CyrotoTreeView() { Dock = DockStyle.Fill };
                this.TabPage_RuntimeTree.Controls.Add(cyrotoTreeView_RimtimeTree);



                cyrotoTreeView_RimtimeTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick);
                cyrotoTreeView_RimtimeTree.SheetsSetted += new SheetSetted(cyrotoTreeView_DesignertimeTree_SheetsSetted);


                cyrotoTreeView_RimtimeTree.HideSelection = false;


                // The dictionary class code comes from the CODE element; with no code the new tree
                // stays empty.
                string Code = XmlCoder.GetFistNodeInnerText(XMLStr, "CODE");

                if (!String.IsNullOrEmpty(Code))
                {
                    SheetSet SheetSet = cyrotoTreeView_RimtimeTree.关联表单;
                    if (SheetSet == null)
                    {
                        SheetSet = new SheetSet();
                    }

                    // The tag is marked as a dictionary tree, so LoadNavigateTree loads it through
                    // NormUtility.LoadDictionary.
                    SheetSet.Sheets = new SheetSetTager[] { new SheetSetTager() { DicTree = true, DICCLASS = Code } };

                    cyrotoTreeView_RimtimeTree.关联表单 = SheetSet;
                }
            }
        }


        /// <summary>
        /// 增加筛选框
        /// </summary>
        private void AddFilter()
        {
            // The filter form is created once and reused, so columns added earlier stay in it.
            if (CurrentFilter == null)
            {
                CurrentFilter = new FilterForm();
            }


            // The form is placed with its bottom edge at the bottom-left of groupBox1, like the
            // row picker.
            CurrentFilter.StartPosition = FormStartPosition.Manual;

            // groupBox1's bottom-left corner is converted to screen coordinates.
            Point locationXY = groupBox1.PointToScreen(new Point(groupBox1.Left, groupBox1.Bottom));

            CurrentFilter.Location = new Point(locationXY.X, locationXY.Y - CurrentFilter.Height);

            // Removing and adding the handler keeps exactly one OKing subscription however often a
            // filter is added.
            CurrentFilter.OKing -= new OK(CurrentFilter_OKing);

            CurrentFilter.OKing += new OK(CurrentFilter_OKing);




            SheetView View = this.Cell.Cell.ActiveSheet;

            int rowIndex = View.ActiveRowIndex;
            int columnIndex = View.ActiveColumnIndex;

            IRPTTager Tager = NormUtility.GetRPTColumnTager(View, rowIndex, columnIndex);

            string Content = Tager.Content;
            string[] Items = Cyroto.Common.Split.Spliter.SplitString(Content, ".");

            string TableName = Items[0];
            string Name = Items[1];

            if (Tager == null)
            {
                return;
            }
            else
            {
                //内存查找关系
                if (!_TableSelectItems.ContainsKey(TableName))
                {
                    return;
                }

                //内存中一定要存在关系
                if (_TableRelationTree.Nodes.Count == 0)
                {
                    return;
                }

                // Only columns of the main table, the first root of the relation tree, may be used
                // as filters.
                string RelationTableName = _TableRelationTree.Nodes[0].Name;

                // Filters on other tables go through the sub-table filter instead.
                if (TableName != RelationTableName)
                {
                    ClassBases.MessageBoxs.ShowWarningMessage("只能把主表当作筛选条件进行报表输出。");
                    return;
                }

                // Adds the table and column to the shared filter form.
                CurrentFilter.Add(TableName, Name);

                // Hiding and showing again brings the reused form back to view.
                CurrentFilter.Visible = false;

                CurrentFilter.Visible = true;

            }



        }

        /// <summary>
        /// 添加子表过滤条件
        /// </summary>
        private void AddSubFilter()
        {
            //开始加装默认的过滤设置
            FilterForm SubFilter = new FilterForm();

            // The sub-table filter opens at the mouse position.
            Cyroto.Client.BizCommon.SetWinFormPosition(SubFilter, Control.MousePosition, false);

            SheetView View = this.Cell.Cell.ActiveSheet;

            int rowIndex = View.ActiveRowIndex;
            int columnIndex = View.ActiveColumnIndex;

            IRPTTager Tager = NormUtility.GetRPTColumnTager(View, rowIndex, columnIndex);

            string Content = Tager.Content;
            string[] Items = Cyroto.Common.Split.Spliter.SplitString(Content, ".");

            string TableName = Items[0];

            // Function wrappers are removed from the table and column parts, as in the dictionary
            // builders.
            int indexOfBracketLeft = TableName.IndexOf("(");
            if (indexOfBracketLeft != -1)
            {
                TableName = TableName.Substring(indexOfBracketLeft + 1, TableName.Length - indexOfBracketLeft - 1);
            }

            string Name = Items[1];

            int indexOfBracketRight = Name.IndexOf(")");
            if (indexOfBracketRight != -1)
            {
                Name = Name.Substring(0, indexOfBracketRight);
            }

            if (Tager == null)
            {
                return;
            }
            else
            {
                // The form starts empty and, when one exists, preloads the stored default
                // condition for the table.
                SubFilter.Clear();

                SubFilter.TableName = TableName;

                // The stored default condition is passed in as the form's SQL.
                if (_DefaultConditions.ContainsKey(TableName))
                {
                    string SQL = _DefaultConditions[TableName];

                    SubFilter.SQL = SQL;
                }

                // Modal dialog; only an OK result changes the stored condition.
                SubFilter.ISDialog = true;
                SubFilter.ShowDialog();

                if (SubFilter.DialogResult != DialogResult.OK)
                {
                    return;
                }

                // The form's Mark is stored as the table's default condition, which the sub-row
                // binders deserialize on the next output. It is kept in memory only and reset when
                // GetRelationDic runs again.
                if (_DefaultConditions.ContainsKey(TableName))
                {
                    _DefaultConditions[TableName] = SubFilter.Mark;
                }
                else
                {
                    _DefaultConditions.Add(TableName, SubFilter.Mark);
                }
            }
        }

        /// <summary>
        /// 在筛选条件确认后输出数据
        /// </summary>
        /// <param name="args"></param>
        private void CurrentFilter_OKing(OkCancalArgs args)
        {
            // Marks the OK as handled.
            args.Handled = true;

            string SQL = "";

            FilterForm sender = args.sender as FilterForm;

            // The filter SQL becomes the WHERE clause as is; an empty filter outputs nothing.
            SQL = sender.SQL;

            if (string.IsNullOrEmpty(SQL))
            {
                return;
            }

            // The filtered table must have a select list and columns.
            if (!_TableSelectItems.ContainsKey(sender.TableName))
            {
                return;
            }

            if (!_TableColumns.ContainsKey(sender.TableName))
            {
                return;
            }


            string SelectItems = _TableSelectItems[sender.TableName];

            // Selects the table's configured columns with the user's filter.
            string Sql = "select " + SelectItems + " from " + sender.TableName + " where " + SQL;

            DataSet DataSet = DACClient.GetDataSet(Sql);

            // Global values are taken from the designer tree only when it has a selected node.
            if (this.cyrotoTreeView_DesignertimeTree.SelectedNode != null)
            {
                NormUtility.SetTreeGlobleValue(this.cyrotoTreeView_DesignertimeTree);
            }

            List<string> Globlefileds = new List<string>();
            // Global fields of type "000001" are asked for, as in OpenRelationData.
            foreach (IRPTTager Tager in _GlobalFields)
            {
                if (Cyroto.Client.BizCommon.GetGlobalRefTypeByName(Tager.Content) == "000001")
                {
                    Globlefileds.Add(Tager.Content);
                }
            }

            if (Globlefileds.Count > 0)
            {
                NormUtility.SetAskGlobleValue(Globlefileds);
            }


            // Both layouts bind the filtered rows with no title data.
            if (HereViewType == RPTTYPE.CELL)
            {
                this.BindMainTblData(DataSet, null);
            }
            else if (HereViewType == RPTTYPE.LIST)
            {
                this.BindMainTblData(DataSet, null);
            }
        }

        /// <summary>
        /// 增加图表
        /// </summary>
        protected virtual void AddChart()
        {
            // NormUtility's chart helpers: the sheet is marked finished first, then a chart cell
            // is added to the active sheet.
            CellLoaderUtility.InitFinished(Cell.CellActiveSheet);
            CellLoaderUtility.AddSpecialChartCell(Cell.CellActiveSheet);
        }

        /// <summary>
        /// 删除图表
        /// </summary>
        private void DelChart()
        {
            // Removes the special chart cell from the active sheet.
            CellLoaderUtility.DeleteSpecialCell(Cell.CellActiveSheet);
        }
#endregion




    }
}
