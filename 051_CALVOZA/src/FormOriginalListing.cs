/*
 * Reuses the check-amount screen for original bill measurements. The trees, the read-only main
 * grid and the add and delete guards come from M_QDHS, while the sub-grid works on BIZ_MSP_LISTMS.
 * Selecting a main row loads its measurement rows by exact contract number and project item. A new
 * measurement row is stamped with those keys and the bill CODE, and is written at once.
 */
using System.Data;
using System.Windows.Forms;

using Cyroto.Client.BizUIS;
using Cyroto.Client.BizUIS.Forms;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Common.ContextCache;
using Cyroto.Client.BizUIS.Controls;

using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;

namespace CALVOZA
{
	public class FormOriginalListing : M_QDHS
	{
		public FormOriginalListing()
		{			
			this.Text="原始清单计量";

		}

		
		/// <summary>
		/// Its own view identifier replaces the one in M_QDHS, so the inherited Start passes this
		/// one to the base.
		/// </summary>
		public override string ViewID
		{
			get
			{
				return "1b0ed7df-1366-4cfd-96d6-ecec5913b654";
			}
			set
			{
				base.ViewID = value;
			}
		}


		#region  
		/// <summary>
		/// Same flow as in M_QDHS, but the filter targets BIZ_MSP_LISTMS.
		/// </summary>
		public override void Grid_View_SelectionChanged(object sender, IS.VELVETO.WinUI.DataExpress.Grid.SelectionChangedEventArgs e)
		{
			if(tabControl1.Controls.Count == 0)
				return;

			int cr = gridControl.Grid_View.FocusedRowHandle ;

			Cyroto.Client.BizUIS.Controls.GridControl g = tabControl1.SelectedTab.Controls[0] as GridControl;
			if(g == null)
				return;
            			
			if(gridControl.Grid_View.RowCount>0)
			{
				DataRow dr = gridControl.Grid_View.GetDataRow(cr);
				string ctctnum = dr["CTCTNUM"].ToString();
				string prjcode=dr["LISTPRJ"].ToString();

				string where=" BIZ_MSP_LISTMS.CTCTNUM = '" + SqlText.Escape(ctctnum) + "' AND BIZ_MSP_LISTMS.LISTPRJ = '" + SqlText.Escape(prjcode) + "'";
				
				DataSet DS=Cyroto.Client.Computer.GetData(g.GetColSelectItems(),where,"","");
				g.BindData(DS);
			}
		}
		#endregion

		#region 新增行事件
		public override void gridControlSon_DataAdded(object sender,Cyroto.Client.BizUIS.DataArgs args)
		{
			if(tabControl1.Controls.Count == 0)
				return;
		
			int c = gridControl.Grid_View.FocusedRowHandle;
			Cyroto.Client.BizUIS.Controls.GridControl g = tabControl1.SelectedTab.Controls[0] as GridControl;
			if(g == null)
				return;

			// State is Normal here; it switches to NewAdded only while the three key cells are
			// written, then goes back to Normal.
			g.NowEditState=EditState.Normal;
			if(gridControl.Grid_View.RowCount>0)
			{
				DataRow dr = gridControl.Grid_View.GetDataRow(c);
				string ctctnum = dr["CTCTNUM"].ToString();
				string prjcode = dr["LISTPRJ"].ToString();
				string prjnum = dr["CODE"].ToString();

				g.NowEditState=EditState.NewAdded;
				args.NowRow["CTCTNUM"]=ctctnum;
				args.NowRow["LISTPRJ"]=prjcode;
				// LISTCODE takes the main row's CODE.
				args.NowRow["LISTCODE"]=prjnum;

				g.SaveCellUpdateBySql("BIZ_MSP_LISTMS.CTCTNUM",ctctnum,args.NowRow["ID"].ToString());
				g.SaveCellUpdateBySql("BIZ_MSP_LISTMS.LISTPRJ",prjcode,args.NowRow["ID"].ToString());
				g.SaveCellUpdateBySql("BIZ_MSP_LISTMS.LISTCODE",prjnum,args.NowRow["ID"].ToString());
				g.NowEditState=EditState.Normal;
			}
		}
		#endregion

		#region 
		/// <summary>
		/// Empty overrides leave the sub-grid's adds and deletes without any base handling, as in
		/// M_QDHS.
		/// </summary>
		public override void gridControlSon_DataBeforeAdd(object sender, Cyroto.Client.BizUIS.DataArgs args)
		{
			
		}

		public override void gridControlSon_DataBeforeDelete(object sender,Cyroto.Client.BizUIS.DataArgs args)
		{
		
		}
		#endregion
	}
}
