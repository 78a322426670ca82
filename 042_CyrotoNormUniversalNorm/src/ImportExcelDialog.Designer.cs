using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IS.VELVETO.WinUI.DataExpress.Editors;
namespace Cyroto.Norm.UniversalNorm
{
	public class ImportExcelDialog : Cyroto.Bases.CyrotoForm
	{
		public ImportExcelDialog()
		{
			this.InitializeComponent();
			base.StartPosition = FormStartPosition.CenterScreen;
		}

		private void ButtonEdit_OfForlder_ButtonClick(object sender, IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventArgs e)
		{
			string TypeFlag = "";
			Cyroto.Client.NewBizUIS.TreeDialog td = new Cyroto.Client.NewBizUIS.TreeDialog();
			td.TreeName = "NORMINPUT";
			td.TypeFlag = "@INPUTTYPE";
			td.TypeFlagDesc = "表单类型（文件夹）";
			td.ShowDialog();
			if (td.DialogResult != DialogResult.OK)
			{
				td.Dispose();
				return;
			}
			Cyroto.Client.Selection selection = td.ReturnSelection;
			TypeFlag = selection.ID;
			string NodeName = td.ReturnNode.Text;
			td.Dispose();
			this.ButtonEdit_OfForlder.SetValue(NodeName, TypeFlag);
		}

		private void ImportExcelDialog_Load(object sender, EventArgs e)
		{
		}

		private DataSet GetSheetSetStruct()
		{
			DataSet set = new DataSet("SHEETSET");
			DataTable dt = new DataTable("SHEETS");
			dt.Columns.Add("SHEETNAME");
			dt.Columns.Add("TBLDESC");
			dt.Columns.Add("TABLENAME");
			dt.Columns.Add("ROWCOUNT");
			dt.Columns.Add("COLCOUNT");
			dt.Columns.Add("VIEWTYPE");
			dt.Columns.Add("DESMOS");
			set.Tables.Add(dt);
			return set;
		}

		public void BindDefaltGrid()
		{
			DataSet sheetSet = this.GetSheetSetStruct();
			this.dataGridView_Sheets.AutoGenerateColumns = true;
			this.dataGridView_Sheets.DataSource = sheetSet.Tables[0];
			this.dataGridView_Sheets.Columns["SHEETNAME"].HeaderText = "表单";
			this.dataGridView_Sheets.Columns["TBLDESC"].HeaderText = "指标集描述";
			this.dataGridView_Sheets.Columns["TABLENAME"].HeaderText = "指标集";
			this.dataGridView_Sheets.Columns["ROWCOUNT"].HeaderText = "行数";
			this.dataGridView_Sheets.Columns["COLCOUNT"].HeaderText = "列数";
			this.dataGridView_Sheets.Columns["VIEWTYPE"].HeaderText = "视图";
			this.dataGridView_Sheets.Columns["DESMOS"].HeaderText = "备注";
		}

		public void BindSheets(FarPoint.Win.Spread.SheetViewCollection Sheets)
		{
			DataSet sheetSet = this.GetSheetSetStruct();
			for (int i = 0; i < Sheets.Count; i++)
			{
				FarPoint.Win.Spread.SheetView sheetView = Sheets[i];
				DataRow row = sheetSet.Tables[0].NewRow();
				row["SHEETNAME"] = sheetView.SheetName;
				row["TBLDESC"] = sheetView.SheetName;
				row["TABLENAME"] = "BIZ_NRM_" + Guid.NewGuid().ToString().Substring(0, 8).ToUpper();
				row["ROWCOUNT"] = 100;
				row["COLCOUNT"] = 50;
				row["VIEWTYPE"] = "CELL";
				row["DESMOS"] = "";
				sheetSet.Tables[0].Rows.Add(row);
			}
			this.dataGridView_Sheets.AutoGenerateColumns = true;
			this.dataGridView_Sheets.DataSource = sheetSet.Tables[0];
			this.dataGridView_Sheets.Columns["SHEETNAME"].HeaderText = "表单";
			this.dataGridView_Sheets.Columns["TBLDESC"].HeaderText = "指标集描述";
			this.dataGridView_Sheets.Columns["TABLENAME"].HeaderText = "指标集";
			this.dataGridView_Sheets.Columns["ROWCOUNT"].HeaderText = "行数";
			this.dataGridView_Sheets.Columns["COLCOUNT"].HeaderText = "列数";
			this.dataGridView_Sheets.Columns["VIEWTYPE"].HeaderText = "视图";
			this.dataGridView_Sheets.Columns["DESMOS"].HeaderText = "备注";
			this.dataGridView_Sheets.Columns["SHEETNAME"].ReadOnly = true;
		}

