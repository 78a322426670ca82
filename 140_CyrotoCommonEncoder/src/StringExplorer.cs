/*
 * String helpers. ConvertSpin gives the pinyin initial of a Chinese character (a menu named
 * "考勤" gets the mnemonic K): the character's GB2312 code is looked up in the table of first codes
 * of each initial, the standard order of GB2312's level-1 characters by pronunciation. Characters
 * outside that range (letters, digits, level-2 characters) come back as they are.
 */
using System;
using System.Text;

namespace Cyroto.Common.Encoder
{
    /// <summary>
    /// 字符串工具
    /// </summary>
    public static class StringExplorer
    {
        // First GB2312 code (high byte * 256 + low byte) of each initial, in the order of Initials.
        private static readonly int[] FirstCodes =
        {
            45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896,
            50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481
        };
        private const string Initials = "abcdefghjklmnopqrstwxyz";
        private const int LastCode = 55289;

        private static Encoding _gb2312;

        private static Encoding Gb2312
        {
            get
            {
                if (_gb2312 == null) _gb2312 = Encoding.GetEncoding(936);
                return _gb2312;
            }
        }

        /// <summary>
        /// 汉字拼音首字母, lower case; any other character is returned unchanged.
        /// </summary>
        public static char ConvertSpin(char c)
        {
            if (c < 0x80) return c;
            byte[] b;
            try
            {
                b = Gb2312.GetBytes(new[] { c });
            }
            catch (ArgumentException)
            {
                return c;
            }
            if (b.Length != 2) return c;
            int code = b[0] * 256 + b[1];
            if (code < FirstCodes[0] || code > LastCode) return c;
            for (int i = FirstCodes.Length - 1; i >= 0; i--)
            {
                if (code >= FirstCodes[i]) return Initials[i];
            }
            return c;
        }

        /// <summary>
        /// 拼音首字母串: ConvertSpin of every character of text.
        /// </summary>
        public static string ConvertSpin(string text)
        {
            if (string.IsNullOrEmpty(text)) return text ?? "";
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text) sb.Append(ConvertSpin(c));
            return sb.ToString();
        }
    }
}
