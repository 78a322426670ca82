/*
 * Copies of a stored report (027): the editor's 另存为 and the report library's 复制/粘贴 of a report and of
 * a folder file the copy's SYS_RPT row, and its workbook, which lies in longdata/ in local mode, goes with it,
 * so the copy opens with the layout of the seeded report 部门人数 (A1 部门); an editor opened by its message files
 * one copy for one 另存为. A cut folder stays where it was when its copy fails or when it is pasted into itself.
 * The tests run in the Server collection, on a copy of the template database in local-service mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.Report;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using Xunit;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class ReportCopiesTests
    {
        /// <summary>
        /// The seeded report 部门人数, its workbook in longdata/.
        /// </summary>
        private const string DepCount = "5e1f0a00-0000-4000-8000-000000000001";

        /// <summary>
        /// 本地服务，客户端缓存如登录后那样载入（取编码读它）
        /// </summary>
        private static void UseLocalServer()
        {
            // LocalServer's own setup, which this class's method of the same name wraps.
            LocalServer.UseLocalServer();
            Cache.TableDictionary = (DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
        }

        /// <summary>
        /// Calls ItemSaveAs_Click directly with the menu item as sender. The base constructor
        /// receives the report ID and 0.
        /// </summary>
        private class Designer : frmReportEdit
        {
            public Designer(string ID) : base(ID, 0) { }
            public void SaveAs() { ItemSaveAs_Click(mnuSaveAs, EventArgs.Empty); }
        }

        private class OpenedDesigner : frmReportEdit
        {
            public void SaveAs() { mnuSaveAs.PerformClick(); }
        }

        /// <summary>
        /// Opens the report in a new editor and returns the text of A1. Showing must raise no
        /// message, and the form is closed before returning.
        /// </summary>
        private static string FirstCell(string ID)
        {
            frmReportEdit copy = new frmReportEdit(ID, 0);
            Assert.Empty(ReportTests.ClosingMessages(delegate { copy.Show(); }));
            // An empty active sheet gives "" instead of indexing a missing cell.
            string text = copy.ctlCell.CellActiveSheet.RowCount > 0 ? copy.ctlCell.CellActiveSheet.Cells[0, 0].Text : "";
            copy.FindForm().Close();
            return text;
        }

        [Fact]
        public void SaveAsCopyOpensWithTheLayout()
        {
            UseLocalServer();
            Designer design = new Designer(DepCount);

            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                design.Show();
                design.SaveAs();
            }, delegate (Form dialog)
            {
                frmSaveAs saveAs = dialog as frmSaveAs;
                if (saveAs == null) return;
                saveAs.Code = "R21";
                saveAs.Result = "部门人数副本";
                saveAs.TypeCode = "01";
                // Setting DialogResult on a modal form closes it, so ShowDialog returns OK with
                // the values set above.
                saveAs.DialogResult = DialogResult.OK;
            });
            design.FindForm().Close();

            Assert.Empty(messages);
            DataTable copy = LocalServer.Rows("select ID from SYS_RPT where RPTCODE = 'R21'");
            // The copy, found by its new code, shows 部门 in A1, so its workbook came with it.
            Assert.Equal("部门", FirstCell(copy.Rows[0]["ID"].ToString()));
        }

        [Fact]
        public void DesignerOpenedByItsMessageSavesOneCopy()
        {
            UseLocalServer();
            OpenedDesigner design = new OpenedDesigner();
            CyrotoMessage open = new CyrotoMessage();
            open.TypeFlag = "@OPEN";
            open.ID = DepCount;

            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                design.InvokeMessage(open);
                design.Show();
                design.SaveAs();
            }, delegate (Form dialog)
            {
                frmSaveAs saveAs = dialog as frmSaveAs;
                if (saveAs == null) return;
                saveAs.Code = "R22";
                saveAs.Result = "部门人数副本";
                saveAs.TypeCode = "01";
                saveAs.DialogResult = DialogResult.OK;
            });
            design.FindForm().Close();

            Assert.Empty(messages);
            // Exactly one row for R22: one save, one copy.
            Assert.Equal(1, LocalServer.Rows("select ID from SYS_RPT where RPTCODE = 'R22'").Rows.Count);
        }

        /// <summary>
        /// Selects a tagged node for the target and puts From on the copy list. It sets the private
        /// IsCut flag and runs the paste handler, returning the messages it shows. The using block
        /// disposes the library.
        /// </summary>
        private static List<string> Paste(Selection From, Selection To, bool Cut = false)
        {
            using (frmReportBase library = new frmReportBase())
            {
                TreeView tree = (TreeView)LocalServer.Field(library, "tvMain");
                TreeNode node = new TreeNode(To.Description);
                node.Tag = To;
                tree.Nodes.Add(node);
                tree.SelectedNode = node;
                ((List<Selection>)LocalServer.Field(library, "CopySelList")).Add(From);
                typeof(frmReportBase).GetField("IsCut", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(library, Cut);
                return ReportTests.ClosingMessages(delegate { LocalServer.Call(library, "mnuItemPaste_Click", null, EventArgs.Empty); });
            }
        }

        private static Selection Select(string TypeFlag, string ID, string Code, string Description, string Value1)
        {
            Selection sel = new Selection();
            sel.TypeFlag = TypeFlag;
            sel.ID = ID;
            sel.Code = Code;
            sel.Description = Description;
            sel.Value1 = Value1;
            return sel;
        }

        [Fact]
        public void PastedReportOpensWithTheLayout()
        {
            UseLocalServer();

            // The pasted report's code is its Value1 with "Copy" appended: R01 becomes R01Copy.
            List<string> messages = Paste(Select("@RPTNAME", DepCount, "0001", "部门人数", "R01"), Select("@TYPENODE", "5e1f0a00-0000-4000-8000-000000000010", "01", "报表", ""));

            Assert.Empty(messages);
            DataTable copy = LocalServer.Rows("select ID from SYS_RPT where RPTCODE = 'R01Copy'");
            Assert.Equal("部门", FirstCell(copy.Rows[0]["ID"].ToString()));
        }

        [Fact]
        public void PastedFolderHoldsACopyOfItsReport()
        {
            UseLocalServer();

            List<string> messages = Paste(Select("@TYPENODE", "5e1f0a00-0000-4000-8000-000000000010", "01", "报表", ""), Select("@TOPNODE", "", "", "报表目录", ""));

            Assert.Empty(messages);
            DataTable copy = LocalServer.Rows("select ID, TYPECODE from SYS_RPT where RPTCODE = 'R01Copy'");
            DataTable folders = LocalServer.Rows("select CODE from SYS_DOCTYPE where DESCRIPTION = '报表' order by CODE");
            // Two folders described 报表 now exist. Ordered by CODE, the copy's TYPECODE is the
            // higher code.
            Assert.Equal(2, folders.Rows.Count);
            Assert.Equal(folders.Rows[1]["CODE"], copy.Rows[0]["TYPECODE"]);
            Assert.Equal("部门", FirstCell(copy.Rows[0]["ID"].ToString()));
        }

        [Fact]
        public void CutFolderWhoseCopyFailsStays()
        {
            UseLocalServer();

            // Pasting into 020101 fails with only 取编码错误, and folder 01 still has its single row.
            List<string> messages = Paste(Select("@TYPENODE", "5e1f0a00-0000-4000-8000-000000000010", "01", "报表", ""), Select("@TYPENODE", "T3", "020101", "三级", ""), true);

            Assert.Equal(new[] { "取编码错误" }, messages);
            Assert.Equal(1, LocalServer.Rows("select ID from SYS_DOCTYPE where CODE = '01'").Rows.Count);
        }

        [Fact]
        public void CutFolderPastedIntoItselfStays()
        {
            UseLocalServer();

            Selection folder = Select("@TYPENODE", "5e1f0a00-0000-4000-8000-000000000010", "01", "报表", "");
            // Source and target are the same folder, so the paste shows one message and the report
            // row stays.
            List<string> messages = Paste(folder, folder, true);

            Assert.Single(messages);
            Assert.Equal(1, LocalServer.Rows("select ID from SYS_RPT where ID = '" + DepCount + "'").Rows.Count);
        }
    }
}
