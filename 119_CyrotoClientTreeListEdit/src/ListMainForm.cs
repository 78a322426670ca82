/*
 * Shows the rows of one database table in an editable grid, beside a dockable tree of department
 * codes and a property panel, with menus, a toolbar and a status bar all built in code. Assigning
 * TableName, DisplayColumns or Where feeds BindGrid, which calls GetListData to build a select
 * statement, sends it through the service agent and rebuilds the grid columns with captions and
 * editors. Each committed cell edit runs SaveUpdate, which sends only the changed rows to an
 * update service. Add and update open FrmInsertOrUpdate modally: the matching Init hook and event
 * run before the dialog, and the Closed hook rebinds after a successful save and then raises its
 * event. Double-clicking a tree node narrows Where to rows whose selection column starts with that
 * node's code.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;

using IS.VELVETO.WinUI.Docking;
using IS.VELVETO.WinUI.DataExpress;
using IS.VELVETO.WinUI.DataExport;
using IS.VELVETO.WinUI.DataExpress.LookAndFeel;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Export;
using IS.VELVETO.WinUI.DataExpress.Grid.Menu;

using Cyroto.Services;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    /// <summary>
    /// 数据库列表窗体
    /// </summary>
    public class ListMainForm : Cyroto.Client.BizUI.UIBase.DockBase, IDataForm
    {
        /// <summary>
        /// Builds the designer controls. Any exception from InitializeComponent is discarded, so
        /// the form is still constructed even if some controls were never created or wired.
        /// </summary>
        public ListMainForm()
        {
            try
            {
                InitializeComponent();
            }
            catch
            { }
        }

        #region 一些私有的变量
        //更新用的 _updateForm
        protected IAddOrUpdateForm _updateForm = null;
        //新增用的 _addForm
        protected IAddOrUpdateForm _addForm = null;

        //选中行的索引
        int _clickRowIndex = -1;

        //相关表格的名称
        private string _tableName = "BIZ_PSN_BASEINFO";

        //用于选择的列的列名
        protected string _selectByColumn = "DPTCODE";

        //被点击的树节点
        TreeNode _clickedNode = null;

        //是否有上级表
        protected bool _haveUpLevelCode = false;
        //显示的数据库哪些列
        private string _displayColumnsStr = "*";

        //当前表的描述
        private string des;

        #endregion

        #region 属性
        //是否有上层关联
         public bool HaveUpLevelCode
         {
             // When true, ShowAdd also passes the selected tree node's code to the insert form as
             // its upper-level code.
             get { return _haveUpLevelCode; }
             set { _haveUpLevelCode = value; }
         }


        //选中行的索引
        public int ClickRowIndex
        {
            // Set on a right-click over a grid row. The context-menu delete passes it to
            // gridView1.DeleteRow after the server delete succeeds.
            get { return _clickRowIndex; }
            set { _clickRowIndex = value; }
        }
        //被右键选中的行记录的guid
        private string _clickGuid;
        /// <summary>
        /// Holds the ID column value of the row under the last right-click. Every grid mouse click
        /// first resets it to null, and UpdateData reads it and then clears it.
        /// </summary>
        public string ClickedGuid
        {
            get { return _clickGuid; }
            set { _clickGuid = value; }
        }

        /// <summary>
        /// Only read and written through this property.
        /// </summary>
        private string _selectGuid;
        public string SelectGuid
        {
            get { return _selectGuid; }
            set { _selectGuid = value; }
        }

        //新增用的
        public IAddOrUpdateForm AddForm
        {
            // Holds the most recent insert form. Both ShowAdd and InitAddForm assign it before the
            // dialog opens.
            get { return _addForm; }
            set { _addForm = value; }
        }

        //修改用的
        public IAddOrUpdateForm UpdateForm
        {
            // Holds the most recent edit form. UpdateData and InitUpdateForm assign it before the
            // dialog opens.
            get { return _updateForm; }
            set { _updateForm = value; }
        }

        //用于选择的列的列名
        public string SelectByColumn
        {
            // The column name that tree double-clicks filter on, that ShowAdd prefills, and that
            // new grid rows receive the node code in. It defaults to DPTCODE, which matches the
            // code column of the department tree that LoadLeftTree loads.
            get { return _selectByColumn; }
            set { _selectByColumn = value; }
        }

        //需要用于显示的列
        protected string DisplayColumnsStr
        {
            // Comma-separated column list placed verbatim between "select" and "from" in
            // GetListData. "*" selects every column.
            get { return _displayColumnsStr; }
            set
            {
                // Assigning rebinds at once. Unlike the Where setter, this call is not wrapped in
                // a try, so query or binding errors reach the caller.
                _displayColumnsStr = value;
                //重新绑定表格
                BindGrid();
            }
        }
        /// <summary>
        /// The columns chosen in the selector. UpdateData hands this same collection to the edit
        /// form.
        /// </summary>
        StringCollection _displayColumns = new StringCollection();
        public StringCollection DisplayColumns
        {
            get { return _displayColumns; }
            set
            {
                // Stores the collection and then rebuilds the column string, which rebinds the
                // grid. Assigning null throws in the foreach below before anything is rebound.
                _displayColumns = value;
                //将 _displayColumns 转换成字符串
                string str = "";
                // Each name gets a trailing comma. For example, {"CODE","NAME"} gives "CODE,NAME,"
                // here, and TrimEnd below turns it into "CODE,NAME".
                foreach (string s in _displayColumns)
                {
                    str += s + ",";
                }
                // An empty collection produces no text, so the query falls back to selecting every
                // column.
                if (str == "")
                {
                    str = "*";
                }
                // TrimEnd removes only the trailing commas, so a name that is itself empty still
                // leaves a gap such as "CODE,,NAME".
                DisplayColumnsStr = str.TrimEnd(',');
            }
        }

        //相关表格的名称
        public string TableName
        {
            // Name of the table queried, edited and deleted from. Its default is BIZ_PSN_BASEINFO.
            get { return _tableName; }
            set
            {
                // Changing the table does not rebind the grid. The description stored in des is
                // the second argument that SaveUpdate, SaveData and the context-menu delete pass
                // to the services.
                _tableName = value;
                des = BizCommon.GetTableDesc(_tableName); //如果是结构树界面，要获取对应的代码结构表的描述
                try
                {
                    //获取当前表的描述
                    des = BizCommon.GetTableDesc(_tableName);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// 列表数据的排序列（为空时不排序）
        /// </summary>
        public string OrderByColumn;

        /// <summary>
        /// A raw SQL condition without the "where" keyword. GetListData leaves the where clause out
        /// when it is null or empty.
        /// </summary>
        string _where;
        public string Where
        {
            get { return _where; }
            set
            {
                // Every assignment reruns the query, including an assignment of the same text. Any
                // exception from BindGrid is discarded, so a failing filter gives the user no
                // message.
                _where = value;
                try
                {
                    // If GetListData throws, the grid keeps its previous columns and data, because
                    // they are cleared only after the query returns.
                    BindGrid();
                }
                catch
                { }
            }
        }

        //被点击的树节点
        public TreeNode ClickedNode
        {
            // Set by single and double clicks on tree nodes. ShowAdd and gridView1_InitNewRow read
            // its Tag as a Selection to get the node's code.
            get { return _clickedNode; }
            set { _clickedNode = value; }
        }

        #endregion

        #region 组件设计器生成的代码
        private System.ComponentModel.IContainer components;
        public StyleController styleController1;
        protected IS.VELVETO.WinUI.DataExpress.Grid.GridControl gridControl1;
        protected IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView gridView1;
        public ToolTipController toolTipController1;
        protected System.Windows.Forms.Panel Panel_Tool;
        /// <summary>
        /// Filled by LoadLeftTree. Its node clicks drive ClickedNode and the Where filter.
        /// </summary>
        public System.Windows.Forms.TreeView treeView1;
        protected System.Windows.Forms.Panel Panel_Property;
        protected System.Windows.Forms.Panel pnlViewHost;
        /// <summary>
        /// 窗体的内容区（派生窗体设计器中的 panel1）
        /// </summary>
        protected System.Windows.Forms.ContainerControl panel1 { get { return containerControl; } }
        protected System.Windows.Forms.ImageList imlTree;
        /// <summary>
        /// Row menu with the modify and delete items. gridControl1_MouseClick shows it only when
        /// the right-click lands inside a row.
        /// </summary>
        public System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        public System.Windows.Forms.ToolStripMenuItem Item2ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem Item3ToolStripMenuItem;
        /// <summary>
        /// Holds the single 注册新员工 item. treeView1_NodeMouseClick attaches it to each clicked node.
        /// </summary>
        public ContextMenuStrip contextMenuStrip1;
        public ToolStripMenuItem Item1ToolStripMenuItem;

        /// <summary>
        /// Creates and wires the designer controls: tree node clicks, the navigator Remove button,
        /// grid mouse clicks, multi-select, cell-value changes (which autosave), new-row
        /// initialisation and double-click editing. The panel sizes and positions set here hold
        /// only until LoadUI moves the tool and property panels into dock windows and fills the
        /// content area with pnlViewHost.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListMainForm));
            this.Panel_Tool = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imlTree = new System.Windows.Forms.ImageList(this.components);
            this.Panel_Property = new System.Windows.Forms.Panel();
            this.pnlViewHost = new System.Windows.Forms.Panel();
            this.gridControl1 = new IS.VELVETO.WinUI.DataExpress.Grid.GridControl();
            this.gridView1 = new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView();
            this.toolTipController1 = new IS.VELVETO.WinUI.DataExpress.Common.ToolTipController();
            this.styleController1 = new IS.VELVETO.WinUI.DataExpress.Editors.StyleController();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Item2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Item3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Item1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.containerControl.SuspendLayout();
            this.Panel_Tool.SuspendLayout();
            this.pnlViewHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerControl
            // 
            this.containerControl.Controls.Add(this.pnlViewHost);
            this.containerControl.Controls.Add(this.Panel_Property);
            this.containerControl.Controls.Add(this.Panel_Tool);
            this.containerControl.Size = new System.Drawing.Size(698, 379);
            // 
            // Panel_Tool
            // 
            this.Panel_Tool.Controls.Add(this.treeView1);
            this.Panel_Tool.Location = new System.Drawing.Point(12, 31);
            this.Panel_Tool.Name = "Panel_Tool";
            this.Panel_Tool.Size = new System.Drawing.Size(141, 108);
            this.Panel_Tool.TabIndex = 8;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imlTree;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(141, 108);
            this.treeView1.TabIndex = 11;
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            // 
            // imlTree
            // 
            this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
            this.imlTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imlTree.Images.SetKeyName(0, "1.bmp");
            this.imlTree.Images.SetKeyName(1, "2.bmp");
            this.imlTree.Images.SetKeyName(2, "3.bmp");
            this.imlTree.Images.SetKeyName(3, "Bf9iUz45_Jhix_flbW_4H9g_l3qFenphGIY4.bmp");
            this.imlTree.Images.SetKeyName(4, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
            this.imlTree.Images.SetKeyName(5, "Lp2IyLAc_IQWj_h81m_N6UA_yAhaHuqEmroH.bmp");
            this.imlTree.Images.SetKeyName(6, "LIUuBqYE_bVDA_TqJU_qGy5_TV2vuh6ti5PK.bmp");
            this.imlTree.Images.SetKeyName(7, "UxAjsWW1_HlvI_JZk4_UCw7_WCDkBJnSvbN2.bmp");
            this.imlTree.Images.SetKeyName(8, "Yayw9sLz_DWwI_QyCu_VhTj_OOU6Ta4qbT2Z.bmp");
            // 
            // Panel_Property
            // 
            this.Panel_Property.Location = new System.Drawing.Point(196, 46);
            this.Panel_Property.Name = "Panel_Property";
            this.Panel_Property.Size = new System.Drawing.Size(94, 93);
            this.Panel_Property.TabIndex = 12;
            // 
            // pnlViewHost
            // 
            this.pnlViewHost.Controls.Add(this.gridControl1);
            this.pnlViewHost.Location = new System.Drawing.Point(23, 156);
            this.pnlViewHost.Name = "pnlViewHost";
            this.pnlViewHost.Size = new System.Drawing.Size(649, 185);
            this.pnlViewHost.TabIndex = 13;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gridControl1.EmbeddedNavigator
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.EmbeddedNavigator.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.NavigatorButtonClickEventHandler(this.gridControl1_EmbeddedNavigator_ButtonClick);
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(649, 185);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Text = "gridControl1";
            this.gridControl1.ToolTipController = this.toolTipController1;
            this.gridControl1.UseEmbeddedNavigator = true;
            this.gridControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridControl1_MouseClick);
            // 
            // gridView1
            // 
            this.gridView1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.PaintStyleName = "WindowsXP";
            this.gridView1.RowHeight = 25;
            this.gridView1.UserColumnFilter = null;
            this.gridView1.CellValueChanged += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            this.gridView1.InitNewRow += new IS.VELVETO.WinUI.DataExpress.InitNewRowEventHandler(this.gridView1_InitNewRow);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // toolTipController1
            // 
            this.toolTipController1.Rounded = true;
            this.toolTipController1.Style = new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle("ToolTip style");
            // 
            // styleController1
            // 
            this.styleController1.BorderStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
            this.styleController1.ButtonsStyle = IS.VELVETO.WinUI.DataExpress.Editors.Controls.BorderStyles.Office2003;
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Item2ToolStripMenuItem,
            this.Item3ToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(167, 48);
            // 
            // Item2ToolStripMenuItem
            // 
            this.Item2ToolStripMenuItem.Name = "Item2ToolStripMenuItem";
            this.Item2ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.Item2ToolStripMenuItem.Text = "修改员工基本信息";
            this.Item2ToolStripMenuItem.Click += new System.EventHandler(this.Item2ToolStripMenuItem_Click);
            // 
            // Item3ToolStripMenuItem
            // 
            this.Item3ToolStripMenuItem.Name = "Item3ToolStripMenuItem";
            this.Item3ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.Item3ToolStripMenuItem.Text = "删除员工基本信息";
            this.Item3ToolStripMenuItem.Click += new System.EventHandler(this.Item3ToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Item1ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(131, 26);
            // 
            // Item1ToolStripMenuItem
            // 
            this.Item1ToolStripMenuItem.Name = "Item1ToolStripMenuItem";
            this.Item1ToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.Item1ToolStripMenuItem.Text = "注册新员工";
            this.Item1ToolStripMenuItem.Click += new System.EventHandler(this.Item1ToolStripMenuItem_Click);
            // 
            // ListMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(698, 450);
            this.Name = "ListMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.containerControl, 0);
            this.containerControl.ResumeLayout(false);
            this.Panel_Tool.ResumeLayout(false);
            this.pnlViewHost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Calls LoadUI. An exception stops the remaining Load steps, and it is discarded without a
        /// message.
        /// </summary>
        private void ListMainForm_Load(object sender, EventArgs e)
        {

            try
            {
                LoadUI();
            }
            catch
            { }
        }

        /// <summary>
        /// Passes the arguments to the base form's Start. Any exception it throws is discarded.
        /// </summary>
        public override void Start(object[] args)
        {
            try
            {
                base.Start(args);
            }
            catch
            { }
        }
        #region 一些自定义事件
        //窗体关闭后触发的事件
        private EventHandler _onAddFormClosed;
        //窗体关闭后触发的事件
        public event EventHandler OnAddFormClosed
        {
            // The add and remove accessors store handlers in private delegate fields so the
            // virtual hook methods below can check them for null and invoke them directly.
            add { _onAddFormClosed += value; }
            remove { _onAddFormClosed -= value; }
        }

        //修改窗体关闭后触发的事件
        private EventHandler _onUpdatFormClosed;
        //窗体关闭后触发的事件
        public event EventHandler OnUpdateFormClosed
        {
            // Raised from UpdateFormClosed after the grid has been rebound (when the save
            // succeeded).
            add { _onUpdatFormClosed += value; }
            remove { _onUpdatFormClosed -= value; }
        }

        //增加一条数据前触发的事件
        private EventHandler _onInitAddForm;
        //增加一条数据前触发的事件
        public event EventHandler OnInitAddForm
        {
            // Raised from InitAddForm before the insert dialog is shown, so subscribers can still
            // adjust the form.
            add { _onInitAddForm += value; }
            remove { _onInitAddForm -= value; }
        }

        //修改一条数据前触发的事件
        private EventHandler _onInitUpdateForm;
        //修改一条数据前触发的事件
        public event EventHandler OnInitUpdateForm
        {
            // Raised from InitUpdateForm before the edit dialog is shown.
            add { _onInitUpdateForm += value; }
            remove { _onInitUpdateForm -= value; }
        }

        /// <summary>
        /// Runs after the modal insert dialog returns. It rebinds only when the sender is a
        /// FrmInsertOrUpdate whose Successful is true, but it raises OnAddFormClosed in every case,
        /// so subscribers also see cancelled dialogs.
        /// </summary>
        public virtual void AddFormClosed(object sender, AddOrUpdateEventArgs e)
        {
            //新增一条数据完成后要刷新窗体
            FrmInsertOrUpdate insertOrUpdate = sender as FrmInsertOrUpdate;
            if (insertOrUpdate != null && insertOrUpdate.Successful == true)
            {
                BindGrid();
            }

            if (_onAddFormClosed != null)
            {
                _onAddFormClosed(sender, e);
            }
        }


        /// <summary>
        /// The update counterpart of AddFormClosed: it rebinds only after a successful save and
        /// then always raises OnUpdateFormClosed.
        /// </summary>
        public virtual void UpdateFormClosed(object sender, EventArgs e)
        {
            //修改一条数据完成后要刷新窗体
            FrmInsertOrUpdate insertOrUpdate = sender as FrmInsertOrUpdate;
            if (insertOrUpdate != null && insertOrUpdate.Successful == true)
            {
                BindGrid();
            }
            if (_onUpdatFormClosed != null)
            {
                _onUpdatFormClosed(sender, e);
            }
        }

        /// <summary>
        /// Records e.Form as the current insert form and then raises OnInitAddForm. ShowAdd passes
        /// this list form as the sender, not the dialog.
        /// </summary>
        public virtual void InitAddForm(object sender, AddOrUpdateEventArgs e)
        {
            _addForm = e.Form;
            if (_onInitAddForm != null)
            {
                _onInitAddForm(sender, e);
            }
        }
        /// <summary>
        /// Records e.Form as the current edit form and then raises OnInitUpdateForm. UpdateData
        /// passes the dialog itself as the sender.
        /// </summary>
        public virtual void InitUpdateForm(object sender, AddOrUpdateEventArgs e)
        {
            _updateForm = e.Form;
            if (_onInitUpdateForm != null)
            {
                _onInitUpdateForm(sender, e);
            }
        }

        private EventHandler _onInitTreeView;
        public event EventHandler OnInitTreeView
        {
            add { _onInitTreeView += value; }
            remove { _onInitTreeView -= value; }
        }

        /// <summary>
        /// LoadLeftTree calls this after the tree has been filled, passing treeView1 as the sender,
        /// so subscribers can add to or restyle the nodes.
        /// </summary>
        public virtual void InitTreeView(object sender, EventArgs e)
        {
            if (_onInitTreeView != null)
            {
                _onInitTreeView(sender, e);
            }
        }

        private EventHandler onGridBinded;
        public event EventHandler GridBinded
        {
            add { onGridBinded += value; }
            remove { onGridBinded -= value; }
        }
        /// <summary>
        /// Raises GridBinded with this form as the sender when any handler is attached.
        /// </summary>
        protected virtual void OnGridBinded(EventArgs e)
        {
            if (onGridBinded != null)
                onGridBinded(this, e);
        }
        #endregion

        #region 各种界面操作
        /// <summary>
        /// Toolbar delete button. It asks for confirmation and deletes every selected row.
        /// </summary>
        protected void delete_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        /// <summary>
        /// Toolbar edit button. It edits the first selected row.
        /// </summary>
        protected void update_Click(object sender, EventArgs e)
        {
            UpdateData();
        }

        private void saveLayout_Click(object sender, EventArgs e)
        {
            SaveLayout();
        }
        /// <summary>
        /// Toolbar save button. It is the only path here that reports the save result to the user.
        /// </summary>
        protected void saveData_Click(object sender, EventArgs e)
        {
            SaveData();
        }
        #endregion

        #region 界面根据需要自由扩展区域
        /// <summary>
        /// Builds the window in a fixed order. The panels are docked before RefreshDockWindow runs,
        /// and the status bar must exist before any export, because ExportTo and Export_Progerss
        /// use ToolProgress, which only LoadStatusBar creates. Derived forms override the
        /// individual Load* hooks rather than this sequence.
        /// </summary>
        public virtual void LoadUI()
        {
            // Panel_Tool, which holds the tree, becomes left-docked content titled 工具 with icon 0
            // of imlTree. With CloseButton off, the user cannot close it.
            Content contentTool = DockManager.Contents.Add(Panel_Tool, "工具", imlTree, 0);
            WindowContent tabPagegContentTool = DockManager.AddContentWithState(contentTool, State.DockLeft);
            contentTool.CloseButton = false;
            DockManager.BringAutoHideIntoView(contentTool);

            // contentTool is reused for the property panel, which docks on the right with the same
            // settings.
            contentTool = DockManager.Contents.Add(Panel_Property, "属性", imlTree, 0);
            tabPagegContentTool = DockManager.AddContentWithState(contentTool, State.DockRight);
            contentTool.CloseButton = false;
            DockManager.BringAutoHideIntoView(contentTool);

            // Docking is laid out from the back of the z-order to the front, so bringing the fill
            // panel to the front lets it take only the space the other docked areas leave.
            pnlViewHost.Dock = DockStyle.Fill;
            pnlViewHost.BringToFront();

            RefreshDockWindow();

            LoadMainMenu();

            //加载右键菜单
            LoadContextMenu();

            LoadToolBar();

            LoadStatusBar();

            LoadLeftTree();
        }

        /// <summary>
        /// Adds a 100-pixel progress bar to the base form's status strip. It stays hidden until the
        /// export progress handler shows it.
        /// </summary>
        public virtual void LoadStatusBar()
        {
            this.ToolProgress = new ToolStripProgressBar();
            this.MyStatus.Items.AddRange(new ToolStripItem[] { this.ToolProgress });
            this.ToolProgress.Name = "toolStripProgressBar1";
            this.ToolProgress.Size = new Size(100, 16);
        }

        /// <summary>
        /// Created only by LoadStatusBar and shared by ExportTo and Export_Progerss.
        /// </summary>
        ToolStripProgressBar ToolProgress;
        /// <summary>
        /// Builds six top-level menus in code and appends them to the base MyMenuStrip. Each item
        /// routes through a small handler to a virtual method (LoadAll, ShowAdd, SaveExcel and so
        /// on), so derived forms change behaviour by overriding those methods rather than by
        /// editing the menus.
        /// </summary>
        public virtual void LoadMainMenu()
        {
            //定義菜單
            ToolStripMenuItem FileToolStripMenuItem = new ToolStripMenuItem();                  //文件
            ToolStripMenuItem QueryToolStripMenuItem = new ToolStripMenuItem();                 //查询
            ToolStripMenuItem LoadAllMenuItem = new ToolStripMenuItem();                        //加载全部
            ToolStripMenuItem EditToolStripMenuItem = new ToolStripMenuItem();                  //数据操作
            ToolStripMenuItem AddMenuItem = new ToolStripMenuItem();                            //添加新数据
            ToolStripMenuItem UpdateMenuItem = new ToolStripMenuItem();                         //更新选中行
            ToolStripMenuItem DeleteMenuItem = new ToolStripMenuItem();                         //删除选中行
            ToolStripMenuItem WindowToolStripMenuItem = new ToolStripMenuItem();                //窗口
            ToolStripMenuItem SaveLayoutMenuItem = new ToolStripMenuItem();                     //保存窗口布局
            ToolStripMenuItem RefreshLayoutMenuItem = new ToolStripMenuItem();                  //刷新窗口布局
            ToolStripMenuItem HelpToolStripMenuItem = new ToolStripMenuItem();                  //帮助
            ToolStripMenuItem aboutMenuItem = new ToolStripMenuItem();                          //关于本软件

            ToolStripMenuItem DisplayToolStripMenuItem = new ToolStripMenuItem();               //显示
            ToolStripMenuItem displayColumnsSelectMenuItem = new ToolStripMenuItem();            //配置显示数据列
            ToolStripMenuItem showallColumnsMenuItem = new ToolStripMenuItem();                  //显示全部数据列
            ToolStripMenuItem selectMenuItem = new ToolStripMenuItem();                          //表内查询
            ToolStripMenuItem ExpandToExcelMenuItem = new ToolStripMenuItem();                   //导出到Excell
            ToolStripMenuItem closeMenuItem = new ToolStripMenuItem();

            //第一级菜单
            // 
            // 文件
            // FileToolStripMenuItem
            closeMenuItem.Name = "ExpandToExcelMenuItem";
            // The 退出 item closes the window through ExitToExcelMenuItem_Click, which calls
            // CloseWindow and asks for confirmation first.
            closeMenuItem.Size = new System.Drawing.Size(152, 22);
            closeMenuItem.Text = "退出";
            closeMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.Close;
            closeMenuItem.Click += new System.EventHandler(this.ExitToExcelMenuItem_Click);

            // Export writes the whole grid to an .xls file chosen in a save dialog.
            ExpandToExcelMenuItem.Name = "ExpandToExcelMenuItem";
            ExpandToExcelMenuItem.Size = new System.Drawing.Size(152, 22);
            ExpandToExcelMenuItem.Text = "导出到Excel";
            ExpandToExcelMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.ExpandToExcell;
            ExpandToExcelMenuItem.Click += new System.EventHandler(this.ExpandToExcelMenuItem_Click);

            //退出
            FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { ExpandToExcelMenuItem ,closeMenuItem });

            //设计 
            FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            // The File menu lists export first and exit second.
            FileToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            FileToolStripMenuItem.Text = "文件";
            FileToolStripMenuItem.Width = 75;

            // 
            // 查询 
            // QueryToolStripMenuItem

            //查询子菜单
            QueryToolStripMenuItem.Text = "查询";
            // 加载全部 clears Where. 表内查询 opens a query dialog for the focused grid column.
            LoadAllMenuItem.Text = "加载全部";
            LoadAllMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.LoadAll;
            LoadAllMenuItem.Click += new System.EventHandler(this.LoadAllMenuItem_Click);
            selectMenuItem.Text = "表内查询";
            selectMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.Select;
            selectMenuItem.Click += new System.EventHandler(this.selectMenu_Click);

            //加载全部数据
            QueryToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            LoadAllMenuItem,selectMenuItem});

            //设计
            QueryToolStripMenuItem.Width = 75;

            // 
            // 操作 
            //数据操作
            EditToolStripMenuItem.Text = "数据操作";
            // Add, update and delete map to ShowAdd, UpdateData and DeleteData. These are the same
            // methods the toolbar buttons call.
            AddMenuItem.Text = "添加新数据";
            AddMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.New;
            AddMenuItem.Click += new System.EventHandler(this.addMenu_Click);

            UpdateMenuItem.Text = "更新选中行";
            UpdateMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.Update;
            UpdateMenuItem.Click += new System.EventHandler(this.UpdateMenuItem_Click);

            DeleteMenuItem.Text = "删除选中行";
            DeleteMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.Delete;
            DeleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);

            //操作
            EditToolStripMenuItem.Width = 75;
            EditToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { AddMenuItem, UpdateMenuItem, DeleteMenuItem });

            // 
            // 窗口 
            // WindowToolStripMenuItem
            WindowToolStripMenuItem.Text = "窗口";

            // These items wrap the base form's SaveDockWindow and RefreshDockWindow.
            SaveLayoutMenuItem.Text = "保存窗口布局";
            SaveLayoutMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.SaveLayout;
            SaveLayoutMenuItem.Click += new System.EventHandler(this.SaveLayoutMenuItem_Click);

            RefreshLayoutMenuItem.Text = "刷新窗口布局";
            RefreshLayoutMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.RefreshLayout;
            RefreshLayoutMenuItem.Click += new System.EventHandler(this.RefreshLayoutMenuItem_Click);

            WindowToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { SaveLayoutMenuItem, RefreshLayoutMenuItem });

            // 
            // 显示
            //显示
            DisplayToolStripMenuItem.Text = "显示";
            // 配置 opens the column selector. 显示全部 resets the query to every column.
            displayColumnsSelectMenuItem.Text = "配置显示数据列集合";
            displayColumnsSelectMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.ConfigColumns;
            displayColumnsSelectMenuItem.Click += new System.EventHandler(this.displayColumnsSelectMenu_Click);

            showallColumnsMenuItem.Text = "显示全部数据列";
            showallColumnsMenuItem.Image = global::Cyroto.Client.BizUI.TreeListEdit.Properties.Resources.ShowAll;
            showallColumnsMenuItem.Click += new System.EventHandler(this.showallColumnsMenu_Click);

            DisplayToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { displayColumnsSelectMenuItem, showallColumnsMenuItem });

            // 
            // 帮助 
            // HelpToolStripMenuItem
            HelpToolStripMenuItem.Text = "帮助";
            HelpToolStripMenuItem.Width = 75;

            //帮助
            aboutMenuItem.Text = "关于本软件";
            // Shows only a fixed message box.
            aboutMenuItem.Click += new System.EventHandler(this.aboutMenu_Click);

            HelpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            aboutMenuItem});

            // pMainMenu 

            this.MyMenuStrip.Items.AddRange(new ToolStripItem[] { FileToolStripMenuItem, QueryToolStripMenuItem, EditToolStripMenuItem, DisplayToolStripMenuItem, WindowToolStripMenuItem, HelpToolStripMenuItem });
            // The strip ends up with File, Query, Edit, Display, Window and Help, in the order
            // given to AddRange, not the order the items were built above.
            this.MyMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MyMenuStrip.Name = "MyMenuStrip";
            this.MyMenuStrip.Size = new System.Drawing.Size(292, 24);
            this.MyMenuStrip.TabIndex = 0;
            this.MyMenuStrip.Text = "MyMenuStrip";
        }

        /// <summary>
        /// 显示所有列
        /// </summary>
        void showallColumnsMenu_Click(object sender, EventArgs e)
        {
            ShowAllColumns();
        }

        /// <summary>
        /// 显示要显示那些列的列表
        /// </summary>
        void displayColumnsSelectMenu_Click(object sender, EventArgs e)
        {
            ShowDisplayColumnsSelector();
        }

        void aboutMenu_Click(object sender, EventArgs e)
        {
            ShowAbout();
        }

        void addMenu_Click(object sender, EventArgs e)
        {
            ShowAdd();
        }

        void selectMenu_Click(object sender, EventArgs e)
        {
            ShowSingleSelectFrm();
        }

        void ExpandToExcelMenuItem_Click(object sender, EventArgs e)
        {
            SaveExcel();
        }

        void RefreshLayoutMenuItem_Click(object sender, EventArgs e)
        {
            RefreshLayout();
        }

        void SaveLayoutMenuItem_Click(object sender, EventArgs e)
        {
            SaveLayout();
        }

        void DeleteMenuItem_Click(object sender, EventArgs e)
        {
            DeleteData();
        }

        void UpdateMenuItem_Click(object sender, EventArgs e)
        {
            UpdateData();
        }

        void LoadAllMenuItem_Click(object sender, EventArgs e)
        {
            LoadAll();
        }

        void ExitToExcelMenuItem_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// Empty hook called by LoadUI between the main menu and the toolbar. Both context menus
        /// are already wired in InitializeComponent.
        /// </summary>
        public virtual void LoadContextMenu()
        { 
            
        }

        /// <summary>
        /// Appends the toolbar buttons to the base MyToolStrip in groups split by separators: load
        /// and query; export and column choice; layout; save; add, edit and delete; close. Each
        /// click handler calls the same virtual method as the matching menu item.
        /// </summary>
        public virtual void LoadToolBar()
        {
            ToolStripSeparator s = new ToolStripSeparator();

            ToolStripButton loadall = new ToolStripButton(Properties.Resources.LoadAll);
            loadall.ToolTipText = "加载全部数据";
            loadall.Click += new EventHandler(this.loadall_Click);
            this.MyToolStrip.Items.Add(loadall);


            //selectButton
            ToolStripButton selectButton = new ToolStripButton(Properties.Resources.Select);
            selectButton.ToolTipText = "表内查询";
            selectButton.Click += new EventHandler(this.select_Click);
            this.MyToolStrip.Items.Add(selectButton);

            this.MyToolStrip.Items.Add(new ToolStripSeparator());

            //Export
            ToolStripButton export = new ToolStripButton(Properties.Resources.ExpandToExcell);
            export.ToolTipText = "导出到Excel";
            export.Click += new EventHandler(this.export_Click);
            this.MyToolStrip.Items.Add(export);

            ToolStripButton configColumn = new ToolStripButton(Properties.Resources.ConfigColumns);
            configColumn.ToolTipText = "配置显示的列集合";
            configColumn.Click += new EventHandler(this.configColumn_Click);
            this.MyToolStrip.Items.Add(configColumn);

            ToolStripButton showColumn = new ToolStripButton(Properties.Resources.ShowAll);
            showColumn.ToolTipText = "显示全部数据列";
            showColumn.Click += new EventHandler(this.showallColumn_Click);
            this.MyToolStrip.Items.Add(showColumn);

            this.MyToolStrip.Items.Add(new ToolStripSeparator());

            // The save layout button is added before the refresh button, even though refresh is
            // built first.
            ToolStripButton saveLayout = new ToolStripButton(Properties.Resources.SaveLayout);
            ToolStripButton refreshLayout = new ToolStripButton(Properties.Resources.RefreshLayout);
            refreshLayout.ToolTipText = "刷新窗体布局";
            refreshLayout.Click += new EventHandler(this.refreshLayout_Click);

            saveLayout.ToolTipText = "保存窗体布局";
            saveLayout.Click += new EventHandler(this.saveLayout_Click);
            this.MyToolStrip.Items.Add(saveLayout);
            this.MyToolStrip.Items.Add(refreshLayout);

            this.MyToolStrip.Items.Add(new ToolStripSeparator());

            ToolStripButton saveData = new ToolStripButton(Properties.Resources.SaveData);
            saveData.ToolTipText = "保存列表数据";
            saveData.Click += new EventHandler(this.saveData_Click);
            this.MyToolStrip.Items.Add(saveData);

            this.MyToolStrip.Items.Add(new ToolStripSeparator());

            //add
            ToolStripButton addButton = new ToolStripButton(Properties.Resources.New);
            addButton.ToolTipText = "添加新数据";
            addButton.Click += new EventHandler(this.add_Click);
            this.MyToolStrip.Items.Add(addButton);

            //Update
            ToolStripButton updateButton = new ToolStripButton(Properties.Resources.Update);
            updateButton.ToolTipText = "修改选中行数据";
            updateButton.Click += new EventHandler(this.update_Click);
            this.MyToolStrip.Items.Add(updateButton);

            //Delete
            ToolStripButton deleteButton = new ToolStripButton(Properties.Resources.Delete);
            deleteButton.ToolTipText = "删除选中行数据";
            deleteButton.Click += new EventHandler(this.delete_Click);
            this.MyToolStrip.Items.Add(deleteButton);

            this.MyToolStrip.Items.Add(new ToolStripSeparator());

            ToolStripButton closeBtn = new ToolStripButton(Properties.Resources.Close);
            closeBtn.ToolTipText = "关闭窗体";
            closeBtn.Click += new EventHandler(this.close_Click);
            this.MyToolStrip.Items.Add(closeBtn);

            //设置颜色
            foreach (ToolStripItem tItem in this.MyToolStrip.Items)
            {
                // This loop covers every item already in the strip, including any the base form
                // added before this method ran.
                tItem.ImageTransparentColor = Color.White;
            }
        }

        private void showallColumn_Click(object sender, EventArgs e)
        {
            ShowAllColumns();
        }

        /// <summary>
        /// 显示所有列
        /// </summary>
        public virtual void ShowAllColumns()
        {
            // Only the query string changes. The DisplayColumns collection keeps its earlier
            // entries, and UpdateData still passes it to the edit form.
            DisplayColumnsStr = "*";
        }

        private void configColumn_Click(object sender, EventArgs e)
        {
            ShowDisplayColumnsSelector();
        }

        /// <summary>
        /// 显示要显示那些列的列表
        /// </summary>
        public virtual void ShowDisplayColumnsSelector()
        {
            // Opens the selector modally for the current table. Only an OK result replaces
            // DisplayColumns, and that assignment rebuilds the column string and rebinds the grid.
            DisplayColumnSelector frm = new DisplayColumnSelector();
            frm.TableName = _tableName;
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
            {
                DisplayColumns = frm.DisplayColumns;
            }
        }

        protected void add_Click(object sender, EventArgs e)
        {
            ShowAdd();
        }

        protected void select_Click(object sender, EventArgs e)
        {
            ShowSingleSelectFrm();
        }

        protected void export_Click(object sender, EventArgs e)
        {
            SaveExcel();
        }

        private void refreshLayout_Click(object sender, EventArgs e)
        {
            RefreshLayout();
        }

        protected void close_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// Public and virtual so that callers outside the form can also trigger a full reload.
        /// </summary>
        public virtual void loadall_Click(object sender, EventArgs e)
        {
            LoadAll();
        }
        #endregion

        #region 自定义方法

        /// <summary>
        /// The tree always comes from the department table, whatever TableName is. Its codes match
        /// the default DPTCODE selection column, which is what makes the double-click filter work.
        /// OnInitTreeView is raised once the tree is filled.
        /// </summary>
        public virtual void LoadLeftTree()
        {
            //加载对应表的树结构到左边
            BizTrees biztree = new BizTrees(); //加载窗体指定结构代码表的树结构
            biztree.GetCodeStrucTree(treeView1, "BIZ_DEP_BASEINFO", "DPTCODE", "DPTNAME");
            InitTreeView(treeView1, new EventArgs());
        }

        /// <summary>
        /// 得到要绑定的那个DataTable
        /// </summary>
        /// <returns></returns>
        public virtual DataTable GetListData()
        {
            // The query runs through the service agent's GetDataTable method. A reply that is not
            // a DataTable becomes null through the as cast, and the grid is then bound to no data.
            string dllname = "Cyroto.BO.LoginBO.dll";
            string methodname = "GetDataTable";
            DataTable data;
            // For example, columns "CODE,NAME", table BIZ_PSN_BASEINFO, Where "DPTCODE like '01%'"
            // and OrderByColumn "CODE" give "select CODE,NAME from BIZ_PSN_BASEINFO where DPTCODE
            // like '01%' order by CODE". An empty Where or OrderByColumn leaves out that clause
            // entirely.
            data = Cyroto.Services.Agent.CallService(dllname, methodname, new object[] { "select " + _displayColumnsStr + " from " + _tableName + (string.IsNullOrEmpty(_where) ? "" : " where " + _where) + (string.IsNullOrEmpty(OrderByColumn) ? "" : " order by " + OrderByColumn) }) as DataTable;
            return data;
        }


        /// <summary>
        /// Silent save used after every cell edit and after row deletes. It returns the service's
        /// count, or 0 when there is no bound table, when nothing changed, or when an exception
        /// occurred (which it also shows in a message box).
        /// </summary>
        public int SaveUpdate()
        {
            //做保存更新
            try
            {
                // These calls push the value still being edited into the DataTable; without them,
                // GetChanges would miss the active cell.
                gridView1.CloseEditor();
                gridView1.UpdateCurrentRow();

                DataTable table = gridControl1.DataSource as DataTable;
                if (table == null)
                {
                    return 0;
                }
                // GetChanges returns null when no row is added, modified or deleted, for example
                // straight after AcceptChanges.
                DataTable dataChanged = table.GetChanges();
                if (dataChanged == null)
                {
                    return 0;
                }
                string dllname = "Cyroto.BO.SystemToolsBO.dll";
                string methodname = "UpdateData";
                // Convert.ToInt32 turns a null reply into 0, which is handled the same as a failed
                // update.
                int i = Convert.ToInt32(Cyroto.Services.Agent.CallService(dllname, methodname, new object[] { dataChanged, des }));
                //未保存成功的改动留在表中，下次保存时再提交
                if (i > 0)
                {
                    // AcceptChanges marks every row unchanged and drops deleted rows, so the next
                    // GetChanges returns null until the next edit.
                    table.AcceptChanges();
                }
                return i;
            }
            catch (Exception ex)
            {
                MessageBox.Show("异常:" + ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// 绑定网格
        /// </summary>
        public virtual void BindGrid()
        {
            //do bind
            DataTable table = GetListData();

            //图片文本显示方式（先移去，重新绑定时不重复挂接）
            gridView1.CustomDrawCell -= new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            // Removing a handler that is not attached does nothing, so the first bind also ends up
            // with exactly one subscription.
            gridView1.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
            //为表格设置右键菜单
            gridView1.ShowGridMenu -= new GridMenuEventHandler(Grid_View_ShowGridMenu);
            // Adds the column freeze items to the column header menu. Grid_View_ShowGridMenu adds
            // them only once per menu.
            gridView1.ShowGridMenu += new GridMenuEventHandler(Grid_View_ShowGridMenu);
            //设置列的自动宽度不起作用
            gridView1.OptionsView.ColumnAutoWidth = false;
            //先清空列
            gridView1.Columns.Clear();



            // The columns were cleared above, so the loop below works only on the columns the view
            // holds after this new table is assigned.
            gridControl1.DataSource = table;
            // Each column gets its caption from the table's column description. Columns whose
            // display type is not DATE or DATETIME get a GridEditor keyed as "table|field", for
            // example "BIZ_PSN_BASEINFO|DPTCODE". Date columns keep the grid's own editor.
            foreach (GridColumn column in gridView1.Columns)
            {
                column.Caption = BizCommon.GetColDesc(_tableName, column.FieldName);
                //参照类型为Date的情况不处理（设计中由于使用Grid的时间编辑器无法弹出下拉框）
                if (BizCommon.GetColDispType(_tableName, column.FieldName) == "DATE" || BizCommon.GetColDispType(_tableName, column.FieldName) == "DATETIME")
                {
                }
                else
                {
                    GridEditor edit = new GridEditor();
                    edit.TableNameAndColName = _tableName + "|" + column.FieldName;
                    column.ColumnEdit = edit;
                }
                //表格编辑时不显示，因此ID 列宽度为0
                if (column.FieldName == "ID")
                {
                    column.MinWidth = 0;
                    column.Width = 0;
                }
                else
                {
                    // Every other column is sized to fit its content once per bind.
                    column.BestFit();
                }
            }
        }

        /// <summary>
        /// 缓存列的类型，以免每个单元格都去读，影响效率
        /// </summary>
        private Hashtable refTypeTable = new Hashtable();
        /// <summary>
        /// 缓存列值对应的显示值，以免每个单元格都去读，影响效率
        /// </summary>
        private Hashtable textValueTable = new Hashtable();

        /// <summary>
        /// 绑定到了DevExpress 的GridView 上，用来绘制显示单元格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                // Runs for every painted cell. The display type is looked up on each call, while
                // the reference type and the value-to-text results are kept in the two hashtables
                // for the lifetime of the form.
                string fieldName = e.Column.FieldName;
                // Columns other than PICTURE only have their display text replaced. PICTURE
                // columns are painted by hand in the else branch.
                string dispType = BizCommon.GetColDispType(_tableName, fieldName);
                //编辑只有显示才自定义，文本框的场合 cellvalue 是 nothing ，弹出编辑框就空了
                if (dispType != "PICTURE")
                {
                    BizCommon.RefType refType;
                    //如果未在缓存中，读取，读后加入缓存，以免每个单元格都去读，影响效率
                    if (!refTypeTable.ContainsKey(fieldName))
                    {
                        refType = BizCommon.GetRefType(_tableName, fieldName);
                        refTypeTable.Add(fieldName, refType);
                    }
                    // The cache key is the field name alone, so it holds one reference type per
                    // column name.
                    refType = (BizCommon.RefType)refTypeTable[fieldName];
                    //图片类型不处理，否则一显示会话死的
                    if (refType != BizCommon.RefType.图片类型)
                    {
                        //如果未在缓存中，读取，读后加入缓存，以免每个单元格都去读，影响效率
                        if (!textValueTable.ContainsKey(fieldName + "|" + e.CellValue))
                        {
                            // The first lookup for a key stores the text and uses it straight
                            // away. Later cells with the same key read it from the cache.
                            string txt = BizCommon.GetTextFromValue(_tableName, fieldName, e.CellValue);
                            textValueTable.Add(fieldName + "|" + e.CellValue, txt);
                            e.DisplayText = txt;
                        }
                        else
                        {
                            e.DisplayText = textValueTable[fieldName + "|" + e.CellValue].ToString();
                        }
                    }
                }
                else //图片类型
                {
                    // The image is drawn inside the cell, scaled to fit while keeping its aspect
                    // ratio, and centred along the axis that has spare room. Null, DBNull and
                    // non-byte[] values leave only the filled background.
                    e.DisplayText = "";
                    //填充背景
                    e.Graphics.FillRectangle(new SolidBrush(e.Style.BackColor), e.Bounds);
                    if (e.CellValue != null)
                    {
                        if (e.CellValue.GetType() != typeof(System.DBNull))
                        {
                            if (e.CellValue.GetType() == typeof(byte[]))
                            {
                                byte[] bts = (byte[])e.CellValue;
                                //自定义画图片
                                Image img = Cyroto.Common.Encoder.Images.GetImage(bts);
                                float imgWidth = img.Width;
                                float imgHeight = img.Height;

                                float bWidth = e.Bounds.Width;
                                float bHeight = e.Bounds.Height;

                                float w = 0f;
                                float h = 0f;
                                float x = 0f;
                                float y = 0f;
                                // A greater width ratio means height limits the size. For example,
                                // bounds of 100×25 and an image of 50×50 give 2 > 0.5, so h = 25,
                                // w = 25, and x is shifted by (100 − 25) / 2 = 37.5.
                                if (bWidth / imgWidth > bHeight / imgHeight)
                                {
                                    h = bHeight;
                                    w = imgWidth * (bHeight / imgHeight);
                                    y = e.Bounds.Top;
                                    x = e.Bounds.Left + (bWidth - w) / 2;
                                }
                                else
                                {
                                    // Otherwise width limits the size. For example, bounds of
                                    // 20×25 and an image of 40×10 give 0.5 < 2.5, so w = 20, h =
                                    // 5, and y is shifted down by (25 − 5) / 2 = 10.
                                    w = bWidth;
                                    h = imgHeight * (bWidth / imgWidth);
                                    x = e.Bounds.Left;
                                    y = e.Bounds.Top + (bHeight - h) / 2;
                                }
                                RectangleF rectf = new RectangleF(x, y, w, h);
                                e.Graphics.DrawImage(img, rectf);
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        public virtual void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A click with any mouse button records the node that ShowAdd and new grid rows use.
            // It also attaches the 注册新员工 menu to that node so the tree can show it for that node.
            _clickedNode = e.Node;
            _clickedNode.ContextMenuStrip = this.contextMenuStrip1;
        }

        /// <summary>
        /// 双击树节点，按节点代码筛选表格（筛选列为空时不筛选，如公式字典）
        /// </summary>
        public virtual void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The filter is a prefix match, so code "01" gives "DPTCODE like '01%'", which matches
            // 01 and longer codes such as 0102. Single quotes are doubled, so a'b becomes 'a''b%'.
            // Assigning Where reruns the query, and a node whose Tag is not a Selection with a
            // code leaves the filter unchanged.
            _clickedNode = e.Node;
            Selection selection = _clickedNode.Tag as Selection;
            if (selection != null && selection.Code != null && selection.Code.Length > 0 && !string.IsNullOrEmpty(_selectByColumn))
            {
                this.Where = _selectByColumn + " like '" + selection.Code.Replace("'", "''") + "%'";
            }
        }

        /// <summary>
        /// 双击表格行，修改该行
        /// </summary>
        public virtual void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // Edits the first selected row. After a right-click it edits the right-clicked row
            // instead, because UpdateData prefers ClickedGuid when it is set.
            UpdateData();
        }

        /// <summary>
        /// 准备左边的树
        /// </summary>
        public virtual void InitiLeftTree()
        {
            // Only empties the tree. Refilling it is up to the caller.
            treeView1.Nodes.Clear();
        }

        /// <summary>
        /// 绑定到了DevExpress 的GridView 上，用来绘制显示右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_View_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            // Header menus only: the three freeze items are added when absent, so a menu that is
            // reused is not filled twice. Their icons are entries 4, 5 and 6 of imlTree. The item
            // matching the column's current left or right freeze is checked, and no item is
            // checked for an unfrozen column.
            if (e.Menu is GridColumnMenu)
            {
                GridColumnMenu menu = e.Menu as GridColumnMenu;
                if (menu.Column != null)
                {
                    //不冻结
                    if (!menu.MenuItems.ContainsKey("FixedNone"))
                    {
                        GridMenuItem item = new GridMenuItem("不冻结", new EventHandler(this.fixedNone_Click), imlTree.Images[4]);
                        item.Name = "FixedNone";
                        menu.MenuItems.Add(item);
                    }
                    //向左冻结
                    if (!menu.MenuItems.ContainsKey("FixedLeft"))
                    {
                        GridMenuItem item = new GridMenuItem("向左冻结", new EventHandler(this.fixedLeft_Click), imlTree.Images[5]);
                        item.Name = "FixedLeft";
                        menu.MenuItems.Add(item);
                    }
                    //向右冻结
                    if (!menu.MenuItems.ContainsKey("FixedRight"))
                    {
                        GridMenuItem item = new GridMenuItem("向右冻结", new EventHandler(this.fixedRight_Click), imlTree.Images[6]);
                        item.Name = "FixedRight";
                        menu.MenuItems.Add(item);
                    }
                    if (menu.Column.Fixed == FixedStyle.Left)
                    {
                        menu.MenuItems["FixedLeft"].Checked = true;
                    }
                    if (menu.Column.Fixed == FixedStyle.Right)
                    {
                        menu.MenuItems["FixedRight"].Checked = true;
                    }
                }
            }
        }
        //设置左右冻结
        private void SetFixedColumn(object sender, FixedStyle fixedStyle)
        {
            // Finds the column through the clicked item's parent menu. A sender that is not a
            // GridMenuItem, or a parent that is not a column menu, changes nothing.
            GridMenuItem Item = sender as GridMenuItem;
            if (Item == null) return;
            GridColumnMenu ColumnMenu = Item.Parent as GridColumnMenu;
            if (ColumnMenu != null) ColumnMenu.Column.Fixed = fixedStyle;
        }
        void fixedNone_Click(object sender, EventArgs e)
        {
            SetFixedColumn(sender, FixedStyle.None);
        }
        void fixedLeft_Click(object sender, EventArgs e)
        {
            SetFixedColumn(sender, FixedStyle.Left);
        }
        void fixedRight_Click(object sender, EventArgs e)
        {
            SetFixedColumn(sender, FixedStyle.Right);
        }

        /// <summary>
        /// Every committed cell edit is saved at once. When that save succeeds, AcceptChanges
        /// leaves SaveData with nothing to send afterwards.
        /// </summary>
        public virtual void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            //保存更新
            SaveUpdate();
        }

        private void gridView1_InitNewRow(object sender, IS.VELVETO.WinUI.DataExpress.InitNewRowEventArgs e)
        {
            // A new row gets a fresh GUID string as its ID, the selected tree node's code in the
            // selection column (when a node with a Selection tag is recorded), and the next code
            // in the CODE column. The next code is worked out from the table's code column name
            // but always written to the column named CODE, and it is skipped when eof comes back
            // true.
            int row = e.RowHandle;
            gridView1.SetRowCellValue(row, gridView1.Columns["ID"], Guid.NewGuid().ToString());
            //未选树节点时不设筛选列
            Selection sel = ClickedNode == null ? null : ClickedNode.Tag as Selection;
            if (sel != null)
            {
                gridView1.SetRowCellValue(row, gridView1.Columns[_selectByColumn], sel.Code);
            }
            //设置编码列的下一个编码
            string codeColName = BizCommon.GetCodeColumnName(_tableName);
            bool eof = false;
            string nextCode = BizCommon.GetCodeColNextCode(_tableName, codeColName, "", ref eof);
            if (!eof)
            {
                gridView1.SetRowCellValue(row, gridView1.Columns["CODE"], nextCode);
            }
        }

        /// <summary>
        /// Deletes the given row handles from the view and then saves. A null array does nothing,
        /// while an empty array deletes no rows but still runs SaveUpdate.
        /// </summary>
        public virtual void DeleteGridRow(int[] rowIndexs)
        {
            if (rowIndexs == null)
            {
                return;
            }
            //从后往前删除，避免删除后行号前移
            int[] sortedIndexs = (int[])rowIndexs.Clone();
            Array.Sort(sortedIndexs);
            Array.Reverse(sortedIndexs);
            foreach (int i in sortedIndexs)
            {
                gridView1.DeleteRow(i);
                if (i > 1)
                {
                    gridView1.SelectRow(i - 1);
                }
            }
            // The deletions reach the server only through this save. If it fails, the rows stay
            // marked as deleted in the DataTable and are sent again on the next save.
            SaveUpdate();
        }
        //使用连接数据库的公用Navigator 做删除操作
        private void gridControl1_EmbeddedNavigator_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.NavigatorButtonClickEventArgs e)
        {
            // Setting Handled stops the navigator's own removal, so removal goes through the
            // confirmation and DeleteGridRow.
            if (e.Button.ButtonType == IS.VELVETO.WinUI.DataExpress.Editors.NavigatorButtonType.Remove)
            {
                e.Handled = true;
                if (MessageBox.Show("确定要删除选中的这些行数据么", "提示?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DeleteGridRow(gridView1.GetSelectedRows());
                }
            }
        }

        private void gridControl1_MouseClick(object sender, MouseEventArgs e)
        {
            // Every click, not only a right-click, first forgets the previous row. A right-click
            // outside any row therefore leaves the context menu items with no row to act on.
            _clickGuid = null;
            if (e.Button == MouseButtons.Right)
            {
                //获得点击的单元格信息
                if (gridView1.CalcHitInfo(new Point(e.X, e.Y)) != null)
                {
                    if (gridView1.CalcHitInfo(new Point(e.X, e.Y)).InRow == true)
                    {
                        // The row handle and the ID cell value are recorded before the menu opens,
                        // because the menu handlers act on these fields rather than on the grid
                        // selection.
                        int rowIndex = gridView1.CalcHitInfo(new Point(e.X, e.Y)).RowHandle;
                        //获得选中的那行记录的ID
                        _clickRowIndex = rowIndex;
                        _clickGuid = gridView1.GetRowCellValue(rowIndex, gridView1.Columns["ID"]).ToString();
                        //绕出菜单
                        contextMenuStrip2.Show(gridControl1, e.X, e.Y);
                    }
                }
            }
        }

        //界面修改
        public virtual void Item2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //直接调用更新数据的方法
            if (_clickGuid != null && _clickGuid.Length > 0)
            {
                UpdateData();
            }
        }
        //界面删除
        public virtual void Item3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Deletes the right-clicked row directly on the server with a delete statement built
            // from its ID, doubling any quotes. Only a reply of exactly 1 counts as success, and
            // only then is the row removed from the grid, using the recorded row handle.
            if (MessageBox.Show("确定要删除该行数据么", "提示?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (_clickGuid != null && _clickGuid.Length > 0)
                {
                    //处理后台对象
                    string dllname = "Cyroto.BO.SystemToolsBO.dll";
                    string methodname = "DeleteData";
                    int i = Convert.ToInt16(Cyroto.Services.Agent.CallService(dllname, methodname, new object[] { "delete from " + _tableName + " where ID = '" + _clickGuid.Replace("'", "''") + "'", des }));
                    //如果成功 
                    if (i == 1)
                    {
                        MessageBox.Show("删除成功!");
                        gridView1.DeleteRow(_clickRowIndex);
                    }
                    else
                    {
                        MessageBox.Show("删除失败!");
                    }
                }
            }
        }

        public virtual void Item1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The 注册新员工 item on a tree node opens the insert dialog prefilled with that node's
            // code.
            ShowAdd();
        }

        /// <summary>
        /// 可以取出当前单个选中行的行记录
        /// </summary>
        /// <returns></returns>
        public DataRow GetDataRow(int rowHandle)
        {
            // Returns the data row behind one grid row handle.
            return gridView1.GetDataRow(rowHandle);
        }

        /// <summary>
        /// 可以取出当前多个选中行的行记录
        /// </summary>
        /// <returns></returns>
        public DataRow[] GetSelectDataRows()
        {
            // Builds an array with one entry per selected handle, in the order GetSelectedRows
            // returns them.
            int[] rowIndexs = gridView1.GetSelectedRows();
            DataRow[] rows = new DataRow[rowIndexs.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = gridView1.GetDataRow(rowIndexs[i]);
            }
            return rows;
        }

        /// <summary>
        /// User-facing save that reports its result in message boxes. Unlike SaveUpdate, it does
        /// not call AcceptChanges, so the row states stay changed after a reported success.
        /// </summary>
        public void SaveData()
        {
            try
            {
                gridView1.CloseEditor();
                gridView1.UpdateCurrentRow();

                DataTable table = gridControl1.DataSource as DataTable;
                if (table == null)
                {
                    return;
                }
                DataTable dataChanged = table.GetChanges();
                if (dataChanged == null)
                {
                    MessageBox.Show("没有数据被更改,无需保存！");
                    return;
                }
                string dllname = "Cyroto.BO.SystemToolsBO.dll";
                string methodname = "UpdateData";
                int i = Convert.ToInt32(Cyroto.Services.Agent.CallService(dllname, methodname, new object[] { dataChanged, des }));

                // Only a reply of exactly 1 shows 更新成功. Any other value, including 0 or 2, shows
                // 更新失败.
                if (i == 1)
                {
                    MessageBox.Show("更新成功!");
                }
                else
                {
                    MessageBox.Show("更新失败!");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("异常:" + ex.Message);
            }
        }

        #endregion

        #region IDataForm 成员
        public virtual void LoadAll()
        {
            // An empty Where drops the filter and reruns the query. The column list and
            // OrderByColumn still apply.
            Where = "";
        }

        public virtual void DeleteData()
        {
            // With no rows selected it returns quietly. Otherwise it asks once and deletes every
            // selected row.
            if (gridView1.GetSelectedRows() == null || gridView1.GetSelectedRows().Length == 0)
            {
                return;
            }
            else
            {
                //提示
                if (MessageBox.Show("确定要删除选中的这些行数据么", "提示?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DeleteGridRow(gridView1.GetSelectedRows());
                }
            }
        }

        public virtual void CloseWindow()
        {
            //确定关闭窗口
            if (MessageBox.Show("确定要关闭本窗口么？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Close();
            }
        }

        public virtual void UpdateData()
        {
            if (gridView1.GetSelectedRows() == null || gridView1.GetSelectedRows().Length == 0)
            {
                return;
            }
            else
            {
                // Only the first selected handle is used, even when several rows are selected.
                int rowIndex = gridView1.GetSelectedRows()[0];
                string guid = gridView1.GetRowCellValue(rowIndex, gridView1.Columns["ID"]).ToString();
                if (guid.Length > 0)
                {
                    FrmInsertOrUpdate frm = new FrmInsertOrUpdate();
                    frm.TableName = _tableName;

                    int[] checkSelect = gridView1.GetSelectedRows();
                    if (checkSelect == null || checkSelect.Length == 0)
                    {
                        MessageBox.Show("没有选中要修改的数据行!");
                    }
                    else
                    {
                        // A row recorded by a right-click takes precedence over the selection. For
                        // example, selecting row 3 and then right-clicking row 5 edits row 5. The
                        // recorded ID is cleared once it has been used.
                        if (_clickGuid == null)
                        {
                            _clickGuid = guid;
                        }
                        frm.UpdateBy = _clickGuid;
                        _clickGuid = null;
                        // The edit form receives the same DisplayColumns collection object that
                        // this form holds.
                        frm.DisplayColumns = DisplayColumns;
                        _updateForm = frm;
                        AddOrUpdateEventArgs a = new AddOrUpdateEventArgs();
                        a.Form = frm;
                        InitUpdateForm(frm, a);
                        // Shown modally, so UpdateFormClosed runs only after the dialog has
                        // closed.
                        frm.ShowDialog();
                        UpdateFormClosed(frm, a);
                    }
                }
            }
        }

        /// <summary>
        /// Layout persistence is left to the base form's dock window methods.
        /// </summary>
        public virtual void SaveLayout()
        {
            SaveDockWindow();
        }

        public virtual void RefreshLayout()
        {
            RefreshDockWindow();
        }

        public virtual void SaveExcel()
        {
            // An empty path means the save dialog was cancelled, and nothing is exported.
            string path = ShowSaveFileDialog("EXCEL 文件", "Microsoft Excel|*.xls");
            if (path != "")
            {
                this.ExportTo(new ExportXlsProvider(path));
            }
        }

        public virtual void ShowSingleSelectFrm()
        {
            // Opens the query dialog for the table and the grid's focused column. On OK the
            // dialog's condition replaces the whole Where, so any tree filter is dropped.
            if (gridView1.DataSource == null)
            {
                MessageBox.Show("表内没有数据!");
            }
            else
            {
                string selectColName = gridView1.FocusedColumn.FieldName;

                FrmSelectInSingleTable frmSelect = new FrmSelectInSingleTable(_tableName, selectColName);
                frmSelect.ShowDialog();
                if (frmSelect.DialogResult == DialogResult.OK)
                {
                    this.Where = frmSelect.Where;
                }
            }
        }

        public virtual void ShowAbout()
        {
            // Shows a fixed message box.
            MessageBox.Show("关于");
        }

        public virtual void ShowAdd()
        {
            //首先判断左边是否已经选择根节点，如果未选择那么只能inset表的第一行
            if (ClickedNode != null)
            {
                Selection selection = ClickedNode.Tag as Selection;
                if (selection != null)
                {
                    // Closes the node menu first, since this method can be reached from its 注册新员工
                    // item.
                    contextMenuStrip1.Close();
                    //传code到insert窗口只涉及一级，如配置单位人员
                    FrmInsertOrUpdate insert = new FrmInsertOrUpdate();
                    insert.TableName = _tableName;
                    Hashtable InitColums = new Hashtable();
                    string codeColName = BizCommon.GetCodeColumnName(_tableName);

                    // The insert form receives the selection column mapped to a two-element array
                    // holding the node's code and description.
                    InitColums.Add(_selectByColumn, new string[] { selection.Code, selection.Description });

                    insert.InitColums = InitColums;
                    if (_haveUpLevelCode)
                    { 
                        insert.UpLevelCode = selection.Code;
                    }

                    _addForm = insert;
                    AddOrUpdateEventArgs a = new AddOrUpdateEventArgs();
                    a.Form = insert;
                    // Subscribers see the form in InitAddForm before it is shown. AddFormClosed
                    // rebinds only after a successful insert.
                    InitAddForm(this, a);
                    insert.ShowDialog();
                    AddFormClosed(insert, a);
                }
            }
            else
            {
                FrmInsertOrUpdate insert = new FrmInsertOrUpdate();
                insert.TableName = _tableName;
                _addForm = insert;
                AddOrUpdateEventArgs a = new AddOrUpdateEventArgs();
                a.Form = insert;
                InitAddForm(this, a);
                insert.ShowDialog();
                AddFormClosed(insert, a);
            }
        }

        #endregion

        #region 一些导出用的东西
        /// <summary>
        /// 导出的方法
        /// </summary>
        /// <param name="provider"></param>
        private void ExportTo(IExportProvider provider)
        {
            // Shows a wait cursor, exports every row using the text shown in the cells, drives the
            // status progress bar through the Progress event, and then hides the bar and restores
            // the cursor.
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            MyGridViewExportLink link = new MyGridViewExportLink(this.gridView1, provider);
            link.ExportAll = true;
            link.ExportCellsAsDisplayText = true;
            //进度条
            link.Progress += new ProgressEventHandler(Export_Progerss);
            link.ExportTo(true);
            ToolProgress.Value = 0;
            ToolProgress.Visible = false;

            Cursor.Current = old;
        }
        /// <summary>
        /// 绘制进度条进度
        /// </summary>
        private void Export_Progerss(object sender, ProgressEventArgs e)
        {
          //自定义的进度条
          ToolProgress.Visible = true;
          // The bar is scaled from 0 to 100. Only the Link phase moves it, and this.Update()
          // repaints the form so progress stays visible while the export runs on the same thread.
          ToolProgress.Maximum = 100;
          if (e.Phase == ExportPhase.Link)
          {
            ToolProgress.Value = e.Position;
            this.Update();
          }
        }
        /// <summary>
        /// 显示保存文件对话框
        /// </summary>
        /// <param name="title"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        private string ShowSaveFileDialog(string title, string filter)
        {
            // The default file name is 导出, and the title reads "导出到 " followed by the given title.
            // Cancelling returns an empty string, which SaveExcel checks for.
            SaveFileDialog dlg = new SaveFileDialog();
            string s = "导出";
            dlg.Title = "导出到 " + title;
            dlg.FileName = s;
            dlg.Filter = filter;
            if (dlg.ShowDialog() == DialogResult.OK)
                return dlg.FileName;
            else
                return "";
        }
        #endregion

    }

}
