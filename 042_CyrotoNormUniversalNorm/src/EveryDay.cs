/*
 * Daily schedule that adds a time-of-day window, an in-day interval and its own TipStyle to the
 * base date range. TipEngine uses this type for its seed event.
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
        /// Goes straight to the base, so ExecuteTime stays whatever was assigned; the daily window
        /// and interval do not move it.
        /// </summary>
        public override void UpdateExecuteTime()
        {
            base.UpdateExecuteTime();
        }
    }
}
