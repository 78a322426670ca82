/*
 * Searches a Windows Forms tree for nodes whose text satisfies a match rule, walking the roots in
 * order and descending into each node's children recursively. FindFirst and FindNext are the entry
 * points. Each records the key in a distinct history list, then hands the tree view to a TreeView
 * overload, which calls a TreeNode overload for each root and stops at the first root subtree that
 * produced a result. The match rule is CompareScheme when it is set, otherwise the built-in
 * substring rule, and IsEnd reports whether the last FindFirst found nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// Pluggable match rule: an implementation returns true when Node satisfies Key, and assigning
    /// it to CompareScheme replaces the substring default.
    /// </summary>
    public interface ICompare
    {
        bool CompareMode(TreeNode Node, string Key);
    }

    public class Search
    {
        /// <summary>
        /// Every distinct key passed to FindFirst or FindNext, in first-use order; the Contains
        /// check before each Add keeps duplicates out.
        /// </summary>
        private List<string> PrecedingKeys = new List<string>();
        /// <summary>
        /// Node list that FindNext passes to the list-taking overloads as the set of nodes already
        /// reported; FindFirst empties it.
        /// </summary>
        private List<TreeNode> MatchingTreeNodes = new List<TreeNode>();

# region 私有字段
        private bool m_End;
        private ICompare m_Compare = null;
        /// <summary>
        /// Substring rule instance created once per Search and used for every comparison while
        /// CompareScheme is null.
        /// </summary>
        private ICompare m_DefaultCompare = new Compare();
# endregion

# region 公开属性
        /// <summary>
        /// Set false at the start of FindFirst and true when FindFirst returns null; FindNext never
        /// changes it.
        /// </summary>
        public bool IsEnd
        {
            get
            {
                return m_End;
            }
            set
            {
                m_End = value;
            }
        }

        public ICompare CompareScheme
        {
            get
            {
                return this.m_Compare;
            }
            set
            {
                this.m_Compare = value;
            }
        }

        protected ICompare DefaultCompareScheme
        {
            get
            {
                return m_DefaultCompare;
            }
        }

# endregion

# region 方法
        /// <summary>
        /// 查找当前树型中第一个符合条件的节点
        /// </summary>
        /// <param name="Source">查找的树型控件</param>
        /// <param name="Key">匹配查找的关键字</param>
        /// <returns>匹配的首个树节点</returns>
        public TreeNode FindFirst(TreeView Source, string Key)
        {
            this.IsEnd = false;
            if (!PrecedingKeys.Contains(Key))
                PrecedingKeys.Add(Key);
            MatchingTreeNodes.Clear();
            TreeNode Result = null;
            GetTreeNodes(Source, Key, ref Result);
            this.IsEnd =  (Result == null ? true : false);
            return Result;
        }
        /// <summary>
        /// 查找下一个符合条件的节点
        /// </summary>
        /// <param name="Source">查找的树型控件</param>
        /// <param name="Key">匹配查找的关键字</param>
        /// <param name="PrevNode">前一个树节点</param>
        /// <returns>匹配的树节点</returns>
        public TreeNode FindNext(TreeView Source, string Key, TreeNode PrevNode)
        {
            if (!PrecedingKeys.Contains(Key))
                PrecedingKeys.Add(Key);
            if (!MatchingTreeNodes.Contains(PrevNode))
            {
                MatchingTreeNodes.Add(PrevNode);
            }
            TreeNode Result = null;
            // Passes the shared MatchingTreeNodes list, so this walk sees every node added to it
            // by earlier FindNext calls.
            GetTreeNodes(Source, Key, MatchingTreeNodes, ref Result);
            return Result;
        }

        /// <summary>
        /// 递归获取树型控件中的树节点
        /// </summary>
        /// <param name="Source">检索树型控件</param>
        /// <param name="Key">匹配的关键字</param>
        /// <param name="Result">检索结果树节点</param>
        protected void GetTreeNodes(TreeView Source, string Key, ref TreeNode Result)
        {
            // 遍历树型控件中的所有节点
            foreach (TreeNode ChildNode in Source.Nodes)
            {
                GetTreeNodes(ChildNode, Key, ref Result);
                // Result is passed by ref, so the first root subtree that sets it ends this loop
                // and later roots are not visited.
                if (Result != null)
                {
                    break;
                }
            }
        }

        protected void GetTreeNodes(TreeView Source, string Key, 
            List<TreeNode> MatchedNodes, ref TreeNode Result)
        {
            // 遍历树型控件中的所有节点
            foreach (TreeNode ChildNode in Source.Nodes)
            {
                GetTreeNodes(ChildNode, Key, MatchedNodes, ref Result);
                if (Result != null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 递归比较树节点是否符合查找条件
        /// </summary>
        /// <param name="Source">查找的树型控件</param>
        /// <param name="Key">匹配的关键字</param>
        /// <param name="Result">检索的查询结果</param>
        protected void GetTreeNodes(TreeNode Source, string Key, ref TreeNode Result)
        {
            //退出查找条件（符合检索的结果集只存储一次）
            if (CompareScheme != null)
            {
                // A matching node is returned without looking at its children; only non-matching
                // nodes are descended into.
                if (CompareScheme.CompareMode(Source, Key))
                {
                    Result = Source;
                    return;
                }
            }
            else
            {
                if (DefaultCompareScheme.CompareMode(Source, Key))
                {
                    Result = Source;
                    return;
                }
            }
            // 遍历树型控件中的树节点
            foreach (TreeNode ChildNode in Source.Nodes)
            {
                // Every child is searched with the same ref Result, and the loop stops at the first
                // child subtree that produced a match.
                GetTreeNodes(ChildNode, Key, ref Result);
                if (Result != null)
                {
                    break;
                }
            }
        }

        protected void GetTreeNodes(TreeNode Source, string Key, 
            List<TreeNode> MatchedNodes, ref TreeNode Result)
        {
            // 退出查找条件（符合检索的结果集只存储一次）
            if (CompareScheme != null)
            {
                if (CompareScheme.CompareMode(Source, Key))
                {
                    // Matched blocks returning Source; it is set when Source is itself an entry
                    // of MatchedNodes, so with an empty list the loop never runs,
                    // Matched stays false and Source is returned.
                    bool Matched = false;
                    foreach (TreeNode Node in MatchedNodes)
                    {
                        TreeNode TempNode = Node;
                        if (TempNode == Source)
                        {
                            Matched = true;
                            break;
                        }
                    }
                    if (!Matched)
                    {
                        Result = Source;
                        return;
                    }
                }
            }
            else
            {
                if (DefaultCompareScheme.CompareMode(Source, Key))
                {
                    bool Matched = false;
                    foreach (TreeNode Node in MatchedNodes)
                    {
                        TreeNode TempNode = Node;
                        if (TempNode == Source)
                        {
                            Matched = true;
                            break;
                        }
                    }
                    if (!Matched)
                    {
                        Result = Source;
                        return;
                    }
                }
            }
            // 遍历树型控件中的树节点
            foreach (object NodeItem in Source.Nodes)
            {
                TreeNode CurrentChildNode = (TreeNode)NodeItem;
                // Children are searched with the same matched-node list.
                GetTreeNodes(CurrentChildNode, Key, MatchedNodes, ref Result);
                if (Result != null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself rather than a copy, so changes the caller makes show up
        /// in later Contains checks.
        /// </summary>
        public List<string> GetPrecedingKeys()
        {
            return PrecedingKeys;
        }
# endregion

# region 内部类
        /// <summary>
        /// 默认的比较规则
        /// </summary>
        public class Compare : ICompare
        {
            public bool CompareMode(TreeNode Node, string Key)
            {
                // Substring test using String.IndexOf(string), which compares by current culture:
                // Text "Users" with Key "ser" gives index 1, so the result is true; a null Key
                // throws ArgumentNullException.
                return  Node.Text.IndexOf(Key) == -1 ? false : true;
            }
        }
# endregion

    }
}
