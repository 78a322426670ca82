/*
 * Creates a new record in a data-entry sheet and loads filtered records back into the sheets and a
 * detail grid. NewData resolves the parent record first. It checks the relation tree, then the
 * navigation tree, then the dictionary's parent tables, asking the user to pick when needed. It
 * then enforces the one-to-one rule, builds a row with a GUID and hierarchical code, places it in
 * the grid or cell sheet, saves it, writes the parent link, and fills reference values, auto
 * numbers and global values. Add-ins are called before and after, and a handled "before" call
 * cancels creation. OpenData combines a caller's filter with the selected parent's filter, queries
 * the table ordered by code, and rebinds the sheet and the detail grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Security.Policy;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Client;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using Cyroto.Projects.RailwayCell;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class NewDataInputRuntime : NewDataInputDesigner
    {
        /// <summary>
        /// 新建数据，只能新增主sheet页数据
        /// </summary>
        /// <param name="sheet">新建的数据所在到的表单</param>
        public void NewData(SubToolBar tool,SheetView sheet,bool AddSubData)
        {
            // A null sheet is ignored silently; the two lookups below must both succeed because
            // SheetInputFlag and SheetViewTableRelations are indexed directly further down.
            if (sheet==null)
            {
                return;
            }
            if (!SheetInputFlag.ContainsKey(sheet))
            {
                MessageBoxs.ShowWarningMessage("有错误，无法新建数据");
                return;
            }
            if (!this.SheetViewTableRelations.ContainsKey(sheet))
            {
                MessageBoxs.ShowWarningMessage("有错误，无法新建数据");
                return;
            }

            // The sheet's spread control is enabled before anything else, so it stays enabled even
            // if a later check cancels creation.
            FarPoint.Win.Spread.FpSpread spread = NormUtility.GetFPSpread(sheet);
            if (spread != null)
            {
                spread.Enabled = true;
            }

            // These three values stay empty unless a parent is found; when both ParentTableName
            // and ParentID end up set, the parent row is loaded and later used to copy reference
            // values into the new row.
            string ParentID = "";
            string ParentTableName = "";
            DataRow ParentRow = null;

            string TableName = this.SheetViewTableRelations[sheet];
            InputFlag flag = SheetInputFlag[sheet];

            //外部动作：before
            try
            {
                //新建之前
                AddInArgs args = new AddInArgs();
                // The add-in receives the form's relation maps, sheets and current DataID so it
                // can inspect or replace the default creation; an exception thrown by the add-in
                // is swallowed and creation continues.
                args.ActiveCell = this.ActiveCell;
                args.sheet = sheet;
                args.SheetViewTableRelations = this.SheetViewTableRelations;
                args.TableSheetViewRelations = this.TableSheetViewRelations;
                args.TableRelationTree = this.TableRelationTree;
                args.AllTableRelationTree = AutoItems.AllRelationTree;
                args.SheetInputFlag = this.SheetInputFlag;
                args.MainCell = MainCell;
                args.SubCell = SubCell;
                args.DataEditStatus = this.DataEditStatus;
                args.Sender = this;
                args.GUID = base.GUID;
                args.BizID = base.BizID;
                args.ViewID = this.ViewID;
                args.DataID = flag.Tool.DataID;
                args.flag = flag;
                // Setting Handled in the "before" event stops NewData here, so no row is created
                // or saved.
                OnInvokeDLLAddIn(args, "@SYSEVENT", "@NEWDATA", "@BEFORE");
                if (args.Handled)
                {
                    return;
                }
            }
            catch
            { 
            }

            // On failure ParentNode is always set, because the flag-based overload assigns it
            // before any path that returns false, so ParentNode.Text below is not
            // null-dereferenced.
            TreeNode ParentNode = null;
            bool Pass = CheckSelectParent(flag, out ParentNode, out ParentID);
            if (Pass == false)
            {
                MessageBoxs.ShowWarningMessage("请选中上级的表单【" + ParentNode.Text + "】的特定数据，如果不选中上级数据，就无法添加下级数据。");
                return;
            }
            else
            {
                // A passing check with an empty ParentID means the table has no selectable parent
                // in the relation tree, so ParentTableName is left empty and the fallbacks below
                // run.
                if (string.IsNullOrEmpty(ParentID) == false)
                {
                    ParentTableName = ParentNode.Name;
                }
            }

            // Fallback order: first a parent table found in the navigation tree, which requires
            // the selected tree node to be of that type; otherwise parent tables from the
            // dictionary, chosen through dialogs.
            if (string.IsNullOrEmpty(ParentID))
            {
                //判断一下，有父表，但没指定，那么就去找！！！！
                string myParentTblName = NormUtility.GetParentTblFromTree(TableName,NavigateTree);
                if(string.IsNullOrEmpty(myParentTblName)==false)
                {
                    //从导航树找到父表单的ID--1：从导航树-找特定的表单下最近的父节点及父节点绑定的类型值---根据设计树彩信
                    string myDescrip1 = NormUtility.GetTblDescription(myParentTblName);
                    // The tree fallback requires a selected node whose Selection tag has TypeFlag
                    // "@" plus the parent table name; for parent table T1 the flag must be "@T1".
                    if(this.NavigateTree.SelectedNode==null)
                    {
                        MessageBoxs.ShowWarningMessage("请在导航树上选中【"+ myDescrip1 + "】类型的节点，然后添加该表单数据。");
                        return;
                    }
                    Selection currentUpperNode=this.NavigateTree.SelectedNode.Tag as Selection;
                    if(currentUpperNode.TypeFlag!="@"+ myParentTblName)
                    {
                        MessageBoxs.ShowWarningMessage("请在导航树上选中【" + myDescrip1 + "】类型的节点，然后添加该表单数据。");
                        return;
                    }

                    // The node's ID becomes the parent record ID, and the table name is taken from
                    // the TypeFlag with the "@" removed.
                    ParentID = currentUpperNode.ID;
                    ParentTableName = currentUpperNode.TypeFlag.Replace("@","");
                }
                else
                {
                    //通过字典，自动得到上级主表，并且选数据
                    List<string> ds=NormUtility.GetAllParentTblsByDic(TableName);
                    // With no dictionary parents the record is created without a parent; with
                    // exactly one it is used directly; with several the user picks one once and
                    // the choice is remembered.
                    if(ds.Count>0)
                    { 
                        //如果上级往往上了几级之后，有多个父节点。
                        if(CustomUpperTables.ContainsKey(TableName)==false)
                        { 
                            // The chosen table is stored in CustomUpperTables, so later creations
                            // in the same table reuse it without asking again.
                            if (ds.Count > 1)
                            {
                                DialogResult dr=MessageBoxs.ShowYesNoAskMessage("当前表单隶属于其他表单之下，您需要选择一个上级表单然后再录入数据，现在选择吗？");
                                if(dr!=DialogResult.Yes)
                                {
                                    return;
                                }
                                // Each combo item holds the table description as Text and the
                                // table name as Value, and the chosen item's Value becomes the
                                // parent table.
                                ComboBoxSelect cbs = new ComboBoxSelect();
                                for(int i=0;i<ds.Count;i++)
                                {
                                    string name1=ds[i];
                                    string desc=BizCommon.GetTableDesc(name1);
                                    Selection one=new Selection();
                                    one.Text=desc;
                                    one.Value=name1;
                                    cbs.comboBox_Items.Items.Add(one);
                                }
                                cbs.ShowDialog();
                                if(cbs.DialogResult!=DialogResult.OK)
                                {
                                    return;
                                }
                                Selection curr=cbs.comboBox_Items.SelectedItem as Selection;
                                ParentTableName=curr.Value;
                                if(this.CustomUpperTables.ContainsKey(TableName))
                                {
                                    CustomUpperTables[TableName]=ParentTableName;
                                }
                                else
                                { 
                                    CustomUpperTables.Add(TableName,ParentTableName);
                                }
                            }
                            else
                            {
                                ParentTableName=ds[0];
                            }
                        }
                        else
                        { 
                            // A remembered choice skips both the question and the combo dialog.
                            ParentTableName = CustomUpperTables[TableName];
                        }
                        // ShowSelectUpperAgain only controls this informational prompt; answering
                        // No suppresses it for later calls, but the record-selection dialog below
                        // still opens every time.
                        if (ShowSelectUpperAgain)
                        {
                            string desc = BizCommon.GetTableDesc(ParentTableName);
                            string tableDesc = BizCommon.GetTableDesc(TableName);
                            DialogResult dr = MessageBoxs.ShowYesNoAskMessage("现在弹出【"+desc+"】的数据供您选择，然后在您选择的数据之下添加【" + tableDesc + "】数据。下次还提示吗？");
                            if (dr == DialogResult.Yes)
                            {
                                ShowSelectUpperAgain = true;
                            }
                            else
                            { 
                                ShowSelectUpperAgain = false;
                            }
                        }

                        //否则弹出来一个对话框，让用户选择该表单数据录入在那个表单下一级数据的下面
                        MainOrREFTblDataSelect refDia=new MainOrREFTblDataSelect();
                        refDia.OKing += refDia_OKing;
                        // The dialog lists the parent table's records; cancelling it aborts
                        // creation, and its DataID becomes the parent ID.
                        refDia.OpenSheets(ParentTableName);
                        refDia.ShowDialog();
                        if(refDia.DialogResult!=DialogResult.OK)
                        {
                            return;
                        }
                        ParentID=refDia.DataID;
                    }
                }
            }

            //如果父表，和父ID都存在
            if (string.IsNullOrEmpty(ParentTableName) == false && string.IsNullOrEmpty(ParentID) == false)
            {
                // The parent record is read back to confirm it still exists and to supply values
                // for reference columns; a missing row aborts with a refresh hint.
                string QS = "select * from " + ParentTableName + " where id = '" + ParentID.Replace("'", "''") + "'";
                DataTable dtTemp = DACClient.GetDataTable(QS);
                if (dtTemp.Rows.Count == 0)
                {
                    MessageBoxs.ShowWarningMessage("您选择的主表数据不存在，请刷新后重新操作。");
                return;
                }
                ParentRow = dtTemp.Rows[0];
            }

            //如果它是一个 一一对应的关系，那么：我们也得检测一下，是否一一对应
            bool flagIsOneToOne = NormUtility.IsOntToOne(sheet);
            // The one-to-one check uses the parent from the full relation tree and counts child
            // rows whose SCPT matches ParentID; one existing row is enough to block a second.
            if (flagIsOneToOne == true)
            {
                TreeNode node = NormUtility.GetNode(this._AllTableRelationTree, TableName);
                TreeNode ParentNode2 = node.Parent;
                if (ParentNode2 != null)
                {
                    string ParentTblName = ParentNode2.Name;
                    // A null ParentID is replaced by an empty string, so the count then matches
                    // only rows linked to an empty ID.
                    string sql = "select count(id) from " + TableName + " where scpt in ( select id from " + ParentTblName + " where id = '" + (ParentID ?? "").Replace("'", "''") + "')";
                    Object obj = DACClient.ExcuteScalar(sql);

                    if (obj == null)
                    {
                        MessageBoxs.ShowWarningMessage("数据有错误。出现这种错误的原因可能有：\r\n1.数据库配置不正确；\r\n2.所需指标项不存在；\r\n3.表单设计完成后未同步到数据库。");
                        return;
                    }

                    // A null scalar is treated as a schema or database problem, reported
                    // separately from an existing linked row.
                    int count = int.Parse(obj.ToString());

                    if (count >= 1)
                    {
                        System.Windows.Forms.MessageBox.Show("该表单数据与上级数据是一一对应关系，不是一对多关系，该表单中已经有一条数据与上级数据对应了。");
                        return;
                    }
                }
            }

            // Adding a sub-row needs a current record in the sheet, whose code becomes the prefix
            // for the new row's code.
            if (AddSubData)
            {
                 if(string.IsNullOrEmpty(flag.Tool.DataID))
                 {
                     MessageBoxs.ShowWarningMessage("您选择的一条当前数据，然后在该数据下面添加下级");
                     return;
                 }
            }

            // The sheet's data set is replaced with a fresh empty structure for the table, so only
            // the new row is in the change set saved below.
            DataSet ds1 = NormUtility.GetDataSetStruct(TableName);
            flag.Tool.SheetData = ds1;
            SheetInputFlag[sheet] = flag;

            DataRow r = flag.Tool.SheetData.Tables[0].NewRow();
            // The new row's primary key is a new GUID string, which also becomes the tool's
            // current DataID.
            string ID = Guid.NewGuid().ToString();
            r["ID"] = ID;

            string ParentCode = "";
            if (AddSubData)
            {
                // The second-to-last sheet column is treated as holding the hierarchical code of
                // the active row; in a 10-column sheet that is column 8.
                ParentCode= sheet.Cells[sheet.ActiveRowIndex, sheet.ColumnCount - 2].Text;
            }

            // Passing an empty parent code asks for the next top-level code; passing ParentCode
            // asks for the next code under that parent instead of a global one.
            bool HandledCodeNum = false;
            //BizCommon.GetCodeColNextCode 调用时，如果指定是父IDCode，那么就不会去计算全局的IDCODE
            if (AddSubData == false)
            {
                r["SYSTEM_DEFAULT_NORM_CODE"] = BizCommon.GetCodeColNextCode(r.Table.TableName, "SYSTEM_DEFAULT_NORM_CODE","", ref HandledCodeNum);
            }
            else
            {
                    r["SYSTEM_DEFAULT_NORM_CODE"] = BizCommon.GetCodeColNextCode(r.Table.TableName, "SYSTEM_DEFAULT_NORM_CODE",ParentCode, ref HandledCodeNum);
            }

            // The row is placed in the sheet before it joins the table, and AddBindDataRow also
            // moves the active cell to the new row, which the auto-number and reference steps
            // below rely on.
            AddBindDataRow(ref flag, r,AddSubData);
            flag.Tool.SheetData.Tables[0].Rows.Add(r);

            flag.Tool.DataID = ID;

            SheetInputFlag[sheet] = flag;
            DataSet dsChange = flag.Tool.SheetData.GetChanges();
            // Only exactly one saved row counts as success; any other count reports a save failure
            // and leaves the row unsaved in the data set.
            int updatedCount = DACClient.UpdateRows100(dsChange);
            if (updatedCount == 1)
            {
                flag.Tool.SheetData.AcceptChanges();
                // The parent link is written after AcceptChanges, so SaveParentID sends a separate
                // update with only the SCPT change.
                SaveParentID(r, ParentID);

                // The save lock is released before reference values and auto numbers are written
                // into the cells.
                UnLockSave();
                AddRowRefreshREF(flag,r,ParentRow);
                //自动编号
                try
                {
                    // Every column of this table marked AUTONUM in the cached dictionary gets its
                    // next value written into the active row's cell; any failure skips the
                    // remaining columns silently.
                    string filterString = "TABLENAME = '" + TableName + "' and DISPTYPE='AUTONUM'";
                    DataRow[] drsSchema = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select(filterString);
                    foreach (DataRow autoNumColumn in drsSchema)
                    {
                        FarPoint.Win.Spread.Cell bindIndex = NormUtility.GetCellByColName(sheet, sheet.ActiveRowIndex, autoNumColumn["COLNAME"].ToString());
                        bindIndex.Value=NormUtility.GetAutoNextValue(TableName, autoNumColumn["COLNAME"].ToString());
                    }
                }
                catch
                { 
                }
                // Global column values are applied after reference and auto-number values have
                // been written into the sheet.
                NormUtility.SetGlobleColValue(sheet);
                //新建数据后
                try
                {
                    //新建之后
                    AddInArgs args = new AddInArgs();
                    // The "after" event receives the same arguments as the "before" event, with
                    // DataID now set to the new record's ID.
                    args.ActiveCell = this.ActiveCell;
                    args.sheet = sheet;
                    args.SheetViewTableRelations = this.SheetViewTableRelations;
                    args.TableSheetViewRelations = this.TableSheetViewRelations;
                    args.TableRelationTree = this.TableRelationTree;
                    args.AllTableRelationTree = AutoItems.AllRelationTree;
                    args.SheetInputFlag = this.SheetInputFlag;
                    args.MainCell = MainCell;
                    args.SubCell = SubCell;
                    args.DataEditStatus = this.DataEditStatus;
                    args.Sender = this;
                    args.GUID = base.GUID;
                    args.BizID = base.BizID;
                    args.ViewID = this.ViewID;
                    args.DataID = flag.Tool.DataID;
                    args.flag = flag;
                    OnInvokeDLLAddIn(args, "@SYSEVENT", "@NEWDATA", "@AFTER");
                    if (args.Handled)
                    {
                        return;
                    }
                }
                catch{
                    
                }
            }
            else
            {
                MessageBoxs.ShowWarningMessage("保存失败！");
            }
        }

        /// <summary>
        /// Handler for the parent-record dialog's OK: it warns and sets args.Handled when no record
        /// ID is chosen.
        /// </summary>
        private void refDia_OKing(OkCancalArgs args)
       {
            MainOrREFTblDataSelect refDia = args.sender as MainOrREFTblDataSelect;
            if (string.IsNullOrEmpty(refDia.DataID))
            {
                MessageBoxs.ShowWarningMessage("请选中特定的ID");
                args.Handled = true;
            }
       }

        //上级表的设备ID字段
        private void SaveParentID(DataRow r, string ParentID)
        {
            //上级ID字段
            r["SCPT"] = ParentID;
            // The changes of the row's whole data set are sent, and the row count returned by this
            // update is not checked.
            DataSet ds = r.Table.DataSet.GetChanges();
            DACClient.UpdateRows100(ds);
        }

        /// <summary>
        /// 当新增以及查询时检查
        /// </summary>
        /// <param name="tableName"></param>
        private bool CheckSelectParent(string tableName, out TreeNode ParentNode, out string ParentID)
        {
            // Resolves the parent of a table by name: if the table is not in the relation tree,
            // the first dictionary parent present in the tree is used; otherwise the table node's
            // tree parent is used.
            ParentNode = null;
            ParentID = "";

            // Only the first matching node is considered when a table appears in the relation tree
            // more than once.
            List<TreeNode> nodes = NormUtility.GetNodes(TableRelationTree, tableName);
                TreeNode myNode = null;

            //如果在明细导航树中，没有这个表单，那么就看父级表单集合中有没有
            if(nodes.Count==0)
            {
                //也许该表单是一个孤岛表
                List<string> ParentTableNames = NormUtility.GetAllParentTblsByDic(tableName);
                // A table with no dictionary parents, or whose first dictionary parent is not in
                // the relation tree, passes with no parent.
                if (ParentTableNames.Count > 0)
                {
                    string parentTableName = ParentTableNames[0];
                    List<TreeNode> nodes2 = NormUtility.GetNodes(TableRelationTree, parentTableName);
                    if (nodes2.Count > 0)
                    {
                        myNode = nodes2[0]; 
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                } 
            }
            else
            {
                // For a table in the tree, its tree parent is the parent table; a root node passes
                // with no parent.
                TreeNode currNode = nodes[0];
                myNode = currNode.Parent;  
            }

            if (myNode == null)
            { 
                return true;
            }

            ParentNode =myNode;


            string ParentName = myNode.Name;  
            // The parent table's first sheet decides how the selected parent ID is read.
            List<SheetView> sheetViews = TableSheetViewRelations[ParentName];

            if (sheetViews == null)
            { 
                return true;
            }

            SheetView sheet = sheetViews[0];
            InputFlag flag = SheetInputFlag[sheet];
            // In a grid the third-from-last column of the active row is treated as the record ID;
            // an empty grid, too few columns or an empty cell all fail the check.
            if (flag.InputType == ViewType.GRID)
            {
                if (flag.Sheet.RowCount == 0)
                {
                    return false;
                }

                if (flag.Sheet.ColumnCount - 3 < 0)
                { 
                    return false;
                }

                ParentID = flag.Sheet.Cells[flag.Sheet.ActiveRowIndex, flag.Sheet.ColumnCount - 3].Text;
                if (string.IsNullOrEmpty(ParentID))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // In a single-record sheet the tool's current DataID is the parent ID, and an
                // empty DataID fails the check.
                if (string.IsNullOrEmpty(flag.Tool.DataID))
                {
                    return false;
                }
                else
                {
                    ParentID = flag.Tool.DataID;
                    return true;
                }
            }
        }

        /// <summary>
        /// 当新增以及查询时检查
        /// </summary>
        /// <param name="flag"></param>
        private bool CheckSelectParent(InputFlag flag,out TreeNode ParentNode, out string ParentID)
        {
            // Same rule as the name-based overload but only through the relation tree: a table
            // absent from the tree, a root table or a parent without sheets passes with an empty
            // ParentID.
            ParentNode = null;
            ParentID = "";

            SheetView sheet = flag.Sheet;
            string TableName =this.SheetViewTableRelations[sheet];

            // Only the first node for the table is used, so a table shown under several parents is
            // always resolved against the first one.
            List<TreeNode> nodes = NormUtility.GetNodes(TableRelationTree, TableName);
            if (nodes.Count == 0)
            {
                return true;
            }
            TreeNode currNode = nodes[0];
            TreeNode ParentNode1 = currNode.Parent;

            if (ParentNode1 == null)
            {
                return true;
            }

            ParentNode =ParentNode1;


            string TableName1 = ParentNode1.Name;
            // The first sheet registered for the parent table is the one whose selection is read.
            List<SheetView> sheetViews = TableSheetViewRelations[TableName1];

            if (sheetViews == null)
            {
                return true;
            }

            SheetView sheet1 = sheetViews[0];
            InputFlag flag1 = SheetInputFlag[sheet1];
            if (flag1.InputType == ViewType.GRID)
            {
                if (flag1.Sheet.RowCount == 0)
                {
                    return false;
                }

                if (flag1.Sheet.ColumnCount - 3 < 0)
                {
                    return false;
                }

                // For a grid with 10 columns the ID is read from column 7 of the active row.
                ParentID = flag1.Sheet.Cells[flag1.Sheet.ActiveRowIndex, flag1.Sheet.ColumnCount - 3].Text;
                if (string.IsNullOrEmpty(ParentID))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(flag1.Tool.DataID))
                {
                    return false;
                }
                else
                {
                    ParentID = flag1.Tool.DataID;
                    return true;
                }
            }
        }
        /// <summary>
        /// 表的一个空行
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="r"></param>
        protected virtual void AddBindDataRow(ref InputFlag flag, DataRow r,bool AddSub)
        {
            // Defaults are applied to the row before its values are copied into the sheet.
            r = NormUtility.InitRow(r);
            SheetView sheet = flag.Sheet;
            if (flag.InputType == ViewType.GRID)
            {
                // The sheet is widened to at least the table's column count so every field has a
                // column.
                if (sheet.ColumnCount < r.Table.Columns.Count)
                {
                    sheet.ColumnCount = r.Table.Columns.Count;
                }

                // Grid placement needs a Lesson3.Sheet; for any other sheet the method returns
                // without placing the row or setting DataID.
                Lesson3.Sheet sheetFormular=sheet as Lesson3.Sheet;
                if (sheetFormular == null)
                {
                    return;
                }
                // A code policy is set up only when the sheet has none, along with editing and
                // keyboard defaults, so later rows reuse the existing setup.
                if (sheetFormular.CodePolicy == null || sheetFormular.CodePolicy.Count == 0)
                {
                    sheetFormular.AllowResizing = Lesson3.AllowResizingEnum.Rows;
                    sheetFormular.KeyActionTab = Lesson3.KeyActionEnum.DataEntry;
                    sheetFormular.KeyActionEnter = Lesson3.KeyActionEnum.MoveToNextRow;
                    sheetFormular.AllowEditing = true;
                    // Keys 1 through 32 are each mapped to 6 and passed to SetCodeSchame with 6.
                    Dictionary<int, int> dic = new Dictionary<int, int>();
                    for (int i = 1; i < 33; i++)
                    {
                        dic.Add(i, 6);
                    }

                    sheetFormular.SetCodeSchame(dic, 6);
                    sheetFormular.Tree.Column = -1;
                    sheetFormular.RowHeader.Columns[0].Width = 70f;
                }

                // The row is inserted as a tree item keyed by its hierarchical code, and the
                // returned index is where the new row sits in the sheet.
                int NewRowIndex = sheetFormular.AddItemNode(r.ItemArray, r["SYSTEM_DEFAULT_NORM_CODE"].ToString());
                // Row formulas are set before values, so the loop below can skip cells that now
                // hold a formula.
                SetRowFormular(sheet, NewRowIndex);
                List<INormTager> tagers = flag.Columns;
                for (int i = 0; i < tagers.Count; i++)
                {
                    string Name = tagers[i].COLNAME;
                    int x = NewRowIndex;
                    int y = tagers[i].Y;

                    if (r.Table.Columns.Contains(Name))
                    {
                        try
                        {
                            // Cells holding a formula keep it; only cells without one receive the
                            // row's value, and a failing cell is skipped.
                            if (string.IsNullOrEmpty(sheet.Cells[x, y].Formula))
                            {
                                sheet.Cells[x, y].Value = r[Name];
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // The tool's DataID and GridRowIndex are updated and stored back into
                // SheetInputFlag so other methods see the new row as current.
                flag.Tool.DataID = r["ID"].ToString();
                flag.GridRowIndex = sheetFormular.Rows[NewRowIndex].Index;
                SheetInputFlag[flag.Sheet] = flag;
                // Making the new row active is what NewData and AddRowRefreshREF later rely on
                // through ActiveRowIndex.
                sheet.SetActiveCell(sheetFormular.Rows[NewRowIndex].Index, 0);
                
                if(sheet.ColumnCount-3<0)
                {
                    return;
                }
                if (sheet.RowCount <= 0)
                {
                    return;
                }
                // The last three columns are hidden; they hold values read elsewhere by position,
                // such as the record ID at the third-from-last and the code at the
                // second-from-last.
                sheet.Columns[sheet.ColumnCount -1].Visible = false;
                sheet.Columns[sheet.ColumnCount - 2].Visible = false;
                sheet.Columns[sheet.ColumnCount - 3].Visible = false;

                 // Cell types and button handlers are loaded only for the new row.
                 NormUtility.LoadGridCellType(sheet,NewRowIndex, NormButtonClicking,NormButtonClicked);
            }
            // A single-record sheet gets each field written at the column's own X and Y position,
            // without any formula check.
            if (flag.InputType == ViewType.CELL)
            {
                List<INormTager> tagers = flag.Columns;
                for (int i = 0; i < tagers.Count; i++)
                {
                    string Name = tagers[i].COLNAME;
                    int x = tagers[i].X;
                    int y = tagers[i].Y;

                    if (r.Table.Columns.Contains(Name))
                    {
                        sheet.Cells[x, y].Value = r[Name];
                    }
                }

                for (int i = 0; i < tagers.Count; i++)
                {
                    int x = tagers[i].X;
                    int y = tagers[i].Y;
                }

                // Only the ID is recorded here; CELL sheets keep no grid row index.
                flag.Tool.DataID = r["ID"].ToString();
                SheetInputFlag[flag.Sheet] = flag;
            }
        }

        //设置明细行的公式,在当前sheet中完成！！！但需要TempSheet临时表！！！
        private void SetRowFormular(SheetView sheet, int rowIndex)
        {
            // Sheets without an input flag, a control or cross formulas get no row formulas.
            if (!SheetInputFlag.ContainsKey(sheet))
            { 
                return;
            }
            InputFlag flagCurr1 = SheetInputFlag[sheet];
            INormContainer flag = flagCurr1.Control;
            //盘库系统这里报过错误---
            if (flag == null)
            { 
                return;
            }

            if (string.IsNullOrEmpty(flag.CrossFormulars))
            {
                return;
            }
            string str = flag.CrossFormulars;

            // With only one row the formulas are applied to the sheet directly, since the new row
            // is the template row itself.
            if (sheet.RowCount == 1)
            {

                CellLoaderUtility.SetFormula(sheet, str);
                return;
            }

            // TempSheet is kept between calls and reset to the sheet's size, so the formulas can
            // be laid out on it without touching the live sheet.
            if (TempSheet == null)
            { 
                TempSheet = new SheetView();
            }

            TempSheet.RowCount = 0;
            TempSheet.ColumnCount = 0;
            TempSheet.RowCount = sheet.RowCount;
            TempSheet.ColumnCount = sheet.ColumnCount;
            TempSheet.SheetName = sheet.SheetName;
            TempSheet.Tag = sheet.Tag;

            CellLoaderUtility.SetFormula(TempSheet, str);

            // Row 0's formulas are copied down to the new row over all but the last three columns,
            // so relative references shift to that row; for 10 columns, 7 are copied.
            TempSheet.CopyRange(0, 0, rowIndex, 0, 1, TempSheet.ColumnCount - 3, false);

            for (int j = 0; j < TempSheet.ColumnCount; j++)
            {
                string FormularString = TempSheet.Cells[rowIndex, j].Formula;
                if (!string.IsNullOrEmpty(FormularString))
                {
                    // A formula is written only into cells of the new row that have no formula of
                    // their own, after clearing their value, and failures on either step are
                    // ignored.
                    if (string.IsNullOrEmpty(sheet.Cells[rowIndex, j].Formula))
                    {
                        try
                        {
                            sheet.Cells[rowIndex, j].Value = System.DBNull.Value;
                        }
                        catch
                        { 
                        }
                        try
                        {
                            sheet.Cells[rowIndex, j].Formula = FormularString;
                        }
                        catch
                        { 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills reference columns of the new row from the parent record, using the grid's active
        /// row or each field's own cell position for single-record sheets.
        /// </summary>
        protected virtual void AddRowRefreshREF(InputFlag flag,DataRow r,DataRow ParentRow)
        {
            r = NormUtility.InitRow(r);

            SheetView sheet = flag.Sheet;
            

            if (flag.InputType == ViewType.GRID)
            {
                // A negative active row index in the bound sheet means no row is selected, so
                // nothing is filled.
                int RowIndex = flag.Tool.BindSheet.ActiveRowIndex;
                if (RowIndex < 0)
                {
                    return;
                }
                List<INormTager> tagers = flag.Columns;
                for (int i = 0; i < tagers.Count; i++)
                {
                    int x = RowIndex;
                    int y = tagers[i].Y;

                    SetParentREFData(sheet,tagers[i], sheet.Cells[x, y],ParentRow);
                }
            }
            if(flag.InputType==ViewType.CELL)
            {
                List<INormTager> tagers = flag.Columns;
                for (int i = 0; i < tagers.Count; i++)
                {
                    int x = tagers[i].X;
                    int y = tagers[i].Y;

                    SetParentREFData(sheet, tagers[i], sheet.Cells[x, y],ParentRow);
                }
            }
        }


        /// <summary>
        /// Copies values from the parent row according to a column's REF_SHEET link map, and does
        /// nothing without a parent row or when the sheet's table is not in the relation tree.
        /// </summary>
        protected virtual void SetParentREFData(SheetView sheet,INormTager tager, FarPoint.Win.Spread.Cell cell, DataRow ParentRow)
        {
            if (ParentRow == null)
            { 
                return;
            }
            InputFlag flag=this.SheetInputFlag[sheet];

            string tableName = tager.TABLENAME;
            string colone=tager.COLNAME;

            string TableName2=this.SheetViewTableRelations[sheet];
            List<TreeNode> nodes = NormUtility.GetNodes(TableRelationTree, TableName2);
            if (nodes.Count == 0)
            {
                return;
            }
            TreeNode currNode = nodes[0];

            //自动参照部分--

            string RefXml=NormUtility.GetRefXml(flag.REFS,tager.X,tager.Y,flag.InputType);
            // Only reference definitions of type REF_SHEET are handled; any other type leaves the
            // cell unchanged.
            string RefType = XmlCoder.GetFistNodeInnerText(RefXml,"DOCUMENTTYPE");
            if (RefType != "REF_SHEET")
            {
                return;
            }
            string RefDefXml=XmlCoder.GetFistNodeInnerText(RefXml,"CONTENT");
            // Each link row maps a parent column FROMCOL to a target column TOCOL and marks
            // whether it is the core column.
            DataSet ds = NormUtility.DeSerializeLinkMark(RefDefXml);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string FromCol = ds.Tables[0].Rows[i]["FROMCOL"].ToString();
                string ToCol = ds.Tables[0].Rows[i]["TOCOL"].ToString();
                string IsCoreCol = ds.Tables[0].Rows[i]["ISCORECOL"].ToString();
                // A FROMCOL that is missing from the parent row writes DBNull, clearing the
                // target.
                object val = DBNull.Value;
                if (ParentRow.Table.Columns.Contains(FromCol) == true)
                {
                    val = ParentRow[FromCol];
                }
                // The core column's value goes into the cell passed in; other targets are found by
                // column name in the row at GridRowIndex.
                if (IsCoreCol.ToLower().Trim() == "true")
                {
                    cell.Value = val;
                }
                else
                {
                    FarPoint.Win.Spread.Cell myCell = NormUtility.GetCellByColName(sheet, flag.GridRowIndex, ToCol);
                    myCell.Value=val;
                }
            }
        }

        #region 打开最前边的数据——默认打开父类的第一行数据

        /// <summary>
        /// 打开最前边的数据——默认打开父类的第一行数据
        /// </summary>
        public virtual void DefaultOpenTopData()
        {
            // "1<>1" matches no rows, so sheets open empty unless the method clears the filter for
            // a grid sheet.
            DefaultOpenTopData("1<>1");
        }

        /// <summary>
        /// 打开最前边的数据——默认打开父类的第一行数据
        /// </summary>
        public virtual void DefaultOpenTopData(string Where)
        {
            // The main and sub active sheets are processed in that order, and a null sheet is
            // skipped.
            List<SheetView> sheetViews = new List<SheetView>();
            if (MainCell!=null)
            {
                sheetViews.Add(MainCell.CellActiveSheet);
            }
            if (SubCell!=null)
            {
                sheetViews.Add(SubCell.CellActiveSheet);
            }
            for (int i = 0; i < sheetViews.Count; i++)
            {
                SheetView sheet = sheetViews[i];
                if (sheet == null)
                {
                    continue; 
                }
                // For a grid that is the active sheet of MainCell, or of SubCell when there is no
                // MainCell, the filter is cleared so all records load.
                ViewType viewType = NormUtility.GetViewType(sheet);
                if (viewType == ViewType.GRID)
                {
                    // Where is not reset between iterations, so once cleared for the main grid it
                    // also stays empty for the sub sheet.
                    if (this.MainCell != null&&this.MainCell.Cell!=null)//这种在表体之上
                    {
                        if (this.MainCell.Cell.Sheets.Count > 0)
                        {
                            if (MainCell.Cell.ActiveSheet == sheet)
                            {
                                Where = "";
                            }
                        }
                    }
                    if(this.MainCell==null)//这种在表体之下
                    { 
                        if(this.SubCell.Cell.Sheets.Count>0)
                        { 
                            if(SubCell.Cell.ActiveSheet==sheet)
                            {
                                Where = "";
                            }
                        }
                    }
                }

                // Each sheet is loaded through OpenData, which also applies the selected parent's
                // filter.
                OpenData(sheet,Where);

                InputFlag flag = SheetInputFlag[sheet];
            }
        }

        #endregion

        #region 根据表名的集合，查找表对应的zsheet，再行加载

        /// <summary>
        /// Loads only the first sheet registered for the table; a table with no sheets is ignored.
        /// </summary>
        protected virtual void OpenData(string TableName,string where)
        {
            List<SheetView> sheetViews = TableSheetViewRelations[TableName];
            if (sheetViews == null||sheetViews.Count==0)
            {
                return;
            }

            SheetView sheet = sheetViews[0];
            OpenData(sheet,where);
        }
        #endregion

        /// <summary>
        /// Hook called by OpenData after the filter is stored and before the query is built; it
        /// does nothing unless overridden.
        /// </summary>
        protected virtual void OuterActions(InputFlag flag)
        {
        }

        /// <summary>
        /// Returns "ID" unless the detail grid is already bound to this form's table, compared
        /// case-insensitively after trimming, in which case it returns that grid's columns.
        /// </summary>
        protected virtual string GetOuterIDSetCols(InputFlag flag)
        {
            string str = "ID";

            DataTable dtr = DetailDataGridControl.DataSource as DataTable;
            if (dtr == null)
            {
                return str;
            }
            string tn = dtr.TableName.Trim().ToUpper();
            string tn2 = flag.TableName.Trim().ToUpper();
            if (tn != tn2)
            { 
                return str;
            }
            string c = "";
            for (int i = 0; i < dtr.Columns.Count; i++)
            {
                c = c + dtr.Columns[i].ColumnName.ToUpper() + ",";
            }
            // ID is appended if the grid lacks it; a grid with NAME and CODE yields
            // "NAME,CODE,ID".
            if (dtr.Columns.Contains("ID") == false)
            {
                c += "ID,";
            }
            // The trailing comma is trimmed off, so the list can be placed directly after select.
            c = c.Trim().TrimEnd(",".ToCharArray());

            return c;
        }
        
        #region
        /// <summary>
        /// 根据某一条件打开表单的数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="where"></param>
        protected virtual void OpenData(SheetView sheet,string where)
        {
            // Any filter except the no-rows filter "1<>1" enables the sheet's spread control.
            if (where != "1<>1")
            { 
                FarPoint.Win.Spread.FpSpread spread = NormUtility.GetFPSpread(sheet);
                if (spread != null)
                {
                    spread.Enabled = true;
                }
            }
            try
            {
                // Pending edits are committed while saving is unlocked, and the lock is restored
                // right after.
                if (sheet.ActiveCell != null && sheet.ActiveCell.Editor != null)
                {
                    UnLockSave();
                    sheet.ActiveCell.Editor.StopEditing();
                    LockSave();
                }

                ToolTipUtility.ShowTip("正在加载数据，请稍后...");
                InputFlag flag = SheetInputFlag[sheet];
                // When the current data has changed, Yes saves, No discards, and Cancel stops
                // loading.
                if (CheckEdit(flag))
                {
                    DialogResult drr = MessageBoxs.ShowYesNoCancelAskMessage("数据已经变化，是否保存？");
                    if (drr == DialogResult.Yes)
                    {
                        Save();
                    }
                    if (drr == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // The filter given by the caller is stored before the parent filter is added to
                // it.
                flag.Tool.CurrentWhere = where;
                OuterActions(flag);

                List<INormTager> tagers = flag.Columns;

                // An empty column list falls back to ID only.
                string SelectCols = GetOuterIDSetCols(flag);
                if (string.IsNullOrEmpty(SelectCols))
                {
                    SelectCols = " ID ";
                }
                string QuerySQL = "select " + SelectCols + " from " + flag.TableName + " order by SYSTEM_DEFAULT_NORM_CODE";

                // A filter that already contains ".SCPT IN " is taken as already limited by
                // parent, so no parent filter is added.
                if (where.IndexOf(".SCPT IN ") == -1)
                {
                    TreeNode ParentNode;
                    string ParentID;
                    CheckSelectParent(flag, out ParentNode, out ParentID);
                    // Without a selected parent record the filter stays as given, so all records
                    // matching it load.
                    if (ParentNode != null && string.IsNullOrEmpty(ParentID) == false)
                    {
                        string where1 = GetAllSubWhere(sheet, flag.TableName, ParentNode.Name, ParentID, "");
                        // An empty filter is replaced by the parent filter; otherwise both are
                        // joined, for example "(A) AND (B)".
                        if (string.IsNullOrEmpty(where))
                        {
                            where = where1;
                        }
                        else
                        {
                            string where2 = where1;
                            where = "(" + where + ") AND (" + where2 + ")";
                        }
                    }
                }

                // Rows are always ordered by the hierarchical code, with or without a filter.
                if (string.IsNullOrEmpty(where) == false)
                {
                    QuerySQL = "select " + SelectCols + " from " + flag.TableName + " where " + where + " order by SYSTEM_DEFAULT_NORM_CODE";
                }

                // A null data set is reported as a schema or database problem and the sheet is
                // left unchanged.
                DataSet d = DACClient.GetDataSet(QuerySQL);
                if (d == null)
                {
                    MessageBoxs.ShowWarningMessage("数据有错误，无法加载表单：【"+sheet.SheetName+"】的数据。出现这种错误的原因可能有：\r\n1.数据库配置不正确；\r\n2.所需指标项不存在；\r\n3.表单设计完成后未同步到数据库。");
                    ToolTipUtility.CloseTip();
                    return;
                }

                // The sheet is always rebound, and the detail grid only when the query returned
                // more than the ID column.
                BindData(sheet, d);

                // More than one column comes back only when GetOuterIDSetCols found the detail
                // grid already bound to this table.
                if (d.Tables[0].Columns.Count > 1)
                {
                    BindOutDetailSet(sheet,d);
                }
                ToolTipUtility.CloseTip();
            }
            catch {
                ToolTipUtility.CloseTip();
            }
        }

        /// <summary>
        /// 将数据绑定到明细GRID中去
        /// </summary>
        /// <param name="d"></param>
        private void BindOutDetailSet(SheetView sheet ,DataSet d)
        {
            // Clearing the source and columns first makes the grid regenerate columns for the new
            // table.
            DetailDataGridControl.DataSource = null;
            DetailDataGridView.Columns.Clear();

            // The sheet is stored in the grid's Tag so a later grid click can find the sheet to
            // refresh.
            DetailDataGridControl.DataSource = d.Tables[0];
            //当点击 网格的时候，去找出表的ID，如果是IN，那么 就去具体刷新数据
            DetailDataGridControl.Tag = sheet;

            // Each column's caption comes from the dictionary description of that table and
            // column.
            string TableName=d.Tables[0].TableName.ToUpper();
            for(int i=0;i<DetailDataGridView.Columns.Count;i++)
            { 
                string ColName=DetailDataGridView.Columns[i].FieldName.ToUpper();
                string ColDesc=BizCommon.GetColDesc(TableName, ColName);
                DetailDataGridView.Columns[i].Caption=ColDesc;
                DetailDataGridView.Columns[i].Options = IS.VELVETO.WinUI.DataExpress.Grid.Columns.ColumnOptions.DefaultBoolean;
                // The ID column stays bound but is shrunk to zero width so it is hidden from view.
                if (ColName == "ID")
                {
                    DetailDataGridView.Columns[i].MinWidth = 0;
                    DetailDataGridView.Columns[i].Width = 0;
                }
            }
        }
        #endregion
    }
}
