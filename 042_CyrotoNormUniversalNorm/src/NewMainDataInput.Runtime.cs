/*
 * Loads sheets of a data-entry form from filters built out of tree selections, and writes pending
 * cell edits back to the database. GetRelationWhere turns one tree node into a WHERE fragment for
 * one sheet. RefreshData joins fragments from the parent sheet's selected record, the navigation
 * tree, the dynamic tree and the caller's filter with AND, then loads the sheet through OpenData.
 * Saving walks SheetInputFlag, the per-sheet state shared by every method here: for each changed
 * cell it re-reads the row, converts the value to the column type and updates it. Add-ins get
 * @SELEDATA or @SAVEDATA events with @BEFORE and @AFTER around each step, and a handled @BEFORE
 * stops that step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.BizCommon;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using Cyroto.Common.Split;
using Cyroto.Common.ContextCache;
using Cyroto.Bases;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Runtime behaviour on top of NewDataInputDesigner. The properties below are the state shared
    /// by loading and saving, and each of them is copied into every AddInArgs sent to add-ins.
    /// </summary>
    public partial class NewDataInputRuntime : NewDataInputDesigner
    {
        /// <summary>
        /// 获取关系条件
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public virtual string GetRelationWhere(SheetView sheet, TreeNodeMouseClickEventArgs e)
        {
            // The node's Tag must be a Selection; any other tag gives null and the next line
            // throws. TypeFlag holds "@" plus a table name or one of the markers "@TOPNODE" and
            // "@DICTIONARY", ID holds the record key and Value the norm code.
            Selection selection = e.Node.Tag as Selection;//选择项
            // The top node stands for no filter, so callers get an empty string and add nothing.
            if (selection.TypeFlag == "@TOPNODE") return "";
            // Removing every "@" turns "@ORDERS" into "ORDERS". "@DICTIONARY" becomes
            // "DICTIONARY", so dictionary nodes also pass the empty-name check below.
            string ParentTable = selection.TypeFlag.Replace("@", "");//父表
            string ChildTable = NormUtility.GetTableName(sheet);//子表
            string KeyValue = selection.ID;
            // The sheet must have a flag or the indexer throws. flag.TableName is passed as the
            // item code for the configured-relation lookup.
            InputFlag flag = this.SheetInputFlag[sheet];
            string ITEM_CODE = flag.TableName;
            // Without both table names no relation can be built, so no filter is returned.
            if (string.IsNullOrEmpty(ChildTable) || string.IsNullOrEmpty(ParentTable)) return "";

            if (selection.TypeFlag != "@DICTIONARY")
            {
                // When ISParentTbl reports the child as a sub-table of the parent, the same
                // builder RefreshData uses for child sheets makes the filter from the node's ID
                // and norm code.
                bool ISAllSubTable = NormUtility.ISParentTbl(ChildTable, ParentTable);
                if (ISAllSubTable)
                {
                    return GetAllSubWhere(sheet, ChildTable, ParentTable, KeyValue, selection.Value);
                }
                // A node of the sheet's own table selects that node and its descendants by
                // norm-code prefix. For example, Value "01" gives LIKE '01%', which matches 01,
                // 0101 and 0102. Single quotes are doubled, so O'K is sent as O''K.
                if (ChildTable == ParentTable)//树扩展
                {
                    return ChildTable + ".ID IN (select ID from " + ChildTable + " where SYSTEM_DEFAULT_NORM_CODE LIKE '" + (selection.Value ?? "").Replace("'", "''") + "%')";
                }

                // The relation configured in AllRelationTree for this item code wins whenever
                // isTrueRelation comes back true. Its fragment is then returned as is.
                string ChildCode = selection.Code;
                bool isTrueRelation = false;
                string where = "";
                where = NormUtility.GetUpperRelationWhere(AutoItems.AllRelationTree, ITEM_CODE, ParentTable, ChildCode, out isTrueRelation);
                if (isTrueRelation)
                {
                    return where;
                }
                // Otherwise, when the child table references the parent, the parent row is read by
                // key and GetREFParentWhere builds the filter from its values. A parent row that
                // no longer exists gives no filter.
                bool HaveRef = NormUtility.HaveRef(ChildTable, ParentTable);
                if (HaveRef)
                {
                    DataRow row = NormUtility.GetDataRow(ParentTable, KeyValue);
                    if (row == null)
                    {
                        return "";
                    }
                    where = NormUtility.GetREFParentWhere(ChildTable, ParentTable, row);
                    return where;
                }
            }
            else
            {
                // Dictionary nodes carry the caption in Code and the code in Flag.
                // GetDicWhereByCode combines them with the sheet's REFS.
                string Caption = selection.Code;
                string Code = selection.Flag;
                return NormUtility.GetDicWhereByCode(sheet, flag.REFS, Code, Caption);
            }
            // A table node that matches no sub-table, same-table, configured or reference relation
            // gives no filter.
            return "";
        }


        /// <summary>
        /// 将数据绑到编辑区
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="r"></param>
        public virtual void BindGridDataRow(SheetView sheet, DataRow r)
        {
            if (sheet == null) return;
            // Only GRID sheets are filled; CELL sheets are left unchanged.
            ViewType viewtype = NormUtility.GetViewType(sheet);
            if (viewtype != ViewType.GRID)
            {
                return;
            }
            // Each norm column tag supplies the target column Y in the active row. Columns that r
            // lacks are skipped, so those cells keep their current value.
            List<INormTager> tags = NormUtility.GetNormColumns(sheet);
            int Row = sheet.ActiveRowIndex;
            for (int i = 0; i < tags.Count; i++)
            {
                string TABLENAME = tags[i].TABLENAME;
                string DISPTYPE = tags[i].DISPTYPE;
                string COLNAME = tags[i].COLNAME;
                string DataID = r["ID"].ToString();
                int X = Row;
                int Y = tags[i].Y;
                if (r.Table.Columns.Contains(COLNAME)) sheet.Cells[X, Y].Value = r[COLNAME];

            }
        }

        /// <summary>
        /// Reports whether the sheet currently shows a record. CELL views use Tool.DataID; grid
        /// views read the ID from the active row's third-from-last column, which needs at least one
        /// row and four columns. Sheets without a flag and empty IDs give false.
        /// </summary>
        protected virtual bool CheckDataOpened(SheetView sheet)
        {
            if (!this.SheetInputFlag.ContainsKey(sheet)) return false;
            InputFlag flag = this.SheetInputFlag[sheet];
            ViewType viewtype = NormUtility.GetViewType(sheet);
            string DataID = "";
            if (viewtype == ViewType.CELL)
            {
                DataID = flag.Tool.DataID;
            }
            else
            {
                if (sheet.Rows.Count > 0 && sheet.ColumnCount > 3)
                {
                    DataID = sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 3].Text;
                }
            }
            if (string.IsNullOrEmpty(DataID)) return false;
            return true;
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="Tree">树</param>
        /// <param name="sheet">Sheet</param>
        /// <param name="ShowMess">是否对话窗口</param>
        /// <param name="ReloadSubDataIfHaveLoaded">已经加载过会否加载</param>
        /// <param name="where">条件</param>
        protected virtual void RefreshData(TreeView Tree, SheetView sheet, bool ShowMess,
            bool ReloadSubDataIfHaveLoaded, string where,bool CareNavTree)
        {
            // A top-level table combines the navigation filter (when CareNavTree is set), the
            // dynamic-tree filter and where. A child table starts from the parent sheet's selected
            // record. Parts are joined as "(A) AND (B)", and empty parts are skipped.
            try
            {
                // Saving stays locked while the load runs. It is unlocked on the normal exits and
                // in the catch at the end.
                LockSave();

                ToolTipUtility.ShowTip("正在加载数据，请稍后...");

                InputFlag flag = this.SheetInputFlag[sheet];
                string TableName = flag.TableName;
                // Only the first node found is used to decide between top-level and child. A table
                // that is absent from the tree gives no nodes, and nothing is loaded.
                List<TreeNode> nodes = NormUtility.GetNodes(this.TableRelationTree, TableName);//获取该表所有的树节点

                if (nodes.Count == 0)
                {
                    ToolTipUtility.CloseTip();
                    UnLockSave();
                    return;
                }
                string relationWhere = "";
                if (nodes[0].Parent == null)//如果是顶级节点
                {
                    relationWhere = "";//不处理
                    if (CareNavTree)
                    {
                        //查询之前先查询下导航树的选中节点
                        if (this.NavigateTree.SelectedNode != null)
                        {
                            // A left double-click event is built for the selected node so
                            // GetRelationWhere can be reused. GetRelationWhere reads only e.Node,
                            // so the mouse position does not affect the result.
                            TreeNodeMouseClickEventArgs e1 = new TreeNodeMouseClickEventArgs(NavigateTree.SelectedNode, MouseButtons.Left, 2, MousePosition.X, MousePosition.Y);
                            string nodeWhere = GetRelationWhere(sheet, e1);
                            if (relationWhere == "")
                            {
                                relationWhere = nodeWhere;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(nodeWhere))
                                {
                                    relationWhere = "(" + relationWhere + ") AND (" + nodeWhere + ")";
                                }
                            }
                        }
                    }

                    // When Tree has no selection, or the user answers No, control falls to the
                    // block after this one, which loads with where alone; the navigation filter
                    // computed above is then not used.
                    if (Tree != null && Tree.SelectedNode != null)
                    {
                        DialogResult result = DialogResult.Yes;
                        if (ShowMess)//显示对话框
                        {
                            // Yes keeps the tree selection as a filter; No shows all rows, limited
                            // only by where.
                            result = Bases.ClassBases.MessageBoxs.ShowYesNoAskMessage(
                                   "您在导航树上选中了节点【" + Tree.SelectedNode.Text + "】，您是否把该节点当作筛选条件？点击“是”按照【" + Tree.SelectedNode.Text + "】为条件筛选，点击“否”显示全部数据。");
                        }
                        if (result == DialogResult.Yes)
                        {
                            // The dynamic tree filters only the sheet stored in its Tag.
                            if (Tree != null && Tree == this.DynamicTree && this.DynamicTree.SelectedNode != null)
                            {
                                SheetView vw = this.DynamicTree.Tag as SheetView;
                                if (sheet == vw)
                                {
                                    TreeNodeMouseClickEventArgs e1 = new TreeNodeMouseClickEventArgs(DynamicTree.SelectedNode, MouseButtons.Left, 2, MousePosition.X, MousePosition.Y);
                                    string nodeWhere = GetRelationWhere(sheet, e1);
                                    if (relationWhere == "")
                                    {
                                        relationWhere = nodeWhere;
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(nodeWhere))
                                        {
                                            relationWhere = "(" + relationWhere + ") AND (" + nodeWhere + ")";
                                        }
                                    }
                                }
                            }

                            // The caller's filter is added last. For example, "T.ID IN (...)" plus
                            // "T.X=1" becomes "(T.ID IN (...)) AND (T.X=1)".
                            if (relationWhere == "")
                            {
                                relationWhere = where;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(where))
                                {
                                    relationWhere = "(" + relationWhere + ") AND (" + where + ")";
                                }

                            }

                            //插入事件
                            try
                            {
                                // Before the load, add-ins see the final filter in FilterWhere and
                                // can set Handled to cancel the load. Exceptions they throw are
                                // caught, and the load goes ahead.
                                AddInArgs nohandle = new AddInArgs();
                                nohandle.ActiveCell = this.ActiveCell;
                                nohandle.sheet = sheet;
                                nohandle.SheetViewTableRelations = SheetViewTableRelations;
                                nohandle.TableSheetViewRelations = TableSheetViewRelations;
                                nohandle.TableRelationTree = TableRelationTree;
                                nohandle.AllTableRelationTree = AutoItems.AllRelationTree;
                                nohandle.SheetInputFlag = SheetInputFlag;
                                nohandle.MainCell = this.MainCell;
                                nohandle.SubCell = this.SubCell;
                                nohandle.DataEditStatus = this.DataEditStatus;
                                nohandle.Sender = this;
                                nohandle.GUID = this.GUID;
                                nohandle.BizID = this.BizID;
                                nohandle.ViewID = ViewID;
                                nohandle.DataID = flag.Tool.DataID;
                                nohandle.flag = flag;
                                nohandle.FilterWhere = relationWhere;


                                this.OnInvokeDLLAddIn(nohandle, "@SYSEVENT",
                          "@SELEDATA", "@BEFORE");
                                if (nohandle.Handled) { ToolTipUtility.CloseTip(); UnLockSave(); return; }
                            }
                            catch
                            {
                            }
                            //插入

                            OpenData(sheet, relationWhere);

                            //插入事件
                            try
                            {
                                // After-load event: a new AddInArgs is built with the same values,
                                // so changes an add-in made to the first one do not carry over.
                                AddInArgs nohandle = new AddInArgs();
                                nohandle.ActiveCell = this.ActiveCell;
                                nohandle.sheet = sheet;
                                nohandle.SheetViewTableRelations = SheetViewTableRelations;
                                nohandle.TableSheetViewRelations = TableSheetViewRelations;
                                nohandle.TableRelationTree = TableRelationTree;
                                nohandle.AllTableRelationTree = AutoItems.AllRelationTree;
                                nohandle.SheetInputFlag = SheetInputFlag;
                                nohandle.MainCell = this.MainCell;
                                nohandle.SubCell = this.SubCell;
                                nohandle.DataEditStatus = this.DataEditStatus;
                                nohandle.Sender = this;
                                nohandle.GUID = this.GUID;
                                nohandle.BizID = this.BizID;
                                nohandle.ViewID = ViewID;
                                nohandle.DataID = flag.Tool.DataID;
                                nohandle.flag = flag;
                                nohandle.FilterWhere = relationWhere;

                                this.OnInvokeDLLAddIn(nohandle, "@SYSEVENT",
                          "@SELEDATA", "@AFTER");
                                if (nohandle.Handled) { ToolTipUtility.CloseTip(); UnLockSave(); return; }
                            }
                            catch
                            {
                            }
                            //插入

                            UnLockSave();

                            // This branch returns here, so it closes the tip and unlocks saving
                            // itself. The shared exit at the end of the method is not reached.
                            ToolTipUtility.CloseTip();

                            return;
                        }
                    }
                    // Reached when no tree selection applies. The caller's where is the whole
                    // filter, both for add-ins and for OpenData.
                    try
                    {
                        AddInArgs nohandle = new AddInArgs();
                        nohandle.ActiveCell = this.ActiveCell;
                        nohandle.sheet = sheet;
                        nohandle.SheetViewTableRelations = SheetViewTableRelations;
                        nohandle.TableSheetViewRelations = TableSheetViewRelations;
                        nohandle.TableRelationTree = TableRelationTree;
                        nohandle.AllTableRelationTree = AutoItems.AllRelationTree;
                        nohandle.SheetInputFlag = SheetInputFlag;
                        nohandle.MainCell = this.MainCell;
                        nohandle.SubCell = this.SubCell;
                        nohandle.DataEditStatus = this.DataEditStatus;
                        nohandle.Sender = this;
                        nohandle.GUID = this.GUID;
                        nohandle.BizID = this.BizID;
                        nohandle.ViewID = ViewID;
                        nohandle.DataID = flag.Tool.DataID;
                        nohandle.flag = flag;
                        nohandle.FilterWhere = where;


                        this.OnInvokeDLLAddIn(nohandle, "@SYSEVENT",
                  "@SELEDATA", "@BEFORE");
                        if (nohandle.Handled) { ToolTipUtility.CloseTip(); UnLockSave(); return; }
                    }
                    catch
                    {
                    }
                    //插入

                    OpenData(sheet, where);

                    //插入事件
                    try
                    {
                        AddInArgs nohandle = new AddInArgs();
                        nohandle.ActiveCell = this.ActiveCell;
                        nohandle.sheet = sheet;
                        nohandle.SheetViewTableRelations = SheetViewTableRelations;
                        nohandle.TableSheetViewRelations = TableSheetViewRelations;
                        nohandle.TableRelationTree = TableRelationTree;
                        nohandle.AllTableRelationTree = AutoItems.AllRelationTree;
                        nohandle.SheetInputFlag = SheetInputFlag;
                        nohandle.MainCell = this.MainCell;
                        nohandle.SubCell = this.SubCell;
                        nohandle.DataEditStatus = this.DataEditStatus;
                        nohandle.Sender = this;
                        nohandle.GUID = this.GUID;
                        nohandle.BizID = this.BizID;
                        nohandle.ViewID = ViewID;
                        nohandle.DataID = flag.Tool.DataID;
                        nohandle.flag = flag;
                        nohandle.FilterWhere = where;

                        this.OnInvokeDLLAddIn(nohandle, "@SYSEVENT",
                  "@SELEDATA", "@AFTER");
                        if (nohandle.Handled) { ToolTipUtility.CloseTip(); UnLockSave(); return; }
                    }
                    catch
                    {
                    }
                    //插入
                }
                else
                {
                    // The parent node's Name is the parent table. The first sheet of that table
                    // (held in gonggao) supplies the selected parent record.
                    string temp = nodes[0].Parent.Name;//父节点的表名
                    List<SheetView> sheets = this.TableSheetViewRelations[temp];//父节点表相联的SheetView
                    // A parent table with no sheets leaves nothing to filter by, so nothing is
                    // loaded.
                    if (sheets.Count == 0) { ToolTipUtility.CloseTip(); UnLockSave(); return; }
                    SheetView gonggao = sheets[0];//默认公告栏
                    InputFlag fg = this.SheetInputFlag[gonggao];
                    string 父表ID = "";//选中主表编辑区行的ID
                    string 父表规范码 = "";
                    ViewType vt = fg.InputType;
                    // CELL view: the ID is Tool.DataID, and its norm code is looked up in the
                    // first table of SheetData. Grid view: the ID and norm code come from the
                    // active row's third-from-last and second-from-last columns.
                    if (vt == ViewType.CELL)
                    {
                        父表ID = fg.Tool.DataID;
                        DataRow[] rs = fg.Tool.SheetData.Tables[0].Select("ID  = '" + 父表ID + "'");
                        if (rs.Length > 0)
                        {
                            父表规范码 = rs[0]["SYSTEM_DEFAULT_NORM_CODE"].ToString();
                        }
                    }
                    else
                    {
                        父表ID = gonggao.Cells[gonggao.ActiveRowIndex, gonggao.ColumnCount - 3].Text;
                        父表规范码 = gonggao.Cells[gonggao.ActiveRowIndex, gonggao.ColumnCount - 2].Text;
                    }
                    // Unless a reload is forced, a sheet already loaded for the same non-empty
                    // parent ID is left as it is. Tool.ParentID is set after each load below.
                    if (!ReloadSubDataIfHaveLoaded)
                    {
                        //判断是否已经加载了，如果已经加载过了并且是相同的依据，则不加载
                        if (flag.Tool.ParentID == 父表ID && !string.IsNullOrEmpty(flag.Tool.ParentID))
                        {
                            //已经加载了，则返回
                            ToolTipUtility.CloseTip();
                            UnLockSave();
                            return;
                        }
                    }
                    // No parent record is selected. "1<>1" is false for every row, so the sheet is
                    // loaded empty instead of showing all rows.
                    if (string.IsNullOrEmpty(父表ID))
                    {
                        OpenData(sheet, "1<>1");
                        ToolTipUtility.CloseTip();
                        UnLockSave();
                        return;
                    }
                    string ChildTable = NormUtility.GetTableName(sheet);
                    // The base filter ties this child sheet to the selected parent record by
                    // parent table, ID and norm code.
                    relationWhere = GetAllSubWhere(sheet, ChildTable, temp, 父表ID, 父表规范码);

                    if (CareNavTree)
                    {
                        //查询之前先查询下导航树的选中节点
                        if (this.NavigateTree.SelectedNode != null)
                        {
                            TreeNodeMouseClickEventArgs e1 = new TreeNodeMouseClickEventArgs(NavigateTree.SelectedNode, MouseButtons.Left, 2, MousePosition.X, MousePosition.Y);
                            string nodeWhere = GetRelationWhere(sheet, e1);
                            if (relationWhere == "")
                            {
                                relationWhere = nodeWhere;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(nodeWhere))
                                {
                                    relationWhere = "(" + relationWhere + ") AND (" + nodeWhere + ")";
                                }
                            }
                        }
                    }

                    // This branch asks no question: the dynamic tree's selection is applied
                    // whenever Tree is the dynamic tree and its Tag is this sheet.
                    if (Tree != null && Tree == this.DynamicTree && this.DynamicTree.SelectedNode != null)
                    {
                        SheetView vw = this.DynamicTree.Tag as SheetView;
                        if (sheet == vw)
                        {
                            TreeNodeMouseClickEventArgs e1 = new TreeNodeMouseClickEventArgs(DynamicTree.SelectedNode, MouseButtons.Left, 2, MousePosition.X, MousePosition.Y);
                            string nodeWhere = GetRelationWhere(sheet, e1);
                            if (relationWhere == "")
                            {
                                relationWhere = nodeWhere;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(nodeWhere))
                                {
                                    relationWhere = "(" + relationWhere + ") AND (" + nodeWhere + ")";
                                }
                            }
                        }
                    }

                    if (relationWhere == "")
                    {
                        relationWhere = where;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(where))
                        {
                            relationWhere = "(" + relationWhere + ") AND (" + where + ")";
                        }

                    }

                    //插入事件
                    try
                    {
                        // Before-load event for a child sheet. Setting Handled cancels the load
                        // and also leaves Tool.ParentID unchanged.
                        AddInArgs nohandle = new AddInArgs();
                        nohandle.ActiveCell = this.ActiveCell;
                        nohandle.sheet = sheet;
                        nohandle.SheetViewTableRelations = SheetViewTableRelations;
                        nohandle.TableSheetViewRelations = TableSheetViewRelations;
                        nohandle.TableRelationTree = TableRelationTree;
                        nohandle.AllTableRelationTree = AutoItems.AllRelationTree;
                        nohandle.SheetInputFlag = SheetInputFlag;
                        nohandle.MainCell = this.MainCell;
                        nohandle.SubCell = this.SubCell;
                        nohandle.DataEditStatus = this.DataEditStatus;
                        nohandle.Sender = this;
                        nohandle.GUID = this.GUID;
                        nohandle.BizID = this.BizID;
                        nohandle.ViewID = ViewID;
                        nohandle.DataID = flag.Tool.DataID;
                        nohandle.flag = flag;
                        nohandle.FilterWhere = relationWhere;

                        this.OnInvokeDLLAddIn(nohandle, "@SYSEVENT",
                  "@SELEDATA", "@BEFORE");
                        if (nohandle.Handled) { ToolTipUtility.CloseTip(); UnLockSave(); return; }
                    }
                    catch
                    {
                    }
                    //插入
                    OpenData(sheet, relationWhere);

                    //插入事件
                    try
                    {
                        // After-load event, built fresh with the same filter.
                        AddInArgs nohandle = new AddInArgs();
                        nohandle.ActiveCell = this.ActiveCell;
                        nohandle.sheet = sheet;
                        nohandle.SheetViewTableRelations = SheetViewTableRelations;
                        nohandle.TableSheetViewRelations = TableSheetViewRelations;
                        nohandle.TableRelationTree = TableRelationTree;
                        nohandle.AllTableRelationTree = AutoItems.AllRelationTree;
                        nohandle.SheetInputFlag = SheetInputFlag;
                        nohandle.MainCell = this.MainCell;
                        nohandle.SubCell = this.SubCell;
                        nohandle.DataEditStatus = this.DataEditStatus;
                        nohandle.Sender = this;
                        nohandle.GUID = this.GUID;
                        nohandle.BizID = this.BizID;
                        nohandle.ViewID = ViewID;
                        nohandle.DataID = flag.Tool.DataID;
                        nohandle.flag = flag;
                        nohandle.FilterWhere = relationWhere;

                        this.OnInvokeDLLAddIn(nohandle, "@SYSEVENT",
                  "@SELEDATA", "@AFTER");
                        if (nohandle.Handled) { ToolTipUtility.CloseTip(); UnLockSave(); return; }
                    }
                    catch
                    {
                    }
                    //插入
                    flag.Tool.ParentID = 父表ID;
                    // Recording the parent ID is what lets a later call without
                    // ReloadSubDataIfHaveLoaded skip loading for the same parent.
                    this.SheetInputFlag[sheet] = flag;
                }
                // Shared exit for the top-level path without a tree selection and for the child
                // path.
                ToolTipUtility.CloseTip();
                
                UnLockSave();
            }
            catch
            {
                // A failed load still closes the tip and unlocks saving.
                ToolTipUtility.CloseTip();
                UnLockSave();
            }
        }

        /// <summary>
        /// Picks the sheet to load. The dynamic tree's tagged sheet is used when Tree is the
        /// dynamic tree; otherwise the active sheet of MainCell, then of SubCell. When none is
        /// found, nothing is loaded.
        /// </summary>
        protected virtual void RefreshData(TreeView Tree, bool ShowMess,
            bool ReloadSubDataIfHaveLoaded, string where,bool CareNavTree)
        {
            SheetView vw = null;
            if (Tree != null && Tree == this.DynamicTree && Tree.Tag is SheetView)
            {
                vw = Tree.Tag as SheetView;
            }
            if (vw == null)
            {
                if (this.MainCell != null)
                {
                    vw = this.MainCell.CellActiveSheet;
                }
                else
                {
                    if (this.SubCell != null)
                    {
                        vw = this.SubCell.CellActiveSheet;
                    }
                }
            }
            if (vw == null) return;
            RefreshData(Tree, vw, ShowMess, ReloadSubDataIfHaveLoaded, where, CareNavTree);
        }

        /// <summary>
        /// The parameterless save always reports success in a message box.
        /// </summary>
        protected override void Save()
        {
            Save(true);
        }
        protected virtual void Save(bool ShowMessage)
        {
            SaveDataEdit(ShowMessage);
        }

        /// <summary>
        /// True only when the flag has at least one pending change; a null DataChanges counts as
        /// none.
        /// </summary>
        protected bool CheckEdit(InputFlag flag)
        {
            if (flag.DataChanges != null && flag.DataChanges.Count > 0) return true;
            return false;
        }

        /// <summary>
        /// The keys are copied to an array first because SaveDataEdit(InputFlag) assigns
        /// SheetInputFlag[sheet], and changing a dictionary while enumerating its Keys throws. Any
        /// sheet returning -1 gives a single warning at the end. Sheets with nothing to save return
        /// 0 and count as success.
        /// </summary>
        protected virtual void SaveDataEdit(bool ShowMessage)
        {
            SheetView[] vs = new SheetView[this.SheetInputFlag.Count];
            this.SheetInputFlag.Keys.CopyTo(vs, 0);
            bool r = true;
            for (int i = 0; i < vs.Length; i++)
            {
                int result = SaveDataEdit(this.SheetInputFlag[vs[i]]);
                if (result == -1)
                {
                    r = false;
                }
            }
            if (!r)
            {
                Bases.ClassBases.MessageBoxs.ShowWarningMessage("保存有失败的情况，数据可能没有正确保存到数据库");
            }
            else
            {
                if (ShowMessage)
                {
                    Bases.ClassBases.MessageBoxs.ShowInfoMessage("数据保存成功！");
                }
            }
        }

        /// <summary>
        /// Returns 0 when nothing is pending or an add-in handled a save before it ran. It returns
        /// 1 when every update went through, and -1 when an update reported -1 or an exception
        /// ended the method.
        /// </summary>
        protected virtual int SaveDataEdit(InputFlag flag)
        {
            try
            {

                if (flag.DataChanges == null || flag.DataChanges.Count == 0) return 0;
                SheetView sheet = flag.Sheet;
                string[] changCells = new string[flag.DataChanges.Count];
                flag.DataChanges.Keys.CopyTo(changCells, 0);
                // Each changed cell costs its own select and its own update, so more than one
                // pending change brings up a warning before saving.
                if (changCells.Length > 1)
                {
                    Bases.ClassBases.MessageBoxs.ShowWarningMessage("表单有误，运行效率会很低！");
                }
                bool r = true;
                for (int i = 0; i < changCells.Length; i++)
                {
                    string cell = changCells[i];
                    // A key reads TABLE#COL#DataID#X#Y, with X and Y the cell's row and column in
                    // the sheet. For example, "ORDERS#QTY#a1#3#5" updates QTY of record a1 and
                    // reports cell [3,5] to add-ins. Keys with fewer than five parts are skipped.
                    string[] keyParts = Spliter.SplitString(cell, "#");
                    if (keyParts.Length < 5) continue;
                    string TABLE = keyParts[0];
                    string COL = keyParts[1];
                    string DataID = keyParts[2];
                    // A non-numeric X or Y throws, and the outer catch returns -1 without saving
                    // the remaining cells.
                    int X = int.Parse(keyParts[3]);
                    int Y = int.Parse(keyParts[4]);
                    object value = flag.DataChanges[cell];
                    if (value == null) value = DBNull.Value;
                    // Only ID and the changed column are read, so the returned row can be edited
                    // in place and written back. Quotes in the ID are doubled.
                    string str = @"select ID," + COL + " FROM " + TABLE + " WHERE ID = '" + DataID.Replace("'", "''") + "'";
                    DataSet set = DACClient.GetDataSet(str);
                    if (set == null) continue;
                    Type type = set.Tables[0].Columns[COL].DataType;
                    object convertvalue = value;
                    // On a failed conversion, DateTime columns get DBNull for an empty value and
                    // otherwise skip the cell and mark the save as failed, numeric columns get
                    // 0, and byte[] and all other types get DBNull. For example, "abc" in an int
                    // column is saved as 0, and so is a cleared numeric cell, because DBNull does
                    // not convert to int.
                    try
                    {
                        convertvalue = Convert.ChangeType(value, type);
                    }
                    catch
                    {
                        if (type == typeof(DateTime))
                        {
                            if (value is DBNull || (value is string && ((string)value).Trim() == ""))
                            {
                                convertvalue = DBNull.Value;
                            }
                            else
                            {
                                r = false;
                                continue;
                            }
                        }
                        else if (type == typeof(byte[]))
                        {
                            convertvalue = DBNull.Value;
                        }
                        else if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(decimal) || type == typeof(double))
                        {
                            convertvalue = 0;
                        }
                        else
                        {
                            convertvalue = DBNull.Value;
                        }
                    }
                    
                    if (set.Tables[0].Rows.Count == 0)
                    {
                        DataRow row = set.Tables[0].NewRow();
                        row["ID"] = DataID;
                        row[COL] = convertvalue;
                        set.Tables[0].Rows.Add(row);
                    }
                    else
                    {
                        DataRow row = set.Tables[0].Rows[0];
                        row[COL] = convertvalue;
                    }

                    //插入事件
                    try
                    {
                        // Per-cell before-save event carrying the converted value. Handled returns
                        // 0 at once, so this change and the ones after it stay in DataChanges.
                        AddInArgs nohandle = new AddInArgs();
                        nohandle.ActiveCell = this.ActiveCell;
                        nohandle.sheet = sheet;
                        nohandle.SheetViewTableRelations = SheetViewTableRelations;
                        nohandle.TableSheetViewRelations = TableSheetViewRelations;
                        nohandle.TableRelationTree = TableRelationTree;
                        nohandle.AllTableRelationTree = AutoItems.AllRelationTree;
                        nohandle.SheetInputFlag = SheetInputFlag;
                        nohandle.MainCell = this.MainCell;
                        nohandle.SubCell = this.SubCell;
                        nohandle.DataEditStatus = this.DataEditStatus;
                        nohandle.Sender = this;
                        nohandle.GUID = this.GUID;
                        nohandle.BizID = this.BizID;
                        nohandle.ViewID = ViewID;
                        nohandle.DataID = DataID;
                        nohandle.flag = flag;
                        nohandle.ChangedCell = sheet.Cells[X, Y];
                        nohandle.CellValue = convertvalue;

                        this.OnInvokeDLLAddIn(nohandle, "@SYSEVENT",
                  "@SAVEDATA", "@BEFORE");
                        if (nohandle.Handled) return 0;

                    }
                    catch
                    {
                    }
                    //插入

                    string disptype = BizCommon.GetColDispType(TABLE, COL);
                    // Binary display types are written by SaveBinaryData instead of the DataSet
                    // update, with null or DBNull written as an empty array. A -1 result marks the
                    // save as failed and moves on to the next cell. No after-save event is sent on
                    // this path.
                    if (disptype == "IMAGEUSER" || disptype == "BIGBINARY" || disptype=="PICTURE")
                    {
                        if (convertvalue is Byte[])
                        {
                            byte[] buffer = convertvalue as Byte[];
                            string rowid = set.Tables[0].Rows[0]["ID"].ToString();
                            int newstate = DataUtility.SaveBinaryData(TABLE, "ID", DataID, COL, buffer, 10240);
                            if (newstate == -1) { r = false; continue; }
                            // Marks the sheet's loaded data as unchanged once the column is
                            // stored.
                            flag.Tool.SheetData.AcceptChanges();
                        }
                        else if (convertvalue is System.DBNull || convertvalue == null)
                        {
                            byte[] buffer = new byte[0];
                            int newstate = DataUtility.SaveBinaryData(TABLE, "ID", DataID, COL, buffer, 10240);
                            if (newstate == -1) { r = false; continue; }
                            flag.Tool.SheetData.AcceptChanges();
                        }
                    }
                    else if (disptype == "BIGTEXT")
                    {
                        // Long text goes through SaveTextData; DBNull or null is written as an
                        // empty string. As with binary data, no after-save event is sent.
                        if (convertvalue is string)
                        {
                            string strvalue = convertvalue.ToString();
                            int newstate = DataUtility.SaveTextData(TABLE, "ID", DataID, COL, strvalue, 10240);
                            if (newstate == -1) { r = false; continue; }
                            flag.Tool.SheetData.AcceptChanges();
                        }
                        else if (convertvalue is System.DBNull || convertvalue == null)
                        {
                            string strvalue = "";
                            int newstate = DataUtility.SaveTextData(TABLE, "ID", DataID, COL, strvalue, 10240);
                            if (newstate == -1) { r = false; continue; }
                            flag.Tool.SheetData.AcceptChanges();
                        }
                        
                    }
                    else
                    {
                        // All other columns are written through the edited DataSet. A state of -1
                        // marks this sheet's save as failed, and the after-save event gets the
                        // state, returning it at once when Handled is set.
                        int state = DACClient.UpdateRows100(set);
                        //插入事件
                        try
                        {
                            AddInArgs nohandle = new AddInArgs();
                            nohandle.ActiveCell = this.ActiveCell;
                            nohandle.sheet = sheet;
                            nohandle.SheetViewTableRelations = SheetViewTableRelations;
                            nohandle.TableSheetViewRelations = TableSheetViewRelations;
                            nohandle.TableRelationTree = TableRelationTree;
                            nohandle.AllTableRelationTree = AutoItems.AllRelationTree;
                            nohandle.SheetInputFlag = SheetInputFlag;
                            nohandle.MainCell = this.MainCell;
                            nohandle.SubCell = this.SubCell;
                            nohandle.DataEditStatus = this.DataEditStatus;
                            nohandle.Sender = this;
                            nohandle.GUID = this.GUID;
                            nohandle.BizID = this.BizID;
                            nohandle.ViewID = ViewID;
                            nohandle.DataID = DataID;
                            nohandle.flag = flag;
                            nohandle.ChangedCell = sheet.Cells[X, Y];
                            nohandle.CellValue = convertvalue;

                            this.OnInvokeDLLAddIn(nohandle, "@SYSEVENT",
                      "@SAVEDATA", "@AFTER");
                            if (nohandle.Handled) return state;

                        }
                        catch
                        {
                        }
                        if (state == -1) r = false;
                    }
                }
                // Every pending change is dropped here, including cells skipped above, and the
                // sheet's data is marked unchanged. The flag is then written back to the
                // dictionary.
                flag.DataChanges = new Dictionary<string, object>();
                flag.Tool.SheetData.AcceptChanges();
                this.SheetInputFlag[sheet] = flag;
                if (r) return 1;
                return -1;
            }
            catch
            {
                return -1;
            }
        }

    }
}
