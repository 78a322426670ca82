// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); the xls file is written with NPOI.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;
using IS.VELVETO.WinUI.DataExport;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace IS.VELVETO.WinUI.DataExport
{
    public enum ExportPhase { Link, Export, End }

    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

    public partial class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(ExportPhase phase, int position) { Phase = phase; Position = position; }
        public ExportPhase Phase { get; private set; }
        /// <summary>Percent done, 0 to 100.</summary>
        public int Position { get; private set; }
    }

    /// <summary>How an exported cell looks.</summary>
    public partial class ExportCellStyle
    {
        public Font Font { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public bool Bold { get; set; }
    }

    /// <summary>A target that takes cells by column and row and writes them out on Commit.</summary>
    public interface IExportProvider
    {
        void SetCellString(int col, int row, string text);
        void SetCellData(int col, int row, object data);
        void SetCellStyle(int col, int row, ExportCellStyle style);
        void SetCellStyleAndUnion(int col, int row, int width, int height, ExportCellStyle style);
        void Commit();
    }

    /// <summary>Writes the cells to an Excel 97-2003 (.xls) file.</summary>
    public partial class ExportXlsProvider : IExportProvider
    {
        private readonly string fileName;
        private readonly HSSFWorkbook book = new HSSFWorkbook();
        private readonly ISheet sheet;
        private readonly Dictionary<bool, ICellStyle> styles = new Dictionary<bool, ICellStyle>();

        public ExportXlsProvider(string fileName)
        {
            this.fileName = fileName;
            sheet = book.CreateSheet("Sheet1");
        }
        public string FileName { get { return fileName; } }

        private ICell Cell(int col, int row)
        {
            IRow r = sheet.GetRow(row) ?? sheet.CreateRow(row);
            return r.GetCell(col) ?? r.CreateCell(col);
        }

        public void SetCellString(int col, int row, string text) { Cell(col, row).SetCellValue(text ?? ""); }

        public void SetCellData(int col, int row, object data)
        {
            ICell c = Cell(col, row);
            if (data == null || data is DBNull) c.SetCellValue("");
            else if (data is DateTime) c.SetCellValue(((DateTime)data).ToString("yyyy-MM-dd HH:mm:ss"));
            else if (data is bool) c.SetCellValue((bool)data);
            else if (data is byte[]) c.SetCellValue("");
            else if (data is IConvertible && !(data is string) && !(data is char))
            {
                try { c.SetCellValue(Convert.ToDouble(data)); } catch (Exception) { c.SetCellValue(data.ToString()); }
            }
            else c.SetCellValue(data.ToString());
        }

        public void SetCellStyle(int col, int row, ExportCellStyle style)
        {
            if (style == null || !style.Bold) return;
            ICellStyle s;
            if (!styles.TryGetValue(true, out s))
            {
                s = book.CreateCellStyle();
                IFont f = book.CreateFont();
                f.IsBold = true;
                s.SetFont(f);
                styles[true] = s;
            }
            Cell(col, row).CellStyle = s;
        }

        public void SetCellStyleAndUnion(int col, int row, int width, int height, ExportCellStyle style)
        {
            SetCellStyle(col, row, style);
            if (width > 1 || height > 1) sheet.AddMergedRegion(new CellRangeAddress(row, row + height - 1, col, col + width - 1));
        }

        public void Commit()
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write)) book.Write(fs);
        }
    }
}

namespace IS.VELVETO.WinUI.DataExpress.Grid.Export
{
    /// <summary>Writes a grid view's column captions and rows to an export provider.</summary>
    public partial class GridViewExportLink
    {
        protected bool isMasterView;

        public GridViewExportLink(BaseView view, IExportProvider provider)
        {
            View = view as GridView;
            Provider = provider;
            isMasterView = true;
            ExportAll = true;
        }

        public GridView View { get; private set; }
        public IExportProvider Provider { get; private set; }
        /// <summary>All rows, or the selected rows only.</summary>
        public bool ExportAll { get; set; }
        public bool ExportCellsAsDisplayText { get; set; }
        public bool ExportDetails { get; set; }
        public event ProgressEventHandler Progress;

        /// <summary>Writes the header and the rows, then commits the provider (writes the file).</summary>
        public void ExportTo(bool commit)
        {
            if (View == null) return;
            List<GridColumn> cols = View.VisibleColumns;
            ExportCellStyle header = new ExportCellStyle { Bold = true };
            for (int i = 0; i < cols.Count; i++)
            {
                Provider.SetCellString(i, 0, cols[i].Caption);
                Provider.SetCellStyle(i, 0, header);
            }
            int[] handles;
            if (ExportAll)
            {
                handles = new int[View.RowCount];
                for (int i = 0; i < handles.Length; i++) handles[i] = i;
            }
            else handles = View.GetSelectedRows();
            for (int i = 0; i < handles.Length; i++)
            {
                LoadRowData(0, i + 1, handles[i]);
                OnProgress(ExportPhase.Export, (i + 1) * 100 / handles.Length);
            }
            if (commit) Provider.Commit();
            OnProgress(ExportPhase.End, 100);
        }

        protected void OnProgress(ExportPhase phase, int position)
        {
            if (Progress != null) Progress(this, new ProgressEventArgs(phase, position));
        }

        /// <summary>Writes one row: level is the first column, row the sheet row, handle the grid row.</summary>
        protected virtual void LoadRowData(int level, int row, int handle)
        {
            for (int i = 0; i < View.VisibleColumns.Count; i++)
            {
                GridColumn column = View.GetVisibleColumn(i);
                if (ExportCellsAsDisplayText) Provider.SetCellString(level + i, row, View.GetRowCellDisplayText(handle, column));
                else Provider.SetCellData(level + i, row, View.GetRowCellValue(handle, column));
                Provider.SetCellStyle(level + i, row, GetDataRowCellStyle(handle, column));
            }
        }

        protected virtual ExportCellStyle GetDataRowCellStyle(int rowHandle, GridColumn column)
        {
            return new ExportCellStyle();
        }
    }
}
