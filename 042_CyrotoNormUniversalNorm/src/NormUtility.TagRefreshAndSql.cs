/*
 * Keeps designer tag marks in step with a sheet when rows or columns are inserted or removed,
 * registers a reference tree in the cached table dictionary, saves row history, and turns
 * condition items or a condition DataSet into a SQL WHERE fragment. The refresh methods read the
 * sheet's tags, group and order them through GetTagerXIndex or GetTagerYIndex, then remove each
 * affected tag at its old cell and re-add it at the shifted cell. The direction of the walk over
 * the ordered keys decides whether a moved tag can land on one not yet moved. Both GetSQL
 * overloads share TryFormatSqlScalar, TransDate and the week and quarter helpers.
 */
namespace Cyroto.Norm.UniversalNorm
{
    using System;
using System.Collections.Generic;
    using System.Data;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
using FarPoint.Win.Spread;
using System.Xml.Serialization;
using IS.VELVETO.WinUI.DataExpress.NavBar;
using Cyroto.Auths.AuthDesigner;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Classes;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Common;
using Cyroto.Client.DicDesigner;
using Cyroto.Client.InputItems;
using Cyroto.Client.NewBizUIS;
    using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;

using Cyroto.Common.Split;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUI;

    public partial class NormUtility
    {

        /// <summary>
        /// 根据列对象获取列的位置索引
        /// </summary>
        /// <param name="tagers"></param>
        /// <param name="XIndexs"></param>
        /// <returns></returns>
        public static System.Collections.Generic.Dictionary<int, List<TagerStruct>> GetTagerXIndex(TagerStruct[] Tagers, out int [] XIndexs)
        {
            // Groups the tags by their X value and returns the groups, with XIndexs holding the
            // distinct X keys sorted ascending. The out parameter is cleared first, but after the
            // loops it is always a real array: empty input gives an empty array and an empty
            // dictionary. A null Tagers throws at Tagers.Length.
            XIndexs = null;
            System.Collections.Generic.Dictionary<int, List<TagerStruct>> dic = new System.Collections.Generic.Dictionary<int, List<TagerStruct>>();
            int j = 0;
            for (; j < Tagers.Length; j++)
            {
                TagerStruct v = Tagers[j];
                int X = v.X;
                // A tag equal to one already in its X group is skipped, so duplicates in the input
                // collapse to one entry per group.
                if (dic.ContainsKey(X) == true)
                {
                    List<TagerStruct> lst = dic[X];
                    if (lst.Contains(v) == false)
                    {
                        lst.Add(v);
                        // Writing the list back is harmless: the dictionary already holds this
                        // same list object.
                        dic[X] = lst;
                    }
                }
                else
                {
                    List<TagerStruct> lst = new List<TagerStruct>();
                    lst.Add(v);
                    dic.Add(X, lst);
                }
            }
            // Dictionary key order is not guaranteed, so the keys are copied into a one-column
            // DataTable to be sorted.
            int[] Keys = new int[dic.Keys.Count];
            dic.Keys.CopyTo(Keys, 0);
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("V", typeof(int)));
            j = 0;
            for (; j < Keys.Length; j++)
            {
                int v = Keys[j];
                DataRow row = dt.NewRow();
                row[0] = v;
                dt.Rows.Add(row);
            }
            // The select sorts the keys numerically. For example, keys 7, 2 and 5 come back as
            // rows 2, 5 and 7, so XIndexs becomes {2, 5, 7}.
            DataRow[] rows = dt.Select("V IS NOT NULL", "V ASC");
            XIndexs = new int[rows.Length];
            j = 0;
            for (; j < rows.Length; j++)
            {
                // Each value goes through text and back because DataRow cells are objects. Every
                // stored value came from an int, so the parse cannot fail.
                XIndexs[j] = int.Parse(rows[j][0].ToString());
            }
            return dic;
        }




        /// <summary>
        /// 设计时在sheetview中增加列后,刷新标记在表格中的位置
        /// </summary>
        /// <param name="CurrentRow">选择的行（相对于1的位置，即从1开始）</param>
        /// <param name="CurrentCol">选择的列（相对于1的位置，即从1开始）</param>
        /// <param name="sheet">要刷新的佟单sheet</param>
        public static void RefreshAfterAddCol(int CurrentRow, int CurrentCol, SheetView sheet)
        {
            ViewType viewType = GetViewType(sheet);
            // Reads every tag currently drawn on the sheet. They are then bucketed by
            // GetTagerYIndex, whose ordered keys drive the loop below.
            TagerStruct[] items = cellUtility.GetSheeTagItems(sheet);
            int[] XIndexs = null;
            Dictionary<int, List<TagerStruct>> dtXTager = GetTagerYIndex(items, out XIndexs);
            if (XIndexs != null)
            {
                // The keys are walked from last to first, the same order RefreshAfterAddRow uses
                // for rows. Each group's tags are then shifted one column to the right.
                for (int i = XIndexs.Length - 1; i >= 0; i--)
                {
                    int key = XIndexs[i];
                    List<TagerStruct> subtagers = dtXTager[key];
                    for (int j = 0; j < subtagers.Count; j++)
                    {
                        TagerStruct tager = subtagers[j];
                        // Tags left of the inserted column keep their place. A tag exactly at
                        // CurrentCol moves, because the new column takes its position. Example:
                        // with CurrentCol 3, tags at columns 2, 3 and 4 end at 2, 4 and 5.
                        if (tager.Y < CurrentCol)
                        {
                            continue;
                        }

                        int oldRow = tager.X;
                        int oldCol = tager.Y;
                        /*佟单上原有标记*/
                        cellUtility.RemoveSheetTagItem(sheet, oldRow, oldCol, tager.TypeFlag);

                        /*重画标记*/
                        tager.Y += 1;
                        // The redraw uses the shifted copy, with the row unchanged and the column
                        // one higher.
                        cellUtility.AddSheetTagItem(sheet, tager);
                    }
                }
            }
        }

