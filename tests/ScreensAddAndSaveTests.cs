/*
 * Screens run as the start page opens them, on a copy of the template database in local-service mode:
 * 表单编辑 (054 on 079's single-sheet designer) saves a new sheet with no tree node chosen; 公式字典 (047)
 * keeps the + row whose table and column are picked in its tree; 安全会议 (013) lists the meeting just
 * added under its category; 薪资基础数据 (061) shows its cell view and saves a person's row; 工资报表 (061)
 * saves an amount typed into its bound sheet, keeps save hidden from the lead role in another open month,
 * initialising a month takes out only that month's row of someone off the wage list, 重算 takes a blank amount as 0
 * and a cancelled 其它月份 keeps the month shown; 单位部门信息 (031) and
 * 工程项目 (018) add with every field empty and with fields filled under a node; 报表列设计器 (061) saves names
 * ended with Enter and refuses an empty name changing nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;
using GridControl = IS.VELVETO.WinUI.DataExpress.Grid.GridControl;

namespace Cyroto.Tests
{
    /// <summary>
    /// These tests share the "Server" collection, so xUnit runs them one at a time and never
    /// alongside other classes in that collection. Each test starts with UseLocalServer and then
    /// works against the database and the static login and cache state that call sets up.
    /// </summary>
    [Collection("Server")]
    public class ScreensAddAndSaveTests
    {
        /// <summary>
        /// DeclaredOnly makes GetField look only at the exact type it is asked about, which is why
        /// Field walks the base types itself. Instance together with Public and NonPublic lets it
        /// reach the private control fields of the screens.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Runs raw SQL through the service's ExcuteCommand call. The tests use it to seed rows or
        /// alter tables before opening the screen under test.
        /// </summary>
        private static void Sql(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        /// <summary>
        /// Looks for an instance field called Name on the target's type, then on each base type in
        /// turn, and returns its value from the first type that declares it. If no type in the
        /// chain has the field it returns null, so a misspelt name surfaces later as a null cast or
        /// a NullReferenceException rather than here.
        /// </summary>
        private static object Field(object Target, string Name)
        {
            for (Type t = Target.GetType(); t != null; t = t.BaseType)
                if (t.GetField(Name, Members) != null) return t.GetField(Name, Members).GetValue(Target);
            return null;
        }

        /// <summary>
        /// 选中树节点并双击（树的全部双击处理）
        /// </summary>
        private static void DoubleClick(TreeView Tree, TreeNode Node)
        {
            Tree.SelectedNode = Node;
            // OnNodeMouseDoubleClick is protected, so it is called through reflection. Raising it
            // on the TreeView runs every handler subscribed to NodeMouseDoubleClick, not just one
            // handler method, and the node is selected first so those handlers see it as
            // SelectedNode.
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Tree, new object[] { new TreeNodeMouseClickEventArgs(Node, MouseButtons.Left, 2, 0, 0) });
            // DoEvents lets any work the handlers posted to the message queue finish before the
            // caller checks the results.
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks every button directly on the dialog whose text starts with Text, such as "取消" or
        /// "添加"; buttons nested inside panels are not found. BeginInvoke posts the click to the
        /// message queue, so it runs later from the dialog's message loop instead of inside this
        /// call.
        /// </summary>
        private static void Press(Form Dialog, string Text)
        {
            foreach (Control c in Dialog.Controls)
                if (c is Button && c.Text.StartsWith(Text))
                    Dialog.BeginInvoke(new MethodInvoker(((Button)c).PerformClick));
        }

        /// <summary>
        /// Reports whether any open form's type name contains "MessageBox". The add handler uses it
        /// to leave the insert dialog alone while a message sits on top of it.
        /// </summary>
        private static bool MessageShown()
        {
            foreach (Form f in Application.OpenForms)
                if (f.GetType().FullName.Contains("MessageBox")) return true;
            return false;
        }

        [Fact]
        public void SheetEditorSavesANewSheetWithNoTreeNodeChosen()
        {
            UseLocalServer();
            SheetDesign.SingleSheetBasicForm editor = (SheetDesign.SingleSheetBasicForm)CallBiz("8D2E6F99-A68F-4df1-8359-60AAD24E9105");
            try
            {
                editor.Show();
                Application.DoEvents();
                editor.Cell.CellActiveSheet.RowCount = 20;
                editor.Cell.CellActiveSheet.Cells[0, 0].Text = "压实度";
                // The handler can be called more than once for the same dialog, so Tag marks the
                // dialog already filled in. Code and mode are typed and btnOk_Click is invoked
                // directly, and an empty result means the save raised no message.
                Assert.Empty(ReportTests.ClosingMessages(editor.ToolBarSaveMethod, delegate (Form f)
                {
                    DlgSaveBasic dialog = f as DlgSaveBasic;
                    if (dialog == null || dialog.Tag != null) return;
                    dialog.Tag = 1;
                    dialog.Controls.Find("editorCode", true)[0].Text = "S1";
                    dialog.Controls.Find("editorMode", true)[0].Text = "压实度记录";
                    dialog.btnOk_Click(null, EventArgs.Empty);
                }));

                // Row 0 is taken as the sheet just saved. Its MODE must be the typed mode, and its
                // ID must be what the editor now holds as its current ID.
                DataTable rows = Rows("select ID, MODE from BIZ_CDR_PRJSHEET");
                Assert.Equal("压实度记录", rows.Rows[0]["MODE"]);
                Assert.Equal(rows.Rows[0]["ID"], editor.CureentID);
            }
            finally
            {
                editor.Dispose();
            }
        }

        [Fact]
        public void FormulaDictionaryKeepsThePlusRowPickedInItsTree()
        {
            UseLocalServer();
            ListMainForm screen = (ListMainForm)CallBiz("E7F03124-0BB5-463b-B2DD-2722637D512B");
            try
            {
                screen.Show();
                Application.DoEvents();
                // The grid is a private field reached through reflection. Its navigator's Append
                // button is clicked through that button's private Face control, which adds the +
                // row that the tree double-clicks then fill in.
                GridControl grid = (GridControl)Field(screen, "gridControl1");
                ((Button)Field(grid.EmbeddedNavigator.Buttons.Append, "Face")).PerformClick();
                Application.DoEvents();
                // Double-clicking the table node and then its PLACE column node sets the new row's
                // table and column. EXPRESSION is the only value typed by hand.
                TreeNode table = Find(screen.treeView1.Nodes, "BIZ_SAF_MEETING");
                table.Expand();
                DoubleClick(screen.treeView1, table);
                DoubleClick(screen.treeView1, Find(table.Nodes, "PLACE"));
                ((DataTable)grid.DataSource).Rows[0]["EXPRESSION"] = "1+1";
                // "更新成功!" must be the only message shown. The query then expects exactly one
                // formula row holding the table, the column and the expression, in that order.
                Assert.Equal(new[] { "更新成功!" }, ReportTests.ClosingMessages(screen.SaveData));

                DataTable rows = Rows("select TBLNAME, COLNAME, EXPRESSION from SYS_TBLFML");
                Assert.Equal(1, rows.Rows.Count);
                Assert.Equal(new object[] { "BIZ_SAF_MEETING", "PLACE", "1+1" }, rows.Rows[0].ItemArray);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void SafetyMeetingListsTheMeetingJustAdded()
        {
            UseLocalServer();
            // Seeds a single category, coded 01 and described as 例会, which the screen's tree shows
            // under that description.
            Sql("INSERT INTO BIZ_SAF_INDEX (ID, CODE, DESCRIPTION) VALUES ('I1', '01', '例会')");
            ListMainForm screen = (ListMainForm)CallBiz("40FABF60-7D4A-4a6e-BE17-6522842E662C");
            try
            {
                screen.Show();
                Application.DoEvents();
                TreeNode node = Find(screen.treeView1.Nodes, "例会");
                // The node is single-clicked and then double-clicked, as a user would, so it is
                // both selected and loaded before ShowAdd runs.
                screen.treeView1_NodeMouseClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                Assert.Empty(ReportTests.ClosingMessages(screen.ShowAdd, delegate (Form f)
                {
                    DlgSaveBasic dialog = f as DlgSaveBasic;
                    if (dialog == null || dialog.Tag != null) return;
                    dialog.Tag = 1;
                    dialog.Controls.Find("editorPLACE", true)[0].Text = "一号楼";
                    dialog.btnOk_Click(null, EventArgs.Empty);
                }));

                // After the add, the grid's table holds just the new meeting, with the place that
                // was typed into editorPLACE.
                DataTable shown = (DataTable)((GridControl)Field(screen, "gridControl1")).DataSource;
                Assert.Equal(1, shown.Rows.Count);
                Assert.Equal("一号楼", shown.Rows[0]["PLACE"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// Clicks every tool strip item whose text equals Button exactly. A text that matches no
        /// item clicks nothing.
        /// </summary>
        private static void Click(ERPBOMS.frmPayBase Screen, string Button)
        {
            foreach (ToolStripItem item in Screen.MyToolStrip.Items)
                if (item.Text == Button) item.PerformClick();
        }

        [Fact]
        public void PayBaseDataShowsItsCardAndSavesAPersonsRow()
        {
            UseLocalServer();
            // The person's OFDEP value '01' is the department's code, which files 张三 under 工程部 in
            // the screen's tree.
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D1', '01', '工程部')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('P1', '0101', '张三', '01')");
            string wage = null;
            // The whole session runs inside ClosingMessages so that any message it shows is
            // caught. Assert.Empty then requires that no message came up at all.
            Assert.Empty(ReportTests.ClosingMessages(delegate
            {
                CallBiz("E85F1B02-3445-4286-87EA-5C1343DEE9A8");
                ERPBOMS.frmPayBase screen = null;
                // CallBiz shows the screen on its own, so the test fetches it from
                // Application.OpenForms. If several are open, the last one listed is used.
                foreach (Form form in Application.OpenForms)
                    if (form is ERPBOMS.frmPayBase) screen = (ERPBOMS.frmPayBase)form;
                Application.DoEvents();
                Assert.Equal("人员编号", screen.Cell.CellActiveSheet.Cells[2, 1].Text);
                TreeView tree = (TreeView)Field(screen, "treeView1");
                tree.Nodes[0].ExpandAll();
                TreeNode person = Find(tree.Nodes, "张三");
                tree.SelectedNode = person;
                Click(screen, "添加");
                // Cell [4,2] is the base wage. First 3000 is saved, then 3200 is saved over it,
                // then the cell is cleared, so the double-click reload below has to bring 3200
                // back from the database.
                screen.Cell.CellActiveSheet.Cells[4, 2].Value = "3000";
                Click(screen, "保存");
                screen.Cell.CellActiveSheet.Cells[4, 2].Value = "3200";
                Click(screen, "保存");
                screen.Cell.CellActiveSheet.Cells[4, 2].Value = null;
                screen.treeView1_NodeMouseDoubleClick(tree, new TreeNodeMouseClickEventArgs(person, MouseButtons.Left, 2, 0, 0));
                wage = screen.Cell.CellActiveSheet.Cells[4, 2].Text;
                screen.Close();
            }));

            Assert.Equal("3200", wage);
            // One row rather than two shows that the second save updated the first. NAME holds the
            // person code 0101, not the person's name.
            DataTable rows = Rows("select NAME, BASEWAGE from BIZ_PSN_PAYSTRUCT");
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal(new object[] { "0101", "3200" }, rows.Rows[0].ItemArray);
        }

        [Fact]
        public void PayReportSavesAmountsTypedInItsCells()
        {
            UseLocalServer();
            // Adds the 基本工资 column so the report has it to type into. Its position is read from
            // report.dt rather than fixed.
            Sql("ALTER TABLE BIZ_GZ ADD 基本工资 DECIMAL(18,2)");
            Sql("INSERT INTO BIZ_GZ (ID, 年, 月, 姓名, 序号) VALUES ('G1', 2026, 12, '张三', 1)");
            ERPBOMS.FrmReport report = new ERPBOMS.FrmReport();
            try
            {
                // SetView and then InitData for month 12 of 2026 prepare the report without
                // showing it.
                Call(report, "SetView");
                Call(report, "InitData", 2026, 12);
                FarPoint.Win.Spread.SheetView sheet = (FarPoint.Win.Spread.SheetView)Field(report, "fpGridSheetView");
                sheet.Cells[0, report.dt.Columns.IndexOf("基本工资")].Text = "5000";
                // Clicking toolStripButton1 must save with only the success message, and the typed
                // 5000 must reach the database.
                Assert.Equal(new[] { "报表保存成功！" }, ReportTests.ClosingMessages(delegate { Call(report, "toolStripButton1_Click", null, EventArgs.Empty); }));
                Assert.Equal(5000.0, Convert.ToDouble(Rows("select 基本工资 from BIZ_GZ").Rows[0][0]));
            }
            finally
            {
                report.Dispose();
            }
        }

        [Fact]
        public void PayReportKeepsTheLeadsSaveHiddenInAnotherOpenMonth()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_GZ (ID, 年, 月, 姓名, 序号) VALUES ('G1', 2026, 11, '张三', 1)");
            // The login info is static and shared, so the user name and role changed here are
            // restored in finally whether or not the test passes.
            Cyroto.Common.ContextCache.AppContext login = Cyroto.Common.ContextCache.ClientLoginInfos.ClientLoginInfo;
            string user = login.UserName, role = login.UserRoleCode;
            login.UserName = "lead";
            login.UserRoleCode = "002";
            ERPBOMS.FrmReport report = new ERPBOMS.FrmReport();
            try
            {
                Call(report, "SetView");
                // The period dialog is answered with 2026 and month 11, the month seeded above,
                // and closed with OK; no message may appear.
                Assert.Empty(ReportTests.ClosingMessages(delegate { Call(report, "OthMonthToolStripButton_Click", null, EventArgs.Empty); }, delegate (Form f)
                {
                    ERPBOMS.FrmReportCond period = f as ERPBOMS.FrmReportCond;
                    if (period == null) return;
                    period.dud_Year.Value = 2026;
                    period.cmb_Month.Text = "11";
                    period.DialogResult = DialogResult.OK;
                }));
                // For role 002 in that month, the save button must end up not Available.
                Assert.False(((ToolStripButton)Field(report, "tb_Save")).Available);
            }
            finally
            {
                login.UserName = user;
                login.UserRoleCode = role;
                report.Dispose();
            }
        }

        [Fact]
        public void PayReportsInitialisingKeepsTheEarlierMonthsOfALeaver()
        {
            UseLocalServer();
            // The same person, 0102, has one row in month 11 and one in month 12.
            Sql("INSERT INTO BIZ_GZ (ID, 年, 月, 人员编码, 姓名, 序号) VALUES ('G1', 2026, 11, '0102', '李四', 1)");
            Sql("INSERT INTO BIZ_GZ (ID, 年, 月, 人员编码, 姓名, 序号) VALUES ('G2', 2026, 12, '0102', '李四', 1)");
            ERPBOMS.FrmReport report = new ERPBOMS.FrmReport();
            try
            {
                Call(report, "SetView");
                // iYear and iMonth are private fields set through reflection, because
                // toolStripButton2_Click initialises the month they hold rather than a month
                // passed to it.
                typeof(ERPBOMS.FrmReport).GetField("iYear", Members).SetValue(report, 2026);
                typeof(ERPBOMS.FrmReport).GetField("iMonth", Members).SetValue(report, 12);
                Call(report, "toolStripButton2_Click", null, EventArgs.Empty);
                // Only row G2 of month 12 is taken out; the month-11 row G1 stays.
                Assert.Equal("G1", ((DataRow)Assert.Single(Rows("select ID from BIZ_GZ").Rows))["ID"]);
            }
            finally
            {
                report.Dispose();
            }
        }

        [Fact]
        public void PayReportCalculatesWithBlankAmountsAsNought()
        {
            UseLocalServer();
            // 各项扣款 is NULL and 应发工资 is 5000, so reading the blank as 0 gives 实发金额 = 5000 − 0 =
            // 5000. The PAYTYPE value is used exactly as given.
            Sql("INSERT INTO BIZ_GZ (ID, 年, 月, PAYTYPE, 姓名, 序号, 应发工资, 各项扣款) VALUES ('G1', 2026, 12, '9cc25437-6fc6-4391-a07a-9321f3142f4f', '张三', 1, 5000, NULL)");
            ERPBOMS.FrmReport report = new ERPBOMS.FrmReport();
            try
            {
                Call(report, "SetView");
                typeof(ERPBOMS.FrmReport).GetField("iYear", Members).SetValue(report, 2026);
                typeof(ERPBOMS.FrmReport).GetField("iMonth", Members).SetValue(report, 12);
                Call(report, "InitData", 2026, 12);
                // "计算完毕！" must be the only message that tb_Calu_Click shows.
                Assert.Equal(new[] { "计算完毕！" }, ReportTests.ClosingMessages(delegate { Call(report, "tb_Calu_Click", null, EventArgs.Empty); }));
                Assert.Equal(5000.0, Convert.ToDouble(Rows("select 实发金额 from BIZ_GZ").Rows[0][0]));
            }
            finally
            {
                report.Dispose();
            }
        }

        [Fact]
        public void PayReportKeepsItsMonthWhenAnotherMonthIsCancelled()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_GZ (ID, 年, 月, 姓名, 序号) VALUES ('G1', 2026, 12, '张三', 1)");
            ERPBOMS.FrmReport report = new ERPBOMS.FrmReport();
            try
            {
                Call(report, "SetView");
                typeof(ERPBOMS.FrmReport).GetField("iYear", Members).SetValue(report, 2026);
                typeof(ERPBOMS.FrmReport).GetField("iMonth", Members).SetValue(report, 12);
                Call(report, "InitData", 2026, 12);
                // Cancelling the period dialog must neither close the report nor change its month:
                // the report stays open and lbl_Date still reads 2026年12月.
                Assert.Empty(ReportTests.ClosingMessages(delegate { Call(report, "OthMonthToolStripButton_Click", null, EventArgs.Empty); }, delegate (Form f)
                {
                    if (f is ERPBOMS.FrmReportCond) f.DialogResult = DialogResult.Cancel;
                }));
                Assert.False(report.IsDisposed);
                Assert.Equal("2026年12月", ((Label)Field(report, "lbl_Date")).Text);
            }
            finally
            {
                report.Dispose();
            }
        }

        /// <summary>
        /// 打开业务，不选节点加一条空记录，再在节点下填一个字段加一条
        /// </summary>
        private static DataTable AddEmptyThenFilled(string BizID, string Table, string Field)
        {
            UseLocalServer();
            // The org row coded 01 is the tree node 工程部 used for the second add, and it is left
            // out of the rows returned.
            Sql("INSERT INTO BIZ_CDR_ORGINFO (ID, CODE, DEPNAME) VALUES ('O1', '01', '工程部')");
            ListMainForm screen = (ListMainForm)CallBiz(BizID);
            try
            {
                screen.Show();
                Application.DoEvents();
                string text = null;
                // The handler ignores other forms and waits while a message box is up. The first
                // time it sees an insert dialog, it marks Tag, types text into the Field control
                // when text is set, and presses 添加. On a later call for that same dialog it
                // presses 取消 to close it.
                Action<Form> answer = delegate (Form f)
                {
                    if (!(f is FrmInsertOrUpdate) || MessageShown()) return;
                    if (f.Tag != null)
                    {
                        Press(f, "取消");
                        return;
                    }
                    f.Tag = 1;
                    if (text != null) f.Controls.Find(Field, true)[0].Text = text;
                    Press(f, "添加");
                };
                // On the first add, text is still null, so nothing is typed and an empty record is
                // added with no node chosen.
                Assert.Equal(new[] { "添加成功!" }, ReportTests.ClosingMessages(screen.ShowAdd, answer));
                TreeNode node = Find(screen.treeView1.Nodes, "工程部");
                screen.treeView1_NodeMouseClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
                // The handler captures text, so setting it here makes the second add type 一号 into
                // the field.
                text = "一号";
                Assert.Equal(new[] { "添加成功!" }, ReportTests.ClosingMessages(screen.ShowAdd, answer));
            }
            finally
            {
                screen.Dispose();
            }
            // Field.Substring(3) drops the "ed_" prefix, so "ed_DEPNAME" orders by DEPNAME. SQLite
            // sorts NULL first in ascending order, which puts the empty record in row 0 and the
            // filled one in row 1.
            return Rows("select * from " + Table + " where ID <> 'O1' order by " + Field.Substring(3));
        }

        [Fact]
        public void UnitsAddWithFieldsEmptyAndFilled()
        {
            // The unit filled in under node 01 takes code 0101, the next code below it; the empty
            // unit has no CODE.
            DataTable rows = AddEmptyThenFilled("FA70B939-BCF3-4cc5-B69E-4ED33DE25881", "BIZ_CDR_ORGINFO", "ed_DEPNAME");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(DBNull.Value, rows.Rows[0]["CODE"]);
            Assert.Equal("一号", rows.Rows[1]["DEPNAME"]);
            Assert.Equal("0101", rows.Rows[1]["CODE"]);
        }

        [Fact]
        public void ProjectItemsAddWithFieldsEmptyAndFilled()
        {
            // The item filled in under node 01 records OFDEP 01, the node's code; the empty item
            // has none.
            DataTable rows = AddEmptyThenFilled("e4a7c1d0-0000-4000-8005-000000000001", "BIZ_CDR_PRJITEM", "ed_PRJNAME");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(DBNull.Value, rows.Rows[0]["OFDEP"]);
            Assert.Equal("一号", rows.Rows[1]["PRJNAME"]);
            Assert.Equal("01", rows.Rows[1]["OFDEP"]);
        }

        /// <summary>
        /// 报表列设计器：每个 增加 后键入的列名（Enter 结束），再按 修改；返回提示
        /// </summary>
        private static List<string> DesignColumns(params string[] Names)
        {
            ERPBOMS.frmReportDesign design = new ERPBOMS.frmReportDesign();
            design.Show();
            DataGridView grid = (DataGridView)Field(design, "dgvRptCols");
            foreach (string name in Names)
            {
                // cmdAdd_Click must leave the grid in edit mode, because EditingControl is used
                // right after it. ProcessDataGridViewKey with Enter then ends the edit as a key
                // press would, committing the typed name.
                Call(design, "cmdAdd_Click", null, EventArgs.Empty);
                grid.EditingControl.Text = name;
                Call(grid, "ProcessDataGridViewKey", new KeyEventArgs(Keys.Enter));
            }
            // The update's messages are returned so that each test can check whether it succeeded
            // or failed.
            List<string> shown = ReportTests.ClosingMessages(delegate { Call(design, "cmdUpdate_Click", null, EventArgs.Empty); });
            design.Close();
            return shown;
        }

        [Fact]
        public void ReportDesignerSavesNamesEndedWithEnter()
        {
            UseLocalServer();
            Assert.Equal(new[] { "报表编辑成功！" }, DesignColumns("Abc", "Def"));
            // After the two names are added, the column table holds 5 rows.
            Assert.Equal(5, Rows("select * from BIZ_OTH_RPTCOLS").Rows.Count);
        }

        [Fact]
        public void ReportDesignersRefusedUpdateChangesNothing()
        {
            UseLocalServer();
            // The second name is empty, so the update fails. BIZ_GZ also gets no Abc column, which
            // means the valid first name was not applied either.
            Assert.Equal(new[] { "报表编辑失败！" }, DesignColumns("Abc", ""));
            Assert.False(Rows("select * from BIZ_GZ").Columns.Contains("Abc"));
        }
    }
}
