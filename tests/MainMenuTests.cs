/*
 * The client's main menu (042 AutoItems): the main window starts the IAutoRun plug-ins that
 * cfg\Autos\Auto.ini lists; AutoItems fills the menu strip with the solution folders and their
 * contents, and a content item opens its screen through Agent.OpenRuntime and docks it in the main
 * window; its 上传 item starts the upload. Runs in the Server collection, on a copy of the template
 * database in local-service mode.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Common.ContextCache;
using Cyroto.Common.Split;
using Cyroto.Interfaces;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class MainMenuTests
    {
        /// <summary>
        /// Stands in for the main window: records what AddControl is given.
        /// </summary>
        public class LayoutRecorder : WinUILayout
        {
            public List<object[]> Added = new List<object[]>();

            public void AddControl(string Key, string Description, Icon icon, ControlBase ToAddControl, LayoutDockType DockType, string ReferenceKey)
            {
                Added.Add(new object[] { Key, Description, ToAddControl, DockType });
            }

            public void Update()
            {
            }
        }

        private static ToolStripMenuItem Find(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu == null) continue;
                if (menu.Text == text) return menu;
                ToolStripMenuItem found = Find(menu.DropDownItems, text);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void TheAutoRunListStartsTheMainMenuAndAContentItemDocksItsScreen()
        {
            UseLocalServer();
            Agent.LoadCache();
            // Logged in as the seeded admin, whose role type 0 may open every screen.
            ClientLoginInfos.ClientLoginInfo.UserRoleType = 0;
            bool localDll = ClientLoginInfos.ClientLoginInfo.ISLocalDll;
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            MenuStrip strip = new MenuStrip();
            strip.Items.Add(new ToolStripMenuItem("文件(&F)"));
            strip.Items.Add(new ToolStripMenuItem("窗口(&W)"));
            LayoutRecorder layout = new LayoutRecorder();
            Cache.CustomCache["IDE主菜单"] = strip;
            Cache.CustomCache["文件菜单_00000001"] = strip.Items[0];
            Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"] = layout;
            try
            {
                // As the main window's LoadAutoRun does with each "dll;class" line.
                string[] line = Spliter.SplitString(Cyroto.ClientConfig.GetAutoRuns()[0], ";");
                IAutoRun autoRun = Agent.GetCellMthdInstance(line[0].Trim(), line[1].Trim()) as IAutoRun;
                Assert.Equal("Cyroto.Norm.UniversalNorm.AutoItems", autoRun.GetType().FullName);
                autoRun.Start();

                Assert.NotNull(Find(strip.Items, "系统(&S)"));
                Find(strip.Items, "树设计").PerformClick();

                object[] added = Assert.Single(layout.Added);
                Assert.Equal("树设计", added[1]);
                Assert.Equal("Cyroto.Client.TreeDesigner.MainForm", added[2].GetType().FullName);
                Assert.Equal(LayoutDockType.DockFill, added[3]);
            }
            finally
            {
                ClientLoginInfos.ClientLoginInfo.ISLocalDll = localDll;
                Cache.CustomCache.Remove("IDE主菜单");
                Cache.CustomCache.Remove("文件菜单_00000001");
                Cache.CustomCache.Remove("63B5B22C-2063-4079-A238-913B5AA35BF1");
            }
        }

        [Fact]
        public void UploadOfTheSystemMenuStartsTheUpload()
        {
            UseLocalServer();
            Agent.LoadCache();
            CyrotoMessage up = new CyrotoMessage();
            up.TypeFlag = "@UP";
            string shown = null;
            ReportTests.ClosingMessages(delegate { new Cyroto.Norm.UniversalNorm.AutoItems().InvokeMessage(up); }, delegate (Form f)
            {
                if (f is Cyroto.Projects.RailWay.Dialog.FunctionDialog.FormDown) f.DialogResult = DialogResult.OK;
                if (!(f is Cyroto.Service.UpDownLoaderUI)) return;
                shown = f.Text;
                f.Close();
            });
            Assert.Equal("上传", shown);
        }
    }
}
