/*
 * Extends a report cell control. Setting the title writes it into row 1, column 0 of the active
 * sheet only. Setting the header writes it into cell 0,0 of every sheet. A layout file is loaded
 * by handing its raw bytes to CellData, and any read error is shown in a message box instead of
 * being thrown. t_Underline, on the second tool strip, underlines the selected cells.
 */
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.DrawingSpace;
using Cyroto.Common.Encoder;
using FarPoint.Win;
namespace WelnoZo.Controls
{
    public class CellControlEx : Cyroto.Client.BizUI.CellControl
    {
        private string _ReportTitle;
        private string _ReportHeader;

        public string ReportTitle
        {
            get { return _ReportTitle; }
            set
            {
                _ReportTitle = value;
                // Null is stored and written too, and sheets other than the active one are left
                // unchanged.
                this.Cell.ActiveSheet.Cells[1, 0].Value = value; 
            }
        }

        public string ReportHeader
        {
            get { return _ReportHeader; }
            set
            {
                _ReportHeader = value;
                // A null or empty header is still kept in the field, but the existing header cells
                // keep their old values.
                if (string.IsNullOrEmpty(value))
                    return;
               
                foreach (SheetView sheet in Cell.Sheets)
                {
                    sheet.Cells[0, 0].Value = value;
                }
            }
        }

        /// <summary>
        /// 下划线
        /// </summary>
        public readonly ToolStripButton t_Underline = new ToolStripButton("下划线");

        public CellControlEx()
        {
            this.toolStrip2.Items.Add(t_Underline);
            t_Underline.Click += delegate
            {
                Cell.ActiveSheet.Cells[SelectionRange.Row, SelectionRange.Column, SelectionRange.Row + SelectionRange.RowCount - 1, SelectionRange.Column + SelectionRange.ColumnCount - 1].Font
                    = new System.Drawing.Font(Cell.Font, System.Drawing.FontStyle.Underline);
            };
        }

        public void OpenCellFile(string FileName)
        {
            try
            {
                byte[] b = FileIO.ReadFileToBytes(FileName);
                this.CellData = b;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
