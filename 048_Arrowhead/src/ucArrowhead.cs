/*
 * Draws a flow-diagram connector as a stepped line of three segments, with an optional filled
 * triangular arrowhead, and saves or restores its look as a small XML string. Each property setter
 * stores a field and calls Invalidate. The Paint handler then rebuilds the geometry on every
 * repaint from the current Width, Height, direction, style, colour and width. The XmlDoc getter
 * writes the fields in a fixed element order. Its setter hands the string to xmlParse, which reads
 * the children back by position through the same properties, and then passes the string on to the
 * base property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml;
using Cyroto.Client.BizUI;

namespace Arrowhead
{
    public class ucArrowhead :FlowBase
    {
        #region 变量定义
        /// <summary>
        /// Dash pattern for the three line segments. It starts as Solid, the first enum value,
        /// until it is set through lineStyle or XML.
        /// </summary>
        private lineS ls;
        private Color c;
        private head headArrowhead;
        /// <summary>
        /// Whether the triangular head is drawn; it is read and written through ynArrowhead.
        /// </summary>
        private bool Arrow = true;
        /// <summary>
        /// Three segments stored as point pairs 0–1, 2–3 and 4–5, refilled on every paint from the
        /// current size.
        /// </summary>
        private PointF[] pfLine = new PointF[6];
        /// <summary>
        /// Vertices of the arrowhead triangle, also recomputed on every paint.
        /// </summary>
        private PointF[] pfArrowhead = new PointF[3];
        /// <summary>
        /// Pen width in pixels. 2 is also the value xmlParse falls back to when lineWidth is empty.
        /// </summary>
        private float wLine = 2;
        private IContainer components = null;
        #endregion

        #region 控件初始化
        public ucArrowhead()
        {
            InitializeComponent();
            // Colour and direction defaults are set at construction, so values assigned through
            // XmlDoc before the control loads are kept.
            c = Color.FromArgb(0, 51, 102);
            headArrowhead = head.Left;
        }
        private void ucArrowhead_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region 0-控件绘制
        private void ucArrowhead_Paint(object sender, PaintEventArgs e)
        {
            ShowLineJoin(e);
        }
        /// <summary>
        /// Builds a pen from the colour, width and style and lays out the points for the current
        /// direction. It then draws three segments and, if enabled, a solid filled triangle at the
        /// end the direction names.
        /// </summary>
        private void ShowLineJoin(PaintEventArgs e)
        {
            try
            {
                Pen dp = new Pen(c);
                dp.Width = this.wLine;
                // Bevel affects the corners of the arrowhead outline drawn by DrawPolygon; the
                // separate DrawLine segments have no joins.
                dp.LineJoin = LineJoin.Bevel;
                switch (ls)
                {
                    case lineS.Solid:
                        dp.DashStyle = DashStyle.Solid;
                        break;
                    case lineS.Dash:
                        dp.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                    case lineS.Dot:
                        dp.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;
                    case lineS.DashDot:
                        dp.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;
                    case lineS.DashDotDot:
                        dp.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;
                }

                switch (headArrowhead)
                {
                    // Left draws a top run from x 0 to the middle, a vertical drop at Width / 2
                    // and a bottom run to the right edge, with the tip at (1, 9.5) at the start of
                    // the top run. For a 100 x 100 control the segments are (0,10)-(50,10),
                    // (50,90)-(100,90) and the connector (50,10)-(50,90). Width / 2 is integer
                    // division, so a width of 101 still gives 50.
                    case head.Left:
                        pfLine[0] = new PointF(0, 10);
                        pfLine[1] = new PointF(this.Width / 2, 10);
                        pfLine[2] = new PointF(this.Width / 2, this.Height - 10);
                        pfLine[3] = new PointF(this.Width, this.Height - 10);
                        pfLine[4] = new PointF(this.Width / 2, 10);
                        pfLine[5] = new PointF(this.Width / 2, this.Height - 10);
                        pfArrowhead[0] = new PointF(15, 5.5f);
                        pfArrowhead[1] = new PointF(15, 13.5f);
                        pfArrowhead[2] = new PointF(1, 9.5f);

                        break;
                    // Right mirrors Left vertically: the line rises from the bottom-left run to
                    // the top run, and the tip sits at (Width - 1, 9.5), the end of that run.
                    case head.Right:
                        pfLine[0] = new PointF(0, this.Height - 10);
                        pfLine[1] = new PointF(this.Width / 2, this.Height - 10);
                        pfLine[2] = new PointF(this.Width / 2, 10);
                        pfLine[3] = new PointF(this.Width, 10);
                        pfLine[4] = new PointF(this.Width / 2, 10);
                        pfLine[5] = new PointF(this.Width / 2, this.Height - 10);
                        pfArrowhead[0] = new PointF(this.Width - 14, 5.5f);
                        pfArrowhead[1] = new PointF(this.Width - 14, 13.5f);
                        pfArrowhead[2] = new PointF(this.Width - 1, 9.5f);
                        break;
                    // Up turns the shape sideways: a vertical run from the top at x = Width - 10
                    // down to the middle, a horizontal connector at Height / 2, then a run down to
                    // the bottom at x = 10. The tip points up at (Width - 10, 1).
                    case head.Up:
                        pfLine[0] = new PointF(this.Width - 10, 0);
                        pfLine[1] = new PointF(this.Width - 10, this.Height / 2);
                        pfLine[2] = new PointF(10, this.Height / 2);
                        pfLine[3] = new PointF(10, this.Height);
                        pfLine[4] = new PointF(10, this.Height / 2);
                        pfLine[5] = new PointF(this.Width - 10, this.Height / 2);
                        pfArrowhead[0] = new PointF(this.Width - 14, 15);
                        pfArrowhead[1] = new PointF(this.Width - 6, 15);
                        pfArrowhead[2] = new PointF(this.Width - 10, 1);

                        break;
                    // Down starts at x = 10 at the top and ends at x = Width - 10 at the bottom,
                    // with the tip pointing down at (Width - 10, Height - 1).
                    case head.Down:
                        pfLine[0] = new PointF(10, 0);
                        pfLine[1] = new PointF(10, this.Height / 2);
                        pfLine[2] = new PointF(this.Width - 10, this.Height / 2);
                        pfLine[3] = new PointF(this.Width - 10, this.Height);
                        pfLine[4] = new PointF(10, this.Height / 2);
                        pfLine[5] = new PointF(this.Width - 10, this.Height / 2);
                        pfArrowhead[0] = new PointF(this.Width - 14, this.Height - 13);
                        pfArrowhead[1] = new PointF(this.Width - 6, this.Height - 13);
                        pfArrowhead[2] = new PointF(this.Width - 10, this.Height - 1);
                        break;
                    // Any value outside the four named directions leaves the arrays as the
                    // previous paint left them.
                    default:
                        break;
                }

                // Each segment is a separate DrawLine call, so the pen's dash pattern restarts on
                // each one.
                e.Graphics.DrawLine(dp, pfLine[0], pfLine[1]);
                e.Graphics.DrawLine(dp, pfLine[2], pfLine[3]);
                e.Graphics.DrawLine(dp, pfLine[4], pfLine[5]);
                if (Arrow)
                {
                    // The head is always outlined and filled solid, whatever the line's dash
                    // style, so a dotted line still ends in a full triangle.
                    dp.DashStyle = DashStyle.Solid;
                    e.Graphics.DrawPolygon(dp, pfArrowhead);
                    using (SolidBrush sb = new SolidBrush(c))
                    {
                        // The fill uses the line colour too, so the outline and interior match.
                        e.Graphics.FillPolygon(sb, pfArrowhead, FillMode.Alternate);
                    }
                }
                dp.Dispose();
            }
            catch (Exception ex)
            {
                // A failure during drawing requests another repaint instead of surfacing the
                // exception.
                Invalidate();
            }
        }
        /// <summary>
        /// Restores position, size and line settings from the string the XmlDoc getter builds.
        /// Children of the root are read by index, not by name: 0 name (skipped), 1 pos "x,y", 2
        /// size "w,h", 3 ynArrowhead, 4 lineStyle, 5 lineColor "R,G,B", 6 lineHead, 7 lineWidth.
        /// Every value goes through its property, so each assignment also invalidates the control.
        /// </summary>
        public void xmlParse(string xml)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external entities and DTDs referenced by the input are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                // FirstChild is taken as the msg element, so the input must start with that
                // element rather than with an XML declaration or comment.
                XmlNode root = doc.FirstChild;
                this.Location = new Point(int.Parse(root.ChildNodes[1].InnerText.Split(',')[0]),
                                          int.Parse(root.ChildNodes[1].InnerText.Split(',')[1]));//位置
                this.Width = int.Parse(root.ChildNodes[2].InnerText.Split(',')[0]);
                this.Height = int.Parse(root.ChildNodes[2].InnerText.Split(',')[1]);//尺寸

                //尾箭头启用标志
                if (root.ChildNodes[3].InnerText.ToLower() == "true")
                    this.ynArrowhead = true;
                else if (root.ChildNodes[3].InnerText.ToLower() == "false")
                    this.ynArrowhead = false;
                else
                    this.ynArrowhead = true;


                // Text is compared in lower case, so the enum names the getter writes, such as
                // "DashDot", match "dashdot". Anything unrecognised becomes Solid, just as
                // unrecognised arrowhead text above becomes true.
                if (root.ChildNodes[4].InnerText.ToLower() == "solid")
                    this.lineStyle = lineS.Solid;
                else if (root.ChildNodes[4].InnerText.ToLower() == "dash")
                    this.lineStyle = lineS.Dash;
                else if (root.ChildNodes[4].InnerText.ToLower() == "dot")
                    this.lineStyle = lineS.Dot;
                else if (root.ChildNodes[4].InnerText.ToLower() == "dashdot")
                    this.lineStyle = lineS.DashDot;
                else if (root.ChildNodes[4].InnerText.ToLower() == "dashdotdot")
                    this.lineStyle = lineS.DashDotDot;
                else
                    this.lineStyle = lineS.Solid;

                // Color.FromArgb rejects a component outside 0–255, and a missing component makes
                // the index fail; either case goes to the catch.
                int R, G, B;
                R = int.Parse(root.ChildNodes[5].InnerText.Split(',')[0]);
                G = int.Parse(root.ChildNodes[5].InnerText.Split(',')[1]);
                B = int.Parse(root.ChildNodes[5].InnerText.Split(',')[2]);
                this.lineColor = Color.FromArgb(R, G, B);

                //箭头方向
                if (root.ChildNodes[6].InnerText.ToLower() == "left")
                    this.lineHead = head.Left;
                else if (root.ChildNodes[6].InnerText.ToLower() == "right")
                    this.lineHead = head.Right;
                else if (root.ChildNodes[6].InnerText.ToLower() == "up")
                    this.lineHead = head.Up;
                else if (root.ChildNodes[6].InnerText.ToLower() == "down")
                    this.lineHead = head.Down;
                else
                    this.lineHead = head.Left;
                // An empty lineWidth falls back to 2. float.Parse and the getter's ToString both
                // use the current culture, so the value round-trips under the same culture
                // settings.
                if (root.ChildNodes[7].InnerText.ToLower().Length > 0)
                {
                    this.lineWidth = float.Parse(root.ChildNodes[7].InnerText);
                }
                else
                { this.lineWidth = 2; }
            }
            catch (Exception ex)
            {
                // Any failure stops parsing at that point. Properties already assigned keep their
                // new values, and the user gets a warning.
                FrameManager.ShowWarning("XML解析错误！请重新录入。");
            }
        }




        #endregion

        #region 1-定义控件属性
        /// <summary>
        /// Each public property below is grouped under one Category in the designer's property
        /// grid. Each setter calls Invalidate so the change shows on the next paint.
        /// </summary>
        [Category("流程设计")]
        public bool ynArrowhead//箭头启用状态
        {
            get { return this.Arrow; }
            set
            {
                this.Arrow = value;
                Invalidate();
            }
        }

        [Category("流程设计")]
        public lineS lineStyle//线类型
        {
            get { return this.ls; }
            set
            {
                this.ls = value;
                Invalidate();
            }
        }

        [Category("流程设计")]
        public Color lineColor//线颜色
        {
            get { return this.c; }
            set
            {
                this.c = value;
                Invalidate();
            }
        }

        [Category("流程设计")]
        public head lineHead//锋方向
        {
            get { return this.headArrowhead; }
            set
            {
                this.headArrowhead = value;
                Invalidate();
            }
        }

        [Category("流程设计")]
        public float lineWidth//线宽度
        {
            get { return this.wLine; }
            set
            {
                this.wLine = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Serialises the control as a msg element whose children follow the order in which
        /// xmlParse reads them. The bool is written by ToString as "True" or "False", which the
        /// parser lower-cases before comparing.
        /// </summary>
        [Category("流程设计")]
        public override string XmlDoc
        {
            get
            {
                return "<msg><name>Arrowhead</name>"
                     + "<pos>" + this.Location.X.ToString() + "," + this.Location.Y.ToString() + "</pos>"
                     + "<size>" + this.Size.Width.ToString() + "," + this.Size.Height.ToString() + "</size>"
                     + "<ynArrowhead>" + Arrow.ToString() + "</ynArrowhead>"
                     + "<lineStyle>" + ls.ToString() + "</lineStyle>"
                     + "<lineColor>" + this.lineColor.R.ToString() + "," + this.lineColor.G.ToString() + ',' + this.lineColor.B.ToString() + "</lineColor>"
                     + "<lineHead>" + lineHead.ToString() + "</lineHead>"
                     + "<lineWidth>" + this.lineWidth.ToString() + "</lineWidth>"
                     + "</msg>";
            }
            // Applies the string to this control first, then passes the same text on to the base
            // property, even when parsing showed a warning.
            set
            {
                xmlParse(value);
                base.XmlDoc = value;
            }
        }
        #endregion

        #region 2-联动状态枚举类型

        /// <summary>
        /// 箭头方向
        /// </summary>
        public enum head
        {
            Left,
            Right,
            Up,
            Down
        }

        /// <summary>
        /// The names match DashStyle members one for one. ShowLineJoin maps each one to the pen's
        /// DashStyle, and XmlDoc writes them by name.
        /// </summary>
        public enum lineS
        {
            Solid,
            Dash,
            Dot,
            DashDot,
            DashDotDot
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
            this.Name = "ucArrowhead";
            this.Size = new System.Drawing.Size(100, 100);
            this.Load += new System.EventHandler(this.ucArrowhead_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ucArrowhead_Paint);
            this.ResumeLayout(false);
        }
    }
}
