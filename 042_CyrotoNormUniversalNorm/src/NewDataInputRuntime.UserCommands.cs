/*
 * Runs a user-defined command for a sheet. It looks up the command's ordered actions, calls add-in
 * hooks before and after them, and shows messages. For data actions it derives a query on a linked
 * table from the active record. ExcuteCommand drives the sequence, and ExcuteDataCommands decodes
 * a serialized action expression into a WHERE clause via GetWhere and a SELECT via GetFrom, then
 * dispatches to the add, modify, delete or history routine. The copy, add-to and subtract routines
 * share one pattern: update the newest matching row, or insert one with a GUID ID, a code, a
 * parent ID from GetParentID and relation columns from InitRowRelation, then save only changed
 * rows. Shared state is SheetInputFlag, the parent table remembered per child table in
 * CustomUpperTables, and the ShowSelectUpperAgain switch.
 */
using System;
using System.Collections.Generic;
using FarPoint.Win.Spread;
using Cyroto.Common.ContextCache;
using System.Windows.Forms;
using Cyroto.Client;
using System.Data;
using Cyroto.Bases.ClassBases;
using FarPoint.Win.Spread.CellType;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class NewDataInputRuntime:NewDataInputDesigner 
    {
        /// <summary>
        /// Returns false when the sheet has no input flag, there is no current record ID, a hook
        /// throws, the user declines an ask message, or any other exception occurs. Otherwise it
        /// returns true, unless an add-in marks the event handled and supplies its own result.
        /// </summary>
        private bool ExcuteCommand(string CommandID, SheetView sheet)
        {
            try
            {
                string USEREVENT = CommandID;
                // COMMANDS rows are keyed by ID. The command name only tells the add-in hooks
                // which event fired, and it stays empty when no row matches, without stopping the
                // command.
                DataRow[] CommandsRows = CommandsSet.Tables["COMMANDS"].Select("ID = '" + USEREVENT + "'");
                string EventName = "";
                if (CommandsRows.Length > 0)
                {
                    EventName = CommandsRows[0]["COMMNAME"].ToString();
                }
                InputFlag flag;
                flag = default(InputFlag);
                // A sheet without an entry in SheetInputFlag is not one this runtime manages, so
                // the command is abandoned before any hook runs.
                if (SheetInputFlag.ContainsKey(sheet))
                {
                    flag = SheetInputFlag[sheet];
                }
                else
                {
                    return false;
                }
                string DataID = "";
                DataID = flag.Tool.DataID;
                // In grid view each row carries its record ID in the third column from the right,
                // so with 10 columns the ID is read from column index 7 of the active row. Form
                // views use the tool's single DataID instead.
                if (flag.InputType == ViewType.GRID)
                {
                    DataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                }
                // Without a current record there is nothing for the actions to read from, so
                // nothing runs and no hook is called.
                if (string.IsNullOrEmpty(DataID))
                {
                    return false;
                }
               
                //条件1：
                try
                {
                    // The hook receives the sheet's relation maps, cells and edit status, so the
                    // add-in sees the same state the actions will use.
                    AddInArgs args = new AddInArgs();
                    args.ActiveCell = ActiveCell;
                    args.sheet = sheet;
                    args.SheetViewTableRelations = SheetViewTableRelations;
                    args.TableSheetViewRelations = TableSheetViewRelations;
                    args.TableRelationTree = TableRelationTree;
                    args.AllTableRelationTree = AutoItems.AllRelationTree;
                    args.SheetInputFlag = SheetInputFlag;
                    args.MainCell = MainCell;
                    args.SubCell = SubCell;
                    args.DataEditStatus = DataEditStatus;
                    args.Sender = this;
                    args.GUID = GUID;
                    args.BizID = BizID;
                    args.ViewID = ViewID;
                    // The flag was already found above, so this always runs. The DataID passed is
                    // the tool's form-level ID even in grid view, not the active row's ID.
                    if (SheetInputFlag.ContainsKey(sheet))
                    {
                        string dataID = flag.Tool.DataID;
                        args.DataID = dataID;
                        args.flag = flag;
                    }
                    bool result = OnInvokeDLLAddIn(args, "@USEREVENT", EventName, "@BEFORE");

                    // When the BEFORE hook marks the event handled, its return value becomes the
                    // command's result, and neither the configured actions nor the AFTER hook run.
                    if (args.Handled)
                    {
                        return result;
                    }
                }
                catch
                {
                    // Any exception from building the arguments or from the add-in aborts the
                    // command with false before any action runs.
                    return false;
                }

                //当前命令对应的所有动作
                DataRow[] ActionsRows = CommandsSet.Tables["ACTIONS"].Select("COMMID = '" + USEREVENT + "'", "INDEX");
                foreach (DataRow ActionRow in ActionsRows)
                {
                    string ACTIONTYPE = ActionRow["ACTIONTYPE"].ToString();
                    string EXPRESSION = ActionRow["EXPRESSION"].ToString();
                    // ROUND must parse as an integer. A non-numeric value throws, and the outer
                    // catch returns false, ending the remaining actions.
                    int Round = int.Parse(ActionRow["ROUND"].ToString());
               
                    if (ACTIONTYPE == "MESSAGEINFO")
                    {
                        MessageBoxs.ShowInfoMessage(EXPRESSION);
                    }
                    if (ACTIONTYPE == "MESSAGEWARNING")
                    {
                        MessageBoxs.ShowWarningMessage(EXPRESSION);
                    }
                    if (ACTIONTYPE == "MESSAGEASK")
                    {
                        // Answering No or Cancel ends the command at once with false, skipping
                        // later actions and the AFTER hook. Only Yes continues.
                        DialogResult dr = MessageBoxs.ShowYesNoCancelAskMessage(EXPRESSION);
                        if (dr != DialogResult.Yes)
                        {
                            return false;
                        }
                    }

                    if (ACTIONTYPE == "DATAADD" || ACTIONTYPE == "DATAMODI" || ACTIONTYPE == "DATADELL"||
                        ACTIONTYPE  =="SAVECRTHISTORY")
                    {
                        // The result of the data action is not checked here, so the loop moves on
                        // to the next action whether it succeeded or not.
                        ExcuteDataCommands(sheet, EXPRESSION, ACTIONTYPE);
                    }
                }

                //条件2：
                try
                {
                    // Fresh arguments are built for the AFTER hook, so a Handled flag or other
                    // change made during the BEFORE call does not carry over.
                    AddInArgs args = new AddInArgs();
                    args.ActiveCell = ActiveCell;
                    args.sheet = sheet;
                    args.SheetViewTableRelations = SheetViewTableRelations;
                    args.TableSheetViewRelations = TableSheetViewRelations;
                    args.TableRelationTree = TableRelationTree;
                    args.AllTableRelationTree = AutoItems.AllRelationTree;
                    args.SheetInputFlag = SheetInputFlag;
                    args.MainCell = MainCell;
                    args.SubCell = SubCell;
                    args.DataEditStatus = DataEditStatus;
                    args.Sender = this;
                    args.GUID = GUID;
                    args.BizID = BizID;
                    args.ViewID = ViewID;
                    if (SheetInputFlag.ContainsKey(sheet))
                    {
                        string dataID = flag.Tool.DataID;
                        args.DataID = dataID;
                        args.flag = flag;
                    }
                    bool result = OnInvokeDLLAddIn(args, "@USEREVENT", EventName, "@AFTER");

                    // The AFTER hook runs only after every action finished. If it marks the event
                    // handled its result is returned; otherwise the command reports true.
                    if (args.Handled)
                    {
                        return result;
                    }
                }
                catch
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves the sheet's current record and decodes EXPRESSION into mapping rows of FROMTBL,
        /// TOTBL, FROMCOL, TOCOL and SUBTYPE. It then builds the query on the target table and
        /// hands it to the routine for ACTIONTYPE. Any failed step or exception yields false.
        /// </summary>
        private bool ExcuteDataCommands(SheetView sheet,string EXPRESSION,string ACTIONTYPE)
        {
            try
            {
                if (string.IsNullOrEmpty(EXPRESSION) || string.IsNullOrEmpty(ACTIONTYPE))
                {
                    return false;
                }
                if (!SheetInputFlag.ContainsKey(sheet))
                {
                    return false;
                }
                InputFlag flag = SheetInputFlag[sheet];
                string DataID = flag.Tool.DataID;
                if (flag.InputType == ViewType.GRID)
                {
                    // Same record lookup as in ExcuteCommand, repeated because this method
                    // receives only the sheet and the action text.
                    DataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                }
                if (string.IsNullOrEmpty(DataID))
                {
                    return false;
                }
                // The record must exist in the tool's loaded sheet data. Its column values feed
                // both the WHERE clause and the copied or summed fields.
                DataRow[] CurRows = flag.Tool.SheetData.Tables[0].Select("ID = '" + DataID + "'");
                if (CurRows.Length == 0)
                {
                    return false;
                }
                DataRow cuRow = CurRows[0];
                DataSet d = NormUtility.GetActionStruct();
                // GetActionStruct supplies the empty schema that DeSerialize fills from
                // EXPRESSION. All later steps read the first table of that data set.
                d = NormUtility.DeSerialize(d, EXPRESSION);

                //1、First excute the joinTable's Where state ment
                string ToTableWhere = GetWhere(flag, cuRow, d);
                // An empty WHERE means there is no @RELATION mapping, or one that does not start
                // from this sheet's table. The action is then skipped rather than run against
                // every row of the target table.
                if (string.IsNullOrEmpty(ToTableWhere))
                {
                    return false;
                }
                //2、Get the ToTable's from table and its columns
                string from = GetFrom(d);
                if (string.IsNullOrEmpty(from))
                {
                    return false;
                }
                from = from + " where " + ToTableWhere;
                // Sorting newest first by SCTS and then by code makes row 0 the most recent linked
                // record. Row 0 is the only row the routines update, delete or archive.
                from += " ORDER BY SCTS DESC,SYSTEM_DEFAULT_NORM_CODE DESC ";

                bool result;
                if (ACTIONTYPE == "DATAADD")
                {
                    // Each branch returns early on failure. An unknown ACTIONTYPE runs no branch
                    // and still returns true.
                    result = ExcuteAddAction(sheet, from, d, cuRow);
                    if (!result)
                    {
                        return result;
                    }
                }
                if (ACTIONTYPE == "DATAMODI")
                {
                    result = ExcuteModiAction(sheet, from, d, cuRow);
                    if (!result)
                    {
                        return result;
                    }
                }
                if (ACTIONTYPE == "DATADELL")
                {
                    result = ExcuteDelAction(sheet, from, d, cuRow);
                    if (!result)
                    {
                        return result;
                    }
                }
                if (ACTIONTYPE == "SAVECRTHISTORY")
                {
                    result = ExcuteHistoryAction(sheet, from, d, cuRow);
                    if (!result)
                    {
                        return result;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Always inserts a new target record built from the current record. The query is used only
        /// to get the target table's name and columns.
        /// </summary>
        private bool ExcuteAddAction(SheetView sheet, string select, DataSet d, DataRow cuRow)
        {
            try
            {
                if (cuRow == null)
                {
                    return false;
                }
                DataSet targetSet = DACClient.GetDataSet(select);
                // Clearing the fetched rows and accepting the change keeps only the schema.
                // Rows.Count is therefore zero below, and the new-row branch always runs.
                targetSet.Tables[0].Clear();
                targetSet.AcceptChanges();
                DataRow[] Relations = d.Tables[0].Select("");
                bool IsAdd = false;
                if (targetSet.Tables[0].Rows.Count == 0)
                {
                    IsAdd = true;
                    DataRow iRow = targetSet.Tables[0].NewRow();
                    iRow["ID"] = System.Guid.NewGuid().ToString();
                    targetSet.Tables[0].Rows.Add(iRow);
                    // The new row gets a fresh GUID ID and the next SYSTEM_DEFAULT_NORM_CODE for
                    // its upper-cased table name before the parent lookup. If that lookup fails,
                    // the method returns before anything is saved.
                    bool isLastLevel = false;
                    string Code = Cyroto.Client.BizCommon.GetCodeColNextCode(targetSet.Tables[0].TableName.ToUpper(), "SYSTEM_DEFAULT_NORM_CODE", "", ref isLastLevel);
                    iRow["SYSTEM_DEFAULT_NORM_CODE"] = Code;
                    string SubTableName = targetSet.Tables[0].TableName.ToUpper();
                    string SubTableDesc = SubTableName;
                    // The dictionary description, when found, only makes the warning readable. The
                    // upper-case table name is the fallback.
                    DataRow[] FindRows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '"+SubTableName+"'");
                    if (FindRows.Length > 0)
                    {
                        SubTableDesc = FindRows[0]["DESCRIPTION"].ToString();
                    }

                    bool HaveParent = false;
                    string SCPT = GetParentID(SubTableName,out HaveParent);
                    // An empty parent ID is accepted only when the table has no parent tables at
                    // all. If a parent is required but none was chosen, the insert is refused with
                    // a warning.
                    if (string.IsNullOrEmpty(SCPT) && HaveParent)
                    {
                        MessageBoxs.ShowWarningMessage("没有选择【" + SubTableDesc + "】的上级数据，不能自动增加数据!");
                        return false;
                    }

                    iRow["SCPT"] = SCPT;
                }
                //更新第一行数据  
                DataRow r = targetSet.Tables[0].Rows[0];
                // Every mapping, @RELATION ones included, copies the source column into the target
                // column. The new row is therefore both linked to and filled from the current
                // record. A missing column or an incompatible value is skipped silently.
                foreach (DataRow relation in Relations)
                {
                    string FromTable = relation["FROMTBL"].ToString();
                    string ToTable = relation["TOTBL"].ToString();
                    string FromCol = relation["FROMCOL"].ToString();
                    string ToCol = relation["TOCOL"].ToString();
                    string SubType = relation["SUBTYPE"].ToString();
                    try
                    {
                        r[ToCol] = cuRow[FromCol];
                    }
                    catch
                    {
                    }
                }
                // GetChanges carries only added or modified rows. Null means nothing changed,
                // which counts as failure.
                DataSet changes = targetSet.GetChanges();
                if (changes == null)
                {
                    return false;
                }
                // A result of -1 from UpdateRows100 is treated as a failed save. Any other value
                // counts as success.
                int result = Cyroto.Client.DACClient.UpdateRows100(changes);
                if (result != -1)
                {
                    // Auto-number and global column values are applied only after the new row is
                    // saved. Their failures are swallowed and do not change the true result.
                    if (IsAdd)
                    {
                        try
                        {
                            NormUtility.SetAutoNextValueWithoutIDRow(targetSet.Tables[0].TableName.ToUpper(), targetSet.Tables[0].Rows[0]["id"].ToString());
                        }
                        catch
                        {
                        }
                        try
                        {
                            NormUtility.SetGlobleColValue(targetSet.Tables[0].TableName.ToUpper(), targetSet.Tables[0].Rows[0]["id"].ToString());
                        }
                        catch
                        {
                        }
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 自动选择定义字典数据来源中的首个表的数据
        /// </summary>
        /// <param name="SubTableName"></param>
        /// <returns></returns>
        public string GetParentID(string SubTableName,out bool HaveParent)
        {
            // Finds the parent ID stored in SCPT for a new row of SubTableName. HaveParent ends
            // false only when the dictionary lists no parent tables. An empty return with
            // HaveParent true means a required parent was not supplied.
            HaveParent = true;
            string UpperTableName = "";

            //Try To Get The Flag From the Select Sheet
            string ParentID = "";
            string SubID = SubTableName;
            TreeNode tn;
            // First tries the record already selected in a parent sheet. A false result means such
            // a sheet exists but no row is chosen, so the user is told to pick one and an empty ID
            // is returned.
            bool Get =  CheckSelectParent(SubID, out tn,out ParentID);
            if (!Get)
            {
                HaveParent = true;
                MessageBoxs.ShowWarningMessage("请选中上级的表单【" + tn.Text + "】的特定数据，否则无法设置当前数据的上级ID");
                return "";
            }           
            if (!string.IsNullOrEmpty(ParentID) && tn!=null)
            {
                UpperTableName = tn.Name;
            }
            // Only when no selected parent was found does it fall back to the dictionary's parent
            // tables and the user's choice.
            if (string.IsNullOrEmpty(ParentID))
            {
                //如果后台存在上级关系，且当前没有从某个表单中选定，则弹出提示框
                List<string> UpperTables = NormUtility.GetAllParentTblsByDic(SubTableName);
                if (UpperTables.Count > 0)
                {
                    HaveParent = true;
                    //如果当前自定义上级关系存在，则重新获取上级数据选择
                    if (!CustomUpperTables.ContainsKey(SubTableName))
                    {
                        //1 如果没有，则弹出询问
                        if (UpperTables.Count > 1)
                        {
                            DialogResult dr = MessageBoxs.ShowYesNoAskMessage("当前表单隶属于其他表单之下，您需要选择一个上级表单然后再录入数据，现在选择吗？");
                            if (dr != DialogResult.Yes)
                            {
                                return "";
                            }

                            //获取所有的表单名
                            ComboBoxSelect cbs = new ComboBoxSelect();
                            for (int i = 0; i < UpperTables.Count; i++)
                            {
                                string TableName = UpperTables[i];
                                string TableDesc = Cyroto.Client.BizCommon.GetTableDesc(TableName);
                                Cyroto.Client.Selection s = new Cyroto.Client.Selection();
                                s.Text = TableDesc;
                                s.Value = TableName;
                                cbs.comboBox_Items.Items.Add(s);
                            }
                            //弹出给用户选择
                            cbs.ShowDialog();
                            if (cbs.DialogResult != DialogResult.OK)
                            {
                                return "";
                            }
                            // The chosen item's Value is the parent table name, which the record
                            // picker below opens.
                            Cyroto.Client.Selection parentTableItem = cbs.comboBox_Items.SelectedItem as Cyroto.Client.Selection;
                            //2 记录到最近选择，下次不再弹出选择框

                            UpperTableName = parentTableItem.Value;
                            // The choice is stored under the child table name, so later inserts
                            // into the same table skip the table selection.
                            if (CustomUpperTables.ContainsKey(SubTableName))
                            {
                                CustomUpperTables[SubTableName] = UpperTableName;
                            }
                            else
                            {
                                CustomUpperTables.Add(SubTableName, UpperTableName);
                            }
                        }
                        else
                        {
                            UpperTableName = UpperTables[0];
                        }
                    }
                    else
                    {
                        UpperTableName = CustomUpperTables[SubTableName];
                    }
                                     
                    //获取上级显示数据
                    {
                        //再问一次：如果选择了自定义，是否提示是下次还是继续提示
                        if (ShowSelectUpperAgain)
                        {
                            string parentName = Cyroto.Client.BizCommon.GetTableDesc(UpperTableName);
                            string thisName = Cyroto.Client.BizCommon.GetTableDesc(SubTableName);

                            if (MessageBoxs.ShowYesNoAskMessage("现在弹出【" + parentName + "】的数据供您选择，然后在您选择的数据之下设置【" + thisName + "】的上级ID。下次还提示吗？") != DialogResult.Yes)
                            {
                                ShowSelectUpperAgain = false;
                            }
                        }

                        // The user picks a record of the parent table. Cancelling returns an empty
                        // ID, which callers treat as a refused insert because HaveParent is true.
                        MainOrREFTblDataSelect sel = new MainOrREFTblDataSelect();
                        sel.OpenSheets(UpperTableName);
                        sel.ShowDialog();
                        if (sel.DialogResult != DialogResult.OK)
                        {
                            return "";
                        }

                        ParentID = sel.DataID;
                    }                    
                }
                else
                {
                    // No parent tables in the dictionary, so the row is top-level and an empty
                    // SCPT is allowed.
                    HaveParent = false;
                }
            }
            return ParentID;
        }

        private bool ExcuteModiAction(SheetView sheet, string select, DataSet d, DataRow cuRow)
        {
            DataSet targetSet = DACClient.GetDataSet(select);
            
            DataRow[] Relations = d.Tables[0].Select("SUBTYPE <> '@RELATION'");
            // Because targetSet is shared, a row inserted by the first mapping when no target existed
            // becomes row 0 for later mappings, which then update it. The first failing mapping
            // stops the rest, while mappings already saved stay saved.
            foreach (DataRow r in Relations)
            {
                string FromTable = r["FROMTBL"].ToString();
                string ToTable = r["TOTBL"].ToString();
                string FromCol = r["FROMCOL"].ToString();
                string ToCol = r["TOCOL"].ToString();
                string SubType = r["SUBTYPE"].ToString();

                //增加
                if (SubType == "ADD")
                {
                    bool res = ExcuteAdd(targetSet, cuRow, FromCol, ToCol, d);
                    if (!res)
                    {
                        return res;
                    }
                }

                //累减
                if (SubType == "SUBTRACT")
                {
                    bool res = ExcuteSubtract(targetSet, cuRow, FromCol, ToCol, d);
                    if (!res)
                    {
                        return res;
                    }
                }

                //复写
                if (SubType == "COPY")
                {
                    bool res = ExcuteCopy(targetSet, cuRow, FromCol, ToCol, d);
                    if (!res)
                    {
                        return res;
                    }
                }
                targetSet.AcceptChanges();
            }
            return true;
        }

        /// <summary>
        /// Fetches the matching target rows with the built query and passes them to ExcuteDel. A
        /// fetch error gives false.
        /// </summary>
        private bool ExcuteDelAction(SheetView sheet, string select, DataSet d, DataRow cuRow)
        {
            try
            {
                DataSet targetSet = DACClient.GetDataSet(select);
                bool result = ExcuteDel(targetSet);
                return result;
            }
            catch
            {
                return false;
            }
        }

        private bool ExcuteHistoryAction(SheetView sheet, string select, DataSet d, DataRow cuRow)
        {

            // A null result or no matching row means there is no record to archive, and the action
            // fails.
            DataSet hisDS = DACClient.GetDataSet(select);
            if (hisDS == null)
            {
                return false;
            }
            if (hisDS.Tables[0].Rows.Count == 0)
            {
                return false;
            }

            string targetTable = "";
            // The target table name comes from the first non-@RELATION mapping that has a TOTBL.
            // The record archived is row 0, the newest match.
            DataRow[] Relations = d.Tables[0].Select("SUBTYPE <> '@RELATION'");
            foreach (DataRow r in Relations)
            {
                string FromTable = r["FROMTBL"].ToString();
                targetTable = r["TOTBL"].ToString();
                string FromCol = r["FROMCOL"].ToString();
                string ToCol = r["TOCOL"].ToString();
                string SubType = r["SUBTYPE"].ToString();
                if (!string.IsNullOrEmpty(targetTable))
                {
                    break;
                }
            }
            if (string.IsNullOrEmpty(targetTable))
            {
                return false;
            }
            // Here a SaveHistory result of -1 is the success case, and any other value yields
            // false.
            int HRET = SaveHistory(false, HISACTIONTYPE.CMMAND, targetTable, hisDS.Tables[0].Rows[0]["ID"].ToString());
            if (HRET == -1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 行关系记录,数据ID已经存在的时候，如果其中有关系字段，判断这个字段是否为空，如果为空，则填上这个字段
        /// </summary>
        /// <param name="r"></param>
        /// <param name="cuRow"></param>
        /// <param name="FromCol"></param>
        /// <param name="ToCol"></param>
        /// <param name="RelationSet"></param>
        private void InitRowRelation(DataRow r,DataRow cuRow,string FromCol,string ToCol,DataSet RelationSet)
        {
            try
            {
                // Copies every @RELATION source column into the new row so it points back at the
                // current record. It then gives the row the next SYSTEM_DEFAULT_NORM_CODE for the
                // last relation's target table. Any exception is swallowed, which can leave the
                // relation columns or code unset.
                DataRow[] Relations = RelationSet.Tables[0].Select("SUBTYPE = '@RELATION'");
                string TargetTable = "";
                foreach (DataRow relation in Relations)
                {
                    string _FromTable = relation["FROMTBL"].ToString();
                    string _ToTable = relation["TOTBL"].ToString();
                    string _FromCol = relation["FROMCOL"].ToString();
                    string _ToCol = relation["TOCOL"].ToString();
                    string _SubType = relation["SUBTYPE"].ToString();
                    r[_ToCol] = cuRow[_FromCol];
                    TargetTable = _ToTable;                    
                }
                bool isLastLevel = false;
                string Code = Cyroto.Client.BizCommon.GetCodeColNextCode(TargetTable, "SYSTEM_DEFAULT_NORM_CODE", "", ref isLastLevel);
                r["SYSTEM_DEFAULT_NORM_CODE"] = Code;
            }
            catch
            {
            }
        }

        private bool ExcuteDel(DataSet dd)
        {
            if (dd == null)
            {
                return false;
            }
            if (dd.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            try
            {
                // Deletes row 0, the newest match under the query's ORDER BY, using the fetched
                // table's upper-cased name. A null or empty set, or a -1 result, gives false.
                int result = DeleteData(false, dd.Tables[0].TableName.ToUpper(), dd.Tables[0].Rows[0]["ID"].ToString());
                if (result != -1)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 复写
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="cuRow"></param>
        /// <param name="FromCol"></param>
        /// <param name="ToCol"></param>
        /// <param name="RelationSet"></param>
        /// <returns></returns>
        private bool ExcuteCopy(DataSet dd, DataRow cuRow, string FromCol, string ToCol, DataSet RelationSet)
        {
            if (dd == null)
            {
                return false;
            }
            try
            {
                // With no existing target, inserts a new row that holds the copied value plus a
                // GUID ID, a parent SCPT and the relation columns. Otherwise it overwrites ToCol
                // on the newest target row, ignoring a failed assignment.
                bool IsAdd = false;
                DataRow r;
                if (dd.Tables[0].Rows.Count == 0)
                {
                    IsAdd = true;
                    r = dd.Tables[0].NewRow();
                    r["ID"] = System.Guid.NewGuid().ToString();
                    // The copied value is set before GetParentID, which may show dialogs. If the
                    // parent check fails, the method returns before saving.
                    r[ToCol] = cuRow[FromCol];
                    dd.Tables[0].Rows.Add(r);
                    
                    string SubTableName = dd.Tables[0].TableName.ToUpper();
                    string SubTableDesc = SubTableName;
                    DataRow[] FindRows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + SubTableName + "'");
                    if (FindRows.Length > 0)
                    {
                        SubTableDesc = FindRows[0]["DESCRIPTION"].ToString();
                    }

                    bool HaveParent = false;

                    string SCPT = GetParentID(SubTableName, out HaveParent);
                    if (string.IsNullOrEmpty(SCPT) && HaveParent)
                    {
                        MessageBoxs.ShowWarningMessage("没有选择【" + SubTableDesc + "】的上级数据，不能自动增加数据!");
                        return false;
                    }

                    r["SCPT"] = SCPT;

                    // Relation columns and the system code are filled last, after the parent ID is
                    // known.
                    InitRowRelation(r, cuRow, FromCol, ToCol, RelationSet);
                }
                else
                {
                    r = dd.Tables[0].Rows[0];
                    try
                    {
                        r[ToCol] = cuRow[FromCol];
                    }
                    catch
                    {
                    }
                }
                DataSet changes = dd.GetChanges();
                if (changes == null)
                {
                    return false;
                }
                // Only the changed rows are sent. On an insert, the auto-number and global column
                // updates follow and ignore their own errors.
                int result = Cyroto.Client.DACClient.UpdateRows100(changes);
                if (result != -1)
                {
                    if(IsAdd)
                    {
                        try
                        {
                            NormUtility.SetAutoNextValueWithoutIDRow(dd.Tables[0].TableName.ToUpper(), dd.Tables[0].Rows[0]["id"].ToString());
                        }
                        catch
                        {
                        }
                        try
                        {
                            NormUtility.SetGlobleColValue(dd.Tables[0].TableName.ToUpper(), dd.Tables[0].Rows[0]["id"].ToString());
                        }
                        catch
                        {
                        }
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 累减
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="cuRow"></param>
        private bool ExcuteSubtract(DataSet dd, DataRow cuRow, string FromCol, string ToCol, DataSet RelationSet)
        {
            if (dd == null)
            {
                return false;
            }
            try
            {
                bool IsAdd = false;
                DataRow r;
                if (dd.Tables[0].Rows.Count == 0)
                {
                    IsAdd = true;
                    r = dd.Tables[0].NewRow();
                    r["ID"] = System.Guid.NewGuid().ToString();
                    // A new row receives the negative of a numeric source value, so subtracting
                    // 3 with no existing target stores -3.
                    decimal NewValue;
                    if (decimal.TryParse(cuRow[FromCol].ToString(), out NewValue))
                    {
                        r[ToCol] = -NewValue;
                    }
                    else
                    {
                        r[ToCol] = cuRow[FromCol];
                    }
                    dd.Tables[0].Rows.Add(r);

                    string SubTableName = dd.Tables[0].TableName.ToUpper();
                    string SubTableDesc = SubTableName;
                    DataRow[] FindRows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + SubTableName + "'");
                    if (FindRows.Length > 0)
                    {
                        SubTableDesc = FindRows[0]["DESCRIPTION"].ToString();
                    }

                    bool HaveParent = false;

                    string SCPT = GetParentID(SubTableName, out HaveParent);
                    if (string.IsNullOrEmpty(SCPT) && HaveParent)
                    {
                        MessageBoxs.ShowWarningMessage("没有选择【" + SubTableDesc + "】的上级数据，不能自动增加数据!");
                        return false;
                    }

                    r["SCPT"] = SCPT;

                    InitRowRelation(r, cuRow, FromCol, ToCol, RelationSet);
                }
                else
                {
                    r = dd.Tables[0].Rows[0];
                    try
                    {
                        // Only int, short, long, decimal and double columns are accepted. Other
                        // types show a message and stop with false before anything is saved.
                        DataColumn col = dd.Tables[0].Columns[ToCol];
                        if (col.DataType == typeof(int) || col.DataType == typeof(short)
                            || col.DataType == typeof(long) || col.DataType == typeof(decimal)
                            || col.DataType == typeof(double))
                        {
                            //获取已经存在数据
                            decimal OldValue = 0;
                            // Empty or unparsable values count as 0 on either side. An old value
                            // of 10 and a current value of 3 store 7, while an empty old value
                            // with 3 stores -3.
                            string o_value = r[ToCol].ToString();
                            if (!string.IsNullOrEmpty(o_value))
                            {
                                try
                                {
                                    OldValue = decimal.Parse(o_value);
                                }
                                catch
                                {
                                }
                            }
                            decimal CurValue = 0;
                            string c_value = cuRow[FromCol].ToString();
                            if (!string.IsNullOrEmpty(c_value))
                            {
                                try
                                {
                                    CurValue = decimal.Parse(c_value);
                                }
                                catch
                                {
                                }
                            }
                            decimal TotalValue = OldValue - CurValue;
                            r[ToCol] = TotalValue;
                        }
                        else
                        {
                            MessageBox.Show("累加操作只支持数字类型的操作！");
                            return false;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
                DataSet changes = dd.GetChanges();
                if (changes == null)
                {
                    return false;
                }
                // The result is judged as in the copy routine: -1 fails, and anything else
                // succeeds.
                int result = Cyroto.Client.DACClient.UpdateRows100(changes);
                if (result != -1)
                {
                    if (IsAdd)
                    {
                        try
                        {
                            NormUtility.SetAutoNextValueWithoutIDRow(dd.Tables[0].TableName.ToUpper(), dd.Tables[0].Rows[0]["id"].ToString());
                        }
                        catch
                        {
                        }
                        try
                        {
                            NormUtility.SetGlobleColValue(dd.Tables[0].TableName.ToUpper(), dd.Tables[0].Rows[0]["id"].ToString());
                        }
                        catch
                        {
                        }
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 实现增加
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="cuRow"></param>
        private bool ExcuteAdd(DataSet dd, DataRow cuRow, string FromCol, string ToCol, DataSet RelationSet)
        {
            if (dd == null)
            {
                return false;
            }
            try
            {
                bool IsAdd = false;
                DataRow r;
                if (dd.Tables[0].Rows.Count == 0)
                {
                    IsAdd = true;
                    r = dd.Tables[0].NewRow();
                    r["ID"] = System.Guid.NewGuid().ToString();
                    // When no target exists, the source value starts the running total.
                    r[ToCol] = cuRow[FromCol];
                    dd.Tables[0].Rows.Add(r);

                    string SubTableName = dd.Tables[0].TableName.ToUpper();
                    string SubTableDesc = SubTableName;
                    DataRow[] FindRows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + SubTableName + "'");
                    if (FindRows.Length > 0)
                    {
                        SubTableDesc = FindRows[0]["DESCRIPTION"].ToString();
                    }

                    bool HaveParent = false;

                    string SCPT = GetParentID(SubTableName, out HaveParent);
                    if (string.IsNullOrEmpty(SCPT) && HaveParent)
                    {
                        MessageBoxs.ShowWarningMessage("没有选择【" + SubTableDesc + "】的上级数据，不能自动增加数据!");
                        return false;
                    }

                    r["SCPT"] = SCPT;

                    InitRowRelation(r, cuRow, FromCol, ToCol, RelationSet);
                }
                else
                {
                    r = dd.Tables[0].Rows[0];
                    try
                    {
                        DataColumn col = dd.Tables[0].Columns[ToCol];
                        if (col.DataType == typeof(int) || col.DataType == typeof(short)
                            || col.DataType == typeof(long) || col.DataType == typeof(decimal)
                            || col.DataType == typeof(double))
                        {
                            //获取已经存在数据
                            decimal OldValue = 0;
                            string o_value = r[ToCol].ToString();
                            if (!string.IsNullOrEmpty(o_value))
                            {
                                try
                                {
                                    OldValue = decimal.Parse(o_value);
                                }
                                catch
                                {
                                }
                            }
                            decimal CurValue = 0;
                            string c_value = cuRow[FromCol].ToString();
                            if (!string.IsNullOrEmpty(c_value))
                            {
                                try
                                {
                                    CurValue = decimal.Parse(c_value);
                                }
                                catch
                                {
                                }
                            }
                            // Same parsing as subtraction but summed: 10 plus 3 stores 13, and an
                            // empty old value plus 3 stores 3.
                            decimal TotalValue = CurValue + OldValue;
                            r[ToCol] = TotalValue;
                        }
                        else
                        {
                            MessageBox.Show("累加操作只支持数字类型的操作！");
                            return false;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
                DataSet changes = dd.GetChanges();
                if (changes == null)
                {
                    return false;
                }
                int result = Cyroto.Client.DACClient.UpdateRows100(changes);
                if (result != -1)
                {
                    if (IsAdd)
                    {
                        try
                        {
                            NormUtility.SetAutoNextValueWithoutIDRow(dd.Tables[0].TableName.ToUpper(), dd.Tables[0].Rows[0]["id"].ToString());
                        }
                        catch
                        {
                        }
                        try
                        {
                            NormUtility.SetGlobleColValue(dd.Tables[0].TableName.ToUpper(), dd.Tables[0].Rows[0]["id"].ToString());
                        }
                        catch
                        {
                        }
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        private string GetWhere(InputFlag flag, DataRow cuRow,DataSet d)
        {            
            DataRow[] Relations = d.Tables[0].Select("SUBTYPE = '@RELATION'");
            string ToTableWhere = "";
            foreach (DataRow r in Relations)
            {
                string FromTable = r["FROMTBL"].ToString();
                string ToTable = r["TOTBL"].ToString();
                string FromCol = r["FROMCOL"].ToString();
                string ToCol = r["TOCOL"].ToString();
                string SubType = r["SUBTYPE"].ToString();
                //验证
                if (flag.TableName != FromTable)
                {
                    return "";
                }
                if (!cuRow.Table.Columns.Contains(FromCol))
                {
                    return "";
                }
                ToTableWhere += ToTable + "." + ToCol + " = '" + cuRow[FromCol].ToString().Replace("'", "''") + "' AND ";
            }
            // Trim drops the trailing space, and TrimEnd strips the final A, N and D characters.
            // So "B.PID = 'x' AND B.T = 'o''k' AND " becomes "B.PID = 'x' AND B.T = 'o''k' ", and
            // no relations leave an empty string.
            ToTableWhere = ToTableWhere.Trim().TrimEnd("AND".ToCharArray());
            return ToTableWhere;
        }
        
        /// <summary>
        /// Get the From part of the where state ment but the canbe many table name
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private string GetFrom(DataSet d)
        {
            // Lists each TOTBL.TOCOL of all mappings, relations included. A column already present
            // in the comma-separated list is not added twice.
            DataRow[] Relations = d.Tables[0].Select("");
            string tocols = "";
            string fromtable = "";
            foreach (DataRow r in Relations)
            {
                string FromTable = r["FROMTBL"].ToString();
                string ToTable = r["TOTBL"].ToString();
                string FromCol = r["FROMCOL"].ToString();
                string ToCol = r["TOCOL"].ToString();
                string SubType = r["SUBTYPE"].ToString();
                string smallcol = ToTable + "." + ToCol + ",";
                if (tocols.IndexOf(smallcol) == -1)
                {
                    tocols += smallcol;
                }
                // The FROM table is the TOTBL of the last mapping row.
                fromtable = ToTable;
            }
            //add id and 系统编号
            string iscol = fromtable + ".ID,";
            if (tocols.IndexOf(iscol) == -1)
            {
                tocols += iscol;
            }
            //增加系统编号
            string codecol = fromtable + ".SYSTEM_DEFAULT_NORM_CODE,";
            if (tocols.IndexOf(codecol) == -1)
            {
                tocols += codecol;
            }

            string scolcol = fromtable + ".SCPT,";
            if (tocols.IndexOf(scolcol) == -1)
            {
                tocols += scolcol;
            }

            // With no mappings the table name is empty, and the empty result tells the caller to
            // stop.
            if (string.IsNullOrEmpty(fromtable))
            {
                return "";
            }
            // The trailing comma is removed, giving for example SELECT
            // B.QTY,B.ID,B.SYSTEM_DEFAULT_NORM_CODE,B.SCPT FROM B, to which the caller appends the
            // WHERE and ORDER BY.
            tocols = tocols.Trim().TrimEnd(",".ToCharArray());
            string select = "SELECT " + tocols + " FROM " + fromtable;
            return select;
        }
    }
}
