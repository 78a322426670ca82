/*
 * A bare dialog form whose only logic is releasing its component container on Dispose.
 */
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Common.Encoder;
using Cyroto.Common.ContextCache;

namespace SheetDesign.Dialog
{
	/// <summary>
	/// 'Dlg'+模型名+程序说明'.cs' :对话框说明
	/// </summary>
	public class DlgSaveTemplet:Form
	{
		/// <summary>
		/// Null until InitializeComponent runs, which is why Dispose checks it before disposing.
		/// </summary>
		private System.ComponentModel.IContainer components =null;
		/// <summary>
		/// 基础模型的构造函数
		/// </summary>
		public DlgSaveTemplet()
		{
			InitializeComponent();
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// 释放所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose call, not during finalization.
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "DlgSaveTemplet";
		}

		#endregion
	}
}

//end
