/*
 * The chart cell of the sheet designers (cells tagged @CHARTWIZARD): the cell shows a bar or line
 * chart of a range of its sheet. The range is DataArea, "startColumn:moreColumns:startRow:moreRows"
 * ("2:3:5:4" is columns 2 to 5, rows 5 to 9). With more than one column the first holds the
 * category names and each further column is a series; with one column it is the only series and
 * the categories are numbered. The row above the range names the series.
 * chartForm is the chart's design window (kind, title, range); GetSerializeXML/Deserialize keep
 * those in the cell's tag. While IsReDraw is false the cell keeps showing the picture it last drew
 * (the designers lock charts during loads); ForceDraw or ReDraw draws it again from the sheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 可重绘的单元格
    /// </summary>
    public interface IReDraw
    {
        /// <summary>
        /// ReDraw draws the chart again from the sheet's current values, even while IsReDraw is
        /// false.
        /// </summary>
        void ReDraw();
    }

    /// <summary>
    /// 图表单元格
    /// </summary>
    [Serializable]
    public class ChartTypeNew : BaseCellType, IReDraw
    {
        /// <summary>
        /// Neither field is serialized with the cell; sheet is the one whose cells the chart reads,
        /// and the form holds the chart's settings and its last picture.
        /// </summary>
        [NonSerialized]
        public SheetView sheet;
        [NonSerialized]
        public ChartForm chartForm;

        /// <summary>
        /// Without a sheet, Draw returns at once, so the cell shows a blank white picture until
        /// sheet is set.
        /// </summary>
        public ChartTypeNew()
            : this(null)
        {
        }

        public ChartTypeNew(SheetView Sheet)
        {
            this.sheet = Sheet;
            this.chartForm = new ChartForm(this);
        }

        public void ReDraw()
        {
            chartForm.ForceDraw();
        }

        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            g.FillRectangle(Brushes.White, r);
            // A missing picture is drawn even while IsReDraw is false, so a locked cell still gets
            // a first drawing.
            if (chartForm.IsReDraw || chartForm.Picture == null)
            {
                chartForm.ForceDraw();
            }
            if (chartForm.Picture != null)
            {
                // The bitmap is stretched to the cell rectangle, so PictureWidth and PictureHeight
                // set the drawing's resolution, not its size on the sheet.
                g.DrawImage(chartForm.Picture, r);
            }
        }
    }

    /// <summary>
    /// 图表设计窗口
    /// </summary>
    public class ChartForm : Form
    {
        private readonly ChartTypeNew Owner;
        private ComboBox Com_Kind = new ComboBox();
        private TextBox Txt_Title = new TextBox();
        private TextBox Txt_Area = new TextBox();

        public bool IsReDraw = true;
        public int PictureWidth = 300;
        public int PictureHeight = 200;
        /// <summary>
        /// 最后一次绘制的图片
        /// </summary>
        public Image Picture;
        /// <summary>
        /// 图表类型：Bar 柱状图，Line 折线图
        /// </summary>
        public string ChartKind = "Bar";
        public string Title = "";
        public string DataArea = "";

        /// <summary>
        /// There is one form per cell, reused by each ShowDesignForm call; OK and Cancel only set
        /// DialogResult, and the settings are copied back in ShowDesignForm.
        /// </summary>
        public ChartForm(ChartTypeNew Owner)
        {
            this.Owner = Owner;
            this.Text = "图表向导";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(300, 140);
            Com_Kind.DropDownStyle = ComboBoxStyle.DropDownList;
            Com_Kind.Items.AddRange(new object[] { "柱状图", "折线图" });
            AddRow("类型", Com_Kind, 10);
            AddRow("标题", Txt_Title, 40);
            AddRow("数据区", Txt_Area, 70);
            Button ok = new Button();
            ok.Text = "确定";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(130, 105, 75, 25);
            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(215, 105, 75, 25);
            this.Controls.Add(ok);
            this.Controls.Add(cancel);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        private void AddRow(string Caption, Control Editor, int Top)
        {
            Label label = new Label();
            label.Text = Caption;
            label.SetBounds(10, Top + 3, 60, 20);
            Editor.SetBounds(75, Top, 215, 20);
            this.Controls.Add(label);
            this.Controls.Add(Editor);
        }

        /// <summary>
        /// 打开设计窗口，确定后按新的设置重绘
        /// </summary>
        public DialogResult ShowDesignForm()
        {
            // Any kind other than Line is shown, and saved again, as a bar chart.
            Com_Kind.SelectedIndex = ChartKind == "Line" ? 1 : 0;
            Txt_Title.Text = Title;
            Txt_Area.Text = DataArea;
            DialogResult result = this.ShowDialog();
            if (result == DialogResult.OK)
            {
                ChartKind = Com_Kind.SelectedIndex == 1 ? "Line" : "Bar";
                Title = Txt_Title.Text;
                DataArea = Txt_Area.Text;
                // On OK the picture is redrawn at once; on Cancel the fields keep their old values
                // and the controls are reloaded from them on the next show.
                ForceDraw();
            }
            return result;
        }

        public string GetSerializeXML()
        {
            // Kind, title, range and picture size are kept as attributes of one Chart element;
            // IsReDraw and the picture itself are not kept.
            XmlDocument doc = new XmlDocument();
            XmlElement e = doc.CreateElement("Chart");
            e.SetAttribute("Kind", ChartKind);
            e.SetAttribute("Title", Title);
            e.SetAttribute("DataArea", DataArea);
            e.SetAttribute("Width", PictureWidth.ToString());
            e.SetAttribute("Height", PictureHeight.ToString());
            doc.AppendChild(e);
            return doc.OuterXml;
        }

        /// <summary>
        /// 读入设置并重绘
        /// </summary>
        public void Deserialize(string Xml)
        {
            DeserializeNotRedraw(Xml);
            ForceDraw();
        }

        /// <summary>
        /// 只读入设置
        /// </summary>
        public void DeserializeNotRedraw(string Xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Xml);
            XmlElement e = doc.DocumentElement;
            ChartKind = e.GetAttribute("Kind");
            Title = e.GetAttribute("Title");
            DataArea = e.GetAttribute("DataArea");
            // A missing or non-numeric Width or Height makes int.Parse throw after kind, title and
            // range have already been replaced.
            PictureWidth = int.Parse(e.GetAttribute("Width"));
            PictureHeight = int.Parse(e.GetAttribute("Height"));
        }

        /// <summary>
        /// 按数据区的当前值重画图片
        /// </summary>
        public void ForceDraw()
        {
            // Math.Max keeps the bitmap at least 1 by 1, because a Bitmap of zero or negative size
            // cannot be created.
            Bitmap bmp = new Bitmap(Math.Max(PictureWidth, 1), Math.Max(PictureHeight, 1));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                Draw(g, new Rectangle(0, 0, bmp.Width, bmp.Height));
            }
            // The old picture is disposed only after the new one is complete, so Picture never
            // points at a disposed image here.
            if (Picture != null)
            {
                Picture.Dispose();
            }
            Picture = bmp;
        }

        private void Draw(Graphics g, Rectangle r)
        {
            SheetView sheet = Owner.sheet;
            string[] area = DataArea.Split(':');
            // An empty or short range leaves the picture white; a part that is not a number makes
            // int.Parse below throw.
            if (sheet == null || area.Length < 4)
            {
                return;
            }
            // The second and fourth parts count extra columns and rows, hence the plus one:
            // "2:3:5:4" gives col 2, cols 4, row 5, rows 5.
            int col = int.Parse(area[0]), cols = int.Parse(area[1]) + 1;
            int row = int.Parse(area[2]), rows = int.Parse(area[3]) + 1;
            // With several columns the first holds the category names and the series start one
            // column later; for "2:3:5:4" the series are columns 3 to 5 and their names come from
            // row 4.
            int first = cols > 1 ? col + 1 : col;
            List<string> names = new List<string>();
            List<double[]> series = new List<double[]>();
            // max starts at 0, so negative values never lower the scale, and a range with no
            // positive value stops after the axes are drawn.
            double max = 0;
            for (int c = first; c < col + cols; c++)
            {
                // A range that starts at row 0 has no row above it, so its series are unnamed.
                names.Add(row > 0 ? sheet.Cells[row - 1, c].Text : "");
                double[] values = new double[rows];
                for (int i = 0; i < rows; i++)
                {
                    // A cell that is not a number counts as 0.
                    double.TryParse(sheet.Cells[row + i, c].Text, out values[i]);
                    max = Math.Max(max, values[i]);
                }
                series.Add(values);
            }
            Font font = Control.DefaultFont;
            g.DrawString(Title, font, Brushes.Black, r.Left + 4, r.Top + 2);
            Rectangle plot = Rectangle.FromLTRB(r.Left + 30, r.Top + 20, r.Right - 8, r.Bottom - 20);
            g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
            g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            g.DrawString(max.ToString("G6"), font, Brushes.Black, r.Left, plot.Top);
            if (max <= 0 || plot.Width <= 0 || plot.Height <= 0)
            {
                return;
            }
            Color[] colors = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple };
            // Each row gets an equal slot across the plot: a 300-pixel picture leaves a plot 262
            // wide, so 5 rows give slots of 52.4.
            float step = (float)plot.Width / rows;
            for (int i = 0; i < rows; i++)
            {
                // Category labels come from the range's first column, or are 1, 2, 3 and so on
                // when the range has one column.
                string label = cols > 1 ? sheet.Cells[row + i, col].Text : (i + 1).ToString();
                g.DrawString(label, font, Brushes.Black, plot.Left + i * step, plot.Bottom + 2);
            }
            for (int s = 0; s < series.Count; s++)
            {
                Color color = colors[s % colors.Length];
                PointF[] points = new PointF[rows];
                for (int i = 0; i < rows; i++)
                {
                    // Heights are scaled so that max reaches the full plot height; line points sit
                    // at the middle of each slot.
                    float h = (float)(series[s][i] / max * plot.Height);
                    points[i] = new PointF(plot.Left + i * step + step / 2, plot.Bottom - h);
                    if (ChartKind != "Line")
                    {
                        // Bars share the middle 80 percent of a slot: with 3 series and a 52.4
                        // slot each bar is about 13.97 wide and the first starts 5.24 into the
                        // slot.
                        float w = step * 0.8f / series.Count;
                        using (SolidBrush brush = new SolidBrush(color))
                        {
                            g.FillRectangle(brush, plot.Left + i * step + step * 0.1f + s * w, plot.Bottom - h, w, h);
                        }
                    }
                }
                // A line needs at least two points, so a one-row range draws no line.
                if (ChartKind == "Line" && rows > 1)
                {
                    using (Pen pen = new Pen(color, 2))
                    {
                        g.DrawLines(pen, points);
                    }
                }
                // Series names are listed down the top right of the plot, 14 pixels apart, in
                // their series colour; colours repeat after five series.
                g.DrawString(names[s], font, new SolidBrush(color), plot.Right - 80, plot.Top + s * 14);
            }
        }
    }
}
