/*
 * Report runner form that inherits Cyroto.Client.ReportRun.frmReportRun and clears the base GUID in
 * its constructor. When a report is to be edited, it opens a non-modal frmReportEdit for the given
 * ID, with 1 as the second argument.
 */
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client.ReportRun;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Controls;

using CellRunTime;
using ManyGridRunTime;

namespace CALVOZA
{
	/// <summary>
	/// frmReportRun 的摘要说明。
	/// </summary>
	public class frmReportRun : Cyroto.Client.ReportRun.frmReportRun
	{
		private System.ComponentModel.IContainer components = null;

		public frmReportRun()
		{
			base.GUID="";		
		}

		/// <summary>
		/// Show returns at once, so the runner stays usable while the editor is open.
		/// </summary>
		protected override void ShowReportEdit(string in_ID)
		{
			 Cyroto.Client.Report.frmReportEdit frm= new Cyroto.Client.Report.frmReportEdit(in_ID,1);
			frm.Show();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "frmReportRun";
		}
		#endregion
		#endregion
	}
}
