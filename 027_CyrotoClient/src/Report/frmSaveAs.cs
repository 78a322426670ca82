/*
 * The save-as dialog of the report editor: the naming dialog's name and code, plus the type code
 * the copy of the report is filed under.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cyroto.Client.Report
{
    /// <summary>
    /// 报表另存为
    /// </summary>
    public class frmSaveAs : frmRptName
    {
        private readonly TextBox txtTypeCode = new TextBox();

        public frmSaveAs()
        {
            Label label3 = new Label();
            label3.AutoSize = true;
            label3.Location = new Point(29, 68);
            label3.Text = "类别编码";
            this.txtTypeCode.Location = new Point(92, 65);
            this.txtTypeCode.Size = new Size(274, 21);
            this.pnPath.Top = 93;
            this.btnOK.Top = this.btnCancel.Top = 103;
            this.ClientSize = new Size(377, 133);
            this.Controls.Add(label3);
            this.Controls.Add(this.txtTypeCode);
            this.Text = "另存为";
        }

        /// <summary>
        /// 类别编码
        /// </summary>
        public string TypeCode
        {
            get { return this.txtTypeCode.Text; }
            set { this.txtTypeCode.Text = value; }
        }
    }
}
