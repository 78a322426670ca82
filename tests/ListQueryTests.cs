/*
 * Lists and cards as the start page opens them, on a copy of the template database in local-service
 * mode: 表内查询 (119's FrmSelectInSingleTable, here on 037 合同签订) narrows the list to a column, an
 * operator and a value picked in its dialog, and refuses a condition left empty; 040 单位员工注册 lists a
 * department after a row was deleted while one of its cells was being edited, and another department while
 * a cell is being edited; a table double-clicked in
 * 121 表关系's tree goes into the focused row and is saved; 063 卡片运行时 (人员卡片) files a record made
 * under a department with that department, and shows an empty list for a query that finds no one; 072 安全事故,
 * its list wider than its view, shows its last column with the scroll bar at its right end, and one column more
 * a click of its left arrow; 014 安全预案's row picked by its header is the current row; 121's 添加
 * with a cell editor open keeps the grid's columns and rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI.TreeListEdit;
using IS.VELVETO.WinUI.DataExpress.Editors;
using Xunit;
using static Cyroto.Tests.LocalServer;
using GridControl = IS.VELVETO.WinUI.DataExpress.Grid.GridControl;
using GridView = IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView;

namespace Cyroto.Tests
{
    /// <summary>
    /// Facts in one xUnit collection run one after another, which these need: UseLocalServer and
    /// CallBiz change the single static login context and client cache that every fact here shares.
    /// </summary>
    [Collection("Server")]
    public class ListQueryTests
    {
        /// <summary>
        /// 本地库上的部门 01 工程部及其员工张三、李四
        /// </summary>
        private static void TwoEmployees()
        {
            // Each fact starts on its own fresh copy of the template database, so rows inserted by
            // one fact are never seen by another.
            UseLocalServer();
            // OFDEP of each employee below holds this department's CODE '01', not its ID; the card
            // fact later expects exactly '01' in OFDEP.
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('b7c70000-0000-4000-8000-000000000001', '01', '工程部')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('b7c70000-0000-4000-8000-000000000011', '0101', '张三', '01')");
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('b7c70000-0000-4000-8000-000000000012', '0102', '李四', '01')");
        }

        /// <summary>
        /// Depth-first, parent before children, and returns the first node the predicate accepts,
        /// or null when none does. Unlike LocalServer.Find it takes a predicate, so a node can be
        /// matched on its Tag as well as its text.
        /// </summary>
        private static TreeNode Find(TreeNodeCollection Nodes, Func<TreeNode, bool> Match)
        {
            foreach (TreeNode n in Nodes)
            {
                if (Match(n)) return n;
                TreeNode found = Find(n.Nodes, Match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Yields every descendant control in pre-order: a control, then all of its children, then
        /// its next sibling. The parent itself is not yielded, and nothing is collected until the
        /// caller enumerates.
        /// </summary>
        private static IEnumerable<Control> All(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        private static void Press(ToolStrip Strip, string Text)
        {
            // Matches an item by its text or its tooltip and clicks the first one. First throws
            // when no item matches, so a renamed button fails the fact at once.
            Strip.Items.Cast<ToolStripItem>().First(i => i.Text == Text || i.ToolTipText == Text).PerformClick();
            // Lets queued messages run before the caller goes on, including work a handler posted
            // with BeginInvoke.
            Application.DoEvents();
        }

        /// <summary>
        /// 表内查询: the column picked in 指标选择器, 等于 picked from the operator list, the value typed;
        /// 确定 with the column left empty is refused first
        /// </summary>
        [Fact]
        public void QueryInTableNarrowsTheListToAPickedCondition()
        {
            TwoEmployees();
            // NAME of a contract holds the employee's CODE; CONTNUM values N1 and N2 are what the
            // query will tell apart.
            Sql("INSERT INTO BIZ_PSN_CONTSIGN (ID, NAME, CONTCODE, CONTNUM) VALUES ('b7c70000-0000-4000-8000-000000000021', '0101', 'HT01', 'N1')");
            Sql("INSERT INTO BIZ_PSN_CONTSIGN (ID, NAME, CONTCODE, CONTNUM) VALUES ('b7c70000-0000-4000-8000-000000000022', '0102', 'HT02', 'N2')");
            ListMainForm screen = null;
            ReportTests.ClosingMessages(delegate { screen = (ListMainForm)CallBiz("8e726bfb-07f1-44b2-b768-ce1e93976bf7"); screen.Show(); });
            try
            {
                screen.LoadAll();
                Application.DoEvents();
                // Both contracts are listed before the query, so the single row checked at the end
                // shows the list really was narrowed.
                Assert.Equal(2, screen.GetListData().Rows.Count);
                // The callback can see the query dialog more than once; this flag makes the script
                // below get posted only the first time.
                bool started = false;
                List<string> messages = ReportTests.ClosingMessages(delegate { Press(screen.MyToolStrip, "表内查询"); }, delegate (Form f)
                {
                    if (f is ColumnSelector)
                    {
                        // A ColumnSelector only comes up once the column button inside the
                        // condition is clicked by the script below; the node whose Selection text
                        // is CONTNUM is picked and the selector's button1 confirms it.
                        TreeView columns = (TreeView)Field(f, "treeView1");
                        columns.SelectedNode = Find(columns.Nodes, n => n.Tag is Selection && ((Selection)n.Tag).Text == "CONTNUM");
                        ((Button)Field(f, "button1")).PerformClick();
                    }
                    if (!(f is FrmSelectInSingleTable) || started) return;
                    started = true;
                    // Queues the script on the UI thread, so it runs after the callback has
                    // returned and the dialog's own loop is running.
                    f.BeginInvoke(new MethodInvoker(delegate
                    {
                        // Single also asserts that the dialog shows exactly one condition row.
                        SingleSelect condition = All(f).OfType<SingleSelect>().Single();
                        Button ok = All(f).OfType<SimpleButton>().First(b => b.Text == "确定");
                        // Pressed first with no column chosen, which must be refused with the one
                        // message asserted after the dialog closes.
                        ok.PerformClick();
                        // The first plain Button inside the button editor opens the
                        // ColumnSelector, which the branch above answers.
                        All(condition.buttonEdit1).OfType<Button>().First().PerformClick();
                        // IndexOf returns -1 when the list has no 等于, which would leave no
                        // operator selected.
                        condition.comboBoxEdit1.SelectedIndex = condition.comboBoxEdit1.Properties.Items.IndexOf("等于");
                        condition.bizCommonButtonEditor1.Text = "N2";
                        ok.PerformClick();
                        // When the second 确定 did not close the dialog with OK, Cancel closes it
                        // anyway so the modal call returns and the assertions below can report.
                        if (f.DialogResult != DialogResult.OK) f.DialogResult = DialogResult.Cancel;
                    }));
                });

                // Only the refusal message may appear; a successful query adds none.
                Assert.Equal(new[] { "表达式为空或者条件表达式有错误！" }, messages.ToArray());
                DataTable rows = screen.GetListData();
                // Select() with no filter returns all rows, so Single proves exactly the N2
                // contract is left.
                Assert.Equal("N2", Assert.Single(rows.Select())["CONTNUM"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 040: a number typed into 李四's row, the row deleted (删除选中行数据, Yes), then the department
        /// clicked again
        /// </summary>
        [Fact]
        public void StaffListShowsADepartmentAfterARowDeletedInEdit()
        {
            TwoEmployees();
            // CallBiz returns the screen unshown; Show and DoEvents let it build its tree and grid
            // first.
            Form screen = CallBiz("26c08f08-0e8b-4a33-b808-d40e8a791510");
            try
            {
                screen.Show();
                Application.DoEvents();
                TreeView tree = (TreeView)Field(screen, "treeView1");
                TreeNode dep = Find(tree.Nodes, n => n.Text == "工程部");
                // GetMethod with no binding flags finds only a public method; the handler is
                // invoked directly with the node instead of a real mouse click.
                MethodInfo click = screen.GetType().GetMethod("treeView1_NodeMouseClick");
                click.Invoke(screen, new object[] { tree, new TreeNodeMouseClickEventArgs(dep, MouseButtons.Left, 1, 0, 0) });
                // The grid control's Grid field is the DataGridView that actually shows the rows
                // and cells.
                DataGridView cells = (DataGridView)Field((GridControl)Field(screen, "gridControl1"), "Grid");
                // Single fails when the name is in no row or in more than one.
                int row = cells.Rows.Cast<DataGridViewRow>().Single(r => "李四".Equals(r.Cells["NAME"].Value)).Index;
                cells.Focus();
                cells.CurrentCell = cells.Rows[row].Cells["AGE"];
                // BeginEdit(true) opens the cell's editor with its text selected; the text typed
                // below is never committed, so the row is still in edit when it is deleted.
                cells.BeginEdit(true);
                cells.EditingControl.Text = "3";

                // The timer ticks on the UI thread whenever messages are pumped, including inside
                // the modal confirmation box. Every 200 ms it presses Yes, or OK on a message box
                // form.
                Timer yes = new Timer();
                yes.Interval = 200;
                yes.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        foreach (Button b in All(f).OfType<Button>().Where(b => b.Text == "Yes" || (b.Text == "OK" && f.GetType().FullName.Contains("MessageBox"))).ToList())
                            b.PerformClick();
                };
                yes.Start();
                // Stopped in finally so it cannot keep pressing buttons after the delete, or in
                // later facts.
                try { Press(((Cyroto.Client.BizUI.UIBase.DockBase)screen).MyToolStrip, "删除选中行数据"); }
                finally { yes.Stop(); }
                // The same department is clicked again so the list is reloaded from the database.
                click.Invoke(screen, new object[] { tree, new TreeNodeMouseClickEventArgs(dep, MouseButtons.Left, 1, 0, 0) });
                Application.DoEvents();

                // Only the other employee may remain, with no row left over from the deleted one.
                Assert.Equal(new object[] { "张三" }, cells.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["NAME"].Value).ToArray());
                // One row left in the table shows the delete reached the database, not just the
                // grid.
                Assert.Single(Rows("SELECT ID FROM BIZ_PSN_BASEINFO").Rows);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 040: a number typed into 李四's row of 工程部, then the department 财务部 (one employee) clicked
        /// </summary>
        [Fact]
        public void StaffListShowsAnotherDepartmentWhileARowIsInEdit()
        {
            TwoEmployees();
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('b7c70000-0000-4000-8000-000000000002', '02', '财务部')");
            // The second department has exactly one employee, so its list is easy to tell from the
            // first department's.
            Sql("INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('b7c70000-0000-4000-8000-000000000013', '0201', '王五', '02')");
            Form screen = CallBiz("26c08f08-0e8b-4a33-b808-d40e8a791510");
            try
            {
                screen.Show();
                Application.DoEvents();
                TreeView tree = (TreeView)Field(screen, "treeView1");
                MethodInfo click = screen.GetType().GetMethod("treeView1_NodeMouseClick");
                click.Invoke(screen, new object[] { tree, new TreeNodeMouseClickEventArgs(Find(tree.Nodes, n => n.Text == "工程部"), MouseButtons.Left, 1, 0, 0) });
                DataGridView cells = (DataGridView)Field((GridControl)Field(screen, "gridControl1"), "Grid");
                cells.Focus();
                // The edited cell is left uncommitted before the other department is clicked.
                cells.CurrentCell = cells.Rows.Cast<DataGridViewRow>().Single(r => "李四".Equals(r.Cells["NAME"].Value)).Cells["AGE"];
                cells.BeginEdit(true);
                cells.EditingControl.Text = "3";

                click.Invoke(screen, new object[] { tree, new TreeNodeMouseClickEventArgs(Find(tree.Nodes, n => n.Text == "财务部"), MouseButtons.Left, 1, 0, 0) });
                Application.DoEvents();

                // The list must be the new department's single employee, with no row kept from the
                // department under edit.
                Assert.Equal(new object[] { "王五" }, cells.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["NAME"].Value).ToArray());
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 121 表关系: 添加 a row, focus its SECONDTBL, double-click the table BIZ_PSN_BASEINFO in the tree, 保存列表数据
        /// </summary>
        [Fact]
        public void RelationTreeDoubleClickFilesTheTableName()
        {
            UseLocalServer();
            ListMainForm screen = (ListMainForm)CallBiz("ecc04158-dae5-479d-b297-b3c5c4123c4f");
            try
            {
                screen.Show();
                // ShowAdd adds a blank row to the relation list.
                screen.ShowAdd();
                Application.DoEvents();
                GridView view = (GridView)Field(screen, "gridView1");
                // Handle 0 is the added row, and SECONDTBL is focused because the tree
                // double-click writes into the focused cell.
                view.FocusedRowHandle = 0;
                view.FocusedColumn = view.Columns["SECONDTBL"];
                // Requiring TypeFlag "@TABLENAME" picks the table node itself rather than any
                // other node with the same text.
                TreeNode table = Find(screen.treeView1.Nodes, n => n.Tag is Selection && ((Selection)n.Tag).TypeFlag == "@TABLENAME" && ((Selection)n.Tag).Text == "BIZ_PSN_BASEINFO");
                screen.treeView1.SelectedNode = table;
                List<string> messages = ReportTests.ClosingMessages(delegate
                {
                    // OnNodeMouseDoubleClick is protected on TreeView, so reflection raises the
                    // NodeMouseDoubleClick event as a real double-click would.
                    typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(screen.treeView1, new object[] { new TreeNodeMouseClickEventArgs(table, MouseButtons.Left, 2, 0, 0) });
                    Press(screen.MyToolStrip, "保存列表数据");
                });

                // The save must report success with exactly this one message.
                Assert.Equal(new[] { "更新成功!" }, messages.ToArray());
                // Single proves the saved row is the only relation in the table, carrying the
                // table name from the tree.
                Assert.Equal("BIZ_PSN_BASEINFO", ((DataRow)Assert.Single(Rows("SELECT SECONDTBL FROM SYS_TBLRELAION").Rows))["SECONDTBL"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 063 人员卡片: 工程部 chosen in the tree, 新增, code and name typed, 保存
        /// </summary>
        [Fact]
        public void CardRecordMadeUnderADepartmentCarriesIt()
        {
            TwoEmployees();
            // The card screen is not shown; DoEvents lets it finish loading its tree and card.
            Form screen = CallBiz("64032A7B-A223-4552-A275-723901996B0C");
            try
            {
                Application.DoEvents();
                TreeView tree = (TreeView)Field(screen, "treeView1");
                // The department is selected before a record is made, so the new record can take
                // it from the tree.
                tree.SelectedNode = Find(tree.Nodes, n => n.Text == "工程部");
                ToolStrip strip = ((Cyroto.Client.BizUI.UIBase.DockBase)screen).MyToolStrip;
                // Toolbar items are pressed by position: the first one makes a new record, the
                // second saves it, so reordering the toolbar changes what these lines press.
                strip.Items[0].PerformClick();
                Control card = (Control)Field(screen, "cardControl");
                // Card editors are named "TABLE.COLUMN"; the indexer finds only direct children
                // and returns null otherwise.
                card.Controls["BIZ_PSN_BASEINFO.CODE"].Text = "0103";
                card.Controls["BIZ_PSN_BASEINFO.NAME"].Text = "王五";
                strip.Items[1].PerformClick();

                // The saved employee must carry the selected department's CODE '01'.
                Assert.Equal("01", ((DataRow)Assert.Single(Rows("SELECT OFDEP FROM BIZ_PSN_BASEINFO WHERE CODE = '0103'").Rows))["OFDEP"]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 063 人员卡片: 全部显示, then 查询 with a condition no one meets
        /// </summary>
        [Fact]
        public void CardQueryFindingNoOneShowsAnEmptyList()
        {
            TwoEmployees();
            Form screen = CallBiz("64032A7B-A223-4552-A275-723901996B0C");
            try
            {
                screen.Show();
                Application.DoEvents();
                Cyroto.Client.BizUI.UIBase.DockBase card = (Cyroto.Client.BizUI.UIBase.DockBase)screen;
                // Click presses every toolbar item with that text.
                Click(card, "全部显示");
                Application.DoEvents();
                // Assert.Empty requires that the query shows no message at all, even though it
                // finds nothing.
                Assert.Empty(ReportTests.ClosingMessages(delegate { Click(card, "查询"); }, delegate (Form f)
                {
                    SelectDialog dialog = f as SelectDialog;
                    // The dialog's Tag marks it as handled, so the condition is set and confirmed
                    // only once.
                    if (dialog == null || dialog.Tag != null) return;
                    dialog.Tag = 1;
                    // No employee has code 'ZZZ'; the two inserted codes are 0101 and 0102.
                    dialog.ConditonStr = "BIZ_PSN_BASEINFO.CODE = 'ZZZ'";
                    dialog.button1_Click(null, EventArgs.Empty);
                }));
                // The grid must show zero rows rather than keep the list loaded by 全部显示.
                Assert.Equal(0, ((Cyroto.Client.BizUIS.Controls.GridControl)Field(screen, "gridControl")).Grid_View.RowCount);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 072 安全事故: two accidents listed (加载全部数据) in a list wider than its view, the scroll bar dragged to its right end
        /// </summary>
        [Fact]
        public void AccidentListScrolledToTheRightEndShowsItsLastColumn()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_SAF_ACCIDENT (ID, OFCTCT, STEP, TYPE) VALUES ('b7c70000-0000-4000-8000-000000000031', '01', 'StepOne', 'Fire')");
            Sql("INSERT INTO BIZ_SAF_ACCIDENT (ID, OFCTCT, STEP, TYPE) VALUES ('b7c70000-0000-4000-8000-000000000032', '01', 'StepTwo', 'Fall')");
            ListMainForm screen = null;
            ReportTests.ClosingMessages(delegate { screen = (ListMainForm)CallBiz("4A137AF5-00DE-4425-BAE3-3AB8069C46DE"); screen.Show(); });
            try
            {
                screen.LoadAll();
                Application.DoEvents();
                DataGridView grid = (DataGridView)Field(Field(screen, "gridControl1"), "Grid");
                // HorizontalScrollBar is a non-public property of DataGridView, read through
                // reflection.
                ScrollBar bar = (ScrollBar)typeof(DataGridView).GetProperty("HorizontalScrollBar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
                // A visible bar shows the columns are wider than the grid's view.
                Assert.True(bar.Visible);
                // Maximum - LargeChange + 1 is the highest value a drag can reach; for Maximum 999
                // and LargeChange 400 it is 600.
                bar.Value = bar.Maximum - bar.LargeChange + 1;
                // Setting Value alone raises no Scroll event; OnScroll raises it as a thumb drag
                // would.
                Call(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, bar.Value, ScrollOrientation.HorizontalScroll));
                // TYPE is expected to be the last column; its right edge must lie inside the
                // grid's client width.
                Assert.True(grid.GetColumnDisplayRectangle(grid.Columns["TYPE"].Index, false).Right <= grid.ClientSize.Width);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 072 安全事故: an accident listed, two columns widened, the scroll bar at its right end, then its left arrow
        /// clicked back to its left end
        /// </summary>
        [Fact]
        public void AccidentListScrolledBackLeftShowsOneColumnMoreAClick()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_SAF_ACCIDENT (ID, OFCTCT, STEP, TYPE) VALUES ('b7c70000-0000-4000-8000-000000000031', '01', 'StepOne', 'Fire')");
            ListMainForm screen = null;
            ReportTests.ClosingMessages(delegate { screen = (ListMainForm)CallBiz("4A137AF5-00DE-4425-BAE3-3AB8069C46DE"); screen.Show(); });
            try
            {
                screen.LoadAll();
                Application.DoEvents();
                DataGridView grid = (DataGridView)Field(Field(screen, "gridControl1"), "Grid");
                // Widening two columns to 400 makes the list wide enough that several clicks are
                // needed to get back to the left end.
                grid.Columns["STEP"].Width = grid.Columns["TYPE"].Width = 400;
                Application.DoEvents();
                ScrollBar bar = (ScrollBar)typeof(DataGridView).GetProperty("HorizontalScrollBar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(grid);
                bar.Value = bar.Maximum - bar.LargeChange + 1;
                Call(bar, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, bar.Value, ScrollOrientation.HorizontalScroll));
                // Visible columns in collection order, against which each step is checked.
                List<DataGridViewColumn> shown = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).ToList();
                // HitTest just past the row headers, 5 pixels down, gives the first column shown
                // at the left; the loop runs until that is the first visible column.
                for (int first = shown.IndexOf(grid.Columns[grid.HitTest(grid.RowHeadersWidth + 2, 5).ColumnIndex]); first > 0; )
                {
                    // SmallDecrement is the same step a click on the left arrow takes; Call looks
                    // for it on the bar's type and its base types.
                    Call(bar, "SmallDecrement");
                    Application.DoEvents();
                    // Each click must show exactly one column more on the left: with the fourth
                    // visible column leftmost, the third must be leftmost after the click.
                    Assert.Equal(shown[--first].Name, grid.Columns[grid.HitTest(grid.RowHeadersWidth + 2, 5).ColumnIndex].Name);
                }
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 014 安全预案: two plans listed (加载全部数据), the second one's row header clicked
        /// </summary>
        [Fact]
        public void PlanPickedByItsRowHeaderIsTheCurrentRow()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_SAF_COUNTERPLANE (ID, CODE, NAME) VALUES ('b7c70000-0000-4000-8000-000000000041', '0001', 'PlanOne')");
            Sql("INSERT INTO BIZ_SAF_COUNTERPLANE (ID, CODE, NAME) VALUES ('b7c70000-0000-4000-8000-000000000042', '0002', 'PlanTwo')");
            ListMainForm screen = null;
            ReportTests.ClosingMessages(delegate { screen = (ListMainForm)CallBiz("95976341-BF51-4205-992F-04200A0B6C16"); screen.Show(); });
            try
            {
                screen.LoadAll();
                Application.DoEvents();
                DataGridView grid = (DataGridView)Field(Field(screen, "gridControl1"), "Grid");
                // The display rectangle of the second row gives its vertical position.
                System.Drawing.Rectangle row = grid.GetRowDisplayRectangle(1, false);
                // x 5 falls inside the row header, so this is a header click on the second row,
                // raised through the protected OnMouseDown.
                Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, row.Y + 5, 0));
                // Assert.Same requires the screen's current row to be the very DataRow bound to
                // the second grid row.
                Assert.Same(((DataRowView)grid.Rows[1].DataBoundItem).Row, Call(screen, "GetCurrentDataRow"));
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 121 表关系: 添加, EXPRESSION's button editor opened, 添加 again
        /// </summary>
        [Fact]
        public void RelationAddWithAnEditorOpenKeepsTheGrid()
        {
            UseLocalServer();
            ListMainForm screen = (ListMainForm)CallBiz("ecc04158-dae5-479d-b297-b3c5c4123c4f");
            try
            {
                screen.Show();
                Press(screen.MyToolStrip, "添加");
                DataGridView grid = (DataGridView)Field(Field(screen, "gridControl1"), "Grid");
                // The EXPRESSION cell is made current and its editor opened before the second 添加.
                grid.CurrentCell = grid.Rows[0].Cells["EXPRESSION"];
                grid.BeginEdit(true);
                Press(screen.MyToolStrip, "添加");
                // Both added rows must be listed and EXPRESSION must still be visible after 添加
                // with an editor open.
                Assert.Equal(2, grid.Rows.Count);
                Assert.True(grid.Columns["EXPRESSION"].Visible);
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
