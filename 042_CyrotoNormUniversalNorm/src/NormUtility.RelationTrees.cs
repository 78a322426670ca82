/*
 * Loads spreadsheet templates into a host control and answers questions about tables and columns,
 * using the cached table dictionary and the SYS_NORM_COLREFS store. Reference checks query the
 * database for columns whose REFEDCOLEXP begins with another table's name and a dot. Column-level
 * lookups read the dictionary table at index 3 and either return its stored expression or wrap a
 * field or code into an EXPRESSION XML document. The tree builders pick root tables from a given
 * set, copy the relevant relation or reference rows into a private DataTable, and grow each root's
 * children recursively, labelling nodes with descriptions from the dictionary table at index 0.
 * The node-walking helpers collect nodes depth-first and feed GetTablesFromTree and
 * GetParentTblFromTree.
 */
using System;
using System.Collections.Generic;
using Cyroto.Common.Encoder;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Classes;
using Cyroto.Common.ContextCache;
using ContextCache = Cyroto.Common.ContextCache;
using Cyroto.Client.Resources;
using System.Data;
using Cyroto.Bases;
using Cyroto.Client.BizUI;
using Cyroto.Interfaces;
namespace Cyroto.Norm.UniversalNorm
{
    public partial class NormUtility
    {
        /// <summary>
        /// Builds a fresh CellControl and fills it from the template arrays and the formula XML. It
        /// then makes that control the only child of the host, docked to fill, with both toolbars
        /// and the formula bar hidden. DesignerTime chooses OpenTemplate_DesignerTime instead of
        /// OpenTemplate. Any exception is shown in a message box and not rethrown, so callers get
        /// no failure signal.
        /// </summary>
        public static void LoadSheets(Control control, string[] sheets, string[] names, string FormulaXml, bool DesignerTime)
        {
            try
            {
              
                CellControl cc = new CellControl();
                if (!DesignerTime)
                {
                    OpenTemplate(cc,sheets, names, FormulaXml);
                }
                else
                {
                    OpenTemplate_DesignerTime(cc, sheets, names, FormulaXml);
                }
               
                // Clearing comes only after the template opened without throwing; a failure jumps
                // to the catch and leaves the host's previous children in place.
                control.Controls.Clear();
                
                cc.Dock = DockStyle.Fill;
                control.Controls.Add(cc);
                cc.toolStrip1.Visible = false;
                cc.toolStrip2.Visible = false;
                cc.ShowFormularBar = false;
            }
            catch (Exception ex)
            {
                // The message is a fixed prefix followed by the exception's full ToString, stack
                // trace included.
                MessageBox.Show("打开有错误" + ex.ToString());
            }
        }

        /// <summary>
        /// Same steps as the overload above, with RptTableName passed on to the matching
        /// OpenTemplate variant.
        /// </summary>
        public static void LoadSheets(Control control, string[] sheets, string[] names, string FormulaXml, 
            bool DesignerTime,string RptTableName)
        {
            try
            {

                CellControl cc = new CellControl();
                if (!DesignerTime)
                {
                    OpenTemplate(cc, sheets, names, FormulaXml,RptTableName);
                }
                else
                {
                    OpenTemplate_DesignerTime(cc, sheets, names, FormulaXml,RptTableName);
                }

                // As above, the host is emptied only once the template has opened.
                control.Controls.Clear();
                
                cc.Dock = DockStyle.Fill;
                control.Controls.Add(cc);
                cc.toolStrip1.Visible = false;
                cc.toolStrip2.Visible = false;
                cc.ShowFormularBar = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("打开有错误" + ex.ToString());
            }
        }
               
        #region 业务提取、表的层级关系

