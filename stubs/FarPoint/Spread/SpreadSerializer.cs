// Stands in for the outside library FarPoint Spread for Windows Forms (FarPoint.Win.Spread.Model.SpreadSerializer):
// writes a spread's sheets (values, formulas, tags, notes, cell types, styles, spans, rows, columns, headers) to
// XML and reads them back, for the templates the parts keep in the database.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread.Model
{
    public static partial class SpreadSerializer
    {
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        public static void SaveXml(FpSpread spread, Stream stream)
        {
            using (XmlWriter w = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, CloseOutput = false }))
            {
                w.WriteStartElement("Spread");
                w.WriteAttributeString("ActiveSheetIndex", spread.ActiveSheetIndex.ToString(inv));
                foreach (SheetView s in spread.Sheets) WriteSheet(w, s);
                w.WriteEndElement();
            }
        }

        /// <summary>Replaces the sheets of the spread with those in the XML that SaveXml wrote.</summary>
        public static bool OpenXml(FpSpread spread, Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "Spread") return false;
            spread.Sheets.Clear();
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null || e.Name != "Sheet") continue;
                SheetView s = new SheetView();
                ReadSheet(e, s);
                spread.Sheets.Add(s);
            }
            int active;
            if (int.TryParse(doc.DocumentElement.GetAttribute("ActiveSheetIndex"), out active)) spread.ActiveSheetIndex = active;
            return true;
        }

        #region writing
        internal static void WriteSheet(XmlWriter w, SheetView s)
        {
            w.WriteStartElement("Sheet");
            w.WriteAttributeString("Name", s.SheetName ?? "");
            w.WriteAttributeString("RowCount", s.RowCount.ToString(inv));
            w.WriteAttributeString("ColumnCount", s.ColumnCount.ToString(inv));
            w.WriteAttributeString("ActiveRow", s.ActiveRowIndex.ToString(inv));
            w.WriteAttributeString("ActiveColumn", s.ActiveColumnIndex.ToString(inv));
            w.WriteAttributeString("Protect", s.Protect.ToString());
            w.WriteAttributeString("ReferenceStyle", s.ReferenceStyle.ToString());
            w.WriteAttributeString("FrozenColumns", s.FrozenColumnCount.ToString(inv));
            w.WriteAttributeString("StartingRowNumber", s.StartingRowNumber.ToString(inv));
            WriteObject(w, "Tag", s.Tag);
            WriteStyle(w, s.DefaultStyle);
            if (s.ColumnHeader != null)
            {
                w.WriteStartElement("ColumnHeader");
                w.WriteAttributeString("Visible", s.ColumnHeader.Visible.ToString());
                WriteSheet(w, s.ColumnHeader.Sheet);
                w.WriteEndElement();
                w.WriteStartElement("RowHeader");
                w.WriteAttributeString("Visible", s.RowHeader.Visible.ToString());
                WriteSheet(w, s.RowHeader.Sheet);
                w.WriteEndElement();
            }
            WriteLines(w, "Row", s.rows, 20);
            WriteLines(w, "Column", s.cols, 60);
            List<long> keys = new List<long>(s.cells.Keys);
            keys.Sort();
            foreach (long k in keys)
            {
                CellData d = s.cells[k];
                w.WriteStartElement("Cell");
                w.WriteAttributeString("r", (k >> 20).ToString(inv));
                w.WriteAttributeString("c", (k & 0xFFFFF).ToString(inv));
                if (d.RowSpan > 1) w.WriteAttributeString("RowSpan", d.RowSpan.ToString(inv));
                if (d.ColumnSpan > 1) w.WriteAttributeString("ColumnSpan", d.ColumnSpan.ToString(inv));
                if (d.Locked.HasValue) w.WriteAttributeString("Locked", d.Locked.Value.ToString());
                if (!d.BackColor.IsEmpty) w.WriteAttributeString("BackColor", d.BackColor.ToArgb().ToString(inv));
                if (!d.ForeColor.IsEmpty) w.WriteAttributeString("ForeColor", d.ForeColor.ToArgb().ToString(inv));
                if (d.Font != null) w.WriteAttributeString("Font", FontText(d.Font));
                if (d.HAlign.HasValue) w.WriteAttributeString("HAlign", d.HAlign.Value.ToString());
                if (d.VAlign.HasValue) w.WriteAttributeString("VAlign", d.VAlign.Value.ToString());
                if (d.Border != null) w.WriteAttributeString("Border", BorderText(d.Border));
                if (d.Formula != null) w.WriteElementString("Formula", d.Formula);
                else WriteObject(w, "Value", d.Value);
                WriteObject(w, "Tag", d.Tag);
                if (d.Note != null) w.WriteElementString("Note", d.Note);
                WriteCellType(w, d.CellType);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private static void WriteLines(XmlWriter w, string name, List<LineData> lines, int size)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                LineData l = lines[i];
                if (l.Size == size && l.Visible && l.Tag == null && l.Label == null && l.BackColor.IsEmpty && l.ForeColor.IsEmpty && l.Font == null
                    && !l.Locked.HasValue && l.CellType == null && !l.HAlign.HasValue && !l.VAlign.HasValue && l.DataField == null) continue;
                w.WriteStartElement(name);
                w.WriteAttributeString("i", i.ToString(inv));
                w.WriteAttributeString("Size", l.Size.ToString(inv));
                if (!l.Visible) w.WriteAttributeString("Visible", "False");
                if (l.Label != null) w.WriteAttributeString("Label", l.Label);
                if (l.DataField != null) w.WriteAttributeString("DataField", l.DataField);
                if (l.Locked.HasValue) w.WriteAttributeString("Locked", l.Locked.Value.ToString());
                if (!l.BackColor.IsEmpty) w.WriteAttributeString("BackColor", l.BackColor.ToArgb().ToString(inv));
                if (!l.ForeColor.IsEmpty) w.WriteAttributeString("ForeColor", l.ForeColor.ToArgb().ToString(inv));
                if (l.Font != null) w.WriteAttributeString("Font", FontText(l.Font));
                if (l.HAlign.HasValue) w.WriteAttributeString("HAlign", l.HAlign.Value.ToString());
                if (l.VAlign.HasValue) w.WriteAttributeString("VAlign", l.VAlign.Value.ToString());
                WriteObject(w, "Tag", l.Tag);
                WriteCellType(w, l.CellType);
                w.WriteEndElement();
            }
        }

        private static void WriteStyle(XmlWriter w, StyleInfo st)
        {
            w.WriteStartElement("DefaultStyle");
            if (!st.BackColor.IsEmpty) w.WriteAttributeString("BackColor", st.BackColor.ToArgb().ToString(inv));
            if (!st.ForeColor.IsEmpty) w.WriteAttributeString("ForeColor", st.ForeColor.ToArgb().ToString(inv));
            if (st.Font != null) w.WriteAttributeString("Font", FontText(st.Font));
            w.WriteAttributeString("Locked", st.Locked.ToString());
            WriteCellType(w, st.CellType);
            w.WriteEndElement();
        }

        /// <summary>Writes a value with its type: strings, numbers, dates, bools as text; other serializable objects as base64.</summary>
        private static void WriteObject(XmlWriter w, string name, object v)
        {
            if (v == null) return;
            w.WriteStartElement(name);
            if (v is DBNull) w.WriteAttributeString("type", "DBNull");
            else if (v is string) w.WriteString((string)v);
            else if (v is DateTime) { w.WriteAttributeString("type", "DateTime"); w.WriteString(((DateTime)v).ToString("o")); }
            else if (v is IConvertible) { w.WriteAttributeString("type", v.GetType().FullName); w.WriteString(Convert.ToString(v, inv)); }
            else if (v.GetType().IsSerializable)
            {
                try
                {
                    MemoryStream ms = new MemoryStream();
                    new BinaryFormatter().Serialize(ms, v);
                    w.WriteAttributeString("type", "binary");
                    w.WriteString(Convert.ToBase64String(ms.ToArray()));
                }
                catch (Exception) { w.WriteAttributeString("type", "lost"); }
            }
            else w.WriteAttributeString("type", "lost");
            w.WriteEndElement();
        }

        /// <summary>Writes a cell type as its type name and its simple read-write properties.</summary>
        private static void WriteCellType(XmlWriter w, BaseCellType t)
        {
            if (t == null) return;
            w.WriteStartElement("CellType");
            Type type = t.GetType();
            w.WriteAttributeString("type", type.Assembly == typeof(BaseCellType).Assembly ? type.FullName : type.AssemblyQualifiedName);
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                Type pt = p.PropertyType;
                if (!(pt.IsPrimitive || pt.IsEnum || pt == typeof(string) || pt == typeof(Color) || pt == typeof(DateTime) || pt == typeof(string[]))) continue;
                object v;
                try { v = p.GetValue(t, null); } catch { continue; }
                if (v == null) continue;
                string text = v is Color ? ((Color)v).ToArgb().ToString(inv) : v is DateTime ? ((DateTime)v).ToString("o")
                    : v is string[] ? string.Join("\u001f", (string[])v) : Convert.ToString(v, inv);
                w.WriteStartElement("P");
                w.WriteAttributeString("n", p.Name);
                w.WriteString(text);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private static string FontText(Font f) { return f.Name + "|" + f.Size.ToString(inv) + "|" + (int)f.Style; }
        private static string SideText(ComplexBorderSide s) { return s == null ? "" : s.Style + ":" + s.Color.ToArgb().ToString(inv) + ":" + s.Width.ToString(inv); }
        private static string BorderText(ComplexBorder b) { return SideText(b.Left) + ";" + SideText(b.Top) + ";" + SideText(b.Right) + ";" + SideText(b.Bottom); }
        #endregion

        #region reading
        internal static void ReadSheet(XmlElement e, SheetView s)
        {
            s.cells.Clear();
            s.SheetName = e.GetAttribute("Name");
            s.RowCount = Int(e, "RowCount", s.RowCount);
            s.ColumnCount = Int(e, "ColumnCount", s.ColumnCount);
            s.Protect = e.GetAttribute("Protect") == "True";
            ReferenceStyle rs;
            if (Enum.TryParse(e.GetAttribute("ReferenceStyle"), out rs)) s.ReferenceStyle = rs;
            s.FrozenColumnCount = Int(e, "FrozenColumns", 0);
            s.StartingRowNumber = Int(e, "StartingRowNumber", 1);
            bool auto = s.AutoCalculation;
            s.AutoCalculation = false;
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement c = n as XmlElement;
                if (c == null) continue;
                switch (c.Name)
                {
                    case "Tag": s.Tag = ReadObject(c); break;
                    case "DefaultStyle":
                        s.DefaultStyle.BackColor = ColorAttr(c, "BackColor");
                        s.DefaultStyle.ForeColor = ColorAttr(c, "ForeColor");
                        s.DefaultStyle.Font = FontAttr(c);
                        s.DefaultStyle.Locked = c.GetAttribute("Locked") == "True";
                        s.DefaultStyle.CellType = ReadCellType(c["CellType"]);
                        break;
                    case "ColumnHeader":
                        s.ColumnHeader.Visible = c.GetAttribute("Visible") != "False";
                        if (c["Sheet"] != null) ReadSheet(c["Sheet"], s.ColumnHeader.Sheet);
                        break;
                    case "RowHeader":
                        s.RowHeader.Visible = c.GetAttribute("Visible") != "False";
                        if (c["Sheet"] != null) ReadSheet(c["Sheet"], s.RowHeader.Sheet);
                        break;
                    case "Row": ReadLine(c, s.RowData(Int(c, "i", 0))); break;
                    case "Column": ReadLine(c, s.ColData(Int(c, "i", 0))); break;
                    case "Cell": ReadCell(c, s.Data(Int(c, "r", 0), Int(c, "c", 0))); break;
                }
            }
            s.AutoCalculation = auto;
            s.SetActiveCell(Int(e, "ActiveRow", 0), Int(e, "ActiveColumn", 0));
            if (auto) s.Recalculate();
        }

        private static void ReadLine(XmlElement c, LineData l)
        {
            l.Size = Int(c, "Size", l.Size);
            l.Visible = c.GetAttribute("Visible") != "False";
            if (c.HasAttribute("Label")) l.Label = c.GetAttribute("Label");
            if (c.HasAttribute("DataField")) l.DataField = c.GetAttribute("DataField");
            if (c.HasAttribute("Locked")) l.Locked = c.GetAttribute("Locked") == "True";
            l.BackColor = ColorAttr(c, "BackColor");
            l.ForeColor = ColorAttr(c, "ForeColor");
            l.Font = FontAttr(c);
            if (c.HasAttribute("HAlign")) l.HAlign = (CellHorizontalAlignment)Enum.Parse(typeof(CellHorizontalAlignment), c.GetAttribute("HAlign"));
            if (c.HasAttribute("VAlign")) l.VAlign = (CellVerticalAlignment)Enum.Parse(typeof(CellVerticalAlignment), c.GetAttribute("VAlign"));
            if (c["Tag"] != null) l.Tag = ReadObject(c["Tag"]);
            l.CellType = ReadCellType(c["CellType"]);
        }

        private static void ReadCell(XmlElement c, CellData d)
        {
            d.RowSpan = Int(c, "RowSpan", 1);
            d.ColumnSpan = Int(c, "ColumnSpan", 1);
            if (c.HasAttribute("Locked")) d.Locked = c.GetAttribute("Locked") == "True";
            d.BackColor = ColorAttr(c, "BackColor");
            d.ForeColor = ColorAttr(c, "ForeColor");
            d.Font = FontAttr(c);
            if (c.HasAttribute("HAlign")) d.HAlign = (CellHorizontalAlignment)Enum.Parse(typeof(CellHorizontalAlignment), c.GetAttribute("HAlign"));
            if (c.HasAttribute("VAlign")) d.VAlign = (CellVerticalAlignment)Enum.Parse(typeof(CellVerticalAlignment), c.GetAttribute("VAlign"));
            if (c.HasAttribute("Border")) d.Border = ParseBorder(c.GetAttribute("Border"));
            if (c["Formula"] != null) d.Formula = c["Formula"].InnerText;
            if (c["Value"] != null) d.Value = ReadObject(c["Value"]);
            if (c["Tag"] != null) d.Tag = ReadObject(c["Tag"]);
            if (c["Note"] != null) d.Note = c["Note"].InnerText;
            d.CellType = ReadCellType(c["CellType"]);
        }

        private static object ReadObject(XmlElement e)
        {
            string type = e.GetAttribute("type"), text = e.InnerText;
            switch (type)
            {
                case "": return text;
                case "DBNull": return DBNull.Value;
                case "lost": return null;
                case "DateTime": return DateTime.Parse(text, inv, DateTimeStyles.RoundtripKind);
                case "binary":
                    try { return new BinaryFormatter().Deserialize(new MemoryStream(Convert.FromBase64String(text))); }
                    catch (Exception) { return null; }
            }
            Type t = Type.GetType(type);
            if (t == null) return text;
            if (t.IsEnum) return Enum.Parse(t, text);
            return Convert.ChangeType(text, t, inv);
        }

        private static BaseCellType ReadCellType(XmlElement e)
        {
            if (e == null) return null;
            Type t = Type.GetType(e.GetAttribute("type"));
            if (t == null) t = typeof(BaseCellType).Assembly.GetType(e.GetAttribute("type"));
            if (t == null) return null;
            BaseCellType ct;
            try { ct = (BaseCellType)Activator.CreateInstance(t); } catch (Exception) { return null; }
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement p = n as XmlElement;
                if (p == null) continue;
                PropertyInfo pi = t.GetProperty(p.GetAttribute("n"));
                if (pi == null || !pi.CanWrite) continue;
                string v = p.InnerText;
                Type pt = pi.PropertyType;
                try
                {
                    object o = pt == typeof(Color) ? Color.FromArgb(int.Parse(v, inv)) : pt == typeof(DateTime) ? DateTime.Parse(v, inv, DateTimeStyles.RoundtripKind)
                        : pt == typeof(string[]) ? v.Split('\u001f') : pt.IsEnum ? Enum.Parse(pt, v) : Convert.ChangeType(v, pt, inv);
                    pi.SetValue(ct, o, null);
                }
                catch (Exception) { }
            }
            return ct;
        }

        private static int Int(XmlElement e, string name, int def) { int v; return int.TryParse(e.GetAttribute(name), NumberStyles.Integer, inv, out v) ? v : def; }
        private static Color ColorAttr(XmlElement e, string name) { return e.HasAttribute(name) ? Color.FromArgb(int.Parse(e.GetAttribute(name), inv)) : Color.Empty; }
        private static Font FontAttr(XmlElement e)
        {
            if (!e.HasAttribute("Font")) return null;
            string[] p = e.GetAttribute("Font").Split('|');
            return new Font(p[0], float.Parse(p[1], inv), (FontStyle)int.Parse(p[2], inv));
        }
        private static ComplexBorder ParseBorder(string text)
        {
            string[] s = text.Split(';');
            ComplexBorderSide[] sides = new ComplexBorderSide[4];
            for (int i = 0; i < 4 && i < s.Length; i++)
            {
                if (s[i] == "") continue;
                string[] p = s[i].Split(':');
                sides[i] = new ComplexBorderSide((ComplexBorderSideStyle)Enum.Parse(typeof(ComplexBorderSideStyle), p[0]), Color.FromArgb(int.Parse(p[1], inv))) { Width = int.Parse(p[2], inv) };
            }
            return new ComplexBorder(sides[0], sides[1], sides[2], sides[3]);
        }
        #endregion
    }
}
