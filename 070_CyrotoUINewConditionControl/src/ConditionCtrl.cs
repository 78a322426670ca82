/*
 * Lets the user build a condition or formula as text in the editor of the docked condition
 * control, then keeps a readable description of that text. ConditionCtrl_Load subscribes to
 * double-clicks on the column and navigation trees and to the editor's edit and insert events,
 * then fills both trees. Tree double-clicks and toolbar clicks insert text at the caret. When the
 * inserted text is a comparison operator that follows a "table . column" sequence, AddRefValue
 * looks the column up in the cached table dictionary and offers values from a dictionary form or a
 * linked-sheet query, or inserts empty quotes for text-like columns. Every document edit runs
 * RefreshDesc, which rebuilds the description by swapping table and column codes for their
 * dictionary descriptions. The shared state is conditionDockCtrl1, its editor, and
 * Cache.TableDictionary, whose table 0 holds tables, table 1 holds columns and table 3 holds
 * column value sources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Client;

using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

using FarPoint.Win.Spread;

using Cyroto.Norm.UniversalNorm;

using Cyroto.Client.BizUIS;
using Cyroto.Client.InputItems;

using Cyroto.Common.Encoder;
using Cyroto.Common.BizCommon;
using Cyroto.Common.ContextCache;
namespace Cyroto.UI.NewConditionControl
{
    public partial class ConditionCtrl : UserControl
    {
        public ConditionCtrl()
        {
            // Builds the toolbar and the dock control and hooks only ItemClicked and Load; the
            // tree and editor events are subscribed later in ConditionCtrl_Load, so they do
            // nothing before the control has loaded.
            InitializeComponent();
        }

        /// <summary>
        /// Table names whose columns are listed in the column tree; null makes LoadColumnTree a
        /// no-op, and null or empty entries are skipped by LoadColumns.
        /// </summary>
        private string[] _SpecialTables;

        public string[] SpecialTables
        {
            get { return _SpecialTables; }
            set { _SpecialTables = value; }
        }

        /// <summary>
        /// Tree name handed to BizUIS.LoadTrees for the navigation tree; null or empty skips
        /// loading it.
        /// </summary>
        private string _NavTreeName;

        public string NavTreeName
        {
            get { return _NavTreeName; }
            set { _NavTreeName = value; }
        }

        Dictionary<string, string> aAutoDic;
        /// <summary>
        /// Sheet that AddCell copies and shows for picking a cell; while it is null, the AddCell
        /// button does nothing.
        /// </summary>
        private SheetView _ShowSheet;

        public SheetView ShowSheet
        {
            get { return _ShowSheet; }
            set { _ShowSheet = value; }
        }

        /// <summary>
        /// Reloads both trees from the current SpecialTables and NavTreeName, so callers can
        /// refresh after changing those properties; Load runs the same two steps.
        /// </summary>
        public virtual void InitUI()
        {
            this.LoadColumnTree();
            this.LoadNavTree();

        }

        private void LoadColumnTree()
        {
            // Guards LoadColumns, which reads tbls.Length and so needs a non-null array.
            if (this.SpecialTables == null)
            {
                return;
            }
            this.LoadColumns(SpecialTables);
        }

        
        /// <summary>
        /// Builds the column tree in three layers: a root with one node per table and that table's
        /// columns, then a separate group of fixed dynamic values. Each node's Tag is a Selection
        /// whose TypeFlag tells ColumnTree_NodeMouseDoubleClick what to insert, so changing a flag
        /// here changes what a double-click produces.
        /// </summary>
        public virtual void LoadColumns(string[] tbls)
        {
            // imageList1

            System.Windows.Forms.ImageList imageList1 = new System.Windows.Forms.ImageList();
            // The order of Add sets the image indices used below: 0 for group nodes, 1 for tables
            // and 2 for columns and value items.
            imageList1.Images.Add(Cyroto.Client.Resources.IcoResource.Forlder);
            imageList1.Images.Add(Cyroto.Client.Resources.IcoResource.Table);
            imageList1.Images.Add(Cyroto.Client.Resources.IcoResource.Col);

            conditionDockCtrl1.ColumnTree.ImageList = imageList1;

            // Clearing first keeps repeated loads (Load and then InitUI, or two InitUI calls) from
            // duplicating nodes.
            this.conditionDockCtrl1.ColumnTree.Nodes.Clear();
            TreeNode rootNode = new TreeNode("指标",0,0);

            // The root carries the @TOPNODE flag and no Value; the double-click handler reacts
            // only to @COLUMN and @DICITEM, so double-clicking the root inserts nothing.
            Cyroto.Client.Selection rootselection = new Cyroto.Client.Selection();
            rootselection.TypeFlag = "@TOPNODE";
            rootNode.Tag = rootselection;
            this.conditionDockCtrl1.ColumnTree.Nodes.Add(rootNode);
            for (int i = 0; i < tbls.Length; i++)
            {
                //运算公式的来源表
                string tableName = tbls[i];
                if (string.IsNullOrEmpty(tableName))
                {
                    continue;
                }

                // Looks the table up by TABLENAME in dictionary table 0 only for its display text;
                // when no row matches, the raw table name is shown instead.
                System.Data.DataRow[] xTable = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0].
                    Select("TABLENAME = '" + tableName + "'");
                string text = tableName;
                if (xTable.Length > 0)
                {
                    text = xTable[0]["DESCRIPTION"].ToString();
                }

                TreeNode tableNode = new TreeNode(text,1,1);
                Cyroto.Client.Selection tableselection = new Cyroto.Client.Selection();
                tableselection.TypeFlag = "@TABLE";
                // Value keeps the table code because a column double-click inserts the parent's
                // Value, not its displayed text, in front of the column code.
                tableselection.Value = tableName;
                tableselection.Text = text;
                tableselection.Description = tableselection.Text;
                tableNode.Tag = tableselection;
                rootNode.Nodes.Add(tableNode);

                // Columns come from dictionary table 1 and are sorted by DESCRIPTION, so child
                // nodes appear in description order rather than column-code order.
                System.Data.DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + tableName + "'" + "", "DESCRIPTION");
                for (int j = 0; j < rows.Length; j++)
                {
                    string column = rows[j]["COLNAME"].ToString();
                    string desc = rows[j]["DESCRIPTION"].ToString();
                    TreeNode colNode = new TreeNode(desc,2,2);
                    Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                    colselection.TypeFlag = "@COLUMN";
                    // The column code is stored in Value; together with the table code it forms
                    // the "table.column" text that AddRefValue later expects to find before an
                    // operator.
                    colselection.Value = column;
                    colselection.Text = desc;
                    colselection.Description = colselection.Text;
                    colNode.Tag = colselection;

                    tableNode.Nodes.Add(colNode);
                }
                
            }
            // Second top-level group of fixed values; each child is a @DICITEM whose Value token
            // is inserted verbatim. These items set no Text or Description, unlike the table and
            // column selections above.
            TreeNode dicNode = new TreeNode("动态值", 0, 0);
            Cyroto.Client.Selection dicselection = new Cyroto.Client.Selection();
            dicselection.TypeFlag = "@DIC";
            dicNode.Tag = dicselection;
            this.conditionDockCtrl1.ColumnTree.Nodes.Add(dicNode);
            {
                TreeNode colNode = new TreeNode("今天",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                // Every block below has the same shape and differs only in the displayed label and
                // the @VALUE_ token; adding an item means copying one block with a new label and
                // token.
                colselection.Value = "@VALUE_TODAY";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("本周一",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_MONDAY";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("本周日",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_SUNDAY";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("本月初",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_FIRSTOFMONTH";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("本月末",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_LASTOFMONTH";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("本季初",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_FIRSTOFQUARTER";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("本季末",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_LASTOFQUARTER";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("本年初",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_FIRSTOFYEAR";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("本年末",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_LASTOFYEAR";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("当前用户",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_USERS";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("当前角色",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_ROLE";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("当前岗位",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_POST";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
            {
                TreeNode colNode = new TreeNode("当前部门",2,2);
                Cyroto.Client.Selection colselection = new Cyroto.Client.Selection();
                colselection.TypeFlag = "@DICITEM";
                colselection.Value = "@VALUE_DEP";
                colNode.Tag = colselection;
                dicNode.Nodes.Add(colNode);
            }
        }

        private void LoadNavTree()
        {
            // An empty name leaves the navigation tree as it is rather than clearing it.
            if (string.IsNullOrEmpty(NavTreeName))
            {
                return;
            }
            this.LoadNavTree(NavTreeName);

        }
        public virtual void LoadNavTree(string TreeName)
        {
            // Filling the navigation tree is left to BizUIS.LoadTrees;
            // MethdTree_NodeMouseDoubleClick only relies on nodes carrying a Selection in their
            // Tag.
            BizUIS btrees = new BizUIS();
            btrees.LoadTrees(conditionDockCtrl1.NavTree, TreeName);
        }

        public virtual void InitData()
        {
            
        }
        private void ConditionCtrl_Load(object sender, EventArgs e)
        {
            try
            {
                // Handlers are attached before the trees are filled. Tree double-clicks insert
                // text, DocumentEdited rebuilds the description, and StringInserted drives the
                // value prompts after operators.
                this.conditionDockCtrl1.ColumnTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(ColumnTree_NodeMouseDoubleClick);
                this.conditionDockCtrl1.NavTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(MethdTree_NodeMouseDoubleClick);
                conditionDockCtrl1.Document.DocumentEdited += new DocumentEditedHandler(Document_DocumentEdited);
                this.conditionDockCtrl1.TextArea.StringInserted += new StringInsertedHandler(TextArea_StringInserted);
                LoadColumnTree();
                this.LoadNavTree();
            }
            catch { }
        }

        private void ColumnTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Selection tagSelection = e.Node.Tag as Selection;
            // Nodes built by LoadColumns always carry a Selection, so the cast result is used
            // without a null check; @TOPNODE, @TABLE and @DIC nodes fall through both branches and
            // insert nothing.
            if (tagSelection.TypeFlag == "@COLUMN")
            {
                Selection parenttag = (e.Node.Parent.Tag as Selection);
                // Combines the parent table node's Value with the column's Value, e.g. table "T1"
                // and column "C1" insert "T1.C1", the form AddRefValue reads back as three words.
                string tableSelection = parenttag.Value + "." + tagSelection.Value;
                conditionDockCtrl1.TextArea.InsertString(tableSelection);
            }
            // Value items insert their token as is, e.g. "@VALUE_TODAY".
            if (tagSelection.TypeFlag == "@DICITEM")
            {
                string dicselection = tagSelection.Value;
                conditionDockCtrl1.TextArea.InsertString(dicselection);
            }
        }

        private void MethdTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Navigation nodes without a Selection tag, such as group nodes, are ignored.
            if (!(e.Node.Tag is Cyroto.Client.Selection))
            {
                return;
            }

            Selection showTable = e.Node.Tag as Selection;
            string tableFlag = showTable.TypeFlag;
            // Inserts the node's TypeFlag between the bracket markers after an @TREE_ prefix, e.g.
            // flag "X" gives "【@TREE_X】"; the node's Value is not used.
            conditionDockCtrl1.TextArea.InsertString("【@TREE_" + tableFlag + "】");
        }
        protected virtual void TextArea_StringInserted(string InsertedString, int Length, int OffSet, int Line, Point LinePosition, Point AbsPosition, int LineOffset)
        {
            string insert = InsertedString;

            List<string> compareSymbols = this.GetCompareSymbols();
            // Uppercasing and trimming lets " like " or "Like" match the LIKE entry; only an
            // insertion that is exactly one operator matches, so typing "=5" in one insertion does
            // not trigger a prompt.
            string insertString = InsertedString.ToUpper().Trim();
            // The untrimmed original string goes on to AddRefValue, whose own checks compare it
            // trimmed and uppercased.
            if (compareSymbols.Contains(insertString))
            {
                this.AddRefValue(InsertedString, Line, LineOffset, AbsPosition);
            }
        }

        /// <summary>
        /// 获取表示大小关系的符票
        /// </summary>
        /// <returns></returns>
        private List<string> GetCompareSymbols()
        {
            // The list is rebuilt on every call and is all uppercase to match the caller's
            // uppercased text; AND, OR, arithmetic signs and brackets are absent, so they never
            // open a value prompt.
            List<string> symbols = new List<string>();
                    symbols.Add(">");
                    symbols.Add("<");
                    symbols.Add("=");
                    symbols.Add("<>");
                    symbols.Add(">=");
                    symbols.Add("<=");
                    symbols.Add("LIKE");
             return symbols;
        }




        private void AddRefValue(string InsertedString, int Line, int LineOffset, Point AbsPosition)
        {
            try
            {
                // Collects the words that come before the operator: LineOffset minus the
                // operator's length is passed as the stop offset, so GetWords halts at the
                // operator's own first word. With "T1.C1 =" and "=" just inserted, the words are
                // T1, "." and C1.
                Dictionary<int, string> Words = GetWords(Line, LineOffset - InsertedString.Length);

                int Count = Words.Count;
                // Fewer than three preceding words cannot form "table . column", so nothing is
                // offered.
                if (Words.Count >= 3)
                {
                    // Only the last three words count, so earlier text such as "A.B = 1 AND T1.C1"
                    // still resolves to table T1 and column C1.
                    string TableName = Words[Count - 3];
                    string FlagWord = Words[Count - 2];
                    string ColName = Words[Count - 1];

                    // Requires the editor to yield "." as a word of its own between table and
                    // column; a space-separated or different separator yields no prompt.
                    if (FlagWord == ".")
                    {
                        // The pair must exist in dictionary table 1; unknown tables or columns get
                        // no prompt and no quotes.
                        System.Data.DataRow[] RowCols = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + TableName + "' AND COLNAME = '" + ColName + "'");
                        if (RowCols.Length > 0)
                        {
                            // Table 3 holds the value sources for each table and column pair.
                            System.Data.DataTable Table3 = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3];

                            // Dictionary sources have an EXPRESSION and no REFEDCOLEXP; reference
                            // sources, in the next filter, have REFEDCOLEXP and no EXPRESSION. The
                            // two filters exclude each other for any single row, and the
                            // dictionary branch is tried first.
                            string ExpresionString = "(tablename ='" + TableName + "' AND colname ='" + ColName + "') AND ( REFEDCOLEXP IS NULL OR REFEDCOLEXP = '' ) AND ( EXPRESSION <> '' AND EXPRESSION IS NOT NULL )";
                            DataRow[] DictionaryCols = Table3.Select(ExpresionString);

                            string SqlExpresionString = "(tablename ='" + TableName + "' AND colname ='" + ColName + "') AND ( REFEDCOLEXP IS NOT NULL AND REFEDCOLEXP <> '' ) AND ( EXPRESSION = '' OR EXPRESSION IS NULL )";
                            DataRow[] SqlizationCols = Table3.Select(SqlExpresionString);

                            // Dictionary path: the first matching row's EXPRESSION goes to
                            // GridViewDicForm, and the chosen code comes back through HDDInPutWay
                            // into GdView_HDDInPutWay while the modal form is open.
                            if (DictionaryCols.Length > 0)
                            {
                                string DictionaryString = DictionaryCols[0]["EXPRESSION"].ToString();
                                GridViewDicForm FormDic = new GridViewDicForm(DictionaryString);

                                // Subscribing before ShowDialog is required, since the selection
                                // is delivered by this event and not through a return value.
                                FormDic.HDDInPutWay += new InPutWayHandler(this.GdView_HDDInPutWay); 

                                //转移活动域 
                                Cyroto.Client.BizCommon.SetWinFormPosition(FormDic, AbsPosition, false);
                                // The operator travels in the form's Tag so GdView_HDDInPutWay can
                                // tell whether to wrap the value for LIKE.
                                FormDic.Tag = InsertedString;
                                FormDic.ShowDialog();
                                FormDic.Dispose();
                            }
                            else if (SqlizationCols.Length > 0)
                            {
                                string RefedColExpression = SqlizationCols[0]["EXPRESSION"].ToString().Trim();
                                if (RefedColExpression.IndexOf("<?xml version=\"1.0\" encoding=\"utf-8\" ?>") == -1 && !string.IsNullOrEmpty(RefedColExpression))
                                {
                                    RefedColExpression = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><EXPRESSION FLAG = \"1.0\"><DOCUMENTTYPE>REF_DICTIONARY</DOCUMENTTYPE>" +
                                        "<CODE>"+RefedColExpression+"</CODE><MARKER></MARKER><DESCRIPTION>经济类型</DESCRIPTION><VIEWSTYLE></VIEWSTYLE><CONTENT></CONTENT><TBLCLASS></TBLCLASS>" +
                                        "<ORDER></ORDER><GROUP></GROUP><TYPEFLAG></TYPEFLAG><FLAG></FLAG></EXPRESSION>";
                                }

                                string RowID = SqlizationCols[0]["ID"].ToString().Trim();
                                // When the row's EXPRESSION holds nothing, the expression is read
                                // from the SYS_COLREFS text store keyed by the row's ID, and only
                                // if HaveTxtFile reports one exists.
                                if (string.IsNullOrEmpty(RefedColExpression))
                                {
                                    bool HaveTxtFile = Cyroto.Client.BizUIS.Classes.DataUtility.HaveTxtFile("SYS_COLREFS", "EXPRESSION",
                                        RowID);
                                    if (HaveTxtFile)
                                    {
                                        RefedColExpression = Cyroto.Client.BizUIS.Classes.DataUtility.GetTxtDatas("SYS_COLREFS", "ID", RowID, "EXPRESSION", 10240);
                                    }
                                }

                                // Only a DOCUMENTTYPE of REF_SHEET is acted on; any other type, or
                                // an expression without that node, ends the prompt without
                                // inserting anything.
                                string DocumentType = XmlCoder.GetFistNodeInnerText(RefedColExpression, "DOCUMENTTYPE").ToUpper().Trim();
                                if (DocumentType == "REF_SHEET")
                                {
                                    string strContent = XmlCoder.GetFistNodeInnerText(RefedColExpression, "CONTENT");

                                    // The CONTENT node deserializes to a DataSet whose table 0
                                    // holds column mappings (FROMCOL, TOCOL, ISCORECOL) and table
                                    // 1 holds the source table's name and description in its first
                                    // row.
                                    DataSet ds = NormUtility.DeSerializeLinkMark(strContent);
                                    if (ds == null)
                                    {
                                        return;
                                    }
                                    if (ds.Tables[1].Rows.Count == 0)
                                    {
                                        if (ds == null)
                                        {
                                            return;
                                        }
                                    }
                                    string FromTableName = ds.Tables[1].Rows[0]["FROMTABLENAME"].ToString();

                                    // Every mapped source column is passed to the query form, not
                                    // only the core one inserted later.
                                    List<string> fromCols = new List<string>();
                                    for (int row = 0; row < ds.Tables[0].Rows.Count; row++)
                                    {
                                        string FROMCOL = ds.Tables[0].Rows[row]["FROMCOL"].ToString();
                                        fromCols.Add(FROMCOL);
                                    }

                                    string FromTableDesc = ds.Tables[1].Rows[0]["FROMTABLEDESC"].ToString();

                                    // The form is built from the source table's description and
                                    // then opens the sheets of FromTableName after its columns are
                                    // set.
                                    MainOrREFTblDataSelect frmQuery = new MainOrREFTblDataSelect(FromTableDesc);
                                    
                                    frmQuery.ISLoadSheetControl = false;//不装载单据，加快打开窗体的速度

                                    frmQuery.FromCols = fromCols;
                                    frmQuery.OpenSheets(FromTableName);

                                    //转移活动域 
                                    frmQuery.WindowState = FormWindowState.Normal;
                                    // A Manual start position makes the form keep the location
                                    // given to it, so the placement done by SetWinFormPosition
                                    // from AbsPosition is not overridden when it shows; the fixed
                                    // 260 by 400 size is set before that placement.
                                    frmQuery.StartPosition = FormStartPosition.Manual;
                                    frmQuery.Width = 260;
                                    frmQuery.Height = 400;

                                    Cyroto.Client.BizCommon.SetWinFormPosition(frmQuery, AbsPosition, false);
                                    frmQuery.ShowDialog();
                                    DialogResult queryResult = frmQuery.DialogResult;
                                    object queryReturn = frmQuery.ReturnValue;
                                    frmQuery.Dispose();
                                    // Cancelling, a ReturnValue that is not a DataRow array, or an
                                    // empty selection all end without inserting anything.
                                    if (queryResult != DialogResult.OK)
                                    {
                                        return;
                                    }

                                    if (!(queryReturn is DataRow[]))
                                    {
                                        return;
                                    }

                                    DataRow[] rows = queryReturn as DataRow[];
                                    if (rows.Length == 0)
                                    {
                                        return;
                                    }

                                    // Scans the mappings for the core column and takes its FROMCOL
                                    // value from the first selected row only; other selected rows
                                    // are ignored.
                                    for (int row = 0; row < ds.Tables[0].Rows.Count; row++)
                                    {
                                        string FROMCOL = ds.Tables[0].Rows[row]["FROMCOL"].ToString();
                                        string TOCOL = ds.Tables[0].Rows[row]["TOCOL"].ToString();
                                        string ISCORECOL = ds.Tables[0].Rows[row]["ISCORECOL"].ToString();
                                        // The flag is compared as trimmed lowercase text, so
                                        // "True" and " TRUE " both mark the core column.
                                        if (ISCORECOL.ToLower().Trim() == "true")
                                        {
                                            string cellvalue = rows[0][FROMCOL].ToString();

                                            string AppendString = " '" + cellvalue + "'";
                                            // The value is quoted with a leading space, and
                                            // wrapped in % for LIKE: cell value ABC after "="
                                            // inserts " 'ABC'", after LIKE " '%ABC%'".
                                            if (InsertedString.Trim().ToUpper() == "LIKE")
                                            {
                                                AppendString = " '%" + cellvalue + "%'";
                                            }
                                            conditionDockCtrl1.TextArea.InsertString(AppendString);
                                            // Stops at the first core mapping, so a second one
                                            // marked true is never used.
                                            break;
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // No value source exists for the column; its display type decides
                                // whether empty quotes are inserted, and numeric or other types
                                // get nothing.
                                string DataType = Cyroto.Client.BizCommon.GetColDispType(TableName,ColName);
                                if (DataType == "BIGTEXT" ||
                                    DataType == "HYPERLINK" ||
                                    DataType == "PASSUSER" ||
                                    DataType == "POST" ||
                                    DataType == "DEP" ||
                                    DataType == "DATETIME" ||
                                    DataType == "ROLE" ||
                                    DataType == "USER" ||
                                    DataType == "STRING" ||
                                    DataType == "DATE")
                                {
                                    // Empty quotes go in right after the operator with no leading
                                    // space, e.g. "T1.C1 =" becomes "T1.C1 =''".
                                    conditionDockCtrl1.TextArea.InsertString("''");
                                    // Stepping the caret back one column leaves it between the two
                                    // quotes, ready for typing the value.
                                    conditionDockCtrl1.Caret.Column -= 1;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { 
                
            }
        }


        private void GdView_HDDInPutWay(object sender, Cyroto.Client.InputItems.InputEventArgs e)
        {
            // Default quoting with a leading space, e.g. code 01 gives " '01'".
            string AppendString = " '" + e.SelectedCode + "'";

            // The LIKE form is used only when the sender is a Form whose Tag is a string equal to
            // LIKE after trimming and uppercasing; any other sender gets plain quoting.
            if (sender is Form)
            {
                Form gdForm = sender as Form;
                if (gdForm.Tag is string)
                {
                    string InputString = gdForm.Tag as string;
                    // For LIKE the code is wrapped in %, e.g. 01 gives " '%01%'".
                    if (InputString.Trim().ToUpper() == "LIKE")
                    {
                        AppendString = " '%" + e.SelectedCode + "%'";
                    }
                }
            }
            conditionDockCtrl1.TextArea.InsertString(AppendString);
        }
        /// <summary>
        /// 获取所有单词，重载函数，不获取退格键
        /// </summary>
        /// <param name="MaxLine"></param>
        /// <param name="LineOffset"></param>
        /// <returns></returns>
        public virtual Dictionary<int, string> GetWords(int MaxLine, int LineOffset)
        {
            // Keys run 0, 1, 2 … with no gaps because wordIndex only grows when a word is added,
            // so callers read the last words as Count-1, Count-2 and Count-3.
            Dictionary<int, string> Words = new Dictionary<int, string>();
            int wordIndex = 0;
            // Walks the editor's line segments in order; spaces and tabs are skipped, so "T1 . C1"
            // and "T1.C1" give the same words.
            ArrayList list = conditionDockCtrl1.Document.LineSegmentCollection;
            for (int i = 0; i < list.Count; i++)
            {
                // A negative MaxLine reads every line; otherwise lines after MaxLine are never
                // visited.
                if (MaxLine >= 0) //如果不进行行数判断那么注意MaxLine的值 -1
                    if (i > MaxLine) break;

                LineSegment ls = (LineSegment)list[i];

                for (int j = 0; j < ls.Words.Count; j++)
                {
                    if (ls.Words[j] is TextWord.SpaceTextWord)
                    {
                        TextWord.SpaceTextWord SpaceTextWord = ls.Words[j] as TextWord.SpaceTextWord;
                        // The offset cut-off applies only on line MaxLine and only when both
                        // limits are zero or more; a negative LineOffset keeps that whole line.
                        if (MaxLine >= 0 && LineOffset >= 0)
                        {
                            // Break leaves only the current line's loop, which is the last line
                            // anyway because the outer loop stops after MaxLine.
                            if (i >= MaxLine && SpaceTextWord.Offset >= LineOffset)
                            {
                                break;
                            }
                        }
                    }
                    else if (ls.Words[j] is TextWord.TabTextWord)
                    {
                        TextWord.TabTextWord TabTextWord = ls.Words[j] as TextWord.TabTextWord;
                        if (MaxLine >= 0 && LineOffset >= 0)
                        {
                            if (i >= MaxLine && TabTextWord.Offset >= LineOffset)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {   //如果不进行行数判断那么注意offset的值 -1
                        if (ls.Words[j] is TextWord)
                        {
                            TextWord word = (TextWord)ls.Words[j];
                            if (MaxLine >= 0 && LineOffset >= 0)
                            {
                                if (i >= MaxLine && word.Offset >= LineOffset)
                                {
                                    break;
                                }
                            }
                            // Each word is trimmed before being stored, so the dictionary values
                            // carry no surrounding whitespace.
                            string wordstring = word.Word.Trim();
                            Words.Add(wordIndex, wordstring);
                            wordIndex++;
                        }
                    }
                }
            }
            return Words;
        }
        /// <summary>
        /// 获取所有单词，重载函数，获取空白状态下的空格和退格符；
        /// </summary>
        /// <param name="MaxLine"></param>
        /// <param name="LineOffset"></param>
        /// <returns></returns>
        public virtual Dictionary<int, string> GetWordsWithBlank(int MaxLine, int LineOffset)
        {
            // Same walk and cut-off rules as GetWords, but whitespace words are kept so that
            // joining the values in key order approximates the original spacing.
            Dictionary<int, string> Words = new Dictionary<int, string>();
            int wordIndex = 0;
            ArrayList list = conditionDockCtrl1.Document.LineSegmentCollection;
            for (int i = 0; i < list.Count; i++)
            {
                if (MaxLine >= 0) //如果不进行行数判断那么注意MaxLine的值 -1
                    if (i > MaxLine) break;

                LineSegment ls = (LineSegment)list[i];

                for (int j = 0; j < ls.Words.Count; j++)
                {
                    if (ls.Words[j] is TextWord.SpaceTextWord)
                    {
                        TextWord.SpaceTextWord SpaceTextWord = ls.Words[j] as TextWord.SpaceTextWord;
                        if (MaxLine >= 0 && LineOffset >= 0)
                        {
                            if (i >= MaxLine && SpaceTextWord.Offset >= LineOffset)
                            {
                                break;
                            }
                        }
                        // A space word is recorded as one space.
                        Words.Add(wordIndex, " ");
                        wordIndex++;
                    }
                    else if (ls.Words[j] is TextWord.TabTextWord)
                    {
                        TextWord.TabTextWord TabTextWord = ls.Words[j] as TextWord.TabTextWord;
                        if (MaxLine >= 0 && LineOffset >= 0)
                        {
                            if (i >= MaxLine && TabTextWord.Offset >= LineOffset)
                            {
                                break;
                            }
                        }
                        // A tab word is recorded as four spaces; line breaks are not recorded at
                        // all, so the last word of one line is joined directly to the first word
                        // of the next.
                        Words.Add(wordIndex, "    ");
                        wordIndex++;
                    }
                    else
                    {   //如果不进行行数判断那么注意offset的值 -1
                        if (ls.Words[j] is TextWord)
                        {
                            TextWord word = (TextWord)ls.Words[j];
                            if (MaxLine >= 0 && LineOffset >= 0)
                            {
                                if (i >= MaxLine && word.Offset >= LineOffset)
                                {
                                    break;
                                }
                            }
                            string wordstring = word.Word.Trim();
                            Words.Add(wordIndex, wordstring);
                            wordIndex++;
                        }
                    }
                }
            }
            return Words;
        }
        protected virtual void Document_DocumentEdited()
        {
            // The description is rebuilt from the whole document on every edit, so its cost grows
            // with the length of the text.
            RefreshDesc();
        }
        private void HereToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Separators and any item without a Tag are ignored.
            if (e.ClickedItem.Tag == null)
            {
                return;
            }
            // Items act on their Tag, not their Text, so an operator button shown with a
            // full-width plus inserts the Tag "+", and AND and OR insert the English keywords.
            string tag = e.ClickedItem.Tag.ToString();
            if (tag == "Redo")
            {
                conditionDockCtrl1.CodeEditor.Redo();
            }
            else if (tag == "Undo")
            {
                conditionDockCtrl1.CodeEditor.Undo();
            }
            else if (tag == "AddCell")
            {
                AddCell();
            }
            else
            {
                // Every Tag other than the three commands is inserted literally at the caret;
                // operator Tags can then reach TextArea_StringInserted and its value prompt.
                conditionDockCtrl1.TextArea.InsertString(tag);
            }
        }
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null)
            {
                return;
            }
            string tag = e.ClickedItem.Tag.ToString();
            Excute(tag);

        }

        /// <summary>
        /// Handles only the command tags Undo, Redo, Check and AddCell; an operator tag passed here
        /// does nothing, unlike HereToolStrip_ItemClicked, which inserts it.
        /// </summary>
        public virtual void Excute(string tag)
        {
            if (tag == "Undo")
            {
                conditionDockCtrl1.CodeEditor.Undo();
            }
            else if (tag == "Redo")
            {
                conditionDockCtrl1.CodeEditor.Redo();
            }
            else if (tag == "Check")
            {
                this.Check();
            }
            else if (tag == "AddCell")
            {
                AddCell();
            }
            return;
        }
        /// <summary>
        /// Starts at -1 and, like CellY, is passed unchanged to the cell dialog by AddCell.
        /// </summary>
        private int _CellX = -1;

        public int CellX
        {
            get { return _CellX; }
            set { _CellX = value; }
        }
        private int _CellY = -1;

        public int CellY
        {
            get { return _CellY; }
            set { _CellY = value; }
        }

        private void AddCell()
        {
            // Without a sheet no dialog is shown and nothing is inserted.
            if (ShowSheet == null)
            {
                return;
            }

            // The dialog gets a copy, so whatever it does to its sheet never reaches ShowSheet.
            SheetView newSheet = this.CopySheet(this.ShowSheet);

            // CellX and CellY are set before ShowSheet, and all three before ShowDialog, so the
            // dialog has them when it opens.
            global::NewConditionControl.ShowSheetDIalog dlgSheet = new global::NewConditionControl.ShowSheetDIalog();
            dlgSheet.CellX = CellX;
            dlgSheet.CellY = CellY;
            dlgSheet.ShowSheet = newSheet;
            dlgSheet.ShowDialog();
            if (dlgSheet.DialogResult != DialogResult.OK)
            {
                return;
            }
            string currenttarget = dlgSheet.SelectedCell ;
            // The selected cell text is wrapped in the same bracket markers as navigation items,
            // with an @CELL_ prefix, e.g. "【@CELL_" followed by SelectedCell and "】".
            this.conditionDockCtrl1.TextArea.InsertString("【@CELL_" + currenttarget + "】");
            
        }

        public SheetView CopySheet(SheetView sheet)
        {
            SheetView sheet1 = null;
            if (sheet != null)
            {
                // Copies the sheet by writing it to XML with FarPoint's Serializer and loading a
                // new SheetView from that XML, using the same element name for both steps; a null
                // sheet returns null.
                sheet1 = FarPoint.Win.Serializer.LoadObjectXml(typeof(SheetView), FarPoint.Win.Serializer.GetObjectXml(sheet, "CopySheet"), "CopySheet") as SheetView;
            }

            return sheet1;
        }

        private bool Check()
        {
           return true;
        }

        /// <summary>
        /// 刷新代码描述标签
        /// 描述信息以第一级变量的名称为主
        /// </summary>
        protected virtual void RefreshDesc() {
            // Tables 0 and 1 of the dictionary give display names for tables and columns.
            string desc = "";
            DataTable tblTabTable = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0];
            DataTable tblTabCols = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1];
            // Uses the blank-preserving words of the whole document (-1, -1) so the description
            // keeps the spacing between words.
            Dictionary<int, string> dicTokens = this.GetWordsWithBlank(-1, -1);
            for (int i = 0; i < dicTokens.Count; i++)
            {
                int idx = i + 1;
                string token = dicTokens[i];
                string str = token;
                // Only tokens starting with BIZ_NRM_ are treated as table codes, and only when the
                // next token is "."; a table code at the end of the text or followed by a space
                // stays as the code.
                if (token.StartsWith("BIZ_NRM_"))
                {
                    if (dicTokens.Count > idx)
                    {
                        string tokenNext = dicTokens[idx];
                        // e.g. "BIZ_NRM_A.COL_NRM_B" gives the tokens BIZ_NRM_A, "." and
                        // COL_NRM_B, and BIZ_NRM_A becomes its table-0 description when a row
                        // matches.
                        if (tokenNext == ".")
                        {
                            DataRow[] rows = tblTabTable.Select("TABLENAME = '" + token + "'");
                            if (rows.Length > 0)
                            {
                                str = rows[0]["DESCRIPTION"].ToString();
                            }
                        }
                    }
                }
                if (token.StartsWith("COL_NRM_"))
                {
                    // i >= 2 guarantees both earlier tokens exist; because blanks are tokens here,
                    // "BIZ_NRM_A . COL_NRM_B" with spaces around the dot does not match, since the
                    // token before COL_NRM_B is a space.
                    if (dicTokens.Count >= 3 && i >= 2)
                    {
                        string tokenPrev = dicTokens[i - 1];
                        string tokenPrev2 = dicTokens[i - 2];
                        // The column is looked up by the table code two tokens back plus its own
                        // code, so the same column code under different tables can get different
                        // descriptions.
                        if (tokenPrev == ".")
                        {
                            DataRow[] rows = tblTabCols.Select("TABLENAME = '" + tokenPrev2 + "'" + " AND COLNAME = '" + token + "'");
                            if (rows.Length > 0)
                            {
                                str = rows[0]["DESCRIPTION"].ToString();
                            }
                        }
                    }
                }
                // Unmatched tokens, operators, literals and blanks are appended as they are, e.g.
                // "BIZ_NRM_A.COL_NRM_B = '1'" becomes table description, ".", column description,
                // " = '1'".
                desc += str;
            }

            // Overwrites the dock control's description on every edit, so a description set
            // directly through CodeDesciption lasts only until the next edit.
            this.CodeDesciption = desc;
        }
        /// <summary>
        /// 代码文本
        /// </summary>
        public string CodeText
        {
            get
            {
                // Reads and writes the whole editor document as one string; setting it replaces
                // all existing text.
                return conditionDockCtrl1.Document.TextContent;
            }
            set
            {
                conditionDockCtrl1.Document.TextContent = value;
            }
        }
        /// <summary>
        /// 代码描述
        /// </summary>
        public string CodeDesciption
        {
            get
            {
                // Passes through to the dock control, which holds the value that RefreshDesc
                // writes.
                return conditionDockCtrl1.CodeDesciption;
            }
            set
            {
                conditionDockCtrl1.CodeDesciption = value;
            }
        }
        /// <summary>
        /// 代码描述文本框
        /// </summary>
        public TextBox CodeDesciptionBox
        {
            get
            {
                return conditionDockCtrl1.CodeDesciptionBox;
            }
        }
        /// <summary>
        /// 标记字符串
        /// </summary>
        public string MarkerText
        {
            get
            {
                return "";
            }
            set
            {
            }
        }


    }
}
