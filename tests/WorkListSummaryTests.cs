/*
 * 工作清单汇总 (087) as the start page opens it: it lists the work items 清单管理 (120) filed for a project, each with
 * the document 工作管理 (104) filed under it; an item whose amount is no whole number leaves the summary as it
 * was.
 */
using System.Data;
using System.Windows.Forms;
using Cyroto.Client;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class WorkListSummaryTests
    {
        [Fact]
        public void GatherListsTheWorkItemsFiledForTheProjects()
        {
            UseLocalServer();
            // as 120's picker files a ticked item, and 104 a document under it
            Sql("insert into BIZ_PRJ_WORKMANAG (ID, MNGCODE, OFPROJECT, LISTCODE, LISTNAME) values ('W1', '0101', '01', '01', '监理规划')");
            // The file's WORKLIST 0101 matches the item's MNGCODE, which is how the document is
            // attached to the work item.
            Sql("insert into BIZ_PRJ_FILES (ID, WORKLIST, FILENUM, FILENAME) values ('F1', '0101', 'F-001', 'plan')");
            // The summary is read straight after the screen opens, so gathering is expected to
            // happen as the screen is created.
            Form form = CallBiz("eeb84828-ac28-4828-ab04-e4ba526d995a");
            DataTable t = Rows("select LISTCODE, LISTNAME, LISTAMOUNT, FILENAME from BIZ_PRJ_ALLWORKLIST");
            Assert.Equal(1, t.Rows.Count);
            // The summary's LISTCODE holds the item's MNGCODE 0101, not its LISTCODE 01, and
            // LISTAMOUNT comes out as 0 when the item has no amount.
            Assert.Equal("0101", t.Rows[0]["LISTCODE"].ToString());
            Assert.Equal("0", t.Rows[0]["LISTAMOUNT"].ToString());
            Assert.Equal("plan", t.Rows[0]["FILENAME"].ToString());
            form.Dispose();
        }

        [Fact]
        public void GatherWithAnAmountThatIsNoWholeNumberKeepsTheSummaryItHad()
        {
            UseLocalServer();
            // An existing summary row S1 is what has to survive the failed gather.
            Sql("insert into BIZ_PRJ_ALLWORKLIST (ID, LISTCODE, LISTNAME) values ('S1', '0101', '监理规划')");
            Sql("insert into BIZ_PRJ_WORKMANAG (ID, MNGCODE, OFPROJECT, LISTCODE, LISTNAME, LISTAMOUNT) values ('W1', '0101', '01', '01', '监理规划', '2.5')");
            Form form = null;
            // The form is assigned inside the delegate so it can be disposed afterwards, and
            // exactly one message is expected while it opens with the amount 2.5.
            Assert.Single(ReportTests.ClosingMessages(delegate { form = CallBiz("eeb84828-ac28-4828-ab04-e4ba526d995a"); }));
            DataTable t = Rows("select ID from BIZ_PRJ_ALLWORKLIST");
            Assert.Equal(1, t.Rows.Count);
            // Only S1 is left, so the summary is neither cleared nor extended when an amount is
            // not a whole number.
            Assert.Equal("S1", t.Rows[0]["ID"].ToString());
            form.Dispose();
        }

        [Fact]
        public void AddUnderANestedWorkListTakesTheDepartmentName()
        {
            UseLocalServer();
            Sql("insert into BIZ_PRJ_WORKMANAG (ID, MNGCODE, OFPROJECT, LISTCODE, LISTNAME) values ('W1', '0101', '01', '01', '监理规划')");
            Form form = CallBiz("eeb84828-ac28-4828-ab04-e4ba526d995a");
            // The department node is flagged @TREENODE, and the two levels below it are both
            // @LISTCODE, so the list is nested one level deeper than a flat one.
            TreeNode dep = new TreeNode("办公室") { Tag = new Selection { TypeFlag = "@TREENODE" } };
            TreeNode list = dep.Nodes.Add("监理规划");
            list.Tag = new Selection { TypeFlag = "@LISTCODE" };
            TreeNode item = list.Nodes.Add("监理细则");
            item.Tag = new Selection { TypeFlag = "@LISTCODE" };
            // GetDepName is called on the innermost item and has to go past its @LISTCODE parent
            // up to 办公室.
            Assert.Equal("办公室", Call(form, "GetDepName", item));
            form.Dispose();
        }
    }
}
