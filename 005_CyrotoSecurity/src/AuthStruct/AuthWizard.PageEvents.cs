/*
 * Drives the permission wizard's pages: it wires tree clicks, grid clicks, toolbar commands and
 * page changes to the load, choose and save routines for the business, module, data-range and
 * column pages. One tree control, BizTreeView, is moved onto whichever page is showing, and only
 * that page's tree keeps its click handler attached, so a tree click reaches only the current
 * page's loader. On the column page, picking a module loads its tables and then may mark every
 * column right when the selected user's higher-level actors have no column grants. The data-range
 * grid keeps New and Delete buttons on one row at a time, tracked in PrevActiveCell, and keeps the
 * module cell spanning its rows as rows are added or removed. Finishing reloads the permission
 * cache, and bFinish decides whether closing the form asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto;
using Cyroto.Norm.UniversalNorm;
using Cyroto.Interfaces;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Controls;
using Cyroto.Client;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using Cyroto.Common.ContextCache;
using Cyroto.Common.BizCommon;


namespace Cyroto.Security.AuthStruct
{
    public partial class AuthWizard : WizardBase
    {
        /// <summary>
        /// 默认权限基线
        /// </summary>
        /// <param name="sele"></param>
        private void LoadDefaultAuths(Cyroto.Client.Selection sele)
        {
            // When the column page opens for a user, this checks whether any higher-level actor of
            // that user holds column grants and, if none do, marks every column right as the
            // starting point; a null selection or any non-user actor leaves the grid as loaded.
            if (sele == null)
            {
                return;
            }
            //载入权限起点
            if (sele.TypeFlag != "@USER")
            {
                return;
            }
            // The query starts from the auth units that GetAllUperAuthUnit returns for this user,
            // and each usable unit adds one actor-type and actor pair to the condition.
            AuthUnitStruct[] SourceAuthUnit = Cyroto.Auths.Runtime.AuthCommonRuntime.GetAllUperAuthUnit(
                new AuthUnitStruct() { ActorTypeFlag = "@USER", AuthActor = sele.Code });
            // With no such units there is nothing to compare against, so the loaded rights are
            // left alone.
            if (SourceAuthUnit.Length == 0)
            {
                return;
            }
            else
            {
                string strCondition = "";
                for (int i = 0; i < SourceAuthUnit.Length; i++)
                {
                    AuthUnitStruct UnitStruct = SourceAuthUnit[i];
                    // A unit with an empty type or actor is skipped, because it cannot form a
                    // match clause.
                    if (string.IsNullOrEmpty(UnitStruct.ActorTypeFlag)
                        || string.IsNullOrEmpty(UnitStruct.AuthActor))
                    {
                        continue;
                    }
                    else
                    {
                        // Single quotes are doubled so each value stays inside its SQL literal;
                        // for example, units (T1, A1) and (T2, A2) build "( AUTHTYPEFLAG = 'T1'
                        // AND  AUTHOBJ = 'A1') OR ( AUTHTYPEFLAG = 'T2' AND  AUTHOBJ = 'A2') OR ".
                        strCondition = strCondition + "( AUTHTYPEFLAG = '" + UnitStruct.ActorTypeFlag.Replace("'", "''") + "' AND  AUTHOBJ = '" + UnitStruct.AuthActor.Replace("'", "''") + "') OR ";
                    }
                }
                // The string stays empty when every unit was skipped, and an empty string cannot
                // be turned into a WHERE clause.
                if (string.IsNullOrEmpty(strCondition))
                {
                    return;
                }
                // Trim drops the trailing space, then TrimEnd strips trailing 'O' and 'R'
                // characters until it reaches the last clause's closing parenthesis, which removes
                // only the final OR.
                strCondition = strCondition.Trim().TrimEnd("OR".ToCharArray());
                strCondition = "(" + strCondition + ")";

                // The query narrows to column-level grants and leaves out rows whose LIKEAS equals
                // this fixed identifier.
                strCondition += " AND TREETAGER = '@Column' AND LIKEAS <> 'B1EA3B17-22B6-4E12-B0B3-32B2AECB756E'";//找出所有默认起点是这些东东的，都一律没有授权信息，因为本来就全部都有授权信息了！！
                string strSQL = "select count(id) from SYS_TREEAUTH where " + strCondition;

                // The scalar is the number of matching column grants; a null result is treated the
                // same as zero.
                object icount = Cyroto.Client.DACClient.ExcuteScalar(strSQL);
                bool ChooseAllFlag = false;
                if (icount == null)
                {
                    ChooseAllFlag = true;
                }
                else
                {
                    int Icount;
                    // A result that does not parse as an integer leaves ChooseAllFlag false, so
                    // the loaded rights stay as they are.
                    if (int.TryParse(icount.ToString(), out Icount))
                    {
                        if (Icount == 0)
                        {
                            ChooseAllFlag = true;
                        }
                    }
                }
                // Choose-all runs only after ColumnAuthManager.InitAuthInfo has loaded the grid,
                // so it marks the freshly loaded rows, and the red label tells the administrator
                // that full rights are the default.
                if (ChooseAllFlag)
                {
                    ColumnChooseAll();
                    ColumnLabel.ForeColor = Color.Red;
                    ColumnLabel.Text = "说明：默认拥有全部权限。";
                }
            }
        }
        #region 列授权
        /// <summary>
        /// Every click first clears the column grid to one empty row, so a stale table from an
        /// earlier module never stays visible when the new click does not load one.
        /// </summary>
        private void ColumnTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ColumnSpread_Sheet1.Rows.Count = 1;
            ColumnSpread_Sheet1.Cells[0, 0].ResetText();
            ColumnSpread_Sheet1.Cells[0, 1].ResetText();

            // The top node is the root of the actor tree, not an actor, so nothing is loaded and
            // the user is asked to pick one.
            if (e.Node.Parent == null)
            {
                ColumnLabel.ForeColor = Color.Black;
                ColumnLabel.Text = "说明：请选择一个授权对象。";
                System.Media.SystemSounds.Beep.Play();
            }
            else
            {
                // The module comes from the selected node of the second tree, ColumnTreeView1, and
                // only a tagged level-2 node counts as a module; its Tag holds the group id.
                if (ColumnTreeView1.SelectedNode.Tag != null
                    && ColumnTreeView1.SelectedNode.Level == 2)
                {

                    string strGroupId = ColumnTreeView1.SelectedNode.Tag.ToString();
                    string GroupName = ColumnTreeView1.SelectedNode.Text;

                    // Tables must be inserted before InitAuthInfo, which reads the rights for the
                    // rows that are now in the grid, and LoadDefaultAuths may then mark all of
                    // them.
                    InitModuleTables(strGroupId, GroupName);

                    Cyroto.Client.Selection sele = e.Node.Tag as Cyroto.Client.Selection;
                    ColumnAuthManager.InitAuthInfo(sele.TypeFlag, sele.Value, strGroupId);

                    LoadDefaultAuths(sele);
                }
                else
                {
                    ColumnLabel.ForeColor = Color.Black;
                    ColumnLabel.Text = "说明：请选择一个模块。";
                    System.Media.SystemSounds.Beep.Play();
                }

                // Column 2 is the first rights column, so focus lands where a double-click toggles
                // a right.
                ColumnSpread_Sheet1.SetActiveCell(0, 2);
            }
        }
        /// <summary>
        /// Lays out the column grid as table, column, view right and edit right. Each column Tag
        /// names the item kind that the cells in that column stand for.
        /// </summary>
        private void InitColumnModuleConfigration()
        {
            ColumnSpread_Sheet1.Rows.Count = 1;
            ColumnSpread_Sheet1.Columns.Count = 4;
            ColumnSpread_Sheet1.Columns[0].Label = "表名称";
            ColumnSpread_Sheet1.Columns[1].Label = "列名称";
            ColumnSpread_Sheet1.Columns[2].Label = "查看权";
            ColumnSpread_Sheet1.Columns[3].Label = "编辑权";

            ColumnSpread_Sheet1.Columns[0].Width = 140f;
            ColumnSpread_Sheet1.Columns[1].Width = 140f;
            ColumnSpread_Sheet1.Columns[2].Width = 50f;
            ColumnSpread_Sheet1.Columns[3].Width = 50f;

            ColumnSpread_Sheet1.Columns[0].Tag = "@Table";
            ColumnSpread_Sheet1.Columns[1].Tag = "@Table_Column";
            ColumnSpread_Sheet1.Columns[2].Tag = "@Browse";
            ColumnSpread_Sheet1.Columns[3].Tag = "@Edit";

            ColumnSpread_Sheet1.Columns[0].HorizontalAlignment = CellHorizontalAlignment.Center;
            ColumnSpread_Sheet1.Columns[0].VerticalAlignment = CellVerticalAlignment.Center;
            ColumnSpread_Sheet1.Columns[1].HorizontalAlignment = CellHorizontalAlignment.Center;
            ColumnSpread_Sheet1.Columns[1].VerticalAlignment = CellVerticalAlignment.Center;
            ColumnSpread_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Center;
            ColumnSpread_Sheet1.Columns[2].VerticalAlignment = CellVerticalAlignment.Center;
            ColumnSpread_Sheet1.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Center;
            ColumnSpread_Sheet1.Columns[3].VerticalAlignment = CellVerticalAlignment.Center;

            // With the sheet protected and every column locked, the grid cannot be typed into, so
            // rights change only through double-click and the context menu.
            ColumnSpread_Sheet1.Protect = true;
            ColumnSpread_Sheet1.Columns[0].Locked = true;
            ColumnSpread_Sheet1.Columns[1].Locked = true;
            ColumnSpread_Sheet1.Columns[2].Locked = true;
            ColumnSpread_Sheet1.Columns[3].Locked = true;

            // The rights columns use a symbol font, so the character stored in a cell shows as a
            // mark glyph.
            ColumnSpread_Sheet1.Columns[2].Font = new Font("Wingdings", 12);
            ColumnSpread_Sheet1.Columns[3].Font = new Font("Wingdings", 12);
        }
        /// <summary>
        /// Inserts one table's rows at the top of the sheet, so each later call lands above the
        /// rows already there. Column 1 holds each field's description, and its Tag identifies the
        /// table and column name; column 0 spans all the rows and shows the table text once.
        /// </summary>
        private void InsertColumnCatlogAndColumn(FarPoint.Win.Spread.SheetView sheetView,string TableName,string TableText, DataRow[] Rows)
        {
            if (Rows != null && Rows.Length > 0)
            {
                sheetView.Rows.Add(0, Rows.Length);
                for (int i = 0; i < Rows.Length; i++)
                {
                    sheetView.Cells[i, 1].Text = Rows[i]["Description"].ToString();

                    CellTagInfo TagInfo = new CellTagInfo();
                    TagInfo.CatlogCode = TableName;
                    TagInfo.ItemTypeFlag = "@Column";
                    TagInfo.ItemCode = Rows[i]["ColName"].ToString();
                    sheetView.Cells[i, 1].Tag = TagInfo;
                }
                // The span starts at row 0, which holds the table text, so any code that changes
                // rows has to keep this span in step.
                sheetView.AddSpanCell(0, 0, Rows.Length, 1);
                sheetView.Cells[0, 0].Text = TableText;
            }
            else
            {
                // A table with no columns still gets one row carrying its name, and the null Tag
                // marks that row as having no column item behind it.
                sheetView.Rows.Add(0, 1);
                sheetView.Cells[0, 0].Text = TableText;
                sheetView.Cells[0, 1].Tag = null;
            }
        }
        #endregion 

        #region Spread公用处理

        /// <summary>
        /// Scrolls the clicked cell into view in every grid. On the data-range grid it moves the
        /// New and Delete buttons to the clicked row; on the other grids a right-click opens the
        /// shared context menu.
        /// </summary>
        private void Spread_CellClick(object sender, CellClickEventArgs e)
        {
            FarPoint.Win.Spread.FpSpread spread = sender as FarPoint.Win.Spread.FpSpread;

            spread.ShowCell(spread.GetActiveRowViewportIndex(),
                spread.GetActiveColumnViewportIndex(), e.Row, e.Column,
                FarPoint.Win.Spread.VerticalPosition.Bottom, FarPoint.Win.Spread.HorizontalPosition.Center);
            #region
            if (spread == DataSpread)
            {
                SheetView SheetView1 = spread.ActiveSheet;
                Cell ActiveCell = spread.ActiveSheet.Cells[e.Row, e.Column];

                if (e.Column == 1)
                {
                    // Only one row at a time shows the buttons: clearing the CellType on the
                    // previous row's columns 3 and 4 turns them back into plain cells.
                    if (PrevActiveCell != null)
                    {
                        SheetView1.Cells[PrevActiveCell.Row.Index, 3].CellType = null;
                        SheetView1.Cells[PrevActiveCell.Row.Index, 4].CellType = null;
                        PrevActiveCell = null;
                    }
                    if (PrevActiveCell != ActiveCell)
                    {
                        SheetView1.Cells[ActiveCell.Row.Index, 3].CellType = NewButton;
                        SheetView1.Cells[ActiveCell.Row.Index, 4].CellType = DelButton;

                        // A row without a CellTagInfo has no data item behind it, so its buttons
                        // are removed again.
                        if (SheetView1.Cells[ActiveCell.Row.Index, 1].Tag != null)
                        {
                            CellTagInfo Tag = (CellTagInfo)SheetView1.Cells[ActiveCell.Row.Index, 1].Tag;

                            // Delete is locked and greyed while GetColumnCount reports fewer than
                            // 2 entries for this catalog and item; the colour is set on the shared
                            // DelButton cell type, so it applies wherever that type is shown.
                            bool Enable = GetColumnCount(Tag.CatlogCode, Tag.ItemCode) < 2;
                            SheetView1.Cells[ActiveCell.Row.Index, 4].Locked = Enable;
                            DelButton.TextColor = Enable ? Color.Gray : Color.Black;
                        }
                        else
                        {
                            SheetView1.Cells[ActiveCell.Row.Index, 3].CellType = null;
                            SheetView1.Cells[ActiveCell.Row.Index, 4].CellType = null;
                        }

                        // The row is remembered so the next click can strip its buttons.
                        PrevActiveCell = ActiveCell;
                    }
                }
                else if (e.Column != 3 && e.Column != 4)
                {
                    // Clicking any column other than 1 hides the buttons, but clicking the buttons
                    // themselves (columns 3 and 4) keeps them.
                    if (PrevActiveCell != null)
                    {
                        SheetView1.Cells[PrevActiveCell.Row.Index, 3].CellType = null;
                        SheetView1.Cells[PrevActiveCell.Row.Index, 4].CellType = null;
                        PrevActiveCell = null;
                    }
                }
            }
            #endregion
            else
            {
                #region 【处理右键菜单】
                // The menu opens at the click point relative to the grid, and its source control
                // later tells the menu handler which grid to act on.
                if (e.Button == MouseButtons.Right)
                {
                    Point Location;
                    Location = new Point(e.X, e.Y);
                    SpreadContextMenu.Show(spread, Location);
                }
                #endregion
            }
        }

        private void button_AdvancedMode_Click(object sender, EventArgs e)
        {
            // The advanced path goes to the data-range page when it is available and otherwise
            // skips straight to the column page.
            if (DataAuthCanUse)
            {
                this.MyWizard.NextTo(DataAuthorizer);
            }
            else
                this.MyWizard.NextTo(ColumnAuthorizer);

            this.DataLabel.ForeColor = Color.Black;
            this.DataLabel.Text = "说明：当前页面下可以对数据进行授权（数据授权）。";
        }
        private void SpreadContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The grid the menu was opened over is the target; when the menu was opened some other
            // way there is nothing to change.
            FarPoint.Win.Spread.FpSpread Spread = SpreadContextMenu.SourceControl as FarPoint.Win.Spread.FpSpread;
            if (Spread == null) return;

            Cell[] SelectedCells = GetCells(Spread);
            // Select sets the chosen rights on every selected cell and Unselect clears them; items
            // from other grids' menus fall through with no effect.
            if (e.ClickedItem == SelectedItems)
            {
                for (int i = 0; i < SelectedCells.Length; i++)
                {
                    SetCellTag(SelectedCells[i], true);
                }
            }
            else if (e.ClickedItem == UnSelectedItems)
            {
                for (int i = 0; i < SelectedCells.Length; i++)
                {
                    SetCellTag(SelectedCells[i], false);
                }
            }
        }
        /// <summary>
        /// The permission table is reloaded in the in-memory tables, so rights saved
        /// in this session take effect.
        /// </summary>
        private void MyWizard_FinishButtonClick(object sender, EventArgs e)
        {
            Cyroto.Interfaces.ToolTipUtility.ShowTip("正在更新缓存请稍候...");
            try
            {
                Cyroto.Services.Agent.LoadCacheFromServer("SYS_TREEAUTH");
            }
            catch (Exception ex)
            {
                Cyroto.Interfaces.ToolTipUtility.CloseTip();
                MessageBox.Show("更新缓存失败：" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cyroto.Interfaces.ToolTipUtility.CloseTip();
            // bFinish has to be set before Close, or FormClosing would ask the user to confirm
            // abandoning the changes.
            bFinish = true;
            this.Close();
        }
        private void AuthWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by any route other than Finish or an accepted Cancel asks for confirmation,
            // and answering No keeps the wizard open.
            if (!this.bFinish)
            {
                string message = "你确实要放弃配置权限吗？";
                if (DialogResult.No == MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region 业务授权 和  命令授权  数据授权的共同事件
        /// <summary>
        /// A double-click toggles one right cell: column 2 on the business and module grids, and
        /// column 2 (view) or 3 (edit) on the column grid; other columns are ignored.
        /// </summary>
        private void Spread_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            if (sender == BizSpread)
            {
                if (e.Column == 2)
                {
                    SetCellTag(BizSpread_Sheet1.Cells[e.Row, e.Column]);
                }
            }
            else if (sender == ModuleSpread)
            {
                if (e.Column == 2)
                {
                    SetCellTag(ModuleSpread_Sheet1.Cells[e.Row, e.Column]);
                }
            }
            else if (sender == ColumnSpread)
            {
                if (e.Column == 2 || e.Column == 3)
                {
                    SetCellTag(ColumnSpread_Sheet1.Cells[e.Row, e.Column]);
                }
            }
        }
        private void Spread_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
        {
            // One field holds the latest selection from whichever grid raised the event, so it
            // always reflects the grid that was used last.
            this.MyCellRange = e.Range;
        }
        #endregion

        #region 授权对象改变
        private void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (sender == BizTreeView)
            {
                BizLabel.ForeColor = Color.Black;
                BizLabel.Text = "说明：正在初始化业务权限...";
                // Update repaints the label at once, so the progress text shows before
                // InitAuthInfo blocks the UI thread.
                BizLabel.Update();

                // The node Tag carries the actor's type flag and value, which InitAuthInfo uses to
                // load that actor's business rights.
                Cyroto.Client.Selection sele = e.Node.Tag as Cyroto.Client.Selection;
                BizAuthManager.InitAuthInfo(sele.TypeFlag, sele.Value);

                BizLabel.ForeColor = Color.Black;
                BizLabel.Text = "说明：初始化业务权限完毕。";
            }
        }
        #endregion

        #region 窗口关闭方式

        /// <summary>
        /// Accepting the cancel sets bFinish, so the FormClosing that follows does not ask a second
        /// time.
        /// </summary>
        private void MyWizard_CloseFromCancel(object sender, CancelEventArgs e)
        {
            string message = "你确实要放弃配置权限吗？";
            if (DialogResult.No == MessageBox.Show(message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
            {
                e.Cancel = true;
            }
            else
                bFinish = true;
        }
        #endregion

        #region 数据范围
        /// <summary>
        /// Handles the New and Delete buttons of the data-range grid, telling them apart by button
        /// text. Both keep the module cell in column 0 spanning the right number of rows.
        /// </summary>
        private void DataSpread_ButtonClicked(object sender, EditorNotifyEventArgs e)
        {
            if (e.EditingControl.Text == "增加")
            {
                #region 增加一行
                // The new row goes in at the clicked index, so the clicked row moves down one to
                // e.Row + 1.
                DataSpread.ActiveSheet.Rows.Add(e.Row, 1);

                Row NewRow = DataSpread.ActiveSheet.Rows[e.Row];
                Row PrevRow = DataSpread.ActiveSheet.Rows[e.Row + 1];
                CellTagInfo TagInfo = (CellTagInfo)DataSpread_Sheet1.Cells[PrevRow.Index, 1].Tag;
                int index = GetGroupIndex(TagInfo.CatlogCode);

                // When the shifted row was its group's first row, the span moves up to the new
                // first row; for example, a group at row 3 spanning 2 rows becomes row 3 spanning
                // 3, while row 4 drops to a span of 1.
                if (index == PrevRow.Index)
                {
                    DataSpread_Sheet1.Cells[e.Row, 0].RowSpan = DataSpread_Sheet1.Cells[index, 0].RowSpan + 1;//模块级跨行
                    DataSpread_Sheet1.Cells[index, 0].RowSpan = 1;//明细数据级没有跨行
                }
                // The new row copies the module text, the detail text with its Tag, and the
                // column-2 value and cell type, so it belongs to the same item.
                DataSpread_Sheet1.Cells[NewRow.Index, 0].Text = DataSpread_Sheet1.Cells[PrevRow.Index, 0].Text;//模块级
                DataSpread_Sheet1.Cells[NewRow.Index, 1].Text = DataSpread_Sheet1.Cells[PrevRow.Index, 1].Text;//明细数据级
                DataSpread_Sheet1.Cells[NewRow.Index, 1].Tag = DataSpread_Sheet1.Cells[PrevRow.Index, 1].Tag;
                DataSpread_Sheet1.Cells[NewRow.Index, 2].Text = DataSpread_Sheet1.Cells[PrevRow.Index, 2].Text;
                DataSpread_Sheet1.Cells[NewRow.Index, 2].CellType = DataSpread_Sheet1.Cells[PrevRow.Index, 2].CellType;
                // The button row has moved down one, so PrevActiveCell follows it so the next
                // click strips the buttons from the right row.
                PrevActiveCell = DataSpread_Sheet1.Cells[e.Row + 1, 1];
                #endregion
            }
            else if (e.EditingControl.Text == "删除")
            {
                //找到第一行，因为第一行定义了跨行问题
                CellTagInfo TagInfo = (CellTagInfo)DataSpread_Sheet1.Cells[e.Row, 1].Tag;
                // The Tag is read before the row is removed, because the group's first row holds
                // the span.
                int index = GetGroupIndex(TagInfo.CatlogCode);

                if (index == e.Row)
                {
                    // When the first row is deleted, the row that moves up takes its place with a
                    // span one smaller; for example, a span of 3 at row 5 becomes a span of 2 on
                    // the new row 5.
                    int OldCount = DataSpread_Sheet1.Cells[e.Row, 0].RowSpan;
                    DataSpread.ActiveSheet.Rows.Remove(e.Row, 1);

                    DataSpread_Sheet1.Cells[e.Row, 0].RowSpan = OldCount - 1;//模块级跨行
                }
                else
                {
                    DataSpread.ActiveSheet.Rows.Remove(e.Row, 1);
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows a hovered menu item's tooltip in the label of the page that owns its toolbar; an
        /// item with no tooltip clears that label.
        /// </summary>
        private void Item_MouseHover(object sender, EventArgs e)
        {
            ToolStripMenuItem Item = sender as ToolStripMenuItem;
            if (Item == null) return;

            string strToolMessage = "";
            if (!string.IsNullOrEmpty(Item.ToolTipText))
            {
                strToolMessage = "说明：" + Item.ToolTipText;
            }
            if (Item.Owner == BizToolStrip)
            {
                BizLabel.ForeColor = Color.Black;
                BizLabel.Text = strToolMessage;
            }
            else if (Item.Owner == ModuleToolStrip)
            {
                ModuleLabel.ForeColor = Color.Black;
                ModuleLabel.Text = strToolMessage;
            }
            else if (Item.Owner == ModuleToolStrip1)
            {
                ModuleLabel2.ForeColor = Color.Black;
                ModuleLabel2.Text = strToolMessage;
            }
            else if (Item.Owner == DataToolStrip)
            {
                DataLabel.ForeColor = Color.Black;
                DataLabel.Text = strToolMessage;
            }
            else if (Item.Owner == ColumnToolStrip)
            {
                ColumnLabel.ForeColor = Color.Black;
                ColumnLabel.Text = strToolMessage;
            }
        }

        private void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Focus goes back to the module toolbar once the list closes.
            ModuleToolStrip.Focus();
        }

        private void ComboBox_DropDown(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripComboBox Combobox = sender as System.Windows.Forms.ToolStripComboBox;
            // The list is rebuilt on every open from the current group list, so groups added or
            // renamed since the last open appear.
            Combobox.ComboBox.Items.Clear();

            foreach (ListViewGroup Group in ModuleListView.Groups)
            {
                 Combobox.ComboBox.Items.Add(Group);
            }
        }
        #region 工具栏

        /// <summary>
        /// 处理工具栏命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Every toolbar item needs a Tag, and commands are matched on the lower-cased tag, so
            // "@BizSave" and "@bizsave" run the same action; unknown tags do nothing.
            string strTag = e.ClickedItem.Tag.ToString();
            switch (strTag.ToLower())
            {
                case "@bizsave":

                    this.SaveBizAuth();

                    break;
                case "@bizchooseall":
                    this.BizChooseAll();
                    break;
                case "@bizreversechoose":
                    this.BizReverseChoose();
                    break;
                #region 命令授权 工具栏
                case "@modulesave":
                    this.ModuleSave();
                    break;
                case "@modulemoveto":
                    this.MoveModuleTo();
                    break;
                case "@moduledelete":
                    this.DeleteModuleItem();
                    break;
                case "@modulenewgroup":
                    this.addGroup();
                    break;
                case "@modulerenamegroup":
                    // The rename works on mySelectedNode, so it is set to the tree's current
                    // selection before editGroup runs.
                    this.mySelectedNode = this.ModuleTreeView.SelectedNode;
                    this.editGroup();
                    break;
                case "@moduledeletegroup":
                    this.deleteGroup();
                    break;
                #endregion

                #region 权限授权
                case "@moduleauthsave":
                    this.ModuleAuthSave();
                    break;
                case "@moduleauthchooseall":
                    this.ModuleAuthChooseAll();
                    break;
                case "@moduleauthreversechoose":
                    this.ModuleAuthReverseChoose();
                    break;
                #endregion

                #region 数据授权
                case "@dataauthsave":
                    this.DataAuthSave();
                    break;
                #endregion

                #region 列授权
                case "@columnauthsave":
                    this.ColumnAuthSave();
                    break;
                case "@columnchooseall":
                    this.ColumnChooseAll();
                    break;
                case "@columnreversechoose":
                    this.ColumnReverseChoose();
                    break;
                #endregion
                default:
                    break;
            }
        }

        private void Splitter_MouseEnter(object sender, EventArgs e)
        {
            Cyroto.Controls.CollapsibleSplitter Splitter = sender as Cyroto.Controls.CollapsibleSplitter;
            // The tip is centred on the splitter, and its text depends on whether the panel is
            // collapsed.
            Point Loction = new Point(Splitter.Width / 2, Splitter.Height / 2);//提示都是显示 中间

            string strMessage = "";
            if (Splitter == BizAuthSplitter
                || Splitter == ModuleTreeViewSplitter
                || Splitter == DataAuthSplitter
                || Splitter == ColumnAuthSplitter)
            {
                strMessage = Splitter.IsCollapsed ? "显示权限对象列表" : "隐藏权限对象列表";
            }
            else if (Splitter == ModuleToolBoxSplitter
                || Splitter == ModuleListSplitter
                || Splitter == DataModuleListSplitter
                || Splitter == ColumnModuleListSplitter)
            {
                strMessage = Splitter.IsCollapsed ? "显示模块列表" : "隐藏模块列表";
            }
            else if (Splitter == ModuleGroupListSplitter)
            {
                strMessage = Splitter.IsCollapsed ? "显示分组列表" : "隐藏分组列表";
            }
            if (!string.IsNullOrEmpty(strMessage))
            {
                // Earlier tips are cleared before the new one shows, and it disappears after 2000
                // ms.
                toolTip1.RemoveAll();
                toolTip1.Show(strMessage, Splitter, Loction, 2000);
            }

        }
        #endregion

        #region 页面跳转管理
        //从列授权页面后退时：如果数据授权不可用，跳转到模块授权页
        private void ColumnAuthorizer_CloseFromBack(object sender, IS.VELVETO.WinUI.Wizard.PageEventArgs e)
        {
            if (DataAuthCanUse == false)
            {
                e.Page = this.ModuleAuthorizer;
            }
        }
        private void BizAuthorizer_CloseFromNext(object sender, IS.VELVETO.WinUI.Wizard.PageEventArgs e)
        {
            // Setting e.Page overrides the wizard's next page; in runtime mode this goes straight
            // to the module page.
            if (RuntimeMode)
                e.Page = this.ModuleAuthorizer;
        }
        private void BizAuthorizer_ShowFromBack(object sender, EventArgs e)
        {
            this.ShowBizAuthTree();
        }
        private void ModuleAuthorizer_ShowFromNext(object sender, EventArgs e)
        {
            // The shared tree is moved here first, then the root and the module tree are given a
            // default selection and expanded, so the page opens with something selected.
            this.ShowCommandAuthTree();

            if (ModuleTreeView1.SelectedNode == null)
            {
                ModuleTreeView1.SelectedNode = ModuleTreeView1.TopNode;
            }
            if (ModuleTreeView1.TopNode != null)
            {
                ModuleTreeView1.TopNode.Expand();
            }
            ModuleTreeView2.ExpandAll();

            if (ModuleTreeView2.SelectedNode == null)
            {
                ModuleTreeView2.SelectedNode = ModuleTreeView2.TopNode;
            }

            //模块授权/修改页重新获取焦点
            this.ModuleAuthorizer.FocusFirstTabIndex();

            // The advanced-mode button shows only while the module page is open, and both ways of
            // leaving that page hide it again.
            button_AdvancedMode.Visible = true;

            this.ModuleLabel2.ForeColor = Color.Black;
            this.ModuleLabel2.Text = "说明：当前页面下可以对功能模块进行授权（功能授权）。";
        }
        private void ModuleAuthorizer_ShowFromBack(object sender, EventArgs e)
        {
            this.ShowCommandAuthTree();
            button_AdvancedMode.Visible = true;
        }
        private void ModuleAuthorizer_CloseFromNext(object sender, IS.VELVETO.WinUI.Wizard.PageEventArgs e)
        {
            button_AdvancedMode.Visible = false;
        }
        private void ModuleAuthorizer_CloseFromBack(object sender, IS.VELVETO.WinUI.Wizard.PageEventArgs e)
        {
            button_AdvancedMode.Visible = false;
            // In runtime mode going back skips to the business page.
            if (RuntimeMode)
                e.Page = this.BizAuthorizer;
            return;
        }
        private void DataAuthorizer_ShowFromNext(object sender, EventArgs e)
        {
            // The data-range page is set up the same way as the module page, but it hides the
            // advanced button.
            this.ShowDataAuthTree();

            if (DataTreeView.SelectedNode == null)
            {
                DataTreeView.SelectedNode = DataTreeView.TopNode;
            }
            if (DataTreeView.TopNode != null)
            {
                DataTreeView.TopNode.Expand();
            }

            DataTreeView1.ExpandAll();

            if (DataTreeView1.SelectedNode == null)
            {
                DataTreeView1.SelectedNode = DataTreeView1.TopNode;
            }

            //数据授权/修改页重新获取焦点
            this.DataAuthorizer.FocusFirstTabIndex();
            button_AdvancedMode.Visible = false;
        }
        private void DataAuthorizer_CloseFromBack(object sender, IS.VELVETO.WinUI.Wizard.PageEventArgs e)
        {
           
           // Going back from the data-range page always lands on the module page.
           e.Page = this.ModuleAuthorizer;
           
        }
        private void DataAuthorizer_ShowFromBack(object sender, EventArgs e)
        {
            this.ShowDataAuthTree();
        }
        private void ColumnAuthorizer_ShowFromBack(object sender, EventArgs e)
        {
            this.ShowColAuthTree();
        }
        private void ColumnAuthorizer_ShowFromNext(object sender, EventArgs e)
        {
            // Column page setup: it selects and expands the tree roots, resets the hint label and
            // hides the advanced button.
            this.ShowColAuthTree();

            if (ColumnTreeView.SelectedNode == null)
            {
                ColumnTreeView.SelectedNode = ColumnTreeView.TopNode;
            }
            if (ColumnTreeView.TopNode != null)
            {
                ColumnTreeView.TopNode.Expand();
            }
            ColumnTreeView1.ExpandAll();

            if (ColumnTreeView1.SelectedNode == null)
            {
                ColumnTreeView1.SelectedNode = ColumnTreeView1.TopNode;
            }

            //列授权页重新获取焦点
            this.ColumnAuthorizer.FocusFirstTabIndex();

            ColumnLabel.ForeColor = Color.Black;
            ColumnLabel.Text = "说明：在当前页面下可以对列进行授权（列授权）。";

            button_AdvancedMode.Visible = false;
        }
        #endregion

        #region 显示授权对象树的处理
        /// <summary>
        /// Each Show*Tree method reparents the one BizTreeView onto its own tab page and detaches
        /// every tree click handler, then reattaches only its own page's handler. Removing a
        /// handler before adding it keeps it from being attached twice on repeat visits.
        /// </summary>
        private void ShowBizAuthTree()
        {
            // Adding the control to this page's Controls moves it here from the page it was on
            // before.
            this.tabPage3.Controls.Add(BizTreeView);

            //业务授权
            BizTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            BizTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            //功能授权与数据授权
            ModuleTreeView1.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.ModuleTreeView1_NodeMouseClick);
            //数据授权
            DataTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.DataTreeView_NodeMouseClick);
            //列授权
            ColumnTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.ColumnTreeView_NodeMouseClick);
        }
        private void ShowCommandAuthTree()
        {
            this.tabPage2.Controls.Add(BizTreeView);

            //业务授权
            BizTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            //功能授权与数据授权
            ModuleTreeView1.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.ModuleTreeView1_NodeMouseClick);
            ModuleTreeView1.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.ModuleTreeView1_NodeMouseClick);
            //数据授权
            DataTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.DataTreeView_NodeMouseClick);
            //列授权
            ColumnTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.ColumnTreeView_NodeMouseClick);
        }
        private void ShowDataAuthTree()
        {
            this.tabPage5.Controls.Add(BizTreeView);

            //业务授权
            BizTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            //功能授权与数据授权
            ModuleTreeView1.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.ModuleTreeView1_NodeMouseClick);
            //数据授权
            DataTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.DataTreeView_NodeMouseClick);
            DataTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.DataTreeView_NodeMouseClick);
            //列授权
            ColumnTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.ColumnTreeView_NodeMouseClick);
        }
        private void ShowColAuthTree()
        {
            this.tabPage6.Controls.Add(BizTreeView);

            //业务授权
            BizTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            //功能授权与数据授权
            ModuleTreeView1.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.ModuleTreeView1_NodeMouseClick);
            //数据授权
            DataTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.DataTreeView_NodeMouseClick);
            //列授权
            ColumnTreeView.NodeMouseClick -= new TreeNodeMouseClickEventHandler(this.ColumnTreeView_NodeMouseClick);
            ColumnTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.ColumnTreeView_NodeMouseClick);
        }
        #endregion

        /// <summary>
        /// The designer components are disposed only on an explicit dispose, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
