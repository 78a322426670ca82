/*
 * The picture preview that the column editors open under themselves for an image column: it shows
 * the image held in Buffer at the given screen point and raises OnFocusLost when it loses focus,
 * so that the editor can close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.Encoder;

namespace Cyroto.Client.BizUI.TreeListEdit
{
    public class PicBroswer : Form
    {
        private PictureBox pictureBox1;
        private byte[] _buffer;

        public event EventHandler OnFocusLost;

        public PicBroswer(Point location)
        {
            this.pictureBox1 = new PictureBox();
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = location;
            this.Size = new Size(240, 240);
        }

        /// <summary>
        /// 图片数据
        /// </summary>
        public byte[] Buffer
        {
            get { return _buffer; }
            set
            {
                _buffer = value;
                this.pictureBox1.Image = value == null ? null : Images.GetImage(value);
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (OnFocusLost != null)
            {
                OnFocusLost(this, e);
            }
        }
    }
}