        /// <summary>
        /// 设计时在sheetview中增加行后,刷新标记在表格中的位置
        /// </summary>
        /// <param name="CurrentRow">选择的行（相对于1的位置，即从1开始）</param>
        /// <param name="CurrentCol">选择的列（相对于1的位置，即从1开始）</param>
        /// <param name="sheet">要刷新的佟单sheet</param>
        public static void RefreshAfterAddRow(int CurrentRow, int CurrentCol, SheetView sheet)
        {
            ViewType viewType = GetViewType(sheet);
            TagerStruct[] items = cellUtility.GetSheeTagItems(sheet);
            int[] XIndexs = null;
            // Groups the tags by row. XIndexs comes back in ascending row order.
            Dictionary<int, List<TagerStruct>> dtXTager = GetTagerXIndex(items, out XIndexs);
            if (XIndexs != null)
            {
                // Rows are walked from the highest down. By the time a tag moves from row r to
                // r+1, the tag that sat at r+1 has already moved to r+2. So removing and adding at
                // those cells never touches a tag that was just placed.
                for (int i = XIndexs.Length - 1; i >= 0; i--)
                {
                    int key = XIndexs[i];
                    List<TagerStruct> subtagers = dtXTager[key];
                    for (int j = 0; j < subtagers.Count; j++)
                    {
                        TagerStruct tager = subtagers[j];
                        // Rows above CurrentRow are untouched. The tag at CurrentRow itself moves
                        // down, since the new row is inserted at that position.
                        if (tager.X < CurrentRow)
                        {
                            continue;
                        }

                        int oldRow = tager.X;
                        int oldCol = tager.Y;
                        /*佟单上原有标记*/
                        cellUtility.RemoveSheetTagItem(sheet, oldRow, oldCol, tager.TypeFlag);

                        /*重画标记*/
                        tager.X += 1;
                        cellUtility.AddSheetTagItem(sheet, tager);
                    }
                }
            }
        }

        /// <summary>
        /// 设计时在sheetview中增加行后,刷新标记在表格中的位置
        /// </summary>
        /// <param name="CurrentRow">选择的行（相对于1的位置，即从1开始）</param>
        /// <param name="AddCount">增加的行数</param>
        /// <param name="sheet">要刷新的佟单sheet</param>
        public static void RefreshAfterAddRows(int CurrentRow, int AddCount, SheetView sheet)
        {
            ViewType viewType = GetViewType(sheet);
            TagerStruct[] items = cellUtility.GetSheeTagItems(sheet);
            int[] XIndexs = null;
            // Same grouping and highest-row-first walk as RefreshAfterAddRow. Here each affected
            // tag moves by AddCount instead of one.
            Dictionary<int, List<TagerStruct>> dtXTager = GetTagerXIndex(items, out XIndexs);
            if (XIndexs != null)
            {
                for (int i = XIndexs.Length - 1; i >= 0; i--)
                {
                    int key = XIndexs[i];
                    List<TagerStruct> subtagers = dtXTager[key];
                    for (int j = 0; j < subtagers.Count; j++)
                    {
                        TagerStruct tager = subtagers[j];
                        // Example: with CurrentRow 3 and AddCount 2, tags at rows 2, 3 and 6 end
                        // at rows 2, 5 and 8. Walking downward from the highest row keeps a move
                        // from landing on a tag still waiting to move.
                        if (tager.X < CurrentRow)
                        {
                            continue;
                        }

                        int oldRow = tager.X;
                        int oldCol = tager.Y;
                        /*佟单上原有标记*/
                        cellUtility.RemoveSheetTagItem(sheet, oldRow, oldCol, tager.TypeFlag);

                        /*重画标记*/
                        tager.X += AddCount;
                        cellUtility.AddSheetTagItem(sheet, tager);
                    }
                }
            }
        }  

