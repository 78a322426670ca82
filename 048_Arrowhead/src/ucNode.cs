/*
 * Draws a flow-diagram node as an image above a centred caption, and saves or restores its
 * position, size, business ID and title as XML. The Paint handler first sizes and draws the
 * caption block along the bottom edge, then fits the image into the space left above it. XmlDoc
 * writes the fields in a fixed element order with XML escaping. Its setter hands the string to
 * xmlParse, which reads the children back by position, and then passes the string on to the base
 * property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Security;
using Cyroto.Client.BizUI;

namespace Arrowhead
{
    public class ucNode : FlowBase
    {
        #region 变量声明
        private string ndBizID = "";
        private string ndTitle = "";
        /// <summary>
        /// Holds the res.ico_1 image until ncImage is set.
        /// </summary>
        private Image ima = res.ico_1;
        private IContainer components = null;
        #endregion

        #region 控件初始化
        public ucNode()
        {
            InitializeComponent();
            // Double buffering draws off-screen first, which avoids flicker when the text and
            // image are repainted.
            this.DoubleBuffered = true;
        }
        private void ucNode_Load(object sender, EventArgs e)
        {
            // The 100 x 100 default comes from InitializeComponent, so a size assigned through
            // XmlDoc before the control loads is kept.
        }
        #endregion

        #region 控件绘制
        /// <summary>
        /// The caption is laid out first because its measured height fixes how much room is left
        /// for the image.
        /// </summary>
        private void ucNode_Paint(object sender, PaintEventArgs e)
        {
            string Data = ndTitle;
            Font Form = new Font("宋体", 9);
            SolidBrush BColor = new SolidBrush(Color.Black);
            SizeF dataSize = e.Graphics.MeasureString(Data, Form);
            // Average character width. An empty title gives zero here, so the text block takes no
            // height.
            float aSize = Data.Length == 0 ? 0 : dataSize.Width / Data.Length;
            float aHeight = dataSize.Height;
            float left = 0;//渲染水平坐标

            float width = this.Width;
            float height = aHeight;
            StringFormat aFormat = new StringFormat();
            aFormat.Alignment = StringAlignment.Center;
            //高度防止溢出出界的定义
            float textHeight = (float)Math.Ceiling(Data.Length / Math.Floor(this.Width / aSize <= 1 ? 1 : this.Width / aSize)) * aHeight;
            float x = left;
            float y = this.Height - textHeight;
            // The rectangle is at least one average character wide.
            float wid = width < aSize ? aSize : width;
            RectangleF rect = new RectangleF(x, y, wid, textHeight);
            e.Graphics.DrawString(Data, Form, BColor, rect, aFormat);
            Form.Dispose(); BColor.Dispose(); aFormat.Dispose();

            try
            {
                Image img = ncImage;
                Size imageSize = ncImage.Size;
                //按比例缩频--始
                RectangleF layout = new RectangleF(0, 0, (float)this.Width, (float)this.Height - (float)rect.Height);
                float realLeft = imageSize.Width > layout.Width ? 0 : (layout.Width - imageSize.Width) / 2;
                float realTop = imageSize.Height > layout.Height ? 0 : (layout.Height - imageSize.Height) / 2;
                float realWidth = imageSize.Width < layout.Width ? imageSize.Width : layout.Width;
                float realHeight = imageSize.Height < layout.Height ? imageSize.Height : layout.Height;

                RectangleF real = new RectangleF(realLeft, realTop, realWidth, realHeight);
                //按比例缩频--止
                e.Graphics.DrawImage(img, real);
            }
            catch (Exception ex)
            {
                // Reached if ncImage is null or drawing it fails. The res.ico_1 image is fitted
                // the same way, but with a fixed 20 pixels reserved for the caption.
                Image img = res.ico_1;
                Size imageSize = img.Size;
                //按比例缩频--始
                RectangleF layout = new RectangleF(0, 0, (float)this.Width, (float)this.Height - 20);
                float realLeft = imageSize.Width > layout.Width ? 0 : (layout.Width - imageSize.Width) / 2;
                float realTop = imageSize.Height > layout.Height ? 0 : (layout.Height - imageSize.Height) / 2;
                float realWidth = imageSize.Width < layout.Width ? imageSize.Width : layout.Width;
                float realHeight = imageSize.Height < layout.Height ? imageSize.Height : layout.Height;

                RectangleF real = new RectangleF(realLeft, realTop, realWidth, realHeight);
                //按比例缩频--止
                e.Graphics.DrawImage(img, real);
            }

        }
        #endregion

        #region 自定义属性

        [Category("流程设计")]
        public Image ncImage
        {
            get { return this.ima; }
            set
            {
                this.ima = value;
                Invalidate();
            }
        }
        [Category("流程设计")]
        public override string XmlDoc
        {
            get
            {
                // SecurityElement.Escape turns &, <, >, quotes and apostrophes into entities so
                // that free-text IDs and titles keep the XML well formed; InnerText undoes this on
                // parsing.
                return "<msg><name>Node</name>"
                    + "<pos>" + this.Location.X.ToString() + "," + this.Location.Y.ToString() + "</pos>"
                    + "<size>" + this.Size.Width.ToString() + "," + this.Size.Height.ToString() + "</size>"
                    + "<bizid>" + SecurityElement.Escape(nodeBizID) + "</bizid>"
                    + "<nodetitle>" + SecurityElement.Escape(nodeTitle) + "</nodetitle>"
                    + "</msg>";
            }
            set
            {
                xmlParse(value);
                base.XmlDoc = value;
            }
        }
        [Category("流程设计")]
        public string nodeBizID
        {
            get { return this.ndBizID; }
            // The ID is not drawn, so unlike the other setters this one does not invalidate.
            set { this.ndBizID = value; }
        }
        [Category("流程设计")]
        public string nodeTitle
        {
            get { return this.ndTitle; }
            set
            {
                ndTitle = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Children are read by index: 1 pos "x,y", 2 size "w,h", 3 bizid, 4 nodetitle; the name at
        /// 0 is skipped. Any failure stops parsing there and shows a warning, and values already
        /// applied are kept.
        /// </summary>
        public void xmlParse(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode root = doc.FirstChild;

                this.Location = new Point(int.Parse(root.ChildNodes[1].InnerText.Split(',')[0]),
                                          int.Parse(root.ChildNodes[1].InnerText.Split(',')[1]));
                this.Width = int.Parse(root.ChildNodes[2].InnerText.Split(',')[0]);
                this.Height = int.Parse(root.ChildNodes[2].InnerText.Split(',')[1]);

                if (root.ChildNodes[3].InnerText.Length > 0)
                { this.nodeBizID = root.ChildNodes[3].InnerText; }
                else
                { this.nodeBizID = ""; }
                this.nodeTitle = root.ChildNodes[4].InnerText;
            }
            catch (Exception ex)
            {
                FrameManager.ShowWarning("XML解析错误！请重新录入。");
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets a transparent background, AutoSize and a 100 x 100 default size, and wires up the
        /// Load and Paint handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Name = "ucNode";
            this.Size = new System.Drawing.Size(100, 100);
            this.Load += new System.EventHandler(this.ucNode_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ucNode_Paint);
            this.ResumeLayout(false);
        }
    }
}
