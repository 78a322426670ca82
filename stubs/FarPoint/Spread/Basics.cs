// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread): enums, event
// arguments, appearances and print settings that the Cyroto parts use. Written from the parts' own calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public enum CellHorizontalAlignment { General, Left, Center, Right }
    public enum CellVerticalAlignment { General, Top, Center, Bottom }
    public enum ScrollBarPolicy { AsNeeded, Always, Never }
    public enum Centering { None, Horizontal, Vertical, Both }
    public enum HorizontalPosition { Left, Center, Right }
    public enum VerticalPosition { Top, Center, Bottom }

    /// <summary>Look of the text tips shown over cells.</summary>
    public partial class TipAppearance
    {
        public Color BackColor { get; set; } = SystemColors.Info;
        public Color ForeColor { get; set; } = SystemColors.InfoText;
        public Font Font { get; set; } = Control.DefaultFont;
    }

    /// <summary>Default style of a sheet.</summary>
    public partial class StyleInfo
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public CellType.BaseCellType CellType { get; set; }
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public bool Locked { get; set; }
    }

    /// <summary>How a sheet prints.</summary>
    public partial class PrintInfo
    {
        public bool Preview { get; set; }
        public bool ShowPrintDialog { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowRowHeaders { get; set; } = true;
        public bool BestFitCols { get; set; }
        public bool BestFitRows { get; set; }
        public Centering Centering { get; set; }
        public string Footer { get; set; } = "";
        public int RepeatRowStart { get; set; } = -1;
        public int RepeatRowEnd { get; set; } = -1;
    }

    public partial class SheetViewEventArgs : EventArgs
    {
        public SheetViewEventArgs(SheetView view, int row, int column) { View = view; Row = row; Column = column; }
        public SheetView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }
    public delegate void SheetViewEventHandler(object sender, SheetViewEventArgs e);

    public partial class ChangeEventArgs : EventArgs
    {
        public ChangeEventArgs(SpreadView view, int row, int column) { View = view; Row = row; Column = column; }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }
    public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);

    public partial class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(SpreadView view, int row, int column, int x, int y, MouseButtons button, bool columnHeader, bool rowHeader)
        {
            View = view; Row = row; Column = column; X = x; Y = y; Button = button; ColumnHeader = columnHeader; RowHeader = rowHeader;
        }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public MouseButtons Button { get; private set; }
        public bool ColumnHeader { get; private set; }
        public bool RowHeader { get; private set; }
        public bool Cancel { get; set; }
    }
    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    public partial class EditorNotifyEventArgs : EventArgs
    {
        public EditorNotifyEventArgs(SpreadView view, Control editingControl, int row, int column)
        { View = view; EditingControl = editingControl; Row = row; Column = column; }
        public SpreadView View { get; private set; }
        public Control EditingControl { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }
    public delegate void EditorNotifyEventHandler(object sender, EditorNotifyEventArgs e);

    public partial class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(SpreadView view, CellRange range) { View = view; Range = range; }
        public SpreadView View { get; private set; }
        public CellRange Range { get; private set; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public partial class SheetTabClickEventArgs : CancelEventArgs
    {
        public SheetTabClickEventArgs(int sheetTabIndex) { SheetTabIndex = sheetTabIndex; }
        public int SheetTabIndex { get; private set; }
    }
    public delegate void SheetTabClickEventHandler(object sender, SheetTabClickEventArgs e);

    public partial class ActiveSheetChangingEventArgs : CancelEventArgs
    {
        public ActiveSheetChangingEventArgs(int activatedSheetIndex) { ActivatedSheetIndex = activatedSheetIndex; }
        public int ActivatedSheetIndex { get; private set; }
    }
    public delegate void ActiveSheetChangingEventHandler(object sender, ActiveSheetChangingEventArgs e);
}

namespace FarPoint.Win.Spread.Model
{
    public enum ReferenceStyle { Default, A1, R1C1 }

    /// <summary>A rectangular block of cells; -1 for Row or Column means whole columns or rows.</summary>
    [Serializable]
    public partial class CellRange
    {
        public CellRange(int row, int column, int rowCount, int columnCount)
        { Row = row; Column = column; RowCount = rowCount; ColumnCount = columnCount; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }
        public bool Contains(int row, int column)
        {
            return (Row < 0 || (row >= Row && row < Row + RowCount)) && (Column < 0 || (column >= Column && column < Column + ColumnCount));
        }
        public override string ToString() { return Row + "," + Column + "," + RowCount + "," + ColumnCount; }
    }
}
