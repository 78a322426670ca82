/*
 * Loads standards records into FarPoint sheets in one of two layouts: a paged grid, where each
 * page is fetched by building an ID filter from an ID DataSet, or a single-record form, where
 * fixed cells are filled one record at a time. All per-sheet state lives in SheetInputFlag, so a
 * sheet must be registered there before any call. That state covers the navigator, page counters,
 * current data ID and loaded DataSet, and every bind method reads and rewrites it. The
 * two-argument BindData sets up paging and the navigator buttons, then hands off to the page
 * overload, which fills cells through BindDataRow and fetches large text and binary values only
 * when they are missing. After a bind, LoadSubData refreshes a linked child sheet, and
 * OpenRelationData turns a clicked tree node into a WHERE clause for OpenData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using Cyroto.Common.ContextCache;
using FarPoint.Win.Spread.CellType;

using IS.VELVETO.WinUI.DataExpress.NavBar;
using IS.VELVETO.WinUI.DataExpress;
using FarPoint.Win.Spread;
using IS.VELVETO.WinUI.DataExpress.Common;
using Cyroto.Common;
using Cyroto.Common.Encoder;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Services;
using Cyroto.Client.NewBizUIS;
using Cyroto.Common.BizCommon;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Common.Split;
using Lassalle.Flow;
using Lesson3;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class NewDataInputRuntime : NewDataInputDesigner
    {
        /// <summary>
        /// Entry point for a new ID list. IDSet.Tables[0] must have an ID column with one row per
        /// record in display order. It becomes the navigator's data source, and the sheet's
        /// InputType then chooses grid paging or the single-record form.
        /// </summary>
        public virtual void BindData(SheetView sheet, DataSet IDSet)
        {
            InputFlag flag = SheetInputFlag[sheet];
            flag.Tool.Navigater.DataSource = IDSet.Tables[0];
            //数据的显示。
            if (flag.InputType == ViewType.GRID)
            {
                // Resets the grid and the selection before the first page loads, so nothing from a
                // previous ID list stays visible if the page query returns no rows.
                sheet.RowCount = 0;
                flag.GridRowIndex = -1;
                flag.Tool.DataID = "";

                sheet.Rows.Default.Height = 24;
                int TotalCount = IDSet.Tables[0].Rows.Count;
                // The page count rounds up. With 45 IDs and 20 lines per page, 45 % 20 = 5, so 45
                // / 20 + 1 = 3 pages; with 40 IDs the remainder is 0 and the count is exactly 2.
                int LastPageLines = TotalCount % MaxLinePerPage;
                int TotalPageCount = 0;
                if (LastPageLines > 0)
                {
                    TotalPageCount = TotalCount / MaxLinePerPage + 1;
                }
                else
                {
                    TotalPageCount = TotalCount / MaxLinePerPage;
                }

                flag.Tool.IDData = IDSet;
                // The forward buttons are enabled only when there is more than one page. Zero IDs
                // counts as zero pages, which also disables them.
                flag.Tool.PageCount = TotalPageCount;
                //如果 在表格模式下 只有一页数据 追加下一页 末页不可用
                if (flag.Tool.PageCount <= 1)
                {
                    flag.Tool.Navigater.Buttons.Append.Enabled = false;
                    flag.Tool.Navigater.Buttons.Next.Enabled = false;
                    flag.Tool.Navigater.Buttons.NextPage.Enabled = false;
                    flag.Tool.Navigater.Buttons.Last.Enabled = false;
                    flag.Tool.Navigater.Buttons.Append.Enabled = false;
                }
                else
                {
                    flag.Tool.Navigater.Buttons.Append.Enabled = true;
                    flag.Tool.Navigater.Buttons.Next.Enabled = true;
                    flag.Tool.Navigater.Buttons.NextPage.Enabled = true;
                    flag.Tool.Navigater.Buttons.Last.Enabled = true;
                    flag.Tool.Navigater.Buttons.Append.Enabled = true;
                }

                // Loads page 0 through the paging overload, which also sets CurrentPage; the
                // assignment at the end of this method then replaces that text with 1/PageCount.
                BindData(sheet, IDSet, 0);
            }
            //如果是单据录入模式的显示。
            if (flag.InputType == ViewType.CELL)
            {
                // The form reuses fixed cells given by each column's X and Y, so old values are
                // cleared first; otherwise fields of the previous record would stay visible when
                // the query finds nothing.
                ClearCellView(sheet, flag.Columns);
                DataSet ds = null;

                //查询要追加的表可以有那些列
                List<INormTager> Columns = flag.Columns;
                string ColsString = NormUtility.GetCols(Columns);

                string SQL = "select " + ColsString + " from " + flag.TableName;
                string Order = " order by SYSTEM_DEFAULT_NORM_CODE";
                //简化编码作为筛选条件。
                string IDWhere = "";
                // Only the first ID is queried, because the form shows one record at a time and
                // the navigator steps through the rest of IDSet later. Single quotes in the ID are
                // doubled so the value stays inside the SQL string literal.
                if (IDSet.Tables[0].Rows.Count > 0)
                {
                    IDWhere = " ID = '" + IDSet.Tables[0].Rows[0]["ID"].ToString().Replace("'", "''") + "'";
                }
                // With no IDs the clause becomes 1<>1, which is always false. The query then
                // returns the column layout with no rows instead of every row of the table.
                if (string.IsNullOrEmpty(IDWhere))
                {
                    IDWhere = "1<>1";
                }
                SQL = SQL + " WHERE " + IDWhere + Order;
                ds = DACClient.GetDataSet(SQL);

                //当表中有一条数据都没有的时候
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // On an empty result the counter shows 0/0 and CurrentIndex -1 marks that
                    // nothing is selected. The child sheet is still refreshed so it does not keep
                    // rows of an old parent, and the early return stops the 1/PageCount text at
                    // the end from replacing 0/0.
                    flag.Tool.CurrentPage = "0/0";
                    flag.Tool.SheetData = ds;
                    flag.Tool.DataID = "";
                    flag.Tool.CurrentIndex = -1;
                    flag.Tool.Navigater.Buttons.Append.Enabled = false;
                    SheetInputFlag[sheet] = flag;

                    if (SubCell != null)
                    {
                        SheetView despSheet = SubCell.CellActiveSheet;
                        if (despSheet != sheet)
                        {
                            LoadSubData(sheet, despSheet);
                        }
                    }
                    return;
                }
                else//当有数据的时候
                {
                    //可以追加
                    flag.Tool.Navigater.Buttons.Append.Enabled = true;
                }

                //在单据录入模式下分页追加按钮不可用
                flag.Tool.PageCount = IDSet.Tables[0].Rows.Count;
                // In form mode a page is one record, so PageCount is the number of IDs, and the
                // forward buttons are enabled only when there are at least two records.
                if (flag.Tool.PageCount <= 1)
                {
                    flag.Tool.Navigater.Buttons.Append.Enabled = false;
                    flag.Tool.Navigater.Buttons.Next.Enabled = false;
                    flag.Tool.Navigater.Buttons.NextPage.Enabled = false;
                    flag.Tool.Navigater.Buttons.Last.Enabled = false;
                }
                else
                {
                    flag.Tool.Navigater.Buttons.Append.Enabled = true;
                    flag.Tool.Navigater.Buttons.Next.Enabled = true;
                    flag.Tool.Navigater.Buttons.NextPage.Enabled = true;
                    flag.Tool.Navigater.Buttons.Last.Enabled = true;
                }

                // CurrentPageIndex and CurrentIndex both start at the first record; in this mode
                // the two values stay equal.
                if (IDSet.Tables[0].Rows.Count > 0)
                {
                    flag.Tool.CurrentPageIndex = 0;
                    flag.Tool.CurrentIndex = 0;
                }
                flag.Tool.SheetData = ds;

                if (ds.Tables[0].Rows.Count > 0)
                {
                    string DataID = ds.Tables[0].Rows[0]["ID"].ToString();
                    flag.Tool.DataID = DataID;
                }

                //收集完毕之后
                //在特定的列显示特定的明细.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Calls the paging overload with index 0. That overload reads IDSet row 0 with
                    // its own query, fills the cells through BindDataRow and refreshes the child
                    // sheet.
                    BindData(sheet, ds, 0);
                }

                flag.Tool.PageCount = IDSet.Tables[0].Rows.Count;
                flag.Tool.IDData = IDSet;
                SheetInputFlag[sheet] = flag;
            }

            // Runs in both modes unless the form returned early because it was empty. In grid mode
            // it replaces the counter that the page load set with 1/PageCount.
            flag.Tool.CurrentPage = "1/" + flag.Tool.PageCount.ToString();
        }

        /// <summary>
        /// Loads one page. In grid mode PageIndex is a page number over IDSet; in form mode it is a
        /// row index into IDSet and must be less than its row count. LockChart here is matched by a
        /// ReDrawChart call on every exit path.
        /// </summary>
        public virtual void BindData(SheetView sheet, DataSet IDSet, int PageIndex)
        {
            NormUtility.LockChart(sheet);
            InputFlag flag = SheetInputFlag[sheet];

            //表格
            if (flag.InputType == ViewType.GRID)
            {
                flag.Tool.IDData = IDSet;
                Sheet BaseSheet = sheet as Sheet;

                if (BaseSheet != null)
                {
                    DataSet ds = null;
                    List<INormTager> Columns = flag.Columns;
                    string ColsString = NormUtility.GetCols(Columns);

                    string SQL = "select " + ColsString + " from " + flag.TableName;
                    string Order = " order by SYSTEM_DEFAULT_NORM_CODE";
                    //分页条件
                    int RowStartIndex = PageIndex * MaxLinePerPage;
                    string CodeText = "";
                    int i = RowStartIndex;
                    for (i = RowStartIndex; i < RowStartIndex + MaxLinePerPage; i++)
                    {
                        if (i < IDSet.Tables[0].Rows.Count)
                        {
                            // Each ID becomes an equality term followed by OR, with single quotes
                            // doubled so the ID stays a literal.
                            CodeText = CodeText + " ID = '" + IDSet.Tables[0].Rows[i]["ID"].ToString().Replace("'", "''") + "' OR ";
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(CodeText))
                    {
                        CodeText = "1<>1";
                    }
                    // Trim removes the final space, then TrimEnd strips the trailing O and R
                    // characters and stops at the last ID's closing quote. For example, ID = 'a'
                    // OR ID = 'b' OR becomes ID = 'a' OR ID = 'b'. The 1<>1 fallback ends in
                    // neither letter and is left as it is.
                    CodeText = CodeText.Trim().TrimEnd("OR".ToCharArray());
                    SQL = SQL + " WHERE " + CodeText + Order;

                    // Rows come back sorted by SYSTEM_DEFAULT_NORM_CODE, not in IDSet order.
                    ds = DACClient.GetDataSet(SQL);

                    // A null or empty page clears the grid and the current record. The child sheet
                    // is refreshed so that it follows the empty parent.
                    if (ds == null || ds.Tables[0].Rows.Count == 0)
                    {
                        sheet.RowCount = 0;

                        flag.Tool.SheetData = ds;
                        flag.Tool.DataID = "";
                        flag.Tool.CurrentIndex = -1;
                        SheetInputFlag[sheet] = flag;

                        if (SubCell != null)
                        {
                            SheetView despSheet = SubCell.CellActiveSheet;
                            if (despSheet != sheet)
                            {
                                LoadSubData(sheet, despSheet);
                            }
                        }
                        NormUtility.ReDrawChart(sheet);
                        return;
                    }

                    flag.Tool.CurrentPageIndex = PageIndex;
                    // CurrentIndex is the IDSet position of the page's first row; page 2 with 20
                    // lines per page gives 40.
                    flag.Tool.CurrentIndex = PageIndex * MaxLinePerPage;

                    flag.Tool.SheetData = ds;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // The first returned row becomes the current record, which matches the
                        // active cell being set to row 0 below.
                        string DataID = ds.Tables[0].Rows[0]["ID"].ToString();
                        flag.Tool.DataID = DataID;
                    }

                    BaseSheet.AllowResizing = AllowResizingEnum.Both;
                    BaseSheet.KeyActionTab = KeyActionEnum.SkipProtectedCells;
                    BaseSheet.KeyActionEnter = KeyActionEnum.MoveToNextRow;
                    BaseSheet.AllowEditing = true;
                    BaseSheet.Tree.Column = -1;

                    //自动配置UI的显示
                    Dictionary<int, int> ExpLevel = new Dictionary<int, int>();

                    for (i = 1; i < 33; i++)
                    {
                        ExpLevel.Add(i, 6);
                    }

                    // Binds the page DataTable to the sheet. The label and width loops below
                    // address sheet columns by the DataTable's column positions.
                    BaseSheet.BindNodeDataSource(ExpLevel, 6, "SYSTEM_DEFAULT_NORM_CODE", null, ds.Tables[0]);
                    BaseSheet.RowHeader.Columns[0].Width = 70;

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        sheet.SetActiveCell(0, 0);
                        SheetInputFlag[flag.Sheet] = flag;
                    }

                    //为Header.Cell.Text赋值。
                    for (i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        // Column headers take the dictionary description for the table and the
                        // upper-cased column name; a column with no description keeps its existing
                        // label.
                        string ColDesc = BizCommon.GetColDesc(flag.TableName, ds.Tables[0].Columns[i].ColumnName.ToUpper());

                        if (!String.IsNullOrEmpty(ColDesc))
                        {
                            sheet.Columns[i].Label = ColDesc;
                        }

                    }

                    for (i = 0; i < sheet.ColumnCount; i++)
                    {
                        sheet.Columns[i].Width = 100;
                    }

                    // With fewer than three columns there is nothing to hide or give a cell type,
                    // so the grid is redrawn and left as bound.
                    if (sheet.ColumnCount - 3 < 0)
                    {
                        NormUtility.ReDrawChart(sheet);
                        return;
                    }
                    //把 ID,PARENTID,PARENT三列隐藏起来
                    sheet.Columns[sheet.ColumnCount - 1].Visible = false;
                    sheet.Columns[sheet.ColumnCount - 2].Visible = false;
                    sheet.Columns[sheet.ColumnCount - 3].Visible = false;

                    // The column test repeats the check above, so in practice this branch depends
                    // on the page having rows. Cell types are applied first, then the child sheet
                    // is reloaded if one is active and differs from this sheet.
                    if (sheet.ColumnCount - 3 >= 0 && sheet.RowCount > 0)
                    {
                        NormUtility.LoadCellType(sheet, NormButtonClicking, NormButtonClicked);
                        if (SubCell != null)
                        {
                            SheetView despSheet = SubCell.CellActiveSheet;
                            if (despSheet != sheet)
                            {
                                // After the child loads, control falls through to the counter
                                // update and the redraw at the end of the method.
                                LoadSubData(sheet, despSheet);
                            }
                        }
                        else
                        {
                            //屏幕刷新.
                            flag.Tool.CurrentPage = (PageIndex + 1) + "/" + flag.Tool.PageCount;
                            SheetInputFlag[sheet] = flag;
                            NormUtility.ReDrawChart(sheet);
                            return;
                        }
                    }
                    else
                    {
                        NormUtility.ReDrawChart(sheet);
                        return;
                    }
                }

            }

            if (flag.InputType == ViewType.CELL)
            {
                ClearCellView(sheet, flag.Columns);

                DataSet ds = null;
                List<INormTager> Columns = flag.Columns;
                string ColsString = NormUtility.GetCols(Columns);

                string SQL = "select " + ColsString + " from " + flag.TableName;
                string Order = " order by SYSTEM_DEFAULT_NORM_CODE";
                //拥有条件
                string IDWhere = "";

                if (IDSet.Tables[0].Rows.Count > 0)
                {
                    // Here PageIndex selects a single IDSet row, so PageIndex 3 loads the fourth
                    // ID. An index at or beyond the row count throws.
                    IDWhere = IDWhere + " ID = '" + IDSet.Tables[0].Rows[PageIndex]["ID"].ToString().Replace("'", "''") + "'";
                }

                if (string.IsNullOrEmpty(IDWhere))
                {
                    IDWhere = "1<>1";
                }
                SQL = SQL + " WHERE " + IDWhere + Order;

                ds = DACClient.GetDataSet(SQL);

                // If the ID no longer exists, the cells stay cleared and the counter and flag keep
                // their earlier values.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    NormUtility.ReDrawChart(sheet);
                    return;
                }

                // In form mode PageCount, CurrentPageIndex and CurrentIndex are record positions,
                // so the counter reads PageIndex + 1 out of the ID count.
                flag.Tool.PageCount = IDSet.Tables[0].Rows.Count;
                flag.Tool.CurrentPageIndex = PageIndex;
                flag.Tool.CurrentIndex = PageIndex;

                flag.Tool.SheetData = ds;
                string DataID = ds.Tables[0].Rows[0]["ID"].ToString();
                flag.Tool.DataID = DataID;
                // Fills the form's cells from the first returned row, loads large text and binary
                // fields only when missing, and sets the description text.
                BindDataRow(ref flag, ds.Tables[0].Rows[0], 0);

                if (SubCell != null)
                {
                    SheetView despSheet = SubCell.CellActiveSheet;
                    if (despSheet != sheet)
                    {
                        LoadSubData(sheet, despSheet);
                    }
                }
                else
                {
                    NormUtility.ReDrawChart(sheet);
                }
            }

            // The counter is 1-based, so PageIndex 0 of 3 pages shows 1/3.
            int index = PageIndex + 1;
            flag.Tool.CurrentPage = index + "/" + flag.Tool.PageCount;
            SheetInputFlag[sheet] = flag;
            NormUtility.ReDrawChart(sheet);
        }

        /// <summary>
        /// Works like the paging overload, except that in form mode the record comes from the ID
        /// argument rather than from IDSet row PageIndex. PageIndex is then used only for the
        /// counters, and grid mode never reads ID.
        /// </summary>
        public virtual void BindData(SheetView sheet, DataSet IDSet, string ID, int PageIndex)
        {
            NormUtility.LockChart(sheet);
            InputFlag flag = SheetInputFlag[sheet];

            //表格
            if (flag.InputType == ViewType.GRID)
            {
                flag.Tool.IDData = IDSet;
                Sheet BaseSheet = sheet as Sheet;

                if (BaseSheet != null)
                {
                    DataSet ds = null;
                    List<INormTager> Columns = flag.Columns;
                    string ColsString = NormUtility.GetCols(Columns);

                    string SQL = "select " + ColsString + " from " + flag.TableName;
                    string Order = " order by SYSTEM_DEFAULT_NORM_CODE";
                    //分页条件
                    int RowStartIndex = PageIndex * MaxLinePerPage;
                    string CodeText = "";
                    int i = RowStartIndex;
                    for (i = RowStartIndex; i < RowStartIndex + MaxLinePerPage; i++)
                    {
                        if (i < IDSet.Tables[0].Rows.Count)
                        {
                            CodeText = CodeText + " ID = '" + IDSet.Tables[0].Rows[i]["ID"].ToString().Replace("'", "''") + "' OR ";
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(CodeText))
                    {
                        CodeText = "1<>1";
                    }
                    CodeText = CodeText.Trim().TrimEnd("OR".ToCharArray());
                    SQL = SQL + " WHERE " + CodeText + Order;

                    ds = DACClient.GetDataSet(SQL);

                    if (ds == null || ds.Tables[0].Rows.Count == 0)
                    {
                        sheet.RowCount = 0;

                        flag.Tool.SheetData = ds;
                        flag.Tool.DataID = "";
                        flag.Tool.CurrentIndex = -1;
                        SheetInputFlag[sheet] = flag;

                        if (SubCell != null)
                        {
                            SheetView despSheet = SubCell.CellActiveSheet;
                            if (despSheet != sheet)
                            {
                                LoadSubData(sheet, despSheet);
                            }
                        }
                        NormUtility.ReDrawChart(sheet);
                        return;
                    }

                    flag.Tool.CurrentPageIndex = PageIndex;
                    flag.Tool.CurrentIndex = PageIndex * MaxLinePerPage;

                    flag.Tool.SheetData = ds;
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string DataID = ds.Tables[0].Rows[0]["ID"].ToString();
                        flag.Tool.DataID = DataID;
                    }

                    BaseSheet.AllowResizing = AllowResizingEnum.Both;
                    BaseSheet.KeyActionTab = KeyActionEnum.SkipProtectedCells;
                    BaseSheet.KeyActionEnter = KeyActionEnum.MoveToNextRow;
                    BaseSheet.AllowEditing = true;
                    BaseSheet.Tree.Column = -1;

                    //自动配置UI的显示
                    Dictionary<int, int> ExpLevel = new Dictionary<int, int>();

                    for (i = 1; i < 33; i++)
                    {
                        ExpLevel.Add(i, 6);
                    }

                    BaseSheet.BindNodeDataSource(ExpLevel, 6, "SYSTEM_DEFAULT_NORM_CODE", null, ds.Tables[0]);
                    BaseSheet.RowHeader.Columns[0].Width = 70;

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        sheet.SetActiveCell(0, 0);
                        SheetInputFlag[flag.Sheet] = flag;
                    }

                    //为Header.Cell.Text赋值。
                    for (i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        string ColDesc = BizCommon.GetColDesc(flag.TableName, ds.Tables[0].Columns[i].ColumnName.ToUpper());

                        if (!String.IsNullOrEmpty(ColDesc))
                        {
                            sheet.Columns[i].Label = ColDesc;
                        }

                    }

                    for (i = 0; i < sheet.ColumnCount; i++)
                    {
                        sheet.Columns[i].Width = 100;
                    }

                    if (sheet.ColumnCount - 3 < 0)
                    {
                        NormUtility.ReDrawChart(sheet);
                        return;
                    }
                    //把 ID,PARENTID,PARENT三列隐藏起来
                    sheet.Columns[sheet.ColumnCount - 1].Visible = false;
                    sheet.Columns[sheet.ColumnCount - 2].Visible = false;
                    sheet.Columns[sheet.ColumnCount - 3].Visible = false;

                    if (sheet.ColumnCount - 3 >= 0 && sheet.RowCount > 0)
                    {
                        NormUtility.LoadCellType(sheet, NormButtonClicking, NormButtonClicked);
                        if (SubCell != null)
                        {
                            SheetView despSheet = SubCell.CellActiveSheet;
                            if (despSheet != sheet)
                            {
                                LoadSubData(sheet, despSheet);
                            }
                        }
                        else
                        {
                            flag.Tool.CurrentPage = (PageIndex + 1) + "/" + flag.Tool.PageCount;
                            SheetInputFlag[sheet] = flag;
                            NormUtility.ReDrawChart(sheet);
                            return;
                        }
                    }
                    else
                    {
                        NormUtility.ReDrawChart(sheet);
                        return;
                    }
                }

            }

            if (flag.InputType == ViewType.CELL)
            {
                ClearCellView(sheet, flag.Columns);

                DataSet ds = null;
                List<INormTager> Columns = flag.Columns;
                string ColsString = NormUtility.GetCols(Columns);

                string SQL = "select " + ColsString + " from " + flag.TableName;
                string Order = " order by SYSTEM_DEFAULT_NORM_CODE";
                //拥有条件
                string IDWhere = "";

                if (IDSet.Tables[0].Rows.Count > 0)
                {
                    // IDSet is only checked for being non-empty. The query uses the ID argument,
                    // treating null as empty and doubling any quotes.
                    IDWhere = IDWhere + " ID = '" + (ID ?? "").Replace("'", "''") + "'";
                }

                if (string.IsNullOrEmpty(IDWhere))
                {
                    IDWhere = "1<>1";
                }
                SQL = SQL + " WHERE " + IDWhere + Order;

                ds = DACClient.GetDataSet(SQL);

                if (ds.Tables[0].Rows.Count == 0)
                {
                    NormUtility.ReDrawChart(sheet);
                    return;
                }

                // The counters take PageIndex as the position of ID in IDSet; this code never
                // checks that the two match.
                flag.Tool.PageCount = IDSet.Tables[0].Rows.Count;
                flag.Tool.CurrentPageIndex = PageIndex;
                flag.Tool.CurrentIndex = PageIndex;

                flag.Tool.SheetData = ds;
                string DataID = ds.Tables[0].Rows[0]["ID"].ToString();
                flag.Tool.DataID = DataID;
                BindDataRow(ref flag, ds.Tables[0].Rows[0], 0);

                if (SubCell != null)
                {
                    SheetView despSheet = SubCell.CellActiveSheet;
                    if (despSheet != sheet)
                    {
                        LoadSubData(sheet, despSheet);
                    }
                }
                else
                {
                    flag.Tool.CurrentPage = (PageIndex + 1) + "/" + flag.Tool.PageCount;
                    SheetInputFlag[sheet] = flag;
                    NormUtility.ReDrawChart(sheet);
                    return;
                }
            }

            // Only paths that did not return earlier update the counter here; in both modes, a
            // sheet with no child sheet sets the same counter before it returns.
            int index = PageIndex + 1;
            flag.Tool.CurrentPage = index + "/" + flag.Tool.PageCount;
            SheetInputFlag[sheet] = flag;
            NormUtility.ReDrawChart(sheet);
        }
        /// <summary>
        /// Relation树的列表节点被点击时加载子数据，当关联的表一样时，就刷新数据。
        /// </summary>
        /// <param name="MainSheet"></param>
        private void LoadSubData(SheetView MainSheet, SheetView SubSheet)
        {
            //Main，Sub两张表都存在 并且不同
            if (MainSheet == null || SubSheet == null || MainSheet == SubSheet)
            {
                return;
            }

            // Both table names are looked up in AllRelationTree. The child is reloaded only when
            // its node is a direct child of the main table's node; otherwise it is emptied with
            // the always-false 1<>1 filter. The sub table must be in the tree, because its node's
            // Parent is read without a null check.
            string MainTableName = NormUtility.GetTableName(MainSheet);
            string SubTableName = NormUtility.GetTableName(SubSheet);

            TreeNode MainNode = NormUtility.GetNode(AutoItems.AllRelationTree, MainTableName);
            TreeNode Subode = NormUtility.GetNode(AutoItems.AllRelationTree, SubTableName);

            if (Subode.Parent != MainNode)
            {
                OpenData(SubSheet, "1<>1");
                return;
            }
            InputFlag MainFlag = SheetInputFlag[MainSheet];
            InputFlag flag = SheetInputFlag[SubSheet];
            //在主数据表格 的列表行为空或者主表的数据集为空 设置子里间展错误
            if (MainSheet.RowCount == 0 || MainFlag.Tool.SheetData == null
                || MainFlag.Tool.SheetData.Tables[0].Rows.Count == 0)
            {
                // If the main sheet has no rows or no loaded data, the child is left empty and its
                // ParentID is cleared, so it is not tied to a record that is no longer shown.
                OpenData(SubSheet, "1<>1");
                //在主表没有数据的时候 将详细子表的父数据ID修改为空.
                flag.Tool.ParentID = "";
                SheetInputFlag[SubSheet] = flag;
            }
            else
            {
                // Otherwise RefreshData reloads the child. The parent record it filters on is
                // resolved inside that call and is not passed from here.
                RefreshData(null, SubSheet, false, false, "", false);
            }
        }

        /// <summary>
        /// Copies one DataRow into the sheet. In grid mode each value goes into row RowIndex at the
        /// column's Y; in form mode it goes into the column's own X and Y cell and RowIndex is
        /// ignored. Large values missing from the row are fetched and written back into the
        /// DataRow, so later binds of the same row reuse them.
        /// </summary>
        protected virtual void BindDataRow(ref InputFlag flag, DataRow r, int RowIndex)
        {
            SheetView Sheet = flag.Sheet;
            if (flag.InputType == ViewType.GRID)
            {
                int n = RowIndex;
                // The grid grows to fit the target row but is never shrunk here.
                if (Sheet.RowCount < n + 1) Sheet.RowCount = n + 1;

                List<INormTager> Columns = flag.Columns;

                for (int i = 0; i < Columns.Count; i++)
                {
                    string tableName = Columns[i].TABLENAME;
                    string DispType = Columns[i].DISPTYPE;
                    string ColName = Columns[i].COLNAME;
                    string ID = r["ID"].ToString();

                    int RowIdx = n;
                    int colIdx = Columns[i].Y;

                    // A binary display type counts as not loaded when its value is null, DBNull or
                    // a zero-length byte array; any other value is kept as it is.
                    if (DispType == "IMAGEUSER" || DispType == "BIGBINARY" || DispType == "PICTURE")
                    {
                        bool NeedLoad = false;
                        if (r[ColName] == null || r[ColName] == System.DBNull.Value)
                            NeedLoad = true;
                        else
                        {
                            if (r[ColName] is byte[])
                            {
                                byte[] data = r[ColName] as byte[];
                                if (data.Length == 0)
                                    NeedLoad = true;
                            }
                        }

                        if (NeedLoad)
                        {
                            // Fetches the value by table, the ID column and this record's ID. A
                            // null result is stored as DBNull so the DataRow accepts it.
                            byte[] datas = DataUtility.GetBinaryData(tableName, "ID", ID, ColName, 10240);
                            object ToSet = datas;
                            if (ToSet == null)
                                ToSet = System.DBNull.Value;

                            r[ColName] = ToSet;
                        }
                    }

                    // Text works the same way: null, DBNull or an empty string triggers a fetch
                    // through GetTxtDatas.
                    if (DispType == "BIGTEXT")
                    {
                        bool NeedLoad = false;
                        if (r[ColName] == null || r[ColName] == System.DBNull.Value)
                            NeedLoad = true;
                        else
                        {
                            if (r[ColName] is string)
                            {
                                string data = r[ColName].ToString();
                                if (string.IsNullOrEmpty(data))
                                    NeedLoad = true;
                            }
                        }

                        if (NeedLoad)
                        {
                            string datas = DataUtility.GetTxtDatas(tableName, "ID", ID, ColName, 10240);
                            object ToSet = datas;
                            if (ToSet == null)
                                ToSet = System.DBNull.Value;

                            r[ColName] = ToSet;
                        }
                    }
                    // Only this copy is guarded by Contains. The checks above index r[ColName]
                    // directly, so for BIGTEXT and binary types the column must be present in the
                    // row's table.
                    if (r.Table.Columns.Contains(ColName))
                    {
                        Sheet.Cells[RowIdx, colIdx].Value = r[ColName];
                    }
                }

                // Puts the active cell at the start of the row that was just bound.
                Sheet.SetActiveCell(n, 0);
            }

            if (flag.InputType == ViewType.CELL)
            {
                List<INormTager> Columns = flag.Columns;

                for (int i = 0; i < Columns.Count; i++)
                {
                    string tableName = Columns[i].TABLENAME;
                    string DispType = Columns[i].DISPTYPE;
                    string ColName = Columns[i].COLNAME;
                    string ID = r["ID"].ToString();

                    // Form mode places each field at its own X and Y.
                    int RowIdx = Columns[i].X;
                    int colIdx = Columns[i].Y;

                    if (DispType == "IMAGEUSER" || DispType == "BIGBINARY" || DispType == "PICTURE")
                    {
                        bool NeedLoad = false;
                        if (r[ColName] == null || r[ColName] == System.DBNull.Value)
                            NeedLoad = true;
                        else
                        {
                            if (r[ColName] is byte[])
                            {
                                byte[] data = r[ColName] as byte[];
                                if (data.Length == 0)
                                    NeedLoad = true;
                            }
                        }

                        if (NeedLoad)
                        {
                            byte[] datas = DataUtility.GetBinaryData(tableName, "ID", ID, ColName, 10240);
                            object ToSet = datas;
                            if (ToSet == null)
                                ToSet = System.DBNull.Value;

                            r[ColName] = ToSet;
                        }
                    }

                    if (DispType == "BIGTEXT")
                    {
                        bool NeedLoad = false;
                        if (r[ColName] == null || r[ColName] == System.DBNull.Value)
                            NeedLoad = true;
                        else
                        {
                            if (r[ColName] is string)
                            {
                                string data = r[ColName].ToString();
                                if (string.IsNullOrEmpty(data))
                                    NeedLoad = true;
                            }
                        }

                        if (NeedLoad)
                        {
                            string datas = DataUtility.GetTxtDatas(tableName, "ID", ID, ColName, 10240);
                            object ToSet = datas;
                            if (ToSet == null)
                                ToSet = System.DBNull.Value;

                            r[ColName] = ToSet;
                        }

                    }
                    if (r.Table.Columns.Contains(ColName))
                    {
                        Sheet.Cells[RowIdx, colIdx].Value = r[ColName];
                    }
                }

                // The flag is stored back before the description lookup; CurrentDetailName is then
                // set on flag.Tool.
                SheetInputFlag[flag.Sheet] = flag;

                // When the description control is tagged with a column, that column's dictionary
                // value is turned into display text. For table T, column C and value 01, the cache
                // key is T.C_01. A cache hit with a non-null entry supplies the text, a hit with
                // null keeps the raw value, and a miss asks GetDicValue.
                if (flag.Tool.CurrentDescriptionCtrl.Tag is INormTager)
                {
                    INormTager tager = flag.Tool.CurrentDescriptionCtrl.Tag as INormTager;
                    //数据中的字段 说明选项描述的唯一标示名
                    if (r.Table.Columns.Contains(tager.COLNAME))
                    {
                        string DicValue = r[tager.COLNAME].ToString();
                        //修改为生命选项的缓存 方便查询
                        string strKey = tager.TABLENAME + "." + tager.COLNAME + "_" + DicValue.ToString();

                        string DescName = DicValue.ToString();
                        //根据选项的值从缓存中获取选项列名字
                        if (Cache.CustomCache.ContainsKey(strKey))
                        {
                            object tmpDesc = Cache.CustomCache[strKey];
                            if (tmpDesc != null)
                            {
                                DescName = tmpDesc.ToString();
                            }
                        }
                        else
                        {
                            bool isEntity = false;
                            DescName = NormUtility.GetDicValue(tager.TABLENAME, tager.COLNAME, DicValue.ToString(), out isEntity);
                        }

                        flag.Tool.CurrentDetailName = DescName;
                    }
                    else
                    {
                        // If the tagged column is missing from this row's table, the description
                        // is cleared instead of keeping the previous record's text.
                        flag.Tool.CurrentDetailName = "";
                    }
                }
            }
        }

        /// <summary>
        /// Sets every mapped form cell, located by each column's X and Y, to DBNull.
        /// </summary>
        protected virtual void ClearCellView(SheetView Sheet, List<INormTager> Columns)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                int RowIdx = Columns[i].X;
                int colIdx = Columns[i].Y;
                {
                    Sheet.Cells[RowIdx, colIdx].Value = System.DBNull.Value;
                }
            }
        }

        /// <summary>
        /// Clears a single grid row the same way: RowIndex picks the row and each column's Y picks
        /// the cell.
        /// </summary>
        protected virtual void ClearGridView(SheetView Sheet, List<INormTager> Columns, int RowIndex)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                int RowIdx = RowIndex;
                int colIdx = Columns[i].Y;
                {
                    Sheet.Cells[RowIdx, colIdx].Value = System.DBNull.Value;
                }
            }
        }

        /// <summary>
        /// Queries the sheet's table for rows whose SCPT equals the ID of any parent-table row
        /// whose code starts with ParentCode. This covers a parent and every record below it by
        /// code prefix: code 0102 matches both 0102 and 010201. A null ParentCode becomes empty,
        /// and LIKE '%' then matches every parent row.
        /// </summary>
        protected virtual DataSet OpenAllSubData(SheetView sheet, string sheetTbl, string ParentTbl,
          string ParentID, string ParentCode)
        {
            InputFlag flag = SheetInputFlag[sheet];
            // The column list comes from GetOuterIDSetCols, not from NormUtility.GetCols, which
            // the bind methods use.
            string ColsString = GetOuterIDSetCols(flag);

            string SQL = "select " + ColsString + " from " + flag.TableName;


            string ID = "select ID from " + ParentTbl + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + (ParentCode ?? "").Replace("'", "''") + "%'";

            SQL = SQL + " where SCPT IN (" + ID + ")";

            DataSet ds = DACClient.GetDataSet(SQL);

            return ds;
        }

        /// <summary>
        /// Builds the same SCPT filter as OpenAllSubData but returns it as a WHERE fragment
        /// qualified by the upper-cased sheet table name.
        /// </summary>
        protected virtual string GetAllSubWhere(SheetView sheet, string sheetTbl, string ParentTbl,
            string ParentID, string ParentCode)
        {
            // When no code is given, it is read from the parent row whose ID is ParentID. If that
            // row is not found, the code stays empty and the LIKE pattern matches all parent rows.
            if (string.IsNullOrEmpty(ParentCode))
            {
                string SQL = "select SYSTEM_DEFAULT_NORM_CODE from " + ParentTbl +
                    " where ID = '" + (ParentID ?? "").Replace("'", "''") + "'";
                object objCode = DACClient.ExcuteScalar(SQL);

                if (objCode != null)
                {
                    ParentCode = objCode.ToString();
                }
            }
            InputFlag flag = SheetInputFlag[sheet];

            string ID = "select ID from " + ParentTbl + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + (ParentCode ?? "").Replace("'", "''") + "%'";
            string where = sheetTbl.Trim().ToUpper() + ".SCPT IN (" + ID + ")";
            return where;
        }

        /// <summary>
        /// 当树的节点发生选择改变的时候，会给有关系的表格加载数据。
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="e"></param>
        private void OpenRelationData(SheetView sheet, TreeNodeMouseClickEventArgs e)
        {
            // The node's Tag must be a Selection, and its TypeFlag decides the case. @TOPNODE does
            // nothing, @DICTIONARY filters by a dictionary value, and any other flag names a
            // parent table once the @ is removed.
            Selection SelectedID = e.Node.Tag as Selection;

            if (SelectedID.TypeFlag == "@TOPNODE")
            {
                return;
            }
            //父表名
            string ParentTbl = SelectedID.TypeFlag.Replace("@", "");
            //子表名
            string SheetTbl = NormUtility.GetTableName(sheet);
            //数据ID
            string ParentRecordID = SelectedID.ID;

            InputFlag flg = SheetInputFlag[sheet];

            if (string.IsNullOrEmpty(SheetTbl) || string.IsNullOrEmpty(ParentTbl))
            {
                return;
            }

            // For a table node, three relations are tried in order: the sheet's table is a child
            // of the node's table, it is the same table, or it references the node's table. If
            // none applies, the sheet is left unchanged.
            if (SelectedID.TypeFlag != "@DICTIONARY")
            {
                //判断当前表的父亲是否为ParentTbl
                bool IsParent = NormUtility.ISParentTbl(SheetTbl, ParentTbl);
                if (IsParent)
                {
                    // SelectedID.Value is passed as the parent code; when it is empty,
                    // GetAllSubWhere looks the code up by the record ID.
                    string where = GetAllSubWhere(sheet, SheetTbl, ParentTbl, ParentRecordID, SelectedID.Value);
                    if (string.IsNullOrEmpty(where))
                    {
                        return;
                    }
                    OpenData(sheet, where);
                }
                else
                {
                    if (SheetTbl == ParentTbl)
                    {
                        // For the same table, only the clicked record is shown, with any quotes in
                        // its ID doubled.
                        string where = SheetTbl + ".ID = '" + (ParentRecordID ?? "").Replace("'", "''") + "'";
                        if (string.IsNullOrEmpty(where))
                        {
                            return;
                        }
                        OpenData(sheet, where);
                    }
                    else
                    {
                        //判断当前表是否与ParentTbl有关系
                        bool Links = NormUtility.HaveRef(SheetTbl, ParentTbl);
                        if (Links)
                        {
                            // In the reference case the whole parent record is read so
                            // GetREFParentWhere can build the filter from its values. A missing
                            // record or an empty filter leaves the sheet as it was.
                            DataRow parentRcd = NormUtility.GetDataRow(ParentTbl, ParentRecordID);
                            if (parentRcd == null)
                            {
                                return;
                            }
                            string where = NormUtility.GetREFParentWhere(SheetTbl, ParentTbl, parentRcd);

                            if (string.IsNullOrEmpty(where))
                            {
                                return;
                            }

                            OpenData(sheet, where);
                        }
                    }
                }
            }
            else
            {
                // Dictionary nodes carry the value in Code and the dictionary name in Flag.
                // GetDicWhereByCode combines them with the sheet's REFS to build the filter.
                string DicValue = SelectedID.Code;
                string DicName = SelectedID.Flag;
                string where = NormUtility.GetDicWhereByCode(sheet, flg.REFS, DicName, DicValue);

                if (string.IsNullOrEmpty(where))
                {
                    return;
                }

                OpenData(sheet, where);
            }
        }
    }
}
