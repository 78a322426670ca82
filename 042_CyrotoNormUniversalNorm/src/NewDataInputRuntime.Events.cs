/*
 * Handles the runtime events of a spreadsheet-based data-entry form: tool-strip commands, cell
 * edits, grid row changes, detail-grid focus, tree selection and data buttons. SheetInputFlag is
 * the shared map from each SheetView to its input state, and most handlers exit quietly when a
 * sheet is not in it. An edit flows from sheet_CellChanged into that sheet's InputFlag.DataChanges
 * and is mirrored into the cached SheetData and IDData tables before Save(false) is called.
 * Opening a view goes through LoadInputView, which after the base load runs SetOtherActions to
 * rebuild relations, trees, colours and the first record, all between LockSave and UnLockSave.
 * Plug-ins are notified through OnInvokeDLLAddIn in @BEFORE and @AFTER phases, and for edits and
 * view opening a handled @BEFORE call stops the default behaviour.
 */
namespace Cyroto.Norm.UniversalNorm
{
    using FarPoint.Win;
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;
    using FarPoint.Win.Spread.Model;
    using IS.VELVETO.WinUI.DataExpress;
    using IS.VELVETO.WinUI.DataExpress.Common;
    using IS.VELVETO.WinUI.DataExpress.Editors;
    using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
    using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
    using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.ViewInfo;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;
    using Cyroto.Bases;
    using Cyroto.Bases.ClassBases;
    using Cyroto.Client;
    using Cyroto.Client.BizUIS.Classes;
    using Cyroto.Client.InputItems;
    using Cyroto.Common.ContextCache;
    using ContextCache = Cyroto.Common.ContextCache;
    using Cyroto.Common.Encoder;
    using Cyroto.Common.Split;
    using Cyroto.Interfaces;
    using Cyroto.Norm.UniversalNorm.Properties;

    public partial class NewDataInputRuntime : NewDataInputDesigner
    {
        /// <summary>
        /// Runs a configured command from a tool-strip item whose Tag is a Selection carrying the
        /// target SheetView. Value3 optionally names a precondition query and Value4 optionally
        /// names a follow-up query that writes values into the active row.
        /// </summary>
        public virtual void CommandItem_Click(object sender, EventArgs e)
        {
                ToolStripItem item = sender as ToolStripItem;
                object tag = item.Tag;
                if (tag == null || !(tag is Cyroto.Client.Selection))
                {
                    return;
                }
                Cyroto.Client.Selection selection = tag as Cyroto.Client.Selection;

                // The Selection's own Tag must be the sheet the command acts on; any other tag
                // ignores the click without a message.
                if (!(selection.Tag is SheetView))
                {
                    return;
                }
                SheetView sheet = selection.Tag as SheetView;
                // Only sheets registered in SheetInputFlag have input state, so a click for an
                // unregistered sheet ends here silently.
                InputFlag flag;
                if (SheetInputFlag.ContainsKey(sheet))
                    flag = SheetInputFlag[sheet];
                else
                    return;

                string dataID = "";
                dataID = flag.Tool.DataID;
                // In grid mode each row is its own record, so the ID comes from the active row's
                // third-from-last column, the same column every grid handler in this class reads
                // IDs from; with 12 columns that is column index 9.
                if (flag.InputType == ViewType.GRID)
                {
                    dataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                }
                // An empty ID means no record is open, either because the tool has no DataID in
                // cell mode or because the grid row has no ID, so the command is refused.
                if (string.IsNullOrEmpty(dataID))
                {
                    MessageBoxs.ShowWarningMessage("尚未打开数据，不能执行命令！");
                    return;
                }

                if (!string.IsNullOrEmpty(selection.Value3))
                {
                    // The first table of the Value3 result must have at least one row, and its
                    // CODE column holds a SQL condition on the sheet's table.
                    DataSet ds = NormUtility.GetSQLDataSet(selection.Value3);
                    // A null result or an empty first table is treated as a misconfigured
                    // precondition and aborts the command.
                    if (ds == null || ds.Tables[0].Rows.Count==0)
                    {
                        MessageBoxs.ShowWarningMessage("命令前条件不正确，无法继续执行命令！");
                        return;
                    }
            
                    string filter = ds.Tables[0].Rows[0]["CODE"].ToString();
                    // An empty CODE means there is no condition to check, so the command runs.
                    if (!string.IsNullOrEmpty(filter))
                    {
                        // The condition is wrapped in parentheses so an OR inside it cannot escape
                        // the ID restriction, and single quotes in the ID are doubled. For CODE
                        // STATUS = 1 and ID ab'c the filter becomes (STATUS = 1) AND ID = 'ab''c'.
                        filter = "(" + filter + ") AND ID = '" + dataID.Replace("'", "''") + "'";
                        string sql = "SELECT ID FROM " + flag.TableName + " WHERE " + filter;
                        // The record passes only if the scalar query returns a value; a null
                        // result means the current record fails the condition and the command is
                        // not run.
                        object obj = DACClient.ExcuteScalar(sql);
                        if (obj == null)
                        {
                            MessageBoxs.ShowWarningMessage("不符合条件，不能继续该操作！");
                            return;
                        }
                    }
                }

                // The boolean from ExcuteCommand gates the follow-up step; a false return skips
                // Value4 entirely.
                bool handled = ExcuteCommand(selection.ID, sheet);

                if (handled)
                {
                    if (!string.IsNullOrEmpty(selection.Value4))
                    {
                        // The Value4 result needs at least two tables: the first is only checked
                        // for being non-empty, and the second lists assignments with a COLEXP
                        // target and a VALUE to write.
                        DataSet ds = NormUtility.GetSQLDataSet(selection.Value4);
                        if (ds == null || ds.Tables[0].Rows.Count == 0)
                        {
                            MessageBoxs.ShowWarningMessage("命令后动作设置不正确！");
                            return;
                        }
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {
                            DataRow dr = ds.Tables[1].Rows[i];
                            string fld = dr["COLEXP"].ToString();
                            string oper = dr["COMPARE"].ToString();
                            object val = dr["VALUE"];
                            // COLEXP must be TABLE.COLUMN, and rows without a dot are skipped.
                            // Only the column part locates the cell, so ORDERS.STATE sets the
                            // STATE cell of the active row to VALUE.
                            if (string.IsNullOrEmpty(fld) || fld.IndexOf(".")==-1)
                                continue;
                            string[] arr = Spliter.SplitString(fld, ".");
                            string mtableName = arr[0];
                            string mcolName = arr[1];
                            // When no cell comes back for the column, that assignment is skipped
                            // and the loop continues with the next row.
                            FarPoint.Win.Spread.Cell cellTagert = NormUtility.GetCellByColName(sheet, sheet.ActiveRowIndex, mcolName);
                            if (cellTagert != null)
                                cellTagert.Value = val;
                        }
                    }
                }
        }

