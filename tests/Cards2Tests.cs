/*
 * The card / cell parts brought to compile: the cell card (350, used by 073's frmTreeCell) places the
 * columns of its view on sheet cells and reads the values back as one row.
 */
using System.ComponentModel;
using System.Data;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Controls;
using Xunit;

namespace Cyroto.Tests
{
    public class Cards2Tests
    {
        [Fact]
        public void CellInputControlPutsColumnsOnTheirCells()
        {
            CellInputControl c = new CellInputControl();
            c.Cell.CellActiveSheet.RowCount = 3;
            c.Cell.CellActiveSheet.ColumnCount = 3;
            c.DeSerialize("<MARKER_INPUT><ITEM_ACTION><TAG>T_A.CODE</TAG><X>1</X><Y>0</Y><W>0</W><H>0</H></ITEM_ACTION>" +
                "<ITEM_ACTION><TAG>T_A.NAME</TAG><X>2</X><Y>2</Y><W>0</W><H>0</H></ITEM_ACTION></MARKER_INPUT>");
            c.SetItemValue("CODE", "01", null);
            c.SetItemValue("T_A.NAME", "n", "Name");

            Assert.Equal("T_A", c.TableName);
            Assert.Equal("T_A.CODE,T_A.NAME", c.GetColSelectItems());
            Assert.Equal("01", c.Cell.CellActiveSheet.Cells[0, 1].Value);
            string text;
            Assert.Equal("n", c.GetItemValue("NAME", out text));
            DataRow row = c.GetInputValues().Tables[0].Rows[0];
            Assert.Equal("01", row["CODE"]);
        }
    }
}
