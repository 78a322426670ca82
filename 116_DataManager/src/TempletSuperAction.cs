/*
 * Displays a spreadsheet template beside a docked filter tree and fills part of the active sheet
 * from a query stored in the sheet's @SuperAction tag item. The 输出 button, or a tree double-click,
 * runs CanGetValue and then SetSuperActionValue. In that pipeline, GetSuperSQL fills the
 * placeholders, GetSuperData runs the query and adds a row number, SetRows removes the previous
 * run's rows and copies the template block, and SetValueToCell writes the values. A double-click
 * also turns the node and its ancestors into a WHERE fragment and XML, kept in the shared custom
 * cache under the cell's GUID. Compute loads the tree settings that govern this filtering.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using FarPoint.Win.Spread;

using Cyroto.Services;
using Cyroto.Common.BizCommon;
using Cyroto.Client.BizUIS;
using Cyroto.Common.Split;
using IS.VELVETO.WinUI.Docking;
using SheetDesign;
using IS.VELVETO.WinUI.DataExpress.Grid;
using IS.VELVETO.WinUI.DataExpress.Editors;

namespace DataManager
{
	public class TempletSuperAction : TempletBasic
	{
		private System.Windows.Forms.Panel Left_Panel = new System.Windows.Forms.Panel();
		private System.Windows.Forms.TreeView LeftTree = new System.Windows.Forms.TreeView();
		private System.Windows.Forms.Panel Panel_right = new System.Windows.Forms.Panel();
		/// <summary>
		/// Last query result with its start column, start row and rows per record; SetRows stores
		/// all four and SetStyleBeforeCompute reads them back.
		/// </summary>
		private DataTable dt_Value;
		private int Begin_Col;
		private int Begin_Row;
		private string Row_Count;
		/// <summary>
		/// Entries of the form "treeFlag:column[:operator]" separated by ";"; an empty value or "0"
		/// turns off tree filtering and the double-click output.
		/// </summary>
		private string _TreeTagers = "";
		/// <summary>
		/// 关联树的表名和树名
		/// </summary>
		public virtual string TreeTagers
		{
			get
			{
				return _TreeTagers;
			}
			set
			{
				_TreeTagers = value;
			}
		}
		/// <summary>
		/// A value of 1 makes CanGetValue demand a selected tree node whose type flag appears in
		/// MstTagers; any other value lets output run freely.
		/// </summary>
		protected int _TreeNSTSeled = 0;
		protected virtual int TreeNSTSeled
		{
			get
			{
				return _TreeNSTSeled;
			}
			set
			{
				_TreeNSTSeled = value;
			}
		}
		/// <summary>
		/// Type flags checked by substring search (IndexOf) in CanGetValue, so "A01" also matches
		/// inside "XA012".
		/// </summary>
		protected string _MstTagers = "";
		protected virtual string MstTagers
		{
			get
			{
				return _MstTagers;
			}
			set
			{
				_MstTagers = value;
			}
		}
		public TempletSuperAction()
		{
			this.Load += new System.EventHandler(this.TempletSuperAction_Load);
		}
		public virtual void TempletSuperAction_Load(object sender, EventArgs e)
		{
			try
			{
				// The output button goes before the last two toolbar items, so the toolbar must
				// already hold at least two items.
				ToolStripItem tool = new ToolStripButton("输出");
				tool.Image = Cyroto.Client.Resources.IcoResource.dll;
				tool.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				tool.Click += new EventHandler(ComputeItem_Click);
				MyToolStrip.Items.Insert(MyToolStrip.Items.Count - 2, tool);
				// Closing saves the dock layout first; after the form has closed, ClearObject
				// disposes the grid.
				FormClosing += new FormClosingEventHandler(TempletSuperAction_FormClosing);
				FormClosed+=new FormClosedEventHandler(TempletSuperAction_FormClosed);
				this.RefreshDockWindow();
			}
			catch (Exception Err)
			{
				System.Windows.Forms.MessageBox.Show(Err.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		protected virtual void TempletSuperAction_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				ClearObject();
			}
			catch
			{
			}
		}
		public override void LoadDockBase()
		{
			try
			{
				LeftTree.Dock = DockStyle.Fill;
				Left_Panel.Controls.Add(LeftTree);
				// Removing the handler before adding it keeps a repeated LoadDockBase call from
				// attaching a second handler, which would compute twice per double-click.
				LeftTree.NodeMouseDoubleClick-=new System.Windows.Forms.TreeNodeMouseClickEventHandler(LeftTree_NodeMouseDoubleClick);
				LeftTree.NodeMouseDoubleClick+=new System.Windows.Forms.TreeNodeMouseClickEventHandler(LeftTree_NodeMouseDoubleClick);
				IS.VELVETO.WinUI.Docking.Content LT = DockManager.Contents.Add(Left_Panel, "筛选树");
				WindowContent treeContent = DockManager.AddContentWithState(LT, IS.VELVETO.WinUI.Docking.State.DockLeft);
				// The filter tree cannot be closed, only auto-hidden, because the double-click
				// filtering depends on it.
				LT.CloseButton = false;
				DockManager.BringAutoHideIntoView(LT);
				panelCell.Dock = DockStyle.Fill;
				//表格
				Cell = new Cyroto.Client.BizUI.CellControl();
				Cell.Parent = panelCell;
				Cell.Dock = DockStyle.Fill;
				SetAttributeCell();
				panelCell.BringToFront();
				this.RefreshDockWindow();
			}
			catch (Exception Err)
			{
				System.Windows.Forms.MessageBox.Show(Err.ToString());
			}
		}
		private void TempletSuperAction_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.SaveDockWindow();
		}
		/// <summary>
		/// Disposes the sheets from the last index down, then the spread control and the form, with
		/// each step in its own try so one failure does not stop the rest.
		/// </summary>
		private void ClearObject()
		{
			try
			{
				for (int i = Cell.Cell.Sheets.Count - 1; i >= 0; i--)
				{
					try
					{
						Cell.Cell.Sheets[i].Dispose();
					}
					catch
					{
					}
				}
				try
				{
					Cell.Cell.Sheets.Clear();
				}
				catch
				{
				}
				try
				{
					Cell.Cell.Dispose();
				}
				catch
				{
				}
				try
				{
					Cell = null;
				}
				catch
				{
				}
				try
				{
					try
					{
						Cell.Dispose();
					}
					catch
					{
					}
					this.Dispose();
					GC.Collect();
				}
				catch
				{
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// A null or empty TopCode loads the whole named tree; otherwise only the branch under that
		/// code is loaded.
		/// </summary>
		public virtual void LoadTree(string TreeName, string TopCode)
		{
			BizUIS uis = new BizUIS();
			if (TopCode == "" || TopCode == null)
			{
				uis.LoadTrees(LeftTree, TreeName);
			}
			else
			{
				uis.LoadTreesByTopCode(LeftTree, TreeName, TopCode);
			}
		}
		public virtual void LeftTree_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
		{
			try
			{
				TreeNode now_node = e.Node;
				Cyroto.Client.Selection select = (Cyroto.Client.Selection)now_node.Tag;
				// Both cache keys are created empty first, so the indexer writes below always find
				// an existing entry.
				if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(Cell.GUID))
				{
					Cyroto.Common.ContextCache.Cache.CustomCache.Add(Cell.GUID, "");
				}
				if (!Cyroto.Common.ContextCache.Cache.CustomCache.Contains(Cell.GUID + "_TAGGER"))
				{
					Cyroto.Common.ContextCache.Cache.CustomCache.Add(Cell.GUID + "_TAGGER", "");
				}
				string TaggerXml = "";
				// Builds a WHERE fragment from this node and its ancestors, plus matching XML,
				// using the TreeTagers mapping.
				string sSql = GetRunTimeSQL(e.Node, TreeTagers, out TaggerXml);
				string AccountHappendate = "";
				if (TreeTagers != "" && TreeTagers != "0")
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					// The cache is written before RecalculateAll and the output run, so both
					// happen with the new condition already in place.
					Cyroto.Common.ContextCache.Cache.CustomCache[Cell.GUID] = sSql;
					Cyroto.Common.ContextCache.Cache.CustomCache[Cell.GUID + "_TAGGER"] = TaggerXml;
					Cell.CellActiveSheet.RecalculateAll();
					ComputeItem_Click(null, new EventArgs());
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
			}
			catch (Exception Err)
			{
				System.Windows.Forms.MessageBox.Show(Err.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		//@SuperAction/
		public void ComputeItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (!CanGetValue()) return;
				SetSuperActionValue();
			}
			catch (Exception Err)
			{
				System.Windows.Forms.MessageBox.Show(Err.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// Reads the template row from BIZ_CDR_PRJMODE by ID, with quotes doubled. A DBNull or
		/// empty TreeNSTSeled becomes 0. The tree is loaded only when TreeName is non-empty, and
		/// then the base Compute runs with the template ID.
		/// </summary>
		public override void Compute(TreeNode SelectedNode)
		{
			ClickNode = SelectedNode;
			Cyroto.Client.Selection select = ClickNode.Tag as Cyroto.Client.Selection;
			templetID = select.ID;
			string sqlstr = "select * from BIZ_CDR_PRJMODE where ID='" + (templetID ?? "").Replace("'", "''") + "'";
			DataTable dtTempletProp = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sqlstr);
			string SheetName = "";
			string TreeTopCode = "";
			if (dtTempletProp != null)
			{
				if (dtTempletProp.Rows.Count > 0)
				{
					SheetName = Convert.ToString(dtTempletProp.Rows[0]["TreeName"]);
					TreeTopCode = Convert.ToString(dtTempletProp.Rows[0]["TreeTopCode"]);
					TreeTagers = Convert.ToString(dtTempletProp.Rows[0]["TreeTagers"]);
					if (dtTempletProp.Rows[0]["TreeNSTSeled"] == DBNull.Value)
					{
						TreeNSTSeled = 0;
					}
					else
					{
						if (!string.IsNullOrEmpty(dtTempletProp.Rows[0]["TreeNSTSeled"].ToString()))
						{
							TreeNSTSeled = Convert.ToInt32(dtTempletProp.Rows[0]["TreeNSTSeled"]);
						}
						else
						{
							TreeNSTSeled = 0;
						}
					}
					MstTagers = Convert.ToString(dtTempletProp.Rows[0]["MstTagers"]);
				}
			}
			if (SheetName != "")
			{
				LoadTree(SheetName, "");
			}
			Compute(TempletID);
			AfterSave += new ReportAfterSave(TempletSuperAction_AfterSave);
		}
		public virtual void SetSuperActionValue()
		{
			try
			{
				//@SuperAction/
				FarPoint.Win.Spread.SheetView sheet = Cell.CellActiveSheet;
				// Without an @SuperAction tag item on the sheet, or when GetSuperSQL returns empty
				// because the dialog was cancelled, the sheet is left unchanged.
				Cell.ReRegeditMthd(Cell);
				//得到超级公式元数据（在模板的定义中进行设置）
				DataRow Row = cellUtility.GetSheetTagItem(Cell.CellActiveSheet, "@SuperAction");
				if (Row == null) return;
				string sBeginCell = "";
				string sRowCount = "";
				//得到sql并解析成真正的sql
				string sSql = GetSuperSQL(sheet, Row, out sBeginCell, out sRowCount);
				if (string.IsNullOrEmpty(sSql)) return;
				//得到数据
				DataTable dt = GetSuperData(sSql);
				int iBeginRow;
				int iBeginCol;
				// SetRows must run before SetValueToCell, because it removes old output rows and
				// inserts the copies that SetValueToCell then fills.
				SetRows(sheet, dt, sBeginCell, sRowCount, out iBeginCol, out iBeginRow);
				SetValueToCell(sheet, dt, iBeginRow, iBeginCol, sRowCount);
			}
			catch (Exception Err)
			{
				System.Windows.Forms.MessageBox.Show(Err.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// 将给出的数据填充到Sheet对象的指定位置
		/// </summary>
		/// <param name="sheet">sheet对象</param>
		/// <param name="dt">数据</param>
		/// <param name="iBeginRow">起始行</param>
		/// <param name="iBeginCol">起始列</param>
		/// <param name="sRowCount">sql返回行数</param>
		public virtual void SetValueToCell(FarPoint.Win.Spread.SheetView sheet, DataTable dt,
			int iBeginRow, int iBeginCol, string sRowCount)
		{
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				for (int j = 0; j < dt.Columns.Count; j++)
				{
					// Record i lands on sheet row i*step+begin. For example, with a step of 2 and
					// a start row of 5, records go to rows 5, 7 and 9, and column j goes to begin
					// column + j.
					sheet.Cells[i * Convert.ToInt32(sRowCount) + iBeginRow, j + iBeginCol].Value = dt.Rows[i][j];
				}
			}
			//防止移动光标时将值覆盖上
			for (int i = iBeginRow + Convert.ToInt32(sRowCount); i < dt.Rows.Count * Convert.ToInt32(sRowCount) + iBeginRow; i++)
			{
				sheet.Rows[i].Tag = "SuperValue";
			}
		}
		/// <summary>
		/// 插入行数
		/// </summary>
		/// <param name="sheet">Sheet对象</param>
		/// <param name="dt">数据集</param>
		/// <param name="sBeginCell">开始填充单元格</param>
		/// <param name="sRowCount">每行单元格行数</param>
		/// <param name="iBeginCol">开始填充单元格列下标</param>
		/// <param name="iBeginRow">开始填充单元格行下标</param>
		public virtual void SetRows(FarPoint.Win.Spread.SheetView sheet, DataTable dt,
			string sBeginCell, string sRowCount, out int iBeginCol, out int iBeginRow)
		{
			// sBeginCell is a cell address resolved by the sheet; both indexes are zero-based.
			iBeginCol = sheet.Cells[sBeginCell].Column.Index;
			iBeginRow = sheet.Cells[sBeginCell].Row.Index;
			//清理所有物理物理行Tag
			for (int i = 0; i < sheet.Rows.Count; i++)
			{
				string tag = Convert.ToString(sheet.Rows[i].Tag);
				// After Remove, index i points at the next row, so the while loop removes a run of
				// consecutive tagged rows without skipping any. The bounds check stops at the
				// sheet's end.
				while (tag == "SuperValue")
				{
					sheet.Rows[i].Remove();
					tag = i < sheet.Rows.Count ? Convert.ToString(sheet.Rows[i].Tag) : "";
				}
			}
			//如果为空也要换置空值
			if (dt == null)
			{
				// With no data, every column of the start row is blanked, so the previous run's
				// values do not stay on screen.
				for (int i = 0; i < sheet.ColumnCount; i++)
				{
					sheet.Cells[iBeginRow, i].Value = "";
				}
			}
			else
			{
				if (dt.Rows.Count < 1)
				{
					for (int i = 0; i < sheet.ColumnCount; i++)
					{
						sheet.Cells[iBeginRow, i].Value = "";
					}
				}
				else
				{
					// One template block already exists, so only Rows.Count - 1 further copies are
					// inserted, each sRowCount rows tall.
					IncreamentRow(iBeginRow, dt.Rows.Count - 1, Convert.ToInt32(sRowCount));
					dt_Value = dt;
					Begin_Col = iBeginCol;
					Begin_Row = iBeginRow;
					Row_Count = sRowCount;
					SetStyleBeforeCompute(sheet);
				}
			}
		}
		/// <summary>
		/// 通过sql执行结果返回数据
		/// </summary>
		/// <param name="sSql">逻辑处理过并且可以执行的sql</param>
		/// <returns>结果集</returns>
		public virtual DataTable GetSuperData(string sSql)
		{
			DataTable dt = Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", sSql) as DataTable;
			// The appended column holds 1-based row numbers (1, 2, 3…). It is the last column, so
			// it is written just right of the query's own columns.
			dt.Columns.Add(new DataColumn("C_A0001_A0001", typeof(int)));
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				int index = i + 1;
				dt.Rows[i]["C_A0001_A0001"] = index;
			}
			return dt;
		}
		public virtual string GetSuperSQL(FarPoint.Win.Spread.SheetView sheet, DataRow Row, out string sBeginCell, out string sRowCount)
		{
			//获得sql
			string sSql = Row["sSql"].ToString();
			//获得开始填充的cell
			sBeginCell = Row["BeginCell"].ToString();
			//获得sql返回行数
			sRowCount = Row["RowCount"].ToString();
			//获得需要补充的字段
			byte[] bytes = (byte[])Row["Para"];
			DataTable dtPara = (DataTable)Cyroto.Common.Encoder.Serialize.DeSerializeFromBytes(bytes);
			// Placeholders are replaced in descending Index order, so "@12" is replaced before
			// "@1" can consume its prefix and leave a stray "2".
			DataRow[] dra = dtPara.Select("", "Index Desc");
			DataTable dtPosition = new DataTable("t");
			dtPosition.Rows.Clear();
			dtPosition.Columns.Clear();
			dtPosition.Columns.Add("Position");
			dtPosition.Columns.Add("Show");
			dtPosition.Columns.Add("Value");
			dtPosition.Columns.Add("SavePosition");
			dtPosition.Columns.Add("EnterType");
			//循环所有替换符号
			for (int i = 0; i < dra.Length; i++)
			{
				string Position = "";
				string sIndex = Convert.ToString(dra[i]["Index"]);
				//判断各种替换符号的值类型
				switch (Convert.ToInt32(dra[i]["Type"]))
				{
					case 0://cell值
						// With an empty Value, Position stays "", so the "@Index" marker is simply
						// removed from the SQL. The same happens for any Type other than 0 to 3.
						if (dra[i]["Value"] == DBNull.Value || dra[i]["Value"] == null || Convert.ToString(dra[i]["Value"]) == "")
							break;
						// Uses the displayed text of the referenced cell, with single quotes
						// doubled, and inserts it without surrounding quotes.
						Position = sheet.Cells[dra[i]["Value"].ToString()].Text.Replace("'", "''");
						break;
					case 1://字符类型
						Position = "'" + Convert.ToString(dra[i]["Value"]) + "'";
						break;
					case 2://纯文本
						Position = Convert.ToString(dra[i]["Value"]);
						break;
					case 3://Enter输入类型
						// Manual entries first get a temporary marker such as "{0}", built from
						// the loop position rather than Index. The dialog value replaces the
						// marker once the user confirms.
						Position = "{" + i.ToString() + "}";
						DataRow newDr3 = dtPosition.NewRow();
						newDr3["Position"] = Position;
						newDr3["Show"] = Convert.ToString(dra[i]["Value"]);						newDr3["SavePosition"] = Convert.ToString(dra[i]["SavePosition"]);
						newDr3["EnterType"] = dra[i]["EnterType"];
						dtPosition.Rows.Add(newDr3);
						break;
				}
				sSql = sSql.Replace("@" + sIndex, Position);
			}
			if (dtPosition.Rows.Count > 0)
			{
				Cyroto.Client.BizUI.CellDialogs.ElriRo.frmSuperActionForManual frmSPM = new Cyroto.Client.BizUI.CellDialogs.ElriRo.frmSuperActionForManual(dtPosition);
				frmSPM.ShowDialog();
				// A cancelled dialog returns "", which makes SetSuperActionValue stop without
				// touching the sheet.
				if (frmSPM.DialogResult != DialogResult.OK) return "";
				for (int i = 0; i < dtPosition.Rows.Count; i++)
				{
					DataRow dr = dtPosition.Rows[i];
					sSql = sSql.Replace(dr["Position"].ToString(), dr["Value"].ToString().Replace("'", "''"));
					// When a SavePosition address is given, the typed value is also written into
					// that cell, so the entry is visible on the sheet.
					if (!String.IsNullOrEmpty(Convert.ToString(dr["SavePosition"]))) sheet.Cells[Convert.ToString(dr["SavePosition"])].Value = Convert.ToString(dr["Value"]);
				 }
			}
			string otherString = "";
			// "&othercondition" is matched case-insensitively and replaced with an empty string.
			sSql = Regex.Replace(sSql, "&othercondition", otherString, RegexOptions.IgnoreCase);
			return sSql;
		}
		/// <summary>
		/// 批量插入行
		/// </summary>
		/// <param name="CopyRow">行Index</param>
		/// <param name="count">count</param>
		/// <param name="Step">Step</param>
		/// <returns></returns>
		public virtual bool IncreamentRow(int CopyRow, int count, int Step)
		{
			try
			{
				// A count below 1 inserts nothing and still counts as success.
				if (count < 1) return true;
				FarPoint.Win.Spread.SheetView ws = Cell.CellActiveSheet;
				int copyrow = CopyRow;
				int sFrom_Col = 0;
				int sTo_Col = 0;
				int sRow_Step = Step;
				// Despite its name, this local holds the column count; it is the width of each
				// copied block and hides the field of the same name.
				int Row_Count = ws.ColumnCount;
				int iNeedInc_Row = count * sRow_Step;
				// Grows the sheet so the template block fits before rows are inserted after it.
				if (ws.RowCount < copyrow + sRow_Step) ws.RowCount = copyrow + sRow_Step;
				// For example, CopyRow 5, count 3 and Step 2 insert 6 rows at index 7, and the
				// loop then copies the template to tops 7, 9 and 11.
				ws.Rows.Add(copyrow + sRow_Step, iNeedInc_Row);
				for (int i = 0; i < iNeedInc_Row; i += sRow_Step)
				{
					int top = copyrow + i + sRow_Step;
					// Copies the whole template block across all columns, starting at column 0.
					// The per-row height and back colour are then copied by hand.
					ws.CopyRange(copyrow, sFrom_Col, top, sTo_Col, sRow_Step, Row_Count, false);
					for (int j = 0; j < sRow_Step; j++)
					{
						ws.Rows[top + j].Height = ws.Rows[copyrow + j].Height;
						ws.Rows[top + j].NoteIndicatorColor = Color.White;
						ws.Rows[top + j].BackColor = ws.Rows[copyrow + j].BackColor;
					}
				}
			}
			catch (Exception Err)
			{
				System.Windows.Forms.MessageBox.Show(Err.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
		/// <summary>
		/// 收集节点及其上级节点所选类型及代码
		/// </summary>
		/// <param name="Node"></param>
		/// <param name="hash"></param>
		public virtual void GetRunTimeSQLs(TreeNode Node, ref Hashtable hash)
		{
			if (hash == null)
			{
				hash = new Hashtable();
			}
			TreeNode node = Node;
			if (node != null)
			{
				if (node.Tag != null)
				{
					if (node.Tag.GetType() == typeof(Cyroto.Client.Selection))
					{
						Cyroto.Client.Selection select = (Cyroto.Client.Selection)node.Tag;
						if (!hash.Contains(select.TypeFlag))
						{
							string Value = select.Value;
							hash.Add(select.TypeFlag, Value);
						}
						GetRunTimeSQLs(node.Parent, ref hash);
					}
				}
			}
		}
		/// <summary>
		/// For example, TreeTagers "T1:COL1;T2:COL2:=" with a node of flag T1 and value "01" under
		/// a T2 node of value "A" gives "COL1 like '01%'" and "COL2 = 'A'" joined by AND. The
		/// clause order follows the Hashtable's enumeration.
		/// </summary>
		public virtual string GetRunTimeSQL(TreeNode NowNode, string TreeTagers)
		{
			string result = "";
			if (TreeTagers != "" && TreeTagers != "0")
			{
				DataTable TreeTable = new DataTable("TT");
				TreeTable.Columns.Add("TREETAGER", typeof(string));
				TreeTable.Columns.Add("TABLETAGER", typeof(string));
				TreeTable.Columns.Add("SYMBOL", typeof(string));
				//将"SuperAction:d_000000000360:like;Edit_CASE2:A0100:="格式的字符串分割成表格
				string[] TreeString = Cyroto.Common.Split.Spliter.SplitString(TreeTagers, ";");
				for (int i = 0; i < TreeString.Length; i++)
				{
					DataRow newRow = TreeTable.NewRow();
					string[] NewTreeString = Cyroto.Common.Split.Spliter.SplitString(TreeString[i], ":");
					newRow["TREETAGER"] = NewTreeString[0];
					newRow["TABLETAGER"] = NewTreeString[1];
					// The operator is optional and defaults to "like", which gets a trailing % so
					// the value matches as a prefix.
					if (NewTreeString.Length >= 3)
					{
						newRow["SYMBOL"] = NewTreeString[2];
					}
					else
					{
						newRow["SYMBOL"] = "like";
					}
					TreeTable.Rows.Add(newRow);
				}
				TreeTable.AcceptChanges();
				//将当前所有节点所选类型及代码保存
				Hashtable hash = new Hashtable();
				GetRunTimeSQLs(NowNode, ref hash);
				// The Keys and Values of an unchanged Hashtable enumerate in the same order, so
				// keys[i] and values[i] stay paired. Flags that have no TreeTagers entry are
				// skipped.
				for (int i = 0; i < hash.Count; i++)
				{
					ArrayList keys = new ArrayList(hash.Keys);
					ArrayList values = new ArrayList(hash.Values);
					string key = keys[i].ToString();
					string value = values[i].ToString();
					DataRow[] SelectRows = TreeTable.Select("TREETAGER = '" + key + "'");
					if (SelectRows.Length > 0)
					{						
						string Symbol = SelectRows[0]["SYMBOL"].ToString().ToLower().Trim();
						string ColTag = SelectRows[0]["TABLETAGER"].ToString();
						if (Symbol == "like")
						{
							result += ColTag + " " + Symbol + " '" + value.Replace("'", "''") + "%'";
						}
						else
						{
							result += ColTag + " " + Symbol + " '" + value.Replace("'", "''") + "'";
						}
						result += " AND ";
					}
				}
			}
			result = result.Trim();
			// TrimEnd removes trailing 'A', 'N' and 'D' characters, which strips the final "AND"
			// left after the last clause.
			result = result.TrimEnd("AND".ToCharArray());
			return result;
		}
		/// <summary>
		/// Builds the same WHERE fragment as the two-argument overload. It also returns a
		/// &lt;TAGGERS&gt; document with one &lt;TAGERITEM&gt; for each matched flag, holding the
		/// flag, column, escaped value and operator. When filtering is off, TaggerXml is "".
		/// </summary>
		protected string GetRunTimeSQL(TreeNode NowNode, string TreeTagers, out string TaggerXml)
		{
			TaggerXml = "";
			string result = "";
			if (TreeTagers != "" && TreeTagers != "0")
			{
				DataTable TreeTable = new DataTable("TT");
				TreeTable.Columns.Add("TREETAGER", typeof(string));
				TreeTable.Columns.Add("TABLETAGER", typeof(string));
				TreeTable.Columns.Add("SYMBOL", typeof(string));
				//将"SuperAction:d_000000000360:like;Edit_CASE2:A0100:="格式的字符串分割成表格
				string[] TreeString = Cyroto.Common.Split.Spliter.SplitString(TreeTagers, ";");
				for (int i = 0; i < TreeString.Length; i++)
				{
					DataRow newRow = TreeTable.NewRow();
					string[] NewTreeString = Cyroto.Common.Split.Spliter.SplitString(TreeString[i], ":");
					newRow["TREETAGER"] = NewTreeString[0];
					newRow["TABLETAGER"] = NewTreeString[1];
					if (NewTreeString.Length >= 3)
					{
						newRow["SYMBOL"] = NewTreeString[2];
					}
					else
					{
						newRow["SYMBOL"] = "like";
					}
					TreeTable.Rows.Add(newRow);
				}
				TreeTable.AcceptChanges();
				//将当前所有节点所选类型及代码保存
				Hashtable hash = new Hashtable();
				GetRunTimeSQLs(NowNode, ref hash);
				TaggerXml = "<TAGGERS>";
				for (int i = 0; i < hash.Count; i++)
				{
					ArrayList keys = new ArrayList(hash.Keys);
					ArrayList values = new ArrayList(hash.Values);
					string key = keys[i].ToString();
					string value = values[i].ToString();
					DataRow[] SelectRows = TreeTable.Select("TREETAGER = '" + key + "'");
					if (SelectRows.Length > 0)
					{
						string Symbol = SelectRows[0]["SYMBOL"].ToString().ToLower().Trim();
						string ColTag = SelectRows[0]["TABLETAGER"].ToString();
						if (Symbol == "like")
						{
							result += ColTag + " " + Symbol + " '" + value.Replace("'", "''") + "%'";
						}
						else
						{
							result += ColTag + " " + Symbol + " '" + value.Replace("'", "''") + "'";
						}
						result += " AND ";
						TaggerXml += "<TAGERITEM>";
						TaggerXml += "<TAGER>" + key + "</TAGER>";
						TaggerXml += "<COLEXP>" + ColTag + "</COLEXP>";
						TaggerXml += "<VALUE>" + System.Security.SecurityElement.Escape(value) + "</VALUE>";
						TaggerXml += "<SYM>" + Symbol + "</SYM>";
						TaggerXml += "</TAGERITEM>";
					}
				}
				TaggerXml += "</TAGGERS>";
			}
			result = result.Trim();
			result = result.TrimEnd("AND".ToCharArray());
			return result;
		}
		public virtual bool CanGetValue()
		{
			try
			{
				// Any value other than 1 skips the tree check entirely. Otherwise a selected node
				// is required, and an exception such as a failed cast shows a warning and returns
				// false.
				if (TreeNSTSeled != 1) return true;
				if (LeftTree.SelectedNode == null) return false;
				Cyroto.Client.Selection select = (Cyroto.Client.Selection)LeftTree.SelectedNode.Tag;
				if (string.IsNullOrEmpty(MstTagers)) return false;
				if (MstTagers.IndexOf(select.TypeFlag) < 0) return false;
				return true;
			}
			catch (Exception Err)
			{
				System.Windows.Forms.MessageBox.Show(Err.Message, "提示", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		}
		/// <summary>
		/// 运算前设置Sheet的相关属性（子类覆盖）
		/// </summary>
		/// <param name="sheet">Sheet</param>
		public override void SetStyleBeforeCompute(FarPoint.Win.Spread.SheetView sheet)
		{
			// A new sheet has no output yet (dt_Value is set by the first 输出).
			if (dt_Value == null) return;
			// Tags each filled cell as @DataZone, using the same row and column arithmetic as
			// SetValueToCell.
			for (int i = 0; i < dt_Value.Rows.Count; i++)
			{
				for (int j = 0; j < dt_Value.Columns.Count; j++)
				{
					cellUtility.AddSheetTagItem(sheet, new Cyroto.Common.Encoder.TagerStruct(i * Convert.ToInt32(Row_Count) + Begin_Row, j + Begin_Col, "@DataZone", ""));
				}
			}
		}
		/// <summary>
		/// 打开前设置Sheet的相关属性（子类覆盖）
		/// </summary>
		/// <param name="sheet">Sheet</param>
		public override void SetStyleBeforeOpen(FarPoint.Win.Spread.SheetView sheet)
		{
			base.SetStyleBeforeOpen(sheet);
		}
		public virtual void TempletSuperAction_AfterSave(Cyroto.Client.BizUI.CellControl Cell, FarPoint.Win.Spread.SheetView Sheet, Cyroto.Client.BizUIS.ReportArgs args)
		{
		}
	}
}
