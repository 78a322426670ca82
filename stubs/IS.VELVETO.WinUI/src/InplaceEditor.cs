// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;

namespace IS.VELVETO.WinUI.DataExpress.Grid
{
    /// <summary>Grid column whose cells are edited with a ButtonEdit working with the column's repository item.</summary>
    internal partial class ButtonEditColumn : DataGridViewColumn
    {
        public ButtonEditColumn(RepositoryItemButtonEdit item) : base(new ButtonEditCell())
        {
            Item = item;
            // A button editor made in code, with no button of its own, has the library's default button (a combo's drop-down).
            if (item.Buttons.Count == 0) item.Buttons.Add(new Editors.Controls.EditorButton(item is RepositoryItemComboBox ? Editors.Controls.ButtonPredefines.Combo : Editors.Controls.ButtonPredefines.Ellipsis));
        }
        public RepositoryItemButtonEdit Item { get; set; }
        public override object Clone() { ButtonEditColumn c = (ButtonEditColumn)base.Clone(); c.Item = Item; return c; }
    }

    internal partial class ButtonEditCell : DataGridViewTextBoxCell
    {
        public override Type EditType { get { return typeof(InplaceButtonEdit); } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle style)
        {
            // The text box cell's own set-up is left out: it would put a plain text box in place.
            InplaceButtonEdit editor = DataGridView.EditingControl as InplaceButtonEdit;
            ButtonEditColumn column = OwningColumn as ButtonEditColumn;
            if (editor == null || column == null) return;
            editor.EditingControlDataGridView = DataGridView;
            editor.EditingControlRowIndex = rowIndex;
            editor.ApplyCellStyleToEditingControl(style);
            editor.UseProperties(column.Item);
            object v = GetValue(rowIndex);
            editor.Loading = true;
            editor.SetValue(Convert.ToString(initialFormattedValue), v is DBNull ? null : v);
            editor.Loading = false;
        }

        /// <summary>The editor hands over its stored value, which goes to the data as it is.</summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            ButtonEdit.ValueObject vo = formattedValue as ButtonEdit.ValueObject;
            // An editor the user has not changed posts nothing, as the library's does: the cell keeps
            // its value, also one the data took while the editor was open.
            InplaceButtonEdit editor = DataGridView == null ? null : DataGridView.EditingControl as InplaceButtonEdit;
            if (vo != null && editor != null && !editor.EditingControlValueChanged) return GetValue(RowIndex) ?? DBNull.Value;
            if (vo != null) return vo.EditValue ?? DBNull.Value;
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }

    /// <summary>The ButtonEdit a grid cell shows while it is edited.</summary>
    internal partial class InplaceButtonEdit : ButtonEdit, IDataGridViewEditingControl
    {
        internal bool Loading;
        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor { get { return Cursors.IBeam; } }
        public bool RepositionEditingControlOnValueChange { get { return false; } }

        public object EditingControlFormattedValue
        {
            get { return new ValueObject(DisplayText, Value); }
            set { DisplayText = Convert.ToString(value); }
        }
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return EditingControlFormattedValue; }
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End: case Keys.Delete: case Keys.Back: return true;
                default: return !dataGridViewWantsInputKey;
            }
        }
        public void PrepareEditingControlForEdit(bool selectAll) { box.Focus(); if (selectAll) box.SelectAll(); }

        /// <summary>The key that starts the edit is sent to the editor itself: its character goes into the text.</summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_CHAR = 0x0102;
            if (m.Msg == WM_CHAR && !char.IsControl((char)m.WParam.ToInt32()))
            {
                box.SelectedText = ((char)m.WParam.ToInt32()).ToString();
                return;
            }
            base.WndProc(ref m);
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            MarkChanged();
        }
        protected override void OnClickButton(IS.VELVETO.WinUI.DataExpress.Editors.Drawing.EditorButtonObjectInfoArgs buttonInfo)
        {
            object before = Value; string text = DisplayText;
            base.OnClickButton(buttonInfo);
            if (!Equals(before, Value) || text != DisplayText) MarkChanged();
        }
        private void MarkChanged()
        {
            if (Loading || EditingControlDataGridView == null) return;
            EditingControlValueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
