/*
 * Fills TreeViews from the tree tables. Every node carries a Selection whose TypeFlag tells what
 * it stands for:
 * - GetSystemTree / GetTableTypeTree / GetSuchPageTree: table types (SYS_TBLTYPEDIC, SYS_TBLTYPE),
 *   tables (SYS_TABLES) and columns (SYS_COLUMNS);
 * - GetCodeStrucTree: the rows of a table nested by their codes;
 * - GetLocalSiteTree: local sites (SYS_USERSITE), project sorts (BIZ_CDS_PRJSORT), sheets
 *   (BIZ_CDR_PRJSHEET) and templates (BIZ_CDR_PRJMODE), as the IsDisp* flags ask;
 * - GetDocTree / GetDocTree_1 / GetDocTree_2: report folders (SYS_DOCTYPE, SYS_RPTTYPE);
 * - GetMainTree / GetBizTree: main flows (GLB_UISYSMAINFLOW) and businesses (SYS_SOLUTION,
 *   SYS_SOLFORLDR, SYS_SOLCONTENT);
 * - LoadTrees: a tree defined in SYS_TREES / SYS_TREEITEMS, one item per level; a node is named by
 *   its row's ID, the key its callers find it by, and reloads its children when code selects it.
 * A child's code starts with its parent's code, so rows are nested by code prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 业务树
    /// </summary>
    public partial class BizTrees
    {
        /// <summary>
        /// Empty by default. The second constructor stores its argument trimmed and upper-cased.
        /// AddPrjSorts only compares it with "PRJSORT", so any other value, "TEMPLET" included,
        /// lets sheets and templates appear under project sorts.
        /// </summary>
        private readonly string _TreeType = "";
        /// <summary>
        /// 当前用户
        /// </summary>
        public string _UserName = ClientLoginInfos.ClientLoginInfo.UserName;
        /// <summary>
        /// 是否允许拖动节点调整同级顺序（工程类别）
        /// </summary>
        public bool AllowSortDrag = false;
        /// <summary>
        /// 编码结构树的部门下是否显示其人员（@PSNNODE，BIZ_PSN_BASEINFO.OFDEP 为部门编码）
        /// </summary>
        public bool _isDispPeople = false;
        /// <summary>
        /// 是否显示工作清单节点
        /// </summary>
        public bool IsDispWorkList = false;
        /// <summary>
        /// 是否显示工作清单的清单节点
        /// </summary>
        public bool IsDispWorkListList = false;
        /// <summary>
        /// 本地站点树是否显示工程类别（为 false 时站点下没有节点）
        /// </summary>
        public bool IsDispPrjSort = true;
        /// <summary>
        /// 本地站点树的工程类别下是否显示表单 @SHEET
        /// </summary>
        public bool IsDispSheet = false;
        /// <summary>
        /// 本地站点树的工程类别下是否显示模板 @TEMPLET
        /// </summary>
        public bool IsDispTemplet = false;
        /// <summary>
        /// 是否允许拖动表单调整同级顺序
        /// </summary>
        public bool AllowSheetDrag = false;
        /// <summary>
        /// 是否允许拖动模板调整同级顺序
        /// </summary>
        public bool AllowTemplateDrag = false;

        /// <summary>
        /// Leaves the tree type empty, which behaves like any type other than PRJSORT.
        /// </summary>
        public BizTrees()
        {
        }
        /// <summary>
        /// TreeType：PRJSORT 只到工程类别，TEMPLET 或空时含表单
        /// </summary>
        public BizTrees(string TreeType)
        {
            // A null argument becomes "", and " prjsort " becomes "PRJSORT".
            _TreeType = TreeType == null ? "" : TreeType.Trim().ToUpper();
        }

        #region 公共
        private static string Text(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, and null
            // becomes "". For example, O'Neil becomes O''Neil.
            return value == null ? "" : value.Replace("'", "''");
        }
        private static string Field(DataRow row, string col)
        {
            // Returns "" when the row's table has no such column, so optional columns such as ID
            // on rows of arbitrary tables don't throw.
            return row.Table.Columns.Contains(col) ? row[col].ToString() : "";
        }
        private static Selection NewSelection(string TypeFlag, string ID, string Code, string Text, string Description)
        {
            Selection sel = new Selection();
            sel.TypeFlag = TypeFlag;
            sel.ID = ID;
            sel.Code = Code;
            sel.Text = Text;
            sel.Description = Description;
            // Value starts as the code. Callers that need something else, like AddColumns or
            // AddItems, overwrite it afterwards.
            sel.Value = Code;
            return sel;
        }
        private static TreeNode NewNode(string Text, Selection sel, Action<TreeNode> Loader)
        {
            // An empty display text falls back to the selection's code. Loader is the code that
            // fills this node's children. It is handed with the node to BizTreeNode.New, and this
            // file calls BizTreeNode.Reload on nodes that have one.
            return BizTreeNode.New(Text == "" ? sel.Code : Text, sel, Loader);
        }
        /// <summary>
        /// 清空树，加入根节点并载入其下级
        /// </summary>
        private static TreeNode SetRoot(TreeView tree, TreeNode root)
        {
            // Hook is called on every load before the nodes are replaced. The existing nodes are
            // then cleared so the new root is the only top-level node.
            BizTreeNode.Hook(tree);
            tree.Nodes.Clear();
            tree.Nodes.Add(root);
            // Reload is what runs the root's loader here, so the first level exists before the
            // root is expanded.
            BizTreeNode.Reload(root);
            root.Expand();
            return root;
        }
        /// <summary>
        /// 按编码前缀嵌套：行按编码排序，编码以前一节点编码开头的挂在其下
        /// </summary>
        private static List<TreeNode> AddByCode(TreeNode parent, DataRow[] rows, string CodeCol, Func<DataRow, TreeNode> make)
        {
            // Nodes are placed by a stack that holds the path from the outermost open node down to
            // the last node added.
            List<TreeNode> added = new List<TreeNode>();
            Stack<TreeNode> path = new Stack<TreeNode>();
            foreach (DataRow row in rows)
            {
                string code = row[CodeCol].ToString();
                // Pops until the top of the stack is a strict code prefix of this row, meaning
                // this code starts with the top's code and is longer. Trace with codes 01, 0101,
                // 0102, 02: 01 goes under parent and 0101 under 01; for 0102 the top 0101 is
                // popped and it goes under 01; for 02 both are popped and it goes under parent.
                // Rows must already be sorted by code, and a duplicate code becomes a sibling
                // because it is not longer.
                while (path.Count > 0 && !(code.StartsWith(((Selection)path.Peek().Tag).Code) && code.Length > ((Selection)path.Peek().Tag).Code.Length))
                    path.Pop();
                // The node is built before it is placed. It goes under the surviving stack top or,
                // when the stack is empty, directly under parent.
                TreeNode node = make(row);
                (path.Count > 0 ? path.Peek().Nodes : parent.Nodes).Add(node);
                // Pushed so that following rows with longer codes can nest beneath it.
                path.Push(node);
                added.Add(node);
            }
            // The list holds every created node in row order, nested ones included, not only the
            // direct children of parent.
            return added;
        }
        private static DataRow[] Rows(string sql)
        {
            DataTable dt = DACClient.GetDataTable(sql);
            // A null table gives an empty array, so callers iterate without a null check. Select()
            // with no filter returns all rows.
            return dt == null ? new DataRow[0] : dt.Select();
        }
        private static DataTable CacheTable(string TableName)
        {
            // Null when the cached dictionary hasn't been set. The DataTableCollection indexer
            // also yields null for a name it doesn't contain.
            return Cache.TableDictionary == null ? null : Cache.TableDictionary.Tables[TableName];
        }
        #endregion

        #region 表和列
        /// <summary>
        /// 系统表树：@TOPNODE、表类型 @TYPETREE、表 @TABLENAME，ShowColumns 时含列 @TREENODE
        /// </summary>
        public void GetSystemTree(TreeView tree, bool ShowColumns)
        {
            Selection sel = NewSelection("@TOPNODE", "", "", "系统表", "系统表");
            // With ShowColumns false the column flag is null, so TableNode gives table nodes no
            // loader and they stay leaves.
            SetRoot(tree, NewNode("系统表", sel, delegate (TreeNode n) { AddTableTypes(n, "@TYPETREE", "@TABLENAME", ShowColumns ? "@TREENODE" : null); }));
        }
        /// <summary>
        /// 数据字典树：@TOPNODE、表类型 @TABLETYPE、表 @TABLE、列 @COLUMN
        /// </summary>
        public void GetTableTypeTree(TreeView tree)
        {
            Selection sel = NewSelection("@TOPNODE", "", "", "数据字典", "数据字典");
            // Same structure as the system tree but with different flags, and with columns always
            // shown.
            SetRoot(tree, NewNode("数据字典", sel, delegate (TreeNode n) { AddTableTypes(n, "@TABLETYPE", "@TABLE", "@COLUMN"); }));
        }
        /// <summary>
        /// 一个表及其各列（@TABLENAME、@TREENODE）
        /// </summary>
        public void GetSuchPageTree(TreeView tree, string TableName)
        {
            // Looks up the table's row in the cached SYS_TABLES. If none matches, TableNode
            // receives null and uses the name as description and an empty ID.
            DataRow[] rows = CacheTable("SYS_TABLES").Select("TABLENAME = '" + Text(TableName) + "'");
            // The table node itself becomes the root, so its loader lists the columns directly
            // beneath it.
            SetRoot(tree, TableNode(rows.Length > 0 ? rows[0] : null, TableName, "@TABLENAME", "@TREENODE"));
        }
        /// <summary>
        /// 表类型（SYS_TBLTYPEDIC，按编码嵌套）及其下的表（SYS_TBLTYPE 给出表的类型）；没有类型的表挂在根下
        /// </summary>
        private void AddTableTypes(TreeNode root, string TypeFlag, string TableFlag, string ColumnFlag)
        {
            DataTable tables = CacheTable("SYS_TABLES");
            // Builds a map from upper-cased table name to type code, so lookups ignore the case of
            // the name. If a table appears twice in SYS_TBLTYPE, the last row wins.
            DataRow[] typeOfTable = Rows("select * from SYS_TBLTYPE");
            Dictionary<string, string> tableType = new Dictionary<string, string>();
            foreach (DataRow row in typeOfTable)
                tableType[row["TBLNAME"].ToString().ToUpper()] = row["TBLTYPE"].ToString();
            // Maps type code to node and is filled while type rows are nested, so tables can be
            // attached to their type afterwards. Type nodes get no loader; their children come
            // only from the table loop below.
            Dictionary<string, TreeNode> typeNodes = new Dictionary<string, TreeNode>();
            AddByCode(root, Rows("select * from SYS_TBLTYPEDIC order by CODE"), "CODE", delegate (DataRow row)
            {
                Selection sel = NewSelection(TypeFlag, Field(row, "ID"), Field(row, "CODE"), Field(row, "DESCRIPTION"), Field(row, "DESCRIPTION"));
                TreeNode node = NewNode(sel.Text, sel, null);
                typeNodes[sel.Code] = node;
                return node;
            });
            foreach (DataRow row in tables.Select("", "TABLENAME"))
            {
                string name = row["TABLENAME"].ToString();
                string type;
                // A table whose type is unknown, or whose type code has no node from
                // SYS_TBLTYPEDIC, is put directly under the root.
                TreeNode parent = tableType.TryGetValue(name.ToUpper(), out type) && typeNodes.ContainsKey(type) ? typeNodes[type] : root;
                TreeNode table = TableNode(row, name, TableFlag, ColumnFlag);
                parent.Nodes.Add(table);
                // Reloaded right after it is added, so each table's loader, which loads its
                // columns when a column flag was given, runs during the same load.
                BizTreeNode.Reload(table);
            }
        }
        /// <summary>
        /// Builds one table node from its SYS_TABLES row, or from the name alone when the row is
        /// null.
        /// </summary>
        private static TreeNode TableNode(DataRow row, string TableName, string TableFlag, string ColumnFlag)
        {
            // The description falls back to the table name when the row is missing or its
            // DESCRIPTION is empty.
            string desc = row == null || row["DESCRIPTION"].ToString() == "" ? TableName : row["DESCRIPTION"].ToString();
            Selection sel = NewSelection(TableFlag, row == null ? "" : row["ID"].ToString(), TableName, TableName, desc);
            // Value1 carries the table type from SYS_TABLES, and is empty without a row.
            sel.Value1 = row == null ? "" : row["TABLETYPE"].ToString();
            // The loader captures the name and description so column nodes can carry them. A null
            // column flag means no loader.
            return NewNode(desc, sel, ColumnFlag == null ? (Action<TreeNode>)null : delegate (TreeNode n) { AddColumns(n, TableName, desc, ColumnFlag); });
        }
        /// <summary>
        /// 表的各列。@COLUMN：Value 列名，Value3 表名，Value4 表描述；@TREENODE：Text 列名，Value 表名，Value1 类型，Value2 小数位
        /// </summary>
        private static void AddColumns(TreeNode tableNode, string TableName, string TableDesc, string ColumnFlag)
        {
            // Columns come from the cached SYS_COLUMNS in COLORDER order.
            foreach (DataRow row in CacheTable("SYS_COLUMNS").Select("TABLENAME = '" + Text(TableName) + "'", "COLORDER"))
            {
                string col = row["COLNAME"].ToString();
                string desc = row["DESCRIPTION"].ToString() == "" ? col : row["DESCRIPTION"].ToString();
                Selection sel = NewSelection(ColumnFlag, row["ID"].ToString(), col, col, desc);
                // Only "@COLUMN" keeps the column name in Value and adds the table name and
                // description in Value3 and Value4. Every other flag, such as "@TREENODE",
                // replaces Value with the table name and adds column type and decimals.
                if (ColumnFlag == "@COLUMN")
                {
                    sel.Value3 = TableName;
                    sel.Value4 = TableDesc;
                }
                else
                {
                    sel.Value = TableName;
                    sel.Value1 = row["COLTYPE"].ToString();
                    sel.Value2 = row["DECIMALLEN"].ToString();
                }
                int length;
                // A non-numeric or empty COLLENGHT gives a length of 0.
                sel.Length = int.TryParse(row["COLLENGHT"].ToString(), out length) ? length : 0;
                tableNode.Nodes.Add(NewNode(desc, sel, null));
            }
        }
        #endregion

        #region 编码结构
        /// <summary>
        /// 表中各行按编码嵌套的树：根 @TOPNODE（编码为空），各行 @CODENODE（Code 编码，Text、Description 描述）；
        /// 各节点的 Value5、Value4 为表名和编码列（人员各屏由此取编码级次）
        /// </summary>
        public void GetCodeStrucTree(TreeView tree, string TableName, string CodeCol, string DescCol)
        {
            // The root title is the table's description from BizCommon.
            string title = Cyroto.Client.BizCommon.GetTableDesc(TableName);
            // Every node in this tree, root and people included, is built through this helper, so
            // each carries the table name in Value5 and the code column in Value4.
            Func<string, string, string, string, Selection> codeSelection = delegate (string TypeFlag, string ID, string Code, string Text)
            {
                Selection sel = NewSelection(TypeFlag, ID, Code, Text, Text);
                sel.Value5 = TableName;
                sel.Value4 = CodeCol;
                return sel;
            };
            Selection root = codeSelection("@TOPNODE", "", "", title);
            SetRoot(tree, NewNode(title, root, delegate (TreeNode n)
            {
                // The table and code column are put into the SQL as given. Ordering by the code
                // column is what lets AddByCode nest the rows.
                List<TreeNode> nodes = AddByCode(n, Rows("select * from " + TableName + " order by " + CodeCol), CodeCol, delegate (DataRow row)
                {
                    Selection sel = codeSelection("@CODENODE", Field(row, "ID"), row[CodeCol].ToString(), row[DescCol].ToString());
                    return NewNode(sel.Text, sel, null);
                });
                // Without the people flag the loader stops after the code rows.
                if (!_isDispPeople)
                    return;
                // People are read once per load, in CODE order, and matched in memory below.
                DataRow[] people = Rows("select ID, CODE, NAME, OFDEP from BIZ_PSN_BASEINFO order by CODE");
                // Each code node, nested ones included, is compared with every person, and a
                // person is added under every node whose code equals OFDEP. For n nodes and p
                // people this makes n×p comparisons.
                foreach (TreeNode dep in nodes)
                    foreach (DataRow psn in people)
                        if (psn["OFDEP"].ToString() == ((Selection)dep.Tag).Code)
                            dep.Nodes.Add(NewNode(psn["NAME"].ToString(), codeSelection("@PSNNODE", Field(psn, "ID"), psn["CODE"].ToString(), psn["NAME"].ToString()), null));
            }));
        }
        #endregion

        #region 本地站点
        /// <summary>
        /// 本地站点树：@TOPNODE、站点 @USERSITE、工程类别 @PRJSORT；类型不是 PRJSORT 时按 IsDispSheet、
        /// IsDispTemplet 含表单 @SHEET、模板 @TEMPLET
        /// </summary>
        public void GetLocalSiteTree(TreeView tree)
        {
            Selection root = NewSelection("@TOPNODE", "", "", "本地站点", "本地站点");
            SetRoot(tree, NewNode("本地站点", root, delegate (TreeNode n)
            {
                // Only sites with SCSV = 0 are listed. Sites carry an empty code, so they are
                // added directly rather than nested by code.
                foreach (DataRow site in Rows("SELECT * FROM SYS_USERSITE WHERE SCSV = 0"))
                {
                    string scst = site["SCST"].ToString();
                    Selection sel = NewSelection("@USERSITE", site["ID"].ToString(), "", site["SITENAME"].ToString(), site["SITENAME"].ToString());
                    sel.Value1 = scst;
                    // The site text falls back to SCST because NewNode's own fallback would use
                    // the empty code. When IsDispPrjSort is false, the site gets no loader and
                    // stays empty.
                    TreeNode siteNode = NewNode(sel.Text == "" ? scst : sel.Text, sel, !IsDispPrjSort ? (Action<TreeNode>)null : delegate (TreeNode s) { AddPrjSorts(s, scst, ""); });
                    n.Nodes.Add(siteNode);
                    // Reload runs the site's loader now, so its project sorts load in the same
                    // pass.
                    BizTreeNode.Reload(siteNode);
                }
            }));
            // Drag handlers are attached only when at least one kind of node may be reordered.
            // DragTable later decides which kinds may be dragged.
            if (AllowSortDrag || AllowSheetDrag || AllowTemplateDrag)
            {
                tree.AllowDrop = true;
                tree.ItemDrag += Tree_ItemDrag;
                tree.DragOver += Tree_DragOver;
                tree.DragDrop += Tree_DragDrop;
            }
        }
        /// <summary>
        /// 站点下 ParentCode 之下的工程类别（ParentCode 为空时为全部），同级按 DISPORDER
        /// </summary>
        private void AddPrjSorts(TreeNode parent, string Site, string ParentCode)
        {
            string sql = "select * from BIZ_CDS_PRJSORT where SCST = '" + Text(Site) + "'";
            // With a parent code, only strict descendants are fetched: codes that start with it
            // but don't equal it. For example, ParentCode 01 selects 0101 and 010101 but neither
            // 01 nor 02.
            if (ParentCode != "")
                sql += " and CODE like '" + Text(ParentCode) + "%' and CODE <> '" + Text(ParentCode) + "'";
            List<TreeNode> nodes = AddByCode(parent, Rows(sql + " order by CODE"), "CODE", delegate (DataRow row)
            {
                Selection sel = NewSelection("@PRJSORT", row["ID"].ToString(), row["CODE"].ToString(), row["PRJSORT"].ToString(), row["PRJSORT"].ToString());
                sel.Value1 = row["SCST"].ToString();
                sel.Value2 = row["SCDL"].ToString();
                sel.Value3 = row["DISPORDER"].ToString();
                string code = sel.Code;
                // Each sort's loader reloads the sorts under its own code for the same site. The
                // code is copied into a local so each closure keeps its own value.
                return NewNode(sel.Text, sel, delegate (TreeNode s) { AddPrjSorts(s, Site, code); });
            });
            // When the tree type is PRJSORT, sheets and templates are never added, whatever the
            // flags say.
            if (_TreeType != "PRJSORT")
            {
                // The nodes list includes nested sorts, so sorts at every depth get their sheets
                // and templates.
                foreach (TreeNode node in nodes)
                {
                    if (IsDispSheet)
                        AddItems(node, "BIZ_CDR_PRJSHEET", "@SHEET");
                    if (IsDispTemplet)
                        AddItems(node, "BIZ_CDR_PRJMODE", "@TEMPLET");
                }
            }
            // AddByCode leaves siblings in code order, and this step then reorders the project
            // sorts by DISPORDER.
            SortByOrder(parent);
        }
        /// <summary>
        /// 工程类别下的表单（BIZ_CDR_PRJSHEET）或模板（BIZ_CDR_PRJMODE），按 DISPORDER
        /// </summary>
        private static void AddItems(TreeNode node, string TableName, string TypeFlag)
        {
            // Sheets or templates are matched to the sort node's code through their PRJSORT
            // column.
            string code = ((Selection)node.Tag).Code;
            foreach (DataRow row in Rows("select * from " + TableName + " where PRJSORT = '" + Text(code) + "' order by DISPORDER"))
            {
                // Text is the MODE column. Value is then overwritten from the code to SHEETID, and
                // Value1 holds the site.
                Selection sel = NewSelection(TypeFlag, row["ID"].ToString(), row["CODE"].ToString(), row["MODE"].ToString(), row["MODE"].ToString());
                sel.Value1 = row["SCST"].ToString();
                sel.Value = row["SHEETID"].ToString();
                node.Nodes.Add(NewNode(sel.Text, sel, null));
            }
        }
        /// <summary>
        /// 同级工程类别按 DISPORDER 排序（其余节点在后）
        /// </summary>
        private static void SortByOrder(TreeNode parent)
        {
            // Only @PRJSORT children are collected and reordered. Other children keep their
            // relative order and end up after them, and each sort's own children are sorted first
            // by recursion.
            List<TreeNode> sorts = new List<TreeNode>();
            foreach (TreeNode node in parent.Nodes)
            {
                Selection sel = node.Tag as Selection;
                if (sel != null && sel.TypeFlag == "@PRJSORT")
                {
                    sorts.Add(node);
                    SortByOrder(node);
                }
            }
            List<TreeNode> sorted = new List<TreeNode>(sorts);
            // Sorts ascending by DISPORDER parsed from Value3. List.Sort is not stable, so sorts
            // with the same order may swap places.
            sorted.Sort(delegate (TreeNode a, TreeNode b) { return Order(a).CompareTo(Order(b)); });
            // Moves sorted[i] to position i when it isn't already there. Example: children [S(3),
            // sheet, S(1)] sort to [S1, S3]. At i=0, S1 moves to the front, giving [S1, S3,
            // sheet]; at i=1 the node already matches.
            for (int i = 0; i < sorted.Count; i++)
            {
                if (parent.Nodes[i] != sorted[i])
                {
                    sorted[i].Remove();
                    parent.Nodes.Insert(i, sorted[i]);
                }
            }
        }
        private static double Order(TreeNode node)
        {
            double d;
            // An empty or non-numeric DISPORDER sorts last. Parsing uses the current culture.
            return double.TryParse(((Selection)node.Tag).Value3, out d) ? d : double.MaxValue;
        }
        private void Tree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            // A drag starts only for node types DragTable allows; other nodes ignore the drag
            // gesture.
            if (node != null && node.Tag is Selection && DragTable(((Selection)node.Tag).TypeFlag) != null)
                ((TreeView)sender).DoDragDrop(node, DragDropEffects.Move);
        }
        /// <summary>
        /// 允许拖动的节点类型所在的表；不允许拖动时为 null
        /// </summary>
        private string DragTable(string TypeFlag)
        {
            if (TypeFlag == "@PRJSORT" && AllowSortDrag)
                return "BIZ_CDS_PRJSORT";
            if (TypeFlag == "@SHEET" && AllowSheetDrag)
                return "BIZ_CDR_PRJSHEET";
            if (TypeFlag == "@TEMPLET" && AllowTemplateDrag)
                return "BIZ_CDR_PRJMODE";
            return null;
        }
        private void Tree_DragOver(object sender, DragEventArgs e)
        {
            // Accepts any dragged TreeNode while hovering. The checks on parent and type are left
            // to the drop.
            e.Effect = e.Data.GetDataPresent(typeof(TreeNode)) ? DragDropEffects.Move : DragDropEffects.None;
        }
        /// <summary>
        /// 拖到同级的同类节点上：放到它的位置，并按新顺序写回同级同类节点的 DISPORDER
        /// </summary>
        private void Tree_DragDrop(object sender, DragEventArgs e)
        {
            TreeView tree = (TreeView)sender;
            TreeNode dragged = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            TreeNode target = tree.GetNodeAt(tree.PointToClient(new System.Drawing.Point(e.X, e.Y)));
            // Drops are ignored outside a node, onto the dragged node itself, or onto a node with
            // another parent, so nodes move only among siblings.
            if (dragged == null || target == null || target == dragged || target.Parent != dragged.Parent)
                return;
            string flag = ((Selection)dragged.Tag).TypeFlag;
            // The target must be the same kind of node; for example, a sheet can be dropped only
            // onto another sheet.
            if (!(target.Tag is Selection) || ((Selection)target.Tag).TypeFlag != flag)
                return;
            TreeNode parent = dragged.Parent;
            // The target index is read before the dragged node is removed. With siblings [A,B,C],
            // dropping A on C gives index 2; removal leaves [B,C], and inserting at 2 gives
            // [B,C,A]. Dropping C on A gives [C,A,B].
            int index = target.Index;
            dragged.Remove();
            parent.Nodes.Insert(index, dragged);
            List<string> sqls = new List<string>();
            int order = 0;
            // Renumbers the siblings of the dragged kind as 1, 2, 3 in their new order, skipping
            // other kinds, and builds one update per node.
            foreach (TreeNode node in parent.Nodes)
            {
                Selection sel = node.Tag as Selection;
                if (sel == null || sel.TypeFlag != flag)
                    continue;
                order++;
                // Only project sorts keep their order in Value3, which SortByOrder reads. Sheet
                // and template selections aren't updated here.
                if (flag == "@PRJSORT")
                    sel.Value3 = order.ToString();
                sqls.Add("update " + DragTable(flag) + " set DISPORDER = '" + order + "' where ID = '" + Text(sel.ID) + "'");
            }
            // All updates are sent in one call, after the tree has already changed on screen.
            DACClient.ExcuteCommands(sqls.ToArray());
            // Reselects the moved node.
            tree.SelectedNode = dragged;
        }
        #endregion

        #region 报表目录
        /// <summary>
        /// 报表目录树（SYS_DOCTYPE）：@TOPNODE、目录 @TYPENODE
        /// </summary>
        public void GetDocTree(TreeView tree, string DocType)
        {
            // Loads every folder of SYS_DOCTYPE under a root titled with the report directory
            // name.
            LoadTypeTree(tree, "SYS_DOCTYPE", "报表目录", "");
        }
        /// <summary>
        /// 报表目录树（只读浏览用）
        /// </summary>
        public void GetDocTree_1(TreeView tree, string DocType)
        {
            // Builds the same tree as GetDocTree.
            LoadTypeTree(tree, "SYS_DOCTYPE", "报表目录", "");
        }
        /// <summary>
        /// 报表类别树（SYS_RPTTYPE）；StartID 给出时以该类别为根
        /// </summary>
        public void GetDocTree_2(TreeView tree)
        {
            // Without a start ID the whole SYS_RPTTYPE table is loaded.
            LoadTypeTree(tree, "SYS_RPTTYPE", "报表类别", "");
        }
        public void GetDocTree_2(TreeView tree, string StartID)
        {
            LoadTypeTree(tree, "SYS_RPTTYPE", "报表类别", StartID);
        }
        private void LoadTypeTree(TreeView tree, string TableName, string Title, string StartID)
        {
            Selection root = NewSelection("@TOPNODE", "", "", Title, Title);
            // When StartID names an existing row, that row replaces the top node as root. An ID
            // that isn't found falls back to the full tree.
            if (!string.IsNullOrEmpty(StartID))
            {
                DataRow[] start = Rows("select * from " + TableName + " where ID = '" + Text(StartID) + "'");
                if (start.Length > 0)
                {
                    root = NewSelection("@TYPENODE", StartID, start[0]["CODE"].ToString(), start[0]["DESCRIPTION"].ToString(), start[0]["DESCRIPTION"].ToString());
                    Title = root.Text;
                }
            }
            // Copied to a local for the loader. It is empty for the top node, so all rows load;
            // with a root code like 02, only strict descendants such as 0201 load.
            string rootCode = root.Code;
            SetRoot(tree, NewNode(Title, root, delegate (TreeNode n)
            {
                string sql = "select * from " + TableName + (rootCode == "" ? "" : " where CODE like '" + Text(rootCode) + "%' and CODE <> '" + Text(rootCode) + "'");
                AddByCode(n, Rows(sql + " order by CODE"), "CODE", delegate (DataRow row)
                {
                    Selection sel = NewSelection("@TYPENODE", row["ID"].ToString(), row["CODE"].ToString(), row["DESCRIPTION"].ToString(), row["DESCRIPTION"].ToString());
                    return NewNode(sel.Text, sel, null);
                });
            }));
            // After loading, reselects the folder last stored for this user by setNodeRpt. Nothing
            // happens if none was stored or its ID isn't in the tree.
            string last = Cache.CustomCache[RptNodeKey(_UserName)] as string;
            if (!string.IsNullOrEmpty(last))
                SelectByID(tree.Nodes, last, tree);
        }
        private static string RptNodeKey(string UserName)
        {
            // Keyed per user, so CustomCache keeps each user's last folder separately.
            return "@RPTNODE_" + UserName;
        }
        /// <summary>
        /// Depth-first search that stops at the first node whose Selection has the ID. It returns
        /// true when the node or any descendant matches.
        /// </summary>
        private static bool SelectByID(TreeNodeCollection nodes, string ID, TreeView tree)
        {
            foreach (TreeNode node in nodes)
            {
                Selection sel = node.Tag as Selection;
                if ((sel != null && sel.ID == ID) || SelectByID(node.Nodes, ID, tree))
                {
                    // Selection happens on the way back up, so the deepest match is considered
                    // first. Trace with nothing selected: the match is selected, then each
                    // ancestor sees that the selected path starts with its own path and leaves the
                    // selection on the match. A node that is expanded, or already contains the
                    // selected node, doesn't take the selection.
                    if (tree.SelectedNode == null || !(node.IsExpanded || tree.SelectedNode.FullPath.StartsWith(node.FullPath)))
                        tree.SelectedNode = node;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 记下用户当前浏览的报表目录，下次载入目录树时选中它
        /// </summary>
        public void setNodeRpt(TreeNode Node, string UserName)
        {
            Selection sel = Node == null ? null : Node.Tag as Selection;
            // Stores the ID, or null when there is no node or it has no Selection, which clears
            // the remembered folder.
            Cache.CustomCache[RptNodeKey(UserName)] = sel == null ? null : sel.ID;
        }
        #endregion

        #region 流程和业务
        /// <summary>
        /// 主流程树（GLB_UISYSMAINFLOW，按编码嵌套）：根 @MAINTREE，各流程 @MAINFLOW（Code 编码，Text 名称）
        /// </summary>
        public void GetMainTree(TreeView tree)
        {
            Selection root = NewSelection("@MAINTREE", "", "", "主流程", "主流程");
            // Flows are nested by code under the root. Text is NAME and Description is
            // DESCRIPTION.
            SetRoot(tree, NewNode("主流程", root, delegate (TreeNode n)
            {
                AddByCode(n, Rows("select * from GLB_UISYSMAINFLOW order by CODE"), "CODE", delegate (DataRow row)
                {
                    Selection sel = NewSelection("@MAINFLOW", row["ID"].ToString(), row["CODE"].ToString(), row["NAME"].ToString(), row["DESCRIPTION"].ToString());
                    return NewNode(sel.Text, sel, null);
                });
            }));
        }
        /// <summary>
        /// 业务树：方案 @SOLUTION、目录 @FOLDER、业务 @BIZ（Flag 为 "1"，ID 为业务ID）
        /// </summary>
        public static void GetBizTree(TreeView tree)
        {
            // Static and eager: all three levels are loaded here with nested queries, and no node
            // has a loader.
            BizTreeNode.Hook(tree);
            tree.Nodes.Clear();
            // Runs one query per solution for its folders and one per folder for its businesses,
            // each ordered by ORDERINDEX.
            foreach (DataRow solution in Rows("select * from SYS_SOLUTION order by NAME"))
            {
                Selection sel = NewSelection("@SOLUTION", solution["ID"].ToString(), "", solution["NAME"].ToString(), solution["NAME"].ToString());
                // Flag "0" marks solutions and folders; businesses get "1".
                sel.Flag = "0";
                TreeNode sNode = NewNode(sel.Text, sel, null);
                tree.Nodes.Add(sNode);
                foreach (DataRow folder in Rows("select * from SYS_SOLFORLDR where OFSOLUTION = '" + Text(sel.ID) + "' order by ORDERINDEX"))
                {
                    Selection fSel = NewSelection("@FOLDER", folder["ID"].ToString(), folder["CODE"].ToString(), folder["NAME"].ToString(), folder["NAME"].ToString());
                    fSel.Flag = "0";
                    TreeNode fNode = NewNode(fSel.Text, fSel, null);
                    sNode.Nodes.Add(fNode);
                    foreach (DataRow biz in Rows("select * from SYS_SOLCONTENT where OFFOLDER = '" + Text(fSel.ID) + "' order by ORDERINDEX"))
                    {
                        // For businesses the code is NAME and the text is DESCRIPTION. The node
                        // shows NAME when the description is empty.
                        Selection bSel = NewSelection("@BIZ", biz["ID"].ToString(), biz["NAME"].ToString(), biz["DESCRIPTION"].ToString(), biz["DESCRIPTION"].ToString());
                        bSel.Flag = "1";
                        fNode.Nodes.Add(NewNode(bSel.Text == "" ? bSel.Code : bSel.Text, bSel, null));
                    }
                }
            }
        }
        #endregion

        #region 定义的树
        /// <summary>
        /// 按 SYS_TREES / SYS_TREEITEMS 中名为 TreeName 的定义载入树，根节点文本取树的描述
        /// </summary>
        public void LoadTrees(TreeView tree, string TreeName)
        {
            // The root text comes from the tree's description, with no code prefix.
            LoadTrees(tree, TreeName, null, "");
        }
        /// <summary>
        /// 按定义载入树，根节点文本为 TopText
        /// </summary>
        public void LoadTrees(TreeView tree, string TreeName, string TopText)
        {
            LoadTrees(tree, TreeName, TopText, "");
        }
        /// <summary>
        /// 按定义载入树，第一级只取编码以 TopCode 开头的行
        /// </summary>
        public void LoadTreesByTopCode(TreeView tree, string TreeName, string TopCode)
        {
            // TopCode 01, for example, limits the first level to codes like 0101 and excludes 01
            // itself.
            LoadTrees(tree, TreeName, null, TopCode);
        }
        private void LoadTrees(TreeView tree, string TreeName, string TopText, string TopCode)
        {
            // Starts at the first item and replaces any existing nodes.
            LoadDefinedTree(tree, TreeName, TopText, TopCode, 0, false);
        }
        /// <summary>
        /// 按定义载入树：从第 StartIndex 项开始，KeepNodes 时保留树中已有的节点
        /// </summary>
        protected void LoadDefinedTree(TreeView tree, string TreeName, string TopText, string TopCode, int StartIndex, bool KeepNodes)
        {
            // Tree definitions and items are read from the cached tables.
            DataRow[] trees = CacheTable("SYS_TREES").Select("TREENAME = '" + Text(TreeName) + "'");
            if (TopText == null)
                TopText = trees.Length > 0 && trees[0]["DESCRIPTION"].ToString() != "" ? trees[0]["DESCRIPTION"].ToString() : TreeName;
            List<TreeItem> items = new List<TreeItem>();
            foreach (DataRow row in CacheTable("SYS_TREEITEMS").Select("TREENAME = '" + Text(TreeName) + "'"))
                items.Add(new TreeItem(row));
            // Items are ordered by their ODER value, and index 0 is the first level. Unparseable
            // values count as 0, and ties may come out in any order.
            items.Sort(delegate (TreeItem a, TreeItem b) { return a.Order.CompareTo(b.Order); });
            // The root's code is TopCode. Its loader starts at StartIndex with an empty connect
            // value and TopCode as prefix.
            Selection root = NewSelection("@TOPNODE", "", TopCode, TopText, TopText);
            TreeNode rootNode = NewNode(TopText, root, delegate (TreeNode n) { AddItemRows(n, items, StartIndex, "", TopCode); });
            // Removed before it is added, so repeated loads leave a single subscription per tree.
            tree.AfterSelect -= DefinedTree_AfterSelect;
            tree.AfterSelect += DefinedTree_AfterSelect;
            // With KeepNodes the root is appended beside existing roots instead of clearing the
            // tree. The steps otherwise match SetRoot.
            if (KeepNodes)
            {
                BizTreeNode.Hook(tree);
                tree.Nodes.Add(rootNode);
                BizTreeNode.Reload(rootNode);
                rootNode.Expand();
            }
            else
            {
                SetRoot(tree, rootNode);
            }
        }
        /// <summary>
        /// 由代码选中节点（如先置空再选中）时重新载入其下级，新加的行随之显示；用户点选不重载，
        /// 带勾选框的树也不重载（显示时自动选中首节点，重载会丢掉已勾选的状态）
        /// </summary>
        private static void DefinedTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Unknown is the action for a selection made by code rather than by mouse or keyboard,
            // and only that kind of selection reloads the node's children.
            if (e.Action == TreeViewAction.Unknown && !e.Node.TreeView.CheckBoxes)
                BizTreeNode.Reload(e.Node);
        }
        /// <summary>
        /// Walks up the ancestors. A node that was removed, or lies under a removed node, never
        /// reaches Parent and returns false.
        /// </summary>
        private static bool Under(TreeNode Node, TreeNode Parent)
        {
            for (TreeNode n = Node.Parent; n != null; n = n.Parent)
            {
                if (n == Parent)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 载入定义的树时，节点是否加入（默认都加入）
        /// </summary>
        protected virtual bool AcceptNode(TreeNode Node)
        {
            // Override to drop nodes. A rejected node is removed with its subtree before its next
            // level is loaded.
            return true;
        }
        /// <summary>
        /// 载入定义的树时，一级节点加入之后
        /// </summary>
        protected virtual void NodesLoaded(TreeNode Parent, List<TreeNode> Nodes)
        {
        }

        /// <summary>
        /// SYS_TREEITEMS 的一行：编码列、描述列、排序列为"表.列"，关系字段为"表.列"（其值等于上级节点的编码）
        /// 或"表.列=上级表.上级列"（其值等于上级行该列的值），标记为节点的 TypeFlag
        /// </summary>
        private class TreeItem
        {
            /// <summary>
            /// Table comes from CODECOL only; the table parts of DESCCOL, ORDERCOL and the connect
            /// field are dropped.
            /// </summary>
            public string Table, CodeCol, DescCol, OrderCol, ConnectCol, UpCol, Sign, ID;
            public int Order, ImageIndex;
            public DataRow Row;
            public TreeItem(DataRow row)
            {
                Row = row;
                ID = row["ID"].ToString();
                Split(row["CODECOL"].ToString(), out Table, out CodeCol);
                string t;
                Split(row["DESCCOL"].ToString(), out t, out DescCol);
                Split(row["ORDERCOL"].ToString(), out t, out OrderCol);
                string connect = row["CONNECTFIELD"].ToString();
                UpCol = "";
                // Example: CONNECTFIELD "B.UPCODE = A.CODE2" gives ConnectCol UPCODE and UpCol
                // CODE2, while "B.UPCODE" alone leaves UpCol "".
                if (connect.IndexOf('=') >= 0)
                {
                    Split(connect.Substring(connect.IndexOf('=') + 1).Trim(), out t, out UpCol);
                    connect = connect.Substring(0, connect.IndexOf('='));
                }
                Split(connect.Trim(), out t, out ConnectCol);
                Sign = row["SIGN"].ToString();
                // A failed parse leaves 0, because TryParse sets its out value to 0 on failure.
                int.TryParse(row["ODER"].ToString(), out Order);
                int.TryParse(row["IMAGEINDEX"].ToString(), out ImageIndex);
            }
            private static void Split(string TableCol, out string Table, out string Col)
            {
                // "T.C" gives table T and column C. Without a dot, the whole string is the column
                // and the table is "". Only the first dot splits.
                int dot = TableCol.IndexOf('.');
                Table = dot < 0 ? "" : TableCol.Substring(0, dot).Trim();
                Col = dot < 0 ? TableCol.Trim() : TableCol.Substring(dot + 1).Trim();
            }
        }
        /// <summary>
        /// 下一级与本行相连的值：下一级关系字段写了上级列时为本行该列的值，否则为本行的编码
        /// </summary>
        private static string ConnectValue(List<TreeItem> items, int Index, DataRow row, string code)
        {
            // Looks at the next item, since that item's rows connect to this row. It returns the
            // code when there is no next item, when that item names no upper column, or when this
            // row lacks that column. Example: if the next item's UpCol is CODE2 and this row's
            // CODE2 is X7, it returns X7.
            if (Index + 1 >= items.Count || items[Index + 1].UpCol == "" || !row.Table.Columns.Contains(items[Index + 1].UpCol))
                return code;
            return row[items[Index + 1].UpCol].ToString();
        }
        /// <summary>
        /// 第 Index 级的行：与上级编码 ConnectCode 相连、编码以 CodePrefix 开头（不含其本身），按编码嵌套；
        /// 每个节点之下再载入下一级
        /// </summary>
        private void AddItemRows(TreeNode parent, List<TreeItem> items, int Index, string ConnectCode, string CodePrefix)
        {
            // Past the last item there is nothing more to load. An item without a table or code
            // column ends the chain at this level.
            if (Index >= items.Count)
                return;
            TreeItem item = items[Index];
            if (item.Table == "" || item.CodeCol == "")
                return;
            List<string> where = new List<string>();
            // The connect filter applies only when Index > 0. A root loader started at a later
            // index therefore filters on an empty connect value.
            if (item.ConnectCol != "" && Index > 0)
                where.Add(item.ConnectCol + " = '" + Text(ConnectCode) + "'");
            // Strict descendants of the prefix, as in AddPrjSorts.
            if (CodePrefix != "")
                where.Add(item.CodeCol + " like '" + Text(CodePrefix) + "%' and " + item.CodeCol + " <> '" + Text(CodePrefix) + "'");
            // Ordered by code so AddByCode can nest same-level rows by prefix.
            string sql = "select * from " + item.Table + (where.Count > 0 ? " where " + string.Join(" and ", where.ToArray()) : "") + " order by " + item.CodeCol;
            // Display falls back to the code column when no description column is set.
            string descCol = item.DescCol == "" ? item.CodeCol : item.DescCol;
            Dictionary<TreeNode, string> connects = new Dictionary<TreeNode, string>();
            List<TreeNode> added = AddByCode(parent, Rows(sql), item.CodeCol, delegate (DataRow row)
            {
                string code = row[item.CodeCol].ToString();
                // The value the next level will match, computed while the row is at hand.
                string connect = ConnectValue(items, Index, row, code);
                Selection sel = NewSelection(item.Sign, Field(row, "ID"), code, Field(row, descCol), Field(row, descCol));
                // Value1 records where the code came from, as "Table.Column".
                sel.Value1 = item.Table + "." + item.CodeCol;
                //Flag 为本级在树定义各项中的序号，Tag 为各项的行（重命名由此取本级的 DESCCOL/REFCOL）
                sel.Flag = Index.ToString();
                // Each node gets its own array of all item rows, in item order.
                sel.Tag = items.ConvertAll(delegate (TreeItem t) { return t.Row; }).ToArray();
                TreeNode node = NewNode(sel.Text, sel, delegate (TreeNode n)
                {
                    // The loader first reloads same-level rows nested under this code, then the
                    // next level connected to this row, using the connect value captured at
                    // creation.
                    AddItemRows(n, items, Index, ConnectCode, code);
                    AddItemRows(n, items, Index + 1, connect, "");
                });
                // Named by ID so callers can find the node by key.
                node.Name = sel.ID;
                node.ImageIndex = node.SelectedImageIndex = item.ImageIndex;
                // Remembered so the loop below can load the next level without the row.
                connects[node] = connect;
                return node;
            });
            List<TreeNode> kept = new List<TreeNode>();
            foreach (TreeNode node in added)
            {
                // The added list also holds nested nodes. One whose ancestor was rejected has
                // already been removed with it and is skipped.
                if (!Under(node, parent))
                    continue;
                if (!AcceptNode(node))
                {
                    node.Remove();
                    continue;
                }
                kept.Add(node);
                // Each accepted node, nested ones included, gets its next-level rows now,
                // recursively down through all levels.
                AddItemRows(node, items, Index + 1, connects[node], "");
            }
            // The hook runs only when something was kept, after the kept nodes' subtrees have
            // loaded.
            if (kept.Count > 0)
                NodesLoaded(parent, kept);
        }
        #endregion

        /// <summary>
        /// 重新载入树的各根节点
        /// </summary>
        public void Refresh(TreeView tree)
        {
            // Only roots are reloaded, and each is expanded when Reload returns true.
            foreach (TreeNode node in tree.Nodes)
            {
                if (BizTreeNode.Reload(node))
                    node.Expand();
            }
        }
    }
}