        /// <summary>
        /// Doubles every single quote so a value stays inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// True only when references run both ways: tbl1 has a SYS_NORM_COLREFS row whose
        /// REFEDCOLEXP starts with tbl2 and a dot, and tbl2 has one starting with tbl1 and a dot.
        /// For tbl1 = A and tbl2 = B, the first query matches TABLENAME 'A' with REFEDCOLEXP like
        /// 'B.%'. If that finds nothing, the second query is skipped and false is returned.
        /// </summary>
        public static bool HaveCrossRef(string tbl1, string tbl2)
        {
            // The trailing dot stops the prefix match from catching tables whose names only start
            // with tbl2: 'B.%' matches B.ID but not BX.ID.
            string tempTBL2 = tbl2 + ".";
            string sql = "select ID from SYS_NORM_COLREFS where TABLENAME = '" + EscapeSql(tbl1) + "'"
                                    + " AND  REFEDCOLEXP like '" + EscapeSql(tempTBL2) + "%'";
            // A null scalar means no row matched, which ends the check at once.
            object value = Cyroto.Client.DACClient.ExcuteScalar(sql);
            if (value == null)
            {
                return false;
            }
            else
            {
                tempTBL2 = tbl1 + ".";
                 sql = "select ID from SYS_NORM_COLREFS where TABLENAME = '" + EscapeSql(tbl2) + "'"
                                    + " AND  REFEDCOLEXP like '" + EscapeSql(tempTBL2) + "%'";
                value = Cyroto.Client.DACClient.ExcuteScalar(sql);
                if (value == null)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// One-direction form of HaveCrossRef: true when ToTbl has at least one column whose
        /// REFEDCOLEXP begins with FromTbl followed by a dot, that is, ToTbl refers to FromTbl.
        /// </summary>
        public static bool HaveRef(string ToTbl, string FromTbl)
        {
            string tempTBL2 = FromTbl + ".";
            string sql = "select ID from SYS_NORM_COLREFS where TABLENAME = '" + EscapeSql(ToTbl) + "'"
                                    + " AND  REFEDCOLEXP like '" + EscapeSql(tempTBL2) + "%'";
            object value = Cyroto.Client.DACClient.ExcuteScalar(sql);
            if (value == null)
            {
                return false;
            }
            return true;
        }
        public static string GetRefXml(TagerStruct[] Tagers, int x, int y, ViewType InputView)
        {
            string refXml = "";
            int tempX = x;
            // In grid view the tag is matched with X = -1 whatever x was passed. For x = 3, y = 0,
            // a grid matches a tag at (-1, 0); any other view needs (3, 0).
            if (InputView == ViewType.GRID)
            {
                tempX = -1;
            }
            for (int i = 0; i < Tagers.Length; i++)
            {
                TagerStruct tager = Tagers[i];
                if (string.IsNullOrEmpty(tager.Content))
                {
                    continue;
                }
                if (tager.TypeFlag == "@NORMREF")
                {
                    if (tager.X == tempX && tager.Y == y)
                    {
                        refXml = Tagers[i].Content;
                    }
                }
            }
            return refXml;
        }
        /// <summary>
        /// True when the dictionary table at index 3 has any row for this table and column name
        /// pair.
        /// </summary>
        public static bool HaveRefByCol(string TableName, string ColName)
        {
            DataTable bt = ContextCache.Cache.TableDictionary.Tables[3];
            DataRow[] rows = bt.Select("TABLENAME = '" + TableName + "' AND COLNAME = '" + ColName + "'");
            if (rows.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 得到共享引用的definitionxml
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ColName"></param>
        /// <returns></returns>
        public static string GetRefXml(string TableName, string ColName)
        {
            string RefXml = "";
             DataTable bt = ContextCache.Cache.TableDictionary.Tables[3];
            DataRow[] rows = bt.Select("TABLENAME = '" + TableName + "' AND COLNAME = '" + ColName + "'");
            // Only the first matching row's ID is used. Its EXPRESSION is read from the
            // SYS_NORM_COLREFS text storage with a limit of 1024 * 10 = 10240. With no matching
            // row, the empty string is returned without touching storage.
            if (rows.Length > 0)
            {
                string id = rows[0]["ID"].ToString();
                RefXml = Client.BizUIS.Classes.DataUtility.GetTxtDatas("SYS_NORM_COLREFS",
                "ID", id, "EXPRESSION", 1024 * 10);
            }
            return RefXml;
        }


        /// <summary>
        /// Classifies a column's reference and returns its definition XML through REFXML. A
        /// non-empty GLOBLEFIELD wins and yields REF_GLOBLEFIELD. Otherwise a non-empty EXPRESSION
        /// without the XML declaration is treated as a code and yields REF_DICTIONARY. Otherwise
        /// the expression, or text loaded from SYS_COLREFS storage when the cached one is empty, is
        /// returned as is and typed REF_SHEET only if its DOCUMENTTYPE says so. No row, or any
        /// other document type, gives None.
        /// </summary>
        public static ColREFType GetREFType(string TableName, string ColName, out string REFXML)
        {
            // Both outputs start at their empty defaults, so a column with no dictionary row
            // returns None with an empty REFXML.
            REFXML = "";
            ColREFType RefType = ColREFType.None;
            DataTable bt = ContextCache.Cache.TableDictionary.Tables[3];
            string filter = "tablename ='" + TableName + "' AND colname ='" + ColName + "'";
            DataRow[] rows = bt.Select(filter);
            if (rows.Length > 0)
            {
                string glocleField = rows[0]["GLOBLEFIELD"].ToString();
                string expression = "";
                if (!string.IsNullOrEmpty(glocleField))
                {
                    RefType = ColREFType.REF_GLOBLEFIELD;
                    // The field name goes in as CODE of an EXPRESSION document whose DOCUMENTTYPE
                    // is the enum name REF_GLOBLEFIELD, so every reference kind comes back in one
                    // XML shape. DESCRIPTION holds a fixed text and the other elements stay empty.
                    expression = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                        "<EXPRESSION FLAG = \"1.0\">" +
                        "<DOCUMENTTYPE>" + RefType.ToString() + "</DOCUMENTTYPE>" +
                        "<CODE>" + System.Security.SecurityElement.Escape(glocleField) + "</CODE>" +
                        "<MARKER></MARKER>" +
                        "<DESCRIPTION>性别类</DESCRIPTION>" +
                        "<VIEWSTYLE></VIEWSTYLE>" +
                        "<CONTENT></CONTENT>" +
                        "<TBLCLASS></TBLCLASS>" +
                        "<ORDER></ORDER>" +
                        "<GROUP></GROUP>" +
                        "<TYPEFLAG></TYPEFLAG>" +
                        "<FLAG></FLAG>" +
                        "</EXPRESSION>";
                    REFXML = expression;
                }
                else
                {
                    expression = rows[0]["EXPRESSION"].ToString().Trim();
                    // An expression without the XML declaration is taken as a bare code; a stored
                    // value ABC becomes an EXPRESSION document with CODE ABC and DOCUMENTTYPE
                    // REF_DICTIONARY. The emptiness test is needed because an empty expression
                    // also lacks the declaration.
                    if ((expression.IndexOf("<?xml version=\"1.0\" encoding=\"utf-8\" ?>")== -1)
                        && (!string.IsNullOrEmpty(expression)))
                    {
                        RefType = ColREFType.REF_DICTIONARY;
                        expression = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" +
                            "<EXPRESSION FLAG = \"1.0\">" +
                            "<DOCUMENTTYPE>" + RefType.ToString() + "</DOCUMENTTYPE>" +
                            "<CODE>" + expression + "</CODE>" +
                            "<MARKER></MARKER>" +
                            "<DESCRIPTION>经济类型</DESCRIPTION>" +
                            "<VIEWSTYLE></VIEWSTYLE>" +
                            "<CONTENT></CONTENT>" +
                            "<TBLCLASS></TBLCLASS>" +
                            "<ORDER></ORDER>" +
                            "<GROUP></GROUP>" +
                            "<TYPEFLAG></TYPEFLAG>" +
                            "<FLAG></FLAG>" +
                            "</EXPRESSION>";
                        REFXML = expression;
                    }
                    else
                    {
                        string id = rows[0]["ID"].ToString().Trim();
                        // Only an empty cached expression triggers the storage lookup in
                        // SYS_COLREFS, keyed by the row ID and read up to 10240. If no text file
                        // exists, the expression stays empty.
                        if (string.IsNullOrEmpty(expression))
                        {
                            bool value =  Client.BizUIS.Classes.DataUtility.HaveTxtFile(
                               "SYS_COLREFS", "EXPRESSION", id);
                            if (value)
                            {
                                expression = Client.BizUIS.Classes.DataUtility.GetTxtDatas(
                              "SYS_COLREFS", "ID", id, "EXPRESSION", 10240);
                            }
                        }
                                               
                        
                            // REFXML is set here whatever the document type, so a caller can
                            // receive XML even when the returned type is None.
                            REFXML = expression;
                            // DOCUMENTTYPE is upper-cased and trimmed before it is compared with
                            // the enum name, so ' ref_sheet ' also counts as REF_SHEET.
                            string XML = XmlCoder.GetFistNodeInnerText(expression, "DOCUMENTTYPE").ToUpper().Trim();
                            if (XML == ColREFType.REF_SHEET.ToString())
                            {
                                RefType = ColREFType.REF_SHEET;
                            }
                        
                    }
                }
            }
            return RefType;
        }

        /// <summary>
        /// Returns true, with the field name in REFGlobleField, when the first dictionary row for
        /// the column has a non-empty GLOBLEFIELD. This is the same test GetREFType uses for
        /// REF_GLOBLEFIELD; otherwise the out value stays empty.
        /// </summary>
        public static bool HaveGlobleREF(string TableName, string ColName, out string REFGlobleField)
        {
            REFGlobleField = "";
            DataTable bt = ContextCache.Cache.TableDictionary.Tables[3];
            string filter = "tablename ='" + TableName + "' AND colname ='" + ColName + "'";
            DataRow[] rows = bt.Select(filter);
            if (rows.Length > 0)
            {
                string glocleField = rows[0]["GLOBLEFIELD"].ToString();
                if (!string.IsNullOrEmpty(glocleField))
                {
                    REFGlobleField = glocleField;
                    return true;

                }
            }
            return false;
        }

        /// <summary>
        /// Looks up the table's Description in the dictionary table at index 0. An unknown table
        /// gives an empty string, whereas the tree builders fall back to the table name.
        /// </summary>
        public static string GetTblDescription(string tbl)
        {
            DataTable bt = ContextCache.Cache.TableDictionary.Tables[0];
            DataRow[] Rows = bt.Select("TableName = '" + tbl + "'");
            string TblDesc = "";
            if (Rows.Length > 0)
            {
                TblDesc = Rows[0]["Description"].ToString();
            }
            return TblDesc;
        }

        /// <summary>
        /// Lists every FIRSTTBL that the relation table at index 11 pairs with SubTbl as SECONDTBL,
        /// without duplicates and in row order. ISParentTbl reads the same table, so each entry
        /// here passes ISParentTbl(SubTbl, entry).
        /// </summary>
        public static List<string> GetAllParentTblsByDic(string SubTbl)
        {
            DataTable st = ContextCache.Cache.TableDictionary.Tables[11];
            DataRow[] Rows = st.Select("SECONDTBL = '" + SubTbl + "'");
            List<string> tbls = new List<string>();
            for (int i = 0; i < Rows.Length; i++)
            {
                string FirstTbl = Rows[i]["FIRSTTBL"].ToString();
                if (!tbls.Contains(FirstTbl))
                {
                    tbls.Add(FirstTbl);
                }
            }
            return tbls;
        }
        /// <summary>
        /// 从选择类的树结构中遍历出业务表列表
        /// </summary>
        /// <param name="Tree"></param>
        /// <returns></returns>
        public static List<string> GetTablesFromTree(TreeView Tree)
        {
            // GetAllNodes returns all roots first and then each root's descendants depth-first, so
            // that is also the order of the returned tables.
            List<TreeNode> Nodes = GetAllNodes(Tree);
            List<string> tbls = new List<string>();
            for (int i = 0; i < Nodes.Count; i++)
            {
                // Nodes without a Selection tag are skipped, and the @TOPNODE marker is not taken
                // as a table.
                if (Nodes[i].Tag is Client.Selection)
                {
                    Client.Selection select = Nodes[i].Tag as Client.Selection;
                    if (select.TypeFlag != "@TOPNODE")
                    {
                        // Every @ is removed from the flag to get the table name, so @T1 becomes
                        // T1.
                        string Tbl = select.TypeFlag.Replace("@", "");
                        if (!tbls.Contains(Tbl))
                        {
                            tbls.Add(Tbl);
                        }
                    }
                }
            }
            return tbls;
        }
        /// <summary>
        /// 从选择类的树结构中，找出父业务表
        /// </summary>
        /// <param name="SubTbl"></param>
        /// <param name="Tree"></param>
        /// <returns></returns>
        public static string GetParentTblFromTree(string SubTbl, TreeView Tree)
        {
            // The first table in GetTablesFromTree order that ISParentTbl accepts wins, so with
            // two parents in the tree the earlier one in that order is returned. The result is an
            // empty string when none is found.
            List<string> tbls = GetTablesFromTree(Tree);
            string ParentTbl = GetParentTbl(SubTbl, tbls);
            return ParentTbl;
        }
        /// <summary>
        /// 给定了业务表之间的父子关系，判断给定的父表是哪个表的父表
        /// </summary>
        /// <param name="SubTbl"></param>
        /// <param name="tbls"></param>
        /// <returns></returns>
        public static string GetParentTbl(string SubTbl, List<string> tbls)
        {
            // Scans tbls in order and returns the first parent of SubTbl; an empty list or no
            // parent gives an empty string.
            for (int i = 0; i < tbls.Count; i++)
            {
                string ParentTbl = tbls[i];
                if (ISParentTbl(SubTbl, ParentTbl))
                {
                    return ParentTbl;
                }
            }
            return "";
        }
        /// <summary>
        /// 判断给定的父表是不是给定的子表的父表
        /// </summary>
        /// <param name="SubTbl"></param>
        /// <param name="ParentTbl"></param>
        /// <returns></returns>
        public static bool ISParentTbl(string SubTbl, string ParentTbl)
        {
            // One relation row with FIRSTTBL = ParentTbl and SECONDTBL = SubTbl is enough.
            // Direction matters, so ISParentTbl(A, B) and ISParentTbl(B, A) can differ.
            DataTable tbleRelation = ContextCache.Cache.TableDictionary.Tables[11];
            DataRow[] FirstTbles = tbleRelation.Select("SECONDTBL = '" + SubTbl + "' AND FIRSTTBL = '" + ParentTbl + "'");
            if (FirstTbles.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 功能：给定了树之后，按业务表业务表之间的层级关系，建立树
        /// 此建立的业务表不是全部的。
        /// </summary>
        /// <param name="Tree"></param>
        /// <param name="Tbls"></param>
        public static void CreateRelationTreeByRelation(TreeView Tree, string[] Tbls)
        {
            // Copies the array into a list, keeping order and duplicates, and hands it to the list
            // overload.
            List<string> trees = new List<string>();
            for (int i = 0; i < Tbls.Length; i++)
            {
                trees.Add(Tbls[i]);
            }
            CreateRelationTreeByRelation(Tree, trees);
        }
        /// <summary>
        /// 重建互相关系树
        /// </summary>
        /// <param name="Tree"></param>
        public static void CreateAllRelationTreeByRelation(TreeView Tree)
        {
            List<string> trees = new List<string>();
           // Takes every dictionary table whose name starts with BIZ_NRM_, skipping repeats, so
           // the tree covers all of them rather than a chosen subset.
           DataRow[] rows = ContextCache.Cache.TableDictionary.Tables[0].Select("TableName like 'BIZ_NRM_%'");
            for (int i = 0; i < rows.Length; i++)
            {
                string tbl = rows[i]["TableName"].ToString();
                if (!trees.Contains(tbl))
                {
                    trees.Add(tbl);
                }
            }
            CreateRelationTreeByRelation(Tree, trees);
        }
        /// <summary>
        /// 功能：给定了树之后，按业务表业务表之间的层级关系，建立树
        /// </summary>
        /// <param name="Tree"></param>
        /// <param name="Tbls"></param>
        public static void CreateRelationTreeByRelation(TreeView Tree, List<string> Tbls)
        {
            // Shows the parent/child relation among Tbls. Tables whose parent is not in the set
            // become roots, and each root is expanded through relation rows whose two ends are
            // both in the set. A null tree is ignored.
            if (Tree == null)
            {
                return;
            }
            // An image list with the table icon at index 0 and the column icon at 1 is created
            // only when the tree has none. Nodes below use index 0, so a tree that brings its own
            // list shows whatever sits at 0 there.
            if (Tree.ImageList == null)
            {
                ImageList ImageList = new ImageList();
                ImageList.TransparentColor = System.Drawing.Color.Transparent;
                ImageList.Images.Add(IcoResource.Table);
                ImageList.Images.Add(IcoResource.Col);
                Tree.ImageList = ImageList;
            }
            // The tree is emptied before the input check, so a null or empty Tbls leaves an empty
            // tree.
            Tree.Nodes.Clear();
            if ((Tbls == null) || (Tbls.Count == 0))
            {
                return;
            }
            string[] tbls = Tbls.ToArray();
            string relationFilter = "";
            for (int i = 0; i < tbls.Length; i++)
            {
                // Builds an OR list over SECONDTBL, then strips the trailing OR; for A and B it
                // ends as (SECONDTBL = 'A' OR SECONDTBL = 'B'). The closing quote before OR keeps
                // TrimEnd from reaching into a name.
                relationFilter = relationFilter + " SECONDTBL = '" + tbls[i] + "' OR ";
            }
            relationFilter = relationFilter.Trim().TrimEnd("OR".ToCharArray()).Trim();
            relationFilter = "(" + relationFilter + ")";

            string firstTblFilter = "";
            for (int i = 0; i < tbls.Length; i++)
            {
                firstTblFilter = firstTblFilter + " FIRSTTBL = '" + tbls[i] + "' OR ";
            }
            firstTblFilter = firstTblFilter.Trim().TrimEnd("OR".ToCharArray()).Trim();
            firstTblFilter = "(" + firstTblFilter + ")";

            // Joined with the FIRSTTBL list, the filter keeps only relation rows whose parent and
            // child are both in the set. These rows are the only edges the tree will follow.
            relationFilter = relationFilter + " AND " + firstTblFilter;
            DataRow[] rows = ContextCache.Cache.TableDictionary.Tables[11].Select(relationFilter);
            // With no internal edge, every table becomes a flat root labelled with its
            // description, or its name when the dictionary has none, and Name holds the table
            // name.
            if (rows.Length == 0)
            {
                for (int i = 0; i < tbls.Length; i++)
                {
                    string sectbl = tbls[i];
                    string tblName = sectbl;
                    DataRow[] description = ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + sectbl + "'");
                    if (description.Length > 0)
                    {
                        tblName = description[0]["DESCRIPTION"].ToString();
                    }
                    TreeNode node = new TreeNode(tblName);
                    node.Name = sectbl;
                    Tree.Nodes.Add(node);
                }
            }
            else
            {
                List<string> firsttbls = new List<string>();
                List<string> otbls = new List<string>();

                for (int i = 0; i < rows.Length; i++)
                {
                    // firsttbls collects the SECONDTBL of each internal edge, that is, tables that
                    // already have a parent inside the set and so are not roots.
                    string FIRSTTBL = rows[i]["SECONDTBL"].ToString();
                    if (!firsttbls.Contains(FIRSTTBL))
                    {
                        firsttbls.Add(FIRSTTBL);
                    }
                }
                string parentOutsideFilter = "";
                for (int i = 0; i < tbls.Length; i++)
                {
                    // This filter, e.g. (FIRSTTBL <> 'A' AND FIRSTTBL <> 'B') AND (SECONDTBL = 'A'
                    // OR SECONDTBL = 'B'), finds edges where a table of the set has a parent
                    // outside it.
                    parentOutsideFilter = parentOutsideFilter + " FIRSTTBL <> '" + tbls[i] + "' AND ";
                }
                parentOutsideFilter = parentOutsideFilter.Trim().TrimEnd("AND".ToCharArray()).Trim();
                parentOutsideFilter = "(" + parentOutsideFilter + ")";

                string edgeFilter = "";
                for (int i = 0; i < tbls.Length; i++)
                {
                    edgeFilter = edgeFilter + " SECONDTBL = '" + tbls[i] + "' OR ";
                }
                edgeFilter = edgeFilter.Trim().TrimEnd("OR".ToCharArray()).Trim();
                edgeFilter = "(" + edgeFilter + ")";

                edgeFilter = parentOutsideFilter + " AND " + edgeFilter;
                DataRow[] rows2 = ContextCache.Cache.TableDictionary.Tables[11].Select(edgeFilter);


                // Roots are the given tables that are no one's child within the set. With Tbls =
                // A, B, C and edges A→B and B→C, firsttbls is B, C and the only root is A.
                for (int i = 0; i < tbls.Length; i++)
                {
                    string tbl = tbls[i];
                    if (!firsttbls.Contains(tbl))
                    {
                        if (!otbls.Contains(tbl))
                        {
                            otbls.Add(tbl);
                        }
                    }
                }
                // Children of outside parents are added as roots too, but only when they have no
                // parent inside the set; empty names are ignored.
                for (int i = 0; i < rows2.Length; i++)
                {
                    string SECONDTBL = rows2[i]["SECONDTBL"].ToString();
                    if (string.IsNullOrEmpty(SECONDTBL))
                    {
                        continue;
                    }
                    if (firsttbls.Contains(SECONDTBL))
                    {
                        continue;
                    }
                    if (!otbls.Contains(SECONDTBL))
                    {
                        if (!otbls.Contains(SECONDTBL))
                        {
                            otbls.Add(SECONDTBL);
                        }
                    }
                }
                // When every table has a parent inside the set, as with A→B and B→A, there is no
                // root and the tree stays empty.
                if (otbls.Count == 0)
                {
                    return;
                }
                // Clone copies the schema only. Importing just the internal edges means the
                // recursion below never leaves the set.
                DataTable tbs = ContextCache.Cache.TableDictionary.Tables[11].Clone();
                for (int i = 0; i < rows.Length; i++)
                {
                    tbs.ImportRow(rows[i]);
                }
                CreateRelationTreeByRelation(Tree, otbls, tbs);
            }
        }
        /// <summary>
        /// Clears the tree again and adds one node per root, in TopTbls order, labelled with the
        /// table description or name. Each root is then grown from the edge table.
        /// </summary>
        private static void CreateRelationTreeByRelation(TreeView Tree, List<string> TopTbls, DataTable Table)
        {
            string[] topTbls = TopTbls.ToArray();
            Tree.Nodes.Clear();
            for (int i = 0; i < topTbls.Length; i++)
            {
                string tbl = topTbls[i];
                TreeNode node = new TreeNode();
                DataRow[] description = ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + tbl + "'");
                string tblName = tbl;
                if (description.Length > 0)
                {
                    tblName = description[0]["DESCRIPTION"].ToString();
                }
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
                node.Name = tbl;
                node.Text = tblName;
                Tree.Nodes.Add(node);
                CreateRelationTreeByRelation(node, Table);
            }
        }
        /// <summary>
        /// Adds a child for each distinct SECONDTBL of the edges whose FIRSTTBL equals this node's
        /// Name, then recurses into it. A table with two parents in the set appears under both, and
        /// a table with no outgoing edge becomes a leaf.
        /// </summary>
        private static void CreateRelationTreeByRelation(TreeNode Node, DataTable Table)
        {
            string tbl = Node.Name;
            DataRow[] rows = Table.Select("FIRSTTBL = '" + tbl + "'");
            List<string> tbls = new List<string>();
            for (int i = 0; i < rows.Length; i++)
            {
                string subtbl = rows[i]["SECONDTBL"].ToString();
                if (tbls.Contains(subtbl))
                {
                    continue;
                }
                tbls.Add(subtbl);
            }
            string[] subTbls = tbls.ToArray();
            for (int i = 0; i < subTbls.Length; i++)
            {
                string subtbl = subTbls[i];
                TreeNode node = new TreeNode();
                DataRow[] description = ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + subtbl + "'");
                string subtblName = subtbl;
                if (description.Length > 0)
                {
                    subtblName = description[0]["DESCRIPTION"].ToString();
                }
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
                node.Name = subtbl;
                node.Text = subtblName;
                Node.Nodes.Add(node);
                CreateRelationTreeByRelation(node, Table);
            }
        }
        /// <summary>
        /// 功能：给定了树之后，按业务表全部列业务表引用之间的引用关系，建立树
        /// 此建立的业务表不是全部的。
        /// </summary>
        /// <param name="Tree"></param>
        /// <param name="Tbls"></param>
        public static void CreateRelationTreeByRefrence(TreeView Tree, string[] Tbls)
        {
            // Copies the array into a list and hands it to the list overload, which builds the
            // reference tree.
            List<string> trees = new List<string>();
            for (int i = 0; i < Tbls.Length; i++)
            {
                trees.Add(Tbls[i]);
            }
            CreateRelationTreeByRefrence(Tree, trees);
        }
        /// <summary>
        /// 功能：给定了树之后，按业务表全部列业务表引用之间的引用关系，建立树
        /// </summary>
        /// <param name="Tree"></param>
        /// <param name="Tbls"></param>
        public static void CreateRelationTreeByRefrence(TreeView Tree,List<string> Tbls)
        {
            // Shows who references whom among Tbls, using the column reference rows of the
            // dictionary table at index 3. A node's children are the tables with a column whose
            // REFEDCOLEXP starts with the node's table name and a dot. Image list setup, clearing
            // and the empty-input case match the relation tree.
            if (Tree == null)
            {
                return;
            }
            if (Tree.ImageList == null)
            {
                ImageList ImageList = new ImageList();
                ImageList.TransparentColor = System.Drawing.Color.Transparent;
                ImageList.Images.Add(IcoResource.Table);
                ImageList.Images.Add(IcoResource.Col);
                Tree.ImageList = ImageList;
            }
            Tree.Nodes.Clear();
            if ((Tbls == null) || (Tbls.Count == 0))
            {
                return;
            }
            string[] tbls = Tbls.ToArray();
            string tableFilter = "";
            for (int i = 0; i < tbls.Length; i++)
            {
                tableFilter = tableFilter + " TABLENAME = '" + tbls[i] + "' OR ";
            }
            tableFilter = tableFilter.Trim().TrimEnd("OR".ToCharArray()).Trim();
            tableFilter = "(" + tableFilter + ")";

          
            // Selects every reference row owned by a table in the set, e.g. (TABLENAME = 'A' OR
            // TABLENAME = 'B'), including references that point outside the set.
            DataRow[] rows = ContextCache.Cache.TableDictionary.Tables[3].Select(tableFilter);
            if (rows.Length == 0)
            {
                // With no reference rows at all, every table is shown as a flat root.
                for (int i = 0; i < tbls.Length; i++)
                {
                    string sectbl = tbls[i];
                    string tblName = sectbl;
                    DataRow[] description = ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + sectbl + "'");
                    if (description.Length > 0)
                    {
                        tblName = description[0]["DESCRIPTION"].ToString();
                    }
                    TreeNode node = new TreeNode(tblName);
                    node.Name = sectbl;
                    Tree.Nodes.Add(node);
                }
            }
            else
            {
                List<string> firsttbls = new List<string>();
                List<string> otbls = new List<string>();

                // firsttbls gathers the tables that own at least one reference row.
                for (int i = 0; i < rows.Length; i++)
                {
                    string TableName = rows[i]["TABLENAME"].ToString();
                    string REFEDCOLEXP = rows[i]["REFEDCOLEXP"].ToString();
                    if (!firsttbls.Contains(TableName))
                    {
                        firsttbls.Add(TableName);
                    }
                }
                string excludelink = "";
                for (int i = 0; i < tbls.Length; i++)
                {
                    // Builds one NOT LIKE test per table on its name and a dot, e.g. (REFEDCOLEXP
                    // NOT LIKE 'A.%' AND REFEDCOLEXP NOT LIKE 'B.%'). filterO then keeps rows of a
                    // set table that reference a table outside the set.
                    excludelink = excludelink + " REFEDCOLEXP NOT LIKE '" + tbls[i] + ".%' AND ";
                }
                excludelink = excludelink.Trim().TrimEnd("AND".ToCharArray()).Trim();
                excludelink = "(" + excludelink + ")";

                string filterO = "";
              
                for (int i = 0; i < tbls.Length; i++)
                {
                    filterO = filterO + "( TABLENAME = '" + tbls[i] + "' AND " + excludelink + " ) OR ";
                }
                filterO = filterO.Trim().TrimEnd("OR".ToCharArray()).Trim();
                filterO = "(" + filterO  + ")";
                DataRow[] rows2 = ContextCache.Cache.TableDictionary.Tables[3].Select(filterO);
               


                // Tables that own no reference rows are roots.
                for (int i = 0; i < tbls.Length; i++)
                {
                    string tbl = tbls[i];
                    if (!firsttbls.Contains(tbl))
                    {
                        if (!otbls.Contains(tbl))
                        {
                            otbls.Add(tbl);
                        }
                    }
                }
                // A table that references anything outside the set is also a root, even if it
                // references tables inside the set as well. Example: B refers to A.ID and to X.ID,
                // with X outside; the roots are A and B, and B also appears under A.
                for (int i = 0; i < rows2.Length; i++)
                {
                    string tbl = rows2[i]["TABLENAME"].ToString(); ;
                    if (string.IsNullOrEmpty(tbl))
                    {
                        continue;
                    }
                    if (!otbls.Contains(tbl))
                    {
                        if (!otbls.Contains(tbl))
                        {
                            otbls.Add(tbl);
                        }
                    }
                }
                // With no root, as when A and B only reference each other, the tree stays empty.
                if (otbls.Count == 0)
                {
                    return;
                }
                // All selected rows, inside and outside links alike, go into a private table for
                // the recursion. Every node is a table of the set, so links to outside tables
                // never match a node and add nothing.
                DataTable tbs = ContextCache.Cache.TableDictionary.Tables[3].Clone();
                for (int i = 0; i < rows.Length; i++)
                {
                    tbs.ImportRow(rows[i]);
                }
                CreateRelationTreeByRefrence(Tree, otbls, tbs);
            }
        }
        /// <summary>
        /// Clears the tree and adds one root per table in TopTbls, labelled by description or name,
        /// then expands each root through the reference rows.
        /// </summary>
        private static void CreateRelationTreeByRefrence(TreeView Tree, List<string> TopTbls, DataTable Table)
        {
            string[] topTbls = TopTbls.ToArray();
            Tree.Nodes.Clear();
            for (int i = 0; i < topTbls.Length; i++)
            {
                string tbl = topTbls[i];
                TreeNode node = new TreeNode();
                DataRow[] description = ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + tbl + "'");
                string tblName = tbl;
                if (description.Length > 0)
                {
                    tblName = description[0]["DESCRIPTION"].ToString();
                }
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
                node.Name = tbl;
                node.Text = tblName;
                Tree.Nodes.Add(node);
                CreateRelationTreeByRefrence(node, Table);
            }
        }
        /// <summary>
        /// Children are the distinct tables owning a row whose REFEDCOLEXP starts with this table's
        /// name and a dot, i.e. the tables that reference it; a table's reference to itself adds no
        /// child. Each child is expanded the same way.
        /// </summary>
        private static void CreateRelationTreeByRefrence(TreeNode Node, DataTable Table)
        {
            string tbl = Node.Name;
            string REFED = tbl + ".";
            DataRow[] rows = Table.Select("REFEDCOLEXP LIKE '" + REFED  + "%'");
            List<string> tbls = new List<string>();
            for (int i = 0; i < rows.Length; i++)
            {
                string subtbl = rows[i]["TABLENAME"].ToString();
                if (tbls.Contains(subtbl) || subtbl == tbl)
                {
                    continue;
                }
                tbls.Add(subtbl);
            }
            string[] subTbls = tbls.ToArray();
            for (int i = 0; i < subTbls.Length; i++)
            {
                string subtbl = subTbls[i];
                TreeNode node = new TreeNode();
                DataRow[] description = ContextCache.Cache.TableDictionary.Tables[0].Select("TABLENAME = '" + subtbl + "'");
                string subtblName = subtbl;
                if (description.Length > 0)
                {
                    subtblName = description[0]["DESCRIPTION"].ToString();
                }
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
                node.Name = subtbl;
                node.Text = subtblName;
                Node.Nodes.Add(node);
                CreateRelationTreeByRefrence(node, Table);
            }
        }

        /// <summary>
        /// 得到TreeView的所有节点
        /// </summary>
        /// <param name="Tree"></param>
        /// <param name="NodeName"></param>
        /// <returns></returns>
        public static List<TreeNode> GetNodes(TreeView Tree, string NodeName)
        {
            // Collects, depth-first in pre-order, every node in the tree whose Name equals
            // NodeName. Several nodes can share a Name when a table appears under more than one
            // parent.
            List<TreeNode> nodes = new List<TreeNode>();
            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                TreeNode node = Tree.Nodes[i];
                if (node.Name == NodeName)
                {
                    nodes.Add(node);
                }
                GetNodes(node, NodeName, nodes);
            }
            return nodes;
        }
       
