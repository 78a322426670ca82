/*
 * Drives reminders with a one-shot System.Threading.Timer and a list kept sorted by EventTime. The
 * constructor builds the timer disarmed, creates the queue and enqueues a system-defined seed
 * event with a daily rule. Start arms the timer at zero and Stop disarms it. When the timer fires,
 * Run takes the head events up to the instant checked: a user-defined event due at that instant is
 * collected, and each taken event is posted again (a repeating one at its next time). A later head
 * event re-arms the timer, after the collected events are handed to the monitor to be shown.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Cyroto.Norm.UniversalNorm
{
    public class TipEngine
    {
        private EventsMonitor m_eventsMonitor;
        private TipEventQueue  EventQueue;
        private TipEvent SeedEvent;
        private Timer m_Engine;
        /// <summary>
        /// Run fills this with user-defined events whose time equals the instant being checked.
        /// </summary>
        internal List< TipEvent> NotifyTipEventList;
        /// <summary>
        /// Time of the head event that last re-armed the timer (the start time after Start); it is
        /// the instant Run checks.
        /// </summary>
        internal DateTime TipDateTime;
        /// <summary>
        /// -1 means an infinite due time for System.Threading.Timer, so nothing fires until Start
        /// or ChangeDelayTime sets a non-negative value.
        /// </summary>
        internal  int DelayTime=-1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TipEngine(EventsMonitor eventsMonitor)
        {
            m_eventsMonitor = eventsMonitor;
            // The engine is passed as callback state so Run can cast it back. A period of -1 makes
            // every arming a single shot. Being disarmed, the timer can exist before the queue is
            // built.
            m_Engine = new System.Threading.Timer(
                new System.Threading.TimerCallback(Run),
                this,
                DelayTime,
                 -1);
            EventQueue = new TipEventQueue();
            SeedEvent = new TipEvent();
            SeedEvent.EventType = EventStyle.SystemDefined;
            SeedEvent.TipRule = new TipRule(SeedEvent);
            EveryDay everyDay = new EveryDay(SeedEvent.TipRule);
            everyDay.HaveFinishDate = false;
            everyDay.LaunchDate = DateTime.Now;
            everyDay.TipsInterval = new TimeSpan(1, 0, 0, 0);

            // The frequency makes the rule repeat: the seed comes again at each next midnight, so
            // the queue is never empty.
            everyDay.UpdateExecuteTime();
            SeedEvent.TipRule.FrequencyType = everyDay;
            TipEventEnqueue(SeedEvent);
            NotifyTipEventList = new List< TipEvent>();
        }

      
        /// <summary>
        /// 执行引指的主方法，用于引擎运行
        /// </summary>
        /// <param name="state">用于保存传递过来的引擎对象</param>
        protected  void Run(object state)
        {
            TipEngine engine = (TipEngine)state;
            lock (EventQueue)
            {
                DateTime NextTime = this.TipDateTime;
                TipEvent nextEvent;
                while (true)
                {
                    nextEvent = engine.Peek();
                    // 头事件未到（或定时器早到）时，先把到时的事件交监视界面提醒，再按头事件定时
                    if (nextEvent.EventTime > NextTime || NextTime > DateTime.Now)
                    {
                        if (NotifyTipEventList.Count > 0) Monitor.ShowTips(NotifyTipEventList.ToArray());
                        NotifyTipEventList.Clear();
                        TipDateTime = nextEvent.EventTime;
                        DelayTime = (int)Math.Max(0, nextEvent.EventTime.Subtract(DateTime.Now).TotalMilliseconds);
                        this.ChangeDelayTime(DelayTime);
                        return;
                    }
                    // 取出头事件：用户事件正到时的收集起来，早于此刻的不再提醒；都按规则放回队列
                    engine.TipEventDequeue();
                    if (nextEvent.EventType == EventStyle.UserDefined && nextEvent.EventTime == NextTime)
                    {
                        NotifyTipEventList.Add(nextEvent);
                    }
                    nextEvent.PostNextEvent(engine);
                }
            }
          }


        protected void InitTipEngine()
        {
            // 从此刻查起
            TipDateTime = DateTime.Now;
        }
 
        /// <summary>
        /// 启动
        /// </summary>
        public void Start()
        {
            // DelayTime 0 makes the timer fire at once on a thread-pool thread, and Run then checks
            // from the time InitTipEngine set; starting again re-reads the queue after a change.
            lock (EventQueue)
            {
                InitTipEngine();
                DelayTime = 0;
                m_Engine.Change(DelayTime, -1);
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            // A due time of -1 disarms the timer without disposing it, so Start can arm it again.
            lock (EventQueue) m_Engine.Change(-1, -1);
        }

        public void TipEventEnqueue(TipEvent tipEvent)
        {
            // 已在队列中的（修改了规则的）事件按新时间重新排入
            lock (EventQueue)
            {
                EventQueue.Remove(tipEvent);
                EventQueue.Enqueue(tipEvent);
            }
        }


        /// <summary>
        /// 获取队列头事件，并将引擎激活日期设置为头事件的时间
        /// </summary>
        internal TipEvent TipEventDequeue()
        {
            return  EventQueue.Dequeue();  
        }

        /// <summary>
        /// 查看队列头事件
        /// </summary>
        internal TipEvent Peek()
        {
            return EventQueue.Peek();
        }

        /// <summary>
        /// Re-arms the same timer for one shot after the given milliseconds. Timer.Change throws
        /// for any negative value other than -1.
        /// </summary>
        internal void ChangeDelayTime(int DelayTime)
        {
            m_Engine.Change(DelayTime, -1); 
        }
        internal EventsMonitor Monitor
        {
            get { return m_eventsMonitor; }
        } 
    }

    public class TipEventQueue : List<TipEvent>
    {
        /// <summary>
        /// Index 0 holds the earliest EventTime because Enqueue keeps the list sorted. On an empty
        /// queue the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public TipEvent Peek()
        {
            return this[0];    
        }
        
        /// <summary>
        /// Inserts before the first element whose EventTime is at or after the new one, so among
        /// equal times the newest goes first. For example, with times 8:00, 9:00, 9:00, a new 9:00
        /// lands at index 1. Times are compared only when an event is inserted, so a later change
        /// does not reorder the list.
        /// </summary>
        public void Enqueue(TipEvent item)
        {
            int index = this.Count;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].EventTime >= item.EventTime)
                {
                    index = i;
                    break;
                }
            }
            // index equals Count when no element is at or after the new time, and Add then appends
            // at the end.
            if (index < this.Count )
            {
                this.Insert(index, item);
            }
            else
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// Removes and returns the head. It throws ArgumentOutOfRangeException when the queue is
        /// empty.
        /// </summary>
        public TipEvent Dequeue()
        {
            TipEvent item = this[0];
            this.RemoveAt(0);
            return item;
        }
    }
}
