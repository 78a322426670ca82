//模块名： 报表设计器
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Cyroto.Client.Report
{
	/// <summary>
	/// 报表模板设计器窗体
	/// </summary>
	public class frmReportType : frmReportBase
	{
 
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmReportType()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// contextMenuStrip2 and tvMain are not declared in this class. The menu is attached
			// after InitializeComponent so that the controls exist.
			this.tvMain.ContextMenuStrip = contextMenuStrip2;
 		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not during finalization;
			// base disposal always runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// containerControl
			// 
			this.containerControl.Size = new System.Drawing.Size(734, 393);
			// 
			// frmReportType
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(734, 464);
			this.GUID = "AD29A57C-C8E9-4a9a-8E54-D295C8800528";
			this.Name = "frmReportType";
			this.Text = "报表模板设计器";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
