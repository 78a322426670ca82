/*
 * The save of 015's 表格计算: the start-page node opens 006's report editor on the report its
 * SYS_BIZPARAMETER names; after 取值 on a unit, 保存 hands the computed rows to the BO's Update in
 * one DataSet and reports success on the reply 1, as every caller of that method reads it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Client.ReportRunWithDB;
using Xunit;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class TcTests
    {
        [Fact]
        public void TableComputeSavesTheComputedReport()
        {
            LocalServer.UseLocalServer();
            LocalServer.Sql("insert into BIZ_DEP_BASEINFO (ID, CODE, NAME) values ('TD1', '01', '工程部')");
            LocalServer.Sql("insert into BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) values ('TP1', '0001', '张三', '01')");
            frmReportEditWithDB editor = null;

            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                LocalServer.CallBiz("A678DD7D-C831-4786-9037-C680BBC993A5");
                foreach (Form form in Application.OpenForms)
                    if (form.Controls.Count > 0 && form.Controls[0] is frmReportEditWithDB)
                        editor = (frmReportEditWithDB)form.Controls[0];
                TreeView units = (TreeView)LocalServer.Field(editor, "tvMain");
                units.SelectedNode = units.Nodes[0].Nodes[0];
                editor.Compute();
                editor.SaveComputeData();
            });

            Assert.Equal(new string[] { "数据保存成功！" }, messages);
            editor.FindForm().Close();
        }
    }
}
