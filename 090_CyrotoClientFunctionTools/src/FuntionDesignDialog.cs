/*
 * Defines and saves the calculation functions used in form cells, editing either a new definition
 * or one loaded by ID. On Load, setSystemFormState first fetches the row named by UpdateID and
 * fills the text boxes, keeping that row and its table. BindGrid then rebuilds the five-column
 * parameter grid from the row's PARAMETRERS XML and attaches editors fed from the parameter-type
 * table, which is cached in ParaTypeTable for drawing and saving. On OK, button1_Click writes each
 * parameter twice, as a flat "@type#desc#help#button#table" list inside NAME (GetParamStr) and as
 * XML in PARAMETRERS (ZuHeParamXml). It then inserts a new row, plus a linked system-function row
 * when needed, or sends the edited table back. Callers must set IsUpdate, UpdateID, TypeCode and
 * optionally IsSystemFun before showing the dialog, and read ID after an OK result.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Cyroto.Client.BizUI;
using Cyroto.Common.Encoder;
using Cyroto.Services;
using Cyroto.Common.BizCommon;
using IS.VELVETO.WinUI.DataExpress.Editors;
using IS.VELVETO.WinUI.DataExpress.Grid.Columns;
using IS.VELVETO.WinUI.DataExpress.Grid.Views.Base;

namespace Cyroto.Client.FunctionTools
{
	/// <summary>
	/// 方法设计器
	/// </summary>
	public class FuntionDesignDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Function name: saved alone as MTHDNAME and as the prefix of NAME, before the
		/// parenthesised parameter string.
		/// </summary>
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Description: saved to DESCRIPTION and, for system functions, to the linked row's
		/// description as well.
		/// </summary>
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Help text, saved to HELPINFO.
		/// </summary>
		private System.Windows.Forms.TextBox textBox3;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Its data source is the DataTable that BindGrid builds; save code reads rows back both
		/// from the grid view and from that table.
		/// </summary>
		private IS.VELVETO.WinUI.DataExpress.Grid.GridControl gridControl1;
		private IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Assembly text, saved to ASSEMBLYDLL and, for system functions, to the linked row's
		/// "assembly" column.
		/// </summary>
		private System.Windows.Forms.TextBox textBox4;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Class text, saved to CLASSNAME and also written into the linked row's "mthdname" column.
		/// </summary>
		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Maps to ISSQLMTHD as 1 or 0; on load it is checked only when the stored flag reads "1".
		/// </summary>
		private System.Windows.Forms.CheckBox ChkSql;
        /// <summary>
        /// Read only at save time: when checked it forces IsSystemFun to true, which adds the
        /// linked system-function row.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox_IsSys;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// 函数类型表
		/// </summary>
		private static readonly string funTypeTable = "SYS_METHODTYPE";
		/// <summary>
		/// 函数表
		/// </summary>
		private static readonly string funTable = "SYS_CELLMETHOD";
		/// <summary>
		/// 自定义函数表
		/// </summary>
		private static readonly string customFunTable = "SYS_CELLSYSMTHD";
		/// <summary>
		/// 函数参数类型
		/// </summary>
		private static readonly string funParamterTable = "SYS_MTHDPARATYPE";
		/// <summary>
		/// 自定义函数表
		/// </summary>
		private static readonly string sysFunTable = "SYS_CELLSYSMTHD";
		/// <summary>
		/// 是否更新
		/// </summary>
		private bool _isUpdate =false;
		/// <summary>
		/// 是否为系统函数
		/// </summary>
		private bool _isSystemFun=false;
		/// <summary>
		/// 类型KEY
		/// </summary>
		private string typeCode = "";

		/// <summary>
		/// 要修改的数据行
		/// </summary>
		System.Data.DataRow UpdateRow = null;
		/// <summary>
		/// 要修改的系统函数数据行
		/// </summary>
		System.Data.DataRow UpdateSystemFunRow = null;
		/// <summary>
		/// 要修改的系统函数数据表
		/// </summary>
		DataTable UpdateSysteFunTable = null;
		/// <summary>
		/// 参数类型表
		/// </summary>
		DataTable ParaTypeTable = null;
        /// <summary>
        /// 当前要更新的表
        /// </summary>
        DataTable UpdateTable = null;
		/// <summary>
		/// 构造函数
		/// </summary>
		public FuntionDesignDialog()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Hooked here so that parameter-type cells, which may hold a raw type code, are drawn
			// with that type's description.
			this.gridView1.CustomDrawCell += new IS.VELVETO.WinUI.DataExpress.Grid.Views.Base.RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
		}

		/// <summary>
		/// Changes only the displayed text, never the cell value, so save code still sees the code
		/// or the combo item. It relies on BindGrid having filled ParaTypeTable before the grid
		/// paints.
		/// </summary>
		private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.Column.FieldName == "参数类型")
			{
				// A null cell keeps the grid's default text.
				if (e.CellValue != null)
				{
					string rowvalue= e.CellValue.ToString();
					// The cell value is matched against PARATYPE inside a quoted filter literal.
					// For example, a cell holding code T whose row describes it as "Number" is
					// drawn as "Number".
					DataRow[] datarows = this.ParaTypeTable.Select("PARATYPE = '" + rowvalue + "'");
					// Falls back to the raw value when no type row matches, so unknown codes stay
					// visible.
					string rowdes = e.CellValue.ToString();
					if (datarows.Length > 0)
					{
						rowdes = datarows[0]["description"].ToString();
					}
					e.DisplayText =rowdes;
				} 
			}
		}

		/// <summary>
		/// 当前函数ID
		/// </summary>
		private string id;
		/// <summary>
		/// 当前函数ID
		/// </summary>
		public string ID
		{
			// Set to the saved function's row ID after a successful insert or update, for the
			// caller to read.
			get { return id; }
			set { id = value; }
		}
		/// <summary>
		/// 判断是否为修改状态，如果是修改状态且为系统函数那么相应的文本框应该处于不可用状态
		/// </summary>
		private void setSystemFormState()
		{
			// Runs only in edit mode with an ID. Otherwise the text boxes stay empty and UpdateRow
			// stays null, which sends both BindGrid and the save button down their new-function
			// paths.
			if (IsUpdate && UpdateID != null)
			{
				string sql = "select * from " + funTable + " ";
				// Doubles any single quote so the ID stays within its quoted literal.
				string where = " ID='" + this.UpdateID.Replace("'", "''") + "'";
                string callname = "GetDataTableWithRowAuth";
                string dllname = "Cyroto.BO.BOBase.dll";
                // The service gets the table name, the select text and the where clause as
                // separate arguments and returns a DataTable, or something else that the cast
                // turns into null.
                DataTable dt = Agent.CallService(dllname, callname, funTable, sql, where) as DataTable;
				if (dt!=null&&dt.Rows.Count>0)
				{
					DataRow row = dt.Rows[0];
					string funinfo = row["NAME"].ToString();
					// NAME is stored as "name(params)", so splitting on the parentheses leaves the
					// bare name in element 0; for example "Sum(@T#a#b#0#0)" gives "Sum".
					string[] temp = funinfo.Split(new char[] { '(',')'});
					textBox1.Text = temp[0];
					textBox2.Text = row["DESCRIPTION"].ToString();
					textBox3.Text = row["HELPINFO"].ToString();
					// Both are kept for saving. UpdateRow is edited in place, and UpdateTable is
					// what UpdateData sends, so the row must stay inside that table.
					this.UpdateRow = row;
                    this.UpdateTable = dt;
                    DataSet sysds = Agent.CallService(dllname, "GetDataSet", "select * from " + sysFunTable + " where CELLMTHDID = @p0", new object[] { this.UpdateID }) as DataSet;
                    if (sysds != null && sysds.Tables[0].Rows.Count > 0)
                    {
                        this.UpdateSysteFunTable = sysds.Tables[0];
                        this.UpdateSystemFunRow = sysds.Tables[0].Rows[0];
                    }
					textBox4.Text = row["assemblydll"].ToString();
					textBox5.Text = row["classname"].ToString();
					// The SQL box is enabled on both paths. It is only ever switched on here,
					// never off, so a new dialog starts unchecked.
					this.ChkSql.Enabled = true;
					if (row["issqlmthd"].ToString() == "1") this.ChkSql.Checked = true;
				}
				else
				{
					this.ChkSql.Enabled = true;
				}
			}
		}
		/// <summary>
		/// 将表格视图进行数据绑定
		/// </summary>
		private void BindGrid_()
		{
			// Builds the same grid as BindGrid, but parses the parameters out of the NAME string
			// instead of the PARAMETRERS XML. Its columns are untyped, so they hold strings.
			DataTable dt = new DataTable();
			DataColumn fPARAMT = new DataColumn(); fPARAMT.ColumnName = "参数类型";
			DataColumn fPARAMDESC = new DataColumn(); fPARAMDESC.ColumnName = "参数描述";
			DataColumn fPARAMHELP = new DataColumn(); fPARAMHELP.ColumnName = "参数帮助信息";
			DataColumn fPBUTTION = new DataColumn(); fPBUTTION.ColumnName = "参数是否显示录入按钮";
			DataColumn fPARAMTABLE = new DataColumn(); fPARAMTABLE.ColumnName = "参数只为表点列";
			dt.Columns.AddRange(new DataColumn[]{fPARAMT,fPARAMDESC,fPARAMHELP,fPBUTTION,fPARAMTABLE});
			if (this.UpdateRow != null)
			{
				string _function = UpdateRow["NAME"].ToString();

				// Element 1 is the text between the parentheses. For example,
				// "F(@A#d#h#0#1,@B#e#k#1)" yields "@A#d#h#0#1,@B#e#k#1", which is then split on
				// commas into one entry per parameter.
				string[] _params = _function.Split(new char[] { '(', ')' });
				if (_params.Length > 0)
				{
					string parameters = _params[1];
					string[] parms = parameters.Split(new char[] { ',' });
					foreach (string a in parms)
					{
						string[] currentparams = a.Split(new char[] { '#' });
						// Entries with four or fewer '#' parts are skipped. The fifth part is
						// optional and defaults to 0, so "@B#e#k#1" becomes a row with 0 in the
						// last column.
						if (currentparams != null && currentparams.Length>3)
						{
							DataRow row = dt.NewRow();
							// Loads the type table once on first need, so later entries reuse it
							// for lookups.
							if (ParaTypeTable == null)
							{
								string sql = "select * from " + funParamterTable;
                                string callname = "GetDataTableWithRowAuth";
                                string dllname = "Cyroto.BO.BOBase.dll";
                                this.ParaTypeTable = Agent.CallService(dllname, callname, funParamterTable, sql,"") as DataTable; 
							}
							
							string currentvalue =currentparams[0];
							if (ParaTypeTable != null && ParaTypeTable.Rows.Count>0)
							{
								// The '@' that GetParamStr puts before each type is stripped
								// before the lookup by PARATYPE.
								DataRow[] datarows = ParaTypeTable.Select("PARATYPE='"+currentparams[0].Replace("@","")+"'");
								if (datarows != null && datarows.Length > 0)
								{
									currentvalue = datarows[0]["description"].ToString();
								}
							}
							// This column receives the type's description, not its code, whenever
							// a match is found.
							row[0] = currentvalue;
							
							row[1] = currentparams[1];
							row[2] = currentparams[2];
							row[3] =currentparams[3];
							if(currentparams.Length>4)row[4] =currentparams[4];
							else row[4] =0;
							dt.Rows.Add(row);
						}
					}
				}				
			}
			// The old columns are cleared before binding so the grid regenerates them from dt. The
			// index-based editor assignments below depend on the AddRange order.
			this.gridView1.Columns.Clear();
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridControl1.DataSource = dt;
			IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemComboBox combox = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemComboBox();
			string sql_ = "select * from " + funParamterTable;
            string callname_ = "GetDataTableWithRowAuth";
            string dllname_ = "Cyroto.BO.BOBase.dll";
            // Reloaded unconditionally, replacing any copy fetched while parsing.
            this.ParaTypeTable = Agent.CallService(dllname_, callname_, funParamterTable, sql_, "") as DataTable; 
			if (ParaTypeTable != null && ParaTypeTable.Rows.Count > 0)
			{
				foreach (DataRow row in ParaTypeTable.Rows)
				{
					string des = row["Description"].ToString();
					string value = row["PARATYPE"].ToString();
					MethodParameterObj mp = new MethodParameterObj();
					mp.Description = des;
					mp.Value = value;
					combox.Items.Add(mp);
				}
			}
			this.gridView1.Columns[0].ColumnEdit = combox;
					
			IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit button = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit();
			// The checked and unchecked values are converted to the column's own type, string for
			// these untyped columns, so the editor stores "1" and "0", the same values GetParamStr
			// and the XML carry.
			button.ValueChecked = Convert.ChangeType(1, this.gridView1.Columns["参数是否显示录入按钮"].ColumnType);
			button.ValueUnchecked = Convert.ChangeType(0, this.gridView1.Columns["参数是否显示录入按钮"].ColumnType);
			button.AllowGrayed = false;
			this.gridView1.Columns[3].ColumnEdit = button;
			IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit button1 = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit();
			button1.ValueChecked = Convert.ChangeType(1, this.gridView1.Columns["参数只为表点列"].ColumnType);
			button1.ValueUnchecked = Convert.ChangeType(0, this.gridView1.Columns["参数只为表点列"].ColumnType);
			button1.AllowGrayed = false;
			this.gridView1.Columns[4].ColumnEdit = button1;
			foreach (GridColumn column in this.gridView1.Columns)
			{
				// Auto width is off, so every column gets a fixed width.
				column.Width = 145;
			}

		}
		/// <summary>
		/// 将表格视图进行数据绑定
		/// </summary>
		private void BindGrid()
		 {
			DataTable dt = new DataTable();
			// Typed as Object so one column can hold both the combo's MethodParameterObj items and
			// the plain code strings loaded from XML; ZuHeParamXml handles both.
			DataColumn fPARAMT = new DataColumn("参数类型", typeof(System.Object));
			DataColumn fPARAMDESC = new DataColumn(); fPARAMDESC.ColumnName = "参数描述";
			DataColumn fPARAMHELP = new DataColumn(); fPARAMHELP.ColumnName = "参数帮助信息";
			DataColumn fPBUTTION = new DataColumn(); fPBUTTION.ColumnName = "参数是否显示录入按钮";
			DataColumn fPARAMTABLE = new DataColumn(); fPARAMTABLE.ColumnName = "参数只为表点列";

			dt.Columns.AddRange(new DataColumn[]{fPARAMT,fPARAMDESC,fPARAMHELP,fPBUTTION,fPARAMTABLE});
			if (this.UpdateRow != null)
			{
				string _function = UpdateRow["PARAMETRERS"].ToString();
                // Each PARAMETER element becomes one grid row, in document order, so parameter
                // order survives a load-and-save round trip.
                XmlNodeList nodelist = XmlCoder.GetNodeList(_function, "PARAMETER");
                for (int i = 0; i < nodelist.Count;i++ )
                {
                    string currnode = nodelist.Item(i).InnerXml;
                    
                    // PTYPE holds the type code, which CustomDrawCell later shows as its
                    // description.
                    string paraValue = XmlCoder.GetFistNodeInnerText(currnode,"PTYPE");
                    string pDesc = XmlCoder.GetFistNodeInnerText(currnode, "PDESC");
                    string pHelp = XmlCoder.GetFistNodeInnerText(currnode, "PHELP");
                    string pButton = XmlCoder.GetFistNodeInnerText(currnode, "PBUTTON");
                    string pTable = XmlCoder.GetFistNodeInnerText(currnode, "PTABLE");
                    
                    DataRow row = dt.NewRow();
                    // Row values go in by position, matching the column order added above.
                    row[0] = paraValue;
                    row[1] = pDesc;
                    row[2] = pHelp;
                    row[3] = pButton;
                    row[4] = pTable;
                    dt.Rows.Add(row);
                    
                }				
			}
			this.gridView1.Columns.Clear();

			this.gridView1.OptionsView.ColumnAutoWidth = false;
			// The data source is bound before ParaTypeTable is refreshed below, but the cache is
			// in place again by the time the grid repaints.
			this.gridControl1.DataSource = dt;
			IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemComboBox combox = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemComboBox();
            string sql_ = "select * from " + funParamterTable;
            string callname = "GetDataTableWithRowAuth";
            string dllname = "Cyroto.BO.BOBase.dll";
            // Refreshed on every bind. The same table serves the combo items, CustomDrawCell and
            // GetParamStr's description lookup.
            this.ParaTypeTable = Agent.CallService(dllname, callname, funParamterTable, sql_, "") as DataTable; 
			if (ParaTypeTable != null && ParaTypeTable.Rows.Count > 0)
			{
				// Each combo item pairs a description (what the user sees) with its PARATYPE code
				// (what gets saved).
				foreach (DataRow row in ParaTypeTable.Rows)
				{
					string des = row["Description"].ToString();
					string value = row["PARATYPE"].ToString();
					MethodParameterObj mp = new MethodParameterObj();
					mp.Description = des;
					mp.Value = value;
					combox.Items.Add(mp);
				}
			}
			// Columns are addressed by index, so reordering the DataTable columns would attach
			// editors to the wrong fields.
			this.gridView1.Columns[0].ColumnEdit = combox;

			IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit button = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit();
			button.ValueChecked = Convert.ChangeType(1, this.gridView1.Columns["参数是否显示录入按钮"].ColumnType);
			button.ValueUnchecked = Convert.ChangeType(0, this.gridView1.Columns["参数是否显示录入按钮"].ColumnType);
			button.AllowGrayed = false;
			this.gridView1.Columns[3].ColumnEdit = button;
			IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit button1 = new IS.VELVETO.WinUI.DataExpress.Editors.Repository.RepositoryItemCheckEdit();
			button1.ValueChecked = Convert.ChangeType(1, this.gridView1.Columns["参数只为表点列"].ColumnType);
			button1.ValueUnchecked = Convert.ChangeType(0, this.gridView1.Columns["参数只为表点列"].ColumnType);
			button1.AllowGrayed = false;
			this.gridView1.Columns[4].ColumnEdit = button1;
			foreach (GridColumn column in this.gridView1.Columns)
			{
				column.Width = 145;
			}
		}
		/// <summary>
		/// 设计器创建时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FuntionDesignDialog_Load(object sender, System.EventArgs e)
		{
			// Order matters: setSystemFormState must set UpdateRow before BindGrid reads its
			// PARAMETRERS.
			setSystemFormState();
			BindGrid();
		}

		/// <summary>
		/// 组合参数XML
		/// </summary>
		/// <param name="_Parameter"></param>
		/// <returns></returns>
		private string ZuHeParamXml(string _Parameter)
		 {
			// Converts a flat parameter list such as "@A#d#h#0#1,@B#e#k#1#0" into the PARAMETERS
			// XML that BindGrid reads. An empty or null input returns an empty string, not an
			// empty PARAMETERS element.
			StringBuilder ParamXml = new StringBuilder();
			ParamXml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			ParamXml.Append("<PARAMETERS>");
			if (!string.IsNullOrEmpty(_Parameter))
			{
				if (_Parameter.IndexOf("@") != -1)
				{
					// Splitting on '@' with empty entries removed drops the blank element before a
					// leading '@'. The example gives "A#d#h#0#1," and "B#e#k#1#0".
					string[] Paras = _Parameter.Split(new char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string para in Paras)
					{
						ParamXml.Append("<PARAMETER>");
						// Empty fields are removed too, so a parameter with, say, an empty
						// description has only four parts. It then fails the five-part test and is
						// written as an empty PARAMETER element.
						string[] ParaStrs = para.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
						if (ParaStrs.Length == 5)
						{
							ParamXml.Append("<PTYPE>" + ParaStrs[0] + "</PTYPE>");
							ParamXml.Append("<PDESC>" + ParaStrs[1] + "</PDESC>");
							ParamXml.Append("<PHELP>" + ParaStrs[2] + "</PHELP>");
							ParamXml.Append("<PBUTTON>" + ParaStrs[3] + "</PBUTTON>");
							// Every entry except the last keeps the comma separator on its final
							// field; it is trimmed here, so "1," is written as "1".
							if (ParaStrs[4].EndsWith(","))
							{
								ParamXml.Append("<PTABLE>" + ParaStrs[4].Substring(0,ParaStrs[4].Length-1) + "</PTABLE>");
							}
							else
							{
								ParamXml.Append("<PTABLE>" + ParaStrs[4]+ "</PTABLE>");
							}
						}
						ParamXml.Append("</PARAMETER>");
					}
				}
				else
				{
					// Without any '@' the whole input is treated as a single parameter.
					ParamXml.Append("<PARAMETER>");
					string[] ParaStrs = _Parameter.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
					if (ParaStrs.Length == 5)
					{
						ParamXml.Append("<PTYPE>" + ParaStrs[0] + "</PTYPE>");
						ParamXml.Append("<PDESC>" + ParaStrs[1] + "</PDESC>");
						ParamXml.Append("<PHELP>" + ParaStrs[2] + "</PHELP>");
						ParamXml.Append("<PBUTTON>" + ParaStrs[3] + "</PBUTTON>");
						if (ParaStrs[4].EndsWith(","))
						{
							ParamXml.Append("<PTABLE>" + ParaStrs[4].Substring(0, ParaStrs[4].Length - 1) + "</PTABLE>");
						}
						else
						{
							ParamXml.Append("<PTABLE>" + ParaStrs[4] + "</PTABLE>");
						}
					}
					ParamXml.Append("</PARAMETER>");
				}
				
				ParamXml.Append("</PARAMETERS>");
			}
			else
			{
				// Discards the declaration and opening tag so empty input gives "".
				ParamXml = new StringBuilder();
			}

			return ParamXml.ToString();
		}
		/// <summary>
		/// 组合参数XML
		/// </summary>
		/// <returns></returns>
		private string ZuHeParamXml()
		{
			// Serializes the grid's current rows into PARAMETERS XML, one PARAMETER element per
			// row in table order; with no rows it still writes the empty PARAMETERS element.
			StringBuilder ParamXml = new StringBuilder();
			ParamXml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
			ParamXml.Append("<PARAMETERS>");
			// Relies on BindGrid having bound a DataTable.
			System.Data.DataTable dt = this.gridControl1.DataSource as System.Data.DataTable;
			foreach (System.Data.DataRow row in dt.Rows)
			{
				ParamXml.Append("<PARAMETER>");
				string valuestr = "";
				// Rows edited through the combo hold a MethodParameterObj, while rows loaded from
				// XML still hold the code string; both paths produce the type code.
				if (row[0] is MethodParameterObj)
				{
					valuestr = ((MethodParameterObj)row[0]).Value;
				}
				else
				{
					valuestr = row[0].ToString();
				}
				ParamXml.Append("<PTYPE>" + valuestr + "</PTYPE>");
				ParamXml.Append("<PDESC>" + System.Security.SecurityElement.Escape(row[1].ToString()) + "</PDESC>");
				ParamXml.Append("<PHELP>" + System.Security.SecurityElement.Escape(row[2].ToString()) + "</PHELP>");
				// PBUTTON and PTABLE carry the check editor's "1"/"0" or whatever text was loaded;
				// cell text is inserted as is.
				ParamXml.Append("<PBUTTON>" + row[3] + "</PBUTTON>");
				ParamXml.Append("<PTABLE>" + row[4] + "</PTABLE>");
				ParamXml.Append("</PARAMETER>");
			}
			ParamXml.Append("</PARAMETERS>");
			return  ParamXml.ToString();
		}

		/// <summary>
		/// 获取参数字符串
		/// </summary>
		/// <returns></returns>
		private string GetParamStr()
		{
            
			// Builds the flat list stored inside NAME's parentheses. Each grid row becomes
			// "@type#desc#help#button#table", and rows are joined by commas.
			StringBuilder sb = new StringBuilder();
			int count = this.gridView1.RowCount;
			for (int i = 0; i < count; i++)
			{
				// The cell's string form is matched against Description; a MethodParameterObj's
				// ToString yields its description. A match gives the PARATYPE code; a cell already
				// holding a known PARATYPE code keeps it; otherwise the type after '@' is left empty.
				string paramType =((object) this.gridView1.GetRowCellValue(i, this.gridView1.Columns[0])).ToString();
				DataRow[] rows = ParaTypeTable.Select("Description ='" + paramType + "'");
				string paramValue="";
				if (rows != null && rows.Length > 0)
				{
					paramValue = rows[0]["PARATYPE"].ToString();
				}
				else if (ParaTypeTable.Select("PARATYPE ='" + paramType + "'").Length > 0)
				{
					paramValue = paramType;
				}
				sb.Append("@" + paramValue);              ////参数类型


				string paramDes = ((object)this.gridView1.GetRowCellValue(i, this.gridView1.Columns[1])).ToString();

				sb.Append("#" + paramDes);


				string helpInfo =((object) this.gridView1.GetRowCellValue(i, this.gridView1.Columns[2])).ToString();
				sb.Append("#" + helpInfo);



				string isShowButton = ((object)this.gridView1.GetRowCellValue(i, this.gridView1.Columns[3])).ToString();
				// Empty check cells become "0". A row of type code C, description "x", help "y",
				// button checked and table unchecked yields "@C#x#y#1#0".
				if (string.IsNullOrEmpty(isShowButton)) { isShowButton = "0"; }
				sb.Append("#" + isShowButton);

				string isShowTable = ((object)this.gridView1.GetRowCellValue(i, this.gridView1.Columns[4])).ToString();
				if (string.IsNullOrEmpty(isShowTable)) { isShowTable = "0"; }
				sb.Append("#" + isShowTable);
				// Commas go only between rows, so two rows give "@C#x#y#1#0,@E#p#q#0#0" with no
				// trailing comma.
				if (i < count - 1)
				{
					sb.Append(",");
				}
			}
			return sb.ToString();
		}
		

		/// <summary>
		/// Saves the definition: it inserts when not in edit mode or when no UpdateID is set, and
		/// otherwise updates the row loaded at startup.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (this.UpdateID == null || !IsUpdate)
			{
                string callname = "GetTableStruct";
                string dllname = "Cyroto.BO.BOBase.dll";
                // Fetches an empty table carrying the function table's schema, so the new row can
                // be built with the right columns.
                System.Data.DataTable dtfuntion = Agent.CallService(dllname, callname, funTable) as System.Data.DataTable;
                DataRow currentrow = dtfuntion.NewRow();
                // A fresh GUID becomes the new function's ID, later exposed through ID and used to
                // link the system-function row.
                currentrow["ID"] = Guid.NewGuid().ToString();
                currentrow["DESCRIPTION"] = textBox2.Text.Trim();
                currentrow["HELPINFO"] = textBox3.Text.Trim();
                currentrow["TYPECODE"] = this.typeCode;
                // The parameters are stored twice, flat inside NAME and as XML in PARAMETRERS.
                // Both are built from the same grid rows.
                currentrow["NAME"] = this.textBox1.Text.Trim() + "(" + this.GetParamStr() + ")";
                currentrow["MTHDNAME"] = this.textBox1.Text.Trim();
                currentrow["PARAMETRERS"] = this.ZuHeParamXml();
                currentrow["ASSEMBLYDLL"] = textBox4.Text.Trim();
                currentrow["CLASSNAME"] = textBox5.Text.Trim();
                // The timestamp is stored as a local date-time string.
                currentrow["SCTS"] = DateTime.Now.ToString();
                // The checkbox can only turn IsSystemFun on, so a caller that preset it to true
                // gets a system function even with the box cleared.
                if (this.checkBox_IsSys.Checked)
                {
                    this.IsSystemFun = true;
                }
                if (this.IsSystemFun)
                {
                    currentrow["ISSYS"] = 1;
                }
                else
                {
                    currentrow["ISSYS"] = 0;
                }
                if (this.ChkSql.Checked)
                {
                    currentrow["ISSQLMTHD"] = 1;
                }
                else
                {
                    currentrow["ISSQLMTHD"] = 0;
                }
                // The table's description is passed along with the insert.
                string desc = BizCommon.GetTableDesc(funTable);
                bool linkPending = false;
                try
                {
                    dtfuntion.Rows.Add(currentrow);
                    string callname1 = "InsertData";
                    string dllname1 = "Cyroto.BO.SystemToolsBO.dll";
                    int effect = Convert.ToInt32(Agent.CallService(dllname1, callname1, dtfuntion, desc));
                    // Only exactly one affected row counts as success; the local changes are then
                    // accepted.
                    if (effect == 1)
                    {
                        dtfuntion.AcceptChanges();
                        linkPending = this.IsSystemFun;
                        if (this.IsSystemFun)
                        {
                            DataTable dtsysfun = null;
                            string callname2 = "GetTableStruct";
                            string dllname2 = "Cyroto.BO.BOBase.dll";
                            // Fetches the system-function table's schema for the linked row.
                            dtsysfun = Agent.CallService(dllname2, callname2, sysFunTable) as System.Data.DataTable;

                            if (dtsysfun != null)
                            {
                                DataRow newrow = dtsysfun.NewRow();
                                // CELLMTHDID links this row to the function row just inserted; the
                                // class text is stored under "mthdname".
                                newrow["CELLMTHDID"] = currentrow["ID"].ToString();
                                newrow["assembly"] = textBox4.Text.Trim();
                                newrow["mthdname"] = textBox5.Text.Trim();
                                newrow["id"] = Guid.NewGuid().ToString();
                                newrow["description"] = textBox2.Text.Trim();
                                string desc1 = BizCommon.GetTableDesc(sysFunTable);
                                dtsysfun.Rows.Add(newrow);
                                string callname3 = "InsertData";
                                string dllname3 = "Cyroto.BO.SystemToolsBO.dll";
                                int effect1 = Convert.ToInt32(Agent.CallService(dllname3, callname3, dtsysfun, desc1));
                                linkPending = false;
                                if (effect1 == 1)
                                {

                                    FrameManager.ShowInformation("添加成功!");
                                    // The new ID is published before closing with OK so the caller
                                    // can find the saved function.
                                    this.id = currentrow["ID"].ToString();
                                    this.DialogResult = DialogResult.OK;
                                    this.Close();


                                }
                                else
                                {
                                    // If the linked insert does not affect exactly one row, the
                                    // function row just inserted is deleted again. A warning is
                                    // shown and the dialog stays open.
                                    string rowid = currentrow["ID"].ToString();
                                    string sql = "delete from " + funTable + " where ID ='" + rowid + "'";
                                    string callname4 = "ExcuteCommand";
                                    string dllname4 = "Cyroto.BO.BOBase.dll";
                                    Agent.CallService(dllname4, callname4, sql);
                                    FrameManager.ShowWarning("添加失败!");
                                    
                                }
                            }
                        }
                        else
                        {
                            FrameManager.ShowInformation("添加成功!");
                            this.id = currentrow["ID"].ToString();
                            this.DialogResult = DialogResult.OK;
                            this.Close();

                        }
                    }
                    else
                    {
                        FrameManager.ShowWarning("添加失败!");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    if (linkPending)
                    {
                        currentrow.Delete();
                        Agent.CallService("Cyroto.BO.SystemToolsBO.dll", "UpdateData", dtfuntion, desc);
                    }
                    FrameManager.ShowWarning("异常:" + ex.Message);
                    return;
                }
			}
			else
			{
                // Edit mode needs the row that setSystemFormState loaded; without it the click
                // does nothing.
                if (this.UpdateRow != null)
                {
                    // Editing UpdateRow in place marks it modified inside UpdateTable, which is
                    // the table UpdateData receives. TYPECODE and ISSYS are not rewritten in edit
                    // mode.
                    this.UpdateRow["DESCRIPTION"] = textBox2.Text.Trim();
                    this.UpdateRow["HELPINFO"] = textBox3.Text.Trim();
                    this.UpdateRow["NAME"] =  this.textBox1.Text.Trim() + "(" + this.GetParamStr() + ")";
                    this.UpdateRow["MTHDNAME"] = this.textBox1.Text.Trim();
                    this.UpdateRow["PARAMETRERS"] = this.ZuHeParamXml();
                    this.UpdateRow["ASSEMBLYDLL"] = textBox4.Text.Trim();
                    this.UpdateRow["CLASSNAME"] = textBox5.Text.Trim();
                    this.UpdateRow["SCTS"] = DateTime.Now.ToString();
                    if (this.ChkSql.Checked)
                    {
                        this.UpdateRow["ISSQLMTHD"] = 1;
                    }
                    else
                    {
                        this.UpdateRow["ISSQLMTHD"] = 0;
                    }
                    this.id = this.UpdateRow["ID"].ToString();
                    string desc = BizCommon.GetTableDesc(funTable);
                    try
                    {
                        string callname = "UpdateData";
                        string dllname = "Cyroto.BO.SystemToolsBO.dll";
                        int effect = Convert.ToInt32(Agent.CallService(dllname, callname, UpdateTable, desc));
                        if (effect == 1)
                        {
                            // When a linked system-function row is held, it is updated too,
                            // through UpdateSysteFunTable, and the dialog closes only if that also
                            // affects one row.
                            if (UpdateSystemFunRow != null)
                            {
                                this.UpdateSystemFunRow["assembly"] = textBox4.Text.Trim();
                                this.UpdateSystemFunRow["mthdname"] = textBox5.Text.Trim();
                                this.UpdateSystemFunRow["description"] = textBox2.Text.Trim();
                                string desc1 = BizCommon.GetTableDesc(sysFunTable);
                                string callname1 = "UpdateData";
                                string dllname1 = "Cyroto.BO.SystemToolsBO.dll";
                                int effect1 = Convert.ToInt32(Agent.CallService(dllname1, callname1, UpdateSysteFunTable, desc1));
                                if (effect1 == 1)
                                {
                                    FrameManager.ShowInformation("添加成功!");
                                    this.id = this.UpdateRow["ID"].ToString();
                                    this.DialogResult = DialogResult.OK;
                                    this.Close();
                                }
                            }
                            else
                            {
                                FrameManager.ShowInformation("修改成功!");
                                // Accepts the sent changes locally only after the service reports
                                // one affected row.
                                this.UpdateTable.AcceptChanges();
                                this.DialogResult = DialogResult.OK;
                                this.Close();
                            }
                        }
                        else
                        {
                            FrameManager.ShowWarning("修改失败!");
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        FrameManager.ShowWarning("异常:" + ex.Message);
                        return;
                    }
                }
			}
		}

		/// <summary>
		/// Closes with Cancel without saving; ID keeps its previous value.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Together with a non-null UpdateID this selects edit mode; it must be set before the
		/// dialog loads.
		/// </summary>
		public bool IsUpdate
		{
			get { return _isUpdate; }
			set { _isUpdate = value; }
		}
		/// <summary>
		/// 需要更新的ID
		/// </summary>
		private string updateID;
		/// <summary>
		/// 需要更新的ID
		/// </summary>
		public string UpdateID
		{
			// ID of the function row to load and edit; used only when IsUpdate is true.
			get { return this.updateID; }
			set { this.updateID = value; }
		}
		/// <summary>
		/// 是否为系统函数
		/// </summary>
		public bool IsSystemFun
		{
			// When true at save time, an insert also adds the linked system-function row; the
			// checkbox can set it but never clears it.
			get { return _isSystemFun; }
			set { _isSystemFun = value; }
		}
		/// <summary>
		/// 类型KEY
		/// </summary>
		public string TypeCode
		{
			// Written to TYPECODE on inserted rows only.
			get { return typeCode; }
			set { typeCode = value; }
		}

	

		/// <summary>
		/// The system-function box is read when saving, so toggling it does nothing by itself.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			
		}
		/// <summary>
		/// 方法参数临时类型
		/// </summary>
		public class MethodParameterObj
		{
			/// <summary>
			/// Combo item that pairs a parameter type's description with its PARATYPE code.
			/// </summary>
			private string des = "";   //参数描述
			private string _value = "";   //参数值
			public string Description
			{
				get { return des; }
				set { des = value; }
			}
			public string Value
			{
				get { return this._value; }
				set { this._value = value; }
			}
			/// <summary>
			/// Returning the description makes the combo display it, and it is also the text
			/// GetParamStr matches against Description.
			/// </summary>
			public override string ToString()
			{
				return des;
			}
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer components only on explicit disposal, then lets the form release
			// its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.gridControl1 = new IS.VELVETO.WinUI.DataExpress.Grid.GridControl();
            this.gridView1 = new IS.VELVETO.WinUI.DataExpress.Grid.Views.Grid.GridView();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.ChkSql = new System.Windows.Forms.CheckBox();
            this.checkBox_IsSys = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "函数名称:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(136, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(192, 21);
            this.textBox1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(417, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "函数描述:";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(540, 13);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(192, 21);
            this.textBox2.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "帮助信息";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(30, 62);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(702, 50);
            this.textBox3.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(30, 132);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "参数列表";
            // 
            // gridControl1
            // 
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(32, 157);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(700, 206);
            this.gridControl1.TabIndex = 7;
            this.gridControl1.Text = "gridControl1";
            this.gridControl1.UseEmbeddedNavigator = true;
            // 
            // gridView1
            // 
            this.gridView1.Name = "gridView1";
            this.gridView1.UserColumnFilter = null;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(28, 384);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(119, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "系统函数所在程序集:";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(152, 375);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(176, 21);
            this.textBox4.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(417, 384);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "系统函数类名称:";
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(540, 375);
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new System.Drawing.Size(192, 21);
            this.textBox5.TabIndex = 11;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(553, 422);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(657, 421);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 13;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // ChkSql
            // 
            this.ChkSql.AutoSize = true;
            this.ChkSql.Location = new System.Drawing.Point(32, 421);
            this.ChkSql.Name = "ChkSql";
            this.ChkSql.Size = new System.Drawing.Size(78, 16);
            this.ChkSql.TabIndex = 14;
            this.ChkSql.Text = "是SQL函数";
            this.ChkSql.UseVisualStyleBackColor = true;
            // 
            // checkBox_IsSys
            // 
            this.checkBox_IsSys.AutoSize = true;
            this.checkBox_IsSys.Location = new System.Drawing.Point(116, 421);
            this.checkBox_IsSys.Name = "checkBox_IsSys";
            this.checkBox_IsSys.Size = new System.Drawing.Size(72, 16);
            this.checkBox_IsSys.TabIndex = 15;
            this.checkBox_IsSys.Text = "系统函数";
            this.checkBox_IsSys.UseVisualStyleBackColor = true;
            this.checkBox_IsSys.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // FuntionDesignDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(763, 473);
            this.Controls.Add(this.checkBox_IsSys);
            this.Controls.Add(this.ChkSql);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FuntionDesignDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "函数设计器";
            this.Load += new System.EventHandler(this.FuntionDesignDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
