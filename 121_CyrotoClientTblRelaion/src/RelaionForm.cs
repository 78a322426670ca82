/*
 * Maintains the SYS_TBLRELAION rows that pair two tables and their columns with a join expression.
 * The rows are shown in an editable grid beside a tree of system tables and fields. OnLoad loads
 * the UI and sets the sort column. BindGrid narrows the visible columns and attaches button
 * editors whose clicks open QueryForm through SetRef. Double-clicking a tree node writes a table
 * or field name into the focused row, depending on the node type and the focused column. ShowAdd
 * inserts a stamped row through the service and rebinds, while the other toolbar buttons call
 * handlers inherited from ListMainForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using IS.VELVETO.WinUI.DataExpress.LookAndFeel;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using IS.VELVETO.WinUI.DataExpress.Editors.Controls;
using IS.VELVETO.WinUI.DataExpress.Editors.Repository;

using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Common.ContextCache;
using Cyroto.Services;
using Cyroto.Common.BizCommon;




namespace Cyroto.Client.TblRelaion
{
	/// <summary>
	/// Summary description for RelaionForm.
	/// </summary>
	public class RelaionForm : Cyroto.Client.BizUI.TreeListEdit.ListMainForm
	{
		/// <summary>
		/// Button editor for the EXPRESSION column; like the two below, it is created once per form
		/// and reattached on every BindGrid.
		/// </summary>
		private RepositoryItemButtonEdit t = new RepositoryItemButtonEdit();
		private RepositoryItemButtonEdit tFirstTable = new RepositoryItemButtonEdit();
		private RepositoryItemButtonEdit tSecondTable = new RepositoryItemButtonEdit();
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public RelaionForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}





		/// <summary>
		/// Builds the toolbar in groups: add/edit/delete, save list data, show all and query, then
		/// Excel export and close. The closing loop makes white transparent for every item on the
		/// strip, including any placed there before this method ran.
		/// </summary>
		public override void LoadToolBar()
		{

			//添加、修改、删除
			ToolStripSeparator toolStripSeparator1=new ToolStripSeparator();
			ToolStripButton btnAdd=new ToolStripButton(TreeMainFormResources.New);
			btnAdd.ToolTipText="添加";
			btnAdd.Text="添加";
			btnAdd.Click+=new EventHandler(this.add_Click);
			this.MyToolStrip.Items.Add(btnAdd);
			ToolStripButton btnEdit=new ToolStripButton(TreeMainFormResources.Update);
			btnEdit.ToolTipText="修改";
			btnEdit.Text="修改";
			btnEdit.Click+=new EventHandler(this.update_Click);
			this.MyToolStrip.Items.Add(btnEdit);			
			ToolStripButton btnDelete=new ToolStripButton(TreeMainFormResources.Delete);
			btnDelete.ToolTipText="删除";
			btnDelete.Text="删除";
			btnDelete.Click+=new EventHandler(this.delete_Click);
			this.MyToolStrip.Items.Add(btnDelete);

			//保存列表数据
			this.MyToolStrip.Items.Add(new ToolStripSeparator());
			ToolStripButton btnSaveData=new ToolStripButton(TreeMainFormResources.SaveData);
			btnSaveData.ToolTipText="保存列表数据";
			btnSaveData.Text="保存列表数据";
			btnSaveData.Click+=new EventHandler(this.saveData_Click);
			this.MyToolStrip.Items.Add(btnSaveData);


			//显示全部数据,查询
			this.MyToolStrip.Items.Add(new ToolStripSeparator());
			ToolStripButton btnLoadAll=new ToolStripButton(TreeMainFormResources.LoadAll);
			btnLoadAll.ToolTipText="显示全部数据";
			btnLoadAll.Text="显示全部数据";			
			btnLoadAll.Click+=new EventHandler(this.loadall_Click);			
			this.MyToolStrip.Items.Add(btnLoadAll);
			
			ToolStripButton btnSelect=new ToolStripButton(TreeMainFormResources.Select);
			btnSelect.ToolTipText="查询";
			btnSelect.Text="查询";
			btnSelect.Click+=new EventHandler(this.select_Click);
			this.MyToolStrip.Items.Add(btnSelect);

			//导出到Excel
			this.MyToolStrip.Items.Add(new ToolStripSeparator());
			ToolStripButton btnExcel=new ToolStripButton(TreeMainFormResources.ExpandToExcell);
			btnExcel.ToolTipText="导出到Excel";
			btnExcel.Text="导出到Excel";
			btnExcel.Click+=new EventHandler(this.export_Click);
			this.MyToolStrip.Items.Add(btnExcel);

			//关闭窗体
			ToolStripButton btnClose=new ToolStripButton(TreeMainFormResources.Close);
			btnClose.ToolTipText="关闭窗体";
			btnClose.Text="关闭窗体";
			btnClose.Click+=new EventHandler(this.close_Click);
			this.MyToolStrip.Items.Add(btnClose);

			//设置图标默认的透明颜色
			foreach(ToolStripItem t in this.MyToolStrip.Items)
				t.ImageTransparentColor=Color.White;
		}


		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			LoadUI();



			// Sorts by the SCTS column that ShowAdd stamps with the insert time, qualified by the
			// TableName set in InitializeComponent, giving "SYS_TBLRELAION.SCTS".
			this.OrderByColumn=TableName+".SCTS";
		}
		public override void BindGrid()
		{
			base.BindGrid();
			Conceal();

			gridView1.Columns["EXPRESSION"].ColumnEdit=t;
			gridView1.Columns["FIRSTTBL"].ColumnEdit=tFirstTable;
			gridView1.Columns["SECONDTBL"].ColumnEdit=tSecondTable;

			// Removing each handler before adding it keeps exactly one subscription per editor,
			// because BindGrid runs again after every ShowAdd; without it one click would open the
			// dialog once for each earlier bind.
			t.ButtonClick-=new ButtonPressedEventHandler(this.t_ButtonClick); 
			tFirstTable.ButtonClick-=new ButtonPressedEventHandler(this.tFirstTable_ButtonClick); 
			tSecondTable.ButtonClick-=new ButtonPressedEventHandler(this.tSecondTable_ButtonClick); 

			t.ButtonClick+=new ButtonPressedEventHandler(this.t_ButtonClick); 
			tFirstTable.ButtonClick+=new ButtonPressedEventHandler(this.tFirstTable_ButtonClick); 
			tSecondTable.ButtonClick+=new ButtonPressedEventHandler(this.tSecondTable_ButtonClick); 
			
		}

		private void tSecondTable_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			SetRef("SECONDTBL");
		}

		private void tFirstTable_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			SetRef("FIRSTTBL");
		}

		private void t_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			SetRef("EXPRESSION");
		}

		public override void LoadLeftTree()
		{
			// Fills treeView1 with the system tree; the double-click handler attached below is how
			// tree nodes reach the grid.
			base.LoadLeftTree();
			BizTrees myBizTrees=new BizTrees();

			myBizTrees.GetSystemTree(treeView1, true);

			treeView1.NodeMouseDoubleClick+=new TreeNodeMouseClickEventHandler(treeView1_NodeMouseDoubleClick);
		}

		/// <summary>
		/// Hides every column of the cached table at index 11 except FIRSTTBL, FIRSTTBLCOL,
		/// SECONDTBL, SECONDTBLCOL and EXPRESSION by setting both MinWidth and Width to 0. The name
		/// test is case-insensitive through ToUpper, while the grid lookup uses the name exactly as
		/// cached.
		/// </summary>
		private void Conceal()
		{
			DataTable dtbl=Cache.TableDictionary.Tables[11];

			for(int i=0;i<dtbl.Columns.Count;i++)
			{
				if(dtbl.Columns[i].ColumnName.ToUpper()!="FIRSTTBL" && dtbl.Columns[i].ColumnName.ToUpper()!="FIRSTTBLCOL" && dtbl.Columns[i].ColumnName.ToUpper()!="SECONDTBL" && dtbl.Columns[i].ColumnName.ToUpper()!="SECONDTBLCOL" && dtbl.Columns[i].ColumnName.ToUpper()!="EXPRESSION")
				{
					gridView1.Columns[dtbl.Columns[i].ColumnName].MinWidth=0;
					gridView1.Columns[dtbl.Columns[i].ColumnName].Width=0;
				}
			}	
		}




		/// <summary>
		/// Shows QueryForm modally and, on OK, writes its Str into the column named Ref of the
		/// focused row. Cancelling, or confirming with empty text, leaves the cell as it was. The
		/// change goes only into the bound DataRow; nothing is sent to the service here.
		/// </summary>
		public void SetRef(string Ref)
		{
			QueryForm myQueryForm=new QueryForm();
			myQueryForm.ShowDialog();

			if(myQueryForm.DialogResult!=DialogResult.OK)
			{
				myQueryForm.Dispose();
				return;
			}

			int rowHandle=gridView1.FocusedRowHandle;
			DataRow dRow=gridView1.GetDataRow(rowHandle);


			if(myQueryForm.Str!="")
			{
				dRow[Ref]=myQueryForm.Str;
			}
			myQueryForm.Dispose();
		}

		/// <summary>
		/// Loads every SYS_TBLRELAION row through the service and appends one row with a new Guid
		/// ID, the current time in SCTS and the logged-in user in SCUS. It then sends the whole
		/// table back through Update and rebinds. Any exception ends the method with no message and
		/// no rebind.
		/// </summary>
		public override void ShowAdd()
		{
			try
			{
				DataTable dt=Agent.CallService("Cyroto.BO.LoginBO.dll",
					"GetDataTable",
					new object [] {"select * from SYS_TBLRELAION"}) as DataTable;


				DataRow dr;
				dr=dt.NewRow();
				dr["ID"]=System.Guid.NewGuid();
				dr["SCTS"]=System.DateTime.Now;
				dr["SCUS"]=ClientLoginInfos.ClientLoginInfo.UserName;
				dt.Rows.Add(dr);

				Agent.CallService("Cyroto.BO.LoginBO.dll",
					"Update",
					new object [] {dt});

				BindGrid();
			}
			catch(Exception)
			{
			}
		}


		private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{

			try
			{
				// Node kinds come from Selection.TypeFlag: top and type-group nodes are ignored,
				// while table nodes and field nodes fill different columns. Any exception, such as
				// a node without a Selection tag, is caught and discarded.
				Selection selection=(Selection)treeView1.SelectedNode.Tag;
				string n=selection.Text;

				if(gridView1.FocusedValue==null)
				{
					FrameManager.ShowInformation("未选中右边数据,不能进行修改！");
					return;
				}

				if(selection.TypeFlag=="@TOPNODE" || selection.TypeFlag=="@TYPETREE")
				{
					return;
				}


				if(selection.TypeFlag=="@TABLENAME")
				{
					// For a table node the focused column handle must be 2, 4 or 5. The name goes
					// into that column, and the next column, read as the former value, is checked
					// against the new table's child nodes.
					int rowHandle=gridView1.FocusedRowHandle;
					int curcol=gridView1.FocusedColumn.AbsoluteIndex;
					if(curcol!=2 && curcol!=4 && curcol!=5)
					{
						FrameManager.ShowInformation("列选择错误,不能进行修改！");
						return;
					}

					DataRow dRow=gridView1.GetDataRow(rowHandle);
					dRow[curcol]=n;
				
					string strNode=dRow[curcol+1].ToString();//以前的表节点值
					// Each non-matching child clears the next column, but the first match restores
					// the old value and stops the loop. For example, with old value "CODE" and
					// children NAME and CODE, the column is cleared at NAME and set back at CODE.
					// With no children it stays unchanged.
					for(int i=0;i<treeView1.SelectedNode.Nodes.Count;i++)
					{
						Selection sTemp=(Selection)treeView1.SelectedNode.Nodes[i].Tag;
						string ssName=sTemp.Text;
						if(ssName==strNode)
						{	
							dRow[curcol+1]=strNode;
							break;
						}
						else
						{
							dRow[curcol+1]=null;
						}
					}
				}
				else if(selection.TypeFlag=="@TREENODE")
				{
					Selection selection2=(Selection)treeView1.SelectedNode.Parent.Tag;
					string ns=selection2.Text;

					// For a field node the column must be 1, 3 or 5. The field name goes into
					// it and the parent node's table name into the column to its left; for
					// example, with column 3 focused, column 3 gets the field and column 2 the
					// table.
					int rowHandle=gridView1.FocusedRowHandle;
					int curcol=gridView1.FocusedColumn.AbsoluteIndex;
					if(curcol!=1 && curcol!=3 && curcol!=5)
					{
						FrameManager.ShowInformation("列选择错误,不能进行修改！");
						return;
					}

					DataRow dRow=gridView1.GetDataRow(rowHandle);
					dRow[curcol]=n;
					dRow[curcol-1]=ns;

				}

			}
			catch{}



		}




		private void RelaionForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			int tableID=BizCommon.GetCurTable("SYS_TBLRELAION");
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the inherited grid, panels and tree image list, and wires FormClosed. It also
		/// sets the caption and sets TableName to SYS_TBLRELAION, which OnLoad uses to build the
		/// sort column, and clears SelectByColumn, so a double-click on the tree fills the focused row
		/// and does not filter the grid.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(RelaionForm));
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
			this.styleController1.LookAndFeel.Style=LookAndFeelStyle.Office2003;
			// 
			// panel1
			// 
			this.panel1.Size=new System.Drawing.Size(538, 369);
			// 
			// gridControl1
			// 
			this.gridControl1.EmbeddedNavigator.Name="";
			this.gridControl1.LookAndFeel.Style=LookAndFeelStyle.Office2003;
			this.gridControl1.Size=new System.Drawing.Size(538, 369);
			// 
			// gridView1
			// 
			this.gridView1.OptionsSelection.MultiSelect=true;
			// 
			// pnlViewHost
			// 
			this.pnlViewHost.Size=new System.Drawing.Size(538, 369);
			// 
			// Panel_Tool
			// 
			this.Panel_Tool.Size=new System.Drawing.Size(150, 343);
			// 
			// imlTree
			// 
			this.imlTree.ImageStream=((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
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
			// containerControl
			// 
			this.containerControl.Size=new System.Drawing.Size(692, 369);
			this.containerControl.Controls.SetChildIndex(this.Panel_Property, 0);
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
			// 
			// RelaionForm
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(692, 440);
			this.GUID="ecc04158-dae5-479d-b297-b3c5c4123c4f";
			this.Name="RelaionForm";
			this.SelectByColumn="";
			this.TableName="SYS_TBLRELAION";
			this.Text="业务表关系表";
			this.FormClosed+=new System.Windows.Forms.FormClosedEventHandler(this.RelaionForm_FormClosed);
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


	}
}
