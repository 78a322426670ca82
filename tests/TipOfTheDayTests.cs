/*
 * EverydayPaste.exe, the tip-of-the-day program (每日一贴) that 131's Help menu (F2) and 057's login start
 * from the start folder: it shows the tips of EverydayPaste/everyday.txt one at a time, and its 启动时显示
 * box writes the start switch the login reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Cyroto.Tests
{
    [Collection("Server")]
    public class TipOfTheDayTests
    {
        [Fact]
        public void TipsProgramShowsTheTipsInTurnAndTurnsItsStartSwitchOn()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string tips = Path.Combine(bin, "EverydayPaste/everyday.txt");
            string start = Path.Combine(bin, "EverydayPaste/startupfrom/startupfile.txt");
            string shipped = File.ReadAllText(start);
            File.WriteAllText(tips, "先选节点再新建资料。\r\n按 F9 打开模块列表。\r\n");
            List<string> seen = new List<string>();
            try
            {
                // 每日一贴 starts the program with no arguments; the user reads a tip, asks for the next and ticks 启动时显示
                // a quit that Application.Exit posted on another test's thread may wait in this thread's queue: taken out
                // first, or the program's Application.Run would end at once
                MethodInfo main = Assembly.LoadFrom(Path.Combine(bin, "EverydayPaste.exe")).EntryPoint;
                ReportTests.ClosingMessages(delegate { Application.DoEvents(); main.Invoke(null, null); }, delegate (Form f)
                {
                    if (f.Text != "每日一贴") return;
                    seen.Add(f.Controls[0].Text);
                    ((Button)f.Controls[2]).PerformClick();
                    seen.Add(f.Controls[0].Text);
                    ((CheckBox)f.Controls[1]).Checked = true;
                    seen.Add(File.ReadAllText(start));
                    f.Close();
                });
            }
            finally
            {
                File.WriteAllText(start, shipped);
                File.Delete(tips);
            }
            Assert.Equal(new[] { "先选节点再新建资料。", "按 F9 打开模块列表。", "true" }, seen);
        }
    }
}
