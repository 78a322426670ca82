/*
 * Extends the spreadsheet cell control so that every sheet carries a SheetTag in its Tag, created
 * whenever a sheet is opened, loaded from Excel, made new or added, and keeps that tag informed
 * when rows or columns are inserted or removed. The row and column edits read the current
 * selection range and return its count, and removal is refused when it would cover the whole
 * sheet. A single floating formula designer is kept in FormularDlg: it is opened once, seeded with
 * the active cell's formula, refreshed on every selection change, writes its result back on OK and
 * clears the field when closed so it can be reopened.
 */
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread;
using Cyroto.Client.ReportTools;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.Report
{
	public class rptCellControl : CellControl
	{
        /// <summary>
        /// Null when no designer is shown; CellFormular creates one only while this is null, and
        /// FormularDlg_FormClosed resets it.
        /// </summary>
        protected FormularAndFunDesigner FormularDlg = null;


        public rptCellControl()
        {
            // Subscribed once per control so that moving the selection can resync an open formula
            // designer.
            this.Cell.SelectionChanged += Cell_SelectionChanged1;
        }

        protected virtual void Cell_SelectionChanged1(object sender, SelectionChangedEventArgs e)
		{
			// Acts only while the designer is open, replacing its text with the formula of the
			// newly active cell so the designer always shows the cell under the cursor.
			if (FormularDlg != null)
			{
				int iRow = this.Cell.ActiveSheet.ActiveCell.Row.Index ;
				int iCol = this.Cell.ActiveSheet.ActiveCell.Column.Index ;

                FormularDlg.Result = this.CellActiveSheet.Cells[iRow, iCol].Formula;
			}
		}
        protected override void fpSpread1_TextTipFetch(object sender, TextTipFetchEventArgs e)
        {
            try
            {
            }
            catch
            {
            }
        }
        public override void OpenCellFile()
        {
            base.OpenCellFile();
            // The tag is built after the base load so it wraps the freshly opened sheet; the row
            // and column methods below look for a SheetTag here.
            this.CellActiveSheet.Tag= new SheetTag(this.CellActiveSheet);
        }
        public override void LoadExcel()
        {
            base.LoadExcel();
            this.CellActiveSheet.Tag = new SheetTag(this.CellActiveSheet);
        }

        public override void New()
        {
            base.New();
            // The tag is created before the counts change, leaving a sheet of zero rows and 50
            // columns.
            this.CellActiveSheet.Tag = new SheetTag(this.CellActiveSheet);
            this.CellActiveSheet.RowCount = 0;
            this.CellActiveSheet.ColumnCount = 50;
        }

        public override int InsertRow()
        {
            CellRange cl = this.SelectionRange;
            int Row = cl.Row;
            int rowCount = cl.RowCount;
            try
            {
                // The cast throws if Tag holds another type, and that error is shown as a warning;
                // a null tag just skips the update.
                SheetTag tag = (SheetTag)this.CellActiveSheet.Tag;
                if (tag != null)
                    tag.CalItemRow(tag.CurrentItem, true,rowCount);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return rowCount;
        }
        public override int RemoveRow()
        {
            CellRange cl = this.SelectionRange;
            int Row = cl.Row;
            int rowCount = cl.RowCount;
            // Removing every row is refused with a warning and a result of 0, e.g. selecting all
            // 10 rows of a 10-row sheet returns 0 while selecting 4 returns 4.
            if (rowCount == this.CellActiveSheet .RowCount)
            {
                MessageBox.Show("不能将所有的行全部删除！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return 0;
            }
            // There is no try block here, so errors from the cast or the tag reach the caller.
            SheetTag tag = (SheetTag)this.CellActiveSheet.Tag;
            if (tag != null)
                tag.CalItemRow(tag.CurrentItem , false, rowCount);
            return rowCount;
        }

        public override int InsertCol()
        {
            CellRange cl = this.SelectionRange;
            int col = cl.Column;
            int colCount = cl.ColumnCount;
            try
            {
                SheetTag tag = (SheetTag)this.CellActiveSheet.Tag;
                if (tag != null)
                    tag.InsertCol(col, colCount);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


            return colCount;
        }
        public override int RemoveCol()
        {
            CellRange cl = this.SelectionRange;
            int col = cl.Column;
            int colCount = cl.ColumnCount;
            // As with rows, a selection spanning every column returns 0 and leaves the tag
            // untouched.
            if (colCount == this.CellActiveSheet.ColumnCount)
            {
                MessageBox.Show("不能将所有的列全部删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
            SheetTag tag = (SheetTag)this.CellActiveSheet.Tag;
            if (tag != null)
                tag.RemoveCol(col, colCount);
            return colCount;
        }

        public override void CellFormular()
        {
            try 
 	        {	        
                // A second call while the designer is open does nothing; it is shown modeless and
                // TopMost so the user can keep moving the selection, which Cell_SelectionChanged1
                // follows.
                if (FormularDlg == null)
                {
                    FormularDlg = new FormularAndFunDesigner(this.Cell.ActiveSheet);
                    
                    int iRow = this.Cell.ActiveSheet.ActiveCell.Row.Index;
                    int iCol = this.Cell.ActiveSheet.ActiveCell.Column.Index;

                    FormularDlg.Result = this.CellActiveSheet.Cells[iRow, iCol].Formula;
                    FormularDlg.TopMost = true;
                    FormularDlg.AfterOK += FormularDlg_AfterOK;
                    FormularDlg.FormClosed += FormularDlg_FormClosed;
                    FormularDlg.Show();
                }

		    }

            catch (Exception )
            {
                // Any failure while building or showing the designer discards it so that the next
                // call can try again.
                FormularDlg = null;
                MessageBox.Show("公式错误或不完整", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        protected virtual void FormularDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the field is what allows CellFormular to open a new designer later.
            FormularDlg = null;
        }
        protected virtual void Cell_SelectionChanging(object sender, SelectionChangingEventArgs e)
        {
        }

		protected virtual void FormularDlg_AfterOK(object sender, AfterOKEventArgs e)
		{
			try 
			{	
				FormularAndFunDesigner dlg=(FormularAndFunDesigner )sender;

                // Writes to whichever cell is active when OK is pressed, which may differ from the
                // cell the designer opened on.
                this.CellActiveSheet.Cells[this.Cell.ActiveSheet.ActiveCell.Row.Index, this.Cell.ActiveSheet.ActiveCell.Column.Index].Formula=dlg.Result;
			}
			catch (Exception err ) 
			{    
				MessageBox.Show(err.Message,"提示",MessageBoxButtons.OK,MessageBoxIcon.Warning );  
			}
		}

        protected override void AddSheet_Click(object sender, EventArgs e)
        {
            base.AddSheet_Click(sender, e);
            // The base handler appends the new sheet, so the last index is the one that gets a
            // tag.
            this.Cell.Sheets[this.Cell.Sheets.Count - 1].Tag = new SheetTag(this.Cell.Sheets[this.Cell.Sheets.Count - 1]);
        }


    }
}
