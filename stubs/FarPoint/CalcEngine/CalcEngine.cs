// Stands in for the outside library FarPoint Spread's calculation engine (FarPoint.CalcEngine): the base of
// custom functions, cell references, value conversion and error values that the Cyroto formula classes use.
using System;
using System.Globalization;

namespace FarPoint.CalcEngine
{
    /// <summary>A custom worksheet function: a name, an argument count range and Evaluate.</summary>
    public abstract partial class FunctionInfo
    {
        public abstract string Name { get; }
        public abstract int MinArgs { get; }
        public abstract int MaxArgs { get; }
        public abstract object Evaluate(object[] args);
        /// <summary>True when argument i is handed over as a CalcReference instead of its value.</summary>
        public virtual bool AcceptsReference(int i) { return false; }
        public virtual bool AcceptsMissingArgument(int i) { return false; }
        public virtual bool AcceptsError(int i) { return false; }
        public override string ToString() { return Name; }
    }

    /// <summary>A block of cells handed to a function; Row and Column give its top-left cell.</summary>
    public abstract partial class CalcReference
    {
        public abstract int Row { get; }
        public abstract int Column { get; }
        public abstract int RowCount { get; }
        public abstract int ColumnCount { get; }
        /// <summary>Value of the cell at the sheet's row and column (absolute indexes).</summary>
        public abstract object GetValue(int row, int column);
    }

    /// <summary>An argument left empty in a formula, e.g. the second one in F(1,,3).</summary>
    public partial class CalcMissingArgument
    {
        public static readonly CalcMissingArgument MissingArgument = new CalcMissingArgument();
    }

    /// <summary>An error value such as #VALUE! or #DIV/0!.</summary>
    internal partial class CalcError
    {
        private readonly string text;
        private CalcError(string text) { this.text = text; }
        public static readonly CalcError Value = new CalcError("#VALUE!");
        public static readonly CalcError DivideByZero = new CalcError("#DIV/0!");
        public static readonly CalcError Reference = new CalcError("#REF!");
        public static readonly CalcError Name = new CalcError("#NAME?");
        public static readonly CalcError NotAvailable = new CalcError("#N/A");
        public static readonly CalcError Number = new CalcError("#NUM!");
        public override string ToString() { return text; }
    }

    /// <summary>Converts function arguments (values or references) to plain types.</summary>
    public static partial class CalcConvert
    {
        private static object Deref(object value)
        {
            CalcReference r = value as CalcReference;
            return r == null ? value : r.GetValue(r.Row, r.Column);
        }

        public static double ToDouble(object value)
        {
            value = Deref(value);
            if (value == null || value is DBNull || value is CalcMissingArgument) return 0;
            if (value is double) return (double)value;
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is DateTime) return ((DateTime)value).ToOADate();
            if (value is CalcError) throw new InvalidCastException(value.ToString());
            string s = value as string;
            if (s != null)
            {
                if (s.Trim().Length == 0) return 0;
                return double.Parse(s, NumberStyles.Any, CultureInfo.CurrentCulture);
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public static int ToInt(object value) { return (int)Math.Truncate(ToDouble(value)); }

        internal static bool ToBool(object value)
        {
            value = Deref(value);
            if (value is bool) return (bool)value;
            string s = value as string;
            if (s != null) { bool b; if (bool.TryParse(s, out b)) return b; }
            return ToDouble(value) != 0;
        }

        public static string ToString(object value)
        {
            value = Deref(value);
            if (value == null || value is DBNull || value is CalcMissingArgument) return "";
            if (value is double) return ((double)value).ToString("G15", CultureInfo.CurrentCulture);
            if (value is bool) return (bool)value ? "TRUE" : "FALSE";
            return value.ToString();
        }

        public static DateTime ToDateTime(object value)
        {
            value = Deref(value);
            if (value is DateTime) return (DateTime)value;
            string s = value as string;
            DateTime d;
            if (s != null && DateTime.TryParse(s, out d)) return d;
            return DateTime.FromOADate(ToDouble(value));
        }
    }
}
