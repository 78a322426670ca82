/*
 * Monthly schedule that holds a day number, a week index and a weekday on top of the inherited
 * daily settings.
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
        /// Passes through EveryDay to FrequencyType, so Day, Week and WeekOfDay have no effect on
        /// ExecuteTime.
        /// </summary>
        public override void UpdateExecuteTime()
        {
            base.UpdateExecuteTime();
        }
    }

}
