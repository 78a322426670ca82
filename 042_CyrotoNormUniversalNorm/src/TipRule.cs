/*
 * Decides when its parent TipEvent fires and how that timing is put into words. TipStyle picks
 * between a stored one-off time and a FrequencyType object. ExecuteTime reads and writes the local
 * field for OnlyOnce and otherwise forwards to the frequency object. GetExplainInfo likewise
 * builds its own sentence or delegates. The constructor attaches a base FrequencyType that points
 * back at this rule; the FrequencyType setter swaps in a subclass such as EveryDay and makes the
 * rule repeat.
 */
using System;
using System.Text;
using System.Xml.Linq;

namespace Cyroto.Norm.UniversalNorm
{
    public class TipRule : IXMLGenerator<TipRule>
    {
        #region 私有变量
        private TipStyle m_TipStyle;

        private DateTime m_ExecuteTime;

        private TimeSpan m_TipsInterval;

        /// <summary>
        /// 启动方式
        /// </summary>
        private FrequencyType m_FrequencyType;
        
        private TipEvent m_tipEvent;

        private StringBuilder m_Infomation;
     
        #endregion
        public TipRule(TipEvent tipEvent)
        {
            m_tipEvent = tipEvent;
            // TipStyle has no setter: a rule is OnlyOnce until a frequency is set.
            m_TipStyle = TipStyle.OnlyOnce;
            // MinValue means no time has been set yet. An OnlyOnce event holding it sorts ahead of
            // any real time in TipEventQueue.
            m_ExecuteTime = DateTime.MinValue;
            m_TipsInterval = TimeSpan.MinValue;
            m_FrequencyType = new FrequencyType(this);
            m_Infomation = new StringBuilder();
        }
        public TipEvent Parent
        {
            get { return m_tipEvent; }
        }

        #region 公共成员
        /// <summary>
        /// 事件的启动方式
        /// </summary>
        public TipStyle TipStyle
        {
           get { return m_TipStyle; }
        }

        /// <summary>
        /// 首次执行时间
        /// </summary>
        public DateTime ExecuteTime
        {
            get { return TipStyle == TipStyle.OnlyOnce ? m_ExecuteTime : m_FrequencyType.ExecuteTime; }
            set
            {
                if (TipStyle == TipStyle.OnlyOnce)
                {
                    m_ExecuteTime = value;
                }
                else
                {
                    m_FrequencyType.ExecuteTime=value;
                }
            }
        }

        /// <summary>
        /// 启动方式
        /// </summary>
        public FrequencyType FrequencyType
        {
            get { return m_FrequencyType; }
            set { m_FrequencyType = value; m_TipStyle = TipStyle.Repeat; }
        }
        #endregion

        /// <summary>
        /// 返回启动规则的的文字描述
        /// </summary>
        public string GetExplainInfo()
        {
            if (TipStyle == TipStyle.OnlyOnce)
            {
                // A fresh builder on each call keeps earlier text from piling up. The time uses
                // DateTime's default current-culture format between the two fixed phrases.
                m_Infomation = new StringBuilder();
                m_Infomation.Append("在 ");
                m_Infomation.Append(ExecuteTime.ToString());
                m_Infomation.Append("提醒一次。");
                return m_Infomation.ToString();
            }
            // Any non-OnlyOnce style returns whatever text the current frequency object produces.
            return FrequencyType.GetExplainInfo();
        }

        #region XML
        /// <summary>
        /// 写入XML：只保存执行时间（重复的规则为下一次的时间）
        /// </summary>
        public string WriteXML()
        {
            return new XElement("TipRule", new XAttribute("ExecuteTime", ExecuteTime.ToString("o"))).ToString();
        }

        /// <summary>
        /// 由XML生成同一事件的规则
        /// </summary>
        public TipRule ReadXML(string Xml)
        {
            TipRule rule = new TipRule(m_tipEvent);
            rule.ExecuteTime = DateTime.Parse((string)XElement.Parse(Xml).Attribute("ExecuteTime"), null, System.Globalization.DateTimeStyles.RoundtripKind);
            return rule;
        }
        #endregion
    }
}
