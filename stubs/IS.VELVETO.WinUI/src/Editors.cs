// Stands in for the outside library IS.VELVETO.WinUI (a third-party Windows Forms control set); built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors.Drawing;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;
using IS.VELVETO.WinUI.DataExpress.LookAndFeel;

namespace IS.VELVETO.WinUI.DataExpress.Editors
{
    /// <summary>Shared look settings that editors and buttons pick up.</summary>
    public partial class StyleController : Component, ISupportInitialize
    {
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        public StyleController() { Style = new ViewStyle("ControlStyle"); StyleBorder = new ViewStyle("ControlStyleBorder"); }
        public StyleController(IContainer container) : this() { container.Add(this); }
        public ViewStyle Style { get; set; }
        public ViewStyle StyleBorder { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public BorderStyles ButtonsStyle { get; set; }
        public PopupBorderStyles PopupBorderStyle { get; set; }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public void BeginInit() { }
        public void EndInit() { }

        internal static void Apply(StyleController controller, Control control)
        {
            if (controller == null || controller.Style == null) return;
            ViewStyle s = controller.Style;
            if (s.Font != null && (s.Options & StyleOptions.UseFont) != 0) control.Font = s.Font;
            if (!s.BackColor.IsEmpty && (s.Options & StyleOptions.UseBackColor) != 0) control.BackColor = s.BackColor;
            if (!s.ForeColor.IsEmpty && (s.Options & StyleOptions.UseForeColor) != 0) control.ForeColor = s.ForeColor;
        }
    }

    /// <summary>Base of the editors.</summary>
    public partial class BaseEdit : Control, ISupportInitialize
    {
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }

    /// <summary>Single-line text editor.</summary>
    public partial class TextEdit : BaseEdit
    {
        protected readonly TextBox box = new TextBox();
        private RepositoryItemTextEdit properties;
        private StyleController styleController;
        private ToolTipController toolTipController;
        private string toolTip;

        public TextEdit()
        {
            properties = CreateProperties();
            properties.Changed += PropertiesChanged;
            box.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            box.Dock = DockStyle.Fill;
            box.TextChanged += delegate { OnTextChanged(EventArgs.Empty); OnEditValueChanged(EventArgs.Empty); };
            box.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            box.KeyPress += delegate(object s, KeyPressEventArgs e) { OnKeyPress(e); };
            box.Click += delegate { OnClick(EventArgs.Empty); };
            box.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
            box.GotFocus += delegate { OnGotFocus(EventArgs.Empty); };
            Controls.Add(box);
            Size = new Size(100, box.PreferredHeight);
        }

        protected virtual RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTextEdit(); }
        private void PropertiesChanged(object sender, EventArgs e) { ApplyProperties(); }
        /// <summary>Makes the editor work with given settings (a grid column's editor item).</summary>
        internal void UseProperties(RepositoryItemTextEdit item)
        {
            if (item == properties) return;
            properties.Changed -= PropertiesChanged;
            properties = item;
            item.Changed += PropertiesChanged;
            ApplyProperties();
        }
        internal RepositoryItemTextEdit PropertiesCore { get { return properties; } }
        public RepositoryItemTextEdit Properties { get { return properties; } }

        public override string Text { get { return box.Text; } set { box.Text = value; } }
        public virtual object EditValue { get { return box.Text; } set { box.Text = value == null ? "" : value.ToString(); } }
        public event EventHandler EditValueChanged;
        protected virtual void OnEditValueChanged(EventArgs e)
        {
            if (EditValueChanged != null) EditValueChanged(this, e);
            properties.RaiseEditValueChanged(this);
        }
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            properties.RaiseValidating(this, e);
        }

        public new virtual bool Focused { get { return ContainsFocus; } }
        public string SelectedText { get { return box.SelectedText; } set { box.SelectedText = value; } }

