/*
 * One item of a card: a caption (string_CardItemText) and an editor bound to a column
 * (BindColumns, "TABLE.COLUMN"), with an optional second box for two-part values (bool_TwoTextBox).
 * The card designer stores the item's formulas (compute, linked, verify) and the invokes run before
 * and after the value is changed. A change of the value raises ValueChanged with the editor, the
 * new value and the bound column (Properties["BINDCOLUMN"]).
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Interfaces.Interfaces;
using IS.VELVETO.WinUI.DataExpress.Editors;

namespace Cyroto.Client.InputItems
{
    /// <summary>
    /// 卡片项
    /// </summary>
    public partial class CardItem : UserControl
    {
        /// <summary>
        /// 值变化
        /// </summary>
        public event ValueChangedHandler ValueChanged;

        /// <summary>
        /// 编辑框
        /// </summary>
        public ButtonEdit buttonEdit_Editor = new ButtonEdit();
        /// <summary>
        /// 第二个输入框（两段值时）
        /// </summary>
        public TextBox SecondTextBox;
        /// <summary>
        /// 绑定的列（表.列）：没有标题时取列字典中该列的描述
        /// </summary>
        public string BindColumns
        {
            // Returns the string exactly as last assigned, or "" until the first assignment.
            get { return _BindColumns; }
            set
            {
                _BindColumns = value;
                // The value must not be null, since Split is called on it. "ORDERS.AMOUNT" splits
                // into "ORDERS" and "AMOUNT", while a value with no dot gives one part and skips
                // the lookup; any parts after the second are ignored.
                string[] names = value.Split('.');
                // The caption is filled only while it is still empty, so a caption set earlier
                // through string_CardItemText is kept. A caption set after this replaces the
                // looked-up text. The lookup reads Tables[1] of the dictionary, so that DataSet
                // needs at least two tables.
                if (_Caption.Text == "" && names.Length > 1 && Cache.TableDictionary != null)
                {
                    // Uses a DataTable.Select filter on the TABLENAME and COLNAME columns; when
                    // several rows match, only the first row's DESCRIPTION is used.
                    DataRow[] rows = Cache.TableDictionary.Tables[1].Select("TABLENAME = '" + names[0] + "' AND COLNAME = '" + names[1] + "'");
                    if (rows.Length > 0)
                        _Caption.Text = rows[0]["DESCRIPTION"].ToString();
                }
            }
        }
        /// <summary>
        /// Starts as "", so an unbound item reports "" as its BINDCOLUMN.
        /// </summary>
        private string _BindColumns = "";
        /// <summary>
        /// 计算公式
        /// </summary>
        public string EditorFormular { get; set; } = "";
        /// <summary>
        /// 联动公式
        /// </summary>
        public string RelationFormular { get; set; } = "";
        /// <summary>
        /// 校验公式
        /// </summary>
        public string EditorVerifyFormular { get; set; } = "";
        /// <summary>
        /// 修改之前执行的动作
        /// </summary>
        public Invokes BeforeModifyItemInvokes { get; set; }
        /// <summary>
        /// 修改之后执行的动作
        /// </summary>
        public Invokes AfterModifyItemInvokes { get; set; }

        private readonly Label _Caption = new Label();
        private bool _DisplayRectangle = true;
        private bool _DisplayUnderline;

        /// <summary>
        /// WinForms lays out docked controls from the end of the Controls collection backwards.
        /// Because the caption is added after the editor, it takes its 80 px on the left first, and
        /// the Fill editor gets the rest.
        /// </summary>
        public CardItem()
        {
            _Caption.Dock = DockStyle.Left;
            _Caption.Width = 80;
            _Caption.TextAlign = ContentAlignment.MiddleLeft;
            buttonEdit_Editor.Dock = DockStyle.Fill;
            // Every change made in the editor raises ValueChanged with the editor's Value,
            // including changes made through SetValue.
            buttonEdit_Editor.EditValueChanged += delegate { OnValueChanged(buttonEdit_Editor.Value); };
            Controls.Add(buttonEdit_Editor);
            Controls.Add(_Caption);
            // With the default 240 px width and an 80 px caption, the editor gets 160 px.
            Size = new Size(240, 22);
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string string_CardItemText
        {
            get { return _Caption.Text; }
            // Setting this after BindColumns overrides the caption taken from the column
            // dictionary.
            set { _Caption.Text = value; }
        }

        /// <summary>
        /// 第一个输入框
        /// </summary>
        public Control FirstTextBox
        {
            get { return buttonEdit_Editor; }
        }

        /// <summary>
        /// 是否分两段输入
        /// </summary>
        public bool bool_TwoTextBox
        {
            // Two-part mode exists only while the second box exists; no separate flag is kept.
            get { return SecondTextBox != null; }
            set
            {
                // Setting the current state again does nothing, so no duplicate box is added and a
                // removed box is not disposed twice.
                if (value == (SecondTextBox != null))
                    return;
                if (value)
                {
                    SecondTextBox = new TextBox();
                    SecondTextBox.Dock = DockStyle.Right;
                    // The box takes half the width to the right of the caption, with at least 40
                    // px. For example, (240 - 80) / 2 = 80, while a 150 px item gives 35, which is
                    // raised to 40.
                    SecondTextBox.Width = Math.Max(40, (Width - _Caption.Width) / 2);
                    // This reports only the second box's text, not the joined value from GetValue.
                    // Assigning Text in SetSecondValue also fires it.
                    SecondTextBox.TextChanged += delegate { OnValueChanged(SecondTextBox.Text); };
                    Controls.Add(SecondTextBox);
                    // Bringing the editor to the front last puts it first in the collection, so it
                    // docks last and fills only the space left between the caption and the second
                    // box.
                    SecondTextBox.BringToFront();
                    buttonEdit_Editor.BringToFront();
                }
                else
                {
                    // The box is removed before it is disposed and the field is cleared, which
                    // switches GetValue and the second-value methods back to one-part behaviour.
                    Controls.Remove(SecondTextBox);
                    SecondTextBox.Dispose();
                    SecondTextBox = null;
                }
            }
        }

        /// <summary>
        /// 是否显示编辑框边框
        /// </summary>
        public new bool DisplayRectangle
        {
            get { return _DisplayRectangle; }
            set { _DisplayRectangle = value; Invalidate(); }
        }
        /// <summary>
        /// 是否在编辑框下显示下划线
        /// </summary>
        public bool DisplayUnderline
        {
            get { return _DisplayUnderline; }
            // The 2 px bottom padding keeps docked children off the bottom row, so the line
            // OnPaint draws at Height - 1 is not covered.
            set { _DisplayUnderline = value; Padding = new Padding(0, 0, 0, value ? 2 : 0); Invalidate(); }
        }

        /// <summary>
        /// 取值（分两段输入时为两段相连）
        /// </summary>
        public object GetValue()
        {
            // The editor value and the second text are joined: "12" and "AB" give "12AB". A null
            // editor value becomes "" through Convert.ToString.
            if (SecondTextBox != null)
                return Convert.ToString(buttonEdit_Editor.Value) + SecondTextBox.Text;
            // In one-part mode the raw editor value object is returned, not its text.
            return buttonEdit_Editor.Value;
        }
        /// <summary>
        /// 设值，显示为值的文本
        /// </summary>
        public void SetValue(object Value)
        {
            // A null value shows as empty text and is stored as null.
            SetValue(Value == null ? "" : Value.ToString(), Value);
        }
        /// <summary>
        /// 设值及其显示文本
        /// </summary>
        public void SetValue(string DisplayText, object Value)
        {
            buttonEdit_Editor.SetValue(DisplayText, Value);
            // ValueChanged is raised here with the given value, whether or not it differs from the
            // old one.
            OnValueChanged(Value);
        }
        /// <summary>
        /// 取第二段的值
        /// </summary>
        public object GetSecondValue()
        {
            // Returns null in one-part mode, otherwise the box's text, which may be "".
            return SecondTextBox == null ? null : SecondTextBox.Text;
        }
        /// <summary>
        /// 设第二段的值；光标留在原处，输入时去掉的字符之后接着输入
        /// </summary>
        public void SetSecondValue(string DisplayText, object Value)
        {
            // Ignored in one-part mode.
            if (SecondTextBox == null)
                return;
            // The caret is saved because assigning Text resets the selection. It is then restored,
            // capped at the new length: caret 5 with new text "abc" gives 3. A non-null Value is
            // preferred over DisplayText.
            int caret = SecondTextBox.SelectionStart;
            SecondTextBox.Text = Value == null ? DisplayText : Value.ToString();
            SecondTextBox.SelectionStart = Math.Min(caret, SecondTextBox.TextLength);
        }

        protected virtual void OnValueChanged(object Value)
        {
            // With no subscribers, no argument object is built.
            if (ValueChanged == null)
                return;
            EditorArgs e = new EditorArgs();
            e.Editor = this;
            e.CurrentValue = Value;
            // Carries the whole "TABLE.COLUMN" string, not only the column name.
            e.Properties["BINDCOLUMN"] = BindColumns;
            ValueChanged(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The line runs along the bottom row from the caption's right edge to the control's
            // right edge.
            if (_DisplayUnderline)
                e.Graphics.DrawLine(SystemPens.ControlDark, _Caption.Width, Height - 1, Width, Height - 1);
        }
    }
}
