/*
 * Reads values out of the small XML texts the platform passes around: the EXPRESSION documents of
 * the reference browsers (CODE, DESCRIPTION, ...), parameter lists, and node fragments such as a
 * CrossFormular's InnerXml ("<SheetID>..</SheetID><X>..</X>..."), which have several top-level
 * elements. A text that is not a document is read again wrapped in one root element, so both
 * kinds work. Lookups go by element name, case-sensitive, anywhere in the tree, in document order.
 */
using System;
using System.Xml;

namespace Cyroto.Common.Encoder
{
    /// <summary>
    /// XML 解析
    /// </summary>
    public static class XmlCoder
    {
        /// <summary>
        /// Parses xml as a document or, failing that, as a fragment under one root. Returns null
        /// when it is neither (or empty).
        /// </summary>
        public static XmlDocument LoadXml(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return null;
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(xml);
                return doc;
            }
            catch (XmlException)
            {
            }
            try
            {
                doc = new XmlDocument();
                doc.LoadXml("<XMLCODERROOT>" + xml + "</XMLCODERROOT>");
                return doc;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取第一个指定节点的内容: the InnerText of the first element named nodeName, or "" when
        /// the text holds no such element or is not XML.
        /// </summary>
        public static string GetFistNodeInnerText(string xml, string nodeName)
        {
            XmlDocument doc = LoadXml(xml);
            if (doc == null) return "";
            XmlNodeList list = doc.GetElementsByTagName(nodeName);
            return list.Count > 0 ? list[0].InnerText : "";
        }

        /// <summary>
        /// 获取指定节点列表: every element named nodeName, in document order; an empty list when
        /// there is none or the text is not XML.
        /// </summary>
        public static XmlNodeList GetNodeList(string xml, string nodeName)
        {
            XmlDocument doc = LoadXml(xml) ?? new XmlDocument();
            return doc.GetElementsByTagName(nodeName);
        }
    }
}
