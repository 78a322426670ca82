/*
 * Weekly schedule that adds a WeekOfDay byte to the daily settings it inherits.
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
        /// Compares the current local time with the date range. Before LaunchDate, or after
        /// FinishDate when HaveFinishDate is set, the owning event becomes Suspended. Inside the
        /// range nothing changes, ExecuteTime included.
        /// </summary>
        public override void UpdateExecuteTime()
        {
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
    }
}
