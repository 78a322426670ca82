/*
 * Hosts the designer's spreadsheet: a CellControl that fills panel_CellContainer, and a
 * CellStylePanel bound to SpreadSheet_Main in the second panel of the splitter. LoadMenu adds the
 * designer entries to the spreadsheet menu: the field submenus that InputDesigner.LoadNormMenu
 * fills, reference items, the CanLevel toggle, property and deletion items, cell rights and the
 * data-dictionary entry. A click sends the item's Tag through BeforeExcute, where InputDesigner
 * handles it and sets Handled. Only unhandled tags reach UseThisExcute, followed by AfterExcute.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using FarPoint.Win.Spread;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.Encoder;
using Cyroto.Bases;
using Cyroto.Interfaces;
using Cyroto.Projects.RailwayCell;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.NewBizUIS;
using IClient = Cyroto.Client.DACClient;
using Cyroto.Client.BizUI;


namespace Cyroto.Norm.UniversalNorm
{
    public partial class InputDesinerBaseControl :  Cyroto.Bases.ControlBases.ControlBase
    {
        /// <summary>
        /// 样式工具
        /// </summary>
        public Cyroto.Client.CellStyle.CellStylePanel cstpn_Main;

        /// <summary>
        /// Created in the constructor. InputDesigner reaches the sheet, its events and its bytes
        /// through the Cell property.
        /// </summary>
        Cyroto.Client.BizUI.CellControl cell = null;

        public Cyroto.Client.BizUI.CellControl Cell
        {
            get { return cell; }
            set { cell = value; }
        }

        /// <summary>
        /// 设计中的表格
        /// </summary>
        public MyCell SpreadSheet_Main
        {
            get { return cell.Cell; }
        }
     
        /// <summary>
        /// Created here so that LoadMenu can attach them; InputDesigner.LoadNormMenu clears and
        /// refills their drop-downs for each form.
        /// </summary>
        public ToolStripMenuItem ExitInCellMenuItem = null;
        public ToolStripMenuItem NotExitInCellMenuItem = null;

        int NormMenuIndex = 11;

        public ToolStripMenuItem CanLevelMenuItem = null;

        /// <summary>
        /// The menu items are created before LoadMenu, which places them in the spreadsheet menu.
        /// Panel2 of InputDesignerSplitContainer is cleared before the style panel is added, so the
        /// style panel is its only child.
        /// </summary>
        public InputDesinerBaseControl()
        {

            InitializeComponent();
            this.panel_CellContainer.Dock = DockStyle.Fill;
            ExitInCellMenuItem = new ToolStripMenuItem();
            ExitInCellMenuItem.Text = "已经使用指标";
            ExitInCellMenuItem.ToolTipText = "显示已经在表单上已经添加使用的指标";
            NotExitInCellMenuItem = new ToolStripMenuItem();
            NotExitInCellMenuItem.Text = "现有指标";
            NotExitInCellMenuItem.ToolTipText = "显示后台基表可以使用的指标，选择后，点击可以使用在表样上";
            CanLevelMenuItem = new ToolStripMenuItem();
            CanLevelMenuItem.Text = "GRID视图允许Expand";
            CanLevelMenuItem.ToolTipText = "只有GRID视图的表单才有会显示此菜单，点击此菜单，相关CELL将允许点击+号，进行Level的展开";

            this.CanLevelMenuItem.CheckOnClick = true;

            cell = new Cyroto.Client.BizUI.CellControl();
            ((System.Windows.Forms.Control)cell.TabControl).Visible = false;
            this.panel_CellContainer.Controls.Add(cell);
            ((System.Windows.Forms.Control)cell).Dock = System.Windows.Forms.DockStyle.Fill;
            LoadMenu();
            ((System.Windows.Forms.Control)this.InputDesignerSplitContainer.Panel2).Controls.Clear();

            cstpn_Main = new Cyroto.Client.CellStyle.CellStylePanel();
            cstpn_Main.SourceSpreadSheet = SpreadSheet_Main;
            cstpn_Main.Dock = System.Windows.Forms.DockStyle.Fill;

            this.InputDesignerSplitContainer.Panel2.Controls.Add(cstpn_Main);
        }

        /// <summary>
        /// Extends the spreadsheet menu. Items that InputDesigner acts on carry a Tag string that
        /// matches a branch of its InputControl_BeforeExcute.
        /// </summary>
        protected void LoadMenu()
        {
            #region 新建表单

            SpreadSheet_Main.Menu.NewMenuSplitItem.DropDownClosed += ERPToolStrip_MainButtonDropDownClosed;
            SpreadSheet_Main.Menu.Items.Add(new ToolStripSeparator());
            #endregion
            #region 视图间转换
            // Detaches Row_Clicked and attaches Col_Clicked, so the grid-view item sends
            // @GRIDVIEW.
            SpreadSheet_Main.Menu.GridView.Click -= Row_Clicked;
            SpreadSheet_Main.Menu.GridView.Click += new EventHandler(Col_Clicked);
            #endregion

            #region 行列编辑加入指标菜单
            // The field submenu holds the used and not-used lists, followed by the reference add
            // and remove items tagged @ADDREF and @DELREF.
            ToolStripMenuItem item2 = SpreadSheet_Main.Menu.LoadNormMenu("增加指标");

            item2.DropDownItems.Add(ExitInCellMenuItem);
            item2.DropDownItems.Add(NotExitInCellMenuItem);
            item2.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem AddRefMenuItem = new ToolStripMenuItem();
            AddRefMenuItem.Text = "增加参照";
            AddRefMenuItem.ToolTipText = "增加参照信息，并标记在该单元格上";
            AddRefMenuItem.Image = Cyroto.Client.Resources.IcoResource.addto;
            AddRefMenuItem.Tag = "@ADDREF";
            item2.DropDownItems.Add(AddRefMenuItem);
            AddRefMenuItem.Click += new EventHandler(item_Click);
            ToolStripMenuItem DelRefMenuItem = new ToolStripMenuItem();
            DelRefMenuItem.Text = "删除参照";
            DelRefMenuItem.ToolTipText = "删除该单元格上的标识参照";
            DelRefMenuItem.Image = Cyroto.Client.Resources.IcoResource.delandledgeritem;
            DelRefMenuItem.Tag = "@DELREF";
            item2.DropDownItems.Add(DelRefMenuItem);
            DelRefMenuItem.Click += new EventHandler(item_Click);
            item2.DropDownItems.Add(new ToolStripSeparator());
            SpreadSheet_Main.Menu.RowMenu.Text = "加减行";
            SpreadSheet_Main.Menu.ColumnMenu.Text = "加减列";
            #endregion

            SpreadSheet_Main.Menu.Items.Add(CanLevelMenuItem);
            #region 指标信息查询
            ToolStripMenuItem MarkPropertyItem = new ToolStripMenuItem();
            MarkPropertyItem.Text = "指标设置和参照信息";
            MarkPropertyItem.Image = Cyroto.Client.Resources.IcoResource.lookup;
            MarkPropertyItem.Tag = "@MARKPROPERTY";
            SpreadSheet_Main.Menu.Items.Add(MarkPropertyItem);

            #endregion
            #region 删除指标
            ToolStripMenuItem DelSpecialMarkItem = new ToolStripMenuItem();
            DelSpecialMarkItem.Text = "删除指标和参照";
            DelSpecialMarkItem.Image = Cyroto.Client.Resources.IcoResource.eraser;
            DelSpecialMarkItem.Tag = "@DELALLMARK";
            SpreadSheet_Main.Menu.Items.Add(DelSpecialMarkItem);

            #region 首先增加高级删除指标项
            ToolStripMenuItem DelElMarkMenuItem = new ToolStripMenuItem();
            DelElMarkMenuItem.Text = "删除指标和联动设置...";
            DelElMarkMenuItem.ToolTipText = "删除指标";
            DelElMarkMenuItem.Image = Cyroto.Client.Resources.IcoResource.deleviteletems;
            DelElMarkMenuItem.Tag = "@ADDELMARK";
            SpreadSheet_Main.Menu.Items.Add(DelElMarkMenuItem);
            #endregion
            #endregion
            SpreadSheet_Main.Menu.Items.Add(new ToolStripSeparator());

            #region 增加单元格授权
            // The cell-rights and data-dictionary items use item2_Click, which runs the same
            // before-and-after sequence as item_Click.
            ToolStripMenuItem CellAuthMenu = new ToolStripMenuItem();
            CellAuthMenu.Text = "单元格权限";
            CellAuthMenu.ToolTipText = "按行，列进行授权\r\n可设定“查看”、“修改”、“输出”权限";
            CellAuthMenu.Tag = "@CELLLICENSE";
            CellAuthMenu.Click += new EventHandler(item2_Click);
            CellAuthMenu.Image = Cyroto.Client.Resources.IcoResource.licensetoitems;
            SpreadSheet_Main.Menu.Items.Add(CellAuthMenu);

            #endregion
            #region 把表单指标加入到数据字典
            ToolStripMenuItem SaveToDBOneFC = new ToolStripMenuItem();
            SaveToDBOneFC.Text = "加入数据字典";
            SaveToDBOneFC.ToolTipText = "把表单中的所有指标加入到数据字典，把原来会逐渐消失的指标及其参照关系转到数据字典\r\n只有此操作后，指标才能脱离于表单";
            SaveToDBOneFC.Tag = "@SAVETODATABASEONE";
            SaveToDBOneFC.Click += new EventHandler(item2_Click);
            SaveToDBOneFC.Image = Cyroto.Client.Resources.IcoResource.selectallitems;
            SpreadSheet_Main.Menu.Items.Add(SaveToDBOneFC);

            #endregion
        }

        /// <summary>
        /// Sends the item's Tag through BeforeExcute. If a subscriber sets Handled, UseThisExcute
        /// and AfterExcute are skipped. Tag must be set, because ToString is called on it.
        /// </summary>
        void item_Click(object sender, EventArgs e)
        {

            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null) return;
            Cyroto.Interfaces.Interfaces.ExcuteActionArgs actionArgs = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = item.Tag.ToString();
            this.OnBeforeExcute(this, actionArgs);
            if (actionArgs.Handled) return;
            this.UseThisExcute(item.Tag.ToString());
            actionArgs = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = item.Tag.ToString();
            this.OnAfterExcute(this, actionArgs);
        }

        #region MENU的临时授权
        /// <summary>
        /// 临时授权MENU的操作
        /// </summary>
        private void item2_Click(object sender, EventArgs e)
        {
            // Same sequence as item_Click: BeforeExcute, then UseThisExcute only when the tag is
            // not handled, then AfterExcute.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null) return;
            Cyroto.Interfaces.Interfaces.ExcuteActionArgs actionArgs = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = item.Tag.ToString();
            this.OnBeforeExcute(this, actionArgs);
            if (actionArgs.Handled) return;
            this.UseThisExcute(item.Tag.ToString());
            actionArgs = new Cyroto.Interfaces.Interfaces.ExcuteActionArgs();
            actionArgs.CurrentGuid = GUID;
            actionArgs.Sender = this;
            actionArgs.TypeFalg = item.Tag.ToString();
            this.OnAfterExcute(this, actionArgs);
        }
        #endregion

        void Row_Clicked(object sender, EventArgs e)
        {
            this.CyrotoDo("@ROWVIEW");
        }

        void Col_Clicked(object sender, EventArgs e)
        {
            this.CyrotoDo("@GRIDVIEW");
        }

        /// <summary>
        /// 加载工具栏
        /// </summary>
        protected virtual void LoadTool()
        {
            ToolStripButton item = null;
        }

        private void ERPToolStrip_MainButtonDropDownClosed(object sender, EventArgs e)
        {
            Cyroto.Client.BizUI.ToolsItem btn = sender as Cyroto.Client.BizUI.ToolsItem;
            ToolStripItem item = btn.Tag as ToolStripItem;
            if (item == null) return;
        }


    }
}
