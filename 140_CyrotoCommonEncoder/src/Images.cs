/*
 * Pictures to and from bytes and files, for the image columns (SYS_USERS.SIGNIMG, asset pictures,
 * card and report images) and the icons stored in DataSets. A loaded image is copied into a
 * Bitmap of its own, so no file stays locked and no stream has to be kept open behind it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Cyroto.Common.Encoder
{
    /// <summary>
    /// 图像编码
    /// </summary>
    public static class Images
    {
        private static Image Detach(Stream stream)
        {
            using (Image img = Image.FromStream(stream))
            {
                return new Bitmap(img);
            }
        }

        /// <summary>
        /// 读取图片文件; the file is not kept open.
        /// </summary>
        public static Image GetImage(string fileName)
        {
            using (MemoryStream ms = new MemoryStream(FileIO.ReadFileToBytes(fileName)))
            {
                return Detach(ms);
            }
        }

        /// <summary>
        /// 字节转图片: null for null or empty data.
        /// </summary>
        public static Image GetImage(byte[] data)
        {
            if (data == null || data.Length == 0) return null;
            using (MemoryStream ms = new MemoryStream(data))
            {
                return Detach(ms);
            }
        }

        /// <summary>
        /// 字节转图片, drawn at size with transparentColor made transparent, as an ImageList shows
        /// it (ImageSize and TransparentColor). Null for null or empty data.
        /// </summary>
        public static Image GetImage(byte[] data, Color transparentColor, Size size)
        {
            Image src = GetImage(data);
            if (src == null) return null;
            using (src)
            {
                Bitmap bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.DrawImage(src, new Rectangle(0, 0, size.Width, size.Height));
                }
                bmp.MakeTransparent(transparentColor);
                return bmp;
            }
        }

        /// <summary>
        /// 图片转字节 in the given format. A format that has no encoder (the MemoryBmp of a
        /// picture drawn in memory) is saved as PNG.
        /// </summary>
        public static byte[] SaveImage(Image image, ImageFormat format)
        {
            if (image == null) throw new ArgumentNullException("image");
            if (format == null || !HasEncoder(format)) format = ImageFormat.Png;
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    image.Save(ms, format);
                }
                catch (ExternalException)
                {
                    // An image still tied to the stream it came from cannot always be saved
                    // again; a copy can.
                    ms.SetLength(0);
                    using (Bitmap copy = new Bitmap(image))
                    {
                        copy.Save(ms, format);
                    }
                }
                return ms.ToArray();
            }
        }

        private static bool HasEncoder(ImageFormat format)
        {
            foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
            {
                if (codec.FormatID == format.Guid) return true;
            }
            return false;
        }
    }
}
