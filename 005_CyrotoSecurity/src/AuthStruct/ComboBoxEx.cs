/*
 * The owner-drawn combo of dlgNodeStyle: each item (ComboBoxExItem) carries a caption, an index
 * into the combo's ImageList and a value object (the shape style); the list draws the image left of
 * the caption.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Security.AuthStruct
{
    /// <summary>
    /// 带图标的下拉框
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        private ImageList m_ImageList;
        /// <summary>
        /// 项图标
        /// </summary>
        public ImageList ImageList
        {
            get { return m_ImageList; }
            set { m_ImageList = value; }
        }

        public ComboBoxEx()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            if (e.Index < 0 || e.Index >= Items.Count) return;
            ComboBoxExItem item = Items[e.Index] as ComboBoxExItem;
            int left = e.Bounds.Left;
            if (item != null && m_ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < m_ImageList.Images.Count)
            {
                m_ImageList.Draw(e.Graphics, left, e.Bounds.Top, item.ImageIndex);
                left += m_ImageList.ImageSize.Width + 2;
            }
            using (Brush brush = new SolidBrush(e.ForeColor))
            {
                e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, brush, left, e.Bounds.Top);
            }
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// 带图标下拉框的项
    /// </summary>
    public class ComboBoxExItem
    {
        public string Text;
        public int ImageIndex;
        /// <summary>
        /// 项对应的值
        /// </summary>
        public object obj;

        public ComboBoxExItem(string Text, int ImageIndex, object obj)
        {
            this.Text = Text;
            this.ImageIndex = ImageIndex;
            this.obj = obj;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
