/*
 * Putting a page at a given place in the tab strip and asking whether a page is in it.
 */
using System.Collections;

namespace Cyroto.Client.Controls.Tab
{
    public partial class FATabStripItemCollection
    {
        public void Insert(int index, FATabStripItem item)
        {
            List.Insert(index, item);
        }

        public bool Contains(FATabStripItem item)
        {
            return List.Contains(item);
        }
    }
}
