/*
 * Base of the report-tool windows: a dock window whose view panel, pnlViewHost, fills the space
 * between the docked panes; the window puts its editor in that panel.
 */
using System.Windows.Forms;
using Cyroto.Client.BizUI.UIBase;

namespace Cyroto.Client.ReportTools
{
    public class N2DogDockBase : DockBase
    {
        /// <summary>
        /// 视图面板
        /// </summary>
        protected Panel pnlViewHost;

        public N2DogDockBase()
        {
            this.pnlViewHost = new Panel();
            this.pnlViewHost.Dock = DockStyle.Fill;
            this.pnlViewHost.Name = "pnlViewHost";
            this.containerControl.Controls.Add(this.pnlViewHost);
        }
    }
}
