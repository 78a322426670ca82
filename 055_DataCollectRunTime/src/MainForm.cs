/*
 * Adds a summary step to the data-collection form. The tree lists designed summary sheets, and a
 * toolbar button fills formulas into the active sheet. On click, the selection becomes a quoted
 * SQL IN list and matching cell rows are fetched through the service agent. The sheet's Tag XML is
 * then parsed into CellTag entries, and each entry's source values are joined into its formula at
 * its destination cell.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Xml;
using Cyroto.Services;
using Cyroto.Client;
using Cyroto.Client.BizUI;
using Cyroto.Client.BizUI.UIBase;
using Cyroto.Client.BizUIS;
using SheetDesign;
using FarPoint.Win.Spread;



namespace DataCollectRunTime
{
	public class MainForm: DataCollect.MainForm
	{
		/// <summary>
		/// Filled by GetCellItems and cleared on every AnalyseXML call, so it holds only the latest
		/// parse.
		/// </summary>
		protected List<CellTag> cellTags = new List<CellTag>();

		public MainForm()
			: base()
		{
			this.GUID = "3111D9AC-7322-4bd0-9F48-12CA5A8CA316";
			this.Text = "汇总运行时";
		}

		public override void LoadUI()
		{
			base.LoadUI();
		}

		public override void InitializeTreeView()
		{
			this.tabControl.TabPages.Remove(this.TabPageRight);

			BizUIS bizUIS = new BizUIS();
			bizUIS.TopNodeText = "已设计汇总表";
			bizUIS.LoadTrees(this.TreeViewLeft, "ComputSheet");

			this.TreeViewLeft.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.TreeViewLeft_NodeMouseDoubleClick);
		}

		public override void LoadToolBar()
		{
			try
			{
				base.LoadToolBar();
				this.MyToolStrip.Items.Add(new ToolStripSeparator());
				ToolStripButton btnComput = new ToolStripButton("汇总", ImgResource.Sign);
				btnComput.ToolTipText = "汇总";
				btnComput.Click += new EventHandler(this.btnComput_Click);
				this.MyToolStrip.Items.Add(btnComput);
			}
			catch (Exception ex)
			{ }
		}

		private void btnComput_Click(object sender, EventArgs e)
		{
			try
			{
				// Doubles single quotes and turns each pipe into quote-comma-quote, so "a|b"
				// becomes "a','b", which GetCellData wraps into ('a','b').
				string condition = this.SelectData.Replace("'", "''").Replace("|", "','");
				DataTable table = this.GetCellData(condition);

				this.AnalyseXML();

				foreach (CellTag cellTag in cellTags)
				{
					// TargetX and TargetY are matched against the source cell's row and column,
					// inserted unquoted into the filter.
					DataRow[] rows = table.Select("CELLROW=" + cellTag.TargetX + " and CELLCOLUMN =" + cellTag.TargetY);

					StringBuilder replace = new StringBuilder();
					for (int i = 0; i < rows.Length; i++)
					{
						replace.Append(rows[i]["CONTENT"]);
						if (i != rows.Length - 1)
						{
							replace.Append(",");
						}
					}

					// For Formula "SUM" and contents 3 and 5 this gives "SUM(3,5)"; with no
					// matching rows it gives "SUM()".
					string formula = cellTag.Formula + "(" + replace.ToString() + ")";

					// A non-numeric X or Y throws here, landing in the catch below and skipping
					// the remaining entries.
					this.Cell.Cell.ActiveSheet.Cells[int.Parse(cellTag.X), int.Parse(cellTag.Y)].Formula = formula;
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show("发生未处理的错误:" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void AnalyseXML()
		{
			cellTags.Clear();

			using (TextReader tr = new StringReader(this.Cell.Cell.ActiveSheet.Tag as string))
			{
				XmlTextReader xmlReader = new XmlTextReader(tr);
				xmlReader.XmlResolver = null;
				this.GetCellItems(xmlReader);
			}
		}

		private void GetCellItems(XmlTextReader reader)
		{
			// CellTag is a struct, so each Add at "Y" stores a copy; fields not reread carry over
			// to the next entry.
			CellTag cellTag = new CellTag();

			while (reader.Read())
			{
				if (reader.IsEmptyElement || reader.NodeType != XmlNodeType.Element)
					continue;
				switch (reader.LocalName)
				{
					case "Formula":
						cellTag.Formula = reader.ReadString();
						break;
					case "TargetX":
						cellTag.TargetX = reader.ReadString();
						break;
					case "TargetY":
						cellTag.TargetY = reader.ReadString();
						break;
					case "X":
						cellTag.X = reader.ReadString();
						break;
					case "Y":
						cellTag.Y = reader.ReadString();

						cellTags.Add(cellTag);
						break;
					// Nested Comput elements recurse with a fresh CellTag but share the reader and
					// list.
					case "Comput":
						this.GetCellItems(reader);
						break;
				}
			}
		}

		private DataTable GetCellData(string condition)
		{
			string sql = "select CELLROW,CELLCOLUMN,OFSHEET,OFMODE,CONTENT from BIZ_SYS_SHEETCELL where OFDATA in('" + condition + "')";

			DataTable dataTable = (DataTable)Agent.CallService("Cyroto.BO.LoginBO.dll", "GetDataTable", new object[] { sql });

			return dataTable;
		}


	}

	public struct CellTag
	{
		public CellTag(string targetX, string targetY, string x, string y, string formula)
		{
			this.TargetX = targetX;
			this.TargetY = targetY;
			this.X = x;
			this.Y = y;
			this.Formula = formula;
		}

		public string X;
		public string Y;
		public string TargetX;
		public string TargetY;
		public string Formula;
	}
}
