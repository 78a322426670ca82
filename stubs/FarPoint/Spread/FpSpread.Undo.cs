// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread): the undo
// manager of the cell edits typed into the control, the tab-strip width ratio and the TabStripPolicy
// names the norm runtimes (042) use.
using System.Collections.Generic;
using System.Windows.Forms;
using FarPoint.Win.Spread.UndoRedo;

namespace FarPoint.Win.Spread
{
    public partial class FpSpread
    {
        private UndoManager undoManager;
        private UndoManager.Edit pendingEdit;

        /// <summary>Undoes and redoes the cell edits typed into this control.</summary>
        public UndoManager UndoManager
        {
            get
            {
                if (undoManager == null)
                {
                    undoManager = new UndoManager();
                    Change += delegate (object sender, ChangeEventArgs e)
                    {
                        if (pendingEdit != null) undoManager.Push(pendingEdit);
                        pendingEdit = null;
                    };
                }
                return undoManager;
            }
        }

        /// <summary>Share of the bottom bar the sheet tabs take (0 to 1).</summary>
        public double TabStripRatio { get; set; } = 0.5;

        /// <summary>The editor is added as a child when an edit starts: the cell's value before it is kept for undo.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control == editor && editSheet != null)
            {
                pendingEdit = new UndoManager.Edit(editSheet, editRow, editCol);
                if (undoManager == null) { UndoManager m = UndoManager; }
            }
        }
    }

    /// <summary>When the sheet tabs show (the values of ScrollBarPolicy).</summary>
    public static class TabStripPolicy
    {
        public const ScrollBarPolicy AsNeeded = ScrollBarPolicy.AsNeeded;
        public const ScrollBarPolicy Always = ScrollBarPolicy.Always;
        public const ScrollBarPolicy Never = ScrollBarPolicy.Never;
    }
}

namespace FarPoint.Win.Spread.UndoRedo
{
    /// <summary>Two stacks of cell states: Undo puts a cell back to its state before the last edit, Redo reapplies it.</summary>
    public class UndoManager
    {
        internal class Edit
        {
            internal readonly SheetView Sheet;
            internal readonly int Row, Column;
            internal readonly object Value;
            internal readonly string Formula;
            internal Edit(SheetView sheet, int row, int column)
            {
                Sheet = sheet; Row = row; Column = column;
                Value = sheet.GetValue(row, column);
                Formula = sheet.GetFormula(row, column);
            }
            /// <summary>Puts the cell back to this state and returns the state it had.</summary>
            internal Edit Restore()
            {
                Edit now = new Edit(Sheet, Row, Column);
                if (Formula != "") Sheet.SetFormula(Row, Column, Formula);
                else Sheet.SetValue(Row, Column, Value);
                return now;
            }
        }

        private readonly Stack<Edit> undo = new Stack<Edit>();
        private readonly Stack<Edit> redo = new Stack<Edit>();

        internal void Push(Edit e) { undo.Push(e); redo.Clear(); }

        public void Undo() { if (undo.Count > 0) redo.Push(undo.Pop().Restore()); }
        public void Redo() { if (redo.Count > 0) undo.Push(redo.Pop().Restore()); }
    }
}