        /// <summary>
        /// Replaces each detail-grid cell's text with its dictionary display value. It looks first
        /// in CustomCache under TABLE.COLUMN_value with the table name upper-cased, and otherwise
        /// asks NormUtility.GetDicValue; code 01 in column TYPE of table orders is looked up as
        /// ORDERS.TYPE_01.
        /// </summary>
        private void DetailDataGridView_CustomDrawCell(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            try
            {
                if (DetailDataGridControl.DataSource == null)
                    return;
                // Only a DataTable source carries the TableName that the lookup key is built from.
                if (!(DetailDataGridControl.DataSource is DataTable))
                    return;
                DataTable dt = DetailDataGridControl.DataSource as DataTable;
                // Display text is cleared first, so a null cell value shows as blank.
                e.DisplayText = "";
                string originValue = "";
                if (e.CellValue != null)
                {
                    originValue = e.CellValue.ToString();
                    e.DisplayText = e.CellValue.ToString();
                }

                string tableName = dt.TableName.ToUpper();
                string colName = e.Column.FieldName;
                string key = tableName + "." + colName + "_" + originValue;
                string result = originValue;
                if(ContextCache.Cache.CustomCache.ContainsKey(key))
                {
                    // A cached null entry leaves the raw value as the displayed text.
                    object obj = ContextCache.Cache.CustomCache[key];
                    if (obj != null)
                        result = obj.ToString();
                } 
                else
                {
                    bool canEdit = false;
                    // On a cache miss the dictionary lookup alone decides the text, and its result
                    // is shown as returned.
                    result = NormUtility.GetDicValue(tableName, colName, originValue, out canEdit);
                }
                e.DisplayText = result;
            }
            catch
            {
                // On any failure the raw value is shown when there is one, so a broken lookup does
                // not leave dictionary text half-applied.
                string originValue = "";
                if (e.CellValue != null)
                {
                    originValue = e.CellValue.ToString();
                    e.DisplayText = e.CellValue.ToString();
                }
            }
        }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Cyroto.Client.Selection selected = e.Node.Tag as Cyroto.Client.Selection;
            if(selected != null)
            {
                if (selected.TypeFlag != "@TOPNODE")
                    e.Node.TreeView.LabelEdit = false;
                else
                    e.Node.TreeView.LabelEdit = true;
            }
            // The tree's selection is published globally before any early exit, so it is recorded
            // even when RefrehsData is off.
            NormUtility.SetTreeGlobleValue(e.Node.TreeView);
            // With RefrehsData false, only the label-edit setting and the global tree value
            // change; no data is reloaded.
            if (!this.RefrehsData)
            {
                return;
            }
            TreeView tree = e.Node.TreeView;
            DialogResult result;
            if (e.Node.TreeView == this.NavigateTree && e.Node.Parent == null)
            {
                result = DialogResult.Yes;
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            SheetView sheet = null;
            // A dynamic-tree selection filters the sheet kept in that tree's Tag, which
            // GetDynamicTree sets. Otherwise the main input's active sheet is used, then the sub
            // input's.
            if (tree != null && tree == this.DynamicTree && (tree.Tag is SheetView))
            {
                sheet = tree.Tag as SheetView;
            }

            if (sheet == null)
            {
                if (MainCell != null)
                    sheet = MainCell.CellActiveSheet;
                else if (SubCell != null)
                    sheet = SubCell.CellActiveSheet;
            }

            // With no sheet to refresh, the selection has no effect on the data.
            if (sheet == null)
                return;
            //增加是否加载的信息提示
            if (NormUtility.TreeAfterSelectMessage)
            {
                // tag counts how many trees contribute a filter, so the prompt uses the measure
                // word for one node (个) or for several (些).
                int tag = 0;
                string tip = "";
                if (this.NavigateTree.SelectedNode != null)
                {
                    tip = "因为您选中了导航树【" + NavigateTree.SelectedNode.Text + "】节点";
                    tag++;
                }
                
                // The dynamic tree is counted only when it raised this event and its Tag is the
                // very sheet being refreshed.
                if (e.Node.TreeView == this.DynamicTree && DynamicTree.SelectedNode != null)
                {
                    if (DynamicTree.Tag is SheetView)
                    {
                        SheetView sv = DynamicTree.Tag as SheetView;
                        if (sv == sheet)
                        {
                            if(tip == "")
                                tip = "因为您选中了动态树【" + DynamicTree.SelectedNode.Text + "】节点";
                            else
                                tip = tip+ "和动态树【" + DynamicTree.SelectedNode.Text + "】节点";
                            tag++;
                        }
                    }
                }
                
                // The prompt asks whether to keep showing it: No turns it off for later
                // selections, Cancel abandons this refresh, and Yes continues.
                if (!string.IsNullOrEmpty(tip))
                {
                    string g = "些";
                    if (tag == 1)
                        g = "个";
                    tip = tip + "，所以本次操作将在这"+g+"节点下筛选数据。下次节点切换时还显示这个提示吗？";
                    result = MessageBoxs.ShowYesNoCancelAskMessage(tip);
                    if (result == DialogResult.No)
                        NormUtility.TreeAfterSelectMessage = false;
                    if (result == DialogResult.Cancel)
                        return;
                }
                    
            }
            // Unlike an active-sheet change, which passes no tree and false for the second and
            // last flags, a tree selection passes the tree and true for both.
            RefreshData(tree, sheet, false, true,"",true);
        }

