/*
 * The resource manager's parts and the tree designer: the template tree of 017 lists the public
 * templates (SCDF 1) under its public template folder, the unit lists of 036 (built into 017) offer
 * the construction units only, the project-item screen (018) leaves out the withdrawn rows (SCSV 1),
 * and the tree-item dialog of 108 keeps the node sign in capitals. The
 * database tests run in the Server collection, on a copy of the template database in local-service
 * mode.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// These tests share the login context with the report tests through the LocalServer setup, so
    /// they run in the same collection and never alongside each other.
    /// </summary>
    [Collection("Server")]
    public class ResourceManagerPartsTests
    {
        /// <summary>
        /// Only direct children are searched, and the first match is returned, or null if there is
        /// none. Every child must carry a Selection tag, because each tag is cast without a check.
        /// </summary>
        private static TreeNode Child(TreeNode parent, string typeFlag)
        {
            foreach (TreeNode node in parent.Nodes)
                if (((Selection)node.Tag).TypeFlag == typeFlag) return node;
            return null;
        }

        [Fact]
        public void TemplateTreeListsThePublicTemplates()
        {
            UseLocalServer();
            // SCDF '1' marks the public template. The second row, with SCDF '2', must not be
            // listed.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, SCDF, DISPORDER) VALUES ('M1', '0001', '检验批模板', '1', '1')");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, SCDF, DISPORDER) VALUES ('M2', '0002', '私有模板', '2', '2')");
            using (TreeView tree = new TreeView())
            {
                Cyroto.Client.Doc.DataManage.RightTreeClass right = new Cyroto.Client.Doc.DataManage.RightTreeClass();
                right.GetRightTree(tree);
                // The template folders are found by their type flags. The @PUBLICMODE folder is
                // looked up only after @PUBLIC has been clicked.
                TreeNode pub = Child(tree.Nodes[0], "@PUBLIC");
                // The click handler is called directly with a single left click on the node.
                right.RightTree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(pub, MouseButtons.Left, 1, 0, 0));
                TreeNode modes = Child(pub, "@PUBLICMODE");
                right.RightTree_NodeMouseClick(tree, new TreeNodeMouseClickEventArgs(modes, MouseButtons.Left, 1, 0, 0));
                Assert.Equal(1, modes.Nodes.Count);
                Assert.Equal("检验批模板", modes.Nodes[0].Text);
                Assert.Equal("M1", ((Selection)modes.Nodes[0].Tag).ID);
            }
        }

        [Theory]
        [InlineData("@PRIVATPCT", "C1")]
        [InlineData("@PUBLICMODE", "")]
        public void TemplateDroppedOnItsSiblingTakesItsPlaceAndKeepsItsSort(string folder, string code)
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, CTNUM, PRJSORT, DISPORDER) VALUES ('M1', '0001', '压实度模板', 'C1', '01', '0')");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, CTNUM, PRJSORT, DISPORDER) VALUES ('M2', '0002', '弯沉模板', 'C1', '02', '1')");
            using (TreeView tree = new TreeView())
            {
                TreeNode parent = tree.Nodes.Add("模板");
                parent.Tag = new Selection { TypeFlag = folder, Code = code };
                parent.Nodes.Add("压实度模板").Tag = new Selection { TypeFlag = "@TEMPLET", ID = "M1" };
                parent.Nodes.Add("弯沉模板").Tag = new Selection { TypeFlag = "@TEMPLET", ID = "M2" };
                Cyroto.Client.Doc.DataManage.RightTreeClass right = new Cyroto.Client.Doc.DataManage.RightTreeClass();
                // A drop of the second node onto itself runs first. Then the first node is dropped
                // on the second, and the checks are on the state after both calls.
                right.SetNewNodeIndexInModeNode(parent.Nodes[1], parent.Nodes[1]);
                right.SetNewNodeIndexInModeNode(parent.Nodes[0], parent.Nodes[1]);
                Assert.Equal("M2", ((Selection)parent.Nodes[0].Tag).ID);
            }
            System.Data.DataTable rows = (System.Data.DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "SELECT ID, DISPORDER, PRJSORT, CTNUM FROM BIZ_CDR_PRJMODE ORDER BY ID");
            // Rows are ordered by ID and joined with spaces. M1 and M2 have swapped DISPORDER,
            // while PRJSORT and CTNUM keep their values.
            Assert.Equal("M1 1 01 C1", string.Join(" ", rows.Rows[0].ItemArray));
            Assert.Equal("M2 0 02 C1", string.Join(" ", rows.Rows[1].ItemArray));
        }

        [Fact]
        public void ConstructionUnitListOffersContractorsOnly()
        {
            UseLocalServer();
            // Only the first unit is a construction unit. The supervision unit must be left out of
            // the list.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_ORGINFO (ID, CODE, DEPNAME, DEPTYPE) VALUES ('O1', '0001', '一公司', '施工单位')");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_ORGINFO (ID, CODE, DEPNAME, DEPTYPE) VALUES ('O2', '0002', '监理公司', '监理单位')");
            using (ComboBox units = new ComboBox())
            {
                Cyroto.Client.DOC.DanJaltaNiaHu.UnitBasic.BindcbShiGongUnit(units, "0001");
                System.Data.DataTable rows = (System.Data.DataTable)units.DataSource;
                // The list has two rows: a leading row with CODE "0" that is not among the
                // inserted units, and then 一公司.
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal("0", rows.Rows[0]["CODE"].ToString());
                Assert.Equal("一公司", rows.Rows[1]["DEPNAME"].ToString());
            }
        }

        [Fact]
        public void ProjectItemListLeavesOutWithdrawnRows()
        {
            UseLocalServer();
            // SCSV '1' marks the withdrawn project item P2, which the list must leave out.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME, SCSV) VALUES ('P1', '0001', '一标', '0')");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_CDR_PRJITEM (ID, CODE, PRJNAME, SCSV) VALUES ('P2', '0002', '二标', '1')");
            using (Cyroto.Client.DOC.ProjectItem.FormProjectItem form = new Cyroto.Client.DOC.ProjectItem.FormProjectItem())
            {
                System.Data.DataTable rows = form.GetListData();
                Assert.Equal(1, rows.Rows.Count);
                Assert.Equal("P1", rows.Rows[0]["ID"].ToString());
            }
        }

        /// <summary>
        /// 工程类别 (110)：with the system codes 01 to 20 all taken, no further one is given
        /// </summary>
        [Fact]
        public void ProjectTypeGivesNoSystemCodeOnceAllAreTaken()
        {
            UseLocalServer();
            // ToString("00") gives two-digit codes. For example, 1 becomes "01" and 20 becomes
            // "20", filling every system code from 01 to 20.
            for (int i = 1; i <= 20; i++)
                Sql("INSERT INTO BIZ_CDS_PRJSORT (ID, CODE) VALUES ('c" + i + "', '" + i.ToString("00") + "')");
            using (Cyroto.Client.DOC.ProjectType.FormProjectType form = new Cyroto.Client.DOC.ProjectType.FormProjectType())
            {
                object code = null;
                // Asking for a code once all are taken must show exactly one box, with the
                // full-list text, and return an empty code.
                Assert.Equal(new[] { "系统用户已经加满" }, ReportTests.ClosingMessages(delegate { code = Call(form, "GetCode"); }));
                Assert.Equal("", code);
            }
        }

        [Fact]
        public void TreeItemSignIsKeptInCapitals()
        {
            // This test builds the form directly and uses no database.
            using (Cyroto.Client.TreeDesigner.TreeItemsForm form = new Cyroto.Client.TreeDesigner.TreeItemsForm())
            {
                form.txtSign.Text = "@dep";
                // The sign entered in lower case reads back in capitals as soon as the text is
                // set.
                Assert.Equal("@DEP", form.txtSign.Text);
            }
        }
    }
}
