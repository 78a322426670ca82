/*
 * Models an organisation's units, departments, positions and roles as objects that insert, rename
 * and delete their own database rows, and converts them to and from TreeView nodes. Every object
 * carries a display text, a GUID ID and a hierarchical code. New asks BizCommon for the next code
 * under a parent code. Delete removes the item, the rows below it and the users holding its roles,
 * then calls AuthCommonRuntime.DeleteAuth for the item's code and type flag. Translator
 * keeps the flag, code and ID in a Selection on the node's Tag, and it rebuilds objects from that
 * Selection plus lookups against an ancestor department.
 */
using System;
using System.Windows.Forms;

using Cyroto.Client;
using System.Data;
using Cyroto.Auths.Runtime;
using Cyroto.Interfaces;
using Cyroto.Services;

namespace Cyroto.Security.AuthStruct
{
    //定义角色类型
    public class RoleType
    {
        /// <summary>
        /// TypeID is the value stored in SYS_ROLES.RoleType. TypeName is only what ToString
        /// returns.
        /// </summary>
        private string _TypeID;
        private string _TypeName;
        public string TypeID
        {
            get { return _TypeID; }
            set { _TypeID = value; }
        }
        public string TypeName
        {
            get { return _TypeName; }
            set { _TypeName = value; }
        }

        public override string ToString()
        {
            // Returning the name makes a RoleType display as its name in list controls. When no
            // name is set, it returns null.
            return _TypeName;
        }
    }

    //权限要素类
    public abstract class AuthObject
    {
        private string m_Caption;
        private string m_Guid;
        private string m_Code;
        /// <summary>
        /// ObjectID and ObjectCode stay as passed in (possibly empty) until New assigns fresh ones.
        /// </summary>
        public AuthObject(string Text, string ObjectID, string ObjectCode)
        {
            this.Text = Text;
            m_Guid = ObjectID;
            m_Code = ObjectCode;
        }
        /// <summary>
        /// 要素类型水平级别
        /// </summary>
        public abstract string TypeFlag
        {
            get;
        }
        /// <summary>
        /// 获得表名
        /// </summary>
        public abstract string TableName
        {
            get;
        }
        /// <summary>
        /// 获得编码列名
        /// </summary>
        public virtual string ColumnName
        {
            // The code column defaults to Code. Position and Role override it because their tables
            // name that column differently.
            get { return "Code"; }
        }

        /// <summary>
        /// 要素名称
        /// </summary>
        public string Text
        {
            get { return m_Caption; }
            set { m_Caption = value; }
        }

        /// <summary>
        /// 要素ID
        /// </summary>
        public string ObjectID
        {
            get { return m_Guid; }
            protected set { m_Guid = value; }
        }
        /// <summary>
        /// 要素对应的编码
        /// </summary>
        public string ObjectCode
        {
            get { return m_Code; }
            protected set { m_Code = value; }
        }

