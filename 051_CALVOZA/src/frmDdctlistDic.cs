/*
 * Tree-and-grid form for a bill dictionary. The constructor clears the base GUID, and Start
 * ignores its arguments and starts the base frmTreeGrid with this form's fixed view identifier.
 * The designer container is disposed along with the form.
 */
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;

namespace CALVOZA
{
	/// <summary>
	/// frmDdctlistDic 的摘要说明。
	/// </summary>
	public class frmDdctlistDic : frmTreeGrid
	{
		private System.ComponentModel.IContainer components = null;

		public frmDdctlistDic()
		{
			base.GUID="";
		}

		public override string ViewID
		{
			get
			{
				return "8b2113fd-6a68-4d57-9104-0aafcc4899bb";	
			}
		}

		public override void Start(params object[] args)
		{
			base.Start(new object[] { ViewID });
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
			this.Text = "frmDdctlistDic";
		}
		#endregion
		#endregion

	}
}
