/*
 * Shows staff records in a grid that is filtered through a tree of departments and people on the
 * left. Double-clicking a tree node checks its code against the code-level rules of the table
 * named by the top node, then builds a Where clause and rebinds the grid. Deleting a row first
 * asks a remote service whether the person has linked data, and either deletes through the base
 * form or, once confirmed, has the service remove everything linked. The toolbar is assembled in
 * code, and the base form routes its buttons to the inherited click handlers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cyroto.Common.BizCommon;
using Cyroto.Client.BizUI.TreeListEdit;
using Cyroto.Client.BizUI;

namespace Cyroto.Client.PsnBaseinfo
{
	public class PsnBaseinfoForm : Cyroto.Client.BizUI.TreeListEdit.ListMainForm
	{
		/// <summary>
		/// Code of the last double-clicked node; it is matched against either OFDEP or CODE in the
		/// grid filter.
		/// </summary>
		private string depCode = "";
		/// <summary>
		/// Table and column names are taken from the Value5 and Value4 of the clicked node's root tag,
		/// for the code-level lookups.
		/// </summary>
		private string tableName = "";
		private string colName = "";
		private string empName = "NAME";
		/// <summary>
		/// Both are set by the hit test at the end of the double-click handler, and only when that
		/// handler is not left early.
		/// </summary>
		private TreeNode clickNode = null;
		private Selection toAddNode = null;
		private System.ComponentModel.IContainer components = null;

		public PsnBaseinfoForm()
		{
			InitializeComponent();
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			//基本工具条按钮的设置
			this.LoadUI();
			// Makes OFDEP the column the base form selects by, matching the OFDEP filter built for
			// person nodes.
			base.SelectByColumn="OFDEP";
			try
			{
				base.Where=""; 
			}
			catch
			{}
		}
		public override void LoadLeftTree()
		{
			base.LoadLeftTree ();
			BizTrees bzTrees = new BizTrees();
			// With this flag set, people are listed under their departments, so a node can be
			// either kind, as told apart by TypeFlag.
			bzTrees._isDispPeople = true;
			bzTrees.GetCodeStrucTree(treeView1, "BIZ_DEP_BASEINFO", "CODE", "NAME");
		}

		public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			try
			{
				base.ClickedNode = e.Node;
				Selection sSelection = e.Node.Tag as Selection;
				// Nodes without a Selection tag are skipped, and the hit test below still runs for
				// them.
				if(sSelection != null)//为了筛选掉第一个根节点，WORD_BIZ_FILE，没有数据，这样会导致错误
				{
					bool bThisTreeFlag = false;
					this.depCode = sSelection.Code;
					if (this.depCode != null && this.depCode.Length > 0)
					{
						TreeNode rootNode = e.Node;
						while(rootNode.Parent != null)
							rootNode = rootNode.Parent;
						Selection rootData = (Selection)rootNode.Tag;
						this.tableName = rootData.Value5;
						this.colName = rootData.Value4;
						int selNodeLevel, selCodeLength, dbCodeLength;
						// bThisTreeFlag is filled by reference and tells whether the code is at the
						// last level of the table's code structure (as in the sibling person
						// screens). A last-level node keeps its own code length and is filtered
						// like any other.
						selNodeLevel = BizCommon.GetCodeLevel(this.tableName,this.colName,depCode, ref bThisTreeFlag);
						selCodeLength = BizCommon.GetCodeLength(this.tableName, this.colName,selNodeLevel);
						// A node below level 0 takes the code length of the next level, and a
						// level-0 node takes the length of level 1.
						if(selNodeLevel>0 && !bThisTreeFlag)
						{
							dbCodeLength = BizCommon.GetCodeLength(this.tableName, this.colName,selNodeLevel+1);
						}
						else if(selNodeLevel==0 && !bThisTreeFlag)
						{
							dbCodeLength = BizCommon.GetCodeLength(this.tableName, this.colName,1);
						}
						else
						{
							dbCodeLength = selCodeLength;
						}
						this.colName = "NAME";
						// Single quotes are doubled because the code is placed inside a SQL string
						// literal. For example, A'1 becomes A''1.
						string safeDepCode = depCode.Replace("'", "''");
						// For department nodes, rows match when OFDEP starts with the code, so
						// code 01 matches 01 and 0102. Person ("@PSNNODE") nodes match only the
						// row whose CODE equals it.
						if(sSelection.TypeFlag!="@PSNNODE")
						{
							this.Where=" BIZ_PSN_BASEINFO.OFDEP like '"+ safeDepCode + "%' " ;
						}
						else
						{
							this.Where=" BIZ_PSN_BASEINFO.CODE = '"+ safeDepCode + "' " ;
						}
						
						this.BindGrid();
					}
				}

				//右键菜单
				TreeViewHitTestInfo hit = this.treeView1.HitTest(e.X,e.Y);
				if(hit != null && hit.Node != null)
				{
					this.clickNode = hit.Node;
					this.toAddNode = this.clickNode.Tag as Selection;
				}
			}
			catch
			{
				//不能加入提示
			}
		}
		public override void DeleteGridRow(int[] rowIndexs)
		{
			DataRow[] rowData =base.GetSelectDataRows();
			// rowData[0] is read without a check, so at least one row must be selected.
			string pcode    = rowData[0]["CODE"].ToString();//我们只取第一行记录进去判断，如果有多行记录，就是按顺序来删除，不做累计判断
			object[] parms1 = new object[1]{pcode};
			object retVal1  = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","DelePSNiFlag",parms1);
			// Convert.ToBoolean gives false for a null reply, which leads to a plain delete.
			bool hasLinkedData =System.Convert.ToBoolean(retVal1);
			if(!hasLinkedData)
			{
				base.DeleteGridRow(rowIndexs);
			}
			else
			{
				// The default button is No, so pressing Enter keeps the linked data.
				DialogResult result = MessageBox.Show("别的表里数据和该行数据有关联，\r\n是否要删除所有相关联数据？","删除",
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2);
				if ( result == DialogResult.Yes )
				{
					foreach (DataRow row in rowData)
					{
						object[] parms2 = new object[1]{row["CODE"].ToString()};
						object retVal2  = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","DeleAllPSNName",parms2);
					}
				}
			}
			//更新下总数，可以实时刷新状态栏中的统计项目
			this.BindGrid();
		}
		public override void LoadToolBar()
		{
			System.Windows.Forms.ToolStripSeparator tssSeparator = new System.Windows.Forms.ToolStripSeparator();

			#region toolItem
			// Buttons appear in the order they are added, with separators grouping edit, save,
			// query, and export/close.
			System.Windows.Forms.ToolStripButton add = new System.Windows.Forms.ToolStripButton(TreeMainFormResources.New);
			add.ToolTipText = "添加";
			add.Text = "添加";
			add.Click +=new System.EventHandler(this.add_Click);
			this.MyToolStrip.Items.Add(add);

			System.Windows.Forms.ToolStripButton update = new System.Windows.Forms.ToolStripButton(TreeMainFormResources.Update);
			update.ToolTipText = "修改";
			update.Text = "修改";
			update.Click +=new System.EventHandler(this.update_Click);
			this.MyToolStrip.Items.Add(update);

			System.Windows.Forms.ToolStripButton delete = new System.Windows.Forms.ToolStripButton(TreeMainFormResources.Delete);
			delete.ToolTipText = "删除";
			delete.Text = "删除";
			delete.Click +=new System.EventHandler(this.delete_Click);
			this.MyToolStrip.Items.Add(delete);

			this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());

			System.Windows.Forms.ToolStripButton saveData = new System.Windows.Forms.ToolStripButton(TreeMainFormResources.SaveData);
			saveData.ToolTipText = "保存列表数据";
			saveData.Text = "保存列表数据";
			saveData.Click +=new System.EventHandler(this.saveData_Click);
			this.MyToolStrip.Items.Add(saveData);

			this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());

			System.Windows.Forms.ToolStripButton loadall = new System.Windows.Forms.ToolStripButton(TreeMainFormResources.LoadAll);
			loadall.ToolTipText = "显示全部数据";
			loadall.Text = "显示全部数据";
			loadall.Click +=new System.EventHandler(this.loadall_Click);
			this.MyToolStrip.Items.Add(loadall);

			System.Windows.Forms.ToolStripButton select = new System.Windows.Forms.ToolStripButton(TreeMainFormResources.Select);
			select.ToolTipText = "查询";
			select.Text = "查询";
			select.Click +=new System.EventHandler(this.select_Click);
			this.MyToolStrip.Items.Add(select);

			this.MyToolStrip.Items.Add(new System.Windows.Forms.ToolStripSeparator());
			
			System.Windows.Forms.ToolStripButton toexcell = new System.Windows.Forms.ToolStripButton(TreeMainFormResources.ExpandToExcell);
			toexcell.ToolTipText = "导出到Excel";
			toexcell.Text = "导出到Excel";
			toexcell.Click +=new System.EventHandler(this.export_Click);
			this.MyToolStrip.Items.Add(toexcell);

			System.Windows.Forms.ToolStripButton close = new System.Windows.Forms.ToolStripButton(TreeMainFormResources.Close);
			close.ToolTipText = "关闭窗体";
			close.Text = "关闭窗体";
			close.Click +=new System.EventHandler(this.close_Click);
			this.MyToolStrip.Items.Add(close);
			// This runs once, after every item is added, so only the items present at that point
			// get White as the transparent colour.
			foreach (System.Windows.Forms.ToolStripItem ctl in this.MyToolStrip.Items)
			{
				ctl.ImageTransparentColor = System.Drawing.Color.White;
			}
			#endregion
		}
		protected override void Dispose( bool disposing )
		{
			// components is only non-null when designer-created components were added to it.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// MultiSelect is turned on here, which is why DeleteGridRow can receive several rows
		/// although it checks only the first.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PsnBaseinfoForm));
			this.pnlViewHost.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.styleController1)).BeginInit();
			this.containerControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridControl1.EmbeddedNavigator
			// 
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			this.gridView1.OptionsSelection.MultiSelect = true;
			// 
			// imlTree
			// 
			this.imlTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTree.ImageStream")));
			this.imlTree.Images.SetKeyName(0, "1.bmp");
			this.imlTree.Images.SetKeyName(1, "2.bmp");
			this.imlTree.Images.SetKeyName(2, "3.bmp");
			this.imlTree.Images.SetKeyName(3, "");
			this.imlTree.Images.SetKeyName(4, "");
			this.imlTree.Images.SetKeyName(5, "");
			this.imlTree.Images.SetKeyName(6, "");
			this.imlTree.Images.SetKeyName(7, "");
			this.imlTree.Images.SetKeyName(8, "");
			// 
			// styleController1
			// 
			this.styleController1.LookAndFeel.Style = IS.VELVETO.WinUI.DataExpress.LookAndFeel.LookAndFeelStyle.Office2003;
			// 
			// containerControl
			// 
			this.containerControl.Size = new System.Drawing.Size(691, 352);
			this.containerControl.Controls.SetChildIndex(this.pnlViewHost, 0);
			// 
			// PsnBaseinfoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(691, 423);
			this.GUID = "84f3ca4f-146a-493d-83d6-8297e0333b52";
			this.Name = "PsnBaseinfoForm";
			this.Text = "人员基本情况表";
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
