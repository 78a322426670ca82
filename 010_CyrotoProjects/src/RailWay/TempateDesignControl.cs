/*
 * Lays out a tree of sheet definitions beside a spreadsheet control and runs the toolbar commands
 * that open, create and save templates and single sheet layouts. Each toolbar button's Tag is a
 * command flag, and InvokeMessage switches on the matching TypeFlag to call OK, Cancel,
 * NewTemplate, Save or the one-sheet save. OpenTemplate reads the template's record by TemplateID,
 * loads its sheets, reads each sheet's special cells and then calls InitFinished. NewTemplate
 * swaps everything for one blank 50 by 20 sheet under a fresh GUID id. The shared _IsDirty flag is
 * set by cell edits and by sheets added from the tree, cleared after open, new and a successful
 * save, and decides whether NewTemplate first asks to save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Projects.RailwayCell;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using SheetView = FarPoint.Win.Spread.SheetView;

using Cyroto.Client.Resources;



namespace Cyroto.Projects.RailWay
{
    /// <summary>
    /// 模板设计器
    /// </summary>
    public partial class TempateDesignControl : SheetDesignControl
    {
        /// <summary>
        /// 模板编号
        /// </summary>
        private string _TemplateID = "";
        /// <summary>
        /// True when the last lookup in OpenTemplate found no template record.
        /// </summary>
        private bool _TemplateMissing = false;
        /// <summary>
        /// Replaced as a whole each time a template is opened, through the out argument of
        /// CellLoaderUtility.OpenTemplate.
        /// </summary>
        protected Dictionary<string, string> SheetNames = new Dictionary<string, string>();
        
        public TempateDesignControl()
        {
            InitializeComponent();
            // Spreadsheet resources are released in this handler once the control has been
            // disposed.
            this.Disposed += new EventHandler(TempateDesignControl_Disposed);
        }
        /// <summary>
        /// Each teardown step has its own try, so a failure in one step does not skip the rest. The
        /// order is chart, then every sheet, then the inner spreadsheet, then the CellControl that
        /// wraps it, and all exceptions are swallowed.
        /// </summary>
        void TempateDesignControl_Disposed(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    CellLoaderUtility.DisposeChart(Cell);
                }
                catch { }
                try
                {
                    for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
                    {
                        Cell.Cell.Sheets[i].Dispose();
                    }
                }
                catch
                {
                }
                try
                {
                    Cell.Cell.Dispose();
                }
                catch
                {
                }
                try
                {
                    Cell.Dispose();
                }
                catch
                {
                }
            GC.Collect();
            }
            catch
            {
            }
            try
            {
                GC.Collect();
            }
            catch { }
        }
        /// <summary>
        /// Id of the template record used in the lookup query and passed to SaveTemplate; empty
        /// until set, and NewTemplate assigns a new GUID string.
        /// </summary>
        public virtual string TemplateID
        {
            get { return _TemplateID; }
            set { _TemplateID = value; }
        }
      
        /// <summary>
        /// 当前激活Sheet的编号
        /// </summary>
        public virtual string ActiveSheetID
        {
            // Reads the "@SheetID" tag item kept at cell 0,0 of the active sheet. Any failure,
            // such as no active sheet or no such tag, yields an empty string instead of an
            // exception.
            get
            {
                try
                {
                    return cellUtility.GetSheetTagItem(Cell.CellActiveSheet, 0, 0, "@SheetID").Content;
                }
                catch
                {
                    return "";
                }
            }
        }
        #region 私有方法
        /// <summary>
        /// 加载CELL
        /// </summary>
        protected override void LoadControl()
        {
            // A new CellControl is created on every call, and the overload below builds the layout
            // and hooks the events for it.
            _Cell = new CellControl();
            this.LoadControl(_Cell);
        }
        /// <summary>
        /// Docking follows reverse z-order, and each control is brought to the front as it is
        /// added. Controls further back dock first: the tree panel takes the left edge, the
        /// splitter sits just right of it, and the cell panel fills what is left.
        /// </summary>
        protected override void LoadControl(CellControl in_Cell)
        {
            //控件显示
            System.Windows.Forms.TreeView TreeView = new System.Windows.Forms.TreeView();
            System.Windows.Forms.Panel Panel = new System.Windows.Forms.Panel();
            TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            Panel.Controls.Add(TreeView);
            Panel.Dock = System.Windows.Forms.DockStyle.Left;
            Panel_Main.Controls.Add(Panel);
            Panel.BringToFront();

            System.Windows.Forms.Splitter splitter = new System.Windows.Forms.Splitter();
            splitter.Dock = System.Windows.Forms.DockStyle.Left;
            Panel_Main.Controls.Add(splitter);
            splitter.BringToFront();
             
            Panel PanelCell = new Panel();
            PanelCell.Dock = DockStyle.Fill;
            Panel_Main.Controls.Add(PanelCell);
            PanelCell.BringToFront();
            PanelCell.Controls.Add(in_Cell);
            in_Cell.Dock = DockStyle.Fill;

            //设置事件
            in_Cell.DataDirty += new CellControl.DataDirtyHandler(_Cell_DataDirty);

            in_Cell.Cell.SheetTabClick += new SheetTabClickEventHandler(Cell_SheetTabClick);
            //左边的Sheet字典
            SheetTreeClass sheetTree = new SheetTreeClass();
            // Fills the tree with sheet definitions; double-clicking one of them adds that sheet
            // to the template.
            sheetTree.GetSheetTree(TreeView);

            TreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(LeftSheetTree_NodeMouseDoubleClick);

            //加载右键菜单
            in_Cell.Cell.ContextMenuStrip = ContextMenuStrip_Main;
            ContextMenuStrip_Main.Opening += new CancelEventHandler(ContextMenuStrip_Main_Opening);
        }

 

        private void Cell_SheetTabClick(object sender, SheetTabClickEventArgs e)
        {
         
        }
        /// <summary>
        /// 加载工具条
        /// </summary>
        ///        
        protected override void LoadTool()
        {
            // Each Tag value matches a TypeFlag case handled in InvokeMessage, so a button and its
            // command are linked only by this string.
            ToolStripButton button = new ToolStripButton();
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            button.Text = "新建";
            button.ToolTipText = "新建";
            button.Image = IcoResource.New;
            button.Tag = "@NEW";
            button.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(button);
            


            button = new ToolStripButton();
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            button.Text = "保存跨表公式";
            button.ToolTipText = "保存跨表公式";
            button.Image = IcoResource.save;
            button.Tag = "@SAVE";
            button.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(button);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());

            button = new ToolStripButton();
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            button.Text = "保存表样";
            button.ToolTipText = "保存表样";
            button.Image = IcoResource.cell;
            button.Tag = "@SAVESHEET";
            button.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(button);

            ToolStrip_Main.Items.Add(new ToolStripSeparator());
            // The two zone toggle buttons carry no Tag. They are handled by their own
            // CheckedChanged and Click handlers rather than by the command switch.
            DataZoneButtong = new ToolStripButton("显示数据区");
            DataZoneButtong.Image = IcoResource.card;
            ToolStrip_Main.Items.Add(DataZoneButtong);
            DataZoneButtong.CheckedChanged += new EventHandler(DataZoneButtong_CheckedChanged);
            DataZoneButtong.Click += new EventHandler(DataZoneButtong_Click);

            FormulaZoneBut = new ToolStripButton("显示公式区");
            FormulaZoneBut.Image = IcoResource.Chart;
            ToolStrip_Main.Items.Add(FormulaZoneBut);
            FormulaZoneBut.CheckedChanged += new EventHandler(FormulaZoneBut_CheckedChanged);
            FormulaZoneBut.Click += new EventHandler(FormulaZoneBut_Click);


            ToolStrip_Main.Items.Add(new ToolStripSeparator());
            
            button = new ToolStripButton();
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            button.Text = "确定";
            button.ToolTipText = "确定";
            button.Image = IcoResource.Property;
            button.Tag = "@OK";
            button.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(button);


            button = new ToolStripButton();
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            button.Text = "取消";
            button.ToolTipText = "取消";
            button.Image = IcoResource.del;
            button.Tag = "@CANCEL";
            button.ImageTransparentColor = Color.White;
            ToolStrip_Main.Items.Add(button);
        }
        /// <summary>
        /// 将消息顺序发给控件的所有组件
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            // Flags not handled here fall through to the base class. The TypeFlag is always
            // returned, whatever the command's outcome.
            switch (Message.TypeFlag)
            {
                case "@OK":
                    
                    OK_Click();
                    break;
                case "@CANCEL":
                    Cancel_Click();
                    break;
                case "@NEW": //新建模板
                    NewTemplate();

                    break;
                case "@SAVE":
                    Save();

                    break;
                case "@SAVESHEET":
                    // Saves only the active sheet's layout and leaves _IsDirty unchanged.
                    CellLoaderUtility.SaveTemplateOneSheet(Cell.CellActiveSheet);

                    break;
                default:
                    base.InvokeMessage(Message);
                    break;
            }

            return Message.TypeFlag;
        }
        /// <summary>
        /// 打开模板
        /// </summary>
        public virtual void OpenTemplate()
        {
            // Looks up one template row. A null TemplateID is treated as empty, and single quotes
            // in the id are doubled before it goes into the string literal.
            string sql = "select ID,SCTS,SCCT,SCAP,SCDF,OFPRJITEM,OFDEP,CTNUM from BIZ_CDR_PRJMODE where ID='" + (TemplateID ?? "").Replace("'", "''") + "'";
            DataTable table = DACClient.GetDataTable(sql);
            _TemplateMissing = table.Rows.Count == 0;
            // When no row is found, a warning is shown and the method returns, leaving the current
            // sheets, codes and _IsDirty as they were.
            if (table.Rows.Count == 0)
            {
                this.ShowWarningMessage("该表单由于在程序外部被意外删除，不能打开了。");
                return;
            }
            DataRow row = table.Rows[0];
            ProjectCode = row["OFPRJITEM"].ToString();
            DepartmentCode = row["OFDEP"].ToString();
            CTCode = row["CTNUM"].ToString();
            // An empty or unparsable SCDF keeps the default 0; for example, "2" becomes
            // (PublicEnum)2.
            int pEnum = 0;
            try
            {
                if (row["SCDF"].ToString() != "")
                    pEnum = int.Parse(row["SCDF"].ToString());

            }
            catch { }
            PublicEnumType = (PublicEnum) pEnum;

            // Loads every sheet of the template into Cell and replaces SheetNames with the names
            // it returns.
            CellLoaderUtility.OpenTemplate(Cell, TemplateID, out SheetNames, false);
            if (DEBUG.DebugMode)
            {
                DEBUG.Log("准备打开特殊单元格888");
            }
            // Special cells are read per sheet only after all sheets have been loaded.
            for (int i = 0; i < Cell.Cell.Sheets.Count; i++)
            {
                 
                CellLoaderUtility.ReadSpecialCells(Cell.Cell.Sheets[i]);
            }
            if (DEBUG.DebugMode)
            {
                DEBUG.Log("已经打开特殊单元格889");
            }
            // Clearing the flag after loading means changes raised while loading do not count as
            // unsaved edits.
            _IsDirty = false;
            CellLoaderUtility.InitFinished(Cell);
        }
        /// <summary>
        /// 打开模板
        /// </summary>
        /// <param name="TemplateID"></param>
        public virtual void OpenTemplate(string TemplateID)
        {
            // Stores the id first, because the parameterless overload reads it from the property.
            string previousID = this.TemplateID;
            this.TemplateID = TemplateID;
            OpenTemplate();
            if (_TemplateMissing)
            {
                this.TemplateID = previousID;
            }
        }
        /// <summary>
        /// 新建模板
        /// </summary>
        public virtual void NewTemplate()
        {
            // Yes saves and then continues, No discards the changes and continues, and Cancel
            // leaves the current template untouched.
            if (_IsDirty)
            {
                DialogResult Result = this.ShowCancelAskMessage("数据已经变化，是否保存？");

                if (Result == DialogResult.Yes)
                {
                    Save();
                    if (_IsDirty)
                    {
                        return;
                    }
                }
                if (Result == DialogResult.Cancel)
                {
                    return;
                }
            }
            // Gives the blank template an id of its own, so it does not share the previous
            // template's id when saved.
            TemplateID = Guid.NewGuid().ToString();
            // The cell stays hidden while its sheets are cleared and replaced, and it is shown
            // again before InitFinished runs.
            this.Cell.Visible = false;
            Cell.Cell.Sheets.Clear();
            Cell.Cell.Sheets.Add(new SheetView());
            Cell.CellActiveSheet.RowCount = 50;
            Cell.CellActiveSheet.ColumnCount = 20;
            _IsDirty = false;
            Cell.Visible = true;
            CellLoaderUtility.InitFinished(Cell);
        }
        
        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="ProjectCode"></param>
        /// <param name="CTCode"></param>
        /// <param name="DepartmentCode"></param>
        public virtual void NewTemplate(string ProjectCode, string CTCode, string DepartmentCode)
        {
            // These codes are stored once the blank template is built, so a later Save passes
            // them to SaveTemplate. The parameterless NewTemplate does not change them; it gives
            // the blank template a new id, so an id left as it was means the user cancelled or the
            // save failed, and the current template keeps its codes.
            string previousID = TemplateID;
            this.NewTemplate();
            if (TemplateID == previousID)
            {
                return;
            }
            this.ProjectCode = ProjectCode;
            this.CTCode = CTCode;
            this.DepartmentCode = DepartmentCode;

        }
        /// <summary>
        /// 保存对象
        /// </summary>
        public override void Save()
        {
            try
            {
                // Writes the whole workbook with the id, the codes and PublicEnumType. If it
                // throws, a warning shows the message and _IsDirty keeps its earlier value.
                CellLoaderUtility.SaveTemplate(Cell, TemplateID, ProjectCode, CTCode, DepartmentCode, PublicEnumType);

                _IsDirty = false;
            }
            catch (Exception ex)
            {
                Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存不成功，原因是：" + "\n\r" + ex.Message);
            }
        }
        protected virtual void _Cell_DataDirty()
        {
            _IsDirty = true;
        }
      
        
        /// <summary>
        /// 显示
        /// </summary>
        public override void Show()
        {
            base.Show();
            this.Text =  "模板编辑器";
            
        }
 
        /// <summary>
        /// 左边的树双击打开的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void LeftSheetTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only a node whose Tag is a Selection with flag "@PRIVATESHEET" or "@PUBLICSHEET" and
            // a non-empty ID adds a sheet; all other nodes do nothing.
            Selection sel = e.Node.Tag as Selection;
            if (sel == null)
            {
            }
            else
            {
                //如果是表的话
                if (sel == null || (sel.TypeFlag != "@PRIVATESHEET" && sel.TypeFlag != "@PUBLICSHEET") || string.IsNullOrEmpty(sel.ID))
                    return;

                
                {
                    //打开到当前activesheet的sheet中
                    string SheetID = sel.ID;
                    // Appends the chosen sheet definition to the open template; InitFinished runs
                    // again afterwards so the workbook is set up with the new sheet in it.
                    CellLoaderUtility.AddSheetToTemplate(SheetID, this.Cell);
                    //再刷新公式里面的语法
                    CellLoaderUtility.InitFinished(Cell);
                    // Adding a sheet changes the template without saving it, so NewTemplate will
                    // ask before discarding it.
                    _IsDirty = true;
                }
            }
        }
        #endregion
       
    }
}
