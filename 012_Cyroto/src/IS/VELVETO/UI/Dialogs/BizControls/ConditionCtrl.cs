/*
 * Lets a user compose a filter or formula in a text editor hosted by conditionDockCtrl1, and keeps
 * a readable description of that text up to date. InitUI fills a column tree and a method tree.
 * The Load handler then wires tree double-clicks and editor events, so it must run before anything
 * can be picked. Double-clicking a column inserts a table/column token pair, and double-clicking a
 * method opens MthdDialog and inserts what it returns. Inserting a comparison operator after a
 * Table.Column reference opens a reference or dictionary browser and inserts the chosen value as a
 * quoted literal. Every document edit rebuilds CodeDesciption by swapping tokens for descriptions
 * from cached dictionary tables.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.NewBizUIS;
using Cyroto.Client.BizUIS;

using Cyroto.Common.ContextCache;
using Cyroto.Client;
using System.Drawing;
using Cyroto.Common.Split;
using Cyroto.Common.Encoder;


using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor;
using Cyroto.Client.BizUI;

using IS.VELVETO.Common;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.DicBrowser;
using Cyroto.Services;
using Cyroto.Interfaces;
using Cyroto.LangueHelper;
using FarPoint.Win.Spread;
using IS.VELVETO.UI.Dialogs.BizControls;

namespace IS.VELVETO.UI.Dialogs.BizControls
{
    public partial class ConditionCtrl : UserControl, IColumnFliter
    {
         /// <summary>
         /// Not read by this control's own logic; it is only handed to MthdDialog when a method is
         /// picked, and stays null unless a caller sets CellSheet.
         /// </summary>
         private FarPoint.Win.Spread.SheetView _CellSheet = null;


        public ConditionCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to COLUMNS. When it is CELL, InitUI hides the column tree so only methods can
        /// be picked, and the value is also passed on to MthdDialog.
        /// </summary>
        private Cyroto.LangueHelper.FormularEditor.FormularDialogType _DialogType = Cyroto.LangueHelper.FormularEditor.FormularDialogType.COLUMNS;

        public Cyroto.LangueHelper.FormularEditor.FormularDialogType DialogType
        {
            get { return _DialogType; }
            set { _DialogType = value; }
        }

        public SheetView CellSheet
        {
            get { return _CellSheet; }
            set { _CellSheet = value; }
        }
        /// <summary>
        /// Read by b_TreeNodesAddedRemoved while the method tree loads, so it must be set before
        /// InitUI runs. Changing it afterwards does not refilter nodes that are already loaded.
        /// </summary>
        private bool _SQLMethd = false;

        /// <summary>
        /// 当角色为公式定义的时候，如果是SQL方法的控制不同
        /// </summary>
        public bool SQLMethd
        {
            get { return _SQLMethd; }
            set { _SQLMethd = value; }
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        public virtual void InitUI()
        {
            // The filter properties are copied into the ColumnsTree before LoadTrees, so later
            // changes to them do not affect the tree already built. Any exception is swallowed,
            // which can leave one or both trees partly filled.
            try
            {

                //导入列
                ColumnsTree columnTree = new ColumnsTree();
                columnTree.ColumnDispTypeCanView = this.ColumnDispTypeCanView;
                columnTree.ColumnTypeCanView = this.ColumnTypeCanView;
                columnTree.MainTableName = this.MainTableName;
                columnTree.OnlyOpenedTable = this.OnlyOpenedTable;
                columnTree.SpecialTableNames = this.SpecialTableNames;
                columnTree.TableCanView = this.TableCanView;

                columnTree.LoadTrees(this.conditionDockCtrl1.ColumnTree);

                //导入方法
                Cyroto.Client.BizUIS.BizUIS bizUIS = new Cyroto.Client.BizUIS.BizUIS();
                // The handler is attached before LoadTrees so that the Loaded notification reaches
                // b_TreeNodesAddedRemoved and method nodes can be pruned as they arrive.
                bizUIS.TreeNodesAddedRemoved += new Cyroto.Client.BizUIS.BizUIS.TreeNodesAddedRemovedHandler(b_TreeNodesAddedRemoved);
                bizUIS.LoadTrees(this.conditionDockCtrl1.MethdTree, "CELLMETHOD");

                // In CELL mode the method tree fills the space the hidden column tree gives up.
                if (DialogType == Cyroto.LangueHelper.FormularEditor.FormularDialogType.CELL)
                {
                    this.conditionDockCtrl1.ColumnTree.Visible = false;
                    this.conditionDockCtrl1.MethdTree.Dock = DockStyle.Fill;
                }
            }
            catch
            { }

        }

        void b_TreeNodesAddedRemoved(NodeLoadedEventArgs NodesArgs)
        {
            if (NodesArgs.NodesAddedRemovedType == BizUIS.TreeNodesAddedRemovedType.Loaded)
            {

                foreach (TreeNode eachNode in NodesArgs.Nodes.Values)
                {
                    Cyroto.Client.Selection eachSelection = eachNode.Tag as Cyroto.Client.Selection;
                    if (eachSelection == null)
                    {
                        continue;
                    }
                    if (eachSelection.TypeFlag == "@METHOD")//方法类型
                    {
                        DataTable table_method = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[7];
                        // The ID is placed inside a quoted DataTable.Select filter, so only an
                        // exact id match is found.
                        string flt_method = "id ='" + eachSelection.ID + "'";
                        DataRow[] drs_method = table_method.Select(flt_method);
                        if (drs_method.Length > 0)
                        {
                            string issqlmthd = drs_method[0]["ISSQLMTHD"].ToString();
                            if (SQLMethd == true)
                            {
                                if (issqlmthd == "0")
                                {
                                    eachNode.Remove();
                                }
                            }
                            else
                            {
                                if (issqlmthd == "1")
                                {
                                    eachNode.Remove();
                                }

                            }

                        }

                    }
                }

            }
        }


        public virtual void InitData()
        {

        }

        /// <summary>
        /// Exposes the whole editor text; assigning it replaces the document content.
        /// </summary>
        public string CodeText
        {
            get
            {
                return this.conditionDockCtrl1.Document.TextContent;
            }
            set
            {
                this.conditionDockCtrl1.Document.TextContent = value;
            }
        }
        /// <summary>
        /// Pass-through to the dock control's description box; this control holds no copy of its
        /// own.
        /// </summary>
        public TextBox CodeDesciptionBox
        {
            get { return conditionDockCtrl1.CodeDesciptionBox; }
        }

        public string CodeDesciption
        {
            get { return conditionDockCtrl1.CodeDesciption; }
            set { conditionDockCtrl1.CodeDesciption = value; }
        }
        /// <summary>
        /// 标记区的文本，适用于公式函数鱼的条件定义等等，用来定义公式所在的单元格
        /// </summary>
        public string MarkerText
        {
            // The getter always returns an empty string and the setter ignores the value it is
            // given.
            get { return ""; }
            set { }
        }



        /// <summary>
        /// Subscribes the tree double-clicks and the editor events here rather than in the
        /// constructor, so none of them react until the control has loaded. Any failure while
        /// wiring them is swallowed.
        /// </summary>
        private void ConditionCtrl_Load(object sender, EventArgs e)
        {
            try
            {

                conditionDockCtrl1.ColumnTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(ColumnTree_NodeMouseDoubleClick);
                conditionDockCtrl1.MethdTree.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(MethdTree_NodeMouseDoubleClick);
                conditionDockCtrl1.Document.DocumentEdited += new DocumentEditedHandler(Document_DocumentEdited);
                conditionDockCtrl1.TextArea.StringInserted += new StringInsertedHandler(TextArea_StringInserted);

            }
            catch
            { }

        }
        //列的子节点被双击
        private void ColumnTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only nodes flagged "@COLUMNS" act, and the table part is taken from the parent
            // node's Selection.Value. Example: a parent Value of ORDERS and a node Value of QTY
            // insert "@TBL_CODE_ORDERS.@COL_NAME_QTY" at the caret, which RefreshDesc later shows
            // as descriptions.
            Selection es = e.Node.Tag as Selection;
            if (es.TypeFlag != "@COLUMNS") return;
            Selection esParent = e.Node.Parent.Tag as Selection;
            string colEx = "@TBL_CODE_" + esParent.Value + ".@COL_NAME_" + es.Value;
            this.conditionDockCtrl1.TextArea.InsertString(colEx);

        }

        /// <summary>
        /// 方法的子节点被双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MethdTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            // Works from the tree's SelectedNode rather than e.Node, and returns when nothing is
            // selected or the node is not a method.
            TreeNode tn = conditionDockCtrl1.MethdTree.SelectedNode;
            if (tn == null)
            {
                return;
            }
            Selection et = tn.Tag as Selection;
            if (et.TypeFlag != "@METHOD")
            {
                return;
            }

            //得到数据的参数表
            string mthdname = "";
            string mthDesc = "";
            string mthParas = "";
            string mthHelp = "";
            // Single quotes in the ID are doubled before it is embedded in the SQL literal, and
            // the query runs through the GetDataTable service. If no row comes back, the four
            // strings stay empty and the dialog still opens with blank values.
            string sql = "select * from SYS_CELLMETHOD where id='" + Convert.ToString(et.ID).Replace("'", "''") + "'";
            DataTable dtRetTable = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sql) as DataTable;

            if (dtRetTable != null)
            {
                if (dtRetTable.Rows.Count > 0)
                {
                    mthdname = dtRetTable.Rows[0]["MTHDNAME"].ToString();
                    mthDesc = dtRetTable.Rows[0]["DESCRIPTION"].ToString();
                    mthParas = dtRetTable.Rows[0]["PARAMETRERS"].ToString();
                    mthHelp = dtRetTable.Rows[0]["HELPINFO"].ToString();
                }
            }

            // The dialog receives the method name, description and parameter text; the help text
            // goes into its tip label, and the dialog type and sheet are forwarded. Text is
            // inserted only when the dialog returns OK with a non-null ReturnValue.
            using (MthdDialog dlg = new MthdDialog(mthdname, mthDesc, mthParas))
            {
                dlg.label_MthdTip.Text = mthHelp;
                dlg.DialogType = this.DialogType;
                dlg.CellSheet = this.CellSheet;
                dlg.ShowDialog();
                if (dlg.DialogResult != DialogResult.OK)
                {
                    return;
                }
                if (dlg.ReturnValue != null)
                {
                    string rv = dlg.ReturnValue.ToString();
                    this.conditionDockCtrl1.TextArea.InsertString(rv);
                }
            }


        }

        //当有字符插入的时候的操作
        protected virtual void TextArea_StringInserted(string InsertedString, int Length, int OffSet, int Line, Point LinePosition, Point AbsPosition, int LineOffset)
        {
            int sysMethdCount = TSQLHelper.GetSysMethdCount(CodeText);
            bool haveSysMethd = TSQLHelper.HaveSysMethd(InsertedString);
            try
            {
                // CompareSymbol is declared but never read; SplitSymbol adds a space so that the
                // column text can be cut at the first blank as well as at an operator.
                string[] CompareSymbol = { ">", "<", "=", "<>", ">=", "<=", "LIKE" };
                string[] SplitSymbol = { ">", "<", "=", "<>", ">=", "<=", "LIKE", " " };
                string[] LikeCompareSymbol = { "LIKE" };
                string curStr = InsertedString;
                curStr = curStr.Trim().ToUpper();
                // Reacts only when the inserted text, once trimmed and upper-cased, is exactly one
                // comparison operator, such as the toolbar's "=" or a typed " like ". A quoted
                // value inserted further down is not an operator, so it does not open another
                // browser.
                if (curStr == "=" || curStr == ">" || curStr == "<" || curStr == "<>" || curStr == ">=" || curStr == "<="
                    || curStr == "LIKE")
                {
                    // When no previous column text is found (offset -1 or empty text), nothing
                    // happens.
                    ParseHelper phelper = TSQLHelper.GetLastTblName(CodeText);//提取倒数第一个列字串 

                    string colDesc = "";
                    string colExpression = "";
                    if (phelper.OffSet != -1 && phelper.OriginalValue != "")
                    {
                        string TextToMatch = phelper.OriginalValue;
                        // If the found text already contains LIKE, no value browser is offered.
                        int likeOffset = TSQLHelper.GetFirstOffset(TextToMatch, LikeCompareSymbol);
                        if (likeOffset != -1)
                        {                        
                            return;
                        }
                        TextToMatch = TextToMatch.Trim();
                        TextToMatch = TextToMatch.Replace("\r\n", "");
                        // Cuts the text at the offset GetFirstOffset reports, so only the leading
                        // column reference is kept. For example, "ORDERS.STATUS = " leaves
                        // "ORDERS.STATUS" when the space is found first.
                        int splitOffset = TSQLHelper.GetFirstOffset(TextToMatch, SplitSymbol);
                        if (splitOffset != -1)
                        {
                            TextToMatch = TextToMatch.Substring(0, splitOffset);
                        }

                        // Without a dot there is no Table.Column form to look up, so the method
                        // stops.
                        int dotOffset = TextToMatch.IndexOf(".");                    
                        if (dotOffset == -1)//列串中没有TableName.ColumnName结构,那么还取的列Value可能不可靠
                        {
                            return;
                        }
                        // After system methods are stripped, the text is split at the dot. If it
                        // yields fewer than two parts, the indexing throws and the inner catch
                        // ends the handling silently.
                        string TextToParse = TSQLHelper.GetFullColWithoutSysMthd(TextToMatch, ""); //去除系统方法
                        try
                        {
                            string[] tableAndCol = Spliter.SplitString(TextToParse, ".");
                            string tableName = tableAndCol[0].Trim();
                            string colName = tableAndCol[1].Trim();
                            // Reads the column's row from cached table 3. The DOCUMENTTYPE element
                            // inside its EXPRESSION XML picks the browser: REF_COL opens the
                            // reference browser, REF_DICTIONARY opens the dictionary browser, and
                            // any other value inserts nothing.
                            DataTable dtDeta = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3];
                            string flt = "tablename ='" + tableName + "' AND colname ='" + colName + "'";
                            DataRow[] drs = dtDeta.Select(flt);
                            if (drs.Length > 0)
                            {
                                // colExpression comes from BizCommon and is used two ways: it is
                                // passed straight to the reference browser, and it is parsed as
                                // XML in the dictionary branch.
                                string ColumnID = BizCommon.GetColRefExpression(tableName, colName);
                                colExpression = ColumnID;
                                string expr1 = drs[0]["EXPRESSION"].ToString().Trim();
                                string refTypeStr = (Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(expr1, "DOCUMENTTYPE")).ToUpper().Trim();
                                if (refTypeStr == "REF_COL")
                                {
                                    using (frmRefBrowser frmBrowser = new Cyroto.Client.BizUI.frmRefBrowser(colExpression))
                                    {
                                        // Places the browser at the caret's absolute position so it
                                        // opens next to the text being edited.
                                        BizCommon.SetWinFormPosition(frmBrowser, AbsPosition, false);
                                        frmBrowser.ShowDialog();
                                        if (frmBrowser.DialogResult == DialogResult.OK)
                                        {
                                            // The chosen value is wrapped in single quotes so that it
                                            // is inserted as a string literal after the operator.
                                            string valueStr = "'" + frmBrowser.refCol + "'";
                                            this.conditionDockCtrl1.TextArea.InsertString(valueStr);
                                        }
                                    }
                                }
                                else if (refTypeStr == "REF_DICTIONARY")
                                {

                                    if (colExpression != null && (colExpression.Length) > 0)
                                    {
                                        System.Xml.XmlDocument xXML = new System.Xml.XmlDocument();
                                        // colExpression must be XML holding an EXPRESSION/CODE
                                        // node. Unparseable XML throws here, and the inner catch
                                        // swallows it without inserting anything.
                                        xXML.LoadXml(colExpression);
                                        string strpath = "EXPRESSION/CODE";
                                        System.Xml.XmlNode xNode;
                                        xNode = xXML.SelectSingleNode(strpath);
                                        if (xNode != null && xNode.InnerText != null && xNode.InnerText.Length > 0)
                                        {
                                            using (frmDicBrowser dicBrower = new frmDicBrowser(xNode.InnerText))
                                            {
                                                BizCommon.SetWinFormPosition(dicBrower, AbsPosition, false);
                                                dicBrower.ShowDialog();
                                                if (dicBrower.DialogResult == DialogResult.OK)
                                                {
                                                    // The dictionary browser returns XML in rXML, and
                                                    // the inner text of its first CODE node becomes the
                                                    // quoted literal that is inserted.
                                                    string dicValueText = Cyroto.Common.Encoder.XmlCoder.GetFistNodeInnerText(dicBrower.rXML, "CODE");
                                                    dicValueText = "'" + dicValueText + "'";
                                                    this.conditionDockCtrl1.TextArea.InsertString(dicValueText);
                                                }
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
                }
            }
            catch
            {
            }
        }



        //刷新代码的含义
        protected virtual void RefreshDesc()
        {
            // Clears the description when the editor is empty; the loop below still runs and
            // assigns the description again from whatever lines exist.
            if (String.IsNullOrEmpty(conditionDockCtrl1.Document.TextContent)) CodeDesciption = "";

            string tmpText = "";

            // Walks the highlighter's words line by line and joins the lines with CRLF. The exact
            // type check skips words whose type is a subclass of TextWord.
            ArrayList lsCollesSegment = conditionDockCtrl1.Document.LineSegmentCollection;

            for (int i = 0; i < lsCollesSegment.Count; i++)
            {
                if (i > 0) tmpText += "\r\n";
                LineSegment ls = (LineSegment)(lsCollesSegment[i]);
                // curShowStr is reset for each line but carries across words within it. A
                // TBL_CODE_ word sets it, and the following COL_NAME_ word uses it as the table in
                // its lookup.
                string curShowStr = "";
                for (int j = 0; j < ls.Words.Count; j++)
                {
                    if (ls.Words[j].GetType() == typeof(TextWord)) //判断本行中是不是要特殊标注
                    {
                        TextWord tw = (TextWord)ls.Words[j];
                        string curWord = tw.Word.Trim();

                        // A lone "@" word is dropped, so a token such as "@TBL_CODE_X" contributes
                        // only the text taken from its TBL_CODE_ word.
                        if (curWord == "@")
                        {
                            continue;
                        }

                        if (curWord.IndexOf("TBL_CODE_") == 0)
                        {
                            // Substring(9) removes the nine-character prefix; for example
                            // "TBL_CODE_ORDERS" becomes "ORDERS". The table's DESCRIPTION from
                            // cached table 0 replaces it when a row matches, and the raw name is
                            // shown otherwise.
                            string tblName = curWord.Substring(9, curWord.Length - 9);
                            curShowStr = tblName;
                            string wShowStr = curShowStr;

                            DataTable table = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0];
                            string flt = "tablename ='" + curShowStr.Replace("'", "''") + "'";
                            DataRow[] drs = table.Select(flt);
                            if (drs.Length > 0)
                            {
                                wShowStr = drs[0]["DESCRIPTION"].ToString();
                            }

                            tmpText += wShowStr;
                        }
                        else if (curWord.IndexOf("COL_NAME_") == 0)
                        {
                            // The column lookup in cached table 1 pairs the name with the table
                            // set by the previous table word on this line. If no row matches, the
                            // raw column name is shown.
                            string colName = curWord.Substring(9, curWord.Length - 9);
                            string wShowStr = colName;
                            DataTable table = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1];
                            string flt = "tablename ='" + curShowStr.Replace("'", "''") + "' AND colname ='" + colName.Replace("'", "''") + "'";
                            DataRow[] drs = table.Select(flt);
                            if (drs.Length > 0)
                            {
                                wShowStr = drs[0]["DESCRIPTION"].ToString();
                            }
                            tmpText += wShowStr;

                        }
                        else if (curWord.IndexOf("MTD_BIZM_") == 0)
                        {
                            // Method tokens are matched by mthdname in cached table 7, and the raw
                            // name is shown when no row matches.
                            string mthName = curWord.Substring(9, curWord.Length - 9);
                            string wShowStr = mthName;
                            DataTable table = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[7];
                            string flt = "mthdname ='" + mthName.Replace("'", "''") + "'";
                            DataRow[] drs = table.Select(flt);
                            if (drs.Length > 0)
                            {
                                wShowStr = drs[0]["DESCRIPTION"].ToString();
                            }

                            tmpText += wShowStr;
                        }
                        else
                        {
                            // A word containing dots that splits into exactly two parts is shown
                            // as table description, a dot, then column description. If the column
                            // row is missing, both descriptions stay empty and only "." is
                            // appended. Words that split into any other number of parts are
                            // appended unchanged.
                            if (tw.Word.IndexOf('.') != -1) //换色
                            {
                                string tableDesc = "";
                                string colDesc = "";
                                string[] tbls = tw.Word.Split('.');

                                if (tbls.Length == 2)
                                {
                                    DataTable table = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1];
                                    string flt = "colname ='" + tbls[1].Replace("'", "''") + "' and tablename ='" + tbls[0].Replace("'", "''") + "'";
                                    DataRow[] drs = table.Select(flt);
                                    if (drs.Length > 0)
                                    {
                                        colDesc = drs[0]["description"].ToString();

                                        table = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[0];
                                        flt = " tablename ='" + tbls[0].Replace("'", "''") + "'";
                                        drs = table.Select(flt);
                                        if (drs.Length > 0)
                                        {
                                            tableDesc = drs[0]["description"].ToString();
                                        }
                                    }
                                    tmpText += tableDesc + "." + colDesc;
                                    continue;
                                }
                            }
                            tmpText += tw.Word;
                        }
                    }
                }
                // Assigned after every line, so the description holds partial text until the last
                // line has been processed.
                CodeDesciption = tmpText;

            }

        }
        //编辑器内容被改变
        protected virtual void Document_DocumentEdited()
        {
            // Every edit rebuilds the whole description from the current text rather than patching
            // it.
            RefreshDesc();

        }


        //编辑器上部工具条的功能......           
        private void HereToolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items without a Tag, such as the separators, are ignored.
            if (e.ClickedItem.Tag == null)
            {
                return;
            }

            string curkey = e.ClickedItem.Tag.ToString();

            // "Undo" and "Redo" tags drive the editor's history. Every other tag, for example "+",
            // "AND" or "LIKE", is inserted at the caret as text. Inserting a comparison tag raises
            // StringInserted, which may then open a value browser.
            if (curkey == "Redo")
            { conditionDockCtrl1.CodeEditor.Redo(); }
            else if (curkey == "Undo")
            {
                conditionDockCtrl1.CodeEditor.Undo();
            }
            else
            {

                conditionDockCtrl1.TextArea.InsertString(curkey); //插入取数公式本身
            }
        }


        private void Tree_DoubleClick(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// The base version returns an empty string; it is virtual so that derived controls can
        /// supply their own item.
        /// </summary>
        public virtual string GetUnitItem()
        {
            return "";
        }

        //-----------------工具条事件--------------------------------------
        public virtual void Excute(string tag)
        {
            // Maps a tag to an action: Undo and Redo go to the editor, Check calls Check(), and
            // every other tag, known or not, does nothing.
            switch (tag)
            {
                case "Undo":
                    conditionDockCtrl1.CodeEditor.Undo();
                    break;
                case "Redo":
                    conditionDockCtrl1.CodeEditor.Redo();
                    break;
                case "SaveWindow":      //保存学习窗口

                    break;
                case "RefreshWindow":      //刷新公计窗口

                    break;
                case "View":         //查看表达式的真实值

                    break;
                case "Save":         //保存
                    break;
                case "Open":
                    break;

                case "Check":       //校验表达式是否正确
                    Check();
                    break;


            }
        }


        /// <summary>
        /// Unlike HereToolStrip_ItemClicked, this handler never inserts a tag as text; it only
        /// routes the tag through Excute.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag == null)
            {
                return;
            }
            string tagStr = e.ClickedItem.Tag.ToString();
            Excute(tagStr);

        }



        //校验条件
        private void Check()
        {
        }

        //保存条件     
        private void SaveCondition(string Expression)
        {
        }

        //保存公式     
        private void SaveFormular(string Expression)
        {
        }

        //------------------------实现接口的方法------------------------

        public ColumnDispTypeCanViewEnum ColumnDispTypeCanView
        {
            get
            {
                return _ColumnDispTypeCanView;
            }
            set
            {
                _ColumnDispTypeCanView = value;
            }
        }

        public ColumnTypeCanViewEnum ColumnTypeCanView
        {
            get
            {
                return _ColumnTypeCanView;
            }
            set
            {
                _ColumnTypeCanView = value;
            }
        }

        public string MainTableName
        {
            get
            {
                return _MainTableName;
            }
            set
            {
                _MainTableName = value;
            }
        }

        public bool OnlyOpenedTable
        {
            get
            {
                return _OnlyOpenedTable;
            }
            set
            {
                _OnlyOpenedTable = value;
            }
        }

        public string[] SpecialTableNames
        {
            get
            {
                return _SpecialTableNames;
            }
            set
            {
                _SpecialTableNames = value;
            }
        }

        public TableCanViewEnum TableCanView
        {
            get
            {
                return _TableCanView;
            }
            set
            {
                _TableCanView = value;
            }
        }

        /// <summary>
        /// Backing fields for the IColumnFliter properties. They are read only by InitUI when it
        /// configures the ColumnsTree.
        /// </summary>
        protected ColumnDispTypeCanViewEnum _ColumnDispTypeCanView;
        protected ColumnTypeCanViewEnum _ColumnTypeCanView;
        /// <summary>
        /// Null by default, in which case the ColumnsTree receives no main table name.
        /// </summary>
        protected string _MainTableName = null;
        /// <summary>
        /// False by default, and copied into ColumnsTree.OnlyOpenedTable by InitUI.
        /// </summary>
        protected Boolean _OnlyOpenedTable = false;
        protected string[] _SpecialTableNames = null;
        protected TableCanViewEnum _TableCanView;






    }
}