        private void Tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        /// <summary>
        /// Records one edited cell as a pending change, mirrors it into the cached data,
        /// auto-saves, and notifies plug-ins before and after. It does nothing unless the form is
        /// in Editing status and the sheet is registered, and every exception is swallowed so a
        /// failing edit never reaches the spreadsheet control.
        /// </summary>
        public virtual void sheet_CellChanged(object sender, SheetViewEventArgs e)
        {
            if (DataEditStatus != EditStatus.Editing)
                return;

            SheetView sheet = sender as SheetView;
            if (!SheetInputFlag.ContainsKey(sheet))
                return;

            try
            {
                // CheckDataOpened guards against typing into a sheet whose record has not been
                // created or opened; the user is warned and the edit is not recorded.
                bool editFlag = CheckDataOpened(sheet);
                if (!editFlag)
                {
                    Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("数据尚未新建或者打开，不能编辑！请打开数据或者新建数据！");
                    return;
                }

                InputFlag flag = SheetInputFlag[sheet];
                // Even when that check passes, a missing DataID on the tool drops the change
                // silently.
                if (string.IsNullOrEmpty(flag.Tool.DataID))
                    return;

                // The change map is created on the first edit of this sheet.
                if (flag.DataChanges == null)
                {
                    flag.DataChanges = new Dictionary<string, object>();
                }

                int row = e.Row;
                int col = e.Column;
                // In grid mode, a column's binding is looked up at row 0, matching SetBackColor,
                // which paints a binding with X of -1 on row 0. In cell mode each cell carries its
                // own binding.
                if(flag.InputType == ViewType.GRID)
                {
                    row = 0;
                }
                INormTager tager = NormUtility.GetTager(sheet,row, col);
                // Cells without a table and column binding are not recorded.
                if (tager == null)
                    return;

                // The change key is TABLE#COLUMN#ID#row#column, so each cell of each record has
                // exactly one entry. An edit at row 3, column 5 of record A1 bound to ORDERS.QTY
                // gives ORDERS#QTY#A1#3#5. Cell mode takes the ID from the tool, and grid mode
                // takes it from the edited row's third-from-last column.
                string key = "";
                string dataID = "";
                if (flag.InputType == ViewType.CELL)
                {
                    dataID = flag.Tool.DataID;
                    key = tager.TABLENAME + "#" + tager.COLNAME + "#" + dataID + "#" + e.Row + "#" + e.Column;
                }
                else
                {
                    string gridDataID = sheet.Cells[e.Row, sheet.ColumnCount - 3].Text;
                    dataID = gridDataID;
                    key = tager.TABLENAME + "#" + tager.COLNAME + "#" + dataID + "#" + e.Row + "#" + e.Column;
                }

                try
                {
                    // Plug-ins receive the full form state. One that sets Handled at @BEFORE
                    // cancels recording, saving and the @AFTER call, while an exception thrown by
                    // a plug-in is ignored and the edit proceeds.
                    AddInArgs args = new AddInArgs();
                    args.ActiveCell = this.ActiveCell;
                    args.sheet = sheet;
                    args.SheetViewTableRelations = this.SheetViewTableRelations;
                    args.TableSheetViewRelations = this.TableSheetViewRelations;
                    args.TableRelationTree = this.TableRelationTree;
                    args.AllTableRelationTree = AutoItems.AllRelationTree;

                    args.SheetInputFlag = this.SheetInputFlag;
                    args.MainCell = this.MainCell;
                    args.SubCell = this.SubCell;
                    args.DataEditStatus = this.DataEditStatus;
                    args.Sender = this;
                    args.GUID = GUID;
                    args.BizID = BizID;
                    args.ViewID = ViewID;
                    args.DataID = dataID;
                    args.flag = flag;
                    args.ChangedCell = sheet.Cells[e.Row, e.Column];
                    OnInvokeDLLAddIn(args, "@SYSEVENT", "@MODIDATA", "@BEFORE");
                    if (args.Handled)
                    {
                        return;
                    }
                }
                catch
                {
                }


                // The value is read from the edited cell itself, not from the row-0 binding cell.
                // A null value becomes DBNull so it can be assigned to a DataRow column.
                object obj = sheet.Cells[e.Row, e.Column].Value;
                if (obj == null)
                    obj = DBNull.Value;

                // Repeated edits of the same cell overwrite the pending value, so only the latest
                // one is kept.
                if (flag.DataChanges.ContainsKey(key))
                {
                    flag.DataChanges[key] = obj;
                }
                else
                {
                    flag.DataChanges.Add(key, obj);
                }
                //编辑完览主表数据后刷新表单数据缓存

                    if (flag.Tool != null && flag.Tool.SheetData != null)
                    {
                        // The first table of SheetData is kept in step with the edit, so later
                        // reads of the cached form match the screen; if no row has this ID,
                        // nothing is mirrored.
                        DataRow[] rows = flag.Tool.SheetData.Tables[0].Select(" ID = '" + dataID + "'");
                        if (rows.Length > 0)
                        {
                            rows[0][tager.COLNAME] = obj;
                        }
                    }

                    if (flag.Tool != null && flag.Tool.IDData != null)
                    {
                        // IDData is checked for the column first, so a column it lacks is not
                        // mirrored there.
                        if (flag.Tool.IDData.Tables[0].Columns.Contains(tager.COLNAME))
                        {
                            DataRow[] rows = flag.Tool.IDData.Tables[0].Select(" ID = '" + dataID + "'");
                            if (rows.Length > 0)
                            {
                                rows[0][tager.COLNAME] = obj;
                            }
                        }
                    }
                

                // Writes the flag back under the same sheet key, as Cell_SelectionChanged also
                // does after changing its flag.
                SheetInputFlag[sheet] = flag;

                //默认为自动保存功能，如果想取消自动保存并在关闭窗体时激活保存提示信息，则自己覆盖Save方法并返回false
                Save(false);

                //增加对构建规范关系树与结构树的判断
                //只对表与表的关系才进行重新分类，增加性能
                if (NavigateTree != null && NavigateTree.SelectedNode != null)
                {
                    // Table 18 of the cached dictionary lists, for each tree, a SIGN of @TABLE and
                    // a DESCCOL of TABLE.COLUMN. The navigation tree is rebuilt only when the
                    // edited column is the one its nodes are labelled with, for example DESCCOL
                    // ORDERS.NAME and an edit to NAME.
                    string treeName = NavigateTree.Name;
                    DataTable tableTrees = ContextCache.Cache.TableDictionary.Tables[18];
                    DataRow[] drs = tableTrees.Select("TREENAME = '" + treeName + "' AND SIGN = '@" + tager.TABLENAME + "'");
                    if (drs.Length > 0)
                    {
                        string descCol = drs[0]["DESCCOL"].ToString();
                        // IndexOf greater than zero requires a non-empty table part before the
                        // dot.
                        if (descCol.IndexOf(".") > 0)
                        {
                            string[] arr = Spliter.SplitString(descCol, ".");
                            if (arr[1] == tager.COLNAME)
                            {
                                RefreshRelationTree(sheet, NavigateTree.SelectedNode);
                            }
                        }
                    }

                }

                try
                {
                    // The @AFTER notification runs after the save and the tree refresh, with the
                    // same argument set.
                    AddInArgs args = new AddInArgs();
                    args.ActiveCell = this.ActiveCell;
                    args.sheet = sheet;
                    args.SheetViewTableRelations = this.SheetViewTableRelations;
                    args.TableSheetViewRelations = this.TableSheetViewRelations;
                    args.TableRelationTree = this.TableRelationTree;
                    args.AllTableRelationTree = AutoItems.AllRelationTree;

                    args.SheetInputFlag = this.SheetInputFlag;
                    args.MainCell = this.MainCell;
                    args.SubCell = this.SubCell;
                    args.DataEditStatus = this.DataEditStatus;
                    args.Sender = this;
                    args.GUID = GUID;
                    args.BizID = BizID;
                    args.ViewID = ViewID;
                    args.DataID = dataID;
                    args.flag = flag;
                    args.ChangedCell = sheet.Cells[e.Row, e.Column];
                    OnInvokeDLLAddIn(args, "@SYSEVENT", "@MODIDATA", "@AFTER");
                    if (args.Handled)
                    {
                        return;
                    }
                }
                catch
                {
                }
            }
            catch { }
        }

