/*
 * Lets the user pick a cell of a form sheet for a condition. The sheet is shown with the cell the
 * condition belongs to (CellX, CellY) active; on OK SelectedCell holds the picked cell as its
 * offset from that cell, "rows_columns" (e.g. "1_-2"), the form the condition parser adds back to
 * CellX and CellY.
 */
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace NewConditionControl
{
    /// <summary>
    /// 选择单元格对话框
    /// </summary>
    public class ShowSheetDIalog : Form
    {
        private FpSpread fpSpread_Sheet;
        private Button button_OK;
        private Button button_Cancel;
        private Panel panel_Buttons;

        public ShowSheetDIalog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 条件所在单元格的行
        /// </summary>
        public int CellX { get; set; }

        /// <summary>
        /// 条件所在单元格的列
        /// </summary>
        public int CellY { get; set; }

        /// <summary>
        /// 显示的表单
        /// </summary>
        public SheetView ShowSheet { get; set; }

        /// <summary>
        /// 选中的单元格：相对条件单元格的行偏移_列偏移
        /// </summary>
        public string SelectedCell { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without a sheet the dialog opens empty, and OK then does nothing, leaving
            // SelectedCell null.
            if (ShowSheet == null) return;
            fpSpread_Sheet.Sheets.Add(ShowSheet);
            fpSpread_Sheet.ActiveSheet = ShowSheet;
            // The condition cell is made active only if it lies inside the sheet; otherwise the
            // sheet keeps its own active cell.
            if (CellX >= 0 && CellY >= 0 && CellX < ShowSheet.RowCount && CellY < ShowSheet.ColumnCount)
            {
                ShowSheet.SetActiveCell(CellX, CellY);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            if (ShowSheet == null) return;
            // Offsets are the active cell minus the condition cell: with CellX 3, CellY 5 and the
            // cursor on row 4, column 3, SelectedCell is "1_-2".
            SelectedCell = (ShowSheet.ActiveRowIndex - CellX) + "_" + (ShowSheet.ActiveColumnIndex - CellY);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves SelectedCell as it was, null on a fresh dialog.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The bottom panel is added after the fill spread, so it is laid out first and the spread
        /// fills what remains; the buttons are anchored right to stay in the corner when resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.fpSpread_Sheet = new FpSpread();
            this.panel_Buttons = new Panel();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.panel_Buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // fpSpread_Sheet
            // 
            this.fpSpread_Sheet.Dock = DockStyle.Fill;
            this.fpSpread_Sheet.Name = "fpSpread_Sheet";
            // 
            // panel_Buttons
            // 
            this.panel_Buttons.Controls.Add(this.button_OK);
            this.panel_Buttons.Controls.Add(this.button_Cancel);
            this.panel_Buttons.Dock = DockStyle.Bottom;
            this.panel_Buttons.Height = 40;
            this.panel_Buttons.Name = "panel_Buttons";
            // 
            // button_OK
            // 
            this.button_OK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_OK.Location = new System.Drawing.Point(420, 8);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.Text = "确定";
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_Cancel.Location = new System.Drawing.Point(505, 8);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.Text = "取消";
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            // 
            // ShowSheetDIalog
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(590, 420);
            this.Controls.Add(this.fpSpread_Sheet);
            this.Controls.Add(this.panel_Buttons);
            this.Name = "ShowSheetDIalog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择单元格";
            this.panel_Buttons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
