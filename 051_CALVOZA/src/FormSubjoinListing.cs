/*
 * A supplementary bill-of-quantities entry screen with two stacked trees: a top tree of contract
 * sections and a checkable bottom tree of list settings. Double-clicking either tree filters the
 * grid by prefix on the selected contract, and on the list item too when the bottom tree is used.
 * New turns every ticked list setting into a BIZ_MSP_SUBLIST row for the selected leaf contract,
 * skipping settings that contract already has. It saves those rows, then gives each one the next
 * value from the CODE column. SqlText doubles quotes in every value placed in these SQL strings.
 */
using System;
using System.Windows.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Forms;
using System.Collections;
using System.Data;

namespace CALVOZA
{
	/// <summary>
	/// 增补清单录入 的摘要说明。
	/// </summary>
	public class FormSubjoinListing : JDITEMS
	{
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "FormSubjoinListing";
        }
        #endregion
        private System.ComponentModel.IContainer components = null;
		public FormSubjoinListing()
		{
			try
			{
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

				this.Text = "增补清单";
			}
			catch
			{

			}
		}

		public override string ViewID
		{
			get
			{
				return "c6178511-f3a5-4342-9322-c2d95a18d02d";
			}
		}

		public override string TopTreeName
		{ 
			get{return "SUBSCTTREE"; }
		}

	
		public override string  BottomTreeName
		{ 
			get{return "CDR_SUBLIST"; }
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. A'B
		/// becomes A''B; null is returned unchanged.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		#region 载入树
		public override void LoadInputTree(string TreeName)
		{
			// WinForms docks controls in reverse z-order, so treeView1 is undocked while the top
			// tree and splitter claim the top edge. It is then brought to front with Fill so that
			// it takes only the remaining space.
			this.treeView1.Dock=System.Windows.Forms.DockStyle.None;
			this.TopTree  = new TreeView();
			this.TopTree.Height = 240;
			this.panTree.Controls.Add(this.TopTree);
			this.TopTree.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopTree.BringToFront();

			Splitter l = new Splitter();
			l.Dock=DockStyle.Top;
			this.panTree.Controls.Add(l);
			l.BringToFront();
            
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.BringToFront();
			
			Cyroto.Client.BizUIS.BizUIS biz = new Cyroto.Client.BizUIS.BizUIS();
			
			biz.LoadTrees(this.TopTree ,this.TopTreeName ,"标段合同");
			biz.TreeLoadIndex  =0;
			biz.LoadTrees(this.treeView1 ,this.BottomTreeName ,"增补清单设置");

			TopTree.NodeMouseDoubleClick  +=new TreeNodeMouseClickEventHandler (TopTree_NodeMouseDoubleClick);
			// Check boxes on the list tree let New pick several list settings at once.
			treeView1.CheckBoxes=true;
			treeView1.AfterCheck +=new TreeViewEventHandler(treeView1_AfterCheck);
			treeView1.HideSelection = false;
			TopTree.HideSelection = false;
		}
		public override bool CheckUnitSelected()
		{
			// All four checks give the same warning. The check passes only when the selected list
			// node's tag is exactly Selection, not a subclass, and its flag is @CDR_SUBLIST.
			if(treeView1.SelectedNode==null)
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			if(treeView1.SelectedNode.Tag==null)
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			if(treeView1.SelectedNode.Tag.GetType() != typeof(Cyroto.Client.Selection ))
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			Cyroto.Client.Selection C=(Cyroto.Client.Selection)(treeView1.SelectedNode.Tag);
			if(C.TypeFlag!="@CDR_SUBLIST")
			{
				FrameManager.ShowWarning("请选中特定的清单设置节点");
				return false;
			}
			return true;
		}

		public override DataRow New()
		{
			// Only a leaf contract is accepted; GetNodeCount(true) counts every descendant, so any
			// child at any depth refuses the request.
			int NodeCount =this.TopTree .SelectedNode==null ? 0 : this.TopTree .SelectedNode.GetNodeCount (true);
			if(NodeCount>0)
			{
                FrameManager.ShowWarning("该节点有子节点，请选中最低级节点！");
				return null;
			}
    
			bool selected= CheckCTSelected();
			if(selected==false)
			{
				return null;
			}

			selected=CheckUnitSelected();
			if(selected==false)
			{
				return null;
			}
			Cyroto.Client.Selection Son=(Cyroto.Client.Selection)this.TopTree .SelectedNode.Tag;
			
			Cyroto.Client.Selection C=(Cyroto.Client.Selection)(treeView1.SelectedNode.Tag);	
			if(C.TypeFlag!="@CDR_SUBLIST")
			{
				MessageBox.Show("请选中特定的单位分部分项标段节点","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return null;
			}
			this.gridControl.NowEditState = EditState.BROWSER;

			System.Collections.Hashtable hs=new Hashtable ();
			// hs collects the ticked @CDR_SUBLIST nodes, and its values are used as the list codes
			// below.
			GetCheckedNodes(ref hs,treeView1,"@CDR_SUBLIST") ;
			
			System.Collections.ArrayList List = new ArrayList(hs.Values) ;
			string  CTCTNUM =Son.Value;
			// One slot is made for each ticked code. Slots for codes the contract already has stay
			// null and are skipped when codes are assigned.
			rss=new DataRow[List .Count ];
			// The loop runs backwards but writes to slot Count-i-1, so rss is in reverse list
			// order: with 3 codes, List[2] goes to rss[0] and List[0] to rss[2].
			for(int i=List .Count -1;i>=0;i--)
			{
				string code=List[i].ToString ();
                // The lookup returns null only when the contract has no row for this code yet, so
                // existing entries are not duplicated.
                object o = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "ExcuteScalar", "select id from BIZ_MSP_SUBLIST where CTCTNUM = '" + SqlText(CTCTNUM) + "' AND LISTPRJ = '" + SqlText(code) + "'");

				if(o == null && List.IndexOf(List[i]) == i)
				{
                    DataTable dt = Cyroto.Services.Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", "select chapternum,listunit from BIZ_CDR_SUBLIST where code = '" + SqlText(code) + "'") as DataTable;
                    // This assumes BIZ_CDR_SUBLIST has a row for the code and takes only the first
                    // one. Column names are matched case-insensitively, so LISTUNIT finds
                    // listunit.
                    string chapternum = dt.Rows[0]["chapternum"].ToString();
                    string Unit = dt.Rows[0]["LISTUNIT"].ToString();
                    DataRow NewRow = gridControl.GridData.Tables[0].NewRow();
					
					NewRow["ID"] = System.Guid.NewGuid().ToString();
					NewRow["CTCTNUM"] = CTCTNUM;
                    NewRow["LISTPRJ"]=code ;
				    // The code is stored as both the list project and the list number.
				    NewRow["LISTNUM"]=code ;
				    NewRow["CHAPTERNUM"]=chapternum ;
				    NewRow["UNIT"]=Unit;
					this.gridControl.GridData.Tables[0].Rows.Add(NewRow);
					rss[List .Count -i-1]=NewRow;
				}
			}
			
			// The new rows are saved before codes are assigned, because each code update targets
			// its row by ID.
			this.SaveNew();
			this.gridControl.NowEditState  = EditState.NEW ;

			this.gridControl.NowEditState  = EditState.EDIT;
			bool isLastLevel = false;
			for(int i=0;i<rss .Length ;i++)
			{
				if(rss[i]==null)
					continue;
				// Each new row gets the next CODE value, written both to the in-memory row and to
				// the database by ID, while the grid is in edit state.
				string s = BizCommon.GetCodeColNextCode("BIZ_MSP_SUBLIST","CODE","",ref isLastLevel);
				rss[i]["Code"]=s;
                gridControl.SaveCellUpdateBySql("BIZ_MSP_SUBLIST.CODE", s, rss[i]["ID"].ToString());
			}
		
			this.gridControl.NowEditState  = EditState.BROWSER;
			// Rows are added and saved inside this method, so it returns null on every path.
			return null;
		}
		public override void TopTree_NodeMouseDoubleClick(object sender,TreeNodeMouseClickEventArgs e)
		{
			bool ResultKJ=CheckCTSelected();
			if(ResultKJ ==false)
			{
				return;
			}
			Cyroto.Client.Selection Son=(Cyroto.Client.Selection)this.TopTree .SelectedNode.Tag;
			string CTCTNUM =Son.Value;
			// LIKE with a trailing % matches by prefix, so contract A1 also brings in A10 and
			// A1-2.
			string Condition =" BIZ_MSP_SUBLIST.CTCTNUM like '"+SqlText(CTCTNUM)+"%'";
			GridData=SelectValue(Condition);
			BindData(GridData);
		}
		public override void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			bool ResultKJ=CheckCTSelected();
			if(ResultKJ ==false)
			{
				return;
			}
			ResultKJ=CheckUnitSelected();
			if(ResultKJ==false)
			{
				return;
			}
			Cyroto.Client.Selection Son=(Cyroto.Client.Selection)this.TopTree .SelectedNode.Tag;
			Cyroto.Client.Selection C=(Cyroto.Client.Selection)(treeView1.SelectedNode.Tag);	

			string CTCTNUM =Son.Value;
            string LISTPRJ = C.Value;

			// Both the contract and the list item are matched by prefix in the same way as the
			// contract-only filter.
			string Condition =" BIZ_MSP_SUBLIST.CTCTNUM like '"+SqlText(CTCTNUM)+"%' AND BIZ_MSP_SUBLIST.LISTPRJ like '"+SqlText(LISTPRJ)+"%'";
			GridData=SelectValue(Condition);
			BindData(GridData);
		}
        #endregion
	}
}
