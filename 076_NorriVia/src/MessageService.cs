/*
 * Dispatches incoming envelopes by MethodName. A few fixed identifiers handle login, the login
 * check, logout, a diagnostic reply and nine calls passed straight to BFRoot.ExcuteMessage; any
 * other name reaches BFRoot.ExcuteMessage only while ServerLoginInfos.ServerLoginInfo.HaveLogin is
 * true. Login first fills that context from app settings through SetServerContext. LoginUser then
 * checks the hashed password with CheckUser and, on a match, SetUserContext loads user, role and
 * role-type rows from GetUserInfo into the same context. Each reply is a new CompositeType holding
 * only ReturnValue, and failures are logged instead of thrown to the caller.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.ServiceModel;
using Cyroto.Common.ContextCache;
using Cyroto.Common;
using Cyroto.Services;
using System.Configuration;
using Cyroto.Data.DataBase;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace NorriVia
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public partial class MessageService : IMessageService
    {
        /// <summary>
        /// 接收消息
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public CompositeType Excute(CompositeType Data)
        {
            try
            {
                // A null Data throws here; the catch then logs with an empty method name and
                // returns an empty envelope.
                string MethodName = Data.MethodName;
                if (MethodName == "8eb9584c-714f-44f2-b312-d09e54afdc7d")
                {
                    //登录 获取服务端链接上下文
                    SetServerContext("", "");

                    // Credentials arrive as the first two parameters; fewer than two items, or a
                    // null item, throws and ends in the catch with an empty result.
                    object[] Param = Data.Parameters;
                    string LoginUserName = Param[0].ToString();
                    string LoginPassword = Param[1].ToString();

                    // SetServerContext has just blanked UserName and Password in the context; only
                    // a successful LoginUser writes them back through SetUserContext.
                    bool HaveLogin = LoginUser(LoginUserName, LoginPassword);
                    CompositeType CompositeData = new CompositeType();
                    // ReturnValue is a boxed bool: true only when the user row matched and the
                    // context was loaded.
                    CompositeData.ReturnValue = HaveLogin;
                    return CompositeData;
                }
                if (MethodName == "8eb9584c-714f-44f2-b312-d09e54afdc71")
                {
                    //验证是否登录
                    CompositeType CompositeData = new CompositeType();
                    // Reads the flag without creating the context; if
                    // ServerLoginInfos.ServerLoginInfo is still null, the exception is caught and
                    // an empty envelope comes back.
                    CompositeData.ReturnValue = ServerLoginInfos.ServerLoginInfo.HaveLogin;
                    return CompositeData;
                }
                if (MethodName == "8eb9584c-714f-44f2-b312-d09e54afdc72")
                {
                    //退出
                    ServerLoginInfos.ServerLoginInfo.HaveLogin = false;
                    CompositeType CompositeData = new CompositeType();
                    // Logout clears only the flag; user and role fields stay in the context until
                    // the next login overwrites them. The reply is the boxed int 1.
                    CompositeData.ReturnValue = 1;
                    return CompositeData;
                }
                if (MethodName == "DEBUG-PELTERA.COM-CHECH")
                {
                    // Builds a fixed data set with one table, one string column and one row, so a
                    // client can see a DataSet cross the wire; no login is needed.
                    CompositeType CompositeData = new CompositeType();
                    System.Data.DataSet DebugSet = new System.Data.DataSet();
                    System.Data.DataTable DebugTable = new System.Data.DataTable();
                    DebugTable.Columns.Add("DEBUG", typeof(string));
                    System.Data.DataRow DebugRow = DebugTable.NewRow();
                    DebugRow[0] = "DEBUGDEBUG";
                    DebugTable.Rows.Add(DebugRow);
                    DebugSet.Tables.Add(DebugTable);
                    CompositeData.ReturnValue = DebugSet;
                    return CompositeData;
                }
                // These nine identifiers skip the login check below and go to BFRoot.ExcuteMessage
                // directly.
                if (MethodName == "MEC11CC7_BECC_4902_BB69_859519EB6B01" || MethodName == "MEC11CC7_BECC_4902_BB69_859519EB6B02" || MethodName == "MEC11CC7_BECC_4902_BB69_859519EB6B03" || MethodName == "MEC11CC7_BECC_4902_BB69_859519EB6B04" || MethodName == "MEC11CC7_BECC_4902_BB69_859519EB6B05" || MethodName == "MEC11CC7_BECC_4902_BB69_859519EB6B06" || MethodName == "MEC11CC7_BECC_4902_BB69_859519EB6B07" || MethodName == "MEC11CC7_BECC_4902_BB69_859519EB6B08" || MethodName == "MEC11CC7_BECC_4902_BB69_859519EB6B09")
                {
                    // ReturnValue is whatever BFRoot.ExcuteMessage returns; none of the request's
                    // other fields are echoed back.
                    object ReturnData = BFRoot.ExcuteMessage(Data);
                    CompositeType CompositeData = new CompositeType();
                    CompositeData.ReturnValue = ReturnData;
                    return CompositeData;
                
                }
                // Every other method name needs a successful login first; without it the reply has
                // a null ReturnValue, the same shape the catch block returns.
                if (ServerLoginInfos.ServerLoginInfo.HaveLogin == false)
                {
                    CompositeType CompositeData = new CompositeType();
                    CompositeData.ReturnValue = null;
                    return CompositeData;
                }
                object ResultData = BFRoot.ExcuteMessage(Data);
                CompositeType CompositeData2 = new CompositeType();
                CompositeData2.ReturnValue = ResultData;
                return CompositeData2;
            }
            catch (Exception ex)
            {
                // Any failure, including one from BFRoot.ExcuteMessage, is logged with the method
                // name and answered with an empty envelope instead of a fault.
                Log.LogException(this.GetType(), "执行消息\"" + (Data == null ? "" : Data.MethodName) + "\"发生异常", ex);
                return new CompositeType();
            }
        }
        /// <summary>
        /// 异步接收消息：在调用的会话中执行 Excute，完成后回调
        /// </summary>
        public IAsyncResult BeginExcute(CompositeType Data, AsyncCallback callBack, object state)
        {
            // The state object becomes the task's AsyncState, which is how the caller's state
            // travels with the IAsyncResult.
            TaskCompletionSource<CompositeType> Result = new TaskCompletionSource<CompositeType>(state);
            // Excute runs synchronously on the calling thread, so the task is already complete
            // before the callback fires and before BeginExcute returns.
            Result.SetResult(Excute(Data));
            if (callBack != null)
            {
                // Task<CompositeType> implements IAsyncResult, so the task itself goes to the
                // callback and later to EndExcute.
                callBack(Result.Task);
            }
            return Result.Task;
        }
        public CompositeType EndExcute(IAsyncResult ar)
        {
            // Works only with an IAsyncResult from BeginExcute; any other type fails the cast.
            // Result does not wait, since the task completed in BeginExcute.
            return ((Task<CompositeType>)ar).Result;
        }
        /// <summary>
        /// 返回给客户端的虚拟路径
        /// </summary>
        public string HttpRoot
        {
            get
            {
                try
                {

                    // Always empty; SetServerContext stores it as NetworkStartPath.
                    return "";
                }
                catch (Exception ex)
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// 返回给客户端的物理路径
        /// </summary>
        public string WindowsRoot
        {
            get
            {
                try
                {
                    // Strips every trailing backslash, so C:\App\ becomes C:\App; SetServerContext
                    // stores this as LocalStartPath.
                    return AppDomain.CurrentDomain.BaseDirectory.TrimEnd("\\".ToCharArray());
                }
                catch (Exception ex)
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// 获取服务器端启动的时候 自带的数据库链接上下文
        /// </summary>
        private void SetServerContext(string LoginUserName,string LoginPassword)
        {
            // GetUserInfo and CheckUser read the same nine app settings again; a missing key gives
            // null here, which is copied into the context unchanged.
            string DataAdapterType = ConfigurationManager.AppSettings["DataAdapterType"]; //数据层
            string DataBaseType = ConfigurationManager.AppSettings["DataBaseType"];//数据库类型
            string ISIntegrated = ConfigurationManager.AppSettings["ISIntegrated"];
            string DataSource = ConfigurationManager.AppSettings["DataSource"];//数据库链接
            string Instance = ConfigurationManager.AppSettings["Instance"];
            string UserName = ConfigurationManager.AppSettings["UserName"];//用户
            string Password = ConfigurationManager.AppSettings["Password"];//密码
            string ISAttach = ConfigurationManager.AppSettings["ISAttach"];
            string AppRoot = ConfigurationManager.AppSettings["AppRoot"];

            //设置链接上下文
            AppContext ServerLoginInfo = ServerLoginInfos.ServerLoginInfo;
            // Creates and publishes the context on first use, so the later branches and
            // SetUserContext find it; an existing context is updated in place.
            if (ServerLoginInfo == null)
            {
                ServerLoginInfo = new AppContext();
                ServerLoginInfos.ServerLoginInfo = ServerLoginInfo;
            }
            // Excute passes empty strings, so any earlier user credentials are cleared; HaveLogin
            // is not touched here.
            ServerLoginInfo.UserName = LoginUserName;
            ServerLoginInfo.Password = LoginPassword;
            ServerLoginInfo.DataAdapterType = DataAdapterType;
            ServerLoginInfo.DataBaseType = DataBaseType;
            ServerLoginInfo.DataISIntegrated = ISIntegrated;
            ServerLoginInfo.DataSource = DataSource;
            ServerLoginInfo.DataInstance = Instance;
            ServerLoginInfo.DataUserName = UserName;
            ServerLoginInfo.DataPassword = Password;
            ServerLoginInfo.DataISAttach = ISAttach;
            ServerLoginInfo.DataAppRoot = AppRoot;
            // WindowsRoot and HttpRoot are evaluated on each call.
            ServerLoginInfo.LocalStartPath = WindowsRoot;
            ServerLoginInfo.NetworkStartPath = HttpRoot;
        }
        /// <summary>
        /// 验证登录用户
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public bool LoginUser(string UserName, string Password)
        {
            try
            {
                // CheckUser compares the stored hash; SetUserContext runs only on a match and is
                // the step that sets HaveLogin.
                bool IsCheck = CheckUser(UserName, Password);
                if (IsCheck == true)
                {
                    //获取用户信息 设置到当前链接上下文环境中
                    SetUserContext(UserName, Password);
                    Log.LogEvents("用户\"" + UserName + "\"登录成功");
                    return true;
                }
                Log.LogEvents("用户\"" + UserName + "登录失败");
                return false;
            }
            catch (Exception ex)
            {
                // Any exception, such as a bad setting, a database error or a missing user or role
                // row in SetUserContext, is logged and reported as a failed login.
                Log.LogException(this.GetType(),"用户\"" + UserName + "登录失败，发生异常",ex);
                return false; 
            }
        }
        private System.Data.DataSet GetUserInfo(string UserName)
        {
            // Single quotes are doubled because the name is placed inside quoted SQL literals, and
            // null becomes an empty name; a'b ends up as 'a''b'.
            string SafeUserName = (UserName ?? "").Replace("'", "''");
            // Three queries chained through subselects: the user row, the role named by that
            // user's USERROLE, and the role type named by that role's ROLETYPE.
            string[] tables = new string[3];
            tables[0] = "select * from SYS_USERS where USERNAME = '" + SafeUserName + "'";
            tables[1] = "select * from SYS_ROLES where ROLECODE = (select USERROLE from SYS_USERS where USERNAME = '" + SafeUserName + "')";
            tables[2] = "select * from SYS_ROLETYPE where ROLETYPE = (select ROLETYPE from SYS_ROLES where ROLECODE = (select USERROLE from SYS_USERS where USERNAME = '" + SafeUserName + "'))";

            string DataAdapterType = ConfigurationManager.AppSettings["DataAdapterType"]; //数据层
            string DataBaseType = ConfigurationManager.AppSettings["DataBaseType"];//数据库类型
            string ISIntegrated = ConfigurationManager.AppSettings["ISIntegrated"];
            string DataSource = ConfigurationManager.AppSettings["DataSource"];//数据库链接
            string Instance = ConfigurationManager.AppSettings["Instance"];
            string DBUserName = ConfigurationManager.AppSettings["UserName"];//用户
            string DBPassword = ConfigurationManager.AppSettings["Password"];//密码
            string ISAttach = ConfigurationManager.AppSettings["ISAttach"];
            string AppRoot = ConfigurationManager.AppSettings["AppRoot"];

            // bool.Parse throws if ISIntegrated or ISAttach is missing or not true/false, which
            // LoginUser treats as a failed login.
            DataService ds = new DataService(DataAdapterType, DataBaseType, bool.Parse(ISIntegrated), DataSource, Instance, DBUserName, DBPassword, bool.Parse(ISAttach), AppRoot);
            return ds.GetDataSet(tables);
        }
        private void SetUserContext(string UserName, string Password)
        {
            // Tables are looked up by the names SYS_USERS, SYS_ROLES and SYS_ROLETYPE, and each
            // needs at least one row, or Rows[0] throws.
            System.Data.DataSet tmpset = GetUserInfo(UserName);
            ServerLoginInfos.ServerLoginInfo.UserName = UserName;
            ServerLoginInfos.ServerLoginInfo.Password = Password;
            ServerLoginInfos.ServerLoginInfo.HaveLogin = true;

            bool usrcandelete = false;
            // Only 1 maps to true; 0 and any other integer give false, and a non-numeric or empty
            // value throws FormatException.
            if (int.Parse(tmpset.Tables["SYS_USERS"].Rows[0]["CANDELETE"].ToString()) == 1)
            {
                usrcandelete = true;
            }
            if (int.Parse(tmpset.Tables["SYS_USERS"].Rows[0]["CANDELETE"].ToString()) == 0)
            {
                usrcandelete = false;
            }
            ServerLoginInfos.ServerLoginInfo.UserCanDelete = usrcandelete;

            bool usrcanmodify = false;
            if (int.Parse(tmpset.Tables["SYS_USERS"].Rows[0]["CANMODIFY"].ToString()) == 1)
            {
                usrcanmodify = true;
            }
            if (int.Parse(tmpset.Tables["SYS_USERS"].Rows[0]["CANMODIFY"].ToString()) == 0)
            {
                usrcanmodify = false;
            }
            ServerLoginInfos.ServerLoginInfo.UserCanModify = usrcanmodify;

            // Converted from the string form, so a DBNull column, which becomes an empty string,
            // throws FormatException.
            ServerLoginInfos.ServerLoginInfo.UserInvalidDate = Convert.ToDateTime(tmpset.Tables["SYS_USERS"].Rows[0]["INVALIDDATE"].ToString());
            ServerLoginInfos.ServerLoginInfo.UserTrueName = tmpset.Tables["SYS_USERS"].Rows[0]["TRUENAME"].ToString();

            bool rolecandelete = false;
            // Same mapping as the user flags: 1 is true, any other integer false.
            if (int.Parse(tmpset.Tables["SYS_ROLES"].Rows[0]["CANDELETE"].ToString()) == 1)
            {
                rolecandelete = true;
            }
            if (int.Parse(tmpset.Tables["SYS_ROLES"].Rows[0]["CANDELETE"].ToString()) == 0)
            {
                rolecandelete = false;
            }
            ServerLoginInfos.ServerLoginInfo.RoleCanDelete = rolecandelete;

            bool rolecanmodify = false;
            if (int.Parse(tmpset.Tables["SYS_ROLES"].Rows[0]["CANMODIFY"].ToString()) == 1)
            {
                rolecanmodify = true;
            }
            if (int.Parse(tmpset.Tables["SYS_ROLES"].Rows[0]["CANMODIFY"].ToString()) == 0)
            {
                rolecanmodify = false;
            }
            ServerLoginInfos.ServerLoginInfo.RoleCanModify = rolecanmodify;

            ServerLoginInfos.ServerLoginInfo.UserRoleCode = tmpset.Tables["SYS_ROLES"].Rows[0]["ROLECODE"].ToString();
            ServerLoginInfos.ServerLoginInfo.UserRoleName = tmpset.Tables["SYS_ROLES"].Rows[0]["ROLENAME"].ToString();
            ServerLoginInfos.ServerLoginInfo.DepartmentCode = tmpset.Tables["SYS_ROLES"].Rows[0]["DRTCODE"].ToString();
            // Parsed as an int, so a non-numeric ROLETYPE throws.
            ServerLoginInfos.ServerLoginInfo.UserRoleType = int.Parse(tmpset.Tables["SYS_ROLETYPE"].Rows[0]["ROLETYPE"].ToString());
        }
        /// <summary>
        /// 检查用户编号和密码
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        private bool CheckUser(string UserName, string Password)
        {
            System.Data.DataSet tmpset = new System.Data.DataSet();

            string strTables = "select * from SYS_USERS";
            string[] Fields = { "USERNAME", "PASSWORD" };
            string[] Operator = { "=", "=" };
            //验证用户名和密码
            byte[] RgbData = Encoding.UTF8.GetBytes(Password);
            System.Security.Cryptography.SHA1 sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            byte[] encrpytData = sha1.ComputeHash(RgbData);
            Password = Convert.ToBase64String(encrpytData);
            // Fields, Operator and Param are parallel arrays: index 0 matches USERNAME to the
            // name, and index 1 matches PASSWORD to the hash.
            Object[] Param = { UserName, Password };

            string DataAdapterType = ConfigurationManager.AppSettings["DataAdapterType"]; //数据层
            string DataBaseType = ConfigurationManager.AppSettings["DataBaseType"];//数据库类型
            string ISIntegrated = ConfigurationManager.AppSettings["ISIntegrated"];
            string DataSource = ConfigurationManager.AppSettings["DataSource"];//数据库链接
            string Instance = ConfigurationManager.AppSettings["Instance"];
            string DBUserName = ConfigurationManager.AppSettings["UserName"];//用户
            string DBPassword = ConfigurationManager.AppSettings["Password"];//密码
            string ISAttach = ConfigurationManager.AppSettings["ISAttach"];
            string AppRoot = ConfigurationManager.AppSettings["AppRoot"];

            DataService ds = new DataService(DataAdapterType, DataBaseType, bool.Parse(ISIntegrated), DataSource, Instance, DBUserName, DBPassword,bool.Parse( ISAttach), AppRoot);
            tmpset = ds.GetDataSet(strTables, Fields, Operator, Param);
            // One or more matching rows count as success; several matches are treated the same as
            // one.
            if (tmpset.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// A per-session field, separate from ServerLoginInfos.ServerLoginInfo; nothing in this
        /// class writes login results into it.
        /// </summary>
        private AppContext _ServerLoginInfo = new AppContext();
        public AppContext SessionContext
        {
            get
            {
                return _ServerLoginInfo;
            }
            set { _ServerLoginInfo = value; }
        }
    }
}
