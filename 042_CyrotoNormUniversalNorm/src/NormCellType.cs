/*
 * Renders a text-based spreadsheet cell according to a display type and hands all editing to one
 * NormCardItem control. Most properties read or write that editor, so the editor holds the display
 * type, the bindings, the permissions and the last display text. PaintCell picks a rendering
 * branch for each value. Dictionary codes become descriptions through a shared cache backed by a
 * dictionary table, and other types become currency text, yes/no text, formatted dates, a scaled
 * image, a file label or a finance bitmap. Button events raised by the editor are raised again to
 * subscribers of this cell type.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.Data;
using Cyroto.Client.BizUI;
using Cyroto.Client.InputItems;
using System.Drawing;

namespace Cyroto.Norm.UniversalNorm
{
    public class NormCellType : FarPoint.Win.Spread.CellType.TextCellType
    {
        /// <summary>
        /// Separate key objects for the two button events in the handler list, so each event's
        /// delegates are stored under their own key and never mix.
        /// </summary>
        internal object ButtonClickingObj = new object();
        internal object ButtonClickedObj = new object();

        private string _TableName = "";
        private string _ColumnName = "";

        /// <summary>
        /// Created on first access through Events, so a cell type with no subscribers never
        /// allocates a list.
        /// </summary>
        private System.ComponentModel.EventHandlerList _Events;

        protected System.ComponentModel.EventHandlerList Events
        {
            get
            {
                if ((_Events == null))
                {
                    _Events = new System.ComponentModel.EventHandlerList();

                }

                return _Events;

            }
        }
        public event NormButtonClickHandler ButtonClicking
        {
            add
            {
                this.Events.AddHandler(this.ButtonClickingObj, value);
            }
            remove
            {
                this.Events.RemoveHandler(this.ButtonClickingObj, value);
            }
        }

        /// <summary>
        /// Looks up the combined delegate stored under the clicking key and invokes it with the
        /// editor's button and arguments; nothing happens when no handler has been added.
        /// </summary>
        public virtual void OnButtonClicking(Button b, ButtonArgs e)
        {
            NormButtonClickHandler handler = (NormButtonClickHandler)this.Events[this.ButtonClickingObj];

            if ((handler != null))
            {
                handler(b, e);
            }

        }
        public event NormButtonClickHandler ButtonClicked
        {
            add
            {
                this.Events.AddHandler(this.ButtonClickedObj, value);
            }
            remove
            {
                this.Events.RemoveHandler(this.ButtonClickedObj, value);
            }
        }

        /// <summary>
        /// Works like OnButtonClicking, but uses the handlers stored under the clicked key.
        /// </summary>
        public virtual void OnButtonClicked(Button b, ButtonArgs e)
        {
            NormButtonClickHandler handler = (NormButtonClickHandler)this.Events[this.ButtonClickedObj];

            if ((handler != null))
            {
                handler(b, e);
            }

        }

        /// <summary>
        /// The single editor control for this cell type; GetEditorControl always returns this
        /// instance, and almost every property below reads or writes it.
        /// </summary>
        private NormCardItem Editor;

        /// <summary>
        /// Subscribes to the editor's button events so they surface as this type's ButtonClicking
        /// and ButtonClicked. Arrow keys stay with the editor, and text wraps across lines.
        /// </summary>
        public NormCellType()
        {
            this.Editor = new NormCardItem();
            this.Editor.ButtonClicking += new NormButtonClickHandler(_Editor_ButtonClicking);
            this.Editor.ButtonClicked += new NormButtonClickHandler(_Editor_ButtonClicked);
            this.AcceptsArrowKeys = FarPoint.Win.SuperEdit.AcceptsArrowKeys.All;
            this.Multiline = true;
            this.WordWrap = true;

        }

        void _Editor_ButtonClicked(Button b, ButtonArgs e)
        {
            this.OnButtonClicked(b, e);
        }

        void _Editor_ButtonClicking(Button b, ButtonArgs e)
        {
            this.OnButtonClicking(b, e);
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the editor exists before Cell and Sheet are
        /// written into it.
        /// </summary>
        public NormCellType(Cyroto.Client.BizUI.CellControl Cell, SheetView Sheet)
            : this()
        {
            this.Cell = Cell;
            this.Sheet = Sheet;
            this.Multiline = true;
            this.WordWrap = true;

        }

        /// <summary>
        /// Returns true when there is no editor; otherwise the editor's flag decides whether
        /// PaintCell shows the value or a dash.
        /// </summary>
        public virtual bool CanDisplay
        {
            get
            {
                if (Editor == null)
                {
                    return true;
                }
                else
                {
                    return Editor.CanDisplay;
                }
            }
            set
            {
                Editor.CanDisplay = value;
            }
        }
        public virtual bool CanEdit
        {
            get
            {
                if (Editor == null)
                {
                    return true;
                }
                else
                {
                    return Editor.CanEdit;
                }
            }
            set
            {
                Editor.CanEdit = value;
            }
        }
        public int HAVEHEADER
        {
            get
            {
                return Editor.HAVEHEADER;
            }
            set
            {
                Editor.HAVEHEADER = value;
            }
        }

        public int HAVEDATAZONE
        {
            get
            {
                return Editor.HAVEDATAZONE;
            }
            set
            {
                Editor.HAVEDATAZONE = value;
            }
        }

        /// <summary>
        /// Spread的Sheet
        /// </summary>
        public FarPoint.Win.Spread.SheetView Sheet
        {
            get { return Editor.Sheet; }
            set { Editor.Sheet = value; }
        }

        /// <summary>
        /// 对应的平台元素
        /// </summary>
        public Cyroto.Client.BizUI.CellControl Cell
        {
            get { return Editor.Cell; }
            set { Editor.Cell = value; }
        }

        /// <summary>
        /// Only the BindColumns setter assigns this, so it stays empty until a two-part binding is
        /// set; the CURRENCY branch of PaintCell uses it to find its symbol row.
        /// </summary>
        public String TableName
        {
            get { return _TableName; }
        }

        public String ColumnName
        {
            get
            {
                return _ColumnName;
            }
        }

        /// <summary>
        /// Stores the binding on the editor and, when it splits on "." into exactly two parts,
        /// keeps them as the table and column names. For "ORDERS.AMOUNT", TableName becomes
        /// "ORDERS" and ColumnName "AMOUNT". With any other part count, or with an empty value, the
        /// earlier names are kept.
        /// </summary>
        public virtual string BindColumns
        {
            get
            {
                if (Editor == null) { Editor = new NormCardItem(); }
                return Editor.BindColumns;
            }
            set
            {
                if (Editor == null) { Editor = new NormCardItem(); }
                Editor.BindColumns = value;
                if (!string.IsNullOrEmpty(value))
                {
                    string[] u = Cyroto.Common.Split.Spliter.SplitString(value, ".");
                    if (u.Length == 2)
                    {
                        _TableName = u[0];
                        _ColumnName = u[1];
                    }
                }
            }
        }

        /// <summary>
        /// PaintCell trims and upper-cases this, so "date " and "DATE" choose the same branch.
        /// </summary>
        public string DispType
        {
            get
            {
                if (Editor == null) { Editor = new NormCardItem(); }
                return Editor.DispType;
            }
            set
            {
                if (Editor == null) { Editor = new NormCardItem(); }
                Editor.DispType = value;
            }
        }
        /// <summary>
        /// PaintCell overwrites this on every paint with the text it shows, so after painting it
        /// holds the text of the last cell painted through this cell type.
        /// </summary>
        public string ValueDisplayText
        {
            get
            {
                return Editor.ValueDisplayText;
            }
            set
            {
                Editor.ValueDisplayText = value;
            }
        }
        public override void SetEditorValue(object value)
        {
            Editor.SetValue(value);

        }
        public override object GetEditorValue()
        {
            return Editor.GetValue();

        }

        public override Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            return Editor;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted DataTable.Select filter
        /// literal, so "O'Neil" becomes "O''Neil"; null is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Starts by setting the display text to the raw value's string, and branches that do not
        /// set their own text keep it. Each branch either paints through the base type with a
        /// replacement value or draws directly. An exception in either try block falls back to
        /// painting the raw value.
        /// </summary>
        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            try
            {
                base.WordWrap = true;
                ValueDisplayText = "";
                if (value != null)
                {
                    ValueDisplayText = value.ToString();
                }
                try
                {
                    // When display is not allowed, the value is hidden behind "-" and no lookup
                    // happens.
                    if (!CanDisplay)
                    {
                        base.PaintCell(g, r, appearance, "-", isSelected, isLocked, zoomFactor);
                        return;
                    }
                    string realValue;
                    // This branch is chosen by the editor's DocumentType, not DispType, and it is
                    // tested before any DispType branch.
                    if (Editor.DocumentType == "REF_DICTIONARY")
                    {
                        realValue = "";
                        if (value == null)
                        {
                            base.PaintCell(g, r, appearance, value, isSelected, isLocked, zoomFactor);
                            return;
                        }
                        realValue = value.ToString();
                        // Two cache keys are built. For class code "SEX", value "1" and binding
                        // "T.C", they are "REF_DICTIONARY_SEX_1" and "T.C_1".
                        String key = "REF_DICTIONARY_" + this.Editor.DictionaryClassCode + "_" + value.ToString();
                        String key1 = BindColumns + "_" + value.ToString();

                        // The class-code key is checked first; a hit under either key skips the
                        // table query.
                        if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(key))
                        {
                            object temp = Cyroto.Common.ContextCache.Cache.CustomCache[key];
                            if (temp != null)
                            {
                                realValue = temp.ToString();
                            }
                        }
                        else if (Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(key1))
                        {
                            object temp = Cyroto.Common.ContextCache.Cache.CustomCache[key1];
                            if (temp != null)
                            {
                                realValue = temp.ToString();
                            }
                        }
                        else
                        {
                            // On a cache miss, the description comes from the first row whose
                            // CODECLASS and CODE match; with no match, the raw code itself is
                            // shown.
                            string CODECLASS = this.Editor.DictionaryClassCode;
                            string CODE = value.ToString();
                            DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[10].Select
                                ("CODECLASS = '" + EscapeFilterValue(CODECLASS) + "' AND CODE = '" + EscapeFilterValue(CODE) + "'");
                            if (rows.Length > 0)
                            {
                                realValue = rows[0]["DESCRIPTION"].ToString();
                            }
                            // The result is cached under both keys even when no row matched, so
                            // later paints of the same code skip the query.
                            if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(key))
                            {
                                Cyroto.Common.ContextCache.Cache.CustomCache.Add(key, realValue);
                            }
                            if (!Cyroto.Common.ContextCache.Cache.CustomCache.ContainsKey(key1))
                            {
                                Cyroto.Common.ContextCache.Cache.CustomCache.Add(key1, realValue);
                            }
                        }
                        this.ValueDisplayText = realValue;
                        base.PaintCell(g, r, appearance, realValue, isSelected, isLocked, zoomFactor);
                        return;
                    }
                    string DocumentTypeTemp = this.DispType.Trim().ToUpper();
                    if (DocumentTypeTemp == "HYPERLINK")
                    {
                        // Hyperlinks are drawn underlined in pure blue by changing the appearance
                        // passed in before the base paint.
                        Font oldFont = appearance.Font;
                        Font f = new Font(appearance.Font.Name, appearance.Font.Size, FontStyle.Underline);
                        try
                        {
                            appearance.Font = f;
                            appearance.ForeColor = Color.FromArgb(0, 0, 0xff);
                            base.PaintCell(g, r, appearance, value, isSelected, isLocked, zoomFactor);
                        }
                        finally
                        {
                            appearance.Font = oldFont;
                            f.Dispose();
                        }
                    }
                    else if (DocumentTypeTemp == "IMAGEUSER" || DocumentTypeTemp == "PICTURE")
                    {
                        object data = value;
                        Image image = null;
                        // Null or DBNull paints a blank cell.
                        if (data == null || data == System.DBNull.Value)
                        {
                            base.PaintCell(g, r, appearance, "", isSelected, isLocked, zoomFactor);
                            return;
                        }
                        // A byte array is decoded with Images.GetImage, while an Image or Bitmap
                        // is used directly; any other type leaves image null and paints blank.
                        if (data is byte[])
                        {
                            byte[] bytes = (byte[])data;
                            image = Cyroto.Common.Encoder.Images.GetImage(bytes);
                        }
                        if (data is Image)
                        {
                            image = data as Image;
                        }
                        if (data is Bitmap)
                        {
                            image = data as Bitmap;
                        }
                        if (image == null)
                        {
                            base.PaintCell(g, r, appearance, "", isSelected, isLocked, zoomFactor);
                            return;
                        }
                        float width = image.Width;
                        float height = image.Height;
                        float cellwidth = r.Width;
                        float cellheight = r.Height;
                        float widthtocompare = 0;
                        float heighttocompare = 0;
                        float x, y;
                        // Scales the image to fit the cell at its own aspect ratio and centres it
                        // along the spare axis; the smaller of the two scale ratios wins. For a
                        // 200x100 image in a 100x100 cell, 100/200 = 0.5 is not greater than
                        // 100/100 = 1, so the drawn size is 100 by 100*0.5 = 50, with x at the
                        // left edge and y = top + 25.
                        if (cellwidth / width > cellheight / height)
                        {
                            heighttocompare = cellheight;
                            widthtocompare = width * (cellheight / height);
                            y = r.Top;
                            x = r.Left + (cellwidth - widthtocompare) / 2;
                        }
                        else
                        {
                            widthtocompare = cellwidth;
                            heighttocompare = height * (cellwidth / width);
                            x = r.Left;
                            y = r.Top + (cellheight - heighttocompare) / 2;
                        }
                        RectangleF imagerect = new RectangleF(x, y, widthtocompare, heighttocompare);
                        // Fills the whole cell with the back colour first, so the bands beside the
                        // scaled image do not keep earlier content.
                        using (SolidBrush backBrush = new SolidBrush(appearance.BackColor))
                        {
                            g.FillRectangle(backBrush, r);
                        }
                        g.DrawImage(image, imagerect);
                        if (data is byte[])
                        {
                            image.Dispose();
                        }
                        // The display text becomes a fixed picture label instead of the data's
                        // string.
                        if (value != null)
                        {
                            ValueDisplayText = "图片";
                        }
                    }
                    else if (DocumentTypeTemp == "CURRENCY")
                    {
                        // Null shows an empty cell. Otherwise the string is prefixed with a
                        // symbol: "￥" by default, replaced by a non-empty OPENTYPE from the row
                        // matching TableName and ColumnName. For example, 12.5 becomes "￥12.5"; no
                        // number formatting is applied.
                        string realValueTemp = "";
                        if (value != null)
                        {
                            string stringValue = value.ToString();
                            string currency = "￥";
                            DataRow[] rows = Cyroto.Common.ContextCache.Cache.TableDictionary.Tables[1].Select
                                ("TABLENAME = '" + EscapeFilterValue(TableName) + "' AND COLNAME = '" + EscapeFilterValue(ColumnName) + "'");
                            if (rows.Length > 0)
                            {
                                string c = rows[0]["OPENTYPE"].ToString();
                                if (!string.IsNullOrEmpty(c))
                                {
                                    currency = c;
                                }
                            }

                            realValueTemp = currency + stringValue;
                        }
                        this.ValueDisplayText = realValueTemp;
                        base.PaintCell(g, r, appearance, realValueTemp, isSelected, isLocked, zoomFactor);
                    }
                    else if (DocumentTypeTemp == "BOOL")
                    {
                        // Only "1" after trimming counts as yes; null, "0" or "true" all show the
                        // no text.
                        string realValueTemp = "否";
                        if (value != null)
                        {
                            string stringValue = value.ToString();
                            if (stringValue.Trim() == "1")
                            {
                                realValueTemp = "是";
                            }
                        }
                        this.ValueDisplayText = realValueTemp;
                        base.PaintCell(g, r, appearance, realValueTemp, isSelected, isLocked, zoomFactor);
                    }
                    else if (DocumentTypeTemp == "BIGBINARY")
                    {
                        // Only a non-empty byte array shows the file label; anything else,
                        // including an empty array, paints blank.
                        string realValueTemp = "";
                        if (value != null || value == System.DBNull.Value)
                        {
                            if (value is byte[])
                            {
                                byte[] bytesData = value as byte[];
                                if (bytesData.Length == 0) { }
                                else
                                {
                                    realValueTemp = "文件";
                                }
                            }
                        }
                        this.ValueDisplayText = realValueTemp;
                        base.PaintCell(g, r, appearance, realValueTemp, isSelected, isLocked, zoomFactor);
                    }
                    else if (DocumentTypeTemp == "FINANCE")
                    {
                        // Finance values are drawn as a bitmap that the editor's FinanceCtrl
                        // renders at the cell's size. Without that control, the cell is left
                        // unpainted. The bitmap is disposed right after drawing because a new one
                        // is made on each paint.
                        if (Editor.FinanceCtrl != null)
                        {
                            this.Editor.FinanceCtrl.Value = value;
                            this.Editor.FinanceCtrl.ClientSize = r.Size;
                            Bitmap btp = Editor.FinanceCtrl.Finance_GetImage(r, appearance.BackColor);
                            g.DrawImage(btp, r);
                            btp.Dispose();
                            btp = null;
                        }
                    }
                    else if (DocumentTypeTemp == "DATE")
                    {
                        // The value is parsed with DateTime.Parse under the current culture and
                        // shown as a short date; text that cannot be parsed paints empty rather
                        // than raw.
                        string realValueTemp = "";
                        if (value != null)
                        {
                            string stringValue = value.ToString();
                            try
                            {
                                realValueTemp = DateTime.Parse(stringValue).ToShortDateString();
                            }
                            catch
                            {
                            }
                        }
                        this.ValueDisplayText = realValueTemp;
                        base.PaintCell(g, r, appearance, realValueTemp, isSelected, isLocked, zoomFactor);
                    }
                    else if (DocumentTypeTemp == "DATETIME")
                    {
                        // Same as DATE, but shows the full date and time in the current culture's
                        // format.
                        string realValueTemp = "";
                        if (value != null)
                        {
                            string stringValue = value.ToString();
                            try
                            {
                                realValueTemp = DateTime.Parse(stringValue).ToString();
                            }
                            catch
                            {
                            }
                        }
                        this.ValueDisplayText = realValueTemp;
                        base.PaintCell(g, r, appearance, realValueTemp, isSelected, isLocked, zoomFactor);
                    }
                    else
                    {
                        // Unrecognised display types show the raw value unchanged.
                        base.PaintCell(g, r, appearance, value, isSelected, isLocked, zoomFactor);
                    }
                }
                catch
                {
                    base.PaintCell(g, r, appearance, value, isSelected, isLocked, zoomFactor);
                }
            }
            catch
            {
                base.PaintCell(g, r, appearance, value, isSelected, isLocked, zoomFactor);
            }
        }

        /// <summary>
        /// Adds nothing to the base type's stop-editing behaviour.
        /// </summary>
        public override bool StopEditing()
        {
            return base.StopEditing();
        }
    }
}
