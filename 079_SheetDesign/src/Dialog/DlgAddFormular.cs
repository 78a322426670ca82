/*
 * Asks for one cell formula; the caller reads it from txtFormular after OK.
 */
using System.Windows.Forms;

namespace SheetDesign.Dialog
{
	/// <summary>
	/// 添加公式对话框
	/// </summary>
	public class DlgAddFormular : Form
	{
		/// <summary>
		/// Public so the caller reads the formula after OK; the dialog neither checks nor trims the
		/// text, and may return it empty.
		/// </summary>
		public TextBox txtFormular;
		private Button btnOK;
		private Button btnCancel;

		public DlgAddFormular()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.txtFormular = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.txtFormular.Location = new System.Drawing.Point(12, 12);
			this.txtFormular.Size = new System.Drawing.Size(360, 21);
			this.btnOK.Location = new System.Drawing.Point(216, 44);
			this.btnOK.Text = "确定";
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnCancel.Location = new System.Drawing.Point(297, 44);
			this.btnCancel.Text = "取消";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 79);
			this.Controls.Add(this.txtFormular);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "添加公式";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
