/*
 * Fills the inherited left panel with tree tabs above and data tabs below, then forces every tab
 * page to fill its tab control.
 */
using System;
using System.Windows.Forms;

namespace Cyroto.Norm.UniversalNorm
{
    public partial class ContainerWithSelector : SplitContainerBase
    {
        public ContainerWithSelector()
        {
            try
            {
                InitializeComponent();
            }
            catch
            {
            }
            this.tabPage_ActiveTreePage.Dock = DockStyle.Fill;
            this.TabPage_ComboData.Dock = DockStyle.Fill;
            this.TabPage_DetailData.Dock = DockStyle.Fill;
            this.tabPage_NaveTreePage.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Empty by default and wired to TabControl_Trees' TabChanged; overriding it lets a derived
        /// layout react to tree tab switches.
        /// </summary>
        protected virtual void TabControl_Trees_TabChanged(object sender, EventArgs e)
        {
        }
    }
}
