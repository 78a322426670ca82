/*
 * A cell type whose editor drops down a fixed list (Items); the chosen or typed text is the cell's value.
 * The sheet designers (LayoutBase, CellLoaderUtility) and the SQL formulas set it on cells that take one
 * of a few values.
 */
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;

namespace Cyroto.Client.BizUI
{
    [Serializable]
    public class SpecialComboBoxCellType : TextCellType
    {
        [NonSerialized]
        private ComboBox editor;

        private string[] _Items = new string[0];

        /// <summary>
        /// 下拉选项
        /// </summary>
        public string[] Items
        {
            get { return _Items; }
            set { _Items = value ?? new string[0]; }
        }

        public override Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            if (editor == null)
            {
                editor = new ComboBox();
            }
            editor.Items.Clear();
            editor.Items.AddRange(_Items);
            if (appearance != null)
            {
                editor.Font = appearance.Font ?? Control.DefaultFont;
            }
            return editor;
        }

        public override object GetEditorValue()
        {
            return editor == null ? null : Parse(editor.Text);
        }

        public override void SetEditorValue(object value)
        {
            if (editor != null)
            {
                editor.Text = Format(value);
            }
        }

        public override object Clone()
        {
            SpecialComboBoxCellType c = (SpecialComboBoxCellType)base.Clone();
            c.editor = null;
            return c;
        }
    }
}
