/*
 * A list view that can bring an item's rectangle or a whole group into view.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Controls
{
    public partial class CyrotoListView : ListView
    {
        /// <summary>
        /// 双击激活项
        /// </summary>
        public bool DoubleClickActivation
        {
            get { return Activation == ItemActivation.Standard; }
            set { Activation = value ? ItemActivation.Standard : ItemActivation.OneClick; }
        }

        /// <summary>
        /// 滚动到占着该矩形的项
        /// </summary>
        public void ScrollToItem(Rectangle rect)
        {
            foreach (ListViewItem item in Items)
            {
                if (item.Bounds == rect)
                {
                    item.EnsureVisible();
                    return;
                }
            }
        }

        /// <summary>
        /// 把第groupIndex组滚动到可见
        /// </summary>
        public void EnsureVisible1(int groupIndex)
        {
            ListViewGroup group = Groups[groupIndex];
            if (group.Items.Count == 0) return;
            group.Items[group.Items.Count - 1].EnsureVisible();
            group.Items[0].EnsureVisible();
        }
    }
}