        public static TreeNode GetNode(TreeView Tree, string NodeName)
        {
            // Returns the first match of GetNodes in pre-order, or null when no node has that
            // Name.
            List<TreeNode> nodes = GetNodes(Tree, NodeName);
            if (nodes.Count > 0)
            {
                return nodes[0];
            }
            return null;
         }

        /// <summary>
        /// 从当前节点开始，搜索所有的下级节点
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="NodeName"></param>
        /// <param name="nodes"></param>
        private static void GetNodes(TreeNode Node, string NodeName, List<TreeNode> nodes)
        {
            // Appends matching descendants of Node, checking each child before descending into it,
            // which keeps the result in pre-order.
            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                TreeNode node = Node.Nodes[i];
                if (node.Name == NodeName)
                {
                    nodes.Add(node);
                }
                GetNodes(node, NodeName,nodes);
            }
        }
        /// <summary>
        /// 得到TreeView的所有节点
        /// </summary>
        /// <param name="Tree"></param>
        /// <param name="TypeFlag"></param>
        /// <returns></returns>
        public static List<TreeNode> GetNodesByTypeFlag(TreeView Tree, string TypeFlag)
        {
            // Same walk as GetNodes, but it matches the TypeFlag of each node's Client.Selection
            // tag. Every node must carry such a tag: for a node without one, select is null and
            // reading TypeFlag throws.
            List<TreeNode> nodes = new List<TreeNode>();
            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                TreeNode node = Tree.Nodes[i];
                Client.Selection select = node.Tag as Client.Selection;
                if (select.TypeFlag == TypeFlag)
                {
                    nodes.Add(node);
                }
                GetNodesByTypeFlag(node, TypeFlag, nodes);
            }
            return nodes;
        }

        /// <summary>
        /// 从当前节点开始，搜索所有的下级节点
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="TypeFlag"></param>
        /// <param name="nodes"></param>
        private static void GetNodesByTypeFlag(TreeNode Node, string TypeFlag, List<TreeNode> nodes)
        {
            // Recursive part of the TypeFlag search, with the same tag requirement on every
            // descendant.
            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                TreeNode node = Node.Nodes[i];
                Client.Selection select = node.Tag as Client.Selection;
                if (select.TypeFlag == TypeFlag)
                {
                    nodes.Add(node);
                }
                GetNodesByTypeFlag(node, TypeFlag, nodes);
            }
        }

        /// <summary>
        /// 得到所有的树节点
        /// </summary>
        /// <param name="Tree"></param>
        /// <returns></returns>
        public static List<TreeNode> GetAllNodes(TreeView Tree)
        {
            // Collects all roots first and then each root's descendants depth-first. For roots R1
            // and R2, with C1 under R1, the order is R1, R2, C1. The Contains checks skip node
            // objects already added.
            List<TreeNode> nodes = new List<TreeNode>();
            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                TreeNode node = Tree.Nodes[i];
                if(!nodes.Contains(node))
                {
                    nodes.Add(node);
                }
            }
            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                TreeNode node = Tree.Nodes[i];
                GetSubNodes(node, nodes);
            }
            return nodes;
        }
        public static Dictionary<string, TreeNode> GetAllNodeDic(TreeView Tree)
        {
            // Maps node Name to node over the whole tree, roots first. The first node seen for a
            // name is kept, so a table shown under two parents has only one of its nodes in the
            // map.
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                TreeNode node = Tree.Nodes[i];
                string name = node.Name;
                if (!nodes.ContainsKey(name))
                {
                    nodes.Add(name, node);
                }
            }
            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                TreeNode node = Tree.Nodes[i];
                GetSubNodes(node, nodes);
            }
            return nodes;
        }
        /// <summary>
        /// 得到所有的子节点
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        public static Dictionary<string, TreeNode> GetSubNodeDic(TreeNode Node)
        {
            // Returns the descendants of Node keyed by Name, without Node itself; the earlier node
            // in pre-order wins on a duplicate name.
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            GetSubNodes(Node, nodes);
            return nodes;
        }

        /// <summary>
        /// 从Node节点开始，后代节点
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="nodes"></param>
        private static void GetSubNodes(TreeNode Node, Dictionary<string, TreeNode> nodes)
        {
            if (nodes == null)
            {
                nodes = new Dictionary<string, TreeNode>();
            }
            // Adds each child before recursing into it, so the caller's dictionary is filled in
            // pre-order.
            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                TreeNode node = Node.Nodes[i];
                 string name = node.Name;
                if (!nodes.ContainsKey(name))
                {
                    nodes.Add(name,node);
                }
                GetSubNodes(node, nodes);
            }
        }

        /// <summary>
        /// 得到所有的子节点
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        public static List<TreeNode> GetSubNodes(TreeNode Node)
        {
            // Returns all descendants of Node in pre-order, excluding Node itself.
            List<TreeNode> nodes = new List<TreeNode>();
            GetSubNodes(Node, nodes);
            return nodes;
        }

        /// <summary>
        /// 从Node节点开始，后代节点
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="nodes"></param>
        private static void GetSubNodes(TreeNode Node, List<TreeNode> nodes)
        {
            if (nodes == null)
            {
                nodes = new List<TreeNode>();
            }
            // Adds each child before its own subtree, so the list stays in pre-order; a node
            // already in the list is not added again.
            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                TreeNode node = Node.Nodes[i];
                if(!nodes.Contains(node))
                {
                    nodes.Add(node);
                }
                GetSubNodes(node, nodes);
            }
        }
        #endregion
    }
}
