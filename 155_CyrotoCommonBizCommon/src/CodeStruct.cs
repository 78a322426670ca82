/*
 * The level structure of a code column, as SYS_CODECOL describes it: TOTALLEVEL levels, each
 * CODELENGTH characters long when ISEQUAL is 1, else the per-level lengths listed in CODELEVEL
 * ("2,2,3"). A code at level n is as long as the first n levels together and starts with the code
 * of its parent. ISTEN 1 numbers the codes in decimal, else in 0-9A-Z.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Cyroto.Common.BizCommon
{
    /// <summary>
    /// 编码列的级次结构
    /// </summary>
    public partial class CodeStruct
    {
        private const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private readonly List<int> _Lengths = new List<int>();
        private readonly bool _IsTen = true;

        /// <summary>
        /// 由 SYS_CODECOL 的一行建立
        /// </summary>
        public CodeStruct(DataRow row)
        {
            int total = ToInt(row["TOTALLEVEL"]);
            if (ToInt(row["ISEQUAL"]) == 1)
            {
                int len = ToInt(row["CODELENGTH"]);
                for (int i = 0; i < total; i++)
                    _Lengths.Add(len);
            }
            else
            {
                foreach (string s in row["CODELEVEL"].ToString().Split(new char[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (total > 0 && _Lengths.Count == total)
                        break;
                    _Lengths.Add(ToInt(s));
                }
            }
            _IsTen = row["ISTEN"] == DBNull.Value || ToInt(row["ISTEN"]) == 1;
        }
        /// <summary>
        /// 按各级长度建立
        /// </summary>
        public CodeStruct(int[] Lengths, bool IsTen)
        {
            _Lengths.AddRange(Lengths);
            _IsTen = IsTen;
        }

        /// <summary>
        /// 总级次
        /// </summary>
        public int TotalLevel
        {
            get { return _Lengths.Count; }
        }

        /// <summary>
        /// 第 Level 级编码的总长度（1 起）；超出级次返回 0
        /// </summary>
        public int GetCodeLength(int Level)
        {
            if (Level < 1 || Level > _Lengths.Count)
                return 0;
            int len = 0;
            for (int i = 0; i < Level; i++)
                len += _Lengths[i];
            return len;
        }

        /// <summary>
        /// 编码所在级次：空编码为 0，长度不合任何级次为 -1
        /// </summary>
        public int GetCodeLevel(string Code)
        {
            if (string.IsNullOrEmpty(Code))
                return 0;
            for (int level = 1; level <= _Lengths.Count; level++)
            {
                if (GetCodeLength(level) == Code.Length)
                    return level;
            }
            return -1;
        }

        /// <summary>
        /// 上级编码；一级编码的上级为空
        /// </summary>
        public string GetUpCode(string Code)
        {
            int level = GetCodeLevel(Code);
            if (level <= 1)
                return "";
            return Code.Substring(0, GetCodeLength(level - 1));
        }

        /// <summary>
        /// 在 ParentCode 之下、MaxCode（同级已有的最大编码，无则空）之后的下一个编码；没有下级或本级已满返回空
        /// </summary>
        public string GetNextCode(string ParentCode, string MaxCode)
        {
            ParentCode = ParentCode == null ? "" : ParentCode;
            int level = GetCodeLevel(ParentCode);
            if (level < 0 || level >= _Lengths.Count)
                return "";
            int width = _Lengths[level];
            int radix = _IsTen ? 10 : Digits.Length;
            long next = 1;
            if (!string.IsNullOrEmpty(MaxCode) && MaxCode.Length == ParentCode.Length + width)
                next = Parse(MaxCode.Substring(ParentCode.Length), radix) + 1;
            string part = Format(next, radix);
            if (part.Length > width)
                return "";
            return ParentCode + part.PadLeft(width, '0');
        }

        private static long Parse(string s, int radix)
        {
            long n = 0;
            foreach (char c in s.ToUpper())
            {
                int d = Digits.IndexOf(c);
                if (d < 0 || d >= radix)
                    return 0;
                n = n * radix + d;
            }
            return n;
        }
        private static string Format(long n, int radix)
        {
            string s = "";
            do
            {
                s = Digits[(int)(n % radix)] + s;
                n /= radix;
            } while (n > 0);
            return s;
        }
        private static int ToInt(object o)
        {
            int n;
            return o == null || !int.TryParse(o.ToString().Trim(), out n) ? 0 : n;
        }
    }
}
