/*
 * The cell card (350, used by 073's frmTreeCell) loads its
 * view's designed sheet, places the columns on the cells the sheet tags and reads the values back as one row;
 * 053's program shows its cell designer and ends when it is closed.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Controls;
using Xunit;

namespace Cyroto.Tests
{
    public class CellInputControlTests
    {
        [Fact]
        public void CellInputControlPutsColumnsOnTheCellsItsSheetTags()
        {
            CellInputControl c = new CellInputControl();
            // 053's cell designer saves the sheet with its @TBLCOL tags (row X, column Y) in SYS_CELLINPUT
            CellControl designed = new CellControl();
            designed.CellActiveSheet.RowCount = 3;
            designed.CellActiveSheet.ColumnCount = 3;
            designed.CellActiveSheet.Cells[2, 0].Value = "名称";
            Cyroto.Client.BizUIS.cellUtility.AddSheetTagItem(designed.CellActiveSheet, 0, 1, "@TBLCOL", "T_A.CODE");
            Cyroto.Client.BizUIS.cellUtility.AddSheetTagItem(designed.CellActiveSheet, 2, 2, "@TBLCOL", "T_A.NAME");
            c.DeSerialize(designed.XmlDocument);
            c.SetItemValue("CODE", "01", null);
            c.SetItemValue("T_A.NAME", "n", "Name");

            Assert.Equal("T_A", c.TableName);
            Assert.Equal("T_A.CODE,T_A.NAME", c.GetColSelectItems());
            Assert.Equal("名称", c.Cell.CellActiveSheet.Cells[2, 0].Value);
            Assert.Equal("01", c.Cell.CellActiveSheet.Cells[0, 1].Value);
            string text;
            Assert.Equal("n", c.GetItemValue("NAME", out text));
            DataRow row = c.GetInputValues().Tables[0].Rows[0];
            Assert.Equal("01", row["CODE"]);
        }

        [Fact]
        public void CellInputProgramShowsTheDesignerAndEndsWhenItIsClosed()
        {
            string bin = System.AppDomain.CurrentDomain.BaseDirectory;
            System.Reflection.MethodInfo main = System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(bin, "CellInput.exe")).EntryPoint;
            string shown = null;
            StartedPartsTests.RunProgram(main, delegate (Form f)
            {
                if (f.GetType().FullName != "CellInput.CellDesigner") return;
                shown = f.Name;
                f.Close();
            });
            Assert.Equal("CellDesigner", shown);
        }
    }
}
