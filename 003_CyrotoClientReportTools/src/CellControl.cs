/*
 * The spreadsheet host control of the report and sheet screens: a toolbar over a spread (Cell, a
 * MyCell).
 * CellData reads and writes the whole spread as bytes; DataDirty is raised when a cell changes.
 * The sheet items raise ToolItemClicked with their action first; unless a handler sets
 * UserHandled, the control then does the action itself (save does nothing more here). The row and
 * column items ask InsertRow, RemoveRow, InsertCol or RemoveCol how many rows or columns to insert
 * or remove at the selection (a subclass keeps its bookkeeping there, or answers 0 to refuse).
 * XmlDocument is the whole spread as XML text. A cell's own tag (GetCellTag/SetCellTag) is the
 * cell's Tag; SheetView.Tag stays for the designer's DesignTager text. The Current* members are the
 * colours of the active cell and the first column's width and first row's height of the sheet.
 * ReRegeditMthd registers the cell formulas of SYS_CELLMETHOD (Agent.GetCellMthds) on every sheet
 * of a control; each formula gets the control's GUID, the sheet and the control, so it finds what
 * the screen left in the custom cache under that GUID. The control registers them when it loads,
 * and afterwards on each sheet that joins it (New, CellData, a new sheet, a sheet moved in from
 * another control).
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.CalcEngine;
using Cyroto.Interfaces.Interfaces;
using Cyroto.Services;

namespace Cyroto.Client.BizUI
{
    public partial class CellControl : UserControl
    {
        /// <summary>
        /// Only SheetClear and RemoveActiveSheet have work in the switch of OnToolItemClicked;
        /// AddNewSheet's work follows in AddSheet_Click, and SheetSave is left wholly to
        /// ToolItemClicked handlers.
        /// </summary>
        public enum ActionType
        {
            SheetSave,
            SheetClear,
            AddNewSheet,
            /// <summary>
            /// Ignored by the control while the spread has a single sheet, so at least one sheet
            /// remains after this action.
            /// </summary>
            RemoveActiveSheet
        }

        public partial class ToolItemEventAgers : EventArgs
        {
            /// <summary>
            /// Set by OnToolItemClicked before any handler runs, so one handler can serve every
            /// item by switching on it.
            /// </summary>
            public ActionType Action;
            /// <summary>
            /// 为 true 时控件不再执行该操作
            /// </summary>
            public bool UserHandled = false;
        }

        /// <summary>
        /// Carries no arguments: a listener learns that some cell changed, not which one, and must
        /// read CellData or the cells itself.
        /// </summary>
        public delegate void DataDirtyHandler();
        public delegate void ToolItemClickHandler(object sender, ToolItemEventAgers e);

        public event DataDirtyHandler DataDirty;
        /// <summary>
        /// Also raised with AddNewSheet from the context menu, because its new-sheet item shares
        /// AddSheet_Click with the toolbar button.
        /// </summary>
        public event ToolItemClickHandler ToolItemClicked;
        /// <summary>
        /// 行列与文件操作执行前（Handled 为 true 时不执行）
        /// </summary>
        public event ExcuteAction BeforeExcute;
        /// <summary>
        /// 行列与文件操作执行后
        /// </summary>
        public event ExcuteAction AfterExcute;

        /// <summary>
        /// 表格
        /// </summary>
        public MyCell Cell;
        /// <summary>
        /// Its items are added in a fixed order in the constructor; the save button must stay first
        /// because t_Save reads Items[0].
        /// </summary>
        public ToolStrip toolStrip1;
        /// <summary>
        /// Holds the insert and delete row and column items and the formula item, each added in the
        /// constructor.
        /// </summary>
        public ToolStrip toolStrip2;
        /// <summary>
        /// Kept so ShowFormularBar can show or hide just this one item of toolStrip2.
        /// </summary>
        private ToolStripItem _FormularItem;
        /// <summary>
        /// 打开、查找、打印全部、计算按钮，打印下拉按钮（默认不显示）
        /// </summary>
        public ToolStripItem t_Open, t_Search, t_PrintAllSheets, t_Compute;
        /// <summary>
        /// Hidden when built; a screen sets Visible to offer print, preview and print setup.
        /// </summary>
        public ToolStripDropDownButton toolStripDropDownButton1;
        /// <summary>
        /// 版权信息
        /// </summary>
        public string Auth = "";

        /// <summary>
        /// A fresh GUID for each instance unless a screen assigns one through GUID.
        /// </summary>
        private string _GUID = Guid.NewGuid().ToString();
        /// <summary>
        /// 控件唯一标识
        /// </summary>
        public string GUID
        {
            get { return _GUID; }
            // RegeditMthd copies the string into each formula when it registers, so a GUID set
            // after registration reaches the sheets already registered only after another
            // ReRegeditMthd call.
            set { _GUID = value; }
        }

        /// <summary>
        /// Builds the spread first, then both tool strips and the context menu items, and adds the
        /// controls last; save, clear, delete and new sheet raise ToolItemClicked, while open,
        /// Excel import and the row and column commands go through Excute and its BeforeExcute and
        /// AfterExcute events.
        /// </summary>
        public CellControl()
        {
            this.Cell = new MyCell();
            this.Cell.Dock = DockStyle.Fill;
            // Runs before Sheets.Changed is subscribed, so the reset's sheets are not handled by
            // Sheets_Changed; OnLoad registers formulas on them instead.
            this.New();
            this.Cell.Sheets.Changed += new System.ComponentModel.CollectionChangeEventHandler(Sheets_Changed);
            // Fires DataDirty for every change event of the spread; the null check lets the
            // control run with no listeners.
            this.Cell.Change += delegate { if (DataDirty != null) DataDirty(); };
            this.toolStrip1 = new ToolStrip();
            this.toolStrip2 = new ToolStrip();
            // Save is added first so it is Items[0] of toolStrip1, which t_Save depends on.
            AddToolItem("保存", ActionType.SheetSave);
            AddToolItem("清空", ActionType.SheetClear);
            // Not built with AddToolItem: AddSheet_Click raises ToolItemClicked itself and uses
            // its result to decide whether to add the sheet.
            this.toolStrip1.Items.Add("新建表单", null, new EventHandler(AddSheet_Click));
            AddToolItem("删除表单", ActionType.RemoveActiveSheet);
            // The TypeFalg strings "Open", "LoadExcel", "InsertRow", "RemoveRow", "InserCol" and
            // "RemoveCol" are what BeforeExcute and AfterExcute handlers see, spelled exactly as
            // given here.
            this.t_Open = this.toolStrip1.Items.Add("打开", null, delegate { Excute("Open", OpenCellFile); });
            this.toolStrip1.Items.Add("导入Excel", null, delegate { Excute("LoadExcel", LoadExcel); });
            // Search, PrintAll, Compute and the print menu items bypass Excute, so BeforeExcute
            // cannot cancel them.
            this.t_Search = this.toolStrip1.Items.Add("查找", null, delegate { Search(); });
            this.t_PrintAllSheets = this.toolStrip1.Items.Add("打印全部", null, delegate { PrintAll(); });
            // Recalculates the active sheet only, not the other sheets.
            this.t_Compute = this.toolStrip1.Items.Add("计算", null, delegate { CellActiveSheet.RecalculateAll(); });
            this.toolStripDropDownButton1 = new ToolStripDropDownButton("打印");
            this.toolStripDropDownButton1.DropDownItems.Add("打印", null, delegate { Print(); });
            this.toolStripDropDownButton1.DropDownItems.Add("打印预览", null, delegate { PrintPreview(); });
            this.toolStripDropDownButton1.DropDownItems.Add("打印设置", null, delegate { PrintSetting(); });
            this.toolStripDropDownButton1.Visible = false;
            this.toolStrip1.Items.Add(this.toolStripDropDownButton1);
            // The count comes from InsertRow inside the delegate, so it is asked only when
            // BeforeExcute did not cancel. Example: rows 3 to 5 selected gives AddRows(3, 3),
            // three new rows at index 3.
            this.toolStrip2.Items.Add("插入行", null, delegate { Excute("InsertRow", delegate { CellActiveSheet.AddRows(SelectionRange.Row, InsertRow()); }); });
            this.toolStrip2.Items.Add("删除行", null, delegate { Excute("RemoveRow", delegate { CellActiveSheet.RemoveRows(SelectionRange.Row, RemoveRow()); }); });
            // Same pattern as the row items, with the selection's first column and the count
            // InsertCol or RemoveCol returns.
            this.toolStrip2.Items.Add("插入列", null, delegate { Excute("InserCol", delegate { CellActiveSheet.AddColumns(SelectionRange.Column, InsertCol()); }); });
            this.toolStrip2.Items.Add("删除列", null, delegate { Excute("RemoveCol", delegate { CellActiveSheet.RemoveColumns(SelectionRange.Column, RemoveCol()); }); });
            this._FormularItem = this.toolStrip2.Items.Add("公式", null, delegate { CellFormular(); });
            // Sharing AddSheet_Click means an override of it changes both the toolbar button and
            // the context menu item.
            this.Cell.Menu.NewMenuSplitItem.Click += new EventHandler(AddSheet_Click);
            // Repeats the toolStrip2 row and column items in the context menu with the same
            // TypeFalg strings, so handlers cannot tell the two apart.
            this.Cell.Menu.RowMenu.DropDownItems.Add("插入行", null, delegate { Excute("InsertRow", delegate { CellActiveSheet.AddRows(SelectionRange.Row, InsertRow()); }); });
            this.Cell.Menu.RowMenu.DropDownItems.Add("删除行", null, delegate { Excute("RemoveRow", delegate { CellActiveSheet.RemoveRows(SelectionRange.Row, RemoveRow()); }); });
            this.Cell.Menu.ColumnMenu.DropDownItems.Add("插入列", null, delegate { Excute("InserCol", delegate { CellActiveSheet.AddColumns(SelectionRange.Column, InsertCol()); }); });
            this.Cell.Menu.ColumnMenu.DropDownItems.Add("删除列", null, delegate { Excute("RemoveCol", delegate { CellActiveSheet.RemoveColumns(SelectionRange.Column, RemoveCol()); }); });
            // Docking follows the reverse of this order: toolStrip1, added last, docks at the very
            // top, toolStrip2 below it, and the Fill-docked spread takes the rest.
            this.Controls.Add(this.Cell);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
        }

        /// <summary>
        /// BeforeExcute and AfterExcute get the same args object, so AfterExcute sees any values a
        /// Before handler set; when Handled is set, neither Action nor AfterExcute runs, and if
        /// Action throws, AfterExcute is not raised either.
        /// </summary>
        private void Excute(string TypeFalg, MethodInvoker Action)
        {
            ExcuteActionArgs e = new ExcuteActionArgs();
            e.Sender = this;
            e.CurrentGuid = GUID;
            e.TypeFalg = TypeFalg;
            if (BeforeExcute != null)
            {
                BeforeExcute(this, e);
            }
            if (e.Handled)
            {
                return;
            }
            Action();
            if (AfterExcute != null)
            {
                AfterExcute(this, e);
            }
        }

        private void AddToolItem(string Text, ActionType Action)
        {
            ToolStripButton item = new ToolStripButton(Text);
            // The delegate captures this call's Action parameter, so each button raises its own
            // action type; the return value of OnToolItemClicked is dropped here.
            item.Click += delegate { OnToolItemClicked(Action); };
            this.toolStrip1.Items.Add(item);
        }

        /// <summary>
        /// Returns false when a handler set UserHandled and true otherwise, even when the switch
        /// did nothing; only AddSheet_Click uses the result.
        /// </summary>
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
                    // Clears the whole sheet from cell 0,0 over its current row and column counts;
                    // the sheet keeps those counts.
                    CellActiveSheet.ClearRange(0, 0, CellActiveSheet.RowCount, CellActiveSheet.ColumnCount, false);
                    break;
                case ActionType.RemoveActiveSheet:
                    // With a single sheet the click does nothing but still returns true.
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
            // Example: with three sheets the new one goes to index 3 and becomes active; adding it
            // raises Sheets.Changed, which registers the cell formulas on it once the handle
            // exists.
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
                // Replaces the spread with the chosen file; a cancelled dialog leaves it
                // unchanged.
                Cell.Open(dialog.FileName);
            }
        }

        /// <summary>
        /// 导入 Excel 文件
        /// </summary>
        public virtual void LoadExcel()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // Offers both .xls and .xlsx; SaveExcel offers only .xls.
            dialog.Filter = "Excel|*.xls;*.xlsx";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Cell.OpenExcel(dialog.FileName);
            }
        }

        /// <summary>
        /// 另存为 Excel 文件
        /// </summary>
        public virtual void SaveExcel()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Excel|*.xls";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Cell.SaveExcel(dialog.FileName);
            }
        }

        /// <summary>
        /// 复制表单：得到一张不属于本表格的同样表单
        /// </summary>
        public SheetView CopySheet(SheetView Sheet)
        {
            // Serializes the whole spread and reopens it in a separate FpSpread, then takes the
            // sheet at the same index and removes it from that spread so it can join another
            // control. Sheet must be one of this control's sheets, since its index here picks the
            // copy.
            MemoryStream stream = new MemoryStream();
            Cell.Save(stream, false);
            FpSpread copy = new FpSpread();
            copy.Open(new MemoryStream(stream.ToArray()));
            SheetView sheet = copy.Sheets[Cell.Sheets.IndexOf(Sheet)];
            copy.Sheets.Remove(sheet);
            return sheet;
        }

        /// <summary>
        /// 打印当前表单，先选打印机
        /// </summary>
        public virtual void PrintSetting()
        {
            CellActiveSheet.PrintInfo.ShowPrintDialog = true;
            Print();
        }

        public virtual void Print()
        {
            // PrintInfo belongs to the sheet and keeps its settings, so Preview is set on every
            // call; PrintPreview turns it on and this turns it off.
            CellActiveSheet.PrintInfo.Preview = false;
            Cell.PrintSheet(CellActiveSheet);
        }

        public virtual void PrintPreview()
        {
            CellActiveSheet.PrintInfo.Preview = true;
            Cell.PrintSheet(CellActiveSheet);
        }

        /// <summary>
        /// 在选择处插入的行数
        /// </summary>
        public virtual int InsertRow()
        {
            // By default each of these four counts is the selection's size; a subclass returns its
            // own number. Example: B2:D4 selected gives 3 rows and 3 columns.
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
        /// 查找：从当前单元格之后按行找第一个含输入文字的单元格，使之成为当前单元格
        /// </summary>
        public virtual void Search()
        {
            // InputBox returns an empty string on Cancel, so Cancel and an empty entry both end
            // the search.
            string text = Microsoft.VisualBasic.Interaction.InputBox("查找内容：", "查找", "", -1, -1);
            if (text == "")
                return;
            SheetView sheet = CellActiveSheet;
            // Cells are numbered row by row as row × ColumnCount + column. Example: 10 columns and
            // the active cell at row 2, column 3 give start 23; the loop tests 24, 25 and on,
            // wraps through 0 and tests 23 itself last. A sheet with no rows or no columns gives
            // count 0, so the loop never runs.
            int count = sheet.RowCount * sheet.ColumnCount;
            int start = sheet.ActiveRowIndex * sheet.ColumnCount + sheet.ActiveColumnIndex;
            for (int i = 1; i <= count; i++)
            {
                int index = (start + i) % count;
                // string.Contains compares ordinally, so the match is case-sensitive.
                if (sheet.Cells[index / sheet.ColumnCount, index % sheet.ColumnCount].Text.Contains(text))
                {
                    sheet.SetActiveCell(index / sheet.ColumnCount, index % sheet.ColumnCount);
                    return;
                }
            }
        }

        /// <summary>
        /// 编辑当前单元格的公式
        /// </summary>
        public virtual void CellFormular()
        {
            Cell cell = CellActiveSheet.ActiveCell;
            // Prefilled with the current formula; since an empty answer is ignored, this dialog
            // cannot clear a formula.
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

        /// <summary>
        /// Setting this switches the active sheet; the selection key of the seven-argument
        /// GetSelection includes it.
        /// </summary>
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
                // Each read serializes the whole spread into a new array; callers may keep or
                // change it without touching the spread.
                MemoryStream stream = new MemoryStream();
                Cell.Save(stream, false);
                return stream.ToArray();
            }
            set
            {
                // Null resets to the state of New instead of opening an empty stream.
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
            // Virtual, so CellData(null), XmlDocument("") and the constructor all run an override.
            Cell.Reset();
        }

        /// <summary>
        /// 当前选择区域，没有选择时是当前单元格
        /// </summary>
        public CellRange SelectionRange
        {
            get
            {
                // GetSelection(0) is null with nothing selected; then the active cell becomes a
                // 1×1 range, e.g. active cell at row 4, column 2 gives CellRange(4, 2, 1, 1).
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
                // Turns counts into inclusive end indexes: Row 2 with RowCount 3 gives rows 2 to
                // 4.
                return CellActiveSheet.Cells[range.Row, range.Column, range.Row + range.RowCount - 1, range.Column + range.ColumnCount - 1];
            }
        }

        /// <summary>
        /// The seven-argument overload calls this one and adds the whole-row, whole-column and
        /// change flags.
        /// </summary>
        public void GetSelection(out int Row, out int Column, out int RowCount, out int ColumnCount)
        {
            CellRange range = SelectionRange;
            Row = range.Row;
            Column = range.Column;
            RowCount = range.RowCount;
            ColumnCount = range.ColumnCount;
        }

        /// <summary>
        /// 表格的 XML 文本；为空时是一张空表单
        /// </summary>
        public string XmlDocument
        {
            get
            {
                // Decodes the bytes of CellData; StreamReader detects a byte-order mark and
                // otherwise reads UTF-8, matching the UTF-8 the setter writes.
                using (StreamReader reader = new StreamReader(new MemoryStream(CellData)))
                {
                    return reader.ReadToEnd();
                }
            }
            set
            {
                // Null or empty text goes through CellData(null) and so ends in New.
                CellData = string.IsNullOrEmpty(value) ? null : System.Text.Encoding.UTF8.GetBytes(value);
            }
        }

        /// <summary>
        /// 是否显示公式按钮
        /// </summary>
        public bool ShowFormularBar
        {
            get { return _FormularItem.Visible; }
            set { _FormularItem.Visible = value; }
        }

        /// <summary>
        /// 设置当前单元格的批注
        /// </summary>
        public void SetCellNote(string Note)
        {
            // Only the active cell of the active sheet; a note for another cell needs the sheet's
            // cells directly.
            CellActiveSheet.ActiveCell.Note = Note;
        }

        /// <summary>
        /// 设置当前表单的行数、列数
        /// </summary>
        public virtual void SetCellProperty()
        {
            // The dialog is built in code on each call; only OK applies the values, and closing it
            // any other way leaves the sheet as it is.
            Form dialog = new Form();
            NumericUpDown rows = new NumericUpDown();
            NumericUpDown cols = new NumericUpDown();
            Button ok = new Button();
            // Counts are limited to 1 through 100000.
            rows.Maximum = cols.Maximum = 100000;
            rows.Minimum = cols.Minimum = 1;
            rows.Value = CellActiveSheet.RowCount;
            cols.Value = CellActiveSheet.ColumnCount;
            dialog.Controls.Add(new Label() { Text = "行数", Bounds = new Rectangle(12, 15, 50, 20) });
            dialog.Controls.Add(new Label() { Text = "列数", Bounds = new Rectangle(12, 45, 50, 20) });
            rows.Bounds = new Rectangle(70, 12, 120, 21);
            cols.Bounds = new Rectangle(70, 42, 120, 21);
            ok.Text = "确定";
            ok.Bounds = new Rectangle(115, 75, 75, 23);
            // A button with DialogResult OK closes the modal dialog with that result; AcceptButton
            // does the same for Enter.
            ok.DialogResult = DialogResult.OK;
            dialog.Controls.AddRange(new Control[] { rows, cols, ok });
            dialog.AcceptButton = ok;
            dialog.ClientSize = new Size(205, 110);
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.MaximizeBox = dialog.MinimizeBox = false;
            dialog.Text = "表格属性";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                CellActiveSheet.RowCount = (int)rows.Value;
                CellActiveSheet.ColumnCount = (int)cols.Value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Registers the sheets present at load; Sheets_Changed covers sheets added once the
            // handle exists.
            base.OnLoad(e);
            ReRegeditMthd(this);
        }

        /// <summary>
        /// 重新注册单元格公式：每张表单一组公式，公式的 GUID、Sheet、Cell 为其表格控件
        /// </summary>
        public void ReRegeditMthd(CellControl Cell)
        {
            // Works on the control passed in, which need not be this one; each formula of each
            // sheet gets that control and its GUID.
            foreach (SheetView sheet in Cell.Cell.Sheets)
            {
                RegeditMthd(Cell, sheet);
            }
        }

        private static void RegeditMthd(CellControl Cell, SheetView sheet)
        {
            // Entries that are not FunctionInfo are skipped; the rest get GUID, Sheet and Cell set
            // before they are added, so they hold them when the sheet evaluates them.
            foreach (object mthd in Agent.GetCellMthds())
            {
                FunctionInfo function = mthd as FunctionInfo;
                if (function == null)
                    continue;
                SetMthdProperty(function, "GUID", Cell.GUID);
                SetMthdProperty(function, "Sheet", sheet);
                SetMthdProperty(function, "Cell", Cell);
                sheet.AddCustomFunction(function);
            }
        }

        // 载入后加入的表单（新建、CellData、从别的表格移入的表单）也注册单元格公式，
        // 加入前已算过的公式（未注册时为 #NAME?）随即重算
        private void Sheets_Changed(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            // Skips removals and anything that is not a sheet, and acts only once the handle
            // exists; sheets present before that are registered in OnLoad.
            if (IsHandleCreated && e.Action != System.ComponentModel.CollectionChangeAction.Remove && e.Element is SheetView)
            {
                RegeditMthd(this, (SheetView)e.Element);
                ((SheetView)e.Element).RecalculateAll();
            }
        }

        // 公式基类在引用本程序集的程序集中，按名称设置其属性
        private static void SetMthdProperty(object Mthd, string Name, object Value)
        {
            System.Reflection.PropertyInfo property = Mthd.GetType().GetProperty(Name);
            // IsInstanceOfType is false for null and for a value of another type, so such a value,
            // or a name the formula lacks, is skipped without error.
            if (property != null && property.PropertyType.IsInstanceOfType(Value))
                property.SetValue(Mthd, Value, null);
        }

        /// <summary>
        /// 当前单元格的标记
        /// </summary>
        public object GetCellTag()
        {
            // Reads the active cell of the active sheet; the overload takes any cell, but of the
            // active sheet only.
            return GetCellTag(CellActiveSheet.ActiveRowIndex, CellActiveSheet.ActiveColumnIndex);
        }

        public object GetCellTag(int Row, int Column)
        {
            return CellActiveSheet.Cells[Row, Column].Tag;
        }

        public void SetCellTag(object Tag)
        {
            SetCellTag(CellActiveSheet.ActiveRowIndex, CellActiveSheet.ActiveColumnIndex, Tag);
        }

        /// <summary>
        /// Row and column index the active sheet, not a chosen one.
        /// </summary>
        public void SetCellTag(int Row, int Column, object Tag)
        {
            CellActiveSheet.Cells[Row, Column].Tag = Tag;
        }

        /// <summary>
        /// 设置单元格的值
        /// </summary>
        public void SetCellValue(int Row, int Column, object Value)
        {
            // Also writes to the active sheet; set CellActiveSheetIndex first to reach another.
            CellActiveSheet.Cells[Row, Column].Value = Value;
        }

        /// <summary>
        /// 当前单元格的背景色
        /// </summary>
        public Color CurrentCellBackColor
        {
            get { return CellActiveSheet.ActiveCell.BackColor; }
            set { CellActiveSheet.ActiveCell.BackColor = value; }
        }

        /// <summary>
        /// Same as CurrentCellBackColor, for the text colour of the active cell.
        /// </summary>
        public Color CurrentCellForeColor
        {
            get { return CellActiveSheet.ActiveCell.ForeColor; }
            set { CellActiveSheet.ActiveCell.ForeColor = value; }
        }

        /// <summary>
        /// 当前表单第一列的宽度
        /// </summary>
        public float CurrentFirstColWidth
        {
            // Column 0 of the active sheet; CurrentFirstRowHeight likewise uses row 0.
            get { return CellActiveSheet.Columns[0].Width; }
            set { CellActiveSheet.Columns[0].Width = value; }
        }

        public float CurrentFirstRowHeight
        {
            get { return CellActiveSheet.Rows[0].Height; }
            set { CellActiveSheet.Rows[0].Height = value; }
        }
    }
}
