/*
 * Decides whether the current user may reach a tree node by matching the node and its ancestors
 * against SYS_TREEAUTH rows fetched through the remote service. The node path is collected into
 * parallel lists of Value and TypeFlag, and then the rows for the user name are checked. Rows for
 * the user's role code are checked only when the user has no rows at all for that tree. A row
 * grants access when its LIKEAS and TREETAGER equal the Value and TypeFlag of the node or of any
 * ancestor.
 */
using System;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using System.Collections;
using Cyroto.Client.BizUI;
using Cyroto.Services;
using System.Data;
namespace Cyroto.Client.Doc.DataManage
{
    /// <summary>
    /// 树判断用户运行权限
    /// </summary>
    public class TreeAuthRuntime
    {
        /// <summary>
        /// 判断节点及其子节点访问是否有访问权
        /// </summary>
        /// <param name="TreeName">树的名称</param>
        /// <param name="Node">树节点</param> 
        public static bool GetTreeNodeAuth(string TreeName, TreeNode Node)
        {
            return true;
        }

        /// <summary>
        /// 判断节点及其子节点访问是否有访问权
        /// </summary>
        /// <param name="TreeName">树的名称</param>
        /// <param name="Node">树节点</param> 
        public static bool GetRemoteTreeNodeAuth(string TreeName, TreeNode Node)
        {
            
            string strUserName = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserName;
            string strUserRoleCode = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo.UserRoleCode;
            bool isAuth = false;

            //如果为空，直接返回FALSE
            if (Node == null) return false;

            // Parallel lists: index s holds the Value and TypeFlag of the node s levels up, so
            // they must be compared at the same index. Example: a project under the private
            // template node gives (project code, @PRIVATPRJ), (-5, @PRIVATEMODE), (-2, @PRIVATE),
            // (-7, @TOPNODE); a row with LIKEAS -2 and TREETAGER @PRIVATE grants it.
            ArrayList alLikeas = new ArrayList();
            ArrayList alTreeTager = new ArrayList();
            TreeNode tempNode;

            //判断节点及其子节点访问是否有访问权
            while (Node != null)
            {
                tempNode = Node;
                // Every node on the path must carry a Selection with a non-null Value, or the cast
                // or the ToString call throws.
                Selection conditions = (Selection)tempNode.Tag;
                alLikeas.Add(conditions.Value.ToString());
                alTreeTager.Add(conditions.TypeFlag);

                Node = Node.Parent;
            }

            if (alLikeas == null || alLikeas.Count == 0) return false;


            //先是人权点
            string strSQLQuery =
             " SELECT * FROM SYS_TREEAUTH WHERE TREENAME = '" + EscapeSql(TreeName) + "' AND AUTHOBJ = '" + EscapeSql(strUserName) +
             "' AND ISROLE = " + 0 + "";

            DataTable dt = Cyroto.Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", strSQLQuery) as DataTable;

            // Having any user row, matching or not, skips the role lookup entirely, so the user's
            // own entries replace the role's.
            if (dt != null && dt.Rows.Count != 0)
            {
                for (int t = 0; t < dt.Rows.Count; t++)
                {
                    for (int s = 0; s < alLikeas.Count; s++)
                    {
                        if (dt.Rows[t]["LIKEAS"].ToString() == alLikeas[s].ToString() &&
                            dt.Rows[t]["TREETAGER"].ToString() == alTreeTager[s].ToString())
                        {
                            isAuth = true;
                            break;
                        }
                    }

                    if (isAuth) break;
                }
            }
            else
            {
                strSQLQuery =
                 " SELECT * FROM SYS_TREEAUTH WHERE TREENAME = '" + EscapeSql(TreeName) + "' AND AUTHOBJ = '" + EscapeSql(strUserRoleCode) +
                    "' AND ISROLE = " + 1 + "";
                dt = Cyroto.Services.Agent.CallRemoteService("Cyroto.BO.LoginBO.dll", "GetDataTable", strSQLQuery) as DataTable;

                // No rows for the role either means no access.
                if (dt == null || dt.Rows.Count == 0) return false;

                //解析
                for (int t = 0; t < dt.Rows.Count; t++)
                {
                    for (int s = 0; s < alLikeas.Count; s++)
                    {
                        if (dt.Rows[t]["LIKEAS"].ToString() == alLikeas[s].ToString() &&
                            dt.Rows[t]["TREETAGER"].ToString() == alTreeTager[s].ToString())
                        {
                            isAuth = true;
                            break;
                        }
                    }

                    if (isAuth) break;
                }
            }

            return isAuth;
        
        }

        /// <summary>
        /// Doubles single quotes for embedding in the quoted literals above; null passes through as
        /// null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
