/*
 * The design screens of the start page: the table dictionary (105) fills SYS_TBLTYPE from the
 * tables registered in SYS_TABLES when its 刷新字典 button is clicked.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Checks that clicking the table dictionary's refresh button writes rows into SYS_TBLTYPE for
    /// tables registered in SYS_TABLES. The test loads the client cache and registers two BIZ_
    /// tables through the LoginBO service. It then invokes the button handler by reflection on a
    /// form created without its constructor, and counts the matching rows.
    /// </summary>
    [Collection("Server")]
    public class DesignScreensTests
    {
        /// <summary>
        /// 刷新字典：SYS_TABLES 中登记的表名进入 SYS_TBLTYPE
        /// </summary>
        [Fact]
        public void TableDictionaryRefreshAddsRegisteredTable()
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            // The table dictionary cache is filled from the service before the form's handler
            // runs.
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO SYS_TABLES (ID, TABLENAME, DESCRIPTION) VALUES ('T1', 'BIZ_TEST', '测试表'), ('T2', 'BIZ_TEST2', '测试表二')");
            // 窗体的图标资源在测试进程中读不出，这里只取窗体对象来点刷新字典按钮
            Type type = Assembly.LoadFrom(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cyroto.Client.TableDictionary.dll")).GetType("Cyroto.Client.TableDictionary.TableDictionaryForm");
            // GetUninitializedObject creates the instance without running any constructor, so the
            // handler runs on a form whose fields still hold their defaults.
            object form = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
            MethodInfo refresh = type.GetMethod("btn_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            ReportTests.ClosingMessages(delegate { refresh.Invoke(form, new object[] { null, EventArgs.Empty }); });
            DataTable types = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "SELECT TBLNAME FROM SYS_TBLTYPE WHERE TBLNAME LIKE 'BIZ_TEST%'");
            // Both BIZ_TEST and BIZ_TEST2 match LIKE 'BIZ_TEST%', so a count of two means each
            // registered table got its entry.
            Assert.Equal(2, types.Rows.Count);
        }
    }
}
