/*
 * A schedule management screen with master and detail grids. The master grid lists schedule plans
 * filtered from a contract/unit tree. The detail grid in the selected tab shows progress records
 * with exactly the same OFCT and OFSUBCT as the focused plan. Detail rows added there get those
 * two keys copied in and saved.
 */
using System;
using System.Data ;
using System.Windows.Forms ;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUIS.Controls ;
using IS.VELVETO.WinUI.DataExpress.Editors ;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Grid.Views;

namespace CALVOZA
{
	public class FromPlanManage : ManyGridSBase
	{
		public FromPlanManage()
		{
			this.Text="进度管理";
		}

		public override string ViewID
		{
			get
			{
				return "2aa8a360-0113-498d-8708-5d044003d486";
			}
			set
			{
				base.ViewID = value;
			}
		}

		private static string SqlText(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		public override void GridTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			// A contract node filters plans by contract prefix. A unit node filters by its parent
			// contract, found by GetParentValue walking up to @SUBSCTTREE, together with the unit
			// prefix.
			Cyroto.Client.Selection l = this.GridTree.SelectedNode.Tag as Cyroto.Client.Selection;
			string Filter="";
			if(l.TypeFlag=="@SUBSCTTREE")
			{
				Filter=" BIZ_PRG_MPLAN.OFCT like '"+SqlText(l.Value)+"%'";
			}
			if(l.TypeFlag=="@PRJUNIT")
			{
				string ct="";
				GetParentValue (this.GridTree.SelectedNode,"@SUBSCTTREE",ref ct);
				Filter=" BIZ_PRG_MPLAN.OFCT like '"+SqlText(ct)+"%' AND BIZ_PRG_MPLAN.OFSUBCT like '"+SqlText(l.Value) +"%'";
			}

			this.gridControl.GridData = this.gridControl.SelectValue(Filter);
			this.gridControl.BindData(this.gridControl.GridData);
		}

		/// <summary>
		/// The detail grid reloads only when tabs exist and the master grid has rows. It matches
		/// both keys exactly, unlike the prefix filters used by the tree.
		/// </summary>
		public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
		{
			if(this.tabControl1.Controls.Count==0)
			{
				return;
			}
			
			int FocusedRowHandle = this.gridControl.Grid_View .FocusedRowHandle ;
			// The detail grid is taken to be the first control of the selected tab.
			Cyroto.Client.BizUIS.Controls.GridControl C = (Cyroto.Client.BizUIS.Controls.GridControl)this.tabControl1.SelectedTab.Controls [0];
			if(C==null)return;
			if(this.gridControl.Grid_View .RowCount >0)
			{
				DataRow Row = this.gridControl.Grid_View .GetDataRow (FocusedRowHandle);
				
				string OFCT = Row["OFCT"].ToString () ;
				string OFSUBCT = Row["OFSUBCT"].ToString () ;
				
				string str = " BIZ_PRG_PRG.OFCT = '"+SqlText(OFCT)+"' AND BIZ_PRG_PRG.OFSUBCT = '"+SqlText(OFSUBCT)+"'";
				DataSet ds = Cyroto.Client.Computer.GetData(C.GetColSelectItems() , str , "" , "");
				C.BindData (ds);
			}
		}
		
		/// <summary>
		/// A new detail row is tied to the focused plan: both keys are set on the row and saved by
		/// ID. The grid is switched to edit around the two SQL updates and ends in browse state.
		/// </summary>
		public override void gridControlSon_DataAdded(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			if(this.tabControl1.Controls.Count==0)
			{
				return;
			}
			int FocusedRowHandle = this.gridControl.Grid_View .FocusedRowHandle ;
			
			Cyroto.Client.BizUIS.Controls.GridControl C = (Cyroto.Client.BizUIS.Controls.GridControl)this.tabControl1.SelectedTab.Controls [0];
			if(C==null)
				return;
			
			C.NowEditState = Cyroto.Client.EditState.BROWSER;
			if(this.gridControl.Grid_View .RowCount >0)
			{
				DataRow Row = this.gridControl.Grid_View .GetDataRow (FocusedRowHandle);
				
				string OFCT =Row["OFCT"].ToString();
				string OFSUBCT = Row["OFSUBCT"].ToString () ;

				C.NowEditState = Cyroto.Client.EditState.EDIT ;
				
				args.NowRow["OFCT"]=OFCT ;
				args.NowRow["OFSUBCT"] = OFSUBCT;

				C.SaveCellUpdateBySql("BIZ_PRG_PRG.OFCT",OFCT,args.NowRow["ID"].ToString() );
				C.SaveCellUpdateBySql("BIZ_PRG_PRG.OFSUBCT",OFSUBCT,args.NowRow["ID"].ToString() );

				C.NowEditState = Cyroto.Client.EditState.BROWSER;
			}
		}
	}
}
