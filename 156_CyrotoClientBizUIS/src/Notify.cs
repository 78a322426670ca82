/*
 * A reminder window that pops up above the lower right corner of the screen: a title (Text) and a
 * line of text (ContentText) drawn in ContentRectangle; a click on the text raises ContentClick.
 * OriginWidht and OriginHeight give its size, OrginBottom the line its bottom sits on (0: the
 * bottom of the working area). Show fades it in, keeps it for a while, fades it out and closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 弹出提示窗体
    /// </summary>
    public partial class Notify : Form
    {
        private Label lblContent;
        private Timer timer;
        private int fadeIn, wait, fadeOut, elapsed;
        private int originWidht = 250, originHeight = 80, orginBottom = 0;

        /// <summary>
        /// 点击提示内容
        /// </summary>
        public event EventHandler ContentClick;

        public Notify()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            lblContent = new Label();
            lblContent.Cursor = Cursors.Hand;
            lblContent.ForeColor = Color.Blue;
            lblContent.Click += delegate(object sender, EventArgs e)
            {
                if (ContentClick != null) ContentClick(this, e);
            };
            Controls.Add(lblContent);
            timer = new Timer();
            timer.Interval = 50;
            timer.Tick += timer_Tick;
            Place();
        }

        /// <summary>
        /// 宽度
        /// </summary>
        public int OriginWidht
        {
            get { return originWidht; }
            set { originWidht = value; Place(); }
        }

        /// <summary>
        /// 高度
        /// </summary>
        public int OriginHeight
        {
            get { return originHeight; }
            set { originHeight = value; Place(); }
        }

        /// <summary>
        /// 底边位置（0 为屏幕工作区底边）
        /// </summary>
        public int OrginBottom
        {
            get { return orginBottom; }
            set { orginBottom = value; Place(); }
        }

        /// <summary>
        /// 提示内容的区域
        /// </summary>
        public Rectangle ContentRectangle
        {
            get { return lblContent.Bounds; }
            set { lblContent.Bounds = value; }
        }

        /// <summary>
        /// 提示内容
        /// </summary>
        public string ContentText
        {
            get { return lblContent.Text; }
            set { lblContent.Text = value; }
        }

        private void Place()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            int bottom = orginBottom == 0 ? area.Bottom : orginBottom;
            Bounds = new Rectangle(area.Right - originWidht, bottom - originHeight, originWidht, originHeight);
        }

        /// <summary>
        /// 显示提示：渐显、停留、渐隐（毫秒）
        /// </summary>
        public void Show(int fadeIn, int wait, int fadeOut)
        {
            this.fadeIn = fadeIn;
            this.wait = wait;
            this.fadeOut = fadeOut;
            elapsed = 0;
            Opacity = 0;
            Show();
            timer.Start();
        }

        /// <summary>
        /// 以给定标题和内容显示提示
        /// </summary>
        public void Show(string title, string content, int fadeIn, int wait, int fadeOut)
        {
            Text = title;
            ContentText = content;
            Show(fadeIn, wait, fadeOut);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            elapsed += timer.Interval;
            if (elapsed < fadeIn)
                Opacity = (double)elapsed / fadeIn;
            else if (elapsed < fadeIn + wait)
                Opacity = 1;
            else if (elapsed < fadeIn + wait + fadeOut)
                Opacity = 1 - (double)(elapsed - fadeIn - wait) / fadeOut;
            else
            {
                timer.Stop();
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
