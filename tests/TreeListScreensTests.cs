/*
 * The list screens that derive from the tree list window (119) on the local service over a copy of
 * the template database: the table relation (121) and staff (129) screens add their own toolbar
 * buttons, and the formula (047) and default value (122) dictionaries are built on their tables, with
 * the cached dictionary tables empty; a row deleted from the menu of a right click on the list is
 * gone from its table, and 修改 after that menu's edits the row chosen next; the lists' cell editor
 * (119's GridEditor) checks a cell when it is left.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class TreeListScreensTests
    {
        /// <summary>
        /// 缓存中放入空的字典表（两个字典窗体按序号取审核规则表）
        /// </summary>
        private static void CacheEmptyTables()
        {
            DataSet ds = new DataSet();
            for (int i = 0; i < 15; i++) ds.Tables.Add(new DataTable("T" + i));
            Cache.TableDictionary = ds;
        }

        private static bool HasButton(ToolStrip strip, string text)
        {
            foreach (ToolStripItem item in strip.Items)
                if (item.Text == text) return true;
            return false;
        }

        /// <summary>
        /// 依次执行各步，关闭每步打开的修改窗体（不保存），返回各窗体要修改的记录
        /// </summary>
        internal static string[] EditedRows(params MethodInvoker[] steps)
        {
            List<string> edited = new List<string>();
            foreach (MethodInvoker step in steps)
                ReportTests.ClosingMessages(step, delegate (Form f)
                {
                    FrmInsertOrUpdate dialog = f as FrmInsertOrUpdate;
                    if (dialog == null) return;
                    edited.Add(dialog.UpdateBy);
                    dialog.Close();
                });
            return edited.ToArray();
        }

        [Fact]
        public void RelaionFormAddsItsQueryButton()
        {
            UseLocalServer();
            Cyroto.Client.TblRelaion.RelaionForm form = new Cyroto.Client.TblRelaion.RelaionForm();
            form.LoadToolBar();
            Assert.True(HasButton(form.MyToolStrip, "查询"));
            Assert.Equal("SYS_TBLRELAION", form.TableName);
            form.Dispose();
        }

        [Fact]
        public void PsnBaseinfoFormAddsItsAddButton()
        {
            UseLocalServer();
            Cyroto.Client.PsnBaseinfo.PsnBaseinfoForm form = new Cyroto.Client.PsnBaseinfo.PsnBaseinfoForm();
            form.LoadToolBar();
            Assert.True(HasButton(form.MyToolStrip, "添加"));
            form.Dispose();
        }

        [Fact]
        public void FormulaDictionaryIsOnItsTable()
        {
            UseLocalServer();
            CacheEmptyTables();
            Cyroto.Client.FormulaDictionary.FormFormulaDictionary form = new Cyroto.Client.FormulaDictionary.FormFormulaDictionary();
            Assert.Equal("SYS_TBLFML", form.TableName);
            Assert.Equal("公式字典", form.Text);
            form.Dispose();
        }

        [Fact]
        public void DefaultDictionaryIsOnItsTable()
        {
            UseLocalServer();
            CacheEmptyTables();
            Cyroto.Client.DefaultDictionary.FormdeFaultDictionary form = new Cyroto.Client.DefaultDictionary.FormdeFaultDictionary();
            Assert.Equal("SYS_COLDFT", form.TableName);
            Assert.Equal("默认值字典", form.Text);
            form.Dispose();
        }

        /// <summary>
        /// 合同签订's list (037 on the tree list window): 删除员工基本信息 of the menu a row's right click opens,
        /// answered 是
        /// </summary>
        [Fact]
        public void RowDeletedFromTheGridMenuIsGoneFromTheTable()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_PSN_CONTSIGN (ID, NAME, CONTCODE, CONTNUM) VALUES ('b7c70000-0000-4000-8000-000000000031', '0101', 'HT01', 'N1')");
            ListMainForm screen = null;
            ReportTests.ClosingMessages(delegate { screen = (ListMainForm)CallBiz("8e726bfb-07f1-44b2-b768-ce1e93976bf7"); screen.Show(); });
            try
            {
                screen.LoadAll();
                Application.DoEvents();
                screen.ClickRowIndex = 0;
                screen.ClickedGuid = Convert.ToString(screen.GetListData().Rows[0]["ID"]);
                List<string> messages = ReportTests.ClosingMessages(delegate { screen.Item3ToolStripMenuItem.PerformClick(); }, null, delegate { return DialogResult.Yes; });

                Assert.Equal(new[] { "确定要删除该行数据么", "删除成功!" }, messages.ToArray());
                Assert.Equal(0, Rows("select ID from BIZ_PSN_CONTSIGN where ID = 'b7c70000-0000-4000-8000-000000000031'").Rows.Count);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 合同签订's list: 修改员工基本信息 of the menu the first row's right click opens, then the second
        /// row chosen and 修改 pressed (each edit form closed unsaved)
        /// </summary>
        [Fact]
        public void UpdateAfterTheGridMenuEditsTheRowChosenNext()
        {
            UseLocalServer();
            Sql("INSERT INTO BIZ_PSN_CONTSIGN (ID, NAME, CONTCODE, CONTNUM) VALUES ('b7c70000-0000-4000-8000-000000000032', '0101', 'HT01', 'N1')");
            Sql("INSERT INTO BIZ_PSN_CONTSIGN (ID, NAME, CONTCODE, CONTNUM) VALUES ('b7c70000-0000-4000-8000-000000000033', '0101', 'HT02', 'N2')");
            ListMainForm screen = null;
            ReportTests.ClosingMessages(delegate { screen = (ListMainForm)CallBiz("8e726bfb-07f1-44b2-b768-ce1e93976bf7"); screen.Show(); });
            try
            {
                screen.LoadAll();
                Application.DoEvents();
                IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView view = (IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView)Field(screen, "gridView1");
                screen.ClickedGuid = Convert.ToString(view.GetDataRow(0)["ID"]);
                string[] edited = EditedRows(
                    delegate { screen.Item2ToolStripMenuItem.PerformClick(); },
                    delegate { view.FocusedRowHandle = 1; screen.UpdateData(); });

                Assert.Equal(new[] { Convert.ToString(view.GetDataRow(0)["ID"]), Convert.ToString(view.GetDataRow(1)["ID"]) }, edited);
            }
            finally
            {
                screen.Dispose();
            }
        }

        /// <summary>
        /// 邮政编码 typed a key at a time into a grid cell (1234567, a digit too many), then the next row
        /// chosen
        /// </summary>
        [Fact]
        public void GridEditorChecksAPostcodeOnceWhenItsCellIsLeft()
        {
            DataTable table = new DataTable("T");
            table.Columns.Add("CODE");
            table.Rows.Add("");
            table.Rows.Add("");
            Form form = new Form();
            IS.VELVETO.WinUI.DataExpress.Grid.GridControl grid = new IS.VELVETO.WinUI.DataExpress.Grid.GridControl();
            grid.Dock = DockStyle.Fill;
            form.Controls.Add(grid);
            grid.DataSource = table;
            GridEditor editor = new GridEditor();
            editor.ValidateType = ValidateTypeEnum.邮政编码;
            ((IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView)grid.MainView).Columns["CODE"].ColumnEdit = editor;
            try
            {
                form.Show();
                DataGridView cells = (DataGridView)Field(grid, "Grid");
                cells.Focus();
                cells.CurrentCell = cells.Rows[0].Cells["CODE"];
                cells.BeginEdit(true);
                Application.DoEvents();
                string[] messages = ReportTests.ClosingMessages(delegate
                {
                    foreach (char key in "1234567")
                        ((IS.VELVETO.WinUI.DataExpress.Editors.TextEdit)cells.EditingControl).SelectedText = key.ToString();
                    cells.CurrentCell = cells.Rows[1].Cells["CODE"];
                    Application.DoEvents();
                }).ToArray();

                Assert.Equal(new[] { "邮政编码格式不正确!" }, messages);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
