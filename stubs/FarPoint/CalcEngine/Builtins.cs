// Stands in for the outside library FarPoint Spread's calculation engine: the built-in worksheet functions
// (sums, counts, rounding, logic, text and dates) that cell formulas may call.
using System;
using System.Collections.Generic;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread;

namespace FarPoint.CalcEngine.Parsing
{
    internal static partial class Builtins
    {
        /// <summary>Every value of the arguments, ranges spread out into their cells.</summary>
        private static IEnumerable<object> Flat(List<object> args)
        {
            foreach (object a in args)
            {
                RangeRef r = a as RangeRef;
                if (r == null) { yield return a; continue; }
                foreach (object v in r.Values()) yield return v;
            }
        }

        private static List<double> Numbers(List<object> args)
        {
            List<double> list = new List<double>();
            foreach (object a in args)
            {
                if (a is RangeRef)
                {
                    foreach (object v in ((RangeRef)a).Values())
                        if (v is double || v is int || v is decimal || (v is string && IsNumeric((string)v))) list.Add(CalcConvert.ToDouble(v));
                }
                else if (a != null && !(a is CalcMissingArgument)) list.Add(CalcConvert.ToDouble(a));
            }
            return list;
        }
        private static bool IsNumeric(string s) { double d; return double.TryParse(s, out d); }

        private static double D(List<object> a, int i) { return CalcConvert.ToDouble(Evaluator.Scalar(a[i])); }
        private static string S(List<object> a, int i) { return CalcConvert.ToString(Evaluator.Scalar(a[i])); }
        private static double Round(double v, int digits, int mode)
        {
            double f = Math.Pow(10, digits), x = v * f;
            x = mode == 0 ? Math.Round(x, MidpointRounding.AwayFromZero) : mode > 0 ? Math.Sign(x) * Math.Ceiling(Math.Abs(x) - 1e-9) : Math.Truncate(x);
            return x / f;
        }

        public static object Call(string name, List<object> a)
        {
            foreach (object v in a) if (v is CalcError && name != "IFERROR" && name != "ISERROR") return v;
            try
            {
                switch (name)
                {
                    case "SUM": { double t = 0; foreach (double d in Numbers(a)) t += d; return t; }
                    case "AVERAGE": { List<double> n = Numbers(a); if (n.Count == 0) return CalcError.DivideByZero; double t = 0; foreach (double d in n) t += d; return t / n.Count; }
                    case "MIN": { List<double> n = Numbers(a); double m = n.Count == 0 ? 0 : double.MaxValue; foreach (double d in n) m = Math.Min(m, d); return m; }
                    case "MAX": { List<double> n = Numbers(a); double m = n.Count == 0 ? 0 : double.MinValue; foreach (double d in n) m = Math.Max(m, d); return m; }
                    case "COUNT": return (double)Numbers(a).Count;
                    case "COUNTA": { int n = 0; foreach (object v in Flat(a)) if (v != null && !"".Equals(v)) n++; return (double)n; }
                    case "ABS": return Math.Abs(D(a, 0));
                    case "INT": return Math.Floor(D(a, 0));
                    case "SQRT": return Math.Sqrt(D(a, 0));
                    case "POWER": return Math.Pow(D(a, 0), D(a, 1));
                    case "MOD": { double y = D(a, 1); if (y == 0) return CalcError.DivideByZero; double x = D(a, 0); return x - y * Math.Floor(x / y); }
                    case "ROUND": return Round(D(a, 0), a.Count > 1 ? (int)D(a, 1) : 0, 0);
                    case "ROUNDUP": return Round(D(a, 0), a.Count > 1 ? (int)D(a, 1) : 0, 1);
                    case "ROUNDDOWN": case "TRUNC": return Round(D(a, 0), a.Count > 1 ? (int)D(a, 1) : 0, -1);
                    case "PI": return Math.PI;
                    case "IF":
                        {
                            bool c = CalcConvert.ToBool(Evaluator.Scalar(a[0]));
                            object r = c ? (a.Count > 1 ? a[1] : true) : (a.Count > 2 ? a[2] : false);
                            return Evaluator.Scalar(r) ?? 0.0;
                        }
                    case "IFERROR": { object v = Evaluator.Scalar(a[0]); return v is CalcError ? Evaluator.Scalar(a[1]) : v; }
                    case "ISERROR": return Evaluator.Scalar(a[0]) is CalcError;
                    case "ISBLANK": { object v = Evaluator.Scalar(a[0]); return v == null || "".Equals(v); }
                    case "AND": { foreach (object v in Flat(a)) if (!CalcConvert.ToBool(v)) return false; return true; }
                    case "OR": { foreach (object v in Flat(a)) if (CalcConvert.ToBool(v)) return true; return false; }
                    case "NOT": return !CalcConvert.ToBool(Evaluator.Scalar(a[0]));
                    case "LEN": return (double)S(a, 0).Length;
                    case "LEFT": { string s = S(a, 0); int n = a.Count > 1 ? (int)D(a, 1) : 1; return s.Substring(0, Math.Min(n, s.Length)); }
                    case "RIGHT": { string s = S(a, 0); int n = a.Count > 1 ? (int)D(a, 1) : 1; return s.Substring(Math.Max(0, s.Length - n)); }
                    case "MID": { string s = S(a, 0); int st = (int)D(a, 1) - 1; int n = (int)D(a, 2); return st >= s.Length ? "" : s.Substring(st, Math.Min(n, s.Length - st)); }
                    case "CONCATENATE": { string t = ""; foreach (object v in Flat(a)) t += CalcConvert.ToString(v); return t; }
                    case "TRIM": return S(a, 0).Trim();
                    case "UPPER": return S(a, 0).ToUpper();
                    case "LOWER": return S(a, 0).ToLower();
                    case "VALUE": return D(a, 0);
                    case "TEXT": return D(a, 0).ToString(S(a, 1));
                    case "TODAY": return DateTime.Today;
                    case "NOW": return DateTime.Now;
                    case "YEAR": return (double)CalcConvert.ToDateTime(Evaluator.Scalar(a[0])).Year;
                    case "MONTH": return (double)CalcConvert.ToDateTime(Evaluator.Scalar(a[0])).Month;
                    case "DAY": return (double)CalcConvert.ToDateTime(Evaluator.Scalar(a[0])).Day;
                    case "DATE": return new DateTime((int)D(a, 0), 1, 1).AddMonths((int)D(a, 1) - 1).AddDays(D(a, 2) - 1);
                }
            }
            catch (Exception) { return CalcError.Value; }
            // Only the names in the switch above are known here, so any other built-in, such as
            // VLOOKUP or SUMIF, gives #NAME? in this stub, whereas FarPoint Spread's engine
            // provides a far larger set of worksheet functions.
            return CalcError.Name;
        }
    }
}
