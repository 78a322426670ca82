/*
 * The cell type of a reference cell: the cell keeps the code picked and shows its text. Its editor is
 * a text with a "..." button; the button opens the reference browser the cell was made with (a form
 * that is an IRefBrowser), or else a frmRefBrowser over RefExpression, and on OK takes refCol as the
 * value and refDisp as its text, which CacheTbl keeps (code -> text) for drawing the cell.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid;

namespace Cyroto.Client.BizUI
{
    /// <summary>
    /// 参照录入单元格类型
    /// </summary>
    [Serializable]
    public class InputRefCellType : TextCellType
    {
        [NonSerialized]
        private IRefBrowser browser;
        [NonSerialized]
        private Panel editor;
        [NonSerialized]
        private TextBox text;
        private object value;

        public InputRefCellType()
        {
        }

        public InputRefCellType(IRefBrowser Browser)
        {
            browser = Browser;
        }

        /// <summary>
        /// 参照表达式
        /// </summary>
        public string RefExpression { get; set; } = "";

        /// <summary>
        /// 参照值的显示文本（代码 -> 文本）
        /// </summary>
        public Hashtable CacheTbl { get; set; } = new Hashtable();

        /// <summary>
        /// 单元格所对应的表格视图
        /// </summary>
        public GridView ImgView { get; set; }

        public override string Format(object value)
        {
            string code = base.Format(value);
            return CacheTbl != null && CacheTbl.ContainsKey(code) ? Convert.ToString(CacheTbl[code]) : code;
        }

        public override Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            if (editor == null)
            {
                editor = new Panel();
                text = new TextBox { ReadOnly = true, BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
                Button button = new Button { Text = "...", Width = 22, Dock = DockStyle.Right };
                button.Click += delegate { Browse(); };
                editor.Controls.Add(text);
                editor.Controls.Add(button);
            }
            if (appearance != null) text.Font = appearance.Font ?? Control.DefaultFont;
            return editor;
        }

        public override object GetEditorValue()
        {
            return value;
        }

        public override void SetEditorValue(object value)
        {
            this.value = value;
            if (text != null) text.Text = Format(value);
        }

        // opens the reference browser and takes the code picked
        private void Browse()
        {
            string code, disp;
            Form form = browser as Form;
            if (form != null)
            {
                if (form.ShowDialog() != DialogResult.OK) return;
                code = browser.refCol;
                disp = browser.refDisp;
            }
            else
            {
                frmRefBrowser f = new frmRefBrowser(RefExpression);
                if (f.ShowDialog() != DialogResult.OK) return;
                code = f.refCol;
                disp = f.refDisp;
            }
            if (CacheTbl != null && !string.IsNullOrEmpty(disp)) CacheTbl[code ?? ""] = disp;
            SetEditorValue(code);
        }

        public override object Clone()
        {
            InputRefCellType c = (InputRefCellType)base.Clone();
            c.editor = null;
            c.text = null;
            return c;
        }
    }
}
