/*
 * Builds progress tables for bill-of-quantities items and starts chart output for the screen.
 * Every ListPRGSet method runs the same pipeline. It fetches part-list rows through the service
 * agent and fetches recorded quantities summed per OFSUBCT. It then drops every row whose code is
 * a prefix of another row's code, so only leaves remain, and fills TOTALNUM and PERCENT for each
 * leaf. The overloads differ only in their filters: code prefix, NOCODE, both, or one exact code
 * within a plan. ExportChart asks for a chart type and dates, checks the current selection, opens
 * that type's sheet in ChartSheetDesigner, then calls the matching chart loader.
 */
using System;
using System.Data;
using System.Globalization;

using System.Windows.Forms;
using Cyroto.Bases;

using C1.Win.C1FlexGrid;

using Cyroto.Client.Controls.Tab;

namespace Cyroto.Projects.Clients
{
	public partial class PRGManage : Cyroto.Bases.ControlStandard
	{
		private Cyroto.Client.Controls.Tab.SmartTabControl tab;
		private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_PlanMain;
		private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_PlanSub;
		private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_PRGInput;
		private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_PRGCheck;
		private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_PRGSub;
		private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_Report;
		private Cyroto.Client.Controls.Tab.FATabStripItem TabPage_Chart;
		private Cyroto.Client.BizUIS.Controls.GridControl Grid_MainPlan;
		private System.Windows.Forms.Panel Panel_Tree;
		private System.Windows.Forms.Panel Panel_Edit;
		
	
		protected Cyroto.Client.BizUI.ToolNoWheelComboBox ComboBoxReport;
		private System.Windows.Forms.ToolStripProgressBar mainBar;
		private System.Windows.Forms.ToolStripProgressBar subBar;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.TreeView TreeView_List;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid_SubPlan;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid_PRGDetail;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid_PRGInput;
		private FarPoint.Win.Spread.FpSpread Spread_Report;
		private FarPoint.Win.Spread.SheetView Spread_Report_Sheet;
		private C1.Win.C1FlexGrid.C1FlexGrid Grid_CheckInput;
		/// <summary>
		/// ExportChart opens a sheet on this designer by chart type id, then calls the chart
		/// loader.
		/// </summary>
		private SheetDesigner ChartSheetDesigner;

		/// <summary>
		/// Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. O'Neil becomes
		/// O''Neil; null comes back as null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// Returns the part-list DataSet itself, extended with five decimal columns, of which only
		/// TOTALNUM and PERCENT are filled here. lst is a code prefix: "01" selects every item
		/// whose CODE starts with 01.
		/// </summary>
		protected virtual DataSet ListPRGSetByDate(string prj,string pct,DateTime EndDate,string lst)		
		{
			// Drops the time part, so the cutoff is midnight of EndDate; if STARTTM carries a
			// time, records stamped later that day fall outside the STARTTM <= filter.
			EndDate = EndDate.Date;
			string query = "select ID,STARTTM,ENDTM,OFCONT FROM BIZ_PRG_PLANMAIN where OFPRJ = '" + 
				EscapeSql(prj) + "' ORDER BY STARTTM";
			object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{query});
			DataSet planset = obj as DataSet;

			query = "select ID,CODE,DESCRIPTION,NOCODE,SANCTIONNUM  AS ORIGINALNUM,UNITNAME,PRICE FROM BIZ_PRG_PARTLIST where OFPRJ = '" + 
				EscapeSql(prj) + "' AND OFCONT = '" + EscapeSql(pct) + "' AND CODE LIKE '" + EscapeSql(lst) + "%' ORDER BY CODE";
			obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{query});
			DataSet partlist = obj as DataSet;
			
