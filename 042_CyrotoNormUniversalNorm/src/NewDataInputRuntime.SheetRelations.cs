/*
 * Links the sheets of a data-entry form to their toolbars, data tables and event handlers, and
 * handles the actions that depend on those links. GetSheetAndTableRelations visits the main cell's
 * sheets and then the sheets bound to the detail toolbars. For each one it resets the toolbar and
 * builds either a custom-command menu or an Excel export button from the COMMANDS table. It also
 * sets the navigation buttons by view type and records an InputFlag, a sheet-to-table entry and a
 * table-to-sheets entry in shared dictionaries. Later code reads those dictionaries:
 * GetRelationTree uses TableSheetViewRelations, and the double-click handler uses SheetInputFlag,
 * so GetSheetAndTableRelations has to run first. Adding or removing a detail column saves the
 * serialized form layout again, and New and NewSub run NewData between LockSave and UnLockSave.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Cyroto.Client.Controls.Tab;

using Cyroto.Common.Encoder;
using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Client.BizUI;
using Cyroto.Interfaces;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class NewDataInputRuntime : NewDataInputDesigner
    {
        #region 数据加载和主子表单关联处理
        /// <summary>
        /// 加载表样上与数据相关的一些内容和信息
        /// </summary>
        protected virtual void GetSheetAndTableRelations()
        {
            #region 第一步：清空工具栏信息
            #region 主表单
            // Does the main cell first and then the detail cell, then wires handlers on every
            // cached sheet. A sheet that lacks @TABLENAME, @VIEWTYPE or @SheetID is dropped
            // partway: steps already done, such as the toolbar reset and menu setup, stay, but the
            // sheet is not cached or mapped. The dictionaries only grow, so calling this again
            // updates or keeps existing entries and never removes sheets.
            if (this.MainCell != null && this.MainCell.Cell != null)
            {
                // Every main sheet shares the single MainSheetToolBar, so each sheet processed
                // overwrites that toolbar's menu and navigation state, and the last sheet that
                // reaches those steps decides what the toolbar shows.
                for (int i = 0; i < this.MainCell.Cell.Sheets.Count; i++)
                {
                    #region 重新加入主表单焦点事件
                    // Removing before adding keeps exactly one subscription, even though this runs
                    // once per sheet and the method can be called again.
                    this.MainCell.Cell.GotFocus -= Cell_GotFocus;
                    this.MainCell.Cell.GotFocus += Cell_GotFocus;

                    this.MainCell.Cell.LostFocus -= Cell_LostFocus;
                    this.MainCell.Cell.LostFocus += Cell_LostFocus;
                    #endregion

                    #region 工具栏信息清空
                    // Clears the paging source and the current page and detail names, and restores
                    // the page size, before the sheet's tags are read. Skipped sheets therefore
                    // still leave the toolbar reset.
                    SubToolBar toolBar = this.MainSheetToolBar;
                    toolBar.Navigater.DataSource = null;
                    toolBar.Navigater.Buttons.PageRecordCount = MaxLinePerPage;
                    toolBar.CurrentPage = "";
                    toolBar.CurrentDetailName = "";
                    #endregion 

                    #region 单元格格式处理  组合中还有单元格格式
                    SheetView sheet = this.MainCell.Cell.Sheets[i];
                    NormUtility.LoadCellType(sheet, NormButtonClicking, NormButtonClicked);//单元格的特殊处理如后台选择框等
                    #endregion

                    #region 用户命令处理

                    #region 数据表名 用于处理用户自定义命令和导出数据为EXCEL
                    //数据表名
                    string tableName = "";
                    // The table name is a sheet-level tag read at row and column -1. Without it
                    // the sheet gets no menu, no navigation setup, no cache entry and no table
                    // mapping.
                    TagerStruct tblNameItem = cellUtility.GetSheetTagItem(sheet, -1, -1, "@TABLENAME");
                    if (string.IsNullOrEmpty(tblNameItem.Content))
                    {
                        continue;
                    }
                    else
                    {
                        tableName = tblNameItem.Content;
                    }
                    #endregion

                    #region  查找命令表中是否有表名为DataTables里当前表名的命令，显示或隐藏命令

                    // Picks only rows of the COMMANDS table whose TABLENAME equals this sheet's
                    // table and whose COMMTYPE is CUSTOM. Any match switches the toolbar to a
                    // drop-down menu, and no match switches it to the export button.
                    DataRow[] rows = CommandsSet.Tables["COMMANDS"].Select("TABLENAME = '" + tableName + "' AND COMMTYPE = 'CUSTOM'");
                    if (rows.Length > 0)
                    {
                        #region 创建下拉菜单
                        // The old items are cleared first, so commands from an earlier call or an
                        // earlier sheet do not pile up.
                        toolBar.UserCommand.DropDownItems.Clear();
                        for (int j = 0; j < rows.Length; j++)
                        {
                            string id = rows[j]["ID"].ToString();
                            string text = rows[j]["COMMNAME"].ToString();
                            string type_name = rows[j]["COMMTYPE"].ToString();
                            string commLevel = rows[j]["COMMLEVEL"].ToString();
                            string demos = rows[j]["DEMOS"].ToString();
                            string tablename = rows[j]["TABLENAME"].ToString();
                            string precon = rows[j]["PRECON"].ToString();
                            string endcon = rows[j]["ENDCON"].ToString();

                            Selection select = new Selection();
                            select.ID = id;
                            select.Text = text;
                            select.TypeFlag = "@COMMAND";
                            select.Flag = type_name;
                            select.Offset = 0;
                            select.Code = tablename;
                            select.Value3 = precon;
                            select.Value4 = endcon;
                            // Offset is set to 0 beforehand, so a COMMLEVEL that is not a number
                            // leaves it at 0. For example, "2" gives 2, and "" or "x" stays 0.
                            try { select.Offset = int.Parse(commLevel); }
                            catch { }
                            select.ToolTip = demos;
                            // The Selection keeps the sheet it was built for, next to the
                            // command's ID, text, table and PRECON and ENDCON values, and rides on
                            // the menu item's Tag.
                            select.Tag = sheet;

                            ToolStripMenuItem item = new ToolStripMenuItem(text);
                            item.Tag = select;
                            item.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_DataConnector;
                            item.ImageTransparentColor = Color.White;
                            item.ToolTipText = demos;
                            item.Click += new EventHandler(CommandItem_Click);

                            toolBar.UserCommand.DropDownItems.Add(item);
                        }
                        // A null Tag marks the menu mode, as opposed to the "@EXPORT" Tag set in
                        // the other branch. Code that handles the UserCommand button can tell the
                        // two modes apart by this value.
                        toolBar.UserCommand.Tag = null;

                        toolBar.UserCommand.Visible = true;
                        toolBar.UserCommand.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_PBEvent;
                        toolBar.UserCommand.ImageTransparentColor = Color.Black;
                        toolBar.UserCommand.ToolTipText = "点击此处下拉菜单，执行用户命令";
                        #endregion
                    }
                    else
                    {
                        #region 显示导出按键
                        toolBar.UserCommand.DropDownItems.Clear();
                        // Export mode: no menu items, and the "@EXPORT" Tag plus the save-out icon
                        // stand in their place.
                        toolBar.UserCommand.Tag = "@EXPORT";
                        toolBar.UserCommand.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
                        toolBar.UserCommand.ImageTransparentColor = Color.White;
                        toolBar.UserCommand.ToolTipText = "点击此处按钮将当前数据导出到EXCEL";
                        #endregion
                    }
                    #endregion
                    #endregion

                    #region 显示格式 数据显示方式 不能直接使用toolbar中的变量，因为在处理子表的时候该变量读取的结果还是主表的数据
                    //显示方式 GRID | CELL
                    TagerStruct viewTypeItem = cellUtility.GetSheetTagItem(sheet, -1, -1, "@VIEWTYPE");
                    // A sheet with no view type stops here, after its command menu is set up.
                    if (string.IsNullOrEmpty(viewTypeItem.Content))
                    {
                        continue;
                    }
                    string viewType = viewTypeItem.Content;
                    // Enum.Parse throws on a value that is not a ViewType name. That exception
                    // leaves this method and stops the rest of the loop and all later steps.
                    ViewType type = (ViewType)Enum.Parse(typeof(ViewType), viewType);
                    // GRID shows the page buttons and hides the record buttons, and CELL does the
                    // reverse. Any other ViewType value leaves visibility as it was from before.
                    if (type == ViewType.GRID)
                    {//GRID显示方式下不能切换数据
                        toolBar.Navigater.Buttons.Prev.Visible = false;
                        toolBar.Navigater.Buttons.Next.Visible = false;
                        toolBar.Navigater.Buttons.PrevPage.Visible = true;
                        toolBar.Navigater.Buttons.NextPage.Visible = true;
                    }
                    if (type == ViewType.CELL)
                    {
                        toolBar.Navigater.Buttons.Prev.Visible = true;
                        toolBar.Navigater.Buttons.Next.Visible = true;
                        toolBar.Navigater.Buttons.PrevPage.Visible = false;
                        toolBar.Navigater.Buttons.NextPage.Visible = false;
                    }
                    toolBar.SetToolBarWidth();

                    #endregion

                    #region 表格标识 表格标识无数据，则退出当前工作表的操作
                    // Unlike the sheet-level tags read at -1,-1, the sheet ID is read from the tag
                    // of cell 0,0. An empty ID means the sheet is neither cached nor mapped to its
                    // table.
                    TagerStruct tagItemSheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID");
                    if (string.IsNullOrEmpty(tagItemSheetID.Content))
                    {
                        continue;
                    }
                    string SheetID = tagItemSheetID.Content;
                    #endregion

                    #region 处理权限控制
                    //处理权限控制
                    TagerStruct tagitemLevel = cellUtility.GetSheetTagItem(sheet, -1, -1, "@CANLEVEL");
                    // Only whether @CANLEVEL has any content is kept; the content itself is not
                    // stored.
                    bool ISLevel = false;
                    string level = tagitemLevel.Content;
                    if (!string.IsNullOrEmpty(level))
                    {
                        ISLevel = true;
                    }
                    #endregion

                    #region 放入单元格引用信息
                    // Every @NORMREF tag on the sheet is collected and later stored on the
                    // InputFlag.
                    TagerStruct[] REFS = cellUtility.GetSheeTagItems(sheet, "@NORMREF");
                    #endregion

                    #region 放入SheetInputFlag缓存，以便在不同地方使用
                    // Finds out by reference equality whether the sheet is already a key in
                    // SheetInputFlag, which picks between creating an entry and refreshing one.
                    bool exist = false;
                    SheetView[] sheets = new SheetView[SheetInputFlag.Keys.Count];
                    SheetInputFlag.Keys.CopyTo(sheets, 0);
                    for (int j = 0; j < sheets.Length; j++)
                    {
                        if (sheets[j] == sheet)
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        // A new entry starts with GridRowIndex -1 and an empty
                        // LevelDisplayColumns. Columns are computed from the sheet at this moment.
                        InputFlag flag = new InputFlag();
                        flag.Control = MainTableContainer;
                        flag.Cell = MainCell;
                        flag.Sheet = sheet;
                        flag.InputType = type;
                        flag.GridRowIndex = -1;

                        flag.Tool = toolBar;
                        flag.TableName = tableName;
                        flag.SheetID = SheetID;
                        flag.ISLevel = ISLevel;
                        flag.LevelDisplayColumns = "";
                        flag.Columns = NormUtility.GetNormColumns(sheet);
                        flag.REFS = REFS;
                        SheetInputFlag.Add(sheet, flag);
                    }
                    else
                    {
                        // The refresh path sets every field except GridRowIndex, so an existing
                        // entry keeps the row index it already had.
                        InputFlag flag = SheetInputFlag[sheet];

                        flag.Control = MainTableContainer;
                        flag.Cell = MainCell;
                        flag.Sheet = sheet;
                        flag.InputType = type;
                        SheetInputFlag[sheet] = flag;

                        flag.Tool = toolBar;
                        flag.TableName = tableName;
                        flag.SheetID = SheetID;
                        flag.ISLevel = ISLevel;
                        flag.LevelDisplayColumns = "";
                        flag.Columns = NormUtility.GetNormColumns(sheet);
                        flag.REFS = REFS;
                    }
                    #endregion

                    #region 将表名加入全局变量
                    // The sheet-to-table entry is only added once, so if a sheet's @TABLENAME
                    // later changes, the first recorded name stays.
                    if (!SheetViewTableRelations.ContainsKey(sheet))
                    {
                        SheetViewTableRelations.Add(sheet, tableName);
                    }
                    //表单集合
                    if (!TableSheetViewRelations.ContainsKey(tableName))
                    {
                        List<SheetView> tblSheets = new List<SheetView>();
                        tblSheets.Add(sheet);
                        TableSheetViewRelations.Add(tableName, tblSheets);
                    }
                    else
                    {
                        List<SheetView> tblSheets = TableSheetViewRelations[tableName];
                        if (tblSheets == null)
                        {
                            tblSheets = new List<SheetView>();
                        }
                        if (!tblSheets.Contains(sheet))
                        {
                            tblSheets.Add(sheet);
                            TableSheetViewRelations[tableName] = tblSheets;
                        }
                    }
                    #endregion
                }
            }
            #endregion 
            #region 细表表单
            // Detail sheets are not read from SubCell's sheet collection. They are found through
            // the detail tab strip: each tab whose first control is a SubToolBar holding a
            // SheetView in its Tag gives one sheet, paired with that toolbar.
            if (this.SubCell != null)
            {
                #region 重新加入细表表单焦点事件
                this.SubCell.Cell.GotFocus -= Cell_GotFocus;
                this.SubCell.Cell.GotFocus += Cell_GotFocus;

                this.SubCell.Cell.LostFocus -= Cell_LostFocus;
                this.SubCell.Cell.LostFocus += Cell_LostFocus;

                // Only the detail cell gets ActiveSheetChanged; the handler is re-attached the
                // same remove-then-add way so it stays single.
                this.SubCell.Cell.ActiveSheetChanged -= Cell_ActiveSheetChanged;
                this.SubCell.Cell.ActiveSheetChanged += Cell_ActiveSheetChanged;
                #endregion

                #region 清空按键信息

                // Each tab has its own toolbar, so unlike the main section, menu and navigation
                // settings here are per sheet.
                for (int i = 0; i < this.SubToolBarControl.Items.Count; i++)
                {
                    FATabStripItem item = this.SubToolBarControl.Items[i];
                    if (item.Controls.Count == 0)
                    {
                        continue;
                    }
                    if (!(item.Controls[0] is SubToolBar))
                    {
                        continue;
                    }
                    #region 工具栏信息清空
                    SubToolBar toolBar = item.Controls[0] as SubToolBar;
                    toolBar.Navigater.DataSource = null;
                    toolBar.Navigater.Buttons.PageRecordCount = MaxLinePerPage;
                    toolBar.CurrentPage = "";
                    toolBar.CurrentDetailName = "";
                    #endregion 

                    #region 单元格格式处理  组合中还有单元格格式
                    // A toolbar whose Tag is not a SheetView is reset above but otherwise skipped.
                    if (!(toolBar.Tag is SheetView))
                    {
                        continue;
                    }
                    SheetView sheet = toolBar.Tag as SheetView;
                    NormUtility.LoadCellType(sheet, NormButtonClicking, NormButtonClicked);//单元格的特殊处理如后台选择框等
                    #endregion

                    #region 用户命令处理

                    #region 数据表名 用于处理用户自定义命令和导出数据为EXCEL
                    //数据表名
                    string tableName = "";
                    TagerStruct tblNameItem = cellUtility.GetSheetTagItem(sheet, -1, -1, "@TABLENAME");
                    if (string.IsNullOrEmpty(tblNameItem.Content))
                    {
                        continue;
                    }
                    else
                    {
                        tableName = tblNameItem.Content;
                    }
                    #endregion

                    #region  查找命令表中是否有表名为DataTables里当前表名的命令，显示或隐藏命令

                    // Same command lookup as for the main sheets, scoped to the detail sheet's
                    // table, with the menu built on this tab's toolbar.
                    DataRow[] rows = CommandsSet.Tables["COMMANDS"].Select("TABLENAME = '" + tableName + "' AND COMMTYPE = 'CUSTOM'");
                    if (rows.Length > 0)
                    {
                        #region 创建下拉菜单
                        toolBar.UserCommand.DropDownItems.Clear();
                        for (int j = 0; j < rows.Length; j++)
                        {
                            string id = rows[j]["ID"].ToString();
                            string text = rows[j]["COMMNAME"].ToString();
                            string type_name = rows[j]["COMMTYPE"].ToString();
                            string commLevel = rows[j]["COMMLEVEL"].ToString();
                            string demos = rows[j]["DEMOS"].ToString();
                            string tablename = rows[j]["TABLENAME"].ToString();
                            string precon = rows[j]["PRECON"].ToString();
                            string endcon = rows[j]["ENDCON"].ToString();

                            Selection select = new Selection();
                            select.ID = id;
                            select.Text = text;
                            select.TypeFlag = "@COMMAND";
                            select.Flag = type_name;
                            select.Offset = 0;
                            select.Code = tablename;
                            select.Value3 = precon;
                            select.Value4 = endcon;
                            try { select.Offset = int.Parse(commLevel); }
                            catch { }
                            select.ToolTip = demos;
                            select.Tag = sheet;

                            ToolStripMenuItem toolItem = new ToolStripMenuItem(text);
                            toolItem.Tag = select;
                            toolItem.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_DataConnector;
                            toolItem.ImageTransparentColor = Color.White;
                            toolItem.ToolTipText = demos;
                            toolItem.Click += new EventHandler(CommandItem_Click);

                            toolBar.UserCommand.DropDownItems.Add(toolItem);
                        }
                        toolBar.UserCommand.Tag = null;

                        toolBar.UserCommand.Visible = true;
                        toolBar.UserCommand.Image = Cyroto.Client.Resources.IcoResource.System_Windows_Forms_PBEvent;
                        toolBar.UserCommand.ImageTransparentColor = Color.Black;
                        toolBar.UserCommand.ToolTipText = "点击此处下拉菜单，执行用户命令";
                        #endregion
                    }
                    else
                    {
                        #region 显示导出按键
                        toolBar.UserCommand.DropDownItems.Clear();
                        toolBar.UserCommand.Tag = "@EXPORT";
                        toolBar.UserCommand.Image = Cyroto.Client.Resources.IcoResource.SaveOut;
                        toolBar.UserCommand.ImageTransparentColor = Color.White;
                        toolBar.UserCommand.ToolTipText = "点击此处按钮将当前数据导出到EXCEL";
                        #endregion
                    }
                    #endregion
                    #endregion

                    #region 显示格式 数据显示方式 不能直接使用toolbar中的变量，因为在处理子表的时候该变量读取的结果还是主表的数据
                    //显示方式 GRID | CELL
                    TagerStruct viewTypeItem = cellUtility.GetSheetTagItem(sheet, -1, -1, "@VIEWTYPE");
                    if (string.IsNullOrEmpty(viewTypeItem.Content))
                    {
                        continue;
                    }
                    string viewType = viewTypeItem.Content;
                    // Same parse as for the main sheets: an unknown view-type name throws and ends
                    // the whole method.
                    ViewType type = (ViewType)Enum.Parse(typeof(ViewType), viewType);
                    if (type == ViewType.GRID)
                    {//GRID显示方式下不能切换数据
                        toolBar.Navigater.Buttons.Prev.Visible = false;
                        toolBar.Navigater.Buttons.Next.Visible = false;
                        toolBar.Navigater.Buttons.PrevPage.Visible = true;
                        toolBar.Navigater.Buttons.NextPage.Visible = true;
                    }
                    if (type == ViewType.CELL)
                    {
                        toolBar.Navigater.Buttons.Prev.Visible = true;
                        toolBar.Navigater.Buttons.Next.Visible = true;
                        toolBar.Navigater.Buttons.PrevPage.Visible = false;
                        toolBar.Navigater.Buttons.NextPage.Visible = false;
                    }
                    toolBar.SetToolBarWidth();

                    #endregion

                    #region 表格标识 表格标识无数据，则退出当前工作表的操作
                    TagerStruct tagItemSheetID = cellUtility.GetSheetTagItem(sheet, 0, 0, "@SheetID");
                    if (string.IsNullOrEmpty(tagItemSheetID.Content))
                    {
                        continue;
                    }
                    string SheetID = tagItemSheetID.Content;
                    #endregion

                    #region 处理权限控制
                    //处理权限控制
                    TagerStruct tagitemLevel = cellUtility.GetSheetTagItem(sheet, -1, -1, "@CANLEVEL");
                    bool ISLevel = false;
                    string level = tagitemLevel.Content;
                    if (!string.IsNullOrEmpty(level))
                    {
                        ISLevel = true;
                    }
                    #endregion

                    #region 放入单元格引用信息
                    TagerStruct[] REFS = cellUtility.GetSheeTagItems(sheet, "@NORMREF");
                    #endregion

                    #region 放入SheetInputFlag缓存，以便在不同地方使用
                    bool exist = false;
                    SheetView[] sheets = new SheetView[SheetInputFlag.Keys.Count];
                    SheetInputFlag.Keys.CopyTo(sheets, 0);
                    for (int j = 0; j < sheets.Length; j++)
                    {
                        if (sheets[j] == sheet)
                        {
                            exist = true;
                            break;
                        }
                    }
                    if (!exist)
                    {
                        InputFlag flag = new InputFlag();
                        // Detail entries point at SubTableContainer and SubCell instead of the
                        // main container and cell. Every other field is filled in the same way.
                        flag.Control = SubTableContainer;
                        flag.Cell = SubCell;
                        flag.Sheet = sheet;
                        flag.InputType = type;
                        flag.GridRowIndex = -1;

                        flag.Tool = toolBar;
                        flag.TableName = tableName;
                        flag.SheetID = SheetID;
                        flag.ISLevel = ISLevel;
                        flag.LevelDisplayColumns = "";
                        flag.Columns = NormUtility.GetNormColumns(sheet);
                        flag.REFS = REFS;
                        SheetInputFlag.Add(sheet, flag);
                    }
                    else
                    {
                        InputFlag flag = SheetInputFlag[sheet];

                        flag.Control = SubTableContainer;
                        flag.Cell = SubCell;
                        flag.Sheet = sheet;
                        flag.InputType = type;
                        SheetInputFlag[sheet] = flag;

                        flag.Tool = toolBar;
                        flag.TableName = tableName;
                        flag.SheetID = SheetID;
                        flag.ISLevel = ISLevel;
                        flag.LevelDisplayColumns = "";
                        flag.Columns = NormUtility.GetNormColumns(sheet);
                        flag.REFS = REFS;
                    }
                    #endregion

                    #region 将表名加入全局变量
                    // Detail sheets go into the same two maps as the main sheets, so one table
                    // name can list sheets from both cells.
                    if (!SheetViewTableRelations.ContainsKey(sheet))
                    {
                        SheetViewTableRelations.Add(sheet, tableName);
                    }
                    //表单集合
                    if (!TableSheetViewRelations.ContainsKey(tableName))
                    {
                        List<SheetView> tblSheets = new List<SheetView>();
                        tblSheets.Add(sheet);
                        TableSheetViewRelations.Add(tableName, tblSheets);
                    }
                    else
                    {
                        List<SheetView> tblSheets = TableSheetViewRelations[tableName];
                        if (tblSheets == null)
                        {
                            tblSheets = new List<SheetView>();
                        }
                        if (!tblSheets.Contains(sheet))
                        {
                            tblSheets.Add(sheet);
                            TableSheetViewRelations[tableName] = tblSheets;
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion 
            #endregion

            #region 第二步：清空单元格值变化事件，重新绑定
            // Runs over every cached sheet, including ones cached by earlier calls, not only those
            // seen in this call. The remove-then-add pair keeps sheet_CellChanged attached exactly
            // once per sheet.
            SheetView[] sheetViews = new SheetView[SheetInputFlag.Count];
            SheetInputFlag.Keys.CopyTo(sheetViews, 0);
            for (int i = 0; i < sheetViews.Length; i++)
            {
                SheetView sheet = sheetViews[i];
                sheet.CellChanged -= sheet_CellChanged;
                sheet.CellChanged += sheet_CellChanged;
            }
            #endregion

            #region 第四步：添加用于处理计算公式的单元格值变换事件
            // SelectionChanged is re-attached on both cells in the same single-subscription way.
            if (this.MainCell != null)
            {
                this.MainCell.Cell.SelectionChanged -= Cell_SelectionChanged;
                this.MainCell.Cell.SelectionChanged += Cell_SelectionChanged;
            }
            if (this.SubCell != null)
            {
                this.SubCell.Cell.SelectionChanged -= Cell_SelectionChanged;
                this.SubCell.Cell.SelectionChanged += Cell_SelectionChanged;
            }
            #endregion

            #region 第五步：添加简单字段输入界面弹出界面
            if (this.MainCell != null)
            {
                // The cell controls must be MyCell instances; otherwise this cast throws. The
                // handler is removed before it is added, so it stays single.
                MyCell cell = (MyCell)this.MainCell.Cell;
                cell.AfterDoubleClick -= new Lesson3.ClickedHandler(hereCell_AfterDoubleClick);
                cell.AfterDoubleClick += new Lesson3.ClickedHandler(hereCell_AfterDoubleClick);
            }
            if (this.SubCell != null)
            {
                MyCell cell = (MyCell)this.SubCell.Cell;
                cell.AfterDoubleClick -= new Lesson3.ClickedHandler(hereCell_AfterDoubleClick);
                cell.AfterDoubleClick += new Lesson3.ClickedHandler(hereCell_AfterDoubleClick);
            }

            #endregion
        }
        /// <summary>
        /// 简单字段输入界面弹出界面显示事件
        /// </summary>
        public void hereCell_AfterDoubleClick(object sender, Lesson3.DrawTreeAregs e)
        {
            // Opens an editor for the double-clicked grid row. It first looks up an input view
            // with VIEWTYPE CELL for the same table in SYS_NORM_INPUT. It then finds the row's
            // data by ID in the toolbar's SheetData and shows it in a modal dialog. On OK, it
            // writes the returned row back into the grid. Each early exit closes the progress tip,
            // and any exception is caught, closes the tip and is shown to the user.
            MainOrREFTblDataSelect select = null;
            try
            {
                ToolTipUtility.ShowTip("正在初始化，请稍后...");
                SheetView sheet = e.Sheet;
                MyCell cell = (MyCell)sender;
                Point newValue = cell.PointToClient(new Point(e.X, e.Y));
                HitTestInformation info = cell.HitTest(e.X, e.Y);
                // Clicks on headers, scroll bars and any other area outside the viewport are
                // ignored.
                if (info.Type != HitTestType.Viewport)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                // Only GRID sheets open the editor; the editor itself is a CELL-view layout.
                ViewType viewType = NormUtility.GetViewType(sheet);
                if (viewType != ViewType.GRID)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }

                string tableName = NormUtility.GetTableName(sheet);
                //只有CELL显示的数据表样才带有此功能
                string sql = "select ID from SYS_NORM_INPUT where VIEWTYPE = 'CELL'" +
                    " AND TABLENAME = '" + (tableName ?? "").Replace("'", "''") + "'";
                object obj = DACClient.ExcuteScalar(sql);
                // A null scalar means no CELL view is registered for this table, so nothing opens.
                if (obj == null)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                string viewID = obj.ToString();
                if (string.IsNullOrEmpty(viewID))
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                ToolTipUtility.ShowTip("正在打开表样，请稍后...");
                select = new MainOrREFTblDataSelect();
                select.ISLoadSheetControl = true;
                // The dialog loads the input view before the row is looked up, so a row that is
                // not found still returns after this load.
                select.REFSelectorCtlNew.LoadInputView(viewID);
                select.StartPosition = FormStartPosition.CenterScreen;
                // Throws if the sheet was never cached by GetSheetAndTableRelations; the catch
                // below then closes the tip and reports the error.
                InputFlag flag = SheetInputFlag[sheet];
                // The row ID is read from the active row, in the third column counted from the
                // right. For example, on a sheet with 20 columns this is column index 17.
                string rowID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                if (string.IsNullOrEmpty(rowID))
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                // SheetData sits on the sheet's toolbar, so a toolbar with no loaded data gives no
                // editor.
                if (flag.Tool.SheetData == null)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                // The row ID is matched as a string against the ID column of the first table; the
                // first match is used.
                DataRow[] rows = flag.Tool.SheetData.Tables[0].Select("ID = '" + rowID + "'");
                if (rows.Length == 0)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                DataRow row = rows[0];
                ToolTipUtility.ShowTip("正在显示数据，请稍后...");
                // The tip closes before the modal dialog opens so it does not stay on screen, and
                // the dialog's own main toolbar is hidden.
                select.REFSelectorCtlNew.BindDataRow(row, -1);
                ToolTipUtility.CloseTip();
                select.REFSelectorCtlNew.MainTool.Visible = false;
                select.ShowDialog();
                // Cancel or any result other than OK leaves the grid untouched.
                if (select.DialogResult != DialogResult.OK)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                DataRow ReturnBindRow = select.REFSelectorCtlNew.ReturnBindRow;
                if (ReturnBindRow == null)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                // Only an OK result with a non-null returned row reaches this line, which writes
                // that row back into the same sheet.
                BindGridDataRow(sheet, ReturnBindRow);
            }
            catch (Exception ex)
            {
                // Every failure in this handler closes the tip and is reported to the user.
                ToolTipUtility.CloseTip();
                MessageBoxs.ShowWarningMessage("数据编辑失败：" + ex.Message);
            }
            finally
            {
                if (select != null)
                {
                    select.Dispose();
                }
            }
        }
        /// <summary>
        /// 获取表间关系图
        /// </summary>
        protected virtual void GetRelationTree()
        {
            #region 取得当前页面中的所有表名
            // The table names come from TableSheetViewRelations, so GetSheetAndTableRelations must
            // have filled it first. With no tables the user is warned and no tree is built.
            string[] tables = new string[TableSheetViewRelations.Count];
            TableSheetViewRelations.Keys.CopyTo(tables, 0);
            #endregion
            #region 检查要绑定在一起的主细表表单是否有关联 如果没有，则认为没有多表单联动的必要
            if (tables.Length == 0)
            {
                MessageBoxs.ShowWarningMessage("该数据窗体没有关联表单，不能继续操作");
                return;
            }
            #endregion
            #region 生成表间关系图
            NormUtility.CreateRelationTreeByRelation(this.TableRelationTree, tables);
            int count = NormUtility.GetAllNodes(this.TableRelationTree).Count;

            // Compares the number of tree nodes with the number of table names. For example, 3
            // tables giving only 2 nodes triggers the warning about mutual or circular references,
            // yet the method still goes on.
            if (count != tables.Length)
            {
                MessageBoxs.ShowWarningMessage("表单中存在着互相引用或者循环引用的关系，这样一来，对这些表单您将无法进行主子表单联动操作。");
            }

            // The all-relations tree is taken from AutoItems.AllRelationTree whether or not the
            // counts matched.
            this._AllTableRelationTree = AutoItems.AllRelationTree;
            #endregion
        }
        #endregion

        #region 保存风格表单
        /// <summary>
        /// 添加细表列
        /// </summary>
        public override void AddDetailCol(string Tbl, string Col)
        {
            // The base class changes the columns first, so the serialized layout already contains
            // the new column. The whole form is serialized, encoded as UTF-8 and saved as binary
            // into FILECONTENT of the SYS_NORM_INPUTRUN row whose ID is ViewID. A failed save or
            // any exception from serializing or saving is reported to the user, and the column
            // change stays on screen even if saving fails.
            base.AddDetailCol(Tbl, Col);
            try
            {
                string FileContent = NormUtility.SerializeMainSubInputUI(this);
                byte[] bt = System.Text.Encoding.UTF8.GetBytes(FileContent);
                int result = DataUtility.SaveBinaryData("SYS_NORM_INPUTRUN", "ID", this.ViewID, "FILECONTENT", bt, 10240);
                if (result != 1) MessageBoxs.ShowWarningMessage("表样保存失败！");
            }
            catch (Exception ex) { MessageBoxs.ShowWarningMessage("表样保存失败：" + ex.Message); }
        }

        /// <summary>
        /// 删除细表列
        /// </summary>
        protected override void DelDetailCol()
        {
            // Same save as AddDetailCol, run after the base class removes the column, with errors
            // reported in the same way.
            base.DelDetailCol();
            try
            {
                string FileContent = NormUtility.SerializeMainSubInputUI(this);
                byte[] bt = System.Text.Encoding.UTF8.GetBytes(FileContent);
                int result = DataUtility.SaveBinaryData("SYS_NORM_INPUTRUN", "ID", this.ViewID, "FILECONTENT", bt, 10240);
                if (result != 1) MessageBoxs.ShowWarningMessage("表样保存失败！");
            }
            catch (Exception ex) { MessageBoxs.ShowWarningMessage("表样保存失败：" + ex.Message); }
        }
        #endregion

        #region 数据逻辑处理

        /// <summary>
        /// 执行添加数据到数据集的操作  
        /// </summary>
        /// <param name="sheet">单元格</param>
        private void New(SubToolBar tool, SheetView sheet)
        {
            // Wraps NewData between LockSave and UnLockSave, passing false as the last argument.
            this.LockSave();
            this.NewData(tool, sheet, false);
            this.UnLockSave();
        }

        /// <summary>
        /// 执行添加数据到数据集的操作  
        /// </summary>
        /// <param name="sheet">单元格</param>
        private void NewSub(SubToolBar tool,SheetView sheet)
        {
            // Same as New except that it passes true as NewData's last argument.
            this.LockSave();
            this.NewData(tool,sheet, true);
            this.UnLockSave();
        }
        #endregion
    }
}
