/*
 * Screens opened from the start page: a tree list screen (013, on 119's ListMainForm) builds its
 * panes and menus once when it loads; the contract-signing screen (037, a frmPersonParty) binds the
 * fields it names and locks its first column; the progress plan screen (051's JH) starts on its list
 * view, whose description becomes its caption.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class ScreenLoadTests
    {
        private static void UseLocalServer()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            File.Copy(Path.Combine(Path.Combine(dir, "Module"), "CyrotoModule.db"), file);
            AppContext ctx = ClientLoginInfos.ClientLoginInfo;
            ctx.ISSCLocal = true;
            ctx.ISLocalService = true;
            ctx.LocalStartPath = dir.TrimEnd('/', '\\');
            ctx.DataAdapterType = "SQLITE";
            ctx.DataBaseType = "SQLITE";
            ctx.DataSource = file;
            ctx.DataISIntegrated = "False";
            ctx.DataISAttach = "False";
            // 定义的树（SYS_TREES/SYS_TREEITEMS）读自客户端缓存：这里没有一棵
            DataSet cache = new DataSet();
            cache.Tables.Add("SYS_TREES").Columns.Add("TREENAME");
            cache.Tables["SYS_TREES"].Columns.Add("DESCRIPTION");
            cache.Tables.Add("SYS_TREEITEMS").Columns.Add("TREENAME");
            Cache.TableDictionary = cache;
        }

        [Fact]
        public void ListScreenBuildsItsPanesAndMenusOnce()
        {
            UseLocalServer();
            SafeManager.SafeMeeting.SafeMeeting screen = new SafeManager.SafeMeeting.SafeMeeting();
            try
            {
                screen.Show();
                Assert.Equal(2, screen.DockManager.Contents.Count);
                Assert.Equal(6, screen.MyMenuStrip.Items.Count);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// The contract-signing screen with its grid's columns in reach.
        /// </summary>
        public class ContsignScreen : Cyroto.Client.PersonContsign.PersonContsignForm
        {
            public GridColumnCollection Columns { get { return gridView1.Columns; } }
        }

        [Fact]
        public void ContractSigningScreenBindsItsFieldsAndLocksTheFirst()
        {
            UseLocalServer();
            ContsignScreen screen = new ContsignScreen();
            try
            {
                screen.Show();
                Assert.Equal(26, screen.Columns.Count);
                Assert.Equal("NAME", screen.Columns[0].FieldName);
                Assert.Equal(ColumnOptions.TextEditorDisabled | ColumnOptions.Disabled, screen.Columns[0].Options);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void ProgressPlanStartsOnItsListView()
        {
            UseLocalServer();
            CALVOZA.JH screen = new CALVOZA.JH();
            try
            {
                screen.Start(new object[0]);
                Assert.True(screen.Visible);
                Assert.Equal("进度计划", screen.Text);
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
