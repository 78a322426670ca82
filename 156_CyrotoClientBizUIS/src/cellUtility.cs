/*
 * Reads and writes the cell tags of a designer sheet. A sheet keeps its tags as the XML text of a
 * DesignTager in SheetView.Tag; every call reads that text, changes the tags and writes it back.
 * A sheet-level item (such as @SuperAction) is one DataRow kept as the XML of its table (schema
 * and that row) in the tag at row -1, column -1.
 */
using System;
using System.Data;
using System.IO;
using Cyroto.Common.Encoder;
using FarPoint.Win.Spread;

namespace Cyroto.Client.BizUIS
{
    /// <summary>
    /// 表单单元格标记
    /// </summary>
    public static partial class cellUtility
    {
        /// <summary>
        /// 表单的全部标记
        /// </summary>
        public static DesignTager GetSheetTag(SheetView Sheet)
        {
            DesignTager tager = new DesignTager();
            //没有表单（如全部表单刚清除）时没有标记
            string xml = Sheet == null ? null : Sheet.Tag as string;
            if (!string.IsNullOrEmpty(xml))
                tager.Deserialize(xml);
            return tager;
        }
        /// <summary>
        /// 把标记写回表单
        /// </summary>
        public static void SetSheetTag(SheetView Sheet, DesignTager Tager)
        {
            Sheet.Tag = Tager.Serialize();
        }

        public static void AddSheetTagItem(SheetView Sheet, int X, int Y, string TypeFlag, string Content)
        {
            AddSheetTagItem(Sheet, new TagerStruct(X, Y, TypeFlag, Content));
        }
        /// <summary>
        /// 加入标记；同一单元格同一类型的标记只有一个，已有时替换其内容
        /// </summary>
        public static void AddSheetTagItem(SheetView Sheet, TagerStruct Tager)
        {
            DesignTager tager = GetSheetTag(Sheet);
            tager.SetTager(Tager);
            SetSheetTag(Sheet, tager);
        }
        /// <summary>
        /// 单元格的某类标记；没有时 TypeFlag、Content 为空
        /// </summary>
        public static TagerStruct GetSheetTagItem(SheetView Sheet, int X, int Y, string TypeFlag)
        {
            return GetSheetTag(Sheet).GetTager(X, Y, TypeFlag);
        }
        public static string GetSheetTagItemContent(SheetView Sheet, int X, int Y, string TypeFlag)
        {
            return GetSheetTagItem(Sheet, X, Y, TypeFlag).Content;
        }
        public static TagerStruct[] GetSheeTagItems(SheetView Sheet)
        {
            return GetSheetTag(Sheet).GetTagers();
        }
        public static TagerStruct[] GetSheeTagItems(SheetView Sheet, string TypeFlag)
        {
            return GetSheetTag(Sheet).GetTagers(TypeFlag);
        }
        public static TagerStruct[] GetSheeTagItems(SheetView Sheet, int X, int Y)
        {
            return GetSheetTag(Sheet).GetTagers(X, Y);
        }
        public static void RemoveSheetTagItem(SheetView Sheet, int X, int Y, string TypeFlag)
        {
            DesignTager tager = GetSheetTag(Sheet);
            tager.RemoveTager(X, Y, TypeFlag);
            SetSheetTag(Sheet, tager);
        }
        /// <summary>
        /// 表单级标记：保存一行数据
        /// </summary>
        public static void AddSheetTagItem(SheetView Sheet, DataRow Row, string TypeFlag)
        {
            DataTable table = Row.Table.Clone();
            if (table.TableName == "")
                table.TableName = "t";
            table.Rows.Add(Row.ItemArray);
            StringWriter writer = new StringWriter();
            table.WriteXml(writer, XmlWriteMode.WriteSchema);
            AddSheetTagItem(Sheet, -1, -1, TypeFlag, writer.ToString());
        }
        /// <summary>
        /// 表单级标记的那一行数据；没有时为 null
        /// </summary>
        public static DataRow GetSheetTagItem(SheetView Sheet, string TypeFlag)
        {
            string xml = GetSheetTagItemContent(Sheet, -1, -1, TypeFlag);
            if (xml == "")
                return null;
            DataTable table = new DataTable();
            table.ReadXml(new StringReader(xml));
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }
        public static void RemoveSheetTagItem(SheetView Sheet, string TypeFlag)
        {
            RemoveSheetTagItem(Sheet, -1, -1, TypeFlag);
        }
        public static void RemoveSheetTagItems(SheetView Sheet, string TypeFlag)
        {
            DesignTager tager = GetSheetTag(Sheet);
            tager.RemoveTagers(TypeFlag);
            SetSheetTag(Sheet, tager);
        }
        public static void RemoveSheetTagItems(SheetView Sheet, int X, int Y)
        {
            DesignTager tager = GetSheetTag(Sheet);
            tager.RemoveTagers(X, Y);
            SetSheetTag(Sheet, tager);
        }
    }
}
