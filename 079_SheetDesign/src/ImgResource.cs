/*
 * The toolbar icons of the sheet designers and the data-entry screens built on them (16 x 16). The
 * product's art is not here: every icon is a blank placeholder bitmap, made the first time it is read.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SheetDesign
{
    /// <summary>
    /// 图片资源
    /// </summary>
    public class ImgResource
    {
        private static readonly Dictionary<string, Bitmap> _Images = new Dictionary<string, Bitmap>();

        private static Bitmap GetImage(string Name)
        {
            lock (_Images)
            {
                Bitmap bmp;
                if (!_Images.TryGetValue(Name, out bmp))
                {
                    bmp = new Bitmap(16, 16);
                    _Images.Add(Name, bmp);
                }
                return bmp;
            }
        }

        public static Bitmap Copy
        {
            get { return GetImage("Copy"); }
        }

        public static Bitmap Cut
        {
            get { return GetImage("Cut"); }
        }

        public static Bitmap Delete
        {
            get { return GetImage("Delete"); }
        }

        public static Bitmap NewFile
        {
            get { return GetImage("NewFile"); }
        }

        public static Bitmap Open
        {
            get { return GetImage("Open"); }
        }

        public static Bitmap Paste
        {
            get { return GetImage("Paste"); }
        }

        public static Bitmap Quit
        {
            get { return GetImage("Quit"); }
        }

        public static Bitmap Save
        {
            get { return GetImage("Save"); }
        }

        public static Bitmap Search
        {
            get { return GetImage("Search"); }
        }

        public static Bitmap Sign
        {
            get { return GetImage("Sign"); }
        }
    }
}
