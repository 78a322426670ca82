/*
 * Maintains the BIZ_CDR_ORGINFO table through the inherited tree-and-grid list form. On load it
 * sets the grid's key and display columns, and the left tree is filled from the CODE hierarchy.
 * Double-clicking a node filters the grid to codes that start with that node's code. Every list
 * fetch drops rows whose SCSV is 1. Adding from a selected node pre-fills the next code and the
 * node's description, and without one the add dialog opens empty.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.LookAndFeel;
using IS.VELVETO.WinUI.DataExpress.Common;
using IS.VELVETO.WinUI.DataExpress.Editors;
using System.Data;
using System.Collections.Specialized;
using Cyroto.Common.BizCommon;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUI.TreeListEdit;

namespace Cyroto.Client.DOC.UnitsInfo
{
	public class FormUnitsInfo : Cyroto.Client.BizUI.TreeListEdit.ListMainForm
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		

		public FormUnitsInfo()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		public override DataTable GetListData()
		{
			DataTable dt = base.GetListData();
			if(dt == null) return null;
			// Rows with SCSV equal to 1 are the ones removed below.
			DataRow[] notDeletedRow = dt.Select("SCSV=1");
			if(notDeletedRow.Length > 0)
			{
				for(int i = notDeletedRow.Length - 1;i >=0;i--)
				{
					// Select is re-run after each delete because deleted rows drop out of its
					// result, so walking down from the end always hits the last remaining flagged
					// row; with three rows, i=2 deletes the third of three and i=0 the only one
					// left.
					dt.Select("SCSV=1")[i].Delete();
				}
				// Commits the deletions so the rows leave the table.
				dt.AcceptChanges();
			}
			return dt;
		}

		public override void ShowAdd()
		{
			if(this.ClickedNode!=null)
			{
				Selection selection = this.ClickedNode.Tag as Selection;
				// A clicked node without a Selection tag opens no form.
				if(selection!=null)
				{
					Cyroto.Client.BizUI.TreeListEdit.FrmInsertOrUpdate form=new FrmInsertOrUpdate(selection.Code);
					form.TableName="BIZ_CDR_ORGINFO";
					Hashtable ht=new Hashtable(); 
					string codeColumnName=BizCommon.GetCodeColumnName("BIZ_CDR_ORGINFO");
					bool isAll=false;
					// The next free code under the node's code, paired below with the node's
					// description as the select-by column's initial values.
					string nextCode=BizCommon.GetCodeColNextCode("BIZ_CDR_ORGINFO","CODE",selection.Code,ref isAll); 
					ht.Add(_selectByColumn,new String[]{nextCode,selection.Description});
					form.InitColums=ht;
					if(_haveUpLevelCode)
					{
						form.UpLevelCode=selection.Code;
					}
					_addForm=form;
					Cyroto.Client.BizUI.TreeListEdit.AddOrUpdateEventArgs e1=new AddOrUpdateEventArgs();
					e1.Form=form;
					// InitAddForm runs before the modal dialog opens and AddFormClosed after it
					// returns.
					InitAddForm(this,e1);
					form.ShowDialog();
					AddFormClosed(form,e1);
				}
			}else{
                Cyroto.Client.BizUI.TreeListEdit.FrmInsertOrUpdate form=new FrmInsertOrUpdate(""); 
				form.TableName="BIZ_CDR_ORGINFO";
				_addForm=form;
				Cyroto.Client.BizUI.TreeListEdit.AddOrUpdateEventArgs e1=new AddOrUpdateEventArgs();
				e1.Form=form;
				InitAddForm(this,e1);
				form.ShowDialog();
				AddFormClosed(form,e1); 
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			LoadUI();
			this.SelectByColumn="CODE";
			this.DisplayColumns=new System.Collections.Specialized.StringCollection{"ID","CODE","DEPNAME","DEPTYPE","PRINCIPAL","LINKMAN","ADDRESS","POSTCODE","OFFICEPHONE","HANDSET","OFFICEFAX","EXPLAIN","SCUS","SCST","SCSV","OTHER"}; 
 
		}
		
		public override void LoadLeftTree()
		{
			 base.LoadLeftTree(); 

		 	BizTrees bt=new BizTrees(); 

		 	bt.IsDispWorkList=true;
		 	bt.IsDispWorkListList=true;
		 	bt.GetCodeStrucTree(this.treeView1,"BIZ_CDR_ORGINFO","CODE","DEPNAME");
			
			this.gridControl1.UseEmbeddedNavigator = false;
		}
		

		public override void treeView1_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			System.Windows.Forms.TreeNode tn=e.Node;
			if(tn!=null) 
			{
				Selection sc=tn.Tag as Selection;
				if(sc!=null)
				{
					string code=sc.Code;
					if(code!=null && code.Length>0)
					{
						
						if(_selectByColumn!=null)
						{
							// Prefix match with single quotes doubled, so code 01 gives like
							// '01%'.
							this.Where=" "+_selectByColumn+" like '"+code.Replace("'","''")+"%'";

							this.BindGrid();
	
						}

					}

				}

			}

		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUnitsInfo));
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.pnlViewHost.SuspendLayout();
			this.containerControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// styleController1
			// 
			this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(548, 379);
			// 
			// gridControl1
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.gridControl1.Size = new System.Drawing.Size(548, 379);
			// 
			// gridView1
			// 
			this.gridView1.OptionsSelection.MultiSelect = true;
			// 
			// pnlViewHost
			// 
			this.pnlViewHost.Size = new System.Drawing.Size(548, 379);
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
			// FormUnitsInfo
			// 
			this.containerControl.Controls.SetChildIndex(this.Panel_Property, 0);
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(702, 450);
			this.GUID = "FA70B939-BCF3-4cc5-B69E-4ED33DE25881";
			this.Name = "FormUnitsInfo";
			this.SelectByColumn = "CODE";
			this.TableName = "BIZ_CDR_ORGINFO";
			this.Text = "单位部门信息";
			this.Controls.SetChildIndex(this.containerControl, 0);
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.pnlViewHost.ResumeLayout(false);
			this.containerControl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
