/*
 * Chart window of a sheet chart shape; the sheet repaints the shape from GetChartImage, a picture
 * of the window's content as it stands.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.BizUI.CellDialogs.ZhanYB
{
    /// <summary>
    /// 图表
    /// </summary>
    public class frmChartNew : Form
    {
        /// <summary>
        /// 取图表图片
        /// </summary>
        public Image GetChartImage()
        {
            Bitmap bmp = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            this.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            return bmp;
        }
    }
}
