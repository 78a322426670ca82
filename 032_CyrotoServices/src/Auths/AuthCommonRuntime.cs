/*
 * Run-time auth checks over the auth tables that the client cache holds after login
 * (Cache.TableDictionary). System administrators (role type 0, and -1) hold every right. Other
 * users are checked as the tree-auth runtime does: the user's own SYS_TREEAUTH rows (ISROLE 0,
 * AUTHOBJ = user name) decide when there are any, otherwise the rows of the user's role (ISROLE
 * 1, AUTHOBJ = role code). A business is granted by its ID under the business-catalog tree, or
 * by a SYS_ACTIONAUTH row (@SOLCONTENT) of the user or role for that screen (指令授权); a
 * tree node when it or a parent matches a row's LIKEAS and TREETAGER; a column by its
 * TABLE.COLUMN row (CANSEE, CANEDIT), and every column while no column rows are granted at all.
 * Actions come from SYS_ACTIONAUTH: the '|'-separated ACTIONTYPEFLAG of the user's or role's row
 * for the screen. DeleteAuth removes an actor's rows from both tables. The organisation comes
 * from the cached SYS_USERS (USERROLE, OFPOST), BIZ_DEP_POSITION (POSTCODE in department TODEP)
 * and BIZ_DEP_BASEINFO (CODE under parent OFDEP); the unit lists start with the unit itself.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;

namespace Cyroto.Auths.Runtime
{
    /// <summary>
    /// All members are static. Every check reads Cache.TableDictionary except DeleteAuth, which
    /// reads and writes through the server.
    /// </summary>
    public class AuthCommonRuntime
    {
        /// <summary>
        /// 业务目录授权的树名称（与授权向导的业务目录授权相同）
        /// </summary>
        private const string BizCatlogTree = "A852F436-6CBB-44B8-AF8D-EEB97400BEC9";

        /// <summary>
        /// 列授权的树名称（与授权向导的列授权相同）
        /// </summary>
        private const string ColumnTree = "B1EA3B17-22B6-4E12-B0B3-32B2AECB756E";

        /// <summary>
        /// 当前用户是否有打开业务的权限
        /// </summary>
        public static bool GetBizAuth(string BizID)
        {
            // Administrators return before any table is read.
            if (IsAdministrator())
            {
                return true;
            }
            DataRow[] rows = GetTreeAuthRows(BizCatlogTree);
            foreach (DataRow row in rows)
            {
                // LIKEAS must equal BizID exactly, case included.
                if (row["LIKEAS"].ToString() == BizID)
                {
                    return true;
                }
            }
            // 指令授权中授予了界面本身（总节点 @SOLCONTENT）的，同样可以打开
            return GetActionAuth(BizID, "@SOLCONTENT", UIType.BizUI);
        }

        /// <summary>
        /// 当前用户是否有树节点（或其上级节点）的权限
        /// </summary>
        public static bool NodeHaveAuth(string TreeName, TreeNode Node)
        {
            if (IsAdministrator())
            {
                return true;
            }
            // Walks from the node up through its parents, so a grant on a folder covers every node
            // below it. Nodes without a Selection tag are skipped, but the walk goes on to their
            // parent.
            DataRow[] rows = GetTreeAuthRows(TreeName);
            for (; Node != null; Node = Node.Parent)
            {
                Selection sel = Node.Tag as Selection;
                if (sel == null)
                {
                    continue;
                }
                foreach (DataRow row in rows)
                {
                    // Both LIKEAS against Value and TREETAGER against TypeFlag must match, so
                    // equal values under different node types do not grant each other.
                    if (row["LIKEAS"].ToString() == sel.Value && row["TREETAGER"].ToString() == sel.TypeFlag)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 当前用户的列权限
        /// </summary>
        public static ColumnAuthType GetColumnAuth(string TableName, string ColName)
        {
            ColumnAuthType auth = new ColumnAuthType();
            List<DataRow> rows = new List<DataRow>();
            // For administrators the list stays empty, so they fall into the full-rights branch
            // below.
            if (!IsAdministrator())
            {
                foreach (DataRow row in GetTreeAuthRows(ColumnTree))
                {
                    if (row["TREETAGER"].ToString() == "@Column")
                    {
                        rows.Add(row);
                    }
                }
            }
            // With no "@Column" rows at all, columns are unrestricted: a user granted only
            // businesses gets see and edit on every column.
            if (rows.Count == 0)
            {
                auth.PermitSee = true;
                auth.PermitEdit = true;
                return auth;
            }
            foreach (DataRow row in rows)
            {
                // The TABLE.COLUMN match ignores case; if several rows match, the last one read
                // decides both rights.
                if (string.Compare(row["LIKEAS"].ToString(), TableName + "." + ColName, true) == 0)
                {
                    auth.PermitSee = row["CANSEE"].ToString() == "1";
                    auth.PermitEdit = row["CANEDIT"].ToString() == "1";
                }
            }
            return auth;
        }

        /// <summary>
        /// 当前用户在界面UIID上是否有动作的权限
        /// </summary>
        public static bool GetActionAuth(string UIID, string ActionTypeFlag, UIType UIType)
        {
            if (IsAdministrator())
            {
                return true;
            }
            // The user name and role code are taken from the login info and compared with each
            // row.
            AppContext login = ClientLoginInfos.ClientLoginInfo;
            foreach (DataRow row in CacheRows("SYS_ACTIONAUTH"))
            {
                string flag = row["AUTHTYPEFLAG"].ToString();
                string author = row["AUTHOR"].ToString();
                // Skips rows of other screens and rows that are neither @USER for this user nor
                // @ROLE for this role. Unlike the tree checks, user rows and role rows are both
                // consulted here, so a role grant counts even when the user has rows of their own.
                if (row["UIID"].ToString() != UIID
                    || !((flag == "@USER" && author == login.UserName) || (flag == "@ROLE" && author == login.UserRoleCode)))
                {
                    continue;
                }
                // For example, ACTIONTYPEFLAG "Add| Edit|Delete" grants "edit": each part is
                // trimmed and compared without case.
                foreach (string action in row["ACTIONTYPEFLAG"].ToString().Split('|'))
                {
                    if (string.Compare(action.Trim(), ActionTypeFlag.Trim(), true) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 删除参与者的全部授权（树授权和动作授权）
        /// </summary>
        public static bool DeleteAuth(AuthUnitStruct AuthUnit)
        {
            // Both tables are read in full from the server, not from the cache, and are then
            // looked up by name in the returned DataSet.
            DataSet ds = Agent.CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { new string[] { "select * from SYS_TREEAUTH", "select * from SYS_ACTIONAUTH" } }) as DataSet;
            if (ds == null)
            {
                return false;
            }
            // Select() returns an array of the rows, so marking rows deleted does not disturb the
            // loop. SYS_TREEAUTH matches the actor on AUTHOBJ, and SYS_ACTIONAUTH matches it on
            // AUTHOR.
            foreach (DataRow row in ds.Tables["SYS_TREEAUTH"].Select())
            {
                if (row["AUTHTYPEFLAG"].ToString() == AuthUnit.ActorTypeFlag && row["AUTHOBJ"].ToString() == AuthUnit.AuthActor)
                {
                    row.Delete();
                }
            }
            foreach (DataRow row in ds.Tables["SYS_ACTIONAUTH"].Select())
            {
                if (row["AUTHTYPEFLAG"].ToString() == AuthUnit.ActorTypeFlag && row["AUTHOR"].ToString() == AuthUnit.AuthActor)
                {
                    row.Delete();
                }
            }
            // All deletions go back in one Update. Only -1 counts as failure, so an actor with no
            // rows still returns true.
            return System.Convert.ToInt32(Agent.CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds })) != -1;
        }

        /// <summary>
        /// 用户的岗位
        /// </summary>
        public static AuthUnitStruct[] GetPosition(string UserName)
        {
            List<AuthUnitStruct> units = new List<AuthUnitStruct>();
            foreach (DataRow row in CacheRows("SYS_USERS"))
            {
                // Each matching row with a non-empty OFPOST gives one @POSITION unit. A user with
                // no post gets an empty array, and repeated posts are kept as they are.
                if (row["USERNAME"].ToString() == UserName && row["OFPOST"].ToString() != "")
                {
                    units.Add(NewUnit("@POSITION", row["OFPOST"].ToString()));
                }
            }
            return units.ToArray();
        }

        /// <summary>
        /// 用户岗位所在的部门
        /// </summary>
        public static AuthUnitStruct[] GetDepartment(string UserName)
        {
            List<AuthUnitStruct> units = new List<AuthUnitStruct>();
            // AddRows skips units already listed, so two positions in the same department give one
            // @DEP unit.
            foreach (AuthUnitStruct position in GetPosition(UserName))
            {
                AddRows(units, "BIZ_DEP_POSITION", "POSTCODE", position.AuthActor, "@DEP", "TODEP");
            }
            return units.ToArray();
        }

        /// <summary>
        /// 参与者及其上级单元：用户的角色、岗位，岗位的部门，部门的上级部门
        /// </summary>
        public static AuthUnitStruct[] GetAllUperAuthUnit(AuthUnitStruct AuthUnit)
        {
            List<AuthUnitStruct> units = new List<AuthUnitStruct>();
            units.Add(AuthUnit);
            // units is both the result and the work queue: the loop reaches each unit as it is
            // appended. Because AddRows never adds a unit twice, a loop in OFDEP still ends.
            // Example: user u1 with role R and post P in department D under D0 gives [u1, R, P, D,
            // D0].
            for (int i = 0; i < units.Count; i++)
            {
                string actor = units[i].AuthActor;
                // @ROLE units have no case here, so a role adds nothing above itself.
                switch (units[i].ActorTypeFlag)
                {
                    case "@USER":
                        AddRows(units, "SYS_USERS", "USERNAME", actor, "@ROLE", "USERROLE");
                        AddRows(units, "SYS_USERS", "USERNAME", actor, "@POSITION", "OFPOST");
                        break;
                    case "@POSITION":
                        AddRows(units, "BIZ_DEP_POSITION", "POSTCODE", actor, "@DEP", "TODEP");
                        break;
                    case "@DEP":
                        AddRows(units, "BIZ_DEP_BASEINFO", "CODE", actor, "@DEP", "OFDEP");
                        break;
                }
            }
            return units.ToArray();
        }

        /// <summary>
        /// 参与者及其下级单元：部门的下级部门、岗位，岗位和角色的用户
        /// </summary>
        public static AuthUnitStruct[] GetAllSubAuthUnit(AuthUnitStruct AuthUnit)
        {
            List<AuthUnitStruct> units = new List<AuthUnitStruct>();
            units.Add(AuthUnit);
            // The same queue, walked downward. Department D with sub-department D1 and position P
            // held by u1 gives [D, D1, P, …, u1], with D1's own units between P and u1.
            for (int i = 0; i < units.Count; i++)
            {
                string actor = units[i].AuthActor;
                // @USER units have no case, so users are leaves.
                switch (units[i].ActorTypeFlag)
                {
                    case "@DEP":
                        AddRows(units, "BIZ_DEP_BASEINFO", "OFDEP", actor, "@DEP", "CODE");
                        AddRows(units, "BIZ_DEP_POSITION", "TODEP", actor, "@POSITION", "POSTCODE");
                        break;
                    case "@POSITION":
                        AddRows(units, "SYS_USERS", "OFPOST", actor, "@USER", "USERNAME");
                        break;
                    case "@ROLE":
                        AddRows(units, "SYS_USERS", "USERROLE", actor, "@USER", "USERNAME");
                        break;
                }
            }
            return units.ToArray();
        }

        /// <summary>
        /// 把缓存表中KeyColumn等于Key的行的ValueColumn作为TypeFlag单元加入（不重复、不为空）
        /// </summary>
        private static void AddRows(List<AuthUnitStruct> Units, string TableName, string KeyColumn, string Key, string TypeFlag, string ValueColumn)
        {
            foreach (DataRow row in CacheRows(TableName))
            {
                string value = row[ValueColumn].ToString();
                // Keys are compared as exact strings. For example, a SYS_USERS row with USERNAME
                // u1 and OFPOST P adds @POSITION P once. Empty values are skipped, and duplicates
                // are checked only within the same TypeFlag.
                if (row[KeyColumn].ToString() != Key || value == ""
                    || Units.Exists(delegate(AuthUnitStruct u) { return u.ActorTypeFlag == TypeFlag && u.AuthActor == value; }))
                {
                    continue;
                }
                Units.Add(NewUnit(TypeFlag, value));
            }
        }

        private static AuthUnitStruct NewUnit(string TypeFlag, string Actor)
        {
            AuthUnitStruct unit = new AuthUnitStruct();
            unit.ActorTypeFlag = TypeFlag;
            unit.AuthActor = Actor;
            return unit;
        }

        private static DataRow[] CacheRows(string TableName)
        {
            // With no cache or no such table the result is an empty array. Non-administrators are
            // then denied, and the unit lists keep only the units already found, without throwing.
            DataTable table = Cache.TableDictionary == null ? null : Cache.TableDictionary.Tables[TableName];
            return table == null ? new DataRow[0] : table.Select();
        }

        private static bool IsAdministrator()
        {
            int roleType = ClientLoginInfos.ClientLoginInfo.UserRoleType;
            // Role types 0 and -1 both count as administrator.
            return roleType == 0 || roleType == -1;
        }

        /// <summary>
        /// 取当前用户在指定树上的授权行：有用户授权时用用户的，否则用角色的
        /// </summary>
        private static DataRow[] GetTreeAuthRows(string TreeName)
        {
            // The user's own rows replace the role's rows rather than adding to them, tree by
            // tree. One user row on a tree hides every role row on that tree.
            DataRow[] rows = Select(TreeName, ClientLoginInfos.ClientLoginInfo.UserName, 0);
            if (rows.Length == 0)
            {
                rows = Select(TreeName, ClientLoginInfos.ClientLoginInfo.UserRoleCode, 1);
            }
            return rows;
        }

        private static DataRow[] Select(string TreeName, string AuthObj, int IsRole)
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow row in CacheRows("SYS_TREEAUTH"))
            {
                // ISROLE is compared as text against "0" or "1"; the tree name and AUTHOBJ must
                // match exactly.
                if (row["TREENAME"].ToString() == TreeName && row["AUTHOBJ"].ToString() == AuthObj
                    && row["ISROLE"].ToString() == IsRole.ToString())
                {
                    rows.Add(row);
                }
            }
            return rows.ToArray();
        }
    }
}
