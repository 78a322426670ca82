/*
 * Holds one condition as a content string that can be read, replaced or cleared. GetRelationTables
 * always returns null.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Cyroto.Norm.UniversalNorm
{
    public class Condition : IXMLGenerator<Condition>
    {
        /// <summary>
        /// 条件内容
        /// </summary>
        string m_Content;

        public Condition(string Content)
        {
            m_Content = Content;
        }

        /// <summary>
        /// 获取条件关联的表
        /// </summary>
        public Dictionary<string, List<string>> GetRelationTables()
        {
            return null;
        }

        #region 公共成员
        /// <summary>
        /// 条件内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>
        /// Sets Content to an empty string rather than null, so reading Content after Empty never
        /// yields null.
        /// </summary>
        public void Empty()
        {
            m_Content = string.Empty;
        }
        #endregion

        #region XML
        /// <summary>
        /// 写入XML：&lt;Condition&gt;内容&lt;/Condition&gt;
        /// </summary>
        public string WriteXML()
        {
            return new XElement("Condition", m_Content ?? "").ToString();
        }

        /// <summary>
        /// 由XML生成条件
        /// </summary>
        public Condition ReadXML(string Xml)
        {
            return new Condition(XElement.Parse(Xml).Value);
        }
        #endregion
    }
}
