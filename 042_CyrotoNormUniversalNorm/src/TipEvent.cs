/*
 * Represents one reminder in the engine's queue. Each TipEvent creates its own TipRule, passing
 * itself as the rule's parent. EventTime reports that rule's ExecuteTime, and TipEventQueue sorts
 * by it. PostNextEvent lets a repeating rule refresh its time and then enqueues the event again; a
 * one-off event is not enqueued again. A new event starts Suspended and system-defined.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Cyroto.Norm.UniversalNorm
{
    public class TipEvent : IXMLGenerator<TipEvent>
    {
        #region 私有成员
        private List<Condition> m_Conditions = new List<Condition>();

        private TipRule m_TipRule;
  
        /// <summary>
        /// TipEngine.Run only posts system-defined events again and never collects them. Only
        /// UserDefined events can reach NotifyTipEventList.
        /// </summary>
        private EventStyle m_EventStyle = EventStyle.SystemDefined;
        private EventState @eventstate;
        #endregion

        public TipEvent()
        {
            @eventstate = EventState.Suspended;
            m_TipRule = new TipRule(this);
        }

        /// <summary>
        /// 将事件插入到引擎队列
        /// </summary>
       public void PostNextEvent(TipEngine engine)
        {
           // OnlyOnce rules have no next time and leave the queue. Other styles first let the
           // frequency object move to its next time; EveryWeek's version may also set this event's
           // State to Suspended.
           if (m_TipRule.TipStyle != TipStyle.OnlyOnce)
           {
               m_TipRule.FrequencyType.UpdateExecuteTime();
               // The queue position comes from EventTime as read at this moment, after the update.
               engine.TipEventEnqueue(this);
           }
        }

        #region 公共成员
        public EventStyle EventType
        {
            get { return m_EventStyle; }
            set { m_EventStyle = value; }
        }

        /// <summary>
        /// 执行状态
        /// </summary>
        public EventState State
        {
            get { return @eventstate; }
            set { @eventstate = value; }
        }
        
        /// <summary>
        /// 事件时间
        /// </summary>
        public DateTime EventTime
        {
            get
            {
                // If TipRule was set to null, reading EventTime throws instead of returning a
                // time.
                if (this.TipRule != null)
                {
                    return m_TipRule.ExecuteTime;
                }
                else throw new Exception("没有定义启动规则！");
            }
        }

        /// <summary>
        /// 规则
        /// </summary>
        public TipRule TipRule
        {
            get { return m_TipRule; }
            set { m_TipRule = value; }
        }

        public List<Condition> Conditions
        {
            get { return m_Conditions; }
        }
        #endregion


        #region XML
        /// <summary>
        /// 写入XML：事件类型、状态、规则和条件
        /// </summary>
        public string WriteXML()
        {
            XElement root = new XElement("TipEvent",
                new XAttribute("EventType", m_EventStyle.ToString()),
                new XAttribute("State", @eventstate.ToString()));
            if (m_TipRule != null) root.Add(XElement.Parse(m_TipRule.WriteXML()));
            if (m_Conditions != null)
            {
                foreach (Condition condition in m_Conditions) root.Add(XElement.Parse(condition.WriteXML()));
            }
            return root.ToString();
        }

        /// <summary>
        /// 由XML生成事件
        /// </summary>
        public TipEvent ReadXML(string Xml)
        {
            XElement root = XElement.Parse(Xml);
            TipEvent tipEvent = new TipEvent();
            tipEvent.EventType = (EventStyle)Enum.Parse(typeof(EventStyle), (string)root.Attribute("EventType"));
            tipEvent.State = (EventState)Enum.Parse(typeof(EventState), (string)root.Attribute("State"));
            XElement rule = root.Element("TipRule");
            tipEvent.TipRule = rule == null ? null : tipEvent.TipRule.ReadXML(rule.ToString());
            tipEvent.m_Conditions = new List<Condition>();
            foreach (XElement condition in root.Elements("Condition"))
            {
                tipEvent.m_Conditions.Add(new Condition("").ReadXML(condition.ToString()));
            }
            return tipEvent;
        }
        #endregion
    }
}
