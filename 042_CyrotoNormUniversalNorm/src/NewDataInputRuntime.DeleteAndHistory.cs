/*
 * Deletes the current record together with all its dependent child rows, keeps history snapshots,
 * shows the entered values, moves a record under another parent row, and sets up the dynamic
 * filter tree, all for the active FarPoint sheet. Most actions find the current record the same
 * way: in CELL mode from the sheet's InputFlag tool DataID, in GRID mode from the third-from-last
 * column of the active row. Deletion works on a cloned copy of the table's node in
 * AutoItems.AllRelationTree and deletes dependent rows before the record's own row, with add-in
 * calls before and after. GoTo chains several of these steps: parent selection dialog, SaveHistory
 * snapshot, foreign-key rewrite in the cached SheetData, save, then rebind. Sheet refreshes after
 * data changes are wrapped in LockSave/UnLockSave so both the normal and the exception path
 * unlock.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.Data;
using Cyroto.Bases;
using Cyroto.Client;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUI;
using System.Text;
using Cyroto.Bases.ClassBases;
using Cyroto.Common.BizCommon;
using Cyroto.Interfaces;
namespace Cyroto.Norm.UniversalNorm
{
    public partial class NewDataInputRuntime : NewDataInputDesigner
    {
        #region Property
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
            // O'Hara becomes O''Hara; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="ShowMess"></param>
        /// <returns></returns>
        public virtual int DeleteData(SheetView sheet, bool ShowMess)
        {
            // Returns -1 when no record is selected, when the table has no node in the relation
            // tree, when the final delete fails or when anything throws; returns 0 when the user
            // does not answer Yes or an add-in sets Handled; returns 1 otherwise.
            try
            {
                // The sheet's InputFlag supplies the table name, the input mode and, in CELL mode,
                // the current record ID.
                InputFlag tag = SheetInputFlag[sheet];
                string dataID = tag.Tool.DataID;
                if (tag.InputType == ViewType.GRID)
                {
                    // In GRID mode the active row's third-from-last column is read as the record
                    // ID instead of the tool's DataID.
                    dataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                }
                if (string.IsNullOrEmpty(dataID))
                {
                    if (ShowMess)
                    {
                        MessageBoxs.ShowWarningMessage("请选中您要删除的数据");
                    }
                    return -1;
                }
                DialogResult dr;
                if (ShowMess)
                {
                    // Both No and Cancel end the method with 0 before anything is deleted.
                    dr = MessageBoxs.ShowYesNoCancelAskMessage("确定要删除表单【" + sheet.SheetName + "】中您选中的数据吗？一旦删除不能恢复并且它的子表数据也将删除。");
                    if (dr != DialogResult.Yes)
                    {
                        return 0;
                    }
                }
                 #region 数据删除预调用插件
                          // The before-hook receives the whole form context; if it sets Handled
                          // the delete is abandoned with 0, and any exception while building or
                          // invoking it is ignored so deletion continues.
                          AddInArgs AddIn;
                          try
                          {
                              AddIn = new AddInArgs();
                              AddIn.ActiveCell = ActiveCell;
                              AddIn.sheet = sheet;
                              AddIn.SheetViewTableRelations = SheetViewTableRelations;

                              AddIn.TableSheetViewRelations = TableSheetViewRelations;
                              AddIn.TableRelationTree = TableRelationTree;
                              AddIn.AllTableRelationTree = AutoItems.AllRelationTree;
                              AddIn.SheetInputFlag = SheetInputFlag;
                              AddIn.MainCell = MainCell;
                              AddIn.SubCell = SubCell;
                              AddIn.DataEditStatus = DataEditStatus;
                              AddIn.Sender = this;
                              AddIn.GUID = GUID;
                              AddIn.BizID = BizID;
                              AddIn.ViewID = ViewID;

                              AddIn.DataID = tag.Tool.DataID;
                              AddIn.flag = tag;
                              OnInvokeDLLAddIn(AddIn, "@SYSEVENT", "@DELDATA", "@BEFORE");
                              if (AddIn.Handled)
                              {
                                  return 0;
                              }
                          }
                          catch { ;}
                          #endregion
                string tblName = tag.TableName;
                TreeView tree = new TreeView();
                tree = AutoItems.AllRelationTree;
                // A table without a node in the full relation tree returns -1 before any row is
                // touched.
                TreeNode node = NormUtility.GetNode(tree, tblName);
                if (node == null)
                {
                    return -1;
                }
                // Works on a clone so that removing processed nodes in the loop below leaves the
                // shared AutoItems.AllRelationTree intact.
                TreeNode currentNode = node.Clone() as TreeNode;
                TreeView RunTree = new TreeView();
                RunTree.Nodes.Add(currentNode);
                // Every child query and the final delete are limited to this one record, e.g.
                // table ORDERS with ID abc gives (ORDERS.ID = 'abc').
                string where_clause = "(" + tblName + ".ID = '" + EscapeSqlValue(dataID) + "')"; //删除的条件
                string sql = "";
                // Each pass processes the nodes returned by NormUtility.GetEndNodes and removes
                // each of them, so the clone shrinks until no descendants are left; all dependent
                // tables are therefore handled before the record's own row is deleted at the end.
                while (currentNode.GetNodeCount(true) > 0)
                {
                    List<TreeNode> EndNodes = NormUtility.GetEndNodes(currentNode);
                    for (int i = 0; i < EndNodes.Count; i++)
                    {
                        TreeNode node1 = EndNodes[i];
                        string Where = NormUtility.GetAllParentWhere(node1);//where
                        string From = NormUtility.GetAllParentFrom(node1);//from
                        // A node for which no join text can be built is dropped without querying,
                        // so its table's rows are not deleted here.
                        if (string.IsNullOrEmpty(From) || string.IsNullOrEmpty(Where))
                        {
                            node1.Remove();
                            continue;
                        }
                        // Joins from the deleted record down to node1's table, e.g. select C.ID
                        // from A, B, C where (A.ID = 'abc') AND <joins>, so only rows that belong
                        // to this record are picked.
                        sql = "select " + node1.Name + ".ID from " + From + " where " + where_clause + " AND " + Where;
                        DataSet ds = DACClient.GetDataSet(sql);
                        ds.Tables[0].TableName = node1.Name;
                        for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                        {
                            // Delete on freshly loaded (unchanged) rows only marks them Deleted
                            // and keeps them in Rows, so index j stays valid and DACClient.Update
                            // receives them as deletions.
                            ds.Tables[0].Rows[j].Delete();
                        }
                        DACClient.Update(ds);
                        node1.Remove();
                    }
                }
                // Only after all dependent rows are gone is the record's own row deleted, with the
                // same where clause.
                string delsql = "delete from " + tblName + " where " + where_clause;
                int result = DACClient.ExcuteCommand(delsql);
                // ExcuteCommand returning -1 counts as failure; the after-hook, sheet refresh and
                // success message are then skipped.
                if (result != -1)
                {
                    #region 数据删除后调用插件
                               
                               // The after-hook receives the same context as the before-hook;
                               // Handled ends the method with 0 and skips the sheet refresh and
                               // success message, and its exceptions are ignored.
                               try
                               {
                                  AddIn = new AddInArgs();
                                  AddIn.ActiveCell = ActiveCell;
                                  AddIn.sheet = sheet;
                                  AddIn.SheetViewTableRelations = SheetViewTableRelations;

                                  AddIn.TableSheetViewRelations = TableSheetViewRelations;
                                  AddIn.TableRelationTree = TableRelationTree;
                                  AddIn.AllTableRelationTree = AutoItems.AllRelationTree;
                                  AddIn.SheetInputFlag = SheetInputFlag;
                                  AddIn.MainCell = MainCell;
                                  AddIn.SubCell = SubCell;
                                  AddIn.DataEditStatus = DataEditStatus;
                                  AddIn.Sender = this;
                                  AddIn.GUID = GUID;
                                  AddIn.BizID = BizID;
                                  AddIn.ViewID = ViewID;
                                  AddIn.DataID = tag.Tool.DataID;
                                  AddIn.flag =tag;
                                  OnInvokeDLLAddIn(AddIn, "@SYSEVENT", "@DELDATA", "@AFTER");
                                  if (AddIn.Handled)
                                  {
                                      return 0;
                                  }
                              }
                              catch { ;}
                               #endregion
                    try
                    {
                        // The catch below also calls UnLockSave so an exception during the refresh
                        // still unlocks.
                        LockSave();
                        if (tag.InputType == ViewType.CELL)
                        {
                            // Pages after the first rebind the previous page and relabel the
                            // pager; e.g. leaving zero-based page 3 of 5 binds page 2 and shows
                            // "3/4".
                            if (tag.Tool.CurrentPageIndex > 0)
                            {
                                int oldindex = tag.Tool.CurrentPageIndex;
                                BindData(sheet, tag.Tool.IDData, tag.Tool.CurrentPageIndex - 1);
                                int count = tag.Tool.PageCount - 1;
                                tag.Tool.CurrentPage = oldindex.ToString() + "/" + count.ToString();
                            }
                            else
                            {
                                // On the first page the cell view is cleared and the data is
                                // refreshed from whichever tree tab is selected; tview stays null
                                // if neither tab is selected.
                                ClearCellView(sheet, tag.Columns);
                                TreeView tview = null;
                                if (TabControl_Trees.SelectedTab == tabPage_NaveTreePage)
                                {
                                    tview = NavigateTree;
                                }
                                else if (TabControl_Trees.SelectedTab == tabPage_ActiveTreePage)
                                {
                                    tview = DynamicTree;
                                }
                                //刷新到没有数据位置
                                RefreshData(tview, sheet, false, true, "", true);
                            }
                        }
                        else
                        {
                            // In GRID mode the deleted ID is removed from both cached DataSets and
                            // AcceptChanges is called at once, so the rows disappear locally and
                            // are not sent to the database again as pending deletions.
                            if (tag.Tool.IDData != null)
                            {
                                DataRow[] rows = tag.Tool.IDData.Tables[0].Select("ID = '" + dataID + "'");
                                for (int i = 0; i < rows.Length; i++)
                                {
                                    rows[i].Delete();
                                }
                                tag.Tool.IDData.AcceptChanges();
                            }
                            if (tag.Tool.SheetData != null)
                            {
                                DataRow[] rows = tag.Tool.SheetData.Tables[0].Select("ID = '" + dataID + "'");
                                for (int i = 0; i < rows.Length; i++)
                                {
                                    rows[i].Delete();
                                }
                                tag.Tool.SheetData.AcceptChanges();
                            }
                            // The active row is removed as the row of the deleted record, which is
                            // where dataID was read from.
                            sheet.Rows.Remove(sheet.ActiveRowIndex, 1);
                        }
                        UnLockSave();
                    }
                    catch
                    {
                        UnLockSave();
                    }
                    if (ShowMess)
                    {
                        string mess = "删除成功！";
                        if (tag.InputType == ViewType.GRID)
                        {
                            // For hierarchical grids the success message adds a hint that
                            // refreshing restores collapsing and expanding of level nodes.
                            bool level = NormUtility.CanLevel(sheet);
                            if (level)
                            {
                                mess += "\r\n温馨提示：如果GRID上的分级节点无法收缩与展开，刷新数据即可。";
                            }
                        }
                        MessageBoxs.ShowInfoMessage(mess);
                    }
                }
                return result == -1 ? -1 : 1;
            }
            catch
            {
                // Any exception in the method ends here with -1 and, if messages are on, a generic
                // warning.
                if (ShowMess)
                {
                    MessageBoxs.ShowWarningMessage("出错啦！");
                }
                return -1;
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="ShowMess"></param>
        /// <param name="TableName"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public virtual int DeleteData(bool ShowMess, string TableName, string ID)
        {
            // Runs the same cascading delete for any table and ID without dialogs, add-ins or
            // sheet refresh, so callers refresh their own views; an empty ID returns 0, a missing
            // tree node or an exception returns -1, otherwise ExcuteCommand's result is returned.
            try
            {
                string dataID = ID;
                if (string.IsNullOrEmpty(dataID))
                {
                    return 0;
                }
                string tblName = TableName;
                TreeView tree = AutoItems.AllRelationTree;
                TreeNode node = NormUtility.GetNode(tree, tblName);
                if (node == null)
                {
                    return -1;
                }
                // Cloned like in the sheet version so the removals in the loop never change
                // AutoItems.AllRelationTree.
                TreeNode currentNode = node.Clone() as TreeNode;
                TreeView RunTree = new TreeView();
                RunTree.Nodes.Add(currentNode);
                string where_clause = "(" + tblName + ".ID = '" + EscapeSqlValue(dataID) + "')"; //删除的条件
                string sql = "";
                // Same order as the sheet version: dependent rows found via the joins are deleted
                // before the record row at the end.
                while (currentNode.GetNodeCount(true) > 0)
                {
                    List<TreeNode> EndNodes = NormUtility.GetEndNodes(currentNode);
                    for (int i = 0; i < EndNodes.Count; i++)
                    {
                        TreeNode node1 = EndNodes[i];
                        string Where = NormUtility.GetAllParentWhere(node1);//where
                        string From = NormUtility.GetAllParentFrom(node1);//from
                        if (string.IsNullOrEmpty(From) || string.IsNullOrEmpty(Where))
                        {
                            node1.Remove();
                            continue;
                        }
                        sql = "select " + node1.Name + ".ID from " + From + " where " + where_clause + " AND " + Where;
                        DataSet ds = DACClient.GetDataSet(sql);
                        ds.Tables[0].TableName = node1.Name;
                        for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                        {
                            // Freshly loaded rows stay in Rows after Delete, marked Deleted, so
                            // the index loop visits every row.
                            ds.Tables[0].Rows[j].Delete();
                        }
                        DACClient.Update(ds);
                        node1.Remove();
                    }
                }
                string delsql = "delete from " + tblName + " where " + where_clause;
                int result = DACClient.ExcuteCommand(delsql);
                if (result != -1)
                {
                    if (ShowMess)
                    {
                        MessageBoxs.ShowInfoMessage("删除成功！");
                    }
                }
                // Unlike the sheet version this returns the delete command's own result rather
                // than 1; in both, -1 can also mean the final delete failed.
                return result;
            }
            catch
            {
                if (ShowMess)
                {
                    MessageBoxs.ShowWarningMessage("出错啦！");
                }
                return -1;
            }

        }
        #endregion
        #region 表单补充
        /// <summary>
        /// 添加关联树
        /// </summary>
        /// <param name="sheet">Sheet对象</param>
        protected override void AddNormREFTree(SheetView sheet)
        {
            // The active cell picks which entry of flag.REFS is turned into the tree XML; GRID
            // mode passes row -1 instead of the active row.
            InputFlag flag = SheetInputFlag[sheet];
            TagerStruct[] REFS = flag.REFS;
            int row = sheet.ActiveRowIndex;
            int col = sheet.ActiveColumnIndex;
            if (flag.InputType == ViewType.GRID)
            {
                row = -1;
            }
            string xml = NormUtility.GetRefXml(REFS, row, col, flag.InputType);
            // No XML means no reference setting for this cell, and the dynamic tree is left
            // unchanged.
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }
            #region 保存树形结构
            // The XML is stored as UTF-8 bytes in SYS_NORM_DYNAMICTREE under ViewID; a failed save
            // is ignored and the tree is still set up.
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                int returns = DataUtility.SaveBinaryData("SYS_NORM_DYNAMICTREE", "ID", ViewID, "TREESTRUCT", bytes, 10240);
            }
            catch
            {

            }
            #endregion
            // DOCUMENTTYPE picks the setup: REF_SHEET builds a tree over the referenced table,
            // REF_DICTIONARY points the tree at a dictionary class, and any other type only sets
            // Tag and the tooltip.
            string TreeType = XmlCoder.GetFistNodeInnerText(xml, "DOCUMENTTYPE");
            if (TreeType == "REF_SHEET")
            {
                string Contents = XmlCoder.GetFistNodeInnerText(xml, "CONTENT");
                // Table 0 of the result holds the column links (FROMCOL, TOCOL, ISCORECOL) and
                // table 1 holds the table pair.
                DataSet ds = NormUtility.DeSerializeLinkMark(Contents);
                string RefColName = "";
                //找到能反映记录名称的那个字段，例如REF_TBL2 将所有相关的字段都装载在一个树结构中，
                //但是，显示的字段只能有一个。 目前按照外键来确定的字段，也可以设定一个关系为描述
                //字段
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string fromCol = ds.Tables[0].Rows[i]["FROMCOL"].ToString();
                    string toCol = ds.Tables[0].Rows[i]["TOCOL"].ToString();
                    string isnmobj = ds.Tables[0].Rows[i]["ISCORECOL"].ToString();
                    //是否是主键字段
                    if (isnmobj.ToLower().Trim() == "true")
                    {
                        RefColName = fromCol;
                    }
                }
                // Only the first row of table 1 is read; a table 1 without rows throws here.
                string fromTblName = ds.Tables[1].Rows[0]["FROMTABLENAME"].ToString();
                string toTblName = ds.Tables[1].Rows[0]["TOTABLENAME"].ToString();
                // For fromTblName CUSTOMER the tree is BIZ_NRM_TREE_CUSTOMER, described by the
                // table description or, if that is empty, by the tree name itself.
                string TreeName = "BIZ_NRM_TREE_" + fromTblName;
                string TreeDesc = TreeName;

                string des = BizCommon.GetTableDesc(fromTblName);
                if (!string.IsNullOrEmpty(des))
                {
                    TreeDesc = des;
                }
                // The tree definition row is added to the cached table only when no row with this
                // tree name exists, so calling this again does not add duplicates.
                DataTable TblTrees = Cache.TableDictionary.Tables[17];
                DataRow[] selTrees = TblTrees.Select("TREENAME = '" + TreeName + "'");
                if (selTrees.Length == 0)
                {
                    DataRow newTreeRow = TblTrees.NewRow();
                    newTreeRow["ID"] = Guid.NewGuid().ToString();
                    newTreeRow["TREETYPE"] = "0000";
                    newTreeRow["TREENAME"] = TreeName;
                    newTreeRow["DESCRIPTION"] = TreeDesc;
                    TblTrees.Rows.Add(newTreeRow);
                }
                // The group definition is added with the same guard; for CUSTOMER its SIGN is
                // @CUSTOMER, its code and order column CUSTOMER.SYSTEM_DEFAULT_NORM_CODE and its
                // description column the core column found above.
                DataTable TblGroupDef = Cache.TableDictionary.Tables[18];
                DataRow[] selTbl = TblGroupDef.Select("TREENAME = '" + TreeName + "'");
                if (selTbl.Length == 0)
                {
                    DataRow newGrp = TblGroupDef.NewRow();
                    newGrp["ID"] = System.Guid.NewGuid().ToString();
                    newGrp["SIGN"] = "@" + fromTblName;
                    newGrp["TREENAME"] = TreeName;
                    newGrp["CODECOL"] = fromTblName + ".SYSTEM_DEFAULT_NORM_CODE";
                    newGrp["DESCCOL"] = fromTblName + "." + RefColName;
                    newGrp["ODER"] = 0;
                    newGrp["IMAGEINDEX"] = 0;
                    newGrp["ORDERCOL"] = newGrp["CODECOL"];
                    TblGroupDef.Rows.Add(newGrp);
                }
                if (!string.IsNullOrEmpty(TreeName))
                {
                    // A one-sheet set that names only the tree is handed to DynamicTree.
                    SheetSet set = new SheetSet();
                    set.Sheets = new SheetSetTager[1];
                    set.Sheets[0].TreeName = TreeName;
                    DynamicTree.关联表单 = set;
                }
            }
            if (TreeType == "REF_DICTIONARY")
            {
                // The CODE text names the dictionary class; if it is empty the tree keeps its
                // previous configuration.
                string Contents = XmlCoder.GetFistNodeInnerText(xml, "CODE");
                if (!string.IsNullOrEmpty(Contents))
                {
                    SheetSet set = new SheetSet();
                    set.Sheets = new SheetSetTager[1];
                    set.Sheets[0].DicTree = true;
                    set.Sheets[0].DICCLASS = Contents;
                    DynamicTree.关联表单 = set;
                }
            }
            // The sheet stored in Tag is what the tree filters; the tooltip tells the user to use
            // the context menu item for opening data.
            DynamicTree.Tag = sheet;
            NormUtility.PublicToolTipController.SetToolTip(DynamicTree, "该动态树筛选对象是：" + sheet.SheetName + "，点击右键菜单【打开数据】可以筛选数据");
        }

        #endregion
        #region 历史记录
        /// <summary>
        /// 保存历史记录
        /// </summary>
        /// <param name="ShowMess">正在是否显示消息</param>
        /// <param name="Action">操作类型标志</param>
        /// <returns></returns>
        private int SaveHistory(bool ShowMess, HISACTIONTYPE Action)
        {
            // Finds the current record of the active sheet and delegates the snapshot to the
            // four-argument overload; returns 1 on success and -1 otherwise, including when the
            // record no longer exists (the overload's 0).
            try
            {
                ToolTipUtility.ShowTip("正在保存历史记录，请稍后...");
                // Without an active cell the tip is closed and -1 returned with no message.
                if (ActiveCell == null)
                {
                    ToolTipUtility.CloseTip();
                    return -1;
                }
                SheetView sheet = ActiveCell.ActiveSheet;
                InputFlag tag = SheetInputFlag[sheet];//所属的表标志类
                ViewType _InputType = tag.InputType;//表单的录入方式
                string DataID = "";//当前输入的数据
                if (_InputType == ViewType.CELL)
                {
                    DataID = tag.Tool.DataID;
                }
                else
                {
                    //判断表单的后三列
                    if (sheet.Rows.Count > 0 && sheet.ColumnCount > 3)
                    {
                        DataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                    }
                }
                if (string.IsNullOrEmpty(DataID))
                {
                    ToolTipUtility.CloseTip();
                    MessageBoxs.ShowWarningMessage("数据尚未打开，无法保存为历史记录");
                    return -1;
                }
                // The overload is called with messages off so the success message appears only
                // once, from here.
                int result = SaveHistory(false, Action, tag.TableName, DataID);
                if (result == 1)
                {
                    ToolTipUtility.CloseTip();
                    if (ShowMess)
                    {
                        MessageBoxs.ShowInfoMessage("保存历史记录成功！");
                    }
                    return 1;
                }
                else
                {
                    ToolTipUtility.CloseTip();
                }
            }
            catch
            {
                ToolTipUtility.CloseTip();
                if (ShowMess)
                {
                    MessageBoxs.ShowWarningMessage("出错啦！");
                }
            }
            return -1;
        }
        /// <summary>
        /// 保存历史记录
        /// </summary>
        /// <param name="ShowMess">正在是否显示消息</param>
        /// <param name="Action">操作类型标志</param>
        /// <param name="TableName">表名</param>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        private int SaveHistory(bool ShowMess, HISACTIONTYPE Action, string TableName, string ID)
        {
            // Reloads the record from the database, fills in large binary and text columns that
            // came back empty, and passes the row to NormUtility.SaveHistory; returns 0 when no
            // row has this ID, 1 on success and -1 on failure or exception.
            try
            {
                ToolTipUtility.ShowTip("正在保存历史记录，请稍后...");
                // The table name is trimmed and upper-cased before it is used in the query and for
                // the column display-type lookups.
                TableName = TableName.Trim().ToUpper();
                string DataID = ID;
                string tblName = TableName;
                string SQLCommand = "select * from " + TableName + " where ID = '" + EscapeSqlValue(ID) + "'";
                DataSet ds = DACClient.GetDataSet(SQLCommand);//当前数据集
                if (ds.Tables[0].Rows.Count == 0)
                {
                    ToolTipUtility.CloseTip();
                    return 0;
                }
                DataRow srcRow = ds.Tables[0].Rows[0];//对应的数据行
                #region 处理二进制与大文本
                // Columns whose display type is IMAGEUSER, BIGBINARY or PICTURE, or BIGTEXT, are
                // checked; a null, DBNull or zero-length value is reloaded separately so the
                // snapshot holds the stored content.
                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                {
                    string ColumnName = ds.Tables[0].Columns[i].ColumnName.ToUpper();
                    string ColumnType = BizCommon.GetColDispType(TableName, ColumnName);
                    if (ColumnType == "IMAGEUSER" || ColumnType == "BIGBINARY" || ColumnType == "PICTURE")
                    {
                        bool isnull = false;
                        if (srcRow[ColumnName] == null || srcRow[ColumnName] == DBNull.Value)
                        {
                            isnull = true;
                        }
                        // A zero-length byte array is treated like null, so it triggers the reload
                        // too.
                        if (srcRow[ColumnName] is byte[])
                        {

                            byte[] bytes = srcRow[ColumnName] as byte[];
                            if (bytes.Length == 0)
                            {
                                isnull = true;
                            }
                        }
                        if (isnull)
                        {
                            // A null result from the reload is stored as DBNull.
                            byte[] bytes = DataUtility.GetBinaryData(tblName, "ID", DataID, ColumnName, 10240);
                            object value = bytes;
                            if (value == null)
                            {
                                value = DBNull.Value;
                            }
                            srcRow[ColumnName] = value;
                        }
                    }
                    if (ColumnType == "BIGTEXT")
                    {
                        bool isnull = false;
                        if (srcRow[ColumnName] == null || srcRow[ColumnName] == DBNull.Value)
                        {
                            isnull = true;
                        }
                        // An empty string is treated like null, so the text is reloaded.
                        if (srcRow[ColumnName] is string)
                        {
                            string text = srcRow[ColumnName].ToString();
                            if (string.IsNullOrEmpty(text))
                            {
                                isnull = true;
                            }
                        }
                        if (isnull)
                        {
                            string text = DataUtility.GetTxtDatas(tblName, "ID", DataID, ColumnName, 10240);
                            object value = text;
                            if (value == null)
                            {
                                value = DBNull.Value;
                            }
                            srcRow[ColumnName] = value;
                        }
                    }
                }
                #endregion
                // Only a result of exactly 1 from NormUtility.SaveHistory counts as success; any
                // other value gives -1.
                int result = NormUtility.SaveHistory(srcRow, Action);
                if (result == 1)
                {
                    ToolTipUtility.CloseTip();
                    if (ShowMess)
                    {
                        MessageBoxs.ShowInfoMessage("保存历史记录成功！");
                    }
                    return 1;
                }
                else
                {
                    ToolTipUtility.CloseTip();
                }
            }
            catch
            {
                ToolTipUtility.CloseTip();
                if (ShowMess)
                {
                    MessageBoxs.ShowWarningMessage("出错啦！");
                }
            }
            return -1;
        }
        /// <summary>
        /// 查看历史记录
        /// </summary>
        private void ViewHistory()
        {
            // Without an active cell the method returns before any tip is shown.
            if (ActiveCell == null)
            {
                return;
            }
            ToolTipUtility.ShowTip("正在加载历史记录列表，请稍后...");
            SheetView sheet = ActiveCell.ActiveSheet;
            InputFlag tag = SheetInputFlag[sheet];//所属的表标志类
            ViewType _InputType = tag.InputType;//表单的录入方式
            string DataID = "";//当前输入的数据
            // Finds the current record like the other actions: the tool's DataID in CELL mode, the
            // active row's third-from-last column in GRID mode.
            if (_InputType == ViewType.CELL)
            {
                DataID = tag.Tool.DataID;
            }
            else
            {
                //判断表单的后三列
                if (sheet.Rows.Count > 0 && sheet.ColumnCount > 3)
                {
                    DataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                }
            }
            if (string.IsNullOrEmpty(DataID))
            {
                ToolTipUtility.CloseTip();
                MessageBoxs.ShowWarningMessage("数据尚未打开，无法查看当前数据的历史记录");
                return;
            }
            // The history window is shown modeless with the sheet ID, table and record ID, so the
            // method returns right away.
            ViewHistry frm = new ViewHistry(tag.SheetID, tag.TableName, DataID);
            frm.Show();
            ToolTipUtility.CloseTip();
        }
        #endregion
        #region 查看数据
        /// <summary>
        /// 查看编辑器中所设置的登记项 按照表来看待
        /// </summary>
        /// <returns></returns>
        private int ViewDataRPTByTable()
        {
            // Lists each registered item of the sheet as "description：value" lines, with values
            // from the cached SheetData row of the current record, e.g. Amount：100; returns 1
            // after showing the list, -1 otherwise.
            try
            {
                ToolTipUtility.ShowTip("正在组合数据，请稍后...");
                if (ActiveCell == null)
                {
                    ToolTipUtility.CloseTip();
                    return -1;
                }
                SheetView sheet = ActiveCell.ActiveSheet;
                InputFlag tag = SheetInputFlag[sheet];//所属的表标志类
                ViewType _InputType = tag.InputType;//表单的录入方式
                string DataID = "";//当前输入的数据
                if (_InputType == ViewType.CELL)
                {
                    DataID = tag.Tool.DataID;
                }
                else
                {
                    //判断表单的后三列
                    if (sheet.Rows.Count > 0 && sheet.ColumnCount > 3)
                    {
                        DataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                    }
                }
                if (string.IsNullOrEmpty(DataID))
                {
                    ToolTipUtility.CloseTip();
                    MessageBoxs.ShowWarningMessage("数据尚未打开，无法保存为历史记录");
                    return -1;
                }
                //相关登记项
                List<INormTager> tagCells = NormUtility.GetNormColumns(sheet);
                //相关登记项在数据集中的值
                DataRow rowData = null;
                // The current record must be in the cached SheetData; if it is not, the tip is
                // closed and -1 returned without a message.
                DataRow[] rows = tag.Tool.SheetData.Tables[0].Select("ID = '" + DataID + "'");
                if (rows.Length > 0)
                {
                    rowData = rows[0];
                }
                else
                {
                    ToolTipUtility.CloseTip();
                    return -1;
                }
                string msg = "";//信息
                for (int i = 0; i < tagCells.Count; i++)
                {
                    INormTager norm = tagCells[i];
                    string desc = norm.DESCRIPTION;
                    string valueCOL = norm.COLNAME;
                    string valueTBL = norm.TABLENAME;
                    // Items whose column is not in the cached table are skipped, so the list can
                    // have fewer lines than there are items.
                    if (rowData.Table.Columns.Contains(valueCOL))
                    {
                        msg += desc + "：" + rowData[valueCOL].ToString() + "\r\n";
                    }
                }
                // An empty list still opens the message window, with empty text.
                MessageBoxs.ShowString(msg);
                ToolTipUtility.CloseTip();
                return 1;
            }
            catch
            {
                ToolTipUtility.CloseTip();
                return -1;
            }
        }
        /// <summary>
        /// 查看编辑器中所设置的登记项
        /// </summary>
        /// <returns></returns>
        private int ViewDataRPT()
        {
            // Like ViewDataRPTByTable, but takes each value from the text shown in the item's
            // NormCellType cell rather than from the cached data row.
            try
            {
                ToolTipUtility.ShowTip("正在组合数据，请稍后...");
                if (ActiveCell == null)
                {
                    ToolTipUtility.CloseTip();
                    return -1;
                }
                SheetView sheet = ActiveCell.ActiveSheet;
                InputFlag tag = SheetInputFlag[sheet];//所属的表标志类
                ViewType _InputType = tag.InputType;//表单的录入方式
                string DataID = "";//当前输入的数据
                if (_InputType == ViewType.CELL)
                {
                    DataID = tag.Tool.DataID;
                }
                else
                {
                    //判断表单的后三列
                    if (sheet.Rows.Count > 0 && sheet.ColumnCount > 3)
                    {
                        DataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                    }
                }
                if (string.IsNullOrEmpty(DataID))
                {
                    ToolTipUtility.CloseTip();
                    MessageBoxs.ShowWarningMessage("数据尚未打开，无法保存为历史记录");
                    return -1;
                }
                List<INormTager> tagCells = NormUtility.GetNormColumns(sheet);
                string msg = "";
                for (int i = 0; i < tagCells.Count; i++)
                {
                    INormTager tager = tagCells[i];
                    string eDes = tager.DESCRIPTION;//登记项描述
                    int tager_x = tager.X;
                    int tager_y = tager.Y;

                    // In GRID mode every item is read from the active row while its column Y is
                    // kept, so the values belong to the selected record.
                    if (tag.InputType == ViewType.GRID)
                    {
                        tager_x = sheet.ActiveRowIndex;
                    }
                    // Cells whose type is not NormCellType are skipped, so only registered entry
                    // cells appear in the list.
                    if (sheet.Cells[tager_x, tager_y].CellType is NormCellType)
                    {
                        NormCellType celltype = sheet.Cells[tager_x, tager_y].CellType as NormCellType;
                        if (celltype == null)
                        {
                            continue;
                        }
                        msg += eDes + "：" + celltype.ValueDisplayText + "\r\n";
                    }
                }
                MessageBoxs.ShowString(msg);
                ToolTipUtility.CloseTip();
                return 1;
            }
            catch
            {
                ToolTipUtility.CloseTip();
                return -1;
            }
        }




        #endregion
        #region 数据调动
        /// <summary>
        /// 数据调动
        /// </summary>
        protected virtual void GoTo()
        {
            // Moves the current record under a parent row the user picks: snapshot it, set SCPT
            // and the reference fields from the parent row, save the changed rows, then rebind the
            // record on the sheet.
            try
            {
                //判断当前Sheet是否有数据，是否是从表？是，继续，否则退出。
                if (ActiveCell == null)
                {
                    return;
                }
                ToolTipUtility.ShowTip("正在调动数据，请稍候...");
                SheetView sheet = ActiveCell.ActiveSheet;
                InputFlag tag = SheetInputFlag[sheet];//所属的表标志类
                ViewType _InputType = tag.InputType;//表单的录入方式
                string DataID = "";//当前输入的数据
                if (_InputType == ViewType.CELL)
                {
                    DataID = tag.Tool.DataID;
                }
                else
                {
                    //判断表单的后三列
                    if (sheet.Rows.Count > 0 && sheet.ColumnCount > 3)
                    {
                        DataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                    }
                }
                if (string.IsNullOrEmpty(DataID))
                {
                    ToolTipUtility.CloseTip();
                    MessageBoxs.ShowWarningMessage("数据尚未打开，无法无需调动");
                    return;
                }
                // A table with no parent in the relation tree cannot be moved, so the user is
                // warned and nothing changes.
                string parentTbl = FindParentTbl(sheet);
                if (string.IsNullOrEmpty(parentTbl))//没有上级
                {
                    ToolTipUtility.CloseTip();
                    MessageBoxs.ShowWarningMessage("没有上级，无需调动！");
                    return;
                }
                // The selection dialog lists rows of the parent table; ISLoadSheetControl is
                // turned off before the sheets are opened.
                MainOrREFTblDataSelect data = new MainOrREFTblDataSelect();
                data.ISLoadSheetControl = false;
                data.OpenSheets(parentTbl);
                ShowDialogArgs sda = new ShowDialogArgs();
                sda.Dialog = data;
                // Handlers of the before and after dialog events can stop the move by setting
                // Handled, before the dialog opens or after it closes.
                OnBeforeShowDialog(this, sda);
                if (sda.Handled)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                ToolTipUtility.CloseTip();
                data.ShowDialog();
                ToolTipUtility.ShowTip("正在设置调动后的数据，请稍后...");
                sda = new ShowDialogArgs();
                sda.Dialog = data;
                OnAfterShowDialog(this, sda);
                if (sda.Handled)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                // Anything but OK, a missing or non-DataRow[] return value, or an empty selection
                // ends the move quietly.
                if (data.DialogResult != DialogResult.OK)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                if (data.ReturnValue == null)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                if (!(data.ReturnValue is DataRow[]))
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                DataRow[] rows = data.ReturnValue as DataRow[];
                if (rows.Length == 0)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                //记录历史数据
                int returnvalue = SaveHistory(false, HISACTIONTYPE.GOTO);
                // Only the first selected row is used as the new parent.
                DataRow PageRow = rows[0];
                DataRow[] SourRows = tag.Tool.SheetData.Tables[0].Select("ID = '" + DataID + "'");
                if (SourRows.Length == 0)
                {
                    ToolTipUtility.CloseTip();
                    MessageBoxs.ShowWarningMessage("数据尚未打开，无法调动！");
                    return;
                }
                object[] oldValues = SourRows[0].ItemArray;
                // With parent row ID p1, SCPT becomes p1, which links the record to its new
                // parent.
                SourRows[0]["SCPT"] = PageRow["ID"];//产生外键关系的字段
                // SetAllREFData gets the table name, the chosen parent row and the record's row
                // before the changes are collected.
                SetAllREFData(tag.TableName, PageRow, SourRows[0]);
                // GetChanges returns null when no value changed, and the method ends without
                // saving or a message.
                DataSet ds = tag.Tool.SheetData.GetChanges();
                if (ds == null)
                {
                    ToolTipUtility.CloseTip();
                    return;
                }
                if (returnvalue != -1)
                {
                    ToolTipUtility.ShowTip("正在保存调动后的数据，请稍后...");
                    // Only changed rows are sent; -1 means failure and shows the failure warning.
                    returnvalue = DACClient.UpdateRows100(ds);
                    if (returnvalue != -1)
                    {
                        ToolTipUtility.ShowTip("正在刷新数据，请稍后...");
                        // AcceptChanges after a good save clears the modified state so these edits
                        // are not collected again.
                        tag.Tool.SheetData.AcceptChanges();
                        try
                        {
                            LockSave();
                            // The chart is locked during the rebind and redrawn after it; CELL
                            // mode rebinds at the tool's current index, GRID mode at the active
                            // row.
                            NormUtility.LockChart(sheet);
                            if (tag.InputType == ViewType.CELL)
                            {
                                BindDataRow(ref tag, SourRows[0], tag.Tool.CurrentIndex);
                            }
                            else
                            {
                                BindDataRow(ref tag, SourRows[0], sheet.ActiveRowIndex);
                            }
                            NormUtility.ReDrawChart(sheet);
                            UnLockSave();
                        }
                        catch
                        {
                            UnLockSave();
                        }
                        ToolTipUtility.CloseTip();
                        MessageBoxs.ShowInfoMessage("调动成功");
                    }
                    else
                    {
                        RestoreRowValues(SourRows[0], oldValues);
                        ToolTipUtility.CloseTip();
                        MessageBoxs.ShowWarningMessage("调动失败");
                    }
                }
                else
                {
                    RestoreRowValues(SourRows[0], oldValues);
                    ToolTipUtility.CloseTip();
                    MessageBoxs.ShowWarningMessage("保存历史记录失败，无法继续调动。");
                }
            }
            catch
            {
                ToolTipUtility.CloseTip();
                MessageBoxs.ShowWarningMessage("调动数据出现异常！");
            }
        }
        /// <summary>
        /// 查找父表
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private string FindParentTbl(SheetView sheet)
        {

            // Takes the first node for the sheet's table in _AllTableRelationTree and returns its
            // parent node's name, e.g. ORDER_LINES under ORDERS gives ORDERS; returns an empty
            // string if the table is not found or its node is a root.
            List<TreeNode> nodes = NormUtility.GetNodes(_AllTableRelationTree, NormUtility.GetTableName(sheet));
            if (nodes.Count == 0)
            {
                return "";
            }
            if (nodes[0].Parent == null)
            {
                return "";
            }
            string tbName = nodes[0].Parent.Name;
            return tbName;
        }
        /// <summary>
        /// 恢复数据行的原值
        /// </summary>
        private static void RestoreRowValues(DataRow row, object[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (!object.Equals(row[i], values[i]))
                {
                    row[i] = values[i];
                }
            }
        }
        #endregion
    }
}
