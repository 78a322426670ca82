/*
 * Shows rows of the BIZ_PSN_PERFMCSTF table through the inherited frmPersonParty view, which the
 * designer code sets up as a grid with multi-select and no automatic column widths. After the base
 * load has run, OnLoad builds an ordered list of column names and hands it to the base class as
 * DisplayColumns.
 */
using System;
using System.ComponentModel;

namespace Cyroto.Client.PersonPerfmcstf
{
	/// <summary>
	/// PersonPerfmcstfForm 的摘要说明
	/// </summary>
	public class PersonPerfmcstfForm : Cyroto.Client.PersonParty.frmPersonParty
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PersonPerfmcstfForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			// The base load runs before DisplayColumns is assigned.
			base.OnLoad (e);
			
			try
			{
				// Entries go in the order they are added, from NAME through the POSTSUIT columns
				// to YEARMONTH.
				System.Collections.Specialized.StringCollection col	= new System.Collections.Specialized.StringCollection();
				col.Add("NAME");	//姓名
				col.Add("ID");
				col.Add("RECNUM");	//员工编号
				col.Add("WORKDEEP");	//工作纪律考核
				col.Add("WORKCLEAN");	//作业卫生考核
				col.Add("WORKORDER");	//作业现场秩序考核

				col.Add("SKILLPIC");	//专业技能_指示
				col.Add("SKILLHOLD");	//专业技能_掌握
				col.Add("SKILLCOUNT");	//专业技能_能力
		
				col.Add("MANAGECOACH");	//管理技能_指导
				col.Add("MANAGELOOK");	//管理技能_监督
		
				col.Add("PROGJMQUAL");	//工作完成情况评价_质量
				col.Add("PROGJMDATA");	//工作完成情况评价_数量
				col.Add("PROGJMSAFE");	//工作完成情况评价_安全
		
				col.Add("PROHARDSIZE");	//工作难度_幅度
				col.Add("PROHARDMANY");	//工作难度_繁琐

				col.Add("COLLIGATE");	//组织纪律考核
				col.Add("BEHAVESHOW");	//道德品行考核
		
				col.Add("POSTSUIT1");	//岗位适应度_输煤巡检
				col.Add("POSTSUIT2");	
				col.Add("POSTSUIT3");
				col.Add("POSTSUIT4");
				col.Add("POSTSUIT5");
				col.Add("POSTSUIT6");
				col.Add("POSTSUIT7");
				col.Add("POSTSUIT8");
				col.Add("POSTSUIT9");
				col.Add("POSTSUIT90"); //岗位适应度_检修
				col.Add("POSTSUIT92"); //岗位适应度_
		
		
				col.Add("YEARMONTH");	//考核年月
		
				// If anything above throws, the empty catch leaves DisplayColumns unassigned and
				// loading carries on.
				base.DisplayColumns	= col;
			}
			catch
			{

			}
		}



		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, but base.Dispose
			// always runs.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonPerfmcstfForm));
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
			// PersonPerfmcstfForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(702, 450);
			this.GUID = "c6222d71-76c7-4aa2-aede-3648859d5632";
			this.Name = "PersonPerfmcstfForm";
			this.TableName = "BIZ_PSN_PERFMCSTF";
			this.Text = "员工绩效考核";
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
