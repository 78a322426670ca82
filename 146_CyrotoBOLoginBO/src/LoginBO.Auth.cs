/*
 * The rights the authorisation wizard stores in SYS_TREEAUTH: one row per granted item, keyed by
 * the actor (AUTHTYPEFLAG, AUTHOBJ; ISROLE 1 for a role, 0 for a user) and the kind of right
 * (TREENAME, the tree the runtime checks read), with the item's catalog (MODULECATLOG), type
 * (TREETAGER) and code (LIKEAS), and for some kinds a condition (EXTRADATA)
 * or edit/browse flags (CANEDIT, CANSEE). A module's records are those whose catalog starts with
 * "<ModuleIndex>.". The command (action) rights of a screen are kept in SYS_ACTIONAUTH, one row
 * per actor (AUTHTYPEFLAG, AUTHOR), screen (UIID), action (ACTIONTYPEFLAG) and mode (UITYPE).
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyroto.Data.DataBase;

namespace Cyroto.BO
{
    public partial class LoginBO
    {
        /// <summary>
        /// Reads one actor's records of one kind of right across all modules. Each overload calls
        /// the private version, leaving the module filter and catalog filter null.
        /// </summary>
        public DataTable GetTreeAuthRecords(string AuthObjectFlag, string AuthObjectName, string AuthName)
        {
            return GetTreeAuthRecords(AuthObjectFlag, AuthObjectName, AuthName, null, null);
        }
        public DataTable GetTreeAuthRecords(string AuthObjectFlag, string AuthObjectName, string AuthName, string ModuleIndex)
        {
            return GetTreeAuthRecords(AuthObjectFlag, AuthObjectName, AuthName, ModuleIndex, null);
        }
        /// <summary>
        /// In this overload the catalog list comes before AuthName, unlike the ModuleIndex
        /// overload, so positional callers must keep the order.
        /// </summary>
        public DataTable GetTreeAuthRecords(string AuthObjectFlag, string AuthObjectName, List<string> Catlogs, string AuthName)
        {
            return GetTreeAuthRecords(AuthObjectFlag, AuthObjectName, AuthName, null, Catlogs);
        }
        private DataTable GetTreeAuthRecords(string AuthObjectFlag, string AuthObjectName, string AuthName, string ModuleIndex, List<string> Catlogs)
        {
            try
            {
                List<object> p = new List<object>();
                // AuthWhere fills p while it builds the text. p.ToArray() is evaluated afterwards,
                // because C# evaluates arguments left to right, so the array holds every
                // parameter.
                return DataServer.GetDataTable("select * from SYS_TREEAUTH where " + AuthWhere(AuthObjectFlag, AuthObjectName, AuthName, ModuleIndex, Catlogs, p), p.ToArray());
            }
            catch (Exception ex)
            {
                // Returns null on error, which callers must tell apart from an empty table.
                Log.LogException(this.GetType(), "GetTreeAuthRecords", ex);
                return null;
            }
        }

        /// <summary>
        /// Mirrors the GetTreeAuthRecords overloads and uses the same AuthWhere filter, so a delete
        /// removes exactly the rows the matching read returns.
        /// </summary>
        public int DeleteTreeAuth(string AuthObjectFlag, string AuthObjectName, string AuthName)
        {
            return DeleteTreeAuth(AuthObjectFlag, AuthObjectName, AuthName, null, null);
        }
        public int DeleteTreeAuth(string AuthObjectFlag, string AuthObjectName, string AuthName, string ModuleIndex)
        {
            return DeleteTreeAuth(AuthObjectFlag, AuthObjectName, AuthName, ModuleIndex, null);
        }
        public int DeleteTreeAuth(string AuthObjectFlag, string AuthObjectName, List<string> Catlogs, string AuthName)
        {
            return DeleteTreeAuth(AuthObjectFlag, AuthObjectName, AuthName, null, Catlogs);
        }
        private int DeleteTreeAuth(string AuthObjectFlag, string AuthObjectName, string AuthName, string ModuleIndex, List<string> Catlogs)
        {
            List<object> p = new List<object>();
            // Returns the command's result, or -1 if Run caught an exception.
            return Run("delete from SYS_TREEAUTH where " + AuthWhere(AuthObjectFlag, AuthObjectName, AuthName, ModuleIndex, Catlogs, p), p.ToArray());
        }

        /// <summary>
        /// 写一条授权记录
        /// </summary>
        public int UpdateTreeAuth(string AuthObjectFlag, string AuthObjectName, string CatlogCode, string ItemTypeFlag, string ItemCode, string AuthName)
        {
            // Passes null for the condition and for the edit and browse flags.
            return UpdateTreeAuth(AuthObjectFlag, AuthObjectName, CatlogCode, ItemTypeFlag, ItemCode, AuthName, null, null, null);
        }
        /// <summary>
        /// 写一条带条件的授权记录
        /// </summary>
        public int UpdateTreeAuth(string AuthObjectFlag, string AuthObjectName, string CatlogCode, string ItemTypeFlag, string ItemCode, string Condition, string AuthName)
        {
            // Condition moves behind AuthName here, to the private overload's parameter order.
            return UpdateTreeAuth(AuthObjectFlag, AuthObjectName, CatlogCode, ItemTypeFlag, ItemCode, AuthName, Condition, null, null);
        }
        /// <summary>
        /// 写一条带编辑、浏览标志（"1"/"0"）的授权记录
        /// </summary>
        public int UpdateTreeAuth(string AuthObjectFlag, string AuthObjectName, string CatlogCode, string ItemTypeFlag, string ItemCode, string AuthName, string CanEdit, string CanSee)
        {
            return UpdateTreeAuth(AuthObjectFlag, AuthObjectName, CatlogCode, ItemTypeFlag, ItemCode, AuthName, null, CanEdit, CanSee);
        }
        private int UpdateTreeAuth(string AuthObjectFlag, string AuthObjectName, string CatlogCode, string ItemTypeFlag, string ItemCode, string AuthName, string Condition, string CanEdit, string CanSee)
        {
            // 角色的授权 ISROLE 为 1，用户的为 0（运行时按此取用户或其角色的授权）
            object isRole = AuthObjectFlag == "@ROLE" ? (object)1 : AuthObjectFlag == "@USER" ? (object)0 : null;
            // Every call inserts a new row with a fresh GUID ID and leaves earlier rows for the
            // same item untouched. SCTS is the server's local time.
            return Run("insert into SYS_TREEAUTH (ID, AUTHTYPEFLAG, AUTHOBJ, ISROLE, MODULECATLOG, TREETAGER, LIKEAS, TREENAME, EXTRADATA, CANEDIT, CANSEE, SCTS) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)",
                Guid.NewGuid().ToString(), AuthObjectFlag, AuthObjectName, isRole, CatlogCode, ItemTypeFlag, ItemCode, AuthName, Condition, CanEdit, CanSee, DateTime.Now);
        }

        /// <summary>
        /// 参与者在界面上的指令授权，每个指令一行（UITYPE 1 设计时、2 运行时）
        /// </summary>
        public DataTable GetCommandsAuthRecords(string AuthObjectFlag, string AuthObjectName, string UIID)
        {
            // Returns one row per granted action, for both the design-time and run-time UITYPE
            // values.
            return Query("select * from SYS_ACTIONAUTH where AUTHTYPEFLAG = @p0 and AUTHOR = @p1 and UIID = @p2", AuthObjectFlag, AuthObjectName, UIID);
        }
        /// <summary>
        /// 授予界面上的一个指令，成功返回 1，失败返回 0
        /// </summary>
        public int UpdateCommandsAuth(string AuthObjectFlag, string AuthObjectName, string ActionTypeFlag, string UIID, string UIType)
        {
            // Deleting first means granting the same action twice leaves one row. Run returns -1
            // only on an exception, so deleting zero rows still counts as success and the insert
            // goes ahead.
            if (DeleteCommandsAuth(AuthObjectFlag, AuthObjectName, ActionTypeFlag, UIID, UIType) == 0)
            {
                return 0;
            }
            return Run("insert into SYS_ACTIONAUTH (ID, AUTHTYPEFLAG, AUTHOR, ACTIONTYPEFLAG, UIID, UITYPE, SCTS) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                Guid.NewGuid().ToString(), AuthObjectFlag, AuthObjectName, ActionTypeFlag, UIID, UIType, DateTime.Now) < 0 ? 0 : 1;
        }
        /// <summary>
        /// 取消界面上的一个指令的授权，成功返回 1，失败返回 0
        /// </summary>
        public int DeleteCommandsAuth(string AuthObjectFlag, string AuthObjectName, string ActionTypeFlag, string UIID, string UIType)
        {
            // Maps Run's -1 to 0 and any row count, including 0, to 1.
            return Run("delete from SYS_ACTIONAUTH where AUTHTYPEFLAG = @p0 and AUTHOR = @p1 and ACTIONTYPEFLAG = @p2 and UIID = @p3 and UITYPE = @p4",
                AuthObjectFlag, AuthObjectName, ActionTypeFlag, UIID, UIType) < 0 ? 0 : 1;
        }

        private static string AuthWhere(string AuthObjectFlag, string AuthObjectName, string AuthName, string ModuleIndex, List<string> Catlogs, List<object> p)
        {
            p.Add(AuthObjectFlag);
            p.Add(AuthObjectName);
            p.Add(AuthName);
            string where = "AUTHTYPEFLAG = @p0 and AUTHOBJ = @p1 and TREENAME = @p2";
            if (ModuleIndex != null)
            {
                // Example: ModuleIndex "3" gives "3.%", which matches "3.1" and "3.10" but not
                // "30.1". A % or _ inside ModuleIndex would also act as a like wildcard.
                p.Add(ModuleIndex + ".%");
                where += " and MODULECATLOG like @p3";
            }
            if (Catlogs != null)
            {
                List<string> names = new List<string>();
                foreach (string c in Catlogs)
                {
                    // The name is taken from p.Count before the Add, so it equals the value's
                    // index. With no ModuleIndex, catalogs "A" and "B" become @p3 and @p4; after a
                    // ModuleIndex they start at @p4.
                    names.Add("@p" + p.Count);
                    p.Add(c);
                }
                where += " and MODULECATLOG in (" + string.Join(",", names.ToArray()) + ")";
            }
            return where;
        }
        /// <summary>
        /// 执行带参数的命令，异常时记录并返回 -1
        /// </summary>
        private int Run(string sql, params object[] Param)
        {
            try
            {
                // Returns DataService's result as it is; -1 marks a caught and logged exception.
                return DataServer.ExcuteCommand(sql, Param);
            }
            catch (Exception ex)
            {
                Log.LogException(this.GetType(), sql, ex);
                return -1;
            }
        }
    }
}
