// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using IS.VELVETO.WinUI.DataExpress.Common;

namespace IS.VELVETO.WinUI.DataExpress.Editors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Undo, Redo, OK, Delete, Combo, SpinUp, SpinDown, Plus, Minus }

    [Flags]
    public enum BorderStyles
    {
        Default = 0, NoBorder = 1, Simple = 2, Flat = 4, HotFlat = 8, UltraFlat = 16, Style3D = 32, Office2003 = 64,
        Sunken = 128, DrawTop = 256, DrawBottom = 512, None = NoBorder
    }

    public enum PopupBorderStyles { Default, NoBorder, Simple, Flat, Style3D, UltraFlat }

    public enum CheckStyles { Standard, Radio, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, Style17, Style18, Style19, Style20, Style21, Style22, Style23, Style24, Style25, Style26, Style27, Style28, Style29, Style30, Style31, Style32, Style33, UserDefined, Style = Style1 }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    /// <summary>A button shown at the side of a button editor.</summary>
    public partial class EditorButton
    {
        private bool enabled = true, visible = true;
        private ButtonPredefines kind;
        private string caption = "";

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) : this(kind, "") { }
        public EditorButton(ButtonPredefines kind, string caption)
            : this(kind, caption, -1, true, true, false, HorzAlignment.Center, null) { }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            HorzAlignment alignment, Image image)
        {
            this.kind = kind; this.caption = caption ?? ""; Width = width; this.enabled = enabled; this.visible = visible;
            Image = image; Style = null;
        }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            HorzAlignment alignment, Image image, KeyShortcut shortcut, ViewStyle style, string toolTip)
            : this(kind, caption, width, enabled, visible, isLeft, alignment, image)
        {
            Shortcut = shortcut; ToolTip = toolTip; Style = style;
        }

        public ButtonPredefines Kind { get { return kind; } set { kind = value; OnChanged(); } }
        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public int Width { get; set; }
        public Image Image { get; set; }
        /// <summary>Key that presses the button while its editor has focus.</summary>
        internal KeyShortcut Shortcut { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        /// <summary>Look of the button; a change of its back colour shows at once.</summary>
        public ViewStyle Style
        {
            get { return style; }
            set
            {
                if (style != null) style.Changed -= StyleChanged;
                style = value ?? new ViewStyle("EditorButtonStyle");
                style.Changed += StyleChanged;
                OnChanged();
            }
        }
        private ViewStyle style;
        private void StyleChanged(object sender, EventArgs e) { OnChanged(); }

        /// <summary>Text shown on the button face.</summary>
        internal string FaceText
        {
            get
            {
                if (caption.Length > 0) return caption;
                switch (kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.Down: return "▼";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.Delete: case ButtonPredefines.Close: return "×";
                    case ButtonPredefines.OK: return "√";
                    default: return "…";
                }
            }
        }

        internal event EventHandler Changed;
        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public partial class EditorButtonCollection : IEnumerable
    {
        private readonly List<EditorButton> list = new List<EditorButton>();
        internal event EventHandler Changed;

        public int Count { get { return list.Count; } }
        public EditorButton this[int index] { get { return list[index]; } }
        public int Add(EditorButton button)
        {
            list.Add(button);
            button.Changed += ButtonChanged;
            OnChanged();
            return list.Count - 1;
        }
        public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) Add(b); }
        public void Remove(EditorButton button) { list.Remove(button); OnChanged(); }
        public void Clear() { list.Clear(); OnChanged(); }
        public int IndexOf(EditorButton button) { return list.IndexOf(button); }
        public bool Contains(EditorButton button) { return list.Contains(button); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        private void ButtonChanged(object sender, EventArgs e) { OnChanged(); }
        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public partial class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
        public bool Cancel { get; set; }
    }
}

namespace IS.VELVETO.WinUI.DataExpress.Editors.Drawing
{
    using IS.VELVETO.WinUI.DataExpress.Editors.Controls;

    /// <summary>Tells which editor button was pressed.</summary>
    public partial class EditorButtonObjectInfoArgs : EventArgs
    {
        public EditorButtonObjectInfoArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }
}
