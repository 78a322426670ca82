/*
 * Runs the commands of a spreadsheet data-entry screen: opening an input view from a system
 * message, the main-sheet and sub-sheet toolbars, quick filtering, search, formula toggling, Excel
 * export and printing. A click on a sub-sheet toolbar handles refresh, undo and redo itself and
 * passes every other command to the main-sheet handler, which dispatches on the button's type
 * flag. Record and page moves rebind toolBar.IDData through BindData between LockSave and
 * UnLockSave. They choose between BindData and moving the navigator's CurrencyManager from what
 * DetailDataGridControl.Tag holds and from the sheet's InputType in SheetInputFlag. Refresh and
 * filter first tell the user which selected tree nodes the data will be taken under, while
 * NormUtility's prompt flags are on. Export, print and the formula commands act on ActiveCell,
 * which GetActiveCellControl maps to MainCell or SubCell.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using Cyroto.Client.BizUI;
using System.Data;
using System.Security.Cryptography;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 数据录入运行控件 
    /// </summary> 
    public partial class NewDataInputRuntime : NewDataInputDesigner
    {  
        /// <summary>
        /// Opens MainOrREFTblDataSelect as a modal dialog for the active sheet's table. The dialog
        /// is titled with BizCommon.GetTableDesc and given that table's column names as FromCols.
        /// OpenSheets is called before ShowDialog, which blocks until the dialog closes.
        /// </summary>
        private void ToGrid()
        {
            string tableName = NormUtility.GetTableName(ActiveCell.ActiveSheet);

            // Rows of the second table in Cache.TableDictionary carry TableName and COLNAME
            // fields, and every row whose TableName matches adds its COLNAME. DataTable.Select
            // returns an empty array when nothing matches, so an unknown table gives an empty
            // column list.
            DataRow[] selDataRows = Cache.TableDictionary.Tables[1].Select("TableName='" + tableName + "'");

            List<string> colsList = new List<string>(); 

            if (selDataRows != null)
            {
                for (int i = 0; i < selDataRows.Length; i++)
                {
                    colsList.Add(selDataRows[i]["COLNAME"].ToString());
                }
            }

            MainOrREFTblDataSelect selectNew = new MainOrREFTblDataSelect();
            selectNew.Text = BizCommon.GetTableDesc(tableName);
            selectNew.FromCols = colsList;
            selectNew.OpenSheets(tableName);
            selectNew.ShowDialog();
            selectNew.Dispose();
        }

        /// <summary>
        /// Context-menu Opening handler that shows at most one of the two formula items on both the
        /// sub and main containers' menus. Formula is shown when no cell of the active row holds a
        /// formula, and NoFormula when at least one does. Both are hidden in a grid view with no
        /// active cell and in any non-grid view. When ActiveCell is null nothing is changed, so the
        /// items keep their last visibility.
        /// </summary>
        private void menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (ActiveCell != null)
            {
                if (NormUtility.GetViewType(ActiveCell.ActiveSheet) == ViewType.GRID)
                {
                    if (ActiveCell.ActiveSheet.ActiveCell != null)
                    {
                        // True if any column of the active row has a non-empty Formula. Example: a
                        // row whose third cell holds a formula sets this to true, so NoFormula is
                        // shown and Formula hidden.
                        bool exhaveFormula = false;
                        foreach (Column c in ActiveCell.ActiveSheet.Columns)
                        {
                            if (ActiveCell.ActiveSheet.Cells[ActiveCell.ActiveSheet.ActiveCell.Row.Index, c.Index].Formula != string.Empty)
                            {
                                exhaveFormula = true;
                            }
                        }

                        // Items.Find with searchAllChildren false looks only at the top-level
                        // items of each menu, so these items are found only if they sit directly
                        // on the context menu. Both containers' menus get the same visibility.
                        ToolStripItem[] itemsFormula = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                        if (itemsFormula != null && itemsFormula.Length > 0)
                        {
                            itemsFormula[0].Visible = !exhaveFormula;
                        }

                        itemsFormula = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                        if (itemsFormula != null && itemsFormula.Length > 0)
                        {
                            itemsFormula[0].Visible = !exhaveFormula;
                        }

                        itemsFormula = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                        if (itemsFormula != null && itemsFormula.Length > 0)
                        {
                            itemsFormula[0].Visible = exhaveFormula;
                        }

                        itemsFormula = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                        if (itemsFormula != null && itemsFormula.Length > 0)
                        {
                            itemsFormula[0].Visible = exhaveFormula;
                        } 

                    }
                    else
                    { 
                        // With no active cell there is no row to inspect, so both formula items
                        // are hidden on both menus.
                        ToolStripItem[] itemsFormula = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                        if (itemsFormula != null && itemsFormula.Length > 0)
                        {
                            itemsFormula[0].Visible = false;
                        }

                        itemsFormula = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                        if (itemsFormula != null && itemsFormula.Length > 0)
                        {
                            itemsFormula[0].Visible = false;
                        }

                        itemsFormula = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                        if (itemsFormula != null && itemsFormula.Length > 0)
                        {
                            itemsFormula[0].Visible = false;
                        }

                        itemsFormula = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                        if (itemsFormula != null && itemsFormula.Length > 0)
                        {
                            itemsFormula[0].Visible = false;
                        } 
                    } 
                
                }
                else
                {
                    // Formula toggling is offered only for grid views, so cell views hide both
                    // items.
                    ToolStripItem[] itemsFormula = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                    if (itemsFormula != null && itemsFormula.Length > 0)
                    {
                        itemsFormula[0].Visible = false;
                    }

                    itemsFormula = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@Formula", false);
                    if (itemsFormula != null && itemsFormula.Length > 0)
                    {
                        itemsFormula[0].Visible = false;
                    }

                    itemsFormula = SubTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                    if (itemsFormula != null && itemsFormula.Length > 0)
                    {
                        itemsFormula[0].Visible = false;
                    }

                    itemsFormula = MainTableContainer.ContextMenuStrip.Items.Find("ToolStripMenuItem_@NoFormula", false);
                    if (itemsFormula != null && itemsFormula.Length > 0)
                    {
                        itemsFormula[0].Visible = false;
                    }
                }
            } 
        }

        /// <summary>
        /// Removes every formula from the active row of the active sheet and sets those cells'
        /// background back to white, reverting the green that SetFormula applies. Only cells that
        /// had a formula are touched, so other cells keep their own colors. It expects the sheet to
        /// have an active cell, and menu_Opening shows the formula items only when one exists.
        /// </summary>
        private void ClearFormula()
        {
            if (ActiveCell != null)
            {
                if (NormUtility.GetViewType(ActiveCell.ActiveSheet) == ViewType.GRID)
                {
                    foreach (Column c in ActiveCell.ActiveSheet.Columns)
                    {
                        if (ActiveCell.ActiveSheet.Cells[ActiveCell.ActiveSheet.ActiveCell.Row.Index, c.Index].Formula != string.Empty)
                        {
                            ActiveCell.ActiveSheet.Cells[ActiveCell.ActiveSheet.ActiveCell.Row.Index, c.Index].Formula = string.Empty;
                            ActiveCell.ActiveSheet.Cells[ActiveCell.ActiveSheet.ActiveCell.Row.Index, c.Index].BackColor = System.Drawing.Color.White;
                        }
                    } 
                } 
            }
        }


        /// <summary>
        /// Applies row formulas to the active row through SetRowFormular, then paints green every
        /// cell of that row that now holds a formula. ClearFormula reverts this to white. It acts
        /// only for grid views with ActiveCell set and, like ClearFormula, relies on the sheet
        /// having an active cell.
        /// </summary>
        private void SetFormula()
        {
            if (ActiveCell != null)
            {
                if (NormUtility.GetViewType(ActiveCell.ActiveSheet) == ViewType.GRID)
                {

                    // Formulas are set before the scan so the coloring matches what SetRowFormular
                    // put into the row.
                    SetRowFormular(ActiveCell.ActiveSheet, ActiveCell.ActiveSheet.ActiveCell.Row.Index);

                    foreach (Column c in ActiveCell.ActiveSheet.Columns)
                    {
                        if (ActiveCell.ActiveSheet.Cells[ActiveCell.ActiveSheet.ActiveCell.Row.Index, c.Index].Formula != string.Empty)
                        {
                            ActiveCell.ActiveSheet.Cells[ActiveCell.ActiveSheet.ActiveCell.Row.Index, c.Index].BackColor = System.Drawing.Color.Green;
                        }
                    } 
                }
            }
        }


        /// <summary>
        /// Opens an input view from a system message. Without parameters, Message.ID is first
        /// checked in SYS_NORM_INPUTRUN and loaded directly. Failing that, it is looked up in
        /// SYS_SOLCONTENT, and the NAME found there is passed to LoadInputView. With a PXML
        /// parameter, its BIZVIEWID element names the view. The right layout panel is made visible
        /// first. The ID paths call SetRightVisible(false) only when LoadInputView reports success,
        /// while the PXML path hides panel_LayoutRight whatever the load returned.
        /// </summary>
        private void OpenBiz(CyrotoMessage Message)
        {
            panel_LayoutRight.Visible = true; 

            if (Message.Parameters == null || Message.Parameters.Count == 0)
            { 
                string ID = Message.ID;

                // Single quotes in the ID are doubled so the value stays inside the SQL string
                // literal; for example ab'c becomes 'ab''c'. A non-null scalar result is taken to
                // mean the row exists.
                string ckSql = "select ID from SYS_NORM_INPUTRUN where id = '" + (ID == null ? ID : ID.Replace("'", "''")) + "'";

                object rst = DACClient.ExcuteScalar(ckSql); 

                if (rst != null)
                {

                    bool b = LoadInputView(ID);

                    if (b)
                    {
                        SetRightVisible(false);
                    }

                }
                else
                {
                    // Used when the ID is not an input-run record: the same ID is checked in
                    // SYS_SOLCONTENT, and a non-empty NAME from there is what LoadInputView
                    // receives.
                    ckSql = "select NAME from SYS_SOLCONTENT where id = '" + (ID == null ? ID : ID.Replace("'", "''")) + "'";

                    rst = DACClient.ExcuteScalar(ckSql); 

                    if (rst != null)
                    {
                        string solName = rst.ToString();

                        if (!string.IsNullOrEmpty(solName))
                        {
                            bool res = LoadInputView(solName);

                            if (res)
                            {
                                SetRightVisible(false);
                            }
                        }
                    }

                }

            }
            else
            { 
                // If parameters are present but there is no PXML key, the method returns with the
                // right panel left visible and nothing loaded.
                if (Message.Parameters.ContainsKey("PXML"))
                {
                    string PXML = Message.Parameters["PXML"].ToString();

                    string bzId = XmlCoder.GetFistNodeInnerText(PXML, "BIZVIEWID");

                    string detailDataId = XmlCoder.GetFistNodeInnerText(PXML, "BIZDATAID");

                    // The BIZVIEWID text from PXML is the view ID handed to LoadInputView; its
                    // return value is not checked on this path.
                    LoadInputView(bzId);
                     
                    panel_LayoutRight.Visible = false; 
                }
                else
                {
                    return;
                } 
            } 
        }

        #region 按钮响应

        protected override void MainSheetToolBarButtonClick(SubToolBarArgs e)
        {
            SheetView bindSheet = e.BindSheet;

            string keyFlag = e.TypeFlag;

            SubToolBar toolBar = e.ContainerToolBar;

            int pos = -1;


            // Input state of the bound sheet. Its InputType (GRID or CELL) decides which
            // navigation branch runs and whether the index given to BindData is a page or a
            // record.
            InputFlag sheetInputState = SheetInputFlag[bindSheet];


            // Append acts as go-to-record: the user types a 1-based number up to the row count of
            // IDData.Tables[0], which becomes a 0-based position. Example: with 20 rows, entering
            // 5 gives pos 4. e.Handled is set before any early return, so the click counts as
            // handled even when the dialog is cancelled.
            if (e.TypeFlag == "Append")
            {
                e.Handled = true;

                // Without an ID table there is nothing to count or bind, so the click ends here.
                if (toolBar == null || toolBar.IDData == null || toolBar.IDData.Tables[0] == null)
                {
                    return;
                }

                NameDialog fd = new NameDialog();

                fd.HereValueType = NameDialog.ValueType.Integer;
                fd.MaxValue = toolBar.IDData.Tables[0].Rows.Count;
                fd.MinValue = 1;
                fd.ShowDialog(); 

                if (fd.DialogResult != DialogResult.OK)
                {
                    fd.Dispose();
                    return;
                }

                int filterPos = int.Parse(fd.Value);
                fd.Dispose();

                // The range is checked again after parsing, so an out-of-range number never
                // reaches BindData or the currency manager.
                if (filterPos < 1 || filterPos > toolBar.IDData.Tables[0].Rows.Count)
                {
                    return;
                }

                try
                {
                    if (DetailDataGridControl.Tag == null || !(DetailDataGridControl.Tag is SheetView))
                    {
                        // LockSave and UnLockSave bracket every rebinding in this handler. The
                        // catch blocks also call UnLockSave so a failed bind does not leave saving
                        // locked.
                        LockSave();

                        pos = filterPos - 1;

                        if (pos == toolBar.IDData.Tables[0].Rows.Count)
                        {
                            pos = toolBar.IDData.Tables[0].Rows.Count - 1;
                        }


                        BindData(bindSheet, toolBar.IDData, pos);
                        UnLockSave();

                    }
                    else
                    {
                        SheetView sv = DetailDataGridControl.Tag as SheetView;
                        // A detail grid bound to another sheet, or a grid-view sheet, is rebound
                        // through BindData just as in the untagged case.
                        if (sv != bindSheet || sheetInputState.InputType == ViewType.GRID)
                        {
                            LockSave();

                            pos = filterPos - 1;

                            if (pos == toolBar.IDData.Tables[0].Rows.Count)
                            {
                                pos = toolBar.IDData.Tables[0].Rows.Count - 1;
                            }


                            BindData(bindSheet, toolBar.IDData, pos);
                            UnLockSave();

                            return;
                        }
                        else
                        {
                            LockSave();

                            pos = filterPos - 1;

                            if (pos == toolBar.IDData.Tables[0].Rows.Count)
                            {
                                pos = toolBar.IDData.Tables[0].Rows.Count - 1;
                            }

                            // When the detail grid shows this same sheet in cell view, the jump
                            // moves the navigator's CurrencyManager to the position instead of
                            // calling BindData.
                            toolBar.Navigater.Buttons.CurrencyManager.Position = pos;

                            UnLockSave();
                        }
                    }
                }
                catch
                {
                    UnLockSave();
                }

            }
            else
            {
                // A cell still being edited is ended first so its pending value is committed
                // before the data is rebound or saved. StopEditing runs between UnLockSave and
                // LockSave, so that commit happens while saving is unlocked.
                if (bindSheet.ActiveCell != null)
                {
                    if (bindSheet.ActiveCell.Editor != null)
                    {
                        UnLockSave();
                       bindSheet.ActiveCell.Editor.StopEditing();
                        LockSave();
                    }
                }

                // Current page of the toolbar, which NextPage and PrevPage step from.
                int pageIndex = toolBar.CurrentPageIndex;

                // Export has no return, so execution continues through the remaining flag checks,
                // none of which match.
                if (e.TypeFlag == "@EXPORT")
                {
                    SaveToExcel();
                }

                #region 下一条

                // Next binds the record after the navigator's current position, clamped to the
                // last row. With 10 rows and position 9, pos becomes 10 and is reset to 9, so Next
                // on the last record rebinds it. When the detail grid holds this same sheet in
                // cell view, this branch does nothing.
                if (e.TypeFlag == "Next")
                {
                    try
                    {
                        if (DetailDataGridControl.Tag == null || !(DetailDataGridControl.Tag is SheetView))
                        {
                            LockSave();

                            pos = toolBar.Navigater.Buttons.CurrencyManager.Position + 1;

                            if (pos == toolBar.IDData.Tables[0].Rows.Count)
                            {
                                pos = toolBar.IDData.Tables[0].Rows.Count - 1;
                            }


                            BindData(bindSheet, toolBar.IDData, pos);
                            UnLockSave();

                        }
                        else
                        {
                            SheetView sv = DetailDataGridControl.Tag as SheetView;
                            if (sv != bindSheet || sheetInputState.InputType == ViewType.GRID)
                            {
                                LockSave();

                                pos = toolBar.Navigater.Buttons.CurrencyManager.Position + 1;

                                if (pos == toolBar.IDData.Tables[0].Rows.Count)
                                {
                                    pos = toolBar.IDData.Tables[0].Rows.Count - 1;
                                }


                                BindData(bindSheet, toolBar.IDData, pos);
                                UnLockSave();
                                return;
                            }
                        }
                    }
                    catch
                    {
                        UnLockSave();
                    }
                }

                #endregion

                #region 上一条

                // Prev mirrors Next but clamps at 0, so from position 0 it rebinds record 0.
                if (e.TypeFlag == "Prev")
                {
                    try
                    {
                        if (DetailDataGridControl.Tag == null || !(DetailDataGridControl.Tag is SheetView))
                        {
                            LockSave();

                            pos = toolBar.Navigater.Buttons.CurrencyManager.Position - 1;

                            if (pos < 0)
                            {
                                pos = 0;
                            }


                            BindData(bindSheet, toolBar.IDData, pos);
                            UnLockSave();

                        }
                        else
                        {
                            SheetView sv = DetailDataGridControl.Tag as SheetView;
                            if (sv != bindSheet || sheetInputState.InputType == ViewType.GRID)
                            {
                                LockSave();

                                pos = toolBar.Navigater.Buttons.CurrencyManager.Position - 1;

                                if (pos < 0)
                                {
                                    pos = 0;
                                }

                                BindData(bindSheet, toolBar.IDData, pos);
                                UnLockSave();
                                return;
                            }
                        }
                    }
                    catch
                    {
                        UnLockSave();
                    }
                }

                #endregion

                #region 下一页

                // NextPage passes CurrentPageIndex + 1 to BindData; for example, page 2 becomes 3.
                if (e.TypeFlag == "NextPage")
                {
                    try
                    {
                        if (DetailDataGridControl.Tag == null || !(DetailDataGridControl.Tag is SheetView))
                        {
                            LockSave();

                            pageIndex = pageIndex + 1;
                            BindData(bindSheet, toolBar.IDData, pageIndex);

                            UnLockSave();

                        }
                        else
                        {
                            SheetView sv = DetailDataGridControl.Tag as SheetView;
                            if (sv != bindSheet || sheetInputState.InputType == ViewType.GRID)
                            {
                                LockSave();

                                pageIndex = pageIndex + 1;
                                BindData(bindSheet, toolBar.IDData, pageIndex);

                                UnLockSave();

                                return;
                            }
                        }
                    }
                    catch
                    {
                        UnLockSave();
                    }
                }

                #endregion

                #region 上一页

                // PrevPage steps back one page and clamps at 0, so from page 0 it rebinds page 0.
                if (e.TypeFlag == "PrevPage")
                {
                   
                    try
                    {
                        if (DetailDataGridControl.Tag == null || !(DetailDataGridControl.Tag is SheetView))
                        {
                            LockSave();

                            pageIndex = pageIndex - 1;

                            if (pageIndex < 0)
                            {
                                pageIndex = 0;
                            }
                            BindData(bindSheet, toolBar.IDData, pageIndex);

                            UnLockSave();

                        }
                        else
                        {
                            SheetView sv = DetailDataGridControl.Tag as SheetView;
                            if (sv != bindSheet || sheetInputState.InputType == ViewType.GRID)
                            {
                                LockSave();

                                pageIndex = pageIndex - 1;

                                if (pageIndex < 0)
                                {
                                    pageIndex = 0;
                                }
                                BindData(bindSheet, toolBar.IDData, pageIndex);

                                UnLockSave();

                                return;
                            }
                        }
                    }
                    catch
                    {
                        UnLockSave();
                    }
                }

                #endregion

                #region 末行

                // Last goes to the final page in grid view (PageCount - 1, so 4 when there are 5
                // pages) and to the final record of IDData.Tables[0] in cell view. These two
                // branches show that BindData's index means a page for grids and a record for
                // cells.
                if (e.TypeFlag == "Last")
                {
                    try
                    {

                        if (DetailDataGridControl.Tag == null || !(DetailDataGridControl.Tag is SheetView))
                        {
                            LockSave();

                            if (sheetInputState.InputType == ViewType.GRID)
                            {
                                pageIndex = toolBar.PageCount - 1;
                                BindData(bindSheet, toolBar.IDData, pageIndex);
                            }
                            if (sheetInputState.InputType == ViewType.CELL)
                            {
                                BindData(bindSheet, toolBar.IDData, toolBar.IDData.Tables[0].Rows.Count - 1);
                            }

                            UnLockSave();

                        }
                        else
                        {
                            SheetView sv = DetailDataGridControl.Tag as SheetView;
                            if (sv != bindSheet || sheetInputState.InputType == ViewType.GRID)
                            {
                                LockSave();

                                if (sheetInputState.InputType == ViewType.GRID)
                                {
                                    pageIndex = toolBar.PageCount - 1;
                                    BindData(bindSheet, toolBar.IDData, pageIndex);
                                }
                                if (sheetInputState.InputType == ViewType.CELL)
                                {
                                    BindData(bindSheet, toolBar.IDData, toolBar.IDData.Tables[0].Rows.Count - 1);
                                }

                                UnLockSave();

                                return;
                            }
                        }
                    }
                    catch
                    {
                        UnLockSave();
                    }
                }

                #endregion

                #region 首行

                // First binds index 0, which is page 0 in grid view and record 0 in cell view.
                if (e.TypeFlag == "First")
                {
                    try
                    {

                        if (DetailDataGridControl.Tag == null || !(DetailDataGridControl.Tag is SheetView))
                        {
                            LockSave();

                            if (sheetInputState.InputType == ViewType.GRID)
                            {
                                pageIndex = 0;
                                BindData(bindSheet, toolBar.IDData, pageIndex);
                            }
                            if (sheetInputState.InputType == ViewType.CELL)
                            {
                                BindData(bindSheet, toolBar.IDData, 0);
                            }

                            UnLockSave();

                        }
                        else
                        {
                            SheetView sv = DetailDataGridControl.Tag as SheetView;
                            if (sv != bindSheet || sheetInputState.InputType == ViewType.GRID)
                            {
                                LockSave();

                                if (sheetInputState.InputType == ViewType.GRID)
                                {
                                    pageIndex = 0;
                                    BindData(bindSheet, toolBar.IDData, pageIndex);
                                }
                                if (sheetInputState.InputType == ViewType.CELL)
                                {
                                    BindData(bindSheet, toolBar.IDData, 0);
                                }

                                UnLockSave();

                                return;
                            }
                        }
                    }
                    catch
                    {
                        UnLockSave();
                    }
                }

                #endregion

                // Add, add-sub and save each return right after their call.
                if (keyFlag == "@ADD")
                {
                    New(toolBar, bindSheet);
                    return;
                }

                if (keyFlag == "@ADDSUB")
                {
                    NewSub(toolBar, bindSheet);
                    return;
                }

                if (keyFlag == "@SAVE")
                {
                    Save();
                    return;
                }

                // Delete does nothing without a bound sheet. DeleteData is called with true as its
                // second argument, and execution then passes the remaining checks without a match.
                if (keyFlag == "@DEL")
                {
                    if (bindSheet == null)
                    {
                        return;
                    }
                    DeleteData(bindSheet, true);
                }

                #region 刷新

                // Refresh uses the tree on the selected tab, or no tree when neither tree tab is
                // selected. While RefreshTreeSelectMessage is on, the user is told which tree
                // nodes the refresh will run under before RefreshData is called.
                if (keyFlag == "@REFRESH")
                {
                    TreeView refreshTree = null;

                    if (TabControl_Trees.SelectedTab == tabPage_NaveTreePage)
                    {
                        refreshTree = NavigateTree;
                    }
                    else if (TabControl_Trees.SelectedTab == tabPage_ActiveTreePage)
                    {
                        refreshTree = DynamicTree;
                    }

                    if (NormUtility.RefreshTreeSelectMessage)
                    {
                        int count = 0;

                        string messlogin = "";

                        // The navigation tree's selected node is mentioned whenever there is one,
                        // even when the dynamic tree is the one refreshed.
                        if (NavigateTree.SelectedNode != null)
                        {

                            messlogin = "因为您选中了导航树【" + NavigateTree.SelectedNode.Text + "】节点";

                            count++;
                        }

                        // A dynamic-tree node counts only when the dynamic tree is the one
                        // refreshed and its Tag is the sheet being refreshed.
                        if (refreshTree == DynamicTree && DynamicTree.SelectedNode != null)
                        {

                            if (DynamicTree.Tag is SheetView)
                            {
                                SheetView selNodeSheet = DynamicTree.Tag as SheetView;
                                if (selNodeSheet == bindSheet)
                                {

                                    if (messlogin == "")
                                    {
                                        messlogin = "因为您选中了动态树【" + DynamicTree.SelectedNode.Text + "】节点";
                                    }
                                    else
                                    {
                                        messlogin = messlogin + "和动态树【" + DynamicTree.SelectedNode.Text + "】节点";
                                    }

                                    count++;
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(messlogin))
                        {

                            // The measure word in the message follows count: one node picks the
                            // singular form and two nodes the plural.
                            string cname = "些";

                            if (count == 1)
                            {
                                cname = "个";
                            }


                            messlogin = messlogin + "，所以本次操作将在这" + cname + "节点下刷新数据。下次刷新数据时还显示这个提示吗？";

                            // Yes refreshes and keeps prompting. No refreshes and turns the prompt
                            // off through NormUtility.RefreshTreeSelectMessage. Cancel aborts the
                            // refresh.
                            DialogResult dr = MessageBoxs.ShowYesNoCancelAskMessage(messlogin);

                            if (dr == DialogResult.No)
                            {
                                NormUtility.RefreshTreeSelectMessage = false;
                            }

                            if (dr == DialogResult.Cancel)
                            {
                                return;
                            }
                        }

                    }

                    // Refresh calls the RefreshData overload that takes no sheet, with an empty
                    // filter string.
                    RefreshData(refreshTree,false,true,"",true);
                }

                #endregion

                // Undo and redo compare the flag case-insensitively, unlike the other flags, and
                // act on ActiveCell's UndoManager rather than on bindSheet.
                if (e.TypeFlag.ToLower() == "@undo")
                {
                    ActiveCell.UndoManager.Undo();
                }

                if (e.TypeFlag.ToLower() == "@redo")
                {
                    ActiveCell.UndoManager.Redo();
                }

            }

        }

        /// <summary>
        /// Handles a sub-sheet toolbar click. Refresh, undo and redo are handled here, and every
        /// other flag goes to MainSheetToolBarButtonClick, so navigation, add, save, delete and
        /// export behave as they do on the main sheet. The sheet's SheetInputFlag entry and
        /// CurrentPageIndex are read before dispatch.
        /// </summary>
        protected override void SubSheetToolBarButtonClick(SubToolBarArgs e)
        {
            SheetView bindSheet = e.BindSheet;

            string keyFlag = e.TypeFlag;

            SubToolBar toolBar = e.ContainerToolBar;

            InputFlag sheetInputState = SheetInputFlag[bindSheet];

            int pageIndex = toolBar.CurrentPageIndex;


            #region 刷新

            if (keyFlag == "@REFRESH")
            {

                // A tree is picked only when MainCell is null. With a main table present,
                // refreshTree stays null, so no dynamic-tree node enters the prompt and
                // RefreshData receives no tree.
                TreeView refreshTree = null;

                if (MainCell == null)
                {
                    if (TabControl_Trees.SelectedTab == tabPage_NaveTreePage)
                    {
                        refreshTree = NavigateTree;
                    }
                    else if (TabControl_Trees.SelectedTab == tabPage_ActiveTreePage)
                    {
                        refreshTree = DynamicTree;
                    }
                }

                // Same prompt as the main-sheet refresh, sharing the static
                // RefreshTreeSelectMessage flag, so turning it off from either toolbar silences
                // both.
                if (NormUtility.RefreshTreeSelectMessage)
                {
                    int count = 0;

                    string messlogin = "";

                    if (NavigateTree.SelectedNode != null)
                    {

                        messlogin = "因为您选中了导航树【" + NavigateTree.SelectedNode.Text + "】节点";

                        count++;
                    }

                    if (refreshTree == DynamicTree && DynamicTree.SelectedNode != null)
                    {

                        if (DynamicTree.Tag is SheetView)
                        {
                            SheetView selNodeSheet = DynamicTree.Tag as SheetView;
                            if (selNodeSheet == bindSheet)
                            {

                                if (messlogin == "")
                                {
                                    messlogin = "因为您选中了动态树【" + DynamicTree.SelectedNode.Text + "】节点";
                                }
                                else
                                {
                                    messlogin = messlogin + "和动态树【" + DynamicTree.SelectedNode.Text + "】节点";
                                }

                                count++;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(messlogin))
                    {

                        string cname = "些";

                        if (count == 1)
                        {
                            cname = "个";
                        }


                        messlogin = messlogin + "，所以本次操作将在这" + cname + "节点下刷新数据。下次刷新数据时还显示这个提示吗？";

                        DialogResult dr = MessageBoxs.ShowYesNoCancelAskMessage(messlogin);

                        if (dr == DialogResult.No)
                        {
                            NormUtility.RefreshTreeSelectMessage = false;
                        }

                        if (dr == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                }

                // The sub table's active sheet, SubCell.CellActiveSheet, is refreshed with an
                // empty filter string.
                RefreshData(refreshTree,SubCell.CellActiveSheet, false, true, "", true);
            }

            #endregion
            else
                if (e.TypeFlag.ToLower() == "@undo")
                {
                    ActiveCell.UndoManager.Undo();
                }
                else
                    if (e.TypeFlag.ToLower() == "@redo")
                    {
                        ActiveCell.UndoManager.Redo();
                    }
                    else
                    { 
                        // Flags not handled above reach the main handler with the same arguments,
                        // with the sub sheet still as BindSheet.
                        MainSheetToolBarButtonClick(e);
                    }
             
        }

        protected override void FilterColButtonClick(ButtonArgs e)
        {
            if (e.TypeFlag == "@CANCEL")
            {
                return;
            }
            string sql = e.Container.SQL;

            SheetView bindSheet = e.BindSheet;

            TreeView refreshTree = null; 

            if (TabControl_Trees.SelectedTab == tabPage_ActiveTreePage)
            {
                refreshTree = DynamicTree;
            }
            else
            {
                refreshTree = NavigateTree;
            }

            if (NormUtility.ReQuickSelectMessage)
            {
                int count = 0;

                string messlogin = "";

                if (NavigateTree.SelectedNode != null)
                {

                    messlogin = "因为您选中了导航树【" + NavigateTree.SelectedNode.Text + "】节点";

                    count++;
                }

                if (refreshTree == DynamicTree && DynamicTree.SelectedNode != null)
                {

                    if (DynamicTree.Tag is SheetView)
                    {
                        SheetView selNodeSheet = DynamicTree.Tag as SheetView;
                        if (selNodeSheet == bindSheet)
                        {

                            if (messlogin == "")
                            {
                                messlogin = "因为您选中了动态树【" + DynamicTree.SelectedNode.Text + "】节点";
                            }
                            else
                            {
                                messlogin = messlogin + "和动态树【" + DynamicTree.SelectedNode.Text + "】节点";
                            }

                            count++;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(messlogin))
                {

                    string cname = "些";

                    if (count == 1)
                    {
                        cname = "个";
                    }


                    messlogin = messlogin + "，所以本次操作将在这" + cname + "节点下筛选数据。下次快捷查询时还显示这个提示吗？";

                    DialogResult dr = MessageBoxs.ShowYesNoCancelAskMessage(messlogin);

                    if (dr == DialogResult.No)
                    {
                        NormUtility.ReQuickSelectMessage = false;
                    }

                    if (dr == DialogResult.Cancel)
                    {
                        return;
                    }
                }

            }

            // The filter SQL from the container is passed in the position where refresh passes an
            // empty string.
            RefreshData(refreshTree,bindSheet, false, true, sql, true);
        }
         
        /// <summary>
        /// Opens NewFilterForm for the active sheet's table as a modal dialog and, on OK, reloads
        /// that sheet through OpenData with the SQL the form built. Cancelling leaves the data as
        /// it was. As with toolbar rebinding, OpenData runs between LockSave and UnLockSave.
        /// </summary>
        private void Search()
        {
            if (ActiveCell == null)
            {
                return;
            }
               
            SheetView bindSheet = ActiveCell.ActiveSheet;

            InputFlag sheetInputState = SheetInputFlag[bindSheet];


            NewFilterForm f = new NewFilterForm();

            f.TableName = sheetInputState.TableName;

            f.StartPosition = FormStartPosition.CenterScreen;

            f.ISDialog = true;

            DialogResult dr = f.ShowDialog();

            if (dr != DialogResult.OK)
            {
                f.Dispose();
                return;
            }

            string sql = f.SQL;
            f.Dispose();

            LockSave();

            OpenData(bindSheet, sql);

            UnLockSave();

        }
        
        
        /// <summary>
        /// Exports the active sheet to Excel. The sheet is copied with CopySheet, and NormCellType
        /// cells in the copy get their ValueDisplayText, so the file shows display text. The copy
        /// becomes the only sheet of a new CellControl, whose SaveExcel writes the file. Progress
        /// tips are shown while combining and exporting and closed at the end. Any exception is
        /// caught, closes the tip and is shown to the user in a message box.
        /// </summary>
        private void SaveToExcel()
        {
            try
            {
                // CloseTip here clears any tip still open, since none has been shown yet by this
                // call.
                if (ActiveCell == null)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }

                SheetView bindSheet = ActiveCell.ActiveSheet;

                InputFlag sheetInputState = SheetInputFlag[bindSheet];

                ViewType sType = sheetInputState.InputType;

                CellControl sheetHandleSrceen = GetActiveCellControl();

                if (sheetHandleSrceen == null)
                {
                    return;
                }

                ToolTipUtility.ShowTip("正在组合数据，请稍后...");

                SheetView relatedSheet = sheetHandleSrceen.CopySheet(sheetHandleSrceen.CellActiveSheet);

                // Each norm column tag gives a cell position, X as row and Y as column, as the
                // Cells indexers below use them.
                List<INormTager> ncls = NormUtility.GetNormColumns(bindSheet);

                for (int i = 0; i < ncls.Count; i++)
                {
                    INormTager itag = ncls[i];

                    string exceColName = itag.DESCRIPTION;

                    int exported_x = itag.X;

                    int exported_y = itag.Y;

                    // In grid view the tag's row is replaced by the copy's active row, so only the
                    // current record's row gets display texts. In cell view the tag's own X and Y
                    // are used. Example: a tag at (0, 3) on a grid whose active row is 7 converts
                    // cell (7, 3).
                    if (sheetInputState.InputType == ViewType.GRID)
                    {
                        exported_x = relatedSheet.ActiveRowIndex;
                    }

                    // The cell type is read from bindSheet, the sheet on screen, and the text is
                    // written into relatedSheet, the sheet returned by CopySheet.
                    if (bindSheet.Cells[exported_x, exported_y].CellType is NormCellType)
                    {
                        NormCellType ct = bindSheet.Cells[exported_x, exported_y].CellType as NormCellType;

                        if (ct == null)
                        {
                            continue;
                        }
                        relatedSheet.Cells[exported_x, exported_y].Text = ct.ValueDisplayText;
                    }
                } 
                ToolTipUtility.ShowTip("正在导出，请稍后...");
                CellControl c = new CellControl();

                // The new control's sheets are cleared first so the exported workbook holds only
                // the copied sheet.
                c.Cell.Sheets.Clear();

                c.Cell.Sheets.Add(relatedSheet);

                c.SaveExcel();
                ToolTipUtility.CloseTip();
            }
            catch (Exception ex)
            {
                ToolTipUtility.CloseTip();
                MessageBoxs.ShowWarningMessage(ex.Message);
            }
        }

        /// <summary>
        /// Maps ActiveCell to the CellControl that owns it by comparing it with MainCell.Cell and
        /// then SubCell.Cell. Returns null when ActiveCell is null or belongs to neither. Export
        /// and the print commands use it and do nothing on null.
        /// </summary>
        private CellControl GetActiveCellControl()
        {
            if (ActiveCell == null)
            {
                return null;
            }
            else
                if (MainCell.Cell == ActiveCell)
                {
                    return MainCell;
                }
                else
                    if (SubCell.Cell == ActiveCell)
                    {
                        return SubCell;
                    }

            return null;
        }

        /// <summary>
        /// Opens print settings for the active control. The three print methods are virtual so a
        /// derived screen can replace them, and each does nothing when no control is active.
        /// </summary>
        protected virtual void PrintSet()
        {
            CellControl sheetHandleSrceen = GetActiveCellControl();

            if (sheetHandleSrceen == null)
            {
                return;
            }

            sheetHandleSrceen.PrintSetting();
        }

        /// <summary>
        /// Prints the sheet of whichever control, main or sub, currently holds ActiveCell.
        /// </summary>
        protected virtual void Print()
        {
            CellControl sheetHandleSrceen = GetActiveCellControl();

            if (sheetHandleSrceen == null)
            {
                return;
            }

            sheetHandleSrceen.Print();

        }

        /// <summary>
        /// Shows a print preview for the control that holds ActiveCell.
        /// </summary>
        protected virtual void PrintPreview()
        {
            CellControl sheetHandleSrceen = GetActiveCellControl();

            if (sheetHandleSrceen == null)
            {
                return;
            }

            sheetHandleSrceen.PrintPreview();
        }
        #endregion
    }

}
