/*
 * A cell type that shows a date or time in one of the named formats of the special time cell
 * dialog (FormatString: ShortDate "2008-1-1", LongDate "2008年1月1日", ... OnlyTime "1:1:1"). The
 * three span formats show a length of time: a number is taken as days, as a spreadsheet keeps
 * times, so 0.5 is 12小时0分 and, with LongOnlyTimeSpanNoHour, 720分0秒.
 * The sheet designers (LayoutBase, CellLoaderUtility) set it on cells tagged @SPECIALTIMECELL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using FarPoint.Win.Spread.CellType;

namespace Cyroto.Client.BizUI
{
    [Serializable]
    public class SpecialTimeCellType : TextCellType
    {
        private static readonly Dictionary<string, string> Patterns = new Dictionary<string, string>
        {
            { "ShortDate", "yyyy-M-d" }, { "LongDate", "yyyy年M月d日" },
            { "ShortDateTime", "yyyy-M-d H:m:s" }, { "LongDateTime", "yyyy年M月d日 H点m分s秒" },
            { "ShortDateTimeNoSecond", "yyyy-M-d H:m" }, { "LongDateTimeNoSecond", "yyyy年M月d日 H点m分" },
            { "ShortDateDot", "yyyy.M.d" }, { "LongDateTimeDotNoSecond", "yyyy.M.d H:m" },
            { "OnlyTime", "H:m:s" }, { "LongOnlyTime", "H点m分s秒" },
            { "OnlyTimeNoSecond", "H:m" }, { "LongOnlyTimeNoSecond", "H点m分" }
        };

        private string _FormatString = "";

        /// <summary>
        /// 时间格式名称
        /// </summary>
        public string FormatString
        {
            get { return _FormatString; }
            set { _FormatString = value ?? ""; }
        }

        public override string Format(object value)
        {
            if (value == null || value is DBNull || "".Equals(value))
                return "";
            string pattern;
            if (Patterns.TryGetValue(_FormatString, out pattern))
            {
                DateTime d;
                if (value is DateTime)
                    d = (DateTime)value;
                else if (value is double)
                    d = DateTime.FromOADate((double)value);
                else if (!DateTime.TryParse(value.ToString(), out d))
                    return base.Format(value);
                return d.ToString(pattern, CultureInfo.InvariantCulture);
            }
            TimeSpan span;
            if (value is TimeSpan)
                span = (TimeSpan)value;
            else if (value is DateTime)
                span = ((DateTime)value).TimeOfDay;
            else
            {
                double days;
                if (!double.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out days))
                    return base.Format(value);
                span = TimeSpan.FromDays(days);
            }
            int hours = (int)span.TotalHours;
            switch (_FormatString)
            {
                case "LongOnlyTimeSpan":
                    return hours + "小时" + span.Minutes + "分";
                case "LongOnlyTimeSpanWithSecond":
                    return (hours == 0 ? "" : hours + "小时") + span.Minutes + "分" + span.Seconds + "秒";
                case "LongOnlyTimeSpanNoHour":
                    return (int)span.TotalMinutes + "分" + span.Seconds + "秒";
            }
            return base.Format(value);
        }

        public override object Parse(string text)
        {
            string pattern;
            DateTime d;
            if (!string.IsNullOrEmpty(text) && Patterns.TryGetValue(_FormatString, out pattern)
                && (DateTime.TryParseExact(text, pattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) || DateTime.TryParse(text, out d)))
                return d;
            return base.Parse(text);
        }
    }
}