        public StyleController StyleController
        {
            get { return styleController; }
            set { styleController = value; StyleController.Apply(value, box); }
        }
        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set { toolTipController = value; ApplyToolTip(); }
        }
        public string ToolTip { get { return toolTip; } set { toolTip = value; ApplyToolTip(); } }
        private void ApplyToolTip()
        {
            if (toolTipController != null && toolTip != null) toolTipController.SetToolTip(box, toolTip);
        }

        protected virtual void ApplyProperties()
        {
            box.ReadOnly = properties.ReadOnly;
            box.Enabled = properties.Enabled;
            if (!properties.Style.BackColor.IsEmpty) box.BackColor = properties.Style.BackColor;
        }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); box.Enabled = Enabled && properties.Enabled; }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (!box.Focused) box.Focus(); }
        protected override void OnBackColorChanged(EventArgs e) { base.OnBackColorChanged(e); box.BackColor = BackColor; }

        public override void EndInit() { ApplyProperties(); }
    }

    /// <summary>Text editor with side buttons; holds a stored value beside the text shown.</summary>
    public partial class ButtonEdit : TextEdit
    {
        /// <summary>A display text with the value stored behind it.</summary>
        public partial class ValueObject
        {
            public ValueObject() { DisplayText = ""; }
            public ValueObject(string displayText, object editValue) { DisplayText = displayText; EditValue = editValue; }
            public string DisplayText { get; set; }
            public object EditValue { get; set; }
            public override string ToString() { return DisplayText; }
        }

        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
        private object value = "";

        public ButtonEdit()
        {
            buttonPanel.Dock = DockStyle.Right;
            buttonPanel.AutoSize = true;
            buttonPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonPanel.WrapContents = false;
            buttonPanel.Margin = Padding.Empty;
            buttonPanel.Padding = Padding.Empty;
            Controls.Add(buttonPanel);
            box.BringToFront();
        }

        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)PropertiesCore; } }

        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>The stored value (code, id, flag) behind the shown text; a value set shows as the text,
        /// and the text change it raises reads the new value. An editor never set holds its empty text.</summary>
        public object Value { get { return value; } set { this.value = value; DisplayText = Convert.ToString(value); } }
        private bool settingDisplay;
        public string DisplayText
        {
            get { return box.Text; }
            set
            {
                // The caret stays where it was, so a value cleaned while it is typed takes the next key at its place.
                int caret = box.SelectionStart;
                settingDisplay = true;
                try { box.Text = value ?? ""; box.SelectionStart = Math.Min(caret, box.TextLength); } finally { settingDisplay = false; }
            }
        }
        /// <summary>Text typed by the user (or set through Text) becomes the value too.</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            if (!settingDisplay) value = box.Text;
            base.OnTextChanged(e);
        }
        public void SetValue(string displayText, object value) { this.value = value; DisplayText = displayText; }
        public object Getvalue() { return value; }

        public override object EditValue
        {
            get { return value; }
            set
            {
                ValueObject v = value as ValueObject;
                if (v != null) SetValue(v.DisplayText, v.EditValue);
                else Value = value;
            }
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            RepositoryItemButtonEdit p = Properties;
            if (p.TextEditStyle != TextEditStyles.Standard) box.ReadOnly = true;
            buttonPanel.SuspendLayout();
            foreach (Control c in buttonPanel.Controls) c.Dispose();
            buttonPanel.Controls.Clear();
            foreach (EditorButton eb in p.Buttons)
            {
                if (!eb.Visible) continue;
                Button b = new Button();
                b.Text = eb.FaceText;
                b.Image = eb.Image;
                b.Tag = eb;
                b.Margin = Padding.Empty;
                b.FlatStyle = FlatStyle.System;
                b.Height = box.PreferredHeight;
                b.Width = eb.Width > 0 ? eb.Width : Math.Max(box.PreferredHeight, TextRenderer.MeasureText(b.Text, b.Font).Width + 8);
                b.Enabled = eb.Enabled && p.Enabled; // read-only text still takes values from the buttons
                if (!eb.Style.BackColor.IsEmpty) { b.BackColor = eb.Style.BackColor; b.FlatStyle = FlatStyle.Standard; }
                b.TabStop = false;
                b.Click += EditorButtonClick;
                if (!string.IsNullOrEmpty(eb.ToolTip) && ToolTipController != null) ToolTipController.SetToolTip(b, eb.ToolTip);
                buttonPanel.Controls.Add(b);
            }
            buttonPanel.ResumeLayout();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.KeyData == Keys.None) return;
            foreach (EditorButton eb in Properties.Buttons)
                if (eb.Shortcut.Key == e.KeyData && eb.Enabled && eb.Visible)
                {
                    e.Handled = true;
                    OnClickButton(new EditorButtonObjectInfoArgs(eb));
                    return;
                }
        }

        private void EditorButtonClick(object sender, EventArgs e)
        {
            EditorButton eb = (EditorButton)((Button)sender).Tag;
            OnClickButton(new EditorButtonObjectInfoArgs(eb));
        }

        /// <summary>Runs when a side button is clicked; a combo button of a list editor drops the list down;
        /// raises ButtonClick.</summary>
        protected virtual void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            RepositoryItemComboBox combo = PropertiesCore as RepositoryItemComboBox;
            ButtonPredefines k = buttonInfo.Button.Kind;
            if (combo != null && (k == ButtonPredefines.Combo || k == ButtonPredefines.Down) && combo.Items.Count > 0)
                ShowDropDown(combo);
            ButtonPressedEventArgs e = new ButtonPressedEventArgs(buttonInfo.Button);
            Properties.RaiseButtonClick(this, e);
            if (ButtonClick != null) ButtonClick(this, e);
        }

        private void ShowDropDown(RepositoryItemComboBox combo)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            for (int i = 0; i < combo.Items.Count; i++)
            {
                int index = i;
                ToolStripMenuItem mi = new ToolStripMenuItem(Convert.ToString(combo.Items[i]));
                mi.Checked = Equals(combo.Items[i], value);
                mi.Click += delegate { OnItemPicked(index); };
                menu.Items.Add(mi);
            }
            menu.Closed += delegate { BeginInvoke(new MethodInvoker(menu.Dispose)); };
            menu.Show(this, new Point(0, Height));
        }

        /// <summary>An entry of the drop-down list was chosen.</summary>
        protected virtual void OnItemPicked(int index)
        {
            RepositoryItemComboBox combo = (RepositoryItemComboBox)PropertiesCore;
            object item = combo.Items[index];
            SetValue(Convert.ToString(item), item);
        }
    }

    /// <summary>Date editor: its drop-down button shows a calendar; a picked day becomes the value.</summary>
    public partial class DateEdit : ButtonEdit
    {
        public DateEdit() { Properties.Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            MonthCalendar calendar = new MonthCalendar();
            calendar.MaxSelectionCount = 1;
            ToolStripDropDown drop = new ToolStripDropDown();
            drop.Items.Add(new ToolStripControlHost(calendar));
            calendar.DateSelected += delegate(object s, DateRangeEventArgs e)
            {
                SetValue(e.Start.ToShortDateString(), e.Start);
                drop.Close();
            };
            drop.Closed += delegate { BeginInvoke(new MethodInvoker(drop.Dispose)); };
            drop.Show(this, new Point(0, Height));
            base.OnClickButton(buttonInfo);
        }
    }

    /// <summary>Button editor whose combo button drops down a list of Properties.Items; the item chosen
    /// stands highlighted in the box, so SelectedText gives it.</summary>
    public partial class ComboBoxEdit : ButtonEdit
    {
        private int selectedIndex = -1;
        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)PropertiesCore; } }
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || value >= Properties.Items.Count) value = -1;
                selectedIndex = value;
                object item = value < 0 ? null : Properties.Items[value];
                SetValue(item == null ? "" : item.ToString(), item);
                box.SelectAll();
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            }
        }
        public object SelectedItem
        {
            get { return selectedIndex < 0 ? null : Properties.Items[selectedIndex]; }
            set { SelectedIndex = Properties.Items.IndexOf(value); }
        }
        protected override void OnItemPicked(int index) { SelectedIndex = index; }
    }

    /// <summary>Push button.</summary>
    public partial class SimpleButton : Button
    {
        private StyleController styleController;
        private ToolTipController toolTipController;
        private string toolTip;
        private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
        public BorderStyles ButtonStyle { get; set; }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public StyleController StyleController
        {
            get { return styleController; }
            set { styleController = value; StyleController.Apply(value, this); }
        }
        public ToolTipController ToolTipController { get { return toolTipController; } set { toolTipController = value; ApplyToolTip(); } }
        public string ToolTip { get { return toolTip; } set { toolTip = value; ApplyToolTip(); } }
        private void ApplyToolTip() { if (toolTipController != null && toolTip != null) toolTipController.SetToolTip(this, toolTip); }
    }

    /// <summary>List box.</summary>
    public partial class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public enum NavigatorButtonType
    {
        First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit, Custom,
        FirstPosition, PreviousPosition, NextPosition, LastPosition, HerePosition
    }

    public partial class NavigatorButton
    {
        internal readonly Button Face = new Button();
        public NavigatorButton(NavigatorButtonType type, string text)
        {
            ButtonType = type;
            Face.Text = text; Face.Width = 26; Face.Margin = Padding.Empty; Face.FlatStyle = FlatStyle.System; Face.TabStop = false;
        }
        public NavigatorButtonType ButtonType { get; private set; }
        public bool Enabled { get { return Face.Enabled; } set { Face.Enabled = value; } }
        public bool Visible { get { return visible; } set { visible = value; Face.Visible = value; } }
        private bool visible = true;
        public string Hint { get { return hint; } set { hint = value; toolTip.SetToolTip(Face, value); } }
        private string hint;
        private readonly ToolTip toolTip = new ToolTip();
        public int ImageIndex
        {
            get { return Face.ImageIndex; }
            set { Face.ImageIndex = value; if (value >= 0 && Face.ImageList != null) Face.Text = ""; }
        }
    }

    public partial class NavigatorButtons
    {
        public NavigatorButton First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit;
        private ImageList imageList;
        /// <summary>Images the buttons take by ImageIndex.</summary>
        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; foreach (NavigatorButton b in All) b.Face.ImageList = value; }
        }
        internal NavigatorButton[] All;
        internal NavigatorButtons()
        {
            First = new NavigatorButton(NavigatorButtonType.First, "|<");
            PrevPage = new NavigatorButton(NavigatorButtonType.PrevPage, "<<");
            Prev = new NavigatorButton(NavigatorButtonType.Prev, "<");
            Next = new NavigatorButton(NavigatorButtonType.Next, ">");
            NextPage = new NavigatorButton(NavigatorButtonType.NextPage, ">>");
            Last = new NavigatorButton(NavigatorButtonType.Last, ">|");
            Append = new NavigatorButton(NavigatorButtonType.Append, "+");
            Remove = new NavigatorButton(NavigatorButtonType.Remove, "-");
            Edit = new NavigatorButton(NavigatorButtonType.Edit, "E");
            EndEdit = new NavigatorButton(NavigatorButtonType.EndEdit, "√");
            CancelEdit = new NavigatorButton(NavigatorButtonType.CancelEdit, "×");
            All = new NavigatorButton[] { First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit };
        }
    }

    public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);

    public partial class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButton button) { Button = button; }
        public NavigatorButton Button { get; private set; }
        public bool Handled { get; set; }
    }

    /// <summary>A strip of record navigation buttons (first, previous, ..., append, remove).</summary>
    public partial class ControlNavigator : FlowLayoutPanel
    {
        private readonly NavigatorButtons buttons = new NavigatorButtons();
        public new BorderStyles BorderStyle { get; set; }
        public ControlNavigator()
        {
            Height = 24; WrapContents = false; Padding = Padding.Empty;
            foreach (NavigatorButton b in buttons.All)
            {
                NavigatorButton nb = b;
                nb.Face.Height = 22;
                nb.Face.Click += delegate { OnButtonClick(nb); };
                Controls.Add(nb.Face);
            }
        }
        public NavigatorButtons Buttons { get { return buttons; } }
        public event NavigatorButtonClickEventHandler ButtonClick;
        /// <summary>Raised after ButtonClick when no handler set Handled: the owner carries the action out.</summary>
        internal event NavigatorButtonClickEventHandler DefaultAction;
        private void OnButtonClick(NavigatorButton b)
        {
            NavigatorButtonClickEventArgs e = new NavigatorButtonClickEventArgs(b);
            if (ButtonClick != null) ButtonClick(this, e);
            if (!e.Handled && DefaultAction != null) DefaultAction(this, e);
        }
    }
}
