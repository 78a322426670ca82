/*
 * Static helpers that work on Windows Forms checkbox trees whose node names are table names, and
 * that turn positions in those trees into SQL text. Tree walks find leaves, roots, ancestor chains
 * and top-down lists, clone a tree with its checks, prune unchecked branches, and test that the
 * checks along a path are unbroken. CheckRelationSelectedTbls chains the clone, prune and collect
 * steps so that only checks under one root are accepted. Filter builders link a child table to its
 * parent through the child's SCPT column and the parent's ID, to referenced columns listed in the
 * cached column dictionary (Tables[3]), to dictionary-coded columns, or through nested SCPT IN
 * subqueries up to an ancestor. Column lists and empty, schema-only data sets come from the cached
 * table dictionary (Tables[1]) and always include ID, SYSTEM_DEFAULT_NORM_CODE and SCPT.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using FarPoint.Win.Spread;
using Cyroto.Common.Encoder;
using Cyroto.Common.Split;
using FarPoint.Win.Spread.CellType;
using System.Windows.Forms;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Classes;
    using Lassalle.Flow;
using Cyroto.Common.ContextCache;

namespace Cyroto.Norm.UniversalNorm
{
    /// <summary>
    /// 有关规范(业务)发布和使用(数据)的功能模块
    /// </summary>
    public partial class NormUtility
    {
        /// <summary>
        /// 1.根据树的顶层节点找到其所有的末级节点
        /// </summary>
        /// <param name="Tree"></param>
        /// <returns></returns>
        public static List<TreeNode> GetEndNodes(TreeNode Node)
        {
            // GetSubNodes supplies the candidates; only those without children are kept.
            List<TreeNode> subNodes = NormUtility.GetSubNodes(Node);
            List<TreeNode> endNodes = new List<TreeNode>();
            for (int i = 0; i < subNodes.Count; i++)
            {
                TreeNode n = subNodes[i];
                // GetNodeCount(true) counts descendants at every depth, so zero means the node has
                // no children at all.
                if (n.GetNodeCount(true) == 0)
                {
                    // The Contains check keeps the result free of duplicates even if the candidate
                    // list repeats a node.
                    if (!endNodes.Contains(n))
                    {
                        endNodes.Add(n);
                    }
                }
            }
            return endNodes;
        }
        /// <summary>
        /// 2.根据一批树节点找到其末级子节点(如果选中的节点都是末级子节点则返回本身)
        /// </summary>
        /// <param name="Tree"></param>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public static List<TreeNode> GetEndNodes(List<TreeNode> nodes)
        {
            // Unlike the overload above, this one does not descend: it only filters the given list
            // down to the nodes that have no children. When every given node is already a leaf,
            // the list comes back unchanged apart from duplicates.
            List<TreeNode> endNodes = new List<TreeNode>();
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNode n = nodes[i];
                if (n.GetNodeCount(true) == 0)
                {
                    if (!endNodes.Contains(n))
                    {
                        endNodes.Add(n);
                    }
                }
            }
            return endNodes;
        }
        /// <summary>
        /// 3.返回树中的所有末级子节点
        /// </summary>
        /// <param name="Tree"></param>
        /// <returns></returns>
        public static List<TreeNode> GetEndNodes(TreeView Tree)
        {
            // GetAllNodes gathers every node in the tree, and the list overload then keeps only
            // the leaves.
            List<TreeNode> subNodes = NormUtility.GetAllNodes(Tree);
            return GetEndNodes(subNodes);
        }
        /// <summary>
        /// 4.遍历所有的末级节点,并且删除没有选中的节点包括非选中终端节点的所有父节点
        /// </summary>
        /// <param name="Tree"></param>
        public static void DeleteUnSelectedNodes(TreeView Tree)
        {
            // The leaves are collected before anything is removed, so removals inside the loop do
            // not change which starting points are visited.
            List<TreeNode> endNodes = NormUtility.GetEndNodes(Tree);
            for (int i = 0; i < endNodes.Count; i++)
            {
                // Each leaf starts its own upward pruning walk, so branches are handled one at a
                // time.
                NormUtility.DeleteUnSelectedNodes(endNodes[i]);
            }
        }
        /// <summary>
        /// Pruning stops at the first checked node on the way up. For A (unchecked) &gt; B
        /// (checked) &gt; C (unchecked), C is removed, B stops the walk, and A stays as an
        /// unchecked ancestor of a checked node.
        /// </summary>
        private static void DeleteUnSelectedNodes(TreeNode Node)
        {
            // The parent is read before Remove, because a removed node no longer has a parent to
            // climb to.
            TreeNode parentNode = Node.Parent;
            if (!Node.Checked)
            {
                Node.Remove();
            }
            else
            {
                return;
            }
            // The walk climbs only to an unchecked parent that has just lost its last child. A
            // parent that still has other children is kept, because another branch may hold a
            // checked node.
            if (parentNode != null)
            {
                if (!parentNode.Checked)
                {
                    if (parentNode.Nodes.Count == 0)
                    {
                        DeleteUnSelectedNodes(parentNode);
                    }
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// 5.对于输入的树重新拷贝创建一颗相同的树,并且选中的节点也相同
        /// </summary>
        /// <param name="Tree"></param>
        /// <returns></returns>
        public static TreeView ColneTree(TreeView Tree)
        {
            // The clone shares the source's ImageList object, so icon indexes resolve the same way
            // in both trees.
            var ArchitectureTreeClone = new TreeView();
            ArchitectureTreeClone.ImageList = Tree.ImageList;

            for (int i = 0; i < Tree.Nodes.Count; i++)
            {
                // Clone copies each top-level node together with the subtree under it.
                TreeNode n = Tree.Nodes[i].Clone() as TreeNode;
                ArchitectureTreeClone.Nodes.Add(n);
            }
            // Nodes in the two trees are matched through the keys of GetAllNodeDic, so the source
            // and the clone must produce the same key set for the lookup in dicNew to succeed.
            Dictionary<string, TreeNode> dic = GetAllNodeDic(Tree);
            Dictionary<string, TreeNode> dicNew = GetAllNodeDic(ArchitectureTreeClone);
            string[] keys = new string[dic.Keys.Count];
            dic.Keys.CopyTo(keys, 0);
            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i];
                TreeNode n = dic[key];
                // Checks are only ever set to true here, never cleared; a clone node that is
                // already checked stays checked.
                if (n.Checked)
                {
                    dicNew[key].Checked = true;
                }
            }
            return ArchitectureTreeClone;
        }
        /// <summary>
        /// 6.判断输入的节点是不是连续选中(连续选中指从下往上选到的第一个勾选项之上不可以出现未勾选项,
        /// 这种情况的有效性一般是指一个用户可以有权限操作的按照末级组织树中连续的选项)，如果是则返回真否则返回假
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        public static bool ISContinuousSelected(TreeNode Node)
        {
            // Returns false when no checked node exists at or above Node. Otherwise it returns
            // true only when, above the nearest checked node, no checked node appears after an
            // unchecked one.
            List<TreeNode> nodes = new List<TreeNode>();
            // The list is passed in so that the recursive helper can fill it; at most one node is
            // added to it.
            NormUtility.GetLowestSelectedNode(Node, nodes);
            if (nodes == null || nodes.Count == 0)
            {
                return false;
            }
            // The walk starts at the lowest checked node, so unchecked nodes below it never count
            // against continuity.
            TreeNode startNode = nodes[0];
            List<TreeNode> rtn = new List<TreeNode>();
            bool ret = false;
            // Example: on the path R (checked) > P (unchecked) > N (checked), the walk from N
            // records P, then finds R checked and sets the flag, so the result is false. With R
            // unchecked, the result is true.
            ISContinuousSelected(startNode, rtn, ref ret);
            return !ret;
        }
        /// <summary>
        /// 6.1找到离输入的节点最近的被选择了的节点
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="nodes"></param>
        public static void GetLowestSelectedNode(TreeNode Node, List<TreeNode> nodes)
        {
            // Replacing a null list here is only seen inside this call, so callers must pass a
            // list of their own to get the result back.
            if (nodes == null)
            {
                nodes = new List<TreeNode>();
            }
            // The search climbs from Node itself, so a checked Node is its own answer; a path with
            // no checked node leaves the list empty.
            if (Node.Checked)
            {
                nodes.Add(Node);
            }
            else
            {
                if (Node.Parent != null)
                {
                    NormUtility.GetLowestSelectedNode(Node.Parent, nodes);
                }
            }
        }
        /// <summary>
        /// Walks upward, collecting unchecked nodes. Once at least one unchecked node has been
        /// seen, meeting a checked node sets HaveUnContinuous and ends the walk.
        /// </summary>
        private static void ISContinuousSelected(TreeNode Node, List<TreeNode> NotSelectedNodes, ref bool HaveUnContinuous)
        {
            if (NotSelectedNodes == null)
            {
                NotSelectedNodes = new List<TreeNode>();
            }
            if (NotSelectedNodes.Count > 0)
            {
                if (Node.Checked)
                {
                    HaveUnContinuous = true;
                    return;
                }
            }
            // An unchecked node is added only after the test above, so the starting node (checked)
            // never trips the flag by itself.
            if (!Node.Checked)
            {
                NotSelectedNodes.Add(Node);
            }
            if (Node.Parent != null)
            {
                NormUtility.ISContinuousSelected(Node.Parent, NotSelectedNodes, ref HaveUnContinuous);
            }
        }
        /// <summary>
        /// 7.找到树的顶级节点
        /// </summary>
        public static void GetTopNode(TreeNode Node, out TreeNode TopNode)
        {
            // Follows Parent links to the node that has no parent and returns it through the out
            // parameter.
            TopNode = null;
            if (Node.Parent == null)
            {
                TopNode = Node;
            }
            else
            {
                NormUtility.GetTopNode(Node.Parent, out TopNode);
            }
        }
        /// <summary>
        /// 8.获取输入节点及其所有下级节点的集合（顺序从上往下排列）
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="Nodes"></param>
        /// <returns></returns>
        public static List<TreeNode> GetNodesFromUpperToDown(TreeNode Node)
        {
            // The result is in pre-order: each node comes before its children, and siblings keep
            // their tree order.
            List<TreeNode> returnNodes = new List<TreeNode>();
            NormUtility.GetNodesFromUpperToDown(Node, returnNodes);
            return returnNodes;
        }
        /// <summary>
        /// 获取输入节点及其所有下级节点的集合（顺序从上往下排列）
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="Nodes"></param>
        private static void GetNodesFromUpperToDown(TreeNode Node, List<TreeNode> Nodes)
        {
            if (Nodes == null)
            {
                Nodes = new List<TreeNode>();
            }
            // The Contains guard keeps one entry per node, at the cost of a linear scan for every
            // insert.
            if (!Nodes.Contains(Node))
            {
                Nodes.Add(Node);
            }
            // Recursing into each child before moving to the next sibling finishes a whole branch
            // before starting the next one.
            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                TreeNode currNd = Node.Nodes[i];
                NormUtility.GetNodesFromUpperToDown(currNd, Nodes);
            }
        }
        /// <summary>
        /// 9.根据输入的节点向上找到其在树中的所有父节点形成的from查询条件串
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        public static string GetAllParentFrom(TreeNode Node)
        {
            // Gives node names from Node up to the root, joined by commas. For C under B under A
            // the result is "C,B,A".
            string from = "";
            NormUtility.GetAllParentFrom(Node, ref from);
            // The trailing comma left by the recursion is cut off here.
            from = from.Trim().TrimEnd(",".ToCharArray());
            return from;
        }
        /// <summary>
        /// 9.1根据输入的节点向上找到其在树中的所有父节点形成的from查询条件串
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        private static void GetAllParentFrom(TreeNode Node, ref string from)
        {
            // Name, not Text, supplies the table name used in the list.
            string key = Node.Name;
            from += key + ",";
            if (Node.Parent != null)
            {
                NormUtility.GetAllParentFrom(Node.Parent, ref from);
            }
        }
        /// <summary>
        /// 10.根据输入的节点向上找到其在树中的所有父节点形成的where条件串,where条件的格式是: (A.SCPT = B.ID AND B.SCPT = C.ID)
        /// @param Node 需要以此查找的节点
        /// @return
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        public static string GetAllParentWhere(TreeNode Node)
        {
            // For C under B under A, the helper builds "C.SCPT = B.ID AND B.SCPT = A.ID AND ", and
            // the trim leaves "(C.SCPT = B.ID AND B.SCPT = A.ID )". A node without a parent gives
            // "()".
            string where = "";
            if (Node.Parent != null)
            {
                NormUtility.GetParentWhere(Node, ref where);
            }

            where = where.Trim().TrimEnd("AND".ToCharArray());
            where = "(" + where + ")";
            return where;
        }
        /// <summary>
        /// 10.1获取parent的过滤条件
        /// </summary>
        /// <param name="Node"></param>
        /// <param name="where"></param>
        public static void GetParentWhere(TreeNode Node, ref string where)
        {
            // Each level adds one child-to-parent link through GetRelationWhere, followed by " AND
            // ", and then repeats from the parent until it reaches the root.
            if (where == null)
            {
                where = "";
            }
            if (Node.Parent != null)
            {
                string TableName = Node.Name;
                string ParentTableName = Node.Parent.Name;
                where += NormUtility.GetRelationWhere(TableName, ParentTableName) + " AND ";
                NormUtility.GetParentWhere(Node.Parent, ref where);
            }
        }
        /// <summary>
        /// 11.找到一批sheetView中设置的表名
        /// </summary>
        /// <param name="Sheets"></param>
        /// <returns></returns>
        public static List<string> GetTableNames(SheetViewCollection Sheets)
        {
            // One name is taken per sheet, in sheet order, from the "@TABLENAME" sheet tag. Sheets
            // without that tag are skipped, and repeated names are not merged.
            List<string> tableNames = new List<string>();
            for (int k = 0; k < Sheets.Count; k++)
            {
                SheetView sheet = Sheets[k];
                string tableName = "";
                // The -1, -1 position asks for the tag set on the sheet itself rather than on a
                // cell.
                TagerStruct t = Cyroto.Client.BizUIS.cellUtility.GetSheetTagItem(sheet, -1, -1, "@TABLENAME");
                if (string.IsNullOrEmpty(t.Content))
                {

                    continue;
                }
                tableName = t.Content;
                tableNames.Add(tableName);
            }
            return tableNames;
        }
        /// <summary>
        /// 12. 获取两表之间的相对应关系.
        /// @param TableName 当前表名
        /// @param ParentTableName 父表名
        /// @return
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ParentTableName"></param>
        /// <returns></returns>
        public static string GetRelationWhere(string TableName, string ParentTableName)
        {
            // The parent link: the child's SCPT column holds the ID of its parent row. For ("B",
            // "A") the result is "B.SCPT = A.ID".
            return TableName + ".SCPT = " + ParentTableName + ".ID";
        }
        /// <summary>
        /// 获取两表之间的相对应关系.
        /// @param from 当前表名
        /// @param Parentfrom 父表名(父表的作用是和子表关联而过滤子表的数据所以这里的父表指可以直接通过过滤意义上的表名如果是通过其他字段值和子表关联的虚表那么需要定位到HARDTABLE)
        /// @return
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ParentTableName"></param>
        /// <returns></returns>
        public static string GetREFRelationWhere(string TableName, string ParentTableName)
        {
            // Table 3 of the cached dictionary is read as a column list. Each row that joins
            // TableName to ParentTableName has a REFEDCOLEXP value of the form "Parent.Column".
            DataTable columnTable = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3];
            // The LIKE pattern "Parent.%" picks only the columns that refer to this parent table.
            DataRow[] rows = columnTable.Select("TABLENAME = '" + TableName + "' AND REFEDCOLEXP LIKE '" + ParentTableName + ".%'");
            string returnWhere = "";
            for (int i = 0; i < rows.Length; i++)
            {
                string TableNameColumn = rows[i]["COLNAME"].ToString();
                string refedColumnExpress = rows[i]["REFEDCOLEXP"].ToString();
                if (string.IsNullOrEmpty(refedColumnExpress) || string.IsNullOrEmpty(TableNameColumn))
                {
                    continue;
                }
                // Each match adds a column-to-column join, for example "B.PCODE = A.CODE AND ".
                returnWhere += TableName + "." + TableNameColumn + " = " + refedColumnExpress + " AND ";
            }
            // The trailing keyword is cut off as in GetAllParentWhere. Parentheses are added only
            // when at least one reference was found; otherwise an empty string is returned.
            returnWhere = returnWhere.Trim().TrimEnd("AND".ToCharArray());
            if (!string.IsNullOrEmpty(returnWhere))
            {
                returnWhere = "(" + returnWhere + ")";
            }
            return returnWhere;
        }


        /// <summary>
        /// 13. 规范: 获取某一个表的数据只限于对应他父节点下的数据
        /// @param TableName 当前表名
        /// @param ParentID 当前节点的父节点的ID
        /// @return
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ParentID"></param>
        /// <returns></returns>
        public static string GetParentWhere(string TableName, string ParentID)
        {
            // The ID is written as a quoted literal. For ("B", "x'1") the result is "B.SCPT =
            // 'x''1'".
            return TableName + ".SCPT = '" + EscapeSqlValue(ParentID) + "'";
        }
        /// <summary>
        /// 规范: 获取某一个表的数据只限于对应他父节点下的数据
        /// @param TableName 当前表名
        /// @param ParentIDS 当前节点的父节点的ID
        /// @return
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ParentIDS"></param>
        /// <returns></returns>
        public static string GetParentWhere(string TableName, List<string> ParentIDS)
        {
            // The allowed parent IDs are joined with OR and no parentheses are added, so a caller
            // that combines this with AND must wrap it. Null or empty IDs are skipped, and if all
            // are skipped the result is "".
            string returnWhere = "";
            for (int i = 0; i < ParentIDS.Count; i++)
            {
                string p = ParentIDS[i];
                if (string.IsNullOrEmpty(p))
                {
                    continue;
                }
                returnWhere += TableName + ".SCPT = '" + EscapeSqlValue(p) + "' OR ";
            }
            // TrimEnd stops at the space before the trailing "OR", because the last literal ends
            // in a quote.
            returnWhere = returnWhere.Trim().TrimEnd("OR".ToCharArray());
            return returnWhere;
        }
        /// <summary>
        /// 14. 获取参照信息的查询
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ParentTableName"></param>
        /// <param name="Sheet"></param>
        /// <param name="ParentSheet"></param>
        /// <param name="flag"></param>
        /// <param name="ParentFlag"></param>
        /// <returns></returns>
        public static string GetREFParentWhere(string TableName, string ParentTableName, SheetView Sheet, SheetView ParentSheet, InputFlag flag, InputFlag ParentFlag)
        {
            // Same lookup as GetREFRelationWhere, but each referenced column is compared with the
            // value in the parent sheet's current grid row instead of being joined to the parent
            // column.
            DataTable columnTable = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3];
            DataRow[] rows = columnTable.Select("TABLENAME = '" + TableName + "' AND REFEDCOLEXP LIKE '" + ParentTableName + ".%'");
            string returnWhere = "";
            for (int i = 0; i < rows.Length; i++)
            {
                string TableNameColumn = rows[i]["COLNAME"].ToString();
                string refedColumnExpress = rows[i]["REFEDCOLEXP"].ToString();
                // Expressions without a dot are skipped so that parts[1] below always exists.
                if (string.IsNullOrEmpty(refedColumnExpress) || refedColumnExpress.IndexOf(".") == -1 || string.IsNullOrEmpty(TableNameColumn))
                {
                    continue;
                }
                string[] parts = Spliter.SplitString(refedColumnExpress, ".");
                string colName = parts[1];
                // The value is read from the row given by ParentFlag.GridRowIndex, under the
                // column named after the dot.
                object value = GetCellDataByColName(ParentSheet, ParentFlag.GridRowIndex, colName);
                string dataStr = "";
                if (value != null)
                {
                    dataStr = value.ToString();
                }
                //单引号是否要加入取决于表类型和字段
                var tager = GetTager(flag.Columns, TableNameColumn);
                // A value is quoted when the column's display type is not numeric or boolean. It
                // is also quoted when the type is numeric but the text is not a plain number. For
                // example, an INT column with "12" stays 12, while "12a" becomes '12a'. An empty
                // value under a numeric type is written as NULL.
                if ((tager.DISPTYPE != "BOOL"
                    && tager.DISPTYPE != "CURRENCY"
                    && tager.DISPTYPE != "SHORT"
                    && tager.DISPTYPE != "INT"
                    && tager.DISPTYPE != "LONG"
                    && tager.DISPTYPE != "DECIMAL"
                    )
                    || (dataStr.Length > 0 && !IsNumericLiteral(dataStr)))
                {
                    dataStr = "'" + EscapeSqlValue(dataStr.ToString()) + "'";
                }
                else if (dataStr.Length == 0)
                {
                    dataStr = "NULL";
                }
                // The child column is qualified with TableName, while the right side is a literal
                // taken from the parent row.
                returnWhere += TableName + "." + TableNameColumn + " = " + dataStr + " AND ";
            }
            returnWhere = returnWhere.Trim().TrimEnd("AND".ToCharArray());
            if (!string.IsNullOrEmpty(returnWhere))
            {
                returnWhere = "(" + returnWhere + ")";
            }
            return returnWhere;
        }
        /// <summary>
        /// 14. 获取参照信息的查询
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ParentTableName"></param>
        /// <param name="ParentRow"></param>
        /// <returns></returns>
        public static string GetREFParentWhere(string TableName, string ParentTableName, DataRow ParentRow)
        {
            // Same as the sheet overload, except that values come from a DataRow and display types
            // are looked up by table and column name.
            DataTable columnTable = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3];
            DataRow[] rows = columnTable.Select("TABLENAME = '" + TableName + "' AND REFEDCOLEXP LIKE '" + ParentTableName + ".%'");
            string returnWhere = "";
            for (int i = 0; i < rows.Length; i++)
            {
                string TableNameColumn = rows[i]["COLNAME"].ToString();
                string refedColumnExpress = rows[i]["REFEDCOLEXP"].ToString();
                if (string.IsNullOrEmpty(refedColumnExpress) || refedColumnExpress.IndexOf(".") == -1 || string.IsNullOrEmpty(TableNameColumn))
                {
                    continue;
                }
                string[] parts = Spliter.SplitString(refedColumnExpress, ".");
                string colName = parts[1];
                // A database null in the row is DBNull.Value, which is not null, and its ToString
                // gives an empty string.
                object value = ParentRow[colName];
                string dataStr = "";
                if (value != null)
                {
                    dataStr = value.ToString();
                }
                //单引号是否要加入取决于表类型和字段
                var tager = Cyroto.Client.BizCommon.GetColDispType(TableName, TableNameColumn);
                // The quoting rule is the same as in the sheet overload: non-numeric types are
                // always quoted, numeric types are quoted only for text that is not empty and not
                // a plain number, and empty text under a numeric type is written as NULL.
                if ((tager != "BOOL"
                    && tager != "CURRENCY"
                    && tager != "SHORT"
                    && tager != "INT"
                    && tager != "LONG"
                    && tager != "DECIMAL"
                    )
                    || (dataStr.Length > 0 && !IsNumericLiteral(dataStr)))
                {
                    dataStr = "'" + EscapeSqlValue(dataStr.ToString()) + "'";
                }
                else if (dataStr.Length == 0)
                {
                    dataStr = "NULL";
                }
                returnWhere += TableName + "." + TableNameColumn + " = " + dataStr + " AND ";
            }
            returnWhere = returnWhere.Trim().TrimEnd("AND".ToCharArray());
            if (!string.IsNullOrEmpty(returnWhere))
            {
                returnWhere = "(" + returnWhere + ")";
            }
            return returnWhere;
        }

        /// <summary>
        /// Builds an OR of equality tests between dictionary item text and every sheet column whose
        /// tag XML declares a REF_DICTIONARY reference with CODE equal to dicCodeClass. It returns
        /// "" when no column qualifies.
        /// </summary>
        public static string GetDicWhere(SheetView sheet, TagerStruct[] tagerStruct, string dicCodeClass, string dicItemText)
        {
            string where = "";
            for (int i = 0; i < tagerStruct.Length; i++)
            {
                TagerStruct Ts = tagerStruct[i];
                // Content holds the column's reference XML, and an empty Content means the column
                // has no reference.
                string ColInfo = Ts.Content;
                if (string.IsNullOrEmpty(ColInfo))
                {
                    continue;
                }
                // Only the first DOCUMENTTYPE and CODE elements of the XML are read.
                string DOCUMENTTYPE = XmlCoder.GetFistNodeInnerText(ColInfo, "DOCUMENTTYPE");
                if (DOCUMENTTYPE != "REF_DICTIONARY")
                {
                    continue;
                }
                string CODE = XmlCoder.GetFistNodeInnerText(ColInfo, "CODE");
                if (dicCodeClass != CODE)
                {
                    continue;
                }
                //参照字典的情况
                int X = Ts.X; int Y = Ts.Y;
                // The tag's X and Y locate the cell whose tager gives the column name. Columns
                // without a tager are skipped.
                INormTager Tag = GetTager(sheet, X, Y);
                if (Tag == null)
                {
                    continue;
                }
                where += Tag.COLNAME + " = '" + EscapeSqlValue(dicItemText) + "' OR ";
            }
            where = where.Trim().TrimEnd("OR".ToCharArray());
            if (!string.IsNullOrEmpty(where))
            {
                where = "(" + where + ")";
            }
            return where;
        }
        /// <summary>
        /// Same matching as GetDicWhere, but it compares by code prefix with LIKE. An item code
        /// "01" also matches columns holding "0102" and other deeper codes under it.
        /// </summary>
        public static string GetDicWhereByCode(SheetView sheet, TagerStruct[] tagerStruct, string dicCodeClass, string dicItemCode)
        {
            string where = "";
            for (int i = 0; i < tagerStruct.Length; i++)
            {
                TagerStruct Ts = tagerStruct[i];
                string ColInfo = Ts.Content;
                if (string.IsNullOrEmpty(ColInfo))
                {
                    continue;
                }
                string DOCUMENTTYPE = XmlCoder.GetFistNodeInnerText(ColInfo, "DOCUMENTTYPE");
                if (DOCUMENTTYPE != "REF_DICTIONARY")
                {
                    continue;
                }
                string CODE = XmlCoder.GetFistNodeInnerText(ColInfo, "CODE");
                if (dicCodeClass != CODE)
                {
                    continue;
                }
                //参照字典的情况
                int X = Ts.X; int Y = Ts.Y;
                INormTager Tag = GetTager(sheet, X, Y);
                if (Tag == null)
                {
                    continue;
                }
                where += Tag.COLNAME + " LIKE '" + EscapeSqlValue(dicItemCode) + "%' OR ";
            }
            where = where.Trim().TrimEnd("OR".ToCharArray());
            if (!string.IsNullOrEmpty(where))
            {
                where = "(" + where + ")";
            }
            return where;
        }

        /// <summary>
        /// Here the columns come as "TABLE.COLUMN" strings, and the reference XML is read from
        /// SYS_COLREFS through the column's ID in the cached dictionary rather than from sheet
        /// tags.
        /// </summary>
        public static string GetDicWhere(List<IRPTTager> cols, string dicCodeClass, string dicItemText)
        {
            string where = "";
            for (int i = 0; i < cols.Count; i++)
            {
                IRPTTager Ts = cols[i];
                string ColName = Ts.Content;
                // Content must contain a dot; parts[0] is taken as the table and parts[1] as the
                // column.
                string[] parts = Spliter.SplitString(ColName, ".");
                string tableName = parts[0];
                string colName = parts[1];
                DataTable columnTable = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[3];
                // Only dictionary rows with no REFEDCOLEXP are used, so columns that refer to
                // another table are left out.
                var rows = columnTable.Select("TABLENAME = '" + tableName + "' AND COLNAME = '" + colName + "' AND REFEDCOLEXP IS NULL ");
                if (rows.Length == 0)
                {
                    continue;
                }
                var colID = rows[0]["ID"].ToString();
                // The check for stored reference text comes first, so columns without an
                // EXPRESSION entry are skipped before any text is read.
                bool tableRef = DataUtility.HaveTxtFile("SYS_COLREFS", "EXPRESSION", colID);
                if (!tableRef)
                {
                    continue;
                }
                var ColInfo = DataUtility.GetTxtDatas("SYS_COLREFS", "ID", colID, "EXPRESSION", 10240);
                if (string.IsNullOrEmpty(ColInfo))
                {
                    continue;
                }
                string DOCUMENTTYPE = XmlCoder.GetFistNodeInnerText(ColInfo, "DOCUMENTTYPE");
                if (DOCUMENTTYPE != "REF_DICTIONARY")
                {
                    continue;
                }
                string CODE = XmlCoder.GetFistNodeInnerText(ColInfo, "CODE");
                if (dicCodeClass != CODE)
                {
                    continue;
                }
                //参照字典的情况
                where += ColName + " = '" + EscapeSqlValue(dicItemText) + "' OR ";
            }
            where = where.Trim().TrimEnd("OR".ToCharArray());
            if (!string.IsNullOrEmpty(where))
            {
                where = "(" + where + ")";
            }
            return where;
        }


        /// <summary>
        /// 14. 构建表数据类型层次树过程中,针对选中的节点检查其的合理性 <br/>
        /// (包括:是否选择了节点,检查是否选择了多个根节点,检查是否选择了两个没有参照的根节点,检查是否选择了两个没有参照的不同分支下的节点)<br/>
        /// @param mess 为检查失败的原因
        /// @param SelectedTbls 表明输入的一群节点的名字的集合
        /// @return
        /// </summary>
        /// <param name="mess"></param>
        /// <param name="SelectedTbls"></param>
        /// <returns></returns>
        public static bool CheckRelationSelectedTbls(TreeView HereTree, out string mess, out List<string> SelectedTbls)
        {
            // On success, SelectedTbls holds the Name of every checked node. On failure it is
            // empty and mess carries the message shown to the user.
            mess = "";
            SelectedTbls = new List<string>();
            // The work is done on a clone, so the caller's tree keeps all its nodes and checks.
            TreeView TmpTree = ColneTree(HereTree);
            // After pruning, unchecked nodes survive only as ancestors of checked ones, which is
            // why the checked flag is tested again below.
            DeleteUnSelectedNodes(TmpTree);
            List<TreeNode> tmpNodes = GetAllNodes(TmpTree);
            List<TreeNode> Nodes = new List<TreeNode>();
            for (int i = 0; i < tmpNodes.Count; i++)
            {
                TreeNode n = tmpNodes[i];
                if (n.Checked)
                {
                    if (!Nodes.Contains(n))
                    {
                        Nodes.Add(n);
                    }
                }
            }
            // No checked node at all is rejected with the same message as a selection spread over
            // several roots.
            if (Nodes.Count == 0)
            {
                mess = "请选择一个表或者有关系的多个表";
                return false;
            }
            List<TreeNode> lastNodes = GetEndNodes(Nodes);
            string secondPath = "";
            // The first segment of FullPath is the root's Text, so all checked nodes must sit
            // under the same root. The clone's default path separator is a backslash, which
            // matches the split.
            for (int i = 0; i < Nodes.Count; i++)
            {
                string path = Nodes[i].FullPath;
                // FullPath is built from node Text, not Name, so two roots with the same display
                // text cannot be told apart here.
                string[] names = Spliter.SplitString(path, "\\");
                if (string.IsNullOrEmpty(secondPath))
                {
                    secondPath = names[0];
                }
                if (names[0] != secondPath)
                {
                    mess = "请选择一个表或者有关系的多个表";
                    return false;
                }
            }
            TreeNode node = lastNodes[0];
            List<string> tname = new List<string>();
            // The names are returned in the order GetAllNodes lists the checked nodes.
            for (int i = 0; i < Nodes.Count; i++)
            {
                TreeNode n = Nodes[i];
                string key = n.Name;
                tname.Add(key);
            }
            SelectedTbls = tname;
            return true;
        }

        /// <summary>
        /// 取得上层统一属性节点的过滤条件
        /// </summary>
        /// <param name="SubTableName"></param>
        /// <param name="UpperTableName"></param>
        /// <returns></returns>
        public static string GetUpperRelationWhere(TreeView RelationTree, string SubTableName, string UpperTableName, string UpperCode, out bool HaveRelation)
        {
            // Walks from SubTableName up RelationTree to UpperTableName and nests one "SCPT IN
            // (SELECT ID FROM parent WHERE" per step. For C under B under A with code "01" the
            // result is "C.SCPT IN (SELECT ID FROM B WHERE B.SCPT IN (SELECT ID FROM A WHERE
            // A.SYSTEM_DEFAULT_NORM_CODE LIKE '01%'))".
            HaveRelation = false;
            try
            {
                string where = "";
                string startTableName = SubTableName;
                // If no node is found, cNode is null, the loop does not run, and the result is ""
                // with HaveRelation left false.
                TreeNode cNode = NormUtility.GetNode(RelationTree, SubTableName);
                List<string> nodes = new List<string>();
                nodes.Add(startTableName);
                // Node names are compared exactly as stored, with no change of case.
                while (cNode != null && cNode.Name != UpperTableName)
                {
                    // If UpperTableName is not an ancestor, the walk passes the root: pNode
                    // becomes null and reading its Name throws. The catch then returns "" with
                    // HaveRelation still false.
                    TreeNode pNode = cNode.Parent;
                    string str = "";
                    if (cNode != null)
                    {
                        str = pNode.Name;
                        cNode = pNode;
                    }
                    else
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(str))
                    {
                        nodes.Add(str);
                        startTableName = str;
                    }
                    else
                    {
                        break;
                    }
                }
                // A relation exists only when the walk ended on UpperTableName and the two tables
                // differ. A table compared with itself gives "" here.
                if (startTableName == UpperTableName && startTableName != SubTableName && UpperTableName != SubTableName)//此种情况代表相关
                {
                    HaveRelation = true;
                    // Each step but the last opens a subquery from the current table to the next
                    // one up, so the list order (start table first) fixes the nesting.
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        string child = nodes[i];
                        if (i != nodes.Count - 1)
                        {
                            string parent = nodes[i + 1];
                            where += child + ".SCPT IN (SELECT ID FROM " + parent + " WHERE ";
                        }
                    }
                    where += nodes[nodes.Count - 1] + ".SYSTEM_DEFAULT_NORM_CODE LIKE '" + EscapeSqlValue(UpperCode) + "%'";
                    // One closing parenthesis is added per subquery opened, which is nodes.Count -
                    // 1.
                    for (int i = 0; i < nodes.Count - 1; i++)
                    {
                        where += ")";
                    }
                }
                return where;
            }
            catch
            {
                // Any exception during the walk ends in an empty filter; callers have to check
                // HaveRelation to tell "no relation" from a real filter.
                return "";
            }
        }

        /// <summary>
        /// 获取在两不同的业务域节点联合查询时的where条件
        /// </summary>
        /// <param name="NowTableName"></param>
        /// <param name="AimTableName"></param>
        /// <param name="AimTableNameDataCode"></param>
        /// <param name="HaveRelation"></param>
        /// <returns></returns>
        public static string GetRelationWhere(string NowTableName, string AimTableName, string AimTableNameDataCode, out bool HaveRelation)
        {
            // Both names are upper-cased and trimmed before comparing, so "a " and "A" count as
            // the same table.
            NowTableName = NowTableName.ToUpper().Trim();
            AimTableName = AimTableName.ToUpper().Trim();
            string where = "";
            HaveRelation = false;
            // For the same table, the filter is an exact match on SYSTEM_DEFAULT_NORM_CODE,
            // whereas the ancestor path below uses a prefix match.
            if (NowTableName == AimTableName)
            {
                //如果是同一个表
                HaveRelation = true;
                where = NowTableName + ".SYSTEM_DEFAULT_NORM_CODE = '" + EscapeSqlValue(AimTableNameDataCode) + "'";
                return where;
            }
            where = NormUtility.GetUpperRelationWhere(AutoItems.AllRelationTree, NowTableName, AimTableName, AimTableNameDataCode, out HaveRelation);
            return where;
        }

        /// <summary>
        /// 取得上层统一属性节点的过滤条件
        /// </summary>
        /// <param name="SubTableName"></param>
        /// <param name="UpperTableName"></param>
        /// <returns></returns>
        public static string GetUpperRelationWhereByConditon(TreeView RelationTree, string SubTableName, string UpperTableName, string UpperWhere, out bool HaveRelation)
        {
            // An empty condition becomes " 1=1 ", so the innermost subquery always has a WHERE
            // body.
            if (string.IsNullOrEmpty(UpperWhere))
            {
                UpperWhere = " 1=1 ";
            }
            HaveRelation = false;
            try
            {
                string where = "";
                string startTableName = SubTableName;
                TreeNode cNode = NormUtility.GetNode(RelationTree, SubTableName);
                List<string> nodes = new List<string>();
                nodes.Add(startTableName);
                while (cNode != null && cNode.Name != UpperTableName)
                {
                    TreeNode pNode = cNode.Parent;
                    string str = "";
                    if (cNode != null)
                    {
                        str = pNode.Name;
                        cNode = pNode;
                    }
                    else
                    {
                        break;
                    }
                    if (!string.IsNullOrEmpty(str))
                    {
                        nodes.Add(str);
                        startTableName = str;
                    }
                    else
                    {
                        break;
                    }
                }
                // The relation test and the nesting are the same as in GetUpperRelationWhere; only
                // the innermost condition differs.
                if (startTableName == UpperTableName && startTableName != SubTableName && UpperTableName != SubTableName)//此种情况代表相关
                {
                    HaveRelation = true;
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        string child = nodes[i];
                        if (i != nodes.Count - 1)
                        {
                            string parent = nodes[i + 1];
                            where += child + ".SCPT IN (SELECT ID FROM " + parent + " WHERE ";
                        }
                    }
                    where += UpperWhere;
                    for (int i = 0; i < nodes.Count - 1; i++)
                    {
                        where += ")";
                    }
                }
                return where;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 获取在两不同的业务域节点联合查询时的where条件
        /// </summary>
        /// <param name="NowTableName"></param>
        /// <param name="AimTableName"></param>
        /// <param name="AimWhere"></param>
        /// <param name="HaveRelation"></param>
        /// <returns></returns>
        public static string GetRelationWhereByCondition(string NowTableName, string AimTableName, string AimWhere, out bool HaveRelation)
        {
            // The same " 1=1 " default applies, so the same-table case below returns a condition
            // that is always true.
            if (string.IsNullOrEmpty(AimWhere))
            {
                AimWhere = " 1=1 ";
            }
            NowTableName = NowTableName.ToUpper().Trim();
            AimTableName = AimTableName.ToUpper().Trim();
            string where = "";
            HaveRelation = false;
            // For the same table, the given condition is returned as it is, with HaveRelation set
            // to true.
            if (NowTableName == AimTableName)
            {
                //如果是同一个表
                HaveRelation = true;
                where = AimWhere;
                return where;
            }
            where = NormUtility.GetUpperRelationWhereByConditon(AutoItems.AllRelationTree, NowTableName, AimTableName, AimWhere, out HaveRelation);
            return where;
        }

        /// <summary>
        /// 根据表名和ID获取一行数据
        /// @param TableName
        /// @param ID
        /// @return
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static DataRow GetDataRow(string TableName, string ID)
        {
            // Only the first row is returned, and null means that no row has this ID.
            string sql = "select * from " + TableName + " where id = '" + EscapeSqlValue(ID) + "'";
            DataTable Dtb = Cyroto.Client.DACClient.GetDataTable(sql);
            if (Dtb.Rows.Count == 0)
            {
                return null;
            }
            return Dtb.Rows[0];
        }

        /// <summary>
        /// 返回数据集的结构:由数据文件目录表中指定了的字段组成,并总是包含ID、SYSTEM_DEFAULT_NORM_CODE和SCPT
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static DataSet GetDataSetStruct(string TableName)
        {
            // Column names come from table 1 of the cached dictionary for this table. They are
            // upper-cased, trimmed and de-duplicated, and keep dictionary order.
            var rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + TableName + "'");
            List<string> columns = new List<string>();
            for (int i = 0; i < rows.Length; i++)
            {
                string TableNameColumn = rows[i]["COLNAME"].ToString().ToUpper().Trim();
                if (columns.Contains(TableNameColumn))
                {
                    continue;
                }
                else columns.Add(TableNameColumn);
            }
            // ID, SYSTEM_DEFAULT_NORM_CODE and SCPT are appended when missing, because key, code
            // and parent-link filters elsewhere rely on them.
            if (!columns.Contains("ID"))
            {
                columns.Add("ID");
            }
            if (!columns.Contains("SYSTEM_DEFAULT_NORM_CODE"))
            {
                columns.Add("SYSTEM_DEFAULT_NORM_CODE");
            }
            if (!columns.Contains("SCPT"))
            {
                columns.Add("SCPT");
            }
            string[] c = columns.ToArray();
            string colsStr = "";
            for (int i = 0; i < c.Length; i++)
            {
                colsStr += c[i] + ",";
            }
            colsStr = colsStr.TrimEnd(",".ToCharArray());
            // "1<>1" is never true, so the query returns the columns and their types but no rows.
            string sql = "select " + colsStr + " FROM " + TableName + " where 1<>1 ";
            return Cyroto.Client.DACClient.GetDataSet(sql);
        }

        /// <summary>
        /// @param r
        /// @return
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static DataRow InitRow(DataRow r)
        {
            // The row is changed in place and then returned. Integer and decimal columns get 0,
            // byte[] columns get DBNull, DateTime columns get today's date, and every other column
            // keeps its current value.
            for (int i = 0; i < r.Table.Columns.Count; i++)
            {
                // All four type tests are checked on every column; a column matches at most one of
                // them.
                if (r.Table.Columns[i].DataType == typeof(int) || r.Table.Columns[i].DataType == typeof(short) || r.Table.Columns[i].DataType == typeof(long) || r.Table.Columns[i].DataType == typeof(decimal))
                {
                    r[i] = 0;
                }
                if (r.Table.Columns[i].DataType == typeof(byte[]))
                {
                    r[i] = DBNull.Value;
                }
                if (r.Table.Columns[i].DataType == typeof(DateTime))
                {
                    r[i] = DateTime.Today;
                }
            }
            return r;
        }

        /// <summary>
        /// 初始化行中各列的默认值
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static DataRow InitRowExceptID(DataRow r)
        {
            // Sets the same per-type defaults as InitRow, walking every column of the row's table,
            // and returns the same row.
            for (int i = 0; i < r.Table.Columns.Count; i++)
            {
                if (r.Table.Columns[i].DataType == typeof(int) || r.Table.Columns[i].DataType == typeof(short) || r.Table.Columns[i].DataType == typeof(long) || r.Table.Columns[i].DataType == typeof(decimal))
                {
                    r[i] = 0;
                }
                if (r.Table.Columns[i].DataType == typeof(byte[]))
                {
                    r[i] = DBNull.Value;
                }
                if (r.Table.Columns[i].DataType == typeof(DateTime))
                {
                    r[i] = DateTime.Today;
                }
            }
            return r;
        }


        /// <summary>
        /// 根据输入表名返回需要查询的列字符串，格式为，字段名
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static string GetCols(string TableName)
        {
            // Builds the same column list as GetDataSetStruct, in the same order, but returns it
            // as a comma-separated string, for example "NAME,ID,SYSTEM_DEFAULT_NORM_CODE,SCPT".
            var rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + TableName + "'");
            List<string> columns = new List<string>();
            for (int i = 0; i < rows.Length; i++)
            {
                string TableNameColumn = rows[i]["COLNAME"].ToString().ToUpper().Trim();
                if (columns.Contains(TableNameColumn))
                {
                    continue;
                }
                else columns.Add(TableNameColumn);
            }
            // The three columns every table is expected to have are appended only when the
            // dictionary did not list them.
            if (!columns.Contains("ID"))
            {
                columns.Add("ID");
            }
            if (!columns.Contains("SYSTEM_DEFAULT_NORM_CODE"))
            {
                columns.Add("SYSTEM_DEFAULT_NORM_CODE");
            }
            if (!columns.Contains("SCPT"))
            {
                columns.Add("SCPT");
            }
            string[] c = columns.ToArray();
            string colsStr = "";
            for (int i = 0; i < c.Length; i++)
            {
                colsStr += c[i] + ",";
            }
            colsStr = colsStr.TrimEnd(",".ToCharArray());
            return colsStr;
        }
 

        /// <summary>
        /// 根据表格中需要保存的列返回需要查询的列字符串，格式为，字段名
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static string GetRPTSaveCols(SheetView sheet)
        {
            // Columns come from the sheet's save tags rather than from the dictionary, and their
            // Content is used exactly as stored.
            List<IRPTTager> tags = GetRPTSaveNormColumns(sheet);
            var rows = tags;
            List<string> columns = new List<string>();
            for (int i = 0; i < rows.Count; i++)
            {
                string TableNameColumn = rows[i].Content;
                // De-duplication here is case-sensitive, since Content is not upper-cased as it is
                // in GetCols.
                if (columns.Contains(TableNameColumn))
                {
                    continue;
                }
                else columns.Add(TableNameColumn);
            }
            // ID, SYSTEM_DEFAULT_NORM_CODE and SCPT are appended the same way as in GetCols.
            if (!columns.Contains("ID"))
            {
                columns.Add("ID");
            }
            if (!columns.Contains("SYSTEM_DEFAULT_NORM_CODE"))
            {
                columns.Add("SYSTEM_DEFAULT_NORM_CODE");
            }
            if (!columns.Contains("SCPT"))
            {
                columns.Add("SCPT");
            }
            string[] c = columns.ToArray();
            string colsStr = "";
            for (int i = 0; i < c.Length; i++)
            {
                colsStr += c[i] + ",";
            }
            colsStr = colsStr.TrimEnd(",".ToCharArray());
            return colsStr;
        }

        /// <summary>
        /// 将值中的单引号转义后用于SQL字符串常量
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Null passes through unchanged, so string concatenation outside turns it into an
            // empty literal.
            if (value == null)
            {
                return value;
            }
            // Doubling each single quote keeps the value inside its quotes. For example, "O'Neil"
            // becomes "O''Neil".
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 判断值是否为可直接写入SQL的数字常量
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool IsNumericLiteral(string value)
        {
            decimal d;
            // Only an optional leading sign, digits and one decimal point are accepted, with "."
            // as the separator in any culture. "-3.5" passes, while "1,000", "1e5", " 5" and ""
            // fail.
            return decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d);
        }
   
    }


}
