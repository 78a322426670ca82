/*
 * Sets up a personnel screen for training and examination records. The designer setup binds it to
 * the BIZ_PSN_TRAINEXAM table, sets its title and allows several grid rows to be selected. After
 * the base form loads, OnLoad assigns the ordered list of fields the grid shows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid;
using Cyroto.Client.BizUI;
using Cyroto.Client.PersonParty;
using System.Collections.Specialized;

namespace Cyroto.Client.PsnTrainexam
{
	/// <summary>
	/// 个人
	/// </summary>
	public class PsnTrainexamForm : Cyroto.Client.PersonParty.frmPersonParty
	{
		private System.ComponentModel.IContainer components=null;

		public PsnTrainexamForm()
		{ 
			InitializeComponent();
		}
    
		/// <summary>
		/// 装载
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// The base load runs first, so the column list is assigned only after it.
			base.OnLoad(e);
			//初始数据
			try
			{
				// Fields appear in the order they are added; any exception while building or
				// assigning the list is swallowed, so the load still completes.
				StringCollection cols = new StringCollection();
				cols.Add("NAME");														//姓名
				cols.Add("ID");															//身份证号
				cols.Add("TRAINNAME");											//培训名称
				cols.Add("TRAINTYPE");											//培训类型
				cols.Add("TRAINCHAR");											//培训形式
				cols.Add("BEGINTIME");												//起始时间
				cols.Add("ENDTIME");												//结束时间
				cols.Add("FULLHOUR");												//课时
				cols.Add("TRAINMATTER");											//培训内容
				cols.Add("TRAINDEP");												//培训机构
				cols.Add("IFEXAM");												//是否考核
				cols.Add("EXAMDATE");												//考核日期
				cols.Add("EXAMSCORE");											//考核成绩
				cols.Add("EXAMRESULT");											//考核结果
				cols.Add("IFLICENSE");											//是否颁发证书
				cols.Add("LCSNAME");												//证书名称
				cols.Add("LCSNUM");												//证书编号
				cols.Add("OTHER");												//备注
				cols.Add("RECNUM");												//记录号
				this.DisplayColumns = cols;
			}
			catch{}
		}


		/// <summary>
		/// 释放资源
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned here and stays null, so only the base disposal runs.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PsnTrainexamForm));
			this.pnlViewHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
            this.containerControl.SuspendLayout();
            this.SuspendLayout();
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.gridView1.OptionsSelection.MultiSelect = true;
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
            this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 450);
            this.GUID = "08090590-a9aa-4516-b85c-c54d369b14b6";
            this.Name = "PsnTrainexamForm";
            this.TableName = "BIZ_PSN_TRAINEXAM";
            this.Text = "培训考核记录表";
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
