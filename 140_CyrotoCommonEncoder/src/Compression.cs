/*
 * Byte compression for what the platform stores in tags and cfg files (027 keeps each report
 * sheet's tag as CompressBytes of its XML). The format is GZip from System.IO.Compression, so a
 * stored blob carries its own header and checksum: DeCompressBytes of anything else throws.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Cyroto.Common.Encoder
{
    /// <summary>
    /// 压缩与解压
    /// </summary>
    public static class Compression
    {
        /// <summary>
        /// 压缩: GZip of data.
        /// </summary>
        public static byte[] CompressBytes(byte[] data)
        {
            if (data == null) throw new ArgumentNullException("data");
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    zip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// 解压: the bytes that CompressBytes was given.
        /// </summary>
        public static byte[] DeCompressBytes(byte[] data)
        {
            if (data == null) throw new ArgumentNullException("data");
            using (MemoryStream input = new MemoryStream(data))
            using (GZipStream zip = new GZipStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
