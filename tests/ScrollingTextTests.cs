/*
 * 045 Cyroto.Controls.ScrollingTextControl: the ticker laid out in a form and scrolled by its timer.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Cyroto.Controls.ScrollingTextControl;
using Xunit;

namespace Cyroto.Tests
{
    public class ScrollingTextTests
    {
        [Fact]
        public void TextEntersAtTheRightEdgeAndMovesLeft()
        {
            using (Form form = new Form())
            {
                ScrollingText ticker = new ScrollingText();
                ticker.Dock = DockStyle.Top;
                ticker.TextScrollSpeed = 5;
                form.Controls.Add(ticker);
                form.Show();

                // StartScrolling returns false while there is no text, and true once a line has
                // been added.
                Assert.False(ticker.StartScrolling(true));
                ticker.AddScrollText("通知 notice", "");
                Assert.True(ticker.StartScrolling(true));

                // TextFrames is private and read through reflection; frame 0 belongs to the line
                // just added.
                TextFrame frame = ((List<TextFrame>)typeof(ScrollingText)
                    .GetField("TextFrames", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ticker))[0];
                // A line scrolling right to left starts with its first copy at the control's right
                // edge.
                Assert.Equal(ticker.ClientRectangle.Right, frame.XOffSets[0]);
                Assert.True(frame.TextSize.Width > 0);

                Stopwatch watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 1000)
                {
                    Application.DoEvents();
                }

                // After a second of message pumping the timer has moved the text by more than one
                // step, and every move is a whole step of TextScrollSpeed. For example, a right
                // edge at 300 and 12 ticks give 240, and (240 − 300) % 5 is 0.
                Assert.True(frame.XOffSets[0] < ticker.ClientRectangle.Right - 5);
                Assert.Equal(0f, (frame.XOffSets[0] - ticker.ClientRectangle.Right) % 5);
            }
        }

        [Fact]
        public void LeftToRightCopiesAreDroppedAtTheRightEdge()
        {
            using (Form form = new Form())
            {
                ScrollingText ticker = new ScrollingText();
                ticker.Dock = DockStyle.Top;
                ticker.ScrollDirection = ScrollDirection.LeftToRight;
                // Speed 60 at rate 10 moves the text quickly, so copies reach the right edge well
                // within the three seconds.
                ticker.TextScrollSpeed = 60;
                ticker.TextScrollRate = 10;
                form.Controls.Add(ticker);
                form.Show();
                ticker.AddScrollText("通知 notice", "");
                Assert.True(ticker.StartScrolling(true));
                TextFrame frame = ((List<TextFrame>)typeof(ScrollingText)
                    .GetField("TextFrames", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ticker))[0];

                Stopwatch watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 3000)
                    Application.DoEvents();

                // Only the copies that fit in the area are kept.
                Assert.True(frame.XOffSets.Count <= ticker.ClientRectangle.Width / frame.TextSize.Width + 2);
            }
        }

        /// <summary>
        /// Exposes the protected mouse handlers so a test can hover over the ticker and leave it
        /// without a real mouse.
        /// </summary>
        private class HoverTicker : ScrollingText
        {
            public void Hover(System.Drawing.Point p) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0)); }
            public void Leave() { OnMouseLeave(System.EventArgs.Empty); }
        }

        [Fact]
        public void TickerPausesUnderTheMouseAndGoesOnWhenItLeaves()
        {
            using (Form form = new Form())
            {
                HoverTicker ticker = new HoverTicker();
                ticker.Dock = DockStyle.Top;
                form.Controls.Add(ticker);
                form.Show();
                ticker.AddScrollText("通知 notice", "");
                Assert.True(ticker.StartScrolling(true));
                Timer timer = (Timer)typeof(ScrollingText).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ticker);
                TextFrame frame = ((List<TextFrame>)typeof(ScrollingText)
                    .GetField("TextFrames", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ticker))[0];
                Stopwatch watch = Stopwatch.StartNew();
                // Waits, for at most 5 seconds, until the whole text has entered the control, so a
                // point 2 pixels into the text lies over text inside the control.
                while (frame.XOffSets[0] > ticker.ClientRectangle.Right - frame.TextSize.Width && watch.ElapsedMilliseconds < 5000)
                    Application.DoEvents();

                ticker.Hover(new System.Drawing.Point((int)frame.XOffSets[0] + 2, ticker.ClientRectangle.Height / 2));
                // Hovering over the text stops the timer, and leaving restarts it.
                Assert.False(timer.Enabled);
                ticker.Leave();
                Assert.True(timer.Enabled);
            }
        }
    }
}
