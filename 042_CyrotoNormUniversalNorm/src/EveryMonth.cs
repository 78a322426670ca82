/*
 * Monthly schedule that holds a day number, a week index and a weekday on top of the inherited
 * daily settings: every TipsInterval months (its Days count the months) from LaunchDate's month,
 * on day Day, or when Day is 0 on the Week-th (0 first to 4 last) WeekOfDay (a DayOfWeek value).
 */
namespace Cyroto.Norm.UniversalNorm
{
    public class EveryMonth : EveryDay
    {
        #region 私有成员
        private byte m_Day;

        /// <summary>
        /// 第几个星期
        /// </summary>
        private byte m_Week;

        /// <summary>
        /// 星期几
        /// </summary>
        private byte m_WeekOfDay;
        #endregion

        /// <summary>
        ///  构造函数
        /// </summary>
         public EveryMonth(TipRule tipRule)
            : base(tipRule)
        {

        }
        #region 公共成员

        /// <summary>
        /// 某一天
        /// </summary>
        public byte Day
        {
            get { return m_Day; }
            set { m_Day = value; }
        }

        /// <summary>
        /// 第几个星期
        /// </summary>
        public byte Week
        {
            get { return m_Week; }
            set { m_Week = value; }
        }

        /// <summary>
        /// 星期几
        /// </summary>
        public byte WeekOfDay
        {
            get { return m_WeekOfDay; }
            set { m_WeekOfDay = value; }
        }
        #endregion

        /// <summary>
        /// Overrides EveryDay's version, so the builder is not reset here. It returns the text
        /// started empty by FrequencyType's constructor, and this class never appends to it.
        /// </summary>
        public override string GetExplainInfo()
        {
            return m_Infomation.ToString();
        }

        /// <summary>
        /// Passes through EveryDay, which asks IsExecuteDay below for each day.
        /// </summary>
        public override void UpdateExecuteTime()
        {
            base.UpdateExecuteTime();
        }

        /// <summary>
        /// 是否执行的日子：从开始日期那月起每TipsInterval个月，某一天或第几个星期几（最后一周为当月最后一个）
        /// </summary>
        protected override bool IsExecuteDay(System.DateTime day)
        {
            if (((day.Year - LaunchDate.Year) * 12 + day.Month - LaunchDate.Month) % TipsInterval.Days != 0) return false;
            if (Day != 0) return day.Day == Day;
            return (int)day.DayOfWeek == WeekOfDay && (Week == 4 ? day.AddDays(7).Month != day.Month : (day.Day - 1) / 7 == Week);
        }
    }

}
