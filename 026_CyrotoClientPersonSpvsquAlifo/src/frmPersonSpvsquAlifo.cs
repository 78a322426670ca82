/*
 * Sets up a form derived from frmPersonParty for the BIZ_PSN_SPVSQUALINFO table. Once the base
 * form has loaded, it limits the form to eleven display columns. On disposal it frees its designer
 * components.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Cyroto.Client.PersonParty;

namespace Cyroto.Client.PersonSpvsquAlifo
{
	/// <summary>
	/// 人员监理职业关系基本信息-监理证维护
	/// </summary>
	public class frmPersonSpvsquAlifo : frmPersonParty
	{
		/// <summary>
		/// 必须的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmPersonSpvsquAlifo()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			// The base load runs first, and DisplayColumns is assigned only after it returns.
			base.OnLoad (e);
			try
			{
				// The names are added in this order and handed over as one collection.
				StringCollection names = new StringCollection();
				names.Add("NAME");
				names.Add("ID");
				names.Add("QUALNAME");
				names.Add("OTHER");
				names.Add("QUALMAJOR");
				names.Add("QUALTIME");
				names.Add("QUALDEP");
				names.Add("QUALNUM");
				names.Add("QUALREGADD");
				names.Add("QUALCAPADD");
				names.Add("RECNUM");
				DisplayColumns = names;
			}
			catch
			{}
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only when disposing is true.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPersonSpvsquAlifo));
			this.pnlViewHost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
			this.containerControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel_Tool
			// 
			this.Panel_Tool.Location = new System.Drawing.Point(0, 0);
			this.Panel_Tool.Size = new System.Drawing.Size(109, 289);
			// 
			// Panel_Property
			// 
			this.Panel_Property.Location = new System.Drawing.Point(0, 0);
			this.Panel_Property.Size = new System.Drawing.Size(107, 289);
			// 
			// pnlViewHost
			// 
			this.pnlViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlViewHost.Location = new System.Drawing.Point(113, 0);
			this.pnlViewHost.Size = new System.Drawing.Size(379, 315);
			// 
			// gridControl1
			// 
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.gridControl1.Size = new System.Drawing.Size(379, 315);
			// 
			// gridView1
			// 
			this.gridView1.OptionsSelection.MultiSelect = true;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			// 
			// imlTree
			// 
			this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
			this.imlTree.Images.SetKeyName(0, "1.bmp");
			this.imlTree.Images.SetKeyName(1, "2.bmp");
			this.imlTree.Images.SetKeyName(2, "3.bmp");
			this.imlTree.Images.SetKeyName(3, "Bf9iUz45_Jhix_flbW_4H9g_l3qFenphGIY4.bmp");
			this.imlTree.Images.SetKeyName(4, "BLEWroe9_xnRs_ynKZ_xdmu_loUneSoxZLLX.bmp");
			this.imlTree.Images.SetKeyName(5, "Lp2IyLAc_IQWj_h81m_N6UA_yAhaHuqEmroH.bmp");
			this.imlTree.Images.SetKeyName(6, "LIUuBqYE_bVDA_TqJU_qGy5_TV2vuh6ti5PK.bmp");
			this.imlTree.Images.SetKeyName(7, "UxAjsWW1_HlvI_JZk4_UCw7_WCDkBJnSvbN2.bmp");
			this.imlTree.Images.SetKeyName(8, "Yayw9sLz_DWwI_QyCu_VhTj_OOU6Ta4qbT2Z.bmp");
			// 
			// styleController1
			// 
			this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			// 
			// containerControl
			// 
			this.containerControl.Size = new System.Drawing.Size(603, 315);
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
			// 
			// frmPersonSpvsquAlifo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(603, 386);
			this.GUID = "S34BF5B5-3D19-4B1a-9AA7-CD51C633BF4E";
			this.Name = "frmPersonSpvsquAlifo";
			this.TableName = "BIZ_PSN_SPVSQUALINFO";
			this.Text = "监理资质信息";
			this.Controls.SetChildIndex(this.containerControl, 0);
			this.pnlViewHost.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
			this.containerControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
