/*
 * Acts as the client-side entry point that opens business views, routes service calls, logs users
 * in and fills the client cache. An open request looks up a business's designer or runtime
 * assembly and class with SQL over SYS_SOLFORDERTYPE and SYS_SOLCONTENT. It then creates or reuses
 * the control, sends it an @OPEN message carrying parameter XML, and registers it with a control
 * manager kept in Cache.CustomCache, which is reached only by reflection. Service queries go
 * through CallService, which picks the local or remote transfer from
 * ClientLoginInfo.ISLocalService. LoginProcess sets the start context, logs in and fills
 * ClientLoginInfo with user, role and configuration values, so it belongs before calls that read
 * them. Cache tables live in Cache.TableDictionary and are mirrored as XML files under the local
 * start path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Cyroto.Common.ContextCache;
using static Cyroto.Common.ContextCache.ClientLoginInfos;
using Cyroto.Auths.Runtime;
using Cyroto.Common.Encoder;
using Cyroto.Interfaces;
using Cyroto.Common.Split;

namespace Cyroto.Services
{
    /// <summary>
    /// Agent holds no state of its own, and every method besides the empty constructor is static.
    /// Everything the methods share lives in ClientLoginInfo and Cache.
    /// </summary>
    public class Agent
    {
        
        #region 构造函数
        public Agent()
        {
        }
        #endregion


        #region 控件基类，仅供服务器类库调用
        /// <summary>
        /// 检查DockControlBase控件是否存在控件管理类中
        /// </summary>
        /// <returns></returns>
        internal static bool ContainControlBase(string BizID)
        {
            try
            {
                // The control manager is an object stored in Cache.CustomCache under a fixed key
                // and is reached only through reflection. Any exception while reading it,
                // resolving Contains(string, LayoutDockType) or invoking it makes this method
                // report false instead of failing.
                object manager = Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"];
                Type managerType = manager.GetType();
                // The lookup always passes LayoutDockType.IDE, and AddControlToMainApplication
                // registers with the same type, so designer and runtime controls are tracked under
                // one set of IDs.
                MethodInfo method = managerType.GetMethod("Contains", new Type[] { typeof(string), typeof(LayoutDockType) });
                FastInvoke.FastInvokeHandler invoker = FastInvoke.GetMethodInvoker(method);
                // Convert.ToBoolean turns the boxed reply into a bool; a null reply converts to
                // false.
                return Convert.ToBoolean(invoker.Invoke(manager, new object[] { BizID, LayoutDockType.IDE }));
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 获取DockControlBase控件
        /// </summary>
        /// <returns></returns>
        internal static object GetControlBase(string BizID)
        {
            try
            {
                // Uses the same reflective lookup as ContainControlBase, but calls GetControl to
                // fetch the control registered for the ID under the IDE layout type. Any exception
                // is swallowed.
                object manager = Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"];
                Type managerType = manager.GetType();
                MethodInfo method = managerType.GetMethod("GetControl", new Type[] { typeof(string), typeof(LayoutDockType) });
                FastInvoke.FastInvokeHandler invoker = FastInvoke.GetMethodInvoker(method);
                return invoker.Invoke(manager, new object[] { BizID, LayoutDockType.IDE });
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 向子窗体集合里面添加一个子窗体
        /// </summary>
        /// <param name="bizID">子窗体唯一标识ID</param>
        /// <param name="Name">子窗体名称</param>
        /// <param name="uiType"></param>
        /// <param name="control">子窗体</param>
        /// <param name="layoutdockType">布局类型（IDE构造设计器窗体；DESIGNER设计器窗体；RUNTIME运行量窗体）</param>
        /// <param name="bizType">业务类型</param>
        internal static void AddControlBase(params object[] objects)
        {
            // Unlike the two lookups above, nothing is caught here, so a missing manager or a
            // failing AddControl call reaches the caller. The method is resolved by name alone, so
            // if AddControl were overloaded, GetMethod would throw an ambiguous-match exception.
            object manager = Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"];
            Type managerType = manager.GetType();
            MethodInfo method = managerType.GetMethod("AddControl");
            FastInvoke.FastInvokeHandler invoker = FastInvoke.GetMethodInvoker(method);
            // The array is passed positionally, so its order must match AddControl's parameters.
            // AddControlToMainApplication builds it in the order documented on this method.
            invoker.Invoke(manager, objects);
        }
        #endregion


        #region IDE入口
        /// <summary>
        /// IDE入口
        /// </summary>
        /// <param name="BizID">IDE业务的ID</param>
        public static void AddControlToIDE(string BizID,string ParameterXml)
        {
            object ctlBase = null;
            // Checking first lets an already registered control for the ID be reused instead of
            // creating a second one.
            bool isOpen = ContainControlBase(BizID);
            if (!isOpen)
            {
                // For a new control, OpenDesigner both creates it and sends the @OPEN message with
                // the parameter XML, so no message is sent on this branch. OpenDesigner returns
                // null when the user lacks authority or no type row matches.
                ctlBase = OpenDesigner(BizID, ParameterXml);
            }
            else
            {
                ctlBase = GetControlBase(BizID);
                // An existing control gets a fresh @OPEN message so it can take the new parameter
                // XML, stored under the key PXML. The control must implement IMessage for the call
                // below.
                IMessage msgHandler = ctlBase as IMessage;
                CyrotoMessage message = new CyrotoMessage();
                message.ID = BizID;
                message.Parameters = new Dictionary<string, object>();
                ((Dictionary<string, object>)message.Parameters).Add("PXML", ParameterXml);
                message.TypeFlag = "@OPEN";
                msgHandler.InvokeMessage(message);
            }
            // Registration runs on both branches; AddControlToMainApplication returns early when
            // the host keeps no control manager.
            AddControlToMainApplication(BizID, ctlBase);
        }
        /// <summary>
        /// 运行业务
        /// </summary>
        /// <param name="BizID"></param>
        /// <param name="ParameterXml"></param>
        public static void AddControlToRunTime(string BizID, string ParameterXml)
        {
            object ctlBase = null;
            bool isOpen = ContainControlBase(BizID);
            if (!isOpen)
            {
                // OpenRuntime with parameter XML already sends @OPEN to a newly created non-Form
                // control, which is why the message below goes only to a control that was already
                // open.
                ctlBase = OpenRuntime(BizID, ParameterXml);
            }
            else
            {
                ctlBase = GetControlBase(BizID);
            }
            // Here registration comes before the message is delivered, the reverse of
            // AddControlToIDE.
            AddControlToMainApplication(BizID, ctlBase);
            IMessage msgHandler = ctlBase as IMessage;
            CyrotoMessage message = new CyrotoMessage();
            message.ID = BizID;
            message.Parameters = new Dictionary<string, object>();
            ((Dictionary<string, object>)message.Parameters).Add("PXML", ParameterXml);
            message.TypeFlag = "@OPEN";
            // The message is built on both paths but delivered only to a reused control that
            // implements IMessage. A newly opened control or one without IMessage gets nothing
            // here.
            if (isOpen && msgHandler != null)
            {
                msgHandler.InvokeMessage(message);
            }
        }
        /// <summary>
        /// 将指定的IDE类型的业务添加到主程序中来
        /// </summary>
        /// <param name="BizID">业务ID</param>
        public static void AddControlToMainApplication(string BizID, object ctlBase)
        {
            //添加到主程序
            if (!Cache.CustomCache.Contains("63B5B22C-2063-4079-A238-913B5AA35BF1"))
            {
                // A host that never stored a control manager in the cache does not support
                // docking, so the control is left unregistered.
                return; //主程序是否支持
            }
            // The display name comes from SYS_SOLCONTENT.DESCRIPTION. BizID is escaped by doubling
            // single quotes, so a'b is sent as 'a''b'.
            string BizSql = "select DESCRIPTION from SYS_SOLCONTENT where id = '" + EscapeSql(BizID) + "'";
            // Goes through CallService, so the query runs locally or remotely according to
            // ClientLoginInfo.ISLocalService.
            DataSet dataSet = CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { BizSql }) as DataSet;
            // An ID with no content row is silently not registered.
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return;
            }
            string BizName = dataSet.Tables[0].Rows[0]["DESCRIPTION"].ToString();
            // Six values in the order documented on AddControlBase: the ID, the description as
            // name, null for uiType, the control, the IDE layout type, and an empty business type.
            object[] paras = new object[]
                {
                    BizID, //业务唯一标记ID
                    BizName, //业务描述
                    null,
                    ctlBase, //控件
                    LayoutDockType.IDE, //LayoutDockType类型控件
                    ""
                };
            AddControlBase(paras);
        }
        public static object OpenDesigner(string BizID)
        {
            // Defaults to showing a Form result.
            return OpenDesigner(BizID, true);
        }
        public static object OpenDesigner(string BizID,bool IsShow)
        {
            // Authority is checked before anything else. A denied business yields null without
            // touching the database or the control manager.
            if (!AuthCommonRuntime.GetBizAuth(BizID))
            {
                return null;
            }
            // Read before the query so that one decision picks between creating a new instance and
            // reusing the registered one.
            bool isOpen = ContainControlBase(BizID);
            // The content row is matched on either SYS_SOLCONTENT.ID or NAME, so BizID may carry
            // either value. Only the first returned row's IDEDLL and IDECLASS are used.
            string BizSql = "select  SYS_SOLFORDERTYPE.IDEDLL,SYS_SOLFORDERTYPE.IDECLASS  from SYS_SOLFORDERTYPE left join SYS_SOLCONTENT  on SYS_SOLFORDERTYPE.TYPEFALG=SYS_SOLCONTENT.TYPEFALG where SYS_SOLCONTENT.ID='" + EscapeSql(BizID) + "' OR SYS_SOLCONTENT.NAME='" + EscapeSql(BizID) + "'";
            string FileName = "";
            string TypeName = "";

            try
            {
                // An empty result falls through to the null return below.
                DataTable ds = (DataTable)CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { BizSql });
                if (ds.Rows.Count > 0)
                {
                    FileName = ds.Rows[0]["IDEDLL"].ToString();
                    TypeName = ds.Rows[0]["IDECLASS"].ToString();
                    object o = null;
                    if (!isOpen)
                    {
                        // A fresh instance is loaded from IDEDLL, with the path resolved against
                        // the network or local start path by GetCellMthdInstance. It is null when
                        // that file does not exist.
                        o = GetCellMthdInstance(FileName, TypeName);
                    }
                    else
                    {
                        o = GetControlBase(BizID);
                    }
                    // A Form is returned as it is, without BizID or IDE being set, and is shown
                    // only when IsShow is true.
                    if (o is System.Windows.Forms.Form)
                    {
                        if (IsShow)
                        {
                            (o as System.Windows.Forms.Form).Show();
                        }
                        return o;
                    }
                    // A non-Form object must expose writable BizID and IDE properties. IDE is set
                    // to true here and to false by OpenRuntime.
                    PropertyInfo propertyTol = o.GetType().GetProperty("BizID");
                    propertyTol.SetValue(o, BizID, null);
                    propertyTol = o.GetType().GetProperty("IDE");
                    propertyTol.SetValue(o, true, null);
                    return o;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Source is replaced with the configured class name so the caller can tell which
                // type failed; it stays empty when the failure happens before the row is read. The
                // exception is then rethrown.
                ex.Source = TypeName;
                throw ex;
            }
        }
        #endregion
        #region IDE入口重载1
        public static object OpenDesigner(string BizID, string ParameterXml)
        {
            if (!AuthCommonRuntime.GetBizAuth(BizID))
            {
                return null;
            }
            bool isOpen = ContainControlBase(BizID);
            string BizSql = "select  SYS_SOLFORDERTYPE.IDEDLL,SYS_SOLFORDERTYPE.IDECLASS  from SYS_SOLFORDERTYPE left join SYS_SOLCONTENT  on SYS_SOLFORDERTYPE.TYPEFALG=SYS_SOLCONTENT.TYPEFALG where SYS_SOLCONTENT.ID='" + EscapeSql(BizID) + "' OR SYS_SOLCONTENT.NAME='" + EscapeSql(BizID) + "'";
            string FileName = "";
            string TypeName = "";

            try
            {
                DataTable ds = (DataTable)CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { BizSql });
                if (ds.Rows.Count > 0)
                {
                    FileName = ds.Rows[0]["IDEDLL"].ToString();
                    TypeName = ds.Rows[0]["IDECLASS"].ToString();
                    object o = null;
                    if (!isOpen)
                    {
                        o = GetCellMthdInstance(FileName, TypeName);
                    }
                    else
                    {
                        o = GetControlBase(BizID);
                    }
                    // A Form returns here and never receives the parameter XML.
                    if (o is System.Windows.Forms.Form)
                    {
                        (o as System.Windows.Forms.Form).Show();
                        return o;
                    }
                    //给窗体设置BizID
                    PropertyInfo propertyTol = o.GetType().GetProperty("BizID");
                    propertyTol.SetValue(o, BizID, null);
                    //设置为IDE模式
                    propertyTol = o.GetType().GetProperty("IDE");
                    propertyTol.SetValue(o, true, null);

                    //向子窗体传递参数
                    IMessage msgHandler = o as IMessage;
                    CyrotoMessage message = new CyrotoMessage();
                    message.ID = BizID;
                    message.Parameters = new Dictionary<string, object>();
                    ((Dictionary<string, object>)message.Parameters).Add("PXML", ParameterXml);
                    message.TypeFlag = "@OPEN";
                    msgHandler.InvokeMessage(message);

                    return o;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ex.Source = TypeName;
                throw ex;
            }
        }
        #endregion
        #region Runtime入口
        /// <summary>
        /// Runtime入口
        /// </summary>
        /// <param name="BizID">IDE业务的ID</param>
        public static object OpenRuntime(string BizID)
        {
            // Defaults to showing a Form result.
            return OpenRuntime(BizID,true);
        }
        public static object OpenRuntime(string BizID,bool IsShow)
        {
            // The same authority gate as the designer path: a denied business returns null before
            // any query.
            if (!AuthCommonRuntime.GetBizAuth(BizID))
            {
                return null;
            }
            //执行进入方法

            bool isOpen = ContainControlBase(BizID);
            // Matches rows the same way as the designer query, but reads the RUNDLL and RUNCLASS
            // columns of the type row.
            string BizSql = "select SYS_SOLFORDERTYPE.RUNDLL,SYS_SOLFORDERTYPE.RUNCLASS  from SYS_SOLFORDERTYPE left join SYS_SOLCONTENT  on SYS_SOLFORDERTYPE.TYPEFALG=SYS_SOLCONTENT.TYPEFALG where SYS_SOLCONTENT.ID='" + EscapeSql(BizID) + "' OR SYS_SOLCONTENT.NAME='" + EscapeSql(BizID) + "'";
            string FileName = "";
            string TypeName = "";

            try
            {
                DataTable ds = (DataTable)CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { BizSql });
                if (ds.Rows.Count > 0)
                {
                    FileName = ds.Rows[0]["RUNDLL"].ToString();
                    TypeName = ds.Rows[0]["RUNCLASS"].ToString();
                    object o = null;
                    if (!isOpen)
                    {
                        o = GetCellMthdInstance(FileName, TypeName);
                    }
                    else
                    {
                        o = GetControlBase(BizID);
                    }
                    if (o is System.Windows.Forms.Form)
                    {
                        if (IsShow)
                        {
                            (o as System.Windows.Forms.Form).Show();
                        }
                        return o;
                    }
                    PropertyInfo propertyTol = o.GetType().GetProperty("BizID");
                    propertyTol.SetValue(o, BizID, null);
                    propertyTol = o.GetType().GetProperty("IDE");
                    // IDE false separates a runtime instance from a designer one created by
                    // OpenDesigner.
                    propertyTol.SetValue(o, false, null);
                    return o;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ex.Source = TypeName;
                throw ex;
            }
        }
        #endregion
        #region Runtime入口重载1
        public static object OpenRuntime(string BizID, string ParameterXml)
        {
            if (!AuthCommonRuntime.GetBizAuth(BizID))
            {
                return null;
            }
            //执行进入方法

            bool isOpen = ContainControlBase(BizID);
            string BizSql = "select SYS_SOLFORDERTYPE.RUNDLL,SYS_SOLFORDERTYPE.RUNCLASS  from SYS_SOLFORDERTYPE left join SYS_SOLCONTENT  on SYS_SOLFORDERTYPE.TYPEFALG=SYS_SOLCONTENT.TYPEFALG where SYS_SOLCONTENT.ID='" + EscapeSql(BizID) + "' OR SYS_SOLCONTENT.NAME='" + EscapeSql(BizID) + "'";
            string FileName = "";
            string TypeName = "";

            try
            {
                DataTable ds = (DataTable)CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { BizSql });
                if (ds.Rows.Count > 0)
                {
                    FileName = ds.Rows[0]["RUNDLL"].ToString();
                    TypeName = ds.Rows[0]["RUNCLASS"].ToString();
                    object o = null;
                    if (!isOpen)
                    {
                        o = GetCellMthdInstance(FileName, TypeName);
                    }
                    else
                    {
                        o = GetControlBase(BizID);
                    }
                    // A Form returns here without the parameter message.
                    if (o is System.Windows.Forms.Form)
                    {
                        (o as System.Windows.Forms.Form).Show();
                        return o;
                    }
                    PropertyInfo propertyTol = o.GetType().GetProperty("BizID");
                    propertyTol.SetValue(o, BizID, null);
                    propertyTol = o.GetType().GetProperty("IDE");
                    propertyTol.SetValue(o, false, null);

                    // AddControlToRunTime relies on this message being sent for new controls, so
                    // it sends its own only to controls that were already open.
                    IMessage msgHandler = o as IMessage;
                    CyrotoMessage message = new CyrotoMessage();
                    message.ID = BizID;
                    message.Parameters = new Dictionary<string, object>();
                    ((Dictionary<string, object>)message.Parameters).Add("PXML", ParameterXml);
                    message.TypeFlag = "@OPEN";
                    msgHandler.InvokeMessage(message);

                    return o;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ex.Source = TypeName;
                throw ex;
            }
        }
        #endregion
        
        
        #region 调用相关方法

        /// <summary>
        /// 远程调用程序服务方法
        /// </summary>
        /// <param name="AssemblyName">要被调程序集</param>
        /// <param name="MethodName">要被调方法名称</param>
        /// <param name="Parameters">参数</param>
        public static object CallRemoteService(string AssemblyName, string MethodName, params object[] Parameters)
        {
            // Delegates to Transfer; CallService chooses between this and CallLocalService.
            return Transfer.CallRemoteService(AssemblyName, MethodName, Parameters);
        }
        /// <summary>
        /// 本地调用程序服务方法
        /// </summary>
        /// <param name="AssemblyName">要被调程序集</param>
        /// <param name="MethodName">要被调方法名称</param>
        /// <param name="Parameters">参数</param>
        public static object CallLocalService(string AssemblyName, string MethodName, object[] Parameters)
        {
            return Transfer.CallLocalService(AssemblyName, MethodName, Parameters);
        }
        /// <summary>
        /// 调用程序服务方法
        /// </summary>
        /// <param name="AssemblyName">要被调程序集</param>
        /// <param name="MethodName">要被调方法名称</param>
        /// <param name="Parameters">参数</param>
        public static object CallService(string AssemblyName, string MethodName, params object[] Parameters)
        {
            // ClientLoginInfo.ISLocalService decides the route for every call made through
            // CallService, and Login branches on the same flag.
            if (ClientLoginInfo.ISLocalService)
            {
                return CallLocalService(AssemblyName, MethodName, Parameters);
            }
            else
            {
                return CallRemoteService(AssemblyName, MethodName, Parameters);
            }
        }

        /// <summary>
        /// 读取Web里面的数据，链接一个Web服务
        /// <para>数据读取范围，fieldName(SN_USERAPP)+EQUALOPER+MENU_SEQ</para>
        /// <para></para>
        /// </summary>
        /// <param name="httpUrl">Web服务的Url</param>
        /// <param name="Data">要读取的数据，包括多个条件</param>
        public static string ReadWebData(string httpUrl, string Data)
        {
            // Passes the URL and query text straight to Transfer and returns its text reply.
            return Transfer.ClientReadData(httpUrl, Data);
        }


        public static object CallBiz(string BizID)
        {
            try
            {
                string UserSql = "Cyroto.BO.LoginBO.dll";
                string UserMethod = "GetBizInfo";
                // GetBizInfo is expected to return a DataSet in which table 0 holds the assembly
                // row, table 1 the parameter row and table 2 the business row, as read below.
                object o = CallService(UserSql, UserMethod, new object[] { BizID });
                // Failures come back as returned strings rather than exceptions, so callers must
                // check whether the result is a string.
                if (o == null)
                {
                    return "获取业务信息错误。";
                }
                if (o.GetType() != typeof(DataSet))
                {
                    return "获取业务信息错误。";
                }
                DataSet ds = (DataSet)o;
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "业务不存在";
                }
                string ASSNAME = ds.Tables[0].Rows[0]["ASSNAME"].ToString();
                // The assembly path follows the same rule as GetCellMthdInstance: the network
                // start path plus /Assembly/, or the local start path when ISLocalDll is set.
                string DllName = ClientLoginInfo.NetworkStartPath + "/Assembly/" + ASSNAME;
                if (ClientLoginInfo.ISLocalDll)
                {
                    DllName = ClientLoginInfo.LocalStartPath + "\\" + ASSNAME;
                }
                object[] pr = new object[] { };
                //为了制作的构造时参数，要结合运行时参数类型结合
                if (ds.Tables[1].Rows.Count > 0)
                {
                    // Trailing commas are trimmed before splitting, so x,y,, becomes x,y. Each
                    // piece is stored as a string, so Start receives strings whatever it does with
                    // them.
                    string p = ds.Tables[1].Rows[0]["PARAMETER"].ToString();
                    p = p.TrimEnd(",".ToCharArray());
                    string[] p1 = Spliter.SplitString(p, ",");
                    pr = new object[p1.Length];
                    for (int i = 0; i < p1.Length; i++)
                    {
                        pr[i] = p1[i];
                    }
                }
                // Role type -1 opens a topmost, maximized snapshot window listing the assembly,
                // business and parameter values before the business starts. This branch reads row
                // 0 of table 2 as well.
                if (ClientLoginInfo.UserRoleType == -1)
                {
                    Form win = new Form();
                    TextBox tex = new TextBox();
                    tex.Multiline = true;
                    tex.Dock = DockStyle.Fill;
                    win.Controls.Add(tex);
                    tex.Text += "--------------------程序集 REGION--------------------" + "\r\n";
                    tex.Text += "程序集ID：" + ds.Tables[0].Rows[0]["ID"].ToString() + "\r\n";
                    tex.Text += "程序集名称：" + ASSNAME + "\r\n";
                    tex.Text += "程序集描述：" + ds.Tables[0].Rows[0]["DESCRIPTION"].ToString() + "\r\n";
                    tex.Text += "程序集类型：" + ds.Tables[0].Rows[0]["PROCESSTYPE"].ToString() + "\r\n";
                    tex.Text += "程序集类GUID：" + ds.Tables[0].Rows[0]["PROCESSGUID"].ToString() + "\r\n";
                    tex.Text += "--------------------程序集 END-----------------------" + "\r\n\r\n";

                    tex.Text += "----------------------业务 REGION--------------------" + "\r\n";
                    tex.Text += "业务ID：" + BizID + "\r\n";
                    tex.Text += "业务描述：" + ds.Tables[2].Rows[0]["DESCRIPTION"].ToString() + "\r\n";
                    tex.Text += "业务类型：" + ds.Tables[2].Rows[0]["BIZTYPECODE"].ToString() + "\r\n";
                    tex.Text += "----------------------业务 END-----------------------" + "\r\n\r\n";

                    tex.Text += "----------------------参数 REGION--------------------" + "\r\n";
                    for (int i = 0; i < pr.Length; i++)
                    {
                        tex.Text += "PARAMETERS[" + i + "]:" + pr[i].ToString() + "\r\n";
                    }
                    tex.Text += "----------------------参数 END-----------------------" + "\r\n\r\n";

                    win.Show();
                    win.WindowState = FormWindowState.Maximized;
                    win.Text = "业务快照--" + ds.Tables[2].Rows[0]["DESCRIPTION"].ToString();
                    win.TopMost = true;

                }
                // pr is wrapped in a one-element array, so only a Start method with exactly one
                // parameter matches. A parameter declared as object or object[] passes InvokeBiz's
                // type check; any other declared type must equal object[] exactly.
                o = InvokeBiz(DllName, "Start", new object[] { pr });
                return o;
            }
            catch (Exception ex)
            {
                // Any exception is turned into a message string. One thrown inside Start arrives
                // wrapped by reflection, so its message is the wrapper's.
                return "调用错误，错误原因：" + ex.Message;
            }
        }
        /// <summary>
        /// 获得程序中所有的CellMethod组件，包括CellMethod实现类和其他自定义控件
        /// </summary>
        /// <returns>程序中所有的CellMethod组件的集合</returns>
        public static object[] GetCellMthds()
        {
            // Only system rows (ISSYS = 1) with both the assembly and the class filled in are
            // loaded.
            string sql = "SELECT ASSEMBLYDLL, CLASSNAME FROM SYS_CELLMETHOD WHERE "
                                                + "    (ISSYS = 1) AND (ASSEMBLYDLL IS NOT NULL) AND (ASSEMBLYDLL <> '') "
                                                + "AND (CLASSNAME IS NOT NULL) AND (CLASSNAME <> '')";

            DataSet ds = (DataSet)CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sql });

            // The array length equals the row count. A slot stays null when its file is missing,
            // its class is not found or creation throws, so callers must skip nulls.
            object[] mthds = new object[ds.Tables[0].Rows.Count];

            for (int i = 0; i < mthds.Length; i++)
            {
                string DLLName = ds.Tables[0].Rows[i]["ASSEMBLYDLL"].ToString();
                string ClassName = ds.Tables[0].Rows[i]["CLASSNAME"].ToString();

                try
                {
                    mthds[i] = GetCellMthdInstance(DLLName, ClassName);
                }
                catch { }
            }

            return mthds;
        }

        /// <summary>
        /// 获得程序中的所有启动器方法
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCellMthdNames()
        {
            // Uses the same filter as GetCellMthds, but reads only the NAME column.
            string sql = "SELECT NAME FROM SYS_CELLMETHOD WHERE "
                                                + "    (ISSYS = 1) AND (ASSEMBLYDLL IS NOT NULL) AND (ASSEMBLYDLL <> '') "
                                                + "AND (CLASSNAME IS NOT NULL) AND (CLASSNAME <> '')";

            DataSet ds = (DataSet)CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sql });

            List<string> mthds = new List<string>();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string mthd = ds.Tables[0].Rows[i]["NAME"].ToString();
                // Only the text before the first parenthesis is kept, so SUM(a,b) gives SUM. Names
                // without a parenthesis are skipped.
                int index = mthd.IndexOf("(");
                if (index == -1)
                {
                    continue;
                }
                mthd = mthd.Substring(0, index);
                mthds.Add(mthd);
            }
            return mthds;
        }

        public static object GetCellMthdInstance(string DllName, string ClassName)
        {
            // Start path S and DLL name D give S/Assembly/D. When ISLocalDll is set, the file is
            // L\D under the local start path L.
            string FileName = ClientLoginInfo.NetworkStartPath + "/Assembly/" + DllName;
            if (ClientLoginInfo.ISLocalDll)
            {
                FileName = ClientLoginInfo.LocalStartPath + "\\" + DllName;
            }
            return GetInstance(FileName, ClassName);
        }

        public static Type GetType(string DllName, string ClassName)
        {
            // Uses the same path rule, but GetDllType loads without checking that the file exists,
            // so a missing file throws instead of yielding null.
            string FileName = ClientLoginInfo.NetworkStartPath + "/Assembly/" + DllName;
            if (ClientLoginInfo.ISLocalDll)
            {
                FileName = ClientLoginInfo.LocalStartPath + "\\" + DllName;
            }
            return GetDllType(FileName, ClassName);
        }
        public static object GetInstanceObject(string DllName, string ClassName)
        {
            // Resolves the path and creates the instance exactly as GetCellMthdInstance does.
            string FileName = ClientLoginInfo.NetworkStartPath + "/Assembly/" + DllName;
            if (ClientLoginInfo.ISLocalDll)
            {
                FileName = ClientLoginInfo.LocalStartPath + "\\" + DllName;
            }
            return GetInstance(FileName, ClassName);
        }
        #endregion
        #region 系统事件
        /// <summary>
        /// 登录远程服务器
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        /// <returns></returns>
        public static bool LoginRemoteServer(string UserName, string Password)
        {
            object o = Transfer.LoginRemoteServer( UserName,  Password);
            if (o == null)
            {
                return false;
            }
            bool ret;
            // The reply is compared through its text, so a boxed true and the string True both
            // count. Null or any other text means failure.
            if (bool.TryParse(o.ToString(), out ret))
            {
                if (ret)
                {
                    // Credentials are kept in ClientLoginInfo only after a successful remote
                    // login.
                    ClientLoginInfo.RemoteUser = UserName;
                    ClientLoginInfo.RemotePassword = Password;
                }
                return ret;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 登录本地服务器
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        /// <returns></returns>
        public static bool LoginLocal(string UserName, string Password)
        {
            // A local login is refused outright unless ISSCLocal is set.
            if (!ClientLoginInfo.ISSCLocal)
            {
                return false;
            }
            object o = CallService("Cyroto.BO.LoginBO.dll", "Login", new object[] { UserName, Password });
            // The reply is unboxed directly, so the service must return a bool.
            bool ret = (bool)o;
            return ret;
        }
        /// <summary>
        /// 进入系统
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        /// <returns></returns>
        public static bool Login(string UserName, string Password)
        {
            // Uses the same flag as CallService, so the login goes to the same side as later
            // service calls.
            if (ClientLoginInfo.ISLocalService)
            {
                return LoginLocal(UserName, Password);
            }
            else
            {
                return LoginRemoteServer(UserName, Password);
            }
        }
        #endregion

        #region 反射调用
        /// <summary>
        /// 获得Agent的实例 
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <param name="TypeName">类名</param>
        /// <returns>实例对象</returns>
        private static object GetInstance(string FileName, string TypeName)
        {
            try
            {
                object obj = null;

                // A missing file yields null instead of an exception, and so does a class name
                // that CreateInstance cannot find.
                if (File.Exists(FileName))
                {
                    Assembly ab = Assembly.LoadFrom(FileName);
                    obj = ab.CreateInstance(TypeName);
                }
                return obj;
            }
            catch (Exception ex)
            {
                // Reflection wraps constructor exceptions. Rethrowing the inner one lets callers
                // see the original error type and message.
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 获得Agent的类型
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <param name="TypeName">类名</param>
        /// <returns>类型对象</returns>
        private static Type GetDllType(string FileName, string TypeName)
        {
            Assembly ab = Assembly.LoadFrom(FileName);

            return ab.GetType(TypeName);
        }

        /// <summary>
        /// 通过反射机制调用类方法
        /// </summary>
        /// <param name="FileName">类所在的文件</param>
        /// <param name="MethodName">方法名称</param>
        /// <param name="Args">参数</param>
        /// <returns>返回值</returns>
        private static object InvokeMehod(string FileName, string MethodName, object[] Args)
        {
            object instance = null;
            Assembly ab = Assembly.LoadFrom(FileName);
            MethodInfo mi = null;
            Type ItemType = null;
            foreach (Module mo in ab.GetModules())
            {
                foreach (Type t in mo.GetTypes())
                {
                    foreach (MethodInfo m in t.GetMethods())
                    {
                        if (m.Name == MethodName)
                        {
                            ParameterInfo[] Params = m.GetParameters();
                            if (Params.Length == Args.Length)//个数相等
                            {
                                bool same = true;//相等
                                for (int i = 0; i < Params.Length; i++)//类型相等
                                {
                                    if (Args[i] != null
                                        && Params[i].ParameterType != typeof(object)
                                        && Params[i].ParameterType != typeof(object[]))
                                    {
                                        if (Params[i].ParameterType != Args[i].GetType())
                                        {
                                            same = false;
                                        }
                                    }
                                }
                                if (same)
                                {
                                    try
                                    {
                                        object ins = ab.CreateInstance(t.FullName);
                                        // 如果在设计器模式下特别处理
                                        PropertyInfo dropPropertyInfo = t.GetProperty("DesignerMode");
                                        if (dropPropertyInfo != null)
                                        {
                                            // 取得GUID属性
                                            PropertyInfo guidPropertyInfo = t.GetProperty("GUID");
                                            if (guidPropertyInfo != null)
                                            {
                                                object guidobj = guidPropertyInfo.GetValue(ins, null);
                                                if (guidobj != null)
                                                {
                                                    string curguid = guidobj.ToString();
                                                    if (curguid != "")
                                                    {
                                                        ItemType = t;
                                                        mi = m;
                                                        instance = ins;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                        }
                        if (mi != null)//已经找到，就不需要再查
                        {
                            break;
                        }
                    }
                    if (mi != null)//已经找到，就不需要再查
                    {
                        break;
                    }
                }
                if (mi != null)//已经找到，就不需要再查
                {
                    break;
                }
            }
            if (mi == null)
            {
                return "无法打开该业务模型，该业务模型的入口点方法不存在";
            }

            if (!mi.IsStatic)
            {
                if (instance == null)
                {
                    instance = ab.CreateInstance(ItemType.FullName);
                }
            }

            object ret = mi.Invoke(instance, Args);
            return ret;
        }

        /// <summary>
        /// 通过反射机制调用类方法
        /// </summary>
        /// <param name="FileName">类所在的文件</param>
        /// <param name="MethodName">方法名称</param>
        /// <param name="Args">参数</param>
        /// <returns>返回值</returns>
        private static object InvokeBiz(string FileName, string MethodName, object[] Args)
        {
            object instance = null;
            // Loads the assembly and searches all of its types for an entry point named MethodName
            // whose parameter count equals Args.Length, then invokes the first accepted match.
            Assembly ab = Assembly.LoadFrom(FileName);
            MethodInfo mi = null;
            Type ItemType = null;
            foreach (Module mo in ab.GetModules())
            {
                foreach (Type t in mo.GetTypes())
                {
                    // GetMethods lists public instance and static methods, inherited ones
                    // included.
                    foreach (MethodInfo m in t.GetMethods())
                    {
                        if (m.Name == MethodName)
                        {
                            ParameterInfo[] Params = m.GetParameters();
                            if (Params.Length == Args.Length)//个数相等
                            {
                                bool same = true;//相等
                                for (int i = 0; i < Params.Length; i++)//类型相等
                                {
                                    // Null arguments, and parameters typed object or object[],
                                    // match anything. Every other parameter needs the argument's
                                    // exact runtime type, so a subclass, or a boxed int for a long
                                    // parameter, does not match.
                                    if (Args[i] != null
                                        && Params[i].ParameterType != typeof(object)
                                        && Params[i].ParameterType != typeof(object[]))
                                    {
                                        if (Params[i].ParameterType != Args[i].GetType())
                                        {
                                            same = false;
                                        }
                                    }
                                }
                                if (same)
                                {
                                    try
                                    {
                                        // A candidate is accepted only when its type, created
                                        // through the parameterless constructor, has a
                                        // DesignerMode property and a GUID property whose value is
                                        // neither null nor empty text. Types that fail this, or
                                        // that throw during creation, are skipped and the search
                                        // goes on.
                                        object ins = ab.CreateInstance(t.FullName);
                                        // 如果在设计器模式下特别处理
                                        PropertyInfo dropPropertyInfo = t.GetProperty("DesignerMode");
                                        if (dropPropertyInfo != null)
                                        {
                                            // 取得GUID属性
                                            PropertyInfo guidPropertyInfo = t.GetProperty("GUID");
                                            if (guidPropertyInfo != null)
                                            {
                                                object guidobj = guidPropertyInfo.GetValue(ins, null);
                                                if (guidobj != null)
                                                {
                                                    string curguid = guidobj.ToString();
                                                    if (curguid != "")
                                                    {
                                                        ItemType = t;
                                                        mi = m;
                                                        instance = ins;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                            }
                        }
                        // The three breaks leave the nested loops at the first accepted method, so
                        // among several matches the one met first in module, type and method order
                        // wins.
                        if (mi != null)//已经找到，就不需要再查
                        {
                            break;
                        }
                    }
                    if (mi != null)//已经找到，就不需要再查
                    {
                        break;
                    }
                }
                if (mi != null)//已经找到，就不需要再查
                {
                    break;
                }
            }
            if (mi == null)
            {
                // When no entry point is accepted, this message string is returned instead of an
                // exception.
                return "无法打开该业务模型，该业务模型的入口点方法不存在";
            }

            // The instance created for the GUID check is reused for an instance method. A static
            // method is invoked with it too, and reflection ignores the target in that case.
            if (!mi.IsStatic)
            {
                if (instance == null)
                {
                    instance = ab.CreateInstance(ItemType.FullName);
                }
            }

            object ret = mi.Invoke(instance, Args);
            return instance;
        }

        #endregion


        #region 检查用户是否合法
        public static bool CheckUser(string AppKey,string UserName, string Password, bool FromBrowser, string Url)
        {
            // Sets the default context itself, so this overload works without any earlier setup.
            SetDefaultContext(AppKey, FromBrowser, Url);
            if (!Login(UserName, Password))
            {
                return false;
            }
            return true;
        }
        public static bool LoginProcess(string AppKey, string UserName, string Password, bool FromBrowser, string Url)
        {
            // The context is set before CheckUser sets it again, because the login route and the
            // service paths are read from ClientLoginInfo.
            SetDefaultContext(AppKey, FromBrowser, Url);

            if (!CheckUser(AppKey, UserName, Password,FromBrowser,Url))
            {
                return false;
            }

            // User and role data load only after a successful login. The UserRoleType set here
            // drives the Refresh decision below and the snapshot window in CallBiz.
            SetUserContext(UserName,Password);
            SetSysConfigs(AppKey);
            try
            {
                // Role types 0 and -1 skip Refresh. For any other type, a failure to start it is
                // ignored so the login still succeeds.
                if (ClientLoginInfo.UserRoleType != 0 && ClientLoginInfo.UserRoleType != -1)
                {
                    Refresh refresh = new Refresh();
                    refresh.Start();
                }
            }
            catch { }
            return true;
        }
        /// <summary>
        /// 获得系统信息值
        /// </summary>
        /// <param name="SysDic">信息字典</param>
        /// <param name="Key">键</param>
        /// <returns>键对应的值</returns>
        private static string GetValue(Dictionary<string, string> SysDic, string Key)
        {
            // A missing key gives an empty string, so an absent setting never leaves a field null.
            string str = "";
            if (SysDic.ContainsKey(Key))
            {
                str = SysDic[Key];
            }
            return str;
        }
        /// <summary>
        /// 设置系统参数
        /// </summary>
        /// <param name="AppKey">系统名称</param>
        private static void SetSysConfigs(string AppKey)
        {
            // Each setting is copied from the application's configuration into the same-named
            // ClientLoginInfo field. Keys absent from the dictionary reset the field to an empty
            // string.
            Dictionary<string, string> SysDic = ClientConfig.GetSysConfigValue(AppKey);

            ClientLoginInfo.APPFLAG = GetValue(SysDic, "APPFLAG");
            ClientLoginInfo.AUTODOWN = GetValue(SysDic, "AUTODOWN");
            ClientLoginInfo.BUYADD = GetValue(SysDic, "BUYADD");
            ClientLoginInfo.FIRSTDAY = GetValue(SysDic, "FIRSTDAY");
            ClientLoginInfo.HAVEAD = GetValue(SysDic, "HAVEAD");
            ClientLoginInfo.HAVEFLOW = GetValue(SysDic, "HAVEFLOW");
            ClientLoginInfo.HAVEMSG = GetValue(SysDic, "HAVEMSG");
            ClientLoginInfo.HAVEREG = GetValue(SysDic, "HAVEREG");
            ClientLoginInfo.MASHINECODE = GetValue(SysDic, "MASHINECODE");
            ClientLoginInfo.MONEYCOUNT = GetValue(SysDic, "MONEYCOUNT");
            ClientLoginInfo.MONEYUSER = GetValue(SysDic, "MONEYUSER");
            ClientLoginInfo.NEEDREG = GetValue(SysDic, "NEEDREG");
            ClientLoginInfo.OURACTIVEADD = GetValue(SysDic, "OURACTIVEADD");
            ClientLoginInfo.OURAD = GetValue(SysDic, "OURAD");
            ClientLoginInfo.OURFM = GetValue(SysDic, "OURFM");
            ClientLoginInfo.OURMAIL = GetValue(SysDic, "OURMAIL");
            ClientLoginInfo.OURMOBILE = GetValue(SysDic, "OURMOBILE");
            ClientLoginInfo.OURMSN = GetValue(SysDic, "OURMSN");
            ClientLoginInfo.OURPHONE = GetValue(SysDic, "OURPHONE");
            ClientLoginInfo.OURQQ = GetValue(SysDic, "OURQQ");
            ClientLoginInfo.OURREGADD = GetValue(SysDic, "OURREGADD");
            ClientLoginInfo.OURUPDATEADD = GetValue(SysDic, "OURUPDATEADD");
            ClientLoginInfo.RADOMNUM = GetValue(SysDic, "RADOMNUM");
            ClientLoginInfo.REGADD = GetValue(SysDic, "REGADD");
            ClientLoginInfo.REGCODE = GetValue(SysDic, "REGCODE");
            ClientLoginInfo.REGDADD = GetValue(SysDic, "REGDADD");
            ClientLoginInfo.REGDATE = GetValue(SysDic, "REGDATE");
            ClientLoginInfo.REGDAYS = GetValue(SysDic, "REGDAYS");
            ClientLoginInfo.REGDEMAIL = GetValue(SysDic, "REGDEMAIL");
            ClientLoginInfo.REGDEP = GetValue(SysDic, "REGDEP");
            ClientLoginInfo.REGMAN = GetValue(SysDic, "REGMAN");
            ClientLoginInfo.REGMPAGE = GetValue(SysDic, "REGMPAGE");
            ClientLoginInfo.REGMPHONE = GetValue(SysDic, "REGMPHONE");
            ClientLoginInfo.REGMSN = GetValue(SysDic, "REGMSN");
            ClientLoginInfo.REGPHONE = GetValue(SysDic, "REGPHONE");
            ClientLoginInfo.REGPOST = GetValue(SysDic, "REGPOST");
            ClientLoginInfo.REGQQ = GetValue(SysDic, "REGQQ");
            ClientLoginInfo.RESERNUM = GetValue(SysDic, "RESERNUM");
            ClientLoginInfo.SECUTYTYPE = GetValue(SysDic, "SECUTYTYPE");
            ClientLoginInfo.TRYDAYS = GetValue(SysDic, "TRYDAYS");
            ClientLoginInfo.VERSION = GetValue(SysDic, "VERSION");
            ClientLoginInfo.VERTYPE = GetValue(SysDic, "VERTYPE");

            ClientLoginInfo.OURNAME = GetValue(SysDic, "OURNAME");
            ClientLoginInfo.PRODUCT = GetValue(SysDic, "PRODUCT");
            ClientLoginInfo.OURMAINPAGE = GetValue(SysDic, "OURMAINPAGE");
            ClientLoginInfo.OURHELPPAGE = GetValue(SysDic, "OURHELPPAGE");
            ClientLoginInfo.PRICE = GetValue(SysDic, "PRICE");
            ClientLoginInfo.VERSIONUPDATE = GetValue(SysDic, "VERSIONUPDATE");
            ClientLoginInfo.BANKINFO = GetValue(SysDic, "BANKINFO");
            ClientLoginInfo.FREEINFO = GetValue(SysDic, "FREEINFO");
        }

        #endregion

        #region 加载客户端缓存
        public static void LoadCache()
        {
            string AppKey = ClientLoginInfo.AppKey;
            // With a local cache, the tables come from ClientConfig and nothing is written.
            // Otherwise the server copy is fetched and every table is saved to disk.
            if (ClientLoginInfo.ISLocalCache)
            {
                DataSet ds = ClientConfig.GetCacheData(AppKey);
                Cache.TableDictionary = ds;
            }
            else
            {
                //为全新系统，从服务端获取数据
                object o = CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData", new object[] { });
                DataSet ds = (DataSet)o;
                Cache.TableDictionary = ds;

                // Files go to cfg\Cache\<AppKey> under the local start path, so each application
                // key keeps its own copy.
                string dir = ClientLoginInfo.LocalStartPath + "\\cfg\\Cache\\" + AppKey;

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                for (int i = 0; i < ds.Tables.Count; i++)
                {
                    try
                    {
                        // The table index is left-padded with zeros to four digits, so index 7
                        // with table sys_cellmethod gives T_0007_SYS_CELLMETHOD.XML. Indexes of
                        // 10000 or more keep all their digits.
                        string s = i.ToString();
                        while (s.Length < 4)
                        {
                            s = "0" + s;
                        }
                        string path = dir + "\\T_" + s + "_" + ds.Tables[i].TableName.ToUpper() + ".XML";
                        // An older file is deleted first. A failure for one table is ignored and
                        // the loop moves on to the next.
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                        // WriteSchema stores the column definitions along with the rows, so the
                        // file can be read back as a typed table.
                        ds.Tables[i].WriteXml(path, XmlWriteMode.WriteSchema);
                    }
                    catch { }
                }
            }
        }
        #endregion

        #region 辅助设置FromBrowser
        private static void SetDefaultContext(string AppKey, bool FromBrowser, string Url)
        {
            ClientLoginInfo.AppKey = AppKey;
            if (FromBrowser)
            {
                // A browser start always uses the local cache and local DLLs, with the given Url
                // as the network start path and CommonDllPath as the local start path.
                SetRemoteDefaultContecxt(AppKey, Url);
            }
            else
            {
                SetLocalDefaultContext(AppKey);
            }
        }
        public static void SetLocalDefaultContext(string AppKey)
        {
            // Which defaults apply is left to ClientConfig.
            ClientConfig.SetLocalDefaultContext(AppKey);
        }
        public static void SetRemoteDefaultContecxt(string AppKey, string Url)
        {
            ClientLoginInfo.AppKey = AppKey;
            ClientLoginInfo.NetworkStartPath = Url;
            ClientLoginInfo.LocalStartPath = ClientLoginInfo.CommonDllPath;
            ClientLoginInfo.ISLocalCache = true; //本地缓存
            ClientLoginInfo.ISLocalDll = true; //本地Dll
        }
        #endregion

        #region 设置用户上下文信息
        private static void SetUserContext(string UserName, string Password)
        {
            // The DataSet from GetUserInfo must name its tables SYS_USERS, SYS_ROLES and
            // SYS_ROLETYPE and give each at least one row, or the lookups below throw.
            DataSet ds = GetUserInfo(UserName);
            ClientLoginInfo.UserName = UserName;
            ClientLoginInfo.Password = Password;
            ClientLoginInfo.HaveLogin = true;
            bool userCanDelete = false;
            // CANDELETE 1 gives true and 0 gives false. Any other number leaves false, and
            // non-numeric text throws FormatException. The same rule applies to CANMODIFY and to
            // both role flags.
            if (int.Parse(ds.Tables["SYS_USERS"].Rows[0]["CANDELETE"].ToString()) == 1)
            {
                userCanDelete = true;
            }
            if (int.Parse(ds.Tables["SYS_USERS"].Rows[0]["CANDELETE"].ToString()) == 0)
            {
                userCanDelete = false;
            }
            ClientLoginInfo.UserCanDelete = userCanDelete;
            bool userCanModify = false;
            if (int.Parse(ds.Tables["SYS_USERS"].Rows[0]["CANMODIFY"].ToString()) == 1)
            {
                userCanModify = true;
            }
            if (int.Parse(ds.Tables["SYS_USERS"].Rows[0]["CANMODIFY"].ToString()) == 0)
            {
                userCanModify = false;
            }
            ClientLoginInfo.UserCanModify = userCanModify;
            // DateTime.Parse follows the current culture, so the stored text must be in a format
            // that culture accepts.
            ClientLoginInfo.UserInvalidDate = DateTime.Parse(ds.Tables["SYS_USERS"].Rows[0]["INVALIDDATE"].ToString());
            ClientLoginInfo.UserTrueName = ds.Tables["SYS_USERS"].Rows[0]["TRUENAME"].ToString();

            bool roleCanDelete = false;
            // Roles are returned ordered by ROLECODE, so a user with several roles takes these
            // values from the one with the lowest code.
            if (int.Parse(ds.Tables["SYS_ROLES"].Rows[0]["CANDELETE"].ToString()) == 1)
            {
                roleCanDelete = true;
            }
            if (int.Parse(ds.Tables["SYS_ROLES"].Rows[0]["CANDELETE"].ToString()) == 0)
            {
                roleCanDelete = false;
            }
            ClientLoginInfo.RoleCanDelete = roleCanDelete;
            bool roleCanModify = false;
            if (int.Parse(ds.Tables["SYS_ROLES"].Rows[0]["CANMODIFY"].ToString()) == 1)
            {
                roleCanModify = true;
            }
            if (int.Parse(ds.Tables["SYS_ROLES"].Rows[0]["CANMODIFY"].ToString()) == 0)
            {
                roleCanModify = false;
            }
            ClientLoginInfo.RoleCanModify = roleCanModify;
            ClientLoginInfo.UserRoleCode = ds.Tables["SYS_ROLES"].Rows[0]["ROLECODE"].ToString();
            ClientLoginInfo.UserRoleName = ds.Tables["SYS_ROLES"].Rows[0]["ROLENAME"].ToString();
            ClientLoginInfo.DepartmentCode = ds.Tables["SYS_ROLES"].Rows[0]["DRTCODE"].ToString();
            // Read last; CallBiz and LoginProcess branch on this role type.
            ClientLoginInfo.UserRoleType = int.Parse(ds.Tables["SYS_ROLETYPE"].Rows[0]["ROLETYPE"].ToString());
        }
        private static DataSet GetUserInfo(string UserName)
        {
            // Three queries travel in one call and return as one DataSet. Roles are found through
            // SYS_USERS.USERROLE, and role types through those roles.
            string UserSql = "select * from SYS_USERS where USERNAME = '" + EscapeSql(UserName) + "'";
            string UserRoleSql = "select * from SYS_ROLES where ROLECODE IN (select USERROLE from SYS_USERS where USERNAME = '" + EscapeSql(UserName) + "') ORDER BY ROLECODE";
            string RoleTypeSql = "select * from SYS_ROLETYPE where ROLETYPE IN (select ROLETYPE from SYS_ROLES where ROLECODE IN (select USERROLE from SYS_USERS where USERNAME = '" + EscapeSql(UserName) + "')) ORDER BY ROLETYPE";
            string[] sqls = new string[] { UserSql, UserRoleSql, RoleTypeSql };
            // sqls is wrapped in an object array so the whole string array travels as one
            // argument. Passed bare, the params parameter would take it as three separate
            // arguments, because string[] converts to object[].
            return (DataSet)CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { sqls });
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so a'b becomes a''b; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region 下载客户端缓存
        public static void LoadCacheFromServer()
        {
            // Uses the same download and file layout as the server branch of LoadCache, but runs
            // whatever ISLocalCache is set to.
            string AppKey = ClientLoginInfo.AppKey;
            //为全新系统，从服务端获取数据
            object o = CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData", new object[] { });
            DataSet ds = (DataSet)o;
            Cache.TableDictionary = ds;

            string dir = ClientLoginInfo.LocalStartPath + "\\cfg\\Cache\\" + AppKey;

            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                try
                {
                    string s = i.ToString();
                    while (s.Length < 4)
                    {
                        s = "0" + s;
                    }
                    string path = dir + "\\T_" + s + "_" + ds.Tables[i].TableName.ToUpper() + ".XML";
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    ds.Tables[i].WriteXml(path, XmlWriteMode.WriteSchema);
                }
                catch { }
            }
        }
        public static void LoadCacheFromServer(string TableName)
        {
            // Trimming and upper-casing make the name match the dictionary keys, so " sys_users "
            // becomes SYS_USERS.
            TableName = TableName.Trim().ToUpper();
            Dictionary<string, string> Dic = new Dictionary<string, string>();
            // The file names follow the T_index_NAME pattern of the full download, so a refreshed
            // file replaces the one written there only when the server returned the tables in this
            // order.
            Dic.Add("SYS_TABLES", "T_0000_SYS_TABLES.XML");
            Dic.Add("SYS_COLUMNS", "T_0001_SYS_COLUMNS.XML");
            Dic.Add("SYS_COLTYPES", "T_0002_SYS_COLTYPES.XML");
            Dic.Add("SYS_COLREFS", "T_0003_SYS_COLREFS.XML");
            Dic.Add("SYS_COLEDITORS", "T_0004_SYS_COLEDITORS.XML");
            Dic.Add("SYS_COLDFT", "T_0005_SYS_COLDFT.XML");
            Dic.Add("SYS_CODECOL", "T_0006_SYS_CODECOL.XML");
            Dic.Add("SYS_CELLMETHOD", "T_0007_SYS_CELLMETHOD.XML");
            Dic.Add("SYS_CELLSYSMTHD", "T_0008_SYS_CELLSYSMTHD.XML");
            Dic.Add("SYS_SQLMETHOD", "T_0009_SYS_SQLMETHOD.XML");
            Dic.Add("SYS_DICTIONARY", "T_0010_SYS_DICTIONARY.XML");
            Dic.Add("SYS_TBLRELAION", "T_0011_SYS_TBLRELAION.XML");
            Dic.Add("SYS_COLAUTH", "T_0012_SYS_COLAUTH.XML");
            Dic.Add("SYS_TBLVIEW", "T_0013_SYS_TBLVIEW.XML");
            Dic.Add("SYS_TBLFML", "T_0014_SYS_TBLFML.XML");
            Dic.Add("SYS_VERIFY", "T_0015_SYS_VERIFY.XML");
            Dic.Add("SYS_TREETYPE", "T_0016_SYS_TREETYPE.XML");
            Dic.Add("SYS_TREES", "T_0017_SYS_TREES.XML");
            Dic.Add("SYS_TREEITEMS", "T_0018_SYS_TREEITEMS.XML");
            Dic.Add("SYS_USERSITE", "T_0019_SYS_USERSITE.XML");
            Dic.Add("SYS_ROWAUTH", "T_0020_SYS_ROWAUTH.XML");
            Dic.Add("SYS_TABLELEAN", "T_0021_SYS_TABLELEAN.XML");
            Dic.Add("SYS_FORMULARS", "T_0022_SYS_FORMULARS.XML");
            Dic.Add("SYS_PUBLICBIZ", "T_0023_SYS_PUBLICBIZ.XML");
            Dic.Add("SYS_MTHDPARATYPE", "T_0024_SYS_MTHDPARATYPE.XML");
            Dic.Add("SYS_RESOURCES", "T_0025_SYS_RESOURCES.XML");
            Dic.Add("SYS_EXCEPTION", "T_0026_SYS_EXCEPTION.XML");
            Dic.Add("SYS_ASSEMBLYAUTH", "T_0027_SYS_ASSEMBLYAUTH.XML");
            Dic.Add("SYS_TREEAUTH", "T_0028_SYS_TREEAUTH.XML");
            Dic.Add("SYS_ACTIONAUTH", "T_0029_SYS_ACTIONAUTH.XML");
            Dic.Add("SYS_BIZCONFLICT", "T_0030_SYS_BIZCONFLICT.XML");
            Dic.Add("SYS_SOLTYPECLASS", "T_0031_SYS_SOLTYPECLASS.XML");
            Dic.Add("BIZ_DEP_BASEINFO", "T_0032_BIZ_DEP_BASEINFO.XML");
            Dic.Add("BIZ_DEP_POSITION", "T_0033_BIZ_DEP_POSITION.XML");
            Dic.Add("SYS_ROLES", "T_0034_SYS_ROLES.XML");
            Dic.Add("SYS_USERS", "T_0035_SYS_USERS.XML");
            Dic.Add("SYS_ROLETYPE", "T_0036_SYS_ROLETYPE.XML");
            Dic.Add("BIZ_PSN_BASEINFO", "T_0037_BIZ_PSN_BASEINFO.XML");

            // Names outside this list return before any query, so only these table names reach the
            // SQL text below.
            if (!Dic.ContainsKey(TableName))
            {
                return;
            }

            string AppKey = ClientLoginInfo.AppKey;
            object o = CallService("Cyroto.BO.LoginBO.dll", "GetDataSet", new object[] { " select * from " + TableName });
            DataSet ds = (DataSet)o;
            DataTable dt = ds.Tables[0].Copy();
            // The rows are imported into the cached table with the same name, compared after
            // trimming and upper-casing. If no cached table matches, the memory cache stays
            // unchanged but the file is still written.
            for (int i = 0; i < Cache.TableDictionary.Tables.Count; i++)
            {
                if (Cache.TableDictionary.Tables[i].TableName.Trim().ToUpper() == TableName)
                {
                    Cache.TableDictionary.Tables[i].Clear();
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        Cache.TableDictionary.Tables[i].ImportRow(dt.Rows[j]);
                    }
                    break;
                }
            }
            // AcceptChanges marks the imported rows as unchanged, so they do not appear as pending
            // edits in the cache.
            Cache.TableDictionary.AcceptChanges();


            string dir = ClientLoginInfo.LocalStartPath +"\\cfg\\Cache\\" + AppKey;
            bool exits = Directory.Exists(dir);
            if (!exits)
            {
                Directory.CreateDirectory(dir);
            }
            try
            {
                // Failures while replacing the file are ignored; the memory cache has already been
                // updated at this point.
                string path = dir + "\\" + Dic[TableName];
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                dt.WriteXml(path, XmlWriteMode.WriteSchema);
            }
            catch { }
        }
        #endregion

        #region 方法CALL

        public static object Call(string Code, object[] args)
        {
            // Resolves Code to a business ID through GetBizIDFromCharger and runs it with args
            // through the two-argument CallBiz.
            return CallBiz(GetBizIDFromCharger(Code), args);
        }
        public static string GetBizIDFromCharger(string ChargerCode)
        {
            return "";
        }
        /// <summary>
        /// Follows the same steps and error strings as CallBiz(string), except that Start receives
        /// two arguments: the configured parameter strings and the caller's BizArgs.
        /// </summary>
        public static object CallBiz(string BizID,object[] BizArgs)
        {
            try
            {
                string UserSql = "Cyroto.BO.LoginBO.dll";
                string UserMethod = "GetBizInfo";
                object o = CallService(UserSql, UserMethod, new object[] { BizID });
                if (o == null)
                {
                    return "获取业务信息错误。";
                }
                if (o.GetType() != typeof(DataSet))
                {
                    return "获取业务信息错误。";
                }
                DataSet ds = (DataSet)o;
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "业务不存在";
                }
                string ASSNAME = ds.Tables[0].Rows[0]["ASSNAME"].ToString();
                string DllName = ClientLoginInfo.NetworkStartPath + "/Assembly/" + ASSNAME;
                if (ClientLoginInfo.ISLocalDll)
                {
                    DllName = ClientLoginInfo.LocalStartPath + "\\" + ASSNAME;
                }
                object[] pr = new object[] { };
                //为了制作的构造时参数，要结合运行时参数类型结合
                if (ds.Tables[1].Rows.Count > 0)
                {
                    string p = ds.Tables[1].Rows[0]["PARAMETER"].ToString();
                    p = p.TrimEnd(",".ToCharArray());
                    string[] p1 = Spliter.SplitString(p, ",");
                    pr = new object[p1.Length];
                    for (int i = 0; i < p1.Length; i++)
                    {
                        pr[i] = p1[i];
                    }
                }
                if (ClientLoginInfo.UserRoleType == -1)
                {
                    Form win = new Form();
                    TextBox tex = new TextBox();
                    tex.Multiline = true;
                    tex.Dock = DockStyle.Fill;
                    win.Controls.Add(tex);
                    tex.Text += "--------------------程序集 REGION--------------------" + "\r\n";
                    tex.Text += "程序集ID：" + ds.Tables[0].Rows[0]["ID"].ToString() + "\r\n";
                    tex.Text += "程序集名称：" + ASSNAME + "\r\n";
                    tex.Text += "程序集描述：" + ds.Tables[0].Rows[0]["DESCRIPTION"].ToString() + "\r\n";
                    tex.Text += "程序集类型：" + ds.Tables[0].Rows[0]["PROCESSTYPE"].ToString() + "\r\n";
                    tex.Text += "程序集类GUID：" + ds.Tables[0].Rows[0]["PROCESSGUID"].ToString() + "\r\n";
                    tex.Text += "--------------------程序集 END-----------------------" + "\r\n\r\n";

                    tex.Text += "----------------------业务 REGION--------------------" + "\r\n";
                    tex.Text += "业务ID：" + BizID + "\r\n";
                    tex.Text += "业务描述：" + ds.Tables[2].Rows[0]["DESCRIPTION"].ToString() + "\r\n";
                    tex.Text += "业务类型：" + ds.Tables[2].Rows[0]["BIZTYPECODE"].ToString() + "\r\n";
                    tex.Text += "----------------------业务 END-----------------------" + "\r\n\r\n";

                    tex.Text += "----------------------参数 REGION--------------------" + "\r\n";
                    for (int i = 0; i < pr.Length; i++)
                    {
                        tex.Text += "PARAMETERS[" + i + "]:" + pr[i].ToString() + "\r\n";
                    }
                    tex.Text += "----------------------参数 END-----------------------" + "\r\n\r\n";

                    win.Show();
                    win.WindowState = FormWindowState.Maximized;
                    win.Text = "业务快照--" + ds.Tables[2].Rows[0]["DESCRIPTION"].ToString();
                    win.TopMost = true;

                }
                // Start must take exactly two parameters. A null BizArgs passes the type check for
                // the second parameter whatever its declared type.
                o = InvokeBiz(DllName, "Start", new object[] { pr, BizArgs});
                return o;
            }
            catch (Exception ex)
            {
                return "调用错误，错误原因：" + ex.Message;
            }
        }
        #endregion

        #region CheckUser
        public static bool CheckUser(string UserName, string Password)
        {
            // The reply is unboxed directly, so the service must return a bool.
            object o = CallService("Cyroto.BO.LoginBO.dll", "CheckUser", new object[] { UserName, Password });
            bool ret = (bool)o;
            return ret;
        }

        #endregion

        #region 外部可使用的方法
        public static bool LogMessage(string Message)
        {
            try
            {
                // Returns true only when the service replies with a boxed int equal to 1. Any
                // other type or value, or any exception, gives false.
                object o = CallService("Cyroto.Client.NewPlatFormBO.dll", "LogMessage", new object[] { Message });
                if (o is int)
                {
                    int ret = int.Parse(o.ToString());
                    if (ret == 1)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        public static int SetUserPassword(string UserName, string Password)
        {
            try
            {
                // Return codes: -1 when the lookup or the update returns null or anything throws,
                // 0 when no user has this name, and otherwise the number the update returns.
                DataSet ds = CallService("Cyroto.BO.BOBase.dll", "GetDataSet", new object[] { "select ID,USERNAME,PASSWORD from SYS_USERS where UserName = '" + EscapeSql(UserName) + "'" }) as DataSet;
                if (ds == null)
                {
                    return -1;
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                // Only the first matching row gets the password computed by
                // Encrypt.ComputePassword; the changed DataSet is then sent back through Update.
                ds.Tables[0].Rows[0]["PASSWORD"] =Cyroto.Common.Encoder.Encrypt.ComputePassword(Password);
                object o = CallService("Cyroto.BO.BOBase.dll", "Update", new object[] { ds });
                if (o == null)
                {
                    return -1;
                }
                return int.Parse(o.ToString());
            }
            catch
            {
                return -1;
            }
        }

        #endregion
    }
}
