/*
 * The 人事管理 screens as the start page opens them (Agent.CallBiz with the node's business ID): the
 * contract-change screen lists its table and saves a row added to its grid, and the reminder of
 * contracts to sign fills BIZ_OTH_CONTNEED with the employees no contract names and shows them.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class PersonnelTests
    {
        /// <summary>
        /// 像开始页那样按业务ID打开界面，返回打开的窗体
        /// </summary>
        private static Form Open(string bizId)
        {
            UseLocalServer();
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_DEP_BASEINFO (ID, CODE, NAME) VALUES ('D01', '01', '工程部')");
            Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteCommand", "INSERT INTO BIZ_PSN_BASEINFO (ID, CODE, NAME, OFDEP) VALUES ('P1', '0101', '张三', '01')");
            return CallBiz(bizId);
        }

        [Fact]
        public void ContractChangeScreenSavesARowAddedToItsGrid()
        {
            ListMainForm screen = (ListMainForm)Open("95fabf0d-4ac6-4fdb-ae21-9e6b1d405b55");
            try
            {
                object grid = typeof(ListMainForm).GetField("gridControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
                DataTable rows = (DataTable)grid.GetType().GetProperty("DataSource").GetValue(grid, null);
                DataRow row = rows.NewRow();
                row["ID"] = "C1";
                row["NAME"] = "0101";
                row["CONTCHGRSN"] = "调岗";
                rows.Rows.Add(row);
                Assert.Equal(1, screen.SaveUpdate());
                Assert.Equal("调岗", Rows("SELECT CONTCHGRSN FROM BIZ_PSN_CONTCHANGE WHERE NAME = '0101'").Rows[0][0]);
            }
            finally
            {
                screen.Dispose();
            }
        }

        [Fact]
        public void ContractReminderListsTheEmployeesWithNoContract()
        {
            Form screen = Open("78b52bf0-fbdf-4651-bb3f-b83975676fef");
            try
            {
                DataTable need = Rows("SELECT NAME, DEP FROM BIZ_OTH_CONTNEED");
                DataRow row = (DataRow)Assert.Single(need.Rows);
                Assert.Equal("0101", row["NAME"]);
                Assert.Equal("01", row["DEP"]);
                DataTable shown = ((ListMainForm)screen).GetListData();
                Assert.Single(shown.Rows);
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
