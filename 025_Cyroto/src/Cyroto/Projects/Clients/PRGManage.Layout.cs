/*
 * Builds the screen's layout and commands: seven tabs for drafting plans, plan details, progress
 * entry, progress review, progress detail, reports and charts, each filled with a grid, a spread
 * or a sheet designer, plus the toolbar, the System menu and the shared context menu.
 * LoadTabControl must run before LoadSubControls, because the latter adds controls to the tab page
 * fields that the former creates. The plan grid's columns come from a layout table:
 * GetPlanMainCols gives a TAG-keyed layout, OpenMainPlanStruct turns it into grid columns, and
 * SetColLength sets each column's width by column permission and makes it read-only. Every command
 * item is told apart only by a Tag string beginning with "@".
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using Cyroto.Auths;
using Cyroto.Auths.Runtime;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.Controls.Tab;
using Cyroto.Client.Resources;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using Cyroto.Interfaces;
using Cyroto.Services;
using InputBase;
using C1.Win.C1FlexGrid;
using Cyroto.Projects.CellUtility;
using IS.VELVETO.WinUI.DataExpress.Grid.Views;
using IS.VELVETO.WinUI.DataExpress.Editors;

#endregion

namespace Cyroto.Projects.Clients
{
    public partial class PRGManage : ControlStandard
    {
        #region 界面信息加载

        /// <summary>
        /// Creates a new SmartTabControl and seven FATabStripItem pages, storing them in fields
        /// that LoadSubControls later fills; calling this twice would replace the fields and add a
        /// second tab strip to Panel_Edit.
        /// </summary>
        protected virtual void LoadTabControl()
        {
            tab = new SmartTabControl();
            this.TabPage_PlanMain = new FATabStripItem();
            this.TabPage_PlanSub = new FATabStripItem();
            this.TabPage_PRGInput = new FATabStripItem();
            this.TabPage_PRGCheck = new FATabStripItem();
            this.TabPage_PRGSub = new FATabStripItem();
            this.TabPage_Report = new FATabStripItem();
            this.TabPage_Chart = new FATabStripItem();
            // 
            // tab
            // 
            tab.Dock = DockStyle.Fill;
            tab.Font = new Font("Tahoma", 8.25F);
            // The array order fixes the left-to-right order of the tabs, which matches the
            // TabIndex values 0 to 6 set below.
            tab.Items.AddRange(new FATabStripItem[] {
                    this.TabPage_PlanMain,
                    this.TabPage_PlanSub,
                    this.TabPage_PRGInput,
                    this.TabPage_PRGCheck,
                    this.TabPage_PRGSub,
                    this.TabPage_Report,
                    this.TabPage_Chart});
            // Location and Size give only a starting box; with DockStyle.Fill the strip is resized
            // to fill Panel_Edit once it is added.
            tab.Location = new Point(0, 0);
            tab.Name = "tab";
            // The plan-drafting page is marked both as the strip's SelectedItem and as Selected,
            // so it is the page shown first.
            tab.SelectedItem = this.TabPage_PlanMain;
            tab.Size = new Size(544, 360);
            tab.TabIndex = 0;
            // 
            // TabPage_PlanMain
            // 
            TabPage_PlanMain.IsDrawn = true;
            this.TabPage_PlanMain.Name = "TabPage_PlanMain";
            this.TabPage_PlanMain.Selected = true;
            this.TabPage_PlanMain.TabIndex = 0;
            // Title is the caption the user sees, while Name is the identifier; the other pages
            // follow the same pattern.
            this.TabPage_PlanMain.Title = "计划编制";
            // 
            // TabPage_PlanSub
            // 
            TabPage_PlanSub.IsDrawn = true;
            this.TabPage_PlanSub.Name = "TabPage_PlanSub";
            this.TabPage_PlanSub.TabIndex = 1;
            this.TabPage_PlanSub.Title = "计划明细";
            // 
            // TabPage_PRGInput
            // 
            TabPage_PRGInput.IsDrawn = true;
            this.TabPage_PRGInput.Name = "TabPage_PRGInput";
            this.TabPage_PRGInput.TabIndex = 2;
            this.TabPage_PRGInput.Title = "进度录入";
            // 
            // TabPage_PRGCheck
            // 
            TabPage_PRGCheck.IsDrawn = true;
            this.TabPage_PRGCheck.Name = "TabPage_PRGCheck";
            this.TabPage_PRGCheck.TabIndex = 3;
            this.TabPage_PRGCheck.Title = "进度审查";
            // 
            // TabPage_PRGSub
            // 
            TabPage_PRGSub.IsDrawn = true;
            this.TabPage_PRGSub.Name = "TabPage_PRGSub";
            this.TabPage_PRGSub.TabIndex = 4;
            this.TabPage_PRGSub.Title = "进度明细";
            // 
            // TabPage_Report
            // 
            TabPage_Report.IsDrawn = true;
            this.TabPage_Report.Name = "TabPage_Report";
            this.TabPage_Report.TabIndex = 5;
            this.TabPage_Report.Title = "统计报表";
            // 
            // TabPage_Chart
            // 
            TabPage_Chart.IsDrawn = true;
            this.TabPage_Chart.Name = "TabPage_Chart";
            this.TabPage_Chart.TabIndex = 6;
            this.TabPage_Chart.Title = "统计图表";

            // The strip goes into Panel_Edit, so Panel_Edit must already exist when this method
            // runs.
            this.Panel_Edit.Controls.Add(tab);
        }

        /// <summary>
        /// Places one view in each tab page, hooks up their events and gives them all one context
        /// menu. Grid_MainPlan and ChartSheetDesigner are created here, but Grid_SubPlan,
        /// Grid_PRGInput, Grid_CheckInput, Grid_PRGDetail and Spread_Report are used as existing
        /// fields, so they must be built before this runs.
        /// </summary>
        protected virtual void LoadSubControls()

        {
            Grid_MainPlan = new GridControl();
            this.Grid_MainPlan.CustomControlAuth = true;
            this.Grid_MainPlan.NotBindEditor = true;
            // Turns off the record navigator embedded in the inner grid control, so the plan grid
            // shows no built-in navigation bar.
            this.Grid_MainPlan.Grid_Control.EmbeddedNavigator.Enabled = false;
            this.TabPage_PlanMain.Controls.Add(Grid_MainPlan);
            Grid_MainPlan.Dock = DockStyle.Fill;

            // The double-click handler is attached to the inner Grid_Control, not to the
            // GridControl wrapper, so it fires only for clicks on the grid area itself.
            this.Grid_MainPlan.Grid_Control.DoubleClick +=
                new EventHandler(Grid_Control_DoubleClick);

            // The column layout is applied only after the grid is created and docked; the returned
            // value is not used.
            OpenMainPlanStruct();

            TabPage_PlanSub.Controls.Add(Grid_SubPlan);
            Grid_SubPlan.Visible = true;
            Grid_SubPlan.Dock = DockStyle.Fill;
            // Grid_SubPlan_ChangeEdit is shared by the plan-detail, entry, review and detail
            // grids, so it must work with any of them as sender.
            Grid_SubPlan.ChangeEdit += new EventHandler(Grid_SubPlan_ChangeEdit);
            Grid_SubPlan.SelChange += new EventHandler(Grid_SubPlan_SelChange);

            TabPage_PRGInput.Controls.Add(Grid_PRGInput);
            Grid_PRGInput.Visible = true;
            Grid_PRGInput.Dock = DockStyle.Fill;
            // Entry and review also share the SelChange handler of the plan-detail grid.
            Grid_PRGInput.ChangeEdit += new EventHandler(Grid_SubPlan_ChangeEdit);
            Grid_PRGInput.SelChange += new EventHandler(Grid_SubPlan_SelChange);

            TabPage_PRGCheck.Controls.Add(Grid_CheckInput);
            Grid_CheckInput.Visible = true;
            Grid_CheckInput.Dock = DockStyle.Fill;
            Grid_CheckInput.ChangeEdit += new EventHandler(Grid_SubPlan_ChangeEdit);
            Grid_CheckInput.SelChange += new EventHandler(Grid_SubPlan_SelChange);

            TabPage_PRGSub.Controls.Add(Grid_PRGDetail);
            Grid_PRGDetail.Visible = true;
            Grid_PRGDetail.Dock = DockStyle.Fill;
            // The detail grid gets the shared ChangeEdit handler but no SelChange handler.
            Grid_PRGDetail.ChangeEdit += new EventHandler(Grid_SubPlan_ChangeEdit);
            // With C1FlexGrid's Free merging, adjacent cells with equal content are shown as one
            // merged cell; only the detail grid uses this.
            Grid_PRGDetail.AllowMerging = AllowMergingEnum.Free;

            TabPage_Report.Controls.Add(Spread_Report);
            Spread_Report.Visible = true;
            Spread_Report.Dock = DockStyle.Fill;

            // The chart page's designer is built here, unlike the report spread, which must
            // already exist.
            ChartSheetDesigner = new SheetDesigner();
            ChartSheetDesigner.Visible = true;
            ChartSheetDesigner.Dock = DockStyle.Fill;
            TabPage_Chart.Controls.Add(ChartSheetDesigner);

            // A single ContextMenuStrip_Main instance is shared by all grids, the report spread
            // and TreeView_List, so any item added to it appears on every one of them;
            // ContextMenuStrip.SourceControl tells which control opened it.
            this.Grid_MainPlan.Grid_Control.ContextMenuStrip = this.ContextMenuStrip_Main;
            this.Grid_SubPlan.ContextMenuStrip = this.ContextMenuStrip_Main;
            this.Grid_PRGInput.ContextMenuStrip = this.ContextMenuStrip_Main;
            this.Grid_CheckInput.ContextMenuStrip = this.ContextMenuStrip_Main;
            this.Grid_PRGDetail.ContextMenuStrip = this.ContextMenuStrip_Main;
            this.Spread_Report.ContextMenuStrip = this.ContextMenuStrip_Main;
            this.TreeView_List.ContextMenuStrip = this.ContextMenuStrip_Main;

            // The report spread and the spread inside the chart designer share one preview
            // handler, so both previews are drawn with anti-aliasing.
            Spread_Report.PrintPreviewShowing += new PrintPreviewShowingEventHandler(Spread_Report_PrintPreviewShowing);
            ChartSheetDesigner.Cell.Cell.PrintPreviewShowing += new PrintPreviewShowingEventHandler(Spread_Report_PrintPreviewShowing);
            
        }

        /// <summary>
        /// Turns on anti-aliasing for the print preview control about to be shown; any exception is
        /// caught and shown in a warning message box instead of escaping the event.
        /// </summary>
        private void Spread_Report_PrintPreviewShowing(object sender, PrintPreviewShowingEventArgs e)
        {
            try
            {
                e.PreviewControl.UseAntiAlias = true;
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region 列定义
        /// <summary>
        /// Gives the plan grid's column layout keyed by TAG in "TABLE.COLUMN" form. Y runs 0 to 14
        /// in the order the entries are added, every column has X 0 and H 20, and W is 100 for
        /// columns meant to be seen and 0 for the rest. Dictionary.Add throws if a TAG is added
        /// twice.
        /// </summary>
        protected virtual Dictionary<string, ColumViewStruct> GetPlanMainCols()
        {
            Dictionary<string, ColumViewStruct> dic = new Dictionary<string, ColumViewStruct>();
            ColumViewStruct cvs;

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.STARTTM";
            cvs.Y = 0;
            cvs.W = 100;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.ENDTM";
            cvs.Y = 1;
            cvs.W = 100;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.DESCRIPTION";
            cvs.Y = 2;
            cvs.W = 100;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.STRENGTHMAN";
            cvs.Y = 3;
            cvs.W = 100;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.VERIFYMAN";
            cvs.Y = 4;
            cvs.W = 100;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.APPROVEMAN";
            cvs.Y = 5;
            cvs.W = 100;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.SANCTIONMAN";
            cvs.Y = 6;
            cvs.W = 100;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.DEMOS";
            cvs.Y = 7;
            cvs.W = 100;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            // From here on, all seven columns (OFPRJ, OFCONT, ID, SCUS, SCTS, SCCT, SCAP) have W
            // 0, so SetColLength gives them zero width without checking permission.
            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.OFPRJ";
            cvs.Y = 8;
            cvs.W = 0;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.OFCONT";
            cvs.Y = 9;
            cvs.W = 0;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.ID";
            cvs.Y = 10;
            cvs.W = 0;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.SCUS";
            cvs.Y = 11;
            cvs.W = 0;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.SCTS";
            cvs.Y = 12;
            cvs.W = 0;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.SCCT";
            cvs.Y = 13;
            cvs.W = 0;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            cvs = new ColumViewStruct();
            cvs.TAG = "BIZ_PRG_PLANMAIN.SCAP";
            cvs.Y = 14;
            cvs.W = 0;
            cvs.X = 0;
            cvs.H = 20;
            dic.Add(cvs.TAG, cvs);

            return dic;
        }

        /// <summary>
        /// For each layout entry, splits TAG on "." into table and column name and only changes
        /// columns the grid really has. A positive W is applied only if the column permission lets
        /// the user see it: for example, STARTTM with W 100 gets width 100 if PermitSee is true and
        /// 0 if it is false. A W of 0, as for ID, is applied directly. Every matched column is then
        /// made read-only.
        /// </summary>
        protected virtual void SetColLength(ColumViewStruct[] cols)
        {
            for (int i = 0; i < cols.Length; i++)
            {
                string tag = cols[i].TAG;

                int width = cols[i].W;
                // Only the first two parts of TAG are read, so TAG must hold at least one dot.
                string[] names = Spliter.SplitString(tag, ".");
                string tablename = names[0];
                string colname = names[1];
                // The column is found by column name alone; the table part is used only for the
                // permission check.
                if (this.Grid_MainPlan.Grid_View.Columns.ColumnByFieldName(colname) != null)
                {
                    if (width > 0)
                    {
                        // Permission is looked up only for columns meant to be seen, since a
                        // zero-width column stays hidden anyway.
                        ColumnAuthType cat = AuthCommonRuntime.GetColumnAuth(tablename, colname);
                        if (!cat.PermitSee)
                        {
                            // MinWidth is lowered to 0 before Width is set, so no minimum width
                            // sits above the width that follows.
                            this.Grid_MainPlan.Grid_View.Columns.ColumnByFieldName(colname).MinWidth = 0;
                            this.Grid_MainPlan.Grid_View.Columns.ColumnByFieldName(colname).Width = 0;
                        }
                        else
                        {
                            this.Grid_MainPlan.Grid_View.Columns.ColumnByFieldName(colname).MinWidth = 0;
                            this.Grid_MainPlan.Grid_View.Columns.ColumnByFieldName(colname).Width = width;
                        }

                    }
                    else
                    {
                        this.Grid_MainPlan.Grid_View.Columns.ColumnByFieldName(colname).MinWidth = 0;
                        this.Grid_MainPlan.Grid_View.Columns.ColumnByFieldName(colname).Width = width;
                    }
                    // Read-only is set for every matched column, hidden or not and whatever its
                    // permission, so the plan grid cannot be edited here.
                    this.Grid_MainPlan.SetColReadOnly(this.Grid_MainPlan.Grid_View.Columns.ColumnByFieldName(colname));
                }
            }

        }

        /// <summary>
        /// Copies the layout values into an array, lets the grid build its columns from it with
        /// DeSerialize, and only then calls SetColLength, which finds columns by field name and so
        /// needs them to exist. It always returns null.
        /// </summary>
        protected virtual DataSet OpenMainPlanStruct()
        {
            Dictionary<string, ColumViewStruct> cvss = GetPlanMainCols();
            ColumViewStruct[] cvs = new ColumViewStruct[cvss.Count];
            cvss.Values.CopyTo(cvs, 0);
            Grid_MainPlan.DeSerialize(cvs);

            SetColLength(cvs);

            return null;
        }
        #endregion

        #region 菜单和工具栏操作
        /// <summary>
        /// Builds the toolbar: plan add/delete, save, save all, approve all, refresh, the report
        /// list, the print buttons, print setup and Excel export. Each button is told apart by its
        /// "@" Tag string, and the Chinese Text is caption and tooltip only.
        /// </summary>
        protected override void LoadTool()
        {
            ToolStripButton item = new ToolStripButton();
            item.Text = "添加计划";
            item.ToolTipText = "添加计划";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.man;
            // Add-plan and delete start disabled; nothing here turns them on, so something else
            // must enable them before they can be used.
            item.Tag = "@ADDPLN";
            item.Enabled = false;
            this.ToolStrip_Main.Items.Add(item);

            item = new ToolStripButton();
            item.Text = "删除计划";
            item.ToolTipText = "删除计划";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.del;
            item.Tag = "@DEL";
            item.Enabled = false;
            this.ToolStrip_Main.Items.Add(item);

            item = new ToolStripButton();
            item.Text = "保存";
            item.ToolTipText = "保存";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.save;
            item.Tag = "@SAVE";
            this.ToolStrip_Main.Items.Add(item);

            item = new ToolStripButton();
            item.Text = "保存所有";
            item.ToolTipText = "保存所有";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.SaveAs;
            item.Tag = "@SAVEALL";
            this.ToolStrip_Main.Items.Add(item);

            item = new ToolStripButton();
            item.Text = "全部审核通过";
            item.ToolTipText = "全部审核通过";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.Safe;
            item.Tag = "@ALLGOOD";
            this.ToolStrip_Main.Items.Add(item);

            // Separators only group the buttons visually and carry no Tag.
            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());

            item = new ToolStripButton();
            item.Text = "刷新";
            item.ToolTipText = "刷新";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.refresh;
            item.Tag = "@REFRESH";
            this.ToolStrip_Main.Items.Add(item);

            ToolStripLabel labelReport = new ToolStripLabel();
            labelReport.Text = "报表列表";
            this.ToolStrip_Main.Items.Add(labelReport);

            // ComboBoxReport is kept in a field so its choice can be read later. Each Selection
            // pairs a caption with a report code RPT-001 to RPT-003, and no item is selected at
            // the start.
            ComboBoxReport = new ToolNoWheelComboBox();
            Selection sel = new Selection();
            sel.Text = "合同汇总表";
            sel.Value = "RPT-001";
            ComboBoxReport.Items.Add(sel);
            sel = new Selection();
            sel.Text = "指标汇总表";
            sel.Value = "RPT-002";
            ComboBoxReport.Items.Add(sel);
            sel = new Selection();
            sel.Text = "指标明细统计表";
            sel.Value = "RPT-003";
            ComboBoxReport.Items.Add(sel);
            this.ToolStrip_Main.Items.Add(ComboBoxReport);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());


            // Preview, current-page print and all-pages print form one group, kept apart from
            // print setup and export by a separator.
            item = new ToolStripButton();
            item.Text = "打印预览";
            item.ToolTipText = "打印预览";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.GoodSelect;
            item.Tag = "@PRINTPREVIEW";
            this.ToolStrip_Main.Items.Add(item);

            item = new ToolStripButton();
            item.Text = "打印当前页";
            item.ToolTipText = "打印当前页";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.Print;
            item.Tag = "@PRINT";
            this.ToolStrip_Main.Items.Add(item);

            item = new ToolStripButton();
            item.Text = "打印所有页";
            item.ToolTipText = "打印所有页";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.Print;
            item.Tag = "@PRINTALL";
            this.ToolStrip_Main.Items.Add(item);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());


            item = new ToolStripButton();
            item.Text = "打印设置";
            item.ToolTipText = "打印设置";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            item.Image = IcoResource.Print;
            item.Tag = "@PRINTSET";
            this.ToolStrip_Main.Items.Add(item);

            item = new ToolStripButton();
            item.Text = "导出到EXCEL";
            item.ToolTipText = "导出到EXCEL";
            item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            // Export to Excel reuses the Print icon, so only its text and Tag set it apart from
            // the print buttons.
            item.Image = IcoResource.Print;
            item.Tag = "@OUTEXCEL";
            this.ToolStrip_Main.Items.Add(item);

        }

        /// <summary>
        /// Calls CopyToolItemToMenu first, then adds a "System" menu opened with Alt+S. It holds
        /// full backup and restore, a permission-data submenu (export, import, upload, download)
        /// and a business-data submenu (full export and import, full upload and download,
        /// incremental upload and download).
        /// </summary>
        protected override void LoadMenu()
        {
            this.CopyToolItemToMenu();

            ToolStripMenuItem miSys = new ToolStripMenuItem();
            miSys.Text = "系统";
            miSys.ShortcutKeys = Keys.S | Keys.Alt;
            this.MenuStrip_Main.Items.Add(miSys);

            ToolStripMenuItem subItem = new ToolStripMenuItem();
            subItem.Text = "系统全部备份";
            subItem.Image = IcoResource.SaveOut;
            subItem.Tag = "@BACKUP";
            miSys.DropDownItems.Add(subItem);

            subItem = new ToolStripMenuItem();
            subItem.Text = "系统全部恢复";
            subItem.Image = IcoResource.Classes;
            subItem.Tag = "@RESTORE";
            miSys.DropDownItems.Add(subItem);

            miSys.DropDownItems.Add(new ToolStripSeparator());
            // This parent item has no Tag and only opens its submenu, as does the business-data
            // parent further down.
            ToolStripMenuItem subBaseData = new ToolStripMenuItem();
            subBaseData.Text = "权限上传下载";
            miSys.DropDownItems.Add(subBaseData);

            subItem = new ToolStripMenuItem();
            subItem.Text = "权限数据导出";
            subItem.Image = IcoResource.SaveOut;
            // Outgoing actions in these submenus use the SaveOut icon and incoming ones the
            // Classes icon, with a separator between the file pair and the server pair.
            subItem.Tag = "@BASEDATAOUT";
            subBaseData.DropDownItems.Add(subItem);

            subItem = new ToolStripMenuItem();
            subItem.Text = "权限数据导入";
            subItem.Image = IcoResource.Classes;
            subItem.Tag = "@BASEDATAIN";
            subBaseData.DropDownItems.Add(subItem);

            subBaseData.DropDownItems.Add(new ToolStripSeparator());

            subItem = new ToolStripMenuItem();
            subItem.Text = "权限数据上传";
            subItem.Image = IcoResource.SaveOut;
            subItem.Tag = "@BASEDATAUP";
            subBaseData.DropDownItems.Add(subItem);

            subItem = new ToolStripMenuItem();
            subItem.Text = "权限数据下载";
            subItem.Image = IcoResource.Classes;
            subItem.Tag = "@BASEDATADOWN";
            subBaseData.DropDownItems.Add(subItem);


            miSys.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem subData = new ToolStripMenuItem();
            subData.Text = "业务数据上传下载";
            miSys.DropDownItems.Add(subData);

            subItem = new ToolStripMenuItem();
            subItem.Text = "业务数据全部导出";
            subItem.Image = IcoResource.SaveOut;
            subItem.Tag = "@DATAOUT";
            subData.DropDownItems.Add(subItem);

            subItem = new ToolStripMenuItem();
            subItem.Text = "业务数据全部导入";
            subItem.Image = IcoResource.Classes;
            subItem.Tag = "@DATAIN";
            subData.DropDownItems.Add(subItem);

            subData.DropDownItems.Add(new ToolStripSeparator());

            subItem = new ToolStripMenuItem();
            subItem.Text = "业务数据全部上传";
            subItem.Image = IcoResource.SaveOut;
            subItem.Tag = "@DATAUPALL";
            subData.DropDownItems.Add(subItem);

            subItem = new ToolStripMenuItem();
            subItem.Text = "业务数据全部下载";
            subItem.Image = IcoResource.Classes;
            subItem.Tag = "@DATADOWNALL";
            subData.DropDownItems.Add(subItem);

            subData.DropDownItems.Add(new ToolStripSeparator());

            subItem = new ToolStripMenuItem();
            // Incremental upload and download have their own Tags, @DATAUP and @DATADOWN, apart
            // from the full transfers @DATAUPALL and @DATADOWNALL.
            subItem.Text = "业务数据增量上传";
            subItem.Image = IcoResource.SaveOut;
            subItem.Tag = "@DATAUP";
            subData.DropDownItems.Add(subItem);

            subItem = new ToolStripMenuItem();
            subItem.Text = "业务数据增量下载";
            subItem.Image = IcoResource.Classes;
            subItem.Tag = "@DATADOWN";
            subData.DropDownItems.Add(subItem);


        }

        protected override void LoadContextMenu()
        {
            this.CopyToolItemToContextMenu();

            this.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = "上传";
            item.Tag = "@LSTUP";
            item.Image = IcoResource.server;
            this.ContextMenuStrip_Main.Items.Add(item);

            item = new ToolStripMenuItem();
            item.Text = "下载";
            item.Tag = "@LSTDOWN";
            item.Image = IcoResource.SaveOut;
            this.ContextMenuStrip_Main.Items.Add(item);

        }
        #endregion
    }
}
