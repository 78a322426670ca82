/*
 * 档案管理 → 远程维护 (075) lists under its site the project categories 工程类别 (110) files, an administrator's
 * (public, SCDL 1) too, and under a category the sheets filed on the site; 清单管理's 依据标准 (120) opens the
 * document 依据标准库 (051's WorkFlowList) files, once 工作结构 names its code as the work item's STANDARD.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Client.BizUIS.Controls;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using WinWordBase;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class RemoteTreeTests
    {
        /// <summary>
        /// 用户站点 saved, a category filed as 110 files it (SiteType 1 for an administrator), 远程维护 opened and
        /// its local branch and site clicked; returns the site's node
        /// </summary>
        private static TreeNode Site(int SiteType)
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "RefreshUserSite", "S1", "试验站");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "AddRowPrjSort", "c1", "01", "路基", "S1", SiteType, 0);
            Form screen = CallBiz("7FF870F0-6C8B-4d72-99BB-6077170D65A9");
            screen.Show();
            Application.DoEvents();
            TreeView tree = (TreeView)Field(screen, "MainTree");
            TreeNode site = Click(Click(tree.Nodes[0].Nodes[0]).Nodes[0]);
            Assert.Equal("试验站", site.Text);
            return site;
        }

        private static TreeNode Click(TreeNode Node)
        {
            Call(Node.TreeView, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(Node, MouseButtons.Left, 1, 0, 0));
            return Node;
        }

        private static string Text(Control Parent)
        {
            return Parent is RichTextBox ? Parent.Text : string.Concat(Parent.Controls.OfType<Control>().Select(Text));
        }

        [Fact]
        public void AnAdministratorsCategoryShowsUnderTheSite()
        {
            TreeNode site = Site(1);
            Assert.Equal("路基", site.Nodes.Cast<TreeNode>().Single().Text);
            site.TreeView.FindForm().Close();
        }

        [Fact]
        public void ASheetFiledOnTheSiteShowsUnderItsCategory()
        {
            TreeNode site = Site(0);
            // as 079's 表单编辑 files a sheet: SCST the local site, SCSV 0, PRJSORT the category's code
            Sql("INSERT INTO BIZ_CDR_PRJSHEET (ID, CODE, MODE, PRJSORT, SCST, SCSV) VALUES ('h1', '0001', '压实度', '01', 'S1', 0)");
            Assert.Equal("压实度", Click(site.Nodes[0]).Nodes.Cast<TreeNode>().Single().Text);
            site.TreeView.FindForm().Close();
        }

        [Fact]
        public void StandardOpensTheDocumentTheLibraryFiled()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('d1', '01', '工程部')");
            Sql("INSERT INTO BIZ_PRJ_WORKMANAG (ID, MNGCODE, LISTCODE, LISTNAME, OFPROJECT) VALUES ('w1', '0101', '01', '监理规划', '01')");

            // 依据标准库: 添加 under the department, its file picked in the EXPRESSION column
            CallBiz("c2a20000-0000-4000-8000-00000000002d");
            Application.DoEvents();
            frmTreeGrid library = Application.OpenForms.OfType<CALVOZA.WorkFlowList>().Single();
            TreeView deps = (TreeView)Field(library, "treeView1");
            deps.SelectedNode = deps.Nodes[0].Nodes[0];
            Call(library, "add_Click", null, EventArgs.Empty);
            Assert.IsAssignableFrom<RepositoryItemButtonEdit>(((GridControl)Field(library, "gridControl")).GetColumn("EXPRESSION").ColumnEdit);
            Hashtable file = new Hashtable();
            file["FileName"] = "rule.rtf";
            file["Extension"] = ".rtf";
            file["FileData"] = System.Text.Encoding.ASCII.GetBytes(@"{\rtf1\ansi Rule Beta\par}");
            library.SaveCellUpdate("BIZ_DOC_CLGTDOC.EXPRESSION", Serialize.SerializeToBytes(file));
            Assert.Equal("0001 01", string.Join(" ", Rows("select CODE, OFDEP from BIZ_DOC_CLGTDOC").Rows[0].ItemArray));
            library.Close();

            // 工作结构: the item 监理规划 names the document as its standard
            frmTreeGrid structure = (frmTreeGrid)CallBiz("29e90000-0000-4000-8000-000000000020");
            Application.DoEvents();
            TreeView items = (TreeView)Field(structure, "treeView1");
            TreeNode plan = items.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "监理规划");
            structure.treeView1_NodeMouseDoubleClick(items, new TreeNodeMouseClickEventArgs(plan, MouseButtons.Left, 2, 0, 0));
            structure.SaveCellUpdate("BIZ_PRJ_WORKSTRUST.STANDARD", "0001");
            structure.Close();

            // 清单管理: 依据标准 on the project's row
            Form screen = CallBiz("9C3C607D-5764-4419-85F6-AC9B4D31B51B");
            try
            {
                screen.Show();
                Application.DoEvents();
                typeof(WorkListManage.WorkListManage).GetField("currentID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(screen, "w1");
                Assert.Empty(ReportTests.ClosingMessages(delegate { Call(screen, "standard_Click", null, EventArgs.Empty); }));
                WordBaseForm word = Application.OpenForms.OfType<WordBaseForm>().Single();
                Assert.Contains("Rule Beta", Text(word));
                word.Close();
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