		private void button_DelRow_Click(object sender, EventArgs e)
		{
			if (this.dataGridView_Sheets.DataSource == null || !(this.dataGridView_Sheets.DataSource is DataTable))
			{
				return;
			}
			DataTable tb = this.dataGridView_Sheets.DataSource as DataTable;
			if (this.dataGridView_Sheets.CurrentRow == null || this.dataGridView_Sheets.CurrentRow.Index < 0 || this.dataGridView_Sheets.CurrentRow.Index >= tb.Rows.Count)
			{
				return;
			}
			int rowIndex = this.dataGridView_Sheets.CurrentRow.Index;
			tb.Rows[rowIndex].Delete();
			tb.AcceptChanges();
		}

		private void button_Cancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void button_OK_Click(object sender, EventArgs e)
		{
			if (this.Sheets == null)
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("表单尚未设置，无法返回。");
				return;
			}
			this.ButtonEdit_OfForlder.Properties.Style.BackColor = System.Drawing.Color.White;
			if (this.ButtonEdit_OfForlder.Value == null || string.IsNullOrEmpty(this.ButtonEdit_OfForlder.Text))
			{
				this.ButtonEdit_OfForlder.Properties.Style.BackColor = System.Drawing.Color.Red;
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("请输入所属指标类别（“导入到文件夹”）");
				return;
			}
			string mess;
			if (!this.Check(out mess))
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage(mess);
				return;
			}
			if (this.CheckSheetName())
			{
				DialogResult result = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoAskMessage("有的指标集描述和表单名称相同，继续导入吗？点击“是”继续，点击“否”返回重新修改。");
				if (result != DialogResult.Yes)
				{
					return;
				}
			}
			if (this.CheckTableName())
			{
				Cyroto.Bases.ClassBases.MessageBoxs.ShowWarningMessage("指标集名称不得相同");
				return;
			}
			if (this.CheckHaveExited())
			{
				DialogResult result2 = Cyroto.Bases.ClassBases.MessageBoxs.ShowYesNoCancelAskMessage("有的表单已经存在，是否继续？");
				if (result2 == DialogResult.No)
				{
					return;
				}
				if (result2 == DialogResult.Cancel)
				{
					base.DialogResult = DialogResult.Cancel;
					base.Close();
					return;
				}
			}
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		public DataTable Sheets
		{
			get
			{
				if (this.dataGridView_Sheets.DataSource == null || !(this.dataGridView_Sheets.DataSource is DataTable))
				{
					return null;
				}
				return this.dataGridView_Sheets.DataSource as DataTable;
			}
		}

