/*
 * Sets up a screen derived from frmPersonParty for the BIZ_DEP_TRAINPLAN table: the constructor
 * runs the designer setup for layout and grid options and selects by the department column, then
 * OnLoad gives the base form a fixed list of column names to show.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.PersonParty;

namespace Cyroto.Client.PersonTrainplan
{
	/// <summary>
	/// PersonTrainplanForm 的摘要说明。
	/// </summary>
	public class PersonTrainplanForm : Cyroto.Client.PersonParty.frmPersonParty
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PersonTrainplanForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			//单位的培训计划：表中无员工列（NAME），按部门（DEPNAME）筛选和预置
			base.SelectByColumn="DEPNAME";
		}


		/// <summary>
		/// OnLoad
		/// </summary>
		/// <param name="e">参数</param>
		protected override void OnLoad(EventArgs e)
		{
			// The base load runs first, so the column list is assigned after its setup.
			base.OnLoad (e);
			// Any exception while building or assigning the list is swallowed, so OnLoad still
			// returns normally.
			try
			{
				//配置显示列
				System.Collections.Specialized.StringCollection sc=new StringCollection();
				sc.Add("ID");
				sc.Add("DEPNAME");
				sc.Add("TRAINCODE");
				sc.Add("TRAINNUM");
				sc.Add("TRAINNAME");
				sc.Add("TRAINPOJ");
				sc.Add("TRAINMODE");
				sc.Add("TRAINSTTS");
				sc.Add("TRAINTYPE");
				sc.Add("FULLTIME");
				sc.Add("TRAINTERM");
				sc.Add("TRAINOBJ");
				sc.Add("REPENDDATE");
				sc.Add("TRAINDEP");
				sc.Add("TRAINEND");
				sc.Add("TRAINBEGIN");
				sc.Add("REPBEGIN");
				sc.Add("TRAINADD");
				sc.Add("TRAINCOST");
				sc.Add("EATSLEEP");
				sc.Add("REPORTER");
				sc.Add("REPDATE");
				sc.Add("APPRODEMAN");
				sc.Add("APPOPINION");
				sc.Add("OTHER");
				sc.Add("PLANNUM");
				sc.Add("TRAINMAN");
				sc.Add("TRAINAID");
				sc.Add("IFEXAM");
				sc.Add("RECNUM");
				this.DisplayColumns=sc;
			}
			catch
			{
			}
		}


		#region 初始化组件
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose; the base class then
			// disposes its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// The grid allows selecting several rows, and its columns are not shrunk to fit the
		/// 394-pixel width.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonTrainplanForm));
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
			this.Panel_Tool.Size = new System.Drawing.Size(150, 353);
			// 
			// Panel_Property
			// 
			this.Panel_Property.Location = new System.Drawing.Point(0, 0);
			this.Panel_Property.Size = new System.Drawing.Size(150, 353);
			// 
			// pnlViewHost
			// 
			this.pnlViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlViewHost.Location = new System.Drawing.Point(154, 0);
			this.pnlViewHost.Size = new System.Drawing.Size(394, 379);
			// 
			// gridControl1
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.gridControl1.Size = new System.Drawing.Size(394, 379);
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
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
			// 
			// PersonTrainplanForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(702, 450);
			this.GUID = "8ce3f444-40cd-4ae0-92b0-c45dba2d67e9";
			this.Name = "PersonTrainplanForm";
			this.TableName = "BIZ_DEP_TRAINPLAN";
			this.Text = "单位培训计划";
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
