/*
 * Reuses the library selection dialog, retitling faTabStripItem2 after base construction has
 * created it.
 */
using Cyroto.Client.BizUI.TreeListEdit;

namespace ManyGridRunTimes
{
    public class SelectDialog:Cyroto.Client.BizUI.TreeListEdit.SelectDialog
    {
        public SelectDialog() : base()
        {
            this.faTabStripItem2.Title = "常用条件";
        }
    }
}
