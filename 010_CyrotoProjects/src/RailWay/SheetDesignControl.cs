/*
 * Hosts a spreadsheet template editor inside the base control. LoadUI creates a CellControl, docks
 * it in Panel_Main and wires its dirty, execute and context-menu events. Toolbar buttons and
 * context-menu items carry string tags that InvokeMessage switches on: mark edits on the active
 * sheet go to CellLoaderUtility, and new, save and tag commands go to the methods below.
 * OpenSheet, NewSheet, Save and FirstSave read and write the BIZ_CDR_PRJSHEET record keyed by
 * SheetID. _IsDirty is set by DataDirty and cleared after each load or successful save, and it
 * drives the save prompt and VerifyClosing. Two toggle buttons repaint data-zone and formula
 * cells, remembering the old colors by cell address so they can be restored.
 */
using System;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// Panel_Main, ToolStrip_Main, ContextMenuStrip_Main, SetToolItemEnable and the message dialogs
    /// are inherited from ControlStandard, because this class never declares them.
    /// LoadUI, LoadTool and LoadContextMenu are overridden to fill them.
    /// </summary>
    public partial class SheetDesignControl : Cyroto.Bases.ControlStandard
    {
        /// <summary>
        /// 数据区显示按钮
        /// </summary>
        protected System.Windows.Forms.ToolStripButton DataZoneButtong;
        /// <summary>
        /// 公式区显示按钮
        /// </summary>
        protected System.Windows.Forms.ToolStripButton FormulaZoneBut;
        /// <summary>
        /// 是否已经更改未保存
        /// </summary>
        protected bool _IsDirty = false;
        /// <summary>
        /// 表单的公用属性
        /// </summary>
        Cyroto.Projects.RailwayCell.PublicEnum _PublicEnumType = Cyroto.Projects.RailwayCell.PublicEnum.PUBLIC;
        /// <summary>
        /// These codes start as empty strings. OpenSheet fills them from OFPRJ, OFDEP and OFCTNUM,
        /// and FirstSave writes them back into the same columns.
        /// </summary>
        string _ProjectCode = "";
        string _DepartmentCode = "";
        string _CTCode = "";
        /// <summary>
        /// This is the ID of the BIZ_CDR_PRJSHEET row that OpenSheet reads and Save writes.
        /// NewSheet replaces it with a fresh Guid, and FirstSave creates one if it is still empty.
        /// </summary>
        string _SheetID = "";

        /// <summary>
        /// 表单
        /// </summary>
        protected Cyroto.Client.BizUI.CellControl _Cell = null;
        /// <summary>
        /// Maps a cell address such as "B3" to the back color that cell had before the data-zone
        /// highlight. DataZoneSetting fills it and ReCoverColor reads it back.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Drawing.Color> originalColors = new System.Collections.Generic.Dictionary<string, System.Drawing.Color>();
        /// <summary>
        /// Holds the index of the sheet that was active when the data-zone highlight was applied,
        /// so the restore targets that sheet even if another one is active later. A value of -1
        /// means no highlight has been applied yet, and ReCoverColor then returns at once.
        /// </summary>
        protected int originalSheetIndex = -1;


        /// <summary>
        /// Uses the same address-to-color scheme as originalColors, but for cells painted by the
        /// formula highlight. FormulaZoneSetting fills it and FormulaReColor restores from it.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Drawing.Color> FormulaColors = new System.Collections.Generic.Dictionary<string, System.Drawing.Color>();
        /// <summary>
        /// Holds the sheet index remembered when the formula highlight was applied. A value of -1
        /// makes FormulaReColor do nothing.
        /// </summary>
        protected int FormulaSheetIndex = -1;

        /// <summary>
        /// 标签设计工具
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem Tageritem;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SheetDesignControl()
        {
            // This only sizes the control and its panel. The spreadsheet itself is created later,
            // when LoadUI calls LoadControl.
            InitializeComponent();
            // Cleanup runs from the Disposed event rather than from Dispose(bool), so the override
            // at the end of the class only handles components.
            this.Disposed += new EventHandler(SheetDesignControl_Disposed);
        }

        /// <summary>
        /// Tears down the chart objects, every sheet, the spread control and the CellControl, in
        /// that order, and then forces garbage collection.
        /// </summary>
        private void SheetDesignControl_Disposed(object sender, EventArgs e)
        {
            try
            {
                // Each teardown step has its own try block, so a failure in one step does not stop
                // the others. This includes a NullReferenceException when Cell is still null
                // because LoadUI never ran.
                try
                {
                    // Charts are released first, while the sheets they belong to still exist.
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DisposeChart(Cell);
                }
                catch { }
                try
                {
                    // Sheets are disposed one by one before the spread control that holds them.
                    for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                    {
                        Cell.Cell.Sheets[i].Dispose();
                    }
                }
                catch { }
                try
                {
                    Cell.Cell.Dispose();
                }
                catch { }
                try
                {
                    Cell.Dispose();
                }
                catch { }
                // The second GC.Collect below sits outside this block, so collection still runs
                // even if something here throws past the inner catches.
                System.GC.Collect();
            }
            catch { }
            try
            {
                System.GC.Collect();
            }
            catch { }
        }

        #region

        /// <summary>
        /// 是否已经更改未保存
        /// </summary>
        public virtual bool IsDirty
        {
            // The property is read-only, so callers can inspect the dirty state but only this
            // class changes it.
            get { return _IsDirty; }
        }
        /// <summary>
        /// 表单类型
        /// </summary>
        public virtual Cyroto.Projects.RailwayCell.PublicEnum PublicEnumType
        {
            get { return _PublicEnumType; }
            set { _PublicEnumType = value; }
        }
        /// <summary>
        /// 项目代码
        /// </summary>
        public virtual string ProjectCode
        {
            get { return _ProjectCode; }
            set { _ProjectCode = value; }
        }
        /// <summary>
        /// 部门代码
        /// </summary>
        public virtual string DepartmentCode
        {
            get { return _DepartmentCode; }
            set { _DepartmentCode = value; }
        }
        /// <summary>
        /// 专业代码
        /// </summary>
        public virtual string CTCode
        {
            get { return _CTCode; }
            set { _CTCode = value; }
        }
        /// <summary>
        /// 表单ID
        /// </summary>
        public virtual string SheetID
        {
            get { return _SheetID; }
            set { _SheetID = value; }
        }
        /// <summary>
        /// 表单
        /// </summary>
        public virtual Cyroto.Client.BizUI.CellControl Cell
        {
            // The screen loads (LoadUI -> LoadControl) on first use, so the cell exists before Show.
            get { EnsureLoaded(); return _Cell; }
        }
        #endregion

        #region 权限控制-覆写
        /// <summary>
        /// 权限控制
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public override bool AuthMessage(Cyroto.Interfaces.CyrotoMessage Message)
        {
            // Every message is accepted unconditionally, so no command tagged in this control is
            // refused here.
            return true;
        }
        #endregion

        #region 界面加载-覆写
        /// <summary>
        /// 界面加载
        /// </summary>
        protected override void LoadUI()
        {
            //加载表单
            LoadControl();
        }
        /// <summary>
        /// 加载表单
        /// </summary>
        protected virtual void LoadControl()
        {
            // Removing the handler before adding it keeps exactly one DataDirty subscription,
            // because -= on a handler that is not attached does nothing. The overload below
            // repeats the same pair, so the handler is still attached only once.
            _Cell = new Cyroto.Client.BizUI.CellControl();
            _Cell.DataDirty -= new Cyroto.Client.BizUI.CellControl.DataDirtyHandler(_Cell_DataDirty);
            _Cell.DataDirty += new Cyroto.Client.BizUI.CellControl.DataDirtyHandler(_Cell_DataDirty);
            LoadControl(_Cell);
        }
        /// <summary>
        /// 加载表单
        /// </summary>
        /// <param name="in_Cell"></param>
        protected virtual void LoadControl(Cyroto.Client.BizUI.CellControl in_Cell)
        {
            // Adds the given CellControl to Panel_Main and makes it fill the panel. It then
            // replaces the spreadsheet's right-click menu with ContextMenuStrip_Main, so the items
            // built in LoadContextMenu appear on the grid.
            this.Panel_Main.Controls.Add(in_Cell);
            in_Cell.Dock = System.Windows.Forms.DockStyle.Fill;
            in_Cell.DataDirty -= new Cyroto.Client.BizUI.CellControl.DataDirtyHandler(_Cell_DataDirty);
            in_Cell.DataDirty += new Cyroto.Client.BizUI.CellControl.DataDirtyHandler(_Cell_DataDirty);
            in_Cell.Cell.ContextMenuStrip = this.ContextMenuStrip_Main;
            // The Opening handler re-evaluates which delete items are usable each time the menu is
            // about to show.
            this.ContextMenuStrip_Main.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip_Main_Opening);

            // BeforeExcute and AfterExcute bracket each CellControl action with NotInitFinished
            // and InitFinished on the affected cell. This is the same pair that wraps the
            // highlight repainting below.
            in_Cell.BeforeExcute += new Cyroto.Interfaces.Interfaces.ExcuteAction(_Cell_BeforeExcute);

            in_Cell.AfterExcute += new Cyroto.Interfaces.Interfaces.ExcuteAction(_Cell_AfterExcute);
        }

        /// <summary>
        /// Closes the bracket opened by _Cell_BeforeExcute, using the cell carried in the event
        /// arguments.
        /// </summary>
        private void _Cell_AfterExcute(object sender, Cyroto.Interfaces.Interfaces.ExcuteActionArgs e)
        {
            Cyroto.Projects.RailwayCell.CellLoaderUtility.InitFinished((Cyroto.Client.BizUI.CellControl)e.Sender);
        }

        /// <summary>
        /// Opens the bracket that _Cell_AfterExcute closes, using the cell from the same event
        /// arguments.
        /// </summary>
        private void _Cell_BeforeExcute(object sender, Cyroto.Interfaces.Interfaces.ExcuteActionArgs e)
        {
            Cyroto.Projects.RailwayCell.CellLoaderUtility.NotInitFinished((Cyroto.Client.BizUI.CellControl)e.Sender);
        }

        protected virtual void ContextMenuStrip_Main_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Asks HaveMark whether the active sheet holds each kind of mark, and enables that
            // kind's delete item only when the mark is present. For example, a sheet containing
            // "@Sign" but no "@Image" enables @DELSIGNZONE and disables @DELIMGZONE. Add items are
            // never touched here, so they keep whatever state they were built with.
            bool flag = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@RefExpression");
            if (!flag)
            {
                this.SetToolItemEnable("@DELREFZONE", false);
            }
            else
                this.SetToolItemEnable("@DELREFZONE", true);

            flag = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@SubScript");
            if (!flag)
            {
                this.SetToolItemEnable("@DELSCRIPTZONE", false);
            }
            else
                this.SetToolItemEnable("@DELSCRIPTZONE", true);
            flag = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@Chart");
            if (!flag)
            {
                this.SetToolItemEnable("@DELCHARTZONE", false);
            }
            else
                this.SetToolItemEnable("@DELCHARTZONE", true);

            flag = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@Sign");
            if (!flag)
            {
                this.SetToolItemEnable("@DELSIGNZONE", false);
            }
            else
                this.SetToolItemEnable("@DELSIGNZONE", true);

            flag = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@DataZone");
            if (!flag)
            {
                this.SetToolItemEnable("@DELDATAZONE", false);
            }
            else
                this.SetToolItemEnable("@DELDATAZONE", true);

            flag = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@Image");
            if (!flag)
            {
                this.SetToolItemEnable("@DELIMGZONE", false);
            }
            else
                this.SetToolItemEnable("@DELIMGZONE", true);

            flag = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@TBLCOL");
            if (!flag)
            {
                this.SetToolItemEnable("@DELCOLZONE", false);
            }
            else
                this.SetToolItemEnable("@DELCOLZONE", true);
            // The super-action check uses the HaveMark overload with two extra 0 arguments, unlike
            // every other check in this handler.
            flag = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, 0, 0, "@SuperAction");
            if (!flag)
            {
                this.SetToolItemEnable("@DELSUPERACTIONZONE", false);
            }
            else
                this.SetToolItemEnable("@DELSUPERACTIONZONE", true);
            //时间单元格
            bool HasTime = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@SPECIALTIMECELL");
            // The time, drop-down list and chart-wizard cells each have their own mark here. All
            // three delete items, however, end up in the same DeleteSpecialCell call in
            // InvokeMessage.
            if (HasTime)
            {
                this.SetToolItemEnable("@DELTIMEZONE", true);
            }
            else
                this.SetToolItemEnable("@DELTIMEZONE", false);

            bool HasList = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@SPECIALDOWNLISTCELL");
            if (HasList)
            {
                this.SetToolItemEnable("@DELLISTZONE", true);
            }
            else
                this.SetToolItemEnable("@DELLISTZONE", false);


            bool HasChart = Cyroto.Projects.RailwayCell.CellLoaderUtility.HaveMark(_Cell.CellActiveSheet, "@CHARTWIZARD");
            if (HasChart)
            {
                this.SetToolItemEnable("@DELSPECIALCHARTZONE", true);
            }
            else
                this.SetToolItemEnable("@DELSPECIALCHARTZONE", false);

        }

        #endregion

        #region 工具条、菜单条加载-覆写
        /// <summary>
        /// 工具条加载
        /// </summary>
        protected override void LoadTool()
        {
            // Each button's Tag is the exact string InvokeMessage switches on. The final order is
            // New, Save, separator, data-zone toggle, separator, formula toggle, separator, Close,
            // OK, Cancel. ImageTransparentColor set to White renders the white pixels of each icon
            // as transparent.
            System.Windows.Forms.ToolStripButton AddButton2 = new System.Windows.Forms.ToolStripButton();
            AddButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            AddButton2.Text = "新建";
            AddButton2.ToolTipText = "新建";
            AddButton2.Image = Cyroto.Client.Resources.IcoResource.New;
            AddButton2.Tag = "@NEW";
            AddButton2.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(AddButton2);

            System.Windows.Forms.ToolStripButton AddButton = new System.Windows.Forms.ToolStripButton();
            AddButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            AddButton.Text = "保存";
            AddButton.ToolTipText = "保存";
            AddButton.Image = Cyroto.Client.Resources.IcoResource.save;
            AddButton.Tag = "@SAVE";
            AddButton.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(AddButton);

            this.ToolStrip_Main.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            // The two highlight buttons carry no Tag. CheckOnClick stays at its default of false,
            // so their own Click handlers flip Checked, and CheckedChanged then applies or removes
            // the highlighting.
            DataZoneButtong = new System.Windows.Forms.ToolStripButton("显示数据区");
            DataZoneButtong.Image = Cyroto.Client.Resources.IcoResource.card;
            this.ToolStrip_Main.Items.Add(DataZoneButtong);
            DataZoneButtong.CheckedChanged += new EventHandler(DataZoneButtong_CheckedChanged);
            DataZoneButtong.Click += new EventHandler(DataZoneButtong_Click);

            this.ToolStrip_Main.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            FormulaZoneBut = new System.Windows.Forms.ToolStripButton("显示公式区");
            FormulaZoneBut.Image = Cyroto.Client.Resources.IcoResource.Chart;
            this.ToolStrip_Main.Items.Add(FormulaZoneBut);
            FormulaZoneBut.CheckedChanged += new EventHandler(FormulaZoneBut_CheckedChanged);
            FormulaZoneBut.Click += new EventHandler(FormulaZoneBut_Click);


            this.ToolStrip_Main.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            // InvokeMessage sends @CLOSE to OK_Click, exactly like @OK.
            System.Windows.Forms.ToolStripButton CloseButton = new System.Windows.Forms.ToolStripButton();
            CloseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            CloseButton.Text = "关闭";
            CloseButton.ToolTipText = "关闭";
            CloseButton.Image = Cyroto.Client.Resources.IcoResource.exit;
            CloseButton.Tag = "@CLOSE";
            CloseButton.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(CloseButton);

            System.Windows.Forms.ToolStripButton OKButton = new System.Windows.Forms.ToolStripButton();
            OKButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            OKButton.Text = "确定";
            OKButton.ToolTipText = "确定";
            OKButton.Image = Cyroto.Client.Resources.IcoResource.Property;
            OKButton.Tag = "@OK";
            OKButton.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(OKButton);

            System.Windows.Forms.ToolStripButton CancelButton = new System.Windows.Forms.ToolStripButton();
            CancelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            CancelButton.Text = "取消";
            CancelButton.ToolTipText = "取消";
            CancelButton.Image = Cyroto.Client.Resources.IcoResource.del;
            CancelButton.Tag = "@CANCEL";
            CancelButton.ImageTransparentColor = System.Drawing.Color.White;
            this.ToolStrip_Main.Items.Add(CancelButton);
        }
        /// <summary>
        /// Each group is an untagged parent item with an add child and a delete child, and only the
        /// children carry Tags. The delete Tags are the same strings ContextMenuStrip_Main_Opening
        /// enables and disables.
        /// </summary>
        protected override void LoadContextMenu()
        {
            //数据区
            System.Windows.Forms.ToolStripMenuItem DataZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DataZoneMenuItem.Text = "数据区";
            this.ContextMenuStrip_Main.Items.Add(DataZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddDataZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddDataZoneMenuItem.Text = "添加数据区";
            AddDataZoneMenuItem.Tag = "@ADDDATAZONE";
            DataZoneMenuItem.DropDownItems.Add(AddDataZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelDataZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelDataZoneMenuItem.Text = "删除数据区";
            DelDataZoneMenuItem.Tag = "@DELDATAZONE";
            DataZoneMenuItem.DropDownItems.Add(DelDataZoneMenuItem);

            //签名区
            System.Windows.Forms.ToolStripMenuItem SignZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            SignZoneMenuItem.Text = "签名区";
            this.ContextMenuStrip_Main.Items.Add(SignZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddSignZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddSignZoneMenuItem.Text = "添加签名区";
            // This Tag must match the "@ADDSINGZONE" case in InvokeMessage character for
            // character.
            AddSignZoneMenuItem.Tag = "@ADDSINGZONE";
            SignZoneMenuItem.DropDownItems.Add(AddSignZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelSignZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelSignZoneMenuItem.Text = "删除签名区";
            DelSignZoneMenuItem.Tag = "@DELSIGNZONE";
            SignZoneMenuItem.DropDownItems.Add(DelSignZoneMenuItem);


            //参照区
            System.Windows.Forms.ToolStripMenuItem RefZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            RefZoneMenuItem.Text = "参照区";
            this.ContextMenuStrip_Main.Items.Add(RefZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddRefZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddRefZoneMenuItem.Text = "添加参照区";
            AddRefZoneMenuItem.Tag = "@ADDREFZONE";
            RefZoneMenuItem.DropDownItems.Add(AddRefZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelRefZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelRefZoneMenuItem.Text = "删除参照区";
            DelRefZoneMenuItem.Tag = "@DELREFZONE";
            RefZoneMenuItem.DropDownItems.Add(DelRefZoneMenuItem);

            //图像区
            System.Windows.Forms.ToolStripMenuItem ImgZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ImgZoneMenuItem.Text = "图像区";
            this.ContextMenuStrip_Main.Items.Add(ImgZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddImgZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddImgZoneMenuItem.Text = "添加图像区";
            AddImgZoneMenuItem.Tag = "@ADDIMGZONE";
            ImgZoneMenuItem.DropDownItems.Add(AddImgZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelImgZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelImgZoneMenuItem.Text = "删除图像区";
            DelImgZoneMenuItem.Tag = "@DELIMGZONE";
            ImgZoneMenuItem.DropDownItems.Add(DelImgZoneMenuItem);

            //图表区
            System.Windows.Forms.ToolStripMenuItem ChartZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ChartZoneMenuItem.Text = "图表区";
            // The chart-zone group is hidden but still built, so its delete item exists and the
            // Opening handler can still set its enabled state.
            ChartZoneMenuItem.Visible = false;
            this.ContextMenuStrip_Main.Items.Add(ChartZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddChartZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddChartZoneMenuItem.Text = "添加图表区";
            AddChartZoneMenuItem.Tag = "@ADDCHARTZONE";
            ChartZoneMenuItem.DropDownItems.Add(AddChartZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelChartZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelChartZoneMenuItem.Text = "删除图表区";
            DelChartZoneMenuItem.Tag = "@DELCHARTZONE";
            ChartZoneMenuItem.DropDownItems.Add(DelChartZoneMenuItem);

            //上下标
            System.Windows.Forms.ToolStripMenuItem SubScriptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            SubScriptMenuItem.Text = "上下标区";
            // The sub/superscript group is hidden the same way, and its items stay reachable by
            // Tag.
            SubScriptMenuItem.Visible = false;
            this.ContextMenuStrip_Main.Items.Add(SubScriptMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddScriptZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddScriptZoneMenuItem.Text = "添加上下标区";
            AddScriptZoneMenuItem.Tag = "@ADDSCRIPTZONE";
            SubScriptMenuItem.DropDownItems.Add(AddScriptZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelScriptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelScriptMenuItem.Text = "删除上下标区";
            DelScriptMenuItem.Tag = "@DELSCRIPTZONE";
            SubScriptMenuItem.DropDownItems.Add(DelScriptMenuItem);

            //表.列 Tag

            System.Windows.Forms.ToolStripMenuItem TBLCOLMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            TBLCOLMenuItem.Text = "表.列";
            this.ContextMenuStrip_Main.Items.Add(TBLCOLMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddTBLCOLZoneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            // Enabled is already true by default. The Opening handler never touches this item, so
            // it always stays enabled.
            AddTBLCOLZoneMenuItem.Enabled = true;
            AddTBLCOLZoneMenuItem.Text = "添加表.列";
            AddTBLCOLZoneMenuItem.Tag = "@ADDCOLZONE";
            TBLCOLMenuItem.DropDownItems.Add(AddTBLCOLZoneMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelTBLCOLMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelTBLCOLMenuItem.Text = "删除表.列";
            DelTBLCOLMenuItem.Tag = "@DELCOLZONE";
            TBLCOLMenuItem.DropDownItems.Add(DelTBLCOLMenuItem);
            //超级动作
            System.Windows.Forms.ToolStripMenuItem SUPERACTIONMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            SUPERACTIONMenuItem.Text = "超级动作";
            this.ContextMenuStrip_Main.Items.Add(SUPERACTIONMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddSUPERACTIONMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddSUPERACTIONMenuItem.Text = "添加超级动作";
            AddSUPERACTIONMenuItem.Tag = "@ADDSUPERACTIONZONE";
            SUPERACTIONMenuItem.DropDownItems.Add(AddSUPERACTIONMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelSUPERACTIONMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelSUPERACTIONMenuItem.Text = "删除超级动作";
            DelSUPERACTIONMenuItem.Tag = "@DELSUPERACTIONZONE";
            SUPERACTIONMenuItem.DropDownItems.Add(DelSUPERACTIONMenuItem);

            //时间单元格
            System.Windows.Forms.ToolStripMenuItem TIMEMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            TIMEMenuItem.Text = "时间单元格";
            this.ContextMenuStrip_Main.Items.Add(TIMEMenuItem);

            // The time, list and chart cell groups use a "set" item for adding. Their delete items
            // share one InvokeMessage action.
            System.Windows.Forms.ToolStripMenuItem AddTIMEMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddTIMEMenuItem.Text = "设置时间单元格";
            AddTIMEMenuItem.Tag = "@ADDSPECIALTIMEZONE";
            TIMEMenuItem.DropDownItems.Add(AddTIMEMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelTIMEMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelTIMEMenuItem.Text = "删除时间单元格";
            DelTIMEMenuItem.Tag = "@DELTIMEZONE";
            TIMEMenuItem.DropDownItems.Add(DelTIMEMenuItem);

            //下拉框
            System.Windows.Forms.ToolStripMenuItem LISTMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            LISTMenuItem.Text = "下拉单元格";
            this.ContextMenuStrip_Main.Items.Add(LISTMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddLISTMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddLISTMenuItem.Text = "设置下拉单元格";
            AddLISTMenuItem.Tag = "@ADDSPECIALLISTZONE";
            LISTMenuItem.DropDownItems.Add(AddLISTMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelLISTMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelLISTMenuItem.Text = "删除下拉单元格";
            DelLISTMenuItem.Tag = "@DELLISTZONE";
            LISTMenuItem.DropDownItems.Add(DelLISTMenuItem);

            //图表
            System.Windows.Forms.ToolStripMenuItem SPECIALCHARTMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            SPECIALCHARTMenuItem.Text = "图表单元格";
            this.ContextMenuStrip_Main.Items.Add(SPECIALCHARTMenuItem);

            System.Windows.Forms.ToolStripMenuItem AddSPECIALCHARTMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            AddSPECIALCHARTMenuItem.Text = "设置图表单元格";
            AddSPECIALCHARTMenuItem.Tag = "@ADDSPECIALCHARTZONE";
            SPECIALCHARTMenuItem.DropDownItems.Add(AddSPECIALCHARTMenuItem);

            System.Windows.Forms.ToolStripMenuItem DelSPECIALCHARTMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelSPECIALCHARTMenuItem.Text = "删除图表单元格";
            DelSPECIALCHARTMenuItem.Tag = "@DELSPECIALCHARTZONE";
            SPECIALCHARTMenuItem.DropDownItems.Add(DelSPECIALCHARTMenuItem);

            this.ContextMenuStrip_Main.Items.Add(new System.Windows.Forms.ToolStripSeparator());

            // "Delete all definitions" sits below a separator and calls DeleteAllMark on the
            // active sheet.
            System.Windows.Forms.ToolStripMenuItem DelAllMarkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            DelAllMarkMenuItem.Text = "删除所有定义";
            DelAllMarkMenuItem.Tag = "@DELALLMARK";
            this.ContextMenuStrip_Main.Items.Add(DelAllMarkMenuItem);

            // The tag designer item is added only when UserRoleType is 0. For every other role
            // Tageritem stays null, and @SETTAGER has no menu entry.
            if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleType == 0)
            {
                Tageritem = new System.Windows.Forms.ToolStripMenuItem();
                Tageritem.Text = "TAGER设计器";
                Tageritem.Tag = "@SETTAGER";
                this.ContextMenuStrip_Main.Items.Add(Tageritem);
            }
        }
        /// <summary>
        /// 设置TOOlstrip 可用性
        /// </summary>
        /// <param name="tager"></param>
        /// <param name="Enbaled"></param>
        public virtual void SetToolEnabled(string tager, bool Enbaled)
        {
            // A public pass-through to SetToolItemEnable, addressed by Tag string. For example,
            // SetToolEnabled("@SAVE", false) disables the Save button.
            this.SetToolItemEnable(tager, Enbaled);
        }
        /// <summary>
        /// 设置TOOlstrip可用性和显示性
        /// </summary>
        /// <param name="tager"></param>
        /// <param name="Enbaled"></param>
        /// <param name="Visible"></param>
        public virtual void SetToolEnabled(string tager, bool Enbaled, bool Visible)
        {
            // Same pass-through as above, but this one also sets the item's visibility.
            this.SetToolItemEnable(tager, Enbaled, Visible);
        }
        #endregion

        #region 消息处理-覆写
        /// <summary>
        /// 消息处理-覆写
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public override object InvokeMessage(Cyroto.Interfaces.CyrotoMessage Message)
        {
            // Dispatches on the Tag string carried in Message.TypeFlag. Every zone case works on
            // whichever sheet is active at the moment. Flags that match no case fall through with
            // no action, and every path returns the flag unchanged.
            switch (Message.TypeFlag)
            {
                case "@SETTAGER":
                {
                    SetTager();
                }
                    break;
                case "@OK":
                    this.OK_Click();
                    break;
                // Close takes the same path as OK.
                case "@CLOSE":
                    this.OK_Click();
                    break;
                case "@CANCEL":
                    this.Cancel_Click();
                    break;
                case "@NEW":
                    NewSheet();
                    break;
                case "@SAVE":
                    Save();
                    break;
                // Each add/delete pair calls the matching CellLoaderUtility routine on the active
                // sheet. None of these cases set _IsDirty themselves.
                case "@ADDDATAZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddDataZone(Cell.CellActiveSheet);
                    break;
                case "@DELDATAZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteDataZone(Cell.CellActiveSheet);
                    break;

                case "@ADDSINGZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddSignZone(Cell.CellActiveSheet);
                    break;
                case "@DELSIGNZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteSignZone(Cell.CellActiveSheet);
                    break;

                case "@ADDREFZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddRefrenceZone(Cell.CellActiveSheet);
                    break;
                case "@DELREFZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteRefrenceZone(Cell.CellActiveSheet);
                    break;

                case "@ADDIMGZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddImageZone(Cell.CellActiveSheet);
                    break;
                case "@DELIMGZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteImageZone(Cell.CellActiveSheet);
                    break;

                case "@ADDCHARTZONE":

                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddChartZone(Cell.CellActiveSheet);
                    break;
                case "@DELCHARTZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteChartZone(Cell.CellActiveSheet);
                    break;

                case "@ADDSCRIPTZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddXMLSubScriptZone(Cell.CellActiveSheet);
                    break;
                case "@DELSCRIPTZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteXMLSubScriptZone(Cell.CellActiveSheet);
                    break;

                //表.列
                case "@ADDCOLZONE":
                    // Opens a modal tree of column nodes. The chosen node's Tag is used as the
                    // column Selection, and its parent's Tag as the table Selection.
                    Cyroto.Client.NewBizUIS.ColumnsTreeDialog ctd = new Cyroto.Client.NewBizUIS.ColumnsTreeDialog();
                    ctd.TypeFlag = "@COLUMNS";
                    ctd.TypeFlagDesc = "列节点";
                    ctd.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    ctd.ShowDialog();
                    if (ctd.ReturnNode == null || ctd.ReturnNode.Parent == null)
                        break;
                    Cyroto.Client.Selection selecttable = ctd.ReturnNode.Parent.Tag as Cyroto.Client.Selection;
                    Cyroto.Client.Selection selectCol = ctd.ReturnNode.Tag as Cyroto.Client.Selection;
                    // The mark is written as table.column twice, once from Value and once from
                    // Description. For example, table Value "T" with Description "Tab" and column
                    // Value "C" with Description "Col" gives "T.C" and "Tab.Col".
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddColumnZone(Cell.CellActiveSheet, selecttable.Value + "." + selectCol.Value, selecttable.Description + "." + selectCol.Description);
                    break;
                case "@DELCOLZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteColumnZone(Cell.CellActiveSheet);
                    break;
                //超级动作
                case "@ADDSUPERACTIONZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddSuperAction(Cell.CellActiveSheet);
                    break;
                case "@DELSUPERACTIONZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteSuperAction(Cell.CellActiveSheet);
                    break;
                case "@ADDSPECIALTIMEZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddSpecialTimeCell(Cell.CellActiveSheet);
                    break;

                case "@ADDSPECIALLISTZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddSpecialDownListCell(Cell.CellActiveSheet);
                    break;

                case "@ADDSPECIALCHARTZONE":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.AddSpecialChartCell(Cell.CellActiveSheet);
                    break;

                // All three special-cell delete items call the same DeleteSpecialCell on the
                // active sheet.
                case "@DELTIMEZONE":
                    {
                        Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteSpecialCell(Cell.CellActiveSheet);
                    }
                    break;
                case "@DELLISTZONE":
                    {
                        Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteSpecialCell(Cell.CellActiveSheet);
                    }
                    break;
                case "@DELSPECIALCHARTZONE":
                    {
                        Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteSpecialCell(Cell.CellActiveSheet);
                    }
                    break;
                case "@DELALLMARK":
                    Cyroto.Projects.RailwayCell.CellLoaderUtility.DeleteAllMark(Cell.CellActiveSheet);
                    break;
                // These two flags are matched but do nothing.
                case "@ADDUPPERCHART":
                    break;
                case "DELUPPERCHART":
                    break;


            }
            // The flag itself is returned for every message, whether or not it was handled.
            return Message.TypeFlag;
        }


        #endregion
        /// <summary>
        /// 设置标签
        /// </summary>
        private void SetTager()
        {
            // Shows the tag dialog and writes its text into the Tag of the active cell, active
            // row, active column, active sheet or the whole spread control. For example, type
            // "COLUMN" with text "X1" sets ActiveColumn.Tag to "X1". Anything other than OK leaves
            // all tags unchanged.
            Cyroto.Projects.CellUtility.Dialogs.SetTager st = new Cyroto.Projects.CellUtility.Dialogs.SetTager();
            st.ShowDialog();
            if (st.DialogResult != System.Windows.Forms.DialogResult.OK)
                return;
            // The type comparisons below are exact and case-sensitive. A type that matches none of
            // the five strings changes nothing, while empty text is still assigned.
            string type = st.comboBox_TagerType.SelectedItem.ToString();
            string tager = st.textBox_Tager.Text;

            if (type == "CELL")
            {
                Cell.Cell.ActiveSheet.ActiveCell.Tag = tager;
            }

            if (type == "ROW")
            {
                Cell.Cell.ActiveSheet.ActiveRow.Tag = tager;
            }
            if (type == "COLUMN")
            {
                Cell.Cell.ActiveSheet.ActiveColumn.Tag = tager;
            }
            if (type == "SHEET")
            {
                Cell.Cell.ActiveSheet.Tag = tager;
            }
            if (type == "CONTROL")
            {
                Cell.Cell.Tag = tager;
            }

        }

        #region 表单接口
        /// <summary>
        /// 打开表单
        /// </summary>
        public virtual void OpenSheet()
        {
            // Single quotes are doubled inside the SQL literal, so an ID of a'b is sent as 'a''b'.
            // A null SheetID is queried as an empty string.
            string sql = "select ID,SCTS,SCCT,SCAP,SCDF,OFPRJ,OFDEP,OFCTNUM from BIZ_CDR_PRJSHEET where ID='" + (SheetID ?? "").Replace("'", "''") + "'";
            System.Data.DataTable dt = Cyroto.Client.DACClient.GetDataTable(sql);
            // When no row is found, the method warns and returns, leaving the current sheet, codes
            // and dirty flag untouched.
            if (dt.Rows.Count == 0)
            {
                this.ShowWarningMessage("该表单由于在程序外部被意外删除，不能打开了。");
                return;
            }
            System.Data.DataRow dr = dt.Rows[0];
            this.ProjectCode = dr["OFPRJ"].ToString();
            this.DepartmentCode = dr["OFDEP"].ToString();
            this.CTCode = dr["OFCTNUM"].ToString();

            // An empty or unparsable SCDF leaves officeType at 0. The value is then cast to
            // PublicEnum without any range check.
            int officeType = 0;
            try
            {
                if (dr["SCDF"].ToString() != "")
                    officeType = int.Parse(dr["SCDF"].ToString());

            }
            catch { }
            this.PublicEnumType = (Cyroto.Projects.RailwayCell.PublicEnum)officeType;

            // Loads the sheet content stored under SheetID into the CellControl, passing false as
            // the last argument.
            Cyroto.Projects.RailwayCell.CellLoaderUtility.GetSheetView(this.Cell, this.SheetID, false);

            if (Cyroto.Projects.DEBUG.DebugMode)
                Cyroto.Projects.DEBUG.Log("准备打开特殊单元格888");
            // Special cells are read only from the first sheet, Sheets[0], not from the active
            // sheet.
            Cyroto.Projects.RailwayCell.CellLoaderUtility.ReadSpecialCells(this.Cell.Cell.Sheets[0]);
            if (Cyroto.Projects.DEBUG.DebugMode)
                Cyroto.Projects.DEBUG.Log("已经打开特殊单元格889");
            // The flag is cleared after loading, so the sheet opens as unchanged no matter what
            // DataDirty fired during the load.
            this._IsDirty = false;
            Cyroto.Projects.RailwayCell.CellLoaderUtility.InitFinished(Cell);
        }
        /// <summary>
        /// 打开表单
        /// </summary>
        /// <param name="SheetID"></param>
        public virtual void OpenSheet(string SheetID)
        {
            // Sets the ID first, because the parameterless OpenSheet reads it from the property.
            this.SheetID = SheetID;
            OpenSheet();
        }
        /// <summary>
        /// 新建表单
        /// </summary>
        public virtual void NewSheet()
        {
            // If there are unsaved changes, the user is asked first. Yes saves and continues only if the save succeeded,
            // No discards the changes and continues, and Cancel stops. Save runs while SheetID
            // still holds the old ID, so it writes the old record, and it may open the FirstSave
            // dialog if that record was never stored.
            if (_IsDirty)
            {
                System.Windows.Forms.DialogResult dlgRst = this.ShowCancelAskMessage("数据已经变化，是否保存？");
                //是
                if (dlgRst == System.Windows.Forms.DialogResult.Yes)
                {
                    Save();
                    if (_IsDirty)
                        return;
                }
                //取消
                if (dlgRst == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
            }

            // A new Guid is assigned each time, but no row is written yet. The row is created only
            // when Save finds none and calls FirstSave.
            this.SheetID = Guid.NewGuid().ToString();
            // All existing sheets are removed, and a single blank sheet of 50 rows by 20 columns
            // is added. That stays under the 100-row threshold that FirstSave asks about.
            this.Cell.Cell.Sheets.Clear();
            this.Cell.Cell.Sheets.Add(new FarPoint.Win.Spread.SheetView());
            this.Cell.CellActiveSheet.RowCount = 50;
            this.Cell.CellActiveSheet.ColumnCount = 20;
            this._IsDirty = false;
            Cyroto.Projects.RailwayCell.CellLoaderUtility.InitFinished(Cell);

        }
        /// <summary>
        /// 新建表单
        /// </summary>
        public virtual void NewSheet(string ProjectCode, string CTCode, string DepartmentCode)
        {
            // The codes are set before NewSheet runs, so FirstSave later stores them with the new
            // sheet.
            this.ProjectCode = ProjectCode;
            this.CTCode = CTCode;
            this.DepartmentCode = DepartmentCode;
            NewSheet();
        }
        /// <summary>
        /// 保存表单
        /// </summary>
        public virtual void Save()
        {
            try
            {
                // An existing row means an update. With no row, FirstSave creates the record
                // instead and this method returns.
                string sql = "select ID,SCTS,SCCT,SCAP,SCDF from BIZ_CDR_PRJSHEET where ID='" + (SheetID ?? "").Replace("'", "''") + "'";
                System.Data.DataTable dt = Cyroto.Client.DACClient.GetDataTable(sql);
                //没有数据则表示是新建的要先进行保存
                if (dt.Rows.Count == 0)
                {
                    FirstSave();
                    return;
                }
                
                // The flag is cleared only after the save call returns. If it throws, the catch
                // shows the message and _IsDirty stays true.
                Cyroto.Projects.RailwayCell.CellLoaderUtility.SaveSheetToFile(this.Cell, this.SheetID);
                _IsDirty = false;
            }
            catch (Exception ex)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存不成功，原因是：\n\r" + ex.Message);
            }
        }
        /// <summary>
        /// 表单第一次保存
        /// </summary>
        public virtual void FirstSave()
        {
            // More than 100 rows (for example 120) triggers a prompt. Yes opens SetCellProperty
            // and then continues saving, No saves as-is, and Cancel abandons the save.
            if (this.Cell.CellActiveSheet.Rows.Count > 100)
            {
                System.Windows.Forms.DialogResult dr = this.ShowCancelAskMessage("行数太多，建议您重新设置一下行数。现在设置吗？现在设置请点击“是”，不设置直接保存请点击“否”，返回请点击“取消”");
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    this.Cell.SetCellProperty();
                }
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                    return;
            }

            // Builds a basic save dialog over BIZ_CDR_PRJSHEET. It shows the Code and Mode
            // columns, and other column values are passed in hidden through
            // NotDispColNameAndValue.
            Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic dsb = new Cyroto.Client.BizUIS.Dialogs.DlgSaveBasic();
            dsb.IsRunDialog = true;
            dsb.TableName = "BIZ_CDR_PRJSHEET";
            System.Collections.Specialized.StringCollection DisplayColumns = new System.Collections.Specialized.StringCollection();
            DisplayColumns.AddRange(new string[] { "Code", "Mode" });
            dsb.DisplayColumns = DisplayColumns;

            // Mode, the sheet name, must be filled in and is excluded from copying.
            dsb.NotNullColumns.Add("Mode", "表单名称");
            dsb.NotCopyColumns.Add("Mode", "表单名称");

            System.Collections.Specialized.StringCollection ColValues = new System.Collections.Specialized.StringCollection();
            bool IsDate2 = false;
            // ColumnValues pairs with DisplayColumns by position. Code gets the next generated
            // CODE value, and Mode starts empty for the user to type.
            string Code = Cyroto.Client.BizCommon.GetCodeColNextCode("BIZ_CDR_PRJSHEET", "CODE", "", ref IsDate2);
            ColValues.AddRange(new string[] { Code, "" });
            dsb.ColumnValues = ColValues;
            System.Collections.Hashtable values = new System.Collections.Hashtable();

            //设定已存在的ID
            if (string.IsNullOrEmpty(this.SheetID))
                this.SheetID = System.Guid.NewGuid().ToString();
            // SheetID is guaranteed non-empty before it becomes the row ID, and the same ID later
            // keys SaveBinaryData.
            values.Add("ID", this.SheetID);
            // Hidden fields record the user name, local site and current time. SCSV, SCCT and SCAP
            // are written as the fixed values shown.
            values.Add("SCUS", Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName);
            values.Add("SCST", Cyroto.Client.BizCommon.GetLocalSite());
            values.Add("SCSV", 0);
            values.Add("SCCT", 1);
            values.Add("SCTS", System.DateTime.Now);
            float apval = 1.0f;
            values.Add("SCAP", apval);
            // The enum is stored as an int, which OpenSheet parses back from SCDF.
            values.Add("SCDF", (int)this.PublicEnumType);
            values.Add("OFPRJ", this.ProjectCode);
            values.Add("OFDEP", this.DepartmentCode);
            values.Add("OFCTNUM", this.CTCode);
            Cyroto.Client.BizUI.CellControl cc = new Cyroto.Client.BizUI.CellControl();
            cc.Cell.Sheets[0] = this.Cell.CellActiveSheet;
            // EXPRESSION is created as DBNull. The sheet's binary data is written into it
            // separately, after the dialog returns OK.
            values.Add("EXPRESSION", System.DBNull.Value);
            dsb.NotDispColNameAndValue = values;

            // An empty table with ColName, DislayText and Value string columns is handed to
            // ShowDialogEx.
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("ColName", typeof(string));
            table.Columns.Add("DislayText", typeof(string));
            table.Columns.Add("Value", typeof(string));

            if (dsb.ShowDialogEx(table) == System.Windows.Forms.DialogResult.OK)
            {
                // Writes CellData into the EXPRESSION column of the row whose ID is SheetID,
                // passing 10 * 1024 = 10240 as the last argument. Only a result of 1 clears the
                // dirty flag; any other value shows a warning.
                int Result = Cyroto.Client.BizUIS.Classes.DataUtility.SaveBinaryData("BIZ_CDR_PRJSHEET", "ID", this.SheetID, "EXPRESSION", this.Cell.CellData, 10 * 1024);
                if (Result == 1)
                    _IsDirty = false;
                else
                    this.ShowWarningMessage("保存不成功!");
            }
        }
        /// <summary>
        /// Raised by the CellControl on edits. It is the only place _IsDirty becomes true.
        /// </summary>
        protected void _Cell_DataDirty()
        {
            _IsDirty = true;
        }
        /// <summary>
        /// The caption is set after base.Show, so it overrides any text the base assigns there.
        /// </summary>
        public override void Show()
        {
            base.Show();
            this.Text = "表单编辑器";
        }
        #endregion

        /// <summary>
        /// Toggling Checked raises CheckedChanged, which does the actual repainting.
        /// </summary>
        protected void DataZoneButtong_Click(object sender, EventArgs e)
        {
            DataZoneButtong.Checked = !DataZoneButtong.Checked;
        }
        protected void DataZoneButtong_CheckedChanged(object sender, EventArgs e)
        {
            DataZoneSetting();
        }
        /// <summary>
        /// Repaints data-zone cells while the toggle is checked, and restores them when it is
        /// unchecked. NotInitFinished and InitFinished wrap the change, and the catch still calls
        /// InitFinished, so the pair always closes.
        /// </summary>
        protected void DataZoneSetting()
        {
            FarPoint.Win.Spread.SheetView sheet = Cell.Cell.ActiveSheet;
            Cyroto.Projects.RailwayCell.CellLoaderUtility.NotInitFinished(sheet);
            try
            {
                if (DataZoneButtong.Checked)
                {
                    // The previous snapshot is discarded, and the active sheet's index is
                    // remembered for the later restore.
                    originalColors.Clear();
                    originalSheetIndex = Cell.Cell.ActiveSheetIndex;
                    // Each TagerStruct gives the row in X and the column in Y.
                    Cyroto.Common.Encoder.TagerStruct[] dataTagItems = Client.BizUIS.cellUtility.GetSheeTagItems(sheet, "@DataZone");
                    Cyroto.Common.Encoder.TagerStruct[] ChartTagItems = Client.BizUIS.cellUtility.GetSheeTagItems(sheet, "@CHARTWIZARD");
                    for (int i = 0; i < dataTagItems.Length; i++)
                    {
                        int row = dataTagItems[i].X;
                        int column = dataTagItems[i].Y;
                        // The address is built from labels, column first. Column label "C" with
                        // row label "5" gives key "C5", which is also the key used to index Cells.
                        string pos = sheet.Columns[column].Label + sheet.Rows[row].Label;
                        // Add throws if the same address appears twice. The catch then closes the
                        // pair, and the remaining cells stay unpainted.
                        originalColors.Add(pos, sheet.Cells[pos].BackColor);
                        sheet.Cells[pos].BackColor = System.Drawing.SystemColors.Control;
                    }
                }
                else
                {
                    // Restores colors only on the sheet recorded when the highlight was applied.
                    ReCoverColor();
                }
                Cyroto.Projects.RailwayCell.CellLoaderUtility.InitFinished(sheet);
            }
            catch
            {
                Cyroto.Projects.RailwayCell.CellLoaderUtility.InitFinished(sheet);
            }
        }

        /// <summary>
        /// Writes each saved color back to its address on the remembered sheet. Any exception stops
        /// the loop silently, and the dictionary is not cleared here; it is cleared only on the
        /// next highlight.
        /// </summary>
        private void ReCoverColor()
        {
            if (originalColors == null)
                return;
            if (originalSheetIndex == -1)
                return;
            FarPoint.Win.Spread.SheetView sheet = Cell.Cell.Sheets[originalSheetIndex];
            try
            {
                // The keys are copied into an array before indexing, so the loop does not depend
                // on enumerating the dictionary.
                string[] keys = new string[originalColors.Keys.Count];
                originalColors.Keys.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                {
                    System.Drawing.Color color = originalColors[keys[i]];
                    sheet.Cells[keys[i]].BackColor = color;
                }
            }
            catch
            {

            }
        }



        /// <summary>
        /// Fired when the Click handler flips Checked, and applies or removes the formula
        /// highlight.
        /// </summary>
        protected void FormulaZoneBut_CheckedChanged(object sender, EventArgs e)
        {
            FormulaZoneSetting();
        }

        protected void FormulaZoneBut_Click(object sender, EventArgs e)
        {
            FormulaZoneBut.Checked = !FormulaZoneBut.Checked;
        }
        /// <summary>
        /// Paints every cell that has a non-empty formula CornflowerBlue, remembering its prior
        /// color, and restores the colors when unchecked. The same InitFinished pairing as
        /// DataZoneSetting applies.
        /// </summary>
        protected void FormulaZoneSetting()
        {
            FarPoint.Win.Spread.SheetView sheet = Cell.Cell.ActiveSheet;
            Cyroto.Projects.RailwayCell.CellLoaderUtility.NotInitFinished(sheet);
            try
            {
                if (FormulaZoneBut.Checked)
                {
                    FormulaColors.Clear();
                    FormulaSheetIndex = Cell.Cell.ActiveSheetIndex;
                    // Scans every cell column by column. A new 20x50 sheet means 1000 checks.
                    for (int i = 0; i < sheet.ColumnCount; i++)
                    {
                        for (int j = 0; j < sheet.RowCount; j++)
                        {
                            string pos = sheet.Columns[i].Label + sheet.Rows[j].Label;
                            // The formula is read by row and column index, while the color is
                            // stored and painted through the label-built address.
                            string formula = sheet.Cells[j, i].Formula;
                            if (string.IsNullOrEmpty(formula))
                                continue;
                            FormulaColors.Add(pos, sheet.Cells[pos].BackColor);
                            sheet.Cells[pos].BackColor = System.Drawing.Color.CornflowerBlue;
                        }
                    }
                }
                else
                {
                    FormulaReColor();
                }
                Cyroto.Projects.RailwayCell.CellLoaderUtility.InitFinished(sheet);
            }
            catch
            {
                Cyroto.Projects.RailwayCell.CellLoaderUtility.InitFinished(sheet);
            }
        }

        /// <summary>
        /// Mirrors ReCoverColor for the formula highlight, using FormulaSheetIndex and
        /// FormulaColors.
        /// </summary>
        private void FormulaReColor()
        {
            if (FormulaColors == null)
                return;
            if (FormulaSheetIndex == -1)
                return;
            FarPoint.Win.Spread.SheetView sheet = Cell.Cell.Sheets[FormulaSheetIndex];
            try
            {
                string[] keys = new string[FormulaColors.Keys.Count];
                FormulaColors.Keys.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                {
                    System.Drawing.Color color = FormulaColors[keys[i]];
                    sheet.Cells[keys[i]].BackColor = color;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Returns false while there are unsaved changes and true once the sheet is clean.
        /// </summary>
        public override bool VerifyClosing()
        {
            return !_IsDirty;
        }



        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here. The spreadsheet is torn down by the
            // Disposed handler instead.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Size = new System.Drawing.Size(541, 298);
            // 
            // SheetDesignControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SheetDesignControl";
            this.Size = new System.Drawing.Size(541, 347);
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
