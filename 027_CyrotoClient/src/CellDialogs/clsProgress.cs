/*
 * The progress window of long report work (filling, publishing, saving cells). Callers set
 * MaxValue, then move value step by step: the window shows while value is below MaxValue and
 * hides when it reaches it. AutoIncreatement shows a running bar for work of unknown length,
 * and Quit hides the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI.CellDialogs.ElriRo
{
    /// <summary>
    /// 进度条
    /// </summary>
    public static class clsProgress
    {
        private static Form frm;
        private static ProgressBar bar;
        private static int _MaxValue = 100;
        private static int _value;

        /// <summary>
        /// 最大值
        /// </summary>
        public static int MaxValue
        {
            get { return _MaxValue; }
            set { _MaxValue = Math.Max(value, 0); }
        }

        /// <summary>
        /// 当前值；到达最大值时关闭进度条
        /// </summary>
        public static int value
        {
            get { return _value; }
            set
            {
                _value = value;
                if (_value >= _MaxValue)
                {
                    Quit();
                    return;
                }
                Show(ProgressBarStyle.Continuous);
                bar.Maximum = _MaxValue;
                bar.Value = Math.Max(_value, 0);
                bar.Refresh();
            }
        }

        /// <summary>
        /// 显示不计数的滚动进度条，直到 Quit
        /// </summary>
        public static void AutoIncreatement()
        {
            Show(ProgressBarStyle.Marquee);
            Application.DoEvents();
        }

        /// <summary>
        /// 关闭进度条
        /// </summary>
        public static void Quit()
        {
            if (frm != null && frm.Visible)
                frm.Hide();
        }

        private static void Show(ProgressBarStyle Style)
        {
            if (frm == null || frm.IsDisposed)
            {
                frm = new Form();
                bar = new ProgressBar();
                bar.Bounds = new Rectangle(12, 12, 300, 20);
                frm.Controls.Add(bar);
                frm.ClientSize = new Size(324, 44);
                frm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ControlBox = false;
                frm.ShowInTaskbar = false;
                frm.TopMost = true;
                frm.Text = "请稍候...";
            }
            bar.Style = Style;
            if (!frm.Visible)
                frm.Show();
        }
    }
}
