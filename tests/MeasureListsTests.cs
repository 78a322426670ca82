/*
 * The lists and measurements of the metering module (051 CALVOZA) opened from the start page's 计量清单 and 清单计量 nodes
 * through the module's launcher: 变更清单 files the ticked items of its dictionary as a contract section's list rows,
 * each with its code and once, and asks for a contract section when none is chosen; 变更计量 enters measurements against
 * a list item, each with its own code; 增补清单设置 files a cut typed into a bill and ended with Enter for that bill; and
 * 清单管理 files a bill on a contract section under which 025's 添加构造物 has put structures (BIZ_PRG_PARTLIST), which the
 * contract tree no longer shows as its children. 025's 添加指标类别 under a category with a 类型编号 files the code's two boxes
 * together, a space typed in the second box taken out of that box; a space typed in a one-box code is taken out where
 * it was typed.
 * 025's 进度管理 loads 计划明细 over an item whose progress is not yet sanctioned.
 * 025's 进度管理 checks a plan typed in 计划明细 against the total with what was done before its period only.
 * 025's chart dialog shows the start date at once when the first chart type listed is the one that takes it.
 * 025's 进度管理 charts the quantities of the item chosen, not an item of the same code in another project.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class MeasureListsTests
    {
        private static TreeView Items(CALVOZA.JDITEMS screen)
        {
            // treeView1 holds the dictionary items that can be ticked.
            return (TreeView)Field(screen, "treeView1");
        }

        [Fact]
        public void ChangeListFilesTheTickedItemsOfAContractSection()
        {
            UseLocalServer();
            // The string array is wrapped in an object[], so it reaches ExcuteCommands as a single
            // argument.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', '一标')",
                "insert into BIZ_CDR_CHGLIST (ID, CODE, LISTNUM, CHAPTERNUM, LISTUNIT) values ('D1', '201', '201 变更挖方', '200', 'm3')",
                "insert into BIZ_CDR_CHGLIST (ID, CODE, LISTNUM, CHAPTERNUM, LISTUNIT) values ('D2', '202', '202 变更填方', '200', 'm3')" } });
            CALVOZA.FormChangeListing screen = null;
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                screen = Screen<CALVOZA.FormChangeListing>("c1a10000-0000-4000-8000-000000000006");
                TreeView items = Items(screen);
                // The contract section: the first child of the first root node.
                screen.TopTree.SelectedNode = screen.TopTree.Nodes[0].Nodes[0];
                foreach (TreeNode item in items.Nodes[0].Nodes)
                    item.Checked = true;
                items.SelectedNode = items.Nodes[0].Nodes[0];
                screen.New();
                // New is called a second time with the same ticks; the assertions require that it
                // files nothing more, leaving two rows with distinct codes.
                screen.New();
            });

            Assert.Empty(messages);
            DataTable rows = Rows("select CTCTNUM, LISTPRJ, LISTNUM, CHAPTERNUM, UNIT, CODE from BIZ_MSP_CHGLIST order by LISTPRJ");
            Assert.Equal(2, rows.Rows.Count);
            // Only the first row's first five columns are compared; CODE is checked separately for
            // uniqueness.
            Assert.Equal(new object[] { "01", "201", "201", "200", "m3" }, new[] { rows.Rows[0][0], rows.Rows[0][1], rows.Rows[0][2], rows.Rows[0][3], rows.Rows[0][4] });
            Assert.NotEqual(rows.Rows[0]["CODE"], rows.Rows[1]["CODE"]);
            screen.Close();
        }

        [Fact]
        public void ChangeListAsksForASectionBeforeFiling()
        {
            UseLocalServer();
            CALVOZA.FormChangeListing screen = null;
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                screen = Screen<CALVOZA.FormChangeListing>("c1a10000-0000-4000-8000-000000000006");
                Assert.Null(screen.TopTree.SelectedNode);
                // With no section selected, New returns null and shows the message asserted below.
                Assert.Null(screen.New());
            });

            Assert.Equal(new[] { "请选中特定的合同标段节点" }, messages);
            screen.Close();
        }

        [Fact]
        public void ChangeMeasurementsOfAListItemTakeCodesOfTheirOwn()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', '一标')",
                "insert into BIZ_MSP_CHGLIST (ID, CODE, CTCTNUM, LISTPRJ, LISTNUM) values ('L1', '0001', '01', '201', '201')" } });
            CALVOZA.ChangeMeasure screen = null;
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                screen = Screen<CALVOZA.ChangeMeasure>("c1a10000-0000-4000-8000-000000000026");
                screen.GridTree.SelectedNode = screen.GridTree.Nodes[0].Nodes[0];
                screen.GridTree_NodeMouseDoubleClick(screen.GridTree, null);
                // Called directly so the measurement tab loads for the selected list item.
                screen.Grid_View_SelectionChanged(null, null);
                Cyroto.Client.BizUIS.Controls.GridControl measures = (Cyroto.Client.BizUIS.Controls.GridControl)screen.tabControl1.SelectedTab.Controls[0];
                screen.NewSub();
                // Each NewSub adds a row, and its amount is set by row index: row 0 gets 35, row 1
                // gets 15.
                measures.Grid_View.SetRowCellValue(0, "AMOUNT", "35");
                screen.NewSub();
                measures.Grid_View.SetRowCellValue(1, "AMOUNT", "15");
            });

            Assert.Empty(messages);
            DataTable rows = Rows("select CTCTNUM, LISTPRJ, LISTCODE, AMOUNT, CODE from BIZ_MSP_CHGMS order by AMOUNT");
            Assert.Equal(2, rows.Rows.Count);
            // Sorted by AMOUNT, row 0 is the 15 entered second; it must carry the list item's
            // section, item and code 0001.
            Assert.Equal(new object[] { "01", "201", "0001", "15" }, new[] { rows.Rows[0][0], rows.Rows[0][1], rows.Rows[0][2], rows.Rows[0][3] });
            Assert.NotEqual("", rows.Rows[0]["CODE"].ToString());
            // Each measurement must get a code of its own, non-empty and different from the
            // other's.
            Assert.NotEqual(rows.Rows[0]["CODE"], rows.Rows[1]["CODE"]);
            screen.Close();
        }

        [Fact]
        public void CutEndedWithEnterIsFiledForItsBill()
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', '一标')",
                "insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTNUM) values ('B1', '0001', '01', '101-1', '101-1')",
                "insert into BIZ_MSP_LISTMNG (ID, CODE, CTCTNUM, LISTPRJ, LISTNUM) values ('B2', '0002', '01', '101-2', '101-2')" } });
            CALVOZA.FormPlusSub screen = null;
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                screen = Screen<CALVOZA.FormPlusSub>("c1a10000-0000-4000-8000-00000000003a");
                TreeNode section = screen.GridTree.Nodes[0].Nodes[0];
                screen.GridTree.SelectedNode = section;
                // The double-click handler is given the section node, as a real double-click would
                // supply it.
                screen.GridTree_NodeMouseDoubleClick(screen.GridTree, new TreeNodeMouseClickEventArgs(section, MouseButtons.Left, 2, 0, 0));
                // 第一张清单的本期增补扣款格里输入 5，以回车结束
                DataGridView grid = (DataGridView)Field(screen.gridControl.Grid_Control, "Grid");
                // The cut column is found by its DataPropertyName, NTADDCUT; First throws if the
                // grid lacks that column.
                grid.CurrentCell = grid.Rows[0].Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "NTADDCUT").Index];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "5";
                // ProcessDialogKey is protected, so Enter is sent by reflection to the editing
                // control, ending the edit as the key would.
                typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(grid.EditingControl, new object[] { Keys.Enter });
                Application.DoEvents();
            });

            Assert.Empty(messages);
            DataTable cuts = Rows("select LISTPRJ, NTADDCUT from BIZ_MSP_SUBLIST");
            // Only bill 101-1, where the 5 was typed, may have a cut row.
            Assert.Equal(new object[] { "101-1", "5" }, Assert.Single(cuts.Rows.Cast<DataRow>()).ItemArray);
            screen.Close();
        }

        [Fact]
        public void BillIsFiledOnAContractSectionThatHasStructures()
        {
            UseLocalServer();
            // Structure P1 is put under section 01 through OFCONT, so the section has a structure
            // before the bill is filed.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN) values ('S1', '01', '一标')",
                "insert into BIZ_PRG_PARTLIST (ID, CODE, DESCRIPTION, OFCONT) values ('P1', '01', '大桥', '01')",
                "insert into BIZ_CDR_LISTMNG (ID, CODE, LISTNUM, CHAPTERNUM, LISTUNIT) values ('D1', '101', '101-1 挖土方', '100', 'm3')" } });
            CALVOZA.JLITEMS screen = null;
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                screen = Screen<CALVOZA.JLITEMS>("5e1f0a00-0000-4000-8000-000000000050");
                TreeView items = Items(screen);
                screen.TopTree.SelectedNode = screen.TopTree.Nodes[0].Nodes[0];
                items.Nodes[0].Nodes[0].Checked = true;
                items.SelectedNode = items.Nodes[0].Nodes[0];
                screen.New();
            });

            Assert.Empty(messages);
            // The bill must be filed on section 01 itself.
            Assert.Equal("01", Rows("select CTCTNUM from BIZ_MSP_LISTMNG").Rows[0][0]);
            screen.Close();
        }

        [Fact]
        public void ClassUnderACategoryWithATypeCodeIsFiledWithBothBoxesOfTheCode()
        {
            // Pier's 类型编号 T1 is in the first box and 01 is typed in the second; both are filed
            // together as T1-01.
            Assert.Equal("T1-01", ClassFiledUnder("Pier", "01"));
        }

        [Fact]
        public void SpaceTypedInTheSecondBoxOfATypeCodeLeavesItsPrefix()
        {
            // The space typed between 0 and 1 is removed from the second box only, so the T1
            // prefix survives.
            Assert.Equal("T1-01", ClassFiledUnder("Pier", "0 1"));
        }

        [Fact]
        public void SpaceTypedInAOneBoxTypeCodeIsTakenOutWhereItWasTyped()
        {
            // Bridge1 has a one-box code, and the space typed in "T 2" is removed there, giving
            // T2.
            Assert.Equal("T2", ClassFiledUnder("Bridge1", "T 2"));
        }

        [Fact]
        public void PlanThatFillsTheTotalWithProgressOfItsOwnPeriodPassesTheCheck()
        {
            // total 100, 60 done before the plan, 30 within it: a plan of 40 fits
            Cyroto.Projects.Clients.PRGManage screen = PlanDetailOfBridge1(
                "('g0', '0001', '0001', 'pl0', '01', '" + DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd") + "', '60', 1)",
                "('g1', '0001', '0001', 'pl1', '01', '" + DateTime.Today.ToString("yyyy-MM-dd") + " 08:00:00', '30', 1)");
            C1.Win.C1FlexGrid.C1FlexGrid plan = (C1.Win.C1FlexGrid.C1FlexGrid)Field(screen, "Grid_SubPlan");
            // Row 1 is the first data row. Column 10 gets the planned 40, and UserData marks the
            // row for the check.
            plan.Rows[1][10] = 40;
            plan.Rows[1].UserData = true;
            // CheckPlanTotal is called by name. Only the 60 done before the period counts against
            // the total of 100, so 100 − 60 = 40 fits and false is expected; counting the 30 as
            // well would leave only 10.
            object over = Call(screen, "CheckPlanTotal");
            screen.FindForm().Close();
            Assert.Equal(false, over);
        }

        [Fact]
        public void PlanDetailLoadsAnItemWhoseProgressIsNotYetSanctioned()
        {
            // A progress row with SANCTIONNUM NULL, so the item's progress is not yet sanctioned.
            Cyroto.Projects.Clients.PRGManage screen = PlanDetailOfBridge1("('g1', '0001', '0001', 'pl1', '01', '" + DateTime.Today.ToString("yyyy-MM-dd") + "', NULL, 1)");
            C1.Win.C1FlexGrid.C1FlexGrid plan = (C1.Win.C1FlexGrid.C1FlexGrid)Field(screen, "Grid_SubPlan");
            screen.FindForm().Close();
            // Column 2 of the first data row holds the structure's description.
            Assert.Equal("Bridge1", plan.Rows[1][2]);
        }

        [Fact]
        public void ChartDialogShowsTheStartDateForAFirstChartThatTakesIt()
        {
            UseLocalServer();
            // The only sheet row, with DISPORDER 1, so it is the first chart type ChartAsk lists
            // when it opens.
            Sql("insert into BIZ_CDR_PRJSHEET (ID, MODE, DISPORDER) values ('48eefdcd-196a-481e-a6c2-0bc27a3830f9', 'Chart1', '1')");
            Cyroto.Projects.Clients.ChartAsk ask = new Cyroto.Projects.Clients.ChartAsk();
            ask.Show();
            Application.DoEvents();
            // Read before the dialog is closed.
            bool shown = ((DateTimePicker)Field(ask, "dateTimePicker_StartTime")).Visible;
            ask.Close();
            Assert.True(shown);
        }

        private class ChartedProgress : Cyroto.Projects.Clients.PRGManage
        {
            public string Charted;
            /// <summary>
            /// Records the item number and description passed in instead of drawing a chart, so the
            /// test can see which item was charted.
            /// </summary>
            protected override void LoadListSumChart(DateTime ExportDate, string NoCode, string Description) { Charted = NoCode + " " + Description; }
        }

        [Fact]
        public void QuantityChartOfAnItemChartsTheItemOfItsOwnProject()
        {
            UseLocalServer();
            Cyroto.Common.ContextCache.Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // Both projects have a structure with CODE 01: Tunnel2 (N2) under project 0002 and
            // Bridge1 (N1) under 0001. Only N1 Bridge1 is the right chart.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new string[] {
                "insert into BIZ_CDR_PRJSHEET (ID, MODE, DISPORDER) values ('34a977a0-ab3e-4c26-8ed4-8a9c3c51ef84', 'Chart1', '1')",
                "insert into BIZ_CDR_PRJITEM (ID, CODE, PRJNAME, SCAP) values ('p2', '0002', 'Road2', 1)",
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN, OFPRJ, SCAP) values ('c2', '0002', 'Sect2', '0002', 1)",
                "insert into BIZ_PRG_PARTLIST (ID, CODE, DESCRIPTION, NOCODE, UNITNAME, OFPRJ, OFCONT, SCAP) values ('t2', '01', 'Tunnel2', 'N2', 'm', '0002', '0002', 1)",
                "insert into BIZ_CDR_PRJITEM (ID, CODE, PRJNAME, SCAP) values ('p1', '0001', 'Road1', 1)",
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN, OFPRJ, SCAP) values ('c1', '0001', 'Sect1', '0001', 1)",
                "insert into BIZ_PRG_PARTLIST (ID, CODE, DESCRIPTION, NOCODE, UNITNAME, OFPRJ, OFCONT, SCAP) values ('b1', '01', 'Bridge1', 'N1', 'm', '0001', '0001', 1)" } });
            ChartedProgress screen = new ChartedProgress();
            // PRGManage is a control, so a plain Form hosts it; the same holds for
            // PlanDetailOfBridge1 and ClassFiledUnder.
            Form host = new Form();
            host.Controls.Add(screen);
            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                host.Show();
                Application.DoEvents();
                TreeView tree = (TreeView)Field(screen, "TreeView_List");
                tree.SelectedNode = Find(tree.Nodes, "Sect1");
                // The section is selected first, then the structure beneath it, as a user would
                // click through the tree.
                tree.SelectedNode = Find(tree.Nodes, "Bridge1");
                Call(screen, "ExportChart");
            }, delegate (Form f)
            {
                if (!(f is Cyroto.Projects.Clients.ChartAsk)) return;
                ((ComboBox)Field(f, "comboBox_ChartType")).SelectedValue = "34a977a0-ab3e-4c26-8ed4-8a9c3c51ef84";
                f.DialogResult = DialogResult.OK;
            });
            host.Close();
            Assert.Empty(messages);
            // Only the chosen item, N1 Bridge1, may be charted.
            Assert.Equal("N1 Bridge1", screen.Charted);
        }

        // 进度管理 → 计划明细 of structure Bridge1 (total 100) under a plan of this week, with the progress rows given
        private static Cyroto.Projects.Clients.PRGManage PlanDetailOfBridge1(params string[] progress)
        {
            // Seeds Road1, Sect1 and Bridge1 with a sanctioned total of 100, and a plan running
            // from today to a week ahead, linked to Bridge1 through BIZ_PRG_MPLAN.
            UseLocalServer();
            Cyroto.Common.ContextCache.Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            List<string> sql = new List<string> {
                "insert into BIZ_CDR_PRJITEM (ID, CODE, PRJNAME, SCAP) values ('p1', '0001', 'Road1', 1)",
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN, OFPRJ, SCAP) values ('c1', '0001', 'Sect1', '0001', 1)",
                "insert into BIZ_PRG_PARTLIST (ID, CODE, DESCRIPTION, OFPRJ, OFCONT, SANCTIONNUM, SCAP) values ('b1', '01', 'Bridge1', '0001', '0001', '100', 1)",
                "insert into BIZ_PRG_PLANMAIN (ID, DESCRIPTION, STARTTM, ENDTM, OFPRJ, OFCONT, SCAP) values ('pl1', 'Plan1', '" + DateTime.Today.ToString("yyyy-MM-dd") + "', '" + DateTime.Today.AddDays(7).ToString("yyyy-MM-dd") + "', '0001', '0001', 1)",
                "insert into BIZ_PRG_MPLAN (ID, OFPRJ, OFCT, OFPLAN, OFSUBCT, SCAP) values ('m1', '0001', '0001', 'pl1', '01', 1)" };
            foreach (string row in progress)
                sql.Add("insert into BIZ_PRG_PRG (ID, OFPRJ, OFCT, OFPLAN, OFSUBCT, STARTTM, SANCTIONNUM, SCAP) values " + row);
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { sql.ToArray() });
            Cyroto.Projects.Clients.PRGManage screen = new Cyroto.Projects.Clients.PRGManage();
            Form host = new Form();
            host.Controls.Add(screen);
            ReportTests.ClosingMessages(delegate
            {
                host.Show();
                Application.DoEvents();
                TreeView tree = (TreeView)Field(screen, "TreeView_List");
                tree.SelectedNode = Find(tree.Nodes, "Sect1");
                tree.SelectedNode = Find(tree.Nodes, "Bridge1");
                // LoadSubPlan is called by name once Bridge1 is selected, filling 计划明细.
                Call(screen, "LoadSubPlan");
            });
            // The host form is still open; callers close it through screen.FindForm().Close().
            return screen;
        }

        // 添加指标类别 under structure Bridge1 (类型编号 in one box) or category Pier (类型编号 T1, typed in the second box):
        // the code is typed key by key, and the class filed
        private static object ClassFiledUnder(string parent, string typed)
        {
            UseLocalServer();
            Cyroto.Common.ContextCache.Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            // Bridge1 (code 01) has no NOCODE. Pier (code 0101) has NOCODE T1, which gives it the
            // two-box code.
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommands", new object[] { new[] {
                "insert into BIZ_CDR_PRJITEM (ID, CODE, PRJNAME, SCAP) values ('p1', '0001', 'Road1', 1)",
                "insert into BIZ_MSP_SUBSCT (ID, CODE, CTCTENGN, OFPRJ, SCAP) values ('c1', '0001', 'Sect1', '0001', 1)",
                "insert into BIZ_PRG_PARTLIST (ID, CODE, DESCRIPTION, OFPRJ, OFCONT, SCAP) values ('b1', '01', 'Bridge1', '0001', '0001', 1)",
                "insert into BIZ_PRG_PARTLIST (ID, CODE, DESCRIPTION, NOCODE, OFPRJ, OFCONT, SCAP) values ('k1', '0101', 'Pier', 'T1', '0001', '0001', 1)" } });
            Cyroto.Projects.Clients.ItemList list = new Cyroto.Projects.Clients.ItemList();
            Form host = new Form();
            host.Controls.Add(list);
            host.Show();
            Application.DoEvents();
            TreeView tree = (TreeView)Field(list, "TreeVew_ListTree");
            // The parent is chosen by node text: Bridge1 or Pier.
            tree.SelectedNode = Find(tree.Nodes, parent);
            ReportTests.ClosingMessages(delegate { Call(list, "AddListClass"); }, delegate (Form f)
            {
                Cyroto.Projects.Progress.CardDialogBasic dia = f as Cyroto.Projects.Progress.CardDialogBasic;
                if (dia == null) return;
                // The code item of the card. SecondTextBox is non-null only when the code has a
                // second box.
                Cyroto.Client.InputItems.CardItem code = (Cyroto.Client.InputItems.CardItem)dia.CardRuntime.GetCardItem("BIZ_PRG_PARTLIST.NOCODE");
                // Each character is inserted through SelectedText, one at a time, imitating
                // keystrokes in whichever box is in use.
                foreach (char c in typed)
                    if (code.SecondTextBox != null) code.SecondTextBox.SelectedText = c.ToString();
                    else code.buttonEdit_Editor.SelectedText = c.ToString();
                // The description Pier A is how the filed row is found afterwards.
                dia.CardRuntime.SetItemValue("BIZ_PRG_PARTLIST.DESCRIPTION", "Pier A");
                dia.btnOk_Click(null, EventArgs.Empty);
            });
            host.Close();
            // Returns the NOCODE of the filed class; Rows[0] throws if nothing was filed.
            return Rows("select NOCODE from BIZ_PRG_PARTLIST where DESCRIPTION = 'Pier A'").Rows[0][0];
        }
    }
}
