/*
 * Tree-and-grid form that only names its view. ViewID returns a fixed identifier, Start hands that
 * identifier to the base form in place of its own arguments, and Dispose releases the designer
 * container before the base form cleans up.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;
using FarPoint.Win.Spread;
using Cyroto.Services;
using Cyroto.Client.Report;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Common.ContextCache;
namespace CALVOZA
{
	public class frmSublistDic : Cyroto.Client.BizUIS.Forms.frmTreeGrid
	{
		private System.ComponentModel.IContainer components = null;
		public frmSublistDic()
		{
			this.GUID ="";
		}

		public override string ViewID
		{
			get
			{
				return "622c5bf8-7ab5-4b43-871e-8853d645744c";
			}
		}

	
		/// <summary>
		/// The args from the caller are ignored; the base form always receives a one-element array
		/// holding ViewID.
		/// </summary>
		public override void Start(object[] args)
		{
			base.Start(new object[]{ViewID});
		}



	

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "frmSublistDic";
		}
		#endregion
	}
}
