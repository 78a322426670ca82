/*
 * Object serialization for what the platform keeps in blobs and passes between client and
 * server: DataTables, DataSets, Hashtables, images and [Serializable] classes as binary
 * (BinaryFormatter), and data classes such as AppContext as XML (XmlSerializer), which is what
 * LoginBO.GetAppContext hands back and 074 reads with DeSerializeFromXml.
 * Binary blobs are the product's own data; BinaryFormatter must not be given bytes from outside.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;

namespace Cyroto.Common.Encoder
{
    /// <summary>
    /// 对象序列化
    /// </summary>
    public static class Serialize
    {
        /// <summary>
        /// 序列化为字节 (binary); an object that cannot be serialized gives no bytes, which DeSerializeFromBytes
        /// reads back as null (065's card designer stores every writable property of an item so and skips the
        /// null ones when it opens the card).
        /// </summary>
        public static byte[] SerializeToBytes(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    new BinaryFormatter().Serialize(ms, obj);
                }
                catch (Exception)
                {
                    return new byte[0];
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 从字节反序列化: the object SerializeToBytes was given; null for null or empty bytes.
        /// </summary>
        public static object DeSerializeFromBytes(byte[] data)
        {
            if (data == null || data.Length == 0) return null;
            using (MemoryStream ms = new MemoryStream(data))
            {
                return new BinaryFormatter().Deserialize(ms);
            }
        }

        /// <summary>
        /// 序列化为XML with XmlSerializer (public properties and fields of the object's type).
        /// </summary>
        public static string SerializeToXml(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (StringWriter sw = new StringWriter())
            {
                serializer.Serialize(sw, obj);
                return sw.ToString();
            }
        }

        /// <summary>
        /// 从XML反序列化: an object of type made from xml as SerializeToXml writes it.
        /// </summary>
        public static object DeSerializeFromXml(string xml, Type type)
        {
            if (xml == null) throw new ArgumentNullException("xml");
            if (type == null) throw new ArgumentNullException("type");
            XmlSerializer serializer = new XmlSerializer(type);
            using (StringReader sr = new StringReader(xml))
            {
                return serializer.Deserialize(sr);
            }
        }
    }
}
