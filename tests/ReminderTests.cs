/*
 * 042's 事件提醒 (EventsMonitor, opened by its 指标平台 menu row): a rule saved on the 启动规则 tab
 * (新建规则, 保存规则) puts its event in the event list and in the screen's TipEngine, which raises the
 * reminder (the condition text and the rule) when the time comes and not before; a weekly rule comes
 * on the next chosen weekday, and a daily rule with an interval of 0 days is refused.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyroto.Bases;
using Cyroto.Common.ContextCache;
using Cyroto.Interfaces;
using Cyroto.Services;
using Xunit;
using static Cyroto.Tests.LocalServer;

namespace Cyroto.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so these tests take turns with the
    /// others that use the local server.
    /// </summary>
    [Collection("Server")]
    public class ReminderTests
    {
        // SYS_SOLCONTENT 事件提醒 (指标平台 menu)
        private const string EventsMonitor = "a41d7c30-0000-4000-8000-000000000028";

        /// <summary>
        /// Opens the screen with the client cache loaded and shows it so its controls exist. It
        /// then runs the test and disposes the hosting form even when an assertion fails.
        /// </summary>
        private static void WithScreen(Action<ControlStandard> test)
        {
            UseLocalServer();
            ClientLoginInfos.ClientLoginInfo.ISLocalDll = true;
            Cache.TableDictionary = (System.Data.DataSet)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetClientCacheData");
            ControlStandard screen = (ControlStandard)Agent.OpenRuntime(EventsMonitor, false);
            screen.Show();
            Application.DoEvents();
            try
            {
                test(screen);
            }
            finally
            {
                // The screen is a control hosted in a form, so disposing the form also disposes
                // the screen.
                screen.FindForm().Dispose();
            }
        }

        private static void Send(ControlStandard screen, string flag)
        {
            // Sends InvokeMessage a message that carries only TypeFlag.
            CyrotoMessage message = new CyrotoMessage();
            message.TypeFlag = flag;
            screen.InvokeMessage(message);
        }

        /// <summary>
        /// Waits in 50 ms steps and pumps the message loop each time, so any timer on the UI thread
        /// can fire while the test waits.
        /// </summary>
        private static void WaitUntil(DateTime time)
        {
            while (DateTime.Now < time)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        private static T Control<T>(ControlStandard screen, string name)
        {
            return (T)Field(screen, name);
        }

        [Fact]
        public void RuleSavedForAMomentAheadIsRaisedThen()
        {
            WithScreen(delegate(ControlStandard screen)
            {
                // Three seconds ahead leaves room to save. The first wait stops 1 s before due and
                // the second 2 s after, so the reminder must come inside that 3 s window.
                DateTime due = DateTime.Now.AddSeconds(3);
                Control<TextBox>(screen, "textBox_Content").Text = "Weekly report";
                Control<ComboBox>(screen, "RuleType").SelectedIndex = 0;
                // Both pickers are given the same moment, due.
                Control<DateTimePicker>(screen, "OnceDate").Value = due;
                Control<DateTimePicker>(screen, "OnceTime").Value = due;

                List<string> before = ReportTests.ClosingMessages(delegate
                {
                    Send(screen, "@NewRule");
                    Send(screen, "@SaveRule");
                    WaitUntil(due.AddSeconds(-1));
                });
                // Nothing may be raised before the due time.
                Assert.Empty(before);
                TreeView events = Control<TreeView>(screen, "treeView_EventList");
                Assert.Single(events.Nodes);
                // The node ends with the content after a space; the weekly test below shows the
                // date and time in front of it.
                Assert.EndsWith(" Weekly report", events.Nodes[0].Text);

                List<string> raised = ReportTests.ClosingMessages(delegate { WaitUntil(due.AddSeconds(2)); });
                Assert.Single(raised);
                // The raised text begins with the content followed by CRLF.
                Assert.StartsWith("Weekly report\r\n在 ", raised[0]);
            });
        }

        [Fact]
        public void WeeklyRuleComesOnTheNextChosenDayAndAZeroDayIntervalIsRefused()
        {
            WithScreen(delegate(ControlStandard screen)
            {
                DateTime tomorrow = DateTime.Today.AddDays(1);
                Control<ComboBox>(screen, "RuleType").SelectedIndex = 1;
                Control<ComboBox>(screen, "ExecuteType").SelectedIndex = 1;
                Control<NumericUpDown>(screen, "WeekInterval").Value = 1;
                // Check boxes are found by DayOfWeek names, and only tomorrow's box ends up
                // checked.
                foreach (string day in Enum.GetNames(typeof(DayOfWeek)))
                    Control<CheckBox>(screen, day).Checked = day == tomorrow.DayOfWeek.ToString();
                Control<DateTimePicker>(screen, "StartDate").Value = DateTime.Today;
                Control<DateTimePicker>(screen, "dateTime_DayOnlyOnce").Value = DateTime.Today.AddHours(9);
                Control<TextBox>(screen, "textBox_Content").Text = "Site meeting";
                TreeView events = Control<TreeView>(screen, "treeView_EventList");

                Assert.Empty(ReportTests.ClosingMessages(delegate
                {
                    Send(screen, "@NewRule");
                    Send(screen, "@SaveRule");
                }));
                // Worked case: if today is Monday, only Tuesday is checked and the start is today,
                // so the event reads tomorrow's date at 09:00:00. Today is unchecked, so the time
                // of day does not matter.
                Assert.Equal(tomorrow.ToString("yyyy-MM-dd") + " 09:00:00 Site meeting", events.Nodes[0].Text);

                // 每天、执行间隔 0 天
                Control<ComboBox>(screen, "ExecuteType").SelectedIndex = 0;
                // Interval 0 with the daily choice is the refused case.
                Control<NumericUpDown>(screen, "DayInterval").Value = 0;
                List<string> shown = ReportTests.ClosingMessages(delegate
                {
                    Send(screen, "@NewRule");
                    Send(screen, "@SaveRule");
                });
                // Exactly this one text is shown, and no second event node is added.
                Assert.Equal(new[] { "Cyroto.Norm.UniversalNorm.EventsMonitor:InvokeMessage" }, shown);
                Assert.Single(events.Nodes);
            });
        }
    }
}