		private bool CheckSheetName()
		{
			DataTable dataTable = this.Sheets;
			bool result = false;
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				this.dataGridView_Sheets.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
				DataRow dr = dataTable.Rows[i];
				string SHEETNAME = dr["SHEETNAME"].ToString().Trim().ToUpper();
				string TBLDESC = dr["TBLDESC"].ToString().Trim().ToUpper();
				if (SHEETNAME == TBLDESC)
				{
					result = true;
				}
			}
			return result;
		}

		private bool CheckTableName()
		{
			DataTable dataTable = this.Sheets;
			bool result = false;
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				this.dataGridView_Sheets.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
				DataRow dr = dataTable.Rows[i];
				string TABLENAME = dr["TABLENAME"].ToString().Trim().ToUpper();
				DataRow[] drs = dataTable.Select("TABLENAME = '" + TABLENAME.Replace("'", "''") + "'");
				if (drs.Length > 1)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		private bool Check(out string mess)
		{
			mess = "";
			DataTable dataTable = this.Sheets;
			if (dataTable == null)
			{
				mess = "没有表单，无法设置";
				return false;
			}
			int mcount = 0;
			bool ret = true;
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				this.dataGridView_Sheets.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
				DataRow dr = dataTable.Rows[i];
				string TBLDESC = dr["TBLDESC"].ToString().Trim().ToUpper();
				string TABLENAME = dr["TABLENAME"].ToString().Trim().ToUpper();
				string ROWCOUNT = dr["ROWCOUNT"].ToString().Trim().ToUpper();
				string COLCOUNT = dr["COLCOUNT"].ToString().Trim().ToUpper();
				string VIEWTYPE = dr["VIEWTYPE"].ToString().Trim().ToUpper();
				int rowNum = i + 1;
				int rowStartCount = mcount;
				string beforeMess = " 第" + rowNum.ToString() + "行：";
				if (string.IsNullOrEmpty(TBLDESC))
				{
					mcount++;
					string text = mess;
					mess = string.Concat(new string[]
					{
						text,
						mcount.ToString(),
						".",
						beforeMess,
						" 指标集描述不得为空；\r\n"
					});
					ret = false;
				}
				if (this.HaveInvilidChar(TBLDESC))
				{
					mcount++;
					string text = mess;
					mess = string.Concat(new string[]
					{
						text,
						mcount.ToString(),
						". ",
						beforeMess,
						"指标集描述不得含有标点符号等非法字符；\r\n"
					});
					ret = false;
				}
				if (TBLDESC == "请输入")
				{
					mcount++;
					string text = mess;
					mess = string.Concat(new string[]
					{
						text,
						mcount.ToString(),
						".",
						beforeMess,
						" 请设置正确的指标集描述；\r\n"
					});
					ret = false;
				}
				if (string.IsNullOrEmpty(TABLENAME))
				{
					mcount++;
					string text = mess;
					mess = string.Concat(new string[]
					{
						text,
						mcount.ToString(),
						". ",
						beforeMess,
						"指标集名称不得为空；\r\n"
					});
					ret = false;
				}
				if (TABLENAME.IndexOf("BIZ_NRM_") != 0)
				{
					mcount++;
					string text = mess;
					mess = string.Concat(new string[]
					{
						text,
						mcount.ToString(),
						".",
						beforeMess,
						" 指标集名称必须以“BIZ_NRM_”开头；\r\n"
					});
					ret = false;
				}
				if (TABLENAME.Length == 8)
				{
					mcount++;
					string text = mess;
					mess = string.Concat(new string[]
					{
						text,
						mcount.ToString(),
						".",
						beforeMess,
						" 指标集名称必须以“BIZ_NRM_”开头，并且不能仅仅是“BIZ_NRM_”；\r\n"
					});
					ret = false;
				}
				if (!this.OnlyChar(TABLENAME))
				{
					mcount++;
					string text = mess;
					mess = string.Concat(new string[]
					{
						text,
						mcount.ToString(),
						".",
						beforeMess,
						" 指标集名称必须只能由英文字母、数字和下划线“_”组成；\r\n"
					});
					ret = false;
				}
				try
				{
					int rownum = int.Parse(ROWCOUNT);
					if (rownum > 100)
					{
						mcount++;
						string text = mess;
						mess = string.Concat(new string[]
						{
							text,
							mcount.ToString(),
							".",
							beforeMess,
							" 行不能大于100，否则用户怎么用?肯定设计有问题!\r\n"
						});
						ret = false;
					}
				}
				catch
				{
					mcount++;
					mess = mess + mcount.ToString() + ". 表单行数必须是数字；\r\n";
					ret = false;
				}
				try
				{
					int colnum = int.Parse(COLCOUNT);
					if (colnum > 50)
					{
						mcount++;
						string text = mess;
						mess = string.Concat(new string[]
						{
							text,
							mcount.ToString(),
							".",
							beforeMess,
							" 列不能大于50，否则用户怎么用?肯定设计有问题!\r\n"
						});
						ret = false;
					}
				}
				catch
				{
					mcount++;
					string text = mess;
					mess = string.Concat(new string[]
					{
						text,
						mcount.ToString(),
						".",
						beforeMess,
						" 表单列数必须是数字；\r\n"
					});
					ret = false;
				}
				if (VIEWTYPE != "GRID" && VIEWTYPE != "CELL")
				{
					mcount++;
					string text = mess;
					mess = string.Concat(new string[]
					{
						text,
						mcount.ToString(),
						". ",
						beforeMess,
						"视图只能是“CELL”或者“GRID”；\r\n"
					});
					ret = false;
				}
				if (mcount > rowStartCount)
				{
					this.dataGridView_Sheets.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.Red;
				}
			}
			return ret;
		}

		private bool HaveInvilidChar(string str)
		{
			string[] pses = new string[]
			{
				"`",
				"~",
				"!",
				"@",
				"#",
				"$",
				"%",
				"^",
				"&",
				"*",
				"(",
				")",
				"-",
				"_",
				"—",
				"——",
				"+",
				"=",
				"{",
				"}",
				"[",
				"]",
				"|",
				"\\",
				"<",
				">",
				",",
				".",
				"/",
				"?",
				"+",
				"=",
				"《",
				"》",
				"'",
				"\"",
				":",
				";"
			};
			foreach (string ff in pses)
			{
				if (str.IndexOf(ff) != -1)
				{
					return true;
				}
			}
			return false;
		}

		private bool OnlyChar(string str)
		{
			str = str.ToUpper();
			int i = 0;
			while (i < str.Length)
			{
				string CharStr = str.Substring(i, 1);
				if (!(CharStr == "_"))
				{
					char c = CharStr.ToCharArray()[0];
					if ((c < 'A' || c > 'Z') && (c < '0' || c > '9'))
					{
						return false;
					}
				}
				i++;
			}
			return true;
		}

		private bool CheckHaveExited()
		{
			DataTable dataTable = this.Sheets;
			bool result = false;
			for (int i = 0; i < dataTable.Rows.Count; i++)
			{
				this.dataGridView_Sheets.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.White;
				DataRow dr = dataTable.Rows[i];
				string TABLENAME = dr["TABLENAME"].ToString().Trim().ToUpper();
				string sqlCheck = "select DESCRIPTION from SYS_NORM_TABLES where tablename = '" + TABLENAME.Replace("'", "''") + "'";
				object tableDescription = Cyroto.Client.DACClient.ExcuteScalar(sqlCheck);
				if (tableDescription != null)
				{
					result = true;
					this.dataGridView_Sheets.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.Red;
				}
				string sqlCheck2 = "select DESCRIPTION from SYS_NORM_INPUT where tablename = '" + TABLENAME.Replace("'", "''") + "'";
				object inputDescription = Cyroto.Client.DACClient.ExcuteScalar(sqlCheck2);
				if (inputDescription != null)
				{
					result = true;
					this.dataGridView_Sheets.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.Red;
				}
			}
			return result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject valueObject2 = new IS.VELVETO.WinUI.DataExpress.Editors.ButtonEdit.ValueObject();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportExcelDialog));
			this.ButtonEdit_OfForlder = new ButtonEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.dataGridView_Sheets = new System.Windows.Forms.DataGridView();
			this.label2 = new System.Windows.Forms.Label();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.button_DelRow = new System.Windows.Forms.Button();
			((ISupportInitialize)this.ButtonEdit_OfForlder.Properties).BeginInit();
			((ISupportInitialize)this.dataGridView_Sheets).BeginInit();
			base.SuspendLayout();
			this.ButtonEdit_OfForlder.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top);
			this.ButtonEdit_OfForlder.DisplayText = "";
			valueObject2.DisplayText = "";
			// The dialog has no resources of its own: the folder starts empty until one is chosen.
			valueObject2.EditValue = null;
			this.ButtonEdit_OfForlder.EditValue = valueObject2;
			this.ButtonEdit_OfForlder.Location = new System.Drawing.Point(14, 28);
			this.ButtonEdit_OfForlder.Name = "ButtonEdit_OfForlder";
			this.ButtonEdit_OfForlder.Properties.Buttons.AddRange(new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton[] { new IS.VELVETO.WinUI.DataExpress.Editors.Controls.EditorButton() });
			this.ButtonEdit_OfForlder.Properties.ReadOnly = true;
			this.ButtonEdit_OfForlder.Size = new System.Drawing.Size(742, 21);
			this.ButtonEdit_OfForlder.TabIndex = 0;
			this.ButtonEdit_OfForlder.Value = null;
			this.ButtonEdit_OfForlder.ButtonClick += new IS.VELVETO.WinUI.DataExpress.Editors.Controls.ButtonPressedEventHandler(ButtonEdit_OfForlder_ButtonClick);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(89, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "导入到文件夹：";
			this.dataGridView_Sheets.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right) | AnchorStyles.Top;
			this.dataGridView_Sheets.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView_Sheets.Location = new System.Drawing.Point(12, 87);
			this.dataGridView_Sheets.Name = "dataGridView_Sheets";
			this.dataGridView_Sheets.RowTemplate.Height = 23;
			this.dataGridView_Sheets.Size = new System.Drawing.Size(742, 309);
			this.dataGridView_Sheets.TabIndex = 2;
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 61);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "表单参数：";
			this.button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button_OK.Location = new System.Drawing.Point(598, 405);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 5;
			this.button_OK.Text = "确定(&O)";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new EventHandler(button_OK_Click);
			this.button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(679, 405);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 4;
			this.button_Cancel.Text = "取消(&C)";
			this.button_Cancel.UseVisualStyleBackColor = true;
			this.button_Cancel.Click += new EventHandler(button_Cancel_Click);
			this.button_DelRow.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.button_DelRow.Location = new System.Drawing.Point(14, 405);
			this.button_DelRow.Name = "button_DelRow";
			this.button_DelRow.Size = new System.Drawing.Size(75, 23);
			this.button_DelRow.TabIndex = 6;
			this.button_DelRow.Text = "删除行";
			this.button_DelRow.UseVisualStyleBackColor = true;
			this.button_DelRow.Click += new EventHandler(button_DelRow_Click);
			base.AcceptButton = this.button_OK;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(768, 440);
			base.Controls.Add(this.button_DelRow);
			base.Controls.Add(this.button_OK);
			base.Controls.Add(this.button_Cancel);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.dataGridView_Sheets);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.ButtonEdit_OfForlder);
			base.Name = "ImportExcelDialog";
			this.Text = "表单导入";
			base.Load += new EventHandler(this.ImportExcelDialog_Load);
			((ISupportInitialize)this.ButtonEdit_OfForlder.Properties).EndInit();
			((ISupportInitialize)this.dataGridView_Sheets).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private IContainer components = null;

		private Label label1;

		private DataGridView dataGridView_Sheets;

		private Label label2;

		private Button button_OK;

		private Button button_Cancel;

		private Button button_DelRow;

		public ButtonEdit ButtonEdit_OfForlder;
	}
}
