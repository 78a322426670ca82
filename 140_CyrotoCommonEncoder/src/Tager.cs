/*
 * The cell tag model of the spreadsheet designers. A tag (TagerStruct) marks one cell, row X and
 * column Y (-1 stands for a whole row or column), with a type flag such as @TBLCOL (bound column
 * "TABLE.COLUMN"), @PKEY, @Formular, @DataZone, @Sign, @Image, @SheetID, and a content text. A
 * sheet keeps its tags as one XML text in SheetView.Tag; DesignTager is that set of tags, read
 * with Deserialize and written with Serialize. A cell holds at most one tag of each type flag:
 * SetTager replaces the content of an existing one. Type flags compare case-insensitively (the
 * callers mix @DataZone and @datazone). Lookups that find nothing give an empty TagerStruct, whose
 * TypeFlag and Content are "".
 *
 * The XML, version 1.0, keeps tags in the order they were first set:
 *   <TAGERS VERSION="1.0"><TAGER X="3" Y="5" TYPEFLAG="@TBLCOL">T_A.NAME</TAGER>...</TAGERS>
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Cyroto.Common.Encoder
{
    /// <summary>
    /// 单元格标记
    /// </summary>
    [Serializable]
    public struct TagerStruct
    {
        private int _X;
        private int _Y;
        private string _TypeFlag;
        private string _Content;

        public TagerStruct(int X, int Y, string TypeFlag, string Content)
        {
            _X = X;
            _Y = Y;
            _TypeFlag = TypeFlag;
            _Content = Content;
        }

        /// <summary>行</summary>
        public int X { get { return _X; } set { _X = value; } }
        /// <summary>列</summary>
        public int Y { get { return _Y; } set { _Y = value; } }
        /// <summary>类型标记; "" when not set.</summary>
        public string TypeFlag { get { return _TypeFlag ?? ""; } set { _TypeFlag = value; } }
        /// <summary>内容; "" when not set.</summary>
        public string Content { get { return _Content ?? ""; } set { _Content = value; } }

        public override string ToString()
        {
            return "(" + X + "," + Y + ") " + TypeFlag + " " + Content;
        }
    }

    /// <summary>
    /// 标记的编码、解码
    /// </summary>
    public interface ITager
    {
        void Deserialize(string XmlContent);
        TagerStruct GetTager(int X, int Y, string TypeFlag);
        TagerStruct[] GetTagers();
        TagerStruct[] GetTagers(string TypeFlag);
        TagerStruct[] GetTagers(int X, int Y);
        bool HaveTager(int X, int Y);
        bool HaveTager(int X, int Y, string TypeFlag);
        void RemoveTager(int X, int Y, string TypeFlag);
        void RemoveTagers();
        void RemoveTagers(string TypeFlag);
        void RemoveTagers(int X, int Y);
        string Serialize();
        void SetTager(TagerStruct Tager);
    }

    /// <summary>
    /// 设计器的表格标记集合
    /// </summary>
    [Serializable]
    public class DesignTager : ITager
    {
        public const string Version = "1.0";

        private readonly List<TagerStruct> _Tagers = new List<TagerStruct>();

        private static bool SameFlag(string a, string b)
        {
            return string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);
        }

        private int IndexOf(int X, int Y, string TypeFlag)
        {
            for (int i = 0; i < _Tagers.Count; i++)
            {
                TagerStruct t = _Tagers[i];
                if (t.X == X && t.Y == Y && SameFlag(t.TypeFlag, TypeFlag)) return i;
            }
            return -1;
        }

        /// <summary>标记个数</summary>
        public int Count { get { return _Tagers.Count; } }

        /// <summary>
        /// 解码: replaces the tags with those in XmlContent (null or "" gives none). Text that is
        /// not XML throws XmlException and leaves the set empty.
        /// </summary>
        public void Deserialize(string XmlContent)
        {
            _Tagers.Clear();
            if (string.IsNullOrEmpty(XmlContent)) return;
            XmlDocument doc = new XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(XmlContent);
            foreach (XmlNode node in doc.GetElementsByTagName("TAGER"))
            {
                XmlElement e = (XmlElement)node;
                SetTager(new TagerStruct(
                    int.Parse(e.GetAttribute("X")),
                    int.Parse(e.GetAttribute("Y")),
                    e.GetAttribute("TYPEFLAG"),
                    e.InnerText));
            }
        }

        /// <summary>
        /// 编码: the XML text of all tags, which Deserialize reads back.
        /// </summary>
        public string Serialize()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.NewLineHandling = NewLineHandling.Entitize;
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, settings))
            {
                w.WriteStartElement("TAGERS");
                w.WriteAttributeString("VERSION", Version);
                foreach (TagerStruct t in _Tagers)
                {
                    w.WriteStartElement("TAGER");
                    w.WriteAttributeString("X", t.X.ToString());
                    w.WriteAttributeString("Y", t.Y.ToString());
                    w.WriteAttributeString("TYPEFLAG", t.TypeFlag);
                    w.WriteString(t.Content);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取指定标记: the tag of that type on that cell, or an empty TagerStruct.
        /// </summary>
        public TagerStruct GetTager(int X, int Y, string TypeFlag)
        {
            bool found = false;
            return GetTager(X, Y, TypeFlag, ref found);
        }

        /// <summary>
        /// As GetTager, with Found set to whether the cell has such a tag.
        /// </summary>
        public TagerStruct GetTager(int X, int Y, string TypeFlag, ref bool Found)
        {
            int i = IndexOf(X, Y, TypeFlag);
            Found = i >= 0;
            return Found ? _Tagers[i] : new TagerStruct();
        }

        /// <summary>所有标记</summary>
        public TagerStruct[] GetTagers()
        {
            return _Tagers.ToArray();
        }

        /// <summary>指定类型的所有标记</summary>
        public TagerStruct[] GetTagers(string TypeFlag)
        {
            return _Tagers.FindAll(t => SameFlag(t.TypeFlag, TypeFlag)).ToArray();
        }

        /// <summary>指定单元格的所有标记</summary>
        public TagerStruct[] GetTagers(int X, int Y)
        {
            return _Tagers.FindAll(t => t.X == X && t.Y == Y).ToArray();
        }

        public bool HaveTager(int X, int Y)
        {
            return _Tagers.Exists(t => t.X == X && t.Y == Y);
        }

        public bool HaveTager(int X, int Y, string TypeFlag)
        {
            return IndexOf(X, Y, TypeFlag) >= 0;
        }

        public void RemoveTager(int X, int Y, string TypeFlag)
        {
            int i = IndexOf(X, Y, TypeFlag);
            if (i >= 0) _Tagers.RemoveAt(i);
        }

        public void RemoveTagers()
        {
            _Tagers.Clear();
        }

        public void RemoveTagers(string TypeFlag)
        {
            _Tagers.RemoveAll(t => SameFlag(t.TypeFlag, TypeFlag));
        }

        public void RemoveTagers(int X, int Y)
        {
            _Tagers.RemoveAll(t => t.X == X && t.Y == Y);
        }

        /// <summary>
        /// 设置标记: adds the tag, or replaces the content of the one with the same cell and type.
        /// </summary>
        public void SetTager(TagerStruct Tager)
        {
            int i = IndexOf(Tager.X, Tager.Y, Tager.TypeFlag);
            if (i >= 0) _Tagers[i] = Tager;
            else _Tagers.Add(Tager);
        }
    }
}
