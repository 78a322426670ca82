/*
 * Weekly schedule that adds a WeekOfDay byte to the daily settings it inherits: one bit for each
 * day of the week (bit 0 Sunday), on the weeks every TipsInterval (whole weeks) from LaunchDate's.
 */
using System;

namespace Cyroto.Norm.UniversalNorm
{
    public class EveryWeek : EveryDay
    {
        #region 私有成员
       
        private byte m_WeekOfDay;
 
        #endregion

        /// <summary>
        ///  构造函数
        /// </summary>
        public EveryWeek(TipRule tipRule)
            : base(tipRule)
        {

        }

        #region 公共成员

        public byte WeekOfDay
        {
            get { return m_WeekOfDay; }
            set { m_WeekOfDay = value; }
        }
        #endregion

        public override string GetExplainInfo()
        {
            return m_Infomation.ToString();
        }

        /// <summary>
        /// Moves ExecuteTime to the next time as EveryDay does, then compares the current local
        /// time with the date range. Before LaunchDate, or after FinishDate when HaveFinishDate is
        /// set, the owning event becomes Suspended.
        /// </summary>
        public override void UpdateExecuteTime()
        {
            base.UpdateExecuteTime();
            if (DateTime.Now<LaunchDate)
           
            {
                Parent.Parent.State = EventState.Suspended;
            }   
            else if (HaveFinishDate)
            {
                if (DateTime.Now>FinishDate)
                {
                    Parent.Parent.State = EventState.Suspended;
                }
            }
        }

        /// <summary>
        /// 是否执行的日子：所在的周（自星期日起）从开始日期那周起每TipsInterval，且是选定的星期几
        /// </summary>
        protected override bool IsExecuteDay(DateTime day)
        {
            DateTime week = day.AddDays(-(int)day.DayOfWeek);
            return (week - LaunchDate.Date.AddDays(-(int)LaunchDate.DayOfWeek)).Days % TipsInterval.Days == 0 && (WeekOfDay >> (int)day.DayOfWeek & 1) == 1;
        }
    }
}
