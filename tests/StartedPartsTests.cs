/*
 * Parts run as the program starts them: 061's personnel screens from their
 * start-page rows (人员列表 adds a person under the department chosen; 人员档案's 快速添加 opens the card
 * screen, whose personnel card shows the person's sub-tables and files a new row under his code, whose 工资报表
 * shows a month's pay and opens its 报表设计, where 增加 and 修改 make pay columns, and whose 人员登记表 shows the
 * person chosen); a
 * template whose class is 052's Templet signs its data and takes the signature off again, and one whose
 * class is 116's TempletSuperAction fills its sheet from its super action (输出); 试验数据's query dialog
 * narrows the list (an empty one lists all), and a template double-clicked in its tree lists its records;
 * 116's program logs in, shows 试验数据's screen and ends when it is closed;
 * and a pay base filed in 061's 薪资基础数据 is the row 067's 薪资管理 lists under the person.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Dialogs;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, never in parallel. These tests
    /// therefore do not overlap with others that change the same local service data.
    /// </summary>
    [Collection("Server")]
    public class StartedPartsTests
    {
        /// <summary>
        /// Returns the first open form of type T, or null if there is none. Screens opened by
        /// CallBiz or by a toolbar click are looked up this way.
        /// </summary>
        private static T Shown<T>() where T : Form
        {
            foreach (Form f in Application.OpenForms)
                if (f is T) return (T)f;
            return null;
        }

        /// <summary>
        /// Clicks every item whose text matches, not just the first one. If nothing matches,
        /// nothing happens.
        /// </summary>
        private static void Click(ToolStrip Strip, string Text)
        {
            foreach (ToolStripItem item in Strip.Items)
                if (item.Text == Text) item.PerformClick();
        }

        /// <summary>
        /// Raises a node double-click by invoking TreeView's protected OnNodeMouseDoubleClick with
        /// a two-click event. DoEvents then runs any posted messages before the caller checks the
        /// result.
        /// </summary>
        private static void DoubleClick(TreeView Tree, TreeNode Node)
        {
            // SelectedNode is set to the same node, for handlers that read the selection rather
            // than the event's node.
            Tree.SelectedNode = Node;
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Tree, new object[] { new TreeNodeMouseClickEventArgs(Node, MouseButtons.Left, 2, 0, 0) });
            Application.DoEvents();
        }

        /// <summary>
        /// Returns the DataTable bound to the screen's gridControl1 field. The cast throws if the
        /// data source is anything else.
        /// </summary>
        private static DataTable List(object Screen)
        {
            object grid = Field(Screen, "gridControl1");
            return (DataTable)grid.GetType().GetProperty("DataSource").GetValue(grid, null);
        }

        /// <summary>
        /// Seeds department 01 and person 0101 in it (OFDEP 01). The tests below find them by these
        /// codes and names.
        /// </summary>
        private static void Staff()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D1', '01', '工程部')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('P1', '0101', '张三', '01')");
        }

        /// <summary>
        /// 模板（类为 ViewDll/ViewClass）及其一张表单：B2 为签名区，表单的超级动作列出工程类别
        /// </summary>
        private static void Template(string ViewDll, string ViewClass)
        {
            // Seeds site S01, project sort 01 under it, sheet s1 of sort 01, and template m1 that
            // joins them and names the class to open.
            Sql("INSERT INTO SYS_USERSITE (ID, SCST, SCSV, SITENAME) VALUES ('u1', 'S01', '0', '本地')");
            Sql("INSERT INTO BIZ_CDS_PRJSORT (ID, CODE, PRJSORT, SCST) VALUES ('p1', '01', '路基', 'S01')");
            CellControl design = new CellControl();
            // The design is a 4 by 4 sheet. The @Sign tag at row 1, column 1 (B2) marks the
            // signature area that the Templet test signs.
            design.CellActiveSheet.RowCount = 4;
            design.CellActiveSheet.ColumnCount = 4;
            cellUtility.AddSheetTagItem(design.CellActiveSheet, 1, 1, "@Sign", "1");
            // 超级动作如表单设计器（LayoutBase）那样经其对话框设置
            DataTable super = new DataTable("t");
            foreach (string c in new string[] { "sSql", "BeginCell", "RowCount", "EndCol", "GroupFieldName" })
                super.Columns.Add(c);
            super.Columns.Add("Para", typeof(byte[]));
            DataRow action = super.NewRow();
            // The real dialog fills the action row, so the row carries whatever that dialog
            // writes, including the Para bytes. The table only needs the columns it sets.
            using (Cyroto.Client.BizUI.CellDialogs.ZhanYB.frmSuperAction dialog = new Cyroto.Client.BizUI.CellDialogs.ZhanYB.frmSuperAction(action))
            {
                List<TextBox> boxes = new List<TextBox>();
                // Text boxes are taken in Controls order, so index 0 is the query, index 1 the
                // start cell A3, and index 2 a row count of 1.
                foreach (Control c in dialog.Controls)
                    if (c is TextBox) boxes.Add((TextBox)c);
                boxes[0].Text = "SELECT CODE, PRJSORT FROM BIZ_CDS_PRJSORT";
                boxes[1].Text = "A3";
                boxes[2].Text = "1";
                Call(dialog, "btnOK_Click", null, EventArgs.Empty);
            }
            cellUtility.AddSheetTagItem(design.CellActiveSheet, action, "@SuperAction");
            // The where 1 <> 1 query returns no rows but gives a table with the sheet's columns.
            // The new row, whose EXPRESSION is the design's CellData, is added to it.
            DataTable sheet = Rows("select ID, CODE, MODE, PRJSORT, EXPRESSION from BIZ_CDR_PRJSHEET where 1 <> 1");
            sheet.TableName = "BIZ_CDR_PRJSHEET";
            sheet.Rows.Add("s1", "S1", "压实度记录", "01", design.CellData);
            Agent.CallService("Cyroto.BO.LoginBO.dll", "Update", sheet);
            // VIEWDLL and VIEWCLASS choose the class a new data form of this template opens with,
            // and New is used to check that type.
            Sql("INSERT INTO BIZ_CDR_PRJMODE (ID, CODE, MODE, PRJSORT, SHEETID, SCST, VIEWDLL, VIEWCLASS) VALUES ('m1', 'M1', '压实度模板', '01', 's1', 'S01', '" + ViewDll + "', '" + ViewClass + "')");
        }

        /// <summary>
        /// 在数据管理台的树上选中模板，新建：按模板的类打开
        /// </summary>
        private static DataManager.TempletBasic New(Form Manager)
        {
            // Show and DoEvents let the manager load its tree before treeView1 is read.
            Manager.Show();
            Application.DoEvents();
            TreeView tree = (TreeView)Field(Manager, "treeView1");
            tree.ExpandAll();
            // With the template node selected, @New opens a form; it is not returned by the call,
            // so it is looked up among the open forms. This yields null if no TempletBasic opened.
            tree.SelectedNode = Find(tree.Nodes, "压实度模板");
            ((DataManager.DataManageBasic)Manager).Excute("@New");
            return Shown<DataManager.TempletBasic>();
        }

        [Fact]
        public void PersonnelScreensOpenFromTheirRowsAndTheListAddsUnderTheDepartment()
        {
            Staff();
            // Each start-page row id is paired by index with the screen type it must open.
            string[] biz = { "e4a40000-0000-4000-8000-000000000001", "e4a40000-0000-4000-8000-000000000002", "e4a40000-0000-4000-8000-000000000003" };
            Type[] screens = { typeof(ERPBOMS.frmPsnGrid), typeof(ERPBOMS.frmPsnManyGrid), typeof(ERPBOMS.frmDepManyGrid) };
            for (int i = 0; i < biz.Length; i++)
            {
                CallBiz(biz[i]);
                Form screen = null;
                foreach (Form f in Application.OpenForms)
                    if (f.GetType() == screens[i]) screen = f;
                Assert.NotNull(screen);
                // Only the list screen, at index 0, gets the add check. With 工程部 selected, New
                // files a person under department 01, so there are two people there together with
                // the one seeded.
                if (i == 0)
                {
                    ERPBOMS.frmPsnGrid list = (ERPBOMS.frmPsnGrid)screen;
                    TreeView tree = (TreeView)Field(list, "treeView1");
                    tree.Nodes[0].ExpandAll();
                    tree.SelectedNode = Find(tree.Nodes, "工程部");
                    list.New();
                    Assert.Equal(2, Rows("SELECT ID FROM BIZ_PSN_BASEINFO WHERE OFDEP = '01'").Rows.Count);
                }
                // Each screen is disposed before the next row is called, so the type search finds
                // only the new one.
                screen.Dispose();
            }
        }

        [Fact]
        public void PersonnelCardOfQuickAddShowsTheSubTablesAndFilesARowUnderThePerson()
        {
            Staff();
            // This qualification row carries the person's code 0101 in NAME, so it shows on that
            // person's card.
            Sql("INSERT INTO BIZ_PSN_SPVSQUALINFO (ID, NAME, RECNUM, QUALNAME) VALUES ('Q1', '0101', '0', '监理工程师')");
            CallBiz("e4a40000-0000-4000-8000-000000000002");
            ERPBOMS.frmPsnManyGrid grid = Shown<ERPBOMS.frmPsnManyGrid>();
            Click(grid.MyToolStrip, "快速添加");
            ERPBOMS.frmPsnManyCard card = Shown<ERPBOMS.frmPsnManyCard>();
            try
            {
                Assert.Equal("人员档案", card.Text);
                card.GridTree.Nodes[0].ExpandAll();
                // Double-clicking the department fills the card screen's list with its people,
                // which gives @OPEN a row to open.
                DoubleClick(card.GridTree, Find(card.GridTree.Nodes, "工程部"));
                string shown = null;
                // The card form is handled when it comes up. Tag limits the handler to one pass,
                // which reads, adds and confirms.
                ReportTests.ClosingMessages(delegate { Call(card, "ExcuteCommand", "@OPEN"); }, delegate (Form f)
                {
                    if (!(f is ERPBOMS.frmCards) || f.Tag != null) return;
                    f.Tag = 1;
                    TabControl pages = (TabControl)f.Controls[0];
                    // Tab index 5 is the qualification sub-table, and its first row is the one
                    // inserted above. A second row is added with its own QUALNAME, and 确定 saves
                    // it.
                    DataTable qual = (DataTable)((DataGridView)pages.TabPages[5].Controls[0]).DataSource;
                    shown = pages.TabPages[5].Text + ":" + qual.Rows[0]["QUALNAME"];
                    qual.Rows.Add(qual.NewRow());
                    qual.Rows[1]["QUALNAME"] = "造价工程师";
                    foreach (Control c in f.Controls[1].Controls)
                        if (c.Text == "确定") ((Button)c).PerformClick();
                });
                Assert.Equal("监理资质:监理工程师", shown);
                // The new row must be filed with the person's code 0101 in NAME, like the row that
                // was inserted.
                Assert.Equal("0101", Rows("SELECT NAME FROM BIZ_PSN_SPVSQUALINFO WHERE QUALNAME = '造价工程师'").Rows[0][0]);
            }
            finally
            {
                card.Dispose();
                grid.Dispose();
            }
        }

        [Fact]
        public void PersonnelCardOpensThePersonOfTheRowChosenInTheSortedList()
        {
            Staff();
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('P2', '0102', '李四', '01')");
            CallBiz("e4a40000-0000-4000-8000-000000000002");
            ERPBOMS.frmPsnManyGrid grid = Shown<ERPBOMS.frmPsnManyGrid>();
            Click(grid.MyToolStrip, "快速添加");
            ERPBOMS.frmPsnManyCard card = Shown<ERPBOMS.frmPsnManyCard>();
            try
            {
                card.GridTree.Nodes[0].ExpandAll();
                DoubleClick(card.GridTree, Find(card.GridTree.Nodes, "工程部"));
                // Sorting CODE in descending order puts 0102 at view row 0, while 0101 stays first
                // in the table. Focus is moved to row 1 and back to 0, so opening by table
                // position instead of view position would show the wrong person.
                card.gridControl.Grid_View.Columns["CODE"].SortOrder = IS.VELVETO.WinUI.DataExpress.ColumnSortOrder.Descending;
                card.gridControl.Grid_View.FocusedRowHandle = 1;
                card.gridControl.Grid_View.FocusedRowHandle = 0;
                string opened = null;
                ReportTests.ClosingMessages(delegate { Call(card, "ExcuteCommand", "@OPEN"); }, delegate (Form f)
                {
                    if (!(f is ERPBOMS.frmCards) || opened != null) return;
                    // The card keeps the person's row in its table field, and that row's NAME
                    // tells whose card was opened.
                    opened = ((DataTable)Field(f, "table")).Rows[0]["NAME"].ToString();
                    f.Close();
                });
                Assert.Equal("李四", opened);
            }
            finally
            {
                card.Dispose();
                grid.Dispose();
            }
        }

        /// <summary>
        /// 人员档案 → 快速添加 → 工资报表（角色 000），月份 2026/Month；Act 在报表打开后执行
        /// </summary>
        private static void PayReport(string Month, Action<ERPBOMS.FrmReport> Act)
        {
            // 工资报表只给角色 000
            string role = ClientLoginInfos.ClientLoginInfo.UserRoleCode;
            // The previous role is restored in finally, so setting it to 000 here does not carry
            // over into other tests.
            ClientLoginInfos.ClientLoginInfo.UserRoleCode = "000";
            CallBiz("e4a40000-0000-4000-8000-000000000002");
            ERPBOMS.frmPsnManyGrid grid = Shown<ERPBOMS.frmPsnManyGrid>();
            Click(grid.MyToolStrip, "快速添加");
            ERPBOMS.frmPsnManyCard card = Shown<ERPBOMS.frmPsnManyCard>();
            try
            {
                bool shown = false;
                ReportTests.ClosingMessages(delegate { Click(card.MyToolStrip, "工资报表"); }, delegate (Form f)
                {
                    // When the period dialog comes up, year 2026 and the given month are filled in
                    // and the dialog is accepted.
                    ERPBOMS.FrmReportCond period = f as ERPBOMS.FrmReportCond;
                    if (period != null)
                    {
                        period.dud_Year.Value = 2026;
                        period.cmb_Month.Text = Month;
                        period.DialogResult = DialogResult.OK;
                    }
                    // 报表在其 Load（选月份）之后才有数据
                    if (f is ERPBOMS.FrmReport && ((ERPBOMS.FrmReport)f).dt != null && !shown)
                    {
                        // Act runs once, on the first report whose dt has been loaded; shown
                        // guards against running it again.
                        shown = true;
                        Act((ERPBOMS.FrmReport)f);
                        f.Close();
                    }
                });
                // If the report never got data, Act was never called and this assertion fails.
                Assert.True(shown);
            }
            finally
            {
                ClientLoginInfos.ClientLoginInfo.UserRoleCode = role;
                card.Dispose();
                grid.Dispose();
            }
        }

        [Fact]
        public void PayReportOfQuickAddShowsTheMonthsPay()
        {
            Staff();
            // Seeds one pay row for person 0101 in November 2026. PayReport("11") must show
            // exactly this row.
            Sql("INSERT INTO BIZ_GZ (ID, 年, 月, 人员编码, 姓名, 机构编码, 部门_编号, 序号) VALUES ('G1', 2026, 11, '0101', '张三', '01', '01', 1)");
            DataTable shown = null;
            PayReport("11", delegate (ERPBOMS.FrmReport f) { shown = f.dt; });
            Assert.Equal("张三", ((DataRow)Assert.Single(shown.Rows))["姓名"]);
        }

        [Fact]
        public void PayReportsDesignButtonOpensTheColumnDesigner()
        {
            Staff();
            Form designer = null;
            PayReport("12", delegate (ERPBOMS.FrmReport f)
            {
                // Act runs while the report is still open. Clicking 报表设计 must bring up
                // frmReportDesign, which is closed as soon as it is seen.
                ReportTests.ClosingMessages(delegate { Click((ToolStrip)Field(f, "toolStrip1"), "报表设计"); },
                    delegate (Form d) { if (d is ERPBOMS.frmReportDesign) { designer = d; d.Close(); } });
            });
            Assert.NotNull(designer);
        }

        [Fact]
        public void ReportDesignersAddGivesOneRowWithItsIdForTheColumnTyped()
        {
            UseLocalServer();
            // The designer is opened on its own, without going through a report.
            ERPBOMS.frmReportDesign design = new ERPBOMS.frmReportDesign();
            design.Show();
            DataGridView grid = (DataGridView)Field(design, "dgvRptCols");
            foreach (string name in new[] { "基本工资", "应发合计" })
            {
                // Each add starts editing a new row. The typed name goes into the editing control,
                // and the type column is set to 数字 before the next add.
                Call(design, "cmdAdd_Click", null, EventArgs.Empty);
                grid.EditingControl.Text = name;
                grid.CurrentCell = grid.CurrentRow.Cells["coltype"];
                grid.CurrentCell.Value = "数字";
            }
            // Saving must show exactly one success message and give BIZ_GZ one column for each
            // name typed.
            List<string> shown = ReportTests.ClosingMessages(delegate { Call(design, "cmdUpdate_Click", null, EventArgs.Empty); });
            design.Close();
            Assert.Equal(new[] { "报表编辑成功！" }, shown);
            DataTable gz = Rows("SELECT * FROM BIZ_GZ");
            Assert.True(gz.Columns.Contains("基本工资") && gz.Columns.Contains("应发合计"));
        }

        [Fact]
        public void PersonRegisterOfQuickAddShowsThePersonChosen()
        {
            Staff();
            CallBiz("e4a40000-0000-4000-8000-000000000002");
            ERPBOMS.frmPsnManyGrid grid = Shown<ERPBOMS.frmPsnManyGrid>();
            Click(grid.MyToolStrip, "快速添加");
            ERPBOMS.frmPsnManyCard card = Shown<ERPBOMS.frmPsnManyCard>();
            // The register is a control inside another form. It is located as the first control of
            // an open form after the toolbar click.
            Cyroto.Client.Report.frmReportEdit register = null;
            try
            {
                card.GridTree.Nodes[0].ExpandAll();
                DoubleClick(card.GridTree, Find(card.GridTree.Nodes, "工程部"));
                Click(card.MyToolStrip, "人员登记表");
                foreach (Form f in Application.OpenForms)
                    if (f.Controls.Count > 0 && f.Controls[0] is Cyroto.Client.Report.frmReportEdit)
                        register = (Cyroto.Client.Report.frmReportEdit)f.Controls[0];
                Assert.Equal("示例公司人员登记表", register.FindForm().Text);
                // It must show the person focused once the department's list is loaded. B2 holds
                // that person's name.
                Assert.Equal("张三", register.ctlCell.CellActiveSheet.Cells["B2"].Text);
            }
            finally
            {
                // register stays null if it was never found, so a form is closed only when one was
                // found.
                if (register != null) register.FindForm().Close();
                card.Dispose();
                grid.Dispose();
            }
        }

        [Fact]
        public void TemplateOfClassTempletSignsItsDataAndTakesTheSignatureOff()
        {
            UseLocalServer();
            // The login details are set directly. The signature stores UserTrueName as its
            // SIGNATORY.
            ClientLoginInfos.ClientLoginInfo.UserName = "admin";
            ClientLoginInfos.ClientLoginInfo.UserRoleCode = "01";
            ClientLoginInfos.ClientLoginInfo.UserTrueName = "张三";
            // 签名时角色的签名级别为 1；签名只能由级别更高者删除
            Sql("INSERT INTO SYS_SIGNLEVER (ID, ROLECODE, SIGNLEVEL) VALUES ('l1', '01', '1')");
            // Role 01 starts at sign level 1 for signing; the level is raised to 2 before the
            // signature is removed.
            Template("DataManagerMix.dll", "DataManagerMix.Templet");
            Form mix = CallBiz("7a1d0c2e-0000-4000-8005-000000000001");
            DataManager.TempletBasic data = New(mix);
            try
            {
                Assert.IsType<DataManagerMix.Templet>(data);
                // Cell (1, 1) is B2, the @Sign area set by Template, and signing acts on the
                // active cell.
                data.Cell.CellActiveSheet.SetActiveCell(1, 1);
                Click(data.MyToolStrip, "签名");
                // Save brings up DlgSaveBasic, and its OK is pressed once. No message may be
                // shown.
                Assert.Empty(ReportTests.ClosingMessages(data.Save, delegate (Form f)
                {
                    DlgSaveBasic dialog = f as DlgSaveBasic;
                    if (dialog == null || dialog.Tag != null) return;
                    dialog.Tag = 1;
                    dialog.btnOk_Click(null, EventArgs.Empty);
                }));
                Assert.Equal("张三", Rows("SELECT SIGNATORY FROM BIZ_CDR_DATASIGN WHERE CELLROW = 1 AND CELLCOLUMN = 1").Rows[0][0]);
                data.Dispose();

                // 级别为 2 时在列表中双击这条数据：按模板的类打开，签名在，删除签名后保存
                Sql("UPDATE SYS_SIGNLEVER SET SIGNLEVEL = '2'");
                ((ListMainForm)mix).LoadAll();
                // The list control wraps a DataGridView. The cursor is placed 5 pixels inside the
                // first row's second cell, so the double-click lands on that record.
                Control grid = (Control)Field(mix, "gridControl1");
                DataGridView rows = null;
                foreach (Control c in grid.Controls)
                    if (c is DataGridView) rows = (DataGridView)c;
                Cursor.Position = rows.PointToScreen(rows.GetCellDisplayRectangle(1, 0, false).Location + new System.Drawing.Size(5, 5));
                string signed = null;
                bool edited = false;
                Assert.Empty(ReportTests.ClosingMessages(delegate
                {
                    // The double-click must reopen the record with the template's class.
                    // FrmInsertOrUpdate appearing instead would set edited.
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(rows, new object[] { EventArgs.Empty });
                    data = Shown<DataManagerMix.Templet>();
                    signed = data.Cell.CellActiveSheet.Cells[1, 1].Text;
                    data.Cell.CellActiveSheet.SetActiveCell(1, 1);
                    Click(data.MyToolStrip, "删除签名");
                    data.Save();
                }, delegate (Form f)
                {
                    if (!(f is FrmInsertOrUpdate)) return;
                    edited = true;
                    f.Close();
                }));
                Assert.False(edited);
                Assert.Equal("张三", signed);
                // After 删除签名 and Save, the signature row is still there, but its SIGNATORY is
                // empty.
                Assert.Equal("", Rows("SELECT SIGNATORY FROM BIZ_CDR_DATASIGN WHERE CELLROW = 1 AND CELLCOLUMN = 1").Rows[0][0]);
            }
            finally
            {
                // data refers to whichever form was opened last, either the first one or the one
                // opened by the double-click.
                if (data != null) data.Dispose();
                mix.Dispose();
            }
        }

        [Fact]
        public void TemplateOfClassTempletSuperActionOutputsItsQuery()
        {
            UseLocalServer();
            Template("DataManager.exe", "DataManager.TempletSuperAction");
            Form test = CallBiz("1347CB9E-315B-4390-B0CB-29F1F1712897");
            DataManager.TempletBasic data = New(test);
            try
            {
                Assert.IsType<DataManager.TempletSuperAction>(data);
                // 输出 runs the super action. Its rows start at A3 (row index 2), with CODE in
                // column 0 and PRJSORT in column 1.
                Click(data.MyToolStrip, "输出");
                Assert.Equal("01", data.Cell.CellActiveSheet.Cells[2, 0].Text);
                Assert.Equal("路基", data.Cell.CellActiveSheet.Cells[2, 1].Text);
            }
            finally
            {
                data.Dispose();
                test.Dispose();
            }
        }

        [Fact]
        public void TemplateDoubleClickedInTheTreeListsItsRecords()
        {
            UseLocalServer();
            Template("DataManager.exe", "DataManager.TempletSuperAction");
            // Of the two data rows, only t1 belongs to template m1, so double-clicking the
            // template must list t1 alone.
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, CODE, DATANAME, PRJMODE) VALUES ('t1', '1', '压实度', 'm1')");
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, CODE, DATANAME, PRJMODE) VALUES ('t2', '2', '含水率', 'm2')");
            Form test = CallBiz("1347CB9E-315B-4390-B0CB-29F1F1712897");
            try
            {
                test.Show();
                Application.DoEvents();
                TreeView tree = (TreeView)Field(test, "treeView1");
                tree.ExpandAll();
                DoubleClick(tree, Find(tree.Nodes, "压实度模板"));
                Assert.Equal("t1", ((DataRow)Assert.Single(List(test).Rows))["ID"]);
            }
            finally
            {
                test.Dispose();
            }
        }

        [Fact]
        public void TestDataListsWhatItsQueryDialogAsksAndAllForAnEmptyQuery()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, CODE, DATANAME) VALUES ('t1', '1', '压实度')");
            Sql("INSERT INTO BIZ_CDR_PRJDATA (ID, CODE, DATANAME) VALUES ('t2', '2', '含水率')");
            DataManager.DataManageBasic screen = (DataManager.DataManageBasic)CallBiz("1347CB9E-315B-4390-B0CB-29F1F1712897");
            try
            {
                screen.Show();
                Application.DoEvents();
                // The first search asks for 含水率 and must list one row; the empty search must list
                // both rows. 含水率 is present both times.
                foreach (string name in new string[] { "含水率", "" })
                {
                    // @Search brings up SearchForm. The name field is filled in and btnSearch is
                    // pressed, and Tag keeps this to one answer per search.
                    ReportTests.ClosingMessages(delegate { screen.Excute("@Search"); }, delegate (Form f)
                    {
                        if (!(f is DataManager.SearchForm) || f.Tag != null) return;
                        f.Tag = 1;
                        f.Controls.Find("editorDataName", true)[0].Text = name;
                        ((Button)f.Controls.Find("btnSearch", true)[0]).PerformClick();
                    });
                    DataTable list = List(screen);
                    Assert.Equal(name == "" ? 2 : 1, list.Rows.Count);
                    Assert.Single(list.Select("DATANAME = '含水率'"));
                }
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// Runs a program's Main, each form it shows passed to answer; a program that shows nothing would run on, so
        /// its loop is ended after a while.
        /// </summary>
        internal static void RunProgram(MethodInfo main, Action<Form> answer)
        {
            Timer stop = new Timer();
            stop.Interval = 20000;
            // The timer stops itself before ending the loop, so it fires at most once.
            stop.Tick += delegate { stop.Stop(); Application.ExitThread(); };
            stop.Start();
            ReportTests.ClosingMessages(delegate { Application.DoEvents(); main.Invoke(null, null); }, answer);
            stop.Stop();
        }

        [Fact]
        public void TestDataProgramShowsItsScreenAndEndsWhenItIsClosed()
        {
            UseLocalServer();
            // The assembly's entry point is invoked with no arguments, so its Main must take no
            // parameters.
            MethodInfo main = typeof(DataManager.DataManageBasic).Assembly.EntryPoint;
            string shown = null;
            RunProgram(main, delegate (Form f)
            {
                Cyroto.Client.StartAgent.LoginDialog login = f as Cyroto.Client.StartAgent.LoginDialog;
                if (login != null && login.Tag == null)
                {
                    login.Tag = 1;
                    login.com_User.Text = "admin";
                    // OK is clicked through BeginInvoke, so it runs on a later message after the
                    // login form is up, not inside the handler.
                    login.BeginInvoke((MethodInvoker)delegate { Call(login, "button_OK_Click", null, EventArgs.Empty); });
                }
                if (!(f is DataManager.DataManageBasic)) return;
                shown = f.Text;
                f.Close();
            });
            // The title of 试验数据's screen is checked. Closing the screen ends the program's loop,
            // and Main returns.
            Assert.Equal("新建试验", shown);
        }

        [Fact]
        public void PayBaseFiledIn061IsTheRow067ListsUnderThePerson()
        {
            Staff();
            // In 061's pay base screen, the person is selected, a row is added, 3000 is entered at
            // cell row 4, column 2, and the row is saved.
            CallBiz("E85F1B02-3445-4286-87EA-5C1343DEE9A8");
            ERPBOMS.frmPayBase payBase = Shown<ERPBOMS.frmPayBase>();
            TreeView tree = (TreeView)Field(payBase, "treeView1");
            tree.Nodes[0].ExpandAll();
            tree.SelectedNode = Find(tree.Nodes, "张三");
            Click(payBase.MyToolStrip, "添加");
            payBase.Cell.CellActiveSheet.Cells[4, 2].Value = "3000";
            Click(payBase.MyToolStrip, "保存");
            payBase.Dispose();
            // Rows[0][0] throws if no pay row was filed, so the test stops before 067 is checked.
            object filed = Rows("SELECT ID FROM BIZ_PSN_PAYSTRUCT WHERE NAME = '0101' AND BASEWAGE = '3000'").Rows[0][0];

            ListMainForm pay = (ListMainForm)CallBiz("D046B292-6DC3-4d26-8392-265B7D5C99FF");
            try
            {
                pay.Show();
                Application.DoEvents();
                TreeView people = (TreeView)Field(pay, "treeView1");
                people.ExpandAll();
                // Double-clicking the person in 067's tree lists that person's pay rows. The first
                // row must be the one filed in 061.
                DoubleClick(people, Find(people.Nodes, "张三"));
                DataTable list = List(pay);
                Assert.Equal(filed, list.Rows[0]["ID"]);
            }
            finally
            {
                pay.Dispose();
            }
        }
    }
}
