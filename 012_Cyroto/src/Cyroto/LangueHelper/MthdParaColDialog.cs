/*
 * Presets the inherited ColumnsTreeDialog's type flag and description for indicator columns when
 * constructed, and swallows any exception those setters throw.
 */
namespace Cyroto.LangueHelper
{
    using System.Drawing;
    using System.Windows.Forms;
    using Cyroto.Client.NewBizUIS;

    public class MthdParaColDialog : ColumnsTreeDialog
    {
        public MthdParaColDialog()
        {
            try
            {
                this.TypeFlag = "@COLUMNS";
                this.TypeFlagDesc = "指标项";
            }
            catch
            {
            }
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.ClientSize = new Size(0x1d0, 0x126);
            base.Name = "MthdParaColDialog";
            base.StartPosition = FormStartPosition.CenterParent;
            base.ResumeLayout(false);
        }
    }
}
