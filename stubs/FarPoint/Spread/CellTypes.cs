// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread.CellType): the
// cell types (how a cell shows, parses and edits its value) that the Cyroto parts use.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FarPoint.Win.Spread.CellType
{
    public enum LeadingZero { UseRegional, No, Yes }

    public interface ICellType
    {
        string Format(object value);
        object Parse(string text);
    }

    /// <summary>Shows a value as text, parses typed text back and supplies the editor control.</summary>
    [Serializable]
    public partial class BaseCellType : ICellType, ICloneable
    {
        [NonSerialized] private TextBox editor;

        /// <summary>Colours and font a cell is painted with; handed to cell types.</summary>
        public partial class Appearance
        {
            public Appearance() { }
            public Appearance(Color back, Color fore, Font font) { BackColor = back; ForeColor = fore; Font = font; }
            public Color BackColor { get; set; }
            public Color ForeColor { get; set; }
            public Font Font { get; set; }
            public CellHorizontalAlignment HorizontalAlignment { get; set; }
            public CellVerticalAlignment VerticalAlignment { get; set; }
        }


        public bool WordWrap { get; set; }
        public bool Multiline { get; set; }
        public bool ReadOnly { get; set; }
        public FarPoint.Win.SuperEdit.AcceptsArrowKeys AcceptsArrowKeys { get; set; }

        public virtual string Format(object value)
        {
            if (value == null || value is DBNull) return "";
            if (value is double) return ((double)value).ToString("G15");
            return value.ToString();
        }

        public virtual object Parse(string text) { return string.IsNullOrEmpty(text) ? null : text; }

        /// <summary>Draws the formatted value inside r with the appearance's colours and alignment.</summary>
        public virtual void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            // zoomFactor is not applied, so text keeps its font size when the sheet is zoomed,
            // unlike FarPoint, which scales cell painting by the zoom.
            Color back = appearance.BackColor.IsEmpty ? Color.White : appearance.BackColor;
            using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, r);
            string s = value is string ? (string)value : Format(value);
            if (s.Length == 0) return;
            TextFormatFlags f = TextFormatFlags.NoPrefix;
            CellHorizontalAlignment h = appearance.HorizontalAlignment;
            if (h == CellHorizontalAlignment.General) h = IsNumber(value) ? CellHorizontalAlignment.Right : CellHorizontalAlignment.Left;
            f |= h == CellHorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : h == CellHorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
            CellVerticalAlignment v = appearance.VerticalAlignment;
            f |= v == CellVerticalAlignment.Top ? TextFormatFlags.Top : v == CellVerticalAlignment.Center ? TextFormatFlags.VerticalCenter : TextFormatFlags.Bottom;
            f |= WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine;
            TextRenderer.DrawText(g, s, appearance.Font ?? Control.DefaultFont, Rectangle.Inflate(r, -2, -1),
                appearance.ForeColor.IsEmpty ? Color.Black : appearance.ForeColor, f);
        }

        internal static bool IsNumber(object v) { return v is double || v is int || v is decimal || v is float || v is long; }

        /// <summary>The editor shown over the cell while editing; a text box by default.</summary>
        public virtual Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            if (editor == null) editor = new TextBox { BorderStyle = BorderStyle.None };
            editor.Multiline = Multiline;
            editor.WordWrap = WordWrap;
            editor.ReadOnly = ReadOnly;
            if (appearance != null) { editor.Font = appearance.Font ?? Control.DefaultFont; if (!appearance.BackColor.IsEmpty) editor.BackColor = appearance.BackColor; }
            return editor;
        }
        public virtual object GetEditorValue() { return editor == null ? null : Parse(editor.Text); }
        public virtual void SetEditorValue(object value) { if (editor != null) editor.Text = value is string ? (string)value : Format(value); }
        public virtual bool StopEditing() { return true; }
        public virtual void CancelEditing() { }
        public virtual object Clone() { BaseCellType c = (BaseCellType)MemberwiseClone(); c.editor = null; return c; }
    }

    [Serializable]
    public partial class TextCellType : BaseCellType
    {
        public override object Parse(string text) { return text ?? ""; }
    }

    [Serializable]
    public partial class NumberCellType : BaseCellType
    {
        public int DecimalPlaces { get; set; } = 2;
        public LeadingZero LeadingZero { get; set; }

        public override string Format(object value)
        {
            double d;
            if (value == null || value is DBNull || "".Equals(value)) return "";
            if (!TryNumber(value, out d)) return value.ToString();
            string f = "0" + (DecimalPlaces > 0 ? "." + new string('0', DecimalPlaces) : "");
            string s = d.ToString(f, CultureInfo.CurrentCulture);
            if (LeadingZero == LeadingZero.No && s.StartsWith("0.")) s = s.Substring(1);
            return s;
        }
        public override object Parse(string text)
        {
            double d;
            if (string.IsNullOrEmpty(text)) return null;
            if (!double.TryParse(text.Replace(",", ""), NumberStyles.Any, CultureInfo.CurrentCulture, out d)) return null;
            return d;
        }
        internal static bool TryNumber(object v, out double d)
        {
            d = 0;
            if (v is bool) return false;
            if (v is IConvertible && !(v is string)) { try { d = Convert.ToDouble(v, CultureInfo.InvariantCulture); return true; } catch { return false; } }
            return double.TryParse(Convert.ToString(v), NumberStyles.Any, CultureInfo.CurrentCulture, out d);
        }
    }

    [Serializable]
    public partial class DateTimeCellType : BaseCellType
    {
        public DateTime DateDefault { get; set; } = DateTime.Today;
        public DateTime TimeDefault { get; set; } = DateTime.Today;
        public Color CalendarSurroundingDaysColor { get; set; }
        public Calendar Calendar { get; set; }

        private const string Pattern = "d";

        public override string Format(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString(Pattern);
            DateTime d;
            if (value is string && DateTime.TryParse((string)value, out d)) return d.ToString(Pattern);
            return base.Format(value);
        }
        public override object Parse(string text)
        {
            DateTime d;
            if (string.IsNullOrEmpty(text)) return null;
            if (DateTime.TryParseExact(text, Pattern, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
            return DateTime.TryParse(text, out d) ? (object)d : null;
        }
    }

    /// <summary>A cell drawn as a push button; clicking it raises FpSpread.ButtonClicked.</summary>
    [Serializable]
    public partial class ButtonCellType : BaseCellType
    {
        public string Text { get; set; } = "";
        public Color TextColor { get; set; } = SystemColors.ControlText;
        public bool TwoState { get; set; }

        /// <summary>
        /// The button is always drawn raised: TwoState, the cell value and isSelected are not
        /// looked at, whereas FarPoint shows a two-state button pressed while it is on.
        /// </summary>
        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            g.FillRectangle(SystemBrushes.Control, r);
            ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
            TextRenderer.DrawText(g, Text, appearance.Font ?? Control.DefaultFont, r, TextColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
        public override Control GetEditorControl(Appearance appearance, float zoomFactor) { return null; }
    }
}
