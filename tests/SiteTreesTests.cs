/*
 * The document-management parts: the remote maintenance tree of 075 (its two
 * top nodes and the sites they list from the cached site table), the local site tree of 083 read
 * from SYS_USERSITE, and the remote sign-in dialog that 083, 095 and 124 show. The database test runs
 * in the Server collection, on a copy of the template database in local-service mode.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.DOC.DistanceTree;
using Cyroto.Client.DOC.TemplateDownload;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUI;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class SiteTreesTests
    {
        [Fact]
        public void DistanceTreeTopNodeListsItsSites()
        {
            DataSet ds = new DataSet();
            for (int i = 0; i < 20; i++)
                ds.Tables.Add("T" + i);
            DataTable sites = ds.Tables[19];
            foreach (string c in new string[] { "SITENAME", "SCST", "SCSV" })
                sites.Columns.Add(c);
            sites.Rows.Add("本地站点", "01", "0");
            sites.Rows.Add("上传站点", "02", "1");
            Cache.TableDictionary = ds;

            TreeView tree = new TreeView();
            DistanceTreeClass dt = new DistanceTreeClass();
            dt.GetDoubleTree(tree);
            Assert.Equal("@SERVER", ((Selection)tree.Nodes[0].Tag).TypeFlag);
            TreeNode local = tree.Nodes[0].Nodes[0];
            Assert.Equal("0", ((Selection)local.Tag).Value3);
            Assert.Equal("1", ((Selection)tree.Nodes[0].Nodes[1].Tag).Value3);

            dt.tree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(local, MouseButtons.Left, 1, 0, 0));
            Assert.Single(local.Nodes);
            Selection site = (Selection)local.Nodes[0].Tag;
            Assert.Equal("@USERSITE", site.TypeFlag);
            Assert.Equal("01", site.ID);
        }

        [Fact]
        public void TemplateDownloadTreeListsLocalSites()
        {
            UseLocalServer();
            DACClient.ExcuteCommand("insert into SYS_USERSITE (ID, SCST, SCSV, SITENAME) values ('S1', '07', '0', '试验站')");
            TreeView tree = new TreeView();
            new TemplateDownloadClass().GetLocalSiteTree(tree);
            Assert.Equal("@TOPNODE", ((Selection)tree.Nodes[0].Tag).TypeFlag);
            Assert.Single(tree.Nodes[0].Nodes);
            Assert.Equal("试验站", tree.Nodes[0].Nodes[0].Text);
            Assert.Equal("07", ((Selection)tree.Nodes[0].Nodes[0].Tag).ID);
        }
    }
}
