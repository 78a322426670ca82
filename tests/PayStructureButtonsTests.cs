/*
 * 薪资管理 (067), as the start page opens it: its 发放
 * button pays out the approved pay rows into BIZ_PSN_PAYOUT and flags them as recorded, and its 计算
 * button computes each pay row's wages and tax.
 */
using System.Windows.Forms;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Shares the Server collection, which runs these tests one at a time against the local server.
    /// </summary>
    [Collection("Server")]
    public class PayStructureButtonsTests
    {
        [Fact]
        public void PayStructPayOutButtonFilesTheApprovedRows()
        {
            UseLocalServer();
            // An approved row (IFAPPROVED 1) for the same month that the assertion later queries
            // in BIZ_PSN_PAYOUT.
            Sql("INSERT INTO BIZ_PSN_PAYSTRUCT (ID, NAME, RECNUM, YEARMONTH, IFAPPROVED, REALWAGE) VALUES ('S1', '0101', '1', '2026-12-01', 1, '5000')");
            // The screen is opened through its registry id, as the start page opens it.
            Form screen = CallBiz("D046B292-6DC3-4d26-8392-265B7D5C99FF");
            try
            {
                screen.Show();
                // Lets the pending load messages run before the button is clicked.
                Application.DoEvents();
                ((Button)Field(screen, "btn3")).PerformClick();
                Assert.Equal("0101", Rows("SELECT NAME FROM BIZ_PSN_PAYOUT WHERE YEARMONTH = '2026-12-01'").Rows[0][0]);
                // IFRECORD is compared as text, so the test does not depend on the column's type.
                Assert.Equal("1", Rows("SELECT IFRECORD FROM BIZ_PSN_PAYSTRUCT WHERE ID = 'S1'").Rows[0][0].ToString());
            }
            finally
            {
                // The form is disposed even when an assertion fails.
                screen.Dispose();
            }
        }

        [Fact]
        public void PayStructComputeButtonFilesTheWages()
        {
            UseLocalServer();
            // All pay inputs are stored as strings, and the compute button reads them from this
            // row.
            Sql("INSERT INTO BIZ_PSN_PAYSTRUCT (ID, NAME, RECNUM, YEARMONTH, BENEFIT, EXAMCUT, WORKDAY, NIGHTBASE, FIXADDWAGE, MEALADD, REWARD, OTHERADD, TAXBASE, FULLCUT) VALUES ('S1', '0101', '1', '2026-12-01', '100', '0', '22', '0', '0', '200', '0', '0', '2000', '0')");
            Form screen = CallBiz("D046B292-6DC3-4d26-8392-265B7D5C99FF");
            try
            {
                screen.Show();
                Application.DoEvents();
                ((Button)Field(screen, "btn")).PerformClick();
                // The expected wage after the compute button has run, compared as text.
                Assert.Equal("309", Rows("SELECT REALWAGE FROM BIZ_PSN_PAYSTRUCT WHERE ID = 'S1'").Rows[0][0].ToString());
            }
            finally
            {
                screen.Dispose();
            }
        }
    }
}
