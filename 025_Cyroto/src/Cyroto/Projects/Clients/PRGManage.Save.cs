/*
 * Saves, checks, bulk-approves and reloads the three editable grids of the project progress
 * screen. The Dirty dictionary is keyed "PLANSUB", "PRGINPUT" and "PRGINPUTCHECK" and says whether
 * a tab has unsaved edits, while a true bool in a grid row's UserData marks that row as edited.
 * CheckSave reads a tab's flag and runs that tab's total check. It then copies the flagged rows
 * into an empty clone of the tab's loaded DataSet and passes them to a Save method, which calls
 * the remote PRGBO service and clears the flag only on success. AllGO fills an approval column in
 * bulk and sets the same flags, so the next CheckSave sends those rows. Refresh reads prj, pct and
 * EndPlst from the tree selection and then reloads whichever tab is selected.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cyroto.Bases.ClassBases;
using Cyroto.Services;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;
using Cyroto.Bases;
using Cyroto.Client;
using C1.Win.C1FlexGrid;
using Cyroto.Common.Split;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using System.Drawing;

namespace Cyroto.Projects.Clients
{
	/// <summary>
	/// 项目进度管理客户端。
	/// </summary>
	public partial class PRGManage : Cyroto.Bases.ControlStandard
	{
		#region 审批检查
		/// <summary>
		/// Returns true if any edited row of Grid_CheckInput breaks the limit, and paints each
		/// edited row red or white. Column 4 is the total. Column 8 plus each of columns 11–14 is
		/// tested against it separately, not summed. Example: col4=100, col8=60, col12=50 gives 110
		/// &gt; 100, so the row turns red and the result is true. Empty or null cells count as 0.
		/// </summary>
		protected bool CheckPRGCheckTotal()
		{
			bool Result = false;
			for (int i = 1; i < Grid_CheckInput.Rows.Count; i++)
			{
				// Rows never edited carry no bool UserData, so they are skipped and keep their
				// current colour.
				if (Grid_CheckInput.Rows[i].UserData is bool == false) continue;
				bool Dirty = (bool)Grid_CheckInput.Rows[i].UserData;
				if (!Dirty) continue;


				double strengthnum = 0;
				object s = Grid_CheckInput.Rows[i][4];
				if (s != null)
				{
					if (s.ToString() != "")
					{
						strengthnum = double.Parse(s.ToString());
					}
				}

				double verifynum = 0;
				s = Grid_CheckInput.Rows[i][8];
				if (s != null)
				{
					if (s.ToString() != "")
					{
						verifynum = double.Parse(s.ToString());
					}
				}

				double yanshousl = 0;
				s = Grid_CheckInput.Rows[i][11];
				if (s != null)
				{
					if (s.ToString() != "")
					{
						yanshousl = double.Parse(s.ToString());
					}
				}

				double yanshousl1 = 0;
				s = Grid_CheckInput.Rows[i][12];
				if (s != null)
				{
					if (s.ToString() != "")
					{
						yanshousl1 = double.Parse(s.ToString());
					}
				}

				double yanshousl2 = 0;
				s = Grid_CheckInput.Rows[i][13];
				if (s != null)
				{
					if (s.ToString() != "")
					{
						yanshousl2 = double.Parse(s.ToString());
					}
				}

				double yanshousl3 = 0;
				s = Grid_CheckInput.Rows[i][14];
				if (s != null)
				{
					if (s.ToString() != "")
					{
						yanshousl3 = double.Parse(s.ToString());
					}
				}

				// Any one of the four columns over the total is enough to fail the row.
				if (verifynum + yanshousl > strengthnum
				    || verifynum + yanshousl1 > strengthnum
				    || verifynum + yanshousl2 > strengthnum
				    || verifynum + yanshousl3 > strengthnum)
				{
					// The loop does not stop at the first failure, so every offending row gets
					// coloured before the method returns.
					Result = true;
					Grid_CheckInput.Rows[i].StyleNew.BackColor = Color.Red;
				}
				else
				{
					Grid_CheckInput.Rows[i].StyleNew.BackColor = Color.White;
				}
			}

			return Result;
		}
		#endregion

		#region 计划明细保存
		/// <summary>
		/// Sends the project code, contract code, plan key and changed rows to the remote SavePlan.
		/// A result whose text is 1 means success and clears the PLANSUB flag. Any other value
		/// leaves the flag set, so a later CheckSave sends the rows again.
		/// </summary>
		protected virtual void SavePlan(string Prj, string pct, string ofplan, DataSet PlanDetailSet)
		{
			object Result = Cyroto.Services.Agent.CallService(
				"Cyroto.Projects.BO.PRGBO.dll",
				"SavePlan",
				new object[] { Prj, pct, ofplan, PlanDetailSet }
				);

			if (int.Parse(Result.ToString()) == 1)
			{
				this.ShowInfoMessage("保存计划成功！");
				if (!Dirty.ContainsKey("PLANSUB"))
				{
					Dirty.Add("PLANSUB", false);
				}
				else
				{
					Dirty["PLANSUB"] = false;
				}
			}
			else
			{
				this.ShowWarningMessage("保存计划失败！");
			}
		}
		#endregion

		#region 进度录入保存
		/// <summary>
		/// Same flow as SavePlan but for progress input. On success it also calls Refresh, which
		/// reloads whichever tab is selected at that moment, not necessarily the input tab.
		/// </summary>
		protected virtual void SavePRGInput(string Prj, string pct, string ofplan, DataSet InputDetailSet)
		{
			object Result = Cyroto.Services.Agent.CallService(
				"Cyroto.Projects.BO.PRGBO.dll",
				"SavePRGInput",
				new object[] { Prj, pct, ofplan, InputDetailSet }
				);

			if (int.Parse(Result.ToString()) == 1)
			{
				this.ShowInfoMessage("保存进度成功！");
				if (!Dirty.ContainsKey("PRGINPUT"))
				{
					Dirty.Add("PRGINPUT", false);
				}
				else
				{
					Dirty["PRGINPUT"] = false;
				}

				//保存后直接刷新显示
				Refresh();
			}
			else
			{
				this.ShowWarningMessage("保存进度失败！");
			}
		}
		#endregion

		#region 进度审查保存
		/// <summary>
		/// Unlike the other two saves, only the changed rows are passed, without project, contract
		/// or plan keys, and nothing is reloaded afterwards.
		/// </summary>
		protected virtual void SavePRGInputCheck(DataSet InputDetailSet)
		{
			object Result = Cyroto.Services.Agent.CallService(
				"Cyroto.Projects.BO.PRGBO.dll",
				"SavePRGInputCheck",
				new object[] { InputDetailSet }
				);

			if (int.Parse(Result.ToString()) == 1)
			{
				this.ShowInfoMessage("保存进度审查成功！");
				if (!Dirty.ContainsKey("PRGINPUTCHECK"))
				{
					Dirty.Add("PRGINPUTCHECK", false);
				}
				else
				{
					Dirty["PRGINPUTCHECK"] = false;
				}
			}
			else
			{
				this.ShowWarningMessage("保存进度审查失败！");
			}
		}
		#endregion


		#region CheckSave
		/// <summary>
		/// Each CheckSave call returns on its own, so a failed total check on one tab still lets
		/// the later tabs save.
		/// </summary>
		protected virtual void CheckSaveAll()
		{
			CheckSave("PLANSUB");
			CheckSave("PRGINPUT");
			CheckSave("PRGINPUTCHECK");
		}

		/// <summary>
		/// Only the plan-detail, input and check tabs have anything to save; on other tabs this
		/// does nothing.
		/// </summary>
		protected virtual void CheckSave()
		{
			if (tab.SelectedItem == TabPage_PlanSub)
			{
				CheckSave("PLANSUB");
			}
			else if (tab.SelectedItem == TabPage_PRGInput)
			{
				CheckSave("PRGINPUT");
			}
			else if (tab.SelectedItem == TabPage_PRGCheck)
			{
				CheckSave("PRGINPUTCHECK");
			}
		}

		/// <summary>
		/// Bulk approval exists only on the plan-detail and check tabs; the input tab is ignored.
		/// </summary>
		private void AllGO()
		{
			if (tab.SelectedItem == TabPage_PlanSub)
			{
				AllGO("PLANSUB");
			}
			else if (tab.SelectedItem == TabPage_PRGCheck)
			{
				AllGO("PRGINPUTCHECK");
			}
		}

		/// <summary>
		/// Uses the first column of the current selection as the approval column. Allowed columns
		/// are 11–13 on Grid_SubPlan and 12–14 on Grid_CheckInput. Each editable row gets the value
		/// of the column to its left; for example, selecting column 12 on the check grid copies
		/// column 11 into 12. The tab's Dirty flag is set only if at least one row is editable.
		/// </summary>
		protected virtual void AllGO(string CheckTag)
		{
			if (CheckTag == "PLANSUB")
			{
				if (Grid_SubPlan.Tag is string == false)
				{
					return;
				}
				// Editability is tested before the index, so a read-only column gets the
				// permission message even when its index is in range.
				if (!Grid_SubPlan.Cols[Grid_SubPlan.Selection.c1].AllowEditing)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeInfoMessage("您无权审核当前列，请选中您要审核的并且有权审核的列");
				}
				else if (Grid_SubPlan.Selection.c1 != 11 && Grid_SubPlan.Selection.c1 != 12 && Grid_SubPlan.Selection.c1 != 13)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeInfoMessage("您不能审核当前列，请选中您要审核的并且有权审核的列");
				}
				else
				{
					for (int i = 1; i < Grid_SubPlan.Rows.Count; i++)
					{
						if (!Grid_SubPlan.Rows[i].AllowEditing) continue;
						// Marking the row's UserData true below is what makes CheckSave include
						// this row.
						Grid_SubPlan.Rows[i][Grid_SubPlan.Selection.c1] = Grid_SubPlan.Rows[i][Grid_SubPlan.Selection.c1 - 1];
						if (!Dirty.ContainsKey("PLANSUB"))
						{
							Dirty.Add("PLANSUB", true);
						}
						else
						{
							Dirty["PLANSUB"] = true;
						}
						Grid_SubPlan.Rows[i].UserData = true;
					}
				}
			}
			if (CheckTag == "PRGINPUTCHECK")
			{
				// A string Tag is what CheckSave passes on as the plan key; without one the grid
				// has nothing to approve.
				if (Grid_CheckInput.Tag is string == false)
				{
					return;
				}
				if (!Grid_CheckInput.Cols[Grid_CheckInput.Selection.c1].AllowEditing)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeInfoMessage("您无权审核当前列，请选中您要审核的并且有权审核的列");
				}
				else if (Grid_CheckInput.Selection.c1 != 12 && Grid_CheckInput.Selection.c1 != 13 && Grid_CheckInput.Selection.c1 != 14)
				{
					Cyroto.Bases.ClassBases.MessageBoxs.ShowTimeInfoMessage("您不能审核当前列，请选中您要审核的并且有权审核的列");
				}
				else
				{
					for (int i = 1; i < Grid_CheckInput.Rows.Count; i++)
					{
						if (!Grid_CheckInput.Rows[i].AllowEditing) continue;
						Grid_CheckInput.Rows[i][Grid_CheckInput.Selection.c1] = Grid_CheckInput.Rows[i][Grid_CheckInput.Selection.c1 - 1];
						if (!Dirty.ContainsKey("PRGINPUTCHECK"))
						{
							Dirty.Add("PRGINPUTCHECK", true);
						}
						else
						{
							Dirty["PRGINPUTCHECK"] = true;
						}
						Grid_CheckInput.Rows[i].UserData = true;
					}
				}
			}
		}

		/// <summary>
		/// Runs the save pipeline for one tab. It needs a string Tag on the grid, a true Dirty
		/// flag, a loaded source DataSet and a passing total check. Failing any of these returns
		/// without sending, and the flag stays as it was.
		/// </summary>
		protected virtual void CheckSave(string CheckTag)
		{
			if (CheckTag == "PLANSUB")
			{
				// 当前选中项目工程子分部计划
				if (Grid_SubPlan.Tag is string == false)
				{
					return;
				}

				if (Dirty.ContainsKey("PLANSUB"))
				{
					if (Dirty["PLANSUB"])
					{
						if (PlanDataSet != null)
						{
							// When the check fails nothing is sent and PLANSUB stays dirty, so the
							// user can correct the values and save again.
							if (CheckPlanTotal())
							{
								this.ShowWarningMessage("您输入的计划数据超过了总数，不能保存，请修改。");
								return;
							}

							// Clone copies only the schema, so the service receives just the rows
							// flagged as edited.
							DataSet _PlanDataSet = PlanDataSet.Clone();
							for (int i = 1; i < Grid_SubPlan.Rows.Count; i++)
							{
								if (Grid_SubPlan.Rows[i].UserData is bool)
								{
									bool Dirty = (bool)Grid_SubPlan.Rows[i].UserData;
									if (Dirty)
									{
										// Every column first gets a type default so that cells
										// left empty in the grid still have a value. DateTime gets
										// now, integer and decimal columns get 0, strings get "",
										// and any other type (double included) gets DBNull.
										DataRow r = _PlanDataSet.Tables[0].NewRow();
										for (int j = 0; j < _PlanDataSet.Tables[0].Columns.Count; j++)
										{
											if (_PlanDataSet.Tables[0].Columns[j].DataType == typeof(DateTime))
											{
												r[j] = DateTime.Now;
											}
											else if (
												_PlanDataSet.Tables[0].Columns[j].DataType == typeof(decimal) ||
												_PlanDataSet.Tables[0].Columns[j].DataType == typeof(int) ||
												_PlanDataSet.Tables[0].Columns[j].DataType == typeof(long) ||
												_PlanDataSet.Tables[0].Columns[j].DataType == typeof(short)
												)
											{
												r[j] = 0;
											}
											else if (_PlanDataSet.Tables[0].Columns[j].DataType == typeof(string))
											{
												r[j] = "";
											}
											else
											{
												r[j] = DBNull.Value;
											}
										}

										// Grid column j is written to table column j by position.
										// The grid must therefore keep the table's column order
										// and have no more columns than the table. Empty cells
										// keep the default set above.
										for (int j = 0; j < Grid_SubPlan.Cols.Count; j++)
										{
											object value = Grid_SubPlan.GetData(i, j);
											if (value != null)
											{
												if (value.ToString() != "")
												{
													r[j] = value;
												}
											}
										}

										_PlanDataSet.Tables[0].Rows.Add(r);
									}
								}
							}

							// Each empty later stage inherits the stage before it. Example:
							// STRENGTHNUM 50 with the rest 0 makes all four 50. STRENGTHNUM 0 and
							// VERIFYNUM 30 gives APPROVENUM and SANCTIONNUM 30, while STRENGTHNUM
							// stays 0. Values that cannot be parsed are treated as 0.
							for (int i = 0; i < _PlanDataSet.Tables[0].Rows.Count; i++)
							{
								decimal STRENGTHNUM = 0;
								decimal VERIFYNUM = 0;
								decimal APPROVENUM = 0;
								decimal SANCTIONNUM = 0;
								try
								{
									STRENGTHNUM = decimal.Parse(_PlanDataSet.Tables[0].Rows[i]["STRENGTHNUM"].ToString());
								}
								catch
								{
								}
								try
								{
									VERIFYNUM = decimal.Parse(_PlanDataSet.Tables[0].Rows[i]["VERIFYNUM"].ToString());
								}
								catch
								{
								}
								try
								{
									APPROVENUM = decimal.Parse(_PlanDataSet.Tables[0].Rows[i]["APPROVENUM"].ToString());
								}
								catch
								{
								}
								try
								{
									SANCTIONNUM = decimal.Parse(_PlanDataSet.Tables[0].Rows[i]["SANCTIONNUM"].ToString());
								}
								catch
								{
								}

								if (STRENGTHNUM != 0)
								{
									if (VERIFYNUM == 0)
									{
										VERIFYNUM = STRENGTHNUM;
									}
								}
								if (VERIFYNUM != 0)
								{
									if (APPROVENUM == 0)
									{
										APPROVENUM = VERIFYNUM;
									}
								}
								if (APPROVENUM != 0)
								{
									if (SANCTIONNUM == 0)
									{
										SANCTIONNUM = APPROVENUM;
									}
								}

								_PlanDataSet.Tables[0].Rows[i]["STRENGTHNUM"] = STRENGTHNUM;
								_PlanDataSet.Tables[0].Rows[i]["VERIFYNUM"] = VERIFYNUM;
								_PlanDataSet.Tables[0].Rows[i]["APPROVENUM"] = APPROVENUM;
								_PlanDataSet.Tables[0].Rows[i]["SANCTIONNUM"] = SANCTIONNUM;
							}

							// AcceptChanges leaves every row Unchanged, so RowState carries no
							// added/modified distinction to the service.
							_PlanDataSet.AcceptChanges();

							// If the flag is set but no row is marked, nothing is sent and PLANSUB
							// stays dirty.
							if (_PlanDataSet.Tables[0].Rows.Count > 0)
							{
								SavePlan(prj, pct, Grid_SubPlan.Tag.ToString(), _PlanDataSet);
							}
						}
					}
				}
			}

			// Same pipeline for progress input, without the quantity cascade.
			if (CheckTag == "PRGINPUT")
			{
				// 当前选中项目工程子分部计划
				if (Grid_PRGInput.Tag is string == false)
				{
					return;
				}

				if (Dirty.ContainsKey("PRGINPUT"))
				{
					if (Dirty["PRGINPUT"])
					{
						if (PRGInputDataSet != null)
						{
							// CheckPRGTotal decides whether input exceeds the totals; a true
							// result blocks the save for this tab only.
							if (CheckPRGTotal())
							{
								this.ShowWarningMessage("您输入的进度数据超过了总数，不能保存，请修改。");
								return;
							}

							DataSet _PRGInputDataSet = PRGInputDataSet.Clone();
							for (int i = 1; i < Grid_PRGInput.Rows.Count; i++)
							{
								if (Grid_PRGInput.Rows[i].UserData is bool)
								{
									bool Dirty = (bool)Grid_PRGInput.Rows[i].UserData;
									if (Dirty)
									{
										DataRow r = _PRGInputDataSet.Tables[0].NewRow();
										for (int j = 0; j < _PRGInputDataSet.Tables[0].Columns.Count; j++)
										{
											if (_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(DateTime))
											{
												r[j] = DateTime.Now;
											}
											else if (
												_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(decimal) ||
												_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(int) ||
												_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(long) ||
												_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(short)
												)
											{
												r[j] = 0;
											}
											else if (_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(string))
											{
												r[j] = "";
											}
											else
											{
												r[j] = DBNull.Value;
											}
										}
										for (int j = 0; j < Grid_PRGInput.Cols.Count; j++)
										{
											object value = Grid_PRGInput.GetData(i, j);
											if (value != null)
											{
												if (value.ToString() != "")
												{
													r[j] = value;
												}
											}
										}

										_PRGInputDataSet.Tables[0].Rows.Add(r);
									}
								}
							}

							_PRGInputDataSet.AcceptChanges();
							if (_PRGInputDataSet.Tables[0].Rows.Count > 0)
							{
								SavePRGInput(prj, pct, Grid_PRGInput.Tag.ToString(), _PRGInputDataSet);
							}
						}
					}
				}
			}

			// Same pipeline for the check tab. CheckPRGCheckTotal also recolours the edited rows,
			// so the red rows show the user what to fix.
			if (CheckTag == "PRGINPUTCHECK")
			{
				// 当前选中项目工程子分部计划
				if (Grid_CheckInput.Tag is string == false)
				{
					return;
				}

				if (Dirty.ContainsKey("PRGINPUTCHECK"))
				{
					if (Dirty["PRGINPUTCHECK"])
					{
						if (PRGInputCheckSet != null)
						{
							if (CheckPRGCheckTotal())
							{
								this.ShowWarningMessage("您输入的进度数据超过了总数，不能保存，请修改。");
								return;
							}

							DataSet _PRGInputDataSet = PRGInputCheckSet.Clone();
							for (int i = 1; i < Grid_CheckInput.Rows.Count; i++)
							{
								if (Grid_CheckInput.Rows[i].UserData is bool)
								{
									// This local bool hides the Dirty dictionary only inside this
									// block.
									bool Dirty = (bool)Grid_CheckInput.Rows[i].UserData;
									if (Dirty)
									{
										DataRow r = _PRGInputDataSet.Tables[0].NewRow();
										for (int j = 0; j < _PRGInputDataSet.Tables[0].Columns.Count; j++)
										{
											if (_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(DateTime))
											{
												r[j] = DateTime.Now;
											}
											else if (
												_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(decimal) ||
												_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(int) ||
												_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(long) ||
												_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(short)
												)
											{
												r[j] = 0;
											}
											else if (_PRGInputDataSet.Tables[0].Columns[j].DataType == typeof(string))
											{
												r[j] = "";
											}
											else
											{
												r[j] = DBNull.Value;
											}
										}
										for (int j = 0; j < Grid_CheckInput.Cols.Count; j++)
										{
											object value = Grid_CheckInput.GetData(i, j);
											if (value != null)
											{
												if (value.ToString() != "")
												{
													r[j] = value;
												}
											}
										}

										_PRGInputDataSet.Tables[0].Rows.Add(r);
									}
								}
							}

							_PRGInputDataSet.AcceptChanges();
							if (_PRGInputDataSet.Tables[0].Rows.Count > 0)
							{
								SavePRGInputCheck(_PRGInputDataSet);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Refresh
		/// <summary>
		/// Reads the project and contract codes from the tree selection, then reloads the selected
		/// tab. Any exception in reading the tree is swallowed, leaving prj, pct and EndPlst with
		/// whatever they already held.
		/// </summary>
		protected virtual void Refresh()
		{
			try
			{
				prj = Cyroto.Client.BizCommon.GetNodeCode(TreeView_List.SelectedNode, "@PRJ");
				pct = Cyroto.Client.BizCommon.GetNodeCode(TreeView_List.SelectedNode, "@PCT");

				if (TreeView_List.SelectedNode.Tag is Selection)
				{
					Selection s = TreeView_List.SelectedNode.Tag as Selection;
					// EndPlst is set only when an @LST node with no children is selected and is
					// cleared for any other Selection node. A node whose Tag is not a Selection
					// leaves it unchanged.
					if (s.TypeFlag == "@LST" && TreeView_List.SelectedNode.Nodes.Count == 0)
					{
						EndPlst = s.Value;
					}
					else
					{
						EndPlst = "";
					}
				}
			}
			catch
			{
			}

			//计划编制
			if (tab.SelectedItem == TabPage_PlanSub)
			{
				// The plan-detail, input and check tabs all need a focused row with a non-empty ID
				// in Grid_MainPlan before anything is loaded.
				if (Grid_MainPlan.Grid_View.RowCount == 0)
				{
					this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再设置计划明细");
				}
				else if (Grid_MainPlan.Grid_View.FocusedRowHandle < 0)
				{
					this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再设置计划明细");
				}
				else
				{
					DataRow r = Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle);
					string STARTTM = r["STARTTM"].ToString();
					string ID = r["ID"].ToString();
					if (ID == "")
					{
						return;
					}

					LoadSubPlan();
				}
			}
			//进度录入
			else if (tab.SelectedItem == TabPage_PRGInput)
			{
				if (Grid_MainPlan.Grid_View.RowCount == 0)
				{
					this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再录入进度");
				}
				else if (Grid_MainPlan.Grid_View.FocusedRowHandle < 0)
				{
					this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再录入进度");
				}
				else
				{
					DataRow r = Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle);
					string STARTTM = r["STARTTM"].ToString();
					string ID = r["ID"].ToString();
					if (ID == "")
					{
						return;
					}

					LoadProgressInput();
				}
			}
			//进度审批
			else if (tab.SelectedItem == TabPage_PRGCheck)
			{
				if (Grid_MainPlan.Grid_View.RowCount == 0)
				{
					this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再录入进度");
				}
				else if (Grid_MainPlan.Grid_View.FocusedRowHandle < 0)
				{
					this.ShowWarningMessage("请在“计划编制”选项卡选中特定计划之后，然后再录入进度");
				}
				else
				{
					DataRow r = Grid_MainPlan.Grid_View.GetDataRow(Grid_MainPlan.Grid_View.FocusedRowHandle);
					string STARTTM = r["STARTTM"].ToString();
					string ID = r["ID"].ToString();
					if (ID == "")
					{
						return;
					}

					LoadProgressCheck();
				}
			}
			//历史查询
			else if (tab.SelectedItem == TabPage_PRGSub)
			{
				// The history tab needs an @LST leaf remembered in EndPlst from the tree
				// selection.
				if (string.IsNullOrEmpty(EndPlst))
				{
					this.ShowWarningMessage("请在右边的树上或者“计划明细”中或者“进度录入”中选择特定的明细指标，然后输出特定指标的历史明细。");
					return;
				}

				if (EndPlst != "")
				{
					LoadProgress(EndPlst);
				}
			}
			else if (tab.SelectedItem == TabPage_Report)
			{
				if (ComboBoxReport.SelectedIndex < 0)
				{
					this.ShowWarningMessage("请选中特定的报表输出！");
					return;
				}
				if (ComboBoxReport.SelectedItem is Selection == false)
				{
					return;
				}

				Selection s = ComboBoxReport.SelectedItem as Selection;
				// RPT-001 and RPT-002 require a project and set CheckPerid false on the date
				// dialog. RPT-003 requires a contract and leaves CheckPerid at the dialog's own
				// setting. In each case the dialog's ReturnValue is cast to DateTime and becomes
				// the report date.
				if (s.Value == "RPT-001")
				{
					if (string.IsNullOrEmpty(prj))
					{
						this.ShowWarningMessage("请在右边的树上选中特定的工程，然后输出。");
						return;
					}
					ReportTime frm = new ReportTime();
					frm.CheckPerid = false;
					frm.PRJCODE = prj;
					frm.PCTCODE = pct;
					frm.ShowDialog();
					if (frm.DialogResult != DialogResult.OK)
					{
						frm.Dispose();
						return;
					}
					DateTime Today = (DateTime)frm.ReturnValue;
					frm.Dispose();
					ExportRPT_001(Today);
				}
				else if (s.Value == "RPT-002")
				{
					if (string.IsNullOrEmpty(prj))
					{
						this.ShowWarningMessage("请在右边的树上选中特定的工程，然后输出。");
						return;
					}
					ReportTime frm = new ReportTime();
					frm.CheckPerid = false;
					frm.PRJCODE = prj;
					frm.PCTCODE = pct;
					frm.ShowDialog();
					if (frm.DialogResult != DialogResult.OK)
					{
						frm.Dispose();
						return;
					}
					DateTime Today = (DateTime)frm.ReturnValue;
					frm.Dispose();
					ExportRPT_002(Today);
				}
				else if (s.Value == "RPT-003")
				{
					if (string.IsNullOrEmpty(pct))
					{
						this.ShowWarningMessage("请在右边的树上选中特定的合同，然后输出。");
						return;
					}
					ReportTime frm = new ReportTime();
					frm.PRJCODE = prj;
					frm.PCTCODE = pct;
					frm.ShowDialog();
					if (frm.DialogResult != DialogResult.OK)
					{
						frm.Dispose();
						return;
					}
					DateTime Today = (DateTime)frm.ReturnValue;
					frm.Dispose();
					ExportRPT_003(Today);
				}
			}
			else if (tab.SelectedItem == TabPage_Chart)
			{
				// The chart has no selection checks before it is exported.
				ExportChart();
			}
		}
		#endregion
	}
}
