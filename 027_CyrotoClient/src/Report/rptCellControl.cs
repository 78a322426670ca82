/*
 * Extends the base cell control so every sheet it creates, opens or adds carries a SheetTag, and
 * row and column edits are reported to that tag. Row and column inserts and removals read the
 * current selection range and pass its start and size to the tag, which keeps the section
 * bookkeeping in step. Only one formula dialog can be open at a time. While it is open, selection
 * changes copy the active cell's formula into it, and its OK event writes the edited formula back
 * to whichever cell is active at that moment. Closing the dialog clears the field, so the next
 * call can create a new one.
 */
using System;
using FarPoint.Win.Spread;
using Cyroto.Client.ReportTools;
using Cyroto.Client.ReportTools.JavaScript;
using Cyroto.Client.BizUI.TreeListEdit;
using System.Windows.Forms;
using Cyroto.Bases;


namespace Cyroto.Client.Report
{
    /// <summary>
    /// 白体报表CellControl
    /// </summary>
    public class rptCellControl : Cyroto.Client.BizUI.CellControl
    {
        /// <summary>
        /// Holds the open formula dialog, or null when none is shown. CellFormular, the selection
        /// handler and the close handler all test or reset it.
        /// </summary>
        protected FormularAndFunDesigner FormularDlg=null;

        public rptCellControl()
            : base()
        {
            // Subscribed once per instance so the open formula dialog follows the active cell.
            this.Cell.SelectionChanged += new SelectionChangedEventHandler(Cell_SelectionChanged1);
        }

        protected virtual void Cell_SelectionChanged1(object sender, SelectionChangedEventArgs e)
        {
            // When no dialog is open, selection changes do nothing here.
            if (FormularDlg != null)
            {
                int mRow = this.Cell.ActiveSheet.ActiveCell.Row.Index;
                int mCol = this.Cell.ActiveSheet.ActiveCell.Column.Index;

                FormularDlg.Result = base.CellActiveSheet.Cells[mRow, mCol].Formula;
            }
        }

        /// <summary>
        /// This override has an empty body, so nothing runs when a text tip is fetched.
        /// </summary>
        protected override void fpSpread1_TextTipFetch(object sender, TextTipFetchEventArgs e)
        {
        }

        public override void OpenCellFile()
        {
            base.OpenCellFile();
            // A fresh SheetTag is attached after loading because the row and column edits below
            // cast the sheet's Tag to SheetTag, and a Tag of another type would make that cast
            // throw.
            this.CellActiveSheet.Tag = new Cyroto.Client.BizUI.SheetTag(base.CellActiveSheet);
        }
        public override void LoadExcel()
        {
            base.LoadExcel();
            this.CellActiveSheet.Tag = new Cyroto.Client.BizUI.SheetTag(base.CellActiveSheet);
        }
        public override void New()
        {
            base.New();
            this.CellActiveSheet.Tag = new Cyroto.Client.BizUI.SheetTag(base.CellActiveSheet);
            // This runs after the tag is created, leaving a new sheet with no rows and 50 columns.
            this.CellActiveSheet.RowCount = 0;
            this.CellActiveSheet.ColumnCount = 50;

        }

