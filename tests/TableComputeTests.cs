/*
 * The save of 015's 表格计算: the start-page node opens 006's report editor on the report its
 * SYS_BIZPARAMETER names; after 取值 on a unit, 保存 hands the computed rows to the BO's Update in
 * one DataSet and reports success on the reply 1, as every caller of that method reads it; each
 * @TBLCOL cell's text goes into its table's column, on the row named by the @PKEY cell.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.ReportRunWithDB;
using FarPoint.Win.Spread;
using Xunit;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class TableComputeTests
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

        [Fact]
        public void TableComputeSavesEachCodesValueIntoItsTableColumn()
        {
            LocalServer.UseLocalServer();
            LocalServer.Sql("insert into BIZ_PSN_BASEINFO (ID, CODE, NAME) values ('TP1', '0001', '张三')");
            LocalServer.Sql("create table BIZ_TC_SUM (ID varchar(50), NAME nvarchar(255), SCTS datetime, SCUS nvarchar(255), YEARMONTH nvarchar(255), TOTAL nvarchar(255))");
            frmReportEditWithDB editor = null;

            List<string> messages = ReportTests.ClosingMessages(delegate
            {
                LocalServer.CallBiz("A678DD7D-C831-4786-9037-C680BBC993A5");
                foreach (Form form in Application.OpenForms)
                    if (form.Controls.Count > 0 && form.Controls[0] is frmReportEditWithDB)
                        editor = (frmReportEditWithDB)form.Controls[0];
                SheetView sheet = editor.ctlCell.CellActiveSheet;
                sheet.RowCount = 3;
                sheet.ColumnCount = 3;
                editor.shtTag = new SheetTag(sheet);
                // 编码列为主键，合计列写回 BIZ_TC_SUM.TOTAL
                editor.shtTag.Normal.ColModify("A2", "BIZ_PSN_BASEINFO", "人员", "BIZ_PSN_BASEINFO.CODE", "编码", "@PKEY");
                editor.shtTag.Normal.ColModify("B2", "BIZ_TC_SUM", "合计", "BIZ_TC_SUM.TOTAL", "合计", "@TBLCOL");
                editor.shtTag.SetCellValue();
                sheet.Cells["B2"].Text = "8";
                editor.SaveComputeData();
            });

            Assert.Equal(new string[] { "数据保存成功！" }, messages);
            DataTable saved = LocalServer.Rows("select NAME, TOTAL from BIZ_TC_SUM");
            Assert.Equal(1, saved.Rows.Count);
            Assert.Equal("0001", saved.Rows[0]["NAME"]);
            Assert.Equal("8", saved.Rows[0]["TOTAL"]);
            editor.FindForm().Close();
        }
    }
}
