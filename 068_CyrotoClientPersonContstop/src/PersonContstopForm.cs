/*
 * Shows the BIZ_PSN_CONTSTOP table in the grid inherited from the base form. InitializeComponent
 * sets the table name and the grid's layout. When the form loads, the base load runs first, and
 * then the list of column names is set and the first grid column's options are changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;


using IS.VELVETO.WinUI;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;

using Cyroto.Client.BizUI;

namespace Cyroto.Client.PersonContstop
 {
	 public class PersonContstopForm : Cyroto.Client.PersonParty.frmPersonParty 	{
		 private System.ComponentModel.IContainer components = null;

		 public PersonContstopForm()
		 {
			 InitializeComponent();
		 }

		 protected override  void OnLoad(System.EventArgs e)
		 {
			 // The base load runs before the column list is assigned, so this screen's list is the
			 // one left in place.
			 base.OnLoad (e);
			 this.DisplayColumns = new StringCollection()
				 {
					"NAME",
					"ID",
					"CONTNUM",
					"CONTSTOPUP",
					"CONTUPDATE",
					"CONTUPREAS",
					"CONTENDDATE",
					"CONTENDRESULT",
					"CONTENDPROCE",
					"OTHER",
					"RECNUM"

				 };
			this.gridView1.Columns[0].Options=(ColumnOptions)160;
		 }
		 protected override void Dispose( bool disposing )
		 {
			 if ( disposing )
			 {
				 if (components != null) 
				 {
					 components.Dispose();
				 }
			 }
			 // The designer components are released before the base form disposes its own
			 // controls.
			 base.Dispose( disposing );
		 }

		#region 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonContstopForm));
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
			this.gridControl1.LookAndFeel.Style = (IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle)3;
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
			this.styleController1.LookAndFeel.Style = (IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle)3;
			// 
			// containerControl
			// 
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
			// 
			// PersonContstopForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(702, 450);
			this.GUID = "b4d5288e-85b5-48a6-b78d-c2672b486c4f";
			this.Name = "PersonContstopForm";
			this.TableName = "BIZ_PSN_CONTSTOP";
			this.Text = "劳动合同终止";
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
