/*
 * The base screens and the spreadsheet host: a CallBiz screen docks into the main window's layout
 * when one is cached, and the spreadsheet control keeps its sheets through CellData and lets a
 * toolbar handler take over an action.
 */
using System.Collections.Generic;
using System.Drawing;
using Cyroto.Bases.ControlBases;
using Cyroto.Client.BizUI;
using Cyroto.Client.ReportTools;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Xunit;

namespace Cyroto.Tests
{
    public class BaseScreensTests
    {
        /// <summary>
        /// Stands in for the main window: records what AddControl is given.
        /// </summary>
        public class LayoutRecorder : WinUILayout
        {
            public List<object[]> Added = new List<object[]>();

            public void AddControl(string Key, string Description, Icon icon, ControlBase ToAddControl, LayoutDockType DockType, string ReferenceKey)
            {
                Added.Add(new object[] { Key, Description, ToAddControl, DockType });
            }
        }

        [Fact]
        public void StartDocksTheScreenInTheCachedLayout()
        {
            LayoutRecorder layout = new LayoutRecorder();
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
            cell.Cell.Sheets.Add(new FarPoint.Win.Spread.SheetView());

            CellControl copy = new CellControl();
            copy.CellData = cell.CellData;
            Assert.Equal(2, copy.Cell.Sheets.Count);
            Assert.Equal("合计", copy.Cell.Sheets[0].Cells[1, 2].Value);

            copy.ToolItemClicked += (s, e) => e.UserHandled = e.Action == CellControl.ActionType.RemoveActiveSheet;
            foreach (System.Windows.Forms.ToolStripItem item in ((System.Windows.Forms.ToolStrip)copy.Controls[1]).Items)
            {
                if (item.Text == "清空" || item.Text == "新建表单" || item.Text == "删除表单")
                {
                    item.PerformClick();
                }
            }
            Assert.Equal(3, copy.Cell.Sheets.Count);
            Assert.Null(copy.Cell.Sheets[0].Cells[1, 2].Value);
        }
    }
}
