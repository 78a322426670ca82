// Stands in for the outside library FarPoint Spread's calculation engine: parses cell formulas (operators,
// A1 or R1C1 references, ranges, Sheet!A1, built-in and custom functions) and evaluates them on a sheet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

namespace FarPoint.CalcEngine.Parsing
{
    /// <summary>A parsed formula.</summary>
    internal abstract partial class Node
    {
        public abstract object Eval(Evaluator ev, SheetView sheet, int row, int col);
    }

    internal partial class ConstNode : Node
    {
        public object Value;
        public override object Eval(Evaluator ev, SheetView sheet, int row, int col) { return Value; }
    }

    /// <summary>A cell (RowCount = ColumnCount = 1) or range reference; R1C1 relative parts are offsets.</summary>
    internal partial class RefNode : Node
    {
        public string SheetName;
        public int R1, C1, R2, C2;
        public bool Rel;
        public override object Eval(Evaluator ev, SheetView sheet, int row, int col)
        {
            SheetView s = SheetName == null ? sheet : sheet.FindSheet(SheetName);
            if (s == null) return CalcError.Reference;
            int r1 = R1, c1 = C1, r2 = R2, c2 = C2;
            if (Rel) { r1 += row; r2 += row; c1 += col; c2 += col; }
            if (r1 < 0 || c1 < 0) return CalcError.Reference;
            return new RangeRef(ev, s, Math.Min(r1, r2), Math.Min(c1, c2), Math.Abs(r2 - r1) + 1, Math.Abs(c2 - c1) + 1);
        }
    }

    internal partial class UnaryNode : Node
    {
        public char Op; public Node A;
        public override object Eval(Evaluator ev, SheetView sheet, int row, int col)
        {
            object a = Evaluator.Scalar(A.Eval(ev, sheet, row, col));
            if (a is CalcError) return a;
            double d;
            if (!Evaluator.Num(a, out d)) return CalcError.Value;
            return Op == '-' ? -d : Op == '%' ? d / 100 : d;
        }
    }

    internal partial class BinaryNode : Node
    {
        public string Op; public Node A, B;
        public override object Eval(Evaluator ev, SheetView sheet, int row, int col)
        {
            object a = Evaluator.Scalar(A.Eval(ev, sheet, row, col)), b = Evaluator.Scalar(B.Eval(ev, sheet, row, col));
            if (a is CalcError) return a;
            if (b is CalcError) return b;
            if (Op == "&") return CalcConvert.ToString(a) + CalcConvert.ToString(b);
            double x, y;
            bool nx = Evaluator.Num(a, out x), ny = Evaluator.Num(b, out y);
            switch (Op)
            {
                case "=": case "<>": case "<": case ">": case "<=": case ">=":
                    int cmp = nx && ny ? x.CompareTo(y) : string.Compare(CalcConvert.ToString(a), CalcConvert.ToString(b), StringComparison.OrdinalIgnoreCase);
                    switch (Op)
                    {
                        case "=": return cmp == 0;
                        case "<>": return cmp != 0;
                        case "<": return cmp < 0;
                        case ">": return cmp > 0;
                        case "<=": return cmp <= 0;
                        default: return cmp >= 0;
                    }
            }
            if (!nx || !ny) return CalcError.Value;
            switch (Op)
            {
                case "+": return x + y;
                case "-": return x - y;
                case "*": return x * y;
                case "/": return y == 0 ? (object)CalcError.DivideByZero : x / y;
                default: return Math.Pow(x, y);
            }
        }
    }

    internal partial class FuncNode : Node
    {
        public string Name; public List<Node> Args = new List<Node>();
        public override object Eval(Evaluator ev, SheetView sheet, int row, int col)
        {
            FunctionInfo custom = sheet.GetCustomFunction(Name);
            if (custom == null && sheet.Parent != null)
                foreach (SheetView s in sheet.Parent.Sheets) if ((custom = s.GetCustomFunction(Name)) != null) break;
            if (custom != null)
            {
                if (Args.Count < custom.MinArgs || Args.Count > custom.MaxArgs) return CalcError.Value;
                object[] args = new object[Args.Count];
                for (int i = 0; i < args.Length; i++)
                {
                    object v = Args[i] == null ? CalcMissingArgument.MissingArgument : Args[i].Eval(ev, sheet, row, col);
                    if (v is CalcMissingArgument && !custom.AcceptsMissingArgument(i)) return CalcError.Value;
                    if (v is CalcReference && !custom.AcceptsReference(i)) v = Evaluator.Scalar(v);
                    if (v is CalcError && !custom.AcceptsError(i)) return v;
                    args[i] = v;
                }
                try { return custom.Evaluate(args); }
                catch { return CalcError.Value; }
            }
            List<object> a = new List<object>();
            foreach (Node n in Args) a.Add(n == null ? null : n.Eval(ev, sheet, row, col));
            return Builtins.Call(Name, a);
        }
    }

