/*
 * Lets users browse the cell functions in SYS_CELLMETHOD, see which project templates
 * (BIZ_CDR_PRJMODE) and sheets use each one through the CrossFormular entries in a template's
 * CROSHSFML XML, and edit those entries. Load fetches every template ID, then builds the function
 * list and the template tree. Double-clicking a function fills the usage tree with one query per
 * template. Double-clicking a formula node reloads that template's XML into the shared doc and
 * stores the matching element in Xn, and FmlSave writes doc.InnerXml back through the service's
 * Update call. Add prepares NodeAddXml for the sheet in TNAddFml, delete detaches Xn from doc, and
 * both set boolEditor so a tab switch asks to save. Every handler and context menu branches on the
 * Selection tag's TypeFlag: @TOPNODE, @MODE, @SHEET or @FML.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;
using Cyroto.Bases;
using Cyroto.Bases.ControlBases;
using Cyroto.Client;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using Cyroto.Client.Resources;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using System.Collections.Generic;


namespace Cyroto.Projects.RailWay.Dialog.FunctionDialog
{
    public partial class FormMidFaceFormula : CyrotoForm
    {
        /// <summary>
        /// Function-list node whose usages were last loaded by ListTreeViewDobleClick; FmlSave
        /// reselects it after the empty-name save path succeeds.
        /// </summary>
        public TreeNode ClickedNode = null;
        /// <summary>
        /// Every template's ID and MODE, newest SCTS first, filled once by GetTableFml; both
        /// template trees loop over its rows and send one query per row.
        /// </summary>
        private DataTable DataTablePublicFmlId = null;
        /// <summary>
        /// Detached copy of the single template row (ID, MODE, CROSHSFML, SCTS) loaded by a formula
        /// double-click; FmlSave overwrites CROSHSFML and SCTS in row 0 and passes the whole table
        /// to the Update service.
        /// </summary>
        private DataTable DataTableFmlXml = null;
        /// <summary>
        /// Parsed CROSHSFML of the template being edited; Xn points into this document and
        /// NodeAddXml is created by it, so edits and removals made here reach the database only
        /// when FmlSave serializes doc.InnerXml.
        /// </summary>
        private XmlDocument doc = new XmlDocument();
        /// <summary>
        /// Raw XML text of the loaded template; while it is empty FmlSave saves nothing and only
        /// clears boolEditor.
        /// </summary>
        private string stringXmlPulic = string.Empty;
        /// <summary>
        /// CrossFormular element in doc that matches the double-clicked formula node; FmlSave
        /// rewrites its children and the delete handler detaches it from its parent.
        /// </summary>
        private XmlNode Xn = null;
        /// <summary>
        /// Content, stringX and stringY are overwritten for every element scanned by the
        /// double-click loops, so after a match they hold that element's stored values, which
        /// FmlSave compares with the text boxes to decide whether anything changed.
        /// </summary>
        private string Content = string.Empty;
        private string stringX = string.Empty;
        private string stringY = string.Empty;
        /// <summary>
        /// Sheet or formula node last double-clicked in either template tree;
        /// toolStripButton4_Click reads the sheet ID for a new entry from its Selection.Value.
        /// </summary>
        TreeNode TNAddFml = null;
        /// <summary>
        /// New CrossFormular element with empty SheetID, X, Y and Content children, built by
        /// toolStripButton4_Click and appended to doc only in FmlSave's add branch.
        /// </summary>
        XmlNode NodeAddXml = null;
        /// <summary>
        /// Opens a template by its ID from the context menus of both template trees.
        /// </summary>
        ExcuteInvoke inv = new ExcuteInvoke();
        /// <summary>
        /// Set by add and delete, cleared at the end of FmlSave; while it is true, changing the tab
        /// in tabControlMode asks whether to save.
        /// </summary>
        bool boolEditor = false;

        /// <summary>
        /// Keys are the Selection.Value of child nodes, added by treeViewFormula_NodeMouseClick
        /// only after their parent has been clicked; FormAutoComplete receives the dictionary for
        /// searching.
        /// </summary>
        public Dictionary<string, TreeNode> LiftTreeDic = new Dictionary<string, TreeNode>();             //预备操作的公式字典
        /// <summary>
        /// Filled the same way from clicks in treeViewModeSheet and used by the auto-find menu
        /// item.
        /// </summary>
        public Dictionary<string, TreeNode> ModuleTreeDic = new Dictionary<string, TreeNode>();           //预备操作的模板字典
        /// <summary>
        /// Filled from clicks in treeViewModeSheetFml and used by the template-find menu item.
        /// </summary>
        public Dictionary<string, TreeNode> SheetTreeDic = new Dictionary<string, TreeNode>();             //预备操作的表单字典

        /// <summary>
        /// Target file of the current export; str_TreeName collects the indented node lines that
        /// FmlOutTreeName builds for it.
        /// </summary>
        string str_Path = string.Empty;
        string str_TreeName = string.Empty;
        /// <summary>
        /// Off-screen RichTextBox used only to turn the collected export text into RTF markup.
        /// </summary>
        RichTextBox rt = new RichTextBox();
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public FormMidFaceFormula()
        {
            // Only builds the controls and wires their handlers; all data is loaded later in
            // FormMidFaceFormula_Load.
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMidFaceFormula_Load(object sender, EventArgs e)
        {
            // Must run before TreeModeSheetFml, which loops over DataTablePublicFmlId;
            // FormulaTreeName does not depend on it.
            GetTableFml();

            FormulaTreeName();

            TreeModeSheetFml();

            textBoxFml.Focus();
        }

        /// <summary>
        /// SQL 字符串值转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlValue(string value)
        {
            // Doubles every single quote so the value can sit inside a single-quoted SQL literal,
            // and turns null into an empty string; for example a'b becomes a''b.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        ///获取所有使用的公式，并且装入节点
        /// </summary>
        private void FormulaTreeName()
        {
            // Icon indices used throughout are 0 card, 1 sys, 2 user, 3 dll, 4 man, 5 server, 6
            // cell; the same list is rebuilt for each tree, and node constructors pick icons by
            // these positions, so the order must stay the same.
            ImageList imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            imageList.Images.Add(IcoResource.card);
            imageList.Images.Add(IcoResource.sys);
            imageList.Images.Add(IcoResource.user);
            imageList.Images.Add(IcoResource.dll);
            imageList.Images.Add(IcoResource.man);
            imageList.Images.Add(IcoResource.server);
            imageList.Images.Add(IcoResource.cell);

            treeViewFormula.ImageList = imageList;


            // Clearing first means a repeated call rebuilds the list instead of adding a second
            // root.
            treeViewFormula.Nodes.Clear();

            Dictionary<string, TreeNode> Treedic = new Dictionary<string, TreeNode>();
            List<string> liststr = new List<string>();

          
            // The root gets the server icon and the @TOPNODE flag, which RefurbishNode and
            // contextMenuStripFormula_Opening test for.
            TreeNode tn = new TreeNode("公式列表", 5, 5);
            Selection s = new Selection();
            s.TypeFlag = "@TOPNODE";
            s.Value = "0";
          
            tn.Tag = s;
            this.treeViewFormula.Nodes.Add(tn);
      
            // Only cell methods whose TYPECODE is '012' are listed.
            string wheres = " SELECT DESCRIPTION, HELPINFO, ID, NAME, MTHDNAME FROM SYS_CELLMETHOD WHERE TYPECODE = '012'";
         
            // The service result is cast with as, so a failed call or a non-table result leaves
            // the tree holding only its root.
            DataTable table = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", wheres) as DataTable;
            if (table == null) return;
      

            for (int i = 0; i < table.Rows.Count; i++)
            {
                TreeNode tn1 = new TreeNode(table.Rows[i]["DESCRIPTION"].ToString(), 6, 6);
                Selection functionSelection = new Selection();
                // TypeFlag holds MTHDNAME instead of a marker flag; ListTreeViewDobleClick
                // searches CROSHSFML for this text and compares it with the start of each
                // formula's Content. Value is the method ID, Value1 the marker @HANSHU and Value2
                // the help text.
                functionSelection.TypeFlag = table.Rows[i]["MTHDNAME"].ToString().Trim();
                functionSelection.Description = table.Rows[i]["DESCRIPTION"].ToString().Trim();
                functionSelection.Value = table.Rows[i]["ID"].ToString().Trim();

                functionSelection.Value1 = "@HANSHU";
                functionSelection.Value2 = table.Rows[i]["HELPINFO"].ToString().Trim();
                
                tn1.Tag = functionSelection;
                tn1.ForeColor = Color.DarkBlue; 
                tn.Nodes.Add(tn1);
            }
            // Every function node sits directly under the root, so expanding everything shows the
            // full list.
            treeViewFormula.ExpandAll();
          

        }

        /// <summary>
        /// 展开节点 强制属性变色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewFormula_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Reads SelectedNode instead of e.Node, so the recoloring acts on the selected node,
            // which may not be the one just expanded.
            TreeNode tn = treeViewFormula.SelectedNode;
            RefurbishNode(tn);
        }

        /// <summary>
        /// 展开节点 强制属性变色
        /// </summary>
        /// <param name="tn"></param>
        private void RefurbishNode(TreeNode tn)
        {
            // RefurbishNode acts only on a @TOPNODE node and recolors its direct children
            // DarkBlue; deeper levels and other node types are left as they are.
            if (tn == null) return;
            // A direct cast, so a Tag that is not a Selection throws InvalidCastException, while a
            // null Tag gives null and ends the method.
            Selection s = (Selection)tn.Tag;
            if (s != null)
            {
                if (s.TypeFlag == "@TOPNODE")
                {
                    foreach (TreeNode item in tn.Nodes)
                    {
                        item.ForeColor = Color.DarkBlue;
                    }
                }
            }
        }

        /// <summary>
        /// 所有的模板 表单 和公式列表
        /// </summary>
        private void TreeModeSheetFml()
        {
            ImageList imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            imageList.Images.Add(IcoResource.card);
            imageList.Images.Add(IcoResource.sys);
            imageList.Images.Add(IcoResource.user);
            imageList.Images.Add(IcoResource.dll);
            imageList.Images.Add(IcoResource.man);
            imageList.Images.Add(IcoResource.server);
            imageList.Images.Add(IcoResource.cell);

            // Same icon order as in FormulaTreeName; template nodes in this tree use index 3.
            treeViewModeSheetFml.ImageList = imageList;

            treeViewModeSheetFml.Nodes.Clear();


            // The root carries both @TOPNODE and a description so the context menu and
            // RefurbishNode can recognise it.
            TreeNode tn = new TreeNode("模表公式列表", 5, 5);
            Selection s = new Selection();
            s.TypeFlag = "@TOPNODE";
            s.Description = "模表公式列表";
            s.Value = "0";

            tn.Tag = s;
            this.treeViewModeSheetFml.Nodes.Add(tn);
            //获取所有模板
            #region 获取所有模板
             
            for (int a = 0; DataTablePublicFmlId != null && a < DataTablePublicFmlId.Rows.Count; a++)
            {
                // One query per template row, so N templates mean N service calls during load; the
                // ID is escaped by SqlValue before it is quoted.
                string where = " SELECT  ID, MODE,SHEETID, CROSHSFML FROM  BIZ_CDR_PRJMODE  WHERE ID = '" + SqlValue(DataTablePublicFmlId.Rows[a]["ID"].ToString().Trim()) + "' ";

                DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", where) as DataTable;
                // A failed call returns at once, so the root stays collapsed and the AfterExpand
                // handler below is never attached.
                if (dt == null) return;

                // A template ID with no row is skipped without adding a node.
                if (dt.Rows.Count == 0)
                {
                    continue;
                }
                else
                {
                    string modeName = dt.Rows[0]["MODE"].ToString().Trim();
                    string stringXML = dt.Rows[0]["CROSHSFML"].ToString();

                    XmlNodeList nodeList = XmlCoder.GetNodeList(stringXML, "CrossFormular");

                    // Template node with the dll icon whose Value is the template ID; its sheets
                    // and formulas are loaded only when it is selected, by
                    // treeViewModeSheetFml_AfterSelect.
                    TreeNode tn1 = new TreeNode(modeName, 3, 3);
                    Selection modeSelection = new Selection();
                    modeSelection.TypeFlag = "@MODE";
                    modeSelection.Description = modeName;

                    modeSelection.Value = dt.Rows[0]["ID"].ToString().Trim();

                    tn1.Tag = modeSelection;
                    tn1.ForeColor = Color.DarkBlue;
                    tn.Nodes.Add(tn1);
                }
            }
            #endregion

            tn.Expand();
            // Attached here after the nodes exist; each call of this method adds one more
            // subscription.
            treeViewModeSheetFml.AfterExpand += new TreeViewEventHandler(treeViewModeSheetFml_AfterExpand);
        }


        /// <summary>
        /// 展开节点 强制属性变色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewModeSheetFml_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Same recoloring as treeViewFormula_AfterExpand, again applied to the selected node
            // rather than the expanded one.
            TreeNode tn = treeViewModeSheetFml.SelectedNode;
            RefurbishNode(tn); 
        }
        /// <summary>
        /// 获取公式名称 
        /// </summary>
        /// <param name="strName"></param>
        private string GetFmlNmae(string strName)
        {
            // Returns the trimmed text before the first '(' and an empty string when there is
            // none; for example "AVG(B2:B5)" gives "AVG", "f(a(b))" gives "f" and "ABC" gives "".
            string content = strName;
            string[] strname = content.Split('(');
            if (strname.Length < 2) return "";

            return strname[0].Trim().ToString();
        }
        /// <summary>
        ///查询公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewFormula_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListTreeViewDobleClick();
        }
        /// <summary>
        ///  查询公式
        /// </summary>
        private void ListTreeViewDobleClick()
        {
            // The edit boxes are cleared and the first tab is shown before anything else; changing
            // SelectedIndex fires tabControlMode_SelectedIndexChanged, which may ask to save
            // pending edits when the usage tab was not already showing.
            tabControlMode.SelectedIndex = 0;
            ClearMath();
            // Only function nodes go on; the root returns here with the edit boxes already
            // cleared.
            Selection s = (Selection)treeViewFormula.SelectedNode.Tag;
            if (s.TypeFlag == "@TOPNODE") return;
            // Without the template list from GetTableFml no usages can be looked up.
            if (DataTablePublicFmlId == null) return;

            ImageList imageList = new ImageList();
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.ImageSize = new Size(16, 16);
            imageList.Images.Add(IcoResource.card);
            imageList.Images.Add(IcoResource.sys);
            imageList.Images.Add(IcoResource.user);
            imageList.Images.Add(IcoResource.dll);
            imageList.Images.Add(IcoResource.man);
            imageList.Images.Add(IcoResource.server);
            imageList.Images.Add(IcoResource.cell );

            // Same icon order as the other trees; template nodes here use index 4 and sheet nodes
            // index 1.
            treeViewModeSheet.ImageList = imageList;
            treeViewModeSheet.Nodes.Clear();

            // The root is rebuilt on every double-click, so the usage tree always shows a single
            // function's usages.
            TreeNode tn = new TreeNode("使用公式列表", 5, 5);
            Selection rootSelection = new Selection();
            rootSelection.TypeFlag = "@TOPNODE";
            rootSelection.Description = "模表公式列表";
            rootSelection.Value = "0";
            tn.Tag = rootSelection;
            this.treeViewModeSheet.Nodes.Add(tn);
             
            //查询所有模板
            #region 查询所有模板
            for (int a = 0; a < DataTablePublicFmlId.Rows.Count; a++)
            {
                
                // The LIKE filter lets the server skip templates whose XML never contains the
                // method name; one query still runs per template in DataTablePublicFmlId.
                string where = " SELECT  ID, MODE,SHEETID, CROSHSFML FROM  BIZ_CDR_PRJMODE  WHERE ID = '" + SqlValue(DataTablePublicFmlId.Rows[a]["ID"].ToString().Trim()) + "'" +
                               "  AND CROSHSFML like '%"+ SqlValue(s.TypeFlag) +"%' ORDER BY SCTS DESC ";

                 DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", where) as DataTable;
                 // A failed call abandons the remaining templates, and the root is neither
                 // expanded nor given its help text.
                 if (dt == null) return;

                 if (dt.Rows.Count == 0)
                 {
                     continue;
                 }
                 else
                 {
                     string modeName = dt.Rows[0]["MODE"].ToString().Trim();
                     string stringXML = dt.Rows[0]["CROSHSFML"].ToString();

                     XmlNodeList nodeList = XmlCoder.GetNodeList(stringXML, "CrossFormular");

                     // Value4 carries the function's DESCRIPTION down to every sheet and formula
                     // node, and the formula double-click later shows it in the name box.
                     TreeNode tn1 = new TreeNode(modeName, 4, 4);
                     Selection modeSelection = new Selection();
                     modeSelection.TypeFlag = "@MODE";
                     modeSelection.Description = modeName;

                     modeSelection.Value = dt.Rows[0]["ID"].ToString().Trim();
                     modeSelection.Value4 = s.Description;

                     tn1.Tag = modeSelection;
                     tn1.ForeColor = Color.DarkBlue;
                     //绑定表单

                     int count = 0;
                     // Each CrossFormular element has SheetID, Content, X and Y children; the
                     // local Content, stringX and stringY shadow the fields of the same name, so
                     // this loop leaves those fields untouched.
                     for (int i = 0; i < nodeList.Count; i++)
                     {
                         string stringTargetXml = nodeList.Item(i).InnerXml;
                         string stringsheetId = XmlCoder.GetFistNodeInnerText(stringTargetXml, "SheetID");
                         string Content = XmlCoder.GetFistNodeInnerText(stringTargetXml, "Content");
                         string stringX = XmlCoder.GetFistNodeInnerText(stringTargetXml, "X");
                         string stringY = XmlCoder.GetFistNodeInnerText(stringTargetXml, "Y");

                         // A formula counts only if its trimmed Content is strictly longer than
                         // the method name and begins with it, compared case-sensitively; with
                         // name AVG, "AVG(B2:B5)" (10 characters) matches, "AVG" alone does not,
                         // and "AVGA(B1)" does not, because the name must not be followed by a
                         // letter, digit or '_'.
                         int k1 = Content.Trim().Length;
                         int k2 = s.TypeFlag.Length;
                         string methodName = s.TypeFlag;
                         // k2 < k1 also keeps the Substring call inside the string's bounds.
                         if (k2 < k1)
                         {
                             if (methodName ==
                                 Content.Trim().Substring(0, k2) && !char.IsLetterOrDigit(Content.Trim()[k2]) && Content.Trim()[k2] != '_')
                             {
                                 // One more query per matching formula; formulas whose sheet ID
                                 // has no BIZ_CDR_PRJSHEET row are dropped from the tree.
                                 string stringSheetName = SheetName(stringsheetId);

                                 bool boolAddTn = true;
                                 if (stringSheetName == null || stringSheetName == string.Empty)
                                 continue;

                                 // Groups formulas by sheet: if a sheet node with the same sheet
                                 // ID already exists under this template, the formula node goes
                                 // under it, labelled like "AVG[3,5]" from the name, X and Y.
                                 if (tn1.Nodes.Count > 0)
                                 {
                                     for (int j = 0; j < tn1.Nodes.Count; j++)
                                     {
                                         Selection sheetSelection = (Selection)tn1.Nodes[j].Tag;
                                         if (sheetSelection.Value == stringsheetId)
                                         {
                                             TreeNode formulaNode = new TreeNode(methodName + "[" + stringX + "," + stringY + "]", 6, 6);
                                             Selection formulaSelection = new Selection();
                                             formulaSelection.TypeFlag = "@FML";
                                             formulaSelection.Description = methodName;
                                             formulaSelection.Value = stringsheetId;
                                             formulaSelection.Value1 = dt.Rows[0]["ID"].ToString().Trim();
                                             formulaSelection.Value2 = stringX;
                                             formulaSelection.Value3 = stringY;
                                             formulaSelection.Value4 = s.Description;
                                             formulaNode.Tag = formulaSelection;
                                             tn1.Nodes[j].Nodes.Add(formulaNode);
                                             formulaNode.ForeColor = Color.DarkBlue;
                                             boolAddTn = false;
                                         }
                                     }
                                 }
                                 // Otherwise a new sheet node is created; it keeps the template ID
                                 // in Value1 for OpenTemplate and the X and Y of the first formula
                                 // found on that sheet.
                                 if (tn1.Nodes.Count == 0 || boolAddTn)
                                 {
                                     TreeNode sheetNode = new TreeNode(stringSheetName, 1, 1);
                                     Selection sheetSelection = new Selection();
                                     sheetSelection.TypeFlag = "@SHEET";
                                     sheetSelection.Description = stringSheetName;
                                     sheetSelection.Value = stringsheetId;
                                     sheetSelection.Value1 = dt.Rows[0]["ID"].ToString().Trim();
                                     sheetSelection.Value2 = stringX;
                                     sheetSelection.Value3 = stringY;
                                     sheetSelection.Value4 = s.Description;
                                     sheetNode.Tag = sheetSelection;
                                     sheetNode.ForeColor = Color.DarkBlue;

                                     TreeNode formulaNode = new TreeNode(methodName + "[" + stringX + "," + stringY + "]", 6, 6);
                                     Selection formulaSelection = new Selection();
                                     formulaSelection.TypeFlag = "@FML";
                                     formulaSelection.Description = methodName;
                                     formulaSelection.Value = stringsheetId;
                                     formulaSelection.Value1 = dt.Rows[0]["ID"].ToString().Trim();
                                     formulaSelection.Value2 = stringX;
                                     formulaSelection.Value3 = stringY;
                                     formulaSelection.Value4 = s.Description;
                                     formulaNode.Tag = formulaSelection;
                                     sheetNode.Nodes.Add(formulaNode);
                                     formulaNode.ForeColor = Color.DarkBlue;
                                     tn1.Nodes.Add(sheetNode);
                                     count++;
                                 }
            
                              }
                         }
                     }


                     // Templates in which no formula passed the prefix check are left out of the
                     // tree.
                     if (tn1.Nodes.Count > 0)
                     {
                         tn.Nodes.Add(tn1);
                     }
                 }
            }


            #endregion
            
            
            
            // Only the root is expanded, so template nodes show collapsed until opened.
            tn.Expand();

            string p = s.Value2;


            // Value2 of a function node holds the HELPINFO text read in FormulaTreeName.
            listBoxDescription.Text = s.Value2;
            textBoxFml.Focus();
            ClickedNode = treeViewFormula.SelectedNode;
        
            // Recolors the children of the usage tree's root whenever it is expanded.
            treeViewModeSheet.AfterExpand += new TreeViewEventHandler(treeViewModeSheet_AfterExpand);
        }


        /// <summary>
        /// 展开节点 强制属性变色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewModeSheet_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Same selected-node recoloring as the other trees.
            TreeNode tn = treeViewModeSheet.SelectedNode;
            RefurbishNode(tn); 
        }

        /// <summary>
        /// 双击节点 事件，准备修改公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewModeSheet_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The edit boxes are cleared even when the double-click lands on the root or a
            // template, leaving an empty name box for FmlSave.
            ClearMath();

            TreeNode tn = treeViewModeSheet.SelectedNode;
            if (tn == null) return;
            Selection s = (Selection)tn.Tag;
            if (s == null) return;

            // Root and template nodes only clear the boxes; a sheet node only becomes the target
            // for a new formula.
            if (s.TypeFlag == "@MODE" || s.TypeFlag == "@TOPNODE")
            {
                return;
            }
            else if (s.TypeFlag == "@SHEET")
            {
                //表单双击 新增公式节点准备
                TNAddFml = treeViewModeSheet.SelectedNode;
            }
            else
            {
                // A formula node reloads its template row so edits start from the XML currently
                // stored rather than from the tree snapshot.
                if (s.TypeFlag == "@FML")
                {
                    //双击公式节点 公式节点使用的字典
                    TNAddFml = treeViewModeSheet.SelectedNode;

                    string stringSheetId = s.Value.Trim();            //表单ID
                    string stringKey = s.Value1.Trim();               //工程模板ID

                    // SCTS is selected as well because FmlSave writes a new timestamp into this
                    // row before the update.
                    string wheres = " SELECT  ID, MODE, CROSHSFML ,SCTS FROM  BIZ_CDR_PRJMODE  WHERE ID =  '" + SqlValue(stringKey) + "' ";
                    
                    DataTable dtTable = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", wheres) as DataTable;
                    if (dtTable == null) return;

                    if (dtTable.Rows.Count == 0) return;
                    else
                    {
                        // FmlSave later edits and sends this copy, so it must match the XML parsed
                        // into doc.
                        DataTableFmlXml = dtTable.Copy();

                        string stringName = dtTable.Rows[0]["MODE"].ToString().Trim();
                        stringXmlPulic = dtTable.Rows[0]["CROSHSFML"].ToString();

                        // LoadXml replaces doc's content and throws XmlException when CROSHSFML is
                        // not well-formed XML, including an empty value.
                        doc.LoadXml(stringXmlPulic);
                        XmlNodeList nodeList = doc.GetElementsByTagName("CrossFormular");

                        // Matches on sheet ID plus the exact X and Y text stored in the node and
                        // stops at the first match; if nothing matches, Xn keeps its previous
                        // value.
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            string stringTargetXml = nodeList.Item(i).InnerXml;
                            string stringsheetId = XmlCoder.GetFistNodeInnerText(stringTargetXml, "SheetID");
                            Content = XmlCoder.GetFistNodeInnerText(stringTargetXml, "Content");
                            stringX = XmlCoder.GetFistNodeInnerText(stringTargetXml, "X");
                            stringY = XmlCoder.GetFistNodeInnerText(stringTargetXml, "Y");
                            if (stringsheetId == stringSheetId && stringX == s.Value2 && stringY == s.Value3)
                            {
                                // In this tree Value4 is the function's description, so the name
                                // box is non-empty, which FmlSave needs to take its edit branch.
                                textBoxFmlName.Text = s.Value4;
                                textBoxFmlX.Text = s.Value2;
                                textBoxFmlY.Text = s.Value3;
                                textBoxFml.Text = Content;
                                // Xn is the element inside doc itself, so rewriting its children
                                // changes what doc.InnerXml returns when saved.
                                Xn = nodeList[i];
                                break;
                            }
                        }
                    }
                }

                textBoxFml.Focus();
            }
        }

        /// <summary>
        /// 获取表单名称
        /// </summary>
        /// <param name="sheetID"></param>
        /// <returns></returns>
        private string SheetName(string sheetID)
        {
            // Returns the MODE column of the sheet row, or an empty string when the call fails or
            // no row exists; callers skip formulas whose sheet name is empty.
            string sheetname = "";
            string wheres = "SELECT ID, MODE  FROM BIZ_CDR_PRJSHEET WHERE  ID = '" + SqlValue(sheetID) + "' ";
            DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", wheres) as DataTable;
            if (dt == null) return sheetname;

            if (dt.Rows.Count > 0)
                sheetname = dt.Rows[0]["MODE"].ToString().Trim();
            return sheetname;
        }

        /// <summary>
        /// 准备查修改公式的DataTable
        /// </summary>
        /// <returns></returns>
        private DataTable GetTableFml()
        {
            // Only ID and MODE are fetched; ordering by SCTS descending sets the order of
            // templates in both template trees.
            string wheres = "SELECT  ID, MODE FROM  BIZ_CDR_PRJMODE ORDER BY SCTS DESC ";

            DataTablePublicFmlId = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", wheres) as DataTable;
            if (DataTablePublicFmlId == null) return null;

            return DataTablePublicFmlId;
        }

        /// <summary>
        /// 查询公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SelectedNode is dereferenced directly, so the menu expects a selected node; only the
            // root opens the search form.
            Selection selected = treeViewFormula.SelectedNode.Tag as Selection;

            TreeNode tn = null;
            if (selected.TypeFlag.ToUpper().Trim() == "@TOPNODE")
            {
                tn = treeViewFormula.SelectedNode;
            }
            if (tn == null) return;

            // The form is shown modeless and gets the root and LiftTreeDic, which holds only nodes
            // registered by earlier clicks.
            FormAutoComplete f = new FormAutoComplete(tn, LiftTreeDic);

            f.Text = "公式查找";
            f.Show();
        }

        /// <summary>
        /// 查询模板双击节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemAutoFind_Click(object sender, EventArgs e)
        {
            // Same pattern for the usage tree with ModuleTreeDic; the form keeps its own title.
            Selection selected = treeViewModeSheet.SelectedNode.Tag as Selection;
            TreeNode tn = null;
            if (selected.TypeFlag.ToUpper().Trim() == "@TOPNODE")
            {
                tn = treeViewModeSheet.SelectedNode;
            }
            if (tn == null) return;
            FormAutoComplete f = new FormAutoComplete(tn, ModuleTreeDic);
            f.Show();
        }

        /// <summary>
        /// 打开模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemMode_Click(object sender, EventArgs e)
        {
            // A template node carries its own ID in Value, while sheet and formula nodes carry
            // their template ID in Value1.
            TreeNode tn = treeViewModeSheet.SelectedNode;
            if (tn == null) return;
            Selection s = tn.Tag as Selection;
            if (s == null) return;
            if (s.TypeFlag == "@MODE")
            {
                string modeid = s.Value;
                inv.OpenTemplate(modeid);
            }
            else if (s.TypeFlag == "@SHEET" || s.TypeFlag == "@FML")
            {
                string modeid = s.Value1;
                inv.OpenTemplate(modeid);
            }
            else
            {
                MessageBox.Show("请选中模板、表单或者公式节点！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 打开表单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemSheet_Click(object sender, EventArgs e)
        {
            // Both sheet and formula nodes hold the sheet ID in Value, which is what OpenSheet
            // receives; SetToolEnabled is called with false for @OK and @CANCEL first.
            Selection s = treeViewModeSheet.SelectedNode.Tag as Selection;
            if (s == null) return;
            if (s.TypeFlag == "@SHEET" || s.TypeFlag == "@FML")
            {
                SheetDesignControl sdc = new SheetDesignControl();
                sdc.SetToolEnabled("@OK", false, false);
                sdc.SetToolEnabled("@CANCEL", false, false);
                sdc.OpenSheet(s.Value);
                sdc.Show();
            }
            else
            {
                MessageBox.Show("请选中表单或者公式节点！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 添加公式菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            // The context-menu add reuses the toolbar add handler, which works from TNAddFml
            // rather than from the right-clicked node.
            toolStripButton4_Click(sender, e);
        }

        /// <summary>
        /// 删除公式菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemClear_Click(object sender, EventArgs e)
        {
            // The context-menu delete reuses the toolbar delete handler, which removes the element
            // in Xn rather than the right-clicked node.
            toolStripButton2_Click(sender, e);
        }

        /// <summary>
        /// 保存该公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            FmlSave();
        }

        /// <summary>
        /// 保存公式
        /// </summary>
        private void FmlSave()
        {
            // Accepts positive integers without a leading zero: "1", "12" and "105" match, while
            // "0", "012", "-3" and "1.5" do not; inputs are trimmed before the check.
            Regex r = new Regex("^[1-9]{1}[\\d]*$");
            // Saving needs a template loaded by a formula double-click; double-clicking a sheet
            // alone does not load its XML, so this returns with nothing saved.
            if (stringXmlPulic == string.Empty)
            {
                boolEditor = false;
                return;
            }

            #region 修改公式

            // Branch choice: all three boxes filled and the name box neither a single space nor
            // the add marker means edit; any box empty with a non-empty name shows a warning; an
            // empty name, as left by delete, saves doc as it is; the add marker appends
            // NodeAddXml.
            if (textBoxFmlX.Text.Trim() != string.Empty && textBoxFmlY.Text.Trim() != string.Empty && textBoxFml.Text.Trim() != string.Empty
                && textBoxFmlName.Text != " " && textBoxFmlName.Text != "名称不用填写")
            {

                // X is checked before Y, and a failing box gets focus with its text selected.
                if (r.IsMatch(textBoxFmlX.Text.Trim()))
                {
                    if (r.IsMatch(textBoxFmlY.Text.Trim()))
                    {
                        // Nothing is written unless X, Y or the formula differs from the values
                        // captured when the formula was opened; with X "3", Y "5" and unchanged
                        // content there is no service call and no message.
                        if (textBoxFmlX.Text != stringX || textBoxFmlY.Text != stringY
                        || textBoxFml.Text != Content)
                        {
                            if (DataTableFmlXml != null)
                            {

                                // With an empty name the children of Xn are left alone, but doc,
                                // including any earlier removals, is still written back below.
                                if (textBoxFmlName.Text.Trim() != "")
                                {
                                    // Child indices follow the order SheetID, X, Y, Content that
                                    // toolStripButton4_Click builds, so index 0, the sheet ID, is
                                    // never changed here.
                                    Xn.ChildNodes[1].InnerText = textBoxFmlX.Text.Trim();
                                    Xn.ChildNodes[2].InnerText = textBoxFmlY.Text.Trim();
                                    Xn.ChildNodes[3].InnerText = textBoxFml.Text;
                                }

                                // The whole document is serialized, so every change pending in doc
                                // is saved together, not only this formula.
                                DataTableFmlXml.Rows[0]["CROSHSFML"] = doc.InnerXml;
                                DataTableFmlXml.Rows[0]["SCTS"] = System.DateTime.Now;

                                // The save counts as successful only when the returned object's
                                // text is exactly "1".
                                object objReturn = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", DataTableFmlXml);

                                if (objReturn.ToString() != "1")
                                {
                                    MessageBox.Show("公式修改保存失败！", "提示", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                                }
                                else
                                {
                                    MessageBox.Show("公式修改保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("请输入一个大于零的整数！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        textBoxFmlY.Focus();
                        textBoxFmlY.SelectAll();
                    }
                }
                else
                {
                    MessageBox.Show("请输入一个大于零的整数！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBoxFmlX.Focus();
                    textBoxFmlX.SelectAll();
                }
            }
            else if ((textBoxFmlX.Text.Trim() == string.Empty || textBoxFmlY.Text.Trim() == string.Empty ||
                textBoxFml.Text.Trim() == string.Empty) && textBoxFmlName.Text != "")
            {
                // Reached with a non-empty name, which includes the add marker, so an add with any
                // empty box stops here and NodeAddXml is not appended.
                MessageBox.Show("中间窗体所有控件均不能为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            else if (textBoxFmlName.Text == "")
            {
                // Empty-name path: after delete, ClearMath has emptied every box, so this writes
                // doc without the removed element and makes the deletion permanent.
                DataTableFmlXml.Rows[0]["CROSHSFML"] = doc.InnerXml;
                DataTableFmlXml.Rows[0]["SCTS"] = System.DateTime.Now;

                object objReturn1 = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", DataTableFmlXml);
                if (objReturn1.ToString() != "1")
                {
                    MessageBox.Show("操作失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // Selects the function node whose usages were last loaded.
                    treeViewFormula.SelectedNode = ClickedNode;
                    MessageBox.Show("操作成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else if (textBoxFmlName.Text == "名称不用填写")
            {
                // Reached only with the add marker and all three boxes filled; returning here
                // leaves boolEditor set.
                if (NodeAddXml == null) return;
                NodeAddXml.ChildNodes[1].InnerText = textBoxFmlX.Text.Trim();
                NodeAddXml.ChildNodes[2].InnerText = textBoxFmlY.Text.Trim();
                NodeAddXml.ChildNodes[3].InnerText = textBoxFml.Text.Trim();
                // The new element goes at the end of the root element, and stringXmlPulic is
                // refreshed so later saves see the added entry.
                doc.DocumentElement.AppendChild(NodeAddXml);
                stringXmlPulic = doc.InnerXml;

                // Same write-back as the edit path: the whole document plus a new SCTS timestamp.
                DataTableFmlXml.Rows[0]["CROSHSFML"] = doc.InnerXml;
                DataTableFmlXml.Rows[0]["SCTS"] = System.DateTime.Now;
                object objReturn2 = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", DataTableFmlXml);
                if (objReturn2.ToString() != "1")
                {
                    MessageBox.Show("增加公式保存失败！", "提示", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                }
                else
                {
                    MessageBox.Show("增加公式保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                
            }
            textBoxFml.Focus();
            #endregion
            // Cleared after every branch, whether the save succeeded, failed or was skipped
            // because nothing changed.
            boolEditor = false;
        }

        /// <summary>
        /// 删除当前公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancle_Click(object sender, EventArgs e)
        {
            // Deleting only detaches the element from doc; the database changes only when FmlSave
            // runs afterwards and takes its empty-name branch.
            DialogResult dr = MessageBox.Show("您真的要清除该公式吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                // Emptying the boxes also empties the name box, which steers the next FmlSave to
                // the empty-name save path.
                ClearMath();
                // If no formula is loaded, or the element is already detached, nothing is removed.
                if (Xn != null && Xn.ParentNode != null)
                    Xn.ParentNode.RemoveChild(Xn);
                textBoxFml.Focus();
            }
            // Set whichever answer was given, so the next tab change will ask whether to save.
            boolEditor = true;
        }

        /// <summary>
        /// 清空公式编辑框
        /// </summary>
        private void ClearMath()
        {

            // The name box is emptied too, and FmlSave treats an empty name as the request to save
            // doc unchanged.
            textBoxFmlName.Text = string.Empty;
            textBoxFmlX.Text = string.Empty;
            textBoxFmlY.Text = string.Empty;
            textBoxFml.Text = string.Empty;
        }

        /// <summary>
        /// 新增公式 增加一个'名称不用填写'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            toolStripButton4_Click(sender, e);
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Closes the form without saving; pending changes in doc are lost.
            this.Close();
        }

        /// <summary>
        /// 新增公式 增加一个'名称不用填写'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // A fresh NodeAddXml is built before TNAddFml is checked, so any earlier unsaved
            // addition is replaced even when no target node exists.
            ClearMath();

            // The element belongs to doc but is not inserted until FmlSave's add branch appends
            // it.
            NodeAddXml = doc.CreateNode(XmlNodeType.Element, "CrossFormular", "");
            // The child order SheetID, X, Y, Content must match the indices 0 to 3 used in
            // FmlSave.
            NodeAddXml.InnerXml = "<SheetID></SheetID><X></X><Y></Y><Content></Content>";

            // With no sheet or formula double-clicked yet there is no sheet ID to use, so the
            // method stops before setting the marker or boolEditor.
            if (TNAddFml == null) return;

            Selection addNodeSelection = (Selection)TNAddFml.Tag;
            // Sheet and formula nodes both keep the sheet ID in Value; the marker text written
            // into the name box is what selects FmlSave's add branch.
            if (addNodeSelection.TypeFlag == "@SHEET" || addNodeSelection.TypeFlag == "@FML")
            {
                NodeAddXml.ChildNodes[0].InnerText = addNodeSelection.Value;
                textBoxFmlName.Text = "名称不用填写";
            }

            textBoxFml.Focus();
            // Marks a pending change so a tab switch offers to save it.
            boolEditor = true;
        }

        /// <summary>
        /// 删除当前公式 和buttonCancle_Click中代码一致
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Same confirm-and-detach behavior as the delete button.
            buttonCancle_Click(sender, e);
        }

        /// <summary>
        /// 保存 和buttonOk_Click中的代码一致
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Same save path as the save button.
            buttonOk_Click(sender, e);
        }

 
        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 表单树双击 查询公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewModeSheetFml_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Counterpart of treeViewModeSheet_MouseDoubleClick for the template tree, but it does
            // not clear the boxes first, takes the name from the parsed function name and loads
            // the help text.
            TreeNode tn = treeViewModeSheetFml.SelectedNode;
            if (tn == null) return;
            Selection se = (Selection)tn.Tag;
            if (se == null) return;

            // A sheet node only records the target for a later add.
            if (se.TypeFlag == "@SHEET")
            {
                //表单双击 新增公式节点准备
                TNAddFml = tn;
            }
            else
            {
                if (se.TypeFlag == "@FML")
                {
                    //双击公式节点 公式节点使用的字典
                    TNAddFml = tn;
                    // Unlike the usage tree's handler, these IDs are used without trimming.
                    string stringSheetId = se.Value;     //表单ID
                    string stringKey = se.Value1;        //模板ID
                    

                    string wheres = " SELECT  ID, MODE, CROSHSFML ,SCTS FROM  BIZ_CDR_PRJMODE  WHERE ID =  '" + SqlValue(stringKey) + "' ";

                    DataTable dtTable = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", wheres) as DataTable;
                    if (dtTable == null) return;

                    if (dtTable.Rows.Count == 0) return;
                    else
                    {
                        DataTableFmlXml = dtTable.Copy();

                        string stringName = dtTable.Rows[0]["MODE"].ToString().Trim();
                        stringXmlPulic = dtTable.Rows[0]["CROSHSFML"].ToString();

                        // As in the usage tree, this reloads the template and replaces any unsaved
                        // changes held in doc.
                        doc.LoadXml(stringXmlPulic);
                        XmlNodeList nodeList = doc.GetElementsByTagName("CrossFormular");

                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            string stringTargetXml = nodeList.Item(i).InnerXml;
                            string stringsheetId = XmlCoder.GetFistNodeInnerText(stringTargetXml, "SheetID");
                            Content = XmlCoder.GetFistNodeInnerText(stringTargetXml, "Content");
                            stringX = XmlCoder.GetFistNodeInnerText(stringTargetXml, "X");
                            stringY = XmlCoder.GetFistNodeInnerText(stringTargetXml, "Y");
                            // Same match on sheet ID and exact X and Y text; the first matching
                            // element wins.
                            if (stringsheetId == stringSheetId && stringX == se.Value2 && stringY == se.Value3)
                            {
                                // The function name parsed from Content is looked up in
                                // SYS_CELLMETHOD; with no row the method returns before filling
                                // the boxes or setting Xn.
                                DataTable cm = GetCellFmlTable(se.Description);
                                if (cm == null) return;

                                textBoxFmlName.Text = se.Description;
                                textBoxFmlX.Text = se.Value2;
                                textBoxFmlY.Text = se.Value3;
                                // In this tree Value4 holds the complete stored Content, which
                                // fills the formula box.
                                textBoxFml.Text = se.Value4;
                                listBoxDescription.Text = cm.Rows[0]["HELPINFO"].ToString();

                                Xn = nodeList[i];
                                break;
                            }
                        }
                    }
                }
                textBoxFml.Focus();
            }
        }

        /// <summary>
        /// 选中模板节点时加载其表单和公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewModeSheetFml_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Template children are built lazily on every selection, and the clear below makes
            // reselecting a template rebuild its nodes instead of duplicating them.
            TreeNode tn = treeViewModeSheetFml.SelectedNode;
            if (tn == null) return;
            Selection s = (Selection)tn.Tag;
            if (s == null) return;
            if (s.TypeFlag == "@MODE")
            {
                tn.Nodes.Clear();
                string stringKey = s.Value.Trim();        //模板ID
               

                // The template row is queried again, so the tree reflects the XML as currently
                // stored.
                string where = " SELECT  ID, MODE,SHEETID, CROSHSFML FROM  BIZ_CDR_PRJMODE  WHERE ID = '" + SqlValue(stringKey) + "' ";

                DataTable dt = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", where) as DataTable;
                if (dt == null) return;
                if (dt.Rows.Count == 0) return;

                string modeName = dt.Rows[0]["MODE"].ToString().Trim();
                string stringXML = dt.Rows[0]["CROSHSFML"].ToString();

                // Content, stringX and stringY below are locals, so building this tree does not
                // disturb the values FmlSave compares against.
                XmlNodeList nodeList = XmlCoder.GetNodeList(stringXML, "CrossFormular");

                int count = 0;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    string stringTargetXml = nodeList.Item(i).InnerXml;
                    string stringsheetId = XmlCoder.GetFistNodeInnerText(stringTargetXml, "SheetID");
                    string Content = XmlCoder.GetFistNodeInnerText(stringTargetXml, "Content");
                    string stringX = XmlCoder.GetFistNodeInnerText(stringTargetXml, "X");
                    string stringY = XmlCoder.GetFistNodeInnerText(stringTargetXml, "Y");
                    // The label uses the name before '(', so "AVG(B2:B5)" at X 2, Y 4 appears as
                    // "AVG[2,4]"; content without '(' gives an empty name and a label like
                    // "[2,4]".
                    string stringContent = GetFmlNmae(Content);
                    string stringSheetName = SheetName(stringsheetId);

                    bool boolAddTn = true;
                    // Formulas whose sheet has no name are skipped and get no node.
                    if (stringSheetName == null || stringSheetName == string.Empty) continue;

                    // Formulas with the same sheet ID are grouped under one sheet node, as in
                    // ListTreeViewDobleClick.
                    if (tn.Nodes.Count > 0)
                    {
                        for (int j = 0; j < tn.Nodes.Count; j++)
                        {
                            Selection sheetSelection = (Selection)tn.Nodes[j].Tag;
                            if (sheetSelection.Value == stringsheetId)
                            {
                                TreeNode formulaNode = new TreeNode(stringContent + "[" + stringX + "," + stringY + "]", 6, 6);
                                Selection formulaSelection = new Selection();
                                formulaSelection.TypeFlag = "@FML";
                                formulaSelection.Description = stringContent;
                                formulaSelection.Value = stringsheetId;
                                formulaSelection.Value1 = stringKey;
                                formulaSelection.Value2 = stringX;
                                formulaSelection.Value3 = stringY;
                                formulaSelection.Value4 = Content;
                                formulaNode.Tag = formulaSelection;
                                tn.Nodes[j].Nodes.Add(formulaNode);
                                formulaNode.ForeColor = Color.DarkBlue;
                                boolAddTn = false;
                            }
                        }
                    }

                    // A new sheet node keeps the template ID in Value1 and the X and Y of the
                    // first formula found on it.
                    if (tn.Nodes.Count == 0 || boolAddTn)
                    {
                        TreeNode sheetNode = new TreeNode(stringSheetName, 1, 1);
                        Selection sheetSelection = new Selection();
                        sheetSelection.TypeFlag = "@SHEET";
                        sheetSelection.Description = stringSheetName;
                        sheetSelection.Value = stringsheetId;
                        sheetSelection.Value1 = stringKey;
                        sheetSelection.Value2 = stringX;
                        sheetSelection.Value3 = stringY;

                        sheetNode.ForeColor = Color.DarkBlue;

                        sheetNode.Tag = sheetSelection;

                        TreeNode formulaNode = new TreeNode(stringContent + "[" + stringX + "," + stringY + "]", 6, 6);
                        Selection formulaSelection = new Selection();
                        formulaSelection.TypeFlag = "@FML";
                        formulaSelection.Description = stringContent;
                        formulaSelection.Value = stringsheetId;
                        formulaSelection.Value1 = stringKey;
                        formulaSelection.Value2 = stringX;
                        formulaSelection.Value3 = stringY;
                        formulaSelection.Value4 = Content;
                        formulaNode.Tag = formulaSelection;
                        formulaNode.ForeColor = Color.DarkBlue;
                        sheetNode.Nodes.Add(formulaNode);
                        tn.Nodes.Add(sheetNode);
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// 查询公式的DataTable
        /// </summary>
        /// <param name="stringName"></param>
        /// <returns></returns>
        private DataTable GetCellFmlTable(string stringName)
        {
            // Looks up one cell method by MTHDNAME and returns null both when the call fails and
            // when no row matches, so callers may read row 0 after a single null check.
            string wheres = " SELECT  DESCRIPTION, HELPINFO, ID, NAME,MTHDNAME FROM  SYS_CELLMETHOD  WHERE MTHDNAME = '" + SqlValue(stringName) + "' ";
                           
            DataTable cm = Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", wheres) as DataTable;
            if (cm == null) return null;
            if (cm.Rows.Count > 0) return cm;
            return null;
        }


        #region ***************公式透视器菜单*******************

        /// <summary>
        /// 菜单查询模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemFindMode_Click(object sender, EventArgs e)
        {
            // Only the root opens the template search; it searches SheetTreeDic, which holds nodes
            // registered by earlier clicks in this tree.
            Selection selected = treeViewModeSheetFml.SelectedNode.Tag as Selection;
            TreeNode tn = null;
            if (selected.TypeFlag == "@TOPNODE")
            {
                tn = treeViewModeSheetFml.SelectedNode;
            }
            if (tn == null) return;
            FormAutoComplete f = new FormAutoComplete(tn, SheetTreeDic);
            f.Text = "模板查找";
            f.Show();
        }

        /// <summary>
        /// 菜单打开模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemLookMode_Click(object sender, EventArgs e)
        {
            // Same template resolution as ToolStripMenuItemMode_Click: Value for a template node,
            // Value1 for sheet and formula nodes.
            TreeNode tn = treeViewModeSheetFml.SelectedNode;
            if (tn == null) return;
            Selection s = tn.Tag as Selection;
            if (s == null) return;
            if (s.TypeFlag == "@MODE")
            {
                string modeid = s.Value;
                inv.OpenTemplate(modeid);
            }
            else if (s.TypeFlag == "@SHEET" || s.TypeFlag == "@FML")
            {
                string modeid = s.Value1;
                inv.OpenTemplate(modeid);
            }
            else
            {
                MessageBox.Show("请选中模板、表单或者公式节点！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 菜单打开表单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemLookSheet_Click(object sender, EventArgs e)
        {
            // Sheet and formula nodes both hold the sheet ID in Value; SelectedNode is
            // dereferenced without a null check.
            Selection s = treeViewModeSheetFml.SelectedNode.Tag as Selection;
            if (s == null) return;

            if (s.TypeFlag == "@SHEET" || s.TypeFlag == "@FML")
            {
                SheetDesignControl sdc = new SheetDesignControl();
                sdc.SetToolEnabled("@OK", false, false);
                sdc.SetToolEnabled("@CANCEL", false, false);
                sdc.OpenSheet(s.Value);

                sdc.Show();
            }
            else
            {
                MessageBox.Show("请选中表单或者公式节点！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// 菜单添加公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemAddFml_Click(object sender, EventArgs e)
        {
            // Reuses the toolbar add, which depends on TNAddFml set by a double-click rather than
            // on the right-clicked node.
            toolStripButton4_Click(sender, e);
        }

        /// <summary>
        /// 菜单删除公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemDelFml_Click(object sender, EventArgs e)
        {
            // Reuses the delete button, which removes Xn after confirmation.
            buttonCancle_Click(sender, e);
        }

        #endregion

        /// <summary>
        /// 选择属性页 与前面属性页做出判断是否保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControlMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Asks only when an add or delete is pending; answering No leaves boolEditor set, so
            // the next tab change asks again.
            if (boolEditor)
            {
                DialogResult dr = MessageBox.Show("已经有公式发生改动，您是否要保存已经修改的操作？", "提示", 
                                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dr == DialogResult.Yes)
                {
                    // After saving, every piece of edit state is reset, so the next edit must
                    // start with a fresh formula double-click.
                    FmlSave();
                    doc = new XmlDocument(); Content = string.Empty;
                    stringX = string.Empty; stringY = string.Empty;
                    Xn = null; stringXmlPulic = string.Empty;
                    TNAddFml = null;
                    
                }
            }
        }

        #region ***********
       

        /// <summary>
        /// 导出文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemFmlOut_Click(object sender, EventArgs e)
        {
            // Exports the selected node of the usage tree and its whole subtree.
            FileWrite(treeViewModeSheet.SelectedNode);
        }

        /// <summary>
        /// 导出文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemMSFmlOut_Click(object sender, EventArgs e)
        {
            // Exports the selected node of the template tree and its subtree; only template nodes
            // whose children were loaded by a selection have anything below them.
            FileWrite(treeViewModeSheetFml.SelectedNode);
        }

        /// <summary>
        /// 导出文件
        /// </summary>
        /// <param name="tn"></param>
        private void FileWrite(TreeNode tn)
        {
            // Nothing is written unless the user confirms a file name; the text is built first,
            // then any existing file is removed and recreated.
            if (tn == null) return;
            SaveFileDialog diag = new SaveFileDialog();
            diag.Filter = "rtf Files(*.rtf)|*.rtf";
            diag.RestoreDirectory = true;

            if (diag.ShowDialog() == DialogResult.OK)
            {
                // Reset so the export does not carry lines from a previous one.
                str_TreeName = string.Empty;
                str_Path = diag.FileName;

                FmlOutTreeName(tn);

                if (File.Exists(diag.FileName))
                {
                    File.Delete(str_Path);
                }

                FileStream fileStream = File.Create(str_Path);
                StreamWriter m_streamWriter = new StreamWriter(fileStream);
                // Setting Text on the RichTextBox gives RTF markup for the whole text in the bold
                // font chosen in FmlOutTreeName.
                rt.Text = str_TreeName;
                // A StreamWriter created on a stream writes UTF-8; only the RTF markup is saved,
                // not the plain text.
                m_streamWriter.Write(rt.Rtf);   //写记录

                m_streamWriter.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// 生成导出的节点文本
        /// </summary>
        private void FmlOutTreeName(TreeNode tn)
        {
            // Depth-first, parent before children; each node adds its absolute tree Level worth of
            // indentation, its text and " \r\n". A sheet at Level 2 with one formula produces "
            // Sheet \r\n            AVG[3,5] \r\n", and a subtree exported alone keeps that
            // depth-based indentation.
            rt.Font = new Font("宋体", 10, FontStyle.Bold);
            rt.Text = tn.Text;
            string stringBlank = GetBlank(tn.Level);
            str_TreeName += stringBlank + this.rt.Text + " \r\n";
            foreach (TreeNode item in tn.Nodes)
            {
                FmlOutTreeName(item);
            }
        }

        /// <summary>
        /// 获取公式前的空格
        /// </summary>
        /// <param name="Level"></param>
        /// <returns></returns>
        private string GetBlank(int Level)
        {
            // Four spaces per level: Level 0 gives an empty string, Level 3 twelve spaces.
            string str = string.Empty;
            if (Level == 0) return str;
            for (int i = 0; i < Level; i++)
            {
                str += "    ";
            }
            return str;
        }

        /// <summary>
        /// 节点单击事件注册初始化字典
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewFormula_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            // Shared by all three trees: each click registers the clicked node's direct children
            // in the dictionary that matches the tree's Name, keyed by their Selection.Value, so
            // the dictionaries grow only as nodes are clicked.
            if (e.Node.TreeView != null)
            {
                Selection s;
                foreach (TreeNode item in e.Node.Nodes)
                {
                    // Every child must carry a Selection, since s.Value is read without a null
                    // check.
                    s = item.Tag as Selection;

                    // The comparisons use the Name values set in the designer, so renaming a tree
                    // control would stop its dictionary from filling.
                    if (e.Node.TreeView.Name == "treeViewFormula")
                    {
                        if (!LiftTreeDic.ContainsKey(s.Value))
                        {
                            LiftTreeDic.Add(s.Value, item);
                        }
                        else
                        {
                            LiftTreeDic[s.Value] = item;
                        }
                    }

                    if (e.Node.TreeView.Name == "treeViewModeSheet")
                    {
                        if (!ModuleTreeDic.ContainsKey(s.Value))
                        {
                            ModuleTreeDic.Add(s.Value, item);
                        }
                        else
                        {
                            ModuleTreeDic[s.Value] = item;
                        }
                    }

                    if (e.Node.TreeView.Name == "treeViewModeSheetFml")
                    {
                        if (!SheetTreeDic.ContainsKey(s.Value))
                        {
                            SheetTreeDic.Add(s.Value, item);
                        }
                        else
                        {
                            SheetTreeDic[s.Value] = item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 查询字典是否含有该ID
        /// </summary>
        /// <param name="TreeDic"></param>
        /// <param name="Id"></param>
        /// <returns></returns>
        private bool ContainsKey(Dictionary<string, TreeNode> TreeDic, string Id)
        {
            // Linear scan of the keys that returns false as soon as one equals Id and true when
            // none does; with keys {"7"} and Id "7" the result is false.
            foreach (string item in TreeDic.Keys)
            {
                if (item == Id)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 公式透视器 菜单展开前事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStripMSFml_Opening(object sender, CancelEventArgs e)
        {
            // Chooses the visible items by node type: the root shows find, a template shows open
            // template, a sheet shows open sheet and add, a formula shows only delete, any other
            // type none; the export item is never hidden.
            TreeNode tn = treeViewModeSheetFml.SelectedNode;
            if (tn == null) return;
            // A direct cast; every node in this tree is built with a Selection tag.
            Selection s = (Selection)tn.Tag;
            if (s == null) return;
            if (s.TypeFlag == "@TOPNODE")
            {
                ToolStripMenuItemFindMode.Visible = true;
                ToolStripMenuItemLookMode.Visible = false;
                ToolStripMenuItemLookSheet.Visible = false;
                ToolStripMenuItemAddFml.Visible = false;
                ToolStripMenuItemDelFml.Visible = false;
            }
            else if (s.TypeFlag == "@MODE")
            {
                ToolStripMenuItemFindMode.Visible = false;
                ToolStripMenuItemLookMode.Visible = true;
                ToolStripMenuItemLookSheet.Visible = false;
                ToolStripMenuItemAddFml.Visible = false;
                ToolStripMenuItemDelFml.Visible = false;
            }
            else if (s.TypeFlag == "@SHEET")
            {
                ToolStripMenuItemLookSheet.Visible = true;
                ToolStripMenuItemAddFml.Visible = true;

                ToolStripMenuItemFindMode.Visible = false;
                ToolStripMenuItemLookMode.Visible = false;
                ToolStripMenuItemDelFml.Visible = false;
            }
            else if (s.TypeFlag == "@FML")
            {
                ToolStripMenuItemDelFml.Visible = true;

                ToolStripMenuItemLookSheet.Visible = false;
                ToolStripMenuItemAddFml.Visible = false;
                ToolStripMenuItemFindMode.Visible = false;
                ToolStripMenuItemLookMode.Visible = false;
            }
            else
            {
                ToolStripMenuItemLookSheet.Visible = false;
                ToolStripMenuItemAddFml.Visible = false;
                ToolStripMenuItemFindMode.Visible = false;
                ToolStripMenuItemLookMode.Visible = false;
                ToolStripMenuItemDelFml.Visible = false;
            }
        }

        /// <summary>
        /// 公式查询器 菜单展开前事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStripSheet_Opening(object sender, CancelEventArgs e)
        {
            // Same mapping for the usage tree: the root shows auto-find, a template shows open
            // template, a sheet shows open sheet and add, a formula shows only delete; export
            // always stays visible.
            TreeNode tn = treeViewModeSheet.SelectedNode;
            if (tn == null) return;
            Selection s = (Selection)tn.Tag;
            if (s == null) return;
            if (s.TypeFlag == "@TOPNODE")
            {
                ToolStripMenuItemAutoFind.Visible = true;
                ToolStripMenuItemMode.Visible = false;
                ToolStripMenuItemSheet.Visible = false;
                ToolStripMenuItemAdd.Visible = false;
                ToolStripMenuItemClear.Visible = false;
            }
            else if (s.TypeFlag == "@MODE")
            {
                ToolStripMenuItemAutoFind.Visible = false;
                ToolStripMenuItemMode.Visible = true;
                ToolStripMenuItemSheet.Visible = false;
                ToolStripMenuItemAdd.Visible = false;
                ToolStripMenuItemClear.Visible = false;
            }
            else if (s.TypeFlag == "@SHEET")
            {
                ToolStripMenuItemAutoFind.Visible = false;
                ToolStripMenuItemMode.Visible = false;
                ToolStripMenuItemSheet.Visible = true;
                ToolStripMenuItemAdd.Visible = true;
                ToolStripMenuItemClear.Visible = false;
            }
            else if (s.TypeFlag == "@FML")
            {
                ToolStripMenuItemClear.Visible = true;
                ToolStripMenuItemAutoFind.Visible = false;
                ToolStripMenuItemMode.Visible = false;
                ToolStripMenuItemSheet.Visible = false;
                ToolStripMenuItemAdd.Visible = false;
            }
            else
            {

                ToolStripMenuItemAutoFind.Visible = false;
                ToolStripMenuItemMode.Visible = false;
                ToolStripMenuItemSheet.Visible = false;
                ToolStripMenuItemAdd.Visible = false;
                ToolStripMenuItemClear.Visible = false;
            }
        }

        /// <summary>
        /// 公式列表 菜单展开前事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStripFormula_Opening(object sender, CancelEventArgs e)
        {
            // Searching is offered only on the root; every node built by FormulaTreeName carries a
            // Selection, so s is not checked for null.
            TreeNode tn = treeViewFormula.SelectedNode;
            if (tn == null) return;
            Selection s = (Selection)tn.Tag;
            if (s.TypeFlag == "@TOPNODE")
            {

                ToolStripMenuItem.Visible = true;
            }
            else
            {

                ToolStripMenuItem.Visible = false;
            }

        }

        #endregion
    }
}
