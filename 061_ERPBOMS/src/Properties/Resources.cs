/*
 * The part's own resources: the up and down arrow images of the formula editor's move buttons
 * (the art is missing; each is a blank image of button size).
 */
using System.Drawing;

namespace ERPBOMS.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// 上箭头
        /// </summary>
        internal static Bitmap 上箭头
        {
            get { return new Bitmap(16, 16); }
        }

        /// <summary>
        /// 下箭头
        /// </summary>
        internal static Bitmap 下箭头
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
