/*
 * Keeps the statistics of a summary sheet in the XML stored in the sheet Tag:
 * <Computs><Comput><Formula/><TargetX/><TargetY/><X/><Y/></Comput>...</Computs>, where X/Y is the
 * cell of the summary sheet that gets the formula and TargetX/TargetY the source cell whose values
 * (BIZ_SYS_SHEETCELL CELLROW/CELLCOLUMN) it is computed over. The runtime (055) reads the same
 * elements in this order.
 */
using System.Xml;

namespace DataCollect
{
    /// <summary>
    /// 统计定义XML的维护
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// 在根节点下追加一条统计
        /// </summary>
        public static void AppendComput(XmlDocument Doc, string Op, int X, int Y, int TargetX, int TargetY)
        {
            XmlElement comput = Doc.CreateElement("Comput");
            Append(comput, "Formula", Op);
            Append(comput, "TargetX", TargetX.ToString());
            Append(comput, "TargetY", TargetY.ToString());
            Append(comput, "X", X.ToString());
            Append(comput, "Y", Y.ToString());
            Doc.DocumentElement.AppendChild(comput);
        }

        /// <summary>
        /// 删除运算与源单元格相同的第一条统计
        /// </summary>
        public static void RemoveComput(XmlDocument Doc, string Op, int TargetX, int TargetY)
        {
            foreach (XmlNode comput in Doc.DocumentElement.SelectNodes("Comput"))
            {
                if (Text(comput, "Formula") == Op && Text(comput, "TargetX") == TargetX.ToString()
                    && Text(comput, "TargetY") == TargetY.ToString())
                {
                    Doc.DocumentElement.RemoveChild(comput);
                    return;
                }
            }
        }

        private static void Append(XmlElement Parent, string Name, string Value)
        {
            XmlElement e = Parent.OwnerDocument.CreateElement(Name);
            e.InnerText = Value;
            Parent.AppendChild(e);
        }

        private static string Text(XmlNode Node, string Name)
        {
            XmlNode n = Node.SelectSingleNode(Name);
            return n == null ? null : n.InnerText;
        }
    }
}
