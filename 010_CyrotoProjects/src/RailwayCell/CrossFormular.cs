/*
 * Stores cross-cell formulas as CrossFormular elements under the document root, each holding
 * SheetID, X, Y and Content children in that order. GetCFormulars is the shared query: the
 * single-entry lookup and both removals filter its result, matching X and Y by child position.
 * That makes them depend on the child order that AppendCFormular writes. The query starts at
 * /CrossFormulars, so entries are found only when the document element has that name. The add and
 * remove methods catch errors and show them as a warning rather than throwing them.
 */
using System;
using System.Xml;
using Cyroto.Bases.ClassBases;

namespace Cyroto.Projects.RailwayCell
{
    public class CrossFormular
    {
        #region 插入跨格公式模式结点信息

        /// <summary>
        /// 插入跨格公式模式结点信息
        /// </summary>
        /// <param name="doc">xml文档</param>
        /// <param name="sheetID">工作表ID</param>
        /// <param name="X">X(列序号)</param>
        /// <param name="Y">Y(行序号)</param>
        /// <param name="Content">跨格公式</param>
        public static void AppendCFormular(XmlDocument doc, string sheetID, int X, int Y, String Content)
        {
            try
            {
                XmlNode root = doc.DocumentElement;

                //建立Sheet节点
                XmlNode CrossFormular = doc.CreateElement("CrossFormular");

                // Child order matters: readers take index 1 as X, 2 as Y and 3 as Content, so any
                // new child must go after Content or their indexes shift.
                XmlNode SheetID = doc.CreateElement("SheetID");
                SheetID.InnerText = sheetID;
                CrossFormular.AppendChild(SheetID);

                XmlNode nodeX = doc.CreateElement("X");
                nodeX.InnerText = X.ToString();
                CrossFormular.AppendChild(nodeX);

                XmlNode nodeY = doc.CreateElement("Y");
                nodeY.InnerText = Y.ToString();
                CrossFormular.AppendChild(nodeY);

                XmlNode nodeContent = doc.CreateElement("Content");
                nodeContent.InnerText = Content;
                CrossFormular.AppendChild(nodeContent);

                // Nothing checks for an existing entry at the same sheet, column and row, so
                // repeated calls add duplicates.
                root.AppendChild(CrossFormular);
            }
            catch (Exception exp)
            {
                // The error is shown to the user and swallowed, so the caller cannot tell whether
                // the entry was added.
                MessageBoxs.ShowWarningMessage(exp.ToString());
            }
        }
        #endregion

        #region 删除跨格公式模式结点信息

        /// <summary>
        /// 删除跨格公式模式结点信息
        /// </summary>
        /// <param name="doc">xml文档</param>
        /// <param name="sheetID">工作表ID</param>
        /// <param name="X">X(列序号)</param>
        /// <param name="Y">Y(行序号)</param>
        public static void RemoveCFormular(XmlDocument doc, String sheetID, String X, String Y)
        {
            try
            {
                XmlNode findCFormularNode = null;

                XmlNodeList nodes = GetCFormulars(doc, sheetID);

                foreach (XmlNode node in nodes)
                {
                    // The comparison is on text, so an X of "05" does not match a column that
                    // int.ToString stored as "5". The loop has no break, so when there are
                    // duplicates the last match is the one removed.
                    if ((node.ChildNodes[1].InnerText == X) && (node.ChildNodes[2].InnerText == Y))
                    {
                        findCFormularNode = node;
                    }
                }

                if (findCFormularNode != null)
                {
                    XmlNode root = doc.DocumentElement;
                    // Removing from the root works because the query returns only direct children
                    // of the CrossFormulars element.
                    root.RemoveChild(findCFormularNode);
                }
            }
            catch (Exception exp)
            {
                MessageBoxs.ShowWarningMessage(exp.ToString());
            }
        }

        #endregion

        #region 删除Sheet下的所有跨格公式模式结点信息

        /// <summary>
        /// 删除Sheet下的所有跨格公式模式结点信息
        /// </summary>
        /// <param name="doc">xml文档</param>
        /// <param name="sheetID">工作表ID</param>
        public static void RemoveCFormulars(XmlDocument doc, String sheetID)
        {
            try
            {
                XmlNodeList nodes = GetCFormulars(doc, sheetID);
                // The loop runs from the last match down to index 0, so with three matches it
                // removes indices 2, 1 and 0.
                for (int i = nodes.Count - 1; i > -1; i--)
                {
                    nodes[i].ParentNode.RemoveChild(nodes[i]);
                }
            }
            catch (Exception exp)
            {
                MessageBoxs.ShowWarningMessage(exp.ToString());
            }
        }
        #endregion

        #region 获取Sheet下的所有跨格公式模式节点

        /// <summary>
        /// 获取Sheet下的所有跨格公式模式节点
        /// </summary>
        /// <param name="doc">xml文档</param>
        /// <param name="sheetID">工作表ID</param>
        /// <returns></returns>
        public static XmlNodeList GetCFormulars(XmlDocument doc, String sheetID)
        {
            // sheetID is placed between single quotes in the XPath, and SheetID must match its
            // exact text.
            XmlNodeList listNode = doc.SelectNodes("/CrossFormulars/CrossFormular[SheetID='" + sheetID + "']");

            return listNode;
        }
        #endregion

        #region 获取某个跨格公式模式节点

        /// <summary>
        /// 获取某个跨格公式模式节点
        /// </summary>
        /// <param name="doc">xml文档</param>
        /// <param name="sheetID">工作表ID</param>
        /// <param name="X">X(列序号)</param>
        /// <param name="Y">Y(行序号)</param>
        /// <returns></returns>
        public static String GetCFormular(XmlDocument doc, String sheetID, String X, String Y)
        {
            try
            {
                XmlNodeList nodes = GetCFormulars(doc, sheetID);
                foreach (XmlNode node in nodes)
                {
                    // This returns on the first match, so with duplicates it reads the earliest
                    // entry while RemoveCFormular drops the latest.
                    if ((node.ChildNodes[1].InnerText == X) && (node.ChildNodes[2].InnerText == Y))
                    {
                        return node.ChildNodes[3].InnerText;
                    }
                }

                return null;
            }
            catch (Exception)
            {
                // Any error, such as an entry with fewer than four children, gives null, the same
                // result as not found.
                return null;
            }
        }
        #endregion
    }
}
