/*
 * Change-bill dictionary form on frmTreeGrid. The constructor clears the base GUID, and Start
 * passes this form's fixed view identifier to the base.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Cyroto.Common;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Controls;

namespace CALVOZA
{
	/// <summary>
	/// frmChglistDic 的摘要说明。
	/// </summary>
	public class frmChglistDic : frmTreeGrid
	{
		private System.ComponentModel.IContainer components = null;

		public frmChglistDic()
		{
			base.GUID="";
		}

		public override string ViewID
		{
			get
			{
				return "3ca746f6-9033-43a9-9aaf-cf42cc5fbda8";	
			}
		}

		/// <summary>
		/// Any arguments the caller gives are dropped.
		/// </summary>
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
			// The designer container is disposed only on explicit disposal, before the base form
			// releases its own resources.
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
			this.Text = "frmChglistDic";
		}
		#endregion
		#endregion
	}
}