        /// <summary>
        /// Tracks the active row of a grid-mode sheet. When the row changes, it loads that record's
        /// sub data into the sub input's sheet and updates the tool's current detail name.
        /// </summary>
        public virtual void Cell_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SheetView sheet = e.View.GetSheetView();

            if (sheet == null)
                return;
            if (!SheetInputFlag.ContainsKey(sheet))
                return;
            InputFlag flag = SheetInputFlag[sheet];
            if (flag.InputType != ViewType.GRID)
                return;
            // Moving within the same row is ignored, so sub data reloads only on a real row
            // change.
            if (flag.GridRowIndex == sheet.ActiveRowIndex)
                return;

            // GridRowIndex is updated before the SubCell check, so the row is remembered even when
            // there is no sub input.
            flag.GridRowIndex = sheet.ActiveRowIndex;
            SheetInputFlag[sheet] = flag;
            if (this.SubCell == null)
                return;
            SheetView subSheet =  this.SubCell.CellActiveSheet;
            // When the sub input shows this same sheet, loading the sheet into itself is skipped.
            if (subSheet != sheet)
                LoadSubData(sheet, subSheet);

            // The description control's tag names the column that identifies the row. The display
            // name comes from CustomCache under TABLE.COLUMN_value and falls back to the raw
            // value, and an empty cell clears the name.
            if(flag.Tool.CurrentDescriptionCtrl.Tag != null && flag.Tool.CurrentDescriptionCtrl.Tag is INormTager)
            {
                INormTager tager = flag.Tool.CurrentDescriptionCtrl.Tag as INormTager;
                object obj = NormUtility.GetCellDataByColName(sheet, sheet.ActiveRowIndex, tager.COLNAME);
                
                //根据主键从静态缓存中取出行名称
                if(obj != null)
                {
                    string key = tager.TABLENAME + "." + tager.COLNAME + "_" + obj.ToString();
                    string result = obj.ToString();
                    if(ContextCache.Cache.CustomCache.ContainsKey(key))
                    {
                        object objResult = ContextCache.Cache.CustomCache[key];
                        if (objResult != null)
                        {
                            result = objResult.ToString();
                        }
                    }
                    flag.Tool.CurrentDetailName = result;
                }
                else
                {
                    flag.Tool.CurrentDetailName = "";
                }
            }
        }

