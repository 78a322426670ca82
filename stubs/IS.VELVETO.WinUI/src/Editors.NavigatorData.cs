// Stands in for the outside library IS.VELVETO.WinUI (IS.VELVETO.WinUI.DataExpress.Editors): the page size
// and the position manager a navigator's buttons expose, as the norm runtimes (042) use them.
using System.Windows.Forms;

namespace IS.VELVETO.WinUI.DataExpress.Editors
{
    public partial class NavigatorButtons
    {
        private int pageRecordCount = 10;

        /// <summary>Records a page button moves.</summary>
        public int PageRecordCount
        {
            get { return pageRecordCount; }
            set { pageRecordCount = value; }
        }

        /// <summary>Position manager of the data the owning navigator moves over (null when it has none).</summary>
        public CurrencyManager CurrencyManager
        {
            get
            {
                ControlNavigator owner = First.Face.Parent as ControlNavigator;
                return owner == null ? null : owner.DataManager;
            }
        }
    }

    public partial class ControlNavigator
    {
        /// <summary>Position manager of the navigator's data; data navigators give theirs.</summary>
        protected internal virtual CurrencyManager DataManager
        {
            get { return null; }
        }
    }
}
