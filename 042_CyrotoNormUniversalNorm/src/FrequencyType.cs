/*
 * Base class for repeating schedules: it stores a launch date, an optional finish date, an
 * interval and the current execute time. It keeps the owning TipRule so subclasses can reach the
 * TipEvent through Parent.Parent. TipRule forwards ExecuteTime here for non-OnlyOnce styles.
 * TipEvent.PostNextEvent calls the virtual UpdateExecuteTime before queuing again. Here that
 * method changes nothing, and GetExplainInfo returns m_Infomation's text, which starts empty.
 */
using System;
using System.Text;

namespace Cyroto.Norm.UniversalNorm
{
    public class FrequencyType
    {
        #region 保护成员
        protected DateTime m_LaunchDate;

        protected DateTime m_FinishDate;

        protected DateTime m_ExecuteTime;

        protected TimeSpan m_TipsInterval;

        /// <summary>
        /// FinishDate is checked only when this flag is true, as in EveryWeek.UpdateExecuteTime;
        /// otherwise its MinValue default is ignored.
        /// </summary>
        protected bool m_HaveFinishDate;

        protected StringBuilder m_Infomation;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrequencyType(TipRule tipRule)
        {
            // Parent has no setter, so this object stays bound to the rule it was built for, even
            // if that rule's FrequencyType is later replaced.
            m_tipRule = tipRule;
            m_LaunchDate = DateTime.MinValue;
            m_FinishDate = DateTime.MinValue;
            m_ExecuteTime = DateTime.MinValue;
            m_TipsInterval = TimeSpan.MinValue;
            m_HaveFinishDate = false;
            m_Infomation = new StringBuilder();
        }
        private TipRule m_tipRule;
        public TipRule Parent
        {
            get { return m_tipRule;}
        }

       /// <summary>
       /// Subclasses override this to move ExecuteTime or change the event's State. The base
       /// version leaves every field untouched.
       /// </summary>
       public virtual void UpdateExecuteTime()
        {

        }

        #region 公共成员
        /// <summary>
        /// 执行时间
        /// </summary>
        public DateTime ExecuteTime
        {
            get { return m_ExecuteTime; }
            set { m_ExecuteTime = value; }
        }

        /// <summary>
        /// 开始执行的日期
        /// </summary>
        public DateTime LaunchDate
        {
            get { return m_LaunchDate; }
            set { m_LaunchDate = value; }
        }

        /// <summary>
        /// 终止执行的日期
        /// </summary>
        public DateTime FinishDate
        {
            get { return m_FinishDate; }
            set { m_FinishDate = value; }
        }

        public bool HaveFinishDate
        {
            get { return m_HaveFinishDate; }
            set { m_HaveFinishDate = value; }
        }

        /// <summary>
        /// 执行的间隔时间
        /// </summary>
        public TimeSpan TipsInterval
        {
            get { return m_TipsInterval; }
            set { m_TipsInterval = value; }
        }
        #endregion

        public virtual string GetExplainInfo()
        {
            return m_Infomation.ToString();
        }
     }
}
