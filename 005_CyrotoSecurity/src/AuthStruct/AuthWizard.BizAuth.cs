/*
 * Drives the permission wizard's grid and list pages. It builds the business-item sheet from two
 * service queries, keeps tick state in FarPoint sheets, arranges a module's functions into
 * list-view groups, and saves business-item rights for the node picked in BizTreeView. Tick state
 * lives only in cell Tags, which SetCellTag sets to 1 or null and GetCellTag reads, so every
 * choose-all and reverse routine goes through those helpers and finds its column by a string
 * column Tag. Module functions come either from OrganizerManager or from the opened module's
 * UIActions, and InitListViewGroups mirrors the list's groups into ModuleTreeView. Regrouping by
 * toolbar, by drag within the list or by drop onto a tree node always ends in setting
 * ListViewItem.Group, with the fields myDragItem and mytempDragItem carrying the drag between
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using IS.VELVETO.WinUI.Wizard;
using System.Drawing;
using System.Data;
using IS.VELVETO.WinUI.DataExpress.Grid;
using FarPoint.Win.Spread.Model;

namespace Cyroto.Security.AuthStruct
{
    public partial class AuthWizard : Cyroto.Client.BizUI.UIBase.WizardBase
    {
        #region 业务授权
        /// <summary>
        /// Shows only a warning message; nothing is saved here.
        /// </summary>
        private void DataAuthSave()
        {
            Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("数据授权暂时不可用");
        }       
        private void SaveBizAuth()
        {
            // A save needs a concrete authorisation target: with no selection, or with the tree's
            // root node selected, it only colours the hint blue and beeps.
            if (BizTreeView.SelectedNode == null || BizTreeView.SelectedNode.Parent == null)
            {
                BizLabel.ForeColor = System.Drawing.Color.Blue;
                BizLabel.Text = "说明：请选择一个授权对象...";
                System.Media.SystemSounds.Beep.Play();
            }
            else
            {
                BizLabel.ForeColor = System.Drawing.Color.Black;
                BizLabel.Text = "说明：正在保存...";
                // Update repaints the label at once, because SaveAuthInfo runs on the UI thread
                // and the 'saving' text would otherwise not appear until it returned.
                BizLabel.Update();

                // The node's Tag is expected to hold a Selection, and its TypeFlag and Value
                // identify the role or user whose business-item rights are stored.
                Cyroto.Client.Selection selection = BizTreeView.SelectedNode.Tag as Cyroto.Client.Selection;
                BizAuthManager.SaveAuthInfo(selection.TypeFlag, selection.Value);

                BizLabel.ForeColor = System.Drawing.Color.Black;
                BizLabel.Text = "说明：保存完成。";

                System.Windows.Forms.MessageBox.Show("保存完成！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region 功能模块配置

        private void ModuleAuthReverseChoose()
        {
            int colIndex;
            foreach (Row row in this.ModuleSpread_Sheet1.Rows)
            {
                // The column is looked up inside the loop, so a sheet with no rows never throws,
                // even when no column carries the @ItemTag tag.
                colIndex = this.GetSpreadColumnIndex(this.ModuleSpread_Sheet1, "@ItemTag");
                if (colIndex == -1) throw new Exception("列标记 ‘@ItemTag’ 无效！");
                this.SetCellTag(this.ModuleSpread_Sheet1.Cells[row.Index, colIndex]);
            }

            ModuleLabel2.ForeColor = System.Drawing.Color.Black;
            ModuleLabel2.Text = "说明：反向选择所有的项。";
        }

        /// <summary>
        /// Same loop as the reverse choice, but it forces every row ticked, so rows that are
        /// already ticked stay ticked.
        /// </summary>
        private void ModuleAuthChooseAll()
        {
            int colIndex;
            foreach (Row row in this.ModuleSpread_Sheet1.Rows)
            {
                colIndex = this.GetSpreadColumnIndex(this.ModuleSpread_Sheet1, "@ItemTag");
                if (colIndex == -1) throw new Exception("列标记 ‘@ItemTag’ 无效！");
                this.SetCellTag(this.ModuleSpread_Sheet1.Cells[row.Index, colIndex], true);
            }

            ModuleLabel2.ForeColor = System.Drawing.Color.Black;
            ModuleLabel2.Text = "说明：全选选中所有的项。";
        }

        /// <summary>
        /// 移动功能模块
        /// </summary>
        private void MoveModuleTo()
        {
            //查找表格或组列表
            ToolStripComboBox groupListComboBox = null;
            // Searches only the toolbar's direct items (searchAllChildren is false) for the item
            // named GroupList.
            ToolStripItem[] comboxItems = this.ModuleToolStrip.Items.Find("GroupList", false);
            if (comboxItems.Length > 0)
            {
                groupListComboBox = comboxItems[0] as ToolStripComboBox;
            }

            // Nothing moves unless the combo exists and has a selection; otherwise the hint turns
            // blue and the system beeps.
            if (groupListComboBox != null && groupListComboBox.SelectedIndex != -1)
            {
                foreach (ListViewItem item in this.ModuleListView.SelectedItems)
                {
                    // An entry that isn't a ListViewGroup casts to null, and such items fall back
                    // to the default group.
                    item.Group = groupListComboBox.SelectedItem as ListViewGroup;
                    if(item.Group==null) item.Group= GetDefaultGroup(this.ModuleListView);
                }
            }
            else
            {
                ModuleLabel.ForeColor = System.Drawing.Color.Blue;
                ModuleLabel.Text = "请在列表中选择一个分组。";
                System.Media.SystemSounds.Beep.Play();
            }
        }
        /// <summary>
        /// Deleting keeps the items in the list and only moves them back into the default group, so
        /// they can be regrouped later.
        /// </summary>
        private void DeleteModuleItem()
        {
            foreach (ListViewItem item in this.ModuleListView.SelectedItems)
            {
                item.Group =  GetDefaultGroup(this.ModuleListView); 
            }
        }
        #endregion

        #region 列功能配置
        /// <summary>
        /// 反向选择所有的列
        /// </summary>
        private void ColumnReverseChoose()
        {
            // Each row toggles its @Browse tick and its @Edit tick independently, so a row with
            // only @Browse ticked ends with only @Edit ticked.
            int colIndex;
            foreach (Row row in this.ColumnSpread_Sheet1.Rows)
            {
                colIndex = this.GetSpreadColumnIndex(this.ColumnSpread_Sheet1, "@Browse");
                if (colIndex == -1) throw new Exception("列标记 ‘@Browse’ 无效！");
                this.SetCellTag(this.ColumnSpread_Sheet1.Cells[row.Index, colIndex]);
                colIndex = this.GetSpreadColumnIndex(this.ColumnSpread_Sheet1, "@Edit");
                if (colIndex == -1) throw new Exception("列标记 ‘@Edit’ 无效！");
                this.SetCellTag(this.ColumnSpread_Sheet1.Cells[row.Index, colIndex]);
            }

            ColumnLabel.ForeColor = System.Drawing.Color.Black;
            ColumnLabel.Text = "说明：反向选择所有的项。";
        }

        /// <summary>
        /// 选择所有列
        /// </summary>
        private void ColumnChooseAll()
        {
            // Forces both the @Browse and the @Edit ticks on for every row, whatever they held
            // before.
            int colIndex;
            foreach (Row row in this.ColumnSpread_Sheet1.Rows)
            {
                colIndex = this.GetSpreadColumnIndex(this.ColumnSpread_Sheet1, "@Browse");
                if (colIndex == -1) throw new Exception("列标记 ‘@Browse’ 无效！");
                this.SetCellTag(this.ColumnSpread_Sheet1.Cells[row.Index, colIndex], true);

                colIndex = this.GetSpreadColumnIndex(this.ColumnSpread_Sheet1, "@Edit");
                if (colIndex == -1) throw new Exception("列标记 ‘@Edit’ 无效！");
                this.SetCellTag(this.ColumnSpread_Sheet1.Cells[row.Index, colIndex], true);
            }

            ColumnLabel.ForeColor = System.Drawing.Color.Black;
            ColumnLabel.Text = "说明：全选选中所有的项。";
        } 
        #endregion

        #region 业务信息
        private void BizReverseChoose()
        {
            int colIndex;
            foreach (Row row in this.BizSpread_Sheet1.Rows)
            {
                colIndex = this.GetSpreadColumnIndex(this.BizSpread_Sheet1, "@Tag");
                if (colIndex == -1) throw new Exception("列标记 ‘@Tag’ 无效！");

                this.SetCellTag(this.BizSpread_Sheet1.Cells[row.Index, colIndex]);
            }

            BizLabel.ForeColor = System.Drawing.Color.Black;
            BizLabel.Text = "说明：反向选择所有的项。";
        }

        private void BizChooseAll()
        {
            int colIndex;
            foreach (Row row in this.BizSpread_Sheet1.Rows)
            {
                colIndex = this.GetSpreadColumnIndex(this.BizSpread_Sheet1, "@Tag");
                if (colIndex == -1) throw new Exception("列标记 ‘@Tag’ 无效！");

                this.SetCellTag(this.BizSpread_Sheet1.Cells[row.Index, colIndex], true);
            }

            BizLabel.ForeColor = System.Drawing.Color.Black;
            BizLabel.Text = "说明：全选选中所有的项。";
        }
        #endregion

        #region 工作区代码 
        /// <summary>
        /// Collects the tick cells covered by the MyCellRange selection, one per selected row:
        /// column 2 for BizSpread and ModuleSpread, columns 2 and 3 for ColumnSpread. Example: Row
        /// 5, RowCount 3, Column 1, ColumnCount 2 yields cells (5,2), (6,2) and (7,2). A null range
        /// or any other spread yields an empty array.
        /// </summary>
        private Cell[] GetCells(FarPoint.Win.Spread.FpSpread Spread)
        {
            System.Collections.Generic.List<Cell> cells = new System.Collections.Generic.List<Cell>();
            if (MyCellRange == null) return cells.ToArray();

            if (Spread == this.BizSpread || Spread == this.ModuleSpread)
            {
                if (MyCellRange.Column <= 2 && MyCellRange.Column + MyCellRange.ColumnCount > 2)
                {
                    for (int i = 0; i < MyCellRange.RowCount; i++)
                    {
                        cells.Add(Spread.ActiveSheet.Cells[MyCellRange.Row + i, 2]);
                    }
                }
            }
            else if (Spread == this.ColumnSpread)
            {
                if (MyCellRange.Column <= 2 && MyCellRange.Column + MyCellRange.ColumnCount > 2)
                {
                    for (int i = 0; i < MyCellRange.RowCount; i++)
                    {
                        cells.Add(Spread.ActiveSheet.Cells[MyCellRange.Row + i, 2]);
                    }
                }

                // Column 2 cells are added before column 3 cells, so a range covering both columns
                // returns 2 × RowCount cells, grouped by column rather than by row.
                if (MyCellRange.Column <= 3 && MyCellRange.Column + MyCellRange.ColumnCount > 3)
                {
                    for (int i = 0; i < MyCellRange.RowCount; i++)
                    {
                        cells.Add(Spread.ActiveSheet.Cells[MyCellRange.Row + i, 3]);
                    }
                }
            }

            return cells.ToArray();
        }
        /// <summary>
        /// Counts DataSpread_Sheet1 rows whose column-1 CellTagInfo matches both the group code and
        /// the item code. Rows with a null Tag are skipped, and every other Tag in that column must
        /// be a CellTagInfo for the cast to succeed.
        /// </summary>
        private int GetColumnCount(string GroupCode, string ColumnCode)
        {
            int count = 0;
            foreach (Row row in this.DataSpread_Sheet1.Rows)
            {
                if (this.DataSpread_Sheet1.Cells[row.Index, 1].Tag == null) continue;
                CellTagInfo tag = (CellTagInfo)this.DataSpread_Sheet1.Cells[row.Index, 1].Tag;
                if (tag.CatlogCode == GroupCode && tag.ItemCode == ColumnCode) count++;
            }
            return count;
        }

        /// <summary>
        /// Returns the index of the first DataSpread_Sheet1 row whose column-1 tag has the given
        /// CatlogCode. When no row matches it returns 0, the same value as a match on the first
        /// row.
        /// </summary>
        private int GetGroupIndex(string GroupCode)
        {
            int returnIndex = 0;
            foreach (Row row in this.DataSpread_Sheet1.Rows)
            {
                if (this.DataSpread_Sheet1.Cells[row.Index, 1].Tag == null) continue;
                CellTagInfo tag = (CellTagInfo)this.DataSpread_Sheet1.Cells[row.Index, 1].Tag;
                if (tag.CatlogCode == GroupCode) { returnIndex = row.Index; break; }
            }
            return returnIndex;
        }

        /// <summary>
        /// Finds the row whose key column (ColumnTag) matches TagInfo and returns that row's cell
        /// in the ChooseColumnTag column, or null when no row matches. Both columns are found by
        /// case-insensitive string Tag, and a missing one throws.
        /// </summary>
        public Cell GetSpreadCell(FarPoint.Win.Spread.SheetView sheetView, string ColumnTag, string TagInfo, string ChooseColumnTag)
        {
            int colIndex1 = -1;
            foreach (Column col in sheetView.Columns)
            {
                if (col.Tag is string && col.Tag.ToString().ToLower() == ColumnTag.ToLower()) { colIndex1 = col.Index; break; }
            }

            int colIndex2 = -1;
            foreach (Column col in sheetView.Columns)
            {
                if (col.Tag is string && col.Tag.ToString().ToLower() == ChooseColumnTag.ToLower()) { colIndex2 = col.Index; break; }
            }

            if (colIndex1 == -1) throw new Exception("列标记 ‘" + ColumnTag + "’ 无效！");
            if (colIndex2 == -1) throw new Exception("列标记 ‘" + ChooseColumnTag + "’ 无效！");
            foreach (Row row in sheetView.Rows)
            {
                // An int key Tag matches by its text, so Tag 1 matches TagInfo "1"; a CellTagInfo
                // key matches on ItemCode, and other Tags are ignored. The first matching row
                // wins.
                if (sheetView.Cells[row.Index, colIndex1].Tag is int && sheetView.Cells[row.Index, colIndex1].Tag.ToString() == TagInfo)
                {
                    return sheetView.Cells[row.Index, colIndex2];
                }
                else if (sheetView.Cells[row.Index, colIndex1].Tag is CellTagInfo)
                {
                    CellTagInfo tagInfo = (CellTagInfo)sheetView.Cells[row.Index, colIndex1].Tag;
                    if (tagInfo.ItemCode == TagInfo) return sheetView.Cells[row.Index, colIndex2];
                }
            }
            return null;
        }
        /// <summary>
        /// Unticks every row in the column named by ColumnTag and throws if no column carries that
        /// tag.
        /// </summary>
        public void CancelChooseItems(FarPoint.Win.Spread.SheetView sheetView, string ColumnTag)
        {
            int colIndex = GetSpreadColumnIndex(sheetView, ColumnTag);
            if (colIndex == -1) throw new Exception("列标记 ‘" + ColumnTag + "’ 无效！");

            foreach (Row row in sheetView.Rows)
            {
                this.SetCellTag(sheetView.Cells[row.Index, colIndex], false);
                sheetView.Cells[row.Index, colIndex].Text = "";
            }
        }
        /// <summary>
        /// Column lookup shared by all tick routines: it returns the first column whose string Tag
        /// equals ColumnTag ignoring case, or -1. Non-string Tags never match.
        /// </summary>
        public int GetSpreadColumnIndex(FarPoint.Win.Spread.SheetView sheetView, string ColumnTag)
        {
            int colIndex = -1;
            foreach (Column col in sheetView.Columns)
            {
                if (col.Tag is string && (col.Tag.ToString()).ToLower() == ColumnTag.ToLower()) { colIndex = col.Index; break; }
            }
            return colIndex;
        }

        /// <summary>
        /// 切换cell的tag值（在是否打ü和空字符串之间切换,ChooseBox）
        /// </summary>
        /// <param name="cell"></param>
        public void SetCellTag(FarPoint.Win.Spread.Cell cell)
        {
            // A null Tag means unticked; any other Tag, not only 1, counts as ticked and is
            // cleared. The blue ForeColor is left in place when clearing.
            if (cell.Tag == null)
            {
                // Character code 252 is written in the cell's own font; InitBizData sets that font
                // on the business-item tick column.
                cell.Text = ((char)252).ToString();
                cell.ForeColor = System.Drawing.Color.Blue;
                cell.Tag = 1;
            }
            else
            {
                cell.Text = "";
                cell.Tag = null;
            }
        }

        /// <summary>
        /// 有选择框的SheetView设置打钩
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="bShow"></param>
        public void SetCellTag(FarPoint.Win.Spread.Cell cell, bool bShow)
        {
            // Unlike the toggle, this sets the state outright, so repeated calls with the same
            // flag change nothing.
            if (bShow)
            {
                cell.Text = ((char)252).ToString();
                cell.ForeColor = System.Drawing.Color.Blue;
                cell.Tag = 1;
            }
            else
            {
                cell.Text = "";
                cell.Tag = null;
            }
        }
        /// <summary>
        /// 获取有选择框的SheetView设置打钩
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public bool GetCellTag(Cell cell)
        {
            // Only null versus non-null matters, matching how both SetCellTag overloads mark
            // state.
            return (cell.Tag != null) ? true : false;
        }
        /// <summary>
        /// 插入业务分类和业务项
        /// </summary>
        /// <param name="sheetView"></param>
        /// <param name="CatlogName"></param>
        /// <param name="BizItems"></param>
        /// <param name="BizItemCodes"></param>
        /// <param name="BizItemTypeFlags"></param>
        /// <param name="BizCatlogCode"></param>
        public void InsertBizCatlogAndBizItem(FarPoint.Win.Spread.SheetView sheetView, string CatlogName, string[] BizItems, string[] BizItemCodes, string[] BizItemTypeFlags, string BizCatlogCode)
        {

            // Items are inserted at row 0, pushing earlier rows down, so each call places its
            // category above the ones added before. Example: category A with 3 items, then B with
            // 2, leaves B in rows 0-1 and A starting at row 2. BizItemCodes and BizItemTypeFlags
            // must be at least as long as BizItems.
            if (BizItems != null && BizItems.Length > 0)
            {
                sheetView.Rows.Add(0, BizItems.Length);
                for (int i = 0; i < BizItems.Length; i++)
                {
                    sheetView.Cells[i, 1].Text = BizItems[i];
                    CellTagInfo cellTagInfo = new CellTagInfo();
                    cellTagInfo.ItemCode = BizItemCodes[i];
                    cellTagInfo.CatlogCode = BizCatlogCode;
                    cellTagInfo.ItemTypeFlag = BizItemTypeFlags[i];
                    sheetView.Cells[i, 1].Tag = cellTagInfo;
                }

                // Column 0 is spanned over the category's item rows and shows the category name,
                // with the category code as its Tag.
                sheetView.AddSpanCell(0, 0, BizItems.Length, 1);
                sheetView.Cells[0, 0].Text = CatlogName;
                sheetView.Cells[0, 0].Tag = BizCatlogCode;
            }
            else
            {
                // A category with no items, or with null BizItems, still gets one row showing its
                // name, with a null Tag in column 0 and no item tag in column 1.
                sheetView.Rows.Add(0, 1);
                sheetView.Cells[0, 0].Text = CatlogName;
                sheetView.Cells[0, 0].Tag = null;
            }
        }

        public void InitBizData()
        {
            BizSpread_Sheet1.Columns.Count = 3;
            BizSpread_Sheet1.Columns[0].Label = "业务分类";
            BizSpread_Sheet1.Columns[1].Label = "业务分项";
            BizSpread_Sheet1.Columns[2].Label = "选择";

            BizSpread_Sheet1.Columns[0].Width = 80;
            BizSpread_Sheet1.Columns[1].Width = 150;
            BizSpread_Sheet1.Columns[2].Width = 50;

            BizSpread_Sheet1.Columns[0].Tag = "@Catlog";
            BizSpread_Sheet1.Columns[1].Tag = "@Item";
            BizSpread_Sheet1.Columns[2].Tag = "@Tag";

            BizSpread_Sheet1.Columns[0].HorizontalAlignment = CellHorizontalAlignment.Center;
            BizSpread_Sheet1.Columns[0].VerticalAlignment = CellVerticalAlignment.Center;

            BizSpread_Sheet1.Columns[1].HorizontalAlignment = CellHorizontalAlignment.Center;
            BizSpread_Sheet1.Columns[1].VerticalAlignment = CellVerticalAlignment.Center;

            BizSpread_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Center;
            BizSpread_Sheet1.Columns[2].VerticalAlignment = CellVerticalAlignment.Center;

            // With Protect on and all columns locked, users cannot type into cells; cell contents
            // change only from code such as SetCellTag.
            BizSpread_Sheet1.Protect = true;
            BizSpread_Sheet1.Columns[0].Locked = true;
            BizSpread_Sheet1.Columns[1].Locked = true;
            BizSpread_Sheet1.Columns[2].Locked = true;

            BizSpread_Sheet1.Columns[2].Font = new Font("Wingdings", 12);


            // GetModuleCategory returns null on any service error, and in that case no rows are
            // added.
            DataTable dtCategory = GetModuleCategory();

            if (dtCategory != null && dtCategory.Rows.Count > 0)
            {
                foreach(DataRow row in dtCategory.Rows)
                {
                    string groupName = (row["Name"].ToString());
                    string groupCode = (row["Code"].ToString());
                  
                    //模块组   

                    DataTable dtmodule = GetModuleData(groupCode, "");

                    List<String> _BizItemNames = new List<string>();
                    List<String> _BizItemCodes = new List<string>();
                    List<String> _BizItemTypeFlags = new List<string>();

                    if (dtmodule != null)
                    foreach (DataRow row1 in dtmodule.Rows)
                    {
                        _BizItemNames.Add(row1["Description"].ToString());
                        _BizItemCodes.Add(row1["ID"].ToString());
                        // The column TypeFalg is read under the name the query selects and stored
                        // as each item's ItemTypeFlag.
                        _BizItemTypeFlags.Add(row1["TypeFalg"].ToString());
                    }

                    // Categories arrive in OrderIndex order, but because InsertBizCatlogAndBizItem
                    // inserts at the top, the last category ends up first on the sheet.
                    InsertBizCatlogAndBizItem(BizSpread_Sheet1, groupName, _BizItemNames.ToArray(), _BizItemCodes.ToArray(), _BizItemTypeFlags.ToArray(), groupCode);
                }
            }
       
            // Puts the active cell on the first row's tick column.
            BizSpread_Sheet1.SetActiveCell(0, 2);

        }

        /// <summary>
        /// Queries sys_solforldr for category Name and Code through the LoginBO service's
        /// GetDataTable. Any exception is swallowed and yields null.
        /// </summary>
        private DataTable GetModuleCategory()
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select Name,Code from sys_solforldr order by OrderIndex");
                return Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql.ToString()}) as DataTable;
            }
            catch (Exception)
            {
                return null;

            }
        }

        /// <summary>
        /// Fetches ID, Description and TypeFalg of the sys_solcontent rows whose offolder equals
        /// Code. Single quotes in Code are doubled so it stays one SQL string literal, and a null
        /// Code becomes an empty literal. WhereCondition is appended after the closing quote, so a
        /// non-empty one must start with a clause joiner such as 'and'. Failure returns null.
        /// </summary>
        private DataTable GetModuleData(string Code,string WhereCondition)
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("select ID,Description,TypeFalg from sys_solcontent where offolder='");
                strSql.Append((Code ?? "").Replace("'", "''"));
                strSql.Append("' ");
                strSql.Append(WhereCondition);
                return Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { strSql.ToString() }) as DataTable;
            }
            catch (Exception)
            {
                return null;

            }
        }


        #region


        /// <summary>
        /// Starts a drag from the module list. The dragged item is kept in myDragItem, and a bitmap
        /// of its text, sized by MeasureString, becomes the only image in imageListDrag. The
        /// hotspot is the cursor's offset inside the item's rectangle, so the image keeps its
        /// position relative to the pointer.
        /// </summary>
        private void ModuleListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            myDragItem = e.Item as ListViewItem;
            myDragItem.Selected = true;
            imageListDrag.Images.Clear();
            Graphics g = this.ModuleListView.CreateGraphics();
            SizeF sizef = g.MeasureString(myDragItem.Text, myDragItem.Font);
            g.Dispose();
            imageListDrag.ImageSize = new Size((int)sizef.Width, (int)sizef.Height);
            Bitmap bitmap = new Bitmap((int)sizef.Width, (int)sizef.Height);
            Graphics g1 = Graphics.FromImage(bitmap);
            using (SolidBrush brush = new SolidBrush(myDragItem.ForeColor))
                g1.DrawString(myDragItem.Text, myDragItem.Font, brush, 1, 1);
            g1.Dispose();
            imageListDrag.Images.Add(bitmap);
            Point p = this.ModuleListView.PointToClient(Control.MousePosition);
            Rectangle rt = ModuleListView.GetItemRect(myDragItem.Index);
            int x = p.X - rt.Left, y = p.Y - rt.Top;
            // DoDragDrop blocks until the drop or cancel, so EndDrag runs once the whole drag is
            // over. The bitmap is only the payload, and the drop handlers read myDragItem instead.
            if (DragHelper.ImageList_BeginDrag(imageListDrag.Handle, 0, x, y))
            {
                this.ModuleListView.DoDragDrop(bitmap, DragDropEffects.Move);
                DragHelper.ImageList_EndDrag();
            }
            bitmap.Dispose();
        }
        private void ModuleListView_DragEnter(object sender, DragEventArgs e)
        {
            // Entering the list starts the timer that scrolls the list while the pointer is near
            // its top or bottom edge.
            DragHelper.ImageList_DragEnter(this.ModuleListView.Handle, e.X - ModuleListView.Left, e.Y - ModuleListView.Top);
            timer.Enabled = true;
        }
        private void ModuleListView_DragLeave(object sender, EventArgs e)
        {
            // Leaving stops the auto-scroll timer, so the list doesn't keep scrolling while the
            // pointer is elsewhere.
            DragHelper.ImageList_DragLeave(this.ModuleListView.Handle);
            timer.Enabled = false;
        }
        private void ModuleListView_DragOver(object sender, DragEventArgs e)
        {
            // The drag image is moved in groupBox1 client coordinates, less the list's Left and
            // Top offsets.
            Point p = groupBox1.PointToClient(new Point(e.X, e.Y));
            DragHelper.ImageList_DragMove(p.X - ModuleListView.Left, p.Y - ModuleListView.Top);
            Point formPoint = this.ModuleListView.PointToClient(new Point(e.X, e.Y));
            ListViewItem item = ModuleListView.GetItemAt(formPoint.X, formPoint.Y);
            // A drop is allowed only over an item, because the target group is taken from the item
            // under the pointer.
            if (item == null)
            {
                e.Effect = DragDropEffects.None;
                ModuleLabel.ForeColor = System.Drawing.Color.Blue;
                ModuleLabel.Text = "说明：没有可以释放组。";
            }
            else
            {
                e.Effect = DragDropEffects.All;
                // mytempDragItem remembers the last hovered item, so the image is hidden and
                // re-shown and the hint rewritten only when the pointer reaches a different item.
                if (mytempDragItem != item)
                {
                    DragHelper.ImageList_DragShowNolock(false);
                    DragHelper.ImageList_DragShowNolock(true);
                    mytempDragItem = item;

                    ModuleLabel.ForeColor = System.Drawing.Color.Blue;
                    ModuleLabel.Text = "说明：释放到组 ‘" + item.Group.Header+ "’。";
                }
            }
        }
        /// <summary>
        /// For a Move effect the default drag cursors are turned off and the list's cursor is set
        /// to Default; other effects keep the system cursors.
        /// </summary>
        private void ModuleListView_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (e.Effect == DragDropEffects.Move)
            {
                e.UseDefaultCursors = false;
                ModuleListView.Cursor = Cursors.Default;
            }
            else
            {
                e.UseDefaultCursors = true;
            }
        }
        /// <summary>
        /// Moves the dragged item into the group of the item it was dropped on. myDragItem is
        /// cleared only when the target differs from the dragged item; the timer always stops.
        /// </summary>
        private void ModuleListView_DragDrop(object sender, DragEventArgs e)
        {
            DragHelper.ImageList_DragLeave(this.ModuleListView.Handle);
            Point p = this.ModuleListView.PointToClient(new Point(e.X, e.Y));
            ListViewItem item = ModuleListView.GetItemAt(p.X, p.Y);
            timer.Enabled = false;
            if (myDragItem != item)
            {
                myDragItem.Group = item.Group;
                myDragItem = null;
                timer.Enabled = false;
            }
        }
        /// <summary>
        /// Auto-scroll during a drag: within 30 pixels of the top it scrolls to the previous item,
        /// and within 30 pixels of the bottom to the next one. Example: hovering item 4 near the
        /// top scrolls to item 3, while hovering the last item near the bottom does nothing.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            Point clientPoint = this.ModuleListView.PointToClient(Control.MousePosition);
            ListViewItem item = ModuleListView.GetItemAt(clientPoint.X, clientPoint.Y);
            if (item == null) return;
            int index;
            if (clientPoint.Y < 30)
            {
                index = item.Index - 1;
                // index must be 0 or above, so hovering item 0 near the top does nothing.
                if (index >= 0)
                {
                    // The drag image is hidden around the scroll and shown again afterwards.
                    DragHelper.ImageList_DragShowNolock(false);
                    ModuleListView.ScrollToItem(ModuleListView.GetItemRect(index));
                    DragHelper.ImageList_DragShowNolock(true);
                }
            }
            else if (clientPoint.Y > ModuleListView.Size.Height - 30)
            {
                index = item.Index + 1;
                if (index < item.ListView.Items.Count)
                {
                    DragHelper.ImageList_DragShowNolock(false);
                    ModuleListView.ScrollToItem(ModuleListView.GetItemRect(index));
                    ModuleListView.Refresh();
                    DragHelper.ImageList_DragShowNolock(true);
                }
            }
        }
        /// <summary>
        /// Shows the drag image over the tree when a list item is dragged onto it; unlike the list,
        /// the tree starts no auto-scroll timer.
        /// </summary>
        private void ModuleTreeView_DragEnter(object sender, DragEventArgs e)
        {
            DragHelper.ImageList_DragEnter(this.ModuleTreeView.Handle, e.X - ModuleTreeView.Left, e.Y - ModuleTreeView.Top);
        }
        private void ModuleTreeView_DragLeave(object sender, EventArgs e)
        {
            DragHelper.ImageList_DragLeave(this.ModuleTreeView.Handle);
        }
        private void ModuleTreeView_DragOver(object sender, DragEventArgs e)
        {
            // The image is placed in tabPage10 client coordinates, less the tree's Left and Top.
            Point p = tabPage10.PointToClient(new Point(e.X, e.Y));
            DragHelper.ImageList_DragMove(p.X - ModuleTreeView.Left, p.Y - ModuleTreeView.Top);
            Point formPoint = this.ModuleTreeView.PointToClient(new Point(e.X, e.Y));
            TreeNode Node = ModuleTreeView.GetNodeAt(formPoint.X, formPoint.Y);
            if (Node == null)
            {
                e.Effect = DragDropEffects.None;
                ModuleLabel.ForeColor = System.Drawing.Color.Blue;
                ModuleLabel.Text = "说明：没有可以释放的组。";
            }
            else
            {
                // The root node refuses drops; other nodes accept them, and DragDrop reads the
                // target group from their Tag.
                if (Node.Parent == null)
                {
                    e.Effect = DragDropEffects.None;
                    ModuleLabel.ForeColor = System.Drawing.Color.Blue;
                    ModuleLabel.Text = "说明：不能释放到组‘" + Node.Text + "’。";
                }
                else
                {
                    e.Effect = DragDropEffects.All;
                    ModuleLabel.ForeColor = System.Drawing.Color.Blue;
                    ModuleLabel.Text = "说明：释放到组 ‘" + Node.Text + "’。";
                }

                // The hovered node is selected as feedback, and mytempDragNode limits that to the
                // moment the pointer reaches a new node.
                if (mytempDragNode != Node)
                {
                    DragHelper.ImageList_DragShowNolock(false);
                    ModuleTreeView.SelectedNode = Node;
                    DragHelper.ImageList_DragShowNolock(true);
                    mytempDragNode = Node;
                }
            }
        }
        /// <summary>
        /// Assigns the dragged item to the ListViewGroup stored in the drop node's Tag, then
        /// refreshes the list so the item shows under its new group.
        /// </summary>
        private void ModuleTreeView_DragDrop(object sender, DragEventArgs e)
        {
            DragHelper.ImageList_DragLeave(this.ModuleTreeView.Handle);
            Point p = ModuleTreeView.PointToClient(new Point(e.X, e.Y));
            TreeNode node = ModuleTreeView.GetNodeAt(p.X, p.Y);
            if (!(node.Tag is ListViewGroup))
            {
                myDragItem = null;
                return;
            }
            if (myDragItem.Group != node.Tag)
            {
                myDragItem.Group = node.Tag as ListViewGroup;
                ModuleListView.Refresh();
                myDragItem = null;
            }
        }
        #endregion

        /// <summary>
        /// The toolbox item's Object, as text, is the module ID whose functions are loaded; the
        /// wait cursor covers the synchronous load.
        /// </summary>
        private void toolBox1_ItemSelectionChanged(Cyroto.Controls.ToolBoxItem sender, EventArgs e)
        {
            MyWizard.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            InitModuleConfigrationData(sender.Object.ToString());
            MyWizard.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Resets the page hint to its general description whenever this page is shown through
        /// ShowFromNext.
        /// </summary>
        private void ModuleAuthOrganizer_ShowFromNext(object sender, EventArgs e)
        {
            ModuleAuthOrganizer.FocusFirstTabIndex();
            ModuleLabel.ForeColor = System.Drawing.Color.Black;
            ModuleLabel.Text = "说明：当前页面下可以对功能模块进行配置（功能配置）。";
        }

        /// <summary>
        /// Reloads the function list for one module. It empties the list and resets the groups,
        /// then either lets OrganizerManager load a stored configuration or opens the module and
        /// lists its UIActions. The tree is rebuilt at the end so that it shows the groups added
        /// during the load.
        /// </summary>
        private void InitModuleConfigrationData(string BizID)
        {
            this.ModuleListView.Items.Clear();
            ClearGroups();

            if (OrganizerManager.HaveModuleConfigration(BizID))
            {
                ModuleLabel.ForeColor = System.Drawing.Color.Black;
                ModuleLabel.Text = "说明：正在从数据库里加载模块的功能...";
                // Update repaints the hint before the blocking load starts.
                ModuleLabel.Update();

                OrganizerManager.InitAuthInfo(BizID);

                ModuleLabel.ForeColor = System.Drawing.Color.Black;
                ModuleLabel.Text = "说明：从数据库里加载模块的功能完毕。";
            }
            else
            {
                ModuleLabel.ForeColor = System.Drawing.Color.Black;
                ModuleLabel.Text = "说明：正在从平台加载模块的功能...";
                ModuleLabel.Update();

                object module = null;
                // The module is opened through the runtime or through the designer, depending on
                // the client's ISRuntime flag.
                if (Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.ISRuntime)
                {
                    module = Cyroto.Services.Agent.OpenRuntime(BizID, false);
                }
                else
                {
                    module = Cyroto.Services.Agent.OpenDesigner(BizID, false);
                }

                // Only a ControlBase supplies UIActions; any other result leaves the list with
                // just the default group.
                if (module is Cyroto.Bases.ControlBases.ControlBase)
                {
                    Cyroto.Bases.ControlBases.ControlBase control = module as Cyroto.Bases.ControlBases.ControlBase;
                    control.LoadAction();
                    // UIActions maps each group name to a map from action key to display text.
                    // Each group becomes a ListViewGroup, and each action becomes an item tagged
                    // with its key. Example: group 'Edit' holding key 'save' yields one item with
                    // the mapped text and Tag 'save'.
                    foreach (string groupName in control.UIActions.Keys)
                    {
                        ListViewGroup group = new ListViewGroup(groupName);
                        this.ModuleListView.Groups.Add(group);
                        foreach (string actionKey in control.UIActions[groupName].Keys)
                        {
                            ListViewItem item = new ListViewItem();
                            item.Text = control.UIActions[groupName][actionKey];
                            item.Group = group;
                            item.Tag = actionKey;
                            this.ModuleListView.Items.Add(item);
                        }
                    }
                }

                ModuleLabel.ForeColor = System.Drawing.Color.Black;
                ModuleLabel.Text = "说明：从平台加载模块的功能完毕。";
            }

            InitListViewGroups(this.ModuleListView);
        }

        /// <summary>
        /// Finds the default group by its header text '没有分组的项' and returns null if no group has
        /// that header.
        /// </summary>
        private ListViewGroup GetDefaultGroup(Cyroto.Controls.CyrotoListView listView)
        {
            ListViewGroup defaultGroup = null;
            foreach (ListViewGroup group in listView.Groups)
            {
                if (group.Header == "没有分组的项") { defaultGroup = group; break; }
            }
            return defaultGroup;
        }

        /// <summary>
        /// Replaces all groups with one fresh default group, so it is always the first group, then
        /// rebuilds the tree. The tree's TopNode must exist when this runs.
        /// </summary>
        private void ClearGroups()
        {
            this.ModuleListView.Groups.Clear();
            ListViewGroup defaultGroup = new ListViewGroup("没有分组的项");
            this.ModuleListView.Groups.Add(defaultGroup);
            ModuleTreeView.TopNode.Nodes.Clear();
            InitListViewGroups(this.ModuleListView);
        }

        /// <summary>
        /// Rebuilds ModuleTreeView from the given list's groups: one root, then one child per group
        /// tagged with the group itself, with the default group in blue. Existing nodes are
        /// discarded first, so it can be called again after any change to the groups.
        /// </summary>
        public void InitListViewGroups(Cyroto.Controls.CyrotoListView listView)
        {
            ModuleTreeView.Nodes.Clear();
            TreeNode rootNode = new TreeNode("所有分组");
            ModuleTreeView.Nodes.Add(rootNode);
            foreach (ListViewGroup group in listView.Groups)
            {
                TreeNode node = new TreeNode(group.Header);
                node.Tag = group;
                rootNode.Nodes.Add(node);
                if (group == GetDefaultGroup(listView)) node.ForeColor = System.Drawing.Color.Blue;
            }
            ModuleTreeView.ExpandAll();
        }

        /// <summary>
        /// Only level-1 nodes, the group children of the root, respond to a click, and empty groups
        /// are ignored.
        /// </summary>
        private void ModuleTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Level == 1)
            {
                ListViewGroup group = e.Node.Tag as ListViewGroup;
                if (group != null && group.Items.Count > 0)
                {
                    ModuleListView.EnsureVisible1(this.ModuleListView.Groups.IndexOf(group));
                    ModuleLabel.Text = "定位到组 ‘" + group.Header + "’";
                }
            }
        }

        #endregion

    }
}
