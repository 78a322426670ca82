/*
 * 工程计量 (051 CALVOZA) from the start page, its list dictionaries and progress screens: 清单设置 switches to the
 * change-list dictionary, where items are added and edited under its tree; 计划设计 adds a plan to the workload row
 * focused above and files it with that row's section and 分部分项; 依据标准库 lists the one document whose node is
 * double-clicked; 页面明细's CONTENT button opens the HTML editor and files the page it gives back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class MeasureProgressTests
    {
        /// <summary>
        /// Walks the control tree depth-first: each child is yielded before its own descendants,
        /// and the parent itself is never yielded. This lets the CONTENT test find a button inside
        /// a grid's editing control and the text box and OK button nested anywhere in the HTML
        /// editor form.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        /// <summary>
        /// The switched dictionary is a second frmListDic, told apart from the first by its ViewID.
        /// Single fails the test if no such form is open, or more than one.
        /// </summary>
        [Fact]
        public void ListSettingsSwitchToTheChangeListDictionaryWhereItemsAreAddedAndEdited()
        {
            UseLocalServer();
            CALVOZA.frmListDic settings = Screen<CALVOZA.frmListDic>("c2a20000-0000-4000-8000-000000000010");
            // Setting the combo's index to 5 is what opens the change-list dictionary. The
            // original settings form is not used again after this line.
            settings.cbbox.SelectedIndex = 5;
            CALVOZA.frmListDic changes = Application.OpenForms.OfType<CALVOZA.frmListDic>().Single(f => f.ViewID == "3ca746f6-9033-43a9-9aaf-cf42cc5fbda8");
            Assert.Equal("变更清单设置", changes.Text);
            TreeView tree = (TreeView)Field(changes, "treeView1");
            Cyroto.Client.BizUIS.Controls.GridControl grid = (Cyroto.Client.BizUIS.Controls.GridControl)Field(changes, "gridControl");

            // The returned list is compared against the exact message texts. Any extra prompt
            // raised by the later clicks or cell edits makes the assertion on messages fail.
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                // This click comes before any tree node is selected. It must produce the only
                // expected message, 请选中左边树的相应节点！.
                Click(changes, "添加");
                tree.SelectedNode = tree.Nodes[0];
                Click(changes, "添加");
                // Row 0 is added and filled first, then row 1.
                grid.Grid_View.SetRowCellValue(0, "CODE", "301");
                grid.Grid_View.SetRowCellValue(0, "LISTNUM", "301 变更");
                Click(changes, "添加");
                grid.Grid_View.SetRowCellValue(1, "CODE", "301-1");
                grid.Grid_View.SetRowCellValue(1, "LISTNUM", "301-1 变更");
                // Row 0 is edited again after row 1 exists, so the test checks that edits to an
                // earlier row reach the table too. The database must end with "301 工程变更", not "301
                // 变更".
                grid.Grid_View.SetRowCellValue(0, "LISTNUM", "301 工程变更");
            });
            changes.Close();

            Assert.Equal(new[] { "请选中左边树的相应节点！" }, messages);
            // Ordering by CODE puts "301" before "301-1" because it is a prefix of it. Rows[0] and
            // Rows[1] therefore match the first and second added items.
            DataTable items = Rows("select CODE, LISTNUM from BIZ_CDR_CHGLIST order by CODE");
            Assert.Equal(new object[] { "301", "301 工程变更" }, items.Rows[0].ItemArray);
            Assert.Equal(new object[] { "301-1", "301-1 变更" }, items.Rows[1].ItemArray);
        }

        [Fact]
        public void PlanAddedUnderAWorkloadRowIsFiledWithItsSectionAndPart()
        {
            UseLocalServer();
            // Seed data: one section coded 01, parts 01 and 02 under contract 01, and workload
            // rows W1 (01/01) and W2 (01/02). One plan, M1, already exists under 01/02.
            Sql("insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', '一标')");
            Sql("insert into BIZ_PRG_PARTLIST (ID, CODE, DESCRIPTION, OFCONT) values ('P1', '01', '桥梁', '01'), ('P2', '02', '路基', '01')");
            Sql("insert into BIZ_PRG_SUBWORKNUM (ID, OFCT, OFSUBCT) values ('W1', '01', '01'), ('W2', '01', '02')");
            Sql("insert into BIZ_PRG_MPLAN (ID, OFCT, OFSUBCT, STRENGTHNUM) values ('M1', '01', '02', '200')");
            CALVOZA.FormWorkload screen = Screen<CALVOZA.FormWorkload>("c2a20000-0000-4000-8000-00000000001c");
            // The plan grid is the first control of whichever tab page is selected when the screen
            // opens.
            Cyroto.Client.BizUIS.Controls.GridControl plans = (Cyroto.Client.BizUIS.Controls.GridControl)screen.tabControl1.SelectedTab.Controls[0];

            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                // No workload row is focused yet.
                screen.NewSub();
                screen.GridTree.SelectedNode = screen.GridTree.Nodes[0].Nodes[0];
                // The double-click handler is invoked directly with null event args on the first
                // child of the first root node. That fills the workload grid.
                screen.GridTree_NodeMouseDoubleClick(screen.GridTree, null);
                // Row handle 1 is the workload row whose section and part are 01/02. It is the
                // combination the final count checks.
                screen.gridControl.Grid_View.FocusedRowHandle = 1;
                screen.Grid_View_SelectionChanged(null, null);
                // Exactly one plan shows for that row: the seeded M1.
                Assert.Equal(1, plans.Grid_View.RowCount);
                // With a row focused, NewSub raises no message. Afterwards the table holds two
                // plans filed under 01/02: M1 and the new one.
                screen.NewSub();
            });
            screen.Close();

            Assert.Equal(new[] { "请选中主表特定行数据，然后添加子表数据。" }, messages);
            Assert.Equal(2, Rows("select ID from BIZ_PRG_MPLAN where OFCT = '01' and OFSUBCT = '02'").Rows.Count);
        }

        [Fact]
        public void StandardsLibraryListsTheDocumentWhoseNodeIsDoubleClicked()
        {
            UseLocalServer();
            // A single department with CODE 01. Its code is what the listed document must carry in
            // OFDEP.
            Sql("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('D1', '01', '工程部')");
            CALVOZA.WorkFlowList screen = Screen<CALVOZA.WorkFlowList>("c2a20000-0000-4000-8000-00000000002d");
            TreeView tree = (TreeView)Field(screen, "treeView1");
            Cyroto.Client.BizUIS.Controls.GridControl grid = (Cyroto.Client.BizUIS.Controls.GridControl)Field(screen, "gridControl");
            // The first child of the root is that department's node. The two 添加 clicks file two
            // documents under it.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Click(screen, "添加");
            Click(screen, "添加");
            // Selected again, the tree lists the department's documents.
            tree.SelectedNode = tree.Nodes[0];
            // Nodes[1] is the second document under the department. After the double-click the
            // grid must hold only that document, with CODE "0002" and OFDEP "01".
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[1];
            screen.treeView1_NodeMouseDoubleClick(tree, null);
            screen.Close();

            // The grid's data set is read after the screen closes; the assertions rely on it still
            // holding the rows shown last.
            DataTable shown = grid.GridData.Tables[0];
            Assert.Equal(1, shown.Rows.Count);
            Assert.Equal(new object[] { "0002", "01" }, new[] { shown.Rows[0]["CODE"], shown.Rows[0]["OFDEP"] });
        }

        [Fact]
        public void PageContentIsEditedInTheHtmlEditorAndFiled()
        {
            UseLocalServer();
            // A catalog entry with CODE 01. The filed page is expected to reference this code, not
            // the row ID C1.
            Sql("insert into GWB_CATALOG (ID, CODE, CATALOGNAME, PARENTID) values ('C1', '01', '首页', '01')");
            CALVOZA.PageDetail screen = Screen<CALVOZA.PageDetail>("c2a20000-0000-4000-8000-00000000002a");
            TreeView tree = (TreeView)Field(screen, "treeView1");
            Cyroto.Client.BizUIS.Controls.GridControl grid = (Cyroto.Client.BizUIS.Controls.GridControl)Field(screen, "gridControl");
            // The catalog node sits three levels down the tree. 添加 then creates grid row 0 under
            // it.
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            Click(screen, "添加");
            // The inner DataGridView is reached through the grid control's private Grid member.
            // This lets the test put the CONTENT cell into edit mode.
            DataGridView cells = (DataGridView)Field(grid.Grid_Control, "Grid");
            cells.CurrentCell = cells.Rows[0].Cells["CONTENT"];
            cells.BeginEdit(true);

            ReportTests.ClosingMessages(delegate
            {
                // Single requires the CONTENT editing control to contain exactly one button, the
                // one that opens the HTML editor.
                All(cells.EditingControl).OfType<Button>().Single().PerformClick();
            }, delegate (Form editor)
            {
                if (!(editor is WindowsApplication3.HTMLForm)) return;
                All(editor).OfType<TextBox>().Single().Text = "<p>欢迎</p>";
                All(editor).OfType<Button>().Single(b => b.Text == "确定").PerformClick();
            });
            screen.Close();

            Assert.Equal(new object[] { "01", "<p>欢迎</p>" }, Rows("select CATALOGID, CONTENT from GWB_DETAIL").Rows[0].ItemArray);
        }
    }
}