        /// <summary>
        /// 新增一个实例到数据库
        /// </summary>
        public void New(string OwnerCode)
        {
            // OwnerCode is the code of the containing item. Position stores it in ToDep and Role
            // in OfPost, while Unit ignores it.
            New("", OwnerCode);
        }
        /// <summary>
        /// 新增一个实例到数据库
        /// </summary>
        public abstract void New(string UpperCode, string OwnerCode);
        /// <summary>
        /// 修改实例到数据库
        /// </summary>
        public abstract void Modify();
        /// <summary>
        /// 从数据库中删除本实例
        /// </summary>
        public abstract void Delete();

        
    }
    /// <summary>
    /// This is the top-level organisation item, stored in BIZ_DEP_BASEINFO. Department derives from
    /// it and shares its table, flag and SQL, so the two differ only in the level of their code
    /// (see Translator.Create).
    /// </summary>
    public class Unit : AuthObject
    {
        public Unit(string Text, string ObjectID, string ObjectCode)
            : base(Text, ObjectID, ObjectCode)
        {
        }
        public Unit(string Text)
            : base(Text, "", "")
        { }
        #region 实现抽象类
        /// <summary>
        /// 要素类型水平级别
        /// </summary>
        public override string TypeFlag
        {
            get { return "@Dep"; }
        }
        /// <summary>
        /// 获得表名
        /// </summary>
        public override string TableName
        {
            get { return "BIZ_DEP_BASEINFO"; }
        }
        /// <summary>
        /// 新增一个实例到数据库
        /// </summary>
        public override void New(string UpperCode, string OwnerCode)
        {
            // A fresh GUID is assigned first. Then BizCommon.GetCodeColNextCode supplies the next
            // code under UpperCode in this table's code column. bErr starts true and must come
            // back false, otherwise nothing is inserted.
            this.ObjectID = Guid.NewGuid().ToString();

            bool bErr = true;
            this.ObjectCode = BizCommon.GetCodeColNextCode(TableName, this.ColumnName, UpperCode, ref bErr);
            if (bErr)
            {
                throw new Exception("取编码错误");
            }
            string sInsertSql;
            sInsertSql = "Insert Into "+TableName+" (ID,Code,Name)  values ('"
                + SQL.QuoteValue(this.ObjectID) + "','"
                + SQL.QuoteValue(this.ObjectCode) + "','"
                + SQL.QuoteValue(this.Text) + "') \r\n";

            // The insert goes through SQL.ExecSql, which already shows its own warning before this
            // exception is thrown.
            if (!SQL.ExecSql(sInsertSql))
            {
                throw new Exception("增加数据错误");
            }
        }
        /// <summary>
        /// 修改实例到数据库
        /// </summary>
        public override void Modify()
        {
            // Modify finds the row by ID, so it needs an ID from New or from the constructor. Only
            // Name changes; the code stays.
            if (string.IsNullOrEmpty(this.ObjectID))
            {
                throw new Exception("无效的ObjectID");
            }
            string sUpdateSql;
            object obj;
            sUpdateSql = "Update "+this.TableName+" Set Name='"+SQL.QuoteValue(Text)+
                "'  where ID='"+SQL.QuoteValue(this.ObjectID)+"' ";

            obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sUpdateSql });