        /// <summary>
        /// 设计时在sheetview中移除列后,刷新标记在表格中的位置
        /// </summary>
        /// <param name="CurrentRow">选择的行（相对于1的位置，即从1开始）</param>
        /// <param name="CurrentCol">选择的列（相对于1的位置，即从1开始）</param>
        /// <param name="sheet">要刷新的佟单sheet</param>
        public static void RefreshAfterRemoveCol(int CurrentRow, int CurrentCol, SheetView sheet)
        {
            ViewType viewType = GetViewType(sheet);
            TagerStruct[] items = cellUtility.GetSheeTagItems(sheet);
            int[] XIndexs = null;
            // The keys from GetTagerYIndex are walked in forward order here, unlike the insert
            // case.
            Dictionary<int, List<TagerStruct>> dtXTager = GetTagerYIndex(items, out XIndexs);
            if (XIndexs != null)
            {
                for (int i = 0; i < XIndexs.Length; i++)
                {
                    int key = XIndexs[i];
                    List<TagerStruct> subtagers = dtXTager[key];
                    for (int j = 0; j < subtagers.Count; j++)
                    {
                        TagerStruct tager = subtagers[j];
                        // Tags left of the removed column stay. A tag in the removed column is
                        // taken off the sheet and not redrawn, and tags to its right shift one
                        // column left.
                        if (tager.Y < CurrentCol)
                        {
                            continue;
                        }

                        int oldRow = tager.X;
                        int oldCol = tager.Y;
                        /*佟单上原有标记*/
                        cellUtility.RemoveSheetTagItem(sheet, oldRow, oldCol, tager.TypeFlag);

                        /*重画标记*/
                        if (oldCol != CurrentCol)
                        {
                            tager.Y -= 1;
                            cellUtility.AddSheetTagItem(sheet, tager);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设计时在sheetview中移除行后,刷新标记在表格中的位置
        /// </summary>
        /// <param name="CurrentRow">选择的行（相对于1的位置，即从1开始）</param>
        /// <param name="CurrentCol">选择的列（相对于1的位置，即从1开始）</param>
        /// <param name="sheet">要刷新的佟单sheet</param>
        public static void RefreshAfterRemoveRow(int CurrentRow, int CurrentCol, SheetView sheet)
        {
            ViewType viewType = GetViewType(sheet);
            TagerStruct[] items = cellUtility.GetSheeTagItems(sheet);
            int[] XIndexs = null;
            // Groups by row, ascending. Unlike insertion, the walk goes from the lowest row up. A
            // tag moves up into a row whose own tag has already been removed or moved.
            Dictionary<int, List<TagerStruct>> dtXTager = GetTagerXIndex(items, out XIndexs);
            if (XIndexs != null)
            {
                for (int i = 0; i < XIndexs.Length; i++)
                {
                    int key = XIndexs[i];
                    List<TagerStruct> subtagers = dtXTager[key];
                    for (int j = 0; j < subtagers.Count; j++)
                    {
                        TagerStruct tager = subtagers[j];
                        // Rows above CurrentRow stay put. The tag on CurrentRow is erased, because
                        // its row is gone.
                        if (tager.X < CurrentRow)
                        {
                            continue;
                        }

                        int oldRow = tager.X;
                        int oldCol = tager.Y;
                        /*佟单上原有标记*/
                        cellUtility.RemoveSheetTagItem(sheet, oldRow, oldCol, tager.TypeFlag);

                        /*重画标记*/
                        if (oldRow != CurrentRow)
                        {
                            tager.X -= 1;
                            cellUtility.AddSheetTagItem(sheet, tager);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 添加引用树
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static string AddREFTreeToCache(string xml)
        {
            // Takes the inner text of the first CONTENT node and deserializes it into a DataSet.
            // Table 0 holds column pairs and table 1 holds the table names in its first row. An
            // empty table 1 makes the Rows[0] access below throw.
            string Content = XmlCoder.GetFistNodeInnerText(xml, "CONTENT");
            DataSet ds = DeSerializeLinkMark(Content);
            //找到替换列。
            string GlbReplaceCol = "";
            // Scans every column pair. The last row whose ISCORECOL reads "true" (any case,
            // surrounding spaces ignored) supplies the FROMCOL used as the tree's description
            // column.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string refstr = ds.Tables[0].Rows[i]["FROMCOL"].ToString();
                string usrefstr=ds.Tables[0].Rows[i]["TOCOL"].ToString();
                string replacestr=ds.Tables[0].Rows[i]["ISCORECOL"].ToString();
                // If no row is marked, GlbReplaceCol stays empty. DESCCOL then ends up as the
                // source table name followed by just a dot.
                if (replacestr.ToLower().Trim()=="true")
                {
                    GlbReplaceCol=refstr;
                }
            }


            string FromTableName  = ds.Tables[1].Rows[0]["FROMTABLENAME"].ToString();
            string ToTableName = ds.Tables[1].Rows[0]["TOTABLENAME"].ToString();

            // The tree name is derived from the source table only. Calling this again for the same
            // table looks up the same name and finds the rows added the first time.
            string TREE_NAME = "BIZ_NRM_TREE_" + FromTableName;
            string TREE_DESC = TREE_NAME;

            //检查树是否已经存在。不存在就加
            //写desc
            string tabledesc = BizCommon.GetTableDesc(FromTableName);
            // The table's registered description is used when one exists. Otherwise the
            // description falls back to the tree name itself.
            if (! string.IsNullOrEmpty(tabledesc))
                TREE_DESC = tabledesc;

            // Works directly on the shared client cache, so rows added here are visible to every
            // later reader of that cache table. The Select filter wraps the name in single quotes
            // without escaping it.
            DataTable dt_tree=Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[17];
            DataRow[] drs = dt_tree.Select("TREENAME = '" + TREE_NAME + "'");
            // A tree row is added only when none with this name exists, so repeated calls leave
            // one tree entry.
            if (drs.Length == 0)
            {
                DataRow dr = dt_tree.NewRow();
                dr["ID"] = System.Guid.NewGuid().ToString();
                dr["TREETYPE"] = "0000";
                dr["TREENAME"] = TREE_NAME;
                dr["DESCRIPTION"] = TREE_DESC;
                dt_tree.Rows.Add(dr);
            }

            DataTable dt_tree_item = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[18];
            DataRow[] drs_item = dt_tree_item.Select("TREENAME = '" + TREE_NAME + "'");
            // The tree item row is checked on its own. A cache that already has the tree row but
            // no item row still gets its item.
            if (drs_item.Length == 0)
            {
                DataRow dr1 = dt_tree_item.NewRow();
                dr1["ID"] = System.Guid.NewGuid().ToString();
                dr1["SIGN"] = "@" + FromTableName;
                dr1["TREENAME"] = TREE_NAME;
                dr1["CODECOL"] = FromTableName + ".SYSTEM_DEFAULT_NORM_CODE";
                dr1["DESCCOL"] = FromTableName + "." + GlbReplaceCol;
                dr1["ODER"] = 0;
                dr1["IMAGEINDEX"] = 0;
                // Rows are ordered by the same code column that serves as the item's code.
                dr1["ORDERCOL"] = dr1["CODECOL"];
                dt_tree_item.Rows.Add(dr1);
            }
            return TREE_NAME;
        }


        #region 数据历史记录——为已经存在的系统提供的便利方法
        /// <summary>
        /// 保存历史记录
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static int SaveHistory(DataRow r,HISACTIONTYPE Action)
        {
            try
            {
                // Returns 0 without saving anything when there is no row or the row's table has no
                // ID column. Otherwise the result is 1 on full success and -1 on any failure.
                if (r == null)
                    return 0;
                if (r.Table.Columns.Contains("ID") == false)
                    return 0;
                // The row is copied into a one-row clone of its table before AcceptChanges. The
                // serialized copy therefore still carries the row's pending state. AcceptChanges
                // runs on the caller's row whether or not the save below succeeds.
                DataTable copytable = r.Table.Clone();
                copytable.ImportRow(r);
                r.AcceptChanges();

                DataSet ds = new DataSet();
                ds.Tables.Add(copytable);
                string xml=DataSetCoder.SerializeDataSetToXml(ds);
                // The 1<>1 condition returns no rows. The query only brings back the SYS_HISTORY
                // columns, so a new row can be built and inserted through UpdateRows100.
                DataSet save =Cyroto.Client.DACClient.GetDataSet("select ID,NOWTIME,NOWUSER,ACTIONTYPE,TBLNAME,ROWID from SYS_HISTORY where 1<>1");
                string key = System.Guid.NewGuid().ToString();
                DataRow saverow = save.Tables[0].NewRow();
                saverow["ID"] = key;
                saverow["NOWTIME"] = System.DateTime.Now;
                saverow["NOWUSER"] =Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
                // The action is stored as its underlying integer value.
                saverow["ACTIONTYPE"] = (int)Action;
                saverow["TBLNAME"] = r.Table.TableName.ToUpper();
                saverow["ROWID"] = r["ID"].ToString();
                save.Tables[0].Rows.Add(saverow);
                // The header row is written first. The serialized XML then goes into the
                // XMLCONTENT text column of the row with this key, passing 1024 * 10 = 10240 as
                // the size argument.
                int result=Cyroto.Client.DACClient.UpdateRows100(save);
                if (result == 1)
                {
                    // If the text save does not report 1, the header row just inserted is deleted
                    // by its key. No history record is then left without its content.
                    int txtresult = Cyroto.Client.BizUIS.Classes.DataUtility.SaveTextData("SYS_HISTORY", "ID", key, "XMLCONTENT", xml, 1024* 10);
                    if (txtresult == 1)
                        return 1;
                    else
                        Cyroto.Client.DACClient.ExcuteCommand("delete from SYS_HISTORY where id = '"+key+"'");
                        return -1;
                }
                else
                    return -1;
            }
            catch
            {
                // Any exception, from serialization, the database calls or the text save, is
                // reported as -1. The caller's row has already been marked unchanged by then if
                // the failure came after AcceptChanges.
                return -1;
            }
        }
        #endregion

        public static ToolTipController PublicToolTipController
        {
            get
            {
                // Exposes the class-level tooltip controller through a read-only property.
                return toolTipController_Tips;
            }
        }
        #region SQL相关

        /// <summary>
        /// 根据条件的列表返回SQL
        /// </summary>
        /// <param name="items"></param>
        /// <param name="LikeString"></param>
        /// <returns></returns>
        public static string GetSQL(System.Collections.Generic.List<NormCardItem> items, bool LikeString)
        {
            // Builds condition clauses from the card items, each ending in " AND ", then trims the
            // final AND. A null list returns an empty string, and an item with an unlisted
            // DispType adds nothing.
            if (items == null)
                return "";
            string SQL = "";
            for (int i = 0; i < items.Count; i++)
            {
                NormCardItem item = items[i];
                if (item == null)
                    continue;
                object value = item.GetValue();
                string compare = "=";
                // An empty value ignores the selected comparison. For text, user, department,
                // role, post, hyperlink and date types it matches either NULL or an empty string.
                // Any other type matches only NULL.
                if (value == null || value == System.DBNull.Value)
                {
                    if (item.DispType == "HYPERLINK" || item.DispType == "PASSUSER" || item.DispType == "POST" || item.DispType == "DEP" || item.DispType == "DATETIME" || item.DispType == "ROLE" || item.DispType == "USER" || item.DispType == "STRING" || item.DispType == "DATE")
                    {
                        SQL = SQL + ("(" + item.BindColumns + " IS NULL  OR " + item.BindColumns + " = '') AND ");
                    }
                    else
                    {
                        SQL = SQL + (item.BindColumns + " IS NULL  AND ");
                    }
                    continue;

                }

                // The comparison starts as "=" and is replaced by the combo box's selected value
                // only when the box is enabled and has a selection.
                if (item.comboBoxCompare.Enabled)
                {
                    if (item.comboBoxCompare.SelectedValue!=null)
                    {
                        compare = item.comboBoxCompare.SelectedValue.ToString();
                    }
                }
                if ((compare.ToUpper().Trim() != "IS NULL") && (compare.ToUpper().Trim() != "IS NOT NULL"))
                {
                    // Boolean items always use " = ", whatever comparison is selected. A value
                    // that is neither a boolean nor a number drops the whole condition.
                    if (item.DispType == "BOOL")
                    {
                        string literal;
                        if (!TryFormatSqlScalar(value, out literal))
                        {
                            continue;
                        }
                        SQL = SQL + (item.BindColumns + " = " + literal + " AND ");
                    }
                    else if (item.DispType == "CURRENCY" || item.DispType == "INT" || item.DispType == "SHORT" || item.DispType == "LONG" || item.DispType == "DECIMAL")
                    {
                        string literal;
                        if (!TryFormatSqlScalar(value, out literal))
                        {
                            continue;
                        }
                        SQL = SQL + (item.BindColumns + compare + literal + " AND ");
                    }
                    else if (item.DispType == "HYPERLINK" || item.DispType == "PASSUSER" || item.DispType == "POST" || item.DispType == "DEP" || item.DispType == "ROLE" || item.DispType == "USER" || item.DispType == "STRING")
                    {
                        // Empty text adds no condition. Non-empty text has single quotes doubled
                        // before it is placed in quotes.
                        if (value.ToString() == "")
                        {
                            continue;
                        }
                        // "<>" keeps exact inequality even when LikeString is set. Any other
                        // comparison becomes a contains-match when LikeString is true: value ab
                        // gives LIKE '%ab%'.
                        if (compare.ToUpper() == "<>")
                        {
                            SQL = SQL + (item.BindColumns + compare + "'" + value.ToString().Replace("'", "''") + "' AND ");
                        }
                        else
                        {
                            if (LikeString)
                            {
                                SQL = SQL + (item.BindColumns + " LIKE '%" + value.ToString().Replace("'", "''") + "%' AND ");
                            }
                            else
                            {
                                SQL = SQL + (item.BindColumns + " " + compare + " '" + value.ToString().Replace("'", "''") + "' AND ");
                            }
                        }
                    }
                    else if (item.DispType == "DATETIME" || item.DispType == "DATE")
                    {
                        // The relative date tokens build a half-open range from the first day up
                        // to the start of the next period. Times late on the last day are
                        // therefore still included.
                        if (compare == "TODAY()")
                        {
                            SQL = SQL + (item.BindColumns + ">='" + TransDate(System.DateTime.Today) + "' AND " + item.BindColumns + "<'" + TransDate(System.DateTime.Today.AddDays(1)) + "' AND ");
                        }
                        else if (compare == "THISWEEK()")
                        {
                            // The week runs Monday through Sunday. The upper bound is the Monday
                            // after, so the filter is start <= column < next Monday.
                            DateTime FirstDay = GetFirstDayOfWeek(System.DateTime.Today);
                            DateTime LastDay = GetLastDayOfWeek(System.DateTime.Today).AddDays(1);
                            SQL = SQL + (item.BindColumns + ">='" + TransDate(FirstDay) + "' AND " + item.BindColumns + "<'" + TransDate(LastDay) + "' AND ");
                        }
                        else if (compare == "THISMONTH()")
                        {
                            DateTime FirstDay = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
                            // Moving one month ahead and then taking day 1 gives the first day of
                            // next month. AddMonths may clamp the day, but day 1 replaces it.
                            DateTime LastDay = System.DateTime.Today.AddMonths(1);
                            LastDay = new DateTime(LastDay.Year, LastDay.Month, 1);
                            SQL = SQL + (item.BindColumns + ">='" + TransDate(FirstDay) + "' AND " + item.BindColumns + "<'" + TransDate(LastDay) + "' AND ");
                        }
                        else if (compare == "THISQUARTER()")
                        {
                            DateTime FirstDay = GetFirstDayOfQuarter(System.DateTime.Today);
                            DateTime LastDay = FirstDay.AddMonths(3);
                            SQL = SQL + (item.BindColumns + ">='" + TransDate(FirstDay) + "' AND " + item.BindColumns + "<'" + TransDate(LastDay) + "' AND ");
                        }
                        else if (compare == "THISYEAR()")
                        {
                            DateTime FirstDay = new DateTime(System.DateTime.Today.Year, 1, 1);
                            DateTime LastDay = FirstDay.AddYears(1);
                            SQL = SQL + (item.BindColumns + ">='" + TransDate(FirstDay) + "' AND " + item.BindColumns + "<'" + TransDate(LastDay) + "' AND ");
                        }
                        else
                        {
                            try
                            {
                                // Any other comparison parses the value as a date and compares
                                // against its date part only, in yyyy-MM-dd form. A value that
                                // does not parse is skipped without adding a condition.
                                DateTime Useful = System.DateTime.Parse(value.ToString());
                                SQL = SQL + (item.BindColumns + compare + "'" + TransDate(Useful) + "' AND ");
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else
                {
                    // IS NULL and IS NOT NULL are appended after the column with no value.
                    SQL = SQL + (item.BindColumns + compare + " AND ");
                }
            }
            // TrimEnd removes any trailing A, N and D characters, not the word as a unit. After
            // Trim the text always ends in "AND", so only that word is cut. Example: "X = 1 AND Y
            // IS NULL  AND " becomes "X = 1 AND Y IS NULL  ". A trailing space is left.
            SQL = (SQL.Trim()).TrimEnd("AND".ToCharArray());
            return SQL;
        }
        /// <summary>
        /// 返回dataset
        /// </summary>
        /// <param name="MarkString"></param>
        /// <returns></returns>
        public static DataSet GetSQLDataSet(string MarkString)
        {
            // Starts from the empty condition structure from GetConditionStruct, then fills it
            // from the mark string through DeSerialize.
            DataSet ds = GetConditionStruct();
            ds = DeSerialize(ds, MarkString);
            return ds;
        }
        /// <summary>
        /// 根据条件设置层、表、标记返回SQL语句字符串
        /// </summary>
        /// <param name="MarkString">条件设置返回的标记串。</param>
        /// <param name="LikeString">是否使用like语法</param>
        /// <returns></returns>
        public static string GetSQL(string MarkString , bool LikeString)
        {
            // Feeds the parsed condition DataSet to the DataSet overload, so both produce the same
            // clause format.
            DataSet ds = GetSQLDataSet(MarkString);
            string SQL = GetSQL(ds,LikeString);
            return SQL;
        }

        /// <summary>
        ///  根据DataSet返回SQL
        /// </summary>
        /// <param name="d"></param>
        /// <param name="LikeString"></param>
        /// <returns></returns>
        public static string GetSQL(DataSet d, bool LikeString)
        {
            // Reads conditions from table 1 of the DataSet. Each row's COLEXP is written into the
            // SQL as given, so it must already be a table.column expression.
            if (d == null)
                return "";
            string SQL = "";
            for (int i = 0; i < d.Tables[1].Rows.Count; i++)
            {
                DataRow iRow = d.Tables[1].Rows[i];
                string Col = iRow["COLEXP"].ToString();
                string compare = iRow["COMPARE"].ToString();
                object value = iRow["VALUE"];
                // Rows with an empty expression, or one without a dot, are skipped. They cannot be
                // split into table and column for the display-type lookup.
                if (string.IsNullOrEmpty(Col) || (Col.IndexOf(".") == -1))
                    continue;
                // The first two parts become the table and column names used to look up the
                // display type. That type picks the clause format exactly as DispType does in the
                // list overload.
                string[] cols = Spliter.SplitString(Col, ".");
                string tn =cols[0];
                string cn = cols[1];
                string dt = BizCommon.GetColDispType(tn, cn);
                if (value == null || value == System.DBNull.Value)
                {
                    if (dt == "HYPERLINK" || dt == "PASSUSER" || dt == "POST" || dt == "DEP" || dt == "DATETIME" || dt == "ROLE" || dt == "USER" || dt == "STRING" || dt == "DATE")
                    {
                        SQL = SQL + ("(" + Col + " IS NULL  OR " + Col + " = '') AND ");    
                    }
                    else
                    {
                        SQL = SQL + (Col + " IS NULL  AND ");
                    }
                    continue;
                }
                
                // A missing comparison defaults to " = " with spaces. Checks against "<>" or the
                // date tokens are unaffected by this default.
                if (string.IsNullOrEmpty(compare))
                {
                    compare = " = ";
                }
                if ((compare.ToUpper().Trim() != "IS NULL") && (compare.ToUpper().Trim() != "IS NOT NULL"))
                {
                    if (dt == "BOOL")
                    {
                        string literal;
                        if (!TryFormatSqlScalar(value, out literal))
                        {
                            continue;
                        }
                        // Booleans always use equality. An unparsable value drops the condition
                        // rather than producing invalid SQL.
                        SQL = SQL + (Col + " = " + literal + " AND ");
                    }
                    else if (dt == "CURRENCY" || dt == "INT" || dt == "SHORT" || dt == "LONG" || dt == "DECIMAL")
                    {
                        string literal;
                        if (!TryFormatSqlScalar(value, out literal))
                        {
                            continue;
                        }
                        SQL = SQL + (Col + compare + literal + " AND ");
                    }
                    else if (dt == "HYPERLINK" || dt == "PASSUSER" || dt == "POST" || dt == "DEP" || dt == "ROLE" || dt == "USER" || dt == "STRING")
                    {
                        if (value.ToString() == "")
                        {
                            continue;
                        }
                        // Same text rules as the list overload: "<>" stays exact, LIKE wraps the
                        // value in % when LikeString is set, and single quotes are doubled.
                        if (compare.ToUpper() == "<>")
                        {
                            SQL = SQL + (Col + compare + "'" + value.ToString().Replace("'", "''") + "' AND ");
                        }
                        else
                        {
                            if (LikeString)
                            {
                                SQL = SQL + (Col + " LIKE '%" + value.ToString().Replace("'", "''") + "%' AND ");
                            }
                            else
                            {
                                SQL = SQL + (Col + " " + compare + " '" + value.ToString().Replace("'", "''") + "' AND ");
                            }
                        }
                    }
                    else if (dt == "DATETIME" || dt == "DATE")
                    {
                        // The date token must match exactly, with no surrounding spaces, because
                        // compare is not trimmed here.
                        if (compare == "TODAY()")
                        {
                            SQL = SQL + (Col + ">='" + TransDate(System.DateTime.Today) + "' AND " + Col + "<'" + TransDate(System.DateTime.Today.AddDays(1)) + "' AND ");
                        }
                        else if (compare == "THISWEEK()")
                        {
                            DateTime FirstDay = GetFirstDayOfWeek(System.DateTime.Today);
                            DateTime LastDay = GetLastDayOfWeek(System.DateTime.Today).AddDays(1);
                            SQL = SQL + (Col + ">='" + TransDate(FirstDay) + "' AND " + Col + "<'" + TransDate(LastDay) + "' AND ");
                        }
                        else if (compare == "THISMONTH()")
                        {
                            DateTime FirstDay = new DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
                            DateTime LastDay = System.DateTime.Today.AddMonths(1);
                            LastDay = new DateTime(LastDay.Year, LastDay.Month, 1);
                            SQL = SQL + (Col + ">='" + TransDate(FirstDay) + "' AND " + Col + "<'" + TransDate(LastDay) + "' AND ");
                        }
                        else if (compare == "THISQUARTER()")
                        {
                            DateTime FirstDay = GetFirstDayOfQuarter(System.DateTime.Today);
                            DateTime LastDay = FirstDay.AddMonths(3);
                            SQL = SQL + (Col + ">='" + TransDate(FirstDay) + "' AND " + Col + "<'" + TransDate(LastDay) + "' AND ");
                        }
                        else if (compare == "THISYEAR()")
                        {
                            DateTime FirstDay = new DateTime(System.DateTime.Today.Year, 1, 1);
                            DateTime LastDay = FirstDay.AddYears(1);
                            SQL = SQL + (Col + ">='" + TransDate(FirstDay) + "' AND " + Col + "<'" + TransDate(LastDay) + "' AND ");
                        }
                        else
                        {
                            try
                            {
                                // A value that fails to parse as a date drops the condition.
                                DateTime Useful = System.DateTime.Parse(value.ToString());
                                SQL = SQL + (Col + compare + "'" + TransDate(Useful) + "' AND ");
                            }
                            catch
                            {
                            }
                        }
                    }
                    
                }
                else
                {
                    SQL = SQL + (Col + compare + " AND ");
                }

            }
            // Same trailing-AND trim as the list overload. A DataSet with no usable rows yields an
            // empty string.
            SQL = (SQL.Trim()).TrimEnd("AND".ToCharArray());
            return SQL;
        }

        private static bool TryFormatSqlScalar(object value, out string literal)
        {
            // Produces a SQL-ready literal for boolean and numeric conditions, returning false
            // when neither form applies. A real bool gives "True" or "False". Callers pass only
            // non-null values, since null would fail at ToString.
            if (value is bool)
            {
                literal = value.ToString();
                return true;
            }
            string text = value.ToString().Trim();
            bool flag;
            // Text such as " true " is trimmed and recognized as a boolean before any number parse
            // is tried.
            if (bool.TryParse(text, out flag))
            {
                literal = flag.ToString();
                return true;
            }
            decimal number;
            // Parses numbers in the user's culture, allowing a sign, decimal point and exponent
            // but not thousands separators. The result is written with the invariant culture so
            // the SQL always uses a dot decimal separator.
            if (decimal.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out number))
            {
                literal = number.ToString(System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            literal = null;
            return false;
        }

        /// <summary>
        /// 把日期转换位数据库识别的时间格式
        /// </summary>
        /// <param name="Date"></param>
        /// <returns></returns>
        public static string TransDate(System.DateTime Date)
        {
            // Formats the date as yyyy-MM-dd and drops the time. Month and day are padded to two
            // digits, so month 3, day 7 gives "-03-07". The year is written unpadded.
            int Year = Date.Year;
            int Month = Date.Month;
            int Day = Date.Day;

            string Year2 = Year.ToString();
            string Month2 = Month.ToString();
            if (Month2.Length < 2)
            {
                Month2 = "0" + Month2;
            }
            string Day2 = Day.ToString();
            if (Day2.Length < 2)
            {
                Day2 = "0" + Day2;
            }

            string Result;
            Result = Year2 + "-" + Month2 + "-" + Day2;
            return Result;
        }

        public static DateTime GetFirstDayOfWeek(DateTime Date)
        {
            // DayOfWeek counts Sunday as 0, so it is remapped to 7 to make Monday the first day.
            // Wednesday (3) steps back 2 days to Monday, and Sunday (7) steps back 6.
            int Num=(int)Date.DayOfWeek;
            if (Num==0)
            {
                Num=7;
            }
            int Day2Add=Num-1;
            DateTime Result=Date.AddDays(-Day2Add);
            return Result;
        }

        public static DateTime GetLastDayOfWeek(DateTime Date)
        {
            // With the same Monday-based numbering, the result is the Sunday ending the week.
            // Wednesday (3) moves forward 4 days, and Sunday moves 0. The time of day is kept.
            int Num=(int)Date.DayOfWeek;
            if (Num==0)
            {
                Num=7;
            }
            int Day2Add=7-Num;
            DateTime Result=Date.AddDays(Day2Add);
            return Result;
        }

        public static DateTime GetFirstDayOfMonth(DateTime Date)
        {
            DateTime date = new DateTime(Date.Year, Date.Month, 1);
            return date;
        }

        public static DateTime GetLastDayOfMonth(DateTime Date)
        {
            // The first of next month minus one day gives the month's last day, whatever its
            // length, including February in leap years.
            DateTime Result=GetFirstDayOfMonth(Date);
            DateTime Result2=Result.AddMonths(1);
            DateTime Result3=Result2.AddDays(-1);
            return Result3;
        }

        public static DateTime GetFirstDayOfQuarter(DateTime Date)
        {
            DateTime Result;

            // The day checks hold for every valid date, so the month alone picks the quarter.
            // Month 5 gives April 1, and months 10 to 12 fall through to October 1.
            if ((Date.Month>=1 && Date.Day>=1 && Date.Month<=3 && Date.Day<=31))
            {
                Result=new DateTime(Date.Year,1,1);
            }
            else if ((Date.Month>=4 && Date.Day>=1 && Date.Month<=6 && Date.Day<=31))
            {
                Result=new DateTime(Date.Year,4,1);
            }
            else if ((Date.Month>=7 && Date.Day>=1 && Date.Month<=9 && Date.Day<=31))
            {
                Result=new DateTime(Date.Year,7,1);
            }

            else
            {
                Result=new DateTime(Date.Year,10,1);
            }
            
            return Result;
        }

        public static DateTime GetLastDayOfQuarter(DateTime Date)
        {
            // The quarter's first day plus three months, minus one day. A date in May gives June
            // 30.
            DateTime Result=GetFirstDayOfQuarter(Date);
            DateTime Result2=Result.AddMonths(3);
            DateTime Result3=Result2.AddDays(-1);
            return Result3;
        }

        public static DateTime GetFirstDayOfYear(DateTime Date)
        {
            // Returns January 1 of the given year, with the time reset to midnight.
            int Year=Date.Year;
            int Month=1;
            int Day=1;
            DateTime Result=new DateTime(Year,Month,Day);
            return Result;
        }

        public static DateTime GetLastDayOfYear(DateTime Date)
        {
            // One year after January 1, minus one day, is always December 31 of the same year.
            DateTime Result=GetFirstDayOfYear(Date);
            DateTime Result2=Result.AddYears(1);
            DateTime Result3=Result2.AddDays(-1);
            return Result3;
        }
        #endregion
    }
}
