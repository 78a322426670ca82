/*
 * Runs a bill-style input window in which a main table and its detail tables are edited as
 * spreadsheet sheets. LoadInputView reads a stored layout by id, accepts only the MAINSUBBILLFM
 * view type, and deserializes its XML into this form's containers. In runtime mode it then shows
 * or hides the main and detail areas depending on whether each container received anything. Each
 * time sheets are set on a container, Sheet_SheetsSetted refreshes MainCell or SubCell.
 * GetSheetAndTableRelations reads those two cells, so it finds nothing until they are set. It then
 * reads each sheet's tags, relabels the toolbars for bills, records an InputFlag per sheet in
 * SheetInputFlag, and fills the sheet-to-table maps that the shared event handlers use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.NavBar;
using FarPoint.Win.Spread;
using SelectionChangedEventHandler = FarPoint.Win.Spread.SelectionChangedEventHandler;
using FarPoint.Win.Spread.CellType;

using Cyroto.Interfaces;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;

using Cyroto.Bases;
using Cyroto.Bases.ClassBases;

using Cyroto.Client;
using Cyroto.Client.BizUI;



using Cyroto.Controls;
using Cyroto.Client.Controls.Tab;



using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;

using Cyroto.Common.ContextCache;
using Cyroto.Common.BizCommon;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 填报窗口
    /// </summary>
    public class NewBillRuntime : NewDataInputRuntime
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 表格设置后刷新主子表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Sheet_SheetsSetted(object sender, SheetSetArgs e)
        {
            // This is set before the empty check, so clearing a container also marks the form as
            // changed.
            Dirty = true;

            // With no sheets (a null argument, a null array or a zero length) the container is
            // emptied and returns early, so MainCell and SubCell keep whatever they held before.
            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                e.Control.Controls.Clear();
                return;
            }
            string deletFlagCode = "SYS_NORM_RPT";

            // The two branches differ only in the boolean passed to ReSetSheets: false in runtime
            // mode, true otherwise.
            if (ISRuntimeMode)
            {
                NormUtility.ReSetSheets(e, false, deletFlagCode);
            }
            else
            {
                NormUtility.ReSetSheets(e, true, deletFlagCode);
            }

            // MainCell is read again from the container first, so the steps after it, including
            // SetMainToolBar which receives it, work on the new sheets rather than on the previous
            // cell.
            if (e.Control == this.MainTableContainer)
            {
                this.MainCell = this.GetMainCell();

                this.SetColumns();

                this.ClearQuickSelect();

                this.SetMainToolBar(this.MainCell, this.MainSheetToolBar);
            }

            // This is a separate check, not an else, so a container that is neither the main nor
            // the detail one gets only the ReSetSheets step.
            if (e.Control == this.SubTableContainer)
            {
                // The detail tab strip is rebuilt from the freshly read SubCell, one tab per
                // detail sheet toolbar, which GetSheetAndTableRelations later walks.
                this.SubCell = this.GetSubCell();

                this.SetSubTabControl(this.SubCell, this.SubToolBarControl);
            }
        }

        /// <summary>
        /// 加载展现视图
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        protected override bool LoadInputView(string id)
        {
            // Asking for the view that is already loaded returns false before anything is cleared,
            // so the current layout and data stay on screen.
            if (id == this.ViewID) return false;

            // Clearing and the ViewID assignment come before the record is checked. An unknown id
            // or a wrong view type therefore still leaves the form empty, with ViewID set to the
            // requested id.
            this.ClearAll();
            // 清空表单不算编辑了视图（录入运行 DataInputRuntime 打开视图后同样清除 Dirty）
            this.Dirty = false;

            this.ViewID = id;

            // Single quotes are doubled to keep the id inside the SQL string literal, and a null
            // id becomes an empty string. For example, the id a'b is sent as 'a''b'.
            DataSet ds = DACClient.GetDataSet("select ID,VIEWTYPE FROM SYS_NORM_INPUTRUN WHERE ID = '" + (id ?? "").Replace("'", "''") + "'");
            // No matching row means no layout, so the method returns false without a message.
            if (ds.Tables[0].Rows.Count == 0) return false;
            string viewType = ds.Tables[0].Rows[0]["VIEWTYPE"].ToString();
            // Only layouts stored with the MAINSUBBILLFM view type open in this window. Any other
            // type shows a warning and returns false.
            if (viewType != "MAINSUBBILLFM")
            {
                MessageBoxs.ShowWarningMessage("视图不符合，不能打开！");
                return false;
            }
            // Any exception from loading, deserializing or arranging the panels is swallowed and
            // reported only as false. Panels changed before the failure stay as they are.
            try
            {
                // Stored layout content is optional. Without binary data in FILECONTENT,
                // deserialization is skipped and the panels below are arranged from whatever the
                // containers already hold.
                bool bHaveFileContent = DataUtility.HaveBinaryFile("SYS_NORM_INPUTRUN", "FILECONTENT", id);
                if (bHaveFileContent)
                {
                    byte[] data = DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", id, "FILECONTENT", 10240);
                    // The stored bytes are decoded as UTF-8 to get the XML text that the
                    // deserializer expects.
                    string xmlStr = System.Text.Encoding.UTF8.GetString(data);

                    // Deserialization builds the sheets into this form's containers and hands the
                    // stored command set back through the _CommandsSet field.
                    NormUtility.DeSerializeMainSubRPTUI(this, xmlStr, out this._CommandsSet);

                    this.SetLayoutInfo();
                }

                // In runtime mode each area is shown only if deserialization put a control into
                // its container. For example, a layout with no detail tables hides the detail area
                // and lets the main container fill the window.
                if (ISRuntimeMode)
                {
                    // An empty main container also hides the top layout panel and records
                    // HaveMainTable as false for later code to test.
                    if (this.MainTableContainer.Controls.Count == 0)
                    {
                        this.MainTableContainer.Visible = false;
                        this.panel_LayoutTop.Visible = false;
                        this.HaveMainTable = false;
                    }
                    else
                    {
                        this.MainTableContainer.Visible = true;
                        this.panel_LayoutTop.Visible = true;
                        this.HaveMainTable = true;
                    }

                    // Docking switches with the detail area: Fill when there are no detail tables,
                    // and Top when the detail tab strip needs the space below.
                    if (this.SubTableContainer.Controls.Count == 0)
                    {
                        this.SubTableContainer.Visible = false;
                        this.SubTabControl.Visible = false;
                        this.MainTableContainer.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        this.SubTableContainer.Visible = true;
                        this.SubTabControl.Visible = true;
                        this.MainTableContainer.Dock = DockStyle.Top;
                    }

                    this.RightToolBoxGoIn();
                }

                // This part runs in both modes: the left panel gets a fixed 200-pixel width, and
                // the left and middle panels are enabled.
                this.panel_LayoutLeft.Width = 200;
                this.panel_LayoutLeft.Enabled = true;
                this.panel_LayoutMiddle.Enabled = true;

                // Both spreadsheet controls start disabled after a load. The null checks cover
                // layouts with no main or no detail cell.
                if (this.MainCell != null && this.MainCell.Cell != null)
                    (this.MainCell.Cell as Control).Enabled = false;
                if (this.SubCell != null && this.SubCell.Cell != null)
                    (this.SubCell.Cell as Control).Enabled = false;

                SetOtherActions();

                ToolTipUtility.CloseTip();
            }
            catch
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// 准备数据，在每个展示类型中自定义表格模式
        /// </summary>
        protected override void GetSheetAndTableRelations()
        {
            // Every main sheet is processed against the single MainSheetToolBar. With several main
            // sheets, that toolbar ends up with the navigator settings of the last sheet that
            // reaches them.
            if (this.MainCell != null && this.MainCell.Cell != null)
            {
                // Within the loop the focus handlers are detached before being attached, so any
                // number of iterations or calls leaves exactly one subscription each.
                for (int i = 0; i < this.MainCell.Cell.Sheets.Count; i++)
                {
                    (this.MainCell.Cell as Control).GotFocus -= new EventHandler(Cell_GotFocus);
                    (this.MainCell.Cell as Control).GotFocus += new EventHandler(Cell_GotFocus);
                    (this.MainCell.Cell as Control).LostFocus -= new EventHandler(Cell_LostFocus);
                    (this.MainCell.Cell as Control).LostFocus += new EventHandler(Cell_LostFocus);

                    // The navigator is reset before any tag is read, so it is cleared and given
                    // the MaxLinePerPage page size even for sheets that are skipped further down.
                    SubToolBar toolbar = this.MainSheetToolBar;
                    //重置导航栏
                    toolbar.Navigater.DataSource = null;
                    toolbar.Navigater.Buttons.PageRecordCount = this.MaxLinePerPage;
                    toolbar.CurrentPage = "";
                    toolbar.CurrentDetailName = "";

                    SheetView sheet = this.MainCell.Cell.Sheets[i];

                    //取得表名
                    string tableName = "";
                    // The table name is a sheet-level tag read at -1,-1. A sheet without it is
                    // skipped completely: it gets no button changes, no InputFlag and no relation
                    // entries.
                    TagerStruct tableTag = Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(sheet, -1, -1, "@TABLENAME");
                    if (string.IsNullOrEmpty(tableTag.Content)) continue;
                    tableName = tableTag.Content;

                    //重置导航栏按钮
                    foreach (object o in toolbar.toolStrip_Tools.Items)
                    {
                        // Each matching button is relabelled by swapping its tag: @ADD becomes
                        // @ADDBILL, @ADDSUB becomes @ADDSUBBILL and @DEL becomes @DELBILL. The old
                        // tags then no longer match, so later passes leave these buttons alone.
                        ToolStripItem t = o as ToolStripItem;
                        if (t is ToolStripButton)
                        {
                            if (t.Tag.ToString() == "@ADD")
                            {
                                ToolStripButton buttonAdd = t as ToolStripButton;
                                buttonAdd.Text = "增加单据记录";
                                buttonAdd.ToolTipText = "增加单据记录";
                                buttonAdd.Tag = "@ADDBILL";
                            }

                            if (t.Tag.ToString() == "@ADDSUB")
                            {
                                ToolStripButton buttonAdd = t as ToolStripButton;
                                buttonAdd.Text = "增加单据子记录";
                                buttonAdd.ToolTipText = "增加单据子记录";
                                buttonAdd.Tag = "@ADDSUBBILL";
                            }

                            if (t.Tag.ToString() == "@DEL")
                            {
                                ToolStripButton buttonAdd = t as ToolStripButton;
                                buttonAdd.Text = "删除单据";
                                buttonAdd.ToolTipText = "删除单据";
                                buttonAdd.Tag = "@DELBILL";
                            }
                        }
                    }

                    //加上@DELSUBBILL
                    ToolStripButton t1 = new ToolStripButton();
                    // The name doubles as the key that RemoveByKey looks up below.
                    t1.Name = "@DELSUBBILL";
                    t1.Tag = "@DELSUBBILL";
                    t1.Image = Cyroto.Client.Resources.IcoResource.del;
                    t1.ImageTransparentColor = System.Drawing.Color.White;
                    t1.ToolTipText = "删除子记录";
                    // Clicks go to CommandItem_Click, and the button carries its command in its
                    // tag.
                    t1.Click += new EventHandler(this.CommandItem_Click);
                    // A new delete-sub button is built on every pass, and removing any earlier one
                    // by its key first keeps exactly one in the strip. Insert at index 5 throws
                    // unless the strip already holds at least five items.
                    toolbar.toolStrip_Tools.Items.RemoveByKey("@DELSUBBILL");
                    toolbar.toolStrip_Tools.Items.Insert(5, t1);

                    //取得视图类型
                    TagerStruct viewTypeTag = cellUtility.GetSheetTagItem(sheet, -1, -1, "@VIEWTYPE");
                    // A sheet without a view type tag is skipped from here on, although its
                    // buttons are already changed. Enum.Parse is case-sensitive and throws on text
                    // that is not a ViewType name, and nothing in this method catches that.
                    if (string.IsNullOrEmpty(viewTypeTag.Content)) continue;
                    string viewTypeStr = viewTypeTag.Content;
                    ViewType viewType = (ViewType)Enum.Parse(typeof(ViewType), viewTypeStr);

                    // GRID sheets page through records a page at a time, so only PrevPage and
                    // NextPage are shown. CELL sheets show Prev and Next instead. Any other value
                    // leaves the buttons as they were.
                    if (viewType == ViewType.GRID) //网格常规填报
                    {
                        toolbar.Navigater.Buttons.Prev.Visible = false;
                        toolbar.Navigater.Buttons.Next.Visible = false;

                        toolbar.Navigater.Buttons.PrevPage.Visible = true;
                        toolbar.Navigater.Buttons.NextPage.Visible = true;
                    }

                    if (viewType == ViewType.CELL) //单据式常规填报
                    {
                        toolbar.Navigater.Buttons.Prev.Visible = true;
                        toolbar.Navigater.Buttons.Next.Visible = true;

                        toolbar.Navigater.Buttons.PrevPage.Visible = false;
                        toolbar.Navigater.Buttons.NextPage.Visible = false;
                    }

                    // The width is recalculated after the visibility changes, because hiding
                    // buttons changes how wide the toolbar needs to be.
                    toolbar.SetToolBarWidth();

                    //取得指标单号
                    TagerStruct normRptIDTag = Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID");
                    // The sheet id is read from cell 0,0, not from the sheet level like the other
                    // tags. A sheet without it gets no InputFlag.
                    if (string.IsNullOrEmpty(normRptIDTag.Content)) continue;
                    string sheetID = normRptIDTag.Content;

                    //取得有无级次
                    TagerStruct levelTag = Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(sheet, -1, -1, "@CANLEVEL");
                    // Any non-empty @CANLEVEL content turns levels on, whatever the text says.
                    bool islevel = false;
                    string levelTagContent = levelTag.Content;
                    if (!string.IsNullOrEmpty(levelTagContent))
                    {
                        islevel = true;
                    }

                    //取得引用信息
                    TagerStruct[] refs = cellUtility.GetSheeTagItems(sheet, "@NORMREF");

                    //判别sheet是否被包含
                    bool isContained = false;
                    // The membership test compares each key with == against a copy of the keys,
                    // one by one.
                    SheetView[] myCells = new SheetView[this.SheetInputFlag.Keys.Count];
                    this.SheetInputFlag.Keys.CopyTo(myCells, 0);
                    for (int ii = 0; ii < myCells.Length; ii++)
                    {
                        if (myCells[ii] == sheet)
                        {
                            isContained = true;
                            break;
                        }
                    }

                    // A new flag starts with GridRowIndex -1. The update branch leaves
                    // GridRowIndex alone, so a row position recorded earlier survives another run.
                    if (!isContained)
                    {
                        InputFlag flag = new InputFlag();
                        flag.Control = this.MainTableContainer;
                        flag.Cell = this.MainCell;
                        flag.Sheet = sheet;
                        flag.InputType = viewType;
                        flag.GridRowIndex = -1;
                        flag.Tool = toolbar;
                        flag.TableName = tableName;
                        flag.SheetID = sheetID;
                        flag.ISLevel = islevel;
                        flag.LevelDisplayColumns = "";
                        flag.REFS = refs;
                        flag.Columns = BillColumns(sheet);
                        this.SheetInputFlag.Add(sheet, flag);
                    }
                    else
                    {
                        InputFlag flag = this.SheetInputFlag[sheet];
                        flag.Control = this.MainTableContainer;
                        flag.Cell = this.MainCell;
                        flag.Sheet = sheet;
                        flag.InputType = viewType;
                        flag.Tool = toolbar;
                        flag.TableName = tableName;
                        flag.SheetID = sheetID;
                        flag.ISLevel = islevel;
                        flag.LevelDisplayColumns = "";
                        flag.REFS = refs;
                        flag.Columns = BillColumns(sheet);
                        this.SheetInputFlag[sheet] = flag;
                    }

                    // A sheet keeps the first table name recorded for it. A later run with a
                    // different @TABLENAME does not overwrite the entry.
                    if (!this.SheetViewTableRelations.ContainsKey(sheet))
                    {
                        this.SheetViewTableRelations.Add(sheet, tableName);
                    }

                    // One table can be backed by several sheets, so each table maps to a list. A
                    // null list is replaced, and a sheet is added only once.
                    if (!this.TableSheetViewRelations.ContainsKey(tableName))
                    {
                        List<SheetView> views = new List<SheetView>();
                        views.Add(sheet);
                        this.TableSheetViewRelations.Add(tableName, views);
                    }
                    else
                    {
                        List<SheetView> views = this.TableSheetViewRelations[tableName];
                        if (views == null)
                        {
                            views = new List<SheetView>();
                        }
                        if (!views.Contains(sheet))
                        {
                            views.Add(sheet);
                            this.TableSheetViewRelations[tableName] = views;
                        }
                    }
                }
            }

            // The detail part tests SubCell and then uses SubCell.Cell directly. Its focus and
            // active-sheet handlers are wired once here, outside the tab loop.
            if (this.SubCell != null)
            {
                (this.SubCell.Cell as Control).GotFocus -= new EventHandler(Cell_GotFocus);
                (this.SubCell.Cell as Control).GotFocus += new EventHandler(Cell_GotFocus);
                (this.SubCell.Cell as Control).LostFocus -= new EventHandler(Cell_LostFocus);
                (this.SubCell.Cell as Control).LostFocus += new EventHandler(Cell_LostFocus);
                this.SubCell.Cell.ActiveSheetChanged -= new EventHandler(Cell_ActiveSheetChanged);
                this.SubCell.Cell.ActiveSheetChanged += new EventHandler(Cell_ActiveSheetChanged);

                // The detail sheets are found through the tab strip rather than the cell. Only
                // tabs whose first control is a SubToolBar are used, and each sheet comes from
                // that toolbar's Tag.
                for (int j = 0; j < this.SubToolBarControl.Items.Count; j++)
                {
                    FATabStripItem tab = this.SubToolBarControl.Items[j];
                    if (tab.Controls.Count == 0 || !(tab.Controls[0] is SubToolBar)) continue;
                    SubToolBar toolbar = tab.Controls[0] as SubToolBar;
                    //重置导航栏
                    toolbar.Navigater.DataSource = null;
                    toolbar.Navigater.Buttons.PageRecordCount = this.MaxLinePerPage;
                    toolbar.CurrentPage = "";
                    toolbar.CurrentDetailName = "";

                    // The navigator reset above has already run for a toolbar whose Tag is not a
                    // SheetView, but such a toolbar gets nothing else.
                    if (!(toolbar.Tag is SheetView)) continue;
                    SheetView sheet = toolbar.Tag as SheetView;

                    //取得表名
                    string tableName = "";
                    TagerStruct tableTag = Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(sheet, -1, -1, "@TABLENAME");
                    if (string.IsNullOrEmpty(tableTag.Content)) continue;
                    tableName = tableTag.Content;

                    //重置导航栏按钮
                    foreach (object o in toolbar.toolStrip_Tools.Items)
                    {
                        ToolStripItem t = o as ToolStripItem;
                        if (t is ToolStripButton)
                        {
                            if (t.Tag.ToString() == "@ADD")
                            {
                                ToolStripButton buttonAdd = t as ToolStripButton;
                                buttonAdd.Text = "增加单据记录";
                                buttonAdd.ToolTipText = "增加单据记录";
                                buttonAdd.Tag = "@ADDBILL";
                            }

                            if (t.Tag.ToString() == "@ADDSUB")
                            {
                                ToolStripButton buttonAdd = t as ToolStripButton;
                                buttonAdd.Text = "增加单据子记录";
                                buttonAdd.ToolTipText = "增加单据子记录";
                                buttonAdd.Tag = "@ADDSUBBILL";
                            }

                            if (t.Tag.ToString() == "@DEL")
                            {
                                ToolStripButton buttonAdd = t as ToolStripButton;
                                buttonAdd.Text = "删除单据";
                                buttonAdd.ToolTipText = "删除单据";
                                buttonAdd.Tag = "@DELBILL";
                            }
                        }
                    }

                    //加上@DELSUBBILL
                    ToolStripButton t1 = new ToolStripButton();
                    t1.Name = "@DELSUBBILL";
                    t1.Tag = "@DELSUBBILL";
                    t1.Image = Cyroto.Client.Resources.IcoResource.del;
                    t1.ImageTransparentColor = System.Drawing.Color.White;
                    t1.ToolTipText = "删除子记录";
                    t1.Click += new EventHandler(this.CommandItem_Click);
                    // This works the same way as for the main toolbar: each detail tab's strip
                    // keeps one delete-sub button, placed at index 5.
                    toolbar.toolStrip_Tools.Items.RemoveByKey("@DELSUBBILL");
                    toolbar.toolStrip_Tools.Items.Insert(5, t1);

                    //取得视图类型
                    TagerStruct viewTypeTag = cellUtility.GetSheetTagItem(sheet, -1, -1, "@VIEWTYPE");
                    if (string.IsNullOrEmpty(viewTypeTag.Content)) continue;
                    string viewTypeStr = viewTypeTag.Content;
                    ViewType viewType = (ViewType)Enum.Parse(typeof(ViewType), viewTypeStr);

                    if (viewType == ViewType.GRID) //网格常规填报
                    {
                        toolbar.Navigater.Buttons.Prev.Visible = false;
                        toolbar.Navigater.Buttons.Next.Visible = false;

                        toolbar.Navigater.Buttons.PrevPage.Visible = true;
                        toolbar.Navigater.Buttons.NextPage.Visible = true;
                    }

                    if (viewType == ViewType.CELL) //单据式常规填报
                    {
                        toolbar.Navigater.Buttons.Prev.Visible = true;
                        toolbar.Navigater.Buttons.Next.Visible = true;

                        toolbar.Navigater.Buttons.PrevPage.Visible = false;
                        toolbar.Navigater.Buttons.NextPage.Visible = false;
                    }

                    toolbar.SetToolBarWidth();

                    //取得指标单号
                    TagerStruct normRptIDTag = Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID");
                    if (string.IsNullOrEmpty(normRptIDTag.Content)) continue;
                    string sheetID = normRptIDTag.Content;

                    //取得有无级次
                    TagerStruct levelTag = Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(sheet, -1, -1, "@CANLEVEL");
                    bool islevel = false;
                    string levelTagContent = levelTag.Content;
                    if (!string.IsNullOrEmpty(levelTagContent))
                    {
                        islevel = true;
                    }

                    //取得引用信息
                    TagerStruct[] refs = cellUtility.GetSheeTagItems(sheet, "@NORMREF");

                    //判别sheet是否被包含
                    bool isContained = false;
                    SheetView[] myCells = new SheetView[this.SheetInputFlag.Keys.Count];
                    this.SheetInputFlag.Keys.CopyTo(myCells, 0);
                    for (int ii = 0; ii < myCells.Length; ii++)
                    {
                        if (myCells[ii] == sheet)
                        {
                            isContained = true;
                            break;
                        }
                    }

                    if (!isContained)
                    {
                        InputFlag flag = new InputFlag();
                        // Flags for detail sheets point at SubTableContainer and SubCell, and each
                        // has its own tab toolbar instead of the shared main one.
                        flag.Control = this.SubTableContainer;
                        flag.Cell = this.SubCell;
                        flag.Sheet = sheet;
                        flag.InputType = viewType;
                        flag.GridRowIndex = -1;
                        flag.Tool = toolbar;
                        flag.TableName = tableName;
                        flag.SheetID = sheetID;
                        flag.ISLevel = islevel;
                        flag.LevelDisplayColumns = "";
                        flag.REFS = refs;
                        flag.Columns = BillColumns(sheet);
                        this.SheetInputFlag.Add(sheet, flag);
                    }
                    else
                    {
                        InputFlag flag = this.SheetInputFlag[sheet];
                        flag.Control = this.SubTableContainer;
                        flag.Cell = this.SubCell;
                        flag.Sheet = sheet;
                        flag.InputType = viewType;
                        flag.Tool = toolbar;
                        flag.TableName = tableName;
                        flag.SheetID = sheetID;
                        flag.ISLevel = islevel;
                        flag.LevelDisplayColumns = "";
                        flag.REFS = refs;
                        flag.Columns = BillColumns(sheet);
                        this.SheetInputFlag[sheet] = flag;
                    }

                    if (!this.SheetViewTableRelations.ContainsKey(sheet))
                    {
                        this.SheetViewTableRelations.Add(sheet, tableName);
                    }

                    if (!this.TableSheetViewRelations.ContainsKey(tableName))
                    {
                        List<SheetView> views = new List<SheetView>();
                        views.Add(sheet);
                        this.TableSheetViewRelations.Add(tableName, views);
                    }
                    else
                    {
                        List<SheetView> views = this.TableSheetViewRelations[tableName];
                        if (views == null)
                        {
                            views = new List<SheetView>();
                        }
                        if (!views.Contains(sheet))
                        {
                            views.Add(sheet);
                            this.TableSheetViewRelations[tableName] = views;
                        }
                    }
                }
            }

            // CellChanged is wired for every key in SheetInputFlag, from both parts. Detaching
            // first keeps one subscription per sheet across repeated calls.
            SheetView[] sheets = new SheetView[this.SheetInputFlag.Count];
            this.SheetInputFlag.Keys.CopyTo(sheets, 0);
            for (int i = 0; i < sheets.Length; i++)
            {
                SheetView sheet = sheets[i];
                sheet.CellChanged -= new SheetViewEventHandler(this.sheet_CellChanged);
                sheet.CellChanged += new SheetViewEventHandler(this.sheet_CellChanged);
            }
            // Selection changes on both cells go to the same Cell_SelectionChanged handler, wired
            // once per cell.
            if (this.MainCell != null)
            {
                this.MainCell.Cell.SelectionChanged -= new SelectionChangedEventHandler(Cell_SelectionChanged);
                this.MainCell.Cell.SelectionChanged += new SelectionChangedEventHandler(Cell_SelectionChanged);
            }
            if (this.SubCell != null)
            {
                this.SubCell.Cell.SelectionChanged -= new SelectionChangedEventHandler(Cell_SelectionChanged);
                this.SubCell.Cell.SelectionChanged += new SelectionChangedEventHandler(Cell_SelectionChanged);
            }

            if (this.MainCell != null)
            {
                // The cell is cast to MyCell to reach its AfterDoubleClick event, which is routed
                // to hereCell_AfterDoubleClick.
                Cyroto.Client.BizUI.MyCell ns = this.MainCell.Cell as Cyroto.Client.BizUI.MyCell;
                ns.AfterDoubleClick -= new Lesson3.ClickedHandler(this.hereCell_AfterDoubleClick);
                ns.AfterDoubleClick += new Lesson3.ClickedHandler(this.hereCell_AfterDoubleClick);
            }
            if (this.SubCell != null)
            {
                Cyroto.Client.BizUI.MyCell ns = this.SubCell.Cell as Cyroto.Client.BizUI.MyCell;
                ns.AfterDoubleClick -= new Lesson3.ClickedHandler(this.hereCell_AfterDoubleClick);
                ns.AfterDoubleClick += new Lesson3.ClickedHandler(this.hereCell_AfterDoubleClick);
            }
        }

        /// <summary>
        /// 单据表单的录入列：单据的表单是报表，其格子上的指标记为“表.列”，按此绑定、新建数据
        /// </summary>
        private static List<INormTager> BillColumns(SheetView sheet)
        {
            List<INormTager> columns = new List<INormTager>();
            foreach (IRPTTager t in NormUtility.GetRPTColTagers(sheet))
            {
                string[] tc = Spliter.SplitString(t.Content, ".");
                NormTager column = new NormTager();
                column.TABLENAME = tc[0];
                column.COLNAME = tc[1];
                column.X = t.X;
                column.Y = t.Y;
                columns.Add(column);
            }
            return columns;
        }

        /// <summary>
        /// 单据按钮：增加单据记录、增加单据子记录、删除单据、删除子记录按添加、添加下级、删除执行
        /// </summary>
        protected override void MainSheetToolBarButtonClick(SubToolBarArgs e)
        {
            if (e.TypeFlag.EndsWith("BILL"))
            {
                e.TypeFlag = e.TypeFlag == "@ADDBILL" ? "@ADD" : e.TypeFlag == "@ADDSUBBILL" ? "@ADDSUB" : "@DEL";
            }
            base.MainSheetToolBarButtonClick(e);
        }

        /// <summary>
        /// This override is left empty, so the base class's back-colour logic does not run for bill
        /// views.
        /// </summary>
        protected override void SetBackColor()
        {
        }

        /// <summary>
        /// This override is also empty, so opening a bill view loads no top data by default.
        /// </summary>
        public override void DefaultOpenTopData()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Window 窗体代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewDataInputDesigner));
            this.PerformLayout();

        }
        #endregion


    }
}
