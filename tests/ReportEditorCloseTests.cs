/*
 * 报表模板设计器 (027) as the report library opens a report, on a copy of the template database in
 * local-service mode: the editor's 文件 → 关闭 takes its window with it.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.Report;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class ReportEditorCloseTests
    {
        private class Editor : frmReportEdit
        {
            public Editor(string ID) : base(ID, 0) { }
            public void Close() { mnuClose.PerformClick(); }
        }

        [Fact]
        public void ReportEditorClosedFromItsMenuTakesItsWindow()
        {
            UseLocalServer();
            string id = Guid.NewGuid().ToString();
            DACClient.ExcuteCommand("insert into SYS_RPT (ID, CODE, DESCRIPTION, TYPECODE) values ('" + id + "', '07', '新表', '01')");
            Editor editor = new Editor(id);
            bool closed = false;
            editor.FormClosed += delegate { closed = true; };

            ReportTests.ClosingMessages(delegate { editor.Show(); });
            Form window = editor.FindForm();
            Assert.True(window.Visible);
            editor.Close();
            Application.DoEvents();

            Assert.True(closed);
            Assert.True(window.IsDisposed);
        }
    }
}