        /// <summary>
        /// Switching sheets reloads the new sheet's data with no tree filter.
        /// </summary>
        public virtual void Cell_ActiveSheetChanged(object sender, EventArgs e)
        {
            FpSpread cell = sender as FpSpread;
            if (cell == null || cell.ActiveSheet == null)
                return;
            
            TreeView tree = null;
            SheetView sheet = cell.ActiveSheet;
            RefreshData(tree,sheet, false,false,"",false);
        }

        /// <summary>
        /// Remembers which spreadsheet last had focus; ActiveCell feeds the plug-in arguments and
        /// GetDynamicTree.
        /// </summary>
        public virtual void Cell_GotFocus(object sender, EventArgs e)
        {
            ActiveCell = sender as FpSpread;
        }
        
        public virtual void Cell_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the record under the focused detail-grid row in a cell-mode sheet and keeps the
        /// navigator position in step. Saving is locked for the whole reload, and every exit path,
        /// including the catch, unlocks it.
        /// </summary>
        private void DetailDataGridView_FocusedRowChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                LockSave();
                // A negative handle means no data row is focused, so nothing is loaded.
                if (e.FocusedRowHandle < 0)
                {
                    UnLockSave();
                    return;
                }
                if (this.DetailDataGridControl.Tag == null || !(this.DetailDataGridControl.Tag is SheetView))
                {
                    UnLockSave();
                    return;
                }
                SheetView sheet = this.DetailDataGridControl.Tag as SheetView;
                // The grid's Tag must be a sheet registered in SheetInputFlag; otherwise the
                // indexer throws and the catch unlocks saving.
                InputFlag flag = SheetInputFlag[sheet];
                // Only cell-mode sheets are loaded from the detail grid.
                if (flag.InputType == ViewType.GRID)
                {
                    UnLockSave();
                    return;
                }
                SubToolBar tool = flag.Tool;
                // An open cell editor is committed first with saving unlocked, so the pending edit
                // can be recorded and saved before the sheet is rebound; saving is then locked
                // again.
                if (sheet.ActiveCell != null && sheet.ActiveCell.Editor != null)
                {
                    UnLockSave();
                    sheet.ActiveCell.Editor.StopEditing();

                    LockSave();
                }
                int handle = e.FocusedRowHandle;
                // The navigator's position follows the grid row handle, which assumes both list
                // the same rows in the same order.
                tool.Navigater.Buttons.CurrencyManager.Position = handle;
                DataRow dr = this.DetailDataGridView.GetDataRow(e.FocusedRowHandle);
                string id = "";
                if (dr != null)
                {
                    // A row without data leaves the ID empty for BindData.
                    id = dr["ID"].ToString();
                }
                //直接加载相应的数据
                BindData(sheet, tool.IDData, id, handle);

