/*
 * An item of the part's combo boxes: it carries a Selection and shows its Description.
 */
using Cyroto.Client;

namespace WelnoZo.FormFold
{
    public class cmbItem
    {
        private Selection _SelItem;
        /// <summary>
        /// 对应的选择项
        /// </summary>
        public Selection SelItem
        {
            get { return _SelItem; }
            set { _SelItem = value; }
        }

        public override string ToString()
        {
            return _SelItem == null ? "" : _SelItem.Description;
        }
    }
}
