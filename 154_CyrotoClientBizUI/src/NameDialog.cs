/*
 * A small dialog asking for one value: a name or text (the text box), a whole number between
 * MinValue and MaxValue, or a date, as HereValueType says. Description is the prompt above the
 * box; Value is the value typed, as text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 名称输入对话框
    /// </summary>
    public partial class NameDialog : Form
    {
        /// <summary>
        /// 输入值的类型
        /// </summary>
        public enum ValueType
        {
            /// <summary>
            /// Only Int and Integer use the number box and only TypeDate uses the date picker;
            /// every other member falls back to the plain text box, as OnLoad and Value both test
            /// for just those three names.
            /// </summary>
            TextBox,
            String,
            StringType,
            Char,
            DynamicValue,
            modeName,
            Int,
            Integer,
            TypeDate
        }

        /// <summary>
        /// 输入值的类型
        /// </summary>
        public ValueType HereValueType = ValueType.TextBox;
        /// <summary>
        /// 整数的最大值
        /// </summary>
        public int MaxValue = int.MaxValue;
        /// <summary>
        /// 整数的最小值
        /// </summary>
        public int MinValue = int.MinValue;
        /// <summary>
        /// 文本输入框
        /// </summary>
        public TextBox textBox = new TextBox();

        /// <summary>
        /// The label is the prompt that Description reads and writes.
        /// </summary>
        private readonly Label _Label = new Label();
        /// <summary>
        /// The number box and the date picker stand in for textBox when HereValueType asks for
        /// them.
        /// </summary>
        private readonly NumericUpDown _Number = new NumericUpDown();
        private readonly DateTimePicker _Date = new DateTimePicker();

        public NameDialog()
        {
            Button ok = new Button();
            Button cancel = new Button();
            ok.Text = "确定(&O)";
            cancel.Text = "取消(&C)";
            ok.DialogResult = DialogResult.OK;
            cancel.DialogResult = DialogResult.Cancel;
            _Label.Text = "名称：";
            _Label.AutoSize = true;
            _Label.Location = new Point(12, 12);
            // All three editors share one rectangle, so OnLoad must leave just one of them visible
            // or they would overlap.
            textBox.Bounds = _Number.Bounds = _Date.Bounds = new Rectangle(12, 34, 276, 21);
            _Number.Visible = _Date.Visible = false;
            ok.Location = new Point(132, 68);
            cancel.Location = new Point(213, 68);
            Controls.AddRange(new Control[] { _Label, textBox, _Number, _Date, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(300, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            Text = "输入";
        }

        /// <summary>
        /// 提示文字
        /// </summary>
        public string Description
        {
            get { return _Label.Text; }
            set { _Label.Text = value; }
        }

        /// <summary>
        /// 输入的值
        /// </summary>
        public string Value
        {
            get
            {
                // Int and Integer read the number box and drop any fraction through the int cast,
                // so 42.0 comes back as "42".
                if (HereValueType == ValueType.Int || HereValueType == ValueType.Integer)
                    return ((int)_Number.Value).ToString();
                // TypeDate returns the picked date in the short date format of the current
                // culture.
                if (HereValueType == ValueType.TypeDate)
                    return _Date.Value.ToShortDateString();
                return textBox.Text;
            }
            // Setting Value only fills the text box, so it gives no start value when HereValueType
            // picks the number box or the date picker.
            set { textBox.Text = value; }
        }

        /// <summary>
        /// HereValueType, MinValue and MaxValue take effect only here, when the form loads, so they
        /// must be set before the dialog is shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            bool number = HereValueType == ValueType.Int || HereValueType == ValueType.Integer;
            _Number.Minimum = MinValue;
            _Number.Maximum = MaxValue;
            _Number.Visible = number;
            _Date.Visible = HereValueType == ValueType.TypeDate;
            // The text box shows only when neither other editor does; for example, Char and
            // DynamicValue both get the text box.
            textBox.Visible = !number && !_Date.Visible;
        }
    }
}
