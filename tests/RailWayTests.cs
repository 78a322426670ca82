/*
 * The railway data manager (097) headless: the conversion of mined grid-column data from the
 * BIZ_CDR_OUTVIEWDATA table into each record's OUTVIEWDATA text, and the query dialog's
 * conditions for the data query and the statistics reports (on the local service over a copy of
 * the template database).
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using Cyroto.Common.ContextCache;
using Cyroto.Projects.RailWay;
using Cyroto.Projects.RailWay.Dialog;
using Cyroto.Projects.RailwayCell;
using Cyroto.Services;
using Xunit;
using AppContext = Cyroto.Common.ContextCache.AppContext;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class RailWayTests
    {
        private static void Exec(string sql)
        {
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", sql);
        }

        [Fact]
        public void ConvertOutDataMovesMinedRowsIntoTheRecordText()
        {
            UseLocalServer();
            string dataId = Guid.NewGuid().ToString();
            Exec("INSERT INTO BIZ_CDR_PRJDATA (ID, CODE, DATANAME) VALUES ('" + dataId + "', '0001', '压实度')");
            Exec("INSERT INTO BIZ_CDR_OUTVIEWDATA (ID, COLNAME, COLVALUE, DATAID) VALUES ('V1', '桩号', 'K1+200', '" + dataId + "')");
            Exec("INSERT INTO BIZ_CDR_OUTVIEWDATA (ID, COLNAME, COLVALUE, DATAID) VALUES ('V2', '结论', '合格', '" + dataId + "')");

            using (ConverOutData dlg = new ConverOutData())
                Assert.Equal(1, dlg.ConvertData());

            Assert.Equal(0, Convert.ToInt32(Cyroto.Client.DACClient.ExcuteScalar("select count(*) from BIZ_CDR_OUTVIEWDATA where DATAID = '" + dataId + "'")));
            bool have;
            DataSet ds = CellLoaderUtility.GetOutViewSet(dataId, out have);
            Assert.True(have);
            Assert.Equal("K1+200", ds.Tables[0].Select("COLNAME = '桩号'")[0]["COLVALUE"]);
            Assert.Equal(2, ds.Tables[0].Rows.Count);
        }

        [Fact]
        public void SheetControlKeepsTheTextADataBindingHandlerSets()
        {
            DataTable t = new DataTable();
            t.Columns.Add("ISCORRECT");
            t.Rows.Add("否");
            using (SheetControl ctl = new SheetControl())
            {
                ctl.DataBinding += delegate (object sender, BindArgs e) { e.Sheet.Cells[e.RowIndex, 0].Text = "不合格"; };
                ctl.BindData(t);
                Assert.Equal("不合格", ctl.Cell.CellActiveSheet.Cells[1, 0].Text);
            }
        }

        [Fact]
        public void StatisticsQueryReturnsOnlyTheDateRange()
        {
            using (FormSelect fom = new FormSelect())
            {
                fom.blnFlge = true;
                fom.txb_Name.Text = "压实度";
                typeof(FormSelect).GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fom, new object[] { null, EventArgs.Empty });
                Assert.Equal("DATANAME like '%压实度%'", fom.NoTimeWhere);
                string today = DateTime.Today.ToString("yyyy-MM-dd");
                Assert.Equal("REPORTDATE >= '" + today + " 00:00:00' AND REPORTDATE < '" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + "'", fom.ReturnValue);
                Assert.Equal(today, fom.strBing.Split(' ')[0]);
            }
        }
    }
}
