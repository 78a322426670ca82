/*
 * A Windows Forms user control that extends ContainerWithSelector with a middle pane, where a
 * main-record form sits under a top toolbar strip, a draggable splitter and a tabbed sub-record
 * toolbar follow, and a sub-record form fills the rest. It also puts an input-screen tree on the
 * right and fills the base class's tree tabs with navigation and dynamic trees. The constructor
 * builds and docks all of this, and the Load handler then moves the column picker and its add and
 * remove buttons into a strip above the detail grid on the detail-data tab. The control keeps no
 * data of its own: callers fill and wire each part through read-only properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Reflection.Emit;
using System.Xml.Serialization;
using System.Runtime.Remoting;
using System.Security;
using Cyroto.Common.ContextCache;



using Cyroto.Bases;
using Cyroto.Auths.AuthDesigner;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.DicBrowser;
using Cyroto.Client.DicDesigner;
using Cyroto.Client.InputItems;
using Cyroto.Client.NewBizUIS;
using Cyroto.Common;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Services;

using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;

using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.NavBar;

using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.TComboBoxData;
using Lassalle.Flow;

namespace Cyroto.Norm.UniversalNorm
{    
    /// <summary>
    /// Layout-only control: every public member hands out one of the child controls created below,
    /// and the new members redirect to the main toolbar instead of the base class.
    /// </summary>
    public class ContainerWithDetailControls : ContainerWithSelector
    {
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter1;
        private CyrotoGroupBox cyrotoGroupBox_MainCells;
        /// <summary>
        /// Holds the sub-record tab strip; its Resize handler keeps it at a fixed height.
        /// </summary>
        private System.Windows.Forms.Panel pane_SubToolBar;
        private CyrotoGroupBox cyrotoGroupBox_SubCells;
        private CyrotoGroupBox cyrotoGroupBox_InputFileList;
        private CyrotoTreeView cyrotoTreeView_InputList;
        private Cyroto.Client.Controls.Tab.SmartTabControl TabControl1_SubToolBar;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_Temp;
        /// <summary>
        /// Sample toolbar placed on the single placeholder tab, which is selected at start.
        /// </summary>
        private SubToolBar subToolBar1;
        private CyrotoTreeView cyrotoTreeView_NavTree;
        private CyrotoTreeView cyrotoTreeView_ActiveTree;
        private IS.VELVETO.WinUI.DataExpress.Grid.GridControl GridControl_DetailData;
        private IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView GridView_DetailData;
        /// <summary>
        /// 20-pixel strip that receives the column picker and both buttons only when Load runs.
        /// </summary>
        private System.Windows.Forms.Panel panel_DetailColControl;
        private System.Windows.Forms.Button button_Add;
        private System.Windows.Forms.Button Detailbutton_Del;
        private System.Windows.Forms.ComboBox comboBox_DetailSeleCol;
        private System.Windows.Forms.Panel panel_ComboColControl;
        /// <summary>
        /// Docked at the top of the middle pane, holding the main toolbar above the main-record
        /// form.
        /// </summary>
        public System.Windows.Forms.Panel panel_LayoutTop;
        private SubToolBar subToolBar_Main;
        #region 设计器生成代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the component container is released here; base.Dispose still runs on both
            // paths.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }        
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            SheetSet sheetSet1 = new SheetSet();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainerWithDetailControls));
            SheetSet sheetSet2 = new SheetSet();
            SheetSet sheetSet3 = new SheetSet();
            SheetSet sheetSet4 = new SheetSet();
            SheetSet sheetSet5 = new SheetSet();
            SheetSet sheetSet6 = new SheetSet();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cyrotoGroupBox_SubCells = new CyrotoGroupBox();
            this.pane_SubToolBar = new System.Windows.Forms.Panel();
            this.TabControl1_SubToolBar = new Cyroto.Client.Controls.Tab.SmartTabControl();
            this.TabPage_Temp = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.subToolBar1 = new SubToolBar();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.cyrotoGroupBox_MainCells = new CyrotoGroupBox();
            this.panel_LayoutTop = new System.Windows.Forms.Panel();
            this.subToolBar_Main = new SubToolBar();
            this.cyrotoGroupBox_InputFileList = new CyrotoGroupBox();
            this.cyrotoTreeView_InputList = new CyrotoTreeView();
            this.cyrotoTreeView_ActiveTree = new CyrotoTreeView();
            this.cyrotoTreeView_NavTree = new CyrotoTreeView();
            this.panel_DetailColControl = new System.Windows.Forms.Panel();
            this.comboBox_DetailSeleCol = new System.Windows.Forms.ComboBox();
            this.button_Add = new System.Windows.Forms.Button();
            this.Detailbutton_Del = new System.Windows.Forms.Button();
            this.GridControl_DetailData = new IS.VELVETO.WinUI.DataExpress.Grid.GridControl();
            this.GridView_DetailData = new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView();
            this.panel_ComboColControl = new System.Windows.Forms.Panel();
            this.TabControl_Trees.SuspendLayout();
            this.tabPage_NaveTreePage.SuspendLayout();
            this.tabPage_ActiveTreePage.SuspendLayout();
            this.TabControl_Datas.SuspendLayout();
            this.panel_LayoutMiddle.SuspendLayout();
            this.panel_LayoutRight.SuspendLayout();
            this.Panel_Main.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pane_SubToolBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl1_SubToolBar)).BeginInit();
            this.TabControl1_SubToolBar.SuspendLayout();
            this.TabPage_Temp.SuspendLayout();
            this.panel_LayoutTop.SuspendLayout();
            this.cyrotoGroupBox_InputFileList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridControl_DetailData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_DetailData)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPage_NaveTreePage
            // 
            this.tabPage_NaveTreePage.Controls.Add(this.cyrotoTreeView_NavTree);
            // 
            // tabPage_ActiveTreePage
            // 
            this.tabPage_ActiveTreePage.Controls.Add(this.cyrotoTreeView_ActiveTree);
            this.tabPage_ActiveTreePage.Size = new System.Drawing.Size(179, 192);
            // 
            // TabControl_Datas
            // 
            this.TabControl_Datas.Size = new System.Drawing.Size(212, 311);
            this.TabPage_ComboData.Size = new System.Drawing.Size(179, 303);
            this.TabPage_DetailData.Size = new System.Drawing.Size(179, 303);
            // 
            // panel_LayoutMiddle
            // 
            this.panel_LayoutMiddle.Controls.Add(this.panel2);
            this.panel_LayoutMiddle.Size = new System.Drawing.Size(329, 517);
            // 
            // panel_LayoutRight
            // 
            this.panel_LayoutRight.Controls.Add(this.cyrotoGroupBox_InputFileList);
            this.panel_LayoutRight.Location = new System.Drawing.Point(557, 0);
            this.panel_LayoutRight.Size = new System.Drawing.Size(200, 517);
            // 
            // panel_LayoutLeft
            // 
            this.panel_LayoutLeft.Size = new System.Drawing.Size(212, 517);
            // 
            // imageList_2020
            // 
            this.imageList_2020.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_2020.ImageStream")));
            this.imageList_2020.Images.SetKeyName(0, "Select.bmp");
            this.imageList_2020.Images.SetKeyName(1, "Remove.bmp");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cyrotoGroupBox_SubCells);
            this.panel2.Controls.Add(this.pane_SubToolBar);
            this.panel2.Controls.Add(this.splitter1);
            this.panel2.Controls.Add(this.cyrotoGroupBox_MainCells);
            this.panel2.Controls.Add(this.panel_LayoutTop);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(329, 517);
            this.panel2.TabIndex = 0;
            // 
            // cyrotoGroupBox_SubCells
            // 
            this.cyrotoGroupBox_SubCells.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_SubCells.CrossFormulars = "";
            this.cyrotoGroupBox_SubCells.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoGroupBox_SubCells.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_SubCells.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_SubCells.FrontIndex = -1;
            this.cyrotoGroupBox_SubCells.Location = new System.Drawing.Point(0, 302);
            this.cyrotoGroupBox_SubCells.MarkSet = null;
            this.cyrotoGroupBox_SubCells.Name = "cyrotoGroupBox_SubCells";
            this.cyrotoGroupBox_SubCells.Size = new System.Drawing.Size(329, 215);
            this.cyrotoGroupBox_SubCells.TabIndex = 3;
            this.cyrotoGroupBox_SubCells.TabStop = false;
            this.cyrotoGroupBox_SubCells.Text = "子表表单";
            this.cyrotoGroupBox_SubCells.位置 = new System.Drawing.Point(0, 302);
            this.cyrotoGroupBox_SubCells.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet1.Sheets = new SheetSetTager[0];
            this.cyrotoGroupBox_SubCells.关联表单 = sheetSet1;
            this.cyrotoGroupBox_SubCells.大小 = new System.Drawing.Size(329, 215);
            this.cyrotoGroupBox_SubCells.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_SubCells.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoGroupBox_SubCells.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_SubCells.描述 = "子表表单";
            this.cyrotoGroupBox_SubCells.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_SubCells.自适应方式 = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // 
            // pane_SubToolBar
            // 
            this.pane_SubToolBar.Controls.Add(this.TabControl1_SubToolBar);
            this.pane_SubToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pane_SubToolBar.Location = new System.Drawing.Point(0, 244);
            this.pane_SubToolBar.Name = "pane_SubToolBar";
            this.pane_SubToolBar.Size = new System.Drawing.Size(329, 64);
            this.pane_SubToolBar.TabIndex = 2;
            this.pane_SubToolBar.Resize += new System.EventHandler(this.pane_SubToolBar_Resize);
            // 
            // TabControl1_SubToolBar
            // 
            this.TabControl1_SubToolBar.AlwaysShowClose = false;
            this.TabControl1_SubToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.TabControl1_SubToolBar.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.TabControl1_SubToolBar.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
            this.TabPage_Temp});
            this.TabControl1_SubToolBar.Location = new System.Drawing.Point(0, 0);
            this.TabControl1_SubToolBar.Name = "TabControl1_SubToolBar";
            this.TabControl1_SubToolBar.SelectedItem = this.TabPage_Temp;
            this.TabControl1_SubToolBar.Size = new System.Drawing.Size(329, 64);
            this.TabControl1_SubToolBar.TabIndex = 0;
            this.TabControl1_SubToolBar.TabStripItemClosing += new Cyroto.Client.Controls.Tab.TabStripItemClosingHandler(this.TabControl1_SubToolBar_TabStripItemClosing);
            // 
            // TabPage_Temp
            // 
            this.TabPage_Temp.Controls.Add(this.subToolBar1);
            this.TabPage_Temp.IsDrawn = true;
            this.TabPage_Temp.Name = "TabPage_Temp";
            this.TabPage_Temp.Selected = true;
            this.TabPage_Temp.TabIndex = 0;
            this.TabPage_Temp.Title = "示例";
            // 
            // subToolBar1
            // 
            this.subToolBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(247)))));
            this.subToolBar1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.subToolBar1.BindSheet = null;
            this.subToolBar1.CurrentDetailName = "张三";
            this.subToolBar1.CurrentIndex = -1;
            this.subToolBar1.CurrentPage = "n页/共N页";
            this.subToolBar1.CurrentPageIndex = -1;
            this.subToolBar1.CurrentWhere = "";
            this.subToolBar1.DataID = null;
            this.subToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.subToolBar1.IDData = null;
            this.subToolBar1.IDS = ((System.Collections.Generic.List<string>)(resources.GetObject("subToolBar1.IDS")));
            this.subToolBar1.Location = new System.Drawing.Point(0, 0);
            this.subToolBar1.Name = "subToolBar1";
            this.subToolBar1.PageCount = -1;
            this.subToolBar1.ParentID = "";
            this.subToolBar1.SheetData = null;
            this.subToolBar1.Size = new System.Drawing.Size(327, 30);
            this.subToolBar1.TabIndex = 0;
            this.subToolBar1.UseIDS = true;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 241);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(329, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // cyrotoGroupBox_MainCells
            // 
            this.cyrotoGroupBox_MainCells.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_MainCells.CrossFormulars = "";
            this.cyrotoGroupBox_MainCells.Dock = System.Windows.Forms.DockStyle.Top;
            this.cyrotoGroupBox_MainCells.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_MainCells.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_MainCells.FrontIndex = -1;
            this.cyrotoGroupBox_MainCells.Location = new System.Drawing.Point(0, 35);
            this.cyrotoGroupBox_MainCells.MarkSet = null;
            this.cyrotoGroupBox_MainCells.Name = "cyrotoGroupBox_MainCells";
            this.cyrotoGroupBox_MainCells.Size = new System.Drawing.Size(329, 206);
            this.cyrotoGroupBox_MainCells.TabIndex = 0;
            this.cyrotoGroupBox_MainCells.TabStop = false;
            this.cyrotoGroupBox_MainCells.Text = "主表表单";
            this.cyrotoGroupBox_MainCells.位置 = new System.Drawing.Point(0, 35);
            this.cyrotoGroupBox_MainCells.停靠方式 = System.Windows.Forms.DockStyle.Top;
            sheetSet2.Sheets = new SheetSetTager[0];
            this.cyrotoGroupBox_MainCells.关联表单 = sheetSet2;
            this.cyrotoGroupBox_MainCells.大小 = new System.Drawing.Size(329, 206);
            this.cyrotoGroupBox_MainCells.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_MainCells.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoGroupBox_MainCells.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_MainCells.描述 = "主表表单";
            this.cyrotoGroupBox_MainCells.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_MainCells.自适应方式 = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // 
            // panel_LayoutTop
            // 
            this.panel_LayoutTop.Controls.Add(this.subToolBar_Main);
            this.panel_LayoutTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_LayoutTop.Location = new System.Drawing.Point(0, 0);
            this.panel_LayoutTop.Name = "panel_LayoutTop";
            this.panel_LayoutTop.Size = new System.Drawing.Size(329, 42);
            this.panel_LayoutTop.TabIndex = 6;
            // 
            // cyrotoGroupBox_InputFileList
            // 
            this.cyrotoGroupBox_InputFileList.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_InputFileList.Controls.Add(this.cyrotoTreeView_InputList);
            this.cyrotoGroupBox_InputFileList.CrossFormulars = "";
            this.cyrotoGroupBox_InputFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoGroupBox_InputFileList.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_InputFileList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_InputFileList.FrontIndex = -1;
            this.cyrotoGroupBox_InputFileList.Location = new System.Drawing.Point(0, 0);
            this.cyrotoGroupBox_InputFileList.MarkSet = null;
            this.cyrotoGroupBox_InputFileList.Name = "cyrotoGroupBox_InputFileList";
            this.cyrotoGroupBox_InputFileList.Size = new System.Drawing.Size(200, 517);
            this.cyrotoGroupBox_InputFileList.TabIndex = 0;
            this.cyrotoGroupBox_InputFileList.TabStop = false;
            this.cyrotoGroupBox_InputFileList.Text = "录入界面";
            this.cyrotoGroupBox_InputFileList.位置 = new System.Drawing.Point(0, 0);
            this.cyrotoGroupBox_InputFileList.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet3.Sheets = new SheetSetTager[0];
            this.cyrotoGroupBox_InputFileList.关联表单 = sheetSet3;
            this.cyrotoGroupBox_InputFileList.大小 = new System.Drawing.Size(200, 517);
            this.cyrotoGroupBox_InputFileList.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_InputFileList.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoGroupBox_InputFileList.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_InputFileList.描述 = "录入界面";
            this.cyrotoGroupBox_InputFileList.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_InputFileList.自适应方式 = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // 
            // cyrotoTreeView_InputList
            // 
            this.cyrotoTreeView_InputList.BackColor = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_InputList.CrossFormulars = "";
            this.cyrotoTreeView_InputList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoTreeView_InputList.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoTreeView_InputList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_InputList.FrontIndex = -1;
            this.cyrotoTreeView_InputList.Location = new System.Drawing.Point(3, 17);
            this.cyrotoTreeView_InputList.MarkSet = null;
            this.cyrotoTreeView_InputList.Name = "cyrotoTreeView_InputList";
            this.cyrotoTreeView_InputList.Size = new System.Drawing.Size(194, 497);
            this.cyrotoTreeView_InputList.TabIndex = 1;
            this.cyrotoTreeView_InputList.位置 = new System.Drawing.Point(3, 17);
            this.cyrotoTreeView_InputList.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet4.Sheets = new SheetSetTager[0];
            this.cyrotoTreeView_InputList.关联表单 = sheetSet4;
            this.cyrotoTreeView_InputList.大小 = new System.Drawing.Size(194, 497);
            this.cyrotoTreeView_InputList.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoTreeView_InputList.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoTreeView_InputList.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_InputList.描述 = "";
            this.cyrotoTreeView_InputList.背景颜色 = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_InputList.自适应方式 = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // 
            // cyrotoTreeView_ActiveTree
            // 
            this.cyrotoTreeView_ActiveTree.BackColor = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_ActiveTree.CrossFormulars = "";
            this.cyrotoTreeView_ActiveTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoTreeView_ActiveTree.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoTreeView_ActiveTree.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_ActiveTree.FrontIndex = -1;
            this.cyrotoTreeView_ActiveTree.Location = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_ActiveTree.MarkSet = null;
            this.cyrotoTreeView_ActiveTree.Name = "cyrotoTreeView_ActiveTree";
            this.cyrotoTreeView_ActiveTree.Size = new System.Drawing.Size(179, 192);
            this.cyrotoTreeView_ActiveTree.TabIndex = 2;
            this.cyrotoTreeView_ActiveTree.位置 = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_ActiveTree.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet5.Sheets = new SheetSetTager[0];
            this.cyrotoTreeView_ActiveTree.关联表单 = sheetSet5;
            this.cyrotoTreeView_ActiveTree.大小 = new System.Drawing.Size(179, 192);
            this.cyrotoTreeView_ActiveTree.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoTreeView_ActiveTree.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoTreeView_ActiveTree.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_ActiveTree.描述 = "";
            this.cyrotoTreeView_ActiveTree.背景颜色 = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_ActiveTree.自适应方式 = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // 
            // cyrotoTreeView_NavTree
            // 
            this.cyrotoTreeView_NavTree.BackColor = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_NavTree.CrossFormulars = "";
            this.cyrotoTreeView_NavTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoTreeView_NavTree.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoTreeView_NavTree.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_NavTree.FrontIndex = -1;
            this.cyrotoTreeView_NavTree.Location = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_NavTree.MarkSet = null;
            this.cyrotoTreeView_NavTree.Name = "cyrotoTreeView_NavTree";
            this.cyrotoTreeView_NavTree.Size = new System.Drawing.Size(179, 192);
            this.cyrotoTreeView_NavTree.TabIndex = 2;
            this.cyrotoTreeView_NavTree.位置 = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_NavTree.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            sheetSet6.Sheets = new SheetSetTager[0];
            this.cyrotoTreeView_NavTree.关联表单 = sheetSet6;
            this.cyrotoTreeView_NavTree.大小 = new System.Drawing.Size(179, 192);
            this.cyrotoTreeView_NavTree.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoTreeView_NavTree.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoTreeView_NavTree.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_NavTree.描述 = "";
            this.cyrotoTreeView_NavTree.背景颜色 = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_NavTree.自适应方式 = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // 
            // panel_DetailColControl
            // 
            this.panel_DetailColControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_DetailColControl.Location = new System.Drawing.Point(0, 0);
            this.panel_DetailColControl.Name = "panel_DetailColControl";
            this.panel_DetailColControl.Size = new System.Drawing.Size(179, 20);
            this.panel_DetailColControl.TabIndex = 7;
            // 
            // comboBox_DetailSeleCol
            // 
            this.comboBox_DetailSeleCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_DetailSeleCol.FormattingEnabled = true;
            this.comboBox_DetailSeleCol.Location = new System.Drawing.Point(0, 0);
            this.comboBox_DetailSeleCol.Name = "comboBox_DetailSeleCol";
            this.comboBox_DetailSeleCol.Size = new System.Drawing.Size(139, 20);
            this.comboBox_DetailSeleCol.TabIndex = 10;
            // 
            // button_Add
            // 
            this.button_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Add.Location = new System.Drawing.Point(139, 0);
            this.button_Add.MaximumSize = new System.Drawing.Size(20, 20);
            this.button_Add.MinimumSize = new System.Drawing.Size(20, 20);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(20, 20);
            this.button_Add.TabIndex = 11;
            this.button_Add.TabStop = false;
            // 
            // Detailbutton_Del
            // 
            this.Detailbutton_Del.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Detailbutton_Del.Location = new System.Drawing.Point(159, 0);
            this.Detailbutton_Del.MaximumSize = new System.Drawing.Size(20, 20);
            this.Detailbutton_Del.MinimumSize = new System.Drawing.Size(20, 20);
            this.Detailbutton_Del.Name = "Detailbutton_Del";
            this.Detailbutton_Del.Size = new System.Drawing.Size(20, 20);
            this.Detailbutton_Del.TabIndex = 12;
            this.Detailbutton_Del.TabStop = false;
            // 
            // GridControl_DetailData
            // 
            this.GridControl_DetailData.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.GridControl_DetailData.EmbeddedNavigator.Name = "";
            this.GridControl_DetailData.Location = new System.Drawing.Point(0, 20);
            this.GridControl_DetailData.MainView = this.GridView_DetailData;
            this.GridControl_DetailData.Name = "GridControl_DetailData";
            this.GridControl_DetailData.Size = new System.Drawing.Size(179, 243);
            this.GridControl_DetailData.TabIndex = 8;
            this.GridControl_DetailData.Text = "gridControl1";
            // 
            // GridView_DetailData
            // 
            this.GridView_DetailData.GroupPanelText = "拉数据列标题到这里分组";
            this.GridView_DetailData.Name = "GridView_DetailData";
            this.GridView_DetailData.OptionsView.ColumnAutoWidth = false;
            this.GridView_DetailData.OptionsView.ShowGroupPanel = false;
            this.GridView_DetailData.RowHeight = 24;
            this.GridView_DetailData.UserColumnFilter = null;
            // 
            // panel_ComboColControl
            // 
            this.panel_ComboColControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_ComboColControl.Location = new System.Drawing.Point(0, 0);
            this.panel_ComboColControl.Name = "panel_ComboColControl";
            this.panel_ComboColControl.Size = new System.Drawing.Size(179, 20);
            this.panel_ComboColControl.TabIndex = 8;
            // 
            // ContainerWithDetailControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ContainerWithDetailControls";
            this.Size = new System.Drawing.Size(757, 566);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.TabControl_Trees.ResumeLayout(false);
            this.tabPage_NaveTreePage.ResumeLayout(false);
            this.tabPage_ActiveTreePage.ResumeLayout(false);
            this.TabControl_Datas.ResumeLayout(false);
            this.panel_LayoutMiddle.ResumeLayout(false);
            this.panel_LayoutRight.ResumeLayout(false);
            this.Panel_Main.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pane_SubToolBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl1_SubToolBar)).EndInit();
            this.TabControl1_SubToolBar.ResumeLayout(false);
            this.TabPage_Temp.ResumeLayout(false);
            this.panel_LayoutTop.ResumeLayout(false);
            this.cyrotoGroupBox_InputFileList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridControl_DetailData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridView_DetailData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first because the handlers below attach to panels it
        /// creates.
        /// </summary>
        public ContainerWithDetailControls():
            base()
        {
            InitializeComponent();
            // Removing before adding leaves exactly one Resize subscription, since removing a
            // handler that is not attached does nothing.
            panel_DetailColControl.Resize -= new EventHandler(panel_DetailColControl_Resize);
            panel_DetailColControl.Resize += new EventHandler(panel_DetailColControl_Resize);
            // Rearranging the detail tab is deferred to Load.
            base.Load += new EventHandler(ContainerWithDetailControls_Load);
        }

        /// <summary>
        /// Moves the column picker and buttons onto the detail-data tab and gives the buttons
        /// icons, cursors and tooltips.
        /// </summary>
        private void ContainerWithDetailControls_Load(object sender, EventArgs e)
        {
            // 20 pixels matches the fixed 20×20 buttons and the combo box height.
            this.panel_DetailColControl.Height = 20;
            // Serves only as the key under which the add icon is stored in the image list.
            string BusinessCode = "1111-2222-3333-4444-KEY";            
            // The check keeps the list from getting a second entry under the same key if it
            // already holds one.
            if (!this.imageList_2020.Images.ContainsKey(BusinessCode))
            {
                this.imageList_2020.Images.Add(BusinessCode, Cyroto.Client.Resources.IcoResource.NewAdd);
            }
            string BusinessCode2 = "2222-23333-4444-5555-KEY";
            if (!this.imageList_2020.Images.ContainsKey(BusinessCode2))
	        {
                this.imageList_2020.Images.Add(BusinessCode2, Cyroto.Client.Resources.IcoResource.NewDel);		 
	        }

            // Looks the images up by the keys registered just above.
            this.button_Add.BackgroundImage = imageList_2020.Images[BusinessCode];
            this.Detailbutton_Del.BackgroundImage = imageList_2020.Images[BusinessCode2];
            this.button_Add.Cursor = Cursors.Hand;
            this.Detailbutton_Del.Cursor = Cursors.Hand;
            this.button_Add.FlatStyle = FlatStyle.Popup;
            // DelDetailColButton returns Detailbutton_Del, so this styles the same button as the
            // delete cursor line.
            this.DelDetailColButton.FlatStyle = FlatStyle.Popup;
            NormUtility.PublicToolTipController.SetToolTip(this.button_Add, "单击此处添加列到下面的细节数据显示表格");
            NormUtility.PublicToolTipController.SetToolTip(this.Detailbutton_Del, "单击此处删除下面的细节数据显示表格的列");
            // Adding to the strip reparents the controls, so they no longer sit where
            // InitializeComponent left them.
            this.panel_DetailColControl.Controls.Add(this.button_Add);
            this.panel_DetailColControl.Controls.Add(this.Detailbutton_Del);
            this.panel_DetailColControl.Controls.Add(this.comboBox_DetailSeleCol);
            // Order matters: WinForms docks the last-added control first, so the top strip takes
            // its 20 pixels before the grid fills what is left; reversed, the grid would fill the
            // whole tab under the strip.
            this.TabPage_DetailData.Controls.Add(this.GridControl_DetailData);
            this.TabPage_DetailData.Controls.Add(this.panel_DetailColControl);
            // With the combo brought to the front it docks last, so on a 179-pixel strip the
            // delete button takes the right 20 pixels, add the next 20, and the combo fills the
            // remaining 139.
            this.DelDetailColButton.Dock = System.Windows.Forms.DockStyle.Right;            
            this.button_Add.Dock = System.Windows.Forms.DockStyle.Right;                 
            this.comboBox_DetailSeleCol.Dock = System.Windows.Forms.DockStyle.Fill;            
            this.comboBox_DetailSeleCol.BringToFront();            
        }

        private void panel_DetailColControl_Resize(object sender, EventArgs e)
        {

        }



        /// <summary>
        /// Any resize snaps the panel to 60 and the tab control to 58; the designer size of 64
        /// becomes 60 on first layout, and the Resize raised by that change finds the same height,
        /// so it settles.
        /// </summary>
        private void pane_SubToolBar_Resize(object sender, EventArgs e)
        {
            this.TabControl1_SubToolBar.Height = 58;
            this.pane_SubToolBar.Height = 60;
        }

        public ComboBox DetailColumnsComboBox
        {
            get { return this.comboBox_DetailSeleCol; }
        }

        /// <summary>
        /// Returns the hosting panel, not the tab control; use SubToolBarControl for the tabs.
        /// </summary>
        public Panel SubTabControl
        {
            get { return this.pane_SubToolBar; }
        }

        /// <summary>
        /// This view is the grid control's MainView, so it and DetailDataGridControl describe one
        /// grid.
        /// </summary>
        public GridView DetailDataGridView
        {
            get
            {
                return this.GridView_DetailData;
            }
        }

        public GridControl DetailDataGridControl
        {
            get
            {
                return this.GridControl_DetailData; ;
            }
        }

        /// <summary>
        /// Lives on the base class's navigation tree tab.
        /// </summary>
        public CyrotoTreeView NavigateTree
        {
            get { return cyrotoTreeView_NavTree; }
        }

        public CyrotoTreeView DynamicTree
        {
            get { return this.cyrotoTreeView_ActiveTree; }
        }

        public Cyroto.Client.Controls.Tab.SmartTabControl SubToolBarControl
        {
            get { return this.TabControl1_SubToolBar; }
        }

        public CyrotoTreeView InputListTreeView
        {
            get { return this.cyrotoTreeView_InputList; }
        }

        public CyrotoGroupBox MainTableContainer
        {
            get { return this.cyrotoGroupBox_MainCells; }
        }

        public CyrotoGroupBox SubTableContainer
        {
            get { return this.cyrotoGroupBox_SubCells; }
        }

        /// <summary>
        /// No Click handler is attached in this class; the caller supplies the add and remove
        /// behaviour.
        /// </summary>
        public Button AddDetailColButton
        {
            get { return this.button_Add; }
        }

        public Button DelDetailColButton
        {
            get { return this.Detailbutton_Del; }
        }

        /// <summary>
        /// Always cancels, so users cannot close sub-toolbar tabs; tabs can only be removed in
        /// code.
        /// </summary>
        private void TabControl1_SubToolBar_TabStripItemClosing(Cyroto.Client.Controls.Tab.TabStripItemClosingEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Docked top under the main form, so dragging it changes the main form's height.
        /// </summary>
        public Splitter Spliter_MiddleMiddle
        {
            get { return this.splitter1; }
        }

        /// <summary>
        /// Hides the base member with new: code holding a base-typed reference gets the base
        /// version, not this toolbar.
        /// </summary>
        public new SubToolBar MainSheetToolBar
        {
            get { return subToolBar_Main; }
        }

        /// <summary>
        /// Comes from the main toolbar, so it follows whatever navigator that toolbar holds.
        /// </summary>
        public new Cyroto.Client.BizUI.DataViewNavigater MainDataViewNavigater
        {
            get { return MainSheetToolBar.Navigater; }
        }

        /// <summary>
        /// Reads and writes go straight to the main toolbar's value.
        /// </summary>
        public new string CurrentDetailName
        {
            get { return MainSheetToolBar.CurrentDetailName; }
            set { MainSheetToolBar.CurrentDetailName = value; }
        }

        /// <summary>
        /// Also taken from the main toolbar; this control keeps no copy.
        /// </summary>
        public CyrotoPanel ActiveConditionContainer
        {
            get
            {
                return MainSheetToolBar.ActiveConditionContainer;
            }
        }

    }
}