    /// <summary>The cells of a reference as the engine hands them to functions.</summary>
    internal partial class RangeRef : CalcReference
    {
        private readonly Evaluator ev;
        public readonly SheetView Sheet;
        private readonly int row, col, rowCount, colCount;
        public RangeRef(Evaluator ev, SheetView sheet, int row, int col, int rowCount, int colCount)
        { this.ev = ev; Sheet = sheet; this.row = row; this.col = col; this.rowCount = rowCount; this.colCount = colCount; }
        public override int Row { get { return row; } }
        public override int Column { get { return col; } }
        public override int RowCount { get { return rowCount; } }
        public override int ColumnCount { get { return colCount; } }
        public override object GetValue(int r, int c) { return ev.Cell(Sheet, r, c); }
        public IEnumerable<object> Values()
        {
            for (int r = row; r < row + rowCount; r++) for (int c = col; c < col + colCount; c++) yield return GetValue(r, c);
        }
        public override string ToString() { return CalcConvert.ToString(GetValue(row, col)); }
    }

    /// <summary>One recalculation pass: evaluates formula cells on demand, each once, across sheets.</summary>
    internal partial class Evaluator
    {
        private static readonly Dictionary<string, Node> cache = new Dictionary<string, Node>();
        private readonly HashSet<Tuple<SheetView, long>> done = new HashSet<Tuple<SheetView, long>>();
        private readonly HashSet<Tuple<SheetView, long>> busy = new HashSet<Tuple<SheetView, long>>();
        public object Cell(SheetView sheet, int row, int col)
        {
            CellData d = sheet.Peek(row, col);
            if (d == null) return null;
            if (d.Formula == null) return d.Value;
            Tuple<SheetView, long> key = Tuple.Create(sheet, SheetView.Key(row, col));
            if (done.Contains(key) || busy.Contains(key)) return d.Value;
            busy.Add(key);
            object v;
            try { v = Scalar(Parse(d.Formula, sheet.ReferenceStyle).Eval(this, sheet, row, col)); }
            catch (FormatException) { v = CalcError.Name; }
            if (v is double && (double.IsNaN((double)v) || double.IsInfinity((double)v))) v = CalcError.Number;
            d.Value = v;
            busy.Remove(key);
            done.Add(key);
            return v;
        }

        public static Node Parse(string formula, ReferenceStyle style)
        {
            string key = style + "|" + formula;
            Node n;
            lock (cache)
            {
                if (!cache.TryGetValue(key, out n)) { n = new Parser(formula, style == ReferenceStyle.R1C1).Parse(); cache[key] = n; }
            }
            return n;
        }

        /// <summary>A single value: a one-cell reference gives its value (the top-left one for a block).</summary>
        public static object Scalar(object v)
        {
            RangeRef r = v as RangeRef;
            return r == null ? v : r.GetValue(r.Row, r.Column);
        }

        public static bool Num(object v, out double d)
        {
            d = 0;
            if (v == null || v is DBNull) return true;
            if (v is string && ((string)v).Trim().Length == 0) return true;
            if (v is CalcError || v is CalcMissingArgument) return false;
            try { d = CalcConvert.ToDouble(v); return true; } catch { return false; }
        }
    }

