/*
 * Runs a spreadsheet-style data-entry screen. It loads a saved input view, a layout of spread
 * controls whose sheets carry tags that name a table, a view type and bound columns. It then
 * registers an InputFlag per sheet, builds a parent/child tree of the tables and opens the
 * top-level data. User edits go from sheet_CellChanged through SaveDataEdit to the database one
 * column at a time. Toolbar, menu and external actions arrive as message flags in InvokeMessage,
 * which fans them out to new, refresh, cascading delete, history, re-parenting, filter and
 * workflow operations. DataEditStatus acts as a guard: code that writes cells itself sets Init so
 * the writes are not saved back, then restores Editing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cyroto.Client.BizUI;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using Cyroto.Bases;
using Cyroto.Bases.ClassBases;
using Cyroto.Bases.ControlBases;
using Cyroto.Interfaces.Interfaces;
using FarPoint.Win.Spread;
using Cyroto.Interfaces;
using Cyroto.Client;
using Cyroto.Common.Encoder;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Projects.RailwayCell;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS;
using Lesson3;
using Cyroto.Client.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors;
using System.Data.SqlClient;
using Lassalle.Flow;


namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// Every per-sheet map, tree and current-record value lives in instance fields, so each opened
    /// screen keeps its own registrations and state.
    /// </summary>
    public class DataInputRuntime : NormRuntimeBase, IRelation
    {
        /// <summary>
        /// The base constructor runs first. initDic then gives every collection and tree an empty,
        /// non-null value, so properties such as SheetInputFlag can be read before any view is
        /// loaded.
        /// </summary>
        public DataInputRuntime()
            : base()
        {
            initDic();
        }

        /// <summary>
        /// Creates the containers once. ClearRelationDictionary later empties these same instances,
        /// rather than replacing them, when another view is opened.
        /// </summary>
        private void initDic()
        {
            _SheetSets = new List<SheetSet>();

            // 所有单元格与主表名的对应关系
            _SheetViewTableRelations = new Dictionary<SheetView, string>();
            //所有主表对应的视图，对应多个视图
            _TableSheetViewRelations
                = new Dictionary<string, List<SheetView>>();

            // 所有主表及描述的对应关系
            _Sheets = new Dictionary<string, string>();

            // These TreeView instances are not placed on any form here. They serve as in-memory
            // hierarchies of table names that the NormUtility helpers search by node Name.
            _TableRelationTree = new TreeView();
            _AllTableRelationTree = new TreeView();
            _TableREFTree = new TreeView();

            // Keyed by the SheetView object itself. Lookups elsewhere use the indexer, which
            // throws for a sheet that GetSheetAndTableRelations did not register.
            _SheetInputFlag = new Dictionary<SheetView, InputFlag>();

            CustomUpperTables = new Dictionary<string, string>();
        }

        /// <summary>
        /// 是否有错误
        /// </summary>
        private bool _HaveError = false;

        /// <summary>
        /// 是否只有一个单元格
        /// </summary>
        private bool _OnlyOneSheet = false;

        /// <summary>
        /// 当前表的数据ID
        /// </summary>
        private string _DataID = "";

        /// <summary>
        /// 当前数据的编辑状态
        /// </summary>
        private EditStatus _DataEditStatus = EditStatus.None;

        /// <summary>
        /// Its roots are the top-level tables of the loaded view, and its children are the tables
        /// that hang under them. GetRelationTree builds it from the keys of
        /// TableSheetViewRelations.
        /// </summary>
        private System.Windows.Forms.TreeView _TableRelationTree;
        /// <summary>
        /// GetRelationTree replaces it with AutoItems.AllRelationTree. NewData's one-to-one check
        /// and FindParentTbl read it instead of the view-limited tree.
        /// </summary>
        private System.Windows.Forms.TreeView _AllTableRelationTree;
        private System.Windows.Forms.TreeView _TableREFTree;
        /// <summary>
        /// LoadContextMenu creates it, and SetCommand refills it with one item per custom command.
        /// </summary>
        private ToolStripMenuItem commButton;
        /// <summary>
        /// Replaced by ctl_AfterPropertyChanged when the group box's 关联表单 changes. GetSheets reads
        /// sheet IDs and descriptions from here.
        /// </summary>
        private List<SheetSet> _SheetSets;

        /// <summary>
        /// Maps sheet ID to sheet description. GetSheets skips repeated IDs, so the first
        /// description found wins.
        /// </summary>
        private Dictionary<string, string> _Sheets;

        /// <summary>
        /// Cleared when the user answers anything but Yes to the reminder in NewData. After that,
        /// the parent-record picker opens without the prompt.
        /// </summary>
        private bool ShowSelectUpperAgain = true;

        private Dictionary<SheetView, string> _SheetViewTableRelations;

        /// <summary>
        /// Reverse map from table name to every sheet bound to it. Callers treat element 0 as the
        /// table's representative sheet.
        /// </summary>
        private Dictionary<string, List<SheetView>> _TableSheetViewRelations;

        private ToolStripButton GoTOItem;

        /// <summary>
        /// Per-sheet runtime state: view type, bound columns, loaded DataSet, current record ID and
        /// grid row.
        /// </summary>
        private Dictionary<SheetView, InputFlag> _SheetInputFlag;

        /// <summary>
        /// Set by the GotFocus handler. SetCurrentCell fills it with the first spread control when
        /// nothing has taken focus yet.
        /// </summary>
        private FarPoint.Win.Spread.FpSpread _CurrentCell;
        /// <summary>
        /// Written only by the LostFocus handler and exposed read-only through PreviewCell.
        /// </summary>
        private FarPoint.Win.Spread.FpSpread _PreviewCell;

        /// <summary>
        /// Remembers which parent table the user picked in NewData for each child table when the
        /// data dictionary lists several parents, so the choice is asked once per instance.
        /// </summary>
        private Dictionary<string, string> CustomUpperTables;

        private FilterForm CurrentFilter;

        protected ToolStripLabel Tool_SheetNameLabel;
        protected ToolDataViewNavigater CurrentDataNavigater;
        private ToolStrip tool;

        /// <summary>
        /// Distinct object instances used as keys into the base Events list. Each dialog event
        /// stores its handlers under its own key.
        /// </summary>
        private object BeforeShowDialogObj = new object();
        private object AfterShowDialogObj = new object();

        private Panel panel_Input;
        private IS.VELVETO.WinUI.Docking.Content InputTreeContent;
        private Panel panel_List;
        private Cyroto.Client.Controls.Tab.SmartTabControl TabControl_List;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_InputViews;
        protected TreeView TreeView_Input;
        private ContainerControl panel_InputContainer;
        private Panel panel1;
        private GroupBox groupBox1;
        private Cyroto.Client.Controls.Tab.SmartTabControl smartTabControl1;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_DesignertimeTree;
        private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_RuntimeTree;
        private CyrotoTreeView cyrotoTreeView_DesignertimeTree;
        private CyrotoTreeView cyrotoTreeView_RimtimeTree;
        /// <summary>
        /// Scratch sheet reused by SetRowFormular to lay out the shared row formulas before they
        /// are moved onto a real sheet row.
        /// </summary>
        private SheetView TempSheet;
        private CyrotoGroupBox cyrotoGroupBox_DataInput;
        private CyrotoSplitter cyrotoSplitter1;

        /// <summary>
        /// Rebuilds the custom-command menu from the group box's MarkSet. Table 1 lists the
        /// commands, and each item's Tag holds the command ID that item_Click uses to find that
        /// command's actions in table 2. LoadContextMenu must already have created commButton.
        /// </summary>
        private void SetCommand()
        {
            DataSet ds = cyrotoGroupBox_DataInput.MarkSet;
            if (ds == null) return;


            // Only rows whose COMMTYPE is CUSTOM become menu items.
            DataRow[] CommandRows = ds.Tables[1].Select("COMMTYPE = 'CUSTOM'");

            // Clearing first stops items from a previously opened view from piling up, since
            // GetRelationDic calls this on every view load.
            commButton.DropDownItems.Clear();

            foreach (DataRow r in CommandRows)
            {
                string NAME = r["COMMNAME"].ToString();
                string DEMOS = r["DEMOS"].ToString();
                string ID = r["ID"].ToString();

                ToolStripMenuItem m = new ToolStripMenuItem();
                m.Tag = ID;
                m.Text = NAME;
                m.ToolTipText = DEMOS;
                m.Image = Cyroto.Client.Resources.IcoResource.sys;

                commButton.DropDownItems.Add(m);
                m.Click += new EventHandler(item_Click);
            }


            // An empty command list hides the menu entry instead of showing an empty submenu.
            if (commButton.DropDownItems.Count == 0)
            {
                commButton.Visible = false;
            }
            else
            {
                commButton.Visible = true;
            }
        }

        /// <summary>
        /// Runs the actions of one custom command in INDEX order. Message actions show their
        /// EXPRESSION text. MESSAGEASK stops the remaining actions unless the answer is Yes.
        /// SAVECRTHISTORY saves the current record as history. DATA and DATAADD pass the serialized
        /// EXPRESSION to ExcuteDataCommands.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            DataSet ds = cyrotoGroupBox_DataInput.MarkSet;
            if (ds == null) return;

            ToolStripItem tool = sender as ToolStripItem;
            // An item without a Tag cannot be matched to a command row, so clicking it does
            // nothing.
            if (tool.Tag == null) return;


            string ID = tool.Tag.ToString();
            // Example: a command with ID 7 whose action rows have INDEX 2, 1 and 3 runs them in
            // the order 1, 2, 3.
            DataRow[] cRows = ds.Tables[2].Select("COMMID = '" + ID + "'", "INDEX");
            foreach (DataRow r in cRows)
            {
                string ACTIONTYPE = r["ACTIONTYPE"].ToString();
                string EXPRESSION = r["EXPRESSION"].ToString();
                // int.Parse throws when ROUND is empty or not an integer. The exception leaves the
                // handler, so the command's later actions do not run.
                int ROUND = int.Parse(r["ROUND"].ToString());

                if (ACTIONTYPE == "MESSAGEINFO")
                {
                    MessageBoxs.ShowInfoMessage(EXPRESSION);
                }

                if (ACTIONTYPE == "MESSAGEWARNING")
                {
                    MessageBoxs.ShowWarningMessage(EXPRESSION);
                }

                // Returning here ends the whole command, so every action with a higher INDEX is
                // skipped after a No.
                if (ACTIONTYPE == "MESSAGEASK")
                {
                    DialogResult rt = MessageBoxs.ShowYesNoAskMessage(EXPRESSION);
                    if (rt != DialogResult.Yes)
                    {
                        // 不继续操作
                        return;
                    }
                }

                if (ACTIONTYPE == "SAVECRTHISTORY")
                {
                    //保存历史
                    SaveHistory(true, HISACTIONTYPE.HIS);
                }

                // Both types share query building in ExcuteDataCommands. ACTIONTYPE is passed
                // along to choose between the per-column update path and the insert path.
                if (ACTIONTYPE == "DATA" || ACTIONTYPE == "DATAADD")
                {
                    ExcuteDataCommands(EXPRESSION, ACTIONTYPE);
                }

            }

        }

        /// <summary>
        /// Builds a query on the target table of a data action from its serialized relation set and
        /// the current record, then runs it. DATA applies each sub-action to the matched row;
        /// DATAADD writes a new row. Nothing happens unless a record is open and its row is present
        /// in the sheet's loaded data.
        /// </summary>
        private void ExcuteDataCommands(string EXPRESSION, string ACTIONTYPE)
        {
            // 指标传递========================
            // 1.取得本单元格对象(从编辑状态中取得)
            // 2.从本单元格中查找传递指标
            // 3.找到对应的结构，放到CellData中，进行处理
            // 4.在CellControl中也应该有这个定义传递指标的结构
            // CellMark    
            // ===============================

            // 1.取得本单元格对象
            SetCurrentCell();
            // SetCurrentCell may fall back to the first spread control when none has focus. If it
            // still finds none, the action is dropped silently.
            if (CurrentCell == null) return;

            bool have = this.HaveOpenedData();
            if (!have)
            {
                MessageBoxs.ShowWarningMessage("数据尚未打开，不能操作，请浏览到特定数据");
                return;
            }

            // The active sheet's flag supplies the table name that GetWhere checks and the ID of
            // the current record.
            SheetView sheet = this.CurrentCell.ActiveSheet;
            InputFlag flag = this.SheetInputFlag[sheet];
            if (string.IsNullOrEmpty(flag.DataID)) return;

            // The current record must be in the loaded DataSet, because its column values feed
            // both the WHERE clause and the copied values.
            DataRow[] curRows = flag.Data.Tables[0].Select("ID = '"
                + flag.DataID + "'");
            if (curRows.Length == 0) return;


            DataRow cuRow = curRows[0];

            if (string.IsNullOrEmpty(EXPRESSION)) return;

            // The action set starts as NormUtility's empty structure and is filled from
            // EXPRESSION. Its table 0 holds rows with FROMTBL, TOTBL, FROMCOL, TOCOL and SUBTYPE.
            DataSet d = NormUtility.GetActionStruct();
            d = NormUtility.DeSerialize(d, EXPRESSION);


            // LEFT JOIN ON DATA TABLE RELATIONS========================
            string where = GetWhere(flag, cuRow, d);
            // An empty WHERE means one of three things: there are no @RELATION rows, a relation
            // row does not start from this sheet's table, or a relation row names a column the
            // current row lacks. In each case the action stops before any query runs.
            if (string.IsNullOrEmpty(where)) return;


            // SELECT DATATABLE FROM LEFT JOIN ON ...==========================
            string select = GetFrom(d);
            if (string.IsNullOrEmpty(select)) return;

            // Result shape: SELECT B.QTY,B.ID,B.SYSTEM_DEFAULT_NORM_CODE FROM B where B.OWNER =
            // '42', followed by the ORDER BY below.
            select = select + " where " + where;

            // Puts the row with the highest SCTS, then the highest code, first. The sub-actions
            // below work only on row 0 of the result.
            select += " ORDER BY SCTS DESC,SYSTEM_DEFAULT_NORM_CODE DESC ";


            // Only the two data action types reach this point; each takes its own path below.
            if (ACTIONTYPE == "DATA")
            {
                ExcuteOneAction(select, d, cuRow);
            }
            if (ACTIONTYPE == "DATAADD")
            {
                ExcuteAdd(select, d, cuRow);
            }

        }

        /// <summary>
        /// Runs the query once and applies every non-relation row of the action set, in table
        /// order, to the same result. ADD, SUBTRACT and COPY update the first row or create one.
        /// DELETE cascades a delete from the first row. SAVEHISTORY stores the first row as
        /// history.
        /// </summary>
        private void ExcuteOneAction(string select, DataSet d, DataRow cuRow)
        {
            // The one result set is shared by all sub-actions, so a row created by an earlier COPY
            // or ADD is the row later sub-actions change.
            DataSet targetSet = DACClient.GetDataSet(select);

            // @RELATION rows only describe the join used for the WHERE clause. Every other row is
            // an operation.
            DataRow[] rows = d.Tables[0].Select("SUBTYPE <> '@RELATION'");
            foreach (DataRow r in rows)
            {
                string FROMTBL = r["FROMTBL"].ToString();
                string TOTBL = r["TOTBL"].ToString();
                string FROMCOL = r["FROMCOL"].ToString();
                string TOCOL = r["TOCOL"].ToString();
                string SUBTYPE = r["SUBTYPE"].ToString();

                if (SUBTYPE == "ADD")
                {
                    ExcuteAdd(targetSet, cuRow, FROMCOL, TOCOL, d);
                }
                if (SUBTYPE == "SUBTRACT")
                {
                    ExcuteSubtract(targetSet, cuRow, FROMCOL, TOCOL, d);
                }
                if (SUBTYPE == "DELETE")
                {
                    ExcuteDel(targetSet);
                }
                if (SUBTYPE == "COPY")
                {
                    ExcuteCopy(targetSet, cuRow, FROMCOL, TOCOL, d);
                }
                // An empty result ends the whole method, so operations listed after SAVEHISTORY
                // are skipped as well.
                if (SUBTYPE == "SAVEHISTORY")
                {
                    if (targetSet == null) return;
                    if (targetSet.Tables[0].Rows.Count == 0) return;

                    this.SaveHistory(false, HISACTIONTYPE.CMMAND
                       , TOTBL, targetSet.Tables[0].Rows[0]["ID"].ToString());


                }

            }

        }


        /// <summary>
        /// Writes the current record's values into a target-table row by mapping each action row's
        /// FROMCOL onto TOCOL, then saves the change set through DACClient.
        /// </summary>
        private void ExcuteAdd(string select, DataSet d, DataRow cuRow)
        {
            //1.执行SQL得到结果集，
            //2.指标循环
            //3.指标赋值 TargetCol = 当前对象的 SourceCol
            //4.结果集保存   

            if (cuRow == null) return;


            DataSet targetSet = DACClient.GetDataSet(select);
            targetSet.Tables[0].Clear();
            targetSet.AcceptChanges();

            DataRow[] rows = d.Tables[0].Select("");
            if (targetSet.Tables[0].Rows.Count == 0)
            {
                // 不存在，则创建
                // 1.创建行， 
                // 2.设置行内容
                // 3.行加入集合

                DataRow r1 = targetSet.Tables[0].NewRow();
                // The new row gets a GUID ID and the next SYSTEM_DEFAULT_NORM_CODE of the target
                // table before any values are copied.
                r1["ID"] = System.Guid.NewGuid().ToString();
                targetSet.Tables[0].Rows.Add(r1);

                // 取得系统编码
                bool rightCode = false;
                // The table name is upper-cased for the code lookup. An empty prefix asks for a
                // top-level code.
                string Code = BizCommon.GetCodeColNextCode(
                    targetSet.Tables[0].TableName.ToUpper(),
                    "SYSTEM_DEFAULT_NORM_CODE",
                    "", ref rightCode);

                r1["SYSTEM_DEFAULT_NORM_CODE"] = Code;
            }

            DataRow curRow = targetSet.Tables[0].Rows[0];

            // Every action row is applied, including @RELATION rows, so join columns are copied
            // too. A row that names a missing column throws and is skipped by the empty catch.
            foreach (DataRow r in rows)
            {
                string FROMTBL = r["FROMTBL"].ToString();
                string TOTBL = r["TOTBL"].ToString();
                string FROMCOL = r["FROMCOL"].ToString();
                string TOCOL = r["TOCOL"].ToString();
                string SUBTYPE = r["SUBTYPE"].ToString();

                try
                {
                    curRow[TOCOL] = cuRow[FROMCOL];
                }
                catch
                {

                }

            }

            // GetChanges returns null when nothing changed, which ends the method without a
            // database call.
            DataSet changes = targetSet.GetChanges();
            if (changes == null) return;

            DACClient.UpdateRows100(changes);

        }


        /// <summary>
        /// Sets ToCol on the first target row to the current record's FromCol value, creating the
        /// row when the query found none. AcceptChanges runs only when the update does not return
        /// -1, so a failed save leaves the changes pending in dd.
        /// </summary>
        private void ExcuteCopy(DataSet dd, DataRow cuRow, string FromCol, string ToCol, DataSet RelationSet)
        {
            if (dd == null) return;

            try
            {
                if (dd.Tables[0].Rows.Count == 0)
                {
                    DataRow r1 = dd.Tables[0].NewRow();
                    r1["ID"] = System.Guid.NewGuid().ToString();
                    r1[ToCol] = cuRow[FromCol];
                    dd.Tables[0].Rows.Add(r1);

                    // A created row also receives the relation columns and a code, linking it to
                    // the current record the same way the WHERE clause matched rows.
                    InitRowRelation(r1, cuRow, FromCol, ToCol, RelationSet);
                }
                else
                {
                    // The existing value is overwritten, not accumulated as in ExcuteAdd or
                    // ExcuteSubtract. A missing column is ignored.
                    DataRow Row = dd.Tables[0].Rows[0];
                    try
                    {
                        Row[ToCol] = cuRow[FromCol];
                    }
                    catch
                    {

                    }
                }



                // Any exception, from the row work or the save, is swallowed by the outer catch
                // and nothing is reported.
                DataSet changes = dd.GetChanges();
                if (changes == null) return;

                if (DACClient.UpdateRows100(changes) != -1)
                {
                    dd.AcceptChanges();
                }

            }
            catch
            {

            }
        }

        private void InitRowRelation(DataRow r, DataRow cuRow, string FromCol, string ToCol, DataSet RelationSet)
        {
            //四者之间只能是树形结构 
            //如：四者之间有a-b-c-d为线性结构，但不能a-b-c和b-d四个关系。
            //否则就要在这步前作一步筛选。

            DataRow[] rows = RelationSet.Tables[0].Select("SUBTYPE = '@RELATION'");

            try
            {
                string Tbl = "";
                // With several relation rows, each sets its own TOCOL, and Tbl ends up as the
                // TOTBL of the last one.
                foreach (DataRow r1 in rows)
                {
                    string FROMTBL = r1["FROMTBL"].ToString();
                    string TOTBL = r1["TOTBL"].ToString();
                    string FROMCOL = r1["FROMCOL"].ToString();
                    string TOCOL = r1["TOCOL"].ToString();
                    string SUBTYPE = r1["SUBTYPE"].ToString();
                    r[TOCOL] = cuRow[FROMCOL];
                    Tbl = TOTBL;
                }


                // Any exception here, including from the code lookup, leaves the row without a
                // code, and the caller still saves it.
                bool rightCode = false;
                string Code = BizCommon.GetCodeColNextCode(
                    Tbl.ToUpper(),
                    "SYSTEM_DEFAULT_NORM_CODE",
                    "", ref rightCode);
                r["SYSTEM_DEFAULT_NORM_CODE"] = Code;

            }
            catch
            {

            }

        }

        /// <summary>
        /// Deletes the first row of the query result through the cascading DeleteData overload,
        /// which also removes rows in descendant tables. Errors are swallowed and nothing is
        /// reported.
        /// </summary>
        private void ExcuteDel(DataSet dd)
        {
            if (dd == null) return;
            if (dd.Tables[0].Rows.Count == 0) return;

            try
            {
                // The upper-cased table name and the row's ID are all DeleteData needs; it finds
                // the child tables itself.
                DeleteData(false, dd.Tables[0].TableName.ToUpper(),
                    dd.Tables[0].Rows[0]["ID"].ToString());

            }
            catch
            {

            }

        }

        /// <summary>
        /// Subtracts the current record's FromCol value from ToCol of the first target row.
        /// Example: a target of 10 with a source of 3 becomes 7. With no target row, a new row
        /// starts at -3, or at the raw source value when that does not parse as a decimal.
        /// </summary>
        private void ExcuteSubtract(DataSet dd, DataRow cuRow, string FromCol, string ToCol, DataSet RelationSet)
        {
            if (dd == null) return;

            try
            {
                if (dd.Tables[0].Rows.Count == 0)
                {
                    DataRow r1 = dd.Tables[0].NewRow();
                    r1["ID"] = System.Guid.NewGuid().ToString();
                    decimal subtractValue;
                    r1[ToCol] = decimal.TryParse(cuRow[FromCol].ToString(), out subtractValue) ? (object)(-subtractValue) : cuRow[FromCol];
                    dd.Tables[0].Rows.Add(r1);

                    InitRowRelation(r1, cuRow, FromCol, ToCol, RelationSet);
                }
                else
                {
                    DataRow Row = dd.Tables[0].Rows[0];

                    try
                    {
                        // Only columns of type int, short, long, decimal or double are changed.
                        // Any other type shows a message and leaves the value alone.
                        DataColumn col = dd.Tables[0].Columns[ToCol];
                        if (col.DataType == typeof(int) || col.DataType == typeof(short) || col.DataType == typeof(Int64) ||
                            col.DataType == typeof(decimal) || col.DataType == typeof(double))
                        {
                            // DBNull counts as 0, so subtracting 4 from an empty cell stores -4. A
                            // non-numeric source throws, and the inner catch leaves the row
                            // unchanged.
                            decimal oldValue = Row[ToCol] == DBNull.Value ? 0 : decimal.Parse(Row[ToCol].ToString());
                            decimal subtractValue = decimal.Parse(cuRow[FromCol].ToString());
                            decimal newValue = oldValue - subtractValue;

                            Row[ToCol] = newValue;
                        }
                        else
                        {
                            MessageBox.Show("累加操作只支持数字类型的操作！");
                        }
                    }
                    catch
                    {

                    }
                }

                // Like the other sub-actions, AcceptChanges runs only after an update that did not
                // return -1.
                DataSet changes = dd.GetChanges();
                if (changes == null) return;

                if (DACClient.UpdateRows100(changes) != -1)
                {
                    dd.AcceptChanges();
                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Adds the current record's FromCol value to ToCol of the first target row, or creates the
        /// row holding that value. Example: 10 plus 2.5 stores 12.5, and an empty target is read as
        /// 0.
        /// </summary>
        private void ExcuteAdd(DataSet dd, DataRow cuRow, string FromCol, string ToCol, DataSet RelationSet)
        {
            if (dd == null) return;

            try
            {
                if (dd.Tables[0].Rows.Count == 0)
                {
                    DataRow r1 = dd.Tables[0].NewRow();
                    r1["ID"] = System.Guid.NewGuid().ToString();
                    r1[ToCol] = cuRow[FromCol];
                    dd.Tables[0].Rows.Add(r1);

                    InitRowRelation(r1, cuRow, FromCol, ToCol, RelationSet);
                }
                else
                {
                    DataRow Row = dd.Tables[0].Rows[0];

                    try
                    {
                        // The type test matches ExcuteSubtract: text and date columns are refused
                        // with a message.
                        DataColumn col = dd.Tables[0].Columns[ToCol];
                        if (col.DataType == typeof(int) || col.DataType == typeof(short) || col.DataType == typeof(Int64) ||
                            col.DataType == typeof(decimal) || col.DataType == typeof(double))
                        {
                            // Both values go through decimal.Parse on their string form. A value
                            // that does not parse throws and is swallowed, leaving the row
                            // unchanged.
                            decimal oldValue = Row[ToCol] == DBNull.Value ? 0 : decimal.Parse(Row[ToCol].ToString());
                            decimal addValue = decimal.Parse(cuRow[FromCol].ToString());
                            decimal newValue = addValue + oldValue;

                            Row[ToCol] = newValue;
                        }
                        else
                        {
                            MessageBox.Show("累加操作只支持数字类型的操作！");
                        }
                    }
                    catch
                    {

                    }
                }

                DataSet changes = dd.GetChanges();
                if (changes == null) return;

                if (DACClient.UpdateRows100(changes) != -1)
                {
                    dd.AcceptChanges();
                }

            }
            catch
            {

            }
        }

        private string GetWhere(InputFlag flag, DataRow cuRow, DataSet d)
        {
            DataRow[] rows = d.Tables[0].Select("SUBTYPE = '@RELATION'");

            string where = "";

            // Example: flag.TableName is A, with rows (A, B, CODE, OWNER) and (A, C, ID, OWNER). A
            // current row with CODE 5 and ID x yields B.OWNER = '5' AND C.OWNER = 'x'. The
            // trailing AND is removed by trimming spaces and then the characters A, N and D off
            // the end, stopping at the closing quote.
            foreach (DataRow r in rows)
            {
                //FROMTBL	    TOTBL	            FROMCOL	        TOCOL	        SUBTYPE
                //SYS_DRP_BUS	SYS_DRP_IPTS	    SCPT	        ID	            @RELATION
                //SYS_DRP_BUS	SYS_DRP_IPTS_EDT	SCPT	        ID	            @RELATION
                //SYS_DRP_IPTS	SYS_DRP_IPTS_EDT	SCPT	        SCPT	        @RELATION

                string FROMTBL = r["FROMTBL"].ToString();
                string TOTBL = r["TOTBL"].ToString();
                string FROMCOL = r["FROMCOL"].ToString();
                string TOCOL = r["TOCOL"].ToString();
                string SUBTYPE = r["SUBTYPE"].ToString();


                // A single row that does not start from this sheet's table, or that names a column
                // the current row lacks, rejects the whole action by returning an empty clause.
                if (flag.TableName != FROMTBL) return "";
                if (!cuRow.Table.Columns.Contains(FROMCOL)) return "";


                where = where + " " + TOTBL + "." + TOCOL + " = '"
                    + cuRow[FROMCOL].ToString().Replace("'", "''") + "' AND ";
            }
            where = where.Trim().TrimEnd("AND".ToCharArray());

            return where;
        }

        /// <summary>
        /// Builds the SELECT list from every action row's TOTBL.TOCOL without repeats. It then adds
        /// ID and SYSTEM_DEFAULT_NORM_CODE of the last row's TOTBL, which also becomes the FROM
        /// table.
        /// </summary>
        private string GetFrom(DataSet d)
        {
            DataRow[] rows = d.Tables[0].Select("");

            #region COLS
            string COLS = "";

            string DEFFTBL = "";
            foreach (DataRow r in rows)
            {
                string FROMTBL = r["FROMTBL"].ToString();
                string TOTBL = r["TOTBL"].ToString();
                string FROMCOL = r["FROMCOL"].ToString();
                string TOCOL = r["TOCOL"].ToString();
                string SUBTYPE = r["SUBTYPE"].ToString();

                // The substring test drops repeats: two rows that both target B.QTY add it once.
                string Col = TOTBL + "." + TOCOL + ",";
                if (COLS.IndexOf(Col) == -1)
                {
                    COLS = COLS + Col;
                }
                // Only the last row's target table survives, so every action row is expected to
                // target the same table.
                DEFFTBL = TOTBL;
            }

            string Col1 = DEFFTBL + ".ID,";
            if (COLS.IndexOf(Col1) == -1)
            {
                COLS = COLS + Col1;
            }

            string Col2 = DEFFTBL + ".SYSTEM_DEFAULT_NORM_CODE,";
            if (COLS.IndexOf(Col2) == -1)
            {
                COLS = COLS + Col2;
            }
            #endregion

            // With no action rows DEFFTBL stays empty, and the caller gets an empty string that
            // stops the action.
            if (string.IsNullOrEmpty(DEFFTBL)) return "";

            // Example: rows targeting B.QTY and B.PRICE give SELECT
            // B.QTY,B.PRICE,B.ID,B.SYSTEM_DEFAULT_NORM_CODE FROM B.
            COLS = COLS.Trim().TrimEnd(",".ToCharArray());

            string select = "SELECT " + COLS + " FROM " + DEFFTBL;

            return select;
        }

        /// <summary>
        /// 加载配置文件之后，应该马上把名字，字段等配置存到配置的上层处
        /// 不用返回值了
        /// </summary>
        /// <returns></returns>
        protected virtual void SetOtherActions()
        {
            // 1.录入对象与表单结构的对应关系(一一对应)
            //   有了这个关系之后，就可以操作录入对象
            // 2.主表名(默认名字+单元格名)与子表单的关系
            GetRelationDic();

            // 3.多个表单的关系找到
            GetRelationTree();

            // 4.找到录入对象对应的表单列(取出MARK内容，deserialize),在UI中可见
            SetBackColor();

            // 7.打开第一个默认表单
            DefaultOpenTopData();

        }

        /// <summary>
        /// Resets per-view state before another view is deserialized. It forgets the current spread
        /// control, empties both navigation trees, every sheet map and the table tree, and
        /// re-enables the input area through ISHaveError.
        /// </summary>
        public virtual void ClearRelationDictionary()
        {
            try
            {
                // A failure while disabling @NEWSUB is ignored so the rest of the reset still
                // runs.
                this.SetToolItemEnable("@NEWSUB", false, true);
            }
            catch { }
            
            // Clearing the current control makes SetCurrentCell pick a control of the newly loaded
            // layout.
            this.CurrentCell = null;

            this.cyrotoTreeView_DesignertimeTree.Nodes.Clear(); // 加入后，每打开文件树才清空一次
            this.cyrotoTreeView_RimtimeTree.Nodes.Clear(); // 加入后，每打开文件树才清空一次

            // 实例化（或打开文件时反序列化）
            // 这一片段应该在加载XML之前执行
            // 单元格,包括了多个单元格，每个单元格可以生成多个视图，而这些视图需要对象视图进行区分
            SheetSets.Clear();


            // 所有单元格与主表名的对应关系
            Sheets.Clear();

            // 指标的输入类型，在后面会反序列化出来使用
            SheetInputFlag.Clear();

            // 对照视、表关系
            SheetViewTableRelations.Clear();

            // 对照表与数据控件对象的关系(一个表对应多个数据控件)
            TableSheetViewRelations.Clear();

            // 视图、表的关系树
            TableRelationTree.Nodes.Clear();

            // Setting false re-enables panel_InputContainer, undoing a disable left behind by an
            // earlier view that had no related sheets.
            ISHaveError = false;
            ISOnlyOneSheet = false;


            this.Tool_SheetNameLabel.Text = "";
        }

        /// <summary>
        /// 回写内容的单元格恢复为默认背景色
        /// </summary>
        /// <returns></returns>
        protected virtual void SetBackColor()
        {

            // Visits only sheets registered in SheetViewTableRelations. The keys are copied into
            // an array first, and each bound cell gets the sheet's DefaultStyle.BackColor.
            SheetView[] Sheets = new SheetView[SheetViewTableRelations.Keys.Count];
            SheetViewTableRelations.Keys.CopyTo(Sheets, 0);

            // 取出每个视图的绑定内容，设置背景色
            for (int i = 0; i < Sheets.Length; i++)
            {
                List<INormTager> tags = NormUtility.GetNormColumns(Sheets[i]);

                for (int j = 0; j < tags.Count; j++)
                {
                    int col = tags[j].X;
                    int row = tags[j].Y;
                    // An X of -1, the value grid-column tags use for their row elsewhere in this
                    // class, is clamped to 0 so the indexer gets a valid first index.
                    if (col == -1)
                    {
                        col = 0;
                    }


                    Sheets[i].Cells[col, row].BackColor = Sheets[i].DefaultStyle.BackColor;
                }
            }

        }

        /// <summary>
        /// Sets Init so that loading cell types and wiring handlers in the calls below is not saved
        /// as edits, then returns to Editing.
        /// </summary>
        protected virtual void GetRelationDic()
        {
            DataEditStatus = EditStatus.Init;

            // 单元格,包括了多个单元格，每个单元格可以生成多个视图，而这些视图需要对象视图进行区分
            this.GetSheets();

            //  所有单元格与主表名的对应关系
            //  所有主表名与单元格的对应关系
            //  所有主表名对应的单元格的对应关系
            this.GetSheetAndTableRelations();

            // Commands are rebuilt here because the group box's MarkSet belongs to the view that
            // was just deserialized.
            SetCommand();
            DataEditStatus = EditStatus.Editing;
        }

        /// <summary>
        /// 所有单元格(包含其默认视图)的描述及描述的对应关系
        /// 这些单元格及描述能形成一棵树
        /// </summary>
        /// <returns></returns>
        protected virtual void GetSheets()
        {
            // Iterates a copy of SheetSets. Sets with no sheet entries are skipped.
            SheetSet[] SheetArray = SheetSets.ToArray();
            for (int i = 0; i < SheetArray.Length; i++)
            {
                if (SheetArray[i].Sheets == null
                    || SheetArray[i].Sheets.Length == 0) continue;

                for (int j = 0; j < SheetArray[i].Sheets.Length; j++)
                {
                    string Sheet = SheetArray[i].Sheets[j].SheetID;
                    string Description = SheetArray[i].Sheets[j].SheetDescription;

                    // The ContainsKey test guards Add, which would throw on a repeated sheet ID.
                    if (Sheets.ContainsKey(Sheet)) continue;

                    Sheets.Add(Sheet, Description);
                }

            }
        }

        /// <summary>
        /// 所有单元格与主表名的对应关系
        /// 每个单元格的默认视图存储了主表名，设计时从视图中取出对应关系
        /// 所有主表名对应的单元格的对应关系，
        /// 主要是处理第一个显示的单元格
        /// </summary>
        /// <returns></returns>
        protected virtual void GetSheetAndTableRelations()
        {
            // Only direct children of the data-input group box are scanned. An empty box leaves
            // every map empty, which GetRelationTree then reports as an error.
            Control Container = cyrotoGroupBox_DataInput;
            if (Container.Controls.Count == 0) return;

            for (int i = 0; i < Container.Controls.Count; i++)
            {
                Control c = Container.Controls[i];

                if (!(c is CellControl)) continue;

                CellControl ctl = c as CellControl;
                // Each handler is removed before it is added, so loading views repeatedly into the
                // same controls leaves one subscription per event.
                ctl.Cell.GotFocus -= new EventHandler(Cell_GotFocus);
                ctl.Cell.GotFocus += new EventHandler(Cell_GotFocus);

                ctl.Cell.LostFocus -= new EventHandler(Cell_LostFocus);
                ctl.Cell.LostFocus += new EventHandler(Cell_LostFocus);

                ctl.Cell.SelectionChanged -= new SelectionChangedEventHandler(Cell_SelectionChanged);
                ctl.Cell.SelectionChanged += new SelectionChangedEventHandler(Cell_SelectionChanged);


                ctl.Cell.DoubleClick -= new EventHandler(Cell_DoubleClick);
                ctl.Cell.DoubleClick += new EventHandler(Cell_DoubleClick);

                ctl.Cell.ActiveSheetChanged -= new EventHandler(Cell_ActiveSheetChanged);
                ctl.Cell.ActiveSheetChanged += new EventHandler(Cell_ActiveSheetChanged);


                ctl.Cell.Change -= new ChangeEventHandler(Cell_Change);
                ctl.Cell.Change += new ChangeEventHandler(Cell_Change);

                SetContextMenu(ctl.Cell);

                // Only MyCell spread controls expose KeyInputed, so other controls are wired
                // without it.
                if (ctl.Cell is MyCell)
                {
                    MyCell myCell = ctl.Cell as MyCell;
                    myCell.KeyInputed -= new MyCell.KeyInput(myCell_KeyInputed);
                    myCell.KeyInputed += new MyCell.KeyInput(myCell_KeyInputed);
                }

                // 每个sheet设置合并类型，这对于表单作用目前为止只是加亮源表单
                for (int j = 0; j < ctl.Cell.Sheets.Count; j++)
                {
                    SheetView sheet = ctl.Cell.Sheets[j];

                    // Cell types and the CellChanged handler are set before the tag checks below,
                    // so they apply to every sheet, tagged or not.
                    NormUtility.LoadCellType(sheet);

                    sheet.CellChanged -= new SheetViewEventHandler(sheet_CellChanged);
                    sheet.CellChanged += new SheetViewEventHandler(sheet_CellChanged);

                    // 表名
                    string TableName = "";
                    // Row and column -1 read a sheet-level tag. A sheet that lacks @TABLENAME,
                    // @VIEWTYPE or @SheetID is not registered.
                    TagerStruct tag = cellUtility.GetSheetTagItem(sheet, -1, -1, "@TABLENAME");
                    if (string.IsNullOrEmpty(tag.Content)) continue;

                    TableName = tag.Content;


                    // 视图类型
                    TagerStruct ViewTag = cellUtility.GetSheetTagItem(sheet, -1, -1, "@VIEWTYPE");
                    if (string.IsNullOrEmpty(ViewTag.Content)) continue;

                    string ViewTypeStr = ViewTag.Content;
                    // Enum.Parse throws on a view type not defined in ViewType, which ends the
                    // scan of all remaining sheets and controls.
                    ViewType tp = (ViewType)Enum.Parse(typeof(ViewType), ViewTypeStr);


                    // 视图ID
                    TagerStruct SheetTag = cellUtility.GetSheetTagItem(sheet, 0, 0,
                        "@SheetID");
                    // @SheetID is read from cell (0,0), not from sheet level.
                    if (string.IsNullOrEmpty(SheetTag.Content)) continue;
                    string SHEETID = SheetTag.Content;


                    //=============1.升降级别==========
                    TagerStruct CanLevel = cellUtility.GetSheetTagItem(sheet, -1, -1, "@CANLEVEL");
                    // @CANLEVEL only has to be non-empty; its content is not interpreted.
                    bool can = false;
                    string CanLevelStr = CanLevel.Content;
                    if (!string.IsNullOrEmpty(CanLevelStr))
                    {
                        can = true;
                    }

                    // 参照
                    TagerStruct[] refs = cellUtility.GetSheeTagItems(sheet, "@NORMREF");


                    // The search over a copy of the keys decides whether a flag is created or an
                    // existing one is refreshed.
                    bool have = false;
                    SheetView[] keys = new SheetView[SheetInputFlag.Keys.Count];
                    SheetInputFlag.Keys.CopyTo(keys, 0);
                    for (int k = 0; k < keys.Length; k++)
                    {
                        if (keys[k] == sheet)
                        {
                            have = true;
                            break;
                        }
                    }


                    InputFlag flag;

                    // A new flag starts with no data, GridRowIndex -1 and the sheet's bound
                    // columns. An existing flag keeps its Data, DataID and GridRowIndex and only
                    // has its layout fields refreshed.
                    if (!have)
                    {
                        // 表单
                        flag = new InputFlag();
                        flag.Control = Container as INormContainer;
                        flag.Cell = ctl;
                        flag.Sheet = sheet;
                        flag.InputType = tp;
                        flag.GridRowIndex = -1;
                        flag.TableName = TableName;
                        flag.SheetID = SHEETID;
                        flag.ISLevel = can;
                        flag.LevelDisplayColumns = "";
                        flag.Columns = NormUtility.GetNormColumns(sheet);

                        // 视图设计的时候创建
                        flag.REFS = refs;


                        SheetInputFlag.Add(sheet, flag);
                    }
                    else
                    {
                        flag = SheetInputFlag[sheet];

                        flag.Control = Container as INormContainer;
                        flag.Cell = ctl;
                        flag.Sheet = sheet;
                        flag.InputType = tp;

                        SheetInputFlag[sheet] = flag;

                        flag.TableName = TableName;
                        flag.SheetID = SHEETID;
                        flag.ISLevel = can;
                        flag.LevelDisplayColumns = "";
                        flag.Columns = NormUtility.GetNormColumns(sheet);

                        // 视图设计的时候创建
                        flag.REFS = refs;
                    }

                    // 一个单元格只有一个表名
                    if (!SheetViewTableRelations.ContainsKey(sheet))
                    {
                        // The first registration wins: a sheet seen again keeps its original table
                        // name.
                        this.SheetViewTableRelations.Add(sheet, TableName);
                    }

                    // 一个表名对应多个单元格
                    if (!TableSheetViewRelations.ContainsKey(TableName))
                    {
                        // A table bound to several sheets collects them in discovery order.
                        // Element 0 becomes the sheet that NewData, RefreshData and
                        // OpenDefaultData use for that table.
                        List<SheetView> sheetList = new List<SheetView>();
                        sheetList.Add(sheet);
                        this.TableSheetViewRelations.Add(TableName, sheetList);
                    }
                    else
                    {
                        List<SheetView> sheetList = TableSheetViewRelations[TableName];
                        if (sheetList == null)
                        {
                            sheetList = new List<SheetView>();
                        }

                        if (!sheetList.Contains(sheet))
                        {
                            sheetList.Add(sheet);
                            TableSheetViewRelations[TableName] = sheetList;
                        }

                    }
                }

                // @NEWSUB follows the active sheet of each control in turn, so the last control
                // scanned decides its final state.
                try
                {
                    SheetView sheet1 = ctl.Cell.ActiveSheet;
                    if (sheet1 != null)
                    {
                        bool can = NormUtility.CanLevel(sheet1);
                        if (can)
                        {
                            this.SetToolItemEnable("@NEWSUB", true, true);
                        }
                        else
                        {
                            this.SetToolItemEnable("@NEWSUB", false, true);
                        }
                    }
                }
                catch { }

            }
        }

        /// <summary>
        /// All spread controls share ContextMenuStrip_Main. The two items are added only on the
        /// first call, found again by their Name, and the Opening handler is detached before being
        /// reattached so it runs once per opening.
        /// </summary>
        private void SetContextMenu(FarPoint.Win.Spread.FpSpread fpSpread)
        {
            ContextMenuStrip s = this.ContextMenuStrip_Main;

            if (!s.Items.ContainsKey("@ADDTREE"))
            {
                ToolStripMenuItem m0 = new ToolStripMenuItem();
                m0.Text = "添加到动态树(&T)";
                m0.ToolTipText = "添加到动态树";
                m0.Tag = "@ADDTREE";
                m0.Name = "@ADDTREE";
                m0.Image = Cyroto.Client.Resources.IcoResource.RedCell;

                s.Items.Add(m0);

                s.Items.Add(new ToolStripSeparator());
            }

            if (!s.Items.ContainsKey("@ADDFILTER"))
            {
                ToolStripMenuItem m0 = new ToolStripMenuItem();
                m0.Text = "添加筛选条件(&C)";
                m0.ToolTipText = "添加筛选条件";
                m0.Tag = "@ADDFILTER";
                m0.Name = "@ADDFILTER";
                m0.Image = Cyroto.Client.Resources.IcoResource.Add;

                s.Items.Add(m0);
            }


            fpSpread.ContextMenuStrip = s;

            LoadEvents(fpSpread);

            s.Opening -= new CancelEventHandler(context_Opening);
            s.Opening += new CancelEventHandler(context_Opening);
        }

        /// <summary>
        /// Builds TableRelationTree from the table names of the registered sheets.
        /// </summary>
        protected virtual void GetRelationTree()
        {
            string[] keys = new string[TableSheetViewRelations.Count];
            this.TableSheetViewRelations.Keys.CopyTo(keys, 0);
            if (keys.Length == 0)
            {
                // Setting ISHaveError disables the input area, so a view with no tagged sheets
                // cannot be edited.
                ISHaveError = true;
                MessageBoxs.ShowWarningMessage("该数据窗体没有关联表单，不能继续操作");
                return;
            }



            NormUtility.CreateRelationTreeByRelation(TableRelationTree, keys);
            int count = NormUtility.GetAllNodes(TableRelationTree).Count;
            // A node count that differs from the table count is taken as a sign that some tables
            // reference each other. The warning is shown, and the view still opens.
            if (count != keys.Length)
            {
                MessageBoxs.ShowWarningMessage(@"表单中存在着互相引用或者循环引用的关系，这样一来，对这些表单您将无法进行主子表单联动操作。");
            }

            // The tree kept in _AllTableRelationTree comes from AutoItems.AllRelationTree,
            // separate from the view-limited tree built above.
            this._AllTableRelationTree = AutoItems.AllRelationTree;
        }

        private void context_Opening(object sender, CancelEventArgs e)
        {
            if (CurrentCell == null)
            {
                e.Cancel = true;
                return;
            }
            SheetView Sheet = CurrentCell.ActiveSheet;
            if (Sheet == null)
            {
                e.Cancel = true;
                return;
            }

            InputFlag flag = SheetInputFlag[Sheet];

            TagerStruct[] REFS = flag.REFS;
            int Row = Sheet.ActiveRowIndex;
            int Col = Sheet.ActiveColumnIndex;
            // Grid references are stored per column, so the row is passed as -1 for the lookup.
            if (flag.InputType == ViewType.GRID)
            {
                Row = -1;
            }

            //取得当前单元格对象
            string TagerXML = NormUtility.GetRefXml(REFS, Row, Col, flag.InputType);

            INormTager Tager = NormUtility.GetTager(Sheet, Row, Col);

            if (string.IsNullOrEmpty(TagerXML))
            {
                this.SetToolItemEnable("@ADDTREE", false, true);
            }
            else
            {
                string Type = XmlCoder.GetFistNodeInnerText(TagerXML, "DOCUMENTTYPE");
                if (Type != "REF_SHEET" && Type != "REF_DICTIONARY")
                {
                    this.SetToolItemEnable("@ADDTREE", false, true);
                }
                else
                {
                    this.SetToolItemEnable("@ADDTREE", true, true);
                }
            }

            // An unbound cell disables both items, overriding the reference check above.
            if (Tager != null)
            {
                if (Tager.DISPTYPE == "BIGTEXT" || Tager.DISPTYPE == "IMAGEUSER" || Tager.DISPTYPE == "BIGBINARY" || Tager.DISPTYPE == "PICTURE")
                {
                    this.SetToolItemEnable("@ADDFILTER", false, true);
                }
                else
                {
                    this.SetToolItemEnable("@ADDFILTER", true, true);
                }
            }
            else
            {
                this.SetToolItemEnable("@ADDFILTER", false, true);
                this.SetToolItemEnable("@ADDTREE", false, true);
            }


        }

        /// <summary>
        /// Routes a menu click through InvokeMessage, using the item's Tag as the message flag. The
        /// menu is hidden before the action runs.
        /// </summary>
        private void context_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null) return;

            this.ContextMenuStrip_Main.Visible = false;


            CyrotoMessage message = new CyrotoMessage();
            message.TypeFlag = e.ClickedItem.Tag.ToString();
            this.InvokeMessage(message);
        }

        /// <summary>
        /// The spread control that received focus last becomes CurrentCell, and most actions read
        /// the active sheet from it.
        /// </summary>
        private void Cell_GotFocus(object sender, EventArgs e)
        {
            FarPoint.Win.Spread.FpSpread num = sender as FarPoint.Win.Spread.FpSpread;
            _CurrentCell = num;
        }

        /// <summary>
        /// 在工具栏上显示当前表单名称并绑定导航数据
        /// </summary>
        protected virtual void LoadSheetDataTool(DataSet d, InputFlag flag, SheetView Sheet)
        {
            // With d null, the flag's loaded data is shown. With both null, the toolbar keeps
            // showing the previous sheet.
            if (d == null)
            {
                d = flag.Data;
            }
            if (d == null) return;

            // The full-width colon ends the name part; SetLebelText and ClearLebelText split the
            // label text on it.
            this.Tool_SheetNameLabel.Text = Sheet.SheetName + "：";
            this.CurrentDataNavigater.DataSource = d.Tables[0];
            // The Tag records which sheet the navigator is bound to, which lets
            // Cell_ActiveSheetChanged skip rebinding for the same sheet.
            this.CurrentDataNavigater.Tag = Sheet;
        }

        private void Cell_ActiveSheetChanged(object sender, EventArgs e)
        {
            ClearLebelText();

            // Reads _CurrentCell, which the GotFocus handler keeps up to date.
            FarPoint.Win.Spread.SheetView sheet = this._CurrentCell.ActiveSheet;
            try
            {
                bool can = NormUtility.CanLevel(sheet);
                if (can)
                {
                    this.SetToolItemEnable("@NEWSUB", true, true);
                }
                else
                {
                    this.SetToolItemEnable("@NEWSUB", false, true);
                }
            }
            catch
            {

            }
            // The indexer throws for a sheet that was never registered.
            InputFlag flag = SheetInputFlag[sheet];

            if (flag.Data == null || flag.Data.Tables[0].Rows.Count == 0)
            {
                this.RefreshData(true); //显示当前NEW后保存的数据
            }
            else
            {
                // Stale-child check. Example: the parent sheet's current record is P2, but this
                // sheet's first row has SCPT P1, so RefreshData reloads the sheet for P2.
                List<TreeNode> nodes = NormUtility.GetNodes(TableRelationTree, NormUtility.GetTableName(sheet));
                if (nodes.Count == 0) return;

                // Top-level tables have no parent to compare with. The method returns here without
                // rebinding the navigator.
                if (nodes[0].Parent == null) return;

                string ParentTbl = nodes[0].Parent.Name;

                List<SheetView> PSheets = TableSheetViewRelations[ParentTbl];

                if (PSheets.Count == 0) return;

                SheetView psheet = PSheets[0];

                InputFlag flag1 = SheetInputFlag[psheet];
                string ParentID = flag.Data.Tables[0].Rows[0]["SCPT"].ToString();
                if (ParentID != flag1.DataID)
                {
                    this.RefreshData(true); //显示当前NEW后保存的数据
                }
            }

            if (this.CurrentDataNavigater.Tag != sheet)
            {
                this.LoadSheetDataTool(null, flag, sheet);
            }
        }

        /// <summary>
        /// Records the control that lost focus, which PreviewCell exposes.
        /// </summary>
        private void Cell_LostFocus(object sender, EventArgs e)
        {
            FarPoint.Win.Spread.FpSpread num = sender as FarPoint.Win.Spread.FpSpread;
            _PreviewCell = num;
        }

        /// <summary>
        /// In grid sheets, each row click makes that row the current record and moves the navigator
        /// to it. In every sheet, the cell type of the newly active cell is loaded under Init so
        /// that setting it is not saved as an edit.
        /// </summary>
        private void Cell_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SheetView sheet = CurrentCell.ActiveSheet;
            if (SheetInputFlag[sheet].InputType == ViewType.GRID)
            {
                int row = sheet.ActiveRowIndex;
                int col = sheet.ActiveColumnIndex;

                this.NavigateData(row);

                // BindDataRow moves the active cell to column 0 of the bound row; this puts it
                // back on the clicked column.
                sheet.SetActiveCell(row, col);
                if (this.CurrentDataNavigater.Navigater.Buttons.CurrencyManager != null)
                {
                    this.CurrentDataNavigater.Navigater.Buttons.CurrencyManager.Position = row;
                }
            }
            
            try
            {
                DataEditStatus = EditStatus.Init;
                int row = sheet.ActiveRowIndex;
                int col = sheet.ActiveColumnIndex;

                NormUtility.LoadCellType(sheet, row, col);
                DataEditStatus = EditStatus.Editing;
            }
            catch
            {

            }
        }

        private void myCell_KeyInputed(System.Windows.Forms.Keys keyData)
        {
        }

        private void Cell_Change(object sender, ChangeEventArgs e)
        {
        }

        /// <summary>
        /// Autosave entry point: each user edit is written to the database at once through
        /// SaveDataEdit, except while DataEditStatus is not Editing.
        /// </summary>
        private void sheet_CellChanged(object sender, SheetViewEventArgs e)
        {
            // 改变UI，使其可以写
            if (DataEditStatus != EditStatus.Editing) return;

            // 保存数据必须知道当前UI对象的类型以及数据对象
            if (this.CurrentCell == null) return;

            // The flag comes from the active sheet of CurrentCell, not from the sender, so the
            // edited sheet must belong to the focused control.
            SheetView sheet = CurrentCell.ActiveSheet;
            InputFlag flag = SheetInputFlag[sheet];

            SaveDataEdit(flag, e.Row, e.Column);

        }

        private void Cell_DoubleClick(object sender, EventArgs e)
        {
            MessageBox.Show("双击");
        }

        /// <summary>
        /// Maps a navigator button to a target row index, binds that row and moves the
        /// CurrencyManager to it. Every path returns true.
        /// </summary>
        private bool SheetDataNavigator_ButtonClick(DataViewNavigater Navigater, CurrencyManager DataManager, NavigatorButton Button, int Position)
        {


            DataTable table = Navigater.DataSource as DataTable;
            if (table == null) return true;

            int newPosition = Position;
            int index = -1;
            // Next and Previous are relative to Position. Previous at row 0 gives -1, which the
            // check below treats as no move. Next at the last row gives the row count, which
            // NavigateData treats as out of range.
            if (Button.ButtonType == NavigatorButtonType.NextPosition)
            {
                index = newPosition + 1;
            }
            if (Button.ButtonType == NavigatorButtonType.PreviousPosition)
            {
                index = newPosition - 1;
            }
            if (Button.ButtonType == NavigatorButtonType.LastPosition)
            {
                index = table.Rows.Count - 1;
            }
            if (Button.ButtonType == NavigatorButtonType.FirstPosition)
            {
                index = 0;
            }

            // The dialog accepts 1 to the row count, and entering 5 moves to index 4. Cancelling
            // leaves the position unchanged.
            if (Button.ButtonType == NavigatorButtonType.HerePosition)
            {
                NameDialog nameDialog = new NameDialog();
                nameDialog.HereValueType = NameDialog.ValueType.Int;
                nameDialog.MaxValue = table.Rows.Count;
                nameDialog.MinValue = 1;
                nameDialog.Description = "转到第X行，最大" + nameDialog.MaxValue.ToString() + ",最小1：";
                nameDialog.ShowDialog();

                if (nameDialog.DialogResult != DialogResult.OK) return true;

                int Row = int.Parse(nameDialog.Value);
                index = Row - 1;
            }


            // -1 also covers any button type not handled above.
            if (index == -1) return true;

            this.NavigateData(index);

            DataManager.Position = index;

            return true;
        }

        /// <summary>
        /// Creates and immediately saves a new record for the active sheet. It first finds the
        /// parent table and parent ID from the parent sheet's current record, the designer-tree
        /// selection, or a picker dialog, and enforces one-to-one limits. It then assigns an ID and
        /// code, writes default values to the sheet, inserts the row, stores SCPT and copies
        /// referenced parent values. AddSubData makes the current record's code the prefix of the
        /// new code.
        /// </summary>
        public void NewData(bool AddSubData)
        {
            SetCurrentCell();
            if (CurrentCell == null) return;


            #region ...一个单元格的主表可能有多个父表名

            // 主表再存储隶属的单元格上，多父表引用子表发生错误时
            // 1.有选择的另一个单元格为依据
            // 2.导航树上找到依据(类型相符)
            // 3.如果选择的另一个单元格没有存储特定的内容，可以让用户选择隶属的表名        

            #endregion
            // 保存之前需要检查：
            // 1.是否设计时加载了单元格
            // 2.是否设计时加载了表名与数据的引用关系      

            // 如果单元格中有录入标记，则可以取得所有的该单元格对应的主表名
            SheetView sheet = CurrentCell.ActiveSheet;
            if (sheet == null) return;


            // 取得主表名，如果出现不一致，则主表名不正确
            // 否则可能出错
            if (!SheetInputFlag.ContainsKey(sheet))
            {
                MessageBoxs.ShowWarningMessage("有错误，无法新建数据");
                return;
            }


            // A sheet without a table mapping was skipped during registration and cannot take new
            // rows.
            if (!this.SheetViewTableRelations.ContainsKey(sheet))
            {
                MessageBoxs.ShowWarningMessage("有错误，无法新建数据");
                return;
            }

            string ParentTbl = "";
            string ParentID = "";
            DataRow ParentRow = null;

            // 取得主表
            string TableName = this.SheetViewTableRelations[sheet];
            InputFlag flag = SheetInputFlag[sheet];


            TreeNode ParentNode = null;
            // False means the parent sheet has no current record. ParentNode is set in that case,
            // so its Text names the parent sheet in the warning.
            bool HVIP = this.CheckSelectParent(flag, out ParentNode, out ParentID);
            if (HVIP == false)
            {
                MessageBoxs.ShowWarningMessage("请选中上级的表单【" + ParentNode.Text + "】的特定数据，如果不选中上级数据，就无法添加下级数据。");
                return;
            }

            // A parent ID found in the parent sheet fixes the parent table to that tree node's
            // Name.
            if (!string.IsNullOrEmpty(ParentID))
            {
                ParentTbl = ParentNode.Name;
            }



            // 当前只能是一个形如图结构关系中选择,
            // 或者指定注入一个新的引用数据
            // 父表单没有指定行，父表单可能有多个


            if (string.IsNullOrEmpty(ParentID))
            {
                // 按导航树取得上级数据
                string treeParentTable = NormUtility.GetParentTblFromTree(TableName, this.cyrotoTreeView_DesignertimeTree);
                // Next source is the designer navigation tree. Its selected node must carry
                // TypeFlag '@' plus the parent table name, and that node's ID becomes the parent
                // ID.
                if (!string.IsNullOrEmpty(treeParentTable))
                {
                    string desc = NormUtility.GetTblDescription(treeParentTable);


                    if (cyrotoTreeView_DesignertimeTree.SelectedNode == null)
                    {
                        MessageBoxs.ShowWarningMessage("请在导航树上选中【" + desc + "】类型的节点，然后添加该表单数据。");
                        return;
                    }
                    Selection cu = cyrotoTreeView_DesignertimeTree.SelectedNode.Tag as Selection;
                    if (cu.TypeFlag != "@" + treeParentTable)
                    {
                        MessageBoxs.ShowWarningMessage("请在导航树上选中【" + desc + "】类型的节点，然后添加该表单数据。");
                        return;
                    }
                    ParentID = cu.ID;
                    ParentTbl = cu.TypeFlag.Replace("@", "");
                }
                else
                {
                    // Last source is the parent tables listed in the data dictionary. With
                    // several, the user chooses once per child table and the choice is remembered;
                    // with one, it is used directly.
                    List<string> pTables = NormUtility.GetAllParentTblsByDic(TableName);
                    if (pTables.Count > 0)
                    {

                        if (!this.CustomUpperTables.ContainsKey(TableName))
                        {
                            if (pTables.Count > 1)
                            {
                                DialogResult dr = MessageBoxs.ShowYesNoAskMessage("当前表单隶属于其他表单之下，您需要选择一个上级表单然后再录入数据，现在选择吗？");
                                if (dr != DialogResult.Yes) return;


                                ComboBoxSelect s = new ComboBoxSelect();
                                for (int i = 0; i < pTables.Count; i++)
                                {
                                    string TableNameStr = pTables[i];
                                    string TableDesc = BizCommon.GetTableDesc(TableNameStr);

                                    Selection d = new Selection();
                                    d.Text = TableDesc;
                                    d.Value = TableNameStr;
                                    s.comboBox_Items.Items.Add(d);
                                }
                                DialogResult dr2 = s.ShowDialog();
                                if (dr2 != DialogResult.OK) return;

                                Selection select = s.comboBox_Items.SelectedItem as Selection;
                                ParentTbl = select.Value;

                                if (this.CustomUpperTables.ContainsKey(TableName))
                                {
                                    this.CustomUpperTables[TableName] = ParentTbl;
                                }
                                else
                                {
                                    this.CustomUpperTables.Add(TableName, ParentTbl);
                                }


                            }
                            else
                            {
                                ParentTbl = pTables[0];
                            }


                        }
                        else
                        {
                            ParentTbl = this.CustomUpperTables[TableName];
                        }



                        // Answering anything but Yes turns the reminder off for later calls. The
                        // record picker opens either way.
                        if (this.ShowSelectUpperAgain)
                        {
                            string ParentTblDescription = BizCommon.GetTableDesc(ParentTbl);
                            string TableNameDescription = BizCommon.GetTableDesc(TableName);

                            if (MessageBoxs.ShowYesNoAskMessage("现在弹出【" + ParentTblDescription + "】的数据供您选择，然后在您选择的数据之下添加【" + TableNameDescription + "】数据。下次还提示吗？") != DialogResult.Yes)
                            {
                                this.ShowSelectUpperAgain = false;
                            }

                        }


                        // Cancelling the picker ends NewData with nothing created.
                        MainOrREFTblDataSelect RefTableDia = new MainOrREFTblDataSelect();
                        RefTableDia.OpenSheets(ParentTbl);

                        RefTableDia.ShowDialog();
                        if (RefTableDia.DialogResult != DialogResult.OK) return;

                        ParentID = RefTableDia.DataID;
                    }
                }



            }

            // The parent row is loaded so its referenced values can be copied into the new record
            // after saving. A parent that no longer exists stops creation.
            if (!string.IsNullOrEmpty(ParentTbl) && !string.IsNullOrEmpty(ParentID))
            {


                string select = "select * from "
                    + ParentTbl + " where id = '"
                    + EscapeSqlText(ParentID) + "'";

                DataTable parentRows = DACClient.GetDataTable(select);
                if (parentRows.Rows.Count == 0)
                {
                    MessageBoxs.ShowWarningMessage("您选择的主表数据不存在，请刷新后重新操作。");
                    return;
                }

                ParentRow = parentRows.Rows[0];

            }




            // One-to-one sheets accept a single child per parent. Example: if the child table
            // already has one row whose SCPT is the chosen parent ID, the count is 1, creation is
            // refused and the sheet is refreshed to show that row.
            bool ISOntToOne = NormUtility.IsOntToOne(sheet);
            if (ISOntToOne)
            {
                TreeNode node = NormUtility.GetNode(this._AllTableRelationTree, TableName);
                TreeNode Pnode = node.Parent;
                if (Pnode != null)
                {
                    string ParentT = Pnode.Name;
                    string select = "select count(id) from "
                        + TableName + " where scpt in ( select id from "
                        + ParentT + " where id = '"
                        + EscapeSqlText(ParentID) + "')";

                    object obj = DACClient.ExcuteScalar(select);
                    if (obj == null)
                    {
                        MessageBoxs.ShowWarningMessage(
                            "数据有错误。出现这种错误的原因可能有：\r\n1.数据库配置不正确；\r\n2.所需指标项不存在；\r\n3.表单设计完成后未同步到数据库。"
                            );
                        return;
                    }


                    // A null scalar is reported above as a configuration error. Otherwise the
                    // count is parsed from its string form.
                    int shu = int.Parse(obj.ToString());


                    if (shu >= 1)
                    {
                        MessageBox.Show("该表单数据与上级数据是一一对应关系，不是一对多关系，该表单中已经有一条数据与上级数据对应了。");

                        this.RefreshData(false);
                        return;
                    }
                }
            }


            // Adding a sub-record requires a current record to place it under.
            if (AddSubData)
            {
                if (string.IsNullOrEmpty(flag.DataID))
                {
                    MessageBoxs.ShowWarningMessage("您选择的一条当前数据，然后在该数据下面添加下级");
                    return;
                }
            }

            // A sheet that has never loaded data gets an empty DataSet with the table's structure.
            if (flag.Data == null)
            {
                DataSet RowSet = NormUtility.GetDataSetStruct(TableName);
                flag.Data = RowSet;
                SheetInputFlag[sheet] = flag;
            }

            DataRow r = flag.Data.Tables[0].NewRow();


            // The GUID becomes both the row ID and the flag's current record ID.
            string MyID = System.Guid.NewGuid().ToString();
            r["ID"] = MyID;

            // 添加同级数据的时候，先取得同级对象的Code，新行的Code同级数据Code加1，
            // 父表的ScopeTo为父表行的ScopeTo,
            // 子表的父ID存储在：指针管理字段SCPT中


            // 当前对象ID，父ID，当前对象编码，父对象编码
            string CurrentID = flag.DataID;
            // For a sub-record, the current record's code becomes the prefix for the new code.
            string ParentCode = "";
            if (AddSubData)
            {
                DataRow[] CurrentRows = flag.Data.Tables[0].Select("ID = '" + CurrentID + "'");
                if (CurrentRows.Length > 0)
                {
                    ParentCode = CurrentRows[0]["SYSTEM_DEFAULT_NORM_CODE"].ToString();
                }

            }


            bool rightCode = false;
            // Top-level records get a code with an empty prefix; sub-records get one derived from
            // the parent code passed in.
            if (!AddSubData)
            {
                r["SYSTEM_DEFAULT_NORM_CODE"] = BizCommon.GetCodeColNextCode(r.Table.TableName, "SYSTEM_DEFAULT_NORM_CODE", "", ref rightCode);
            }
            else
            {
                r["SYSTEM_DEFAULT_NORM_CODE"] = BizCommon.GetCodeColNextCode(r.Table.TableName, "SYSTEM_DEFAULT_NORM_CODE", ParentCode, ref rightCode);
            }


            // 不能直接添加，需要执行指标映射操作
            // 行绑定 获取界面默认值并将其作默认值新增条目
            this.AddBindDataRow(ref flag, r, AddSubData);



            // The row joins the table only after AddBindDataRow has filled it and written it to
            // the sheet; DataID then points at it.
            flag.Data.Tables[0].Rows.Add(r);
            flag.DataID = MyID;

            SheetInputFlag[sheet] = flag;

            // Only a result of exactly 1 counts as success. Any other result shows the failure
            // message and leaves the row pending in flag.Data.
            DataSet dsChanges = flag.Data.GetChanges();
            int res = DACClient.UpdateRows100(dsChanges);
            if (res == 1)
            {
                // After acceptance, referenced cells are filled from the parent row, SCPT is saved
                // in a second update, and the navigator is rebound.
                flag.Data.AcceptChanges();


                // 刷新界面上的绑定内容,如果是主表则同样需要刷新上级指标，因为可能存在注入
                this.AddRowRefreshREF(flag, r, ParentRow);

                // 和上级关联
                this.SaveParentID(r, ParentID);

                this.LoadSheetDataTool(flag.Data, flag, sheet);
            }
            else
            {
                MessageBoxs.ShowWarningMessage("保存失败！");
            }
        }

        /// <summary>
        /// Keeps a record-picker dialog open, through args.Handled, when no record ID is selected.
        /// </summary>
        private void refDia_OKing(OkCancalArgs args)
        {
            MainOrREFTblDataSelect m = args.sender as MainOrREFTblDataSelect;
            if (string.IsNullOrEmpty(m.DataID))
            {
                MessageBoxs.ShowWarningMessage("请选中特定的ID");
                args.Handled = true;
            }
        }

        /// <summary>
        /// Writes the parent ID into SCPT. An empty ParentID stores an empty string.
        /// </summary>
        private void SaveParentID(DataRow r, string ParentID)
        {
            r["SCPT"] = ParentID;

            // Saves every pending change in the row's DataSet, not only SCPT.
            DataSet d = r.Table.DataSet.GetChanges();
            DACClient.UpdateRows100(d);
        }

        /// <summary>
        /// Returns false only when the sheet's table has a parent in TableRelationTree, that parent
        /// table has a sheet, and that sheet has no current record. In every true case, ParentID
        /// holds the parent sheet's current record ID or stays empty.
        /// </summary>
        private bool CheckSelectParent(InputFlag flag, out TreeNode ParentNode, out string ParentID)
        {
            ParentNode = null;
            ParentID = "";

            SheetView sheet = flag.Sheet;
            string TableName = this.SheetViewTableRelations[sheet];


            List<TreeNode> lis1 = NormUtility.GetNodes(this.TableRelationTree, TableName);

            if (lis1.Count == 0)
            {
                return true;
            }


            TreeNode node = lis1[0];
            TreeNode Pnode = node.Parent;
            // A table at the root of the tree, like one missing from it, needs no parent, so the
            // check passes with ParentNode null.
            if (Pnode == null) return true;


            ParentNode = Pnode;

            string ParentTbl = Pnode.Name;


            // 一个sheet被重复使用的情况(树的重复性)，少见
            List<SheetView> Psheets = TableSheetViewRelations[ParentTbl];
            // Only the first sheet bound to the parent table is consulted.
            if (Psheets == null) return true;

            SheetView Psheet = Psheets[0];
            InputFlag Pflag = SheetInputFlag[Psheet];



            // Grid and cell parents are handled the same way: both need a DataID.
            if (Pflag.InputType == ViewType.GRID)
            {
                if (string.IsNullOrEmpty(Pflag.DataID))
                {
                    return false;
                }
                else
                {
                    ParentID = Pflag.DataID;
                    return true;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(Pflag.DataID))
                {
                    return false;
                }
                else
                {
                    ParentID = Pflag.DataID;
                    return true;
                }
            }


        }


        /// <summary>
        /// 在新建表单的时候操作
        /// 需要给自动作用的指标赋值：系统默认编码(用传入的父编码SYSTEM_DEFAULT_NORM_CODE给作为本次对象的编码的赋值)
        /// 注意：在添加同级数据的时候，先取得同级对象的Code，新行的Code同级数据Code加1
        /// </summary>
        /// <param name="r"></param>
        protected virtual void AddBindDataRow(ref InputFlag flag, DataRow r, bool AddSub)
        {
            // Status stays Init while default values are written into the sheet, so those writes
            // do not reach SaveDataEdit before the row exists in flag.Data.
            DataEditStatus = EditStatus.Init;
            r = NormUtility.InitRow(r);

            SheetView sheet = flag.Sheet;
            if (flag.InputType == ViewType.GRID)
            {
                // Grid rows are inserted only for Lesson3.Sheet sheets. Other grid sheets get no
                // visible row, and their flag keeps its previous current record.
                if (sheet is Lesson3.Sheet)
                {
                    Lesson3.Sheet tsheet = sheet as Lesson3.Sheet;
                    // AddItemNode places the row using its code and returns the sheet row index it
                    // used.
                    int NewRowIndex = tsheet.AddItemNode(r.ItemArray, r["SYSTEM_DEFAULT_NORM_CODE"].ToString());

                    // Shared row formulas are applied before the values. Cells that end up with a
                    // formula keep it instead of getting the raw value.
                    SetRowFormular(sheet, NewRowIndex);


                    List<INormTager> Columns = flag.Columns;
                    for (int i = 0; i < Columns.Count; i++)
                    {

                        string Col = Columns[i].COLNAME;
                        int row = NewRowIndex;
                        int h = Columns[i].Y;


                        // 这种情况下，数据行的列受合并影响，数据列与视图列的关系不一样
                        // 单元格在只读模式下的时候要打表格数据列赋值
                        bool have = r.Table.Columns.Contains(Col);
                        if (have)
                        {
                            try
                            {
                                // 如果这个单元格有公式定义,则直接给公式运算

                                string TmpFormular = sheet.Cells[row, h].Formula;
                                if (string.IsNullOrEmpty(TmpFormular))
                                {
                                    sheet.Cells[row, h].Value = r[Col];
                                }
                            }
                            catch
                            {

                            }
                        }

                    }


                    // Example: a new row placed at sheet index 3 sets GridRowIndex to 3 and makes
                    // the new ID current.
                    flag.DataID = r["ID"].ToString();
                    flag.GridRowIndex = tsheet.Rows[NewRowIndex].Index;
                    SheetInputFlag[flag.Sheet] = flag;

                    sheet.SetActiveCell(tsheet.Rows[NewRowIndex].Index, 0);

                    // The last three columns are hidden. The third from last holds the row ID that
                    // SaveDataEdit and NavigateData read back.
                    if (sheet.ColumnCount - 3 < 0 || sheet.RowCount <= 0) return;

                    sheet.Columns[sheet.ColumnCount - 1].Visible = false;
                    sheet.Columns[sheet.ColumnCount - 2].Visible = false;
                    sheet.Columns[sheet.ColumnCount - 3].Visible = false;
                }

            }
            // Cell views put each bound column at its tag position X, Y, overwriting whatever the
            // previous record showed.
            if (flag.InputType == ViewType.CELL)
            {
                List<INormTager> Columns = flag.Columns;
                for (int i = 0; i < Columns.Count; i++)
                {
                    string Col = Columns[i].COLNAME;
                    int row = Columns[i].X;
                    int h = Columns[i].Y;

                    // 这种情况下，数据行的列受合并影响，数据列与视图列的关系不一样
                    // 单元格在只读模式下的时候要打表格数据列赋值
                    bool have = r.Table.Columns.Contains(Col);
                    if (have)
                    {
                        sheet.Cells[row, h].Value = r[Col];
                    }
                }


                flag.DataID = r["ID"].ToString();
                SheetInputFlag[flag.Sheet] = flag;
            }

            DataEditStatus = EditStatus.Editing;
        }

        /// <summary>
        /// 设置整行统一设置公式
        /// </summary>
        /// <param name="sheet"></param>
        private void SetRowFormular(SheetView sheet, int rowIndex)
        {
            // Applies the group box's CrossFormulars to one grid row. With a single row, the
            // formulas go straight onto the sheet. Otherwise they are set on a scratch sheet of
            // the same size, row 0 is copied down to rowIndex, and each resulting formula is moved
            // to the real row wherever that cell has none.
            if (string.IsNullOrEmpty(this.cyrotoGroupBox_DataInput.CrossFormulars))
            {
                return;
            }


            string Formular = this.cyrotoGroupBox_DataInput.CrossFormulars;


            // 如果rowCount为1，则保存到VALUE中
            if (sheet.RowCount == 1)
            {

                CellLoaderUtility.SetFormula(sheet, Formular);

            }
            else
            {
                SheetView oldSheet = sheet;

                // The scratch sheet is created once and reused. Each call resizes it to the real
                // sheet and copies the real sheet's name and Tag onto it.
                if (TempSheet == null)
                {
                    TempSheet = new SheetView();
                }
                TempSheet.RowCount = 0;
                TempSheet.ColumnCount = 0;

                TempSheet.RowCount = oldSheet.RowCount;
                TempSheet.ColumnCount = oldSheet.ColumnCount;
                TempSheet.SheetName = oldSheet.SheetName;
                TempSheet.Tag = oldSheet.Tag;

                CellLoaderUtility.SetFormula(TempSheet, Formular);

                // Copies one row, from row 0 to rowIndex, across ColumnCount - 3 columns, leaving
                // the hidden trailing columns alone.
                TempSheet.CopyRange(0, 0, rowIndex, 0, 1, TempSheet.ColumnCount - 3, false);


                for (int i = 0; i < TempSheet.ColumnCount; i++)
                {
                    string NewCellFormular = TempSheet.Cells[rowIndex, i].Formula;
                    if (!string.IsNullOrEmpty(NewCellFormular))
                    {

                        // Existing formulas in the real row win. Only cells without a formula are
                        // cleared and given the new one, and each step ignores its own failure.
                        if (string.IsNullOrEmpty(sheet.Cells[rowIndex, i].Formula))
                        {
                            try
                            {
                                sheet.Cells[rowIndex, i].Value = DBNull.Value;
                            }
                            catch
                            {
                            }

                            try
                            {
                                sheet.Cells[rowIndex, i].Formula = NewCellFormular;
                            }
                            catch
                            {
                            }
                        }


                    }
                }
            }
        }

        /// <summary>
        /// After a new record is saved, fills every bound cell that references the parent table
        /// with values from ParentRow.
        /// </summary>
        protected virtual void AddRowRefreshREF(InputFlag flag, DataRow r, DataRow ParentRow)
        {
            r = NormUtility.InitRow(r);

            SheetView sheet = flag.Sheet;
            if (flag.InputType == ViewType.GRID)
            {
                // The grid case uses the last data row index, the position of the row just added
                // to flag.Data. An empty table returns.
                int row = flag.Data.Tables[0].Rows.Count - 1;
                if (row < 0) return;

                List<INormTager> Columns = flag.Columns;
                for (int i = 0; i < Columns.Count; i++)
                {
                    int r1 = row;
                    int h = Columns[i].Y;
                    SetParentREFData(sheet, Columns[i], sheet.Cells[r1, h], ParentRow);
                }
            }
            // The cell case addresses each bound cell by its tag position X, Y.
            if (flag.InputType == ViewType.CELL)
            {
                List<INormTager> Columns = flag.Columns;
                for (int i = 0; i < Columns.Count; i++)
                {
                    int r1 = Columns[i].X;
                    int h = Columns[i].Y;
                    SetParentREFData(sheet, Columns[i], sheet.Cells[r1, h], ParentRow);
                }
            }
        }

        /// <summary>
        /// Handles only REF_SHEET references of the tag's cell. Each link row copies ParentRow's
        /// FROMCOL, or DBNull when that column is absent, either into the given cell when ISCORECOL
        /// is 'true', or into the TOCOL cell of the flag's current grid row.
        /// </summary>
        protected virtual void SetParentREFData(SheetView sheet, INormTager tager, Cell cell, DataRow ParentRow)
        {
            // Without a parent row there is nothing to copy.
            if (ParentRow == null) return;

            InputFlag flag = SheetInputFlag[sheet];


            string TableName = tager.TABLENAME;
            string ColNmae = tager.COLNAME;
            // 主表单名简称
            string MyTableName = SheetViewTableRelations[sheet];


            // A sheet whose table is not in TableRelationTree gets no reference values.
            List<TreeNode> lis1 = NormUtility.GetNodes(this.TableRelationTree, MyTableName);

            if (lis1.Count == 0)
            {
                return;
            }


            TreeNode node = lis1[0];


            // 如果存在引用，则根据引用进行处理
            string Refs = NormUtility.GetRefXml(flag.REFS, tager.X, tager.Y, flag.InputType);
            string DOCTYPE = XmlCoder.GetFistNodeInnerText(Refs, "DOCUMENTTYPE");
            if (DOCTYPE != "REF_SHEET") return;


            // 处理引用
            string mark = XmlCoder.GetFistNodeInnerText(Refs, "CONTENT");

            DataSet d = NormUtility.DeSerializeLinkMark(mark);

            for (int i = 0; i < d.Tables[0].Rows.Count; i++)
            {
                string FROMCOL = d.Tables[0].Rows[i]["FROMCOL"].ToString();
                string TOCOL = d.Tables[0].Rows[i]["TOCOL"].ToString();
                string ISCORECOL = d.Tables[0].Rows[i]["ISCORECOL"].ToString();




                object value = DBNull.Value;
                if (ParentRow.Table.Columns.Contains(FROMCOL))
                {
                    value = ParentRow[FROMCOL];
                }



                // The flag is compared after lower-casing and trimming, so 'True ' also counts as
                // true.
                if (ISCORECOL.ToLower().Trim() == "true")
                {
                    cell.Value = value;
                }
                else
                {
                    Cell c = NormUtility.GetCellByColName(sheet, flag.GridRowIndex, TOCOL);
                    c.Value = value;
                }


            }
        }

        /// <summary>
        /// 最好能使用UP指令绑定到动态树，但UP指令到现在还未加入动态树
        /// </summary>
        private void AddNormREFTree()
        {
            // 设计的时候已经取得了引用的代码，只需反序列化出XML，取得相应的表关系即可(DOCUMENTTYPE)
            // DOCUMENTTYPE - REF_SHEET
            // 1.设计的时候写动态树的名字、表名、显示列等，名字可以写在Mark中，
            //             也可以写在目标处(目标表的名字加设计器名称)
            // 2.回标记中取出名字、表名、显示列等
            // 3.添加动态树到运行动态树中
            // 4.设置此动态树为可见
            //		

            //============动态树的名字======================
            SheetView sheet = CurrentCell.ActiveSheet;
            // Builds a runtime navigation tree from the reference attached to the active cell and
            // loads it into the runtime tree tab. A cell without a reference does nothing.
            InputFlag flag = SheetInputFlag[sheet];
            TagerStruct[] REFS = flag.REFS;
            int Row = sheet.ActiveRowIndex;
            int Col = sheet.ActiveColumnIndex;
            // Grid references are per column, so the lookup uses row -1.
            if (flag.InputType == ViewType.GRID)
            {
                Row = -1;
            }

            //取得当前单元格对象
            string TagerXML = NormUtility.GetRefXml(REFS, Row, Col, flag.InputType);
            if (string.IsNullOrEmpty(TagerXML))
            {
                return;
            }

            string Type = XmlCoder.GetFistNodeInnerText(TagerXML, "DOCUMENTTYPE");

            if (Type == "REF_SHEET")
            {
                string mark = XmlCoder.GetFistNodeInnerText(TagerXML, "CONTENT");
                DataSet d = NormUtility.DeSerializeLinkMark(mark);

                string IsCodeCol = "";
                for (int i = 0; i < d.Tables[0].Rows.Count; i++)
                {
                    string FROMCOL = d.Tables[0].Rows[i]["FROMCOL"].ToString();
                    string TOCOL = d.Tables[0].Rows[i]["TOCOL"].ToString();
                    string ISCORECOL = d.Tables[0].Rows[i]["ISCORECOL"].ToString();

                    // The core column becomes the description column of the generated tree. If
                    // several rows are marked, the last one wins.
                    if (ISCORECOL.ToLower().Trim() == "true")
                    {
                        IsCodeCol = FROMCOL;
                    }
                }

                // Table 1 of the link set names the referenced tables, and only its first row is
                // read.
                string fromTblName = d.Tables[1].Rows[0]["FROMTABLENAME"].ToString();
                string toTblName = d.Tables[1].Rows[0]["TOTABLENAME"].ToString();


                // Example: a reference from table ITEM produces the tree name BIZ_NRM_TREE_ITEM,
                // described by ITEM's dictionary description when one exists.
                string NormTreeName = "BIZ_NRM_TREE_" + fromTblName;
                string NormTreeDesc = NormTreeName;

                string MyTabDesc = BizCommon.GetTableDesc(fromTblName);
                if (!string.IsNullOrEmpty(MyTabDesc))
                {
                    NormTreeDesc = MyTabDesc;
                }



                // Definition rows are added to the cached dictionary tables in memory, and only
                // when the tree name is new, so repeated use reuses the same definition.
                DataTable td = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[17];
                DataRow[] trows = td.Select("TREENAME = '" + NormTreeName + "'");
                if (trows.Length == 0)
                {
                    DataRow r = td.NewRow();
                    r["ID"] = System.Guid.NewGuid().ToString();
                    r["TREETYPE"] = "0000";
                    r["TREENAME"] = NormTreeName;
                    r["DESCRIPTION"] = NormTreeDesc;
                    td.Rows.Add(r);
                }

                // The node definition ties nodes to fromTblName. It takes codes from
                // SYSTEM_DEFAULT_NORM_CODE, text from the core column, orders by code, and sets
                // SIGN to '@' plus the table name, which OpenRelationData turns back into a table
                // name.
                DataTable td1 = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[18];
                DataRow[] drows = td1.Select("TREENAME = '" + NormTreeName + "'");
                if (drows.Length == 0)
                {
                    DataRow r = td1.NewRow();
                    r["ID"] = System.Guid.NewGuid().ToString();
                    r["SIGN"] = "@" + fromTblName;
                    r["TREENAME"] = NormTreeName;
                    r["CODECOL"] = fromTblName + ".SYSTEM_DEFAULT_NORM_CODE";
                    r["DESCCOL"] = fromTblName + "." + IsCodeCol;
                    r["ODER"] = 0;
                    r["IMAGEINDEX"] = 0;
                    r["ORDERCOL"] = r["CODECOL"];
                    td1.Rows.Add(r);
                }



                if (!string.IsNullOrEmpty(NormTreeName))
                {
                    //加载动态树-----------
                    if (cyrotoTreeView_RimtimeTree != null)
                    {
                        // The old tree control is disposed and replaced, not cleared, and the
                        // double-click and SheetsSetted handlers are attached to the new instance.
                        cyrotoTreeView_RimtimeTree.Dispose();
                    }
                    this.TabPage_RuntimeTree.Controls.Clear();
                    cyrotoTreeView_RimtimeTree = new CyrotoTreeView();
                    cyrotoTreeView_RimtimeTree.Dock = DockStyle.Fill;
                    this.TabPage_RuntimeTree.Controls.Add(cyrotoTreeView_RimtimeTree);

                    cyrotoTreeView_RimtimeTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick);
                    cyrotoTreeView_RimtimeTree.SheetsSetted += new SheetSetted(cyrotoTreeView_DesignertimeTree_SheetsSetted);
                    //-----------------------
                    cyrotoTreeView_RimtimeTree.HideSelection = false;
                    // A one-entry SheetSet names the tree to load. The handlers are attached
                    // first, so if setting 关联表单 raises SheetsSetted, LoadNavigateTree fills the
                    // new tree from entry 0.
                    SheetSet Atr = cyrotoTreeView_RimtimeTree.关联表单;
                    if (Atr == null)
                    {
                        Atr = new SheetSet();
                    }

                    Atr.Sheets = new SheetSetTager[1];
                    Atr.Sheets[0].TreeName = NormTreeName;
                    cyrotoTreeView_RimtimeTree.关联表单 = Atr;
                }
            }



            // Dictionary references build the tree from the dictionary class in the reference's
            // CODE node. Without a CODE, the runtime tree is recreated empty.
            if (Type == "REF_DICTIONARY")
            {
                //加载动态树-----------
                if (cyrotoTreeView_RimtimeTree != null)
                {
                    cyrotoTreeView_RimtimeTree.Dispose();
                }
                this.TabPage_RuntimeTree.Controls.Clear();
                cyrotoTreeView_RimtimeTree = new CyrotoTreeView();
                cyrotoTreeView_RimtimeTree.Dock = DockStyle.Fill;
                this.TabPage_RuntimeTree.Controls.Add(cyrotoTreeView_RimtimeTree);

                cyrotoTreeView_RimtimeTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick);
                cyrotoTreeView_RimtimeTree.SheetsSetted += new SheetSetted(cyrotoTreeView_DesignertimeTree_SheetsSetted);
                //-----------------------
                cyrotoTreeView_RimtimeTree.HideSelection = false;


                string code = XmlCoder.GetFistNodeInnerText(TagerXML, "CODE");
                if (!string.IsNullOrEmpty(code))
                {
                    SheetSet Atr = cyrotoTreeView_RimtimeTree.关联表单;
                    if (Atr == null)
                    {
                        Atr = new SheetSet();
                    }

                    Atr.Sheets = new SheetSetTager[1];
                    Atr.Sheets[0].DicTree = true;
                    Atr.Sheets[0].DICCLASS = code;
                    cyrotoTreeView_RimtimeTree.关联表单 = Atr;
                }
            }

            // 动态树与表单的关联以WORD方式关联的，属性框中显示的是RICHTEXTBOX，无法设置
            // 关联的树名，现在只能用动态树来作属性框


        }

        /// <summary>
        /// Shows the shared filter form and adds the active cell's table and column to it. OKing is
        /// detached and then reattached so each OK runs the handler once.
        /// </summary>
        private void AddFilter()
        {
            if (CurrentFilter == null)
            {
                CurrentFilter = new FilterForm();
            }


            CurrentFilter.StartPosition = FormStartPosition.Manual;

            // Places the form's bottom edge at the screen position of the left panel's bottom-left
            // corner.
            Point point = this.groupBox1.PointToScreen(new Point(this.groupBox1.Left, this.groupBox1.Bottom));
            CurrentFilter.Location = new Point(point.X, point.Y - CurrentFilter.Height);
            CurrentFilter.OKing -= new OK(CurrentFilter_OKing);
            CurrentFilter.OKing += new OK(CurrentFilter_OKing);


            SheetView sheet = CurrentCell.ActiveSheet;
            InputFlag flag = SheetInputFlag[sheet];
            INormTager tager = NormUtility.GetTager(sheet, sheet.ActiveRowIndex, sheet.ActiveColumnIndex);
            // An unbound cell adds nothing, and the form is not shown.
            if (tager == null) return;

            string TableName = flag.TableName;
            string ColName = tager.COLNAME;

            this.CurrentFilter.Add(TableName, ColName);

            //自动调大小----------
            this.CurrentFilter.Visible = false;
            this.CurrentFilter.Visible = true;
        }

        /// <summary>
        /// Reloads the active sheet with the rows that match the filter's SQL condition, ordered by
        /// code.
        /// </summary>
        private void CurrentFilter_OKing(OkCancalArgs args)
        {
            SheetView sheet = CurrentCell.ActiveSheet;
            InputFlag flag = SheetInputFlag[sheet];
            List<INormTager> Columns = flag.Columns;
            string Cols = NormUtility.GetCols(Columns);

            string Where = "";

            FilterForm s1 = args.sender as FilterForm;
            Where = s1.SQL;
            // With no condition, the handler returns without setting Handled.
            if (string.IsNullOrEmpty(Where))
            {
                return;
            }

            string sql = "select " + Cols + " from " + flag.TableName
                + " where " + Where + " order by SYSTEM_DEFAULT_NORM_CODE";
            DataSet d = DACClient.GetDataSet(sql);

            // The same DataSet is passed as both the data and the ID set.
            this.BindData(sheet, d, d);

            args.Handled = true;
        }


        #region 基类

        /// <summary>
        /// 所有单元格与主表名的对应关系
        /// </summary>
        public virtual List<SheetSet> SheetSets
        {
            get
            {
                return _SheetSets;
            }
            set
            {
                _SheetSets = value;
            }
        }

        /// <summary>
        /// 最好保证每个单元格的默认视图(索引为0)提供的名称为表名，而且不重复
        /// 所有单元格与主表名的对应关系
        /// </summary>
        public virtual Dictionary<SheetView, string> SheetViewTableRelations
        {
            get
            {
                return _SheetViewTableRelations;
            }
            set
            {
                _SheetViewTableRelations = value;
            }
        }

        /// <summary>
        /// 对照表与数据控件对象的关系(一个表对应多个数据控件)
        /// </summary>
        public virtual Dictionary<string, List<SheetView>> TableSheetViewRelations
        {
            get
            {
                return _TableSheetViewRelations;
            }
            set
            {
                _TableSheetViewRelations = value;
            }
        }


        /// <summary>
        /// Returns the first sheet bound to a table, or null when the table is unknown or has no
        /// sheets.
        /// </summary>
        public SheetView GetSheetByTablenName(string TableName)
        {
            if (!TableSheetViewRelations.ContainsKey(TableName)) return null;
            List<SheetView> list = TableSheetViewRelations[TableName];
            if (list.Count > 0) return list[0];
            return null;
        }


        /// <summary>
        /// 如果不标记默认视图，则可能出现不可预料的后果。
        /// 所有主表名与单元格的对应关系,反转键值对。
        /// </summary>
        public virtual Dictionary<string, string> Sheets
        {
            get
            {
                return _Sheets;
            }
            set
            {
                _Sheets = value;
            }
        }

        /// <summary>
        /// 视图、表的关系树
        /// </summary>
        public virtual TreeView TableRelationTree
        {
            get
            {
                return _TableRelationTree;
            }
            set
            {
                _TableRelationTree = value;
            }
        }



        /// <summary>
        /// 参照、表的关系树
        /// </summary>
        public virtual TreeView TableREFTree
        {
            get
            {
                return _TableREFTree;
            }
            set
            {
                _TableREFTree = value;
            }
        }

        /// <summary>
        /// 是否有错误
        /// </summary>
        public bool ISHaveError
        {
            get
            {
                return _HaveError;
            }
            set
            {
                // Besides storing the value, the setter enables or disables the whole input area.
                // Errors while doing so are ignored.
                _HaveError = value;
                try
                {
                    if (value)
                    {
                        this.panel_InputContainer.Enabled = false;
                    }
                    else
                    {
                        this.panel_InputContainer.Enabled = true;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 是否只有一个单元格
        /// </summary>
        public bool ISOnlyOneSheet
        {
            get
            {
                return _OnlyOneSheet;
            }
            set
            {
                _OnlyOneSheet = value;
            }
        }

      

        /// <summary>
        /// 输入的控制
        /// </summary>
        public virtual Dictionary<SheetView, InputFlag> SheetInputFlag
        {
            get
            {
                return _SheetInputFlag;
            }
            set
            {
                _SheetInputFlag = value;
            }
        }

        /// <summary>
        /// 当前单元格
        /// </summary>
        public FarPoint.Win.Spread.FpSpread CurrentCell
        {
            get
            {
                return _CurrentCell;
            }
            set
            {
                _CurrentCell = value;
            }
        }

        /// <summary>
        /// 上一个失去焦点的单元格
        /// </summary>
        public FarPoint.Win.Spread.FpSpread PreviewCell
        {
            get
            {
                return _PreviewCell;
            }
        }

        /// <summary>
        /// 当前表的数据ID
        /// </summary>
        public string DataID
        {
            get
            {
                return _DataID;
            }
            set
            {
                _DataID = value;
            }
        }


        /// <summary>
        /// 当前数据的编辑状态
        /// 外界是如何判断锁定或者释放锁定
        /// 外界判断当前状态相应的操作
        /// </summary>
        public EditStatus DataEditStatus
        {
            get
            {
                return _DataEditStatus;
            }
            // Init makes sheet_CellChanged ignore edits, and Editing lets them save. Methods that
            // write cells set Init first and set Editing again afterwards.
            set
            {
                _DataEditStatus = value;
            }
        }

        /// <summary>
        /// Reports the active sheet's current record ID, or an empty string when any step is
        /// missing; the setter ignores assignments. Reading it runs SetCurrentCell, which may show
        /// a hint and add an empty spread control when the group box is empty.
        /// </summary>
        public override string BIZDATAID
        {
            get
            {
                if (_SheetInputFlag == null) return "";
                SetCurrentCell();
                if (CurrentCell == null) return "";

                SheetView Sheet = CurrentCell.ActiveSheet;
                if (Sheet == null) return "";
                if (!_SheetInputFlag.ContainsKey(Sheet)) return "";
                InputFlag flag = _SheetInputFlag[Sheet];

                if (string.IsNullOrEmpty(flag.DataID)) return "";
                return flag.DataID;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns the ID of the loaded input view; assignments are ignored.
        /// </summary>
        public override string BIZVIEWID
        {
            get
            {
                return ViewID;
            }
            set
            {
            }
        }

        /// <summary>
        /// Reading this also runs SetCurrentCell. The table name comes from the active sheet's tags
        /// through NormUtility.
        /// </summary>
        public override string CurrentTableName
        {
            get
            {
                SetCurrentCell();
                return NormUtility.GetTableName(this.CurrentCell.ActiveSheet);
            }
            set
            {
                base.CurrentTableName = value;
            }
        }
        #endregion


        #region UI
        /// <summary>
        /// Builds the fixed layout. A list panel holds the input-view tree. An input panel holds
        /// the left tab control with the two navigation trees, a splitter, and the data-input group
        /// box that receives the deserialized spread controls.
        /// </summary>
        private void InitializeComponent()
        {
            SheetSet SheetSet = new SheetSet();
            SheetSet SheetSet1 = new SheetSet();
            SheetSet SheetSet2 = new SheetSet();
            SheetSet SheetSet3 = new SheetSet();

            this.panel_List = new System.Windows.Forms.Panel();
            this.TabControl_List = new Cyroto.Client.Controls.Tab.SmartTabControl();
            this.TabPage_InputViews = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.TreeView_Input = new System.Windows.Forms.TreeView();
            this.panel_Input = new System.Windows.Forms.Panel();
            this.panel_InputContainer = new System.Windows.Forms.ContainerControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cyrotoGroupBox_DataInput = new CyrotoGroupBox();
            this.cyrotoSplitter1 = new CyrotoSplitter();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.smartTabControl1 = new Cyroto.Client.Controls.Tab.SmartTabControl();
            this.TabPage_DesignertimeTree = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.cyrotoTreeView_DesignertimeTree = new CyrotoTreeView();
            this.TabPage_RuntimeTree = new Cyroto.Client.Controls.Tab.FATabStripItem();
            this.cyrotoTreeView_RimtimeTree = new CyrotoTreeView();
            this.Panel_Main.SuspendLayout();
            this.panel_List.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl_List)).BeginInit();
            this.TabControl_List.SuspendLayout();
            this.TabPage_InputViews.SuspendLayout();
            this.panel_Input.SuspendLayout();
            this.panel_InputContainer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).BeginInit();
            this.smartTabControl1.SuspendLayout();
            this.TabPage_DesignertimeTree.SuspendLayout();
            this.TabPage_RuntimeTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_Main
            // 
            this.Panel_Main.Controls.Add(this.panel_Input);
            this.Panel_Main.Controls.Add(this.panel_List);
            // 
            // panel_List
            // 
            this.panel_List.Controls.Add(this.TabControl_List);
            this.panel_List.Location = new System.Drawing.Point(385, 13);
            this.panel_List.Name = "panel_List";
            this.panel_List.Size = new System.Drawing.Size(200, 322);
            this.panel_List.TabIndex = 4;
            // 
            // TabControl_List
            // 
            this.TabControl_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl_List.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.TabControl_List.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
            this.TabPage_InputViews});
            this.TabControl_List.Location = new System.Drawing.Point(0, 0);
            this.TabControl_List.Name = "TabControl_List";
            this.TabControl_List.SelectedItem = this.TabPage_InputViews;
            this.TabControl_List.Size = new System.Drawing.Size(200, 322);
            this.TabControl_List.TabIndex = 0;
            // 
            // TabPage_InputViews
            // 
            this.TabPage_InputViews.Controls.Add(this.TreeView_Input);
            this.TabPage_InputViews.IsDrawn = true;
            this.TabPage_InputViews.Name = "TabPage_InputViews";
            this.TabPage_InputViews.Selected = true;
            this.TabPage_InputViews.TabIndex = 1;
            this.TabPage_InputViews.Title = "视图";
            // 
            // TreeView_Input
            // 
            this.TreeView_Input.AllowDrop = true;
            this.TreeView_Input.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeView_Input.Location = new System.Drawing.Point(0, 0);
            this.TreeView_Input.Name = "TreeView_Input";
            this.TreeView_Input.Size = new System.Drawing.Size(198, 301);
            this.TreeView_Input.TabIndex = 2;
            this.TreeView_Input.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.TreeView_Input_GiveFeedback);
            this.TreeView_Input.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeView_Input_DragEnter);
            this.TreeView_Input.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_Input_ItemDrag);
            // 
            // panel_Input
            // 
            this.panel_Input.Controls.Add(this.panel_InputContainer);
            this.panel_Input.Location = new System.Drawing.Point(15, 13);
            this.panel_Input.Name = "panel_Input";
            this.panel_Input.Size = new System.Drawing.Size(364, 322);
            this.panel_Input.TabIndex = 5;
            // 
            // panel_InputContainer
            // 
            this.panel_InputContainer.Controls.Add(this.panel1);
            this.panel_InputContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_InputContainer.Location = new System.Drawing.Point(0, 0);
            this.panel_InputContainer.Name = "panel_InputContainer";
            this.panel_InputContainer.Size = new System.Drawing.Size(364, 322);
            this.panel_InputContainer.TabIndex = 1;
            this.panel_InputContainer.Text = "containerControl1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cyrotoGroupBox_DataInput);
            this.panel1.Controls.Add(this.cyrotoSplitter1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(364, 322);
            this.panel1.TabIndex = 0;
            // 
            // cyrotoGroupBox_DataInput
            // 
            this.cyrotoGroupBox_DataInput.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_DataInput.CrossFormulars = "";
            this.cyrotoGroupBox_DataInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoGroupBox_DataInput.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_DataInput.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_DataInput.FrontIndex = -1;
            this.cyrotoGroupBox_DataInput.Location = new System.Drawing.Point(188, 0);
            this.cyrotoGroupBox_DataInput.MarkSet = null;
            this.cyrotoGroupBox_DataInput.Name = "cyrotoGroupBox_DataInput";
            this.cyrotoGroupBox_DataInput.Size = new System.Drawing.Size(176, 322);
            this.cyrotoGroupBox_DataInput.TabIndex = 2;
            this.cyrotoGroupBox_DataInput.TabStop = false;
            this.cyrotoGroupBox_DataInput.位置 = new System.Drawing.Point(188, 0);
            this.cyrotoGroupBox_DataInput.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            SheetSet.Sheets = new SheetSetTager[0];
            this.cyrotoGroupBox_DataInput.关联表单 = SheetSet;
            this.cyrotoGroupBox_DataInput.大小 = new System.Drawing.Size(176, 322);
            this.cyrotoGroupBox_DataInput.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoGroupBox_DataInput.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoGroupBox_DataInput.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoGroupBox_DataInput.描述 = "";
            this.cyrotoGroupBox_DataInput.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoGroupBox_DataInput.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // cyrotoSplitter1
            // 
            this.cyrotoSplitter1.BackColor = System.Drawing.SystemColors.Control;
            this.cyrotoSplitter1.CrossFormulars = "";
            this.cyrotoSplitter1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoSplitter1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cyrotoSplitter1.FrontIndex = -1;
            this.cyrotoSplitter1.Location = new System.Drawing.Point(185, 0);
            this.cyrotoSplitter1.MarkSet = null;
            this.cyrotoSplitter1.Name = "cyrotoSplitter1";
            this.cyrotoSplitter1.Size = new System.Drawing.Size(3, 322);
            this.cyrotoSplitter1.TabIndex = 3;
            this.cyrotoSplitter1.TabStop = false;
            this.cyrotoSplitter1.位置 = new System.Drawing.Point(185, 0);
            this.cyrotoSplitter1.停靠方式 = System.Windows.Forms.DockStyle.Left;
            SheetSet1.Sheets = new SheetSetTager[0];
            this.cyrotoSplitter1.关联表单 = SheetSet1;
            this.cyrotoSplitter1.大小 = new System.Drawing.Size(3, 322);
            this.cyrotoSplitter1.字体 = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cyrotoSplitter1.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoSplitter1.字体颜色 = System.Drawing.SystemColors.ControlText;
            this.cyrotoSplitter1.描述 = "";
            this.cyrotoSplitter1.背景颜色 = System.Drawing.SystemColors.Control;
            this.cyrotoSplitter1.自适应方式 = System.Windows.Forms.AnchorStyles.None;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.smartTabControl1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(185, 322);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // smartTabControl1
            // 
            this.smartTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.smartTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.smartTabControl1.Items.AddRange(new Cyroto.Client.Controls.Tab.FATabStripItem[] {
            this.TabPage_DesignertimeTree,
            this.TabPage_RuntimeTree});
            this.smartTabControl1.Location = new System.Drawing.Point(3, 17);
            this.smartTabControl1.Name = "smartTabControl1";
            this.smartTabControl1.SelectedItem = this.TabPage_DesignertimeTree;
            this.smartTabControl1.Size = new System.Drawing.Size(179, 302);
            this.smartTabControl1.TabIndex = 0;
            // 
            // TabPage_DesignertimeTree
            // 
            this.TabPage_DesignertimeTree.Controls.Add(this.cyrotoTreeView_DesignertimeTree);
            this.TabPage_DesignertimeTree.IsDrawn = true;
            this.TabPage_DesignertimeTree.Name = "TabPage_DesignertimeTree";
            this.TabPage_DesignertimeTree.Selected = true;
            this.TabPage_DesignertimeTree.TabIndex = 0;
            this.TabPage_DesignertimeTree.Title = "导航树";
            // 
            // cyrotoTreeView_DesignertimeTree
            // 
            this.cyrotoTreeView_DesignertimeTree.BackColor = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_DesignertimeTree.CrossFormulars = "";
            this.cyrotoTreeView_DesignertimeTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoTreeView_DesignertimeTree.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cyrotoTreeView_DesignertimeTree.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_DesignertimeTree.FrontIndex = -1;
            this.cyrotoTreeView_DesignertimeTree.Location = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_DesignertimeTree.MarkSet = null;
            this.cyrotoTreeView_DesignertimeTree.Name = "cyrotoTreeView_DesignertimeTree";
            this.cyrotoTreeView_DesignertimeTree.Size = new System.Drawing.Size(177, 281);
            this.cyrotoTreeView_DesignertimeTree.TabIndex = 2;
            this.cyrotoTreeView_DesignertimeTree.位置 = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_DesignertimeTree.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            SheetSet2.Sheets = new SheetSetTager[0];
            this.cyrotoTreeView_DesignertimeTree.关联表单 = SheetSet2;
            this.cyrotoTreeView_DesignertimeTree.大小 = new System.Drawing.Size(177, 281);
            this.cyrotoTreeView_DesignertimeTree.字体 = new System.Drawing.Font("Tahoma", 8.25F);
            this.cyrotoTreeView_DesignertimeTree.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoTreeView_DesignertimeTree.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_DesignertimeTree.描述 = "";
            this.cyrotoTreeView_DesignertimeTree.背景颜色 = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_DesignertimeTree.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // TabPage_RuntimeTree
            // 
            this.TabPage_RuntimeTree.Controls.Add(this.cyrotoTreeView_RimtimeTree);
            this.TabPage_RuntimeTree.IsDrawn = true;
            this.TabPage_RuntimeTree.Name = "TabPage_RuntimeTree";
            this.TabPage_RuntimeTree.TabIndex = 1;
            this.TabPage_RuntimeTree.Title = "动态树";
            // 
            // cyrotoTreeView_RimtimeTree
            // 
            this.cyrotoTreeView_RimtimeTree.BackColor = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_RimtimeTree.CrossFormulars = "";
            this.cyrotoTreeView_RimtimeTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cyrotoTreeView_RimtimeTree.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.cyrotoTreeView_RimtimeTree.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_RimtimeTree.FrontIndex = -1;
            this.cyrotoTreeView_RimtimeTree.Location = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_RimtimeTree.MarkSet = null;
            this.cyrotoTreeView_RimtimeTree.Name = "cyrotoTreeView_RimtimeTree";
            this.cyrotoTreeView_RimtimeTree.Size = new System.Drawing.Size(200, 100);
            this.cyrotoTreeView_RimtimeTree.TabIndex = 3;
            this.cyrotoTreeView_RimtimeTree.位置 = new System.Drawing.Point(0, 0);
            this.cyrotoTreeView_RimtimeTree.停靠方式 = System.Windows.Forms.DockStyle.Fill;
            SheetSet3.Sheets = new SheetSetTager[0];
            this.cyrotoTreeView_RimtimeTree.关联表单 = SheetSet3;
            this.cyrotoTreeView_RimtimeTree.大小 = new System.Drawing.Size(200, 100);
            this.cyrotoTreeView_RimtimeTree.字体 = new System.Drawing.Font("Tahoma", 8.25F);
            this.cyrotoTreeView_RimtimeTree.字体对齐方式 = System.Drawing.ContentAlignment.MiddleCenter;
            this.cyrotoTreeView_RimtimeTree.字体颜色 = System.Drawing.SystemColors.WindowText;
            this.cyrotoTreeView_RimtimeTree.描述 = "";
            this.cyrotoTreeView_RimtimeTree.背景颜色 = System.Drawing.SystemColors.Window;
            this.cyrotoTreeView_RimtimeTree.自适应方式 = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // DataInputRuntime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "DataInputRuntime";
            this.Controls.SetChildIndex(this.Panel_Main, 0);
            this.Panel_Main.ResumeLayout(false);
            this.panel_List.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl_List)).EndInit();
            this.TabControl_List.ResumeLayout(false);
            this.TabPage_InputViews.ResumeLayout(false);
            this.panel_Input.ResumeLayout(false);
            this.panel_InputContainer.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.smartTabControl1)).EndInit();
            this.smartTabControl1.ResumeLayout(false);
            this.TabPage_DesignertimeTree.ResumeLayout(false);
            this.TabPage_RuntimeTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Creates the controls, docks the view list on the right and the input area as fill, loads
        /// the NORMINPUTRUN tree of input views, and wires the tree and property handlers. Both
        /// navigation trees share the same double-click and SheetsSetted handlers.
        /// </summary>
        protected override void LoadUI()
        {
            InitializeComponent();
            this.InputTreeContent = this.AddDockControl(panel_List, "视图",
                System.Windows.Forms.DockStyle.Right, Cyroto.Client.Resources.IcoResource.Tools);

            this.AddDockControl(panel_Input, "", System.Windows.Forms.DockStyle.Fill);

            BizUIS ict = new BizUIS();
            ict.LoadTrees(this.TreeView_Input, "NORMINPUTRUN");

            this.TreeView_Input.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeView_Input_NodeMouseDoubleClick);


            // A change of the group box's 关联表单 replaces SheetSets through
            // ctl_AfterPropertyChanged.
            this.cyrotoGroupBox_DataInput.AfterPropertyChanged += new AfterPropertyChangedHandler(ctl_AfterPropertyChanged);

            this.cyrotoTreeView_DesignertimeTree.SheetsSetted += new SheetSetted(cyrotoTreeView_DesignertimeTree_SheetsSetted);
            this.cyrotoTreeView_RimtimeTree.SheetsSetted += new SheetSetted(cyrotoTreeView_DesignertimeTree_SheetsSetted);

            this.cyrotoTreeView_DesignertimeTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick);
            this.cyrotoTreeView_RimtimeTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick);
            this.cyrotoTreeView_DesignertimeTree.HideSelection = false;

            // Label editing is turned on for the designer tree, but AfterLabelEdit cancels every
            // edit except one on the @TOPNODE root.
            this.cyrotoTreeView_DesignertimeTree.LabelEdit = true;
            this.cyrotoTreeView_DesignertimeTree.AfterLabelEdit += new NodeLabelEditEventHandler(cyrotoTreeView_DesignertimeTree_AfterLabelEdit);
        }

        /// <summary>
        /// Renaming the root node stores the new text as DESCRIPTION in SYS_TREES, matched by the
        /// tree control's Name. It also mirrors the text into cached dictionary table 17 so later
        /// reads see it without a reload.
        /// </summary>
        private void cyrotoTreeView_DesignertimeTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            Selection s = e.Node.Tag as Selection;
            if (s == null) return;

            string treeName = e.Node.TreeView.Name;

            if (s.TypeFlag == "@TOPNODE")
            {
                // A null label means the edit ended without new text, so nothing is saved.
                if (e.Label == null) return;
                try
                {
                    DataSet ds = DACClient.GetDataSet("select ID,TREENAME,DESCRIPTION FROM SYS_TREES WHERE TREENAME = '" + EscapeSqlText(treeName) + "'");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ds.Tables[0].Rows[0]["DESCRIPTION"] = e.Label;

                        DACClient.Update(ds);


                        // 同步缓存
                        DataTable dt = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[17];
                        // The cache lookup uses the unescaped tree name; only the database query
                        // escapes it.
                        DataRow[] dr = dt.Select("TREENAME = '" + treeName + "'");
                        if (dr.Length > 0)
                        {
                            dr[0]["DESCRIPTION"] = e.Label;
                        }
                    }
                }
                catch
                {
                    MessageBoxs.ShowWarningMessage("保存更改不成功！");
                }

            }
            else
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// The menu starts with copies of the toolbar items, then a history submenu whose item Tags
        /// are message flags, then the user-command entry that SetCommand fills.
        /// </summary>
        protected override void LoadContextMenu()
        {
            this.CopyToolItemToContextMenu();
            this.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());


            ToolStripMenuItem item = new ToolStripMenuItem("历史记录");
            ToolStripMenuItem itemH = new ToolStripMenuItem("存为历史记录并保留");
            itemH.Tag = "@HIS";
            itemH.ToolTipText = "将当前数据保存一个历史记录副本，同时保留当前记录";

            ToolStripMenuItem itemHN = new ToolStripMenuItem("存为历史记录并新建");
            itemHN.Tag = "@HISANDNEW";
            itemHN.ToolTipText = "将当前数据保存一个历史记录副本，同时删除当前记录，并且新增一条新记录";

            ToolStripMenuItem itemH1 = new ToolStripMenuItem("存为历史记录并删除");
            itemH1.Tag = "@HISANDDEL";
            itemH1.ToolTipText = "将当前数据保存一个历史记录副本，同时删除当前记录";


            ToolStripSeparator sp = new ToolStripSeparator();

            ToolStripMenuItem itemV = new ToolStripMenuItem("查看历史记录");
            itemV.Tag = "@VIEWHIS";
            itemV.ToolTipText = "查看当前数据的所有历史记录副本";

            item.DropDownItems.AddRange(new ToolStripItem[] { itemH, itemH1, sp, itemV });
            this.ContextMenuStrip_Main.Items.Add(item);
            this.ContextMenuStrip_Main.Items.Add(new ToolStripSeparator());


            this.commButton = new ToolStripMenuItem("用户命令");
            this.ContextMenuStrip_Main.Items.Add(commButton);
        }

        protected override void LoadTool()
        {
            ToolStripButton b = null;
            b = new ToolStripButton();
            b.Text = "新建";
            b.ToolTipText = "新增当前表单的数据";
            b.Image = Cyroto.Client.Resources.IcoResource.New;
            b.Tag = "@NEW";
            this.ToolStrip_Main.Items.Add(b);

            b = new ToolStripButton();
            b.Text = "新建下级";
            b.ToolTipText = "新增当前数据的下级数据";
            b.Image = Cyroto.Client.Resources.IcoResource.NewMore;
            b.Tag = "@NEWSUB";
            this.ToolStrip_Main.Items.Add(b);

            
            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
            b = new ToolStripButton();
            b.Text = "刷新";
            b.ToolTipText = "刷新当前表的数据";
            b.Image = Cyroto.Client.Resources.IcoResource.refresh;
            b.Tag = "@REFRESH";
            this.ToolStrip_Main.Items.Add(b);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
            b = new ToolStripButton();
            b.Text = "删除";
            b.ToolTipText = "删除当前表选中的数据及其子表数据";
            b.Image = Cyroto.Client.Resources.IcoResource.del;
            b.Tag = "@DEL";
            this.ToolStrip_Main.Items.Add(b);


            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
            GoTOItem = new ToolStripButton();
            GoTOItem.Text = "调动";
            GoTOItem.ToolTipText = "浏览上级数据，重新关联与上级的关系";
            GoTOItem.Image = Cyroto.Client.Resources.IcoResource.Redo;
            GoTOItem.Tag = "@GOTO";
            this.ToolStrip_Main.Items.Add(GoTOItem);

            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
            b = new ToolStripButton();
			b.Text= "发起";
			b.ToolTipText= "发起";
			b.Image = Cyroto.Client.Resources.IcoResource.Add;
			b.ImageTransparentColor = Color.White;
			b.Tag = "@CREATE";
            this.ToolStrip_Main.Items.Add(b);
			// Workflow buttons stay hidden unless the client login info's HAVEFLOW is 1. This is
			// read once, when the toolbar is built.
			if(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1"){
				b.Visible = false;
			}

            b = new ToolStripButton();
			b.Text= "审批";
			b.ToolTipText= "审批";
			b.Image = Cyroto.Client.Resources.IcoResource.card;
			b.ImageTransparentColor = Color.White;
			b.Tag = "@PASS";
            this.ToolStrip_Main.Items.Add(b);
			if(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1"){
				b.Visible = false;
			}

            b = new ToolStripButton();
			b.Text= "报送";
			b.ToolTipText= "向上级报送";
			b.Image = Cyroto.Client.Resources.IcoResource.man;
			b.ImageTransparentColor = Color.White;
			b.Tag = "@SENDBOSS";
			this.ToolStrip_Main.Items.Add(b);
			if(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1"){
				b.Visible = false;
			}

			b = new ToolStripButton();
			b.Text= "撤回";
			b.ToolTipText= "撤销报送";
			b.Image = Cyroto.Client.Resources.IcoResource.Undo;
			b.ImageTransparentColor = Color.White;
			b.Tag = "@CANCELSEND";
			this.ToolStrip_Main.Items.Add(b);
			if(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1"){
				b.Visible = false;
			}

			b = new ToolStripButton();
			b.Text= "结束";
			b.ToolTipText= "结束审核";
			b.Image = Cyroto.Client.Resources.IcoResource.exit;
			b.ImageTransparentColor = Color.White;
			b.Tag = "@FINISH";
			this.ToolStrip_Main.Items.Add(b);
			if(Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.HAVEFLOW != "1"){
				b.Visible = false;
			}


            // The sheet-name label and the record navigator follow the buttons; LoadSheetDataTool
            // updates both.
            this.ToolStrip_Main.Items.Add(new ToolStripSeparator());
            this.Tool_SheetNameLabel = new ToolStripLabel();
            this.Tool_SheetNameLabel.ForeColor = System.Drawing.Color.DarkBlue;
            this.Tool_SheetNameLabel.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.ToolStrip_Main.Items.Add(this.Tool_SheetNameLabel);

            this.tool = this.ToolStrip_Main;

            this.CurrentDataNavigater = new ToolDataViewNavigater();
            this.ToolStrip_Main.Items.Add(this.CurrentDataNavigater);


            // Detaching first keeps the handler from being attached twice if LoadTool runs again.
            this.CurrentDataNavigater.ButtonClick -= new ToolDataViewNavigater.ButtonClickHandler(SheetDataNavigator_ButtonClick);
            this.CurrentDataNavigater.ButtonClick += new ToolDataViewNavigater.ButtonClickHandler(SheetDataNavigator_ButtonClick);
            // Page buttons are hidden, so navigation is by row only.
            this.CurrentDataNavigater.Navigater.Buttons.NextPage.Visible = false;
            this.CurrentDataNavigater.Navigater.Buttons.PrevPage.Visible = false;
        }

        /// <summary>
        /// A double-click on either navigation tree loads the data related to the clicked node.
        /// </summary>
        private void cyrotoTreeView_DesignertimeTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.OpenRelationData(e);
        }

        /// <summary>
        /// Raised when a tree's 关联表单 is set; it reloads that tree's nodes.
        /// </summary>
        private void cyrotoTreeView_DesignertimeTree_SheetsSetted(object sender, SheetSetArgs e)
        {
            LoadNavigateTree(e);
        }

        /// <summary>
        /// 修改单击生成拖放的对象时出错
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctl_AfterPropertyChanged(object sender, SheetSetArgs e)
        {
            // Handles changes of 关联表单. The sheets are reset through NormUtility, and SheetSets is
            // replaced by the single new set, so GetSheets reads only that set's sheets.
            Control Runtime = e.Control;
            INormContainer FunRuntime = Runtime as INormContainer;

            if (e.PropertyName == "关联表单")
            {
                NormUtility.ReSetSheets(e, false);  //这种方法也不是长久之计

                if (e.PropertyValue is SheetSet)
                {
                    SheetSets.Clear();  //这里应该只取最顶端的表单生成树
                    SheetSet s1 = e.PropertyValue as SheetSet;
                    if (!SheetSets.Contains(s1))
                    {
                        SheetSets.Add(s1);
                    }
                }
            }
        }

        private void TreeView_Input_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Selection s = e.Node.Tag as Selection;
            // Only @INPUT nodes are input views; double-clicking one opens it by its ID.
            if (s.TypeFlag == "@INPUT")
            {
                string ID = s.ID;
                this.Open(ID);
            }

        }


        /// <summary>
        /// Central dispatcher for toolbar, menu and external messages. OnBeforeExcute may set
        /// Handled to cancel. Otherwise the flag selects its action, OnAfterExcute runs for every
        /// flag whether recognised or not, and null is returned.
        /// </summary>
        public override object InvokeMessage(CyrotoMessage Message)
        {
            ExcuteActionArgs args1 = new ExcuteActionArgs();
            args1.CurrentGuid = GUID;
            args1.Sender = this;
            args1.TypeFalg = Message.TypeFlag;
            OnBeforeExcute(this, args1);
            if (args1.Handled) return null;


            // @OPEN with a PXML parameter opens a record inside a workflow. The XML says whether
            // checking is allowed, gives the instance ID and name, and says whether the flow is
            // finished; these drive the enabled state of the workflow buttons.
            if (Message.TypeFlag == "@OPEN")
            {
                // 根据XML中的信息，设置相应功能
                if (Message.Parameters != null && Message.Parameters.ContainsKey("PXML"))
                {
                    string PXML = Message.Parameters["PXML"].ToString();
                    string PASSBUTTONVISIBLE = XmlCoder.GetFistNodeInnerText(PXML, "PASSBUTTONVISIBLE");
                    string InstanceID = XmlCoder.GetFistNodeInnerText(PXML, "INSTANCEID");
                    string Name = XmlCoder.GetFistNodeInnerText(PXML, "NAME");
                    string Finish = XmlCoder.GetFistNodeInnerText(PXML, "FINISH");

                    // Only the exact value 1 counts as true, so empty or missing nodes read as
                    // false.
                    bool finish = Finish == "1" ? true : false;
                    bool ischeck = PASSBUTTONVISIBLE == "1" ? true : false;

                    IsCheck = ischeck;

                    this.SetToolItemEnable("@CREATE", false, ischeck);
                    this.SetToolItemEnable("@SENDBOSS", finish);
                    this.SetToolItemEnable("@CANCELSEND", finish);
                    this.SetToolItemEnable("@FINISH", finish);
                    this.SetToolItemEnable("@PASS", finish, ischeck);

                    this.InstanceID = InstanceID;

                    ResetWorkflowInfo(false, Name);
                }
                else
                {
                    // Without workflow XML, the workflow buttons are reset and the instance ID is
                    // cleared.
                    this.SetToolItemEnable("@CREATE", true);
                    this.SetToolItemEnable("@SENDBOSS", true);
                    this.SetToolItemEnable("@CANCELSEND", true);
                    this.SetToolItemEnable("@FINISH", true);
                    this.SetToolItemEnable("@PASS", true, false);
                    this.InstanceID = string.Empty;

                    ResetWorkflowInfo(true, string.Empty);
                }


                // The workflow state is set before OpenBiz loads the view and its data.
                this.OpenBiz(Message);
            }

            if (Message.TypeFlag == "@NEW")
            {
                this.NewData(false);
            }


            if (Message.TypeFlag == "@NEWSUB")
            {
                this.NewData(true);
            }

            if (Message.TypeFlag == "@REFRESH")
            {
                this.RefreshData(true);
            }

            if (Message.TypeFlag == "@DEL")
            {
                this.DeleteData(true);
            }


            if (Message.TypeFlag == "@ADDTREE")
            {
                this.AddNormREFTree();
            }

            if (Message.TypeFlag == "@ADDFILTER")
            {
                this.AddFilter();
            }

            if (Message.TypeFlag == "@HIS")
            {
                this.SaveHistory(true, HISACTIONTYPE.HIS);
            }

            if (Message.TypeFlag == "@HISANDDEL")
            {
                this.SaveHistoryAndDel(true);
            }

            if (Message.TypeFlag == "@HISANDNEW")
            {
                this.SaveHistoryAndNew(true);
            }

            if (Message.TypeFlag == "@VIEWHIS")
            {
                this.ViewHistory();
            }
            if (Message.TypeFlag == "@GOTO")
            {
                this.GoTo();
            }

            if (Message.TypeFlag == "@PASS")
            {
                this.Pass();
            }

            if (Message.TypeFlag == "@SENDBOSS")
            {
                this.SendBoss();
            }

            if (Message.TypeFlag == "@CANCELSEND")
            {
                this.CancelSend();
            }

            if (Message.TypeFlag == "@CREATE")
            {
                this.Create();
            }

			if (Message.TypeFlag == "@FINISH"){
				this.Finish();
			}


            // The after-event is raised even when the chosen action failed or did nothing.
            ExcuteActionArgs args = new ExcuteActionArgs();
            args.CurrentGuid = GUID;
            args.Sender = this;
            args.TypeFalg = Message.TypeFlag;
            OnAfterExcute(this, args);
            args = null;

            return null;
        }

        protected override void LoadActions()
        {
            // Lists the message flags this screen understands, with display names.
            this.PublicActions.Clear();
            this.PublicActions.Add("@OPEN", "打开");

            this.PublicActions.Add("@NEW", "新建");
            this.PublicActions.Add("@NEWSUB", "新建下级");
            this.PublicActions.Add("@REFRESH", "刷新");

            this.PublicActions.Add("@ADDTREE", "添加动态树");
            this.PublicActions.Add("@ADDFILTER", "添加筛选框");
            this.PublicActions.Add("@HIS", "保存历史记录");
            this.PublicActions.Add("@HISANDDEL", "保存历史记录并删除");
            this.PublicActions.Add("@HISANDNEW", "保存历史记录并新建");
            this.PublicActions.Add("@VIEWHIS", "查看历史记录");

            this.PublicActions.Add("@PASS", "审核");
            this.PublicActions.Add("@SENDBOSS", "发送");
            this.PublicActions.Add("@CANCELSEND", "撤回");
            this.PublicActions.Add("@CREATE", "发起流程");
            this.PublicActions.Add("@FINISH", "结束流程");
        }

        /// <summary>
        /// Opens an input view by ID when its VIEWTYPE is empty or MULPAGE; other types get a
        /// warning that names the reason. The view must have stored file content, and Dirty ends
        /// false so the freshly loaded view counts as unchanged.
        /// </summary>
        public override void Open(string ID)
        {
            string Select = "select ID,VIEWTYPE from SYS_NORM_INPUTRUN where id = '" + EscapeSqlText(ID) + "'";
            DataSet d = DACClient.GetDataSet(Select);

            if (d == null || d.Tables[0].Rows.Count == 0) return;

            string VIEWTYPE = d.Tables[0].Rows[0]["VIEWTYPE"].ToString();
            if (VIEWTYPE != "" && VIEWTYPE != "MULPAGE")
            {
                if (VIEWTYPE == "MAINSUBPAGE")
                {
                    MessageBoxs.ShowWarningMessage("这是主子表单模型，不能用默认的视图打开。");
                }
                else if (VIEWTYPE == "MAINSUBFORM")
                {
                    MessageBoxs.ShowWarningMessage("这是主子窗口模型，不能用默认的视图打开。");
                }
                else
                {
                    MessageBoxs.ShowWarningMessage("这个视图不认识，无法打开");
                }
            }
            else
            {
                // Checks that FILECONTENT holds data for this ID before anything is cleared or
                // loaded.
                bool HVIP = DataUtility.HaveBinaryFile("SYS_NORM_INPUTRUN", "FILECONTENT", ID);
                if (!HVIP) return;


                if (this.Dirty)
                {
                    this.Dirty = false;
                }

                this.LoadInputView(ID);
                this.Dirty = false;
            }
        }

        public override void Save()
        {
        }

        /// <summary>
        /// Loads and deserializes the stored view into the navigation tree and the data-input group
        /// box. It then registers sheets and opens the top-level data through SetOtherActions.
        /// </summary>
        protected virtual void LoadInputView(string id)
        {
            // Reopening the view already shown does nothing, so its current records are kept.
            if (id == ViewID) return;

            // Old registrations are cleared before deserializing, so handlers and maps refer only
            // to the new controls.
            this.ClearRelationDictionary();
            Byte[] Arrys = DataUtility.GetBinaryData("SYS_NORM_INPUTRUN", "ID", id, "FILECONTENT", 10240);
            string str = System.Text.Encoding.UTF8.GetString(Arrys);
            // The stored bytes are decoded as UTF-8 text before being handed to DeSerializeUI.
            NormUtility.DeSerializeUI(cyrotoTreeView_DesignertimeTree, cyrotoGroupBox_DataInput, str);

            // ViewID is set before SetOtherActions, so code reached from there sees the new view
            // as loaded.
            ViewID = id;
            SetOtherActions();
            // A view without a navigation tree removes that tab and shows the runtime tree. If the
            // tab was removed earlier and only one tab remains, it is put back first.
            if (cyrotoTreeView_DesignertimeTree.Nodes.Count == 0)
            {
                try
                {
                    this.smartTabControl1.Items.Remove(this.TabPage_DesignertimeTree);
                    this.smartTabControl1.SelectedItem = this.TabPage_RuntimeTree;
                }
                catch { }
            }
            else
            {
                try
                {
                    if (this.smartTabControl1.Items.Count == 1)
                    {
                        this.smartTabControl1.Items.Insert(0, this.TabPage_DesignertimeTree);
                        this.smartTabControl1.SelectedItem = this.TabPage_DesignertimeTree;
                    }
                }
                catch
                {

                }
            }
        }


        /// <summary>
        /// Closing is never blocked.
        /// </summary>
        public override bool VerifyClosing()
        {
            return true;
        }

        /// <summary>
        /// Left-button drags of input-view nodes start a move; the two handlers below only show the
        /// hand cursor.
        /// </summary>
        private void TreeView_Input_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)

                DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void TreeView_Input_DragEnter(object sender, DragEventArgs e)
        {
            // OK, we can drop here
            e.Effect = DragDropEffects.Move;

            // make customer cursor
            Cursor.Current = Cursors.Hand;
        }

        private void TreeView_Input_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            Cursor.Current = Cursors.Hand;
        }

        /// <summary>
        /// These two helpers switch the edit guard around the cell resets in SaveDataEdit.
        /// </summary>
        protected virtual void LockEdit()
        {
            DataEditStatus = EditStatus.Init;
        }
        protected virtual void UnLockEdit()
        {
            DataEditStatus = EditStatus.Editing;
        }


        /// <summary>
        /// 当数据编辑的时候在数据库中保存
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="Row"></param>
        /// <param name="Col"></param>
        protected virtual void SaveDataEdit(InputFlag flag, int x, int y)
        {
            // Saves one edited cell. The value is converted to the column's type and set on the
            // current record row, and only that column plus ID is sent. Large-text and binary
            // columns are written through DataUtility instead. On success, changes are accepted
            // and the flag's DataID and GridRowIndex move to the edited record.
            try
            {
                // With no loaded data, the edit is undone by writing DBNull under Init, so the
                // undo does not re-enter this method. The user is then told to create a record
                // first.
                if (flag.Data == null)
                {
                    // 直接在编辑的时候就会出来这个提示，不好瞎写，而且应该更新回单元格的值
                    LockEdit();
                    if (this.CurrentCell != null)
                    {
                        try
                        {
                            this.CurrentCell.ActiveSheet.Cells[x, y].Value = DBNull.Value;
                        }
                        catch
                        {

                        }
                    }
                    UnLockEdit();

                    MessageBoxs.ShowWarningMessage("请先点击\"新建\"按钮添加数据之后，再录入本表单数据,本次操作无效。");
                    return;
                }


                SheetView Sheet = flag.Sheet;


                // 以单元格方式进行判断UI的编辑情况，在列表视图中则可以（区分 1-单元方式保存在该单元格对应的id上；2-列表方式保存在当前选中行的id上）
                object value = Sheet.Cells[x, y].Value;
                string ID = flag.DataID;
                string TableName = flag.TableName;


                //为列表方式的保存做准备
                int row = x;
                // In grid sheets, the record is the one whose ID sits in the hidden
                // third-from-last column of the edited row, and the bound tag is looked up with
                // row -1.
                if (flag.InputType == ViewType.GRID)
                {
                    if (Sheet.ColumnCount - 3 < 0 || Sheet.RowCount <= 0) return;

                    ID = Sheet.Cells[x, Sheet.ColumnCount - 3].Value.ToString();

                    row = -1;
                }


                // A cell with no bound tag, or bound to a column the loaded table lacks, is not
                // saved.
                INormTager Tager = NormUtility.GetTager(flag.Columns, row, y);
                if (Tager == null) return;

                // 1-保存在当前行上 
                string cn = Tager.COLNAME;
                if (!flag.Data.Tables[0].Columns.Contains(cn)) return;

                DataRow[] rows1 = flag.Data.Tables[0].Select("ID = '" + ID + "'");
                // No matching row, such as a grid row whose ID is not in the loaded data, is
                // treated like missing data: the cell is reset and a warning is shown.
                if (rows1.Length == 0)
                {
                    LockEdit();
                    if (this.CurrentCell != null)
                    {
                        try
                        {
                            this.CurrentCell.ActiveSheet.Cells[x, y].Value = DBNull.Value;
                        }
                        catch
                        {

                        }
                    }
                    UnLockEdit();

                    MessageBoxs.ShowWarningMessage("请先点击\"新建\"按钮添加数据之后，再录入本表单数据,本次操作无效。");
                    return;
                }


                if (value == null)
                {
                    value = DBNull.Value;
                }

                // Conversion example: typing 12 into an int column stores 12, while typing abc
                // fails and the fallback stores 0. A failed date becomes today; a failed byte
                // array or other type becomes DBNull. DBNull passes through unchanged for
                // non-string columns and goes through the conversion for string ones.
                Type tp = flag.Data.Tables[0].Columns[cn].DataType;
                object Value1 = value;

                try
                {
                    if (value != DBNull.Value || tp == typeof(string))
                    {
                        Value1 = Convert.ChangeType(value, tp);
                    }
                }
                catch
                {
                    if (tp == typeof(DateTime))
                    {
                        Value1 = DateTime.Today;
                    }
                    else if (tp == typeof(System.Byte[]))
                    {
                        Value1 = DBNull.Value;
                    }
                    else if (tp == typeof(Int32) || tp == typeof(Int64) || tp == typeof(Int16) || tp == typeof(decimal) || tp == typeof(double))
                    {
                        Value1 = 0;
                    }
                    else
                    {
                        Value1 = DBNull.Value;
                    }
                }




                rows1[0][cn] = Value1;


                // Working on a copy means the column removal below leaves flag.Data intact.
                DataSet ds = flag.Data.GetChanges();
                if (ds == null) return;
                // Every column except ID and the edited one is removed, so the update touches only
                // the edited column.
                ds = ds.Copy();


                // 当前选中列--------------------
                for (int i = ds.Tables[0].Columns.Count - 1; i >= 0; i--)
                {
                    if (ds.Tables[0].Columns[i].ColumnName.ToUpper().Trim() != "ID"
                        && ds.Tables[0].Columns[i].ColumnName.ToUpper().Trim() != cn.ToUpper().Trim())
                    {
                        ds.Tables[0].Columns.RemoveAt(i);
                    }
                }


                // 本身的就保存本身
                if (Tager.DISPTYPE == "IMAGEUSER" || Tager.DISPTYPE == "BIGBINARY" || Tager.DISPTYPE == "PICTURE")
                {
                    // Binary columns are stored through SaveBinaryData, and DBNull stores a
                    // zero-length array. A value of any other type saves nothing, and the method
                    // returns either way.
                    string t = Tager.TABLENAME;
                    string c = Tager.COLNAME;

                    if (ds.Tables[0].Rows[0][cn] is byte[])
                    {
                        Byte[] bytes = ds.Tables[0].Rows[0][cn] as Byte[];
                        string id = ds.Tables[0].Rows[0]["ID"].ToString();
                        int res = DataUtility.SaveBinaryData(t, "ID", id, c, bytes, 10240);
                        if (res == -1)
                        {
                            MessageBoxs.ShowWarningMessage("保存不成功！");
                        }
                        else
                        {
                            flag.Data.AcceptChanges();
                            flag.GridRowIndex = x;
                            flag.DataID = ID;
                            SheetInputFlag[Sheet] = flag;
                        }
                    }
                    else if (ds.Tables[0].Rows[0][cn] is DBNull || ds.Tables[0].Rows[0][cn] == null)
                    {
                        Byte[] bytes = new byte[0];
                        string id = ds.Tables[0].Rows[0]["ID"].ToString();
                        int res = DataUtility.SaveBinaryData(t, "ID", id, c, bytes, 10240);
                        if (res == -1)
                        {
                            MessageBoxs.ShowWarningMessage("保存不成功！");
                        }
                        else
                        {
                            flag.Data.AcceptChanges();
                            flag.GridRowIndex = x;
                            flag.DataID = ID;
                            SheetInputFlag[Sheet] = flag;
                        }
                    }
                    return;
                }


                // Large text is stored through SaveTextData, and DBNull stores an empty string.
                if (Tager.DISPTYPE == "BIGTEXT")
                {
                    string t = Tager.TABLENAME;
                    string c = Tager.COLNAME;

                    if (ds.Tables[0].Rows[0][cn] is string)
                    {
                        string text = ds.Tables[0].Rows[0][cn].ToString();
                        string id = ds.Tables[0].Rows[0]["ID"].ToString();
                        int res = DataUtility.SaveTextData(t, "ID", id, c, text, 10240);
                        if (res == -1)
                        {
                            MessageBoxs.ShowWarningMessage("保存不成功！");
                        }
                        else
                        {
                            flag.Data.AcceptChanges();
                            flag.GridRowIndex = x;
                            flag.DataID = ID;
                            SheetInputFlag[Sheet] = flag;
                        }
                    }
                    else if (ds.Tables[0].Rows[0][cn] is DBNull || ds.Tables[0].Rows[0][cn] == null)
                    {
                        string text = "";
                        string id = ds.Tables[0].Rows[0]["ID"].ToString();
                        int res = DataUtility.SaveTextData(t, "ID", id, c, text, 10240);
                        if (res == -1)
                        {
                            MessageBoxs.ShowWarningMessage("保存不成功！");
                        }
                        else
                        {
                            flag.Data.AcceptChanges();
                            flag.GridRowIndex = x;
                            flag.DataID = ID;
                            SheetInputFlag[Sheet] = flag;
                        }
                    }
                    return;
                }



                // Any result other than -1 counts as success.
                int res1 = DACClient.UpdateRows100(ds);
                if (res1 == -1)
                {
                    MessageBoxs.ShowWarningMessage("保存变化失败！");
                    return;
                }

                // Accepting keeps this edit out of later GetChanges calls. GridRowIndex takes the
                // edited sheet row.
                flag.Data.AcceptChanges();
                flag.GridRowIndex = x;
                flag.DataID = ID;
                SheetInputFlag[Sheet] = flag;
            }
            catch
            {
                MessageBoxs.ShowWarningMessage("保存变化失败！");
            }

        }

        /// <summary>
        /// 导航树取得完毕后，开始设置回调
        /// </summary>
        /// <param name="e"></param>
        private void LoadNavigateTree(SheetSetArgs e)
        {
            // Marks the screen dirty, then reloads the tree control from entry 0 of the new
            // SheetSet: a named tree through BizUIS, or a dictionary class when DicTree is set. An
            // empty set clears the tree.
            this.Dirty = true;

            CyrotoTreeView s1 = e.Control as CyrotoTreeView;

            if (e.Value == null || e.Value.Sheets == null || e.Value.Sheets.Length == 0)
            {
                s1.Nodes.Clear();
            }
            else
            {
                string TreeName = e.Value.Sheets[0].TreeName;
                bool DicTree = e.Value.Sheets[0].DicTree;

                if (!DicTree)
                {
                    s1.Nodes.Clear();
                    BizUIS ict = new BizUIS();
                    ict.LoadTrees(s1, TreeName);
                }
                else
                {
                    // Dictionary trees are loaded without the explicit clear used for named trees.
                    string TableName = e.Value.Sheets[0].DICCLASS;
                    NormUtility.LoadDictionary(s1, TableName);
                }
            }
        }



        /// <summary>
        /// 初始化选中的单元格
        /// </summary>
        private void SetCurrentCell()
        {
            // Does nothing once a control is current. Otherwise it takes the group box's first
            // child when that child is a CellControl. When the group box is empty, it shows a hint
            // and adds a new, empty CellControl that fills the box.
            if (this.CurrentCell == null)
            {
                //调整取最前面一个单元格

                if (cyrotoGroupBox_DataInput.Controls.Count > 0)
                {
                    if (cyrotoGroupBox_DataInput.Controls[0] is CellControl)
                    {
                        CellControl c = cyrotoGroupBox_DataInput.Controls[0] as CellControl;
                        this.CurrentCell = c.Cell;
                    }
                }
                else
                {
                    MessageBoxs.ShowInfoMessage("请点击一个表单，这样系统知道您要加载哪个表单的数据");
                    CellControl c = new CellControl();
                    this.CurrentCell = c.Cell;
                    cyrotoGroupBox_DataInput.Controls.Add(c);

                    c.Dock = DockStyle.Fill;
                }
            }
        }

        /// <summary>
        /// 打开的时候
        /// </summary>
        /// <param name="args"></param>
        private void OpenRelationData(TreeNodeMouseClickEventArgs e)
        {
            // Loads the active sheet from a double-clicked navigation node whose TypeFlag names a
            // table after '@'. A descendant table loads all its sub-records, the sheet's own table
            // loads that record by ID, a referencing table loads rows tied to it, and a dictionary
            // node filters by the node's text.
            SetCurrentCell();
            SheetView sheet = this.CurrentCell.ActiveSheet;

            Selection s = e.Node.Tag as Selection;
            // The root node carries no record and is ignored.
            if (s.TypeFlag == "@TOPNODE") return;


            string SubTableName = s.TypeFlag.Replace("@", "");
            string ParentTableName = NormUtility.GetTableName(sheet);
            string Code = s.ID;
            InputFlag flag = SheetInputFlag[sheet];

            if (string.IsNullOrEmpty(ParentTableName) || string.IsNullOrEmpty(SubTableName)) return;


            if (s.TypeFlag != "@DICTIONARY")
            {
                if (NormUtility.ISParentTbl(ParentTableName, SubTableName))
                {
                    // 主子主子、主子主
                    DataSet d = this.OpenAllSubData(sheet, ParentTableName, SubTableName, Code);
                    // Arguments are passed as (sheet table, node table), so OpenAllSubData
                    // receives the node's table as its ParentTbl.
                    if (d == null)
                    {
                        MessageBoxs.ShowWarningMessage(
                                 "数据有错误，无法加载表单：【" + sheet.SheetName + "】的数据。出现这种错误的原因可能有：\r\n1.数据库配置不正确；\r\n2.所需指标项不存在；\r\n3.表单设计完成后未同步到数据库。"
                                 );
                        return;
                    }

                    this.BindData(sheet, d, d);
                }
                else
                {
                    // Example: clicking a node '@ORDERS' with ID x while the sheet shows ORDERS
                    // loads WHERE ORDERS.ID = 'x'.
                    if (ParentTableName == SubTableName)
                    {
                        string Where = ParentTableName + ".ID = '" + EscapeSqlText(Code) + "'";
                        if (string.IsNullOrEmpty(Where)) return;
                        this.OpenData(sheet, Where);
                    }
                    else
                    {
                        bool have = NormUtility.HaveRef(ParentTableName, SubTableName);
                        if (have)
                        {
                            // The node's row is fetched so GetREFParentWhere can build a condition
                            // from its values.
                            DataRow r = NormUtility.GetDataRow(SubTableName, Code);
                            if (r == null) return;

                            // 按照上级REF中的对应关系找到下级数据
                            // ref中到底是存储SUB对应到PARENT，还是PARENT到SUB的关系
                            // 选中BANNAME中存储外键ID
                            string Where = NormUtility.GetREFParentWhere(ParentTableName, SubTableName, r);

                            if (string.IsNullOrEmpty(Where)) return;
                            this.OpenData(sheet, Where);
                        }
                    }
                }

            }
            else
            {
                // 动态树扩展
                string ShowVal = s.Text;
                // Dictionary nodes carry the dictionary class in Flag and the displayed value in
                // Text.
                string DicClass = s.Flag;
                string Where = NormUtility.GetDicWhere(sheet, flag.REFS, DicClass, ShowVal);
                if (string.IsNullOrEmpty(Where)) return;

                this.OpenData(sheet, Where);

            }
        }

        /// <summary>
        /// 打开默认关联表单的所有下级数据
        /// 比如：清单表有1000行，则打开后第一次显示50行，第2次显示50行，直到全部显示
        /// 先取得所有ID，再取指标是ANDID
        /// 表头一般数据较少，因此可以找到表头的ID的所有未完成的明细，也可以找到表头的ID的所有已经完成的明细
        /// 表头一般数据较少，因此，明细所有的数据可以一次性取出
        /// 可以再进行优化
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="sheetTbl"></param>
        /// <param name="ParentTbl"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        private DataSet OpenAllSubData(SheetView sheet, string sheetTbl, string ParentTbl, string id)
        {
            // Finds the code of record id in ParentTbl, then gathers every ParentTbl ID whose code
            // starts with that code, the record itself included. It loads the sheet's rows for
            // those IDs in batches of 50 and merges them into one DataSet with the sheet's column
            // structure.
            string select1 = "select SYSTEM_DEFAULT_NORM_CODE from "
                + ParentTbl + " where id = '"
                + EscapeSqlText(id) + "'";

            object obj = DACClient.ExcuteScalar(select1);
            if (obj == null)
            {
                return null;
            }

            // A missing or empty code returns null, which the caller reports as a data error.
            if (string.IsNullOrEmpty(obj.ToString()))
            {
                return null;
            }

            string select = "select ID from "
                + ParentTbl + " where SYSTEM_DEFAULT_NORM_CODE LIKE '"
                + EscapeSqlText(obj.ToString()) + "%'";

            DataSet d = DACClient.GetDataSet(select);
            if (d == null) return null;

            string TableName = sheetTbl;
            InputFlag flag = SheetInputFlag[sheet];
            List<INormTager> Columns = flag.Columns;
            string Cols = NormUtility.GetCols(Columns);
            // WHERE 1<>1 returns no rows but supplies the column structure for the merged result.
            string Where1 = "select " + Cols + " from " + flag.TableName + " where 1<>1 ";

            // 新的数据集,用来保存多次请求的不同数据
            DataSet d1 = DACClient.GetDataSet(Where1);
            if (d1 == null) return null;

            // 数据结果集，用来保存原始数据（不包括动态树中的XML文件）
            // 请求数据超时，系统自动降低请求数目
            int Pice = 50;
            // Batch count example: 120 IDs give 120 / 50 + 1 = 3 batches of 50, 50 and 20; 100 IDs
            // also give 3, the last one empty.
            int total = d.Tables[0].Rows.Count / Pice + 1;
            for (int w = 0; w < total; w++)
            {
                List<string> lis = new List<string>();
                for (int w1 = 0; w1 < Pice; w1++)
                {
                    int index = w * Pice + w1;
                    if (index < d.Tables[0].Rows.Count)
                    {
                        string id1 = d.Tables[0].Rows[index]["ID"].ToString();
                        if (!lis.Contains(id1))
                        {
                            lis.Add(id1);
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // 主表再存储其所属的单元格上，多父表引用子表发生错误时
                // 1.有选择的另一个单元格为依据
                // 2.导航树上找到依据(类型相符)
                // 3.如果选择的另一个单元格没有存储特定的内容，可以让用户选择所属的表名
                // 多父表问题在这里实际是错误的
                string ID = NormUtility.GetParentWhere(sheetTbl, lis);
                // A batch that yields no condition, such as the empty last batch, is skipped.
                if (string.IsNullOrEmpty(ID)) continue;

                string Where = "select " + Cols + " from " + flag.TableName + " where " + ID;
                DataSet d2 = DACClient.GetDataSet(Where);
                if (d2 == null) return null;

                // Merge appends each batch's rows to d1, and any failed batch query discards
                // everything by returning null.
                d1.Merge(d2);
            }

            return d1;
        }

        /// <summary>
        /// 获取GridView数据
        /// </summary>
        /// <param name="Sheet"></param>
        /// <param name="Where"></param>
        /// <param name="flag"></param>
        protected virtual void OpenData(SheetView sheet, string Where)
        {
            // 加载打开视图，
            // 这里不一定是本对象的
            string TableName = NormUtility.GetTableName(sheet);


            

            // Selects the sheet's bound columns from its table, filtered by Where when given and
            // ordered by code, and binds the result. A failed query shows the configuration
            // warning.
            InputFlag flag = SheetInputFlag[sheet];
            List<INormTager> Columns = flag.Columns;
            string Cols = NormUtility.GetCols(Columns);


            string Where1 = "select " + Cols + " from " + flag.TableName + " order by SYSTEM_DEFAULT_NORM_CODE";
            if (!string.IsNullOrEmpty(Where))
            {
                Where1 = "select " + Cols + " from " + flag.TableName + " WHERE " + Where + " order by SYSTEM_DEFAULT_NORM_CODE";
            }

            DataSet d = DACClient.GetDataSet(Where1);
            if (d == null)
            {
                MessageBoxs.ShowWarningMessage(
                        "数据有错误，无法加载表单：【" + sheet.SheetName + "】的数据。出现这种错误的原因可能有：\r\n1.数据库配置不正确；\r\n2.所需指标项不存在；\r\n3.表单设计完成后未同步到数据库。"
                        );
                return;
            }

            this.BindData(sheet, d, d);
        }

        /// <summary>
        /// 默认打开第一级数据
        /// </summary>
        public virtual void DefaultOpenTopData()
        {
            // An empty filter opens all rows of each top-level table.
            DefaultOpenTopData("");
        }

        /// <summary>
        /// 默认打开第一级数据
        /// </summary>
        public virtual void DefaultOpenTopData(string Where)
        {
            // Init covers the whole open so binding does not trigger saves. Each root table of
            // TableRelationTree loads into its first sheet; child sheets are not loaded here.
            DataEditStatus = EditStatus.Init;

            //1.先在内存中取出最高级别的那张表
            //2.再一级一级打开（每个单元格的动态树也得根据当前单元格的选中状态来取）

            for (int j = 0; j < this.TableRelationTree.Nodes.Count; j++)
            {
                string TableName = this.TableRelationTree.Nodes[j].Name;
                OpenDefaultData(TableName, Where);
            }

            if (this.CurrentCell == null) 
            {
                SetCurrentCell();
            }

            // The navigator is bound only when the current sheet received data.
            if (this.CurrentCell != null)
            {
                SheetView sheet = this.CurrentCell.ActiveSheet;
                InputFlag flag = this.SheetInputFlag[sheet];
                if (flag.Data != null)
                {
                    this.LoadSheetDataTool(null, flag, sheet);
                }
            
            }
            

            DataEditStatus = EditStatus.Editing;
        }

        /// <summary>
        /// 打开默认关联表单集合的第一个表单
        /// </summary>
        /// <param name="TableName"></param>
        protected virtual void OpenDefaultData(string TableName, string where)
        {
            // The indexer throws for a table with no registered sheet, while a null or empty list
            // returns silently.
            List<SheetView> sheetlist = TableSheetViewRelations[TableName];
            if (sheetlist == null || sheetlist.Count == 0) return;
            SheetView sheet = sheetlist[0];


            InputFlag flag = SheetInputFlag[sheet];
            List<INormTager> Columns = flag.Columns;
            string Cols = NormUtility.GetCols(Columns);


            // Example: for table T with filter ID = 'x', the query is select followed by T's bound
            // columns, from T where ID = 'x' order by SYSTEM_DEFAULT_NORM_CODE.
            string Where = "select " + Cols + " from " + flag.TableName + " order by SYSTEM_DEFAULT_NORM_CODE";
            if (!string.IsNullOrEmpty(where))
            {
                Where = "select " + Cols + " from " + flag.TableName + " where " + where + " order by SYSTEM_DEFAULT_NORM_CODE";
            }


            DataSet d = DACClient.GetDataSet(Where);
            if (d == null)
            {
                MessageBoxs.ShowWarningMessage(
                        "数据有错误，无法加载表单：【" + sheet.SheetName + "】的数据。出现这种错误的原因可能有：\r\n1.数据库配置不正确；\r\n2.所需指标项不存在；\r\n3.表单设计完成后未同步到数据库。"
                        );
                return;
            }

            this.BindData(sheet, d, d);
        }

        /// <summary>
        /// Shows a loaded DataSet in a sheet and makes its first row the current record. Grid
        /// sheets get one row per record, tree-ordered by code for Lesson3.Sheet, with column
        /// labels from the dictionary and the trailing three columns hidden. Cell sheets are
        /// cleared and filled from row 0.
        /// </summary>
        public virtual void BindData(SheetView sheet, DataSet Data, DataSet IDSet)
        {
            DataSet Res = Data;

            DataEditStatus = EditStatus.Init;
            //处理视图绑定结果


            InputFlag flag = SheetInputFlag[sheet];
            this.LoadSheetDataTool(Res, flag, sheet);



            // 处理视图绑定结果
            // 1.GRID类型入行，最后一列存储数据ID，并且不可见，
            //   如果存储单元格类型之类的信息，可以使用最后第3列存储，类似表名。
            //     表名是为了到时候在保存的时候，知道在那个表上操作。
            //     前期也可以通过表查询进来的，但是表名决定了之后，也可能造成表的变动
            //     因此用存储的方式比较好
            //2.CELL类型的数据J校验，无需校验此类型，单元格的值对应数据表的列
            if (flag.InputType == ViewType.GRID)
            {
                // Resetting rows, GridRowIndex and DataID first means an empty result leaves the
                // sheet with no current record.
                sheet.RowCount = 0;
                flag.GridRowIndex = -1;
                flag.DataID = "";
                flag.Data = Res;
                SheetInputFlag[flag.Sheet] = flag;
                sheet.Rows.Default.Height = 24;

                if (sheet is Lesson3.Sheet)
                {
                    Lesson3.Sheet tsheet = sheet as Lesson3.Sheet;
                    tsheet.AllowResizing = Lesson3.AllowResizingEnum.Both;
                    tsheet.KeyActionTab = Lesson3.KeyActionEnum.NextCell;
                    tsheet.KeyActionEnter = Lesson3.KeyActionEnum.NextRow;

                    tsheet.AllowEditing = true;

                    //--------------------------------
                    tsheet.Tree.Column = -1;
                    // The level map has keys 1 to 199, each mapped to 6. It is passed with the
                    // code column so BindNodeDataSource can arrange rows by code.
                    Dictionary<int, int> s = new Dictionary<int, int>();
                    for (int i = 1; i < 200; i++)
                    {
                        s.Add(i, 6);
                    }

                    tsheet.BindNodeDataSource(s, 6, "SYSTEM_DEFAULT_NORM_CODE", null, Res.Tables[0]);
                    tsheet.RowHeader.Columns[0].Width = 70;

                }



                // 动态添加行
                if (Res.Tables[0].Rows.Count > 0)
                {
                    // The first record becomes current. With no rows, DataID stays empty and
                    // record actions report that no data is open.
                    sheet.SetActiveCell(0, 0);

                    flag.GridRowIndex = 0;
                    flag.DataID = Res.Tables[0].Rows[0]["ID"].ToString();
                    flag.Data = Res;
                    flag.IDData = IDSet;
                    SheetInputFlag[flag.Sheet] = flag;
                }


                // 补充列头
                for (int i = 0; i < Res.Tables[0].Columns.Count; i++)
                {
                    // Labels are matched to sheet columns by position, so the result's column
                    // order must match the sheet's.
                    string desc = BizCommon.GetColDesc(flag.TableName, Res.Tables[0].Columns[i].ColumnName.ToUpper());
                    if (!string.IsNullOrEmpty(desc))
                    {
                        sheet.Columns[i].Label = desc;
                    }
                }


                // 设置表格的宽度
                for (int i = 0; i < sheet.ColumnCount; i++)
                {
                    sheet.Columns[i].Width = 100;
                }



                // 设置列的隐藏
                // 所有表的标志字段设置为不可见
                if (sheet.ColumnCount - 3 < 0) return;

                // Sheets narrower than three columns have already returned above. Here the
                // trailing columns are hidden, and cell types are loaded only when rows exist.
                sheet.Columns[sheet.ColumnCount - 1].Visible = false;
                sheet.Columns[sheet.ColumnCount - 2].Visible = false;
                sheet.Columns[sheet.ColumnCount - 3].Visible = false;

                if (sheet.ColumnCount - 3 < 0 || sheet.RowCount <= 0) return;

                NormUtility.LoadCellType(sheet);


            }
            if (flag.InputType == ViewType.CELL)
            {
                //把数据与单元格关联起来-----流程数据关联
                ClearCellView(sheet, flag.Columns);
                // Cell views show one record at a time. Row 0 is bound with index -1, which the
                // counter label shows as 1.
                flag.GridRowIndex = -1;
                flag.DataID = "";
                flag.Data = Res;
                flag.IDData = IDSet;
                SheetInputFlag[flag.Sheet] = flag;

                if (Res.Tables[0].Rows.Count > 0)
                {
                    this.BindDataRow(ref flag, Res.Tables[0].Rows[0], -1);
                }
            }


            DataEditStatus = EditStatus.Editing;
        }

        /// <summary>
        /// 清除数据表
        /// </summary>
        /// <param name="Sheet"></param>
        protected virtual void ClearCellView(SheetView Sheet, List<INormTager> Columns)
        {
            // Blanks every bound cell at its tag position.
            for (int i = 0; i < Columns.Count; i++)
            {
                int row = Columns[i].X;
                int h = Columns[i].Y;
                Sheet.Cells[row, h].Value = DBNull.Value;
            }
        }
        /// <summary>
        /// 清除数据表
        /// </summary>
        /// <param name="Sheet"></param>
        protected virtual void ClearGridView(SheetView Sheet, List<INormTager> Columns, int RowIndex)
        {
            // Blanks every bound column of one grid row.
            for (int i = 0; i < Columns.Count; i++)
            {
                int row = RowIndex;
                int h = Columns[i].Y;
                Sheet.Cells[row, h].Value = DBNull.Value;
            }
        }

        /// <summary>
        /// 把选中的内容送到需要的单元格或行上
        /// </summary>
        /// <param name="r"></param>
        protected virtual void BindDataRow(ref InputFlag flag, DataRow r, int RowIndex)
        {
            // Copies one record onto the sheet and makes it current. Large-text and binary columns
            // that arrived empty are fetched on demand through DataUtility and stored in the row
            // before display.
            DataEditStatus = EditStatus.Init;
            SheetView sheet = flag.Sheet;

            if (flag.InputType == ViewType.GRID)
            {
                int row = RowIndex;
                // Grid sheets grow to hold the row. Example: binding index 5 into a 3-row sheet
                // sets RowCount to 6.
                if (sheet.RowCount < (row + 1))
                {
                    sheet.RowCount = row + 1;
                }

                List<INormTager> Columns = flag.Columns;
                for (int i = 0; i < Columns.Count; i++)
                {
                    //实质查看数据库是应该判断系统的哪个数据库以及图片字段的类型     
                    //SqlServer数据库的字段具体是：image界面指标字段和imageadv图片文件类型文件，
                    //Oracle(未确定)数据库的字段具体是：BLOB界面指标字段和BFILE图片文件类型文件
                    string TblName = Columns[i].TABLENAME;
                    string dispTyp = Columns[i].DISPTYPE;

                    string colName = Columns[i].COLNAME;
                    string ID = r["ID"].ToString();

                    int row1 = row;
                    int h = Columns[i].Y;

                    if (dispTyp == "IMAGEUSER" || dispTyp == "BIGBINARY" || dispTyp == "PICTURE")
                    {
                        bool need = false;
                        // An empty byte array is treated like DBNull and triggers the fetch. A
                        // null fetch result is stored as DBNull.
                        if (r[colName] == null || r[colName] == DBNull.Value)
                        {
                            need = true;
                        }
                        if (r[colName] is Byte[])
                        {
                            Byte[] bytes = r[colName] as Byte[];
                            if (bytes.Length == 0)
                            {
                                need = true;
                            }
                        }

                        if (need)
                        {
                            Byte[] bytes1 = DataUtility.GetBinaryData(TblName, "ID", ID, colName, 10240);
                            object val = bytes1;
                            if (val == null) val = DBNull.Value;
                            r[colName] = val;
                        }

                    }
                    if (dispTyp == "BIGTEXT")
                    {


                        bool need = false;
                        if (r[colName] == null || r[colName] == DBNull.Value)
                        {
                            need = true;
                        }
                        if (r[colName] is string)
                        {
                            string text = r[colName].ToString();
                            if (string.IsNullOrEmpty(text))
                            {
                                need = true;
                            }
                        }
                        if (need)
                        {
                            String text = DataUtility.GetTxtDatas(TblName, "ID", ID, colName, 10240);
                            object val = text;
                            if (val == null) val = DBNull.Value;
                            r[colName] = val;
                        }
                    }

                    // 这种情况下，数据行的列受合并影响，数据列与视图列的关系不一样
                    // 单元格在只读模式下的时候要行表格数据列赋值
                    if (r.Table.Columns.Contains(colName))
                    {
                        // Columns missing from the data table are skipped, so their cells keep
                        // what they showed.
                        sheet.Cells[row1, h].Value = r[colName];
                    }
                }


                flag.DataID = r["ID"].ToString();
                flag.GridRowIndex = row;
                SheetInputFlag[flag.Sheet] = flag;

                // Column 0 of the bound row becomes active; Cell_SelectionChanged restores the
                // clicked column after calling this.
                sheet.SetActiveCell(row, 0);

                // The counter label is best effort, and a failure is ignored.
                try
                {
                    this.SetLebelText(RowIndex, flag.Data.Tables[0].Rows.Count);
                }
                catch
                {

                }
            }

            // Cell views write each column at its tag position X, Y instead of a row index.
            if (flag.InputType == ViewType.CELL)
            {
                List<INormTager> Columns = flag.Columns;
                for (int i = 0; i < Columns.Count; i++)
                {
                    //实质查看数据库是应该判断系统的哪个数据库以及图片字段的类型     
                    //SqlServer数据库的字段具体是：image界面指标字段和imageadv图片文件类型文件，
                    //Oracle(未确定)数据库的字段具体是：BLOB界面指标字段和BFILE图片文件类型文件
                    string TblName = Columns[i].TABLENAME;
                    string dispTyp = Columns[i].DISPTYPE;

                    string colName = Columns[i].COLNAME;
                    string ID = r["ID"].ToString();



                    int row = Columns[i].X;
                    int h = Columns[i].Y;

                    if (dispTyp == "IMAGEUSER" || dispTyp == "BIGBINARY" || dispTyp == "PICTURE")
                    {
                        bool need = false;
                        if (r[colName] == null || r[colName] == DBNull.Value)
                        {
                            need = true;
                        }
                        if (r[colName] is Byte[])
                        {
                            Byte[] bytes = r[colName] as Byte[];
                            if (bytes.Length == 0)
                            {
                                need = true;
                            }
                        }

                        if (need)
                        {
                            Byte[] bytes1 = DataUtility.GetBinaryData(TblName, "ID", ID, colName, 10240);
                            object val = bytes1;
                            if (val == null) val = DBNull.Value;
                            r[colName] = val;
                        }
                    }
                    if (dispTyp == "BIGTEXT")
                    {

                        bool need = false;
                        if (r[colName] == null || r[colName] == DBNull.Value)
                        {
                            need = true;
                        }
                        if (r[colName] is string)
                        {
                            string text = r[colName].ToString();
                            if (string.IsNullOrEmpty(text))
                            {
                                need = true;
                            }
                        }
                        if (need)
                        {
                            String text = DataUtility.GetTxtDatas(TblName, "ID", ID, colName, 10240);
                            object val = text;
                            if (val == null) val = DBNull.Value;
                            r[colName] = val;
                        }
                    }


                    // 这种情况下，数据行的列受合并影响，数据列与视图列的关系不一样
                    // 单元格在只读模式下的时候要打表格数据列赋值
                    if (r.Table.Columns.Contains(colName))
                    {
                        sheet.Cells[row, h].Value = r[colName];
                    }
                }


                flag.DataID = r["ID"].ToString();
                SheetInputFlag[flag.Sheet] = flag;

                try
                {
                    this.SetLebelText(RowIndex, flag.Data.Tables[0].Rows.Count);
                }
                catch
                {

                }
            }

            DataEditStatus = EditStatus.Editing;
        }

        /// <summary>
        /// Rewrites the label as name：position/total. Example: the label 'Orders：' with RowIndex 2
        /// and 10 rows becomes 'Orders：3/10', and RowIndex -1 is shown as 1. A label without the
        /// full-width colon is left unchanged.
        /// </summary>
        private void SetLebelText(int RowIndex, int p)
        {
            int i = this.Tool_SheetNameLabel.Text.IndexOf("：");
            if (i >= 0)
            {
                string name = this.Tool_SheetNameLabel.Text.Substring(0, i);

                int RowIndex1 = RowIndex + 1;
                if (RowIndex1 == 0) RowIndex1 = 1;

                string text = name + "：" + RowIndex1.ToString() + "/" + p.ToString();
                this.Tool_SheetNameLabel.Text = text;
            }
        }

        /// <summary>
        /// Drops the position part and keeps 'name：'.
        /// </summary>
        private void ClearLebelText()
        {
            int i = this.Tool_SheetNameLabel.Text.IndexOf("：");
            if (i >= 0)
            {
                string name = this.Tool_SheetNameLabel.Text.Substring(0, i);
                this.Tool_SheetNameLabel.Text = name + "：";
            }

        }

        /// <summary>
        /// 点击通知NAVIGATE调用
        /// </summary>
        /// <param name="index"></param>
        protected virtual void NavigateData(int index)
        {
            // Binds the record at index in the current sheet. An index at or beyond the row count
            // only rebinds the navigator. Grid sheets find the record by the ID in the hidden
            // column of that sheet row; cell sheets use the data row position.
            if (_CurrentCell == null) return;


            SheetView sheet = _CurrentCell.ActiveSheet;
            InputFlag flag = SheetInputFlag[sheet];
            //根据selectionchanged事件


            if (flag.Data == null) return;
            if (flag.Data.Tables[0].Rows.Count <= index)
            {
                this.LoadSheetDataTool(flag.Data, flag, sheet);
            }
            else
            {
                if (flag.InputType == ViewType.GRID)
                {
                    if (sheet.ColumnCount - 3 < 0 || sheet.RowCount <= 0) return;


                    string ID = sheet.Cells[index, sheet.ColumnCount - 3].Value.ToString();

                    if (flag.Data == null) return;

                    DataRow[] rows = flag.Data.Tables[0].Select("ID = '" + ID + "'");
                    if (rows.Length == 0) return;

                    DataRow r = rows[0];
                    this.BindDataRow(ref flag, r, index);
                }
                if (flag.InputType == ViewType.CELL)
                {
                    BindDataRow(ref flag, flag.Data.Tables[0].Rows[index], index);
                }
            }
        }

        /// <summary>
        /// 只刷新当前行
        /// </summary>
        protected virtual void RefreshData(bool ShowMess)
        {
            // Reloads the current sheet. A root table reloads all rows, or, when a designer-tree
            // node is selected and the user agrees, data filtered by that node. A child table
            // reloads the rows under the parent sheet's current record.
            SetCurrentCell();
            this.DataEditStatus = EditStatus.Init;

            if (CurrentCell == null)
            {
                this.DataEditStatus = EditStatus.Editing;
                return;
            }

            SheetView sheet = CurrentCell.ActiveSheet;
            InputFlag flag = SheetInputFlag[sheet];

            string TableName = flag.TableName;


            // A table missing from TableRelationTree is left as it is.
            List<TreeNode> lis1 = NormUtility.GetNodes(this.TableRelationTree, TableName);
            if (lis1.Count == 0)
            {
                this.DataEditStatus = EditStatus.Editing;
                return;
            }

            if (lis1[0].Parent == null)
            {
                // 应该在内存在查找被选中的数据集
                string where = "";

                if (this.cyrotoTreeView_DesignertimeTree.SelectedNode != null)
                {
                    // Without prompts, the selected node is always used as the filter.
                    DialogResult rt = DialogResult.Yes;
                    if (ShowMess)
                    {
                        rt = MessageBoxs.ShowYesNoAskMessage("您在导航树上选中了节点" 
                            + "【" + this.cyrotoTreeView_DesignertimeTree.SelectedNode.Text 
                            + "】，您是否把该节点当作筛选条件？点击“是”按照【" 
                            + this.cyrotoTreeView_DesignertimeTree.SelectedNode.Text + "】为条件筛选，点击“否”显示全部数据。");                    
                    }
                    
                    if (rt == DialogResult.Yes)
                    {
                        // A synthetic double-click event reuses OpenRelationData's node handling.
                        TreeNodeMouseClickEventArgs e = new TreeNodeMouseClickEventArgs(this.cyrotoTreeView_DesignertimeTree.SelectedNode,
                            MouseButtons.Left, 2, Control.MousePosition.X, Control.MousePosition.Y);
                       
                        this.OpenRelationData(e);

                        return;
                    }

                }

                string Cols = NormUtility.GetCols(flag.Columns);
                string Where1 = "select " + Cols + " from " + flag.TableName + " order by SYSTEM_DEFAULT_NORM_CODE";
                if (!string.IsNullOrEmpty(where))
                {
                    Where1 = "select " + Cols + " from " + flag.TableName + " WHERE " + where + " order by SYSTEM_DEFAULT_NORM_CODE";
                }
                DataSet d = DACClient.GetDataSet(Where1);
                if (d == null)
                {
                    if (ShowMess)
                    {

                    
                    MessageBoxs.ShowWarningMessage(
                            "数据有错误，无法加载表单：【" + sheet.SheetName + "】的数据。出现这种错误的原因可能有：\r\n1.数据库配置不正确；\r\n2.所需指标项不存在；\r\n3.表单设计完成后未同步到数据库。"
                            );
                    }
                    this.DataEditStatus = EditStatus.Editing;
                    return;
                }
                this.BindData(sheet, d, d);
            }
            else
            {

                string ParentTable = lis1[0].Parent.Name;
                List<SheetView> Psheets = TableSheetViewRelations[ParentTable];
                if (Psheets.Count == 0)
                {
                    this.DataEditStatus = EditStatus.Editing;
                    return;
                }

                SheetView Psheet = Psheets[0];
                InputFlag Pflag = SheetInputFlag[Psheet];


                // The condition comes from the parent's current record ID. An empty condition
                // loads the table unfiltered.
                string where = NormUtility.GetParentWhere(TableName, Pflag.DataID);


                string Cols = NormUtility.GetCols(flag.Columns);
                string Where1 = "select " + Cols + " from " + flag.TableName;
                if (!string.IsNullOrEmpty(where))
                {
                    TreeNode node;
                    string desc;
                    // When a condition exists but the parent sheet has no current record, the
                    // refresh is refused with a warning.
                    bool right = CheckSelectParent(flag, out node, out desc);
                    if (right == false)
                    {
                        MessageBoxs.ShowWarningMessage("请选中上级的表单【" + node.Text + "】的特定数据，如果不选中上级数据，就无法添加下级数据。");
                        this.DataEditStatus = EditStatus.Editing;
                        return;
                    }
                    Where1 = "select " + Cols + " from " + flag.TableName + " where " + where;
                }

                Where1 = Where1 + " order by SYSTEM_DEFAULT_NORM_CODE";
                DataSet d = DACClient.GetDataSet(Where1);
                if (d == null)
                {
                    MessageBoxs.ShowWarningMessage(
                        "数据有错误，无法加载表单：【" + sheet.SheetName + "】的数据。出现这种错误的原因可能有：\r\n1.数据库配置不正确；\r\n2.所需指标项不存在；\r\n3.表单设计完成后未同步到数据库。"
                        );
                    this.DataEditStatus = EditStatus.Editing;
                    return;
                }
                this.BindData(sheet, d, d);
            }

            this.DataEditStatus = EditStatus.Editing;
        }


        /// <summary>
        /// 查看历史记录
        /// </summary>
        private void ViewHistory()
        {
            // Opens the history viewer for the current record. The sheet ID, table and record ID
            // must all be known.
            bool v1 = HaveOpenedData();
            if (!v1)
            {
                MessageBoxs.ShowWarningMessage("数据尚未打开，无法操作");
                this.DataEditStatus = EditStatus.Editing;
                return;
            }

            SetCurrentCell();
            if (CurrentCell == null)
            {
                this.DataEditStatus = EditStatus.Editing;
                return;
            }

            SheetView sheet = CurrentCell.ActiveSheet;
            InputFlag flag = SheetInputFlag[sheet];
            string DataID = flag.DataID;

            string TableName = flag.TableName;
            string SheetID = flag.SheetID;
            if (string.IsNullOrEmpty(DataID) || string.IsNullOrEmpty(TableName) || string.IsNullOrEmpty(SheetID))
            {
                MessageBoxs.ShowWarningMessage("数据尚未打开，无法操作");
                return;
            }

            ViewHistry v = new ViewHistry(SheetID, TableName, DataID);
            v.Show();
        }



        /// <summary>
        /// 保存当前数据为历史记录，创建一个当前对象的副本数据
        /// </summary>
        /// <returns></returns>
        private int SaveHistoryAndNew(bool ShowMess)
        {
            return 1;
        }

        /// <summary>
        /// 保存当前数据为历史记录，同时也删除当前数据
        /// </summary>
        /// <returns></returns>
        private int SaveHistoryAndDel(bool ShowMess)
        {
            // Stores the current record as history, then deletes it together with its descendant
            // rows. Returns 0 when nothing is open or the user declines, 1 on success, and -1 when
            // either step fails. DataEditStatus is back at Editing on every path.
            try
            {
                DataEditStatus = EditStatus.Init;
                bool v1 = HaveOpenedData();
                if (!v1)
                {
                    if (ShowMess)
                    {
                        MessageBoxs.ShowWarningMessage("数据尚未打开，无法操作");
                    }
                    this.DataEditStatus = EditStatus.Editing;
                    return 0;
                }

                if (ShowMess)
                {
                 DialogResult rt =
                    MessageBoxs.ShowYesNoAskMessage("确定要保存历史记录并删除数据吗？一旦删除不能恢复，并且如果存在子表数据，也将同步删除子表的数据。点击“是”将删除数据，点击“否”取消本次操作。");
                 if (rt == DialogResult.No)
                 {
                     this.DataEditStatus = EditStatus.Editing;
                     return 0;
                 }
                }

                // Only a history result of 1 allows the delete, so a failed history save leaves
                // the record in place.
                int res = SaveHistory(false, HISACTIONTYPE.HISANDDEL);
                
                if (res == 1)
                {
                    int res1 = DeleteData(false);
                    if (res1 != -1)
                    {
                        if (ShowMess)
                        {
                            MessageBoxs.ShowInfoMessage("操作成功!");
                        }
                        this.DataEditStatus = EditStatus.Editing;
                        return 1;

                    }
                    else
                    {
                        if (ShowMess)
                        {
                            MessageBoxs.ShowInfoMessage("保存历史记录成功，但删除不成功！");
                        }
                        this.DataEditStatus = EditStatus.Editing;
                        return -1;
                    }
                }
                else
                {
                    if (ShowMess)
                    {
                        MessageBoxs.ShowInfoMessage("操作失败！");
                    }
                    this.DataEditStatus = EditStatus.Editing;
                    return -1;
                }

            }
            catch
            {
                this.DataEditStatus = EditStatus.Editing;
                if (ShowMess)
                {
                    MessageBoxs.ShowWarningMessage("出错啦！");
                }
                this.DataEditStatus = EditStatus.Editing;
                return -1;
            }

        }

        /// <summary>
        /// True only when a control is current, its active sheet has a DataID, and that ID is a row
        /// in the loaded data. The no-control path also resets DataEditStatus to Editing.
        /// </summary>
        private bool HaveOpenedData()
        {
            SetCurrentCell();
            if (CurrentCell == null)
            {
                this.DataEditStatus = EditStatus.Editing;
                return false;
            }

            SheetView sheet = CurrentCell.ActiveSheet;
            InputFlag flag = SheetInputFlag[sheet];
            string DataID = flag.DataID;
            if (string.IsNullOrEmpty(DataID))
            {
                return false;
            }

            DataRow[] rows = flag.Data.Tables[0].Select("ID = '" + DataID + "'");
            if (rows.Length == 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 保存当前数据为历史记录
        /// </summary>
        /// <returns></returns>
        private int SaveHistory(bool ShowMess, HISACTIONTYPE Action)
        {
            // Saves the current record as history with the given action type. Returns 0 when
            // nothing is open, 1 when NormUtility reports 1, and -1 otherwise, resetting the
            // status on each path.
            try
            {
                DataEditStatus = EditStatus.Init;
                bool v1 = HaveOpenedData();
                if (!v1)
                {
                    if (ShowMess)
                    {
                        MessageBoxs.ShowWarningMessage("数据尚未打开，无法操作");
                    }
                    this.DataEditStatus = EditStatus.Editing;
                    return 0;
                }
                SetCurrentCell();
                if (CurrentCell == null)
                {
                    this.DataEditStatus = EditStatus.Editing;
                    return -1;
                }

                SheetView sheet = CurrentCell.ActiveSheet;
                InputFlag flag = SheetInputFlag[sheet];
                string DataID = flag.DataID;


                DataRow[] curRows = flag.Data.Tables[0].Select("ID = '" + DataID + "'");
                if (curRows.Length == 0)
                {
                    this.DataEditStatus = EditStatus.Editing;
                    return -1;
                }

                DataRow curRow = curRows[0];

                // 保存之前需要检查：
                // 1.是否设计时加载了单元格
                // 2.是否设计时加载了表名与数据的引用关系

                // 保存历史记录
                int res = NormUtility.SaveHistory(curRow, Action);

                if (res == 1)
                {
                    if (ShowMess)
                    {
                        MessageBoxs.ShowInfoMessage("保存历史记录成功！");
                    }
                    this.DataEditStatus = EditStatus.Editing;
                    return 1;
                }
                this.DataEditStatus = EditStatus.Editing;
                return -1;
            }
            catch
            {
                this.DataEditStatus = EditStatus.Editing;
                if (ShowMess)
                {
                    MessageBoxs.ShowWarningMessage("出错啦！");
                }
                return -1;
            }
        }

        /// <summary>
        /// 调用外界方法存为历史记录
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        private int SaveHistory(bool ShowMess, HISACTIONTYPE Action, string TableName, string ID)
        {
            // Reloads a row by table and ID from the database, fills its large-text and binary
            // columns on demand, and saves it as history. Returns 0 when the row is missing, 1 on
            // success, and -1 otherwise.
            try
            {
                TableName = TableName.ToUpper();
                string UseID = ID;
                string Tbl = TableName;



                DataSet d = DACClient.GetDataSet("select * from " + TableName + " where ID = '" + EscapeSqlText(ID) + "'");
                if (d.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }

                DataRow curRow = d.Tables[0].Rows[0];
                for (int i = 0; i < d.Tables[0].Columns.Count; i++)
                {
                    string ColName = d.Tables[0].Columns[i].ColumnName.ToUpper();
                    // The display type comes from the column dictionary, because this row is not
                    // tied to a sheet's tags.
                    string DISPTYPE = BizCommon.GetColDispType(TableName, ColName);
                    //自动生成的文件，图片类型需使用此段代码
                    if (DISPTYPE == "IMAGEUSER" || DISPTYPE == "BIGBINARY" || DISPTYPE == "PICTURE")
                    {
                        bool need = false;
                        if (curRow[ColName] == null || curRow[ColName] == DBNull.Value)
                        {
                            need = true;
                        }
                        if (curRow[ColName] is Byte[])
                        {
                            Byte[] bytes = curRow[ColName] as Byte[];
                            if (bytes.Length == 0)
                            {
                                need = true;
                            }
                        }

                        if (need)
                        {
                            Byte[] bytes1 = DataUtility.GetBinaryData(Tbl, "ID", UseID, ColName, 10240);
                            Object Val = bytes1;
                            if (Val == null) Val = DBNull.Value;
                            curRow[ColName] = Val;
                        }
                    }

                    if (DISPTYPE == "BIGTEXT")
                    {
                        bool need = false;
                        if (curRow[ColName] == null || curRow[ColName] == DBNull.Value)
                        {
                            need = true;
                        }
                        if (curRow[ColName] is string)
                        {
                            string text = curRow[ColName].ToString();
                            if (string.IsNullOrEmpty(text))
                            {
                                need = true;
                            }
                        }
                        if (need)
                        {
                            String text = DataUtility.GetTxtDatas(Tbl, "ID", UseID, ColName, 10240);
                            Object Val = text;
                            if (Val == null) Val = DBNull.Value;
                            curRow[ColName] = Val;
                        }
                    }
                }
                int res = NormUtility.SaveHistory(curRow, Action);
                if (res == 1)
                {
                    if (ShowMess)
                    {
                        MessageBoxs.ShowInfoMessage("保存历史记录成功！");
                    }
                    return 1;
                }
                return -1;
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


        /// <summary>
        /// 按照GUI界面上的导航树对关系不同样，可能删除的内容是不一样的
        /// 自动隶属可能比导航树多(新建的时候没有行)
        /// 历史记录中存储Mark时应该注意历史记录不一定隶属于当前所在的单元格
        /// 只能也使用该对象的记录来处理这个问题
        /// 正确的做法应该根据表关系删除数据
        /// </summary>
        /// <param name="level"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        public virtual int DeleteData(bool ShowMess)
        {
            // Deletes the current record and every row in descendant tables joined to it. Leaves
            // of a cloned subtree are processed and removed pass by pass, so grandchildren go
            // before children and the record itself goes last. Returns 1 on success, 0 when
            // nothing is open or the user declines, and -1 on failure.
            try
            {
                DataEditStatus = EditStatus.Init;
                SetCurrentCell();
                if (CurrentCell == null)
                {
                    this.DataEditStatus = EditStatus.Editing;
                    return -1;
                }

                bool v1 = HaveOpenedData();
                if (!v1)
                {
                    if (ShowMess)
                    {
                        MessageBoxs.ShowWarningMessage("数据尚未打开，无法操作");
                    }
                    this.DataEditStatus = EditStatus.Editing;
                    return 0;
                }

                SheetView sheet = CurrentCell.ActiveSheet;
                InputFlag flag = SheetInputFlag[sheet];
                string DataID = flag.DataID;
                if (string.IsNullOrEmpty(DataID))
                {
                    if (ShowMess)
                    {
                        MessageBoxs.ShowWarningMessage("请选中您要删除的数据");
                    }
                    this.DataEditStatus = EditStatus.Editing;
                    return -1;
                }

                DialogResult rt = DialogResult.Yes;
                if (ShowMess)
                {
                rt =
                    MessageBoxs.ShowYesNoAskMessage("确定要删除表单【" + sheet.SheetName + "】中您选中的数据吗？一旦删除不能恢复，并且如果存在子表数据，也将同步删除子表的数据。点击“是”将删除数据，点击“否”取消本次操作。");
                }
                if (rt == DialogResult.No)
                {
                    this.DataEditStatus = EditStatus.Editing;
                    return 0;
                }

                string ThisTable = flag.TableName;




                // 删除级联：把所有关联数据（包括孙子表数据）全部删除



                System.Windows.Forms.TreeView DeleteTree = new System.Windows.Forms.TreeView();

                // The tree used is AutoItems.AllRelationTree, not the view's TableRelationTree.
                DeleteTree = AutoItems.AllRelationTree;

                TreeNode delNode = NormUtility.GetNode(DeleteTree, ThisTable);
                if (delNode == null)
                {
                    this.DataEditStatus = EditStatus.Editing;
                    return -1;
                }



                // Leaves are removed from a clone, so the shared tree is left intact.
                TreeNode delNode1 = (TreeNode)delNode.Clone();
                TreeView tree1 = new TreeView();
                tree1.Nodes.Add(delNode1);


                string where1 = "(" + ThisTable + ".ID = '" + EscapeSqlText(DataID) + "')";


                // Example: for A with child B and grandchild C, the first pass deletes the C rows
                // joined through B to the chosen A row and removes C. The second pass deletes the
                // B rows. The loop then ends and A's row is deleted.
                while (delNode1.GetNodeCount(true) > 0)
                {
                    List<TreeNode> lis = NormUtility.GetEndNodes(delNode1);
                    for (int j = 0; j < lis.Count; j++)
                    {
                        TreeNode n = lis[j];


                        string where = NormUtility.GetAllParentWhere(n);
                        string from = NormUtility.GetAllParentFrom(n);

                        // A leaf without join information is dropped without deleting anything.
                        if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(where))
                        {
                            n.Remove();
                            continue;
                        }


                        string select = "select " + n.Name + ".ID from " + from + " where " + where1 + " AND " + where;
                        DataSet d = DACClient.GetDataSet(select);
                        // Each found row is marked deleted, and the whole set for that table is
                        // sent with one Update.
                        d.Tables[0].TableName = n.Name;
                        for (int i = 0; i < d.Tables[0].Rows.Count; i++)
                        {
                            d.Tables[0].Rows[i].Delete();
                        }

                        int new1 = DACClient.Update(d);

                        n.Remove();
                    }

                }



                // The record itself is deleted last with a plain DELETE. On success the sheet is
                // reloaded and the navigator rebound.
                string Sel = "delete from " + ThisTable + " where " + where1;
                int res = DACClient.ExcuteCommand(Sel);
                if (res != -1)
                {
                    this.RefreshData(false);

                    if (ShowMess)
                    {
                        MessageBoxs.ShowInfoMessage("删除成功！");
                    }


                    this.LoadSheetDataTool(null, flag, sheet);
                }

                this.DataEditStatus = EditStatus.Editing;
                return res != -1 ? 1 : -1;
            }
            catch
            {
                this.DataEditStatus = EditStatus.Editing;
                if (ShowMess)
                {
                    MessageBoxs.ShowWarningMessage("出错啦！");
                }
                return -1;
            }
        }

        /// <summary>
        /// The same cascade for a given table and ID, without confirmation, status changes or a
        /// sheet refresh. An empty ID returns 0.
        /// </summary>
        public virtual int DeleteData(bool ShowMess, string TableName, string ID)
        {
            try
            {
                string UseID = ID;

                if (string.IsNullOrEmpty(UseID))
                {
                    return 0;
                }


                string ThisTable = TableName;




                // 删除级联：把所有关联数据（包括孙子表数据）全部删除



                System.Windows.Forms.TreeView DeleteTree = new System.Windows.Forms.TreeView();

                DeleteTree = AutoItems.AllRelationTree;

                TreeNode delNode = NormUtility.GetNode(DeleteTree, ThisTable);
                if (delNode == null)
                {
                    return -1;
                }



                TreeNode delNode1 = (TreeNode)delNode.Clone();
                TreeView tree1 = new TreeView();
                tree1.Nodes.Add(delNode1);


                string where1 = "(" + ThisTable + ".ID = '" + EscapeSqlText(UseID) + "')";


                while (delNode1.GetNodeCount(true) > 0)
                {
                    List<TreeNode> lis = NormUtility.GetEndNodes(delNode1);
                    for (int j = 0; j < lis.Count; j++)
                    {
                        TreeNode n = lis[j];


                        string where = NormUtility.GetAllParentWhere(n);
                        string from = NormUtility.GetAllParentFrom(n);

                        if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(where))
                        {
                            n.Remove();
                            continue;
                        }


                        string select = "select " + n.Name + ".ID from " + from + " where " + where1 + " AND " + where;
                        DataSet d = DACClient.GetDataSet(select);
                        d.Tables[0].TableName = n.Name;
                        for (int i = 0; i < d.Tables[0].Rows.Count; i++)
                        {
                            d.Tables[0].Rows[i].Delete();
                        }

                        int new1 = DACClient.Update(d);

                        n.Remove();
                    }

                }



                string Sel = "delete from " + ThisTable + " where " + where1;
                int res = DACClient.ExcuteCommand(Sel);
                if (res != -1)
                {

                    if (ShowMess)
                    {
                        MessageBoxs.ShowInfoMessage("删除成功！");
                    }
                }
                return res != -1 ? 1 : -1;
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

        /// <summary>
        /// 取得和父表对应的字段(可以鞥完善)
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        private string FindParentTbl(SheetView sheet)
        {
            // Returns the parent table name from _AllTableRelationTree, or an empty string for an
            // unknown or top-level table.
            List<TreeNode> lis1 = NormUtility.GetNodes(this._AllTableRelationTree, NormUtility.GetTableName(sheet));
            if (lis1.Count == 0)
            {
                return "";
            }


            if (lis1[0].Parent == null)
            {
                return "";
            }



            string ParentTbl = lis1[0].Parent.Name;

            return ParentTbl;

        }

        //需要调动到哪里去
        protected virtual void GoTo()
        {
            // 保存历史记录(按照关系取得要保存的默认指标)
            SetCurrentCell();
            // Moves the current record under a different parent. The user picks a parent row, the
            // record is saved as history, SCPT and the referenced columns are taken from the new
            // parent, and the row is saved and shown again.
            SheetView sheet = CurrentCell.ActiveSheet;

            if (!SheetInputFlag.ContainsKey(sheet))
            {
                MessageBoxs.ShowWarningMessage("数据尚未打开，无法调动！");
                return;
            }
            InputFlag flag = SheetInputFlag[sheet];

            if (flag.Data == null || string.IsNullOrEmpty(flag.DataID))
            {
                MessageBoxs.ShowWarningMessage("数据尚未打开，无法调动！");
                return;
            }


            // The parent is looked up in _AllTableRelationTree, so a top-level table has nothing
            // to move under.
            string Tbl = FindParentTbl(CurrentCell.ActiveSheet);
            if (string.IsNullOrEmpty(Tbl))
            {
                MessageBoxs.ShowWarningMessage("没有上级，无需调动！");
                return;
            }

            MainOrREFTblDataSelect f = new MainOrREFTblDataSelect();
            f.ISLoadSheetControl = false;
            f.OpenSheets(Tbl);

            // Subscribers to BeforeShowDialog and AfterShowDialog may set Handled to stop the move
            // before or after the dialog.
            ShowDialogArgs s = new ShowDialogArgs();
            s.Dialog = f;
            OnBeforeShowDialog(this, s);
            if (s.Handled) return;

            f.ShowDialog();


            s = new ShowDialogArgs();
            s.Dialog = f;
            OnAfterShowDialog(this, s);
            if (s.Handled) return;


            if (f.DialogResult != DialogResult.OK) return;
            if (!(f.ReturnValue is DataRow)) return;

            // History is saved before the current row is checked, and a failed save stops the move
            // without changing the record.
            int res = SaveHistory(false, HISACTIONTYPE.GOTO);

            DataRow ParentRow = f.ReturnValue as DataRow;


            // 对于通用打开局部对象来讲，NEWDATA之前就可以判断是否有上级，如果没有是在新建上级，
            // 当前的过程还只是单独处理的过程-----


            DataRow[] CurrentRows = flag.Data.Tables[0].Select("ID = '" + flag.DataID + "'");
            if (CurrentRows.Length == 0)
            {
                MessageBoxs.ShowWarningMessage("数据尚未打开，无法调动！");
                return;
            }

            if (res == -1)
            {
                MessageBoxs.ShowWarningMessage("保存历史记录失败，无法继续调动。");

                return;
            }

            CurrentRows[0]["SCPT"] = ParentRow["ID"];
            // Referenced columns are refilled from the new parent row, with DBNull where the
            // parent lacks a source column.
            this.SetAllREFData(flag.TableName, ParentRow, CurrentRows[0]);


            DataSet d1 = flag.Data.GetChanges();
            if (d1 == null)
            {
                return;
            }

            res = DACClient.UpdateRows100(d1);
            if (res != -1)
            {
                flag.Data.AcceptChanges();
                // Rebinding at the stored grid row redraws the moved record.
                this.BindDataRow(ref flag, CurrentRows[0], flag.GridRowIndex);

                MessageBoxs.ShowInfoMessage("调动成功");

            }
            else
            {
                MessageBoxs.ShowWarningMessage("调动失败");
            }


        }

        /// <summary>
        /// For each column of TableName that has a reference expression in the cached column
        /// dictionary, loads the expression text from SYS_COLREFS. For REF_SHEET references, it
        /// copies each linked FROMCOL of ParentRow into TOCOL of MyRow; missing source columns give
        /// DBNull and missing target columns are skipped.
        /// </summary>
        protected virtual void SetAllREFData(string TableName, DataRow ParentRow, DataRow MyRow)
        {
            // 通过儿子表(也可能是父亲本身)没有设置默认值的参照单元格列设置参照，
            // 通过去参照了单元格的父表单对应的单元格的数据
            DataRow[] rows1 = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3].Select("TABLENAME = '" + TableName + "' AND REFEDCOLEXP IS NOT NULL AND REFEDCOLEXP <> ''");
            for (int i = 0; i < rows1.Length; i++)
            {
                string D1 = TableName;
                string COLNAME = rows1[i]["COLNAME"].ToString();
                string tableName = TableName;
                string GUID = rows1[i]["ID"].ToString();

                # region  单个执行

                // A column whose expression text is missing is skipped.
                bool HVIP = DataUtility.HaveTxtFile("SYS_COLREFS", "EXPRESSION", GUID);
                if (!HVIP) continue;

                string exp = DataUtility.GetTxtDatas("SYS_COLREFS", "ID", GUID, "EXPRESSION", 1024 * 10);

                //
                // 目前注入参照目前只支持表参照
                //
                string DOCTYPE = XmlCoder.GetFistNodeInnerText(exp, "DOCUMENTTYPE");
                if (DOCTYPE != "REF_SHEET")
                {
                    continue;
                }

                // 处理引用
                string mark = XmlCoder.GetFistNodeInnerText(exp, "CONTENT");

                DataSet markSet = NormUtility.DeSerializeLinkMark(mark);

                for (int j = 0; j < markSet.Tables[0].Rows.Count; j++)
                {
                    string FROMCOL = markSet.Tables[0].Rows[j]["FROMCOL"].ToString();
                    string TOCOL = markSet.Tables[0].Rows[j]["TOCOL"].ToString();
                    string ISCORECOL = markSet.Tables[0].Rows[j]["ISCORECOL"].ToString();




                    object value = DBNull.Value;
                    if (ParentRow.Table.Columns.Contains(FROMCOL))
                    {
                        value = ParentRow[FROMCOL];
                    }


                    if (MyRow.Table.Columns.Contains(TOCOL))
                    {
                        MyRow[TOCOL] = value;
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Handlers are stored in the base Events list under BeforeShowDialogObj, which keeps them
        /// separate from AfterShowDialog's subscribers.
        /// </summary>
        public event ShowDialogHandler BeforeShowDialog
        {
            add
            {
                base.Events.AddHandler(BeforeShowDialogObj, value);
            }
            remove
            {
                base.Events.RemoveHandler(BeforeShowDialogObj, value);
            }
        }

        /// <summary>
        /// Raises the event only when there are subscribers; they may set e.Handled.
        /// </summary>
        protected virtual void OnBeforeShowDialog(object sender, ShowDialogArgs e)
        {
            ShowDialogHandler handler = base.Events[BeforeShowDialogObj] as ShowDialogHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public event ShowDialogHandler AfterShowDialog
        {
            add
            {
                base.Events.AddHandler(AfterShowDialogObj, value);
            }
            remove
            {
                base.Events.RemoveHandler(AfterShowDialogObj, value);
            }
        }

        protected virtual void OnAfterShowDialog(object sender, ShowDialogArgs e)
        {
            ShowDialogHandler handler = base.Events[AfterShowDialogObj] as ShowDialogHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// 按消息打开视图及数据
        /// </summary>
        /// <param name="Message"></param>
        private void OpenBiz(CyrotoMessage Message)
        {
            // Without parameters, Message.ID is tried first as an input-view ID, then as a
            // SYS_SOLCONTENT row whose NAME holds the view ID; a view found either way is opened
            // and the view list hidden. With a PXML parameter, the BIZVIEWID view is loaded and
            // its top-level data is filtered to ID = BIZDATAID.
            if (Message.Parameters == null || Message.Parameters.Count == 0)
            {
                string ID = Message.ID;
                string select = "select ID from SYS_NORM_INPUTRUN where id = '" + EscapeSqlText(ID) + "'";
                object obj = DACClient.ExcuteScalar(select);
                if (obj != null)
                {
                    this.Open(ID);
                    DockManager.HideContent(InputTreeContent);
                }
                else
                {
                    select = "select NAME from SYS_SOLCONTENT where id = '" + EscapeSqlText(ID) + "'";
                    obj = DACClient.ExcuteScalar(select);
                    if (obj != null)
                    {
                        string Name = obj.ToString();
                        if (!string.IsNullOrEmpty(Name))
                        {
                            select = "select ID from SYS_NORM_INPUTRUN where id = '" + EscapeSqlText(Name) + "'";
                            obj = DACClient.ExcuteScalar(select);
                            if (obj != null)
                            {
                                this.Open(Name);
                                DockManager.HideContent(InputTreeContent);
                            }
                        }
                    }
                }
            }
            else
            {
                if (!Message.Parameters.ContainsKey("PXML")) return;

                DockManager.HideContent(InputTreeContent);

                string PXML = Message.Parameters["PXML"].ToString();
                string viewID = XmlCoder.GetFistNodeInnerText(PXML, "BIZVIEWID");
                string dataID = XmlCoder.GetFistNodeInnerText(PXML, "BIZDATAID");

                this.LoadInputView(viewID);
                // The filter is applied to every top-level table, so only rows with that ID are
                // loaded.
                this.DefaultOpenTopData(" ID = '" + EscapeSqlText(dataID) + "'");
            }
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Null becomes an empty string, and each single quote is doubled, so it's becomes
            // it''s inside a quoted SQL literal.
            if (value == null) return "";
            return value.Replace("'", "''");
        }
        #endregion

    }
}
