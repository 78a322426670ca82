/*
 * The base screens and the spreadsheet host: a CallBiz screen docks into the main window's layout
 * when one is cached, and the spreadsheet control keeps its sheets through CellData and lets a
 * toolbar handler take over an action. An HR screen (050, a frmPersonParty) lists the rows of the
 * employees under a department and saves a row added to its grid; a list screen deletes a row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Cyroto.Bases.ControlBases;
using Cyroto.Client.BizUI;
using Cyroto.Client.ReportTools;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;

namespace Cyroto.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which these need because they share
    /// ClientLoginInfos and the cache.
    /// </summary>
    [Collection("Server")]
    public class BaseScreensTests
    {
        /// <summary>
        /// 在模板库的副本上走本地服务；合同事项表不在模板库里，这里建出来并放一个部门、三行记录
        /// </summary>
        private static void UseLocalServerWithContracts()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Each call copies the template database to a new file named by a fresh GUID, so rows
            // inserted by one test never show up in another.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            File.Copy(Path.Combine(Path.Combine(dir, "Module"), "CyrotoModule.db"), file);
            // Points the shared login context at the copied SQLite file, so the inserts below and
            // the tests' counts go to that file.
            AppContext ctx = ClientLoginInfos.ClientLoginInfo;
            ctx.ISSCLocal = true;
            ctx.ISLocalService = true;
            ctx.LocalStartPath = dir.TrimEnd('/', '\\');
            ctx.DataAdapterType = "SQLITE";
            ctx.DataBaseType = "SQLITE";
            ctx.DataSource = file;
            ctx.DataISIntegrated = "False";
            ctx.DataISAttach = "False";
            // There is one department with code 01. The names 0101 and 0102 start with that code
            // and 0201 does not, so the screen lists 3 rows in all and 2 under the department, as
            // the first test asserts.
            Sql("INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D01', '01', '工程部')");
            Sql("INSERT INTO BIZ_PSN_CONTMATTER (ID, NAME, CONTNUM) VALUES ('M1', '0101', 'HT-1')");
            Sql("INSERT INTO BIZ_PSN_CONTMATTER (ID, NAME, CONTNUM) VALUES ('M2', '0102', 'HT-2')");
            Sql("INSERT INTO BIZ_PSN_CONTMATTER (ID, NAME, CONTNUM) VALUES ('M3', '0201', 'HT-3')");
        }

        private static void Sql(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        /// <summary>
        /// The caller's text becomes the WHERE clause as it stands. If the service gives back no
        /// DataTable, t is null and reading Rows throws.
        /// </summary>
        private static int Count(string where)
        {
            DataTable t = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "SELECT ID FROM BIZ_PSN_CONTMATTER WHERE " + where) as DataTable;
            return t.Rows.Count;
        }

        /// <summary>
        /// The contract-matter screen of 050 with its grid's rows in reach.
        /// </summary>
        public class ContmatterScreen : Cyroto.Client.PersonContmatter.PersonContmatterForm
        {
            /// <summary>
            /// Null when the grid is bound to something other than a DataTable.
            /// </summary>
            public DataTable Rows { get { return gridControl1.DataSource as DataTable; } }
        }

        /// <summary>
        /// Searches depth-first, checking each node before its children, and returns the first node
        /// whose Selection tag has the code. It returns null when no node matches.
        /// </summary>
        private static TreeNode FindByCode(TreeNodeCollection nodes, string code)
        {
            foreach (TreeNode n in nodes)
            {
                Cyroto.Client.Selection s = n.Tag as Cyroto.Client.Selection;
                if (s != null && s.Code == code) return n;
                TreeNode found = FindByCode(n.Nodes, code);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void PersonPartyScreenListsTheDepartmentsRowsAndSavesAnAddedRow()
        {
            UseLocalServerWithContracts();
            ContmatterScreen screen = new ContmatterScreen();
            try
            {
                screen.Show();
                // Before any department is chosen, all three seeded rows are listed.
                Assert.Equal(3, screen.Rows.Rows.Count);

                TreeNode dep = FindByCode(screen.treeView1.Nodes, "01");
                // Calls the handler directly with a left-button double click (clicks = 2) on the
                // department node; no real mouse input is sent.
                screen.treeView1_NodeMouseDoubleClick(screen.treeView1, new TreeNodeMouseClickEventArgs(dep, MouseButtons.Left, 2, 0, 0));
                Assert.Equal(2, screen.Rows.Rows.Count);

                DataRow row = screen.Rows.NewRow();
                row["ID"] = "M4";
                row["NAME"] = "0103";
                row["CONTNUM"] = "HT-4";
                screen.Rows.Rows.Add(row);
                // SaveUpdate gives 1 for the single added row. The table then holds M1, M2 and the
                // new M4 under names starting with 01, which is the 3 counted next.
                Assert.Equal(1, screen.SaveUpdate());
                Assert.Equal(3, Count("NAME LIKE '01%'"));
            }
            finally
            {
                // Disposing in finally closes the form even when an assertion fails.
                screen.Dispose();
            }
        }

        [Fact]
        public void ListScreenDeletesTheGivenRow()
        {
            UseLocalServerWithContracts();
            ContmatterScreen screen = new ContmatterScreen();
            try
            {
                screen.Show();
                // DeleteGridRow takes row indexes, not IDs, so M2's position in the grid's table
                // is looked up first.
                int index = screen.Rows.Rows.IndexOf(screen.Rows.Select("ID = 'M2'")[0]);
                screen.DeleteGridRow(new int[] { index });
                Assert.Equal(0, Count("ID = 'M2'"));
                // Three seeded rows minus M2 leave 2, both in the database and in the grid.
                Assert.Equal(2, Count("1 = 1"));
                Assert.Equal(2, screen.Rows.Rows.Count);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// Stands in for the main window: records what AddControl is given.
        /// </summary>
        public class LayoutRecorder : WinUILayout
        {
            /// <summary>
            /// Each entry holds Key, Description, the control and DockType, so index 2 is the
            /// control and index 3 the dock type, as the assertions below read them.
            /// </summary>
            public List<object[]> Added = new List<object[]>();

            public void AddControl(string Key, string Description, Icon icon, ControlBase ToAddControl, LayoutDockType DockType, string ReferenceKey)
            {
                Added.Add(new object[] { Key, Description, ToAddControl, DockType });
            }

            public bool Contains(string Key, LayoutDockType DockType)
            {
                // Always reports the key as absent.
                return false;
            }
        }

        [Fact]
        public void StartDocksTheScreenInTheCachedLayout()
        {
            LayoutRecorder layout = new LayoutRecorder();
            // The screen finds the layout under this cache key. The finally block removes it so
            // later tests do not see the recorder.
            Cache.CustomCache["63B5B22C-2063-4079-A238-913B5AA35BF1"] = layout;
            try
            {
                FrmReports screen = new FrmReports();
                screen.GUID = "R1";
                screen.Text = "报表";
                screen.Start(new object[0]);

                object[] added = Assert.Single(layout.Added);
                Assert.Equal("R1", added[0]);
                Assert.Equal("报表", added[1]);
                Assert.Equal(LayoutDockType.DockFill, added[3]);
                // The screen must end up as a non-top-level child of the very control passed to
                // AddControl.
                Assert.Same(added[2], screen.Parent);
                Assert.False(screen.TopLevel);
            }
            finally
            {
                Cache.CustomCache.Remove("63B5B22C-2063-4079-A238-913B5AA35BF1");
            }
        }

        [Fact]
        public void CellDataKeepsTheSheetsAndAHandledActionIsLeftToTheHandler()
        {
            CellControl cell = new CellControl();
            cell.CellActiveSheet.SetValue(1, 2, "合计");
            // A second sheet is added beside the first, giving the 2 sheets expected in the copy.
            cell.Cell.Sheets.Add(new FarPoint.Win.Spread.SheetView());

            CellControl copy = new CellControl();
            // Setting CellData from another control carries over every sheet and its values, here
            // both sheets and the text at row 1, column 2.
            copy.CellData = cell.CellData;
            Assert.Equal(2, copy.Cell.Sheets.Count);
            Assert.Equal("合计", copy.Cell.Sheets[0].Cells[1, 2].Value);

            // Only RemoveActiveSheet is marked handled, so the delete-sheet click is left to this
            // handler while clear and new-sheet run. Two sheets plus one new one stay at 3, and
            // the cleared cell reads null.
            copy.ToolItemClicked += (s, e) => e.UserHandled = e.Action == CellControl.ActionType.RemoveActiveSheet;
            foreach (System.Windows.Forms.Control strip in copy.Controls)
            {
                if (!(strip is System.Windows.Forms.ToolStrip)) continue;
                foreach (System.Windows.Forms.ToolStripItem item in ((System.Windows.Forms.ToolStrip)strip).Items)
                {
                    // The buttons are matched by their captions (clear, new sheet, delete sheet),
                    // so a renamed caption would skip its click silently.
                    if (item.Text == "清空" || item.Text == "新建表单" || item.Text == "删除表单")
                    {
                        item.PerformClick();
                    }
                }
            }
            Assert.Equal(3, copy.Cell.Sheets.Count);
            Assert.Null(copy.Cell.Sheets[0].Cells[1, 2].Value);
        }
    }
}