            // The service result must be exactly 1, the same success value that ExecSql checks.
            if ((int)obj != 1)
            {
                throw new Exception("修改数据错误");
            }
        }
        /// <summary>
        /// 从数据库中删除本实例
        /// </summary>
        public override void Delete()
        {
            // Delete keys on the code, not the ID. If the user declines the confirmation, it
            // returns without deleting anything and without an error.
            if (string.IsNullOrEmpty(this.ObjectCode))
            {
                throw new Exception("无效的ObjectCode");
            }
            if (MessageEx.AskMsg("确认要删除“" + this.Text + "”吗？")
                != DialogResult.OK)
                return;
            string sdelUser, sRoles, sdelDepPost, sdelPsn, sdelDep;
            string sDelSql;


            // LIKE 'code%' matches the unit and every department whose code starts with it, e.g.
            // code 01 covers 01, 0101 and 010203. The statements run users, roles, positions,
            // people and then departments, because each earlier statement finds its rows through
            // subqueries on tables that a later statement empties.
            sdelUser =
               "Delete from SYS_USERS where UserRole in "
                + "(Select RoleCode from SYS_ROLES where OfPost in "
                + "    (Select PostCode from BIZ_DEP_POSITION where ToDep in "
                + "        (Select Code from BIZ_DEP_BASEINFO where Code like '" + SQL.QuoteValue(this.ObjectCode) + "%')"
                + "    ) "
                + ") ";
            sRoles =
                "Delete from SYS_ROLES where OfPost in "
                + "    (Select PostCode from BIZ_DEP_POSITION where ToDep in "
                + "        (Select Code from BIZ_DEP_BASEINFO where Code like '" + SQL.QuoteValue(this.ObjectCode) + "%')"
                + "    ) ";
            sdelDepPost =
                "Delete from BIZ_DEP_POSITION where ToDep in "
                + "    (Select Code from BIZ_DEP_BASEINFO where Code like '" + SQL.QuoteValue(this.ObjectCode) + "%')";
            sdelPsn =
                "Delete from BIZ_PSN_BASEINFO where OFDEP in "
                + "    (Select Code from BIZ_DEP_BASEINFO where Code like '" + SQL.QuoteValue(this.ObjectCode) + "%')";
            sdelDep =
                "Delete from BIZ_DEP_BASEINFO where Code like '" + SQL.QuoteValue(this.ObjectCode) + "%'";
            sDelSql = sdelUser + ";\r\n" + sRoles + ";\r\n" + sdelDepPost + ";\r\n" + sdelPsn + ";\r\n" + sdelDep + ";\r\n";

            // DeleteAuth is called with this code and the unit's type flag after the SQL batch
            // succeeds. The batch goes through ExecSql, so on non-SQLite servers its five deletes
            // commit or roll back together.
            if (!SQL.ExecSql(sDelSql))
                throw new Exception("删除数据错误");

            object stru = new AuthUnitStruct() { AuthActor = this.ObjectCode, ActorTypeFlag = this.TypeFlag };
            AuthCommonRuntime.DeleteAuth((AuthUnitStruct)stru);
        }
        #endregion

        #region override Equals
        /// <summary>
        /// Two units are equal when their trimmed texts, IDs, codes and case-insensitive type flags
        /// match. Because Department is a Unit, a Unit and a Department with the same values also
        /// compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            Unit u;
            u = obj as Unit;
            if (u!=null)
            {
                if(u.Text.Trim()==this.Text.Trim(   )
                    &&u.ObjectID==this.ObjectID
                    &&u.ObjectCode==this.ObjectCode
                    &&u.TypeFlag.ToLower()==this.TypeFlag.ToLower())
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return (this.ObjectID ?? "").GetHashCode() ^ (this.ObjectCode ?? "").GetHashCode();
        }

        #endregion
    }
    //部门
    public class Department : Unit
    {
        /// <summary>
        /// Department adds no behaviour of its own. The (Text, ObjectCode) constructor builds an
        /// item with a code but an empty ID.
        /// </summary>
        public Department(string Text, string ObjectID, string ObjectCode)
            : base(Text, ObjectID, ObjectCode)
        {
            
        }
        public Department(string Text, string ObjectCode)
            : base(Text, "", ObjectCode)
        { }
        public Department(string Text)
            : base(Text)
        { }
    }
    //岗位
    public class Position : AuthObject
    {
        /// <summary>
        /// New and Modify write this flag to the IsLeader column as 1 or 0.
        /// </summary>
        private bool m_IsLeader;
        public Position(string Text, string ObjectID, string ObjectCode)
            : base(Text, ObjectID, ObjectCode)
        { }
        public Position(string Text)
            : base(Text, "", "")
        { }

        #region 实现 AuthObject

        /// <summary>
        /// 要素类型水平级别
        /// </summary>
        public override string TypeFlag
        {
            get { return "@Position"; }
        }
        /// <summary>
        /// 获得表名
        /// </summary>
        public override string TableName
        {
            get { return "BIZ_DEP_POSITION"; }
        }
        /// <summary>
        /// 获得编码列名
        /// </summary>
        public override string ColumnName
        {
            get { return "PostCode"; }
        }
        public bool IsLeader
        {
            get { return m_IsLeader; }
            set { m_IsLeader = value; }
        }
        /// <summary>
        /// 新增一个实例到数据库
        /// </summary>
        public override void New(string UpperCode, string OwnerCode)
        {
            // As in Unit.New, the GUID comes first and the code is the next one under UpperCode,
            // here in the PostCode column. OwnerCode is stored in ToDep, which the deletes and
            // lookups match against department codes.
            this.ObjectID = Guid.NewGuid().ToString();

            bool bErr = true;
            this.ObjectCode = BizCommon.GetCodeColNextCode(TableName, this.ColumnName, UpperCode, ref bErr);
            if (bErr)
            {
                throw new Exception("取编码错误");
            }
            string sInsertSql;
            object obj;
            sInsertSql = "Insert Into " + TableName + " (ID,PostCode,Name,IsLeader,ToDep)  values ('"
                + SQL.QuoteValue(this.ObjectID) + "','"
                + SQL.QuoteValue(this.ObjectCode) + "','"
                + SQL.QuoteValue(this.Text) + "',"
                + Convert.ToInt32(this.IsLeader).ToString() + ",'"
                + SQL.QuoteValue(OwnerCode) + "')";
            // Unlike Unit.New, this insert is sent straight to the service without the ExecSql
            // transaction wrapper or its warning.
            obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sInsertSql });

            if ((int)obj != 1)
            {
                throw new Exception("增加数据错误");
            }
        }
        /// <summary>
        /// 修改实例到数据库
        /// </summary>
        public override void Modify()
        {
            if (string.IsNullOrEmpty(this.ObjectID))
            {
                throw new Exception("无效的ObjectID");
            }
            string sUpdateSql;
            object obj;
            // Modify also writes the current IsLeader value. A Position whose IsLeader was never
            // set or loaded therefore writes 0.
            sUpdateSql = "Update " + this.TableName+ " Set Name='" + SQL.QuoteValue(Text) +
                "', IsLeader=" + Convert.ToInt32(this.IsLeader).ToString() + " where ID='" + SQL.QuoteValue(this.ObjectID) + "' ";

            obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sUpdateSql });

            if ((int)obj != 1)
            {
                throw new Exception("修改数据错误");
            }
        }
        /// <summary>
        /// 从数据库中删除本实例
        /// </summary>
        public override void Delete()
        {
            // Declining the confirmation returns silently, as in Unit.Delete.
            if (string.IsNullOrEmpty(this.ObjectCode))
            {
                throw new Exception("无效的ObjectCode");
            }
            if (MessageEx.AskMsg("确认要删除  “" + this.Text + "” 吗？")
                != DialogResult.OK)
                return;

            string sDelSql;
            string sDelAuth;
            string sDelRoles;

            // Users, roles and position rows are all matched with LIKE 'code%', so subordinate
            // positions are covered too. Users go first because their subquery reads SYS_ROLES, which the
            // next statement empties.
            sDelAuth =
                "Delete from SYS_USERS where UserRole in "
                + "(Select RoleCode from SYS_ROLES where OfPost like '" + SQL.QuoteValue(this.ObjectCode) + "%') ";
            sDelRoles =
                "Delete from SYS_ROLES where OfPost like '" + SQL.QuoteValue(this.ObjectCode) + "%' ";
            sDelSql = "Delete from BIZ_DEP_POSITION where PostCode like '" + SQL.QuoteValue(this.ObjectCode) + "%' ";

            sDelSql = sDelAuth + ";\r\n" + sDelRoles + ";\r\n" + sDelSql;

            if (!SQL.ExecSql(sDelSql))
                throw new Exception("删除数据错误");

            object stru = new AuthUnitStruct() { AuthActor = this.ObjectCode, ActorTypeFlag = this.TypeFlag };
            AuthCommonRuntime.DeleteAuth((AuthUnitStruct)stru);
        }
        #endregion
        /// <summary>
        /// 根据部门编码判断岗位是否为领导
        /// </summary>
        public bool IsLeaderByDAC(string DepartmentCode)
        {
            if (string.IsNullOrEmpty(this.ObjectCode))
            {
                throw new Exception("无效的ObjectCode");
            }
            string sSql;
            DataTable dt;
            // Reads IsLeader for this post in any department whose code starts with
            // DepartmentCode, and only the first row counts. A value of "0" gives false and any
            // other value gives true, e.g. 1 gives true. No matching row also gives false; only a
            // null table throws.
            sSql = "select IsLeader from BIZ_DEP_POSITION where ToDep in "
                + "(select Code from BIZ_DEP_BASEINFO  "
                + "where Code like '" + SQL.QuoteValue(DepartmentCode) + "%') and PostCode = '" + SQL.QuoteValue(this.ObjectCode) + "'";

            dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sSql }) as DataTable;
            if (dt == null)
                throw new Exception("获得岗位类型错误");
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0]["IsLeader"].ToString() != "0";
            }
            return false;
        }

        #region override Equals
        public override bool Equals(object obj)
        {
            Position i;
            i = obj as Position;
            if (i != null)
            {
                if (i.Text.Trim() == this.Text.Trim() && i.TypeFlag.ToLower() == this.TypeFlag.ToLower() && i.IsLeader == this.IsLeader && i.ObjectID == this.ObjectID)
                    return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
    //角色
    public class Role : AuthObject
    {
        /// <summary>
        /// New and Modify dereference RoleType.TypeID, so this must be set before either is called.
        /// </summary>
        private RoleType m_RoleType;
        public Role(string Text, string ObjectID, string ObjectCode)
            : base(Text, ObjectID, ObjectCode)
        { }
        public Role(string Text)
            : base(Text, "", "")
        { }

        #region 实现 AuthObject

        /// <summary>
        /// 要素类型水平级别
        /// </summary>
        public override string TypeFlag
        {
            get { return "@Role"; }
        }
        /// <summary>
        /// 获得表名
        /// </summary>
        public override string TableName
        {
            get { return "SYS_ROLES"; }
        }
        /// <summary>
        /// 获得编码列名
        /// </summary>
        public override string ColumnName
        {
            get { return "ROLECODE"; }
        }
        public RoleType RoleType
        {
            get { return m_RoleType; }
            set { m_RoleType = value; }
        }
        /// <summary>
        /// 新增一个实例到数据库
        /// </summary>
        public override void New(string UpperCode, string OwnerCode)
        {
            bool bErr = true;
            // Here the code is taken before the GUID is assigned. The column name is passed
            // literally and matches ColumnName.
            this.ObjectCode = BizCommon.GetCodeColNextCode(TableName, "ROLECODE", UpperCode, ref bErr);
            if (bErr)
            {
                throw new Exception("取编码错误");
            }
            this.ObjectID = Guid.NewGuid().ToString();

            string sInsertSql;
            object obj;
            // OwnerCode is stored in OfPost, the post code that Position.Delete and RoleTypeByDAC
            // match roles on.
            sInsertSql = "Insert Into " + TableName + " (ID,ROLECODE,ROLENAME,RoleType,OfPost)  values ('"
                + SQL.QuoteValue(this.ObjectID) + "','"
                + SQL.QuoteValue(this.ObjectCode) + "','"
                + SQL.QuoteValue(this.Text) + "','"
                + SQL.QuoteValue(this.RoleType .TypeID) + "','"
                + SQL.QuoteValue(OwnerCode) + "')";
            obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sInsertSql });

            if ((int)obj != 1)
            {
                throw new Exception("增加数据错误");
            }
        }
        /// <summary>
        /// 修改实例到数据库
        /// </summary>
        public override void Modify()
        {
            if (string.IsNullOrEmpty(this.ObjectID))
            {
                throw new Exception("无效的ObjectID");
            }
            string sUpdateSql;
            object obj;
            sUpdateSql = "Update " + this.TableName + " Set ROLENAME='" + SQL.QuoteValue(Text) +
                "', RoleType='" + SQL.QuoteValue(this.RoleType.TypeID) + "' where ID='" + SQL.QuoteValue(this.ObjectID) + "' ";

            obj = Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", new object[] { sUpdateSql });

            if ((int)obj != 1)
            {
                throw new Exception("修改数据错误");
            }
        }
        /// <summary>
        /// 从数据库中删除本实例
        /// </summary>
        public override void Delete()
        {
            if (string.IsNullOrEmpty(this.ObjectCode))
            {
                throw new Exception("无效的ObjectCode");
            }
            if (MessageEx.AskMsg("确认要删除吗？")
                != DialogResult.OK)
                return;


            string sDelSql;
            string sDelAuth;

            // Users holding the role are deleted before the role row, and both statements go in
            // one ExecSql batch.
            sDelAuth =
                "Delete from SYS_USERS where UserRole = '" + SQL.QuoteValue(this.ObjectCode) + "' ";
            sDelSql = "Delete from SYS_ROLES where RoleCode = '" + SQL.QuoteValue(this.ObjectCode) + "' ";

            sDelSql = sDelAuth + ";\r\n" + sDelSql;

            if (!SQL.ExecSql(sDelSql))
                throw new Exception("删除数据错误");

            object stru = new AuthUnitStruct() { AuthActor = this.ObjectCode, ActorTypeFlag = this.TypeFlag };
            AuthCommonRuntime.DeleteAuth((AuthUnitStruct)stru);
        }
        #endregion

        /// <summary>
        /// 根据部门编码判断角色类型
        /// </summary>
        public RoleType RoleTypeByDAC(string DepartmentCode)
        {
            if (string.IsNullOrEmpty(this.ObjectCode))
            {
                throw new Exception("无效的ObjectCode");
            }
            string sSql;
            DataTable dt;
            RoleType t;
            // Finds this role among the roles of positions in departments whose code starts with
            // DepartmentCode. The returned RoleType takes TypeID from the RoleType column and
            // TypeName from the role's own RoleName. With no match both are empty strings, and
            // only a null table throws.
            sSql = "select RoleName,RoleType from SYS_ROLES ";
            sSql += "where OfPost in (Select Postcode from BIZ_DEP_POSITION where ToDep in "
                + "(select Code  from BIZ_DEP_BASEINFO  "
                + "where Code like '" + SQL.QuoteValue(DepartmentCode) + "%'))"
                + " and RoleCode ='" + SQL.QuoteValue(this.ObjectCode) + "'";

            dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sSql }) as DataTable;
            if (dt == null)
                throw new Exception("获得角色类型错误");
            t = new RoleType();
            if (dt.Rows.Count > 0)
            {
                
                t.TypeName = dt.Rows[0]["RoleName"].ToString() ;
                t.TypeID = dt.Rows[0]["RoleType"].ToString();
                return t;
            }
            else
            {
                t.TypeID = "";
                t.TypeName = "";
                return t;
            }
        }

        #region override Equals
        /// <summary>
        /// RoleType is compared by its TypeID, so separately loaded roles of the same type can
        /// compare equal. ObjectCode is
        /// not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            Role i;
            i = obj as Role;
            if (i != null)
            {
                if (i.Text.Trim() == this.Text.Trim()
                    && (i.RoleType == this.RoleType || (i.RoleType != null && this.RoleType != null && i.RoleType.TypeID == this.RoleType.TypeID))
                    && i.TypeFlag.ToLower() == this.TypeFlag.ToLower()
                    && i.ObjectID == this.ObjectID)
                    return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }

    

    /// <summary>
    /// The node text is the item's text, and the Tag holds a Selection with type flag, code and ID,
    /// which is all the reverse conversion reads.
    /// </summary>
    public class Translator
    {
        public static TreeNode Create(AuthObject Auth)
        {
            Selection s = null;
            Unit u ;
            Department d;
            Position p;
            Role r;

            // Units and Departments both end up with the "@Dep" flag. An AuthObject of any other
            // type leaves the Tag null.
            if (Auth is Unit)
            {
                u = Auth as Unit;
                s = new Selection();
                s.TypeFlag = u.TypeFlag;
                s.Code = u.ObjectCode;
                s.ID = u.ObjectID;
                s.ToolTip = u.Text;
            }
            else if (Auth is Department)
            {
                d = Auth as Department;
                s = new Selection();
                s.TypeFlag = d.TypeFlag;
                s.Code = d.ObjectCode;
                s.ID = d.ObjectID;
                s.ToolTip = d.Text;
            }
            else if (Auth is Position)
            {
                p = Auth as Position;
                s = new Selection();
                s.TypeFlag = p.TypeFlag;
                s.Code = p.ObjectCode;
                s.ID = p.ObjectID;
                s.ToolTip = p.Text;
            }
            else if (Auth is Role)
            {
                r = Auth as Role;
                s = new Selection();
                s.TypeFlag = r.TypeFlag;
                s.Code = r.ObjectCode;
                s.ID = r.ObjectID;
                s.ToolTip = r.Text;
            }

            TreeNode rt;
            rt = new TreeNode(Auth.Text);
            rt.Tag = s;

            return rt;
        }
        /// <summary>
        /// 创建
        /// 注，根据层次结构自动判断类型
        /// </summary>
        public static AuthObject Create(TreeNode Auth)
        {
            AuthObject rt = null;
            // The Tag must be a Selection. The flag is compared lower-cased, and an unrecognised
            // flag returns null.
            Selection s = Auth.Tag as Selection;
            
            switch (s.TypeFlag.ToLower())
            {
               
                case "@dep":
                    bool IsErr = false;
                    int iLevel;
                    // Unit and Department share the @Dep flag, so the code's level decides the
                    // type. Level 1 gives a Unit and any other level gives a Department, e.g. a
                    // code BizCommon rates at level 2 yields a Department.
                    iLevel = BizCommon.GetCodeLevel("BIZ_DEP_BASEINFO.Code", s.Code, ref IsErr);
                    if (IsErr)
                    {
                        throw new Exception("获得编码 ‘" + s.Code + "’的级别失败！");
                    }
                    if (iLevel == 1)
                        rt = new Unit(Auth.Text, s.ID, s.Code);
                    else
                        rt = new Department(Auth.Text, s.ID, s.Code);
                    break;
                case "@position":
                    Position p;
                    Selection sparent;
                    p = new Position(Auth.Text, s.ID, s.Code);
                    // The parent node's Tag must be a Selection, and its code is passed to
                    // IsLeaderByDAC, so IsLeader is read from the database rather than from the
                    // node.
                    sparent = Auth.Parent.Tag as Selection;
                    p.IsLeader = p.IsLeaderByDAC(sparent.Code);
                    rt = p;
                    break;
                case "@role":
                    Role r;
                    r = new Role(Auth.Text, s.ID, s.Code);
                    TreeNode tn = Auth.Parent;
                    string sTypeFlag = string.Empty;
                    string sSaveCode = string.Empty;
                    // The search starts at the grandparent. For Department > Position > Role, tn
                    // starts as the position; the loop moves to the department, reads @Dep and
                    // stops with its code. A role without a @Dep ancestor at least two levels up
                    // runs past the root and throws a NullReferenceException.
                    while (sTypeFlag.ToLower() != "@dep")
                    {
                        tn = tn.Parent;
                        Selection ancestorSelection;
                        ancestorSelection = tn.Tag as Selection;
                        sTypeFlag = ancestorSelection.TypeFlag;
                        sSaveCode = ancestorSelection.Code;
                    }
                    // The role type is looked up in the database with that department code, just
                    // as IsLeader is looked up for positions.
                    r.RoleType = r.RoleTypeByDAC(sSaveCode);
                    rt = r;
                break;
            }
            return rt;
        }
    }
}
