/*
 * Runs a multi-page wizard that grants permissions to a chosen principal: business items on one
 * page, module grouping on another, then module, data and column rights. The constructor creates
 * one manager per page, plus the shared grid button types and a selection-mark bitmap. On Load,
 * the image list is filled first, then the page events are wired and each page's trees, grids and
 * toolbox are built, and finally the toolstrip buttons are added. The principal tree loaded for
 * the business page is the same control the module, data and column pages use, so a principal
 * picked on one page stays selected on the others. Each save method checks that a principal and a
 * module are selected, shows progress in its page's label and passes the selection to that page's
 * manager.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using IS.VELVETO.WinUI.Wizard;
using IS.VELVETO.WinUI.DataExpress.Grid;

using Cyroto.Client;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Cyroto.Bases;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Common.Encoder;
using Cyroto.Common.BizCommon;
using Cyroto.Interfaces;



namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 对权限分配进行配置的向导
    /// </summary>
    public partial class AuthWizard : WizardBase
    {
        // 业务授权的管理者
        private BizCatlogAuthManager BizAuthManager;
        // 数据授权的管理者
        private DataModuleAuthManager DataAuthManager;
        // 列授权的管理者
        private ColumnModuleAuthManager ColumnAuthManager;
        // 模块组织
        private ModuleOrganizerManager OrganizerManager;
        // 授权给授权主体
        private ModuleAuthorizerManager AuthorizerManager;
        
        // 表格的两个按钮
        private FarPoint.Win.Spread.CellType.ButtonCellType NewButton;
        /// <summary>
        /// Both button cell types are built once in the constructor with TwoState off, so a click
        /// acts as a push rather than leaving the button in a pressed state.
        /// </summary>
        private FarPoint.Win.Spread.CellType.ButtonCellType DelButton;
        // 用于绑定TreeView的ImageList
        private ImageList imageList;
        // 选中标志
        private Bitmap m_Selected;

        // 界面控件
        private IS.VELVETO.WinUI.Wizard.WizardPage ModuleAuthOrganizer;
        private IS.VELVETO.WinUI.Wizard.WizardPage ModuleAuthorizer;
        private System.Windows.Forms.Panel panelCollection;
        private Cyroto.Controls.CollapsibleSplitter ModuleToolBoxSplitter;
        private System.Windows.Forms.ToolStrip ModuleToolStrip1;
        private Cyroto.Controls.CollapsibleSplitter ModuleTreeViewSplitter;
        private Cyroto.Controls.CollapsibleSplitter ModuleListSplitter;
        private System.Windows.Forms.Label ModuleLabel;
        private System.Windows.Forms.Label ModuleLabel2;
        /// <summary>
        /// Unlike most controls here, these grids, their sheets and the module list view are
        /// public, so any code holding a reference to this wizard can reach them.
        /// </summary>
        public FarPoint.Win.Spread.FpSpread ModuleSpread;
        public FarPoint.Win.Spread.SheetView ModuleSpread_Sheet1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox1;
        public Cyroto.Controls.CyrotoListView ModuleListView;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TreeView ModuleTreeView2;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Load reassigns this field to BizTreeView, so from then on it no longer refers to the
        /// tree the designer created for the module authorizer page.
        /// </summary>
        private System.Windows.Forms.TreeView ModuleTreeView1;
        private Cyroto.Controls.ToolBox ModuleToolBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStrip ModuleToolStrip;
        private System.Windows.Forms.PictureBox pictureBox2;
        private IS.VELVETO.WinUI.Wizard.WizardPage BizAuthorizer;
        private Cyroto.Controls.CollapsibleSplitter BizAuthSplitter;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label BizLabel;
        private System.Windows.Forms.ToolStrip BizToolStrip;
        private System.Windows.Forms.PictureBox pictureBox3;
        private IS.VELVETO.WinUI.Wizard.WizardPage DataAuthorizer;
        private Cyroto.Controls.CollapsibleSplitter DataModuleListSplitter;
        private System.Windows.Forms.Panel panel6;
        private Cyroto.Controls.CollapsibleSplitter DataAuthSplitter;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label DataLabel;
        private System.Windows.Forms.ToolStrip DataToolStrip;
        private System.Windows.Forms.PictureBox pictureBox4;
        private IS.VELVETO.WinUI.Wizard.WizardPage ColumnAuthorizer;
        private Cyroto.Controls.CollapsibleSplitter ColumnModuleListSplitter;
        private System.Windows.Forms.Panel panel8;
        private Cyroto.Controls.CollapsibleSplitter ColumnAuthSplitter;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label ColumnLabel;
        private System.Windows.Forms.ToolStrip ColumnToolStrip;
        private System.Windows.Forms.PictureBox pictureBox5;
        public FarPoint.Win.Spread.FpSpread BizSpread;
        public FarPoint.Win.Spread.SheetView BizSpread_Sheet1;
        private System.Windows.Forms.TabControl tabControl4;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TreeView BizTreeView;
        private System.Windows.Forms.TabControl tabControl5;
        private System.Windows.Forms.TabPage tabPage5;
        /// <summary>
        /// Load also points this field at BizTreeView, so the data page works with the principal
        /// chosen on the business page.
        /// </summary>
        private System.Windows.Forms.TreeView DataTreeView;
        private System.Windows.Forms.TabControl tabControl6;
        private System.Windows.Forms.TabPage tabPage6;
        /// <summary>
        /// Load points this field at BizTreeView as well, which is why ColumnAuthSave sees the same
        /// principal selection as the other pages.
        /// </summary>
        private System.Windows.Forms.TreeView ColumnTreeView;
        private System.Windows.Forms.TabControl tabControl7;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.TreeView ColumnTreeView1;
        public FarPoint.Win.Spread.FpSpread ColumnSpread;
        public FarPoint.Win.Spread.SheetView ColumnSpread_Sheet1;
        private System.Windows.Forms.TabControl tabControl8;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TreeView DataTreeView1;
        public FarPoint.Win.Spread.FpSpread DataSpread;
        public FarPoint.Win.Spread.SheetView DataSpread_Sheet1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TabControl tabControl9;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.TreeView treeView1;
        private Cyroto.Controls.CollapsibleSplitter ModuleGroupListSplitter;
        private System.Windows.Forms.TabControl tabControl10;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.TreeView ModuleTreeView;
        private System.Windows.Forms.ContextMenuStrip GroupContextMenu;
        private System.Windows.Forms.ToolStripMenuItem addGroupMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteGroupMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editGroupMenuItem;
        private System.Windows.Forms.ImageList imageListDrag;
        private System.Windows.Forms.ContextMenuStrip ListViewContextMenu;
        private System.Windows.Forms.ToolStripMenuItem MoveToMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteMenuItem;
        private System.Windows.Forms.Button button_AdvancedMode;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip SpreadContextMenu;
        private System.Windows.Forms.ToolStripMenuItem SelectedItems;
        private System.Windows.Forms.ToolStripMenuItem UnSelectedItems;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public AuthWizard()
        {
            // Must run first: every control field used below is null until the designer code
            // creates it.
            InitializeComponent();

            // 设置标题栏
            Cyroto.Client.BizCommon.TitleImage(this); this.Text = "权限配置向导";
            // 初始化定时器
            this.timer.Enabled = false;
            // The timer is created by its field initializer, which runs before this constructor
            // body, so it already exists here. It starts disabled and ticks every 200 ms once
            // enabled.
            this.timer.Interval = 200;
            this.timer.Tick += new EventHandler(timer_Tick);

            // 初始化授权管理者
            BizAuthManager = new BizCatlogAuthManager(this);
            // Every manager receives this wizard instance. Each save method later hands its page's
            // selection to its own manager.
            DataAuthManager = new DataModuleAuthManager(this);
            ColumnAuthManager = new ColumnModuleAuthManager(this);
            OrganizerManager = new ModuleOrganizerManager(this);
            AuthorizerManager = new ModuleAuthorizerManager(this);

            // 创建表格中的按钮
            NewButton = new ButtonCellType();
            NewButton.Text = "增加";
            NewButton.TwoState = false;
            DelButton = new ButtonCellType();
            DelButton.Text = "删除";
            DelButton.TwoState = false;

            // The list stays empty until InitilizationBasicInfo fills it, and the order of the
            // images added there fixes the indexes that the trees and toolbox use.
            imageList = new ImageList();

            // 创建一个选中标志
            m_Selected = new System.Drawing.Bitmap(16, 16);
            // Draws one blue Wingdings character into the 16x16 bitmap, inside a 14x14 area inset
            // by one pixel. InitilizationBasicInfo then sets this bitmap as the image of the
            // SelectedItems menu item.
            using (Graphics g = Graphics.FromImage(m_Selected))
            {
                // The font is not in its own using block, so it is disposed explicitly below. The
                // Graphics object is released when the using block ends.
                Font f = new Font("Wingdings", 12);
                RectangleF rf = new RectangleF(1, 1, 14, 14);
                g.DrawString("ü", f, Brushes.Blue, rf);
                // Clean up            
                f.Dispose();
            }

        }

        #region  以下是加载界面的执行方法：

        /// <summary>
        /// 【系统的主函数入口】：加载
        /// </summary>
        private void MyWizard_Load(object sender, EventArgs e)
        {
            // Skipping setup at design time keeps the designer from querying data and building
            // trees. InitilizationBasicInfo must come before InitilizationWizard because the
            // module trees and toolbox assign imageList and index into it.
            if (!DesignMode)
            {
                // 初始化基本信息
                InitilizationBasicInfo();
                // 初始模块向导
                InitilizationWizard();
                // Toolstrip buttons are added last, after every page, tree and grid exists.
                InitToolStrip(); // 添加工具条
            }
        }

        /// <summary>
        /// 是否是运行模式
        /// </summary>
        private bool RuntimeMode
        {
            get
            {
                // Reads the flag from the shared login info on every access; nothing is cached in
                // this class.
                return ClientLoginInfos.ClientLoginInfo.ISRuntime;
            }
        }

        #endregion

        #region 初始操作的函数

        /// <summary>
        /// 初始化系统信息
        /// </summary>
        private void InitilizationBasicInfo()
        {
            // Magenta pixels in the added images are drawn transparent.
            imageList.TransparentColor = Color.Magenta;

            // The order fixes the indexes: 0 root, 1 category, 2 module, 3 selected category or
            // module, 4 toolbox item. InitModuleList and InitToolBox use these numbers directly,
            // so inserting an image here shifts every icon.
            imageList.Images.Add(Cyroto.Client.Resources.IcoResource.Classes);
            imageList.Images.Add(Cyroto.Client.Resources.IcoResource.Forlder);
            imageList.Images.Add(Cyroto.Client.Resources.IcoResource.System_Windows_Forms_ActiveDocumentHost);
            imageList.Images.Add(Cyroto.Client.Resources.IcoResource.NewOK);
            imageList.Images.Add(Cyroto.Client.Resources.IcoResource.System_Windows_Forms_DataGridView);

            // Uses the bitmap drawn in the constructor as the mark for the select menu item.
            this.SelectedItems.Image = m_Selected;
        }




        /// <summary>
        /// 初始化向导
        /// </summary>
        private void InitilizationWizard()
        {
            // 设置各个页面之间的关系
            MyWizard.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.MyWizard_CloseFromCancel);
            // ModuleAuthorizer handles entering from both directions and leaving in both
            // directions, while the other pages only handle some of these transitions. A new page
            // transition needs its handler attached here.
            ModuleAuthOrganizer.ShowFromNext += new EventHandler(ModuleAuthOrganizer_ShowFromNext);
            ModuleAuthorizer.ShowFromNext += new EventHandler(ModuleAuthorizer_ShowFromNext); // 第一次进入以后显示出来
            ModuleAuthorizer.ShowFromBack += new EventHandler(ModuleAuthorizer_ShowFromBack); // 从数据授权的界面转回来
            DataAuthorizer.ShowFromNext += new EventHandler(this.DataAuthorizer_ShowFromNext); // 从模块授权的界面显示出来
            ColumnAuthorizer.ShowFromNext += new EventHandler(this.ColumnAuthorizer_ShowFromNext);   // 从模块授权界面的下一页显示出来
            DataAuthorizer.CloseFromBack += new PageEventHandler(this.DataAuthorizer_CloseFromBack); // 由数据授权的界面返回上一步
            ModuleAuthorizer.CloseFromBack += new PageEventHandler(ModuleAuthorizer_CloseFromBack); // 由模块数据授权的界面返回上一步
            ModuleAuthorizer.CloseFromNext += new PageEventHandler(ModuleAuthorizer_CloseFromNext); // 由模块授权界面点击下一步显示数值权限授权界面
            BizAuthorizer.CloseFromNext += new PageEventHandler(BizAuthorizer_CloseFromNext); // 由业务授权界面点击下一步显示数值权限授权界面

            #region 设置业务授权表格的属性 与 业务授权的配置
            // The business grid is sized to one row and three columns before InitBizData runs.
            BizSpread.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            BizSpread.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            BizSpread_Sheet1.RowHeaderVisible = false;
            BizSpread_Sheet1.Rows.Count = 1;
            BizSpread_Sheet1.Columns.Count = 3;

            // 装载所有权限主体的信息
            Cyroto.Client.BizUIS.BizUIS m_bizUIS = new Cyroto.Client.BizUIS.BizUIS();
            // BizTreeView loaded here becomes the principal tree for the module, data and column
            // pages too, once their fields are pointed at it below.
            m_bizUIS.NoDelete = true;
            m_bizUIS.LoadTrees(BizTreeView, "AuthObj", "所有权限主体");
            // 给权限主体绑定选择事件
            BizTreeView.NodeMouseClick -= new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            BizTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);

            // The top node is selected and expanded only if the load produced any nodes, so an
            // empty tree does not cause a null dereference.
            if (BizTreeView.TopNode != null)
            {
                BizTreeView.SelectedNode = BizTreeView.TopNode;
                BizTreeView.TopNode.Expand();
            }

            // 初始化业务书目表格
            this.InitBizData();

            // 初始化高级设置区域
            button_AdvancedMode.BringToFront();
            // The button is brought in front of its sibling controls so it is not covered when
            // shown later, but it starts hidden.
            this.button_AdvancedMode.Visible = false;

            // 初始化业务授权页面的说明信息
            BizLabel.ForeColor = Color.Black;
            BizLabel.Text = "说明：当前页面可以对业务进行授权（业务授权）。";
            #endregion

            #region 设置模块-ToolBox的属性 与 模块-ToolBox的配置
            // Selecting a toolbox item raises toolBox1_ItemSelectionChanged.
            ModuleToolBox.ItemSelectionChanged += new Cyroto.Controls.ItemSelectionChangedHandler(toolBox1_ItemSelectionChanged);


            ((System.Windows.Forms.ListView)ModuleListView).View = System.Windows.Forms.View.Details;


            ((System.Windows.Forms.ListView)ModuleListView).HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;

            // A single "function" column. Width 200 is set after AutoResize, so the fixed width
            // replaces the content-based width.
            System.Windows.Forms.ColumnHeader ColumnName = new System.Windows.Forms.ColumnHeader();
            ColumnName.Text = "功能";
            ColumnName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            ColumnName.AutoResize(System.Windows.Forms.ColumnHeaderAutoResizeStyle.ColumnContent);
            ColumnName.Width = 200;
            ((System.Windows.Forms.ListView)ModuleListView).Columns.Add(ColumnName);

            // A default group for items that have no group is added before InitListViewGroups
            // runs.
            System.Windows.Forms.ListViewGroup groups = new System.Windows.Forms.ListViewGroup("没有分组的项");
            ((System.Windows.Forms.ListView)ModuleListView).Groups.Add(groups);
            #endregion

            #region 设置模块授权表格的属性 与 模块授权的配置
            this.ModuleSpread.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.ModuleSpread.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            ModuleSpread_Sheet1.RowHeaderVisible = false;
            // The module, data and column grids all start at three rows by three columns.
            ModuleSpread_Sheet1.Rows.Count = 3;
            ModuleSpread_Sheet1.Columns.Count = 3;

            // From here ModuleTreeView1 is the same control as BizTreeView, and ModuleAuthSave
            // reads its selection as the principal. This assignment must stay before any code that
            // uses ModuleTreeView1.
            ModuleTreeView1 = BizTreeView;
            // The same filter fragment is passed for the module list, the data list and the
            // toolbox; the column page adds one more condition.
            InitModuleList(ModuleTreeView2, "and scdl&2=2");

            // The toolbox is built before the list view groups and the authorizer info are
            // initialised.
            InitToolBox();
            InitListViewGroups(ModuleListView);
            InitModuleAuthorizerInfo();
            #endregion
            
            #region 设置数据授权页面的属性 与 数据授权的配置
            this.DataSpread.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.DataSpread.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            DataSpread_Sheet1.RowHeaderVisible = false;
            DataSpread_Sheet1.Rows.Count = 3;
            DataSpread_Sheet1.Columns.Count = 3;

            // The data page shares the principal tree in the same way as the module page.
            DataTreeView = BizTreeView;
            InitDataAuthConfigration();
            InitModuleList(DataTreeView1, "and scdl&2=2");
            #endregion

            #region 设置列授权页面的属性 与 列授权的配置
            this.ColumnSpread.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.ColumnSpread.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            ColumnSpread_Sheet1.RowHeaderVisible = false;
            ColumnSpread_Sheet1.Rows.Count = 3;
            ColumnSpread_Sheet1.Columns.Count = 3;

            // ColumnTreeView now also refers to BizTreeView. The expand block below runs only if
            // that shared tree's top node is still collapsed, and it is not when the business page
            // setup above already expanded it.
            ColumnTreeView = BizTreeView;
            if (ColumnTreeView.TopNode != null && !ColumnTreeView.TopNode.IsExpanded)
            {
                ColumnTreeView.SelectedNode = ColumnTreeView.TopNode;
                ColumnTreeView.TopNode.Expand();
            }
            // Column rights use a narrower module list: the shared filter plus a TypeFalg
            // condition, so only modules with that flag appear.
            InitModuleList(ColumnTreeView1, "and TypeFalg = '@MAINSUBINPUTRUN' and scdl&2=2");
            // Selecting the root means ColumnAuthSave refuses to save until the user picks another
            // module node.
            if (ColumnTreeView1.TopNode != null)
            {
                // 该设置用于选中根目录
                ColumnTreeView1.SelectedNode = ColumnTreeView1.TopNode;
                ColumnTreeView1.TopNode.Expand();
            }
            // The column configuration is initialised after both column trees are populated.
            InitColumnModuleConfigration();
            #endregion
        }



        #region 对工具条控件进行初始化

        /// <summary>
        /// 对工具条初始化
        /// </summary>
        private void InitToolStrip()
        {
            // All five toolstrips share ToolStrip_ItemClicked. Each item's Tag string, prefixed by
            // its page (@Biz, @Module, @ModuleAuth, @DataAuth, @Column), is what distinguishes the
            // buttons, so tags must stay unique.
            BizToolStrip.ItemClicked += new ToolStripItemClickedEventHandler(ToolStrip_ItemClicked);

            // 业务授权的工具条
            ToolStripMenuItem Menu;

            // The same Menu variable is reused, but each assignment creates a new item, so items
            // already added are not changed.
            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "保存";
            Menu.Image = Cyroto.Client.Resources.IcoResource.SaveAs;
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "保存当前授权主体的业务权限";
            Menu.Tag = "@BizSave";
            BizToolStrip.Items.Add(Menu);
            BizToolStrip.Items.Add(new ToolStripSeparator());

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "全选";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "全部选定";
            Menu.Tag = "@BizChooseAll";
            BizToolStrip.Items.Add(Menu);

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "反选";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "反向选择";
            Menu.Tag = "@BizReverseChoose";
            BizToolStrip.Items.Add(Menu);

            // 模块组织页面的工具条
            ModuleToolStrip.ItemClicked += new ToolStripItemClickedEventHandler(ToolStrip_ItemClicked);

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "保存";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.Image = Cyroto.Client.Resources.IcoResource.SaveAs;
            Menu.ToolTipText = "保存当前功能模块的配置信息";
            Menu.Tag = "@ModuleSave";
            ModuleToolStrip.Items.Add(Menu);
            ModuleToolStrip.Items.Add(new ToolStripSeparator());

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "移动到";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "将选中的功能项移动到指定的组";
            Menu.Tag = "@ModuleMoveTo";
            ModuleToolStrip.Items.Add(Menu);

            // The only toolstrip item with a Name and no Tag. Its drop-down open and close events
            // are wired separately from the shared click handler.
            ToolStripComboBox combo = new ToolStripComboBox();
            combo.Name = "GroupList";
            combo.ToolTipText = "选择一个目标组";
            combo.DropDown += new EventHandler(ComboBox_DropDown);
            combo.DropDownClosed += new EventHandler(comboBox_DropDownClosed);
            // This assignment replaces the tooltip text set just above.
            combo.ToolTipText = "点击选择一个组";
            ModuleToolStrip.Items.Add(combo);

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "移除功能";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "移除选中的功能项";
            Menu.Tag = "@ModuleDelete";
            ModuleToolStrip.Items.Add(Menu);
            ModuleToolStrip.Items.Add(new ToolStripSeparator());

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "新建组";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "在右侧的窗口里新建一个组";
            Menu.Tag = "@ModuleNewGroup";
            ModuleToolStrip.Items.Add(Menu);

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "重命名";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "修改一个组的名字";
            Menu.Tag = "@ModuleRenameGroup";
            ModuleToolStrip.Items.Add(Menu);

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "删除组";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "删除一个选中的组";
            Menu.Tag = "@ModuleDeleteGroup";
            ModuleToolStrip.Items.Add(Menu);

            #region 模块授权的工具条

            ModuleToolStrip1.ItemClicked += new ToolStripItemClickedEventHandler(ToolStrip_ItemClicked);
            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "保存";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.Image = Cyroto.Client.Resources.IcoResource.SaveAs;
            Menu.ToolTipText = "保存当前授权主体的业务权限";
            Menu.Tag = "@ModuleAuthSave";
            ModuleToolStrip1.Items.Add(Menu);
            ModuleToolStrip1.Items.Add(new ToolStripSeparator());

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "全选";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "全部选定";
            // Ctrl+A is assigned only to the select-all item of the module authorisation page.
            Menu.ShortcutKeys = Keys.A | Keys.Control;
            Menu.Tag = "@ModuleAuthChooseAll";
            ModuleToolStrip1.Items.Add(Menu);

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "反选";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "反向选择";
            Menu.Tag = "@ModuleAuthReverseChoose";
            ModuleToolStrip1.Items.Add(Menu);
            #endregion

            #region 数据授权的工具条
            this.DataToolStrip.ItemClicked += new ToolStripItemClickedEventHandler(ToolStrip_ItemClicked);

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "保存";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.Image = Cyroto.Client.Resources.IcoResource.SaveAs;
            Menu.ToolTipText = "保存当前授权主体的业务权限";
            Menu.Tag = "@DataAuthSave";
            DataToolStrip.Items.Add(Menu);
            // The data page gets only a save button and a separator, with no select-all or invert
            // items.
            DataToolStrip.Items.Add(new ToolStripSeparator());
            #endregion

            #region 列授权的工具条
            this.ColumnToolStrip.ItemClicked += new ToolStripItemClickedEventHandler(ToolStrip_ItemClicked);

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "保存";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.Image = Cyroto.Client.Resources.IcoResource.SaveAs;
            Menu.ToolTipText = "保存当前授权主体的业务权限";
            Menu.Tag = "@ColumnAuthSave";
            ColumnToolStrip.Items.Add(Menu);
            ColumnToolStrip.Items.Add(new ToolStripSeparator());

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "全选";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "全部选定";
            Menu.Tag = "@ColumnChooseAll";
            ColumnToolStrip.Items.Add(Menu);

            Menu = new ToolStripMenuItem();
            Menu.MouseHover += new EventHandler(Item_MouseHover);
            Menu.Text = "反选";
            Menu.TextImageRelation = TextImageRelation.ImageAboveText;
            Menu.ToolTipText = "反向选择";
            Menu.Tag = "@ColumnReverseChoose";
            ColumnToolStrip.Items.Add(Menu);
            #endregion
        }
        #endregion

        /// <summary>
        /// 按大类装载模块列表
        /// </summary>
        private void InitModuleList(TreeView ModuleTree, string Where)
        {
            // Assigning imageList ties the ImageIndex values below to the order set in
            // InitilizationBasicInfo.
            ModuleTree.ImageList = imageList;
            DataTable categories = GetModuleCategory();

            // 根节点
            TreeNode RootNode = new TreeNode();
            // Each call adds a new root without clearing the tree, so calling twice on one tree
            // would leave two roots.
            RootNode.ImageIndex = 0;
            RootNode.SelectedImageIndex = 0;
            RootNode.Text = "所有模块";
            ModuleTree.Nodes.Add(RootNode);

            foreach (DataRow category in categories.Rows)
            {
                string CategoryName = category["Name"].ToString();
                string CategoryCode = category["Code"].ToString();

                TreeNode CategoryNode = new TreeNode(CategoryName);
                CategoryNode.ImageIndex = 1;
                CategoryNode.SelectedImageIndex = 3;
                // Category nodes carry the category code in Tag, while module nodes carry the
                // module ID. Code that reads Tag gets a different kind of value depending on the
                // node's level.
                CategoryNode.Tag = CategoryCode;

                // One module query per category, using the caller's filter.
                DataTable modules = GetModuleData(CategoryCode, Where);
                foreach (DataRow module in modules.Rows)
                {
                    string Description = module["Description"].ToString();
                    string ModuleID = module["ID"].ToString();

                    TreeNode ModuleNode = new TreeNode(Description);
                    ModuleNode.Tag = ModuleID;
                    ModuleNode.ImageIndex = 2;
                    ModuleNode.SelectedImageIndex = 3;
                    CategoryNode.Nodes.Add(ModuleNode);
                }

                // 只添加含有模块的大类
                if (modules.Rows.Count > 0)
                {
                    // A category with no matching modules is built but never attached, so it does
                    // not appear in the tree.
                    RootNode.Nodes.Add(CategoryNode);
                }
            }
            // Every level is expanded, so all modules are visible right after loading.
            ModuleTree.ExpandAll();
        }

        /// <summary>
        /// 按大类装载模块-ToolBox
        /// </summary>
        private void InitToolBox()
        {
            // Toolbox items use image index 4 from the shared list.
            ModuleToolBox.SmallImageList = imageList;
            DataTable categories = GetModuleCategory();
            // Missing or empty category data leaves the toolbox with no tabs.
            if (categories != null && categories.Rows.Count > 0)
            {
                foreach (DataRow category in categories.Rows)
                {
                    string TabName = category["Name"].ToString();
                    string CategoryCode = category["Code"].ToString();

                    // The tab's display name is also its lookup key below. Each tab is locked
                    // against deletion, renaming and moving.
                    ModuleToolBox.AddTab(TabName);
                    ((Cyroto.Controls.ToolBoxItem)ModuleToolBox[TabName]).Deletable = false;
                    ((Cyroto.Controls.ToolBoxItem)ModuleToolBox[TabName]).Renamable = false;
                    ((Cyroto.Controls.ToolBoxItem)ModuleToolBox[TabName]).Movable = false;

                    // Uses the same fixed filter as the module and data trees, regardless of which
                    // page shows it.
                    DataTable modules = GetModuleData(CategoryCode, "and scdl&2=2");
                    if (modules != null && modules.Rows.Count > 0)
                    {
                        foreach (DataRow module in modules.Rows)
                        {
                            string Description = module["Description"].ToString();
                            string ModuleID = module["ID"].ToString();

                            // Adds the module with image 4 and stores its module ID as the item's
                            // object. ModuleSave later reads this object back from the selected
                            // item.
                            ModuleToolBox[TabName].AddItem(Description, 4, -1, false, ModuleID);
                            // The item is found again by its description text and deselected, so
                            // no item starts out selected.
                            ModuleToolBox[TabName][Description].Selected = false;
                        }
                    }
                }
            }
        }

        #endregion

        public static bool DataAuthCanUse
        {
            // Static and read-only, so the flag can be read without a wizard instance.
            get { return _DataAuthCanUse; }
        }

        /// <summary>
        /// 在完成状态
        /// </summary>
        private bool bFinish = false;

        private Cell PrevActiveCell = null;

        #region  以下是模块授权的处理函数

        private ListViewItem myDragItem = null;
        private ListViewItem mytempDragItem = null;


        /// <summary>
        /// Created at declaration so the constructor body can configure it and attach its Tick
        /// handler.
        /// </summary>
        private Timer timer = new Timer();
        private TreeNode mytempDragNode = null;
        private TreeNode mySelectedNode = null;


        private FarPoint.Win.Spread.Model.CellRange MyCellRange = null;


        /// <summary>
        /// 保存模块授权的信息
        /// </summary>
        private void ModuleAuthSave()
        {
            // A save is rejected when nothing is selected or the selection is the tree's root node.
            // The reason is shown in blue and a beep plays.
            if (ModuleTreeView1.SelectedNode == null || ModuleTreeView1.SelectedNode.Parent == null)
            {
                this.ModuleLabel2.ForeColor = System.Drawing.Color.Blue;
                ModuleLabel2.Text = "说明：请选择一个授权对象...";
                SystemSounds.Beep.Play();
                return;
            }

            // Only a module node of the module tree passes this check, and it supplies its
            // module ID.
            if (this.ModuleTreeView2.SelectedNode == null || this.ModuleTreeView2.SelectedNode.Level != 2)
            {
                this.ModuleLabel2.ForeColor = System.Drawing.Color.Blue;
                ModuleLabel2.Text = "说明：请在模块列表中选中一个模块！";
                SystemSounds.Beep.Play();
                return;
            }
            this.ModuleLabel2.ForeColor = System.Drawing.Color.Black;
            ModuleLabel2.Text = "说明：正在保存...";
            // Update repaints the label immediately, because the save below runs on the UI thread
            // and would otherwise delay the "saving" text until it finished.
            ModuleLabel2.Update();
            // 获得当前的权限主体
            Selection selection = this.ModuleTreeView1.SelectedNode.Tag as Selection;
            // 获得模块编码
            string ModuleCode = this.ModuleTreeView2.SelectedNode.Tag.ToString();

            // The principal's type flag and value come from the Selection object in the principal
            // node's Tag; the module code comes from the module node's Tag.
            AuthorizerManager.SaveAuthInfo(selection.TypeFlag, selection.Value, ModuleCode);

            this.ModuleLabel2.ForeColor = System.Drawing.Color.Black;
            ModuleLabel2.Text = "说明：保存完成。";
            // Success is reported both in the label and in a message box.
            MessageBox.Show("保存完成！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// 保存模块组织的信息
        /// </summary>
        private void ModuleSave()
        {
            // An empty list returns silently, with no label change or sound.
            if (this.ModuleListView.Items.Count <= 0)
            {

                return;
            }
            this.ModuleLabel.ForeColor = System.Drawing.Color.Black;
            ModuleLabel.Text = "说明：正在保存...";
            ModuleLabel.Update();
            // 获得当前的选中的大类编码(如Input)
            string category = this.ModuleToolBox.SelectedTab.SelectedItem.Object.ToString();

            // The value passed is the Object of the selected toolbox item, which InitToolBox set
            // to a module ID, even though the local variable is named category.
            OrganizerManager.SaveAuthInfo(category);

            this.ModuleLabel.ForeColor = System.Drawing.Color.Black;
            ModuleLabel.Text = "说明：保存完成。";
            // Unlike the other saves, success here is signalled only by a sound, with no message
            // box.
            System.Media.SystemSounds.Asterisk.Play();
        }

        #endregion

        /// <summary>
        /// 保存列授权的信息
        /// </summary>
        private void ColumnAuthSave()
        {
            // Same two checks as ModuleAuthSave, applied to the shared principal tree and to the
            // column page's module list.
            if (ColumnTreeView.SelectedNode == null || ColumnTreeView.SelectedNode.Parent == null)
            {
                this.ColumnLabel.ForeColor = System.Drawing.Color.Blue;
                ColumnLabel.Text = "说明：请选择一个授权对象...";
                SystemSounds.Beep.Play();
                return;
            }

            // Because the root of ColumnTreeView1 was selected during setup, this branch fires
            // until the user picks a module node.
            if (this.ColumnTreeView1.SelectedNode == null || this.ColumnTreeView1.SelectedNode.Level != 2)
            {
                this.ColumnLabel.ForeColor = System.Drawing.Color.Blue;
                ColumnLabel.Text = "说明：请在模块列表中选中一个模块！";
                SystemSounds.Beep.Play();
                return;
            }
            this.ColumnLabel.ForeColor = System.Drawing.Color.Black;
            ColumnLabel.Text = "说明：正在保存...";
            // Forces the "saving" text to paint before the blocking save call.
            ColumnLabel.Update();
            // 获得当前的权限主体
            Selection selection = this.ColumnTreeView.SelectedNode.Tag as Selection;
            // 获得模块编码
            string ModuleCode = this.ColumnTreeView1.SelectedNode.Tag.ToString();

            // The type flag and value of the shared principal selection and the chosen node's Tag
            // go to the column manager.
            this.ColumnAuthManager.SaveAuthInfo(selection.TypeFlag, selection.Value, ModuleCode);

            this.ColumnLabel.ForeColor = System.Drawing.Color.Black;
            ColumnLabel.Text = "说明：保存完成。";

            // As with module authorisation, completion is confirmed with a message box after the
            // label update.
            MessageBox.Show("保存完成！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);


        }
    }
}
