/*
 * The 人事管理 screens as the start page opens them (Agent.CallBiz with the node's business ID): 续签合同提醒
 * (123) rebuilds its list over a contract whose employee is not filed and, as 待签合同提醒 (059) does, lists the staff of
 * a department at the last code level; 合同签订 (037) saves a grid row only
 * with the employee chosen in the tree; 监理资格信息表 (021) lists its columns; 薪资发放记录 (043) and 薪资调整变动表
 * (022) copy the pay rows into their tables (043 also those 067 filed without IFRECORD), list the person double-clicked
 * and file one row a double-click; 单位员工注册 (040) lists a
 * department's staff and files a new one under it, seen by the screens that read OFDEP, and repaints a photo
 * without keeping each copy; 薪资管理 (067)
 * saves an edit typed into its grid and shows all its columns with the grid scrolled to the right; 单位培训计划 (008) lists and files a department's plans.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;
using GridControl = IS.VELVETO.WinUI.DataExpress.Grid.GridControl;

namespace Cyroto.Tests
{
    /// <summary>
    /// Sharing the Server collection makes xUnit run these tests one at a time with the other
    /// classes of that collection, which matters because every test here writes rows through the
    /// same service.
    /// </summary>
    [Collection("Server")]
    public class PersonnelPayAndContractsTests
    {
        /// <summary>
        /// NonPublic is included so reflection reaches private designer fields such as gridControl1
        /// and protected members such as ProcessDialogKey, OnNodeMouseDoubleClick, OnScroll and
        /// HorizontalScrollBar.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Sends one SQL statement to the LoginBO service's ExcuteCommand, and the result is
        /// discarded, so a failing statement shows up only if the service itself throws.
        /// </summary>
        private static void Sql(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        /// <summary>
        /// 本地库上一个部门（01）及其员工张三（0101）
        /// </summary>
        private static void OneEmployee()
        {
            UseLocalServer();
            // The department's CODE is '01' and its ID is 'D01'. The employee's OFDEP holds the
            // code, and the tests later expect '01' in the DEP and OFDEP columns.
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D01', '01', '工程部')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('P1', '0101', '张三', '01')");
        }

        /// <summary>
        /// Type.GetField with NonPublic does not return private fields declared on a base class, so
        /// the loop climbs from the runtime type through each base type. It returns the value from
        /// the first type that declares the name, or null when no type in the chain does.
        /// </summary>
        private static object Field(object Target, string Name)
        {
            for (Type t = Target.GetType(); t != null; t = t.BaseType)
                if (t.GetField(Name, Members) != null) return t.GetField(Name, Members).GetValue(Target);
            return null;
        }

        /// <summary>
        /// Builds the arguments a tree raises for a left-button click on the node Find returns for
        /// Text. Clicks is 1 for the single-click handlers and 2 for the double-click handlers, and
        /// the location is left at 0,0.
        /// </summary>
        private static TreeNodeMouseClickEventArgs Click(TreeView Tree, string Text, int Clicks)
        {
            return new TreeNodeMouseClickEventArgs(Find(Tree.Nodes, Text), MouseButtons.Left, Clicks, 0, 0);
        }

        /// <summary>
        /// 打开业务（打开时的提示框关掉）
        /// </summary>
        private static ListMainForm Open(string BizID)
        {
            ListMainForm screen = null;
            // Show runs inside the same delegate as CallBiz, so prompts raised while the form
            // loads are closed as well and cannot block the test.
            ReportTests.ClosingMessages(delegate { screen = (ListMainForm)CallBiz(BizID); screen.Show(); });
            return screen;
        }

        [Fact]
        public void ContractRenewalOpensOverAContractWhoseEmployeeIsNotFiled()
        {
            OneEmployee();
            Sql("INSERT INTO BIZ_PSN_CONTSIGN (ID, NAME, CONTCODE) VALUES ('C1', '0101', 'HT01')");
            // C2 has an empty NAME, which makes it a contract whose employee is not filed. Opening
            // the screen must still rebuild the list over it.
            Sql("INSERT INTO BIZ_PSN_CONTSIGN (ID, NAME, CONTCODE) VALUES ('C2', '', 'HT02')");
            ListMainForm screen = Open("a456549c-494e-4d2e-aec2-0feddc8a504e");
            try
            {
                // The table is rebuilt when the screen opens. Ordering by CONTNUM puts HT01 first,
                // which takes DEP '01' from 张三's OFDEP, and HT02 second with an empty DEP.
                DataTable rows = Rows("SELECT NAME, DEP, CONTNUM FROM BIZ_OTH_CONTCONTINUE ORDER BY CONTNUM");
                Assert.Equal(2, rows.Rows.Count);
                Assert.Equal("01", rows.Rows[0]["DEP"]);
                Assert.Equal("", rows.Rows[1]["DEP"]);
                // The handler is called directly with a double-click on 工程部, and the contract of
                // its employee 0101 is expected as the first listed row.
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, Click(screen.treeView1, "工程部", 2));
                Assert.Equal("HT01", screen.GetListData().Rows[0]["CONTNUM"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void ContractRenewalListsTheStaffOfADepartmentAtTheLastCodeLevel()
        {
            OneEmployee();
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D0101', '0101', '一队')");
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D010101', '010101', '一班')");
            // Department codes grow by two digits per level (01, 0101, 010101). 李四 is filed only
            // under the deepest level, 一班.
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('P2', '0102', '李四', '010101')");
            Sql("INSERT INTO BIZ_PSN_CONTSIGN (ID, NAME, CONTCODE) VALUES ('C1', '0101', 'HT01')");
            Sql("INSERT INTO BIZ_PSN_CONTSIGN (ID, NAME, CONTCODE) VALUES ('C2', '0102', 'HT02')");
            ListMainForm screen = Open("a456549c-494e-4d2e-aec2-0feddc8a504e");
            try
            {
                // Double-clicking 一班 must list exactly one contract, HT02 of 李四. 张三's HT01 belongs
                // to department 01 and must not appear.
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, Click(screen.treeView1, "一班", 2));
                Assert.Equal("HT02", ((DataRow)Assert.Single(screen.GetListData().Rows))["CONTNUM"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void ContractReminderListsTheStaffOfADepartmentAtTheLastCodeLevel()
        {
            OneEmployee();
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D0101', '0101', '一队')");
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D010101', '010101', '一班')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('P2', '0102', '李四', '010101')");
            ListMainForm screen = Open("78b52bf0-fbdf-4651-bb3f-b83975676fef");
            try
            {
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, Click(screen.treeView1, "一班", 2));
                // This screen lists employees rather than contracts, so NAME holds the employee
                // code 0102 of 李四.
                Assert.Equal("0102", ((DataRow)Assert.Single(screen.GetListData().Rows))["NAME"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 按表格的 + 加一行，在该行的合同编号格里输入并离开，返回提示
        /// </summary>
        private static string[] AddGridRow(ListMainForm Screen, string ContractNumber)
        {
            // The grid control keeps its DataGridView in the private field Grid, so the cell steps
            // below work on that inner view.
            GridControl grid = (GridControl)Field(Screen, "gridControl1");
            DataGridView cells = (DataGridView)Field(grid, "Grid");
            return ReportTests.ClosingMessages(delegate
            {
                ((Button)Field(grid.EmbeddedNavigator.Buttons.Append, "Face")).PerformClick();
                // The appended row is taken as the last one, and editing starts in its CONTNUM
                // cell.
                cells.CurrentCell = cells.Rows[cells.Rows.Count - 1].Cells["CONTNUM"];
                cells.BeginEdit(true);
                cells.EditingControl.Text = ContractNumber;
                // Marking the cell dirty makes the typed text count as a change. The Tab that
                // follows then leaves the cell and commits it, as pressing Tab would.
                // ProcessDialogKey is protected, hence the reflection.
                cells.NotifyCurrentCellDirty(true);
                typeof(DataGridView).GetMethod("ProcessDialogKey", Members).Invoke(cells, new object[] { Keys.Tab });
            }).ToArray();
        }

        [Fact]
        public void ContractSigningSavesAGridRowOnlyWithItsEmployee()
        {
            OneEmployee();
            ListMainForm screen = Open("8e726bfb-07f1-44b2-b768-ce1e93976bf7");
            try
            {
                GridControl grid = (GridControl)Field(screen, "gridControl1");
                // With no employee chosen in the tree, the + button must only show this prompt.
                // The next assertion checks that no row was added.
                Assert.Equal(new[] { "请先在左边的树上选择员工！" }, ReportTests.ClosingMessages(((Button)Field(grid.EmbeddedNavigator.Buttons.Append, "Face")).PerformClick).ToArray());
                Assert.Empty(((DataTable)grid.DataSource).Rows);

                // A single click on 张三 chooses the employee. After that, adding a row shows no
                // prompt and files one contract with NAME set to the code 0101.
                screen.treeView1_NodeMouseClick(screen.treeView1, Click(screen.treeView1, "张三", 1));
                Assert.Empty(AddGridRow(screen, "N2"));
                DataRow row = (DataRow)Assert.Single(Rows("SELECT NAME, CONTNUM FROM BIZ_PSN_CONTSIGN").Rows);
                Assert.Equal("0101", row["NAME"]);
                Assert.Equal("N2", row["CONTNUM"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void QualificationListShowsTheColumnsItNames()
        {
            OneEmployee();
            // JIAOJDEP and JTBZJNUM are the columns checked in the listed row, so the list must
            // carry them through.
            Sql("INSERT INTO BIZ_PSN_SPVSQUAL (ID, NAME, JIAOJREGDATE, JIAOJDEP, JTBZJNUM) VALUES ('Q1', '0101', '2026-01-01', '交通部', 'J9')");
            ListMainForm screen = Open("4261d400-464b-4a65-97e4-84235f426db3");
            try
            {
                DataRow row = (DataRow)Assert.Single(screen.GetListData().Rows);
                Assert.Equal("交通部", row["JIAOJDEP"]);
                Assert.Equal("J9", row["JTBZJNUM"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 一条审批过、未发放的薪资记录
        /// </summary>
        private static void ApprovedPay()
        {
            // IFAPPROVED 1 with IFRECORD 0 is the case the pay screens copy. REALWAGE 3000,
            // YEARMONTH 2026-12 and WAGETABLE '职员' are the values the tests expect in the copied
            // rows.
            Sql("INSERT INTO BIZ_PSN_PAYSTRUCT (ID, NAME, IFAPPROVED, IFRECORD, REALWAGE, RECNUM, YEARMONTH, POSTGRADE, POSTADD, WAGETABLE, WAGEGRADE, BASEWAGE, QUALIADD) " +
                "VALUES ('S1', '0101', 1, 0, 3000, 0, '2026-12', '三级', 500, '职员', 3, 2000, 300)");
        }

        [Fact]
        public void PayoutRecordsTheApprovedPayAndListsThePersonDoubleClicked()
        {
            OneEmployee();
            ApprovedPay();
            ListMainForm screen = Open("47b16554-ed58-4902-b2d4-cca08a5af0b8");
            try
            {
                // Opening the screen alone files the payout. It is expected to carry NAME,
                // REALWAGE and YEARMONTH from the pay row and a non-empty SENDDATE.
                DataRow paid = (DataRow)Assert.Single(Rows("SELECT NAME, REALWAGE, RECNUM, YEARMONTH, SENDTYPE, SENDDATE FROM BIZ_PSN_PAYOUT").Rows);
                Assert.Equal("0101", paid["NAME"]);
                Assert.Equal(3000m, Convert.ToDecimal(paid["REALWAGE"]));
                Assert.Equal("2026-12", paid["YEARMONTH"]);
                Assert.NotEqual("", paid["SENDDATE"]);
                // IFRECORD is read through ToString, so the check passes whether the column comes
                // back as a number or as text. After the copy it must be 1.
                Assert.Equal("1", Rows("SELECT IFRECORD FROM BIZ_PSN_PAYSTRUCT").Rows[0][0].ToString());

                // The table already holds the copied row before this double-click. The list for 张三
                // is expected to show two rows with the bank, sum and cash columns.
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, Click(screen.treeView1, "张三", 2));
                DataTable shown = screen.GetListData();
                Assert.Equal(2, shown.Rows.Count);
                Assert.True(shown.Columns.Contains("BANKNUM") && shown.Columns.Contains("WAGESUM") && shown.Columns.Contains("CASH"));
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void WageChangeRecordsThePayAndListsThePersonDoubleClicked()
        {
            OneEmployee();
            ApprovedPay();
            ListMainForm screen = Open("d84037af-43bc-4880-be6f-137df91c6b53");
            try
            {
                // Both CHGTOCLASS and REALYCLASS are expected to take the pay row's WAGETABLE
                // value '职员', and CHANGEDATE must be set.
                DataRow change = (DataRow)Assert.Single(Rows("SELECT NAME, RECNUM, CHGTOCLASS, REALYCLASS, CHANGEDATE FROM BIZ_PSN_WAGECHANGE").Rows);
                Assert.Equal("0101", change["NAME"]);
                Assert.Equal("职员", change["CHGTOCLASS"]);
                Assert.Equal("职员", change["REALYCLASS"]);
                Assert.NotEqual(DBNull.Value, change["CHANGEDATE"]);

                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, Click(screen.treeView1, "张三", 2));
                Assert.Equal(2, screen.GetListData().Rows.Count);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void OneDoubleClickOnAPersonFilesOneRowInWageChangeAndPayout()
        {
            OneEmployee();
            // 薪资调整变动表（022）与薪资发放记录（043），各自的表
            string[,] screens = { { "d84037af-43bc-4880-be6f-137df91c6b53", "BIZ_PSN_WAGECHANGE" }, { "47b16554-ed58-4902-b2d4-cca08a5af0b8", "BIZ_PSN_PAYOUT" } };
            for (int i = 0; i < 2; i++)
            {
                ListMainForm screen = Open(screens[i, 0]);
                try
                {
                    // 如鼠标双击：经树的双击事件
                    typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", Members).Invoke(screen.treeView1, new object[] { Click(screen.treeView1, "张三", 2) });
                    // Raising the event runs every handler attached to it. Assert.Single then
                    // checks that one double-click on 张三 leaves exactly one row for 0101 in that
                    // screen's table.
                    Assert.Single(Rows("SELECT ID FROM " + screens[i, 1] + " WHERE NAME = '0101'").Rows);
                }
                finally
                {
                    screen.Dispose();
                }
            }
        }

        [Fact]
        public void PayoutCopiesTheApprovedPayThatCameWithoutItsRecordedFlag()
        {
            OneEmployee();
            // 薪资管理（067）的表格不带 IFRECORD 列，它存的行不写这一列
            Sql("INSERT INTO BIZ_PSN_PAYSTRUCT (ID, NAME, IFAPPROVED, REALWAGE, RECNUM, YEARMONTH) VALUES ('S1', '0101', 1, 3000, 0, '2026-12')");
            // The copy happens while the screen opens, so opening and disposing it at once is
            // enough. The pay row's IFRECORD is NULL here, and it must still be copied.
            Open("47b16554-ed58-4902-b2d4-cca08a5af0b8").Dispose();
            Assert.Equal("0101", ((DataRow)Assert.Single(Rows("SELECT NAME FROM BIZ_PSN_PAYOUT").Rows))["NAME"]);
        }

        [Fact]
        public void StaffRegisterListsADepartmentAndFilesANewEmployeeUnderIt()
        {
            OneEmployee();
            // CallBiz is kept as a plain Form here, so its handlers are reached by name through
            // reflection. GetMethod without flags finds only public methods.
            Form screen = CallBiz("26c08f08-0e8b-4a33-b808-d40e8a791510");
            try
            {
                screen.Show();
                TreeView tree = (TreeView)Field(screen, "treeView1");
                MethodInfo click = screen.GetType().GetMethod("treeView1_NodeMouseClick");
                // A single click on 工程部 shows that department's staff in the grid, so 张三 is the
                // only row.
                click.Invoke(screen, new object[] { tree, Click(tree, "工程部", 1) });
                DataTable shown = (DataTable)((GridControl)Field(screen, "gridControl1")).DataSource;
                Assert.Equal("张三", ((DataRow)Assert.Single(shown.Rows))["NAME"]);

                // The register menu item files the new employee under the selected node. The test
                // therefore expects OFDEP '01' for 李四.
                tree.SelectedNode = Find(tree.Nodes, "工程部");
                bool added = false;
                // The callback ignores every form except the insert dialog, and does nothing while
                // a message box is open so the box is closed first. The first time it fills
                // ed_NAME and posts a click on 添加. After that it posts 取消.
                string[] messages = ReportTests.ClosingMessages(delegate { screen.GetType().GetMethod("注册新员工ToolStripMenuItem_Click").Invoke(screen, new object[] { null, EventArgs.Empty }); }, delegate (Form f)
                {
                    if (!(f is FrmInsertOrUpdate)) return;
                    foreach (Form o in Application.OpenForms)
                        if (o.GetType().FullName.Contains("MessageBox")) return;
                    foreach (Control c in f.Controls)
                        if (c is Button && c.Text.StartsWith(added ? "取消" : "添加"))
                            f.BeginInvoke(new MethodInvoker(((Button)c).PerformClick));
                    if (!added) f.Controls.Find("ed_NAME", true)[0].Text = "李四";
                    added = true;
                }).ToArray();
                Assert.Equal(new[] { "添加成功!" }, messages);
                Assert.Equal("01", Rows("SELECT OFDEP FROM BIZ_PSN_BASEINFO WHERE NAME = '李四'").Rows[0][0]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 单位员工注册 (040): a 2000×2000 photo in a picture column (MEMO shown as PICTURE) painted ten times
        /// </summary>
        [Fact]
        public void StaffRegisterRepaintsAPhotoWithoutKeepingACopyEachTime()
        {
            OneEmployee();
            // Showing MEMO of BIZ_PSN_BASEINFO as PICTURE makes the grid draw the column's bytes
            // as an image.
            Sql("UPDATE SYS_COLUMNS SET DISPTYPE = 'PICTURE' WHERE TABLENAME = 'BIZ_PSN_BASEINFO' AND COLNAME = 'MEMO'");
            Form screen = CallBiz("26c08f08-0e8b-4a33-b808-d40e8a791510");
            try
            {
                byte[] photo;
                using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(2000, 2000))
                    photo = Cyroto.Common.Encoder.Images.SaveImage(picture, System.Drawing.Imaging.ImageFormat.Png);
                using (System.Drawing.Bitmap cell = new System.Drawing.Bitmap(100, 100))
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(cell))
                {
                    System.Diagnostics.Process self = System.Diagnostics.Process.GetCurrentProcess();
                    long before = self.WorkingSet64;
                    // The same PNG bytes are painted into a 100×100 cell ten times, as ten
                    // repaints of one photo.
                    for (int i = 0; i < 10; i++)
                        screen.GetType().GetMethod("gridView1_CustomDrawCell").Invoke(screen, new object[] { null, new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventArgs(g,
                            new System.Drawing.Rectangle(0, 0, 100, 100), 0, new IS.VELVETO.WinUI.DataExpress.Grid.Columns.GridColumn() { FieldName = "MEMO" }, photo, "", new IS.VELVETO.WinUI.DataExpress.Common.ViewStyle()) });
                    // Process caches its figures until Refresh, so without this call WorkingSet64
                    // would still hold the earlier value.
                    self.Refresh();
                    // At 4 bytes per pixel, one decoded 2000×2000 image is 16,000,000 bytes (about
                    // 15 MiB). Ten kept copies would pass the 100 MiB limit, but one or two would
                    // not. The failure message shows the growth in bytes.
                    Assert.True(self.WorkingSet64 - before < 100L * 1024 * 1024, (self.WorkingSet64 - before).ToString());
                }
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void PayStructureSavesAnEditTypedIntoItsGrid()
        {
            OneEmployee();
            Sql("INSERT INTO BIZ_PSN_PAYSTRUCT (ID, NAME, IFAPPROVED, IFRECORD, REALWAGE, RECNUM, YEARMONTH) VALUES ('S1', '0101', 0, 0, 3000, 0, '2026-12')");
            ListMainForm screen = Open("D046B292-6DC3-4d26-8392-265B7D5C99FF");
            try
            {
                // BindGrid fills the grid before its DataSource table is edited, as a user typing
                // into the cell would.
                screen.BindGrid();
                DataTable rows = (DataTable)((GridControl)Field(screen, "gridControl1")).DataSource;
                rows.Rows[0]["BASEWAGE"] = "2500";
                // SaveUpdate is expected to report one saved row, and BASEWAGE is then expected to
                // read back as the string '2500'.
                Assert.Equal(1, screen.SaveUpdate());
                Assert.Equal("2500", Rows("SELECT BASEWAGE FROM BIZ_PSN_PAYSTRUCT").Rows[0][0]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void PayStructureShowsAllColumnsScrolledToTheRight()
        {
            OneEmployee();
            Sql("INSERT INTO BIZ_PSN_PAYSTRUCT (ID, NAME, IFAPPROVED, IFRECORD, REALWAGE, RECNUM, YEARMONTH) VALUES ('S1', '0101', 0, 0, 3000, 0, '2026-12')");
            ListMainForm screen = Open("D046B292-6DC3-4d26-8392-265B7D5C99FF");
            try
            {
                // 表格的横向滚动条拖到最右，再显示全部数据列
                GridControl grid = (GridControl)Field(screen, "gridControl1");
                DataGridView view = (DataGridView)Field(grid, "Grid");
                // HorizontalScrollBar is a protected property of DataGridView, so it is read
                // through reflection.
                ScrollBar bar = (ScrollBar)typeof(DataGridView).GetProperty("HorizontalScrollBar", Members).GetValue(view);
                // Maximum minus LargeChange is the highest value a user can drag the thumb to.
                bar.Value = bar.Maximum - bar.LargeChange;
                // Setting Value does not raise Scroll, so OnScroll is invoked with a
                // thumb-position event to let the grid react as it would to a drag.
                typeof(ScrollBar).GetMethod("OnScroll", Members).Invoke(bar, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, bar.Value, ScrollOrientation.HorizontalScroll) });
                screen.ShowAllColumns();
                // Drawing to a bitmap forces a paint of the grid with its columns shown while it
                // is scrolled right.
                using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(grid.Width, grid.Height))
                    grid.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, grid.Width, grid.Height));
                Assert.True(view.Columns["IFAPPROVED"].Visible);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void TrainingPlanListsAndFilesADepartmentsPlans()
        {
            OneEmployee();
            Sql("INSERT INTO BIZ_DEP_TRAINPLAN (ID, DEPNAME, TRAINNAME) VALUES ('T1', '01', '安全培训')");
            // T2 belongs to '02', a department that is not filed, so it must stay out of the 工程部
            // list.
            Sql("INSERT INTO BIZ_DEP_TRAINPLAN (ID, DEPNAME, TRAINNAME) VALUES ('T2', '02', '技术培训')");
            ListMainForm screen = Open("8ce3f444-40cd-4ae0-92b0-c45dba2d67e9");
            try
            {
                // A click is delivered before the double-click, as the tree raises them on a real
                // double-click.
                screen.treeView1_NodeMouseClick(screen.treeView1, Click(screen.treeView1, "工程部", 1));
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, Click(screen.treeView1, "工程部", 2));
                Assert.Equal("安全培训", ((DataRow)Assert.Single(screen.GetListData().Rows))["TRAINNAME"]);

                bool added = false;
                // The same dialog callback as the staff register is used: it fills ed_TRAINNAME,
                // adds, then cancels. The new plan must be filed with DEPNAME '01', the code of
                // the clicked department.
                string[] messages = ReportTests.ClosingMessages(screen.ShowAdd, delegate (Form f)
                {
                    if (!(f is FrmInsertOrUpdate)) return;
                    foreach (Form o in Application.OpenForms)
                        if (o.GetType().FullName.Contains("MessageBox")) return;
                    foreach (Control c in f.Controls)
                        if (c is Button && c.Text.StartsWith(added ? "取消" : "添加"))
                            f.BeginInvoke(new MethodInvoker(((Button)c).PerformClick));
                    if (!added) f.Controls.Find("ed_TRAINNAME", true)[0].Text = "质量培训";
                    added = true;
                }).ToArray();
                Assert.Equal(new[] { "添加成功!" }, messages);
                Assert.Equal("01", Rows("SELECT DEPNAME FROM BIZ_DEP_TRAINPLAN WHERE TRAINNAME = '质量培训'").Rows[0][0]);
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
