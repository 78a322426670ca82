/*
 * Turns the shared personnel grid screen into a manager review view: the designer code binds it to
 * the BIZ_PSN_PERFMCMNG table and sets grid options, and OnLoad, after the base load, hands the
 * base class the ordered list of columns to show.
 */
using System;
using System.Collections.Specialized;

namespace Cyroto.Client.PersonPerfmcmng
{
	/// <summary>
	/// 经理考核。
	/// </summary>
	public class PersonPerfmcmngForm : Cyroto.Client.PersonParty.frmPersonParty
	{
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer components; the base call always runs.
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonPerfmcmngForm));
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
			this.pnlViewHost.Controls.Add(this.gridControl1);
			this.pnlViewHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlViewHost.Location = new System.Drawing.Point(154, 0);
			this.pnlViewHost.Size = new System.Drawing.Size(394, 379);
			// 
			// gridControl1
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.LookAndFeel.Style = ((IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle)(((IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Default | IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Style3D) 
				| IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Skin)));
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
			this.styleController1.LookAndFeel.Style = ((IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle)(((IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Default | IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Style3D) 
				| IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Skin)));
			// 
			// containerControl
			// 
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
			// 
			// PersonPerfmcmngForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(702, 450);
			this.GUID = "39e2d6ad-e5c4-4e3e-ba8d-d2ac170ef0bf";
			this.Name = "PersonPerfmcmngForm";
			this.TableName = "BIZ_PSN_PERFMCMNG";
			this.Text = "经理绩效考核";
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
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// 经理考核。
		/// </summary>
		public PersonPerfmcmngForm()
		{
			InitializeComponent();
		}
		protected override void OnLoad(EventArgs e)
		{
			// The base load runs first, so DisplayColumns is assigned after the base screen has
			// loaded.
			base.OnLoad (e);
			// Any exception while building or assigning the list is dropped, so OnLoad still
			// returns normally.
			try
			{
				// Entries are added in the order they are handed to DisplayColumns.
				StringCollection sCollection = new StringCollection();
				sCollection.Add("NAME");
				sCollection.Add("ID");
				sCollection.Add("YEARMONTH");
				sCollection.Add("RECNUM");
				sCollection.Add("ATTITATTEND");
				sCollection.Add("ATTITHELP");
				sCollection.Add("ATTITFREE");
				sCollection.Add("METHODPLAN");
				sCollection.Add("METHODTIME");
				sCollection.Add("METHODVERA");
				sCollection.Add("MANAGEDIMIS");
				sCollection.Add("METHODPROB");
				sCollection.Add("METHODTRAIN");
				sCollection.Add("PROJMANMARKT");
				sCollection.Add("PROGMANCONTR");
				sCollection.Add("PROJMANFEE");
				sCollection.Add("ENGIMANQUAL");
				sCollection.Add("ENGIMANDATA");
				sCollection.Add("ENGIMANSAFE");
				sCollection.Add("ENGIMANWITH");
				sCollection.Add("ENGIHARDSIZE");
				sCollection.Add("ENGILOAD");
				sCollection.Add("COLLIGATE");
				sCollection.Add("BEHAVESHOW");
				sCollection.Add("OTHER");
				sCollection.Add("ENDPOINT");
				this.DisplayColumns = sCollection;
			}
			catch{}
		}
	}
}
