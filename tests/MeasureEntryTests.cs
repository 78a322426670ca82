/*
 * 工程计量 (051 CALVOZA) as a user runs it from the start page: 中间计量 files a second certificate under its
 * own list item after the first one was listed, and 原始清单计量's 新增 adds a measurement to the grid clicked
 * last (the bill list refuses it).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Belongs to the Server collection, so xUnit runs these tests one at a time alongside the
    /// other tests that change the same local database and static login state.
    /// </summary>
    [Collection("Server")]
    public class MeasureEntryTests
    {
        // a click on the grid as the user gives it
        private static void ClickGrid(Cyroto.Client.BizUIS.Controls.GridControl grid)
        {
            // Grid is a non-public field of the grid's inner control, read through Field.
            Control view = (Control)Field(grid.Grid_Control, "Grid");
            // OnClick is protected, so it is called by reflection. This raises Click as a user's
            // click would, which is how the screen learns which grid was clicked last.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void SecondCertificateIsFiledUnderItsOwnItemAfterTheFirstWasListed()
        {
            UseLocalServer();
            Sql("insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', 'Lot 1')");
            // B1 is listed under its bare code 201, and B2 and B3 under the sub-codes 201-1 and
            // 201-2, with units.
            Sql("insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTDESC, LISTNUM, UNIT) values ('B1', '0001', '01', '201', '201 Clearing', '201', '')");
            Sql("insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTDESC, LISTNUM, UNIT) values ('B2', '0002', '01', '201-1', '201-1 Trees', '201-1', 'm2')");
            Sql("insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTDESC, LISTNUM, UNIT) values ('B3', '0003', '01', '201-2', '201-2 Topsoil', '201-2', 'm2')");
            ClientLoginInfos.ClientLoginInfo.UserRoleCode = "01";
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                CALVOZA.frmTreeCell screen = Screen<CALVOZA.frmTreeCell>("b2c0e0a0-0000-4000-8000-000000000001");
                TreeView tree = (TreeView)Field(screen, "tvwList");
                // Three levels down from the root. Its first two children are taken in turn below,
                // and the assertions expect the rows for 201-1 and then 201-2.
                TreeNode chapter = tree.Nodes[0].Nodes[0].Nodes[0];
                tree.SelectedNode = chapter.Nodes[0];
                Click(screen, "添加");
                // Cell (5, 2) of the active sheet receives the certificate's amount.
                screen.Cell.CellActiveSheet.Cells[5, 2].Value = "120";
                Click(screen, "保存");
                // listed, the first certificate is the grid's row when the second is added
                screen.OnMouseDoubleClicked(tree.SelectedNode);
                tree.SelectedNode = chapter.Nodes[1];
                Click(screen, "添加");
                screen.Cell.CellActiveSheet.Cells[5, 2].Value = "45";
                Click(screen, "保存");
                screen.Close();
            });

            // No message box may appear at any step.
            Assert.Empty(messages);
            DataTable rows = Rows("select LISTPRJ, AMOUNT from BIZ_MSP_MIDDLEMS order by LISTPRJ");
            Assert.Equal(2, rows.Rows.Count);
            // The amount is compared as text, so the check does not depend on the column's numeric
            // type.
            Assert.Equal(new object[] { "201-1", "120" }, new[] { rows.Rows[0][0], rows.Rows[0][1].ToString() });
            Assert.Equal(new object[] { "201-2", "45" }, new[] { rows.Rows[1][0], rows.Rows[1][1].ToString() });
        }

        [Fact]
        public void MeasurementToolbarAddsToTheGridClickedLast()
        {
            UseLocalServer();
            Sql("insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', 'Lot 1')");
            Sql("insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTDESC, AMOUNT, CHECKAMT) values ('B1', '0002', '01', '201-1', '201-1 Trees', '500', '0')");
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                CALVOZA.M_QDHS screen = Screen<CALVOZA.M_QDHS>("5e1f0a00-0000-4000-8000-000000000070");
                screen.GridTree.SelectedNode = screen.GridTree.Nodes[0].Nodes[0];
                screen.GridTree_NodeMouseDoubleClick(screen.GridTree, null);
                // Called directly so the measurement tabs load for the bill row just listed.
                screen.Grid_View_SelectionChanged(null, null);
                TabControl tabs = (TabControl)Field(screen, "tabControl1");
                // Clicks the measurement grid, so 新增 adds a measurement there.
                ClickGrid((Cyroto.Client.BizUIS.Controls.GridControl)tabs.SelectedTab.Controls[0]);
                Click(screen, "新增");
                // Clicks the bill list, so the next 新增 is refused with the message asserted below.
                ClickGrid((Cyroto.Client.BizUIS.Controls.GridControl)Field(screen, "gridControl"));
                Click(screen, "新增");
                screen.Close();
            });

            Assert.Equal(new[] { "不能在这里添加数据！如果要添加原始清单数据，请在原始清单业务里完成。" }, messages);
            Assert.Equal(new object[] { "01", "201-1", "0002" }, Rows("select CTCTNUM, LISTPRJ, LISTPRJNAME from BIZ_MSP_LISTCHECK").Rows[0].ItemArray);
            // The refused 新增 leaves the single seeded bill as the only row.
            Assert.Equal(1L, Convert.ToInt64(Rows("select count(*) from BIZ_MSP_LISTMNG").Rows[0][0]));
        }
    }
}
