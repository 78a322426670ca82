/*
 * The style tools beside the form designer's spreadsheet: font, text colour, fill colour and
 * horizontal alignment, applied to the selected cells of the active sheet of SourceSpreadSheet
 * (the active cell when nothing is selected).
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

namespace Cyroto.Client.CellStyle
{
    /// <summary>
    /// 单元格样式面板
    /// </summary>
    public class CellStylePanel : UserControl
    {
        private readonly FlowLayoutPanel panel_Tools = new FlowLayoutPanel();

        /// <summary>
        /// 样式作用的表格
        /// </summary>
        public FpSpread SourceSpreadSheet { get; set; }

        public CellStylePanel()
        {
            panel_Tools.Dock = DockStyle.Fill;
            panel_Tools.FlowDirection = FlowDirection.TopDown;
            // Each tool is a button whose action receives one Cell covering the whole selection,
            // so a single assignment styles every cell in the range.
            AddTool("字体", delegate (Cell c)
            {
                using (FontDialog dlg = new FontDialog())
                {
                    // The dialog starts from the cell's font, or from the panel's own font when
                    // the cell has none. Cancelling leaves the cell unchanged.
                    dlg.Font = c.Font ?? Font;
                    if (dlg.ShowDialog() == DialogResult.OK) c.Font = dlg.Font;
                }
            });
            // Both colour tools start the dialog from the cell's current colour and apply only on
            // OK.
            AddTool("文字颜色", delegate (Cell c) { Color color; if (PickColor(c.ForeColor, out color)) c.ForeColor = color; });
            AddTool("填充颜色", delegate (Cell c) { Color color; if (PickColor(c.BackColor, out color)) c.BackColor = color; });
            AddTool("左对齐", delegate (Cell c) { c.HorizontalAlignment = CellHorizontalAlignment.Left; });
            AddTool("居中", delegate (Cell c) { c.HorizontalAlignment = CellHorizontalAlignment.Center; });
            AddTool("右对齐", delegate (Cell c) { c.HorizontalAlignment = CellHorizontalAlignment.Right; });
            Controls.Add(panel_Tools);
        }

        /// <summary>
        /// The click handler finds the cells at click time, so a spreadsheet set or swapped later
        /// is still used. With no cells found it does nothing.
        /// </summary>
        private void AddTool(string Text, Action<Cell> Apply)
        {
            Button button = new Button();
            button.Text = Text;
            button.Width = 90;
            button.Click += delegate
            {
                Cell cell = SelectedCells();
                if (cell != null) Apply(cell);
            };
            panel_Tools.Controls.Add(button);
        }

        /// <summary>
        /// Picked is set before the dialog shows so the out parameter has a value even on cancel.
        /// The return value, not Picked, decides whether to apply.
        /// </summary>
        private static bool PickColor(Color Current, out Color Picked)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = Current;
                Picked = dlg.Color;
                if (dlg.ShowDialog() != DialogResult.OK) return false;
                Picked = dlg.Color;
                return true;
            }
        }

        /// <summary>
        /// 选中的单元格区域（无选区时为活动单元格）
        /// </summary>
        private Cell SelectedCells()
        {
            // Returns null when no spreadsheet or active sheet is set, so the buttons do nothing.
            if (SourceSpreadSheet == null || SourceSpreadSheet.ActiveSheet == null) return null;
            SheetView sheet = SourceSpreadSheet.ActiveSheet;
            // Only the first selection range is used. Any further ranges of a multiple selection
            // are ignored.
            CellRange range = sheet.GetSelection(0);
            if (range == null) return sheet.Cells[sheet.ActiveRowIndex, sheet.ActiveColumnIndex];
            // The four-index indexer takes inclusive corners, so the far corner is start + count -
            // 1; e.g. Row 2 with RowCount 3 covers rows 2 to 4.
            return sheet.Cells[range.Row, range.Column, range.Row + range.RowCount - 1, range.Column + range.ColumnCount - 1];
        }
    }
}