                UnLockSave();
            }
            catch
            {
                //LockSave期间不执行保存相关的操作
                UnLockSave();
            }
        }

        protected virtual void CellButtonClicking(Button b, ButtonArgs e)
        {
            try
            {
                AddInArgs args = new AddInArgs();
                args.ActiveCell = this.ActiveCell;
                // The sheet comes from the button's BindSheet, but only when some spreadsheet has
                // had focus.
                if(args.ActiveCell != null)
                    args.sheet = e.BindSheet;

                args.SheetViewTableRelations = this.SheetViewTableRelations;
                args.TableSheetViewRelations = this.TableSheetViewRelations;
                args.TableRelationTree = this.TableRelationTree;
                args.AllTableRelationTree = AutoItems.AllRelationTree;

                args.SheetInputFlag = this.SheetInputFlag;
                args.MainCell = this.MainCell;
                args.SubCell = this.SubCell;
                args.DataEditStatus = this.DataEditStatus;
                args.Sender = this;
                args.GUID = GUID;
                args.BizID = BizID;
                args.ViewID = ViewID;

                //修复2012年3月15日14:43:32此窗体无DataID的bug
                if (args.sheet != null && SheetInputFlag.ContainsKey(args.sheet))
                {
                    InputFlag flag = SheetInputFlag[args.sheet];
                    args.flag = flag;
                    args.DataID = flag.Tool.DataID;
                }
                if (args.sheet != null)
                    args.ChangedCell = args.sheet.ActiveCell;

                // The button's own metadata is copied so plug-ins know which bound column and
                // reference setting raised the click.
                args.TableName = e.TableName;
                args.ColName = e.ColName;
                args.CellValue = e.CellValue;
                args.REFFormular = e.REFFormular;
                args.DispType = e.DispType;
                args.REFType = e.REFType;
                args.Tool = e.Container;
                OnInvokeDLLAddIn(args, "@SYSEVENT", "@DATABUTTON", "@BEFORE");
                if (args.Handled)
                {
                    return;
                }
            }
            catch
            {
            }
        }
        protected virtual void CellButtonClicked(Button b, ButtonArgs e)
        {
            try
            {
                AddInArgs args = new AddInArgs();
                args.ActiveCell = this.ActiveCell;
                if (args.ActiveCell != null)
                    args.sheet =  e.BindSheet;

                args.SheetViewTableRelations = this.SheetViewTableRelations;
                args.TableSheetViewRelations = this.TableSheetViewRelations;
                args.TableRelationTree = this.TableRelationTree;
                args.AllTableRelationTree = AutoItems.AllRelationTree;

                args.SheetInputFlag = this.SheetInputFlag;
                args.MainCell = this.MainCell;
                args.SubCell = this.SubCell;
                args.DataEditStatus = this.DataEditStatus;
                
                args.Sender = this;
                args.GUID = GUID;
                args.BizID = BizID;
                args.ViewID = ViewID;
                
                //修复2012年3月15日14:43:32此窗体无DataID的bug
                if (args.sheet != null && SheetInputFlag.ContainsKey(args.sheet))
                {
                    InputFlag flag = SheetInputFlag[args.sheet];
                    args.flag = flag;
                    args.DataID = flag.Tool.DataID;
                }
                if (args.sheet != null)
                    args.ChangedCell = args.sheet.ActiveCell;

                args.TableName = e.TableName;
                args.ColName = e.ColName;
                args.CellValue = e.CellValue;
                args.REFFormular = e.REFFormular;
                args.DispType = e.DispType;
                args.REFType = e.REFType;
                args.Tool = e.Container;
                OnInvokeDLLAddIn(args, "@SYSEVENT", "@DATABUTTON", "@AFTER");
                if (args.Handled)
                {
                    return;
                }
            }
            catch
            {
            }
        }

        protected override bool LoadInputView(string id)
        {
            try
            {
                try
                {
                    AddInArgs args = new AddInArgs();
                    args.Sender = this;
                    args.GUID = GUID;
                    args.BizID = BizID;
                    args.ViewID = id;
                    OnInvokeDLLAddIn(args, "@SYSEVENT", "@OPENVIEW", "@BEFORE");
                    if (args.Handled)
                    {
                        return false;
                    }
                }
                catch
                {
                }
                // Status tips bracket the load, and CloseTip runs on both the normal path and the
                // failure path.
                ToolTipUtility.ShowTip("正在打开样式，请稍后...");
                bool handled = base.LoadInputView(id);
                ToolTipUtility.ShowTip("正在初始化数据，请稍后...");
                if (handled)
                {
                    if (this.MainCell != null && this.MainCell.Cell != null)
                        this.MainCell.Cell.Enabled = false;
                    if (this.SubCell != null && this.SubCell.Cell != null)
                        this.SubCell.Cell.Enabled = false;

                    SetOtherActions();
                }
                ToolTipUtility.CloseTip();
                //Fix2012-3-31 12:29:15修改加载规范模板数据时候再次校验数据完整性,此时数据应该是完整的
                Dirty = false;
                try
                {
                    AddInArgs args = new AddInArgs();
                    args.ActiveCell = this.ActiveCell;
                    // The @AFTER sheet is whichever sheet the focused spreadsheet shows, if any
                    // spreadsheet has had focus.
                    if (args.ActiveCell != null)
                        args.sheet = args.ActiveCell.ActiveSheet;
                            
                    args.SheetViewTableRelations = this.SheetViewTableRelations;
                    args.TableSheetViewRelations = this.TableSheetViewRelations;
                    args.TableRelationTree = this.TableRelationTree;
                    args.AllTableRelationTree = AutoItems.AllRelationTree;

                    args.SheetInputFlag = this.SheetInputFlag;
                    args.MainCell = this.MainCell;
                    args.SubCell = this.SubCell;
                    args.DataEditStatus = this.DataEditStatus;
                    args.Sender = this;
                    args.GUID = GUID;
                    args.BizID = BizID;
                    args.ViewID = id;
                    OnInvokeDLLAddIn(args, "@SYSEVENT", "@OPENVIEW", "@AFTER");
                    if (args.Handled)
                    {
                        return true;
                    }
                }
                catch
                {
                }
                return handled;
            }
            catch
            {
                ToolTipUtility.CloseTip();
                return false;
            }
        }

        /// <summary>
        /// Restores this view's saved dock layout for the logged-in user from cfg\Docks under the
        /// startup folder, in a file named user_viewID.dc; user admin and view V1 read
        /// cfg\Docks\admin_V1.dc. It returns false for no view, no file, an empty file or any
        /// error, and true once the UTF-8 text has been applied.
        /// </summary>
        protected override bool SetLayoutInfo()
        {
            try
            {
                if (string.IsNullOrEmpty(ViewID))
                {
                    return false;
                }

                string cfgFolder = Application.StartupPath + "\\cfg\\Docks\\";
                string path = cfgFolder + ContextCache.ClientLoginInfos.ClientLoginInfo.UserName + "_" + this.ViewID + ".dc";
                if (!System.IO.File.Exists(path))
                {
                    return false;
                }
                byte[] bytes = FileIO.ReadFileToBytes(path);
                if (bytes == null || bytes.Length == 0)
                {
                    return false;
                }
                string layoutString = System.Text.Encoding.UTF8.GetString(bytes);
                DataSet ds;
                NormUtility.SetMainSubInputUILayout(this, layoutString, out ds);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds everything that depends on the loaded view in a fixed order. Relations are
        /// cleared before GetRelationDic refills them, the relation and dynamic trees are built
        /// from them, colours are reset, and the top record is opened last, all while saving is
        /// locked.
        /// </summary>
        protected virtual void SetOtherActions()
        {
            LockSave();
            ToolTipUtility.ShowTip("正在初始化关系字典，请稍后...");
            ClearRelationDictionary();
            GetRelationDic();
            this.GetRelationTree();
            GetDynamicTree();
            SetBackColor();

            ToolTipUtility.ShowTip("正在初始化数据，请稍后...");
            DefaultOpenTopData();
            UnLockSave();
        }

        /// <summary>
        /// Configures the dynamic tree from the view's stored TREESTRUCT document in
        /// SYS_NORM_DYNAMICTREE, either as a tree over a referenced table (REF_SHEET) or over a
        /// dictionary class (REF_DICTIONARY), then ties the tree to the focused sheet. Errors are
        /// swallowed and leave the tree as it was.
        /// </summary>
        private void GetDynamicTree()
        {
            try
            {
                bool hasData = DataUtility.HaveBinaryFile("SYS_NORM_DYNAMICTREE", "TREESTRUCT", ViewID);
                if (hasData)
                {
                    byte[] bytes = DataUtility.GetBinaryData("SYS_NORM_DYNAMICTREE", "ID", ViewID, "TREESTRUCT", 1024 * 10);
                    // The stored bytes are decoded as UTF-8 XML, whose DOCUMENTTYPE node selects
                    // the kind of tree.
                    string content = System.Text.Encoding.UTF8.GetString(bytes);
                    if (string.IsNullOrEmpty(content))
                        return;
                    string type = XmlCoder.GetFistNodeInnerText(content, "DOCUMENTTYPE");
                    if (type == "REF_SHEET")
                    {
                        string dnodeContent = XmlCoder.GetFistNodeInnerText(content, "CONTENT");
                        DataSet ds = NormUtility.DeSerializeLinkMark(dnodeContent);
                        string key = "";
                        // The core column is the FROMCOL of the row whose ISCORECOL is true. If
                        // several rows are marked the last one wins, and if none is marked the key
                        // stays empty.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string fromCol = ds.Tables[0].Rows[i]["FROMCOL"].ToString();
                            string toCol = ds.Tables[0].Rows[i]["TOCOL"].ToString();
                            string isCoreCol = ds.Tables[0].Rows[i]["ISCORECOL"].ToString();
                            if (isCoreCol.ToLower().Trim() == "true")
                            {
                                key = fromCol;
                            }
                        }
                        // The first row of the second table names the source table. The tree is
                        // named BIZ_NRM_TREE_ plus that name, for example BIZ_NRM_TREE_ORDERS, and
                        // uses the table's description when one exists.
                        string mFromTableName = ds.Tables[1].Rows[0]["FROMTABLENAME"].ToString();
                        string mToTableName = ds.Tables[1].Rows[0]["TOTABLENAME"].ToString();
                        string mTreeName = "BIZ_NRM_TREE_" + mFromTableName;
                        string mDescription = mTreeName;
                        string temp = Cyroto.Client.BizCommon.GetTableDesc(mFromTableName);
                        if (!string.IsNullOrEmpty(temp))
                            mDescription = temp;

                        //添加树类型与树描述,否则调用该树的Tag没有值
                        DataTable trees = ContextCache.Cache.TableDictionary.Tables[17];
                        // A tree definition is added to table 17 of the cached dictionary only if
                        // none with this name exists, so reopening the view does not duplicate it.
                        DataRow[] drTree = trees.Select("TREENAME = '" + mTreeName + "'");
                        if (drTree.Length == 0)
                        {
                            DataRow dr = trees.NewRow();
                            dr["ID"] = System.Guid.NewGuid().ToString();
                            dr["TREETYPE"] = "0000";
                            dr["TREENAME"] = mTreeName;
                            dr["DESCRIPTION"] = mDescription;
                            trees.Rows.Add(dr);
                        }

                        DataTable tableTrees = ContextCache.Cache.TableDictionary.Tables[18];
                        // Likewise, one table-tree row is added per tree name: nodes are coded and
                        // ordered by the table's SYSTEM_DEFAULT_NORM_CODE column and labelled by
                        // the core column. sheet_CellChanged finds this row through SIGN and
                        // DESCCOL.
                        DataRow[] drs = tableTrees.Select("TREENAME = '" + mTreeName + "'");
                        if (drs.Length == 0)
                        {
                            DataRow dr = tableTrees.NewRow();
                            dr["ID"] = System.Guid.NewGuid().ToString();
                            dr["SIGN"] = "@" + mFromTableName;
                            dr["TREENAME"] = mTreeName;
                            dr["CODECOL"] = mFromTableName + ".SYSTEM_DEFAULT_NORM_CODE";
                            dr["DESCCOL"] = mFromTableName + "." + key;
                            dr["ODER"] = 0;
                            dr["IMAGEINDEX"] = 0;
                            dr["ORDERCOL"] = dr["CODECOL"];
                            tableTrees.Rows.Add(dr);
                        }

                        if (!string.IsNullOrEmpty(mTreeName))
                        {
                            // The tree is bound through 关联表单 to a one-entry SheetSet that names
                            // the generated tree.
                            SheetSet set = new SheetSet();
                            set.Sheets = new SheetSetTager[1];
                            set.Sheets[0].TreeName = mTreeName;
                            this.DynamicTree.关联表单 = set;
                        }
                    }
                    if (type == "REF_DICTIONARY")
                    {
                        // For a dictionary tree, the CODE node gives the dictionary class; an
                        // empty code leaves the tree unbound.
                        string dictionaryKey = XmlCoder.GetFistNodeInnerText(content, "CODE");
                        if (!string.IsNullOrEmpty(dictionaryKey))
                        {
                            SheetSet set = new SheetSet();
                            set.Sheets = new SheetSetTager[1];
                            set.Sheets[0].DicTree = true;
                            set.Sheets[0].DICCLASS = dictionaryKey;
                            this.DynamicTree.关联表单 = set;
                        }

                    }
                    // Whichever sheet has focus at load time becomes the dynamic tree's filter
                    // target, which Tree_AfterSelect reads back from Tag; the tooltip names that
                    // sheet.
                    if (this.ActiveCell != null)
                    {
                        this.DynamicTree.Tag = this.ActiveCell.ActiveSheet;
                        NormUtility.PublicToolTipController.SetToolTip(this.DynamicTree, "该动态树筛选对象是："+this.ActiveCell.ActiveSheet.SheetName+"，点击右键菜单【打开数据】可以筛选数据");
                    }
                    //按跟踪规范 V1.3 版 （2011 年 11 月 7 日） 原则 8：应用程序初始化的时候指定动态树tab为默认打开tab，否则取子规范动态树数据的时候查询条件发生变化。

                    this.TabControl_Trees.SelectedIndex = 0;
                    this.TabControl_Trees.SelectedTab = this.tabPage_NaveTreePage;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Empties the sheet-to-flag map, both sheet and table relation maps, and the relation
        /// tree, so a reload starts with no stale sheets. GetRelationDic must run afterwards to
        /// refill them.
        /// </summary>
        public override void ClearRelationDictionary()
        {
            SheetInputFlag.Clear();
            SheetViewTableRelations.Clear();
            TableSheetViewRelations.Clear();
            TableRelationTree.Nodes.Clear();
        }

        /// <summary>
        /// Resets every bound cell of each related sheet to that sheet's default back colour.
        /// Sheets with no rows are skipped, and a binding whose X is -1 is painted on row 0.
        /// </summary>
        protected virtual void SetBackColor()
        {
            SheetView[] sheets = new SheetView[SheetViewTableRelations.Keys.Count];
            SheetViewTableRelations.Keys.CopyTo(sheets, 0);
            for (int i = 0; i < sheets.Length; i++)
                {
                    if (sheets[i].RowCount == 0)
                        continue;
                    System.Collections.Generic.List<INormTager> list = NormUtility.GetNormColumns(sheets[i]);
                    for (int j = 0; j < list.Count; j++)
                    {
                        int row = list[j].X;
                        int col = list[j].Y;
                        if (row == -1)
                            row = 0;
                        sheets[i].Cells[row, col].BackColor = sheets[i].DefaultStyle.BackColor;
                    }
                }
           
        }

        /// <summary>
        /// Relation dictionaries come only from GetSheetAndTableRelations here; a derived form can
        /// override this to add more before SetOtherActions builds the trees.
        /// </summary>
        protected virtual void GetRelationDic()
        {
            GetSheetAndTableRelations();           
        }
    }
}
