/*
 * The cell type of a cell bound to a table column (ColExpression, "TABLE.COLUMN"): the cell keeps
 * the column's stored value and shows its display text, looked up in DispTable (rows TAG = the
 * column expression, VALUE = the stored value, DISP = the text) or, when not there, from the
 * column's reference and then kept in DispTable. It is edited with the column's button editor.
 * With OnlyDrawImage the cell only draws the picture in Value (image bytes) at ControlSize.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Common.Encoder;
using FarPoint.Win.Spread.CellType;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 业务编辑单元格类型
    /// </summary>
    [Serializable]
    public class BizEditorCellType : TextCellType
    {
        [NonSerialized]
        private BizCommonButtonEditor editor;

        /// <summary>
        /// 列表达式：表名.列名
        /// </summary>
        public string ColExpression { get; set; }

        /// <summary>
        /// 显示值表（TAG、VALUE、DISP）
        /// </summary>
        public DataTable DispTable { get; set; }

        /// <summary>
        /// 图片大小
        /// </summary>
        public Size ControlSize { get; set; }

        /// <summary>
        /// 只画图片
        /// </summary>
        public bool OnlyDrawImage { get; set; }

        /// <summary>
        /// 图片的字节
        /// </summary>
        public object Value { get; set; }

        private string TableName
        {
            get { return (ColExpression ?? "").Split('.')[0]; }
        }

        private string ColName
        {
            get { string[] parts = (ColExpression ?? "").Split('.'); return parts.Length > 1 ? parts[1] : ""; }
        }

        public override string Format(object value)
        {
            string code = base.Format(value);
            if (code == "" || string.IsNullOrEmpty(ColExpression))
                return code;
            if (DispTable != null)
            {
                DataRow[] rows = DispTable.Select("TAG = '" + ColExpression.Replace("'", "''") + "' and VALUE = '" + code.Replace("'", "''") + "'");
                if (rows.Length > 0)
                    return Convert.ToString(rows[0]["DISP"]);
            }
            if (!BizCommon.HasRefer(TableName, ColName))
                return code;
            string disp = BizCommon.GetReferValue(TableName, ColName, code);
            if (DispTable != null)
                DispTable.Rows.Add(ColExpression, code, disp);
            return disp;
        }

        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            if (!OnlyDrawImage)
            {
                base.PaintCell(g, r, appearance, Format(value), isSelected, isLocked, zoomFactor);
                return;
            }
            using (SolidBrush b = new SolidBrush(appearance.BackColor.IsEmpty ? Color.White : appearance.BackColor))
                g.FillRectangle(b, r);
            byte[] bytes = (Value ?? value) as byte[];
            if (bytes == null || bytes.Length == 0)
                return;
            using (Image image = Images.GetImage(bytes))
            {
                Size size = ControlSize.IsEmpty ? r.Size : ControlSize;
                g.DrawImage(image, new Rectangle(r.Location, new Size(Math.Min(size.Width, r.Width), Math.Min(size.Height, r.Height))));
            }
        }

        public override Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            if (OnlyDrawImage || string.IsNullOrEmpty(ColExpression))
                return OnlyDrawImage ? null : base.GetEditorControl(appearance, zoomFactor);
            if (editor == null)
            {
                editor = new BizCommonButtonEditor();
                editor.TableNameAndColName = TableName + "|" + ColName;
            }
            return editor;
        }

        public override object GetEditorValue()
        {
            return editor == null ? base.GetEditorValue() : editor.Value;
        }

        public override void SetEditorValue(object value)
        {
            if (editor == null)
            {
                base.SetEditorValue(value);
                return;
            }
            editor.SetValue(Format(value), value);
        }

        public override object Clone()
        {
            BizEditorCellType c = (BizEditorCellType)base.Clone();
            c.editor = null;
            return c;
        }
    }
}
