/*
 * Base of the wizard screens: the form holds one wizard control, MyWizard, filling it; the
 * subclass adds its pages to MyWizard and handles its Finish and Cancel events.
 */
using System.Windows.Forms;
using IS.VELVETO.WinUI.Wizard;

namespace Cyroto.Client.BizUI.UIBase
{
    public partial class WizardBase : FormBase
    {
        /// <summary>
        /// 向导控件
        /// </summary>
        protected WizardControl MyWizard;

        public WizardBase()
        {
            this.MyWizard = new WizardControl();
            this.MyWizard.Dock = DockStyle.Fill;
            this.MyWizard.Name = "MyWizard";
            this.Controls.Add(this.MyWizard);
        }
    }
}
