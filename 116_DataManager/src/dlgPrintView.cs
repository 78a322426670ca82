/*
 * The print view of the data list: a window with a spreadsheet control (Cell) that ExportData
 * fills with the list's columns and rows; its tool bar prints it or saves it as Excel.
 */
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;

namespace DataManager
{
    /// <summary>
    /// 打印预览
    /// </summary>
    public class dlgPrintView : Form
    {
        public CellControl Cell = new CellControl();

        public dlgPrintView()
        {
            Cell.Dock = DockStyle.Fill;
            Cell.toolStripDropDownButton1.Visible = true;
            Controls.Add(Cell);
            ClientSize = new Size(800, 600);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "打印预览";
        }
    }
}
