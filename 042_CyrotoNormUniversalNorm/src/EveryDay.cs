/*
 * Daily schedule that adds a time-of-day window, an in-day interval and its own TipStyle to the
 * base date range. TipEngine uses this type for its seed event. UpdateExecuteTime moves ExecuteTime
 * to the next time: on a day IsExecuteDay accepts (every TipsInterval days from LaunchDate here;
 * EveryWeek and EveryMonth narrow it), at DayLaunchTime, or for a Repeat day style every
 * DayInterval from DayLaunchTime up to DayFinishTime.
 */
using System;
using System.Text;

namespace Cyroto.Norm.UniversalNorm
{
    public class EveryDay : FrequencyType
    {
        #region 私有变量
        private DateTime m_DayLaunchTime;

        private DateTime m_DayFinishTime;

        private TimeSpan m_DayInterval;

        /// <summary>
        /// This value is separate from the owning rule's TipStyle. Setting it does not change which
        /// branch TipRule.ExecuteTime or GetExplainInfo takes.
        /// </summary>
        private TipStyle m_EveryDayStyle;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public EveryDay(TipRule tipRule)
            : base(tipRule)
        {

        }

        #region 公共成员

        public TipStyle EveryDayStyle
        {
            get { return m_EveryDayStyle; }
            set { m_EveryDayStyle = value; }
        }
        /// <summary>
        /// 每日执行的开始时间
        /// </summary>
        public DateTime DayLaunchTime
        {
            get { return m_DayLaunchTime; }
            set { m_DayLaunchTime = value; }
        }

        /// <summary>
        /// 每日执行的结束时间
        /// </summary>
        public DateTime DayFinishTime
        {
            get { return m_DayFinishTime; }
            set { m_DayFinishTime = value; }
        }

        /// <summary>
        /// 每日执行的时间间隔
        /// </summary>
        public TimeSpan DayInterval
        {
            get { return m_DayInterval; }
            set { m_DayInterval = value; }
        }
        #endregion

        public override string GetExplainInfo()
        {
            // Replaces the builder inherited from FrequencyType, so text appended earlier is
            // dropped before the result is built.
            m_Infomation = new StringBuilder();
            m_Infomation.Append("");

            return m_Infomation.ToString();
        }
        /// <summary>
        /// 推算下一次执行时间：此刻和上次执行时间之后的第一次；结束日期之后或十年内没有时为DateTime.MaxValue。
        /// 间隔为0时除零出错，规则不能保存
        /// </summary>
        public override void UpdateExecuteTime()
        {
            base.UpdateExecuteTime();
            DateTime from = ExecuteTime > DateTime.Now ? ExecuteTime : DateTime.Now;
            for (DateTime day = LaunchDate.Date > from.Date ? LaunchDate.Date : from.Date; day < from.Date.AddYears(10); day = day.AddDays(1))
            {
                if (HaveFinishDate && day > FinishDate.Date) break;
                if (!IsExecuteDay(day)) continue;
                long count = EveryDayStyle == TipStyle.Repeat ? (DayFinishTime.TimeOfDay - DayLaunchTime.TimeOfDay).Ticks / DayInterval.Ticks : 0;
                for (long i = 0; i <= count; i++)
                {
                    DateTime time = day.Add(DayLaunchTime.TimeOfDay).AddTicks(i * DayInterval.Ticks);
                    if (time > from)
                    {
                        ExecuteTime = time;
                        return;
                    }
                }
            }
            ExecuteTime = DateTime.MaxValue;
        }

        /// <summary>
        /// 是否执行的日子：从开始日期起每TipsInterval天
        /// </summary>
        protected virtual bool IsExecuteDay(DateTime day)
        {
            return (day - LaunchDate.Date).Days % TipsInterval.Days == 0;
        }
    }
}