        #region 表格编辑功能
        public override int InsertRow()//插入行集的数据
        {
            Cyroto.Client.BizUI.SheetTag st;
            FarPoint.Win.Spread.Model.CellRange oRange;
            int iRow;
            int iCount;
            // Example: selecting rows 4 to 6 gives Row 4 and RowCount 3, so the tag is told to add
            // 3 rows to its current item and 3 is returned.
            oRange = this.SelectionRange;
            iRow = oRange.Row;//插入的位置
            iCount = oRange.RowCount;//插入行数

            try
            {
                //增加一行数据
                st = (Cyroto.Client.BizUI.SheetTag)this.CellActiveSheet.Tag;
                if (st != null)
                    st.CalItemRow(st.CurrentItem, true, iCount);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The count is returned even when the tag update failed and a warning was shown.
            return iCount;
        }
        public override int RemoveRow()//删除行集的数据
        {
            FarPoint.Win.Spread.Model.CellRange oRange;
            int iRow;
            int iCount;
            Cyroto.Client.BizUI.SheetTag st;
            oRange = this.SelectionRange;
            iRow = oRange.Row;
            iCount = oRange.RowCount;

            // Refuses when the selection spans every row, so at least one row always remains. In
            // that case 0 is returned and the tag is left untouched.
            if (iCount == this.CellActiveSheet.RowCount)
            {
                MessageBox.Show("不能将所有的行全部删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
            //删除一行数据

            st = (Cyroto.Client.BizUI.SheetTag)this.CellActiveSheet.Tag;
            // There is no try block here, so an exception from the tag reaches the caller.
            if (st != null)
                st.CalItemRow(st.CurrentItem, false, iCount);
            return iCount;
        }

        public override int InsertCol()
        {
            Cyroto.Client.BizUI.SheetTag st;

            FarPoint.Win.Spread.Model.CellRange oRange;
            int iCol;
            int iCount;
            // Columns are passed by start index and count; for example, columns 2 to 3 give
            // InsertCol(2, 2).
            oRange = this.SelectionRange;
            iCol = oRange.Column;
            iCount = oRange.ColumnCount;

            try
            {
                //增加列
                st = (Cyroto.Client.BizUI.SheetTag)this.CellActiveSheet.Tag;
                if (st != null)
                    st.InsertCol(iCol, iCount);
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return iCount;
        }
        public override int RemoveCol()
        {
            FarPoint.Win.Spread.Model.CellRange oRange;
            int iCol;
            int iCount;
            Cyroto.Client.BizUI.SheetTag st;

            oRange = this.SelectionRange;
            iCol = oRange.Column;
            iCount = oRange.ColumnCount;

            // Same guard as for rows: removing every column is refused and 0 is returned.
            if (iCount == this.CellActiveSheet.ColumnCount)
            {
                MessageBox.Show("不能将所有的列全部删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
            //删除列

            st = (Cyroto.Client.BizUI.SheetTag)this.CellActiveSheet.Tag;
            if (st != null)
                st.RemoveCol(iCol, iCount);

            return iCount;
        }
        #endregion
        #region 公式与函数
        //打开公式计算器
        public override void CellFormular()
        {
            try
            {
                // A second call while the dialog is open does nothing, which keeps one dialog per
                // control.
                if (FormularDlg == null)
                {
                    FormularDlg = new FormularAndFunDesigner(base.Cell.ActiveSheet);

                    int mRow = this.Cell.ActiveSheet.ActiveCell.Row.Index;
                    int mCol = this.Cell.ActiveSheet.ActiveCell.Column.Index;

                    FormularDlg.Result = base.CellActiveSheet.Cells[mRow, mCol].Formula;
                    // The dialog is shown modeless and on top, so the user can keep selecting
                    // cells while editing.
                    FormularDlg.TopMost = true;

                    FormularDlg.AfterOK += new AfterOKEventHandler(FormularDlg_AfterOK);
                    FormularDlg.FormClosed += new FormClosedEventHandler(FormularDlg_FormClosed);
                

                    FormularDlg.Show();
                }
            }

            catch (Exception)
            {
                // Cleared on failure so the next call can try to create the dialog again.
                FormularDlg = null;
                MessageBox.Show("公式错误或不完整", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected virtual void FormularDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Resetting here lets CellFormular open a new dialog later and stops selection changes
            // from writing to a closed form.
            FormularDlg = null;
        }

        protected virtual void Cell_SelectionChanging(object sender, SelectionChangingEventArgs e)
        {
        }

        protected virtual void FormularDlg_AfterOK(object sender, AfterOKEventArgs e)
        {
            try
            {
                FormularAndFunDesigner fd = (FormularAndFunDesigner)sender;
                // Writes to the cell that is active when OK is pressed, not the one that was
                // active when the dialog opened.
                base.CellActiveSheet.Cells[base.Cell.ActiveSheet.ActiveCell.Row.Index, base.Cell.ActiveSheet.ActiveCell.Column.Index].Formula = fd.Result;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        protected override void AddSheet_Click(object sender, EventArgs e)
        {
            base.AddSheet_Click(sender, e);
            // Relies on the base handler appending the new sheet as the last one, because that is
            // the sheet tagged here.
            this.Cell.Sheets[this.Cell.Sheets.Count - 1].Tag = new Cyroto.Client.BizUI.SheetTag(this.Cell.Sheets[this.Cell.Sheets.Count - 1]);
        }
    }




}
