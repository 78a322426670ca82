/*
 * Records change-order bill rows for a contract. A top tree of contracts and a checkbox tree of
 * change-bill settings are built at load, and double-clicking either tree loads BIZ_MSP_CHGLIST
 * rows by contract prefix, optionally narrowed by bill prefix. New creates one row for each
 * checked setting that the chosen leaf contract does not yet have, fills its chapter and unit from
 * BIZ_CDR_CHGLIST and saves it. It then gives each saved row its next generated CODE. The grid's
 * edit state is set to NewAdded around the writes and back to Normal after them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Cyroto.Common;
using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Controls;

namespace CALVOZA
{
	/// <summary>
	/// FormChangeListing 的摘要说明。
	/// </summary>
	public class FormChangeListing : JDITEMS
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// 编辑方式：为"修改"时新增行按新增状态写入
		/// </summary>
		private string mode = "";

		public FormChangeListing()
		{
			InitializeComponent();
			this.Text = "变更清单";
		}

		public override string ViewID
		{
			get
			{
				return "f17d3e55-0bb8-426f-9bcf-62afb034ba34";
			}
		}

		/// <summary>
		/// Tree names passed to LoadTrees for the upper contract tree and the lower settings tree.
		/// </summary>
		public override string TopTreeName
		{
			get
			{
				return "SUBSCTTREE";
			}
		}

		public override string BottomTreeName
		{
			get
			{
				return "CDR_CHGLIST";
			}
		}

		/// <summary>
		/// Splits the tree panel into a new 240-pixel TopTree at the top, a splitter under it, and
		/// treeView1 filling the rest. Docking lays out controls from the back of the z-order
		/// first, so calling BringToFront in this order places TopTree first, then the splitter,
		/// and makes treeView1 fill the remainder.
		/// </summary>
		public override void LoadInputTree(string TreeName)
		{
			treeView1.Dock = System.Windows.Forms.DockStyle.None;

			this.TopTree = new TreeView();
			this.TopTree.Height = 240;
			this.panTree.Controls.Add(this.TopTree);
			this.TopTree.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopTree.BringToFront();

			Splitter split = new Splitter();
			split.Dock = DockStyle.Top;
			this.panTree.Controls.Add(split);
			split.BringToFront();

			treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			treeView1.BringToFront();

			BizUIS bizUIS= new BizUIS();
			bizUIS.LoadTrees(TopTree,TopTreeName,"标段合同");
			bizUIS.TreeLoadIndex = 0;
			bizUIS.LoadTrees(treeView1,BottomTreeName,"变更清单设置");
            												
			// Check boxes on treeView1 are what GetCheckedNodes reads in New.
			this.TopTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TopTree_NodeMouseDoubleClick);

			treeView1.CheckBoxes = true;
			treeView1.AfterCheck += new TreeViewEventHandler(treeView1_AfterCheck);

			treeView1.HideSelection=false;
			TopTree.HideSelection=false;
		}

		public override bool CheckUnitSelected()
		{
			if(treeView1.SelectedNode == null)
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}

			if(treeView1.SelectedNode.Tag == null)
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}

			if(treeView1.SelectedNode.Tag.GetType() != typeof(Selection))
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}

			Selection selection=(Selection)treeView1.SelectedNode.Tag;
			
			if(selection.TypeFlag !="@CDR_CHGLIST")
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			
			return true;
		}

	
		#region  NEW
		public override System.Data.DataRow New()
		{
			// A contract node with any descendants, counted recursively, is rejected, so rows are
			// only added under leaf contracts.
			int m = TopTree.SelectedNode==null ? 0 : TopTree.SelectedNode.GetNodeCount(true);
			if(m > 0 )
			{
				FrameManager.ShowWarning("该节点有子节点，请选中最低级节点！");
				return null;
			}

			if(!CheckCTSelected())
				return null;
			if(!CheckUnitSelected())
				return null;

			Selection ctselection=(Selection)TopTree.SelectedNode.Tag;
            Selection unitselection=(Selection)treeView1.SelectedNode.Tag;
			
			if(unitselection.TypeFlag!="@CDR_CHGLIST")
			{
				FrameManager.ShowWarning("请选中特定的单位分部分项标段节点");
				return null;
			}

			if(mode == "修改")
			{
				gridControl.NowEditState = EditState.NewAdded;
			}

			Hashtable ht = new Hashtable();
	
			// Checked @CDR_CHGLIST nodes anywhere in the settings tree decide which codes are
			// created, and each value's string form is used as the bill code; the selected node
			// only gates entry.
			GetCheckedNodes(ref ht,treeView1,"@CDR_CHGLIST");
			ArrayList list = new ArrayList(ht.Values);
					
			string sublistnum=ctselection.Value;

			// rss has one slot per checked code. The loop runs backward and fills slot
			// list.Count-i-1, so the slots follow list order: with 3 codes, i=2 fills slot 0 and
			// i=0 fills slot 2. Slots stay null for codes that already exist for this contract.
			rss =new DataRow[list.Count];
			for(int i=list.Count-1;i>=0;i--)
			{
				string code=list[i].ToString();

				// If an id already exists for this contract and code, the code is skipped, which
				// keeps one row per contract and bill.
				object interiorNum=Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","ExcuteScalar",new object[]{"select id from BIZ_MSP_CHGLIST where CTCTNUM = '" + SqlText.Escape(sublistnum) + "' AND LISTPRJ = '"+SqlText.Escape(code)+"'"});
				if(interiorNum==null && list.IndexOf(list[i])==i)
				{									
					// Chapter number and unit come from the first dictionary row with this code.
					DataTable tablename = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll","GetDataTable",new object[]{"select chapternum,listunit from BIZ_CDR_CHGLIST where code = '"+SqlText.Escape(code)+"'"}) as DataTable;			
					string chapternum=tablename.Rows[0]["chapternum"].ToString();
					string listunit=tablename.Rows[0]["LISTUNIT"].ToString();

					DataRow newRow = gridControl.GridData.Tables[0].NewRow();
				
					// The new GUID is the row ID used later to write its CODE.
					newRow["ID"]=System.Guid.NewGuid().ToString();
					newRow["CTCTNUM"]= sublistnum;
					newRow["LISTPRJ"]= code;
					// LISTPRJ and LISTNUM both hold the bill code.
					newRow["LISTNUM"]= code;
					newRow["CHAPTERNUM"]= chapternum;
					newRow["UNIT"]=listunit;
					gridControl.GridData.Tables[0].Rows.Add(newRow);
					rss[list.Count-i-1] = newRow;
				}
			}
		
			// Rows are saved before codes are generated, so each code write updates a stored row
			// by its ID.
			SaveNew();
			gridControl.NowEditState = EditState.Normal;

			gridControl.NowEditState = EditState.NewAdded;
			// Each new row gets the next BIZ_MSP_CHGLIST.CODE value, one call per row, set in
			// memory and written by SQL; null slots belong to skipped codes.
			for(int i=0;i<rss.Length;i++)
			{
				if(rss[i] == null)
					continue;
				bool flag = false;
				string code  = BizCommon.GetCodeColNextCode("BIZ_MSP_CHGLIST","CODE","",ref flag);
				rss[i]["Code"]=code;
				gridControl.SaveCellUpdateBySql("BIZ_MSP_CHGLIST.CODE",code,rss[i]["ID"].ToString());
			}

			gridControl.NowEditState = EditState.Normal;
			// Always returns null, because the rows are already added and saved.
			return null;
		}
		#endregion

		/// <summary>
		/// Loads every change row whose contract number starts with the selected node's value, so a
		/// parent contract shows the rows of all its children.
		/// </summary>
		public override void TopTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if(!CheckCTSelected())
				return;

			Selection nd = TopTree.SelectedNode.Tag as Selection;

			string sublistnum=nd.Value;

			string where=" BIZ_MSP_CHGLIST.CTCTNUM like '" + SqlText.Escape(sublistnum) + "%'";
			GridData = SelectValue(where);
			BindData(GridData);
		}

		/// <summary>
		/// Needs both a contract node and a settings node, and filters by contract prefix and bill
		/// code prefix.
		/// </summary>
		public override void treeView1_NodeMouseDoubleClick(object sender,System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			if(!this.CheckCTSelected())
				return;
			
			if(!CheckUnitSelected())
				return;

			Selection nd = TopTree.SelectedNode.Tag as Selection;
			Selection ndUnit = treeView1.SelectedNode.Tag as Selection;

			string sublistnum=nd.Value;
			string code=ndUnit.Value;

			string where=" BIZ_MSP_CHGLIST.CTCTNUM like '" + SqlText.Escape(sublistnum) + "%' AND BIZ_MSP_CHGLIST.LISTPRJ like '" + SqlText.Escape(code)+"%'";
			GridData = SelectValue(where);
			BindData(GridData);
		}

		#region Windows Form Designer generated code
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "FormChangeListing";
		}
		#endregion
	}
}
