/*
 * Keeps cross-cell formulas in an XML document whose root holds one CrossFormular element per
 * cell. Each element has the children SheetID, X, Y and Content in that order. The lookups read X,
 * Y and Content by child position, so writers must keep that order. Errors are shown in a message
 * box, except in GetCFormular, which returns null.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace SheetDesign
{
	/// <summary>
	/// 管理交叉公式的类
	/// </summary>
	public class CrossFormular
	{
		public CrossFormular()
		{}

		/// <summary>
		/// 给Xml添加一个交叉公式
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="sheetID">画面ID</param>
		/// <param name="X">格子X坐标</param>
		/// <param name="Y">格子Y坐标</param>
		/// <param name="Content">交叉公式内容</param>
		public static void AppendCFormular(XmlDocument doc, string sheetID, int X, int Y, string Content)
		{
			try
			{
				// The new element goes under the document element whatever that element is named,
				// but the XPath lookups find it only when the root is CrossFormulars.
				XmlNode root = doc.DocumentElement;

				XmlNode cnode = doc.CreateElement("CrossFormular");

				XmlNode node = doc.CreateElement("SheetID");
				node.InnerText = sheetID;
				cnode.AppendChild(node);

				node = doc.CreateElement("X");
				node.InnerText = X.ToString();
				cnode.AppendChild(node);

				node = doc.CreateElement("Y");
				node.InnerText = Y.ToString();
				cnode.AppendChild(node);

				node = doc.CreateElement("Content");
				node.InnerText = Content;
				cnode.AppendChild(node);

				root.AppendChild(cnode);
				
			}
			catch(Exception err)
			{
				MessageBox.Show(err.ToString());
			}
		}
	

		/// <summary>
		/// 删除特定单元格的交叉公式
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="sheetID"></param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		public static void RemoveCFormular(XmlDocument doc, string sheetID, string X, string Y)
		{
			try
			{
				XmlNode node = null;
				XmlNodeList nodes = GetCFormulars(doc, sheetID);

				foreach(XmlNode cnode in nodes)
				{
					// Coordinates are compared as text, so "3" matches what AppendCFormular wrote
					// for 3. When several elements match, the last one found is the one removed.
					if(cnode.ChildNodes[1].InnerText == X && cnode.ChildNodes[2].InnerText == Y)
					{
						node = cnode;
					}
				}

				if(node != null)
				{
					XmlNode root = doc.DocumentElement;
					root.RemoveChild(node);
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.ToString());
			}
		}

		/// <summary>
		/// 移除特定画面的交叉公式
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="sheetID"></param>
		public static void RemoveCFormulars(XmlDocument doc, string sheetID)
		{
			try
			{
				XmlNodeList nodes = doc.SelectNodes("/CrossFormulars/CrossFormular[SheetID='" + sheetID + "']");

				for(int i=nodes.Count-1;i>-1;i--)
				{
					doc.DocumentElement.RemoveChild(nodes[i]);
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.ToString());
			}
		}

		/// <summary>
		/// 获取某画面的所有交叉定义
		/// </summary>
		/// <param name="doc">附带交叉计算的Xml</param>
		/// <param name="sheetID">画面ID</param>
		public static XmlNodeList GetCFormulars(XmlDocument doc, string sheetID)
		{
			// Matches CrossFormular children of a CrossFormulars root whose SheetID text equals
			// sheetID; the list is empty when nothing matches.
			XmlNodeList nodes = doc.SelectNodes("/CrossFormulars/CrossFormular[SheetID='" + sheetID + "']");

			return nodes;
		}

		/// <summary>
		/// 获取指定画面指定单元格的交叉公式
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="sheetID"></param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <returns></returns>
		public static string GetCFormular(XmlDocument doc, string sheetID, string X, string Y)
		{
			try
			{
				XmlNodeList nodes = GetCFormulars(doc,sheetID);

				foreach(XmlNode cnode in nodes)
				{
					// Returns the Content of the first match. For example, X "2" and Y "5" find
					// the element written by AppendCFormular with 2 and 5.
					if(cnode.ChildNodes[1].InnerText == X && cnode.ChildNodes[2].InnerText == Y)
					{
						return cnode.ChildNodes[3].InnerText;
					}
				}
				return null;
			}
			catch(Exception)
			{
				// Any error, such as an element with fewer than four children, gives null, the
				// same as when nothing matches.
				return null;
			}
		}
	}
}