    /// <summary>Moves A1 references of a formula when rows or columns are inserted (n &gt; 0) or removed (n &lt; 0) at index at.</summary>
    internal static partial class RefShifter
    {
        private static readonly System.Text.RegularExpressions.Regex token =
            new System.Text.RegularExpressions.Regex(@"""[^""]*""|(?<![A-Za-z0-9_!.])(\$?)([A-Za-z]{1,3})(\$?)(\d+)(?![A-Za-z0-9_(])");

        public static string Shift(string formula, bool rows, int at, int n)
        {
            return token.Replace(formula, m =>
            {
                if (m.Value.StartsWith("\"")) return m.Value;
                int row = int.Parse(m.Groups[4].Value) - 1, col = 0;
                foreach (char ch in m.Groups[2].Value.ToUpperInvariant()) col = col * 26 + (ch - 'A' + 1);
                col -= 1;
                int i = rows ? row : col;
                if (i >= at) i = n < 0 && i < at - n ? at : i + n;
                if (rows) row = i; else col = i;
                return m.Groups[1].Value + Columns.Letter(col) + m.Groups[3].Value + (row + 1);
            });
        }

        /// <summary>Moves the relative (no $) parts of A1 references by dr rows and dc columns, as a copied formula does.</summary>
        public static string Offset(string formula, int dr, int dc)
        {
            if (dr == 0 && dc == 0) return formula;
            return token.Replace(formula, m =>
            {
                if (m.Value.StartsWith("\"")) return m.Value;
                int row = int.Parse(m.Groups[4].Value) - 1, col = 0;
                foreach (char ch in m.Groups[2].Value.ToUpperInvariant()) col = col * 26 + (ch - 'A' + 1);
                col -= 1;
                if (m.Groups[1].Value == "") col = Math.Max(0, col + dc);
                if (m.Groups[3].Value == "") row = Math.Max(0, row + dr);
                return m.Groups[1].Value + Columns.Letter(col) + m.Groups[3].Value + (row + 1);
            });
        }
    }

    /// <summary>Recursive-descent parser of the formula text.</summary>
    internal partial class Parser
    {
        private readonly string s;
        private readonly bool r1c1;
        private int p;
        public Parser(string text, bool r1c1) { s = text.Trim(); this.r1c1 = r1c1; if (s.StartsWith("=")) p = 1; }

        public Node Parse()
        {
            Node n = Compare();
            Skip();
            if (p < s.Length) throw new FormatException("Unexpected '" + s[p] + "' in formula " + s);
            return n;
        }

        private void Skip() { while (p < s.Length && char.IsWhiteSpace(s[p])) p++; }
        private bool Eat(string t)
        {
            Skip();
            if (string.CompareOrdinal(s, p, t, 0, t.Length) != 0) return false;
            p += t.Length; return true;
        }

        private Node Compare()
        {
            Node n = Concat();
            while (true)
            {
                string op = Eat("<>") ? "<>" : Eat("<=") ? "<=" : Eat(">=") ? ">=" : Eat("=") ? "=" : Eat("<") ? "<" : Eat(">") ? ">" : null;
                if (op == null) return n;
                n = new BinaryNode { Op = op, A = n, B = Concat() };
            }
        }
        private Node Concat()
        {
            Node n = Additive();
            while (Eat("&")) n = new BinaryNode { Op = "&", A = n, B = Additive() };
            return n;
        }
        private Node Additive()
        {
            Node n = Term();
            while (true)
            {
                if (Eat("+")) n = new BinaryNode { Op = "+", A = n, B = Term() };
                else if (Eat("-")) n = new BinaryNode { Op = "-", A = n, B = Term() };
                else return n;
            }
        }
        private Node Term()
        {
            Node n = Power();
            while (true)
            {
                if (Eat("*")) n = new BinaryNode { Op = "*", A = n, B = Power() };
                else if (Eat("/")) n = new BinaryNode { Op = "/", A = n, B = Power() };
                else return n;
            }
        }
        private Node Power()
        {
            Node n = Unary();
            while (Eat("^")) n = new BinaryNode { Op = "^", A = n, B = Unary() };
            return n;
        }
        private Node Unary()
        {
            if (Eat("-")) return new UnaryNode { Op = '-', A = Unary() };
            if (Eat("+")) return Unary();
            Node n = Primary();
            while (Eat("%")) n = new UnaryNode { Op = '%', A = n };
            return n;
        }

        private Node Primary()
        {
            Skip();
            if (p >= s.Length) throw new FormatException("Formula ends early: " + s);
            char ch = s[p];
            if (ch == '(') { p++; Node n = Compare(); if (!Eat(")")) throw new FormatException("Missing ) in " + s); return n; }
            if (ch == '"')
            {
                StringBuilder b = new StringBuilder();
                p++;
                while (p < s.Length)
                {
                    if (s[p] == '"') { if (p + 1 < s.Length && s[p + 1] == '"') { b.Append('"'); p += 2; continue; } break; }
                    b.Append(s[p++]);
                }
                p++;
                return new ConstNode { Value = b.ToString() };
            }
            if (char.IsDigit(ch) || ch == '.')
            {
                int st = p;
                while (p < s.Length && (char.IsDigit(s[p]) || s[p] == '.')) p++;
                if (p < s.Length && (s[p] == 'E' || s[p] == 'e') && p + 1 < s.Length && (char.IsDigit(s[p + 1]) || s[p + 1] == '-' || s[p + 1] == '+'))
                { p += 2; while (p < s.Length && char.IsDigit(s[p])) p++; }
                return new ConstNode { Value = double.Parse(s.Substring(st, p - st), CultureInfo.InvariantCulture) };
            }
            string sheet = null;
            if (ch == '\'')
            {
                int end = s.IndexOf('\'', p + 1);
                if (end < 0 || end + 1 >= s.Length || s[end + 1] != '!') throw new FormatException(s);
                sheet = s.Substring(p + 1, end - p - 1); p = end + 2;
            }
            string word = Word();
            if (word.Length == 0) throw new FormatException("Unexpected '" + ch + "' in " + s);
            if (sheet == null && p < s.Length && s[p] == '!') { sheet = word; p++; word = Word(); }
            Skip();
            if (sheet == null && p < s.Length && s[p] == '(')
            {
                p++;
                FuncNode f = new FuncNode { Name = word.ToUpperInvariant() };
                if (Eat(")")) return f;
                while (true)
                {
                    Skip();
                    f.Args.Add(p < s.Length && (s[p] == ',' || s[p] == ')') ? null : Compare());
                    if (Eat(",")) continue;
                    if (Eat(")")) return f;
                    throw new FormatException("Missing ) in " + s);
                }
            }
            string up = word.ToUpperInvariant();
            if (sheet == null && (up == "TRUE" || up == "FALSE")) return new ConstNode { Value = up == "TRUE" };
            RefNode r = Ref(word);
            // A word that is not TRUE or FALSE, not a function call and not a cell reference
            // throws here, and Evaluator.Cell turns that into #NAME?. Custom names added to a
            // sheet are therefore not resolved in this stub, unlike FarPoint Spread, which
            // evaluates them in formulas.
            if (r == null) throw new FormatException("Unknown name " + word);
            r.SheetName = sheet;
            int save = p;
            if (Eat(":"))
            {
                Skip();
                if (p < s.Length && s[p] == '\'') { int e2 = s.IndexOf('\'', p + 1); p = e2 + 2; }
                string w2 = Word();
                if (p < s.Length && s[p] == '!') { p++; w2 = Word(); }
                RefNode r2 = Ref(w2);
                if (r2 == null) { p = save; return r; }
                r.R2 = r2.R1; r.C2 = r2.C1;
            }
            return r;
        }

        private string Word()
        {
            int st = p;
            while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '_' || s[p] == '$' || s[p] == '.' || s[p] == '[' || s[p] == ']' || (s[p] == '-' && p > st && s[p - 1] == '['))) p++;
            return s.Substring(st, p - st);
        }

        /// <summary>Reads A1, $A$1 or (in R1C1 style) R1C1 / R[-1]C[2]; null when the word is not a reference.</summary>
        private RefNode Ref(string w)
        {
            string u = w.ToUpperInvariant();
            if (r1c1)
            {
                System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(u, @"^R(\[-?\d+\]|\d+)?C(\[-?\d+\]|\d+)?$");
                if (!m.Success) return null;
                int r, c; bool rr, rc;
                Part(m.Groups[1].Value, out r, out rr);
                Part(m.Groups[2].Value, out c, out rc);
                // A mixed R1C1 reference such as R1C[2], with one part absolute and the other
                // relative, is refused here and the cell gets #NAME?. FarPoint Spread accepts such
                // mixed references in R1C1 style.
                if (rr != rc) return null;
                return new RefNode { R1 = r, C1 = c, R2 = r, C2 = c, Rel = rr };
            }
            System.Text.RegularExpressions.Match a = System.Text.RegularExpressions.Regex.Match(u, @"^\$?([A-Z]{1,3})\$?(\d+)$");
            if (!a.Success) return null;
            int col = 0;
            foreach (char ch in a.Groups[1].Value) col = col * 26 + (ch - 'A' + 1);
            int row = int.Parse(a.Groups[2].Value) - 1;
            return new RefNode { R1 = row, C1 = col - 1, R2 = row, C2 = col - 1 };
        }
        private static void Part(string t, out int v, out bool rel)
        {
            rel = t.Length == 0 || t.StartsWith("[");
            v = t.Length == 0 ? 0 : int.Parse(t.Trim('[', ']'));
            if (!rel) v -= 1;
        }
    }
}
