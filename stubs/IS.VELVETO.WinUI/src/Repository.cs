// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;

namespace IS.VELVETO.WinUI.DataExpress.Editors.Repository
{
    /// <summary>Settings of an editor; also used as a grid column's in-place editor.</summary>
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        private bool enabled = true, readOnly;
        public string Name { get; set; }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
        public bool AutoHeight { get; set; }
        public bool AllowFocused { get; set; }
        /// <summary>Look of the editor; a change of its back colour shows at once.</summary>
        public ViewStyle Style
        {
            get { return style; }
            set
            {
                if (style != null) style.Changed -= StyleChanged;
                style = value ?? new ViewStyle("ControlStyle");
                style.Changed += StyleChanged;
                OnChanged();
            }
        }
        private ViewStyle style;
        private void StyleChanged(object sender, EventArgs e) { OnChanged(); }
        public object Tag { get; set; }
        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
        internal event EventHandler Changed;
        /// <summary>Raised when the value of an editor using these settings changes; sender is the editor.</summary>
        public event EventHandler EditValueChanged;
        internal void RaiseEditValueChanged(object editor) { if (EditValueChanged != null) EditValueChanged(editor, EventArgs.Empty); }
        /// <summary>Raised when an editor using these settings validates; sender is the editor.</summary>
        public event CancelEventHandler Validating;
        internal void RaiseValidating(object editor, CancelEventArgs e) { if (Validating != null) Validating(editor, e); }
        protected void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
        public RepositoryItem() { AutoHeight = true; AllowFocused = true; Style = new ViewStyle("ControlStyle"); }
    }

    public partial class RepositoryItemTextEdit : RepositoryItem { }

    public partial class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();
        private TextEditStyles textEditStyle;
        public RepositoryItemButtonEdit() { buttons.Changed += delegate { OnChanged(); }; }
        public EditorButtonCollection Buttons { get { return buttons; } }
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnChanged(); } }
        public event ButtonPressedEventHandler ButtonClick;
        /// <summary>Raises ButtonClick for the given button, as a click on it does.</summary>
        public void RaiseButtonClick(object sender, ButtonPressedEventArgs e) { if (ButtonClick != null) ButtonClick(sender, e); }
    }

    public partial class ComboBoxItemCollection : IEnumerable
    {
        private readonly List<object> list = new List<object>();
        public int Count { get { return list.Count; } }
        public object this[int index] { get { return list[index]; } set { list[index] = value; } }
        public int Add(object item) { list.Add(item); return list.Count - 1; }
        public void AddRange(object[] items) { list.AddRange(items); }
        public void Remove(object item) { list.Remove(item); }
        public void Clear() { list.Clear(); }
        public int IndexOf(object item) { return list.IndexOf(item); }
        public bool Contains(object item) { return list.Contains(item); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public partial class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
        public ComboBoxItemCollection Items { get { return items; } }
    }

    /// <summary>Check box editor: maps checked/unchecked to the values stored in the data.</summary>
    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        public RepositoryItemCheckEdit() { ValueChecked = true; ValueUnchecked = false; }
        public object ValueChecked { get; set; }
        public object ValueUnchecked { get; set; }
        public bool AllowGrayed { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public string Caption { get; set; }
    }
}
