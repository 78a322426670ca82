/*
 * Carries one account's session and licence details as a flat set of independent properties:
 * licence and vendor strings, login identity with user and role permissions, database connection
 * settings, and flags that steer where services, caches and assemblies come from. No property
 * checks or derives from another, except the two folder properties, which build a fixed path and
 * create the folder whenever it is missing. ServerLoginInfos and ClientLoginInfos hand out
 * instances, and the client instance's ISSCLocal and UseWCF flags decide which instance the server
 * side sees. The Serializable attribute lets the whole object be binary serialized, which
 * out-of-process ASP.NET session state requires.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyroto.Common.ContextCache
{
    /// <summary>
    /// 用于存储当前账户的登录信息。
    /// </summary>
    [Serializable]
    public class AppContext
    {
        /// <summary>
        /// AppKey has no initializer, so it stays null until assigned, unlike the licence strings
        /// below, which start empty.
        /// </summary>
        private string _AppKey;

        public string AppKey
        {
            get { return _AppKey; }
            set { _AppKey = value; }
        }

        /// <summary>
        /// SolutionTopNode starts null rather than as an empty list, so callers must check for null
        /// before enumerating it.
        /// </summary>
        private List<string> _SolutionTopNode = null;

        /// <summary>
        /// The licence, registration and vendor strings that follow all start as empty strings,
        /// never null, and are stored verbatim. Nothing in this class parses or checks them, so
        /// values such as TRYDAYS or REGDATE that look numeric or date-like must be converted, and
        /// their conversion failures handled, by the caller.
        /// </summary>
        private string _FREEINFO = "";
        private string _BANKINFO = "";
        private string _VERSIONUPDATE = "";
        private string _PRICE = "";
        private string _OURMAINPAGE = "";
        private string _OURHELPPAGE = "";
        private string _OURNAME = "";
        private string _PRODUCT = "";
        private string _APPFLAG = "";
        private string _SECUTYTYPE = "";
        private string _HAVEAD = "";
        private string _TRYDAYS = "";
        private string _NEEDREG = "";
        private string _HAVEREG = "";
        /// <summary>
        /// MASHINECODE and REGCODE are stored exactly as given; no comparison or check between them
        /// happens in this class.
        /// </summary>
        private string _MASHINECODE = "";
        private string _REGCODE = "";
        private string _REGDATE = "";
        private string _REGDAYS = "";
        private string _FIRSTDAY = "";
        private string _REGMAN = "";
        private string _REGDEP = "";
        private string _REGADD = "";
        private string _REGPHONE = "";
        private string _REGMPHONE = "";
        private string _REGPOST = "";
        private string _REGDADD = "";
        private string _REGDEMAIL = "";
        private string _REGQQ = "";
        private string _REGMSN = "";
        private string _REGMPAGE = "";
        private string _RESERNUM = "";
        private string _VERTYPE = "";
        private string _VERSION = "";
        private string _OURAD = "";
        private string _OURUPDATEADD = "";
        private string _OURREGADD = "";
        private string _OURACTIVEADD = "";
        private string _BUYADD = "";
        private string _OURMAIL = "";
        private string _OURPHONE = "";
        private string _OURQQ = "";
        private string _OURMSN = "";
        private string _OURFM = "";
        private string _OURMOBILE = "";
        private string _HAVEMSG = "";
        private string _HAVEFLOW = "";
        private string _AUTODOWN = "";
        private string _MONEYUSER = "";
        private string _MONEYCOUNT = "";
        private string _RADOMNUM = "";

        /// <summary>
        /// 服务器节点信息
        /// </summary>
        public List<string> SolutionTopNode
        {
            get { return _SolutionTopNode; }
            set { _SolutionTopNode = value; }
        }
        public string FREEINFO
        {
            get { return _FREEINFO; }
            set { _FREEINFO = value; }
        }
        public string BANKINFO
        {
            get { return _BANKINFO; }
            set { _BANKINFO = value; }
        }
        public string VERSIONUPDATE
        {
            get { return _VERSIONUPDATE; }
            set { _VERSIONUPDATE = value; }
        }
        public string PRICE
        {
            get { return _PRICE; }
            set { _PRICE = value; }
        }
        public string OURMAINPAGE
        {
            get { return _OURMAINPAGE; }
            set { _OURMAINPAGE = value; }
        }
        public string OURHELPPAGE
        {
            get { return _OURHELPPAGE; }
            set { _OURHELPPAGE = value; }
        }
        public string OURNAME
        {
            get { return _OURNAME; }
            set { _OURNAME = value; }
        }
        public string PRODUCT
        {
            get { return _PRODUCT; }
            set { _PRODUCT = value; }
        }
        public string APPFLAG
        {
            get { return _APPFLAG; }
            set { _APPFLAG = value; }
        }
        public string SECUTYTYPE
        {
            get { return _SECUTYTYPE; }
            set { _SECUTYTYPE = value; }
        }
        public string HAVEAD
        {
            get { return _HAVEAD; }
            set { _HAVEAD = value; }
        }
        public string TRYDAYS
        {
            get { return _TRYDAYS; }
            set { _TRYDAYS = value; }
        }
        public string NEEDREG
        {
            get { return _NEEDREG; }
            set { _NEEDREG = value; }
        }
        public string HAVEREG
        {
            get { return _HAVEREG; }
            set { _HAVEREG = value; }
        }
        public string MASHINECODE
        {
            get { return _MASHINECODE; }
            set { _MASHINECODE = value; }
        }
        public string REGCODE
        {
            get { return _REGCODE; }
            set { _REGCODE = value; }
        }
        public string REGDATE
        {
            get { return _REGDATE; }
            set { _REGDATE = value; }
        }
        public string REGDAYS
        {
            get { return _REGDAYS; }
            set { _REGDAYS = value; }
        }
        public string FIRSTDAY
        {
            get { return _FIRSTDAY; }
            set { _FIRSTDAY = value; }
        }
        public string REGMAN
        {
            get { return _REGMAN; }
            set { _REGMAN = value; }
        }
        public string REGDEP
        {
            get { return _REGDEP; }
            set { _REGDEP = value; }
        }
        public string REGADD
        {
            get { return _REGADD; }
            set { _REGADD = value; }
        }
        public string REGPHONE
        {
            get { return _REGPHONE; }
            set { _REGPHONE = value; }
        }
        public string REGMPHONE
        {
            get { return _REGMPHONE; }
            set { _REGMPHONE = value; }
        }
        public string REGPOST
        {
            get { return _REGPOST; }
            set { _REGPOST = value; }
        }
        public string REGDADD
        {
            get { return _REGDADD; }
            set { _REGDADD = value; }
        }
        public string REGDEMAIL
        {
            get { return _REGDEMAIL; }
            set { _REGDEMAIL = value; }
        }
        public string REGQQ
        {
            get { return _REGQQ; }
            set { _REGQQ = value; }
        }
        public string REGMSN
        {
            get { return _REGMSN; }
            set { _REGMSN = value; }
        }
        public string REGMPAGE
        {
            get { return _REGMPAGE; }
            set { _REGMPAGE = value; }
        }
        public string RESERNUM
        {
            get { return _RESERNUM; }
            set { _RESERNUM = value; }
        }
        public string VERTYPE
        {
            get { return _VERTYPE; }
            set { _VERTYPE = value; }
        }
        public string VERSION
        {
            get { return _VERSION; }
            set { _VERSION = value; }
        }
        public string OURAD
        {
            get { return _OURAD; }
            set { _OURAD = value; }
        }
        public string OURUPDATEADD
        {
            get { return _OURUPDATEADD; }
            set { _OURUPDATEADD = value; }
        }
        public string OURREGADD
        {
            get { return _OURREGADD; }
            set { _OURREGADD = value; }
        }
        public string OURACTIVEADD
        {
            get { return _OURACTIVEADD; }
            set { _OURACTIVEADD = value; }
        }
        public string BUYADD
        {
            get { return _BUYADD; }
            set { _BUYADD = value; }
        }
        public string OURMAIL
        {
            get { return _OURMAIL; }
            set { _OURMAIL = value; }
        }
        public string OURPHONE
        {
            get { return _OURPHONE; }
            set { _OURPHONE = value; }
        }
        public string OURQQ
        {
            get { return _OURQQ; }
            set { _OURQQ = value; }
        }
        public string OURMSN
        {
            get { return _OURMSN; }
            set { _OURMSN = value; }
        }
        public string OURFM
        {
            get { return _OURFM; }
            set { _OURFM = value; }
        }
        public string OURMOBILE
        {
            get { return _OURMOBILE; }
            set { _OURMOBILE = value; }
        }
        public string HAVEMSG
        {
            get { return _HAVEMSG; }
            set { _HAVEMSG = value; }
        }
        public string HAVEFLOW
        {
            get { return _HAVEFLOW; }
            set { _HAVEFLOW = value; }
        }
        public string AUTODOWN
        {
            get { return _AUTODOWN; }
            set { _AUTODOWN = value; }
        }
        public string MONEYUSER
        {
            get { return _MONEYUSER; }
            set { _MONEYUSER = value; }
        }
        public string MONEYCOUNT
        {
            get { return _MONEYCOUNT; }
            set { _MONEYCOUNT = value; }
        }
        public string RADOMNUM
        {
            get { return _RADOMNUM; }
            set { _RADOMNUM = value; }
        }

        /// <summary>
        /// ISRuntime defaults to true, unlike every other flag here, so a freshly created context
        /// reports true until something clears it.
        /// </summary>
        private bool _ISRuntime = true;
        public bool ISRuntime
        {
            get { return _ISRuntime; }
            set { _ISRuntime = value; }
        }

        /// <summary>
        /// 应用程序的公用插件存储目录。
        /// </summary>
        public string CommonDllPath
        {
            // Returns a fixed absolute path and first creates the folder if it is missing. Reading
            // the property therefore touches the file system and can throw whatever
            // Directory.CreateDirectory throws, for example when the process may not create
            // folders there.
            get
            {
                string dllPath = "C:\\Program Files\\Common Files\\CyrotoAssembly";
                if (!System.IO.Directory.Exists(dllPath))
                    System.IO.Directory.CreateDirectory(dllPath);
                return dllPath;
            }
        }

        /// <summary>
        /// 应用程序的公用数据存储目录。
        /// </summary>
        public string CommonDataPath
        {
            // Resolves the machine-wide application data folder through Environment and appends a
            // fixed subfolder. Like CommonDllPath, it creates the folder on demand, so every read
            // returns a path that exists at that moment.
            get
            {
                string dllPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CyrotoData";
                if (!System.IO.Directory.Exists(dllPath))
                    System.IO.Directory.CreateDirectory(dllPath);
                return dllPath;
            }
        }

        #region 登录信息
        /// <summary>
        /// 是否启用WCF调用。
        /// </summary>
        private bool _UseWCF = false;
        /// <summary>
        /// ServerLoginInfos reads this flag only on ClientLoginInfos.ClientLoginInfo. When it is
        /// true and ISSCLocal is false, the server-side context comes from SessionContext instead
        /// of the ASP.NET session.
        /// </summary>
        public bool UseWCF
        {
            get { return _UseWCF; }
            set { _UseWCF = value; }
        }

        /// <summary>
        /// 是否已经登录系统。
        /// </summary>
        private bool _HaveLogin = false;
        /// <summary>
        /// HaveLogin starts false and nothing in this class sets it, so it turns true only when
        /// outside code assigns it.
        /// </summary>
        public bool HaveLogin
        {
            get { return _HaveLogin; }
            set { _HaveLogin = value; }
        }

        /// <summary>
        /// 当前登录用户。
        /// </summary>
        private string _UserName = "";
        /// <summary>
        /// UserName starts as an empty string rather than null, so a context that never logged in
        /// compares equal to the empty string.
        /// </summary>
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        private string _Password = "";
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        /// <summary>
        /// 当前登录用户中文名。
        /// </summary>
        private string _UserTrueName = "";
        public string UserTrueName
        {
            get { return _UserTrueName; }
            set { _UserTrueName = value; }
        }

        /// <summary>
        /// 当前登录用户行为失效日期。
        /// </summary>
        private DateTime _UserInvalidDate;
        /// <summary>
        /// UserInvalidDate has no initializer, so a context that never went through login holds
        /// DateTime.MinValue, and any comparison with the current date treats it as already past.
        /// </summary>
        public DateTime UserInvalidDate
        {
            get { return _UserInvalidDate; }
            set { _UserInvalidDate = value; }
        }

        /// <summary>
        /// 当前登录用户行为可否删除。
        /// </summary>
        private bool _UserCanDelete;
        /// <summary>
        /// The user-level permission flags and the role-level ones below are stored separately and
        /// default to false. This class never combines them, so a caller deciding on delete or
        /// modify must read whichever pair, or both, it means to honour.
        /// </summary>
        public bool UserCanDelete
        {
            get { return _UserCanDelete; }
            set { _UserCanDelete = value; }
        }

        /// <summary>
        /// 当前登录用户行为可否修改。
        /// </summary>
        private bool _UserCanModify;
        public bool UserCanModify
        {
            get { return _UserCanModify; }
            set { _UserCanModify = value; }
        }

        /// <summary>
        /// 当前登录用户角色代号。
        /// </summary>
        private string _UserRoleCode = "";
        public string UserRoleCode
        {
            get { return _UserRoleCode; }
            set { _UserRoleCode = value; }
        }

        /// <summary>
        /// 当前登录用户角色名。
        /// </summary>
        private string _UserRoleName = "";
        public string UserRoleName
        {
            get { return _UserRoleName; }
            set { _UserRoleName = value; }
        }

        /// <summary>
        /// 当前登录用户角色类型。
        /// </summary>
        private int _UserRoleType;
        /// <summary>
        /// UserRoleType is 0 until assigned; this class attaches no meaning to any particular
        /// number.
        /// </summary>
        public int UserRoleType
        {
            get { return _UserRoleType; }
            set { _UserRoleType = value; }
        }

        /// <summary>
        /// 当前登录角色行为可否删除。
        /// </summary>
        private bool _RoleCanDelete;
        public bool RoleCanDelete
        {
            get { return _RoleCanDelete; }
            set { _RoleCanDelete = value; }
        }

        /// <summary>
        /// 当前登录角色行为可否修改。
        /// </summary>
        private bool _RoleCanModify;
        public bool RoleCanModify
        {
            get { return _RoleCanModify; }
            set { _RoleCanModify = value; }
        }

        /// <summary>
        /// 当前登录用户部门代号。
        /// </summary>
        private string _DepartmentCode = "";
        public string DepartmentCode
        {
            get { return _DepartmentCode; }
            set { _DepartmentCode = value; }
        }
        #endregion

        #region  数据库定制
        /// <summary>
        /// 本地程序路经
        /// </summary>
        private string _LocalStartPath = "";
        /// <summary>
        /// The local and network start paths are independent strings; nothing here checks that
        /// either exists or chooses between them.
        /// </summary>
        public string LocalStartPath
        {
            get { return _LocalStartPath; }
            set { _LocalStartPath = value; }
        }

        /// <summary>
        /// 远程程序路径
        /// </summary>
        private string _NetworkStartPath = "";
        public string NetworkStartPath
        {
            get { return _NetworkStartPath; }
            set { _NetworkStartPath = value; }
        }

        /// <summary>
        /// 数据访问适配器。
        /// </summary>
        private string _DataAdapterType = "";
        /// <summary>
        /// Adapter and database type are free strings here, while ConnectionInfo keeps its
        /// counterparts as integers; this class does no mapping between the two forms.
        /// </summary>
        public string DataAdapterType
        {
            get { return _DataAdapterType; }
            set { _DataAdapterType = value; }
        }

        /// <summary>
        /// 数据库类型。
        /// </summary>
        private string _DataBaseType = "";
        public string DataBaseType
        {
            get { return _DataBaseType; }
            set { _DataBaseType = value; }
        }

        /// <summary>
        /// 是否带Windows集成验证。
        /// </summary>
        private string _DataISIntegrated = "false";
        /// <summary>
        /// This boolean setting is kept as a string with the default text false, so readers compare
        /// or parse text, whereas ConnectionInfo holds the matching setting as a real bool.
        /// </summary>
        public string DataISIntegrated
        {
            get { return _DataISIntegrated; }
            set { _DataISIntegrated = value; }
        }

        /// <summary>
        /// 数据服务源。
        /// </summary>
        private string _DataSource = "";
        public string DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }

        /// <summary>
        /// 数据库实例。
        /// </summary>
        private string _DataInstance = "";
        public string DataInstance
        {
            get { return _DataInstance; }
            set { _DataInstance = value; }
        }

        /// <summary>
        /// 登录数据库账号。
        /// </summary>
        private string _DataUserName = "";
        /// <summary>
        /// The database account is kept apart from the application login in UserName and Password,
        /// and the two pairs are never copied into each other here.
        /// </summary>
        public string DataUserName
        {
            get { return _DataUserName; }
            set { _DataUserName = value; }
        }

        /// <summary>
        /// 登录数据库密码。
        /// </summary>
        private string _DataPassword = "";
        public string DataPassword
        {
            get { return _DataPassword; }
            set { _DataPassword = value; }
        }

        /// <summary>
        /// 是否是附加文件数据库。
        /// </summary>
        private string _DataISAttach ="false";
        /// <summary>
        /// DataISAttach follows the same string-for-boolean pattern as DataISIntegrated, with the
        /// default text false.
        /// </summary>
        public string DataISAttach
        {
            get { return _DataISAttach; }
            set { _DataISAttach = value; }
        }

        /// <summary>
        /// 附加数据库完整路径。
        /// </summary>
        private string _DataAppRoot = "";
        public string DataAppRoot
        {
            get { return _DataAppRoot; }
            set { _DataAppRoot = value; }
        }

        /// <summary>
        /// 数据回滚时，提示消息开关。
        /// </summary>
        private bool _IsLoginMessageClient =false;
        public bool IsLoginMessageClient
        {
            get { return _IsLoginMessageClient; }
            set { _IsLoginMessageClient = value; }
        }
        #endregion

        /// <summary>
        /// 本身服务器更新，不使用特性注入猜想
        /// </summary>
        private bool _ISSCLocal = false;
        /// <summary>
        /// ServerLoginInfos checks this flag on the client context before anything else. When it is
        /// true, the server-side getter returns the client context itself and the setter replaces
        /// ClientLoginInfos.ClientLoginInfo, so client and server share one instance.
        /// </summary>
        public bool ISSCLocal
        {
            get { return _ISSCLocal; }
            set { _ISSCLocal = value; }
        }

        private bool _ISLocalService = false;
        /// <summary>
        /// ISLocalService, ISLocalCache and ISLocalDll all default to false, and nothing in this
        /// class reads them. They parallel ConnectionInfo.IsLocalService, IsLocalCache and
        /// IsLocalAssembly but are not kept in sync with them.
        /// </summary>
        public bool ISLocalService
        {
            get { return _ISLocalService; }
            set { _ISLocalService = value; }
        }

        private bool _ISLocalCache = false;
        public bool ISLocalCache
        {
            get { return _ISLocalCache; }
            set { _ISLocalCache = value; }
        }

        private bool _ISLocalDll= false;
        public bool ISLocalDll
        {
            get { return _ISLocalDll; }
            set { _ISLocalDll = value; }
        }

        private string _RemoteUser = "";
        /// <summary>
        /// RemoteUser and RemotePassword are separate from both UserName/Password and
        /// DataUserName/DataPassword; each pair is set and read on its own.
        /// </summary>
        public string RemoteUser
        {
            get { return _RemoteUser; }
            set { _RemoteUser = value; }
        }

        private string _RemotePassword = "";
        public string RemotePassword
        {
            get { return _RemotePassword; }
            set { _RemotePassword = value; }
        }
    }
}