			// Sums recorded quantity per item code up to the cutoff. EndDate is joined in as a
			// yyyy-MM-dd HH:mm:ss literal, independent of the current culture.
			query = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + 
				EscapeSql(prj) + "' AND OFCT = '" + EscapeSql(pct) + "' AND OFSUBCT LIKE '" + EscapeSql(lst) + "%'" 
				+ " AND STARTTM <= '" + EndDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'"
				+ " GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
			obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{query});
			DataSet prg = obj as DataSet;

			// The columns are added after the fetch, so every value starts as DBNull; rows that
			// get no match below keep DBNull in TOTALNUM and PERCENT.
			partlist.Tables[0].Columns.Add(new DataColumn("THWEEKPLN",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("THWEEKFNSH",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("TOTALNUM",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("PERCENT",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("NEXTWEEK",typeof(decimal)));

			DataRow[] dr = null;
			DataRow[] prgRow = null;
			//去掉一级节点
			for(int i = partlist.Tables[0].Rows.Count - 1 ; i >= 0 ; i --)
			{
				// Walks backward and deletes any row whose code is a prefix of another code, not
				// only top-level rows. With codes 01, 0101 and 0102, both 0102 and 0101 match only
				// themselves and stay, while 01 matches three rows, so dr[0] is deleted.
				// Select(filter) returns current rows only, so rows deleted earlier no longer
				// count as matches.
				string Code = partlist.Tables[0].Rows[i]["CODE"].ToString();
				dr = partlist.Tables[0].Select("CODE LIKE '" + Code + "%'");

				if(dr.Length > 1)
				{
					dr[0].Delete();
				}
			}

			// Removes the deleted rows for good, so the next loop's Rows.Count and Select see only
			// the remaining rows.
			partlist.AcceptChanges();
			//合计已计划量
			for(int i = partlist.Tables[0].Rows.Count - 1 ; i >= 0 ; i --)
			{
				string Code = partlist.Tables[0].Rows[i]["CODE"].ToString();
				string original = partlist.Tables[0].Rows[i]["ORIGINALNUM"].ToString();

				dr = partlist.Tables[0].Select("CODE LIKE '" + Code + "%'");

				// Repeats the leaf test; a row that still matches more than one code gets neither
				// total nor percent.
				if(dr.Length > 1)
				{
					continue;
				}

				prgRow = prg.Tables[0].Select("OFSUBCT = '" + Code + "'");
				// Starts as a boxed 0, so an item with no recorded quantity fails the != "0" test
				// below and gets no PERCENT.
				object totalnum = 0;

				if(prgRow.Length > 0)
				{
					// The sum is stored as it comes, and the decimal TOTALNUM column converts it
					// on assignment; a null sum stays DBNull, whose empty text skips the percentage.
					totalnum = prgRow[0]["SANCTIONNUM"];
					partlist.Tables[0].Rows[i]["TOTALNUM"] = totalnum;
				}

				// The string tests let values such as "0.00" through; the numeric check below
				// stops them.
				if(original.Trim() != "0" && original.Trim() != "" && totalnum.ToString() != "" && totalnum.ToString() != "0" )
				{						
					double tempNum = double.Parse(original);

					// For example, ORIGINALNUM "0.00" reaches this point and is skipped, which
					// prevents a division by zero.
					if(tempNum == 0)
					{
						continue ;
					}

					// Example: a total of 30 against an original of 120 gives 30/120*100 = 25. The
					// ".##" format keeps at most two decimals and no leading zero, so 1 of 300
					// gives ".33". A value below 0.005 formats as an empty string, which the next
					// check turns into "0".
					decimal d = decimal.Parse(totalnum.ToString())/decimal.Parse(original)*100;
					string percent = d.ToString(".##");
					if(percent == "")
					{
						percent = "0";
					}
					// PERCENT is a decimal column, so ".33" is stored as 0.33.
					partlist.Tables[0].Rows[i]["PERCENT"] = percent;
				}
			}
			
			// Marks the filled values as unchanged, so the returned set carries no pending edits.
			partlist.AcceptChanges();
			return partlist;
		}
		
		/// <summary>
		/// Same pipeline as ListPRGSetByDate, but it filters by exact NOCODE instead of a code
		/// prefix and runs no plan query.
		/// </summary>
		protected virtual DataSet ListPRGSetByDateAndNoCode(string prj,string pct,DateTime EndDate,string NoCode)		
		{
			EndDate = EndDate.Date;

			string query = "select ID,CODE,DESCRIPTION,NOCODE,SANCTIONNUM  AS ORIGINALNUM,UNITNAME,PRICE FROM BIZ_PRG_PARTLIST where OFPRJ = '" + 
				EscapeSql(prj) + "' AND OFCONT = '" + EscapeSql(pct) + "' AND NOCODE = '" + EscapeSql(NoCode) + "' ORDER BY CODE";
			object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{query});
			DataSet partlist = obj as DataSet;
			
			// Counts only records with the same NOCODE and STARTTM up to midnight of EndDate.
			query = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + 
				EscapeSql(prj) + "' AND OFCT = '" + EscapeSql(pct) + "' AND NOCODE = '" + EscapeSql(NoCode) + "'"
				+ " AND STARTTM <= '" + EndDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'"
				+ " GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
			obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{query});
			DataSet prg = obj as DataSet;

			partlist.Tables[0].Columns.Add(new DataColumn("THWEEKPLN",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("THWEEKFNSH",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("TOTALNUM",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("PERCENT",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("NEXTWEEK",typeof(decimal)));

			DataRow[] dr = null;
			DataRow[] prgRow = null;
			//去掉一级节点
			for(int i = partlist.Tables[0].Rows.Count - 1 ; i >= 0 ; i --)
			{
				string Code = partlist.Tables[0].Rows[i]["CODE"].ToString();
				dr = partlist.Tables[0].Select("CODE LIKE '" + Code + "%'");

				if(dr.Length > 1)
				{
					dr[0].Delete();
				}
			}

			partlist.AcceptChanges();
			//合计已计划量
			for(int i = partlist.Tables[0].Rows.Count - 1 ; i >= 0 ; i --)
			{
				string Code = partlist.Tables[0].Rows[i]["CODE"].ToString();
				string original = partlist.Tables[0].Rows[i]["ORIGINALNUM"].ToString();

				dr = partlist.Tables[0].Select("CODE LIKE '" + Code + "%'");
				if(dr.Length > 1)
				{
					continue ;
				}
				prgRow = prg.Tables[0].Select("OFSUBCT = '" + Code + "'");
				object totalnum = 0;
				if(prgRow.Length > 0)
				{
					totalnum = prgRow[0]["SANCTIONNUM"];
					partlist.Tables[0].Rows[i]["TOTALNUM"] = totalnum;
				}

				if(original.Trim() != "0" && original.Trim() != "" && totalnum.ToString() != "" && totalnum.ToString() != "0")
				{						
					double tempNum = double.Parse(original);

					if(tempNum == 0)
					{
						continue ;
					}
					decimal d = decimal.Parse(totalnum.ToString())/decimal.Parse(original)*100;
					string percent = d.ToString(".##");

					if(percent == "")
					{
						percent = "0";
					}
					partlist.Tables[0].Rows[i]["PERCENT"] = percent;
				}
			}	
			partlist.AcceptChanges();
			return partlist;
		}

		/// <summary>
		/// Same pipeline, filtered by both NOCODE and the CODE prefix LikeLst, on the part list and
		/// on the recorded quantities alike.
		/// </summary>
		protected virtual DataSet ListPRGSetByDateAndCodeAndNoCode(string prj,string pct,DateTime EndDate,string NoCode,string LikeLst)
		{
			EndDate = EndDate.Date;

			string query = "select ID,CODE,DESCRIPTION,NOCODE,SANCTIONNUM  AS ORIGINALNUM,UNITNAME,PRICE FROM BIZ_PRG_PARTLIST where OFPRJ = '" + 
				EscapeSql(prj) + "' AND OFCONT = '" + EscapeSql(pct) + "' AND NOCODE = '" + EscapeSql(NoCode) + "' AND CODE LIKE '" + EscapeSql(LikeLst) + "%' ORDER BY CODE";
			object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{query});
			DataSet partlist = obj as DataSet;
			
			// The OFSUBCT prefix matches the part-list prefix, so only sums for the fetched items
			// come back.
			query = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + 
				EscapeSql(prj) + "' AND OFCT = '" + EscapeSql(pct) + "' AND NOCODE = '" + EscapeSql(NoCode) 
				+ "' AND OFSUBCT LIKE '" + EscapeSql(LikeLst) + "%'"
				+ " AND STARTTM <= '" + EndDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'"
				+ " GROUP BY OFSUBCT  ORDER BY OFSUBCT ";
			obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{query});
			DataSet prg = obj as DataSet;

			partlist.Tables[0].Columns.Add(new DataColumn("THWEEKPLN",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("THWEEKFNSH",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("TOTALNUM",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("PERCENT",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("NEXTWEEK",typeof(decimal)));

			DataRow[] dr = null;
			DataRow[] prgRow = null;
			//去掉一级节点
			for(int i = partlist.Tables[0].Rows.Count - 1 ; i >= 0 ; i --)
			{
				string Code = partlist.Tables[0].Rows[i]["CODE"].ToString();
				dr = partlist.Tables[0].Select("CODE LIKE '" + Code + "%'");

				if(dr.Length > 1)
				{
					dr[0].Delete();
				}
			}

			partlist.AcceptChanges();
			//合计已计划量
			for(int i = partlist.Tables[0].Rows.Count - 1 ; i >= 0 ; i --)
			{
				string Code = partlist.Tables[0].Rows[i]["CODE"].ToString();
				string original = partlist.Tables[0].Rows[i]["ORIGINALNUM"].ToString();

				dr = partlist.Tables[0].Select("CODE LIKE '" + Code + "%'");

				if(dr.Length > 1)
				{
					continue ;
				}	
				prgRow = prg.Tables[0].Select("OFSUBCT = '" + Code + "'");
				object totalnum = 0;
				if(prgRow.Length > 0)
				{
					totalnum = prgRow[0]["SANCTIONNUM"];
					partlist.Tables[0].Rows[i]["TOTALNUM"] = totalnum;
				}

				if(original.Trim() != "0" && original.Trim() != "" && totalnum.ToString() != "" && totalnum.ToString() != "0")
				{						
					double tempNum = double.Parse(original);

					if(tempNum == 0)
					{
						continue ;
					}
					decimal d = decimal.Parse(totalnum.ToString())/decimal.Parse(original)*100;
					string percent = d.ToString(".##");

					if(percent == "")
					{
						percent = "0";
					}
					partlist.Tables[0].Rows[i]["PERCENT"] = percent;
				}
			}	
			partlist.AcceptChanges();
			return partlist;
		}

		/// <summary>
		/// Single-item overload with no date cutoff: quantities are summed only over records whose
		/// OFPLAN equals PlanID. With one matching part-list row, the prefix tests match only that
		/// row, so it is kept and measured.
		/// </summary>
		protected virtual DataSet ListPRGSetByDateAndCodeAndNoCode(string prj,string pct,string PlanID,string ListCode)
		{
			string query = "select ID,CODE,DESCRIPTION,NOCODE,SANCTIONNUM  AS ORIGINALNUM,UNITNAME,PRICE FROM BIZ_PRG_PARTLIST where OFPRJ = '" + 
				EscapeSql(prj) + "' AND OFCONT = '" + EscapeSql(pct) + "' AND CODE = '" + EscapeSql(ListCode) + "' ORDER BY CODE";
			object obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{query});
			DataSet partlist = obj as DataSet;
			
			// There is no STARTTM condition, so every record of that plan counts whatever its
			// date.
			query = "select OFSUBCT,SUM(SANCTIONNUM) AS SANCTIONNUM  FROM BIZ_PRG_PRG where OFPRJ = '" + 
				EscapeSql(prj) + "' AND OFCT = '" + EscapeSql(pct) + "' AND OFSUBCT = '" + EscapeSql(ListCode) 
				+ "' AND OFPLAN = '" + EscapeSql(PlanID) + "'"
				+ " GROUP BY OFSUBCT  ORDER BY OFSUBCT ";

			obj = Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{query});
			DataSet prg = obj as DataSet;

			partlist.Tables[0].Columns.Add(new DataColumn("THWEEKPLN",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("THWEEKFNSH",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("TOTALNUM",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("PERCENT",typeof(decimal)));
			partlist.Tables[0].Columns.Add(new DataColumn("NEXTWEEK",typeof(decimal)));

			DataRow[] dr = null;
			DataRow[] prgRow = null;
			//去掉一级节点
			for(int i = partlist.Tables[0].Rows.Count - 1 ; i >= 0 ; i --)
			{
				string Code = partlist.Tables[0].Rows[i]["CODE"].ToString();
				dr = partlist.Tables[0].Select("CODE LIKE '" + Code + "%'");

				if(dr.Length > 1)
				{
					dr[0].Delete();
				}
			}

			partlist.AcceptChanges();
			//合计已计划量
			for(int i = partlist.Tables[0].Rows.Count - 1 ; i >= 0 ; i --)
			{
				string Code = partlist.Tables[0].Rows[i]["CODE"].ToString();
				string original = partlist.Tables[0].Rows[i]["ORIGINALNUM"].ToString();

				dr = partlist.Tables[0].Select("CODE LIKE '" + Code + "%'");

				if(dr.Length > 1)
					continue ;

				prgRow = prg.Tables[0].Select("OFSUBCT = '" + Code + "'");
				object totalnum = 0;
				if(prgRow.Length > 0)
				{
					totalnum = prgRow[0]["SANCTIONNUM"];
					partlist.Tables[0].Rows[i]["TOTALNUM"] = totalnum;
				}

				if(original.Trim() != "0" && original.Trim() != "" && totalnum.ToString() != "" && totalnum.ToString() != "0")
				{						
					double tempNum = double.Parse(original);

					if(tempNum == 0)
					{
						continue ;
					}

					// Same arithmetic as above: 45 done of 60 gives 75; 1 of 300 gives ".33".
					decimal d = decimal.Parse(totalnum.ToString())/decimal.Parse(original)*100;
					string percent = d.ToString(".##");

					if(percent == "")
					{
						percent = "0";
					}
					partlist.Tables[0].Rows[i]["PERCENT"] = percent;
				}
			}

			partlist.AcceptChanges();
			return partlist;
		}

		#region 图表表格输出
		/// <summary>
		/// Shows ChartAsk modally and does nothing unless the result is OK. The branches are
		/// separate ifs keyed on the chart type id from SelectedValue; the ids differ, so at most
		/// one runs. The monthly chart needs prj, while the three list charts need EndPlst and a
		/// part-list row for that code.
		/// </summary>
		protected virtual void ExportChart()
		{
			ChartAsk askform = new ChartAsk();
			DialogResult Result = askform.ShowDialog();
			if(Result != DialogResult.OK)
			{
				return ;
			}
			string ChartType = askform.comboBox_ChartType.SelectedValue.ToString();
			string ChartTypeName = askform.comboBox_ChartType.SelectedText;

			if(ChartType == "e5a3ea00-9105-4bb0-8328-3902c4181a00")	//月度完成情况
			{					
				// Only an empty prj blocks this chart; LoadPctSumChart receives the dialog's end
				// date alone.
				if(prj == "")
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定的工程节点后输出！");
					return ;
				}

				//新图表输出
				ChartSheetDesigner.OpenSheet(ChartType);	//month
				LoadPctSumChart(askform.dateTimePicker_EndTime.Value.Date);				
				
			}
			if(ChartType == "34a977a0-ab3e-4c26-8ed4-8a9c3c51ef84")	//清单工程量进度表
			{
				if(EndPlst == "")
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定的明细清单节点后输出！",60);
					return ;
				}
				
				// Reads the selected item by code within the selected project and contract, where
				// codes repeat across them. Column 0 of the result is UNITNAME.
				string tempSql = "select UNITNAME,NOCODE,DESCRIPTION from BIZ_PRG_PARTLIST where CODE = '" + EscapeSql(EndPlst) + "' AND OFPRJ = @p0 AND OFCONT = @p1";
				DataTable ptblTemp = ((DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{tempSql,new object[]{prj,pct}})).Tables[0];
				// When no row has this code, the method returns without any message.
				if(ptblTemp.Rows.Count == 0)
				{
					return ;
				}
				// An empty unit gets the same warning as no selection, so items without a unit
				// cannot be charted.
				if(ptblTemp.Rows[0][0].ToString() == "")
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定的明细清单节点后输出！",60);
					return ;
				}				
				string siteUnit = ptblTemp.Rows[0]["NOCODE"].ToString();
				string bieDe = ptblTemp.Rows[0]["DESCRIPTION"].ToString();

				//新图表输出
				ChartSheetDesigner.OpenSheet(ChartType);	//bar list
				// Passes NOCODE and DESCRIPTION with the end date; this chart does not use the
				// dialog's start date.
				this.LoadListSumChart(askform.dateTimePicker_EndTime.Value.Date,siteUnit,bieDe);

			}
			if(ChartType == "305b990d-deeb-4ac6-93ad-0a72ce829280") //清单结构进度表
			{
				if(EndPlst == "")
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定的明细清单节点后输出！",60);
					return ;
				}
				
				// Same lookup and checks as the previous branch.
				string tempSql = "select UNITNAME,NOCODE,DESCRIPTION from BIZ_PRG_PARTLIST where CODE = '" + EscapeSql(EndPlst) + "' AND OFPRJ = @p0 AND OFCONT = @p1";
				DataTable ptblTemp = ((DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{tempSql,new object[]{prj,pct}})).Tables[0];
				if(ptblTemp.Rows.Count == 0)
				{
					return ;
				}
				if(ptblTemp.Rows[0][0].ToString() == "")
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定的明细清单节点后输出！",60);
					return ;
				}				
				string siteUnit = ptblTemp.Rows[0]["NOCODE"].ToString();
				string bieDe = ptblTemp.Rows[0]["DESCRIPTION"].ToString();

				//新图表输出
				ChartSheetDesigner.OpenSheet(ChartType); //bar list
				// Same arguments as the quantity chart; only the sheet id and the loader differ.
				LoadListStructChart(askform.dateTimePicker_EndTime.Value.Date,siteUnit,bieDe);
			}
			if(ChartType == "48eefdcd-196a-481e-a6c2-0bc27a3830f9") //清单周期进度图
			{
				if(EndPlst == "")
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定的明细清单节点后输出！",60);
					return ;
				}				
				// Same lookup and checks again; NOCODE is read here, but the loader call below
				// does not use it.
				string tempSql = "select UNITNAME,NOCODE,DESCRIPTION from BIZ_PRG_PARTLIST where CODE = '" + EscapeSql(EndPlst) + "' AND OFPRJ = @p0 AND OFCONT = @p1";
				DataTable ptblTemp = ((DataSet)Cyroto.Services.Agent.CallService("Cyroto.BO.BOBase.dll","GetDataSet",new object[]{tempSql,new object[]{prj,pct}})).Tables[0];
				if(ptblTemp.Rows.Count == 0)
				{
					return ;
				}
				if(ptblTemp.Rows[0][0].ToString() == "")
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeWarningMessage("请选中特定的明细清单节点后输出！",60);
					return ;
				}
				string siteUnit = ptblTemp.Rows[0]["NOCODE"].ToString();
				string bieDe = ptblTemp.Rows[0]["DESCRIPTION"].ToString();

				//新图表输出
				ChartSheetDesigner.OpenSheet(ChartType); //bar list
				// Only this chart uses the start date, and it passes the code EndPlst where the
				// other list charts pass NOCODE.
				LoadListPlanSpanChart(askform.dateTimePicker_StartTime.Value.Date,askform.dateTimePicker_EndTime.Value.Date,EndPlst,bieDe);
			}
		}

		#endregion
	}
}
