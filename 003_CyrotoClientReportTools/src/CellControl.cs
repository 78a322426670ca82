/*
 * The spreadsheet host control of the report and sheet screens: a toolbar over a spread (Cell, a
 * MyCell).
 * CellData reads and writes the whole spread as bytes; DataDirty is raised when a cell changes.
 * The sheet items raise ToolItemClicked with their action first; unless a handler sets
 * UserHandled, the control then does the action itself (save does nothing more here). The row and
 * column items ask InsertRow, RemoveRow, InsertCol or RemoveCol how many rows or columns to insert
 * or remove at the selection (a subclass keeps its bookkeeping there, or answers 0 to refuse).
 */
using System;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

namespace Cyroto.Client.BizUI
{
    public class CellControl : UserControl
    {
        public enum ActionType
        {
            SheetSave,
            SheetClear,
            AddNewSheet,
            RemoveActiveSheet
        }

        public class ToolItemEventAgers : EventArgs
        {
            public ActionType Action;
            /// <summary>
            /// 为 true 时控件不再执行该操作
            /// </summary>
            public bool UserHandled = false;
        }

        public delegate void DataDirtyHandler();
        public delegate void ToolItemClickHandler(object sender, ToolItemEventAgers e);

        public event DataDirtyHandler DataDirty;
        public event ToolItemClickHandler ToolItemClicked;

        /// <summary>
        /// 表格
        /// </summary>
        public MyCell Cell;
        private ToolStrip toolStrip1;

        private string _GUID = Guid.NewGuid().ToString();
        /// <summary>
        /// 控件唯一标识
        /// </summary>
        public string GUID
        {
            get { return _GUID; }
            set { _GUID = value; }
        }

        public CellControl()
        {
            this.Cell = new MyCell();
            this.Cell.Dock = DockStyle.Fill;
            this.New();
            this.Cell.Change += delegate { if (DataDirty != null) DataDirty(); };
            this.toolStrip1 = new ToolStrip();
            AddToolItem("保存", ActionType.SheetSave);
            AddToolItem("清空", ActionType.SheetClear);
            this.toolStrip1.Items.Add("新建表单", null, new EventHandler(AddSheet_Click));
            AddToolItem("删除表单", ActionType.RemoveActiveSheet);
            this.toolStrip1.Items.Add("打开", null, delegate { OpenCellFile(); });
            this.toolStrip1.Items.Add("导入Excel", null, delegate { LoadExcel(); });
            this.toolStrip1.Items.Add("插入行", null, delegate { CellActiveSheet.AddRows(SelectionRange.Row, InsertRow()); });
            this.toolStrip1.Items.Add("删除行", null, delegate { CellActiveSheet.RemoveRows(SelectionRange.Row, RemoveRow()); });
            this.toolStrip1.Items.Add("插入列", null, delegate { CellActiveSheet.AddColumns(SelectionRange.Column, InsertCol()); });
            this.toolStrip1.Items.Add("删除列", null, delegate { CellActiveSheet.RemoveColumns(SelectionRange.Column, RemoveCol()); });
            this.toolStrip1.Items.Add("公式", null, delegate { CellFormular(); });
            this.Controls.Add(this.Cell);
            this.Controls.Add(this.toolStrip1);
        }

        private void AddToolItem(string Text, ActionType Action)
        {
            ToolStripButton item = new ToolStripButton(Text);
            item.Click += delegate { OnToolItemClicked(Action); };
            this.toolStrip1.Items.Add(item);
        }

        private bool OnToolItemClicked(ActionType Action)
        {
            ToolItemEventAgers e = new ToolItemEventAgers();
            e.Action = Action;
            if (ToolItemClicked != null)
            {
                ToolItemClicked(this, e);
            }
            if (e.UserHandled)
            {
                return false;
            }
            switch (Action)
            {
                case ActionType.SheetClear:
                    CellActiveSheet.ClearRange(0, 0, CellActiveSheet.RowCount, CellActiveSheet.ColumnCount, false);
                    break;
                case ActionType.RemoveActiveSheet:
                    if (Cell.Sheets.Count > 1)
                    {
                        Cell.Sheets.RemoveAt(Cell.ActiveSheetIndex);
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// 新建表单：加在最后并成为当前表单
        /// </summary>
        protected virtual void AddSheet_Click(object sender, EventArgs e)
        {
            if (OnToolItemClicked(ActionType.AddNewSheet))
            {
                Cell.Sheets.Add(new SheetView());
                Cell.ActiveSheetIndex = Cell.Sheets.Count - 1;
            }
        }

        /// <summary>
        /// 打开表格文件
        /// </summary>
        public virtual void OpenCellFile()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Cell.Open(dialog.FileName);
            }
        }

        /// <summary>
        /// 导入 Excel 文件
        /// </summary>
        public virtual void LoadExcel()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Excel|*.xls;*.xlsx";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Cell.OpenExcel(dialog.FileName);
            }
        }

        /// <summary>
        /// 在选择处插入的行数
        /// </summary>
        public virtual int InsertRow()
        {
            return SelectionRange.RowCount;
        }

        public virtual int RemoveRow()
        {
            return SelectionRange.RowCount;
        }

        public virtual int InsertCol()
        {
            return SelectionRange.ColumnCount;
        }

        public virtual int RemoveCol()
        {
            return SelectionRange.ColumnCount;
        }

        /// <summary>
        /// 编辑当前单元格的公式
        /// </summary>
        public virtual void CellFormular()
        {
            Cell cell = CellActiveSheet.ActiveCell;
            string formula = Microsoft.VisualBasic.Interaction.InputBox("公式：", "公式", cell.Formula, -1, -1);
            if (formula != "")
            {
                cell.Formula = formula;
            }
        }

        /// <summary>
        /// 当前表单
        /// </summary>
        public SheetView CellActiveSheet
        {
            get { return Cell.ActiveSheet; }
        }

        public int CellActiveSheetIndex
        {
            get { return Cell.ActiveSheetIndex; }
            set { Cell.ActiveSheetIndex = value; }
        }

        /// <summary>
        /// 表格数据；为 null 时是一张空表单
        /// </summary>
        public byte[] CellData
        {
            get
            {
                MemoryStream stream = new MemoryStream();
                Cell.Save(stream, false);
                return stream.ToArray();
            }
            set
            {
                if (value == null)
                {
                    New();
                    return;
                }
                Cell.Open(new MemoryStream(value));
            }
        }

        /// <summary>
        /// 新建：只留一张空表单
        /// </summary>
        public virtual void New()
        {
            Cell.Reset();
        }

        /// <summary>
        /// 当前选择区域，没有选择时是当前单元格
        /// </summary>
        public CellRange SelectionRange
        {
            get
            {
                CellRange range = CellActiveSheet.GetSelection(0);
                return range != null ? range : new CellRange(CellActiveSheet.ActiveRowIndex, CellActiveSheet.ActiveColumnIndex, 1, 1);
            }
        }

        /// <summary>
        /// 当前选择区域的单元格
        /// </summary>
        public Cell SelectionCells
        {
            get
            {
                CellRange range = SelectionRange;
                return CellActiveSheet.Cells[range.Row, range.Column, range.Row + range.RowCount - 1, range.Column + range.ColumnCount - 1];
            }
        }

        public void GetSelection(out int Row, out int Column, out int RowCount, out int ColumnCount)
        {
            CellRange range = SelectionRange;
            Row = range.Row;
            Column = range.Column;
            RowCount = range.RowCount;
            ColumnCount = range.ColumnCount;
        }
    }
}
